/*
 * Loads localized display text from the assembly's embedded resources into public lists and
 * strings, then turns job, task, device and print-setting values into readable status text. The
 * constructor calls LoadStrings, which fills every field the helper methods read. A shared
 * instance is built in ms_commonStrings when the type is first initialized. Several helpers index
 * the lists by an enum's integer value or by fixed positions, so the order of the Add calls in
 * LoadStrings is a contract with those helpers and with any caller that reads the lists directly.
 */
using System.Collections;
using System.Reflection;
using System.Resources;

using obrefen.dgpcmncs.core.tools;

namespace Obrefen.CalveLor.WFDBCommon
{
	public class CommonStrings
	{
		//////////////////////
		// resources
		//////////////////////
        
		public System.Collections.ArrayList					m_ReportStrings;
		/// <summary>
		/// Column display labels, 39 entries. Entry i names the same column as entry i of
		/// m_TableStrings, so the two lists must be edited together.
		/// </summary>
		public System.Collections.ArrayList					m_AttributeStrings;
		/// <summary>
		/// Column keys such as job_name, added as literals rather than read from resources, so they
		/// are the same in every language.
		/// </summary>
		public System.Collections.ArrayList					m_TableStrings;

		/// <summary>
		/// Indexed by (int)ProcessType in GetTaskStatusText and GetJobStatusText, so position i
		/// must hold the label for the enum member whose value is i. There are 39 entries; an index
		/// past the end makes the ArrayList indexer throw ArgumentOutOfRangeException.
		/// </summary>
		public System.Collections.ArrayList					m_ProcessTypeStrings;
		/// <summary>
		/// Indexed by (int)JobStatus in GetJobStatusText, so it follows the same position rule as
		/// the process type list; 13 entries.
		/// </summary>
		public System.Collections.ArrayList					m_JobStatusStrings;
		/// <summary>
		/// Five workflow status labels, loaded but not read by any method in this class.
		/// </summary>
		public System.Collections.ArrayList					m_WorkflowStatusStrings;
		/// <summary>
		/// Read by GetJobDeviceStatusText through hard-coded positions 0 to 27 that follow the
		/// order of this list, not the order of the enum's cases.
		/// </summary>
		public System.Collections.ArrayList					m_DeviceJobStatusStrings;
		/// <summary>
		/// Seven labels read by GetDeviceStatusText at positions 0 to 6.
		/// </summary>
		public System.Collections.ArrayList					m_DeviceStatusStrings;
		
		/// <summary>
		/// Each single string is read from a resource key of nearly the same name. The names ending
		/// in FormatString are later passed to string.Format.
		/// </summary>
		public string										m_JobCompletedString;
		public string										m_JobScheduledString;
		public string										m_WaitingForWorkflowString;
		public string										m_IncompleteSettingsString;
		public string										m_JobPausedString;
		public string										m_ReviewString;
		public string										m_JobFailedString;
		/// <summary>
		/// Takes two arguments in GetJobStatusText: the submitting-to phrase first, then the
		/// process type label.
		/// </summary>
		public string										m_SubmittingFormatString;
		public string										m_SubmittingToString;
		public string										m_SendingEmailNotificationString;
		/// <summary>
		/// Takes three arguments: a job status label, the for or in phrase, then a process type
		/// label.
		/// </summary>
		public string										m_JobStatusFormatString;
		public string										m_FailedInString;
		public string										m_PassedInString;
		public string										m_PausedInString;
		public string										m_PendingInString;
		public string										m_OfflineStatusForString;
		public string										m_AttentionRequiredForString;
		public string										m_AwaitingStatusForString;
		public string										m_ProcessingInString;
		public string										m_WarningInString;
		/// <summary>
		/// Takes two arguments in GetTaskStatusText: the status phrase, then the process type
		/// label.
		/// </summary>
		public string										m_TaskStatusFormatString;
		public string										m_ForString;
		public string										m_InString;
		public string										m_YesString;
		public string										m_NoString;
		public string										m_IfJoinedString;
		public string										m_CollatedString;
		public string										m_UncollatedString;
		public string										m_OutputOneSidedString;
		public string										m_OutputTwoSidedString;
		public string										m_OutputTumbleString;
		public string										m_DynamicWorkflowString;
		public string										m_PrintStatusUnavailableString;
		public string										m_AttentionRequiredString;
		public string										m_WaitingForJobTicketsString;
		public string										m_UnsupportedFileString;
		public string										m_ManifestStatusString;
		/// <summary>
		/// Built in LoadStrings from the installation directory plus a folder name, not read whole
		/// from resources.
		/// </summary>
		public string										m_MOESDefaultHotfolderPathString;
		public string										m_MOESDefaultBOMWorkflowName;
		
