/*
 * A frameless progress dialog runs document processing on a BackgroundWorker and reports progress
 * in a label and a bar. The constructor builds the DocumentHandler, passing this form to it, and
 * wires the worker events. The worker starts only from the Shown event. On success the form closes
 * with OK. On cancel or error the single button becomes a Close button carrying Cancel or Abort.
 * The button's DialogResult doubles as state: None means work is still running, and a click then
 * requests cancellation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Welvitor.OfficeAddin.Net.Common;
using Welvitor.OfficeAddin.Net.UI.Properties;
using Welvitor.OfficeAddin.Processing.Word;
using NetOffice.WordApi;

using Application = NetOffice.WordApi.Application;
using Level = Welvitor.OfficeAddin.Net.Common.Level;
using Strings = Welvitor.OfficeAddin.Net.UI.Properties.Strings;

namespace Welvitor.OfficeAddin.Processing.UI
{

    public class ProgressForm : Form
    {
        #region Variables

        private readonly DocumentHandler _documentHandler;

        private System.ComponentModel.IContainer components;
        private Label label1;
        private ProgressBar progressBar1;
        private Button button1;
        private Label label2;
        #endregion

        public ProgressForm(bool convertHeadingsToBookmarks, bool detectActiveElements, Document document,
            string xmlPath, Application wordApplication)
        {
            // The handler is created before InitializeComponent, so the form's controls are still
            // null at this point.
            _documentHandler = new DocumentHandler(convertHeadingsToBookmarks, detectActiveElements, document, xmlPath, wordApplication, this);
            InitializeComponent();

            // Without cancellation support CancelAsync throws InvalidOperationException. Without
            // progress support ReportProgress throws.
            _backgroundWorker.WorkerSupportsCancellation = true;
            _backgroundWorker.WorkerReportsProgress = true;
            _backgroundWorker.DoWork += new DoWorkEventHandler(BackgroundProcessing);

            _backgroundWorker.ProgressChanged +=
                new ProgressChangedEventHandler(BackgroundProgressChanged);
            _backgroundWorker.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(
                        BackgroundRunWorkerCompleted);
        }

        #region Properties
        private DocumentHandler DocumentHandler{ get { return _documentHandler; } }

        private readonly BackgroundWorker _backgroundWorker = new BackgroundWorker();

        public BackgroundWorker BgWorker { get { return _backgroundWorker; } }
        #endregion

        #region Background worker methodes
        /// <summary>
        /// Runs on a worker thread. Cancellation is checked only before and after
        /// DocumentProcessing, so a cancel requested during processing takes effect only after it
        /// returns.
        /// </summary>
        private void BackgroundProcessing(object sender, DoWorkEventArgs e)
        {
            var worker = (BackgroundWorker)sender;

            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            // Start document processing.
            DocumentHandler.DocumentProcessing();

            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }

            // Holds the worker 500 ms after processing, even when a cancel was flagged, before the
            // completed event fires.
            Thread.Sleep(500);
        }

        /// <summary>
        /// Runs on the UI thread. The percentage must stay within the bar's default 0 to 100, or
        /// setting Value throws.
        /// </summary>
        private void BackgroundProgressChanged(object sender,
                ProgressChangedEventArgs e)
        {
            label2.Text = e.ProgressPercentage + "%";
            progressBar1.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Cancelled is tested before Error. In both failure branches the button's DialogResult
        /// becomes non-None, which turns the next click into closing instead of cancelling.
        /// </summary>
        private void BackgroundRunWorkerCompleted(object sender,
                RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                SetText(Strings.Msg_Error_Creation_Canceled);
                Logger.Log(Level.Info, @"Canceled.");
                button1.Text = Strings.PPDlg_BtnClose;
                button1.Enabled = true;
                button1.DialogResult = DialogResult.Cancel;
            }
            else if (e.Error != null)
            {
                SetText(Strings.Msg_Error_Creation_Error);
                Logger.Log(Level.Error, @"Error: {0}", e.Error.Message);
                button1.Text = Strings.PPDlg_BtnClose;
                button1.Enabled = true;
                button1.DialogResult = DialogResult.Abort;
            }
            else
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
        #endregion

        #region Button handling
        /// <summary>
        /// ProgressForm_Shown sets None, and only the completed handler changes it.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // If the progress bar is still running ...
            if (button1.DialogResult == DialogResult.None)
            {
                _backgroundWorker.CancelAsync();
                button1.Enabled = false;
            }
            else
            {
                DialogResult = button1.DialogResult;
                Close();
            }

        }
        #endregion

        /// <summary>
        /// Marshals the update to the UI thread with a blocking Invoke, so the worker can call it.
        /// It needs the window handle to exist.
        /// </summary>
        public void SetText(string statusText)
        {
            Invoke((MethodInvoker)(() => label1.Text = statusText));
        }

        /// <summary>
        /// Starting the worker here means the window exists before any SetText or progress call.
        /// </summary>
        private void ProgressForm_Shown(object sender, EventArgs e)
        {
            // Applying localization to controls on progress form.
            SetText(Strings.PPDlg_OnShow);
            button1.DialogResult = DialogResult.None;
            _backgroundWorker.RunWorkerAsync();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            progressBar1 = new ProgressBar();
            button1 = new Button();
            label2 = new Label();
            SuspendLayout();
            // 
            // label1
            // 
            label1.Location = new Point(12, 9);
            label1.Name = "label1";
            label1.Size = new Size(375, 23);
            label1.TabIndex = 0;
            label1.Text = "label1";
            // 
            // progressBar1
            // 
            progressBar1.Location = new Point(12, 46);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(375, 23);
            progressBar1.TabIndex = 1;
            // 
            // button1
            // 
            button1.Location = new Point(312, 75);
            button1.Name = "button1";
            button1.Size = new Size(75, 23);
            button1.TabIndex = 2;
            button1.Text = Strings.PPDlg_BtnCancel;
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click);
            // 
            // label2
            // 
            label2.Location = new Point(12, 80);
            label2.Name = "label2";
            label2.Size = new Size(52, 18);
            label2.TabIndex = 3;
            label2.Text = "label2";
            // 
            // ProgressForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackgroundImageLayout = ImageLayout.None;
            ClientSize = new Size(400, 111);
            Controls.Add(label2);
            Controls.Add(button1);
            Controls.Add(progressBar1);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.None;
            Name = "ProgressForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "ProgressForm";
            Shown += new EventHandler(ProgressForm_Shown);
            ResumeLayout(false);
        }
    }
}
