using System;

namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IMISSignalJob.
	/// </summary>
	public interface IMISSignalJob
	{
		/// <summary>
		/// nextRunTime is when the signal next fires; repeatTime is the gap before the one after.
		/// </summary>
		int jobId{get;set;}
		DateTime nextRunTime{get;set;}
		double repeatTime{get;set;}
	}
}
