using System.Collections.Generic;

namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IWFNodeCollection.
	/// </summary>
	public interface IWFNodeCollection : IEnumerable<IWFTraversableNode>
	{
		/// <summary>
		/// Number of nodes in the collection.
		/// </summary>
		int Count{get;}
	}
}
