/*
 * Activates a coupon licence or returns the held licence through LicenseServer for one fixed
 * feature name. On success either button sets DialogResult to OK, which closes the modal dialog.
 * On failure the server's reason is written to the status label and the dialog stays open for
 * another try. Close ends the dialog with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FlexNet;

namespace Obrefen.CalveLor.Licensing
{
    /// <summary>
    ///   Lets the user activate a coupon licence at the licence server, or return
    ///   (remove) the licence held.
    /// </summary>
    /// <remarks>
    ///   A refusal is shown in the dialog, which stays open; "Close" closes it with
    ///   <b>Cancel</b>. The caller checks the licence again afterwards.
    /// </remarks>
    public class CouponDialog : Form
    {
        /// <summary>
        /// The feature name passed to both the activation and the return.
        /// </summary>
        private readonly string feature = "ExpressToPrintXX";
        private Label codeLabel;
        private TextBox codeTextBox;
        private Label statusLabel;
        private Button activateButton;
        private Button removeButton;
        private Button closeButton;

        /// <summary>
        ///   Creates the dialog for the application.
        /// </summary>
        /// <param name="applicationId">
        ///   The application's unique identifier.
        /// </param>
        public CouponDialog(License.ApplicationId applicationId)
        {
            this.InitializeComponent();
        }

        private void activateButton_Click(object sender, EventArgs e)
        {
            string reason;
            // The code is trimmed first, so surrounding spaces from a paste do not reach the
            // server.
            if (LicenseServer.ActivateCoupon(this.feature, this.codeTextBox.Text.Trim(), out reason))
                this.DialogResult = DialogResult.OK;
            else
                this.statusLabel.Text = "The coupon was not activated: " + reason + ".";
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            string reason;
            if (LicenseServer.ReturnLicense(this.feature, out reason))
                this.DialogResult = DialogResult.OK;
            else
                this.statusLabel.Text = "The licence was not removed: " + reason + ".";
        }

        /// <summary>
        /// Enter triggers Activate through AcceptButton, and Escape triggers Close through
        /// CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.codeLabel = new Label();
            this.codeTextBox = new TextBox();
            this.statusLabel = new Label();
            this.activateButton = new Button();
            this.removeButton = new Button();
            this.closeButton = new Button();
            this.SuspendLayout();

            this.codeLabel.Location = new Point(12, 12);
            this.codeLabel.Size = new Size(396, 20);
            this.codeLabel.Text = "Enter the coupon code to license Express To Print:";

            this.codeTextBox.Location = new Point(12, 36);
            this.codeTextBox.Size = new Size(396, 20);

            this.statusLabel.ForeColor = Color.DarkRed;
            this.statusLabel.Location = new Point(12, 66);
            this.statusLabel.Size = new Size(396, 40);

            this.activateButton.Location = new Point(112, 116);
            this.activateButton.Size = new Size(88, 28);
            this.activateButton.Text = "Activate";
            this.activateButton.Click += new EventHandler(this.activateButton_Click);

            this.removeButton.Location = new Point(206, 116);
            this.removeButton.Size = new Size(114, 28);
            this.removeButton.Text = "Remove licence";
            this.removeButton.Click += new EventHandler(this.removeButton_Click);

            this.closeButton.DialogResult = DialogResult.Cancel;
            this.closeButton.Location = new Point(326, 116);
            this.closeButton.Size = new Size(82, 28);
            this.closeButton.Text = "Close";

            this.AcceptButton = this.activateButton;
            this.CancelButton = this.closeButton;
            this.ClientSize = new Size(420, 156);
            this.Controls.AddRange(new Control[] { this.codeLabel, this.codeTextBox, this.statusLabel, this.activateButton, this.removeButton, this.closeButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Express To Print - Coupon";
            this.ResumeLayout(false);
        }
    }
}
