namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for ServerType.
	/// </summary>
	public enum ServerType
	{
		/// <summary>
		/// Values are implicit, so order matters if they are stored.
		/// </summary>
		FS_UNIX,			// File Server - UNIX
		FS_NT,				// File Server - NT
		FS_NTP,				// File Server - NT (future)
		PS_NS,				// Print Server - Network Scanner
		PS_NSP,				// Print Server - Network Scanner (12/96)
		PS_DP,				// Print Server - Display Printer
		PS_DSP,				// Print Server - Display Printer (12/96)
		PS_FJ,				// Print Server - Fiery Color Printer
		PS_GREEN			// Print Server - VPC Printer
	}
}
