using System.Collections;

namespace Obrefen.CalveLor.Rms
{
	/// <summary>
	/// Collection of PrintInstructionsEntry objects keyed by their CreateKey.
	/// </summary>
	public class PrintInstructionsCollection : DictionaryBase
	{
		public ICollection Keys
		{
			get { return InnerHashtable.Keys; }
		}

		public PrintInstructionsEntry this[object key]
		{
			get { return (PrintInstructionsEntry) InnerHashtable[key]; }
		}

		public void Add(PrintInstructionsEntry entry)
		{
			InnerHashtable.Add(entry.CreateKey(), entry);
		}
	}
}
