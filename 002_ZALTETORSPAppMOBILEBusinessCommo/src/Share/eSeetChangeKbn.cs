/*
 * SeatChangeCanel is 0 and so the default value; the codes run to 2.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eSeetChangeKbn
	{
		SeatChangeCanel = 0,
		SeatChange = 1,
		NoSeatChange = 2
	}
}
