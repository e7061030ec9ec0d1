/*
 * Declares the types shared across this namespace: a byte-packed connection token for native
 * interop, and enums for event kinds, event sub-kinds, file options, job fields, system setting
 * keys, rendezvous modes and workflow status. TOKEN's layout is fixed by its attributes, so field
 * order and sizes must match whatever native side receives it. Several enums give two names to one
 * value.
 */
using System.Runtime.InteropServices;

namespace Obrefen.CalveLor.WFDBCommon
{
    /// <summary>
    /// Pack = 1 leaves no padding between fields. CharSet.Unicode makes each ByValTStr buffer hold
    /// UTF-16 chars, so srvAddr takes 160 bytes and userid and passwd 64 each.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct TOKEN
    {
        public ServerType srvType;
        public NetworkType netType;
        /// <summary>
        /// ByValTStr reserves the last char for the terminator, so at most 79 chars survive
        /// marshaling and longer text is cut.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string srvAddr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string userid;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string passwd;
        public uint channel;
        /// <summary>
        /// With no MarshalAs, a bool field marshals as a 4-byte Win32 BOOL.
        /// </summary>
        public bool bHighSecurity;
    }

    /// <summary>
    /// Values up to 0x80 are single bits meant to be OR-ed together, for example UpdateName |
    /// UpdateStatus = 0x3.
    /// </summary>
    public enum WFEventSubType
    {
        None = 0x00000000,
        UpdateName = 0x00000001, //bit
        UpdateStatus = 0x00000002, //bit
        UpdateDateModified = 0x00000004, //bit
        UpdateUIConfig = 0x00000008, //bit
        UpdateDescription = 0x00000010, //bit
        UpdateActiveJobCount = 0x00000020, //bit
        UpdateHotFolderCount = 0x00000040, //bit
        UpdateExternalProcess = 0x00000080, //bit
        
        /// <summary>
        /// 0xFFF covers all eight named bits plus four with no name.
        /// </summary>
        UpdateAll = 0x00000FFF, //bit

        /// <summary>
        /// These two lie outside the UpdateAll mask, and 0x1001 shares its low bit with UpdateName.
        /// Compare them by equality, not by bit test.
        /// </summary>
        UpdateWorkflow = 0x1000,
        WorkflowImported = 0x1001
    }

    /// <summary>
    /// Members take implicit values in declaration order, running from 0 to 32 for
    /// CancelJobRequest. Inserting a member shifts every later value and every alias bound to it.
    /// </summary>
    public enum WFEventType
    {
        NewJobAvailable,
        JobStatusUpdate,
        DeleteJobRequest,
        ResumeJobRequest,
        CleanUpJobRequest,
        JobUpdate,
        DeviceJobUpdate,
        AdvanceToNextTask,
        NewServerAvailable,
        ServerStatusUpdate,
        DeleteServerRequest,
        NewWorkflowAvailable,
        DeleteWorkflowRequest,
        WorkflowUpdate,
        ProcessTypeStatusUpdate,
        NewHotFolderAvailable,
        DeleteHotFolderRequest,
        HotFolderUpdate,
        HotFolderPaused,
        HotFolderResumed,
        SchedulingStatusUpdate,
        MinimumFileStatusUpdate,
        SchedulingIntervalUpdate,
        MinFileCountUpdate,
        UseMinFileCountUpdate,
        MonitorStatusUpdate,
        MonitorIntervalUpdate,
        ExternalProcessUpdate,
        PrinterPollingIntervalUpdate,
        NewPrinterAvailable,
        DeletePrinterRequest,
        PrinterUpdate,
        CancelJobRequest,

