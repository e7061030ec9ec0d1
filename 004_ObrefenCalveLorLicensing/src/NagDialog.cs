/*
 * Shows a trial reminder and the days that remain in it. The constructor lays out the controls and
 * then chooses the message from License.DaysRemaining. The two buttons close the dialog with Yes
 * or No and take no other action.
 */
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Obrefen.CalveLor.Licensing
{
    /// <summary>
    ///   Reminds the user of the trial and of the days that remain in it.
    /// </summary>
    /// <remarks>
    ///   "Enter coupon..." closes the dialog with <b>Yes</b> (the caller then opens the
    ///   <see cref="CouponDialog"/>); "Continue" closes it with <b>No</b>.
    /// </remarks>
    public class NagDialog : Form
    {
        private Label titleLabel;
        private Label messageLabel;
        private Button couponButton;
        private Button continueButton;

        /// <summary>
        ///   Creates the reminder for the application.
        /// </summary>
        /// <param name="applicationId">
        ///   The application's unique identifier.
        /// </param>
        public NagDialog(License.ApplicationId applicationId)
        {
            this.InitializeComponent();

            // With 5 days the message reads "5 day(s) of the trial remain"; with 0 or a negative
            // number it shows the ended text instead.
            int days = License.DaysRemaining(applicationId);
            this.messageLabel.Text = days > 0
                ? string.Format(CultureInfo.CurrentCulture,
                    "Express To Print runs as a trial. {0} day(s) of the trial remain.\n\nEnter a coupon to license it, or continue the trial.", days)
                : "The trial of Express To Print has ended.\n\nEnter a coupon to license it.";
        }

        /// <summary>
        /// Enter and Escape are both mapped to Continue, so closing the dialog from the keyboard
        /// returns No.
        /// </summary>
        private void InitializeComponent()
        {
            this.titleLabel = new Label();
            this.messageLabel = new Label();
            this.couponButton = new Button();
            this.continueButton = new Button();
            this.SuspendLayout();

            this.titleLabel.Font = new Font(this.Font.FontFamily, 11F, FontStyle.Bold);
            this.titleLabel.Location = new Point(12, 12);
            this.titleLabel.Size = new Size(396, 24);
            this.titleLabel.Text = "Express To Print";

            this.messageLabel.Location = new Point(12, 44);
            this.messageLabel.Size = new Size(396, 64);

            this.couponButton.DialogResult = DialogResult.Yes;
            this.couponButton.Location = new Point(194, 118);
            this.couponButton.Size = new Size(120, 28);
            this.couponButton.Text = "Enter coupon...";

            this.continueButton.DialogResult = DialogResult.No;
            this.continueButton.Location = new Point(320, 118);
            this.continueButton.Size = new Size(88, 28);
            this.continueButton.Text = "Continue";

            this.AcceptButton = this.continueButton;
            this.CancelButton = this.continueButton;
            this.ClientSize = new Size(420, 158);
            this.Controls.AddRange(new Control[] { this.titleLabel, this.messageLabel, this.couponButton, this.continueButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Express To Print - Trial";
            this.ResumeLayout(false);
        }
    }
}
