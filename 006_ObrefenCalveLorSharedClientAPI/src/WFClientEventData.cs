using System;
using System.Collections;
using System.Threading;

using ClientEventWrp;
using Obrefen.CalveLor.WFDBCommon;
using Obrefen.CalveLor.WFCommon;

namespace Obrefen.CalveLor.SharedClientAPI
{
	/// <summary>
	/// Derives from MarshalByRefObject so remote callers reach this instance by reference rather
	/// than through a serialized copy; InitializeLifetimeService below keeps the remoted object
	/// alive.
	/// </summary>
	public class WFClientEventData : MarshalByRefObject, IWFEventSubscriber, IPDWFEventSink
	{
		/// <summary>
		/// Holds the nine arguments of one progress callback unchanged; OnProgressEvent builds it
		/// and passes it by value to OnEventTaskPercentageDone.
		/// </summary>
		public struct PercentInfo
		{
			public uint		dwJobId;
			public uint		dwTaskId;
			public uint		dwProgress;
			public string	bstrProgressString;
			public uint		taskType;
			public uint		jobType;
			public uint		dwEventType;
			public uint		dwReserved;
			public string	bstrReserved;
		}

		public delegate void UpdatePointerDelegate();

		/// <summary>
		/// Head of the chain of instances. The first constructor call sets it while it is null, it
		/// is registered with WFFactory as the server listener and given to the percent sink, and
		/// only UnsubscribeToDBEvents on the head clears it.
		/// </summary>
		public static WFClientEventData s_Instance = null;
		/// <summary>
		/// Configured once for remoting and reused by every register and unregister call; it is not
		/// cleared on shutdown, so a later head reuses it.
		/// </summary>
		protected static IChannelOperations ChanOps = null;

		/// <summary>
		/// Created only by the first SubscribeToPercentEvents call while s_bSubPercent is false; it
		/// sends progress callbacks to s_Instance.
		/// </summary>
		private static CManagedEventSink m_CManagedEventSink;

		/// <summary>
		/// Host given to the first instance; later instances always use this value, even when they
		/// were constructed with a different host name.
		/// </summary>
		private static string s_sHost = null;
		/// <summary>
		/// Set by InternalRegister so the head is registered as server listener at most once, until
		/// UnsubscribeToDBEvents clears the flag.
		/// </summary>
		private static bool s_bInternalRegisterOnce = false;

		/// <summary>
		/// Static flags record which event groups are registered with WFFactory for the whole
		/// process; the per-instance flags below record which groups each instance passes on to its
		/// handlers.
		/// </summary>
		protected static bool s_bSubJob = false;
		/// <summary>
		/// Kept apart from s_bSubJob because SubscribeToJobManagerJobEvents registers the job group
		/// without the delete request, which leaves SubscribeToJobEvents able to register it later.
		/// </summary>
		private static bool s_bSubDeleteJob = false;
		protected static bool s_bSubWorkflow = false;
		protected static bool s_bSubExternalProcess = false;
		protected static bool s_bSubServer = false;
		protected static bool s_bSubPercent = false;
		protected static bool s_bSubHotFolder = false;
		protected static bool s_bSubPrinter = false;
		protected static bool s_bSubDeviceJobUpdate = false;

		/// <summary>
		/// Collection proxies shared by all instances, obtained for s_sHost on first use by the
		/// properties at the end of the class.
		/// </summary>
		private static IWorkflowCollection s_workflowCollection = null;
		private static IJobCollection s_jobCollection = null;
		private static IHotFolderCollection s_hotFolderCollection = null;
		private static IServerCollection s_serverCollection = null;
		private static IPrinterCollection s_printerCollection = null;
		private static IReportCollection s_reportCollection = null;

		/// <summary>
		/// Job id whose progress this instance receives; it starts at 0 and only
		/// SetPercentageFilter changes it.
		/// </summary>
		private uint m_dwJobId = 0;

		/// <summary>
		/// Gate delivery in the Process methods: an instance receives a group's events only after
		/// calling that group's Subscribe method itself, even when another instance has already
		/// registered the group.
		/// </summary>
		protected bool m_bSubJob = false;
		protected bool m_bSubWorkflow = false;
		protected bool m_bSubExternalProcess = false;
		protected bool m_bSubServer = false;
		protected bool m_bSubPercent = false;
		protected bool m_bSubHotFolder = false;
		protected bool m_bSubPrinter = false;
		protected bool m_bSubDeviceJobUpdate = false;

		/// <summary>
		/// Next instance in the chain; the head walks this link to fan out events and progress and
		/// to shut instances down.
		/// </summary>
		private WFClientEventData m_Chain = null;

		protected string cfgFileName;
		protected Hashtable cfgParms;
		/// <summary>
		/// Ends the ProcessEvents loop; UnsubscribeToDBEvents sets it on this instance, and the
		/// head also sets it on every chained instance.
		/// </summary>
		protected bool shutdown;
		/// <summary>
		/// Created only when useEventMailbox is true. Otherwise it stays null and events are
		/// processed on whichever thread calls OnEvent.
		/// </summary>
		protected WFEventMailbox eventMailbox = null;
		protected bool useEventMailbox = true;

		/// <summary>
		/// When false, SendNewJobEvents returns without enumerating, so job subscribers receive no
		/// initial job list.
		/// </summary>
		protected bool doJobEnumeration = true;

		// used for calls to EnumerateJobs
		protected bool useChunking = true;
		/// <summary>
		/// Number of jobs requested per EnumerateJobs call when useChunking is true; otherwise all
		/// jobs are requested in one call.
		/// </summary>
		protected int stdChunkSize = 50;

		protected object eventLock = new object();

		/// <summary>
		/// Uses a mailbox and a dedicated processing thread for events.
		/// </summary>
		public WFClientEventData(string sHostName)
		{
			useEventMailbox = true;
			myInitialize(sHostName);
		}

		/// <summary>
		/// With false, events are handled synchronously on the caller of OnEvent, and no thread is
		/// started.
		/// </summary>
		public WFClientEventData(string sHostName, bool useMailBoxForEvents)
		{
			useEventMailbox = useMailBoxForEvents;
			myInitialize(sHostName);
		}

