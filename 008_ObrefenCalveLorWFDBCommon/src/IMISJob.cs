namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IMISJob.
	/// </summary>
	public interface IMISJob
	{
		/// <summary>
		/// Read-only view of a job's MIS link: its id, address and any extra properties.
		/// </summary>
		string id{get;}
		string URL{get;}
		string ExtendedProperties{get;}
	}
}
