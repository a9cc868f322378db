namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// 遷移元画面種別.
    /// </summary>
    public enum ViewPageType
    {
        /// <summary>
        /// 通常改札口入場
        /// </summary>
        NormalEntry,

        /// <summary>
        /// 時間変更無し立席/直前改札
        /// </summary>
        QuickReservation,

        /// <summary>
        /// 無札承継
        /// </summary>
        FreeTicket,

        /// <summary>
        /// 当日窓口受取
        /// </summary>
        AdvanceReception,

        /// <summary>
        /// 当日チケットレス
        /// </summary>
        AdvanceTicketless,

        /// <summary>
        /// 出発前受取
        /// </summary>
        NightReception,

        /// <summary>
        /// 未精算
        /// </summary>
        liquidation,

        /// <summary>
        /// 変更(列車)
        /// </summary>
        RideChangeDatetime,

        /// <summary>
        /// 変更(列車) [ふくろのみ]
        /// </summary>
        RideChangeDatetimeFukuroOnly,

        /// <summary>
        /// 変更(席) 改札口入場
        /// </summary>
        RideChangeSeat,

        /// <summary>
        /// 変更(席) 時間変更無し立席/直前改札
        /// </summary>
        RideChangeSeatQuick,

        /// <summary>
        /// 窓口受取
        /// </summary>
        CreditAdvanceReception,

        /// <summary>
        /// チケットレス
        /// </summary>
        CreditAdvanceTicketless,

        /// <summary>
        /// 夜間受取
        /// </summary>
        CreditNightReception,

        /// <summary>
        /// 払戻
        /// </summary>
        Refund,

        /// <summary>
        /// 取消窓口受取
        /// </summary>
        CancelAdvanceReception,

        /// <summary>
        /// 取消チケットレス
        /// </summary>
        CancelAdvanceTicketless,

        /// <summary>
        /// 取消夜間受取
        /// </summary>
        CancelNightReception,

        /// <summary>
        /// 取消未精算
        /// </summary>
        CancelUnliquidated,

        /// <summary>
        /// 変更(列車) 予約変更 通常
        /// </summary>
        EarlyReservation,

        /// <summary>
        /// 変更(列車) 予約変更 座席ざわり変更前
        /// </summary>
        EarlyRideChangeDatetimeZawariBefore,

        /// <summary>
        /// 変更(時間) 予約変更 座席ざわり変更後
        /// </summary>
        EarlyRideChangeDatetimeZawariAfter,

        /// <summary>
        /// 変更(席) 予約変更 座席ざわり変更後
        /// </summary>
        EarlyRideChangeSeatZawariAfter,

        /// <summary>
        /// 払戻 予約変更 座席ざわり変更前
        /// </summary>
        EarlyRefundZawariBefore,

        /// <summary>
        /// 払戻 予約変更 座席ざわり変更後
        /// </summary>
        EarlyRefundZawariAfter,
    }
}
