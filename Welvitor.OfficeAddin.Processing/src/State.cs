/*
 * Snapshot of Word's visibility, screen-updating flag and selection range, kept for later
 * restoration.
 */
using NetOffice.WordApi;

namespace Welvitor.OfficeAddin.Processing {
    internal struct State {
        public bool Visible { get; set; }
        public bool ScreenUpdating { get; set; }
        public Range SelectionRange { get; set; }
    }
}
