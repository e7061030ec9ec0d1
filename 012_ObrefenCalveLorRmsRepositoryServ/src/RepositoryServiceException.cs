using System;
using System.Text;
using System.Xml.Serialization;
using System.Web.Services;
using System.Web.Services.Protocols;

using obrefen.dgpcmncs.core.diagnostics;

namespace Obrefen.CalveLor.Rms.RepositoryService
{
/** Repository Service Exceptions.
 *
 */

	#region RepositoryServiceException
    /// <summary>
    /// This is thrown when the client find an error in the RMS service.
    /// </summary>
	public class RepositoryServiceException : ApplicationException
	{

        //RMS need a way to figure out what kind of exception is this
        //so the code do not have to search through the whole 'RmsErrors.xml' file to figure out the error description.
        private RepositoryServiceErrorCode _rmsErrorCode = RepositoryServiceErrorCode.RmsUnknownException;

		public RepositoryServiceException( RepositoryServiceErrorCode errorCode, string message ) : base( message )
		{
            // Logs as soon as the exception is constructed, so an exception that is created but
            // never thrown still leaves a log entry.
            CommonLogger.LogException(
                -1,
                null,
                null,
                errorCode.ToString(),
                message);
            _rmsErrorCode = errorCode;
		}
		public RepositoryServiceException( RepositoryServiceErrorCode errorCode, string message, Exception inner ) : base( message, inner )
        {
            _rmsErrorCode = errorCode;
            // Unlike the two-argument constructor, this one builds and logs the message only when
            // logging is on, which avoids the string work otherwise.
            if (CommonLogger.IsLogging())
            {
                StringBuilder sb = new StringBuilder(message);
                // Walks the whole inner-exception chain, so every nested message appears after its
                // own "-> " marker, e.g. "save failed-> disk full-> access denied".
                for (Exception ie = inner; ie != null; ie = ie.InnerException)
                {
                    sb.Append(RepositoryServiceConstants.InnerExceptionIndicator + ie.Message);
                }

                CommonLogger.LogException(
                    -1,
                    null,
                    null,
                    _rmsErrorCode.ToString(),
                    sb.ToString());
            }
        }

        /// <summary>
        /// Lets callers branch on the error code instead of parsing the message text.
        /// </summary>
        public RepositoryServiceErrorCode GetRepositoryServiceErrorCode()
        {
            return _rmsErrorCode;
        }
    }	// RepositoryServiceException
    #endregion // RepositoryServiceException
}
