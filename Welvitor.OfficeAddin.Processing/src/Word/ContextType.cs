namespace Welvitor.OfficeAddin.Processing.Word {
    /// <summary>
    /// Container type
    /// </summary>
    public enum ContextType {
        /// <summary>
        /// MainDoc
        /// </summary>
        Body,
        /// <summary>
        /// Header or footer
        /// </summary>
        HeaderFooter,
        /// <summary>
        /// Textbox
        /// </summary>
        TextBox
    }
}
