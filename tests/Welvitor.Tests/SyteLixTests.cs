using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Win32;
using SyteLix;
using Xunit;

namespace Welvitor.Tests
{
    /// <summary>
    /// Each custom action on a session that Installer.OpenPackage opens from a package file the
    /// test writes; the test's external UI handler records the messages and gives the answers.
    /// </summary>
    public class SyteLixTests : IDisposable
    {
        private const string ProcessName = "welvitortest";
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "sytelix-" + Guid.NewGuid().ToString("N"));
        private readonly List<string> _messages = new List<string>();
        private readonly List<string> _registryKeys = new List<string>();
        private Func<InstallMessage, MessageResult> _answer = type => MessageResult.None;
        private Process _running;

        public SyteLixTests()
        {
            Directory.CreateDirectory(_folder);
            Installer.SetExternalUI(Handler, InstallLogModes.FilesInUse | InstallLogModes.Error | InstallLogModes.Info);
        }

        public void Dispose()
        {
            Installer.SetExternalUI((ExternalUIHandler)null, InstallLogModes.None);
            EndProcess();
            foreach (string key in _registryKeys)
            {
                Registry.LocalMachine.DeleteSubKeyTree(key, false);
            }

            Directory.Delete(_folder, true);
        }

        private MessageResult Handler(InstallMessage messageType, string message, MessageButtons buttons, MessageIcon icon, MessageDefaultButton defaultButton)
        {
            if (messageType == InstallMessage.Info)
            {
                return MessageResult.None;
            }

            _messages.Add(messageType + ": " + message);
            return _answer(messageType);
        }

        private Session OpenPackage(params string[] properties)
        {
            string package = Path.Combine(_folder, "product.msi");
            File.WriteAllLines(package, properties);
            return Installer.OpenPackage(package, true);
        }

        /// <summary>
        /// Starts a copy of sleep under a name of the test's own.
        /// </summary>
        private void StartProcess()
        {
            string program = Path.Combine(_folder, ProcessName);
            File.Copy("/bin/sleep", program);
            Process.Start("chmod", "+x " + program).WaitForExit();
            _running = Process.Start(program, "300");
            while (Process.GetProcessesByName(ProcessName).Length == 0)
            {
                Thread.Sleep(20);
            }
        }

        private void EndProcess()
        {
            if (_running != null && !_running.HasExited)
            {
                _running.Kill();
                _running.WaitForExit();
            }
        }

        /// <summary>
        /// Creates the key; the highest of its keys that did not exist yet is removed at the end.
        /// </summary>
        private RegistryKey CreateKey(string path)
        {
            string created = path;
            for (string parent = path; parent.Contains("\\"); created = parent)
            {
                parent = parent.Substring(0, parent.LastIndexOf('\\'));
                using (RegistryKey existing = Registry.LocalMachine.OpenSubKey(parent))
                {
                    if (existing != null)
                    {
                        break;
                    }
                }
            }

            _registryKeys.Add(created);
            return Registry.LocalMachine.CreateSubKey(path);
        }

        [Fact]
        public void ClosePromptShowsFilesInUseUntilTheProcessEndsOrIsIgnored()
        {
            StartProcess();
            using (Session session = OpenPackage("ProductName=Welvitor", "CloseProcess=other," + ProcessName, "CloseProcessName=Other,Test Timer"))
            {
                _answer = type => _messages.Count == 1 ? MessageResult.Ignore : MessageResult.Cancel;
                Assert.Equal(ActionResult.Success, CustomActions.ClosePrompt(session));
                Assert.Single(_messages);
                _messages.Clear();

                _answer = type => { EndProcess(); return MessageResult.Retry; };
                Assert.Equal(ActionResult.Success, CustomActions.ClosePrompt(session));
                Assert.Equal(new[] { "FilesInUse: 1: " + ProcessName + " 2: Test Timer (" + ProcessName + ".exe)" }, _messages);
            }
        }

        [Fact]
        public void ClosePromptFailsOnCancelAndOnListsOfDifferentLength()
        {
            StartProcess();
            using (Session session = OpenPackage("ProductName=Welvitor", "CloseProcess=" + ProcessName, "CloseProcessName=Test Timer"))
            {
                _answer = type => MessageResult.Cancel;
                Assert.Equal(ActionResult.Failure, CustomActions.ClosePrompt(session));
                Assert.Single(_messages);
            }

            using (Session session = OpenPackage("ProductName=Welvitor", "CloseProcess=" + ProcessName + ",other", "CloseProcessName=Test Timer"))
            {
                Assert.Equal(ActionResult.Failure, CustomActions.ClosePrompt(session));
                Assert.Single(_messages);
            }
        }

        [Fact]
        public void ClosePromptCheckFailsWhileTheProcessRuns()
        {
            using (Session session = OpenPackage("ProductName=Welvitor", "CloseProcess=" + ProcessName, "CloseProcessName=Test Timer"))
            {
                Assert.Equal(ActionResult.Success, CustomActions.ClosePrompt_check(session));
                StartProcess();
                Assert.Equal(ActionResult.Failure, CustomActions.ClosePrompt_check(session));
                Assert.Empty(_messages);
            }
        }

        [Fact]
        public void CloseWelvitorShowsError1603UntilTheProcessEnds()
        {
            StartProcess();
            using (Session session = OpenPackage("ProductName=Welvitor Reader 7", "APPLICATIONFOLDER=/opt/welvitor", "MainProcess=" + ProcessName))
            {
                _answer = type => MessageResult.Cancel;
                Assert.Equal(ActionResult.Failure, CustomActions.CloseWelvitor(session));
                Assert.Equal("Error: 1: 1603 2: /opt/welvitor 3: " + ProcessName + ".exe 4: " + ProcessName + " 5:   6: Welvitor Reader", _messages[0]);

                _answer = type => { EndProcess(); return MessageResult.Retry; };
                Assert.Equal(ActionResult.Success, CustomActions.CloseWelvitor(session));
                Assert.Equal(2, _messages.Count);
            }
        }

