// Part of the WFDBServer stand-in (see Program.cs): servers, printers, system values, and the
// report and module collections (handed out, none of their members served).
// Members that 006 does not call throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using Obrefen.CalveLor.WFDBCommon;
using InstallConfig = obrefen.dgpcmncs.core.tools.Config;

namespace Obrefen.CalveLor.WFDBServer
{
	public class ServerCollection : Served, IServerCollection
	{
		public ServerCollection(Store store) : base(store) { }

		public IWFServer CreateServer(WFServerData newServer)
		{
			return new WFServer(store, Add(d => d.Servers, newServer, (s, id) => s.id = id, WFEventType.NewServerAvailable));
		}

		public IWFServer[] EnumerateServers()
		{
			return Ids(d => d.Servers).ConvertAll(id => (IWFServer)new WFServer(store, id)).ToArray();
		}

		/// <summary>
		/// Sets every server of the type to Waiting (online) or Offline and sends the type's new
		/// status.
		/// </summary>
		public void OnlineServers(ProcessType processType, bool isOnline)
		{
			store.Change(delegate
			{
				foreach (WFServerData server in store.Data.Servers.Values)
				{
					if (server.processType == processType)
					{
						server.status = isOnline ? ServerStatus.Waiting : ServerStatus.Offline;
					}
				}
				ProcessTypeState state = new ProcessTypeState();
				state.processType = processType;
				state.status = GetProcessTypeStatus(processType);
				store.Publish(WFEventType.ProcessTypeStatusUpdate, WFEventSubType.None, state);
			});
		}

		/// <summary>
		/// NotInstalled without a server of the type, Online when one is not offline or shut down.
		/// </summary>
		public ProcessTypeStatus GetProcessTypeStatus(ProcessType processType)
		{
			List<WFServerData> servers = store.Read(d => new List<WFServerData>(d.Servers.Values).FindAll(s => s.processType == processType));
			if (servers.Count == 0)
			{
				return ProcessTypeStatus.NotInstalled;
			}
			return servers.Exists(s => s.status != ServerStatus.Offline && s.status != ServerStatus.Shutdown) ? ProcessTypeStatus.Online : ProcessTypeStatus.Offline;
		}

		public void DeleteServer(int serverId) => throw NS();
		public IWFServer GetServerById(int serverId) => throw NS();
		public IWFServer CreateServer(string serverName, ProcessType type) => throw NS();
		public IWFServer[] EnumerateServers(ProcessType processType) => throw NS();
		public IWFServer[] EnumerateServers(string filter, int startingPosition, int numRecordsToReturn, ref int totalNumOfRecords) => throw NS();
		public int GetNumServers() => throw NS();
		public int GetNumServers(ProcessType processType) => throw NS();
		public int GetNumServers(ServerStatus status) => throw NS();
		public bool IsPDFConversionInstalled() => throw NS();
	}

	public class WFServer : Item<WFServerData>, IWFServer
	{
		public WFServer(Store store, int id) : base(store, id, (d, i) => d.Servers[i]) { }

		public int id { get { return m_id; } }
		public string name { get { return D.name; } }
		public ProcessType processType { get { return D.processType; } }
		public ServerStatus status { get { return D.status; } }
		public string host => throw NS();
		public int jobId => throw NS();
		public string executable => throw NS();
		public string spoolDirectory => throw NS();
		public void SetServerStatus(ServerStatus status) => throw NS();
		public void SetServerStatus(ServerStatus status, int jobId) => throw NS();
	}

	public class PrinterCollection : Served, IPrinterCollection
	{
		public PrinterCollection(Store store) : base(store) { }

		public IPrinter CreatePrinter(PrinterData newPrinter)
		{
			return new Printer(store, Add(d => d.Printers, newPrinter, (p, id) => p.id = id, WFEventType.NewPrinterAvailable));
		}

		public IPrinter[] EnumeratePrinters()
		{
			return Ids(d => d.Printers).ConvertAll(id => (IPrinter)new Printer(store, id)).ToArray();
		}

		public void DeletePrinter(int printerId) => throw NS();
		public IPrinter GetPrinter(int printerId) => throw NS();
	}

	public class Printer : Item<PrinterData>, IPrinter
	{
		public Printer(Store store, int id) : base(store, id, (d, i) => d.Printers[i]) { }

