/*
 * A WinForms user control that forms the first page of a new repository connection wizard, where
 * the user picks a repository type from a combo box and a local or remote location. Changing the
 * type enables or disables the location radio buttons and the core dossier check box. Next writes
 * the location, type and client/server configuration flags into the static connectorInformation on
 * NewRepositoryConnectionFormWizard, then initializes and loads that form's location page. The
 * host wizard form passed to the constructor also receives Cancel, the accept button and
 * centering, and the check box writes the RMS_CoreDossier setting straight back to configuration.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obrefen.CalveLor.FFAdminTool
{
    public class NewRepositoryConnectionHomeWizard : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.RadioButton anotherComputerRadioButton;
        private System.Windows.Forms.RadioButton localComputerRadioButton;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label repositoryLocationLabel;
        private System.Windows.Forms.Label selectTypeLabel;
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.Button nextButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox repositoryTypeComboBox;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.CheckBox coreDossierCheckBox;
        /// <summary>
        /// Host wizard form, used to close the wizard, to make Next its accept button and to move
        /// on to the location page; it must be non-null, since the constructor and Load dereference
        /// it.
        /// </summary>
        protected NewRepositoryConnectionFormWizard wizardForm;

        /// <summary>
        /// With a DropDownList combo this is the text of the selected item, or an empty string when
        /// nothing is selected.
        /// </summary>
        public string selectedType
        {
            get
            {
                return repositoryTypeComboBox.Text;
            }
        }
        /// <summary>
        /// Only the local button is tested, so any state other than local checked, including both
        /// buttons unchecked, reports the remote host constant.
        /// </summary>
        public string selectedLocation
        {
            get
            {
                if (this.localComputerRadioButton.Checked == true)
                {
                    return Constants.localhost;
                }
                else
                {
                    return Constants.remotehost;
                }
            }
        }

        public NewRepositoryConnectionHomeWizard(NewRepositoryConnectionFormWizard wizardForm)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.wizardForm = wizardForm;
            
            // The SelectedIndexChanged handler is already wired by InitializeComponent, so if this
            // text matches an item, selecting it runs the handler and, for DocuShare, disables the
            // local button and checks the remote one.
            repositoryTypeComboBox.Text = Constants.docuShare;
            // The comparison is exact and case-sensitive, so a missing key or any value other than
            // "TRUE" leaves the box unchecked; turning it on here raises CheckedChanged, which
            // writes "TRUE" back to the setting.
            this.coreDossierCheckBox.Checked = FFAdminToolCommon.GetConfigPropertyValue("RMS_CoreDossier") == "TRUE";
            
            // Disabled regardless of the configured value; the type handler re-enables it only for
            // WebDAV.
            this.coreDossierCheckBox.Enabled = false;

            // The control changes its host's start position, so the wizard opens centered on its
            // parent.
            this.wizardForm.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof( NewRepositoryConnectionHomeWizard ) );
			this.anotherComputerRadioButton = new System.Windows.Forms.RadioButton();
			this.localComputerRadioButton = new System.Windows.Forms.RadioButton();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.repositoryLocationLabel = new System.Windows.Forms.Label();
			this.selectTypeLabel = new System.Windows.Forms.Label();
			this.CancelButton = new System.Windows.Forms.Button();
			this.nextButton = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.repositoryTypeComboBox = new System.Windows.Forms.ComboBox();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.coreDossierCheckBox = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// anotherComputerRadioButton
			// 
			this.helpProvider1.SetHelpKeyword(this.anotherComputerRadioButton, resources.GetString("anotherComputerRadioButton.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.anotherComputerRadioButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("anotherComputerRadioButton.HelpNavigator"))));
			resources.ApplyResources(this.anotherComputerRadioButton, "anotherComputerRadioButton");
			this.anotherComputerRadioButton.Name = "anotherComputerRadioButton";
			this.helpProvider1.SetShowHelp(this.anotherComputerRadioButton, ((bool)(resources.GetObject("anotherComputerRadioButton.ShowHelp"))));
			// 
			// localComputerRadioButton
			// 
			this.localComputerRadioButton.Checked = true;
			this.helpProvider1.SetHelpKeyword(this.localComputerRadioButton, resources.GetString("localComputerRadioButton.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.localComputerRadioButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("localComputerRadioButton.HelpNavigator"))));
			resources.ApplyResources(this.localComputerRadioButton, "localComputerRadioButton");
			this.localComputerRadioButton.Name = "localComputerRadioButton";
			this.helpProvider1.SetShowHelp(this.localComputerRadioButton, ((bool)(resources.GetObject("localComputerRadioButton.ShowHelp"))));
			this.localComputerRadioButton.TabStop = true;
			this.localComputerRadioButton.CheckedChanged += new System.EventHandler(this.localComputerRadioButton_CheckedChanged);
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.helpProvider1.SetShowHelp(this.pictureBox1, ((bool)(resources.GetObject("pictureBox1.ShowHelp"))));
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			// 
			// repositoryLocationLabel
			// 
			resources.ApplyResources(this.repositoryLocationLabel, "repositoryLocationLabel");
			this.repositoryLocationLabel.Name = "repositoryLocationLabel";
			this.helpProvider1.SetShowHelp(this.repositoryLocationLabel, ((bool)(resources.GetObject("repositoryLocationLabel.ShowHelp"))));
			// 
			// selectTypeLabel
			// 
			resources.ApplyResources(this.selectTypeLabel, "selectTypeLabel");
			this.selectTypeLabel.Name = "selectTypeLabel";
			this.helpProvider1.SetShowHelp(this.selectTypeLabel, ((bool)(resources.GetObject("selectTypeLabel.ShowHelp"))));
			// 
			// CancelButton
			// 
			this.helpProvider1.SetHelpKeyword(this.CancelButton, resources.GetString("CancelButton.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.CancelButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("CancelButton.HelpNavigator"))));
			resources.ApplyResources(this.CancelButton, "CancelButton");
			this.CancelButton.Name = "CancelButton";
			this.helpProvider1.SetShowHelp(this.CancelButton, ((bool)(resources.GetObject("CancelButton.ShowHelp"))));
			this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// nextButton
			// 
			this.helpProvider1.SetHelpKeyword(this.nextButton, resources.GetString("nextButton.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.nextButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("nextButton.HelpNavigator"))));
			resources.ApplyResources(this.nextButton, "nextButton");
			this.nextButton.Name = "nextButton";
			this.helpProvider1.SetShowHelp(this.nextButton, ((bool)(resources.GetObject("nextButton.ShowHelp"))));
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.helpProvider1.SetShowHelp(this.groupBox1, ((bool)(resources.GetObject("groupBox1.ShowHelp"))));
			this.groupBox1.TabStop = false;
			// 
			// repositoryTypeComboBox
			// 
			this.repositoryTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.helpProvider1.SetHelpKeyword(this.repositoryTypeComboBox, resources.GetString("repositoryTypeComboBox.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.repositoryTypeComboBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("repositoryTypeComboBox.HelpNavigator"))));
			resources.ApplyResources(this.repositoryTypeComboBox, "repositoryTypeComboBox");
			if (FFAdminToolCommon.GetConfigPropertyValue("RMS_WebDav") == "TRUE")
			{
				this.repositoryTypeComboBox.Items.AddRange(new object[] {
            resources.GetString("repositoryTypeComboBox.Items"),
            resources.GetString("repositoryTypeComboBox.Items1"),
            resources.GetString("repositoryTypeComboBox.Items2")});
			}
			else
			{
				this.repositoryTypeComboBox.Items.AddRange(new object[] {
            resources.GetString("repositoryTypeComboBox.Items"),
            resources.GetString("repositoryTypeComboBox.Items2")});
			}
            this.repositoryTypeComboBox.Name = "repositoryTypeComboBox";
			this.helpProvider1.SetShowHelp(this.repositoryTypeComboBox, ((bool)(resources.GetObject("repositoryTypeComboBox.ShowHelp"))));
			this.repositoryTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.repositoryTypeComboBox_SelectedIndexChanged);
			// 
			// coreDossierCheckBox
			// 
			resources.ApplyResources(this.helpProvider1, "helpProvider1");
			resources.ApplyResources(this.coreDossierCheckBox, "coreDossierCheckBox");
			this.coreDossierCheckBox.Name = "coreDossierCheckBox";
			this.helpProvider1.SetShowHelp(this.coreDossierCheckBox, ((bool)(resources.GetObject("coreDossierCheckBox.ShowHelp"))));
			this.coreDossierCheckBox.UseVisualStyleBackColor = true;
			this.coreDossierCheckBox.CheckedChanged += new System.EventHandler(this.coreDossierCheckBox_CheckedChanged);
			// 
			// NewRepositoryConnectionHomeWizard
			// 
			this.Controls.Add(this.coreDossierCheckBox);
			this.Controls.Add(this.anotherComputerRadioButton);
			this.Controls.Add(this.localComputerRadioButton);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.repositoryLocationLabel);
			this.Controls.Add(this.selectTypeLabel);
			this.Controls.Add(this.CancelButton);
			this.Controls.Add(this.nextButton);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.repositoryTypeComboBox);
			resources.ApplyResources(this, "$this");
			this.Name = "NewRepositoryConnectionHomeWizard";
			this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Load += new System.EventHandler(this.NewRepositoryConnectionHomeWizard_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Closing is left entirely to the host form.
        /// </summary>
        private void CancelButton_Click(object sender, System.EventArgs e)
        {
            wizardForm.CloseWizard();
        }

        private void localComputerRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// The check box is enabled only when the RMS_CoreDossier key returns any non-null value
        /// and the type is WebDAV, so the stored value is not required to be "TRUE".
        /// </summary>
        private void repositoryTypeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (FFAdminToolCommon.GetConfigPropertyValue("RMS_CoreDossier") != null &&
                repositoryTypeComboBox.Text == Constants.webDAV)
            {
                this.coreDossierCheckBox.Enabled = true;
            }
            else
            {
                this.coreDossierCheckBox.Enabled = false;
            }

            // DocuShare, WebDAV and Documentum are remote-only: local is disabled and remote is
            // forced on, which also unchecks local because the two buttons act as a radio group.
            if (repositoryTypeComboBox.Text == Constants.docuShare)
            {
                localComputerRadioButton.Enabled = false;
                anotherComputerRadioButton.Enabled = true;
                anotherComputerRadioButton.Checked = true;
            }
            else if (repositoryTypeComboBox.Text == Constants.webDAV)
            {
                localComputerRadioButton.Enabled = false;
                anotherComputerRadioButton.Enabled = true;
                anotherComputerRadioButton.Checked = true;
            }
            else if (repositoryTypeComboBox.Text == Constants.documentum)
            {
                localComputerRadioButton.Enabled = false;
                anotherComputerRadioButton.Enabled = true;
                anotherComputerRadioButton.Checked = true;
            }
            else
            {
                // Any other type, such as SharePoint, enables both buttons but keeps whichever one
                // is currently checked.
                localComputerRadioButton.Enabled = true;
                anotherComputerRadioButton.Enabled = true;
            }
        }

        /// <summary>
        /// dmsLocation is written before the type is checked, so with local checked and a type
        /// other than SharePoint, only the location changes and the page stays where it is.
        /// </summary>
        private void nextButton_Click(object sender, System.EventArgs e)
        {
            if (true == localComputerRadioButton.Checked)
            {
                // connectorInformation is static, so these values are shared with every page that
                // reads it.
                NewRepositoryConnectionFormWizard.connectorInformation.dmsLocation = FFAdminToolCommon.DMSLocation.Local;
                if (repositoryTypeComboBox.Text == Constants.sharePoint)
                {
                    NewRepositoryConnectionFormWizard.connectorInformation.dmsType = FFAdminToolCommon.DMSType.SharePoint;
                    NewRepositoryConnectionFormWizard.connectorInformation.writeClientConfiguration = true;
                    NewRepositoryConnectionFormWizard.connectorInformation.writeServerConfiguration = true;
                    // The location page is initialized first and then loaded into the wizard.
                    wizardForm.locationWizard.InitializePage();
                    wizardForm.LoadLocationWizard();
                   
                }
            }
            else
            {
                NewRepositoryConnectionFormWizard.connectorInformation.dmsLocation = FFAdminToolCommon.DMSLocation.Remote;
                if (repositoryTypeComboBox.Text == Constants.documentum)
                {
                    NewRepositoryConnectionFormWizard.connectorInformation.dmsType = FFAdminToolCommon.DMSType.Documentum;
                    NewRepositoryConnectionFormWizard.connectorInformation.writeClientConfiguration = true;
                    NewRepositoryConnectionFormWizard.connectorInformation.writeServerConfiguration = true;
                    wizardForm.locationWizard.InitializePage();
                    wizardForm.LoadLocationWizard();
                   
                }
                else if (repositoryTypeComboBox.Text == Constants.sharePoint)
                {
                    NewRepositoryConnectionFormWizard.connectorInformation.dmsType = FFAdminToolCommon.DMSType.SharePoint;
                    NewRepositoryConnectionFormWizard.connectorInformation.writeClientConfiguration = true;
                    // Remote SharePoint is the only branch that leaves server configuration off;
                    // local SharePoint writes both client and server configuration.
                    NewRepositoryConnectionFormWizard.connectorInformation.writeServerConfiguration = false;
                    wizardForm.locationWizard.InitializePage();
                    wizardForm.LoadLocationWizard();
                   
                }
                else if (repositoryTypeComboBox.Text == Constants.docuShare)
                {
                    NewRepositoryConnectionFormWizard.connectorInformation.dmsType = FFAdminToolCommon.DMSType.DocuShare;
                    NewRepositoryConnectionFormWizard.connectorInformation.writeClientConfiguration = true;
                    NewRepositoryConnectionFormWizard.connectorInformation.writeServerConfiguration = true;
                    wizardForm.locationWizard.InitializePage();
                    wizardForm.LoadLocationWizard();
                   
                }
                else if (repositoryTypeComboBox.Text == Constants.webDAV)
                {
                    NewRepositoryConnectionFormWizard.connectorInformation.dmsType = FFAdminToolCommon.DMSType.WebDav;
                    NewRepositoryConnectionFormWizard.connectorInformation.writeClientConfiguration = true;
                    NewRepositoryConnectionFormWizard.connectorInformation.writeServerConfiguration = true;
                    wizardForm.locationWizard.InitializePage();
                    wizardForm.LoadLocationWizard();
                    
                }
           }
        }

        private void testConnectionButton_Click(object sender, System.EventArgs e)
        {
            // ShowDialog blocks until the test dialog is closed.
            TestConnection testConnection = new TestConnection();
            testConnection.ShowDialog();
        }

        /// <summary>
        /// Lets the host form use this page's Next button as its accept button.
        /// </summary>
        public System.Windows.Forms.Button GetAcceptButton()
        {
            return nextButton;
        }

        /// <summary>
        /// Lets the host form use this page's Cancel button.
        /// </summary>
        public System.Windows.Forms.Button GetCancelButton()
        {
            return CancelButton;
        }

        private void NewRepositoryConnectionHomeWizard_Load(object sender, System.EventArgs e)
        {
            // Turns the help file name taken from the resources into a path under the
            // application's startup folder.
            helpProvider1.HelpNamespace = Application.StartupPath + "\\" + helpProvider1.HelpNamespace;

            // Pressing Enter in the wizard triggers Next.
            wizardForm.AcceptButton = nextButton;
            SetDefaultImage();
            SetFocus();
        }

        public void SetDefaultImage()
        {
            // The bitmap is looked up beside the executing assembly rather than the startup path
            // used for help.
            string fileName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\calvelor_repository_wizard_background.bmp";
            // If the file is missing, the picture box keeps its resource image.
            if (File.Exists(fileName))
            {
                // A file that exists but cannot be loaded as a bitmap is ignored, and the current
                // image stays.
                try
                {
                    Bitmap bitMapImage = new Bitmap(fileName);
                    pictureBox1.Image = (Image)bitMapImage;
                }
                catch(Exception)
                {
                    //Exception is thrown because we couldn't get a picture for this bitmap.
                }
            } 
        }

        /// <summary>
        /// Focus goes to the type selector, the first choice on the page.
        /// </summary>
        public void SetFocus()
        {
            this.repositoryTypeComboBox.Focus();
        }

        private void pictureBox1_Click(object sender, System.EventArgs e)
        {
        }

        private void coreDossierCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The stored value follows the box: checked is "TRUE", unchecked "FALSE".
            FFAdminToolCommon.SetConfigPropertyValue("RMS_CoreDossier", coreDossierCheckBox.Checked ? "TRUE" : "FALSE", true);
        }
    }
}
