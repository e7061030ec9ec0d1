/*
 * Static helpers for the WebDAV connector: mapping HTTP failures to ConnectorException codes,
 * splitting URLs and file names on '/' and '\\', and copying streams into temp files placed in a
 * fresh directory for each call. The name helpers return an empty string for null input rather
 * than throwing. The only shared state is a cached configuration flag, read on the first call to
 * IsCoreDossierEnabled and returned from the cache on later calls. The private constructor leaves
 * the class usable only through its static members.
 */
using System;
using System.Net;
using System.IO;
using System.Globalization;

using Obrefen.CalveLor.Infrastructure;

namespace Obrefen.CalveLor.Rms.WD
{
    public class Utility
    {
        /// <summary>
        /// Every temp file gets this same name; different files are kept apart by the unique
        /// directory GetTempFileName creates for each.
        /// </summary>
        private const string TempFileName = "wd.tmp";

        /// <summary>
        /// Holds the cached value of the configuration flag; it is only meaningful once
        /// _gotProperty is true.
        /// </summary>
        private static bool _isCoreDossierEnabled;
        private static bool _gotProperty;

        private Utility() {}

        /// <summary>
        /// Only protocol errors carry an HTTP status: 401 maps to NotAuthenticated and 404 to
        /// RdoNotFound. Any other failure, such as a timeout or a 500, becomes RdsError carrying
        /// the WebException message. The response is closed once its status has been read.
        /// </summary>
        internal static ConnectorException CreateExceptionByHttpStatus(WebException we)
        {
            ErrorCode errorCode = ErrorCode.RdsError;
            if (we.Status == WebExceptionStatus.ProtocolError)
            {
                HttpWebResponse response = (HttpWebResponse)we.Response;
                switch (response.StatusCode)
                {
                    case HttpStatusCode.Unauthorized: // 401
                        // Not Authorized.
                        errorCode = ErrorCode.NotAuthenticated;
                        break;
                    case HttpStatusCode.NotFound:     // 404
                        // Not Found.
                        errorCode = ErrorCode.RdoNotFound;
                        break;
                }
                response.Close();
            }

            if (errorCode == ErrorCode.RdsError)
            {
                return new ConnectorException(errorCode, we.Message);
            }
            return new ConnectorException(errorCode);
        }

        /// <summary>
        /// Checks an HTTP status line such as "HTTP/1.1 404 Not Found": the second space-separated
        /// field is parsed, and 404 throws RdoNotFound. A null line, a line with fewer than two
        /// fields, or a field that is not a number returns without error. Because the split is on
        /// single spaces, a double space leaves an empty second field and the check is skipped.
        /// </summary>
        internal static void ValidateHttpStatus(string status)
        {
            if (status == null)
            {
                return;
            }
            status = status.Trim();
            string[] fields = status.Split(new char[]{' '});            
            if (fields.Length < 2)
            {
                return;
            }
            int httpStatus = 0;
            try
            {
                httpStatus = int.Parse(fields[1]);
            }
            catch
            {
                return;
            }
            //For 400 and above, throw the matching error
            //401 = NotAuthenticated, 404 = RdoNotFound, Others = InfrastructureProcessingError
            if  (httpStatus >= 400)
            {
                switch (httpStatus)
                {
                    case 401:
                        throw new ConnectorException(ErrorCode.NotAuthenticated);
                    case 404:
                        throw new ConnectorException(ErrorCode.RdoNotFound);
                    default:
                        Strings str = new Strings();
                        string message = str.GetError(ErrorCode.InfrastructureProcessingError.ToString());
                        // The text looked up for InfrastructureProcessingError is used as a format
                        // string, with the numeric status as its argument.
                        throw new ConnectorException(ErrorCode.InfrastructureProcessingError, String.Format(message, httpStatus));
                }
            }
        }

        /// <summary>
        /// Copies the rest of stream into a new temp file and returns that file rewound to the
        /// start. The source stream is closed whether or not the copy succeeds, and the returned
        /// file belongs to the caller.
        /// </summary>
        internal static Stream CreateFileStream(Stream stream)
        {
            FileStream fs = null;
            try
            {
                fs = new FileStream(Utility.GetTempFileName(), FileMode.Create, FileAccess.ReadWrite);
                int len;
                byte[] buf = new byte[4096];
                while ((len = stream.Read(buf, 0, buf.Length))
                    != 0)
                {
                    fs.Write(buf, 0, len);
                }
                fs.Seek(0, System.IO.SeekOrigin.Begin);
                return fs;
            }
            catch
            {
                try
                {
                    if (fs != null)
                    {
                        fs.Close();
                    }
                }
                catch
                {
                }
                throw;
            }
            finally
            {
                try
                {
                    if (stream != null)
                    {
                        stream.Close();
                    }
                }
                catch
                {
                }
            }
        }

        internal static string GetParentID(string url, string serverUrl)
        {
            string parentUrl = Utility.GetParentUrl(url);
            string baseUrl = serverUrl;
            if (baseUrl.EndsWith("/"))
            {
                baseUrl = baseUrl.Substring(0, baseUrl.Length - 1);
            }
            // Server container has no parent per the RMS spec
            if (Utility.IsSameUrl(baseUrl, parentUrl))
            {
                return String.Empty;
            }
            return HashUtils.GetHashID(parentUrl);
        }

        internal static string GetParentUrl(string url)
        {
            if (url == null)
            {
                return String.Empty;
            }
            if (url.EndsWith("/"))
            {
                return GetParentUrl(url.Substring(0, url.Length - 1));
            }
            int pos = url.LastIndexOf('/');
            if (pos < 0) 
            {
                return String.Empty;
            }
            return url.Substring(0, pos);
        }

