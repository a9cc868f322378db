/*
 * Platform geofence contract. Callers add or remove lists of GeofenceRegion, start and stop
 * monitoring, and read a cached location. Results come back as GeofenceRegion, both through the
 * callback passed to AddGeofencesAsync and through the exposed callBackGeoFenceCompleted.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Geofence
{
    public interface IGeofenceService
    {
        /// <summary>
        /// Android：位置情報リクエストの受信と結果の返却を行う。
        /// <br />
        /// IOS：ジオフェンスの受信と結果を返却を行う。
        /// <br />
        /// </summary>
        Action<GeofenceRegion>? callBackGeoFenceCompleted { get; }

        void Initialize();

        /// <summary>
        /// IOSにジオフェンス設定を行う。<br />
        /// Androidにジオフェンス設定のパラメータの設定を行う。（パラメータを設定する処理のため、Android上最初に行う処理）
        /// </summary>
        /// <param name="geofenceRegion">チェックイン/チェックアウトに必要となる情報</param>
        /// <param name="callbackRegion">ジオフェンス設定前にチェックインの可否チェック判定を行い、可の場合は、ジオフェンスイベント設定を行い、
        /// 否の場合は、登録済みのジオフェンスイベントは削除を行い、固有コードにエラー:9090を格納し呼出し元に返却する。</param>
        void AddGeofencesAsync(List<GeofenceRegion> geofenceRegion, Action<GeofenceRegion> callbackRegion);

        /// <summary>
        /// ジオフェンス停止を行う。
        /// </summary>
        /// <param name="geofenceRegion">ジオフェンス情報削除処理に必要となる情報</param>
        void RemoveGeofencesAsync(List<GeofenceRegion> geofenceRegion);

        
        /// <summary>
        /// 自動チェックイン/自動チェックアウト処理を実行を開始し、ジオフェンスイベントの結果を取得する。
        /// </summary>
        void StartMonitorLocation();
        
        /// <summary>
        /// 自動チェックイン/自動チェックアウト処理を実行を停止し、ジオフェンスイベントの結果を取得しない。
        /// </summary>
        void StopMonitorLocation();

        /// <summary>
        /// Returns a MAUI Location asynchronously, the same type as the GetLastKnownLocation
        /// property on IGeolocationController.
        /// </summary>
        Task<Microsoft.Maui.Devices.Sensors.Location> GetLastKnownLocation();
    }
}
