/*
 * Handles the QR ticket screen's view model: event and callback names, ticket validity codes,
 * display texts, log labels, and this screen's own handling of Web API errors. The fields hold the
 * screen model, the capture-prohibited page, the brightness level saved before the screen changed
 * it, the QR and reload timer counters, and the geolocation controller. When an API call fails,
 * BusinessErrorHandlingProcess first marks resume and sleep notifications as unused. It then stops
 * location monitoring if the stored settings call for it, and for AI-421 and AI-428 it restores
 * brightness and removes the screen hiding. Last, it picks error dialogs whose button text and
 * result code depend on the parent screen, and passes every other code or key to the base class.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using SysProfile = Microsoft.Maui.Storage;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Mopups.Services;
using System;
using System.Threading.Tasks;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.DeviceControl;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    /// <summary>
    /// QR乗車券画面ビューモデルクラス
    /// </summary>
    public partial class ShowQRTicketPageViewModel : BusinessViewModel
    {
        #region パラメータ
        /// <summary>
        /// 閉じるボタン押下時の処理を行うイベント定数
        /// </summary>
        public const string EVENT_PARAMETER_BTN_CLOSE = "BtnClose";
        /// <summary>
        /// 往路券情報タブボタン押下時の処理を行うイベント定数
        /// </summary>
        public const string EVENT_PARAMETER_BTN_OUTBOUND_TAB = "OutboundBtnTab";
        /// <summary>
        /// 復路券情報タブボタン押下時の処理を行うイベント定数
        /// </summary>
        public const string EVENT_PARAMETER_BTN_RETURN_TAB = "ReturnTripBtnTab";
        /// <summary>
        /// リロードボタン押下時の処理を行うイベント定数
        /// </summary>
        public const string EVENT_PARAMETER_BTN_RELOAD = "BtnReload";
        /// <summary>
        /// セルフチェインチェックアウトボタン押下時の処理を行うイベント定数
        /// </summary>
        public const string EVENT_PARAMETER_BTN_SELF_CHECKIN = "BtnCheckIn";
        /// <summary>
        /// 詳細ボタン押下時の処理を行うイベント定数
        /// </summary>
        public const string EVENT_PARAMETER_BTN_DETAIL = "BtnDetail";
        /// <summary>
        /// 自動チェインチェックアウトボタン押下時の処理を行うイベント定数
        /// </summary>
        public const string EVENT_PARAMETER_BTN_AUTO_CHECKIN = "BtnAutoCheckIn";
        /// <summary>
        /// QRコード画像領域押下時の処理を行うイベント定数
        /// </summary>
        public const string EVENT_PARAMETER_EVENT_BACKGROUND = "EventBackGround";
        /// <summary>
        /// リンクボタン押下時の処理を行うイベント定数
        /// </summary>
        public const string EVENT_PARAMETER_BTN_LINK = "BtnLinkGuidance";

        /// <summary>
        /// DSAJU012-AR-261から復帰して発生するCallBackイベントのパラメータが不正の場合のエラー定数
        /// </summary>
        public const string EVENT_CB_AFTER_SERVER_BUSINESS_DATE = "CallBackGetServerBusinessDate";
        /// <summary>
        /// DSAJS602-AR-341から復帰して発生するCallBackイベントのパラメータが不正の場合のエラー定数
        /// </summary>
        public const string EVENT_CB_AFTER_SERVER_BUSINESS_DATE_FROM_PERMISSION = "CallBackGetServerBusinessDateFromPermissionDisp";
        /// <summary>
        /// DSAJS613-AR-341から復帰して発生するCallBackイベントのパラメータが不正の場合のエラー定数
        /// </summary>
        public const string EVENT_CB_AFTER_SERVER_BUSINESS_DATE_FROM_CHECKIN_CHECKOUT = "CallBackGetServerBusinessDateFromCheckInOut";
        /// <summary>
        /// フォアグラウンドに移動したCallBackイベントのパラメータが不正の場合のエラー定数
        /// </summary>
        public const string EVENT_CB_AFTER_SERVER_BUSINESS_DATE_ONRESUME = "CallBackGetServerBusinessDateOnResume";
        /// <summary>
        /// DSAJS352-AR-230より復帰して発生するCallBackイベントのパラメータが不正の場合のエラー定数
        /// </summary>
        public const string EVT_CALLBACK_GET_RESERVATION_DETAILS_PROCESS = "EVT_CallBackGetReservationDetailsProcess";
        /// <summary>
        /// DSAJS613-AR-230より復帰して発生するCallBackイベントのパラメータが不正の場合のエラー定数
        /// </summary>
        public const string EVT_CALLBACK_GET_RESERVATION_DETAILS_PROCESS_FROM_CHECHIN_CHECHOUT = "EVT_CallBackGetReservationDetailsProcessFromCheckInOut";
        /// <summary>
        /// TimerEventより復帰して発生するCallBackイベントのパラメータが不正の場合のエラー定数
        /// </summary>
        public const string EVT_CALLBACK_GET_RESERVATION_DETAILS_PROCESS_TIMER_EVENT = "EVT_CallBackGetReservationDetailsProcessTimerEvent";
        /// <summary>
        /// Callback event identifier for the retry case of the reservation-details process, next to
        /// the timer-event variant above; like the other EVT_ constants it is a plain public
        /// string, so other code can refer to it by value.
        /// </summary>
        public const string EVT_CALLBACK_GET_RESERVATION_DETAILS_PROCESS_RETRY = "EVT_CallBackGetReservationDetailsProcessRetry";
        /// <summary>
        /// AI-032より復帰して発生するCallBackイベントのパラメータが不正の場合のエラー定数
        /// </summary>
        public const string EVT_CALLBACK_PURCHASE_HISTORY_LIST_PROCESS = "EVT_CallBackPurchaseHistoryListProcess";
        /// <summary>
        /// TimeEventより復帰して発生するCallBackパ乗車券詳細DB登録イベントイベントのパラメータが不正の場合のエラー定数
        /// </summary>
        public const string EVT_CALLBACK_GET_QRCODE_PROCESS = "EVT_CallBackGetQrcodeProcess";
        /// <summary>
        /// DSAJS602-AR-341から復帰して発生するCallBack乗車券詳細DB登録イベントイベントのパラメータが不正の場合のエラー定数
        /// </summary>
        public const string EVT_CALLBACK_GET_QRCODE_PROCESS_PERMISSION_DISP = "EVT_CallBackGetQrcodeProcessFromPermissionDisp";
        /// <summary>
        /// DSAJS613-AR-341から復帰して発生するCallBack乗車券詳細DB登録イベントイベントのパラメータが不正の場合のエラー定数
        /// </summary>
        public const string EVT_CALLBACK_GET_QRCODE_PROCESS_FROM_CHECHIN_CHECHOUT = "EVT_CallBackGetQrcodeProcessFromCheckInOut";
        /// <summary>
        /// AR-341から復帰して発生するCallBack乗車券詳細DB登録イベントイベントのパラメータが不正の場合のエラー定数
        public const string EVT_CALLBACK_GET_QRCODE_PROCESS_RELOAD_BTN = "EVT_CallBackGetQrcodeProcessReloadBtn";
        /// <summary>
        /// AR-341から復帰して発生するCallBack乗車券詳細DB登録イベントイベントのパラメータが不正の場合のエラー定数
        public const string EVT_CALLBACK_GET_QRCODE_PROCESS_ONRESUME = "EVT_CallBackGetQrcodeProcessOnResume";
        /// TimerEventより復帰して発生するCallBack乗車券詳細DB登録イベントイベントのパラメータが不正の場合のエラー定数
        public const string EVT_CALLBACK_GET_QRCODE_PROCESS_TIMER_EVENT = "EVT_CallBackGetQrcodeProcessTimerEvent";
        /// <summary>
        /// 乗車券詳細DB登録イベントのパラメータが不正の場合のエラー定数
        public const string EVT_CALL_GET_QRCODE_PROCESS = "EVT_CallGetQrcodeProcess";
        /// <summary>
        /// 座席未定案内詳細DB登録イベントのパラメータが不正の場合のエラー定数
        /// </summary>
        public const string EVT_CALL_GET_RESERVATION_DETAILS_PROCESS = "EVT_CallGetReservationDetailsProcess";
        #endregion

        #region "定数への書き込み"
        /// <summary>
        /// MAX輝度
        /// </summary>
        private const float MAX_BRIGHTNESS = 1.0f;
        /// <summary>
        /// 券面情報を途中出発<引数0>
        /// </summary>
        private const string DEPARTURE_CLASS = "0";
        /// <summary>
        /// 券面情報を途中出発<引数1>
        /// </summary>
        private const string ARRIVAL_CLASS = "1";
        /// <summary>
        /// DSAJS601からの戻り判定
        /// </summary>
        private const int CODE_BACK_TO_BACK_DSAJS601 = 601;
        /// <summary>
        /// DSAJS601からの戻りボタン文言
        /// </summary>
        private const string COM_BTN_STR_DSAJS601 = "QRチケット共有画面に戻る";

        /// <summary>
        /// 往復乗車券情報 11920 か? 往 情報有効期間前 5分超前から有効
        /// </summary>
        public const string OUTBOUND_INBOUND_TICKET_VALID_AFTER_5 = "0";
        /// <summary>
        /// 往復乗車券情報 11920 か? 往 情報有効期間前 5分以内前から有効
        /// </summary>
        public const string OUTBOUND_INBOUND_TICKET_VALID_BEFORE_5 = "1";
        /// <summary>
        /// 往復乗車券情報 11920 でない場合 片道乗車券情報か 情報有効期間前 5分以内前から有効
        /// </summary>
        public const string INBOUND_TICKET_VALID_BEFORE_5 = "2";
        /// <summary>
        /// 往復乗車券情報 11920 か? 往 情報有効期間前 5分以内且つ往-5分以降から有効
        /// </summary>
        public const string OUTBOUND_TICKET_VALID_AFTER_2_BEFORE_5 = "3";
        /// <summary>
        /// 往復乗車券情報 11920 でない場合 片道乗車券情報か 情報有効期間前 5分以内且つ往-5分以降から有効
        /// </summary>
        public const string INBOUND_TICKET_VALID_AFTER_2_BEFORE_5 = "4";

        /// <summary>
        /// 再表示させないフラグ確認用キー
        /// </summary>
        private const string KEY_DONOTASKAGAIN = "DoNotAskAgain";
        /// <summary>
        /// Storage key used alongside KEY_DONOTASKAGAIN; both are private constants, so only this
        /// class can reference them.
        /// </summary>
        private const string KEY_DONOTASKAGAINCNT = "DoNotAskAgainCnt";

        /// <summary>
        /// 無効_有効期間後
        /// </summary>
        private const string AFTER_VALIDITY_PERIOD = "0";
        /// <summary>
        /// 無効_経過時間後
        /// </summary>
        private const string AFTER_ELAPSED_TIME = "1";
        /// <summary>
        /// 有効_経過時間前
        /// </summary>
        private const string NOT_PAST_LIMIT_TIME = "2";

        /// <summary>
        /// QRコードの表示有効期間(5分)
        /// </summary>
        private const string QR_VALIDITY_PERIOD = "5";
        /// <summary>
        /// QRコードの失効日時(99991231235959)
        /// </summary>
        private const string QR_EXPIRY_DATE = "99991231235959";

        /// <summary>
        /// QRCODE_TIMEのFORMAT　「mm：ss」
        /// </summary>
        private const string QRCODE_TIME_FORMAT = @"mm\:ss";
        /// <summary>
        /// 有効期間外フォーマット　「{0}:{1}」
        /// </summary>
        private const string OUTSIDE_PERIOD_FORMAT = "{0}:{1}";
        /// <summary>
        /// 発車日フォーマット　「yyyy年M月d日」
        /// </summary>
        private const string DEPARTURE_DATE_FORMAT = "yyyy年M月d日";

        /// <summary>
        /// 「入場」
        /// </summary>
        private const string ENTER_TEXT = "入場";
        /// <summary>
        /// 「出場」
        /// </summary>
        private const string EXIT_TEXT = "出場";
        /// <summary>
        /// 「自駅出場」
        /// </summary>
        private const string OWN_EKI_EXIT_TEXT = "自駅出場";
        /// <summary>
        /// 「新幹線特急券」
        /// </summary>
        private const string SHINKANSEN_TEXT = "新幹線特急券";
        /// <summary>
        /// 「在来線特急券」
        /// </summary>
        private const string ZAIRAISEN_TEXT = "在来線特急券";
        /// <summary>
        /// 「増」
        /// </summary>
        private const string LABEL_TEXT_ZOU = "増";
        /// <summary>
        /// 「号車」
        /// </summary>
        private const string LABEL_TEXT_GOSYA = "号車";
        /// <summary>
        /// 「番」
        /// </summary>
        private const string LABEL_TEXT_BAN = "番";
        /// <summary>
        /// 「席」
        /// </summary>
        private const string LABEL_TEXT_SEKI = "席";
        /// <summary>
        /// 「ご乗車」
        /// </summary>
        private const string RIDE_TEXT = "ご乗車";
        /// <summary>
        /// 「ご降車」
        /// </summary>
        private const string GET_OFF_TEXT = "ご降車";

        /// <summary>
        /// 往路のインデックス　値:0
        /// </summary>
        private const int OUTBOUND_INDEX = 0;
        /// <summary>
        /// 復路のインデックス　値:1
        /// </summary>
        private const int RETURN_TRIP_INDEX = 1;
        #endregion

        #region "OperationLog"
        /// <summary>
        /// リロードボタン押下
        /// </summary>
        public const string OP_NAME_RELOAD = "リロードボタン押下";
        /// <summary>
        /// QRチケット詳細画面遷移ボタン押下
        /// </summary>
        public const string OP_NAME_TICKET_DETAILS = "QRチケット詳細画面遷移ボタン押下";
        /// <summary>
        /// QRコード更新タイマーイベント
        /// </summary>
        public const string OP_NAME_QR_CODE_TIMER = "QRコード更新タイマーイベント";
        /// <summary>
        /// プッシュ通知を許可するボタン押下
        /// </summary>
        public const string OP_NAME_PUSH_NOTIFICATION = "プッシュ通知を許可するボタン押下";
        /// <summary>
        /// セルフチェックイン・アウトボタン押下
        /// </summary>
        public const string OP_NAME_SELF_CHECKIN_CHECKOUT = "セルフチェックイン・アウトボタン押下";
        /// <summary>
        /// フォアグラウンドに移動
        /// </summary>
        public const string OP_NAME_ONRESUME = "フォアグラウンドに移動";
        /// <summary>
        /// セルフチェックイン・アウト画面から戻るボタン押下
        /// </summary>
        public const string OP_NAME_RETURN_FROM_SELF_CHECKIN_CHECKOUT = "セルフチェックイン・アウト画面から戻る";
        #endregion

        #region "ButtonLog"
        /// <summary>
        /// リロードボタン押下
        /// </summary>
        public const string BTN_NAME_RELOAD = "リロード";
        /// <summary>
        /// タイマーイベント
        /// </summary>
        public const string BTN_NAME_QR_CODE_TIMER = "タイマーイベント";
        /// <summary>
        /// フォアグラウンドに移動
        /// </summary>
        public const string BTN_NAME_ONRESUME = "フォアグラウンドに移動";
        /// <summary>
        /// プッシュ通知を許可する
        /// </summary>
        public const string BTN_NAME_PUSH_NOTIFICATION = "プッシュ通知を許可する";
        /// <summary>
        /// セルフチェックイン・アウトから戻る
        /// </summary>
        public const string BTN_NAME_RETURN_FROM_SELF_CHECKIN_CHECKOUT = "セルフチェックイン・アウトから戻る";
        /// <summary>
        /// 詳細画面・お連れ様のQRチケット
        /// </summary>
        public const string BTN_NAME_TICKET_DETAILS = "詳細画面・お連れ様のQRチケット";
        /// <summary>
        /// 自動改札機のない駅または、改札機にQRリーダが設置されていない駅から{0}の場合
        /// </summary>
        public const string BTN_NAME_SELF_CHECKIN_CHECKOUT = "自動改札機のない駅または、改札機にQRリーダが設置されていない駅から{0}の場合";
        #endregion

        #region "Member"
        /// <summary>
        /// 発券完了状態(駅デビュー前往路情報明細番号)
        /// </summary>
        private readonly uint TICKET_UNUSED_NONE;

        /// <summary>
        /// ActionModel
        /// </summary>
        private ShowQRTicketPageModel _modelInstance;

        /// <summary>
        /// 画面キャプチャ禁止ページ
        /// </summary>
        private CaptureProhibitedScreenPage _screenPage;

        /// <summary>
        /// 画面照度
        /// </summary>
        private float? _screenBrithness;

        /// <summary>
        /// QRコード(往路)のタイマーイベント実行回数
        /// </summary>
        private int _qrCodeOutboundTimerCnt;
        /// <summary>
        /// QRコード(復路)のタイマーイベント実行回数
        /// </summary>
        private int _qrCodeReturnTimerCnt;
        /// <summary>
        /// リロードボタンのタイマーイベント実行回数
        /// </summary>
        private int _reloadBtnTimerCnt;

        /// <summary>
        /// 位置情報コントローラー
        /// </summary>
        private IGeolocationController _geolocationController;
        #endregion

        /// <summary>
        /// DSAJS611専用のAPIエラーハンドリング処理
        /// </summary>
        /// <param name="aWebApiErrorCode"></param>
        /// <param name="aApiKey"></param>
        protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
        {
            // エラー復帰時に不要な通知が発生しないよう再開する前に未使用通知拒否に更新
            IsUnusedResumeNotification = true;
            // The sleep flag is set together with the resume flag before any dialog or base
            // handler runs, so both flags are already true on every branch of the switch below,
            // including the default one.
            IsUnusedSleepNotification = true;

            // 位置情報監視停止処理
            if (SubFunction.CheckStopLocationMonitoring(localDataBase))
            {
                // Self check-in/out location monitoring is stopped only when
                // SubFunction.CheckStopLocationMonitoring returns true for the local database;
                // otherwise this method leaves the geolocation controller alone.
                _geolocationController.StopMonitorLocationSelfCheckInOut();
            }

            // AI-421.AI-428の場合は画面照度を戻し、隠しを解除する
            if (aApiKey == "AI-421" || aApiKey == "AI-428")
            {
                // 画面照明を元に戻す
                if (_screenBrithness.HasValue)
                {
                    // Logs the saved brightness that is about to be restored, with the screen tag
                    // used for this screen's console output; inside this HasValue guard the stored
                    // number is printed.
                    ConsoleLog.WriteLine("[DSAJS611] BusinessErrorHandlingProcess: SetScreenBrightness " + (!_screenBrithness.HasValue ? "null" : _screenBrithness.ToString()));
                    // Restores the level saved in _screenBrithness through the IScreenBrightness
                    // implementation resolved by DependencyService; when no level was saved,
                    // brightness is not changed here.
                    Microsoft.Maui.Controls.DependencyService.Get<IScreenBrightness>().SetScreenBrightness(_screenBrithness.Value);
                }

                // The un-hide runs in a thread-pool task that is not awaited, so this method goes
                // straight on to choosing the error dialog without waiting for
                // HideScreenProcess(true) to finish.
                Task.Run(async () =>
                {
                    // 隠し解除
                    await HideScreenProcess(true);
                });
            }
            // Defaults used when the parent screen is not DSAJS601: an empty string for the first
            // dialog button text, paired with result code 4 below.
            var sComBtnStr = string.Empty;
            // Result code handed to the dialogs as aUpResultCode; it stays 4 unless the parent
            // check below replaces it with 601.
            int sAddCode = 4;
            // TransitionParent in the stored DtaScrStt is compared with string.Equals, which is an
            // exact, case-sensitive ordinal match, so only the literal "DSAJS601" selects the
            // alternate button text and code.
            if (localDataStore.GetDataStore<DtaScrStt>()
                .TransitionParent.Equals("DSAJS601"))
            {
                // Example: when the parent is DSAJS601 and AI-006 fails with -101, the timeout
                // dialog gets "QRチケット共有画面に戻る" as its first button and "ホーム画面に戻る" as its second,
                // with aUpResultCode 601 and aUnderResultCode 1.
                sComBtnStr = COM_BTN_STR_DSAJS601;
                // CODE_BACK_TO_BACK_DSAJS601 is 601, so the caller can tell this return path apart
                // from the default code 4.
                sAddCode = CODE_BACK_TO_BACK_DSAJS601;
            }
            // Only the four codes -101, -1, -91 and -92 get dialogs specific to this screen, and
            // only for the listed API keys. Any other code, or a listed code with an unlisted key,
            // ends in base.BusinessErrorHandlingProcess with the original arguments.
            switch (aWebApiErrorCode)
            {
                // Timeout case: unlike the other three cases, the key list here also includes
                // AI-006, so AI-006 gets its own dialog for -101 only.
                case -101:
                    // Example: -101 with key "AI-420" matches here, while -101 with an unlisted
                    // key such as "AI-032" goes to the else branch and the base handler.
                    if (aApiKey == "AI-006" || aApiKey == "AI-420" || aApiKey == "AI-421" || aApiKey == "AI-428")
                    {
                        // The first button text is sComBtnStr (empty, or the DSAJS601 text) and
                        // the second is fixed; sAddCode is passed as the upper result code and 1
                        // as the lower, and the same argument pattern repeats in the cases below.
                        base.BusinessErrornDialog_TimeOut(sComBtnStr, "ホーム画面に戻る", aUpResultCode: sAddCode, aUnderResultCode: 1);
                    }
                    else
                    {
                        // Keys outside the list get the base class's generic handling for the same
                        // timeout code.
                        base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    }
                    break;
                // Code -1 uses the ticket-service error dialog; AI-006 is not in this list, so
                // AI-006 failing with -1 goes to the base handler.
                case -1:
                    if (aApiKey == "AI-420" || aApiKey == "AI-421" || aApiKey == "AI-428")
                    {
                        // Uses the same button texts and result codes as the timeout dialog; only
                        // the dialog kind differs.
                        base.BusinessErrornDialog_JRTicketServiceError(sComBtnStr, "ホーム画面に戻る", aUpResultCode: sAddCode, aUnderResultCode: 1);
                    }
                    else
                    {
                        // Other keys with -1 fall back to base handling unchanged.
                        base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    }
                    break;
                // Code -91 uses the high-load dialog for the three ticket keys AI-420, AI-421 and
                // AI-428.
                case -91:
                    if (aApiKey == "AI-420" || aApiKey == "AI-421" || aApiKey == "AI-428")
                    {
                        // Same button text and result codes as the other cases, so the
                        // parent-screen choice made above applies here as well.
                        base.BusinessErrornDialog_HighLoad(sComBtnStr, "ホーム画面に戻る", aUpResultCode: sAddCode, aUnderResultCode: 1);
                    }
                    else
                    {
                        // Keys other than AI-420, AI-421 and AI-428 with -91 use the base handler.
                        base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    }
                    break;
                // Code -92 is kept apart from -91 and uses the high-load error dialog, again only
                // for AI-420, AI-421 and AI-428.
                case -92:
                    if (aApiKey == "AI-420" || aApiKey == "AI-421" || aApiKey == "AI-428")
                    {
                        // Same arguments as the -91 dialog; only the base dialog method called is
                        // different.
                        base.BusinessErrornDialog_HighLoadError(sComBtnStr, "ホーム画面に戻る", aUpResultCode: sAddCode, aUnderResultCode: 1);
                    }
                    else
                    {
                        // Keys outside the list with -92 fall back to base handling.
                        base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    }
                    break;
                // Every other error code, whatever the API key, uses the base class's handling.
                // The notification flags, location stop and brightness restore above have already
                // run by this point.
                default:
                    // 上記以外のエラーハンドリング処理
                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    break;
            }
        }
    }
}