        internal static string GetUrlName(string url)
        {
            if (url == null)
            {
                return String.Empty;
            }
            string urlTmp = url;
            if (urlTmp.EndsWith("/"))
            {
                urlTmp = urlTmp.Substring(0, urlTmp.Length - 1);
            }
            int pos = urlTmp.LastIndexOf('/');
            if (pos < 0)
            {
                return urlTmp;
            }
            return Uri.UnescapeDataString(urlTmp.Remove(0, pos + 1));
        }

        /// <summary>
        /// Cuts after whichever separator, '/' or '\\', comes last; a name without either is
        /// returned unchanged.
        /// </summary>
        internal static string GetFileName(string name)
        {
            if (name == null)
            {
                return String.Empty;
            }
            int posSlash = name.LastIndexOf('/');
            int posBackslash = name.LastIndexOf('\\');
            if (posSlash < 0 && posBackslash < 0)
            {
                return name;
            }
            if (posBackslash < posSlash)
            {
                return name.Remove(0, posSlash + 1);
            }
            return name.Remove(0, posBackslash + 1);
        }

        /// <summary>
        /// The result keeps its dot and its casing: "Report.RDO" gives ".RDO" and "name." gives
        /// ".". A dot that only occurs before the last separator, as in "a.b/c", counts as no
        /// extension.
        /// </summary>
        internal static string GetFileExtension(string name)
        {
            if (name == null)
            {
                return String.Empty;
            }
            int posDot = name.LastIndexOf('.');
            int posSlash = name.LastIndexOf('/');
            int posBackslash = name.LastIndexOf('\\');
            if (posDot < 0) // no dot
            {
                return String.Empty;
            }
            if (posDot < posSlash || posDot < posBackslash) // slash/backslash after dot
            {
                return String.Empty;
            }
            return name.Remove(0, posDot);
        }

        /// <summary>
        /// Returns the last path segment without its extension: "dir\\Report.rdo" gives "Report",
        /// "a.b/c" gives "c", and ".con" gives an empty string.
        /// </summary>
        internal static string GetFileNameWithoutExtension(string name)
        {
            if (name == null)
            {
                return String.Empty;
            }
            int posDot       = name.LastIndexOf('.');
            int posSlash     = name.LastIndexOf('/');
            int posBackslash = name.LastIndexOf('\\');
            if (posSlash < 0 && posBackslash < 0)
            {
                if (posDot < 0) // no dot 
                {
                    return name;
                }
                return name.Substring(0, posDot);
            }
            // Found a slash or backslash
            if (posBackslash < posSlash) // Found a slash last
            {
                if (posDot < posSlash) // no dot, or dot is before the slash
                {
                    return name.Remove(0, posSlash + 1);
                }
                return name.Substring(posSlash + 1, posDot - (posSlash + 1));
            }
            // Found a backslash last
            if (posDot < posBackslash) // no dot, or dot is before backslash
            {
                return name.Remove(0, posBackslash + 1);
            }
            return name.Substring(posBackslash + 1, posDot - (posBackslash + 1));
        }

        /// <summary>
        /// Both strings are parsed as Uri objects, so a relative or malformed string throws
        /// UriFormatException. The absolute forms are compared with safe unescaping and a
        /// comparison that respects case.
        /// </summary>
        internal static bool IsSameUrl(string url1, string url2)
        {
            Uri u1 = new Uri(url1);
            Uri u2 = new Uri(url2);
            
            if (Uri.Compare(u1, u2, UriComponents.AbsoluteUri, UriFormat.SafeUnescaped, StringComparison.InvariantCulture) == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A container never counts as an RDO, whatever its name.
        /// </summary>
        internal static bool IsRdo(string name, bool isContainer)
        {
            if (isContainer)
            {
                return false;
            }
            return Utility.IsRdo(name);
        }

        /// <summary>
        /// True for the .rdo or .rdt extension in any casing, so "X.RDT" counts.
        /// </summary>
        internal static bool IsRdo(string name)
        {
            string ext = Utility.GetFileExtension(name);
            if (String.Compare(ext, ".rdo", true, CultureInfo.InvariantCulture) == 0
                || String.Compare(ext, ".rdt", true, CultureInfo.InvariantCulture) == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each call creates a new directory named by a GUID under the RMS temp directory and
        /// returns the path of "wd.tmp" inside it; callers can remove the whole directory, as
        /// GetContentStream does on failure.
        /// </summary>
        internal static string GetTempFileName()
        {
            string tempDir = Path.Combine(Obrefen.CalveLor.Infrastructure.Utils.GetRmsTempDirectory(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(tempDir);
            return Path.Combine(tempDir, Utility.TempFileName);
        }
        /// <summary>
        /// Reads the RMS_CoreDossier setting once and caches the result. Only the exact,
        /// case-sensitive value "TRUE" enables the feature; a missing value, "true" or anything
        /// else gives false.
        /// </summary>
        public static bool IsCoreDossierEnabled()
        {
            if (_gotProperty)
            {
                return _isCoreDossierEnabled;
            }
            string coreDossierSetting = Obrefen.CalveLor.Infrastructure.Utils.GetConfigPropertyValue("RMS_CoreDossier");
            _gotProperty = true;
            if (coreDossierSetting == null)
            {
                _isCoreDossierEnabled = false;
            }
            else if (coreDossierSetting.Equals("TRUE"))
            {
                _isCoreDossierEnabled = true;
            }
            else
            { 
                _isCoreDossierEnabled = false;
            }
            return _isCoreDossierEnabled;
        }
    }
}
