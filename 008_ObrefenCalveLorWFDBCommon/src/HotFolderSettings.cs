namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for HotFolderSettings.
	/// </summary>
	public enum HotFolderSettings
	{
		/// <summary>
		/// Bit flags; combine with OR, e.g. UseMinFileCount | Paused = 5.
		/// </summary>
		None = 0,
		UseMinFileCount = 1,
		RunOnSchedule = 2,
		Paused = 4,
		SubmitSingleJob = 8,
		SubmitMultiJobs = 16
	}
}
