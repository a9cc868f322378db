namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS105
{
    /// <summary>
    /// 引継ぎ金額指定有無（DTA-SOKIVACCOND.HikitsugiHgkSiteiUmu）
    /// </summary>
    public enum eSiteiUmu
    {
        false_0 = 0,   // 指定なし
        true_1 = 1,    // 指定あり
    }

    /// <summary>
    /// 列車系統番号（DTA-SOKIVACCOND.TrainGroupno1）
    /// </summary>
    public enum eTrainGroupNo
    {
        TrainGroupNo_07 = 7,   // 7番台の列車系統
    }

    /// <summary>
    /// 発券方式
    /// </summary>
    public enum eHakkenHoshiki
    {
        Hoshiki_2 = 2,
        Hoshiki_3 = 3,   // 列車系統が7番台
    }

    /// <summary>
    /// 文字の定数値
    /// </summary>
    public static class MagicNumber
    {
        public const string MAGIC_CHAR_ONE = "1";
        public const string MAGIC_CHAR_FOUR = "4";
    }

    /// <summary>
    /// 運用モード（DTA-SCRSTT.OperationMode）
    /// </summary>
    public static class OperationMode
    {
        public const string OPERATION_MODE_1 = "1";   // 通常申込
    }
}