		public int id { get { return m_id; } }
		public string name { get { return D.name; } }
		public string printQueueName { get { return D.printQueueName; } }
		public int type => throw NS();
		public int protocol => throw NS();
		public int printManager => throw NS();
		public string printServerName => throw NS();
		public int serverType => throw NS();
		public int serverVersion => throw NS();
		public bool securityFlag => throw NS();
		public bool docuspLegacy => throw NS();
		public int modelTableId => throw NS();
		public int accepting => throw NS();
		public int releasing => throw NS();
		public DeviceStatus status { get => throw NS(); set => throw NS(); }
		public string detailedPrinterStatus { get => throw NS(); set => throw NS(); }
		public string detailedPrinterModel { get => throw NS(); set => throw NS(); }
		public string detailedServerType { get => throw NS(); set => throw NS(); }
		public string detailedServerVersion { get => throw NS(); set => throw NS(); }
		public string detailedPrintManager { get => throw NS(); set => throw NS(); }
		public int activeJobs { get => throw NS(); set => throw NS(); }
		public string errorMessage { get => throw NS(); set => throw NS(); }
		public string userName { get => throw NS(); set => throw NS(); }
		public string password { get => throw NS(); set => throw NS(); }
		public string totalImpressions { get => throw NS(); set => throw NS(); }
		public string powerOnImpressions { get => throw NS(); set => throw NS(); }
		public string pagesPerMinute { get => throw NS(); set => throw NS(); }
		public string pagesPerMinuteColor { get => throw NS(); set => throw NS(); }
		public bool PDFToPS { get => throw NS(); set => throw NS(); }
		public bool SetProperties(PrinterData printerData) => throw NS();
		public MediaData[] GetMedia() => throw NS();
		public bool SetMedia(MediaData[] medias) => throw NS();
	}

	/// <summary>
	/// System values kept by WFSystemType; the monitor setters send their events. The repository
	/// settings come from the install key of the registry (RepositoryAccessMethod, DefaultRmsServerUrl).
	/// </summary>
	public class WFSystem : Served, IWFSystem
	{
		public WFSystem(Store store) : base(store) { }

		public string GetValue(WFSystemType type)
		{
			string value;
			return store.Read(d => d.Values.TryGetValue(type, out value) ? value : null);
		}

		private bool Set(WFSystemType type, WFEventType eventType, object value)
		{
			store.Change(delegate
			{
				store.Data.Values[type] = value.ToString();
				store.Publish(eventType, WFEventSubType.None, value);
			});
			return true;
		}

		public bool SetMonitorStatus(MonitorStatus status) { return Set(WFSystemType.MonitorStatus, WFEventType.MonitorStatusUpdate, status); }
		public bool SetMonitorInterval(int nSeconds) { return Set(WFSystemType.MonitorInterval, WFEventType.MonitorIntervalUpdate, nSeconds); }

