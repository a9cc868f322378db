/*
 * Before is 0 and After is 1; the default value reads as Before.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eFavoritRegisterFlag
	{
		Before = 0, After = 1
	}
}
