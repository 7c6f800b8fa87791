/*
 * Saves Word's display state on construction and restores it on Dispose, so work inside a using
 * block runs with screen updates off.
 */
using System;
using NetOffice.WordApi;

namespace Welvitor.OfficeAddin.Processing {
    internal class Suspender : IDisposable {
        private readonly Application _wordApplication;
        private State _state;

        public Suspender(Application wordApplication) {
            _wordApplication = wordApplication;
            Suspend();
        }

        public void Dispose() {
            Resume();
        }

        /// <summary>
        /// Calling Suspend twice overwrites the first snapshot, so Resume then restores the already
        /// suspended state.
        /// </summary>
        public void Suspend() {
            _state.Visible = _wordApplication.Visible;
            _state.ScreenUpdating = _wordApplication.ScreenUpdating;
            _state.SelectionRange = _wordApplication.Selection.Range;
            _wordApplication.Visible = true;
            _wordApplication.ScreenUpdating = false;
        }

        public void Resume() {
            _wordApplication.Visible = _state.Visible;
            _wordApplication.ScreenUpdating = _state.ScreenUpdating;
            // Reselects the range saved at suspension.
            _state.SelectionRange.Select();
        }
    }
}
