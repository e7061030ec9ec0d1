using System;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;

namespace Obrefen.CalveLor.Rms
{
	/// <summary>
	/// Summary description for Utils.
	/// </summary>
	public class Utils
	{
		private const string RMS_DIRECTORY = "rms";
		private const string RMS_TEMP_DIRECTORY = "rmstemp";

		public Utils()
		{
		}

		public static string GetInstallDirectory()
		{
			return obrefen.dgpcmncs.core.tools.Config.GetInstallationDirectory();
		}

		public static string GetConfigDirectory()
		{
			// Plain concatenation keeps the trailing separator callers append file names to; if
			// the install directory ends in a separator the result has a double one.
			return Utils.GetInstallDirectory() + "\\rms\\config\\";
		}

		public static string GetUserDataDirectory()
		{
			return GetInstallDirectory() + "\\userData\\";
		}

		public static string GetConnectorDirectory()
		{
			return Utils.GetInstallDirectory() + "\\connectors\\";
		}

		public static string GetRmsInstallDirectory()
		{
			// Unlike GetConfigDirectory this uses Path.Combine and has no trailing separator.
			return Path.Combine(GetInstallDirectory(), RMS_DIRECTORY);
		}

		public static string GetRmsTempDirectory()
		{
			string rmsTempDirectory =
				Path.Combine(GetInstallDirectory(), RMS_TEMP_DIRECTORY);
			// The folder is created on first use, so callers can always write into the returned
			// path; creation failures propagate.
			if (!Directory.Exists(rmsTempDirectory))
			{
				Directory.CreateDirectory(rmsTempDirectory);
			}
			return rmsTempDirectory;
		}

		public static string GetConfigPropertyValue(string PropertyToGet)
		{
			string strReturnvalue = null;
			try
			{
				obrefen.dgpcmncs.core.tools.Properties propObrefen = new obrefen.dgpcmncs.core.tools.Properties();
				string strConfigFileName = Utils.GetConfigDirectory() + @"RMSServer.properties";
				// The file is read again on every call, so edits take effect without a restart.
				propObrefen.ReadFile(strConfigFileName, 1);
				strReturnvalue = propObrefen.GetProperty(PropertyToGet);
			}
			catch (Exception e)
			{
				// Any failure, including a missing file, is logged and turns into a null return,
				// so callers cannot tell a missing property from an unreadable file.
				LogException(e);
			}
			return strReturnvalue;
		}


		public static void InitializeEventLog()
		{
			// Create an empty custom event sources
			// during the installation process so that 
			// the other applications, services that log to 
			// it don't have to wait for lengthy timeout
			// periods when this is not yet set up (e.g. by
			// an internally invoked process)

			// Make changes to the registry for the service, events etc.
			if (!EventLog.SourceExists("RMS"))
			{
				RegistryKey machine = Registry.LocalMachine;
				RegistryKey subKey = machine.OpenSubKey(
					"SYSTEM\\CurrentControlSet\\Services\\Eventlog\\RepositoryService", 
					true);
				if (subKey != null)
				{
					object value = subKey.GetValue("CustomSD");
					if (value != null)
					{
						string sValue = value as string;
						if (sValue != null)
						{
							// Update the value specified in the CustomSD if exists with the 
							// intended permissions needed for us to work with registry properly
							sValue = sValue.Replace("(D;;0xf0007;;;BG)", "(A;;0xf0003;;;BG)");
							subKey.SetValue("CustomSD",sValue);
						}
					}
					// Esp. in cases when existing events (logged under "Application" category
					// for instance) are leading to multiple log entries into the event log
					// with different categories but not the RMS category, we will do a 
					// reset on the value to ensure that there is only one entry point
					// (this in addition to the check above on the CustomSD)
					subKey.SetValue("Retention", 0);  // Ensure log is not retention in days and that it is limited in number of log
				}
			}
			// Checked again because the block above changes registry values only and does not
			// create the source.
			if (!EventLog.SourceExists("RMS"))
			{
				// Create an empty RMS source
				EventLog.CreateEventSource("RMS", "RepositoryService");
			}
			// The test-runner sources are put in the same log so their writes do not fall back to
			// another log.
			if (!EventLog.SourceExists("nunit-console"))
			{
				EventLog.CreateEventSource("nunit-console", "RepositoryService");
			}
			if (!EventLog.SourceExists("nunit-gui"))
			{
				EventLog.CreateEventSource("nunit-gui", "RepositoryService");
			}
			// Also make sure that the 512K byte limit is enforced from hereon
			RegistryKey subKey2 = Registry.LocalMachine.OpenSubKey(
				"SYSTEM\\CurrentControlSet\\Services\\Eventlog\\RepositoryService", 
				true);
			if (subKey2 != null)
			{
				subKey2.SetValue("Retention", 0);  // Ensure log is not retention in days and that it is limited in number of log
				// 524288 is 512 × 1024 bytes.
				subKey2.SetValue("MaxSize", 524288);  // Ensure that the log file size is set to max 512K bytes
			}
		}

