/*
 * Posts a search request over HTTP to a DS server for File entities whose catalog-ready property
 * is true, optionally limited to one collection, and turns each hit into a repository object.
 * CreateSearchPostMessageBody builds the XML request body. SearchForCatalogReadyItems sends that
 * body with the authentication cookie and parses the reply. CreateRepositoryObject maps each hit's
 * properties into attributes and sends the special cases through ProcessDSToRmsExceptionNode.
 * TraceLineage then walks each document's parent chain to fill in its path, caching collection
 * titles and parents in a table that lasts as long as the DSSearch instance.
 */
#region References
using System;
using System.IO;
using System.Text;
using System.Web;
using System.Xml;
using System.Net;
using System.Collections;
using Obrefen.CalveLor.Rms;
using Obrefen.CalveLor.Rms.Attributes;
using Obrefen.CalveLor.Rms.DS;
using Obrefen.CalveLor.Rms.DS.Xml;
using Obrefen.CalveLor.Rms.Net;
using obrefen.dgpcmncs.core.diagnostics;
#endregion

namespace Obrefen.CalveLor.Rms.DS
{
	/// <summary>
	/// Used to perform DS searches.
	/// </summary>
	public class DSSearch : RepositoryObject, IDSObject
	{
		#region class ObjectInfo 

		/// <summary>
		/// Cached title and parent ID of one collection, kept in _objectInfoTable so TraceLineage
		/// refreshes each collection only once per DSSearch instance.
		/// </summary>
		private class ObjectInfo 
		{
			#region Msc.

			private	string				_title;
			private	string				_parentID;
				
			#endregion
			#region Public Methods

			#region Constructors

			/// <summary>
			/// Creates a new <see cref="Obrefen.CalveLor.Rms.DS.DSSearch+ObjectInfo">object information</see>
			/// instance.
			/// </summary>
			public ObjectInfo(){}

			/// <summary>
			/// Creates a new <see cref="Obrefen.CalveLor.Rms.DS.DSSearch+ObjectInfo">object information</see>
			/// instance.
			/// </summary>
			public ObjectInfo(string title, string parentID)
			{
				_title		=	title;
				_parentID	=	parentID;
			}

			#endregion

			#region Accessors

			#region Title

			/// <summary>
			/// Gets or sets the title associated with the <see cref="DSSearch+ObjectInfo">object information</see>.
			/// </summary>
			public string Title 
			{
				get 
				{
					return _title;
				}
				set 
				{
					_title	=	value;
				}
			}

			#endregion
			#region ParentID

			/// <summary>
			/// Gets or sets the parent ID associated with the <see cref="DSSearch+ObjectInfo">object information</see>.
			/// </summary>
			public string ParentID 
			{
				get 
				{
					return _parentID;
				}
				set 
				{
					_parentID	=	value;
				}
			}

			#endregion

			#endregion

			#endregion
		}
		#endregion

		#region Constants

		/// <summary>
		/// The where clause compares entitytype against this literal, so only files are returned.
		/// </summary>
		private const string		FILE_OBJECT_TYPE						=	"File";
		private const string		USER_AGENT_STRING						=	"dsaxess/special";
		/// <summary>
		/// RMS-side name that AttributeMap converts to the DS property the where clause requires to
		/// be true.
		/// </summary>
		private const string		CATALOG_READY_RMS_ATTRIBUTE				=	"CatalogReady";

		/// <summary>
		/// Requested in place of Locked and LockedBy, which have no direct DS property; the
		/// lockdiscovery element in the reply is decoded by ProcessLockDiscoveryNode.
		/// </summary>
		private const string		RMS_TO_DS_EXCEPTION_ATTRIBUTE_REQUEST	=	"<lockdiscovery />";	

		#endregion

		#region Fields

		/// <summary>
		/// Keyed by collection ID with ObjectInfo values, and never cleared, so cached titles and
		/// parents carry over between searches on this instance; initial capacity 10, load factor
		/// 1.
		/// </summary>
		private	Hashtable				_objectInfoTable	=	new Hashtable(10, 1);
		/// <summary>
		/// Scratch stack shared by every TraceLineage call and cleared at the start of each one.
		/// </summary>
		private	Stack					_pathStack			=	new Stack();

