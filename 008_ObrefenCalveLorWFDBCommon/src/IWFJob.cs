/*
 * Represents one job moving through its workflow's steps. Properties hold identity, status,
 * schedule, composite links, current step and process type, file URIs, JDF data, task settings,
 * and MIS and device-job data. Methods return WFJobData snapshots and lock or unlock the job. They
 * also advance the job with a ResultStatus, resubmit or reschedule it, and record file groups,
 * device jobs and events.
 */
using System;
using System.Data;


namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Workflow Job.
	/// </summary>
	public interface IWFJob
	{
		int id  {get;}
		
		string name {get;set;}
		
		/// <summary>
		/// isParent, parentJobId, childJobSeq and hasRendezvoused link a child to its composite
		/// parent. compositeJobStatus and compositeProcessType are kept apart from the job's own
		/// jobStatus and processType.
		/// </summary>
		bool isParent {get; set;}

		long parentJobId {get; set;}

		long childJobSeq {get; set; }

		bool hasRendezvoused {get; set; }

		JobStatus compositeJobStatus {get; set;}

		ProcessType compositeProcessType {get; set;}

		JobStatus jobStatus		{get; set;}

		FrequencyType jobFrequency {get; set;}

		DateTime nextRunTime {get; set;}

		int workflowId  {get; set;}

		string workflowName  {get; set;}

		bool workflowDynamic {get; set;}

		string agentId  {get; set;}

		ProcessType processType  {get; set;}		

		ResultStatus previousStepStatus {get; set;}

		/// <summary>
		/// The current step. GetTaskSettings, SetTaskSettings, GetTaskInputFiles,
		/// GetTaskOutputFiles and ResubmitJob each take a step number as well.
		/// </summary>
		int stepNumber {get; set;}

		bool pendingPause {get; set;}

		Uri [] inputWfFiles {get; set;}

		Uri [] outputWfFiles	{get; set;}

		Uri xpif{get; set;}

		WFFileInfo [] originalWfFiles {get; set;}

		Uri originalJDFJobFile {get; set;}
	
		string OJFInfo {get; set;}

		Uri inputJDFJobFile {get; set;}

		Uri outputJDFJobFile {get; set;}

		string taskSettings {get; set;}	

		string customerStatus {get; set;}

		string comment {get; set;}

		/// <summary>
		/// Submission and completion dates are held as strings, while printSubmissionTime is a
		/// DateTime.
		/// </summary>
		string submissionDate {get; set;}

		string completionDate {get; set;}

		string submitter {get; set;}

		Uri [] preflightLogFiles {get; set;}

		string jdfJobFile {get; set;}

		string jdfNodeId {get; set;}

		string jdfCustomJobInfo {get; set;}

		string userName {get; set;}

		string password {get; set;}

		System.DateTime printSubmissionTime {get; set;}

		MISJobData misJob {get; set;}

		DeviceJobData [] deviceJobs {get; set;}

		int wsJobId {get; set;}

		string clientId {get; set;}

		string jobVersion {get; set;}

		JobState GetCurrentJobState();

		WFTaskData GetCurrentTask();

		/// <summary>
		/// GetProperties and GetAllProperties both return WFJobData; their bool overloads choose
		/// whether task settings are included.
		/// </summary>
		WFJobData GetProperties();
		
		WFJobData GetProperties(bool includeTaskSetting);
		
		WFJobData GetAllProperties();
		
		WFJobData GetAllProperties(bool includeTaskSetting);
		
		bool Lock();
		
		bool Unlock();
		
		bool IsLocked();

		string GetTaskSettings(int stepNumber);

		bool SetTaskSettings(int stepNumber, string taskSettings);

		Uri [] GetTaskInputFiles(int stepNumber);

		Uri [] GetTaskOutputFiles(int stepNumber);

		// get fileGroupId from tables: jobTask and jobMain.
		WFFileInfo[] GetFileGroupInfo(int filegroupid);

        /// <summary>
        /// Builds file entries from a DataTable the caller already holds, in place of a file group
        /// id.
        /// </summary>
        WFFileInfo[] GetFileGroupInfoData(DataTable dt);

		// status should be one of: PASS, FAIL, WARN; if no recognized status is passed in
		// the function set the status to FAIL.
		JobStatus AdvanceToNextTask(ResultStatus status);

		/// <summary>
		/// Later overloads add a force flag, a status message and then a branch name; ResultStatus
		/// has a Branch member for conditional steps.
		/// </summary>
		JobStatus AdvanceToNextTask(ResultStatus status, bool force, string statusMsg);

		JobStatus AdvanceToNextTask(ResultStatus status, bool force, string statusMsg, string branchName);	

		bool ResubmitJob(int stepNumber);

		void ReleaseJob();	
		
		bool RescheduleJob(int jobId, JobScheduleInfo schedInfo);

		JobLogData [] GetJobHistory();

		void DeleteJobLog();

		WFJobMainData[] GetMainTasks();

		MISJobData GetMISJobProperties(); 

		void SetMISJobProperties(MISJobData mjobData);

		void SetMISJobRepeatStep(int repeatStep);

		void SetMISJobRepeatTime(double repeatTime);

		void SetMISURL(string url);

		void SetInputWFFiles(Uri [] wfFiles);
		
		/// <summary>
		/// Step settings come as an array of JobStepInfo; EditJob sets workflow, input files and
		/// step settings in one call.
		/// </summary>
		void SetTaskSettings(JobStepInfo [] jobData);
		
		void SetWorkflow(int wfId);
		
		void EditJob(int wfId, Uri [] wfFiles, JobStepInfo [] jobData);
		
		void SetOriginalInputFileInfo(WFFileInfo[] fileinfolist);

		void SetJobStatus(JobStatus js);
		
		void SetPreflightLogFiles(Uri [] preflightLogs);

		void SetOutputWfFiles(Uri [] outputFiles);

		void SetPrintSubmissionTime(DateTime submitTime);

		void SetXpif(Uri xpif);

		void SetInputJDFJobFile(Uri jdfInput);

		void SetOutputJDFJobFile(Uri jdfOutput);

		string GetAttributePool(); // get the contents about attribute pool.

		bool SetAttributePool(string attributePool); // save the new value about attribute pool.

		int CreateDeviceJob(DeviceJobData deviceJob);

		bool UpdateDeviceJob(DeviceJobData deviceJobData);

		/// <summary>
		/// The second overload adds a flag to force an update event.
		/// </summary>
		bool UpdateDeviceJob(DeviceJobData deviceJobData, bool bForceEvent); // DARRT Id 487866 // DARRT Id 515319

		void ResetDeviceJobs(DeviceJobData [] djobData);

		DeviceJobData [] GetDeviceJobs(int jobId);

		int GetParent();

		int GetChildSeq();

		/// <summary>
		/// Returns parent id and child sequence together through out parameters as int, whereas
		/// parentJobId and childJobSeq are long.
		/// </summary>
		void GetParentAndChildSeq(out int parentJobId, out int childSeq);

		/// <summary>
		/// These two methods raise events for the job: one for temporary files to clean up, one for
		/// a status update carrying WFJobData.
		/// </summary>
		void PublishCleanUpJobEvent(Uri [] tempFiles);

		void PublishJobStatusUpdateEvent(WFJobData jobData);

		void UpdateUserNamePassword(string name, string password);

		bool SetjdfCustomJobInfo(string jdfCustomJobInfo);
   }
}
