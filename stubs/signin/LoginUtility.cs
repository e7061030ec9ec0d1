// Stand-in for the sign-in service (not in the tree): tells a Process Manager configuration from the
// registry and asks for a Process Manager account from the user store in a login dialog.
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using obrefen.dgpcmncs.core.tools;
using Obrefen.CalveLor.UserManagement;

namespace Obrefen.CalveLor.Security
{
    public enum eAppExe { FFAT }

    public class LoginUtility
    {
        private FFUser currentUser;

        /// <summary>
        /// The account of the last successful Login, else null.
        /// </summary>
        public FFUser CurrentUser
        {
            get { return currentUser; }
        }

        /// <summary>
        /// True when the install's A_PRODUCTCONFIGCODE is WORK; false when it is missing.
        /// </summary>
        public static bool IsProcessManagerConfiguration()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Config.InstallationKey))
            {
                return key != null && (key.GetValue("A_PRODUCTCONFIGCODE") as string) == "WORK";
            }
        }

        /// <summary>
        /// Shows the login dialog until a Process Manager account signs in (true) or the user cancels (false).
        /// </summary>
        public bool Login(eAppExe application)
        {
            using (Form form = new Form())
            {
                TextBox name = new TextBox();
                TextBox password = new TextBox();
                password.UseSystemPasswordChar = true;
                Button ok = new Button();
                Button cancel = new Button();
                form.Text = application + " - Login";
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.MaximizeBox = form.MinimizeBox = false;
                form.ClientSize = new Size(300, 116);
                AddRow(form, "User name:", name, 12);
                AddRow(form, "Password:", password, 44);
                ok.Text = "OK";
                ok.SetBounds(124, 80, 80, 24);
                cancel.Text = "Cancel";
                cancel.DialogResult = DialogResult.Cancel;
                cancel.SetBounds(210, 80, 80, 24);
                form.Controls.AddRange(new Control[] { ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                ok.Click += delegate
                {
                    currentUser = UserStore.Check(AccountKind.ProcessManager, name.Text.Trim(), password.Text);
                    if (currentUser != null)
                    {
                        form.DialogResult = DialogResult.OK;
                        return;
                    }
                    MessageBox.Show(form, "The user name or password is not correct.", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    password.Clear();
                    password.Focus();
                };
                return form.ShowDialog() == DialogResult.OK;
            }
        }

        private static void AddRow(Form form, string text, TextBox box, int top)
        {
            Label label = new Label();
            label.Text = text;
            label.SetBounds(10, top + 3, 90, 20);
            box.SetBounds(104, top, 186, 20);
            form.Controls.Add(label);
            form.Controls.Add(box);
        }
    }
}
