using System;

namespace Obrefen.CalveLor.Rms
{
	/// <summary>
	/// Provides all the functions needed for a client to
	/// interact with a document object, its renditions and print instructions.
	/// This class will be overridden by a Connector Document class.  Therefore,
	/// all methods are virtual.
	/// </summary>
	public class Document : RepositoryObject
	{
		private RenditionCollection _renditions;
		private PrintInstructionsCollection _printInstructions;

		public override bool IsContainer
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The renditions read by the last RefreshRenditions.
		/// </summary>
		public virtual RenditionCollection Renditions
		{
			get
			{
				return _renditions;
			}
			protected set
			{
				_renditions = value;
			}
		}

		/// <summary>
		/// The print instructions read by the last RefreshPrintInstructions.
		/// </summary>
		public virtual PrintInstructionsCollection PrintInstructions
		{
			get
			{
				return _printInstructions;
			}
			protected set
			{
				_printInstructions = value;
			}
		}

		public virtual void RefreshRenditions(RenditionTypes types, bool retrieveContent)
		{
			throw new NotImplementedException();
		}

		public virtual void RefreshPrintInstructions(PrintInstructionTypes types, bool retrieveContent)
		{
			throw new NotImplementedException();
		}

		public virtual void AddRendition(RenditionEntry entry, bool overwrite)
		{
			throw new NotImplementedException();
		}

		public virtual void AddPrintInstructions(PrintInstructionsEntry entry, bool overwrite)
		{
			throw new NotImplementedException();
		}

		public virtual void DeleteRenditions(RenditionTypes types, string name)
		{
			throw new NotImplementedException();
		}

		public virtual void DeletePrintInstructions(PrintInstructionTypes types, string name)
		{
			throw new NotImplementedException();
		}
	}
}
