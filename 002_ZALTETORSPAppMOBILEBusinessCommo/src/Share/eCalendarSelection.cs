namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eCalendarSelection
	{
		/// <summary>
		/// Codes start at 1; 0 means no calendar selection.
		/// </summary>
		BoardingDateOutbound = 1,
		BoardingDateReturn = 2,
		MultipleDates = 3
	}
}
