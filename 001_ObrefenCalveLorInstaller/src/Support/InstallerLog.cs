/*
 * Writes one run's log to a file named by the run's start minute and its kind. It tries the logs
 * folder, then the temp folder, and drops every line when neither opens. Each line goes through
 * one locked method that adds a millisecond time stamp and the managed thread id, so lines from
 * different threads stay whole. The remaining methods dump the machine, drives, network, culture,
 * environment and the installation registry key, each under a header line; the drive, network and
 * registry dumps catch their own failures and log them.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using Microsoft.Win32;

namespace Obrefen.CalveLor.Installer.Support
{
    /// <summary>
    /// The log of one installer run: "&lt;time prefix&gt;.&lt;kind&gt;.log" in the logs folder, every line
    /// time-stamped. The time prefix is what the log cleanup compares and sorts by, so it has a
    /// fixed length of 16 characters and sorts in time order.
    /// </summary>
    public class InstallerLog
    {
        /// <summary>
        /// Held for each single line, so concurrent writers cannot mix their text within a line.
        /// </summary>
        private readonly object sync = new object();
        /// <summary>
        /// Captured once, so the file name and TimePrefix always agree.
        /// </summary>
        private readonly DateTime timePrefix = DateTime.Now;
        private readonly StreamWriter writer;

        /// <summary>
        /// Opens the log of this run; kind is "Install" or "Remove". Never throws: if the logs
        /// folder cannot be written, the log goes to the temp folder, and failing that, nowhere.
        /// </summary>
        public InstallerLog(string kind)
        {
            // Uses the invariant culture so digits and separators are fixed; for example,
            // 2024-05-17_14-03.Install.log.
            string fileName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}.log", TimePrefix.ToString(PrefixFormat, CultureInfo.InvariantCulture), kind);
            // Folders are tried in order, and the first one that opens wins.
            foreach (string folder in new string[] { GlobalData.Instance.LogsDirectory, Path.GetTempPath() })
            {
                try
                {
                    Directory.CreateDirectory(folder);
                    // Append mode: a second run of the same kind in the same minute adds to the
                    // same file.
                    writer = new StreamWriter(Path.Combine(folder, fileName), true);
                    // Flushes each line, so the log is complete even if the process ends abruptly.
                    writer.AutoFlush = true;
                    break;
                }
                catch (Exception)
                {
                    // Leaves no writer after a failed folder, so when both fail, WriteLine drops
                    // every line.
                    writer = null;
                }
            }
        }

        /// <summary>
        /// Start time of the run, the time in the log's name.
        /// </summary>
        public DateTime TimePrefix
        {
            get { return timePrefix; }
        }

        /// <summary>
        /// Format of the time prefix, e.g. 2024-05-17_14-03.
        /// </summary>
        public string PrefixFormat
        {
            get { return "yyyy-MM-dd_HH-mm"; }
        }

        public void WriteLine(string text)
        {
            lock (sync)
            {
                if (writer != null)
                {
                    // Thread id right-aligned in two columns, e.g. "[ 1]".
                    writer.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} [{1,2}] {2}", DateTime.Now, System.Threading.Thread.CurrentThread.ManagedThreadId, text);
                }
            }
        }

        public void WriteLine(string format, params object[] args)
        {
            // Arguments are formatted with the invariant culture; the result goes to the
            // single-text overload, which does no further formatting.
            WriteLine(string.Format(CultureInfo.InvariantCulture, format, args));
        }

        public void TraceEnter(MethodBase method)
        {
            WriteLine("Enter: {0}.{1}", method.DeclaringType.Name, method.Name);
        }

        public void TraceExit(MethodBase method)
        {
            // The extra space lines Exit up with Enter.
            WriteLine("Exit:  {0}.{1}", method.DeclaringType.Name, method.Name);
        }

        public void TraceExit(MethodBase method, object result)
        {
            WriteLine("Exit:  {0}.{1} = {2}", method.DeclaringType.Name, method.Name, result);
        }

        public void LogSystemInfo()
        {
            WriteLine("----- System -----");
            WriteLine("OS: {0}, 64-bit: {1}, CLR: {2}", Environment.OSVersion, Environment.Is64BitOperatingSystem, Environment.Version);
            WriteLine("Machine: {0}, User: {1}\\{2}, Processors: {3}", Environment.MachineName, Environment.UserDomainName, Environment.UserName, Environment.ProcessorCount);
            WriteLine("Command line: {0}", Environment.CommandLine);
        }

        public void LogDriveInfo()
        {
            WriteLine("----- Drives -----");
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                try
                {
                    // Integer division by 1048576 gives whole megabytes, truncated; 5,000,000,000
                    // bytes shows as 4,768 MB.
                    WriteLine("{0} {1} {2}: {3:N0} MB free of {4:N0} MB", drive.Name, drive.DriveType, drive.DriveFormat, drive.AvailableFreeSpace / 1048576, drive.TotalSize / 1048576);
                }
                catch (Exception Ex)
                {
                    // A drive that is not ready throws on its format or sizes; it still gets a
                    // line, and the loop goes on.
                    WriteLine("{0} {1}: {2}", drive.Name, drive.DriveType, Ex.Message);
                }
            }
        }

        public void LogNetworkInfo()
        {
            WriteLine("----- Network -----");
            // One catch covers the whole listing, so a failure ends it at that point.
            try
            {
                WriteLine("Host: {0}", Dns.GetHostName());
                foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
                {
                    foreach (UnicastIPAddressInformation address in adapter.GetIPProperties().UnicastAddresses)
                    {
                        WriteLine("{0} ({1}, {2}): {3}", adapter.Name, adapter.NetworkInterfaceType, adapter.OperationalStatus, address.Address);
                    }
                }
            }
            catch (Exception Ex)
            {
                // Concatenated text takes the single-text overload, so braces in the message are
                // not read as format items.
                WriteLine("INFO: " + Ex.Message);
            }
        }

        public void LogRegionCultureInfo()
        {
            WriteLine("----- Region and culture -----");
            WriteLine("Culture: {0}, UI culture: {1}, Time zone: {2}", CultureInfo.CurrentCulture.Name, CultureInfo.CurrentUICulture.Name, TimeZoneInfo.Local.Id);
        }

        public void LogEnvironmentVariables()
        {
            WriteLine("----- Environment -----");
            // Sorted so the dump has a stable order.
            ArrayList names = new ArrayList(Environment.GetEnvironmentVariables().Keys);
            names.Sort();
            foreach (string name in names)
            {
                WriteLine("{0}={1}", name, Environment.GetEnvironmentVariable(name));
            }
        }

        /// <summary>
        /// Logs the values of the product's installation key, if there is one.
        /// </summary>
        public void RegistryDump()
        {
            // The same key that Finish writes and deletes.
            const string installationKey = @"Software\Obrefen\Documents On Demand\CurrentVersion\Installation";
            WriteLine("----- Registry: HKLM\\{0} -----", installationKey);
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(installationKey))
                {
                    // A missing key yields an empty list, so only the header line is logged.
                    foreach (string name in key == null ? new string[0] : key.GetValueNames())
                    {
                        WriteLine("{0} = {1}", name, key.GetValue(name));
                    }
                }
            }
            catch (Exception Ex)
            {
                WriteLine("INFO: " + Ex.Message);
            }
        }
    }
}
