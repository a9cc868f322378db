/*
 * Codes 0 to 6 and then 10; values 7 to 9 have no member.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eFacilities
	{
		NoFacility = 0, ToiletForUnisex = 1, ToiletForMan = 2, ToiletForWomen = 3, ToiletForHandicapped = 4, ToiletForBaby = 5, ToiletForBabyOrHandicapped = 6, ToiletForSmokingRoom = 10
	}
}
