/*
 * Codes 1 to 5; the aliases cover only 1 to 3, so TransitStation2 and TransitStation3 have one
 * name each.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eStationNameSearchType
	{
		BoardingStation = 1, 
		DisembarkingStation = 2, 
		TransitStation1 = 3, 
		TransitStation2 = 4,
		TransitStation3 = 5,
		// 呼び出し側の別名（同じコード）
		発着駅で検索 = BoardingStation,
		到着駅で検索 = DisembarkingStation,
		経由駅で検索 = TransitStation1,
	}
}
