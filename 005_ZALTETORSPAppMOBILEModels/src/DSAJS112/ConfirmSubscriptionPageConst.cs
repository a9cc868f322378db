/*
 * Declares the screen ID strings recorded in operation logs and screen state, plus one shared
 * string constant. These are const fields, so callers in other assemblies embed the values at
 * build time and must be rebuilt when a value changes.
 */
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// 操作ログ・画面状態に記録する画面ID
    /// </summary>
    public static class ScreenConstant
    {
        public const string SCR_ID_DSAJS005 = "DSAJS005";
        public const string SCR_ID_DSAJS102 = "DSAJS102";
        public const string SCR_ID_DSAJS112 = "DSAJS112";
        public const string SCR_ID_DSAJS113 = "DSAJS113";
        public const string SCR_ID_DSAJS201 = "DSAJS201";
        public const string SCR_ID_DSAJS401 = "DSAJS401";
    }

    /// <summary>
    /// 共通の文字列定数
    /// </summary>
    public static class CommonConstants
    {
        /// <summary>"1"（要）</summary>
        public const string STRING_ONE = "1";
    }
}
