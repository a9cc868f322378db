namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eRoundTripTypeDtaTRList
	{
		/// <summary> 往路</summary>
		Go = 1,
		/// <summary> 復路</summary>
		Return = 2,
	}
}
