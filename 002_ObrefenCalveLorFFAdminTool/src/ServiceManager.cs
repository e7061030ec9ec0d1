using System;

namespace Obrefen.CalveLor.Administration
{
	public enum ConfigType { CALVELOR }

	/// <summary>
	/// Starts the Process Manager services of a configuration.
	/// </summary>
	public class ServiceManager
	{
		public void StartServices(ConfigType configType)
		{
		}
	}
}
