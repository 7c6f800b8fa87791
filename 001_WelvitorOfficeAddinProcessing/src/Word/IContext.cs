namespace Welvitor.OfficeAddin.Processing.Word
{
    public interface IContext
    {
        /// <summary>
        /// Body, header/footer, or a non-flowing text box.
        /// </summary>
        ContextType Type { get; }
    }
}