		/// <summary>
		/// Guards _pathStack and _objectInfoTable, which every TraceLineage call reads and writes.
		/// </summary>
		private	object					_traceLineageLock	=	new object();

		private Cookie					_authenticationCookie;
		private DSSchema				_schema;

		#endregion

		#region Public Methods

		#region Accessors

		#region AuthenticationCookie

		/// <summary>
		/// Gets or sets the <see cref="Cookie">authentication cookie</see> associated with the
		/// <see cref="DSSearch">object</see>.
		/// </summary>
		public Cookie AuthenticationCookie 
		{
			get 
			{
				return _authenticationCookie;
			}
			set 
			{
				_authenticationCookie	=	value;
			}
		}
		
		#endregion
		#region Schema

		/// <summary>
		/// Gets or sets the <see cref="Obrefen.CalveLor.Rms.DS+DSSchema">DS schema</see> associated with the
		/// <see cref="DSSearch">object</see>.
		/// </summary>
		public DSSchema Schema 
		{
			// Never returns null: a missing schema is created on first read, and
			// CreateRepositoryObject hands this same instance to every object it builds.
			get 
			{
				if (_schema == null)
					_schema	=	new DSSchema();

				return _schema;
			}
			set 
			{
				_schema	=	value;
			}
		}
		
		#endregion
		#region ObjectClassDisplayName

		public string ObjectClassDisplayName 
		{
			get 
			{
				return null;
			}
		}
		
		#endregion

		#endregion
		#region Methods

