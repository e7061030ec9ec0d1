/*
 * Answers read-only queries against connector configurations, which are keyed by a DMS name and
 * loaded from an XML file. CreateConfiguration hands out an instance with an empty
 * ConnectorConfigurations, so UpdateRMSConfiguration must run before the indexer or the Get
 * methods return anything useful. The indexer splits a dotted path, uses its first part to find a
 * ConnectorConfiguration, and then switches on DMSType. Each type has a private Parse method that
 * matches the remaining parts to one property and returns it as a string. Every write path throws,
 * and failures come back as plain Exception objects carrying a text message.
 */
using System;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.IO;
using obrefen.dgpcmncs.core.diagnostics;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections;

namespace Obrefen.CalveLor.Rms.Configuration
{
    /// <summary>
    /// The instance is read-only to callers because both the indexer setter and the
    /// ConnectorConfigurationXmlString setter throw. The loaded configuration can still be replaced
    /// wholesale through UpdateRMSConfiguration, which swaps the connectorConfigurationsObject
    /// reference in place.
    /// </summary>
    public class RMSConfigurationReadOnly : IRMSConfigurationReadOnly
    {
        /// <summary>
        /// Holds every loaded connector configuration, keyed by DMS name. The constructor sets it
        /// to an empty instance, and UpdateRMSConfiguration replaces it with whatever FromXml
        /// returns. Every lookup in this class reads through its Configurations collection.
        /// </summary>
        protected ConnectorConfigurations connectorConfigurationsObject;
        /// <summary>
        /// Backing value for the ConnectorConfigurationXmlString property, which only exposes it
        /// for reading.
        /// </summary>
        protected string connectorConfigurationXmlString;

        /// <summary>
        /// Virtual, so a derived class can supply its own getter or setter. In this class any
        /// assignment throws, which keeps the value read-only here.
        /// </summary>
        protected virtual string ConnectorConfigurationXmlString
        {
            get { return this.connectorConfigurationXmlString; }
            set { throw new Exception("This object is read only"); }
        }

        #region Static methods

