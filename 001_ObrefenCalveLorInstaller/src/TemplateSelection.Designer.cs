namespace Obrefen.CalveLor.Installer
{
    partial class TemplateSelection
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxLegal = new System.Windows.Forms.CheckBox();
            this.checkBoxPreK_12 = new System.Windows.Forms.CheckBox();
            this.checkBoxGeneric = new System.Windows.Forms.CheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxLegal);
            this.groupBox1.Controls.Add(this.checkBoxPreK_12);
            this.groupBox1.Controls.Add(this.checkBoxGeneric);
            this.groupBox1.Location = new System.Drawing.Point(20, 72);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(460, 90);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "groupBox1";
            // 
            // checkBoxLegal
            // 
            this.checkBoxLegal.AutoSize = true;
            this.checkBoxLegal.Location = new System.Drawing.Point(19, 65);
            this.checkBoxLegal.Name = "checkBoxLegal";
            this.checkBoxLegal.Size = new System.Drawing.Size(48, 18);
            this.checkBoxLegal.TabIndex = 2;
            this.checkBoxLegal.Text = "legal";
            this.checkBoxLegal.UseVisualStyleBackColor = true;
            this.checkBoxLegal.CheckedChanged += new System.EventHandler(this.checkBoxLegal_CheckedChanged);
            // 
            // checkBoxPreK_12
            // 
            this.checkBoxPreK_12.AutoSize = true;
            this.checkBoxPreK_12.Location = new System.Drawing.Point(19, 41);
            this.checkBoxPreK_12.Name = "checkBoxPreK_12";
            this.checkBoxPreK_12.Size = new System.Drawing.Size(67, 18);
            this.checkBoxPreK_12.TabIndex = 1;
            this.checkBoxPreK_12.Text = "preK_12";
            this.checkBoxPreK_12.UseVisualStyleBackColor = true;
            this.checkBoxPreK_12.CheckedChanged += new System.EventHandler(this.checkBoxPreK_12_CheckedChanged);
            // 
            // checkBoxGeneric
            // 
            this.checkBoxGeneric.AutoSize = true;
            this.checkBoxGeneric.Location = new System.Drawing.Point(19, 18);
            this.checkBoxGeneric.Name = "checkBoxGeneric";
            this.checkBoxGeneric.Size = new System.Drawing.Size(62, 18);
            this.checkBoxGeneric.TabIndex = 0;
            this.checkBoxGeneric.Text = "generic";
            this.checkBoxGeneric.UseVisualStyleBackColor = true;
            this.checkBoxGeneric.CheckedChanged += new System.EventHandler(this.checkBoxGeneric_CheckedChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(20, 170);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(24, 24);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(60, 170);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(400, 125);
            this.label1.TabIndex = 3;
            this.label1.Text = "label1";
            // 
            // TemplateSelection
            // 
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.groupBox1);
            this.Name = "TemplateSelection";
            this.Load += new System.EventHandler(this.TemplateSelection_Load);
            this.QueryCancel += new System.ComponentModel.CancelEventHandler(this.TemplateSelection_QueryCancel);
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.TemplateSelection_SetActive);
            this.WizardNext += new System.EventHandler<Obrefen.CalveLor.Installer.Wizard.WizardPageEventArgs>(this.TemplateSelection_WizardNext);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBoxLegal;
        private System.Windows.Forms.CheckBox checkBoxPreK_12;
        private System.Windows.Forms.CheckBox checkBoxGeneric;
    }
}
