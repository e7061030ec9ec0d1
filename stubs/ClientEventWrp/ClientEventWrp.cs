// Stand-in for the maker's native progress-event wrapper "ClientEventWrp" (a COM sink, not in the
// tree): it delivers the workflow server's task-progress events to an IPDWFEventSink. Here it pulls
// them from the server (stubs/WFDBServer) through IProgressSource every 250 ms on a background
// thread, so the server never needs to call into the client.
using System;
using System.Collections;
using System.Configuration;
using System.Runtime.Remoting;
using System.Threading;

namespace ClientEventWrp
{
	/// <summary>
	/// Receiver of progress events.
	/// </summary>
	public interface IPDWFEventSink
	{
		void OnProgressEvent(uint dwJobId, uint dwTaskId, uint dwProgress, string bstrProgressString, uint taskType, uint jobType, uint dwEventType, uint dwReserved, string bstrReserved);
	}

	/// <summary>
	/// One progress event as the server keeps it; Sequence grows by one per event.
	/// </summary>
	[Serializable]
	public class ProgressRecord
	{
		public long Sequence;
		public uint JobId, TaskId, Progress, TaskType, JobType, EventType, Reserved;
		public string ProgressString, ReservedString;
	}

	/// <summary>
	/// Served by the workflow server's singleton: the progress events after a sequence number.
	/// </summary>
	public interface IProgressSource
	{
		ProgressRecord[] GetProgressEvents(long afterSequence);
	}

	public class CManagedEventSink
	{
		private const string ServerTypeName = "Obrefen.CalveLor.WFDBCommon.IDBServer";
		private IProgressSource m_source;
		private IPDWFEventSink m_sink;
		private long m_last;

		/// <summary>
		/// Starts delivering the progress events raised on the host from now on. The server is the
		/// one registered for IDBServer, else tcp://host:WFDBServerPort/wfdbserver. The five codes
		/// select event kinds; the stand-in passes every kind, whatever they say.
		/// </summary>
		public void Subscribe(int eventClass, int eventKind, int jobId, int taskId, int reserved, string host, IPDWFEventSink sink)
		{
			string url = null;
			foreach (WellKnownClientTypeEntry entry in RemotingConfiguration.GetRegisteredWellKnownClientTypes())
			{
				if (entry.TypeName == ServerTypeName)
				{
					url = entry.ObjectUrl;
				}
			}
			if (url == null)
			{
				string port = ConfigurationManager.AppSettings["WFDBServerPort"];
				url = String.Format("tcp://{0}:{1}/wfdbserver", String.IsNullOrEmpty(host) ? "localhost" : host, String.IsNullOrEmpty(port) ? "8085" : port);
			}
			m_source = (IProgressSource)RemotingServices.Connect(typeof(IProgressSource), url);
			m_sink = sink;
			m_last = -1;
			Pull(false);
			Thread puller = new Thread(new ThreadStart(Run));
			puller.IsBackground = true;
			puller.Name = "ClientEventWrp";
			puller.Start();
		}

		private void Run()
		{
			while (true)
			{
				Thread.Sleep(250);
				try
				{
					Pull(true);
				}
				catch (Exception)
				{
					// server away: try again on the next round
				}
			}
		}

		private void Pull(bool deliver)
		{
			foreach (ProgressRecord r in m_source.GetProgressEvents(m_last))
			{
				m_last = r.Sequence;
				if (deliver)
				{
					m_sink.OnProgressEvent(r.JobId, r.TaskId, r.Progress, r.ProgressString, r.TaskType, r.JobType, r.EventType, r.Reserved, r.ReservedString);
				}
			}
		}
	}
}
