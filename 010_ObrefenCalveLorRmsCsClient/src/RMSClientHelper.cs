using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Web.Services.Protocols;
using obrefen.dgpcmncs.core.diagnostics;
using obrefen.dgpcmncs.core.tools;

namespace Obrefen.CalveLor.Rms.CsClient
{
/// <summary>
/// Turns each client call into operations of the repository service. One proxy with one cookie
/// container lives as long as the helper, so the server keeps its session (and the connectors
/// logged in through it) between calls. Server failures come out as ServerException, failures on
/// this side as ClientException.
/// </summary>
public class RMSClientHelper : IDisposable
{
	private const string DefaultServerURL = "http://localhost:8090/RepositoryService.asmx";
	private const string ServerListFile = "RMSServerList.properties";
	private const string DefaultServerKey = "DEFAULT_SERVER";

	/// <summary>
	/// Files above this size, and every piece of them, travel as separate chunks; the service
	/// uses the same limit.
	/// </summary>
	private const int ChunkSize = 4000000;

	private RepositoryService proxy = new RepositoryService();
	private string currentDMS;

	public RMSClientHelper()
	{
		proxy.Url = DefaultServerURL;
		proxy.CookieContainer = new CookieContainer();
	}

	public void Dispose()
	{
		proxy.Dispose();
	}

	//******************************** Server, transport and session ********************************

	/// <summary>
	/// Takes DEFAULT_SERVER from RMSServerList.properties in the install folder; the local server
	/// when the file, the key or the install folder is missing or the value is no server URL.
	/// </summary>
	public void SetDefaultServerURL()
	{
		string url = DefaultServerURL;
		try
		{
			Properties serverList = new Properties();
			serverList.Load(Path.Combine(Config.GetInstallationDirectory(), ServerListFile));
			string value = serverList.GetProperty(DefaultServerKey);
			if (IsServerURL(value))
			{
				url = value;
			}
		}
		catch (Exception e)
		{
			CommonLogger.LogDebug("RMSClientHelper.SetDefaultServerURL: " + e.Message + "; using " + url);
		}
		proxy.Url = url;
	}

	public void SetServerURL(string url)
	{
		if (!IsServerURL(url))
		{
			throw new ClientException(ErrorCode.INVALID_ARGUMENT, "The server URL must be an absolute http or https URL: " + url);
		}
		proxy.Url = url;
	}

	/// <summary>
	/// Points the helper at another server; its session starts afresh.
	/// </summary>
	public void ChangeServerURL(string url)
	{
		SetServerURL(url);
		proxy.CookieContainer = new CookieContainer();
	}

	/// <summary>
	/// A null or empty address sends the requests directly, without any proxy.
	/// </summary>
	public void SetProxy(string address, bool bypassOnLocal)
	{
		proxy.Proxy = string.IsNullOrEmpty(address) ? new WebProxy() : new WebProxy(address, bypassOnLocal);
	}

	/// <summary>
	/// The timeout of each request, in milliseconds (-1 waits forever).
	/// </summary>
	public void SetIOTimeout(int timeout)
	{
		if (timeout < -1)
		{
			throw new ClientException(ErrorCode.INVALID_ARGUMENT, "The timeout must be -1 or a number of milliseconds: " + timeout);
		}
		proxy.Timeout = timeout;
	}

	/// <summary>
	/// The repository connection (its name in the service's configuration) every request targets.
	/// </summary>
	public string CurrentDMS
	{
		get { return currentDMS; }
		set { currentDMS = value; }
	}

	public string RepositoryServiceVersion
	{
		get { return Call(() => proxy.RepositoryServiceVersion()); }
	}

	/// <summary>
	/// Logs in to CurrentDMS, or to the server's default connection when none is set.
	/// </summary>
	public void AuthenticateUser(string user, string pwd, string domain)
	{
		if (string.IsNullOrEmpty(currentDMS))
		{
			currentDMS = GetDefaultConnectorFromServer().Name;
		}
		LoginInfoType login = new LoginInfoType();
		login.TargetDMS = currentDMS;
		login.Username = user;
		login.Password = pwd;
		login.DomainName = domain;
		ConnectDMSResponse response = Call(() => proxy.ConnectDMS(login));
		Check(response.ReturnStatus);
		currentDMS = response.ConnectorName;
	}

