namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eOperationMode 
	{
		/// <summary>
		/// Top is 0, the default mode; codes run 0 to 8 with no gaps.
		/// </summary>
		Top = 0, 
		NomalApplication = 1, 
		TicketlessAdvanceReservation = 2,
		Favorite = 3,
		UsePoint = 4,
		RideChange = 5,
		FavoritRegister = 6,
		BasicConditionSetting = 7,
		RideChangeReturnTripOnly = 8,
	}
}