        /// <summary>
        /// Each construction reads the resources again and builds new lists.
        /// </summary>
        public CommonStrings()
		{
			LoadStrings();
		}

		/// <summary>
		/// Fresh lists are assigned on every call instead of clearing the old ones, so a list
		/// reference taken before a reload keeps its old contents. ResourceManager.GetString
		/// returns null for a key missing from a resource set it finds, and that null is stored in
		/// the list or field unchanged.
		/// </summary>
		public void LoadStrings()
		{
			ResourceManager								rm;
			
			// The base name is resolved against the assembly holding this class. If no matching
			// resources are found, the first GetString throws MissingManifestResourceException;
			// reached through the static field, that surfaces as a TypeInitializationException.
			rm = new ResourceManager("WFDBCommon.WFDBCommon", Assembly.GetExecutingAssembly());
			
			//In the resource file- report_ and _report
			m_ReportStrings = new ArrayList();
			// List order fixes each report's index: 20 entries, from FullJobReport at 0 to
			// CountersYearlyReport at 19.
			m_ReportStrings.Add(rm.GetString("FullJobReport"));//deviceGroup
			m_ReportStrings.Add(rm.GetString("JobTotalsDailyReport"));
			m_ReportStrings.Add(rm.GetString("JobTotalsMonthlyReport"));
			m_ReportStrings.Add(rm.GetString("JobTotalsYearlyReport"));
			m_ReportStrings.Add(rm.GetString("SingleJobReport"));//deviceGroup
			m_ReportStrings.Add(rm.GetString("AllJobsReport"));
			m_ReportStrings.Add(rm.GetString("FullWorkflowReport"));
			m_ReportStrings.Add(rm.GetString("SingleWorkflowDailyReport"));
			m_ReportStrings.Add(rm.GetString("SingleWorkflowMonthlyReport"));
			m_ReportStrings.Add(rm.GetString("SingleWorkflowYearlyReport"));
			m_ReportStrings.Add(rm.GetString("AllWorkflowDailyReport"));
			m_ReportStrings.Add(rm.GetString("AllWorkflowMonthlyReport"));
			m_ReportStrings.Add(rm.GetString("AllWorkflowYearlyReport"));
			m_ReportStrings.Add(rm.GetString("ProcessResultsDailyReport"));
			m_ReportStrings.Add(rm.GetString("ProcessResultsMonthlyReport"));
			m_ReportStrings.Add(rm.GetString("ProcessResultsYearlyReport"));
			m_ReportStrings.Add(rm.GetString("PrintResultsReport"));//deviceGroup
			m_ReportStrings.Add(rm.GetString("CountersDailyReport"));//deviceGroup
			m_ReportStrings.Add(rm.GetString("CountersMonthlyReport"));//deviceGroup
			m_ReportStrings.Add(rm.GetString("CountersYearlyReport"));//deviceGroup
			
			//In the resource file- attribute_ and _attribute
			m_AttributeStrings = new ArrayList();
			// Same order as the literals in m_TableStrings. For example, index 0 JobName pairs
			// with job_name and index 38 Year pairs with year.
			m_AttributeStrings.Add(rm.GetString("JobName"));
			m_AttributeStrings.Add(rm.GetString("JobId"));
			m_AttributeStrings.Add(rm.GetString("JobStatus"));
			m_AttributeStrings.Add(rm.GetString("PrintStatus"));				
			m_AttributeStrings.Add(rm.GetString("WorkflowName"));
			m_AttributeStrings.Add(rm.GetString("WorkflowId"));
			m_AttributeStrings.Add(rm.GetString("DateSubmitted"));
			m_AttributeStrings.Add(rm.GetString("DateCompleted"));
			m_AttributeStrings.Add(rm.GetString("JobProcessingTime"));
			m_AttributeStrings.Add(rm.GetString("JobSubmitterName"));
			m_AttributeStrings.Add(rm.GetString("TotalImpressions"));
			m_AttributeStrings.Add(rm.GetString("CurrentTask"));
			m_AttributeStrings.Add(rm.GetString("ResultStatusMessage"));
			m_AttributeStrings.Add(rm.GetString("Submissions"));
			m_AttributeStrings.Add(rm.GetString("TaskName"));
			m_AttributeStrings.Add(rm.GetString("TaskStartTime"));
			m_AttributeStrings.Add(rm.GetString("TaskStopTime"));
			m_AttributeStrings.Add(rm.GetString("TaskProcessingTime"));
			m_AttributeStrings.Add(rm.GetString("TaskStatus"));
			m_AttributeStrings.Add(rm.GetString("ImpressionsPerTask"));
			m_AttributeStrings.Add(rm.GetString("WorkflowStatus"));
			m_AttributeStrings.Add(rm.GetString("CompletedJobs"));
			m_AttributeStrings.Add(rm.GetString("WorkflowDescription"));
			m_AttributeStrings.Add(rm.GetString("WorkflowProcessingTime"));
			m_AttributeStrings.Add(rm.GetString("TotalJobFailures"));
			m_AttributeStrings.Add(rm.GetString("TotalProcessFailures"));
            //Print Results
			m_AttributeStrings.Add(rm.GetString("PrintTaskName"));
			m_AttributeStrings.Add(rm.GetString("PrinterName"));
			m_AttributeStrings.Add(rm.GetString("QueueName"));
			m_AttributeStrings.Add(rm.GetString("PrintJobName"));
			m_AttributeStrings.Add(rm.GetString("PrintJobId"));
			m_AttributeStrings.Add(rm.GetString("TimePrinted"));
			m_AttributeStrings.Add(rm.GetString("PrintQuantity"));
			m_AttributeStrings.Add(rm.GetString("FinishingType"));
			m_AttributeStrings.Add(rm.GetString("Collation"));
			m_AttributeStrings.Add(rm.GetString("SidesImaged"));
			m_AttributeStrings.Add(rm.GetString("Day"));
			m_AttributeStrings.Add(rm.GetString("Month"));
			m_AttributeStrings.Add(rm.GetString("Year"));

			//In the resource file- ProcessTypeStrings
			m_ProcessTypeStrings = new ArrayList();
			// ProcessTypeUnknown sits at 0 and ProcessTypePrint at 9, so ProcessType.Print must
			// have the integer value 9 for the helpers to show the print label.
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeUnknown"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeConversion"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeJoin"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypePreflight"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeColorManage"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeImposition"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeAutomatedEdit"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeReview"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeNotification"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypePrint"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeSave"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeExportJdfJob"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeImpositionPreps"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeAutomaticImageEnhancement"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeLoopBack"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeExternalProcess"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeConditional"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeDynamicWorkflow"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeVarData"));
            m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeBatesNumbering"));
            m_ProcessTypeStrings.Add(rm.GetString("ProcessTypePageNumbering"));
            m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeWatermarks"));
            m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeRotatePages"));
            m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeFlipPages"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeRoot"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeFolder"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeCondition"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeConditionalBranch"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeCrop"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeResize"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeColorSplit"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeColorMerge"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeLink"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeSubWorkflow"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeNormalizePDF"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeBarcodes"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypePressmarks"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeCover"));
			m_ProcessTypeStrings.Add(rm.GetString("ProcessTypeInsertPages"));

			//In the resource file- JobStatusStrings
			m_JobStatusStrings = new ArrayList();
			// Positions run Unknown 0 through Joined 12. Index 10 is loaded from the
			// AttentionRequiredString key, the same key used for m_AttentionRequiredString.
			m_JobStatusStrings.Add(rm.GetString("JobStatusUnknown"));
			m_JobStatusStrings.Add(rm.GetString("JobStatusWaiting"));
			m_JobStatusStrings.Add(rm.GetString("JobStatusRunning"));
			m_JobStatusStrings.Add(rm.GetString("JobStatusHeld"));
			m_JobStatusStrings.Add(rm.GetString("JobStatusCompleted"));
			m_JobStatusStrings.Add(rm.GetString("JobStatusAborted"));
			m_JobStatusStrings.Add(rm.GetString("JobStatusScheduled"));
			m_JobStatusStrings.Add(rm.GetString("JobStatusAcquired"));
			m_JobStatusStrings.Add(rm.GetString("WaitingForWorkflow"));
			m_JobStatusStrings.Add(rm.GetString("AbortedByOperator"));
			m_JobStatusStrings.Add(rm.GetString("AttentionRequiredString"));
			m_JobStatusStrings.Add(rm.GetString("JobStatusDeleted"));
			m_JobStatusStrings.Add(rm.GetString("JobStatusJoined"));

			//In the resource file- WorkflowStatusStrings
			m_WorkflowStatusStrings = new ArrayList();
			m_WorkflowStatusStrings.Add(rm.GetString("WorkflowStatusUnknown"));
			m_WorkflowStatusStrings.Add(rm.GetString("WorkflowStatusDisabled"));
			m_WorkflowStatusStrings.Add(rm.GetString("WorkflowStatusEnabled"));
			m_WorkflowStatusStrings.Add(rm.GetString("WorkflowStatusDisabledBusy"));
			m_WorkflowStatusStrings.Add(rm.GetString("WorkflowStatusEnabledBusy"));
			
			//In the resource file- DeviceJobStatusStrings
			m_DeviceJobStatusStrings = new ArrayList();
			// Inserting or moving an entry here shifts every later label that
			// GetJobDeviceStatusText returns by its fixed index.
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_Unknown"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_ReceivingData"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_Pending"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_Faulted"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_BeingHeld"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_HeldByOperator"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_Ineligible"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_Paused"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_ProofCompleted"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_Processing"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_ProcessingStopped"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_WaitingForPrinter"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_Ripping"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_Printing"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_Saving"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_BeingCancelled"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_Rejected"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_Aborted"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_Completed"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_CompletedWithWarnings"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_CompletedWithErrors"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_Cancelled"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_CancelledByUser"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_CancelledByOperator"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_CancelledBySystem"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_SaveCompleted"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_SaveCompletedWithErrors"));
			m_DeviceJobStatusStrings.Add(rm.GetString("DJS_JobNotFound"));
			
			//In the resource file- DeviceStatusStrings
			m_DeviceStatusStrings = new ArrayList();
			// The last entry, index 6, comes from the DeviceStatusOffline key and is what
			// GetDeviceStatusText returns for DeviceStatus.Stopped.
			m_DeviceStatusStrings.Add(rm.GetString("DeviceStatusUnknown"));
			m_DeviceStatusStrings.Add(rm.GetString("DeviceStatusIdle"));
			m_DeviceStatusStrings.Add(rm.GetString("DeviceStatusDown"));
			m_DeviceStatusStrings.Add(rm.GetString("DeviceStatusSetup"));
			m_DeviceStatusStrings.Add(rm.GetString("DeviceStatusRunning"));
			m_DeviceStatusStrings.Add(rm.GetString("DeviceStatusCleanup"));
			m_DeviceStatusStrings.Add(rm.GetString("DeviceStatusOffline"));

			//In the resource file
			m_JobCompletedString = rm.GetString("JobCompletedString");
			m_JobScheduledString = rm.GetString("JobScheduledString");
			m_WaitingForWorkflowString = rm.GetString("WaitingForWorkflowString");
			m_IncompleteSettingsString = rm.GetString("IncompleteSettingsString");
			m_JobPausedString = rm.GetString("JobPausedString");
			m_ReviewString = rm.GetString("ReviewString");
			m_JobFailedString = rm.GetString("JobFailedString");
			m_SubmittingFormatString = rm.GetString("SubmittingFormatString");
			m_SubmittingToString = rm.GetString("SubmittingToString");
			m_SendingEmailNotificationString = rm.GetString("SendingEmailNotificationString");
			m_JobStatusFormatString = rm.GetString("JobStatusFormatString");
			m_FailedInString = rm.GetString("FailedInString");
			m_PassedInString = rm.GetString("PassedInString");
			m_PausedInString = rm.GetString("PausedInString");
			m_PendingInString = rm.GetString("PendingInString");
			m_OfflineStatusForString = rm.GetString("OfflineStatusForString");
			m_AttentionRequiredForString = rm.GetString("AttentionRequiredForString");
			m_AwaitingStatusForString = rm.GetString("AwaitingStatusForString");
			m_ProcessingInString = rm.GetString("ProcessingInString");
			m_WarningInString = rm.GetString("WarningInString");
			m_TaskStatusFormatString = rm.GetString("TaskStatusFormatString");
			m_ForString = rm.GetString("ForString");
			m_InString = rm.GetString("InString");
			m_YesString = rm.GetString("YesString");
			m_NoString = rm.GetString("NoString");
			m_IfJoinedString = rm.GetString("IfJoinedString");
			m_CollatedString = rm.GetString("CollatedString");
			m_UncollatedString = rm.GetString("UncollatedString");
			m_OutputOneSidedString = rm.GetString("OutputOneSidedString");
			m_OutputTwoSidedString = rm.GetString("OutputTwoSidedString");
			m_OutputTumbleString = rm.GetString("OutputTumbleString");
			m_DynamicWorkflowString = rm.GetString("DynamicWorkflowString");
			m_PrintStatusUnavailableString = rm.GetString("PrintStatusUnavailableString");
		    m_AttentionRequiredString = rm.GetString("AttentionRequiredString");
			m_WaitingForJobTicketsString = rm.GetString("WaitingForJotTicketString");
			m_UnsupportedFileString = rm.GetString("UnsupportedFileString");
			m_ManifestStatusString = rm.GetString("ManifestStatusString");
			m_MOESDefaultBOMWorkflowName = rm.GetString("MOESDefaultBOMWorkflowName");
			// The resource folder name is appended after a literal backslash, with no check for a
			// separator already at the end of the directory string.
			m_MOESDefaultHotfolderPathString = obrefen.dgpcmncs.core.tools.Config.GetInstallationDirectory() + "\\" + rm.GetString("MOESDefaultHotfolderName");

		    // Literal column keys. Adding a column means adding its label to m_AttributeStrings at
		    // the same index.
		    m_TableStrings = new ArrayList();
		    m_TableStrings.Add("job_name");
		    m_TableStrings.Add("job_id");
		    m_TableStrings.Add("current_jobstatus");
		    m_TableStrings.Add("print_status");
		    m_TableStrings.Add("workflow_name");
		    m_TableStrings.Add("workflow_id");
		    m_TableStrings.Add("starttime");
		    m_TableStrings.Add("endtime");
		    m_TableStrings.Add("job_processing_time");
		    m_TableStrings.Add("submitter");
		    m_TableStrings.Add("impressions");
		    m_TableStrings.Add("current_task");
		    m_TableStrings.Add("result_statusmsg");
		    m_TableStrings.Add("submissions");
		    m_TableStrings.Add("task_name");
		    m_TableStrings.Add("task_start_time");
		    m_TableStrings.Add("task_stop_time");
		    m_TableStrings.Add("task_processing_time");
		    m_TableStrings.Add("task_status");
		    m_TableStrings.Add("impressions_per_task");
		    m_TableStrings.Add("workflow_status");
		    m_TableStrings.Add("completed_jobs");
		    m_TableStrings.Add("workflow_description");
		    m_TableStrings.Add("workflow_processing_time");
		    m_TableStrings.Add("total_job_failures");
		    m_TableStrings.Add("total_process_failures");
		    m_TableStrings.Add("print_task_name");
		    m_TableStrings.Add("printer_name");
		    m_TableStrings.Add("queue_name");
		    m_TableStrings.Add("print_job_name");
		    m_TableStrings.Add("print_job_id");
		    m_TableStrings.Add("time_printed");
		    m_TableStrings.Add("print_quantity");
		    m_TableStrings.Add("finishing_type");
		    m_TableStrings.Add("collation");
		    m_TableStrings.Add("sides_imaged");
		    m_TableStrings.Add("day");
		    m_TableStrings.Add("month");
		    m_TableStrings.Add("year");
		}

