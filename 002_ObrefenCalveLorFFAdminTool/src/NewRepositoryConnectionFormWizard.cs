using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obrefen.CalveLor.FFAdminTool
{
	/// <summary>
	/// Summary description for NewRepositoryConnectionFormWizard.
	/// 
	/// This is the main container for the wizard.  It essentially defines the size of the dialog and sets a wizard
	/// page.  We use a custom user control as our wizard page so we can dynamically control the content we
	/// present to the user.
	/// </summary>
	public class NewRepositoryConnectionFormWizard : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Static, so every wizard instance and every page shares one set of values, and values
		/// from an earlier run stay until overwritten.
		/// </summary>
		public static FFAdminToolCommon.ConnectorConfigurationInformation connectorInformation = new FFAdminToolCommon.ConnectorConfigurationInformation();
        public NewRepositoryConnectionHomeWizard homeWizard;
        public FinishWizard finishWizard;
        public LocationWizard locationWizard;
        public RepositoryConnectionsPage connectionPage;
        // this is used to sort lists when adding repository connections
        private FFAdminToolCommon ffatCommon;

		/// <summary>
		/// The fields are set before InitializeWizardPages because FinishWizard receives
		/// ffatCommon.
		/// </summary>
		public NewRepositoryConnectionFormWizard(RepositoryConnectionsPage connectionPage, FFAdminToolCommon ffatCommon)
		{
            this.connectionPage = connectionPage;
            this.ffatCommon = ffatCommon;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			InitializeWizardPages();

			// Start out with the home wizards
			LoadHomeWizard();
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

		private void InitializeWizardPages()
		{
            homeWizard = new NewRepositoryConnectionHomeWizard(this);
            locationWizard = new LocationWizard(this);
            finishWizard = new FinishWizard(this, ffatCommon);
		}

		public void LoadHomeWizard()
		{
			// Clear only detaches the current page. The pages are created once and reused, so each
			// keeps its entered text between visits.
			this.Controls.Clear();
			AcceptButton = homeWizard.GetAcceptButton();
			CancelButton = homeWizard.GetCancelButton();
			this.Controls.Add(homeWizard);
            homeWizard.SetFocus();
		}

		public void LoadLocationWizard()
		{
			this.Controls.Clear();
			AcceptButton = locationWizard.GetAcceptButton();
			CancelButton = locationWizard.GetCancelButton();
			this.Controls.Add(locationWizard);
            locationWizard.SetFocus();
		}

		public void LoadFinishWizard()
		{
			this.Controls.Clear();
            // Filled in from the shared information before it is shown, so it reflects what the
            // location page just stored.
            finishWizard.InitializePage();
			AcceptButton = finishWizard.GetAcceptButton();
			CancelButton = finishWizard.GetCancelButton();
			this.Controls.Add(finishWizard);
            finishWizard.SetFocus();
		}

		/// <summary>
		/// False only for a local document library. Every other type and location pair shows the
		/// location page.
		/// </summary>
		public bool HasLocationPage()
		{
			// IsLocal is always true for document library connectors
			if (connectorInformation.dmsType.Equals(FFAdminToolCommon.DMSType.DocumentLibrary) &&
			   connectorInformation.dmsLocation.Equals(FFAdminToolCommon.DMSLocation.Local))
				return false;

			return true;
		}

		public void CloseWizard()
		{
            // Closing ends ShowDialog; the caller then disposes the form, and with it only the page
            // currently in its Controls. The detached pages are not disposed there.
            this.Close();
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NewRepositoryConnectionFormWizard));
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "NewRepositoryConnectionFormWizard";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
		}
		#endregion
	}
}
