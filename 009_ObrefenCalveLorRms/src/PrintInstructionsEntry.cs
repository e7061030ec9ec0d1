using System.IO;

namespace Obrefen.CalveLor.Rms
{
	/// <summary>
	/// A print instruction (job ticket) of a document, the counterpart of RenditionEntry.
	/// </summary>
	public class PrintInstructionsEntry
	{
		private PrintInstructionTypes _printInstructionsType;
		private string _printInstructionsName;
		/// <summary>
		/// The entry holds the stream reference only and never opens, copies or disposes it.
		/// </summary>
		private Stream _printInstructionsStream;

		public PrintInstructionTypes PrintInstructionsType
		{
			set { _printInstructionsType = value; }
			get { return _printInstructionsType; }
		}

		public string PrintInstructionsName
		{
			set { _printInstructionsName = value; }
			get { return _printInstructionsName; }
		}

		public Stream PrintInstructionsStream
		{
			set { _printInstructionsStream = value; }
			get { return _printInstructionsStream; }
		}

		/// <summary>
		/// Creates the key of the entry in its collection from its type and name.
		/// </summary>
		/// <returns>A string containing the key </returns>
		public virtual string CreateKey()
		{
			return string.Format("{0}-{1}", PrintInstructionsType, PrintInstructionsName);
		}
	}
}
