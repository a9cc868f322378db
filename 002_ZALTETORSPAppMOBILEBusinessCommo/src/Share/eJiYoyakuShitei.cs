/*
 * One code, 1, with a Japanese-named alias; zero has no member.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eJiYoyakuShitei
	{
		SearchDifferentReplace = 1,
		// 呼び出し側の別名（同じコード）
		じ用予約なし = SearchDifferentReplace,
	}
}
