namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// 在来線ペーパーレス
    /// </summary>
    public enum ConventionalLineTicketless
    {
        /// <summary>
        /// The only member. No member has the value 0, so the default value is unnamed.
        /// </summary>
        Display = 1 // 残り時間を表示する
    }
}
