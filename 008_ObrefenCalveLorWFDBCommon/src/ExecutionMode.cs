namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for ExecutionMode.
	/// </summary>
	public enum ExecutionMode
	{
		/// <summary>
		/// RunOnSchedule uses the hot folder's schedules.
		/// </summary>
		RunContinuously = 0,
		RunOnSchedule = 1
	}
}
