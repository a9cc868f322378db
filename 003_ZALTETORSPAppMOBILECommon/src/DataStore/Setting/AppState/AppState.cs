namespace ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppState
{
    /// <summary>
    /// アプリケーションの状態クラス
    /// </summary>
    public class AppState
    {
        /// <summary>
        /// The flags are distinct single bits (0x1, 0x2, 0x8000), so states combine with OR and are
        /// tested with AND; a new flag needs an unused bit.
        /// </summary>
        public static uint APP_STATE_NONE = 0x0;            // 状態なし
        public static uint APP_STATE_LOGIN = 0x1;           // ログイン後
        public static uint APP_STATE_MAIN_INITIAL = 0x2;    // メイン画面が初回表示された後
        public static uint APP_STATE_TERMINATE = 0x8000;    // 終了処理中

        /// <summary>
        /// アプリケーションの状態フラグ。
        /// 複数の情報を持たせる（一致のみではない）は一致の判定方法であり、
        /// 全く同じでなく、含んでいるかどうかの判定。
        /// 状態はビット演算で定義され、XOR、AND、ORでの判定が可能となる
        /// </summary>
        public uint ApplicationState { get; set; }
    }
}
