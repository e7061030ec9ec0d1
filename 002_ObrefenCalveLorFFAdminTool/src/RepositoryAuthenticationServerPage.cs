/*
 * Edits two settings: whether a single authentication server serves all repositories, and that
 * server's address. On load it reads both values from ffat.reposConnPage.ffatCommon into the
 * checkbox and text box. The checkbox turns the text box on or off. Apply checks the trimmed text
 * and then writes both values back through the same object.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obrefen.CalveLor.FFAdminTool
{
    public class RepositoryAuthenticationServerPage : UserControl
    {
        private FFAT ffat;
        private IContainer components;
        private CheckBox checkBox1;
        private TextBox textBox1;
        private Label label1;
        private Button button1;

        public RepositoryAuthenticationServerPage(FFAT authSvrFFAT)
        {
            InitializeComponent();
            this.ffat = authSvrFFAT;
            // These assignments run after InitializeComponent, so the Constants strings replace
            // the texts set in the designer.
            checkBox1.Text = Constants.repositoryAuthenticationServerTabPageSingleServer;
            label1.Text = Constants.repositoryAuthenticationServerTabPageComputerName;
            button1.Text = Constants.repositoryAuthenticationServerTabPageApplyLabel;
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // The two tests together set the text box's Enabled state to match the checkbox.
            if (checkBox1.Checked)
            {
                this.textBox1.Enabled = true;
            }
            if (!checkBox1.Checked)
            {
                this.textBox1.Enabled = false;
            }
        }

        private void RepositoryAuthenticationServerPage_Load(object sender, EventArgs e)
        {
            String storedAuthSvrAddr = this.ffat.reposConnPage.ffatCommon.GetAuthenticationServerAddress();
            bool ifUsingAuthSvr = this.ffat.reposConnPage.ffatCommon.IfUsingAuthenticationServer();
            // An empty stored address leaves the box empty.
            if (!storedAuthSvrAddr.Equals(String.Empty))
            {
                this.textBox1.Text = storedAuthSvrAddr;
            }
            else
            {
                this.textBox1.Text = String.Empty;
            }
            if (ifUsingAuthSvr)
            {
                // Setting Checked can also raise CheckedChanged; the explicit Enabled assignment
                // gives the same result either way.
                this.checkBox1.Checked = true;
                this.textBox1.Enabled = true;
            }
            else
            {
                this.checkBox1.Checked = false;
                this.textBox1.Enabled = false;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Validation is skipped only when the box is unchecked and the text is empty. Text of
            // only spaces counts as non-empty, so it is trimmed to an empty string and then
            // validated.
            if (checkBox1.Checked || !textBox1.Text.Equals(String.Empty))
            {
                if (!FFAdminToolCommon.IsValidUri(textBox1.Text.Trim()))
                {
                    String ttl = Constants.invalidUriCaption;
                    String msg = Constants.invalidUriMessage;
                    MessageBox.Show(msg, ttl, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.textBox1.Focus();
                    return;
                }
            }
            // The address is stored even when the checkbox is unchecked, so the typed text is kept
            // for later.
            this.ffat.reposConnPage.ffatCommon.StoreAuthenticationServerAddress(this.textBox1.Text.Trim());
            if (checkBox1.Checked)
            {
                this.ffat.reposConnPage.ffatCommon.SetIfUsingAuthenticationServer(true);
            }
            else
            {
                this.ffat.reposConnPage.ffatCommon.SetIfUsingAuthenticationServer(false);
            }
        }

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
            this.checkBox1 = new CheckBox();
            this.textBox1 = new TextBox();
            this.label1 = new Label();
            this.button1 = new Button();
            this.SuspendLayout();
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new Point(24, 27);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(281, 17);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "Use a Single Authentication Server for All Repositories";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
            this.textBox1.Location = new Point(24, 81);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(297, 20);
            this.textBox1.TabIndex = 1;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(24, 62);
            this.label1.Name = "label1";
            this.label1.Size = new Size(297, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Enter Computer Name or IP Address of Authentication Server:";
            this.button1.Location = new Point(478, 318);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "Apply";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.checkBox1);
            this.Name = "RepositoryAuthenticationServerPage";
            this.Size = new Size(608, 384);
            this.Load += new EventHandler(this.RepositoryAuthenticationServerPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
