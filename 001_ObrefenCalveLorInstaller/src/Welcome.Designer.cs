namespace Obrefen.CalveLor.Installer
{
    partial class Welcome
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Welcome));
            this.titleLabel = new System.Windows.Forms.Label();
            this.subtitleLabel = new System.Windows.Forms.Label();
            this.pressNextLabel = new System.Windows.Forms.Label();
            this.messageLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // subtitleLabel
            // 
            resources.ApplyResources(this.subtitleLabel, "subtitleLabel");
            this.subtitleLabel.BackColor = System.Drawing.SystemColors.Window;
            this.subtitleLabel.Name = "subtitleLabel";
            // 
            // pressNextLabel
            // 
            resources.ApplyResources(this.pressNextLabel, "pressNextLabel");
            this.pressNextLabel.BackColor = System.Drawing.SystemColors.Window;
            this.pressNextLabel.Name = "pressNextLabel";
            // 
            // messageLabel
            // 
            resources.ApplyResources(this.messageLabel, "messageLabel");
            this.messageLabel.Name = "messageLabel";
            // 
            // Welcome
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.pressNextLabel);
            this.Controls.Add(this.subtitleLabel);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.messageLabel);
            this.Name = "Welcome";
            this.QueryCancel += new System.ComponentModel.CancelEventHandler(this.Welcome_QueryCancel);
            this.Load += new System.EventHandler(this.Welcome_Load);
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.Welcome_SetActive);
            this.WizardNext += new System.EventHandler<Obrefen.CalveLor.Installer.Wizard.WizardPageEventArgs>(this.Welcome_WizardNext);
            this.Controls.SetChildIndex(this.messageLabel, 0);
            this.Controls.SetChildIndex(this.titleLabel, 0);
            this.Controls.SetChildIndex(this.subtitleLabel, 0);
            this.Controls.SetChildIndex(this.pressNextLabel, 0);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Label subtitleLabel;
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.Label pressNextLabel;
    }
}
