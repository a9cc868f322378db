/*
 * InitialValue (0) is the default value; codes 1 to 4 name specific cases.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eAnswerComment
	{
		InitialValue = 0,
		IncludesTrainCrosses = 1,
		IncludingSuspendedTrains = 2,
		IncludingTrainAlreadyDeparted = 3,
		MoreThanTrains = 4,
	}
}
