// Stands in for the third-party WebdavClient library that the WebDAV connector (013) calls: a small
// WebDAV client over HttpWebRequest with only the members the connector uses.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace WebdavClient
{
    /// <summary>
    /// WebDAV compliance class a server announces in its DAV header.
    /// </summary>
    public enum DavClass { None, One, Two }

    /// <summary>
    /// Value of the Depth header: 0, 1 or infinity.
    /// </summary>
    public enum Depth { Zero, One, Infinity }

    public enum LockScope { Exclusive, Shared }

    /// <summary>
    /// Sends WebDAV requests to one server with the same credentials, proxy and timeout. HTTP
    /// errors (status 400 and above) leave as the WebException that HttpWebRequest throws.
    /// </summary>
    public class WebdavClient
    {
        private const string DavNamespace = "DAV:";

        private readonly string _serverUrl;
        private readonly NetworkCredential _credential;
        private readonly IWebProxy _proxy;
        private readonly int _timeout;
        private DavClass? _supportedClass;

        /// <summary>
        /// Keeps the server, credentials, proxy (null for none) and timeout in milliseconds for
        /// every request.
        /// </summary>
        public WebdavClient(string serverUrl, NetworkCredential credential, IWebProxy proxy, int timeoutMilliseconds)
        {
            _serverUrl = serverUrl;
            _credential = credential;
            _proxy = proxy;
            _timeout = timeoutMilliseconds;
        }

        /// <summary>
        /// The class the server announces to OPTIONS, asked once and then cached.
        /// </summary>
        public DavClass SupportedClass
        {
            get
            {
                if (_supportedClass == null)
                {
                    using (HttpWebResponse response = Send("OPTIONS", _serverUrl, null, null))
                    {
                        string dav = response.Headers["DAV"] ?? String.Empty;
                        _supportedClass = dav.Contains("2") ? DavClass.Two : dav.Contains("1") ? DavClass.One : DavClass.None;
                    }
                }
                return _supportedClass.Value;
            }
        }

        /// <summary>
        /// Returns the multistatus answer as a seekable stream, with every href made absolute and
        /// the propstat blocks of properties the server could not give (status other than 2xx)
        /// left out.
        /// </summary>
        public Stream PropFind(string url, Depth depth, string requestXml)
        {
            XmlDocument doc = new XmlDocument();
            using (HttpWebResponse response = Send("PROPFIND", url, requestXml, depth))
            using (Stream stream = response.GetResponseStream())
            {
                doc.Load(stream);
            }
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("D", DavNamespace);
            Uri baseUri = new Uri(url);
            foreach (XmlNode href in doc.SelectNodes("/D:multistatus/D:response/D:href", ns))
            {
                // Some servers send '#' and '?' of names unescaped; they are part of the path.
                href.InnerText = new Uri(baseUri, href.InnerText.Trim().Replace("#", "%23").Replace("?", "%3F")).AbsoluteUri;
            }
            foreach (XmlNode propstat in doc.SelectNodes("/D:multistatus/D:response/D:propstat", ns))
            {
                XmlNode status = propstat.SelectSingleNode("D:status", ns);
                string[] fields = status == null ? new string[0] : status.InnerText.Trim().Split(' ');
                if (fields.Length > 1 && !fields[1].StartsWith("2"))
                {
                    propstat.ParentNode.RemoveChild(propstat);
                }
            }
            MemoryStream result = new MemoryStream();
            doc.Save(result);
            result.Position = 0;
            return result;
        }

        public void Mkcol(string url)
        {
            Send("MKCOL", url, null, null).Close();
        }

        public void Delete(string url)
        {
            Send("DELETE", url, null, null).Close();
        }

        /// <summary>
        /// Uploads body with a fixed Content-Length, reading it until it ends. A length below zero
        /// (unknown) buffers the body first to learn it.
        /// </summary>
        public void Put(string url, Stream body, long length, bool closeStream)
        {
            try
            {
                Stream source = body;
                if (length < 0)
                {
                    source = new MemoryStream();
                    body.CopyTo(source);
                    length = source.Position;
                    source.Position = 0;
                }
                HttpWebRequest request = CreateRequest("PUT", url);
                request.AllowWriteStreamBuffering = false;
                request.SendChunked = false;
                request.ContentLength = length;
                using (Stream requestStream = request.GetRequestStream())
                {
                    source.CopyTo(requestStream);
                }
                request.GetResponse().Close();
            }
            finally
            {
                if (closeStream)
                {
                    body.Close();
                }
            }
        }

        /// <summary>
        /// Returns the content of the resource; the caller closes the stream.
        /// </summary>
        public Stream Get(string url)
        {
            return Send("GET", url, null, null).GetResponseStream();
        }

        public void Move(string sourceUrl, string destinationUrl, bool overwrite)
        {
            HttpWebRequest request = CreateRequest("MOVE", sourceUrl);
            request.Headers["Destination"] = destinationUrl;
            request.Headers["Overwrite"] = overwrite ? "T" : "F";
            request.GetResponse().Close();
        }

        /// <summary>
        /// Takes a write lock owned by the user; the lock token is not kept (it is read back from
        /// the lockdiscovery property to unlock).
        /// </summary>
        public void Lock(string url, LockScope scope)
        {
            string owner = _credential == null ? String.Empty : System.Security.SecurityElement.Escape(_credential.UserName);
            Send("LOCK", url,
                "<?xml version=\"1.0\" encoding=\"utf-8\" ?><lockinfo xmlns=\"DAV:\"><lockscope>" +
                (scope == LockScope.Shared ? "<shared/>" : "<exclusive/>") +
                "</lockscope><locktype><write/></locktype><owner>" + owner + "</owner></lockinfo>",
                null).Close();
        }

        public void Unlock(string url, string lockToken)
        {
            HttpWebRequest request = CreateRequest("UNLOCK", url);
            request.Headers["Lock-Token"] = lockToken.StartsWith("<") ? lockToken : "<" + lockToken + ">";
            request.GetResponse().Close();
        }

        private HttpWebRequest CreateRequest(string method, string url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Proxy = _proxy;
            request.Timeout = _timeout;
            request.ReadWriteTimeout = _timeout;
            request.KeepAlive = false;
            request.ServicePoint.Expect100Continue = false;
            // Basic credentials go with every request, so a streamed body is never sent twice.
            if (_credential != null && !String.IsNullOrEmpty(_credential.UserName))
            {
                string user = String.IsNullOrEmpty(_credential.Domain) ? _credential.UserName : _credential.Domain + "\\" + _credential.UserName;
                request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + _credential.Password));
            }
            return request;
        }

        private HttpWebResponse Send(string method, string url, string xmlBody, Depth? depth)
        {
            HttpWebRequest request = CreateRequest(method, url);
            if (depth != null)
            {
                request.Headers["Depth"] = depth == Depth.Zero ? "0" : depth == Depth.One ? "1" : "infinity";
            }
            if (xmlBody != null)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(xmlBody);
                request.ContentType = "text/xml; charset=utf-8";
                request.ContentLength = bytes.Length;
                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(bytes, 0, bytes.Length);
                }
            }
            return (HttpWebResponse)request.GetResponse();
        }
    }
}
