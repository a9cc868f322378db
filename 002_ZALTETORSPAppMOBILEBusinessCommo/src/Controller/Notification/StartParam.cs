namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Notification
{
    /// <summary>
    /// 起動タイプ
    /// </summary>
    public class StartParam
    {
        /// <summary>
        /// 起動キー：START_UP
        /// </summary>
        public const string KEY_START_UP = "START_UP";

        /// <summary>
        /// 起動要因：HOME
        /// </summary>
        public const string BOOT_FORM_HOME = "00";
        /// <summary>
        /// 起動要因：プッシュ
        /// </summary>
        public const string BOOT_FORM_PUSH = "01";
        /// <summary>
        /// 起動要因：驛アプリ
        /// </summary>
        public const string BOOT_FORM_EASTAPP = "02";
        /// <summary>
        /// 起動要因：ブラウザ起動
        /// </summary>
        public const string BOOT_FORM_BROWSER = "03";
        /// <summary>
        /// 起動要因：ジオフェンス
        /// </summary>
        public const string BOOT_FORM_GEOFENCE = "04";

        /// <summary>
        /// 起動タイプ
        /// </summary>
        public string Mode { set { _bootFrom = value; } get { return _bootFrom; } } // 文字列
        /// <summary>
        /// Expected to hold one of the BOOT_FORM_* two-digit codes. The empty default matches none
        /// of them.
        /// </summary>
        private string _bootFrom = string.Empty; // 初期化

        /// <summary>
        /// オブジェクト
        /// ※もたせたいorもたせる必要あるオブジェクトがあったら
        /// </summary>
        private object _param;
        /// <summary>
        /// オブジェクト
        /// </summary>
        public object Param { set { _param = value; } get { return _param; } }
    }
}
