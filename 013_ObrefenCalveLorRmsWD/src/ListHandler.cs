using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using WebdavClient;
using obrefen.dgpcmncs.core.diagnostics;


namespace Obrefen.CalveLor.Rms.WD
{
    /// <summary>
    /// Used to list WebDAV objects.
    /// </summary>
    internal class ListHandler
    {
        #region Private Members

        private WebdavClient.WebdavClient _webdavClient;

        #endregion

        #region Constructor

        public ListHandler(WebdavClient.WebdavClient webdavClient)
        {
            _webdavClient = webdavClient;
        }

        #endregion


        /// <summary>
        /// Lists all Webdav objects (files and folders).
        /// </summary>
        /// <param name="rootUrl">Root URL of the Webdav folder to list.</param>
        /// <param name="type">Type of objects to list (all, files, folders, versions).</param>
        /// <param name="level">Listing level (base, 1 level, and all levels).</param>
        /// <param name="attributes">Attributes to return in the listing.</param>
        /// <param name="position">Position to start listing.</param>
        /// <param name="length">Number of items to list.</param>
        /// <param name="isRoot">Indicates the root location.</param>
        /// <returns>List of ListingObjects.</returns>
        public List<ListingObject> ListObjects(string rootUrl, 
                                                    ListingTypes type, 
                                                    ListingLevel level, 
                                                    AttributeCollection attributes, 
                                                    int position, 
                                                    int length, 
                                                    bool isRoot)
        {
            CommonLogger.LogDebug("WebDAV", "rootUrl: {0} - type: {1} - level: {2} - position: {3} - length: {4}", rootUrl, type, level, position, length);

            // Convert listing levels into Webdav depth.
            int depth;
            switch (level)
            {
                case ListingLevel.All:
                    // -1 never reaches 1 when decremented, so recursion continues through every
                    // level of the tree.
                    depth = -1; // List all levels.
                    break;
                case ListingLevel.One:
                    // Depth counts levels in the listing, including the base. The 2 yields the
                    // base children plus one more level, because recursion stops when the value
                    // reaches 1.
                    depth = 2;  // List base & one level below.
                    break;
                case ListingLevel.Base:
                default:
                    depth = 1;  // List only base-level items.
                    break;
            }

            List<ListingObject> list = new List<ListingObject>();

            GetRecursiveObjectList(rootUrl, type, depth, attributes, isRoot, ref list);

            return list;
        }

        /// <summary>
        /// Lists only the files in a WebDAV folder.
        /// </summary>
        /// <param name="url">URL of the WebDAV folder to list.</param>
        /// <returns>Dictionary of files (key is the WebDAV URL of the file,
        /// value is its display name).</returns>
        public Dictionary<string, string> ListFiles(string url)
        {
            Stream propStream = _webdavClient.PropFind(
                url,
                Depth.One,
                "<?xml version=\"1.0\" encoding=\"utf-8\" ?>" +
                "<propfind xmlns=\"DAV:\"><prop>" +
                "<displayname/><resourcetype/></prop></propfind>");

            try
            {
                Dictionary<string, string> fileList = new Dictionary<string, string>();

                XmlReader xmlReader = XmlReader.Create(propStream);
                while (true)
                {
                    Dictionary<string, string> props = null;
                    props = AttributeHandler.GetSingleObjectProperties(xmlReader);
                    // An empty dictionary from GetSingleObjectProperties marks the end of the
                    // multistatus responses.
                    if (props == null || props.Count == 0)
                        break;

                    // Add the base item (href).
                    string href = null;
                    props.TryGetValue("href", out href);
                    // The folder itself is not excluded here. As a collection, it is dropped by
                    // the resourcetype check below.
                    if (href != null)
                    {
                        string resType = null;
                        props.TryGetValue("resourcetype", out resType);
                        if (resType == null)
                        {
                            string displayName = null;
                            props.TryGetValue("displayname", out displayName);
                            if (displayName != null)
                                fileList[href] = displayName;
                        }
                    }
                }

                return fileList;
            }
            finally
            {
                try { propStream.Close(); }
                catch { }
            }
        }

