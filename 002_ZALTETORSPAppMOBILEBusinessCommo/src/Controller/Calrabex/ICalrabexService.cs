namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Calrabex
{
    /// <summary>
    /// Wraps the fraud-detection SDK. Initialize takes the site ID and a user ID, which GetUid
    /// returns later.
    /// </summary>
    public interface ICalrabexService
    {
        /// <summary>
        /// フォーターを初期化します。
        /// </summary>
        /// <param name="calrabexSiteID">フォーターを初期化時に必要となるSiteID</param>
        ///  <param name="uid">フォーターを初期化時に必要となるUid</param>
        void Initialize(string calrabexSiteID, string uid);

        /// <summary>
        /// Uidを取得します
        /// </summary>
        string GetUid();
    }
}
