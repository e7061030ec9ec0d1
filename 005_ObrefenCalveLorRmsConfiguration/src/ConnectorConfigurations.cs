/*
 * Holds every named connection configuration plus the authentication-server settings, and writes
 * or reads them as one ConnectorConfigurations XML element. ToXml puts the two authentication
 * settings in attributes and then asks each stored ConnectorConfiguration to write itself. FromXml
 * reads those attributes by position, then builds one ConnectorConfiguration per matching element
 * and stores each under its DMSName. Because attributes are read by position, the order ToXml
 * writes them in is part of the format.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.XPath;
using obrefen.dgpcmncs.core.diagnostics;

namespace Obrefen.CalveLor.Rms.Configuration
{
    /// <summary>
    /// container for all configurations associated with DMS clients.
    /// </summary>
    [XmlRootAttribute(Namespace="xmlns:ConnectorConfiguration", IsNullable=false)]
    [XmlTypeAttribute(Namespace = "xmlns:ConnectorConfiguration")]
    public class ConnectorConfigurations
    {
        /// <summary>
        /// Keys are DMS names (strings) and values are ConnectorConfiguration objects; ToXml and
        /// FromXml cast on that basis.
        /// </summary>
        [XmlElementAttribute("ConnectorConfigurations")]
        public Hashtable Configurations;
        public string ActiveDMS;

        /// <summary>
        /// Starts false until set or read from the UsingAuthenticationServer attribute.
        /// </summary>
        private bool usingAuthenticationServer;
        public bool UsingAuthenticationServer
        {
            get
            {
                return this.usingAuthenticationServer;
            }
            set
            {
                this.usingAuthenticationServer = value;
            }
        }

        public string AuthenticationServer
        {
            get
            {
                return this.authenticationServer;
            }
            set
            {
                this.authenticationServer = value;
            }
        }

        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private string authenticationServer = string.Empty;


        /// <summary>
        /// initializes object.
        /// </summary>
        public ConnectorConfigurations()
        {
            // A fresh collection starts with no configurations.
            Configurations = new Hashtable();
        }

        /// <summary>
        /// writes each configuration to XML
        /// </summary>
        /// <param name="xw"></param>
        public void ToXml (XmlTextWriter xw)
        {
            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceEntry( this.GetType().ToString(), "ConnectorConfigurations.ToXml()" );
            }
            // AuthenticationServer must be written before UsingAuthenticationServer, because
            // FromXml treats the first attribute as the server and the next one as the flag.
            xw.WriteStartElement(StringConstants.connectorConfigurations);
            xw.WriteAttributeString("AuthenticationServer", AuthenticationServer);
            xw.WriteAttributeString("UsingAuthenticationServer", 
                UsingAuthenticationServer.ToString());

            // Hashtable enumeration order is not the order in which entries were added, so the
            // written order of connections can differ from the order they were read.
            foreach(string name in Configurations.Keys)
            {
                ((ConnectorConfiguration)(Configurations[name])).ToXml(xw);
            }
            xw.WriteEndElement();

            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceExit( this.GetType().ToString(), "ConnectorConfigurations.ToXml()" );
            }
        }

        /// <summary>
        /// builds connector configuration from XML
        /// </summary>
        /// <param name="nav"></param>
        /// <returns></returns>
        public ConnectorConfigurations FromXml(XPathNavigator nav)
        {
            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceEntry( this.GetType().ToString(), "ConnectorConfigurations.FromXml()" );
            }
            // The instance this is called on is not changed; everything read goes into this new
            // object.
            ConnectorConfigurations details = new ConnectorConfigurations();
            details.Configurations = new Hashtable();

            // read the authentication server settings
            XPathNodeIterator iter = nav.SelectDescendants("ConnectorConfigurations", "", false);
            XPathNavigator tempNav;
            // Looks at every ConnectorConfigurations element below nav (nav itself excluded). If
            // there are several, the last one read wins.
            while (iter.MoveNext())
            {
                tempNav = iter.Current.Clone();
                if (tempNav.HasAttributes)
                {                    
                    // Attributes are taken by position, not by name.
                    tempNav.MoveToFirstAttribute();
                    // assume first attribute is AuthenticationServer
                    details.AuthenticationServer = tempNav.Value;
                    // Any attribute after the first sets the flag. Only text that lower-cases to
                    // "false" gives false, so "False" gives false while "True", "yes" or an empty
                    // value give true.
                    while (tempNav.MoveToNextAttribute())
                    {
                        // assume next attribute is UsingAuthenticationServer
                        if (tempNav.Value.ToLower().Equals("false"))
                        {
                            details.UsingAuthenticationServer = false;
                        }
                        else
                        {
                            details.UsingAuthenticationServer = true;
                        }
                    }
                }
            }

            // FromXml returns a new object on each call, so each stored entry is a separate
            // instance even though this variable is reused.
            ConnectorConfiguration tempConfig = new ConnectorConfiguration();
            String dmsName;
            // Rooted at the document, so this finds ConnectorConfiguration elements only when
            // ConnectorConfigurations is the document element.
            iter = nav.Select("/ConnectorConfigurations/ConnectorConfiguration");
            
            while (iter.MoveNext())
            {
                tempConfig = tempConfig.FromXml(iter.Current);
                dmsName = tempConfig.DMSName;

                // Hashtable.Add throws ArgumentException if two entries share a DMSName. It throws
                // ArgumentNullException if an entry has no DMSName element, because that leaves
                // the key null.
                details.Configurations.Add(dmsName, tempConfig);
            }

            if( CommonLogger.IsTracing() )
            {
                CommonLogger.TraceExit( this.GetType().ToString(), "ConnectorConfigurations.FromXml()" );
            }

            return details;
        }
    }
}
