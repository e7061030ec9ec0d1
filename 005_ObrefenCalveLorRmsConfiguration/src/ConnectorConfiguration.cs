/*
 * Holds the settings for one named document-management connection and converts them to and from
 * XML. The connection's type chooses which one of six type-specific configuration objects is
 * filled in; the other five stay null. Both non-default constructors make that choice, one from a
 * ready-made object and one from a type name, and ToXml and FromXml later switch on the same type
 * name. Both conversions compare the enum's member name against the strings in StringConstants, so
 * those strings must match the enum member names exactly.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using obrefen.dgpcmncs.core.diagnostics;

namespace Obrefen.CalveLor.Rms.Configuration
{
    /// <summary>
    /// The serializer attributes place the type in an XML namespace, but ToXml and FromXml below
    /// write and read element names with no namespace.
    /// </summary>
    [XmlTypeAttribute(Namespace = "xmlns:ConnectorConfiguration")]
    [XmlRootAttribute(Namespace = "xmlns:ConnectorConfiguration", IsNullable = false)]
    public class ConnectorConfiguration
    {
        /// <summary>
        /// Used by ConnectorConfigurations as the hashtable key for this entry, so names must be
        /// unique within one collection.
        /// </summary>
        public string DMSName;
        /// <summary>
        /// Selects which one of the six configuration fields below is in use; ToXml and FromXml
        /// switch on its member name.
        /// </summary>
        public DMSType DMSType;
        public bool ActiveDMS;

        /// <summary>
        /// At most one of these six fields is set by the constructors and FromXml, namely the one
        /// matching DMSType.
        /// </summary>
        public DocuShareConfiguration DocuShareConfiguration;
        public WebDAVConfiguration WebDAVConfiguration;
        public DocumentLibraryConfiguration DocumentLibraryConfiguration;
        public SharePointConfiguration SharePointConfiguration;
        public FileSystemConfiguration FileSystemConfiguration;
        public DocumentumConfiguration DocumentumConfiguration;

        /// <summary>
        /// Leaves every field at its default: null name, default DMSType, ActiveDMS false and all
        /// six configurations null. FromXml starts from this and fills in what it reads.
        /// </summary>
        public ConnectorConfiguration()
        {
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="dmsName"></param>
        /// <param name="dmsType"></param>
        /// <param name="dmsTypeObject"></param>
        public ConnectorConfiguration(string dmsName, DMSType dmsType, Object dmsTypeObject)
        {
            // The type name and method label are only built when tracing is on, so a normal run
            // skips the string work.
            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceEntry( this.GetType().ToString(), "ConnectorConfiguration()" );
            }

            this.DMSName = dmsName;
            this.DMSType = dmsType;
            // A new connection always starts inactive, whatever the caller passes.
            this.ActiveDMS = false;
            this.DocuShareConfiguration = null;
            this.WebDAVConfiguration = null;
            this.DocumentLibraryConfiguration = null;
            this.DocumentumConfiguration = null;
            this.FileSystemConfiguration = null;
            this.SharePointConfiguration = null;
            // The enum name is compared with the constants, so DMSType.WebDav gives "WebDav",
            // which equals StringConstants.webDAV and stores dmsTypeObject as a
            // WebDAVConfiguration. An object of the wrong class throws InvalidCastException. A
            // null object leaves the field null. A type that matches no branch leaves all six
            // null.
            if ((dmsType).ToString() == StringConstants.docuShare)
            {
                this.DocuShareConfiguration = (DocuShareConfiguration)dmsTypeObject;
            }
            else if ((dmsType).ToString() == StringConstants.webDAV)
            {
                this.WebDAVConfiguration = (WebDAVConfiguration)dmsTypeObject;
            }
            else if ((dmsType).ToString() == StringConstants.sharePoint)
            {
                this.SharePointConfiguration = (SharePointConfiguration)dmsTypeObject;
            }
            else if ((dmsType).ToString() == StringConstants.documentum)
            {
                this.DocumentumConfiguration = (DocumentumConfiguration)dmsTypeObject;
            }
            else if ((dmsType).ToString() == StringConstants.documentLibrary)
            {
                this.DocumentLibraryConfiguration = (DocumentLibraryConfiguration)dmsTypeObject;
            }
            else if ((dmsType).ToString() == StringConstants.fileSystem)
            {
                this.FileSystemConfiguration = (FileSystemConfiguration)dmsTypeObject;
            }

            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceExit( this.GetType().ToString(), "ConnectorConfiguration()" );
            }
        }

        /// <summary>
        /// The match is case-sensitive. "SharePoint" sets DMSType.SharePoint and creates an empty
        /// SharePointConfiguration. Any string outside the six constants leaves DMSType at its
        /// default, creates no configuration and leaves ActiveDMS false.
        /// </summary>
        public ConnectorConfiguration(string dmsName, string dmsType)
        {
            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceEntry( this.GetType().ToString(), "ConnectorConfiguration()" );
            }

            this.DMSName = dmsName;
            switch (dmsType)
            {
                case StringConstants.docuShare:
                    this.DMSType = DMSType.DocuShare;
                    this.DocuShareConfiguration = new DocuShareConfiguration();
                    break;
                case StringConstants.webDAV:
                    this.DMSType = DMSType.WebDav;
                    this.WebDAVConfiguration = new WebDAVConfiguration();
                    break;
                case StringConstants.documentLibrary:
                    this.DMSType = DMSType.DocumentLibrary;
                    this.DocumentLibraryConfiguration = new DocumentLibraryConfiguration();
                    break;
                case StringConstants.documentum:
                    this.DMSType = DMSType.Documentum;
                    this.DocumentumConfiguration = new DocumentumConfiguration();
                    break;
                case StringConstants.sharePoint:
                    this.DMSType = DMSType.SharePoint;
                    this.SharePointConfiguration = new SharePointConfiguration();
                    break;
                case StringConstants.fileSystem:
                    this.DMSType = DMSType.FileSystem;
                    this.FileSystemConfiguration = new FileSystemConfiguration();
                    break;
            }

            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceExit( this.GetType().ToString(), "ConnectorConfiguration()" );
            }
        }

        /// <summary>
        /// Writes the ConnectorConfiguration element with DMSName, DMSType and ActiveDMS as text
        /// children, then the matching type's own element. ActiveDMS is written as "True" or
        /// "False", which FromXml's Convert.ToBoolean reads back. The configuration field matching
        /// DMSType must be non-null, or its ToXml call throws NullReferenceException. If DMSType
        /// matches no case, only the three simple elements are written.
        /// </summary>
        public void ToXml(XmlTextWriter xw)
        {
            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceEntry( this.GetType().ToString(), "ConnectorConfiguration.ToXml()" );
            }

            xw.WriteStartElement(StringConstants.connectorConfiguration);
            xw.WriteStartElement(StringConstants.dmsName);
            xw.WriteString(DMSName);
            xw.WriteEndElement();
            xw.WriteStartElement(StringConstants.dmsType);
            xw.WriteString(DMSType.ToString());
            xw.WriteEndElement();
            xw.WriteStartElement(StringConstants.ActiveDMS);
            xw.WriteString(this.ActiveDMS.ToString());
            xw.WriteEndElement();

            // write the actual elements
            switch (DMSType.ToString())
            {
                case StringConstants.documentLibrary:
                    this.DocumentLibraryConfiguration.ToXml(xw);
                    break;
                case StringConstants.documentum:
                    this.DocumentumConfiguration.ToXml(xw);
                    break;
                case StringConstants.docuShare:
                    this.DocuShareConfiguration.ToXml(xw);
                    break;
                case StringConstants.webDAV:
                    this.WebDAVConfiguration.ToXml(xw);
                    break;
                case StringConstants.sharePoint:
                    this.SharePointConfiguration.ToXml(xw);
                    break;
                case StringConstants.fileSystem:
                    this.FileSystemConfiguration.ToXml(xw);
                    break;
            }

            // This closes ConnectorConfiguration, so the type-specific element written above is
            // nested inside it.
            xw.WriteEndElement();

            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceExit( this.GetType().ToString(), "ConnectorConfiguration.ToXml()" );
            }

        }

        // we are using XPathNavigator rather than individual XmlNode/XmlElements so that
        // when this SDK method is called from a user programs, it doesn't need to load
        // each individual file dependancy
        public ConnectorConfiguration FromXml(XPathNavigator nav)
        {
            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceEntry( this.GetType().ToString(), "ConnectorConfiguration.FromXml()" );
            }

            // The type name is kept aside until every child has been read, because the
            // type-specific configuration is only chosen after the loop. If no DMSType element is
            // found, it stays empty.
            string dmsType = "";

            // The result is a new object; the instance this is called on is not changed.
            ConnectorConfiguration details = new ConnectorConfiguration();

            // nav must be on a ConnectorConfiguration element. The loop moves nav itself through
            // the children, so the caller's navigator ends on the last child. An element with no
            // children returns defaults.
            if (nav.MoveToFirstChild())
            {
                do
                {
                    // Names other than the three handled here, such as the nested type-specific
                    // element, are skipped in this pass.
                    switch (nav.Name)
                    {
                        case StringConstants.dmsName:
                            details.DMSName = nav.Value; 
                            break;
                        case StringConstants.dmsType:
                            dmsType = nav.Value;
                            break;
                        case StringConstants.ActiveDMS:
                            // Convert.ToBoolean accepts "True" or "false" in any letter case; any
                            // other text throws FormatException.
                            details.ActiveDMS = Convert.ToBoolean(nav.Value);
                            break;
                    }
                } while (nav.MoveToNext());
                // extract configurations 
                switch (dmsType)
                {
                    // An empty or unknown type name matches no case, so DMSType keeps its default
                    // and no configuration is created.
                    case StringConstants.documentLibrary:
                        details.DMSType = DMSType.DocumentLibrary;
                        details.DocumentLibraryConfiguration = new DocumentLibraryConfiguration();
                        // An XPath starting with "/" is resolved from the document root, not from
                        // the element nav was given on.
                        XPathNodeIterator documentLibraryIter = nav.Select("/ConnectorConfigurations/ConnectorConfiguration/DocumentLibraryConfiguration");
                        details.DocumentLibraryConfiguration = details.DocumentLibraryConfiguration.FromXml(documentLibraryIter.Current);
                        break;
                    case StringConstants.docuShare:
                        details.DMSType = DMSType.DocuShare;
                        details.DocuShareConfiguration = new DocuShareConfiguration();
                        XPathNodeIterator docuShareIter = nav.Select("/ConnectorConfigurations/ConnectorConfiguration/DocuShareConfiguration");
                        details.DocuShareConfiguration = details.DocuShareConfiguration.FromXml(docuShareIter.Current);
                        break;
                    case StringConstants.webDAV:
                        details.DMSType = DMSType.WebDav;
                        details.WebDAVConfiguration = new WebDAVConfiguration();
                        // The path uses "WebDavConfiguration", the same name
                        // StringConstants.webDAVConfiguration gives the element
                        // WebDAVConfiguration.ToXml writes.
                        XPathNodeIterator webDAVIter = nav.Select("/ConnectorConfigurations/ConnectorConfiguration/WebDavConfiguration");
                        details.WebDAVConfiguration = details.WebDAVConfiguration.FromXml(webDAVIter.Current);
                        break;
                    case StringConstants.documentum:
                        details.DMSType = DMSType.Documentum;
                        details.DocumentumConfiguration = new DocumentumConfiguration();
                        XPathNodeIterator documentumIter = nav.Select("/ConnectorConfigurations/ConnectorConfiguration/DocumentumConfiguration");
                        details.DocumentumConfiguration = details.DocumentumConfiguration.FromXml(documentumIter.Current);
                        break;
                    case StringConstants.sharePoint:
                        details.DMSType = DMSType.SharePoint;
                        details.SharePointConfiguration = new SharePointConfiguration();
                        XPathNodeIterator sharePointIter = nav.Select("/ConnectorConfigurations/ConnectorConfiguration/SharePointConfiguration");
                        details.SharePointConfiguration = details.SharePointConfiguration.FromXml(sharePointIter.Current);
                        break;
                    case StringConstants.fileSystem:
                        details.DMSType = DMSType.FileSystem;
                        details.FileSystemConfiguration = new FileSystemConfiguration();
                        XPathNodeIterator fileSystemIter = nav.Select("/ConnectorConfigurations/ConnectorConfiguration/FileSystemConfiguration");
                        details.FileSystemConfiguration = details.FileSystemConfiguration.FromXml(fileSystemIter.Current);
                        break;
                }
            }

            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceExit( this.GetType().ToString(), "ConnectorConfiguration.FromXml()" );
            }
            // Carries whatever was found; missing elements leave their fields at the parameterless
            // constructor's defaults.
            return details;
        }

    }
}
