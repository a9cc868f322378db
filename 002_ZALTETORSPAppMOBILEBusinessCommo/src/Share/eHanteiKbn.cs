/*
 * Normal (0) is the default value; NONE, KONYUKAHI, HUKACHU and RIYOUFUKA alias codes 0 to 3 in
 * that order.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eHanteiKbn
	{
		Normal = 0, NoRecord = 1, TypeMisMatch = 2, Expired = 3,
		// 呼び出し側の別名（同じコード）
		NONE = Normal,
		KONYUKAHI = NoRecord,
		HUKACHU = TypeMisMatch,
		RIYOUFUKA = Expired,
	}
}
