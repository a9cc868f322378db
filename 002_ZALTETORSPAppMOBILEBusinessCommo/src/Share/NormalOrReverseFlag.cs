/*
 * Two-value flag: Normal is 0, Reverse is 1.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum NormalOrReverseFlag
	{
		Normal = 0, Reverse = 1
	}
}
