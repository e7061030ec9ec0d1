/*
 * Runs the installer's first wizard page. When the page becomes active it starts a background
 * worker. The worker moves old installer logs, reads the package version from the assembly's
 * BuildInfoAttribute, and looks in the registry for an existing CalveLor, Quickprint or FFPM Lite
 * install. It then picks the install mode and directory and checks prerequisites: administrator
 * rights, a running msiexec, operating system, service pack, IIS, Acrobat and SharePoint. Passing
 * checks become lines in the list view through ShowSuccessMessage. Failures and warnings go into
 * StatusCode.Instance.StatusRecords, and chosen settings go into the GlobalData singleton. When
 * the worker ends, FinalizeWork turns its integer result into StatusCode.Instance.Code on the UI
 * thread and then presses Next.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Management;
using System.Reflection;
using System.Resources;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using Obrefen.CalveLor.Installer.Wizard;
using Obrefen.CalveLor.Installer.Support;

namespace Obrefen.CalveLor.Installer
{
    /// <summary>
    /// Wizard page that shows only a disabled Cancel button while its checks run, then restores
    /// Next and Cancel and advances by itself.
    /// </summary>
    public class Initialization : WizardBannerPage
    {
        #region Private

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Runs InitializationWorker_DoWork off the UI thread;
        /// InitializationWorker_Initialization_SetActive starts it, and
        /// InitializationWorker_RunWorkerCompleted receives its outcome.
        /// </summary>
        private System.ComponentModel.BackgroundWorker InitializationWorker;
        private System.Windows.Forms.ListView listView1;
        /// <summary>
        /// LOG, IU, RM and GD are the shared instances handed out by Program and GlobalData, so any
        /// value written to GD here is visible to every other user of GlobalData.Instance.
        /// </summary>
        private readonly InstallerLog LOG = Program.LOG;
        private readonly InstallerUtils IU = Program.IU;
        private readonly ResourceManager RM = Program.RM;
        private readonly GlobalData GD = GlobalData.Instance;

        /// <summary>
        /// Lets RunWorkerCompleted queue FinalizeWork onto the UI thread with BeginInvoke when it
        /// is not already there.
        /// </summary>
        private delegate void FinalizeWorkDelegate(int result);
        /// <summary>
        /// Lets ShowSuccessMessage call itself again on the UI thread when a worker-thread check
        /// reports a pass.
        /// </summary>
        private delegate void ShowSuccessMessageCallback(string text);
        /// <summary>
        /// Invoke from the worker blocks until the item is added, so lines appear in the order the
        /// checks run. The blank item spaces the list. DoEvents paints each line at once (Mono's
        /// ListView does not paint on Refresh), and the 300 ms Sleep then keeps it on screen before
        /// the next check. Image index 3 refers to
        /// StatusCode.Instance.ImageList16.
        /// </summary>
        private void ShowSuccessMessage(string msgId)
        {
            // True when called from CheckPrerequisites or its helpers, which run on the worker
            // thread.
            if (listView1.InvokeRequired)
            {
                ShowSuccessMessageCallback d = new ShowSuccessMessageCallback(ShowSuccessMessage);
                this.Invoke(d, new object[] { msgId });
            }
            else
            {
                listView1.Items.Add(RM.GetString(msgId), 3);
                listView1.Items.Add("");
                listView1.Refresh();
                Application.DoEvents();
                // This branch runs on the UI thread while the worker waits inside Invoke, so both
                // threads are held for the 300 ms of each line.
                System.Threading.Thread.Sleep(300);
            }
        }
        #endregion Private

        #region Page Setup
        /// <summary>
        /// Builds the designer controls, then sets the list view to a plain read-only List view on
        /// the page's own background colour.
        /// </summary>
        public Initialization()
        {
            InitializeComponent();

            this.listView1.AllowColumnReorder = false;
            this.listView1.BackColor = this.BackColor;
            this.listView1.CheckBoxes = false;
            this.listView1.FullRowSelect = false;
            this.listView1.GridLines = false;
            this.listView1.LabelEdit = false;
            this.listView1.Sorting = SortOrder.None;
            this.listView1.View = System.Windows.Forms.View.List;
            // Uses the shared StatusCode image list, so the image index passed in
            // ShowSuccessMessage selects an icon from it.
            this.listView1.SmallImageList = StatusCode.Instance.ImageList16;
        }

        /// <summary>
        /// Standard designer disposal: releases the component container when it exists, then lets
        /// the base page dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Connects the worker's DoWork and RunWorkerCompleted events and the
        /// page's QueryCancel, WizardBack, Load, WizardNext and SetActive events. ApplyResources
        /// supplies the size, position and text of the list view and the page.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Initialization));
            this.InitializationWorker = new System.ComponentModel.BackgroundWorker();
            this.listView1 = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // InitializationWorker
            // 
            this.InitializationWorker.WorkerReportsProgress = true;
            this.InitializationWorker.WorkerSupportsCancellation = true;
            this.InitializationWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.InitializationWorker_DoWork);
            this.InitializationWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.InitializationWorker_RunWorkerCompleted);
            // 
            // listView1
            // 
            this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.Name = "listView1";
            this.listView1.UseCompatibleStateImageBehavior = false;
            // 
            // Initialization
            // 
            this.Controls.Add(this.listView1);
            resources.ApplyResources(this, "$this");
            this.Name = "Initialization";
            this.QueryCancel += new System.ComponentModel.CancelEventHandler(this.Initialization_QueryCancel);
            this.WizardBack += new System.EventHandler<WizardPageEventArgs>(this.Initialization_WizardBack);
            this.Load += new System.EventHandler(this.Initialization_Load);
            this.WizardNext += new System.EventHandler<WizardPageEventArgs>(this.Initialization_WizardNext);
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.Initialization_SetActive);
            this.Controls.SetChildIndex(this.listView1, 0);
            this.ResumeLayout(false);
        }
        #endregion Page Setup

        #region Wizard Event Handlers
        /// <summary>
        /// Runs each time the wizard shows this page. It locks the buttons, sets a wait cursor,
        /// clears earlier lines and starts the worker, so every visit repeats the full set of
        /// checks.
        /// </summary>
        private void Initialization_SetActive(object sender, CancelEventArgs e)
        {
            LOG.TraceEnter(MethodInfo.GetCurrentMethod());
            this.SetWizardButtons(WizardButtons.Cancel);
            this.EnableAllWizardButtons(false);
            this.Cursor = Cursors.WaitCursor;
            // Only the visible list is cleared here; StatusCode.Instance.StatusRecords keeps
            // whatever it already held.
            this.listView1.Items.Clear();
            this.SetTopmostWindow(true);

            try
            {
                // BackgroundWorker throws InvalidOperationException when it is already busy, for
                // example if the page is activated again before an earlier run has finished.
                this.InitializationWorker.RunWorkerAsync();
            }
            catch (InvalidOperationException Ex)
            {
                LOG.WriteLine(Ex.ToString());
                // This is the same code RunWorkerCompleted assigns when the worker throws, so both
                // kinds of failure reach the Finish page the same way.
                StatusCode.Instance.Code = 1620;
                this.SetActivePage("Finish");
            }
            LOG.TraceExit(MethodInfo.GetCurrentMethod());
        }

        /// <summary>
        /// Runs on the worker thread in stages. Each stage after the version read runs only while
        /// result is still 0, so the first stage to give 1640 skips the rest. An exception thrown
        /// anywhere here ends the worker and reaches RunWorkerCompleted as e.Error.
        /// </summary>
        private void InitializationWorker_DoWork(object sender, DoWorkEventArgs eventArgs)
        {
            LOG.TraceEnter(MethodInfo.GetCurrentMethod());
            int result = 0;
            System.Threading.Thread.Sleep(1000);
            // Log cleanup runs before any check; errors inside it are logged and swallowed, so
            // they do not set result.
            this.CleanupInstallerLogs();

            #region Version
            try
            {
                // If the attribute is absent, the cast yields null and reading Version throws; the
                // catch below turns that into an InstallerException.
                BuildInfoAttribute buildInfoAttribute = (BuildInfoAttribute)System.Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(BuildInfoAttribute));
                GD.Version = buildInfoAttribute.Version;
                if (string.IsNullOrEmpty(GD.Version) || GD.Version.StartsWith("0", StringComparison.OrdinalIgnoreCase))
                {
                    throw new InstallerException();
                }
            }
            catch (Exception Ex)
            {
                LOG.WriteLine("Unable to get version from AssemblyConfigurationAttribute.");
                LOG.WriteLine(Ex.ToString());
                // Rethrowing ends DoWork, so RunWorkerCompleted sees e.Error and the page goes to
                // Finish with code 1620.
                throw new InstallerException("Unable to get version from AssemblyConfigurationAttribute.", Ex);
            }
            #endregion Version

            #region Check for A Previous Install
            // Only a new install runs this check. It also fills GD.PreviousVersion from the
            // registry, which the next block reads, so the two blocks must stay in this order.
            if ((GlobalData.InstallMode)GD.InstallationMode == GlobalData.InstallMode.NewInstall && this.IsAnotherVersionAlreadyInstalledThatWeDoNotKnowHowToUpgrade())
            {
                LOG.WriteLine("Early Exit: Unable to upgrade installed software.");
                LOG.TraceExit(MethodInfo.GetCurrentMethod());
                // The trace exit is logged here, but the method goes on; the 1640 only stops the
                // later stages through their result == 0 tests.
                result = 1640;
            }
            #endregion Check for A Previous Install

            #region Check for Previous CalveLor Installation and Setup Defaults
            // Turns a new install into an upgrade or reinstall based on GD.PreviousVersion. The
            // stages that follow see the new mode.
            if (result == 0 && (GlobalData.InstallMode)GD.InstallationMode == GlobalData.InstallMode.NewInstall)
            {
                try
                {
                    // With no earlier version recorded, the mode stays NewInstall.
                    if (string.IsNullOrEmpty(GD.PreviousVersion))
                    {
                        LOG.WriteLine("Previous version information not found.");
                    }
                    else if (GD.PreviousVersion.StartsWith("6.0", StringComparison.OrdinalIgnoreCase) ||
                             GD.PreviousVersion.StartsWith("6.1", StringComparison.OrdinalIgnoreCase))
                    {
                        /*
                         * This machine has a CalveLor 6.0 or 6.1 installation already on it.
                         * That means we are going to upgrade instead of reinstall or install.
                         */

                        LOG.WriteLine("Upgrade from version: " + GD.PreviousVersion);
                        // For example, a previous version "6.1.4" makes this run an upgrade.
                        GD.InstallationMode = GlobalData.InstallMode.Upgrade;
                    }
                    else if (GD.PreviousVersion.StartsWith("7.0", StringComparison.OrdinalIgnoreCase))
                    {
                        LOG.WriteLine("Reinstalling version: " + GD.PreviousVersion);
                        // A previous version starting with "7.0" means the same major and minor
                        // version is installed again.
                        GD.InstallationMode = GlobalData.InstallMode.Reinstall;
                    }
                    else
                    {
                        /*
                         * We don't know about a version of CalveLor that could be on here.
                         */
                        LOG.WriteLine("Unknown existing CalveLor version: " + GD.PreviousVersion);
                        // Throwing here ends the worker with an error, which RunWorkerCompleted
                        // maps to 1620.
                        throw new InstallerException("Unknown CalveLor Version");
                    }
                }
                catch
                {
                    throw;
                }

                // Figure out our installation paths
                this.SetDefaultInstallDirectory();

                #region Create Destination Directories
                // Create the top level directories
                // We make these so the options wizards can have a place to write to
                try
                {
                    // CreateDirectory also creates any missing parent folders, so the whole path
                    // exists after this.
                    if (!Directory.Exists(GD.InstallerFilesDirectory))
                    {
                        Directory.CreateDirectory(GD.InstallerFilesDirectory);
                    }
                }
                catch (Exception Ex)
                {
                    LOG.WriteLine("ERROR: Exception creating Installation Files Directory: {0}", Ex.ToString());
                    // Failing to create the folder aborts the worker, which gives code 1620
                    // through RunWorkerCompleted.
                    throw new InstallerException("Exception creating Installation Files Directory", Ex);
                }
                #endregion Create Destination Directories
            }
            #endregion Check for Previous CalveLor Installation

            #region Check Runtime Prerequisites
            // Runs for every install mode, not just NewInstall.
            // CheckPrerequisitesForInstallReinstallUpgrade decides for itself whether its checks
            // apply.
            if (result == 0)
            {
                result = this.CheckPrerequisites();
            }
            #endregion Check Runtime Prerequisites

            LOG.TraceExit(MethodInfo.GetCurrentMethod());
            // The boxed int is read back as e.Result in RunWorkerCompleted; this line is reached
            // only when nothing above threw.
            eventArgs.Result = result;
        }

        /// <summary>
        /// Maps the worker outcome to a single code. Cancellation gives 1610 and an exception gives
        /// 1620; otherwise the code is the worker's own result, which is 0 or 1640.
        /// </summary>
        private void InitializationWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            int rc = 0;
            if (e.Cancelled)
            {
                rc = 1610;
                LOG.WriteLine("RunWorkerCompleted: Cancelled");
            }
            else if (e.Error != null)
            {
                rc = 1620;
                LOG.WriteLine("RunWorkerCompleted: Error: " + e.Error.Message);
                LOG.WriteLine("RunWorkerCompleted: Error: " + e.Error.ToString());
            }
            else
            {
                // e.Result may only be read after the cancel and error tests, because
                // BackgroundWorker throws when Result is read after a failed or cancelled run.
                rc = (int)e.Result;
                LOG.WriteLine("RunWorkerCompleted: Result: " + e.Result.ToString());
            }

            // BackgroundWorker raises this event in the synchronization context captured by
            // RunWorkerAsync, usually the UI thread; the test covers the case where it is not.
            if (this.InvokeRequired)
            {
                FinalizeWorkDelegate d = new FinalizeWorkDelegate(this.FinalizeWork);
                this.BeginInvoke(d, new object[] { rc });
            }
            else
            {
                this.FinalizeWork(rc);
            }
        }

        /// <summary>
        /// Runs on the UI thread. It records the code, switches to the Finish page for 1610 or
        /// 1620, and then, on every path, restores the buttons and presses Next.
        /// </summary>
        private void FinalizeWork(int result)
        {
            switch (result)
            {
                case 1610:
                    StatusCode.Instance.Code = 1610;
                    this.SetActivePage("Finish");
                    break;
                case 1620:
                    StatusCode.Instance.Code = 1620;
                    this.SetActivePage("Finish");
                    break;
                // Any other value, including 1640 from a failed check, sets Code to 0; the details
                // of what failed remain in StatusCode.Instance.StatusRecords.
                default:
                    StatusCode.Instance.Code = 0;
                    break;
            }

            // Blocks the UI thread for two seconds before the buttons return and Next is pressed.
            Thread.Sleep(2000);
            this.SetWizardButtons(WizardButtons.Next | WizardButtons.Cancel);
            this.EnableAllWizardButtons(true);
            this.Cursor = Cursors.Default;
            this.PressButton(WizardButtons.Next);
        }
        #endregion Wizard Event Handlers

        #region Worker Thread Methods

        /// <summary>
        /// Returns the service pack number from the last two characters of
        /// Environment.OSVersion.ServicePack. For "Service Pack 2" the tail is " 2", and
        /// Convert.ToInt32 accepts the leading space, giving 2. An empty string gives 0. A tail
        /// that does not parse throws, and the exception leaves the worker.
        /// </summary>
        private int GetServicePackVersion()
        {
            LOG.TraceEnter(MethodInfo.GetCurrentMethod());
            int servicePackVersion = 0;
            string servicePackString = Environment.OSVersion.ServicePack;

            if (string.IsNullOrEmpty(servicePackString))
            {
                LOG.WriteLine("Service pack not found");
            }
            else
            {
                LOG.WriteLine("Service Pack string: " + servicePackString);
                servicePackVersion = Convert.ToInt32(servicePackString.Substring(servicePackString.Length - 2, 2), CultureInfo.InvariantCulture);
            }
            LOG.TraceExit(MethodInfo.GetCurrentMethod());
            return servicePackVersion;
        }

        /// <summary>
        /// Counts failed checks. Each failure adds its own Fail record, and each pass shows a line.
        /// Any count above zero becomes 1640; no failures gives 0.
        /// </summary>
        private int CheckPrerequisites()
        {
            LOG.TraceEnter(MethodInfo.GetCurrentMethod());
            int result = 0;

            /*
             * Logon
             */
            WindowsIdentity currentUser = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(currentUser);

            // Under User Account Control, a token that is not elevated reports false for the
            // Administrator role even when the account is in the group.
            if (!principal.IsInRole(WindowsBuiltInRole.Administrator))
            {
                result++;
                LOG.WriteLine("Prerequisite Missing: No Administrative Rights");
                StatusCode.Instance.StatusRecords.Add(new StatusCode.StatusRecord(StatusCode.Icon.Fail, RM.GetString("IDS_INIT_ADMINISTRATOR_FAIL"), RM.GetString("IDS_INIT_LOGON_ADMIN"), true));
            }
            else
            {
                ShowSuccessMessage("IDS_INIT_ADMINISTRATOR");
            }

            if (currentUser.Name.ToUpperInvariant().Contains(GD.XdlAdminAccountName.ToUpperInvariant()))
            {
                result++;
                LOG.WriteLine("Prerequisite Missing: Logged on as XDL_ADMIN.");
                StatusCode.Instance.StatusRecords.Add(new StatusCode.StatusRecord(StatusCode.Icon.Fail, RM.GetString("IDS_INIT_XDLADMIN_LOGGEDON"), RM.GetString("IDS_INIT_LOGON_ADMIN"), true));
            }

            // Any process named msiexec counts, including one that is idle.
            if (this.IsAnotherInstallerRunning())
            {
                result++;
                LOG.WriteLine("Prerequisite Missing: Another Installer is running.");
                StatusCode.Instance.StatusRecords.Add(new StatusCode.StatusRecord(StatusCode.Icon.Fail, RM.GetString("IDS_INIT_ANOTHERINSTALL_FAIL"), RM.GetString("IDS_INIT_ANOTHERINSTALL_ACTION"), true));
            }
            else
            {
                ShowSuccessMessage("IDS_INIT_ANOTHERINSTALL");
            }

            // The mode-specific checks add their own records; here any non-zero return counts as
            // one more failure.
            if (this.CheckPrerequisitesForInstallReinstallUpgrade() != 0)
            {
                result++;
            }

            LOG.TraceExit(MethodInfo.GetCurrentMethod());
            // The individual failure count is not kept; callers only ever see 0 or 1640.
            if (result != 0)
            {
                return 1640;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Checks that depend on install mode, operating system and controller mode. They also set
        /// GD.InstallWindowsServicePack, GD.InstallInternetInformationServices, GD.InstallAcrobat
        /// and GD.SharePointFound. The unsupported OS exits and the XP configuration check return
        /// 1640. Fail records from the service pack and Acrobat checks do not change the value
        /// returned.
        /// </summary>
        private int CheckPrerequisitesForInstallReinstallUpgrade()
        {
            LOG.TraceEnter(MethodInfo.GetCurrentMethod());
            // For an install mode other than NewInstall, Reinstall or Upgrade, no check runs, no
            // GD flag is set and the result is 0.
            if (((GlobalData.InstallMode)GD.InstallationMode != GlobalData.InstallMode.NewInstall) &&
                ((GlobalData.InstallMode)GD.InstallationMode != GlobalData.InstallMode.Reinstall) &&
                ((GlobalData.InstallMode)GD.InstallationMode != GlobalData.InstallMode.Upgrade))
            {
                LOG.WriteLine("   Skipping These Checks. Exit Early.");
                LOG.TraceExit(MethodInfo.GetCurrentMethod());
                return 0;
            }

            int result = 0;
            // controller.ini is read from the folder that holds the running assembly.
            string iniFile = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\controller.ini";

            // The service pack is read before the OS test, so a service pack string that does not
            // parse throws even on an unsupported OS.
            int servicePackVersion = this.GetServicePackVersion();

            #region Operating System
            if ((GlobalData.OperatingSystem)GD.OperatingSystemType == GlobalData.OperatingSystem.WindowsXP)
            {
                ShowSuccessMessage("IDS_INIT_OSXP");
            }
            else if ((GlobalData.OperatingSystem)GD.OperatingSystemType == GlobalData.OperatingSystem.Windows2003)
            {
                ShowSuccessMessage("IDS_INIT_OS2003");
            }
            else if ((GlobalData.OperatingSystem)GD.OperatingSystemType == GlobalData.OperatingSystem.WindowsVista)
            {
                ShowSuccessMessage("IDS_INIT_OSVISTA");
            }
            else
            {
                // An unsupported OS removes every earlier record, including administrator or
                // msiexec failures, so this Fail record is the only one left.
                if (StatusCode.Instance.StatusRecords.Count > 0)
                {
                    StatusCode.Instance.StatusRecords.Clear();
                }

                StatusCode.Instance.StatusRecords.Add(new StatusCode.StatusRecord(StatusCode.Icon.Fail, RM.GetString("IDS_INIT_OSNOTSUPPORTED"), RM.GetString("IDS_INIT_OSNOTSUPPORTED_ACTION"), true));
                LOG.WriteLine("Early Exit: Bad OS");
                LOG.TraceExit(MethodInfo.GetCurrentMethod());
                return 1640;
            }
            #endregion Operating System

            // This line appears with no test in this method; reaching this point is treated as a
            // pass.
            ShowSuccessMessage("IDS_INIT_DOT_NET");

            #region Service Pack
            // A missing key returns the default "true". Only a value equal to "true", ignoring
            // case, enables the install, so "yes" or "1" disables it.
            string installWindowsServicePackString = IU.ReadPrivateProfileString("controller", "InstallWindowsServicePack", "true", iniFile);
            bool installWindowsServicePack = installWindowsServicePackString.Equals("true", StringComparison.OrdinalIgnoreCase);

            // The automatic controller modes never install a service pack, whatever controller.ini
            // says.
            if (((GlobalData.ControllerInstallMode)GD.ControllerMode == GlobalData.ControllerInstallMode.AutomaticCDAD) ||
                ((GlobalData.ControllerInstallMode)GD.ControllerMode == GlobalData.ControllerInstallMode.AutomaticFFPMLITE) ||
                ((GlobalData.ControllerInstallMode)GD.ControllerMode == GlobalData.ControllerInstallMode.AutomaticFFPMAPP) ||
                ((GlobalData.ControllerInstallMode)GD.ControllerMode == GlobalData.ControllerInstallMode.AutomaticFMO2S) ||
                ((GlobalData.ControllerInstallMode)GD.ControllerMode == GlobalData.ControllerInstallMode.AutomaticFMO5S))
            {
                // These modes do not need installWindowsServicePack
                installWindowsServicePack = false;
                GD.InstallWindowsServicePack = false;
            }

            // XP and Server 2003 need service pack 2. Below that, an enabled install only adds a
            // Warning and sets the flag, for example XP SP1 with the key missing in Interactive
            // mode. A disabled install adds a Fail record instead.
            if ((GlobalData.OperatingSystem)GD.OperatingSystemType == GlobalData.OperatingSystem.WindowsXP)
            {
                if (servicePackVersion < 2)
                {
                    if (installWindowsServicePack)
                    {
                        GD.InstallWindowsServicePack = true;
                        LOG.WriteLine("Prerequisite Missing: Warning XP requires service pack 2.");
                        StatusCode.Instance.StatusRecords.Add(new StatusCode.StatusRecord(StatusCode.Icon.Warning, RM.GetString("IDS_INIT_SP_XP_WARNING"), RM.GetString("IDS_INIT_SP_XP_ACTION"), false));
                    }
                    else
                    {
                        GD.InstallWindowsServicePack = false;
                        LOG.WriteLine("Prerequisite Missing: XP requires service pack 2.");
                        StatusCode.Instance.StatusRecords.Add(new StatusCode.StatusRecord(StatusCode.Icon.Fail, RM.GetString("IDS_INIT_SP_XP_WARNING"), RM.GetString("IDS_INIT_INSTALL_REQUIRED"), true));
                    }
                }
                else
                {
                    GD.InstallWindowsServicePack = false;
                    ShowSuccessMessage("IDS_INIT_SP_XP_OK");
                }
            }
            else if ((GlobalData.OperatingSystem)GD.OperatingSystemType == GlobalData.OperatingSystem.Windows2003)
            {
                if (servicePackVersion < 2)
                {
                    if (installWindowsServicePack)
                    {
                        GD.InstallWindowsServicePack = true;
                        LOG.WriteLine("Prerequisite Missing: Warning: Server 2003 requires service pack 2.");
                        StatusCode.Instance.StatusRecords.Add(new StatusCode.StatusRecord(StatusCode.Icon.Warning, RM.GetString("IDS_INIT_SP_2003_WARNING"), RM.GetString("IDS_INIT_SP_2003_ACTION"), false));
                    }
                    else
                    {
                        GD.InstallWindowsServicePack = false;
                        LOG.WriteLine("Prerequisite Missing: Error: Server 2003 requires service pack 2.");
                        StatusCode.Instance.StatusRecords.Add(new StatusCode.StatusRecord(StatusCode.Icon.Fail, RM.GetString("IDS_INIT_SP_2003_WARNING"), RM.GetString("IDS_INIT_INSTALL_REQUIRED"), true));
                    }
                }
                else
                {
                    GD.InstallWindowsServicePack = false;
                    ShowSuccessMessage("IDS_INIT_SP_2003_OK");
                }
            }
            else if ((GlobalData.OperatingSystem)GD.OperatingSystemType == GlobalData.OperatingSystem.WindowsVista)
            {
                // Vista never gets a service pack install here; below service pack 1 it adds a
                // Fail record.
                GD.InstallWindowsServicePack = false;
                if (servicePackVersion < 1)
                {
                    LOG.WriteLine("Prerequisite Missing: Error: Windows Vista requires service pack 1.");
                    StatusCode.Instance.StatusRecords.Add(new StatusCode.StatusRecord(StatusCode.Icon.Fail, RM.GetString("IDS_INIT_SP_VISTA_ERROR"), RM.GetString("IDS_INIT_INSTALL_REQUIRED"), true));
                }
                else
                {
                    ShowSuccessMessage("IDS_INIT_SP_VISTA_OK");
                }
            }
            #endregion Service Pack

            #region Internet Information Services
            // If IIS is already present, nothing is installed. Otherwise the controller mode
            // decides: Interactive schedules an install with a Warning, unless it is on Vista or
            // XP with MakereadyWithIIS set, which only adds Information. FMO5S schedules an
            // install. CDAD and FFPM-LITE only add Information. Any other mode just logs.
            if (IU.IsInternetInformationServerInstalled())
            {
                GD.InstallInternetInformationServices = false;
                LOG.WriteLine("IIS is installed and configured for CalveLor.");
                ShowSuccessMessage("IDS_INIT_IIS_OK");
            }
            else if ((GlobalData.ControllerInstallMode)GD.ControllerMode == GlobalData.ControllerInstallMode.Interactive)
            {
                if ((GlobalData.OperatingSystem)GD.OperatingSystemType == GlobalData.OperatingSystem.WindowsVista
                    || (GlobalData.OperatingSystem)GD.OperatingSystemType == GlobalData.OperatingSystem.WindowsXP)
                {
                    if (GD.MakereadyWithIIS)
                    {
                        GD.InstallInternetInformationServices = false;
                        StatusCode.Instance.StatusRecords.Add(new StatusCode.StatusRecord(StatusCode.Icon.Information, RM.GetString("IDS_INIT_IIS_WARNING"), RM.GetString("IDS_INIT_IIS_WARNING_OPTION"), false));
                    }
                    else
                    {
                        GD.InstallInternetInformationServices = true;
                        StatusCode.Instance.StatusRecords.Add(new StatusCode.StatusRecord(StatusCode.Icon.Warning, RM.GetString("IDS_INIT_IIS_WARNING"), RM.GetString("IDS_INIT_IIS_WARNING_ACTION"), false));
                    }
                }
                else
                {
                    GD.InstallInternetInformationServices = true;
                    StatusCode.Instance.StatusRecords.Add(new StatusCode.StatusRecord(StatusCode.Icon.Warning, RM.GetString("IDS_INIT_IIS_WARNING"), RM.GetString("IDS_INIT_IIS_WARNING_ACTION"), false));
                }
            }
            else if ((GlobalData.ControllerInstallMode)GD.ControllerMode == GlobalData.ControllerInstallMode.AutomaticFMO5S)
            {
                GD.InstallInternetInformationServices = true;
                StatusCode.Instance.StatusRecords.Add(new StatusCode.StatusRecord(StatusCode.Icon.Warning, RM.GetString("IDS_INIT_IIS_WARNING"), RM.GetString("IDS_INIT_IIS_WARNING_ACTION"), false));
            }
            else if (((GlobalData.ControllerInstallMode)GD.ControllerMode == GlobalData.ControllerInstallMode.AutomaticCDAD) ||
                     ((GlobalData.ControllerInstallMode)GD.ControllerMode == GlobalData.ControllerInstallMode.AutomaticFFPMLITE))
            {
                GD.InstallInternetInformationServices = false;
                StatusCode.Instance.StatusRecords.Add(new StatusCode.StatusRecord(StatusCode.Icon.Information, RM.GetString("IDS_INIT_IIS_WARNING"), RM.GetString("IDS_INIT_IIS_WARNING_OPTION"), false));
            }
            else
            {
                GD.InstallInternetInformationServices = false;
                LOG.WriteLine("IIS is not configured for CalveLor");
            }
            #endregion Internet Information Services

            #region Acrobat
            // This ini key works the other way from the service pack key: only "false", ignoring
            // case, turns the install off. For example, "no" leaves installAcrobat true.
            if (GD.AcrobatRequired)
            {
                bool installAcrobat = true;
                string installAcrobatSetting = IU.ReadPrivateProfileString("controller", "InstallAcrobat", "true", iniFile);
                if (installAcrobatSetting.Equals("false", StringComparison.OrdinalIgnoreCase))
                {
                    installAcrobat = false;
                }

                // A missing Acrobat becomes a Warning with an install scheduled when
                // installAcrobat is true, and a Fail record when it is false.
                if (!IU.IsAcrobatInstalled(8, 1, 1))
                {
                    if (installAcrobat)
                    {
                        GD.InstallAcrobat = true;
                        LOG.WriteLine("Prerequisite Missing: Warning: Acrobat not installed.");
                        StatusCode.Instance.StatusRecords.Add(new StatusCode.StatusRecord(StatusCode.Icon.Warning, RM.GetString("IDS_INIT_ACROBAT_WARNING"), RM.GetString("IDS_INIT_ACROBAT_ACTION"), false));
                    }
                    else
                    {
                        GD.InstallAcrobat = false;
                        LOG.WriteLine("Prerequisite Missing: Error: Acrobat not installed.");
                        StatusCode.Instance.StatusRecords.Add(new StatusCode.StatusRecord(StatusCode.Icon.Fail, RM.GetString("IDS_INIT_ACROBAT_WARNING"), RM.GetString("IDS_INIT_INSTALL_REQUIRED"), true));
                    }
                }
                else
                {
                    GD.InstallAcrobat = false;
                    ShowSuccessMessage("IDS_INIT_ACROBAT_OK");
                }
            }
            else
            {
                GD.InstallAcrobat = false;
                LOG.WriteLine("INFO: Skipping Acrobat installation check, controller mode is {0}.", GD.ControllerMode);
            }
            #endregion Acrobat

            #region Share Point
            // IsSharePointInstalled returns 3, 2 or 0. GD.SharePointFound stores the value; a
            // non-zero value also shows a success line.
            int spVerionFound = this.IsSharePointInstalled();
            if (spVerionFound == 0)
            {
                LOG.WriteLine("SharePoint was not detected on this machine.");
                GD.SharePointFound = 0;
            }
            else
            {
                LOG.WriteLine("SharePoint version {0} was detected on this machine.", spVerionFound.ToString(CultureInfo.InvariantCulture));
                ShowSuccessMessage("IDS_INIT_SHAREPOINT_FOUND");
                GD.SharePointFound = spVerionFound;
            }
            #endregion Share Point

            #region Workstation Specific Things

            #region OS for FFPM-APP and Express / FFPM-LITE
            // FFPM-APP and FFPM-LITE are accepted only on XP or Vista. On Server 2003 or any other
            // OS, all earlier records are cleared and 1640 is returned, so the Interactive check
            // below does not run.
            if (((GlobalData.ControllerInstallMode)GD.ControllerMode == GlobalData.ControllerInstallMode.AutomaticFFPMAPP) ||
                ((GlobalData.ControllerInstallMode)GD.ControllerMode == GlobalData.ControllerInstallMode.AutomaticFFPMLITE))
            {
                LOG.WriteLine("Checking OS for FFPM-APP and Express");
                if (((GlobalData.OperatingSystem)GD.OperatingSystemType == GlobalData.OperatingSystem.WindowsXP) ||
                    ((GlobalData.OperatingSystem)GD.OperatingSystemType == GlobalData.OperatingSystem.WindowsVista))
                {
                    LOG.WriteLine("Installing {0} config on {1}", GD.ControllerMode, GD.OperatingSystemType);
                }
                else
                {
                    if (StatusCode.Instance.StatusRecords.Count > 0)
                    {
                        StatusCode.Instance.StatusRecords.Clear();
                    }

                    StatusCode.Instance.StatusRecords.Add(new StatusCode.StatusRecord(StatusCode.Icon.Fail, RM.GetString("IDS_INIT_WRONG_OS"), RM.GetString("IDS_INIT_WORKSTATION_REQUIRED"), true));
                    LOG.WriteLine("Early Exit, FFPM-APP and Express are not supported on installed OS.");
                    LOG.TraceExit(MethodInfo.GetCurrentMethod());
                    return 1640;
                }
            }
            #endregion OS for FFPM-APP and Express / FFPM-LITE

            #region Interactive Things
            // Interactive mode on XP needs the override file at c:\makereadyxp.txt. Without it the
            // method returns 1640, and the record is inserted at index 0 so it comes before every
            // earlier one.
            if (((GlobalData.ControllerInstallMode)GD.ControllerMode == GlobalData.ControllerInstallMode.Interactive) &&
                ((GlobalData.OperatingSystem)GD.OperatingSystemType == GlobalData.OperatingSystem.WindowsXP))
            {
                // A field override file allows Makeready on XP
                if (File.Exists(@"c:\makereadyxp.txt"))
                {
                    LOG.WriteLine("Field Overide Found: Allowing Makeready on XP");
                }
                else
                {
                    result = 1640;
                    LOG.WriteLine("Prerequisite Missing: Error: No XP Configurations.");
                    StatusCode.Instance.StatusRecords.Insert(0, new StatusCode.StatusRecord(StatusCode.Icon.Fail, RM.GetString("IDS_INIT_NOXPCONFIGS"), RM.GetString("IDS_INIT_NOXPCONFIGS_ACTION"), true));
                }
            }
            #endregion Interactive Things

            #endregion Workstation Specific Things

            LOG.TraceExit(MethodInfo.GetCurrentMethod());
            return result;
        }

        /// <summary>
        /// Prefers the directory an earlier installation stored in the registry. Without one, it
        /// uses the first of three default paths that IU.IsGoodDrive accepts, then
        /// C:\Obrefen\CalveLor. Any exception also falls back to that path, so GD.InstallDirectory
        /// is always assigned.
        /// </summary>
        private void SetDefaultInstallDirectory()
        {
            LOG.TraceEnter(MethodInfo.GetCurrentMethod());

            try
            {
                // First see if there is already a install directory
                GD.InstallDirectory = IU.RegistryGetValue(InstallerUtils.HKey.HKLM,
                                                          "Software\\Obrefen\\Documents On Demand\\CurrentVersion\\Installation",
                                                          "A_XDODDIR",
                                                          string.Empty) as string;

                // If there isn't, find a nice one
                if (string.IsNullOrEmpty(GD.InstallDirectory))
                {
                    LOG.WriteLine("Checking default installation paths...");

                    if (IU.IsGoodDrive(GD.FirstDefaultPath))
                    {
                        LOG.WriteLine("Using first default path: {0}", GD.FirstDefaultPath);
                        GD.InstallDirectory = GD.FirstDefaultPath;
                    }
                    else if (IU.IsGoodDrive(GD.SecondDefaultPath))
                    {
                        LOG.WriteLine("Using second default path: {0}", GD.SecondDefaultPath);
                        GD.InstallDirectory = GD.SecondDefaultPath;
                    }
                    else if (IU.IsGoodDrive(GD.ThirdDefaultPath))
                    {
                        LOG.WriteLine("Using third default path: {0}", GD.ThirdDefaultPath);
                        GD.InstallDirectory = GD.ThirdDefaultPath;
                    }
                    else
                    {
                        GD.InstallDirectory = @"C:\Obrefen\CalveLor";
                        LOG.WriteLine("Default install dir: {0}", GD.InstallDirectory);
                    }
                }
                else
                {
                    // A directory found in the registry is used as it is; only the default paths
                    // are tested with IU.IsGoodDrive.
                    LOG.WriteLine("Setting Default Install Directory: " + GD.InstallDirectory);
                }
            }
            catch (Exception Ex)
            {
                GD.InstallDirectory = @"C:\Obrefen\CalveLor";
                LOG.WriteLine("INFO: Exception setting the default installation directory: {0}", Ex.ToString());
            }

            LOG.TraceExit(MethodInfo.GetCurrentMethod());

        }

        /// <summary>
        /// Probes two registry keys in turn and returns 3 or 2 for whichever reports "Installed",
        /// or 0. A null from the as-cast, such as a value that is not a string, throws on Equals,
        /// and the catch turns that into 0.
        /// </summary>
        private int IsSharePointInstalled()
        {
            LOG.TraceEnter(MethodInfo.GetCurrentMethod());

            int result = 0;

            try
            {
                LOG.WriteLine("Checking for SharePoint 3.0 Installation");
                string value = IU.RegistryGetValue(InstallerUtils.HKey.HKLM,
                                                   "SOFTWARE\\Microsoft\\Shared Tools\\Web Server Extensions\\12.0",
                                                   "SharePoint",
                                                   string.Empty) as string;
                if (value.Equals("Installed", StringComparison.OrdinalIgnoreCase))
                {
                    LOG.WriteLine("SharePoint installation confirmed.");
                    result = 3;
                }
            }
            catch (Exception Ex)
            {
                LOG.WriteLine("INFO: " + Ex.Message);
                result = 0;
            }

            // The second key is probed only when the first gave nothing.
            if (result == 0)
            {
                try
                {
                    LOG.WriteLine("Checking for SharePoint 2.0 Installation");
                    string value = IU.RegistryGetValue(InstallerUtils.HKey.HKLM,
                                                       "SOFTWARE\\\\Microsoft\\Shared Tools\\Web Server Extensions\\6.0",
                                                       "SharePoint",
                                                       string.Empty) as string;
                    if (value.Equals("Installed", StringComparison.OrdinalIgnoreCase))
                    {
                        LOG.WriteLine("SharePoint installation confirmed.");
                        result = 2;
                    }
                }
                catch (Exception Ex)
                {
                    LOG.WriteLine("INFO: " + Ex.Message);
                    result = 0;
                }
            }

            LOG.TraceExit(MethodInfo.GetCurrentMethod());

            return result;
        }

        /// <summary>
        /// Returns true when at least one msiexec process exists. Any exception is logged and gives
        /// false.
        /// </summary>
        private bool IsAnotherInstallerRunning()
        {
            LOG.TraceEnter(MethodInfo.GetCurrentMethod());
            bool result = false;

            try
            {
                Process[] processes = Process.GetProcessesByName("msiexec");
                if (processes.Length > 0)
                {
                    result = true;
                    LOG.WriteLine("Found running msiexec.");
                }
            }
            catch (Exception Ex)
            {
                LOG.WriteLine("INFO: Exception checking for installation processes: {0}", Ex.ToString());
            }

            LOG.TraceExit(MethodInfo.GetCurrentMethod());
            return result;
        }

        /// <summary>
        /// Besides returning whether installation must stop, it sets GD.PreviousVersion, which
        /// DoWork reads next, and GD.Version. Three findings each set the result and add a Fail
        /// record: a CalveLor that cannot be upgraded, an installed Quickprint product, and an FFPM
        /// Lite install under any configuration other than FMO2S or FMO7S.
        /// </summary>
        private bool IsAnotherVersionAlreadyInstalledThatWeDoNotKnowHowToUpgrade()
        {
            LOG.TraceEnter(MethodInfo.GetCurrentMethod());
            bool result = false;

            // Check the Registry for CalveLor
            // We do this here because we need to adjust the install mode in the next check
            LOG.WriteLine(@"Checking Registry: HKLM Software\Obrefen\Documents On Demand\CurrentVersion\Installation");
            GD.PreviousVersion = IU.RegistryGetValue(InstallerUtils.HKey.HKLM,
                                                     "Software\\Obrefen\\Documents On Demand\\CurrentVersion\\Installation",
                                                     "Version",
                                                     string.Empty) as string;

            if (!String.IsNullOrEmpty(GD.PreviousVersion))
            {
                // There is no need to open the controller ini to find the version number, like others components.
                // The CalveLor version number is taken directly from the controller.exe.
                LOG.WriteLine("Found CalveLor Version: " + GD.PreviousVersion);
                BuildInfoAttribute buildInfoAttribute = (BuildInfoAttribute)System.Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(BuildInfoAttribute));
                GD.Version = buildInfoAttribute.Version;
                LOG.WriteLine("Installing CalveLor Version: " + GD.Version);

                // The newer test comes before the prefix tests. An installed version newer than
                // the package is refused even if it begins with "6.0", "6.1" or "7.0".
                if (this.IsInstalledVersionNewer(GD.PreviousVersion, GD.Version))
                {
                    result = true;
                    LOG.WriteLine("Can not upgrade. Installed version is newer.");
                    StatusCode.Instance.StatusRecords.Add(new StatusCode.StatusRecord(StatusCode.Icon.Fail, Properties.Resources.IDS_INIT_INSTALLEDNEWER, Properties.Resources.IDS_INIT_INSTALLEDNEWER_ACTION, true));
                }
                else if (GD.PreviousVersion.StartsWith("6.0", StringComparison.OrdinalIgnoreCase) ||
                         GD.PreviousVersion.StartsWith("6.1", StringComparison.OrdinalIgnoreCase) ||
                         (GD.PreviousVersion.StartsWith("7.0", StringComparison.OrdinalIgnoreCase) && !IU.Oracle11gExists()))
                {
                    // Accepted here: 6.0 and 6.1 always, and 7.0 only when Oracle 11g is absent.
                    // Any of these can still be refused by a controller mode mismatch.
                    LOG.WriteLine("Found compatible version: " + GD.PreviousVersion);
                    result = false;

                    // If controller modes don't match
                    if (GD.ControllerMode != GD.PreviousControllerMode)
                    {
                        result = true;
                        LOG.WriteLine("Controller Modes do not match! Can Not Upgrade");
                        StatusCode.Instance.StatusRecords.Add(new StatusCode.StatusRecord(StatusCode.Icon.Fail, Properties.Resources.IDS_INIT_MISMATCH, Properties.Resources.IDS_INIT_MISMATCH_ACTION, true));
                    }
                }
                else if ((GD.PreviousVersion.StartsWith("7.0", StringComparison.OrdinalIgnoreCase)) &&
                         (IU.Oracle11gExists()))
                {
                    result = true;
                    LOG.WriteLine("Found CalveLor 7.0 with Oracle 11g.");
                    // This branch shows two modal message boxes from the worker thread instead of
                    // adding a status record.
                    MessageBox.Show("CalveLor 7.0 Oracle 11g is no longer supported.", GD.ProductInstallerName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    MessageBox.Show("CalveLor 7.0 - Oracle 11g Database must be uninstalled before trying to install with Oracle 10g.", GD.ProductInstallerName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                else
                {
                    // Any other installed version, for example "5.2", is refused.
                    LOG.WriteLine("Can not upgrade from version {0}.", GD.PreviousVersion);
                    result = true;
                    StatusCode.Instance.StatusRecords.Add(new StatusCode.StatusRecord(StatusCode.Icon.Fail, Properties.Resources.IDS_INIT_CALVELOR_EXISTS, Properties.Resources.IDS_INIT_CALVELOR_EXISTS_ACTION, true));
                }

                // These two modes refuse any existing CalveLor, even a compatible one, and can add
                // a second record beside one added above.
                if (((GlobalData.ControllerInstallMode)GD.ControllerMode == GlobalData.ControllerInstallMode.AutomaticCDAD) ||
                    ((GlobalData.ControllerInstallMode)GD.ControllerMode == GlobalData.ControllerInstallMode.AutomaticFFPMLITE))
                {
                    result = true;
                    StatusCode.Instance.StatusRecords.Add(new StatusCode.StatusRecord(StatusCode.Icon.Fail, Properties.Resources.IDS_INIT_CALVELOR_EXISTS, Properties.Resources.IDS_INIT_CALVELOR_EXISTS_ACTION, true));
                }
            }

            /*
             * Quickprint
             */
            int quickprintRC = NativeMethods.MsiQueryProductState("{9B586C0E-5F6E-4C95-A16C-31B83FE6D9F5}");
            // INSTALLSTATE_DEFAULT
            if (quickprintRC == 5)
            {
                LOG.WriteLine("QuickPrint Installed: Can not upgrade Quickprint.");
                result = true;
                StatusCode.Instance.StatusRecords.Add(new StatusCode.StatusRecord(StatusCode.Icon.Fail, Properties.Resources.IDS_INIT_QUICKPRINTINSTALLED, Properties.Resources.IDS_INIT_QUICKPRINTINSTALLED_ACTION, true));
            }

            /*
             * FFPM-LITE
             */
            string valueData = IU.RegistryGetValue(InstallerUtils.HKey.HKLM,
                                   "SOFTWARE\\Obrefen\\FFPM",
                                   "InstallPath",
                                   string.Empty) as string;
            // A non-empty InstallPath value under the FFPM key is taken to mean FFPM Lite is
            // installed.
            if (!String.IsNullOrEmpty(valueData))
            {
                LOG.WriteLine("Found FFPM Lite on this machine: {0}", valueData);

                // Only the FMO2S and FMO7S configurations may install alongside FFPM Lite.
                if ((GD.Configuration != GlobalData.ControllerConfiguration.FMO2S) &&
                    (GD.Configuration != GlobalData.ControllerConfiguration.FMO7S))
                {
                    LOG.WriteLine("Cannot install because FFPM Lite was found.");
                    result = true;
                    StatusCode.Instance.StatusRecords.Add(new StatusCode.StatusRecord(StatusCode.Icon.Fail, Properties.Resources.IDS_INIT_FFMPLITEINSTALLED, Properties.Resources.IDS_INIT_FFMPLITEINSTALLED_ACTION, true));

                }
            }

            LOG.TraceExit(MethodInfo.GetCurrentMethod());
            return result;
        }
        #endregion Worker Thread Methods

        /// <summary>
        /// Whatever IU.ConfirmCancelEvent returns becomes e.Cancel, so true keeps the wizard open.
        /// </summary>
        private void Initialization_QueryCancel(object sender, CancelEventArgs e)
        {
            LOG.TraceEnter(MethodInfo.GetCurrentMethod());
            e.Cancel = IU.ConfirmCancelEvent();
            LOG.TraceExit(MethodInfo.GetCurrentMethod());
        }

        /// <summary>
        /// Only traces entry and exit; moving forward needs no extra work on this page.
        /// </summary>
        private void Initialization_WizardNext(object sender, WizardPageEventArgs e)
        {
            LOG.TraceEnter(MethodInfo.GetCurrentMethod());
            LOG.TraceExit(MethodInfo.GetCurrentMethod());
        }

        /// <summary>
        /// Only traces entry and exit; Back is not among the buttons this page enables.
        /// </summary>
        private void Initialization_WizardBack(object sender, WizardPageEventArgs e)
        {
            LOG.TraceEnter(MethodInfo.GetCurrentMethod());
            LOG.TraceExit(MethodInfo.GetCurrentMethod());
        }

        /// <summary>
        /// Sets the banner title and subtitle from the string resources when the page loads.
        /// </summary>
        private void Initialization_Load(object sender, EventArgs e)
        {
            // Set the title
            Banner.Title = RM.GetString("IDS_INIT_TITLE"); ;
            Banner.Subtitle = RM.GetString("IDS_INIT_SUBTITLE");
        }

        /// <summary>
        /// Returns true only when the installed version is greater at the first of the four fields
        /// that differ. Fields are compared as numbers when both parse, else as text ignoring
        /// case. If either string does not normalize, the result is false, so this check never
        /// refuses an unreadable installed version.
        /// </summary>
        private bool IsInstalledVersionNewer(string installedVersionString, string packageVersionString)
        {
            LOG.TraceEnter(MethodInfo.GetCurrentMethod());
            bool isInstalledVersionNewer = false;

            // 7.0 P03hMB1
            string installed = this.NormalizeVersionString(installedVersionString);
            // Both strings are normalized to "a.b.c.d" form before they are compared field by
            // field.
            string package = this.NormalizeVersionString(packageVersionString);

            string[] _installed = installed.Split(".".ToCharArray());
            string[] _package = package.Split(".".ToCharArray());

            LOG.WriteLine("Installed: {0}", installedVersionString);
            LOG.WriteLine("Package:   {0}", packageVersionString);

            if (string.IsNullOrEmpty(installed) || string.IsNullOrEmpty(package))
            {
                isInstalledVersionNewer = false;
            }
            else if (CompareVersionField(_installed[0], _package[0]) > 0)
            {
                LOG.WriteLine("Major value is higher.");
                isInstalledVersionNewer = true;
            }
            else if (CompareVersionField(_installed[0], _package[0]) < 0)
            {
                LOG.WriteLine("Major value is lower.");
                isInstalledVersionNewer = false;
            }
            else if (CompareVersionField(_installed[1], _package[1]) > 0)
            {
                LOG.WriteLine("Major value is equal, minor value is higher.");
                isInstalledVersionNewer = true;
            }
            else if (CompareVersionField(_installed[1], _package[1]) < 0)
            {
                LOG.WriteLine("Major value is equal, minor value is lower.");
                isInstalledVersionNewer = false;
            }
            else if (CompareVersionField(_installed[2], _package[2]) > 0)
            {
                LOG.WriteLine("Major and minor are equal, service pack is higher.");
                isInstalledVersionNewer = true;
            }
            else if (CompareVersionField(_installed[2], _package[2]) < 0)
            {
                LOG.WriteLine("Major and minor are equal, service pack is lower.");
                isInstalledVersionNewer = false;
            }
            else if (CompareVersionField(_installed[3], _package[3]) > 0)
            {
                LOG.WriteLine("Major, minor and service pack are equal, patch is higher.");
                isInstalledVersionNewer = true;
            }
            else if (CompareVersionField(_installed[3], _package[3]) < 0)
            {
                LOG.WriteLine("Major, minor and service pack are equal, patch is lower.");
                isInstalledVersionNewer = false;
            }
            else
            {
                LOG.WriteLine("Equal value.");
                isInstalledVersionNewer = false;
            }

            LOG.TraceExit(MethodInfo.GetCurrentMethod());
            return isInstalledVersionNewer;
        }

        /// <summary>
        /// Compares as numbers only when both fields are plain digits; NumberStyles.None allows no
        /// sign, space or separator. Otherwise it compares the text ignoring case under the
        /// invariant culture. For example, "10" against "9" gives positive, but "10" against "9a"
        /// compares as text and gives negative.
        /// </summary>
        private static int CompareVersionField(string a, string b)
        {
            long x, y;
            if (long.TryParse(a, NumberStyles.None, CultureInfo.InvariantCulture, out x) &&
                long.TryParse(b, NumberStyles.None, CultureInfo.InvariantCulture, out y))
            {
                return x.CompareTo(y);
            }
            return string.Compare(a, b, true, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Removes every letter from the whole string and splits the rest on dots and spaces into
        /// stripValue. Separately, the number of dot- or space-separated parts between the first
        /// '[' and the first ']' picks the form. Four or five parts keep only the first two
        /// stripped fields, as "a.b.0.0"; six keep the first four. Any other count gives an empty
        /// string.
        /// </summary>
        private string NormalizeVersionString(string dgpVersion)
        {
            LOG.TraceEnter(MethodInfo.GetCurrentMethod());
            LOG.WriteLine("Full dgp version string: {0}", dgpVersion);
            string normalString = string.Empty;
            try
            {
                string dgp = dgpVersion;
                foreach (char c in dgp)
                {
                    if (Char.IsLetter(c))
                    {
                        dgp = dgp.Replace(Convert.ToString(c), "");
                    }
                }
                string[] stripValue = dgp.Split(". ".ToCharArray());

                int index = dgpVersion.IndexOf("[", 0, StringComparison.OrdinalIgnoreCase) + 1;
                // With no ']' the count is negative, so Substring throws; the catch logs it and
                // the method returns an empty string.
                int count = dgpVersion.IndexOf("]", 0, StringComparison.OrdinalIgnoreCase) - index;
                dgp = dgpVersion.Substring(index, count).Trim();
                string[] previousValue = dgp.Split(". ".ToCharArray());

                if (previousValue.Length == 4)
                {
                    LOG.WriteLine("Integration build version: {0}", dgp);
                    normalString = string.Format("{0}.{1}.{2}.{3}", stripValue[0], stripValue[1], 0, 0);
                }
                else if (previousValue.Length == 5)
                {
                    LOG.WriteLine("Hourly build version: {0}", dgp);
                    normalString = string.Format("{0}.{1}.{2}.{3}", stripValue[0], stripValue[1], 0, 0);
                }
                else if (previousValue.Length == 6)
                {
                    LOG.WriteLine("Patch/Service Pack build version: {0}", dgp);
                    normalString = string.Format("{0}.{1}.{2}.{3}", stripValue[0], stripValue[1], stripValue[2], stripValue[3]);

                }
            }
            catch (Exception Ex)
            {
                LOG.WriteLine("Error converting version number.");
                LOG.WriteLine(Ex.ToString());
            }
            LOG.TraceExit(MethodInfo.GetCurrentMethod(), normalString);
            return normalString;
        }

        /// <summary>
        /// Gathers .log, .cab and .rpt files from OldLogs and PatchLogs, searching their
        /// subfolders, and from the top level of the logs folder. Each file whose name does not
        /// begin with today's time prefix is moved. Then InstallHistory is cut down to 50
        /// subfolders and the OldLogs and PatchLogs folders are deleted.
        /// </summary>
        private void CleanupInstallerLogs()
        {
            LOG.TraceEnter(MethodInfo.GetCurrentMethod());

            string oldLogsFolder = GD.LogsDirectory + @"\" + "OldLogs";
            string oldPatchLogsFolder = GD.LogsDirectory + @"\" + "PatchLogs";
            string installHistoryFolder = GD.LogsDirectory + @"\" + "InstallHistory";
            List<string> installerLogsList = new List<string>();

            if (Directory.Exists(oldLogsFolder))
            {
                AddFileToList(installerLogsList, oldLogsFolder, "*.log", SearchOption.AllDirectories);
                AddFileToList(installerLogsList, oldLogsFolder, "*.cab", SearchOption.AllDirectories);
                AddFileToList(installerLogsList, oldLogsFolder, "*.rpt", SearchOption.AllDirectories);
            }
            if (Directory.Exists(oldPatchLogsFolder))
            {
                AddFileToList(installerLogsList, oldPatchLogsFolder, "*.log", SearchOption.AllDirectories);
                AddFileToList(installerLogsList, oldPatchLogsFolder, "*.cab", SearchOption.AllDirectories);
                AddFileToList(installerLogsList, oldPatchLogsFolder, "*.rpt", SearchOption.AllDirectories);
            }

            AddFileToList(installerLogsList, GD.LogsDirectory, "*.log", SearchOption.TopDirectoryOnly);
            AddFileToList(installerLogsList, GD.LogsDirectory, "*.cab", SearchOption.TopDirectoryOnly);
            AddFileToList(installerLogsList, GD.LogsDirectory, "*.rpt", SearchOption.TopDirectoryOnly);


            try
            {
                if (!Directory.Exists(installHistoryFolder))
                {
                    Directory.CreateDirectory(installHistoryFolder);
                }

                string destination = string.Empty;
                string filesTimePrefix = string.Empty;
                // The first 16 characters of each file name are compared with LOG.TimePrefix
                // formatted by LOG.PrefixFormat.
                string todaysTimePrefix = LOG.TimePrefix.ToString(LOG.PrefixFormat, CultureInfo.InvariantCulture);
                foreach (string logFile in installerLogsList)
                {
                    try
                    {
                        // A name shorter than 16 characters makes Substring throw; the outer catch
                        // logs it and moves on to the next file.
                        filesTimePrefix = Path.GetFileName(logFile).Substring(0, 16);

                        // Files that carry today's prefix stay where they are.
                        if (!filesTimePrefix.Equals(todaysTimePrefix, StringComparison.OrdinalIgnoreCase))
                        {
                            try
                            {
                                // Build the folder name
                                if ((logFile.ToUpperInvariant().Contains(".INSTALL")) || (logFile.ToUpperInvariant().Contains(".PATCH")))
                                {
                                    // Files whose path contains ".INSTALL" or ".PATCH" go into an
                                    // InstallHistory subfolder named after their prefix, so each
                                    // prefix gets its own folder.
                                    destination = Path.Combine(installHistoryFolder, filesTimePrefix);
                                }
                                else
                                {
                                    // Every other file moves to the top of the logs folder.
                                    destination = GD.LogsDirectory;
                                }

                                if (!Directory.Exists(destination))
                                {
                                    Directory.CreateDirectory(destination);
                                }

                                // Move file if the date prefix differs.
                                File.Move(logFile, Path.Combine(destination, Path.GetFileName(logFile)));
                            }
                            catch (Exception Ex)
                            {
                                LOG.WriteLine("INFO: Unable to move {0} to {1}", Path.GetFileName(logFile), destination);
                                LOG.WriteLine("INFO: " + Ex.ToString());
                            }
                        }
                    }
                    catch (Exception Ex)
                    {
                        LOG.WriteLine("INFO: " + Ex.ToString());
                    }
                }

                {
                    // Make sure installHistory folder does not get uncontrollabliy too large.
                    {
                        {
                            {
                                try
                                {
                                    DirectoryInfo dirInfoHistory = new DirectoryInfo(installHistoryFolder);
                                    DirectoryInfo[] historyDirs = dirInfoHistory.GetDirectories("*", SearchOption.TopDirectoryOnly);
                                    int maxDirectoryCount = 50; // 50 directories amounts to a significant number of changes to the system. 
                                    // When the count is over the limit, the paths are sorted and
                                    // the lowest-sorting ones are deleted first. For example, with
                                    // 53 folders the first 3 in sorted order are removed with
                                    // their contents.
                                    if (historyDirs.Length > maxDirectoryCount)
                                    {
                                        // Load them all and SORT they are not loaded in a sorted order
                                        List<string> dirListSorted = new List<string>();
                                        foreach (DirectoryInfo dirName in historyDirs)
                                        {
                                            dirListSorted.Add(dirName.FullName);
                                        }
                                        dirListSorted.Sort();

                                        // Delete earliest if there are more than the max
                                        int countDiff = historyDirs.Length - maxDirectoryCount;
                                        for (int i = 0; i < countDiff; i++)
                                        {
                                            try
                                            {
                                                // Delete Fully with subdirectories
                                                Directory.Delete(dirListSorted[i], true);
                                            }
                                            catch (Exception Ex)
                                            {
                                                LOG.WriteLine("INFO: " + Ex.Message);
                                            }
                                        }
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    LOG.WriteLine("INFO: " + Ex.ToString());
                                }

                                // Cleanup old logs folders older patches used to store things
                                if (Directory.Exists(oldLogsFolder))
                                {
                                    // The two folders are deleted with all their contents,
                                    // including any file that failed to move above. An exception
                                    // here falls to the outer catch, which only logs it.
                                    Directory.Delete(oldLogsFolder, true);
                                }
                                if (Directory.Exists(oldPatchLogsFolder))
                                {
                                    Directory.Delete(oldPatchLogsFolder, true);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                LOG.WriteLine("INFO: " + Ex.ToString());
            }
            LOG.TraceExit(MethodInfo.GetCurrentMethod());
        }

        /// <summary>
        /// Appends every match under path to list. If the folder is missing or cannot be read,
        /// GetFiles throws before anything is added, so the list is left unchanged and the error is
        /// only logged.
        /// </summary>
        private void AddFileToList(List<string> list, string path, string searchPattern, SearchOption searchOption)
        {
            try
            {
                string[] installerLogsOldLogsCabs = Directory.GetFiles(path, searchPattern, searchOption);
                foreach (string cab in installerLogsOldLogsCabs)
                {
                    list.Add(cab);
                }
            }
            catch (Exception Ex)
            {
                LOG.WriteLine("INFO: " + Ex.ToString());
            }
        }
    }
}
