namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IWFEventSubscriber.
	/// </summary>
	public interface IWFEventSubscriber
	{
		/// <summary>
		/// Callback invoked by the publisher for each event the subscriber receives.
		/// </summary>
		void OnEvent(IWFEvent wfEvent);
	}
}
