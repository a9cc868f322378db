/*
 * Three codes, 0 to 2; ManualLinking is 0 and therefore the default value.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eIDiAutomaticLinking
	{
		ManualLinking = 0, 
		AutomaticLinking = 1,
		ShowViewLinking = 2,
	}
}
