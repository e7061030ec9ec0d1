using Obrefen.CalveLor.Rms.Net;
using Obrefen.CalveLor.Rms.Security;

namespace Obrefen.CalveLor.Rms
{
	/// <summary>
	/// Provides contextual information about a repository instance, used extensively with server
	/// methods.
	/// </summary>
	public class RepositoryContext
	{

		private ICredentials _credentials;
		private NetworkSettings _netSettings;

		/// <summary>
		/// Public constructor to be used if you want to accept defaults.
		/// </summary>
		public RepositoryContext()
		{
		}

		/// <summary>
		/// Constructor takes two args - c'mon this is too obvious
		/// </summary>
		/// <param name="credentials">
		/// An instance of ICredentials
		/// </param>
		/// <param name="netSettings">
		/// An instance of NetworkSettings
		/// </param>
		public RepositoryContext(ICredentials credentials,
							NetworkSettings netSettings)
		{
			// Either argument may be null; nothing here checks them.
			_credentials = credentials;
			_netSettings = netSettings;
		}

		/// <summary>
		/// Accessors for 
		/// c'mon this is too obvious
		/// </summary>
		public ICredentials Credentials
		{
			set { _credentials = value; }
			get { return _credentials; }
		}

		
		/// <summary>
		/// The property shares its type's name, so inside this class a bare NetworkSettings token
		/// resolves to the property where both fit.
		/// </summary>
		public NetworkSettings NetworkSettings
		{
			set { _netSettings = value; }
			get { return _netSettings; }
		}
	}
}
