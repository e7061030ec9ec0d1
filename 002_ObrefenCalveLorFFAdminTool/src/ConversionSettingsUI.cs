using System;
using System.Windows.Forms;

namespace Obrefen.CalveLor.ConvSettingUI
{
	/// <summary>
	/// The on-demand conversion choices shown on the Conversion Settings page.
	/// </summary>
	public class ConversionSettingsUI : UserControl
	{
		public void LoadLastSavedSettings()
		{
		}

		public void GetConversionProperties()
		{
		}

		public void SaveConfiguration()
		{
		}
	}
}
