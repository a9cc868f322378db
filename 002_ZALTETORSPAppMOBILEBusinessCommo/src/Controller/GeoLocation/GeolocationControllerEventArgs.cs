namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation
{
    /// <summary>
    /// GeoLocation監視のイベント引数
    /// </summary>
    public class GeolocationControllerEventArgs : EventArgs
    {
        /// <summary>
        /// 監視ID
        /// </summary>
        public string MonitoringID { get; set; }

        /// <summary>
        /// 通知時刻
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// Both properties are left at their defaults, so MonitoringID is null until a caller sets
        /// it.
        /// </summary>
        public GeolocationControllerEventArgs()
        {
        }
    }
}
