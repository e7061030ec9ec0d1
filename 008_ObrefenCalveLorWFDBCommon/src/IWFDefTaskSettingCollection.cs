/*
 * Stores default task settings by process type. Each entry can be created, found by name or type,
 * listed by type, or deleted by id.
 */
namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IWFDefTaskSettingCollection.
	/// </summary>
	public interface IWFDefTaskSettingCollection
	{
		IWFDefTaskSettings CreateWFDefTaskSettings(string name, ProcessType processType, 
			   string settings, string directory, int hostId );
		void DeleteWFDefTaskSettings(int id);
		IWFDefTaskSettings[] EnumerateWFDefTaskSettings(ProcessType processType);
		IWFDefTaskSettings GetWFDefTaskSettingsByName(string name);
		IWFDefTaskSettings GetWFDefTaskSettingsByType(ProcessType processType);
	}
}
