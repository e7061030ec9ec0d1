/*
 * First wizard page, whose title, subtitle and message depend on GlobalData.InstallationMode. Load
 * picks the resource strings for install, reinstall, upgrade or uninstall and formats them with
 * the product name and version. SetActive shows only Next and Cancel, and WizardNext calls
 * SetTopmostWindow(false) when the run is an uninstall.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;

using Obrefen.CalveLor.Installer.Support;
using Obrefen.CalveLor.Installer.Wizard;

namespace Obrefen.CalveLor.Installer
{
    public partial class Welcome : WizardFullPage
    {
        // Local members
        private readonly InstallerLog LOG = Program.LOG;
        private readonly InstallerUtils IU = Program.IU;
        private readonly ResourceManager RM = Program.RM;
        private readonly GlobalData GD = GlobalData.Instance;

        // constructor

        public Welcome()
        {
            InitializeComponent();
        }

        // Private methods

        private void Welcome_Load(object sender, EventArgs e)
        {
            string titleFormat = string.Empty;
            string subTitleFormat = string.Empty;
            // The message and Next prompt default to the install texts. Only the Uninstall branch
            // below replaces them, so reinstall and upgrade show the install texts too.
            string messageText = RM.GetString("IDS_WELCOME_INSTALL_MESSAGE");
            string pressNextText = RM.GetString("IDS_WELCOME_INSTALL_NEXT");

            // A mode outside these four leaves both formats empty, so the title and subtitle
            // labels end up blank.
            if ( GlobalData.InstallMode.Install == GD.InstallationMode )
            {
                titleFormat = RM.GetString("IDS_WELCOME_INSTALL_TITLE");
                subTitleFormat = RM.GetString("IDS_WELCOME_INSTALL_SUBTITLE");
            }
            else if (GlobalData.InstallMode.ReinstallSameVersion == GD.InstallationMode)
            {
                titleFormat = RM.GetString("IDS_WELCOME_REINSTALL_TITLE");
                subTitleFormat = RM.GetString("IDS_WELCOME_REINSTALL_SUBTITLE");
            }
            else if (GlobalData.InstallMode.UpgradeInstall == GD.InstallationMode)
            {
                titleFormat = RM.GetString("IDS_WELCOME_UPGRADE_TITLE");
                subTitleFormat = RM.GetString("IDS_WELCOME_UPGRADE_SUBTITLE");
            }
            else if (GlobalData.InstallMode.Uninstall == GD.InstallationMode)
            {
                titleFormat = RM.GetString("IDS_WELCOME_REMOVE_TITLE");
                subTitleFormat = RM.GetString("IDS_WELCOME_REMOVE_SUBTITLE");
                messageText = RM.GetString("IDS_WELCOME_REMOVE_MESSAGE");
                pressNextText = RM.GetString("IDS_WELCOME_REMOVE_NEXT");
            }

            StringBuilder sb = new StringBuilder();
            // The title format receives the product name as argument 0 and the subtitle format
            // receives the version, so the localized strings must place each at {0}.
            sb.AppendFormat(titleFormat, GD.ProductName);
            titleLabel.Text = sb.ToString();
            // A new builder is needed because AppendFormat adds to existing text; reusing sb would
            // put the title text in front of the subtitle.
            sb = new StringBuilder();
            sb.AppendFormat(subTitleFormat, GD.Version);
            subtitleLabel.Text = sb.ToString();
            messageLabel.Text = messageText;
            pressNextLabel.Text = pressNextText;
        }

        private void Welcome_SetActive(object sender, CancelEventArgs e)
        {
            LOG.TraceEnter(MethodInfo.GetCurrentMethod());

            // Back is left out of the button set on this page.
            SetWizardButtons(WizardButtons.Next | WizardButtons.Cancel);
            EnableAllWizardButtons(true);

            LOG.TraceExit(MethodInfo.GetCurrentMethod());
        }

        private void Welcome_QueryCancel(object sender, CancelEventArgs e)
        {
            LOG.TraceEnter(MethodInfo.GetCurrentMethod());

            // The answer from ConfirmCancelEvent is passed back through e.Cancel.
            e.Cancel = IU.ConfirmCancelEvent();

            LOG.TraceExit(MethodInfo.GetCurrentMethod());
        }

        private void Welcome_WizardNext(object sender, WizardPageEventArgs e)
        {
            LOG.TraceEnter(MethodInfo.GetCurrentMethod());

            // Other modes leave the window's topmost setting unchanged.
            if ( GlobalData.InstallMode.Uninstall == GD.InstallationMode )
            {
                SetTopmostWindow(false);
            }

            LOG.TraceExit(MethodInfo.GetCurrentMethod());
        }
    }
}
