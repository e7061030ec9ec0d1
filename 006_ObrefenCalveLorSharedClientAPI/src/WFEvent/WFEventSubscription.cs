using System;
using System.Runtime.Remoting;
using Obrefen.CalveLor.WFDBCommon;

namespace Obrefen.CalveLor.WFEvent
{
	/// <summary>
	/// A client's subscription to one event type, sent by value to the workflow server. The
	/// server calls NotifyEvent, which delivers the event to the client's listener at
	/// SubscriberURL; a failed delivery throws to the server.
	/// </summary>
	[Serializable]
	public class WFEventSubscription : IWFEventSubscription
	{
		private WFEventType m_eventType;
		private string m_subscriberUrl;

		public WFEventSubscription(WFEventType eventType, string subscriberUrl)
		{
			m_eventType = eventType;
			m_subscriberUrl = subscriberUrl;
		}

		public WFEventType EventType
		{
			get { return m_eventType; }
		}

		public string SubscriberURL
		{
			get { return m_subscriberUrl; }
		}

		public void NotifyEvent(IWFEvent wfEvent)
		{
			IWFEventSubscriber subscriber = (IWFEventSubscriber)RemotingServices.Connect(typeof(IWFEventSubscriber), m_subscriberUrl);
			subscriber.OnEvent(wfEvent);
		}
	}
}
