namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for JobStatus.
	/// </summary>
	public enum JobStatus
	{
		/// <summary>
		/// NoChange (-1) means keep the current status, not a real state.
		/// </summary>
		NoChange = -1,
		Unknown = 0,
		Waiting = 1,
		Running = 2,
		Held = 3,
		Completed = 4,
		Aborted = 5,
		Scheduled = 6,
		Acquired = 7,
		WaitingForWorkflow = 8,
		AbortedByOperator = 9,
		AttentionRequired = 10,
		Deleted = 11, // Deleted Job for MIS
		Joined = 12 // if job was Joined to another for processing
	}
}
