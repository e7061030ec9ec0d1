// Part of the WFDBServer stand-in (see Program.cs): the server object, the job collection and jobs.
// Members that 006 does not call throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;
using ClientEventWrp;
using Obrefen.CalveLor.WFDBCommon;

namespace Obrefen.CalveLor.WFDBServer
{
	/// <summary>
	/// Base of every served object: kept for the server's lifetime.
	/// </summary>
	public abstract class Served : MarshalByRefObject
	{
		protected readonly Store store;

		protected Served(Store store)
		{
			this.store = store;
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		protected static NotSupportedException NS([CallerMemberName] string member = null)
		{
			return new NotSupportedException(member + " is not served by the WFDBServer stand-in");
		}

		protected static int NextId(StoreData d)
		{
			return d.NextId++;
		}

		/// <summary>
		/// Keeps a copy of the item under a new id (set by setId, inside the lock) and sends the event.
		/// </summary>
		protected int Add<T>(Func<StoreData, SortedDictionary<int, T>> table, T item, Action<T, int> setId, WFEventType eventType)
		{
			int id = 0;
			store.Change(delegate
			{
				T data = Store.Copy(item);
				setId(data, id = NextId(store.Data));
				table(store.Data).Add(id, data);
				store.Publish(eventType, WFEventSubType.None, data);
			});
			return id;
		}

		protected void Remove<T>(Func<StoreData, SortedDictionary<int, T>> table, int id, WFEventType eventType)
		{
			store.Change(delegate
			{
				T data = table(store.Data)[id];
				table(store.Data).Remove(id);
				store.Publish(eventType, WFEventSubType.None, data);
			});
		}

		protected List<int> Ids<T>(Func<StoreData, SortedDictionary<int, T>> table)
		{
			return store.Read(d => new List<int>(table(d).Keys));
		}
	}

	/// <summary>
	/// One kept item, found by its id on each call: its properties read and change the kept data.
	/// </summary>
	public abstract class Item<T> : Served
	{
		protected readonly int m_id;
		private readonly Func<StoreData, int, T> m_find;

		protected Item(Store store, int id, Func<StoreData, int, T> find) : base(store)
		{
			m_id = id;
			m_find = find;
		}

		protected T D
		{
			get { return store.Read(d => m_find(d, m_id)); }
		}

		/// <summary>
		/// Changes the kept item and sends the event with it.
		/// </summary>
		internal void Set(WFEventType eventType, WFEventSubType subType, Action<T> change)
		{
			store.Change(delegate
			{
				T item = m_find(store.Data, m_id);
				change(item);
				store.Publish(eventType, subType, Payload(item));
			});
		}

		protected virtual object Payload(T item)
		{
			return item;
		}

		public T GetProperties()
		{
			return store.Read(d => Store.Copy(m_find(d, m_id)));
		}
	}

	public class DBServer : Served, IDBServer, IProgressSource
	{
		private readonly JobCollection m_jobs;
		private readonly WorkflowCollection m_workflows;
		private readonly HotFolderCollection m_hotFolders;
		private readonly ServerCollection m_servers;
		private readonly PrinterCollection m_printers;
		private readonly WFSystem m_system;
		private readonly ReportCollection m_reports;
		private readonly ModuleCollection m_modules;
		private bool m_debug;

		public DBServer(Store store) : base(store)
		{
			m_jobs = new JobCollection(store);
			m_workflows = new WorkflowCollection(store);
			m_hotFolders = new HotFolderCollection(store);
			m_servers = new ServerCollection(store);
			m_printers = new PrinterCollection(store);
			m_system = new WFSystem(store);
			m_reports = new ReportCollection(store);
			m_modules = new ModuleCollection(store);
		}

		public IJobCollection ObtainJobCollection() { return m_jobs; }
		public IJobLogCollection ObtainJobLogCollection() => throw NS();
		public IServerCollection ObtainServerCollection() { return m_servers; }
		public IWorkflowCollection ObtainWorkflowCollection() { return m_workflows; }
		public IWFDefTaskSettingCollection ObtainWFModuleCollection() { return m_modules; }
		public IHotFolderCollection ObtainHotFolderCollection() { return m_hotFolders; }
		public IPrinterCollection ObtainPrinterCollection() { return m_printers; }
		public IWFSystem ObtainWFSystem() { return m_system; }
		public IReportCollection ObtainReportCollection() { return m_reports; }

		public void SetDebug(bool flag)
		{
			m_debug = flag;
			Console.WriteLine("WFDBServer: debug {0}", m_debug);
		}

