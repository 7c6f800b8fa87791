namespace Welvitor.OfficeAddin.Processing.Enum {
    /// <summary>
    /// Note type Title
    /// </summary>
    public enum NoteType {
        /// <summary>
        /// None is the value 0, so an unassigned NoteType field reads as None.
        /// </summary>
        None,
        /// <summary>
        /// EndNoteSection type (when exporting as Pdf...)
        /// </summary>
        EndNoteSection,
        /// <summary>
        /// EndNoteSection type (when exporting as Html...)
        /// </summary>
        EndNoteDocument,
        /// <summary>
        /// FootNote type
        /// </summary>
        FootNote
    }
}
