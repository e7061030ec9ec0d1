/*
 * Lists the states a job on an output device can report, from receiving data through ripping,
 * printing or saving to a finished, cancelled or failed end.
 */
namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for DeviceJobStatus.
	/// </summary>
	public enum DeviceJobStatus
	{
		/// <summary>
		/// Each member has an explicit number, so a value kept as an integer keeps its meaning even
		/// if members are reordered.
		/// </summary>
		Unknown = 0,
		ReceivingData = 1,
		Pending = 2,
		Faulted = 3,
		BeingHeld = 4,
		HeldByOperator = 5,
		Ineligible = 6,
		Paused = 7,
		ProofCompleted = 8,
		Processing = 9,
		ProcessingStopped = 10,
		WaitingForPrinter = 11,
		Ripping = 12,
		Printing = 13,
		Saving = 14,
		BeingCancelled = 15,
		Rejected = 16,
		Aborted = 17,
		Completed = 18,
		CompletedWithWarnings = 19,
		CompletedWithErrors = 20,
		Cancelled = 21,
		CancelledByUser = 22,
		CancelledByOperator = 23,
		CancelledBySystem = 24,
		SaveCompleted = 25,
		SaveCompletedWithErrors = 26,
		JobNotFound = 27
	}
}
