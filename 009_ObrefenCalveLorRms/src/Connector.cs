using System;
using System.Collections;
using Obrefen.CalveLor.Rms.Security;
using Obrefen.CalveLor.Rms.Net;

namespace Obrefen.CalveLor.Rms
{
	/// <summary>
	/// All Connectors that wish to be accessible through RMS must extend this class.
	/// The connectors should override methods to support the connectors ability.
	/// </summary>
	public abstract class Connector
	{
		/// <summary>
		/// Every operation throws NotImplementedException and every capability flag is false until
		/// a subclass overrides it. CreateConnectorClient is the one operation that does nothing
		/// instead of throwing.
		/// </summary>
		private string				_name;
		private string				_uri;
		private	ConnectorInfoCollection _info;
		private	ICredentials		_credentials;
		private	NetworkSettings		_netSettings;
		private bool				_authenticated;

		/// <summary>
		/// The credentials used by the connector.
		/// </summary>
		public virtual ICredentials Credentials
		{
			get
			{
				return _credentials;
			}
			set
			{
				// Stored as given; null is accepted and nothing is validated here.
				_credentials = value;
			}
		}

		/// <summary>
		/// The network settings used by the connector.
		/// </summary>
		public virtual NetworkSettings NetworkSettings
		{
			get
			{
				return _netSettings;
			}
			set
			{
				_netSettings = value;
			}
		}

		/// <summary>
		/// TRUE if the connector has been authenticated.
		/// </summary>
		public virtual bool IsAuthenticated
		{
			get
			{
				return _authenticated;
			}
			set
			{
				// Nothing in this class sets the flag. It changes only through this setter or an
				// override.
				_authenticated = value;
			}
		}

		/// <summary>
		/// Connector 
		/// </summary>
		public virtual DmsType Type
		{
			get
			{
				// ConnectorFactory picks a connector by comparing this value with the requested
				// DmsType, so each subclass must return its own type. A subclass that keeps
				// Unknown is picked only when Unknown is requested.
				return DmsType.Unknown;
			}
		}

		/// <summary>
		/// A managed name of the connector.  This property should be set
		/// to an arbitrary connector name.
		/// </summary>
		public virtual string Name
		{
			get
			{
				return _name;
			}
			set
			{
				// ConnectorFactory sets this to the caller's name on the connector it returns.
				_name = value;
			}
		}

		/// <summary>
		/// Managed location of the connector.  This should be set to a Uri
		/// that suggests the connectors repository with the following format:
		/// protocol://netlocation.
		/// The Json convention is used, so protocol:// must be lowercase. The
		/// Net location must be formated as typically done in your reposiotry.
		/// Examples are:
		///		file://
		/// The Uri may be set to null using Uri = null.  Some connectors do not
		/// have meaningful net locations, this may be the case, typically protocol://
		/// should be used.
		/// </summary>
		public virtual string Uri
		{
			get
			{
				return _uri;
			}
			set
			{
				// The format described above is not checked; any string, or null, is stored.
				_uri = value;
			}
		}

		/// <summary>
		/// A managed version for the Connector.
		/// </summary>
		public virtual string Version
		{
			get
			{
			  // Null unless overridden.
			  return null;
			}
		}


		/// <summary>
		/// A managed enabledstate for the Connector.
		/// </summary>
		public virtual bool Enabled
		{
			get
			{
				// False unless overridden, so a connector reports itself enabled only by
				// overriding this.
				return false;
			}
		}

		/// <summary>
		/// TRUE if the repository supports version control.  Typically this is only
		/// supported by document management systems, and not file systems.
		/// </summary>
		public virtual bool RepositorySupportsVersioning
		{
			get
			{
				// Each capability flag defaults to false, in line with the base operations, which
				// all throw. A connector that implements versioning, locking, checkin, cabinets or
				// searching must override the matching flag for it to report support.
				return false;
			}
		}

		/// <summary>
		/// TRUE if the repository supports locking.
		/// </summary>
		public virtual bool RepositorySupportsLocking
		{
			get
			{
				// LockDocument and UnlockDocument throw in this class.
				return false;
			}
		}

		/// <summary>
		/// TRUE if the repository supports checkin.
		/// </summary>
		public virtual bool RepositorySupportsCheckin
		{
			get
			{
				// CheckoutDocument and CheckinDocument throw in this class.
				return false;
			}
		}

		/// <summary>
		/// TRUE if the repository supports cabinets.
		/// </summary>
		public virtual bool RepositorySupportsCabinets
		{
			get
			{
				// CreateCabinet throws in this class.
				return false;
			}
		}

		/// <summary>
		/// TRUE of the repository supports searching.
		/// </summary>
		public virtual bool RepositorySupportsSearching
		{
			get
			{
				// SearchRepository throws in this class.
				return false;
			}
		}

