/*
 * Creates printers from PrinterData, and deletes, fetches or lists them by integer id.
 */
using Obrefen.CalveLor.WFDBCommon;

namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IPrinterCollection.
	/// </summary>
	public interface IPrinterCollection
	{
		IPrinter CreatePrinter(PrinterData newPrinter);
		void DeletePrinter(int printerId);
		IPrinter[] EnumeratePrinters();
		IPrinter GetPrinter(int printerId);
	}
}