		private static void LogAnEvent(string message, EventLogEntryType type)
		{
			// Time and thread are added because entries from concurrent threads otherwise cannot
			// be told apart.
			string fullMessage = "Current time:" + DateTime.Now.ToString() + Environment.NewLine +
				"Current thread:" + AppDomain.GetCurrentThreadId() + Environment.NewLine;
			fullMessage += message;
			// Writing to a source needs that source to be registered for this log;
			// InitializeEventLog does that.
			EventLog eventLog1 = new EventLog("RepositoryService");
			eventLog1.Source = "RMS";
			// Write an entry to the event log.    
			try
			{
				eventLog1.WriteEntry(fullMessage, type);
			}
			catch (Exception ex)
			{
				obrefen.dgpcmncs.core.diagnostics.CommonLogger.LogError("LogAnError exception:" + ex.ToString());
				
				// Ensure that on failure we retry writing to the log once more
				// If it fails again, simply swallow the exception (as we do not want 
				// any such exceptions to result in the exception we are currently 
				// trapping)
				RegistryKey subKey = Registry.LocalMachine.OpenSubKey(
					"SYSTEM\\CurrentControlSet\\Services\\Eventlog\\RepositoryService", 
					true);
				if (subKey != null)
				{
					subKey.SetValue("Retention", 0);  // Ensure log is not retention in days and that it is limited in number of log
					subKey.SetValue("MaxSize", 524288);  // Ensure that the log file size is set to max 512K bytes
				}
				try
				{
					// A second failure is only recorded by CommonLogger and is never thrown, so
					// logging never raises to the caller.
					eventLog1.WriteEntry(fullMessage, type);
				}
				catch (Exception ex2)
				{
					obrefen.dgpcmncs.core.diagnostics.CommonLogger.LogError("LogAnError 2nd try exception:" + ex2.ToString());
				}
			}
		}

		/// <summary>
		/// Logs the given exception with stack trace as an error to the RMS event log.
		/// </summary>
		public static void LogException(System.Exception exception)
		{
			LogAnEvent(exception.ToString(), EventLogEntryType.Error);
		}

		/// <summary>
		/// Logs the given message as an error to the RMS event log.  
		/// </summary>
		public static void LogError(string errorMessage)
		{
			LogAnEvent(errorMessage, EventLogEntryType.Error);
		}

		/// <summary>
		/// Logs the given message as a warning to the RMS event log.  
		/// </summary>
		public static void LogWarning(string warningMessage)
		{
			LogAnEvent(warningMessage, EventLogEntryType.Warning);
		}
		/// <summary>
		/// Logs the given message as information to the RMS event log.  
		/// </summary>
		public static void LogInformation(string infoMessage)
		{
			LogAnEvent(infoMessage, EventLogEntryType.Information);
		}
	}
}
