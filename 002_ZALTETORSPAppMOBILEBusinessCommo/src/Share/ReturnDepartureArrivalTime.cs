/*
 * DepartureTime is 0 and ArrivalTime is 1, so an unset value reads as DepartureTime.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum ReturnDepartureArrivalTime
	{
		DepartureTime = 0, ArrivalTime = 1
	}
}
