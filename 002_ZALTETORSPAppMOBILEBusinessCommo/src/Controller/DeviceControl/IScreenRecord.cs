namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.DeviceControl
{
    /// <summary>
    /// Controls and monitors screen capture and sharing. The Enable and Disable names have the
    /// meanings given in their summaries: Enable prohibits capture, Disable allows it.
    /// </summary>
    public interface IScreenRecord
    {
        /// <summary>
        /// 画面キャプチャ&共有禁止
        /// </summary>
        void EnableScreenRecord();

        /// <summary>
        /// 画面キャプチャ&共有許可
        /// </summary>
        void DisableScreenRecord();

        /// <summary>
        /// 画面キャプチャ&共有の変更監視開始
        /// </summary>
        void StartMonitoringRecorde();

        /// <summary>
        /// 画面キャプチャ&共有の変更監視終了
        /// </summary>
        void EndMonitoringRecorde();
        
        /// <summary>
        /// アプリ非アクティブ時の画面キャプチャ&共有の変更監視設定
        /// </summary>
        /// <param name="enableCallbak">アプリ非アクティブ時の画面キャプチャ&共有開始時呼出し画面名</param>
        /// <param name="disableCallback">アプリ非アクティブ時の画面キャプチャ&共有終了時呼出し画面名</param>
        void SetCapturedChangedCallback(Action? enableCallbak = null, Action? disableCallback = null);

        /// <summary>
        /// 画面キャプチャ&共有の監視の有無取得
        /// </summary>
        /// <returns>
        ///  true :監視状態
        /// false :非監視状態
        /// </returns>
        bool GetMonitoringRecordeState();
        
    }
}
