// Stand-in for the maker's shared "dgpcmncs" library (not in the tree): the tracing and logging
// facade the parts call. Lines go to <install>/Logs/dgpcmncs.log when that folder exists, else to
// stderr; tracing is on when DGPCMNCS_TRACE=1, logging when DGPCMNCS_LOG=1 (both off by default).
using System;
using System.Diagnostics;
using System.IO;

namespace obrefen.dgpcmncs.core.diagnostics
{
    public static class CommonLogger
    {
        private static readonly object sync = new object();

        public static bool IsTracing() { return Switch("DGPCMNCS_TRACE"); }

        public static bool IsLogging() { return Switch("DGPCMNCS_LOG") || IsTracing(); }

        public static void TraceEntry() { Trace("ENTRY", Caller(), null); }
        public static void TraceEntry(string message) { Trace("ENTRY", Caller(), message); }
        public static void TraceEntry(string className, string method) { Trace("ENTRY", className + "." + method, null); }
        public static void TraceEntry(string ns, string className, string method, string message) { Trace("ENTRY", ns + "." + className + "." + method, message); }

        public static void TraceExit() { Trace("EXIT", Caller(), null); }
        public static void TraceExit(string message) { Trace("EXIT", Caller(), message); }
        public static void TraceExit(string className, string method) { Trace("EXIT", className + "." + method, null); }
        public static void TraceExit(string className, string method, string message) { Trace("EXIT", className + "." + method, message); }
        public static void TraceExit(string ns, string className, string method, string format, params object[] args) { Trace("EXIT", ns + "." + className + "." + method, Format(format, args)); }

        public static void LogDebug(string message) { Log("DEBUG", null, message); }
        public static void LogDebug(string category, string format, params object[] args) { Log("DEBUG", category, Format(format, args)); }
        public static void LogInfo(string category, string format, params object[] args) { Log("INFO", category, Format(format, args)); }
        public static void LogWarn(string category, string format, params object[] args) { Log("WARN", category, Format(format, args)); }
        public static void LogError(string message) { Log("ERROR", null, message); }
        public static void LogError(string ns, string className, string detail, string method, string message) { Log("ERROR", ns + "." + className + "." + method, message + " " + detail); }

        public static void LogException(string method, string className, string message) { Log("EXCEPTION", className + "." + method, message); }
        public static void LogException(string a, string b, string c, string d) { Log("EXCEPTION", a + " " + b, c + " " + d); }
        public static void LogException(int id, string className, string method, string errorCode, string message)
        {
            Log("EXCEPTION", className + "." + method, id + " " + errorCode + " " + message);
        }

        private static bool Switch(string name)
        {
            return Environment.GetEnvironmentVariable(name) == "1";
        }

        private static string Caller()
        {
            try
            {
                var method = new StackTrace().GetFrame(2).GetMethod();
                return method.DeclaringType + "." + method.Name;
            }
            catch (Exception)
            {
                return "";
            }
        }

        private static string Format(string format, object[] args)
        {
            try
            {
                return args == null || args.Length == 0 ? format : string.Format(format, args);
            }
            catch (FormatException)
            {
                return format;
            }
        }

        private static void Trace(string kind, string where, string message)
        {
            if (IsTracing())
            {
                Write(kind, where, message);
            }
        }

        private static void Log(string kind, string where, string message)
        {
            if (IsLogging())
            {
                Write(kind, where, message);
            }
        }

        private static void Write(string kind, string where, string message)
        {
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2} {3} {4}", DateTime.Now, System.Threading.Thread.CurrentThread.ManagedThreadId, kind, where, message);
            try
            {
                lock (sync)
                {
                    string logs = null;
                    try
                    {
                        logs = Path.Combine(tools.Config.GetInstallationDirectory(), "Logs");
                    }
                    catch (Exception)
                    {
                    }
                    if (logs != null && Directory.Exists(logs))
                    {
                        File.AppendAllText(Path.Combine(logs, "dgpcmncs.log"), line + Environment.NewLine);
                    }
                    else
                    {
                        Console.Error.WriteLine(line);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }

    public class CommonException : ApplicationException
    {
        public CommonException() { }
        public CommonException(string message) : base(message) { }
        public CommonException(string message, Exception inner) : base(message, inner) { }
    }
}
