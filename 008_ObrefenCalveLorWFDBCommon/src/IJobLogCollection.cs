namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IJobLogCollection.
	/// </summary>
	public interface IJobLogCollection
	{
		/// <summary>
		/// sortby is a plain int code, not an enum, so callers have to pass a value the server
		/// understands.
		/// </summary>
		IJobLog[] EnumerateJobLogs(int sortby);
	}
}
