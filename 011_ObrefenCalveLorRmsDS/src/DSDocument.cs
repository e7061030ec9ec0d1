using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using Obrefen.CalveLor.Rms.Net;
using obrefen.dgpcmncs.core.diagnostics;

namespace Obrefen.CalveLor.Rms.DS
{
	/// <summary>
	/// Client-side handle on one document (a File- or Document- handle) in the repository. Its content goes
	/// over PUT and GET, its renditions and print instructions over the ADD, GET and DELETE requests of each
	/// kind; attributes, deletion and existence are the requests of a DSCollection on the same handle, with
	/// the document's class. Every server call sends the session cookie, fetched on first use when none is set.
	/// </summary>
	public class DSDocument : Document, IDSObject
	{
		#region Properties
		private const string RenditionTypeHeader = "DS-Rendition-Type";
		private const string PrintInstructionTypeHeader = "DS-PI-Type";

		private Cookie _authCookie;

		public Cookie AuthenticationCookie
		{
			get
			{
				return _authCookie;
			}
			set
			{
				_authCookie = value;
			}
		}

		private DSSchema _schema;
		/// <summary>
		/// Created empty on first read, so callers never see null.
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
		/// The class is the handle's prefix: Document for Document- handles, File for all others.
		/// </summary>
		public string ObjectClassDisplayName
		{
			get
			{
				return (ID != null && ID.StartsWith("Document-")) ? "Document" : "File";
			}
		}

		/// <summary>
		/// Listings and searches give a document no name of its own; its title stands for it then.
		/// </summary>
		public override string ActualName
		{
			get
			{
				if (base.ActualName == null && Attributes != null && Attributes.Contains("Title"))
				{
					return Attributes["Title"].Value;
				}
				return base.ActualName;
			}
			set
			{
				base.ActualName = value;
			}
		}
		#endregion

		#region Ctor
		public DSDocument()
		{
			CommonLogger.TraceEntry(GetType().FullName, "DSDocument");
			Attributes = new AttributeCollection();
			CommonLogger.TraceExit(GetType().FullName, "DSDocument");
		}
		#endregion

		#region Methods
		/// <summary>
		/// With a collection as destination, creates a new document there from ActualName, ContentType and
		/// ContentStream and takes the handle the server returns as ID; with the document's own handle, replaces
		/// its content.
		/// </summary>
		public override void Store(string destinationId)
		{
			Run("Store", ErrorCode.DS_StoreFailed, delegate
			{
				byte[] content = ReadAll(ContentStream);
				using (HttpWebResponse response = Send("POST", "PUT", destinationId, content,
					ContentType != null ? ContentType : "application/octet-stream",
					"DocuShare-Version", "4.0", "DS-Filename", Uri.EscapeDataString(ActualName != null ? ActualName : "")))
				{
					string handle = response.Headers["DocuShare-handle"];
					if (handle != null)
					{
						ID = handle;
						ParentID = destinationId;
					}
				}
			});
		}

		/// <summary>
		/// Reads the content into a seekable ContentStream, with its Length, ContentType and file name.
		/// </summary>
		public override void Retrieve()
		{
			Run("Retrieve", ErrorCode.DS_RetrieveFailed, delegate
			{
				using (HttpWebResponse response = Send("GET", "GET", ID, null, null))
				{
					MemoryStream content = new MemoryStream(ReadAll(response.GetResponseStream()));
					ContentStream = content;
					Length = (int)content.Length;
					ContentType = response.ContentType;
					string name = response.Headers["DS-Filename"];
					if (name != null)
					{
						ActualName = Uri.UnescapeDataString(name);
					}
				}
			});
		}

		/// <summary>
		/// Documents keep their name: renaming is not offered.
		/// </summary>
		public override void Rename(string name)
		{
			throw new NotSupportedException(new Strings().GetError(ErrorCode.DS_DocumentRenameNotSupported.ToString()));
		}

		public override void Delete()
		{
			OnPeer("Delete", ErrorCode.DS_DeleteFailed, delegate(DSCollection peer) { peer.Delete(); });
		}

		public override bool Exists()
		{
			bool exists = false;
			OnPeer("Exists", ErrorCode.DS_UnknownError, delegate(DSCollection peer) { exists = peer.Exists(); });
			return exists;
		}

		public override void RefreshAttributes()
		{
			RefreshAttributes(null);
		}

		public override void RefreshAttributes(AttributeCollection attributes)
		{
			OnPeer("RefreshAttributes(AttributeCollection)", ErrorCode.DS_GetAttributesFailed, delegate(DSCollection peer) { peer.RefreshAttributes(attributes); });
		}

		public override void SaveAttribute(AttributeEntry entry)
		{
			OnPeer("SaveAttribute", ErrorCode.DS_SaveAttributesFailed, delegate(DSCollection peer) { peer.SaveAttribute(entry); });
		}

