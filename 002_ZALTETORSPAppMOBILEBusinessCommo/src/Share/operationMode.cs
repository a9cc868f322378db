namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum operationMode
	{
		/// <summary> 1:前回反映有_通常申込</summary>
		PreviousSave_NormalApplication = 1,
		/// <summary> 2:前回反映有_きっぷレス(事前)予約</summary>
		PreviousSave_TicketlessAdvanceReservation = 2,
		/// <summary> 4:前回反映有_PP利用</summary>
		PreviousSave_UsePoint = 4,
		/// <summary> 5:前回反映有_変更(日付)</summary>
		PreviousSave_DateChange = 5,
		/// <summary> 9:前回反映有_送駅指定申込</summary>
		PreviousSave_SoukiApplication = 9,
		// 呼び出し側の別名（同じコード）
		SOUKI = PreviousSave_SoukiApplication,
		上り復路 = SOUKI,
	}
}
