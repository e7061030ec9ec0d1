/*
 * Shows a dialog for editing one SharePoint repository connection: its name plus either a server
 * URL (local) or a computer name or IP address (remote). The constructor loads the stored
 * configuration, enables the test button by repository status and fills the address field for the
 * location. OK and Test Connection check the inputs in the same order, build a
 * ConnectorConfigurationInformation keyed by the old name, overwrite it with the edited name and
 * address, and pass it to StoreSettingsOnOk. OK then closes; Test records the new name as the
 * current one and opens a TestConnection dialog on the built URI.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using Obrefen.CalveLor.Rms.Configuration;

namespace Obrefen.CalveLor.FFAdminTool
{
	public class SharePointSettings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox SPServerGroupBox;
		private System.Windows.Forms.Button OKSPButton;
		private System.Windows.Forms.Button CancelSPButton;

		private System.ComponentModel.Container components;
		/// <summary>
		/// Repository name as currently stored; it prefixes configuration keys and serves as the
		/// old name when renaming, and is replaced after a successful test-save.
		/// </summary>
		private string uniqueName;
		private System.Windows.Forms.Button testConnectionButton;
        private HelpProvider helpProvider1;
		private RepositoryConnectionsPage connectionsPage;
		private System.Windows.Forms.Label connectionStringOrComputerNameLabel;
		private System.Windows.Forms.TextBox repositoryNameTextBox;
		private System.Windows.Forms.Label repositoryNameLabel;
		private System.Windows.Forms.Label repositoryTypeLabel;
		private System.Windows.Forms.TextBox repositoryTypeTextBox;
		private System.Windows.Forms.Label locationLabel;
		private System.Windows.Forms.TextBox connectionStringOrComputerNameTextBox;
		/// <summary>
		/// Chooses the dialog layout and whether the address is checked as a host name or as a URI.
		/// </summary>
		private FFAdminToolCommon.DMSLocation dmsLocation;

		public SharePointSettings(FFAT ffatObject, string uniqueName, IRMSConfigurationReadWrite rmsReadWrite)
		{
		}

		/// <summary>
		/// dmsStatus must not be null, since it is compared through ToString.
		/// </summary>
		public SharePointSettings(RepositoryConnectionsPage connectionsPage, string uniqueName, FFAdminToolCommon.DMSLocation dmsLoc, string dmsStatus)
		{
			InitializeComponent();
			this.connectionsPage = connectionsPage;

			this.dmsLocation = dmsLoc;
			this.uniqueName = uniqueName;
			// Setting the text raises TextChanged, so the OK button's enabled state already
			// matches the initial name.
			repositoryNameTextBox.Text = uniqueName;
			

			// Must run before SetDialogForLocal reads the configuration indexer.
			connectionsPage.ffatCommon.rmsReadWrite.LoadConfiguration();

			if(dmsStatus.ToString() == FFAdminToolCommon.DMSStatus.NotActive.ToString())
			{
				testConnectionButton.Enabled = false;
			}
			else
			{
				testConnectionButton.Enabled = true;
			}

			// Only Local takes the local layout; every other location value takes the remote one.
			if(this.dmsLocation.ToString() == FFAdminToolCommon.DMSLocation.Local.ToString())
			{
				SetDialogForLocal();
			}
			else
			{
				SetDialogForRemote();
			}

			StartPosition = FormStartPosition.CenterParent;
		}

		private void SetDialogForLocal()
		{
			connectionStringOrComputerNameLabel.Text = Constants.connectionStringUri;
			// Reads the key built from the name, e.g. "Docs" gives "Docs.ServerURL".
			connectionStringOrComputerNameTextBox.Text = connectionsPage.ffatCommon.rmsReadWrite[uniqueName + ".ServerURL"];
			locationLabel.Text = Constants.localLocationLabel;
		}

		private void SetDialogForRemote()
		{
			// The remote field shows what ResolveHostNameOrIP returns for the repository name, not
			// a stored URL.
			string ipAddress = connectionsPage.ffatCommon.ResolveHostNameOrIP(uniqueName);
			connectionStringOrComputerNameLabel.Text	= Constants.computerNameOrIPAddress;
			connectionStringOrComputerNameTextBox.Text	= ipAddress;
			locationLabel.Text = Constants.remoteLocationLabel;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SharePointSettings));
			this.SPServerGroupBox = new System.Windows.Forms.GroupBox();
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
			// 
			// SPServerGroupBox
			// 
			this.SPServerGroupBox.Controls.Add(this.locationLabel);
			this.SPServerGroupBox.Controls.Add(this.repositoryTypeTextBox);
			this.SPServerGroupBox.Controls.Add(this.repositoryTypeLabel);
			this.SPServerGroupBox.Controls.Add(this.connectionStringOrComputerNameTextBox);
			this.SPServerGroupBox.Controls.Add(this.connectionStringOrComputerNameLabel);
			this.SPServerGroupBox.Controls.Add(this.repositoryNameTextBox);
			this.SPServerGroupBox.Controls.Add(this.repositoryNameLabel);
			resources.ApplyResources(this.SPServerGroupBox, "SPServerGroupBox");
			this.SPServerGroupBox.Name = "SPServerGroupBox";
			this.helpProvider1.SetShowHelp(this.SPServerGroupBox, ((bool)(resources.GetObject("SPServerGroupBox.ShowHelp"))));
			this.SPServerGroupBox.TabStop = false;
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
			this.helpProvider1.SetHelpKeyword(this.repositoryTypeTextBox, resources.GetString("repositoryTypeTextBox.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.repositoryTypeTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("repositoryTypeTextBox.HelpNavigator"))));
			this.repositoryTypeTextBox.Name = "repositoryTypeTextBox";
			this.helpProvider1.SetShowHelp(this.repositoryTypeTextBox, ((bool)(resources.GetObject("repositoryTypeTextBox.ShowHelp"))));
			// 
			// repositoryTypeLabel
			// 
			resources.ApplyResources(this.repositoryTypeLabel, "repositoryTypeLabel");
			this.repositoryTypeLabel.Name = "repositoryTypeLabel";
			this.helpProvider1.SetShowHelp(this.repositoryTypeLabel, ((bool)(resources.GetObject("repositoryTypeLabel.ShowHelp"))));
			// 
			// connectionStringOrComputerNameTextBox
			// 
			this.helpProvider1.SetHelpKeyword(this.connectionStringOrComputerNameTextBox, resources.GetString("connectionStringOrComputerNameTextBox.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.connectionStringOrComputerNameTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("connectionStringOrComputerNameTextBox.HelpNavigator"))));
			resources.ApplyResources(this.connectionStringOrComputerNameTextBox, "connectionStringOrComputerNameTextBox");
			this.connectionStringOrComputerNameTextBox.Name = "connectionStringOrComputerNameTextBox";
			this.helpProvider1.SetShowHelp(this.connectionStringOrComputerNameTextBox, ((bool)(resources.GetObject("connectionStringOrComputerNameTextBox.ShowHelp"))));
			// 
			// connectionStringOrComputerNameLabel
			// 
			resources.ApplyResources(this.connectionStringOrComputerNameLabel, "connectionStringOrComputerNameLabel");
			this.connectionStringOrComputerNameLabel.Name = "connectionStringOrComputerNameLabel";
			this.helpProvider1.SetShowHelp(this.connectionStringOrComputerNameLabel, ((bool)(resources.GetObject("connectionStringOrComputerNameLabel.ShowHelp"))));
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
			// OKSPButton
			// 
			resources.ApplyResources(this.OKSPButton, "OKSPButton");
			this.helpProvider1.SetHelpKeyword(this.OKSPButton, resources.GetString("OKSPButton.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.OKSPButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("OKSPButton.HelpNavigator"))));
			this.OKSPButton.Name = "OKSPButton";
			this.helpProvider1.SetShowHelp(this.OKSPButton, ((bool)(resources.GetObject("OKSPButton.ShowHelp"))));
			this.OKSPButton.Click += new System.EventHandler(this.OKSPButton_Click);
			// 
			// CancelSPButton
			// 
			this.CancelSPButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.helpProvider1.SetHelpKeyword(this.CancelSPButton, resources.GetString("CancelSPButton.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.CancelSPButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("CancelSPButton.HelpNavigator"))));
			resources.ApplyResources(this.CancelSPButton, "CancelSPButton");
			this.CancelSPButton.Name = "CancelSPButton";
			this.helpProvider1.SetShowHelp(this.CancelSPButton, ((bool)(resources.GetObject("CancelSPButton.ShowHelp"))));
			this.CancelSPButton.Click += new System.EventHandler(this.CancelSPButton_Click);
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
			// SharePointSettings
			// 
			this.AcceptButton = this.OKSPButton;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.CancelSPButton;
			this.Controls.Add(this.testConnectionButton);
			this.Controls.Add(this.CancelSPButton);
			this.Controls.Add(this.OKSPButton);
			this.Controls.Add(this.SPServerGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.helpProvider1.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SharePointSettings";
			this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Load += new System.EventHandler(this.SharePointSettings_Load);
			this.SPServerGroupBox.ResumeLayout(false);
			this.SPServerGroupBox.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		private void OKSPButton_Click(object sender, System.EventArgs e)
		{
			// The name the dialog was opened with (or last saved under), used to find the existing
			// settings to replace.
			string oldRepositoryName			= uniqueName.Trim();
			string newRepositoryName			= repositoryNameTextBox.Text.Trim();
			string connectionStringOrComputerName	= connectionStringOrComputerNameTextBox.Text.Trim();

			
			// Remote requires a valid host name; any other location requires a valid URI. The
			// address is checked before the name, so focus goes to the first failing field and
			// nothing is saved.
			if(this.dmsLocation.Equals(FFAdminToolCommon.DMSLocation.Remote))
			{
				if(!FFAdminToolCommon.IsValidHostName(connectionStringOrComputerName))
				{
					string caption = Constants.invalidUriCaption;
					string message = Constants.invalidUriMessage;
					MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					connectionStringOrComputerNameTextBox.Focus();
					return;
				}
			}
			else
			{
				if(!FFAdminToolCommon.IsValidUri(connectionStringOrComputerName))
				{
					string caption = Constants.invalidUriCaption;
					string message = Constants.invalidUriMessage;
					MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					connectionStringOrComputerNameTextBox.Focus();
					return;
				}	
			}		
		
			if(!FFAdminToolCommon.IsValidRepositoryName(newRepositoryName))
			{
				string caption = Constants.invalidUniqueNameCaption;
				string message = Constants.invalidUniqueNameMessage;
				MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				repositoryNameTextBox.Focus();
				return;
			}
			
			// Location and status come from the stored settings under the old name; name and
			// address are then replaced with the edited values.
			FFAdminToolCommon.ConnectorConfigurationInformation connectionInformation =	ObtainConnectionInformation(oldRepositoryName);
			connectionInformation.dmsName = newRepositoryName;
			connectionInformation.computerNameOrIPAddress = connectionStringOrComputerName;

			connectionInformation.isNetworkInformationSet = false;

			// On a false result the dialog stays open so the user can change the values.
			if(!connectionsPage.ffatCommon.StoreSettingsOnOk(connectionsPage, oldRepositoryName, newRepositoryName, connectionInformation))
			{
				return;
			}

			// Closing the form ends the dialog.
			Close();
		}


		/// <summary>
		/// The button also carries DialogResult.Cancel and is the form's CancelButton, so Escape
		/// ends the dialog the same way.
		/// </summary>
		private void CancelSPButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Validates and saves exactly like OK before testing, so the test runs against settings
		/// that are already stored.
		/// </summary>
		private void testConnectionButton_Click(object sender, System.EventArgs e)
		{
			string executableFileName = "";

			string oldRepositoryName					= uniqueName.Trim();
			string newRepositoryName					= repositoryNameTextBox.Text.Trim();
			string connectionStringOrComputerName		= connectionStringOrComputerNameTextBox.Text.Trim();

			if(this.dmsLocation.Equals(FFAdminToolCommon.DMSLocation.Remote))
			{
				if(!FFAdminToolCommon.IsValidHostName(connectionStringOrComputerName))
				{
					string caption = Constants.invalidUriCaption;
					string message = Constants.invalidUriMessage;
					MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					connectionStringOrComputerNameTextBox.Focus();
					return;
				}
			}
			else
			{
				if(!FFAdminToolCommon.IsValidUri(connectionStringOrComputerName))
				{
					string caption = Constants.invalidUriCaption;
					string message = Constants.invalidUriMessage;
					MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					connectionStringOrComputerNameTextBox.Focus();
					return;
				}	
			}		

			if(!FFAdminToolCommon.IsValidRepositoryName(newRepositoryName))
			{
				string caption = Constants.invalidUniqueNameCaption;
				string message = Constants.invalidUniqueNameMessage;
				MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				repositoryNameTextBox.Focus();
				return;
			}
			
			FFAdminToolCommon.ConnectorConfigurationInformation connectionInformation =	ObtainConnectionInformation(oldRepositoryName);
			connectionInformation.dmsName = newRepositoryName;
			connectionInformation.computerNameOrIPAddress = connectionStringOrComputerName;
			
			connectionInformation.isNetworkInformationSet = false;

			if(!connectionsPage.ffatCommon.StoreSettingsOnOk(connectionsPage, oldRepositoryName, newRepositoryName, connectionInformation))
			{
				return;
			}
			// Later OK or Test clicks must look up the settings under the name just saved, not the
			// one the dialog opened with.
			uniqueName = newRepositoryName;

			// The test URI is built from the address field, not from the stored configuration.
			string newUri = FFAdminToolCommon.ConstructRMSClientConnectionUri(connectionStringOrComputerName);

			TestConnection testConnectionDialog = new TestConnection();

			testConnectionDialog = new TestConnection(executableFileName, newUri, newRepositoryName);
			testConnectionDialog.ShowDialog();
		}

		private void SharePointSettings_Load(object sender, System.EventArgs e)
		{
            // Turns the resource help file name into a path under the application's startup
            // folder.
            helpProvider1.HelpNamespace = System.Windows.Forms.Application.StartupPath + "\\" + helpProvider1.HelpNamespace;
		}

		/// <summary>
		/// Builds settings for a SharePoint repository, taking the address from the text box and
		/// location and status from the stored configuration under the given name. Client
		/// configuration is always written; server configuration only when the stored location is
		/// Local.
		/// </summary>
		public FFAdminToolCommon.ConnectorConfigurationInformation ObtainConnectionInformation(string uniqueRepositoryName)
		{
			
			FFAdminToolCommon.ConnectorConfigurationInformation connectionInformation =	new FFAdminToolCommon.ConnectorConfigurationInformation();
			connectionInformation.dmsName					= uniqueRepositoryName;
			connectionInformation.computerNameOrIPAddress	= connectionStringOrComputerNameTextBox.Text.Trim();
			connectionInformation.dmsType					= FFAdminToolCommon.DMSType.SharePoint;
			connectionInformation.dmsLocation				= connectionsPage.ffatCommon.ResolveDMSLocation(uniqueRepositoryName);
			connectionInformation.status					= connectionsPage.ffatCommon.ResolveDMSStatus(uniqueRepositoryName);
			connectionInformation.writeClientConfiguration	= true;

			if(connectionInformation.dmsLocation.ToString() == FFAdminToolCommon.DMSLocation.Local.ToString())
			{
				connectionInformation.writeServerConfiguration = true;
			}
			else
			{
				connectionInformation.writeServerConfiguration = false;
			}

			return connectionInformation;
		}
		
		/// <summary>
		/// Only an empty box disables OK; text of spaces alone still enables it and is rejected
		/// later by IsValidRepositoryName.
		/// </summary>
		private void repositoryNameTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if(repositoryNameTextBox.Text.Length == 0)
			{
				OKSPButton.Enabled = false;
			}
			else
			{
				OKSPButton.Enabled = true;
			}
		}
	}
}
