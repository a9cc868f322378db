namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eRoundTripType
	{
		/// <summary>
		/// Codes differ from eRoundTripClassification; map between them explicitly, never cast.
		/// </summary>
		RoundTripOutbound = 1,//往路
		RoundTripReturn = 2 //復路
	}
}
