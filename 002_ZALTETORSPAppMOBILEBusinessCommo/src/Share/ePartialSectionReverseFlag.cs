/*
 * Flase is 0 and True is 1; the default value is Flase.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum ePartialSectionReverseFlag
	{
		Flase = 0,
		True = 1,
	}
}
