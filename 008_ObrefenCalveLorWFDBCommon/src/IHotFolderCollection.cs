/*
 * Manages hot folders by integer id: get, delete, and pause or resume them; create or reset one
 * from a WFHotFolderData record; or list them all.
 */
namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IHotFolderCollection.
	/// </summary>
	public interface IHotFolderCollection
	{
		IWFHotFolder GetIWFHotFolder(int hotfolderId);
		IWFHotFolder CreateHotFolder(WFHotFolderData newHotFolder);
		IWFHotFolder[] EnumerateHotFolders();
		void DeleteHotFolder(int id);
		void ResetHotFolder(WFHotFolderData hotFolderData);
		void PauseResumeHotFolder(int id, bool paused);
	}
}
