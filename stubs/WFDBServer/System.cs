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

		public void DeleteServer(int serverId) { Remove(d => d.Servers, serverId, WFEventType.DeleteServerRequest); }

		public IWFServer[] EnumerateServers()
		{
			return Ids(d => d.Servers).ConvertAll(id => (IWFServer)new WFServer(store, id)).ToArray();
		}

		public IWFServer GetServerById(int serverId)
		{
			return store.Read(d => d.Servers.ContainsKey(serverId)) ? new WFServer(store, serverId) : null;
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
		public string host { get { return D.host; } }
		public ProcessType processType { get { return D.processType; } }
		public ServerStatus status { get { return D.status; } }
		public int jobId { get { return D.jobId; } }
		public string executable { get { return D.executable; } }
		public string spoolDirectory { get { return D.spoolDirectory; } }

		public void SetServerStatus(ServerStatus status) { SetServerStatus(status, D.jobId); }

		public void SetServerStatus(ServerStatus status, int jobId)
		{
			Set(WFEventType.ServerStatusUpdate, WFEventSubType.None, delegate(WFServerData server) { server.status = status; server.jobId = jobId; });
		}
	}

	public class PrinterCollection : Served, IPrinterCollection
	{
		public PrinterCollection(Store store) : base(store) { }

		public IPrinter CreatePrinter(PrinterData newPrinter)
		{
			return new Printer(store, Add(d => d.Printers, newPrinter, (p, id) => p.id = id, WFEventType.NewPrinterAvailable));
		}

		public void DeletePrinter(int printerId) { Remove(d => d.Printers, printerId, WFEventType.DeletePrinterRequest); }

		public IPrinter[] EnumeratePrinters()
		{
			return Ids(d => d.Printers).ConvertAll(id => (IPrinter)new Printer(store, id)).ToArray();
		}

		public IPrinter GetPrinter(int printerId)
		{
			return store.Read(d => d.Printers.ContainsKey(printerId)) ? new Printer(store, printerId) : null;
		}
	}

	/// <summary>
	/// One printer; a change of its live state sends PrinterUpdate.
	/// </summary>
	public class Printer : Item<PrinterData>, IPrinter
	{
		public Printer(Store store, int id) : base(store, id, (d, i) => d.Printers[i]) { }

		private void Set(Action<PrinterData> change)
		{
			Set(WFEventType.PrinterUpdate, WFEventSubType.None, change);
		}

		public int id { get { return m_id; } }
		public string name { get { return D.name; } }
		public int type { get { return D.type; } }
		public int protocol { get { return D.protocol; } }
		public int printManager { get { return D.printManager; } }
		public string printServerName { get { return D.printServerName; } }
		public string printQueueName { get { return D.printQueueName; } }
		public int serverType { get { return D.serverType; } }
		public int serverVersion { get { return D.serverVersion; } }
		public bool securityFlag { get { return D.securityFlag; } }
		public bool docuspLegacy { get { return D.docuspLegacy; } }
		public int modelTableId { get { return D.modelTableId; } }
		public int accepting { get { return D.accepting; } }
		public int releasing { get { return D.releasing; } }
		public DeviceStatus status { get { return D.status; } set { Set(d => d.status = value); } }
		public string detailedPrinterStatus { get { return D.detailedPrinterStatus; } set { Set(d => d.detailedPrinterStatus = value); } }
		public string detailedPrinterModel { get { return D.detailedPrinterModel; } set { Set(d => d.detailedPrinterModel = value); } }
		public string detailedServerType { get { return D.detailedServerType; } set { Set(d => d.detailedServerType = value); } }
		public string detailedServerVersion { get { return D.detailedServerVersion; } set { Set(d => d.detailedServerVersion = value); } }
		public string detailedPrintManager { get { return D.detailedPrintManager; } set { Set(d => d.detailedPrintManager = value); } }
		public int activeJobs { get { return D.activeJobs; } set { Set(d => d.activeJobs = value); } }
		public string errorMessage { get { return D.errorMessage; } set { Set(d => d.errorMessage = value); } }
		public string userName { get { return D.userName; } set { Set(d => d.userName = value); } }
		public string password { get { return D.password; } set { Set(d => d.password = value); } }
		public string totalImpressions { get { return D.totalImpressions; } set { Set(d => d.totalImpressions = value); } }
		public string powerOnImpressions { get { return D.powerOnImpressions; } set { Set(d => d.powerOnImpressions = value); } }
		public string pagesPerMinute { get { return D.pagesPerMinute; } set { Set(d => d.pagesPerMinute = value); } }
		public string pagesPerMinuteColor { get { return D.pagesPerMinuteColor; } set { Set(d => d.pagesPerMinuteColor = value); } }
		public bool PDFToPS { get { return D.PDFToPS; } set { Set(d => d.PDFToPS = value); } }

		/// <summary>
		/// Replaces the printer's data, keeping its id.
		/// </summary>
		public bool SetProperties(PrinterData printerData)
		{
			store.Change(delegate
			{
				PrinterData data = Store.Copy(printerData);
				data.id = m_id;
				store.Data.Printers[m_id] = data;
				store.Publish(WFEventType.PrinterUpdate, WFEventSubType.None, data);
			});
			return true;
		}

		public MediaData[] GetMedia() => throw NS();
		public bool SetMedia(MediaData[] medias) => throw NS();
	}

	/// <summary>
	/// System values kept by WFSystemType; the typed setters send their events. The repository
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

		public void SetValue(WFSystemType type, string sysValue)
		{
			store.Change(delegate { store.Data.Values[type] = sysValue; });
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

		private T Get<T>(WFSystemType type, T byDefault)
		{
			string value = GetValue(type);
			return value == null ? byDefault : (T)(typeof(T).IsEnum ? Enum.Parse(typeof(T), value) : Convert.ChangeType(value, typeof(T)));
		}

		public MonitorStatus GetMonitorStatus() { return Get(WFSystemType.MonitorStatus, MonitorStatus.ResumeAll); }
		public bool SetMonitorStatus(MonitorStatus status) { return Set(WFSystemType.MonitorStatus, WFEventType.MonitorStatusUpdate, status); }
		public int GetMonitorInterval() { return Get(WFSystemType.MonitorInterval, 0); }
		public bool SetMonitorInterval(int nSeconds) { return Set(WFSystemType.MonitorInterval, WFEventType.MonitorIntervalUpdate, nSeconds); }
		public SchedulingStatus GetSchedulingStatus() { return Get(WFSystemType.SchedulingStatus, SchedulingStatus.Off); }
		public bool SetSchedulingStatus(SchedulingStatus status) { return Set(WFSystemType.SchedulingStatus, WFEventType.SchedulingStatusUpdate, status); }
		public MinimumFileStatus GetMinimumFileStatus() { return Get(WFSystemType.MinimumFileStatus, MinimumFileStatus.Off); }
		public bool SetMinimumFileStatus(MinimumFileStatus status) { return Set(WFSystemType.MinimumFileStatus, WFEventType.MinimumFileStatusUpdate, status); }
		public string GetExternalProcessConfiguration() { return GetValue(WFSystemType.ExternalProcessConfiguration); }

		public bool SetExternalProcessConfiguration(string config, bool sendEvent)
		{
			store.Change(delegate
			{
				store.Data.Values[WFSystemType.ExternalProcessConfiguration] = config;
				if (sendEvent)
				{
					store.Publish(WFEventType.ExternalProcessUpdate, WFEventSubType.None, null);
				}
			});
			return true;
		}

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
