/*
 * Generates reports and controls the purging of accounting data. The three GenerateReport
 * overloads differ in how the subject is picked: not at all, by name, or by integer id. Each takes
 * a date range, sort field and direction, file name and encode flag.
 */
using System;

namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IReportCollection.
	/// </summary>
	public interface IReportCollection
	{
		string GenerateReport(ReportType reportType, string [] attributes, string fileName, DateTime sFromDate, DateTime sToDate, string sortBy, bool orderBy, bool encode);
		string GenerateReport(ReportType reportType, string searchName, string [] attributes, string fileName, DateTime sFromDate, DateTime sToDate, string sortBy, bool orderBy, bool encode);
		string GenerateReport(ReportType reportType, int searchId, string [] attributes, string fileName, DateTime sFromDate, DateTime sToDate, string sortBy, bool orderBy, bool encode);
		bool SetDeleteAcctData(PurgeOption purgeOption, int NumOfDays);
		PurgeOption GetPurgeOption();
		int GetPurgeInterval();
	}
}
