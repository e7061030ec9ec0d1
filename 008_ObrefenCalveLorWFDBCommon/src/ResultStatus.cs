namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for ResultStatus.
	/// </summary>
	public enum ResultStatus
	{
		/// <summary>
		/// Step results that choose the next step; Branch follows a conditional branch.
		/// </summary>
		Unknown,
		Pass,
		Warn,
		Fail,
		wrFail = Fail,
		Pending,
		Abort,
		Branch
	}
}