	public bool IsAuthenticated()
	{
		return !string.IsNullOrEmpty(currentDMS) && Call(() => proxy.IsAuthenticated(currentDMS));
	}

	public void Disconnect()
	{
		string target = RequireDMS();
		Check(Call(() => proxy.Disconnect(target)));
	}

	public void TerminateSession()
	{
		try
		{
			Check(Call(() => proxy.TerminateSession()));
		}
		finally
		{
			proxy.CookieContainer = new CookieContainer();
		}
	}

	public DMSConfigurationType GetDefaultConnectorFromServer()
	{
		DefaultConnectorResponse response = Call(() => proxy.GetDefaultConnector());
		Check(response.ReturnStatus);
		if (response.DefaultConnector == null)
		{
			throw new ClientException(ErrorCode.ERR_CONFIGURATION_NO_CONFIGURED_DMS, "The server has no active repository connection configured");
		}
		return response.DefaultConnector;
	}

	//************************************ Folders and documents ************************************

	public FolderDocumentType[] ListFolders(string folderId, AttributeEntry[] atts, ListingLevel level)
	{
		FolderListRequest request = new FolderListRequest();
		request.TargetDMS = RequireDMS();
		request.CurrentFolderID = folderId;
		request.AttributesToReturn = atts;
		request.ListingLevel = level;
		FolderDocumentListResponse response = Call(() => proxy.ListFolders(request));
		Check(response.ReturnStatus);
		return response.FolderDocument;
	}

	public FolderDocumentType[] ListObjects(string folderId, AttributeEntry[] atts, bool documentsOnly)
	{
		FolderDocumentListRequest request = new FolderDocumentListRequest();
		request.TargetDMS = RequireDMS();
		request.CurrentFolderID = folderId;
		request.AttributesToReturn = atts;
		request.DocumentOnly = documentsOnly;
		FolderDocumentListResponse response = Call(() => proxy.ListObjects(request));
		Check(response.ReturnStatus);
		return response.FolderDocument;
	}

	public string AddFolder(string parentId, string name)
	{
		AddFolderRequest request = new AddFolderRequest();
		request.TargetDMS = RequireDMS();
		request.ParentID = parentId;
		request.FolderName = name;
		AddFolderResponse response = Call(() => proxy.AddFolder(request));
		Check(response.ReturnStatus);
		return response.ObjectID;
	}

	public string AddDocument(string folderId, string localFile, bool overwrite)
	{
		AddDocumentRequest request = new AddDocumentRequest();
		request.TargetDMS = RequireDMS();
		request.FolderID = folderId;
		request.Overwrite = overwrite;
		request.Document = Upload(localFile);
		AddDocumentResponse response = null;
		Send(request.Document, () => { response = Call(() => proxy.AddDocument(request)); Check(response.ReturnStatus); });
		return response.DocumentID;
	}

	/// <summary>
	/// Writes the document under its repository name into outputFolder and returns that path.
	/// </summary>
	public string GetDocument(string docId, string outputFolder)
	{
		GetContentRequest request = new GetContentRequest();
		request.TargetDMS = RequireDMS();
		request.DocumentID = docId;
		RequireFolder(outputFolder);
		GetContentResponse response = Call(() => proxy.GetDocument(request));
		Check(response.ReturnStatus);
		return Download(response.Document, outputFolder);
	}

	public void UpdateDocument(string docId, string localFile)
	{
		UpdateDocumentRequest request = new UpdateDocumentRequest();
		request.TargetDMS = RequireDMS();
		request.DocumentID = docId;
		request.Document = Upload(localFile);
		Send(request.Document, () => Check(Call(() => proxy.UpdateDocument(request))));
	}

	public void Delete(string id)
	{
		Check(Call(() => proxy.Delete(Simple(id))));
	}

