/*
 * An application exception that carries a connector error code and reports itself to CommonLogger
 * whenever logging is on. Each constructor stores the code, or leaves UnknownError when none is
 * given, and then logs. Where an inner exception is given, the message of every exception in its
 * chain is appended to the logged text.
 */
using System;
using obrefen.dgpcmncs.core.diagnostics;
using System.Text;

namespace Obrefen.CalveLor.Rms
{
	public class ConnectorException : ApplicationException
	{
		/// <summary>
		/// Put before every chained message, so an inner "A" that wraps "B" logs as "-&gt; A-&gt;
		/// B".
		/// </summary>
		private const string InnerExceptionIndicator = "-> ";

		/// <summary>
		/// Kept by the constructors that take no code, and read back through GetConnectorErrorCode.
		/// </summary>
		private ErrorCode errorCode = ErrorCode.UnknownError;

		public 
			ConnectorException()
		{
            if(CommonLogger.IsLogging()== true)
            {
                CommonLogger.LogException( -1, null, null, null, null);
            }		
		}

		public 
			ConnectorException(Exception inner) : base(null,inner)
		{
			if(CommonLogger.IsLogging() == true)
			{
				StringBuilder stBuilder = new StringBuilder();
				
				// Follows the InnerException links until null, so a null inner adds nothing and
				// the logged text stays empty.
				for(Exception tmpInner = inner; tmpInner != null; tmpInner = tmpInner.InnerException)
				{
					stBuilder.Append(InnerExceptionIndicator);
					stBuilder.Append(tmpInner.Message);
				}
				
				CommonLogger.LogException( -1, null, null, null, stBuilder.ToString());
			}
		}

		public
			ConnectorException(ErrorCode errorCode) : base(String.Empty)
		{
			this.errorCode = errorCode;
            if(CommonLogger.IsLogging() == true)
            {
                CommonLogger.LogException( -1, null, null, errorCode.ToString(), string.Empty);
            }		
		}

		public 
			ConnectorException(ErrorCode errorCode, string message) : base(message)
		{
			this.errorCode = errorCode;
			if(CommonLogger.IsLogging() == true)
			{
				CommonLogger.LogException( -1, null, null, errorCode.ToString(), message);
			}
		}

		public 
			ConnectorException(ErrorCode errorCode, Exception inner) : base(String.Empty, inner)
		{
			this.errorCode = errorCode;
            
            if(CommonLogger.IsLogging() == true)
            {
				StringBuilder stBuilder = new StringBuilder();
				
				for(Exception tmpInner = inner; tmpInner != null; tmpInner = tmpInner.InnerException)
				{
					stBuilder.Append(InnerExceptionIndicator);
					stBuilder.Append(tmpInner.Message);
				}

                CommonLogger.LogException( -1, null, null, errorCode.ToString(), stBuilder.ToString());
			}
		}

		public 
			ConnectorException(ErrorCode errorCode, string message, Exception inner) : base(message, inner)
		{
			this.errorCode = errorCode;
            if(CommonLogger.IsLogging() == true)
            {
				// Starts from the message, so "Failed" with inner "A" logs "Failed-> A". A null
				// message starts an empty builder.
				StringBuilder stBuilder = new StringBuilder(message);
				
				for(Exception tmpInner = inner; tmpInner != null; tmpInner = tmpInner.InnerException)
				{
					stBuilder.Append(InnerExceptionIndicator);
					stBuilder.Append(tmpInner.Message);
				}
			
                CommonLogger.LogException( -1, null, null, errorCode.ToString(), stBuilder.ToString());
			}
		}

		public ErrorCode GetConnectorErrorCode()
		{
			return errorCode;
		}

	}
}
