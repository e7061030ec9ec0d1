using System;
using System.Configuration;
using Obrefen.CalveLor.WFDBCommon;

namespace Obrefen.CalveLor.SharedClientAPI
{
	/// <summary>
	/// Remoting settings of a client program, read from its appSettings: WFRemotingConfigFile,
	/// WFDBServerPort (default 8085) and WFClientCallbackHost, the address the server uses to call
	/// the client back (default: the machine's first address).
	/// </summary>
	public static class WFClientConfig
	{
		public const int DefaultWFDBServerPort = 8085;

		/// <summary>
		/// A remoting configuration file, or null when the program has none.
		/// </summary>
		public static string GetRemotingConfigFile()
		{
			return ConfigurationManager.AppSettings["WFRemotingConfigFile"];
		}

		/// <summary>
		/// URL of the workflow server's singleton on the given host (localhost when empty).
		/// </summary>
		public static string GetWFDBServerClientUrl(string hostName)
		{
			string port = ConfigurationManager.AppSettings["WFDBServerPort"];
			return String.Format("tcp://{0}:{1}/wfdbserver", String.IsNullOrEmpty(hostName) ? "localhost" : hostName,
				String.IsNullOrEmpty(port) ? DefaultWFDBServerPort.ToString() : port);
		}

		/// <summary>
		/// URL under which the server reaches this client's WFClientEventData listener.
		/// </summary>
		public static string GetClientUrl(IChannelOperations channelOps)
		{
			string host = ConfigurationManager.AppSettings["WFClientCallbackHost"];
			if (String.IsNullOrEmpty(host))
			{
				return channelOps.GetUrlAsString();
			}
			return String.Format("{0}://{1}:{2}/WFClientEventData", channelOps.sProtType, host, channelOps.PortNumberForChan);
		}
	}
}
