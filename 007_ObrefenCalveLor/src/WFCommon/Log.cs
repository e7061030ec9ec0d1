/*
 * Keeps one process-wide logger that sends each message to up to three sinks: the console, a log
 * file and a Windows event log. The constructor works out the file path, renames any existing file
 * to a .log.bak backup, opens a fresh writer, and registers the event source if it is missing.
 * Write methods put a timestamp and the managed thread id in front of the text. Then, under
 * writeLock, they send it to each sink whose flag is set; the Debug property turns console and
 * file output on or off together. Error writes take their own path and reach any open writer
 * whatever the file flag. Shutdown closes the writer and the event log.
 */
using System;
using System.Xml;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Configuration;
using obrefen.dgpcmncs.core.tools;

namespace Obrefen.CalveLor.WFCommon
{
    class Log:Tracer
    {
        /// <summary>
        /// Volatile so that a thread reading the field outside the lock in Instance sees either
        /// null or a fully built Log, which double-checked locking depends on.
        /// </summary>
        protected static volatile Log instance = null;
        protected static object instanceLock = new object();
        // Log messages are written to the console if this is set
        protected bool debug = false;
        // Log messages are sent to the event log if this is set
        protected bool logToEventLog = false;
        // Write error messages to the event log (always written to the debug log)
        protected bool logErrorsToEventLog = false;
        // Log messages are written to the log file if this is set
        protected bool logToFile = false;
        // Log file path values
        protected string DEFAULT_LOG_FILENAME = ConfigurationManager.AppSettings.Get("LogFileName");
        /// <summary>
        /// Joined onto the executable's directory in GetLogFilePath. Path.Combine returns its
        /// second argument alone when that argument is rooted, so an absolute installation
        /// directory replaces the executable directory.
        /// </summary>
        protected string DEFAULT_LOG_DIRECTORY = Config.GetInstallationDirectory() + "\\Logs";
        protected string logFilePath = null;
        // Debug log StreamWriter
        protected StreamWriter debugSW = null;
        // Synchronizes writes to any of the output streams so all output is serialized
        protected readonly object writeLock = new object();
        // The eventlog instance
        private EventLog eventLog = new EventLog();
        // Synchronizes writes to the eventLog
        protected readonly object eventLogLock = new object();

        public static Log Instance
        {
            get
            {
                // The unlocked check skips the lock on every call after creation. The second check
                // inside the lock stops two threads that both saw null from each running the
                // constructor, which backs up and reopens the same file.
                if (instance == null)
                {
                    lock (instanceLock)
                    {
                        if (instance == null)
                        {
                            instance = new Log();
                        }
                    }
                }
                return instance;
            }
        }

        public virtual bool Debug
        {
            get
            {
                return debug;
            }

            // Order matters: the DISABLED notice is written before the flags are cleared, so it
            // still reaches the console and file, and the ENABLED notice is written after they are
            // set. This property switches file logging together with console output, so it offers
            // no file-only setting.
            set
            {

                if (!value)
                {
                    // Debugging is getting turned off; output notification
                    WriteLine("[Log]: Debugging DISABLED");
                }
                debug = value;
                logToFile = value;
                if (debug)
                {
                    // Debugging is getting set; output notification
                    WriteLine("[Log]: Debugging ENABLED");
                }
            }
        }

        public virtual bool ErrorsToEventLog
        {
            get
            {
                return logErrorsToEventLog;
            }

            set
            {
                logErrorsToEventLog = value;
                if (logErrorsToEventLog)
                {
                    WriteLine("[Log]: Writing of errors to Event Log ENABLED");
                }
                else
                {
                    WriteLine("[Log]: Writing of errors to Event Log DISABLED");
                }
            }
        }

