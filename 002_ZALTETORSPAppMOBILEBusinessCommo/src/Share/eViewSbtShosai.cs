namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eViewSbtShosai
	{
		/// <summary> 不明</summary>
		Unknown = 0,
		/// <summary> じぱんぐ</summary>
		Jipangu = 1,
		/// <summary> みどり</summary>
		Middle = 2,
		/// <summary> View旅行社</summary>
		View = 3,
		/// <summary> ルミネ旅行社</summary>
		Lumine = 4,
		// 呼び出し側の別名（同じコード）
		CreditCardRegistrationErrase = Jipangu,
		FixedPaymentAvailableWafError = Middle,
	}
}
