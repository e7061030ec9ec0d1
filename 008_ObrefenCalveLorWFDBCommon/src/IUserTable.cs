namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IUserTable.
	/// </summary>
	public interface IUserTable
	{
		void AddUser(IUserData user);
		void DeleteUser(int userID);
		IUserData GetUserData(int userID);
		/// <summary>
		/// Returns an int result rather than a bool, so callers must know which values mean
		/// success.
		/// </summary>
		int VerifyUserData(string name, string password);
	}
}
