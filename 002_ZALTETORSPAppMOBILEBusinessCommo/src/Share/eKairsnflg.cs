/*
 * NoKairsn and its alias NotSet are 0; Kairsn is 1.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eKairsnflg
	{
		NoKairsn = 0,
		Kairsn = 1,
		// 呼び出し側の別名（同じコード）
		NotSet = NoKairsn,
	}
}