		private void myInitialize(string sHostName)
		{
			try
			{
				// The first instance becomes the head and fixes the host; later ones are appended
				// to the end of the chain.
				if (s_Instance == null)
				{
					s_Instance = this;
					s_sHost = sHostName;

					// ChanOps is static and never reset, so the channel is configured only once
					// per process, even when a later head is created.
					if (ChanOps == null)
					{
						ChanOps = WFFactory.ObtainChannelOperations();
						ChanOps.ConfigureClientChannel(ChannelTypes.wftRemoting);
					}
				}
				else
				{
					// A different host is only logged: the instance is still chained and uses
					// s_sHost. If sHostName is null here, Equals throws, the exception is logged,
					// and the instance is neither chained nor given a mailbox thread.
					if (!sHostName.Equals(s_sHost))
					{
						Logger.LogError("Host name does not match");
					}
					// Walks to the tail so instances keep construction order; OnEvent and
					// OnProgressEvent visit them in that order.
					WFClientEventData last = s_Instance;
					while (last.m_Chain != null)
					{
						last = last.m_Chain;
					}
					
					last.m_Chain = this;
				}
				
				// The mailbox is created before the thread starts because ProcessEvents reads it
				// at once. The thread is left as a foreground thread and runs until shutdown is
				// set.
				if (useEventMailbox == true)
				{
					this.eventMailbox = new WFEventMailbox();
					
					ThreadStart procEvents = new ThreadStart(ProcessEvents);
					Thread procEventsThread = new Thread(procEvents);
					procEventsThread.Name = "WFClientEventData";
					procEventsThread.Start();
				}
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
			}
		}

		public string GetAppConfigFile()
		{
			return cfgFileName;
		}

		public Hashtable GetAppSettings()
		{
			return cfgParms;
		}

		public string GetHost()
		{
			return s_sHost;
		}

		//
		// Virtual Event Handlers
		//
		public virtual void OnEventNewJobAvailable(WFJobData data)
		{
			// do nothing
		}

		/// <summary>
		/// Called by SendNewJobEvents once per enumerated chunk, with start 0 and the length
		/// reported by EnumerateJobs; it runs on that enumeration thread, not on the mailbox
		/// thread.
		/// </summary>
		public virtual void OnEventNewJobInitRange(IWFJob[] data, int start, int length)
		{
			// do nothing
		}

		public virtual void OnEventJobStatusUpdate(WFJobData data)
		{
			// do nothing
		}

		public virtual void OnEventDeleteJobRequest(WFJobData data)
		{
			// do nothing
		}

		public virtual void OnEventAdvanceToNextTask(WFJobData data)
		{
			// do nothing
		}

		public virtual void OnEventJobUpdate(WFJobData data, WFEventSubType eventSubType)
		{
			// do nothing
		}

		/// <summary>
		/// Called from OnProgressEvent for every instance whose m_dwJobId equals the event's job
		/// id, on the thread that delivers the progress callback.
		/// </summary>
		public virtual void OnEventTaskPercentageDone (PercentInfo data)
		{
			// do nothing
		}

		public virtual void OnEventNewServerAvailable(WFServerData data)
		{
			// do nothing
		}

		public virtual void OnEventDeleteServerRequest(WFServerData data)
		{
			// do nothing
		}

		public virtual void OnEventServerStatusUpdate(WFServerData data)
		{
			// do nothing
		}

		/// <summary>
		/// Receives ProcessTypeState data from wfUpdateServerPublishProcessType events;
		/// WFServerData carried under that event type reaches no handler.
		/// </summary>
		public virtual void OnEventServerPublishProcessTypeUpdate(ProcessTypeState data)
		{
			// do nothing
		}

		public virtual void OnEventNewWorkflowAvailable(WorkflowData data)
		{
			// do nothing
		}

		/// <summary>
		/// Fired by SendNewWorkflowEvents after the initial workflows have been reported, or after
		/// that enumeration threw; it is not fired when the workflow collection is null.
		/// </summary>
		public virtual void OnEventWorkflowEnumerationDone ()
		{
			// do nothing
		}

		public virtual void OnEventDeleteWorkflowRequest(WorkflowData data)
		{
			// do nothing
		}

		public virtual void OnEventWorkflowUpdate(WorkflowData data, WFEventSubType eventSubType)
		{
			// do nothing
		}

		public virtual void OnEventNewHotFolderAvailable(WFHotFolderData data)
		{
			// do nothing
		}

		public virtual void OnEventDeleteHotFolderRequest(WFHotFolderData data)
		{
			// do nothing
		}

		public virtual void OnEventUpdateHotFolder(WFHotFolderData data)
		{
			// do nothing
		}

		public virtual void OnEventPausedHotFolder (WFHotFolderData data)
		{
			// do nothing
		}

		public virtual void OnEventResumedHotFolder (WFHotFolderData data)
		{
			// do nothing
		}

		public virtual void OnEventMonitorStatusUpdate (MonitorStatus newStatus)
		{
			// do nothing
		}

		/// <summary>
		/// Reached when a hot folder event carries a boxed int and its type is
		/// wfHotFolderIntervalUpdate.
		/// </summary>
		public virtual void OnEventMonitorIntervalUpdate (int newInterval)
		{
			// do nothing
		}

		public virtual void OnEventSchedulingStatusUpdate (SchedulingStatus newStatus)
		{
			// do nothing
		}

		public virtual void OnEventMinimumFileStatusUpdate (MinimumFileStatus newStatus)
		{
			// do nothing
		}

		public virtual void OnEventMinFileCountUpdate (WFHotFolderData data)
		{
			// do nothing
		}

		public virtual void OnEventUpdateUseMinFileCount (WFHotFolderData data)
		{
			// do nothing
		}

		/// <summary>
		/// Carries no data: the thread started by SubscribeToExternalProcessEvents fires it once,
		/// and each wfExternalProcessEvent fires it again.
		/// </summary>
		public virtual void OnEventExternalProcessUpdate()
		{
			// do nothing
		}

		public virtual void OnEventNewPrinterAvailable(PrinterData data)
		{
			// do nothing
		}

		public virtual void OnEventPrinterUpdate(PrinterData data)
		{
			// do nothing
		}

		public virtual void OnEventDeletePrinterRequest(PrinterData data)
		{
			// do nothing
		}

		public virtual void OnEventDeviceJobUpdate(WFJobData data)
		{
			// do nothing
		}

		//
		// Functions for Subscrition Management
		//
		public bool SubscribeToWorkflowEvents()
		{
			// Enumerates existing workflows by default.
			return SubscribeToWorkflowEvents(true);
		}

