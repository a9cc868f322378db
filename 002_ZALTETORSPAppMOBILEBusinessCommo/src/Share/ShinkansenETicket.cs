/*
 * The only member, Display, is 1, so the default value 0 has no name.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum ShinkansenETicket
	{
		Display = 1
	}
}
