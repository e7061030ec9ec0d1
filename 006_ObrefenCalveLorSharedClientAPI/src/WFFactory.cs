/*
 * Static entry point that sets up .NET Remoting on the client and hands out proxies to the remote
 * database server's collections. Registration happens once per process, guarded by isRegistered,
 * from one of three sources: the default remoting config file, an app-settings table holding
 * server URLs, or an explicit config file. ObtainWFDBServer connects a single IDBServer proxy and
 * caches it in dbServer, so the host given on the first call is used until
 * UnregisterServerListener clears it. The Obtain methods rethrow failures as
 * WFSharedClientException, keeping only the message.
 */
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using Obrefen.CalveLor.WFDBCommon;
using Obrefen.CalveLor.WFEvent;

namespace Obrefen.CalveLor.SharedClientAPI
{
	public class WFFactory
	{
		/// <summary>
		/// Cached proxy shared by every Obtain method; it is set on the first connect and cleared
		/// only by UnregisterServerListener.
		/// </summary>
		protected static IDBServer dbServer = null;
		/// <summary>
		/// Once any overload registers, later calls to every overload do nothing, even if they pass
		/// different settings.
		/// </summary>
		protected static bool isRegistered = false;
    /// <summary>
    /// Settings from registration; ObtainWFDBServer prefers its "WFDBServerURL" entry over the
    /// default client URL.
    /// </summary>
    private static Hashtable cfgParms = null;
		
		protected static void RegisterRemotingChannel()
		{
			if(!isRegistered)
			{
				try
				{
          RemotingConfiguration.Configure(WFClientConfig.GetRemotingConfigFile(), false);
				}
				catch(RemotingException re)
				{
					Logger.LogException(re);
				}
				// The flag is set even when Configure threw and the error was only logged, so a
				// failed default configuration is not retried.
				isRegistered = true;
			}
		}

    protected static void RegisterRemotingChannel(Hashtable parms)
    {
      if(!isRegistered)
			{
        String dbserverurl = (String)parms["WFDBServerURL"];
        String taskurl     = (String)parms["WFTaskMgrURL"];
        // Both URLs are required; a null value shows as nothing after its equals sign in the
        // message.
        if(dbserverurl == null || taskurl == null)
        {
          throw new Obrefen.CalveLor.SharedClientAPI.WFSharedClientException("WFDBServerURL="+dbserverurl+",WFTaskMgrURL="+taskurl);
        }
				try
				{
          			RemotingConfiguration.RegisterWellKnownClientType(typeof(IDBServer), dbserverurl);
          			RemotingConfiguration.RegisterWellKnownClientType(typeof(IWFTask), taskurl);

				}
        catch(Exception e)
        {
          throw new Obrefen.CalveLor.SharedClientAPI.WFSharedClientException(e.Message);
        }
				// Settings and flag are stored only after both types registered, so a failed
				// registration can be attempted again.
				cfgParms = parms;
        isRegistered = true;
      }
    }

    protected static void RegisterRemotingChannel(String cfgFile, Hashtable parms)
    {
      if(!isRegistered)
      {
				try
				{
          			RemotingConfiguration.Configure(cfgFile, false);
				}
				catch(Exception e)
				{
					throw new Obrefen.CalveLor.SharedClientAPI.WFSharedClientException(e.Message);
				}
				// As above, a failed Configure leaves the flag false so a later call can retry.
				cfgParms = parms;
				isRegistered = true;
      }
    }

		
		protected static void UnregisterRemotingChannel()
		{
			if(isRegistered)
			{
			}
		}

		public static void RegisterServerListener(WFClientEventData eventHandler)
		{
			try
			{
        // A config file path takes precedence; otherwise the app settings are used, and with no
        // settings the default remoting config file.
        String cfgPath = eventHandler.GetAppConfigFile();
        if(cfgPath == null)
        {
          // This assigns the shared cfgParms before the registered flag is checked, so it replaces
          // earlier settings even when the channel is already registered, and a null result clears
          // them.
          cfgParms = eventHandler.GetAppSettings();
          if(cfgParms == null)
          {
            RegisterRemotingChannel();
          }
          else
          {
            RegisterRemotingChannel(cfgParms);
          }
        }
        else
        {
          RegisterRemotingChannel(cfgPath, eventHandler.GetAppSettings());
        }
				// Publishes the handler under the URI "WFClientEventData" so remote callers can
				// reach it there.
				RemotingServices.Marshal(eventHandler,"WFClientEventData");
			}
			catch(Exception e)
			{
				throw new Obrefen.CalveLor.SharedClientAPI.WFSharedClientException(e.Message);
			}
		}

