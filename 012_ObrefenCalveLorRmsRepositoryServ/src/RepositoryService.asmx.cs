/*
 * Exposes repository operations as session-enabled SOAP methods. Every web method except
 * IsAuthenticated and RepositoryServiceVersion hands its work to Run, which traces entry and exit
 * and turns the work's return code, or any exception it throws, into the ReturnStatusType of the
 * reply. The shared state lives in the ASP.NET session: a RepositoryServiceSession holds the
 * logged-in connectors, the active connector and ChunkLimit, and ChunkedUpload and ChunkedDownload
 * objects are looked up by instance id. A client first calls ConnectDMS or
 * ConnectDMSWithCredentials, then passes the connector name as TargetDMS on each later call.
 * Content above ChunkLimit is uploaded chunk by chunk before the request that names its instance,
 * and fetched afterwards with DownloadChunk until an empty chunk ends it.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Web.Services;

using obrefen.dgpcmncs.core.diagnostics;
using Obrefen.CalveLor.Rms.Configuration;

namespace Obrefen.CalveLor.Rms.RepositoryService
{
    /// <summary>
    /// <para>The Repository Service: one SOAP operation for each request of the repository
    /// clients. Each operation finds the session's RepositoryServiceSession, works through the
    /// connector the request names (logged in by ConnectDMS) and answers with the status built by
    /// RepositoryServiceHelper.BuildReturnStatus; an exception becomes the status of the
    /// answer.</para>
    /// <para>Content up to the session's ChunkLimit travels inline, larger content through
    /// UploadChunk / DownloadChunk, keyed by a transfer instance id in the session.</para>
    /// </summary>
    [WebService(Namespace = "xmlns:RepositoryService")]
    public class RepositoryService : WebService
    {
        /// <summary>
        /// The class name that Run and IsAuthenticated hand to CommonLogger.TraceEntry and
        /// TraceExit.
        /// </summary>
        private const string ClassName = "Obrefen.CalveLor.Rms.RepositoryService.RepositoryService";

        #region Session and connections

        /// <summary>
        /// <para>Logs the user in to the repository configured in RMSConfig.xml under the
        /// request's TargetDMS, and keeps the connector in the session under that name.</para>
        /// </summary>
        [WebMethod(EnableSession = true)]
        public ConnectDMSResponse ConnectDMS(LoginInfoType request)
        {
            ConnectDMSResponse response = new ConnectDMSResponse();
            // The response is created outside the delegate so the work can fill ConnectorName
            // while Run fills ReturnStatus; on failure ConnectorName stays unset.
            response.ReturnStatus = Run("ConnectDMS", delegate
            {
                RepositoryServiceSession session = GetSession();
                IRMSConfigurationReadOnly configuration = ReadConfiguration();

                // An unknown TargetDMS is refused before any setting is read, and the name is
                // formatted into the error text.
                if (!configuration.ContainsDMSConfiguration(request.TargetDMS))
                {
                    throw Error(RepositoryServiceErrorCode.RmsInvalidDmsTarget, request.TargetDMS);
                }

                string name = request.TargetDMS;
                DmsType type = GetDmsType(configuration, name);
                // DmsType.SharePoint repositories are addressed by their serverURL setting and
                // every other type by serverName; each setting path is the repository name
                // followed by the PathToSetting suffix.
                string server = Setting(configuration, name + (type == DmsType.SharePoint ? PathToSetting.serverURL : PathToSetting.serverName));
                string port = Setting(configuration, name + PathToSetting.serverPort);
                string proxyPort = Setting(configuration, name + PathToSetting.proxyPort);
                string ioTimeout = Setting(configuration, name + PathToSetting.ioTimeout);

                // A missing or empty proxy port or I/O timeout becomes 0. A value that is not an
                // unsigned integer makes uint.Parse throw, and Run reports that exception as the
                // status.
                Rms.Net.NetworkSettings networkSettings = new Rms.Net.NetworkSettings(
                    Setting(configuration, name + PathToSetting.proxyAddress),
                    string.IsNullOrEmpty(proxyPort) ? 0 : uint.Parse(proxyPort, CultureInfo.InvariantCulture),
                    string.IsNullOrEmpty(ioTimeout) ? 0 : uint.Parse(ioTimeout, CultureInfo.InvariantCulture));

                // The port follows the same rule: empty or missing gives 0. ConnectorName is the
                // connector's own Name, which Connect returns.
                response.ConnectorName = Connect(session, type, name, request.Username, request.Password, request.DomainName,
                    server, string.IsNullOrEmpty(port) ? 0 : uint.Parse(port, CultureInfo.InvariantCulture), networkSettings);
                return RepositoryServiceErrorCode.RmsNoErrors;
            });
            return response;
        }

        /// <summary>
        /// <para>Logs in to a repository described wholly by the request, without RMSConfig.xml
        /// (the connection test of a repository not yet configured).</para>
        /// </summary>
        [WebMethod(EnableSession = true)]
        public ConnectDMSResponse ConnectDMSWithCredentials(DMSCredentials credentials, DMSNetworkSettings networkSettings)
        {
            ConnectDMSResponse response = new ConnectDMSResponse();
            response.ReturnStatus = Run("ConnectDMSWithCredentials", delegate
            {
                // All connection values come from the request. Without network settings a default
                // NetworkSettings is passed, and Connect still replaces an I/O timeout of 0 with
                // the default.
                response.ConnectorName = Connect(GetSession(), credentials.ConnectorType, credentials.ConnectorName,
                    credentials.Username, credentials.Password, credentials.DomainName, credentials.Server, credentials.ServerPort,
                    networkSettings == null ? new Rms.Net.NetworkSettings() :
                    new Rms.Net.NetworkSettings(networkSettings.ProxyAddress, networkSettings.ProxyPort, networkSettings.TimeOut));
                return RepositoryServiceErrorCode.RmsNoErrors;
            });
            return response;
        }

        /// <summary>
        /// <para>True when the session holds a logged-in connector of that name.</para>
        /// </summary>
        [WebMethod(EnableSession = true)]
        public bool IsAuthenticated(string targetDms)
        {
            CommonLogger.TraceEntry(ClassName, "IsAuthenticated");

            try
            {
                // Passes false as the helper's last argument, unlike the private GetConnector,
                // which passes true.
                return RepositoryServiceHelper.GetConnector(GetSession().ConnectorList, targetDms, false).IsAuthenticated;
            }
            catch (Exception ex)
            {
                // Any failure, such as an expired session, is logged at debug level and answered
                // with false instead of an error status.
                CommonLogger.LogDebug("IsAuthenticated " + targetDms + ": " + ex.Message);
                return false;
            }
            finally
            {
                // This runs in finally, so each entry trace is paired with an exit trace.
                CommonLogger.TraceExit(ClassName, "IsAuthenticated");
            }
        }

        /// <summary>
        /// <para>Drops the named connector from the session.</para>
        /// </summary>
        [WebMethod(EnableSession = true)]
        public ReturnStatusType Disconnect(string targetDms)
        {
            return Run("Disconnect", delegate
            {
                RepositoryServiceSession session = GetSession();
                Connector connector = RepositoryServiceHelper.GetConnector(session.ConnectorList, targetDms, false);

                // The connector leaves the list even when it is not the active one. The active
                // connector is cleared only when it is this same object.
                session.ConnectorList.Remove(connector);

                if (session.ActiveConnector == connector)
                {
                    session.ActiveConnector = null;
                }

                return RepositoryServiceErrorCode.RmsNoErrors;
            });
        }

        /// <summary>
        /// <para>Drops every connector and open transfer of the session and ends it.</para>
        /// </summary>
        [WebMethod(EnableSession = true)]
        public ReturnStatusType TerminateSession()
        {
            return Run("TerminateSession", delegate
            {
                RepositoryServiceSession session = GetSession();
                session.ConnectorList.Clear();
                session.ActiveConnector = null;

                // Transfers are gathered into a separate list before any is removed, so the loop
                // over Session.Keys finishes before RemoveTransfer runs.
                ArrayList transfers = new ArrayList();

                // Only values that are ChunkedUpload or ChunkedDownload objects are collected; the
                // RepositoryServiceSession entry and other keys are left to Session.Abandon.
                foreach (string key in Session.Keys)
                {
                    if (Session[key] is ChunkedUpload || Session[key] is ChunkedDownload)
                    {
                        transfers.Add(Session[key]);
                    }
                }

                foreach (object transfer in transfers)
                {
                    RemoveTransfer(transfer);
                }

                // Abandon comes last, after the connectors and transfers have been dropped.
                Session.Abandon();
                return RepositoryServiceErrorCode.RmsNoErrors;
            });
        }

        /// <summary>
        /// Returns the version constant without reading the session or going through Run, so it
        /// answers even when no session state exists.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public string RepositoryServiceVersion()
        {
            return RepositoryServiceConstants.RepositoryServiceVersion;
        }

        /// <summary>
        /// <para>Every repository configured in RMSConfig.xml.</para>
        /// </summary>
        [WebMethod(EnableSession = true)]
        public ConfiguredDMSListResponse GetConfiguredDMSList()
        {
            ConfiguredDMSListResponse response = new ConfiguredDMSListResponse();
            response.ReturnStatus = Run("GetConfiguredDMSList", delegate
            {
                RepositoryServiceSession session = GetSession();
                IRMSConfigurationReadOnly configuration = ReadConfiguration();
                // The configuration is reread through ReadConfiguration on every call.
                string[] names = configuration.GetDMSNames();

                response.ConfigureDMS = new DMSConfigurationType[names.Length];

                for (int counter = 0; counter < names.Length; counter++)
                {
                    // Entry i of the reply describes names[i], so the reply keeps the
                    // configuration's order. An empty name list gives an empty array with status
                    // RmsNoErrors.
                    response.ConfigureDMS[counter] = GetDmsConfiguration(session, configuration, names[counter]);
                }

                return RepositoryServiceErrorCode.RmsNoErrors;
            });
            return response;
        }

        /// <summary>
        /// <para>The repository marked active in RMSConfig.xml; none when no entry is.</para>
        /// </summary>
        [WebMethod(EnableSession = true)]
        public DefaultConnectorResponse GetDefaultConnector()
        {
            DefaultConnectorResponse response = new DefaultConnectorResponse();
            response.ReturnStatus = Run("GetDefaultConnector", delegate
            {
                RepositoryServiceSession session = GetSession();
                IRMSConfigurationReadOnly configuration = ReadConfiguration();
                string name = configuration.GetActiveDMS();

                // With no active entry, DefaultConnector stays unset and the status is still
                // RmsNoErrors.
                if (name != null)
                {
                    response.DefaultConnector = GetDmsConfiguration(session, configuration, name);
                }

                return RepositoryServiceErrorCode.RmsNoErrors;
            });
            return response;
        }

        #endregion

        #region Listings and folders

        [WebMethod(EnableSession = true)]
        public FolderDocumentListResponse ListFolders(FolderListRequest request)
        {
            FolderDocumentListResponse response = new FolderDocumentListResponse();
            response.ReturnStatus = Run("ListFolders", delegate
            {
                // Only containers are listed, down to the request's ListingLevel, and the listing
                // is paged as described at List.
                response.FolderDocument = List(request.TargetDMS, request.CurrentFolderID, ListingTypes.Containers,
                    request.ListingLevel, request.AttributesToReturn, request.Offset, request.PageSize);
                return RepositoryServiceErrorCode.RmsNoErrors;
            });
            return response;
        }

        [WebMethod(EnableSession = true)]
        public FolderDocumentListResponse ListObjects(FolderDocumentListRequest request)
        {
            FolderDocumentListResponse response = new FolderDocumentListResponse();
            response.ReturnStatus = Run("ListObjects", delegate
            {
                // DocumentOnly narrows the listing to documents; otherwise containers and
                // documents both come back. The listing is always one level deep.
                response.FolderDocument = List(request.TargetDMS, request.CurrentFolderID,
                    request.DocumentOnly ? ListingTypes.Documents : ListingTypes.All,
                    ListingLevel.First, request.AttributesToReturn, request.Offset, request.PageSize);
                return RepositoryServiceErrorCode.RmsNoErrors;
            });
            return response;
        }

        /// <summary>
        /// Creates a folder under ParentID; the reply's ObjectID is the id that CreateContainer
        /// returns.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public AddFolderResponse AddFolder(AddFolderRequest request)
        {
            AddFolderResponse response = new AddFolderResponse();
            response.ReturnStatus = Run("AddFolder", request.TargetDMS,
                connector => response.ObjectID = connector.CreateContainer(request.ParentID, request.FolderName));
            return response;
        }

        /// <summary>
        /// <para>Creates a cabinet; the request's SchemaFilePath is not used.</para>
        /// </summary>
        [WebMethod(EnableSession = true)]
        public AddFolderResponse AddCabinet(AddCabinetRequest request)
        {
            AddFolderResponse response = new AddFolderResponse();
            // The cabinet's name, description, location and indexing flag go straight to the
            // connector.
            response.ReturnStatus = Run("AddCabinet", request.TargetDMS, connector => response.ObjectID = connector.CreateCabinet(
                request.CabinetName, request.CabinetDesc, request.CabinetLocation, request.EnableContentIndexing));
            return response;
        }

        #endregion

        #region Documents and transfers

        /// <summary>
        /// <para>Stores a new document in FolderID and asks for its renditions.</para>
        /// </summary>
        [WebMethod(EnableSession = true)]
        public AddDocumentResponse AddDocument(AddDocumentRequest request)
        {
            AddDocumentResponse response = new AddDocumentResponse();
            response.ReturnStatus = Run("AddDocument", delegate
            {
                Connector connector = GetConnector(request.TargetDMS);
                // The content is read first: either the inline bytes, or the stream of the
                // finished upload named by the request's instance id.
                Document document = CreateDocument(connector, null, request.Document);
                // The attributes are taken from the request as sent; CreateDocument sets the
                // document's name from the content's Name.
                document.Attributes = RepositoryServiceHelper.ConvertToAttributeCollection(request.Attributes);

                // Overwrite is passed through. The reply's DocumentID is the id that StoreObject
                // returns, and the same id is then used for renditions.
                response.DocumentID = connector.StoreObject(document, request.FolderID, request.Overwrite);
                // The upload is freed only after StoreObject returns, because the document's
                // stream is the upload's own stream. If StoreObject throws, EndUpload is skipped
                // and the upload stays in the session until CancelTransfer or TerminateSession.
                EndUpload(request.Document);
                // The extension of the content's name, such as ".pdf" from "report.pdf", is passed
                // with the new id and this service's URL.
                RepositoryServiceHelper.GenerateRenditions(connector, Path.GetExtension(request.Document.Name), response.DocumentID, ServiceUrl);
                return RepositoryServiceErrorCode.RmsNoErrors;
            });
            return response;
        }

        /// <summary>
        /// <para>The document's content: inline, or its first chunk and the instance to fetch the
        /// rest with DownloadChunk.</para>
        /// </summary>
        [WebMethod(EnableSession = true)]
        public GetContentResponse GetDocument(GetContentRequest request)
        {
            GetContentResponse response = new GetContentResponse();
            response.ReturnStatus = Run("GetDocument", delegate
            {
                RepositoryObject repositoryObject = GetConnector(request.TargetDMS).RetrieveObject(request.DocumentID);
                // Content above the session's ChunkLimit comes back as a first chunk plus an
                // instance id, as WriteContent decides.
                response.Document = WriteContent(repositoryObject.ContentStream, repositoryObject.ActualName);
                // A chunked reply carries status RmsChunkedData, which tells the client to call
                // DownloadChunk for the rest.
                return Status(response.Document.IsChunked);
            });
            return response;
        }

        /// <summary>
        /// Replaces the content of DocumentID with the request's content, frees its upload, then
        /// asks for renditions by the extension of the content name.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public ReturnStatusType UpdateDocument(UpdateDocumentRequest request)
        {
            return Run("UpdateDocument", delegate
            {
                Connector connector = GetConnector(request.TargetDMS);
                // The document object carries the request's id, name and content stream; the
                // connector decides how the stored document changes.
                connector.UpdateObject(CreateDocument(connector, request.DocumentID, request.Document));
                EndUpload(request.Document);
                RepositoryServiceHelper.GenerateRenditions(connector, Path.GetExtension(request.Document.Name), request.DocumentID, ServiceUrl);
                return RepositoryServiceErrorCode.RmsNoErrors;
            });
        }

        /// <summary>
        /// Checks in DocumentID with the request's content and frees its upload. Unlike
        /// UpdateDocument, it requests no renditions.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public ReturnStatusType CheckinDocument(CheckinDocumentRequest request)
        {
            return Run("CheckinDocument", delegate
            {
                Connector connector = GetConnector(request.TargetDMS);
                connector.CheckinDocument(CreateDocument(connector, request.DocumentID, request.Document));
                EndUpload(request.Document);
                return RepositoryServiceErrorCode.RmsNoErrors;
            });
        }

        /// <summary>
        /// <para>Appends one chunk of an upload at offset; a chunk without an instance starts a new
        /// upload. The reply names the instance a later request passes as its content.</para>
        /// </summary>
        [WebMethod(EnableSession = true)]
        public GetContentResponse UploadChunk(DocumentContent chunk, long offset)
        {
            GetContentResponse response = new GetContentResponse();
            response.ReturnStatus = Run("UploadChunk", delegate
            {
                // Any exception other than a RepositoryServiceException is wrapped with code
                // RmsChunkedUploadException and its message. A RepositoryServiceException passes
                // through to Run unchanged.
                try
                {
                    // An empty or missing Instance starts a new upload named after the chunk;
                    // otherwise the chunk continues the upload stored under that id.
                    ChunkedUpload upload = string.IsNullOrEmpty(chunk.Instance)
                        ? new ChunkedUpload(chunk.Name).Initialize()
                        : ChunkedUpload.GetInstanceById(chunk.Instance);

                    // The chunk's bytes go to the upload at the offset the client supplies with
                    // each chunk.
                    upload.UploadChunkedData(offset, chunk.Content);

                    response.Document = new DocumentContent();
                    response.Document.Name = chunk.Name;
                    // The client must send this id as Instance with every later chunk, and in the
                    // content of the final request with IsChunked set.
                    response.Document.Instance = upload.Id;
                    response.Document.IsChunked = true;
                    // Size is the upload stream's length once this chunk is written, cast to uint.
                    response.Document.Size = (uint) upload.UploadStream.Length;
                    // Every accepted chunk answers RmsChunkedData. The upload is freed by
                    // EndUpload after the request that consumes it, by CancelTransfer or by
                    // TerminateSession.
                    return RepositoryServiceErrorCode.RmsChunkedData;
                }
                catch (Exception ex) when (!(ex is RepositoryServiceException))
                {
                    throw new RepositoryServiceException(RepositoryServiceErrorCode.RmsChunkedUploadException, ex.Message, ex);
                }
            });
            return response;
        }

        /// <summary>
        /// <para>The next chunk of a download from offset; an empty chunk ends the download and
        /// frees it.</para>
        /// </summary>
        [WebMethod(EnableSession = true)]
        public GetContentResponse DownloadChunk(string instance, long offset, int length)
        {
            GetContentResponse response = new GetContentResponse();
            response.ReturnStatus = Run("DownloadChunk", delegate
            {
                // As in UploadChunk, other exceptions are wrapped, here with code
                // RmsChunkedDownloadException.
                try
                {
                    ChunkedDownload download = ChunkedDownload.GetInstanceById(instance);

                    response.Document = new DocumentContent();
                    response.Document.Name = download.Name;
                    response.Document.Instance = instance;
                    response.Document.IsChunked = true;
                    // Up to length bytes are read, starting at offset, from the stream the
                    // download holds.
                    response.Document.Content = download.DownloadChunkedData(offset, length);
                    // BytesDownloaded is the end of this chunk, and the reply also reports it as
                    // Size. For example, offset 1,048,576 with 524,288 bytes returned gives
                    // 1,572,864.
                    download.BytesDownloaded = offset + response.Document.Content.Length;
                    response.Document.Size = (uint) download.BytesDownloaded;

                    // An empty chunk means nothing was left at offset, so the download is removed
                    // from the session and the status drops back to RmsNoErrors.
                    if (response.Document.Content.Length == 0)
                    {
                        download.RemoveFromSession();
                        return RepositoryServiceErrorCode.RmsNoErrors;
                    }

                    // A non-empty chunk keeps the download open and tells the client to call
                    // again.
                    return RepositoryServiceErrorCode.RmsChunkedData;
                }
                catch (Exception ex) when (!(ex is RepositoryServiceException))
                {
                    throw new RepositoryServiceException(RepositoryServiceErrorCode.RmsChunkedDownloadException, ex.Message, ex);
                }
            });
            return response;
        }

        /// <summary>
        /// <para>Gives up an upload or download and frees what it holds.</para>
        /// </summary>
        [WebMethod(EnableSession = true)]
        public ReturnStatusType CancelTransfer(string instance)
        {
            return Run("CancelTransfer", delegate
            {
                // The id is tried as an upload first; when that lookup gives null, the download of
                // that id is removed instead.
                object transfer = ChunkedUpload.GetInstanceById(instance);
                RemoveTransfer(transfer ?? ChunkedDownload.GetInstanceById(instance));
                return RepositoryServiceErrorCode.RmsNoErrors;
            });
        }

        /// <summary>
        /// Deletes ObjectID through the named connector; the status is RmsNoErrors unless the
        /// connector throws.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public ReturnStatusType Delete(SimpleOperationRequest request)
        {
            return Run("Delete", request.TargetDMS, connector => connector.DeleteObject(request.ObjectID));
        }

        /// <summary>
        /// Copies ObjectID into TargetContainerID with the request's Overwrite; the reply's
        /// DocumentID is the id that CopyObject returns.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public AddDocumentResponse Copy(CopyMoveObjectRequest request)
        {
            AddDocumentResponse response = new AddDocumentResponse();
            response.ReturnStatus = Run("Copy", request.TargetDMS,
                connector => response.DocumentID = connector.CopyObject(request.ObjectID, request.TargetContainerID, request.Overwrite));
            return response;
        }

        /// <summary>
        /// Moves ObjectID into TargetContainerID; the reply's DocumentID is the id that MoveObject
        /// returns.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public AddDocumentResponse Move(CopyMoveObjectRequest request)
        {
            AddDocumentResponse response = new AddDocumentResponse();
            response.ReturnStatus = Run("Move", request.TargetDMS,
                connector => response.DocumentID = connector.MoveObject(request.ObjectID, request.TargetContainerID, request.Overwrite));
            return response;
        }

        /// <summary>
        /// <para>Renames an object; the reply holds its id afterwards, which some repositories
        /// change.</para>
        /// </summary>
        [WebMethod(EnableSession = true)]
        public AddDocumentResponse Rename(RenameObjectRequest request)
        {
            AddDocumentResponse response = new AddDocumentResponse();
            response.ReturnStatus = Run("Rename", request.TargetDMS,
                connector => response.DocumentID = connector.RenameObject(request.ObjectID, request.ObjectName));
            return response;
        }

        #endregion

        #region Attributes and locks

        /// <summary>
        /// <para>The requested attributes of an object (all of them when none are named).</para>
        /// </summary>
        [WebMethod(EnableSession = true)]
        public ObjectAttributes GetAttributes(AttributesRequest request)
        {
            ObjectAttributes response = new ObjectAttributes();
            response.ReturnStatus = Run("GetAttributes", delegate
            {
                // The requested attribute entries are converted to the collection the connector
                // receives with the object id.
                AttributeCollection attributes = GetConnector(request.TargetDMS).GetObjectAttributes(request.ObjectID,
                    RepositoryServiceHelper.ConvertToAttributeCollection(request.AttributesToReturn));
                // The connector's collection is turned into the reply list together with the
                // requested entries; ListAttributes passes null here instead.
                response.Attributes = RepositoryServiceHelper.GetObjectAttributeList(attributes, request.AttributesToReturn);
                // OBJECT_ID echoes the request's id rather than a value read from the repository.
                response.OBJECT_ID = request.ObjectID;
                return RepositoryServiceErrorCode.RmsNoErrors;
            });
            return response;
        }

        /// <summary>
        /// Here AttributesToReturn carries the names and values to write on ObjectID.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public ReturnStatusType SetAttributes(AttributesRequest request)
        {
            return Run("SetAttributes", request.TargetDMS, connector => connector.SetObjectAttributes(request.ObjectID,
                RepositoryServiceHelper.ConvertToAttributeCollection(request.AttributesToReturn)));
        }

        /// <summary>
        /// The same as SetAttributes, except the entries go to AddObjectAttributes.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public ReturnStatusType AddDocumentAttributes(AttributesRequest request)
        {
            return Run("AddDocumentAttributes", request.TargetDMS, connector => connector.AddObjectAttributes(request.ObjectID,
                RepositoryServiceHelper.ConvertToAttributeCollection(request.AttributesToReturn)));
        }

        /// <summary>
        /// Lists the document attributes the repository supports for ObjectID; ListAttributes
        /// passes no filter list.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public ObjectAttributes GetSupportedDocumentAttributes(SimpleOperationRequest request)
        {
            return ListAttributes("GetSupportedDocumentAttributes", request,
                connector => connector.GetSupportedDocumentAttributes(request.ObjectID));
        }

        [WebMethod(EnableSession = true)]
        public ObjectAttributes GetSupportedContainerAttributes(SimpleOperationRequest request)
        {
            return ListAttributes("GetSupportedContainerAttributes", request,
                connector => connector.GetSupportedContainerAttributes(request.ObjectID));
        }

        [WebMethod(EnableSession = true)]
        public ObjectAttributes GetUnsupportedStandardAttributes(SimpleOperationRequest request)
        {
            return ListAttributes("GetUnsupportedStandardAttributes", request,
                connector => connector.GetUnsupportedStandardAttributes(request.ObjectID));
        }

        /// <summary>
        /// Locks ObjectID through the named connector; UnlockDocument below makes the reverse call.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public ReturnStatusType LockDocument(SimpleOperationRequest request)
        {
            return Run("LockDocument", request.TargetDMS, connector => connector.LockDocument(request.ObjectID));
        }

        [WebMethod(EnableSession = true)]
        public ReturnStatusType UnlockDocument(SimpleOperationRequest request)
        {
            return Run("UnlockDocument", request.TargetDMS, connector => connector.UnlockDocument(request.ObjectID));
        }

        /// <summary>
        /// Sets the catalog-ready attribute of ObjectID to the true constant; SetOffCatalogReady
        /// writes the false constant the same way.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public ReturnStatusType SetCatalogReady(SimpleOperationRequest request)
        {
            return Run("SetCatalogReady", request.TargetDMS, connector => connector.SetObjectAttributes(request.ObjectID,
                CatalogReady(RepositoryServiceConstants.AttributeBooleanValueTrue)));
        }

        [WebMethod(EnableSession = true)]
        public ReturnStatusType SetOffCatalogReady(SimpleOperationRequest request)
        {
            return Run("SetOffCatalogReady", request.TargetDMS, connector => connector.SetObjectAttributes(request.ObjectID,
                CatalogReady(RepositoryServiceConstants.AttributeBooleanValueFalse)));
        }

        #endregion

        #region Print instructions

        /// <summary>
        /// <para>Names and types of a document's print instructions, without content.</para>
        /// </summary>
        [WebMethod(EnableSession = true)]
        public PrintInstructionListResponse ListPrintInstructions(SimpleOperationRequest request)
        {
            PrintInstructionListResponse response = new PrintInstructionListResponse();
            response.ReturnStatus = Run("ListPrintInstructions", delegate
            {
                // DocumentID is set before any step that can fail, so it is present even with an
                // error status.
                response.DocumentID = request.ObjectID;
                // All types are requested without content, so nothing is chunked and the status is
                // RmsNoErrors.
                response.PrintInstructionInfos = GetPrintInstructionInfos(GetConnector(request.TargetDMS), request.ObjectID,
                    PrintInstructionTypes.All, false);
                return RepositoryServiceErrorCode.RmsNoErrors;
            });
            return response;
        }

        /// <summary>
        /// <para>The document's print instructions of the requested types, with content.</para>
        /// </summary>
        [WebMethod(EnableSession = true)]
        public PrintInstructionListResponse GetPrintInstruction(PrintInstructionRequest request)
        {
            PrintInstructionListResponse response = new PrintInstructionListResponse();
            response.ReturnStatus = Run("GetPrintInstruction", delegate
            {
                response.DocumentID = request.DocumentID;
                // Only the types in JobTicketType are fetched, and their content goes through
                // WriteContent.
                response.PrintInstructionInfos = GetPrintInstructionInfos(GetConnector(request.TargetDMS), request.DocumentID,
                    request.JobTicketType, true);

                bool chunked = false;

                // One instruction over ChunkLimit is enough: with three instructions of which one
                // is chunked, the status is RmsChunkedData, and that instruction's instance is
                // fetched with DownloadChunk.
                foreach (PrintInstructionInfo info in response.PrintInstructionInfos)
                {
                    chunked |= info.Document.IsChunked;
                }

                return Status(chunked);
            });
            return response;
        }

        /// <summary>
        /// <para>Adds one print instruction of a single type to a document; a JDF ticket is refused
        /// on an RDO or RDT document.</para>
        /// </summary>
        [WebMethod(EnableSession = true)]
        public ReturnStatusType AddPrintInstruction(PrintInstructionRequest request)
        {
            return Run("AddPrintInstruction", delegate
            {
                Connector connector = GetConnector(request.TargetDMS);

                // IsSingleType accepts exactly one set bit, so 0 or a value with two or more bits
                // set is refused.
                if (!IsSingleType((uint) request.JobTicketType))
                {
                    throw Error(RepositoryServiceErrorCode.RmsInvalidPrintInstructionType);
                }

                // Only a JDF ticket triggers the extra lookup of the document's name attribute.
                if (request.JobTicketType == PrintInstructionTypes.Jdf)
                {
                    AttributeEntry nameEntry = new AttributeEntry();
                    nameEntry.ActualName = RepositoryServiceConstants.AttributeName;
                    AttributeCollection names = new AttributeCollection();
                    names.Add(nameEntry);

                    // The extension comes from the name attribute's value, for example ".RDO" from
                    // "job.RDO".
                    string extension = Path.GetExtension(connector.GetObjectAttributes(request.DocumentID, names)[nameEntry.ActualName].Value);

                    // The comparison ignores case, so ".rdo", ".RDO" and ".Rdt" all cause the
                    // ticket to be refused.
                    if (string.Compare(extension, RepositoryServiceConstants.FileTypeRdo, true, CultureInfo.InvariantCulture) == 0 ||
                        string.Compare(extension, RepositoryServiceConstants.FileTypeRdt, true, CultureInfo.InvariantCulture) == 0)
                    {
                        throw Error(RepositoryServiceErrorCode.RmsCannotAddJdfToRdo);
                    }
                }

                // The instruction takes the content's name and the single requested type.
                PrintInstructionsEntry entry = new PrintInstructionsEntry();
                entry.PrintInstructionsName = request.Document.Name;
                entry.PrintInstructionsType = request.JobTicketType;
                entry.PrintInstructionsStream = ReadContent(request.Document);

                // Overwrite is passed through. The upload is freed only after the connector has
                // taken its stream.
                connector.AddPrintInstructionsToDocument(request.DocumentID, entry, request.Overwrite);
                EndUpload(request.Document);
                return RepositoryServiceErrorCode.RmsNoErrors;
            });
        }

        [WebMethod(EnableSession = true)]
        public ReturnStatusType DeletePrintInstruction(PrintInstructionRequest request)
        {
            // A request without Document passes a null name, which leaves it to the connector to
            // decide which instructions of the type are removed.
            return Run("DeletePrintInstruction", request.TargetDMS, connector => connector.DeletePrintInstructionsFromDocument(
                request.DocumentID, request.JobTicketType, request.Document?.Name));
        }

        #endregion

        #region Renditions and catalog

        /// <summary>
        /// <para>Names and types of a document's renditions, without content.</para>
        /// </summary>
        [WebMethod(EnableSession = true)]
        public RenditionListResponse ListRenditions(SimpleOperationRequest request)
        {
            RenditionListResponse response = new RenditionListResponse();
            response.ReturnStatus = Run("ListRenditions", delegate
            {
                // Renditions of every type are requested, without content.
                RenditionCollection renditions = GetConnector(request.TargetDMS).RetrieveDocumentRenditions(request.ObjectID, RenditionTypes.All, false);
                ArrayList infos = new ArrayList();

                // A null collection from the connector is treated as empty and gives an empty
                // array instead of an error; each DictionaryEntry's Value is the RenditionEntry.
                foreach (DictionaryEntry item in renditions ?? new RenditionCollection())
                {
                    RenditionEntry entry = (RenditionEntry) item.Value;
                    RenditionInfo info = new RenditionInfo();
                    info.Document = new DocumentContent();
                    info.Document.Name = entry.RenditionName;
                    info.RenditionType = entry.RenditionType;
                    infos.Add(info);
                }

                response.DocumentID = request.ObjectID;
                // ToArray with the element type gives a RenditionInfo[] rather than an object[].
                response.RenditionInfos = (RenditionInfo[]) infos.ToArray(typeof(RenditionInfo));
                return RepositoryServiceErrorCode.RmsNoErrors;
            });
            return response;
        }

        /// <summary>
        /// <para>One rendition of the requested type with content: the one named by the request's
        /// document, else the first. A printable rendition comes with the document's print
        /// instruction list.</para>
        /// </summary>
        [WebMethod(EnableSession = true)]
        public RenditionInfoResponse GetRendition(RenditionRequest request)
        {
            RenditionInfoResponse response = new RenditionInfoResponse();
            response.ReturnStatus = Run("GetRendition", delegate
            {
                Connector connector = GetConnector(request.TargetDMS);
                // Content is requested here, unlike in ListRenditions.
                RenditionCollection renditions = connector.RetrieveDocumentRenditions(request.DocumentID, request.RenditionType, true);
                RenditionEntry found = null;

                foreach (DictionaryEntry item in renditions ?? new RenditionCollection())
                {
                    RenditionEntry entry = (RenditionEntry) item.Value;

                    // The first entry is taken, then replaced by each entry whose name equals the
                    // request's document name. With renditions A, B and C and a request naming B,
                    // found goes from A to B; if several entries match, the last one wins, and
                    // without a document the first entry stays.
                    if (found == null || (request.Document != null && entry.RenditionName == request.Document.Name))
                    {
                        found = entry;
                    }
                }

                // An empty or null collection leaves nothing found and ends in RmsNoDocuments.
                if (found == null)
                {
                    throw Error(RepositoryServiceErrorCode.RmsNoDocuments);
                }

                response.Rendition = new RenditionInfo();
                response.Rendition.RenditionType = found.RenditionType;
                // The chosen rendition's stream goes through WriteContent, so a large one comes
                // back chunked.
                response.Rendition.Document = WriteContent(found.RenditionStream, found.RenditionName);

                // Print instructions are listed only for Printable requests, by name and type and
                // without content.
                if (request.RenditionType == RenditionTypes.Printable)
                {
                    response.PrintInstructionInfos = GetPrintInstructionInfos(connector, request.DocumentID, PrintInstructionTypes.All, false);
                }

                // Only the rendition's content decides the status, since the listed instructions
                // carry no content.
                return Status(response.Rendition.Document.IsChunked);
            });
            return response;
        }

        /// <summary>
        /// Adds one rendition of a single type to DocumentID from the request's content, whether
        /// inline or uploaded, then frees the upload.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public ReturnStatusType AddRendition(RenditionRequest request)
        {
            return Run("AddRendition", delegate
            {
                Connector connector = GetConnector(request.TargetDMS);

                // The same one-bit rule applies as for print instruction types.
                if (!IsSingleType((uint) request.RenditionType))
                {
                    throw Error(RepositoryServiceErrorCode.RmsInvalidRenditionType);
                }

                RenditionEntry entry = new RenditionEntry();
                entry.RenditionType = request.RenditionType;
                entry.RenditionName = request.Document.Name;
                entry.RenditionStream = ReadContent(request.Document);

                connector.AddDocumentRendition(request.DocumentID, entry, request.Overwrite);
                EndUpload(request.Document);
                return RepositoryServiceErrorCode.RmsNoErrors;
            });
        }

        [WebMethod(EnableSession = true)]
        public ReturnStatusType DeleteRendition(RenditionRequest request)
        {
            // A request without Document passes a null name to the connector.
            return Run("DeleteRendition", request.TargetDMS,
                connector => connector.DeleteDocumentRendition(request.DocumentID, request.RenditionType, request.Document?.Name));
        }

        /// <summary>
        /// <para>The catalog of a container: an item per entry, then the requested thumbnails and
        /// viewable renditions, named by each item's InternalCatalogId.</para>
        /// </summary>
        [WebMethod(EnableSession = true)]
        public CatalogResponse GetCatalog(CatalogRequest request)
        {
            CatalogResponse response = new CatalogResponse();
            response.ReturnStatus = Run("GetCatalog", delegate
            {
                RepositoryServiceSession session = GetSession();
                Connector connector = GetConnector(request.TargetDMS);
                // The page check runs after the connector lookup, so an unknown connector is
                // reported before a bad page.
                CheckPage(request.Offset, request.PageSize);

                AttributeCollection attributes = request.AttributesToReturn == null ? null
                    : RepositoryServiceHelper.ConvertToAttributeCollection(request.AttributesToReturn);
                // PageSize 0 fetches the whole catalog; a positive PageSize fetches a page of that
                // size from Offset.
                IList catalog = request.PageSize > 0
                    ? connector.GetCatalog(request.ObjectID, attributes, request.Offset, request.PageSize)
                    : connector.GetCatalog(request.ObjectID, attributes);

                // The items come first: they give each listing the id that names its renditions.
                response.Items = RepositoryServiceHelper.GetCatalogItems(connector, request, catalog);
                // The helper receives the session's ChunkLimit and uses it to decide, for each
                // rendition, between inline and chunked content.
                response.RenditionInfos = RepositoryServiceHelper.GetCatalogRenditions(connector, request, catalog, session.ChunkLimit);
                response.ConnectorType = connector.Type;

                bool chunked = false;

                // As for print instructions, one chunked rendition makes the whole reply
                // RmsChunkedData.
                foreach (RenditionInfo info in response.RenditionInfos)
                {
                    chunked |= info.Document.IsChunked;
                }

                return Status(chunked);
            });
            return response;
        }

        #endregion

        #region Implementation

        /// <summary>
        /// <para>Runs the work of a web method and builds its status: the code the work returns,
        /// or the exception it throws.</para>
        /// </summary>
        private ReturnStatusType Run(string method, Func<RepositoryServiceErrorCode> work)
        {
            // Entry and exit traces are logged under the method name passed in.
            CommonLogger.TraceEntry(ClassName, method);

            try
            {
                // The code the work returns, such as RmsChunkedData, becomes the status and is not
                // treated as an error here.
                return RepositoryServiceHelper.BuildReturnStatus(work());
            }
            catch (Exception ex)
            {
                // Every exception, whether a RepositoryServiceException with its own code or any
                // other kind, is turned into a status carrying the method name, so none leaves the
                // web method.
                return RepositoryServiceHelper.BuildReturnStatus(method, ex);
            }
            finally
            {
                // This sits in finally, so the exit trace is written on either outcome.
                CommonLogger.TraceExit(ClassName, method);
            }
        }

        /// <summary>
        /// <para>Runs work with the session's logged-in connector of that name; the status is
        /// RmsNoErrors unless the work throws.</para>
        /// </summary>
        private ReturnStatusType Run(string method, string targetDms, Action<Connector> work)
        {
            // Errors from GetConnector and from the work both reach Run's handler, because both
            // run inside the delegate.
            return Run(method, delegate
            {
                work(GetConnector(targetDms));
                return RepositoryServiceErrorCode.RmsNoErrors;
            });
        }

        /// <summary>
        /// <para>An exception of the code carrying its localized text, formatted with the
        /// arguments.</para>
        /// </summary>
        private static RepositoryServiceException Error(RepositoryServiceErrorCode code, params object[] args)
        {
            // The localized text is looked up by the code's enum name, and the arguments then fill
            // its placeholders using the current culture.
            Strings stringsHelper = new Strings();
            return new RepositoryServiceException(code,
                string.Format(CultureInfo.CurrentCulture, stringsHelper.GetError(code.ToString()), args));
        }

        /// <summary>
        /// Maps a chunked reply to RmsChunkedData and any other reply to RmsNoErrors.
        /// </summary>
        private static RepositoryServiceErrorCode Status(bool chunked)
        {
            return chunked ? RepositoryServiceErrorCode.RmsChunkedData : RepositoryServiceErrorCode.RmsNoErrors;
        }

        private static bool IsSingleType(uint type)
        {
            // A power of two has exactly one bit set. For example, 4 gives 4 & 3 = 0 and passes, 6
            // gives 6 & 5 = 4 and fails, and 0 is refused by the first test.
            return type != 0 && (type & (type - 1)) == 0;
        }

        /// <summary>
        /// <para>The session state that Global.Session_Start made for this session.</para>
        /// </summary>
        private RepositoryServiceSession GetSession()
        {
            // The state is stored under the key "RepositoryServiceSession"; a missing entry and
            // one of another type both read as null.
            RepositoryServiceSession session = Session["RepositoryServiceSession"] as RepositoryServiceSession;

            if (session == null)
            {
                // Without that state the request fails with RmsSessionExpired, which Run turns
                // into the status.
                throw Error(RepositoryServiceErrorCode.RmsSessionExpired);
            }

            return session;
        }

        /// <summary>
        /// <para>The session's logged-in connector of that name.</para>
        /// </summary>
        private Connector GetConnector(string targetDms)
        {
            // Passes true as the helper's last argument, unlike IsAuthenticated and Disconnect,
            // which pass false.
            return RepositoryServiceHelper.GetConnector(GetSession().ConnectorList, targetDms, true);
        }

        /// <summary>
        /// <para>The URL of this service, handed to the conversion service to fetch documents.</para>
        /// </summary>
        private string ServiceUrl
        {
            // The current request's URL cut after the path: scheme, host, port and path remain,
            // and any query is dropped.
            get { return Context.Request.Url.GetLeftPart(UriPartial.Path); }
        }

        /// <summary>
        /// Builds a new configuration object on each call and calls UpdateRMSConfiguration on it
        /// before returning it.
        /// </summary>
        private static IRMSConfigurationReadOnly ReadConfiguration()
        {
            IRMSConfigurationReadOnly configuration = RMSConfigurationReadOnly.CreateConfiguration();

            try
            {
                configuration.UpdateRMSConfiguration();
            }
            catch (Exception ex)
            {
                Strings stringsHelper = new Strings();
                // Any failure while reading, whatever its cause, becomes
                // RmsConfigurationFileNotFound, with the original exception kept as the inner one.
                throw new RepositoryServiceException(RepositoryServiceErrorCode.RmsConfigurationFileNotFound,
                    stringsHelper.GetError(RepositoryServiceErrorCode.RmsConfigurationFileNotFound.ToString()), ex);
            }

            return configuration;
        }

        /// <summary>
        /// <para>A configured repository's type; the configuration's FileSystem is the connectors'
        /// Filesystem.</para>
        /// </summary>
        private static DmsType GetDmsType(IRMSConfigurationReadOnly configuration, string name)
        {
            // Enum.Parse with ignoreCase true is what lets differently cased names match. A name
            // that matches no member throws ArgumentException, which the calling web method's Run
            // reports.
            return (DmsType) Enum.Parse(typeof(DmsType), configuration.GetDMSType(name), true);
        }

        /// <summary>
        /// <para>A setting of RMSConfig.xml; null where the repository type has no such
        /// setting.</para>
        /// </summary>
        private static string Setting(IRMSConfigurationReadOnly configuration, string pathToSetting)
        {
            try
            {
                // The indexer is tried directly, and any exception it throws for an absent path is
                // swallowed.
                return configuration[pathToSetting];
            }
            catch (Exception)
            {
                // Callers read null as absent: numeric settings then default to 0, and a URL stays
                // null.
                return null;
            }
        }

        /// <summary>
        /// Describes one configured repository for the listing replies: its name, its type, its
        /// server URL or name, and the version of a matching session connector.
        /// </summary>
        private static DMSConfigurationType GetDmsConfiguration(RepositoryServiceSession session, IRMSConfigurationReadOnly configuration, string name)
        {
            DMSConfigurationType dms = new DMSConfigurationType();
            dms.Name = name;
            dms.Type = GetDmsType(configuration, name);
            dms.URL = Setting(configuration, name + (dms.Type == DmsType.SharePoint ? PathToSetting.serverURL : PathToSetting.serverName));
            // Enabled is always true for a configured entry.
            dms.Enabled = true;

            // Version comes from a session connector of the same name. If none is connected it
            // stays unset, and if several match, the last one wins.
            foreach (Connector connector in session.ConnectorList)
            {
                if (connector.Name == name)
                {
                    dms.Version = connector.Version;
                }
            }

            return dms;
        }

        /// <summary>
        /// <para>Creates a connector of the type, logs it in and makes it the session's active
        /// connector under the name.</para>
        /// </summary>
        private static string Connect(RepositoryServiceSession session, DmsType type, string name, string userName, string password,
            string domain, string server, uint serverPort, Rms.Net.NetworkSettings networkSettings)
        {
            // A name that is already logged in is refused. A connector of that name that is no
            // longer authenticated does not block the login and is replaced further down.
            foreach (Connector connected in session.ConnectorList)
            {
                if (connected.Name == name && connected.IsAuthenticated)
                {
                    throw Error(RepositoryServiceErrorCode.RmsConnectorAlreadyInUse);
                }
            }

            // A null result from the factory selects one of the errors below.
            Connector connector = ConnectorFactory.Instance.CreateConnector(type, name);

            // Each listed type has its own missing-connector error; any other value of type gives
            // RmsUnsupportedConnectorType.
            if (connector == null)
            {
                switch (type)
                {
                    case DmsType.DocumentLibrary:
                        throw Error(RepositoryServiceErrorCode.RmsMissingXdlConnector);
                    case DmsType.DocuShare:
                        throw Error(RepositoryServiceErrorCode.RmsMissingDocuShareConnector);
                    case DmsType.SharePoint:
                        throw Error(RepositoryServiceErrorCode.RmsMissingSharePointConnector);
                    case DmsType.Filesystem:
                        throw Error(RepositoryServiceErrorCode.RmsMissingFileSystemConnector);
                    case DmsType.Documentum:
                        throw Error(RepositoryServiceErrorCode.RmsMissingDocumentumConnector);
                    case DmsType.WebDav:
                        throw Error(RepositoryServiceErrorCode.RmsMissingWebDavConnector);
                    default:
                        throw Error(RepositoryServiceErrorCode.RmsUnsupportedConnectorType);
                }
            }

            // A DocuShare server is addressed by its URL.
            if (type == DmsType.DocuShare && server != null && server.IndexOf("://", StringComparison.Ordinal) < 0)
            {
                server = "http://" + server + ":" + serverPort.ToString(CultureInfo.InvariantCulture);
            }

            // The connector supplies its own credentials object, which is filled from the
            // arguments.
            Rms.Security.ICredentials credentials = connector.CreateCredentialsInstance();
            credentials.Domain = domain;
            credentials.UserName = userName;
            credentials.Password = password;
            credentials.Server = server;
            credentials.ServerPort = serverPort;

            // An I/O timeout of 0, whether from an empty setting or from the request, is replaced
            // by NetworkSettings.DefaultIOTimeout before login.
            if (networkSettings.IOTimeout == 0)
            {
                networkSettings.IOTimeout = Rms.Net.NetworkSettings.DefaultIOTimeout;
            }

            // Login happens before the session list is touched, so a failed login leaves earlier
            // connectors in place.
            connector.AuthenticateUser(credentials, networkSettings);

            // Returning without throwing is not enough: the connector must also report itself
            // authenticated.
            if (!connector.IsAuthenticated)
            {
                throw Error(RepositoryServiceErrorCode.RmsNotAuthenticated);
            }

            // A connector of that name left from an earlier login is replaced.
            for (int counter = session.ConnectorList.Count - 1; counter >= 0; counter--)
            {
                // The loop runs from the end, so RemoveAt does not shift entries that are still to
                // be checked.
                if (((Connector) session.ConnectorList[counter]).Name == name)
                {
                    session.ConnectorList.RemoveAt(counter);
                }
            }

            // The new connector becomes the active one, and the user name is recorded as the
            // session's current user.
            session.ConnectorList.Add(connector);
            session.ActiveConnector = connector;
            session.CurrentUser = userName;
            return connector.Name;
        }

        /// <summary>
        /// Rejects a negative offset or page size with RmsInvalidPageBasedRequest. Zero is allowed
        /// for both, and a page size of zero means an unpaged listing.
        /// </summary>
        private static void CheckPage(int offset, int pageSize)
        {
            if (offset < 0 || pageSize < 0)
            {
                throw Error(RepositoryServiceErrorCode.RmsInvalidPageBasedRequest);
            }
        }

        /// <summary>
        /// <para>A listing of a container, as FolderDocumentTypes with the requested
        /// attributes.</para>
        /// </summary>
        private FolderDocumentType[] List(string targetDms, string folderId, ListingTypes types, ListingLevel level,
            AttributeEntry[] attributesToReturn, int offset, int pageSize)
        {
            Connector connector = GetConnector(targetDms);
            CheckPage(offset, pageSize);

            // When no attributes are requested, null is passed to the connector and to
            // GetFolderDocumentList.
            AttributeCollection attributes = attributesToReturn == null ? null
                : RepositoryServiceHelper.ConvertToAttributeCollection(attributesToReturn);
            // For example, Offset 40 with PageSize 20 asks the connector for a page of 20 from
            // offset 40, while PageSize 0 ignores Offset and lists everything.
            IList listing = pageSize > 0
                ? connector.ListObjects(folderId, types, level, attributes, offset, pageSize)
                : connector.ListObjects(folderId, types, level, attributes);

            return RepositoryServiceHelper.GetFolderDocumentList(listing, attributesToReturn);
        }

        /// <summary>
        /// <para>The reply of an operation that lists attributes of the request's object.</para>
        /// </summary>
        private ObjectAttributes ListAttributes(string method, SimpleOperationRequest request, Func<Connector, AttributeCollection> list)
        {
            ObjectAttributes response = new ObjectAttributes();
            response.ReturnStatus = Run(method, request.TargetDMS, delegate(Connector connector)
            {
                // The connector's collection is converted with null as the requested list, whereas
                // GetAttributes passes the request's entries.
                response.Attributes = RepositoryServiceHelper.GetObjectAttributeList(list(connector), null);
                response.OBJECT_ID = request.ObjectID;
            });
            return response;
        }

        /// <summary>
        /// Builds the one-entry collection that SetCatalogReady and SetOffCatalogReady write: the
        /// catalog-ready attribute as an editable Boolean holding the given string value.
        /// </summary>
        private static AttributeCollection CatalogReady(string value)
        {
            AttributeEntry catalogReady = new AttributeEntry();
            catalogReady.ActualName = RepositoryServiceConstants.AttributeCatalogReady;
            catalogReady.Value = value;
            catalogReady.Type = AttributeType.Boolean;
            catalogReady.Editable = true;

            AttributeCollection attributes = new AttributeCollection();
            attributes.Add(catalogReady);
            return attributes;
        }

        /// <summary>
        /// <para>A document object of the connector holding the request's content, for storing
        /// (id null) or for updating the document with that id.</para>
        /// </summary>
        private Document CreateDocument(Connector connector, string id, DocumentContent content)
        {
            // The connector creates the document object, which is then filled here.
            Document document = connector.CreateDocument();

            // Only updates and check-ins pass an id; for a new document, the ID the connector set
            // is kept.
            if (id != null)
            {
                document.ID = id;
            }

            document.ActualName = content.Name;
            // ReadContent throws RmsNoDocumentContent when there is neither inline content nor an
            // upload.
            document.ContentStream = ReadContent(content);
            return document;
        }

        /// <summary>
        /// <para>The content a request carries: inline, or the file of the finished upload it
        /// names, read from its start.</para>
        /// </summary>
        private Stream ReadContent(DocumentContent content)
        {
            if (content != null && content.IsChunked)
            {
                // The upload must exist under the content's Instance, and its stream is handed
                // over as it is rather than copied.
                Stream stream = ChunkedUpload.GetInstanceById(content.Instance).UploadStream;
                // The stream is rewound to byte 0, so the connector reads the whole upload
                // whatever position the chunk writes left it at.
                stream.Seek(0, SeekOrigin.Begin);
                return stream;
            }

            // A null content or a null byte array is refused, while an empty byte array passes and
            // gives an empty stream.
            if (content == null || content.Content == null)
            {
                throw Error(RepositoryServiceErrorCode.RmsNoDocumentContent);
            }

            // A MemoryStream over the request's bytes.
            return new MemoryStream(content.Content);
        }

        /// <summary>
        /// <para>Frees the upload a request's content named, once the connector has read it.</para>
        /// </summary>
        private void EndUpload(DocumentContent content)
        {
            // Inline content needs nothing freed. Chunked content has its upload removed, and by
            // now the connector has already read its stream.
            if (content.IsChunked)
            {
                ChunkedUpload.GetInstanceById(content.Instance).RemoveFromSession();
            }
        }

        /// <summary>
        /// Removes either kind of transfer from the session; anything that is not a ChunkedUpload
        /// is treated as a ChunkedDownload.
        /// </summary>
        private static void RemoveTransfer(object transfer)
        {
            ChunkedUpload upload = transfer as ChunkedUpload;

            if (upload != null)
            {
                upload.RemoveFromSession();
            }
            else
            {
                ((ChunkedDownload) transfer).RemoveFromSession();
            }
        }

        /// <summary>
        /// <para>Content for the reply: inline up to the session's ChunkLimit, else its first chunk
        /// and the instance of a download holding the stream.</para>
        /// </summary>
        private DocumentContent WriteContent(Stream stream, string name)
        {
            // ChunkLimit comes from this request's session state, so an expired session fails
            // here.
            long chunkLimit = GetSession().ChunkLimit;
            DocumentContent content = new DocumentContent();
            content.Name = name;
            // Size is the full stream length even when only the first chunk is sent, so the client
            // knows how much remains to fetch.
            content.Size = (uint) stream.Length;

            // A stream of exactly ChunkLimit bytes still goes inline: with a limit of 1,048,576, a
            // stream of 1,048,576 bytes is inline and one of 1,048,577 is chunked.
            if (stream.Length <= chunkLimit)
            {
                content.Content = new byte[stream.Length];

                // Read may return fewer bytes than asked, so it is repeated until the buffer is
                // full or a read returns 0. got starts at 1 only so that the first pass runs.
                for (int read = 0, got = 1; read < content.Content.Length && got > 0; read += got)
                {
                    got = stream.Read(content.Content, read, content.Content.Length - read);
                }

                // Inline content has been fully copied, so the stream is closed here; a chunked
                // stream stays open inside the download.
                stream.Close();
            }
            else
            {
                // The download keeps the stream, and DownloadChunk finds it again by its Id.
                ChunkedDownload download = new ChunkedDownload(stream, name).Initialize();
                content.IsChunked = true;
                content.Instance = download.Id;
                // The first chunk, up to ChunkLimit bytes from offset 0, goes out with this reply,
                // and DownloadChunk serves the rest.
                content.Content = download.DownloadChunkedData(0, (int) chunkLimit);
            }

            return content;
        }

        /// <summary>
        /// Turns the connector's print instruction collection into reply entries, either with
        /// content through WriteContent or with names only.
        /// </summary>
        private PrintInstructionInfo[] GetPrintInstructionInfos(Connector connector, string documentId, PrintInstructionTypes types, bool retrieveContent)
        {
            PrintInstructionsCollection printInstructions = connector.RetrieveDocumentPrintInstructions(documentId, types, retrieveContent);
            ArrayList infos = new ArrayList();

            // A null collection counts as empty; each DictionaryEntry's Value is the
            // PrintInstructionsEntry.
            foreach (DictionaryEntry item in printInstructions ?? new PrintInstructionsCollection())
            {
                PrintInstructionsEntry entry = (PrintInstructionsEntry) item.Value;
                PrintInstructionInfo info = new PrintInstructionInfo();
                info.PrintInstructionType = entry.PrintInstructionsType;

                // With content, each instruction passes through WriteContent and may come back
                // chunked; without it, only the name and type are filled.
                if (retrieveContent)
                {
                    info.Document = WriteContent(entry.PrintInstructionsStream, entry.PrintInstructionsName);
                }
                else
                {
                    info.Document = new DocumentContent();
                    info.Document.Name = entry.PrintInstructionsName;
                }

                infos.Add(info);
            }

            // ToArray with the element type yields a PrintInstructionInfo[] rather than an
            // object[].
            return (PrintInstructionInfo[]) infos.ToArray(typeof(PrintInstructionInfo));
        }

        #endregion
    }
}