	public void Copy(string id, string destFolderId, bool overwrite)
	{
		CopyMoveObjectRequest request = CopyMove(id, destFolderId, overwrite);
		Check(Call(() => proxy.Copy(request)).ReturnStatus);
	}

	public void Move(string id, string destFolderId, bool overwrite)
	{
		CopyMoveObjectRequest request = CopyMove(id, destFolderId, overwrite);
		Check(Call(() => proxy.Move(request)).ReturnStatus);
	}

	public void Rename(string id, string newName)
	{
		RenameObjectRequest request = new RenameObjectRequest();
		request.TargetDMS = RequireDMS();
		request.ObjectID = id;
		request.ObjectName = newName;
		Check(Call(() => proxy.Rename(request)).ReturnStatus);
	}

	//************************************** Print instructions *************************************

	/// <summary>
	/// OJT entries are left out: the public PrintInstructionType has no member for them.
	/// </summary>
	public PrintInstruction[] ListPrintInstructions(string docId)
	{
		SimpleOperationRequest request = Simple(docId);
		PrintInstructionListResponse response = Call(() => proxy.ListPrintInstructions(request));
		Check(response.ReturnStatus);
		if (response.PrintInstructionInfos == null)
		{
			return null;
		}
		ArrayList infos = new ArrayList();
		foreach (PrintInstructionInfo info in response.PrintInstructionInfos)
		{
			if (info.PrintInstructionType != PrintInstructionTypes.Ojt)
			{
				infos.Add(info);
			}
		}
		return PrintInstruction.Convert((PrintInstructionInfo[])infos.ToArray(typeof(PrintInstructionInfo)));
	}

	public void AddPrintInstruction(string docId, PrintInstructionType t, string localFile, bool overwrite)
	{
		PrintInstructionRequest request = PrintRequest(docId, t);
		request.Overwrite = overwrite;
		request.Document = Upload(localFile);
		Send(request.Document, () => Check(Call(() => proxy.AddPrintInstruction(request))));
	}

	/// <summary>
	/// Deletes every print instruction of the given type.
	/// </summary>
	public void DeletePrintInstruction(string docId, PrintInstructionType t)
	{
		PrintInstructionRequest request = PrintRequest(docId, t);
		Check(Call(() => proxy.DeletePrintInstruction(request)));
	}

	/// <summary>
	/// Writes each print instruction of the type into outputFolder; returns their paths as strings.
	/// </summary>
	public IList GetPrintInstruction(string docId, PrintInstructionType t, string outputFolder)
	{
		PrintInstructionRequest request = PrintRequest(docId, t);
		RequireFolder(outputFolder);
		PrintInstructionListResponse response = Call(() => proxy.GetPrintInstruction(request));
		Check(response.ReturnStatus);
		ArrayList files = new ArrayList();
		PrintInstructionInfo[] infos = response.PrintInstructionInfos == null ? new PrintInstructionInfo[0] : response.PrintInstructionInfos;
		for (int i = 0; i < infos.Length; i++)
		{
			try
			{
				files.Add(Download(infos[i].Document, outputFolder));
			}
			catch
			{
				// The transfers not yet begun are given up as well.
				for (int j = i + 1; j < infos.Length; j++)
				{
					Cancel(infos[j].Document);
				}
				throw;
			}
		}
		return files;
	}

	//****************************************** Attributes *****************************************

	public AttributeEntry[] GetObjectAttributes(string id, AttributeEntry[] requested)
	{
		AttributesRequest request = Attributes(id, requested);
		return Check(Call(() => proxy.GetAttributes(request)));
	}

	public void SetObjectAttributes(string id, AttributeEntry[] atts)
	{
		AttributesRequest request = Attributes(id, atts);
		Check(Call(() => proxy.SetAttributes(request)));
	}

	public void AddDocumentAttributes(string id, AttributeEntry[] atts)
	{
		AttributesRequest request = Attributes(id, atts);
		Check(Call(() => proxy.AddDocumentAttributes(request)));
	}

