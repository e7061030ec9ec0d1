/*
 * Provides the wizard page where the user enters the repository location, and optionally a docbase
 * name, for a new connection. InitializePage reads the repository type and location from the
 * static connectorInformation shared with NewRepositoryConnectionFormWizard, then calls one SetAs
 * method to relabel and resize the controls. Clicking Next writes the trimmed entries back into
 * connectorInformation and validates them. If the entries pass, it asks the owning form to show
 * the finish page. Back returns the form to the home page, and Cancel closes it. The
 * usingComputerName flag, set by the SetAs methods, decides which validator Next applies.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;

namespace Obrefen.CalveLor.FFAdminTool
{
	/// <summary>
	/// Summary description for LocationWizard.
	/// </summary>
	public class LocationWizard : System.Windows.Forms.UserControl
	{
        private System.Windows.Forms.Label computerNameLabel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label enterLocationLabel;
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.Button nextButton;
        private System.Windows.Forms.Button BackButton;
        private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Holds a full URI or a bare host name, depending on which SetAs method last ran;
        /// SetAsRemoteSharepoint, SetAsRemoteDocumentum and SetAsRemoteDocumentLibrary set
        /// host-name mode.
        /// </summary>
        private System.Windows.Forms.TextBox computerNameTextBox;
        private System.Windows.Forms.GroupBox locationGroupBox;
        /// <summary>
        /// The owning form; every navigation call and the AcceptButton assignment go through it.
        /// </summary>
        protected NewRepositoryConnectionFormWizard wizardForm;
        private System.Windows.Forms.Label exampleUriLabel;

		public LocationWizard(NewRepositoryConnectionFormWizard wizardForm) 
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.wizardForm = wizardForm;
            // Applies to the owning wizard form, not to this control.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocationWizard));
            this.locationGroupBox = new System.Windows.Forms.GroupBox();
            this.defaultDocBase = new System.Windows.Forms.TextBox();
            this.defaultDocBaseLabel = new System.Windows.Forms.Label();
            this.computerNameTextBox = new System.Windows.Forms.TextBox();
            this.computerNameLabel = new System.Windows.Forms.Label();
            this.exampleUriLabel = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.enterLocationLabel = new System.Windows.Forms.Label();
            this.CancelButton = new System.Windows.Forms.Button();
            this.nextButton = new System.Windows.Forms.Button();
            this.BackButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.locationGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // locationGroupBox
            // 
            this.locationGroupBox.Controls.Add(this.defaultDocBase);
            this.locationGroupBox.Controls.Add(this.defaultDocBaseLabel);
            this.locationGroupBox.Controls.Add(this.computerNameTextBox);
            this.locationGroupBox.Controls.Add(this.computerNameLabel);
            this.locationGroupBox.Controls.Add(this.exampleUriLabel);
            resources.ApplyResources(this.locationGroupBox, "locationGroupBox");
            this.locationGroupBox.Name = "locationGroupBox";
            this.helpProvider1.SetShowHelp(this.locationGroupBox, ((bool)(resources.GetObject("locationGroupBox.ShowHelp"))));
            this.locationGroupBox.TabStop = false;
            // 
            // defaultDocBase
            // 
            resources.ApplyResources(this.defaultDocBase, "defaultDocBase");
            this.defaultDocBase.Name = "defaultDocBase";
            this.helpProvider1.SetShowHelp(this.defaultDocBase, ((bool)(resources.GetObject("defaultDocBase.ShowHelp"))));
            this.defaultDocBase.TextChanged += new System.EventHandler(this.defaultDocBase_TextChanged);
            // 
            // defaultDocBaseLabel
            // 
            resources.ApplyResources(this.defaultDocBaseLabel, "defaultDocBaseLabel");
            this.defaultDocBaseLabel.Name = "defaultDocBaseLabel";
            this.helpProvider1.SetShowHelp(this.defaultDocBaseLabel, ((bool)(resources.GetObject("defaultDocBaseLabel.ShowHelp"))));
            this.defaultDocBaseLabel.Click += new System.EventHandler(this.defaultDocBaseLabel_Click);
            // 
            // computerNameTextBox
            // 
            this.helpProvider1.SetHelpKeyword(this.computerNameTextBox, resources.GetString("computerNameTextBox.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.computerNameTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("computerNameTextBox.HelpNavigator"))));
            resources.ApplyResources(this.computerNameTextBox, "computerNameTextBox");
            this.computerNameTextBox.Name = "computerNameTextBox";
            this.helpProvider1.SetShowHelp(this.computerNameTextBox, ((bool)(resources.GetObject("computerNameTextBox.ShowHelp"))));
            this.computerNameTextBox.TextChanged += new System.EventHandler(this.computerNameTextBox_TextChanged);
            // 
            // computerNameLabel
            // 
            resources.ApplyResources(this.computerNameLabel, "computerNameLabel");
            this.computerNameLabel.Name = "computerNameLabel";
            this.helpProvider1.SetShowHelp(this.computerNameLabel, ((bool)(resources.GetObject("computerNameLabel.ShowHelp"))));
            // 
            // exampleUriLabel
            // 
            resources.ApplyResources(this.exampleUriLabel, "exampleUriLabel");
            this.exampleUriLabel.Name = "exampleUriLabel";
            this.helpProvider1.SetShowHelp(this.exampleUriLabel, ((bool)(resources.GetObject("exampleUriLabel.ShowHelp"))));
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.helpProvider1.SetShowHelp(this.pictureBox1, ((bool)(resources.GetObject("pictureBox1.ShowHelp"))));
            this.pictureBox1.TabStop = false;
            // 
            // enterLocationLabel
            // 
            resources.ApplyResources(this.enterLocationLabel, "enterLocationLabel");
            this.enterLocationLabel.Name = "enterLocationLabel";
            this.helpProvider1.SetShowHelp(this.enterLocationLabel, ((bool)(resources.GetObject("enterLocationLabel.ShowHelp"))));
            this.enterLocationLabel.Click += new System.EventHandler(this.enterLocationLabel_Click);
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
            this.nextButton.CausesValidation = false;
            this.helpProvider1.SetHelpKeyword(this.nextButton, resources.GetString("nextButton.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.nextButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("nextButton.HelpNavigator"))));
            resources.ApplyResources(this.nextButton, "nextButton");
            this.nextButton.Name = "nextButton";
            this.helpProvider1.SetShowHelp(this.nextButton, ((bool)(resources.GetObject("nextButton.ShowHelp"))));
            this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
            // 
            // BackButton
            // 
            this.helpProvider1.SetHelpKeyword(this.BackButton, resources.GetString("BackButton.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.BackButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("BackButton.HelpNavigator"))));
            resources.ApplyResources(this.BackButton, "BackButton");
            this.BackButton.Name = "BackButton";
            this.helpProvider1.SetShowHelp(this.BackButton, ((bool)(resources.GetObject("BackButton.ShowHelp"))));
            this.BackButton.Click += new System.EventHandler(this.BackButton_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.helpProvider1.SetShowHelp(this.groupBox1, ((bool)(resources.GetObject("groupBox1.ShowHelp"))));
            this.groupBox1.TabStop = false;
            // 
            // helpProvider1
            // 
            resources.ApplyResources(this.helpProvider1, "helpProvider1");
            // 
            // LocationWizard
            // 
            this.Controls.Add(this.locationGroupBox);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.enterLocationLabel);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.nextButton);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.groupBox1);
            resources.ApplyResources(this, "$this");
            this.Name = "LocationWizard";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.LocationWizard_Load);
            this.locationGroupBox.ResumeLayout(false);
            this.locationGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// True when the text box holds a host name, so Next checks it with IsValidHostName instead
        /// of IsValidUri.
        /// </summary>
        private bool usingComputerName = false;
        /// <summary>
        /// The type and location from the last InitializePage call that got past its early return;
        /// they let a repeat call with the same pair skip reconfiguring.
        /// </summary>
        private FFAdminToolCommon.DMSType lastType;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.Label defaultDocBaseLabel;
        private System.Windows.Forms.TextBox defaultDocBase;
        /// <summary>
        /// Starts as Local, while lastType starts at the enum's default value.
        /// </summary>
        private FFAdminToolCommon.DMSLocation lastLocation = FFAdminToolCommon.DMSLocation.Local;

        private void CancelButton_Click(object sender, System.EventArgs e)
        {
            wizardForm.CloseWizard();
        }

        private void BackButton_Click(object sender, System.EventArgs e)
        {
            wizardForm.LoadHomeWizard();
        }

        private void nextButton_Click(object sender, System.EventArgs e)
        {
            // The value is trimmed and stored before any check, so connectorInformation holds it
            // even when validation below rejects it; "  host1 " is stored as "host1".
            string uri = computerNameTextBox.Text.Trim();
            NewRepositoryConnectionFormWizard.connectorInformation.computerNameOrIPAddress = uri;

            // get the documentum docBaseName
            if (NewRepositoryConnectionFormWizard.connectorInformation.dmsType == FFAdminToolCommon.DMSType.Documentum)
            {
                // The docbase is only read and checked for Documentum, and this check runs first,
                // so a bad docbase is reported before a bad address.
                string docBaseName = defaultDocBase.Text.Trim();
                if (!FFAdminToolCommon.IsValidDocBaseName(docBaseName))
                {
                    string caption = Constants.invalidDocBaseNameCaption;
                    string message = Constants.invalidDocBaseNameMessage;
                    MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    defaultDocBase.Focus();
                    return;
                }
                else
                {
                    // The docbase and port are only written once the name passes; a rejected name
                    // leaves the previous values in connectorInformation.
                    NewRepositoryConnectionFormWizard.connectorInformation.docBase = docBaseName;

                    // this is always 1489
                    NewRepositoryConnectionFormWizard.connectorInformation.port = "1489";
                }
            }

            // check for valid uri
            if (!usingComputerName)
            {
                // Both branches show the same invalid-URI caption and message, differing only in
                // which validator runs.
                if (!FFAdminToolCommon.IsValidUri(uri))
                {
                    string caption = Constants.invalidUriCaption;
                    string message = Constants.invalidUriMessage;
                    MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    computerNameTextBox.Focus();
                    return;
                }
            }
            else
            {
                // this is a computerOrIpAddress
                // perform less extensive checks on this
                // such as including ![A-Za-z0-9\-\.\_] in the uri
                if (!FFAdminToolCommon.IsValidHostName(uri))
                {
                    string caption = Constants.invalidUriCaption;
                    string message = Constants.invalidUriMessage;
                    MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    computerNameTextBox.Focus();
                    return;
                }
            }

            // else load the finish wizard
            wizardForm.LoadFinishWizard();
        }

        public Button GetAcceptButton()
        {
            // LoadLocationWizard assigns this to the form's AcceptButton, so Enter triggers Next.
            return nextButton;
        }

        public Button GetCancelButton()
        {
            // LoadLocationWizard assigns this to the form's CancelButton, so Escape triggers
            // Cancel.
            return CancelButton;
        }

        /*
         * local sharepoint
         */
        public void SetAsLocalSharepoint() 
        {
            // Every SetAs method clears the text box, so reconfiguring discards anything the user
            // typed.
            usingComputerName = false;
            computerNameLabel.Text = Constants.connectionStringUri;
            computerNameTextBox.Text = "";
            computerNameTextBox.Enabled = true;
            locationGroupBox.Text = Constants.sharePointLocation;
            exampleUriLabel.Text = Constants.sharePointExampleUri;
            // 104 leaves room for the example line under the field; the host-name layouts use 80
            // and hide it, and the Documentum layouts use 176 to fit the docbase row.
            locationGroupBox.Height = 104;
            exampleUriLabel.Show();
        }

        /* remote sharepoint uri
         */
        public void SetAsRemoteSharepoint() 
        {
            usingComputerName = true;
            computerNameLabel.Text = Constants.computerNameOrIPAddress;
            computerNameTextBox.Text = "";
            computerNameTextBox.Enabled = true;
            
            defaultDocBaseLabel.Text = "";
            defaultDocBase.Text = "";
            // Clears and disables the docbase field so a value left over from a Documentum setup
            // is not shown or edited.
            defaultDocBase.Enabled = false;

            locationGroupBox.Text = Constants.sharePointLocation;
            exampleUriLabel.Text = "";
            locationGroupBox.Height = 80;
            exampleUriLabel.Hide();
        }

        /* local docushare
         */
        public void SetAsLocalDocushare()
        {
            // nop
        }

        /* remote docushare uri
         */
        public void SetAsRemoteDocushare()
        {
            usingComputerName = false;
            computerNameLabel.Text = Constants.connectionStringUri;
            computerNameTextBox.Text = "";
            computerNameTextBox.Enabled = true;

            defaultDocBaseLabel.Text = "";
            defaultDocBase.Text = "";
            defaultDocBase.Enabled = false;
            
            locationGroupBox.Text = Constants.docuShareLocation;
            exampleUriLabel.Text = Constants.docuShareExampleUri;
            locationGroupBox.Height = 104;
            exampleUriLabel.Show();
        }

        /* remote webDav uri
         */
        public void SetAsRemoteWebDAV()
        {
            usingComputerName = false;
            computerNameLabel.Text = Constants.connectionStringUri;
            computerNameTextBox.Text = "";
            computerNameTextBox.Enabled = true;

            defaultDocBaseLabel.Text = "";
            defaultDocBase.Text = "";
            defaultDocBase.Enabled = false;

            locationGroupBox.Text = Constants.webDAVLocation;
            exampleUriLabel.Text = Constants.webDAVExampleUri;
            locationGroupBox.Height = 104;
            exampleUriLabel.Show();
        }

        // computerNameOrIPAdress:port:docBase for remote docum
        public void SetAsRemoteDocumentum()
        {
            // Host-name mode as in remote SharePoint, but the docbase field stays enabled and the
            // group box takes the tallest height; the example label is shown with empty text.
            usingComputerName = true;
            computerNameLabel.Text = Constants.computerNameOrIPAddress;
            computerNameTextBox.Text = "";
            computerNameTextBox.Enabled = true;

            defaultDocBaseLabel.Text = Constants.docBaseName;
            defaultDocBase.Text = "";
            defaultDocBase.Enabled = true;

            locationGroupBox.Text = Constants.documentumLocation;
            exampleUriLabel.Text = "";
            locationGroupBox.Height = 176;
            exampleUriLabel.Show();
        }

        // local documentum uri
        public void SetAsLocalDocumentum()
        {
            usingComputerName = false;
            computerNameLabel.Text = Constants.connectionStringUri;
            computerNameTextBox.Text = "";
            computerNameTextBox.Enabled = true;
            // Same docbase row as remote Documentum, but the address is validated as a full URI
            // rather than a host name.
            defaultDocBaseLabel.Text = Constants.docBaseName;
            defaultDocBase.Text = "";
            defaultDocBase.Enabled = true;

            locationGroupBox.Text = Constants.documentumLocation;
            // Uses the same example text as local SharePoint.
            exampleUriLabel.Text = Constants.sharePointExampleUri;
            locationGroupBox.Height = 176;
            exampleUriLabel.Show();
        }

        // local document library
        public void SetAsLocalDocumentLibrary() 
        {
            // nop
        }

        public void SetAsRemoteDocumentLibrary() 
        {
            // Same layout as remote SharePoint, except it does not touch the docbase label or
            // field.
            usingComputerName = true;
            computerNameLabel.Text = Constants.computerNameOrIPAddress;
            computerNameTextBox.Text = "";
            computerNameTextBox.Enabled = true;
            locationGroupBox.Text = Constants.documentLibraryLocation;
            exampleUriLabel.Text = "";
            locationGroupBox.Height = 80;
            exampleUriLabel.Hide();
        }

        private void LocationWizard_Load(object sender, System.EventArgs e)
        {
            // Turns the relative help file name from the resources into a path under the
            // application's startup folder; for example, "help.chm" becomes StartupPath\help.chm.
            helpProvider1.HelpNamespace = Application.StartupPath + "\\" + helpProvider1.HelpNamespace; 
            // Repeats the assignment LoadLocationWizard makes, so Enter maps to Next on this page.
            wizardForm.AcceptButton = nextButton;

            //
            // Set the default bitmap image
            //
            SetDefaultImage();

            SetFocus();
        }

        // set the current bitmap image
        public void SetDefaultImage()
        {
            // The bitmap is looked for beside the executing assembly, not in the startup folder
            // used for help.
            string bitmapFile = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + "calvelor_repository_wizard_background.bmp";
            if (File.Exists(bitmapFile))
            {
                try
                {
                    // If the file is absent or fails to load, the exception is swallowed and
                    // pictureBox1 keeps its existing image.
                    Bitmap bitmap = new Bitmap(bitmapFile);
                    pictureBox1.Image = bitmap;
                }
                catch (Exception)
                {
                }
            }
        }

        public void SetFocus()
        {
            // Called by LoadLocationWizard after the page is added to the form, and again from
            // Load.
            computerNameTextBox.Focus();
        }

        public void InitializePage()
        { 
            // Both values come from the static connectorInformation, which earlier wizard pages
            // fill in.
            FFAdminToolCommon.DMSType curType = NewRepositoryConnectionFormWizard.connectorInformation.dmsType;
            FFAdminToolCommon.DMSLocation curLocation = NewRepositoryConnectionFormWizard.connectorInformation.dmsLocation;

            // ok try to reuse it if possible
            // having to regenerate the label
            // causes flicker
            if (lastLocation.Equals(curLocation) && lastType.Equals(curType))
                return;

            // set the title to either remote or local
            if (curLocation == FFAdminToolCommon.DMSLocation.Local) 
            {
                // There is no such thing as local document library...
                if (curType == FFAdminToolCommon.DMSType.Documentum)
                    SetAsLocalDocumentum();
                else if (curType == FFAdminToolCommon.DMSType.DocuShare)
                    SetAsLocalDocushare();
                else if (curType == FFAdminToolCommon.DMSType.SharePoint)
                    SetAsLocalSharepoint();
            }
            else
            {
                // The remote branch handles four types, including WebDav, while the local branch
                // handles three; a type matching no branch leaves the controls as they were but is
                // still recorded below.
                if (curType == FFAdminToolCommon.DMSType.Documentum)
                    SetAsRemoteDocumentum();
                else if (curType == FFAdminToolCommon.DMSType.DocuShare)
                    SetAsRemoteDocushare();
                else if (curType == FFAdminToolCommon.DMSType.SharePoint)
                    SetAsRemoteSharepoint();
                else if (curType == FFAdminToolCommon.DMSType.WebDav)
                    SetAsRemoteWebDAV();
            }

            // Recorded after the SetAs call so that the next call with the same pair returns at
            // the early check.
            lastType = curType;
            lastLocation = curLocation;
        }
        private void testConnectionButton_Click(object sender, System.EventArgs e)
        {
            TestConnection dlg = new TestConnection();
            dlg.ShowDialog();
        }

        private void computerNameTextBox_TextChanged(object sender, System.EventArgs e)
        {
        
        }

        private void defaultDocBaseLabel_Click(object sender, System.EventArgs e)
        {
        
        }

        private void defaultDocBase_TextChanged(object sender, System.EventArgs e)
        {
        
        }

        private void enterLocationLabel_Click(object sender, System.EventArgs e)
        {
        
        }
    }
}
