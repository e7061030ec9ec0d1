/*
 * Collects the shared text used by the configuration classes: the XML declaration, error messages,
 * XML element names and DMS type names, and the configuration file paths. Element and type names
 * must be compile-time constants because the serialization code uses them as switch case labels.
 * The two file paths are properties instead, computed from the installation directory on each
 * read.
 */
using obrefen.dgpcmncs.core.tools;

namespace Obrefen.CalveLor.Rms.Configuration
{
    public class StringConstants
    {
        /// <summary>
        /// Backslash-escaped quotes give the literal text of an XML declaration with version 1.0
        /// and utf-8 encoding.
        /// </summary>
        public const string xmlVersionLine = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";

        /// <summary>
        /// These are message texts only. Which exceptions use them is decided by the code that
        /// reads them.
        /// </summary>
        public const string pathToSettingInvalid = "Path to setting is invalid";
        public const string objectIsReadOnly = "Cannot set value, object is read only";
        public const string documentLibrarySettingNotExist = "Document Library path to setting does not exist";
        public const string documentumSettingNotExist = "Documentum path to setting does not exist";
        public const string fileSystemSettingNotExist = "File System path to setting does not exist";
        public const string docuShareSettingNotExist = "DocuShare path to setting does not exist";
        public const string webDAVSettingNotExist = "WebDAV path to setting does not exist";
        public const string sharePointSettingNotExist = "SharePoint path to setting does not exist";
        public const string dmsTypeNotExist = "DMSType specified does not exist";
        public const string rmsConfigurationNotExist = "Could not load configuration from file on disk";
        public const string activeDMSNameNotExist = "Active DMS Name specified does not exist";
        public const string deleteDMSDoesNotExist = "DMS configuration name specified does not exist";
        public const string addingSameDMSNameMultipleTimes = "Trying to add the same DMS name multiple times";

        /// <summary>
        /// These six values must equal the DMSType enum member names exactly, because
        /// ConnectorConfiguration compares DMSType.ToString() with them.
        /// </summary>
        public const string docuShare = "DocuShare";
        public const string documentLibrary = "DocumentLibrary";
        public const string sharePoint = "SharePoint";
        public const string fileSystem = "FileSystem";
        public const string documentum = "Documentum";
        /// <summary>
        /// Spelled "WebDav" to match the enum member DMSType.WebDav, not the class name
        /// WebDAVConfiguration.
        /// </summary>
        public const string webDAV = "WebDav";
        public const string docuShareConfiguration = "DocuShareConfiguration";
        public const string documentLibraryConfiguration = "DocumentLibraryConfiguration";
        public const string sharePointConfiguration = "SharePointConfiguration";
        public const string fileSystemConfiguration = "FileSystemConfiguration";
        public const string documentumConfiguration = "DocumentumConfiguration";
        /// <summary>
        /// This is the element name WebDAVConfiguration writes and FromXml's hard-coded paths look
        /// for, so all three must change together.
        /// </summary>
        public const string webDAVConfiguration = "WebDavConfiguration";
        /// <summary>
        /// The outer element that holds all connections; ConnectorConfigurations writes it with the
        /// authentication attributes.
        /// </summary>
        public const string connectorConfigurations = "ConnectorConfigurations";
        public const string connectorConfiguration = "ConnectorConfiguration";
        public const string ActiveDMS = "ActiveDMS";
        public const string dmsName = "DMSName";
        public const string dmsType = "DMSType";
        public const string serverName = "ServerName";
        public const string serverPort = "ServerPort";

        /// <summary>
        /// Child element names inside NetworkSettings, also used as the second segment in
        /// PathToSetting.
        /// </summary>
        public const string networkSettings = "NetworkSettings";
        public const string proxyPort = "ProxyPort";
        public const string proxyAddress = "ProxyAddress";
        public const string ioTimeout = "IOTimeout";

        /// <summary>
        /// SSLSettings is the parent element, and each Cert name after it is one child element
        /// inside it.
        /// </summary>
        public const string sslSettings = "SSLSettings";
        public const string certExpired = "CertExpired";
        public const string certValidityPeriodViolation = "CertValidityPeriodViolation";
        public const string certRoleViolation = "CertRoleViolation";
        public const string certPathLenConstViolation = "CertPathLenConstViolation";
        public const string certUnknownCriticalExt = "CertUnknownCriticalExt";
        public const string certPurposeViolation = "CertPurposeViolation";
        public const string certIssuerViolation = "CertIssuerViolation";
        public const string certMalformed = "CertMalformed";
        public const string certRootTrustViolation = "CertRootTrustViolation";
        public const string certIntChainingError = "CertIntChainingError";
        public const string certGenTrustViolation = "CertGenTrustViolation";
        public const string certIssuerRevocation = "CertIssuerRevocation";
        public const string certTestRootTrustViolation = "CertTestRootTrustViolation";
        public const string certRevocationFailure = "CertRevocationFailure";
        public const string certCNMatchViolation = "CertCNMatchViolation";
        public const string certReqUsageViolation = "CertReqUsageViolation";
        public const string certUntrustedByUser = "CertUntrustedByUser";
        public const string certUntrustedCA = "CertUntrustedCA";
        public const string certInvalidPolicy = "CertInvalidPolicy";
        public const string certNameViolation = "CertNameViolation";

        public const string gatewayServicePort = "GatewayServicePort";
        public const string serverURL = "ServerURL";
        public const string rootDirectoryPath = "RootDirectoryPath";
        public const string docBaseName = "DocBase";

        /// <summary>
        /// Computed on each read, so a changed installation directory shows up at once. The result
        /// is the installation directory followed by rms\config\RMSConfig.xml.
        /// </summary>
        public static string rmsConfigurationFilePath
        {
            get
            {
                return Config.GetInstallationDirectory() + "\\rms\\config\\RMSConfig.xml";
            }
        }

        /// <summary>
        /// Same folder as the main file, with a different file name for the backup copy.
        /// </summary>
        public static string rmsConfigurationBackupFilePath
        {
            get
            {
                return Config.GetInstallationDirectory() + "\\rms\\config\\RMSConfigBackup.xml";
            }
        }
    }
}
