/*
 * Holds the key strings and values exchanged for one geofence event. The static fields name the
 * entries (request ID, action, coordinates and speed accuracy), the two action values (install,
 * and enter/exit), and the geofence and checkout notification IDs. The instance properties carry
 * one event's values, all as text, and Dump writes them to the console log.
 */
using ZALTETOR.SPApp.MOBILE.Common.Log;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Geofence
{
    public class GeoFenceParam
    {
        /// <summary>
        /// ジオフェンス情報データ要求ID キー文字列
        /// </summary>
        public static string KEY_GEOFENCE_NOTIFY_ID = "Geofence";

        /// <summary>
        /// ジオフェンス情報データ要求ID キー文字列
        /// </summary>
        public static string KEY_GEOFENCE_REQUEST_ID = "geofence_request_id";

        /// <summary>
        /// ジオフェンスイベント Key
        /// </summary>
        public static string KEY_GEOFENCE_ACTION = "geofence_action";
        /// <summary>
        /// Coordinates and speed accuracy travel under these keys as strings, and the matching
        /// properties below also keep them as text, so readers must parse them themselves.
        /// </summary>
        public static string KEY_GEOFENCE_LATITUDE = "geofence_latitude";
        public static string KEY_GEOFENCE_LONGITUDE = "geofence_longitude";
        public static string KEY_GEOFENCE_SPEEDACCURACY = "geofence_speedaccuracy";

        /// <summary>
        /// ジオフェンスイベント '設定'
        /// </summary>
        public static string GEOFENCE_ACTION_INSTALL = "geofence_action_install";

        /// <summary>
        /// ジオフェンスイベント 'Enter/Exit'
        /// </summary>
        public static string GEOFENCE_ACTION_EVENT = "geofence_action_event";

        /// <summary>
        /// チェックアウトEvent
        /// </summary>
        public static string KEY_CHECKOUT_NOTIFY_ID = "Checkout";


        /// <summary>
        /// Every property starts as an empty string, so a read returns null only if null was
        /// assigned.
        /// </summary>
        public string RequestIdKey { get; set; } = string.Empty;

        public string Action { get; set; } = string.Empty;

        public string Latitude { get; set; } = string.Empty;        

        public string Longitude { get; set; } = string.Empty;

        public string SpeedAccuracy { get; set; } = string.Empty;

        public string Distance { get; set; } = string.Empty;

        public string Id { get; set; } = string.Empty;

        public string ScreenId { get; set; } = string.Empty;

        public string Parameter { get; set; } = string.Empty;

        /// <summary>
        /// ダンプ
        /// </summary>
        public void Dump()
        {
            // Writes a start marker, then one line per value; an empty value leaves nothing after
            // the equals sign.
            ConsoleLog.WriteLine("[Dump]GeoFenceParam Dump start.");
            ConsoleLog.WriteLine("[Dump] -> RequestIdKey  = " + this.RequestIdKey);
            ConsoleLog.WriteLine("[Dump] -> Action        = " + this.Action);
            ConsoleLog.WriteLine("[Dump] -> Latitude      = " + this.Latitude);
            ConsoleLog.WriteLine("[Dump] -> Longitude     = " + this.Longitude);
            ConsoleLog.WriteLine("[Dump] -> SpeedAccuracy = " + this.SpeedAccuracy);
            ConsoleLog.WriteLine("[Dump] -> Id     = " + this.Id);
            ConsoleLog.WriteLine("[Dump] -> ScreenId     = " + this.ScreenId);
            ConsoleLog.WriteLine("[Dump] -> Parameter     = " + this.Parameter);
        }
    }
}
