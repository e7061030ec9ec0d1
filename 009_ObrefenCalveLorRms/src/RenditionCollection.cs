using System.Collections;

namespace Obrefen.CalveLor.Rms
{
	/// <summary>
	/// Collection of RenditionEntry objects keyed by their CreateKey.
	/// </summary>
	public class RenditionCollection : DictionaryBase
	{
		public ICollection Keys
		{
			get { return InnerHashtable.Keys; }
		}

		public RenditionEntry this[object key]
		{
			get { return (RenditionEntry) InnerHashtable[key]; }
		}

		public void Add(RenditionEntry entry)
		{
			InnerHashtable.Add(entry.CreateKey(), entry);
		}
	}
}
