/*
 * Defines the XML-serializable request and response shapes exchanged with the repository service:
 * credentials, document content, renditions, print instructions, catalog and folder listings, and
 * object operations. Requests carry a TargetDMS string naming which configured repository to act
 * on, plus object, document or folder ids. Every class named as a response pairs its payload with
 * a ReturnStatusType holding error text and a status code. DocumentContent is the shared byte
 * payload nested inside rendition, print instruction, add, update, check-in and get-content
 * messages. Every type is a property bag over private fields with no validation, so defaults such
 * as null arrays, zero numbers and false flags pass through unchanged.
 */
using System;

namespace Obrefen.CalveLor.Rms.RepositoryService
{
	/// <summary>
	/// Credentials for the repository named by TargetDMS, held as strings. The XmlType attribute,
	/// repeated on each class here, places every type's XML in one shared namespace. Each property
	/// is a reference, so a null value is left out of the XML rather than written as an empty
	/// element.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class LoginInfoType 
	{
		
		private string _targetDms;
		private string _username;
		private string _password;
		private string _domainName;

		
		public string TargetDMS
		{
			get { return this._targetDms; }
			set { this._targetDms = value; }
		}
		
		public string  Username
		{
			get { return this._username; }
			set { this._username = value; }
		}
		
		public string Password
		{
			get { return this._password; }
			set { this._password = value; }
		}
		
		public string DomainName
		{
			get { return this._domainName; }
			set { this._domainName = value; }
		}
	}

	/// <summary>
	/// Same shape as LoginInfoType, but Username, Password and DomainName are byte arrays while
	/// TargetDMS stays a string. XmlSerializer writes a byte[] as base64 text, so the bytes come
	/// back unchanged after a round trip through the XML.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class EncryptedLoginInfoType 
	{
		
		private string _targetDms;
		private byte[] _username;
		private byte[] _password;
		private byte[] _domainName;

		
		public string TargetDMS
		{
			get { return this._targetDms; }
			set { this._targetDms = value; }
		}
		
		public byte[] Username
		{
			get { return this._username; }
			set { this._username = value; }
		}
		
		public byte[] Password
		{
			get { return this._password; }
			set { this._password = value; }
		}
		
		public byte[] DomainName
		{
			get { return this._domainName; }
			set { this._domainName = value; }
		}
	}

	/// <summary>
	/// Pairs a connector name with the status of the call. It has the same members as
	/// ConnectDMSResponse but is a separate XML type, so the two cannot be swapped in a contract.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class WebDAVResponse 
	{
		
		private string _connectorName;
		private ReturnStatusType _returnStatus;

		
		public string ConnectorName
		{
			get { return this._connectorName; }
			set { this._connectorName = value; }
		}
		
		public ReturnStatusType ReturnStatus
		{
			get { return this._returnStatus; }
			set { this._returnStatus = value; }
		}
	}

	/// <summary>
	/// Like EncryptedLoginInfoType, but a plain-string Server takes the place of the byte-array
	/// DomainName; Username and Password still serialize as base64.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class EncryptedWebDAVLoginInfoType 
	{
		
		private string _targetDms;
		private byte[] _username;
		private byte[] _password;
		private string _server;

		
		public string TargetDMS
		{
			get { return this._targetDms; }
			set { this._targetDms = value; }
		}
		
		public byte[] Username
		{
			get { return this._username; }
			set { this._username = value; }
		}
		
		public byte[] Password
		{
			get { return this._password; }
			set { this._password = value; }
		}
		
		public string Server
		{
			get { return this._server; }
			set { this._server = value; }
		}
	}

	/// <summary>
	/// Wraps a single DMSConfigurationType with a status. Both members are references, so either
	/// may be null and is then omitted from the XML.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class DefaultConnectorResponse 
	{
		
		private DMSConfigurationType _defaultConnector;
		private ReturnStatusType _returnStatus;

		
		public DMSConfigurationType DefaultConnector
		{
			get { return this._defaultConnector; }
			set { this._defaultConnector = value; }
		}
		
		public ReturnStatusType ReturnStatus
		{
			get { return this._returnStatus; }
			set { this._returnStatus = value; }
		}
	}

