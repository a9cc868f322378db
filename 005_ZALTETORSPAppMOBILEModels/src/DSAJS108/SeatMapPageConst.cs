/*
 * Holds screen ID strings, each equal to the suffix of its own name, that are recorded as the
 * screen in operation log entries.
 */
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108
{
    /// <summary>
    /// 操作ログに記録する画面ID
    /// </summary>
    public static class gCommonConst
    {
        public const string SCREEN_ID_DSAJS108 = "DSAJS108";
        public const string SCREEN_ID_DSAJS109 = "DSAJS109";
        public const string SCREEN_ID_DSAJS112 = "DSAJS112";
        public const string SCREEN_ID_DSAJS172 = "DSAJS172";
        public const string SCREEN_ID_DSAJS264 = "DSAJS264";
    }
}
