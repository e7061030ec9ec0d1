/*
 * Exposes each repository operation as a typed method that hands its arguments to the inherited
 * SoapHttpClientProtocol.Invoke. Invoke serializes them as a wrapped, literal SOAP 1.1 request,
 * posts it to the inherited Url and deserializes the reply into an object array. Each method then
 * casts element 0 of that array, the operation's return value, to its declared reply type. The
 * class holds no state of its own: Url, credentials, timeout and cookie handling all come from the
 * inherited protocol properties. If the service keeps a session in cookies, it survives between
 * calls only when the caller assigns a CookieContainer.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Obrefen.CalveLor.Rms.CsClient
{
    /// <summary>
    /// SOAP 1.1 proxy of the repository web service (document/literal, wrapped). Operation and
    /// parameter names are on the wire, so each must match the service's web method exactly; the
    /// SOAP action is the namespace, a slash and the operation name.
    /// </summary>
    [WebServiceBinding(Name = "RepositoryServiceSoap", Namespace = RepositoryService.Ns)]
    public class RepositoryService : SoapHttpClientProtocol
    {
        /// <summary>
        /// Namespace of the service, its operations and every wire type.
        /// </summary>
        public const string Ns = "xmlns:RepositoryService";

        /// <summary>
        /// For this operation the SOAPAction header is "xmlns:RepositoryService/ConnectDMS". With
        /// the Wrapped style, the body is a ConnectDMS element in Ns holding one child named after
        /// the C# parameter, here request, and the reply is a ConnectDMSResponse element in Ns.
        /// Renaming the parameter therefore changes the message the service receives.
        /// </summary>
        [SoapDocumentMethod(Ns + "/ConnectDMS", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ConnectDMSResponse ConnectDMS(LoginInfoType request)
        {
            // Invoke finds the method's SOAP metadata by this string, so it must equal the C#
            // method name. A SOAP fault from the service surfaces as a SoapException and a
            // transport failure as a WebException; neither is caught in this class.
            return (ConnectDMSResponse)Invoke("ConnectDMS", new object[] { request })[0];
        }

        [SoapDocumentMethod(Ns + "/IsAuthenticated", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public bool IsAuthenticated(string targetDms)
        {
            // The returned value arrives boxed in the object array, and the cast unboxes it to
            // bool.
            return (bool)Invoke("IsAuthenticated", new object[] { targetDms })[0];
        }

        [SoapDocumentMethod(Ns + "/Disconnect", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ReturnStatusType Disconnect(string targetDms)
        {
            // targetDms goes out as a child element named targetDms, the same name IsAuthenticated
            // uses.
            return (ReturnStatusType)Invoke("Disconnect", new object[] { targetDms })[0];
        }

        [SoapDocumentMethod(Ns + "/TerminateSession", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ReturnStatusType TerminateSession()
        {
            // An empty argument array sends only the empty TerminateSession wrapper element.
            return (ReturnStatusType)Invoke("TerminateSession", new object[0])[0];
        }

        [SoapDocumentMethod(Ns + "/RepositoryServiceVersion", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string RepositoryServiceVersion()
        {
            // The reply is read as a plain string rather than a structured type.
            return (string)Invoke("RepositoryServiceVersion", new object[0])[0];
        }

        [SoapDocumentMethod(Ns + "/GetDefaultConnector", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DefaultConnectorResponse GetDefaultConnector()
        {
            return (DefaultConnectorResponse)Invoke("GetDefaultConnector", new object[0])[0];
        }

        /// <summary>
        /// ListFolders and ListObjects take different request types but share
        /// FolderDocumentListResponse as their reply, so code that reads a listing can handle both
        /// results alike.
        /// </summary>
        [SoapDocumentMethod(Ns + "/ListFolders", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public FolderDocumentListResponse ListFolders(FolderListRequest request)
        {
            return (FolderDocumentListResponse)Invoke("ListFolders", new object[] { request })[0];
        }

        [SoapDocumentMethod(Ns + "/ListObjects", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public FolderDocumentListResponse ListObjects(FolderDocumentListRequest request)
        {
            return (FolderDocumentListResponse)Invoke("ListObjects", new object[] { request })[0];
        }

        [SoapDocumentMethod(Ns + "/AddFolder", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AddFolderResponse AddFolder(AddFolderRequest request)
        {
            // AddFolder has its own reply type, while AddDocument's reply type is also what Copy,
            // Move and Rename return.
            return (AddFolderResponse)Invoke("AddFolder", new object[] { request })[0];
        }

        [SoapDocumentMethod(Ns + "/AddDocument", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AddDocumentResponse AddDocument(AddDocumentRequest request)
        {
            return (AddDocumentResponse)Invoke("AddDocument", new object[] { request })[0];
        }

        [SoapDocumentMethod(Ns + "/GetDocument", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public GetContentResponse GetDocument(GetContentRequest request)
        {
            // GetDocument, UploadChunk and DownloadChunk all return GetContentResponse, so content
            // and transfer replies are read through one type.
            return (GetContentResponse)Invoke("GetDocument", new object[] { request })[0];
        }

        [SoapDocumentMethod(Ns + "/UpdateDocument", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ReturnStatusType UpdateDocument(UpdateDocumentRequest request)
        {
            // UpdateDocument replies with a status only, not the content type that GetDocument
            // returns.
            return (ReturnStatusType)Invoke("UpdateDocument", new object[] { request })[0];
        }

        /// <summary>
        /// UploadChunk takes two parameters, so the wrapper holds two child elements, chunk and
        /// then offset.
        /// </summary>
        [SoapDocumentMethod(Ns + "/UploadChunk", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public GetContentResponse UploadChunk(DocumentContent chunk, long offset)
        {
            // Invoke pairs array values with the method's parameters by position, so chunk must
            // come before offset here, as in the signature.
            return (GetContentResponse)Invoke("UploadChunk", new object[] { chunk, offset })[0];
        }

        /// <summary>
        /// offset is a long, so positions past 2,147,483,647 bytes can be sent, while length is an
        /// int and caps a single requested chunk at that size.
        /// </summary>
        [SoapDocumentMethod(Ns + "/DownloadChunk", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public GetContentResponse DownloadChunk(string instance, long offset, int length)
        {
            // The three arguments are placed in declaration order: instance, offset, length.
            return (GetContentResponse)Invoke("DownloadChunk", new object[] { instance, offset, length })[0];
        }

        [SoapDocumentMethod(Ns + "/CancelTransfer", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ReturnStatusType CancelTransfer(string instance)
        {
            // CancelTransfer takes the same kind of instance string that DownloadChunk receives.
            return (ReturnStatusType)Invoke("CancelTransfer", new object[] { instance })[0];
        }

        [SoapDocumentMethod(Ns + "/Delete", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ReturnStatusType Delete(SimpleOperationRequest request)
        {
            // Delete, the three supported/unsupported attribute queries, LockDocument,
            // UnlockDocument, SetCatalogReady, SetOffCatalogReady and ListPrintInstructions all
            // take a SimpleOperationRequest.
            return (ReturnStatusType)Invoke("Delete", new object[] { request })[0];
        }

        [SoapDocumentMethod(Ns + "/Copy", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AddDocumentResponse Copy(CopyMoveObjectRequest request)
        {
            return (AddDocumentResponse)Invoke("Copy", new object[] { request })[0];
        }

        [SoapDocumentMethod(Ns + "/Move", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AddDocumentResponse Move(CopyMoveObjectRequest request)
        {
            return (AddDocumentResponse)Invoke("Move", new object[] { request })[0];
        }

        [SoapDocumentMethod(Ns + "/Rename", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AddDocumentResponse Rename(RenameObjectRequest request)
        {
            return (AddDocumentResponse)Invoke("Rename", new object[] { request })[0];
        }

        /// <summary>
        /// GetAttributes, SetAttributes and AddDocumentAttributes share AttributesRequest as their
        /// input, but only GetAttributes returns ObjectAttributes; the other two return a status.
        /// </summary>
        [SoapDocumentMethod(Ns + "/GetAttributes", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ObjectAttributes GetAttributes(AttributesRequest request)
        {
            return (ObjectAttributes)Invoke("GetAttributes", new object[] { request })[0];
        }

        [SoapDocumentMethod(Ns + "/SetAttributes", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ReturnStatusType SetAttributes(AttributesRequest request)
        {
            return (ReturnStatusType)Invoke("SetAttributes", new object[] { request })[0];
        }

        [SoapDocumentMethod(Ns + "/AddDocumentAttributes", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ReturnStatusType AddDocumentAttributes(AttributesRequest request)
        {
            return (ReturnStatusType)Invoke("AddDocumentAttributes", new object[] { request })[0];
        }

        [SoapDocumentMethod(Ns + "/GetSupportedDocumentAttributes", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ObjectAttributes GetSupportedDocumentAttributes(SimpleOperationRequest request)
        {
            // The three attribute-support queries send the same request type and differ only in
            // operation name and SOAPAction.
            return (ObjectAttributes)Invoke("GetSupportedDocumentAttributes", new object[] { request })[0];
        }

        [SoapDocumentMethod(Ns + "/GetSupportedContainerAttributes", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ObjectAttributes GetSupportedContainerAttributes(SimpleOperationRequest request)
        {
            return (ObjectAttributes)Invoke("GetSupportedContainerAttributes", new object[] { request })[0];
        }

        [SoapDocumentMethod(Ns + "/GetUnsupportedStandardAttributes", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ObjectAttributes GetUnsupportedStandardAttributes(SimpleOperationRequest request)
        {
            return (ObjectAttributes)Invoke("GetUnsupportedStandardAttributes", new object[] { request })[0];
        }

        [SoapDocumentMethod(Ns + "/LockDocument", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ReturnStatusType LockDocument(SimpleOperationRequest request)
        {
            return (ReturnStatusType)Invoke("LockDocument", new object[] { request })[0];
        }

        [SoapDocumentMethod(Ns + "/UnlockDocument", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ReturnStatusType UnlockDocument(SimpleOperationRequest request)
        {
            return (ReturnStatusType)Invoke("UnlockDocument", new object[] { request })[0];
        }

        [SoapDocumentMethod(Ns + "/SetCatalogReady", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ReturnStatusType SetCatalogReady(SimpleOperationRequest request)
        {
            // SetCatalogReady and SetOffCatalogReady form a pair with identical signatures,
            // differing only in the operation invoked.
            return (ReturnStatusType)Invoke("SetCatalogReady", new object[] { request })[0];
        }

        [SoapDocumentMethod(Ns + "/SetOffCatalogReady", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ReturnStatusType SetOffCatalogReady(SimpleOperationRequest request)
        {
            return (ReturnStatusType)Invoke("SetOffCatalogReady", new object[] { request })[0];
        }

        [SoapDocumentMethod(Ns + "/ListPrintInstructions", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public PrintInstructionListResponse ListPrintInstructions(SimpleOperationRequest request)
        {
            // ListPrintInstructions and GetPrintInstruction both return
            // PrintInstructionListResponse, so even a single lookup comes back as a list type.
            return (PrintInstructionListResponse)Invoke("ListPrintInstructions", new object[] { request })[0];
        }

        [SoapDocumentMethod(Ns + "/GetPrintInstruction", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public PrintInstructionListResponse GetPrintInstruction(PrintInstructionRequest request)
        {
            return (PrintInstructionListResponse)Invoke("GetPrintInstruction", new object[] { request })[0];
        }

        [SoapDocumentMethod(Ns + "/AddPrintInstruction", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ReturnStatusType AddPrintInstruction(PrintInstructionRequest request)
        {
            // AddPrintInstruction, DeletePrintInstruction and GetPrintInstruction share
            // PrintInstructionRequest; the two changing operations reply with a status only.
            return (ReturnStatusType)Invoke("AddPrintInstruction", new object[] { request })[0];
        }

        [SoapDocumentMethod(Ns + "/DeletePrintInstruction", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ReturnStatusType DeletePrintInstruction(PrintInstructionRequest request)
        {
            return (ReturnStatusType)Invoke("DeletePrintInstruction", new object[] { request })[0];
        }
    }
}
