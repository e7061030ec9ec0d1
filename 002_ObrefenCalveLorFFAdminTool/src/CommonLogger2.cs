using System;
using obrefen.dgpcmncs.core.diagnostics;

namespace Obrefen.CalveLor.Logging
{
	/// <summary>
	/// Per-class tracing and logging: each call names only the method, and the owner's namespace and
	/// class name are added before the line goes to CommonLogger, which never throws.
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
			CommonLogger.TraceEntry(ns, className, method, Format(format, args));
		}

		public void TraceExit(string method)
		{
			TraceExit(method, (object)"");
		}

		public void TraceExit(string method, object result)
		{
			CommonLogger.TraceExit(ns, className, method, "{0}", result);
		}

		public void LogDebug(string method, string format, params object[] args)
		{
			CommonLogger.LogDebug(ns + "." + className + "." + method, format, args);
		}

		public void LogError(string method, string message)
		{
			CommonLogger.LogError(ns, className, "", method, message);
		}

		public void LogException(string method, Exception ex)
		{
			LogException(method, ex, "");
		}

		public void LogException(string method, Exception ex, string message)
		{
			CommonLogger.LogException(method, ns + "." + className, message + " " + ex);
		}

		/// <summary>
		/// The format filled in with args, or the format itself when they do not fit: CommonLogger has
		/// no TraceEntry that formats.
		/// </summary>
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
