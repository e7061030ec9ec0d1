namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for DeviceStatus.
	/// </summary>
	public enum DeviceStatus
	{
		/// <summary>
		/// Printer state refreshed while polling.
		/// </summary>
		Unknown = 0,
		Idle = 1,
		Down = 2,
		Setup = 3,
		Running = 4,
		Cleanup = 5,
		Stopped = 6
	}
}
