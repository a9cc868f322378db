/*
 * ShinkanseneTicketNotAvailable is 0, so the default value reads as not available.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eSuperiorICTrainRideFlag
	{
		ShinkanseneTicketNotAvailable = 0,
		ShinkanseneTicketAvailable = 1,
	}
}