        // The client-side names of the events above (same values); wfHotFolderStatusUpdate
        // is a client event type of its own.
        wfHotFolderStatusUpdate,
        /// <summary>
        /// wfHotFolderStatusUpdate, just above, takes 33, one past CancelJobRequest. Because each
        /// alias shares a value with an earlier name, ToString on such a value may return either
        /// name.
        /// </summary>
        wfNewJobEvent = NewJobAvailable,
        wfUpdateJobEvent = JobStatusUpdate,
        wfDeleteJobRequest = DeleteJobRequest,
        wfUpdateJobDataEvent = JobUpdate,
        wfDeviceJobUpdateEvent = DeviceJobUpdate,
        wfAdvanceToNextTaskEvent = AdvanceToNextTask,
        wfNewServerEvent = NewServerAvailable,
        wfUpdateServerEvent = ServerStatusUpdate,
        wfDeleteServerRequest = DeleteServerRequest,
        wfNewWorkflowEvent = NewWorkflowAvailable,
        wfDeleteWorkflowRequest = DeleteWorkflowRequest,
        wfUpdateWorkflowEvent = WorkflowUpdate,
        wfUpdateServerPublishProcessType = ProcessTypeStatusUpdate,
        wfNewHotFolderEvent = NewHotFolderAvailable,
        wfDeleteHotFolderRequest = DeleteHotFolderRequest,
        wfUpdateHotFolder = HotFolderUpdate,
        wfPausedHotFolder = HotFolderPaused,
        wfResumedHotFolder = HotFolderResumed,
        wfHotFolderScheduleStatus = SchedulingStatusUpdate,
        wfHotFolderMinFileStatus = MinimumFileStatusUpdate,
        wfHotFolderUpdateMinFileCount = MinFileCountUpdate,
        wfHotFolderUpdateUseMinFileCount = UseMinFileCountUpdate,
        wfHotFolderMonitorStatus = MonitorStatusUpdate,
        wfHotFolderIntervalUpdate = MonitorIntervalUpdate,
        wfExternalProcessEvent = ExternalProcessUpdate,
        wfNewPrinterEvent = NewPrinterAvailable,
        wfDeletePrinterRequest = DeletePrinterRequest,
        wfUpdatePrinterEvent = PrinterUpdate
    }

    /// <summary>
    /// Single-bit values, so further options can be OR-ed in.
    /// </summary>
    public enum WFFileSettings
    {
        None = 0x0000,
        UseLowRes = 0x0001
    };

    /// <summary>
    /// None = -1 makes the real fields start at 0, so they can index arrays.
    /// </summary>
    public enum WFJobField
    {
        None = -1,
        ProcessType,
        WorkflowId,
        JobId,

        /// <summary>
        /// Equals 3, the count of real fields, as long as it stays last.
        /// </summary>
        ENUM_TOTAL
    };

    public enum WFSystemType
    {
        SMTPServer = 0,
        SpoolDirectory,
        SpoolArea = SpoolDirectory,
        /// <summary>
        /// Takes 2, because implicit values continue from the alias SpoolArea, which equals 1.
        /// </summary>
        UploadDirectory,
        WorkflowVersioning,
        MonitorInterval,
        MonitorStatus,
        ExternalProcessConfiguration,
        MaxEmailAttachmentSize,
        PrinterPollingInterval,
        CalveLorVersion,
        ProxyServer,
        ProxyPortNumber,
        ManifestConfiguration,
        SchedulingStatus,
        SchedulingInterval,
        MinimumFileStatus,
        PDFUnlimitedConversion,
        RFASetting,
        MISStatusQueryURL,
        WatermarkFontForEmail,
        WatermarkTextForEmail,
        WatermarkEnabledForEmail,
        RemoteConversionWorkstation,
        RemoteConversionEnabled,
        RemoteConversionShare,
        DeleteStartTime,
        DeletePause,
        DeletePeriod,
        DeleteAge,
        DeleteFailedJobs,
        PurgeRetentionAge,
        SMTPUserName,
        SMTPPassword,
        SMTPAuthenticationType
    }

    /// <summary>
    /// Values run 0 to 5 in declaration order.
    /// </summary>
    public enum WorkflowRendezvous
    {
        FilesMustAllJoin,
        FilesMayNotJoin,
        FilesAlwaysMustAllJoin,
        FilesAlwaysMayNotJoin,
        FilesWillJoinInitially,
        WorkflowHasNoJoin
    } 

    public enum WorkflowStatus
    {
        /// <summary>
        /// A default-initialized WorkflowStatus reads as Unknown.
        /// </summary>
        Unknown = 0,
        Disabled = 1,
        Enabled = 2,
        DisabledBusy = 3,
        EnabledBusy = 4,
    } 
}
