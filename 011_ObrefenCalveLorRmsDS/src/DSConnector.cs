using System;
using System.Diagnostics;
using System.Net;

using obrefen.dgpcmncs.core.diagnostics;

namespace Obrefen.CalveLor.Rms.DS
{
	/// <summary>
	/// This class provides the management abilities
	/// for using Obrefen DocuShare based repositories.
	/// </summary>
	public sealed class DSConnector : Connector
	{
		#region Private class constants
		private const String DefaultConnectorName = "Obrefen DocuShare Connector";
		private const String ConnectorVersion = "0.2";
		#endregion
		#region Private variables
		private Cookie _authenticationCookie;
		private DSSchema _schema;
		#endregion
		#region Internal instance methods
		/// <summary>
		/// Builds an entry whose actual and display names are both the key, for attributes created
		/// locally and not read from the schema.
		/// </summary>
		private AttributeEntry CreateAttributeEntry(String key, String val)
		{
			CommonLogger.TraceEntry(GetType().FullName, "CreateAttributeEntry");
			// Create the entry
			AttributeEntry retVal = new AttributeEntry();
			retVal.ActualName = key;
			retVal.DisplayName = key;
			retVal.Value = val;

			// Return the results
			CommonLogger.TraceExit(GetType().FullName, "CreateAttributeEntry");
			return retVal;
		}
		#endregion
		#region Internal class properties
		private Cookie AuthenticationCookie
		{
            get { return _authenticationCookie; }
            set { _authenticationCookie = value; }
		}
		#endregion
		#region Public instance constructors
		/// <summary>
		/// Creates a new instance of the DSConnector class.
		/// </summary>
		public DSConnector()
		{
			CommonLogger.TraceEntry(GetType().FullName, "DSConnector");
			// Set the display name
			this.Name = DSConnector.DefaultConnectorName;

			// Create bag, default repository and schema
			Info = new ConnectorInfoCollection();

			Schema = new DSSchema();
			CommonLogger.TraceExit(GetType().FullName, "DSConnector");
		}
		#endregion
		#region Public class properties
		/// <summary>
		/// Gets the schema currently loaded for the connector.
		/// </summary>
		public DSSchema Schema 
		{
			// The schema is created lazily, so Schema is never null even after the setter is given
			// null.
			get 
			{
				if (_schema == null)
				{
					_schema = new DSSchema();
				}
				return _schema;
			}
			set { _schema = value; }
		}

		/// <summary>
		/// Gets indication if the connector is enabled.
		/// </summary>
		public override bool Enabled 
		{
			get 
			{
				CommonLogger.TraceEntry(GetType().FullName, "get_Enabled");
				CommonLogger.TraceExit(GetType().FullName, "get_Enabled");
				// The connector always reports itself as enabled, with no configuration or server
				// check.
				return true; 
			}
		}

		/// <summary>
		/// Gets indication if the DSConnector repository supports locking.
		/// </summary>
		public override bool RepositorySupportsLocking
		{
			get 
			{
				CommonLogger.TraceEntry(GetType().FullName, "get_RepositorySupportsLocking");

				CommonLogger.TraceExit(GetType().FullName, "get_RepositorySupportsLocking");
				return true; 
			}
		}

		/// <summary>
		/// Gets indication if the DSConnector repository supports cabinets.
		/// </summary>
		public override bool RepositorySupportsCabinets
		{
			get 
			{
				CommonLogger.TraceEntry(GetType().FullName, "get_RepositorySupportsCabinets");

				CommonLogger.TraceExit(GetType().FullName, "get_RepositorySupportsCabinets");
				// Cabinets are the only capability reported as unsupported. Callers should not
				// offer cabinet operations for this repository.
				return false; 
			}
		}

		/// <summary>
		/// Gets indication if the DSConnector repository supports check-in/checkout.
		/// </summary>
		public override bool RepositorySupportsCheckin
		{
			get
			{
				CommonLogger.TraceEntry(GetType().FullName, "get_RepositorySupportsCheckin");

				CommonLogger.TraceExit(GetType().FullName, "get_RepositorySupportsCheckin");
				return true;
			}
		}

		/// <summary>
		/// Gets indication if the DSConnector repository supports searching.
		/// </summary>
		public override bool RepositorySupportsSearching
		{
			get
			{
				CommonLogger.TraceEntry(GetType().FullName, "get_RepositorySupportsSearching");

				CommonLogger.TraceExit(GetType().FullName, "get_RepositorySupportsSearching");
				return true;
			}
		}

		/// <summary>
		/// Gets indication if the DSConnector repository supports versioning.
		/// </summary>
		public override bool RepositorySupportsVersioning
		{
			get
			{
				CommonLogger.TraceEntry(GetType().FullName, "get_RepositorySupportsVersioning");

				CommonLogger.TraceExit(GetType().FullName, "get_RepositorySupportsVersioning");
				return true;
			}
		}

		/// <summary>
		/// Gets the DSConnector type.
		/// </summary>
		public override DmsType Type 
		{
			get 
			{
				CommonLogger.TraceEntry(GetType().FullName, "get_Type");
				CommonLogger.TraceExit(GetType().FullName, "get_Type");
				return DmsType.DocuShare; 
			}
		}

