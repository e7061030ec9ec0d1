namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for ProcessTypeStatus.
	/// </summary>
	public enum ProcessTypeStatus
	{
		/// <summary>
		/// NotInstalled means no module of that type exists.
		/// </summary>
		Offline,
		Online,
		NotInstalled
	}
}
