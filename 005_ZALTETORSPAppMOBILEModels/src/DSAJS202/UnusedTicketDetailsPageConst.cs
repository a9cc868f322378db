namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS202
{
    // 申込内容詳細画面（DSAJS202）が参照する定数。

    /// <summary>
    /// 画面の土台（MainPage）の定義
    /// </summary>
    public static class ScreenGroundData
    {
        /// <summary>
        /// タブ番号（MainPage のタブ順）
        /// </summary>
        public enum MainTabDef
        {
            /// <summary>ホーム</summary>
            Home = 0,
            /// <summary>申込一覧（詳細の遷移元）</summary>
            SyosaiScreen = 3
        }
    }
}
