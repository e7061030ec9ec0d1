/*
 * Registers and tracks workflow servers, each tied to a ProcessType. Servers are created, listed
 * (all, by type, or paged with a string filter) and counted by type or ServerStatus. OnlineServers
 * switches a whole process type, and GetProcessTypeStatus reports it.
 */
namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IServerCollection.
	/// </summary>
	public interface IServerCollection
	{
		IWFServer CreateServer(WFServerData newServer);

		IWFServer CreateServer(string serverName,
			ProcessType type);

		void DeleteServer(int serverId);

		IWFServer[] EnumerateServers();
		IWFServer[] EnumerateServers(ProcessType processType);
		IWFServer[] EnumerateServers(string filter, 
			int startingPosition,
			int numRecordsToReturn, ref int totalNumOfRecords);

		IWFServer GetServerById(int serverId);

		int GetNumServers();
		int GetNumServers(ProcessType processType);
		int GetNumServers(ServerStatus status);

		void OnlineServers(ProcessType processType, bool isOnline);

		ProcessTypeStatus GetProcessTypeStatus(ProcessType processType);

		bool IsPDFConversionInstalled();
	}
}
