/*
 * Names each document attribute the library handles and, through two attributes on each member,
 * pairs it with an Rms name, a DS name, a value type and two flags. The two attributes of one
 * member always agree on type and on the first flag. They differ only in name spelling and, for
 * Locked and LockedBy alone, in the second flag. Because the mappings are held in attribute
 * metadata rather than in code, they are read back from the enum fields themselves.
 */
using System ;



namespace Obrefen.CalveLor.Rms.Attributes
{
	/// <summary>
	/// Values run from 0 to 28 with no gaps, and each is written out. Moving a member in the source
	/// therefore does not change its number. The underlying type is the default int.
	/// </summary>
	public enum DefaultAttribute
	{
		/// <summary>
		/// In every attribute shown, the first and third arguments are the same string; here the
		/// Rms and DS names differ only in case.
		/// </summary>
		[RmsSupportedAttribute("Abstract",AttributeType.String,"Abstract", true, true)]
		[DSSupportedAttribute("abstract",AttributeType.String,"abstract", true, true)]
		Abstract = 0,

		/// <summary>
		/// The DS name adds a can prefix, so it is not a case-only match for the Rms name.
		/// </summary>
		[RmsSupportedAttribute("AddVersions",AttributeType.Boolean,"AddVersions", false, true)]
		[DSSupportedAttribute("canAddVersions",AttributeType.Boolean,"canAddVersions", false, true)]
		AddVersions = 1,

		/// <summary>
		/// The DS name is the singular author, while the Rms name is the plural Authors.
		/// </summary>
		[DSSupportedAttribute("author",AttributeType.String,"author", true, true)]
		[RmsSupportedAttribute("Authors",AttributeType.String,"Authors", true, true)]
		Authors = 2,

		/// <summary>
		/// CatalogReady, PageCount, Price, PublishedDate, Publisher, Subject and Url use one
		/// identical name for both attributes.
		/// </summary>
		[RmsSupportedAttribute("CatalogReady",AttributeType.Boolean,"CatalogReady", true, true)]
		[DSSupportedAttribute("CatalogReady",AttributeType.Boolean,"CatalogReady", true, true)]
		CatalogReady = 3,
		
		/// <summary>
		/// The DS name getcontenttype shares its get prefix with getlastmodified and
		/// getcontentlength below.
		/// </summary>
		[RmsSupportedAttribute("ContentType",AttributeType.String,"ContentType", false, true)]
		[DSSupportedAttribute("getcontenttype",AttributeType.String,"getcontenttype", false, true)]
		ContentType = 4,
		
		[DSSupportedAttribute("creationdate",AttributeType.DateTime,"creationdate", false, true)]
		[RmsSupportedAttribute("CreationDate",AttributeType.DateTime,"CreationDate", false, true)]
		CreationDate = 5,
		
		[RmsSupportedAttribute("Description",AttributeType.String,"Description", true, true)]
		[DSSupportedAttribute("description",AttributeType.String,"description", true, true)]
		Description = 6,
		
		/// <summary>
		/// The DS name uses an underscore, as highest_version_used and max_versions also do.
		/// </summary>
		[DSSupportedAttribute("expiration_date",AttributeType.DateTime,"expiration_date", true, true)]
		[RmsSupportedAttribute("ExpirationDate",AttributeType.DateTime,"ExpirationDate", true, true)]
		ExpirationDate= 7,
		
		[RmsSupportedAttribute("Handle",AttributeType.String,"Handle", false, true)]
		[DSSupportedAttribute("handle",AttributeType.String,"handle", false, true)]
		Handle = 8,
		
		/// <summary>
		/// Both sides type this as Uint32, but the DS name is highest_version_used.
		/// </summary>
		[RmsSupportedAttribute("HighestVersion",AttributeType.Uint32,"HighestVersion", false, true)]
		[DSSupportedAttribute("highest_version_used",AttributeType.Uint32,"highest_version_used", false, true)]
		HighestVersion = 9,
		
		[DSSupportedAttribute("keywords",AttributeType.String,"keywords", true, true)]
		[RmsSupportedAttribute("Keywords",AttributeType.String,"Keywords", true, true)]
		Keywords = 10,
		
		[DSSupportedAttribute("getlastmodified",AttributeType.DateTime,"getlastmodified", false, true)]
		[RmsSupportedAttribute("LastModifiedDate",AttributeType.DateTime,"LastModifiedDate", false, true)]
		LastModifiedDate = 11,

