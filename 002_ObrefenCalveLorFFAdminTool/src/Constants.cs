/*
 * Supplies the admin tool's fixed settings and nearly all of its user-facing text from one class
 * of static members. A few values are compile-time constants: a default local repository service
 * URL, three group box heights and two numeric upper limits. The properties file path is rebuilt
 * from the installation directory on every read. Most other properties create a fresh
 * ResourceManager over the "FFAdminTool.FFATStrings" resources in this assembly and return the
 * string stored under a key spelled exactly like the property's name, so each result follows the
 * UI culture current at the moment of the read. Two properties return fixed HTML file names
 * instead, and GetMyResourcesString does the same resource lookup for any key the caller supplies.
 * No state is kept between calls, so members can be read in any order and from any thread without
 * setup.
 */
using System;
using System.Resources;
using System.Reflection;

namespace Obrefen.CalveLor.FFAdminTool
{
	/// <summary>
	/// Every member is static or const, so an instance carries nothing of its own. Callers read
	/// everything through the type name.
	/// </summary>
	public class Constants
	{
		/// <summary>
		/// Built by plain concatenation each time it is read: Config.GetInstallationDirectory is
		/// called anew and its result is used exactly as returned, with the leading backslash of
		/// the verbatim literal supplying the separator. For a directory of C:\App the result is
		/// C:\App\RMSServerList.properties. Nothing here checks that the directory or the file
		/// exists, and the value is not cached.
		/// </summary>
		public static string propertyFile {get{return obrefen.dgpcmncs.core.tools.Config.GetInstallationDirectory() + @"\RMSServerList.properties";}}

		/// <summary>
		/// Because this is a const, its value is copied into every assembly compiled against it, so
		/// changing it means rebuilding those callers as well as this one. It points at port 8090
		/// on the local machine, at an .asmx path, which is the ASP.NET web service form.
		/// </summary>
		public const string defaultLocalRmsServer = "http://localhost:8090/RepositoryService.asmx";
		/// <summary>
		/// The three heights form a fixed ladder: the with-example height is 24 more than the plain
		/// one (104 - 80), and the doc base height is 96 more than the plain one (176 - 80), or 72
		/// more than the with-example one. Changing one without the others changes those gaps.
		/// </summary>
		public const int locationGroupBoxHeightWithoutExample=80;
		public const int locationGroupBoxHeightWithExample=104;
		public const int locationGroupBoxHeightWithDocBase=176;
		/// <summary>
		/// 100000000 is well below int's maximum of 2147483647, so a parsed int can be compared
		/// with it without overflow. Nothing in this class applies it to defaultIOTimeout, which
		/// comes back as unchecked text.
		/// </summary>
		public const int iotimeoutMaxLimit=100000000;
		/// <summary>
		/// 65536 is 2 to the 16th, one more than 65535, the largest value a 16-bit port field can
		/// hold. A strict less-than test against this limit therefore admits exactly 0 to 65535.
		/// </summary>
		public const int portMaxLimit=65536;

		/// <summary>
		/// Caption half of a caption and message pair, with InvalidFieldMessageString just below
		/// it. Each half is a separate key and a separate lookup.
		/// </summary>
		public static string InvalidFieldCaptionString
		{
			get
			{
				// The base name is the manifest resource name, not the C# namespace: the manager
				// looks for FFAdminTool.FFATStrings.resources, which differs from the
				// Obrefen.CalveLor.FFAdminTool namespace declared above. GetExecutingAssembly
				// returns the assembly containing this class, whichever assembly the caller lives
				// in.
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				// GetString uses the current thread's UI culture and falls back through parent
				// cultures to the neutral resources. A key absent from every level returns null
				// rather than throwing. A resource set that cannot be found at all raises
				// MissingManifestResourceException.
				return Resx.GetString("InvalidFieldCaptionString");
			}
		}
		public static string InvalidFieldMessageString
		{
			get
			{
				// A loaded resource set is cached inside the manager instance that loaded it.
				// Because each read here constructs a new manager, one read never reuses what an
				// earlier read loaded.
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("InvalidFieldMessageString");
			}
		}