	/// <summary>
	/// Describes one configured repository. Enabled is a bool, so a value never set reads false and
	/// is always written as false rather than omitted.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class DMSConfigurationType 
	{
		
		private string _name;
		private string _URL;
		private DmsType _type;
		private string _version;
		private bool _enabled;

		
		public string Name
		{
			get { return this._name; }
			set { this._name = value; }
		}
		
		public string URL
		{
			get { return this._URL; }
			set { this._URL = value; }
		}
		
		public DmsType Type
		{
			get { return this._type; }
			set { this._type = value; }
		}
		
		public string Version
		{
			get { return this._version; }
			set { this._version = value; }
		}
		
		public bool Enabled
		{
			get { return this._enabled; }
			set { this._enabled = value; }
		}
	}

	/// <summary>
	/// Status block carried by every class named as a response here and by ObjectAttributes.
	/// ErrorMessage and DetailedMessage are child elements, while the code is an attribute on the
	/// status element.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class ReturnStatusType 
	{
		
		private string _errorMessage;
		private string _detailedMessage;
		private string _statusCode;

		
		public string ErrorMessage
		{
			get { return this._errorMessage; }
			set { this._errorMessage = value; }
		}
		
		public string DetailedMessage
		{
			get { return this._detailedMessage; }
			set { this._detailedMessage = value; }
		}
		
		/// <summary>
		/// STATUS_CODE is a string, not a number, and is written as an XML attribute; when it is
		/// null the attribute is left off entirely.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute()]
		public string STATUS_CODE
		{
			get { return this._statusCode; }
			set { this._statusCode = value; }
		}
	}

	/// <summary>
	/// Named byte payload reused by several requests and responses. Size is stored separately
	/// rather than computed from Content.Length, so whoever fills the object must set both.
	/// IsChunked and Instance are just carried along; nothing here interprets them.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class DocumentContent 
	{
		
		private string _name;
		/// <summary>
		/// Serialized as base64 text; a null array is omitted from the XML.
		/// </summary>
		private byte[] _content;
		/// <summary>
		/// Being a uint, the recorded size cannot go above 4,294,967,295 or below zero.
		/// </summary>
		private uint _size;
		private bool _isChunked;
		private string _instance;

		
		public string Name
		{
			get { return this._name; }
			set { this._name = value; }
		}
		
		public byte[] Content
		{
			get { return this._content; }
			set { this._content = value; }
		}
		
		public uint Size
		{
			get { return this._size; }
			set { this._size = value; }
		}
		
		public bool IsChunked
		{
			get { return this._isChunked; }
			set { this._isChunked = value; }
		}
		
		public string Instance
		{
			get { return this._instance; }
			set { this._instance = value; }
		}
	}

	/// <summary>
	/// Asks for attributes of the object with ObjectID in TargetDMS.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class AttributesRequest 
	{
		
		private string _targetDms;
		private string _objectId;
		private AttributeEntry[] _attributesToReturn;

		
		public string TargetDMS
		{
			get { return this._targetDms; }
			set { this._targetDms = value; }
		}
		
		public string  ObjectID
		{
			get { return this._objectId; }
			set { this._objectId = value; }
		}
		
		/// <summary>
		/// XmlElement flattens the array: each entry becomes its own AttributesToReturn element
		/// directly under the request, with no wrapping list element. For example, three entries
		/// give three sibling AttributesToReturn elements; a null array gives none.
		/// </summary>
		[System.Xml.Serialization.XmlElement("AttributesToReturn")]
		public AttributeEntry[] AttributesToReturn
		{
			get { return this._attributesToReturn; }
			set { this._attributesToReturn = value; }
		}
	}

	/// <summary>
	/// Carries one rendition plus any number of print instruction entries and a status.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class RenditionInfoResponse 
	{
		
		private RenditionInfo _rendition;
		
		
		private PrintInstructionInfo[] _printInstructionInfos;
		
		private ReturnStatusType _returnStatus;

		
		public RenditionInfo Rendition
		{
			get { return this._rendition; }
			set { this._rendition = value; }
		}
		
		/// <summary>
		/// Flattened into repeated PrintInstructionInfos elements, one for each entry.
		/// </summary>
		[System.Xml.Serialization.XmlElement("PrintInstructionInfos")]
		public PrintInstructionInfo[] PrintInstructionInfos
		{
			get { return this._printInstructionInfos; }
			set { this._printInstructionInfos = value; }
		}

		public ReturnStatusType ReturnStatus
		{
			get { return this._returnStatus; }
			set { this._returnStatus = value; }
		}
	}
    
