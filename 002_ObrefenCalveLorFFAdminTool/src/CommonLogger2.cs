using System;
using obrefen.dgpcmncs.core.diagnostics;

namespace Obrefen.CalveLor.Logging
{
	/// <summary>
	/// Per-class tracing and logging: each call names only the method, and the owner's namespace and
	/// class name are added before the line goes to CommonLogger. A logging failure never reaches the
	/// caller.
	/// </summary>
	public class CommonLogger2
	{
		private readonly string ns;
		private readonly string className;

		public CommonLogger2(Type owner)
		{
			ns = owner.Namespace;
			className = owner.Name;
		}

		public void TraceEntry(string method)
		{
			TraceEntry(method, "");
		}

		public void TraceEntry(string method, string format, params object[] args)
		{
			try
			{
				CommonLogger.TraceEntry(ns, className, method, Format(format, args));
			}
			catch (Exception)
			{
			}
		}

		public void TraceExit(string method)
		{
			TraceExit(method, (object)"");
		}

		public void TraceExit(string method, object result)
		{
			try
			{
				CommonLogger.TraceExit(ns, className, method, "{0}", result);
			}
			catch (Exception)
			{
			}
		}

		public void LogDebug(string method, string format, params object[] args)
		{
			try
			{
				CommonLogger.LogDebug(ns + "." + className + "." + method, format, args);
			}
			catch (Exception)
			{
			}
		}

		public void LogError(string method, string message)
		{
			try
			{
				CommonLogger.LogError(ns, className, "", method, message);
			}
			catch (Exception)
			{
			}
		}

		public void LogException(string method, Exception ex)
		{
			LogException(method, ex, "");
		}

		public void LogException(string method, Exception ex, string message)
		{
			try
			{
				CommonLogger.LogException(method, ns + "." + className, message + " " + ex);
			}
			catch (Exception)
			{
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
	}
}
