/*
 * Shows and saves the remote connection settings for one DocuShare repository, taken from the
 * shared configuration object reached through connectionsPage.ffatCommon.rmsReadWrite. The
 * constructor loads that configuration and, for a remote location, copies the server name, proxy
 * address, proxy port and I/O timeout into text boxes, looking each one up by the unique name plus
 * a fixed suffix. The OK and test-connection handlers check the trimmed inputs in a fixed order:
 * URI, repository name, timeout format, timeout size, proxy address, proxy port format, proxy port
 * size. At the first failure they show a warning, move focus to the bad box and stop. Input that
 * passes is packed into a ConnectorConfigurationInformation that holds a
 * NetworkConfigurationInformation, then written with StoreSettingsOnOk. OK closes the form only if
 * that store succeeds, and the test button stores first and then opens a TestConnection dialog.
 */
using System;
using System.Windows.Forms;
using System.ServiceProcess;

namespace Obrefen.CalveLor.FFAdminTool
{
    /// <summary>
    /// Dialog for editing the connection and network settings of a DocuShare repository.
    /// </summary>
    public class DocuShareSettings : System.Windows.Forms.Form
    {
        private const int SSLCOUNT = 20;

        private System.Windows.Forms.GroupBox NetworkGroupBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label ProxyPortLabel;
        private System.Windows.Forms.Label TimeOutLabel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        // Variables global to the dialog.
        private string uniqueName;

        private System.Windows.Forms.Button testConnectionButton;
        private System.Windows.Forms.HelpProvider helpProvider1;
        /// <summary>
        /// Gives access to ffatCommon, which supplies the stored values, the status lookup and
        /// StoreSettingsOnOk. Only the second constructor sets it, and every handler and
        /// SetDialogForRemote reads it, so it must not be null by the time they run.
        /// </summary>
        private RepositoryConnectionsPage connectionsPage;

        private System.Windows.Forms.GroupBox repositoryConnectionGroupBox;
        private System.Windows.Forms.TextBox repositoryNameTextBox;
        private System.Windows.Forms.Label repositoryNameLabel;
        private System.Windows.Forms.Label repositoryTypeLabel;
        private System.Windows.Forms.TextBox repositoryTypeTextBox;
        private System.Windows.Forms.Label locationLabel;
        private System.Windows.Forms.Label colonLabel;
        private System.Windows.Forms.Label connectionStringLabel;
        private System.Windows.Forms.TextBox connectionStringTextBox;
        private System.Windows.Forms.TextBox timeoutTextBox;
        private System.Windows.Forms.TextBox proxyAddressTextBox;
        private System.Windows.Forms.TextBox proxyPortTextBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        /// <summary>
        /// Chosen by the caller, this decides in the constructor whether the local or the remote
        /// layout is applied.
        /// </summary>
        private FFAdminToolCommon.DMSLocation dmsLocation;

        public DocuShareSettings(FFAT ffatobject, string uniqueName, Obrefen.CalveLor.Rms.Configuration.IRMSConfigurationReadWrite rmsReadWrite)
        {}

        /// <summary>
        /// Constructor for the DocuShare settings dialog.
        /// </summary>
        public DocuShareSettings(RepositoryConnectionsPage connectionsPage, String uniqueName, FFAdminToolCommon.DMSLocation dmsLoc, string dmsStatus)
        {
            // Must run first, because the lines below write to repositoryNameTextBox and
            // testConnectionButton, which stay null until InitializeComponent creates them.
            InitializeComponent();

            this.connectionsPage = connectionsPage;
            this.dmsLocation = dmsLoc;

            this.uniqueName = uniqueName;
            // Setting the text can raise repositoryNameTextBox_TextChanged, which sets
            // okButton.Enabled from whether the name is empty.
            this.repositoryNameTextBox.Text = this.uniqueName;

            // Called before SetDialogForRemote, which reads values through the rmsReadWrite
            // indexer, so the boxes show what the configuration holds when the dialog opens.
            connectionsPage.ffatCommon.rmsReadWrite.LoadConfiguration();
                        
            // Compares the status as text with the enum member's name. For example, "NotActive"
            // disables the test button, while any other string, null included, enables it.
            if (dmsStatus == FFAdminToolCommon.DMSStatus.NotActive.ToString())
            {
                testConnectionButton.Enabled = false;
            }
            else
            {
               testConnectionButton.Enabled = true;
            }

            // Both sides are turned into their enum names. Only Local picks the local layout;
            // every other location takes the remote path.
            if (dmsLocation.ToString() == FFAdminToolCommon.DMSLocation.Local.ToString())
            {
                this.SetDialogForLocal();
            }
            else
            {
                this.SetDialogForRemote();
            }

            // Set after InitializeComponent, so it replaces the start position loaded from the
            // resources there.
            StartPosition = FormStartPosition.CenterParent;
        }
        /// <summary>
        /// The body is empty. For a Local location the text boxes and locationLabel keep the text
        /// loaded from the resource file.
        /// </summary>
        private void SetDialogForLocal()
        {
        }

