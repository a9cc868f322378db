/*
 * Ticket category codes 1 to 10. The later names are aliases that reuse those numbers, so several
 * names share one value, and Enum.ToString on such a value may return any of them.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// 区分
    /// </summary>
    public enum Category
    {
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
        // 呼び出し側の別名（同じコード）
        ウエルカムきっぷ = 1,
        繰越乗車券 = 1,
        特定区間きっぷ = 1,
        Changed = 1,
        Change = 1,
        LockedUnlocked = 1,
        Disable = 2,
        NotChange = 2,
        AddPayment = 2,
        Otokyu = 3,
        OtokyuKiwari = 3,
        OtofuriKyushoKbn = 3,
        割引券 = 3,
        PtWaribiki90 = 4,
        /// <summary>
        /// Value 3, unlike PtWaribiki90 at 4, so it equals ShinkansenETicketDiscount and Otokyu.
        /// </summary>
        PtWaribiki75 = 3,
        沿線北海道171割引 = 4,
        STANDARD = 5,
        きっぷ = 5,
        SpecificCommuters = 6,
        定期券連続割引 = 6,
        Special = 7,
        SpecialKbn = 7,
        スペシャルプレミアムかんとーパス = 7,
        free = 8,
        JBWarifu = 9,
        BestPoint = 10,
    }
}
