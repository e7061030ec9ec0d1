/*
 * Edits one document-library repository connection, keyed by a unique name, in a fixed dialog. The
 * constructor loads the shared configuration through the connections page. It then fills the host
 * field either from stored configuration (local, read-only) or from ResolveHostNameOrIP (remote,
 * editable). OK validates the host and the repository name, builds settings from the fields and
 * the resolved location and status, and passes them to StoreSettingsOnOk. The dialog disposes
 * itself only if storing succeeds. Test Connection validates the host, builds a client URI and
 * opens a separate TestConnection dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
namespace Obrefen.CalveLor.FFAdminTool
{
	public class DocumentLib : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button OKDLButton;
		private System.Windows.Forms.Button CancelDLButton;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Configuration key for this repository, fixed at construction. The name text box may be
		/// edited, but lookups and the store call keep using this key.
		/// </summary>
		private String uniqueName;
		private System.Windows.Forms.Button testConnectionButton;
		private System.Windows.Forms.GroupBox repositoryConnectionGroup;
		private System.Windows.Forms.Label computerNameOrIPAddressLabel;
		private System.Windows.Forms.Label repositoryNameLabel;
		private System.Windows.Forms.TextBox repositoryNameTextBox;
		private System.Windows.Forms.Label repositoryTypeLabel;
		private System.Windows.Forms.Label locationLabel;
		private System.Windows.Forms.TextBox computerNameOrIPAddressTextBox;
		private System.Windows.Forms.HelpProvider helpProvider1;
		/// <summary>
		/// Its ffatCommon supplies the configuration reader/writer, the resolvers and the store
		/// routine used throughout this dialog.
		/// </summary>
		public RepositoryConnectionsPage connectionsPage;
		private System.Windows.Forms.TextBox repositoryTypeTextBox;
		private FFAdminToolCommon.DMSLocation dmsLocation;
		public DocumentLib(FFAT ffatObject, String uniqueName, Obrefen.CalveLor.Rms.Configuration.IRMSConfigurationReadWrite rmsReadWrite)
		{
		}
		public DocumentLib(RepositoryConnectionsPage connectionsPage, String uniqueName, FFAdminToolCommon.DMSLocation dmsLoc)
		{

			InitializeComponent();
			this.connectionsPage = connectionsPage;
			dmsLocation = dmsLoc;
			this.uniqueName = uniqueName;
			// Assigning Text here fires repositoryNameTextBox_TextChanged, so the OK button's
			// enabled state follows the initial name.
			repositoryNameTextBox.Text = uniqueName;
			// Must run before SetDialogForLocal, which reads the host from this configuration.
			this.connectionsPage.ffatCommon.rmsReadWrite.LoadConfiguration();
			// Enum values are compared by their names, so only Local takes the first branch and
			// every other location is treated as remote.
			if (this.dmsLocation.ToString() == FFAdminToolCommon.DMSLocation.Local.ToString())
			{
				SetDialogForLocal();
			}
			else
			{
				SetDialogForRemote();
			}
			

		}
		/// <summary>
		/// Reads the host from key "&lt;uniqueName&gt;.ServerName", for example "Lib1.ServerName"
		/// for unique name "Lib1", and locks the field against editing.
		/// </summary>
		public void SetDialogForLocal()
		{
			computerNameOrIPAddressTextBox.Enabled = false;
			computerNameOrIPAddressTextBox.Text = connectionsPage.ffatCommon.rmsReadWrite[this.uniqueName + ".ServerName"];
			locationLabel.Text = Constants.localLocationLabel;
		}
		public void SetDialogForRemote()
		{
			// Unlike the local case, the host is resolved through ffatCommon rather than read from
			// a configuration key, and the user may change it.
			String ipAddress = connectionsPage.ffatCommon.ResolveHostNameOrIP(this.uniqueName);
			computerNameOrIPAddressTextBox.Text = ipAddress;
			computerNameOrIPAddressTextBox.Enabled = true;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DocumentLib));
			this.repositoryConnectionGroup = new System.Windows.Forms.GroupBox();
			this.locationLabel = new System.Windows.Forms.Label();
			this.repositoryTypeTextBox = new System.Windows.Forms.TextBox();
			this.repositoryTypeLabel = new System.Windows.Forms.Label();
			this.repositoryNameTextBox = new System.Windows.Forms.TextBox();
			this.repositoryNameLabel = new System.Windows.Forms.Label();
			this.computerNameOrIPAddressLabel = new System.Windows.Forms.Label();
			this.computerNameOrIPAddressTextBox = new System.Windows.Forms.TextBox();
			this.OKDLButton = new System.Windows.Forms.Button();
			this.CancelDLButton = new System.Windows.Forms.Button();
			this.testConnectionButton = new System.Windows.Forms.Button();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.repositoryConnectionGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// repositoryConnectionGroup
			// 
			this.repositoryConnectionGroup.AccessibleDescription = resources.GetString("repositoryConnectionGroup.AccessibleDescription");
			this.repositoryConnectionGroup.AccessibleName = resources.GetString("repositoryConnectionGroup.AccessibleName");
			this.repositoryConnectionGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("repositoryConnectionGroup.Anchor")));
			this.repositoryConnectionGroup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("repositoryConnectionGroup.BackgroundImage")));
			this.repositoryConnectionGroup.Controls.Add(this.locationLabel);
			this.repositoryConnectionGroup.Controls.Add(this.repositoryTypeTextBox);
			this.repositoryConnectionGroup.Controls.Add(this.repositoryTypeLabel);
			this.repositoryConnectionGroup.Controls.Add(this.repositoryNameTextBox);
			this.repositoryConnectionGroup.Controls.Add(this.repositoryNameLabel);
			this.repositoryConnectionGroup.Controls.Add(this.computerNameOrIPAddressLabel);
			this.repositoryConnectionGroup.Controls.Add(this.computerNameOrIPAddressTextBox);
			this.repositoryConnectionGroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("repositoryConnectionGroup.Dock")));
			this.repositoryConnectionGroup.Enabled = ((bool)(resources.GetObject("repositoryConnectionGroup.Enabled")));
			this.repositoryConnectionGroup.Font = ((System.Drawing.Font)(resources.GetObject("repositoryConnectionGroup.Font")));
			this.helpProvider1.SetHelpKeyword(this.repositoryConnectionGroup, resources.GetString("repositoryConnectionGroup.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.repositoryConnectionGroup, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("repositoryConnectionGroup.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.repositoryConnectionGroup, resources.GetString("repositoryConnectionGroup.HelpString"));
			this.repositoryConnectionGroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("repositoryConnectionGroup.ImeMode")));
			this.repositoryConnectionGroup.Location = ((System.Drawing.Point)(resources.GetObject("repositoryConnectionGroup.Location")));
			this.repositoryConnectionGroup.Name = "repositoryConnectionGroup";
			this.repositoryConnectionGroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("repositoryConnectionGroup.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.repositoryConnectionGroup, ((bool)(resources.GetObject("repositoryConnectionGroup.ShowHelp"))));
			this.repositoryConnectionGroup.Size = ((System.Drawing.Size)(resources.GetObject("repositoryConnectionGroup.Size")));
			this.repositoryConnectionGroup.TabIndex = ((int)(resources.GetObject("repositoryConnectionGroup.TabIndex")));
			this.repositoryConnectionGroup.TabStop = false;
			this.repositoryConnectionGroup.Text = resources.GetString("repositoryConnectionGroup.Text");
			this.repositoryConnectionGroup.Visible = ((bool)(resources.GetObject("repositoryConnectionGroup.Visible")));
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
			// computerNameOrIPAddressLabel
			// 
			this.computerNameOrIPAddressLabel.AccessibleDescription = resources.GetString("computerNameOrIPAddressLabel.AccessibleDescription");
			this.computerNameOrIPAddressLabel.AccessibleName = resources.GetString("computerNameOrIPAddressLabel.AccessibleName");
			this.computerNameOrIPAddressLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("computerNameOrIPAddressLabel.Anchor")));
			this.computerNameOrIPAddressLabel.AutoSize = ((bool)(resources.GetObject("computerNameOrIPAddressLabel.AutoSize")));
			this.computerNameOrIPAddressLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("computerNameOrIPAddressLabel.Dock")));
			this.computerNameOrIPAddressLabel.Enabled = ((bool)(resources.GetObject("computerNameOrIPAddressLabel.Enabled")));
			this.computerNameOrIPAddressLabel.Font = ((System.Drawing.Font)(resources.GetObject("computerNameOrIPAddressLabel.Font")));
			this.helpProvider1.SetHelpKeyword(this.computerNameOrIPAddressLabel, resources.GetString("computerNameOrIPAddressLabel.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.computerNameOrIPAddressLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("computerNameOrIPAddressLabel.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.computerNameOrIPAddressLabel, resources.GetString("computerNameOrIPAddressLabel.HelpString"));
			this.computerNameOrIPAddressLabel.Image = ((System.Drawing.Image)(resources.GetObject("computerNameOrIPAddressLabel.Image")));
			this.computerNameOrIPAddressLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("computerNameOrIPAddressLabel.ImageAlign")));
			this.computerNameOrIPAddressLabel.ImageIndex = ((int)(resources.GetObject("computerNameOrIPAddressLabel.ImageIndex")));
			this.computerNameOrIPAddressLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("computerNameOrIPAddressLabel.ImeMode")));
			this.computerNameOrIPAddressLabel.Location = ((System.Drawing.Point)(resources.GetObject("computerNameOrIPAddressLabel.Location")));
			this.computerNameOrIPAddressLabel.Name = "computerNameOrIPAddressLabel";
			this.computerNameOrIPAddressLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("computerNameOrIPAddressLabel.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.computerNameOrIPAddressLabel, ((bool)(resources.GetObject("computerNameOrIPAddressLabel.ShowHelp"))));
			this.computerNameOrIPAddressLabel.Size = ((System.Drawing.Size)(resources.GetObject("computerNameOrIPAddressLabel.Size")));
			this.computerNameOrIPAddressLabel.TabIndex = ((int)(resources.GetObject("computerNameOrIPAddressLabel.TabIndex")));
			this.computerNameOrIPAddressLabel.Text = resources.GetString("computerNameOrIPAddressLabel.Text");
			this.computerNameOrIPAddressLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("computerNameOrIPAddressLabel.TextAlign")));
			this.computerNameOrIPAddressLabel.Visible = ((bool)(resources.GetObject("computerNameOrIPAddressLabel.Visible")));
			// 
			// computerNameOrIPAddressTextBox
			// 
			this.computerNameOrIPAddressTextBox.AccessibleDescription = resources.GetString("computerNameOrIPAddressTextBox.AccessibleDescription");
			this.computerNameOrIPAddressTextBox.AccessibleName = resources.GetString("computerNameOrIPAddressTextBox.AccessibleName");
			this.computerNameOrIPAddressTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("computerNameOrIPAddressTextBox.Anchor")));
			this.computerNameOrIPAddressTextBox.AutoSize = ((bool)(resources.GetObject("computerNameOrIPAddressTextBox.AutoSize")));
			this.computerNameOrIPAddressTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("computerNameOrIPAddressTextBox.BackgroundImage")));
			this.computerNameOrIPAddressTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("computerNameOrIPAddressTextBox.Dock")));
			this.computerNameOrIPAddressTextBox.Enabled = ((bool)(resources.GetObject("computerNameOrIPAddressTextBox.Enabled")));
			this.computerNameOrIPAddressTextBox.Font = ((System.Drawing.Font)(resources.GetObject("computerNameOrIPAddressTextBox.Font")));
			this.helpProvider1.SetHelpKeyword(this.computerNameOrIPAddressTextBox, resources.GetString("computerNameOrIPAddressTextBox.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.computerNameOrIPAddressTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("computerNameOrIPAddressTextBox.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.computerNameOrIPAddressTextBox, resources.GetString("computerNameOrIPAddressTextBox.HelpString"));
			this.computerNameOrIPAddressTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("computerNameOrIPAddressTextBox.ImeMode")));
			this.computerNameOrIPAddressTextBox.Location = ((System.Drawing.Point)(resources.GetObject("computerNameOrIPAddressTextBox.Location")));
			this.computerNameOrIPAddressTextBox.MaxLength = ((int)(resources.GetObject("computerNameOrIPAddressTextBox.MaxLength")));
			this.computerNameOrIPAddressTextBox.Multiline = ((bool)(resources.GetObject("computerNameOrIPAddressTextBox.Multiline")));
			this.computerNameOrIPAddressTextBox.Name = "computerNameOrIPAddressTextBox";
			this.computerNameOrIPAddressTextBox.PasswordChar = ((char)(resources.GetObject("computerNameOrIPAddressTextBox.PasswordChar")));
			this.computerNameOrIPAddressTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("computerNameOrIPAddressTextBox.RightToLeft")));
			this.computerNameOrIPAddressTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("computerNameOrIPAddressTextBox.ScrollBars")));
			this.helpProvider1.SetShowHelp(this.computerNameOrIPAddressTextBox, ((bool)(resources.GetObject("computerNameOrIPAddressTextBox.ShowHelp"))));
			this.computerNameOrIPAddressTextBox.Size = ((System.Drawing.Size)(resources.GetObject("computerNameOrIPAddressTextBox.Size")));
			this.computerNameOrIPAddressTextBox.TabIndex = ((int)(resources.GetObject("computerNameOrIPAddressTextBox.TabIndex")));
			this.computerNameOrIPAddressTextBox.Text = resources.GetString("computerNameOrIPAddressTextBox.Text");
			this.computerNameOrIPAddressTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("computerNameOrIPAddressTextBox.TextAlign")));
			this.computerNameOrIPAddressTextBox.Visible = ((bool)(resources.GetObject("computerNameOrIPAddressTextBox.Visible")));
			this.computerNameOrIPAddressTextBox.WordWrap = ((bool)(resources.GetObject("computerNameOrIPAddressTextBox.WordWrap")));
			// 
			// OKDLButton
			// 
			this.OKDLButton.AccessibleDescription = resources.GetString("OKDLButton.AccessibleDescription");
			this.OKDLButton.AccessibleName = resources.GetString("OKDLButton.AccessibleName");
			this.OKDLButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("OKDLButton.Anchor")));
			this.OKDLButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("OKDLButton.BackgroundImage")));
			this.OKDLButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.OKDLButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("OKDLButton.Dock")));
			this.OKDLButton.Enabled = ((bool)(resources.GetObject("OKDLButton.Enabled")));
			this.OKDLButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("OKDLButton.FlatStyle")));
			this.OKDLButton.Font = ((System.Drawing.Font)(resources.GetObject("OKDLButton.Font")));
			this.helpProvider1.SetHelpKeyword(this.OKDLButton, resources.GetString("OKDLButton.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.OKDLButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("OKDLButton.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.OKDLButton, resources.GetString("OKDLButton.HelpString"));
			this.OKDLButton.Image = ((System.Drawing.Image)(resources.GetObject("OKDLButton.Image")));
			this.OKDLButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("OKDLButton.ImageAlign")));
			this.OKDLButton.ImageIndex = ((int)(resources.GetObject("OKDLButton.ImageIndex")));
			this.OKDLButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("OKDLButton.ImeMode")));
			this.OKDLButton.Location = ((System.Drawing.Point)(resources.GetObject("OKDLButton.Location")));
			this.OKDLButton.Name = "OKDLButton";
			this.OKDLButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("OKDLButton.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.OKDLButton, ((bool)(resources.GetObject("OKDLButton.ShowHelp"))));
			this.OKDLButton.Size = ((System.Drawing.Size)(resources.GetObject("OKDLButton.Size")));
			this.OKDLButton.TabIndex = ((int)(resources.GetObject("OKDLButton.TabIndex")));
			this.OKDLButton.Text = resources.GetString("OKDLButton.Text");
			this.OKDLButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("OKDLButton.TextAlign")));
			this.OKDLButton.Visible = ((bool)(resources.GetObject("OKDLButton.Visible")));
			this.OKDLButton.Click += new System.EventHandler(this.OKDLButton_Click);
			// 
			// CancelDLButton
			// 
			this.CancelDLButton.AccessibleDescription = resources.GetString("CancelDLButton.AccessibleDescription");
			this.CancelDLButton.AccessibleName = resources.GetString("CancelDLButton.AccessibleName");
			this.CancelDLButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CancelDLButton.Anchor")));
			this.CancelDLButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CancelDLButton.BackgroundImage")));
			this.CancelDLButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelDLButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CancelDLButton.Dock")));
			this.CancelDLButton.Enabled = ((bool)(resources.GetObject("CancelDLButton.Enabled")));
			this.CancelDLButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CancelDLButton.FlatStyle")));
			this.CancelDLButton.Font = ((System.Drawing.Font)(resources.GetObject("CancelDLButton.Font")));
			this.helpProvider1.SetHelpKeyword(this.CancelDLButton, resources.GetString("CancelDLButton.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.CancelDLButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("CancelDLButton.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.CancelDLButton, resources.GetString("CancelDLButton.HelpString"));
			this.CancelDLButton.Image = ((System.Drawing.Image)(resources.GetObject("CancelDLButton.Image")));
			this.CancelDLButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CancelDLButton.ImageAlign")));
			this.CancelDLButton.ImageIndex = ((int)(resources.GetObject("CancelDLButton.ImageIndex")));
			this.CancelDLButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CancelDLButton.ImeMode")));
			this.CancelDLButton.Location = ((System.Drawing.Point)(resources.GetObject("CancelDLButton.Location")));
			this.CancelDLButton.Name = "CancelDLButton";
			this.CancelDLButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CancelDLButton.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.CancelDLButton, ((bool)(resources.GetObject("CancelDLButton.ShowHelp"))));
			this.CancelDLButton.Size = ((System.Drawing.Size)(resources.GetObject("CancelDLButton.Size")));
			this.CancelDLButton.TabIndex = ((int)(resources.GetObject("CancelDLButton.TabIndex")));
			this.CancelDLButton.Text = resources.GetString("CancelDLButton.Text");
			this.CancelDLButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CancelDLButton.TextAlign")));
			this.CancelDLButton.Visible = ((bool)(resources.GetObject("CancelDLButton.Visible")));
			this.CancelDLButton.Click += new System.EventHandler(this.CancelDLButton_Click);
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
			// DocumentLib
			// 
			this.AcceptButton = this.OKDLButton;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.CancelDLButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.testConnectionButton);
			this.Controls.Add(this.CancelDLButton);
			this.Controls.Add(this.OKDLButton);
			this.Controls.Add(this.repositoryConnectionGroup);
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
			this.Name = "DocumentLib";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.DocumentLib_Load);
			this.repositoryConnectionGroup.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		private void OKDLButton_Click(object sender, System.EventArgs e)
		{
			string uniqueRepositoryName = uniqueName.Trim();
			String dmsName = repositoryNameTextBox.Text.Trim();
			String computerName = computerNameOrIPAddressTextBox.Text.Trim();
			// The host is checked before the name, so when both are invalid only the host warning
			// appears and focus goes to the host field.
			if (!FFAdminToolCommon.IsValidHostName(computerName))
			{

			    string caption = Constants.invalidHostNameCaption;
			    string message = Constants.invalidHostNameMessage;
			    MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				computerNameOrIPAddressTextBox.Focus();
				return;
			}
			if(!FFAdminToolCommon.IsValidRepositoryName(dmsName))
			{
				string caption = Constants.invalidUniqueNameCaption;
				string message = Constants.invalidUniqueNameMessage;
				MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning); 
				repositoryNameTextBox.Focus();
				return;
			}

			// The builder sets dmsName to the unique key; the next line replaces it with the
			// edited name, while the store call still receives the key separately.
			FFAdminToolCommon.ConnectorConfigurationInformation newSettings = 
				ObtainConnectionInformation(uniqueRepositoryName);
			newSettings.dmsName = dmsName;
			newSettings.computerNameOrIPAddress = computerName;
			newSettings.isNetworkInformationSet = false;
			// Try saving it.
			if(connectionsPage.ffatCommon.StoreSettingsOnOk(connectionsPage, 
				uniqueRepositoryName, dmsName, newSettings) == false)
				return;
			// This should dismiss the dialog box and be the end of this procedure.
			this.Dispose(true);
		}

		private void CancelDLButton_Click(object sender, System.EventArgs e)
		{
			// This should dismiss the dialog box and be the end of this procedure.
			this.Dispose(true);
		}

		private void testConnectionButton_Click(object sender, System.EventArgs e)
		{
			String computerName = computerNameOrIPAddressTextBox.Text.Trim();
			// Passed to TestConnection as an empty address; only the URI built from the host
			// carries the target.
			String connectionAddress = "";
			String dmsName = repositoryNameTextBox.Text;
			if(!FFAdminToolCommon.IsValidHostName(computerName))
			{

			    string caption = Constants.invalidHostNameCaption;
			    string message = Constants.invalidHostNameMessage;
			    MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return;
			}
			String connectionUri = FFAdminToolCommon.ConstructRMSClientConnectionUri
				(computerName);
			TestConnection tc = new TestConnection();
			tc = new TestConnection(connectionAddress, connectionUri, dmsName);
			tc.ShowDialog();
		}
		/// <summary>
		/// Client configuration is always marked for writing, but server configuration only when
		/// the location resolved from configuration is Local. That resolved location can differ
		/// from the dmsLocation this dialog was opened with.
		/// </summary>
		public FFAdminToolCommon.ConnectorConfigurationInformation 
			ObtainConnectionInformation(String uniqueRepositoryName)
		{
			FFAdminToolCommon.ConnectorConfigurationInformation 
				connectionInformation = new FFAdminToolCommon.ConnectorConfigurationInformation();
			connectionInformation.dmsName = uniqueRepositoryName;
			connectionInformation.computerNameOrIPAddress =
				computerNameOrIPAddressTextBox.Text.Trim();
			connectionInformation.dmsType = FFAdminToolCommon.DMSType.DocumentLibrary;
			connectionInformation.dmsLocation= 
				connectionsPage.ffatCommon.ResolveDMSLocation(uniqueRepositoryName);
			connectionInformation.status = 
				connectionsPage.ffatCommon.ResolveDMSStatus(uniqueRepositoryName);
			connectionInformation.writeClientConfiguration = true;
			if(connectionInformation.dmsLocation.ToString() == 
				FFAdminToolCommon.DMSLocation.Local.ToString())
				connectionInformation.writeServerConfiguration = true;
			else
				connectionInformation.writeServerConfiguration = false;
			
			return connectionInformation;

		}

		private void repositoryNameTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Only a truly empty name disables OK; whitespace-only text leaves it enabled and is
			// left to the trim and IsValidRepositoryName check on OK.
			if(this.repositoryNameTextBox.Text.Length == 0)
			{
				OKDLButton.Enabled = false;
				return;
			}
			else
				OKDLButton.Enabled = true;
		}

		private void DocumentLib_Load(object sender, System.EventArgs e)
		{
			// Turns the resource-supplied help file name into a path under the startup folder,
			// e.g. "x.chm" becomes "<StartupPath>\x.chm".
			helpProvider1.HelpNamespace= Application.StartupPath + "\\" +
				helpProvider1.HelpNamespace;
			
		}

	}
}
