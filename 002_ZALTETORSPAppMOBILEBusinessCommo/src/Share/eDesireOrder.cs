/*
 * Only three codes exist, 1 to 3; every name from PerformanceSeat on aliases one of them, so
 * comparisons cannot tell aliases apart and ToString may return any name sharing the value.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eDesireOrder
	{
		First = 1,
		Second = 2,
		Third = 3,
		// 呼び出し側の別名（同じコード）
		PerformanceSeat = First,
		FishingBoat = 1,
		No1 = 1,
		Early = 1,
		Fastest = 1,
		Outbound = 1,
		OutboundPriority = 1,
		片道 = 1,
		Fishery = 2,
		No2 = 2,
		Inbound = 2,
		InboundPriority = 2,
		往復 = 2,
		Round = 2,
		往復_ぐーるチャレンジ = 2,
		Tty = 3,
		No3 = 3,
		Free = 3,
		Margin = 3,
	}
}
