/*
 * Codes 1 to 3; the Japanese-named members are aliases of these three.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eHankanShitei
	{
		BusySeason = 1, LowSeason = 2, NormalPeriod = 3,
		// 呼び出し側の別名（同じコード）
		繁忙期 = BusySeason,
		閑散期 = LowSeason,
		通常 = NormalPeriod,
	}
}