	/// <summary>
	/// Pairs a DocumentContent with the RenditionTypes value it is tagged with. Used by
	/// RenditionInfoResponse, RenditionListResponse and CatalogResponse.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class RenditionInfo 
	{
		
		private DocumentContent _document;
		
		
		private RenditionTypes _renditionType;

		public DocumentContent Document
		{
			get { return this._document; }
			set { this._document = value; }
		}

		public RenditionTypes RenditionType
		{
			get { return this._renditionType; }
			set { this._renditionType = value; }
		}
	}

	/// <summary>
	/// Lists RenditionInfo entries under a single DocumentID, with a status.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class RenditionListResponse 
	{
		
		private string _documentId;
		
		private RenditionInfo[] _renditionInfos;
		
		private ReturnStatusType _returnStatus;

		
		public string DocumentID
		{
			get { return this._documentId; }
			set { this._documentId = value; }
		}
		
		/// <summary>
		/// Each entry becomes its own RenditionInfos element beside DocumentID.
		/// </summary>
		[System.Xml.Serialization.XmlElement("RenditionInfos")]
		public RenditionInfo[] RenditionInfos
		{
			get { return this._renditionInfos; }
			set { this._renditionInfos = value; }
		}
		
		public ReturnStatusType ReturnStatus
		{
			get { return this._returnStatus; }
			set { this._returnStatus = value; }
		}
	}

	/// <summary>
	/// Carries a DocumentContent, the RenditionType it is tagged with and the DocumentID it relates
	/// to. Overwrite is a plain bool, so an unset value serializes as false.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class RenditionRequest 
	{
		
		private string _targetDms;
		
		private DocumentContent _document;
		
		private bool _overwrite;
		
		private RenditionTypes _renditionType;
		
		private string _documentId;

		
		public string TargetDMS
		{
			get { return this._targetDms; }
			set { this._targetDms = value; }
		}
		
		public DocumentContent Document
		{
			get { return this._document; }
			set { this._document = value; }
		}
		
		public bool Overwrite
		{
			get { return this._overwrite; }
			set { this._overwrite = value; }
		}
		
		public RenditionTypes RenditionType
		{
			get { return this._renditionType; }
			set { this._renditionType = value; }
		}
		
		public string  DocumentID
		{
			get { return this._documentId; }
			set { this._documentId = value; }
		}

	}
    
	/// <summary>
	/// Same members as WebDAVResponse: a connector name plus a status.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class ConnectDMSResponse 
	{
		
		private string _connectorName;
		
		private ReturnStatusType _returnStatus;

		
		public string ConnectorName
		{
			get { return this._connectorName; }
			set { this._connectorName = value; }
		}
		
		public ReturnStatusType ReturnStatus
		{
			get { return this._returnStatus; }
			set { this._returnStatus = value; }
		}
	}

	/// <summary>
	/// Paged catalog query for ObjectID. Offset and PageSize are signed ints with no range checks
	/// here, so zero or negative values reach the receiver exactly as set. The property for
	/// AttributesToReturn is declared last, after PageSize, even though its field comes first.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class CatalogRequest 
	{
		
		private AttributeEntry[] _attributesToReturn;
		
		private string _targetDms;
		
		private string _objectId;
		
		/// <summary>
		/// These three flags default to false and, being value types, are always written to the
		/// XML.
		/// </summary>
		private bool _compressed;
		
		private bool _getThumbnails;
		
		private bool _getViewableRendition;
		
		private int _offset;
		
		private int _pageSize;

		
		public string TargetDMS
		{
			get { return this._targetDms; }
			set { this._targetDms = value; }
		}
		
		public string  ObjectID
		{
			get { return this._objectId; }
			set { this._objectId = value; }
		}
		
		public bool Compressed
		{
			get { return this._compressed; }
			set { this._compressed = value; }
		}
		
		public bool GetThumbnails
		{
			get { return this._getThumbnails; }
			set { this._getThumbnails = value; }
		}
		
		public bool GetViewableRendition
		{
			get { return this._getViewableRendition; }
			set { this._getViewableRendition = value; }
		}
		
		public int Offset
		{
			get { return this._offset; }
			set { this._offset = value; }
		}
		
		public int PageSize
		{
			get { return this._pageSize; }
			set { this._pageSize = value; }
		}
	
		[System.Xml.Serialization.XmlElement("AttributesToReturn")]
		public AttributeEntry[] AttributesToReturn
		{
			get { return this._attributesToReturn; }
			set { this._attributesToReturn = value; }
		}
	}

