/*
 * Shared names for the notification feature. It holds three channel ID and display-name pairs, two
 * tag prefixes, and the key strings for boarding, location and notice payload fields. The settable
 * properties and the non-const static fields can be reassigned at run time, while the KEY_NOTICE_
 * values are compile-time constants.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Notification
{
    /// <summary>
    /// Static, so the whole app reads one set of values, and assigning a property changes it for
    /// every reader.
    /// </summary>
    public static class NotificationConstants
    {
        /// <summary>
        /// チャネルID 予約情報
        /// </summary>
        public static string ReservationInfoChannelID { get; set; } = "EkinetReservationInfoChannel";

        /// <summary>
        /// チャネルID ご案内情報
        /// </summary>
        public static string GuidanceInfoChannelID { get; set; } = "EkinetGuidanceInfoChannel";

        /// <summary>
        /// チャネルID セルフチェックインアウト案内
        /// </summary>
        public static string CheckinOutInfoChannelID { get; set; } = "EkinetCheckinOutInfoChannelChannel";

        /// <summary>
        /// チャネル名 予約情報
        /// </summary>
        public static string ReservationInfoChannelName { get; set; } = "予約情報";

        /// <summary>
        /// チャネル名 ご案内情報
        /// </summary>
        public static string GuidanceInfoChannelName { get; set; } = "ご案内情報";

        /// <summary>
        /// チャネル名 セルフチェックインアウト案内
        /// </summary>
        public static string CheckinOutInfoChannelName { get; set; } = "セルフチェックインアウト案内";

        /// <summary>
        /// Two prefixes: one general, and one for boarding info notifications.
        /// </summary>
        public static string TagName { get; set; } = "Ekinet-Notification:";
        public static string TagNameBoardingInfo { get; set; } = "Ekinet-BoardingInfoNotification:";

        public static string KEY_BOARDING_NOTIFY_TITLE = "boarding_notify_title";
        public static string KEY_BOARDING_NOTIFY_MESSAGE = "boarding_notify_message";
        public static string KEY_BOARDING_NOTIFY_ID = "id";

        public static string NOTIFY_ID = "boarding_notify";
        public static string KEY_NOTIFY_LATITUDE = "latitude";
        public static string KEY_NOTIFY_LONGITUDE = "longitude";
        public static string KEY_NOTIFY_RADIUS = "geo_radius";
        public static string KEY_NOTIFY_DEPARTURE_DATE = "departureDate";
        /// <summary>
        /// These two hold the same strings as KEY_SCREENID and KEY_PARAMETER in BrowserParam and
        /// PushParam, which define their own copies.
        /// </summary>
        public static string KEY_NOTIFY_SCREEN_ID = "screenId";
        public static string KEY_NOTIFY_PARAMETER = "parameter";

        /// <summary>
        /// Unlike the static fields above, these are const, so their values are fixed at compile
        /// time and copied into any code that uses them.
        /// </summary>
        public const string KEY_NOTICE_PNR = "notice_pnrRef";
        public const string KEY_NOTICE_TITLE = "notice_title";
        public const string KEY_NOTICE_MESSAGE = "notice_message";
        public const string KEY_NOTICE_LATITUDE = "notice_latitude";
        public const string KEY_NOTICE_LONGITUDE = "notice_longitude";
        public const string KEY_NOTICE_RADIUS = "notice_radius";
        public const string KEY_NOTICE_DATE = "notice_departure_date";
        public static string KEY_NOTIFY_CHECKINCOMP_ID = "CheckinComp";
        public static string KEY_NOTIFY_CHECKOUT_ID = "Checkout";

        /// <summary>
        /// デバッグタグ
        /// </summary>
        public static string DebugTag { get; set; } = "XamarinNotify";

    }
}