		/// <summary>
		/// Registers the three workflow events once per process and then, if bEnumWorkFlows is
		/// true, reports existing workflows and the done event on a new thread. A repeat call on
		/// the same instance does nothing and returns true; false means an exception was logged.
		/// </summary>
		public bool SubscribeToWorkflowEvents(bool bEnumWorkFlows)
		{
			bool bRetVal = true;
			try
			{
				if (m_bSubWorkflow == false)
				{
					if (s_bSubWorkflow == false)
					{
						// Runs before the registrations so the head is a server listener first; it
						// does nothing after its first call.
						InternalRegister();
						WFFactory.RegisterEventSubscription(WFEventType.wfNewWorkflowEvent, s_sHost, ChanOps);
						WFFactory.RegisterEventSubscription(WFEventType.wfDeleteWorkflowRequest, s_sHost, ChanOps);
						WFFactory.RegisterEventSubscription(WFEventType.wfUpdateWorkflowEvent, s_sHost, ChanOps);
						// Set only after all three registrations succeed; if one throws, the next
						// call repeats all of them, including those that already succeeded.
						s_bSubWorkflow = true;
					}

					if (bEnumWorkFlows)
					{
						// The enumeration runs on its own thread so the caller is not blocked;
						// handlers can then run on this thread while the mailbox thread is
						// delivering live events.
						Thread newEventSender = new Thread(new ThreadStart(SendNewWorkflowEvents));
						newEventSender.Start();
					}
					// Set after the thread starts; the enumeration calls handlers directly and
					// does not check this flag.
					m_bSubWorkflow = true;
				}
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				bRetVal = false;
			}
			return bRetVal;
		}

		public bool SubscribeToExternalProcessEvents()
		{
			bool bRetVal = true;
			try
			{
				if (m_bSubExternalProcess == false)
				{
					if (s_bSubExternalProcess == false)
					{
						InternalRegister();
						WFFactory.RegisterEventSubscription(WFEventType.wfExternalProcessEvent, s_sHost, ChanOps);
						s_bSubExternalProcess = true;
					}

					// Unlike the workflow enumeration, this initial external-process notification
					// is always sent.
					Thread newEventSender = new Thread(new ThreadStart(SendNewExternalProcessEvents));
					newEventSender.Start();
					m_bSubExternalProcess = true;
				}
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				bRetVal = false;
			}
			return bRetVal;
		}

		/// <summary>
		/// Follows the workflow pattern and also registers wfDeleteJobRequest under its own static
		/// flag; it always starts the initial job enumeration.
		/// </summary>
		public bool SubscribeToJobEvents()
		{
			bool bRetVal = true;
			try
			{
				if (m_bSubJob == false)
				{
					if (s_bSubJob == false)
					{
						InternalRegister();
						WFFactory.RegisterEventSubscription(WFEventType.wfNewJobEvent, s_sHost, ChanOps);
						WFFactory.RegisterEventSubscription(WFEventType.wfUpdateJobEvent, s_sHost, ChanOps);
						WFFactory.RegisterEventSubscription(WFEventType.wfAdvanceToNextTaskEvent, s_sHost, ChanOps);
						WFFactory.RegisterEventSubscription(WFEventType.wfUpdateJobDataEvent, s_sHost, ChanOps);
						s_bSubJob = true;
					}
					// Checked outside the s_bSubJob block. Example: instance A calls
					// SubscribeToJobManagerJobEvents, which sets only s_bSubJob; instance B then
					// calls SubscribeToJobEvents, skips the job group and registers only the
					// delete request.
					if (s_bSubDeleteJob == false)
					{
						WFFactory.RegisterEventSubscription(WFEventType.wfDeleteJobRequest, s_sHost, ChanOps);
						s_bSubDeleteJob = true;
					}
					// send initial new job events
					Thread newJobEventSender = new Thread(new ThreadStart(SendNewJobEvents));
					newJobEventSender.Start();
					m_bSubJob = true;
				}
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				bRetVal = false;
			}
			return bRetVal;
		}

		/// <summary>
		/// Same as SubscribeToJobEvents but without registering wfDeleteJobRequest. Both methods
		/// share m_bSubJob, so whichever is called first makes the other a no-op on this instance.
		/// </summary>
		public bool SubscribeToJobManagerJobEvents()
		{
			bool bRetVal = true;
			try
			{
				if (m_bSubJob == false)
				{
					if (s_bSubJob == false)
					{
						InternalRegister();
						WFFactory.RegisterEventSubscription(WFEventType.wfNewJobEvent, s_sHost, ChanOps);
						WFFactory.RegisterEventSubscription(WFEventType.wfUpdateJobEvent, s_sHost, ChanOps);
						WFFactory.RegisterEventSubscription(WFEventType.wfAdvanceToNextTaskEvent, s_sHost, ChanOps);
						WFFactory.RegisterEventSubscription(WFEventType.wfUpdateJobDataEvent, s_sHost, ChanOps);
						s_bSubJob = true;
					}
					// send initial new job events
					Thread newJobEventSender = new Thread(new ThreadStart(SendNewJobEvents));
					newJobEventSender.Start();
					m_bSubJob = true;
				}
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				bRetVal = false;
			}
			return bRetVal;
		}

		/// <summary>
		/// Sets up the progress path: the sink is subscribed with s_Instance as receiver, and its
		/// IPDWFEventSink method forwards to OnProgressEvent. This path makes no InternalRegister
		/// call and starts no initial enumeration.
		/// </summary>
		public bool SubscribeToPercentEvents()
		{
			bool bRetVal = true;
			try
			{
				if (m_bSubPercent == false)
				{
					if (s_bSubPercent == false)
					{
						m_CManagedEventSink = new CManagedEventSink();

						// Register PercentEvent to start receiving percent complete updates
						m_CManagedEventSink.Subscribe(99, 99, 0, 0, 0, s_sHost, s_Instance);
						s_bSubPercent = true;
					}
					m_bSubPercent = true;
				}
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				bRetVal = false;
			}
			return bRetVal;
		}

		public bool SubscribeToHotFolderEvents()
		{
			bool bRetVal = true;
			try
			{
				if (m_bSubHotFolder == false)
				{
					if (s_bSubHotFolder == false)
					{
						InternalRegister();
						WFFactory.RegisterEventSubscription(WFEventType.wfNewHotFolderEvent, s_sHost, ChanOps);
						WFFactory.RegisterEventSubscription(WFEventType.wfDeleteHotFolderRequest, s_sHost, ChanOps);
						WFFactory.RegisterEventSubscription(WFEventType.wfHotFolderMonitorStatus, s_sHost, ChanOps);
						WFFactory.RegisterEventSubscription(WFEventType.wfHotFolderIntervalUpdate, s_sHost, ChanOps);
						WFFactory.RegisterEventSubscription(WFEventType.wfHotFolderScheduleStatus, s_sHost, ChanOps);
						WFFactory.RegisterEventSubscription(WFEventType.wfHotFolderMinFileStatus, s_sHost, ChanOps);
						WFFactory.RegisterEventSubscription(WFEventType.wfUpdateHotFolder, s_sHost, ChanOps);
						WFFactory.RegisterEventSubscription(WFEventType.wfPausedHotFolder, s_sHost, ChanOps);
						WFFactory.RegisterEventSubscription(WFEventType.wfResumedHotFolder, s_sHost, ChanOps);
						s_bSubHotFolder = true;
					}
					// send initial new hotfolder events
					Thread newEventSender = new Thread(new ThreadStart(SendNewHotFolderEvents));
					newEventSender.Start();
					m_bSubHotFolder = true;
				}
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				bRetVal = false;
			}
			return bRetVal;
		}

