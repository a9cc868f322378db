/*
 * String constants for screen identifiers and a few common values. ScreenID lists screen IDs as
 * constants whose values equal their own names. ScreenId repeats three of those IDs and adds two
 * descriptive names whose values match DSAJS402 and DSAJS403 in ScreenID. CommonConstants adds the
 * string "1" and two single-member enums with fixed integer values.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// 画面ID
    /// </summary>
    public static class ScreenID
    {
        /// <summary>
        /// Each value is the same text as its name. This class and ScreenId below differ only in
        /// letter case, so references must use the exact class name.
        /// </summary>
        public const string DSAJS001 = "DSAJS001";
        public const string DSAJS005 = "DSAJS005";
        public const string DSAJS006 = "DSAJS006";
        public const string DSAJS007 = "DSAJS007";
        public const string DSAJS008 = "DSAJS008";
        public const string DSAJS102 = "DSAJS102";
        public const string DSAJS103 = "DSAJS103";
        public const string DSAJS104 = "DSAJS104";
        public const string DSAJS105 = "DSAJS105";
        public const string DSAJS106 = "DSAJS106";
        public const string DSAJS107 = "DSAJS107";
        public const string DSAJS108 = "DSAJS108";
        public const string DSAJS109 = "DSAJS109";
        public const string DSAJS110 = "DSAJS110";
        public const string DSAJS111 = "DSAJS111";
        public const string DSAJS112 = "DSAJS112";
        public const string DSAJS113 = "DSAJS113";
        public const string DSAJS114 = "DSAJS114";
        public const string DSAJS167 = "DSAJS167";
        public const string DSAJS172 = "DSAJS172";
        public const string DSAJS173 = "DSAJS173";
        public const string DSAJS201 = "DSAJS201";
        public const string DSAJS202 = "DSAJS202";
        public const string DSAJS203 = "DSAJS203";
        public const string DSAJS262 = "DSAJS262";
        public const string DSAJS264 = "DSAJS264";
        public const string DSAJS265 = "DSAJS265";
        public const string DSAJS301 = "DSAJS301";
        public const string DSAJS302 = "DSAJS302";
        public const string DSAJS401 = "DSAJS401";
        public const string DSAJS402 = "DSAJS402";
        public const string DSAJS403 = "DSAJS403";
        public const string DSAJS502 = "DSAJS502";
        public const string DSAJS601 = "DSAJS601";
        public const string DSAJS611 = "DSAJS611";
    }

    /// <summary>
    /// 画面ID（お気に入り・予約詳細）
    /// </summary>
    public static class ScreenId
    {
        public const string DSAJS112 = "DSAJS112";
        public const string DSAJS201 = "DSAJS201";
        public const string DSAJS202 = "DSAJS202";
        /// <summary>
        /// Same value as ScreenID.DSAJS402, so a comparison against either constant matches the
        /// same screen.
        /// </summary>
        public const string FAVORITE_DETAIL_ID = "DSAJS402";
        /// <summary>
        /// Same value as ScreenID.DSAJS403.
        /// </summary>
        public const string FAVORITE_CONDOTION_EDIT_ID = "DSAJS403";
    }

    /// <summary>
    /// 共通値
    /// </summary>
    public static class CommonConstants
    {
        /// <summary>
        /// A string rather than a number, so it can be compared directly with string flag fields
        /// that hold "1".
        /// </summary>
        public const string STRING_ONE = "1";

        /// <summary>
        /// 共通エラーコード（通信の結果コード）
        /// </summary>
        public enum COMMON_ERROR_CODE
        {
            /// <summary>
            /// The value -101 equals WebCommunicationControler.RESULT_TIMEOUT, so comparing an int
            /// result code with this member cast to int detects a timeout.
            /// </summary>
            TimeOutCode = -101,
        }

        /// <summary>
        /// 共通値
        /// </summary>
        public enum COMMON_VALUE
        {
            /// <summary>
            /// Zero is also the default value of any enum, so an uninitialized COMMON_VALUE field
            /// reads as Default.
            /// </summary>
            Default = 0,
        }
    }
}
