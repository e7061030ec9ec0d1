using System;
using System.Collections;

namespace Obrefen.CalveLor.Rms
{
	/// <summary>
	/// Collection of AttributeEntry objects keyed by their actual name.
	/// </summary>
	public class AttributeCollection : DictionaryBase
	{
		public AttributeCollection()
		{
		}

		/// <summary>
		/// The keys of the collection.
		/// </summary>
		public ICollection Keys
		{
			get
			{
				return InnerHashtable.Keys;
			}
		}

		/// <summary>
		/// Gets or sets the AttributeEntry stored under the key.
		/// </summary>
		public AttributeEntry this[object key]
		{
			get
			{
				// Returns null for a missing key.
				return (AttributeEntry) InnerHashtable[key];
			}
			set
			{
				// Replaces any entry under the key without complaint, and the key need not equal
				// value.ActualName.
				InnerHashtable[key] = value;
			}
		}

		/// <summary>
		/// Adds an entry using its actual name as the key.
		/// </summary>
		/// <param name="entry"></param>
		public void Add(AttributeEntry entry)
		{
			// Hashtable.Add throws ArgumentException when an entry with the same ActualName is
			// already present, and ArgumentNullException when ActualName is null.
			InnerHashtable.Add(entry.ActualName, entry);
		}

		/// <summary>
		/// TRUE if the collection holds the key.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public bool Contains(object key)
		{
			return InnerHashtable.Contains(key);
		}
	}
}