        [Fact]
        public void ModifyMsiSourceListCopiesThePackage()
        {
            string productCode = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";
            string copyFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Downloaded Installations", productCode);
            try
            {
                using (Session session = OpenPackage("ProductCode=" + productCode))
                {
                    Assert.Equal(ActionResult.Success, CustomActions.ModifyMsiSourceList(session));
                    Assert.True(File.Exists(Path.Combine(copyFolder, "product.msi")));
                    Assert.EndsWith("Downloaded Installations\\" + productCode, session["SOURCELIST"]);
                }

                using (Session session = OpenPackage("ProductCode=" + productCode, "OriginalDatabase=" + Path.Combine(_folder, "missing.msi")))
                {
                    Assert.Equal(ActionResult.Failure, CustomActions.ModifyMsiSourceList(session));
                    Assert.Equal("", session["SOURCELIST"]);
                }
            }
            finally
            {
                Directory.Delete(copyFolder, true);
                if (Directory.GetFileSystemEntries(Path.GetDirectoryName(copyFolder)).Length == 0)
                {
                    Directory.Delete(Path.GetDirectoryName(copyFolder));
                }
            }
        }

        [Fact]
        public void FindBurnInstallerTakesTheFirstDependent()
        {
            string upgradeCode = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";
            using (Session session = OpenPackage("WIX_UPGRADE_DETECTED=" + upgradeCode, "BurnInstallerGUID=none"))
            {
                Assert.Equal(ActionResult.Success, CustomActions.FindBurnInstaller(session));
                Assert.Equal("none", session["BurnInstallerGUID"]);

                using (RegistryKey key = CreateKey("SOFTWARE\\Classes\\Installer\\Dependencies\\" + upgradeCode + "\\Dependents"))
                {
                    key.CreateSubKey("{B0000000-0000-0000-0000-000000000001}").Close();
                    key.CreateSubKey("{B0000000-0000-0000-0000-000000000002}").Close();
                    Assert.Equal(ActionResult.Success, CustomActions.FindBurnInstaller(session));
                    Assert.Equal(key.GetSubKeyNames()[0], session["BurnInstallerGUID"]);
                }
            }
        }

        [Fact]
        public void SetInstallsourceTakesOnlyEvritraSources()
        {
            using (Session session = OpenPackage("ProductName=Welvitor"))
            using (RegistryKey key = CreateKey("SOFTWARE\\Welvitor\\Pro\\8.0\\settings"))
            {
                key.SetValue("installsource", "retail");
                Assert.Equal(ActionResult.Success, CustomActions.SetInstallsource_evritra(session));
                Assert.Equal("", session["INSTALLSOURCE"]);

                key.SetValue("installsource", "evritra-oem");
                Assert.Equal(ActionResult.Success, CustomActions.SetInstallsource_evritra(session));
                Assert.Equal("evritra-oem", session["INSTALLSOURCE"]);
            }
        }

        private static byte[] PeImage(ushort machine)
        {
            byte[] image = new byte[0x80];
            image[0] = (byte)'M';
            image[1] = (byte)'Z';
            BitConverter.GetBytes(0x40).CopyTo(image, 0x3C);
            new byte[] { (byte)'P', (byte)'E', 0, 0 }.CopyTo(image, 0x40);
            BitConverter.GetBytes(machine).CopyTo(image, 0x44);
            return image;
        }

        [Theory]
        [InlineData((ushort)0x8664, "WORDEXE_X64", "WORDEXE_X86")]
        [InlineData((ushort)0xAA64, "WORDEXE_X64", "WORDEXE_X86")]
        [InlineData((ushort)0x014C, "WORDEXE_X86", "WORDEXE_X64")]
        public void GetOfficeBinaryTypeTellsTheBitnessOfWord(ushort machine, string expected, string unexpected)
        {
            string winword = Path.Combine(_folder, "WINWORD.EXE");
            File.WriteAllBytes(winword, PeImage(machine));
            using (Session session = OpenPackage("ProductName=Welvitor"))
            using (RegistryKey key = CreateKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\Winword.exe"))
            {
                key.SetValue("", winword);
                Assert.Equal(ActionResult.Success, CustomActions.GetOfficeBinaryType(session));
                Assert.Equal("1", session["WORDEXE"]);
                Assert.Equal("1", session[expected]);
                Assert.Equal("", session[unexpected]);
            }
        }

        [Fact]
        public void GetOfficeBinaryTypeFailsForAFileThatIsNoImage()
        {
            string winword = Path.Combine(_folder, "WINWORD.EXE");
            File.WriteAllText(winword, "MZ but nothing more");
            using (Session session = OpenPackage("ProductName=Welvitor"))
            using (RegistryKey key = CreateKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\Winword.exe"))
            {
                key.SetValue("", winword);
                Assert.Equal(ActionResult.Failure, CustomActions.GetOfficeBinaryType(session));
                Assert.Equal("", session["WORDEXE"]);
            }
        }

        [Fact]
        public void LogFileAppendsALineACall()
        {
            string log = Path.Combine(_folder, "log.txt");
            LogFile logFile = new LogFile(log);
            logFile.MyLogFile("CA: ", "first");
            logFile.MyLogFile("CA: ", "second");
            Assert.Equal(new[] { "CA: first", "CA: second" }, File.ReadAllLines(log));
        }
    }
}
