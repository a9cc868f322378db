/*
 * ChangeDate is 1 and ChangeSeet is 2; zero is unnamed.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eRideChangeCategory
	{
		ChangeDate = 1,
		ChangeSeet = 2
	}
}
