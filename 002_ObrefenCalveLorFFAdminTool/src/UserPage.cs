/*
 * Lists the accounts of one kind from the user store in a list view and lets the user remove the
 * selected account or add a new one from the login and contact fields. UserPage and XdlUser only
 * choose the kind and the signed-in user, and UserAccountsPage does all the work. DisplayUsers
 * rebuilds the list from UserStore and disables Remove. It runs on construction, after every add
 * or remove, and whenever the page becomes visible, so the list follows the store. IsCurrentUser
 * keeps the signed-in account from removal, both when Remove is enabled and inside RemoveUser.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obrefen.CalveLor.Logging;
using Obrefen.CalveLor.UserManagement;

namespace Obrefen.CalveLor.FFAdminTool
{
	/// <summary>
	/// The body the user accounts pages share: the accounts of one kind in the sign-in user store,
	/// Remove for the selected one, and the login and contact information of a new one with Add.
	/// </summary>
	public class UserAccountsPage : System.Windows.Forms.UserControl
	{
		private static readonly CommonLogger2 _logger = new CommonLogger2(typeof(UserAccountsPage));
		/// <summary>
		/// The account kind passed to every UserStore call of this page, fixed by the subclass.
		/// </summary>
		private readonly AccountKind kind;
		/// <summary>
		/// May be null, as XdlUser passes; IsCurrentUser is then false for every name, so any
		/// listed account can be removed.
		/// </summary>
		private readonly FFUser currentUser;
		private ListView userListView = new ListView();
		private Button removeButton = new Button();
		private TextBox userNameTextBox;
		private TextBox passwordTextBox;
		private TextBox confirmTextBox;
		private ComboBox accessLevelComboBox = new ComboBox();
		private TextBox contactTextBox = new TextBox();
		private Button addButton = new Button();

		protected UserAccountsPage(AccountKind kind, FFUser currentUser)
		{
			this.kind = kind;
			this.currentUser = currentUser;
			this.Size = new Size(616, 392);
			userListView.View = View.Details;
			userListView.FullRowSelect = true;
			// Keeps the selected row shown while focus moves to the Remove button.
			userListView.HideSelection = false;
			// The Remove handlers act only when exactly one item is selected.
			userListView.MultiSelect = false;
			userListView.Columns.Add("User name", 200);
			userListView.Columns.Add("Access level", 120);
			userListView.Columns.Add("Contact", 270);
			userListView.SetBounds(8, 8, 600, 150);
			userListView.SelectedIndexChanged += new EventHandler(this.userListView_SelectedIndexChanged);
			removeButton.Text = "&Remove";
			removeButton.Enabled = false;
			removeButton.SetBounds(518, 164, 90, 24);
			removeButton.Click += new EventHandler(this.removeButton_Click);

			GroupBox loginGroupBox = new GroupBox();
			loginGroupBox.Text = Constants.loginInformation;
			loginGroupBox.SetBounds(8, 196, 360, 140);
			// AddField puts a label at x 10 and a box at x 104 in the group; the rows sit at tops
			// 20, 48 and 76, and the access level row at 104 uses the same columns.
			userNameTextBox = TestConnection.AddField(loginGroupBox, "User name:", 20);
			passwordTextBox = TestConnection.AddField(loginGroupBox, "Password:", 48);
			passwordTextBox.UseSystemPasswordChar = true;
			confirmTextBox = TestConnection.AddField(loginGroupBox, "Confirm:", 76);
			confirmTextBox.UseSystemPasswordChar = true;
			Label levelLabel = new Label();
			levelLabel.Text = "Access level:";
			levelLabel.SetBounds(10, 107, 90, 20);
			accessLevelComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			accessLevelComboBox.Items.AddRange(new object[] { AccessLevel.Administrator, AccessLevel.Operator });
			// With DropDownList style and this preselection, SelectedItem always holds one of the
			// two levels, which addButton_Click casts.
			accessLevelComboBox.SelectedItem = AccessLevel.Operator;
			accessLevelComboBox.SetBounds(104, 104, 240, 20);
			loginGroupBox.Controls.Add(levelLabel);
			loginGroupBox.Controls.Add(accessLevelComboBox);

			GroupBox contactGroupBox = new GroupBox();
			contactGroupBox.Text = Constants.contactInformation;
			contactGroupBox.SetBounds(376, 196, 232, 140);
			contactTextBox.Multiline = true;
			contactTextBox.SetBounds(10, 20, 212, 108);
			contactGroupBox.Controls.Add(contactTextBox);

			Label noteLabel = new Label();
			noteLabel.Text = ResourceStrings.AccessLevelNote.GetString(AccessLevel.Administrator.ToString(), AccessLevel.Operator.ToString());
			noteLabel.SetBounds(8, 344, 500, 40);
			addButton.Text = "&Add";
			addButton.SetBounds(518, 344, 90, 24);
			addButton.Click += new EventHandler(this.addButton_Click);
			this.Controls.AddRange(new Control[] { userListView, removeButton, loginGroupBox, contactGroupBox, noteLabel, addButton });
			// Fills the list once the controls exist.
			DisplayUsers();
		}

		/// <summary>
		/// Adds an account of this page's kind when the name is given, valid and free, the password is
		/// given and the confirmation matches it. Returns the message that refuses it, else null.
		/// </summary>
		public string AddUser(string name, string password, string confirm, AccessLevel level, string contact)
		{
			_logger.TraceEntry("AddUser", "name: {0}, level: {1}", name, level);
			string refusal = null;
			// The checks run in this order, and the first that fails gives the only message; for
			// example, an empty name with mismatched passwords reports only the empty name.
			if (name.Length == 0)
			{
				refusal = Constants.EmptyUserNameException;
			}
			else if (!UserStore.IsValidName(name) || UserStore.List(kind).Exists(u => string.Equals(u.Id, name, StringComparison.OrdinalIgnoreCase)))
			{
				// A name is refused when UserStore.IsValidName rejects it or when an account of
				// this kind already has it, ignoring case; "Admin" is refused when "admin" exists.
				refusal = Constants.idsInvalidUsername;
			}
			else if (password.Length == 0)
			{
				refusal = Constants.EmptyPasswordException;
			}
			else if (password != confirm)
			{
				refusal = Constants.PasswordsMismatchException;
			}
			else
			{
				// The list is refreshed only after a successful add.
				UserStore.Add(kind, name, password, level, contact);
				DisplayUsers();
			}
			_logger.TraceExit("AddUser", refusal);
			return refusal;
		}

		/// <summary>
		/// Removes the account of this page's kind, but never the signed-in one; true when removed.
		/// </summary>
		public bool RemoveUser(string name)
		{
			_logger.TraceEntry("RemoveUser", "name: {0}", name);
			// When the name is the signed-in account, UserStore.Remove is not called; DisplayUsers
			// runs either way.
			bool removed = !IsCurrentUser(name) && UserStore.Remove(kind, name);
			DisplayUsers();
			_logger.TraceExit("RemoveUser", removed);
			return removed;
		}

		private bool IsCurrentUser(string name)
		{
			// A name matches only if the kind is the same and the id is equal ignoring case.
			return currentUser != null && currentUser.Kind == kind && string.Equals(currentUser.Id, name, StringComparison.OrdinalIgnoreCase);
		}

		private void DisplayUsers()
		{
			// Rebuilding drops the selection, so Remove is disabled below until a new row is
			// chosen.
			userListView.Items.Clear();
			foreach (FFUser user in UserStore.List(kind))
			{
				// Column order is id, level, contact; the item's Text is the id, which the
				// selection handlers read as the account name.
				userListView.Items.Add(new ListViewItem(new string[] { user.Id, user.Level.ToString(), user.Contact }));
			}
			removeButton.Enabled = false;
		}

		/// <summary>
		/// Fills the list again each time the page is shown, as a Restore may have replaced the store.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			if (Visible)
			{
				DisplayUsers();
			}
			base.OnVisibleChanged(e);
		}

		private void userListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Remove is enabled only for a single selected row that is not the signed-in account.
			removeButton.Enabled = userListView.SelectedItems.Count == 1 && !IsCurrentUser(userListView.SelectedItems[0].Text);
		}

		private void removeButton_Click(object sender, EventArgs e)
		{
			if (userListView.SelectedItems.Count == 1)
			{
				RemoveUser(userListView.SelectedItems[0].Text);
			}
		}

		private void addButton_Click(object sender, EventArgs e)
		{
			// The name is trimmed but the passwords are passed as typed.
			string refusal = AddUser(userNameTextBox.Text.Trim(), passwordTextBox.Text, confirmTextBox.Text,
				(AccessLevel)accessLevelComboBox.SelectedItem, contactTextBox.Text);
			if (refusal != null)
			{
				// On a refusal the fields keep their text so the entry can be corrected.
				MessageBox.Show(this, refusal, Constants.UserInputError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			// The fields are cleared only after the account was added.
			userNameTextBox.Clear();
			passwordTextBox.Clear();
			confirmTextBox.Clear();
			contactTextBox.Clear();
		}
	}

	/// <summary>
	/// The Process Manager user accounts page.
	/// </summary>
	public class UserPage : UserAccountsPage
	{
		public UserPage(FFUser currentUser) : base(AccountKind.ProcessManager, currentUser)
		{
		}
	}

	/// <summary>
	/// The XDL user accounts page.
	/// </summary>
	public class XdlUser : UserAccountsPage
	{
		/// <summary>
		/// No signed-in user is given, so no XDL account is protected from removal.
		/// </summary>
		public XdlUser(FFAT ffat) : base(AccountKind.Xdl, null)
		{
		}
	}
}