		public virtual ConnectorInfoCollection Info
		{
			get
			{
				// Null until set; nothing in this class creates the collection.
				return _info;
			}
			set
			{
				_info = value;
			}
		}

		/// <summary>
		/// Throws until overridden. The override defines what the returned string holds.
		/// </summary>
		public virtual string StoreObject(RepositoryObject repObj, string destinationId, bool overwrite)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Abstract method. RetrieveObject performs a file retrieve of the object specified
		/// by the handle objectId.
		/// </summary>
		/// <param name="objectId"></param>
		/// <returns></returns>
		public virtual RepositoryObject RetrieveObject(string objectId)
		{
			throw new NotImplementedException();
		}


		public virtual void UpdateObject(RepositoryObject repObj)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Abstract method.  Returns a Collection of attributes for an object.
		/// </summary>
		/// <param name="objectId"></param>
		/// <param name="attributes"></param>
		/// <returns></returns>
		public virtual AttributeCollection GetObjectAttributes(string objectId, AttributeCollection attributes)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// AbstractMethod.  Sets the attribute collection to the object.
		/// This typically is used to set the users createId and modifyID attributes.
		/// </summary>
		/// <param name="objectId"></param>
		/// <param name="attributes"></param>
		public virtual void SetObjectAttributes(string objectId, AttributeCollection attributes)
		{
			throw new NotImplementedException();
		}


		/// <summary>
		/// AbstractMethod.  Adds a rendition to a document.
		/// </summary>
		/// <param name="objectId"></param>
		/// <param name="entry"></param>
		/// <param name="overwrite"></param>
		public virtual void AddDocumentRendition(string objectId, 
			RenditionEntry entry,
			bool overwrite)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// AbstractMethod . Deletes a Rendition from a document
		/// </summary>
		/// <param name="objectId"></param>
		/// <param name="type">The Rendition Type to delete</param>
		/// <param name="name">The name of the Rendition to delete</param>
		public virtual void DeleteDocumentRendition(string objectId, 
			RenditionTypes type,
			string name)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Abstract Method. Retrieves renditions from a document
		/// </summary>
		/// <param name="objectId"></param>
		/// <param name="types"></param>
		/// <param name="retrieveContent"></param>
		/// <returns></returns>
		public virtual RenditionCollection RetrieveDocumentRenditions(string objectId, 
			RenditionTypes types,
			bool retrieveContent)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// The four ListObjects overloads do not call one another, so each must be overridden
		/// separately. Overriding one leaves the others throwing.
		/// </summary>
		public virtual IList ListObjects(string rootId,
			ListingTypes type,
			ListingLevel level,
			AttributeCollection attributes)
		{
			throw new NotImplementedException();
		}

		public virtual IList ListObjects(string rootId,
			ListingTypes type,
			ListingLevel level)
		{
			throw new NotImplementedException();
		}

		public virtual IList ListObjects(string rootId,
			ListingTypes type,
			ListingLevel level,
			AttributeCollection attributes,
			int position,
			int length)
		{
			throw new NotImplementedException();
		}

		public virtual IList ListObjects(string rootId,
			ListingTypes type,
			ListingLevel level,
			int position,
			int length)
		{
			throw new NotImplementedException();
		}

		public virtual IList SearchRepository()
		{
			throw new NotImplementedException();
		}

		public virtual Document CheckoutDocument(string objectId)
		{
			throw new NotImplementedException();
		}

		public virtual void CheckinDocument(Document document)
		{
			throw new NotImplementedException();
		}

		public virtual string CopyObject(string sourceId, 
			string destinationId, 
			bool overwrite)
		{
			throw new NotImplementedException();
		}

		public virtual string MoveObject(string sourceId, 
			string destinationId, 
			bool overwrite)
		{
			throw new NotImplementedException();
		}

		public virtual void DeleteObject(string objectId)
		{
			throw new NotImplementedException();
		}

		public virtual void LockDocument(string documentId)
		{
			throw new NotImplementedException();
		}

		public virtual void UnlockDocument(string documentId)
		{
			throw new NotImplementedException();
		}

		public virtual string RenameObject(string objectId, string name)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Nothing here stores the passed credentials or settings or sets IsAuthenticated. An
		/// override decides all of that.
		/// </summary>
		public virtual void AuthenticateUser(ICredentials credentials,
			NetworkSettings netSettings)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Returns a string and takes a destination and a name. The parameterless CreateContainer
		/// below is a factory that returns a Container instead.
		/// </summary>
		public virtual string CreateContainer(string destinationId, string name)
		{
			throw new NotImplementedException();
		}

		public virtual string CreateCabinet(string name, string description, string location, bool enableContentIndexing)
		{
			throw new NotImplementedException();
		}

