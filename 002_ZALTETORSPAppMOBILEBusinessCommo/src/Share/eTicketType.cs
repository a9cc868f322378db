namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	/// <summary>
	/// 券の枠区分（OtokyuSyoKbnSelectInfo.WakuKbn など）
	/// </summary>
	public enum eTicketType
	{
		OpenTicket = 1,   // 往路分
		BackTicket = 2,   // 復路分
		ReturnTicket = 3, // 往復
		MainTicket2 = OpenTicket,
	}
}
