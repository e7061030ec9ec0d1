// Stand-in for the Process Manager's Windows services (not in the tree). The one Process Manager
// service here is the workflow server stand-in, run as `mono <WFDBServerExe> <WFDBServerPort>`
// (appSettings of the tool; a relative exe path is taken from the tool's folder; port default 8085).
// Like a service it is stopped whoever started it: the process running that exe on that port.
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Obrefen.CalveLor.Logging;

namespace Obrefen.CalveLor.Administration
{
	public enum ConfigType { CALVELOR }

	/// <summary>
	/// Starts and stops the Process Manager services of a configuration.
	/// </summary>
	public class ServiceManager
	{
		private static readonly CommonLogger2 _logger = new CommonLogger2(typeof(ServiceManager));

		private static int Port
		{
			get
			{
				string port = ConfigurationManager.AppSettings["WFDBServerPort"];
				return String.IsNullOrEmpty(port) ? 8085 : int.Parse(port);
			}
		}

		/// <summary>
		/// Starts the workflow server unless something answers on its port, and waits until it answers.
		/// Without a WFDBServerExe setting nothing is started; a server that does not come up throws.
		/// </summary>
		public void StartServices(ConfigType configType)
		{
			_logger.TraceEntry("StartServices", "configType: {0}", configType);
			string exe = Exe("StartServices");
			if (exe == null)
			{
				return;
			}
			if (!Answers())
			{
				exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe);
				if (!File.Exists(exe))
				{
					throw new FileNotFoundException("The workflow server is not installed.", exe);
				}
				ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + Port);
				info.UseShellExecute = false;
				using (Process server = Process.Start(info))
				{
					for (int wait = 0; !Answers(); wait++)
					{
						if (server.WaitForExit(250) || wait == 120)
						{
							throw new InvalidOperationException("The workflow server did not start on port " + Port + ".");
						}
					}
				}
			}
			_logger.TraceExit("StartServices");
		}

		/// <summary>
		/// Stops the workflow server: every process that runs the WFDBServerExe file on its port. Without
		/// that setting nothing is stopped; a port that still answers throws.
		/// </summary>
		public void StopServices(ConfigType configType)
		{
			_logger.TraceEntry("StopServices", "configType: {0}", configType);
			string exe = Exe("StopServices");
			if (exe == null)
			{
				return;
			}
			string name = Path.GetFileName(exe.Replace('\\', '/'));
			foreach (string process in Directory.GetDirectories("/proc"))
			{
				int pid;
				string[] args;
				try
				{
					args = File.ReadAllText(Path.Combine(process, "cmdline")).Split('\0');
				}
				catch (IOException)
				{
					continue;
				}
				int at = Array.FindIndex(args, arg => Path.GetFileName(arg) == name);
				if (int.TryParse(Path.GetFileName(process), out pid) && at >= 0 && at + 1 < args.Length && args[at + 1] == Port.ToString())
				{
					using (Process server = Process.GetProcessById(pid))
					{
						server.Kill();
					}
				}
			}
			for (int wait = 0; Answers(); wait++)
			{
				if (wait == 40)
				{
					throw new InvalidOperationException("The workflow server on port " + Port + " could not be stopped.");
				}
				Thread.Sleep(250);
			}
			_logger.TraceExit("StopServices");
		}

		/// <summary>
		/// The WFDBServerExe setting; null, logged, when there is none.
		/// </summary>
		private static string Exe(string method)
		{
			string exe = ConfigurationManager.AppSettings["WFDBServerExe"];
			if (String.IsNullOrEmpty(exe))
			{
				_logger.LogError(method, "No WFDBServerExe setting: the workflow server is left as it is");
				return null;
			}
			return exe;
		}

		private static bool Answers()
		{
			using (TcpClient client = new TcpClient())
			{
				try
				{
					client.Connect(IPAddress.Loopback, Port);
					return true;
				}
				catch (SocketException)
				{
					return false;
				}
			}
		}
	}
}