        /// <summary>
        /// Static factory and the only public way to get an instance, because the constructor is
        /// protected. Each call builds a new object with empty configurations and returns it typed
        /// as the read-only interface.
        /// </summary>
        public static IRMSConfigurationReadOnly CreateConfiguration()
        {
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry("IConfigurationReadOnly", "CreateConfigurationReadOnly()");
            }
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceExit("IConfigurationReadOnly", "CreateConfigurationReadOnly()");
            }
            return new RMSConfigurationReadOnly();
        }

        #endregion


        #region Constructors

        /// <summary>
        /// Starts with an empty ConnectorConfigurations rather than null. This lets the Get methods
        /// and ContainsDMSConfiguration work before anything is loaded, giving null, false or an
        /// empty array.
        /// </summary>
        protected RMSConfigurationReadOnly()
        {
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(this.GetType().ToString(), "ConfigurationReadOnly()");
            }

            // Until UpdateRMSConfiguration loads a file, Configurations has no keys, so the
            // indexer has no DMS entry to find for any path.
            this.connectorConfigurationsObject = new ConnectorConfigurations();

            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceExit(this.GetType().ToString(), "ConfigurationReadOnly()");
            }
        }

        #endregion


        #region Indexers

        /// <summary>
        /// Resolves a dotted setting path to a string value. The first segment names the DMS entry,
        /// and the rest is interpreted by the Parse method that matches that entry's DMSType. Two
        /// segments select a top-level setting, and some types also accept three segments for a
        /// group. Every failure inside the try, including this method's own validation errors,
        /// reaches the caller as a new plain Exception.
        /// </summary>
        public virtual string this[string pathToSetting]
        {
            get
            {
                if (CommonLogger.IsTracing())
                {
                    CommonLogger.TraceEntry(this.GetType().ToString(), "ConfigurationReadOnly Indexer");
                }
                string propertyValue;
                string dmsName;
                ConnectorConfiguration connectorConfiguration;
                string[] pathNodes;
                int nodeCount;

                try
                {
                    // Splits on every dot with no trimming. "Main.ServerPort" gives ["Main",
                    // "ServerPort"], and "Main.SSLSettings.CertExpired" gives three nodes. An
                    // empty segment such as the middle of "Main..X" stays in the array as an empty
                    // string.
                    pathNodes = pathToSetting.Split('.');
                    nodeCount = (int)pathNodes.Length;
                    // Needs at least a DMS name and a setting name. "Main" alone gives one node
                    // and fails here. This throw happens inside the try, so it is caught below and
                    // rethrown wrapped, with the exit trace written twice.
                    if (nodeCount < 2)
                    {
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ConfigurationReadOnly Indexer with exception messagePath to setting is invalid");
                        }
                        throw (new Exception("Path to setting is invalid"));
                    }
                    // The lookup is case- and character-exact on the first node. The cast assumes
                    // the stored value is a ConnectorConfiguration.
                    dmsName = pathNodes[0];
                    connectorConfiguration = (ConnectorConfiguration)this.connectorConfigurationsObject.Configurations[dmsName];

                    // Only the type-specific sub-object that matches DMSType is passed on, so each
                    // Parse method sees one configuration object plus the full node array. Node 0
                    // is still in that array but is ignored from here on.
                    switch (connectorConfiguration.DMSType)
                    {
                        case DMSType.DocumentLibrary:
                            propertyValue = ParseDocumentLibraryConfigurationForSetting(connectorConfiguration.DocumentLibraryConfiguration, pathNodes);
                            if (CommonLogger.IsTracing())
                            {
                                CommonLogger.TraceExit(this.GetType().ToString(), "ConfigurationReadOnly Indexer");
                            }
                            return propertyValue;
                        case DMSType.Documentum:
                            propertyValue = ParseDocumentumConfigurationForSetting(connectorConfiguration.DocumentumConfiguration, pathNodes);
                            if (CommonLogger.IsTracing())
                            {
                                CommonLogger.TraceExit(this.GetType().ToString(), "ConfigurationReadOnly Indexer");
                            }
                            return propertyValue;
                        case DMSType.DocuShare:
                            propertyValue = ParseDocuShareConfigurationForSetting(connectorConfiguration.DocuShareConfiguration, pathNodes);
                            if (CommonLogger.IsTracing())
                            {
                                CommonLogger.TraceExit(this.GetType().ToString(), "ConfigurationReadOnly Indexer");
                            }
                            return propertyValue;
                        case DMSType.WebDav:
                           propertyValue = ParseWebDAVConfigurationForSetting(connectorConfiguration.WebDAVConfiguration, pathNodes);
                            if (CommonLogger.IsTracing())
                            {
                                CommonLogger.TraceExit(this.GetType().ToString(), "ConfigurationReadOnly Indexer");
                            }
                            return propertyValue;
                        case DMSType.FileSystem:
                            propertyValue = ParseFileSystemConfigurationForSetting(connectorConfiguration.FileSystemConfiguration, pathNodes);
                            if (CommonLogger.IsTracing())
                            {
                                CommonLogger.TraceExit(this.GetType().ToString(), "ConfigurationReadOnly Indexer");
                            }
                            return propertyValue;
                        case DMSType.SharePoint:
                             propertyValue = ParseSharePointConfigurationForSetting(connectorConfiguration.SharePointConfiguration, pathNodes);
                            if (CommonLogger.IsTracing())
                            {
                                CommonLogger.TraceExit(this.GetType().ToString(), "ConfigurationReadOnly Indexer");
                            }
                            return propertyValue;
                        // Reached for any DMSType value without a case above. The exception is
                        // then wrapped by the catch like every other error.
                        default:
                            if (CommonLogger.IsTracing())
                            {
                                CommonLogger.TraceExit(this.GetType().ToString(), "ConfigurationReadOnly Indexer");
                            }
                            throw (new Exception("DMSType not recognized"));
                    }
                }
                catch (Exception e)
                {
                    if (CommonLogger.IsTracing())
                    { 
                        CommonLogger.TraceExit(this.GetType().ToString(), "ConfigurationReadOnly Indexer with exception:" + e);
                    }
                    // Rethrows as a new Exception whose message is the whole text of the original,
                    // including its type and stack trace. No inner exception is attached, so
                    // callers cannot catch a specific exception type from this indexer and must
                    // inspect the message.
                    throw (new Exception(e.ToString()));
                }
            }
            // Always throws, whatever the path or value.
            set
            {
                throw (new Exception("Cannot set value, object is read only"));
            }

        }
         #region Parsing methods

        /// <summary>
        /// Accepts exactly one path shape: "&lt;dms&gt;.ServerName". Any other second node, or any
        /// path that is not exactly two nodes long, throws.
        /// </summary>
        string ParseDocumentLibraryConfigurationForSetting(DocumentLibraryConfiguration documentLibraryConfiguration, string[] pathNodes)
        {
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(this.GetType().ToString(), "ParseDocumentLibraryConfigurationForSetting()");
            }
            // With two nodes, node 1 picks the property. The string switch is an ordinal,
            // case-sensitive match, so "servername" is rejected.
            if (pathNodes.Length == 2)
            {
                switch (pathNodes[1])
                {
                    case "ServerName":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocumentLibraryConfigurationForSetting()");
                        }
                        // ToString on the stored value. A null ServerName would raise
                        // NullReferenceException here, which the indexer wraps like any other
                        // error.
                        return documentLibraryConfiguration.ServerName.ToString();
                }
                if (CommonLogger.IsTracing())
                {
                    CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocumentLibraryConfigurationForSetting()");
                }
                throw (new Exception("Document Library path to setting does not exist"));
            }
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocumentLibraryConfigurationForSetting()");
            }
            // Reached for paths of three or more nodes, since the indexer has already rejected
            // shorter ones.
            throw (new Exception("Document Library path to setting does not exist"));
        }

        /// <summary>
        /// Supports three two-node paths: ServerName, ServerPort and DocBase. Numeric or other
        /// typed values are returned through their ToString form. Any other name or node count
        /// throws.
        /// </summary>
        string ParseDocumentumConfigurationForSetting(DocumentumConfiguration documentumConfiguration, string[] pathNodes)
        {
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(this.GetType().ToString(), "ParseDocumentumConfigurationForSetting()");
            }
            if (pathNodes.Length == 2)
            {
                switch (pathNodes[1])
                {
                    case "ServerName":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocumentumConfigurationForSetting()");
                        }
                        return documentumConfiguration.ServerName.ToString();
                    case "ServerPort":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocumentumConfigurationForSetting()");
                        }
                        return documentumConfiguration.ServerPort.ToString();
                    case "DocBase":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocumentumConfigurationForSetting()");
                        }
                        // The path name DocBase reads the DocBaseName property, so path names and
                        // property names do not always match.
                        return documentumConfiguration.DocBaseName.ToString();
                }
                if (CommonLogger.IsTracing())
                {
                    CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocumentumConfigurationForSetting()");
                }
                throw (new Exception("Documentum path to setting does not exist"));
            }
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocumentumConfigurationForSetting()");
            }
            throw (new Exception("Documentum path to setting does not exist"));
        }

        /// <summary>
        /// Two-node paths give ServerName or ServerPort. Three-node paths use a group node followed
        /// by a leaf name, and the leaf is read from SSLSettings or NetworkSettings depending on
        /// the leaf alone. All values are returned through ToString, so enum or boolean settings
        /// come back as their names.
        /// </summary>
        string ParseDocuShareConfigurationForSetting(DocuShareConfiguration docuShareConfiguration, string[] pathNodes)
        {
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
            }
            if (pathNodes.Length == 2)
            {
                switch (pathNodes[1])
                {
                    case "ServerName":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return docuShareConfiguration.ServerName.ToString();
                    case "ServerPort":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return docuShareConfiguration.ServerPort.ToString();
                }
                if (CommonLogger.IsTracing())
                {
                    CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                }
                throw (new Exception("DocuShare path to setting does not exist"));
            }
            // Node 1 only has to be one of the two group names; it does not decide which group is
            // read. "X.NetworkSettings.CertExpired" and "X.SSLSettings.CertExpired" both return
            // SSLSettings.CertExpired. Likewise "X.SSLSettings.ProxyPort" returns
            // NetworkSettings.ProxyPort.
            if (pathNodes.Length==3 && (pathNodes[1]=="NetworkSettings" || pathNodes[1]=="SSLSettings"))
            {
                switch (pathNodes[2])
                {
                    // This leaf reads CertNameViolation, the same property as the
                    // CertNameViolation case further down. The two path names therefore always
                    // give the same value.
                    case "CertCNMatchViolation":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return docuShareConfiguration.SSLSettings.CertNameViolation.ToString();
                    case "CertExpired":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return docuShareConfiguration.SSLSettings.CertExpired.ToString();
                    case "CertValidityPeriodViolation":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return docuShareConfiguration.SSLSettings.CertValidityPeriodViolation.ToString();
                    case "CertRoleViolation":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return docuShareConfiguration.SSLSettings.CertRoleViolation.ToString();
                    case "CertPathLenConstViolation":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return docuShareConfiguration.SSLSettings.CertPathLenConstViolation.ToString();
                    case "CertUnknownCriticalExt":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return docuShareConfiguration.SSLSettings.CertUnknownCriticalExt.ToString();
                    case "CertPurposeViolation":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return docuShareConfiguration.SSLSettings.CertPurposeViolation.ToString();
                    case "CertIssuerViolation":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return docuShareConfiguration.SSLSettings.CertIssuerViolation.ToString();
                    case "CertMalformed":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return docuShareConfiguration.SSLSettings.CertMalformed.ToString();
                    case "CertRootTrustViolation":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return docuShareConfiguration.SSLSettings.CertRootTrustViolation.ToString();
                    case "CertIntChainingError":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return docuShareConfiguration.SSLSettings.CertIntChainingError.ToString();
                    case "CertGenTrustViolation":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return docuShareConfiguration.SSLSettings.CertGenTrustViolation.ToString();
                    case "CertIssuerRevocation":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return docuShareConfiguration.SSLSettings.CertIssuerRevocation.ToString();
                    case "CertTestRootTrustViolation":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return docuShareConfiguration.SSLSettings.CertTestRootTrustViolation.ToString();
                    case "CertRevocationFailure":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return docuShareConfiguration.SSLSettings.CertRevocationFailure.ToString();
                    case "CertReqUsageViolation":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return docuShareConfiguration.SSLSettings.CertReqUsageViolation.ToString();
                    case "CertUntrustedByUser":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return docuShareConfiguration.SSLSettings.CertUntrustedByUser.ToString();
                    case "CertUntrustedCA":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return docuShareConfiguration.SSLSettings.CertUntrustedCA.ToString();
                    case "CertInvalidPolicy":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return docuShareConfiguration.SSLSettings.CertInvalidPolicy.ToString();
                    case "CertNameViolation":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return docuShareConfiguration.SSLSettings.CertNameViolation.ToString();
                    // The last three leaves read NetworkSettings rather than SSLSettings. A null
                    // ProxyAddress would fail in ToString and surface through the indexer's
                    // wrapping.
                    case "ProxyAddress":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return docuShareConfiguration.NetworkSettings.ProxyAddress.ToString();
                    case "ProxyPort":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return docuShareConfiguration.NetworkSettings.ProxyPort.ToString();
                    case "IOTimeout":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return docuShareConfiguration.NetworkSettings.IOTimeout.ToString();
                        
                }
                if (CommonLogger.IsTracing())
                {
                    CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                }
                throw (new Exception("DocuShare path to setting does not exist"));
            }
            // Reached for four or more nodes, or for three nodes whose middle node is neither
            // group name. Unlike the other failure exits, no exit trace is written before this
            // throw.
            throw (new Exception("DocuShare path to setting does not exist"));
        }
        /// <summary>
        /// Follows the same path layout as the DocuShare parser. It has two top-level names,
        /// ServerName and ServerPort. Three-node paths take either group name followed by a leaf,
        /// and the leaf alone decides whether SSLSettings or NetworkSettings is read.
        /// </summary>
        string ParseWebDAVConfigurationForSetting(WebDAVConfiguration webDAVConfiguration, string[] pathNodes)
        {
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(this.GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
            }
            if (pathNodes.Length == 2)
            {
                switch (pathNodes[1])
                {
                    case "ServerName":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return webDAVConfiguration.ServerName.ToString();
                    case "ServerPort":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParsewebDAVConfigurationForSetting()");
                        }
                        return webDAVConfiguration.ServerPort.ToString();
                }
                if (CommonLogger.IsTracing())
                {
                    CommonLogger.TraceExit(this.GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                }
                throw (new Exception("WebDAV path to setting does not exist"));
            }
            // As in the DocuShare parser, either group name accepts every leaf below.
            // "X.NetworkSettings.CertMalformed" therefore reads SSLSettings.CertMalformed.
            if (pathNodes.Length==3 && (pathNodes[1]=="NetworkSettings" || pathNodes[1]=="SSLSettings"))
            {
                switch (pathNodes[2])
                {
                    // Maps to CertNameViolation, so it and the later CertNameViolation case return
                    // the same value.
                    case "CertCNMatchViolation":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                        }
                        return webDAVConfiguration.SSLSettings.CertNameViolation.ToString();
                    case "CertExpired":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                        }
                        return webDAVConfiguration.SSLSettings.CertExpired.ToString();
                    case "CertValidityPeriodViolation":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                        }
                        return webDAVConfiguration.SSLSettings.CertValidityPeriodViolation.ToString();
                    case "CertRoleViolation":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                        }
                        return webDAVConfiguration.SSLSettings.CertRoleViolation.ToString();
                    case "CertPathLenConstViolation":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                        }
                        return webDAVConfiguration.SSLSettings.CertPathLenConstViolation.ToString();
                    case "CertUnknownCriticalExt":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                        }
                        return webDAVConfiguration.SSLSettings.CertUnknownCriticalExt.ToString();
                    case "CertPurposeViolation":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return webDAVConfiguration.SSLSettings.CertPurposeViolation.ToString();
                    case "CertIssuerViolation":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return webDAVConfiguration.SSLSettings.CertIssuerViolation.ToString();
                    case "CertMalformed":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return webDAVConfiguration.SSLSettings.CertMalformed.ToString();
                    case "CertRootTrustViolation":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        return webDAVConfiguration.SSLSettings.CertRootTrustViolation.ToString();
                    case "CertIntChainingError":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                        }
                        return webDAVConfiguration.SSLSettings.CertIntChainingError.ToString();
                    case "CertGenTrustViolation":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                        }
                        return webDAVConfiguration.SSLSettings.CertGenTrustViolation.ToString();
                    case "CertIssuerRevocation":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                        }
                        return webDAVConfiguration.SSLSettings.CertIssuerRevocation.ToString();
                    case "CertTestRootTrustViolation":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                        }
                        return webDAVConfiguration.SSLSettings.CertTestRootTrustViolation.ToString();
                    case "CertRevocationFailure":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                        }
                        return webDAVConfiguration.SSLSettings.CertRevocationFailure.ToString();
                    case "CertReqUsageViolation":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                        }
                        return webDAVConfiguration.SSLSettings.CertReqUsageViolation.ToString();
                    case "CertUntrustedByUser":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                        }
                        return webDAVConfiguration.SSLSettings.CertUntrustedByUser.ToString();
                    case "CertUntrustedCA":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                        }
                        return webDAVConfiguration.SSLSettings.CertUntrustedCA.ToString();
                    case "CertInvalidPolicy":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                        }
                        return webDAVConfiguration.SSLSettings.CertInvalidPolicy.ToString();
                    case "CertNameViolation":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                        }
                        return webDAVConfiguration.SSLSettings.CertNameViolation.ToString();
                    case "ProxyAddress":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                        }
                        return webDAVConfiguration.NetworkSettings.ProxyAddress.ToString();
                    case "ProxyPort":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                        }
                        return webDAVConfiguration.NetworkSettings.ProxyPort.ToString();
                    case "IOTimeout":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                        }
                        return webDAVConfiguration.NetworkSettings.IOTimeout.ToString();
                        
                }
                if (CommonLogger.IsTracing())
                {
                    CommonLogger.TraceExit(this.GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                }
                throw (new Exception("WebDAV path to setting does not exist"));
            }
            // Covers four or more nodes and unknown group names. It throws without writing an exit
            // trace.
            throw (new Exception("WebDAV path to setting does not exist"));
        }

        /// <summary>
        /// Accepts only "&lt;dms&gt;.RootDirectoryPath" and returns that property's string form.
        /// Any other name or node count throws.
        /// </summary>
        string ParseFileSystemConfigurationForSetting(FileSystemConfiguration fileSystemConfiguration, string[] pathNodes)
        {
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(this.GetType().ToString(), "ParseFileSystemConfigurationForSetting()");
            }
            if (pathNodes.Length == 2)
            {
                switch (pathNodes[1])
                {
                    case "RootDirectoryPath":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseFileSystemConfigurationForSetting()");
                        }
                        return fileSystemConfiguration.RootDirectoryPath.ToString();
                }
                if (CommonLogger.IsTracing())
                {
                    CommonLogger.TraceExit(this.GetType().ToString(), "ParseFileSystemConfigurationForSetting()");
                }
                throw (new Exception("File System path to setting doe not exist"));
            }
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceExit(this.GetType().ToString(), "ParseFileSystemConfigurationForSetting()");
            }
            throw (new Exception("File System path to setting does not exist"));
        }
        /// <summary>
        /// Accepts two two-node paths: ServerURL, and GatewayServicePort returned in its ToString
        /// form. Every other path throws with the same message.
        /// </summary>
        string ParseSharePointConfigurationForSetting(SharePointConfiguration sharePointConfiguration, string[] pathNodes)
        {
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(this.GetType().ToString(), "ParseSharePointConfigurationForSetting()");
            }
            if (pathNodes.Length == 2)
            {
                switch (pathNodes[1])
                {
                    case "ServerURL":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseSharePointConfigurationForSetting()");
                        }
                        return sharePointConfiguration.ServerURL.ToString();
                    case "GatewayServicePort":
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(this.GetType().ToString(), "ParseSharePointConfigurationForSetting()");
                        }
                        return sharePointConfiguration.GatewayServicePort.ToString();
                }
                if (CommonLogger.IsTracing())
                {
                    CommonLogger.TraceExit(this.GetType().ToString(), "ParseSharePointConfigurationForSetting()");
                }
                throw (new Exception("SharePoint path to setting doe not exist"));
            }
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceExit(this.GetType().ToString(), "ParseSharePointConfigurationForSetting()");
            }
            throw (new Exception("SharePoint path to setting doe not exist"));
        }

        #endregion



        #endregion


        #region RMSConfigurationHandling

        /// <summary>
        /// Scans every configuration and returns the key of one whose ActiveDMS flag is set, or
        /// null when none is set or nothing is loaded. Callers must handle the null.
        /// </summary>
        public string GetActiveDMS()
        {
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(this.GetType().ToString(), "GetActiveDMS()");
            }
            string activeDMSName = null;

            ICollection keys = this.connectorConfigurationsObject.Configurations.Keys;
            // The loop does not stop at the first match. If several entries are flagged active,
            // the key seen last in the collection's key enumeration is the one returned.
            foreach (string key in keys)
            {
                bool isActiveDMS = ((ConnectorConfiguration)this.connectorConfigurationsObject.Configurations[key]).ActiveDMS;
                if (isActiveDMS)
                {
                    activeDMSName = key;
                }
            }

            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceExit(this.GetType().ToString(), "GetActiveDMS()");
            }
            // Null here means no configuration has ActiveDMS set, including the case of an empty,
            // unloaded configuration.
            return activeDMSName;
        }

        /// <summary>
        /// Checks whether a key exists before indexer lookups, so that a bad DMS name can be caught
        /// before it surfaces as a wrapped exception. This works on the empty initial configuration
        /// and returns false there.
        /// </summary>
        public bool ContainsDMSConfiguration(string dmsName)
        {
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(this.GetType().ToString(), "ContainsDMSConfiguration()");
            }
            bool dmsExists = this.connectorConfigurationsObject.Configurations.ContainsKey(dmsName);

            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceExit(this.GetType().ToString(), "ContainsDMSConfiguration()");
            }
            return dmsExists;
        }

        /// <summary>
        /// Loads from the fixed file path held in StringConstants.rmsConfigurationFilePath.
        /// </summary>
        public void UpdateRMSConfiguration()
        {
            this.UpdateRMSConfiguration(StringConstants.rmsConfigurationFilePath);
        }


        /// <summary>
        /// Parses the XML file at the given path and replaces the whole configuration set with the
        /// result. The field is reassigned only after FromXml returns, so on any failure it keeps
        /// its previous reference. The caller gets a generic Exception with a fixed message, and
        /// the original error is only logged, and only when tracing is on.
        /// </summary>
        public void UpdateRMSConfiguration(string pathToConfigurationFile)
        {
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(this.GetType().ToString(), "UpdateRMSConfiguration()");
            }
            XPathDocument xPathDocumentOfConfigFile = null;

            try
            {
                // The XPathDocument constructor opens and parses the whole file. A missing file,
                // unreadable path or malformed XML throws here and goes to the catch below.
                xPathDocumentOfConfigFile = new XPathDocument(pathToConfigurationFile);
                XPathNavigator xPathNavigatorOfConfigurationFile = xPathDocumentOfConfigFile.CreateNavigator();
                // Selects the root ConnectorConfigurations element by absolute path. The document
                // must use that exact root element name.
                XPathNodeIterator connectorConfigurations = xPathNavigatorOfConfigurationFile.Select("/ConnectorConfigurations");
                // FromXml is called on the current object with the iterator's Current node. Its
                // return value becomes the new configuration, which later indexer and Get calls
                // will read.
                this.connectorConfigurationsObject = this.connectorConfigurationsObject.FromXml(connectorConfigurations.Current);
            }
            catch (Exception e)
            {
                if (CommonLogger.IsTracing())
                {
                    CommonLogger.LogException("UpdateRMSConfiguration", "", e.ToString(), null);
                }
                // The thrown exception carries no details of the cause. The original exception
                // text only reaches the log through LogException, and only when tracing is
                // enabled.
                throw (new Exception("Could not load configuration from file on disk"));
            }
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceExit(this.GetType().ToString(), "UpdateRMSConfiguration()");
            }
        }

        /// <summary>
        /// Copies the keys into a new string array, first through an ArrayList and then element by
        /// element. An unloaded or empty configuration gives a zero-length array. The order is the
        /// collection's key enumeration order.
        /// </summary>
        public string[] GetDMSNames()
        {
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(this.GetType().ToString(), "GetDMSNames()");
            }
            string[] dmsNames;
            ArrayList names = new ArrayList();
            foreach (string key in this.connectorConfigurationsObject.Configurations.Keys)
            {
                names.Add(key);
            }
            // The array is sized from the list count, so its length equals the number of
            // configured DMS entries.
            dmsNames = new string[names.Count];
            for (int i = 0; i < names.Count; ++i)
            {
                dmsNames[i] = (string)names[i].ToString();
            }

            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceExit(this.GetType().ToString(), "GetDMSNames()");
            }

            return dmsNames;
        }

        /// <summary>
        /// Returns the DMSType enum value's name as a string, for example the name the indexer
        /// switch matches on. The lookup runs after the exit trace is written, so a failed lookup
        /// throws after tracing already reports an exit.
        /// </summary>
        public string GetDMSType(string dmsName)
        {
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(this.GetType().ToString(), "GetDMSType()");
            }
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceExit(this.GetType().ToString(), "GetDMSType()");
            }
            // No ContainsKey check is made first, so an unknown dmsName has no guarded path here;
            // callers can check it with ContainsDMSConfiguration first.
            return  ((ConnectorConfiguration)this.connectorConfigurationsObject.Configurations[dmsName]).DMSType.ToString();
        }
        #endregion
    }
}