        /// <summary>
        /// Joins a "server: status" piece for each device job that has an id, separated by ", ".
        /// For example, S1 with id "-1", S2 with id "" and S3 with id "7" and status Printing give
        /// "S1: " plus the unavailable text, then ", S3: " plus the printing label. A null array or
        /// no usable ids returns an empty string.
        /// </summary>
        public string GetJobPrintStatusText(DeviceJobData[] datas)
        {
            string printStatusString = "";

            if (datas != null)
            {
                foreach (DeviceJobData jobData in datas)
                {
                    // Entries with a null or empty id add nothing, including no separator.
                    if (jobData.deviceJobId != null && jobData.deviceJobId != "")
                    {
                        // The separator goes in only once a piece exists, so the result never
                        // starts with ", ".
                        if (printStatusString != "")
                        {
                            printStatusString = printStatusString + ", ";
                        }
                        // An id of "-1" reports the unavailable text instead of looking up the
                        // entry's status.
                        if (jobData.deviceJobId == "-1")
                        {
                            printStatusString = printStatusString + jobData.serverName + ": " + m_PrintStatusUnavailableString;
                        }
                        else
                        {
                            printStatusString = printStatusString + jobData.serverName + ": " + GetJobDeviceStatusText(jobData.status);
                        }
                    }
                }
            }

            return printStatusString;
        }

