/*
 * Defines the job store. Jobs are created singly, or as a composite parent with children. They are
 * fetched by numeric id or by MIS job id and namespace, listed with paging and filters, acquired
 * for processing, and paused, resumed, aborted, copied or deleted. Counts, history, file-group
 * records and MIS signal jobs are all keyed by the same job ids.
 */
using System.Data;

namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IJobCollection.
	/// </summary>
	public interface IJobCollection
	{
		IWFJob AcquireJob();
		/// <summary>
		/// This overload takes a ProcessType to say which kind of job to acquire.
		/// </summary>
		IWFJob AcquireJob(ProcessType pType);

		IWFJob GetIWFJob(int jobId);

		IWFCompositeJob GetIWFCompositeJob(int jobId);


		IWFJob GetJobBasic(int jobId, bool includeMISJobData);

		IWFJob GetJob(int jobId);

		IWFJob GetJob(int jobId, bool includeTaskSetting);

		IWFJob GetJob(string misJobId, string misNamespace);

		JobLogData[] GetJobHistory(int jobId);

		WFJobData GetJobProperties(int jobId, bool includeTaskSetting);

		IWFJob[] RestartJobs();

		IWFJob[] EnumerateJobs();
		/// <summary>
		/// Paged query: startingPosition and numRecordsToReturn pick a window, and
		/// totalNumOfRecords is passed by ref so a total count comes back with the page.
		/// </summary>
		IWFJob[] EnumerateJobs(bool includeChildJob,
			WFJobRecFilter	recFilter,	
			WFJobField		sortBy, SortOrderEnum	sortOrder,
			WFJobFieldFilter columnFilter,
			long startingPosition, long numRecordsToReturn,
			ref long totalNumOfRecords);

		/// <summary>
		/// Same paging with int counts, using a plain integer filter in place of the typed record
		/// and column filters.
		/// </summary>
		IWFJob[] EnumerateJobs(int filter, int startingPosition, int numRecordsToReturn, ref int totalNumOfRecords);
    
		System.Data.DataSet EnumerateJobsDS();
    
		/// <summary>
		/// The four flags choose which parts of each job to load: workflow id only, input files,
		/// output files or device jobs.
		/// </summary>
		IWFJob[] EnumerateJobs(
			int filer, 
			int startingPosition, int numRecordsToReturn, ref int totalNumOfRecords,
			bool getJobWFidOnly,
			bool getInputInfo,
			bool getOutputInfo,
			bool getDeviceJobInfo);

		int		CreateJob(WFNewJobData newjobdata);
		int		CreateJob(WFNewJobData newjobdata, bool isCompositeJob);

		int		CreateJob(WFNewJobData newjobdata, bool isCompositeJob, int parentId);

		int		CreateJob(WFNewJobData newjobdata, bool isCompositeJob, int parentId, bool ignoreNonRendezvousingSubJobs);

		/// <summary>
		/// Creates the parent and its children in one call, in place of separate CreateJob calls
		/// that pass isCompositeJob and parentId.
		/// </summary>
		int     CreateCompositeJob(WFNewJobData parent, 
			bool ignoreNonRendezvousingSubJobs, 
			WFNewJobData[] children);

		int     CreateCompositeJob(WFNewJobData parent, WFNewJobData[] children);

		/// <summary>
		/// Records a set of file entries for a job under one FileGroupType and returns a long.
		/// </summary>
		long	StoreFileGroupInfo(int jobId, WFFileInfo[] files, FileGroupType type);

		/// <summary>
		/// Copies an existing job under a new name with its own schedule and starting JobStatus.
		/// </summary>
		int		CopyJob(int copyFromId, string copyToJobName, 
						JobScheduleInfo schedInfo, JobStatus initialStatus);

		void	DeleteJob(int jobId);

		void	DeleteJobs(int[] jobIds);

		void	DeleteJobs(int [] jobIds, bool asynchronous);

		void	PauseJob(int jobId);

		void	ResumeJob(int jobId);

		void	ResumeJob(int jobId, ResultStatus status);

		void	ResumeJob(int jobId, ResultStatus status, string statusMsg);

		int		GetNumJobs();

		int		GetNumJobs(ProcessType pType);

		int		GetNumJobs(JobStatus status);

		int[] RestartDeviceJobs();

		/// <summary>
		/// The outcome comes back as a ResultStatus; the second overload also passes in a status.
		/// </summary>
		ResultStatus AbortJob(int jobId);

		ResultStatus AbortJob(int jobId, ResultStatus status);

		void SetMISSignalJob(MISSignalJobData mSignalJob);

		MISSignalJobData GetMISSignalJob(int jobId);

		MISSignalJobData[] EnumerateMISSignalJobs();

		void DeleteMISSignalJob(int jobId);
	}
}