		public static void UnregisterServerListener(WFClientEventData eventHandler)
		{
			if(isRegistered)
			{
				// Clearing dbServer makes the next Obtain call connect again, possibly to another
				// host; isRegistered stays true, so the channel is not registered twice.
				RemotingServices.Disconnect(eventHandler);
				dbServer = null;
			}
		}

		public static void RegisterEventSubscription(WFEventType eventType, String sHostName, IChannelOperations ChannelOps)
		{
			try
			{
				// The subscription pairs the event type with this client's URL taken from
				// ChannelOps.
				IWFEventSubscription eventSubscription = new Obrefen.CalveLor.WFEvent.WFEventSubscription(eventType, WFClientConfig.GetClientUrl(ChannelOps));
				((IWFEventPublisher)ObtainWFDBServer(sHostName)).Subscribe(eventSubscription);
			}
			catch(Exception e)
			{
				throw new Obrefen.CalveLor.SharedClientAPI.WFSharedClientException(e.Message);
			}
		}

		public static void UnregisterEventSubscription(WFEventType eventType, String sHostName, IChannelOperations ChannelOps)
		{
			try
			{
				IWFEventSubscription eventSubscription = new Obrefen.CalveLor.WFEvent.WFEventSubscription(eventType, WFClientConfig.GetClientUrl(ChannelOps));
				((IWFEventPublisher)ObtainWFDBServer(sHostName)).Unsubscribe(eventSubscription);
			}
			catch(Exception e)
			{
				throw new Obrefen.CalveLor.SharedClientAPI.WFSharedClientException(e.Message);
			}
		}
		
		private static IDBServer ObtainWFDBServer(String sHostName)
		{
			// The cached proxy is returned whatever host name is passed.
			if(dbServer != null)
			{
				return dbServer;
			}
			try
			{
				// -- just for safety
				RegisterRemotingChannel();

        String qualifiedUrl = null;
        if(cfgParms != null)
        {
          qualifiedUrl = (String)cfgParms["WFDBServerURL"];
          // The whole URL is lowercased before every "localhost" is replaced, so its original
          // casing is lost; an empty host name leaves the URL unchanged, and a null one throws and
          // is wrapped.
          if(sHostName.Length > 0 && qualifiedUrl != null)
          {
            qualifiedUrl = qualifiedUrl.ToLower().Replace(@"localhost", sHostName);
          }
        }

        // Without settings or without that entry, WFClientConfig builds the URL for the host.
        if(qualifiedUrl == null)
        {
          qualifiedUrl = WFClientConfig.GetWFDBServerClientUrl(sHostName);
        }
        // Connect only builds a proxy; an unreachable server shows up on the first remote call,
        // where the Obtain methods catch the WebException.
        dbServer = RemotingServices.Connect(typeof(IDBServer), qualifiedUrl) as IDBServer;
				return dbServer;
			}
      catch(Exception e)
      {
				throw new Obrefen.CalveLor.SharedClientAPI.WFSharedClientException(e.Message);
			}
		}

		public static IJobCollection ObtainJobCollection(String sHostName)
		{
			try
			{
				// Both catch blocks keep only the message, so the original exception type and
				// stack trace are lost.
				IDBServer tmp = ObtainWFDBServer(sHostName);
				IJobCollection jc = tmp.ObtainJobCollection();
				return jc;
			}
			catch(System.Net.WebException wex)
			{
				throw new Obrefen.CalveLor.SharedClientAPI.WFSharedClientException(wex.Message);
			}
			catch(Exception e)
			{
				throw new Obrefen.CalveLor.SharedClientAPI.WFSharedClientException(e.Message);
			}
		}

