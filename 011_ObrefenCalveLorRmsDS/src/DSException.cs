/*
 * Every constructor of this ApplicationException subclass writes an entry through
 * CommonLogger.LogException as it is built, so creating one is enough to log it. The constructors
 * that take an inner exception flatten the whole InnerException chain into one logged string. An
 * ErrorCode is kept only when one is passed in.
 */
#region Using Directives
using System;
using obrefen.dgpcmncs.core.diagnostics; 
#endregion

namespace Obrefen.CalveLor.Rms.DS
{
	public class DSException : ApplicationException
	{
		#region Ctors
		public DSException() 
			: base()
		{
			CommonLogger.LogException(
				-1, 
				null, 
				null, 
				null, 
				null
			);
		}

		public DSException(System.Exception inner)
			: base(null, inner)
		{
			System.Text.StringBuilder message = 
				new System.Text.StringBuilder();
			// Each level adds "-> " and its message; an inner "A" wrapping "B" logs "-> A-> B".
			for (System.Exception e = inner; e != null; e = e.InnerException)
			{
				message.Append(InnerExceptionIndicator);
				message.Append(e.Message);
			}

			CommonLogger.LogException(
				-1,
				null,
				null,
				null,
				message.ToString()
			);
		}
		
		public DSException(ErrorCode errorCode, string message)
			: base(message)
		{
			this.ErrorCode = errorCode;
			CommonLogger.LogException(
				-1, 
				null, 
				null,
				errorCode.ToString(),
				message
			);
		}

		public DSException(ErrorCode errorCode, string message, System.Exception inner)
			: base(message, inner)
		{
			this.ErrorCode = errorCode;
			System.Text.StringBuilder builder = 
				new System.Text.StringBuilder(message);					
			// The chain follows the supplied message, so "X" with inner "A" logs "X-> A".
			for (System.Exception e = inner; e != null; e = e.InnerException)
			{
				builder.Append(InnerExceptionIndicator);
				builder.Append(e.Message);
			}

			CommonLogger.LogException(
				-1, 
				null, 
				null,
				errorCode.ToString(),
				builder.ToString()
			);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Stays ExceptionUnSpecified for the constructors that take no ErrorCode.
		/// </summary>
		private ErrorCode _errorCode = ErrorCode.ExceptionUnSpecified;
		public ErrorCode ErrorCode 
		{
			get 
			{
				return _errorCode;
			}

			set 
			{
				_errorCode = value;
			}
		}
		#endregion

		#region Data
		private static readonly string InnerExceptionIndicator = "-> ";		
		#endregion
	}
}
