/*
 * Holds connection details for a document management connector in two forms that XmlSerializer can
 * read and write. One form keeps the username, password and domain as text. The other keeps those
 * three as byte arrays, while connector type, name, server and port stay as plain values. Neither
 * class has logic: each property reads and writes its backing field directly, so any conversion
 * between the two forms happens outside them.
 */
using System;
using System.Xml.Serialization;

namespace Obrefen.CalveLor.Rms.RepositoryService
{
    /// <summary>
    /// XmlType puts this type under the given namespace string in serialized XML, and both classes
    /// use the same string.
    /// </summary>
    [XmlType(Namespace = "xmlns:RepositoryService")]
    public class DMSCredentials
    {
        private DmsType _connectorType;
        private String _connectorName;
        private String _username;
        private String _password;
        private String _domainName;
        private String _server;
        /// <summary>
        /// Being a uint, the port can't be negative, and it stays zero until it is set.
        /// </summary>
        private uint _serverPort;

        public DmsType ConnectorType
        {
            get { return _connectorType; }
            set { _connectorType = value; }
        }     

        public String ConnectorName
        {
            get { return _connectorName; }
            set { _connectorName = value; }
        }

        public String Username
        {
            get { return _username; }
            set { _username = value; }
        }

        public String Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public String DomainName
        {
            get { return _domainName; }
            set { _domainName = value; }
        }

        public String Server
        {
            get { return _server; }
            set { _server = value; }
        }

        public uint ServerPort
        {
            get { return _serverPort; }
            set { _serverPort = value; }
        }
    }

    [XmlType(Namespace = "xmlns:RepositoryService")]
    public class EncryptedDMSCredentials
    {
        private DmsType _connectorType;
        private String _connectorName;
        /// <summary>
        /// The getters return the same array reference that was stored, so changes to the returned
        /// array show up in this object.
        /// </summary>
        private byte[] _username;
        private byte[] _password;
        private byte[] _domainName;
        private String _server;
        private uint _serverPort;

        public DmsType ConnectorType
        {
            get { return _connectorType; }
            set { _connectorType = value; }
        }

        public String ConnectorName
        {
            get { return _connectorName; }
            set { _connectorName = value; }
        }

        public byte[] Username
        {
            get { return _username; }
            set { _username = value; }
        }

        public byte[] Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public byte[] DomainName
        {
            get { return _domainName; }
            set { _domainName = value; }
        }

        public String Server
        {
            get { return _server; }
            set { _server = value; }
        }

        public uint ServerPort
        {
            get { return _serverPort; }
            set { _serverPort = value; }        
        }
    }
}
