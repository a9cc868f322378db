/*
 * Invisible is 0 and Visible is 1; open and close reuse those two values.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum SearchOptionVisibleInvisible
	{
		Invisible = 0, Visible = 1,
		// 呼び出し側の別名（同じコード）
		open = Visible,
		close = Invisible,
	}
}