	/// <summary>
	/// Both members serialize as attributes, so a thumbnail element has no child elements.
	/// PageNumber is a uint and always appears, reading 0 when never set.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class ThumbnailItem 
	{
		
		private uint _pageNumber;
		
		private string _name;

		
		[System.Xml.Serialization.XmlAttribute()]
		public uint PageNumber
		{
			get { return this._pageNumber; }
			set { this._pageNumber = value; }
		}

		/// <summary>
		/// The explicit attribute name matches the property name, so the output is the same as the
		/// default.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute("Name")]
		public string Name
		{
			get { return this._name; }
			set { this._name = value; }
		}
	}

	/// <summary>
	/// One catalog entry. ID is an XML attribute; Attributes, PathCollection and Thumbnails are
	/// flattened into repeated sibling elements; InternalCatalogId and ViewableRendition are
	/// ordinary child elements.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class CatalogItem 
	{
		
		private AttributeEntry[] _attributes;
		
		private string _internalCatalogId;
		
		private string[] _pathCollection;
		
		private ThumbnailItem[] _thumbnails;
		
		private string _viewableRendition;
		
		private string _id;

		
		[System.Xml.Serialization.XmlElement("Attributes")]
		public AttributeEntry[] Attributes
		{
			get { return this._attributes; }
			set { this._attributes = value; }
		}
		
		public string InternalCatalogId
		{
			get { return this._internalCatalogId; }
			set { this._internalCatalogId = value; }
		}
		
		/// <summary>
		/// Each string becomes its own PathCollection element, so two paths give two PathCollection
		/// elements with text content and no wrapper.
		/// </summary>
		[System.Xml.Serialization.XmlElement("PathCollection")]
		public string[] PathCollection
		{
			get { return this._pathCollection; }
			set { this._pathCollection = value; }
		}
		
		[System.Xml.Serialization.XmlElement("Thumbnails")]
		public ThumbnailItem[] Thumbnails
		{
			get { return this._thumbnails; }
			set { this._thumbnails = value; }
		}
		
		public string ViewableRendition
		{
			get { return this._viewableRendition; }
			set { this._viewableRendition = value; }
		}
		
		[System.Xml.Serialization.XmlAttribute()]
		public string ID
		{
			get { return this._id; }
			set { this._id = value; }
		}
	}

	/// <summary>
	/// Returns catalog items next to a separate flat list of RenditionInfo entries. No member here
	/// links a rendition to an item, so any pairing is left to the code that fills and reads this
	/// object.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class CatalogResponse 
	{
		
		private DmsType _connectorType;
		
		private CatalogItem[] _items;
		
		private RenditionInfo[] _renditionInfos;
		
		private ReturnStatusType _returnStatus;

		
		public DmsType ConnectorType
		{
			get { return this._connectorType; }
			set { this._connectorType = value; }
		}
		
		[System.Xml.Serialization.XmlElement("Items")]
		public CatalogItem[] Items
		{
			get { return this._items; }
			set { this._items = value; }
		}
		
		[System.Xml.Serialization.XmlElement("RenditionInfos")]
		public RenditionInfo[] RenditionInfos
		{
			get { return this._renditionInfos; }
			set { this._renditionInfos = value; }
		}
		
		public ReturnStatusType ReturnStatus
		{
			get { return this._returnStatus; }
			set { this._returnStatus = value; }
		}
	}

