namespace ZALTETOR.SPApp.MOBILE.Common.Base
{
    /// <summary>
    /// タブのルート画面のビューモデル
    /// </summary>
    public interface ITabViewModelBase
    {
        /// <summary>
        /// タブ画面の非表示通知
        /// </summary>
        void TabDisappearing(object sender, EventArgs e);

        /// <summary>
        /// タブ移動による表示かどうかを設定する
        /// </summary>
        void TabPAgeMoveEventFlag(bool aFlag);

        /// <summary>
        /// タブ画面が再表示された通知
        /// </summary>
        void TabPageFocused();
    }
}
