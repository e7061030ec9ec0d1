namespace Obrefen.CalveLor.FFAdminTool
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using Obrefen.Dgp.UiCs;
	using System.Runtime.InteropServices;
	using Obrefen.CalveLor.Logging;
	using System.IO;
	using System.Threading;
	using System.Text;
	using System.ServiceProcess;
	using System.DirectoryServices;
	using System.Windows.Forms;

	/// <summary>
	/// Provides the user interface and functionality of the FFAdminTool's backup preferences property page.
	/// </summary>
	public class BackupPage : System.Windows.Forms.UserControl
	{
		#region Member variables

		private static readonly CommonLogger2 _logger = new CommonLogger2( typeof(BackupPage) );
		private System.Windows.Forms.TextBox backupTextBox;
		private System.Windows.Forms.Button backupBrowseButton;
		private System.Windows.Forms.Button backupNowButton;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Call the Browser dialog box and retrieves the UNC paths of this server.
		/// </summary>
		/// <param name="hParent">The parent window from where the dialog was invoked</param>
		/// <param name="strDescription">The string to display in the browser dialog above the tree-view control</param>
		/// <param name="bstrXMLFileList">Out parameter returned as XML. File names enclosed in a LIST element. If dialog cancelled, this parameter is NULL. The call must free this parameter</param>
		/// <returns>Returns S_OK if successful. Else Error code is returned</returns>
		/// 
		[ DllImport( "DGPcmnUI.dll", CharSet = CharSet.Auto ) ] 
			public static extern int GetFilteredBrowseForFolderEx(
			[MarshalAs(UnmanagedType.I4)]int hParent,
			[MarshalAs(UnmanagedType.BStr)]string strDescription, 
			[MarshalAs(UnmanagedType.BStr)]out string bstrXMLFileList);

		/// <summary>
		/// Call the Open File dialog box and retrieves the UNC paths of this server.
		/// </summary>
		/// <param name="iParent">The parent window from where the dialog was invoked</param>
		/// <param name="bstrFilter">This filter string should contain the semi-colon separated list of all the file extensions that need to be displayed in  the dialog. Pass an empty string to display only the directories.</param>
		/// <param name="bMultiSelect">A Boolean value to enable/disable multiselection of files</param>
		/// <param name="bstrXMLFileList">Out parameter returned as XML. File names enclosed in a LIST element. If dialog cancelled, this parameter is NULL. The call must free this parameter</param>
		/// <returns>Returns S_OK if successful. Else Error code is returned</returns>
		/// 
		[ DllImport( "DGPcmnUI.dll", CharSet = CharSet.Auto ) ] 
			public static extern int GetFilteredOpenFileDlgEx(
			[MarshalAs(UnmanagedType.U4)]UInt32 iParent,
			[MarshalAs(UnmanagedType.BStr)]String bstrFilter, 
			[MarshalAs(UnmanagedType.Bool)]bool bMultiSelect,
			[MarshalAs(UnmanagedType.BStr)]out String bstrXMLFileList);


		#endregion

		#region Constructor/Destructor

		/// <summary>
		/// Initializes a new instance of the BackupPage class.
		/// </summary>
		public BackupPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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
		#endregion 

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackupPage));
			this.backupTextBox = new System.Windows.Forms.TextBox();
			this.backupBrowseButton = new System.Windows.Forms.Button();
			this.backupNowButton = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// backupTextBox
			// 
			this.backupTextBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.helpProvider1.SetHelpKeyword(this.backupTextBox, resources.GetString("backupTextBox.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.backupTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("backupTextBox.HelpNavigator"))));
			resources.ApplyResources(this.backupTextBox, "backupTextBox");
			this.backupTextBox.Name = "backupTextBox";
			this.backupTextBox.ReadOnly = true;
			this.helpProvider1.SetShowHelp(this.backupTextBox, ((bool)(resources.GetObject("backupTextBox.ShowHelp"))));
			this.backupTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.backupTextBox_KeyPress);
			this.backupTextBox.TextChanged += new System.EventHandler(this.backupTextBox_TextChanged);
			// 
			// backupBrowseButton
			// 
			this.helpProvider1.SetHelpKeyword(this.backupBrowseButton, resources.GetString("backupBrowseButton.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.backupBrowseButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("backupBrowseButton.HelpNavigator"))));
			resources.ApplyResources(this.backupBrowseButton, "backupBrowseButton");
			this.backupBrowseButton.Name = "backupBrowseButton";
			this.helpProvider1.SetShowHelp(this.backupBrowseButton, ((bool)(resources.GetObject("backupBrowseButton.ShowHelp"))));
			this.backupBrowseButton.Click += new System.EventHandler(this.backupBrowseButton_Click);
			// 
			// backupNowButton
			// 
			resources.ApplyResources(this.backupNowButton, "backupNowButton");
			this.helpProvider1.SetHelpKeyword(this.backupNowButton, resources.GetString("backupNowButton.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.backupNowButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("backupNowButton.HelpNavigator"))));
			this.backupNowButton.Name = "backupNowButton";
			this.helpProvider1.SetShowHelp(this.backupNowButton, ((bool)(resources.GetObject("backupNowButton.ShowHelp"))));
			this.backupNowButton.Click += new System.EventHandler(this.backupNowButton_Click);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			this.helpProvider1.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.helpProvider1.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
			// 
			// helpProvider1
			// 
			resources.ApplyResources(this.helpProvider1, "helpProvider1");
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			this.helpProvider1.SetShowHelp(this.label6, ((bool)(resources.GetObject("label6.ShowHelp"))));
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			this.helpProvider1.SetShowHelp(this.label5, ((bool)(resources.GetObject("label5.ShowHelp"))));
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			this.helpProvider1.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			this.helpProvider1.SetShowHelp(this.label4, ((bool)(resources.GetObject("label4.ShowHelp"))));
			// 
			// BackupPage
			// 
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.backupTextBox);
			this.Controls.Add(this.backupBrowseButton);
			this.Controls.Add(this.backupNowButton);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			resources.ApplyResources(this, "$this");
			this.helpProvider1.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "BackupPage";
			this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Load += new System.EventHandler(this.BackupPage_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Event handlers

		/// <summary>
		/// Response to the click event of the backupBrowseButton button.
		/// </summary>
		/// <param name="sender">The eventargs param.</param>
		/// <param name="e">The eventargs param.</param>
		private void backupBrowseButton_Click(object sender, System.EventArgs e)
		{
			Environment.SpecialFolder rootDir = Environment.SpecialFolder.Desktop;
			string selectedDir = String.Empty;
			string localDir;
			// Create the browser dialog for the destination folder
			FolderBrowserDialog dlgFolder = DialogFactory.BrowserDialogFactory(rootDir, selectedDir, true, Constants.BrowseForDestinationFolderMessage);

			// set and get the results from the Browser dialog
			localDir = DialogBehavior.DisplayFolderBrowserDialog(dlgFolder);

			// A null result leaves the current path unchanged.
			if(localDir != null)
			{
				this.backupTextBox.Text = localDir;
			}
		}

		/// <summary>
		/// Response to the key press event of the backupTextBox text box.
		/// </summary>
		/// <param name="sender">The TextBox param.</param>
		/// <param name="e">The KeyPressEventArgs param.</param>
		private void backupTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter starts the backup as though the button were clicked. Marking the key handled
			// keeps the text box from processing it further.
			if(e.KeyChar == '\r')
			{
				e.Handled = true;
				// This is called even when the button is disabled, so the click handler's own
				// folder check is what guards it.
				this.backupNowButton_Click(sender,e);
			}
		}

		/// <summary>
		/// Response to the click event of the backupNowButton button.
		/// </summary>
		/// <param name="sender">The eventargs param.</param>
		/// <param name="e">The eventargs param.</param>
		private void backupNowButton_Click(object sender, System.EventArgs e)
		{
			_logger.TraceEntry( "backupNowButton_Click", "sender: {0}, e: {1}", sender, e );
			// Only an existing directory proceeds. A folder removed after browsing, or text
			// reaching here through Enter, is rejected with the invalid-field message.
			if (this.backupTextBox.Text.Length > 0 && Directory.Exists(this.backupTextBox.Text))
			{
				string	sMsgBoxCaption;
				string	sMsgBoxStr;
				DialogResult	result;

				sMsgBoxStr = Constants.idsbackupwarning;
				sMsgBoxCaption = Constants.idsFFAT;

				// Yes is the default button, so pressing Enter at the prompt starts the backup.
				result = (DialogResult)MessageBox.Show(this, sMsgBoxStr, sMsgBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
					MessageBoxDefaultButton.Button1);

				switch (result)
				{
					case DialogResult.Yes:
						try 
						{
							// The finally block restores the cursor whether the dialog returns or
							// throws.
							Cursor.Current = Cursors.WaitCursor;
							
							//This will show the progressDialog as soon as the browse dialog is closed.
							ProgressDialog progressDialog = new ProgressDialog();
							// The worker is queued before ShowDialog, which blocks this handler
							// until the dialog closes. The worker reports only through the dialog.
							// Its exceptions never reach the catch below, which covers only setup
							// and the dialog itself.
							ThreadPool.QueueUserWorkItem( new WaitCallback(BackupWorker), progressDialog );
							result = (DialogResult)progressDialog.ShowDialog();
						}
						catch(Exception ex)
						{
							_logger.LogException( "backupNowButton_Click", ex );
							MessageBox.Show(ex.Message, sMsgBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						finally
						{
							Cursor.Current = Cursors.Default;
						}
						break;
					default:
						break;
				}
			}
			else
			{
				this.backupTextBox.Select();
				string sMsgBoxCaption = Constants.InvalidFieldCaptionString;;
				string sMsgBoxStr = Constants.InvalidFieldMessageString;;
				MessageBox.Show(this, sMsgBoxStr, sMsgBoxCaption, MessageBoxButtons.OK,MessageBoxIcon.Hand);
				// Tracing exit before the early return keeps entry and exit records paired.
				_logger.TraceExit("backupNowButton_Click");
				return;
			}
			_logger.TraceExit("backupNowButton_Click");
		}
		#endregion 

		#region Private Methods

		/// <summary>
		/// Performs backup operation
		/// </summary>
		/// <param name="progressDialog">Inherits from Form interface</param>
		private void BackupWorker(object progressDialog)
		{
			_logger.TraceEntry( "BackupWorker", "progressDialog: {0}", progressDialog );
			// The queued state must implement IProgressCallback, because every call below assumes
			// the cast succeeded. Only a ProgressDialog is passed in.
			IProgressCallback progressCallback = progressDialog as IProgressCallback;

			// The range is 0 to 100, so StepTo(100) in either outcome fills the bar.
			progressCallback.Begin(0,100);

			progressCallback.SetCaption(Constants.backupProgress);

			string				strPath;			
			bool				backupError;
			string				strMsg;

			// The path is read once here, so later edits to the box do not affect a running
			// backup.
			strPath = backupTextBox.Text;
			backupError = false;			
			strMsg = Constants.WorkflowBackupStart;

			progressCallback.SetText(strMsg);
			

			try
			{
				Obrefen.CalveLor.Backup.BackupOperations backupOpr = new Obrefen.CalveLor.Backup.BackupOperations();
				backupOpr.Backup(strPath);
                backupError = false;
			}
			catch(Exception ex)
			{
				_logger.LogException( "BackupWorker", ex, "Could not perform backup" );
				strMsg = Constants.WorkflowBackupFailure;	

                progressCallback.DisableCancelButton();
				progressCallback.SetText(strMsg);
				progressCallback.StepTo(100);
				// The pause is short because a message box follows with the failure text.
				Thread.Sleep(100);
				progressCallback.End();
                MessageBox.Show(strMsg, Constants.backupProgress, MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Setting this flag keeps the success branch from running after a failure.
				backupError = true;
			}
			// This is reached without error only when Backup returned normally.
			if(!backupError)
			{	strMsg = Constants.BackupSuccess;
                progressCallback.DisableCancelButton();
				progressCallback.SetText(strMsg);
				progressCallback.StepTo(100);
				// The success text stays visible for three seconds before End is called, since
				// nothing else reports success.
				Thread.Sleep(3000);
				progressCallback.End();
			}

			_logger.TraceExit( "BackupWorker" );
			

		}
		#endregion  


		/// <summary>
		/// Explicit New initialize of the FFAT help namespace
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BackupPage_Load(object sender, System.EventArgs e)
		{
			// This turns the resource's help file name into a path under the application's startup
			// folder.
			this.helpProvider1.HelpNamespace  = Application.StartupPath + "\\" + this.helpProvider1.HelpNamespace;
			// The button stays disabled until a path is present. The box is read-only, so text
			// arrives only from the browse dialog.
			this.backupNowButton.Enabled = false;
		}

		private void backupTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// This keeps the button enabled exactly while the path box is non-empty.
			if (this.backupTextBox.Text != String.Empty)
				this.backupNowButton.Enabled = true;
			else
				this.backupNowButton.Enabled = false;
		}
	}
}
