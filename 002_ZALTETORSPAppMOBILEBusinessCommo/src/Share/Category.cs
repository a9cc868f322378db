namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// 区分
    /// </summary>
    public enum Category
    {
        /// <summary>
        /// Codes start at 1. No member has the value 0, so default(Category) is not a named value.
        /// </summary>
        Oneness = 1, // 一体型
        FareOnly = 2, // 運賃のみ方
        ShinkansenETicketDiscount = 3, // 新幹線eチケット割り引き
        ConventionalLineTicketlessDiscount = 4, // 在来線ペーパーレス割り引き
        ShinkansenETicketNormal = 5, // 新幹線eチケット通常
        ConventionalLineTicketlessNormal = 6, // 在来線ペーパーレス通常
        FreeUpgrade = 7, // 無料格上をあげる
        Freeride = 8, // 無料乗車
        ShareholderDiscount = 9, // 株主割引
        DaikyuWari = 10, // だいキュウわり
    }
}
