/*
 * Wizard page that tells the user whether this run is a fresh install, a reinstall of the same
 * version or an upgrade, based on GlobalData.InstallationMode. Load sets the fixed texts and image
 * and hides the warning panel. SetActive fills in the mode text each time the page is shown, and
 * for an upgrade or reinstall it shows the panel with a warning or info icon. In upgrade mode Next
 * stays disabled until the backup box is ticked, and BackupCheckBox_CheckedChanged keeps Next tied
 * to that box. WizardNext may ask whether to install IIS and records the answer in GlobalData for
 * later steps.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;

using Obrefen.CalveLor.Installer.Support;
using Obrefen.CalveLor.Installer.Wizard;
using Obrefen.CalveLor.Installer.Properties;

namespace Obrefen.CalveLor.Installer
{
    public partial class TypeOfInstall : WizardBannerPage
    {
        // Local members
        private readonly InstallerLog LOG = Program.LOG;
        private readonly InstallerUtils IU = Program.IU;
        private readonly ResourceManager RM = Program.RM;
        /// <summary>
        /// Text lookups on this page go through RM; the icons come from InstallerSupport.RM
        /// instead.
        /// </summary>
        private readonly GlobalData GD = GlobalData.Instance;

        // constructor

        public TypeOfInstall()
        {
            InitializeComponent();
        }

        // private methods

        private void TypeOfInstall_SetActive( object sender, CancelEventArgs e )
        {
            LOG.TraceEnter(MethodInfo.GetCurrentMethod());

            SetWizardButtons(WizardButtons.Back | WizardButtons.Next | WizardButtons.Cancel);
            // All buttons are enabled first so that a Next disabled on an earlier visit does not
            // stay off. The upgrade case below then turns Next off again unless the backup box is
            // ticked.
            EnableAllWizardButtons(true);

            StringBuilder typeMessage = new StringBuilder();
            StringBuilder warnMessage = new StringBuilder();
            Bitmap bitmap;

            switch ( GD.InstallationMode )
            {
                case GlobalData.InstallMode.UpgradeInstall:
                    EnableWizardButton(WizardButtons.Next, backupCheckBox.Checked); // This will force the user to confirm that the backup of all cores has been completed.
                    // The upgrade format takes the product name, the previous version and the new
                    // version as arguments 0, 1 and 2.
                    typeMessage.AppendFormat(RM.GetString("IDS_TYPE_MODE_UPGRADE"), GD.ProductName, GD.PreviousVersion, GD.Version);
                    this.typeLabel.Text = typeMessage.ToString();
                    warnMessage.Append(RM.GetString("IDS_TYPE_WARN_UPGRADE"));
                    this.warningLabel.Text = warnMessage.ToString();
                    bitmap = InstallerSupport.RM.GetObject("warning_16") as Bitmap;
                    bitmap.MakeTransparent(Color.Magenta);
                    this.warningPicture.Image = bitmap;
                    this.warningPanel.Show();
                    backupCheckBox.Visible = true;
                    break;

                case GlobalData.InstallMode.ReinstallSameVersion:
                    typeMessage.AppendFormat(RM.GetString("IDS_TYPE_MODE_REINSTALL"), GD.ProductName);
                    this.typeLabel.Text = typeMessage.ToString();
                    warnMessage.AppendFormat(RM.GetString("IDS_TYPE_WARN_REINSTALL"), GD.Version);
                    this.warningLabel.Text = warnMessage.ToString();
                    bitmap = InstallerSupport.RM.GetObject("info_16") as Bitmap;
                    bitmap.MakeTransparent(Color.Magenta);
                    this.warningPicture.Image = bitmap;
                    this.warningPanel.Show();
                    // The backup box sits inside warningPanel, so it has to be hidden on its own
                    // here while the panel itself is shown.
                    backupCheckBox.Visible = false;
                    break;

                // Install and any other mode land here. Hiding warningPanel also hides the backup
                // box inside it, and Next keeps the enabled state set above.
                default:
                    typeMessage.AppendFormat( RM.GetString("IDS_TYPE_MODE_INSTALL"), GD.ProductName, GD.Version );
                    this.typeLabel.Text = typeMessage.ToString();
                    this.warningPanel.Hide();
                    break;
            }

            LOG.TraceExit(MethodInfo.GetCurrentMethod());
        }

        private void TypeOfInstall_QueryCancel( object sender, CancelEventArgs e )
        {
            LOG.TraceEnter(MethodInfo.GetCurrentMethod());
            
            e.Cancel = IU.ConfirmCancelEvent();
            
            LOG.TraceExit(MethodInfo.GetCurrentMethod());
        }

        private void TypeOfInstall_WizardNext( object sender, WizardPageEventArgs e )
        {
            LOG.TraceEnter(MethodInfo.GetCurrentMethod());

            // Only the EWS and FPS controller modes check for IIS. In other modes, or when IIS is
            // already installed, both GlobalData flags keep their earlier values.
            if ((GlobalData.ControllerModes.EWS == GD.ControllerMode) || (GlobalData.ControllerModes.FPS == GD.ControllerMode))
            {
                if (!IU.IsInternetInformationServerInstalled())
                {
                    if (DialogResult.Yes == System.Windows.Forms.MessageBox.Show(RM.GetString("IDS_INIT_NO_IIS_FFPM"), GD.ProductInstallerName, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        GD.InstallInternetInformationServices = true;
                        LOG.WriteLine("User selected YES to install IIS query.");
                    }
                    else
                    {
                        // Declining also clears MakereadyWithIIS. Neither answer stops the move to
                        // the next page.
                        GD.InstallInternetInformationServices = false;
                        GD.MakereadyWithIIS = false;
                        LOG.WriteLine("User selected NO to install IIS query.");
                    }
                }
            }

            LOG.TraceExit(MethodInfo.GetCurrentMethod());
        }

        private void TypeOfInstall_WizardBack( object sender, WizardPageEventArgs e )
        {
            LOG.TraceEnter(MethodInfo.GetCurrentMethod());
            
            // nothing to do here

            LOG.TraceExit(MethodInfo.GetCurrentMethod());
        }

        private void TypeOfInstall_Load( object sender, EventArgs e )
        {
            this.Banner.Title = RM.GetString("IDS_TYPE_TITLE");
            this.Banner.Subtitle = RM.GetString("IDS_TYPE_SUBTITLE");

            // The panel stays hidden until SetActive knows the install mode.
            this.warningPanel.Hide();

            Bitmap bitmap = InstallerSupport.RM.GetObject("insertDisk_32") as Bitmap;
            bitmap.MakeTransparent(Color.Magenta);
            this.typePicture.Image = bitmap;

            backupCheckBox.Text = RM.GetString("IDS_TYPE_BACKCOMPLETED");        // User confirms that backup of all cores is complete before upgrade to prevent data loss during upgrade install.
        }

        private void BackupCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // This only matters in upgrade mode, where the box is visible and controls Next.
            EnableWizardButton(WizardButtons.Next, backupCheckBox.Checked);
        }
    }
}
