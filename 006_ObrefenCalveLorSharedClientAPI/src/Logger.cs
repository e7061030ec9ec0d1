using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using Obrefen.CalveLor.WFCommon;

namespace Obrefen.CalveLor.SharedClientAPI
{
	/// <summary>
	/// Log of the shared client API, written through the WFCommon Tracer so its lines share the
	/// Tracer's format and rotation. The level comes from the switch "wfSharedClientSwitch" of the
	/// program's .config (default Error), the file from the appSetting SharedClientLogFile
	/// (default SharedClientAPI.log in the program's folder).
	/// </summary>
	public static class Logger
	{
		public static TraceSwitch wfSharedClientSwitch = new TraceSwitch("wfSharedClientSwitch", "Shared client API", "Error");

		public static string sharedClientLogFile = ConfigurationManager.AppSettings["SharedClientLogFile"] ??
			Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SharedClientAPI.log");

		public static void LogException(Exception ex)
		{
			Tracer.TraceException(wfSharedClientSwitch, sharedClientLogFile, ex);
		}

		public static void LogError(string error)
		{
			Tracer.TraceError(wfSharedClientSwitch, sharedClientLogFile, error);
		}

		public static void TraceInformation(string info)
		{
			Tracer.TraceInformation(wfSharedClientSwitch, sharedClientLogFile, info);
		}
	}
}
