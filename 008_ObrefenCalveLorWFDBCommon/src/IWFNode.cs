namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IWFNode.
	/// </summary>
	public interface IWFNode
	{
		/// <summary>
		/// A node in the workflow tree; Setting carries the task's settings text.
		/// </summary>
		ProcessType ProcessType {get;set;}
		string Name {get;set;}
		string Setting {get;set;}
	}
}