		/// <summary>
		/// Clears only this instance's flag, after which SetPercentageFilter ignores new job ids;
		/// the sink and s_bSubPercent are left as they are.
		/// </summary>
		protected void UnsubscribeToProgressEvents()
		{
			if (m_bSubPercent == true)
				m_bSubPercent = false;
		}

		/// <summary>
		/// Takes effect only after SubscribeToPercentEvents on this instance; before that the id is
		/// ignored and the filter keeps its previous value, 0 at first.
		/// </summary>
		public void SetPercentageFilter(uint JobId)
		{
			if ( m_bSubPercent )
				m_dwJobId = JobId;
		}

		/// <summary>
		/// Registers the four server events once per process and reports existing servers on a new
		/// thread.
		/// </summary>
		public bool SubscribeToServerEvents()
		{
			bool bRetVal = true;
			try
			{
				if (m_bSubServer == false)
				{
					if (s_bSubServer == false)
					{
						InternalRegister();
						WFFactory.RegisterEventSubscription(WFEventType.wfNewServerEvent, s_sHost, ChanOps);
						WFFactory.RegisterEventSubscription(WFEventType.wfDeleteServerRequest, s_sHost, ChanOps);
						WFFactory.RegisterEventSubscription(WFEventType.wfUpdateServerEvent, s_sHost, ChanOps);
						WFFactory.RegisterEventSubscription(WFEventType.wfUpdateServerPublishProcessType, s_sHost, ChanOps);
						s_bSubServer = true;
					}
					// Send initial new server events
					Thread newEventSender = new Thread(new ThreadStart(SendNewServerEvents));
					newEventSender.Start();
					m_bSubServer = true;
				}
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				bRetVal = false;
			}
			return bRetVal;
		}

		public bool SubscribeToPrinterEvents()
		{
			bool bRetVal = true;
			try
			{
				if (m_bSubPrinter == false)
				{
					if (s_bSubPrinter == false)
					{
						InternalRegister();
						WFFactory.RegisterEventSubscription(WFEventType.wfNewPrinterEvent, s_sHost, ChanOps);
						WFFactory.RegisterEventSubscription(WFEventType.wfDeletePrinterRequest, s_sHost, ChanOps);
						WFFactory.RegisterEventSubscription(WFEventType.wfUpdatePrinterEvent, s_sHost, ChanOps);
						s_bSubPrinter = true;
					}
					// send initial new printer events
					Thread newEventSender = new Thread(new ThreadStart(SendNewPrinterEvents));
					newEventSender.Start();
					m_bSubPrinter = true;
				}
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				bRetVal = false;
			}
			return bRetVal;
		}

		/// <summary>
		/// Registers only the device job update event and starts no enumeration, so handlers see
		/// only later updates.
		/// </summary>
		public bool SubscribeToDeviceJobUpdateEvents()
		{
			bool bRetVal = true;
			try
			{
				if (m_bSubDeviceJobUpdate == false)
				{
					if (s_bSubDeviceJobUpdate == false)
					{
						InternalRegister();
						WFFactory.RegisterEventSubscription(WFEventType.wfDeviceJobUpdateEvent, s_sHost, ChanOps);
						s_bSubDeviceJobUpdate = true;
					}
					m_bSubDeviceJobUpdate = true;
				}
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				bRetVal = false;
			}
			return bRetVal;
		}
		//
		// operation functions		
		//
		public void UnsubscribeAllEvents()
		{
			try
			{
				// Clears the percent flag, then stops this instance and, when called on the head,
				// unregisters everything for s_sHost; exceptions are logged, not rethrown.
				UnsubscribeToProgressEvents();
				UnsubscribeToDBEvents(s_sHost);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
			}
		}

		/// <summary>
		/// Reading jobCollection obtains the proxy on first use; an exception from obtaining it or
		/// from the call is logged, and the method returns normally.
		/// </summary>
		public void DeleteJobs(int[] jobIds)
		{
			try
			{
				if (jobCollection == null)
					return;

				jobCollection.DeleteJobs(jobIds, true);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
			}
		}

		public void PauseJobs(int[] JobIds)
		{
			try
			{
				if (jobCollection == null)
					return;

				// An exception for one id is logged, and the ids after it are not paused.
				foreach( int id in JobIds)
					jobCollection.PauseJob(id);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
			}
		}

		public void ProceedPausedJob(uint dwJobID)
		{
			try
			{
				if (jobCollection == null)
					return;

				// The uint id is cast to int; in the default unchecked context, ids above
				// int.MaxValue wrap, for example 4294967295 becomes -1.
				jobCollection.ResumeJob((int)dwJobID);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
			}
		}

		public void FailPausedJob(uint dwJobID, string resultStatusMessageString)
		{
			try
			{
				if (jobCollection == null)
					return;

				// Uses the same resume call as ProceedPausedJob but passes ResultStatus.wrFail and
				// the caller's message.
				jobCollection.ResumeJob((int) dwJobID, ResultStatus.wrFail,resultStatusMessageString);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
			}
		}

		/// <summary>
		/// Returning null gives this remoted object an unlimited lease, so remoting does not
		/// disconnect it when a lease would otherwise expire.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		/// <summary>
		/// Loop of the mailbox thread, started only when eventMailbox exists. A null event is
		/// skipped and each exception is logged, so one bad event does not end the loop; shutdown
		/// is read only between events.
		/// </summary>
		public virtual void ProcessEvents()
		{
			while (!shutdown)
			{
				try
				{
					IWFEvent wfEvent = eventMailbox.GetEvent();
					if (wfEvent != null)
					{
						ProcessSingleEvent(wfEvent);
					}
				}
				catch (Exception ex)
				{
					Logger.LogException(ex);
				}
			}
		}

