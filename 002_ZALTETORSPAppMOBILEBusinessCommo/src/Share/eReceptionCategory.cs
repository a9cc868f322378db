namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eReceptionCategory
	{
		/// <summary> 通常予約</summary>
		Nomal = 0,
		/// <summary> 夜間予約</summary>
		Night = 1
	}
}
