/*
 * Holds fixed code values shared by business code: two enums nested in GameCommon whose members
 * carry explicit integers starting at 1, and string constants for a common detail code, grouped
 * under nested static classes.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// QR認証管理の区分値
    /// </summary>
    public static class GameCommon
    {
        /// <summary>
        /// 工程種別（QR認証管理.KoteiSbt）
        /// </summary>
        public enum KoteiKbn
        {
            /// <summary>新幹線（特急券）</summary>
            Laser = 1,
            /// <summary>在来線（特急券）</summary>
            LocalLine = 2,
            /// <summary>乗車券（改札）</summary>
            RollerBar = 3,
        }

        /// <summary>
        /// 合流駅加算券判定結果
        /// </summary>
        public enum Message
        {
            /// <summary>
            /// The four members are numbered 1 to 4 explicitly, so their integer values stay the
            /// same if members are reordered or cast to and from int.
            /// </summary>
            WSID_1 = 1,
            WSID_2 = 2,
            WSID_3 = 3,
            WSID_4 = 4,
        }
    }

    /// <summary>
    /// 業務共通コード
    /// </summary>
    public static class BizComCode
    {
        /// <summary>
        /// 共通明細コード00028（端末種別）
        /// </summary>
        public static class CommDetailCode00028
        {
            /// <summary>
            /// These values are strings rather than enum members, so they can be compared directly
            /// with string codes.
            /// </summary>
            public static class BcBeforeChange
            {
                /// <summary>iOS</summary>
                public const string TEXT_1 = "1";
                /// <summary>Android</summary>
                public const string TEXT_2 = "2";
            }
        }
    }
}
