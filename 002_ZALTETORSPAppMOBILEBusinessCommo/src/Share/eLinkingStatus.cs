/*
 * CanBeLinked is 1; codes 2 to 4 are the NG results; zero is unnamed.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eLinkingStatus
	{
		CanBeLinked = 1,
		NegativeCheckNG = 2,
		AdultDwarfJudgmentNG = 3,
		ChildHasExpiredNG = 4
	}
}
