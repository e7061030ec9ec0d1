namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for SMTPAuthenticationType.
	/// </summary>
	public enum SMTPAuthenticationType
	{
		/// <summary>
		/// SMTP = 0, Domain = 1.
		/// </summary>
		SMTP,
		Domain
	}
}