		public void Subscribe(IWFEventSubscription eventSubscription) { store.Subscribe(eventSubscription); }
		public void Unsubscribe(IWFEventSubscription eventSubscription) { store.Unsubscribe(eventSubscription); }
		public ProgressRecord[] GetProgressEvents(long afterSequence) { return store.GetProgressEvents(afterSequence); }
	}

	public class JobCollection : Served, IJobCollection
	{
		public JobCollection(Store store) : base(store) { }

		public int CreateJob(WFNewJobData newjobdata)
		{
			int id = 0;
			store.Change(delegate
			{
				WorkflowRecord wf;
				JobRecord r = new JobRecord();
				r.Steps = newjobdata.jobSteps ?? new JobStepInfo[0];
				r.Data = new WFJobData();
				r.Data.id = id = NextId(store.Data);
				r.Data.name = newjobdata.name;
				r.Data.workflowId = newjobdata.workflowId;
				r.Data.workflowName = store.Data.Workflows.TryGetValue(newjobdata.workflowId, out wf) ? wf.Data.name : null;
				r.Data.inputWfFiles = newjobdata.inputWfFiles;
				r.Data.jobStatus = newjobdata.jobStatus == JobStatus.Unknown ? JobStatus.Waiting : newjobdata.jobStatus;
				r.Data.submitter = newjobdata.submitter;
				r.Data.userName = newjobdata.userName;
				r.Data.password = newjobdata.password;
				r.Data.comment = newjobdata.comment;
				r.Data.misJob = newjobdata.misJob;
				r.Data.submissionDate = DateTime.Now.ToString();
				r.Data.stepNumber = r.Steps.Length > 0 ? r.Steps[0].stepNumber : 1;
				r.Data.processType = r.Steps.Length > 0 ? r.Steps[0].processType : ProcessType.Unknown;
				r.Data.deviceJobs = new DeviceJobData[0];
				store.Data.Jobs.Add(id, r);
				store.Publish(WFEventType.NewJobAvailable, WFEventSubType.None, r.Data);
			});
			return id;
		}

		public IWFJob GetJob(int jobId)
		{
			return store.Read(d => d.Jobs.ContainsKey(jobId)) ? new Job(store, jobId) : null;
		}

		public int GetNumJobs()
		{
			return store.Read(d => d.Jobs.Count);
		}

		public IWFJob[] EnumerateJobs()
		{
			int total = 0;
			return EnumerateJobs(0, 0, int.MaxValue, ref total);
		}

		/// <summary>
		/// Filter 0 (all jobs) only; jobs in id order; the count is set to the number returned.
		/// </summary>
		public IWFJob[] EnumerateJobs(int filter, int startingPosition, int numRecordsToReturn, ref int totalNumOfRecords)
		{
			if (filter != 0)
			{
				throw NS();
			}
			List<IWFJob> jobs = new List<IWFJob>();
			foreach (int id in Ids(d => d.Jobs))
			{
				if (jobs.Count < numRecordsToReturn && startingPosition-- <= 0)
				{
					jobs.Add(new Job(store, id));
				}
			}
			totalNumOfRecords = jobs.Count;
			return jobs.ToArray();
		}

		public IWFJob[] EnumerateJobs(int filer, int startingPosition, int numRecordsToReturn, ref int totalNumOfRecords,
			bool getJobWFidOnly, bool getInputInfo, bool getOutputInfo, bool getDeviceJobInfo)
		{
			return EnumerateJobs(filer, startingPosition, numRecordsToReturn, ref totalNumOfRecords);
		}

		public void DeleteJob(int jobId) { DeleteJobs(new int[] { jobId }); }
		public void DeleteJobs(int[] jobIds) { DeleteJobs(jobIds, false); }

		public void DeleteJobs(int[] jobIds, bool asynchronous)
		{
			store.Change(delegate
			{
				foreach (int id in jobIds)
				{
					JobRecord r = store.Data.Jobs[id];
					store.Data.Jobs.Remove(id);
					r.Data.jobStatus = JobStatus.Deleted;
					store.Publish(WFEventType.DeleteJobRequest, WFEventSubType.None, r.Data);
				}
			});
		}

		public void PauseJob(int jobId) { SetStatus(jobId, JobStatus.Held); }
		public void ResumeJob(int jobId) { SetStatus(jobId, JobStatus.Waiting); }
		public void ResumeJob(int jobId, ResultStatus status) { ResumeJob(jobId, status, null); }

