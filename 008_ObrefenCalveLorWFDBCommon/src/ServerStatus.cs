namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for ServerStatus.
	/// </summary>
	public enum ServerStatus
	{
		/// <summary>
		/// Values are implicit; Unknown = 0.
		/// </summary>
		Unknown,
		Initializing,
		Waiting,
		Running,
		Offline,
		Shutdown
	}
}