	/// <summary>
	/// Attributes of one object with a status, even though the class name does not end in Response.
	/// OBJECT_ID is an XML attribute, while each attribute entry is a flattened Attributes element.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class ObjectAttributes 
	{
		
		private AttributeEntry[] _attributes;
		private ReturnStatusType _returnStatus;
		
		private string _objectId;

		
		[System.Xml.Serialization.XmlElement("Attributes")]
		public AttributeEntry[] Attributes 
		{
			get { return this._attributes; }
			set { this._attributes = value; }
		}
		public ReturnStatusType ReturnStatus
		{
			get { return this._returnStatus; }
			set { this._returnStatus = value; }
		}
		[System.Xml.Serialization.XmlAttribute()]
		public string OBJECT_ID
		{
			get { return this._objectId; }
			set { this._objectId = value; }
		}
	}

	/// <summary>
	/// Print-instruction version of RenditionInfo: a DocumentContent tagged with a
	/// PrintInstructionTypes value.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class PrintInstructionInfo 
	{
		
		private DocumentContent _document;
		
		
		private PrintInstructionTypes _printInstructionType;

		
		public DocumentContent Document
		{
			get { return this._document; }
			set { this._document = value; }
		}

		public PrintInstructionTypes PrintInstructionType
		{
			get { return this._printInstructionType; }
			set { this._printInstructionType = value; }
		}
	}

	/// <summary>
	/// Print-instruction version of RenditionListResponse: entries listed under a single
	/// DocumentID, with a status.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class PrintInstructionListResponse 
	{
		
		private string _documentId;
		
		private PrintInstructionInfo[] _printInstructionInfos;
		
		private ReturnStatusType _returnStatus;

		
		public string DocumentID
		{
			get { return this._documentId; }
			set { this._documentId = value; }
		}
		
		[System.Xml.Serialization.XmlElement("PrintInstructionInfos")]
		public PrintInstructionInfo[] PrintInstructionInfos
		{
			get { return this._printInstructionInfos; }
			set { this._printInstructionInfos = value; }
		}
		
		public ReturnStatusType ReturnStatus
		{
			get { return this._returnStatus; }
			set { this._returnStatus = value; }
		}
	}

	/// <summary>
	/// Print-instruction version of RenditionRequest. Its PrintInstructionTypes member is exposed
	/// as JobTicketType, and the XML element takes the property's name, so it is JobTicketType
	/// rather than PrintInstructionType.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class PrintInstructionRequest 
	{
		
		private string _targetDms;
		
		private DocumentContent _document;
		
		private bool _overwrite;
		private PrintInstructionTypes _jobTicketType;
		
		private string _documentId;

		
		public string TargetDMS
		{
			get { return this._targetDms; }
			set { this._targetDms = value; }
		}
		
		public DocumentContent Document
		{
			get { return this._document; }
			set { this._document = value; }
		}
		
		public bool Overwrite
		{
			get { return this._overwrite; }
			set { this._overwrite = value; }
		}
		
		public PrintInstructionTypes JobTicketType
		{
			get { return this._jobTicketType; }
			set { this._jobTicketType = value; }
		}
		
		public string  DocumentID
		{
			get { return this._documentId; }
			set { this._documentId = value; }
		}
	}

	/// <summary>
	/// Names a repository, an object and the new name for it; any of the three may be null and is
	/// then omitted.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class RenameObjectRequest 
	{
		
		private string _targetDms;
		
		private string _objectId;
		
		private string _objectName;

		
		public string TargetDMS
		{
			get { return this._targetDms; }
			set { this._targetDms = value; }
		}
		
		public string  ObjectID
		{
			get { return this._objectId; }
			set { this._objectId = value; }
		}
		
		public string  ObjectName
		{
			get { return this._objectName; }
			set { this._objectName = value; }
		}
	}

	/// <summary>
	/// Identifies an object, a target container and an Overwrite flag. There is one TargetDMS
	/// field, so a single request names only one repository for both the object and the container.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class CopyMoveObjectRequest 
	{
		
		private string _targetDms;
		
		private string _targetContainerId;
		
		private bool _overwrite;
		
		private string _objectId;

		
		public string TargetDMS
		{
			get { return this._targetDms; }
			set { this._targetDms = value; }
		}
		
		public string  TargetContainerID
		{
			get { return this._targetContainerId; }
			set { this._targetContainerId = value; }
		}
		
		public bool Overwrite
		{
			get { return this._overwrite; }
			set { this._overwrite = value; }
		}
		
		public string ObjectID
		{
			get { return this._objectId; }
			set { this._objectId = value; }
		}
	}

