/*
 * A Windows Forms user control that restores from a folder the operator picks, then restarts
 * services. The folder path is filled in by the browse dialog, and the Restore Now button is
 * enabled only while that path is non-empty; pressing Enter in the text box acts as a click. A
 * click checks that the folder exists and asks for confirmation. It then runs RestoreWorker on a
 * thread-pool thread while a modal ProgressDialog blocks the UI thread, and the worker reports
 * progress through IProgressCallback. Only when the dialog returns Cancel is the button disabled
 * and backgroundWorker1 started to start services, and its completion handler re-enables the
 * button.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.DirectoryServices;

using System.Runtime.InteropServices;
using System.IO;
using Obrefen.CalveLor.Administration;
using Obrefen.CalveLor.Backup;
using Obrefen.CalveLor.Logging;



namespace Obrefen.CalveLor.FFAdminTool
{
	/// <summary>
	/// Summary description for Restore.
	/// </summary>
	public class RestorePage : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Static, so one logger serves every instance; it records entry and exit traces and
        /// exceptions from both the worker thread and the UI thread.
        /// </summary>
        private static readonly CommonLogger2 _logger = new CommonLogger2(typeof(RestorePage));

        
      [DllImport("DGPcmnUI.dll", CharSet = CharSet.Auto)]
      public static extern int GetFilteredBrowseForFolderEx
         ([MarshalAs(UnmanagedType.I4)]int hParent,
         [MarshalAs(UnmanagedType.BStr)]string strDescription,
         [MarshalAs(UnmanagedType.BStr)] out string bstrXMLFileList);
      [DllImport("DGPcmnUI.dll", CharSet = CharSet.Auto)]
      public static extern int GetFilteredOpenFileDlgEx
         ([MarshalAs(UnmanagedType.U4)]uint iParent,
         [MarshalAs(UnmanagedType.BStr)]string bstrFilter,
         [MarshalAs(UnmanagedType.Bool)]bool bMultiSelect,
         [MarshalAs(UnmanagedType.BStr)] out string bstrXMLFileList);

        private TextBox restoreTextBox;
		private System.Windows.Forms.Button restoreBrowseButton;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button restoreNowButton;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.HelpProvider helpProvider1;
       private Label label1;
       private Label label2;
       private Label label5;
       private Label label6;
       private BackgroundWorker backgroundWorker1;
       
       /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public RestorePage()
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
           System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RestorePage));
           this.restoreTextBox = new System.Windows.Forms.TextBox();
           this.restoreBrowseButton = new System.Windows.Forms.Button();
           this.label4 = new System.Windows.Forms.Label();
           this.restoreNowButton = new System.Windows.Forms.Button();
           this.label3 = new System.Windows.Forms.Label();
           this.helpProvider1 = new System.Windows.Forms.HelpProvider();
           this.label1 = new System.Windows.Forms.Label();
           this.label2 = new System.Windows.Forms.Label();
           this.label5 = new System.Windows.Forms.Label();
           this.label6 = new System.Windows.Forms.Label();
           this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
           this.SuspendLayout();
           // 
           // restoreTextBox
           // 
           this.restoreTextBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
           this.helpProvider1.SetHelpKeyword(this.restoreTextBox, resources.GetString("restoreTextBox.HelpKeyword"));
           this.helpProvider1.SetHelpNavigator(this.restoreTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("restoreTextBox.HelpNavigator"))));
           resources.ApplyResources(this.restoreTextBox, "restoreTextBox");
           this.restoreTextBox.Name = "restoreTextBox";
           this.restoreTextBox.ReadOnly = true;
           this.helpProvider1.SetShowHelp(this.restoreTextBox, ((bool)(resources.GetObject("restoreTextBox.ShowHelp"))));
           this.restoreTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.restoreTextBox_KeyPress);
           this.restoreTextBox.TextChanged += new System.EventHandler(this.restoreTextBox_TextChanged);
           // 
           // restoreBrowseButton
           // 
           this.helpProvider1.SetHelpKeyword(this.restoreBrowseButton, resources.GetString("restoreBrowseButton.HelpKeyword"));
           this.helpProvider1.SetHelpNavigator(this.restoreBrowseButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("restoreBrowseButton.HelpNavigator"))));
           resources.ApplyResources(this.restoreBrowseButton, "restoreBrowseButton");
           this.restoreBrowseButton.Name = "restoreBrowseButton";
           this.helpProvider1.SetShowHelp(this.restoreBrowseButton, ((bool)(resources.GetObject("restoreBrowseButton.ShowHelp"))));
           this.restoreBrowseButton.Click += new System.EventHandler(this.restoreBrowseButton_Click);
           // 
           // label4
           // 
           resources.ApplyResources(this.label4, "label4");
           this.label4.Name = "label4";
           this.helpProvider1.SetShowHelp(this.label4, ((bool)(resources.GetObject("label4.ShowHelp"))));
           // 
           // restoreNowButton
           // 
           resources.ApplyResources(this.restoreNowButton, "restoreNowButton");
           this.helpProvider1.SetHelpKeyword(this.restoreNowButton, resources.GetString("restoreNowButton.HelpKeyword"));
           this.helpProvider1.SetHelpNavigator(this.restoreNowButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("restoreNowButton.HelpNavigator"))));
           this.restoreNowButton.Name = "restoreNowButton";
           this.helpProvider1.SetShowHelp(this.restoreNowButton, ((bool)(resources.GetObject("restoreNowButton.ShowHelp"))));
           this.restoreNowButton.Click += new System.EventHandler(this.restoreNowButton_Click);
           // 
           // label3
           // 
           resources.ApplyResources(this.label3, "label3");
           this.label3.Name = "label3";
           this.helpProvider1.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
           // 
           // helpProvider1
           // 
           resources.ApplyResources(this.helpProvider1, "helpProvider1");
           // 
           // label1
           // 
           resources.ApplyResources(this.label1, "label1");
           this.label1.Name = "label1";
           this.helpProvider1.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
           // 
           // label2
           // 
           resources.ApplyResources(this.label2, "label2");
           this.label2.Name = "label2";
           this.helpProvider1.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
           // 
           // label5
           // 
           resources.ApplyResources(this.label5, "label5");
           this.label5.Name = "label5";
           this.helpProvider1.SetShowHelp(this.label5, ((bool)(resources.GetObject("label5.ShowHelp"))));
           // 
           // label6
           // 
           resources.ApplyResources(this.label6, "label6");
           this.label6.Name = "label6";
           this.helpProvider1.SetShowHelp(this.label6, ((bool)(resources.GetObject("label6.ShowHelp"))));
           // 
           // backgroundWorker1
           // 
           this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
           this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
           // 
           // RestorePage
           // 
           this.Controls.Add(this.label6);
           this.Controls.Add(this.label5);
           this.Controls.Add(this.label2);
           this.Controls.Add(this.label1);
           this.Controls.Add(this.restoreTextBox);
           this.Controls.Add(this.restoreBrowseButton);
           this.Controls.Add(this.label4);
           this.Controls.Add(this.restoreNowButton);
           this.Controls.Add(this.label3);
           resources.ApplyResources(this, "$this");
           this.helpProvider1.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
           this.Name = "RestorePage";
           this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
           this.Load += new System.EventHandler(this.RestorePage_Load);
           this.ResumeLayout(false);
           this.PerformLayout();

        }
		#endregion
       /// <summary>
       /// Also called directly by restoreTextBox_KeyPress with a KeyPressEventArgs, so it must not
       /// depend on the event arguments.
       /// </summary>
       private void restoreNowButton_Click(object sender, System.EventArgs e)
        {
            // An empty path or a folder that does not exist is rejected before any confirmation,
            // and focus returns to the text box so it can be corrected.
            if ((restoreTextBox.Text.Length <= 0) ||
                (!System.IO.Directory.Exists(restoreTextBox.Text)))
            {
                restoreTextBox.Select();
               
                String caption = Constants.InvalidFieldCaptionString;
                String message = Constants.InvalidFieldMessageString;
                MessageBox.Show(this, message,caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            String strMessage =  Constants.idsrestorewarning;
			String strTitle =  Constants.idsFFAT;
            
            DialogResult res = MessageBox.Show(this, strMessage, strTitle, 
                MessageBoxButtons.YesNo, 
                MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            if(res == System.Windows.Forms.DialogResult.Yes)
            {
                // Cursor.Current lasts only until the message loop runs again, so the finally
                // block resets it after the progress dialog closes.
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                ProgressDialog dlg = new ProgressDialog();
                // The dialog is passed as the work item's state. ShowDialog blocks this thread
                // until the worker, or the user, ends the dialog.
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.RestoreWorker), dlg);
                res = dlg.ShowDialog();
                    // Only a Cancel result starts services; any other result skips the restart
                    // entirely.
                    if ( res == DialogResult.Cancel )
                {
                   // Need to start services here.
                        try
                        {

                            // The button is disabled before RunWorkerAsync, which throws if the
                            // worker is already busy; a failure to start is logged and shown here
                            // rather than in RunWorkerCompleted.
                            restoreNowButton.Enabled = false;
                        backgroundWorker1.RunWorkerAsync();
                        this.Cursor = Cursors.WaitCursor;
                    }
                        catch (Exception exception)
                        {
                            _logger.LogException("restoreNowButton_Click: Problem restarting Process Manager services.",
                                exception);
                            MessageBox.Show(Constants.ServicesStartupFailureMessage, 
                                Constants.ServicesStartupFailureCaption,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Hand);

                        }
                    }
                }
                catch ( Exception ex)
                {
                MessageBox.Show(ex.Message, strTitle, 
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                finally
                {
                Cursor.Current = Cursors.Default;
            }
        }
        }

        /// <summary>
        /// Runs on a background thread, so it shows no UI; any exception surfaces as e.Error in
        /// backgroundWorker1_RunWorkerCompleted.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                ServiceManager sm = new ServiceManager();
                // Failures are logged here and rethrown, so RunWorkerCompleted reports them.
                sm.StartServices(ConfigType.CALVELOR);
            }
            catch (Exception exception)
            {
                _logger.LogException("backgroundWorker1_DoWork: Problem restarting Process Manager services.", 
                    exception);
                throw;
            }
        }

        /// <summary>
        /// Runs back on the UI thread whether or not DoWork failed, so the cursor reset and the
        /// re-enabled button happen in both cases.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(Constants.ServicesStartupFailureMessage, 
                    Constants.ServicesStartupFailureCaption,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
            }
            this.Cursor = Cursors.Default;
            restoreNowButton.Enabled = true;
        }
       
        private void restoreTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
           // Character 13 is the carriage return sent by Enter. Marking it handled stops the text
           // box from processing the key itself.
           if (e.KeyChar == (char)13)
            {
            e.Handled = true;
            this.restoreNowButton_Click( sender, e);
            }
        }

        private void restoreBrowseButton_Click(object sender, System.EventArgs e)
		{                                      
            Environment.SpecialFolder tempLocationType = Environment.SpecialFolder.Desktop;
            string strDefaultInstallDir = string.Empty;
            string targetFolder;
            
            // The browser starts at the Desktop with an empty default directory.
            FolderBrowserDialog transportFolderDialog = Obrefen.Dgp.UiCs.DialogFactory.BrowserDialogFactory(
                tempLocationType, strDefaultInstallDir, false,
                Constants.BrowseForSourceFolderMessage);
            
            targetFolder = Obrefen.Dgp.UiCs.DialogBehavior.DisplayFolderBrowserDialog(transportFolderDialog);
            // A null result leaves the current path unchanged.
            if (targetFolder != null)
            {
              restoreTextBox.Text = targetFolder;
            }
		}

        private void RestorePage_Load(object sender, EventArgs e)
        {
            // Turns the help file name loaded from resources into a path under the application's
            // startup folder.
            helpProvider1.HelpNamespace = Application.StartupPath + "\\" + helpProvider1.HelpNamespace;
            // Starts disabled; restoreTextBox_TextChanged enables it once a path appears.
            restoreNowButton.Enabled = false;
        }

        /// <summary>
        /// Progress runs on a 0 to 100 scale: increments of 1, 5 and 90 reach 96, and StepTo(100)
        /// completes the bar on both the success and failure paths.
        /// </summary>
        private void RestoreWorker( object progressDialog )
        {
            _logger.TraceEntry("RestoreWorker", "progressDialog: {0}", progressDialog);
            IProgressCallback dlg = progressDialog as IProgressCallback;
            dlg.Begin(0, 100);
            dlg.SetCaption(Constants.restoreProgress);
            string sourcePath = restoreTextBox.Text;
            bool testRestoreError = false;
            string str = Constants.WorkflowRestoreStart;
            dlg.SetText(str);
            dlg.Increment(1);

            try
            {
                RestoreOperations restoreManager = new RestoreOperations();
                dlg.Increment(5);
                // If the user is already aborting, Restore is skipped, but the bar still advances
                // by 90 and the success branch below is then skipped too.
                if (false == dlg.IsAborting)
                {
                    restoreManager.Restore(sourcePath);
                }
                dlg.Increment(90);
                testRestoreError = false;
            }
            catch
            {
                // On failure, a dialog that is not aborting shows the failure text at 100 and is
                // ended after a short pause. The message box then appears regardless of aborting.
                str = Constants.WorkflowRestoreFailure;
                if (false == dlg.IsAborting)
                {
                    dlg.DisableCancelButton();
                    dlg.SetText(str);
                    dlg.StepTo(100);
                    Thread.Sleep(100);
                    dlg.End();
                }
                
                MessageBox.Show(str, Constants.restoreProgress, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                if (dlg.IsAborting == true)
                {
                    restoreNowButton.Enabled = true;
                }

                // Setting this flag makes the method return early, so the failed run never reaches
                // the success branch.
                testRestoreError = true;
            }

            if (testRestoreError)
            {
                _logger.TraceExit("RestoreWorker");
                return;
            }

            // On success, the result text stays visible for three seconds before End closes out
            // the dialog; an aborting dialog is left alone.
            if (false == dlg.IsAborting)
            {
                str = Constants.RestoreSuccess;
                dlg.DisableCancelButton();
                dlg.SetText(str);
                dlg.StepTo(100);
                Thread.Sleep(3000);
                dlg.End();
            }
            _logger.TraceExit("RestoreWorker");
        }

        /// <summary>
        /// Only emptiness is checked here; whether the folder exists is checked when Restore Now is
        /// clicked.
        /// </summary>
        private void restoreTextBox_TextChanged(object sender, EventArgs e)
        {
            if (restoreTextBox.Text != string.Empty)
            {
                restoreNowButton.Enabled = true;
            }
            else
            {
                restoreNowButton.Enabled = false;
            }
        }

	}
}