        /// <summary>
        /// Only 0 maps to the no text; any other value, including negatives, maps to yes.
        /// </summary>
        public string GetAcceptingReleasingText(int iValue)
		{			
			string						status;

			if(iValue == 0)
				status = m_NoString;
			else
				status = m_YesString;

			return status;
		}
		
		/// <summary>
		/// Picks a status phrase from the result and sometimes the process type, then formats it
		/// with the process type label. For example, Fail on any type gives the failed-in phrase,
		/// while Pending on Notification gives attention-required-for instead of pending-in.
		/// </summary>
		public string GetTaskStatusText(ResultStatus resultStatus, ProcessType processType)
		{
			string						typeString;
			string						statusString = "";

			if (resultStatus == ResultStatus.Fail)
			{
				statusString = m_FailedInString;
			}
			else if(resultStatus == ResultStatus.Pass)
			{
				statusString = m_PassedInString;
			}
			else if (resultStatus == ResultStatus.Warn)
			{
				statusString = m_WarningInString;
			}
			else if (resultStatus == ResultStatus.Pending)
			{
				// A pending notification step needs someone to act, so it reads as attention
				// required, not pending.
				if (processType == ProcessType.Notification)
				{
					statusString = m_AttentionRequiredForString;
				}
				else
				{
					statusString = m_PendingInString;
				}
			}
			else if (resultStatus == ResultStatus.Abort)
			{
				// Abort uses the same failed-in phrase as Fail.
				statusString = m_FailedInString;
			}
			else if (resultStatus == ResultStatus.Unknown)
			{
				// An unknown result on a Review or Notification step reads as attention required;
				// on any other type it reads as still processing.
				if (processType == ProcessType.Review || processType == ProcessType.Notification) 
					statusString = m_AttentionRequiredForString;
				else
					statusString = m_ProcessingInString;
			}
			
			// A ResultStatus not matched above leaves the phrase empty, so only the process type
			// label fills the format. The (int)processType index relies on the position rule of
			// m_ProcessTypeStrings.
			typeString = string.Format(m_TaskStatusFormatString, statusString, (string)m_ProcessTypeStrings[(int)processType]);
			
			return typeString;
		}