	public AttributeEntry[] GetSupportedDocumentAttributes(string id)
	{
		return Check(Call(() => proxy.GetSupportedDocumentAttributes(Simple(id))));
	}

	public AttributeEntry[] GetSupportedContainerAttributes(string id)
	{
		return Check(Call(() => proxy.GetSupportedContainerAttributes(Simple(id))));
	}

	public AttributeEntry[] GetUnsupportedStandardAttributes(string id)
	{
		return Check(Call(() => proxy.GetUnsupportedStandardAttributes(Simple(id))));
	}

	//************************************** Lock and catalog ***************************************

	public void LockDocument(string id)
	{
		Check(Call(() => proxy.LockDocument(Simple(id))));
	}

	public void UnlockDocument(string id)
	{
		Check(Call(() => proxy.UnlockDocument(Simple(id))));
	}

	public void SetCatalogReady(string id)
	{
		Check(Call(() => proxy.SetCatalogReady(Simple(id))));
	}

	public void SetOffCatalogReady(string id)
	{
		Check(Call(() => proxy.SetOffCatalogReady(Simple(id))));
	}

	//******************************************** Helpers ******************************************

	private static bool IsServerURL(string url)
	{
		Uri uri;
		return url != null && Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
	}

	private string RequireDMS()
	{
		if (string.IsNullOrEmpty(currentDMS))
		{
			throw new ClientException(ErrorCode.NOT_CONNECTED, "No repository connection is selected; authenticate first");
		}
		return currentDMS;
	}

	private static void RequireFolder(string folder)
	{
		if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
		{
			throw new ClientException(ErrorCode.INVALID_ARGUMENT, "The output folder does not exist: " + folder);
		}
	}

	private SimpleOperationRequest Simple(string id)
	{
		SimpleOperationRequest request = new SimpleOperationRequest();
		request.TargetDMS = RequireDMS();
		request.ObjectID = id;
		return request;
	}

	private CopyMoveObjectRequest CopyMove(string id, string destFolderId, bool overwrite)
	{
		CopyMoveObjectRequest request = new CopyMoveObjectRequest();
		request.TargetDMS = RequireDMS();
		request.ObjectID = id;
		request.TargetContainerID = destFolderId;
		request.Overwrite = overwrite;
		return request;
	}

	private PrintInstructionRequest PrintRequest(string docId, PrintInstructionType t)
	{
		PrintInstructionRequest request = new PrintInstructionRequest();
		request.TargetDMS = RequireDMS();
		request.DocumentID = docId;
		request.JobTicketType = PrintInstruction.Convert(t);
		return request;
	}

	private AttributesRequest Attributes(string id, AttributeEntry[] atts)
	{
		AttributesRequest request = new AttributesRequest();
		request.TargetDMS = RequireDMS();
		request.ObjectID = id;
		request.AttributesToReturn = atts;
		return request;
	}

	/// <summary>
	/// Runs one service call, turning SOAP faults into ServerException and transport and
	/// serialization failures into ClientException.
	/// </summary>
	private static T Call<T>(Func<T> call)
	{
		try
		{
			return call();
		}
		catch (SoapException e)
		{
			throw new ServerException(e.Code.Name, e.Message, e.Detail != null ? e.Detail.InnerText : null, e);
		}
		catch (WebException e)
		{
			throw new ClientException(ErrorCode.TRANSPORT_ERROR, e.Message, e);
		}
		catch (InvalidOperationException e)
		{
			// XmlSerializer wraps what it could not read (an unknown enum name, a missing element);
			// anything else here is a reply that is no SOAP message at all.
			throw new ClientException(e.InnerException != null ? ErrorCode.SCHEMA_VERSION_MISMATCH : ErrorCode.TRANSPORT_ERROR, e.Message, e);
		}
	}

	/// <summary>
	/// RmsNoErrors and RmsChunkedData are success; any other status the server sends is thrown.
	/// </summary>
	private static void Check(ReturnStatusType status)
	{
		if (status != null && status.STATUS_CODE != "RmsNoErrors" && status.STATUS_CODE != "RmsChunkedData")
		{
			throw new ServerException(status.STATUS_CODE, status.ErrorMessage, status.DetailedMessage);
		}
	}

