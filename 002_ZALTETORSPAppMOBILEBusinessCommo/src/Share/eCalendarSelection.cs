/*
 * Three codes, 1 to 3, with no zero member; the aliases map onto them, so Departure and Outbound
 * both store 1, and Multiple stores 3.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eCalendarSelection
	{
		BoardingDateOutbound = 1,
		BoardingDateReturn = 2,
		MultipleDates = 3,
		// 呼び出し側の別名（同じコード）
		Departure = BoardingDateOutbound,
		Return = BoardingDateReturn,
		Multiple = MultipleDates,
		Outbound = BoardingDateOutbound,
		IncludingMultipleDays = MultipleDates,
	}
}