		/// <summary>
		/// Retrieves a list of catalog ready items within a DS collection.
		/// </summary>
		/// <param name="collectionId">The ID of the DS collection.</param>
		/// <param name="attributes">the attributes to request.</param>
		/// <returns>The <see cref="IList">list</see> of catalog ready items.</returns>
		/// <exception cref="DSException"/>
		public IList SearchForCatalogReadyItems( string collectionId, AttributeCollection attributes )
		{
			CommonLogger.TraceEntry(GetType().FullName, "SearchForCatalogReadyItems(string, AttributeCollection)");

			Stream					stream			=	null;
			HttpWebRequest			request			=	null;
			HttpWebResponse			response		=	null;

			StringBuilder			postMessageBody	=	null;

			XmlDocument				xmlResponse		=	null;

			string					uri				=	null;
			DSCredentials			credentials		=	null;

			byte[]					postData;
			XmlNodeList				responseNodes;
			ArrayList				repObjects;
			RepositoryObject		repObject;

			try 
			{
				// A cookie is fetched only when none is set, so later searches on this instance
				// reuse the first one.
				if (AuthenticationCookie == null)
					AuthenticationCookie	=	DSAuthenticator.AuthenticateUser(Context.Credentials as DSCredentials, Context.NetworkSettings);
								
				credentials	=	Context.Credentials as DSCredentials;
				
				// The endpoint is the credentials' server followed by /dsweb/Search.
				uri	=	credentials.Server + "/dsweb/Search";

				postMessageBody	=	CreateSearchPostMessageBody(collectionId, attributes);

				// The body is sent as UTF-8 and ContentLength is the byte count, which can exceed
				// the character count when names contain non-ASCII text.
				postData		=	Encoding.UTF8.GetBytes(postMessageBody.ToString());

				request					=	(HttpWebRequest)WebRequest.Create(uri);
				request.UserAgent		=	USER_AGENT_STRING;
				request.Timeout			=	(int)Context.NetworkSettings.IOTimeout;
				request.Method			=	"POST";
				request.ContentType		=	"text/xml";
				request.Accept			=	"*/*, text/xml";
				request.ContentLength	=	postData.Length;
				
				// A container is created if absent so the authentication cookie can be attached to
				// the request.
				if (request.CookieContainer == null)
					request.CookieContainer	=	new CookieContainer();

				request.CookieContainer.Add(AuthenticationCookie);

				// A proxy is used only when an address is configured, formed as address:port;
				// otherwise Proxy is set to null so no proxy, not even a system default, applies.
				if (!(Context.NetworkSettings.ProxyAddress == null || Context.NetworkSettings.ProxyAddress.Length == 0))
					request.Proxy	=	new WebProxy(Context.NetworkSettings.ProxyAddress + ":" + Context.NetworkSettings.ProxyPort, true);
				else
					request.Proxy	=	null;

				// The body must be fully written to the request stream before GetResponse is
				// called.
				stream	=	request.GetRequestStream();
				stream.Write(postData, 0, postData.Length);
				stream.Flush();

				response	=	(HttpWebResponse)request.GetResponse();

				// A non-success status becomes a DSException carrying the numeric status code and
				// its HttpStatusCode enum name.
				if (!HttpStatus.IsSuccessful(response.StatusCode))
				{					
					throw ExceptionFactory.Instance.CreateDSException(ErrorCode.SEARCH_FAILED_FAILED_STATUS_CODE_MISMATCH, response.StatusCode, Enum.GetName(typeof(HttpStatusCode), response.StatusCode));
				}

				xmlResponse	=	new XmlDocument();
				// With no resolver, DTDs and external entities referenced by the reply are not
				// fetched.
				xmlResponse.XmlResolver	=	null;
				xmlResponse.Load(response.GetResponseStream());

				// Each response element is one search hit, and its propstat/prop child holds the
				// returned properties.
				responseNodes	=	xmlResponse.GetElementsByTagName("response");
				repObjects		=	new ArrayList();

				foreach (XmlNode responseNode in responseNodes)
				{
					repObject	=	CreateRepositoryObject(responseNode["propstat"]["prop"]);
					repObjects.Add(repObject);
				}

				if (response != null)
					response.Close();

				if (stream != null)
					stream.Close();

				// Lineage is traced after the response and stream are closed; each hit is treated
				// as a DSDocument and its PathCollection is filled in.
				foreach (DSDocument repositoryObject in repObjects)
					TraceLineage(repositoryObject);

				CommonLogger.TraceExit(GetType().FullName, "SearchForCatalogReadyItems(string, AttributeCollection)");

				return repObjects;
			}
			catch (DSException) 
			{
				// A DSException passes through unchanged; any other failure (network, XML parsing
				// or a cast) is wrapped in a DSException, so callers see one exception type.
				throw;
			}
			catch (Exception e) 
			{
				DSException	dse	=	new DSException(e);
				throw dse;
			}
			finally 
			{
				// Disposal also runs on failure; on success the response and stream were already
				// closed above.
				if (response != null)
					((IDisposable)response).Dispose();

				if (stream != null)
					((IDisposable)stream).Dispose();
			}
		}

		#endregion

		#endregion

		#region Private Methods

		#region Methods

		/// <summary>
		/// Creates a <see cref="AttributeEntry">attribute entry</see> from a key and value.
		/// </summary>
		/// <param name="key">The key associated with the entry.</param>
		/// <param name="val">The entry value.</param>
		/// <returns>A new <see cref="AttributeEntry">attribute entry</see> instance.</returns>
		private AttributeEntry CreateAttributeEntry(string key, string val)
		{
			// The display name is set equal to the key.
			return new AttributeEntry() { ActualName = key, DisplayName = key, Value = val };
		}

		/// <summary>
		/// Retrieves the RMS to DS exception attribute request string for the given attribute name.
		/// </summary>
		/// <param name="attributeName">The RMS exception attribute name.</param>
		/// <returns>The RMS to DS exception attribute request string.</returns>
		private string GetRmsToDSExceptionAttributeRequest(string attributeName)
		{
			string rmsToDSExceptionAttributeName	=	null;

			// Only Locked and LockedBy have a request string. Any other name yields null, and
			// appending a null string to the request body adds nothing.
			switch (attributeName) 
			{
				case "Locked":
				case "LockedBy":			
					rmsToDSExceptionAttributeName	=	RMS_TO_DS_EXCEPTION_ATTRIBUTE_REQUEST;
					break;
			}

			return rmsToDSExceptionAttributeName;
		}