	/// <summary>
	/// The smallest request shape here: just a repository and an object id.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class SimpleOperationRequest 
	{
		
		private string _targetDms;		
		private string _objectId;

		public string TargetDMS
		{
			get { return this._targetDms; }
			set { this._targetDms = value; }
		}

		public string  ObjectID
		{
			get { return this._objectId; }
			set { this._objectId = value; }
		}
	}

	/// <summary>
	/// Lists repository configurations with a status.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class ConfiguredDMSListResponse 
	{
		
		private DMSConfigurationType[] _configureDms;
		
		private ReturnStatusType _returnStatus;

		
		/// <summary>
		/// The element name follows the property, so each configuration appears as a ConfigureDMS
		/// element rather than one named after its type.
		/// </summary>
		[System.Xml.Serialization.XmlElement("ConfigureDMS")]
		public DMSConfigurationType[] ConfigureDMS
		{
			get { return this._configureDms; }
			set { this._configureDms = value; }
		}
		
		public ReturnStatusType ReturnStatus
		{
			get { return this._returnStatus; }
			set { this._returnStatus = value; }
		}
	}

	/// <summary>
	/// Returns a single DocumentID with a status; compare AddPrintContentResponse, which returns an
	/// array.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class AddDocumentResponse 
	{
		
		private string _documentId;
		
		private ReturnStatusType _returnStatus;

		
		public string DocumentID
		{
			get { return this._documentId; }
			set { this._documentId = value; }
		}
		
		public ReturnStatusType ReturnStatus
		{
			get { return this._returnStatus; }
			set { this._returnStatus = value; }
		}
	}

	/// <summary>
	/// Carries a DocumentContent for an existing DocumentID. It has the same members as
	/// UpdateDocumentRequest in a different order, but the two are distinct XML types.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class CheckinDocumentRequest 
	{
		
		private string _targetDms;
		
		private DocumentContent _document;
		
		private string _documentId;

		
		public string TargetDMS
		{
			get { return this._targetDms; }
			set { this._targetDms = value; }
		}
		
		public DocumentContent Document
		{
			get { return this._document; }
			set { this._document = value; }
		}
		
		public string DocumentID
		{
			get { return this._documentId; }
			set { this._documentId = value; }
		}
	}

	/// <summary>
	/// Same members as CheckinDocumentRequest; only the member order and the type name differ.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class UpdateDocumentRequest 
	{
		
		private string _targetDms;
		
		private string _documentId;
		
		private DocumentContent _document;

		
		public string TargetDMS
		{
			get { return this._targetDms; }
			set { this._targetDms = value; }
		}
		
		public string DocumentID
		{
			get { return this._documentId; }
			set { this._documentId = value; }
		}
		
		public DocumentContent Document
		{
			get { return this._document; }
			set { this._document = value; }
		}
	}

	/// <summary>
	/// Carries new content for the folder FolderID, with an Overwrite flag that defaults to false
	/// and optional attribute entries.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class AddDocumentRequest 
	{
		
		private string _targetDms;
		
		private string _folderId;
		
		private DocumentContent _document;
		
		private bool _overwrite;
		
		private AttributeEntry[] _attributes;

		
		public string TargetDMS
		{
			get { return this._targetDms; }
			set { this._targetDms = value; }
		}
		
		public string  FolderID
		{
			get { return this._folderId; }
			set { this._folderId = value; }
		}
		
		public DocumentContent Document
		{
			get { return this._document; }
			set { this._document = value; }
		}
		
		public bool Overwrite
		{
			get { return this._overwrite; }
			set { this._overwrite = value; }
		}
		
		/// <summary>
		/// Each entry becomes its own Attributes element directly under the request.
		/// </summary>
		[System.Xml.Serialization.XmlElement("Attributes")]
		public AttributeEntry[] Attributes
		{
			get { return this._attributes; }
			set { this._attributes = value; }
		}
	}

