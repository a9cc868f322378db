using ZALTETOR.SPApp.MOBILE.Common.DB.Table;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation
{
    /// <summary>
    /// Location access for automatic check-in and check-out. Results of the asynchronous calls come
    /// back through callbacks and are read from the properties.
    /// </summary>
    public interface IGeolocationController
    {
        /// <summary>
        /// GeoStatus
        /// </summary>
        GeolocationController.EStatusType EStatus { get; }

        /// <summary>
        /// CurrentLocation関数のタイムアウト[ms]
        /// </summary>
        int CurrentLocationTimeOut { get; set; }

        /// <summary>
        /// GeoCurrentLocation
        /// </summary>
        Microsoft.Maui.Devices.Sensors.Location CurrentLocation { get; }

        /// <summary>
        /// 移動速度
        /// </summary>
        double Speed { get; }

        /// <summary>
        /// GPSをHot始動するメソッドのGeoを実行させるために使用され、OSのキャッシュからLocationを取得するメソッド。
        /// </summary>
        Task<Microsoft.Maui.Devices.Sensors.Location> GetLastKnownLocation { get; }

        /// <summary>
        /// GeoLocationの取得精度を設定できるプロパティ。
        /// </summary>
        GeolocationController.EAccuracy ELocationAccuracy { get; set; }

        
        
        /// <summary>
        /// 現在地の緯度／経度情報を取得する。
        /// </summary>
        void GetCurrentLocation(Action aCallBckFunction);
        /// <summary>
        /// Cancels a pending GetCurrentLocation request.
        /// </summary>
        void CancelCurrentLocation();

        /// <summary>
        /// 移動速度算出
        /// </summary>
        void CalculationMovingSpeed(Action aCallBckFunction);

        
        /// <summary>
        /// ジオフェンスの設定に使用する情報を取得する処理
        /// <br />
        /// GPSから取得した緯度・経度とアプリ予約情報_QR情報を使用して取得する。
        /// <br />
        /// （１）現在地の緯度／経度とアプリ予約情報_QR情報の緯度経度を券面分(2半券)比較し、ジオフェンス設定に必要な情報を返却する処理。
        /// <br />
        /// （２）現在地の緯度／経度を使用して、お客様がタップした券面がどちらかを判別し、ジオフェンス設定可否を判定して、
        /// <br />
        /// ジオフェンス設定に必要な情報を返却する処理
        /// <br />
        /// ※（１）（２）を aFlagの値で処理を切り替える
        /// </summary>
        /// <param name="aLocation">現在地から取得する緯度経度をジオフェンス設定に使用する情報として返却する為の引数</param>
        List<Appekekiqrinfo> GetQrInfoCheckList(Microsoft.Maui.Devices.Sensors.Location aLocation, int aFlag);

        /// <summary>
        /// 端末の登録情報を検索し、条件に一致するジオフェンス・リージョンモニタリング設定処理
        /// </summary>
        void ReservationRegistration(string aId);

        /// <summary>
        /// チェックイン用のジオフェンス・リージョンモニタリング設定処理
        /// </summary>
        void CheckinReservationRegistration(string aId);

        /// <summary>
        /// チェックアウト用のジオフェンス・リージョンモニタリング設定処理
        /// </summary>
        void CheckoutReservationRegistration(string aId);

        /// <summary>
        /// ジオフェンスの監視情報を削除する処理
        /// </summary>
        void UnRegisterReservation(string aId);

        
        /// <summary>
        /// ロード処理
        /// <br />
        /// 【業務概要　Step01】
        /// <br />
        /// システム立ち上がり：テーブル適応AppGeoLocationにレコードが存在すればIdentificationIdをDictionary<string, MonitoringData>_geoLocationTempに登録する
        /// <br />
        /// （アプリ再起動した場合のAppGeoLocation更新チェック）自己位置は必ずDictionere登録するため、
        /// <br />
        /// 端末での設定が残っている場合のDictionereが紐づくAppGeoLocationが更新できていないので追加更新を行っている
        /// </summary>
        void LoadGeolocation();  
        
        /// <summary>
        /// AppGeoLocationにDictionary用識別用IdentificationIdで作業用`AppGeoLocationTemp`を検索しUpdateを行う
        /// <br />
        /// FirstTimeSet,TimeSet,SetDistance,Vibrationを既存値のまま更新内部処理で使用
        /// <br />
        /// ※すでにFirstTimeSetに登録されている場合、追加できないので上書更新（Radius_と SetDistanceは同値なのでいづれでも良い）
        /// </summary>
        void SetGeolocation(string aIdentificationid);  
        
        /// <summary>
        /// AppGeoLocation削除(アプリ再起動にて削除)
        /// </summary>
        void RemoveGeolocation(string aIdentificationid);
        
        /// <summary>
        /// 自動チェックイン/自動チェックアウト処理実行毎に監視ユニット生成実行します。
        /// </summary>
        void StartMonitorLocationSelfCheckInOut();
        
        /// <summary>
        /// 自動チェックイン/自動チェックアウト処理を実行を抑止します。
        /// </summary>
        void StopMonitorLocationSelfCheckInOut();
    }
}