		/// <summary>
		/// When the lockdiscovery node has any child, the object is marked Locked=True and LockedBy
		/// is set from each child's owner/dsref user name. With several owners each one writes the
		/// same key, so the last owner wins. A node with no children leaves the attributes
		/// unchanged.
		/// </summary>
		private void ProcessLockDiscoveryNode(RepositoryObject repObj, XmlNode lockDiscoveryNode)
		{
			XmlNodeList			ownerNodes			=	lockDiscoveryNode.ChildNodes;

			string				entryName;
			DSRefNode			dsref;

			if (!(ownerNodes == null || ownerNodes.Count <= 0))
			{
				if (repObj.Attributes == null)
					repObj.Attributes	=	new AttributeCollection();

				Type	supportedAttributeType	=	typeof(RmsSupportedAttribute);
				

				entryName	=	SupportedAttributeExtractor.ExtractActualNameFrom(DefaultAttribute.Locked, supportedAttributeType);
				repObj.Attributes[entryName]	=	AttributeEntryCreator.CreateEntry(DefaultAttribute.Locked, "True");

				foreach (XmlNode owner in ownerNodes) 
				{
					XmlNode ownerNode		=	owner["owner"];

					if (ownerNode != null) 
					{
						dsref	=	new DSRefNode(ownerNode["dsref"]);
				
						if (repObj.Attributes == null)
							repObj.Attributes	=	new AttributeCollection();

						entryName	=	SupportedAttributeExtractor.ExtractActualNameFrom(DefaultAttribute.LockedBy, supportedAttributeType);
						repObj.Attributes[entryName]	=	AttributeEntryCreator.CreateEntry(DefaultAttribute.LockedBy, dsref.UserName);
					}

				}
			}
		}

		/// <summary>
		/// Sets the Handle attribute from the handle of the node's first dsref child.
		/// </summary>
		private void ProcessHandleNode(RepositoryObject repObj, XmlNode handleNode)
		{
			DSRefNode	dsref			=	new DSRefNode(handleNode["dsref"]);
			
			if (repObj.Attributes == null)
				repObj.Attributes	=	new AttributeCollection();

			Type		attributeType	=	typeof(RmsSupportedAttribute);
			string		entryName		=	SupportedAttributeExtractor.ExtractActualNameFrom(DefaultAttribute.Handle, attributeType);
				
			repObj.Attributes[entryName]	=	AttributeEntryCreator.CreateEntry(DefaultAttribute.Handle, dsref.Attributes.Handle);
		}

		/// <summary>
		/// Sets the Owner attribute to the user name of the node's first dsref child.
		/// </summary>
		private void ProcessEntityOwnerNode(RepositoryObject repObj, XmlNode entityOwnerNode)
		{
			DSRefNode	dsref			=	new DSRefNode(entityOwnerNode["dsref"]);
			
			if (repObj.Attributes == null)
				repObj.Attributes	=	new AttributeCollection();

			Type		attributeType	=	typeof(RmsSupportedAttribute);
			string		entryName		=	SupportedAttributeExtractor.ExtractActualNameFrom(DefaultAttribute.Owner, attributeType);
				
			repObj.Attributes[entryName]	=	AttributeEntryCreator.CreateEntry(DefaultAttribute.Owner, dsref.UserName);
		}

		/// <summary>
		/// Sets Title from the node's first child value; a null node is skipped.
		/// </summary>
		private void ProcessDisplayNameNode(RepositoryObject repObj, XmlNode displayNameNode)
		{
			if (displayNameNode != null) 
			{
				string	val				=	displayNameNode.FirstChild.Value;

				Type		attributeType	=	typeof(RmsSupportedAttribute);
				string		entryName		=	SupportedAttributeExtractor.ExtractActualNameFrom(DefaultAttribute.Title, attributeType);

				repObj.Attributes[entryName] = AttributeEntryCreator.CreateEntry(DefaultAttribute.Title, val);
			}
		}

