/*
 * Codes 1 to 3 with no zero member; the two Japanese-named members alias 3 and 2.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eSerchKbn
	{
		/// <summary>継に指定する駅を指定した時</summary>
		SpecifyTransferStation = 1,
		/// <summary>県内/県間区間を指定した時</summary>
		SpecifyDirectSection = 2,
		/// <summary>経由に指定した駅を指定した時</summary>
		SpecifyViaStation = 3,
		// 呼び出し側の別名（同じコード）
		経由地指定検索 = SpecifyViaStation,
		他検索条件指定検索 = SpecifyDirectSection,
	}
}