		public override void SaveAttributes()
		{
			OnPeer("SaveAttributes", ErrorCode.DS_SaveAttributesFailed, delegate(DSCollection peer) { peer.SaveAttributes(); });
		}

		/// <summary>
		/// Adds the rendition; with overwrite false an existing one of the same type and name makes the server
		/// refuse it.
		/// </summary>
		public override void AddRendition(RenditionEntry entry, bool overwrite)
		{
			Run("AddRendition", ErrorCode.DS_StoreFailed, delegate
			{
				AddPart("ADDRENDITION", RenditionTypeHeader, (uint)entry.RenditionType, entry.RenditionName, entry.RenditionStream, overwrite);
			});
		}

		/// <summary>
		/// Fills Renditions with the document's renditions of the given types, with their content when asked.
		/// </summary>
		public override void RefreshRenditions(RenditionTypes types, bool retrieveContent)
		{
			Run("RefreshRenditions", ErrorCode.DS_RefreshRenditionsFailed, delegate
			{
				RenditionCollection renditions = new RenditionCollection();
				foreach (object[] part in RefreshParts("renditions", "GETRENDITION", (uint)types, retrieveContent, ErrorCode.DS_GetRenditionsFailed))
				{
					RenditionEntry entry = new RenditionEntry();
					entry.RenditionType = (RenditionTypes)(uint)part[0];
					entry.RenditionName = (string)part[1];
					entry.RenditionStream = (Stream)part[2];
					renditions.Add(entry);
				}
				Renditions = renditions;
			});
		}

		/// <summary>
		/// Deletes the renditions of the given types, or only those with the given name.
		/// </summary>
		public override void DeleteRenditions(RenditionTypes types, string name)
		{
			Run("DeleteRenditions", ErrorCode.DS_DeleteFailed, delegate { DeleteParts("DELETERENDITION", RenditionTypeHeader, (uint)types, name); });
		}

		public override void AddPrintInstructions(PrintInstructionsEntry entry, bool overwrite)
		{
			Run("AddPrintInstructions", ErrorCode.DS_AddPrintInstructionsFailed, delegate
			{
				AddPart("ADDPI", PrintInstructionTypeHeader, (uint)entry.PrintInstructionsType, entry.PrintInstructionsName, entry.PrintInstructionsStream, overwrite);
			});
		}

		public override void RefreshPrintInstructions(PrintInstructionTypes types, bool retrieveContent)
		{
			Run("RefreshPrintInstructions", ErrorCode.DS_RefreshPrintInstructionsFailed, delegate
			{
				PrintInstructionsCollection instructions = new PrintInstructionsCollection();
				foreach (object[] part in RefreshParts("printinstructions", "GETPI", (uint)types, retrieveContent, ErrorCode.DS_RefreshPrintInstructionsFailed))
				{
					PrintInstructionsEntry entry = new PrintInstructionsEntry();
					entry.PrintInstructionsType = (PrintInstructionTypes)(uint)part[0];
					entry.PrintInstructionsName = (string)part[1];
					entry.PrintInstructionsStream = (Stream)part[2];
					instructions.Add(entry);
				}
				PrintInstructions = instructions;
			});
		}

		public override void DeletePrintInstructions(PrintInstructionTypes types, string name)
		{
			Run("DeletePrintInstructions", ErrorCode.DS_DeleteFailed, delegate { DeleteParts("DELETEPI", PrintInstructionTypeHeader, (uint)types, name); });
		}
		#endregion

		#region Private/Helper Methods
		/// <summary>
		/// Runs one operation between trace entry and exit. A failure that is not a DSException already becomes
		/// one with the operation's error code, keeping the cause as inner exception.
		/// </summary>
		private void Run(string method, ErrorCode failure, Action operation)
		{
			CommonLogger.TraceEntry(GetType().FullName, method);
			try
			{
				operation();
				CommonLogger.TraceExit(GetType().FullName, method);
			}
			catch (DSException ex)
			{
				CommonLogger.TraceExit(ex.Message);
				throw;
			}
			catch (Exception ex)
			{
				throw new DSException(failure, new Strings().GetError(failure.ToString()), ex);
			}
		}

		/// <summary>
		/// Runs one request of a collection object on this document's handle and class, sharing its context,
		/// schema, cookie and attribute bag: the attribute, delete and exists requests are the same for both kinds
		/// of object. What the request changed (cookie, attributes, parent, ID after a delete) is taken back, also
		/// when it failed.
		/// </summary>
		private void OnPeer(string method, ErrorCode failure, Action<DSCollection> request)
		{
			DSCollection peer = new DSCollection();
			peer.ID = ID;
			peer.ParentID = ParentID;
			peer.Context = Context;
			peer.Schema = Schema;
			peer.AuthenticationCookie = AuthenticationCookie;
			peer.ObjectClassDisplayName = ObjectClassDisplayName;
			peer.Attributes = Attributes;
			try
			{
				Run(method, failure, delegate { request(peer); });
			}
			finally
			{
				AuthenticationCookie = peer.AuthenticationCookie;
				Attributes = peer.Attributes;
				ParentID = peer.ParentID;
				ID = peer.ID;
			}
		}

