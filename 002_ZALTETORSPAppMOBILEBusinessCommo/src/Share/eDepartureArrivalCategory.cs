/*
 * Departure is 0 and Arrival is 1; the default value resolves to Departure.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eDepartureArrivalCategory
	{
		Departure = 0, Arrival = 1
	}
}
