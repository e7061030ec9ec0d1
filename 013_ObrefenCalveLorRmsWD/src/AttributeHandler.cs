using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using WebdavClient;

namespace Obrefen.CalveLor.Rms.WD
{
    /// <summary>
    /// Gets/Sets attributes from/to WebDAV.
    /// </summary>
    internal class AttributeHandler
    {
        /// <summary>
        /// List of all CalveLor RMS standard attributes.
        /// </summary>
        /// <remarks>
        /// String should be the attribute name, AttributeType is
        /// the data type of the attribute, and bool is whether
        /// or not the attribute is editable.
        /// </remarks>
        static private readonly object[,] StandardAttributes = {
                                {"Name", AttributeType.String, false},
                                {"Summary", AttributeType.String, false},
                                {"ExpirationDate", AttributeType.Date, false},
                                {"LastModifiedDate", AttributeType.Date, false},
                                {"Title", AttributeType.String, false},
                                {"Handle", AttributeType.String, false},
                                {"Keywords", AttributeType.String, false},
                                {"CreationDate", AttributeType.Date, false},
                                {"Description", AttributeType.String, false},
                                {"Authors", AttributeType.String, false},
                                {"Abstract", AttributeType.String, false},
                                {"Subject", AttributeType.String, false},
                                {"ContentType", AttributeType.String, false},
                                {"MaxVersions", AttributeType.Integer, false},
                                {"Size", AttributeType.Integer, false},
                                {"AddVersions", AttributeType.Boolean, false},
                                {"HighestVersion", AttributeType.Integer, false},
                                {"CatalogReady", AttributeType.Boolean, false},
                                {"Publisher", AttributeType.String, false},
                                {"PublishedDate", AttributeType.Date, false},
                                {"PageCount", AttributeType.Integer, false},
                                {"Price", AttributeType.Money, false},
                                {"Locked", AttributeType.Boolean, true},
                                {"LockedBy", AttributeType.String, false},
                                {"Owner", AttributeType.String, false},
                                {"Url", AttributeType.String, false} };
        
        /// <summary>
        /// Cache of display names already found in the string resources, keyed by attribute name.
        /// Names with no resource string are never stored, so they are looked up again on every
        /// call.
        /// </summary>
        static private Dictionary<string, string> _attrDisplayName = new Dictionary<string, string>();
        
        static private Strings _strings = new Strings();

        /// <summary>
        /// Dummy constructor to prevent instantiation of this class.
        /// </summary>
        private AttributeHandler()
        {
        }

        #region Public Static Methods

        /// <summary>
        /// Converts array of properties from results of WebDAV PROPFIND
        /// into the an AttributeCollection.
        /// </summary>
        /// <param name="requestedAttrs">Requested list of RmsAttributes.</param>
        /// <param name="props">Array of WebDAV properties for an object.</param>
        /// <param name="davClass">WebDAV class of the server.</param>
        /// <returns>Converted WebDAV properties as an AttributeCollection.</returns>
        public static AttributeCollection GetAttributes(AttributeCollection requestedAttrs, Dictionary<string, string> props, DavClass davClass)
        {
            // A null objectId makes the Handle attribute fall back to a hash of the href property.
            return GetAttributes(requestedAttrs, props, davClass, null);
        }