        /// <summary>
        /// Private constructor ensures only one Log object in the program
        /// </summary>
        private Log()
        {
            // Get the path to the log file and open it
            logFilePath = GetLogFilePath();
            // The backup must come first: the writer opens with append set to false, so it would
            // otherwise wipe the previous run's log.
            if (logFilePath != null)
            {
                BackupLogFile(logFilePath);
                CreateLogFile(logFilePath);
            }

            // Configure the eventlog and its source
            string eventSourceName = ConfigurationManager.AppSettings.Get("EventLogSource");
            string eventLogName = ConfigurationManager.AppSettings.Get("EventLogName");
            // Registering a source usually needs administrative rights. Nothing here is caught, so
            // a failure escapes from Instance, instance stays null, and the next call tries again.
            if (!EventLog.SourceExists(eventSourceName)) 
            {
                EventLog.CreateEventSource(eventSourceName, eventLogName);
            }
            lock (eventLogLock)
            {
                eventLog.Source = eventSourceName;
                eventLog.Log = eventLogName;
            }
        }

        /// <summary>
        /// Returns the path to the log file
        /// </summary>
        /// <returns></returns>
        protected virtual string GetLogFilePath()
        {
            // Builds the path in three steps: the executable's directory with a trailing
            // separator, that joined with DEFAULT_LOG_DIRECTORY (created if missing), then the
            // configured LogFileName. For an executable in C:\App the first step gives C:\App\. A
            // missing LogFileName setting yields null, which StringBuilder.Append adds as nothing,
            // so only the directory path is left.
            string dirPath = Application.ExecutablePath;
            string loc = Path.GetDirectoryName(dirPath);
            StringBuilder test = new StringBuilder(Path.GetDirectoryName(dirPath));
            if (!loc.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                test.Append(Path.DirectorySeparatorChar);
            }
            test = new StringBuilder(Path.Combine(test.ToString(), DEFAULT_LOG_DIRECTORY));
            String result_directory = test.ToString();

            if (!Directory.Exists(result_directory))
            {
                Directory.CreateDirectory(result_directory);
            }

             
            if (!result_directory.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                test.Append(Path.DirectorySeparatorChar);
            }
            test.Append(DEFAULT_LOG_FILENAME);
            return test.ToString();
        }

        /// <summary>
        /// Opens the log file
        /// </summary>
        /// <param name="logFilePath"></param>
        protected virtual void CreateLogFile(string logFilePath)
        {
            try
            {
                // The literal path stdout opens no writer, so file output stays off while console
                // output keeps working.
                if (!logFilePath.Equals("stdout"))
                {
                    debugSW = new StreamWriter(logFilePath, false);
                }
            }
            catch (Exception e)
            {
                
                // On failure the writer stays null, and the main write paths check it before
                // writing, so logging goes on without a file.
                Console.Error.WriteLine("[Log]: CreateLogFile(): Caught {0}: Unable to open log file: {1}\n{2}",
                    e.GetType(), logFilePath, e.StackTrace);
                debugSW = null;
            }
        }

        /// <summary>
        /// Moves existing log file to a temporary section
        /// </summary>
        /// <param name="logFilePath"></param>
        protected virtual void BackupLogFile(string logFilePath)
        {
            // Rename any existing log file
            if (File.Exists(logFilePath))
            {
                // ChangeExtension replaces only the last extension, so app.log becomes
                // app.log.bak, and a name with no extension such as app also becomes app.log.bak.
                string bakFilePath = Path.ChangeExtension(logFilePath, ".log.bak");
                try
                {
                    // File.Move fails when the destination exists, so the old backup is deleted
                    // first; only one earlier run is kept.
                    if (File.Exists(bakFilePath))
                    {
                        File.Delete(bakFilePath);
                    }
                    File.Move(logFilePath, bakFilePath);
                }
                catch (Exception e)
                {
                    
                    // If the rename fails the old file stays where it is, and CreateLogFile then
                    // overwrites it.
                    Console.Error.WriteLine(
                        "[Log]: BackupLogFile(): Caught {0}: Unable to create back-up log file: {1}\n{2}",
                        e.GetType(), bakFilePath, e.StackTrace);
                }
            }
        }

        public virtual void Shutdown()
        {
            // Close the debug log
            if (debugSW != null)
            {
                debugSW.Close();
            }

            // Close the event log
            lock (eventLogLock)
            {
                if (eventLog != null)
                {
                    eventLog.Close();
                }
            }
        }

