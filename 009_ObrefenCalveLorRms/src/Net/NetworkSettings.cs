namespace Obrefen.CalveLor.Rms.Net
{
	/// <summary>
	/// Network settings a connector uses to reach its repository: the proxy and the I/O timeout.
	/// </summary>
	public class NetworkSettings
	{
		/// <summary>
		/// Default I/O timeout in milliseconds, the framework's default for web requests.
		/// </summary>
		public const uint DefaultIOTimeout = 100000;

		private string _proxyAddress;
		private uint _proxyPort;
		private uint _ioTimeout = DefaultIOTimeout;

		/// <summary>
		/// Public constructor to be used if you want to accept defaults.
		/// </summary>
		public NetworkSettings()
		{
		}

		/// <summary>
		/// Constructor taking the proxy and the I/O timeout.
		/// </summary>
		/// <param name="proxyAddress">Proxy host, or null or empty for none</param>
		/// <param name="proxyPort">Proxy port</param>
		/// <param name="ioTimeout">I/O timeout in milliseconds</param>
		public NetworkSettings(string proxyAddress, uint proxyPort, uint ioTimeout)
		{
			_proxyAddress = proxyAddress;
			_proxyPort = proxyPort;
			_ioTimeout = ioTimeout;
		}

		/// <summary>
		/// Proxy host; null or empty means no proxy.
		/// </summary>
		public string ProxyAddress
		{
			set { _proxyAddress = value; }
			get { return _proxyAddress; }
		}

		public uint ProxyPort
		{
			set { _proxyPort = value; }
			get { return _proxyPort; }
		}

		/// <summary>
		/// I/O timeout in milliseconds; 0 makes every request time out at once.
		/// </summary>
		public uint IOTimeout
		{
			set { _ioTimeout = value; }
			get { return _ioTimeout; }
		}
	}
}
