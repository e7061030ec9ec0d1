namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Enumeration of column names directly mapping to an attribute
	/// </summary>
	public enum Attributes
	{
		/// <summary>
		/// User assigned name of a job
		/// </summary>
		JobName,
		/// <summary>
		/// System assigned Job identifier
		/// </summary>
		JobId,
		/// <summary>
		/// JMF verb status reported back
		/// </summary> 
		JobStatus,
		/// <summary>
		/// Printing Status
		/// </summary>
		PrintStatus,
		/// <summary>
		/// User assigned name of a workflow
		/// </summary>
		WorkflowName,
		/// <summary>
		/// System assigned Workflow identifier
		/// </summary>
		WorkflowId,
		/// <summary>
		/// The date submitted.
		/// </summary>
		DateSubmitted,
		/// <summary>
		/// The date completed.
		/// </summary>
		DateCompleted,
		/// <summary>
		/// The time duration to complete the job.
		/// </summary>
		JobProcessingTime,
		/// <summary>
		/// name of the user who submit the job
		/// </summary>
		JobSubmitterName,
		/// <summary>
		/// number of impressions created
		/// </summary>
		TotalImpressions,
		/// <summary>
		/// The task that is currently being worked on by the system.
		/// </summary>
		CurrentTask,
		/// <summary>
		/// The status reported back after the task is completed
		/// </summary>
		ResultStatusMessage,
		/// <summary>
		/// The number of times file as been submitted.
		/// </summary>
		Submissions,
		/// <summary>
		/// The task that has been completed.
		/// </summary>
		TaskName,
		/// <summary>
		/// The task start time.
		/// </summary>
		TaskStartTime,
		/// <summary>
		/// The task stop time.
		/// </summary>
		TaskStopTime,
		/// <summary>
		/// The time duration to complete the task.
		/// </summary>
		TaskProcessingTime,
		/// <summary>
		/// Whether the task completed
		/// </summary>
		TaskStatus,
		/// <summary>
		/// The images/sheets generated for the task.
		/// </summary>
		ImpressionsPerTask,
		/// <summary>
		/// The status of the workflow
		/// </summary>
		WorkflowStatus,
		/// <summary>
		/// Free Form How many jobs have completed for this workflow
		/// </summary>
		CompletedJobs,
		/// <summary>
		/// workflow description
		/// </summary>
		WorkflowDescription,
		/// <summary>
		/// Free Form Processing time of workflow
		/// </summary>
		WorkflowProcessingTime,
		/// <summary>
		/// Free Form How many jobs have failed for this workflow
		/// </summary>
		TotalJobFailures,
		/// <summary>
		/// Free Form How many processes have failed for this workflow
		/// </summary>
		TotalProcessFailures,

		/// <summary>
		/// Name of the task as it is known by the printer
		/// </summary>
		PrintTaskName,
		/// <summary>
		/// Name of the printer that printed the task
		/// </summary>
		PrinterName,
		/// <summary>
		/// Name of the queue that task is being printed from
		/// </summary>
		QueueName,
		/// <summary>
		/// Name of the job as it is known by the printer
		/// </summary>
		PrintJobName,
		/// <summary>
		/// Id of the job as the id is known to the printer
		/// </summary>
		PrintJobId,
		/// <summary>
		/// The date that the task completed
		/// </summary>
		TimePrinted,
		/// <summary>
		/// The amount of copies of the job that printed
		/// </summary>
		PrintQuantity,
		/// <summary>
		/// The type of finishing that was done to the job
		/// </summary>
		FinishingType,
		/// <summary>
		/// If the job was done collated or uncollated
		/// </summary>
		Collation,
		/// <summary>
		/// If the job printed on one, two or on a tumble mode 
		/// </summary>
		SidesImaged,

		/// <summary>
		/// For internal use only, full job report searches by day
		/// </summary>
		Day,
		/// <summary>
		/// For internal use only, full job report searches by month
		/// </summary>
		Month,
		/// <summary>
		/// For internal use only, full job report searches by year
		/// </summary>
		Year,
	};
}
