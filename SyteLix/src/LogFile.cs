/*
 * Appends one line, the category followed directly by the message, to a text file, creating the
 * file when absent and closing it after each call.
 */
using System.IO;
using Microsoft.Deployment.WindowsInstaller;

namespace SyteLix
{
	public class LogFile
	{
		private string fileName;	

		public LogFile()
		{
			fileName = @"C:\Works\SyteLixLog.txt";
		}

		public LogFile(string fileName)
		{
			this.fileName = fileName;
		}

		public void MyLogFile(string strCategory, string strMessage)
		{
			using (StreamWriter sw = new StreamWriter(new FileStream(fileName, FileMode.Append)))
			{
				sw.WriteLine("{0}{1}", strCategory, strMessage);
			}
		}

	}
}
