/*
 * Windows Installer custom actions, each taking the Session and reporting an ActionResult. Two
 * pairs of actions read comma-separated process lists from installer properties and hand them to
 * PromptCloseAplication or PromptMainApplication, which scan the running processes and prompt the
 * user to close them. The remaining actions set installer properties from the environment: a copy
 * of the running MSI under the roaming application data folder, a dependent key found under the
 * installer Dependencies registry tree, an installsource value read from two registry locations,
 * and the bitness of the registered Winword.exe from the kernel32 GetBinaryType call.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Win32;

namespace SyteLix
{
	public class CustomActions
	{
		/// <summary>
		/// Imported from kernel32; returns true when the file is an executable and writes its type
		/// code to lpBinaryType.
		/// </summary>
		[DllImport("kernel32.dll")]
		public static extern bool GetBinaryType(string lpApplicationName, out uint lpBinaryType);

		public const int SCS_32BIT_BINARY = 0; // A 32-bit Windows-based application
		public const int SCS_64BIT_BINARY = 6; // A 64-bit Windows-based application 


        /// <summary>
        /// Shows the files-in-use dialog for any running process named in CloseProcess and returns
        /// what ProcIsRunning(false) decides; CloseProcess and CloseProcessName are parallel lists,
        /// so with "a,b" and "A App,B App" process a is shown as A App.
        /// </summary>
        [CustomAction]
		public static ActionResult ClosePrompt(Session session)
		{
			session.Log("CA CloseApplications: Begin");
			ActionResult ret;

			try
			{   // Get properties values	
				string appFolder = session["APPLICATIONFOLDER"];
				string productName = session["ProductName"];
				string[] closeProc = session["CloseProcess"].Split(",".ToCharArray());
				string[] closeProcName = session["CloseProcessName"].Split(",".ToCharArray());
			
				// The counts must match because showFilesInUse looks up each display name by the
				// index of its process name.
				if (closeProc.Length != closeProcName.Length)
				{
					session.Log("CA CloseApplications: Please check that property 'CloseProcess' and 'CloseProcDisplayName' exist and have same number of items.");
                    return ActionResult.Failure; // Error
				}

				// Create new PromptCLoseApplication object and call ProcIsRubnning()
				PromptCloseAplication promptCloseApp = new PromptCloseAplication(session, productName, closeProc, closeProcName, appFolder);
				session.Log("CA CloseApplications: End");
				// ProcIsRunning may pass through the dialog several times before it returns.
				ret = promptCloseApp.ProcIsRunning(false);

			} 
			catch (Exception e)
			{
				session.Log("CA CloseApplications: Exception:" + e.Message);
                return ActionResult.Failure; // Error   
			}

		 	return ret;   
		}

		/// <summary>
		/// Same setup as ClosePrompt but passes check as true, so it only reports: Failure when any
		/// listed process runs, Success otherwise, and no dialog is shown.
		/// </summary>
		[CustomAction]
		public static ActionResult ClosePrompt_check(Session session)
		{
			session.Log("CA ClosePrompt_ckeck: Begin");
			ActionResult ret;
			try
			{   // Get properties values	
				string appFolder = session["APPLICATIONFOLDER"];
				string productName = session["ProductName"];
				string[] closeProc = session["CloseProcess"].Split(",".ToCharArray());
				string[] closeProcName = session["CloseProcessName"].Split(",".ToCharArray());
				
				if (closeProc.Length != closeProcName.Length)
				{
					session.Log("CA ClosePrompt_ckeck: Please check that property 'CloseProcess' and 'CloseProcDisplayName' exist and have same number of items.");
                    return ActionResult.Failure; // Error
				}

				// Create new PromptCLoseApplication object and call ProcIsRubnning()
				PromptCloseAplication promptCloseApp = new PromptCloseAplication(session, productName, closeProc, closeProcName, appFolder);
				session.Log("CA ClosePrompt_ckeck: End");
				ret = promptCloseApp.ProcIsRunning(true); // check == true
			} 
			catch (Exception e)
			{
				session.Log("CA ClosePrompt_ckeck: Exception:" + e.Message);
                return ActionResult.Failure; // Error     
			}
		 	return ret;   
		}


		/// <summary>
		/// Prompts for each entry of MainProcess in turn; the first entry whose prompt is declined
		/// stops the loop and fails the action, and later entries are not checked.
		/// </summary>
		[CustomAction]
		public static ActionResult CloseWelvitor(Session session)   //PromptMainApplication 
		{
			session.Log("CA CloseWelvitor Begin");
			
			try
			{   // Get properties values	
                string appFolder = session["APPLICATIONFOLDER"];
				string productName = session["ProductName"];

				string[] mainProc = session["MainProcess"].Split(",".ToCharArray());
				string reader;

				// For product names containing "Reader", the last two characters are dropped
				// before the name is shown in the prompt; "Welvitor Reader 7" would become
				// "Welvitor Reader".
				if (productName.Contains("Reader"))
					reader = productName.Substring(0, productName.Length - 2);
				else
					reader = productName;


				if (mainProc.Length > 0)
				{
					for (int i = 0; i < mainProc.Length; ++i)
					{
    					session.Log("CA CloseWelvitor prompting process {0} - {1} to close.", mainProc[i], reader);

						// Create new PromptMainApplication object and call PromptMain()
						PromptMainApplication promptMainApp = new PromptMainApplication(session, mainProc[i], reader, appFolder);
						// PromptMain returns false only when the user cancels the message or the
						// installer raises an error while showing it.
						if (!promptMainApp.PromptMain())
                            return ActionResult.Failure; // Error     
					}

				}
				else
				{
					session.Log("CA CloseWelvitor: Please check that property 'MainProcess' and 'MainProcessName' exist and have same number of items.");
                    return ActionResult.Failure; // Error     
				}
			} 
			catch (Exception e)
			{
				session.Log("CA CloseWelvitor: Exception:" + e.Message);
                return ActionResult.Failure; // Error     
			}
			 // No errors
			session.Log("CA CloseWelvitor: End");
			
		 	return ActionResult.Success;   
		}

        /// <summary>
        /// Copies the MSI being run (OriginalDatabase) into a per-product folder under the roaming
        /// application data folder and stores that folder in SOURCELIST; for ProductCode {P} and
        /// setup.msi the copy lands in ApplicationData\Downloaded Installations\{P}\setup.msi.
        /// </summary>
        [CustomAction]
        public static ActionResult ModifyMsiSourceList(Session session)
        {
            session.Log("CA ModifyMsiSourceList: Begin");
            string originalDatabase = session["OriginalDatabase"];
            string productCode = session["ProductCode"];
            session.Log("CA ModifyMsiSourceList: OriginalDatabase :" + originalDatabase);
            string msiName = Path.GetFileName(originalDatabase);
            string folder = Path.GetDirectoryName(originalDatabase);

            // Copy msi file from user folder to APPDATA
            session.Log("CA ModifyMsiSourceList: MSI source folder" + folder + ", MSI Name: " + msiName);

            string AppDatafolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                                   "\\Downloaded Installations\\" + productCode;

            // FileNotFoundException, DirectoryNotFoundException and PathTooLongException derive
            // from IOException, so their handlers must stay ahead of the IOException one;
            // exceptions of other types are not caught here and leave the action.
            try
            {
                if (!Directory.Exists(AppDatafolder))
                    Directory.CreateDirectory(AppDatafolder);
                session.Log("CA ModifyMsiSourceList: Copy MSI file:" + originalDatabase + " to " + AppDatafolder + "\\" + msiName);
                // The third argument overwrites any copy left by an earlier run.
                File.Copy(originalDatabase, AppDatafolder + "\\" + msiName, true);

                session["SOURCELIST"] = AppDatafolder;

                return ActionResult.Success;
            }
            catch (UnauthorizedAccessException)
            {
                session.Log("The caller does not have the required permission.");
                return ActionResult.Failure;
            }

            catch (ArgumentException)
            {
                session.Log("One of the arguments is invalid.");
                return ActionResult.Failure;
            }

            catch (PathTooLongException)
            {
                session.Log("The specified path, file name, or both exceed the system-defined maximum length.");
                return ActionResult.Failure;
            }

            catch (DirectoryNotFoundException)
            {
                session.Log("At least one of the specified paths are invalid.");
                return ActionResult.Failure;
            }

            catch (FileNotFoundException)
            {
                session.Log("{0} was not found", originalDatabase);
                return ActionResult.Failure;
            }

            catch (IOException)
            {
                session.Log("An I/O error has occurred.");
                return ActionResult.Failure;
            }

            catch (NotSupportedException)
            {
                session.Log("Source filename is in invalid format.");
                return ActionResult.Failure;
            }
        }

		/// <summary>
		/// When WIX_UPGRADE_DETECTED holds a code, reads the subkey names under that code's
		/// Dependents key in HKLM and stores the first one in BurnInstallerGUID; with no detected
		/// upgrade or no subkeys the property keeps its value.
		/// </summary>
		[CustomAction]
		public static ActionResult FindBurnInstaller(Session session) 
		{
		 	session.Log("CA FindBurnInstaller: Begin");
			try 
			{	
				string upgradeCode = session["WIX_UPGRADE_DETECTED"];
				session.Log("CA FindBurnInstaller: Wix_Upgrade_Detected" + upgradeCode);
				string burnGUID = session["BurnInstallerGUID"];
				session.Log("CA FindBurnInstaller: BurnInstallerGUID:" + burnGUID);

				if (upgradeCode != "" && upgradeCode != null)
				{
					session.Log("CA FindBurnInstaller: Wix_Upgrade_Detected");
					RegistryKey rKey = Registry.LocalMachine;
					try
					{
						string[] subKeys;
						using (RegistryKey rk = rKey.OpenSubKey("SOFTWARE\\Classes\\Installer" + 
							"\\Dependencies\\" + upgradeCode + "\\Dependents"))
						{
							// If the Dependents key is absent, OpenSubKey yields null and this
							// call throws, which the inner handler logs and still treats as
							// Success.
							subKeys = rk.GetSubKeyNames();
						}
						if (subKeys.Length == 0)
						{
							session.Log("CA RemoveBurnInstaller: GUID=0");
						}
						else
						{
							// Only the first name is kept; with several dependents the rest are
							// only counted in the log.
							session["BurnInstallerGUID"] = subKeys[0];
							if (subKeys.Length == 1)
							{
								session.Log("CA RemoveBurnInstaller: GUID=1");
							}
							else
							{
								session.Log("CA RemoveBurnInstaller: GUID=" + subKeys.Length);
							}
						}
					} 
					catch (Exception e) 
					{
						session.Log("CA FindBurnInstaller: Can't find registry key - Exception:" + e.ToString());
						return ActionResult.Success;
					}
				}
				return ActionResult.Success;
			}
			catch (Exception e) 
			{
				session.Log("CA FindBurnInstaller: Exception:" + e.ToString());
				return ActionResult.Failure;
			}
		}


		// The OEM version of Reader 7.3 doesn't use Burn.  It has no upgrade code/Registry key under Dependency
		// Upgrade is not working because upgrade code/Dependency info key is missing.
		// Retrieve installsource from Pro's registry
		[CustomAction]
		public static ActionResult SetInstallsource_evritra(Session session)
		{
			// Checks the Pro 7 key first and then each Pro 8 version in proVersions; a later key
			// that holds a value replaces the earlier result, so when both are present the Pro 8
			// value wins.
			session.Log("CA SetInstallsource_evritra: Begin");
			string result = "";
			
			// Looking for installsource in Pro 7
			try 
			{	
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Welvitor PDF\\Professional\\7.0\\settings"))
				{
					result = key.GetValue("installsource").ToString(); 
				}                              
			}
			catch (Exception e) 
			{
				session.Log("CA SetInstallsource_evritra: Can't find Pro 7 registry key - Exception:" + e.ToString());
			}
			// Looking for installsource in Pro 8
			String pro8 = "SOFTWARE\\Welvitor\\Pro\\";
			String[] proVersions = {"8.0"};
			foreach (String version in proVersions)
			{
				try {
					// A missing key or value throws here; the handler logs it and result keeps
					// whatever the earlier lookup found.
					using (RegistryKey key = Registry.LocalMachine.OpenSubKey(pro8 + version + "\\settings"))
					{
						result = key.GetValue("installsource").ToString();
					}
				}
				catch (Exception e) 
				{
					session.Log("CA SetInstallsource_evritra: Can't find registry key - Exception:" + e.ToString());
				}
			}	
             
			// INSTALLSOURCE is set only for values that begin with "evritra"; any other value, or
			// none at all, leaves the property as it is.
			if (result.StartsWith("evritra")) 
			{
				session["INSTALLSOURCE"] = result;
				session.Log("CA SetInstallsource_evritra set installsource to:" + result); 
			} 

			return ActionResult.Success;
		}

		/// <summary>
		/// Reads the default value of the App Paths key for Winword.exe and sets WORDEXE plus
		/// either WORDEXE_X64 or WORDEXE_X86 from the type GetBinaryType reports.
		/// </summary>
		[CustomAction]
		public static ActionResult GetOfficeBinaryType(Session session)
		{
			session.Log("CA GetOfficeBinaryType: Begin");
			try
			{
				String result;
				RegistryKey rKey = Registry.LocalMachine;
				using (RegistryKey winwordKey = rKey.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\Winword.exe"))
				{
					result = winwordKey.GetValue(null).ToString();
				}

				if (!string.IsNullOrEmpty(result))
				{
					uint exeType = uint.MaxValue;
					if (GetBinaryType(result, out exeType))
					{
						session["WORDEXE"] = "1";

						// Only type 6 counts as 64-bit; every other type the call reports, such as
						// 0 for SCS_32BIT_BINARY, sets the x86 flag.
						if (exeType == SCS_64BIT_BINARY)
						{
							session["WORDEXE_X64"] = "1";
							session.Log("CA GetOfficeBinaryType: x64");
						}
						else
						{
							session["WORDEXE_X86"] = "1";
							session.Log("CA GetOfficeBinaryType: x86");
						}
					}
					else
					{
						session.Log("CA GetOfficeBinaryType: API function GetBinaryType failed");
                        return ActionResult.Failure; // Error
                    }
				}
				else
				{
					session.Log("CA GetOfficeBinaryType: Cannot find office path");
				}

				return ActionResult.Success;
			}
			catch (Exception e)
			{
				// A missing App Paths key or default value ends here and, unlike a failed
				// GetBinaryType call, still returns Success.
				session.Log("CA GetOfficeBinaryType: Exception:" + e.ToString());
				return ActionResult.Success;
			}
		}
	}
}
