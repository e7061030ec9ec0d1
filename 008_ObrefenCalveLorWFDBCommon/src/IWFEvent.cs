namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IWFEvent.
	/// </summary>
	public interface IWFEvent
	{
		/// <summary>
		/// Subscribers are matched on EventType; Data carries a payload whose type depends on the
		/// event.
		/// </summary>
		WFEventType EventType {get;}
		WFEventSubType EventSubType {get;}
		string OriginatingCaller{get;}
		object Data{get;}
	}
}
