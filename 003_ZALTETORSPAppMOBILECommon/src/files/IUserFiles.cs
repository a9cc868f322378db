namespace ZALTETOR.SPApp.MOBILE.Common.files
{
    /// <summary>
    /// Per-user file and preference storage contract. Preferences are typed by overload (string,
    /// int, float, bool), and the getters return through out parameters, so the overload picked by
    /// the caller's variable type decides which typed value is read. SetInitialState takes no
    /// value, so callers can only set the one-time flag, never clear it through this interface. The
    /// disability guidance date is kept per hashed user number, so each user on the device has a
    /// separate last-viewed date. The date is passed and returned as a string, so its format is
    /// whatever the caller writes.
    /// </summary>
    public interface IUserFiles
    {
        /// <summary>
        /// ユーザフォルダパスを返します
        /// </summary>
        /// <returns></returns>
        string GetUserFolder_Path();

        /// <summary>
        /// ドキュメントフォルダパスを返します
        /// </summary>
        /// <returns></returns>
        string GetDocumentFolder_Path();

        /// <summary>
        /// アプリケーションフォルダを返します
        /// </summary>
        /// <returns></returns>
        string GetApplicationFolder_Path();

        /// <summary>
        /// 一度実行なの？
        /// </summary>
        /// <returns></returns>
        bool GetInitialState();

        /// <summary>
        /// ↑の値セットする
        /// </summary>
        void SetInitialState();

        /// <summary>
        /// 引数で指定した情報を保存
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        void SetPreferenceData(string key, string value);

        /// <summary>
        /// 引数で指定した情報を保存
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        void SetPreferenceData(string key, int value);

        /// <summary>
        /// 引数で指定した情報を保存
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        void SetPreferenceData(string key, float value);

        /// <summary>
        /// 引数で指定した情報を保存
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        void SetPreferenceData(string key, bool value);

        /// <summary>
        /// 引数で指定した情報を取得
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        void GetPreferenceData(string key, out string value);

        /// <summary>
        /// 引数で指定した情報を取得
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        void GetPreferenceData(string key, out int value);

        /// <summary>
        /// 引数で指定した情報を取得
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        void GetPreferenceData(string key, out float value);

        /// <summary>
        /// 引数で指定した情報を取得
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        void GetPreferenceData(string key, out bool value);

        /// <summary>
        /// 障がい者ご案内を見たが、更新者ハッシュ番号単位で最後の見た日付を取得します。
        /// </summary>
        /// <param name="hashedUserNumber"></param>
        /// <returns></returns>
        public string GetLastConfirmDateShogaishaGuidance(string hashedUserNumber);

        /// <summary>
        /// 障がい者ご案内を見たが、更新者ハッシュ番号単位で最後の見た日付をセットします
        /// </summary>
        /// <param name="hashedUserNumber"></param>
        /// <param name="svDate"></param>
        public void SetLastConfirmDateShogaishaGuidance(string hashedUserNumber, string svDate);

    }
}
