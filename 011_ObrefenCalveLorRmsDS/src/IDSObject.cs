#region References
using System.Net;
#endregion

namespace Obrefen.CalveLor.Rms.DS
{
	/// <summary>
	/// Represents an object within DS.
	/// </summary>
	public interface IDSObject 
	{
		#region Fields

		/// <summary>
		/// Gets or sets an authenticated <see cref="Cookie">cookie instance</see> that may be used to perform
		/// further HTTP requests to an authenticated DS server.
		/// </summary>
		Cookie AuthenticationCookie
		{
			// Objects created by a search receive the search's cookie, so they can make requests
			// without logging in again.
			get;set;
		}

		/// <summary>
		/// Gets or sets the DS <see cref="DSSchema">schema</see> associated with the
		/// <see cref="IDSObject">DS object</see>.
		/// </summary>
		DSSchema Schema
		{
			get;set;
		}

		/// <summary>
		/// Gets the display name of the <see cref="IDSObject">DS object</see>.
		/// </summary>
		string ObjectClassDisplayName
		{
			// May be null; DSSearch always returns null.
			get;
		}

		#endregion
	}
}
