namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for MinimumFileStatus.
	/// </summary>
	public enum MinimumFileStatus
	{
		/// <summary>
		/// Off = 0, On = 1.
		/// </summary>
		Off,
		On
	}
}