	/// <summary>
	/// Names a repository and a document id; the matching GetContentResponse returns the bytes.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class GetContentRequest 
	{
		
		private string _targetDms;
		
		private string _documentId;

		
		public string TargetDMS
		{
			get { return this._targetDms; }
			set { this._targetDms = value; }
		}
		
		public string  DocumentID
		{
			get { return this._documentId; }
			set { this._documentId = value; }
		}
	}

	/// <summary>
	/// Returns one DocumentContent with a status; Document may be null and is then absent from the
	/// XML.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class GetContentResponse 
	{
		
		private DocumentContent _document;
		
		private ReturnStatusType _returnStatus;

		
		public DocumentContent Document
		{
			get { return this._document; }
			set { this._document = value; }
		}
		
		public ReturnStatusType ReturnStatus
		{
			get { return this._returnStatus; }
			set { this._returnStatus = value; }
		}
	}

	/// <summary>
	/// One folder or document listing entry. OBJECT_ID is written as an XML attribute, Attributes
	/// entries are flattened into repeated elements, and Type holds a ListingTypes value.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class FolderDocumentType 
	{
		
		private string _name;
		
		private string _parentId;

		private ListingTypes _type;
		
		private AttributeEntry[] _attributes;
		
		private string _objectId;

		public string Name
		{
			get { return this._name; }
			set { this._name = value; }
		}
		
		public string ParentID
		{
			get { return this._parentId; }
			set { this._parentId = value; }
		}
		
		public ListingTypes Type
		{
			get { return this._type; }
			set { this._type = value; }
		}
		
		[System.Xml.Serialization.XmlElement("Attributes")]
		public AttributeEntry[] Attributes
		{
			get { return this._attributes; }
			set { this._attributes = value; }
		}
		
		[System.Xml.Serialization.XmlAttribute()]
		public string  OBJECT_ID
		{
			get { return this._objectId; }
			set { this._objectId = value; }
		}
	}

	/// <summary>
	/// Each listing entry appears as its own FolderDocument element beside ReturnStatus.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class FolderDocumentListResponse 
	{
		
		private FolderDocumentType[] _folderDocument;
		
		private ReturnStatusType _returnStatus;

		
		[System.Xml.Serialization.XmlElement("FolderDocument")]
		public FolderDocumentType[] FolderDocument
		{
			get { return this._folderDocument; }
			set { this._folderDocument = value; }
		}
		
		public ReturnStatusType ReturnStatus
		{
			get { return this._returnStatus; }
			set { this._returnStatus = value; }
		}
	}

	/// <summary>
	/// Paged listing request for CurrentFolderID. DocumentOnly defaults to false when unset; Offset
	/// and PageSize are plain ints that nothing here bounds.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class FolderDocumentListRequest 
	{
		
		private string _targetDms;		
		private string _currentFolderId;		
		private bool _documentOnly;		
		private AttributeEntry[] _attributesToReturn;		
		private int _offset;		
		private int _pageSize;


		public string TargetDMS
		{
			get { return this._targetDms; }
			set { this._targetDms = value; }
		}

		public string CurrentFolderID
		{
			get { return this._currentFolderId; }
			set { this._currentFolderId = value; }
		}

		public bool DocumentOnly
		{
			get { return this._documentOnly; }
			set { this._documentOnly = value; }
		}

		[System.Xml.Serialization.XmlElement("AttributesToReturn")]
		public AttributeEntry[] AttributesToReturn
		{
			get { return this._attributesToReturn; }
			set { this._attributesToReturn = value; }
		}

		public int Offset
		{
			get { return this._offset; }
			set { this._offset = value; }
		}

		public int PageSize
		{
			get { return this._pageSize; }
			set { this._pageSize = value; }
		}
	}

