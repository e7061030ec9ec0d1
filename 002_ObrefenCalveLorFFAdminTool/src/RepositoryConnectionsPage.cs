/*
 * Lists the configured repository connections and lets the admin add, edit, remove, test and
 * activate them, or choose not to connect at all. DisplayServersInListView rebuilds the rows from
 * the keys in ffatCommon.serverURLProperties. Each action writes to that store, saved to
 * Constants.propertyFile, and often to ffatCommon.rmsReadWrite, saved by StoreConfiguration, and
 * then rebuilds the list. The two radio buttons write a ClientNewRepositoryValues to the registry
 * key wrapper at once and mirror it in currentRegistryKeyValue. ApplyChanges writes it again only
 * while ApplyStateChanged is set. The constructor must create ffatCommon before
 * UpdateRepositorySelection reads it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Obrefen.CalveLor.SharedClientUI;


namespace Obrefen.CalveLor.FFAdminTool
{
	/// <summary>
	/// Summary description for RepositoryConnectionsPage.
	/// </summary>
	public class RepositoryConnectionsPage : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox rmsServerURLBox;
		/// <summary>
		/// Columns are added in the order name, type, location, status, so SubItems[0] to
		/// SubItems[3] hold those values; later code reads SubItems[1] as the type label and
		/// SubItems[2] as the location label.
		/// </summary>
		private Obrefen.CalveLor.SharedClientUI.ListViewEx repositoryConnectionsListView;
		private System.Windows.Forms.ColumnHeader repositoryName;
		private System.Windows.Forms.ColumnHeader repositoryType;
		private System.Windows.Forms.ColumnHeader status;
		private System.Windows.Forms.Button setActiveButton;
		private System.Windows.Forms.Button testButton;
		private System.Windows.Forms.Button SettingsServerURLButton;
		private System.Windows.Forms.Button removeServerURLButton;
		private System.Windows.Forms.Button addServerURLButton;
		/// <summary>
		/// Stays null unless something assigns it; Dispose checks for null before disposing it.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ColumnHeader repositoryLocation;
		private System.Windows.Forms.Label repositoriesLabel;
		private System.Windows.Forms.RadioButton connectToRepositoriesRadioButton;
		private System.Windows.Forms.RadioButton doNotConnectToRepositoriesRadioButton;
		
		
		// private variables

		private obrefen.dgpcmncs.RegistryConfiguration.ClientNewRepositoryValues CurrentRegistryKeyValue; 
		/// <summary>
		/// Gate for ApplyChanges: the registry value is rewritten on apply only while this is true;
		/// radio changes after setup and the wired apply handler set it, and the constructor clears
		/// it.
		/// </summary>
		private bool ApplyStateChanged = false;
		
		/// <summary>
		/// Stays false while the constructor runs UpdateRepositorySelection, so radio
		/// CheckedChanged events raised during setup do not mark the page as changed.
		/// </summary>
		private bool initialSetupOccurred = false; // control the opperations of the radio buttons

		private FFAT ffat;
		
		private System.Windows.Forms.Button applyButton;
		private System.Windows.Forms.GroupBox groupBox1;
		private HelpProvider helpProvider1;

		/// <summary>
		/// Public and created once per page in the constructor; the same instance is handed to the
		/// new-connection wizard, so both work on one serverURLProperties and one rmsReadWrite.
		/// </summary>
		public FFAdminToolCommon ffatCommon;
		



		// properties

		public obrefen.dgpcmncs.RegistryConfiguration.ClientNewRepositoryValues currentRegistryKeyValue
		{
			get { return CurrentRegistryKeyValue; }
			set { CurrentRegistryKeyValue = value; }
		}


		/// <summary>
		/// Public access to the same flag that ApplyChanges checks.
		/// </summary>
		public bool applyStateChanged
		{
			get { return ApplyStateChanged; }
			set { ApplyStateChanged = value; }
		}
		

		
		public RepositoryConnectionsPage(FFAT ffat)
		{
			// This call is required by the Windows.Forms Designer.

			// Required designer variable.
			
			InitializeComponent();

			// set ffat

			this.ffatCommon = new FFAdminToolCommon();
			// ffatCommon must exist before the next call, because UpdateRepositorySelection
			// rebuilds the list from ffatCommon.serverURLProperties.
			this.ffat = ffat;
			 
			// Setting the radio buttons here raises their CheckedChanged handlers, which can
			// already write the registry key; they skip the change flag only because
			// initialSetupOccurred is still false.
			UpdateRepositorySelection();
			// Clears any flag set during setup, so the page starts unchanged.
			ApplyStateChanged = false;

			// From here on, radio button changes count as user changes that ApplyChanges must
			// write.
			initialSetupOccurred = true;
			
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
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RepositoryConnectionsPage));
			this.rmsServerURLBox = new System.Windows.Forms.GroupBox();
			this.repositoryConnectionsListView = new Obrefen.CalveLor.SharedClientUI.ListViewEx();
			this.repositoryName = new System.Windows.Forms.ColumnHeader();
			this.repositoryType = new System.Windows.Forms.ColumnHeader();
			this.repositoryLocation = new System.Windows.Forms.ColumnHeader();
			this.status = new System.Windows.Forms.ColumnHeader();
			this.repositoriesLabel = new System.Windows.Forms.Label();
			this.connectToRepositoriesRadioButton = new System.Windows.Forms.RadioButton();
			this.setActiveButton = new System.Windows.Forms.Button();
			this.testButton = new System.Windows.Forms.Button();
			this.SettingsServerURLButton = new System.Windows.Forms.Button();
			this.removeServerURLButton = new System.Windows.Forms.Button();
			this.addServerURLButton = new System.Windows.Forms.Button();
			this.doNotConnectToRepositoriesRadioButton = new System.Windows.Forms.RadioButton();
			this.applyButton = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.rmsServerURLBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// rmsServerURLBox
			// 
			this.rmsServerURLBox.Controls.Add(this.repositoryConnectionsListView);
			this.rmsServerURLBox.Controls.Add(this.repositoriesLabel);
			resources.ApplyResources(this.rmsServerURLBox, "rmsServerURLBox");
			this.rmsServerURLBox.Name = "rmsServerURLBox";
			this.helpProvider1.SetShowHelp(this.rmsServerURLBox, ((bool)(resources.GetObject("rmsServerURLBox.ShowHelp"))));
			this.rmsServerURLBox.TabStop = false;
			// 
			// repositoryConnectionsListView
			// 
			this.repositoryConnectionsListView.BackColor = System.Drawing.SystemColors.Window;
			this.repositoryConnectionsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																											this.repositoryName,
																											this.repositoryType,
																											this.repositoryLocation,
																											this.status});
			this.repositoryConnectionsListView.ForeColor = System.Drawing.SystemColors.WindowText;
			this.repositoryConnectionsListView.FullRowSelect = true;
			this.helpProvider1.SetHelpKeyword(this.repositoryConnectionsListView, resources.GetString("repositoryConnectionsListView.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.repositoryConnectionsListView, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("repositoryConnectionsListView.HelpNavigator"))));
			this.repositoryConnectionsListView.HideSelection = false;
			resources.ApplyResources(this.repositoryConnectionsListView, "repositoryConnectionsListView");
			this.repositoryConnectionsListView.MultiSelect = false;
			this.repositoryConnectionsListView.Name = "repositoryConnectionsListView";
			this.helpProvider1.SetShowHelp(this.repositoryConnectionsListView, ((bool)(resources.GetObject("repositoryConnectionsListView.ShowHelp"))));
			this.repositoryConnectionsListView.UseCompatibleStateImageBehavior = false;
			this.repositoryConnectionsListView.View = System.Windows.Forms.View.Details;
			this.repositoryConnectionsListView.DoubleClick += new System.EventHandler(this.SettingsServerURLButton_Click);
			this.repositoryConnectionsListView.SelectedIndexChanged += new System.EventHandler(this.SelectIndex_Changed);
			this.repositoryConnectionsListView.Click += new System.EventHandler(this.SelectIndex_Changed);
			// 
			// repositoryName
			// 
			resources.ApplyResources(this.repositoryName, "repositoryName");
			// 
			// repositoryType
			// 
			resources.ApplyResources(this.repositoryType, "repositoryType");
			// 
			// repositoryLocation
			// 
			resources.ApplyResources(this.repositoryLocation, "repositoryLocation");
			// 
			// status
			// 
			resources.ApplyResources(this.status, "status");
			// 
			// repositoriesLabel
			// 
			resources.ApplyResources(this.repositoriesLabel, "repositoriesLabel");
			this.repositoriesLabel.Name = "repositoriesLabel";
			this.helpProvider1.SetShowHelp(this.repositoriesLabel, ((bool)(resources.GetObject("repositoriesLabel.ShowHelp"))));
			// 
			// connectToRepositoriesRadioButton
			// 
			this.helpProvider1.SetHelpKeyword(this.connectToRepositoriesRadioButton, resources.GetString("connectToRepositoriesRadioButton.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.connectToRepositoriesRadioButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("connectToRepositoriesRadioButton.HelpNavigator"))));
			resources.ApplyResources(this.connectToRepositoriesRadioButton, "connectToRepositoriesRadioButton");
			this.connectToRepositoriesRadioButton.Name = "connectToRepositoriesRadioButton";
			this.helpProvider1.SetShowHelp(this.connectToRepositoriesRadioButton, ((bool)(resources.GetObject("connectToRepositoriesRadioButton.ShowHelp"))));
			this.connectToRepositoriesRadioButton.CheckedChanged += new System.EventHandler(this.connectToRepositoriesRadioButton_CheckedChanged);
			// 
			// setActiveButton
			// 
			resources.ApplyResources(this.setActiveButton, "setActiveButton");
			this.helpProvider1.SetHelpKeyword(this.setActiveButton, resources.GetString("setActiveButton.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.setActiveButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("setActiveButton.HelpNavigator"))));
			this.setActiveButton.Name = "setActiveButton";
			this.helpProvider1.SetShowHelp(this.setActiveButton, ((bool)(resources.GetObject("setActiveButton.ShowHelp"))));
			this.setActiveButton.Click += new System.EventHandler(this.setActiveButton_Click);
			// 
			// testButton
			// 
			this.helpProvider1.SetHelpKeyword(this.testButton, resources.GetString("testButton.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.testButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("testButton.HelpNavigator"))));
			resources.ApplyResources(this.testButton, "testButton");
			this.testButton.Name = "testButton";
			this.helpProvider1.SetShowHelp(this.testButton, ((bool)(resources.GetObject("testButton.ShowHelp"))));
			this.testButton.Click += new System.EventHandler(this.testButton_Click);
			// 
			// SettingsServerURLButton
			// 
			this.helpProvider1.SetHelpKeyword(this.SettingsServerURLButton, resources.GetString("SettingsServerURLButton.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.SettingsServerURLButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("SettingsServerURLButton.HelpNavigator"))));
			resources.ApplyResources(this.SettingsServerURLButton, "SettingsServerURLButton");
			this.SettingsServerURLButton.Name = "SettingsServerURLButton";
			this.helpProvider1.SetShowHelp(this.SettingsServerURLButton, ((bool)(resources.GetObject("SettingsServerURLButton.ShowHelp"))));
			this.SettingsServerURLButton.Click += new System.EventHandler(this.SettingsServerURLButton_Click);
			// 
			// removeServerURLButton
			// 
			this.helpProvider1.SetHelpKeyword(this.removeServerURLButton, resources.GetString("removeServerURLButton.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.removeServerURLButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("removeServerURLButton.HelpNavigator"))));
			resources.ApplyResources(this.removeServerURLButton, "removeServerURLButton");
			this.removeServerURLButton.Name = "removeServerURLButton";
			this.helpProvider1.SetShowHelp(this.removeServerURLButton, ((bool)(resources.GetObject("removeServerURLButton.ShowHelp"))));
			this.removeServerURLButton.Click += new System.EventHandler(this.removeServerURLButton_Click);
			// 
			// addServerURLButton
			// 
			this.helpProvider1.SetHelpKeyword(this.addServerURLButton, resources.GetString("addServerURLButton.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.addServerURLButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("addServerURLButton.HelpNavigator"))));
			resources.ApplyResources(this.addServerURLButton, "addServerURLButton");
			this.addServerURLButton.Name = "addServerURLButton";
			this.helpProvider1.SetShowHelp(this.addServerURLButton, ((bool)(resources.GetObject("addServerURLButton.ShowHelp"))));
			this.addServerURLButton.Click += new System.EventHandler(this.addServerURLButton_Click);
			// 
			// doNotConnectToRepositoriesRadioButton
			// 
			this.helpProvider1.SetHelpKeyword(this.doNotConnectToRepositoriesRadioButton, resources.GetString("doNotConnectToRepositoriesRadioButton.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.doNotConnectToRepositoriesRadioButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("doNotConnectToRepositoriesRadioButton.HelpNavigator"))));
			resources.ApplyResources(this.doNotConnectToRepositoriesRadioButton, "doNotConnectToRepositoriesRadioButton");
			this.doNotConnectToRepositoriesRadioButton.Name = "doNotConnectToRepositoriesRadioButton";
			this.helpProvider1.SetShowHelp(this.doNotConnectToRepositoriesRadioButton, ((bool)(resources.GetObject("doNotConnectToRepositoriesRadioButton.ShowHelp"))));
			this.doNotConnectToRepositoriesRadioButton.ContextMenuChanged += new System.EventHandler(this.SelectIndex_Changed);
			this.doNotConnectToRepositoriesRadioButton.Click += new System.EventHandler(this.SelectIndex_Changed);
			this.doNotConnectToRepositoriesRadioButton.CheckedChanged += new System.EventHandler(this.doNotConnectToRepositoriesRadioButton_CheckedChanged);
			// 
			// applyButton
			// 
			this.helpProvider1.SetHelpKeyword(this.applyButton, resources.GetString("applyButton.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.applyButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("applyButton.HelpNavigator"))));
			resources.ApplyResources(this.applyButton, "applyButton");
			this.applyButton.Name = "applyButton";
			this.helpProvider1.SetShowHelp(this.applyButton, ((bool)(resources.GetObject("applyButton.ShowHelp"))));
			this.applyButton.Click += new System.EventHandler(this.applyButton_Click_1);
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.helpProvider1.SetShowHelp(this.groupBox1, ((bool)(resources.GetObject("groupBox1.ShowHelp"))));
			this.groupBox1.TabStop = false;
			// 
			// RepositoryConnectionsPage
			// 
			resources.ApplyResources(this.helpProvider1, "helpProvider1");
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.applyButton);
			this.Controls.Add(this.doNotConnectToRepositoriesRadioButton);
			this.Controls.Add(this.setActiveButton);
			this.Controls.Add(this.testButton);
			this.Controls.Add(this.SettingsServerURLButton);
			this.Controls.Add(this.removeServerURLButton);
			this.Controls.Add(this.addServerURLButton);
			this.Controls.Add(this.rmsServerURLBox);
			this.Controls.Add(this.connectToRepositoriesRadioButton);
			resources.ApplyResources(this, "$this");
			this.Name = "RepositoryConnectionsPage";
			this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Load += new System.EventHandler(this.RepositoryConnectionsPage_Load);
			this.rmsServerURLBox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// HelpNamespace is loaded from resources as a relative path; prefixing the startup folder
		/// makes the help provider look beside the executable, so "x.chm" becomes StartupPath +
		/// "\x.chm".
		/// </summary>
		private void RepositoryConnectionsPage_Load(object sender, System.EventArgs e)
		{
			// bug 5401 help path fix
			// when this page is instantiated and the exact help path is the application startup path 
			// + the clever string for where help is supposed to be :-)
			// in this instance,the helpnamespace should be tinkered with

			helpProvider1.HelpNamespace = System.Windows.Forms.Application.StartupPath + "\\" + helpProvider1.HelpNamespace;


		}

		/// <summary>
		/// Uses the same selection rule as SelectIndex_Changed: with no selection the row buttons
		/// are off, otherwise they follow the selected row's status.
		/// </summary>
		private void rmsServerURLMappingListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (repositoryConnectionsListView.SelectedItems.Count == 0)
			{
				DisableButtons();
			}
			else
			{
				EnableButtons();
				DisableSetActiveIfActive();
			}
		
		}

		private void addServerURLButton_Click(object sender, System.EventArgs e)
		{
			
			// The wizard gets this page and the shared ffatCommon. ShowDialog blocks until it
			// closes, then it is disposed, and Apply is enabled whether or not anything was added.
			NewRepositoryConnectionFormWizard newRepository = new NewRepositoryConnectionFormWizard(this, ffatCommon);
			newRepository.ShowDialog();
			newRepository.Dispose();
			applyButton.Enabled = true;	
			applyButton.Select();
		
		}
		
		/// <summary>
		/// Fills a row in column order: Text is SubItems[0], then type, location and status.
		/// Callers pass the localized labels, not the enum names.
		/// </summary>
		public void AddRepositoryInListView(string name, string type, string location, string status)
		{
			ListViewItem item = new ListViewItem();
			item.Text = name;
			item.SubItems.Add(type);
			item.SubItems.Add(location);
			item.SubItems.Add(status);
			repositoryConnectionsListView.Items.Add(item);
			
		}


		/// <summary>
		/// Compares against the name column with a case-insensitive current-culture match, so
		/// "Repo" matches an existing "repo". An empty list gives false, and the first match
		/// returns.
		/// </summary>
		public bool IsDuplicateName(string name)
		{
			for(int i =0; i < repositoryConnectionsListView.Items.Count; i++)
			{
				if(repositoryConnectionsListView.Items[i].SubItems[0].Text != null && repositoryConnectionsListView.Items[i].SubItems[0].Text.Equals(name, StringComparison.CurrentCultureIgnoreCase))
				{
					return true;
				
				}
			
			}
		
			return false;

		}


		/// <summary>
		/// For renames: a case-insensitive match counts as a duplicate unless newName ==
		/// originalName exactly. For example, keeping "Repo" as "Repo" gives false, but "REPO"
		/// matches the row "Repo", differs from originalName and gives true.
		/// </summary>
		public bool IsDuplicateName(string newName, string originalName)
		{
			for(int i =0; i < repositoryConnectionsListView.Items.Count; i++)
			{
				if(repositoryConnectionsListView.Items[i].SubItems[0].Text != null && repositoryConnectionsListView.Items[i].SubItems[0].Text.Equals(newName, StringComparison.CurrentCultureIgnoreCase))
				{
					if (newName == originalName)
					{
					    return false; // not a duplicate
					}
					return true; //duplicate
				
				}
			}
			
			return false;
		}

		/// <summary>
		/// Keys without '.' other than Constants.defaultServer are taken as repository names whose
		/// value is the URL. Status, location and type are read from the keys formed by appending
		/// the modifier constants. A second pass purges types shown as documentLibrary or
		/// documentum from both stores and rebuilds once more.
		/// </summary>
		public void DisplayServersInListView()
		{
            bool repositoriesWereDeleted = false;

			// Cleared first so that each rebuild, including the recursive one, starts from an
			// empty list.
			repositoryConnectionsListView.Items.Clear();
			foreach (string name in ffatCommon.serverURLProperties.Keys)
			{
				if((name != Constants.defaultServer) && (name.IndexOf(".") == -1))
				{
                    
					string actualDmsName = name;
					// A missing key yields whatever GetProperty returns; the GetLocalized helpers
					// map any unmatched value to a default label.
					string status = ffatCommon.serverURLProperties.GetProperty(name + Constants.rmsClientConnectionStatusModifier);
					string location = ffatCommon.serverURLProperties.GetProperty(name + Constants.rmsClientConnectionLocationModifier);
					string type = ffatCommon.serverURLProperties.GetProperty(name + Constants.rmsClientConnectionTypeModifier);

					string statusResult = GetLocalizedStatus(status);
					string locationResult = GetLocalizedLocation(location); 
					string typeResult = GetLocalizedType(type);

					AddRepositoryInListView(actualDmsName, typeResult, locationResult, statusResult);
				}
			}

            // remove document library if it exists in the repository configuration form

            //now look in the listView for any document-library items - remove it!

            for (int i = 0; i < repositoryConnectionsListView.Items.Count; i++)
            {


                // The type is the localized label from column 1, so the test below compares
                // against the label constants, not the enum names.
                string repoName = repositoryConnectionsListView.Items[i].SubItems[0].Text.ToString();
                string repoType = repositoryConnectionsListView.Items[i].SubItems[1].Text.ToString();

                if (repoType == Constants.documentLibrary || repoType == Constants.documentum)
                {
                    //remove the item from the list view

                    DeleteSelectedRepositoryClient(repoName);
             
                    // Removes the entry from the server configuration too; the client keys were
                    // removed just above.
                    DeleteSelectedRepositoryServer(repoName);

                    // The loop only deletes from the stores and never removes rows, so the indices
                    // stay valid while it iterates; this flag triggers one rebuild afterward,
                    // which finds those keys gone.
                    repositoriesWereDeleted = true;
                }


            }

            //refresh listview after deleting the document library component
            if (repositoriesWereDeleted) DisplayServersInListView();
		}
		
		/// <summary>
		/// Only the Active enum name maps to a label; NotActive, blank or null all show an empty
		/// status.
		/// </summary>
		private string GetLocalizedStatus(string status)
		{
			if (status == FFAdminToolCommon.DMSStatus.Active.ToString())
				return Constants.statusActive;
			else 
				return "";
		}
		
		/// <summary>
		/// Anything other than the Local enum name, including null, is shown as remote.
		/// </summary>
		private string GetLocalizedLocation(string location)
		{
			if(location == FFAdminToolCommon.DMSLocation.Local.ToString())
				return Constants.locationLocal;
			
			return Constants.locationRemote;
		
		}
		
		/// <summary>
		/// Maps enum names to labels in order; an unmatched value, including blank or null, falls
		/// through to Constants.docuShare.
		/// </summary>
		private string GetLocalizedType(string type)
		{
			if(type == FFAdminToolCommon.DMSType.DocumentLibrary.ToString())
				return Constants.documentLibrary;
			if(type == FFAdminToolCommon.DMSType.DocuShare.ToString())
				return Constants.docuShare;
			if(type == FFAdminToolCommon.DMSType.WebDav.ToString())
				return Constants.webDAV;
			if(type == FFAdminToolCommon.DMSType.SharePoint.ToString())
				return Constants.sharePoint;
			if(type == FFAdminToolCommon.DMSType.Documentum.ToString())
				return Constants.documentum;

            // in the Documemnt Library scenario, type may be blank

			return Constants.docuShare;
		}
		
		private void setActiveButton_Click(object sender, System.EventArgs e)
		{
			if (repositoryConnectionsListView.SelectedItems.Count == 0)
			{
				return;
			}

			// bug 5190
			string activeName = repositoryConnectionsListView.SelectedItems[0].Text;
			// The index is kept because the rebuild below clears the list; the same position is
			// reselected afterward.
			int currentIndex = repositoryConnectionsListView.SelectedItems[0].Index;
			
			string warningMessage = Constants.setActiveRepositoryMessage;
			string finalMessage = string.Format (warningMessage, activeName);
			string caption = Constants.setActiveRepositoryCaption;
			// Nothing changes unless the user confirms with OK.
			if (DialogResult.OK.Equals( MessageBox.Show(finalMessage, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) ))
			{
			
				// These are the displayed labels, so the remote check compares the location and
				// type labels.
				string locality = repositoryConnectionsListView.SelectedItems[0].SubItems[2].Text;
				string type = repositoryConnectionsListView.SelectedItems[0].SubItems[1].Text;
			
				// A remote connection shown with the sharePoint label must pass a live server
				// check before either store is changed.
				if ((locality == Constants.locationRemote) && (type == Constants.sharePoint))
				{
					if (!CheckRemoteSharePoint(activeName))
					{
						return;
					}
				}
				
				// Client properties are updated before the server configuration; both overloads
				// read the still-selected item.
				SetNewCurrentActiveStatusClient();
				SetNewCurrentActiveStatusServer();
				DisplayServersInListView();
				DisableButtons();

				// Selecting raises SelectedIndexChanged, so SelectIndex_Changed re-enables the row
				// buttons for the new status after DisableButtons turned them off.
				repositoryConnectionsListView.Items[currentIndex].Selected = true;
			}
			else
			{
				return;
			}
		
		}
		
		/// <summary>
		/// Returns true only when the server at the connection's stored URL reports a default
		/// connector whose Type name equals the sharePoint label. Every failure path shows an error
		/// box and returns false.
		/// </summary>
		private bool CheckRemoteSharePoint(string connection)
		{
			try
			{
				string connectionURL = ffatCommon.serverURLProperties.GetProperty(connection);
				
				Obrefen.CalveLor.Rms.CsClient.DMSConfigurationType dmsConfigurationType;
				
				Obrefen.CalveLor.Rms.CsClient.RMSClientHelper rmsClient = new Obrefen.CalveLor.Rms.CsClient.RMSClientHelper();
				rmsClient.ChangeServerURL(connectionURL);
				
				// Contacts the server, so any of the exceptions handled below can come from here.
				dmsConfigurationType = rmsClient.GetDefaultConnectorFromServer();

				if ( dmsConfigurationType.Type.ToString() == Constants.sharePoint)
				{
					return true;
				}
				else
				{
					// The server answered but with another connector type; the message combines
					// the server error text with the failure text.
					MessageBox.Show(Constants.serverErrorMessage + "\n" + Constants.testConnectionServerFailureMessage, Constants.testConnectionFailureCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
			catch(Obrefen.CalveLor.Rms.CsClient.ServerException)
			{
				MessageBox.Show(Constants.testConnectionServerFailureMessage, Constants.testConnectionFailureCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			catch(Obrefen.CalveLor.Rms.CsClient.ClientException exe)
			{
				// Any ClientException, including ERR_CONFIGURATION_NO_CONFIGURED_DMS, ends in the
				// same failure message and false.
				if (exe.ErrorCode.Equals(Obrefen.CalveLor.Rms.CsClient.ErrorCode.ERR_CONFIGURATION_NO_CONFIGURED_DMS))
				{
					MessageBox.Show (Constants.testConnectionServerFailureMessage, Constants.testConnectionFailureCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
					
					
					
				}
				else
				{
					MessageBox.Show(Constants.testConnectionServerFailureMessage, Constants.testConnectionFailureCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				return false;
			}
			
			catch(Exception)
			{
				// Catch-all for any other error, such as a bad URL, with the same failure message.
				MessageBox.Show(Constants.testConnectionServerFailureMessage, Constants.testConnectionFailureCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			
			}
		}
		
		
		/// <summary>
		/// Requires a selected row; callers check SelectedItems.Count first.
		/// </summary>
		private void SetNewCurrentActiveStatusClient()
		{
			
			// first set the currently active connection to be not active
			// and the now active one to be so
			
			string uniqueName = repositoryConnectionsListView.SelectedItems[0].Text.Trim();
			
			SetNewCurrentActiveStatusClient(uniqueName);
		}

		/// <summary>
		/// Marks uniqueName Active in the properties store. Before that, it demotes the first
		/// status key found with the value Active, stopping at that one. If uniqueName was already
		/// Active, it is demoted and then set again.
		/// </summary>
		private void SetNewCurrentActiveStatusClient(string uniqueName)
		{
			
			// bug 5190 - now all of the repositories can be set to be active ones, so this method now is reachable with the
			// specific tag of the active one...
					
			bool addingPropertyDoesNotRequireGUIdUpdate = true;

			// Keys are matched by containing the status modifier anywhere, not only as a suffix.
			foreach(string sName in ffatCommon.serverURLProperties.Keys )
			{
				if ((sName.IndexOf(Constants.rmsClientConnectionStatusModifier) != -1) && (ffatCommon.serverURLProperties.GetProperty(sName) == FFAdminToolCommon.DMSStatus.Active.ToString() ) )
				{
					ffatCommon.serverURLProperties.AddProperty (sName, FFAdminToolCommon.DMSStatus.NotActive.ToString(), addingPropertyDoesNotRequireGUIdUpdate);
					break;
				}
			}
			// Written whether or not the key existed, so this adds a status entry if one was
			// missing.
			string matchString = uniqueName + Constants.rmsClientConnectionStatusModifier;
			
			ffatCommon.serverURLProperties.AddProperty (matchString, FFAdminToolCommon.DMSStatus.Active.ToString(), addingPropertyDoesNotRequireGUIdUpdate);

			// bang sharepoint type onto RMSC property. 
			// I suspect this step ought not to take place for the rest of the repojsitory types..
			// All we are doing here is writing stuff into the FFAdminTool.cfg

			string typeName = ffatCommon.serverURLProperties.GetProperty (uniqueName + Constants.rmsClientConnectionTypeModifier);
			string locationName = ffatCommon.serverURLProperties.GetProperty (uniqueName + Constants.rmsClientConnectionLocationModifier);

			// Only a remote SharePoint-type entry copies its own URL into Constants.defaultServer;
			// every other type or location writes the fixed local service address below.
			if( (typeName == FFAdminToolCommon.DMSType.SharePoint.ToString()) && (locationName == FFAdminToolCommon.DMSLocation.Remote.ToString()))
			{
				// activate the remote SharePoint server
				ffatCommon.serverURLProperties.AddProperty (Constants.defaultServer, ffatCommon.serverURLProperties.GetProperty(uniqueName),  addingPropertyDoesNotRequireGUIdUpdate); 
			}
			else
			{
				// activate the default server
				ffatCommon.serverURLProperties.AddProperty (Constants.defaultServer, "http://localhost:8090/RepositoryService.asmx",  addingPropertyDoesNotRequireGUIdUpdate); 
			}

			// All the AddProperty changes above stay in memory until this Store call saves them to
			// the file.
			ffatCommon.serverURLProperties.Store(Constants.propertyFile);
		}
		
		private void SetNewCurrentActiveStatusServer()
		{
			// set the currently active connection to
			// in the server config file


			string activeName = repositoryConnectionsListView.SelectedItems[0].Text.Trim();
			// Requires a selected row, like the client overload.
			SetNewCurrentActiveStatusServer(activeName);
		}
		
		/// <summary>
		/// If the server configuration has no entry under this name, the active DMS is cleared
		/// instead, so a name known only to the properties file leaves the server with none active.
		/// The configuration is saved either way.
		/// </summary>
		private void SetNewCurrentActiveStatusServer(string activeName)
		{
			
			// bug 5190 - now repositories in the form can be in the state of active or not active
			// having marked them as such, we should ensure that the RMSComms layer is responsible for 
			// recording the changes into the FFRMSConfiguration files...

			if (((Obrefen.CalveLor.Rms.Configuration.IRMSConfigurationReadOnly) ffatCommon.rmsReadWrite).ContainsDMSConfiguration(activeName))
			{  
				ffatCommon.rmsReadWrite.SetActiveDMS(activeName);
			}
			else
			{
				ffatCommon.rmsReadWrite.ClearActiveDMS();
			}
			ffatCommon.rmsReadWrite.StoreConfiguration();
		}
		
		private void removeServerURLButton_Click(object sender, System.EventArgs e)
		{
			if (repositoryConnectionsListView.SelectedItems.Count == 0)
			{
				return;
			}
			
			// Trimmed so that it matches the keys used as repository names.
			string uniqueName = repositoryConnectionsListView.SelectedItems[0].Text.Trim();

			string warningMessage = Constants.removeRepositoryMessage;
			string finalMessage = string.Format (warningMessage, uniqueName);
			string caption = Constants.removeRepositoryCaption;
			// Deletes nothing unless the user confirms with OK.
			if (DialogResult.OK.Equals( MessageBox.Show(finalMessage, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) ))
			{
				
				// remove the selected data from the properties file
			
				DeleteSelectedRepositoryClient(uniqueName);

			

				// remove the selected data from the rms.cfg file

				DeleteSelectedRepositoryServer(uniqueName);
			
				// Rebuilds the list from the stores after the deletion.
				DisplayServersInListView();
				// Rereads the registry value and may toggle the radio buttons, whose handlers
				// write the key and enable Apply.
				UpdateRepositorySelection();
				DisableButtons();
				applyButton.Enabled = true;
				applyButton.Select();
				
				// Once the last repository is gone, the registry value is applied at once, but
				// only if ApplyStateChanged is already set.
				if (repositoryConnectionsListView.Items.Count < 1)
				{
					ApplyChanges();
				}

			}
			else
			{
				return;
			}

		}
		
		/// <summary>
		/// Removes the four keys of one repository, the bare URL key and the status, type and
		/// location keys, then saves the file.
		/// </summary>
		public void DeleteSelectedRepositoryClient(string repositoryName)
		{

			string statusKey     = repositoryName  + Constants.rmsClientConnectionStatusModifier;
			string typeKey		 = repositoryName  + Constants.rmsClientConnectionTypeModifier;
			string locationKey   = repositoryName  + Constants.rmsClientConnectionLocationModifier;

			ffatCommon.serverURLProperties.Remove(repositoryName);
			ffatCommon.serverURLProperties.Remove(statusKey);
			ffatCommon.serverURLProperties.Remove(typeKey);
			ffatCommon.serverURLProperties.Remove(locationKey);

			ffatCommon.serverURLProperties.Store(Constants.propertyFile);

		}

		/// <summary>
		/// An active repository is cleared as active before it is deleted. The configuration is
		/// saved even when the name was not present.
		/// </summary>
		public void DeleteSelectedRepositoryServer(string repositoryName)
		{
			// remove the selected data from the rms.cfg file
			if (((Obrefen.CalveLor.Rms.Configuration.IRMSConfigurationReadOnly) ffatCommon.rmsReadWrite).ContainsDMSConfiguration(repositoryName))
			{
				if (((Obrefen.CalveLor.Rms.Configuration.IRMSConfigurationReadOnly) ffatCommon.rmsReadWrite).GetActiveDMS() == repositoryName)
				{
					ffatCommon.rmsReadWrite.ClearActiveDMS();
				}
				ffatCommon.rmsReadWrite.DeleteConfiguration(repositoryName);
			}
			ffatCommon.rmsReadWrite.StoreConfiguration();
		}
		
		/// <summary>
		/// Wired to the list's Click and SelectedIndexChanged and to the not-connect radio button's
		/// Click and ContextMenuChanged. The count check must come first because EnableButtons
		/// reads SelectedItems[0].
		/// </summary>
		private void SelectIndex_Changed(object sender, System.EventArgs e)
		{
			if (repositoryConnectionsListView.SelectedItems.Count == 0)
			{
				DisableButtons();
			}
			else
			{
				EnableButtons();
				DisableSetActiveIfActive();
			}
		}
		
		/// <summary>
		/// Acts only on exactly one selection. An Active row can be tested but not activated again;
		/// any other row can be activated but not tested.
		/// </summary>
		private void DisableSetActiveIfActive()
		{
			if (repositoryConnectionsListView.SelectedItems.Count != 1)
			{
				return;
			}
			string uniqueName = repositoryConnectionsListView.SelectedItems[0].Text.Trim();
			string status = ffatCommon.serverURLProperties.GetProperty(uniqueName + Constants.rmsClientConnectionStatusModifier);
			if (status == FFAdminToolCommon.DMSStatus.Active.ToString())
			{
				setActiveButton.Enabled = false;
				testButton.Enabled = true;
			}
			else
			{
				setActiveButton.Enabled = true;
				testButton.Enabled = false;
			}
		}
		
		private void testButton_Click(object sender, System.EventArgs e)
		{
			if (repositoryConnectionsListView.SelectedItems.Count == 0)
			{
				return;
			}
			string uniqueName = repositoryConnectionsListView.SelectedItems[0].Text.Trim();

			// The bare name key holds the connection URL.
			string connection = ffatCommon.serverURLProperties.GetProperty(uniqueName);

			string type = ffatCommon.serverURLProperties.GetProperty(uniqueName + Constants.rmsClientConnectionTypeModifier);
			string accessKey = "";
			
			// DocuShare and WebDav entries pass a null access key; every other type passes an
			// empty string.
			if (type == FFAdminToolCommon.DMSType.DocuShare.ToString() || type == FFAdminToolCommon.DMSType.WebDav.ToString())
			{
				accessKey = null;
			}
			else
			{
				accessKey = "";
			}

			TestConnection test = new TestConnection();
			test = new TestConnection (accessKey, connection, uniqueName);
			// Modal; the page waits until the test dialog closes.
			test.ShowDialog();
			
		}
		
		
		/// <summary>
		/// Also wired to the list's DoubleClick, so double-clicking a row opens its settings. The
		/// dialog is chosen from the stored enum type name; types without a dialog open nothing but
		/// still go through the rebuild.
		/// </summary>
		private void SettingsServerURLButton_Click(object sender, System.EventArgs e)
		{
			if (repositoryConnectionsListView.SelectedItems.Count == 0)
			{
				return;
			}
			
			string uniqueName = repositoryConnectionsListView.SelectedItems[0].Text.Trim();
			string type = ffatCommon.serverURLProperties.GetProperty(uniqueName + Constants.rmsClientConnectionTypeModifier);
			string location = ffatCommon.serverURLProperties.GetProperty(uniqueName + Constants.rmsClientConnectionLocationModifier);
			string status = ffatCommon.serverURLProperties.GetProperty(uniqueName + Constants.rmsClientConnectionStatusModifier);
			// Kept so the same position can be reselected after the rebuild below clears the list.
			int currentIndex = repositoryConnectionsListView.SelectedItems[0].Index;
			
			FFAdminToolCommon.DMSLocation dmsLocation;
			
			// Any location value other than Local, including a missing one, is treated as Remote.
			if (location == FFAdminToolCommon.DMSLocation.Local.ToString())
			{
				dmsLocation = FFAdminToolCommon.DMSLocation.Local;
			}
			else dmsLocation = FFAdminToolCommon.DMSLocation.Remote;
			
			// It ought to be possible to edit a remote sharepoint connection
			if (type.Equals(FFAdminToolCommon.DMSType.DocuShare.ToString()))
			{
				DocuShareSettings settings = new DocuShareSettings(this, uniqueName, dmsLocation, status);
				settings.ShowDialog();
			}
			if (type.Equals(FFAdminToolCommon.DMSType.WebDav.ToString()))
			{
				WebDAVSettings settings = new WebDAVSettings(this, uniqueName, dmsLocation, status);
				settings.ShowDialog();
			}
			if (type.Equals(FFAdminToolCommon.DMSType.SharePoint.ToString()))
			{
				
				SharePointSettings settings = new SharePointSettings(this, uniqueName, dmsLocation, status);
				settings.ShowDialog();
			}
			// The rebuild also picks up a name change made in the dialog; Apply is enabled even if
			// the dialog was cancelled.
			DisplayServersInListView();
			DisableButtons();
			applyButton.Enabled = true;
			repositoryConnectionsListView.Items[currentIndex].Selected = true;
		}
		
		// called by constructor and button clicks to set the radio buttons to trur or false correctly
		// when either of the not connect or connect buttons are clicked the only thing that needs to happen
		// is to update the key
		public void UpdateRepositorySelection()
		{
			
			// Reads the registry value, then rebuilds the list, which also purges library-type
			// entries, and then writes the key again. A stored DisableZConnector keeps not-connect
			// selected; any other value is rewritten as EnableD1ZConnector. Example: an empty list
			// with a stored EnableV2Connector first writes EnableV2Connector, then
			// EnableD1ZConnector, and ends with connect checked.
			try
			{

				obrefen.dgpcmncs.RegistryConfiguration.ClientNewRepositoryRegistryKey clientNewRepositoryRegistryKey = new obrefen.dgpcmncs.RegistryConfiguration.ClientNewRepositoryRegistryKey();
			
				obrefen.dgpcmncs.RegistryConfiguration.ClientNewRepositoryValues currentNewRepositoryValue = clientNewRepositoryRegistryKey.Value;

				currentRegistryKeyValue = currentNewRepositoryValue;

							
				DisplayServersInListView();

						// An empty list first forces EnableV2Connector into both the field and the
						// key.
						if (repositoryConnectionsListView.Items.Count == 0)
						{
                            currentRegistryKeyValue = obrefen.dgpcmncs.RegistryConfiguration.ClientNewRepositoryValues.EnableV2Connector;
                            clientNewRepositoryRegistryKey.Value = obrefen.dgpcmncs.RegistryConfiguration.ClientNewRepositoryValues.EnableV2Connector;
						}

						// The check uses the value read at the start, not the one just written.
						if (currentNewRepositoryValue == obrefen.dgpcmncs.RegistryConfiguration.ClientNewRepositoryValues.DisableZConnector)
						{
							connectToRepositoriesRadioButton.Checked = false;
							doNotConnectToRepositoriesRadioButton.Checked = true;
							DisableAllControls();
							currentRegistryKeyValue = obrefen.dgpcmncs.RegistryConfiguration.ClientNewRepositoryValues.DisableZConnector;
							clientNewRepositoryRegistryKey.Value = obrefen.dgpcmncs.RegistryConfiguration.ClientNewRepositoryValues.DisableZConnector;
						}
				
						else
						{
							currentRegistryKeyValue = obrefen.dgpcmncs.RegistryConfiguration.ClientNewRepositoryValues.EnableD1ZConnector;
							clientNewRepositoryRegistryKey.Value = obrefen.dgpcmncs.RegistryConfiguration.ClientNewRepositoryValues.EnableD1ZConnector;
                        }
				
						// By this point the value is either DisableZConnector or
						// EnableD1ZConnector, so the first or last branch runs. Checking a radio
						// button raises its CheckedChanged handler.
						if (currentRegistryKeyValue == obrefen.dgpcmncs.RegistryConfiguration.ClientNewRepositoryValues.EnableD1ZConnector)
						{
							connectToRepositoriesRadioButton.Checked = true;
							EnableAllControls();
							DisableButtons();
						}
						else if (currentRegistryKeyValue == obrefen.dgpcmncs.RegistryConfiguration.ClientNewRepositoryValues.EnableV2Connector)
						{
							connectToRepositoriesRadioButton.Checked = true;
							EnableAllControls();
							DisableButtons();
						}
						else
						{
							doNotConnectToRepositoriesRadioButton.Checked = true;
							DisableAllControls();
						}
			}
			catch (Exception exe)
				{
					// Any failure, such as the registry read, falls back to not-connect with the
					// controls disabled; the key is not written here.
					string junk = exe.ToString();
					doNotConnectToRepositoriesRadioButton.Checked = true;
					DisableAllControls();
				}

		}

		/// <summary>
		/// Turns off every repository control, including Add and the list; only the radio buttons
		/// and Apply stay as they are.
		/// </summary>
		public void DisableAllControls()
		{
			rmsServerURLBox.Enabled = false;
			
			addServerURLButton.Enabled = false;
			setActiveButton.Enabled = false;
			testButton.Enabled = false;
			SettingsServerURLButton.Enabled = false;
			removeServerURLButton.Enabled = false;
			repositoriesLabel.Enabled = false;

			DisableListView();

		}

		/// <summary>
		/// Only the four per-row buttons; Add stays as it is.
		/// </summary>
		public void DisableButtons()
		{
			bool enable = false;
			setActiveButton.Enabled = enable;
			testButton.Enabled = enable;
			SettingsServerURLButton.Enabled = enable;
			removeServerURLButton.Enabled = enable;
		}

		/// <summary>
		/// Requires a selected row because it reads SelectedItems[0]. It applies the same status
		/// rule as DisableSetActiveIfActive, and Settings and Remove are always enabled.
		/// </summary>
		public void EnableButtons()
		{
			bool enable = true;
			
			string uniqueName = repositoryConnectionsListView.SelectedItems[0].Text.Trim();
			string status = ffatCommon.serverURLProperties.GetProperty(uniqueName + Constants.rmsClientConnectionStatusModifier);
			if (status == FFAdminToolCommon.DMSStatus.Active.ToString())
			{
				setActiveButton.Enabled = false;
				testButton.Enabled = true;
			}
			else
			{
				setActiveButton.Enabled = true;
				testButton.Enabled = false;
			}
			SettingsServerURLButton.Enabled = enable;
			removeServerURLButton.Enabled = enable;
		}

		/// <summary>
		/// Enables every button regardless of selection; callers follow with DisableButtons or the
		/// selection check to turn off the row buttons when nothing is selected.
		/// </summary>
		public void EnableAllControls()
		{
			rmsServerURLBox.Enabled = true;
			
			addServerURLButton.Enabled = true;
			setActiveButton.Enabled = true;
			testButton.Enabled = true;
			SettingsServerURLButton.Enabled = true;
			removeServerURLButton.Enabled = true;
			repositoriesLabel.Enabled = true;

			EnableListView();

		}

		/// <summary>
		/// Item colors are set explicitly because rows keep their own colors when the list is
		/// disabled; Control and ControlText make them look grey.
		/// </summary>
		public void DisableListView()
		{
			foreach(ListViewItem item in repositoryConnectionsListView.Items)
			{
				item.BackColor = SystemColors.Control;
				item.ForeColor = SystemColors.ControlText;
			}
	
			repositoryConnectionsListView.Enabled = false;
		}

		/// <summary>
		/// Restores the colors set in DisableListView before the list is re-enabled.
		/// </summary>
		public void EnableListView()
		{
			foreach(ListViewItem item in repositoryConnectionsListView.Items)
			{
				item.BackColor = Color.White;
				item.ForeColor = Color.Black;
			}
	
			repositoryConnectionsListView.Enabled = true;
		}

		/// <summary>
		/// Fires on both check and uncheck. Apply is enabled each time, but DisableZConnector is
		/// written to the registry only when this button becomes checked, immediately and not on
		/// Apply.
		/// </summary>
		private void doNotConnectToRepositoriesRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			// this only writes the new value to the key when it is the radio button that is pressed
			applyButton.Enabled = true;
			
			// Setup-time events are excluded so that only user changes mark the page for
			// ApplyChanges.
			if(this.initialSetupOccurred)
			{		
				applyStateChanged = true;
			}
				
			
			obrefen.dgpcmncs.RegistryConfiguration.ClientNewRepositoryRegistryKey clientNewRepositoryRegistryKey = new obrefen.dgpcmncs.RegistryConfiguration.ClientNewRepositoryRegistryKey();

			if(doNotConnectToRepositoriesRadioButton.Checked == true)
			{

				currentRegistryKeyValue = obrefen.dgpcmncs.RegistryConfiguration.ClientNewRepositoryValues.DisableZConnector;
				clientNewRepositoryRegistryKey.Value = currentRegistryKeyValue;
			}

            #region bug 7896 

            //bug 7896  - remove the contents in the form whenever not connect radio button is switched away from connect
            if (doNotConnectToRepositoriesRadioButton.Checked == true)
            {
                // The rebuild runs before the controls are disabled, so DisableListView greys the
                // new rows too.
                DisplayServersInListView();
                DisableButtons();
                DisableAllControls();
            }

            #endregion
		}

		/// <summary>
		/// Fires on both check and uncheck. When checked, it writes EnableV2Connector for an empty
		/// list and EnableD1ZConnector otherwise, then enables the controls. In either case the row
		/// buttons are then set from the current selection.
		/// </summary>
		private void connectToRepositoriesRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			// this only writes the new value to the key when it is the radio button that is pressed
			applyButton.Enabled = true;	
			if(this.initialSetupOccurred)
			{		
				applyStateChanged = true;
			}
			
			
			obrefen.dgpcmncs.RegistryConfiguration.ClientNewRepositoryRegistryKey clientNewRepositoryRegistryKey = new obrefen.dgpcmncs.RegistryConfiguration.ClientNewRepositoryRegistryKey();
			
			if (connectToRepositoriesRadioButton.Checked == true)
			{
				if (repositoryConnectionsListView.Items.Count == 0)
				{
                    currentRegistryKeyValue = obrefen.dgpcmncs.RegistryConfiguration.ClientNewRepositoryValues.EnableV2Connector;
				}
				else
				{
                    currentRegistryKeyValue = obrefen.dgpcmncs.RegistryConfiguration.ClientNewRepositoryValues.EnableD1ZConnector;

                }
				clientNewRepositoryRegistryKey.Value = currentRegistryKeyValue;
				EnableAllControls();
			}
			// EnableAllControls turned every row button on, so they must be reset from the
			// selection.
			DisableButtonsIfNothingSelected();
			DisableSetActiveIfActive();
		}

		/// <summary>
		/// Public entry point; it writes nothing unless a change was recorded in ApplyStateChanged.
		/// </summary>
		public void ApplyChanges()
		{
			if (ApplyStateChanged)
			{
				ApplyRepositorySystemSelection();
			}
		
		}

		/// <summary>
		/// Derives the value again from the radio buttons and the row count, using the same rule as
		/// the connect handler, and writes it. If neither button is checked, the current field
		/// value is written as it stands.
		/// </summary>
		private void ApplyRepositorySystemSelection()
		{
			obrefen.dgpcmncs.RegistryConfiguration.ClientNewRepositoryRegistryKey clientNewRepositoryRegistryKey = new obrefen.dgpcmncs.RegistryConfiguration.ClientNewRepositoryRegistryKey();
			if (connectToRepositoriesRadioButton.Checked == true)
			{
				if (repositoryConnectionsListView.Items.Count == 0)
				{
                    currentRegistryKeyValue = obrefen.dgpcmncs.RegistryConfiguration.ClientNewRepositoryValues.EnableV2Connector;
				}
				else
				{
                    currentRegistryKeyValue = obrefen.dgpcmncs.RegistryConfiguration.ClientNewRepositoryValues.EnableD1ZConnector;

                }
			}
			
			if (doNotConnectToRepositoriesRadioButton.Checked == true)
			{
				currentRegistryKeyValue = obrefen.dgpcmncs.RegistryConfiguration.ClientNewRepositoryValues.DisableZConnector;
			}
			
			clientNewRepositoryRegistryKey.Value = currentRegistryKeyValue;
		}

		/// <summary>
		/// Calls ApplyChanges without setting the flag, so it writes only if a change was already
		/// recorded.
		/// </summary>
		private void applyButton_Click(object sender, System.EventArgs e)
		{
			ApplyChanges();
		}

		/// <summary>
		/// Returns the name of the first status key valued Active, or null if there is none. The
		/// name is found by cutting the modifier's length off the end, so name + modifier gives
		/// name.
		/// </summary>
		private string GetActiveDMSFromFile()
		{
			string match = Constants.rmsClientConnectionStatusModifier;
			string modifier = FFAdminToolCommon.DMSStatus.Active.ToString();
			
			foreach(string s in ffatCommon.serverURLProperties.Keys)
			{
				if(s.IndexOf(match) != -1 && ffatCommon.serverURLProperties.GetProperty(s)
					== modifier)
				{
					string str = (s.Substring(0, s.Length - match.Length));
					return str;
				}
			}
			
			return null;
				
		}
		
		/// <summary>
		/// The connector is marked NotActive, set to write both the client and the server
		/// configuration, and its network information is marked as not set.
		/// </summary>
		private FFAdminToolCommon.ConnectorConfigurationInformation DefaultLocalDocumentLibraryConnectorInformation()
		{
			FFAdminToolCommon.ConnectorConfigurationInformation connectorInformation = new FFAdminToolCommon.ConnectorConfigurationInformation();
			connectorInformation.dmsType = FFAdminToolCommon.DMSType.DocumentLibrary;
			connectorInformation.writeClientConfiguration = true;
			connectorInformation.writeServerConfiguration = true;
			connectorInformation.computerNameOrIPAddress = Constants.localhost;
			connectorInformation.dmsName = Constants.defaultLocalDocumentLibraryConnectionName;
			connectorInformation.status = FFAdminToolCommon.DMSStatus.NotActive;
			connectorInformation.isNetworkInformationSet = false;
			
			return connectorInformation;

		}

		/// <summary>
		/// Stores the connector through ffatCommon with the flag false, then adds its row directly.
		/// A blank status gives an empty status label.
		/// </summary>
		private void AddDefaultLocalDocumentLibraryConfiguration()
		{
			
			string dmsName = Constants.defaultLocalDocumentLibraryConnectionName;
			FFAdminToolCommon.ConnectorConfigurationInformation cci = DefaultLocalDocumentLibraryConnectorInformation();
			bool addAsDMSDoesntMsiterAsHasNoNetworkAttributes = false;
			
			ffatCommon.StoreConnectionInformation (cci, addAsDMSDoesntMsiterAsHasNoNetworkAttributes);
			
			string status = ""; // as we have a status of "inactive as a status".
			FFAdminToolCommon.DMSType mType = cci.dmsType;
			FFAdminToolCommon.DMSLocation mLocation = cci.dmsLocation;
			string locationResult = GetLocalizedLocation (mLocation.ToString() ); 
			string typeResult = GetLocalizedType ( mType.ToString() );
			string statusResult = GetLocalizedStatus (status);
			AddRepositoryInListView( dmsName, typeResult, locationResult, statusResult);
		
		}

		/// <summary>
		/// Uses the same client-then-server activation as the Set Active button, but by the fixed
		/// default name instead of the selection.
		/// </summary>
		private void SetActiveDefaultLocalDocumentLibraryConfiguration()
		{
			string uniqueName = Constants.defaultLocalDocumentLibraryConnectionName;
			
			SetNewCurrentActiveStatusClient(uniqueName);
			SetNewCurrentActiveStatusServer(uniqueName);
			DisplayServersInListView();
		
		}

		/// <summary>
		/// Checks the property store keys, not the list rows, with an exact case-sensitive
		/// comparison.
		/// </summary>
		private bool ContainDmsNameInListView(string uniqueName)
		{
			foreach (string s in ffatCommon.serverURLProperties.Keys)
			{
				if(s == uniqueName)
				{
					return true;
				}
			}
			return false;

		}


		/// <summary>
		/// Same selection rule as SelectIndex_Changed, callable without event arguments.
		/// </summary>
		private void DisableButtonsIfNothingSelected()
		{

			if (repositoryConnectionsListView.SelectedItems.Count == 0)
			{
				DisableButtons();
			}
			else
			{
				EnableButtons();
				DisableSetActiveIfActive();
			}				



		}

		/// <summary>
		/// The handler wired to Apply. After setup it always sets the flag, so ApplyChanges writes
		/// the value; Apply then stays disabled until another change enables it.
		/// </summary>
		private void applyButton_Click_1(object sender, System.EventArgs e)
		{
			if(initialSetupOccurred)
			{
				applyStateChanged = true;
			}
			applyButton.Enabled = false;
			ApplyChanges();

		}


	}
}
