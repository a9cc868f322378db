/*
 * Past is 0 and Future is 1; FUTURE stores the same value.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum PastOrFutureFlag
	{
		Past = 0, Future = 1,
		// 呼び出し側の別名（同じコード）
		FUTURE = Future,
	}
}
