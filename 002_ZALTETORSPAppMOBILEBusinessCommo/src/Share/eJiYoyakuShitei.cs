namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eJiYoyakuShitei
	{
		/// <summary>
		/// Only code 1 is defined; any other value has no member.
		/// </summary>
		SearchDifferentReplace = 1,
	}
}
