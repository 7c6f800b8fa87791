namespace Welvitor.OfficeAddin.Processing.Enum
{
    /// <summary>
    /// Builtin or Custom TOC
    /// </summary>
    /// <remarks>
    /// - Builtin - create TOC with builtin styles Heading1, Heading2, Heading3 etc.
    /// - Custom - create TOC with custom style
    /// - Marks - create (insert) TOC in a defined bookmark
    /// - None - no TOC detected
    /// </remarks>
    public enum TocType
    {
        /// <summary>
        /// None comes first, so default(TocType) means that no table of contents was detected.
        /// </summary>
        None,
        Builtin,
        Custom,
        Marks
    }
}