		/// <summary>
		/// Gets the DSConnector version.
		/// </summary>
		public override String Version
		{
			get 
			{
				CommonLogger.TraceEntry(GetType().FullName, "get_Version");
				CommonLogger.TraceExit(GetType().FullName, "get_Version");
				return ConnectorVersion; 
			}
		}
		#endregion
		#region Public overridden instance methods
        /// <summary>
        /// This method is used to add print instructions to the
        /// specified document.
        /// </summary>
        /// <param name="objectId">
        /// Identifier of the document.
        /// </param>
        /// <param name="entry">
        /// <see cref="PrintInstructionsEntry"/> containing the print instructions to be added.
        /// </param>
        /// <param name="overwrite">
        /// Indication if any existing print with the same name as
        /// specified within <paramref name="entry"/>.
        /// </param>
        public override void AddPrintInstructionsToDocument(string objectId, PrintInstructionsEntry entry, bool overwrite)
		{
			CommonLogger.TraceEntry(GetType().FullName, "AddPrintInstructionsToDocument");

			// Must be authenticated
			if (!IsAuthenticated)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(ErrorCode.NotAuthenticated);
			}

			// Wrap in try
			try
			{
				// Create a document
				DSDocument dsDoc = new DSDocument();
				dsDoc.Schema = Schema;
				dsDoc.ID = objectId;
				dsDoc.Context = new RepositoryContext(Credentials, NetworkSettings);
                dsDoc.AuthenticationCookie = AuthenticationCookie;

				// Add the instructions
				dsDoc.AddPrintInstructions(entry, overwrite);

				CommonLogger.TraceExit(GetType().FullName, "AddPrintInstructionsToDocument");
			}
			// Handle any DSException
			catch (DSException dsEx)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(dsEx);
			}
			// Handle anything else
			catch(Exception ex)
			{
				throw new ConnectorException(ex);
			}
		}

        /// <summary>
        /// This method is used to retrieve print instructions from the
        /// specified document.
        /// </summary>
        /// <param name="objectId">
        /// Identifier of the document.
        /// </param>
        /// <param name="types">
        /// One or more instances of the <see cref="PrintInstructionTypes"/> enumeration.
        /// </param>
        /// <param name="retrieveContent">
        /// Set to <b>true</b> to indicate that the content available in the
        /// renditions must also be obtained; otherwise <b>false</b>.
        /// </param>
        /// <returns><see cref="PrintInstructionsCollection"/></returns>
        public override PrintInstructionsCollection RetrieveDocumentPrintInstructions(string objectId, PrintInstructionTypes types, bool retrieveContent)
		{
			CommonLogger.TraceEntry(GetType().FullName, "RetrieveDocumentPrintInstructions");

			// Must be authenticated
			if (!IsAuthenticated)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(ErrorCode.NotAuthenticated);
			}

			// Wrap in try
			try
			{
				// Create a document
				DSDocument dsDoc = new DSDocument();
				dsDoc.Schema = Schema;
				dsDoc.ID = objectId;
				dsDoc.Context = new RepositoryContext(Credentials, NetworkSettings);
                dsDoc.AuthenticationCookie = AuthenticationCookie;

				// Refresh print instructions
				dsDoc.RefreshPrintInstructions(types, retrieveContent);

				CommonLogger.TraceExit(GetType().FullName, "RetrieveDocumentPrintInstructions");

				// Return the print instructions from the document as a PrintInstructionsCollection
				return dsDoc.PrintInstructions;
			}
			// Handle any DSException
			catch (DSException dsEx)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(dsEx);
			}
			// Handle anything else
			catch(Exception ex)
			{
				throw new ConnectorException(ex);
			}
		}
		
        /// <summary>
        /// This method is used to delete print instructions from the
        /// specified document.
        /// </summary>
        /// <param name="objectId">
        /// Identifier of the document.
        /// </param>
        /// <param name="types">
        /// One or more instances of the <see cref="PrintInstructionTypes"/> enumeration.
        /// </param>
        /// <param name="name">
        /// Specific print instruction by name to be deleted.
        /// </param>
        public override void DeletePrintInstructionsFromDocument(string objectId, PrintInstructionTypes types, string name)
		{
			CommonLogger.TraceEntry(GetType().FullName, "DeletePrintInstructionsFromDocument");

			// Must be authenticated
			if (!IsAuthenticated)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(ErrorCode.NotAuthenticated);
			}

			// Wrap in try
			try
			{
				// Create a document
				DSDocument dsDoc = new DSDocument();
				dsDoc.Schema = Schema;
				dsDoc.ID = objectId;
				dsDoc.Context = new RepositoryContext(Credentials, NetworkSettings);
                dsDoc.AuthenticationCookie = AuthenticationCookie;

				// Delete if found
				dsDoc.DeletePrintInstructions(types, name);

				CommonLogger.TraceExit(GetType().FullName, "DeletePrintInstructionsFromDocument");
			}
			// Handle any DSException
			catch (DSException dsEx)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(dsEx);
			}
			// Handle anything else
			catch(Exception ex)
			{
				throw new ConnectorException(ex);
			}
		}
		
        /// <summary>
        /// Attempts to authenticate the user.
        /// </summary>
        /// <param name="credentials">
        /// Instance of an object implementing the <see cref="Obrefen.CalveLor.Rms.Security.ICredentials"/>
        /// interface, such as <see cref="DSCredentials"/> in this implementation.
        /// </param>
        /// <param name="netSettings">
        /// Instance of the <see cref="Obrefen.CalveLor.Rms.Net.NetworkSettings"/> class that defines the
        /// encryption protocol for exchanging sensitive information over the network.
        /// </param>
        public override void AuthenticateUser(Obrefen.CalveLor.Rms.Security.ICredentials credentials, Obrefen.CalveLor.Rms.Net.NetworkSettings netSettings)
		{
			CommonLogger.TraceEntry(GetType().FullName, "AuthenticateUser");

			// Wrap in try
			try
			{
				// Change the credentials to the specified instance
				Credentials = credentials;
				NetworkSettings = netSettings;

				// Authenticate and get cookie
				AuthenticationCookie = DSAuthenticator.AuthenticateUser((DSCredentials)credentials, netSettings);

				// If found
				if (AuthenticationCookie != null)
				{
					// Set the flag
					IsAuthenticated = true;

					// Set the URI so connector can always know
					Uri = Credentials.Server;

					// Set the schema
					Schema.Context = new RepositoryContext(Credentials, NetworkSettings);
				}

				CommonLogger.TraceExit(GetType().FullName, "AuthenticateUser");
			}
			// Handle any DSException
			catch (DSException dsEx)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(dsEx);
			}
			// Handle anything else
			catch(Exception ex)
			{
				throw new ConnectorException(ex);
			}
		}
		
        /// <summary>
        /// This method is used to create a new container and bind the
        /// specified attributes to it based on the schema.
        /// </summary>
        /// <param name="destinationId">
        /// Identifier for the parent container the new container 
        /// will be stored in.
        /// </param>
        /// <param name="name">
        /// Name for the container.
        /// </param>
        /// <returns>The identifier for the newly created container.</returns>
        /// <seealso cref="StoreObject">StoreObject</seealso>
        public override string CreateContainer(string destinationId, string name)
		{
			// CreateContainer does not check IsAuthenticated. An unauthenticated call reaches the
			// server with a null cookie.
			CommonLogger.TraceEntry(GetType().FullName, "CreateContainer");

			// Wrap in try
			try
			{
				// Create a container
				DSCollection container = new DSCollection();
				container.Schema = Schema;
				// ID is set to the parent's identifier only until Store runs. The value returned
				// below is container.ID after Store, which is expected to be the new container's
				// identifier.
				container.ID = destinationId;
				container.Context = new RepositoryContext(Credentials, NetworkSettings);
                container.AuthenticationCookie = AuthenticationCookie;

				// Set the parent
				container.ParentID = destinationId;

				// Create an attribute bag if needed
				if (container.Attributes == null)
				{
					container.Attributes = new AttributeCollection();
				}

				// Add the Title attribute
				container.Attributes.Add(CreateAttributeEntry("Title", name));

				// Store it
				container.Store(container.ParentID);

				CommonLogger.TraceExit(GetType().FullName, "CreateContainer");

				return container.ID;
			}
			// Handle any DSException
			catch (DSException dsEx)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(dsEx);
			}
			// Handle anything else
			catch(Exception ex)
			{
				throw new ConnectorException(ex);
			}
		}
		
        /// <summary>
        /// This method is used to delete the object matching identifier
        /// from the repository.
        /// </summary>
        /// <param name="objectId">
        /// Identifier of the object to delete.
        /// </param>
        public override void DeleteObject(string objectId)
		{
			CommonLogger.TraceEntry(GetType().FullName, "DeleteObject");

			// Wrap in try
			try
			{
				// DeleteObject does not check IsAuthenticated, unlike the other operations. No
				// authentication cookie is passed either, so only the context carries identity.
				RepositoryObject repObj = DSObjectFactory.Instance.CreateObject(objectId);
				((IDSObject)repObj).Schema = Schema;
				repObj.Context = new RepositoryContext(Credentials, NetworkSettings);
				repObj.Delete();

				CommonLogger.TraceExit(GetType().FullName, "DeleteObject");
			}
			// Handle any DSException
			catch (DSException dsEx)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(dsEx);
			}
			// Handle anything else
			catch(Exception ex)
			{
				throw new ConnectorException(ex);
			}
		}
		
        /// <summary>
        /// Retrieves the object matching the specified identifier from the 
        /// repository.
        /// </summary>
        /// <param name="objectId">
        /// Identifier of the object to retrieve.
        /// </param>
        /// <returns><see cref="RepositoryObject"/></returns>
        public override RepositoryObject RetrieveObject(string objectId)
		{
			CommonLogger.TraceEntry(GetType().FullName, "RetrieveObject");

			// Must be authenticated
			if (!IsAuthenticated)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(ErrorCode.NotAuthenticated);
			}

			// Wrap in try
			try
			{
				// Get the object
				RepositoryObject repObj = DSObjectFactory.Instance.CreateObject(objectId);
				((IDSObject)repObj).Schema = Schema;
				repObj.Context = new RepositoryContext(Credentials, NetworkSettings);
				repObj.Retrieve();

				CommonLogger.TraceExit(GetType().FullName, "RetrieveObject");

				return repObj;
			}
			// Handle any DSException
			catch (DSException dsEx)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(dsEx);
			}
			// Handle anything else
			catch(Exception ex)
			{
				throw new ConnectorException(ex);
			}
		}
		
        /// <summary>
        /// This method is used to retrieve the contents of an entire catalog
        /// and return the results as an IList structure of ListingObject
        /// instances.
        /// </summary>
        /// <remarks>
        /// If [objectId] does not refer to a container object, an exception
        /// is thrown indicating that the catalog must be retrieved from a
        /// container.
        /// </remarks>
        /// <param name="objectId"></param>
        /// <returns>&gt;An IList of <see cref="ListingObject">ListingObject</see> instances.</returns>
        public override System.Collections.IList GetCatalog(String objectId)
		{
			CommonLogger.TraceEntry(GetType().FullName, "GetCatalog");
			try
			{
				// The inner overload already wraps every failure in a ConnectorException. The
				// handlers here mainly catch anything thrown before that call.
				return GetCatalog(objectId, null);
			}
			// Handle any DSException
			catch (DSException dsEx)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(dsEx);
			}
			// Handle anything else
			catch(Exception ex)
			{
				throw new ConnectorException(ex);
			}
		}
		
        /// <summary>
        /// This method is used to retrieve the contents of an entire catalog and
        /// return the results as an IList structure of ListingObject
        /// instances. All of the attributes within the catalog items are
        /// also loaded automatically without the need to perform another type of
        /// refresh operiation.
        /// </summary>
        /// <remarks>
        /// If [objectId] does not refer to a container object, an exception
        /// is thrown indicating that the catalog must be retrieved from a
        /// container.
        /// </remarks>
        /// <param name="objectId"></param>
        /// <param name="attributes">
        /// <see cref="AttributeCollection"/> instance for any query
        /// attributes.
        /// </param>
        /// <returns>&gt;An IList of <see cref="ListingObject">ListingObject</see> instances.</returns>
        public override System.Collections.IList GetCatalog(String objectId, AttributeCollection attributes)
		{
			CommonLogger.TraceEntry(GetType().FullName, "GetCatalog(string, AttributeCollection)");

			// Wrap in try
			try
			{
				// Must be authenticated
				if (!IsAuthenticated)
				{
					// This check sits inside the try block, unlike in the other methods. A
					// ConnectorException thrown here is therefore caught by the generic handler
					// and wrapped a second time.
					throw ExceptionFactory.Instance.CreateConnectorException(ErrorCode.NotAuthenticated);
				}

				// Verify in sync
				Schema.Synchronize();

				// Create a temporary search object
				DSSearch search = new DSSearch();
				search.Schema = Schema;
				search.Context = new RepositoryContext(Credentials, NetworkSettings);
                search.AuthenticationCookie = AuthenticationCookie;

				// Perform the search
				System.Collections.IList results = search.SearchForCatalogReadyItems(objectId, attributes);

				// Create the list for the results
				System.Collections.ArrayList retVal = new System.Collections.ArrayList();

				// Process all returned repository objects
				foreach(RepositoryObject repObj in results)
				{
					// Copy the information AND attributes from DSObject into a ListingObject
					ListingObject lo = new ListingObject(repObj.IsContainer, repObj.ID, repObj.ActualName, repObj.ParentID);

					// Update with attributes
					lo.SetCatalogAttributes(repObj.PathCollection, repObj.Attributes);

					// Add to the array list
					retVal.Add(lo);
				}

				CommonLogger.TraceExit(GetType().FullName, "GetCatalog(string, AttributeCollection)");
				return retVal;
			}
			// Handle any DSException
			catch (DSException dsEx)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(dsEx);
			}
			// Handle anything else
			catch(Exception ex)
			{
				throw new ConnectorException(ex);
			}
		}
		
        /// <summary>
        /// Stores the specified object in the repository, optionally 
        /// overwriting an existing document.
        /// </summary>
        /// <param name="repObj">
        /// Instance of an object derived from <see cref="RepositoryObject"/>, such
        /// as <see cref="Container"/> or <see cref="Document"/>.
        /// </param>
        /// <param name="destinationId">
        /// Identifier of the parent container to store the document in.
        /// </param>
        /// <param name="overwrite">
        /// Indication if the item should overwrite existing item at the
        /// same level.  This argument is ignored for a Container as it 
        /// does not apply.
        /// </param>
        /// <returns>The identifier for the newly created object.</returns>
        /// <seealso cref="StoreObject">StoreObject</seealso>
        public override string StoreObject(RepositoryObject repObj, string destinationId, bool overwrite)
		{
			CommonLogger.TraceEntry(GetType().FullName, "StoreObject");

			// Must be authenticated
			if (!IsAuthenticated)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(ErrorCode.NotAuthenticated);
			}

			// Wrap in try
			try
			{
				// Save the attributes if the type is a container or a Document
				AttributeCollection tempCollection = null;

				// Make a temporary copy of the attribute collection
				if(repObj.Attributes != null)
				{
					// This copy is taken before Store for the same reason as in UpdateObject. Each
					// entry is re-saved after Store, so the caller's attribute values are what
					// remain on the stored object.
					tempCollection = new AttributeCollection();
					foreach(System.Collections.DictionaryEntry item in repObj.Attributes)
					{
						AttributeEntry entry = (AttributeEntry)item.Value;
						tempCollection.Add(entry);
					}
				}

				// Set the schema
				((IDSObject)repObj).Schema = Schema;
                // This object is given a context but, unlike the DSDocument and DSCollection
                // paths, no authentication cookie. It depends on the Credentials and
                // NetworkSettings set by AuthenticateUser.
                repObj.Context = new RepositoryContext(Credentials, NetworkSettings);

				// Store the object
				repObj.Store(destinationId);

				// Now save the attributes one by one
				if(tempCollection != null)
				{
					foreach(System.Collections.DictionaryEntry item in tempCollection)
					{
						AttributeEntry entry = (AttributeEntry)item.Value;

						// Save it
						repObj.SaveAttribute(entry);
					}
				}

				CommonLogger.TraceExit(GetType().FullName, "StoreObject");

				return repObj.ID;
			}
			// Handle any DSException
			catch (DSException dsEx)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(dsEx);
			}
			// Handle anything else
			catch(Exception ex)
			{
				throw new ConnectorException(ex);
			}
		}
		
        /// <summary>
        /// Lists objects in a container object, returning the results as an
        /// IList structure of ListingObject instances.
        /// </summary>
        /// <param name="rootId">
        /// Root identifier of the collection to search, typically a Collection.
        /// </param>
        /// <param name="types">
        /// One or more instances of the <see cref="ListingTypes"/> enumeration.
        /// </param>
        /// <param name="level">
        /// <see cref="ListingLevel"/> determining if the listing is for all
        /// or first level items.
        /// </param>
        /// <param name="attributes">
        /// <see cref="AttributeCollection"/> instance for any query
        /// attributes.
        /// </param>
        /// <returns>An IList of <see cref="ListingObject" /> instances.</returns>
        /// <seealso cref="ListObjects(string, ListingTypes, ListingLevel)">ListObjects</seealso>
        public override System.Collections.IList ListObjects(String rootId, 
			ListingTypes types, ListingLevel level, AttributeCollection attributes)
		{
			CommonLogger.TraceEntry(GetType().FullName, "ListObjects(string, ListingTypes, ListingLevel)");

			// Must be authenticated
			if (!IsAuthenticated)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(ErrorCode.NotAuthenticated);
			}

			// Without attributes use the plain listing
			if (attributes == null || attributes.Count == 0)
			{
				// An empty attribute collection is treated the same as null and falls back to the
				// plain listing. That listing returns no attributes on the ListingObjects.
				return ListObjects(rootId, types, level);
			}

			// Wrap in try
			try
			{
				// Verify in sync
				Schema.Synchronize();

				// Create a collection
				DSCollection collection = new DSCollection();
				collection.Schema = Schema;
				collection.ID = rootId;
				collection.Context = new RepositoryContext(Credentials, NetworkSettings);
                collection.AuthenticationCookie = AuthenticationCookie;

				// Get the contents
				System.Collections.IList results = collection.GetListing(types, level, attributes);

				// Create the list for the results
				System.Collections.ArrayList retVal = new System.Collections.ArrayList();

				// A null listing from the server gives the caller null, not an empty list. Callers
				// must handle both.
				if (results == null)
				{
					// This early return skips the TraceExit call.
					return null;
				}

				// Process all results
				foreach(RepositoryObject repObj in results)
				{
					// Get the display name
					String name = repObj.ActualName;

					// If there are attributes
					if (repObj.Attributes != null)
					{
						// See if there is a title
						String paramName = SupportedAttributeExtractor.ExtractActualNameFrom(
							Obrefen.CalveLor.Rms.Attributes.DefaultAttribute.Title,
							typeof(Obrefen.CalveLor.Rms.Attributes.RmsSupportedAttribute));
						if (repObj.Attributes.Contains(paramName))
						{
							// Get the entry
							AttributeEntry entry = (AttributeEntry)repObj.Attributes[paramName];
							String val = entry.Value;

							// Use the title if there is one
							if(val != null && val.Length > 0)
							{
								name = val;
							}
						}
					}

					// Create the listing object
					ListingObject lo = new ListingObject(repObj.IsContainer, repObj.ID, name, repObj.ParentID);

					// Add all the attributes found
					lo.Attributes = repObj.Attributes;

					retVal.Add(lo);
				}

				CommonLogger.TraceExit(GetType().FullName, "ListObjects(string, ListingTypes, ListingLevel)");
				return retVal;
			}
			// Handle any DSException
			catch (DSException dsEx)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(dsEx);
			}
			// Handle anything else
			catch(Exception ex)
			{
				throw new ConnectorException(ex);
			}
		}

        /// <summary>
        /// Lists objects in a container object, returning the results as an
        /// IList structure of ListingObject instances.
        /// </summary>
        /// <param name="rootId">
        /// Root identifier of the collection to search, typically a Collection.
        /// </param>
        /// <param name="types">
        /// One or more instances of the <see cref="ListingTypes"/> enumeration.
        /// </param>
        /// <param name="level">
        /// <see cref="ListingLevel"/> to determine if the listing is for all
        /// or first level items.
        /// </param>
        /// <returns>An IList of <see cref="ListingObject">ListingObject</see> instances.</returns>
        /// <seealso cref="ListObjects(string, ListingTypes, ListingLevel, AttributeCollection)">ListObjects</seealso>
        public override System.Collections.IList ListObjects(String rootId, 
			ListingTypes types, ListingLevel level)
		{
			CommonLogger.TraceEntry(GetType().FullName, "ListObjects(string, ListingTypes, ListingLevel)");

			// Must be authenticated
			if (!IsAuthenticated)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(ErrorCode.NotAuthenticated);
			}

			// Wrap in try
			try
			{
				// Verify in sync
				Schema.Synchronize();

				// Create a collection
				DSCollection collection = new DSCollection();
				collection.Schema = Schema;
				collection.ID = rootId;
				collection.Context = new RepositoryContext(Credentials, NetworkSettings);
                collection.AuthenticationCookie = AuthenticationCookie;

				// Get the contents
				System.Collections.IList results = collection.GetListing(types, level, null);

				// Create the list for the results
				System.Collections.ArrayList retVal = new System.Collections.ArrayList();

				if (results == null)
				{
					return null;
				}

				// Process all results
				foreach(RepositoryObject repObj in results)
				{
					// Get the display name
					String name = repObj.ActualName;

					// If there are attributes
					if (repObj.Attributes != null)
					{
						// See if there is a title
						String paramName = SupportedAttributeExtractor.ExtractActualNameFrom(
							Obrefen.CalveLor.Rms.Attributes.DefaultAttribute.Title,
							typeof(Obrefen.CalveLor.Rms.Attributes.RmsSupportedAttribute));
						if (repObj.Attributes.Contains(paramName))
						{
							// Get the entry
							AttributeEntry entry = (AttributeEntry)repObj.Attributes[paramName];
							String val = entry.Value;

							// Use the title if there is one
							if(val != null && val.Length > 0)
							{
								name = val;
							}
						}
					}

					// Create the listing object
					ListingObject lo = new ListingObject(repObj.IsContainer, repObj.ID, name, repObj.ParentID);

					retVal.Add(lo);
				}

				CommonLogger.TraceExit(GetType().FullName, "ListObjects(string, ListingTypes, ListingLevel)");
				return retVal;
			}
			// Handle any DSException
			catch (DSException dsEx)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(dsEx);
			}
			// Handle anything else
			catch(Exception ex)
			{
				throw new ConnectorException(ex);
			}
		}
		
        /// <summary>
        /// Retrieves the attributes specified based on matching object identifier.
        /// </summary>
        /// <param name="objectId">Object identifier to retrieve the object from.</param>
        /// <param name="attributes">
        /// <see cref="AttributeCollection"/> instance for any matching attributes.
        /// </param>
        /// <returns><see cref="AttributeCollection"/></returns>
        /// <seealso cref="SetObjectAttributes">SetObjectAttributes</seealso>
        public override AttributeCollection GetObjectAttributes(string objectId, 
			AttributeCollection attributes)
		{
			CommonLogger.TraceEntry(GetType().FullName, "GetObjectAttributes");

			// Must be authenticated
			if (!IsAuthenticated)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(ErrorCode.NotAuthenticated);
			}

			// Wrap in try
			try
			{
				// Get the object
				RepositoryObject repObj = DSObjectFactory.Instance.CreateObject(objectId);
				((IDSObject)repObj).Schema = Schema;
				repObj.Context = new RepositoryContext(Credentials, NetworkSettings);
				repObj.RefreshAttributes();

				// Create the return collection
				AttributeCollection retVal = null;

				// If no list, return all
				if(attributes == null || attributes.Count == 0)
				{
					// With no filter, the repository object's own collection is returned as is.
					// With a filter, names that are empty or missing on the object are skipped, so
					// the result can be smaller than the request or even empty.
					retVal = repObj.Attributes;
				}
				else
				{
					// Create a new collection
					retVal = new AttributeCollection();

					// Walk list and verify if exists
					foreach(System.Collections.DictionaryEntry item in attributes)
					{
						// Get the attribute to test
						AttributeEntry entry = (AttributeEntry)item.Value;

						// See if name exists
						String key = entry.ActualName;
						if(key != null && key.Length > 0)
						{
							// This assumes RefreshAttributes has filled repObj.Attributes. If it
							// were null, this line would throw, and the error would surface as a
							// ConnectorException.
							if(repObj.Attributes.Contains(key))
							{
								retVal.Add(repObj.Attributes[key]);
							}
						}
					}
				}

				CommonLogger.TraceExit(GetType().FullName, "GetObjectAttributes");

				return retVal;
			}
			// Handle any DSException
			catch (DSException dsEx)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(dsEx);
			}
			// Handle anything else
			catch(Exception ex)
			{
				throw new ConnectorException(ex);
			}
		}
		
        /// <summary>
        /// Stores the specified attributes for the specified identifier.
        /// </summary>
        /// <param name="objectId">Object identifier to store the specified
        /// attributes into.</param>
        /// <param name="attributes">
        /// AttributeCollection instance for any matching attributes.
        /// </param>
        /// <seealso cref="GetObjectAttributes">GetObjectAttributes</seealso>
        public override void SetObjectAttributes(string objectId, 
			AttributeCollection attributes)
		{
			CommonLogger.TraceEntry(GetType().FullName, "SetObjectAttributes");

			// Must be authenticated
			if (!IsAuthenticated)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(ErrorCode.NotAuthenticated);
			}

			// Wrap in try
			try
			{
				// Get the object
				RepositoryObject repObj = DSObjectFactory.Instance.CreateObject(objectId);
				((IDSObject)repObj).Schema = Schema;
				repObj.Context = new RepositoryContext(Credentials, NetworkSettings);

				// Save each in the collection
				foreach(System.Collections.DictionaryEntry item in attributes)
				{
					// Get the attribute to test
					AttributeEntry entry = (AttributeEntry)item.Value;

					// Make sure editable
					entry.Editable = true;

					// Save
					repObj.SaveAttribute(entry);
				}

				CommonLogger.TraceExit(GetType().FullName, "SetObjectAttributes");
			}
			// Handle any DSException
			catch (DSException dsEx)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(dsEx);
			}
			// Handle anything else
			catch(Exception ex)
			{
				throw new ConnectorException(ex);
			}
		}
		
        /// <summary>
        /// Renames the object matching the specified identifier optionally
        /// moving it to the destination container.
        /// </summary>
        /// <param name="objectId">
        /// Identifier pointing to the object to rename.
        /// </param>
        /// <param name="name">New name for the object.</param>
        /// <returns>The objectId for the object, but may be different.</returns>
        public override string RenameObject(String objectId, String name)
		{
			CommonLogger.TraceEntry(GetType().FullName, "RenameObject");

			// Must be authenticated
			if (!IsAuthenticated)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(ErrorCode.NotAuthenticated);
			}

			// Wrap in try
			try
			{
				// Get the object
				RepositoryObject repObj = DSObjectFactory.Instance.CreateObject(objectId);
				((IDSObject)repObj).Schema = Schema;
				repObj.Context = new RepositoryContext(Credentials, NetworkSettings);

				// Perform the rename
				repObj.Rename(name);
                CommonLogger.TraceExit(GetType().FullName, "RenameObject");
				// The identifier is read after Rename because the object may receive a new
				// identifier.
				return repObj.ID;
			}
			// Handle any DSException
			catch (DSException dsEx)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(dsEx);
			}
			// Handle any NotSupportedException and pass it through
			catch (System.NotSupportedException)
			{
				throw;
			}
			// Handle anything else
			catch(Exception ex)
			{
				throw new ConnectorException(ex);
			}
		}
		
        /// <summary>
        /// This method is used to update the specified object based on it's
        /// loaded properties. All object properties and loaded attributes
        /// are used in the update operation.
        /// </summary>
        /// <param name="repObj">
        /// Instance of an object derived from <see cref="RepositoryObject" />, such
        /// as <see cref="Container"/> or <see cref="Document"/>.
        /// </param>
        public override void UpdateObject(RepositoryObject repObj)
		{
			CommonLogger.TraceEntry(GetType().FullName, "UpdateObject");

			// Must be authenticated
			if (!IsAuthenticated)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(ErrorCode.NotAuthenticated);
			}

			// Wrap in try
			try
			{
				// Create a temporary cloned set based on the current attribute collection
				AttributeCollection cloned = null;
				// The copy is taken before Context, Schema or Store touch the object. It holds the
				// same entry instances as the caller's bag, but it survives any change to the
				// bag's contents that Store makes.
				if(repObj.Attributes != null)
				{
					cloned = new AttributeCollection();

					// Walk all items and push into the new attribute collection
					foreach(System.Collections.DictionaryEntry item in repObj.Attributes)
					{
						AttributeEntry entry = (AttributeEntry)item.Value;
						cloned.Add(entry);
					}
				}

				// Build the repository context
				repObj.Context = new RepositoryContext(Credentials, NetworkSettings);

				// Do the basic store, bypassing some attributes which will be set later
				((IDSObject)repObj).Schema = Schema;
				// Store runs before the attributes are written back, so a store that replaces or
				// clears the object's attribute bag cannot lose the caller's values. They are then
				// saved one at a time from the copy taken above.
				repObj.Store(repObj.ID);

				// Set the attributes if any were found
				if(cloned != null)
				{
					foreach(System.Collections.DictionaryEntry item in cloned)
					{
						AttributeEntry entry = (AttributeEntry)item.Value;
						repObj.SaveAttribute(entry);
					}
				}

			}
			// Handle any DSException
			catch (DSException dsEx)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(dsEx);
			}
			// Handle anything else
			catch(Exception ex)
			{
				throw new ConnectorException(ex);
			}
			// TraceExit runs only when no exception is thrown, because every catch above rethrows.
			CommonLogger.TraceExit(GetType().FullName, "UpdateObject");
		}

        /// <summary>
        /// This method is used to add a rendition to an existing document.
        /// </summary>
        /// <param name="objectId">
        /// Identifier of the document to add the rendition to.
        /// </param>
        /// <param name="entry">
        /// <see cref="RenditionEntry"/> containing the rendition to be added.
        /// </param>
        /// <param name="overwrite">
        /// Indication if any existing rendition with the same name as
        /// specified within <paramref name="entry"/>.
        /// </param>
        public override void AddDocumentRendition(string objectId, RenditionEntry entry, bool overwrite)
		{
			CommonLogger.TraceEntry(GetType().FullName, "AddDocumentRendition");

			// Must be authenticated
			if (!IsAuthenticated)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(ErrorCode.NotAuthenticated);
			}

			// Wrap in try
			try
			{
				// Create a document
				DSDocument dsDoc = new DSDocument();
				dsDoc.Schema = Schema;
				dsDoc.ID = objectId;
				dsDoc.Context = new RepositoryContext(Credentials, NetworkSettings);
                dsDoc.AuthenticationCookie = AuthenticationCookie;

				// Add the rendition
				dsDoc.AddRendition(entry, overwrite);

				CommonLogger.TraceExit(GetType().FullName, "AddDocumentRendition");
			}
			// Handle any DSException
			catch (DSException dsEx)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(dsEx);
			}
			// Handle anything else
			catch(Exception ex)
			{
				throw new ConnectorException(ex);
			}
		}

        /// <summary>
        /// This method is used to delete a rendition from a document.
        /// </summary>
        /// <param name="objectId">
        /// Identifier of the document to delete the rendition from.
        /// </param>
        /// <param name="types">
        /// One or more instances of the <see cref="RenditionTypes"/> enumeration.
        /// </param>
        /// <param name="name">
        /// Specific rendition by name to be deleted.
        /// </param>
        public override void DeleteDocumentRendition(string objectId, RenditionTypes types, string name)
		{
			CommonLogger.TraceEntry(GetType().FullName, "DeleteDocumentRendition");

			// Must be authenticated
			if (!IsAuthenticated)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(ErrorCode.NotAuthenticated);
			}

			// Wrap in try
			try
			{
				// Create a document
				DSDocument dsDoc = new DSDocument();
				dsDoc.Schema = Schema;
				dsDoc.ID = objectId;
				dsDoc.Context = new RepositoryContext(Credentials, NetworkSettings);
                dsDoc.AuthenticationCookie = AuthenticationCookie;

				// Delete if found
				dsDoc.DeleteRenditions(types, name);

				CommonLogger.TraceExit(GetType().FullName, "DeleteDocumentRendition");
			}
			// Handle any DSException
			catch (DSException dsEx)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(dsEx);
			}
			// Handle anything else
			catch(Exception ex)
			{
				throw new ConnectorException(ex);
			}
		}

        /// <summary>
        /// This method is used to retrieve renditions from an existing document.
        /// </summary>
        /// <param name="objectId">
        /// Identifier of the document to get the rendition from.
        /// </param>
        /// <param name="types">
        /// One or more instances of the <see cref="RenditionTypes"/> enumeration.
        /// </param>
        /// <param name="retrieveContent">
        /// Set to <b>true</b> to indicate that the content available in the
        /// renditions must also be obtained; otherwise <b>false</b>.
        /// </param>
        /// <returns>RenditionCollection</returns>
        public override RenditionCollection RetrieveDocumentRenditions(string objectId, RenditionTypes types, bool retrieveContent)
		{
			CommonLogger.TraceEntry(GetType().FullName, "RetrieveDocumentRendition");

			// Must be authenticated
			if (!IsAuthenticated)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(ErrorCode.NotAuthenticated);
			}

			// Wrap in try
			try
			{
				// Create a document
				DSDocument dsDoc = new DSDocument();
				dsDoc.Schema = Schema;
				dsDoc.ID = objectId;
				dsDoc.Context = new RepositoryContext(Credentials, NetworkSettings);
                dsDoc.AuthenticationCookie = AuthenticationCookie;

				// Refresh renditions
				dsDoc.RefreshRenditions(types, retrieveContent);

				CommonLogger.TraceExit(GetType().FullName, "RetrieveDocumentRendition");
				// Return the renditions from the document as a RenditionCollection
				return dsDoc.Renditions;
			}
			// Handle any DSException
			catch (DSException dsEx)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(dsEx);
			}
			// Handle anything else
			catch(Exception ex)
			{
				throw new ConnectorException(ex);
			}
		}

        /// <summary>
        /// This method is used to determine if an object exists based
        /// on a given identifier.
        /// </summary>
        /// <param name="objectId">
        /// Identifier of the object to verify.
        /// </param>
        /// <returns><b>true</b> if object exists, otherwise <b>false</b>.</returns>
        public override bool ObjectExists(string objectId)
		{
			CommonLogger.TraceEntry(GetType().FullName, "ObjectExists");

			// Must be authenticated
			if (!IsAuthenticated)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(ErrorCode.NotAuthenticated);
			}

			// Wrap in try
			try
			{
				// Get the object
				RepositoryObject repObj = DSObjectFactory.Instance.CreateObject(objectId);
				((IDSObject)repObj).Schema = Schema;
				repObj.Context = new RepositoryContext(Credentials, NetworkSettings);

				// TraceExit is logged before Exists is called, so the trace does not cover the
				// server round trip.
				CommonLogger.TraceExit(GetType().FullName, "ObjectExists");

				// An exception from Exists is wrapped like the other failures and does not read as
				// false.
				return repObj.Exists();
			}
			// Handle any DSException
			catch (DSException dsEx)
			{
				throw ExceptionFactory.Instance.CreateConnectorException(dsEx);
			}
			// Handle anything else
			catch(Exception ex)
			{
				throw new ConnectorException(ex);
			}
		}

        /// <summary>
        /// Creates a credentials instance based on the connector.
        /// </summary>
        /// <returns><see cref="Obrefen.CalveLor.Rms.Security.ICredentials"/></returns>
        public override Obrefen.CalveLor.Rms.Security.ICredentials CreateCredentialsInstance()
		{
			CommonLogger.TraceEntry(GetType().FullName, "CreateCredentialsInstance");

			CommonLogger.TraceExit(GetType().FullName, "CreateCredentialsInstance");

			// Make a new instance
			return new DSCredentials();
		}

        /// <summary>
        /// Creates a <see cref="Document"/> instance based on the factory.
        /// </summary>
        /// <returns><see cref="Document"/></returns>
        public override Document CreateDocument()
		{
			CommonLogger.TraceEntry(GetType().FullName, "CreateDocument");

			CommonLogger.TraceExit(GetType().FullName, "CreateDocument");
			// The cast expects the factory to return a Document for typeof(Document). Any other
			// type throws InvalidCastException.
			return (Document)this.CreateObjectFactory().CreateObject(typeof(Document));
		}

        /// <summary>
        /// Creates a <see cref="Container"/> instance based on the factory.
        /// </summary>
        /// <returns><see cref="Container"/></returns>
        public override Container CreateContainer()
		{
			CommonLogger.TraceEntry(GetType().FullName, "CreateContainer");

			CommonLogger.TraceExit(GetType().FullName, "CreateContainer");
			return (Container)this.CreateObjectFactory().CreateObject(typeof(Container));
		}

        /// <summary>
        /// Creates an instance of the <see cref="RepositoryObjectFactory"/>
        /// for the connector type.
        /// </summary>
        /// <returns><see cref="RepositoryObjectFactory"/></returns>
        public override RepositoryObjectFactory CreateObjectFactory()
		{
			CommonLogger.TraceEntry(GetType().FullName, "CreateObjectFactory");

			CommonLogger.TraceExit(GetType().FullName, "CreateObjectFactory");
			// All factory calls share the single DSObjectFactory instance.
			return DSObjectFactory.Instance;
		}
		#endregion
	}
}
