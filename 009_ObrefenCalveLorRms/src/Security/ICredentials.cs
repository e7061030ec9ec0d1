/*
 * Declares server, port and login details plus a validity check for implementations.
 */
namespace Obrefen.CalveLor.Rms.Security
{
	public interface ICredentials
	{
		string Domain { get; set; }
		string Password { get; set; }
		string Server { get; set; }
		uint ServerPort { get; set; }
		string UserName { get; set; }
		bool AreValid();
	}
}
