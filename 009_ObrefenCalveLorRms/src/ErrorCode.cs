/*
 * Defines the numeric error codes of the client API, laid out in bands so a code's range shows
 * where it came from. Each band has a base value: 4000, 6000 and 8000 for the language clients,
 * then multiples of 10000 for the common errors and each repository. Specific codes are written as
 * base plus a small offset, so DS_StoreFailed is 20000 + 13 = 20013. The file system and
 * Documentum bands, and the three client bases, have only their base member. Every offset shown is
 * below 100, so no band's codes reach the next band.
 */
namespace Obrefen.CalveLor.Rms
{
	/// <summary>
	/// The enum is backed by int. NoErrors is 0, so a default ErrorCode reads as NoErrors.
	/// AnyError, at 100, is below every band base.
	/// </summary>
	public enum ErrorCode : int
	{
		// =============================================================================
		// ErrorCode used to represent all client API error.
		// =============================================================================
		NoErrors = 0,

        // Any general error code
        AnyError = 100,

		// C++ client API error codes started from 4000.
		CPP_ClientErrorBase = 4000,

		// C# client API error codes started from 6000.
		CSharp_ClientErrorBase = 6000,

        // Java client API error coes started from 8000.
        Java_ClientErrorBase = 8000,

		// common errors start from 10000
		CommonErrorBase = 10000,
		/// <summary>
		/// Common codes are CommonErrorBase plus 1 to 7, for example FileNotFound is 10000 + 3 =
		/// 10003.
		/// </summary>
		UnknownError				= CommonErrorBase+  1,
		DMSTypeUnknownError			= CommonErrorBase+  2,
		FileNotFound				= CommonErrorBase+  3,
		ZipException				= CommonErrorBase+  4,
		ViException					= CommonErrorBase+  5,
		VIPP_SingleSubmissionInstance = CommonErrorBase+  6,
		/// <summary>
		/// NotAuthenticated, 10007, is a separate code from DS_NotAuthenticated (20001),
		/// SP_NotAuthenticated (50006) and WD_NotAuthenticated (70004).
		/// </summary>
		NotAuthenticated			= CommonErrorBase+  7,

		// DS repository client errors start from 20000
		DS_ErrorBase				= 20000, 
		/// <summary>
		/// DS codes run from 20001 to 20053 with no gaps.
		/// </summary>
		DS_NotAuthenticated			= DS_ErrorBase+  1,
		DS_InvalidRepObj			= DS_ErrorBase+  2,
		DS_UnknownError				= DS_ErrorBase+  3,
		DS_AuthenticationError		= DS_ErrorBase+  4,
		DS_DeleteFailed				= DS_ErrorBase+  5,
		DS_InvalidObjectType		= DS_ErrorBase+  6,
		DS_InvalidObjectId			= DS_ErrorBase+  7,
		DS_MkColFailed				= DS_ErrorBase+  8,
		DS_AddPrintInstructionsFailed=DS_ErrorBase+9,
		DS_GetListingFailed			= DS_ErrorBase+ 10,
		DS_RetrieveFailed			= DS_ErrorBase+ 11,
		DS_GetAttributesFailed		= DS_ErrorBase+ 12,
		DS_StoreFailed				= DS_ErrorBase+ 13,
		DS_GetRenditionsFailed		= DS_ErrorBase+ 14,
		DS_RetrieveSchemaFailed		= DS_ErrorBase+ 15,
		DS_AttributesFailedVerification			= DS_ErrorBase+ 16,
		DS_SaveAttributesFailed		= DS_ErrorBase+ 17,
		DS_RefreshPrintInstructionsFailed=DS_ErrorBase+18,
		DS_RefreshRenditionsFailed	=DS_ErrorBase+19,
		DS_RetrievePreferredVersionFailed = DS_ErrorBase+20,
		/// <summary>
		/// The four ParseCookie codes are 20021 to 20024, and DS_InvalidSetCookieData follows at
		/// 20025.
		/// </summary>
		DS_ParseCookieNoTokensFound = DS_ErrorBase+21,
		DS_ParseCookieNotEnoughTokens = DS_ErrorBase+22,
		DS_ParseCookieInvalidFormat = DS_ErrorBase+23,
		DS_ParseCookiePathNotFound = DS_ErrorBase+24,
		DS_InvalidSetCookieData = DS_ErrorBase+25,
		DS_SearchFailed = DS_ErrorBase+26,
		DS_SearchForCatalogReadyItemsFailed = DS_ErrorBase+27,
		/// <summary>
		/// DS_RetrieveSchemaMaxTriesExceeded, 20028, is separate from DS_RetrieveSchemaFailed,
		/// 20015.
		/// </summary>
		DS_RetrieveSchemaMaxTriesExceeded = DS_ErrorBase+28,
		DS_DocumentRenameNotSupported = DS_ErrorBase+29,
		DS_FailedToLogon = DS_ErrorBase+30,
		DS_ObjectDoesNotExist = DS_ErrorBase+31,
		DS_UnableToConnectToServer = DS_ErrorBase+32,
		/// <summary>
		/// From here up to 20053 the names drop the DS_ prefix but still sit in the DS band, so
		/// CollectionCreationFailed is 20000 + 33 = 20033.
		/// </summary>
		CollectionCreationFailed = DS_ErrorBase+33,
		ExceptionDSIDIsInvalid = DS_ErrorBase+34,
		ExceptionDSSynchronizationFailed = DS_ErrorBase+35,
		ExceptionDSTypeIsInvalid = DS_ErrorBase+36,
		ExceptionHttpStatusCode = DS_ErrorBase+37,
		ExceptionUnSpecified = DS_ErrorBase+38,
		FailedToRefreshCollectionAttributes = DS_ErrorBase+39,
		FailedToUpdateAttribute = DS_ErrorBase+40,
		InvalidAttributeValue = DS_ErrorBase+41,
		/// <summary>
		/// InvalidCookie, 20042, and the cookie codes at 20043, 20044 and 20046 are separate from
		/// the ParseCookie codes 20021 to 20024.
		/// </summary>
		InvalidCookie = DS_ErrorBase+42,
		InvalidCookieDataInResponse = DS_ErrorBase+43,
		InvalidCookieInResponse = DS_ErrorBase+44,
		InvalidDocuShareCredentials = DS_ErrorBase+45,
		InvalidFormatCookieValue = DS_ErrorBase+46,
		InvalidServerAddress = DS_ErrorBase+47,
		InvalidServerPath = DS_ErrorBase+48,
		NoCookieValuesInResponse = DS_ErrorBase+49,
		ObjectDeletionFailed = DS_ErrorBase+50,
		ObjectTypeNotSupported = DS_ErrorBase+51,
		ReadCollectionAttributesFailed = DS_ErrorBase+52,
		/// <summary>
		/// At 20053 this is the highest DS code. It is distinct from DS_SearchFailed, 20026.
		/// </summary>
		SEARCH_FAILED_FAILED_STATUS_CODE_MISMATCH = DS_ErrorBase+53,

