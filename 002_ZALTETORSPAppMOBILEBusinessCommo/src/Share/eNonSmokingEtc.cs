/*
 * Three codes, 1 to 3, with no zero member.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eNonSmokingEtc
	{
		NonSmoke = 1,
		Smoke = 2,
		NearSmoke = 3,
	}
}
