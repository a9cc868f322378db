namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eSeatsVctType
	{
		/// <summary>
		/// NotSet is 4, not 0; a default 0 matches no member.
		/// </summary>
		AvailableSeats = 1,
		OnlyAFewLeft = 2,
		NoVacant = 3,
		NotSet = 4
	}
}
