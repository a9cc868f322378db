namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Geofence
{
    /// <summary>
    /// Describes one geofence: centre, radius, optional end date, entry state and an error result.
    /// ErrorCode uses the ErrorNone and ErrorGeneral constants below.
    /// </summary>
    public class GeofenceRegion
    {
        /// <summary>
        /// 0 means success and -1 a general failure. Other codes may be stored in ErrorCode as
        /// well.
        /// </summary>
        public const int ErrorNone = 0;
        public const int ErrorGeneral = -1;

        /// <summary>
        /// Constructor
        /// </summary>
        public GeofenceRegion()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="key"></param>
        /// <param name="latitude"></param>
        /// <param name="longitude"></param>
        /// <param name="radius"></param>
        public GeofenceRegion(string key, double latitude, double longitude, float radius, string? endate = null)
        {
            // The end date is kept as a string and is not parsed or validated here. Null means
            // none was given.
            this.RequestIdKey = key;
            this.Latitude = latitude;
            this.Longitude = longitude;
            this.Radius = radius;
            this.Enddate = endate;
        }

        /// <summary>
        /// ジオフェンス期限
        /// </summary>
        public string? Enddate { get; set; }

        /// <summary>
        /// ジオフェンスリクエストID
        /// </summary>
        public string RequestIdKey { get; set; }

        /// <summary>
        /// ジオフェンス緯度値
        /// </summary>
        public double Latitude { get; set; }

        /// <summary>
        /// ジオフェンス経度値
        /// </summary>
        public double Longitude { get; set; }

        /// <summary>
        /// ジオフェンス半径サイズ
        /// </summary>
        public float Radius { get; set; }

        /// <summary>
        /// ジオフェンス範囲に入ったか
        /// </summary>
        public bool IsEntered { get; set; }

        /// <summary>
        /// Defaults to 0, which equals ErrorNone, so a newly built region reads as having no error.
        /// </summary>
        public int ErrorCode { get; set; }

        public string? ErrorDetails { get; set; }
    }
}
