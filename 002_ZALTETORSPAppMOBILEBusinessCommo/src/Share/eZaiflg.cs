namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eZaiflg
	{
		/// <summary>
		/// NoZairai is 0, the default.
		/// </summary>
		NoZairai = 0,
		Zairai = 1,
	}
}