		public string GetJobStatusText(JobStatus jobStatus, ProcessType processType)
		{
			string						job_state;

			// The order of this chain decides the result. Held on Notification must be tested
			// before the Held-and-not-Review case, because Notification also passes that test.
			// Held on Review falls to the third test and gives attention required; Waiting or
			// Acquired on Review are caught by that same test before their own branch. Waiting on
			// Print becomes the job-status format with the waiting label, the for phrase and the
			// print label. Running on Save reaches the final else and uses the in phrase. Deleted,
			// Unknown and Joined return their plain label without formatting.
			if (jobStatus == JobStatus.Completed)
				job_state = m_JobCompletedString;
			else if(jobStatus == JobStatus.Scheduled)
				job_state = m_JobScheduledString;
			else if (jobStatus == JobStatus.WaitingForWorkflow)
				job_state = m_WaitingForWorkflowString;
			else if (jobStatus == JobStatus.Held  && processType == ProcessType.Notification)
				job_state = m_AttentionRequiredString;
			else if (jobStatus == JobStatus.Held  && processType != ProcessType.Review )
				job_state = m_JobPausedString;
			else if ((jobStatus == JobStatus.Held || jobStatus == JobStatus.Waiting || jobStatus == JobStatus.Acquired) && processType == ProcessType.Review)
				job_state = m_AttentionRequiredString;
			else if (jobStatus == JobStatus.Aborted)
				job_state = m_JobFailedString;
			else if (jobStatus == JobStatus.AbortedByOperator)
				job_state = m_JobFailedString;
			else if (jobStatus == JobStatus.Running && processType == ProcessType.Print)
				job_state = string.Format(m_SubmittingFormatString, m_SubmittingToString, (string)m_ProcessTypeStrings[(int)processType]);
			else if (jobStatus == JobStatus.Running && processType == ProcessType.Notification)
				job_state = m_SendingEmailNotificationString;
			else if (jobStatus == JobStatus.Waiting || jobStatus == JobStatus.Acquired)
				job_state = string.Format(m_JobStatusFormatString, (string)m_JobStatusStrings[(int)jobStatus], m_ForString, (string)m_ProcessTypeStrings[(int)processType]);
			else if (jobStatus == JobStatus.Deleted || jobStatus == JobStatus.Unknown || jobStatus == JobStatus.Joined)
				job_state = m_JobStatusStrings[(int)jobStatus] as string;
			else
				job_state = string.Format(m_JobStatusFormatString, (string)m_JobStatusStrings[(int)jobStatus], m_InString, (string)m_ProcessTypeStrings[(int)processType]);

			// Completed, Scheduled, WaitingForWorkflow and both Aborted statuses return fixed text
			// that ignores processType.
			return job_state;
		}

