namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eReservationKbn
	{
		/// <summary>
		/// NomalReservation is 0, the default.
		/// </summary>
		NomalReservation = 0,
		AdvanceReservation = 1,
		NightReservation = 2,
		EarlyReservation = 3,
	}
}
