namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS402
{
    // お気に入り詳細画面（DSAJS402）が参照する定数。

    /// <summary>
    /// タブ番号（MainPage のタブ順）
    /// </summary>
    public static class TabMenu
    {
        /// <summary>ホーム</summary>
        public const int Home = 0;
        /// <summary>お気に入り列車</summary>
        public const int Rideshare = 1;
    }

    /// <summary>
    /// ダイアログのボタン結果コード（BusinessViewModel.DialogResult の 0：前画面に戻る、1：ホーム画面に戻る）
    /// </summary>
    public enum POP_UP_SURU_NO_NO
    {
        NO = 0
    }

    /// <summary>
    /// ダイアログのボタン結果コード
    /// </summary>
    public enum POP_UP_ID
    {
        /// <summary>ホーム画面に戻る</summary>
        TIME_OUT_BACK1 = 1,
        /// <summary>閉じる（削除前のデータに戻す）</summary>
        DIALOG_OK3 = 4023,
        /// <summary>再試行</summary>
        OPE_STOP_DIALOG = 4026
    }

    /// <summary>
    /// データ定数
    /// </summary>
    public static class DataConstants
    {
        /// <summary>希望本数の既定値</summary>
        public const int KIBO_CNT_DEFAULT = 1;

        /// <summary>
        /// ビュー種別詳細（交通系IC、Suica）
        /// </summary>
        public enum ViewSbtShosai
        {
            Type1_Suica = 1,
            Type2_Suica = 2
        }

        /// <summary>
        /// 操作ログのボタン
        /// </summary>
        public enum POP_BTN_SEL
        {
            /// <summary>お気に入り削除</summary>
            Seni = 1,
            /// <summary>編集</summary>
            Edit = 2
        }

        /// <summary>
        /// ICカード愛称の表示位置
        /// </summary>
        public enum PosIdiAisho
        {
            IdiAisho_1 = 1,
            IdiAisho_2 = 2,
            IdiAisho_3 = 3,
            IdiAisho_4 = 4,
            IdiAisho_5 = 5,
            IdiAisho_6 = 6
        }
    }
}