		/// <summary>
		/// Routes an event by its type, checking the runtime type of its data before casting. Data
		/// of an unexpected type is dropped without a message, except in the min-file-count and
		/// device cases, which cast without a check and throw on other data.
		/// </summary>
		public virtual void ProcessSingleEvent(IWFEvent wfEvent)
		{
			switch (wfEvent.EventType)
			{
				case (WFEventType.wfNewJobEvent):
				case (WFEventType.wfDeleteJobRequest):
				case (WFEventType.wfUpdateJobEvent):
				case (WFEventType.wfUpdateJobDataEvent):
				case (WFEventType.wfAdvanceToNextTaskEvent):
				{
					if (!(wfEvent.Data is WFJobData))
						break;

					ProcessJobEvent((WFJobData)wfEvent.Data, wfEvent.EventType, wfEvent.EventSubType);
					break;
				}
				case (WFEventType.wfNewWorkflowEvent):
				case (WFEventType.wfDeleteWorkflowRequest):
				case (WFEventType.wfUpdateWorkflowEvent):
				{
					if (!(wfEvent.Data is WorkflowData))
						break;

					ProcessWorkflowEvent((WorkflowData)wfEvent.Data, wfEvent.EventType, wfEvent.EventSubType);
					break;
				}
				case (WFEventType.wfNewHotFolderEvent):
				case (WFEventType.wfDeleteHotFolderRequest):
				case (WFEventType.wfUpdateHotFolder):
				case (WFEventType.wfPausedHotFolder):
				case (WFEventType.wfResumedHotFolder):
				case (WFEventType.wfHotFolderMonitorStatus):
				case (WFEventType.wfHotFolderScheduleStatus):
				case (WFEventType.wfHotFolderMinFileStatus):
				case (WFEventType.wfHotFolderStatusUpdate):
				case (WFEventType.wfHotFolderIntervalUpdate):
				{
					// Hot folder events carry different data types: the type of Data selects the
					// Process method, and each of those methods also checks the event type. An
					// event typed wfHotFolderStatusUpdate passes this case, but none of those
					// methods accepts that type.
					if (wfEvent.Data is WFHotFolderData)
					{
						ProcessHotFolderEvent((WFHotFolderData)wfEvent.Data, wfEvent.EventType);
					}
					else if (wfEvent.Data is MonitorStatus)
					{
						ProcessMonitorStatusUpdate((MonitorStatus)wfEvent.Data, wfEvent.EventType);
					}
					else if (wfEvent.Data is int)
					{
						ProcessMonitorIntervalUpdate((int)wfEvent.Data, wfEvent.EventType);
					}
					else if (wfEvent.Data is SchedulingStatus)
					{
						ProcessSchedulingStatusUpdate((SchedulingStatus)wfEvent.Data, wfEvent.EventType);
					}
					else if (wfEvent.Data is MinimumFileStatus)
					{
						ProcessMinimumFileStatusUpdate((MinimumFileStatus)wfEvent.Data, wfEvent.EventType);
					}
					break;
				}
				case (WFEventType.wfHotFolderUpdateMinFileCount):
				{
					// Cast without a type check: other data throws InvalidCastException, which
					// ProcessEvents or OnEvent logs, while null data passes the cast as null.
					ProcessMinFileCountUpdate((WFHotFolderData)wfEvent.Data, wfEvent.EventType);
					break;
				}
				case (WFEventType.wfHotFolderUpdateUseMinFileCount):
				{
					ProcessUpdateUseMinFileCount((WFHotFolderData)wfEvent.Data, wfEvent.EventType);
					break;
				}
				case (WFEventType.wfNewServerEvent):
				case (WFEventType.wfDeleteServerRequest):
				case (WFEventType.wfUpdateServerEvent):
				case (WFEventType.wfUpdateServerPublishProcessType):
				{
					// IWFServer is tested first and converted with GetProperties, so handlers
					// always receive WFServerData.
					if (wfEvent.Data is IWFServer)
					{
						ProcessServerEvent(((IWFServer)wfEvent.Data).GetProperties(), wfEvent.EventType);
					}
					else if (wfEvent.Data is WFServerData)
					{
						ProcessServerEvent((WFServerData)wfEvent.Data, wfEvent.EventType);
					}
					else if (wfEvent.Data is ProcessTypeState)
					{
						ProcessServerEventUpdate((ProcessTypeState)wfEvent.Data,
							wfEvent.EventType);
					}
					break;
				}
				case (WFEventType.wfExternalProcessEvent):
				{
					ProcessExternalProcessEvent();
					break;
				}
				case (WFEventType.wfNewPrinterEvent):
				case (WFEventType.wfDeletePrinterRequest):
				case (WFEventType.wfUpdatePrinterEvent):
				{
					if (wfEvent.Data is PrinterData)
					{
						ProcessPrinterEvent((PrinterData)wfEvent.Data, wfEvent.EventType);
					}
					break;
				}
				case (WFEventType.wfDeviceJobUpdateEvent):
				{
					// A null Data casts to null and is passed on; the cast runs before
					// ProcessDeviceEvent's own try block.
					ProcessDeviceEvent((WFJobData) wfEvent.Data, wfEvent.EventType);
					break;
				}
			}
		}

		//
		// IWFEventSubscriber methods
		//
		public virtual void OnEvent(IWFEvent wfEvent)
		{
			// Fans out from s_Instance whichever instance received the call, so each chained
			// instance gets each event once. After UnsubscribeToDBEvents on the head, s_Instance
			// is null and events are dropped.
			if (wfEvent == null) return;
			
			WFClientEventData next = s_Instance;
			while (next != null)
			{
				try
				{
					// Each instance keeps its own delivery mode; an exception from one instance is
					// logged, and the walk continues to the next.
					if (next.useEventMailbox)
					{
						// mail it to the proper single instance
						next.eventMailbox.Add(wfEvent);
					}
					else
					{
						// process the event directly, without using the mailbox
						next.ProcessSingleEvent(wfEvent);
					}
				}
				catch (Exception ex)
				{
					Logger.LogException(ex);
				}

				next = next.m_Chain;
			}
		}
		//
		// IPDWFEventSink methods - via CManagedEventSink on PercentEvent
		//
		void IPDWFEventSink.OnProgressEvent(uint dwJobId, uint dwTaskId, uint dwProgress, string bstrProgressString, uint taskType, uint jobType, uint dwEventType, uint dwReserved, string bstrReserved)
		{
			// Explicit interface method that forwards to the public OnProgressEvent, which fans
			// progress out from s_Instance.
			this.OnProgressEvent(dwJobId, dwTaskId, dwProgress, bstrProgressString, taskType, jobType, dwEventType, dwReserved, bstrReserved);
		}

