/*
 * Wraps an RMSClientHelper so that its operations can be called with strings and simple values
 * from .NET and COM alike. Attribute lists arrive as XML text that DeserializeAttributes turns
 * into AttributeEntry arrays, and results leave as XML built with XmlTextWriter by the Serialize
 * methods. Each forwarding method clears the stored error state, calls the helper, and on failure
 * copies the exception's details into fields before rethrowing it. COM callers that cannot inspect
 * .NET exception objects can then read ErrorMessage, LastOperationThrewException and the related
 * properties. That state is shared by all calls on one instance, so it describes only the latest
 * call. Because of ClassInterfaceType.None, COM clients reach the members through ICSClient rather
 * than through a generated class interface.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

namespace Obrefen.CalveLor.Rms.CsClient
{
/// <summary>
/// This calls allow for passing of Xml serialized types to and from the RMSClient which
/// remain native c# types rather than COM types.	Having a pure C# interface
/// will allow the class to be callable from both .Net and COM
/// </summary>
[ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
public class StringBasedCSClient : ICSClient, IDisposable
{
	/// <summary>
	/// Creates the xml from the file list
	/// </summary>
	/// <param name="fileList"></param>
	/// <returns></returns>
	private static string SerializeFileList(IList fileList)
	{
		//Use this class to encode the xml since this encoding will only
		//be called with 'allowable' values.
		StringWriter xmlStringWriter = new StringWriter(CultureInfo.InvariantCulture);

		// No XML declaration is written, because WriteStartDocument is never called, so the
		// returned text begins directly with the Files element.
		XmlTextWriter xmlTextWriter = new XmlTextWriter(xmlStringWriter);

		// Indentation adds whitespace between elements only; the text inside each File element is
		// written unchanged apart from XML escaping.
		xmlTextWriter.Formatting = Formatting.Indented;
		xmlTextWriter.Indentation = 4;

		//<Files>
		xmlTextWriter.WriteStartElement("Files");

		// A null list still yields an empty Files root rather than a null string.
		if (fileList != null)
		{
			// The foreach casts each element to string, so a non-string entry throws
			// InvalidCastException, which GetPrintInstruction records as a general exception
			// before rethrowing.
			foreach (string fileName in fileList)
			{
				// Null entries are skipped, so a list of three entries with one null gives two
				// File elements.
				if (fileName != null)
				{
					//<File>
					xmlTextWriter.WriteStartElement("File");
					//File Name
					xmlTextWriter.WriteString(fileName);
					//</File>
					xmlTextWriter.WriteEndElement();
				}
			}
		}

		//</Files>
		xmlTextWriter.WriteEndElement();

		return xmlStringWriter.ToString();
	}

	/// <summary>
	/// Creates the xml from the print instructions
	/// </summary>
	/// <param name="printInstructions"></param>
	/// <returns></returns>
	private static string SerializePrintInstructions(PrintInstruction[] printInstructions)
	{
		//Use this class to encode the xml since this encoding will only
		//be called with 'allowable' values.
		StringWriter xmlStringWriter = new StringWriter(CultureInfo.InvariantCulture);

		XmlTextWriter xmlTextWriter = new XmlTextWriter(xmlStringWriter);

		xmlTextWriter.Formatting = Formatting.Indented;
		xmlTextWriter.Indentation = 4;

		//<PrintInstructions>
		xmlTextWriter.WriteStartElement("PrintInstructions");

		// As with the file list, a null array gives an empty PrintInstructions root and null
		// entries are skipped.
		if (printInstructions != null)
		{
			foreach (PrintInstruction printInstruction in printInstructions)
			{
				if (printInstruction != null)
				{
					//<PrintInstruction>
					xmlTextWriter.WriteStartElement("PrintInstruction");

						//<FileName>
						xmlTextWriter.WriteStartElement("FileName");
						//Document Name
						xmlTextWriter.WriteString(printInstruction.FileName);
						//</FileName>
						xmlTextWriter.WriteEndElement();

						//<Type>
						xmlTextWriter.WriteStartElement("Type");
						//Instruction Type
						string typeString = null;
						// Maps the enum to the fixed tokens JDF, XJT and XPIF. Any other value
						// aborts the whole serialization with a ClientException, which
						// ListPrintInstructions records as a client error and rethrows, so no
						// partial list is returned.
						switch(printInstruction.Type)
						{
						case PrintInstructionType.JDF:
							typeString = "JDF";
							break;
						case PrintInstructionType.XJT:
							typeString = "XJT";
							break;
						case PrintInstructionType.XPIF:
							typeString = "XPIF";
							break;
						default:
							throw new ClientException(ErrorCode.FF_ERROR_UNRECOGNIZED_ENUM_VALUE,string.Format(CultureInfo.InvariantCulture,"Encountered unrecognized enum value {0} during switch on PrintInstructionType",printInstruction.Type.GetType().Name));
						}
						xmlTextWriter.WriteString(typeString);
						//</Type>
						xmlTextWriter.WriteEndElement();

					//</PrintInstruction>
					xmlTextWriter.WriteEndElement();
				}
			}
		}

		//</PrintInstructions>
		xmlTextWriter.WriteEndElement();

		return xmlStringWriter.ToString();
	}

	/// <summary>
	/// Creates the xml from the attribute
	/// </summary>
	/// <param name="attributes"></param>
	/// <returns></returns>
	private static string SerializeAttributes(AttributeEntry[] attributes)
	{
		// Null input gives a null string, unlike the other serializers, which always produce a
		// root element; an empty array gives an empty Attributes element instead.
		if (attributes == null)
		{
			return null;
		}

		//The volume of data being created is probably significant enough that a
		//XmlDocument encoding would not be efficient.	XmlTextWriter should be possible
		//because we control the creation and it allows one to dump xml as it is created rather
		//than modifying the entire structure.	

		//Use this class to encode the xml since this encoding will only
		//be called with 'allowable' values.
		StringWriter xmlStringWriter = new StringWriter(CultureInfo.InvariantCulture);

		// No XML declaration is written, which lets SerializeObjects place this output raw inside
		// an Object element.
		XmlTextWriter xmlTextWriter = new XmlTextWriter(xmlStringWriter);

		xmlTextWriter.Formatting = Formatting.Indented;
		xmlTextWriter.Indentation = 4;

		//<Attributes>
		xmlTextWriter.WriteStartElement("Attributes");

		foreach (AttributeEntry attEntr in attributes)
		{
			// Null entries are skipped. A null Name, Value or Label is written as empty text, so
			// after DeserializeAttributes it comes back as an empty string, not null. The ReadOnly
			// element carries the Editable flag as True or False, and DeserializeAttributes reads
			// that element back into Editable, so the flag round-trips unchanged.
			if (attEntr != null)
			{
				//<Attribute>
				xmlTextWriter.WriteStartElement("Attribute");
				//<Name>
				xmlTextWriter.WriteStartElement("Name");
				//Attribute Name
				xmlTextWriter.WriteString(attEntr.ActualName != null ? attEntr.ActualName : string.Empty);
				//</Name>
				xmlTextWriter.WriteEndElement();
				//<Type>
				xmlTextWriter.WriteStartElement("Type");
				//Attribute Type
				xmlTextWriter.WriteString(attEntr.Type.ToString());
				//</Type>
				xmlTextWriter.WriteEndElement();
				//<Value>
				xmlTextWriter.WriteStartElement("Value");
				//Attribute Value
				xmlTextWriter.WriteString(attEntr.Value != null ? attEntr.Value : string.Empty);
				//</Value>
				xmlTextWriter.WriteEndElement();
				//<Label>
				xmlTextWriter.WriteStartElement("Label");
				//Attribute Display Name
				xmlTextWriter.WriteString(attEntr.DisplayName != null ? attEntr.DisplayName : string.Empty);
				//</Label>
				xmlTextWriter.WriteEndElement();
				//<ReadOnly>
				xmlTextWriter.WriteStartElement("ReadOnly");
				//Attribute Editable
				xmlTextWriter.WriteString(attEntr.Editable == true ? "True" : "False");
				//</ReadOnly>
				xmlTextWriter.WriteEndElement();
				//<Origin>
				xmlTextWriter.WriteStartElement("Origin");
				// Origin, like Type above, is written with the enum's ToString, which gives member
				// names such as Custom or String; these are the tokens DeserializeAttributes
				// matches when reading.
				xmlTextWriter.WriteString(attEntr.Origin.ToString());
				xmlTextWriter.WriteEndElement();
				//</Attribute>
				xmlTextWriter.WriteEndElement();
			}
		}

		//</Attributes>
		xmlTextWriter.WriteEndElement();

		return xmlStringWriter.ToString();
	}

	/// <summary>
	/// Create an attribute N(AttributeEntry) from the xml given
	/// </summary>
	/// <param name="attributeXML"></param>
	/// <returns></returns>
	private static AttributeEntry[] DeserializeAttributes(string attributeXML)
	{
		// Null input gives a null array, which the forwarding methods pass to the helper as is.
		if (attributeXML == null)
		{
			return null;
		}

		ArrayList al = new ArrayList();

		// An empty string skips parsing and yields a zero-length array, which differs from the
		// null returned for null input.
		if (attributeXML.Length > 0)
		{
			XmlDocument xmlDoc = new XmlDocument();

			// Malformed text makes LoadXml throw XmlException, which the calling method records as
			// a general exception. By default insignificant whitespace is not kept, so the
			// indented output of SerializeAttributes loads back with element children only.
			xmlDoc.LoadXml(attributeXML);

			//Read the root <Attributes> element
			XmlNode attsNode = xmlDoc["Attributes"];

			// If the root is not named Attributes, attsNode is null and this loop throws
			// NullReferenceException. Each child is read as one attribute, and it needs Type,
			// Value, Origin, Name, Label and ReadOnly children; a missing one makes the indexer
			// return null and the InnerText read throws.
			foreach (XmlNode attNode in attsNode.ChildNodes)
			{
				AttributeEntry curAttr = new AttributeEntry();
				
				string attrType  = attNode["Type"].InnerText;
				string attrValue = attNode["Value"].InnerText;
				string attrOrigin = attNode["Origin"].InnerText;

				// A type name that matches no case leaves Type as the new AttributeEntry had it.
				// Both Uint32, which is what AttributeType.Uint32.ToString gives, and UInt32 are
				// accepted.
				switch(attrType)
				{
					case "Boolean":
						curAttr.Type = AttributeType.Boolean;
						break;
					case "DateTime":
						curAttr.Type = AttributeType.DateTime;
						break;
					case "Double":
						curAttr.Type = AttributeType.Double;
						break;
					case "String":
						curAttr.Type = AttributeType.String;
						break;
					case "Uint32":
					case "UInt32":
						curAttr.Type = AttributeType.Uint32;
						break;
				}

				curAttr.ActualName  = attNode["Name"].InnerText;
				curAttr.DisplayName = attNode["Label"].InnerText;
				// bool.Parse accepts True or False in any letter case and throws FormatException
				// for anything else, an empty element included. For example, a ReadOnly element
				// holding False sets Editable to false.
				curAttr.Editable    = bool.Parse(attNode["ReadOnly"].InnerText);
				
				// An origin that matches neither Standard nor Custom leaves Origin as the new
				// AttributeEntry had it.
				switch(attrOrigin)
				{
					case "Standard":
						curAttr.Origin = AttributeOrigin.Standard;
						break;
					case "Custom":
						curAttr.Origin = AttributeOrigin.Custom;
						break;
				}

				curAttr.Value = attrValue;
					
				al.Add(curAttr);
			}
		}

		// The typed array keeps document order, so the first Attribute element becomes index zero.
		AttributeEntry[] attributes = new AttributeEntry[al.Count];

		al.CopyTo(attributes);

		return attributes;
	}

	/// <summary>
	/// This creates a xml document to describe the folder/document array being sent over the interface
	/// </summary>
	/// <param name="objects"></param>
	/// <returns></returns>
	private static string SerializeObjects(FolderDocumentType[] objects)
	{
		//Use this class to encode the xml since this encoding will only
		//be called with 'allowable' values.
		StringWriter xmlStringWriter = new StringWriter(CultureInfo.InvariantCulture);

		XmlTextWriter xmlTextWriter = new XmlTextWriter(xmlStringWriter);

		xmlTextWriter.Formatting = Formatting.Indented;
		xmlTextWriter.Indentation = 4;

		//<Objects>
		xmlTextWriter.WriteStartElement("Objects");

		// A null array gives an empty Objects root and null entries are skipped, as in the other
		// list serializers.
		if (objects != null)
		{
			foreach (FolderDocumentType objectInfo in objects)
			{
				if (objectInfo != null)
				{
					//<Object>
					xmlTextWriter.WriteStartElement("Object");

						//<Name>
						xmlTextWriter.WriteStartElement("Name");
						//Object Name
						xmlTextWriter.WriteString(objectInfo.Name);
						//</Name>
						xmlTextWriter.WriteEndElement();

						//<Type>
						xmlTextWriter.WriteStartElement("Type");
						//Object Type
						switch(objectInfo.Type)
						{
							// Documents becomes Document and Containers becomes Folder. Any other
							// ListingTypes value leaves the Type element empty rather than
							// throwing, unlike the print-instruction serializer.
							case ListingTypes.Documents:
								xmlTextWriter.WriteString("Document");
								break;
							case ListingTypes.Containers:
								xmlTextWriter.WriteString("Folder");
								break;
						}
						//</Type>
						xmlTextWriter.WriteEndElement();

						//<ObjectID>
						xmlTextWriter.WriteStartElement("ObjectID");
						//ObjectID
						xmlTextWriter.WriteString(objectInfo.OBJECT_ID);
						//</ObjectID>
						xmlTextWriter.WriteEndElement();

						//<ParentID>
						xmlTextWriter.WriteStartElement("ParentID");
						//ParentID
						xmlTextWriter.WriteString(objectInfo.ParentID);
						//</ParentID>
						xmlTextWriter.WriteEndElement();


						// WriteRaw inserts the Attributes block as is, with no escaping, so it
						// nests as a child of Object; that block has to be complete XML by itself,
						// which SerializeAttributes provides by writing no declaration.
						xmlTextWriter.WriteRaw(SerializeAttributes(objectInfo.Attributes));

					//</Object>
					xmlTextWriter.WriteEndElement();
				}
			}
		}

		//</Objects>
		xmlTextWriter.WriteEndElement();

		return xmlStringWriter.ToString();
	}

	//************************** Exception Management Fields and Functions ****************************
	private string errorMessage;
	/// <summary>
	/// These fields hold the details of the last failure for callers that can read only properties.
	/// Until the first forwarding call resets them they keep their type defaults: null strings,
	/// zero and false.
	/// </summary>
	private string innerExceptionErrorMessage;
	private MostRecentExceptionType mostRecentExceptionType;
	private string serverExceptionErrorCode;
	private int clientExceptionErrorCode;
	private string clientExceptionErrorName;
	private string serverExceptionDetailedMessage;
	private bool lastOperationThrewException;

	//We must capture all of the information available to a ServerException, because not all of our callers will
	//know how to handle a C#-specific object.
	private void CaptureException(ServerException e)
	{
		// The client code and name stay at their reset values, so after a server failure
		// ClientExceptionErrorName reads NoErrors.
		lastOperationThrewException = true;
		serverExceptionDetailedMessage = e.DetailedMessage;
		errorMessage = e.ErrorMessage;

		// A missing inner exception is stored as an empty string, so the property is not null
		// after a capture.
		if (e.InnerException != null)
		{
			innerExceptionErrorMessage = e.InnerException.Message;
		}
		else
		{
			innerExceptionErrorMessage = string.Empty;
		}

		serverExceptionErrorCode = e.ErrorCode;
		mostRecentExceptionType = MostRecentExceptionType.Server;
	}

	//We must capture all of the information available to a ClientException, because not all of our callers will
	//know how to handle a C#-specific object.
	private void CaptureException(ClientException e)
	{
		lastOperationThrewException = true;
		errorMessage = e.ErrorMessage;

		if (e.InnerException != null)
		{
			innerExceptionErrorMessage = e.InnerException.Message;
		}
		else
		{
			innerExceptionErrorMessage = string.Empty;
		}

		// The enum is kept both as its integer value and as its member name, so
		// ClientExceptionErrorCode and ClientExceptionErrorName always describe the same code.
		clientExceptionErrorCode = (int)e.ErrorCode;
		clientExceptionErrorName = e.ErrorCode.ToString();
		mostRecentExceptionType = MostRecentExceptionType.Client;
	}

	//We must capture all of the information available to a general exception, because not all of our callers will
	//know how to handle a C#-specific object.
	private void CaptureException(Exception e)
	{
		// A general capture fills only the two message fields; both server and client codes keep
		// their reset values.
		lastOperationThrewException = true;

		errorMessage = e.Message;

		if (e.InnerException != null)
		{
			innerExceptionErrorMessage = e.InnerException.Message;
		}
		else
		{
			innerExceptionErrorMessage = string.Empty;
		}

		mostRecentExceptionType = MostRecentExceptionType.General;
	}

	private void ResetExceptionInfo()
	{
		// mostRecentExceptionType is not cleared here, so after a successful call ExceptionType
		// still names the kind of the previous failure; LastOperationThrewException tells whether
		// it applies.
		lastOperationThrewException = false;

		errorMessage = string.Empty;
		innerExceptionErrorMessage = string.Empty;
		clientExceptionErrorCode = 0;
		clientExceptionErrorName = "NoErrors";
		serverExceptionErrorCode = string.Empty;
		serverExceptionDetailedMessage = string.Empty;
	}

	//Only the following values will have valid values after a exception has been thrown:
	//	 mostRecentExceptionType, and one of the following sets:
	//errorMessage
	//innerExceptionErrorMessage
	//serverExceptionErrorCode
	//serverExceptionDetailedMessage
	//errorMessage
	//innerExceptionErrorMessage
	//clientExceptionErrorCode
	//clientExceptionErrorName
	//errorMessage
	//innerExceptionErrorMessage
	public string ErrorMessage
	{
		get { return errorMessage; }
	}
	public string InnerExceptionErrorMessage
	{
		get { return innerExceptionErrorMessage; }
	}
	public MostRecentExceptionType ExceptionType
	{
		get { return mostRecentExceptionType; }
	}
	public string ServerExceptionErrorCode
	{
		get { return serverExceptionErrorCode; }
	}
	public int ClientExceptionErrorCode
	{
		get { return clientExceptionErrorCode; }
	}
	public string ClientExceptionErrorName
	{
		get { return clientExceptionErrorName; }
	}
	public string ServerExceptionDetailedMessage
	{
		get { return serverExceptionDetailedMessage; }
	}
	/// <summary>
	/// False after any forwarding call that resets and then succeeds, true once a catch block has
	/// captured an exception.
	/// </summary>
	public bool LastOperationThrewException
	{
		get { return lastOperationThrewException; }
	}
	//***********************************************************************************************

	public void SetDefaultServerURL()
	{
		//No string parameters, no custom deserialization necessary

		ResetExceptionInfo();
		
		// ServerException and ClientException have to be caught before the general Exception,
		// which the compiler enforces, so that each reaches its own CaptureException overload. The
		// bare throw rethrows the original object with its stack trace, so .NET callers still get
		// the exception while COM callers read the fields.
		try
		{
			theClient.SetDefaultServerURL();
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	public void SetServerURL(string URL)
	{
		ResetExceptionInfo();
		
		try
		{
			theClient.SetServerURL(URL);
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	/// <summary>
	/// The credentials are handed straight to the helper; this wrapper keeps no copy of them.
	/// </summary>
	public void AuthenticateUser (string username, string password, string domain)
	{
		ResetExceptionInfo();

		try
		{
			theClient.AuthenticateUser(username,password,domain);
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	public bool IsAuthenticated () 
	{
		ResetExceptionInfo();

		try
		{
			return theClient.IsAuthenticated();
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	public void Disconnect () 
	{
		ResetExceptionInfo();

		try
		{
			theClient.Disconnect();
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	public void TerminateSession () 
	{
		ResetExceptionInfo();

		try
		{
			theClient.TerminateSession();
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	public void SetProxy(string address, bool bypassOnLocal)
	{
		ResetExceptionInfo();

		try
		{
			theClient.SetProxy(address,bypassOnLocal);
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	public void SetIOTimeout(int timeout)
	{
		ResetExceptionInfo();

		try
		{
			theClient.SetIOTimeout(timeout);
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	/// <summary>
	/// Neither accessor resets or captures error state, so a failure here propagates while the
	/// error fields still describe the previous call.
	/// </summary>
	public string ActiveConnector
	{
		get
		{
			return theClient.CurrentDMS;
		}
		set{
			theClient.CurrentDMS = value;
		}
	}

	/// <summary>
	/// Like ActiveConnector, this read has no reset and no capture.
	/// </summary>
	public string RepositoryServiceVersion
	{
		get
		{
			//A simple string return, no managed deserialization necessary
			return theClient.RepositoryServiceVersion;
		}
	}

	/// <summary>
	/// The attribute XML is parsed inside the try, before the helper is called, so malformed filter
	/// text fails without reaching the helper and is recorded as a general exception. Null passes a
	/// null array and an empty string passes an empty one.
	/// </summary>
	public string ListFolders (string folderID, string attributesToReturn, ListingLevel listingLevel)
	{
		ResetExceptionInfo();

		try
		{
			AttributeEntry[] atts = DeserializeAttributes(attributesToReturn);
			FolderDocumentType[] folders = theClient.ListFolders(folderID,atts,listingLevel);
			// A successful call returns an Objects document, an empty one when the helper gives
			// back null.
			return SerializeObjects(folders);
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	/// <summary>
	/// Same parse, forward and serialize path as ListFolders, with listDocumentsOnly passed through
	/// unchanged.
	/// </summary>
	public string ListObjects (string folderID, string attributesToReturn, bool listDocumentsOnly)
	{
		ResetExceptionInfo();

		try
		{
			AttributeEntry[] atts = DeserializeAttributes(attributesToReturn);
			FolderDocumentType[] objects = theClient.ListObjects(folderID,atts,listDocumentsOnly);
			return SerializeObjects(objects);
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	/// <summary>
	/// The helper's string is returned unchanged; only failures go through the error fields.
	/// </summary>
	public string AddFolder(string parentFolderID,string folderName)
	{
		ResetExceptionInfo();

		try
		{
			return theClient.AddFolder(parentFolderID,folderName);
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	public string AddDocument(string folderID,string fileToUpload,bool overwrite)
	{
		ResetExceptionInfo();

		try
		{
			return theClient.AddDocument(folderID,fileToUpload,overwrite);
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	public string GetDocument(string documentID,string outputFolder)
	{
		ResetExceptionInfo();

		try
		{
			return theClient.GetDocument(documentID,outputFolder);
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	public void UpdateDocument(string documentID, string fileToUpload)
	{
		ResetExceptionInfo();

		try
		{
			theClient.UpdateDocument(documentID,fileToUpload);
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	public void Delete(string objectID)
	{
		ResetExceptionInfo();

		try
		{
			theClient.Delete(objectID);
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	public void Copy(string objectID, string destinationFolderID, bool overwrite)
	{
		ResetExceptionInfo();

		try
		{
			theClient.Copy(objectID,destinationFolderID,overwrite);
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	public void Move(string objectID, string destinationFolderID, bool overwrite)
	{
		ResetExceptionInfo();

		try
		{
			theClient.Move(objectID,destinationFolderID,overwrite);
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	public void Rename(string objectID, string newName)
	{
		ResetExceptionInfo();

		try
		{
			theClient.Rename(objectID,newName);
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	public string ListPrintInstructions(string documentID)
	{
		ResetExceptionInfo();

		try
		{
			// The instruction array becomes a PrintInstructions document; an unrecognized type in
			// it fails the call after the helper has already returned.
			return SerializePrintInstructions(theClient.ListPrintInstructions(documentID));
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}
	public void AddPrintInstruction(string documentID,PrintInstructionType type,string fileToUpload, bool overwrite)
	{
		ResetExceptionInfo();

		try
		{
			theClient.AddPrintInstruction(documentID,type,fileToUpload,overwrite);
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	public void DeletePrintInstruction(string documentID, PrintInstructionType type)
	{
		ResetExceptionInfo();

		try
		{
			theClient.DeletePrintInstruction(documentID, type);
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	public string GetPrintInstruction(string documentID, PrintInstructionType type, string outputFolder)
	{
		ResetExceptionInfo();

		try
		{
			// The helper's file list becomes a Files document, and a null list gives an empty
			// Files root.
			return SerializeFileList(theClient.GetPrintInstruction(documentID, type, outputFolder));
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	public string GetAttributes(string objectID,string requestedAttributes)
	{
		ResetExceptionInfo();

		try
		{
			// The requested attributes are parsed first, then the helper's answer is serialized; a
			// null answer gives a null string, not an empty Attributes element.
			AttributeEntry[] atts = DeserializeAttributes(requestedAttributes);
			return SerializeAttributes(theClient.GetObjectAttributes(objectID, atts));
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	public void SetAttributes(string objectID,string attributes)
	{
		ResetExceptionInfo();

		try
		{
			// An empty string sends a zero-length array and null sends null, so the helper
			// receives two different values for the two inputs.
			AttributeEntry[] atts = DeserializeAttributes(attributes);
			theClient.SetObjectAttributes(objectID, atts);
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	public string GetSupportedDocumentAttributes(string objectID)
	{
		ResetExceptionInfo();

		try
		{
			// As with GetAttributes, a null array from the helper comes back as a null string.
			return SerializeAttributes(theClient.GetSupportedDocumentAttributes(objectID));
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	public string GetSupportedContainerAttributes(string objectID)
	{
		ResetExceptionInfo();

		try
		{
			return SerializeAttributes(theClient.GetSupportedContainerAttributes(objectID));
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	public string GetUnsupportedStandardAttributes(string objectID)
	{
		ResetExceptionInfo();

		try
		{
			return SerializeAttributes(theClient.GetUnsupportedStandardAttributes(objectID));
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	/// <summary>
	/// Uses the same attribute XML format as SetAttributes, parsed by DeserializeAttributes before
	/// the helper is called.
	/// </summary>
	public void AddDocumentAttributes(string objectID, string attributes) 
	{
		ResetExceptionInfo();

		try
		{
			AttributeEntry[] atts = DeserializeAttributes(attributes);
			theClient.AddDocumentAttributes(objectID,atts);
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	/// <summary>
	/// LockDocument and UnlockDocument follow the same reset, forward, capture and rethrow pattern
	/// as the other forwarding methods.
	/// </summary>
	public void LockDocument (string documentID) {
		ResetExceptionInfo();

		try
		{
			theClient.LockDocument(documentID);
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	public void UnlockDocument (string documentID) {
		ResetExceptionInfo();

		try
		{
			theClient.UnlockDocument(documentID);
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	public void SetCatalogReady(string documentID)
	{
		ResetExceptionInfo();

		try
		{
			theClient.SetCatalogReady(documentID);
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	public void SetOffCatalogReady(string documentID)
	{
		ResetExceptionInfo();

		try
		{
			theClient.SetOffCatalogReady(documentID);
		}
		catch(ServerException e)
		{
			CaptureException(e);
			throw;
		}
		catch(ClientException e)
		{
			CaptureException(e);
			throw;
		}
		catch(Exception e)
		{
			CaptureException(e);
			throw;
		}
	}

	#region IDisposable Members
	/// <summary>
	/// Disposes the helper and tells the GC not to run the finalizer, which would otherwise call
	/// Dispose(false) later.
	/// </summary>
	public void Dispose() 
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	private void Dispose(bool disposing) 
	{
		// The disposed flag makes every call after the first a no-op, so disposing twice does not
		// dispose the helper twice.
		if(!this.disposed)
		{
			// Only the explicit path disposes theClient; when running from the finalizer, managed
			// objects may already have been finalized, so they are left alone.
			if(disposing)
			{
				theClient.Dispose();
			}
			// Shared cleanup logic.
			this.disposed = true;
		}
	}

	/// <summary>
	/// Runs only if Dispose was never called, and then releases nothing managed.
	/// </summary>
	~StringBasedCSClient()
	{
		Dispose(false);
	}
	#endregion

	/// <summary>
	/// Created with the wrapper and used by every forwarding method; it is the only object that
	/// Dispose releases.
	/// </summary>
	RMSClientHelper theClient = new RMSClientHelper();
	private bool disposed = false;
}
}
