/*
 * Implements a Windows Forms dialog that edits one Documentum repository connection held in the
 * shared configuration. The constructor loads the configuration through the connections page's
 * ffatCommon.rmsReadWrite and fills the fields from entries keyed by uniqueName plus a suffix. It
 * then picks the local layout, showing a connection URI, or the remote layout, showing a host
 * name, port and doc base. The OK and Test Connection handlers trim the fields, run the same chain
 * of checks, and build a ConnectorConfigurationInformation through ObtainConnectionInformation.
 * They overwrite its values with the edits and hand it to StoreSettingsOnOk. Test Connection then
 * also opens a TestConnection dialog.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Security.Principal;

using Obrefen.CalveLor.Rms.Configuration;


namespace Obrefen.CalveLor.FFAdminTool
{
	/// <summary>
	/// Settings dialog for a Documentum repository connection.
	/// </summary>
	public class DocumentumSettings : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds every input field and label; the buttons sit outside it directly on the form.
		/// </summary>
		private System.Windows.Forms.GroupBox SPServerGroupBox;
        private System.Windows.Forms.Button OKSPButton;
        private System.Windows.Forms.Button CancelSPButton;
        /// <summary>
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.Container components;
        /// <summary>
        /// Key prefix for the configuration lookups and the proxy name passed to StoreSettingsOnOk;
        /// it keeps its constructor value even if the repository name box is edited.
        /// </summary>
        private string uniqueName;
        private System.Windows.Forms.Button testConnectionButton;

        private System.Windows.Forms.HelpProvider helpProvider1;
        /// <summary>
        /// Gives access to ffatCommon, through which all configuration reads, name resolution and
        /// saving go.
        /// </summary>
        private RepositoryConnectionsPage connectionsPage;

        private System.Windows.Forms.Label connectionStringOrComputerNameLabel;
        private System.Windows.Forms.TextBox repositoryNameTextBox;
        private System.Windows.Forms.Label repositoryNameLabel;
        private System.Windows.Forms.Label repositoryTypeLabel;
        private System.Windows.Forms.TextBox repositoryTypeTextBox;
        private System.Windows.Forms.Label locationLabel;
        private System.Windows.Forms.TextBox connectionStringOrComputerNameTextBox;
        private System.Windows.Forms.Label defaultDocBaseLabel;
        private System.Windows.Forms.TextBox defaultDocBaseTextBox;
        private System.Windows.Forms.Label serverPortLabel;
        private System.Windows.Forms.TextBox serverPortTextBox;
        private System.Windows.Forms.Label ComputerNameOrIPLabel;
        /// <summary>
        /// Chooses the layout in the constructor and whether the OK and Test handlers validate the
        /// first field as a host name (Remote) or as a URI (anything else).
        /// </summary>
        FFAdminToolCommon.DMSLocation dmsLocation;

        #region FFAT Constructor

        public DocumentumSettings(FFAT ffatObject, string uniqueName, Obrefen.CalveLor.Rms.Configuration.IRMSConfigurationReadWrite rmsReadWrite)
        {
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Controls exist only after InitializeComponent, so that call must come before any field
        /// or label is filled below.
        /// </summary>
        public DocumentumSettings(RepositoryConnectionsPage connectionsPage, string uniqueName, FFAdminToolCommon.DMSLocation dmsLoc, string dmsStatus)
        {
            

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // set reference to the connections page
            this.connectionsPage = connectionsPage;
            this.dmsLocation = dmsLoc;
            this.uniqueName = uniqueName;
            // Setting the text raises repositoryNameTextBox_TextChanged, so the OK button starts
            // disabled if uniqueName is empty.
            repositoryNameTextBox.Text = uniqueName;

            // load the configuration which gets stored in PageSettings object
            this.connectionsPage.ffatCommon.rmsReadWrite.LoadConfiguration();

            // Compares the status string with the enum member's name by ordinal string equality,
            // so only an exact, case-matching "NotActive" disables testing.
            if (dmsStatus.ToString().Equals(FFAdminToolCommon.DMSStatus.NotActive.ToString()))
            {
                testConnectionButton.Enabled = false;
            }
            else
            {
                testConnectionButton.Enabled = true;
            }

            // Any location other than Local, not just Remote, gets the remote layout.
            if (this.dmsLocation.ToString().Equals(FFAdminToolCommon.DMSLocation.Local.ToString()))
            {
                SetDialogForLocal();
            }
            else
            {
                SetDialogForRemote();
            }
            // Runs after InitializeComponent, so it replaces the StartPosition loaded from the
            // resources.
            this.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Reads a single entry, e.g. uniqueName "Docs" gives key "Docs.ServerURL"; the port and
        /// doc base boxes keep their resource defaults.
        /// </summary>
        private void SetDialogForLocal()
        {
            connectionStringOrComputerNameLabel.Text = Constants.connectionStringUri;
            connectionStringOrComputerNameTextBox.Text = connectionsPage.ffatCommon.rmsReadWrite[uniqueName
                + ".ServerURL"];
            locationLabel.Text = Constants.localLocationLabel;
        }

        /// <summary>
        /// Calls ResolveHostNameOrIP for this name before reading the ServerName, ServerPort and
        /// DocBase entries for the same prefix.
        /// </summary>
        private void SetDialogForRemote()
        {
            connectionsPage.ffatCommon.ResolveHostNameOrIP(uniqueName);

            connectionStringOrComputerNameLabel.Text = Constants.computerNameOrIPAddress;
            connectionStringOrComputerNameTextBox.Text = connectionsPage.ffatCommon.rmsReadWrite[uniqueName
                + ".ServerName"];
            serverPortTextBox.Text = connectionsPage.ffatCommon.rmsReadWrite[uniqueName
                + ".ServerPort"];
            defaultDocBaseTextBox.Text = connectionsPage.ffatCommon.rmsReadWrite[uniqueName
                + ".DocBase"];

            locationLabel.Text = Constants.remoteLocationLabel;
        }

        #endregion

        #region Dispose

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            // Child components are released only on an explicit dispose, not when called from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
			base.Dispose( disposing );
		}

        #endregion

        #region Designer generated code

        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DocumentumSettings));
			this.SPServerGroupBox = new System.Windows.Forms.GroupBox();
			this.ComputerNameOrIPLabel = new System.Windows.Forms.Label();
			this.serverPortTextBox = new System.Windows.Forms.TextBox();
			this.serverPortLabel = new System.Windows.Forms.Label();
			this.defaultDocBaseTextBox = new System.Windows.Forms.TextBox();
			this.defaultDocBaseLabel = new System.Windows.Forms.Label();
			this.locationLabel = new System.Windows.Forms.Label();
			this.repositoryTypeTextBox = new System.Windows.Forms.TextBox();
			this.repositoryTypeLabel = new System.Windows.Forms.Label();
			this.connectionStringOrComputerNameTextBox = new System.Windows.Forms.TextBox();
			this.connectionStringOrComputerNameLabel = new System.Windows.Forms.Label();
			this.repositoryNameTextBox = new System.Windows.Forms.TextBox();
			this.repositoryNameLabel = new System.Windows.Forms.Label();
			this.OKSPButton = new System.Windows.Forms.Button();
			this.CancelSPButton = new System.Windows.Forms.Button();
			this.testConnectionButton = new System.Windows.Forms.Button();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.SPServerGroupBox.SuspendLayout();
			this.SuspendLayout();
			// SPServerGroupBox
			this.SPServerGroupBox.AccessibleDescription = resources.GetString("SPServerGroupBox.AccessibleDescription");
			this.SPServerGroupBox.AccessibleName = resources.GetString("SPServerGroupBox.AccessibleName");
			this.SPServerGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SPServerGroupBox.Anchor")));
			this.SPServerGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SPServerGroupBox.BackgroundImage")));
			this.SPServerGroupBox.Controls.Add(this.ComputerNameOrIPLabel);
			this.SPServerGroupBox.Controls.Add(this.serverPortTextBox);
			this.SPServerGroupBox.Controls.Add(this.serverPortLabel);
			this.SPServerGroupBox.Controls.Add(this.defaultDocBaseTextBox);
			this.SPServerGroupBox.Controls.Add(this.defaultDocBaseLabel);
			this.SPServerGroupBox.Controls.Add(this.locationLabel);
			this.SPServerGroupBox.Controls.Add(this.repositoryTypeTextBox);
			this.SPServerGroupBox.Controls.Add(this.repositoryTypeLabel);
			this.SPServerGroupBox.Controls.Add(this.connectionStringOrComputerNameTextBox);
			this.SPServerGroupBox.Controls.Add(this.connectionStringOrComputerNameLabel);
			this.SPServerGroupBox.Controls.Add(this.repositoryNameTextBox);
			this.SPServerGroupBox.Controls.Add(this.repositoryNameLabel);
			this.SPServerGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SPServerGroupBox.Dock")));
			this.SPServerGroupBox.Enabled = ((bool)(resources.GetObject("SPServerGroupBox.Enabled")));
			this.SPServerGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("SPServerGroupBox.Font")));
			this.helpProvider1.SetHelpKeyword(this.SPServerGroupBox, resources.GetString("SPServerGroupBox.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.SPServerGroupBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("SPServerGroupBox.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.SPServerGroupBox, resources.GetString("SPServerGroupBox.HelpString"));
			this.SPServerGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SPServerGroupBox.ImeMode")));
			this.SPServerGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("SPServerGroupBox.Location")));
			this.SPServerGroupBox.Name = "SPServerGroupBox";
			this.SPServerGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SPServerGroupBox.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.SPServerGroupBox, ((bool)(resources.GetObject("SPServerGroupBox.ShowHelp"))));
			this.SPServerGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("SPServerGroupBox.Size")));
			this.SPServerGroupBox.TabIndex = ((int)(resources.GetObject("SPServerGroupBox.TabIndex")));
			this.SPServerGroupBox.TabStop = false;
			this.SPServerGroupBox.Text = resources.GetString("SPServerGroupBox.Text");
			this.SPServerGroupBox.Visible = ((bool)(resources.GetObject("SPServerGroupBox.Visible")));
			// ComputerNameOrIPLabel
			this.ComputerNameOrIPLabel.AccessibleDescription = resources.GetString("ComputerNameOrIPLabel.AccessibleDescription");
			this.ComputerNameOrIPLabel.AccessibleName = resources.GetString("ComputerNameOrIPLabel.AccessibleName");
			this.ComputerNameOrIPLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComputerNameOrIPLabel.Anchor")));
			this.ComputerNameOrIPLabel.AutoSize = ((bool)(resources.GetObject("ComputerNameOrIPLabel.AutoSize")));
			this.ComputerNameOrIPLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComputerNameOrIPLabel.Dock")));
			this.ComputerNameOrIPLabel.Enabled = ((bool)(resources.GetObject("ComputerNameOrIPLabel.Enabled")));
			this.ComputerNameOrIPLabel.Font = ((System.Drawing.Font)(resources.GetObject("ComputerNameOrIPLabel.Font")));
			this.helpProvider1.SetHelpKeyword(this.ComputerNameOrIPLabel, resources.GetString("ComputerNameOrIPLabel.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.ComputerNameOrIPLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ComputerNameOrIPLabel.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.ComputerNameOrIPLabel, resources.GetString("ComputerNameOrIPLabel.HelpString"));
			this.ComputerNameOrIPLabel.Image = ((System.Drawing.Image)(resources.GetObject("ComputerNameOrIPLabel.Image")));
			this.ComputerNameOrIPLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ComputerNameOrIPLabel.ImageAlign")));
			this.ComputerNameOrIPLabel.ImageIndex = ((int)(resources.GetObject("ComputerNameOrIPLabel.ImageIndex")));
			this.ComputerNameOrIPLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComputerNameOrIPLabel.ImeMode")));
			this.ComputerNameOrIPLabel.Location = ((System.Drawing.Point)(resources.GetObject("ComputerNameOrIPLabel.Location")));
			this.ComputerNameOrIPLabel.Name = "ComputerNameOrIPLabel";
			this.ComputerNameOrIPLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComputerNameOrIPLabel.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.ComputerNameOrIPLabel, ((bool)(resources.GetObject("ComputerNameOrIPLabel.ShowHelp"))));
			this.ComputerNameOrIPLabel.Size = ((System.Drawing.Size)(resources.GetObject("ComputerNameOrIPLabel.Size")));
			this.ComputerNameOrIPLabel.TabIndex = ((int)(resources.GetObject("ComputerNameOrIPLabel.TabIndex")));
			this.ComputerNameOrIPLabel.Text = resources.GetString("ComputerNameOrIPLabel.Text");
			this.ComputerNameOrIPLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ComputerNameOrIPLabel.TextAlign")));
			this.ComputerNameOrIPLabel.Visible = ((bool)(resources.GetObject("ComputerNameOrIPLabel.Visible")));
			this.ComputerNameOrIPLabel.Click += new System.EventHandler(this.label1_Click_1);
			// serverPortTextBox
			this.serverPortTextBox.AccessibleDescription = resources.GetString("serverPortTextBox.AccessibleDescription");
			this.serverPortTextBox.AccessibleName = resources.GetString("serverPortTextBox.AccessibleName");
			this.serverPortTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("serverPortTextBox.Anchor")));
			this.serverPortTextBox.AutoSize = ((bool)(resources.GetObject("serverPortTextBox.AutoSize")));
			this.serverPortTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("serverPortTextBox.BackgroundImage")));
			this.serverPortTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("serverPortTextBox.Dock")));
			this.serverPortTextBox.Enabled = ((bool)(resources.GetObject("serverPortTextBox.Enabled")));
			this.serverPortTextBox.Font = ((System.Drawing.Font)(resources.GetObject("serverPortTextBox.Font")));
			this.helpProvider1.SetHelpKeyword(this.serverPortTextBox, resources.GetString("serverPortTextBox.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.serverPortTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("serverPortTextBox.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.serverPortTextBox, resources.GetString("serverPortTextBox.HelpString"));
			this.serverPortTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("serverPortTextBox.ImeMode")));
			this.serverPortTextBox.Location = ((System.Drawing.Point)(resources.GetObject("serverPortTextBox.Location")));
			this.serverPortTextBox.MaxLength = ((int)(resources.GetObject("serverPortTextBox.MaxLength")));
			this.serverPortTextBox.Multiline = ((bool)(resources.GetObject("serverPortTextBox.Multiline")));
			this.serverPortTextBox.Name = "serverPortTextBox";
			this.serverPortTextBox.PasswordChar = ((char)(resources.GetObject("serverPortTextBox.PasswordChar")));
			this.serverPortTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("serverPortTextBox.RightToLeft")));
			this.serverPortTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("serverPortTextBox.ScrollBars")));
			this.helpProvider1.SetShowHelp(this.serverPortTextBox, ((bool)(resources.GetObject("serverPortTextBox.ShowHelp"))));
			this.serverPortTextBox.Size = ((System.Drawing.Size)(resources.GetObject("serverPortTextBox.Size")));
			this.serverPortTextBox.TabIndex = ((int)(resources.GetObject("serverPortTextBox.TabIndex")));
			this.serverPortTextBox.Text = resources.GetString("serverPortTextBox.Text");
			this.serverPortTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("serverPortTextBox.TextAlign")));
			this.serverPortTextBox.Visible = ((bool)(resources.GetObject("serverPortTextBox.Visible")));
			this.serverPortTextBox.WordWrap = ((bool)(resources.GetObject("serverPortTextBox.WordWrap")));
			// serverPortLabel
			this.serverPortLabel.AccessibleDescription = resources.GetString("serverPortLabel.AccessibleDescription");
			this.serverPortLabel.AccessibleName = resources.GetString("serverPortLabel.AccessibleName");
			this.serverPortLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("serverPortLabel.Anchor")));
			this.serverPortLabel.AutoSize = ((bool)(resources.GetObject("serverPortLabel.AutoSize")));
			this.serverPortLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("serverPortLabel.Dock")));
			this.serverPortLabel.Enabled = ((bool)(resources.GetObject("serverPortLabel.Enabled")));
			this.serverPortLabel.Font = ((System.Drawing.Font)(resources.GetObject("serverPortLabel.Font")));
			this.helpProvider1.SetHelpKeyword(this.serverPortLabel, resources.GetString("serverPortLabel.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.serverPortLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("serverPortLabel.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.serverPortLabel, resources.GetString("serverPortLabel.HelpString"));
			this.serverPortLabel.Image = ((System.Drawing.Image)(resources.GetObject("serverPortLabel.Image")));
			this.serverPortLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("serverPortLabel.ImageAlign")));
			this.serverPortLabel.ImageIndex = ((int)(resources.GetObject("serverPortLabel.ImageIndex")));
			this.serverPortLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("serverPortLabel.ImeMode")));
			this.serverPortLabel.Location = ((System.Drawing.Point)(resources.GetObject("serverPortLabel.Location")));
			this.serverPortLabel.Name = "serverPortLabel";
			this.serverPortLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("serverPortLabel.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.serverPortLabel, ((bool)(resources.GetObject("serverPortLabel.ShowHelp"))));
			this.serverPortLabel.Size = ((System.Drawing.Size)(resources.GetObject("serverPortLabel.Size")));
			this.serverPortLabel.TabIndex = ((int)(resources.GetObject("serverPortLabel.TabIndex")));
			this.serverPortLabel.Text = resources.GetString("serverPortLabel.Text");
			this.serverPortLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("serverPortLabel.TextAlign")));
			this.serverPortLabel.Visible = ((bool)(resources.GetObject("serverPortLabel.Visible")));
			this.serverPortLabel.Click += new System.EventHandler(this.label1_Click);
			// defaultDocBaseTextBox
			this.defaultDocBaseTextBox.AccessibleDescription = resources.GetString("defaultDocBaseTextBox.AccessibleDescription");
			this.defaultDocBaseTextBox.AccessibleName = resources.GetString("defaultDocBaseTextBox.AccessibleName");
			this.defaultDocBaseTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("defaultDocBaseTextBox.Anchor")));
			this.defaultDocBaseTextBox.AutoSize = ((bool)(resources.GetObject("defaultDocBaseTextBox.AutoSize")));
			this.defaultDocBaseTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("defaultDocBaseTextBox.BackgroundImage")));
			this.defaultDocBaseTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("defaultDocBaseTextBox.Dock")));
			this.defaultDocBaseTextBox.Enabled = ((bool)(resources.GetObject("defaultDocBaseTextBox.Enabled")));
			this.defaultDocBaseTextBox.Font = ((System.Drawing.Font)(resources.GetObject("defaultDocBaseTextBox.Font")));
			this.helpProvider1.SetHelpKeyword(this.defaultDocBaseTextBox, resources.GetString("defaultDocBaseTextBox.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.defaultDocBaseTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("defaultDocBaseTextBox.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.defaultDocBaseTextBox, resources.GetString("defaultDocBaseTextBox.HelpString"));
			this.defaultDocBaseTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("defaultDocBaseTextBox.ImeMode")));
			this.defaultDocBaseTextBox.Location = ((System.Drawing.Point)(resources.GetObject("defaultDocBaseTextBox.Location")));
			this.defaultDocBaseTextBox.MaxLength = ((int)(resources.GetObject("defaultDocBaseTextBox.MaxLength")));
			this.defaultDocBaseTextBox.Multiline = ((bool)(resources.GetObject("defaultDocBaseTextBox.Multiline")));
			this.defaultDocBaseTextBox.Name = "defaultDocBaseTextBox";
			this.defaultDocBaseTextBox.PasswordChar = ((char)(resources.GetObject("defaultDocBaseTextBox.PasswordChar")));
			this.defaultDocBaseTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("defaultDocBaseTextBox.RightToLeft")));
			this.defaultDocBaseTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("defaultDocBaseTextBox.ScrollBars")));
			this.helpProvider1.SetShowHelp(this.defaultDocBaseTextBox, ((bool)(resources.GetObject("defaultDocBaseTextBox.ShowHelp"))));
			this.defaultDocBaseTextBox.Size = ((System.Drawing.Size)(resources.GetObject("defaultDocBaseTextBox.Size")));
			this.defaultDocBaseTextBox.TabIndex = ((int)(resources.GetObject("defaultDocBaseTextBox.TabIndex")));
			this.defaultDocBaseTextBox.Text = resources.GetString("defaultDocBaseTextBox.Text");
			this.defaultDocBaseTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("defaultDocBaseTextBox.TextAlign")));
			this.defaultDocBaseTextBox.Visible = ((bool)(resources.GetObject("defaultDocBaseTextBox.Visible")));
			this.defaultDocBaseTextBox.WordWrap = ((bool)(resources.GetObject("defaultDocBaseTextBox.WordWrap")));
			// defaultDocBaseLabel
			this.defaultDocBaseLabel.AccessibleDescription = resources.GetString("defaultDocBaseLabel.AccessibleDescription");
			this.defaultDocBaseLabel.AccessibleName = resources.GetString("defaultDocBaseLabel.AccessibleName");
			this.defaultDocBaseLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("defaultDocBaseLabel.Anchor")));
			this.defaultDocBaseLabel.AutoSize = ((bool)(resources.GetObject("defaultDocBaseLabel.AutoSize")));
			this.defaultDocBaseLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("defaultDocBaseLabel.Dock")));
			this.defaultDocBaseLabel.Enabled = ((bool)(resources.GetObject("defaultDocBaseLabel.Enabled")));
			this.defaultDocBaseLabel.Font = ((System.Drawing.Font)(resources.GetObject("defaultDocBaseLabel.Font")));
			this.helpProvider1.SetHelpKeyword(this.defaultDocBaseLabel, resources.GetString("defaultDocBaseLabel.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.defaultDocBaseLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("defaultDocBaseLabel.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.defaultDocBaseLabel, resources.GetString("defaultDocBaseLabel.HelpString"));
			this.defaultDocBaseLabel.Image = ((System.Drawing.Image)(resources.GetObject("defaultDocBaseLabel.Image")));
			this.defaultDocBaseLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("defaultDocBaseLabel.ImageAlign")));
			this.defaultDocBaseLabel.ImageIndex = ((int)(resources.GetObject("defaultDocBaseLabel.ImageIndex")));
			this.defaultDocBaseLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("defaultDocBaseLabel.ImeMode")));
			this.defaultDocBaseLabel.Location = ((System.Drawing.Point)(resources.GetObject("defaultDocBaseLabel.Location")));
			this.defaultDocBaseLabel.Name = "defaultDocBaseLabel";
			this.defaultDocBaseLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("defaultDocBaseLabel.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.defaultDocBaseLabel, ((bool)(resources.GetObject("defaultDocBaseLabel.ShowHelp"))));
			this.defaultDocBaseLabel.Size = ((System.Drawing.Size)(resources.GetObject("defaultDocBaseLabel.Size")));
			this.defaultDocBaseLabel.TabIndex = ((int)(resources.GetObject("defaultDocBaseLabel.TabIndex")));
			this.defaultDocBaseLabel.Text = resources.GetString("defaultDocBaseLabel.Text");
			this.defaultDocBaseLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("defaultDocBaseLabel.TextAlign")));
			this.defaultDocBaseLabel.Visible = ((bool)(resources.GetObject("defaultDocBaseLabel.Visible")));
			this.defaultDocBaseLabel.Click += new System.EventHandler(this.defaultDocBaseLabel_Click);
			// locationLabel
			this.locationLabel.AccessibleDescription = resources.GetString("locationLabel.AccessibleDescription");
			this.locationLabel.AccessibleName = resources.GetString("locationLabel.AccessibleName");
			this.locationLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("locationLabel.Anchor")));
			this.locationLabel.AutoSize = ((bool)(resources.GetObject("locationLabel.AutoSize")));
			this.locationLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("locationLabel.Dock")));
			this.locationLabel.Enabled = ((bool)(resources.GetObject("locationLabel.Enabled")));
			this.locationLabel.Font = ((System.Drawing.Font)(resources.GetObject("locationLabel.Font")));
			this.helpProvider1.SetHelpKeyword(this.locationLabel, resources.GetString("locationLabel.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.locationLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("locationLabel.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.locationLabel, resources.GetString("locationLabel.HelpString"));
			this.locationLabel.Image = ((System.Drawing.Image)(resources.GetObject("locationLabel.Image")));
			this.locationLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("locationLabel.ImageAlign")));
			this.locationLabel.ImageIndex = ((int)(resources.GetObject("locationLabel.ImageIndex")));
			this.locationLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("locationLabel.ImeMode")));
			this.locationLabel.Location = ((System.Drawing.Point)(resources.GetObject("locationLabel.Location")));
			this.locationLabel.Name = "locationLabel";
			this.locationLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("locationLabel.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.locationLabel, ((bool)(resources.GetObject("locationLabel.ShowHelp"))));
			this.locationLabel.Size = ((System.Drawing.Size)(resources.GetObject("locationLabel.Size")));
			this.locationLabel.TabIndex = ((int)(resources.GetObject("locationLabel.TabIndex")));
			this.locationLabel.Text = resources.GetString("locationLabel.Text");
			this.locationLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("locationLabel.TextAlign")));
			this.locationLabel.Visible = ((bool)(resources.GetObject("locationLabel.Visible")));
			// repositoryTypeTextBox
			this.repositoryTypeTextBox.AccessibleDescription = resources.GetString("repositoryTypeTextBox.AccessibleDescription");
			this.repositoryTypeTextBox.AccessibleName = resources.GetString("repositoryTypeTextBox.AccessibleName");
			this.repositoryTypeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("repositoryTypeTextBox.Anchor")));
			this.repositoryTypeTextBox.AutoSize = ((bool)(resources.GetObject("repositoryTypeTextBox.AutoSize")));
			this.repositoryTypeTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("repositoryTypeTextBox.BackgroundImage")));
			this.repositoryTypeTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("repositoryTypeTextBox.Dock")));
			this.repositoryTypeTextBox.Enabled = ((bool)(resources.GetObject("repositoryTypeTextBox.Enabled")));
			this.repositoryTypeTextBox.Font = ((System.Drawing.Font)(resources.GetObject("repositoryTypeTextBox.Font")));
			this.helpProvider1.SetHelpKeyword(this.repositoryTypeTextBox, resources.GetString("repositoryTypeTextBox.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.repositoryTypeTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("repositoryTypeTextBox.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.repositoryTypeTextBox, resources.GetString("repositoryTypeTextBox.HelpString"));
			this.repositoryTypeTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("repositoryTypeTextBox.ImeMode")));
			this.repositoryTypeTextBox.Location = ((System.Drawing.Point)(resources.GetObject("repositoryTypeTextBox.Location")));
			this.repositoryTypeTextBox.MaxLength = ((int)(resources.GetObject("repositoryTypeTextBox.MaxLength")));
			this.repositoryTypeTextBox.Multiline = ((bool)(resources.GetObject("repositoryTypeTextBox.Multiline")));
			this.repositoryTypeTextBox.Name = "repositoryTypeTextBox";
			this.repositoryTypeTextBox.PasswordChar = ((char)(resources.GetObject("repositoryTypeTextBox.PasswordChar")));
			this.repositoryTypeTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("repositoryTypeTextBox.RightToLeft")));
			this.repositoryTypeTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("repositoryTypeTextBox.ScrollBars")));
			this.helpProvider1.SetShowHelp(this.repositoryTypeTextBox, ((bool)(resources.GetObject("repositoryTypeTextBox.ShowHelp"))));
			this.repositoryTypeTextBox.Size = ((System.Drawing.Size)(resources.GetObject("repositoryTypeTextBox.Size")));
			this.repositoryTypeTextBox.TabIndex = ((int)(resources.GetObject("repositoryTypeTextBox.TabIndex")));
			this.repositoryTypeTextBox.Text = resources.GetString("repositoryTypeTextBox.Text");
			this.repositoryTypeTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("repositoryTypeTextBox.TextAlign")));
			this.repositoryTypeTextBox.Visible = ((bool)(resources.GetObject("repositoryTypeTextBox.Visible")));
			this.repositoryTypeTextBox.WordWrap = ((bool)(resources.GetObject("repositoryTypeTextBox.WordWrap")));
			this.repositoryTypeTextBox.TextChanged += new System.EventHandler(this.repositoryTypeTextBox_TextChanged);
			// repositoryTypeLabel
			this.repositoryTypeLabel.AccessibleDescription = resources.GetString("repositoryTypeLabel.AccessibleDescription");
			this.repositoryTypeLabel.AccessibleName = resources.GetString("repositoryTypeLabel.AccessibleName");
			this.repositoryTypeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("repositoryTypeLabel.Anchor")));
			this.repositoryTypeLabel.AutoSize = ((bool)(resources.GetObject("repositoryTypeLabel.AutoSize")));
			this.repositoryTypeLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("repositoryTypeLabel.Dock")));
			this.repositoryTypeLabel.Enabled = ((bool)(resources.GetObject("repositoryTypeLabel.Enabled")));
			this.repositoryTypeLabel.Font = ((System.Drawing.Font)(resources.GetObject("repositoryTypeLabel.Font")));
			this.helpProvider1.SetHelpKeyword(this.repositoryTypeLabel, resources.GetString("repositoryTypeLabel.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.repositoryTypeLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("repositoryTypeLabel.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.repositoryTypeLabel, resources.GetString("repositoryTypeLabel.HelpString"));
			this.repositoryTypeLabel.Image = ((System.Drawing.Image)(resources.GetObject("repositoryTypeLabel.Image")));
			this.repositoryTypeLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("repositoryTypeLabel.ImageAlign")));
			this.repositoryTypeLabel.ImageIndex = ((int)(resources.GetObject("repositoryTypeLabel.ImageIndex")));
			this.repositoryTypeLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("repositoryTypeLabel.ImeMode")));
			this.repositoryTypeLabel.Location = ((System.Drawing.Point)(resources.GetObject("repositoryTypeLabel.Location")));
			this.repositoryTypeLabel.Name = "repositoryTypeLabel";
			this.repositoryTypeLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("repositoryTypeLabel.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.repositoryTypeLabel, ((bool)(resources.GetObject("repositoryTypeLabel.ShowHelp"))));
			this.repositoryTypeLabel.Size = ((System.Drawing.Size)(resources.GetObject("repositoryTypeLabel.Size")));
			this.repositoryTypeLabel.TabIndex = ((int)(resources.GetObject("repositoryTypeLabel.TabIndex")));
			this.repositoryTypeLabel.Text = resources.GetString("repositoryTypeLabel.Text");
			this.repositoryTypeLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("repositoryTypeLabel.TextAlign")));
			this.repositoryTypeLabel.Visible = ((bool)(resources.GetObject("repositoryTypeLabel.Visible")));
			// connectionStringOrComputerNameTextBox
			this.connectionStringOrComputerNameTextBox.AccessibleDescription = resources.GetString("connectionStringOrComputerNameTextBox.AccessibleDescription");
			this.connectionStringOrComputerNameTextBox.AccessibleName = resources.GetString("connectionStringOrComputerNameTextBox.AccessibleName");
			this.connectionStringOrComputerNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("connectionStringOrComputerNameTextBox.Anchor")));
			this.connectionStringOrComputerNameTextBox.AutoSize = ((bool)(resources.GetObject("connectionStringOrComputerNameTextBox.AutoSize")));
			this.connectionStringOrComputerNameTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("connectionStringOrComputerNameTextBox.BackgroundImage")));
			this.connectionStringOrComputerNameTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("connectionStringOrComputerNameTextBox.Dock")));
			this.connectionStringOrComputerNameTextBox.Enabled = ((bool)(resources.GetObject("connectionStringOrComputerNameTextBox.Enabled")));
			this.connectionStringOrComputerNameTextBox.Font = ((System.Drawing.Font)(resources.GetObject("connectionStringOrComputerNameTextBox.Font")));
			this.helpProvider1.SetHelpKeyword(this.connectionStringOrComputerNameTextBox, resources.GetString("connectionStringOrComputerNameTextBox.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.connectionStringOrComputerNameTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("connectionStringOrComputerNameTextBox.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.connectionStringOrComputerNameTextBox, resources.GetString("connectionStringOrComputerNameTextBox.HelpString"));
			this.connectionStringOrComputerNameTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("connectionStringOrComputerNameTextBox.ImeMode")));
			this.connectionStringOrComputerNameTextBox.Location = ((System.Drawing.Point)(resources.GetObject("connectionStringOrComputerNameTextBox.Location")));
			this.connectionStringOrComputerNameTextBox.MaxLength = ((int)(resources.GetObject("connectionStringOrComputerNameTextBox.MaxLength")));
			this.connectionStringOrComputerNameTextBox.Multiline = ((bool)(resources.GetObject("connectionStringOrComputerNameTextBox.Multiline")));
			this.connectionStringOrComputerNameTextBox.Name = "connectionStringOrComputerNameTextBox";
			this.connectionStringOrComputerNameTextBox.PasswordChar = ((char)(resources.GetObject("connectionStringOrComputerNameTextBox.PasswordChar")));
			this.connectionStringOrComputerNameTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("connectionStringOrComputerNameTextBox.RightToLeft")));
			this.connectionStringOrComputerNameTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("connectionStringOrComputerNameTextBox.ScrollBars")));
			this.helpProvider1.SetShowHelp(this.connectionStringOrComputerNameTextBox, ((bool)(resources.GetObject("connectionStringOrComputerNameTextBox.ShowHelp"))));
			this.connectionStringOrComputerNameTextBox.Size = ((System.Drawing.Size)(resources.GetObject("connectionStringOrComputerNameTextBox.Size")));
			this.connectionStringOrComputerNameTextBox.TabIndex = ((int)(resources.GetObject("connectionStringOrComputerNameTextBox.TabIndex")));
			this.connectionStringOrComputerNameTextBox.Text = resources.GetString("connectionStringOrComputerNameTextBox.Text");
			this.connectionStringOrComputerNameTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("connectionStringOrComputerNameTextBox.TextAlign")));
			this.connectionStringOrComputerNameTextBox.Visible = ((bool)(resources.GetObject("connectionStringOrComputerNameTextBox.Visible")));
			this.connectionStringOrComputerNameTextBox.WordWrap = ((bool)(resources.GetObject("connectionStringOrComputerNameTextBox.WordWrap")));
			// connectionStringOrComputerNameLabel
			this.connectionStringOrComputerNameLabel.AccessibleDescription = resources.GetString("connectionStringOrComputerNameLabel.AccessibleDescription");
			this.connectionStringOrComputerNameLabel.AccessibleName = resources.GetString("connectionStringOrComputerNameLabel.AccessibleName");
			this.connectionStringOrComputerNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("connectionStringOrComputerNameLabel.Anchor")));
			this.connectionStringOrComputerNameLabel.AutoSize = ((bool)(resources.GetObject("connectionStringOrComputerNameLabel.AutoSize")));
			this.connectionStringOrComputerNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("connectionStringOrComputerNameLabel.Dock")));
			this.connectionStringOrComputerNameLabel.Enabled = ((bool)(resources.GetObject("connectionStringOrComputerNameLabel.Enabled")));
			this.connectionStringOrComputerNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("connectionStringOrComputerNameLabel.Font")));
			this.helpProvider1.SetHelpKeyword(this.connectionStringOrComputerNameLabel, resources.GetString("connectionStringOrComputerNameLabel.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.connectionStringOrComputerNameLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("connectionStringOrComputerNameLabel.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.connectionStringOrComputerNameLabel, resources.GetString("connectionStringOrComputerNameLabel.HelpString"));
			this.connectionStringOrComputerNameLabel.Image = ((System.Drawing.Image)(resources.GetObject("connectionStringOrComputerNameLabel.Image")));
			this.connectionStringOrComputerNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("connectionStringOrComputerNameLabel.ImageAlign")));
			this.connectionStringOrComputerNameLabel.ImageIndex = ((int)(resources.GetObject("connectionStringOrComputerNameLabel.ImageIndex")));
			this.connectionStringOrComputerNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("connectionStringOrComputerNameLabel.ImeMode")));
			this.connectionStringOrComputerNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("connectionStringOrComputerNameLabel.Location")));
			this.connectionStringOrComputerNameLabel.Name = "connectionStringOrComputerNameLabel";
			this.connectionStringOrComputerNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("connectionStringOrComputerNameLabel.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.connectionStringOrComputerNameLabel, ((bool)(resources.GetObject("connectionStringOrComputerNameLabel.ShowHelp"))));
			this.connectionStringOrComputerNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("connectionStringOrComputerNameLabel.Size")));
			this.connectionStringOrComputerNameLabel.TabIndex = ((int)(resources.GetObject("connectionStringOrComputerNameLabel.TabIndex")));
			this.connectionStringOrComputerNameLabel.Text = resources.GetString("connectionStringOrComputerNameLabel.Text");
			this.connectionStringOrComputerNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("connectionStringOrComputerNameLabel.TextAlign")));
			this.connectionStringOrComputerNameLabel.Visible = ((bool)(resources.GetObject("connectionStringOrComputerNameLabel.Visible")));
			// repositoryNameTextBox
			this.repositoryNameTextBox.AccessibleDescription = resources.GetString("repositoryNameTextBox.AccessibleDescription");
			this.repositoryNameTextBox.AccessibleName = resources.GetString("repositoryNameTextBox.AccessibleName");
			this.repositoryNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("repositoryNameTextBox.Anchor")));
			this.repositoryNameTextBox.AutoSize = ((bool)(resources.GetObject("repositoryNameTextBox.AutoSize")));
			this.repositoryNameTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("repositoryNameTextBox.BackgroundImage")));
			this.repositoryNameTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("repositoryNameTextBox.Dock")));
			this.repositoryNameTextBox.Enabled = ((bool)(resources.GetObject("repositoryNameTextBox.Enabled")));
			this.repositoryNameTextBox.Font = ((System.Drawing.Font)(resources.GetObject("repositoryNameTextBox.Font")));
			this.helpProvider1.SetHelpKeyword(this.repositoryNameTextBox, resources.GetString("repositoryNameTextBox.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.repositoryNameTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("repositoryNameTextBox.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.repositoryNameTextBox, resources.GetString("repositoryNameTextBox.HelpString"));
			this.repositoryNameTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("repositoryNameTextBox.ImeMode")));
			this.repositoryNameTextBox.Location = ((System.Drawing.Point)(resources.GetObject("repositoryNameTextBox.Location")));
			this.repositoryNameTextBox.MaxLength = ((int)(resources.GetObject("repositoryNameTextBox.MaxLength")));
			this.repositoryNameTextBox.Multiline = ((bool)(resources.GetObject("repositoryNameTextBox.Multiline")));
			this.repositoryNameTextBox.Name = "repositoryNameTextBox";
			this.repositoryNameTextBox.PasswordChar = ((char)(resources.GetObject("repositoryNameTextBox.PasswordChar")));
			this.repositoryNameTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("repositoryNameTextBox.RightToLeft")));
			this.repositoryNameTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("repositoryNameTextBox.ScrollBars")));
			this.helpProvider1.SetShowHelp(this.repositoryNameTextBox, ((bool)(resources.GetObject("repositoryNameTextBox.ShowHelp"))));
			this.repositoryNameTextBox.Size = ((System.Drawing.Size)(resources.GetObject("repositoryNameTextBox.Size")));
			this.repositoryNameTextBox.TabIndex = ((int)(resources.GetObject("repositoryNameTextBox.TabIndex")));
			this.repositoryNameTextBox.Text = resources.GetString("repositoryNameTextBox.Text");
			this.repositoryNameTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("repositoryNameTextBox.TextAlign")));
			this.repositoryNameTextBox.Visible = ((bool)(resources.GetObject("repositoryNameTextBox.Visible")));
			this.repositoryNameTextBox.WordWrap = ((bool)(resources.GetObject("repositoryNameTextBox.WordWrap")));
			this.repositoryNameTextBox.TextChanged += new System.EventHandler(this.repositoryNameTextBox_TextChanged);
			// repositoryNameLabel
			this.repositoryNameLabel.AccessibleDescription = resources.GetString("repositoryNameLabel.AccessibleDescription");
			this.repositoryNameLabel.AccessibleName = resources.GetString("repositoryNameLabel.AccessibleName");
			this.repositoryNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("repositoryNameLabel.Anchor")));
			this.repositoryNameLabel.AutoSize = ((bool)(resources.GetObject("repositoryNameLabel.AutoSize")));
			this.repositoryNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("repositoryNameLabel.Dock")));
			this.repositoryNameLabel.Enabled = ((bool)(resources.GetObject("repositoryNameLabel.Enabled")));
			this.repositoryNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("repositoryNameLabel.Font")));
			this.helpProvider1.SetHelpKeyword(this.repositoryNameLabel, resources.GetString("repositoryNameLabel.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.repositoryNameLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("repositoryNameLabel.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.repositoryNameLabel, resources.GetString("repositoryNameLabel.HelpString"));
			this.repositoryNameLabel.Image = ((System.Drawing.Image)(resources.GetObject("repositoryNameLabel.Image")));
			this.repositoryNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("repositoryNameLabel.ImageAlign")));
			this.repositoryNameLabel.ImageIndex = ((int)(resources.GetObject("repositoryNameLabel.ImageIndex")));
			this.repositoryNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("repositoryNameLabel.ImeMode")));
			this.repositoryNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("repositoryNameLabel.Location")));
			this.repositoryNameLabel.Name = "repositoryNameLabel";
			this.repositoryNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("repositoryNameLabel.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.repositoryNameLabel, ((bool)(resources.GetObject("repositoryNameLabel.ShowHelp"))));
			this.repositoryNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("repositoryNameLabel.Size")));
			this.repositoryNameLabel.TabIndex = ((int)(resources.GetObject("repositoryNameLabel.TabIndex")));
			this.repositoryNameLabel.Text = resources.GetString("repositoryNameLabel.Text");
			this.repositoryNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("repositoryNameLabel.TextAlign")));
			this.repositoryNameLabel.Visible = ((bool)(resources.GetObject("repositoryNameLabel.Visible")));
			// OKSPButton
			this.OKSPButton.AccessibleDescription = resources.GetString("OKSPButton.AccessibleDescription");
			this.OKSPButton.AccessibleName = resources.GetString("OKSPButton.AccessibleName");
			this.OKSPButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("OKSPButton.Anchor")));
			this.OKSPButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("OKSPButton.BackgroundImage")));
			this.OKSPButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("OKSPButton.Dock")));
			this.OKSPButton.Enabled = ((bool)(resources.GetObject("OKSPButton.Enabled")));
			this.OKSPButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("OKSPButton.FlatStyle")));
			this.OKSPButton.Font = ((System.Drawing.Font)(resources.GetObject("OKSPButton.Font")));
			this.helpProvider1.SetHelpKeyword(this.OKSPButton, resources.GetString("OKSPButton.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.OKSPButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("OKSPButton.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.OKSPButton, resources.GetString("OKSPButton.HelpString"));
			this.OKSPButton.Image = ((System.Drawing.Image)(resources.GetObject("OKSPButton.Image")));
			this.OKSPButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("OKSPButton.ImageAlign")));
			this.OKSPButton.ImageIndex = ((int)(resources.GetObject("OKSPButton.ImageIndex")));
			this.OKSPButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("OKSPButton.ImeMode")));
			this.OKSPButton.Location = ((System.Drawing.Point)(resources.GetObject("OKSPButton.Location")));
			this.OKSPButton.Name = "OKSPButton";
			this.OKSPButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("OKSPButton.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.OKSPButton, ((bool)(resources.GetObject("OKSPButton.ShowHelp"))));
			this.OKSPButton.Size = ((System.Drawing.Size)(resources.GetObject("OKSPButton.Size")));
			this.OKSPButton.TabIndex = ((int)(resources.GetObject("OKSPButton.TabIndex")));
			this.OKSPButton.Text = resources.GetString("OKSPButton.Text");
			this.OKSPButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("OKSPButton.TextAlign")));
			this.OKSPButton.Visible = ((bool)(resources.GetObject("OKSPButton.Visible")));
			this.OKSPButton.Click += new System.EventHandler(this.OKSPButton_Click);
			// CancelSPButton
			this.CancelSPButton.AccessibleDescription = resources.GetString("CancelSPButton.AccessibleDescription");
			this.CancelSPButton.AccessibleName = resources.GetString("CancelSPButton.AccessibleName");
			this.CancelSPButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CancelSPButton.Anchor")));
			this.CancelSPButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CancelSPButton.BackgroundImage")));
			this.CancelSPButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelSPButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CancelSPButton.Dock")));
			this.CancelSPButton.Enabled = ((bool)(resources.GetObject("CancelSPButton.Enabled")));
			this.CancelSPButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CancelSPButton.FlatStyle")));
			this.CancelSPButton.Font = ((System.Drawing.Font)(resources.GetObject("CancelSPButton.Font")));
			this.helpProvider1.SetHelpKeyword(this.CancelSPButton, resources.GetString("CancelSPButton.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.CancelSPButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("CancelSPButton.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.CancelSPButton, resources.GetString("CancelSPButton.HelpString"));
			this.CancelSPButton.Image = ((System.Drawing.Image)(resources.GetObject("CancelSPButton.Image")));
			this.CancelSPButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CancelSPButton.ImageAlign")));
			this.CancelSPButton.ImageIndex = ((int)(resources.GetObject("CancelSPButton.ImageIndex")));
			this.CancelSPButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CancelSPButton.ImeMode")));
			this.CancelSPButton.Location = ((System.Drawing.Point)(resources.GetObject("CancelSPButton.Location")));
			this.CancelSPButton.Name = "CancelSPButton";
			this.CancelSPButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CancelSPButton.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.CancelSPButton, ((bool)(resources.GetObject("CancelSPButton.ShowHelp"))));
			this.CancelSPButton.Size = ((System.Drawing.Size)(resources.GetObject("CancelSPButton.Size")));
			this.CancelSPButton.TabIndex = ((int)(resources.GetObject("CancelSPButton.TabIndex")));
			this.CancelSPButton.Text = resources.GetString("CancelSPButton.Text");
			this.CancelSPButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CancelSPButton.TextAlign")));
			this.CancelSPButton.Visible = ((bool)(resources.GetObject("CancelSPButton.Visible")));
			this.CancelSPButton.Click += new System.EventHandler(this.CancelSPButton_Click);
			// testConnectionButton
			this.testConnectionButton.AccessibleDescription = resources.GetString("testConnectionButton.AccessibleDescription");
			this.testConnectionButton.AccessibleName = resources.GetString("testConnectionButton.AccessibleName");
			this.testConnectionButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("testConnectionButton.Anchor")));
			this.testConnectionButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("testConnectionButton.BackgroundImage")));
			this.testConnectionButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("testConnectionButton.Dock")));
			this.testConnectionButton.Enabled = ((bool)(resources.GetObject("testConnectionButton.Enabled")));
			this.testConnectionButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("testConnectionButton.FlatStyle")));
			this.testConnectionButton.Font = ((System.Drawing.Font)(resources.GetObject("testConnectionButton.Font")));
			this.helpProvider1.SetHelpKeyword(this.testConnectionButton, resources.GetString("testConnectionButton.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.testConnectionButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("testConnectionButton.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.testConnectionButton, resources.GetString("testConnectionButton.HelpString"));
			this.testConnectionButton.Image = ((System.Drawing.Image)(resources.GetObject("testConnectionButton.Image")));
			this.testConnectionButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("testConnectionButton.ImageAlign")));
			this.testConnectionButton.ImageIndex = ((int)(resources.GetObject("testConnectionButton.ImageIndex")));
			this.testConnectionButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("testConnectionButton.ImeMode")));
			this.testConnectionButton.Location = ((System.Drawing.Point)(resources.GetObject("testConnectionButton.Location")));
			this.testConnectionButton.Name = "testConnectionButton";
			this.testConnectionButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("testConnectionButton.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.testConnectionButton, ((bool)(resources.GetObject("testConnectionButton.ShowHelp"))));
			this.testConnectionButton.Size = ((System.Drawing.Size)(resources.GetObject("testConnectionButton.Size")));
			this.testConnectionButton.TabIndex = ((int)(resources.GetObject("testConnectionButton.TabIndex")));
			this.testConnectionButton.Text = resources.GetString("testConnectionButton.Text");
			this.testConnectionButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("testConnectionButton.TextAlign")));
			this.testConnectionButton.Visible = ((bool)(resources.GetObject("testConnectionButton.Visible")));
			this.testConnectionButton.Click += new System.EventHandler(this.testConnectionButton_Click);
			// helpProvider1
			this.helpProvider1.HelpNamespace = resources.GetString("helpProvider1.HelpNamespace");
			// DocumentumSettings
			this.AcceptButton = this.OKSPButton;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.CancelSPButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.testConnectionButton);
			this.Controls.Add(this.CancelSPButton);
			this.Controls.Add(this.OKSPButton);
			this.Controls.Add(this.SPServerGroupBox);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.helpProvider1.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this, resources.GetString("$this.HelpString"));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "DocumentumSettings";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
            this.Load += new System.EventHandler(this.DocumentumSettings_Load);
			this.SPServerGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Control Events

        /// <summary>
        /// The checks run in a fixed order, and the first failure shows a message, focuses the
        /// offending box and returns without saving anything.
        /// </summary>
        private void OKSPButton_Click(object sender, System.EventArgs e)
        {
            // parse parameters - remove spaces
            string proxyName = uniqueName.Trim();
            // The edited repository name can differ from proxyName; both are passed on, and the
            // repository name becomes dmsName in the stored record.
            string repositoryName = repositoryNameTextBox.Text.Trim();
            string connectionStringOrComputerName = connectionStringOrComputerNameTextBox.Text.Trim();
            string defaultDocBase = defaultDocBaseTextBox.Text.Trim();
            string serverPort = serverPortTextBox.Text.Trim();

            // validity checks

            if (dmsLocation.Equals(FFAdminToolCommon.DMSLocation.Remote))
            {
                // A remote connection needs a host name in the first box, while a local one needs
                // a URI in that same box.
                if (!FFAdminToolCommon.IsValidHostName(connectionStringOrComputerName))
                {
                    // invalid name
                    string captionText = Constants.invalidHostNameCaption;
                    string messageText = Constants.invalidHostNameMessage;
                    MessageBox.Show(messageText, captionText,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    connectionStringOrComputerNameTextBox.Focus();
                    return;
                }
            }
            else
            {
                if (!FFAdminToolCommon.IsValidUri(connectionStringOrComputerName))
                {
                    // invalid name
                    string captionText = Constants.invalidUriCaption;
                    string messageText = Constants.invalidUriMessage;
                    MessageBox.Show(messageText, captionText,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    connectionStringOrComputerNameTextBox.Focus();
                    return;
                }
            }

            // Checked on the trimmed text, so a name of only spaces becomes empty here even though
            // it enabled the OK button.
            if (!FFAdminToolCommon.IsValidRepositoryName(repositoryName))
            {
                // invalid name
                string captionText = Constants.invalidUniqueNameCaption;
                string messageText = Constants.invalidUniqueNameMessage;
                MessageBox.Show(messageText, captionText,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                repositoryNameTextBox.Focus();
                return;
            }

            // An empty port is rejected by the next check even if this one lets it through.
            if (!FFAdminToolCommon.IsValidProxyPort(serverPort))
            {
                // invalid port
                string captionText = Constants.serverPortNumberCaption;
                string messageText = Constants.serverPortNumberMessage;
                MessageBox.Show(messageText, captionText,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                serverPortTextBox.Focus();
                return;
            }

            // special case: empty port
            if (serverPort == "")
            {
                // invalid port
                string captionText = Constants.serverPortNumberCaption;
                string messageText = Constants.serverPortNumberMessage;
                MessageBox.Show(messageText, captionText,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                serverPortTextBox.Focus();
                return;
            }

            // check that port is not too large
            if (FFAdminToolCommon.IsNumberAsStringOverflow(serverPort) ||
                FFAdminToolCommon.IsProxyPortTooLarge(serverPort))
            {
                // invalid port
                string captionText = Constants.serverPortNumberCaption;
                // Reached when the digits overflow a number or exceed the port limit; because ||
                // short-circuits, IsProxyPortTooLarge only sees text that did not overflow.
                string messageText = Constants.serverPortNumberTooLargeMessage;
                MessageBox.Show(messageText, captionText,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                serverPortTextBox.Focus();
                return;
            }

            // obtain connection information
            FFAdminToolCommon.ConnectorConfigurationInformation connectionInformation = new FFAdminToolCommon.ConnectorConfigurationInformation();
            // Supplies type, location, status and the write flags; the lines below then overwrite
            // name, doc base, port and host with the trimmed edits, replacing the proxyName-based
            // dmsName.
            connectionInformation = ObtainConnectionInformation(proxyName);

            // change name, port, etc.
            connectionInformation.dmsName = repositoryName;
            connectionInformation.docBase = defaultDocBase;
            connectionInformation.port = serverPort;
            connectionInformation.computerNameOrIPAddress = connectionStringOrComputerName;
            connectionInformation.isNetworkInformationSet = false;

            // save settings in the configuration of the RepositoryConnectionsPage
            bool success = connectionsPage.ffatCommon.StoreSettingsOnOk(connectionsPage, 
                proxyName, repositoryName, connectionInformation);
            // On failure the dialog stays open with the entered values, so the user can correct
            // them and press OK again.
            if (!success)
            {
                // no need to continue
                return;
            }            

            // close settings dialog and indicate success
            Dispose(true);
        }

        /// <summary>
        /// The button also has DialogResult.Cancel and is the form's CancelButton, so Escape
        /// reaches this handler too; nothing is stored.
        /// </summary>
        private void CancelSPButton_Click(
            object sender, System.EventArgs e)
        {
            Dispose(true);
        }

        /// <summary>
        /// Validates and stores the settings exactly as OK does before testing, so a test also
        /// saves the edits, but the settings form stays open afterwards.
        /// </summary>
        private void testConnectionButton_Click(object sender, System.EventArgs e)
        {
            // parse parameters - remove spaces
            string name = "";

            string proxyName = uniqueName.Trim();
            string repositoryName = repositoryNameTextBox.Text.Trim();
            string connectionStringOrComputerName = connectionStringOrComputerNameTextBox.Text.Trim();
            string defaultDocBase = defaultDocBaseTextBox.Text.Trim();
            string serverPort = serverPortTextBox.Text.Trim();

            // validity checks

            if (dmsLocation.Equals(FFAdminToolCommon.DMSLocation.Remote))
            {
                if (!FFAdminToolCommon.IsValidHostName(connectionStringOrComputerName))
                {
                    // invalid name
                    string captionText = Constants.invalidHostNameCaption;
                    string messageText = Constants.invalidHostNameMessage;
                    MessageBox.Show(messageText, captionText,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    connectionStringOrComputerNameTextBox.Focus();
                    return;
                }
            }
            else
            {
                if (!FFAdminToolCommon.IsValidUri(connectionStringOrComputerName))
                {
                    // invalid name
                    string captionText = Constants.invalidUriCaption;
                    string messageText = Constants.invalidUriMessage;
                    MessageBox.Show(messageText, captionText,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    connectionStringOrComputerNameTextBox.Focus();
                    return;
                }
            }

            if (!FFAdminToolCommon.IsValidRepositoryName(repositoryName))
            {
                // invalid name
                string captionText = Constants.invalidUniqueNameCaption;
                string messageText = Constants.invalidUniqueNameMessage;
                MessageBox.Show(messageText, captionText,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                repositoryNameTextBox.Focus();
                return;
            }

            if (!FFAdminToolCommon.IsValidProxyPort(serverPort))
            {
                // invalid port
                string captionText = Constants.serverPortNumberCaption;
                string messageText = Constants.serverPortNumberMessage;
                MessageBox.Show(messageText, captionText,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                serverPortTextBox.Focus();
                return;
            }

            // special case: empty port
            if (serverPort == "")
            {
                // invalid port
                string captionText = Constants.serverPortNumberCaption;
                string messageText = Constants.serverPortNumberMessage;
                MessageBox.Show(messageText, captionText,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                serverPortTextBox.Focus();
                return;
            }

            // check that port is not too large
            if (FFAdminToolCommon.IsNumberAsStringOverflow(serverPort) ||
                FFAdminToolCommon.IsProxyPortTooLarge(serverPort))
            {
                // invalid port
                string captionText = Constants.serverPortNumberCaption;
                string messageText = Constants.serverPortNumberTooLargeMessage;
                MessageBox.Show(messageText, captionText,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                serverPortTextBox.Focus();
                return;
            }

            // obtain connection information
            FFAdminToolCommon.ConnectorConfigurationInformation connectionInformation = new FFAdminToolCommon.ConnectorConfigurationInformation();
            connectionInformation = ObtainConnectionInformation(proxyName);

            // change name, port, etc.
            connectionInformation.dmsName = repositoryName;
            connectionInformation.docBase = defaultDocBase;
            connectionInformation.port = serverPort;
            connectionInformation.computerNameOrIPAddress = connectionStringOrComputerName;
            connectionInformation.isNetworkInformationSet = false;

            // save settings in the configuration of the RepositoryConnectionsPage
            bool success = connectionsPage.ffatCommon.StoreSettingsOnOk(connectionsPage,
                proxyName, repositoryName, connectionInformation);
            if (!success)
            {
                // no need to continue
                return;
            }

            // construct the URI of the local RMSClient connection point
            string rmsClientUri;
            // The URI targets a client endpoint on this machine built from Constants.localhost,
            // not the host or URI typed into the dialog.
            rmsClientUri = FFAdminToolCommon.ConstructRMSClientConnectionUri(Constants.localhost);

            // instantiate TestConnection form
            TestConnection testForm = new TestConnection();
            // Passes an empty name, the local client URI and the edited repository name;
            // ShowDialog blocks until the test window closes.
            testForm = new TestConnection(name, rmsClientUri, repositoryName);
            testForm.ShowDialog();
        }
        
        /// <summary>
        /// Prefixes the resource-supplied help file name with the executable's folder so the help
        /// provider finds it next to the program.
        /// </summary>
        private void DocumentumSettings_Load(object sender, System.EventArgs e)
        {
            helpProvider1.HelpNamespace =
                System.Windows.Forms.Application.StartupPath + @"\" + this.helpProvider1.HelpNamespace;
        }

        #endregion

        #region ObtainConnectionInformation function
        
        /// <summary>
        /// Location and status are resolved by ffatCommon from the given name rather than taken
        /// from the dmsLocation field; the host, doc base and port come from the text boxes as
        /// trimmed text.
        /// </summary>
        public FFAdminToolCommon.ConnectorConfigurationInformation ObtainConnectionInformation(string uniqueRepositoryName)
        {
            FFAdminToolCommon.ConnectorConfigurationInformation connectionInfo =
                new FFAdminToolCommon.ConnectorConfigurationInformation();
            // set DMS name
            connectionInfo.dmsName = uniqueRepositoryName;

            // set computer name or IP address
            connectionInfo.computerNameOrIPAddress = connectionStringOrComputerNameTextBox.Text.Trim();

            // set DMS type
            connectionInfo.dmsType = FFAdminToolCommon.DMSType.Documentum;

            // set DMS location
            connectionInfo.dmsLocation = connectionsPage.ffatCommon.ResolveDMSLocation(
                uniqueRepositoryName);

            // current DMS status
            connectionInfo.status = connectionsPage.ffatCommon.ResolveDMSStatus(
                uniqueRepositoryName);

            
            connectionInfo.docBase = defaultDocBaseTextBox.Text.Trim();

            connectionInfo.port = serverPortTextBox.Text.Trim();

            // which connection points should be written to the configuration file
            connectionInfo.writeClientConfiguration = true;
            // Both branches set writeServerConfiguration to true, so together with the client flag
            // the record asks for both configurations whatever the location.
            if (connectionInfo.dmsLocation.ToString().Equals(FFAdminToolCommon.DMSLocation.Local.ToString()))
            {
                connectionInfo.writeServerConfiguration = true;
            }
            else
            {
                connectionInfo.writeServerConfiguration = true;
            }

            return connectionInfo;
        }

        #endregion
        
        #region private void repositoryNameTextBox_TextChanged(object sender, System.EventArgs e)

        /// <summary>
        /// Keeps OK enabled only while the box is non-empty; whitespace still enables it and is
        /// caught later by the trimmed name check.
        /// </summary>
        private void repositoryNameTextBox_TextChanged(object sender, System.EventArgs e)
        {
            if (repositoryNameTextBox.Text.Length == 0)
            {
                OKSPButton.Enabled = false;
                return;
            }

            OKSPButton.Enabled = true;
        }

        #endregion

        #region private void repositoryTypeTextBox_TextChanged(object sender, System.EventArgs e)

        /// <summary>
        /// Wired to TextChanged in InitializeComponent and does nothing; removing it requires
        /// removing that subscription too.
        /// </summary>
        private void repositoryTypeTextBox_TextChanged(object sender, System.EventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// This and the next two empty handlers are subscribed to label clicks in
        /// InitializeComponent, so deleting one without its += line stops the build.
        /// </summary>
        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void defaultDocBaseLabel_Click(object sender, EventArgs e)
        {

        }

        private void label1_Click_1(object sender, EventArgs e)
        {

        }
    }
}
