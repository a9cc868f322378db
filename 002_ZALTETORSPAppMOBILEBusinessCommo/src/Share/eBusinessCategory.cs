/*
 * Codes run 1 to 5 with no zero member; Favorite, PassSales and RemoteBoardingTicket all equal
 * Reservation (1).
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eBusinessCategory
	{
		Reservation = 1,
		Change = 2,
		Settlement = 3,
		Cancel = 4,
		Refund = 5,
		// 呼び出し側の別名（同じコード）
		Favorite = Reservation,
		PassSales = Reservation,
		RemoteBoardingTicket = Reservation,
	}
}
