namespace Obrefen.CalveLor.Installer
{
    partial class TypeOfInstall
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
            this.typePicture = new System.Windows.Forms.PictureBox();
            this.typeLabel = new System.Windows.Forms.Label();
            this.warningPanel = new System.Windows.Forms.Panel();
            this.backupCheckBox = new System.Windows.Forms.CheckBox();
            this.warningLabel = new System.Windows.Forms.Label();
            this.warningPicture = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.typePicture)).BeginInit();
            this.warningPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.warningPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // typePicture
            // 
            this.typePicture.Location = new System.Drawing.Point(20, 72);
            this.typePicture.Name = "typePicture";
            this.typePicture.Size = new System.Drawing.Size(32, 32);
            this.typePicture.TabIndex = 1;
            this.typePicture.TabStop = false;
            // 
            // typeLabel
            // 
            this.typeLabel.Location = new System.Drawing.Point(60, 72);
            this.typeLabel.Name = "typeLabel";
            this.typeLabel.Size = new System.Drawing.Size(400, 52);
            this.typeLabel.TabIndex = 2;
            this.typeLabel.Text = "typeLabel";
            // 
            // warningPanel
            // 
            this.warningPanel.Controls.Add(this.backupCheckBox);
            this.warningPanel.Controls.Add(this.warningLabel);
            this.warningPanel.Controls.Add(this.warningPicture);
            this.warningPanel.Location = new System.Drawing.Point(60, 140);
            this.warningPanel.Name = "warningPanel";
            this.warningPanel.Size = new System.Drawing.Size(415, 155);
            this.warningPanel.TabIndex = 3;
            // 
            // backupCheckBox
            // 
            this.backupCheckBox.AutoSize = true;
            this.backupCheckBox.Location = new System.Drawing.Point(28, 135);
            this.backupCheckBox.Name = "backupCheckBox";
            this.backupCheckBox.Size = new System.Drawing.Size(107, 17);
            this.backupCheckBox.TabIndex = 2;
            this.backupCheckBox.Text = "backupCheckBox";
            this.backupCheckBox.UseVisualStyleBackColor = true;
            this.backupCheckBox.CheckedChanged += new System.EventHandler(this.BackupCheckBox_CheckedChanged);
            // 
            // warningLabel
            // 
            this.warningLabel.Location = new System.Drawing.Point(25, 0);
            this.warningLabel.Name = "warningLabel";
            this.warningLabel.Size = new System.Drawing.Size(390, 124);
            this.warningLabel.TabIndex = 1;
            this.warningLabel.Text = "warningLabel";
            // 
            // warningPicture
            // 
            this.warningPicture.Location = new System.Drawing.Point(0, 0);
            this.warningPicture.Name = "warningPicture";
            this.warningPicture.Size = new System.Drawing.Size(16, 16);
            this.warningPicture.TabIndex = 0;
            this.warningPicture.TabStop = false;
            // 
            // TypeOfInstall
            // 
            this.AutoSize = true;
            this.Controls.Add(this.warningPanel);
            this.Controls.Add(this.typeLabel);
            this.Controls.Add(this.typePicture);
            this.Name = "TypeOfInstall";
            this.QueryCancel += new System.ComponentModel.CancelEventHandler(this.TypeOfInstall_QueryCancel);
            this.WizardBack += new System.EventHandler<Obrefen.CalveLor.Installer.Wizard.WizardPageEventArgs>(this.TypeOfInstall_WizardBack);
            this.Load += new System.EventHandler(this.TypeOfInstall_Load);
            this.WizardNext += new System.EventHandler<Obrefen.CalveLor.Installer.Wizard.WizardPageEventArgs>(this.TypeOfInstall_WizardNext);
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.TypeOfInstall_SetActive);
            this.Controls.SetChildIndex(this.typePicture, 0);
            this.Controls.SetChildIndex(this.typeLabel, 0);
            this.Controls.SetChildIndex(this.warningPanel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.typePicture)).EndInit();
            this.warningPanel.ResumeLayout(false);
            this.warningPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.warningPicture)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox typePicture;
        private System.Windows.Forms.Label typeLabel;
        private System.Windows.Forms.Panel warningPanel;
        private System.Windows.Forms.Label warningLabel;
        private System.Windows.Forms.PictureBox warningPicture;
        private System.Windows.Forms.CheckBox backupCheckBox;
    }
}