		// XDOX repository service error start from 30000
		XDL_ErrorBase				= 30000,
		/// <summary>
		/// XDL codes run from 30001 to 30026 with no gaps.
		/// </summary>
		XDL_UnknownError			= XDL_ErrorBase+  1,
		XDL_InvalidUserName			= XDL_ErrorBase+  2,
		XDL_AuthenticationError		= XDL_ErrorBase+  3,
		XDL_CreateCabinetError		= XDL_ErrorBase+  4,
		XDL_CreateFolderError		= XDL_ErrorBase+  5,
		XDL_UnsupportedAttribute	= XDL_ErrorBase+  6,
		XDL_ReadOnlyAttribute		= XDL_ErrorBase+  7,
		XDL_UnsupportAttributeType	= XDL_ErrorBase+  8,
		XDL_InvalidAttributeValue	= XDL_ErrorBase+  9,
		XDL_GetObjectPathError		= XDL_ErrorBase+ 10,
		XDL_GetCollectionPathError	= XDL_ErrorBase+ 11,
		XDL_CabinetOffline			= XDL_ErrorBase+ 12,
        XDL_ConversionException     = XDL_ErrorBase+ 13,
        XDL_CannotAddJdfToRdo		= XDL_ErrorBase+ 14,
		XDL_InvalidJobTicketType	= XDL_ErrorBase+ 15,
		XDL_JobTicketAlreadyExist	= XDL_ErrorBase+ 16,
		XDL_JobTicketNotExist		= XDL_ErrorBase+ 17,
		XDL_InvalidRenditionType    = XDL_ErrorBase+ 18,
		XDL_RenditionAlreadyExist   = XDL_ErrorBase+ 19,
		XDL_RenditionNotExist       = XDL_ErrorBase+ 20,
		XDL_NotFoundLastModifiedDate= XDL_ErrorBase+ 21,
		XDL_InvalidLastModifiedDate = XDL_ErrorBase+ 22,
		/// <summary>
		/// The two OutOfRange codes are 30023 for position and 30024 for page size.
		/// </summary>
		XDL_PositionOutOfRange      = XDL_ErrorBase+ 23,
		XDL_PageSizeOutOfRange      = XDL_ErrorBase+ 24,
		XDL_InvalidParameter        = XDL_ErrorBase+ 25,
		/// <summary>
		/// At 30026 this is the highest XDL code.
		/// </summary>
		XDL_UpdatedObjectNameDifference = XDL_ErrorBase+ 26,

		// File system repository service error start from 40000
		FS_ErrorBase				= 40000,