		/// <summary>
		/// Registry DWORD RepositoryAccessMethod; 3 (RegistryKeyNotFound) when absent.
		/// </summary>
		public int GetRepositoryAccessMethod()
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(InstallConfig.InstallationKey))
			{
				object value = key == null ? null : key.GetValue("RepositoryAccessMethod");
				return value == null ? 3 : Convert.ToInt32(value);
			}
		}

		public string GetDefaultRmsServerUrl()
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(InstallConfig.InstallationKey))
			{
				return (key == null ? null : key.GetValue("DefaultRmsServerUrl") as string) ?? "";
			}
		}

		public void SetValue(WFSystemType type, string sysValue) => throw NS();
		public MonitorStatus GetMonitorStatus() => throw NS();
		public int GetMonitorInterval() => throw NS();
		public SchedulingStatus GetSchedulingStatus() => throw NS();
		public bool SetSchedulingStatus(SchedulingStatus status) => throw NS();
		public MinimumFileStatus GetMinimumFileStatus() => throw NS();
		public bool SetMinimumFileStatus(MinimumFileStatus status) => throw NS();
		public string GetExternalProcessConfiguration() => throw NS();
		public bool SetExternalProcessConfiguration(string config, bool sendEvent) => throw NS();
		public Uri GetUploadFileName(string filePrefix) => throw NS();
		public Uri GetUploadFileName(string filePrefix, string fileExtension) => throw NS();
		public FileInfo GetFileInfo(string path) => throw NS();
		public bool CopyFileRemote(string sSource, string sDestination) => throw NS();
		public bool CopyDirectoryRemote(string sSourceDirectoryPath, string sDestinationDirectoryPath) => throw NS();
		public void CreateDirectoryRemote(string sPath) => throw NS();
		public int GetMaxEmailAttachmentSize() => throw NS();
		public bool SetMaxEmailAttachmentSize(int size) => throw NS();
		public int GetPrinterPollingInterval() => throw NS();
		public bool SetPrinterPollingInterval(int nSeconds) => throw NS();
		public string GetProxyServer() => throw NS();
		public bool SetProxyServer(string proxyServer) => throw NS();
		public int GetProxyPortNumber() => throw NS();
		public bool SetProxyPortNumber(int portNumber) => throw NS();
		public string GetManifestConfiguration() => throw NS();
		public bool SetManifestConfiguration(string config) => throw NS();
		public string GetRemoteConversionWorkstation() => throw NS();
		public bool SetRemoteConversionWorkstation(string remoteConversionWorkstation) => throw NS();
		public bool GetRemoteConversionEnabled() => throw NS();
		public bool SetRemoteConversionEnabled(bool remoteConversionEnabled) => throw NS();
		public string GetRemoteConversionShare() => throw NS();
		public bool SetRemoteConversionShare(string remoteConversionShare) => throw NS();
		public DateTime[] GetSchedulingInterval() => throw NS();
		public bool SetSchedulingInterval(DateTime[] nTime) => throw NS();
		public string GetInstallServiceUserName() => throw NS();
		public string GetInstallServiceUserPassword() => throw NS();
		public bool IsLicensedPDFConversion() => throw NS();
		public bool IsLicensedPdfWorkflow() => throw NS();
		public bool TryFtpLogin(string userId, string password, string serverAddr, bool highSecurity, uint channel) => throw NS();
		public bool LicensedPDFUnlimitedConversion(WFSystemType pdfUnlimitedConv) => throw NS();
		public void SetLicensePDFUnlimitedConversion(bool pdfUnlimitedConv) => throw NS();
		public string GetRFASettings() => throw NS();
		public void SetRFASettings(string settings) => throw NS();
		public int DoProof(string printJobDataAsXmlString, string xpifXmlString, string jobIdXML) => throw NS();
		public string GetMISStatusQueryURL() => throw NS();
		public void SetMISStatusQueryURL(string URLXml) => throw NS();
		public bool SetWatermarkForEMail(CustomWatermark w) => throw NS();
		public CustomWatermark GetWatermarkForEMail() => throw NS();
		public bool SetSMTPAuthenticationType(int authtype) => throw NS();
		public int GetSMTPAuthenticationType() => throw NS();
	}

	public class ReportCollection : Served, IReportCollection
	{
		public ReportCollection(Store store) : base(store) { }

		public string GenerateReport(ReportType reportType, string[] attributes, string fileName, DateTime sFromDate, DateTime sToDate, string sortBy, bool orderBy, bool encode) => throw NS();
		public string GenerateReport(ReportType reportType, string searchName, string[] attributes, string fileName, DateTime sFromDate, DateTime sToDate, string sortBy, bool orderBy, bool encode) => throw NS();
		public string GenerateReport(ReportType reportType, int searchId, string[] attributes, string fileName, DateTime sFromDate, DateTime sToDate, string sortBy, bool orderBy, bool encode) => throw NS();
		public bool SetDeleteAcctData(PurgeOption purgeOption, int NumOfDays) => throw NS();
		public PurgeOption GetPurgeOption() => throw NS();
		public int GetPurgeInterval() => throw NS();
	}

	public class ModuleCollection : Served, IWFDefTaskSettingCollection
	{
		public ModuleCollection(Store store) : base(store) { }

		public IWFDefTaskSettings CreateWFDefTaskSettings(string name, ProcessType processType, string settings, string directory, int hostId) => throw NS();
		public void DeleteWFDefTaskSettings(int id) => throw NS();
		public IWFDefTaskSettings[] EnumerateWFDefTaskSettings(ProcessType processType) => throw NS();
		public IWFDefTaskSettings GetWFDefTaskSettingsByName(string name) => throw NS();
		public IWFDefTaskSettings GetWFDefTaskSettingsByType(ProcessType processType) => throw NS();
	}
}
