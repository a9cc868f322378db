/*
 * Two codes, 1 and 2; zero has no member here.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eIncidental
	{
		SilenceCar = 1,
		TrainDesk = 2,
	}
}