        /// <summary>
        /// Set the connection and network information for a remote DocuShare repository.
        /// </summary>
        private void SetDialogForRemote()
        {
            // Each key is the unique name with a suffix added. For a unique name of "Repo1" this
            // reads "Repo1.ServerName", and the lines below read
            // "Repo1.NetworkSettings.ProxyAddress", "Repo1.NetworkSettings.ProxyPort" and
            // "Repo1.NetworkSettings.IOTimeout".
            this.connectionStringTextBox.Text = connectionsPage.ffatCommon.rmsReadWrite[this.uniqueName + ".ServerName"];
            this.proxyAddressTextBox.Text = connectionsPage.ffatCommon.rmsReadWrite[this.uniqueName + ".NetworkSettings.ProxyAddress"];
            this.proxyPortTextBox.Text = connectionsPage.ffatCommon.rmsReadWrite[this.uniqueName + ".NetworkSettings.ProxyPort"];
            this.timeoutTextBox.Text = connectionsPage.ffatCommon.rmsReadWrite[this.uniqueName + ".NetworkSettings.IOTimeout"];

            // Set label contents.
            this.locationLabel.Text = Constants.remoteLocationLabel;
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer-owned components are disposed only on an explicit Dispose, not from a
            // finalizer. The base call always runs, so the form's own handle is released either
            // way.
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DocuShareSettings));
            this.repositoryConnectionGroupBox = new System.Windows.Forms.GroupBox();
            this.connectionStringTextBox = new System.Windows.Forms.TextBox();
            this.connectionStringLabel = new System.Windows.Forms.Label();
            this.locationLabel = new System.Windows.Forms.Label();
            this.repositoryTypeTextBox = new System.Windows.Forms.TextBox();
            this.repositoryTypeLabel = new System.Windows.Forms.Label();
            this.repositoryNameTextBox = new System.Windows.Forms.TextBox();
            this.repositoryNameLabel = new System.Windows.Forms.Label();
            this.NetworkGroupBox = new System.Windows.Forms.GroupBox();
            this.timeoutTextBox = new System.Windows.Forms.TextBox();
            this.TimeOutLabel = new System.Windows.Forms.Label();
            this.proxyPortTextBox = new System.Windows.Forms.TextBox();
            this.ProxyPortLabel = new System.Windows.Forms.Label();
            this.proxyAddressTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.colonLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.testConnectionButton = new System.Windows.Forms.Button();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.repositoryConnectionGroupBox.SuspendLayout();
            this.NetworkGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // repositoryConnectionGroupBox
            // 
            this.repositoryConnectionGroupBox.AccessibleDescription = resources.GetString("repositoryConnectionGroupBox.AccessibleDescription");
            this.repositoryConnectionGroupBox.AccessibleName = resources.GetString("repositoryConnectionGroupBox.AccessibleName");
            this.repositoryConnectionGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("repositoryConnectionGroupBox.Anchor")));
            this.repositoryConnectionGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("repositoryConnectionGroupBox.BackgroundImage")));
            this.repositoryConnectionGroupBox.Controls.Add(this.connectionStringTextBox);
            this.repositoryConnectionGroupBox.Controls.Add(this.connectionStringLabel);
            this.repositoryConnectionGroupBox.Controls.Add(this.locationLabel);
            this.repositoryConnectionGroupBox.Controls.Add(this.repositoryTypeTextBox);
            this.repositoryConnectionGroupBox.Controls.Add(this.repositoryTypeLabel);
            this.repositoryConnectionGroupBox.Controls.Add(this.repositoryNameTextBox);
            this.repositoryConnectionGroupBox.Controls.Add(this.repositoryNameLabel);
            this.repositoryConnectionGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("repositoryConnectionGroupBox.Dock")));
            this.repositoryConnectionGroupBox.Enabled = ((bool)(resources.GetObject("repositoryConnectionGroupBox.Enabled")));
            this.repositoryConnectionGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("repositoryConnectionGroupBox.Font")));
            this.helpProvider1.SetHelpKeyword(this.repositoryConnectionGroupBox, resources.GetString("repositoryConnectionGroupBox.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.repositoryConnectionGroupBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("repositoryConnectionGroupBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.repositoryConnectionGroupBox, resources.GetString("repositoryConnectionGroupBox.HelpString"));
            this.repositoryConnectionGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("repositoryConnectionGroupBox.ImeMode")));
            this.repositoryConnectionGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("repositoryConnectionGroupBox.Location")));
            this.repositoryConnectionGroupBox.Name = "repositoryConnectionGroupBox";
            this.repositoryConnectionGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("repositoryConnectionGroupBox.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.repositoryConnectionGroupBox, ((bool)(resources.GetObject("repositoryConnectionGroupBox.ShowHelp"))));
            this.repositoryConnectionGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("repositoryConnectionGroupBox.Size")));
            this.repositoryConnectionGroupBox.TabIndex = ((int)(resources.GetObject("repositoryConnectionGroupBox.TabIndex")));
            this.repositoryConnectionGroupBox.TabStop = false;
            this.repositoryConnectionGroupBox.Text = resources.GetString("repositoryConnectionGroupBox.Text");
            this.repositoryConnectionGroupBox.Visible = ((bool)(resources.GetObject("repositoryConnectionGroupBox.Visible")));
            this.repositoryConnectionGroupBox.Enter += new System.EventHandler(this.repositoryConnectionGroupBox_Enter);
            // 
            // connectionStringTextBox
            // 
            this.connectionStringTextBox.AccessibleDescription = resources.GetString("connectionStringTextBox.AccessibleDescription");
            this.connectionStringTextBox.AccessibleName = resources.GetString("connectionStringTextBox.AccessibleName");
            this.connectionStringTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("connectionStringTextBox.Anchor")));
            this.connectionStringTextBox.AutoSize = ((bool)(resources.GetObject("connectionStringTextBox.AutoSize")));
            this.connectionStringTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("connectionStringTextBox.BackgroundImage")));
            this.connectionStringTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("connectionStringTextBox.Dock")));
            this.connectionStringTextBox.Enabled = ((bool)(resources.GetObject("connectionStringTextBox.Enabled")));
            this.connectionStringTextBox.Font = ((System.Drawing.Font)(resources.GetObject("connectionStringTextBox.Font")));
            this.helpProvider1.SetHelpKeyword(this.connectionStringTextBox, resources.GetString("connectionStringTextBox.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.connectionStringTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("connectionStringTextBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.connectionStringTextBox, resources.GetString("connectionStringTextBox.HelpString"));
            this.connectionStringTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("connectionStringTextBox.ImeMode")));
            this.connectionStringTextBox.Location = ((System.Drawing.Point)(resources.GetObject("connectionStringTextBox.Location")));
            this.connectionStringTextBox.MaxLength = ((int)(resources.GetObject("connectionStringTextBox.MaxLength")));
            this.connectionStringTextBox.Multiline = ((bool)(resources.GetObject("connectionStringTextBox.Multiline")));
            this.connectionStringTextBox.Name = "connectionStringTextBox";
            this.connectionStringTextBox.PasswordChar = ((char)(resources.GetObject("connectionStringTextBox.PasswordChar")));
            this.connectionStringTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("connectionStringTextBox.RightToLeft")));
            this.connectionStringTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("connectionStringTextBox.ScrollBars")));
            this.helpProvider1.SetShowHelp(this.connectionStringTextBox, ((bool)(resources.GetObject("connectionStringTextBox.ShowHelp"))));
            this.connectionStringTextBox.Size = ((System.Drawing.Size)(resources.GetObject("connectionStringTextBox.Size")));
            this.connectionStringTextBox.TabIndex = ((int)(resources.GetObject("connectionStringTextBox.TabIndex")));
            this.connectionStringTextBox.Text = resources.GetString("connectionStringTextBox.Text");
            this.connectionStringTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("connectionStringTextBox.TextAlign")));
            this.connectionStringTextBox.Visible = ((bool)(resources.GetObject("connectionStringTextBox.Visible")));
            this.connectionStringTextBox.WordWrap = ((bool)(resources.GetObject("connectionStringTextBox.WordWrap")));
            // 
            // connectionStringLabel
            // 
            this.connectionStringLabel.AccessibleDescription = resources.GetString("connectionStringLabel.AccessibleDescription");
            this.connectionStringLabel.AccessibleName = resources.GetString("connectionStringLabel.AccessibleName");
            this.connectionStringLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("connectionStringLabel.Anchor")));
            this.connectionStringLabel.AutoSize = ((bool)(resources.GetObject("connectionStringLabel.AutoSize")));
            this.connectionStringLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("connectionStringLabel.Dock")));
            this.connectionStringLabel.Enabled = ((bool)(resources.GetObject("connectionStringLabel.Enabled")));
            this.connectionStringLabel.Font = ((System.Drawing.Font)(resources.GetObject("connectionStringLabel.Font")));
            this.helpProvider1.SetHelpKeyword(this.connectionStringLabel, resources.GetString("connectionStringLabel.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.connectionStringLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("connectionStringLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.connectionStringLabel, resources.GetString("connectionStringLabel.HelpString"));
            this.connectionStringLabel.Image = ((System.Drawing.Image)(resources.GetObject("connectionStringLabel.Image")));
            this.connectionStringLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("connectionStringLabel.ImageAlign")));
            this.connectionStringLabel.ImageIndex = ((int)(resources.GetObject("connectionStringLabel.ImageIndex")));
            this.connectionStringLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("connectionStringLabel.ImeMode")));
            this.connectionStringLabel.Location = ((System.Drawing.Point)(resources.GetObject("connectionStringLabel.Location")));
            this.connectionStringLabel.Name = "connectionStringLabel";
            this.connectionStringLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("connectionStringLabel.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.connectionStringLabel, ((bool)(resources.GetObject("connectionStringLabel.ShowHelp"))));
            this.connectionStringLabel.Size = ((System.Drawing.Size)(resources.GetObject("connectionStringLabel.Size")));
            this.connectionStringLabel.TabIndex = ((int)(resources.GetObject("connectionStringLabel.TabIndex")));
            this.connectionStringLabel.Text = resources.GetString("connectionStringLabel.Text");
            this.connectionStringLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("connectionStringLabel.TextAlign")));
            this.connectionStringLabel.Visible = ((bool)(resources.GetObject("connectionStringLabel.Visible")));
            // 
            // locationLabel
            // 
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
            // 
            // repositoryTypeTextBox
            // 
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
            // 
            // repositoryTypeLabel
            // 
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
            // 
            // repositoryNameTextBox
            // 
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
            // 
            // repositoryNameLabel
            // 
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
            // 
            // NetworkGroupBox
            // 
            this.NetworkGroupBox.AccessibleDescription = resources.GetString("NetworkGroupBox.AccessibleDescription");
            this.NetworkGroupBox.AccessibleName = resources.GetString("NetworkGroupBox.AccessibleName");
            this.NetworkGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("NetworkGroupBox.Anchor")));
            this.NetworkGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("NetworkGroupBox.BackgroundImage")));
            this.NetworkGroupBox.Controls.Add(this.timeoutTextBox);
            this.NetworkGroupBox.Controls.Add(this.TimeOutLabel);
            this.NetworkGroupBox.Controls.Add(this.proxyPortTextBox);
            this.NetworkGroupBox.Controls.Add(this.ProxyPortLabel);
            this.NetworkGroupBox.Controls.Add(this.proxyAddressTextBox);
            this.NetworkGroupBox.Controls.Add(this.label1);
            this.NetworkGroupBox.Controls.Add(this.colonLabel);
            this.NetworkGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("NetworkGroupBox.Dock")));
            this.NetworkGroupBox.Enabled = ((bool)(resources.GetObject("NetworkGroupBox.Enabled")));
            this.NetworkGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("NetworkGroupBox.Font")));
            this.helpProvider1.SetHelpKeyword(this.NetworkGroupBox, resources.GetString("NetworkGroupBox.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.NetworkGroupBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("NetworkGroupBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.NetworkGroupBox, resources.GetString("NetworkGroupBox.HelpString"));
            this.NetworkGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("NetworkGroupBox.ImeMode")));
            this.NetworkGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("NetworkGroupBox.Location")));
            this.NetworkGroupBox.Name = "NetworkGroupBox";
            this.NetworkGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("NetworkGroupBox.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.NetworkGroupBox, ((bool)(resources.GetObject("NetworkGroupBox.ShowHelp"))));
            this.NetworkGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("NetworkGroupBox.Size")));
            this.NetworkGroupBox.TabIndex = ((int)(resources.GetObject("NetworkGroupBox.TabIndex")));
            this.NetworkGroupBox.TabStop = false;
            this.NetworkGroupBox.Text = resources.GetString("NetworkGroupBox.Text");
            this.NetworkGroupBox.Visible = ((bool)(resources.GetObject("NetworkGroupBox.Visible")));
            // 
            // timeoutTextBox
            // 
            this.timeoutTextBox.AccessibleDescription = resources.GetString("timeoutTextBox.AccessibleDescription");
            this.timeoutTextBox.AccessibleName = resources.GetString("timeoutTextBox.AccessibleName");
            this.timeoutTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("timeoutTextBox.Anchor")));
            this.timeoutTextBox.AutoSize = ((bool)(resources.GetObject("timeoutTextBox.AutoSize")));
            this.timeoutTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("timeoutTextBox.BackgroundImage")));
            this.timeoutTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("timeoutTextBox.Dock")));
            this.timeoutTextBox.Enabled = ((bool)(resources.GetObject("timeoutTextBox.Enabled")));
            this.timeoutTextBox.Font = ((System.Drawing.Font)(resources.GetObject("timeoutTextBox.Font")));
            this.helpProvider1.SetHelpKeyword(this.timeoutTextBox, resources.GetString("timeoutTextBox.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.timeoutTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("timeoutTextBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.timeoutTextBox, resources.GetString("timeoutTextBox.HelpString"));
            this.timeoutTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("timeoutTextBox.ImeMode")));
            this.timeoutTextBox.Location = ((System.Drawing.Point)(resources.GetObject("timeoutTextBox.Location")));
            this.timeoutTextBox.MaxLength = ((int)(resources.GetObject("timeoutTextBox.MaxLength")));
            this.timeoutTextBox.Multiline = ((bool)(resources.GetObject("timeoutTextBox.Multiline")));
            this.timeoutTextBox.Name = "timeoutTextBox";
            this.timeoutTextBox.PasswordChar = ((char)(resources.GetObject("timeoutTextBox.PasswordChar")));
            this.timeoutTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("timeoutTextBox.RightToLeft")));
            this.timeoutTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("timeoutTextBox.ScrollBars")));
            this.helpProvider1.SetShowHelp(this.timeoutTextBox, ((bool)(resources.GetObject("timeoutTextBox.ShowHelp"))));
            this.timeoutTextBox.Size = ((System.Drawing.Size)(resources.GetObject("timeoutTextBox.Size")));
            this.timeoutTextBox.TabIndex = ((int)(resources.GetObject("timeoutTextBox.TabIndex")));
            this.timeoutTextBox.Text = resources.GetString("timeoutTextBox.Text");
            this.timeoutTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("timeoutTextBox.TextAlign")));
            this.timeoutTextBox.Visible = ((bool)(resources.GetObject("timeoutTextBox.Visible")));
            this.timeoutTextBox.WordWrap = ((bool)(resources.GetObject("timeoutTextBox.WordWrap")));
            // 
            // TimeOutLabel
            // 
            this.TimeOutLabel.AccessibleDescription = resources.GetString("TimeOutLabel.AccessibleDescription");
            this.TimeOutLabel.AccessibleName = resources.GetString("TimeOutLabel.AccessibleName");
            this.TimeOutLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TimeOutLabel.Anchor")));
            this.TimeOutLabel.AutoSize = ((bool)(resources.GetObject("TimeOutLabel.AutoSize")));
            this.TimeOutLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TimeOutLabel.Dock")));
            this.TimeOutLabel.Enabled = ((bool)(resources.GetObject("TimeOutLabel.Enabled")));
            this.TimeOutLabel.Font = ((System.Drawing.Font)(resources.GetObject("TimeOutLabel.Font")));
            this.helpProvider1.SetHelpKeyword(this.TimeOutLabel, resources.GetString("TimeOutLabel.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.TimeOutLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("TimeOutLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.TimeOutLabel, resources.GetString("TimeOutLabel.HelpString"));
            this.TimeOutLabel.Image = ((System.Drawing.Image)(resources.GetObject("TimeOutLabel.Image")));
            this.TimeOutLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("TimeOutLabel.ImageAlign")));
            this.TimeOutLabel.ImageIndex = ((int)(resources.GetObject("TimeOutLabel.ImageIndex")));
            this.TimeOutLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TimeOutLabel.ImeMode")));
            this.TimeOutLabel.Location = ((System.Drawing.Point)(resources.GetObject("TimeOutLabel.Location")));
            this.TimeOutLabel.Name = "TimeOutLabel";
            this.TimeOutLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TimeOutLabel.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.TimeOutLabel, ((bool)(resources.GetObject("TimeOutLabel.ShowHelp"))));
            this.TimeOutLabel.Size = ((System.Drawing.Size)(resources.GetObject("TimeOutLabel.Size")));
            this.TimeOutLabel.TabIndex = ((int)(resources.GetObject("TimeOutLabel.TabIndex")));
            this.TimeOutLabel.Text = resources.GetString("TimeOutLabel.Text");
            this.TimeOutLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("TimeOutLabel.TextAlign")));
            this.TimeOutLabel.Visible = ((bool)(resources.GetObject("TimeOutLabel.Visible")));
            // 
            // proxyPortTextBox
            // 
            this.proxyPortTextBox.AccessibleDescription = resources.GetString("proxyPortTextBox.AccessibleDescription");
            this.proxyPortTextBox.AccessibleName = resources.GetString("proxyPortTextBox.AccessibleName");
            this.proxyPortTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("proxyPortTextBox.Anchor")));
            this.proxyPortTextBox.AutoSize = ((bool)(resources.GetObject("proxyPortTextBox.AutoSize")));
            this.proxyPortTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("proxyPortTextBox.BackgroundImage")));
            this.proxyPortTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("proxyPortTextBox.Dock")));
            this.proxyPortTextBox.Enabled = ((bool)(resources.GetObject("proxyPortTextBox.Enabled")));
            this.proxyPortTextBox.Font = ((System.Drawing.Font)(resources.GetObject("proxyPortTextBox.Font")));
            this.helpProvider1.SetHelpKeyword(this.proxyPortTextBox, resources.GetString("proxyPortTextBox.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.proxyPortTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("proxyPortTextBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.proxyPortTextBox, resources.GetString("proxyPortTextBox.HelpString"));
            this.proxyPortTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("proxyPortTextBox.ImeMode")));
            this.proxyPortTextBox.Location = ((System.Drawing.Point)(resources.GetObject("proxyPortTextBox.Location")));
            this.proxyPortTextBox.MaxLength = ((int)(resources.GetObject("proxyPortTextBox.MaxLength")));
            this.proxyPortTextBox.Multiline = ((bool)(resources.GetObject("proxyPortTextBox.Multiline")));
            this.proxyPortTextBox.Name = "proxyPortTextBox";
            this.proxyPortTextBox.PasswordChar = ((char)(resources.GetObject("proxyPortTextBox.PasswordChar")));
            this.proxyPortTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("proxyPortTextBox.RightToLeft")));
            this.proxyPortTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("proxyPortTextBox.ScrollBars")));
            this.helpProvider1.SetShowHelp(this.proxyPortTextBox, ((bool)(resources.GetObject("proxyPortTextBox.ShowHelp"))));
            this.proxyPortTextBox.Size = ((System.Drawing.Size)(resources.GetObject("proxyPortTextBox.Size")));
            this.proxyPortTextBox.TabIndex = ((int)(resources.GetObject("proxyPortTextBox.TabIndex")));
            this.proxyPortTextBox.Text = resources.GetString("proxyPortTextBox.Text");
            this.proxyPortTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("proxyPortTextBox.TextAlign")));
            this.proxyPortTextBox.Visible = ((bool)(resources.GetObject("proxyPortTextBox.Visible")));
            this.proxyPortTextBox.WordWrap = ((bool)(resources.GetObject("proxyPortTextBox.WordWrap")));
            // 
            // ProxyPortLabel
            // 
            this.ProxyPortLabel.AccessibleDescription = resources.GetString("ProxyPortLabel.AccessibleDescription");
            this.ProxyPortLabel.AccessibleName = resources.GetString("ProxyPortLabel.AccessibleName");
            this.ProxyPortLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ProxyPortLabel.Anchor")));
            this.ProxyPortLabel.AutoSize = ((bool)(resources.GetObject("ProxyPortLabel.AutoSize")));
            this.ProxyPortLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ProxyPortLabel.Dock")));
            this.ProxyPortLabel.Enabled = ((bool)(resources.GetObject("ProxyPortLabel.Enabled")));
            this.ProxyPortLabel.Font = ((System.Drawing.Font)(resources.GetObject("ProxyPortLabel.Font")));
            this.helpProvider1.SetHelpKeyword(this.ProxyPortLabel, resources.GetString("ProxyPortLabel.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.ProxyPortLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ProxyPortLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ProxyPortLabel, resources.GetString("ProxyPortLabel.HelpString"));
            this.ProxyPortLabel.Image = ((System.Drawing.Image)(resources.GetObject("ProxyPortLabel.Image")));
            this.ProxyPortLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ProxyPortLabel.ImageAlign")));
            this.ProxyPortLabel.ImageIndex = ((int)(resources.GetObject("ProxyPortLabel.ImageIndex")));
            this.ProxyPortLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ProxyPortLabel.ImeMode")));
            this.ProxyPortLabel.Location = ((System.Drawing.Point)(resources.GetObject("ProxyPortLabel.Location")));
            this.ProxyPortLabel.Name = "ProxyPortLabel";
            this.ProxyPortLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ProxyPortLabel.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.ProxyPortLabel, ((bool)(resources.GetObject("ProxyPortLabel.ShowHelp"))));
            this.ProxyPortLabel.Size = ((System.Drawing.Size)(resources.GetObject("ProxyPortLabel.Size")));
            this.ProxyPortLabel.TabIndex = ((int)(resources.GetObject("ProxyPortLabel.TabIndex")));
            this.ProxyPortLabel.Text = resources.GetString("ProxyPortLabel.Text");
            this.ProxyPortLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ProxyPortLabel.TextAlign")));
            this.ProxyPortLabel.Visible = ((bool)(resources.GetObject("ProxyPortLabel.Visible")));
            // 
            // proxyAddressTextBox
            // 
            this.proxyAddressTextBox.AccessibleDescription = resources.GetString("proxyAddressTextBox.AccessibleDescription");
            this.proxyAddressTextBox.AccessibleName = resources.GetString("proxyAddressTextBox.AccessibleName");
            this.proxyAddressTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("proxyAddressTextBox.Anchor")));
            this.proxyAddressTextBox.AutoSize = ((bool)(resources.GetObject("proxyAddressTextBox.AutoSize")));
            this.proxyAddressTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("proxyAddressTextBox.BackgroundImage")));
            this.proxyAddressTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("proxyAddressTextBox.Dock")));
            this.proxyAddressTextBox.Enabled = ((bool)(resources.GetObject("proxyAddressTextBox.Enabled")));
            this.proxyAddressTextBox.Font = ((System.Drawing.Font)(resources.GetObject("proxyAddressTextBox.Font")));
            this.helpProvider1.SetHelpKeyword(this.proxyAddressTextBox, resources.GetString("proxyAddressTextBox.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.proxyAddressTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("proxyAddressTextBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.proxyAddressTextBox, resources.GetString("proxyAddressTextBox.HelpString"));
            this.proxyAddressTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("proxyAddressTextBox.ImeMode")));
            this.proxyAddressTextBox.Location = ((System.Drawing.Point)(resources.GetObject("proxyAddressTextBox.Location")));
            this.proxyAddressTextBox.MaxLength = ((int)(resources.GetObject("proxyAddressTextBox.MaxLength")));
            this.proxyAddressTextBox.Multiline = ((bool)(resources.GetObject("proxyAddressTextBox.Multiline")));
            this.proxyAddressTextBox.Name = "proxyAddressTextBox";
            this.proxyAddressTextBox.PasswordChar = ((char)(resources.GetObject("proxyAddressTextBox.PasswordChar")));
            this.proxyAddressTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("proxyAddressTextBox.RightToLeft")));
            this.proxyAddressTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("proxyAddressTextBox.ScrollBars")));
            this.helpProvider1.SetShowHelp(this.proxyAddressTextBox, ((bool)(resources.GetObject("proxyAddressTextBox.ShowHelp"))));
            this.proxyAddressTextBox.Size = ((System.Drawing.Size)(resources.GetObject("proxyAddressTextBox.Size")));
            this.proxyAddressTextBox.TabIndex = ((int)(resources.GetObject("proxyAddressTextBox.TabIndex")));
            this.proxyAddressTextBox.Text = resources.GetString("proxyAddressTextBox.Text");
            this.proxyAddressTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("proxyAddressTextBox.TextAlign")));
            this.proxyAddressTextBox.Visible = ((bool)(resources.GetObject("proxyAddressTextBox.Visible")));
            this.proxyAddressTextBox.WordWrap = ((bool)(resources.GetObject("proxyAddressTextBox.WordWrap")));
            // 
            // label1
            // 
            this.label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
            this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
            this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
            this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
            this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
            this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
            this.helpProvider1.SetHelpKeyword(this.label1, resources.GetString("label1.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.label1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label1.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.label1, resources.GetString("label1.HelpString"));
            this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
            this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
            this.label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
            this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
            this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
            this.label1.Name = "label1";
            this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
            this.label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
            this.label1.Text = resources.GetString("label1.Text");
            this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
            this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
            // 
            // colonLabel
            // 
            this.colonLabel.AccessibleDescription = resources.GetString("colonLabel.AccessibleDescription");
            this.colonLabel.AccessibleName = resources.GetString("colonLabel.AccessibleName");
            this.colonLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("colonLabel.Anchor")));
            this.colonLabel.AutoSize = ((bool)(resources.GetObject("colonLabel.AutoSize")));
            this.colonLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("colonLabel.Dock")));
            this.colonLabel.Enabled = ((bool)(resources.GetObject("colonLabel.Enabled")));
            this.colonLabel.Font = ((System.Drawing.Font)(resources.GetObject("colonLabel.Font")));
            this.helpProvider1.SetHelpKeyword(this.colonLabel, resources.GetString("colonLabel.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.colonLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("colonLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.colonLabel, resources.GetString("colonLabel.HelpString"));
            this.colonLabel.Image = ((System.Drawing.Image)(resources.GetObject("colonLabel.Image")));
            this.colonLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("colonLabel.ImageAlign")));
            this.colonLabel.ImageIndex = ((int)(resources.GetObject("colonLabel.ImageIndex")));
            this.colonLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("colonLabel.ImeMode")));
            this.colonLabel.Location = ((System.Drawing.Point)(resources.GetObject("colonLabel.Location")));
            this.colonLabel.Name = "colonLabel";
            this.colonLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("colonLabel.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.colonLabel, ((bool)(resources.GetObject("colonLabel.ShowHelp"))));
            this.colonLabel.Size = ((System.Drawing.Size)(resources.GetObject("colonLabel.Size")));
            this.colonLabel.TabIndex = ((int)(resources.GetObject("colonLabel.TabIndex")));
            this.colonLabel.Text = resources.GetString("colonLabel.Text");
            this.colonLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("colonLabel.TextAlign")));
            this.colonLabel.Visible = ((bool)(resources.GetObject("colonLabel.Visible")));
            // 
            // okButton
            // 
            this.okButton.AccessibleDescription = resources.GetString("okButton.AccessibleDescription");
            this.okButton.AccessibleName = resources.GetString("okButton.AccessibleName");
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("okButton.Anchor")));
            this.okButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("okButton.BackgroundImage")));
            this.okButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("okButton.Dock")));
            this.okButton.Enabled = ((bool)(resources.GetObject("okButton.Enabled")));
            this.okButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("okButton.FlatStyle")));
            this.okButton.Font = ((System.Drawing.Font)(resources.GetObject("okButton.Font")));
            this.helpProvider1.SetHelpKeyword(this.okButton, resources.GetString("okButton.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.okButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("okButton.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.okButton, resources.GetString("okButton.HelpString"));
            this.okButton.Image = ((System.Drawing.Image)(resources.GetObject("okButton.Image")));
            this.okButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("okButton.ImageAlign")));
            this.okButton.ImageIndex = ((int)(resources.GetObject("okButton.ImageIndex")));
            this.okButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("okButton.ImeMode")));
            this.okButton.Location = ((System.Drawing.Point)(resources.GetObject("okButton.Location")));
            this.okButton.Name = "okButton";
            this.okButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("okButton.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.okButton, ((bool)(resources.GetObject("okButton.ShowHelp"))));
            this.okButton.Size = ((System.Drawing.Size)(resources.GetObject("okButton.Size")));
            this.okButton.TabIndex = ((int)(resources.GetObject("okButton.TabIndex")));
            this.okButton.Text = resources.GetString("okButton.Text");
            this.okButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("okButton.TextAlign")));
            this.okButton.Visible = ((bool)(resources.GetObject("okButton.Visible")));
            this.okButton.Click += new System.EventHandler(this.OKDCButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.AccessibleDescription = resources.GetString("cancelButton.AccessibleDescription");
            this.cancelButton.AccessibleName = resources.GetString("cancelButton.AccessibleName");
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cancelButton.Anchor")));
            this.cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.BackgroundImage")));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cancelButton.Dock")));
            this.cancelButton.Enabled = ((bool)(resources.GetObject("cancelButton.Enabled")));
            this.cancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cancelButton.FlatStyle")));
            this.cancelButton.Font = ((System.Drawing.Font)(resources.GetObject("cancelButton.Font")));
            this.helpProvider1.SetHelpKeyword(this.cancelButton, resources.GetString("cancelButton.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.cancelButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cancelButton.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.cancelButton, resources.GetString("cancelButton.HelpString"));
            this.cancelButton.Image = ((System.Drawing.Image)(resources.GetObject("cancelButton.Image")));
            this.cancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cancelButton.ImageAlign")));
            this.cancelButton.ImageIndex = ((int)(resources.GetObject("cancelButton.ImageIndex")));
            this.cancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cancelButton.ImeMode")));
            this.cancelButton.Location = ((System.Drawing.Point)(resources.GetObject("cancelButton.Location")));
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cancelButton.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.cancelButton, ((bool)(resources.GetObject("cancelButton.ShowHelp"))));
            this.cancelButton.Size = ((System.Drawing.Size)(resources.GetObject("cancelButton.Size")));
            this.cancelButton.TabIndex = ((int)(resources.GetObject("cancelButton.TabIndex")));
            this.cancelButton.Text = resources.GetString("cancelButton.Text");
            this.cancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cancelButton.TextAlign")));
            this.cancelButton.Visible = ((bool)(resources.GetObject("cancelButton.Visible")));
            this.cancelButton.Click += new System.EventHandler(this.CancelDCButton2_Click);
            // 
            // testConnectionButton
            // 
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
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = resources.GetString("helpProvider1.HelpNamespace");
            // 
            // DocuShareSettings
            // 
            this.AcceptButton = this.okButton;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.cancelButton;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.testConnectionButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.NetworkGroupBox);
            this.Controls.Add(this.repositoryConnectionGroupBox);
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
            this.Name = "DocuShareSettings";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Load += new System.EventHandler(this.DocuShareSettings_Load);
            this.repositoryConnectionGroupBox.ResumeLayout(false);
            this.NetworkGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void OKDCButton_Click(object sender, System.EventArgs e)
        {
            // The storage key comes from the uniqueName field, not from the text box.
            // networkNameString is the possibly edited display name, so renaming in the box does
            // not change which key is written.
            string uniqueRepositoryName = uniqueName.Trim();
            string networkNameString = repositoryNameTextBox.Text.Trim();
            string connectionNameOrIPAddressString = connectionStringTextBox.Text.Trim();

            string ioTimeoutString = timeoutTextBox.Text.Trim();
            string proxyAddressString = proxyAddressTextBox.Text.Trim();
            // All inputs are trimmed before checking, so " 8080 " is checked and stored as "8080".
            string proxyPortString = proxyPortTextBox.Text.Trim();

            // Validate IP Address  
            if (FFAdminToolCommon.IsValidUri(connectionNameOrIPAddressString) == false)
            {
                string captionString = Constants.invalidUriCaption;
                string messageString = Constants.invalidUriMessage;

                MessageBox.Show(messageString,captionString,MessageBoxButtons.OK,MessageBoxIcon.Warning);
                connectionStringTextBox.Focus();
                // Each failed check returns at once. Later checks are skipped and the dialog stays
                // open with focus on the box that failed.
                return;
            }

            //Validate repositoryString
            if (FFAdminToolCommon.IsValidRepositoryName(networkNameString) == false)
            {
                string captionString = Constants.invalidUniqueNameCaption;
                string messageString = Constants.invalidUniqueNameMessage;

                MessageBox.Show(messageString,captionString,MessageBoxButtons.OK,MessageBoxIcon.Warning);
                repositoryNameTextBox.Focus();
                return;
            }

            // Validate io timeout
            if (FFAdminToolCommon.IsValidIOTimeout(ioTimeoutString) == false)
            {
                string captionString = Constants.iotimeoutNumberCaption;
                string messageString = Constants.iotimeoutNumberMessage;

                MessageBox.Show(messageString,captionString,MessageBoxButtons.OK,MessageBoxIcon.Warning);
                timeoutTextBox.Focus();
                return;
            }
            // Runs only after the format check has passed. Because of the short-circuit ||,
            // IsIOTimeoutTooLarge is evaluated only when IsNumberAsStringOverflow returns false.
            if (FFAdminToolCommon.IsNumberAsStringOverflow(ioTimeoutString) || FFAdminToolCommon.IsIOTimeoutTooLarge(ioTimeoutString))
            {
                string captionString = Constants.iotimeoutNumberCaption;
                string messageString = Constants.iotimeoutNumberTooLargeMessage;

                MessageBox.Show(messageString,captionString,MessageBoxButtons.OK,MessageBoxIcon.Warning);
                timeoutTextBox.Focus();
                return;
            }

            // Validate proxy Address
            if (FFAdminToolCommon.IsValidProxyAddress(proxyAddressString) == false)
            {
                string captionString = Constants.invalidProxyAddressCaption;
                string messageString = Constants.invalidProxyAddressMessage;

               MessageBox.Show(messageString,captionString,MessageBoxButtons.OK,MessageBoxIcon.Warning);
                proxyAddressTextBox.Focus();
                return;
            }

            // Validate proxy port number
            if (FFAdminToolCommon.IsValidProxyPort(proxyPortString) == false)
            {
                string captionString = Constants.proxyportNumberCaption;
                string messageString = Constants.proxyportNumberMessage;

                MessageBox.Show(messageString,captionString,MessageBoxButtons.OK,MessageBoxIcon.Warning);
                proxyPortTextBox.Focus();
                return;
            }
            // Same two-step order as the timeout: format first, then the overflow and size check.
            if ((FFAdminToolCommon.IsNumberAsStringOverflow(proxyPortString)) || (FFAdminToolCommon.IsProxyPortTooLarge(proxyPortString)))
            {
                string captionString = Constants.proxyportNumberCaption;
                string messageString = Constants.proxyportNumberTooLargeMessage;

                MessageBox.Show(messageString,captionString,MessageBoxButtons.OK,MessageBoxIcon.Warning);
                proxyPortTextBox.Focus();
                return;
            }

            // Things are looking good so far, get the NIS from the dialog.
            FFAdminToolCommon.NetworkConfigurationInformation networkConfigurationInformation = this.ObtainNetworkInformation(uniqueRepositoryName);
            // This call fills dmsName with the unique key. The next line replaces it with the
            // edited name, and the computer name is set again to the same trimmed text.
            FFAdminToolCommon.ConnectorConfigurationInformation connectorConfigurationInformation = this.ObtainConnectionInformation(uniqueRepositoryName);

            connectorConfigurationInformation.dmsName = networkNameString;
            connectorConfigurationInformation.computerNameOrIPAddress = connectionNameOrIPAddressString;
            connectorConfigurationInformation.networkConfigurationInformation = networkConfigurationInformation;
            // Set together with attaching the network object, so the stored record is marked as
            // carrying proxy and timeout values.
            connectorConfigurationInformation.isNetworkInformationSet = true;

            // Write out the configuration information obtained above into the configuration file.
            if (connectionsPage.ffatCommon.StoreSettingsOnOk(connectionsPage, uniqueRepositoryName, networkNameString, connectorConfigurationInformation) == false)
            {
                // When the store reports failure, the form stays open and keeps the user's edits
                // for another try.
                return;
            }

            // This is reached only after a successful store. Closing the form ends ShowDialog.
            Close();
        }

        /// <summary>
        /// The cancel button also has DialogResult.Cancel and is the form's CancelButton, so Esc
        /// and this click both end ShowDialog with Cancel.
        /// </summary>
        private void CancelDCButton2_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void SSLCheckedListBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Runs the same checks and the same store as OK before any test. An invalid field or a
        /// failed store means no test dialog opens.
        /// </summary>
        private void testConnectionButton_Click(object sender, System.EventArgs e)
        {
            string errorMessage = null;

            string uniqueRepositoryName = uniqueName.Trim();
            string networkNameString = repositoryNameTextBox.Text.Trim();
            string connectionNameOrIPAddressString = connectionStringTextBox.Text.Trim();

            string ioTimeoutString = timeoutTextBox.Text.Trim();
            string proxyAddressString = proxyAddressTextBox.Text.Trim();
            string proxyPortString = proxyPortTextBox.Text.Trim();

            // Validate IP Address  
            if (FFAdminToolCommon.IsValidUri(connectionNameOrIPAddressString) == false)
            {
                string captionString = Constants.invalidUriCaption;
                string messageString = Constants.invalidUriMessage;

                MessageBox.Show(messageString,captionString,MessageBoxButtons.OK,MessageBoxIcon.Warning);
                connectionStringTextBox.Focus();
                return;
            }

            //Validate repositoryString
            if (FFAdminToolCommon.IsValidRepositoryName(networkNameString) == false)
            {
                string captionString = Constants.invalidUniqueNameCaption;
                string messageString = Constants.invalidUniqueNameMessage;

                MessageBox.Show(messageString,captionString,MessageBoxButtons.OK,MessageBoxIcon.Warning);
                repositoryNameTextBox.Focus();
                return;
            }

            // Validate io timeout
            if (FFAdminToolCommon.IsValidIOTimeout(ioTimeoutString) == false)
            {
                string captionString = Constants.iotimeoutNumberCaption;
                string messageString = Constants.iotimeoutNumberMessage;

                MessageBox.Show(messageString,captionString,MessageBoxButtons.OK,MessageBoxIcon.Warning);
                timeoutTextBox.Focus();
                return;
            }
            if (FFAdminToolCommon.IsNumberAsStringOverflow(ioTimeoutString) || FFAdminToolCommon.IsIOTimeoutTooLarge(ioTimeoutString))
            {
                string captionString = Constants.iotimeoutNumberCaption;
                string messageString = Constants.iotimeoutNumberTooLargeMessage;

                MessageBox.Show(messageString,captionString,MessageBoxButtons.OK,MessageBoxIcon.Warning);
                timeoutTextBox.Focus();
                return;
            }

            // Validate proxy Address
            if (FFAdminToolCommon.IsValidProxyAddress(proxyAddressString) == false)
            {
                string captionString = Constants.invalidProxyAddressCaption;
                string messageString = Constants.invalidProxyAddressMessage;

                MessageBox.Show(messageString,captionString,MessageBoxButtons.OK,MessageBoxIcon.Warning);
                proxyAddressTextBox.Focus();
                return;
            }

            // Validate proxy port number
            if (FFAdminToolCommon.IsValidProxyPort(proxyPortString) == false)
            {
                string captionString = Constants.proxyportNumberCaption;
                string messageString = Constants.proxyportNumberMessage;

               MessageBox.Show(messageString,captionString,MessageBoxButtons.OK,MessageBoxIcon.Warning);
                proxyPortTextBox.Focus();
                return;
            }
            if ((FFAdminToolCommon.IsNumberAsStringOverflow(proxyPortString)) || (FFAdminToolCommon.IsProxyPortTooLarge(proxyPortString)))
            {
                string captionString = Constants.proxyportNumberCaption;
                string messageString = Constants.proxyportNumberTooLargeMessage;

                MessageBox.Show(messageString,captionString,MessageBoxButtons.OK,MessageBoxIcon.Warning);
                proxyPortTextBox.Focus();
                return;
            }

            // Things are looking good so far, get the NIS from the dialog.
            FFAdminToolCommon.NetworkConfigurationInformation networkConfigurationInformation = this.ObtainNetworkInformation(uniqueRepositoryName);
            FFAdminToolCommon.ConnectorConfigurationInformation connectorConfigurationInformation = this.ObtainConnectionInformation(uniqueRepositoryName);

            connectorConfigurationInformation.dmsName = networkNameString;
            connectorConfigurationInformation.computerNameOrIPAddress = connectionNameOrIPAddressString;
            connectorConfigurationInformation.networkConfigurationInformation = networkConfigurationInformation;
            connectorConfigurationInformation.isNetworkInformationSet = true;

            // Write out the configuration information obtained above into the configuration file.
            if (connectionsPage.ffatCommon.StoreSettingsOnOk(connectionsPage, uniqueRepositoryName, networkNameString, connectorConfigurationInformation) == false)
            {
                return;
            }
            // From here on the dialog uses the edited name as its key. A later OK or test stores
            // under this new name, not the name the dialog opened with.
            uniqueName = networkNameString;


            // The URI is built from Constants.localhost, not from connectionStringTextBox. The
            // test goes through the local client endpoint and names the repository through
            // networkNameString.
            string url = FFAdminToolCommon.ConstructRMSClientConnectionUri(Constants.localhost);
            TestConnection testConnectionDialog =  new TestConnection();
            // errorMessage is still null here, since nothing in this handler assigns it.
            testConnectionDialog = new TestConnection(errorMessage, url, networkNameString);
            // Modal, so this handler does not return until the test dialog is closed.
            testConnectionDialog.ShowDialog();
        }

        private void DocuShareSettings_Load(object sender, System.EventArgs e)
        {
            // Makes the resource-loaded help file name a full path under the application folder.
            // For example, "help.chm" becomes StartupPath + "\help.chm". Load fires once per form
            // instance, so the prefix is added once.
            helpProvider1.HelpNamespace =  Application.StartupPath + "\\" + helpProvider1.HelpNamespace;
        }

        /// <summary>
        /// Builds the connector record from the UI. It sets the type to DocuShare and the location
        /// to Remote whatever dmsLocation holds, and it writes both the client and the server
        /// configuration.
        /// </summary>
        private FFAdminToolCommon.ConnectorConfigurationInformation ObtainConnectionInformation(string uniqueRepositoryName)
        {
            // This method obtains the connection information from the UI and sets the rest of the information.
            FFAdminToolCommon.ConnectorConfigurationInformation connectorConfigurationInformation = new FFAdminToolCommon.ConnectorConfigurationInformation();

            connectorConfigurationInformation.dmsName = uniqueRepositoryName;
            connectorConfigurationInformation.computerNameOrIPAddress = connectionStringTextBox.Text.Trim();
            connectorConfigurationInformation.dmsType = FFAdminToolCommon.DMSType.DocuShare;
            connectorConfigurationInformation.dmsLocation = FFAdminToolCommon.DMSLocation.Remote;
            // Looks up the status again through ffatCommon at save time rather than reusing the
            // dmsStatus string passed to the constructor.
            connectorConfigurationInformation.status = this.connectionsPage.ffatCommon.ResolveDMSStatus(uniqueRepositoryName);

            connectorConfigurationInformation.writeClientConfiguration = true;

            if (connectorConfigurationInformation.dmsLocation.ToString() == FFAdminToolCommon.DMSLocation.Local.ToString())
            {
                connectorConfigurationInformation.writeServerConfiguration = true;
            }
            else
            {
                // writeServerConfiguration ends up true on either branch, because dmsLocation was
                // set to Remote just above.
                connectorConfigurationInformation.writeServerConfiguration = true;
            }

            return connectorConfigurationInformation;
        }

        /// <summary>
        /// Copies the three network values as trimmed text without parsing them. The numeric and
        /// address checks are left to the callers, which run them before this.
        /// </summary>
        private FFAdminToolCommon.NetworkConfigurationInformation ObtainNetworkInformation(string uniqueRepositoryName)
        {
            FFAdminToolCommon.NetworkConfigurationInformation networkConfigurationInformation = new FFAdminToolCommon.NetworkConfigurationInformation();

            networkConfigurationInformation.ioTimeout = timeoutTextBox.Text.Trim();
            networkConfigurationInformation.proxyAddress = proxyAddressTextBox.Text.Trim();
            networkConfigurationInformation.proxyPort = proxyPortTextBox.Text.Trim();

            return networkConfigurationInformation;
        }

        private void repositoryNameTextBox_TextChanged(object sender, System.EventArgs e)
        {
            // Only the raw length is tested, so a name made of spaces enables OK. That trimmed
            // empty value then goes to IsValidRepositoryName when OK is pressed.
            if (repositoryNameTextBox.Text.Length == 0)
            {
                okButton.Enabled = false;
            }
            else
            {
                okButton.Enabled = true;
            }
        }

        private void repositoryConnectionGroupBox_Enter(object sender, System.EventArgs e)
        {

        }

    }
}
