using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS008
{
    /// <summary>
    /// 画面クラス：メインメニュー
    /// </summary>
    public class MainMenuPageEntity : BaseEntity
    {
        #region メニュー文言
        /// <summary>各種設定</summary>
        public string TextAppSetting { get; set; } = MainMenuPageViewModel.OP_BTN_NAME_BASIC_CONDITION_SETTING;

        /// <summary>よくあるご質問</summary>
        public string TextFrequentlyAskedQuestions { get; set; } = MainMenuPageViewModel.OP_BTN_NAME_FREQUENTLY_ASKED_QUESTIONS;

        /// <summary>お問い合わせ</summary>
        public string TextContactUs { get; set; } = MainMenuPageViewModel.OP_BTN_NAME_CONTACT_US;

        /// <summary>利用規約</summary>
        public string TextTerms { get; set; } = MainMenuPageViewModel.OP_BTN_NAME_TERMS;

        /// <summary>ログアウト</summary>
        public string TextLogOut { get; set; } = MainMenuPageViewModel.OP_BTN_NAME_LOGOUT;

        /// <summary>このアプリについて</summary>
        public string TextThisApp { get; set; } = MainMenuPageViewModel.OP_BTN_NAME_ABOUT_THIS_APP;

        /// <summary>ライセンス</summary>
        public string Textlicense { get; set; } = MainMenuPageViewModel.OP_BTN_NAME_ABOUT_COPYRIGHT;

        /// <summary>えきねっと（Webサイト）</summary>
        public string TextEkinet { get; set; } = MainMenuPageViewModel.OP_BTN_NAME_ABOUT_EKINET;

        /// <summary>えきねっとマイページ（Webサイト）</summary>
        public string TextMypage { get; set; } = MainMenuPageViewModel.OP_BTN_NAME_ABOUT_MYPAGE;

        /// <summary>JRE IDマイページ（Webサイト）</summary>
        public string JreIdMypage { get; set; } = MainMenuPageViewModel.OP_BTN_NAME_ABOUT_JREID_MYPAGE;

        /// <summary>JRE IDマイページの表示（JRE ID会員のみ）</summary>
        public bool IsVisibleJreMypage { get; set; }
        #endregion

        #region このアプリについて・ライセンス
        /// <summary>アプリバージョン</summary>
        public string ApplicationVersion { get; set; }

        /// <summary>ライセンス文</summary>
        public string licensetext { get; set; }
        #endregion
    }

    /// <summary>
    /// メインメニューのダイアログ結果（ポジションID）
    /// </summary>
    public enum eDialog
    {
        /// <summary>タイムアウト（再試行）</summary>
        ERR_TIMEOUT = 8006,
        /// <summary>タイムアウト（遷移元画面に戻る）</summary>
        APP_ERR_ALERT = 8008,
        /// <summary>ログアウト完了の確認</summary>
        LOGOUT_CONFIRM = 8042,
    }
}
