/*
 * Shows a modal WinForms dialog for editing one WebDAV repository connection: the server address,
 * repository name, IO timeout, proxy address and proxy port. The constructor loads configuration
 * through the shared rmsReadWrite object on the connections page. Unless the location is Local, it
 * then fills the fields from keys that start with uniqueName. OK and Test Connection run the same
 * validation chain in the same order. Each builds a ConnectorConfigurationInformation from
 * ObtainConnectionInformation and ObtainNetworkInformation and passes it to StoreSettingsOnOk.
 * After a successful save, OK closes the dialog, while Test Connection renames uniqueName and
 * opens the TestConnection dialog.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Xml.Schema;
using System.ServiceProcess;

using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using System.DirectoryServices;

using Obrefen.CalveLor.Rms.Configuration;


namespace Obrefen.CalveLor.FFAdminTool
{
	public class WebDAVSettings : System.Windows.Forms.Form
	{
		#region Constants
		private const int SSLCOUNT = 20;
		#endregion

		#region Class Members

		private System.Windows.Forms.GroupBox NetworkGroupBox;

		private System.Windows.Forms.Label label1;



		private System.Windows.Forms.Label ProxyPortLabel;
		private System.Windows.Forms.Label TimeOutLabel;

		private System.ComponentModel.Container components = null;

		//the string which the ffconnectormain gets assigned with.
		private string uniqueName = null;

		private System.Windows.Forms.Button testConnectionButton;

		private System.Windows.Forms.HelpProvider helpProvider1;

		/// <summary>
		/// Gives access to ffatCommon, whose rmsReadWrite is loaded in the constructor and written
		/// through StoreSettingsOnOk. It must be non-null before the constructor reads from it or
		/// any handler runs.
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
        /// Chosen by the caller; the constructor uses it to decide whether the text boxes are
        /// filled from stored configuration.
        /// </summary>
        private FFAdminToolCommon.DMSLocation dmsLocation;

		#endregion


        #region Construction & De-Construction

		public WebDAVSettings(FFAT ffatobject, string uniqueName, IRMSConfigurationReadWrite rmsReadWrite)
		{
		}

		/// <summary>
		/// InitializeComponent has to run first because every control field is null until it does.
		/// dmsStatus must not be null, since ToString is called on it directly.
		/// </summary>
		public WebDAVSettings(RepositoryConnectionsPage connectionsPage, string uniqueName, FFAdminToolCommon.DMSLocation dmsLoc, string dmsStatus)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();


			this.connectionsPage = connectionsPage;

			this.dmsLocation = dmsLoc;

			this.uniqueName = uniqueName;

            // Setting the text raises TextChanged when the value differs, so the enabled state of
            // OK follows the incoming name.
            this.repositoryNameTextBox.Text = uniqueName;

			// Runs before SetDialogForRemote so that the indexer reads below see freshly loaded
			// configuration.
			connectionsPage.ffatCommon.rmsReadWrite.LoadConfiguration();

			// Compares the status string with the enum name, so only the NotActive name disables
			// testing; any other string enables it.
			if (dmsStatus.ToString() == FFAdminToolCommon.DMSStatus.NotActive.ToString())
			{
				testConnectionButton.Enabled = false;
			}
			else
			{
				testConnectionButton.Enabled = true;
			}

			// Only Local takes the first branch; every other location fills the fields from stored
			// configuration.
			if ((this.dmsLocation).ToString() == FFAdminToolCommon.DMSLocation.Local.ToString())
			{
				SetDialogForLocal();
			}
			else
			{
				SetDialogForRemote();
			}

			// Set after InitializeComponent, so it replaces any start position applied from
			// resources.
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		}

		private void SetDialogForLocal()
		{
		}

		/// <summary>
		/// Builds each key by appending a suffix to uniqueName. For uniqueName "Repo1", the port is
		/// read from "Repo1.NetworkSettings.ProxyPort". Values are copied into the text boxes as
		/// stored, without parsing.
		/// </summary>
		private void SetDialogForRemote()
		{
            this.connectionStringTextBox.Text = connectionsPage.ffatCommon.rmsReadWrite[uniqueName + ".ServerName"];

			this.proxyAddressTextBox.Text = connectionsPage.ffatCommon.rmsReadWrite[uniqueName + ".NetworkSettings.ProxyAddress"];

			this.proxyPortTextBox.Text = connectionsPage.ffatCommon.rmsReadWrite[uniqueName + ".NetworkSettings.ProxyPort"];

			this.timeoutTextBox.Text = connectionsPage.ffatCommon.rmsReadWrite[uniqueName + ".NetworkSettings.IOTimeout"];

			// Replaces the resource-supplied label text with the remote wording.
			locationLabel.Text = Constants.remoteLocationLabel;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose call, not during
			// finalization.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebDAVSettings));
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
            this.repositoryConnectionGroupBox.Controls.Add(this.connectionStringTextBox);
            this.repositoryConnectionGroupBox.Controls.Add(this.connectionStringLabel);
            this.repositoryConnectionGroupBox.Controls.Add(this.locationLabel);
            this.repositoryConnectionGroupBox.Controls.Add(this.repositoryTypeTextBox);
            this.repositoryConnectionGroupBox.Controls.Add(this.repositoryTypeLabel);
            this.repositoryConnectionGroupBox.Controls.Add(this.repositoryNameTextBox);
            this.repositoryConnectionGroupBox.Controls.Add(this.repositoryNameLabel);
            resources.ApplyResources(this.repositoryConnectionGroupBox, "repositoryConnectionGroupBox");
            this.repositoryConnectionGroupBox.Name = "repositoryConnectionGroupBox";
            this.helpProvider1.SetShowHelp(this.repositoryConnectionGroupBox, ((bool)(resources.GetObject("repositoryConnectionGroupBox.ShowHelp"))));
            this.repositoryConnectionGroupBox.TabStop = false;
            this.repositoryConnectionGroupBox.Enter += new System.EventHandler(this.repositoryConnectionGroupBox_Enter);
            // 
            // connectionStringTextBox
            // 
            this.helpProvider1.SetHelpKeyword(this.connectionStringTextBox, resources.GetString("connectionStringTextBox.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.connectionStringTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("connectionStringTextBox.HelpNavigator"))));
            resources.ApplyResources(this.connectionStringTextBox, "connectionStringTextBox");
            this.connectionStringTextBox.Name = "connectionStringTextBox";
            this.helpProvider1.SetShowHelp(this.connectionStringTextBox, ((bool)(resources.GetObject("connectionStringTextBox.ShowHelp"))));
            // 
            // connectionStringLabel
            // 
            resources.ApplyResources(this.connectionStringLabel, "connectionStringLabel");
            this.connectionStringLabel.Name = "connectionStringLabel";
            this.helpProvider1.SetShowHelp(this.connectionStringLabel, ((bool)(resources.GetObject("connectionStringLabel.ShowHelp"))));
            // 
            // locationLabel
            // 
            resources.ApplyResources(this.locationLabel, "locationLabel");
            this.locationLabel.Name = "locationLabel";
            this.helpProvider1.SetShowHelp(this.locationLabel, ((bool)(resources.GetObject("locationLabel.ShowHelp"))));
            // 
            // repositoryTypeTextBox
            // 
            resources.ApplyResources(this.repositoryTypeTextBox, "repositoryTypeTextBox");
            this.repositoryTypeTextBox.Name = "repositoryTypeTextBox";
            this.helpProvider1.SetShowHelp(this.repositoryTypeTextBox, ((bool)(resources.GetObject("repositoryTypeTextBox.ShowHelp"))));
            // 
            // repositoryTypeLabel
            // 
            resources.ApplyResources(this.repositoryTypeLabel, "repositoryTypeLabel");
            this.repositoryTypeLabel.Name = "repositoryTypeLabel";
            this.helpProvider1.SetShowHelp(this.repositoryTypeLabel, ((bool)(resources.GetObject("repositoryTypeLabel.ShowHelp"))));
            // 
            // repositoryNameTextBox
            // 
            this.helpProvider1.SetHelpKeyword(this.repositoryNameTextBox, resources.GetString("repositoryNameTextBox.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.repositoryNameTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("repositoryNameTextBox.HelpNavigator"))));
            resources.ApplyResources(this.repositoryNameTextBox, "repositoryNameTextBox");
            this.repositoryNameTextBox.Name = "repositoryNameTextBox";
            this.helpProvider1.SetShowHelp(this.repositoryNameTextBox, ((bool)(resources.GetObject("repositoryNameTextBox.ShowHelp"))));
            this.repositoryNameTextBox.TextChanged += new System.EventHandler(this.repositoryNameTextBox_TextChanged);
            // 
            // repositoryNameLabel
            // 
            resources.ApplyResources(this.repositoryNameLabel, "repositoryNameLabel");
            this.repositoryNameLabel.Name = "repositoryNameLabel";
            this.helpProvider1.SetShowHelp(this.repositoryNameLabel, ((bool)(resources.GetObject("repositoryNameLabel.ShowHelp"))));
            // 
            // NetworkGroupBox
            // 
            this.NetworkGroupBox.Controls.Add(this.timeoutTextBox);
            this.NetworkGroupBox.Controls.Add(this.TimeOutLabel);
            this.NetworkGroupBox.Controls.Add(this.proxyPortTextBox);
            this.NetworkGroupBox.Controls.Add(this.ProxyPortLabel);
            this.NetworkGroupBox.Controls.Add(this.proxyAddressTextBox);
            this.NetworkGroupBox.Controls.Add(this.label1);
            this.NetworkGroupBox.Controls.Add(this.colonLabel);
            resources.ApplyResources(this.NetworkGroupBox, "NetworkGroupBox");
            this.NetworkGroupBox.Name = "NetworkGroupBox";
            this.helpProvider1.SetShowHelp(this.NetworkGroupBox, ((bool)(resources.GetObject("NetworkGroupBox.ShowHelp"))));
            this.NetworkGroupBox.TabStop = false;
            // 
            // timeoutTextBox
            // 
            this.helpProvider1.SetHelpKeyword(this.timeoutTextBox, resources.GetString("timeoutTextBox.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.timeoutTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("timeoutTextBox.HelpNavigator"))));
            resources.ApplyResources(this.timeoutTextBox, "timeoutTextBox");
            this.timeoutTextBox.Name = "timeoutTextBox";
            this.helpProvider1.SetShowHelp(this.timeoutTextBox, ((bool)(resources.GetObject("timeoutTextBox.ShowHelp"))));
            // 
            // TimeOutLabel
            // 
            resources.ApplyResources(this.TimeOutLabel, "TimeOutLabel");
            this.TimeOutLabel.Name = "TimeOutLabel";
            this.helpProvider1.SetShowHelp(this.TimeOutLabel, ((bool)(resources.GetObject("TimeOutLabel.ShowHelp"))));
            // 
            // proxyPortTextBox
            // 
            this.helpProvider1.SetHelpKeyword(this.proxyPortTextBox, resources.GetString("proxyPortTextBox.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.proxyPortTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("proxyPortTextBox.HelpNavigator"))));
            resources.ApplyResources(this.proxyPortTextBox, "proxyPortTextBox");
            this.proxyPortTextBox.Name = "proxyPortTextBox";
            this.helpProvider1.SetShowHelp(this.proxyPortTextBox, ((bool)(resources.GetObject("proxyPortTextBox.ShowHelp"))));
            // 
            // ProxyPortLabel
            // 
            resources.ApplyResources(this.ProxyPortLabel, "ProxyPortLabel");
            this.ProxyPortLabel.Name = "ProxyPortLabel";
            this.helpProvider1.SetShowHelp(this.ProxyPortLabel, ((bool)(resources.GetObject("ProxyPortLabel.ShowHelp"))));
            // 
            // proxyAddressTextBox
            // 
            this.helpProvider1.SetHelpKeyword(this.proxyAddressTextBox, resources.GetString("proxyAddressTextBox.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.proxyAddressTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("proxyAddressTextBox.HelpNavigator"))));
            resources.ApplyResources(this.proxyAddressTextBox, "proxyAddressTextBox");
            this.proxyAddressTextBox.Name = "proxyAddressTextBox";
            this.helpProvider1.SetShowHelp(this.proxyAddressTextBox, ((bool)(resources.GetObject("proxyAddressTextBox.ShowHelp"))));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.helpProvider1.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // colonLabel
            // 
            resources.ApplyResources(this.colonLabel, "colonLabel");
            this.colonLabel.Name = "colonLabel";
            this.helpProvider1.SetShowHelp(this.colonLabel, ((bool)(resources.GetObject("colonLabel.ShowHelp"))));
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.helpProvider1.SetHelpKeyword(this.okButton, resources.GetString("okButton.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.okButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("okButton.HelpNavigator"))));
            this.okButton.Name = "okButton";
            this.helpProvider1.SetShowHelp(this.okButton, ((bool)(resources.GetObject("okButton.ShowHelp"))));
            this.okButton.Click += new System.EventHandler(this.OKDCButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.helpProvider1.SetHelpKeyword(this.cancelButton, resources.GetString("cancelButton.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.cancelButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cancelButton.HelpNavigator"))));
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.helpProvider1.SetShowHelp(this.cancelButton, ((bool)(resources.GetObject("cancelButton.ShowHelp"))));
            this.cancelButton.Click += new System.EventHandler(this.CancelDCButton2_Click);
            // 
            // testConnectionButton
            // 
            this.helpProvider1.SetHelpKeyword(this.testConnectionButton, resources.GetString("testConnectionButton.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.testConnectionButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("testConnectionButton.HelpNavigator"))));
            resources.ApplyResources(this.testConnectionButton, "testConnectionButton");
            this.testConnectionButton.Name = "testConnectionButton";
            this.helpProvider1.SetShowHelp(this.testConnectionButton, ((bool)(resources.GetObject("testConnectionButton.ShowHelp"))));
            this.testConnectionButton.Click += new System.EventHandler(this.testConnectionButton_Click);
            // 
            // helpProvider1
            // 
            resources.ApplyResources(this.helpProvider1, "helpProvider1");
            // 
            // WebDAVSettings
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.testConnectionButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.NetworkGroupBox);
            this.Controls.Add(this.repositoryConnectionGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.helpProvider1.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WebDAVSettings";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.WebDAVSettings_Load);
            this.repositoryConnectionGroupBox.ResumeLayout(false);
            this.repositoryConnectionGroupBox.PerformLayout();
            this.NetworkGroupBox.ResumeLayout(false);
            this.NetworkGroupBox.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion


        #region EventHandlers

        /// <summary>
        /// Each check that fails shows a warning, moves focus to the offending box and returns, so
        /// the dialog stays open with the user's input intact. The order is: server URI, repository
        /// name, timeout format, timeout size, proxy address, port format, port size. Only the
        /// first failing check is reported.
        /// </summary>
        private void OKDCButton_Click(object sender, System.EventArgs e)
		{
			// uniqueName is the key the settings were loaded under, while newRepositoryName may
			// differ. Passing both lets StoreSettingsOnOk rename the entry.
			string repositoryUniqueName = uniqueName.Trim();

            string newRepositoryName = this.repositoryNameTextBox.Text.Trim();

			string serverName = connectionStringTextBox.Text.Trim();

			string IOTimeout = timeoutTextBox.Text.Trim();

			string proxyAddress = proxyAddressTextBox.Text.Trim();

			string proxyPort = proxyPortTextBox.Text.Trim();
				
		    
			// check if the server address entered is valid

			if (FFAdminToolCommon.IsValidUri(serverName) == false)
			{
				string caption = Constants.invalidUriCaption;
				string message = Constants.invalidUriMessage;
				MessageBox.Show(message, caption, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Warning);
				connectionStringTextBox.Focus();
				return;
			}

				// check if the repository name entered is valid
			if (FFAdminToolCommon.IsValidRepositoryName(newRepositoryName) == false)
			{
				string caption = Constants.invalidUniqueNameCaption;
				string message = Constants.invalidUniqueNameMessage;
				MessageBox.Show(message, caption, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Warning);
                this.repositoryNameTextBox.Focus();
				return;
			}

			// Check if the client time out entered is valid.
			if (FFAdminToolCommon.IsValidIOTimeout(IOTimeout) == false)
			{
				string caption = Constants.iotimeoutNumberCaption;
				string message = Constants.iotimeoutNumberMessage;
				MessageBox.Show(message, caption, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Warning);
				timeoutTextBox.Focus();
				return;
			}

			// Check if the client time out is an int. (not too large)
			if (FFAdminToolCommon.IsNumberAsStringOverflow(IOTimeout) || FFAdminToolCommon.IsIOTimeoutTooLarge(IOTimeout))
			{
				string caption = Constants.iotimeoutNumberCaption;
				string message = Constants.iotimeoutNumberTooLargeMessage;
				MessageBox.Show(message, caption, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Warning);
				timeoutTextBox.Focus();
				return;
			}


			// check if the proxy address entered is valid
			if (FFAdminToolCommon.IsValidProxyAddress(proxyAddress) == false)
			{
				string caption = Constants.invalidProxyAddressCaption;
				string message = Constants.invalidProxyAddressMessage;
				MessageBox.Show(message, caption, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Warning);
				proxyAddressTextBox.Focus();
				return;
			}
	
			// Check if the Port entered is valid.
			if (FFAdminToolCommon.IsValidProxyPort(proxyPort) == false)
			{
				string caption = Constants.proxyportNumberCaption;
				string message = Constants.proxyportNumberMessage;
				MessageBox.Show(message, caption, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Warning);
				proxyPortTextBox.Focus();
				return;
			}

			// Check if the port entered is an int. (not too large)
			if (FFAdminToolCommon.IsNumberAsStringOverflow(proxyPort) || FFAdminToolCommon.IsProxyPortTooLarge(proxyPort))
			{
				string caption = Constants.proxyportNumberCaption;
				string message = Constants.proxyportNumberTooLargeMessage;
				MessageBox.Show(message, caption, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Warning);
				proxyPortTextBox.Focus();
				return;
			}

            // Both helpers read the text boxes again rather than the trimmed locals above.
            // Trimming produces the same values, so the validated text is what gets stored.
            FFAdminToolCommon.NetworkConfigurationInformation networkParameters = ObtainNetworkInformation(repositoryUniqueName);
            
            FFAdminToolCommon.ConnectorConfigurationInformation connectionInformation = ObtainConnectionInformation(repositoryUniqueName);
            
            // Replaces the dmsName that ObtainConnectionInformation set to the old key, so the
            // stored record carries the new name.
            connectionInformation.dmsName = newRepositoryName;
			connectionInformation.computerNameOrIPAddress = serverName;
			connectionInformation.networkConfigurationInformation = networkParameters;
			connectionInformation.isNetworkInformationSet = true;

			// A false result returns without closing, so the user can correct the input and press
			// OK again.
			if (connectionsPage.ffatCommon.StoreSettingsOnOk(connectionsPage, repositoryUniqueName, newRepositoryName, connectionInformation) == false)
			{
				return;
			}
			// Closing the form ends the dialog. It is reached only after all checks and the save
			// succeeded.
			Close();
		}

		/// <summary>
		/// The designer also sets DialogResult to Cancel on this button; closing here ends the
		/// dialog without calling StoreSettingsOnOk.
		/// </summary>
		private void CancelDCButton2_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void SSLCheckedListBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Repeats the OK validation chain and save before testing. A test therefore stores the
		/// current values even if the dialog is later cancelled.
		/// </summary>
		private void testConnectionButton_Click(object sender, System.EventArgs e)
		{
            string constructedConnectionString = null;
            string repositoryUniqueName = uniqueName.Trim();

            string newRepositoryName = this.repositoryNameTextBox.Text.Trim();

            string serverName = connectionStringTextBox.Text.Trim();

            string IOTimeout = timeoutTextBox.Text.Trim();

            string proxyAddress = proxyAddressTextBox.Text.Trim();

            string proxyPort = proxyPortTextBox.Text.Trim();


            // check if the server address entered is valid
            if (FFAdminToolCommon.IsValidUri(serverName) == false)
            {
                string caption = Constants.invalidUriCaption;
                string message = Constants.invalidUriMessage;
                MessageBox.Show(message, caption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                connectionStringTextBox.Focus();
                return;
            }

            // check if the repository name entered is valid
            if (FFAdminToolCommon.IsValidRepositoryName(newRepositoryName) == false)
            {
                string caption = Constants.invalidUniqueNameCaption;
                string message = Constants.invalidUniqueNameMessage;
                MessageBox.Show(message, caption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                this.repositoryNameTextBox.Focus();
                return;
            }

            // Check if the client time out entered is valid.
            if (FFAdminToolCommon.IsValidIOTimeout(IOTimeout) == false)
            {
                string caption = Constants.iotimeoutNumberCaption;
                string message = Constants.iotimeoutNumberMessage;
                MessageBox.Show(message, caption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                timeoutTextBox.Focus();
                return;
            }

            // Check if the client time out is an int. (not too large)
            if (FFAdminToolCommon.IsNumberAsStringOverflow(IOTimeout) || FFAdminToolCommon.IsIOTimeoutTooLarge(IOTimeout))
            {
                string caption = Constants.iotimeoutNumberCaption;
                string message = Constants.iotimeoutNumberTooLargeMessage;
                MessageBox.Show(message, caption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                timeoutTextBox.Focus();
                return;
            }


            // check if the proxy address entered is valid
            if (FFAdminToolCommon.IsValidProxyAddress(proxyAddress) == false)
            {
                string caption = Constants.invalidProxyAddressCaption;
                string message = Constants.invalidProxyAddressMessage;
                MessageBox.Show(message, caption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                proxyAddressTextBox.Focus();
                return;
            }

            // Check if the Port entered is valid.
            if (FFAdminToolCommon.IsValidProxyPort(proxyPort) == false)
            {
                string caption = Constants.proxyportNumberCaption;
                string message = Constants.proxyportNumberMessage;
                MessageBox.Show(message, caption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                proxyPortTextBox.Focus();
                return;
            }

            // Check if the port entered is an int. (not too large)
            if (FFAdminToolCommon.IsNumberAsStringOverflow(proxyPort) || FFAdminToolCommon.IsProxyPortTooLarge(proxyPort))
            {
                string caption = Constants.proxyportNumberCaption;
                string message = Constants.proxyportNumberTooLargeMessage;
                MessageBox.Show(message, caption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                proxyPortTextBox.Focus();
                return;
            }

            FFAdminToolCommon.NetworkConfigurationInformation networkParameters = ObtainNetworkInformation(repositoryUniqueName);

            FFAdminToolCommon.ConnectorConfigurationInformation connectionInformation = ObtainConnectionInformation(repositoryUniqueName);


            connectionInformation.dmsName = newRepositoryName;
            connectionInformation.computerNameOrIPAddress = serverName;
            connectionInformation.networkConfigurationInformation = networkParameters;
            connectionInformation.isNetworkInformationSet = true;

            // Testing proceeds only after a successful save; on failure, no test dialog is shown.
            if (connectionsPage.ffatCommon.StoreSettingsOnOk(connectionsPage, repositoryUniqueName, newRepositoryName, connectionInformation) == false)
            {
                return;
            }
            // Later OK or test clicks use the new name as the key. This matches the entry just
            // stored under newRepositoryName.
            uniqueName = newRepositoryName;
        
            // The client URI always targets localhost, whatever server address was entered.
            string rmsClientConnectionUri = FFAdminToolCommon.ConstructRMSClientConnectionUri(Constants.localhost);


            TestConnection testConnectionForm = new TestConnection();
            testConnectionForm = new TestConnection(constructedConnectionString, rmsClientConnectionUri, newRepositoryName);

            // Shown modally, so this handler returns only after the test dialog closes.
            testConnectionForm.ShowDialog();
		}
        #endregion

        private void WebDAVSettings_Load(object sender, System.EventArgs e)
        {
            // Turns the resource-supplied help file name into a path under the application folder,
            // so "help.chm" becomes StartupPath + "\help.chm". It runs on every Load, once per
            // form instance.
            this.helpProvider1.HelpNamespace=Application.StartupPath+"\\"+this.helpProvider1.HelpNamespace;
        }

		/// <summary>
		/// Produces a record fixed to WebDav and Remote. Its status is resolved from configuration
		/// for the given name, and it requests both client and server configuration writes. dmsName
		/// is set to the given key; callers overwrite it with the new name.
		/// </summary>
		private FFAdminToolCommon.ConnectorConfigurationInformation ObtainConnectionInformation(string uniqueRepositoryName)
		{
            FFAdminToolCommon.ConnectorConfigurationInformation connectionInformation = new FFAdminToolCommon.ConnectorConfigurationInformation();
		
			connectionInformation.dmsName = uniqueRepositoryName;
			connectionInformation.computerNameOrIPAddress = connectionStringTextBox.Text.Trim();
			
			connectionInformation.dmsType = FFAdminToolCommon.DMSType.WebDav;

			connectionInformation.dmsLocation = FFAdminToolCommon.DMSLocation.Remote;

			connectionInformation.status = this.connectionsPage.ffatCommon.ResolveDMSStatus(uniqueRepositoryName);

			connectionInformation.writeClientConfiguration = true;

			if ((connectionInformation.dmsLocation).ToString() == FFAdminToolCommon.DMSLocation.Local.ToString())
			{
				connectionInformation.writeServerConfiguration = true;
			}
			else
			{
				connectionInformation.writeServerConfiguration = true;
			}

			return connectionInformation;
		}

        /// <summary>
        /// Copies the three network fields as trimmed strings. No parsing happens here; the numeric
        /// checks are done by the click handlers before this is called.
        /// </summary>
        private FFAdminToolCommon.NetworkConfigurationInformation ObtainNetworkInformation(string uniqueRepositoryName)
        {
            FFAdminToolCommon.NetworkConfigurationInformation networkParameters = new FFAdminToolCommon.NetworkConfigurationInformation();

            networkParameters.ioTimeout = timeoutTextBox.Text.Trim();
			networkParameters.proxyAddress = proxyAddressTextBox.Text.Trim();
			networkParameters.proxyPort = proxyPortTextBox.Text.Trim();
           
            return networkParameters;
        }

        /// <summary>
        /// An empty name disables OK, so saving needs at least one character. A name made only of
        /// spaces keeps OK enabled and is then checked by IsValidRepositoryName after trimming.
        /// </summary>
        private void repositoryNameTextBox_TextChanged(object sender, EventArgs e)
        {
            if (this.repositoryNameTextBox.Text.Length == 0)
            {
                this.okButton.Enabled = false;
            }
            else
            {
                this.okButton.Enabled = true;
            }
        }

        private void repositoryConnectionGroupBox_Enter(object sender, EventArgs e)
        {

        }
    }
}
