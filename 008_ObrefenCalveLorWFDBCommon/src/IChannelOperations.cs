using System.Runtime.Remoting.Channels;       // For IChannel

namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IChannelOperations.
	/// </summary>
	public interface IChannelOperations
	{
		// ******************************************************************************
		//               P R O P E R T I E S
		// ******************************************************************************
		// ----------------------------------
		// Declaration of Properties
		// ----------------------------------
		IChannel chan  {get;}
		/// <summary>
		/// Port the channel is bound to; read together with sProtType to form the address
		/// GetUrlAsString returns.
		/// </summary>
		int	 PortNumberForChan {get;}
		string	 sProtType  {get;}

		// ******************************************************************************
		//               M E T H O D S
		// ******************************************************************************
		bool  ConfigureClientChannel(ChannelTypes ChanType);
		/// <summary>
		/// Only meaningful after ConfigureClientChannel has returned true, since the channel it
		/// describes is set up there.
		/// </summary>
		string GetUrlAsString();
	}
}