		private static byte[] ReadAll(Stream stream)
		{
			MemoryStream buffer = new MemoryStream();
			if (stream != null)
			{
				stream.CopyTo(buffer);
			}
			return buffer.ToArray();
		}

		/// <summary>
		/// Sends one request on a handle, logging in first when no cookie is set, with the cookie, user agent,
		/// timeout and proxy every request carries and the given headers as name/value pairs. A body is sent
		/// when one is given. The caller closes the response.
		/// </summary>
		private HttpWebResponse Send(string method, string verb, string handleAndQuery, byte[] body, string contentType, params string[] headers)
		{
			DSCredentials cred = (Context.Credentials as DSCredentials);
			if (AuthenticationCookie == null)
			{
				AuthenticationCookie = DSAuthenticator.AuthenticateUser(cred, Context.NetworkSettings);
			}

			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(string.Format("{0}/dsweb/{1}/{2}", cred.Server, verb, handleAndQuery));
			request.Method = method;
			request.UserAgent = "dsaxess/special";
			request.Accept = "*/*, text/xml";
			request.Timeout = (int)Context.NetworkSettings.IOTimeout;
			request.CookieContainer = new CookieContainer();
			request.CookieContainer.Add(AuthenticationCookie);
			if (Context.NetworkSettings.ProxyAddress != null && Context.NetworkSettings.ProxyAddress.Length > 0)
			{
				request.Proxy = new WebProxy(string.Format("{0}:{1}", Context.NetworkSettings.ProxyAddress, Context.NetworkSettings.ProxyPort), true);
			}
			else
			{
				request.Proxy = null;
			}
			for (int i = 0; i < headers.Length; i += 2)
			{
				request.Headers.Add(headers[i], headers[i + 1]);
			}
			if (body != null)
			{
				request.ContentType = contentType;
				request.ContentLength = body.Length;
				using (Stream reqStream = request.GetRequestStream())
				{
					reqStream.Write(body, 0, body.Length);
				}
			}

			HttpWebResponse response = (HttpWebResponse)request.GetResponse();
			if (!HttpStatus.IsSuccessful(response.StatusCode))
			{
				response.Close();
				throw ExceptionFactory.Instance.CreateDSException(ErrorCode.ExceptionHttpStatusCode, (int)response.StatusCode, System.Enum.GetName(typeof(HttpStatusCode), response.StatusCode));
			}
			return response;
		}

		private void AddPart(string verb, string typeHeader, uint type, string name, Stream content, bool overwrite)
		{
			Send("POST", verb, ID, ReadAll(content), "application/octet-stream", typeHeader, type.ToString(),
				"DS-Filename", Uri.EscapeDataString(name != null ? name : ""), "DS-Overwrite", overwrite ? "T" : "F").Close();
		}

		/// <summary>
		/// An empty name deletes every entry of the types.
		/// </summary>
		private void DeleteParts(string verb, string typeHeader, uint types, string name)
		{
			Send("POST", verb, ID, new byte[0], "application/octet-stream", typeHeader, types.ToString(),
				"DS-Filename", Uri.EscapeDataString(name != null ? name : "")).Close();
		}

		/// <summary>
		/// Reads the list of renditions or print instructions with a Depth 0 PROPFIND and returns
		/// {type, name, content} for each entry of the given types; the content, a seekable stream, only when
		/// asked for (else null).
		/// </summary>
		private IList RefreshParts(string element, string getVerb, uint types, bool retrieveContent, ErrorCode getFailure)
		{
			byte[] body = Encoding.UTF8.GetBytes(string.Format("<?xml version=\"1.0\"?><propfind><prop><{0} /></prop></propfind>", element));
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			using (HttpWebResponse response = Send("POST", "PROPFIND", ID, body, "text/xml", "Depth", "0"))
			{
				document.Load(response.GetResponseStream());
			}

			ArrayList parts = new ArrayList();
			foreach (XmlElement node in document.GetElementsByTagName(element.TrimEnd('s')))
			{
				uint type = uint.Parse(node.GetAttribute("type"));
				if ((type & types) != 0)
				{
					string name = node.GetAttribute("name");
					Stream content = null;
					if (retrieveContent)
					{
						Run(getVerb, getFailure, delegate
						{
							using (HttpWebResponse response = Send("GET", getVerb, string.Format("{0}?type={1}&name={2}", ID, type, Uri.EscapeDataString(name)), null, null))
							{
								content = new MemoryStream(ReadAll(response.GetResponseStream()));
							}
						});
					}
					parts.Add(new object[] { type, name, content });
				}
			}
			return parts;
		}
		#endregion
	}
}
