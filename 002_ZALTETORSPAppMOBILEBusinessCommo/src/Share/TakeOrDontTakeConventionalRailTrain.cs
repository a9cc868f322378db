/*
 * DontTake is 0 and Take is 1; the Japanese-named members alias these two.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum TakeOrDontTakeConventionalRailTrain
	{
		DontTake = 0, Take = 1,
		// 呼び出し側の別名（同じコード）
		利用する = Take,
		利用しない = DontTake,
	}
}