		/// <summary>
		/// Only here and on LockedBy does the DS attribute carry a dsspecial: prefix and a false
		/// last flag while the Rms attribute has true.
		/// </summary>
		[DSSupportedAttribute("dsspecial:Locked",AttributeType.Boolean,"dsspecial:Locked", false, false)]
		[RmsSupportedAttribute("Locked",AttributeType.Boolean,"Locked", false, true)]
		Locked = 12,
		
		[RmsSupportedAttribute("LockedBy",AttributeType.String,"LockedBy", false, true)]
		[DSSupportedAttribute("dsspecial:LockedBy",AttributeType.String,"dsspecial:LockedBy", false, false)]
		LockedBy = 13,
		
		[DSSupportedAttribute("max_versions",AttributeType.Uint32,"max_versions", false, true)]
		[RmsSupportedAttribute("MaxVersions",AttributeType.Uint32,"MaxVersions", false, true)]
		MaxVersions = 14,
		
		/// <summary>
		/// Name maps to the DS name document, not to a respelling of Name.
		/// </summary>
		[DSSupportedAttribute("document",AttributeType.String,"document", false, true)]
		[RmsSupportedAttribute("Name",AttributeType.String,"Name", false, true )]
		Name = 15,
		
		/// <summary>
		/// Owner maps to entityowner, which uses the same entity prefix as entitytype on Type.
		/// </summary>
		[RmsSupportedAttribute("Owner",AttributeType.String,"Owner", false, true)]
		[DSSupportedAttribute("entityowner",AttributeType.String,"entityowner", false, true)]
		Owner = 16,
		
		[DSSupportedAttribute("PageCount",AttributeType.Uint32,"PageCount", false, true)]
		[RmsSupportedAttribute("PageCount",AttributeType.Uint32,"PageCount", false, true)]
		PageCount = 17,
		
		/// <summary>
		/// Price is the only member typed Double.
		/// </summary>
		[DSSupportedAttribute("Price",AttributeType.Double,"Price", true, true)]
		[RmsSupportedAttribute("Price",AttributeType.Double,"Price", true, true)]
		Price = 18,
		
		[DSSupportedAttribute("PublishedDate",AttributeType.DateTime,"PublishedDate", true, true)]
		[RmsSupportedAttribute("PublishedDate",AttributeType.DateTime,"PublishedDate", true, true)]
		PublishedDate = 19,
		
		[DSSupportedAttribute("Publisher",AttributeType.String,"Publisher", true, true)]
		[RmsSupportedAttribute("Publisher",AttributeType.String,"Publisher", true, true)]
		Publisher = 20,
		
		/// <summary>
		/// Size maps to getcontentlength, typed Uint32 on both sides.
		/// </summary>
		[RmsSupportedAttribute("Size",AttributeType.Uint32,"Size", false, true)]
		[DSSupportedAttribute("getcontentlength",AttributeType.Uint32,"getcontentlength", false, true)]
		Size = 21,
		
		[RmsSupportedAttribute("Subject",AttributeType.String,"Subject", true, true)]
		[DSSupportedAttribute("Subject",AttributeType.String,"Subject", true, true)]
		Subject = 22,

		[DSSupportedAttribute("summary",AttributeType.String,"summary", true, true)]
		[RmsSupportedAttribute("Summary",AttributeType.String,"Summary", true, true)]
		Summary = 23,
		
		[DSSupportedAttribute("title",AttributeType.String,"title", true, true)]
		[RmsSupportedAttribute("Title",AttributeType.String,"Title", true, true)]
		Title = 24,
		
		/// <summary>
		/// Url, value 25, ends the alphabetical run of names. ID, Type and DSUniqueID follow it as
		/// 26 to 28.
		/// </summary>
		[DSSupportedAttribute("Url",AttributeType.String,"Url", false, true)]
		[RmsSupportedAttribute("Url",AttributeType.String,"Url", false, true)]
		Url = 25,

		/// <summary>
		/// ID shares the DS name handle with Handle, which the DS mapping lists as an exception.
		/// </summary>
		[RmsSupportedAttribute("ID",AttributeType.String,"ID", false, true)]
		[DSSupportedAttribute("handle",AttributeType.String,"handle", false, true)]
		ID = 26,

		/// <summary>
		/// Type maps to entitytype; its DS attribute has the same type and flags as its Rms
		/// attribute.
		/// </summary>
		[RmsSupportedAttribute("Type",AttributeType.String,"Type", false, true)]
		[DSSupportedAttribute("entitytype",AttributeType.String,"entitytype", false, true)]
		Type = 27,

		/// <summary>
		/// DSUniqueID has no names of its own; it is only an exception key of the DS mapping.
		/// </summary>
		DSUniqueID = 28,
	}
}
