/*
 * Holds the single server-name setting for a document-library connection. It writes that setting
 * as a DocumentLibraryConfiguration element and reads it back. An indexer also gives string access
 * to the setting by its element name.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System;
using obrefen.dgpcmncs.core.diagnostics;

namespace Obrefen.CalveLor.Rms.Configuration
{
    [XmlTypeAttribute(Namespace = "xmlns:ConnectorConfiguration")]
    [XmlRootAttribute(Namespace = "xmlns:ConnectorConfiguration", IsNullable = false)]
    public class DocumentLibraryConfiguration
    {
        /// <summary>
        /// Starts as an empty string, not null.
        /// </summary>
        public string ServerName;

        public DocumentLibraryConfiguration() 
        {
            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceEntry( this.GetType().ToString(), "DocumentLibraryConfiguration" );
            }

            ServerName = "";

            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceExit( this.GetType().ToString(), "DocumentLibraryConfiguration()" );
            }
        }

        /// <summary>
        /// Reads or writes a setting by exact, case-sensitive name, and "ServerName" is the only
        /// name handled.
        /// </summary>
        public string this[string subelement]
        {
            get
            {
                switch (subelement)
                {
                    case "ServerName":
                        return Convert.ToString(ServerName);
                    default:
                        // Reading any other name gives null rather than throwing.
                        return null;
                }
            }
            set
            {
                switch (subelement)
                {
                    // Writing any other name is silently ignored.
                    case "ServerName":
                        ServerName = Convert.ToString(value);
                        break;
                }
            }
        }

        public void ToXml(XmlTextWriter xw)
        {
            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceEntry( this.GetType().ToString(), "DocumentLibraryConfiguration.ToXml()" );
            }
            
            // Writes a ServerName child inside DocumentLibraryConfiguration, the element name
            // ConnectorConfiguration.FromXml looks for.
            xw.WriteStartElement(StringConstants.documentLibraryConfiguration);
            xw.WriteStartElement(StringConstants.serverName);
            xw.WriteString(ServerName);
            xw.WriteEndElement();
            xw.WriteEndElement();
            
            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceExit( this.GetType().ToString(), "DocumentLibraryConfiguration.ToXml()" );
            }
        }

        public DocumentLibraryConfiguration FromXml(XPathNavigator nav)
        {
            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceEntry( this.GetType().ToString(), "DocumentLibraryConfiguration.FromXml()" );
            }
            
            DocumentLibraryConfiguration details = new DocumentLibraryConfiguration();

            // nav must be on the DocumentLibraryConfiguration element. It is moved through the
            // children and not restored, and an element with no children gives an empty
            // ServerName.
            if (nav.MoveToFirstChild())
            {
                do
                {
                    // Children with any other name are skipped.
                    switch (nav.Name)
                    {
                        case StringConstants.serverName:
                            details.ServerName = nav.Value;
                            break;
                    }
                } while (nav.MoveToNext());
            }

            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceExit( this.GetType().ToString(), "DocumentLibraryConfiguration.FromXml()" );
            }
            return details;
        }
    }
}
