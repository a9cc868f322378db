/*
 * Hiddon (0) is the default value; Show is 1.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eAdvanceNightGuidance
	{
		Hiddon = 0,
		Show = 1
	}
}
