/*
 * NoNeed is 0 and Need is 1; the default value is NoNeed.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eMembershipInfoYohi
	{
		NoNeed = 0,
		Need = 1,
	}
}
