/*
 * Holds system-wide settings and file helpers. Generic values are read and written by WFSystemType
 * key. Named settings come as Get/Set pairs, with bool-returning setters for monitoring, polling,
 * proxy, e-mail size, manifest, remote conversion, scheduling, minimum files, watermark and SMTP
 * authentication. The interface also builds upload file URIs, copies files and folders to remote
 * paths, checks licences, tests an FTP login and starts a proof.
 */
using System;
using System.IO;
using System.Security.Principal;

namespace Obrefen.CalveLor.WFDBCommon
{
	public interface IWFSystem
	{
		string GetValue(WFSystemType type);
		void SetValue(WFSystemType type, string sysValue);
		Uri GetUploadFileName(string filePrefix);
		/// <summary>
		/// Same as the prefix-only form, with an explicit file extension.
		/// </summary>
		Uri GetUploadFileName(string filePrefix, string fileExtension);
		FileInfo GetFileInfo(string path);
		bool CopyFileRemote(string sSource, string sDestination);
		bool CopyDirectoryRemote(string sSourceDirectoryPath, string sDestinationDirectoryPath);
		void CreateDirectoryRemote(string sPath);
		MonitorStatus GetMonitorStatus();
		bool SetMonitorStatus(MonitorStatus status);
		int GetMonitorInterval();
		/// <summary>
		/// The interval is given in seconds.
		/// </summary>
		bool SetMonitorInterval(int nSeconds);
		int GetMaxEmailAttachmentSize();
		bool SetMaxEmailAttachmentSize(int size);
		string GetExternalProcessConfiguration();
		/// <summary>
		/// sendEvent chooses whether the change also raises an event.
		/// </summary>
		bool SetExternalProcessConfiguration(string config, bool sendEvent);
		int GetPrinterPollingInterval();
		bool SetPrinterPollingInterval(int nSeconds);
		string GetProxyServer();
		bool SetProxyServer(string proxyServer);
		int GetProxyPortNumber();
		bool SetProxyPortNumber(int portNumber);
		string GetManifestConfiguration();
		bool SetManifestConfiguration(string config);
		string GetRemoteConversionWorkstation();
		bool SetRemoteConversionWorkstation(string remoteConversionWorkstation);
		bool GetRemoteConversionEnabled();
		bool SetRemoteConversionEnabled(bool remoteConversionEnabled);
		string GetRemoteConversionShare();
		bool SetRemoteConversionShare(string remoteConversionShare);
		
		SchedulingStatus GetSchedulingStatus();
		
		bool SetSchedulingStatus(SchedulingStatus status);
		/// <summary>
		/// The scheduling interval is a DateTime array, like the hot folder's schedules list.
		/// </summary>
		DateTime[] GetSchedulingInterval();
		bool SetSchedulingInterval(DateTime[] nTime);

		MinimumFileStatus GetMinimumFileStatus();
		bool SetMinimumFileStatus(MinimumFileStatus status);

		string GetInstallServiceUserName();
		string GetInstallServiceUserPassword();

		// DARRT Id 457526
		bool IsLicensedPDFConversion();
		// DARRT Id 492093
		bool IsLicensedPdfWorkflow();

      // DARRT 743911
      bool TryFtpLogin(string userId, string password, string serverAddr, bool highSecurity, uint channel);
      
      /// <summary>
      /// Takes a WFSystemType key, while the setter below takes a bool.
      /// </summary>
      bool LicensedPDFUnlimitedConversion(WFSystemType pdfUnlimitedConv);		

		void SetLicensePDFUnlimitedConversion(bool pdfUnlimitedConv);

		// get and set RFA settings for RFA Manager.
		string GetRFASettings();
		void SetRFASettings( string settings );

      // DARRT Id 511004  // DARRT Id 735921
      int DoProof(string printJobDataAsXmlString, string xpifXmlString, string jobIdXML);

		string GetDefaultRmsServerUrl();
		int GetRepositoryAccessMethod();
		string GetMISStatusQueryURL();
		void SetMISStatusQueryURL(string URLXml);

		// custom Watermark feature
		bool SetWatermarkForEMail( CustomWatermark w );
		CustomWatermark GetWatermarkForEMail();

		bool SetSMTPAuthenticationType(int authtype);
		/// <summary>
		/// The authentication type is passed as an int; SMTPAuthenticationType maps SMTP to 0 and
		/// Domain to 1.
		/// </summary>
		int GetSMTPAuthenticationType();
		
	}
}
