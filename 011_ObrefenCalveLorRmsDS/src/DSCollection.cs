/*
 * Represents a folder on a remote repository server and keeps it in step with the server through
 * HTTP POST requests. The URL of each request names the operation (PROPFIND, PROPPATCH, MKCOL,
 * Expunge) followed by the object's handle. Every network method first obtains a session cookie if
 * none is cached, then sets up the request with that cookie, the context's proxy and timeout, and
 * an XML body, and treats any non-success status as a DSException. GetListing walks child
 * collections recursively for the deeper listing levels. It turns each "response" element of the
 * reply into a RepositoryObject through CreateRepositoryObject and the Process* helpers that take
 * a target object. RefreshAttributes uses the single-argument Process* overloads to fill this
 * object's own Attributes instead. The save methods convert attribute names and boolean values to
 * the server's form, and the read paths convert them back.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Security.Authentication;
using System.Text;
using System.Web;
using System.Xml;
using Obrefen.CalveLor.Rms;
using Obrefen.CalveLor.Rms.Attributes;
using Obrefen.CalveLor.Rms.DS.Xml;
using Obrefen.CalveLor.Rms.Net;
using obrefen.dgpcmncs.core.diagnostics;

namespace Obrefen.CalveLor.Rms.DS
{
	/// <summary>
	/// A folder whose ID is its server handle; a null or empty ID stands for the repository root in
	/// GetListing. Context.Credentials must be a DSCredentials, because every network method reads
	/// the server address from it, and Context.NetworkSettings supplies the timeout and proxy.
	/// </summary>
	public class DSCollection : Container, IDSObject
	{
		#region Properties
		/// <summary>
		/// Size of each Read from the listing response: 65,536 bytes per call, appended to a
		/// growing buffer.
		/// </summary>
		private static readonly int BufferSize = 65536;

		/// <summary>
		/// Session cookie shared by every request this instance makes. It is filled by
		/// DSAuthenticator on the first network call that finds it null and reused afterwards, so
		/// one login serves all later calls. The helper collections in GetListing are handed the
		/// same value.
		/// </summary>
		private Cookie _authCookie;

		public Cookie AuthenticationCookie
		{
			get
			{
                CommonLogger.TraceEntry(GetType().FullName, "get_AuthenticationCookie");
                CommonLogger.TraceExit(GetType().FullName, "get_AuthenicationCookie");
				return _authCookie;
			}
			set
			{
                CommonLogger.TraceEntry(GetType().FullName, "set_AuthenticationCookie");
				_authCookie = value;
                CommonLogger.TraceExit(GetType().FullName, "set_AuthenticationCookie");
			}
		}


		private DSSchema _schema;
		/// <summary>
		/// Created empty on first read so callers never see null; GetListing and
		/// CreateRepositoryObject hand this same instance to the objects they create.
		/// </summary>
		public DSSchema Schema
		{
			get
			{
				if (_schema == null)
				{
					_schema = new DSSchema();
				}
				return _schema;
			}
			set
			{
				_schema = value;
			}
		}

		/// <summary>
		/// Class name used to find this object's entry in Schema.ObjectClasses and to check
		/// attribute values against the schema; it defaults to "Collection", the same value
		/// GetListing sends as the class scope for folders.
		/// </summary>
		private string _objectClassDisplayName = "Collection";
		public string ObjectClassDisplayName
		{
			get
			{
				return _objectClassDisplayName;
			}
			set
			{
				_objectClassDisplayName = value;
			}
		}
		#endregion

		#region Ctor
		public DSCollection()
		{
			CommonLogger.TraceEntry(GetType().FullName, "DSCollection");
			CommonLogger.TraceExit(GetType().FullName, "DSCollection");
		}
		#endregion

		#region Methods
		/// <summary>
		/// Removes this folder on the server by requesting the Expunge URL for its ID. No method is
		/// set, so HttpWebRequest's default GET is used. ParentID and ID are cleared only after a
		/// successful status, so a failed call leaves the instance pointing at the server object.
		/// </summary>
		public override void Delete()
		{
			CommonLogger.TraceEntry(GetType().FullName, "Delete");
			string url = null;
			HttpWebRequest request = null;
			HttpWebResponse res = null;
			DSCredentials cred = null;

			try
			{
				// Logs in only when no cookie is cached yet; later calls reuse the cookie.
				if (this._authCookie == null)
				{
					_authCookie = DSAuthenticator.AuthenticateUser((DSCredentials)this.Context.Credentials, this.Context.NetworkSettings);
				}

				cred = (Context.Credentials as DSCredentials);

				cred.Server.StartsWith("https://");

				url = string.Format("{0}/dsweb/Expunge/{1}", cred.Server, ID);
				request = (HttpWebRequest)WebRequest.Create(url);
				// A freshly created HttpWebRequest has no CookieContainer, so one is made before
				// the session cookie is added.
				if (request.CookieContainer == null)
					request.CookieContainer = new CookieContainer();
				request.CookieContainer.Add(_authCookie);

				request.UserAgent = "dsaxess/special";
				request.Timeout = (int)this.Context.NetworkSettings.IOTimeout;

				// A configured proxy is used as "address:port" and bypassed for local addresses;
				// otherwise Proxy is set to null so no proxy at all, including the system default,
				// is used.
				if (this.Context.NetworkSettings.ProxyAddress != null && this.Context.NetworkSettings.ProxyAddress.Length > 0)
				{
					request.Proxy = new WebProxy(string.Format("{0}:{1}", this.Context.NetworkSettings.ProxyAddress, this.Context.NetworkSettings.ProxyPort), true);
				}
				else
				{
					request.Proxy = null;
				}

				// GetResponse itself throws WebException for error statuses, and the general catch
				// below wraps that in a DSException; the IsSuccessful check covers codes that do
				// not throw.
				res = (HttpWebResponse)request.GetResponse();

				if (!HttpStatus.IsSuccessful(res.StatusCode))
				{
					throw ExceptionFactory.Instance.CreateDSException(ErrorCode.ObjectDeletionFailed, res.StatusCode, System.Enum.GetName(typeof(HttpStatusCode), res.StatusCode));
				}

				ParentID = null;
				ID = null;
				CommonLogger.TraceExit(GetType().FullName, "Delete");
			}
			catch (DSException ex)
			{
				CommonLogger.TraceExit(ex.Message);
				throw;
			}
			catch (Exception ex)
			{
				throw new DSException(ex);
			}
			finally
			{
				// The response is closed on every path so the connection is released even after a
				// failure.
				if (res != null)
				{
					res.Close();
				}
			}
		}

        /// <summary>
        /// Passes null attributes to the full overload, so only the fixed base properties from
        /// CreateListingPostMessageBody are requested.
        /// </summary>
        public override IList GetListing(ListingTypes types, ListingLevel level)
		{
			CommonLogger.TraceEntry(GetType().FullName, "GetListing(ListingTypes, ListingLevel)");
            try
            {
                CommonLogger.TraceExit(GetType().FullName, "GetListing(ListingTypes, ListingLevel)");
                return GetListing(types, level, null);
            }
            catch (DSException ex)
            {
                CommonLogger.TraceExit(ex.Message);
                throw;
            }
            catch (Exception ex)
            {
                throw new DSException(ex);
            }
		}

		/// <summary>
		/// Lists objects below this collection. With an ID, Object level is one request with Depth
		/// 1 (direct children), AllDescendents is one request with Depth infinity, and ChildrenOnly
		/// is two levels built from Object-level calls. Without an ID, Object level queries the
		/// root URL, and the other levels list the root first and then descend into each child
		/// collection. Each result gets this Schema, and the collection named by this ID is removed
		/// from the result.
		/// </summary>
		public override IList GetListing(ListingTypes types, ListingLevel level, AttributeCollection attributes)
		{
			CommonLogger.TraceEntry(GetType().FullName, "GetListing(ListingTypes, ListingLevel, bool)");
			string url = null;
			HttpWebRequest request = null;
			HttpWebResponse res = null;
			Stream reqStream = null;
			Stream respStream = null;
			DSCredentials cred = null;

			try
			{
				if (ID == null || ID.Length == 0)
				{
					ArrayList list = null;
					switch (level)
					{
						// At the root, a Document-only Object listing returns null, which callers
						// read as "no documents"; other scopes leave the switch and fall through
						// to the root PROPFIND below.
						case ListingLevel.Object:
							{
								switch (types)
								{
									case ListingTypes.Document:
										return null;
								}
								break;
							}
						case ListingLevel.ChildrenOnly:
						case ListingLevel.AllDescendents:
							{
								// A separate root instance runs the Object-level query with this
								// instance's schema, context and cookie, so an existing login is
								// reused instead of repeated.
								DSCollection root = new DSCollection();
								root.Schema = Schema;
								root.ID = null;
								root.Context = Context;
								root.AuthenticationCookie = AuthenticationCookie;
								
								list = new ArrayList();
								IList rootChildren = root.GetListing(types, ListingLevel.Object, attributes);
								// Documents at the root's own level come back as null: there are none.
								if (rootChildren == null)
								{
									// With a Document scope the root query returns null, so a
									// Document-only ChildrenOnly or AllDescendents listing from
									// the root ends here with an empty list and does not descend
									// into folders.
									return list;
								}
								// Each child is added, and child collections are expanded.
								// Example: the root holds folder A, and A holds document d and
								// folder B. ChildrenOnly yields A, d, B without fetching B's
								// contents, while AllDescendents asks A for its whole subtree with
								// one Depth-infinity request.
								foreach (RepositoryObject child in rootChildren)
								{
									list.Add(child);
									DSCollection childCollection = child as DSCollection;
									if (childCollection != null)
									{
										childCollection.Schema = Schema;
										IList results = null;
										switch (level)
										{
											case ListingLevel.ChildrenOnly:
												results = childCollection.GetListing(types, ListingLevel.Object, attributes);
												break;
											case ListingLevel.AllDescendents:
												results = childCollection.GetListing(types, ListingLevel.AllDescendents, attributes);
												break;
										}

										if (results != null)
										{
											list.AddRange(results);
										}
									}
								}
								return list;
							}
					}
				}

          // ChildrenOnly for a named collection uses the same two-level expansion as the root
          // case. Here the Object-level call goes through the network path below, so it returns a
          // list rather than null.
          if (ID != null && ID.Length != 0 && level == ListingLevel.ChildrenOnly)
          {
             DSCollection thisCollection = new DSCollection();
             thisCollection.Schema = Schema;
             thisCollection.ID = ID;
             thisCollection.Context = Context;
             thisCollection.AuthenticationCookie = AuthenticationCookie;
             ArrayList childrenList = new ArrayList();
             IList thisCollectionChildren = thisCollection.GetListing(types, ListingLevel.Object, attributes);
             foreach (RepositoryObject child in thisCollectionChildren)
             {
                childrenList.Add(child);
                DSCollection childCollection = child as DSCollection;
                if (childCollection != null)
                {
                   childCollection.Schema = Schema;
                   IList results = childCollection.GetListing(types, ListingLevel.Object, attributes);
                   if (results != null)
                   {
                      childrenList.AddRange(results);
                   }
                }
             }

             return childrenList;
          }

				if (_authCookie == null)
				{
					_authCookie = DSAuthenticator.AuthenticateUser((DSCredentials)this.Context.Credentials, this.Context.NetworkSettings);
				}

				cred = (Context.Credentials as DSCredentials);

				cred.Server.StartsWith("https://");

				// The root query has no handle segment in its URL; a named collection appends its
				// ID.
				if (ID == null || ID.Length == 0)
				{
					url = string.Format("{0}/dsweb/PROPFIND", cred.Server);
				}
				else
				{
					url = string.Format("{0}/dsweb/PROPFIND/{1}", cred.Server, ID);
				}

				request = (HttpWebRequest)WebRequest.Create(url);
				if (request.CookieContainer == null)
					request.CookieContainer = new CookieContainer();
				request.CookieContainer.Add(_authCookie);
				if (this.Context.NetworkSettings.ProxyAddress != null && this.Context.NetworkSettings.ProxyAddress.Length > 0)
				{
					request.Proxy = new WebProxy(string.Format("{0}:{1}", this.Context.NetworkSettings.ProxyAddress, this.Context.NetworkSettings.ProxyPort), true);
				}
				else
				{
					request.Proxy = null;
				}

				// The body names the properties the server should return for each listed object.
				StringBuilder req_content = CreateListingPostMessageBody(attributes);

				// ContentLength is set from the encoded byte count rather than the string length,
				// because the two differ once any character needs more than one UTF-8 byte.
				byte[] req_content_bytes = Encoding.UTF8.GetBytes(req_content.ToString());

				request.Method = "POST";
				request.Timeout = (int)this.Context.NetworkSettings.IOTimeout;
				request.ContentType = "text/xml";
				request.Accept = "*/*, text/xml";
				request.ContentLength = req_content_bytes.Length;
				request.UserAgent = "dsaxess/special";

				// Only Object and AllDescendents reach this point, since ChildrenOnly is answered
				// above; the values follow the WebDAV Depth convention.
				switch (level)
				{
					case ListingLevel.Object:
						request.Headers.Add("Depth", "1");
						break;
					case ListingLevel.AllDescendents:
						request.Headers.Add("Depth", "infinity");
						break;
				}

				// The class-scope header filters what the server returns; Any sends both class
				// names joined by a semicolon.
				switch (types)
				{
					case ListingTypes.Folder:
						request.Headers.Add("DS-Class-Scope", "Collection");
						break;
					case ListingTypes.Document:
						request.Headers.Add("DS-Class-Scope", "File");
						break;
					case ListingTypes.Any:
						request.Headers.Add("DS-Class-Scope", "Collection;File");
						break;
				}

				// The body is written only after every header is set, because HttpWebRequest
				// rejects header changes once the request stream has been obtained.
				reqStream = request.GetRequestStream();

				reqStream.Write(req_content_bytes, 0, req_content_bytes.Length);
				reqStream.Flush();

				res = (HttpWebResponse)request.GetResponse();

				if (!HttpStatus.IsSuccessful(res.StatusCode))
				{
					throw ExceptionFactory.Instance.CreateDSException(ErrorCode.ReadCollectionAttributesFailed, res.StatusCode, System.Enum.GetName(typeof(HttpStatusCode), res.StatusCode));
				}

				respStream = res.GetResponseStream();
				MemoryStream builder = new MemoryStream();
				byte[] data = new byte[BufferSize];
				long count = 0;
				int num_bytes_read = 8;

				// The chunks are collected first and decoded once, so a multi-byte UTF-8 character
				// that straddles a 65,536-byte boundary stays whole.
				while ((num_bytes_read = respStream.Read(data, 0, data.Length)) != 0)
				{
					builder.Write(data, 0, num_bytes_read);
					count += num_bytes_read;
				}

				// The collected bytes are decoded and then encoded back to UTF-8 so XmlDocument
				// can load them from a memory stream.
				string res_content = UTF8Encoding.UTF8.GetString(builder.ToArray());

				byte[] res_content_bytes = UTF8Encoding.UTF8.GetBytes(res_content);

				XmlDocument document = new XmlDocument();
				// With no resolver, XmlDocument fetches no external DTDs or entities while parsing
				// the server's reply.
				document.XmlResolver = null;
				document.Load(new System.IO.MemoryStream(res_content_bytes));
				ArrayList list_result = new ArrayList();

				// GetElementsByTagName matches "response" elements at any depth, and each match
				// becomes one listed object.
				XmlNodeList responseNodeList = document.GetElementsByTagName("response");

				foreach (XmlNode node in responseNodeList)
				{
					// An unsupported object type or an invalid handle is logged and that entry is
					// skipped, so one odd entry does not fail the whole listing. Any other
					// DSException aborts the listing. Non-DSException errors, such as a response
					// with no handle, leave this loop and are wrapped in the outer catch.
					try
					{
						list_result.Add(this.CreateRepositoryObject(node));
					}
					catch (DSException ex)
					{
						if (ex.ErrorCode == ErrorCode.ObjectTypeNotSupported || ex.ErrorCode == ErrorCode.ExceptionDSIDIsInvalid)
						{
							CommonLogger.LogWarn(this.GetType().FullName, 
                               "Non-fatal error: tried to erroneously create an unsupported object; DocuShare shouldn't have done that.  Here is the XML node: {0}", 
                               node);
						}
						else
						{
							throw;
						}
					}
				}

				// Depth 1 and infinity replies include the queried collection itself, so the first
				// entry whose ID equals this ID is dropped. The break is required because removing
				// an item during foreach invalidates the ArrayList enumerator.
				foreach (RepositoryObject i in list_result)
				{
					if (i.ID == this.ID)
					{
						list_result.Remove(i);
						break;
					}
				}

				CommonLogger.TraceExit(GetType().FullName, "GetListing(ListingTypes, ListingLevel, bool)");
				return list_result;
			}
			catch (WebException)
			{
				throw ExceptionFactory.Instance.CreateDSException(ErrorCode.InvalidServerAddress);
			}
			catch (DSException ex)
			{
				CommonLogger.TraceExit(ex.Message);
				throw;
			}
			catch (Exception ex)
			{
				throw new DSException(ex);
			}
			finally
			{
				// The response and both streams are closed on every path, including after
				// exceptions.
				if (res != null)
				{
					res.Close();
				}
				if (reqStream != null)
				{
					reqStream.Close();
				}
				if (respStream != null)
				{
					respStream.Close();
				}
			}
		}

		/// <summary>
		/// Creates this folder on the server with MKCOL under destinationId, using the Title attribute
		/// as its display name. On success, ID is set from the DocuShare-handle response header.
		/// </summary>
		public override void Store(string destinationId)
		{
			CommonLogger.TraceEntry(GetType().FullName, "Store");
			DSObjectFactory factory;
			DSCollection parent;
			try
			{
				// Loading the destination through the factory and casting it to DSCollection means
				// a destination that is not a collection fails with a DSException before any
				// request is sent.
				factory = DSObjectFactory.Instance;
				parent = (DSCollection)factory.CreateObject(destinationId);

				parent.Schema = Schema;
			}
			catch (Exception ex)
			{
				throw new DSException(ex);
			}

			string url = null;
			HttpWebRequest request = null;
			HttpWebResponse res = null;
			Stream reqStream = null;
			DSCredentials cred = null;

			try
			{
				if (_authCookie == null)
				{
					_authCookie = DSAuthenticator.AuthenticateUser((DSCredentials)this.Context.Credentials, this.Context.NetworkSettings);
				}

				cred = (Context.Credentials as DSCredentials);

				cred.Server.StartsWith("https://");

				// The URL names the destination folder, not this object; the new folder's handle
				// comes back in a response header.
				url = string.Format("{0}/dsweb/MKCOL/{1}", cred.Server, destinationId);
				request = (HttpWebRequest)WebRequest.Create(url);
				if (request.CookieContainer == null)
					request.CookieContainer = new CookieContainer();
				request.CookieContainer.Add(_authCookie);
				if (this.Context.NetworkSettings.ProxyAddress != null && this.Context.NetworkSettings.ProxyAddress.Length > 0)
				{
					request.Proxy = new WebProxy(string.Format("{0}:{1}", this.Context.NetworkSettings.ProxyAddress, this.Context.NetworkSettings.ProxyPort), true);
				}
				else
				{
					request.Proxy = null;
				}

				StringBuilder builder = new StringBuilder();
				builder.Append("<?xml version=\"1.0\"?>");
				builder.Append("<propertyupdate>");
				builder.Append("<set>");
				builder.Append("<prop>");
				// The title comes from the Title attribute and is wrapped in CDATA, so characters
				// such as "<" or "&" in the name need no escaping.
				builder.Append(string.Format("<displayname><![CDATA[{0}]]></displayname>", Attributes["Title"].Value.ToString()));
				builder.Append("</prop>");
				builder.Append("</set>");
				builder.Append("</propertyupdate>");

				byte[] data = UTF8Encoding.UTF8.GetBytes(builder.ToString());

				request.UserAgent = "dsaxess/special";
				request.Method = "POST";
				request.Accept = "*/*, text/xml";
				request.Timeout = (int)this.Context.NetworkSettings.IOTimeout;
				// This version header is sent only with the folder-creation request.
				request.Headers.Add("DocuShare-Version", "4.0");
				request.ContentType = "text/xml";
				request.ContentLength = data.Length;
				reqStream = request.GetRequestStream();
				reqStream.Write(data, 0, data.Length);
				reqStream.Flush();

				res = (HttpWebResponse)request.GetResponse();
				
				if (!HttpStatus.IsSuccessful(res.StatusCode))
				{
					throw ExceptionFactory.Instance.CreateDSException(ErrorCode.CollectionCreationFailed, res.StatusCode, System.Enum.GetName(typeof(HttpStatusCode), res.StatusCode));
				}

				// HttpWebResponse returns null for a missing header, so ID becomes null if the
				// server does not send the handle.
				ID = res.Headers["DocuShare-handle"];
				CommonLogger.TraceExit(GetType().FullName, "Store");
			}
			catch (DSException ex)
			{
				CommonLogger.TraceExit(ex.Message);
				throw;
			}
			catch (Exception ex)
			{
				throw new DSException(ex);
			}
			finally
			{
				if (reqStream != null)
				{
					reqStream.Close();
				}

				if (res != null)
				{
					res.Close();
				}
			}
		}

		/// <summary>
		/// Sends a minimal PROPFIND that asks only for displayname. A response without an exception
		/// gives true, and any exception from GetResponse, such as a 404 or a timeout, gives false;
		/// the status code is not otherwise checked. An empty ID throws a DSException, and failures
		/// before the request is sent, such as login failures, are wrapped in a DSException rather
		/// than returning false.
		/// </summary>
		public override bool Exists()
		{
			CommonLogger.TraceEntry(GetType().FullName, "Exists");
			string url = null;
			System.IO.Stream stream = null;
			HttpWebRequest request = null;
			HttpWebResponse response = null;
			DSCredentials cred = null;

			try
			{
				if (ID == null || ID.Length == 0)
				{
					throw new DSException();
				}

				cred = (Context.Credentials as DSCredentials);

				if (AuthenticationCookie == null)
				{
					AuthenticationCookie = DSAuthenticator.AuthenticateUser(cred, this.Context.NetworkSettings);
				}

				url = string.Format("{0}/dsweb/PROPFIND/{1}", cred.Server, ID);

				cred.Server.StartsWith("https://");

				string req_content = "<?xml version=\"1.0\"?><propfind><prop><displayname /></prop></propfind>";
				byte[] req_content_bytes = Encoding.UTF8.GetBytes(req_content);

				request = (HttpWebRequest)HttpWebRequest.Create(url);
				request.ContentType = "text/xml";
				request.Accept = "text/xml";
				request.ContentLength = req_content_bytes.Length;
				request.Method = "POST";
				request.UserAgent = "dsaxess/special";
				request.Timeout = (int)this.Context.NetworkSettings.IOTimeout;
				if (request.CookieContainer == null)
					request.CookieContainer = new CookieContainer();
				request.CookieContainer.Add(AuthenticationCookie);
				if (this.Context.NetworkSettings.ProxyAddress != null && this.Context.NetworkSettings.ProxyAddress.Length > 0)
				{
					request.Proxy = new WebProxy(string.Format("{0}:{1}", this.Context.NetworkSettings.ProxyAddress, this.Context.NetworkSettings.ProxyPort), true);
				}
				else
				{
					request.Proxy = null;
				}

				stream = request.GetRequestStream();
				stream.Write(req_content_bytes, 0, req_content_bytes.Length);
				stream.Flush();

				// Only this inner block turns failures into false; the finally below still closes
				// the request stream and any response.
				try
				{
					response = (HttpWebResponse)request.GetResponse();
					CommonLogger.TraceExit(GetType().FullName, "Exists");
					return true;
				}
				catch (Exception)
				{
					CommonLogger.TraceExit(GetType().FullName, "Exists");
					return false;
				}
			}
			catch (DSException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new DSException(ex);
			}
			finally
			{
				if (stream != null)
				{
					stream.Close();
				}

				if (response != null)
				{
					response.Close();
				}
			}
		}

		/// <summary>
		/// Reads the local value only, with no network call. The enum value is mapped to its stored
		/// field name through RmsSupportedAttribute. It returns null when Attributes is null or
		/// holds no entry under that name.
		/// </summary>
		public string GetAttribute(DefaultAttribute attribute)
		{
			if (Attributes == null)
			{
				return null;
			}

			Type type = typeof(RmsSupportedAttribute);
			String fieldName = SupportedAttributeExtractor.ExtractActualNameFrom(attribute, type);

			String ret_val = null;

			if (Attributes.Contains(fieldName))
			{
				ret_val = Attributes[fieldName].Value;
			}

			return ret_val;
		}

		/// <summary>
		/// With no ID it only makes sure Attributes exists and sends nothing. With an ID it
		/// synchronizes Schema, then sends a Depth 0 PROPFIND that asks for every property of this
		/// object's class when the argument is null or empty, or only the named attributes
		/// otherwise; the handle is requested in both cases. Returned values overwrite or add
		/// entries in Attributes, and entries the server did not return stay as they were.
		/// </summary>
		public override void RefreshAttributes(AttributeCollection attributes)
		{
			CommonLogger.TraceEntry(GetType().FullName, "RefreshAttributes(AttributeCollection)");
			System.IO.Stream reqStream = null;
			System.IO.Stream respStream = null;
			HttpWebRequest request = null;
			HttpWebResponse response = null;
			StringBuilder builder = null;
			XmlDocument document = null;
			DSCredentials cred = null;
			try
			{
				
					if (ID == null || ID.Length == 0)
					{
						if (Attributes == null)
						{
							Attributes = new AttributeCollection();
						}
					}
					else
					{
						cred = (Context.Credentials as DSCredentials);

						if (AuthenticationCookie == null)
						{
							AuthenticationCookie = DSAuthenticator.AuthenticateUser(cred, this.Context.NetworkSettings);
						}

						// Schema needs the context and cookie before Synchronize, and it must be
						// synchronized before the class lookup below reads ObjectClasses.
						Schema.Context = Context;
						Schema.AuthenticationCookie = AuthenticationCookie;
						Schema.Synchronize();

						String url = string.Format("{0}/dsweb/PROPFIND/{1}", cred.Server, ID);

						cred.Server.StartsWith("https://");

						builder = new StringBuilder();
						builder.Append("<?xml version=\"1.0\"?>");
						builder.Append("<propfind>");
						builder.Append("<prop>");
						if ((attributes == null) || (attributes.Count == 0))
						{
							// ObjectClassDisplayName must name a class that is present in the
							// synchronized schema.
							ObjectClass cls = Schema.ObjectClasses[ObjectClassDisplayName];
							foreach (DictionaryEntry classPropKey in cls.Properties)
							{
								ObjectClassProperty prop = (ObjectClassProperty)classPropKey.Value;
								builder.Append(string.Format("<{0} />", prop.InternalName));
							}
						}
						else
						{
							// Each requested attribute's ActualName is used directly as the
							// element name, and entries with an empty name are left out.
							foreach (DictionaryEntry attrEntryKey in attributes)
							{
								AttributeEntry entry = (AttributeEntry)attrEntryKey.Value;
								String attrName = entry.ActualName;
								if (attrName != null && attrName.Length > 0)
								{
									builder.Append(string.Format("<{0} />", attrName));
								}
							}
						}

						builder.Append("<handle />");
						builder.Append("</prop>");
						builder.Append("</propfind>");

						byte[] req_content_bytes = Encoding.UTF8.GetBytes(builder.ToString());

						request = (HttpWebRequest)HttpWebRequest.Create(url);
						request.ContentType = "text/xml";
						request.Accept = "text/xml";
						request.ContentLength = req_content_bytes.Length;
						request.Method = "POST";
						request.UserAgent = "dsaxess/special";
						request.Timeout = (int)this.Context.NetworkSettings.IOTimeout;
						// Depth 0 restricts the reply to this object alone.
						request.Headers.Add("Depth", "0");
						if (request.CookieContainer == null)
							request.CookieContainer = new CookieContainer();
						request.CookieContainer.Add(AuthenticationCookie);
						if (this.Context.NetworkSettings.ProxyAddress != null && this.Context.NetworkSettings.ProxyAddress.Length > 0)
						{
							request.Proxy = new WebProxy(string.Format("{0}:{1}", this.Context.NetworkSettings.ProxyAddress, this.Context.NetworkSettings.ProxyPort), true);
						}
						else
						{
							request.Proxy = null;
						}
						reqStream = request.GetRequestStream();
						reqStream.Write(req_content_bytes, 0, req_content_bytes.Length);
						reqStream.Flush();

						response = (HttpWebResponse)request.GetResponse();

						if (!HttpStatus.IsSuccessful(response.StatusCode))
						{
							throw ExceptionFactory.Instance.CreateDSException(ErrorCode.FailedToRefreshCollectionAttributes, response.StatusCode, System.Enum.GetName(typeof(HttpStatusCode), response.StatusCode));
						}

						respStream = response.GetResponseStream();

						document = new XmlDocument();
						document.XmlResolver = null;

						document.Load(respStream);

						// The streams and response are closed as soon as the XML is loaded, before
						// parsing; the finally block repeats these closes.
						if (reqStream != null)
						{
							reqStream.Close();
						}

						if (respStream != null)
						{
							respStream.Close();
						}
						if (response != null)
						{
							response.Close();
						}

						XmlNodeList multistatusNodeList = document.GetElementsByTagName("response");
						foreach (XmlNode multistatusNode in multistatusNodeList)
						{
							// Only the response whose href ends with "/" plus this ID is applied.
							// Example: ID "42" matches ".../42" but not ".../142", because the
							// character before "42" there is "1", not "/".
							XmlNode hrefNode = multistatusNode["href"];
							if (hrefNode != null)
							{
								String hrefValue = hrefNode.FirstChild.Value;
								if ((hrefValue != null) && (hrefValue.EndsWith("/" + this.ID)))
								{
									XmlNode hrefPropstatNode = multistatusNode["propstat"];
									if (hrefPropstatNode != null)
									{
										foreach (XmlNode childNode in hrefPropstatNode.ChildNodes)
										{
											if (childNode.Name.Equals("prop"))
											{
												foreach (XmlNode propNode in childNode.ChildNodes)
												{
													// Properties that AttributeMap flags, and "parents",
													// go to the node-specific helpers; every other
													// property becomes a plain attribute entry.
													if (AttributeMap.IsDSToRmsException(propNode.Name))
													{
														ProcessDSToRmsExceptionNode(propNode);
													}
													else if (propNode.Name.Equals("parents"))
													{
														ProcessDSToRmsExceptionNode(propNode);
													}
													else
													{
														XmlNode valueNode = propNode.FirstChild;
														if (valueNode != null)
														{
															// The value is HTML-decoded, and the server name is
															// swapped for its mapped name when AttributeMap has
															// one; otherwise the server name is kept as the key.
															String value = HttpUtility.HtmlDecode(valueNode.Value);
															String dsRepName = AttributeMap.DSToRms(propNode.Name);
															String attrCollPropertyName;
															if (dsRepName != null)
															{
																attrCollPropertyName = dsRepName;
															}
															else
															{
																attrCollPropertyName = propNode.Name;
															}

															if (this.Attributes == null)
															{
																this.Attributes = new AttributeCollection();
															}

															AttributeEntry entry = AttributeEntryCreator.CreateEntry(attrCollPropertyName, value, ObjectClassDisplayName, this.Schema);
															// Boolean values arrive as "1" or "0" and are stored
															// as "True" or "False", the reverse of the
															// conversion the save methods apply; any other value
															// is kept as sent.
															if (entry.Type == AttributeType.Boolean)
															{
																if (entry.Value != null && entry.Value.Length > 0)
																{
																	if (entry.Value == "1")
																	{
																		entry.Value = "True";
																	}
																	else if (entry.Value == "0")
																	{
																		entry.Value = "False";
																	}
																}
															}
															this.Attributes[attrCollPropertyName] = entry;
														}
													}
												}
											}
										}
									}
								}
								else if (hrefValue == null)
								{
									CommonLogger.LogWarn(null, "The URI value in the multistatus/response/href is NULL...WTF!");
								}
								else
								{
									// A response for a handle other than this one is logged and
									// otherwise ignored.
									CommonLogger.LogWarn(null, "Black Magic has been detected!  It seems that powers from the supernatural realm are telling DocuShare to return response nodes for stuff that you did not request!  Ooooga Booooga!  LIKE, SCARY!");
								}
							}
						}
					}

				CommonLogger.TraceExit(GetType().FullName, "RefreshAttributes(AttributeCollection)");
			}
			catch (DSException ex)
			{
				CommonLogger.TraceExit(ex.Message);
				throw;
			}
			catch (Exception ex)
			{
				throw new DSException(ex);
			}
			finally
			{
				if (reqStream != null)
				{
					reqStream.Close();
				}

				if (respStream != null)
				{
					respStream.Close();
				}

				if (response != null)
				{
					response.Close();
				}
			}
		}

        /// <summary>
        /// Passing null makes the refresh request every property of this object's class.
        /// </summary>
        public override void RefreshAttributes()
        {
            CommonLogger.TraceEntry(GetType().FullName, "RefreshAttributes()");
            RefreshAttributes(null);
            CommonLogger.TraceExit(GetType().FullName, "RefreshAttributes()");
        }

		/// <summary>
		/// The new title is saved to the server first and set locally only afterwards, so a failed
		/// save throws before SetAttribute and the local title stays unchanged.
		/// </summary>
		public override void Rename(string name)
		{
			CommonLogger.TraceEntry(GetType().FullName, "Rename");
			AttributeEntry entry = AttributeEntryCreator.CreateEntry(DefaultAttribute.Title, name);
			
			SaveAttribute(entry);
			SetAttribute(DefaultAttribute.Title, name);
			CommonLogger.TraceExit(GetType().FullName, "Rename");
		}

		/// <summary>
		/// Sends one attribute to the server through PROPPATCH after checking it against the
		/// schema. Only an editable entry with a non-empty value becomes a property element;
		/// otherwise an empty property set is posted. Local Attributes are not changed.
		/// </summary>
		public override void SaveAttribute(AttributeEntry entry)
		{
			CommonLogger.TraceEntry(GetType().FullName, "SaveAttribute");
			
			HttpWebRequest request = null;
			HttpWebResponse response = null;
			Stream reqStream = null;
			Stream respStream = null;
			StringBuilder builder = null;
			DSCredentials cred = null;
			try
			{
				cred = (Context.Credentials as DSCredentials);

				if (AuthenticationCookie == null)
				{
					AuthenticationCookie = DSAuthenticator.AuthenticateUser(cred, this.Context.NetworkSettings);
				}

				String url = string.Format("{0}/dsweb/PROPPATCH/{1}", cred.Server, ID);
				request = (HttpWebRequest)HttpWebRequest.Create(url);

				cred.Server.StartsWith("https://");

				if (this.Context.NetworkSettings.ProxyAddress != null && this.Context.NetworkSettings.ProxyAddress.Length > 0)
				{
					request.Proxy = new WebProxy(string.Format("{0}:{1}", this.Context.NetworkSettings.ProxyAddress, this.Context.NetworkSettings.ProxyPort), true);
				}
				else
				{
					request.Proxy = null;
				}

				Schema.Context = Context;
				Schema.AuthenticationCookie = AuthenticationCookie;

				// Only this one entry is verified, wrapped in a temporary collection.
				AttributeCollection checkAttributes = new AttributeCollection();
				
				checkAttributes.Add(entry);

				if (!AttributeVerifier.Instance.Verify(checkAttributes, Schema, ObjectClassDisplayName))
				{
					throw ExceptionFactory.Instance.CreateDSException(ErrorCode.InvalidAttributeValue);
				}

				builder = new StringBuilder();
				builder.Append("<?xml version=\"1.0\"?>");
				builder.Append("<propertyupdate>");
				builder.Append("<set>");
				builder.Append("<prop>");
						
				if (entry.Editable)
				{
					// The attribute name is converted to the server's name, falling back to
					// ActualName when no mapping exists.
					String dsPropertyName = AttributeMap.RmsToDS(entry.ActualName);
					if (dsPropertyName == null || dsPropertyName.Length == 0)
					{
						dsPropertyName = entry.ActualName;
					}

					String value = entry.Value;
					// Boolean text is compared case-insensitively: "True" becomes "1" and "FALSE"
					// becomes "0"; any other value is sent unchanged.
					if (entry.Type == AttributeType.Boolean)
					{
						if (value.ToLower() == "true")
						{
							value = "1";
						}
						else if (value.ToLower() == "false")
						{
							value = "0";
						}
					}

					// An empty value is left out entirely here, whereas SaveAttributes writes
					// every editable entry.
					if (value != null && value.Length > 0)
					{
						builder.Append(string.Format("<{0}><![CDATA[{1}]]></{2}>", dsPropertyName, value, dsPropertyName));
					}
				}

				builder.Append("</prop>");
				builder.Append("</set>");
				builder.Append("</propertyupdate>");

				byte[] req_content_bytes = Encoding.UTF8.GetBytes(builder.ToString());

				request.ContentType = "text/xml";
				request.Accept = "text/xml";
				request.ContentLength = req_content_bytes.Length;
				request.Method = "POST";
				request.UserAgent = "dsaxess/special";
				request.Timeout = (int)this.Context.NetworkSettings.IOTimeout;
				if (request.CookieContainer == null)
					request.CookieContainer = new CookieContainer();
				request.CookieContainer.Add(AuthenticationCookie);
				reqStream = request.GetRequestStream();
				reqStream.Write(req_content_bytes, 0, req_content_bytes.Length);
				reqStream.Flush();
				response = (HttpWebResponse)request.GetResponse();

				if (!HttpStatus.IsSuccessful(response.StatusCode))
				{
					throw ExceptionFactory.Instance.CreateDSException(ErrorCode.FailedToUpdateAttribute, response.StatusCode, System.Enum.GetName(typeof(HttpStatusCode), response.StatusCode));
				}

				CommonLogger.TraceExit(GetType().FullName, "SaveAttributes");
			}
			catch (DSException ex)
			{
				CommonLogger.TraceExit(ex.Message);
				throw;
			}
			catch (Exception ex)
			{
				throw new DSException(ex);
			}
			finally
			{
				if (reqStream != null)
				{
					reqStream.Close();
				}

				if (respStream != null)
				{
					respStream.Close();
				}

				if (response != null)
				{
					response.Close();
				}
			}
		}

		/// <summary>
		/// Verifies the whole Attributes collection and sends every editable entry in one
		/// PROPPATCH, converting names and boolean values the same way SaveAttribute does. An empty
		/// value is sent as an empty CDATA section. The trace exit in finally is logged on failure
		/// as well.
		/// </summary>
		public override void SaveAttributes()
		{
			CommonLogger.TraceEntry(GetType().FullName, "SaveAttributes");
			
			HttpWebRequest request = null;
			HttpWebResponse response = null;
			Stream reqStream = null;
			Stream respStream = null;
			StringBuilder builder = null;
			DSCredentials cred = null;
			try
			{
				cred = (Context.Credentials as DSCredentials);

				if (AuthenticationCookie == null)
				{
					AuthenticationCookie = DSAuthenticator.AuthenticateUser(cred, this.Context.NetworkSettings);
				}

				String url = string.Format("{0}/dsweb/PROPPATCH/{1}", cred.Server, ID);
				request = (HttpWebRequest)HttpWebRequest.Create(url);

				cred.Server.StartsWith("https://");

				if (this.Context.NetworkSettings.ProxyAddress != null && this.Context.NetworkSettings.ProxyAddress.Length > 0)
				{
					request.Proxy = new WebProxy(string.Format("{0}:{1}", this.Context.NetworkSettings.ProxyAddress, this.Context.NetworkSettings.ProxyPort), true);
				}
				else
				{
					request.Proxy = null;
				}

				Schema.Context = Context;
				Schema.AuthenticationCookie = AuthenticationCookie;

				if (!AttributeVerifier.Instance.Verify(Attributes, Schema, ObjectClassDisplayName))
				{
					throw ExceptionFactory.Instance.CreateDSException(ErrorCode.InvalidAttributeValue);
				}

				builder = new StringBuilder();
				builder.Append("<?xml version=\"1.0\"?>");
				builder.Append("<propertyupdate>");
				builder.Append("<set>");
				builder.Append("<prop>");
				foreach (DictionaryEntry key in Attributes)
				{
					AttributeEntry entry = (AttributeEntry)key.Value;
					if (entry.Editable)
					{
						String dsPropertyName = AttributeMap.RmsToDS(entry.ActualName);
						if (dsPropertyName == null || dsPropertyName.Length == 0)
						{
							dsPropertyName = entry.ActualName;
						}

						String value = entry.Value;
						if (entry.Type == AttributeType.Boolean)
						{
							if (value.ToLower() == "true")
							{
								value = "1"; 
							}
							else if (value.ToLower() == "false")
							{
								value = "0";
							}
						}

						builder.Append(string.Format("<{0}><![CDATA[{1}]]></{2}>", dsPropertyName, value, dsPropertyName));
					}
				}
				builder.Append("</prop>");
				builder.Append("</set>");
				builder.Append("</propertyupdate>");

				byte[] req_content_bytes = Encoding.UTF8.GetBytes(builder.ToString());

				request.ContentType = "text/xml";
				request.Accept = "text/xml";
				request.ContentLength = req_content_bytes.Length;
				request.Method = "POST";
				request.UserAgent = "dsaxess/special";
				request.Timeout = (int)this.Context.NetworkSettings.IOTimeout;
				if (request.CookieContainer == null)
					request.CookieContainer = new CookieContainer();
				request.CookieContainer.Add(AuthenticationCookie);
				reqStream = request.GetRequestStream();
				reqStream.Write(req_content_bytes, 0, req_content_bytes.Length);
				reqStream.Flush();
				response = (HttpWebResponse)request.GetResponse();

                if (!HttpStatus.IsSuccessful(response.StatusCode))
                {
                    throw ExceptionFactory.Instance.CreateDSException(ErrorCode.FailedToUpdateAttribute, response.StatusCode, System.Enum.GetName(typeof(HttpStatusCode), response.StatusCode));
                }
			}
			catch (DSException ex)
			{
				CommonLogger.TraceExit(ex.Message);
				throw;
			}
			catch (Exception ex)
			{
				throw new DSException(ex);
			}
			finally
			{
				if (reqStream != null)
				{
					reqStream.Close();
				}

				if (respStream != null)
				{
					respStream.Close();
				}

				if (response != null)
				{
					response.Close();
				}

				CommonLogger.TraceExit(GetType().FullName, "SaveAttributes");
			}
		}

		/// <summary>
		/// Changes only the local collection, creating it if needed, and replaces any entry stored
		/// under the field name mapped from the enum value.
		/// </summary>
		public void SetAttribute(DefaultAttribute attribute, String value)
		{
			if (Attributes == null)
			{
				Attributes = new AttributeCollection();
			}

			Type type = typeof(RmsSupportedAttribute);
			String fieldName = SupportedAttributeExtractor.ExtractActualNameFrom(attribute, type);

			Attributes[fieldName] = AttributeEntryCreator.CreateEntry(attribute, value);
		}
		#endregion

		#region Private/Helper Methods and Classes
		/// <summary>
		/// Builds an entry whose ActualName and DisplayName are both the key.
		/// </summary>
		private AttributeEntry CreateAttributeEntry(String key, String val)
		{
			return new AttributeEntry() { ActualName = key, DisplayName = key, Value = val };
		}

		/// <summary>
		/// Turns one "response" element into a repository object. It takes the first propstat whose
		/// prop holds a handle, asks the factory for an object with that handle, and copies each
		/// property into the object's Attributes using the same rules as RefreshAttributes. Date
		/// values are converted to local time. A response with no handle leaves handleNode null,
		/// and the dereference below then throws.
		/// </summary>
		private RepositoryObject CreateRepositoryObject(XmlNode node)
		{
			CommonLogger.TraceEntry(GetType().FullName, "CreateRepositoryObject");
			DSRefNode handleNode = null;
			XmlNode propNode = null;
			ArrayList statusNodes = new ArrayList();
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.Name == "propstat")
				{
					statusNodes.Add(child);
				}
			}

			if (statusNodes != null)
			{
				foreach (XmlNode statusNode in statusNodes)
				{
					// propNode ends up as the prop of the propstat that holds the handle, since
					// the loop stops there; all properties are later read from it.
					propNode = statusNode["prop"];
					XmlNode handleAttr = propNode["handle"];
					if (handleAttr != null)
					{
						handleNode = new DSRefNode(handleAttr["dsref"]);
						break;
					}
				}
			}

			// The factory chooses the concrete object type from the handle.
			RepositoryObject repObj = DSObjectFactory.Instance.CreateObject(handleNode.Attributes.Handle);
			if (repObj != null)
			{
				// Only the context is copied here, not the cookie, so a DSCollection child logs in
				// on its own first request.
				repObj.Context = Context;
				if (repObj.Attributes == null)
				{
					repObj.Attributes = new AttributeCollection();
				}

				foreach (XmlNode entityAttribute in propNode)
				{
					if (AttributeMap.IsDSToRmsException(entityAttribute.Name))
					{
						ProcessDSToRmsExceptionNode(repObj, entityAttribute);
					}
					else if (entityAttribute.Name == "parents")
					{
						ProcessDSToRmsExceptionNode(repObj, entityAttribute);
					}
					else
					{
						XmlNode valueNode = entityAttribute.FirstChild;
						if (valueNode != null)
						{
							String value = HttpUtility.HtmlDecode(valueNode.Value);

							String rmsPropName = AttributeMap.DSToRms(entityAttribute.Name);

							// These four date properties are parsed with Convert.ToDateTime and
							// stored as local-time strings, both using the current culture's
							// format.
							if (rmsPropName == "LastModifiedDate" || rmsPropName == "CreationDate"
											|| rmsPropName == "ExpirationDate" || rmsPropName == "PublishedDate")
							{
								DateTime dt = System.Convert.ToDateTime(value);
								value = dt.ToLocalTime().ToString();
							}

							String attrCollPropertyName;
							if (rmsPropName == null)
							{
								attrCollPropertyName = entityAttribute.Name;
							}
							else
							{
								attrCollPropertyName = rmsPropName;
							}

							// The entry is typed against the child's own class name, not this
							// collection's.
							AttributeEntry entry = AttributeEntryCreator.CreateEntry(attrCollPropertyName, value,
                                                                                 ((IDSObject)repObj).ObjectClassDisplayName,
                                                                                 this.Schema);
	
							if (entry.Type == AttributeType.Boolean)
							{
								if (entry.Value != null && entry.Value.Length > 0)
								{
									if (entry.Value == "1")
									{
										entry.Value = "True";
									}
									else if (entry.Value == "0")
									{
										entry.Value = "False";
									}
								}
							}

							repObj.Attributes[attrCollPropertyName] = entry;
						}
					}
				}
			

				// A container's ActualName is copied from its Title attribute, so a Title must
				// have been filled from the response before this line.
				if (repObj.IsContainer)
				{
					repObj.ActualName = repObj.Attributes["Title"].Value.ToString();
				}
				
				((IDSObject)repObj).Schema = Schema;
			}

			CommonLogger.TraceExit(GetType().FullName, "CreateRepositoryObject");
			return repObj;
		}

		/// <summary>
		/// Any child of lockdiscovery sets Locked to "True". Each lock that has an owner sets
		/// LockedBy to the owner's user name, so with several owners the last one wins. The
		/// overload for this object stores the owner's handle instead.
		/// </summary>
		private void ProcessLockDiscoveryNode(RepositoryObject repObj, XmlNode lockDiscoveryNode)
		{
			XmlNodeList childNodes = lockDiscoveryNode.ChildNodes;
			if (childNodes != null && childNodes.Count > 0)
			{
				if (repObj.Attributes == null)
				{
					repObj.Attributes = new AttributeCollection();
				}

				Type type = typeof(RmsSupportedAttribute);
				String fieldName = SupportedAttributeExtractor.ExtractActualNameFrom(DefaultAttribute.Locked, type);
				repObj.Attributes[fieldName] = AttributeEntryCreator.CreateEntry(DefaultAttribute.Locked, "True");
				foreach (XmlNode child in childNodes)
				{
					XmlNode ownerNode = child["owner"];
					if (ownerNode != null)
					{
						DSRefNode handleNode = new DSRefNode(ownerNode["dsref"]);

						if (repObj.Attributes == null)
						{
							repObj.Attributes = new AttributeCollection();
						}

                        fieldName = SupportedAttributeExtractor.ExtractActualNameFrom(DefaultAttribute.LockedBy, type);
						repObj.Attributes[fieldName] = AttributeEntryCreator.CreateEntry(DefaultAttribute.LockedBy, handleNode.UserName);
					}
				}
			}
		}

		/// <summary>
		/// Stores the handle from the dsref child as the object's ID attribute.
		/// </summary>
		private void ProcessHandleNode(RepositoryObject repObj, XmlNode handleNode)
		{
			DSRefNode refNode = new DSRefNode(handleNode["dsref"]);

			if (repObj.Attributes == null)
			{
				repObj.Attributes = new AttributeCollection();
			}

			Type type = typeof(RmsSupportedAttribute);
			String fieldName = SupportedAttributeExtractor.ExtractActualNameFrom(DefaultAttribute.ID, type);
			repObj.Attributes[fieldName] = AttributeEntryCreator.CreateEntry(DefaultAttribute.ID, refNode.Attributes.Handle);
		}

		/// <summary>
		/// Stores the owner's user name, taken from the dsref child, as the Owner attribute.
		/// </summary>
		private void ProcessEntityOwnerNode(RepositoryObject repObj, XmlNode entityOwnerNode)
		{
			DSRefNode refNode = new DSRefNode(entityOwnerNode["dsref"]);

			if (repObj.Attributes == null)
			{
				repObj.Attributes = new AttributeCollection();
			}

			Type type = typeof(RmsSupportedAttribute);
			String fieldName = SupportedAttributeExtractor.ExtractActualNameFrom(DefaultAttribute.Owner, type);
			repObj.Attributes[fieldName] = AttributeEntryCreator.CreateEntry(DefaultAttribute.Owner, refNode.UserName);
		}

		/// <summary>
		/// The title is the displayname element's first text child.
		/// </summary>
		private void ProcessDisplayNameNode(RepositoryObject repObj, XmlNode displayNameNode)
		{
			if (displayNameNode != null)
			{
				String value = displayNameNode.FirstChild.Value;
				Type type = typeof(RmsSupportedAttribute);
				String fieldName = SupportedAttributeExtractor.ExtractActualNameFrom(DefaultAttribute.Title, type);
				repObj.Attributes[fieldName] = AttributeEntryCreator.CreateEntry(DefaultAttribute.Title, value);
			}
		}

		/// <summary>
		/// Sets ParentID from the first dsref child; without one, ParentID keeps its earlier value.
		/// </summary>
		private void ProcessParentsNode(RepositoryObject repObj, XmlNode propNode)
		{
			if ((repObj != null) && (propNode != null))
			{
				XmlNode dsref = propNode["dsref"];
				if (dsref != null)
				{
					DSRefNode refNode = new DSRefNode(dsref);
					repObj.ParentID = refNode.Attributes.Handle;
				}
			}
		}

		/// <summary>
		/// Dispatches by element name to the helper that fills the given object; any other name is
		/// ignored.
		/// </summary>
		private void ProcessDSToRmsExceptionNode(RepositoryObject repObj, XmlNode propNode)
		{
			switch (propNode.Name)
			{
				case "handle":
					this.ProcessHandleNode(repObj, propNode);
					break;
				case "lockdiscovery":
					this.ProcessLockDiscoveryNode(repObj, propNode);
					break;
				case "entityowner":
					this.ProcessEntityOwnerNode(repObj, propNode);
					break;
				case "displayname":
					this.ProcessDisplayNameNode(repObj, propNode);
					break;
				case "parents":
					this.ProcessParentsNode(repObj, propNode);
					break;
			}
		}

		/// <summary>
		/// Same steps as the overload above but applied to this object through SetAttribute, and
		/// LockedBy receives the owner's handle rather than the user name.
		/// </summary>
		private void ProcessLockDiscoveryNode(XmlNode lockDiscoveryNode)
		{
			XmlNodeList childNodes = lockDiscoveryNode.ChildNodes;
			if (childNodes != null && childNodes.Count > 0)
			{
				SetAttribute(DefaultAttribute.Locked, "True");
				foreach (XmlNode child in childNodes)
				{
					XmlNode ownerNode = child["owner"];
					if (ownerNode != null)
					{
						DSRefNode handleNode = new DSRefNode(ownerNode["dsref"]);
						SetAttribute(DefaultAttribute.LockedBy, handleNode.Attributes.Handle);
					}
				}
			}
		}

		/// <summary>
		/// Writes the handle from the dsref child into this object's ID attribute; the ID property
		/// itself is not changed.
		/// </summary>
		private void ProcessHandleNode(XmlNode handleNode)
		{
			DSRefNode refNode = new DSRefNode(handleNode["dsref"]);
			SetAttribute(DefaultAttribute.ID, refNode.Attributes.Handle);
		}

		private void ProcessEntityOwnerNode(XmlNode entityOwnerNode)
		{
			DSRefNode refNode = new DSRefNode(entityOwnerNode["dsref"]);
			SetAttribute(DefaultAttribute.Owner, refNode.UserName);
		}

		private void ProcessDisplayNameNode(XmlNode displayNameNode)
		{
			if (displayNameNode != null)
			{
				String value = displayNameNode.FirstChild.Value;
				SetAttribute(DefaultAttribute.Title, value);
			}
		}

		/// <summary>
		/// ParentID is cleared first, so a parents element with no dsref leaves this object without
		/// a parent ID.
		/// </summary>
		private void ProcessParentsNode(XmlNode propNode)
		{
			if (propNode != null)
			{
				ParentID = null;
				XmlNode dsref = propNode["dsref"];
				if (dsref != null)
				{
					DSRefNode refNode = new DSRefNode(dsref);
					ParentID = refNode.Attributes.Handle;
				}
			}
		}

		/// <summary>
		/// Dispatches to the helpers that update this object's own attributes; unlisted names are
		/// ignored.
		/// </summary>
		private void ProcessDSToRmsExceptionNode(XmlNode propNode)
		{
			switch (propNode.Name)
			{
				case "handle":
					this.ProcessHandleNode(propNode);
					break;
				case "lockdiscovery":
					this.ProcessLockDiscoveryNode(propNode);
					break;
				case "entityowner":
					this.ProcessEntityOwnerNode(propNode);
					break;
				case "displayname":
					this.ProcessDisplayNameNode(propNode);
					break;
				case "parents":
					this.ProcessParentsNode(propNode);
					break;
			}
		}

		/// <summary>
		/// Locked and LockedBy are both answered by the lockdiscovery property, which
		/// ProcessLockDiscoveryNode expands into both attributes. Other names return null, and
		/// StringBuilder.Append adds nothing for a null string.
		/// </summary>
		private String GetRmsToDSExceptionAttributeRequest(String attributeName)
		{
			String ret_val = null;

			switch (attributeName)
			{
				case "Locked":
				case "LockedBy":
					ret_val = "<lockdiscovery />";
					break;
			}
			return ret_val;
		}

		/// <summary>
		/// Builds the PROPFIND body for listings. It always asks for displayname, the mapped ID and
		/// type properties, and parents, because CreateRepositoryObject needs the handle and
		/// ParentID needs parents. After those come the caller's extra attributes.
		/// </summary>
		private StringBuilder CreateListingPostMessageBody(AttributeCollection attributes)
		{
			StringBuilder builder = new StringBuilder();

			builder.Append("<?xml version=\"1.0\"?>");
			builder.Append("<propfind>");
			builder.Append("<prop>");

			Type type = typeof(RmsSupportedAttribute);
			String title = SupportedAttributeExtractor.ExtractActualNameFrom(DefaultAttribute.Title, type);
			String titleElm = "displayname";
			builder.AppendFormat("<{0} />", titleElm); //"<displayname />"

			String id = SupportedAttributeExtractor.ExtractActualNameFrom(DefaultAttribute.ID, type);
			// The ID and type field names are converted to the server's property names before they
			// are requested.
			builder.AppendFormat("<{0} />", AttributeMap.RmsToDS(id));

			String entityType = SupportedAttributeExtractor.ExtractActualNameFrom(DefaultAttribute.Type, type);
			builder.AppendFormat("<{0} />", AttributeMap.RmsToDS(entityType));

			builder.Append("<parents />");

			if (attributes != null)
			{
				foreach (DictionaryEntry idx in attributes)
				{
					AttributeEntry entry = (AttributeEntry)idx.Value;
					// Entries named "displayname" or sharing the ID or type field name are skipped
					// so those properties are not requested twice.
					if (!entry.ActualName.Equals(titleElm)
						&& !entry.ActualName.Equals(id)
						&& !entry.ActualName.Equals(entityType))
					{
						String attr;
						// Names that AttributeMap marks as exceptions are requested through their
						// substitute element; other names are converted to server names when a
						// mapping exists and used as given otherwise.
						if (AttributeMap.IsRmsToDSException(entry.ActualName))
						{
							attr = GetRmsToDSExceptionAttributeRequest(entry.ActualName);
						}
						else
						{
							String attribName = AttributeMap.RmsToDS(entry.ActualName);
							if (attribName != null)
							{
								attr = string.Format("<{0} />", attribName);
							}
							else
							{
								attr = string.Format("<{0} />", entry.ActualName);
							}
						}
						builder.Append(attr);
					}
				}
			}

			builder.Append("</prop>");
			builder.Append("</propfind>");

			return builder;
		} 
		#endregion
	}
}
