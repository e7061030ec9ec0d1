/*
 * Keeps an editable, in-memory set of named document management system connector configurations
 * and writes it to XML files. The constructor fills the shared connectorConfigurationsObject from
 * the default file when that file exists; otherwise it writes the empty set to both the default
 * and the backup path. Dotted setting paths go through the indexer setter. It finds the named
 * entry, switches on its DMSType and hands the path to one per-type parser, which converts the
 * text value and assigns one property. The add, delete and active-flag methods edit the same
 * Hashtable. Nothing reaches disk until StoreConfiguration runs, and that call also refreshes the
 * cached XML text from the file it wrote.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Xml.Serialization.Advanced;

using obrefen.dgpcmncs.core.diagnostics;

namespace Obrefen.CalveLor.Rms.Configuration
{
    /// <summary>
    /// Adds editing and saving to the read-only base class. It keeps no state of its own: it reads
    /// and writes the connectorConfigurationsObject and connectorConfigurationXmlString fields it
    /// inherits. The get paths it does not override, such as the indexer getter,
    /// ContainsDMSConfiguration and GetActiveDMS, therefore see every change made here at once.
    /// </summary>
    public class RMSConfigurationReadWrite : RMSConfigurationReadOnly, IRMSConfigurationReadWrite
    {
        /// <summary>
        /// Overridden so that the cached XML text can be written here as well as read.
        /// StoreConfiguration assigns it the exact contents of the file it has just written, which
        /// keeps the cached text in step with what is on disk.
        /// </summary>
        protected override string ConnectorConfigurationXmlString
        {
            get
            {
                return connectorConfigurationXmlString;
            }
            set
            {
                connectorConfigurationXmlString = value;
            }
        }
        /// <summary>
        /// This is the public way to get an instance, because the constructor is protected. Each
        /// call builds a new object, so each call either loads the default file or creates it. Two
        /// instances made this way hold separate in-memory copies, and neither sees the other's
        /// unsaved edits.
        /// </summary>
        public static IRMSConfigurationReadWrite CreateConfiguration()
        {
            return new RMSConfigurationReadWrite();
        }
        /// <summary>
        /// Constructor
        /// </summary>
        protected RMSConfigurationReadWrite()
        {
            //Check if trace level is set to 4
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(GetType().ToString(), "ConfigurationReadOnly()");
            }

            //Allocate memory for the new object
            connectorConfigurationsObject = new ConnectorConfigurations();
            // The table starts empty and maps a DMS name to its ConnectorConfiguration. Every
            // lookup, add, delete and active-flag change in this class goes through it, so it must
            // exist before loading or storing is attempted below.
            connectorConfigurationsObject.Configurations = new Hashtable();

            //If configuration file exists
            if (File.Exists(StringConstants.rmsConfigurationFilePath))
            {
                // When the default file exists, its contents are applied through the base class's
                // UpdateRMSConfiguration, which is given the same default path that File.Exists
                // just checked.
                LoadConfiguration();
            }
            else
            {
                // On first run there is no file, so the empty set is written to both the default
                // and the backup path. This also fills the cached XML text. A write failure here
                // is rethrown by StoreConfiguration and escapes the constructor, so no instance is
                // returned.
                StoreConfiguration();
            }

            //Check if trace level is set to 4
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceExit(GetType().ToString(), "ConfigurationReadOnly()");
            }
        }
        /// <summary>
        /// Sets the configuration setting for the given path 
        /// </summary>
        public override string this[string pathToSetting]
        {
            get
            {
                // Reads are left entirely to the base class; this override adds only the setter.
                return base[pathToSetting];
            }
            // Takes a path of the form DMSName.Setting or DMSName.Group.Setting. For example,
            // "Main.ServerPort" with the value "8080" splits into ["Main", "ServerPort"], and if
            // the "Main" entry is Documentum its ServerPort becomes 8080. The change lives only in
            // memory until StoreConfiguration is called.
            set
            {
                //Check if trace level is set to 4
                if (CommonLogger.IsTracing())
                {
                    CommonLogger.TraceEntry(GetType().ToString(), "ConfigurationReadWrite Indexer");
                }
                //Parse the path and set the configuration settings
                try
                {
                    //Split a path according to "." as a separator
                    string[] pathNodes = pathToSetting.Split('.');

                    //Check if the path to the setting is valid
                    if (pathNodes.Length < 2)
                    {
                        //Check if trace level is set to 4
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(GetType().ToString(), "ConfigurationReadWrite Indexer");
                        }
                        // A path with no dot, such as "Main", splits into a single node and is
                        // rejected here; an empty string also gives one node. Like every other
                        // error in this setter, this exception is caught below and rethrown in
                        // wrapped form.
                        throw new Exception("Path to setting is invalid");
                    }

                    //Get the DMSName from the path
                    string dmsName = pathNodes[0];

                    //Get the appropriate configuration class
                    ConnectorConfiguration connectorConfiguration = (ConnectorConfiguration)
                                    connectorConfigurationsObject.Configurations[dmsName];
                    // Hashtable returns null for a missing key, so an unknown DMS name fails on
                    // this line with a NullReferenceException, which the catch then wraps. The
                    // name is always the first segment, so a DMS name that itself contains a dot
                    // cannot be reached through this setter.
                    switch (connectorConfiguration.DMSType)
                    {
                        case DMSType.DocumentLibrary:
                            {
                                // Each parser gets the whole node array, with the DMS name still
                                // at index 0, and reads from index 1 on. A null value makes
                                // value.ToString() throw before the parser runs, so this setter
                                // cannot set a setting to null.
                                ParseDocumentLibraryConfigurationForSetting(
                                            connectorConfiguration.DocumentLibraryConfiguration, pathNodes, value.ToString());

                                //Check if trace level is set to 4
                                if (CommonLogger.IsTracing())
                                {
                                    CommonLogger.TraceExit(GetType().ToString(), "ConfigurationReadWrite Indexer");
                                }
                                // Returning straight after the parser keeps the switch from
                                // reaching the default branch. The trace exit is written just
                                // before, on the success path.
                                return;
                            }
                        case DMSType.Documentum:
                            {
                                // Documentum accepts only two-segment paths: ServerName,
                                // ServerPort and DocBase.
                                ParseDocumentumConfigurationForSetting(
                                            connectorConfiguration.DocumentumConfiguration, pathNodes, value.ToString());

                                //Check if trace level is set to 4
                                if (CommonLogger.IsTracing())
                                {
                                    CommonLogger.TraceExit(GetType().ToString(), "ConfigurationReadWrite Indexer");
                                }
                                return;
                            }
                        case DMSType.DocuShare:
                            {
                                // DocuShare accepts two-segment server settings and three-segment
                                // paths under the NetworkSettings or SSLSettings group; see its
                                // parser for how the group segment is checked.
                                ParseDocuShareConfigurationForSetting(
                                            connectorConfiguration.DocuShareConfiguration, pathNodes, value.ToString());
                                
                                //Check if trace level is set to 4
                                if (CommonLogger.IsTracing())
                                {
                                    CommonLogger.TraceExit(GetType().ToString(), "ConfigurationReadWrite Indexer");
                                }
                                return;
                            }
                        case DMSType.WebDav:
                            {
                                // WebDAV uses the same two- and three-segment layout as DocuShare
                                // but writes to the entry's WebDAVConfiguration object.
                                ParseWebDAVConfigurationForSetting(
                                            connectorConfiguration.WebDAVConfiguration, pathNodes, value.ToString());

                                //Check if trace level is set to 4
                                if (CommonLogger.IsTracing())
                                {
                                    CommonLogger.TraceExit(GetType().ToString(), "ConfigurationReadWrite Indexer");
                                }
                                return;
                            }
                        case DMSType.FileSystem:
                            {
                                // FileSystem has a single writable setting, the root directory
                                // path, given as a two-segment path.
                                ParseFileSystemConfigurationForSetting(
                                            connectorConfiguration.FileSystemConfiguration, pathNodes, value.ToString());

                                //Check if trace level is set to 4
                                if (CommonLogger.IsTracing())
                                {
                                    CommonLogger.TraceExit(GetType().ToString(), "ConfigurationReadWrite Indexer");
                                }
                                return;
                            }
                        case DMSType.SharePoint:
                            {
                                // SharePoint accepts two-segment paths for the server URL and the
                                // gateway service port.
                                ParseSharePointConfigurationForSetting(
                                            connectorConfiguration.SharePointConfiguration, pathNodes,value.ToString());

                                //Check if trace level is set to 4
                                if (CommonLogger.IsTracing())
                                {
                                    CommonLogger.TraceExit(GetType().ToString(), "ConfigurationReadWrite Indexer");
                                }
                                return;
                            }
                        default:
                            {
                                //Check if trace level is set to 4
                                if (CommonLogger.IsTracing())
                                {
                                    CommonLogger.TraceExit(GetType().ToString(), "ConfigurationReadWrite Indexer");
                                }
                                // Reached when the entry exists but its DMSType is none of the six
                                // listed above. No setting can be written for such an entry
                                // through this setter.
                                throw new Exception("DMSType specified does not exist");
                            }
                    }   //End of switch 
                }//End of try
                catch (Exception e)
                {
                    //Check if trace level is set to 4
                    if (CommonLogger.IsTracing())
                    {
                        CommonLogger.TraceExit(GetType().ToString(), "ConfigurationReadWrite Indexer");
                    }
                    // Every failure in the setter arrives here: the path and type errors thrown
                    // above, unknown names in the parsers, and FormatException or
                    // OverflowException from the value conversions. Each is rethrown as a plain
                    // Exception whose message is the full text of the original, stack trace
                    // included, so callers cannot catch by the original exception type.
                    throw new Exception(e.ToString());
                }
            }//End of set
        }
        /// <summary>
        /// Parses the configuration object for the document library DMS type
        /// </summary>
        private void ParseDocumentLibraryConfigurationForSetting
            (DocumentLibraryConfiguration documentLibraryConfiguration, string[] pathNodes, string setValue)
        {
            //Check if trace level is set to 4
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(GetType().ToString(), "ParseDocumentLibraryConfigurationForSetting()");
            }
            // Only two-node paths are accepted for this type, and ServerName is the only name.
            // Every branch of the inner switch either returns or throws, so case 2 never falls
            // through to the default branch.
            switch (pathNodes.Length)
            {
                case 2:
                    {
                        switch (pathNodes[1])
                        {
                            case "ServerName":
                                {
                                    // Convert.ToString on a string returns it unchanged, so the
                                    // value is stored exactly as given, including an empty string.
                                    documentLibraryConfiguration.ServerName = Convert.ToString(setValue);
                                    //Check if trace level is set to 4
                                    if (CommonLogger.IsTracing())
                                    {
                                        CommonLogger.TraceExit(GetType().ToString(), "ParseDocumentLibraryConfigurationForSetting()");
                                    }
                                    return;
                                }
                            default:
                                {
                                    //Check if trace level is set to 4
                                    if (CommonLogger.IsTracing())
                                    {
                                        CommonLogger.TraceExit(GetType().ToString(), "ParseDocumentLibraryConfigurationForSetting()");
                                    }
                                    throw new Exception("Document Library path to setting does not exist");
                                }
                        }   //End of switch
                    }//End of case 2
                // Paths of three or more segments, such as "Lib.Group.ServerName", end here.
                // Shorter paths never arrive, because the indexer rejects them.
                default:
                    {
                        //Check if trace level is set to 4
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocumentLibraryConfigurationForSetting()");
                        }
                        throw new Exception("Document Library path to setting does not exist");
                    }
            }   //End of switch
        }
        /// <summary>
        /// Parses the configuration object for the Documentum DMS type
        /// </summary>
        private void ParseDocumentumConfigurationForSetting
            (DocumentumConfiguration documentumConfiguration, string[] pathNodes, string setValue)
        {
            //Check if trace level is set to 4
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(GetType().ToString(), "ParseDocumentumConfigurationForSetting()");
            }
            // Accepts three two-node settings. The text value is converted to the property's type
            // before assignment, so a failed conversion leaves the old value in place.
            switch (pathNodes.Length)
            {
                case 2:
                    {
                        switch (pathNodes[1])
                        {
                            case "ServerName":
                                {
                                    documentumConfiguration.ServerName = Convert.ToString(setValue);
                                    //Check if trace level is set to 4
                                    if (CommonLogger.IsTracing())
                                    {
                                        CommonLogger.TraceExit(GetType().ToString(), "ParseDocumentumConfigurationForSetting()");
                                    }
                                    return;
                                }
                            case "ServerPort":
                                {
                                    // Convert.ToUInt32 turns "8080" into 8080. It throws
                                    // FormatException for text such as "80a" or an empty string,
                                    // and OverflowException for "-1" or anything above 4294967295.
                                    // The error reaches the caller through the indexer's catch.
                                    documentumConfiguration.ServerPort = Convert.ToUInt32(setValue);
                                    //Check if trace level is set to 4
                                    if (CommonLogger.IsTracing())
                                    {
                                        CommonLogger.TraceExit(GetType().ToString(), "ParseDocumentumConfigurationForSetting()");
                                    }
                                    return;
                                }
                            case "DocBase":
                                {
                                    //Check if trace level is set to 4
                                    if (CommonLogger.IsTracing())
                                    {
                                        CommonLogger.TraceExit(GetType().ToString(), "ParseDocumentumConfigurationForSetting()");
                                    }
                                    // The path segment is DocBase, but the property written is
                                    // DocBaseName. On this branch the trace exit is logged before
                                    // the assignment rather than after it.
                                    documentumConfiguration.DocBaseName = Convert.ToString(setValue);
                                    return;
                                }
                            default:
                                {
                                    //Check if trace level is set to 4
                                    if (CommonLogger.IsTracing())
                                    {
                                        CommonLogger.TraceExit(GetType().ToString(), "ParseDocumentumConfigurationForSetting()");
                                    }
                                    throw new Exception("Documentum path to setting does not exist");
                                }
                        }   //End of switch
                    }//End of case 2
                // Any segment count other than two lands here, which in practice means four or
                // more.
                default:
                    {
                        //Check if trace level is set to 4
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocumentumConfigurationForSetting()");
                        }
                        throw new Exception("Documentum path to setting does not exist");
                    }
            }   //End of switch
        }
        /// <summary>
        /// Parses the configuration object for the DocuShare DMS type
        /// </summary>
        private void ParseDocuShareConfigurationForSetting
            (DocuShareConfiguration docuShareConfiguration, string[] pathNodes, string setValue)
        {
            //Check if trace level is set to 4
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
            }
            // Two-node paths set ServerName or ServerPort. Three-node paths set one certificate
            // flag on SSLSettings or one value on NetworkSettings, both nested objects of this
            // DocuShare configuration.
            switch (pathNodes.Length)
            {
                case 2:
                    {
                        switch (pathNodes[1])
                        {
                            case "ServerName":
                                {
                                    docuShareConfiguration.ServerName = Convert.ToString(setValue);
                                    //Check if trace level is set to 4
                                    if (CommonLogger.IsTracing())
                                    {
                                        CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                    }
                                    return;
                                }
                            case "ServerPort":
                                {
                                    // Follows the same unsigned parsing rules as the other port
                                    // settings: digits only, within 0 to 4294967295.
                                    docuShareConfiguration.ServerPort = Convert.ToUInt32(setValue);
                                    //Check if trace level is set to 4
                                    if (CommonLogger.IsTracing())
                                    {
                                        CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                    }
                                    return;
                                }
                            default:
                                {
                                    //Check if trace level is set to 4
                                    if (CommonLogger.IsTracing())
                                    {
                                        CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                    }
                                    throw new Exception("DocuShare path to setting does not exist");
                                }
                        }   //End of switch
                    }//End of case 2
                case 3:
                    {
                        // The middle segment only has to be NetworkSettings or SSLSettings; which
                        // property gets written depends on the last segment alone. So
                        // "DS.NetworkSettings.CertExpired" still sets the SSL flag, and
                        // "DS.SSLSettings.ProxyPort" still sets the network proxy port.
                        if (pathNodes[1] == "NetworkSettings" || pathNodes[1] == "SSLSettings")
                        {
                            // Each certificate case below follows one pattern: parse the text as a
                            // Boolean, assign one flag on SSLSettings, write the trace exit and
                            // return.
                            switch (pathNodes[2])
                            {
                                case "CertCNMatchViolation":
                                    {
                                        // CertCNMatchViolation and the later CertNameViolation
                                        // case both write the same CertNameViolation flag. Either
                                        // segment name sets it, and whichever is set last wins.
                                        docuShareConfiguration.SSLSettings.CertNameViolation = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertExpired":
                                    {
                                        // Convert.ToBoolean accepts "true" or "false" in any
                                        // letter case, for example "TRUE". Text such as "1" or
                                        // "yes" throws FormatException, which reaches the caller
                                        // wrapped by the indexer, and the flag keeps its previous
                                        // value.
                                        docuShareConfiguration.SSLSettings.CertExpired = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertValidityPeriodViolation":
                                    {
                                        docuShareConfiguration.SSLSettings.CertValidityPeriodViolation = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertRoleViolation":
                                    {
                                        docuShareConfiguration.SSLSettings.CertRoleViolation = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertPathLenConstViolation":
                                    {
                                        docuShareConfiguration.SSLSettings.CertPathLenConstViolation = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertUnknownCriticalExt":
                                    {
                                        docuShareConfiguration.SSLSettings.CertUnknownCriticalExt = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertPurposeViolation":
                                    {
                                        docuShareConfiguration.SSLSettings.CertPurposeViolation = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertIssuerViolation":
                                    {
                                        docuShareConfiguration.SSLSettings.CertIssuerViolation = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertMalformed":
                                    {
                                        docuShareConfiguration.SSLSettings.CertMalformed = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertRootTrustViolation":
                                    {
                                        docuShareConfiguration.SSLSettings.CertRootTrustViolation = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertIntChainingError":
                                    {
                                        docuShareConfiguration.SSLSettings.CertIntChainingError = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertGenTrustViolation":
                                    {
                                        docuShareConfiguration.SSLSettings.CertGenTrustViolation = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertIssuerRevocation":
                                    {
                                        docuShareConfiguration.SSLSettings.CertIssuerRevocation = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertTestRootTrustViolation":
                                    {
                                        docuShareConfiguration.SSLSettings.CertTestRootTrustViolation = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertRevocationFailure":
                                    {
                                        docuShareConfiguration.SSLSettings.CertRevocationFailure = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertReqUsageViolation":
                                    {
                                        docuShareConfiguration.SSLSettings.CertReqUsageViolation = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertUntrustedByUser":
                                    {
                                        docuShareConfiguration.SSLSettings.CertUntrustedByUser = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertUntrustedCA":
                                    {
                                        docuShareConfiguration.SSLSettings.CertUntrustedCA = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertInvalidPolicy":
                                    {
                                        docuShareConfiguration.SSLSettings.CertInvalidPolicy = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertNameViolation":
                                    {
                                        // This writes the same flag as the CertCNMatchViolation
                                        // case above, so both path names map to one stored value.
                                        docuShareConfiguration.SSLSettings.CertNameViolation = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "ProxyAddress":
                                    {
                                        // From here on, the cases write to NetworkSettings rather
                                        // than SSLSettings. The proxy address is stored as plain
                                        // text with no check of its format.
                                        docuShareConfiguration.NetworkSettings.ProxyAddress = Convert.ToString(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "ProxyPort":
                                    {
                                        // ProxyPort is parsed as an unsigned 32-bit number, so an
                                        // empty string or text with letters throws
                                        // FormatException.
                                        docuShareConfiguration.NetworkSettings.ProxyPort = Convert.ToUInt32(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "IOTimeout":
                                    {
                                        // IOTimeout uses the same unsigned parsing, so a negative
                                        // timeout such as "-5" is rejected with OverflowException
                                        // rather than stored.
                                        docuShareConfiguration.NetworkSettings.IOTimeout = Convert.ToUInt32(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                default:
                                    {
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                                        }
                                        // An unknown last segment under an accepted group name,
                                        // for example "DS.SSLSettings.CertFoo", ends here.
                                        throw new Exception("DocuShare path to setting does not exist");
                                    }
                            }   //End of switch
                        }//End if
                        //Check if trace level is set to 4
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        // Reached when there are three nodes but the middle one is neither
                        // NetworkSettings nor SSLSettings, for example "DS.Proxy.ProxyPort".
                        throw new Exception("DocuShare path to setting does not exist");
                    }
                default:
                    {
                        //Check if trace level is set to 4
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(GetType().ToString(), "ParseDocuShareConfigurationForSetting()");
                        }
                        // Paths of four or more segments end here; shorter ones are stopped
                        // earlier by the indexer.
                        throw new Exception("DocuShare path to setting does not exist");
                    }
            }   //End of switch
        }
        /// <summary>
        /// Parses the configuration object for the WebDAV DMS type
        /// </summary>
        private void ParseWebDAVConfigurationForSetting
            (WebDAVConfiguration webDAVConfiguration, string[] pathNodes, string setValue)
        {
            //Check if trace level is set to 4
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
            }
            // Follows the DocuShare parser's layout exactly: ServerName and ServerPort as two-node
            // paths, and the same certificate and network names as three-node paths, written to
            // this WebDAV configuration's nested objects.
            switch (pathNodes.Length)
            {
                case 2:
                    {
                        switch (pathNodes[1])
                        {
                            case "ServerName":
                                {
                                    webDAVConfiguration.ServerName = Convert.ToString(setValue);
                                    //Check if trace level is set to 4
                                    if (CommonLogger.IsTracing())
                                    {
                                        CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                    }
                                    return;
                                }
                            case "ServerPort":
                                {
                                    webDAVConfiguration.ServerPort = Convert.ToUInt32(setValue);
                                    //Check if trace level is set to 4
                                    if (CommonLogger.IsTracing())
                                    {
                                        CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                    }
                                    return;
                                }
                            default:
                                {
                                    //Check if trace level is set to 4
                                    if (CommonLogger.IsTracing())
                                    {
                                        CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                    }
                                    throw new Exception("WebDAV path to setting does not exist");
                                }
                        }   //End of switch
                    }//End of case 2
                case 3:
                    {
                        // As in the DocuShare parser, the group segment is only checked against
                        // the two allowed names and is not matched to the property. The last
                        // segment alone decides which object and field get written.
                        if (pathNodes[1] == "NetworkSettings" || pathNodes[1] == "SSLSettings")
                        {
                            switch (pathNodes[2])
                            {
                                case "CertCNMatchViolation":
                                    {
                                        // Here too, CertCNMatchViolation and CertNameViolation
                                        // both set the single CertNameViolation flag.
                                        webDAVConfiguration.SSLSettings.CertNameViolation = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertExpired":
                                    {
                                        // Boolean text is parsed with Convert.ToBoolean, so only
                                        // "true" or "false" in any letter case is accepted;
                                        // anything else throws and leaves the flag as it was.
                                        webDAVConfiguration.SSLSettings.CertExpired = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertValidityPeriodViolation":
                                    {
                                        webDAVConfiguration.SSLSettings.CertValidityPeriodViolation = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertRoleViolation":
                                    {
                                        webDAVConfiguration.SSLSettings.CertRoleViolation = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertPathLenConstViolation":
                                    {
                                        webDAVConfiguration.SSLSettings.CertPathLenConstViolation = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertUnknownCriticalExt":
                                    {
                                        webDAVConfiguration.SSLSettings.CertUnknownCriticalExt = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertPurposeViolation":
                                    {
                                        webDAVConfiguration.SSLSettings.CertPurposeViolation = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertIssuerViolation":
                                    {
                                        webDAVConfiguration.SSLSettings.CertIssuerViolation = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertMalformed":
                                    {
                                        webDAVConfiguration.SSLSettings.CertMalformed = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertRootTrustViolation":
                                    {
                                        webDAVConfiguration.SSLSettings.CertRootTrustViolation = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertIntChainingError":
                                    {
                                        webDAVConfiguration.SSLSettings.CertIntChainingError = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertGenTrustViolation":
                                    {
                                        webDAVConfiguration.SSLSettings.CertGenTrustViolation = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertIssuerRevocation":
                                    {
                                        webDAVConfiguration.SSLSettings.CertIssuerRevocation = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertTestRootTrustViolation":
                                    {
                                        webDAVConfiguration.SSLSettings.CertTestRootTrustViolation = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertRevocationFailure":
                                    {
                                        webDAVConfiguration.SSLSettings.CertRevocationFailure = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertReqUsageViolation":
                                    {
                                        webDAVConfiguration.SSLSettings.CertReqUsageViolation = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertUntrustedByUser":
                                    {
                                        webDAVConfiguration.SSLSettings.CertUntrustedByUser = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertUntrustedCA":
                                    {
                                        webDAVConfiguration.SSLSettings.CertUntrustedCA = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertInvalidPolicy":
                                    {
                                        webDAVConfiguration.SSLSettings.CertInvalidPolicy = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "CertNameViolation":
                                    {
                                        webDAVConfiguration.SSLSettings.CertNameViolation = Convert.ToBoolean(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "ProxyAddress":
                                    {
                                        // The network cases start here; the proxy address is
                                        // stored as text without validation.
                                        webDAVConfiguration.NetworkSettings.ProxyAddress = Convert.ToString(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "ProxyPort":
                                    {
                                        // ProxyPort must be unsigned digits within 0 to
                                        // 4294967295, otherwise FormatException or
                                        // OverflowException propagates.
                                        webDAVConfiguration.NetworkSettings.ProxyPort = Convert.ToUInt32(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                case "IOTimeout":
                                    {
                                        // IOTimeout is also parsed as UInt32, so negative values
                                        // throw OverflowException.
                                        webDAVConfiguration.NetworkSettings.IOTimeout = Convert.ToUInt32(setValue);
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                        }
                                        return;
                                    }
                                default:
                                    {
                                        //Check if trace level is set to 4
                                        if (CommonLogger.IsTracing())
                                        {
                                            CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                                        }
                                        throw new Exception("DocuShare path to setting does not exist");
                                    }
                            }   //End of switch
                        }//End if
                        //Check if trace level is set to 4
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                        }
                        // Reached when there are three nodes but the middle segment is not one of
                        // the two group names.
                        throw new Exception("WebDAV path to setting does not exist");
                    }
                default:
                    {
                        //Check if trace level is set to 4
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(GetType().ToString(), "ParseWebDAVConfigurationForSetting()");
                        }
                        // Paths of four or more segments end here.
                        throw new Exception("WebDAV path to setting does not exist");
                    }
            }   //End of switch
        }
        /// <summary>
        /// Parses the configuration object for the FileSystem DMS type
        /// </summary>
        private void ParseFileSystemConfigurationForSetting
            (FileSystemConfiguration fileSystemConfiguration, string[] pathNodes, string setValue)
        {
            //Check if trace level is set to 4
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(GetType().ToString(), "ParseFileSystemConfigurationForSetting()");
            }
            // Only RootDirectoryPath, given as a two-node path, can be written. The text is stored
            // without checking that the directory exists or that the path is well formed.
            switch (pathNodes.Length)
            {
                case 2:
                    {
                        switch (pathNodes[1])
                        {
                            case "RootDirectoryPath":
                                {
                                    fileSystemConfiguration.RootDirectoryPath = Convert.ToString(setValue);
                                    //Check if trace level is set to 4
                                    if (CommonLogger.IsTracing())
                                    {
                                        CommonLogger.TraceExit(GetType().ToString(), "ParseFileSystemConfigurationForSetting()");
                                    }
                                    return;
                                }
                            default:
                                {
                                    //Check if trace level is set to 4
                                    if (CommonLogger.IsTracing())
                                    {
                                        CommonLogger.TraceExit(GetType().ToString(), "ParseFileSystemConfigurationForSetting()");
                                    }
                                    throw new Exception("File System path to setting does not exist");
                                }
                        }   //End of switch
                    }//End of case 2
                default:
                    {
                        //Check if trace level is set to 4
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(GetType().ToString(), "ParseFileSystemConfigurationForSetting()");
                        }
                        throw new Exception("File System path to setting does not exist");
                    }
            }   //End of switch
        }
        /// <summary>
        /// Parses the configuration object for the SharePoint DMS type
        /// </summary>
        private void ParseSharePointConfigurationForSetting
            (SharePointConfiguration sharePointConfiguration, string[] pathNodes, string setValue)
        {
            //Check if trace level is set to 4
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(GetType().ToString(), "ParseSharePointConfigurationForSetting()");
            }
            // Accepts two-node paths only: ServerURL is stored as text and GatewayServicePort is
            // parsed as UInt32.
            switch (pathNodes.Length)
            {
                case 2:
                    {
                        switch (pathNodes[1])
                        {
                            case "ServerURL":
                                {
                                    sharePointConfiguration.ServerURL = Convert.ToString(setValue);
                                    //Check if trace level is set to 4
                                    if (CommonLogger.IsTracing())
                                    {
                                        CommonLogger.TraceExit(GetType().ToString(), "ParseSharePointConfigurationForSetting()");
                                    }
                                    return;
                                }
                            case "GatewayServicePort":
                                {
                                    // Conversion runs before assignment, so non-numeric or
                                    // out-of-range port text throws and leaves the previous port
                                    // in place.
                                    sharePointConfiguration.GatewayServicePort = Convert.ToUInt32(setValue);
                                    //Check if trace level is set to 4
                                    if (CommonLogger.IsTracing())
                                    {
                                        CommonLogger.TraceExit(GetType().ToString(), "ParseSharePointConfigurationForSetting()");
                                    }
                                    return;
                                }
                            default:
                                {
                                    //Check if trace level is set to 4
                                    if (CommonLogger.IsTracing())
                                    {
                                        CommonLogger.TraceExit(GetType().ToString(), "ParseSharePointConfigurationForSetting()");
                                    }
                                    throw new Exception("SharePoint path to setting does not exist");
                                }
                        }   //End of switch
                    }//End of case 2
                default:
                    {
                        //Check if trace level is set to 4
                        if (CommonLogger.IsTracing())
                        {
                            CommonLogger.TraceExit(GetType().ToString(), "ParseSharePointConfigurationForSetting()");
                        }
                        throw new Exception("SharePoint path to setting does not exist");
                    }
            }   //End of switch
        }
        /// <summary>
        /// Deletes the named DMS configuration
        /// </summary>
        public void DeleteConfiguration(string dmsName)
        {
            //Check if trace level is set to 4
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(GetType().ToString(), "DeleteConfiguration()");
            }

            //Check if the given DMS name exists
            if (ContainsDMSConfiguration(dmsName))
            {
                // ContainsDMSConfiguration is a base-class check; once it passes, the entry is
                // removed from the table that every other method here reads. The active-DMS
                // comparison that follows runs after the removal, against whatever GetActiveDMS
                // reports at that point. When it matches, the collection-level ActiveDMS field is
                // cleared, not the per-entry flags that SetActiveDMS manages. Like every edit
                // here, the removal is not saved until StoreConfiguration is called.
                connectorConfigurationsObject.Configurations.Remove(dmsName);

                //Check if the active DMS is same as the DMS selected for removal
                if (GetActiveDMS() == dmsName)
                {
                    //The DMS being removed is the Active DMS so clear the Active DMS
                    connectorConfigurationsObject.ActiveDMS = null;
                }
            }
            else
            {
                // An unknown name leaves the table unchanged and throws without writing the trace
                // exit.
                throw new Exception("DMS configuration name specified does not exist");
            }

            //Check if trace level is set to 4
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceExit(GetType().ToString(), "DeleteConfiguration()");
            }
        }
        /// <summary>
        /// Adds an empty DMS configuration with the given DMS Name  
        /// </summary>
        public void AddEmptyConfiguration(string newDMSName, string dmsType, bool status)
        {
            //Check if trace level is set to 4
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(GetType().ToString(), "AddEmptyConfiguration()");
            }

            // A duplicate name is rejected before any object is built. This check sits outside the
            // try below, so its exception does reach the caller.
            if (ContainsDMSConfiguration(newDMSName))
            {
                throw new Exception("Trying to add the same DMS name multiple times");
            }

            // Errors inside this try are logged only when tracing is on and are not rethrown, so
            // the caller gets no signal if building or adding the entry fails.
            try
            {
                //Check which type of DMS type is specified
                ConnectorConfiguration newConnnectorConfiguration;
                // The type is matched by exact, case-sensitive text, so it must be spelled
                // "WebDav", "DocuShare" and so on. A string that matches no case adds nothing and
                // raises no error.
                switch (dmsType)
                {
                    case "SharePoint":
                        {
                            // Each branch builds a fresh type-specific object with its default
                            // values, wraps it in a ConnectorConfiguration with only that slot
                            // filled, copies status into the entry's ActiveDMS flag and adds it to
                            // the table. Unlike SetActiveDMS, passing true here leaves the other
                            // entries' flags alone, so two entries can be flagged active at once.
                            SharePointConfiguration sharePointConfiguration = new SharePointConfiguration();
                            newConnnectorConfiguration = CreateNewConnectorConfiguration(newDMSName, DMSType.SharePoint, sharePointConfiguration);
                            newConnnectorConfiguration.ActiveDMS = status;
                            AddNewConnectorConfiguration(newConnnectorConfiguration);
                        }
                        break;
                    case "DocumentLibrary":
                        {
                            DocumentLibraryConfiguration documentLibraryConfiguration = new DocumentLibraryConfiguration();
                            newConnnectorConfiguration = CreateNewConnectorConfiguration(newDMSName, DMSType.DocumentLibrary, documentLibraryConfiguration);
                            newConnnectorConfiguration.ActiveDMS = status;
                            AddNewConnectorConfiguration(newConnnectorConfiguration);
                        }
                        break;
                    case "Documentum":
                        {
                            DocumentumConfiguration documentumConfiguration = new DocumentumConfiguration();
                            newConnnectorConfiguration = CreateNewConnectorConfiguration(newDMSName, DMSType.Documentum, documentumConfiguration);
                            newConnnectorConfiguration.ActiveDMS = status;
                            AddNewConnectorConfiguration(newConnnectorConfiguration);
                        }
                        break;
                    case "DocuShare":
                        {
                            DocuShareConfiguration docuShareConfiguration = new DocuShareConfiguration();
                            newConnnectorConfiguration = CreateNewConnectorConfiguration(newDMSName, DMSType.DocuShare, docuShareConfiguration);
                            newConnnectorConfiguration.ActiveDMS = status;
                            AddNewConnectorConfiguration(newConnnectorConfiguration);
                        }
                        break;
                    case "WebDav":
                        {
                            WebDAVConfiguration webdavConfiguration = new WebDAVConfiguration();
                            newConnnectorConfiguration = CreateNewConnectorConfiguration(newDMSName, DMSType.WebDav, webdavConfiguration);
                            newConnnectorConfiguration.ActiveDMS = status;
                            AddNewConnectorConfiguration(newConnnectorConfiguration);
                        }
                        break;
                    case "FileSystem":
                        {
                            FileSystemConfiguration fileSysConfiguration = new FileSystemConfiguration();
                            newConnnectorConfiguration = CreateNewConnectorConfiguration(newDMSName, DMSType.FileSystem, fileSysConfiguration);
                            newConnnectorConfiguration.ActiveDMS = status;
                            AddNewConnectorConfiguration(newConnnectorConfiguration);
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                //Check if trace level is set to 4
                if (CommonLogger.IsTracing())
                {
                    CommonLogger.LogException("AddEmptyConfiguration()", GetType().ToString(), e.ToString());
                }
            }

            //Check if trace level is set to 4
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(GetType().ToString(), "AddEmptyConfiguration()");
            }
        }
        /// <summary>
        /// Sets the name or IP address of the Authentication Server
        /// </summary>
        public void SetAuthenticationServer(string authServer)
        {
            // Stored only on the in-memory object; it is written to the file on the next
            // StoreConfiguration.
            connectorConfigurationsObject.AuthenticationServer = authServer;
        }
        /// <summary>
        /// Gets the name or IP address of the Authentication Server
        /// </summary>
        public string GetAuthenticationServer()
        {
            return connectorConfigurationsObject.AuthenticationServer;
        }
        /// <summary>
        /// Sets a boolean parameter indicating if we should authenticate against an auth server
        /// </summary>
        public void SetUsingAuthenticationServer(bool usingAuthServer)
        {
            // Like the server name, this flag is kept in memory and saved only when the
            // configuration is stored.
            connectorConfigurationsObject.UsingAuthenticationServer = usingAuthServer;
        }
        /// <summary>
        /// Gets a boolean parameter indicating if we should authenticate against an auth server
        /// </summary>
        public bool GetUsingAuthenticationServer()
        {
            return connectorConfigurationsObject.UsingAuthenticationServer;
        }
        /// <summary>
        /// Loads the configuration from the default file.
        /// The existing configuration is overwritten
        /// </summary>
        public void LoadConfiguration()
        {
            //Check if trace level is set to 4
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(GetType().ToString(), "LoadConfiguration()");
            }
            // The base class's UpdateRMSConfiguration reads and applies the file. This overload
            // supplies the same default path that the constructor checks.
            UpdateRMSConfiguration(StringConstants.rmsConfigurationFilePath);
            //Check if trace level is set to 4
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceExit(GetType().ToString(), "LoadConfiguration()");
            }
        }
        /// <summary>
        /// Loads the configuration from the given file.
        /// The existing configuration is overwritten
        /// </summary>
        public void LoadConfiguration(string pathToConfigurationFile)
        {
            //Check if trace level is set to 4
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(GetType().ToString(), "LoadConfiguration()");
            }
            // Works like the default overload but for any file, for example a copy kept at the
            // backup path.
            UpdateRMSConfiguration(pathToConfigurationFile);
            //Check if trace level is set to 4
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceExit(GetType().ToString(), "LoadConfiguration()");
            }
        }
        /// <summary>
        /// Stores the configuration in the default file and in the backup file
        /// </summary>
        public void StoreConfiguration()
        {
            // The default file is written first, and if that write throws, the backup is not
            // attempted. Each write ends by re-reading its own file, so after both succeed the
            // cached XML text holds the backup file's contents, which come from the same object.
            StoreConfiguration(StringConstants.rmsConfigurationFilePath);
            StoreConfiguration(StringConstants.rmsConfigurationBackupFilePath);
        }
        /// <summary>
        /// Stores the configuration in the given file
        /// </summary>
        public void StoreConfiguration(string pathToConfigurationFile)
        {
            //Check if trace level is set to 4
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(GetType().ToString(), "StoreConfiguration()");
            }

            //Create the XMLTextWriter so that we could serialize the configuration object to disk 
            //using this formatting.
            XmlTextWriter textWriter = null;
            try
            {
                // Opening the writer on a path creates the file or replaces the contents of an
                // existing one, in UTF-8.
                textWriter = new XmlTextWriter(pathToConfigurationFile, Encoding.UTF8);
                textWriter.Formatting = Formatting.Indented; //Format with indentation and.....

                // The declaration is written as raw text, so the writer outputs it exactly as
                // given, ahead of the indented elements that ToXml writes.
                textWriter.WriteRaw(@"<?xml version=""1.0"" encoding=""utf-8"" ?>");//then write a line raw
                // The configuration set serialises itself through its own ToXml; this method only
                // owns the writer and its lifetime.
                connectorConfigurationsObject.ToXml(textWriter);
            }
            catch (Exception e)
            {
                //Check if trace level is set to 4
                if (CommonLogger.IsTracing())
                {
                    // Errors here are logged only when tracing is on, and are thrown on to the
                    // caller in any case.
                    CommonLogger.LogException("StoreConfiguration()", GetType().ToString(), e.ToString());
                }
                // A bare throw keeps the original exception type and stack trace. Leaving here
                // also skips the read-back at the end of the method, so the cached XML text keeps
                // its earlier value.
                throw;
            }
            finally
            {
                if (textWriter != null)
                {
                    // Closing flushes buffered output and releases the file; the read-back below
                    // depends on both having happened.
                    textWriter.Close();
                }
            }

            //Check if trace level is set to 4
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceExit(GetType().ToString(), "StroeConfiguration()");
            }
            // Runs only after a successful write. It refreshes the cached XML from disk so that it
            // matches exactly what was stored, indentation and declaration included.
            ConnectorConfigurationXmlString = File.ReadAllText(pathToConfigurationFile);
        }
        /// <summary>
        /// Sets the given DMSName as the Active DMS
        /// Sets Active DMS bit to false for all other DMS configurations
        /// </summary>
        public void SetActiveDMS(string activeDMSName)
        {
            //Check if trace level is set to 4
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(GetType().ToString(), "SetActiveDMS()");
            }
            //Search for the given DMS name among the DMS configuration names
            if (connectorConfigurationsObject.Configurations.ContainsKey(activeDMSName))
            {
                //Clear Active DMS for all other DMS Configurations
                bool activeDMSFlag;
                // Reached only when the name is a key of the table. Every entry is visited, and
                // its flag is set true only where the key equals the requested name, so exactly
                // one entry ends up flagged. Example: with keys "A" and "B", SetActiveDMS("B")
                // leaves A false and B true.
                ICollection dmsNames = connectorConfigurationsObject.Configurations.Keys;
                // Each step sets a property on the stored object and leaves the table's keys
                // untouched, so enumerating Keys while doing it does not disturb the enumeration.
                foreach (string dmsName in dmsNames)
                {
                    activeDMSFlag = false;
                    // String == is ordinal and case-sensitive, which matches how the Hashtable
                    // found the key above, so the requested entry is always the one flagged.
                    if (dmsName == activeDMSName)
                    {
                        activeDMSFlag = true;
                    }
                    ((ConnectorConfiguration)(connectorConfigurationsObject.Configurations[dmsName])).ActiveDMS
                            = activeDMSFlag;
                }
            }
            else
            {
                //Check if trace level is set to 4
                if (CommonLogger.IsTracing())
                {
                    CommonLogger.LogException("SetActiveDMS()", GetType().ToString(), "Active DMS Name specified does not exist");
                }
                // An unknown name changes no flags. The exception is thrown whether or not tracing
                // is on; only the log line depends on tracing.
                throw new Exception("Active DMS Name specified does not exist");
            }

            //Check if trace level is set to 4
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceExit(GetType().ToString(), "SetActiveDMS()");
            }
        }
        /// <summary>
        /// Clears the Active DMS
        /// </summary>
        public void ClearActiveDMS()
        {
            //Check if trace level is set to 4
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(GetType().ToString(), "ClearActiveDMS()");
            }
            //Set Active DMS bit to false for all the connector configurations
            bool activeDMSFlag = false;
            // Every entry's flag becomes false, and on an empty table the loop does nothing. The
            // collection-level ActiveDMS field, which DeleteConfiguration clears, is left as it
            // is.
            ICollection dmsNames = connectorConfigurationsObject.Configurations.Keys;
            foreach (string dmsName in dmsNames)
            {
                ((ConnectorConfiguration)(connectorConfigurationsObject.Configurations[dmsName])).ActiveDMS
                        = activeDMSFlag;
            }
            //Check if trace level is set to 4
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceExit(GetType().ToString(), "ClearActiveDMS()");
            }
        }
        /// <summary>
        /// Returns the new connector configuration given the dms type object 
        /// </summary>
        private ConnectorConfiguration CreateNewConnectorConfiguration
            (string dmsName, DMSType dmsType, object dmsTypeObject)
        {
            //Check if trace level is set to 4
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(GetType().ToString(), "CreateNewConnectorConfiguration()");
            }
            // Builds the wrapper that goes into the table. ActiveDMS is not set here, so callers
            // assign it afterwards.
            ConnectorConfiguration newConnectorConfiguration = new ConnectorConfiguration();
            newConnectorConfiguration.DMSName = dmsName;
            newConnectorConfiguration.DMSType = dmsType;
            // All six type-specific slots are cleared first, so that after the matching branch
            // below runs, exactly one slot holds an object and the rest are null.
            newConnectorConfiguration.DocuShareConfiguration = null;
            newConnectorConfiguration.DocumentLibraryConfiguration = null;
            newConnectorConfiguration.DocumentumConfiguration = null;
            newConnectorConfiguration.FileSystemConfiguration = null;
            newConnectorConfiguration.SharePointConfiguration = null;
            newConnectorConfiguration.WebDAVConfiguration = null;
            // An enum's ToString gives the member name, so DMSType.WebDav matches "WebDav". The
            // cast throws InvalidCastException if dmsTypeObject is not the type that goes with
            // dmsType, and an enum value outside these six leaves all slots null.
            if (dmsType.ToString() == "DocuShare")
            {
                newConnectorConfiguration.DocuShareConfiguration = (DocuShareConfiguration)dmsTypeObject;
            }
            else if (dmsType.ToString() == "WebDav")
            {
                newConnectorConfiguration.WebDAVConfiguration = (WebDAVConfiguration)dmsTypeObject;
            }
            else if (dmsType.ToString() == "SharePoint")
            {
                newConnectorConfiguration.SharePointConfiguration = (SharePointConfiguration)dmsTypeObject;
            }
            else if (dmsType.ToString() == "Documentum")
            {
                newConnectorConfiguration.DocumentumConfiguration = (DocumentumConfiguration)dmsTypeObject;
            }
            else if (dmsType.ToString() == "DocumentLibrary")
            {
                newConnectorConfiguration.DocumentLibraryConfiguration = (DocumentLibraryConfiguration)dmsTypeObject;
            }
            else if (dmsType.ToString() == "FileSystem")
            {
                newConnectorConfiguration.FileSystemConfiguration = (FileSystemConfiguration)dmsTypeObject;
            }
            //Check if trace level is set to 4
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceExit(GetType().ToString(), "CreateNewConnectorConfiguration()");
            }
            // The returned object is not yet in the table; AddNewConnectorConfiguration stores it.
            return newConnectorConfiguration;
        }
        /// <summary>
        /// Adds a new DMS configuration 
        /// </summary>
        private void AddNewConnectorConfiguration(ConnectorConfiguration newConnectorConfiguration)
        {
            //Check if trace level is set to 4
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(GetType().ToString(), "CreateNewConnectorConfiguration()");
            }
            try
            {
                // Hashtable.Add throws on an existing key, so this check skips duplicates instead
                // and a repeated name is quietly ignored. AddEmptyConfiguration already rejects
                // duplicates before it gets here.
                if (!connectorConfigurationsObject.Configurations.ContainsKey(newConnectorConfiguration.DMSName))
                {
                    string dmsName = newConnectorConfiguration.DMSName;
                    // The entry is keyed by its own DMSName, so the table key and the stored
                    // object's name always agree for entries added here.
                    connectorConfigurationsObject.Configurations.Add(dmsName, newConnectorConfiguration);
                }
            }
            catch (Exception e)
            {
                //Check if trace level is set to 4
                if (CommonLogger.IsTracing())
                {
                    // A null DMSName makes ContainsKey throw ArgumentNullException. That error,
                    // like any other in the try, is logged only when tracing is on and is not
                    // rethrown, so nothing is added and the caller is not told.
                    CommonLogger.LogException("AddNewConnectorConfiguration()", GetType().ToString(), e.ToString());
                }
            }
            //Check if trace level is set to 4
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceExit(GetType().ToString(), "CreateNewConnectorConfiguration()");
            }
        }
    }   //End of class
}   //End of namespace
