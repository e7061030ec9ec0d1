/*
 * Lists the document management systems, numbered 0 to 6 explicitly.
 */
namespace Obrefen.CalveLor.Rms
{
	public enum DmsType : int
	{
		DocumentLibrary = 0,
		Documentum = 1,
		DocuShare = 2,
		Filesystem = 3,
		SharePoint = 4,
		Unknown = 5,
		WebDav = 6
	} ;

}
