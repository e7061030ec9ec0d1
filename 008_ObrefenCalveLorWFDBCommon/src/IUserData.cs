namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// A user record as kept by IUserTable.
	/// </summary>
	public interface IUserData
	{
		int userID {get;set;}
		string name {get;set;}
		string password {get;set;}
	}
}
