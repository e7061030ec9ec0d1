/*
 * Static helpers add timestamped lines to a trace file named by the caller when a TraceSwitch
 * allows the level. Each public method returns at once for a null or empty file name and swallows
 * exceptions from its own work. All output goes through WriteOutput, which moves a file larger
 * than 2,000,000 bytes aside to .log.bak and then appends one line, opening and closing the file
 * each time. Entry and exit tracing read the call stack to name the calling method.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Reflection;
using System.IO;

namespace Obrefen.CalveLor.WFCommon
{
	/// <summary>
	/// Writes a Trace to an output file using the following format:
	/// MM/dd/yyyy hh:mm:ss tt<TAB>[Info]   | Method description [(params[0]...(params[n])]
	/// MM/dd/yyyy hh:mm:ss tt<TAB>[Info]   | MesSAge
	/// MM/dd/yyyy hh:mm:ss tt<TAB>[Exception]  | e.ToString()
	/// </summary>
	public class Tracer
	{
		/// <summary>
		/// Frame 1 is the method that called this one, so the call has to come straight from the
		/// traced method; any helper in between would be reported instead. The stack, with file
		/// details, is captured only after the Verbose check, so non-verbose runs avoid that cost.
		/// </summary>
		public static void TraceMethodEntry(TraceSwitch ts, string fname)
		{
			try
			{
				if (fname == null || fname.Length == 0)
				{
					//No file name specified
					return;
				}

				if (ts.TraceVerbose)
				{
					StackTrace stack = new StackTrace(true);
					if (stack.FrameCount < 2) 
					{
						// This method wasn't called by another one
						return;
					}
					StackFrame method = stack.GetFrame(1);
					MethodBase methodBase = method.GetMethod();
					
					StringBuilder buf = new StringBuilder();
					
					String reflectedTypeString = methodBase.ReflectedType.ToString();
					// Keeps the text after the last dot: Obrefen.CalveLor.WFCommon.Log becomes
					// Log.
					reflectedTypeString = reflectedTypeString.Substring(reflectedTypeString.LastIndexOf(".")+1);
					buf.AppendFormat("{0}\t[Entry]\t{1}.{2}", DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss tt"), reflectedTypeString, methodBase.Name);
					ParameterInfo[] paramInfos = methodBase.GetParameters();
					// Parameters are shown by full type name: a method taking a string and an int
					// prints (System.String, System.Int32), and one with none prints (void).
					if (paramInfos.Length == 0) 
					{
						buf.Append("(void)");
					}
					else if (paramInfos.Length == 1) 
					{
						buf.AppendFormat("({0})", paramInfos[0].ParameterType);
					}
					else 
					{
						buf.AppendFormat("({0}", paramInfos[0].ParameterType);
						for (int i=1; i<paramInfos.Length; i++)
						{
							buf.AppendFormat(", {0}", paramInfos[i].ParameterType);
						}
						buf.Append(")");
					}

					WriteOutput(buf.ToString(), fname);	
				}
			}
			catch
			{
			}
		}

		public static void TraceMethodExit(TraceSwitch ts, string fname)
		{
			try
			{
				if (fname == null || fname.Length == 0)
				{
					//No file name specified
					return;
				}

				if (ts.TraceVerbose)
				{
					StackTrace stack = new StackTrace(true);
					if (stack.FrameCount < 2) 
					{
						// This method wasn't called by another one
						return;
					}
					StackFrame method = stack.GetFrame(1);
					MethodBase methodBase = method.GetMethod();
					
					StringBuilder buf = new StringBuilder();
			
					String reflectedTypeString = methodBase.ReflectedType.ToString();
					reflectedTypeString = reflectedTypeString.Substring(reflectedTypeString.LastIndexOf(".")+1);
					buf.AppendFormat("{0}\t[Exit]\t{1}.{2}", DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss tt"), reflectedTypeString, methodBase.Name);
					
					WriteOutput(buf.ToString(), fname);	
				}
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// Only writes when the switch allows the given level
		/// </summary>
		/// <param name="ts"></param>
		/// <param name="level"></param>
		/// <param name="fname"></param>
		/// <param name="info"></param>
		public static void TraceInformation(TraceSwitch ts, TraceLevel level, string fname, string info)
		{
			try
			{
				if (fname == null || fname.Length == 0)
				{
					//No file name specified
					return;
				}

				StringBuilder buf = new StringBuilder();
                // Every level writes the same [Info] tag; the level only chooses which switch
                // property must be true. TraceLevel.Off matches no case, so nothing is written.
                switch (level)
                {
                    case TraceLevel.Info:
                        if (ts.TraceInfo)
                        {
                            buf.AppendFormat("{0}\t[Info]\t{1}", DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss tt"), info);
                            WriteOutput(buf.ToString(), fname);
                        }
                        break;
                    case TraceLevel.Verbose:
                        if (ts.TraceVerbose)
                        {
                            buf.AppendFormat("{0}\t[Info]\t{1}", DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss tt"), info);
                            WriteOutput(buf.ToString(), fname);
                        }
                        break;
                    case TraceLevel.Error:
                        if (ts.TraceError)
                        {
                            buf.AppendFormat("{0}\t[Info]\t{1}", DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss tt"), info);
                            WriteOutput(buf.ToString(), fname);
                        }
                        break;
                    case TraceLevel.Warning:
                        if (ts.TraceWarning)
                        {
                            buf.AppendFormat("{0}\t[Info]\t{1}", DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss tt"), info);
                            WriteOutput(buf.ToString(), fname);
                        }
                        break;

                }
			}
			catch
			{
			}
		}

		/// <summary>
		/// Only writes when the level is set to information
		/// </summary>
		/// <param name="ts"></param>
		/// <param name="fname"></param>
		/// <param name="info"></param>
		public static void TraceInformation(TraceSwitch ts, string fname, string info)
		{
			if (fname == null || fname.Length == 0)
			{
				//No file name specified
				return;
			}

			try
			{
				if(ts.TraceInfo)
				{
					StringBuilder buf = new StringBuilder();
					buf.AppendFormat("{0}\t[Info]\t{1}", DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss tt"), info);
					WriteOutput(buf.ToString(), fname);
				}
			}
			catch
			{
			}
		}

		public static void TraceError(TraceSwitch ts, string fname, string error)
		{
			if (fname == null || fname.Length == 0)
			{
				//No file name specified
				return;
			}

			try
			{
				if(ts.TraceError)
				{
					StringBuilder buf = new StringBuilder();
					buf.AppendFormat("{0}\t[Error]\t{1}", DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss tt"), error);
					WriteOutput(buf.ToString(), fname);
				}
			}
			catch
			{
			}
		}
				
		public static void TraceException(TraceSwitch ts, string fname, Exception e)
		{
			TraceException(ts, fname, e, "");	
		}

		public static void TraceException(TraceSwitch ts, string fname, Exception e, string context)
		{
			if (fname == null || fname.Length == 0)
			{
				//No file name specified
				return;
			}

			try
			{
				if(ts.TraceError)
				{
					StringBuilder buf = new StringBuilder();
					// A null context counts as empty, which picks the shorter format without the
					// context line.
					if (context == null) { context = ""; }
					if (context.Length == 0)
					{
						buf.AppendFormat("{0}\t[Exception]\t{1}{2}{3}", DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss tt"), e.ToString(), Environment.NewLine, e.StackTrace);
					}
					else
					{
						buf.AppendFormat("{0}\t[Exception]\t{1}{2}{3}{4}\tcontext: {5}", DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss tt"), e.ToString(), Environment.NewLine, e.StackTrace, Environment.NewLine, context);
					}
					WriteOutput(buf.ToString(), fname);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// A file larger than 2,000,000 bytes is renamed to .log.bak, replacing any earlier backup,
		/// so the next line starts a new file. If the rename fails the error is ignored and writing
		/// goes on in the large file. The file is opened in append mode for each line, so no handle
		/// is kept, and an open failure reaches the public caller, which discards it.
		/// </summary>
		private static void WriteOutput(string str, string logFilePath)
		{
			if(File.Exists(logFilePath))
			{
				FileInfo fi = new FileInfo(logFilePath);
				if(fi.Length > 2000000)
				{
					try
					{
						//rename the file
						string newFileName = Path.ChangeExtension(logFilePath, ".log.bak");
						if (File.Exists(newFileName))
						{
							File.Delete(newFileName);
						}
						File.Move(logFilePath, newFileName);
					}
					catch (Exception) {}
				}
			}
			using (StreamWriter sw = new StreamWriter(logFilePath, true))
			{
				sw.WriteLine(str);
			}
		}
	}
}
