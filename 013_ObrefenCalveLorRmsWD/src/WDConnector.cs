/*
 * Adapts the repository Connector calls to a WebDAV server through a WebdavClient.
 * AuthenticateUser creates that client and the trimmed server URL, and every later call shares
 * them, so it must succeed first. Each public operation runs inside Execute, which traces the call
 * and turns failures into ConnectorExceptions. Most operations map an object ID to a URL through
 * GetUrl, which refuses work until authentication succeeded, and learn the name and folder flag
 * from a depth-zero PROPFIND. Listing goes to ListHandler, properties and locks to
 * AttributeHandler, and documents that Utility.IsRdo selects, plus all print instructions, to
 * RdoHandler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;
using Obrefen.CalveLor.Rms.Net;
using ICredentials = Obrefen.CalveLor.Rms.Security.ICredentials;
using obrefen.dgpcmncs.core.diagnostics;
using WebdavClient;

namespace Obrefen.CalveLor.Rms.WD
{
    /// <summary>
    /// Connector for WebDAV servers. Object IDs are HashUtils IDs of the object URLs; the empty ID
    /// is the server root. Documents ending in .rdo or .rdt keep their print instructions and
    /// other files in a sibling ".con" folder.
    /// </summary>
    public sealed class WDConnector : Connector
    {
        private const string ConnectorVersion = "1.0";

        /// <summary>
        /// Default I/O timeout in milliseconds when the network settings give none.
        /// </summary>
        private const int DefaultTimeout = 100000;

        /// <summary>
        /// The standard attributes AttributeHandler.GetAttributes gives a value; the others stay
        /// empty.
        /// </summary>
        private static readonly string[] SupportedStandardAttributes = {
            "Name", "LastModifiedDate", "CreationDate", "Handle", "ContentType", "Size",
            "AddVersions", "CatalogReady", "Locked", "LockedBy", "Url" };

        /// <summary>
        /// Null until AuthenticateUser runs, which RepositorySupportsLocking checks; each
        /// authentication attempt replaces it, even one that then fails.
        /// </summary>
        private WebdavClient.WebdavClient _webdavClient;
        private string _serverUrl;

        #region Properties

        public override DmsType Type
        {
            get { return DmsType.WebDav; }
        }

        public override string Version
        {
            get { return ConnectorVersion; }
        }

        public override bool Enabled
        {
            get { return true; }
        }

        /// <summary>
        /// Locking needs a WebDAV class 2 server; false before authentication.
        /// </summary>
        public override bool RepositorySupportsLocking
        {
            get { return _webdavClient != null && _webdavClient.SupportedClass == DavClass.Two; }
        }

        #endregion

        #region Connector methods

        public override ICredentials CreateCredentialsInstance()
        {
            return new WDCredentials();
        }

        public override Document CreateDocument()
        {
            return new WDDocument();
        }

        /// <summary>
        /// Checks the credentials and reads the server root with them.
        /// </summary>
        public override void AuthenticateUser(ICredentials credentials, NetworkSettings netSettings)
        {
            // This check runs before Execute, so a rejected credential object is not traced.
            WDCredentials wdCredentials = credentials as WDCredentials;
            if (wdCredentials == null || !wdCredentials.AreValid())
            {
                throw new ConnectorException(ErrorCode.WD_InvalidParameter);
            }
            Execute("AuthenticateUser", delegate
            {
                IWebProxy proxy = null;
                int timeout = DefaultTimeout;
                if (netSettings != null)
                {
                    if (!String.IsNullOrEmpty(netSettings.ProxyAddress))
                    {
                        // A proxy is set only when an address is given; otherwise the client gets
                        // null.
                        proxy = new WebProxy(netSettings.ProxyAddress, (int)netSettings.ProxyPort);
                    }
                    // Only a positive timeout replaces the 100000 ms default; zero or negative
                    // keeps it.
                    if (netSettings.IOTimeout > 0)
                    {
                        timeout = (int)netSettings.IOTimeout;
                    }
                }
                // Cleared before the client is replaced, so if the root PROPFIND below throws,
                // later calls fail in GetUrl with NotAuthenticated.
                IsAuthenticated = false;
                _serverUrl = wdCredentials.Server.TrimEnd('/');
                _webdavClient = new WebdavClient.WebdavClient(_serverUrl,
                    new NetworkCredential(wdCredentials.UserName, wdCredentials.Password, wdCredentials.Domain), proxy, timeout);
                bool isContainer = false;
                // The root read proves the credentials; it uses _serverUrl directly because GetUrl
                // refuses while IsAuthenticated is false. The fields below are set only once it
                // returns.
                GetNameAndType(_serverUrl, ref isContainer);
                Credentials = credentials;
                NetworkSettings = netSettings;
                Uri = wdCredentials.Server;
                IsAuthenticated = true;
            });
        }

        public override IList ListObjects(string rootId, ListingTypes type, ListingLevel level)
        {
            // Position 0 with length 0 means the whole listing.
            return ListObjects(rootId, type, level, null, 0, 0);
        }

        public override IList ListObjects(string rootId, ListingTypes type, ListingLevel level, AttributeCollection attributes)
        {
            return ListObjects(rootId, type, level, attributes, 0, 0);
        }

        public override IList ListObjects(string rootId, ListingTypes type, ListingLevel level, int position, int length)
        {
            return ListObjects(rootId, type, level, null, position, length);
        }

        /// <summary>
        /// Lists the folder, folders first. Position is the index of the first item returned and
        /// length the most items returned; a length of 0 returns all from position on.
        /// </summary>
        public override IList ListObjects(string rootId, ListingTypes type, ListingLevel level, AttributeCollection attributes, int position, int length)
        {
            return Execute("ListObjects", delegate
            {
                // The empty ID stands for the server root, and ListHandler is told so by the last
                // argument.
                List<ListingObject> list = new ListHandler(_webdavClient).ListObjects(GetUrl(rootId), type, level,
                    attributes, position, length, String.IsNullOrEmpty(rootId));
                // The list is sliced again here. With 10 items, position 3 and length 4: start 3,
                // count 7 cut to 4, items 3 to 6. Position 12 gives start 10 and an empty list; a
                // negative position counts as 0.
                int start = Math.Min(Math.Max(position, 0), list.Count);
                int count = list.Count - start;
                // A length of zero or below keeps every item from start on.
                if (length > 0 && length < count)
                {
                    count = length;
                }
                return list.GetRange(start, count);
            });
        }

        public override string CreateContainer(string destinationId, string name)
        {
            return Execute("CreateContainer", delegate
            {
                return MakeCollection(GetUrl(destinationId), name);
            });
        }

        /// <summary>
        /// Stores a folder, or a document under its actual name; the content of an .rdo or .rdt
        /// document is a zip of the document and its ".con" files.
        /// </summary>
        public override string StoreObject(RepositoryObject repObj, string destinationId, bool overwrite)
        {
            return Execute("StoreObject", delegate
            {
                string folderUrl = GetUrl(destinationId);
                if (repObj.IsContainer)
                {
                    // A folder is made under its ActualName; overwrite has no effect here.
                    return MakeCollection(folderUrl, repObj.ActualName);
                }
                // EscapeDataString escapes the name as one path segment, so a "/" in it becomes
                // "%2F" rather than a subfolder.
                return StoreDocument(repObj, folderUrl + "/" + System.Uri.EscapeDataString(repObj.ActualName), repObj.ActualName, overwrite);
            });
        }

        /// <summary>
        /// Replaces the content of the document repObj.ID.
        /// </summary>
        public override void UpdateObject(RepositoryObject repObj)
        {
            Execute("UpdateObject", delegate
            {
                string url = GetUrl(repObj.ID);
                // The name comes from the URL itself, and overwrite is always true since the
                // document already exists.
                StoreDocument(repObj, url, Utility.GetUrlName(url), true);
            });
        }

        /// <summary>
        /// Returns a WDCollection for a folder, a WDDocument with its content in a temp file for
        /// a document.
        /// </summary>
        public override RepositoryObject RetrieveObject(string objectId)
        {
            return Execute("RetrieveObject", delegate
            {
                string url = GetUrl(objectId);
                bool isContainer = false;
                string name = GetNameAndType(url, ref isContainer);
                // The PROPFIND result picks the class, so a folder ID yields a WDCollection with
                // no content.
                RepositoryObject repObj = isContainer ? (RepositoryObject)new WDCollection() : new WDDocument();
                repObj.ID = objectId;
                repObj.ActualName = name;
                // The parent is worked out from the URL against the server URL.
                repObj.ParentID = Utility.GetParentID(url, _serverUrl);
                if (!isContainer)
                {
                    // Names that Utility.IsRdo selects get their content from RdoHandler; other
                    // documents are fetched with GET and passed to Utility.CreateFileStream.
                    repObj.ContentStream = Utility.IsRdo(name)
                        ? new RdoHandler(_webdavClient).GetContentStream(url, name)
                        : Utility.CreateFileStream(_webdavClient.Get(url));
                    repObj.ContentType = ContentType.GetContentTypeFromFileExtension(name);
                }
                return repObj;
            });
        }

        /// <summary>
        /// Deletes the object; an .rdo document loses its ".con" folder first. The root is refused.
        /// </summary>
        public override void DeleteObject(string objectId)
        {
            Execute("DeleteObject", delegate
            {
                // GetUrl runs before the empty-ID test, so an unauthenticated caller gets
                // NotAuthenticated even for the root.
                string url = GetUrl(objectId);
                if (String.IsNullOrEmpty(objectId))
                {
                    throw new ConnectorException(ErrorCode.WD_InvalidParameter);
                }
                bool isContainer = false;
                string name = GetNameAndType(url, ref isContainer);
                // The ".con" folder is removed before the object itself, while the object's name
                // is still readable.
                if (Utility.IsRdo(name, isContainer))
                {
                    new RdoHandler(_webdavClient).DeleteConFolder(url, name);
                }
                _webdavClient.Delete(url);
            });
        }

        /// <summary>
        /// Renames the object (and the ".con" folder of a document); returns its new ID. The root is
        /// refused.
        /// </summary>
        public override string RenameObject(string objectId, string name)
        {
            return Execute("RenameObject", delegate
            {
                string url = GetUrl(objectId);
                if (String.IsNullOrEmpty(objectId))
                {
                    throw new ConnectorException(ErrorCode.WD_InvalidParameter);
                }
                bool isContainer = false;
                string oldName = GetNameAndType(url, ref isContainer);
                // Every rename, document or folder, goes through RdoHandler. The returned ID
                // differs from objectId because an ID encodes the path.
                return HashUtils.GetHashID(new RdoHandler(_webdavClient).Rename(url, oldName, name));
            });
        }

        public override bool ObjectExists(string objectId)
        {
            return Execute("ObjectExists", delegate
            {
                // False only when the server answers 404; other errors reach Execute.
                return Exists(GetUrl(objectId));
            });
        }

        /// <summary>
        /// Reads the requested attributes, all standard ones when none are requested.
        /// </summary>
        public override AttributeCollection GetObjectAttributes(string objectId, AttributeCollection attributes)
        {
            return Execute("GetObjectAttributes", delegate
            {
                string url = GetUrl(objectId);
                // A null or empty request is replaced, so the result then holds every standard
                // attribute.
                if (attributes == null || attributes.Count == 0)
                {
                    attributes = AttributeHandler.GetAllStandardAttributes();
                }
                // The request XML is built for the server's DAV class.
                Stream propStream = _webdavClient.PropFind(url, Depth.Zero,
                    AttributeHandler.GetRequestXml(attributes, _webdavClient.SupportedClass));
                try
                {
                    Dictionary<string, string> props = AttributeHandler.GetSingleObjectProperties(XmlReader.Create(propStream));
                    return AttributeHandler.GetAttributes(attributes, props, _webdavClient.SupportedClass, objectId);
                }
                finally
                {
                    // Closed even when parsing or mapping throws.
                    propStream.Close();
                }
            });
        }

        public override void SetObjectAttributes(string objectId, AttributeCollection attributes)
        {
            Execute("SetObjectAttributes", delegate
            {
                AttributeHandler.SetAttributes(GetUrl(objectId), attributes, _webdavClient, false);
            });
        }

        public override void LockDocument(string documentId)
        {
            Execute("LockDocument", delegate
            {
                AttributeHandler.LockObject(GetUrl(documentId), _webdavClient);
            });
        }

        public override void UnlockDocument(string documentId)
        {
            Execute("UnlockDocument", delegate
            {
                AttributeHandler.UnlockObject(GetUrl(documentId), _webdavClient);
            });
        }

        public override AttributeCollection GetSupportedDocumentAttributes(string objectId)
        {
            // Documents and containers report the same set, and neither call needs authentication.
            return AttributeHandler.GetAllStandardAttributes();
        }

        public override AttributeCollection GetSupportedContainerAttributes(string objectId)
        {
            return AttributeHandler.GetAllStandardAttributes();
        }

        /// <summary>
        /// The standard attributes that are always read back empty.
        /// </summary>
        public override AttributeCollection GetUnsupportedStandardAttributes(string objectId)
        {
            // Starts from all standard attributes and removes the eleven that GetAttributes fills;
            // the cast to IDictionary gives removal by name.
            AttributeCollection attributes = AttributeHandler.GetAllStandardAttributes();
            foreach (string name in SupportedStandardAttributes)
            {
                ((IDictionary)attributes).Remove(name);
            }
            return attributes;
        }

        public override void AddPrintInstructionsToDocument(string objectId, PrintInstructionsEntry entry, bool overwrite)
        {
            Execute("AddPrintInstructionsToDocument", delegate
            {
                string url = GetUrl(objectId);
                bool isContainer = false;
                // GetNameAndType runs first, so a missing object fails before RdoHandler is
                // reached.
                new RdoHandler(_webdavClient).AddPrintInstructions(url, GetNameAndType(url, ref isContainer), entry, overwrite);
            });
        }

        /// <summary>
        /// Deletes the print instructions of the given types; the name is not needed, as each
        /// type has one file named after the document.
        /// </summary>
        public override void DeletePrintInstructionsFromDocument(string objectId, PrintInstructionTypes type, string name)
        {
            Execute("DeletePrintInstructionsFromDocument", delegate
            {
                string url = GetUrl(objectId);
                bool isContainer = false;
                new RdoHandler(_webdavClient).DeletePrintInstructions(url, GetNameAndType(url, ref isContainer), type);
            });
        }

        public override PrintInstructionsCollection RetrieveDocumentPrintInstructions(string objectId, PrintInstructionTypes types, bool retrieveContent)
        {
            return Execute("RetrieveDocumentPrintInstructions", delegate
            {
                string url = GetUrl(objectId);
                bool isContainer = false;
                PrintInstructionsCollection collection = new PrintInstructionsCollection();
                // Entries are copied one by one into a new collection, which is empty when none
                // match the types.
                foreach (PrintInstructionsEntry entry in new RdoHandler(_webdavClient).RetrievePrintInstructions(url,
                    GetNameAndType(url, ref isContainer), types, retrieveContent))
                {
                    collection.Add(entry);
                }
                return collection;
            });
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Runs one connector call with tracing; HTTP errors become ConnectorExceptions by their
        /// status, other failures are wrapped.
        /// </summary>
        private T Execute<T>(string method, Func<T> call)
        {
            // Exit is traced only when the call returns; a thrown call leaves just the entry
            // trace.
            CommonLogger.TraceEntry(GetType().FullName, method);
            try
            {
                T result = call();
                CommonLogger.TraceExit(GetType().FullName, method);
                return result;
            }
            catch (ConnectorException)
            {
                // Passed on unchanged so codes such as NotAuthenticated or WD_InvalidParameter are
                // not wrapped a second time.
                throw;
            }
            catch (WebException we)
            {
                // Turned into a ConnectorException chosen from the HTTP status of the response.
                throw Utility.CreateExceptionByHttpStatus(we);
            }
            catch (Exception ex)
            {
                // Any other failure is wrapped so callers only see ConnectorExceptions.
                throw new ConnectorException(ex);
            }
        }

        private void Execute(string method, Action call)
        {
            // Void calls reuse the generic path by returning null.
            Execute<object>(method, delegate { call(); return null; });
        }

        /// <summary>
        /// The URL of an object ID after checking the login; the empty ID is the server root.
        /// </summary>
        private string GetUrl(string objectId)
        {
            if (!IsAuthenticated)
            {
                throw new ConnectorException(ErrorCode.NotAuthenticated);
            }
            return String.IsNullOrEmpty(objectId) ? _serverUrl : HashUtils.GetUrl(objectId, _serverUrl);
        }

        private string GetNameAndType(string url, ref bool isContainer)
        {
            string name = null;
            // A depth-zero PROPFIND reads only the object itself, and the request is built for
            // DavClass.None, so no class-specific properties are asked for.
            AttributeHandler.GetNameAndType(url, _webdavClient.PropFind(url, Depth.Zero,
                AttributeHandler.GetRequestXml(null, DavClass.None)), ref name, ref isContainer);
            return name;
        }

        private bool Exists(string url)
        {
            try
            {
                // The response stream is closed at once; only whether the request succeeded
                // matters.
                _webdavClient.PropFind(url, Depth.Zero, AttributeHandler.GetRequestXml(null, DavClass.None)).Close();
                return true;
            }
            catch (WebException we)
            {
                HttpWebResponse response = we.Response as HttpWebResponse;
                // Only a 404 means missing; a failure with no HTTP response, or any other status,
                // is rethrown for Execute to map.
                if (response == null || response.StatusCode != HttpStatusCode.NotFound)
                {
                    throw;
                }
                // The 404 response is closed before returning false.
                response.Close();
                return false;
            }
        }

        private string MakeCollection(string parentUrl, string name)
        {
            // The name is escaped as one segment, and the new ID is derived from the resulting
            // URL.
            string url = parentUrl + "/" + System.Uri.EscapeDataString(name);
            _webdavClient.Mkcol(url);
            return HashUtils.GetHashID(url);
        }

        private string StoreDocument(RepositoryObject repObj, string url, string name, bool overwrite)
        {
            // The caller's stream is read as is.
            Stream stream = repObj.ContentStream;
            if (Utility.IsRdo(name))
            {
                // For these names RdoHandler receives the overwrite flag and does its own storing.
                new RdoHandler(_webdavClient).Store(url, name, stream, overwrite);
            }
            else
            {
                // Without overwrite an existing target is refused before any upload; plain files
                // also report RdoAlreadyExists.
                if (!overwrite && Exists(url))
                {
                    throw new ConnectorException(ErrorCode.RdoAlreadyExists);
                }
                // A non-seekable stream is sent with length -1, as its size cannot be read first.
                _webdavClient.Put(url, stream, stream.CanSeek ? stream.Length : -1, true);
            }
            // Attributes are written only after the content is stored, so the object exists when
            // they are set.
            AttributeHandler.SetAttributes(url, repObj.Attributes, _webdavClient, true);
            // The returned ID is the hash of the stored URL, so a later GetUrl maps it back to
            // this location.
            return HashUtils.GetHashID(url);
        }

        #endregion
    }
}