        /// <summary>
        /// Returns the current timestamp
        /// </summary>
        protected virtual string GetTimestamp() {
            StringBuilder buf = new StringBuilder();
            DateTime now = DateTime.Now;
            // Gives the culture's short date, then hours, minutes and seconds padded to two digits
            // and milliseconds to three, plus a trailing space. For example, 9:05:03 with 7 ms
            // becomes 09:05:03.007. DateTime.Hour runs 0 to 23, so the clock is 24-hour.
            buf.AppendFormat("{0} {1:D2}:{2:D2}:{3:D2}.{4:D3} ",
                now.ToShortDateString(),
                now.Hour,
                now.Minute,
                now.Second,
                now.Millisecond);
            return buf.ToString();
        }

        protected virtual string GetCurrentThread() {
            StringBuilder sb = new StringBuilder("Thread-");
            int tid = Thread.CurrentThread.ManagedThreadId;
            sb.Append(tid);
            sb.Append(": ");
            return sb.ToString();
        }

        /// <summary>
        /// AppendFormat parses braces even when args is empty, so a format holding a lone { or }
        /// throws FormatException. The sink calls below pass the finished message as the argument
        /// to "{0}", which keeps its braces from being parsed a second time.
        /// </summary>
        protected virtual string BuildLogMessage(string format, params object[] args) {
            StringBuilder message = new StringBuilder();
            message.Append(GetTimestamp());
            message.Append(GetCurrentThread());
            message.AppendFormat(format, args);
            return message.ToString();
        }


        /// <summary>
        /// Writes only the exception's stack trace, not its type or message, and the console copy
        /// goes to standard error.
        /// </summary>
        public virtual void PrintStackTrace(Exception e) {
            StringBuilder message = new StringBuilder();
            message.Append(GetTimestamp());
            message.Append(GetCurrentThread());
            message.Append(e.StackTrace);

            lock (writeLock)
            {
                if (debug)
                {
                    Console.Error.WriteLine(message.ToString());
                }
                if (logToFile && debugSW != null)
                {
                    debugSW.WriteLine(message.ToString());
                    debugSW.Flush();
                }
                if (logToEventLog)
                {
                    WriteLineToEventLog("{0}", message.ToString());
                }
            }
        }


        /// <summary>
        /// The console gets no line break, so back-to-back Write calls run together on one line.
        /// The file gets format and args directly, without the timestamp and thread prefix. The
        /// event log gets the full message as its own entry.
        /// </summary>
        public virtual void Write(string format, params object[] args) {
            string message = BuildLogMessage(format, args);
            lock (writeLock)
            {
                if (debug)
                {
                    Console.Write(message);
                }
                if (logToFile && debugSW != null)
                {
                    debugSW.Write(format, args);
                    debugSW.Flush();
                }
                if (logToEventLog)
                {
                    WriteLineToEventLog("{0}", message);
                }
            }
        }

        public virtual void WriteLine(string format, params object[] args) {
            string message = BuildLogMessage(format, args);
            lock (writeLock)
            {
                WriteLineToConsole("{0}", message);
                WriteLineToDebugLog("{0}", message);
                if (logToEventLog)
                {
                    WriteLineToEventLog("{0}", message);
                }
            }
        }

		/// <summary>
		/// Writes the the debug window with an optional preceding message
		/// </summary>
		/// <param name="s"></param>
		/// <param name="xmlDoc"></param>
        public virtual void WriteLineWithXmlDocument(string s, XmlDocument xmlDoc) {
			// In the file branch, WriteLine takes writeLock again on the same thread; Monitor
			// locks are reentrant, so this does not deadlock. The label s reaches the console only
			// through that call, so with file logging off the console shows the XML alone. Nothing
			// goes to the event log.
			lock (writeLock)
			{
				if (debug)
				{
					Console.WriteLine();
					xmlDoc.Save(Console.Out);
					Console.WriteLine();
				}
                if (logToFile && debugSW != null)
				{
					WriteLine(s);
					xmlDoc.Save(debugSW);
                    debugSW.WriteLine();
					debugSW.Flush();
				}
			}
		}

