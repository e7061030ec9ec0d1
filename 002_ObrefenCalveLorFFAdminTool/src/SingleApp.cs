using System;
using System.Diagnostics;
using System.IO;

namespace Obrefen.CalveLor.SharedClientUI
{
	/// <summary>
	/// Keeps one copy of the tool running. Named mutexes do not reach across processes under Mono, so
	/// the running copy writes its process id to a file in the temp folder.
	/// </summary>
	public static class SingleApp
	{
		private static string PidFile
		{
			get { return Path.Combine(Path.GetTempPath(), "FFAdminTool.pid"); }
		}

		/// <summary>
		/// True when the pid file names another live FFAdminTool process. Otherwise this process takes
		/// the file over and the result is false, also on later calls in the same process.
		/// </summary>
		public static bool ShowRunningInstance()
		{
			int self = Process.GetCurrentProcess().Id;
			int other;
			if (File.Exists(PidFile) && int.TryParse(File.ReadAllText(PidFile).Trim(), out other)
				&& other != self && IsToolProcess(other))
			{
				return true;
			}
			File.WriteAllText(PidFile, self.ToString());
			return false;
		}

		private static bool IsToolProcess(int pid)
		{
			string cmdline = "/proc/" + pid + "/cmdline";
			try
			{
				if (File.Exists(cmdline))
				{
					return File.ReadAllText(cmdline).IndexOf("FFAdminTool", StringComparison.OrdinalIgnoreCase) >= 0;
				}
				return !Process.GetProcessById(pid).HasExited;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
