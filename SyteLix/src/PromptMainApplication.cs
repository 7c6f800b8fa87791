/*
 * Checks whether one named process runs and, while it does, shows an installer error message with
 * Retry and Cancel buttons. PromptMain returns true at once when the process is absent; otherwise
 * showErrorDlg repeats the check after each Retry or OK and shows the message again until the
 * process is gone or the user cancels.
 */
using System.Diagnostics;
using Microsoft.Deployment.WindowsInstaller;

namespace SyteLix
{
	public class PromptMainApplication
	{
		private string _lProcessName;
		private string _lDisplayName;
		private Session _lSession;
		private string _lApplicationFolder;

		public PromptMainApplication(Session session, string processName, string displayName, string applicationFolder)
		{
			_lProcessName = processName;
			_lDisplayName = displayName;
			_lSession = session;
			_lApplicationFolder = applicationFolder;
		}

		public bool PromptMain()
		{
			if (!MainProcIsRunning(_lProcessName))
			{
				return true;
			}
			else
			{
				return showErrorDlg();
			}
		}
			
		public bool MainProcIsRunning(string ProcessName) 
		{
			_lSession.Log("CA CloseWelvitor: MainProcIsRunning() started");
			Process[] proc = Process.GetProcesses();
			//get running processes

			foreach (Process pr in proc) 
			{
				if (pr.ProcessName == _lProcessName)
				{
					_lSession.Log("CA CloseWelvitor: find running process: " + _lProcessName);
					return true;
				}
			}
			
			return false;
		}

		public bool showErrorDlg()
		{
			_lSession.Log("CA CloseWelvitor: showErrorDlg() started");
			// Field 1 carries the error number the message is built from and fields 2 to 6 carry
			// its arguments; field 5 holds a single space.
			Record dialogRecord = new Record(7);
			dialogRecord[0] = null;

			try
			{
				dialogRecord[0] = null;
				dialogRecord[1] = "1603";
				dialogRecord[2] = _lApplicationFolder;
				dialogRecord[3] = _lProcessName + ".exe";
				dialogRecord[4] = _lProcessName;
				dialogRecord[5] = " ";
				dialogRecord[6] = _lDisplayName;
				
				// The message type and the button choice are combined into one flag value.
				MessageResult retResult = _lSession.Message(InstallMessage.Error | (InstallMessage)MessageButtons.RetryCancel, dialogRecord);
				if (retResult == MessageResult.Retry || retResult == MessageResult.OK)
				{
					_lSession.Log("CA CloseWelvitor: showErrorDlg (Retry, OK) result: " + retResult);
					return (!MainProcIsRunning(_lProcessName)) || showErrorDlg();
				}
				else
				{
					return false;
				}						
			}
			catch (InstallerException e)
			{
				// An installer failure while showing the message is logged and counted like
				// Cancel.
				_lSession.Log("CA CloseWelvitor: InstallerException:" + e.ErrorCode + ":" + e.Message + ":" + e + ":" + e.Data);
				return false;
			}
			finally
			{
				dialogRecord.Close();
			}
		}
	}
}