		#region Messages
		/// <summary>
		/// As with every lookup in this region, the key literal matches the property name character
		/// for character. Renaming the property leaves the key untouched, but editing the literal
		/// changes which entry is read.
		/// </summary>
		public static string idsFFAT
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("idsFFAT");
			}
		}
		public static string idsbackupwarning
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("idsbackupwarning");
			}
		}
		/// <summary>
		/// Key matching in GetString is case-sensitive by default, so the lowercase ids-prefixed
		/// keys and the PascalCase keys in the same resource set are distinct entries. A key
		/// differing only in case would not be found.
		/// </summary>
		public static string idsbackupsuccess
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("idsbackupsuccess");
			}
		}
		/// <summary>
		/// Backup text is split by subject and stage, with directory services and workflow each
		/// having their own start and failure keys. Each can therefore be reworded or translated on
		/// its own.
		/// </summary>
		public static string DirectoryServicesBackupStart
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("DirectoryServicesBackupStart");
			}
		}
		/// <summary>
		/// These failure texts are plain strings with no exception attached. Any error detail has
		/// to be combined with them outside this class.
		/// </summary>
		public static string WorkflowBackupFailure
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("WorkflowBackupFailure");
			}
		}
		public static string WorkflowBackupStart
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("WorkflowBackupStart");
			}
		}
		public static string DirectoryServicesBackupFailure
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("DirectoryServicesBackupFailure");
			}
		}
		/// <summary>
		/// This is a different key from idsbackupsuccess above. Both entries must exist in the
		/// resources for both properties to return text rather than null.
		/// </summary>
		public static string BackupSuccess
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("BackupSuccess");
			}
		}
		/// <summary>
		/// Each of the seven backup keys above has a restore counterpart in this group: the
		/// directory services and workflow start and failure texts, a general success text, and the
		/// ids-prefixed warning and success texts.
		/// </summary>
		public static string DirectoryServicesRestoreStart
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("DirectoryServicesRestoreStart");
			}
		}
		public static string RestoreSuccess
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("RestoreSuccess");
			}
		}
		public static string WorkflowRestoreFailure
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("WorkflowRestoreFailure");
			}
		}
		public static string WorkflowRestoreStart
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("WorkflowRestoreStart");
			}
		}
		public static string DirectoryServicesRestoreFailure
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("DirectoryServicesRestoreFailure");
			}
		}
		public static string idsrestorewarning
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("idsrestorewarning");
			}
		}
		public static string idsrestoresuccess
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("idsrestoresuccess");
			}
		}



		/// <summary>
		/// Because each property reads only one key, a caller that needs both the caption and the
		/// message of a pair triggers two manager constructions and two lookups.
		/// </summary>
		public static string connectionsPageNameNotUniqueCaption
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("connectionsPageNameNotUniqueCaption");
			}
		}
		public static string connectionsPageNameNotUniqueMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("connectionsPageNameNotUniqueMessage");
			}
		}
		public static string rmsServerURLMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("rmsServerURLMessage");
			}
		}
		public static string rmsServerURLCaption
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("rmsServerURLCaption");
			}
		}
		public static string removeRMSServerMappingMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("removeRMSServerMappingMessage");
			}
		}
		public static string removeRMSServerMappingCaption
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("removeRMSServerMappingCaption");
			}
		}
		public static string invalidRMSURLMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("invalidRMSURLMessage");
			}
		}
		public static string invalidRMSURLCaption
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("invalidRMSURLCaption");
			}
		}
		public static string resourceAlreadyInUseMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("resourceAlreadyInUseMessage");
			}
		}
		public static string resourceAlreadyInUseCaption
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("resourceAlreadyInUseCaption");
			}
		}
		/// <summary>
		/// This key is separate from removeRMSServerMappingMessage above. Neither entry falls back
		/// to the other when it is missing.
		/// </summary>
		public static string removeMappingMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("removeMappingMessage");
			}
		}
		public static string removeMappingCaption
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("removeMappingCaption");
			}
		}


		/// <summary>
		/// The success and failure texts are separate keys. None of these properties looks at a
		/// connection result; they only return wording.
		/// </summary>
		public static string testConnectionFailureMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("testConnectionFailureMessage");
			}
		}
		public static string testConnectionFailureCaption
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("testConnectionFailureCaption");
			}
		}
		public static string testConnectionSuccessMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("testConnectionSuccessMessage");
			}
		}
		public static string testConnectionSuccessCaption
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("testConnectionSuccessCaption");
			}
		}

		public static string RemoteDBConnectionErrorMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("RemoteDBConnectionErrorMessage");
			}
		}
		public static string RemoteDBConnectionErrorCaption
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("RemoteDBConnectionErrorCaption");
			}
		}
		public static string BrowseForSourceFolderMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("BrowseForSourceFolderMessage");
			}
		}
		public static string BrowseForDestinationFolderMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("BrowseForDestinationFolderMessage");
			}
		}

		/// <summary>
		/// The port and timeout validation texts here are stored wording. They are not built from
		/// portMaxLimit or iotimeoutMaxLimit, so changing either constant leaves the resource text
		/// as it was.
		/// </summary>
		public static string gatewayServicePortNumberMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("gatewayServicePortNumberMessage");
			}
		}
		public static string gatewayServicePortNumberCaption
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("gatewayServicePortNumberCaption");
			}
		}
		public static string iotimeoutNumberMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("iotimeoutNumberMessage");
			}
		}
		/// <summary>
		/// Too-large texts exist for the proxy port, the server port and the I/O timeout. By name
		/// they correspond to the two limits declared above: 65536 for ports and 100000000 for the
		/// timeout.
		/// </summary>
		public static string proxyportNumberTooLargeMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("proxyportNumberTooLargeMessage");
			}
		}
		public static string serverPortNumberTooLargeMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("serverPortNumberTooLargeMessage");
			}
		}
		public static string iotimeoutNumberTooLargeMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("iotimeoutNumberTooLargeMessage");
			}
		}
		public static string iotimeoutNumberCaption
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("iotimeoutNumberCaption");
			}
		}
		public static string serverPortNumberMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("serverPortNumberMessage");
			}
		}
		public static string serverPortNumberCaption
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("serverPortNumberCaption");
			}
		}
		public static string proxyportNumberMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("proxyportNumberMessage");
			}
		}
		public static string proxyportNumberCaption
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("proxyportNumberCaption");
			}
		}

		public static string removeRepositoryMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("removeRepositoryMessage");
			}
		}
		public static string removeRepositoryCaption
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("removeRepositoryCaption");
			}
		}
		public static string setActiveRepositoryMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("setActiveRepositoryMessage");
			}
		}
		public static string setActiveRepositoryCaption
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("setActiveRepositoryCaption");
			}
		}

		public static string invalidUniqueNameMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("invalidUniqueNameMessage");
			}
		}
		public static string invalidUniqueNameCaption
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("invalidUniqueNameCaption");
			}
		}

		/// <summary>
		/// Repository type names also come from resources, so their displayed form can change with
		/// the UI culture. A comparison between one of these and a stored configuration value can
		/// give a different answer under another culture.
		/// </summary>
		public static string documentLibraryWithSpace
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("documentLibraryWithSpace");
			}
		}
		public static string documentLibrary
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("documentLibrary");
			}
		}
		public static string documentum
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("documentum");
			}
		}
		public static string DocumentumDMType
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("DocumentumDMType");
			}
		}
		public static string docBaseName
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("docBaseName");
			}
		}
		public static string sharePoint
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("sharePoint");
			}
		}
		public static string docuShare
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("docuShare");
			}
		}
		public static string webDAV
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("webDAV");
			}
		}

		/// <summary>
		/// There are two keys for each of five repository types: one for the name used in the
		/// wizard and one for the location text. Adding a type means adding both keys and both
		/// properties.
		/// </summary>
		public static string documentLibraryUniqueNameInWizard
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("documentLibraryUniqueNameInWizard");
			}
		}
		public static string documentumUniqueNameInWizard
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("documentumUniqueNameInWizard");
			}
		}
		public static string docuShareUniqueNameInWizard
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("docuShareUniqueNameInWizard");
			}
		}
		public static string webDAVUniqueNameInWizard
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("webDAVUniqueNameInWizard");
			}
		}
		public static string sharePointUniqueNameInWizard
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("sharePointUniqueNameInWizard");
			}
		}
		public static string documentLibraryLocation
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("documentLibraryLocation");
			}
		}
		public static string documentumLocation
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("documentumLocation");
			}
		}
		public static string docuShareLocation
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("docuShareLocation");
			}
		}
		public static string webDAVLocation
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("webDAVLocation");
			}
		}
		public static string sharePointLocation
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("sharePointLocation");
			}
		}
		/// <summary>
		/// This text is read from resources rather than written as a literal. It is independent of
		/// the localhost host embedded in the const defaultLocalRmsServer, and the two can differ.
		/// </summary>
		public static string localhost
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("localhost");
			}
		}
		public static string remotehost
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("remotehost");
			}
		}
		public static string remoteComputer
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("remoteComputer");
			}
		}
		public static string localComputer
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("localComputer");
			}
		}
		/// <summary>
		/// Returned as a string straight from the resources. Nothing here parses it or checks it
		/// against iotimeoutMaxLimit, so text that is not a number comes back unchanged.
		/// </summary>
		public static string defaultIOTimeout
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("defaultIOTimeout");
			}
		}
		/// <summary>
		/// The default client connection address is split across four keys: protocol, name or IP,
		/// port and virtual directory. This class never joins them into one URI.
		/// </summary>
		public static string defaultRMSClientConnectionURIProtocol
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("defaultRMSClientConnectionURIProtocol");
			}
		}
		public static string defaultRMSClientConnectionNameOrIP
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("defaultRMSClientConnectionNameOrIP");
			}
		}
		/// <summary>
		/// Also text rather than a number. It is not compared with portMaxLimit here.
		/// </summary>
		public static string defaultRMSClientConnectionPort
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("defaultRMSClientConnectionPort");
			}
		}
		public static string defaultRMSClientConnectionVirtualDirectory
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("defaultRMSClientConnectionVirtualDirectory");
			}
		}
		public static string defaultDocushareLocalPath
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("defaultDocushareLocalPath");
			}
		}

		public static string rmsClientConnectionTypeModifier
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("rmsClientConnectionTypeModifier");
			}
		}
		public static string rmsClientConnectionLocationModifier
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("rmsClientConnectionLocationModifier");
			}
		}
		public static string rmsClientConnectionStatusModifier
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("rmsClientConnectionStatusModifier");
			}
		}
		public static string couldNotResolveComputerNameOrIPAddressMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("couldNotResolveComputerNameOrIPAddressMessage");
			}
		}
		public static string couldNotResolveComputerNameOrIPAddressCaption
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("couldNotResolveComputerNameOrIPAddressCaption");
			}
		}
		public static string defaultServer
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("defaultServer");
			}
		}
		public static string couldNotResolveDMSStatusMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("couldNotResolveDMSStatusMessage");
			}
		}
		public static string couldNotResolveDMSStatusCaption
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("couldNotResolveDMSStatusCaption");
			}
		}
		public static string couldNotResolveDMSLocationMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("couldNotResolveDMSLocationMessage");
			}
		}
		public static string couldNotResolveDMSLocationCaption
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("couldNotResolveDMSLocationCaption");
			}
		}


		public static string computerNameOrIPAddress
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("computerNameOrIPAddress");
			}
		}
		public static string connectionStringUri
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("connectionStringUri");
			}
		}
		public static string defaultLocalDocumentLibraryConnectionName
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("defaultLocalDocumentLibraryConnectionName");
			}
		}
		public static string invalidUriCaption
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("invalidUriCaption");
			}
		}
		public static string invalidUriMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("invalidUriMessage");
			}
		}
		public static string invalidProxyAddressCaption
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("invalidProxyAddressCaption");
			}
		}
		public static string invalidProxyAddressMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("invalidProxyAddressMessage");
			}
		}
		public static string invalidHostNameCaption
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("invalidHostNameCaption");
			}
		}
		public static string invalidHostNameMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("invalidHostNameMessage");
			}
		}
		public static string repositoryConnectionsTabPage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("repositoryConnectionsTabPage");
			}
		}
		public static string repositoryAuthenticationServerTabPage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("repositoryAuthenticationServerTabPage");
			}
		}

		public static string repositoryAuthenticationServerTabPageSingleServer
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("repositoryAuthenticationServerTabPageSingleServer");
			}
		}
		public static string repositoryAuthenticationServerTabPageComputerName
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("repositoryAuthenticationServerTabPageComputerName");
			}
		}


		public static string repositoryAuthenticationServerTabPageApplyLabel
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("repositoryAuthenticationServerTabPageApplyLabel");
			}
		}
		/// <summary>
		/// Tab page titles and their failedToLoad texts come in matching pairs: repository
		/// connections, authentication server, conversion settings, the misSetup page, backup and
		/// restore. failedToLoadUsersPage has no tab page title property in this class.
		/// </summary>
		public static string failedToLoadRepositoryConnections
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("failedToLoadRepositoryConnections");
			}
		}
		public static string failedToLoadAuthenticationServer
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("failedToLoadAuthenticationServer");
			}
		}
		public static string ConversionSettingsTabPage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("ConversionSettingsTabPage");
			}
		}
		public static string failedToLoadConversionSettings
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("failedToLoadConversionSettings");
			}
		}
		public static string misSetupTabPage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("misSetupTabPage");
			}
		}
		public static string backupTabPage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("backupTabPage");
			}
		}

		public static string failedToLoadMISSetup
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("failedToLoadMISSetup");
			}
		}
		public static string failedToLoadBackup
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("failedToLoadBackup");
			}
		}
		public static string failedToLoadRestore
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("failedToLoadRestore");
			}
		}
		public static string restoreTabPage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("restoreTabPage");
			}
		}

		public static string otherExceptionRFAParameters
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("otherExceptionRFAParameters");
			}
		}

		public static string failedToLoadUsersPage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("failedToLoadUsersPage");
			}
		}

		/// <summary>
		/// Example URIs exist as keys for three of the five repository types. Because they are
		/// resources, they can be localized like the rest.
		/// </summary>
		public static string docuShareExampleUri
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("docuShareExampleUri");
			}
		}
		public static string webDAVExampleUri
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("webDAVExampleUri");
			}
		}
		public static string sharePointExampleUri
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("sharePointExampleUri");
			}
		}

		public static string localLocationLabel
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("localLocationLabel");
			}
		}
		public static string remoteLocationLabel
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("remoteLocationLabel");
			}
		}

		public static string storeConnectionErrorCaption
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("storeConnectionErrorCaption");
			}
		}
		public static string storeConnectionErrorMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("storeConnectionErrorMessage");
			}
		}

		/// <summary>
		/// The server failure text and the user name or password failure text are kept apart from
		/// the general testConnectionFailureMessage. This class does not decide which one applies
		/// to a given failure.
		/// </summary>
		public static string testConnectionServerFailureMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("testConnectionServerFailureMessage");
			}
		}
		public static string testConnectionUserNamePasswordFailureMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("testConnectionUserNamePasswordFailureMessage");
			}
		}
		/// <summary>
		/// Despite the Exception suffix, this and the next two properties only return message text.
		/// Nothing here constructs or throws an exception.
		/// </summary>
		public static string PasswordsMismatchException
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("PasswordsMismatchException");
			}
		}
		public static string EmptyPasswordException
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("EmptyPasswordException");
			}
		}
		public static string EmptyUserNameException
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("EmptyUserNameException");
			}
		}
		public static string UserInputError
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("UserInputError");
			}
		}
		public static string idsInvalidUsername
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("idsInvalidUsername");
			}
		}
		public static string restoreProgress
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("restoreProgress");
			}
		}
		public static string backupProgress
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("backupProgress");
			}
		}

		public static string loginInformation
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("loginInformation");
			}
		}
		public static string contactInformation
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("contactInformation");
			}
		}
		public static string statusActive
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("statusActive");
			}
		}
		public static string locationRemote
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("locationRemote");
			}
		}
		public static string locationLocal
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("locationLocal");
			}
		}
		public static string uniqueNameDefaultLocalDocumentLibrary
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("uniqueNameDefaultLocalDocumentLibrary");
			}
		}
		public static string serverErrorMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("serverErrorMessage");
			}
		}
        
		public static string cannotPerformConnectionTest
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("cannotPerformConnectionTest");
			}
		}

		/// <summary>
		/// Returned exactly as stored. If the stored text holds format items, they reach the caller
		/// unfilled, because no string.Format call happens here.
		/// </summary>
		public static string setFormattedString
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("setFormattedString");
			}
		}
		public static string removeFormattedString
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("removeFormattedString");
			}
		}
		public static string allFilesFilter
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("allFilesFilter");
			}
		}

		/// <summary>
		/// Unlike the surrounding properties, this returns a fixed literal without touching the
		/// resources. It is therefore the same under every UI culture, never null, and costs no
		/// manager construction.
		/// </summary>
		public static string addressUriTb
		{
			get
			{
				return "ADDRSS_URI_TB.html";
			}
		}
		/// <summary>
		/// Also a fixed literal: a bare file name ending in .html with no directory part. Any path
		/// it is joined to is supplied by the caller.
		/// </summary>
		public static string ipAddTb
		{
			get
			{
				return "IP_ADD_TB.html";
			}
		}
		public static string invalidDocBaseNameMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("invalidDocBaseNameMessage");
			}
		}
		public static string invalidDocBaseNameCaption
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("invalidDocBaseNameCaption");
			}
		}

		public static string sConnectionCaptionString
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("sConnectionCaptionString");
			}
		}
		public static string sConnectionMessageString
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("sConnectionMessageString");
			}
		}
		public static string ServicesStartupFailureCaption
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("ServicesStartupFailureCaption");
			}
		}
		public static string ServicesStartupFailureMessage
		{
			get
			{
				ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
				return Resx.GetString("ServicesStartupFailureMessage");
			}
		}
		/// <summary>
		/// Runs the same lookup as every resource property above, but with a caller-supplied key,
		/// so GetMyResourcesString("idsFFAT") returns the same text as idsFFAT. An unknown key
		/// returns null, matching is case-sensitive, and a null id makes GetString throw
		/// ArgumentNullException.
		/// </summary>
		public static string GetMyResourcesString(String id)
		{
			// A new manager is built on every call, as in the properties. Calling this in a loop
			// constructs one per iteration and loads the resource set again each time.
			ResourceManager Resx = new ResourceManager("FFAdminTool.FFATStrings", System.Reflection.Assembly.GetExecutingAssembly());
			return Resx.GetString(id);
		}
		#endregion Messages
	}
}