		/// <summary>
		/// Sets ParentID to the handle of the parents node's first dsref child; without a dsref
		/// child, ParentID is left unchanged.
		/// </summary>
		private void ProcessParentsNode(RepositoryObject repObj, XmlNode propNode)
		{
			if (repObj != null && propNode != null) 
			{
				XmlNode dsRefNode		=	propNode["dsref"];

				if (dsRefNode != null) 
				{
					DSRefNode	dsref	=	new DSRefNode(dsRefNode);
					repObj.ParentID		=	dsref.Attributes.Handle;
				}	
			}
		}

		/// <summary>
		/// Sends a property node that plain mapping cannot handle to its processor by element name;
		/// any other name is ignored.
		/// </summary>
		private void ProcessDSToRmsExceptionNode(RepositoryObject repObj, XmlNode propNode)
		{
			switch (propNode.Name) 
			{
				case "lockdiscovery":
					ProcessLockDiscoveryNode(repObj, propNode);
					break;
				
				case "handle":
					ProcessHandleNode(repObj, propNode);
					break;

				case "entityowner":
					ProcessEntityOwnerNode(repObj, propNode);
					break;

				case "displayname":
					ProcessDisplayNameNode(repObj, propNode);
					break;

				case "parents":
					ProcessParentsNode(repObj, propNode);
					break;
			}
		}

		/// <summary>
		/// Creates a new <see cref="RepositoryObject">repository object</see> from the given <see cref="XmlNode">XML node</see>
		/// instance.
		/// </summary>
		/// <param name="node">An <see cref="XmlNode">XML node</see> instance retrieved from DocuShare representing an
		/// object within a collection.</param>
		/// <returns>An authenticated <see cref="RepositoryObject">repository object</see> instance.</returns>
		/// <exception cref="DSException"/>
		private RepositoryObject CreateRepositoryObject(XmlNode node)
		{
			XmlNodeList			propNodes	=	node.ChildNodes;
			DSRefNode			dsref		=	null;

			RepositoryObject	repObject	=	null;

			if (propNodes != null) 
			{
				// The first pass finds the handle property, whose dsref handle tells the factory
				// which object type to create; the object must exist before any attribute can be
				// stored.
				foreach (XmlNode propNode in propNodes) 
				{
					if (propNode.Name.Equals("handle"))
					{
						dsref	=	new DSRefNode(propNode["dsref"]);
						break;
					}
				}

				repObject				=	DSObjectFactory.Instance.CreateObject(dsref.Attributes.Handle);

				// The new object shares this search's context, schema and cookie, so it can make
				// its own authenticated calls.
				repObject.Context		=	Context;
				((IDSObject)repObject).Schema		=	Schema;
				((IDSObject)repObject).AuthenticationCookie	=	AuthenticationCookie;

				// The second pass maps every property into attributes, including the handle again.
				foreach (XmlNode propNode in propNodes) 
				{
					// Is DS to RMS exception?
					if (AttributeMap.IsDSToRmsException(propNode.Name)) 
					{
						// Handle exceptions that cannot be handled with mapping.
						ProcessDSToRmsExceptionNode(repObject, propNode);
					}
					else if (propNode.Name.Equals("parents")) 
					{
						// parents goes to ProcessParentsNode even when AttributeMap does not list
						// it as an exception, so ParentID is set for TraceLineage.
						ProcessDSToRmsExceptionNode(repObject, propNode);
					}
					// Else process according to mapping.
					else 
					{
						// Empty elements have no first child and are skipped.
						XmlNode		textNode	=	propNode.FirstChild;

						if (textNode != null) 
						{
							// HTML entities in the text are decoded before the value is stored.
							string			val					=	HttpUtility.HtmlDecode(textNode.Value);
							string			mapping	=	AttributeMap.DSToRms(propNode.Name);
							string			mappingName;

							// A name with no RMS mapping keeps its DS name as the attribute key.
							if (mapping == null)
								mappingName	=	propNode.Name;
							else
								mappingName	=	mapping;

							AttributeEntry	entry	=	AttributeEntryCreator.CreateEntry(mappingName, val, ((IDSObject)repObject).ObjectClassDisplayName, Schema);

							// If entry is boolean and value equal to 1 or 0...
							if (entry.Type == AttributeType.BOOLEAN && entry.Value != null && entry.Value.Length > 0) 
							{
								// For example, a boolean value "1" is stored as "True" and "0" as
								// "False"; any other value is kept as it is.
								if (entry.Value == "1")
									entry.Value	=	"True";
								else if (entry.Value == "0")
									entry.Value	=	"False";
							}

							repObject.Attributes[mappingName]	=	entry;
						}
					}
				}
			}

			return repObject;
		}

