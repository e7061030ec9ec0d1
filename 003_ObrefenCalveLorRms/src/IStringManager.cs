namespace Obrefen.CalveLor.Rms
{
	///<summary>
	///Defines the String Manager Interface
	///</summary>
	public interface IStringManager
	{
		/// <summary>
		/// Returns display text for the key, or null if missing.
		/// </summary>
		string GetString(string strToGet);
		/// <summary>
		/// Looks up the separate error table.
		/// </summary>
		string GetError(string strToGet);
	}
}
