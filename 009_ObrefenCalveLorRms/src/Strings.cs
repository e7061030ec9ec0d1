namespace Obrefen.CalveLor.Rms
{
	/// <summary>
	/// Provides access to localized strings and error messages.
	/// </summary>
	public class Strings
	{
		private StringManager m_StringManager;

		public Strings()
		{
			// Each Strings instance builds its own StringManager, so lookups do not share state
			// between instances.
			m_StringManager = new StringManager();
		}

		public string GetString(string strIDToGet)
		{
			// Whatever the manager returns for an unknown ID is passed through unchanged.
			return m_StringManager.GetString(strIDToGet);
		}

		public string GetError(string strIDToGet)
		{
			return m_StringManager.GetError(strIDToGet);
		}
	}
}
