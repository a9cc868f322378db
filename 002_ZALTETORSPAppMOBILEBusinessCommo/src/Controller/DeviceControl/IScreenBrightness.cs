namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.DeviceControl
{
    /// <summary>
    /// Gets and sets screen brightness as a float. The range is set by the platform implementation.
    /// </summary>
    public interface IScreenBrightness
    {
        /// <summary>
        /// スクリーンブライトネス設定
        /// </summary>
        /// <param name="value">スクリーンブレイトネス値</param>
        void SetScreenBrightness(float value);

        /// <summary>
        /// スクリーンブライトネス取得
        /// </summary>
        /// <returns>スクリーンブレイトネス値</returns>
        float GetScreenBrightness();
    }
}
