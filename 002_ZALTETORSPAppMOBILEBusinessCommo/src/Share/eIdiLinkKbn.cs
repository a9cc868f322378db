/*
 * NotLinked is 0, so an unset value reads as NotLinked.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eIdiLinkKbn
	{
		NotLinked = 0,
		Linked = 1,
	}
}
