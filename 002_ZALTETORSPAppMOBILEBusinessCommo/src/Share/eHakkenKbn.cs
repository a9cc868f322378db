/*
 * Codes 1 to 3 with no zero member, so the default value is unnamed.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eHakkenKbn
	{
		PaperTicket = 1,
		ShinkansenEChike = 2,
		ConventionalExpressTicketless = 3,
	}
}
