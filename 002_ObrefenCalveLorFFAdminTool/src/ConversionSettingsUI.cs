using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Obrefen.CalveLor.Logging;

namespace Obrefen.CalveLor.ConvSettingUI
{
	/// <summary>
	/// The on-demand conversion choices shown on the Conversion Settings page: a printable PDF, a
	/// viewable PDF and a JPEG thumbnail of each document the repository service adds. Each choice is
	/// a key under HKLM\SOFTWARE\Obrefen\Documents On Demand\CurrentVersion\OnDemandConversion with
	/// the DWORD value "checked" (0 or 1), which the service reads on every add; a missing key is off.
	/// </summary>
	public class ConversionSettingsUI : UserControl
	{
		private const string conversionKeyName = "SOFTWARE\\Obrefen\\Documents On Demand\\CurrentVersion\\OnDemandConversion\\";
		private static readonly string[] settingNames = { "Printable PDF Setting", "Viewable PDF Setting", "JPEG Thumbnail Setting" };
		private static readonly string[] settingTexts = { "Make a &printable PDF", "Make a &viewable PDF", "Make a &JPEG thumbnail" };
		private static readonly CommonLogger2 _logger = new CommonLogger2(typeof(ConversionSettingsUI));
		private readonly CheckBox[] settingCheckBoxes = new CheckBox[3];
		private readonly bool[] savedSettings = new bool[3];

		public ConversionSettingsUI()
		{
			GroupBox settingsGroupBox = new GroupBox();
			settingsGroupBox.Text = "Renditions";
			settingsGroupBox.SetBounds(0, 8, 552, 112);
			for (int i = 0; i < settingCheckBoxes.Length; i++)
			{
				settingCheckBoxes[i] = new CheckBox();
				settingCheckBoxes[i].Text = settingTexts[i];
				settingCheckBoxes[i].SetBounds(16, 24 + i * 26, 520, 20);
				settingCheckBoxes[i].TabIndex = i;
				settingsGroupBox.Controls.Add(settingCheckBoxes[i]);
			}
			this.Controls.Add(settingsGroupBox);
			this.Name = "ConversionSettingsUI";
		}

		/// <summary>
		/// Reads the stored choices from the registry.
		/// </summary>
		public void LoadLastSavedSettings()
		{
			_logger.TraceEntry("LoadLastSavedSettings");
			for (int i = 0; i < settingNames.Length; i++)
			{
				using (RegistryKey settingKey = Registry.LocalMachine.OpenSubKey(conversionKeyName + settingNames[i]))
				{
					savedSettings[i] = settingKey != null && Convert.ToInt32(settingKey.GetValue("checked", 0)) != 0;
				}
			}
			_logger.TraceExit("LoadLastSavedSettings", string.Join(",", savedSettings));
		}

		/// <summary>
		/// Shows the loaded choices in the check boxes.
		/// </summary>
		public void GetConversionProperties()
		{
			for (int i = 0; i < settingCheckBoxes.Length; i++)
			{
				settingCheckBoxes[i].Checked = savedSettings[i];
			}
		}

		/// <summary>
		/// Writes all three choices as shown, each as a DWORD 0 or 1.
		/// </summary>
		public void SaveConfiguration()
		{
			_logger.TraceEntry("SaveConfiguration");
			for (int i = 0; i < settingNames.Length; i++)
			{
				using (RegistryKey settingKey = Registry.LocalMachine.CreateSubKey(conversionKeyName + settingNames[i]))
				{
					settingKey.SetValue("checked", settingCheckBoxes[i].Checked ? 1 : 0, RegistryValueKind.DWord);
				}
			}
			_logger.TraceExit("SaveConfiguration");
		}
	}
}
