namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IJobLog.
	/// </summary>
	public interface IJobLog
	{
		/// <summary>
		/// Returns a snapshot of the log entry.
		/// </summary>
		JobLogData GetProperties();
	}
}
