/*
 * Declares the root contract of the workflow database. A caller holds one IDBServer and from it
 * obtains each collection object (jobs, job logs, servers, workflows, default task settings, hot
 * folders, printers, reports) and the system settings object. Through the inherited Subscribe and
 * Unsubscribe, the caller registers for workflow events.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;

namespace Obrefen.CalveLor.WFDBCommon
{
    /// <summary>
    /// Summary description for IDBServer.
    /// </summary>
    public interface IDBServer : Obrefen.CalveLor.WFDBCommon.IWFEventPublisher
    {
        IJobCollection          ObtainJobCollection();
        IJobLogCollection       ObtainJobLogCollection();
        IServerCollection       ObtainServerCollection();
        IWorkflowCollection     ObtainWorkflowCollection();
        IWFDefTaskSettingCollection ObtainWFModuleCollection();
        IHotFolderCollection    ObtainHotFolderCollection();
        IPrinterCollection      ObtainPrinterCollection();
        IWFSystem               ObtainWFSystem();
        IReportCollection       ObtainReportCollection();

        void SetDebug(bool flag); // debug function
    }
}
