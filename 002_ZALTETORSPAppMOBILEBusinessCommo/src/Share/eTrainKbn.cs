namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eTrainKbn
	{
		/// <summary>
		/// Codes start at 1; 0 matches no train type.
		/// </summary>
		Shinkansen = 1,
		ComExpress = 2,
		Express = 3,
		NormalOrRapid = 4,
	}
}
