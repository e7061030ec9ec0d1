/*
 * A registered server process for one ProcessType. Status can be set alone or together with the
 * job it is working on, and GetProperties returns a WFServerData record.
 */
namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Workflow Server.
	/// </summary>
	public interface IWFServer
	{
		int id { get; }
		string name { get; }
		string host {get;}
		ProcessType processType	{get;}
		ServerStatus status	{get;}
		int jobId { get; }
		string executable { get; }
		string spoolDirectory { get; }

		WFServerData GetProperties();

		void SetServerStatus(ServerStatus status);

		void SetServerStatus(ServerStatus status, int jobId);
	}
}
