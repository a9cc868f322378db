/*
 * BeforeFavoriteRegistration is 0 and the default value; AfterFavoriteRegistration is 1.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eFavoriteFlag
	{
		BeforeFavoriteRegistration = 0,
		AfterFavoriteRegistration = 1,
	}
}
