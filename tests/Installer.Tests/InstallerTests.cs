/*
 * Drives the installer's ControllerSheet in this process as a user would, through the nested
 * Wizard, which hands each sheet to one shared STA thread and touches its controls only through
 * Invoke. The static constructor points the installer's base folder and registry at a fresh temp
 * root, then fills the private static fields of Program that the sheet needs, so it must run
 * before any Wizard opens. Each test first records or deletes the installation key, then opens a
 * wizard in some mode and walks its pages. Afterwards it checks the registry, the install folder,
 * the logs or the shared StatusCode singleton, which each Wizard clears before it opens.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Obrefen.CalveLor.Installer;
using Obrefen.CalveLor.Installer.Support;
using Xunit;

namespace Obrefen.CalveLor.Tests
{
    /// <summary>
    /// Runs the installer's wizard in this process, on a folder and a registry of the test's own.
    /// </summary>
    public class InstallerTests
    {
        /// <summary>
        /// The key, under HKLM in the test's registry, where the installer keeps the install folder
        /// (A_XDODDIR) and Version. Record writes the same two values.
        /// </summary>
        private const string InstallationKey = @"Software\Obrefen\Documents On Demand\CurrentVersion\Installation";
        /// <summary>
        /// A new folder per run under the system temp folder. It holds both the base folder the
        /// installer installs into and the registry files.
        /// </summary>
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "calvelor-installer-" + Guid.NewGuid().ToString("N"));
        private static readonly GlobalData GD;
        private static readonly InstallerLog LOG;

        /// <summary>
        /// Order matters: both variables must be set before GlobalData.Instance is first read. The
        /// log and the Program fields must be in place before the first Wizard is constructed.
        /// </summary>
        static InstallerTests()
        {
            Environment.SetEnvironmentVariable("CALVELOR_INSTALLER_BASE", Path.Combine(Root, "base"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            GD = GlobalData.Instance;
            // Older runs' logs, which the prerequisite page archives by their time prefix.
            Directory.CreateDirectory(GD.LogsDirectory);
            // The name follows the time-prefix pattern, so the install test expects this file to
            // be moved to InstallHistory/2000-01-01_00-00.
            File.WriteAllText(Path.Combine(GD.LogsDirectory, "2000-01-01_00-00.Install.log"), "old");
            // What Program.Main sets up before it opens the sheet.
            LOG = new InstallerLog("Install");
            // The fields are private statics of Program, so they are set by reflection. If a field
            // is renamed, GetField returns null and the static constructor fails.
            SetProgramField("_instLog", LOG);
            SetProgramField("_instUtils", new InstallerUtils(LOG));
            SetProgramField("_rm", new ResourceManager("Obrefen.CalveLor.Installer.Properties.Resources", typeof(Program).Assembly));
        }

        [Fact]
        public void InstallRecordsTheInstallationAndASecondRunIsAReinstall()
        {
            // Passing false lets the delete go through when no key exists, so the wizard starts as
            // a first install.
            Registry.LocalMachine.DeleteSubKeyTree(InstallationKey, false);
            using (Wizard wizard = new Wizard(GlobalData.InstallMode.ApplicationInstall | GlobalData.InstallMode.Install))
            {
                // The pages in the order a fresh install shows them. Each page is awaited before
                // its button is pressed, and only the last page is left with finishButton.
                foreach (string page in new[] { "Welcome", "TypeOfInstall", "TemplateSelection", "DestinationFolder", "Finish" })
                {
                    wizard.WaitFor(page);
                    wizard.Click(page == "Finish" ? "finishButton" : "nextButton");
                }
            }
            // The product is expected under the CALVELOR_INSTALLER_BASE folder that the static
            // constructor set.
            string installDirectory = Path.Combine(Path.Combine(Root, "base"), "CalveLor");
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(InstallationKey))
            {
                Assert.Equal(installDirectory, key.GetValue("A_XDODDIR"));
                Assert.Equal("7.0 [7.0.0.0]", key.GetValue("Version"));
            }
            Assert.Contains("RMS_WebDav=TRUE", File.ReadAllText(Path.Combine(installDirectory, "rms/config/RMSServer.properties")));
            // StatusCode is a singleton shared with the installer. The Wizard constructor reset it
            // to 0, so 0 here means nothing during this run set a code.
            Assert.Equal(0, StatusCode.Instance.Code);
            // This run's log stays in the logs folder; the older one is archived under its prefix.
            string prefix = LOG.TimePrefix.ToString(LOG.PrefixFormat);
            // Bare file names are compared. The check therefore needs the old log gone as well as
            // this run's log present, with a name built from LOG's own time prefix.
            Assert.Equal(new[] { prefix + ".Install.log" }, Directory.GetFiles(GD.LogsDirectory).Select(Path.GetFileName));
            Assert.True(File.Exists(Path.Combine(GD.LogsDirectory, "InstallHistory/2000-01-01_00-00/2000-01-01_00-00.Install.log")));

            // The same Install mode again. With the key now written by the first run, the sheet is
            // expected to switch GD.InstallationMode to ReinstallSameVersion by the time Welcome
            // shows, and to change the title and type texts to match.
            using (Wizard wizard = new Wizard(GlobalData.InstallMode.ApplicationInstall | GlobalData.InstallMode.Install))
            {
                wizard.WaitFor("Welcome");
                Assert.Equal(GlobalData.InstallMode.ReinstallSameVersion, GD.InstallationMode);
                Assert.Equal("Reinstall CalveLor", wizard.Text("titleLabel"));
                wizard.Click("nextButton");
                wizard.WaitFor("TypeOfInstall");
                Assert.Equal("CalveLor is already installed and will be installed again.", wizard.Text("typeLabel"));
            }
        }

        [Fact]
        public void RemoveDeletesTheInstallFolderAndItsRecord()
        {
            // An install folder of the test's own, recorded in the registry, so removal has
            // something to delete.
            string installDirectory = Path.Combine(Root, "removed");
            Directory.CreateDirectory(Path.Combine(installDirectory, "rms/config"));
            Record(installDirectory, "7.0 [7.0.0.0]");

            // Here Remove is combined with NoPrompt. The pages are advanced with Enter, which goes
            // to whichever control has the focus, instead of by clicking a named button.
            using (Wizard wizard = new Wizard(GlobalData.InstallMode.ApplicationInstall | GlobalData.InstallMode.Remove | GlobalData.InstallMode.NoPrompt))
            {
                wizard.WaitFor("Welcome");
                Assert.Equal("Remove CalveLor", wizard.Text("titleLabel"));
                wizard.Enter();
                wizard.WaitFor("Finish");
                // Text with a child index reads a child of the Finish page. Index 1 holds the
                // result line, and in the failing tests index 2 holds the status code line.
                Assert.Equal("CalveLor is removed", wizard.Text("Finish", 1));
                wizard.Enter();
                // The second Enter must end Application.Run on the UI thread, and Closed waits up
                // to five seconds for that.
                Assert.True(wizard.Closed(), "Enter did not end the wizard.");
            }
            Assert.False(Directory.Exists(installDirectory));
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(InstallationKey))
            {
                // The key itself must remain, since OpenSubKey has to return it for GetValueNames
                // to work, but its values must be gone.
                Assert.Empty(key.GetValueNames());
            }
        }

        [Fact]
        public void RemoveWithoutARecordedFolderFails()
        {
            // With no key there is no recorded folder for Uninstall to remove. The wizard is
            // expected to end on Finish with status 1620.
            Registry.LocalMachine.DeleteSubKeyTree(InstallationKey, false);
            using (Wizard wizard = new Wizard(GlobalData.InstallMode.Uninstall))
            {
                wizard.WaitFor("Welcome");
                wizard.Click("nextButton");
                wizard.WaitFor("Finish");
                Assert.Equal("The installation failed", wizard.Text("Finish", 1));
                Assert.Equal("Status code: 1620", wizard.Text("Finish", 2));
            }
        }

        [Fact]
        public void AVersionItCannotUpgradeGoesStraightToFinishAndRecordsNothing()
        {
            // A recorded 5.0 is a version this installer does not upgrade, so the sheet goes to
            // Finish without showing the other pages.
            Record(Path.Combine(Root, "old"), "5.0");
            using (Wizard wizard = new Wizard(GlobalData.InstallMode.Install))
            {
                wizard.WaitFor("Finish");
                Assert.Equal("CalveLor cannot be installed", wizard.Text("Finish", 1));
                Assert.Equal("Status code: 1640", wizard.Text("Finish", 2));
            }
            // The reason is kept as a blocking record in the StatusCode singleton. The registry
            // keeps the older version because nothing was installed.
            Assert.Contains(StatusCode.Instance.StatusRecords, r => r.Blocking && r.Message.StartsWith("A version of CalveLor is installed"));
            Assert.Equal("5.0", Registry.LocalMachine.OpenSubKey(InstallationKey).GetValue("Version"));
        }

        [Fact]
        public void AnInstalledVersionWithATwoDigitMajorIsNewer()
        {
            // Checks that 10.0 counts as newer than the installer's 7.0; a plain string comparison
            // would put "10.0" before "7.0".
            Record(Path.Combine(Root, "newer"), "10.0 [10.0.0.0]");
            using (Wizard wizard = new Wizard(GlobalData.InstallMode.Install))
            {
                wizard.WaitFor("Finish");
            }
            Assert.Contains(StatusCode.Instance.StatusRecords, r => r.Blocking && r.Message.StartsWith("A newer version of CalveLor is installed"));
        }

        [Fact]
        public void AnIniThatForbidsTheServicePackInstallBlocksTheInstall()
        {
            // controller.ini sits beside the installer assembly. The test overwrites it and
            // restores the shipped text in finally, so later tests see the original even when an
            // assertion fails.
            string ini = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "controller.ini");
            string shipped = File.ReadAllText(ini);
            Registry.LocalMachine.DeleteSubKeyTree(InstallationKey, false);
            // With no recorded install and installwindowsservicepack set to FALSE, the wizard is
            // expected to reach Finish with status 1640, the same code as the version it cannot
            // upgrade.
            File.WriteAllText(ini, "[CONTROLLER]\ninstallwindowsservicepack = FALSE\n");
            try
            {
                using (Wizard wizard = new Wizard(GlobalData.InstallMode.Install))
                {
                    wizard.WaitFor("Finish");
                    Assert.Equal("Status code: 1640", wizard.Text("Finish", 2));
                }
            }
            finally
            {
                File.WriteAllText(ini, shipped);
            }
        }

        [Fact]
        public void ClosingTheWindowDuringTheChecksDoesNothing()
        {
            using (Wizard wizard = new Wizard(GlobalData.InstallMode.Uninstall))
            {
                // Close is queued right after the sheet is shown, while its checks run. The test
                // expects the window to stay open, reach Welcome and remain the only open form.
                wizard.Close();
                wizard.WaitFor("Welcome");
                Assert.Equal(1, wizard.OpenForms());
            }
        }

        private static void Record(string installDirectory, string version)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(InstallationKey))
            {
                key.SetValue("A_XDODDIR", installDirectory);
                key.SetValue("Version", version);
            }
        }

        private static void SetProgramField(string name, object value)
        {
            typeof(Program).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        }

        /// <summary>
        /// The installer's window, driven as a user would: wait for a page, click a button, read
        /// a text. Every window runs on one UI thread, as in the program.
        /// </summary>
        private sealed class Wizard : IDisposable
        {
            /// <summary>
            /// Wizards waiting for the UI thread, taken in order. A new sheet is created only after
            /// the previous one's Application.Run returns, so each Wizard must close before the
            /// next can open, which Dispose makes sure of.
            /// </summary>
            private static readonly BlockingCollection<Wizard> Queue = new BlockingCollection<Wizard>();
            /// <summary>
            /// Set from the sheet's Shown event. The constructor waits on it, and only after that
            /// wait has sheet been assigned and become readable from the test thread.
            /// </summary>
            private readonly ManualResetEvent shown = new ManualResetEvent(false);
            private readonly ManualResetEvent closed = new ManualResetEvent(false);
            private ControllerSheet sheet;

            /// <summary>
            /// Starts the single UI thread on first use of Wizard. The thread is STA, as WinForms
            /// requires, and a background thread, so it does not keep the process alive.
            /// GetConsumingEnumerable blocks it while the queue is empty.
            /// </summary>
            static Wizard()
            {
                Thread thread = new Thread(() =>
                {
                    foreach (Wizard wizard in Queue.GetConsumingEnumerable())
                    {
                        // The sheet is created on the UI thread, so its handle and message loop
                        // belong to that thread and every other access goes through On.
                        wizard.sheet = new ControllerSheet();
                        wizard.sheet.Shown += delegate { wizard.shown.Set(); };
                        Application.Run(wizard.sheet);
                        wizard.closed.Set();
                    }
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.IsBackground = true;
                thread.Start();
            }

            /// <summary>
            /// Clears the shared status and sets the mode before queueing, because the UI thread
            /// creates the sheet as soon as Add hands it over. It then waits up to 120000 ms, two
            /// minutes, for Shown.
            /// </summary>
            public Wizard(GlobalData.InstallMode mode)
            {
                StatusCode.Instance.Code = 0;
                StatusCode.Instance.StatusRecords.Clear();
                GD.InstallationMode = mode;
                Queue.Add(this);
                Assert.True(shown.WaitOne(120000), "The wizard did not open.");
            }

            public void WaitFor(string page)
            {
                // Polls up to 300 times at 100 ms each, about 30 seconds, until the named page is
                // visible. The check after the loop fails the test with the page's name if the
                // page never appeared.
                for (int i = 0; i < 300 && !On(() => Find(page).Visible); i++)
                {
                    Thread.Sleep(100);
                }
                Assert.True(On(() => Find(page).Visible), "The wizard did not reach " + page + ".");
            }

            public void Click(string button)
            {
                // The lambda returns true only because On needs a result. The cast throws if the
                // named control is not a Button.
                On(() => { ((Button)Find(button)).PerformClick(); return true; });
            }

            public string Text(string name, int child = -1)
            {
                // child selects the control's n-th child control; the default of -1 reads the
                // named control's own Text.
                return On(() => child < 0 ? Find(name).Text : Find(name).Controls[child].Text);
            }

            /// <summary>
            /// Enter, as the message loop hands a key to the control that has the focus.
            /// </summary>
            public void Enter()
            {
                Message key = Message.Create(IntPtr.Zero, 0x100, (IntPtr)Keys.Enter, IntPtr.Zero);
                // PreProcessMessage runs on the UI thread for whichever control has the focus, so
                // the key is handled as the message loop would handle it before dispatch.
                On(() => sheet.ActiveControl.PreProcessMessage(ref key));
            }

            /// <summary>
            /// Closes the window as its close box does; it does not wait for a box it may open.
            /// </summary>
            public void Close()
            {
                // BeginInvoke queues Close and returns at once, so the test thread is not held if
                // closing opens a dialog.
                sheet.BeginInvoke((Action)sheet.Close);
            }

            public int OpenForms()
            {
                return On(() => Application.OpenForms.Count);
            }

            public bool Closed()
            {
                // True only if the sheet's message loop has ended within five seconds.
                return closed.WaitOne(5000);
            }

            public void Dispose()
            {
                // Gives the sheet one second to close by itself. Otherwise ExitThread stops the UI
                // thread's message loop, which makes Application.Run return and frees the thread
                // for the next Wizard; the last wait allows 30 seconds.
                if (!closed.WaitOne(1000))
                {
                    On(() => { Application.ExitThread(); return true; });
                }
                Assert.True(closed.WaitOne(30000), "The wizard did not close.");
            }

            private Control Find(string name)
            {
                // Searches all nested controls. Single throws when no control, or more than one,
                // has the name, so every name the tests use must be unique in the sheet.
                return sheet.Controls.Find(name, true).Single();
            }

            private T On<T>(Func<T> action)
            {
                // Invoke runs the delegate synchronously on the UI thread and returns its result
                // as object, which is cast back. An exception thrown there surfaces on the test
                // thread.
                return (T)sheet.Invoke(action);
            }
        }
    }
}
