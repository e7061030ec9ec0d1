using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obrefen.CalveLor.Installer.Wizard
{
    /// <summary>
    /// The buttons of the wizard sheet.
    /// </summary>
    [Flags]
    public enum WizardButtons
    {
        None = 0,
        Back = 1,
        Next = 2,
        Finish = 4,
        Cancel = 8
    }

    /// <summary>
    /// Arguments of WizardNext and WizardBack: Cancel keeps the page.
    /// </summary>
    public class WizardPageEventArgs : CancelEventArgs
    {
    }

    /// <summary>
    /// A page of a WizardSheet. The sheet raises the events; the protected methods reach the
    /// sheet and take effect only while this page is the active one.
    /// </summary>
    public class WizardPage : UserControl
    {
        /// <summary>
        /// The page is about to be shown; Cancel skips it.
        /// </summary>
        public event CancelEventHandler SetActive;

        /// <summary>
        /// The user wants to stop; Cancel vetoes it.
        /// </summary>
        public event CancelEventHandler QueryCancel;

        public event EventHandler<WizardPageEventArgs> WizardNext;
        public event EventHandler<WizardPageEventArgs> WizardBack;

        internal void RaiseSetActive(CancelEventArgs e)
        {
            SetActive?.Invoke(this, e);
        }

        internal void RaiseQueryCancel(CancelEventArgs e)
        {
            QueryCancel?.Invoke(this, e);
        }

        internal void RaiseWizardNext(WizardPageEventArgs e)
        {
            WizardNext?.Invoke(this, e);
        }

        internal void RaiseWizardBack(WizardPageEventArgs e)
        {
            WizardBack?.Invoke(this, e);
        }

        private WizardSheet Sheet
        {
            get { return (WizardSheet)FindForm(); }
        }

        /// <summary>
        /// Shows Back, Next or Finish, and Cancel as given, enabled.
        /// </summary>
        protected void SetWizardButtons(WizardButtons buttons)
        {
            Sheet.SetWizardButtons(this, buttons);
        }

        /// <summary>
        /// Disables every button, or enables again those set by SetWizardButtons.
        /// </summary>
        protected void EnableAllWizardButtons(bool enable)
        {
            Sheet.EnableAllWizardButtons(this, enable);
        }

        protected void EnableWizardButton(WizardButtons button, bool enable)
        {
            Sheet.EnableWizardButton(this, button, enable);
        }

        protected void SetTopmostWindow(bool topmost)
        {
            Sheet.SetTopmostWindow(this, topmost);
        }

        /// <summary>
        /// Goes to the page of that Name.
        /// </summary>
        protected void SetActivePage(string name)
        {
            Sheet.SetActivePage(this, name);
        }

        /// <summary>
        /// Acts as if the user had clicked the button.
        /// </summary>
        protected void PressButton(WizardButtons button)
        {
            Sheet.PressButton(this, button);
        }
    }

    /// <summary>
    /// The white banner at the top of an interior page.
    /// </summary>
    public class WizardBanner : Panel
    {
        private readonly Label titleLabel = new Label();
        private readonly Label subtitleLabel = new Label();

        public WizardBanner()
        {
            BackColor = SystemColors.Window;
            Height = 60;
            titleLabel.Font = new Font(Font, FontStyle.Bold);
            titleLabel.Bounds = new Rectangle(16, 10, 460, 18);
            subtitleLabel.Bounds = new Rectangle(32, 30, 444, 28);
            Label line = new Label();
            line.BorderStyle = BorderStyle.Fixed3D;
            line.Height = 2;
            line.Dock = DockStyle.Bottom;
            Controls.AddRange(new Control[] { titleLabel, subtitleLabel, line });
        }

        public string Title
        {
            get { return titleLabel.Text; }
            set { titleLabel.Text = value; }
        }

        public string Subtitle
        {
            get { return subtitleLabel.Text; }
            set { subtitleLabel.Text = value; }
        }
    }

    /// <summary>
    /// An interior page: banner on top, content from y = 72.
    /// </summary>
    public class WizardBannerPage : WizardPage
    {
        private readonly WizardBanner banner = new WizardBanner();

        public WizardBannerPage()
        {
            banner.Dock = DockStyle.Top;
            Controls.Add(banner);
        }

        public WizardBanner Banner
        {
            get { return banner; }
        }
    }

    /// <summary>
    /// An exterior page (first and last): white, with a strip down the left side; content from
    /// x = 176.
    /// </summary>
    public class WizardFullPage : WizardPage
    {
        public WizardFullPage()
        {
            BackColor = SystemColors.Window;
            Panel strip = new Panel();
            strip.BackColor = Color.FromArgb(0, 84, 147);
            strip.Width = 164;
            strip.Dock = DockStyle.Left;
            Controls.Add(strip);
        }
    }
}
