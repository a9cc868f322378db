/*
 * Only codes 0 and 1 exist; Change and LockedUnlocked equal Changed, and NotChange equals
 * NonChange.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum RouteChangeCategory
	{
		NonChange = 0, Changed = 1,
		// 呼び出し側の別名（同じコード）
		Change = 1,
		LockedUnlocked = 1,
		NotChange = 0,
	}
}
