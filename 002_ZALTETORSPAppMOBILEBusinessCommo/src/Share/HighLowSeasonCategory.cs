/*
 * Season codes 1 to 3; the default value 0 matches no name.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// 固変区分
    /// </summary>
    public enum HighLowSeasonCategory
    {
        NormalPeriod = 1,
        BusySeason = 2,
        LowSeason = 3
    }
}