		/// <summary>
		/// Builds the searchrequest XML: a select of handle, parents and the catalog-ready property
		/// plus either the requested attributes or a default set, then an optional scope, then a
		/// where clause requiring entitytype File and catalog-ready true.
		/// </summary>
		private StringBuilder CreateSearchPostMessageBody(string collectionId, AttributeCollection attributes)
		{
			StringBuilder	searchPostMessageBody	=	new StringBuilder();

			searchPostMessageBody.Append("<?xml version=\"1.0\"?>");
			searchPostMessageBody.Append("<searchrequest>");
			searchPostMessageBody.Append("<simplesearch>");

			//
			// Builds the select clause.
			//

			// the select clause must come FIRST in the search post!
			searchPostMessageBody.Append("<select>");
			searchPostMessageBody.Append("<prop>");
			searchPostMessageBody.Append("<handle />");
			// handle and parents are always selected, because CreateRepositoryObject needs the
			// handle to build each object and TraceLineage needs its parent ID.
			searchPostMessageBody.Append("<parents />");

			// Add "CatalogReady" property to search result.

			string		entryName				=	SupportedAttributeExtractor.ExtractActualNameFrom(DefaultAttribute.CatalogReady, typeof(RmsSupportedAttribute));
			string		catalogReadyAttrName	=	AttributeMap.RmsToDS(entryName);			

			// The catalog-ready property is always selected, as well as being filtered on in the
			// where clause.
			searchPostMessageBody.AppendFormat("<{0} />", catalogReadyAttrName);

			if (attributes != null && attributes.Count > 0) 
			{
				foreach (DictionaryEntry entry in attributes) 
				{
					AttributeEntry	attributeEntry	=	(AttributeEntry)entry.Value;
					string			operation;

					// An attribute flagged as an RMS-to-DS exception uses its special request. Any
					// other attribute becomes an empty element named by its DS mapping, or by its
					// own name when it has no mapping.
					if (AttributeMap.IsRmsToDSException(attributeEntry.ActualName))
						operation	=	GetRmsToDSExceptionAttributeRequest(attributeEntry.ActualName);
					else 
					{
						string	name			=	AttributeMap.RmsToDS(attributeEntry.ActualName);

						if (name != null)
							operation	=	string.Format("<{0} />", name);
						else
							operation	=	string.Format("<{0} />", attributeEntry.ActualName);
					}

					searchPostMessageBody.Append(operation);
				}
			}
			// Default case, all attributes supported should be retrieved.
			else 
			{
				// When no attributes are requested, this fixed set is selected instead.
				searchPostMessageBody.Append("<displayname />");
				searchPostMessageBody.Append("<Price />");
				searchPostMessageBody.Append("<description />");
				searchPostMessageBody.Append("<getlastmodified />");
			}
			
			searchPostMessageBody.Append("</prop>");
			searchPostMessageBody.Append("</select>");

			// If a DID is supplied, attempt to reduce the scope of the search.
			if (collectionId != null && collectionId.Length > 0) 
			{
				// For example, collectionId Collection-5 gives a scope href of the context server
				// followed by /dsweb/Collection-5.
				searchPostMessageBody.Append("<from>");
				searchPostMessageBody.Append(string.Format("<scope><href>{0}</href></scope>", string.Format("{0}/dsweb/{1}", Context.Credentials.Server, collectionId)));
				searchPostMessageBody.Append("</from>");
			}
			
			// Builds the <where> clause of the search post.
			searchPostMessageBody.Append("<where>");
			searchPostMessageBody.Append("<and>");

			searchPostMessageBody.Append("<eq>");
			searchPostMessageBody.Append("<prop>");
			searchPostMessageBody.Append("<entitytype />");
			searchPostMessageBody.Append("</prop>");
			searchPostMessageBody.Append("<literal>" + FILE_OBJECT_TYPE + "</literal>");
			searchPostMessageBody.Append("</eq>");

			searchPostMessageBody.Append("<eq>");
			searchPostMessageBody.Append("<prop>");
			searchPostMessageBody.Append(string.Format("<{0} />", AttributeMap.RmsToDS(CATALOG_READY_RMS_ATTRIBUTE)));
			searchPostMessageBody.Append("</prop>");
			searchPostMessageBody.Append("<literal><![CDATA[true]]></literal>");
			searchPostMessageBody.Append("</eq>");

			searchPostMessageBody.Append("</and>");
			searchPostMessageBody.Append("</where>");

			searchPostMessageBody.Append("</simplesearch>");
			searchPostMessageBody.Append("</searchrequest>");

			return searchPostMessageBody;
		}

