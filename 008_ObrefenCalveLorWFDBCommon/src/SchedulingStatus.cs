namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for SchedulingStatus.
	/// </summary>
	public enum SchedulingStatus
	{
		/// <summary>
		/// The name EnbaleGlobal is used as spelled.
		/// </summary>
		Off,
		EnbaleGlobal,
		EnableIndividual
	}
}
