/*
 * Creates a .NET Remoting TCP or HTTP channel for the current process, registers it, and builds
 * the URL where it can be reached. GrabChannel picks a starting port from the process name and
 * tries up to 25 ports in a row until one can be opened. It records the protocol name and the
 * bound port in fields. ConfigureClientChannel calls GrabChannel and registers the channel it
 * gets. GetUrlAsString reads those fields, so it should be called after a channel has been
 * configured.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Channels.Tcp;
using System.Diagnostics;
using System.Net.Sockets;
using System.Net;
using System.Runtime.Serialization.Formatters;
using Obrefen.CalveLor.WFDBCommon;
using Obrefen.CalveLor;

namespace Obrefen.CalveLor.SharedClientAPI
{
    [Serializable]
    public class ChannelOperations :IChannelOperations
    {
        /// <summary>
        /// Holds "Tcp" or "Http". GrabChannel sets it even when no port binds, and GetUrlAsString
        /// uses it as the URL scheme.
        /// </summary>
        protected string sprottype = null;
        /// <summary>
        /// Set only when GrabChannel binds a port, so it stays 0 until then.
        /// </summary>
        protected int portnumberforchan = 0;
        /// <summary>
        /// Holds the result of GrabChannel, which is null when no port could be bound.
        /// </summary>
        protected IChannel Chan = null;

        private const string isettingDLLName = "dgpcmn.dll";
        [DllImport(isettingDLLName,
             EntryPoint = "GetInstallationDirectory")]
        [return: MarshalAs(UnmanagedType.BStr)]
        public static extern string GetInstallationDirectory();

        public IChannel chan
        {
            get
            {
                return Chan;
            }
        }
        public int PortNumberForChan
        {
            get
            {
                return portnumberforchan;
            }
        }
        public string sProtType
        {
            get
            {
                return sprottype;
            }
        }

	/// <summary>
	/// Returns null after 25 ports fail with SocketException. Any other exception is logged and
	/// rethrown, which ends the search at once.
	/// </summary>
	public IChannel GrabChannel(ChannelTypes ChanType)
	{
            IDictionary props = new Hashtable();
            IChannel NewChannel = null;
            bool BIND = false;
            int intPorttoUse = 0;
            int intcount = 0;

            string sprocessname=null;
            string sprotnumber="";
            string sname = "";
            string sPorttouse = "0";

            
                // Any value other than TCP falls through to HTTP.
                if(ChanType == ChannelTypes.TCP)
                {
                    sprotnumber = "Tcp";
                    sprottype = sprotnumber;
                }
                else
                {
                    sprotnumber = "Http";
                    sprottype = sprotnumber;
                }
                
                sprocessname = System.Diagnostics.Process.GetCurrentProcess().ProcessName;

                // For example, WFJobManager starts at 5025 and may try ports up to 5049. Unknown
                // processes start at 5000, the same as WFSubmissionClient.
                switch(sprocessname)
                {
                    case "WFBuilder":
                        intPorttoUse = 5050;
                        break;
                    case "WFSubmissionClient":
                        intPorttoUse = 5000;
                        break;
                    case "WFJobManager":
                        intPorttoUse = 5025;
                        break;
                    default:
                        intPorttoUse = 5000;
                        break;
                }


            	do 
                {
				try
				{
                    sPorttouse = intPorttoUse.ToString();
                    // Gives each channel a name such as "Tcp5025", built from the protocol and
                    // port, so channels on different ports get different names.
                    sname = String.Format("{0}{1}",sprotnumber,sPorttouse);
                    props["name"] = sname;
                    props["port"] = sPorttouse;
                    BinaryServerFormatterSinkProvider binaryProvider = new BinaryServerFormatterSinkProvider();

                    // This provider is passed as the server sink provider. The client provider is
                    // null, so the channel uses its default.
                    binaryProvider.TypeFilterLevel = TypeFilterLevel.Low;
                    if(ChanType == ChannelTypes.TCP)
                    {
                        NewChannel =new TcpChannel(props, null, binaryProvider);
                    }
                    else
                    {
                        NewChannel = new HttpChannel(props, null, binaryProvider);
                    }
                    BIND = true;
                }
                catch(SocketException)
                {
                    // The port could not be opened, so the next one is tried.
                    BIND = false;
                }
                catch(Exception oEx)
                {
                    Logger.LogException(oEx);
                    throw;
                }
                if(BIND)
                {
                    portnumberforchan = intPorttoUse;
				}
                // This also runs after a successful bind, but the loop then stops, so
                // portnumberforchan keeps the bound value.
                intPorttoUse++;
                intcount++;
                }while(BIND == false && intcount < 25);

                if(!BIND)
                {
				NewChannel = null;
                }
                return NewChannel;
    	}


		
/// <summary>
/// Returns false when no port could be bound. If registration throws, the error is logged, printed
/// and rethrown, and Chan still holds the unregistered channel.
/// </summary>
public bool ConfigureClientChannel(ChannelTypes ChanType)
{

            Chan =	GrabChannel(ChanType);

            if(Chan != null)
            {
                try
                {
                    ChannelServices.RegisterChannel(Chan, false);
                }
                catch(Exception ex)
                {
                    Logger.LogException(ex);
                                
                    Console.WriteLine(ex);
                    throw;
                }
            }
            else
            {
                return false;
            }

            return true;
}


public string GetUrlAsString()
{
            String hostName = System.Environment.MachineName;
            IPHostEntry hostEntry = Dns.GetHostEntry(hostName);
            String address16= hostEntry.HostName;
            bool IPV4Found = false;
            foreach (IPAddress _IPAddress in hostEntry.AddressList) 
            {
                if (_IPAddress.AddressFamily == AddressFamily.InterNetwork) 
                {
                    address16 = String.Format("{0}",_IPAddress);
                    IPV4Found = true;
                    break;
                }
            }

            if(IPV4Found == false)
            {
                foreach (IPAddress _IPAddress in hostEntry.AddressList) 
                {
                    if (_IPAddress.AddressFamily == AddressFamily.InterNetworkV6) 
                    {
                        address16 = String.Format("{0}", _IPAddress);
                        break;
                    }
                }
            }
            string ReferenceURL = String.Format("{0}://{1}:{2}/WFClientEventData", sProtType, address16, this.PortNumberForChan.ToString());
            return ReferenceURL;
}

}
}
