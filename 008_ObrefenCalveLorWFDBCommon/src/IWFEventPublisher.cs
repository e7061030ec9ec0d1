namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IWFEventPublisher.
	/// </summary>
	public interface IWFEventPublisher
	{
		/// <summary>
		/// Registering the same subscription again is left to the implementation.
		/// </summary>
		void Subscribe(IWFEventSubscription eventSubscription);
		void Unsubscribe(IWFEventSubscription eventSubscription);		
	}
}
