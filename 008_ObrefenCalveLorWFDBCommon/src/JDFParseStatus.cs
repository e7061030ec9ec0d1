namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for jdfParseStatus.
	/// </summary>
	public enum JDFParseStatus
	{
		/// <summary>
		/// Outcome of reading a JDF job file.
		/// </summary>
		Unknown,
		Success,
		Failed,
		Hold
	}
}
