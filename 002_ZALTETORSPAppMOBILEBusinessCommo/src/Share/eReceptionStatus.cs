namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eReceptionStatus
	{
		/// <summary> 事前予約・夜間予約以外</summary>
		OtherAdvanceOrNight = 0, 
		/// <summary> 事前予約受付中</summary>
		AdvanceAccepting = 1, 
		/// <summary> 夜間予約受付中</summary>
		NightAccepting = 2, 
		/// <summary> 事前予約</summary>
		Advance = 3, 
		/// <summary> 夜間予約</summary>
		Night = 4, 
		/// <summary> 対応不可</summary>
		CannotHandle = 5
	}
}
