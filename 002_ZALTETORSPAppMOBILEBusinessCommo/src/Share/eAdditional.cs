/*
 * NotDisplayAdditional (0) is the default value; DisplayAdditional is 1.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eAdditional
	{
		NotDisplayAdditional = 0,
		DisplayAdditional = 1
	}
}
