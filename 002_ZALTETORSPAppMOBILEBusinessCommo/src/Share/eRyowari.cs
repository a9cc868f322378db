/*
 * Primary codes 1 to 3; the many later names reuse them.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eRyowari
	{
		Middle = 1, Jipangu = 2, Non = 3,
		// 呼び出し側の別名（同じコード）
		One = Middle,
		Two = Jipangu,
		HALF = Middle,
		ONEFOURTH = Jipangu,
		OtoKyu = Middle,
		SyoKyu = Jipangu,
		WARIBIKI1 = Middle,
		WARIBIKI2 = Jipangu,
		SellTable = Middle,
		RyowariFreeSell = Jipangu,
		Departure = Middle,
		Arrival = Jipangu,
		UNREADABLE = Middle,
		SEATED = Jipangu,
		oneward = Middle,
		returnward = Jipangu,
		Summer = Middle,
		Winter = Jipangu,
		/// <summary>
		/// The only member with value 0, so it names the default value.
		/// </summary>
		NoEquipment = 0,
		社員 = 1,
		OnePersonGroup = 1,
		Oto = 1,
		LEAVING = 1,
		TheSeatMovesInTheMiddle = 1,
		Qitem1 = 1,
		Outbound = 1,
		OtokyuSofutore = 1,
		ComeAlong = 1,
		他業界 = 2,
		Business1YenRide = 2,
		Kyu = 2,
		KYOROU = 2,
		Return = 2,
		Qitem2 = 2,
		OtokyuKyoukotu = 2,
		ChildoAdult = 2,
		Child = 2,
		no = 3,
		Nashi = 3,
	}
}
