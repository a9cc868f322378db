namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eStationReturnCategory
	{
		/// <summary>
		/// Codes match eStationNameSearchType one for one.
		/// </summary>
		DepartureStation = 1, 
		DestinationStation = 2, 
		TransitStation1 = 3, 
		TransitStation2 = 4,
		TransitStation3 = 5,
	}
}
