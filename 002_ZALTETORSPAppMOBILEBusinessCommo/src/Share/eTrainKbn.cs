/*
 * Codes 1 to 4; the later names alias these, e.g. Kaisoku is 4.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eTrainKbn
	{
		Shinkansen = 1,
		ComExpress = 2,
		Express = 3,
		NormalOrRapid = 4,
		// 呼び出し側の別名（同じコード）
		SpecialBullet = 1,
		Nozomi = 1,
		Limited = 3,
		Limit_Express = 3,
		UD = 4,
		Kaisoku = 4,
	}
}
