/*
 * Defines the XML data contracts exchanged with a repository service, the enums they use, and a
 * COM-visible client interface that works in plain strings and simple enums. Most requests name a
 * TargetDMS plus an object, document or folder ID, and most responses pair their payload with a
 * ReturnStatusType. DocumentContent carries file bytes inside add, update, check-in, rendition and
 * print-instruction messages. The classes have only public fields, so XmlSerializer writes every
 * field: as an XML attribute where marked, and otherwise as a child element named after the field.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Obrefen.CalveLor.Rms.CsClient
{
    /// <summary>
    /// Every contract type here uses this same namespace string. XmlSerializer matches elements by
    /// both name and namespace, so a type given a different namespace would stop binding to the
    /// same XML.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class ThumbnailItem
    {
        /// <summary>
        /// Written as an attribute of the thumbnail element. Because the field is a uint, a
        /// negative page number cannot be represented.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint PageNumber;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class CatalogItem
    {
        /// <summary>
        /// XmlElement on an array flattens it: each entry becomes its own Attributes element
        /// directly under the item, with no wrapping element. A null or empty array writes no
        /// elements at all.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Attributes")]
        public AttributeEntry[] Attributes;
        /// <summary>
        /// Has no attribute, so it becomes a child element named InternalCatalogId. Because
        /// XmlSerializer omits null strings by default, a null value writes nothing.
        /// </summary>
        public string InternalCatalogId;
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID;
        /// <summary>
        /// Each path string is written as a separate PathCollection element, in array order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("PathCollection")]
        public string[] PathCollection;
        [System.Xml.Serialization.XmlElementAttribute("Thumbnails")]
        public ThumbnailItem[] Thumbnails;
        public string ViewableRendition;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class CatalogResponse
    {
        /// <summary>
        /// Enums are written by member name. A new CatalogResponse starts at value 0, which is
        /// DocumentLibrary rather than Unknown.
        /// </summary>
        public DmsType ConnectorType;
        [System.Xml.Serialization.XmlElementAttribute("Items")]
        public CatalogItem[] Items;
        [System.Xml.Serialization.XmlElementAttribute("RenditionInfos")]
        public RenditionInfo[] RenditionInfos;

        public ReturnStatusType ReturnStatus;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class ReturnStatusType
    {

        public string ErrorMessage;

        public string DetailedMessage;

        /// <summary>
        /// The status code is kept as raw attribute text and is not parsed into ErrorCode here,
        /// which matches ICSClient exposing ServerExceptionErrorCode as a string.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string STATUS_CODE;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class DocumentContent
    {

        public string Name;

        /// <summary>
        /// XmlSerializer writes a byte array as base64 text. Size is a separate field, and nothing
        /// in this type ties it to Content.Length.
        /// </summary>
        public byte[] Content;

        public uint Size;

        public bool IsChunked;

        public string Instance;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class CatalogRequest
    {
        public string TargetDMS;

        public string ObjectID;

        /// <summary>
        /// Like every bool here, these options default to false, so a new CatalogRequest asks for
        /// no compression, no thumbnails and no viewable rendition unless they are set.
        /// </summary>
        public bool Compressed;

        public bool GetThumbnails;

        public bool GetViewableRendition;

        /// <summary>
        /// Offset and PageSize are signed ints, unlike the uint counters elsewhere, so negative
        /// values can be represented and are passed through as written.
        /// </summary>
        public int Offset;

        public int PageSize;

        /// <summary>
        /// The request reuses AttributeEntry to name the attributes it wants back. The entries are
        /// flattened into sibling AttributesToReturn elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("AttributesToReturn")]
        public AttributeEntry[] AttributesToReturn;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class ObjectAttributes
    {

        [System.Xml.Serialization.XmlElementAttribute("Attributes")]
        public AttributeEntry[] Attributes;

        public ReturnStatusType ReturnStatus;

        /// <summary>
        /// The object ID is written as an attribute of the element, while its attribute list is
        /// written as child elements.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string OBJECT_ID;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class AttributeEntry
    {

        public string ActualName;

        public string DisplayName;

        /// <summary>
        /// Type defaults to String, value 0, and Origin to Standard, so an entry built without
        /// setting them reports a standard string attribute.
        /// </summary>
        public AttributeType Type;

        /// <summary>
        /// Value is always text, whatever Type says. Any conversion to Boolean, DateTime, Uint32 or
        /// Double happens outside these types.
        /// </summary>
        public string Value;

        public bool Editable;

        public AttributeOrigin Origin;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class AttributesRequest
    {
        public string TargetDMS;

        public string ObjectID;

        [System.Xml.Serialization.XmlElementAttribute("AttributesToReturn")]
        public AttributeEntry[] AttributesToReturn;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class RenditionInfoResponse
    {
        /// <summary>
        /// Holds a single rendition element, unlike RenditionListResponse, which carries an array.
        /// </summary>
        public RenditionInfo Rendition;

        [System.Xml.Serialization.XmlElementAttribute("PrintInstructionInfos")]
        public PrintInstructionInfo[] PrintInstructionInfos;

        public ReturnStatusType ReturnStatus;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class RenditionInfo
    {

        public DocumentContent Document;

        /// <summary>
        /// RenditionTypes is a Flags enum with no zero member. A new RenditionInfo therefore starts
        /// at 0, which matches no named value.
        /// </summary>
        public RenditionTypes RenditionType;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class RenditionListResponse
    {

        public string DocumentID;

        [System.Xml.Serialization.XmlElementAttribute("RenditionInfos")]
        public RenditionInfo[] RenditionInfos;

        public ReturnStatusType ReturnStatus;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class PrintInstructionInfo
    {

        public DocumentContent Document;

        /// <summary>
        /// A Flags value, so one entry can carry a combination such as Jdf and Xpif together (1 + 8
        /// = 9).
        /// </summary>
        public PrintInstructionTypes PrintInstructionType;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class PrintInstructionListResponse
    {

        public string DocumentID;

        [System.Xml.Serialization.XmlElementAttribute("PrintInstructionInfos")]
        public PrintInstructionInfo[] PrintInstructionInfos;

        public ReturnStatusType ReturnStatus;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class FolderDocumentListRequest
    {

        public string TargetDMS;

        public string CurrentFolderID;

        /// <summary>
        /// Defaults to false, so a new request does not restrict the listing to documents.
        /// </summary>
        public bool DocumentOnly;

        [System.Xml.Serialization.XmlElementAttribute("AttributesToReturn")]
        public AttributeEntry[] AttributesToReturn;

        public int Offset;

        public int PageSize;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class FolderDocumentType
    {

        public string Name;

        public string ParentID;

        /// <summary>
        /// For a combined value, XmlSerializer writes the names separated by spaces. For example,
        /// Documents plus Containers, value 3, is written as "Documents Containers".
        /// </summary>
        public ListingTypes Type;

        [System.Xml.Serialization.XmlElementAttribute("Attributes")]
        public AttributeEntry[] Attributes;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string OBJECT_ID;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class FolderDocumentListResponse
    {

        /// <summary>
        /// The element name is the singular FolderDocument, repeated once per entry with no wrapper
        /// element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("FolderDocument")]
        public FolderDocumentType[] FolderDocument;

        public ReturnStatusType ReturnStatus;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class FolderListRequest
    {
        public string TargetDMS;

        public string CurrentFolderID;

        [System.Xml.Serialization.XmlElementAttribute("AttributesToReturn")]
        public AttributeEntry[] AttributesToReturn;

        /// <summary>
        /// Defaults to First, value 0, so a new request lists one level unless told otherwise.
        /// </summary>
        public ListingLevel ListingLevel;

        public int Offset;

        public int PageSize;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class AddCabinetRequest
    {

        public string TargetDMS;

        public string CabinetName;

        public string CabinetDesc;

        public string CabinetLocation;

        public string SchemaFilePath;

        public bool EnableContentIndexing;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class AddFolderResponse
    {

        public string ObjectID;

        public ReturnStatusType ReturnStatus;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class AddFolderRequest
    {

        public string TargetDMS;

        public string ParentID;

        public string FolderName;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class CheckinDocumentRequest
    {

        public string TargetDMS;

        public DocumentContent Document;

        public string DocumentID;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class RenditionRequest
    {

        public string TargetDMS;

        public DocumentContent Document;

        /// <summary>
        /// Overwrite defaults to false here and in the copy/move, print-instruction and
        /// add-document requests.
        /// </summary>
        public bool Overwrite;

        public RenditionTypes RenditionType;

        public string DocumentID;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class PrintInstructionRequest
    {

        public string TargetDMS;

        public DocumentContent Document;

        public bool Overwrite;

        /// <summary>
        /// Named JobTicketType rather than PrintInstructionType, so its XML element differs from
        /// the one in PrintInstructionInfo even though both use the same enum.
        /// </summary>
        public PrintInstructionTypes JobTicketType;

        public string DocumentID;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class RenameObjectRequest
    {

        public string TargetDMS;

        public string ObjectID;

        public string ObjectName;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class CopyMoveObjectRequest
    {

        public string TargetDMS;

        public string TargetContainerID;

        public bool Overwrite;

        public string ObjectID;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class SimpleOperationRequest
    {

        public string TargetDMS;

        public string ObjectID;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class GetContentRequest
    {

        public string TargetDMS;

        public string DocumentID;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class GetContentResponse
    {

        public DocumentContent Document;

        public ReturnStatusType ReturnStatus;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class UpdateDocumentRequest
    {

        public string TargetDMS;

        public string DocumentID;

        public DocumentContent Document;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class AddDocumentResponse
    {

        public string DocumentID;

        public ReturnStatusType ReturnStatus;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class AddDocumentRequest
    {

        public string TargetDMS;

        public string FolderID;

        public DocumentContent Document;

        /// <summary>
        /// Unlike UpdateDocumentRequest, an add request can carry initial attributes. They are
        /// written as flattened Attributes elements.
        /// </summary>
        public bool Overwrite;

        [System.Xml.Serialization.XmlElementAttribute("Attributes")]
        public AttributeEntry[] Attributes;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class LoginInfoType
    {

        public string TargetDMS;

        public string Username;

        /// <summary>
        /// Credentials here are plain strings. EncryptedLoginInfoType below carries the same three
        /// values as byte arrays, which are serialized as base64.
        /// </summary>
        public string Password;

        public string DomainName;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class EncryptedLoginInfoType
    {

        public string TargetDMS;

        public byte[] Username;

        public byte[] Password;

        public byte[] DomainName;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class ConnectDMSResponse
    {

        public string ConnectorName;

        public ReturnStatusType ReturnStatus;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class DefaultConnectorResponse
    {

        public DMSConfigurationType DefaultConnector;

        public ReturnStatusType ReturnStatus;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class DMSNetworkSettings
    {

        public string ProxyAddress;

        public uint ProxyPort;

        /// <summary>
        /// Both port and timeout are unsigned. The unit of TimeOut is not defined by this type.
        /// </summary>
        public uint TimeOut;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class DMSCredentials
    {

        public DmsType ConnectorType;

        public string ConnectorName;

        public string Username;

        public string Password;

        public string DomainName;

        public string Server;

        /// <summary>
        /// A uint port allows values above 65535, and this type does not limit them.
        /// </summary>
        public uint ServerPort;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class EncryptedDMSCredentials
    {

        public DmsType ConnectorType;

        public string ConnectorName;

        public byte[] Username;

        public byte[] Password;

        public byte[] DomainName;

        public string Server;

        public uint ServerPort;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class DMSConfigurationType
    {

        public string Name;

        public string URL;

        public DmsType Type;

        public string Version;

        public bool Enabled;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class ConfiguredDMSListResponse
    {

        /// <summary>
        /// The element name is ConfigureDMS, not the class name, and it is repeated once per
        /// configured connector.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ConfigureDMS")]
        public DMSConfigurationType[] ConfigureDMS;

        public ReturnStatusType ReturnStatus;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class WebDAVResponse
    {

        public string ConnectorName;

        public ReturnStatusType ReturnStatus;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public class EncryptedWebDAVLoginInfoType
    {

        public string TargetDMS;

        public byte[] Username;

        public byte[] Password;

        /// <summary>
        /// Unlike EncryptedLoginInfoType, this carries a Server string and no DomainName.
        /// </summary>
        public string Server;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public enum AttributeOrigin
    {
        Standard,
        Custom,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public enum AttributeType
    {
        String,
        Boolean,
        DateTime,
        Uint32,
        Double,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public enum DmsType
    {
        DocumentLibrary,
        Documentum,
        DocuShare,
        Filesystem,
        SharePoint,
        Unknown,
        WebDav,
    }

    /// <summary>
    /// Values are explicit and contiguous from 6001 to 6010, so casting an int in that range yields
    /// a named member. For example, 6005 becomes NOT_CONNECTED, while 6011 casts without error but
    /// has no name. This enum has no XmlType namespace.
    /// </summary>
    public enum ErrorCode
    {
        UNEXPECTED_ERROR = 6001,
        INVALID_ARGUMENT = 6002,
        NOT_IMPLEMENTED = 6003,
        TRANSPORT_ERROR = 6004,
        NOT_CONNECTED = 6005,
        UNSUPPORTED = 6006,
        SCHEMA_VERSION_MISMATCH = 6007,
        OPERATION_FAILED = 6008,
        FF_ERROR_UNRECOGNIZED_ENUM_VALUE = 6009,
        ERR_CONFIGURATION_NO_CONFIGURED_DMS = 6010,
    }

    /// <summary>
    /// COM-visible so that non-.NET callers can use the client. Every operation takes and returns
    /// strings, bools, ints or enums rather than the contract classes above.
    /// </summary>
    [ComVisibleAttribute(true)]
    public interface ICSClient
    {
        /// <summary>
        /// These read-only properties describe the most recent failure, and
        /// LastOperationThrewException tells a caller whether they apply to the last call.
        /// </summary>
        MostRecentExceptionType ExceptionType { get; }

        string ErrorMessage { get; }

        string InnerExceptionErrorMessage { get; }

        string ServerExceptionErrorCode { get; }

        string ServerExceptionDetailedMessage { get; }

        int ClientExceptionErrorCode { get; }

        string ClientExceptionErrorName { get; }

        bool LastOperationThrewException { get; }

        /// <summary>
        /// These setters take effect on later calls. SetDefaultServerURL and SetServerURL are
        /// alternatives for the same setting.
        /// </summary>
        void SetProxy(string address, bool bypassOnLocal);

        void SetDefaultServerURL();

        void SetServerURL(string url);

        void SetIOTimeout(int timeout);

        void AuthenticateUser(string userName, string password, string domain);

        bool IsAuthenticated();

        void Disconnect();

        void TerminateSession();

        string RepositoryServiceVersion { get; }

        string ActiveConnector { get; set; }

        string AddFolder(string parentFolderID, string folderName);

        string AddDocument(string folderID, string fileToUpload, bool overwrite);

        string GetDocument(string documentID, string outputFolder);

        void UpdateDocument(string documentID, string fileToUpload);

        void Delete(string objectID);

        void Copy(string objectID, string destinationFolderID, bool overwrite);

        void Move(string objectID, string destinationFolderID, bool overwrite);

        void Rename(string objectID, string newName);

        /// <summary>
        /// Listings are returned as a single string, and attributesToReturn is passed in as a
        /// string rather than as AttributeEntry objects.
        /// </summary>
        string ListFolders(string folderID, string attributesToReturn, ListingLevel listingLevel);

        string ListObjects(string folderID, string attributesToReturn, bool listDocumentsOnly);

        string ListPrintInstructions(string documentID);

        /// <summary>
        /// Takes the sequential PrintInstructionType enum, not the Flags PrintInstructionTypes enum
        /// used in the XML contracts.
        /// </summary>
        void AddPrintInstruction(string documentID, PrintInstructionType type, string fileToUpload, bool overwrite);

        void DeletePrintInstruction(string documentID, PrintInstructionType type);

        string GetPrintInstruction(string documentID, PrintInstructionType type, string outputFolder);

        string GetAttributes(string objectID, string requestedAttributes);

        void SetAttributes(string objectID, string attributes);

        string GetSupportedDocumentAttributes(string objectID);

        string GetSupportedContainerAttributes(string objectID);

        string GetUnsupportedStandardAttributes(string objectID);

        void AddDocumentAttributes(string objectID, string attributes);

        void LockDocument(string documentID);

        void UnlockDocument(string documentID);

        void SetCatalogReady(string documentID);

        void SetOffCatalogReady(string documentID);
    }

    /// <summary>
    /// Members are 0, 1 and 2 in the same order as ListFoldersFlag, so a numeric cast maps
    /// FirstLevel to First, SecondLevel to Second and AllLevels to All.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService")]
    public enum ListingLevel
    {
        First,
        Second,
        All,
    }

    /// <summary>
    /// All, value 4, is its own bit and not the union of the others. Documents | Containers is 3,
    /// which does not equal All.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService"), System.Flags]
    public enum ListingTypes
    {
        Documents = 1,
        Containers = 2,
        All = 4,
    }

    /// <summary>
    /// Numbering starts at 1, so default(MostRecentExceptionType), which is 0, matches no member.
    /// </summary>
    [ComVisibleAttribute(true)]
    public enum MostRecentExceptionType
    {
        Client = 1,
        Server = 2,
        General = 3
    }

    /// <summary>
    /// Numbered 0 to 3 in declaration order. These numbers do not line up with
    /// PrintInstructionTypes: XPIF is 1 here but Xpif is 8 there, and Ojt has no counterpart here.
    /// Converting between the two must go by name, not by cast.
    /// </summary>
    public enum PrintInstructionType
    {
        JDF,
        XPIF,
        XJT,
        ALL,
    }

    /// <summary>
    /// Each member is a distinct bit, with All (16) as a separate bit rather than 1 + 2 + 4 + 8,
    /// which is 15.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService"), System.Flags]
    public enum PrintInstructionTypes
    {
        Jdf = 1,
        Ojt = 2,
        Xjt = 4,
        Xpif = 8,
        All = 16,
    }

    /// <summary>
    /// Numbered 0 to 2, which differs from RenditionTypes. Viewable is 1 here but 4 there, so
    /// casting Viewable by number gives Printable (1) in RenditionTypes.
    /// </summary>
    public enum RenditionType
    {
        Printable,
        Viewable,
        Thumbnail,
    }

    /// <summary>
    /// All, value 8, is a separate bit, while Printable | Thumbnail | Viewable is 7.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "xmlns:RepositoryService"), System.Flags]
    public enum RenditionTypes
    {
        Printable = 1,
        Thumbnail = 2,
        Viewable = 4,
        All = 8,
    }

    /// <summary>
    /// Has the same order and values as ListingLevel, which is what makes a direct numeric cast
    /// between the two line up.
    /// </summary>
    public enum ListFoldersFlag
    {
        FirstLevel,
        SecondLevel,
        AllLevels,
    }
}
