/*
 * Extends IWFNode with tree navigation: a parent node and collections of children, descendants,
 * ancestors (with or without itself) and leaves.
 */
namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IWFTraversableNode.
	/// </summary>
	public interface IWFTraversableNode : IWFNode
	{
		IWFNodeCollection ChildNodes{get;}
		IWFNodeCollection SelfAndDescendantNodes{get;}
		IWFNodeCollection DescendantNodes{get;}
		IWFTraversableNode ParentNode{get;}
		IWFNodeCollection SelfAndAncestorNodes{get;}
		int ChildNodeCount{get;}
		IWFNodeCollection AncestorNodes{get;}
		IWFNodeCollection LeafNodes{get;}
	}
}
