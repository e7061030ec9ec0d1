/*
 * Shows a progress form that a worker thread drives through IProgressCallback. Each public update
 * method posts its work with BeginInvoke to a private Do method, which then changes the bar,
 * label, caption or cancel button on the UI thread. initEvent is set in OnLoad, and Begin,
 * SetRange and DisableCancelButton block on it until the form has loaded. Any close sets
 * abortEvent, which the worker polls through IsAborting. OnClosing also clears requiresClose, so a
 * later End posts no second Close.
 */
namespace Obrefen.CalveLor.FFAdminTool
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Threading;
    using System.Windows.Forms;

    public class ProgressDialog : Form, IProgressCallback
    {
        private Container components;
        /// <summary>
        /// Set only by the cancel button's click; FormClosing reads it to choose Cancel rather than
        /// OK.
        /// </summary>
        private bool cancelBtnPressed;
        public Button cancelButton;
        public ProgressBar progressBar;
        private HelpProvider helpProvider1;
        public Label progressLabel;
        private string titleRoot = "";
        /// <summary>
        /// Signalled once in OnLoad and never reset, so after load every wait on it returns at
        /// once.
        /// </summary>
        private ManualResetEvent initEvent = new ManualResetEvent(false);
        /// <summary>
        /// Manual-reset and never reset, so IsAborting stays true once any close has begun.
        /// </summary>
        private ManualResetEvent abortEvent = new ManualResetEvent(false);
        /// <summary>
        /// Starts true and goes false in OnClosing, so End does nothing for a form that is already
        /// closing.
        /// </summary>
        private bool requiresClose = true;

        /// <summary>
        /// Closes directly rather than through BeginInvoke, so it must be called on the UI thread.
        /// </summary>
        public void EndDialog()
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }


        public ProgressDialog()
        {
            this.InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The control box stays hidden until DoBegin shows it together with the cancel button.
            this.ControlBox = false;
            this.initEvent.Set();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Runs on every close path, including the cancel button and DoEnd, so the worker is
            // told to abort whichever way the form closes.
            this.requiresClose = false;
            this.AbortWork();
            base.OnClosing(e);
        }

        private void InitializeComponent()
        {
            ResourceManager manager = new ResourceManager(typeof(ProgressDialog));
            this.progressBar = new ProgressBar();
            this.cancelButton = new Button();
            this.progressLabel = new Label();
            this.helpProvider1 = new HelpProvider();
            base.SuspendLayout();
            this.progressBar.AccessibleDescription = manager.GetString("progressBar.AccessibleDescription");
            this.progressBar.AccessibleName = manager.GetString("progressBar.AccessibleName");
            this.progressBar.Anchor = (AnchorStyles) manager.GetObject("progressBar.Anchor");
            this.progressBar.BackgroundImage = (Image) manager.GetObject("progressBar.BackgroundImage");
            this.progressBar.Dock = (DockStyle) manager.GetObject("progressBar.Dock");
            this.progressBar.Enabled = (bool) manager.GetObject("progressBar.Enabled");
            this.progressBar.Font = (Font) manager.GetObject("progressBar.Font");
            this.helpProvider1.SetHelpKeyword(this.progressBar, manager.GetString("progressBar.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.progressBar, (HelpNavigator) manager.GetObject("progressBar.HelpNavigator"));
            this.helpProvider1.SetHelpString(this.progressBar, manager.GetString("progressBar.HelpString"));
            this.progressBar.ImeMode = (ImeMode) manager.GetObject("progressBar.ImeMode");
            this.progressBar.Location = (Point) manager.GetObject("progressBar.Location");
            this.progressBar.Name = "progressBar";
            this.progressBar.RightToLeft = (RightToLeft) manager.GetObject("progressBar.RightToLeft");
            this.helpProvider1.SetShowHelp(this.progressBar, (bool) manager.GetObject("progressBar.ShowHelp"));
            this.progressBar.Size = (Size) manager.GetObject("progressBar.Size");
            this.progressBar.TabIndex = (int) manager.GetObject("progressBar.TabIndex");
            this.progressBar.Text = manager.GetString("progressBar.Text");
            this.progressBar.Visible = (bool) manager.GetObject("progressBar.Visible");
            this.cancelButton.AccessibleDescription = manager.GetString("cancelButton.AccessibleDescription");
            this.cancelButton.AccessibleName = manager.GetString("cancelButton.AccessibleName");
            this.cancelButton.Anchor = (AnchorStyles) manager.GetObject("cancelButton.Anchor");
            this.cancelButton.BackgroundImage = (Image) manager.GetObject("cancelButton.BackgroundImage");
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Dock = (DockStyle) manager.GetObject("cancelButton.Dock");
            this.cancelButton.Enabled = (bool) manager.GetObject("cancelButton.Enabled");
            this.cancelButton.FlatStyle = (FlatStyle) manager.GetObject("cancelButton.FlatStyle");
            this.cancelButton.Font = (Font) manager.GetObject("cancelButton.Font");
            this.helpProvider1.SetHelpKeyword(this.cancelButton, manager.GetString("cancelButton.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.cancelButton, (HelpNavigator) manager.GetObject("cancelButton.HelpNavigator"));
            this.helpProvider1.SetHelpString(this.cancelButton, manager.GetString("cancelButton.HelpString"));
            this.cancelButton.Image = (Image) manager.GetObject("cancelButton.Image");
            this.cancelButton.ImageAlign = (ContentAlignment) manager.GetObject("cancelButton.ImageAlign");
            this.cancelButton.ImageIndex = (int) manager.GetObject("cancelButton.ImageIndex");
            this.cancelButton.ImeMode = (ImeMode) manager.GetObject("cancelButton.ImeMode");
            this.cancelButton.Location = (Point) manager.GetObject("cancelButton.Location");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.RightToLeft = (RightToLeft) manager.GetObject("cancelButton.RightToLeft");
            this.helpProvider1.SetShowHelp(this.cancelButton, (bool) manager.GetObject("cancelButton.ShowHelp"));
            this.cancelButton.Size = (Size) manager.GetObject("cancelButton.Size");
            this.cancelButton.TabIndex = (int) manager.GetObject("cancelButton.TabIndex");
            this.cancelButton.Text = manager.GetString("cancelButton.Text");
            this.cancelButton.TextAlign = (ContentAlignment) manager.GetObject("cancelButton.TextAlign");
            this.cancelButton.Visible = (bool) manager.GetObject("cancelButton.Visible");
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            this.progressLabel.AccessibleDescription = manager.GetString("progressLabel.AccessibleDescription");
            this.progressLabel.AccessibleName = manager.GetString("progressLabel.AccessibleName");
            this.progressLabel.Anchor = (AnchorStyles) manager.GetObject("progressLabel.Anchor");
            this.progressLabel.AutoSize = (bool) manager.GetObject("progressLabel.AutoSize");
            this.progressLabel.Dock = (DockStyle) manager.GetObject("progressLabel.Dock");
            this.progressLabel.Enabled = (bool) manager.GetObject("progressLabel.Enabled");
            this.progressLabel.Font = (Font) manager.GetObject("progressLabel.Font");
            this.helpProvider1.SetHelpKeyword(this.progressLabel, manager.GetString("progressLabel.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.progressLabel, (HelpNavigator) manager.GetObject("progressLabel.HelpNavigator"));
            this.helpProvider1.SetHelpString(this.progressLabel, manager.GetString("progressLabel.HelpString"));
            this.progressLabel.Image = (Image) manager.GetObject("progressLabel.Image");
            this.progressLabel.ImageAlign = (ContentAlignment) manager.GetObject("progressLabel.ImageAlign");
            this.progressLabel.ImageIndex = (int) manager.GetObject("progressLabel.ImageIndex");
            this.progressLabel.ImeMode = (ImeMode) manager.GetObject("progressLabel.ImeMode");
            this.progressLabel.Location = (Point) manager.GetObject("progressLabel.Location");
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.RightToLeft = (RightToLeft) manager.GetObject("progressLabel.RightToLeft");
            this.helpProvider1.SetShowHelp(this.progressLabel, (bool) manager.GetObject("progressLabel.ShowHelp"));
            this.progressLabel.Size = (Size) manager.GetObject("progressLabel.Size");
            this.progressLabel.TabIndex = (int) manager.GetObject("progressLabel.TabIndex");
            this.progressLabel.Text = manager.GetString("progressLabel.Text");
            this.progressLabel.TextAlign = (ContentAlignment) manager.GetObject("progressLabel.TextAlign");
            this.progressLabel.UseMnemonic = false;
            this.progressLabel.Visible = (bool) manager.GetObject("progressLabel.Visible");
            this.helpProvider1.HelpNamespace = manager.GetString("helpProvider1.HelpNamespace");
            this.AccessibleDescription = manager.GetString("$this.AccessibleDescription");
            this.AccessibleName = manager.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = (Size) manager.GetObject("$this.AutoScaleBaseSize");
            this.AutoScroll = (bool) manager.GetObject("$this.AutoScroll");
            this.AutoScrollMargin = (Size) manager.GetObject("$this.AutoScrollMargin");
            this.AutoScrollMinSize = (Size) manager.GetObject("$this.AutoScrollMinSize");
            this.BackgroundImage = (Image) manager.GetObject("$this.BackgroundImage");
            base.CancelButton = this.cancelButton;
            this.ClientSize = (Size) manager.GetObject("$this.ClientSize");
            this.ControlBox = false;
            base.Controls.Add(this.progressLabel);
            base.Controls.Add(this.cancelButton);
            base.Controls.Add(this.progressBar);
            this.Enabled = (bool) manager.GetObject("$this.Enabled");
            this.Font = (Font) manager.GetObject("$this.Font");
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.helpProvider1.SetHelpKeyword(this, manager.GetString("$this.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this, (HelpNavigator) manager.GetObject("$this.HelpNavigator"));
            this.helpProvider1.SetHelpString(this, manager.GetString("$this.HelpString"));
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            this.ImeMode = (ImeMode) manager.GetObject("$this.ImeMode");
            this.Location = (Point) manager.GetObject("$this.Location");
            this.MaximizeBox = false;
            this.MaximumSize = (Size) manager.GetObject("$this.MaximumSize");
            this.MinimizeBox = false;
            this.MinimumSize = (Size) manager.GetObject("$this.MinimumSize");
            this.Name = "ProgressDialog";
            base.RightToLeft = (RightToLeft) manager.GetObject("$this.RightToLeft");
            this.helpProvider1.SetShowHelp(this, (bool) manager.GetObject("$this.ShowHelp"));
            this.ShowInTaskbar = false;
            base.SizeGripStyle = SizeGripStyle.Hide;
            base.StartPosition = (FormStartPosition) manager.GetObject("$this.StartPosition");
            this.Text = manager.GetString("$this.Text");
            this.TopMost = true;
            base.FormClosing += new FormClosingEventHandler(this.ProgressDialog_FormClosing);
            base.Load += new EventHandler(this.ProgressDialog_Load);
            base.ResumeLayout(false);
        }

        private void ProgressDialog_Load(object sender, EventArgs e)
        {
            // Puts the application folder in front of the help file name from resources, so the
            // help file is found beside the executable.
            this.helpProvider1.HelpNamespace =Application.StartupPath + "\\" + this.helpProvider1.HelpNamespace;
        }

        private void ProgressDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs last and overwrites any DialogResult set before it, so only the flag decides
            // between Cancel and OK.
            if (this.cancelBtnPressed)
            {
                this.DialogResult = DialogResult.Cancel;
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            // The flag outlives the button's own result, so FormClosing can still tell a cancel
            // from a normal end.
            this.cancelBtnPressed = true;
        }

        public void Begin(int minimum, int maximum)
        {
            this.initEvent.WaitOne();
            RangeInvoker method = new RangeInvoker(this.DoBegin);
            object[] args = new object[2];
            args[0] = minimum;
            args[1] = maximum;
            // BeginInvoke only queues DoBegin with the boxed arguments and returns without waiting
            // for it to run.
            base.BeginInvoke(method, args);
        }

        public void Begin()
        {
            this.initEvent.WaitOne();
            base.BeginInvoke(new MethodInvoker(this.DoBegin));
        }

        public void SetRange(int minimum, int maximum)
        {
            this.initEvent.WaitOne();
            RangeInvoker method = new RangeInvoker(this.DoSetRange);
            object[] args = new object[2];
            args[0] = minimum;
            args[1] = maximum;
            base.BeginInvoke(method, args);
        }

        public void SetText(string text)
        {
            SetTextInvoker method = new SetTextInvoker(this.DoSetText);
            object[] args = new object[1];
            args[0] = text;
            // The label has UseMnemonic off, so an ampersand in the text shows literally.
            base.BeginInvoke(method, args);
        }

        public void SetCaption(string text)
        {
            SetCaptionInvoker method = new SetCaptionInvoker(this.DoSetCaption);
            object[] args = new object[1];
            args[0] = text;
            base.BeginInvoke(method, args);
        }

        public void DisableCancelButton()
        {
            // Waits until the dialog has loaded, so BeginInvoke has a handle on the UI thread.
            this.initEvent.WaitOne();
            base.BeginInvoke(new DisableCancelButtonInvoker(this.DoDisableCancelButton));
        }

        public void Increment(int val)
        {
            IncrementInvoker method = new IncrementInvoker(this.DoIncrement);
            object[] args = new object[1];
            args[0] = val;
            base.BeginInvoke(method, args);
        }

        public Form GetForm()
        {
            return this;
        }

        public void StepTo(int val)
        {
            StepToInvoker method = new StepToInvoker(this.DoStepTo);
            object[] args = new object[1];
            args[0] = val;
            base.BeginInvoke(method, args);
        }

        public bool IsAborting
        {
            get
            {
                // A zero timeout polls without blocking; it returns true once OnClosing has run.
                return this.abortEvent.WaitOne(0, false);
            }
        }



        public void End()
        {
            if (this.requiresClose)
            {
                // Queued on the UI thread, where DoEnd closes the form, which in turn runs
                // OnClosing and sets abortEvent.
                base.BeginInvoke(new MethodInvoker(this.DoEnd));
            }
        }

        private void DoSetText(string text)
        {
            this.progressLabel.Text = text;
        }

        private void DoSetCaption(string text)
        {
           this.Text = text;
        }

        private void DoDisableCancelButton()
        {
            this.cancelButton.Enabled = false;
            this.ControlBox = false;
        }

        private void DoIncrement(int val)
        {
            // ProgressBar.Increment clamps the result to Minimum and Maximum; for example, at 95
            // of 100, Increment(10) gives 100.
            this.progressBar.Increment(val);
        }

        private Form DoGetForm()
        {
            return this;
        }

        private void DoStepTo(int val)
        {
            // Unlike Increment, the value is assigned as given, and the bar rejects a value
            // outside its range.
            this.progressBar.Value = val;
        }


        private void DoBegin(int minimum, int maximum)
        {
            this.DoBegin();
            // Enables cancel first and then sets the range, so Begin(0, 100) leaves an active
            // cancel button and the bar at 0 of 100.
            this.DoSetRange(minimum, maximum);
        }

        private void DoBegin()
        {
            this.cancelButton.Enabled = true;
            this.ControlBox = true;
        }

        private void DoSetRange(int minimum, int maximum)
        {
            this.progressBar.Minimum = minimum;
            this.progressBar.Maximum = maximum;
            // Resets the bar to the start of the new range; for 10 to 50 the value becomes 10.
            this.progressBar.Value = minimum;
            this.titleRoot = this.Text;
        }

        private void DoEnd()
        {
            this.Close();
        }

        private void AbortWork()
        {
            this.abortEvent.Set();
        }

        public delegate void DisableCancelButtonInvoker();

        public delegate System.Windows.Forms.Form GetFormInvoker();

        public delegate void IncrementInvoker(int val);

        public delegate void RangeInvoker(int minimum, int maximum);


        public delegate void SetCaptionInvoker(string text);

        public delegate void SetTextInvoker(string text);


        public delegate void StepToInvoker(int val);
    }
}
