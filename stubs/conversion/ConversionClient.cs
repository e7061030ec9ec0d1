// Stand-in for the on-demand conversion service's client (not in the tree), with the members the
// repository service calls after a document is added or updated. It converts nothing: each request
// is recorded as one line in <install>/Logs/ConversionRequests.log (the password is never
// written).
using System;
using System.IO;

namespace Obrefen.CalveLor.Services
{
    /// <summary>
    /// Asks for a JPEG thumbnail.
    /// </summary>
    public class ThumbnailSettings
    {
    }

    /// <summary>
    /// Asks for a printable PDF.
    /// </summary>
    public class PrintableSettings
    {
    }

    /// <summary>
    /// Asks for a viewable PDF.
    /// </summary>
    public class ViewableSettings
    {
    }

    /// <summary>
    /// The renditions wanted; a null kind is not wanted.
    /// </summary>
    public class ConversionSettings
    {
        public readonly ThumbnailSettings Thumbnail;
        public readonly PrintableSettings Printable;
        public readonly ViewableSettings Viewable;

        public ConversionSettings(ThumbnailSettings thumbnail, PrintableSettings printable, ViewableSettings viewable)
        {
            Thumbnail = thumbnail;
            Printable = printable;
            Viewable = viewable;
        }
    }
}

namespace Obrefen.CalveLor.Services.Client
{
    /// <summary>
    /// A conversion of one document that the converter fetches from a repository through the
    /// repository service at Url.
    /// </summary>
    public class RepositoryConversionRequest
    {
        public readonly string Url;
        public readonly string DocumentId;
        public readonly string ConnectorName;
        public readonly string UserName;
        public readonly string Domain;
        public readonly ConversionSettings Settings;

        public RepositoryConversionRequest(string url, string documentId, string connectorName, string userName, string password, string domain, ConversionSettings settings)
        {
            Url = url;
            DocumentId = documentId;
            ConnectorName = connectorName;
            UserName = userName;
            Domain = domain;
            Settings = settings;
        }

        /// <summary>
        /// One line: url, document, connector, user, domain and the kinds asked for.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}{6}{7}", Url, DocumentId, ConnectorName, UserName, Domain,
                Settings != null && Settings.Thumbnail != null ? "Thumbnail " : "",
                Settings != null && Settings.Printable != null ? "Printable " : "",
                Settings != null && Settings.Viewable != null ? "Viewable" : "");
        }
    }

    /// <summary>
    /// Sends conversion requests to the conversion service.
    /// </summary>
    public class ServiceClient
    {
        private static readonly object LogLock = new object();

        public void RequestConversion(RepositoryConversionRequest request)
        {
            lock (LogLock)
            {
                string logs = Path.Combine(obrefen.dgpcmncs.core.tools.Config.GetInstallationDirectory(), "Logs");
                Directory.CreateDirectory(logs);
                File.AppendAllText(Path.Combine(logs, "ConversionRequests.log"), request + Environment.NewLine);
            }
        }
    }
}
