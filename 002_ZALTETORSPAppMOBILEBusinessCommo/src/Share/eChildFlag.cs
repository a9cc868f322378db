/*
 * Child is 0 and Adult is 1, so the default value reads as Child.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eChildFlag
	{
		Child = 0, Adult = 1
	}
}