        /// <summary>
        /// Converts array of properties from results of WebDAV PROPFIND
        /// into the an AttributeCollection.
        /// </summary>
        /// <param name="requestedAttrs">Requested list of RmsAttributes.</param>
        /// <param name="props">Array of WebDAV properties for an object.</param>
        /// <param name="davClass">WebDAV class of the server.</param>
        /// <param name="objectId">Item ID if getting attributes for a single
        /// object.</param>
        /// <returns>Converted WebDAV properties as an AttributeCollection.</returns>
        public static AttributeCollection GetAttributes(AttributeCollection requestedAttrs, Dictionary<string, string> props, DavClass davClass, string objectId)
        {
            // Return nothing if no attributes were requested.
            if (requestedAttrs == null)
                return null;

            //-------------------------------------------------------
            // Determine if this is a container.
            //-------------------------------------------------------
            bool isContainer = false;
            string resType = null;
            // Only GetPropStatProperties sets this key, and only to "collection". Its presence
            // alone marks a container, so the value is never read.
            props.TryGetValue("resourcetype", out resType);
            if (resType != null)
            {
                isContainer = true;
            }

            //-------------------------------------------------------
            // Parse attributes.
            //-------------------------------------------------------
            AttributeCollection newAttrs = new AttributeCollection();
            // Both values are cached across loop iterations. Name, ContentType, Handle and Url can
            // then share one lookup of displayname or href, whichever case runs first.
            string displayName = null, url = null;

            // Every requested entry is rebuilt and added, including ones with no value found. The
            // result therefore has the same entries as the request, with an empty Value where a
            // property was missing or unparsable.
            foreach (DictionaryEntry entry in requestedAttrs)
            {
                // Standard and custom entries are both rebuilt with an empty Value, so values
                // supplied in the request never leak into the result.
                AttributeEntry currentEntry = GetCorrectAttributeEntry((AttributeEntry)entry.Value);
                switch (currentEntry.ActualName)
                {
                    // Name - get from displayname property
                    case "Name":
                        // A missing displayname is a hard failure for Name, unlike the date and
                        // size cases, which leave the value empty.
                        if (displayName == null)
                            props.TryGetValue("displayname", out displayName);
                        if (displayName == null)
                            throw new ConnectorException(ErrorCode.ExGetAttributesFailed);
                        currentEntry.Value = displayName;
                        break;
                    
                    // LastModifiedDate - Get from getlastmodified property
                    case "LastModifiedDate":
                        string getLastMod = null;
                        props.TryGetValue("getlastmodified", out getLastMod);
                        if (getLastMod != null)
                        {
                            try
                            {
                                // DateTime.Parse uses the current culture, and ToString formats
                                // with it too. The string returned therefore depends on the thread
                                // culture, not on the server format.
                                DateTime dateTime = DateTime.Parse(getLastMod);
                                currentEntry.Value = dateTime.ToString();
                            }
                            catch (FormatException)
                            {
                                // Ignore - return nothing as the value.
                            }
                        }
                        break;

                    // CreationDate - Get from creationdate property
                    case "CreationDate":
                        string creationDate = null;
                        props.TryGetValue("creationdate", out creationDate);
                        if (creationDate != null)
                        {
                            try
                            {
                                DateTime dateTime = DateTime.Parse(creationDate);
                                currentEntry.Value = dateTime.ToString();
                            }
                            catch (FormatException)
                            {
                                // Ignore - return nothing as the value.
                            }
                        }
                        break;

                    // Handle - use the object ID if given, otherwise a hash of the URL
                    case "Handle":
                        // With a single object the caller's ID is returned unchanged rather than
                        // hashed, so Handle has two different forms depending on the overload
                        // used.
                        if (objectId != null)
                        {
                            currentEntry.Value = objectId;
                            break;
                        }
                        if (url == null)
                            props.TryGetValue("href", out url);
                        if (url == null)
                            throw new ConnectorException(ErrorCode.ExGetAttributesFailed);
                        // Assign as hashed URL
                        currentEntry.Value = HashUtils.GetHashID(url);
                        break;
                    
                    // ContentType - get from getcontenttype property.  If not
                    // available, use the file's extension to pick the right type.
                    case "ContentType":
                        // Collections always report an empty content type, even when the server
                        // sends getcontenttype.
                        if (isContainer)
                        {
                            currentEntry.Value = String.Empty;
                            break;
                        }
                        string contentType = null;
                        props.TryGetValue("getcontenttype", out contentType);
                        if (contentType != null)
                        {
                            // application/octet-stream is treated as "unknown", as are types
                            // ContentType does not support. Both fall through to a guess from the
                            // file extension of the display name.
                            if ((!"application/octet-stream".Equals(contentType)) && ContentType.IsSupportedContentType(contentType)) 
                            {
                                currentEntry.Value = contentType;
                                break;
                            }
                        }
                        if (displayName == null)
                            props.TryGetValue("displayname", out displayName);
                        if (displayName == null)
                            throw new ConnectorException(ErrorCode.ExGetAttributesFailed);
                        currentEntry.Value = ContentType.GetContentTypeFromFileExtension(displayName);
                        break;

                    // Size - get from getcontentlength property.
                    case "Size":
                        // For a collection, Size stays empty rather than being set to zero.
                        if (isContainer)
                        {
                            break;
                        }
                        string getContentLength = null;
                        props.TryGetValue("getcontentlength", out getContentLength);
                        if (getContentLength != null)
                        {
                            try
                            {
                                // UInt32.Parse caps sizes at 4294967295 bytes, the range of the
                                // Uint32 Size attribute. A larger getcontentlength gives no value,
                                // as an unreadable one does.
                                uint size = UInt32.Parse(getContentLength);
                                currentEntry.Value = size.ToString();
                            }
                            catch (FormatException)
                            {
                                // Ignore - return nothing as the value.
                            }
                            catch (OverflowException)
                            {
                                // Ignore - return nothing as the value.
                            }
                        }
                        break;
                     
                    // AddVersions - returns false, as this is not supported.
                    // CatalogReady - returns false, as this is not supported.
                    case "AddVersions":
                    // Both cases share one hard-coded false value.
                    case "CatalogReady":
                        bool addVersions = false;
                        currentEntry.Value = addVersions.ToString();
                        break;

                    // Locked - get from activelock, in lockdiscovery property.
                    case "Locked":
                        // Containers and non class 2 servers report Locked as read-only. This
                        // overrides the editable flag from StandardAttributes, so a client cannot
                        // try to lock them.
                        if (isContainer)
                        {
                            // Always return false for collections.
                            bool locked = false;
                            currentEntry.Value = locked.ToString();
                            currentEntry.Editable = false;
                            break;
                        }
                        else if (davClass == DavClass.Two)
                        {
                            string lockDiscovery = null;
                            // "activelock" is set only while parsing lockdiscovery. With a
                            // prop-only request it is never present, so Locked reads as false.
                            props.TryGetValue("activelock", out lockDiscovery);
                            if (lockDiscovery == null)
                            {
                                // No active locks were found.  Return not locked.
                                bool locked = false;
                                currentEntry.Value = locked.ToString();
                                break;
                            }
                            else
                            {
                                currentEntry.Value = true.ToString();
                                break;
                            }
                        }
                        else
                        {
                            // Not a collection nor a WebDAV class 2 server - return false.
                            bool locked = false;
                            currentEntry.Value = locked.ToString();
                            currentEntry.Editable = false;
                            break;
                        }
                    
                    // LockedBy - get from owner property, in lockdiscovery property.
                    case "LockedBy":
                        if (isContainer)
                            break;
                        string owner = null;
                        // "owner" holds the text of the last text or CDATA node inside the owner
                        // element of the last activelock parsed.
                        props.TryGetValue("owner", out owner);
                        if (owner == null)
                            break;

                        currentEntry.Value = owner;
                        break;

                    case "Url":
                        if (url == null)
                            props.TryGetValue("href", out url);
                        if (url == null)
                            throw new ConnectorException(ErrorCode.ExGetAttributesFailed);
                        currentEntry.Value = url;
                        break;

                    default:
                        // Standard attributes with no mapping keep an empty Value. Names that are
                        // neither standard nor mapped here are rejected.
                        if (IsStandardAttribute(currentEntry.ActualName))
                            break;
                        else
                            throw new ConnectorException(ErrorCode.ExUnknownRmsAttribute);
                }

                // Returned corrected results.
                newAttrs.Add(currentEntry);
            }

            return newAttrs;
        }

