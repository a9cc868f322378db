namespace ZALTETOR.SPApp.MOBILE.Common.Services
{
    /// <summary>
    /// ログアウト処理（DependencyService から取得する）
    /// </summary>
    public interface ILogoutProcess
    {
        /// <summary>
        /// ログアウトしてからコールバックを呼ぶ
        /// </summary>
        /// <param name="url">ログアウトURL</param>
        /// <param name="callback">完了時の処理</param>
        void LogOutJreId(string url, Action callback);

        /// <summary>
        /// データを初期設定してスプラッシュ画面へ遷移する
        /// </summary>
        void DataSettingsAndGoToSplashProcess();
    }
}