		/// <summary>
		/// Only 0 means uncollated; every other value reads as collated.
		/// </summary>
		public string GetCollationText(int collation)
		{
			string						coll_status;
			
			if(collation == 0)
				coll_status = m_UncollatedString;
			else
				coll_status = m_CollatedString;

			return coll_status;
		}

		public string GetOutputText(int output)
		{
			string						output_status;
			
			// 1 is one-sided, 2 two-sided and 3 tumble. Any other value, including 0, falls back
			// to one-sided.
			switch (output)
			{
				case 1:
					output_status = m_OutputOneSidedString;
					break;
				case 2:
					output_status = m_OutputTwoSidedString;
					break;
				case 3:
					output_status = m_OutputTumbleString;
					break;
				default:
					output_status = m_OutputOneSidedString;
					break;
			}
			return output_status;
		}

        /// <summary>
        /// Maps each known case to a fixed index in m_DeviceStatusStrings.
        /// </summary>
        public string GetDeviceStatusText(DeviceStatus status)
        {
            switch (status)
            {
                case DeviceStatus.Unknown:
                    return (string)m_DeviceStatusStrings[0];
                case DeviceStatus.Idle:
                    return (string)m_DeviceStatusStrings[1];
                case DeviceStatus.Down:
                    return (string)m_DeviceStatusStrings[2];
                case DeviceStatus.Setup:
                    return (string)m_DeviceStatusStrings[3];
                case DeviceStatus.Running:
                    return (string)m_DeviceStatusStrings[4];
                case DeviceStatus.Cleanup:
                    return (string)m_DeviceStatusStrings[5];
                // Stopped shows the text loaded from the DeviceStatusOffline key at index 6.
                case DeviceStatus.Stopped:
                    return (string)m_DeviceStatusStrings[6];
                // An unlisted value returns the enum's own name, which is not localized.
                default:
                    return status.ToString();
            }
        }

