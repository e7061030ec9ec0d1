using System ;
using System.Xml.Serialization ;
using Obrefen.CalveLor.Rms ;



namespace Obrefen.CalveLor.Rms
{
    /// <summary>
    /// Tyoe of the rdoList which retrieved from repository service
    /// </summary>
    [Flags]
    public enum ListingTypes : uint
    {
        /// <summary>
        /// Flags values must stay distinct powers of two, so that All, 1 | 2 = 3, still covers both
        /// kinds.
        /// </summary>
        Documents = 1,
        Containers = 2,
        All = Documents | Containers,
        /// <summary>
        /// Other names used by the connectors and the service; declared after the names above,
        /// which XmlSerializer writes.
        /// </summary>
        Document = Documents,
        File = Documents,
        Files = Documents,
        Folder = Containers,
        Folders = Containers,
        Any = All
    }

    /// <summary>
    /// Level of list which retrieved from the repository service
    /// </summary>
    public enum ListingLevel : int
    {
        /// <summary>
        /// First is 0, so a default ListingLevel means the first level only.
        /// </summary>
        First = 0,
        Second = 1,
        All = 2,
        /// <summary>
        /// Other names used by the connectors; declared after the names above.
        /// </summary>
        Object = First,
        Base = First,
        ChildrenOnly = Second,
        One = Second,
        AllDescendents = All
    }

    [Flags]
    public enum PrintInstructionTypes : uint
    {
        /// <summary>
        /// The StringValue gives the media type of each ticket format; Ojt has none, so nothing
        /// should assume every value carries one.
        /// </summary>
        [StringValue("application/vnd.cip4-jdf+xml")]
        Jdf = 1,
        Ojt = 2,
        [StringValue("application/x-vnd.obrefen.xjt")]
        Xjt = 4,
        [StringValue("application/x-vnd.obrefen.xpif")]
        Xpif = 8,
        /// <summary>
        /// All is 1 | 2 | 4 | 8 = 15; a new format needs the next free bit, 16, and must be added
        /// here too.
        /// </summary>
        All = Jdf | Ojt | Xjt | Xpif,
        /// <summary>
        /// Other names used by the WebDAV connector, declared after the names above; None marks
        /// no type.
        /// </summary>
        Jpds = Xjt,
        Jdp = Xpif,
        None = 0
    }
    /// <summary>
    /// Renditolon types which supported in the client API.
    /// Note: Use binary value of the each type for bit-wise RenditionTypes.All type support.
    /// </summary>
	[Flags]
	public enum RenditionTypes : uint
	{
		/// <summary>
		/// Each value must be a single bit so All, 1 | 2 | 4 = 7, can be tested bit by bit.
		/// </summary>
		Printable = 1,
		Thumbnail = 2,
		Viewable = 4,
		All = Printable | Thumbnail | Viewable
	}


	public enum AttributeOrigin
	{
		Standard = 0,
		Custom = 1,
		/// <summary>
		/// Other name used by the service; declared after the names above.
		/// </summary>
		DmsSystem = Standard
	}

	public enum AttributeType
	{
		String = 0,
		Boolean = 1,
		DateTime = 2,
		Uint32 = 3,
		Double = 4,
		/// <summary>
		/// Other names used by the connectors; declared after the names above, which
		/// XmlSerializer writes.
		/// </summary>
		STRING = String,
		BOOLEAN = Boolean,
		Date = DateTime,
		Integer = Uint32,
		Float = Double,
		Money = Double
	}


	/// <summary>
	/// The XML namespace is part of the serialized form, so changing it alters the XML written and
	/// read.
	/// </summary>
	[XmlType( Namespace = "xmlns:RepositoryService" )]
	public struct AttributeEntry
	{
		/// <summary>
		/// ActualName is the repository's own attribute name, which can differ from DisplayName.
		/// </summary>
		public string ActualName ;
		public string DisplayName ;
		public AttributeType Type ;
		/// <summary>
		/// Value holds the attribute as a string whatever its Type.
		/// </summary>
		public string Value ;
		public bool Editable ;
		public AttributeOrigin Origin ;
	}
}
