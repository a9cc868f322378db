/*
 * Mode codes 0 to 8, plus ApplicationCompleted at 10; no member has 9. Every name after
 * RideChangeReturnTripOnly is an alias, so two modes sharing a number compare equal and cannot be
 * told apart once stored.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eOperationMode 
	{
		Top = 0, 
		NomalApplication = 1, 
		TicketlessAdvanceReservation = 2,
		Favorite = 3,
		UsePoint = 4,
		RideChange = 5,
		FavoritRegister = 6,
		BasicConditionSetting = 7,
		RideChangeReturnTripOnly = 8,
		// 呼び出し側の別名（同じコード）
		CancellationChange = TicketlessAdvanceReservation,
		// 申込完了
		ApplicationCompleted = 10,
		WorldForRWOM1 = RideChange,
		/// <summary>
		/// Each literal below equals one of the primary codes, e.g. SpecialTicket is 4, the same as
		/// UsePoint, and 区間割 is 8, the same as RideChangeReturnTripOnly.
		/// </summary>
		ReservationOperation = 1,
		SearchFromRentiban = 1,
		発給 = 1,
		Vsr = 1,
		SEAT = 1,
		OpenKikanGaetuRegistMode = 2,
		KikanGaetuRegistMode = 2,
		発券_駅の窓口で指定席券の発給以外 = 3,
		発券_コム端末の指定席券の発給以外 = 3,
		FreeSheetMode = 4,
		コミケット発券 = 4,
		SpecialTicket = 4,
		変更 = 5,
		申請管理_訂正 = 5,
		ReservationChangeProcessing = Favorite,
		InformationChange = 5,
		HatsubaiDayChange = 5,
		区間割 = 8,
		区間割りワープ = 8,
		Normal = Top,
		Ticketless = TicketlessAdvanceReservation,
		Usepoints = UsePoint,
		TicketlessReservationTicketType = NomalApplication,
		EarlyReservationTicketType = TicketlessAdvanceReservation,
		RetailTicketType = UsePoint,
		FavoriteTicketType = Favorite,
		NoUseTicketList = Top,
	}
}
