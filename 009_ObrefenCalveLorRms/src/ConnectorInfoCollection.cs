using System.Collections.Specialized;

namespace Obrefen.CalveLor.Rms
{
	/// <summary>
	/// Collection object of ConnectorInfoEntries.
	/// </summary>
	public class ConnectorInfoCollection: NameValueCollection
	{
		/// <summary>
		/// Inherits NameValueCollection, so names are case-insensitive and one name can hold
		/// several values.
		/// </summary>
		public ConnectorInfoCollection()
		{
		}
	}
}
