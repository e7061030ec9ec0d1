/*
 * Wizard page where the user picks one or more industry templates, stored as bit flags in
 * GlobalData.TemplateSelection. Load fills in the localized texts and checks Generic, and
 * Generic's CheckedChanged handler then adds the Generic flag to the shared value. Each check box
 * handler sets or clears only its own flag. It then enables Next only while at least one flag
 * remains, so the page cannot be left forward with no template. SetActive restores Generic when
 * the shared value is empty, WizardNext logs the final selection, and QueryCancel asks
 * InstallerUtils whether to cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using Obrefen.CalveLor.Installer.Support;
using Obrefen.CalveLor.Installer.Wizard;

namespace Obrefen.CalveLor.Installer
{
    public partial class TemplateSelection : WizardBannerPage
    {
        // Local members
        private readonly InstallerLog LOG = Program.LOG;
        private readonly InstallerUtils IU = Program.IU;
        /// <summary>
        /// The same GlobalData.Instance that the other pages use, so the flags chosen here are
        /// still there after this page is left.
        /// </summary>
        private readonly GlobalData GD = GlobalData.Instance;

        // constructor

        public TemplateSelection()
        {
            InitializeComponent();
        }

        // Private methods

        private void TemplateSelection_Load(object sender, EventArgs e)
        {
            this.Banner.Title = Obrefen.CalveLor.Installer.Properties.Resources.IDS_TEMPLATE_TITLE;
            this.Banner.Subtitle = Obrefen.CalveLor.Installer.Properties.Resources.IDS_TEMPLATE_SUBTITLE;

            groupBox1.Text = Obrefen.CalveLor.Installer.Properties.Resources.IDS_TEMPLATE_GROUPBOX;

            checkBoxGeneric.Text = Obrefen.CalveLor.Installer.Properties.Resources.IDS_TEMPLATE_GENERIC;
            checkBoxPreK_12.Text = Obrefen.CalveLor.Installer.Properties.Resources.IDS_TEMPLATE_K12;
            checkBoxLegal.Text = Obrefen.CalveLor.Installer.Properties.Resources.IDS_TEMPLATE_LEGAL;

            // The designer leaves all three boxes unchecked, so this assignment changes the value
            // and raises checkBoxGeneric_CheckedChanged, which ORs Generic into
            // GD.TemplateSelection and enables Next.
            checkBoxGeneric.Checked = true;

            label1.Text = Obrefen.CalveLor.Installer.Properties.Resources.IDS_TEMPLATE_MESSAGE;
            Bitmap bitmap = Obrefen.CalveLor.Installer.Properties.Resources.info_24;
            bitmap.MakeTransparent(Color.Magenta);
            this.pictureBox1.Image = bitmap;
        }
        
        private void TemplateSelection_SetActive(object sender, CancelEventArgs e)
        {
            LOG.TraceEnter(MethodInfo.GetCurrentMethod());

            SetWizardButtons(WizardButtons.Back | WizardButtons.Next | WizardButtons.Cancel);

            // Setting Checked raises CheckedChanged only when the value actually changes, so this
            // restores the Generic flag only while the Generic box is unchecked.
            if (GD.TemplateSelection == GlobalData.IndustryFlags.None)
            {
                checkBoxGeneric.Checked = true;
            }

            LOG.TraceExit(MethodInfo.GetCurrentMethod());
        }

        private void checkBoxGeneric_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxGeneric.Checked)
            {
                GD.TemplateSelection |= GlobalData.IndustryFlags.Generic;
            }
            else
            {
                GD.TemplateSelection &= ~GlobalData.IndustryFlags.Generic;
            }

            // Next stays enabled while any flag remains. For example, with Generic and Legal
            // checked, clearing Generic leaves Legal and Next stays on; clearing Legal as well
            // gives None and disables Next. The other two handlers follow the same pattern.
            EnableWizardButton(WizardButtons.Next, GD.TemplateSelection != GlobalData.IndustryFlags.None);
        }

        private void checkBoxPreK_12_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxPreK_12.Checked)
            {
                GD.TemplateSelection |= GlobalData.IndustryFlags.PreK_12;
            }
            else
            {
                GD.TemplateSelection &= ~GlobalData.IndustryFlags.PreK_12;
            }

            EnableWizardButton(WizardButtons.Next, GD.TemplateSelection != GlobalData.IndustryFlags.None);
        }

        private void checkBoxLegal_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxLegal.Checked)
            {
                GD.TemplateSelection |= GlobalData.IndustryFlags.Legal;
            }
            else
            {
                GD.TemplateSelection &= ~GlobalData.IndustryFlags.Legal;
            }

            EnableWizardButton(WizardButtons.Next, GD.TemplateSelection != GlobalData.IndustryFlags.None);
        }

        private void TemplateSelection_WizardNext(object sender, WizardPageEventArgs e)
        {
            LOG.TraceEnter(MethodInfo.GetCurrentMethod());

            // Logs the flags three ways: as hex, as a decimal integer and by enum name.
            LOG.WriteLine("TemplateSelection: 0x{0} {1} ({2})", GD.TemplateSelection.ToString("X"), (int)GD.TemplateSelection, GD.TemplateSelection);

            LOG.TraceExit(MethodInfo.GetCurrentMethod());
        }

        private void TemplateSelection_QueryCancel(object sender, CancelEventArgs e)
        {
            LOG.TraceEnter(MethodInfo.GetCurrentMethod());

            // The answer from ConfirmCancelEvent is handed back through e.Cancel.
            e.Cancel = IU.ConfirmCancelEvent();

            LOG.TraceExit(MethodInfo.GetCurrentMethod());
        }
    }
}
