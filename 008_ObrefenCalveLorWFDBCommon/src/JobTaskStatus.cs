namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for JobTaskStatus.
	/// </summary>
	public enum JobTaskStatus
	{
		/// <summary>
		/// NoChange (-1) means keep the current status.
		/// </summary>
		NoChange = -1,
		Unknown = 0,
		Waiting = 1,
		Running = 2,
		Held = 3,
		Completed = 4,
		Failed = 5,
		WaitingForResource = 6
	}
}
