namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eFacilityType
	{
		/// <summary>
		/// Codes are not consecutive; keep each value exact when adding members.
		/// </summary>
		Roza = 1, Haza = 3, Ha = 6, Aza = 7, Free = 9
	}
}
