namespace Welvitor.OfficeAddin.Processing.Word
{
    /// <summary>
    /// Defines the context of Range objects: normal body text,  <br />
    /// header/footer, table caption or other non flowing text <br />
    /// </summary>
    public enum ContextType
    {
        /// <summary>
        /// Body context type.
        /// </summary>
        Body,
        /// <summary>
        /// Header or Footer context type.
        /// </summary>
        HeaderFooter,
        /// <summary>
        /// Textbox, Objects with text, Caption or other overlapped (non-flowing text)
        /// </summary>
        TextBox
    }
}
