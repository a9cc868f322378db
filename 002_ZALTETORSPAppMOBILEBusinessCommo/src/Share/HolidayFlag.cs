/*
 * Holiday flag: NotHoliday is 0, Holiday is 1.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// 休日フラグ
    /// </summary>
    public enum HolidayFlag
    {
        NotHoliday = 0,
        Holiday = 1
    }
}
