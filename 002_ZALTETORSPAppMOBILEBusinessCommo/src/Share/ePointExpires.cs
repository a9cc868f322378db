/*
 * Codes 1 to 4 with no zero member; CountUp and the underscore-named aliases share these values,
 * e.g. CountUp equals CanNotAvailabletPoint (4).
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum ePointExpires
	{
		CanNotRetry = 1,
		CanRetry = 2,
		CanNotReferencedPoint = 3,
		CanNotAvailabletPoint = 4,
		// 呼び出し側の別名（同じコード）
		CountUp = 4,
		Has_points_for_over_two_years = CanNotRetry,
		Has_points_within_two_years = CanRetry,
		Expired_points = CanNotReferencedPoint,
		No_point_expiration_date = CanNotAvailabletPoint,
	}
}
