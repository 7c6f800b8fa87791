/*
 * Note kinds for a hyperlink; HyperlinkInformation starts with None.
 */
namespace Welvitor.OfficeAddin.Processing.Enum {
    public enum NoteType {
        None,
        EndNoteSection,
        EndNoteDocument,
        FootNote,
    }
}
