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

		public void SetDebug(bool flag) => throw NS();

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
				WorkflowData wf;
				JobRecord r = new JobRecord();
				r.Steps = newjobdata.jobSteps ?? new JobStepInfo[0];
				r.Data = new WFJobData();
				r.Data.id = id = NextId(store.Data);
				r.Data.name = newjobdata.name;
				r.Data.workflowId = newjobdata.workflowId;
				r.Data.workflowName = store.Data.Workflows.TryGetValue(newjobdata.workflowId, out wf) ? wf.name : null;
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

		public IWFJob[] EnumerateJobs() => throw NS();
		public void DeleteJob(int jobId) => throw NS();
		public void DeleteJobs(int[] jobIds) => throw NS();
		public void ResumeJob(int jobId, ResultStatus status) => throw NS();
		public WFJobData GetJobProperties(int jobId, bool includeTaskSetting) => throw NS();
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
	/// One job: its name and status are read from the kept record.
	/// </summary>
	public class Job : Item<WFJobData>, IWFJob
	{
		public Job(Store store, int id) : base(store, id, (d, i) => d.Jobs[i].Data) { }

		public int id { get { return m_id; } }
		public string name { get { return D.name; } set { throw NS(); } }
		public JobStatus jobStatus { get { return D.jobStatus; } set { throw NS(); } }
		public bool isParent { get => throw NS(); set => throw NS(); }
		public long parentJobId { get => throw NS(); set => throw NS(); }
		public long childJobSeq { get => throw NS(); set => throw NS(); }
		public bool hasRendezvoused { get => throw NS(); set => throw NS(); }
		public JobStatus compositeJobStatus { get => throw NS(); set => throw NS(); }
		public ProcessType compositeProcessType { get => throw NS(); set => throw NS(); }
		public FrequencyType jobFrequency { get => throw NS(); set => throw NS(); }
		public DateTime nextRunTime { get => throw NS(); set => throw NS(); }
		public int workflowId { get => throw NS(); set => throw NS(); }
		public string workflowName { get => throw NS(); set => throw NS(); }
		public bool workflowDynamic { get => throw NS(); set => throw NS(); }
		public string agentId { get => throw NS(); set => throw NS(); }
		public ProcessType processType { get => throw NS(); set => throw NS(); }
		public ResultStatus previousStepStatus { get => throw NS(); set => throw NS(); }
		public int stepNumber { get => throw NS(); set => throw NS(); }
		public bool pendingPause { get => throw NS(); set => throw NS(); }
		public Uri[] inputWfFiles { get => throw NS(); set => throw NS(); }
		public Uri[] outputWfFiles { get => throw NS(); set => throw NS(); }
		public Uri xpif { get => throw NS(); set => throw NS(); }
		public WFFileInfo[] originalWfFiles { get => throw NS(); set => throw NS(); }
		public Uri originalJDFJobFile { get => throw NS(); set => throw NS(); }
		public string OJFInfo { get => throw NS(); set => throw NS(); }
		public Uri inputJDFJobFile { get => throw NS(); set => throw NS(); }
		public Uri outputJDFJobFile { get => throw NS(); set => throw NS(); }
		public string taskSettings { get => throw NS(); set => throw NS(); }
		public string customerStatus { get => throw NS(); set => throw NS(); }
		public string comment { get => throw NS(); set => throw NS(); }
		public string submissionDate { get => throw NS(); set => throw NS(); }
		public string completionDate { get => throw NS(); set => throw NS(); }
		public string submitter { get => throw NS(); set => throw NS(); }
		public Uri[] preflightLogFiles { get => throw NS(); set => throw NS(); }
		public string jdfJobFile { get => throw NS(); set => throw NS(); }
		public string jdfNodeId { get => throw NS(); set => throw NS(); }
		public string jdfCustomJobInfo { get => throw NS(); set => throw NS(); }
		public string userName { get => throw NS(); set => throw NS(); }
		public string password { get => throw NS(); set => throw NS(); }
		public DateTime printSubmissionTime { get => throw NS(); set => throw NS(); }
		public MISJobData misJob { get => throw NS(); set => throw NS(); }
		public DeviceJobData[] deviceJobs { get => throw NS(); set => throw NS(); }
		public int wsJobId { get => throw NS(); set => throw NS(); }
		public string clientId { get => throw NS(); set => throw NS(); }
		public string jobVersion { get => throw NS(); set => throw NS(); }

		public WFJobData GetProperties(bool includeTaskSetting) => throw NS();
		public WFJobData GetAllProperties() => throw NS();
		public WFJobData GetAllProperties(bool includeTaskSetting) => throw NS();
		public bool UpdateDeviceJob(DeviceJobData deviceJobData) => throw NS();
		public bool UpdateDeviceJob(DeviceJobData deviceJobData, bool bForceEvent) => throw NS();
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