	private static AttributeEntry[] Check(ObjectAttributes response)
	{
		Check(response.ReturnStatus);
		return response.Attributes;
	}

	/// <summary>
	/// Reads a local file into the content of a request: inline up to ChunkSize, else uploaded in
	/// chunks first, so that the request only names the server's upload instance.
	/// </summary>
	private DocumentContent Upload(string localFile)
	{
		if (string.IsNullOrEmpty(localFile) || !File.Exists(localFile))
		{
			throw new ClientException(ErrorCode.INVALID_ARGUMENT, "The file to upload does not exist: " + localFile);
		}
		FileInfo file = new FileInfo(localFile);
		if (file.Length > uint.MaxValue)
		{
			throw new ClientException(ErrorCode.INVALID_ARGUMENT, "The file to upload is larger than 4 GB: " + localFile);
		}
		DocumentContent document = new DocumentContent();
		document.Name = file.Name;
		document.Size = (uint)file.Length;
		if (file.Length <= ChunkSize)
		{
			document.Content = File.ReadAllBytes(localFile);
			return document;
		}
		document.IsChunked = true;
		Send(document, () =>
		{
			using (FileStream stream = file.OpenRead())
			{
				byte[] buffer = new byte[ChunkSize];
				long sent = 0;
				int read;
				while ((read = Fill(stream, buffer)) > 0)
				{
					DocumentContent chunk = new DocumentContent();
					chunk.Name = document.Name;
					chunk.Instance = document.Instance;
					chunk.Content = buffer;
					if (read < buffer.Length)
					{
						chunk.Content = new byte[read];
						Array.Copy(buffer, chunk.Content, read);
					}
					GetContentResponse response = Call(() => proxy.UploadChunk(chunk, sent));
					Check(response.ReturnStatus);
					document.Instance = response.Document.Instance;
					sent += read;
				}
			}
		});
		return document;
	}

	private static int Fill(Stream stream, byte[] buffer)
	{
		int total = 0;
		int read;
		while (total < buffer.Length && (read = stream.Read(buffer, total, buffer.Length - total)) > 0)
		{
			total += read;
		}
		return total;
	}

	/// <summary>
	/// Writes received content to outputFolder under its name, fetching the further chunks of a
	/// chunked one until the server sends an empty chunk.
	/// </summary>
	private string Download(DocumentContent document, string outputFolder)
	{
		string path = Path.Combine(outputFolder, document.Name);
		long received = 0;
		Send(document, () =>
		{
			using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
			{
				byte[] content = document.Content;
				while (content != null && content.Length > 0)
				{
					stream.Write(content, 0, content.Length);
					received += content.Length;
					if (!document.IsChunked)
					{
						break;
					}
					GetContentResponse response = Call(() => proxy.DownloadChunk(document.Instance, received, ChunkSize));
					Check(response.ReturnStatus);
					content = response.Document == null ? null : response.Document.Content;
				}
			}
		});
		if (document.IsChunked && received != document.Size)
		{
			throw new ClientException(ErrorCode.TRANSPORT_ERROR, string.Format("Received {0} of {1} bytes of {2}", received, document.Size, document.Name));
		}
		return path;
	}

	/// <summary>
	/// Runs a transfer step; if it fails, the server's chunked transfer is given up before the
	/// error goes on.
	/// </summary>
	private void Send(DocumentContent document, Action step)
	{
		try
		{
			step();
		}
		catch
		{
			Cancel(document);
			throw;
		}
	}

	private void Cancel(DocumentContent document)
	{
		if (document != null && document.IsChunked && !string.IsNullOrEmpty(document.Instance))
		{
			try
			{
				proxy.CancelTransfer(document.Instance);
			}
			catch (Exception e)
			{
				CommonLogger.LogDebug("RMSClientHelper.Cancel " + document.Instance + ": " + e.Message);
			}
		}
	}
}
}
