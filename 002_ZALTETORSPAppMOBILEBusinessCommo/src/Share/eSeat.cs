/*
 * Three codes, 1 to 3; zero has no member.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eSeat
	{ 
		ReleasedSeat = 1,
		UnreleasedSeat = 2,
		NoSeat = 3,
	}
}
