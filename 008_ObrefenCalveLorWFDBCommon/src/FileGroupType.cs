namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for FileGroupType.
	/// </summary>
	public enum FileGroupType
	{
		/// <summary>
		/// Values are stored; MaxValue marks the top of the range for checks.
		/// </summary>
		Input = 1,
		Output = 2,
		Preflight = 3,
		OriginalInput = 4,
		Xpif = 5,
		originalJDFJobFile = 6,
		InputJDFJobFile = 7,
		OutputJDFJobFile = 8,
		MaxValue = 8
	}
}
