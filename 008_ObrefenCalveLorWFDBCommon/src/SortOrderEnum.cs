/*
 * Sort direction for listings. None is -1, and ENUM_TOTAL equals 2, the number of real directions
 * (ASCENDING 0, DESCENDING 1).
 */
namespace Obrefen.CalveLor.WFDBCommon
{
	public enum	SortOrderEnum
	{
		None		= -1,
		ASCENDING	= 0,
		DESCENDING,
		ENUM_TOTAL
	}	
}
