/*
 * Three codes, 1 to 3, with no zero member; every name from OneWayRouteOutgoingTicketChanged on
 * aliases one of them.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eRoundTripClassification
	{
		/// <summary> 片道・往路</summary>
		OneWay = 1,
		/// <summary> 往復・往路</summary>
		RoundTripOutbound = 2,
		/// <summary> 往復・復路</summary>
		RoundTripReturn = 3,
		// 呼び出し側の別名（同じコード）
		OneWayRouteOutgoingTicketChanged = OneWay,
		Return = 3,
		ReturnOnly = 3,
		InwardOnly = 3,
		ReturnTrip = 3,
		Continuation = 3,
		講座保持 = 3,
		乗車券再予約 = 3,
		JointMernet = 3,
		GroundTicketHandling = 3,
		OutwardOnly = 2,
		EnumRoundTrip = 2,
		RoundTrip = 2,
		往復 = 2,
		Same = 2,
		循環 = 2,
		EnumSingleRoundTrip = 2,
		NormalABTrip = 2,
		EnumOneWay = 1,
		SOKI = 1,
		PartialTransferOneWayTrip = 1,
		NormalOneWayTrip = 1,
		/// <summary>
		/// Ofuku resolves to 1 through OneWay, and cancel resolves to 3 through RoundTripReturn.
		/// </summary>
		Ofuku = OneWay,
		cancel = RoundTripReturn,
	}
}
