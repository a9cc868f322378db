using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Geofence;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation
{
    /// <summary>
    /// Starts and cancels the check-in data exchange for one geofence region. The status flag tells
    /// callers whether that exchange is in progress.
    /// </summary>
    public interface IAutomaticCheckInController
    {
        /// <summary>
        ///   振動の受付完了データ連携処理状態フラグ
        /// <br />
        /// True:CheckInWebCommunicationStart メソッド処理開始
        /// <br />
        /// False: CheckInWebCommunicationCancel メソッド処理開始済 or ジオフェンスイベント処理未設定
        /// </summary>
        bool IsCheckInWebCommunicationStatus { get; set; }
        
        
        
        /// <summary>
        /// 予約の受付完了データ連携処理開始
        /// </summary>
        void CheckInWebCommunicationStart(GeofenceRegion region);

        /// <summary>
        /// 予約の受付完了データ連携処理終了
        /// </summary>
        void CheckInWebCommunicationCancel();
    }
}
