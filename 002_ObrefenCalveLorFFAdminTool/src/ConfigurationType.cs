namespace Obrefen.CalveLor.FFAdminTool
{
	/// <summary>
	/// Installed configuration, as the installer stores it in the DWORD registry value ConfigurationEnum.
	/// The three StandAlone kinds hide conversion, Process Manager and user accounts; ProcMan adds the
	/// authentication server page; MA has no repository service.
	/// </summary>
	public enum ConfigurationType
	{
		StandAlone = 1,
		StandAloneWithNotifier = 2,
		StandAloneWithPublisher = 3,
		ProcMan = 4,
		MA = 5
	}
}
