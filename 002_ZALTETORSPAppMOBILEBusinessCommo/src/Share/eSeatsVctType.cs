/*
 * Codes 1 to 4, with NotSet at 4 rather than 0, so the default value is unnamed; all later names
 * alias these four.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eSeatsVctType
	{
		AvailableSeats = 1,
		OnlyAFewLeft = 2,
		NoVacant = 3,
		NotSet = 4,
		// 呼び出し側の別名（同じコード）
		AllSpace = 1,
		Vacant = 1,
		vc = 1,
		EnumLTime = 1,
		EnumSTime = 2,
		隣り合せ不可 = 2,
		EnumFull = 3,
		SoldOut = 3,
		NOT_VACANT = 3,
		ng = 3,
		EnumNotSet = 4,
	}
}
