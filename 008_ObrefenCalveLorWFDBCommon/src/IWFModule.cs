namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IWFModule.
	/// </summary>
	public interface IWFModule
	{
		/// <summary>
		/// The module receives the whole job as XML and reports the step outcome.
		/// </summary>
		ResultStatus ProcessTask(string jobAsXmlString);
		void Shutdown();
		void SetDebug(bool isOn);
	}
}
