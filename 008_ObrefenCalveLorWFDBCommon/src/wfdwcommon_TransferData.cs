using System;

namespace Obrefen.CalveLor.WFDBCommon
	{
	/**
	 * Data Models that travel by value between the Workflow Database server and its clients.
	 * Each holds one public field per property of the interface it copies.
	 */
	[Serializable()]
	public class WFJobData
		{
		public int id;
		public string name;
		public bool isParent;
		public long parentJobId;
		public long childJobSeq;
		public bool hasRendezvoused;
		public JobStatus compositeJobStatus;
		public ProcessType compositeProcessType;
		public JobStatus jobStatus;
		public FrequencyType jobFrequency;
		public DateTime nextRunTime;
		public int workflowId;
		public string workflowName;
		public bool workflowDynamic;
		public string agentId;
		public ProcessType processType;
		public ResultStatus previousStepStatus;
		public int stepNumber;
		public bool pendingPause;
		public Uri[] inputWfFiles;
		public Uri[] outputWfFiles;
		public Uri xpif;
		public WFFileInfo[] originalWfFiles;
		public Uri originalJDFJobFile;
		public string OJFInfo;
		public Uri inputJDFJobFile;
		public Uri outputJDFJobFile;
		public string taskSettings;
		public string customerStatus;
		public string comment;
		public string submissionDate;
		public string completionDate;
		public string submitter;
		public Uri[] preflightLogFiles;
		public string jdfJobFile;
		public string jdfNodeId;
		public string jdfCustomJobInfo;
		public string userName;
		public string password;
		public DateTime printSubmissionTime;
		public MISJobData misJob;
		public DeviceJobData[] deviceJobs;
		public int wsJobId;
		public string clientId;
		public string jobVersion;

		public WFJobData()
			{
			id = -1;
			}
		}

	/// <summary>
	/// What a client hands to IJobCollection.CreateJob; the server assigns the id.
	/// </summary>
	[Serializable()]
	public class WFNewJobData
		{
		public string name;
		public int workflowId;
		public Uri[] inputWfFiles;
		public JobStepInfo[] jobSteps;
		public JobScheduleInfo scheduleInfo;
		public JobStatus jobStatus;
		public string submitter;
		public string userName;
		public string password;
		public string comment;
		public MISJobData misJob;
		}

	[Serializable()]
	public class WFHotFolderData
		{
		public int id;
		public string fullPath;
		public int workflowId;
		public string workflowName;
		public int minFileCount;
		public string userName;
		public bool useMinFileCount;
		public ExecutionMode executionMode;
		public bool paused;
		public DateTime[] schedules;
		public HotFolderSubmissionRule submitSingleJob;

		public WFHotFolderData()
			{
			id = -1;
			}
		}

	[Serializable()]
	public class PrinterData
		{
		public int id;
		public string name;
		public int type;
		public int protocol;
		public int printManager;
		public string printServerName;
		public string printQueueName;
		public int serverType;
		public int serverVersion;
		public bool securityFlag;
		public bool docuspLegacy;
		public int modelTableId;
		public int accepting;
		public int releasing;
		public DeviceStatus status;
		public string detailedPrinterStatus;
		public string detailedPrinterModel;
		public string detailedServerType;
		public string detailedServerVersion;
		public string detailedPrintManager;
		public int activeJobs;
		public string errorMessage;
		public string userName;
		public string password;
		public string totalImpressions;
		public string powerOnImpressions;
		public string pagesPerMinute;
		public string pagesPerMinuteColor;
		public bool PDFToPS;

		public PrinterData()
			{
			id = -1;
			}
		}

	[Serializable()]
	public class MediaData
		{
		public int printerId;
		public string name;
		public string description;
		}

	/// <summary>
	/// One print submission of a job; a deviceJobId of "-1" means the printer status cannot be
	/// read (see CommonStrings.GetJobPrintStatusText).
	/// </summary>
	[Serializable()]
	public class DeviceJobData
		{
		public int id;
		public int jobId;
		public int printerId;
		public string serverName;
		public string deviceJobId;
		public DeviceJobStatus status;

		public DeviceJobData()
			{
			id = -1;
			}
		}

	[Serializable()]
	public class WFServerData
		{
		public int id;
		public string name;
		public string host;
		public ProcessType processType;
		public ServerStatus status;
		public int jobId;
		public string executable;
		public string spoolDirectory;

		public WFServerData()
			{
			id = -1;
			}
		}

	/// <summary>
	/// Payload of WFEventType.ProcessTypeStatusUpdate.
	/// </summary>
	[Serializable()]
	public class ProcessTypeState
		{
		public ProcessType processType;
		public ProcessTypeStatus status;
		}

	/// <summary>
	/// A job's MIS link (IMISJob) with the namespace its id is unique in and its repeat settings.
	/// </summary>
	[Serializable()]
	public class MISJobData
		{
		public string id;
		public string URL;
		public string ExtendedProperties;
		public string misNamespace;
		public int repeatStep;
		public double repeatTime;
		}

	[Serializable()]
	public class MISSignalJobData
		{
		public int jobId;
		public DateTime nextRunTime;
		public double repeatTime;
		}

	/// <summary>
	/// One history entry of a job: a step it ran and how that step ended.
	/// </summary>
	[Serializable()]
	public class JobLogData
		{
		public int jobId;
		public int stepNumber;
		public string taskName;
		public ProcessType processType;
		public ResultStatus taskStatus;
		public DateTime taskStartTime;
		public DateTime taskStopTime;
		public string resultStatusMessage;
		}

	/// <summary>
	/// One step of a job as kept in the jobMain table, with its input and output file groups.
	/// </summary>
	[Serializable()]
	public class WFJobMainData
		{
		public int jobId;
		public int stepNumber;
		public ProcessType processType;
		public JobTaskStatus taskStatus;
		public ResultStatus resultStatus;
		public long inputFileGroupId;
		public long outputFileGroupId;
		}

	[Serializable()]
	public class WFTaskData
		{
		public int id;
		public string name;
		public ProcessType processType;
		public int stepNumber;
		public int nextStepPass;
		public int nextStepFail;
		public int nextStepWarn;
		public CondBranch[] nextStepBranch;
		public int workflowId;
		public int xPosition;
		public int yPosition;
		public string taskSettings;
		public string displaySettings;

		public WFTaskData()
			{
			id = -1;
			}
		}

	/// <summary>
	/// A named branch of a conditional task and the step it leads to.
	/// </summary>
	[Serializable()]
	public class CondBranch
		{
		public string branchName;
		public string condition;
		public int nextStep;
		}

	[Serializable()]
	public class WFDefTaskData
		{
		public int id;
		public string name;
		public ProcessType processType;
		public string settings;
		public string directory;
		public int hostId;

		public WFDefTaskData()
			{
			id = -1;
			}
		}

	[Serializable()]
	public class WFFileInfo
		{
		public Uri fileUri;
		public string displayName;
		public WFFileSettings settings;
		}

	/// <summary>
	/// Narrows a job listing; a null array lets every value through.
	/// </summary>
	[Serializable()]
	public class WFJobRecFilter
		{
		public JobStatus[] jobStatus;
		public ProcessType[] processType;
		}

	/// <summary>
	/// Compares one job column with a value, e.g. WorkflowId EqualTo "3".
	/// </summary>
	[Serializable()]
	public class WFJobFieldFilter
		{
		public WFJobField field;
		public ComparisonOperator comparison;
		public string value;
		}
	}