        /// <summary>
        /// Lists only the folders in a WebDAV folder.
        /// </summary>
        /// <param name="url">URL of the WebDAV folder to list.</param>
        /// <returns>Dictionary of folders (key is the WebDAV URL of the folder,
        /// value is its display name).</returns>
        public Dictionary<string, string> ListFolders(string url)
        {
            Stream propStream = _webdavClient.PropFind(
                url,
                Depth.One,
                "<?xml version=\"1.0\" encoding=\"utf-8\" ?>" +
                "<propfind xmlns=\"DAV:\"><prop>" +
                "<displayname/><resourcetype/></prop></propfind>");
            try
            {
                Dictionary<string, string> folderList = new Dictionary<string, string>();

                XmlReader xmlReader = XmlReader.Create(propStream);
                while (true)
                {
                    Dictionary<string, string> props = null;
                    props = AttributeHandler.GetSingleObjectProperties(xmlReader);
                    if (props == null || props.Count == 0)
                        break;

                    // Only list subfolders.  Do not add this folder again in results.
                    string href = null;
                    props.TryGetValue("href", out href);
                    if (href != null)
                    {
                        // A trailing slash is stripped both for the comparison with the requested
                        // URL and for the key stored in the result. For example, "/a/b/" becomes
                        // "/a/b".
                        string clnHref = href;
                        if (clnHref.EndsWith("/"))
                            clnHref = clnHref.Substring(0, clnHref.Length - 1);
                        if (!Utility.IsSameUrl(url, clnHref))
                        {
                            string resType = null;
                            props.TryGetValue("resourcetype", out resType);
                            if (resType != null)
                            {
                                string displayName = null;
                                props.TryGetValue("displayname", out displayName);
                                if (displayName != null)
                                    folderList[clnHref] = displayName;
                            }
                        }
                    }
                }

                return folderList;
            }
            finally
            {
                try { propStream.Close(); }
                catch { }
            }
        }

        #region Private Methods

        private void GetRecursiveObjectList(
            string rootUrl, 
            ListingTypes type, 
            int depth, 
            AttributeCollection attributes,
            bool isRoot,
            ref List<ListingObject> list)
        {
            string requestXml = AttributeHandler.GetRequestXml(attributes, _webdavClient.SupportedClass);
            // Each level is fetched with Depth.One. Deeper levels come from recursion, one request
            // per folder.
            Stream xmlStream = _webdavClient.PropFind(rootUrl, Depth.One, requestXml);

            List<string> rdoNames = new List<string>();
            List<ListingObject> rootItemList = GetObjectList(xmlStream, rootUrl, type, depth, attributes, isRoot, ref rdoNames);

            // Convert URL into a hashed id, encode attributes.
            foreach (ListingObject item in rootItemList)
            {
                if (item.IsContainer)
                {
                    // The raw URL is kept before ID is replaced by its hash, because recursion
                    // needs the real URL.
                    string itemUrl = item.ID;
                    // Only return container items if asked.
                    if ((type & ListingTypes.Folders) > 0)
                    {
                        // Flags test: folders are included whenever the Folders bit is set,
                        // including combined types.
                        item.ID = HashUtils.GetHashID(item.ID);
                        list.Add(item);
                    }
                    // Children of a folder are still listed when folders themselves are excluded,
                    // so files inside subfolders appear at deeper levels.
                    if (depth != 1)
                    {
                        // Recursively list children of item.
                        GetRecursiveObjectList(itemUrl, type, depth - 1, attributes, false, ref list);
                    }
                }
                else
                {
                    item.ID = HashUtils.GetHashID(item.ID);
                    list.Add(item);
                }
            }
        }

