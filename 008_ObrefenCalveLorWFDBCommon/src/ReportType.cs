namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Values are implicit and set by position; add new reports at the end only.
	/// </summary>
	public enum ReportType 
	{ 
		///<summary>
		/// All data on a single Job is included in this report
		///</summary>
		FullJob, 
		///<summary>
		/// A daily summary report of the number of submitted and completed Jobs
		///</summary>
		JobTotalsDaily, 
		///<summary>
		/// A monthly summary report of the number of submitted and completed Jobs
		///</summary>
		JobTotalsMonthly, 
		///<summary>
		/// A yearly summary report of the number of submitted and completed Jobs
		///</summary>
		JobTotalsYearly, 
		///<summary>
		/// Data on a single Job
		///</summary>
		SingleJob, 
		///<summary>
		/// All the Job data including the performance data and include all aspects and attributes for each job on the system
		///</summary>
		AllJobs, 
		///<summary>
		/// All data on Workflows 
		///</summary>
		FullWorkflow, 
		///<summary>
		/// A daily summary report of the number of submitted and completed Jobs for the specified Workflow
		///</summary>
		SingleWorkflowDaily, 
		///<summary>
		/// A monthly summary report of the number of submitted and completed Jobs for the specified Workflow
		///</summary>
		SingleWorkflowMonthly, 
		///<summary>
		/// A yearly summary report of the number of submitted and completed Jobs for the specified Workflow
		///</summary>
		SingleWorkflowYearly, 
		///<summary>
		/// A daily summary report of the number of submitted and completed Jobs for the all Workflows that have been submitted to the system within a specified time period
		///</summary>
		AllWorkflowDaily, 
		///<summary>
		/// A monthly summary report of the number of submitted and completed Jobs for the all Workflows that have been submitted to the system within a specified time period
		///</summary>
		AllWorkflowMonthly, 
		///<summary>
		/// A yearly summary report of the number of submitted and completed Jobs for the all Workflows that have been submitted to the system within a specified time period
		///</summary>
		AllWorkflowYearly, 
					
		/// <summary>
		/// A daily summary report of the results of each process that was run
		/// </summary>
		ProcessResultsDaily,
		/// <summary>
		/// A monthly summary report of the results of each process that was run
		/// </summary>
		ProcessResultsMonthly,
		/// <summary>
		/// A yearly summary report of the results of each process that was run
		/// </summary>
		ProcessResultsYearly,
		
		/// <summary>
		/// Results of print jobs.
		/// </summary>
		PrintResults,

		///<summary>
		/// A daily summary of Job, Page, and Sheet volume through the server
		///</summary>
		CountersDaily, 
		///<summary>
		/// A monthly summary of Job, Page, and Sheet volume through the server
		///</summary>
		CountersMonthly, 
		///<summary>
		/// A yearly summary of Job, Page, and Sheet volume through the server
		///</summary>
		CountersYearly
	}
}