		public virtual bool ObjectExists(string objectId)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// AbstractMethod.  Adds a PrintInstruction to a document.
		/// </summary>
		/// <param name="objectId"></param>
		/// <param name="entry"></param>
		/// <param name="overwrite"></param>
		public virtual void AddPrintInstructionsToDocument(string objectId,
			PrintInstructionsEntry entry,
			bool overwrite)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// AbstractMethod . Deletes a PrintInstruction from a document
		/// </summary>
		/// <param name="objectId"></param>
		/// <param name="type">The PrintInstruction Type to delete</param>
		/// <param name="name">The name of the PrintInstruction to delete</param>
		public virtual void DeletePrintInstructionsFromDocument(string objectId, 
			PrintInstructionTypes type,
			string name)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Abstract Method. Retrieves PrintInstruction from a document
		/// </summary>
		/// <param name="objectId"></param>
		/// <param name="types"></param>
		/// <param name="retrieveContent"></param>
		/// <returns></returns>
		public virtual PrintInstructionsCollection RetrieveDocumentPrintInstructions(string objectId, 
			PrintInstructionTypes types,
			bool retrieveContent)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// AbstractMethod that returns all the versions of an object in a IList.
		/// </summary>
		/// <param name="objectId"></param>
		/// <returns></returns>
		public virtual IList GetObjectVersions(string objectId)
		{
			throw new NotImplementedException();
		}

        /// <summary>
        /// AbstractMethod that returns the current (from the system perspective not aa time stamp event)
        /// version of a document.  If a connecotr doesn't support versioning, (i.e. type is WindowsFileSystem,
        /// the returned value should be 1)
        /// </summary>
        /// <param name="objectId">The object id for the business object.</param>
        /// <returns>A string containing the current version of the business object.</returns>
        public virtual string GetObjectCurrentVersion(string objectId)
        {
            throw new NotImplementedException();
        }

		/// <summary>
		/// Method for creating a Credentials instance for the Connector.  This is a factory
		/// method that should return the correct type of credentials for the Connector.
		/// For example, the FileConnector should return a FileCredentials instance,
		/// while a DocumentumConnector would return a DctmCredentials instance.
		/// </summary>
		/// <returns></returns>
		public virtual ICredentials CreateCredentialsInstance()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Method for creating an Document instance with specific connectors.
		/// For example, the FileConnector should return a FileDocument instance,
		/// while a DocumentumConnector would return a DctmDocument instance.
		/// </summary>
		/// <returns></returns>
		public virtual Document CreateDocument()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Method for creating an Container instance with specific connectors.
		/// For example, the FileConnector should return a FileContainer instance,
		/// while a DocumentumConnector would return a DctmContainer instance.
		/// </summary>
		/// <returns></returns>
		public virtual Container CreateContainer()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Method for creating an factory instance with specific connectors.
		/// For example, the FileConnector should return a FileObjectFactory instance,
		/// while a DocumentumConnector would return a DctmObjectFactory instance.
		/// </summary>
		/// <returns></returns>
		public virtual RepositoryObjectFactory CreateObjectFactory()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Method for returning the contents of a container.
		/// </summary>
		/// <param name="objectId"></param>
		/// <returns></returns>
		public virtual IList GetCatalog(string objectId)
		{
			// As with ListObjects, each GetCatalog overload throws until it is overridden in its
			// own right.
			throw new NotImplementedException();
		}

		/// <summary>
		/// Method for returning a subset of the contents of a container.
		/// </summary>
		/// <param name="objectId"></param>
		/// <param name="position"></param>
		/// <param name="length"></param>
		/// <returns></returns>
		public virtual IList GetCatalog(string objectId, int position, int length)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Method for returning the contents of a container.
		/// </summary>
		/// <param name="objectId"></param>
		/// <param name="attributes"></param>
		/// <returns></returns>
		public virtual IList GetCatalog(string objectId, AttributeCollection attributes)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Method for returning a subset of the contents of a container.
		/// </summary>
		/// <param name="objectId"></param>
		/// <param name="attributes"></param>
		/// <param name="position"></param>
		/// <param name="length"></param>
		/// <returns></returns>
		public virtual IList GetCatalog(string objectId, AttributeCollection attributes, int position, int length)
		{
			throw new NotImplementedException();
		}

		public virtual AttributeCollection GetSupportedDocumentAttributes(string objectId)
		{
			throw new NotImplementedException();
		}

		public virtual AttributeCollection GetSupportedContainerAttributes(string objectId)
		{
			throw new NotImplementedException();
		}

		public virtual AttributeCollection GetUnsupportedStandardAttributes(string objectId)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// AbstractMethod.  Adds a new  Collection of attributes to an Object.
		/// </summary>
		/// <param name="objectId"></param>
		/// <param name="attributes"></param>
		public virtual void AddObjectAttributes(string objectId, AttributeCollection attributes)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Empty by default, unlike every other operation here. Calling it on a connector that does
		/// not override it does nothing and raises no error.
		/// </summary>
		public virtual void CreateConnectorClient(ICredentials credentials, NetworkSettings netSettings)
		{
		}
	};
}
