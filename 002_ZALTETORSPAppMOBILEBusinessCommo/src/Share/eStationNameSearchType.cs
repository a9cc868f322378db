namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eStationNameSearchType
	{
		/// <summary>
		/// Codes match eStationReturnCategory one for one.
		/// </summary>
		BoardingStation = 1, 
		DisembarkingStation = 2, 
		TransitStation1 = 3, 
		TransitStation2 = 4,
		TransitStation3 = 5,
	}
}
