// Stand-in for the workflow database server "WFDBServer" (not in the tree), the .NET Remoting
// server that 006 (SharedClientAPI) is the client of: `mono WFDBServer.exe <port>` serves IDBServer
// and its collections as the singleton tcp://127.0.0.1:<port>/wfdbserver, keeps jobs, workflows,
// hot folders, servers, printers and system values in <install>/WFDB/WFDBServer.dat, sends events to
// the subscribers and keeps task-progress records for ClientEventWrp.
using System;
using System.Collections;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using obrefen.dgpcmncs.core.tools;

namespace Obrefen.CalveLor.WFDBServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port;
			if (args.Length != 1 || !int.TryParse(args[0], out port))
			{
				Console.Error.WriteLine("usage: mono WFDBServer.exe <port>");
				return 2;
			}
			// the object is published before the port opens, so a client that connects finds it
			string file = Path.Combine(Path.Combine(Config.GetInstallationDirectory(), "WFDB"), "WFDBServer.dat");
			RemotingServices.Marshal(new DBServer(new Store(file)), "wfdbserver");

			IDictionary props = new Hashtable();
			props["port"] = port;
			props["bindTo"] = "127.0.0.1";
			BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
			serverProvider.TypeFilterLevel = TypeFilterLevel.Full;
			ChannelServices.RegisterChannel(new TcpChannel(props, new BinaryClientFormatterSinkProvider(), serverProvider), false);
			Console.WriteLine("WFDBServer: tcp://127.0.0.1:{0}/wfdbserver, data {1}", port, file);
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