		public static IServerCollection ObtainServerCollection(String sHostName)
		{
			try
			{
				IDBServer tmp = ObtainWFDBServer(sHostName);
				IServerCollection sc = tmp.ObtainServerCollection();
				return sc;
			}
			catch(System.Net.WebException wex)
			{
				throw new Obrefen.CalveLor.SharedClientAPI.WFSharedClientException(wex.Message);
			}
			catch(Exception e)
			{
				throw new Obrefen.CalveLor.SharedClientAPI.WFSharedClientException(e.Message);
			}
		}

		public static IPrinterCollection ObtainPrinterCollection(String sHostName)
		{
			try
			{
				IDBServer tmp = ObtainWFDBServer(sHostName);
				IPrinterCollection pc = tmp.ObtainPrinterCollection();
				return pc;
			}
			catch(System.Net.WebException wex)
			{
				throw new Obrefen.CalveLor.SharedClientAPI.WFSharedClientException(wex.Message);
			}
			catch(Exception e)
			{
				throw new Obrefen.CalveLor.SharedClientAPI.WFSharedClientException(e.Message);
			}
		}

		public static IWorkflowCollection ObtainWorkflowCollection(String sHostName)
		{
			try
			{
				IDBServer tmp = ObtainWFDBServer(sHostName);
				IWorkflowCollection wfc = tmp.ObtainWorkflowCollection();
				return wfc;
			}
			catch(System.Net.WebException wex)
			{
				throw new Obrefen.CalveLor.SharedClientAPI.WFSharedClientException(wex.Message);
			}
			catch(Exception e)
			{
				throw new Obrefen.CalveLor.SharedClientAPI.WFSharedClientException(e.Message);
			}
		}

		public static IWFDefTaskSettingCollection ObtainWFModuleCollection(String sHostName)
		{
			try
			{
				IDBServer tmp = ObtainWFDBServer(sHostName);
				IWFDefTaskSettingCollection mc = tmp.ObtainWFModuleCollection();
				return mc;
			}
			catch(System.Net.WebException wex)
			{
				throw new Obrefen.CalveLor.SharedClientAPI.WFSharedClientException(wex.Message);
			}
			catch(Exception e)
			{
				throw new Obrefen.CalveLor.SharedClientAPI.WFSharedClientException(e.Message);
			}
		}

		public static IHotFolderCollection ObtainHotFolderCollection(String sHostName)
		{
			try
			{
				IDBServer tmp = ObtainWFDBServer(sHostName);
				IHotFolderCollection mc = tmp.ObtainHotFolderCollection();
				return mc;
			}
			catch(System.Net.WebException)
			{
				// Here, unlike most Obtain methods, a WebException is replaced by a fixed message
				// rather than its own text.
				throw new Obrefen.CalveLor.SharedClientAPI.WFSharedClientException("Unable to communicate with WFDBServer -- Is it running?!");
			}
			catch(Exception e)
			{
				throw new Obrefen.CalveLor.SharedClientAPI.WFSharedClientException(e.Message);
			}
		}

    public static IWFSystem ObtainWFSystem(String sHostName)
    {
      try
      {
        IDBServer system = ObtainWFDBServer(sHostName);
        IWFSystem systemIF = system.ObtainWFSystem();
        return systemIF;
      }
			catch(System.Net.WebException)
			{
				// Same fixed message as for hot folders when the server cannot be reached.
				throw new Obrefen.CalveLor.SharedClientAPI.WFSharedClientException("Unable to communicate with WFDBServer -- Is it running?!");
			}
			catch(Exception e)
			{
				throw new Obrefen.CalveLor.SharedClientAPI.WFSharedClientException(e.Message);
			}
    }

		public static IChannelOperations ObtainChannelOperations()
		{
			// A new ChannelOperations is created on each call; nothing is cached.
			IChannelOperations ChannelOps = new ChannelOperations();
			return ChannelOps;
		}

    public static IReportCollection ObtainReportCollection(String sHostName)
    {
      try
      {
        IDBServer report = ObtainWFDBServer(sHostName);
        IReportCollection reportIF = report.ObtainReportCollection();
        return reportIF;
      }
      catch(System.Net.WebException wex)
      {
        throw new Obrefen.CalveLor.SharedClientAPI.WFSharedClientException(wex.Message);
      }
      catch(Exception e)
      {
        throw new Obrefen.CalveLor.SharedClientAPI.WFSharedClientException(e.Message);
      }
    }
    
	}
}
