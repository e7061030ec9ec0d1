/*
 * Holds the server name, port and nested network and SSL settings for a WebDAV connection. It
 * writes them as a WebDavConfiguration element and rebuilds them from one. ConnectorConfiguration
 * calls ToXml and FromXml when its type is WebDav, and this class passes the nested parts on to
 * NetworkSettings and SSLSettings.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System;
using obrefen.dgpcmncs.core.diagnostics;

namespace Obrefen.CalveLor.Rms.Configuration
{
    /// <summary>
    /// Configuration specific to Webdav DMS type
    /// </summary>
    [XmlTypeAttribute(Namespace = "xmlns:ConnectorConfiguration")]
    [XmlRootAttribute(Namespace = "xmlns:ConnectorConfiguration", IsNullable = false)]
    public class WebDAVConfiguration
    {
        /// <summary>
        /// Starts as an empty string, not null.
        /// </summary>
        public string ServerName;
        /// <summary>
        /// Unsigned, and 0 until set or read.
        /// </summary>
        public uint ServerPort;

        public NetworkSettings NetworkSettings;
        public SSLSettings SSLSettings;

        /// <summary>
        /// The nested settings objects must exist before ToXml writes them and before FromXml calls
        /// FromXml on them.
        /// </summary>
        public WebDAVConfiguration()
        {
            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceEntry( this.GetType().ToString(), "WebDAVConfiguration()" );
            }

            ServerName = "";
            NetworkSettings = new NetworkSettings();
            SSLSettings = new SSLSettings();

            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceExit( this.GetType().ToString(), "WebDAVConfiguration()" );
            }
        }

        public void ToXml(XmlTextWriter xw)
        {
            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceEntry( this.GetType().ToString(), "WebDAVConfiguration.ToXml()" );
            }

            // The element is named "WebDavConfiguration", which matches the absolute paths in
            // FromXml below and in ConnectorConfiguration.FromXml.
            xw.WriteStartElement(StringConstants.webDAVConfiguration);
            xw.WriteStartElement(StringConstants.serverName);
            xw.WriteString(ServerName.ToString());
            xw.WriteEndElement();
            xw.WriteStartElement(StringConstants.serverPort);
            xw.WriteString(ServerPort.ToString());
            xw.WriteEndElement();
            // The nested elements are written inside WebDavConfiguration, after the server name
            // and port.
            NetworkSettings.ToXml(xw);
            SSLSettings.ToXml(xw);
            xw.WriteEndElement();

            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceExit( this.GetType().ToString(), "WebDAVConfiguration.ToXml()" );
            }
        }

        public WebDAVConfiguration FromXml(XPathNavigator nav)
        {
            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceEntry( this.GetType().ToString(), "WebDAVConfiguration.FromXml()" );
            }
            XPathNodeIterator iter;
            WebDAVConfiguration details = new WebDAVConfiguration();

            // nav must be on the WebDavConfiguration element. It is moved through the children and
            // not restored, and missing children keep their defaults.
            if (nav.MoveToFirstChild())
            {
                do
                {
                    switch (nav.Name)
                    {
                        case StringConstants.serverName:
                            details.ServerName = nav.Value;
                            break;
                        case StringConstants.serverPort:
                            // Convert.ToUInt32 turns "443" into 443, throws OverflowException for
                            // a negative value and FormatException for non-numeric text.
                            details.ServerPort = Convert.ToUInt32(nav.Value);
                            break;
                        case StringConstants.networkSettings:
                            // The absolute path starts from the document root, so it does not
                            // depend on which child nav is on.
                            iter = nav.Select("/ConnectorConfigurations/ConnectorConfiguration/WebDavConfiguration/NetworkSettings");
                            details.NetworkSettings = details.NetworkSettings.FromXml(iter.Current);
                            break;
                        case StringConstants.sslSettings:
                            iter = nav.Select("/ConnectorConfigurations/ConnectorConfiguration/WebDavConfiguration/SSLSettings");
                            details.SSLSettings = details.SSLSettings.FromXml(iter.Current);
                            break;
                    }
                } while (nav.MoveToNext());
            }

            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceExit( this.GetType().ToString(), "WebDAVConfiguration.FromXml()" );
            }
            return details;
        }
    }
}
