/*
 * Shared constant values for the repository service: its version and MIME content types, names of
 * document management systems, file extensions, directory names, path separators, wildcard
 * patterns, numeric limits, and item attribute names with their text values.
 */
using System.IO;

namespace Obrefen.CalveLor.Rms.RepositoryService
{
    #region RepositoryServiceConstants

    /// <summary>
    /// Every member is a constant, so callers read each value through the class name and never
    /// create an instance.
    /// </summary>
    public class RepositoryServiceConstants
    {
        public const string RepositoryServiceVersion = "1.1.0.0";
        public const string ContentTypeZip = "application/zip";
        public const string ContentTypeOctet = "application/octet-stream";

        public const string DmsTestDocumentLibrary = "Obrefen Document Library";
        public const string DmsTestDocuShare = "DocuShare";
        public const string DmsTestFileSystem = "File System";
        public const string DmsTestDocumentum = "Documentum";
        public const string DmsTestSharePoint = "SharePoint";

        public const string FileTypeZip = ".zip";
        public const string FileTypeRdo = ".rdo";
        public const string FileTypeRdt = ".rdt";
        public const string SubDirectoryRdo = ".con";
        public const string FileTypeXpf = ".xpf";
        public const string FileTypeXjt = ".xjt";
        public const string FileTypeJdf = ".jdf";

        public const string RootDirectory = "";

        public const string TempDirectory = "temp";
        public const string ConfigDirectory = "config";
        public const string TestConfigFile = "RmsConfig.xml";

        /// <summary>
        /// Wildcard search patterns in the form that System.IO directory searches accept.
        /// </summary>
        public const string AllFiles = "*.*";
        public const string AllDirectories = "*";

        public const char UnixDirectorySeparator = '/';
        public const char WindowsDirectorySeparator = '\\';
        public const string CurrentDirectory = ".";
        public const string ParentDirectory = "..";

        /// <summary>
        /// RepositoryServiceException puts this before each inner exception's message when it joins
        /// the exception chain into one logged text. For example, message "A" with one inner
        /// exception "B" is logged as "A-&gt; B".
        /// </summary>
        public const string InnerExceptionIndicator = "-> ";

        public const int CompressLevel = 7;
        
        public const int CleanupInterval = 1000;
        
        public const int CleanupAgeLimit = 20;

        public const long ChunkLimit = 4000000;
        public const string AttributeName = "Name";
        public const string AttributeCatalogReady = "CatalogReady";
        public const string AttributePrintReady = "PrintReady";
        /// <summary>
        /// These equal the text that bool.ToString() gives for true and false.
        /// </summary>
        public const string AttributeBooleanValueTrue = "True";
        public const string AttributeBooleanValueFalse = "False";
        // Base64 prefix for content of Item
        public const string Base64EncodePrefix = "<Base64>";
        

    } // RepositoryServiceConstants
    #endregion // RepositoryServiceConstants
}
