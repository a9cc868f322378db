namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum RouteChangeCategory
	{
		/// <summary>
		/// NonChange is 0, so a default value means the route is unchanged.
		/// </summary>
		NonChange = 0, Changed = 1
	}
}