        /// <summary>
        /// Retrieves an object list from the xmlStream provided.
        /// </summary>
        /// <param name="xmlStream">Stream containing a list in XML format.</param>
        /// <param name="rootUrl">Url of the parent of the items listed in the stream.</param>
        /// <param name="type">Type of objects requested.</param>
        /// <param name="depth">Depth being returned for listing purposes.</param>
        /// <param name="attributes">Requested attributes.</param>
        /// <returns>List of ListingObjects.  May be empty.</returns>
        private List<ListingObject> GetObjectList(
            Stream xmlStream, 
            string rootUrl,
            ListingTypes type, 
            int depth, 
            AttributeCollection attributes,
            bool isRoot,
            ref List<string> rdoNames)
        {
            try
            {
                // Server hrefs may differ from the requested URL by a trailing slash. Both sides
                // are stripped so the parent entry is recognised and left out. For example,
                // "/docs/" and "/docs" match.
                string clnRootUrl = rootUrl;
                if (clnRootUrl.EndsWith("/"))
                    clnRootUrl = clnRootUrl.Substring(0, clnRootUrl.Length - 1);
                // Store the list as we go through
                // to order it by name later (folders first.)
                List<ListingObject> tempList = new List<ListingObject>();
                
                XmlReader xmlReader = XmlReader.Create(xmlStream);
                while (true)
                {
                    Dictionary<string, string> props = null;
                    props = AttributeHandler.GetSingleObjectProperties(xmlReader);
                    if (props == null || props.Count == 0)
                        break;

                    // Add the base item (href).
                    string href = null;
                    props.TryGetValue("href", out href);
                    if (href != null)
                    {

                        //------------------------------------------
                        // Do not add the root URL requested in the list.
                        //------------------------------------------
                        string clnHref = href;
                        if (clnHref.EndsWith("/"))
                            clnHref = clnHref.Substring(0, clnHref.Length - 1);
                        if (!Utility.IsSameUrl(clnRootUrl, clnHref))
                        {
                            //------------------------------------------
                            // Determine if this is a container or not.
                            //------------------------------------------
                            bool isContainer = false;
                            string resType = null;
                            props.TryGetValue("resourcetype", out resType);
                            if (resType != null)
                            {
                                isContainer = true;
                            }

                            //------------------------------------------
                            // If we're a file and only folders were
                            // requested, restart the loop.
                            //------------------------------------------
                            if (!isContainer && (type == ListingTypes.Folders))
                                    continue;

                            //------------------------------------------
                            // If we're a collection but we're only
                            // listing base-level files, restart the loop
                            // without adding anything.
                            //------------------------------------------
                            if (isContainer && type == ListingTypes.Files)
                            {
                                // With Files-only listing, folders are kept below the base level
                                // so that the caller can recurse into them. GetRecursiveObjectList
                                // adds them to the results only if the Folders bit is set.
                                if (depth == 1)
                                {
                                    continue;
                                }
                            }

                            //------------------------------------------
                            // Create the listing object.
                            //------------------------------------------
                            string name = null;
                            props.TryGetValue("displayname", out name);
                            if (name != null)
                            {
                                string clnRootItemUrl = null;

                                // Items at the root get an empty parent ID. Deeper items get the
                                // hash of the parent URL, which matches the hashed IDs their
                                // parent receives.
                                if (isRoot)
                                {
                                    clnRootItemUrl = String.Empty;
                                }
                                else
                                {
                                    clnRootItemUrl = HashUtils.GetHashID(rootUrl);
                                }
                                // The ID is still the raw href at this point. The caller replaces
                                // it with a hash after using it for recursion.
                                ListingObject firstItem = new ListingObject(isContainer, href,
                                    name, clnRootItemUrl);

                                //------------------------------------------
                                // Add attributes if any were requested, for
                                // files and, when folders are requested,
                                // for containers.
                                //------------------------------------------
                                if ((attributes != null) && attributes.Count != 0
                                    && (!isContainer || (type & ListingTypes.Folders) > 0))
                                {
                                    // This goes through the overload without an object ID, so
                                    // Handle is the hash of href and matches the hashed item ID.
                                    firstItem.Attributes = AttributeHandler.GetAttributes(attributes, props, _webdavClient.SupportedClass);
                                }
                                
                                //------------------------------------------
                                // Add *last* to the temp list in order
                                // to be able to order the list by name for display
                                // purposes only later on.  Ordering is:
                                // a) Folders first.
                                // b) Files second.
                                // Each sorted alphabetically.
                                //------------------------------------------
                                tempList.Add(firstItem);
                            }
                        }
                    }
                }

                // Sort by container first, before ordering by name.
                ListingObjectComparer comparer = new ListingObjectComparer();

                // The sort applies to one folder's items only. The final list is in traversal
                // order, so sorting is not global.
                tempList.Sort(comparer);
                return tempList;
            }
            finally
            {
                // The null check and the swallowed Close error keep cleanup from masking an
                // exception raised while parsing.
                try { if (xmlStream != null) xmlStream.Close(); }
                catch { }
            }
        }

        #endregion
    }



    /// <summary>
    /// Helper class used to sort a list of data objects alphabetically with
    /// containers first.
    /// </summary>
    class ListingObjectComparer : IComparer<ListingObject>
    {
        #region IComparer<ListingObject> Members

        public int Compare(ListingObject listObj1, ListingObject listObj2)
        {
            // Containers sort before files. Within each group the order follows
            // ActualName.CompareTo, which is culture-sensitive.
            if (listObj1.IsContainer != listObj2.IsContainer)
            {
                if (!listObj1.IsContainer)
                    return 1;   // Must have been container, obj2.
                // Must have been obj1.
                return -1;
            }
            else
                return listObj1.ActualName.CompareTo(listObj2.ActualName);
        }

        #endregion
    }
}
