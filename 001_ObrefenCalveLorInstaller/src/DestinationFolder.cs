/*
 * Runs the installer wizard page where the user picks the main install folder and the CPAdmin
 * folder, and checks that enough disk space is free before the wizard moves on. The two
 * change-button handlers loop a folder dialog, validate each pick and write the accepted path into
 * the shared GlobalData instance (GD), which other pages also read. On Next,
 * DestinationFolder_WizardNext calls EnoughFreeSpace. That method first calls
 * ComputeDiskSpaceRequirements to fill the four size fields, then deducts those sizes from each
 * fixed drive's free space. It may also move GD.StagingArea to a drive that has room, and the old
 * staging tree is removed afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Obrefen.CalveLor.Installer.Support;
using Obrefen.CalveLor.Installer.Wizard;

namespace Obrefen.CalveLor.Installer
{
    /// <summary>
    /// Wizard page hosted by WizardBannerPage; its Load, SetActive, WizardNext and QueryCancel
    /// events are wired to the handlers below in InitializeComponent.
    /// </summary>
    public class DestinationFolder : WizardBannerPage
    {
        /// <summary>
        /// Shared helpers taken from Program at construction; GD is the singleton that carries
        /// install paths and options between wizard pages.
        /// </summary>
        private readonly InstallerLog LOG = Program.LOG;
        private readonly InstallerUtils IU = Program.IU;
        private readonly System.Resources.ResourceManager RM = Program.RM;
        private readonly GlobalData GD = GlobalData.Instance;

        /// <summary>
        /// Megabyte requirements per space category, written by ComputeDiskSpaceRequirements and
        /// read by EnoughFreeSpace on the same Next click.
        /// </summary>
        private Int64 diskSpaceFixed;
        private Int64 diskSpaceStaging;
        private Int64 diskSpaceTemp;
        private Int64 diskSpaceConfiguration;

        /// <summary>
        /// Fixed en-US format so "N" log output is the same on any machine culture, e.g. 12345.5 is
        /// logged as "12,345.50".
        /// </summary>
        private System.Globalization.NumberFormatInfo nfi = new System.Globalization.CultureInfo("en-US", false).NumberFormat;

        public DestinationFolder()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reopens the folder dialog until the user cancels or a folder is accepted; only an
        /// accepted folder changes GD.InstallDirectory and the label.
        /// </summary>
        private void changeButton_Click(object sender, System.EventArgs e)
        {
            LOG.TraceEnter(MethodBase.GetCurrentMethod());
            
            LOG.WriteLine("Destination Directory: {0}", GD.InstallDirectory);
            
            try
            {
                // The dialog starts at the root of the current install path, e.g. "C:\" for
                // "C:\Apps\Prod".
                folderBrowserDialog1.SelectedPath = Path.GetPathRoot(GD.InstallDirectory);
                folderBrowserDialog1.Description = RM.GetString("IDS_DESTINATION_BROWSE");

                bool loopAgain = true;
                string chosenDirectory = string.Empty;

                // loopAgain is tested first, so once a folder is accepted the dialog is not shown
                // again; Cancel leaves GD untouched.
                while (loopAgain &&
                    folderBrowserDialog1.ShowDialog(this) != DialogResult.Cancel)
                {
                    chosenDirectory = folderBrowserDialog1.SelectedPath;

                    // A rejected drive shows a warning and the loop reopens the dialog.
                    if (!IU.IsGoodDrive(chosenDirectory))
                    {
                        MessageBox.Show(this, RM.GetString("IDS_DESTINATION_NOT_VALID"), GD.ProductInstallerName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        // Loop again until the user presses Cancel or selects a good drive.
                        loopAgain = true;
                    }
                    // Chose a root directory.  Ask them to go further
                    else if (Path.GetPathRoot(chosenDirectory).Equals(chosenDirectory))
                    {
                        // Append the default folder to the chosen root
                        chosenDirectory = Path.Combine(chosenDirectory, GD.FirstDefaultPath.Substring(Path.GetPathRoot(GD.FirstDefaultPath).Length));

                        // A bare root is accepted after the default sub-path is appended: with a
                        // default of C:\Apps\Prod, choosing D:\ gives D:\Apps\Prod. This branch
                        // comes before the character check, so the combined path is not passed
                        // through HasSpaceOrNonAsciiCharacter.
                        loopAgain = false;

                        GD.InstallDirectory = chosenDirectory;
                        selectedInstallDirectory.Text = GD.InstallDirectory;
                    }
                    else if (HasSpaceOrNonAsciiCharacter(chosenDirectory))
                    {
                        MessageBox.Show(this, RM.GetString("IDS_DESTINATION_PATH_ERROR"), GD.ProductInstallerName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        // Loop again until the user presses Cancel or selects a good drive.
                        loopAgain = true;
                    }
                    else
                    {
                        // All is well, use the new directory.
                        loopAgain = false;

                        GD.InstallDirectory = chosenDirectory;
                        selectedInstallDirectory.Text = GD.InstallDirectory;

                        LOG.WriteLine("New Directory: {0}", GD.InstallDirectory);
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception from the dialog or path calls resets the install path to
                // GD.FirstDefaultPath rather than leaving a partial choice.
                LOG.WriteLine("INFO: Exception changing the destination folder: {0}", exception.ToString());

                GD.InstallDirectory = GD.FirstDefaultPath;
                selectedInstallDirectory.Text = GD.InstallDirectory;
            }

            LOG.TraceExit(MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// Returns true on the first character below the threshold or above 255. The threshold is
        /// '!' (33) by default, so a space (32) and control characters fail. Characters 128 to 255
        /// pass, so "C:\My App" fails by default while a path containing é (233) passes.
        /// </summary>
        private bool HasSpaceOrNonAsciiCharacter(string destination)
        {
            bool HasSpaceOrNonAsciiCharacter = false;
            // Lowering this to ' ' (32) is the only change the ini setting makes; control
            // characters stay rejected either way.
            int iFirstValidCharaterValue = '!'; //User can't choose spacebar when spacebar in path is not allowed

            // controller.ini is looked up in the folder of the executing assembly, so the setting
            // is read on every call.
            string ctlConfigFilePath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\controller.ini";

            // A missing key yields "false", keeping spaces disallowed; any value other than "true"
            // in any letter case has the same effect.
            string AllowSpaceInPath = IU.ReadPrivateProfileString("controller", "AllowSpaceInPath", "false", ctlConfigFilePath);
            if (AllowSpaceInPath.Equals("true", StringComparison.OrdinalIgnoreCase))
                iFirstValidCharaterValue = ' '; //User can choose spacebar

            foreach (char c in destination)
            {
                if ((c < iFirstValidCharaterValue) || (c > 255))
                {
                    HasSpaceOrNonAsciiCharacter = true;
                    break;
                }
            }

            return HasSpaceOrNonAsciiCharacter;
        }

        /// <summary>
        /// Keeps the wizard on this page when the two destinations coincide or space is short.
        /// Otherwise it clears any leftover staging tree before the next page.
        /// </summary>
        private void DestinationFolder_WizardNext(object sender, WizardPageEventArgs e)
        {
            LOG.TraceEnter(MethodBase.GetCurrentMethod());

            // Compared without regard to case, so "C:\Prod" and "c:\prod" count as the same
            // folder.
            if (GD.InstallDirectory.Equals(GD.CPAdminInstallDirectory, StringComparison.OrdinalIgnoreCase))
            {
                MessageBox.Show(this, RM.GetString("IDS_CPA_CALVELOR_SAME"), GD.ProductInstallerName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                return;
            }


            if (EnoughFreeSpace())
            {
                LOG.WriteLine("Install Directory: " + GD.InstallDirectory);
                // GD.StagingArea may just have been rebuilt on another drive by EnoughFreeSpace,
                // so the tree removed is the one at the newly chosen location.
                if (Directory.Exists(GD.StagingArea))
                {
                    // Only do something if the directory exists.
                    // Remember cleanup opportunity (in case user restarts wizard).
                    IU.RemoveDirectoryTree(GD.StagingArea);
                }
            }
            else
            {
                e.Cancel = true;
            }

            LOG.TraceExit(MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// Builds a map of fixed drive root to free MB and subtracts each category from the drive
        /// its path sits on. It then picks a staging drive and checks that the install drive keeps
        /// at least 200 MB. Each step has its own try block, so a failure is logged and the later
        /// steps still run with whatever the map holds.
        /// </summary>
        bool EnoughFreeSpace()
        {
            LOG.TraceEnter(MethodBase.GetCurrentMethod());

            bool enoughFreeSpace = true;
            string selectedDrive = string.Empty;
            double availableFreeSpace = 0;

            try
            {
                // If this throws, the size fields keep whatever had been accumulated before the
                // exception, and the checks below use those values.
                ComputeDiskSpaceRequirements();
            }
            catch (Exception e)
            {
                LOG.WriteLine("INFO: Exception on ComputeDiskSpaceRequirements()", e.Message);
            }

            DriveInfo[] allLocalDrives = DriveInfo.GetDrives();

            Dictionary<string, double> localDrivesRemainingSpace = new Dictionary<string, double>();

            try
            {
                // Get a list of all drives and their remaining space
                // Start with those relevant for all installations
                foreach (DriveInfo d in allLocalDrives)
                {
                    if (d.DriveType == DriveType.Fixed)
                    {
                        selectedDrive = d.RootDirectory.Root.ToString();
                        // Bytes to MB: 1048576 is 1024 × 1024, so 5,368,709,120 bytes becomes 5120
                        // MB.
                        availableFreeSpace = (double)d.AvailableFreeSpace / 1048576;  // note: shadow copy isn't included in this calculation

                        // Keys are root strings such as "C:\"; Add throws on a duplicate key,
                        // which ends the loop through the catch below.
                        localDrivesRemainingSpace.Add(selectedDrive, availableFreeSpace);

                        LOG.WriteLine("Drive: {0} Available: {1,14} MB", selectedDrive, availableFreeSpace.ToString("N", nfi));
                    }
                }
                LOG.WriteLine("");

            }
            catch (Exception e)
            {
                LOG.WriteLine("INFO: Exception on gathering all the disk space available on local fixed disks", e.Message);
            }

            try
            {
                // Fixed
                selectedDrive = Path.GetPathRoot(GD.FixedDirectory);
                // Lookups use the dictionary's default case-sensitive comparer. A path whose root
                // is not a fixed drive in the map skips this deduction.
                if (localDrivesRemainingSpace.TryGetValue(selectedDrive, out availableFreeSpace))
                {
                    localDrivesRemainingSpace[selectedDrive] = availableFreeSpace - diskSpaceFixed;
                    // availableFreeSpace still holds the value before deduction, so the logged
                    // figure is the pre-deduction amount.
                    LOG.WriteLine("Fixed:  {0} Remaining: {1,14} MB", selectedDrive, availableFreeSpace.ToString("N", nfi));
                }
            }
            catch (Exception e)
            {
                LOG.WriteLine("INFO: Exception on deducting each of the fixed space type from their proposed drives", e.Message);
            }

            try
            {
                // CPAdmin
                selectedDrive = Path.GetPathRoot(GD.CPAdminInstallDirectory);
                if (localDrivesRemainingSpace.TryGetValue(selectedDrive, out availableFreeSpace))
                {
                    // The CPAdmin drive is charged a flat 50 MB, independent of the computed
                    // fields.
                    localDrivesRemainingSpace[selectedDrive] = availableFreeSpace - 50;
                    LOG.WriteLine("CpaCps: {0} Remaining: {1,14} MB", selectedDrive, availableFreeSpace.ToString("N", nfi));
                }
            }
            catch (Exception e)
            {
                LOG.WriteLine("INFO: Exception on deducting space based on the destination of CPA/CPS", e.Message);
            }

            try
            {
                // Temp
                selectedDrive = Path.GetPathRoot(Environment.GetEnvironmentVariable("temp"));
                if (localDrivesRemainingSpace.TryGetValue(selectedDrive, out availableFreeSpace))
                {
                    localDrivesRemainingSpace[selectedDrive] = availableFreeSpace - diskSpaceTemp;
                    LOG.WriteLine("Temp:   {0} Remaining: {1,14} MB", selectedDrive, availableFreeSpace.ToString("N", nfi));
                }
            }
            catch (Exception e)
            {
                LOG.WriteLine("INFO: Exception on deducting temp directory", e.Message);
            }

            try
            {
                // Config
                selectedDrive = Path.GetPathRoot(GD.InstallDirectory);
                if (localDrivesRemainingSpace.TryGetValue(selectedDrive, out availableFreeSpace))
                {
                    localDrivesRemainingSpace[selectedDrive] = availableFreeSpace - diskSpaceConfiguration;
                    LOG.WriteLine("Config: {0} Remaining: {1,14} MB", selectedDrive, availableFreeSpace.ToString("N", nfi));
                }
            }
            catch (Exception e)
            {
                LOG.WriteLine("INFO: Exception on deducting Install directory", e.Message);
            }

            try
            {
                // Staging
                selectedDrive = null;
                foreach (KeyValuePair<string, double> keyValue in localDrivesRemainingSpace)
                {
                    // The comparison is strict, and the first qualifying drive in enumeration
                    // order wins. With a staging need of 0, any drive with positive remaining
                    // space qualifies.
                    if (keyValue.Value > diskSpaceStaging)
                    {
                        selectedDrive = keyValue.Key;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                LOG.WriteLine("INFO: Exception on deducting staging area", e.Message);
            }

            try
            {
                // Verify staging
                if (string.IsNullOrEmpty(selectedDrive))
                {
                    // No drive was found that had enough space to move the installer.
                    MessageBox.Show(this, RM.GetString("IDS_DISK_FULL_GENERAL"), GD.ProductInstallerName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    enoughFreeSpace = false;

                    LOG.WriteLine("INFO: Not enough space for staging area.");
                }
                else
                {
                    // Have at least one drive with enough space to move the installer
                    // Deduct the space on this drive from the remainder
                    localDrivesRemainingSpace[selectedDrive] = localDrivesRemainingSpace[selectedDrive] - diskSpaceStaging;

                    // Use this drive as the staging area.
                    GD.StagingArea = Path.Combine(selectedDrive, Path.GetFileNameWithoutExtension(GD.StagingArea));

                    LOG.WriteLine("Staging:{0} Remaining: {1,14} MB", selectedDrive, availableFreeSpace.ToString("N", nfi));
                }
                LOG.WriteLine("");
            }
            catch (Exception e)
            {
                LOG.WriteLine("INFO: Exception on checking if staging area has enough space", e.Message);
            }

            try
            {
                // Verify destination drive
                selectedDrive = Path.GetPathRoot(GD.InstallDirectory);
                // Checked after all deductions. An install root missing from the map passes
                // without a warning.
                if (localDrivesRemainingSpace.TryGetValue(selectedDrive, out availableFreeSpace) &&
                    availableFreeSpace < 200)
                {
                    MessageBox.Show(this, RM.GetString("IDS_DISK_FULL_DESTINATION"), GD.ProductInstallerName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    enoughFreeSpace = false;
                }
            }
            catch (Exception e)
            {
                LOG.WriteLine("INFO: Exception on explicit check and see if destination drive has enough space", e.Message);
            }

            LOG.TraceExit(MethodBase.GetCurrentMethod());
            // False if either the staging or the destination check failed; failures inside the try
            // blocks only log and do not change the result.
            return enoughFreeSpace;
        }

        /// <summary>
        /// Refreshes both labels from GD each time the page is shown, so changes made on other
        /// pages appear. For the two push-client modes it disables the install-folder group;
        /// nothing in this page re-enables it.
        /// </summary>
        private void DestinationFolder_SetActive(object sender, CancelEventArgs e)
        {
            LOG.TraceEnter(MethodBase.GetCurrentMethod());

            SetWizardButtons(WizardButtons.Back | WizardButtons.Next);

            selectedInstallDirectory.Text = GD.InstallDirectory;
            cpaInstallDirectory.Text = GD.CPAdminInstallDirectory;

            // individual Amp - disallow changing the install directory
            if (GD.InstallationMode == GlobalData.Installer.PushClientIndividual ||
                GD.InstallationMode == GlobalData.Installer.PushClientRemoteCPAdmin)
            {
                groupBox1.Enabled = false;
            }

            LOG.TraceExit(MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// Resets the four fields to baselines and then adds per option. Fixed, staging and
        /// configuration are summed, while temp takes the largest single need via Math.Max. For
        /// example, LocalAndRemote plus Acrobat gives fixed 10+1+1400=1411, staging 650+600=1250,
        /// configuration 2500 plus any mode amount, and temp max(250,500,300)=500.
        /// </summary>
        void ComputeDiskSpaceRequirements()
        {
            LOG.TraceEnter(MethodBase.GetCurrentMethod());

            // Registry on fixed drive
            diskSpaceFixed = 10;
            diskSpaceStaging = 0;
            diskSpaceConfiguration = 0;
            diskSpaceTemp = 250;

            // We include tracing, so include that space in these numbers.
            // Actual sizes are measured on a running system after RDU launches

            if (GD.InstallationMode == GlobalData.Installer.IndividualProcessManager)
            {
                // Only the first matching configuration flag adds space, in this order; for any
                // other installation mode the configuration need comes only from the blocks below.
                if (GD.IsAProcessManagerConfig)
                    diskSpaceConfiguration += 550;
                else if (GD.IsAMakeReadyConfig)
                    diskSpaceConfiguration += 500;
                else if (GD.IsAWebConfig)
                    diskSpaceConfiguration += 400;
                else if (GD.IsAExpressConfig)
                    diskSpaceConfiguration += 400;
                else if (GD.IsAStandaloneRemoteClientConfig)
                    diskSpaceConfiguration += 200;
                else if (GD.IsAPrintManagerAppConfig || GD.IsAPrintManagerConfig)
                    diskSpaceConfiguration += 200;
                else if (GD.IsAStandaloneRmsConfig)
                    diskSpaceConfiguration += 50;
            }

            // The != None test is implied by the equality test, so this block runs only for
            // LocalAndRemote.
            if (GD.DatabaseConfigurationMode != GlobalData.DatabaseConfigMode.None &&
                GD.DatabaseConfigurationMode == GlobalData.DatabaseConfigMode.LocalAndRemote)
            {
                // Registry
                diskSpaceFixed += 1;

                // SSL for SQL2008 Support includes PKCS12 which is about 400MB
                diskSpaceStaging += 650;

                // MSDE with Advanced tools on the fixed drive (if it ever gets installed).
                // Have generous size constraints, install won't occur if MSDE is already installed
                diskSpaceConfiguration += 2500;
                diskSpaceTemp = Math.Max(diskSpaceTemp, 500);
            }

            if (GD.CmsConfiguration == GlobalData.CmsType.OfflineRipPerfSvrDb)
            {
                // Additional fluff in OfflineDatabaseSetup.log
                diskSpaceFixed += 300;

                // Add to fixed size for the machine.cfg and cpswsetup.key
                diskSpaceFixed += 600;

                // Assume that machine.cfg may come from an initial package and so did the temp directory...
                diskSpaceTemp = Math.Max(diskSpaceTemp, 300);
            }

            if (GD.ScannerSelection.Type == GlobalData.ScannerType.SmartScan ||
                GD.ScannerSelection.Type == GlobalData.ScannerType.EFI)
            {
                // Scanner specific fluff in
                //  InstallShield.log
                //  ScanInstaller.log
                //  VersionInfo.txt
                //  ScanStandAlone.cfg, servers from Scanner (on Fixed maybe)
                diskSpaceFixed += 90;
                diskSpaceTemp = Math.Max(diskSpaceTemp, 150);
            }

            if (GD.InstallAcrobat)
            {
                // Acrobat space on the Fixed drive
                diskSpaceFixed += 1400;

                // Extra space taken on size during acrobat installation on the staging area.
                diskSpaceStaging += 600;

                diskSpaceTemp = Math.Max(diskSpaceTemp, 300);

                // No unique clean-up requirements
            }

            if (GD.InstallWindowsServicePack)
            {
                // OS updates can eat space on Fixed drive
                diskSpaceFixed += 500;

                // Extra space taken on size during this installation
                diskSpaceStaging += 500;

                diskSpaceTemp = Math.Max(diskSpaceTemp, 300);

                // No unique clean-up requirements
            }

            // This local shadows the field of the same name and uses the same culture, so the
            // output format does not change.
            NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
            LOG.WriteLine("Required Fixed:  {0,9} MB", diskSpaceFixed.ToString("N", nfi));
            LOG.WriteLine("Required Temp:   {0,9} MB", diskSpaceTemp.ToString("N", nfi));
            LOG.WriteLine("Required Stage:  {0,9} MB", diskSpaceStaging.ToString("N", nfi));
            LOG.WriteLine("Required Config: {0,9} MB", diskSpaceConfiguration.ToString("N", nfi));

            LOG.TraceExit(MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// Sets e.Cancel from IU.ConfirmCancelEvent, so whether the wizard's cancel goes ahead
        /// depends on that call's result.
        /// </summary>
        private void DestinationFolder_QueryCancel(object sender, System.ComponentModel.CancelEventArgs e)
        {
            LOG.TraceEnter(MethodBase.GetCurrentMethod());

            e.Cancel = IU.ConfirmCancelEvent();

            LOG.TraceExit(MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// Same dialog loop as changeButton_Click, but no character check is applied here. A bare
        /// root gets a fixed sub-folder appended instead of the default path, and an exception only
        /// logs, leaving the previous CPAdmin path in place.
        /// </summary>
        private void changeButtonCpa_Click(object sender, EventArgs e)
        {
            LOG.TraceEnter(MethodBase.GetCurrentMethod());
            

            LOG.WriteLine("Destination Directory: {0}", GD.CPAdminInstallDirectory);
            
            try
            {
                folderBrowserDialog1.SelectedPath = Path.GetPathRoot(GD.CPAdminInstallDirectory);
                folderBrowserDialog1.Description = RM.GetString("IDS_DESTINATION_BROWSE");

                bool loopAgain = true;
                string chosenDirectory = string.Empty;

                while (loopAgain &&
                    folderBrowserDialog1.ShowDialog(this) != DialogResult.Cancel)
                {
                    chosenDirectory = folderBrowserDialog1.SelectedPath;

                    if (!IU.IsGoodDrive(chosenDirectory))
                    {
                        MessageBox.Show(this, RM.GetString("IDS_DESTINATION_NOT_VALID"), GD.ProductInstallerName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        // Loop again until the user presses Cancel or selects a good drive.
                        loopAgain = true;
                    }
                    // Chose a root directory.  Ask them to go further
                    else if (string.Compare(Path.GetPathRoot(chosenDirectory), chosenDirectory, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // Do not allow the root directory
                        loopAgain = false;
                        // With D:\ chosen, this gives D:\Obrefen\Common Printer Administration.
                        chosenDirectory = Path.Combine(chosenDirectory, "Obrefen\\Common Printer Administration");

                        loopAgain = false;

                        GD.CPAdminInstallDirectory = chosenDirectory;
                        cpaInstallDirectory.Text = GD.CPAdminInstallDirectory;
                    }
                    else
                    {
                        // All is well, use the new directory.
                        loopAgain = false;

                        GD.CPAdminInstallDirectory = chosenDirectory;
                        cpaInstallDirectory.Text = GD.CPAdminInstallDirectory;

                        LOG.WriteLine("New Directory: {0}", GD.CPAdminInstallDirectory);
                    }
                }
            }
            catch (Exception exception)
            {
                LOG.WriteLine("INFO: Exception changing the destination folder: {0}", exception.ToString());
            }

            LOG.TraceExit(MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// Sets localized captions; for a standalone RMS configuration the CPAdmin group is both
        /// disabled and hidden, so its path cannot be changed on this page.
        /// </summary>
        private void DestinationFolder_Load(object sender, EventArgs e)
        {
            Banner.Title = RM.GetString("IDS_DESTINATION_TITLE");
            Banner.Subtitle = RM.GetString("IDS_DESTINATION_SUBTITLE");

            groupBox1.Text = RM.GetString("IDS_DESTINATION_GB_FOLDER");
            groupBox3.Text = RM.GetString("IDS_DESTINATION_GB_CPA");

            changeButton.Text = RM.GetString("IDS_BUTTON_CHANGE");
            changeButtonCpa.Text = RM.GetString("IDS_BUTTON_CHANGE_CPA");

            if (GD.IsAStandaloneRmsConfig)
            {
                // Remove CPAdmin destination when just setting up RMS, this doesnt work yet
                groupBox3.Enabled = false;
                groupBox3.Hide();
            }
        }
		    
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// components is never assigned in the InitializeComponent shown here, so this branch
			// is skipped unless it is set elsewhere.
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Container for designer-managed components; Dispose tolerates it being null.
		/// </summary>
		private System.ComponentModel.IContainer components;

#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Obrefen.CalveLor.Installer.DestinationFolder));
            this.changeButton = new System.Windows.Forms.Button();
            this.selectedInstallDirectory = new System.Windows.Forms.Label();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cpaInstallDirectory = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.changeButtonCpa = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // changeButton
            // 
            resources.ApplyResources(this.changeButton, "changeButton");
            this.changeButton.Name = "changeButton";
            this.changeButton.Click += new System.EventHandler(this.changeButton_Click);
            // 
            // selectedInstallDirectory
            // 
            this.selectedInstallDirectory.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.selectedInstallDirectory, "selectedInstallDirectory");
            this.selectedInstallDirectory.Name = "selectedInstallDirectory";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.selectedInstallDirectory);
            this.groupBox1.Controls.Add(this.changeButton);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cpaInstallDirectory
            // 
            resources.ApplyResources(this.cpaInstallDirectory, "cpaInstallDirectory");
            this.cpaInstallDirectory.Name = "cpaInstallDirectory";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.changeButtonCpa);
            this.groupBox3.Controls.Add(this.cpaInstallDirectory);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // changeButtonCpa
            // 
            resources.ApplyResources(this.changeButtonCpa, "changeButtonCpa");
            this.changeButtonCpa.Name = "changeButtonCpa";
            this.changeButtonCpa.Click += new System.EventHandler(this.changeButtonCpa_Click);
            // 
            // DestinationFolder
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox3);
            this.Name = "DestinationFolder";
            this.Load += new System.EventHandler(this.DestinationFolder_Load);
            this.QueryCancel += new System.ComponentModel.CancelEventHandler(this.DestinationFolder_QueryCancel);
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.DestinationFolder_SetActive);
            this.WizardNext += new System.EventHandler<Obrefen.CalveLor.Installer.Wizard.WizardPageEventArgs>(this.DestinationFolder_WizardNext);
            this.Controls.SetChildIndex(this.groupBox3, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
#endregion

        /// <summary>
        /// The two labels mirror GD.InstallDirectory and GD.CPAdminInstallDirectory and are
        /// rewritten by the handlers above; one folder dialog serves both change buttons.
        /// </summary>
        private Label selectedInstallDirectory;
        private FolderBrowserDialog folderBrowserDialog1;
        private GroupBox groupBox1;
        private Button changeButton;
        private GroupBox groupBox3;
        private Label cpaInstallDirectory;
        private Button changeButtonCpa;
	}
}
