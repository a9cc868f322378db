/*
 * Five sparse codes, 1, 3, 6, 7 and 9; the aliases below reuse them, with one exception for 0.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eFacilityType
	{
		Roza = 1, Haza = 3, Ha = 6, Aza = 7, Free = 9,
		// 呼び出し側の別名（同じコード）
		TRAINDESK = Haza,
		OPEN_SEAT_ANIMAL = Roza,
		R_Seat = 1,
		EnumSeat = 1,
		ROZA = 1,
		G_Seat = 3,
		EnumGreen = 3,
		HAZA = 3,
		HazaFacilityKbn = 3,
		Step2HazaFacilityKbn = 3,
		Step3HazaFacilityKbn = 3,
		A_Seat = 7,
		AZA = 7,
		EnumGrancrass = 7,
		FreeSeat = 9,
		EnumFreeSeat = 9,
		JIYUSEKI = 9,
		立席 = 9,
		TC = 6,
		Sleeper = 6,
		SleeperLarge = 6,
		Rzyoyaku = Roza,
		/// <summary>
		/// The only member with value 0, so it is the name an unset value takes.
		/// </summary>
		KAISOKU_RYO_KYOKUSEN = 0,
	}
}
