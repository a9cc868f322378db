/*
 * Values are implicit, 0 then 1 in declaration order, so reordering the members changes them.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eTicketListDisplayCategory
	{
		/// <summary>申込中</summary>
		ItineraryBeingApplied,
		/// <summary>乗車取消行程</summary>
		RideCancelledItinerary,
	}
}
