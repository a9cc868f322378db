/*
 * Non (0) is the default value; the other three codes run from 1 to 3.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum UsePointsFlag
	{
		Non = 0, ShinkansenUpgrade = 1, ShinkansenFreeUse = 2, LocalLineFreeUse = 3
	}
}
