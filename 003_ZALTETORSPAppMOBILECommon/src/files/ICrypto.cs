namespace ZALTETOR.SPApp.MOBILE.Common.files
{
    /// <summary>
    /// 端末の暗号化サービス（DependencyService から取得する）
    /// </summary>
    public interface ICrypto
    {
        /// <summary>
        /// 文字列を暗号化する
        /// </summary>
        string EncryptString(string aPlainText);

        /// <summary>
        /// 暗号化した文字列を復号する
        /// </summary>
        string DecryptString(string aCipherText);
    }
}
