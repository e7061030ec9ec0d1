/*
 * One default-settings entry. Its fields are read-only here, so changes go through
 * EditWFDefTaskSettings with a settings string or a full WFDefTaskData.
 */
namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IWFDefTaskSettings.
	/// </summary>
	public interface IWFDefTaskSettings
	{
		int id {get;}
		string name {get;}
		ProcessType processType {get;}
		string settings {get;}
		string directory {get;}
		int hostId {get;}
		WFDefTaskData GetProperties();
		void EditWFDefTaskSettings(string settings);
		void EditWFDefTaskSettings(WFDefTaskData newData);
	}
}