		/// <summary>
		/// Gated on m_bSubJob only, so an instance subscribed through
		/// SubscribeToJobManagerJobEvents still receives delete requests when another instance has
		/// registered them.
		/// </summary>
		protected void ProcessJobEvent(WFJobData jobData, WFEventType eventType, WFEventSubType eventSubType)
		{
			if (!m_bSubJob)
				return;

			switch(eventType)
			{
				case (WFEventType.wfNewJobEvent):
				{
					OnEventNewJobAvailable(jobData);
					break;
				}
				case (WFEventType.wfDeleteJobRequest):
				{
					OnEventDeleteJobRequest(jobData);
					break;
				}
				case (WFEventType.wfUpdateJobEvent):
				{
					OnEventJobStatusUpdate(jobData);
					break;
				}
				case (WFEventType.wfAdvanceToNextTaskEvent):
				{
					OnEventAdvanceToNextTask(jobData);
					break;
				}
				case (WFEventType.wfUpdateJobDataEvent):
				{
					OnEventJobUpdate(jobData, eventSubType);
					break;
				}
			}

		}

		protected void ProcessWorkflowEvent(WorkflowData data, WFEventType eventType, WFEventSubType eventSubType)
		{
			if (!m_bSubWorkflow)
				return;

			switch(eventType)
			{
				case (WFEventType.wfNewWorkflowEvent):
				{
					OnEventNewWorkflowAvailable(data);
					break;
				}
				case (WFEventType.wfDeleteWorkflowRequest):
				{
					OnEventDeleteWorkflowRequest(data);
					break;
				}
				case (WFEventType.wfUpdateWorkflowEvent):
				{
					OnEventWorkflowUpdate(data, eventSubType);
					break;
				}
			}
		}

		protected void ProcessExternalProcessEvent()
		{
			if (m_bSubExternalProcess)
				OnEventExternalProcessUpdate();
		}

		protected void ProcessHotFolderEvent(WFHotFolderData data, WFEventType eventType)
		{
			if (!m_bSubHotFolder)
				return;

			switch (eventType)
			{
				case (WFEventType.wfNewHotFolderEvent):
				{
					OnEventNewHotFolderAvailable(data);
					break;
				}
				case (WFEventType.wfDeleteHotFolderRequest):
				{
					OnEventDeleteHotFolderRequest(data);
					break;
				}
				case (WFEventType.wfUpdateHotFolder):
				{
					OnEventUpdateHotFolder(data);
					break;
				}
				case (WFEventType.wfPausedHotFolder):
				{
					OnEventPausedHotFolder(data);
					break;
				}
				case (WFEventType.wfResumedHotFolder):
				{
					OnEventResumedHotFolder(data);
					break;
				}
			}
		}

		/// <summary>
		/// Each of these small Process methods requires both the hot folder flag and the event type
		/// that matches its data; for example, an int carried by a wfHotFolderMonitorStatus event
		/// is dropped.
		/// </summary>
		protected void ProcessMonitorStatusUpdate(MonitorStatus data, WFEventType eventType)
		{
			if (m_bSubHotFolder && eventType == WFEventType.wfHotFolderMonitorStatus)
			{
				OnEventMonitorStatusUpdate(data);
			}
		}

		protected void ProcessSchedulingStatusUpdate(SchedulingStatus data, WFEventType eventType)
		{
			if (m_bSubHotFolder && eventType == WFEventType.wfHotFolderScheduleStatus)
			{
				OnEventSchedulingStatusUpdate(data);
			}
		}

		protected void ProcessMinimumFileStatusUpdate(MinimumFileStatus data, WFEventType eventType)
		{
			if (m_bSubHotFolder && eventType == WFEventType.wfHotFolderMinFileStatus)
			{
				OnEventMinimumFileStatusUpdate(data);
			}
		}

		protected void ProcessMinFileCountUpdate(WFHotFolderData data, WFEventType eventType)
		{
			if (m_bSubHotFolder && eventType == WFEventType.wfHotFolderUpdateMinFileCount)
			{
				OnEventMinFileCountUpdate(data);
			}
		}

		protected void ProcessUpdateUseMinFileCount(WFHotFolderData data, WFEventType eventType)
		{
			if (m_bSubHotFolder && eventType == WFEventType.wfHotFolderUpdateUseMinFileCount)
			{
				OnEventUpdateUseMinFileCount(data);
			}
		}

		protected void ProcessMonitorIntervalUpdate(int data, WFEventType eventType)
		{
			if (m_bSubHotFolder && eventType == WFEventType.wfHotFolderIntervalUpdate)
			{
				OnEventMonitorIntervalUpdate(data);
			}
		}

		protected void ProcessServerEvent(WFServerData data, WFEventType eventType)
		{
			if(!m_bSubServer)
				return;

			switch(eventType)
			{
				case (WFEventType.wfNewServerEvent):
				{
					OnEventNewServerAvailable(data);
					break;
				}
				case (WFEventType.wfDeleteServerRequest):
				{
					OnEventDeleteServerRequest(data);
					break;
				}
				case (WFEventType.wfUpdateServerEvent):
				{
					OnEventServerStatusUpdate(data);
					break;
				}
			}
		}

		protected void ProcessServerEventUpdate(ProcessTypeState data,
			WFEventType eventType)
		{
			if (m_bSubServer &&
				eventType == WFEventType.wfUpdateServerPublishProcessType)
			{
				OnEventServerPublishProcessTypeUpdate(data);
			}
		}

		protected void ProcessPrinterEvent(PrinterData data, WFEventType eventType)
		{
			if(!m_bSubPrinter)
				return;

			switch(eventType)
			{
				case (WFEventType.wfNewPrinterEvent):
				{
					OnEventNewPrinterAvailable(data);
					break;
				}
				case (WFEventType.wfDeletePrinterRequest):
				{
					OnEventDeletePrinterRequest(data);
					break;
				}
				case (WFEventType.wfUpdatePrinterEvent):
				{
					OnEventPrinterUpdate(data);
					break;
				}
			}
		}

		/// <summary>
		/// The try logs an exception from OnEventDeviceJobUpdate here instead of passing it to the
		/// caller; the switch accepts only wfDeviceJobUpdateEvent.
		/// </summary>
		protected void ProcessDeviceEvent(WFJobData data, WFEventType eventType)
		{
			try
			{
				if (!m_bSubDeviceJobUpdate)
					return;

				switch(eventType)
				{
					case (WFEventType.wfDeviceJobUpdateEvent):
					{
						OnEventDeviceJobUpdate(data);
						break;
					}
				}
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
			}
		}

