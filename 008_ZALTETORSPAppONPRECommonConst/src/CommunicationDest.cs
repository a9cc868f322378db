/*
 * Display names for the servers and services the app communicates with, as constants that compile
 * into each caller.
 */
namespace ZALTETOR.SPApp.ONPRE.Common.Const {
    public class CommunicationDest {
        public const string NOTIFICATION_HUBS = "通知ハブ";
        public const string JRTICKET_SERVICE = "JR券申込サーバー";
        public const string USER_COMMSERVICE = "会員管理サーバー";
        public const string REAR_SERVICE = "後方管理サーバー";
        public const string PUSH_SERVICE = "アプリ配信サーバー";
    }
}
