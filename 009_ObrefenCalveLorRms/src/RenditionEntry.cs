using System.IO;

namespace Obrefen.CalveLor.Rms
{
	/// <summary>
	/// Summary:
	/// Represents a sample/data/profile entry into the RMS Cache.  All
	/// data that gets stored into the cache must have a corresponding 
	/// entry class defined
	/// </summary>
	public class RenditionEntry
	{
		private string _renditionId;
		private RenditionTypes _renditionType;
		private string _renditionName;
		/// <summary>
		/// The entry holds the stream reference only and never opens, copies or disposes it.
		/// </summary>
		private Stream _renditionStream;
		private string _renditionPhysicalLocation;

		/// <summary>
		/// Accessors for
		///		RenditionID
		///		RenditionType
		///		RenditionPhysicalLocation	
		///		RenditionName
		///		RenditionStream
		/// </summary>
		public string RenditionID
		{
			set { _renditionId = value; }
			get { return _renditionId; }
		}public RenditionTypes RenditionType
		{
			set { _renditionType = value; }
			get { return _renditionType; }
		}public string RenditionPhysicalLocation
		{
			set { _renditionPhysicalLocation = value; }
			get { return _renditionPhysicalLocation; }
		}public string RenditionName
		{
			set { _renditionName = value; }
			get { return _renditionName; }
		}
		

		/// <summary>
		/// cretaes the key for the subclasses in order to store that in 
		/// RMS cache
		/// </summary>
		/// <returns>A string containing the key </returns>
		public virtual string CreateKey()
		{
			// The key joins type and name with a hyphen, so two entries with the same type and
			// name share one cache key; the ID and location take no part in it.
			return string.Format("{0}-{1}", RenditionType, RenditionName);
		}
		public Stream RenditionStream
		{
			set { _renditionStream = value; }
			get { return _renditionStream; }
		}
	}
}
