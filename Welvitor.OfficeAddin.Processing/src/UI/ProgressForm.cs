/*
 * Modal dialog that runs document processing on a BackgroundWorker and reports the outcome. The
 * Shown event starts the worker, and DoWork calls DocumentProcessing off the UI thread.
 * ProgressChanged updates the bar and the percentage label. RunWorkerCompleted either closes the
 * dialog with OK or turns the button into a Close button carrying Cancel or Abort. The handler
 * receives this form so it can report status through SetText and reach the worker through
 * BgWorker.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using NetOffice.WordApi;

namespace Welvitor.OfficeAddin.Processing.UI {
    public partial class ProgressForm : Form {
        private readonly Word.DocumentHandler _documentHandler;

        private readonly BackgroundWorker _backgroundWorker = new BackgroundWorker();

        /// <summary>
        /// Initializes new ProgressForm object
        /// </summary>
        public ProgressForm(bool convertHeadingsToBookmarks, bool detectActiveElements, Document document, string xmlPath, NetOffice.WordApi.Application wordApplication)
        {
            _documentHandler = new Word.DocumentHandler(convertHeadingsToBookmarks, detectActiveElements, document, xmlPath, wordApplication, this);
            InitializeComponent();

            // Set up the background worker.
            _backgroundWorker.WorkerSupportsCancellation = true;
            // Required for ReportProgress calls to raise ProgressChanged; without it
            // ReportProgress throws.
            _backgroundWorker.WorkerReportsProgress = true;
            _backgroundWorker.DoWork += BackgroundProcessing;
            _backgroundWorker.ProgressChanged += BackgroundProgressChanged;
            _backgroundWorker.RunWorkerCompleted += BackgroundRunWorkerCompleted;
        }

        private Word.DocumentHandler DocumentHandler {
            get { return _documentHandler; }
        }

        public BackgroundWorker BgWorker {
            get { return _backgroundWorker; }
        }

        /// <summary>
        /// Wherein the real background work is done
        /// </summary>
        private void BackgroundProcessing(object sender, DoWorkEventArgs e) {
            // Get the BackgroundWorker that raised this event.
            BackgroundWorker worker = (BackgroundWorker)sender;

            // Cancellation is checked only before and after DocumentProcessing, so a cancel
            // request made during processing takes effect once that call returns.
            if (worker.CancellationPending) {
                e.Cancel = true;
                return;
            }

            // Start the time-consuming operation.
            DocumentHandler.DocumentProcessing();

            // If the operation was pending to be canceled.
            if (worker.CancellationPending) {
                e.Cancel = true;
            }

            // Runs on the worker thread, delaying completion by half a second after processing
            // ends.
            Thread.Sleep(500);
        }

        /// <summary>
        /// For updating the UI, regarding the progress of the BackgroundProcessing->DocumentProcessing
        /// </summary>
        private void BackgroundProgressChanged(object sender, ProgressChangedEventArgs e) {
            label2.Text = e.ProgressPercentage + "%";
            // ProgressPercentage must stay within 0 to 100, the bar's default range, or setting
            // Value throws.
            progressBar1.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// On finishing the background job
        /// </summary>
        private void BackgroundRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // Cancellation is tested before Error. In both cases the dialog stays open until the
            // user presses the relabelled button.
            if (e.Cancelled) {
                SetText(Net.UI.Properties.Strings.Msg_Error_Creation_Canceled);
                Net.Common.LogUtils.Tracer.Instance.TraceWL3("Canceled.");
                button1.Text = Net.UI.Properties.Strings.PPDlg_BtnClose;
                button1.Enabled = true;
                button1.DialogResult = DialogResult.Cancel;
                return;
            }

            if (e.Error != null) {
                SetText(Net.UI.Properties.Strings.Msg_Error_Creation_Error);
                Net.Common.LogUtils.Tracer.Instance.TraceWL3("Error: {0}", e.Error.Message);
                button1.Text = Net.UI.Properties.Strings.PPDlg_BtnClose;
                button1.Enabled = true;
                button1.DialogResult = DialogResult.Abort;
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void button1_Click(object sender, EventArgs e) {
            // None means the job is still running, so the click requests cancellation; any other
            // value means the job has finished and the click closes the dialog with that result.
            if (button1.DialogResult == DialogResult.None) {
                _backgroundWorker.CancelAsync();
                button1.Enabled = false;
            } else {
                DialogResult = button1.DialogResult;
                Close();
            }
        }

        /// <summary>
        /// Sets the displayed text on the user Windows-UI
        /// </summary>
        public void SetText(string statusText) {
            // Invoke marshals the update to the UI thread and waits for it, so the worker thread
            // may call this.
            this.Invoke(new MethodInvoker(() => label1.Text = statusText));
        }

        private void ProgressForm_Shown(object sender, EventArgs e) {
            SetText(Net.UI.Properties.Strings.PPDlg_OnShow);
            // Resetting to None makes the first click mean cancel rather than close.
            button1.DialogResult = DialogResult.None;
            _backgroundWorker.RunWorkerAsync();
        }
    }
}
