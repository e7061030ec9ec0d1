namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for jobState.
	/// </summary>
	public enum JobState
	{
		/// <summary>
		/// Values after Unknown follow on: Processing = 1, Waiting = 4.
		/// </summary>
		Unknown = 0,
		Processing,
		Completed,
		Failed,
		Waiting
	}
}
