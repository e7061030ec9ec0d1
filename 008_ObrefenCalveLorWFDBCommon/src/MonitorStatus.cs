namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for MonitorStatus.
	/// </summary>
	public enum MonitorStatus
	{
		/// <summary>
		/// Applies to all hot folders at once.
		/// </summary>
		PauseAll,
		ResumeAll
	}
}