		// Sharepoint repository service error start from 50000
		SP_ErrorBase				= 50000,
		/// <summary>
		/// SharePoint codes run from 50001 to 50039 with no gaps.
		/// </summary>
		SP_UnknownError				= SP_ErrorBase+  1, 
		SP_InvalidArgument			= SP_ErrorBase+  2, 
		SP_FailedToLogon			= SP_ErrorBase+  3, 
		SP_InvalidUser				= SP_ErrorBase+  4, 
		SP_FailedToAuthenticate		= SP_ErrorBase+  5, 
		SP_NotAuthenticated			= SP_ErrorBase+  6, 
		SP_UnauthorizedAccess		= SP_ErrorBase+  7, 
		SP_ObjectDoesNotExist		= SP_ErrorBase+  8, 
		SP_ObjectAlreadyExists		= SP_ErrorBase+  9, 
		/// <summary>
		/// The four copy and move limits on the top folder and the root take 50010 to 50013. Moving
		/// to the same folder is separate, at 50019.
		/// </summary>
		SP_UnableToCopyTopFolder	= SP_ErrorBase+ 10, 
		SP_UnableToCopyToRoot		= SP_ErrorBase+ 11, 
		SP_UnableToMoveTopFolder	= SP_ErrorBase+ 12, 
		SP_UnableToMoveToRoot		= SP_ErrorBase+ 13, 
		SP_WebConnectionError		= SP_ErrorBase+ 14, 
		SP_InvalidServer			= SP_ErrorBase+ 15, 
		SP_InvalidObjectName		= SP_ErrorBase+ 16, 
		SP_LongObjectName			= SP_ErrorBase+ 17, 
		SP_UnableToModifyExt		= SP_ErrorBase+ 18, 
		SP_UnableToMoveToSameFolder	= SP_ErrorBase+ 19, 
		SP_FailedToGetVersion		= SP_ErrorBase+ 20, 
		SP_LongAttributeValue		= SP_ErrorBase+ 21, 
		SP_InvalidAttrFormat		= SP_ErrorBase+ 22, 
		SP_UnableToCreateSubfolder	= SP_ErrorBase+ 23,
		SP_UnableToCreateDocument	= SP_ErrorBase+ 24, 
		SP_UnableToAddJobTicket		= SP_ErrorBase+ 25, 
		SP_UnableToAddRendition		= SP_ErrorBase+ 26,
		SP_UnableToResolveServer	= SP_ErrorBase+ 27,
		SP_AttrDoesNotExist			= SP_ErrorBase+ 28,
		SP_UnableToGetAttr			= SP_ErrorBase+ 29,
		SP_UnableToSetAttr			= SP_ErrorBase+ 30,
		SP_InvalidAttrType			= SP_ErrorBase+ 31,
		SP_AttrTypeIsNotSupported	= SP_ErrorBase+ 32,
		SP_InvalidServerUrl			= SP_ErrorBase+ 33,
		SP_SameNameObjectExists		= SP_ErrorBase+ 34,
		SP_InvalidZipFile			= SP_ErrorBase+ 35,
		SP_DocumentCheckedOut		= SP_ErrorBase+ 36,
		SP_SizeTooLarge				= SP_ErrorBase+ 37,
		SP_SiteIsNotSupported		= SP_ErrorBase+ 38,
		/// <summary>
		/// At 50039 this is the highest SharePoint code.
		/// </summary>
		SP_AttrAlreadyExists		= SP_ErrorBase+ 39,

		// Documentum service error start from 60000
		DT_ErrorBase				= 60000,

		// Web Dav service error start from 70000
		WD_ErrorBase				= 70000,
		/// <summary>
		/// WebDav codes run from 70001 to 70015.
		/// </summary>
		WD_UnknownError				= WD_ErrorBase+  1, 
		WD_InvalidParameter			= WD_ErrorBase+  2, 
		WD_InvalidUser				= WD_ErrorBase+  3, 
		WD_NotAuthenticated			= WD_ErrorBase+  4, 
		WD_UnauthorizedAccess		= WD_ErrorBase+  5, 
		WD_ObjectNotExist			= WD_ErrorBase+  6, 
		WD_ObjectAlreadyExists		= WD_ErrorBase+  7, 
		WD_HttpError				= WD_ErrorBase+  8,
		WD_AttrNotExist				= WD_ErrorBase+  9,
		/// <summary>
		/// ExGetAttributesFailed, 70010, and the names after it drop the WD_ prefix but stay in the
		/// WebDav band.
		/// </summary>
		ExGetAttributesFailed		= WD_ErrorBase+ 10,
		ExUnknownRmsAttribute		= WD_ErrorBase+ 11,
		InfrastructureProcessingError = WD_ErrorBase+ 12,
		RdoAlreadyExists			= WD_ErrorBase+ 13,
		RdoNotFound					= WD_ErrorBase+ 14,
		/// <summary>
		/// RdsError, 70015, is the last member and the highest value in the enum.
		/// </summary>
		RdsError					= WD_ErrorBase+ 15

	} ;
}
