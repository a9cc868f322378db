namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum SearchOptionVisibleInvisible
	{
		/// <summary>
		/// Invisible is 0, so a default value hides the search option.
		/// </summary>
		Invisible = 0, Visible = 1
	}
}
