namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eRoundTripClassification
	{
		/// <summary> 片道・往路</summary>
		OneWay = 1,
		/// <summary> 往復・往路</summary>
		RoundTripOutbound = 2,
		/// <summary> 往復・復路</summary>
		RoundTripReturn = 3
	}
}