        /// <summary>
        /// Sets the attributes for a given URL.  Does not set
        /// any attributes that are not editable.
        /// </summary>
        /// <param name="url">Location of attributes to be set.</param>
        /// <param name="attributes">Attributes to be set.</param>
        /// <param name="webdavClient">WebdavClient instance to use
        /// to set attributes.</param>
        /// <param name="newDoc">Indicates if the document is new (created).</param>
        public static void SetAttributes(string url, AttributeCollection attributes, WebdavClient.WebdavClient webdavClient, bool newDoc)
        {
            if (attributes == null)
                return;

            foreach (DictionaryEntry entry in attributes)
            {
                AttributeEntry actualEntry = (AttributeEntry)entry.Value;
                switch (actualEntry.ActualName)
                {
                    case "Locked":
                        // Locking is attempted only against class 2 servers. An empty or null
                        // value is ignored without error.
                        if (webdavClient.SupportedClass == DavClass.Two &&
                            actualEntry.Value != null &&
                            actualEntry.Value != String.Empty)
                        {
                            bool lockVal = false;
                            try
                            {
                                lockVal = Boolean.Parse(actualEntry.Value);
                            }
                            catch (FormatException)
                            {
                                // Bad attribute value provided.  Skip.
                                continue;
                            }

                            // A new document is never unlocked, because it cannot yet hold a lock.
                            // Only lock requests act on it.
                            if (lockVal || !newDoc)
                            {
                                if (lockVal)
                                    LockObject(url, webdavClient);
                                else
                                    UnlockObject(url, webdavClient);
                            }
                        }
                        break;

                    default:
                        if (!IsStandardAttribute(actualEntry.ActualName))
                            throw new ConnectorException(ErrorCode.ExUnknownRmsAttribute);
                        break;
                }
            }
        }

