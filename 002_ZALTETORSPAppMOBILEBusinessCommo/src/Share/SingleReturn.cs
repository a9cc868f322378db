/*
 * Single is 1 and Return is 2; 往復 and _2 both store 2.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum SingleReturn
	{
		Single = 1, Return = 2,
		// 呼び出し側の別名（同じコード）
		往復 = Return,
		_2 = 2,
	}
}