		/// <summary>
		/// Initial job report, run on the thread started by the job subscriptions: counts the jobs,
		/// then requests them chunk by chunk and hands each chunk to OnEventNewJobInitRange.
		/// Example: 120 jobs with chunking give calls at index 0, 50 and 100, and the last call
		/// returns up to 20 jobs, as reported in length.
		/// </summary>
		protected virtual void SendNewJobEvents()
		{
			Tracer.TraceMethodEntry(Logger.wfSharedClientSwitch, Logger.sharedClientLogFile);
			try
			{
			if (jobCollection == null)
			{
				Logger.TraceInformation("SendNewJobEvents Exit null jobCollection");
				return;
			}
			if (doJobEnumeration == false)
			{
				Logger.TraceInformation("Exiting due to doJobEnumeration == false");
				Tracer.TraceMethodExit(Logger.wfSharedClientSwitch, Logger.sharedClientLogFile);
				return;
			}
			int totalNoOfJobs = jobCollection.GetNumJobs();

			Logger.TraceInformation("GetNumJobs()=" + totalNoOfJobs.ToString());
			// Without chunking, the chunk is the whole count; with 0 jobs that makes chunkSize 0,
			// and the check below keeps index += 0 from looping forever.
			int chunkSize = useChunking ? stdChunkSize : totalNoOfJobs;
			if (chunkSize > 0)
			{
				for (int index = 0; index < totalNoOfJobs; index += chunkSize)
				{
					int length = 0;

					// The first argument and the boolean flags are passed as given; index is the
					// start position, and the collection sets length to the number of jobs
					// returned.
					IWFJob[] jobs = jobCollection.EnumerateJobs(0, index, chunkSize, ref length,
						false, false, false, true);
					Logger.TraceInformation("EnumerateJobs jobs.Length=" + jobs.Length.ToString());
					// Start is always 0 because each call returns a new array that holds only this
					// chunk.
					OnEventNewJobInitRange(jobs, 0, length);
					Logger.TraceInformation("OnEventNewJobInitRange range=" + index.ToString() + " length=" + length.ToString());
				}
			}
			}
			catch (Exception ex)
			{
				// Any failure ends the enumeration at the failing chunk; chunks already reported
				// stay reported.
				Logger.LogException(ex);
			}
			Tracer.TraceMethodExit(Logger.wfSharedClientSwitch, Logger.sharedClientLogFile);
		}

		/// <summary>
		/// Reports each existing workflow on the subscription thread, then signals completion. The
		/// early return for a null collection skips the completion event, but after a logged
		/// exception the completion event still fires.
		/// </summary>
		protected void SendNewWorkflowEvents()
		{
			try
			{
				if (workflowCollection == null)
					return;
				IWorkflow[] wflows = workflowCollection.EnumerateWorkflows();
				if (wflows != null)
				{
					foreach (IWorkflow wflow in wflows)
					{
						OnEventNewWorkflowAvailable(wflow.GetProperties());
					}
				}
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
			}

			SendWorkflowEnumerationDoneEvent();
		}

		protected void SendWorkflowEnumerationDoneEvent ()
		{
			OnEventWorkflowEnumerationDone ();
		}

		protected void SendNewExternalProcessEvents()
		{
			OnEventExternalProcessUpdate();
		}

		/// <summary>
		/// Reports existing hot folders; a null collection or a null array reports nothing, and no
		/// completion event follows.
		/// </summary>
		protected void SendNewHotFolderEvents()
		{
			try
			{
				if (hotFolderCollection == null)
					return;

				IWFHotFolder[] folders = hotFolderCollection.EnumerateHotFolders();
				if (folders != null)
				{
					foreach (IWFHotFolder folder in folders)
					{
						OnEventNewHotFolderAvailable(folder.GetProperties());
					}
				}
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
			}
		}

		/// <summary>
		/// Same pattern for servers, converting each IWFServer with GetProperties before the
		/// handler is called.
		/// </summary>
		protected void SendNewServerEvents()
		{
			try
			{
				if (serverCollection == null)
					return;

				IWFServer[] servers = serverCollection.EnumerateServers();
				if (servers != null)
				{
					foreach (IWFServer server in servers)
					{
						OnEventNewServerAvailable(server.GetProperties());
					}
				}
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
			}
		}

		/// <summary>
		/// Same pattern for printers; a null collection or array reports nothing.
		/// </summary>
		protected void SendNewPrinterEvents()
		{
			try
			{
				if (printerCollection == null)
					return;

				IPrinter[] printers = printerCollection.EnumeratePrinters();
				if (printers != null)
				{
					foreach (IPrinter printer in printers)
					{
						OnEventNewPrinterAvailable(printer.GetProperties());
					}
				}
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
			}
		}

		/// <summary>
		/// Fans progress out along the chain from s_Instance; each instance whose m_dwJobId equals
		/// dwJobId gets its own PercentInfo copy. Only the job id is compared, so instances still
		/// at the default 0 match events for job id 0.
		/// </summary>
		public void OnProgressEvent(uint dwJobId,
											uint dwTaskId,
											uint dwProgress,
											string bstrProgressString,
											uint taskType,
											uint jobType,
											uint dwEventType,
											uint dwReserved,
											string bstrReserved)
		{
			WFClientEventData next = s_Instance;
			while (next != null)
			{
				if (next.m_dwJobId == dwJobId)
				{
					PercentInfo pInfo = new PercentInfo();
					pInfo.bstrProgressString = bstrProgressString;
					pInfo.bstrReserved = bstrReserved;
					pInfo.dwEventType = dwEventType;
					pInfo.dwJobId = dwJobId;
					pInfo.dwProgress = dwProgress;
					pInfo.dwReserved = dwReserved;
					pInfo.dwTaskId = dwTaskId;
					pInfo.jobType = jobType;
					pInfo.taskType = taskType;

					next.OnEventTaskPercentageDone(pInfo);
				}

				next = next.m_Chain;
			}
		}
		
		/// <summary>
		/// Registers the head as server listener once per subscription cycle. The flag is set
		/// before the call, so if registration throws, it is not tried again until
		/// UnsubscribeToDBEvents resets the flag.
		/// </summary>
		protected static void InternalRegister()
		{
			if (s_bInternalRegisterOnce == false)
			{
				// register for events on this host machines only
				s_bInternalRegisterOnce = true;
				// Always registers s_Instance, even when a chained instance is subscribing, which
				// matches OnEvent fanning out from the head.
				WFFactory.RegisterServerListener(s_Instance);
			}
		}

