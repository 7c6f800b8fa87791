using System;
using System.Reflection;
using Microsoft.Deployment.WindowsInstaller;

namespace SyteLix.Example
{
	/// <summary>
	/// Does the installer's part for one custom action: shows each message, asks the user for the
	/// answer to a dialog, opens the package, runs the action and prints what it set.
	/// Arguments: package file, custom action name.
	/// </summary>
	public static class Program
	{
		private static readonly string[] ActionProperties = { "SOURCELIST", "BurnInstallerGUID", "INSTALLSOURCE", "WORDEXE", "WORDEXE_X64", "WORDEXE_X86" };

		private static MessageResult ShowMessage(InstallMessage messageType, string message, MessageButtons buttons, MessageIcon icon, MessageDefaultButton defaultButton)
		{
			Console.WriteLine("[{0}] {1}", messageType, message);
			if (messageType != InstallMessage.FilesInUse && (messageType != InstallMessage.Error || buttons == MessageButtons.OK))
			{
				return MessageResult.None;
			}

			Console.Write("Answer ({0}): ", messageType == InstallMessage.FilesInUse ? "Retry, Ignore, Cancel" : buttons.ToString());
			string answer = Console.ReadLine();
			MessageResult result;
			return answer != null && Enum.TryParse(answer.Trim(), true, out result) ? result : MessageResult.Cancel;
		}

		public static int Main(string[] args)
		{
			Installer.SetExternalUI(ShowMessage, InstallLogModes.FilesInUse | InstallLogModes.Error | InstallLogModes.Warning | InstallLogModes.User | InstallLogModes.Info);

			using (Session session = Installer.OpenPackage(args[0], true))
			{
				MethodInfo action = typeof(CustomActions).GetMethod(args[1], new[] { typeof(Session) });
				ActionResult result = (ActionResult)action.Invoke(null, new object[] { session });
				Console.WriteLine("ActionResult: {0}", result);

				foreach (string property in ActionProperties)
				{
					Console.WriteLine("{0}={1}", property, session[property]);
				}

				return result == ActionResult.Success ? 0 : 1;
			}
		}
	}
}
