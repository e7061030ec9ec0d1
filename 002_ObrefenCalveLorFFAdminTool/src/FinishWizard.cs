using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Obrefen.CalveLor.FFAdminTool
{
	/// <summary>
	/// Last wizard page. It shows what the earlier pages chose, asks for the connection's unique name
	/// and stores the new, not yet active connection through FFAdminToolCommon.
	/// </summary>
	public class FinishWizard : System.Windows.Forms.UserControl
	{
		private NewRepositoryConnectionFormWizard wizardForm;
		private FFAdminToolCommon ffatCommon;
		private PictureBox pictureBox1 = new PictureBox();
		private Label summaryLabel = new Label();
		private TextBox uniqueNameTextBox = new TextBox();
		private Button backButton = new Button();
		private Button finishButton = new Button();
		private Button cancelButton = new Button();

		public FinishWizard(NewRepositoryConnectionFormWizard wizardForm, FFAdminToolCommon ffatCommon)
		{
			this.wizardForm = wizardForm;
			this.ffatCommon = ffatCommon;

			Label titleLabel = new Label();
			Label uniqueNameLabel = new Label();
			GroupBox separator = new GroupBox();
			pictureBox1.SetBounds(0, 0, 150, 312);
			pictureBox1.BackColor = Color.SteelBlue;
			string bitmapFile = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\calvelor_repository_wizard_background.bmp";
			if (File.Exists(bitmapFile))
			{
				pictureBox1.Image = new Bitmap(bitmapFile);
			}
			titleLabel.Text = "The new repository connection is ready to be added.";
			titleLabel.SetBounds(166, 16, 320, 20);
			summaryLabel.SetBounds(166, 44, 320, 80);
			uniqueNameLabel.Text = "Connection name:";
			uniqueNameLabel.SetBounds(166, 136, 320, 20);
			uniqueNameTextBox.SetBounds(166, 158, 320, 20);
			separator.SetBounds(0, 314, 500, 2);
			backButton.Text = "< &Back";
			backButton.SetBounds(232, 326, 80, 24);
			backButton.Click += new EventHandler(this.backButton_Click);
			finishButton.Text = "&Finish";
			finishButton.SetBounds(320, 326, 80, 24);
			finishButton.Click += new EventHandler(this.finishButton_Click);
			cancelButton.Text = "Cancel";
			cancelButton.SetBounds(408, 326, 80, 24);
			cancelButton.Click += new EventHandler(this.cancelButton_Click);
			this.Controls.AddRange(new Control[] { pictureBox1, titleLabel, summaryLabel, uniqueNameLabel, uniqueNameTextBox, separator, backButton, finishButton, cancelButton });
			this.Name = "FinishWizard";
			this.Size = new Size(500, 360);
		}

		/// <summary>
		/// Shows the type, location and address from the shared connector information and proposes the
		/// type's default name.
		/// </summary>
		public void InitializePage()
		{
			FFAdminToolCommon.ConnectorConfigurationInformation information = NewRepositoryConnectionFormWizard.connectorInformation;
			string type = Constants.docuShare;
			string uniqueName = Constants.docuShareUniqueNameInWizard;
			switch (information.dmsType)
			{
				case FFAdminToolCommon.DMSType.WebDav:
					type = Constants.webDAV;
					uniqueName = Constants.webDAVUniqueNameInWizard;
					break;
				case FFAdminToolCommon.DMSType.SharePoint:
					type = Constants.sharePoint;
					uniqueName = Constants.sharePointUniqueNameInWizard;
					break;
				case FFAdminToolCommon.DMSType.Documentum:
					type = Constants.documentum;
					uniqueName = Constants.documentumUniqueNameInWizard;
					break;
				case FFAdminToolCommon.DMSType.DocumentLibrary:
					type = Constants.documentLibrary;
					uniqueName = Constants.documentLibraryUniqueNameInWizard;
					break;
			}
			string location = information.dmsLocation == FFAdminToolCommon.DMSLocation.Local ? Constants.locationLocal : Constants.locationRemote;
			summaryLabel.Text = "Type: " + type + "\nLocation: " + location + "\nAddress: " + information.computerNameOrIPAddress;
			uniqueNameTextBox.Text = uniqueName;
		}

		public Button GetAcceptButton()
		{
			return finishButton;
		}

		public Button GetCancelButton()
		{
			return cancelButton;
		}

		public void SetFocus()
		{
			uniqueNameTextBox.Focus();
			uniqueNameTextBox.SelectAll();
		}

		private void backButton_Click(object sender, System.EventArgs e)
		{
			if (wizardForm.HasLocationPage())
			{
				wizardForm.LoadLocationWizard();
			}
			else
			{
				wizardForm.LoadHomeWizard();
			}
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			wizardForm.CloseWizard();
		}

		/// <summary>
		/// A name that is not valid or already listed keeps the page open, as does a store that fails.
		/// The connection is stored not active: only Set Active activates one.
		/// </summary>
		private void finishButton_Click(object sender, System.EventArgs e)
		{
			string uniqueName = uniqueNameTextBox.Text.Trim();
			if (!FFAdminToolCommon.IsValidRepositoryName(uniqueName))
			{
				MessageBox.Show(Constants.invalidUniqueNameMessage, Constants.invalidUniqueNameCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				SetFocus();
				return;
			}
			if (ffatCommon.IsDuplicateAndDisplayMessage(wizardForm.connectionPage, uniqueName))
			{
				SetFocus();
				return;
			}

			FFAdminToolCommon.ConnectorConfigurationInformation information = NewRepositoryConnectionFormWizard.connectorInformation;
			information.dmsName = uniqueName;
			information.status = FFAdminToolCommon.DMSStatus.NotActive;
			information.isNetworkInformationSet = false;
			try
			{
				if (!ffatCommon.StoreConnectionInformation(information, false))
				{
					return;
				}
			}
			catch (UriFormatException)
			{
				MessageBox.Show(Constants.invalidUriMessage, Constants.invalidUriCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			wizardForm.connectionPage.DisplayServersInListView();
			wizardForm.CloseWizard();
		}
	}
}
