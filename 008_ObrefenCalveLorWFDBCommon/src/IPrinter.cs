/*
 * Describes one output printer. Identity and connection fields (name, protocol, print server and
 * queue, server type and version) are read-only. Live fields such as DeviceStatus, detailed status
 * strings, active job count, error message, credentials and impression counters can be set. Whole
 * records move through PrinterData, and loaded media through MediaData arrays.
 */
namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IPrinter.
	/// </summary>
	public interface IPrinter
	{
		int id {get;}
		string name {get;}
		int type	{get;}
		int protocol {get;}
		int printManager {get;}
		string printServerName {get;}
		string printQueueName {get;}
		int serverType {get;}
		int serverVersion {get;}
		bool securityFlag {get;}
		bool docuspLegacy {get;}
		int modelTableId	{get;}
		int accepting	{get;}
		int releasing	{get;}
		DeviceStatus	status	{get; set;}
		string detailedPrinterStatus {get; set;}
		string detailedPrinterModel {get; set;}
		string detailedServerType {get; set;}
		string detailedServerVersion {get; set;}
		string detailedPrintManager {get; set;}		
		int activeJobs	{get; set;}
		string errorMessage	{get; set;}	
		string userName	{get; set;}	
		string password	{get; set;}	
		/// <summary>
		/// Impression and page-rate counters are strings, not numbers.
		/// </summary>
		string totalImpressions {get; set;}
		string powerOnImpressions {get; set;}
		string pagesPerMinute {get; set;}
		string pagesPerMinuteColor {get; set;}
		bool PDFToPS {get;set;}

		PrinterData GetProperties();
		bool SetProperties(PrinterData printerData);
		MediaData[] GetMedia();
		bool SetMedia(MediaData[] medias );   
	}
}
