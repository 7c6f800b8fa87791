namespace Welvitor.OfficeAddin.Processing.Enum {
    /// <summary>
    /// TOC type Title
    /// </summary>
    public enum TocType {
        /// <summary>
        /// None is the value 0, so an unassigned TocType field reads as None.
        /// </summary>
        None,
        /// <summary>
        /// Builtin (Title Heading 1...)
        /// </summary>
        Builtin,
        /// <summary>
        /// Custom style
        /// </summary>
        Custom,
        /// <summary>
        /// Marks(?)
        /// </summary>
        Marks
    }
}