        /// <summary>
        /// Locks the WebDAV object at the given URL.
        /// </summary>
        /// <param name="url">URL of WebDAV object to lock.</param>
        /// <param name="webdavClient">WebdavClient instance to use
        /// to lock the object.</param>
        public static void LockObject(string url, WebdavClient.WebdavClient webdavClient)
        {
            // A depth-zero allprop request is needed so that supportedlock is returned and the
            // lock scope can be chosen.
            Stream propStream = webdavClient.PropFind(
                url,
                Depth.Zero,
                "<?xml version=\"1.0\" encoding=\"utf-8\" ?>" +
                "<propfind xmlns=\"DAV:\"><allprop/></propfind>");

            Dictionary<string, string> props = null;
            try
            {
                XmlReader xmlReader = XmlReader.Create(propStream);
                props = GetSingleObjectProperties(xmlReader);
            }
            finally
            {
                // Close errors are swallowed so they cannot hide an exception from parsing.
                try { propStream.Close(); }
                catch { }
            }

            LockScope lockScope = LockScope.Exclusive;
            // Use a shared lock if the object only supports shared locks.
            string lockScopeStr = null;
            // Only "shared" switches the scope. GetSupportedLockProperties records "exclusive"
            // whenever any lockentry offers it, so shared is used only when exclusive is never
            // listed.
            props.TryGetValue("lockscope", out lockScopeStr);
            if (lockScopeStr != null && lockScopeStr.Equals("shared"))
                lockScope = LockScope.Shared;

            webdavClient.Lock(url, lockScope);
        }

        /// <summary>
        /// Unlocks the WebDAV object at the given URL.
        /// </summary>
        /// <param name="url">URL of WebDAV object to unlock.</param>
        /// <param name="webdavClient">WebdavClient instance to use
        /// to unlock the object.</param>
        public static void UnlockObject(string url, WebdavClient.WebdavClient webdavClient)
        {
            Stream propStream = webdavClient.PropFind(
                url,
                Depth.Zero,
                "<?xml version=\"1.0\" encoding=\"utf-8\" ?>" +
                "<propfind xmlns=\"DAV:\"><allprop/></propfind>");

            Dictionary<string, string> props = null;
            try
            {
                XmlReader xmlReader = XmlReader.Create(propStream);
                props = GetSingleObjectProperties(xmlReader);
            }
            finally
            {
                try { propStream.Close(); }
                catch { }
            }

            // Check if the object is locked.  Raise an exception if it's not.
            string lockToken = null;
            // "locktoken" comes from the last activelock parsed. If several locks exist, only that
            // token is used.
            props.TryGetValue("locktoken", out lockToken);
            if (lockToken == null)
                throw new ConnectorException(ErrorCode.ExGetAttributesFailed);

            webdavClient.Unlock(url, lockToken);
        }

