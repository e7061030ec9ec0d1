/*
 * Holds the server name, port and nested network and SSL settings for a DocuShare connection. It
 * writes them as a DocuShareConfiguration element and rebuilds them from one.
 * ConnectorConfiguration calls ToXml and FromXml when its type is DocuShare, and this class passes
 * the nested parts on to NetworkSettings and SSLSettings.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System;
using obrefen.dgpcmncs.core.diagnostics;

namespace Obrefen.CalveLor.Rms.Configuration
{
    /// <summary>
    /// all properities associated with making a DocuShare client connection. 
    /// </summary>
    [XmlRootAttribute(Namespace="xmlns:ConnectorConfiguration", IsNullable=false)]
    [XmlTypeAttribute(Namespace = "xmlns:ConnectorConfiguration")]
    public class DocuShareConfiguration
    {
        /// <summary>
        /// Starts as an empty string, not null.
        /// </summary>
        public string ServerName;
        /// <summary>
        /// Unsigned, so negative ports cannot be stored; it stays 0 until set or read.
        /// </summary>
        public uint ServerPort;

        public NetworkSettings NetworkSettings;
        public SSLSettings SSLSettings;

        /// <summary>
        /// Both nested settings objects are created here because ToXml calls them without a null
        /// check, and FromXml calls FromXml on these default instances.
        /// </summary>
        public DocuShareConfiguration()
        {
            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceEntry( this.GetType().ToString(), "DocuShareConfiguration()" );
            }

            ServerName = "";
            NetworkSettings = new NetworkSettings();
            SSLSettings = new SSLSettings();

            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceExit( this.GetType().ToString(), "DocuShareConfiguration()" );
            }
        }

        /// <summary>
        /// writes docushare configuration out to xml stream
        /// 
        /// <DocuShareConfiguration>
        ///    <ServerName>localhost</ServerName>
        ///    <ServerPort>8080</ServerPort>
        ///    <NetworkSettings>...</NetworkSettings>
        ///    <SSLSettings>...</SSLSettings>
        /// </DocuShareConfiguration>
        /// 
        /// </summary>
        /// <param name="xw"></param> 
        public void ToXml(XmlTextWriter xw)
        {
            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceEntry( this.GetType().ToString(), "DocuShareConfiguration.ToXml()" );
            }
            
            // Children are written in a fixed order, but FromXml matches them by name, so the
            // order does not matter when reading.
            xw.WriteStartElement(StringConstants.docuShareConfiguration);
            xw.WriteStartElement(StringConstants.serverName);
            xw.WriteString(ServerName.ToString());
            xw.WriteEndElement();
            xw.WriteStartElement(StringConstants.serverPort);
            xw.WriteString(ServerPort.ToString());
            xw.WriteEndElement();
            // Each nested object writes its own element inside DocuShareConfiguration, before the
            // closing tag below.
            NetworkSettings.ToXml(xw);
            SSLSettings.ToXml(xw);
            xw.WriteEndElement();

            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceExit( this.GetType().ToString(), "DocuShareConfiguration.ToXml()" );
            }
        }

        /// <summary>
        /// creates Docushare configuration from Xml doc
        /// </summary>
        /// <param name="nav"></param>
        /// <returns></returns>
        public DocuShareConfiguration FromXml(XPathNavigator nav)
        {
            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceEntry( this.GetType().ToString(), "DocuShareConfiguration.FromXml()" );
            }
            
            XPathNodeIterator iter;
            // Fields missing from the XML keep this new object's defaults.
            DocuShareConfiguration details = new DocuShareConfiguration();

            // nav must be on the DocuShareConfiguration element. It is moved through that
            // element's children and not restored.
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
                            // "8080" gives 8080. A negative number throws OverflowException and
                            // non-numeric text throws FormatException.
                            details.ServerPort = Convert.ToUInt32(nav.Value);
                            break;
                        case StringConstants.networkSettings:
                            // The absolute path is resolved from the document root, not from the
                            // NetworkSettings child nav is on.
                            iter = nav.Select("/ConnectorConfigurations/ConnectorConfiguration/DocuShareConfiguration/NetworkSettings");
                            // FromXml is called on the default instance made by the constructor,
                            // and its return value replaces that instance.
                            details.NetworkSettings = details.NetworkSettings.FromXml(iter.Current); 
                            break;
                        case StringConstants.sslSettings:
                            iter = nav.Select("/ConnectorConfigurations/ConnectorConfiguration/DocuShareConfiguration/SSLSettings");
                            details.SSLSettings = details.SSLSettings.FromXml(iter.Current);
                            break;
                    }
                } while (nav.MoveToNext());
            }

            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceExit( this.GetType().ToString(), "DocuShareConfiguration.FromXml()" );
            }

            return details;
        }
    }
}