        /// <summary>
        /// The file write here ignores logToFile: any open writer gets the message. Event-log
        /// output depends on logErrorsToEventLog instead of logToEventLog and uses the Error entry
        /// type.
        /// </summary>
        public virtual void ErrWriteLine(string format, params object[] args) {
            string message = BuildLogMessage(format, args);
            lock (writeLock)
            {
				if (debug)
				{
					Console.Error.WriteLine(message);
				}
				// If no writer is open but a path is known, the file is reopened with append
				// false, which empties it. After a failed open, each later error call tries again.
				if (debugSW == null && logFilePath != null)
				{
					try
					{
						if (!logFilePath.Equals("stdout"))
						{
							debugSW = new StreamWriter(logFilePath, false);
						}
					}
					catch (Exception e)
					{
					
						Console.Error.WriteLine("[Log]: ErrWriteLine(): Caught {0}: Unable to open log file: {1}\n{2}",
							e.GetType(), logFilePath, e.StackTrace);
						debugSW = null;
					}
				}
				if (debugSW != null)
				{
					debugSW.WriteLine(message);
					debugSW.Flush();
				}
				if (logErrorsToEventLog)
				{
					WriteLineToEventLog(EventLogEntryType.Error, "{0}", message);
				}
			} 
        }

        protected virtual void WriteLineToConsole(string format, params object[] args) {
            if (debug)
            {
                Console.WriteLine(format, args);
            }
        }

        protected virtual void WriteLineToDebugLog(string format, params object[] args) {
            if (logToFile && debugSW != null)
            {
                debugSW.WriteLine(format, args);
                debugSW.Flush();
            }
        }

        /// <summary>
        /// -1 matches no EventLogEntryType member and acts as a marker for no type, which picks the
        /// WriteEntry overload without a type.
        /// </summary>
        protected virtual void WriteLineToEventLog(string format, params object[] args) {
            WriteLineToEventLog((EventLogEntryType)(-1), format, args);
        }

        /// <summary>
        /// Callers in this class already hold writeLock, so the lock order is writeLock then
        /// eventLogLock; taking writeLock while holding eventLogLock could deadlock. A
        /// Win32Exception is treated as a full log: the whole named log is cleared, not only this
        /// source's entries, and the entry is written once more.
        /// </summary>
        protected virtual void WriteLineToEventLog(EventLogEntryType type, string format, params object[] args) {
            StringBuilder message = new StringBuilder();
            message.AppendFormat(format, args);
            lock (eventLogLock)
            {
                try
                {
                    if (type == (EventLogEntryType)(-1))
                    {
                        eventLog.WriteEntry(message.ToString());
                    }
                    else
                    {
                        eventLog.WriteEntry(message.ToString(), type);
                    }
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    try
                    {
                        // EventLog entry is too long; clear the EventLog and try again
                        string str = BuildLogMessage("***** [Log]: WriteLineToEventLog(): Event log is full.  Attempting to clear it ... *****");
                        WriteLineToConsole(str);
                        WriteLineToDebugLog(str);
                        eventLog.Clear();
                        str = BuildLogMessage("***** [Log]: WriteLineToEventLog(): Event log successfully cleared *****");
                        WriteLineToConsole(str);
                        debugSW.WriteLine(str);
                    }
                    catch (Exception e)
                    {
                        string str = BuildLogMessage("[Log]: WriteLineToEventLog(): Caught {0}: {1}\n{2}",
                            e.GetType(),
                            e.Message,
                            e.StackTrace);
                        WriteLineToConsole(str);
                        WriteLineToDebugLog(str);
                        return;
                    }

                    // This retry sits inside a catch block, which the sibling catch clauses do not
                    // cover, so an exception from the second write goes on to the caller.
                    if (type == (EventLogEntryType)(-1))
                    {
                        eventLog.WriteEntry(message.ToString());
                    }
                    else
                    {
                        eventLog.WriteEntry(message.ToString(), type);
                    }
                }
                catch (Exception e)
                {
                    string str = BuildLogMessage("[Log]: WriteLineToEventLog(): Caught {0}: {1}\n{2}",
                        e.GetType(),
                        e.Message,
                        e.StackTrace);
                    WriteLineToConsole(str);
                    WriteLineToDebugLog(str);
                }
            }
        }
    }
}