        /// <summary>
        /// Gets a single object from the XML stream if the XmlReader
        /// is pointing at the beginning of a &lt;response&gt; element.
        /// </summary>
        /// <param name="xmlReader">XmlReader pointing at the beginning of a
        /// &lt;response&gt; element.</param>
        /// <returns>Array of attributes for an object provided
        /// the stream is pointing at a &lt;response&gt; element.
        /// Otherwise returns an empty dictionary.</returns>
        public static Dictionary<string, string> GetSingleObjectProperties(XmlReader xmlReader)
        {
            Dictionary<string, string> props = new Dictionary<string, string>();
            // Moves to the next DAV: response element. An empty response element ends the loop,
            // and no later responses are read.
            while (xmlReader.ReadToFollowing("response", "DAV:") &&
                   !xmlReader.IsEmptyElement)
            {
                // Reads until the matching response end tag, so the reader is left positioned for
                // the next call. That lets list callers read one object per call from the same
                // reader.
                while (xmlReader.Read())
                {
                    // Stop at the end of the response element.
                    if (!xmlReader.IsStartElement() &&
                        xmlReader.NodeType == XmlNodeType.EndElement &&
                        xmlReader.NamespaceURI.Equals("DAV:") &&
                        xmlReader.LocalName.Equals("response"))
                    {
                        break;
                    }

                    if (xmlReader.IsStartElement("href", "DAV:") &&
                        !xmlReader.IsEmptyElement)
                    {
                        // ReadString advances the reader past the element. The loop's next Read
                        // then continues after it, so no sibling is skipped twice.
                        props["href"] = xmlReader.ReadString().Trim();
                    }

                    if (xmlReader.IsStartElement("propstat", "DAV:") &&
                        !xmlReader.IsEmptyElement)
                    {
                        // Assumes property for each propstat result
                        // is unique.  For example, we should not see
                        // two lockdiscovery results.
                        GetPropStatProperties(xmlReader, ref props);
                    }
                }
                string url = null;
                props.TryGetValue("href", out url);
                if (url != null)
                    props["displayname"] = Utility.GetUrlName(url);
                // An empty property set for one response moves on to the next response instead of
                // being returned. An empty dictionary means the stream holds no more responses.
                if (props.Count != 0)
                    return props;
            }

            return props;
        }

        /// <summary>
        /// Retrieves information from the XmlStream and populates
        /// the relevant parameters.
        /// </summary>
        /// <param name="url">Requested URL</param>
        /// <param name="xmlStream">Stream containing XML data.</param>
        /// <param name="name">Output: Name of the object.</param>
        /// <param name="isContainer">Output: Boolean that indicates whether or not
        /// the servicing URL was a container or not.</param>
        public static void GetNameAndType(string url, Stream xmlStream, ref string name, ref bool isContainer)
        {
            // The name comes from the URL alone. The XML is read only for status validation and
            // the collection flag.
            name = Utility.GetUrlName(url);
            isContainer = false;

            try
            {
                XmlReader xml = XmlReader.Create(xmlStream);
                while (xml.Read())
                {
                    if (xml.IsStartElement() && !xml.IsEmptyElement &&
                        xml.NamespaceURI.Equals("DAV:"))
                    {
                        if (xml.LocalName.Equals("status"))
                        {
                            // Any status element under the DAV: namespace is validated, including
                            // per-propstat statuses.
                            Utility.ValidateHttpStatus(xml.ReadString().Trim());
                        }
                        if (xml.LocalName.Equals("resourcetype"))
                        {
                            // Move to the type element
                            if (xml.Read() && xml.IsStartElement("collection", "DAV:"))
                            {
                                isContainer = true;
                            }
                        }
                    }

                }
            }
            finally
            {
                try { xmlStream.Close(); }
                catch { }
            }
        }

