/*
 * Gathers the string codes that a reservation-complete screen compares against its screen-state
 * fields, grouped into static classes by the field each group applies to. The values are strings,
 * so a match is exact string equality. The same text, such as "1", means different things in
 * different groups.
 */
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS113
{
    /// <summary>
    /// 業務区分（DTA-SCRSTT.BusinessKbn）
    /// </summary>
    public static class BusinessKbnConstant
    {
        /// <summary>1：運賃・特急券を支払う</summary>
        public const string ORDINARY_FARE = "1";
        /// <summary>2：特急券を購入する（一括発券）</summary>
        public const string EXPRESS_RESERVATION = "2";
        /// <summary>3：ビジネス特急券を予約する</summary>
        public const string TEA_ROOM_RESERVATION = "3";
    }

    /// <summary>
    /// 予約方式区分（DTA-SCRSTT.ReservationKbn）
    /// </summary>
    public static class ReservationKbnConstant
    {
        /// <summary>0：通常予約</summary>
        public const string NORMAL = "0";
        /// <summary>1：事前予約</summary>
        public const string RESERVE_ADVANCE = "1";
        /// <summary>2：夜間窓口受付</summary>
        public const string RESERVE_NIGHT = "2";
        /// <summary>3：早期予約</summary>
        public const string MILEAGE = "3";
    }

    /// <summary>
    /// 予約キー情報区分（DTA-SCRSTT.YoyakuKeyInfoKbn）
    /// </summary>
    public static class YoyakuKeyInfoKbnConstant
    {
        /// <summary>1：PNR参照番号</summary>
        public const string PNR_REFERENCE = "1";
        /// <summary>5：夜間受付番号</summary>
        public const string YA_UKE_CD = "5";
    }

    /// <summary>
    /// 画面共通定数
    /// </summary>
    public static class Const
    {
        /// <summary>
        /// This class is nested inside Const, so its members are reached as
        /// Const.GeneralConstants.Name.
        /// </summary>
        public static class GeneralConstants
        {
            /// <summary>
            /// Operation mode codes whose values equal their suffixes. Only 1, 2, 5 and 8 are
            /// named, and comparison is by exact text, so "05" would not match OPERATION_MODE_5.
            /// </summary>
            public const string OPERATION_MODE_1 = "1";
            public const string OPERATION_MODE_2 = "2";
            public const string OPERATION_MODE_5 = "5";
            public const string OPERATION_MODE_8 = "8";
            /// <summary>人員区分 1：大人</summary>
            public const string JININ_KBN_1 = "1";
            /// <summary>人員区分 2：こども</summary>
            public const string JININ_KBN_2 = "2";
            /// <summary>往復区分 1：往路</summary>
            public const string OFUKU_KBN_1 = "1";
            /// <summary>往復区分 2：復路</summary>
            public const string OFUKU_KBN_2 = "2";
            /// <summary>控除フラグ 1：控除する</summary>
            public const string KOJO_FLG_YES = "1";
        }
    }

    /// <summary>
    /// 画面ID
    /// </summary>
    public static class ScreenCommon
    {
        /// <summary>
        /// Nested the same way, this is reached as ScreenCommon.ScreenID.DSAJS113, and the
        /// constant's value is its own identifier text.
        /// </summary>
        public static class ScreenID
        {
            public const string DSAJS113 = "DSAJS113";
        }
    }
}
