/*
 * Codes 1 to 5 with no zero member; Souki and every name after it alias these five.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eRiyoukanoukubun
	{
		/// <summary> 新幹線無料乗車券のみ利用可</summary>
		FreePointETicket = 1,
		/// <summary> 1ヶ月フリー定期券のみ利用可</summary>
		FreePointConventionalLine = 2,
		/// <summary> 新幹線無料乗車券と1ヶ月フリー定期券の両方利用可</summary>
		AllIncludingFreePoint = 3,
		/// <summary> QR有効区間あり</summary>
		QrTarget = 4,
		/// <summary> 送乗(送必要)区間あり</summary>
		SoukiTarget = 5,
		// 呼び出し側の別名（同じコード）
		Souki = SoukiTarget,
		/// <summary>
		/// MobileOnly and Ippanwariate are 1, Haaisyacalender is 2, MobileAndTicket and TokuteiS
		/// are 3, MachineMadeTicket is 4, AVM_AFC_S is 5.
		/// </summary>
		MobileOnly = FreePointETicket,
		MobileAndTicket = AllIncludingFreePoint,
		MachineMadeTicket = QrTarget,
		AVM_AFC_S = SoukiTarget,
		Ippanwariate = FreePointETicket,
		Haaisyacalender = FreePointConventionalLine,
		TokuteiS = AllIncludingFreePoint,
	}
}
