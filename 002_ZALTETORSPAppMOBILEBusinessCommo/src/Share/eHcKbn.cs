/*
 * DepartureSearch is 0 and ArrivalSearch is 1; the default is DepartureSearch.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eHcKbn
	{
		DepartureSearch = 0, ArrivalSearch = 1
	}
}
