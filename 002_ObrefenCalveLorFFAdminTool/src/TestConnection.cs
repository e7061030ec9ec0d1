using System;
using System.Drawing;
using System.Windows.Forms;
using Obrefen.CalveLor.Rms.CsClient;

namespace Obrefen.CalveLor.FFAdminTool
{
	/// <summary>
	/// Logs in to one repository connection through the repository service and reports the outcome.
	/// A null credentials hint asks for a user name and password; any other hint logs in without them.
	/// Built with no arguments, the dialog only says that no test can be made.
	/// </summary>
	public class TestConnection : System.Windows.Forms.Form
	{
		private string rmsServiceUri;
		private string repositoryName;
		private Label infoLabel = new Label();
		private TextBox userNameTextBox;
		private TextBox passwordTextBox;
		private Button testButton = new Button();
		private Button closeButton = new Button();

		public TestConnection() : this(false)
		{
			infoLabel.Text = Constants.cannotPerformConnectionTest;
			testButton.Enabled = false;
		}

		public TestConnection(string credentialsHint, string rmsServiceUri, string repositoryName) : this(credentialsHint == null)
		{
			this.rmsServiceUri = rmsServiceUri;
			this.repositoryName = repositoryName;
			infoLabel.Text = "Repository: " + repositoryName + "\nService: " + rmsServiceUri;
		}

		private TestConnection(bool askCredentials)
		{
			int top = 60;
			this.Text = "Test Connection";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			infoLabel.SetBounds(12, 12, 356, 40);
			this.Controls.Add(infoLabel);
			if (askCredentials)
			{
				GroupBox loginGroupBox = new GroupBox();
				loginGroupBox.Text = Constants.loginInformation;
				loginGroupBox.SetBounds(12, top, 356, 80);
				userNameTextBox = AddField(loginGroupBox, "User name:", 20);
				passwordTextBox = AddField(loginGroupBox, "Password:", 48);
				passwordTextBox.UseSystemPasswordChar = true;
				this.Controls.Add(loginGroupBox);
				top += 90;
			}
			testButton.Text = "&Test";
			testButton.SetBounds(200, top, 80, 24);
			testButton.Click += new EventHandler(this.testButton_Click);
			closeButton.Text = "Close";
			closeButton.DialogResult = DialogResult.Cancel;
			closeButton.SetBounds(288, top, 80, 24);
			this.Controls.Add(testButton);
			this.Controls.Add(closeButton);
			this.AcceptButton = testButton;
			this.CancelButton = closeButton;
			this.ClientSize = new Size(380, top + 36);
		}

		internal static TextBox AddField(GroupBox group, string text, int top)
		{
			Label label = new Label();
			label.Text = text;
			label.SetBounds(10, top + 3, 90, 20);
			TextBox box = new TextBox();
			box.SetBounds(104, top, 240, 20);
			group.Controls.Add(label);
			group.Controls.Add(box);
			return box;
		}

		private void testButton_Click(object sender, System.EventArgs e)
		{
			string message;
			Cursor.Current = Cursors.WaitCursor;
			bool connected = RunTest(userNameTextBox == null ? "" : userNameTextBox.Text, passwordTextBox == null ? "" : passwordTextBox.Text, out message);
			Cursor.Current = Cursors.Default;
			MessageBox.Show(this, message, connected ? Constants.testConnectionSuccessCaption : Constants.testConnectionFailureCaption,
				MessageBoxButtons.OK, connected ? MessageBoxIcon.Information : MessageBoxIcon.Error);
		}

		/// <summary>
		/// Logs in to the repository through the service, and out again on success. The message is the
		/// success text, or the failure text for a service that fails or does not answer, for a refused
		/// login, or for anything else.
		/// </summary>
		public bool RunTest(string userName, string password, out string message)
		{
			try
			{
				using (RMSClientHelper rmsClient = new RMSClientHelper())
				{
					rmsClient.ChangeServerURL(rmsServiceUri);
					rmsClient.CurrentDMS = repositoryName;
					rmsClient.AuthenticateUser(userName, password, "");
					if (!rmsClient.IsAuthenticated())
					{
						message = Constants.testConnectionUserNamePasswordFailureMessage;
						return false;
					}
					rmsClient.Disconnect();
				}
				message = Constants.testConnectionSuccessMessage;
				return true;
			}
			catch (ServerException ex)
			{
				// The service names a refused login by an authentication, credentials or access code.
				bool refused = ex.ErrorCode != null && (ex.ErrorCode.IndexOf("Authenticat") >= 0
					|| ex.ErrorCode.IndexOf("Credentials") >= 0 || ex.ErrorCode.IndexOf("Unauthorized") >= 0);
				message = refused ? Constants.testConnectionUserNamePasswordFailureMessage : Constants.testConnectionServerFailureMessage;
			}
			catch (ClientException ex)
			{
				message = ex.ErrorCode == ErrorCode.TRANSPORT_ERROR ? Constants.testConnectionServerFailureMessage : Constants.testConnectionFailureMessage;
			}
			catch (Exception)
			{
				message = Constants.testConnectionFailureMessage;
			}
			return false;
		}
	}
}