        /// <summary>
        /// Returns the request XML for retrieving properties for
        /// ListObjects.  Logic is as follows:
        /// - If no attributes were requested, we only need display
        ///   name and resource type for a list of objects.  Returns
        ///   the XML for retrieving these properties only.
        /// - If LastModifiedDate, CreationDate, ContentType, or Size
        ///   is requested, we'll have to use allprop for all WebDAV classes
        ///   to have a chance to retrieve these properties.
        /// - If Locked or LockedBy is requested and the server is
        ///   WebDAV class 2, allprop is used as well.
        /// - Otherwise only display name and resource type are requested.
        /// </summary>
        /// <param name="attributes">List of attributes requested.</param>
        /// <param name="davClass">Class of the WebDAV server.</param>
        /// <returns>Request XML to use for retrieving a list of objects.</returns>
        public static string GetRequestXml(AttributeCollection attributes, DavClass davClass)
        {
            // With nothing requested, only the listing essentials are fetched: the name and the
            // collection flag.
            if (attributes == null || attributes.Count == 0)
                return "<?xml version=\"1.0\" encoding=\"utf-8\" ?>" +
                       "<propfind xmlns=\"DAV:\"><prop>" +
                       "<displayname/><resourcetype/></prop></propfind>";

            bool returnAllProps = false;
            if (attributes.Contains("LastModifiedDate"))
                returnAllProps = true;
            if (attributes.Contains("CreationDate"))
                returnAllProps = true;
            if (attributes.Contains("ContentType"))
                returnAllProps = true;
            if (attributes.Contains("Size"))
                returnAllProps = true;
            // Lock attributes on servers below class 2 are always reported as false, so they do
            // not justify an allprop request.
            if ((attributes.Contains("Locked") || attributes.Contains("LockedBy")) &&
                davClass == DavClass.Two)
            {
                returnAllProps = true;
            }
            if (returnAllProps)
                return "<?xml version=\"1.0\" encoding=\"utf-8\" ?>" +
                        "<propfind xmlns=\"DAV:\"><allprop/></propfind>";
            else
                return "<?xml version=\"1.0\" encoding=\"utf-8\" ?>" +
                       "<propfind xmlns=\"DAV:\"><prop>" +
                       "<displayname/><resourcetype/></prop></propfind>";
        }

        /// <summary>
        /// Returns an attribute collection with all possible standard attributes.
        /// Used to return a "complete" list of knows attributes supported by this connector
        /// when GetProperties(null, out) is called.
        /// </summary>
        /// <returns>AttributeCollection with all standard attributes supported by 
        /// the WebDAV Connector.</returns>
        public static AttributeCollection GetAllStandardAttributes()
        {
            AttributeCollection attrs = new AttributeCollection();
            // Builds one entry per row of StandardAttributes in table order, each with an empty
            // value.
            for (int i = 0; i < StandardAttributes.GetLength(0); i++)
            {
                AttributeEntry entry = new AttributeEntry();
                entry.ActualName = (string)(StandardAttributes[i, 0]);
                entry.DisplayName = GetDisplayName(entry.ActualName);
                entry.Type = (AttributeType)StandardAttributes[i, 1];
                entry.Editable = (bool)StandardAttributes[i, 2];
                entry.Origin = AttributeOrigin.Standard;
                entry.Value = String.Empty;
                attrs.Add(entry);
            }
            return attrs;
        }

        #endregion

        #region Private Static Methods

        private static void GetPropStatProperties(XmlReader xmlReader, 
            ref Dictionary<string, string> props)
        {
            // Returns at the DAV:propstat end tag. Every element nested inside is scanned,
            // whatever prop it belongs to.
            while (xmlReader.Read())
            {
                if (!xmlReader.IsStartElement() &&
                    xmlReader.NodeType == XmlNodeType.EndElement &&
                    xmlReader.NamespaceURI.Equals("DAV:") &&
                    xmlReader.LocalName.Equals("propstat"))
                {
                    return;
                }

                if (xmlReader.IsStartElement("status", "DAV:") &&
                    !xmlReader.IsEmptyElement)
                {
                    string val = xmlReader.ReadString().Trim();
                    // ValidateHttpStatus runs on the status of each propstat. A propstat reporting
                    // failure for some properties can therefore make the whole response fail,
                    // depending on what that method accepts.
                    Utility.ValidateHttpStatus(val);
                }

                if (xmlReader.IsStartElement("prop", "DAV:") &&
                    !xmlReader.IsEmptyElement)
                {
                    // Special case the properties requested.
                    while (xmlReader.Read())
                    {
                        if (!xmlReader.IsStartElement() &&
                            xmlReader.NodeType == XmlNodeType.EndElement &&
                            xmlReader.NamespaceURI.Equals("DAV:") &&
                            xmlReader.LocalName.Equals("prop"))
                        {
                            break;
                        }

                        if (xmlReader.IsStartElement("resourcetype", "DAV:") &&
                            !xmlReader.IsEmptyElement)
                        {
                            // Consumes the next node. If resourcetype holds only whitespace before
                            // its child, the collection element is missed.
                            if (xmlReader.Read() && 
                                xmlReader.IsStartElement("collection", "DAV:"))
                            {
                                props["resourcetype"] = "collection";
                            }
                        }

                        if (xmlReader.IsStartElement("getlastmodified", "DAV:") &&
                            !xmlReader.IsEmptyElement)
                        {
                            props["getlastmodified"] = xmlReader.ReadString().Trim();
                        }

                        if (xmlReader.IsStartElement("creationdate", "DAV:") &&
                            !xmlReader.IsEmptyElement)
                        {
                            props["creationdate"] = xmlReader.ReadString().Trim();
                        }
                        
                        if (xmlReader.IsStartElement("getcontenttype", "DAV:") &&
                            !xmlReader.IsEmptyElement)
                        {
                            props["getcontenttype"] = xmlReader.ReadString().Trim();
                        }
                        
                        if (xmlReader.IsStartElement("getcontentlength", "DAV:") &&
                            !xmlReader.IsEmptyElement)
                        {
                            props["getcontentlength"] = xmlReader.ReadString().Trim();
                        }
                        
                        if (xmlReader.IsStartElement("lockdiscovery", "DAV:") &&
                            !xmlReader.IsEmptyElement)
                        {
                            GetLockDiscoveryProperties(xmlReader, ref props);
                        }

                        if (xmlReader.IsStartElement("supportedlock", "DAV:") &&
                            !xmlReader.IsEmptyElement)
                        {
                            GetSupportedLockProperties(xmlReader, ref props);
                        }
                    }
                }
            }
        }

