/*
 * NoSeatChange is 0 and the default value; SeatChange is 1.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eSeatChangeFlag
	{
		NoSeatChange = 0, SeatChange = 1
	}
}
