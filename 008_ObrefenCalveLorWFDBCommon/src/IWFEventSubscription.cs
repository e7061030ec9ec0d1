namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IWFEventSubscription.
	/// </summary>
	public interface IWFEventSubscription
	{
		/// <summary>
		/// The subscription keeps the subscriber's remoting address so the server can call it back.
		/// </summary>
		WFEventType EventType{get;}
		string SubscriberURL{get;}
		void NotifyEvent(IWFEvent wfEvent);
	}
}