        private static void GetLockDiscoveryProperties(XmlReader xmlReader, 
            ref Dictionary<string, string> props)
        {
            while (xmlReader.Read())
            {
                if (!xmlReader.IsStartElement() &&
                    xmlReader.NodeType == XmlNodeType.EndElement &&
                    xmlReader.NamespaceURI.Equals("DAV:") &&
                    xmlReader.LocalName.Equals("lockdiscovery"))
                {
                    return;
                }

                if (xmlReader.IsStartElement("activelock", "DAV:") &&
                    !xmlReader.IsEmptyElement)
                {
                    // The flag is set on the first non-empty activelock, before its children are
                    // parsed.
                    props["activelock"] = true.ToString();
                    while (xmlReader.Read())
                    {
                        if (!xmlReader.IsStartElement() &&
                            xmlReader.NodeType == XmlNodeType.EndElement &&
                            xmlReader.NamespaceURI.Equals("DAV:") &&
                            xmlReader.LocalName.Equals("activelock"))
                        {
                            // End of lock element.
                            break;
                        }

                        // Owner content may be any XML. Nested elements are walked and the last
                        // text node wins.
                        if (xmlReader.IsStartElement("owner", "DAV:") &&
                            !xmlReader.IsEmptyElement)
                        {
                            // The <owner> element is any XML element.
                            // Just return the raw string inside the element.
                            while (xmlReader.Read())
                            {
                                if (!xmlReader.IsStartElement() &&
                                    xmlReader.NodeType == XmlNodeType.EndElement &&
                                    xmlReader.NamespaceURI.Equals("DAV:") &&
                                    xmlReader.LocalName.Equals("owner"))
                                {
                                    // End of owner element.
                                    break;
                                }
                                if (xmlReader.NodeType == XmlNodeType.Text ||
                                    xmlReader.NodeType == XmlNodeType.CDATA)
                                {
                                    props["owner"] = xmlReader.Value;
                                }
                            }
                        }

                        if (xmlReader.IsStartElement("locktoken", "DAV:") &&
                            !xmlReader.IsEmptyElement)
                        {
                            //
                            // Example
                            // <locktoken>
                            //     <href>
                            //         urn:uuid:c94b364b-edf0-1320-a012-00e0810c7f2d-xsw
                            //     </href>
                            // </locktoken>
                            //
                            if (xmlReader.Read() &&
                                xmlReader.IsStartElement("href", "DAV:") &&
                                !xmlReader.IsEmptyElement)
                            {
                                props["locktoken"] = xmlReader.ReadString().Trim();
                            }
                        }
                    }
                }
            }
        }