		/// <summary>
		/// Ends the job's step with the given result and moves it to the next step of its job steps;
		/// after the last one the job is completed.
		/// </summary>
		public void ResumeJob(int jobId, ResultStatus status, string statusMsg)
		{
			store.Change(delegate
			{
				JobRecord r = store.Data.Jobs[jobId];
				int stepLeft = r.Data.stepNumber;
				ProcessType typeLeft = r.Data.processType;
				JobStepInfo next = Array.Find(r.Steps, s => s.stepNumber > stepLeft);
				r.Data.previousStepStatus = status;
				if (next == null)
				{
					r.Data.jobStatus = JobStatus.Completed;
					r.Data.completionDate = DateTime.Now.ToString();
				}
				else
				{
					r.Data.jobStatus = JobStatus.Waiting;
					r.Data.stepNumber = next.stepNumber;
					r.Data.processType = next.processType;
				}
				store.Publish(WFEventType.AdvanceToNextTask, WFEventSubType.None, r.Data);
				store.Progress(r.Data, stepLeft, typeLeft);
			});
		}

		private void SetStatus(int jobId, JobStatus status)
		{
			new Job(store, jobId).Set(WFEventType.JobStatusUpdate, WFEventSubType.None, d => d.jobStatus = status);
		}

		public WFJobData GetJobProperties(int jobId, bool includeTaskSetting)
		{
			return new Job(store, jobId).GetProperties();
		}

		public IWFJob AcquireJob() => throw NS();
		public IWFJob AcquireJob(ProcessType pType) => throw NS();
		public IWFJob GetIWFJob(int jobId) => throw NS();
		public IWFCompositeJob GetIWFCompositeJob(int jobId) => throw NS();
		public IWFJob GetJobBasic(int jobId, bool includeMISJobData) => throw NS();
		public IWFJob GetJob(int jobId, bool includeTaskSetting) => throw NS();
		public IWFJob GetJob(string misJobId, string misNamespace) => throw NS();
		public JobLogData[] GetJobHistory(int jobId) => throw NS();
		public IWFJob[] RestartJobs() => throw NS();
		public IWFJob[] EnumerateJobs(bool includeChildJob, WFJobRecFilter recFilter, WFJobField sortBy, SortOrderEnum sortOrder,
			WFJobFieldFilter columnFilter, long startingPosition, long numRecordsToReturn, ref long totalNumOfRecords) => throw NS();
		public DataSet EnumerateJobsDS() => throw NS();
		public int CreateJob(WFNewJobData newjobdata, bool isCompositeJob) => throw NS();
		public int CreateJob(WFNewJobData newjobdata, bool isCompositeJob, int parentId) => throw NS();
		public int CreateJob(WFNewJobData newjobdata, bool isCompositeJob, int parentId, bool ignoreNonRendezvousingSubJobs) => throw NS();
		public int CreateCompositeJob(WFNewJobData parent, bool ignoreNonRendezvousingSubJobs, WFNewJobData[] children) => throw NS();
		public int CreateCompositeJob(WFNewJobData parent, WFNewJobData[] children) => throw NS();
		public long StoreFileGroupInfo(int jobId, WFFileInfo[] files, FileGroupType type) => throw NS();
		public int CopyJob(int copyFromId, string copyToJobName, JobScheduleInfo schedInfo, JobStatus initialStatus) => throw NS();
		public int GetNumJobs(ProcessType pType) => throw NS();
		public int GetNumJobs(JobStatus status) => throw NS();
		public int[] RestartDeviceJobs() => throw NS();
		public ResultStatus AbortJob(int jobId) => throw NS();
		public ResultStatus AbortJob(int jobId, ResultStatus status) => throw NS();
		public void SetMISSignalJob(MISSignalJobData mSignalJob) => throw NS();
		public MISSignalJobData GetMISSignalJob(int jobId) => throw NS();
		public MISSignalJobData[] EnumerateMISSignalJobs() => throw NS();
		public void DeleteMISSignalJob(int jobId) => throw NS();
	}

	/// <summary>
	/// One job: its properties read and write the kept record; a change sends JobUpdate.
	/// </summary>
	public class Job : Item<WFJobData>, IWFJob
	{
		public Job(Store store, int id) : base(store, id, (d, i) => d.Jobs[i].Data) { }

		private void Set(Action<WFJobData> change)
		{
			Set(WFEventType.JobUpdate, WFEventSubType.None, change);
		}

