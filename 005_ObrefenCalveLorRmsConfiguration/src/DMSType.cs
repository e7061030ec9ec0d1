/*
 * Enumerates the DMS kinds, with XML attributes putting the enum under one namespace string for
 * XmlSerializer.
 */
using System.Xml.Serialization;

namespace Obrefen.CalveLor.Rms.Configuration
{
    [XmlRoot (Namespace = "xmlns:ConnectorConfiguration", IsNullable = false)]
    [XmlType (Namespace = "xmlns:ConnectorConfiguration")]
    public enum DMSType
    {
        /// <summary>
        /// XmlSerializer writes members by name, so renaming any member breaks XML written earlier.
        /// </summary>
        DocuShare,
        DocumentLibrary,
        Documentum,
        SharePoint,
        FileSystem,
        WebDav,
    }
}
