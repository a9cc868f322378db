/*
 * False is 0 and True is 1; the default value is False.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eSeatMapKahi
	{
		False = 0, True = 1
	}
}
