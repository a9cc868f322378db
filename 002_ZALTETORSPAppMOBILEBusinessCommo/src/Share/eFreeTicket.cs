/*
 * Codes 1 and 2, plus Souki at 5; values 3 and 4 have no member.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eFreeTicket
	{
		Shinkansen = 1, ConventionalLine = 2,
		// 呼び出し側の別名（同じコード）
		Usable = Shinkansen,
		NotUsable = ConventionalLine,
		TankyoriFreePrepaidcard = ConventionalLine,
		Souki = 5,
	}
}
