/*
 * Entry point for extraction. It binds to the Word application's active document and holds the
 * option flags and the XML output path. It then runs the modal progress dialog that does the work.
 * The dialog is shown inside a Suspender, so Word's visibility, screen updating and selection are
 * restored once it closes. Set the flags and XmlPath before calling ExtractOnBackground.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NetOffice.WordApi;
using NetOffice.WordApi.Enums;
using Welvitor.OfficeAddin.Processing.UI;
using Welvitor.OfficeAddin.Processing.Containers;

namespace Welvitor.OfficeAddin.Processing {
    public class Process {
        private readonly Document _document;
        private readonly NetOffice.WordApi.Application _wordApplication;

        /// <summary>
        /// Generates background thread for extraction processes
        /// </summary>
        /// <returns>Object that contains extracted data- without any data if ActiveElementDetection is not selected</returns>
        public DialogResult ExtractOnBackground() {
            // With both options off there is no work, so OK is returned without showing the dialog
            // or touching Word's state.
            if (!_detectActiveElements && !_convertHeadingsToBookmarks) {
                return DialogResult.OK;
            }

            // The using block restores Word's saved state even if the dialog throws.
            using (new Suspender(_wordApplication)) {
                // XmlPath is passed as it stands; if it was never set it is null.
                var progressForm = new ProgressForm(_convertHeadingsToBookmarks, _detectActiveElements, _document, XmlPath, _wordApplication);
                var result = progressForm.ShowDialog();
                progressForm.Dispose();
                return result;
            }
        }

        /// <summary>
        /// Xml file path
        /// </summary>
        public string XmlPath { get; set; }
        private bool _convertHeadingsToBookmarks = true;
        private bool _detectActiveElements = true;
        private NetOffice.WordApi.Enums.WdBuiltinStyle[] _headingsStyle = new NetOffice.WordApi.Enums.WdBuiltinStyle[] {
            WdBuiltinStyle.wdStyleHeading1,
            WdBuiltinStyle.wdStyleHeading2,
            WdBuiltinStyle.wdStyleHeading3,
            WdBuiltinStyle.wdStyleHeading4,
            WdBuiltinStyle.wdStyleHeading5,
            WdBuiltinStyle.wdStyleHeading6,
            WdBuiltinStyle.wdStyleHeading7,
            WdBuiltinStyle.wdStyleHeading8,
            WdBuiltinStyle.wdStyleHeading9
        };
        private List<HyperlinkInformation> _hyperlinkList = new List<HyperlinkInformation>();

        /// <summary>
        /// The document is captured once here, so switching documents afterwards does not change
        /// what ExtractOnBackground processes.
        /// </summary>
        public Process(NetOffice.WordApi.Application wordApplication) {
            _wordApplication = wordApplication;
            _document = _wordApplication.ActiveDocument;
        }

        /// <summary>
        /// ConvertHeadingsToBookmarks
        /// </summary>
        public bool ConvertHeadingsToBookmarks {
            get { return _convertHeadingsToBookmarks; }
            set { _convertHeadingsToBookmarks = value; }
        }

        /// <summary>
        /// DetectActiveElements or no
        /// </summary>
        public bool DetectActiveElements {
            get { return _detectActiveElements; }
            set { _detectActiveElements = value; }
        }
    }
}
