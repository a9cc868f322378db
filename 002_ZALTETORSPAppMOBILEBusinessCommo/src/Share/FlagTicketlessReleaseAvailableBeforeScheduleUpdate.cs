/*
 * Flag for whether paperless release is allowed before a timetable update, stored as 0 or 1.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// ダイヤ更新前ペーパーレス解放可能フラグ
    /// </summary>
    public enum FlagTicketlessReleaseAvailableBeforeScheduleUpdate
    {
        False = 0,
        True = 1
    }
}
