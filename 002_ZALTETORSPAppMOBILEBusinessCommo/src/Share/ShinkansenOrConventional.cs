/*
 * Codes start at 1, so default(ShinkansenOrConventional) matches no member.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum ShinkansenOrConventional
	{
		ConventionalLine = 1, Shinkansen = 2
	}
}
