using System;
using Obrefen.CalveLor.WFDBCommon;

namespace Obrefen.CalveLor.WFEvent
{
	/// <summary>
	/// An event of the workflow server as it travels to the subscribers; Data is the changed
	/// item (job, workflow, hot folder, server, printer or a system value).
	/// </summary>
	[Serializable]
	public class WorkflowEvent : IWFEvent
	{
		private WFEventType m_eventType;
		private WFEventSubType m_eventSubType;
		private string m_originatingCaller;
		private object m_data;

		public WorkflowEvent(WFEventType eventType, WFEventSubType eventSubType, string originatingCaller, object data)
		{
			m_eventType = eventType;
			m_eventSubType = eventSubType;
			m_originatingCaller = originatingCaller;
			m_data = data;
		}

		public WFEventType EventType
		{
			get { return m_eventType; }
		}

		public WFEventSubType EventSubType
		{
			get { return m_eventSubType; }
		}

		public string OriginatingCaller
		{
			get { return m_originatingCaller; }
		}

		public object Data
		{
			get { return m_data; }
		}
	}
}
