/*
 * Builds connector and DS exceptions whose message text is looked up by error code name through
 * Strings, using one shared instance. The Instance getter creates that instance on first use
 * inside a lock. CreateDSException also fills placeholders in the looked-up text from its extra
 * arguments.
 */
using System;

namespace Obrefen.CalveLor.Rms.DS
{
    public class ExceptionFactory
    {
        #region Instance Management

        private static Object _instanceLock = new Object();
        private static ExceptionFactory _instance = null;

        protected ExceptionFactory()
        { }

        public static ExceptionFactory Instance
        {
            get
            {
                lock (_instanceLock)
                {
                    if (_instance == null)
                    {
                        _instance = new ExceptionFactory();
                    }
                }

                return _instance;
            }
        }

        #endregion

        public ConnectorException CreateConnectorException(DSException e)
        {
            // Translate the error details from language bundle
            Strings strings = new Strings();
            string details = strings.GetError(e.ErrorCode.ToString());
            return new ConnectorException(e.ErrorCode, details);
        }

        public ConnectorException CreateConnectorException(ErrorCode errorCode)
        {
            // Translate the error details from language bundle
            Strings strings = new Strings();
            string details = strings.GetError(errorCode.ToString());
            return new ConnectorException(errorCode, details);
        }

        public DSException CreateDSException(ErrorCode errorCode, params object[] args)
        {
            // Translate the error details from language bundle
            Strings strings = new Strings();
            string details = strings.GetError(errorCode.ToString());
            // The args fill the placeholders in the looked-up message, so their count and order
            // must suit the text for that code; SearchForCatalogReadyItems, for example, passes
            // the status code and its enum name.
            details = string.Format(details, args);

            return new DSException(errorCode, details);
        }        
    }
}
