/*
 * Station position codes 1 to 5, numbered in the same order as eStationNameSearchType, with no
 * zero member.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eStationReturnCategory
	{
		DepartureStation = 1, 
		DestinationStation = 2, 
		TransitStation1 = 3, 
		TransitStation2 = 4,
		TransitStation3 = 5,
		// 呼び出し側の別名（同じコード）
		Departure = DepartureStation,
		Boarding = DepartureStation,
		DepartureSation = DepartureStation,
		Arrival = DestinationStation,
		Arrived = DestinationStation,
		ArrivalStation = DestinationStation,
		TransitionStation1 = TransitStation1,
		TransitionStation2 = TransitStation2,
		TransitionStation3 = TransitStation3,
		transitStationName1 = TransitStation1,
		transitStationName2 = TransitStation2,
		transitStationName3 = TransitStation3,
		transitTerminal1 = TransitStation1,
		transitTerminal2 = TransitStation2,
		transitTerminal3 = TransitStation3,
	}
}
