/*
 * Shows a settings page that hosts a conversion-settings panel under a resource-text header, with
 * a separator line and an Apply button below it. The constructor builds the controls, then loads
 * the last saved settings into the panel and reads its conversion properties. Clicking Apply tells
 * the panel to save its configuration.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obrefen.CalveLor.FFAdminTool
{

    /// <summary>
    ///     This class implements the global conversion settings User Interface.
    /// </summary>
	public class ConversionSettings : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.Label lblSepLine;
		private System.ComponentModel.Container components=null;
		private Obrefen.CalveLor.ConvSettingUI.ConversionSettingsUI conversionSettings;
        private System.Windows.Forms.Label lblHeader;
		private FFAT ffatobject;

        /// <summary>
        ///		Constructor:  initializes general members and controls
        ///     
        /// </summary>
		public ConversionSettings(FFAT ffat)
		{
            InitializeComponent();
			Init();
			// Saved settings are loaded first so that the properties read next reflect them.
			conversionSettings.LoadLastSavedSettings();
			conversionSettings.GetConversionProperties();
			ffatobject = ffat;
		}

        /// <summary>
        ///		Dispose method for user control
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Owned components are released only on an explicit dispose, not from a finalizer.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        

        /// <summary>
        ///		Method: hanlde initial add of controls to panel
        /// </summary>
        private void Init()
        {
			this.Controls.Add(btnApply);
            this.Name = "ConversionSettings";
            // Init runs after InitializeComponent, so this 592x384 size replaces the 640x400 set
            // there.
            this.Size = new System.Drawing.Size(592, 384);
            this.ResumeLayout(false);
        }

        /// <summary>
        ///    This method is called from the constructor to initialize the control using a form designer.
        /// </summary>
        private void InitializeComponent()
        {
			System.Resources.ResourceManager resManager = new System.Resources.ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());  
			this.btnApply = new System.Windows.Forms.Button();
			this.lblSepLine = new System.Windows.Forms.Label();
			this.conversionSettings = new Obrefen.CalveLor.ConvSettingUI.ConversionSettingsUI();
            this.lblHeader = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnApply
			// 
			this.btnApply.Location = new System.Drawing.Point(456, 352);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(112, 22);
			this.btnApply.TabIndex = 1;
			this.btnApply.Text=resManager.GetString("idsConvApplyText");
			this.btnApply.Click += new System.EventHandler(this.Conv_OnApply);
			this.lblSepLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblSepLine.Location = new System.Drawing.Point(0, 346);
			this.lblSepLine.Name = "lblSepLine";
			this.lblSepLine.Size = new System.Drawing.Size(640, 1);
			this.lblSepLine.TabIndex = 2;
			this.conversionSettings.Location = new System.Drawing.Point(18, 25);
			// 
			// conversionSettings
			// 
			this.conversionSettings.Name = "conversionSettings";
			this.conversionSettings.Size = new System.Drawing.Size(616, 320);
			this.conversionSettings.TabIndex = 3;
			// 
			// lblHeader
			// 
			this.lblHeader.Location = new System.Drawing.Point(8, 0);
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.Size = new System.Drawing.Size(552, 29);
			this.lblHeader.TabIndex = 4;
			this.lblHeader.Text=resManager.GetString("idsConvStaticText");
			// 
			// ConversionSettings
			//
			this.Controls.Add(this.lblHeader);
			this.Controls.Add(this.conversionSettings);
			this.Controls.Add(this.lblSepLine);
			this.Controls.Add(this.btnApply);
			this.Name = "ConversionSettings";
			this.Size = new System.Drawing.Size(640, 400);
			this.ResumeLayout(false);
		}

		private void Conv_OnApply(object sender, System.EventArgs e)
		{
			// Persists whatever the embedded panel currently holds.
			this.conversionSettings.SaveConfiguration();
		}



    }
}
