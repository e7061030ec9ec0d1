namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for NetworkType.
	/// </summary>
	public enum NetworkType
	{
		/// <summary>
		/// Network protocol choice.
		/// </summary>
		NP_TCP,
		NP_IPX
	}
}
