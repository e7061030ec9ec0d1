namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for FrequencyType.
	/// </summary>
	public enum FrequencyType
	{
		/// <summary>
		/// How often a job repeats.
		/// </summary>
		Unknown = 0,
		Once = 1,
		Daily = 2,
		Weekly = 3,
		Dynamic = 4
	}
}
