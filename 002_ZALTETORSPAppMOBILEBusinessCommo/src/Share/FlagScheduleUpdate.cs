/*
 * Timetable update flag stored as 0 for False and 1 for True.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// ダイヤ更新フラグ
    /// </summary>
    public enum FlagScheduleUpdate
    {
        False = 0,
        True = 1
    }
}
