namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for PendingJobRequest.
	/// </summary>
	public enum PendingJobRequest
	{
		/// <summary>
		/// PauseJob pauses once the current task completes.
		/// </summary>
		None = 0,
		PauseJob  // (Pause on Completion)
	}
}
