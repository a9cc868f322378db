/*
 * Codes 1 to 4; the Enum-prefixed aliases cover 1 to 3 only, leaving DxGreen with one name.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eGcType
	{
		GranClass = 1, GranClassSeat = 2, PremiumGreen = 3, DxGreen = 4,
		// 呼び出し側の別名（同じコード）
		EnumLargeSpacioux = 1,
		EnumLittleSpacioux = 2,
		EnumPremiamlGreen = 3,
	}
}
