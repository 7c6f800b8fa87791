/*
 * Finds which of a list of process names are running and, through the installer's files-in-use
 * dialog, asks the user to close them. ProcIsRunning scans the process table and either only
 * reports or calls showFilesInUse, which calls back into ProcIsRunning after Retry or OK, so the
 * scan repeats until the processes are gone or the user picks another answer. Process and display
 * names are parallel arrays matched by index.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.Deployment.WindowsInstaller;

namespace SyteLix
{
	public class PromptCloseAplication
	{
		private string _lProductName;
		private string[] _lProcessName;
		private string[] _lDisplayName;
		private Session _lSession;
		private string _lApplicationFolder;


		public PromptCloseAplication(Session session, string productName, string[] processName, string[] displayName, string applicationFolder)
		{
			_lProductName = productName;
			_lProcessName = processName;
			_lDisplayName = displayName;
			_lSession = session;
			_lApplicationFolder = applicationFolder;
		}

		public ActionResult ProcIsRunning(bool check) 
		{
			_lSession.Log("CA CloseApplications: ProcIsRunning() started");
			Process[] proc = Process.GetProcesses();
			ArrayList runningProcesses = new ArrayList();

			//get running processes
			bool found = false;
			foreach (Process pr in proc) 
			{
				foreach (string s in _lProcessName) 
				{
					// Process names are compared without the .exe extension and case-sensitively;
					// a process running in several instances is added once.
					if (pr.ProcessName == s)
					{
						if (!runningProcesses.Contains(s))
						{
							runningProcesses.Add(s);     
							_lSession.Log("CA CloseApplications: Find running process:" + s);
						}		
						found = true;
					}
				}
			}

			if (found) 
			{
				if (!check) 
				{
					return showFilesInUse((string[]) runningProcesses.ToArray(typeof(string)));
				}

                return ActionResult.Failure; // error
			}

			return ActionResult.Success;
		}


		public ActionResult showFilesInUse(string[] procToClose)
		{
			_lSession.Log("CA CloseApplications: show FilesInUse dlg");
			// Field 0 stays empty and each process takes two fields, its name and its display
			// text; for foo shown as Foo App, fields 1 and 2 become foo and Foo App (foo.exe).
			Record dialogRecord = new Record(procToClose.Length * 2 + 1);
			dialogRecord[0] = null;


			int ii = 1;
			for (int i = 0; i < procToClose.Length; i++) 
			{
				for (int jj = 0; jj < _lProcessName.Length; jj++) 
				{
					if (procToClose[i] == _lProcessName[jj]) 
					{
						_lSession.Log("CA CloseApplications: Application(s) to close:" + _lProcessName[jj] +  " - " +  _lDisplayName[jj]);
						dialogRecord[ii] = _lProcessName[jj];
						ii++;
						dialogRecord[ii] = _lDisplayName[jj] + " (" + _lProcessName[jj] +  ".exe)";
						ii++;
					}
				}
			}
			
			try 
			{
				MessageResult retResult = _lSession.Message(InstallMessage.FilesInUse, dialogRecord);

				if (retResult == MessageResult.Retry || retResult == MessageResult.OK) 
				{
					_lSession.Log("CA CloseApplications: FilesInUse dlg (Retry, OK) return:" + retResult);
					return ProcIsRunning(false);
				}
                else
                {
                    // Any other answer, such as Ignore or No, lets setup continue with the
                    // processes still running.
                    return ActionResult.Success;
                }
			} 
			catch (InstallCanceledException e) 
			{
				// Cancel in the dialog arrives as this exception and fails the action.
				_lSession.Log("CA CloseApplications: Installation canceled - Exception:" + e.Message);
                return ActionResult.Failure;
			}
			finally
			{
				dialogRecord.Close();
			}
		}
	}
}