		/// <summary>
		/// Maps each case by name to the position its label holds in m_DeviceJobStatusStrings, so
		/// the indexes do not run in case order.
		/// </summary>
		public string GetJobDeviceStatusText(DeviceJobStatus status)
		{
			switch (status)
			{
				case DeviceJobStatus.Unknown:
					return (string)m_DeviceJobStatusStrings[0];
				case DeviceJobStatus.ReceivingData:
					return (string)m_DeviceJobStatusStrings[1];
				case DeviceJobStatus.Pending:
					return (string)m_DeviceJobStatusStrings[2];
				case DeviceJobStatus.Faulted:
					return (string)m_DeviceJobStatusStrings[3];
				case DeviceJobStatus.BeingHeld:
					return (string)m_DeviceJobStatusStrings[4];
				case DeviceJobStatus.HeldByOperator:
					return (string)m_DeviceJobStatusStrings[5];
				case DeviceJobStatus.Ineligible:
					return (string)m_DeviceJobStatusStrings[6];
				// Rejected was added after BeingCancelled in LoadStrings, so it reads index 16
				// even though it is listed here before Paused.
				case DeviceJobStatus.Rejected:
					return (string)m_DeviceJobStatusStrings[16];
				case DeviceJobStatus.Paused:
					return (string)m_DeviceJobStatusStrings[7];
				case DeviceJobStatus.ProofCompleted:
					return (string)m_DeviceJobStatusStrings[8];
				case DeviceJobStatus.Processing:
					return (string)m_DeviceJobStatusStrings[9];
				case DeviceJobStatus.ProcessingStopped:
					return (string)m_DeviceJobStatusStrings[10];
				case DeviceJobStatus.WaitingForPrinter:
					return (string)m_DeviceJobStatusStrings[11];
				case DeviceJobStatus.Ripping:
					return (string)m_DeviceJobStatusStrings[12];
				case DeviceJobStatus.Printing:
					return (string)m_DeviceJobStatusStrings[13];
				case DeviceJobStatus.Aborted:
					return (string)m_DeviceJobStatusStrings[17];
				case DeviceJobStatus.Completed:
					return (string)m_DeviceJobStatusStrings[18];
				case DeviceJobStatus.CompletedWithWarnings:
					return (string)m_DeviceJobStatusStrings[19];
				case DeviceJobStatus.CompletedWithErrors:
					return (string)m_DeviceJobStatusStrings[20];
				case DeviceJobStatus.BeingCancelled:
					return (string)m_DeviceJobStatusStrings[15];
				case DeviceJobStatus.Cancelled:
					return (string)m_DeviceJobStatusStrings[21];
				case DeviceJobStatus.CancelledByUser:
					return (string)m_DeviceJobStatusStrings[22];
				case DeviceJobStatus.CancelledByOperator:
					return (string)m_DeviceJobStatusStrings[23];
				case DeviceJobStatus.CancelledBySystem:
					return (string)m_DeviceJobStatusStrings[24];
				case DeviceJobStatus.Saving:
					return (string)m_DeviceJobStatusStrings[14];
				case DeviceJobStatus.SaveCompleted:
					return (string)m_DeviceJobStatusStrings[25];
				case DeviceJobStatus.SaveCompletedWithErrors:
					return (string)m_DeviceJobStatusStrings[26];
                case DeviceJobStatus.JobNotFound:
                    return (string)m_DeviceJobStatusStrings[27];
                // An unlisted value returns the enum name unlocalized, not a resource string.
                default:
					return status.ToString();
			}
		}

		/// <summary>
		/// Created during type initialization, so the resources are loaded the first time the class
		/// is used. Fields written through this shared instance are seen by every user of it.
		/// </summary>
		public static CommonStrings ms_commonStrings = new CommonStrings();
		
	}
}
