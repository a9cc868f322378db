/*
 * AddDesireSeatSelect is 0 and thus the default value; the codes go up to 2.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eDesiredProcessingCategory
	{
		AddDesireSeatSelect = 0,
		AddDesire = 1,
		DesireChange = 2,
	}
}