		/// <summary>
		/// Lazy static getter: the first read from any instance obtains the proxy for s_sHost, and
		/// all later reads share it; shutdown does not reset it. Exceptions from WFFactory
		/// propagate to the caller, whose try block logs them.
		/// </summary>
		public IWorkflowCollection workflowCollection
		{
			get 
			{
				if (s_workflowCollection == null)
				{
					s_workflowCollection = WFFactory.ObtainWorkflowCollection(s_sHost);
				}

				return s_workflowCollection;
			}
		}

		public IJobCollection jobCollection
		{
			get
			{
				if (s_jobCollection == null)
				{
					s_jobCollection = WFFactory.ObtainJobCollection(s_sHost);
				}

				return s_jobCollection;
			}
		}

		/// <summary>
		/// Unlike the other getters, this one logs exceptions itself and returns null, which
		/// callers treat as nothing to do.
		/// </summary>
		public IHotFolderCollection hotFolderCollection
		{
			get
			{
				try
				{
					if (s_hotFolderCollection == null)
					{
						s_hotFolderCollection = WFFactory.ObtainHotFolderCollection(s_sHost);
					}
				}
				catch (Exception ex)
				{
					Logger.LogException(ex);
				}

				return s_hotFolderCollection;
			}
		}

		public IServerCollection serverCollection
		{
			get
			{
				if (s_serverCollection == null)
				{
					s_serverCollection = WFFactory.ObtainServerCollection(s_sHost);
				}

				return s_serverCollection;
			}
		}

		public IPrinterCollection printerCollection
		{
			get
			{
				if (s_printerCollection == null)
				{
					s_printerCollection = WFFactory.ObtainPrinterCollection(s_sHost);
				}

				return s_printerCollection;
			}
		}

		public IReportCollection reportCollection
		{
			get
			{
				if (s_reportCollection == null)
				{
					s_reportCollection = WFFactory.ObtainReportCollection(s_sHost);
				}

				return s_reportCollection;
			}
		}

		/// <summary>
		/// Sets this instance's shutdown flag and stops its mailbox. A chained instance returns at
		/// that point and stays linked; only the head also stops the chained instances, unregisters
		/// the groups and resets the static state, so the next constructed instance becomes a new
		/// head.
		/// </summary>
		public virtual void UnsubscribeToDBEvents(string sHostName)
		{
			shutdown = true;
			if (this.eventMailbox != null)
				this.eventMailbox.Shutdown();

			if (this != s_Instance)
			{
				return;
			}

            // Instances already shut down are skipped, so their mailboxes are not shut down twice.
            for (WFClientEventData ObjToShut = m_Chain; ObjToShut != null ; ObjToShut = ObjToShut.m_Chain)
            {
                if (!ObjToShut.shutdown)
                {
                    ObjToShut.shutdown = true;
                    if (ObjToShut.eventMailbox != null)
                        ObjToShut.eventMailbox.Shutdown();
                }
            }

			// The flags are static, so each group of subscriptions is removed once for the whole
			// chain. The flags are reset once all groups have been removed.
			if (s_bSubWorkflow == true)
			{
				WFFactory.UnregisterEventSubscription(WFEventType.wfNewWorkflowEvent, sHostName, ChanOps);
				WFFactory.UnregisterEventSubscription(WFEventType.wfDeleteWorkflowRequest, sHostName, ChanOps);
				WFFactory.UnregisterEventSubscription(WFEventType.wfUpdateWorkflowEvent, sHostName, ChanOps);
			}

			if (s_bSubExternalProcess == true)
			{
				WFFactory.UnregisterEventSubscription(WFEventType.wfExternalProcessEvent, sHostName, ChanOps);
			}

			if (s_bSubJob == true)
			{
				WFFactory.UnregisterEventSubscription(WFEventType.wfNewJobEvent, sHostName, ChanOps);
				WFFactory.UnregisterEventSubscription(WFEventType.wfUpdateJobEvent, sHostName, ChanOps);
				WFFactory.UnregisterEventSubscription(WFEventType.wfDeleteJobRequest, sHostName, ChanOps);
				WFFactory.UnregisterEventSubscription(WFEventType.wfAdvanceToNextTaskEvent, sHostName, ChanOps);
				WFFactory.UnregisterEventSubscription(WFEventType.wfUpdateJobDataEvent, sHostName, ChanOps);
			}

			if (s_bSubServer == true)
			{
				WFFactory.UnregisterEventSubscription(WFEventType.wfNewServerEvent, sHostName, ChanOps);
				WFFactory.UnregisterEventSubscription(WFEventType.wfUpdateServerEvent, sHostName, ChanOps);
				WFFactory.UnregisterEventSubscription(WFEventType.wfDeleteServerRequest, sHostName, ChanOps);
			}
			
			if (s_bSubHotFolder == true)
			{
				WFFactory.UnregisterEventSubscription(WFEventType.wfNewHotFolderEvent, sHostName, ChanOps);
				WFFactory.UnregisterEventSubscription(WFEventType.wfDeleteHotFolderRequest, sHostName, ChanOps);
			}

			if (s_bSubPrinter == true)
			{
				 WFFactory.UnregisterEventSubscription(WFEventType.wfNewPrinterEvent, sHostName, ChanOps);
				 WFFactory.UnregisterEventSubscription(WFEventType.wfDeletePrinterRequest, sHostName, ChanOps);
				 WFFactory.UnregisterEventSubscription(WFEventType.wfUpdatePrinterEvent, sHostName, ChanOps);
			}

			if (s_bSubDeviceJobUpdate == true)
			{
				WFFactory.UnregisterEventSubscription(WFEventType.wfDeviceJobUpdateEvent, sHostName, ChanOps);
			}
			
			// Undoes InternalRegister for the head before s_Instance is cleared below.
			WFFactory.UnregisterServerListener(s_Instance);

			// s_bSubPercent, the percent sink, ChanOps and the collection proxies are not reset
			// here, so they carry over to the next head.
			s_bSubWorkflow = false;
			s_bSubExternalProcess = false;
			s_bSubJob = false;
			s_bSubDeleteJob = false;
			s_bSubServer = false;
			s_bSubHotFolder = false;
			s_bSubPrinter = false;
			s_bSubDeviceJobUpdate = false;
			s_bInternalRegisterOnce = false;
			// From here on, OnEvent and OnProgressEvent find no head and do nothing until a new
			// instance is constructed.
			s_Instance = null;
		}
	}
}
