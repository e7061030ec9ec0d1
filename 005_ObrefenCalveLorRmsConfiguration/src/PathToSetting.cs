/*
 * Lists dotted setting paths, one string constant per setting. Each value is a dot followed by
 * element names in nesting order, joined by dots; the names match those in StringConstants and
 * used in the XML.
 */
namespace Obrefen.CalveLor.Rms.Configuration
{
    public class PathToSetting 
    {
        /// <summary>
        /// Settings that sit directly under a type-specific configuration have a single segment,
        /// for example ".ServerPort".
        /// </summary>
        public const string serverName = ".ServerName";
        public const string serverPort = ".ServerPort";
        public const string serverURL = ".ServerURL";
        public const string gatewayServicePort = ".GatewayServicePort";
        public const string docBaseName = ".DocBase";
        public const string rootDirectoryPath = ".RootDirectoryPath";

        /// <summary>
        /// Nested settings have two segments. proxyPort points to the ProxyPort element inside
        /// NetworkSettings.
        /// </summary>
        public const string proxyAddress = ".NetworkSettings.ProxyAddress";
        public const string proxyPort = ".NetworkSettings.ProxyPort";
        public const string ioTimeout = ".NetworkSettings.IOTimeout";
        /// <summary>
        /// Every SSL entry has the form ".SSLSettings." followed by the element name, for example
        /// ".SSLSettings.CertExpired".
        /// </summary>
        public const string certExpired = ".SSLSettings.CertExpired";
        public const string certValidityPeriodViolation = ".SSLSettings.CertValidityPeriodViolation";
        public const string certRoleViolation = ".SSLSettings.CertRoleViolation";
        public const string certPathLenConstViolation = ".SSLSettings.CertPathLenConstViolation";
        public const string certUnknownCriticalExt = ".SSLSettings.CertUnknownCriticalExt";
        public const string certPurposeViolation = ".SSLSettings.CertPurposeViolation";
        public const string certIssuerViolation = ".SSLSettings.CertIssuerViolation";
        public const string certMalformed = ".SSLSettings.CertMalformed";
        public const string certRootTrustViolation = ".SSLSettings.CertRootTrustViolation";
        public const string certIntChainingError = ".SSLSettings.CertIntChainingError";
        public const string certGenTrustViolation = ".SSLSettings.CertGenTrustViolation";
        public const string certIssuerRevocation = ".SSLSettings.CertIssuerRevocation";
        public const string certTestRootTrustViolation = ".SSLSettings.CertTestRootTrustViolation";
        public const string certRevocationFailure = ".SSLSettings.CertRevocationFailure";
        public const string certCNMatchViolation = ".SSLSettings.CertCNMatchViolation";
        public const string certReqUsageViolation = ".SSLSettings.CertReqUsageViolation";
        public const string certUntrustedByUser = ".SSLSettings.CertUntrustedByUser";
        public const string certUntrustedCA = ".SSLSettings.CertUntrustedCA";
        public const string certInvalidPolicy = ".SSLSettings.CertInvalidPolicy";
        public const string certNameViolation = ".SSLSettings.CertNameViolation";
    }
}
