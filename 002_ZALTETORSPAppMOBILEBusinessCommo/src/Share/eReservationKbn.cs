/*
 * Four codes, 0 to 3, each carrying many aliases; since so many names share 0, the default value
 * and names such as Normal or Seat all compare equal to NomalReservation, and ToString may show
 * any one of them.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eReservationKbn
	{
		NomalReservation = 0,
		AdvanceReservation = 1,
		NightReservation = 2,
		EarlyReservation = 3,
		// 呼び出し側の別名（同じコード）
		PaperReservation = NightReservation,
		ADVANCE_RESERVE = EarlyReservation,
		通常 = 0,
		Normal = 0,
		_0 = 0,
		変発 = 0,
		TransferRide = 0,
		申込み = 0,
		指定済み = 0,
		定期 = 0,
		UnitRsv = 0,
		Seat = 0,
		Reservation = 0,
		_1 = 1,
		PreReservationA = 1,
		申込みクレジット決済 = 1,
		Specific = 1,
		Limited = 1,
		_2 = 2,
		PreReservationB = 2,
		夜間指定変更 = 2,
		OkaeriShinkansen = 3,
		OkaeriEnkin = 3,
		ハズレ無 = 3,
		はずれ有 = 3,
		Main = NomalReservation,
	}
}
