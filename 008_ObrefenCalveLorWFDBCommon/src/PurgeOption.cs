namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for PurgeOption.
	/// </summary>
	public enum PurgeOption
	{
		/// <summary>
		/// OlderThan uses the purge day count.
		/// </summary>
		Never,
		Now,
		OlderThan
	}
}