        private static void GetSupportedLockProperties(XmlReader xmlReader, 
            ref Dictionary<string, string> props)
        {
            while (xmlReader.Read())
            {
                if (!xmlReader.IsStartElement() &&
                    xmlReader.NodeType == XmlNodeType.EndElement &&
                    xmlReader.NamespaceURI.Equals("DAV:") &&
                    xmlReader.LocalName.Equals("supportedlock"))
                {
                    return;
                }

                if (xmlReader.IsStartElement("lockentry", "DAV:") &&
                    !xmlReader.IsEmptyElement)
                {
                    while (xmlReader.Read())
                    {
                        if (!xmlReader.IsStartElement() &&
                            xmlReader.NodeType == XmlNodeType.EndElement &&
                            xmlReader.NamespaceURI.Equals("DAV:") &&
                            xmlReader.LocalName.Equals("lockentry"))
                        {
                            // End of lock element.
                            break;
                        }

                        if (xmlReader.IsStartElement("lockscope", "DAV:") &&
                            !xmlReader.IsEmptyElement)
                        {
                            // Determine if shared or exclusive. Exclusive
                            // by default. Set to shared if and only if
                            // exclusive is not already specified.
                            if (xmlReader.Read() &&
                                xmlReader.IsStartElement("exclusive", "DAV:"))
                            {
                                props["lockscope"] = "exclusive";
                            }
                            else if (xmlReader.IsStartElement("shared", "DAV:"))
                            {
                                string val = null;
                                props.TryGetValue("lockscope", out val);
                                if (val == null)
                                   props["lockscope"] = "shared";
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Helper method that determines if this is a standard attribute
        /// or a custom attribute, fills in relevant values and returns
        /// the re-formatted AttributeEntry.
        /// </summary>
        /// <param name="attr">AttributeEntry to examine.</param>
        /// <returns>AttributeEntry filled in with correct values..</returns>
        private static AttributeEntry GetCorrectAttributeEntry(AttributeEntry attr)
        {
            // Returns a new entry instead of changing the caller's, so the requested collection is
            // left untouched.
            AttributeEntry entry = new AttributeEntry();
            entry.ActualName = attr.ActualName;
            for (int i = 0; i < StandardAttributes.GetLength(0); i++)
            {
                string attrName = (string)StandardAttributes[i, 0];
                // Matching is ordinal and case-sensitive, so a differently cased name is treated
                // as a custom attribute.
                if (attrName.Equals(entry.ActualName))
                {
                    entry.DisplayName = GetDisplayName(entry.ActualName);
                    entry.Type = (AttributeType)StandardAttributes[i, 1];
                    entry.Editable = (bool)StandardAttributes[i, 2];
                    entry.Origin = AttributeOrigin.Standard;
                    entry.Value = String.Empty;
                    return entry;
                }
            }

            // Custom attribute
            entry.DisplayName = attr.ActualName;
            entry.Type = attr.Type;
            // Custom attributes are always marked editable and keep the type the caller gave.
            entry.Editable = true;
            entry.Origin = AttributeOrigin.Custom;
            entry.Value = String.Empty;
            return entry;
        }

        /// <summary>
        /// Checks if a requested attribute is a standard attribute
        /// for CalveLor RMS.
        /// </summary>
        /// <param name="name">Attribute name to look for</param>
        /// <returns>True if this is a standard CalveLor RMS attribute. False otherwise.</returns>
        private static bool IsStandardAttribute(string name)
        {
            for (int i = 0; i < StandardAttributes.GetLength(0); i++)
            {
                string attrName = (string)StandardAttributes[i, 0];
                if (attrName.Equals(name))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the display name for display of a standard CalveLor RMS attribute.
        /// </summary>
        /// <param name="name">CalveLor RMS standard attribute name.</param>
        /// <returns>Display name retrieved from resource dll.  Defaults to the same
        /// name as used for attribute identification if not found.</returns>
        private static string GetDisplayName(string name)
        {
            string val = null;
            _attrDisplayName.TryGetValue(name, out val);
            if (val != null)
                return val;
            // Attribute names double as resource keys. When no string is found, the key itself is
            // used as the display name.
            val = _strings.GetString(name);
            if (val == null)
                return name;
            _attrDisplayName[name] = val;
            return val;
        }

        #endregion
        
    }
}
