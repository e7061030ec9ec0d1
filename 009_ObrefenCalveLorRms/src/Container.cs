using System;
using System.Collections;

namespace Obrefen.CalveLor.Rms
{
	/// <summary>
	/// Provides all the functions needed for a client to
	/// interact with an object manager folder or a container object.
	/// This class will be overridden by a VS Connector Folder class.  Therefore,
	/// all methods are virtual.
	/// </summary>
	public class Container : RepositoryObject
	{
		/// <summary>
		/// Overrides RepositoryObject, which returns false.
		/// </summary>
		public override bool IsContainer
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Both GetListing overloads throw until they are overridden; neither delegates to the
		/// other.
		/// </summary>
		public virtual IList GetListing(ListingTypes type, ListingLevel level)
		{
			throw new NotImplementedException();
		}
		
		public virtual IList GetListing(ListingTypes type, ListingLevel level, AttributeCollection attributes)
		{
			throw new NotImplementedException();
		}
	}
}
