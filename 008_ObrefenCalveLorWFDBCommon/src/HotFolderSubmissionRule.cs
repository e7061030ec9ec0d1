namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for HotFolderSubmissionRule.
	/// </summary>
	public enum HotFolderSubmissionRule
	{
		/// <summary>
		/// DependsOnWorkflow lets the target workflow decide.
		/// </summary>
		DependsOnWorkflow = 0,
		AlwaysSingleJob = 1,
		NeverSingleJob = 2
	}
}
