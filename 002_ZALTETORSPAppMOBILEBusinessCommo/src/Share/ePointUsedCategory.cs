namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum ePointUsedCategory
	{
		/// <summary> 使用しない</summary>
		NotUse = 0,
		/// <summary> 新幹線アップグレード</summary>
		ShinkansenUpgrage = 1,
		/// <summary> 新幹線無料利用乗車券分</summary>
		ShinkansenFreeUse = 2,
		/// <summary> 1カ月フリー定期券分</summary>
		LocalLineFreeUse = 3,
		// 呼び出し側の別名（同じコード）
		しっぱを使う = ShinkansenFreeUse,
		合流を使う = LocalLineFreeUse,
	}
}
