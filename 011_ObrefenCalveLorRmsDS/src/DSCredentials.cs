/*
 * Holds the user name, password, domain, server and port for one server connection, and checks
 * whether enough of them are set. The constructors fill the private fields directly. The
 * properties read and write those same fields, wrapping each access in trace entry and exit calls.
 * Validity is worked out from the current field values each time it is asked for, so setting
 * properties after construction changes what AreValid returns. ToString prints every field, with
 * the password masked.
 */
using System.Text;

using obrefen.dgpcmncs;
using obrefen.dgpcmncs.core;
using obrefen.dgpcmncs.core.diagnostics;

using Obrefen.CalveLor.Rms;
using Obrefen.CalveLor.Rms.Security;

namespace Obrefen.CalveLor.Rms.DS
{
    /// <summary>
    /// Specialized Credentials class for DocuShare credentials
    /// </summary>
    public sealed class DSCredentials : ICredentials
    {
        /// <summary>
        /// Default Domain
        /// </summary>
        public static readonly string DefaultDomain = "DocuShare";

        /// <summary>
        /// Only the three-argument constructor sets this to DefaultDomain. The four-argument
        /// constructor stores whatever it is given, null included, and the parameterless one leaves
        /// it null.
        /// </summary>
        private string _domain = null;

        private string _password = null;

        private string _server = null;

        private string _userName = null;

        /// <summary>
        /// No constructor sets the port, so it stays 0 until ServerPort is assigned. AreValid never
        /// looks at it.
        /// </summary>
        private uint _serverPort = 0;

        /// <summary>
        /// Stores the arguments exactly as given, without any checks. Null or empty values are
        /// accepted and only show up later through AreValid.
        /// </summary>
        public DSCredentials(string userName, string password, string domain, string server)
        {
            CommonLogger.TraceEntry(this.GetType().FullName, "DSCredentials(string, string, string, string)");

            _domain = domain;
            _password = password;
            _server = server;
            _userName = userName;

            CommonLogger.TraceExit(this.GetType().FullName, "DSCredentials(string, string, string, string)");
        }

        /// <summary>
        /// Works like the four-argument constructor, except that the domain always becomes
        /// DefaultDomain.
        /// </summary>
        public DSCredentials(string userName, string password, string server)
        {
            CommonLogger.TraceEntry(this.GetType().FullName, "DSCredentials(string, string, string)");

            _domain = DefaultDomain;
            _password = password;
            _server = server;
            _userName = userName;

            CommonLogger.TraceExit(this.GetType().FullName, "DSCredentials(string, string, string)");
        }

        /// <summary>
        /// Leaves every string null and the port at 0, so AreValid returns false until UserName,
        /// Password and Server are all set through the properties.
        /// </summary>
        public DSCredentials()
        {
            CommonLogger.TraceEntry(this.GetType().FullName, "DSCredentials");
            CommonLogger.TraceExit(this.GetType().FullName, "DSCredentials");
        }

        /// <summary>
        /// Passes only when user name, password and server are each non-null and non-empty; domain
        /// and port are ignored. For example, new DSCredentials("u", "p", "") fails because the
        /// server is empty, while new DSCredentials("u", "p", null, "s") passes even with a null
        /// domain.
        /// </summary>
        public bool AreValid()
        {
            CommonLogger.TraceEntry(this.GetType().FullName, "AreValid");
            CommonLogger.TraceExit(this.GetType().FullName, "AreValid");

            // The && operators short-circuit, so Length is never read on a null field.
            return ((_userName != null && _userName.Length > 0) &&
                    (_password != null && _password.Length > 0) &&
                    (_server != null && _server.Length > 0));
        }

        // Domain property
        public string Domain
        {
            get
            {
                CommonLogger.TraceEntry(this.GetType().FullName, "get_Domain");
                CommonLogger.TraceExit(this.GetType().FullName, "get_Domain");

                return (_domain);
            }
            set
            {
                CommonLogger.TraceEntry(this.GetType().FullName, "set_Domain");

                _domain = value;

                CommonLogger.TraceExit(this.GetType().FullName, "set_Domain");
            }
        }

        // Password property
        public string Password
        {
            // Returns the stored password unmasked; only ToString hides it.
            get
            {
                CommonLogger.TraceEntry(this.GetType().FullName, "get_Password");
                CommonLogger.TraceExit(this.GetType().FullName, "get_Password");

                return (_password);
            }
            set
            {
                CommonLogger.TraceEntry(this.GetType().FullName, "set_Password");

                _password = value;

                CommonLogger.TraceExit(this.GetType().FullName, "set_Password");
            }
        }

        // Server property
        public string Server
        {
            get
            {
                CommonLogger.TraceEntry(this.GetType().FullName, "get_Server");
                CommonLogger.TraceExit(this.GetType().FullName, "get_Server");

                return (_server);
            }
            set
            {
                CommonLogger.TraceEntry(this.GetType().FullName, "set_Server");

                _server = value;

                CommonLogger.TraceExit(this.GetType().FullName, "set_Server");
            }
        }

        // User Name property
        public string UserName
        {
            get
            {
                CommonLogger.TraceEntry(this.GetType().FullName, "get_UserName");
                CommonLogger.TraceExit(this.GetType().FullName, "get_UserName");

                return (_userName);
            }
            set
            {
                CommonLogger.TraceEntry(this.GetType().FullName, "set_UserName");

                _userName = value;

                CommonLogger.TraceExit(this.GetType().FullName, "set_UserName");
            }
        }

        // Port property
        public uint ServerPort
        {
            get
            {
                CommonLogger.TraceEntry(this.GetType().FullName, "get_ServerPort");
                CommonLogger.TraceExit(this.GetType().FullName, "get_ServerPort");

                return (_serverPort);
            }
            // Any uint is accepted, with no range check against valid port numbers.
            set
            {
                CommonLogger.TraceEntry(this.GetType().FullName, "set_ServerPort");

                _serverPort = value;

                CommonLogger.TraceExit(this.GetType().FullName, "set_ServerPort");
            }
        }

        /// <summary>
        /// Builds a fixed layout: three header lines, one labelled line per field, then a closing
        /// rule with no trailing newline. A null field prints as empty text after its label.
        /// </summary>
        public override string ToString()
        {
            StringBuilder value = new StringBuilder();

            value.Append("---------------------\n");
            value.Append("DocuShare Credentials\n");
            value.Append("---------------------\n");
            value.Append(string.Format("Server:      {0}\n", _server));
            value.Append(string.Format("User Name:   {0}\n", _userName));
            // A set password appears as eight asterisks whatever its length, and a null or empty
            // one appears as empty text, so the real value never reaches the output.
            value.Append(string.Format("Password:    {0}\n", string.IsNullOrEmpty(_password) ? string.Empty : "********"));
            value.Append(string.Format("Domain:      {0}\n", _domain));
            // A port that was never assigned prints as 0.
            value.Append(string.Format("Server Port: {0}\n", _serverPort));
            value.Append(@"---------------------");

            return value.ToString();
        }
    }
}