	/// <summary>
	/// Describes a cabinet to create. The string members may be null and are then omitted, while
	/// EnableContentIndexing, being a bool, is always written and defaults to false.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class AddCabinetRequest 
	{
		
		private string _targetDms;		
		private string _cabinetName;		
		private string _cabinetDesc;		
		private string _cabinetLocation;		
		private string _schemaFilePath;		
		private bool _enableContentIndexing;

		public string TargetDMS
		{
			get { return this._targetDms; }
			set { this._targetDms = value; }
		}
		
		public string CabinetName
		{
			get { return this._cabinetName; }
			set { this._cabinetName = value; }
		}

		public string CabinetDesc
		{
			get { return this._cabinetDesc; }
			set { this._cabinetDesc = value; }
		}

		public string CabinetLocation
		{
			get { return this._cabinetLocation; }
			set { this._cabinetLocation = value; }
		}

		public string SchemaFilePath
		{
			get { return this._schemaFilePath; }
			set { this._schemaFilePath = value; }
		}

		public bool EnableContentIndexing
		{
			get { return this._enableContentIndexing; }
			set { this._enableContentIndexing = value; }
		}
	}

	/// <summary>
	/// Unlike AddDocumentResponse, DocumentID is an array, so the response can report several ids.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class AddPrintContentResponse 
	{
		
		private string[] _documentId;
		private ReturnStatusType _returnStatus;
		
		/// <summary>
		/// Flattened: each id becomes its own DocumentID element, so two ids give two sibling
		/// DocumentID elements.
		/// </summary>
		[System.Xml.Serialization.XmlElement("DocumentID")]
		public string[] DocumentID
		{
			get { return this._documentId; }
			set { this._documentId = value; }
		}

		public ReturnStatusType ReturnStatus
		{
			get { return this._returnStatus; }
			set { this._returnStatus = value; }
		}
	}

	/// <summary>
	/// Listing request like FolderDocumentListRequest, but with a ListingLevel value in place of
	/// the DocumentOnly flag.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class FolderListRequest 
	{
		
		private string _targetDms;		
		private string _currentFolderId;		
		private AttributeEntry[] _attributesToReturn;		
		private ListingLevel _listingLevel;		
		private int _offset;		
		private int _pageSize;

		public string TargetDMS
		{
			get { return this._targetDms; }
			set { this._targetDms = value; }
		}

		public string CurrentFolderID
		{
			get { return this._currentFolderId; }
			set { this._currentFolderId = value; }
		}

		[System.Xml.Serialization.XmlElement("AttributesToReturn")]
		public AttributeEntry[] AttributesToReturn
		{
			get { return this._attributesToReturn; }
			set { this._attributesToReturn = value; }
		}
		
		public ListingLevel ListingLevel
		{
			get { return this._listingLevel; }
			set { this._listingLevel = value; }
		}
		
		public int Offset
		{
			get { return this._offset; }
			set { this._offset = value; }
		}
		
		public int PageSize
		{
			get { return this._pageSize; }
			set { this._pageSize = value; }
		}
	}

	/// <summary>
	/// Returns the ObjectID string with a status.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class AddFolderResponse 
	{
		
		private string _objectId;
		
		private ReturnStatusType _returnStatus;

		
		public string ObjectID
		{
			get { return this._objectId; }
			set { this._objectId = value; }
		}
		
		public ReturnStatusType ReturnStatus
		{
			get { return this._returnStatus; }
			set { this._returnStatus = value; }
		}
	}
	/// <summary>
	/// Names the parent object id and the name for a new folder in TargetDMS.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class AddFolderRequest 
	{
		
		private string _targetDms;		
		private string _parentId;		
		private string _folderName;

		public string TargetDMS
		{
			get { return this._targetDms; }
			set { this._targetDms = value; }
		}

		public string ParentID
		{
			get { return this._parentId; }
			set { this._parentId = value; }
		}

		public string FolderName
		{
			get { return this._folderName; }
			set { this._folderName = value; }
		}
	}

	/// <summary>
	/// Proxy and timeout values. ProxyPort and TimeOut are uints with no range checks here, and
	/// nothing in this type fixes the unit of TimeOut.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace="xmlns:RepositoryService")]
	public class DMSNetworkSettings 
	{
		
		private string _proxyAddress;		
		private uint _proxyPort;		
		private uint _timeOut;

		public string ProxyAddress
		{
			get { return this._proxyAddress; }
			set { this._proxyAddress = value; }
		}
		
		public uint ProxyPort
		{
			get { return this._proxyPort; }
			set { this._proxyPort = value; }
		}
		
		public uint TimeOut
		{
			get { return this._timeOut; }
			set { this._timeOut = value; }
		}
	}
}