		public int id { get { return m_id; } }
		public string name { get { return D.name; } set { Set(d => d.name = value); } }
		public bool isParent { get { return D.isParent; } set { Set(d => d.isParent = value); } }
		public long parentJobId { get { return D.parentJobId; } set { Set(d => d.parentJobId = value); } }
		public long childJobSeq { get { return D.childJobSeq; } set { Set(d => d.childJobSeq = value); } }
		public bool hasRendezvoused { get { return D.hasRendezvoused; } set { Set(d => d.hasRendezvoused = value); } }
		public JobStatus compositeJobStatus { get { return D.compositeJobStatus; } set { Set(d => d.compositeJobStatus = value); } }
		public ProcessType compositeProcessType { get { return D.compositeProcessType; } set { Set(d => d.compositeProcessType = value); } }
		public JobStatus jobStatus { get { return D.jobStatus; } set { Set(d => d.jobStatus = value); } }
		public FrequencyType jobFrequency { get { return D.jobFrequency; } set { Set(d => d.jobFrequency = value); } }
		public DateTime nextRunTime { get { return D.nextRunTime; } set { Set(d => d.nextRunTime = value); } }
		public int workflowId { get { return D.workflowId; } set { Set(d => d.workflowId = value); } }
		public string workflowName { get { return D.workflowName; } set { Set(d => d.workflowName = value); } }
		public bool workflowDynamic { get { return D.workflowDynamic; } set { Set(d => d.workflowDynamic = value); } }
		public string agentId { get { return D.agentId; } set { Set(d => d.agentId = value); } }
		public ProcessType processType { get { return D.processType; } set { Set(d => d.processType = value); } }
		public ResultStatus previousStepStatus { get { return D.previousStepStatus; } set { Set(d => d.previousStepStatus = value); } }
		public int stepNumber { get { return D.stepNumber; } set { Set(d => d.stepNumber = value); } }
		public bool pendingPause { get { return D.pendingPause; } set { Set(d => d.pendingPause = value); } }
		public Uri[] inputWfFiles { get { return D.inputWfFiles; } set { Set(d => d.inputWfFiles = value); } }
		public Uri[] outputWfFiles { get { return D.outputWfFiles; } set { Set(d => d.outputWfFiles = value); } }
		public Uri xpif { get { return D.xpif; } set { Set(d => d.xpif = value); } }
		public WFFileInfo[] originalWfFiles { get { return D.originalWfFiles; } set { Set(d => d.originalWfFiles = value); } }
		public Uri originalJDFJobFile { get { return D.originalJDFJobFile; } set { Set(d => d.originalJDFJobFile = value); } }
		public string OJFInfo { get { return D.OJFInfo; } set { Set(d => d.OJFInfo = value); } }
		public Uri inputJDFJobFile { get { return D.inputJDFJobFile; } set { Set(d => d.inputJDFJobFile = value); } }
		public Uri outputJDFJobFile { get { return D.outputJDFJobFile; } set { Set(d => d.outputJDFJobFile = value); } }
		public string taskSettings { get { return D.taskSettings; } set { Set(d => d.taskSettings = value); } }
		public string customerStatus { get { return D.customerStatus; } set { Set(d => d.customerStatus = value); } }
		public string comment { get { return D.comment; } set { Set(d => d.comment = value); } }
		public string submissionDate { get { return D.submissionDate; } set { Set(d => d.submissionDate = value); } }
		public string completionDate { get { return D.completionDate; } set { Set(d => d.completionDate = value); } }
		public string submitter { get { return D.submitter; } set { Set(d => d.submitter = value); } }
		public Uri[] preflightLogFiles { get { return D.preflightLogFiles; } set { Set(d => d.preflightLogFiles = value); } }
		public string jdfJobFile { get { return D.jdfJobFile; } set { Set(d => d.jdfJobFile = value); } }
		public string jdfNodeId { get { return D.jdfNodeId; } set { Set(d => d.jdfNodeId = value); } }
		public string jdfCustomJobInfo { get { return D.jdfCustomJobInfo; } set { Set(d => d.jdfCustomJobInfo = value); } }
		public string userName { get { return D.userName; } set { Set(d => d.userName = value); } }
		public string password { get { return D.password; } set { Set(d => d.password = value); } }
		public DateTime printSubmissionTime { get { return D.printSubmissionTime; } set { Set(d => d.printSubmissionTime = value); } }
		public MISJobData misJob { get { return D.misJob; } set { Set(d => d.misJob = value); } }
		public DeviceJobData[] deviceJobs { get { return D.deviceJobs; } set { Set(d => d.deviceJobs = value); } }
		public int wsJobId { get { return D.wsJobId; } set { Set(d => d.wsJobId = value); } }
		public string clientId { get { return D.clientId; } set { Set(d => d.clientId = value); } }
		public string jobVersion { get { return D.jobVersion; } set { Set(d => d.jobVersion = value); } }

