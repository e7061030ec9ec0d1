/*
 * Holds five groups of connector settings as plain public fields: a SharePoint server, a file
 * system root, a Documentum server, network proxy details and a set of certificate-related flags.
 * Each group is a class that XmlSerializer can handle through its attributes, and each also has
 * hand-written XML methods. ToXml writes one wrapper element named after the class, with one child
 * element per setting. FromXml takes a navigator placed on such a wrapper, matches its children by
 * name and fills a fresh instance, so what ToXml writes is what FromXml reads. A string indexer on
 * each class gets and sets the same fields by element name, converting numbers and flags to and
 * from text. Settings missing from the XML or never set keep the constructor defaults: empty
 * strings, zero numbers and false flags.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using obrefen.dgpcmncs.core.diagnostics;

namespace Obrefen.CalveLor.Rms.Configuration {

  /// <summary>
  /// The namespace here is used only when XmlSerializer handles the class. The hand-written ToXml
  /// passes no namespace, so its elements take whatever default namespace the writer already has in
  /// scope.
  /// </summary>
  [XmlType (Namespace="xmlns:ConnectorConfiguration")]
  [XmlRoot (Namespace="xmlns:ConnectorConfiguration", IsNullable=false)]
  public class SharePointConfiguration {
    /// <summary>
    /// Starts as an empty string. ToXml calls ToString on it, so it must be non-null whenever the
    /// object is written.
    /// </summary>
    public string ServerURL;
 
    /// <summary>
    /// Unsigned, so text such as "-1" is rejected with an OverflowException by both the indexer and
    /// FromXml instead of being stored.
    /// </summary>
    public uint GatewayServicePort;

    /// <summary>
    /// Follows the XmlSerializer convention where a bool named after a field plus Specified decides
    /// whether that field is serialized; XmlIgnore keeps the flag itself out of the XML. ToXml
    /// writes the port whatever this holds, and FromXml leaves it false on the instance it builds.
    /// </summary>
    [XmlIgnore]
    public bool GatewayServicePortSpecified;

    public SharePointConfiguration() {
      // IsTracing is checked first, so GetType().ToString() is only evaluated when tracing is on;
      // the same guard wraps every traced method below.
      if (CommonLogger.IsTracing()) CommonLogger.TraceEntry(GetType().ToString(), "SharePointConfiguration()");
      // Only the string needs setting, since the port and its flag already start at 0 and false.
      ServerURL = "";
      if (CommonLogger.IsTracing()) CommonLogger.TraceExit(GetType().ToString(), "SharePointConfiguration()");
    }

    /// <summary>
    /// Gives name-based access to the same fields, using the element names that ToXml writes.
    /// Matching is exact and case-sensitive; any other name reads as null and is ignored on set.
    /// </summary>
    public string this[string subelement]
    {
      get
      {
        switch (subelement)
        {
          
          case "ServerURL":
            return Convert.ToString(ServerURL);

          case "GatewayServicePort":
            // Formats the number as plain decimal text, for example 8080 gives "8080", the same
            // text ToXml writes.
            return Convert.ToString(GatewayServicePort);

          default:
            return null;
        }
      }
      set
      {
        switch (subelement)
        {
          case "ServerURL":
            // Convert.ToString on a string returns that string unchanged, so a null value is
            // stored as null; callers must not pass null if the object will later go through
            // ToXml.
            ServerURL = Convert.ToString(value);
            break;

          case "GatewayServicePort":
            // Convert.ToUInt32 turns null into 0. It throws FormatException for non-numeric text,
            // including an empty string, and OverflowException for values outside 0 to 4294967295.
            GatewayServicePort = Convert.ToUInt32(value);
            break;
          
          default:
            break;
        }
      }
    }
    /// <summary>
    /// Writes one complete, balanced element, so the caller can place it inside any open element.
    /// The writer must already be open and is left open. Both children are always written, so a
    /// port of 0 appears as "0" rather than being left out.
    /// </summary>
    public void ToXml(XmlTextWriter xw)
    {
      if (CommonLogger.IsTracing()) CommonLogger.TraceEntry(GetType().ToString(), "SharePointConfiguration.ToXml()");
      
      // These element names must match the case labels in FromXml exactly, since the reader
      // compares them as plain strings.
      xw.WriteStartElement("SharePointConfiguration");
        xw.WriteStartElement("ServerURL");
          xw.WriteString(ServerURL.ToString());
        xw.WriteEndElement();
        xw.WriteStartElement("GatewayServicePort");
          xw.WriteString(GatewayServicePort.ToString());
        xw.WriteEndElement();        
      xw.WriteEndElement();
      
      if (CommonLogger.IsTracing()) CommonLogger.TraceExit(GetType().ToString(), "SharePointConfiguration.ToXml()");
    }

    /// <summary>
    /// Builds and returns a new instance rather than filling this one, so the object it is called
    /// on only serves as an entry point. nav must sit on the wrapper element. Children are matched
    /// by qualified name, so a prefixed name such as x:ServerURL is skipped. On return the
    /// navigator rests on the last child it visited, not on the element it was given.
    /// </summary>
    public SharePointConfiguration FromXml(XPathNavigator nav){
      if (CommonLogger.IsTracing()) CommonLogger.TraceEntry(GetType().ToString(), "SharePointConfiguration.FromXml()");

      SharePointConfiguration config = new SharePointConfiguration();
      // With no children the loop never runs and the defaults are returned. Text or whitespace
      // nodes among the children match no case and fall through. When an element name repeats, the
      // last one read wins.
      if (nav.MoveToFirstChild())
        do {
          switch (nav.Name) {
            case "ServerURL":
                // Value is the element's full text content, taken without trimming. An empty
                // element gives an empty string, never null.
                config.ServerURL = nav.Value;
                break;

            case "GatewayServicePort":
              // An empty or non-numeric element makes this throw, and the exception propagates out
              // of FromXml with no instance returned.
              config.GatewayServicePort = Convert.ToUInt32(nav.Value);
                break;

            default:
              break;
          }
        } 
      while (nav.MoveToNext());
                                
      if (CommonLogger.IsTracing()) CommonLogger.TraceExit(GetType().ToString(), "SharePointConfiguration.FromXml()");
      return config;
    }
  }

  /// <summary>
  /// Follows the same pattern as the class above, with a single path setting.
  /// </summary>
  [XmlType (Namespace="xmlns:ConnectorConfiguration")]
  [XmlRoot (Namespace="xmlns:ConnectorConfiguration", IsNullable=false)]
  public class FileSystemConfiguration {
    /// <summary>
    /// Empty by default. Like ServerURL, it is passed through ToString in ToXml, so it must stay
    /// non-null.
    /// </summary>
    public string RootDirectoryPath;

    public FileSystemConfiguration() {
      if (CommonLogger.IsTracing()) CommonLogger.TraceEntry(GetType().ToString(), "FileSystemConfiguration()");
      RootDirectoryPath = "";
      if (CommonLogger.IsTracing()) CommonLogger.TraceExit(GetType().ToString(), "FileSystemConfiguration()");
    }

    /// <summary>
    /// Only "RootDirectoryPath" is recognised. Every other name reads as null, and a set with it
    /// has no effect.
    /// </summary>
    public string this[string subelement]
    {
      get
      {
        switch (subelement)
        {
          case "RootDirectoryPath":
            return Convert.ToString(RootDirectoryPath);
          default:
            return null;
        }
      }
      set
      {
        switch (subelement)
        {
          case "RootDirectoryPath":
            RootDirectoryPath = Convert.ToString(value);
            break;
          default:
            break;
        }
      }
    }
    /// <summary>
    /// An empty path writes nothing between the tags, so it comes out as an empty element, which
    /// FromXml reads back as an empty string.
    /// </summary>
    public void ToXml(XmlTextWriter xw)
    {
      if (CommonLogger.IsTracing()) CommonLogger.TraceEntry(GetType().ToString(), "FileSystemConfiguration.ToXml()");

      xw.WriteStartElement("FileSystemConfiguration");
        xw.WriteStartElement("RootDirectoryPath");
          xw.WriteString(RootDirectoryPath.ToString());
        xw.WriteEndElement();
      xw.WriteEndElement();
      if (CommonLogger.IsTracing()) CommonLogger.TraceExit(GetType().ToString(), "FileSystemConfiguration.ToXml()");
    }

    /// <summary>
    /// Reads the children of the element under nav into a new instance, leaving the navigator on
    /// the last child. An element with no RootDirectoryPath child yields the empty default.
    /// </summary>
    public FileSystemConfiguration FromXml(XPathNavigator nav)
    {
      if (CommonLogger.IsTracing()) CommonLogger.TraceEntry(GetType().ToString(), "FileSystemConfiguration.FromXml()");
      FileSystemConfiguration config = new FileSystemConfiguration();
      if (nav.MoveToFirstChild())
        do
        {
          switch (nav.Name)
          {
            case "RootDirectoryPath":
              // Whitespace around the path inside the element becomes part of the stored value,
              // because Value is not trimmed.
              config.RootDirectoryPath = nav.Value;
              break;
            default:
              break;
          }
        }
        while (nav.MoveToNext());

      if (CommonLogger.IsTracing()) CommonLogger.TraceExit(GetType().ToString(), "FileSystemConfiguration.FromXml()");
      return config;
    }
  }

  /// <summary>
  /// Holds a server name, a port, and a name stored in DocBaseName but keyed as "DocBase" in both
  /// the indexer and the XML.
  /// </summary>
  [XmlType (Namespace="xmlns:ConnectorConfiguration")]
  [XmlRoot (Namespace="xmlns:ConnectorConfiguration", IsNullable=false)]
	public class DocumentumConfiguration
	{
		public string ServerName;
		public string DocBaseName;
		/// <summary>
		/// Parsed with UInt32.Parse in this class, not Convert.ToUInt32, so a null string given to
		/// the indexer throws ArgumentNullException instead of becoming 0.
		/// </summary>
		public uint ServerPort;

		/// <summary>
		/// Sets all three fields explicitly; the port's 0 is the value the field would hold anyway.
		/// </summary>
		public DocumentumConfiguration()
		{
      if (CommonLogger.IsTracing()) CommonLogger.TraceEntry(GetType().ToString(), "DocumentumConfiguration()");
      ServerName  = "";
      ServerPort = 0;
      DocBaseName = "";
      if (CommonLogger.IsTracing()) CommonLogger.TraceExit(GetType().ToString(), "DocumentumConfiguration()");
		}

		/// <summary>
		/// The key for DocBaseName is "DocBase", matching the element name, so a caller using the
		/// field name as the key gets null back.
		/// </summary>
		public string this[string subelement]
		{
			get
			{
				switch (subelement)
				{
          case "ServerName":
            return Convert.ToString(ServerName);

          case "ServerPort":
            return Convert.ToString(ServerPort);
					case "DocBase":
						return Convert.ToString ( DocBaseName);
					default:
						return null;
				}
			}
			set
			{
				switch (subelement)
				{
          case "ServerName":
            ServerName = Convert.ToString(value);
            break;

          case "ServerPort":
            // For example, "4000" gives 4000 and " 4000 " also parses, since surrounding
            // whitespace is allowed. An empty string or "abc" throws FormatException.
            ServerPort = UInt32.Parse(value);
            break;
					case "DocBase":
						DocBaseName = Convert.ToString( value );
						break;
					default:
						break;
				}
			}
		}
    /// <summary>
    /// ServerName and DocBaseName go to WriteString directly, without ToString. A null one
    /// therefore writes no text and produces an empty element, and FromXml reads that back as "".
    /// </summary>
    public void ToXml(XmlTextWriter xw)
    {
      if (CommonLogger.IsTracing()) CommonLogger.TraceEntry(GetType().ToString(), "DocumentumConfiguration.ToXml()");
      xw.WriteStartElement("DocumentumConfiguration");
        xw.WriteStartElement("ServerName");
          xw.WriteString(ServerName);
        xw.WriteEndElement();
        xw.WriteStartElement("ServerPort");
          xw.WriteString(ServerPort.ToString());
        xw.WriteEndElement();
        xw.WriteStartElement("DocBase");
          xw.WriteString(DocBaseName);
        xw.WriteEndElement();
      xw.WriteEndElement();
      if (CommonLogger.IsTracing()) CommonLogger.TraceExit(GetType().ToString(), "DocumentumConfiguration.ToXml()");
    }

    /// <summary>
    /// Uses the same walk as the other FromXml methods. Children can appear in any order, since
    /// each one is matched by name.
    /// </summary>
    public DocumentumConfiguration FromXml(XPathNavigator nav)
    {
      if (CommonLogger.IsTracing()) CommonLogger.TraceEntry(GetType().ToString(), "DocumentumConfiguration.FromXml()");
      DocumentumConfiguration config = new DocumentumConfiguration();
      if (nav.MoveToFirstChild())
        do
        {
          switch (nav.Name)
          {
            case "ServerName":
              config.ServerName = nav.Value;
              break;
            case "ServerPort":
              // Element text is never null, so here UInt32.Parse and Convert.ToUInt32 behave
              // alike: empty or non-numeric text throws FormatException.
              config.ServerPort = UInt32.Parse(nav.Value);
              break;
            case "DocBase":
              config.DocBaseName = nav.Value;
              break;
            default:
              break;
          }
        }
        while (nav.MoveToNext());

      if (CommonLogger.IsTracing()) CommonLogger.TraceExit(GetType().ToString(), "DocumentumConfiguration.FromXml()");
      return config;
    }
	}

  /// <summary>
  /// Holds a proxy address, a proxy port and an I/O timeout.
  /// </summary>
  [XmlType (Namespace="xmlns:ConnectorConfiguration")]
  [XmlRoot (Namespace="xmlns:ConnectorConfiguration", IsNullable=false)]
  public class NetworkSettings
  {
    public String ProxyAddress;
    /// <summary>
    /// Neither number is set in the constructor, so both start at 0, and ToXml writes them as "0".
    /// </summary>
    public uint ProxyPort;
    public uint IOTimeout;

    /// <summary>
    /// Sets only the address, which ToXml needs to be non-null.
    /// </summary>
    public NetworkSettings () 
    {
      ProxyAddress = "";
    }

    /// <summary>
    /// The three keys match the element names. As in the other classes, an unknown key gives null
    /// on get and is ignored on set.
    /// </summary>
    public string this[string subelement]
    {
      get
      {
        switch (subelement)
        {
          case "ProxyAddress":
            return Convert.ToString(ProxyAddress);
          case "ProxyPort":
            return Convert.ToString(ProxyPort);
          case "IOTimeout":
            return Convert.ToString(IOTimeout);
          default:
            return null;
        }
      }
      set
      {
        switch (subelement)
        {
          case "ProxyAddress":
            ProxyAddress = Convert.ToString(value);
            break;
          case "ProxyPort":
            // Convert.ToUInt32 maps null to 0, so setting either number to null resets it to 0
            // instead of throwing.
            ProxyPort = Convert.ToUInt32(value);
            break;
          case "IOTimeout":
            IOTimeout = Convert.ToUInt32(value);
            break;
          default:
            break;
        }
      }
    }
    /// <summary>
    /// Writes the three children in a fixed order; FromXml does not depend on that order.
    /// </summary>
    public void ToXml(XmlTextWriter xw)
    {
      if (CommonLogger.IsTracing()) CommonLogger.TraceEntry(GetType().ToString(), "NetworkSettings.ToXml()");
      xw.WriteStartElement("NetworkSettings");
        xw.WriteStartElement("ProxyAddress");
          xw.WriteString(ProxyAddress.ToString());
        xw.WriteEndElement();
        xw.WriteStartElement("ProxyPort");
          xw.WriteString(ProxyPort.ToString());
        xw.WriteEndElement();
        xw.WriteStartElement("IOTimeout");
          xw.WriteString(IOTimeout.ToString());
        xw.WriteEndElement();
      xw.WriteEndElement();
      if (CommonLogger.IsTracing()) CommonLogger.TraceExit(GetType().ToString(), "NetworkSettings.ToXml()");
    }

    /// <summary>
    /// Returns a new instance built from the children of the element under nav. Absent children
    /// leave the address empty and the numbers at 0.
    /// </summary>
    public NetworkSettings FromXml(XPathNavigator nav)
    {
      if (CommonLogger.IsTracing()) CommonLogger.TraceEntry(GetType().ToString(), "NetworkSettings.FromXml()");
      NetworkSettings config = new NetworkSettings();
      if (nav.MoveToFirstChild())
        do
        {
          switch (nav.Name)
          {
            case "ProxyAddress":
              config.ProxyAddress = nav.Value;
              break;
            case "ProxyPort":
              config.ProxyPort = Convert.ToUInt32(nav.Value);
              break;
            case "IOTimeout":
              // For example, <IOTimeout> 30 </IOTimeout> sets 30, because surrounding whitespace
              // is accepted. A negative value throws OverflowException, and an empty element
              // throws FormatException.
              config.IOTimeout = Convert.ToUInt32(nav.Value);
              break;
            default:
              break;
          }
        }
        while (nav.MoveToNext());

      if (CommonLogger.IsTracing()) CommonLogger.TraceExit(GetType().ToString(), "NetworkSettings.FromXml()");
      return config;
    }
  }

  /// <summary>
  /// Holds twenty boolean flags, each paired with a Specified companion that only XmlSerializer
  /// consults. The indexer, ToXml and FromXml never read or set the companions.
  /// </summary>
  [XmlType (Namespace="xmlns:ConnectorConfiguration")]
  [XmlRoot (Namespace="xmlns:ConnectorConfiguration", IsNullable=false)]
  public class SSLSettings
  {

    /// <summary>
    /// The order of these fields is the order in which ToXml writes the elements; the indexer lists
    /// the same names alphabetically.
    /// </summary>
    public bool CertExpired ;
    [XmlIgnore]
    public bool CertExpiredSpecified;
    public bool CertValidityPeriodViolation ;
    [XmlIgnore]
    public bool CertValidityPeriodViolationSpecified;
    public bool CertRoleViolation ;
    [XmlIgnore]
    public bool CertRoleViolationSpecified;
    public bool CertPathLenConstViolation ;
    [XmlIgnore]
    public bool CertPathLenConstViolationSpecified;
    public bool CertUnknownCriticalExt ;
    [XmlIgnore]
    public bool CertUnknownCriticalExtSpecified;
    public bool CertPurposeViolation ;
    [XmlIgnore]
    public bool CertPurposeViolationSpecified;
    public bool CertIssuerViolation ;
    [XmlIgnore]
    public bool CertIssuerViolationSpecified;
    public bool CertMalformed ;
    [XmlIgnore]
    public bool CertMalformedSpecified;
    public bool CertRootTrustViolation ;
    [XmlIgnore]
    public bool CertRootTrustViolationSpecified;
    public bool CertIntChainingError ;
    [XmlIgnore]
    public bool CertIntChainingErrorSpecified;
    public bool CertGenTrustViolation ;
    [XmlIgnore]
    public bool CertGenTrustViolationSpecified;
    public bool CertIssuerRevocation ;
    [XmlIgnore]
    public bool CertIssuerRevocationSpecified;
    public bool CertTestRootTrustViolation ;
    [XmlIgnore]
    public bool CertTestRootTrustViolationSpecified;
    public bool CertRevocationFailure ;
    [XmlIgnore]
    public bool CertRevocationFailureSpecified;
    public bool CertCNMatchViolation ;
    [XmlIgnore]
    public bool CertCNMatchViolationSpecified;
    public bool CertReqUsageViolation ;
    [XmlIgnore]
    public bool CertReqUsageViolationSpecified;
    public bool CertUntrustedByUser ;
    [XmlIgnore]
    public bool CertUntrustedByUserSpecified;
    public bool CertUntrustedCA ;
    [XmlIgnore]
    public bool CertUntrustedCASpecified;
    public bool CertInvalidPolicy ;
    [XmlIgnore]
    public bool CertInvalidPolicySpecified;
    public bool CertNameViolation ;
    [XmlIgnore]
    public bool CertNameViolationSpecified;
    
    /// <summary>
    /// Sets every flag to false, which is also their default value. The Specified companions are
    /// not touched and stay false.
    /// </summary>
    public SSLSettings ()
    {
      if (CommonLogger.IsTracing()) CommonLogger.TraceEntry(GetType().ToString(), "SSLSettings()");
      CertExpired = false;
      CertValidityPeriodViolation = false;
      CertRoleViolation = false;
      CertPathLenConstViolation = false;
      CertUnknownCriticalExt = false;
      CertPurposeViolation = false;
      CertIssuerViolation = false;
      CertMalformed = false;
      CertRootTrustViolation = false;
      CertIntChainingError = false;
      CertGenTrustViolation = false;
      CertIssuerRevocation = false;
      CertTestRootTrustViolation = false;
      CertRevocationFailure = false;
      CertCNMatchViolation = false;
      CertReqUsageViolation = false;
      CertUntrustedByUser = false;
      CertUntrustedCA = false;
      CertInvalidPolicy = false;
      CertNameViolation = false;
      if (CommonLogger.IsTracing()) CommonLogger.TraceExit(GetType().ToString(), "SSLSettings()");
    }
    /// <summary>
    /// Reads give "True" or "False", the same text ToXml writes through bool.ToString. A value read
    /// here can therefore be fed straight back to the setter or to FromXml.
    /// </summary>
    public string this[string subelement]
    {
      get
      {
        switch (subelement)
        {
          case "CertCNMatchViolation":
            return Convert.ToString(CertCNMatchViolation);
          
          case "CertExpired":
            return Convert.ToString(CertExpired);
          
          case "CertGenTrustViolation":
            return Convert.ToString(CertGenTrustViolation);
          
          case "CertIntChainingError":
            return Convert.ToString(CertIntChainingError);
          
          case "CertInvalidPolicy":
            return Convert.ToString(CertInvalidPolicy);
          
          case "CertIssuerRevocation":
            return Convert.ToString(CertIssuerRevocation);
          
          case "CertIssuerViolation":
            return Convert.ToString(CertIssuerViolation);
          
          case "CertMalformed":
            return Convert.ToString(CertMalformed);
          
          case "CertNameViolation":
            return Convert.ToString(CertNameViolation);
          
          case "CertPathLenConstViolation":
            return Convert.ToString(CertPathLenConstViolation);
         
          case "CertPurposeViolation":
            return Convert.ToString(CertPurposeViolation);
          
          case "CertReqUsageViolation":
            return Convert.ToString(CertReqUsageViolation);
          
          case "CertRevocationFailure":
            return Convert.ToString(CertRevocationFailure);
          
          case "CertRoleViolation":
            return Convert.ToString(CertRoleViolation);
          
          case "CertRootTrustViolation":
            return Convert.ToString(CertRootTrustViolation);
          
          case "CertTestRootTrustViolation":
            return Convert.ToString(CertTestRootTrustViolation);
          
          case "CertUnknownCriticalExt":
            return Convert.ToString(CertUnknownCriticalExt);
          
          case "CertUntrustedByUser":
            return Convert.ToString(CertUntrustedByUser);
          
          case "CertUntrustedCA":
            return Convert.ToString(CertUntrustedCA);
          
          case "CertValidityPeriodViolation":
            return Convert.ToString(CertValidityPeriodViolation);
          
          default:
            return null;
        }
      }
      // This switch has no default branch, but an unknown name still matches nothing and changes
      // no field, the same outcome as in the other setters.
      set
      {
        switch (subelement)
        {
          case "CertCNMatchViolation":
            // Convert.ToBoolean accepts "true" or "false" in any letter case, with surrounding
            // whitespace, and maps null to false. It throws FormatException for anything else,
            // such as "1" or "yes"; the same holds for every flag below.
            CertCNMatchViolation = Convert.ToBoolean(value);
            break;

          case "CertExpired":
            CertExpired = Convert.ToBoolean(value);
            break;

          case "CertGenTrustViolation":
            CertGenTrustViolation = Convert.ToBoolean(value);
            break;

          case "CertIntChainingError":
            CertIntChainingError = Convert.ToBoolean(value);
            break;

          case "CertInvalidPolicy":
            CertInvalidPolicy = Convert.ToBoolean(value);
            break;

          case "CertIssuerRevocation":
            CertIssuerRevocation = Convert.ToBoolean(value);
            break;

          case "CertIssuerViolation":
            CertIssuerViolation = Convert.ToBoolean(value);
            break;

          case "CertMalformed":
            CertMalformed = Convert.ToBoolean(value);
            break;

          case "CertNameViolation":
            CertNameViolation = Convert.ToBoolean(value);
            break;

          case "CertPathLenConstViolation":
            CertPathLenConstViolation = Convert.ToBoolean(value);
            break;

          case "CertPurposeViolation":
            CertPurposeViolation = Convert.ToBoolean(value);
            break;

          case "CertReqUsageViolation":
            CertReqUsageViolation = Convert.ToBoolean(value);
            break;

          case "CertRevocationFailure":
            CertRevocationFailure = Convert.ToBoolean(value);
            break;

          case "CertRoleViolation":
            CertRoleViolation = Convert.ToBoolean(value);
            break;

          case "CertRootTrustViolation":
            CertRootTrustViolation = Convert.ToBoolean(value);
            break;

          case "CertTestRootTrustViolation":
            CertTestRootTrustViolation = Convert.ToBoolean(value);
            break;

          case "CertUnknownCriticalExt":
            CertUnknownCriticalExt = Convert.ToBoolean(value);
            break;

          case "CertUntrustedByUser":
            CertUntrustedByUser = Convert.ToBoolean(value);
            break;

          case "CertUntrustedCA":
            CertUntrustedCA = Convert.ToBoolean(value);
            break;

          case "CertValidityPeriodViolation":
            CertValidityPeriodViolation = Convert.ToBoolean(value);
            break;
        }
      }
    }
    /// <summary>
    /// Writes all twenty flags in declaration order, each as "True" or "False". No flag is ever
    /// left out, whatever its Specified companion holds.
    /// </summary>
    public void ToXml(XmlTextWriter xw)
    {
      if (CommonLogger.IsTracing()) CommonLogger.TraceEntry(GetType().ToString(), "SSLSettings.ToXml()");
      // Each child name must match a case label in FromXml exactly, or that flag will not be read
      // back.
      xw.WriteStartElement("SSLSettings");
        xw.WriteStartElement("CertExpired");
          xw.WriteString(CertExpired.ToString());
        xw.WriteEndElement();
        xw.WriteStartElement("CertValidityPeriodViolation");
          xw.WriteString(CertValidityPeriodViolation.ToString());
        xw.WriteEndElement();
        xw.WriteStartElement("CertRoleViolation");
          xw.WriteString(CertRoleViolation.ToString());
        xw.WriteEndElement();
        xw.WriteStartElement("CertPathLenConstViolation");
          xw.WriteString(CertPathLenConstViolation.ToString());
        xw.WriteEndElement();
        xw.WriteStartElement("CertUnknownCriticalExt");
          xw.WriteString(CertUnknownCriticalExt.ToString());
        xw.WriteEndElement();
        xw.WriteStartElement("CertPurposeViolation");
          xw.WriteString(CertPurposeViolation.ToString());
        xw.WriteEndElement();
        xw.WriteStartElement("CertIssuerViolation");
          xw.WriteString(CertIssuerViolation.ToString());
        xw.WriteEndElement();
        xw.WriteStartElement("CertMalformed");
          xw.WriteString(CertMalformed.ToString());
        xw.WriteEndElement();
        xw.WriteStartElement("CertRootTrustViolation");
          xw.WriteString(CertRootTrustViolation.ToString());
        xw.WriteEndElement();
        xw.WriteStartElement("CertIntChainingError");
          xw.WriteString(CertIntChainingError.ToString());
        xw.WriteEndElement();
        xw.WriteStartElement("CertGenTrustViolation");
          xw.WriteString(CertGenTrustViolation.ToString());
        xw.WriteEndElement();
        xw.WriteStartElement("CertIssuerRevocation");
          xw.WriteString(CertIssuerRevocation.ToString());
        xw.WriteEndElement();
        xw.WriteStartElement("CertTestRootTrustViolation");
          xw.WriteString(CertTestRootTrustViolation.ToString());
        xw.WriteEndElement();
        xw.WriteStartElement("CertRevocationFailure");
          xw.WriteString(CertRevocationFailure.ToString());
        xw.WriteEndElement();
        xw.WriteStartElement("CertCNMatchViolation");
          xw.WriteString(CertCNMatchViolation.ToString());
        xw.WriteEndElement();
        xw.WriteStartElement("CertReqUsageViolation");
          xw.WriteString(CertReqUsageViolation.ToString());
        xw.WriteEndElement();
        xw.WriteStartElement("CertUntrustedByUser");
          xw.WriteString(CertUntrustedByUser.ToString());
        xw.WriteEndElement();
        xw.WriteStartElement("CertUntrustedCA");
          xw.WriteString(CertUntrustedCA.ToString());
        xw.WriteEndElement();
        xw.WriteStartElement("CertInvalidPolicy");
          xw.WriteString(CertInvalidPolicy.ToString());
        xw.WriteEndElement();
        xw.WriteStartElement("CertNameViolation");
          xw.WriteString(CertNameViolation.ToString());
        xw.WriteEndElement();
      xw.WriteEndElement();
      if (CommonLogger.IsTracing()) CommonLogger.TraceExit(GetType().ToString(), "SSLSettings.ToXml()");
    }

    /// <summary>
    /// Builds a new instance from the children of the element under nav, leaving the navigator on
    /// the last child. Flags absent from the XML stay false, and unknown child names fall through
    /// the switch unchanged.
    /// </summary>
    public SSLSettings FromXml(XPathNavigator nav)
    {
      if (CommonLogger.IsTracing()) CommonLogger.TraceEntry(GetType().ToString(), "SSLSettings.FromXml()");
      SSLSettings config = new SSLSettings();
      if (nav.MoveToFirstChild())
        do
        {
          switch (nav.Name)
          {
            case "CertExpired":
              // Element text such as "True", "false" or " TRUE " sets the flag. An empty element
              // throws FormatException, because Convert.ToBoolean treats only a null string as
              // false, not an empty one.
              config.CertExpired = Convert.ToBoolean(nav.Value);
              break;

            case "CertValidityPeriodViolation":
              config.CertValidityPeriodViolation = Convert.ToBoolean(nav.Value);
              break;

            case "CertRoleViolation":
              config.CertRoleViolation = Convert.ToBoolean(nav.Value);
              break;

            case "CertPathLenConstViolation":
              config.CertPathLenConstViolation = Convert.ToBoolean(nav.Value);
              break;

            case "CertUnknownCriticalExt":
              config.CertUnknownCriticalExt = Convert.ToBoolean(nav.Value);
              break;

            case "CertPurposeViolation":
              config.CertPurposeViolation = Convert.ToBoolean(nav.Value);
              break;

            case "CertIssuerViolation":
              config.CertIssuerViolation = Convert.ToBoolean(nav.Value);
              break;

            case "CertMalformed":
              config.CertMalformed = Convert.ToBoolean(nav.Value);
              break;

            case "CertRootTrustViolation":
              config.CertRootTrustViolation = Convert.ToBoolean(nav.Value);
              break;

            case "CertIntChainingError":
              config.CertIntChainingError = Convert.ToBoolean(nav.Value);
              break;

            case "CertGenTrustViolation":
              config.CertGenTrustViolation = Convert.ToBoolean(nav.Value);
              break;

            case "CertIssuerRevocation":
              config.CertIssuerRevocation = Convert.ToBoolean(nav.Value);
              break;

            case "CertTestRootTrustViolation":
              config.CertTestRootTrustViolation = Convert.ToBoolean(nav.Value);
              break;

            case "CertRevocationFailure":
              config.CertRevocationFailure = Convert.ToBoolean(nav.Value);
              break;

            case "CertCNMatchViolation":
              config.CertCNMatchViolation = Convert.ToBoolean(nav.Value);
              break;

            case "CertReqUsageViolation":
              config.CertReqUsageViolation = Convert.ToBoolean(nav.Value);
              break;

            case "CertUntrustedByUser":
              config.CertUntrustedByUser = Convert.ToBoolean(nav.Value);
              break;

            case "CertUntrustedCA":
              config.CertUntrustedCA = Convert.ToBoolean(nav.Value);
              break;

            case "CertInvalidPolicy":
              config.CertInvalidPolicy = Convert.ToBoolean(nav.Value);
              break;

            case "CertNameViolation":
              config.CertNameViolation = Convert.ToBoolean(nav.Value);
              break;
          }
        }
        while (nav.MoveToNext());

      if (CommonLogger.IsTracing()) CommonLogger.TraceExit(GetType().ToString(), "SSLSettings.FromXml()");
      return config;
    }
  }

}
