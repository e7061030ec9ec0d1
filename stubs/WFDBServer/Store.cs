// Part of the WFDBServer stand-in (see Program.cs): the kept data, its file and the event delivery.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using ClientEventWrp;
using Obrefen.CalveLor.WFDBCommon;
using Obrefen.CalveLor.WFEvent;

namespace Obrefen.CalveLor.WFDBServer
{
	/// <summary>
	/// Everything the server keeps; written whole to WFDBServer.dat after each change.
	/// </summary>
	[Serializable]
	public class StoreData
	{
		public int NextId = 1;
		public SortedDictionary<int, JobRecord> Jobs = new SortedDictionary<int, JobRecord>();
		public SortedDictionary<int, WorkflowData> Workflows = new SortedDictionary<int, WorkflowData>();
		public SortedDictionary<int, WFHotFolderData> HotFolders = new SortedDictionary<int, WFHotFolderData>();
		public SortedDictionary<int, WFServerData> Servers = new SortedDictionary<int, WFServerData>();
		public SortedDictionary<int, PrinterData> Printers = new SortedDictionary<int, PrinterData>();
		public Dictionary<WFSystemType, string> Values = new Dictionary<WFSystemType, string>();
	}

	[Serializable]
	public class JobRecord
	{
		public WFJobData Data;
		public JobStepInfo[] Steps;
	}

	public class Store
	{
		public readonly StoreData Data;
		private readonly string m_file;
		private readonly BlockingCollection<IWFEvent> m_events = new BlockingCollection<IWFEvent>();
		private readonly List<IWFEventSubscription> m_subscriptions = new List<IWFEventSubscription>();
		private readonly List<ProgressRecord> m_progress = new List<ProgressRecord>();
		private long m_sequence;

		public Store(string file)
		{
			m_file = file;
			if (File.Exists(file))
			{
				using (FileStream s = File.OpenRead(file))
				{
					Data = (StoreData)new BinaryFormatter().Deserialize(s);
				}
			}
			else
			{
				Data = new StoreData();
				string install = Path.GetDirectoryName(Path.GetDirectoryName(file));
				Data.Values[WFSystemType.SpoolDirectory] = Path.Combine(install, "spool");
				Data.Values[WFSystemType.UploadDirectory] = Path.Combine(install, "upload");
				Change(delegate { });
			}
			Thread delivery = new Thread(Deliver);
			delivery.IsBackground = true;
			delivery.Start();
		}

		/// <summary>
		/// Runs a change under the store's lock and writes the file.
		/// </summary>
		public void Change(Action change)
		{
			lock (Data)
			{
				change();
				Directory.CreateDirectory(Path.GetDirectoryName(m_file));
				using (FileStream s = File.Create(m_file + ".tmp"))
				{
					new BinaryFormatter().Serialize(s, Data);
				}
				File.Copy(m_file + ".tmp", m_file, true);
				File.Delete(m_file + ".tmp");
			}
		}

		public T Read<T>(Func<StoreData, T> read)
		{
			lock (Data)
			{
				return read(Data);
			}
		}

		/// <summary>
		/// Queues an event carrying a copy of the item as it is now; called inside Change, so
		/// events leave in the order of the changes.
		/// </summary>
		public void Publish(WFEventType type, WFEventSubType subType, object data)
		{
			m_events.Add(new WorkflowEvent(type, subType, "WFDBServer", Copy(data)));
		}

		/// <summary>
		/// A job left one step and entered the next (0 when it has none): progress 100 for the step
		/// left, 0 for the step entered.
		/// </summary>
		public void Progress(WFJobData job, int stepLeft, ProcessType typeLeft)
		{
			lock (m_progress)
			{
				AddProgress(job, stepLeft, typeLeft, 100, "Completed");
				if (job.jobStatus != JobStatus.Completed)
				{
					AddProgress(job, job.stepNumber, job.processType, 0, "Started");
				}
				if (m_progress.Count > 1000)
				{
					m_progress.RemoveRange(0, m_progress.Count - 1000);
				}
			}
		}

		private void AddProgress(WFJobData job, int step, ProcessType type, uint progress, string text)
		{
			ProgressRecord r = new ProgressRecord();
			r.Sequence = ++m_sequence;
			r.JobId = (uint)job.id;
			r.TaskId = (uint)step;
			r.Progress = progress;
			r.ProgressString = text;
			r.TaskType = (uint)type;
			r.EventType = (uint)WFEventType.AdvanceToNextTask;
			r.ReservedString = "";
			m_progress.Add(r);
		}

		public ProgressRecord[] GetProgressEvents(long afterSequence)
		{
			lock (m_progress)
			{
				return m_progress.FindAll(r => r.Sequence > afterSequence).ToArray();
			}
		}

		public void Subscribe(IWFEventSubscription subscription)
		{
			lock (m_subscriptions)
			{
				if (m_subscriptions.FindIndex(s => Same(s, subscription)) < 0)
				{
					m_subscriptions.Add(subscription);
				}
			}
		}

		public void Unsubscribe(IWFEventSubscription subscription)
		{
			lock (m_subscriptions)
			{
				m_subscriptions.RemoveAll(s => Same(s, subscription));
			}
		}

		private static bool Same(IWFEventSubscription a, IWFEventSubscription b)
		{
			return a.EventType == b.EventType && a.SubscriberURL == b.SubscriberURL;
		}

		/// <summary>
		/// Delivers each event to the subscribers of its type, in order; a subscriber that cannot
		/// be reached loses its subscription.
		/// </summary>
		private void Deliver()
		{
			foreach (IWFEvent e in m_events.GetConsumingEnumerable())
			{
				List<IWFEventSubscription> subscriptions;
				lock (m_subscriptions)
				{
					subscriptions = m_subscriptions.FindAll(s => s.EventType == e.EventType);
				}
				foreach (IWFEventSubscription s in subscriptions)
				{
					try
					{
						s.NotifyEvent(e);
					}
					catch (Exception ex)
					{
						Console.Error.WriteLine("WFDBServer: {0} dropped: {1}", s.SubscriberURL, ex.Message);
						Unsubscribe(s);
					}
				}
			}
		}

		/// <summary>
		/// A deep copy of a [Serializable] item.
		/// </summary>
		public static T Copy<T>(T item)
		{
			if (item == null)
			{
				return item;
			}
			using (MemoryStream s = new MemoryStream())
			{
				BinaryFormatter f = new BinaryFormatter();
				f.Serialize(s, item);
				s.Position = 0;
				return (T)f.Deserialize(s);
			}
		}
	}
}