		public WFJobData GetProperties(bool includeTaskSetting) { return GetProperties(); }
		public WFJobData GetAllProperties() { return GetProperties(); }
		public WFJobData GetAllProperties(bool includeTaskSetting) { return GetProperties(); }

		public bool UpdateDeviceJob(DeviceJobData deviceJobData) { return UpdateDeviceJob(deviceJobData, false); }

		/// <summary>
		/// Replaces the device job of the same id (or adds it) and sends DeviceJobUpdate.
		/// </summary>
		public bool UpdateDeviceJob(DeviceJobData deviceJobData, bool bForceEvent)
		{
			Set(WFEventType.DeviceJobUpdate, WFEventSubType.None, delegate(WFJobData job)
			{
				List<DeviceJobData> list = new List<DeviceJobData>(job.deviceJobs ?? new DeviceJobData[0]);
				list.RemoveAll(dj => dj.id == deviceJobData.id);
				list.Add(deviceJobData);
				job.deviceJobs = list.ToArray();
			});
			return true;
		}

		public JobState GetCurrentJobState() => throw NS();
		public WFTaskData GetCurrentTask() => throw NS();
		public bool Lock() => throw NS();
		public bool Unlock() => throw NS();
		public bool IsLocked() => throw NS();
		public string GetTaskSettings(int stepNumber) => throw NS();
		public bool SetTaskSettings(int stepNumber, string taskSettings) => throw NS();
		public Uri[] GetTaskInputFiles(int stepNumber) => throw NS();
		public Uri[] GetTaskOutputFiles(int stepNumber) => throw NS();
		public WFFileInfo[] GetFileGroupInfo(int filegroupid) => throw NS();
		public WFFileInfo[] GetFileGroupInfoData(DataTable dt) => throw NS();
		public JobStatus AdvanceToNextTask(ResultStatus status) => throw NS();
		public JobStatus AdvanceToNextTask(ResultStatus status, bool force, string statusMsg) => throw NS();
		public JobStatus AdvanceToNextTask(ResultStatus status, bool force, string statusMsg, string branchName) => throw NS();
		public bool ResubmitJob(int stepNumber) => throw NS();
		public void ReleaseJob() => throw NS();
		public bool RescheduleJob(int jobId, JobScheduleInfo schedInfo) => throw NS();
		public JobLogData[] GetJobHistory() => throw NS();
		public void DeleteJobLog() => throw NS();
		public WFJobMainData[] GetMainTasks() => throw NS();
		public MISJobData GetMISJobProperties() => throw NS();
		public void SetMISJobProperties(MISJobData mjobData) => throw NS();
		public void SetMISJobRepeatStep(int repeatStep) => throw NS();
		public void SetMISJobRepeatTime(double repeatTime) => throw NS();
		public void SetMISURL(string url) => throw NS();
		public void SetInputWFFiles(Uri[] wfFiles) => throw NS();
		public void SetTaskSettings(JobStepInfo[] jobData) => throw NS();
		public void SetWorkflow(int wfId) => throw NS();
		public void EditJob(int wfId, Uri[] wfFiles, JobStepInfo[] jobData) => throw NS();
		public void SetOriginalInputFileInfo(WFFileInfo[] fileinfolist) => throw NS();
		public void SetJobStatus(JobStatus js) => throw NS();
		public void SetPreflightLogFiles(Uri[] preflightLogs) => throw NS();
		public void SetOutputWfFiles(Uri[] outputFiles) => throw NS();
		public void SetPrintSubmissionTime(DateTime submitTime) => throw NS();
		public void SetXpif(Uri xpif) => throw NS();
		public void SetInputJDFJobFile(Uri jdfInput) => throw NS();
		public void SetOutputJDFJobFile(Uri jdfOutput) => throw NS();
		public string GetAttributePool() => throw NS();
		public bool SetAttributePool(string attributePool) => throw NS();
		public int CreateDeviceJob(DeviceJobData deviceJob) => throw NS();
		public void ResetDeviceJobs(DeviceJobData[] djobData) => throw NS();
		public DeviceJobData[] GetDeviceJobs(int jobId) => throw NS();
		public int GetParent() => throw NS();
		public int GetChildSeq() => throw NS();
		public void GetParentAndChildSeq(out int parentJobId, out int childSeq) => throw NS();
		public void PublishCleanUpJobEvent(Uri[] tempFiles) => throw NS();
		public void PublishJobStatusUpdateEvent(WFJobData jobData) => throw NS();
		public void UpdateUserNamePassword(string name, string password) => throw NS();
		public bool SetjdfCustomJobInfo(string jdfCustomJobInfo) => throw NS();
	}
}