		/// <summary>
		/// Fills a document's PathCollection with titles running from the top collection down to
		/// the document. It walks ParentID links upward and checks _objectInfoTable before
		/// refreshing any collection.
		/// </summary>
		private void TraceLineage(DSDocument catalogReadyDocument)
		{
			lock (_traceLineageLock) 
			{
				AttributeCollection	attributes	=	new AttributeCollection();
				// When a collection is refreshed, only parents and displayname are requested.
				attributes.Add(AttributeEntryCreator.CreateEntry("parents", null, AttributeType.STRING, false));
				attributes.Add(AttributeEntryCreator.CreateEntry("displayname", null, AttributeType.STRING, true));

				_pathStack.Clear();

				string	displayNameAttrName	=	SupportedAttributeExtractor.ExtractActualNameFrom(DefaultAttribute.Title, typeof(RmsSupportedAttribute));

				// The document's own title is pushed first so it ends up last in the path; without
				// a title, the path holds only its ancestors.
				if (catalogReadyDocument.Attributes.Contains(displayNameAttrName))
					_pathStack.Push(catalogReadyDocument.Attributes[displayNameAttrName].Value);

				// One DSCollection is reused for every ancestor by changing its ID, and it takes
				// the document's schema, cookie and context.
				DSCollection	repObject	=	new DSCollection();
				repObject.Schema			=	catalogReadyDocument.Schema;
				repObject.AuthenticationCookie	=	catalogReadyDocument.AuthenticationCookie;
				repObject.Context			=	catalogReadyDocument.Context;
				repObject.ParentID			=	catalogReadyDocument.ParentID;

				// The walk stops at the first collection whose ParentID is null or empty.
				while (repObject.ParentID != null && repObject.ParentID.Length > 0) 
				{
					repObject.ID	=	repObject.ParentID;

					if (!_objectInfoTable.ContainsKey(repObject.ID)) 
					{			
						// On a cache miss the collection is refreshed, and its title and its
						// ParentID as read after the refresh are cached. On a hit, the cached
						// ParentID drives the next step without a refresh.
						repObject.RefreshAttributes(attributes);
						_objectInfoTable[repObject.ID]	=	(object)new ObjectInfo(repObject.Attributes[displayNameAttrName].Value, repObject.ParentID);
					}
					else 
					{
						ObjectInfo	info	=	(ObjectInfo)_objectInfoTable[repObject.ID];
						repObject.ParentID	=	info.ParentID;

						repObject.SetAttribute(DefaultAttribute.Title, info.Title);
					}
				
					_pathStack.Push(((ObjectInfo)(_objectInfoTable[repObject.ID])).Title);
					
				}

				catalogReadyDocument.PathCollection	=	new string[_pathStack.Count];

				int	count	=	_pathStack.Count;

				// Popping reverses the push order. For a document Report in collection B inside
				// top-level A, the pushes are Report, B, A, and PathCollection becomes A, B,
				// Report.
				for (int i = 0; i < count; i++)
					catalogReadyDocument.PathCollection[i]	=	(string)_pathStack.Pop();
			}
		}

		#endregion

		#endregion
	}
}
