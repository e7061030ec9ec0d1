/*
 * Builds and saves repository connector settings in two stores: the RMS configuration object in
 * rmsReadWrite, keyed as name plus ".Setting", and a client properties file
 * (Constants.propertyFile) that maps each connector name to a connection URI, type, location and
 * status. The constructor loads that file, and StoreConnectionInformation writes the server side
 * first, choosing a per-type method by DMS type, then the client side. StoreSettingsOnOk wraps
 * this with a duplicate-name check, and on rename it deletes the old entries first. Read-back
 * helpers recover status, location and host from the properties file. The rest are input
 * validators, registry readers for the installed configuration, and a reader and writer for
 * RMSServer.properties.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using System.IO;

using Obrefen.CalveLor.Rms.Configuration;
using Microsoft.Win32;
using dgpcmncs = obrefen.dgpcmncs.core.tools;
using diagnostics = obrefen.dgpcmncs.core.diagnostics;

namespace Obrefen.CalveLor.FFAdminTool
{
/// <summary>
/// Holds both configuration stores for one admin session, so every store and resolve call on the
/// same instance sees the same in-memory state.
/// </summary>
public class  FFAdminToolCommon
{
    /// <summary>
    /// Server-side configuration. Values set through its indexer use keys of the form uniqueName +
    /// ".Suffix" and reach disk only when StoreConfiguration is called.
    /// </summary>
    public IRMSConfigurationReadWrite rmsReadWrite;
    /// <summary>
    /// Client-side name-to-URI properties. They are loaded once in the constructor, changed by
    /// StoreClientConnectionInformation and written back to Constants.propertyFile on every client
    /// store.
    /// </summary>
    private dgpcmncs.Properties ServerURLProperties;

    public FFAdminToolCommon()
    {
        // The server configuration is created before the properties file is touched, so it exists
        // even when the file load fails below.
        rmsReadWrite = RMSConfigurationReadWrite.CreateConfiguration();
        ServerURLProperties = new dgpcmncs.Properties();
        try
        {
            // Any exception while loading counts as a missing file, and the object carries on with
            // an empty property set.
            ServerURLProperties.Load(Constants.propertyFile);
        }
        catch (System.Exception)
        {
            // File.Create makes a zero-length file, or truncates an existing one that failed to
            // load. Close releases the handle so that later Store calls can write to the path.
            File.Create(Constants.propertyFile).Close();
        }
    }

    public dgpcmncs.Properties serverURLProperties
    {
        get { return ServerURLProperties; }
    }

    /// <summary>
    /// Returns false when the server step fails (after a warning), when the client step returns
    /// false, or when any exception other than UriFormatException is thrown. A UriFormatException
    /// always reaches the caller, rethrown with a fixed message.
    /// </summary>
    public bool StoreConnectionInformation(ConnectorConfigurationInformation connectorInformation, bool updatingInformation)
    {
        bool connectionsStoredProperly = true;

        try
        {
            // The server step runs first, so a server failure returns before the client properties
            // file is changed.
            connectionsStoredProperly = StoreServerConnectionInformation(connectorInformation, updatingInformation);
            if (connectionsStoredProperly == false)
            {
                string caption = Constants.storeConnectionErrorCaption;
                string message = Constants.storeConnectionErrorMessage;
                MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return connectionsStoredProperly;
            }

            try
            {
                // This runs only after the server step succeeded or was skipped because
                // writeServerConfiguration is false.
                connectionsStoredProperly = StoreClientConnectionInformation(connectorInformation);
            }
            catch (UriFormatException)
            {
                throw new UriFormatException("URI not formatted correctly. Throwing exception to next layer.");
            }

            if (connectionsStoredProperly == false)
            {
                return connectionsStoredProperly;
            }
        }
        catch (UriFormatException)
        {
            // This also catches the UriFormatException thrown by the inner catch, so the caller
            // sees a single UriFormatException with the same message.
            throw new UriFormatException("URI not formatted correctly. Throwing exception to next layer.");
        }
        catch
        {
            // All other failures, including NullReferenceException from the per-type methods,
            // become a plain false with no message shown here.
            return false;
        }

        return connectionsStoredProperly;
    }

    /// <summary>
    /// Returns true without writing anything when writeServerConfiguration is false. Any type with
    /// no case in the switch, such as DocumentLibrary, also falls to default and reports success
    /// with nothing stored.
    /// </summary>
    public bool StoreServerConnectionInformation(ConnectorConfigurationInformation connectorInformation, bool updatingInformation)
    {
        bool connectionsStoredProperly = true;

        // This flag lets a caller update only the client-side entries for a connector.
        if (!connectorInformation.writeServerConfiguration)
        {
            return connectionsStoredProperly;
        }

        switch (connectorInformation.dmsType)
        {
            case DMSType.DocuShare:
                connectionsStoredProperly = StoreServerConnectionInformationDocushare(connectorInformation, updatingInformation);
                break;
            case DMSType.WebDav:
                connectionsStoredProperly = StoreServerConnectionInformationWebDAV(connectorInformation, updatingInformation);
                break;
            case DMSType.SharePoint:
                connectionsStoredProperly = StoreServerConnectionInformationSharepoint(connectorInformation, updatingInformation);
                break;
            case DMSType.Documentum:
                connectionsStoredProperly = StoreServerConnectionInformationDocumentum(connectorInformation, updatingInformation);
                break;
            default:
                break;
        }

        return connectionsStoredProperly;
    }

    /// <summary>
    /// Writes only the ServerName key and does no URI validation, unlike the other per-type
    /// methods.
    /// </summary>
    private void StoreServerConnectionInformationDocumentLibrary(ConnectorConfigurationInformation connectorInformation, bool updatingInformation)
    {
        bool connectorEnabled = false;
        string uniqueName = connectorInformation.dmsName;
        string computerNameOrIPAddress = connectorInformation.computerNameOrIPAddress;
        DMSStatus status = connectorInformation.status;
        // The enabled flag is used only when a new configuration is added. On update the status is
        // not passed to rmsReadWrite at all.
        if (status.ToString() == DMSStatus.Active.ToString())
            connectorEnabled = true;

        // This adds the key pair values associated with the document library server
        if (!updatingInformation)
            rmsReadWrite.AddEmptyConfiguration(uniqueName, DMSType.DocumentLibrary.ToString(), connectorEnabled);

        
        // Written in both the add and update cases. On update this assumes an entry for uniqueName
        // already exists in rmsReadWrite.
        rmsReadWrite[uniqueName + ".ServerName"] = computerNameOrIPAddress;
        // Stowe everything on disk
        rmsReadWrite.StoreConfiguration();
    }

    /// <summary>
    /// Stores ServerName, ServerPort and DocBase. The host is checked through
    /// ConstructRMSClientConnectionUri: an invalid host throws UriFormatException to the caller,
    /// and a null result returns false before anything is written.
    /// </summary>
    private bool StoreServerConnectionInformationDocumentum(ConnectorConfigurationInformation connectorInformation, bool updatingInformation)
    {
        bool connectorEnabled = false;
        string uniqueName = connectorInformation.dmsName;
        string computerNameOrIPAddress = connectorInformation.computerNameOrIPAddress;
        string port = connectorInformation.port;
        string docBase = connectorInformation.docBase;
        DMSStatus status = connectorInformation.status;
        // The built URI serves only as a validity check here and is not stored. The client entry
        // later builds its URI from Constants.localhost instead.
        string connectionURI = ConstructRMSClientConnectionUri(computerNameOrIPAddress);



        // If we failed to get a valid RMS client connection URI we should return...
        if (connectionURI == null)
            return false;

        if (status.ToString() == DMSStatus.Active.ToString())
            connectorEnabled = true;


        // This adds the key pair values associated with the Documentum server
        if (!updatingInformation)
            rmsReadWrite.AddEmptyConfiguration(uniqueName, DMSType.Documentum.ToString(), connectorEnabled);
  
        // The same key name, ServerName, is used by the Documentum, DocuShare, WebDAV and
        // DocumentLibrary methods.
        rmsReadWrite[uniqueName + ".ServerName"] = computerNameOrIPAddress; // this is really the "Docbroker"
        rmsReadWrite[uniqueName + ".ServerPort"] = port; // this is really the "Docbroker Port"
        rmsReadWrite[uniqueName + ".DocBase"] = docBase;


        // Stowe everything on disk
        rmsReadWrite.StoreConfiguration();
        return true;
    }

    /// <summary>
    /// The whole body sits inside a catch-all, so unlike the other types a malformed SharePoint
    /// address, a UriFormatException, shows a warning and returns false instead of propagating.
    /// StoreConnectionInformation then shows its own warning as well.
    /// </summary>
    private bool StoreServerConnectionInformationSharepoint(ConnectorConfigurationInformation connectorInformation, bool updatingInformation)
    {
        try
        {
            bool connectorEnabled = false;
            string uniqueName = connectorInformation.dmsName;
            string computerNameOrIPAddress = connectorInformation.computerNameOrIPAddress;
            DMSStatus status = connectorInformation.status;
            if (status.ToString() == DMSStatus.Active.ToString())
                connectorEnabled = true;

            // The URI is built only to validate the address. The raw user value is what gets
            // stored below, under the ServerURL key instead of ServerName.
            string connectionURI = ConstructRMSClientConnectionUri(computerNameOrIPAddress);
            // If we failed to get a valid RMS client connection URI we should return...
            if (connectionURI == null)
                return false;

            // This adds the key pair values associated with the SharePoint server
            if (!updatingInformation)
                rmsReadWrite.AddEmptyConfiguration(uniqueName, DMSType.SharePoint.ToString(), connectorEnabled);

            //
            // This is not an error condition.  This is a workaround to allow the RMS to work
            // with SharePoint.  It is used only by SharePoint connectors and nothing else.
            //
            rmsReadWrite[uniqueName + ".ServerURL"] = computerNameOrIPAddress;

            // Stowe everything on disk
            rmsReadWrite.StoreConfiguration();
        }
        catch
        {
            string caption = Constants.storeConnectionErrorCaption;
            string message = Constants.storeConnectionErrorMessage;
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Stores the host and network settings. Without network information, IOTimeout takes
    /// Constants.defaultIOTimeout and ProxyAddress is written as an empty string. ProxyPort is
    /// written only when it is a non-empty run of digits, so a blank port writes no ProxyPort key
    /// at all.
    /// </summary>
    public bool StoreServerConnectionInformationDocushare(ConnectorConfigurationInformation connectorInformation, bool updatingInformation)
    {

        string uniqueName = "";
        string computerNameOrIPAddress = "";
        string ioTimeout = "";
        string proxyAddress = "";
        string proxyPort = "";
        // The network struct is read only when this flag is set. Otherwise its string fields,
        // which default to null in a struct, are ignored.
        if (!connectorInformation.isNetworkInformationSet)
        {
            ioTimeout = Constants.defaultIOTimeout;
        }
        else
        {
            proxyPort = connectorInformation.networkConfigurationInformation.proxyPort;
            proxyAddress = connectorInformation.networkConfigurationInformation.proxyAddress;
            ioTimeout = connectorInformation.networkConfigurationInformation.ioTimeout;
        }

        bool connectorEnabled = false;
        uniqueName = connectorInformation.dmsName;
        computerNameOrIPAddress = connectorInformation.computerNameOrIPAddress;
        // The URI is built before the status is read but checked afterwards. An invalid host
        // throws UriFormatException here, before anything is written.
        string connectionURI = ConstructRMSClientConnectionUri(computerNameOrIPAddress);
        DMSStatus status = connectorInformation.status;
        if (status.ToString() == DMSStatus.Active.ToString())
            connectorEnabled = true;

        // If we failed to get a valid RMS client connection URI we should return...
        if (connectionURI == null)
            return false;

        // This adds the key pair values associated with the DocuShare server
        if (!updatingInformation)
            rmsReadWrite.AddEmptyConfiguration(uniqueName, DMSType.DocuShare.ToString(), connectorEnabled);

        rmsReadWrite[uniqueName + ".ServerName"] = computerNameOrIPAddress;
        rmsReadWrite[uniqueName + ".NetworkSettings.IOTimeout"] = ioTimeout;
        rmsReadWrite[uniqueName + ".NetworkSettings.ProxyAddress"] = proxyAddress;
        // If isNetworkInformationSet is true but proxyPort is null, IsStringNumber throws
        // NullReferenceException, and StoreConnectionInformation turns that into false.
        if (IsStringNumber(proxyPort))
            rmsReadWrite[uniqueName + ".NetworkSettings.ProxyPort"] = proxyPort;

        // Store everything on disk
        rmsReadWrite.StoreConfiguration();
        return true;
    }

    /// <summary>
    /// Same flow and keys as the DocuShare method, except that WebDav is the type passed to
    /// AddEmptyConfiguration.
    /// </summary>
    public bool StoreServerConnectionInformationWebDAV(ConnectorConfigurationInformation connectorInformation, bool updatingInformation)
    {

        string uniqueName = "";
        string computerNameOrIPAddress = "";
        string ioTimeout = "";
        string proxyAddress = "";
        string proxyPort = "";
        if (!connectorInformation.isNetworkInformationSet)
        {
            ioTimeout = Constants.defaultIOTimeout;
        }
        else
        {
            proxyPort = connectorInformation.networkConfigurationInformation.proxyPort;
            proxyAddress = connectorInformation.networkConfigurationInformation.proxyAddress;
            ioTimeout = connectorInformation.networkConfigurationInformation.ioTimeout;

        }

        bool connectorEnabled = false;
        uniqueName = connectorInformation.dmsName;
        computerNameOrIPAddress = connectorInformation.computerNameOrIPAddress;
        // As in the DocuShare method, the URI is only a validity check and is not stored in
        // rmsReadWrite.
        string connectionURI = ConstructRMSClientConnectionUri(computerNameOrIPAddress);
        DMSStatus status = connectorInformation.status;
        if (status.ToString() == DMSStatus.Active.ToString())
            connectorEnabled = true;

        // If we failed to get a valid RMS client connection URI we should return...
        if (connectionURI == null)
            return false;

        // This adds the key pair values associated with the WebDAV server
        if (!updatingInformation)
            rmsReadWrite.AddEmptyConfiguration(uniqueName, DMSType.WebDav.ToString(), connectorEnabled);

        rmsReadWrite[uniqueName + ".ServerName"] = computerNameOrIPAddress;
        rmsReadWrite[uniqueName + ".NetworkSettings.IOTimeout"] = ioTimeout;
        rmsReadWrite[uniqueName + ".NetworkSettings.ProxyAddress"] = proxyAddress;

        // IsStringNumber also rejects a blank port, so no ProxyPort key is written unless digits
        // were entered.
        if (IsStringNumber(proxyPort))
            rmsReadWrite[uniqueName + ".NetworkSettings.ProxyPort"] = proxyPort;

        // Stowe everything on disk
        rmsReadWrite.StoreConfiguration();
        return true;
    }

    /// <summary>
    /// Writes four properties per connector: the bare name holding the connection URI, and the name
    /// plus the type, location and status modifiers. It may also change DEFAULT_SERVER, then saves
    /// the whole property set to Constants.propertyFile.
    /// </summary>
    private bool StoreClientConnectionInformation(ConnectorConfigurationInformation connectorInformation)
    {
        // Get tbe unique name
        string uniqueName = connectorInformation.dmsName;

        // This is the URI for the client to source the files from
        string clientSourceURIPropertyName = uniqueName + Constants.rmsClientConnectionTypeModifier;

        // ResolveDMSStatus reads this key back, so both must build it with the same modifier.
        string clientOperatingStatusPropertyName = uniqueName + Constants.rmsClientConnectionStatusModifier;

        //
        // The RMS client connection for DocuShare, WebDAV and Documentum goes to the local RMS server,
        // as it is communications over our own RMS server.
        //
        string clientOperatingLocationPropertyName = uniqueName + Constants.rmsClientConnectionLocationModifier;

        // DocuShare, WebDAV and Documentum clients get a URI on Constants.localhost. Only
        // SharePoint, DocumentLibrary or any other type uses the host the user entered.
        string connectionURI = "";
        if (connectorInformation.dmsType.ToString() == DMSType.DocuShare.ToString())
            connectionURI = ConstructRMSClientConnectionUri(Constants.localhost);
        else if (connectorInformation.dmsType.ToString() == DMSType.WebDav.ToString())
            connectionURI = ConstructRMSClientConnectionUri(Constants.localhost);
        else if (connectorInformation.dmsType.ToString() == DMSType.Documentum.ToString())
            connectionURI = ConstructRMSClientConnectionUri(Constants.localhost);
        else
        {
            try
            {
                // Only this branch uses user input, so only here can a malformed address raise
                // UriFormatException, which is rethrown to StoreConnectionInformation.
                connectionURI = ConstructRMSClientConnectionUri(connectorInformation.computerNameOrIPAddress);
            }
            catch (System.UriFormatException)
            {
                throw new System.UriFormatException("URI not formatted correctly. Throwing exception to next layer.");
            }
        }

        // If we failed to get a valid RMS client connection URI we should return...
        if (connectionURI == null)
            return false;

        string clientConnectionStatus = connectorInformation.status.ToString();
        // Location and type are stored by their enum names, and ResolveDMSLocation compares
        // against those same names.
        string clientConnectionLocation = connectorInformation.dmsLocation.ToString();
        string clientConnectionType = connectorInformation.dmsType.ToString();
        bool clientConnectionOverwrite = true;

        // DEFAULT_SERVER is changed only for remote SharePoint connectors. Active points it at
        // this connector's URI, and NotActive resets it to the localhost URI. Every other
        // combination leaves DEFAULT_SERVER as it was.
        if (connectorInformation.status == DMSStatus.Active && connectorInformation.dmsType == DMSType.SharePoint && connectorInformation.dmsLocation == DMSLocation.Remote)
        {
            //
            // This is the most horrible workaround for SharePoint weirdness I can think of.  It was made necessary by the fact that SharePoint does
            // some really strange and wonderful things not expected to ever happen.  It puts up secure https pages and wants to redirect to 
            // non-https pages of the same site.  That's all okay because the user gave the RMS the specific URI to connect with, which is the 
            // exception condition by the way, as all other DMSs we support don't use file uri's.  But because I don't control the RMS client connection
            // uri, I have to do this to circumvent error conditions of that sort.
            //
            serverURLProperties.AddProperty("DEFAULT_SERVER", connectionURI, clientConnectionOverwrite);
        }
        else if (connectorInformation.status == DMSStatus.NotActive && connectorInformation.dmsType == DMSType.SharePoint && connectorInformation.dmsLocation == DMSLocation.Remote)
        {
            //
            // This is the worst workaround for SharePoint weirdness I can think of.  It was made necessary by the fact that SharePoint does
            // some really strange and wonderful things not expected to ever happen.  It puts up secure https pages and de-syncs the RMS,
            // so whats there but to just revert back to the default server 
            //
            serverURLProperties.AddProperty("DEFAULT_SERVER", ConstructRMSClientConnectionUri(Constants.localhost), clientConnectionOverwrite);
        }
        // clientConnectionOverwrite is true for every entry, so re-storing a connector replaces
        // its earlier values instead of adding new ones.
        serverURLProperties.AddProperty(uniqueName, connectionURI, clientConnectionOverwrite);
        serverURLProperties.AddProperty(clientSourceURIPropertyName, clientConnectionType, clientConnectionOverwrite);
        serverURLProperties.AddProperty(clientOperatingLocationPropertyName, clientConnectionLocation, clientConnectionOverwrite);
        serverURLProperties.AddProperty(clientOperatingStatusPropertyName, clientConnectionStatus, clientConnectionOverwrite);

        // The full in-memory property set is written, not just this connector's entries.
        serverURLProperties.Store(Constants.propertyFile);

        return true;
    }

    /// <summary>
    /// Accepts only ASCII '0' through '9'. For example, "8080" and "007" are true, while "", "-1"
    /// and " 80" are false. A null input throws NullReferenceException.
    /// </summary>
    public bool IsStringNumber(string num)
    {
        if (num.Length == 0)
            return false;

        for (int index = 0; index < num.Length; index++)
        {
            if (num[index] > '9' || num[index] < '0')
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Gives the same answers as IsStringNumber, but by recursion on the rest of the string. For
    /// "42", '4' passes, then "2" has length 1 and returns true. Each character adds one level of
    /// recursion.
    /// </summary>
    public bool IsStringNumber2(string num)
    {
        if (num.Length == 0)
            return false;

        if (num[0] > '9' || num[0] < '0' || num.Length == 0)
        {
            return false;
        }

        if (num.Length == 1)
            return true;
        else
            return IsStringNumber2(num.Substring(1));
    }

    /// <summary>
    /// Builds the URI for Constants.defaultRMSClientConnectionNameOrIP, with the same exceptions
    /// and null result as the overload below.
    /// </summary>
    public static string ConstructRMSClientConnectionUri()
    {
        Constants constants = new Constants();
        return ConstructRMSClientConnectionUri(Constants.defaultRMSClientConnectionNameOrIP);
    }

    public static string ConstructRMSClientConnectionUri(string computerName)
    {
        Constants constants = new Constants();

        string URIString = "";
        string URISchemeMisc = "://";
        string URIPortModifer = ":";
        string URIDelimiter = "/";

        string RMSClientConnectionURIProtocol = Constants.defaultRMSClientConnectionURIProtocol;
        string RMSClientConnectionVirtualDirectory = Constants.defaultRMSClientConnectionVirtualDirectory;
        string RMSClientConnectionPort = Constants.defaultRMSClientConnectionPort;

        string hostname = "";
        try
        {
            // A null name fails IsValidUri, so null input gives a UriFormatException, not a null
            // result.
            if (IsValidHostName(computerName))
            {
                hostname = ResolveComputerName(computerName);
                // The IPv6 test is made on the raw input. A bare address such as "::1" gets
                // brackets added here. A full URI input is not classed as IPv6, and its host comes
                // from Uri.Host, which for IPv6 already includes the brackets.
                if (System.Uri.CheckHostName(computerName).Equals(System.UriHostNameType.IPv6))
                {
                    URIString = RMSClientConnectionURIProtocol + URISchemeMisc + "[" + hostname + "]" + URIPortModifer + RMSClientConnectionPort + URIDelimiter + RMSClientConnectionVirtualDirectory;
                }
                else
                {
                    URIString = RMSClientConnectionURIProtocol + URISchemeMisc + hostname + URIPortModifer + RMSClientConnectionPort + URIDelimiter + RMSClientConnectionVirtualDirectory;
                }
                return URIString;
            }
            else
            {
                throw new System.UriFormatException("URI not formatted correctly. Throwing exception to next layer.");
            }
        }
        catch (System.UriFormatException)
        {
            // The UriFormatException thrown just above lands here and is thrown again with the
            // same message.
            throw new System.UriFormatException("URI not formatted correctly. Throwing exception to next layer.");
        }
        catch (System.Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Returns the Host of an absolute URI. Any input that fails to parse as one, such as a bare
    /// name or IP address, comes back unchanged.
    /// </summary>
    public static string ResolveComputerName(string computerName)
    {
        Uri result;
        try
        {
            result = new System.Uri(computerName);
        }
        catch (System.Exception)
        {
            return computerName;
        }
        return result.Host;
    }


    /// <summary>
    /// Reads back the status stored by StoreClientConnectionInformation. Only the exact text of
    /// DMSStatus.Active gives Active, and any other value gives NotActive. If an exception is
    /// thrown, a warning is shown and the result is NotActive.
    /// </summary>
    public DMSStatus ResolveDMSStatus(string uniqueName)
    {
        try
        {
            string clientOperatingStatusPropertyName = uniqueName + Constants.rmsClientConnectionStatusModifier;

            string clientContactStatus = serverURLProperties.GetProperty(clientOperatingStatusPropertyName);

            if (clientContactStatus == DMSStatus.Active.ToString())
            {
                return DMSStatus.Active;
            }
            else
            {
                return DMSStatus.NotActive;
            }
        }
        catch (System.Exception)
        {
            string caption = Constants.couldNotResolveDMSStatusCaption;
            string message = Constants.couldNotResolveDMSStatusMessage;
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return DMSStatus.NotActive;
        }
    }


    /// <summary>
    /// Only the exact text of DMSLocation.Local gives Local, and any other stored value gives
    /// Remote. If an exception is thrown the result is Local, so the failure default differs from
    /// the normal non-match default.
    /// </summary>
    public DMSLocation ResolveDMSLocation(string uniqueName)
    {
        try
        {
            string clientOperatingLocationPropertyName = uniqueName + Constants.rmsClientConnectionLocationModifier;

            string clientConnectionLocation = serverURLProperties.GetProperty(clientOperatingLocationPropertyName);

            if (clientConnectionLocation == DMSLocation.Local.ToString())
            {
                return DMSLocation.Local;
            }
            else
            {
                return DMSLocation.Remote;
            }
        }
        catch (System.Exception)
        {
            string caption = Constants.couldNotResolveDMSLocationCaption;
            string message = Constants.couldNotResolveDMSLocationMessage;
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return DMSLocation.Local;
        }
    }
    /// <summary>
    /// Parses the URI stored under the bare connector name. For DocuShare, WebDAV and Documentum
    /// that URI was built from Constants.localhost, so this returns the local host, not the server
    /// entered for the connector. On failure it shows a warning and returns "".
    /// </summary>
    public string ResolveHostNameOrIP(string uniqueName)
    {
        string hostNameOrIP = "";
        try
        {
            string connectionURI = serverURLProperties.GetProperty(uniqueName);

            Uri uri = new Uri(connectionURI);

            hostNameOrIP = uri.Host;
        }
        catch (System.Exception)
        {
            hostNameOrIP = "";
            string caption = Constants.couldNotResolveComputerNameOrIPAddressCaption;
            string message = Constants.couldNotResolveComputerNameOrIPAddressMessage;
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        return hostNameOrIP;
    }

    /// <summary>
    /// Used when editing, where the original name is passed so the connection page can take it into
    /// account. Shows the not-unique warning and returns true on a clash.
    /// </summary>
    public bool IsDuplicateAndDisplayMessage(RepositoryConnectionsPage connectionsPage, string uniqueName, string orginalUniqueName)
    {
        if (connectionsPage.IsDuplicateName(uniqueName, orginalUniqueName))
        {

            string caption = Constants.connectionsPageNameNotUniqueCaption;
            string message = Constants.connectionsPageNameNotUniqueMessage;
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Used when adding a new connection, with no original name to take into account. Same warning
    /// and result as the overload above.
    /// </summary>
    public bool IsDuplicateAndDisplayMessage(RepositoryConnectionsPage connectionsPage, string uniqueName)
    {
        if (connectionsPage.IsDuplicateName(uniqueName))
        {

            string caption = Constants.connectionsPageNameNotUniqueCaption;
            string message = Constants.connectionsPageNameNotUniqueMessage;
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return true;
        }
        return false;
    }

    /// <summary>
    /// A duplicate name stops the save with a warning and false. An unchanged name is an in-place
    /// update. A renamed connector has its old client and server entries deleted before the new
    /// ones are added, so if the store then fails, the old entries are already gone.
    /// </summary>
    public bool StoreSettingsOnOk(RepositoryConnectionsPage connectionsPage, string orginalUniqueName, string uniqueName, ConnectorConfigurationInformation connectionInformation)
    {
        if (connectionsPage.ffatCommon.IsDuplicateAndDisplayMessage(connectionsPage, uniqueName, orginalUniqueName))
            return false;

        bool updatingInformation = false;

        if (uniqueName == orginalUniqueName)
            updatingInformation = true;
        else
        {
            updatingInformation = false;
            connectionsPage.DeleteSelectedRepositoryClient(orginalUniqueName);
            connectionsPage.DeleteSelectedRepositoryServer(orginalUniqueName);
        }

        return connectionsPage.ffatCommon.StoreConnectionInformation(connectionInformation, updatingInformation);
    }


    /// <summary>
    /// Delegates to IsValidUri, so anything IsValidUri accepts counts as a host name, including
    /// full URIs with paths.
    /// </summary>
    public static bool IsValidHostName(string computerNameOrIpAddress)
    {
        if (IsValidUri(computerNameOrIpAddress))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// An absolute URI is valid. If parsing throws UriFormatException, the string is valid only
    /// when CheckHostName recognises it as a DNS name or IP address, so "srv01" passes and "srv 01"
    /// fails. Any other exception, such as null input, gives false.
    /// </summary>
    public static bool IsValidUri(string uriToTry)
    {
        try
        {
            System.Uri uriToTest = new System.Uri(uriToTry);
        }
        catch (System.UriFormatException)
        {
            if (System.Uri.CheckHostName(uriToTry).Equals(UriHostNameType.Unknown))
                return false;
            else
                return true;
        }
        catch
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// An empty timeout is invalid here because IsValidNumberAsString accepts "".
    /// </summary>
    public static bool IsValidIOTimeout(string numberAsString)
    {
        if (numberAsString == "")
        {
            return false;
        }
        return IsValidNumberAsString(numberAsString);
    }

    /// <summary>
    /// An empty proxy port is valid, meaning no port. Otherwise only digits are allowed.
    /// </summary>
    public static bool IsValidProxyPort(string numberAsString)
    {
        if (numberAsString == "")
        {
            return true;
        }
        return IsValidNumberAsString(numberAsString);
    }

    /// <summary>
    /// Ports up to 65535 pass, and "65536" or higher is too large. "" gives -1 from StringToInteger
    /// and so is not too large. StringToInteger does not detect overflow, so
    /// IsNumberAsStringOverflow covers very long inputs.
    /// </summary>
    public static bool IsProxyPortTooLarge(string numberAsString)
    {
        int number = StringToInteger(numberAsString);

        if (number >= 65536)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// "99999999" passes, and "100000000" or higher is too large. Like the port check, this relies
    /// on StringToInteger and does not notice overflow itself.
    /// </summary>
    public static bool IsIOTimeoutTooLarge(string numberAsString)
    {
        int number = StringToInteger(numberAsString);

        if (number >= 100000000)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Recursively takes the last digit plus ten times the value of the rest. For example, "123" is
    /// 3 + 10 × (2 + 10 × 1) = 123. "" gives -1, and non-digit characters still add their character
    /// offset from '0'. Without a checked context an overflowing value wraps around.
    /// </summary>
    public static int StringToInteger(string numberAsString)
    {
        if (numberAsString.Length == 0)
        {
            return -1;
        }
        else if (numberAsString.Length == 1)
        {

            return numberAsString[0] - '0';
        }
        else
        {
            return numberAsString[numberAsString.Length -1] - '0'
                + 10 * StringToInteger(numberAsString.Substring(0, numberAsString.Length - 1));
        }
    }

    /// <summary>
    /// Only ASCII digits pass. The empty string returns true because the loop never runs, which is
    /// why callers test for "" first.
    /// </summary>
    public static bool IsValidNumberAsString(string numberAsString)
    {
        for (int i = 0; i < numberAsString.Length; i++)
        {
            if (numberAsString[i] < '0' || numberAsString[i] > '9')
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// An empty proxy address is valid, meaning no proxy. Otherwise the same URI or host rules as
    /// IsValidUri apply.
    /// </summary>
    public static bool IsValidProxyAddress(string uriToTry)
    {

        if (uriToTry == "")
        {
            return true;
        }

        return IsValidUri(uriToTry);

    }

    /// <summary>
    /// Rejects null, empty, '.', '=' and '#'. A dot would blur the uniqueName + ".Suffix" keys, and
    /// '=' and '#' are the separator and comment characters in properties-file syntax.
    /// </summary>
    public static bool IsValidRepositoryName(string repositoryName)
    {

        if (repositoryName == null || repositoryName == "" || repositoryName.IndexOf(".") != -1
            || repositoryName.IndexOf("=") != -1 || repositoryName.IndexOf("#") != -1)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Rejects null, empty, and any of the listed path, punctuation and wildcard characters
    /// anywhere in the name.
    /// </summary>
    public static bool IsValidDocBaseName(string docBaseName)
    {

        if (docBaseName == null || docBaseName == ""
            || docBaseName.IndexOf("\\") != -1 || docBaseName.IndexOf("/") != -1
            || docBaseName.IndexOf("\"") != -1 || docBaseName.IndexOf("[") != -1
            || docBaseName.IndexOf("]") != -1 || docBaseName.IndexOf(":") != -1
            || docBaseName.IndexOf("|") != -1 || docBaseName.IndexOf("<") != -1
            || docBaseName.IndexOf(">") != -1 || docBaseName.IndexOf("+") != -1
            || docBaseName.IndexOf("=") != -1 || docBaseName.IndexOf(";") != -1
            || docBaseName.IndexOf(".") != -1 || docBaseName.IndexOf("?") != -1
            || docBaseName.IndexOf("*") != -1 || docBaseName.IndexOf("@") != -1)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Checks for Process manager configuration
    /// </summary>
    /// <returns>true if Process Manager</returns>
    public static bool IsProcessManagerConfiguration()
    {
        // Entry and exit are traced, and unlike the other registry readers a failure here is
        // logged and rethrown.
        diagnostics.CommonLogger.TraceEntry("Obrefen.CalveLor.FFAdminTool", "FFAdminToolCommon", "IsProcessManagerConfiguration", "");
        try
        {
            RegistryKey registry = Registry.LocalMachine;
            // OpenSubKey returns null when the key is missing, so the GetValue call below throws,
            // and that exception is logged and rethrown.
            RegistryKey installationkey = registry.OpenSubKey("SOFTWARE\\Obrefen\\Documents On Demand\\CurrentVersion\\Installation");

            string productConfigCode = null;

            using (installationkey)
            {
                // A value that is not a string makes this cast throw InvalidCastException, which
                // is also rethrown.
                productConfigCode = (string)installationkey.GetValue("A_PRODUCTCONFIGCODE");
            }

            bool returnvalue;
            if (productConfigCode == null)
            {
                returnvalue=false;
            }
            else if (productConfigCode != "WORK")
            {
                returnvalue = false;
            }
            else
            {
                returnvalue = true;
            }
            diagnostics.CommonLogger.TraceExit("Obrefen.CalveLor.FFAdminTool", "FFAdminToolCommon", "IsProcessManagerConfiguration", "{0}", returnvalue);
            return returnvalue;
        }
        catch (System.Exception ex)
        {
            diagnostics.CommonLogger.LogError("Obrefen.CalveLor.FFAdminTool", "FFAdminToolCommon", "", "IsProcessManagerConfiguration", ex.ToString());
            throw;
        }
    }

    /// <summary>
    /// Checks for RMS Standalone configuration
    /// </summary>
    public static bool IsRMSStandaloneConfiguration()
    {
        bool isStandAlone = false;

        try
        {
            RegistryKey registry = Registry.LocalMachine;
            RegistryKey installationkey = registry.OpenSubKey("SOFTWARE\\Obrefen\\Documents On Demand\\CurrentVersion\\Installation");
            Int32 configurationEnum = 0;
            isStandAlone = false;
            using (installationkey)
            {
                // Unboxing a missing value, which is null, or a non-Int32 value throws here, which
                // sends control to the catch.
                configurationEnum = (Int32)installationkey.GetValue("ConfigurationEnum");
            }

            if (configurationEnum == (int)ConfigurationType.StandAlone
                || configurationEnum == (int)ConfigurationType.StandAloneWithNotifier
                || configurationEnum == (int)ConfigurationType.StandAloneWithPublisher
                )
            {
                isStandAlone = true;
            }
        }
        catch (System.Exception)
        {
            return false;
        }

        return isStandAlone;
    }

    /// <summary>
    /// Checks to see if the config is set for ProcMan Config.
    /// </summary>
    public static bool IsProcManConfiguration()
    {
        bool isProcMan = false;

        try
        {
            RegistryKey registry = Registry.LocalMachine;
            RegistryKey installationkey = registry.OpenSubKey("SOFTWARE\\Obrefen\\Documents On Demand\\CurrentVersion\\Installation");
            Int32 configurationEnum = 0;
            isProcMan = false;
            using (installationkey)
            {
                configurationEnum = (Int32)installationkey.GetValue("ConfigurationEnum");
            }

            if (configurationEnum == (int)ConfigurationType.ProcMan)
            {
                isProcMan = true;
            }
        }
        catch (System.Exception)
        {
            return false;
        }

        return isProcMan;
    }

    /// <summary>
    /// Determines if we are using RMS 
    /// </summary>
    public static bool IsRMSEnabled()
    {
        try
        {
            RegistryKey registry = Registry.LocalMachine;
            RegistryKey installationkey = registry.OpenSubKey("SOFTWARE\\Obrefen\\Documents On Demand\\CurrentVersion\\Installation");
            Int32 configurationEnum = 0;
            using (installationkey)
            {
                configurationEnum = (Int32)installationkey.GetValue("ConfigurationEnum");
            }

            if (configurationEnum == (int)ConfigurationType.MA)
            {
                return false;
            }
        }
        catch (System.Exception)
        {
            diagnostics.CommonLogger.LogError("Problem reading registry key which determines the installed configuration. Will return indicating (perhaps falsely) that the configuration installed does use RMS.");
            return true;
        }

        return true;
    }

    /// <summary>
    /// Any status other than Active maps to the empty string, not to a localized "not active" text.
    /// </summary>
    private string GetLocalizedStatus(string status)
    {
        if (status == DMSStatus.Active.ToString())
            return Constants.statusActive;

        return "";
    }

    /// <summary>
    /// Any value other than Local, including unknown text, maps to the remote label.
    /// </summary>
    private string GetLocalizedLocation(string location)
    {
        if (location == DMSLocation.Local.ToString())
        {
            return Constants.locationLocal;
        }
        return Constants.locationRemote;
    }

    /// <summary>
    /// Documentum, DocumentLibrary and any unknown text fall back to the DocuShare label.
    /// </summary>
    private string GetLocalizedType(string type)
    {
        if (type == DMSType.DocuShare.ToString())
        {
            return Constants.docuShare;
        }
        else if (type == DMSType.WebDav.ToString())
        {
            return Constants.webDAV;
        }
        else if (type == DMSType.SharePoint.ToString())
        {
            return Constants.sharePoint;
        }
        return Constants.docuShare;
    }

    /// <summary>
    /// Compares the digits of the computed int, from the right, with the input characters. For
    /// example, "2147483648" wraps to -2147483648, whose last digit is -8, not 8, so the result is
    /// true. "123" matches on all digits and gives false, and "" gives false because the loop does
    /// not run.
    /// </summary>
    public static bool IsNumberAsStringOverflow(string numberAsString)
    {
        try
        {
            int number = StringToInteger(numberAsString);
            int digit = 0;
            //
            // This is just a hack to test for overflow exceptions, but...we
            // could have used checked{}'s here if we truly wanted to...
            //
            for (int index = 0; index < numberAsString.Length; index++)
            {
                digit = number % 10;
                number = number / 10;
                if (digit != numberAsString[numberAsString.Length - index - 1] - '0')
                {
                    return true;
                }
            }
        }
        catch (System.Exception)
        {
            // Any exception, for example from a null input, is reported as overflow.
            return true;
        }

        return false;
    }

    /// <summary>
    /// Opens and parses RMSServer.properties under the installation directory on every call, with
    /// no caching.
    /// </summary>
    public static string GetConfigPropertyValue(string name)
    {
        string configFile = dgpcmncs.Config.GetInstallationDirectory() + "\\rms\\config\\RMSServer.properties";
        dgpcmncs.Properties properties = new dgpcmncs.Properties();
        properties.ReadFile(configFile, 1);

        return properties.GetProperty(name);
    }

    /// <summary>
    /// Reads the whole file into memory and closes it before parsing, so the file is no longer held
    /// open when Store writes it back to the same path. With overwrite false, an existing value is
    /// left to the Properties class's AddProperty rules.
    /// </summary>
    public static void SetConfigPropertyValue(string name, string value, bool overwrite)
    {
        string configFile = dgpcmncs.Config.GetInstallationDirectory() + "\\rms\\config\\RMSServer.properties";

        MemoryStream memoryStream = null;

        using (FileStream stream = new FileStream(configFile, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
            byte[] bytes = new byte[stream.Length];
            stream.Read(bytes, 0, bytes.Length);
            memoryStream = new MemoryStream(bytes);

        }

        {
            dgpcmncs.Properties properties = new dgpcmncs.Properties();

            properties.ReadStream(memoryStream);
            properties.AddProperty(name, value, overwrite);
            properties.Store(configFile);
        }
    }

    /// <summary>
    /// Saves right away, so this also writes any other pending changes in rmsReadWrite to disk.
    /// </summary>
    public void StoreAuthenticationServerAddress(string AuthServer)
    {
        rmsReadWrite.SetAuthenticationServer(AuthServer);
        rmsReadWrite.StoreConfiguration();
    }

    public string GetAuthenticationServerAddress()
    {
        // Reads from the in-memory rmsReadWrite state loaded at construction.
        return rmsReadWrite.GetAuthenticationServer();
    }

    public void SetIfUsingAuthenticationServer(Boolean ifusing)
    {
        // Like StoreAuthenticationServerAddress, this saves the whole configuration right away.
        rmsReadWrite.SetUsingAuthenticationServer(ifusing);
        rmsReadWrite.StoreConfiguration();
    }

    public Boolean IfUsingAuthenticationServer()
    {
        return rmsReadWrite.GetUsingAuthenticationServer();
    }

    /// <summary>
    /// The ToString names of these enums are the text stored in the properties file and compared on
    /// read-back, so renaming a member changes the stored values and how saved entries are read
    /// back.
    /// </summary>
    public enum DMSStatus { Active, NotActive };
    public enum DMSType { DocuShare, SharePoint, DocumentLibrary, Documentum,  WebDav };

    public enum DMSLocation { Local, Remote };

    /// <summary>
    /// A value type, so each method works on its own copy and changes made inside a callee are not
    /// seen by the caller. port and docBase are read only by the Documentum path, and
    /// networkConfigurationInformation only when isNetworkInformationSet is true.
    /// </summary>
    public struct ConnectorConfigurationInformation
    {
        public bool writeServerConfiguration;
        public bool writeClientConfiguration;
        public DMSStatus status;
        public DMSType dmsType;
        public string dmsName;
        public DMSLocation dmsLocation;
        public string computerNameOrIPAddress;
        public string port;
        public string docBase;
        public NetworkConfigurationInformation networkConfigurationInformation;
        public bool isNetworkInformationSet;

    };

    /// <summary>
    /// Values are kept as entered text. proxyPort reaches rmsReadWrite only when it is all digits,
    /// while proxyAddress and ioTimeout are written as they are.
    /// </summary>
    public struct NetworkConfigurationInformation
    {
        public string proxyAddress;
        public string proxyPort;
        public string ioTimeout;
    };
} // end of  FFAdminToolCommon class

} // End of 'Obrefen.CalveLor.FFAdminTool' namespace.
