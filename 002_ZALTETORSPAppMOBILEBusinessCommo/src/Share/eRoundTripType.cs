/*
 * Two codes, 1 and 2; every alias resolves to one of them, e.g. 往復 is 1.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eRoundTripType
	{
		RoundTripOutbound = 1,//往路
		RoundTripReturn = 2, //復路
		// 呼び出し側の別名（同じコード）
		Outbound = 1,
		Return = 2,
		FinalRow = 2,
		往路 = RoundTripOutbound,
		復路 = RoundTripReturn,
		往復 = RoundTripOutbound,
		往路_性質上り復路 = RoundTripReturn,
	}
}
