/*
 * Drives the completion screen that follows a ticket purchase, reservation, payment change,
 * cancellation or refund, and builds the data its child views display. At start the screen clears
 * the interface data and asks the model to initialise. When that finishes, codes in DtaScrStt
 * (business, reservation, operation mode and related flags) either show a message and return home,
 * or choose one API call on the model. Each call's completion comes back as a named command that
 * the constructor registered, which rebuilds the receipt data in the shared data store and picks a
 * child view by the same codes. Error handling picks dialog buttons and return codes that
 * DialogResult later acts on; InitializeAsync must run first because it creates the model every
 * call uses.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.ExternalLinkage.Event;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.DeviceControl;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GoogleAnalytics;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Notification;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Message;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS173.CommonEntity;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTD;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Mopups.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using NumOfPassengers = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU.NumOfPassengers;
using Reservation = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU.Reservation;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS173
{
    /// <summary>
    /// QRチケット購入・予約完了画面の情報を保持するViewModel
    /// </summary>
    public class QRReservationCompletePageViewModel : BusinessViewModel
    {
        #region local constaints
        /// <summary>
        /// 初回呼出時のイベントコマンド
        /// </summary>
        private const string EVENT_PARAM_FIRST_CALL_BUSINESS_DATE = "EventCallBusinessDateProcessing";

        /// <summary>
        /// 初回呼出し（Focusout）時のイベントコマンド
        /// </summary>
        private const string EVENT_PARAM_FIRST_CALL_BUSINESS_DATE_FOCUSOUT = "EventCallBusinessDateFocusoutProcessing";

        /// <summary>
        /// コールバック時（初回）呼出時のイベントコマンド
        /// </summary>
        private const string EVENT_PARAM_CALL_BACK_BUSINESS_DATE = "CallBackBusinessDateProcessing";

        /// <summary>
        /// コールバック時（Focusout）呼出時のイベントコマンド
        /// </summary>
        private const string EVENT_PARAM_CALL_BACK_BUSINESS_DATE_FOCUSOUT = "CallBackBusinessDateFocusoutProcessing";

        /// <summary>
        /// 定期予約座席変更初回呼出し後のイベントコマンド
        /// </summary>
        private const string EVENT_PARAM_CALL_BACK_API_422 = "CallBackAPI422Processing";

        /// <summary>
        /// 支払い方法変更後処理のイベントコマンド
        /// </summary>
        private const string EVENT_PARAM_CALL_BACK_API_404 = "CallBackAPI404Processing";

        /// <summary>
        /// 購入手続き（予約）初回呼出し後のイベントコマンド
        /// </summary>
        private const string EVENT_PARAM_CALL_BACK_API_406 = "CallBackAPI406Processing";

        /// <summary>
        /// 払いもどし初回呼出し後のイベントコマンド
        /// </summary>
        private const string EVENT_PARAM_CALL_BACK_API_423 = "CallBackAPI423Processing";

        /// <summary>
        /// 予約取消し初回呼出し後のイベントコマンド
        /// </summary>
        private const string EVENT_PARAM_CALL_BACK_API_424 = "CallBackAPI424Processing";

        /// <summary>
        /// 支払方法変更後の処理のイベントコマンド
        /// </summary>
        private const string EVENT_PARAM_CALL_BACK_API_427 = "CallBackAPI427Processing";

        /// <summary>
        /// 基本設定（プッシュ通知許可）時後のイベントコマンド
        /// </summary>
        private const string EVENT_PARAM_CALL_BACK_API_116 = "CallBackAPI116ProcessingAsync";
        #endregion

        #region local constaints
        /// <summary>
        /// イベントコマンド：カレンダー登録ボタン押下時、ローカルカレンダーに登録を行う
        /// </summary>
        public const string EVENT_PARAMETER_BTN_CALENDAR = "BtnCalendar";

        /// <summary>
        /// イベントコマンド：申込みボタン押下時、最終確認画面に遷移する
        /// </summary>
        public const string EVENT_PARAMETER_BTN_CONFIRM = "BtnConfirm";

        /// <summary>
        /// イベントコマンド：ホームに戻るボタン押下時、ホーム画面に戻る
        /// </summary>
        public const string EVENT_PARAMETER_BTN_BACK_TO_HOME = "BtnBackToHome";

        /// <summary>
        /// イベントコマンド：QRチケットを配布するボタン押下時、QRチケット配布入力画面に遷移する
        /// </summary>
        public const string EVENT_PARAMETER_BTN_DISTRIBUTION_QR_TICKET = "BtnDistributionQRTicket";

        /// <summary>
        /// イベントコマンド：自動チェックインを利用するボタン押下時、標準ブラウザに遷移する
        /// </summary>
        public const string EVENT_PARAMETER_BTN_USE_AUTO_CHECKIN = "BtnUseAutoCheckIn";

        /// <summary>
        /// イベントコマンド：プッシュ通知を利用するボタン押下時、端末、アプリの機能を利用する
        /// </summary>
        public const string EVENT_PARAMETER_BTN_ALLOW_PUSH_NOTIFICATION = "BtnAllowPushNotification";

        /// <summary>
        /// イベントコマンド：リンク「使い方を見る」テキスト押下時、標準ブラウザに遷移する
        /// </summary>
        public const string EVENT_PARAMETER_LINK_HOW_TO_RIDE = "LinkHowToRide";

        /// <summary>
        /// イベントコマンド：リンク「自動チェックインを使う」押下時、標準ブラウザに遷移する
        /// </summary>
        public const string EVENT_PARAMETER_LINK_SELF_CHECKIN = "LinkSelfCheckinAuto";

        /// <summary>
        /// イベントコマンド：リンク「常に「許可」していただく必要があります。」押下時標準ブラウザに遷移する
        /// </summary>
        public const string EVENT_PARAMETER_LINK_LOCATION_PERMISSION = "LinkLocationPermission";
        #endregion

        #region constaints
        /// <summary>
        /// 操作ログ：操作名：申込内容を確認するボタン押下
        /// </summary>
        private const string OPE_LOG_BTN_CONFIRM = "申込内容を確認するボタン押下";

        /// <summary>
        /// 操作ログ：変数名　：申込内容を確認する
        /// </summary>
        private const string OPE_LOG_BTN_NAME_CONFIRM = "申込内容を確認する";

        /// <summary>
        /// 操作ログ：操作名：ホームに戻るボタン押下
        /// </summary>
        private const string OPE_LOG_BTN_BACK_TO_HOME = "ホームに戻るボタン押下";

        /// <summary>
        /// 操作ログ：変数名　：ホームに戻る
        /// </summary>
        private const string OPE_LOG_BTN_NAME_BACK_TO_HOME = "ホームに戻る";

        /// <summary>
        /// 操作ログ：操作名：QRチケット配布するボタン押下
        /// </summary>
        private const string OPE_LOG_BTN_DISTRIBUTION_QR_TICKET = "QRチケット配布するボタン押下";

        /// <summary>
        /// 操作ログ：変数名　：QRチケット配布する
        /// </summary>
        private const string OPE_LOG_BTN_NAME_DISTRIBUTION_QR_TICKET = "QRチケット配布する";

        /// <summary>
        /// 操作ログ：操作名：自動チェックインを利用するボタン押下
        /// </summary>
        private const string OPE_LOG_BTN_USE_AUTO_CHECKIN = "自動チェックインを利用するボタン押下";

        /// <summary>
        /// 操作ログ：変数名　：自動チェックインを利用する
        /// </summary>
        private const string OPE_LOG_BTN_NAME_USE_AUTO_CHECKIN = "自動チェックインを利用する";

        /// <summary>
        /// 操作ログ：操作名：プッシュ通知を許可するボタン押下
        /// </summary>
        private const string OPE_LOG_BTN_ALLOW_PUSH_NOTIFICATION = "プッシュ通知を許可するボタン押下";

        /// <summary>
        /// 操作ログ：変数名　：プッシュ通知を許可する
        /// </summary>
        private const string OPE_LOG_BTN_NAME_ALLOW_PUSH_NOTIFICATION = "プッシュ通知を許可する";
        #endregion

        #region local field
        /// <summary>
        /// 閉じるボタン名称
        /// </summary>
        public const string TEXT_CLOSE_DIALOG = "閉じる";

        /// <summary>
        /// はいボタン名称
        /// </summary>
        public const string TEXT_YES_DIALOG = "はい";
        #endregion

        #region カレンダーの情報
        /// <summary>
        /// カレンダーポップアップのイベント：駅
        /// </summary>
        public const string CALENDAR_EKI = "駅";
        /// <summary>
        /// カレンダーポップアップのイベント：→
        /// </summary>
        public const string CALENDAR_MIGI = "→";
        /// <summary>
        /// カレンダーポップアップのイベント：/
        /// </summary>
        public const string CALENDAR_SLASH = "/";
        /// <summary>
        /// カレンダーポップアップのイベント：、
        /// </summary>
        public const string CALENDAR_TEN = "、";
        #endregion

        #region 座席情報
        /// <summary>
        /// 座席指定の情報：A席
        /// </summary>
        public const string ZASEKI_A = "A";

        /// <summary>
        /// 座席指定の情報：B席
        /// </summary>
        public const string ZASEKI_B = "B";

        /// <summary>
        /// 座席指定の情報：C席
        /// </summary>
        public const string ZASEKI_C = "C";

        /// <summary>
        /// 座席指定の情報：D席
        /// </summary>
        public const string ZASEKI_D = "D";

        /// <summary>
        /// 座席指定の情報：E席
        /// </summary>
        public const string ZASEKI_E = "E";

        /// <summary>
        /// 座席指定の情報：F席
        /// </summary>
        public const string ZASEKI_F = "F";
        #endregion

        /// <summary>
        /// 予約番号(フォーマット)
        /// </summary>
        public const string RESERVATION_NUMBER_FORMAT1 = "予約番号：E{0}";

        /// <summary>
        /// 受付番号(フォーマット)
        /// </summary>
        public const string RESERVATION_NUMBER_FORMAT2 = "受付番号：{0}";

        /// <summary>
        /// プッシュ通知文言ステップ１
        /// </summary>
        private const string STR_STEP_1 = "ステップ１";

        /// <summary>
        /// プッシュ通知文言ステップ２
        /// </summary>
        private const string STR_STEP_2 = "ステップ２";

        /// <summary>
        /// 号車番号
        /// </summary>
        public const string SEAT_GOSHA = "号車";

        /// <summary>
        /// 番
        /// </summary>
        public const string SEAT_BAN = "番";

        /// <summary>
        /// 席
        /// </summary>
        public const string SEAT_SEKI = "席";

        /// <summary>
        /// 要因コード：0706
        /// </summary>
        public const string ANS_CODE_0706 = "0706";

        /// <summary>
        /// 要因コード：0707
        /// </summary>
        public const string ANS_CODE_0707 = "0707";

        /// <summary>
        /// 要因コード：0713
        /// </summary>
        public const string ANS_CODE_0713 = "0713";

        /// <summary>
        /// 要因コード：0714
        /// </summary>
        public const string ANS_CODE_0714 = "0714";

        /// <summary>
        /// 要因コード：0715
        /// </summary>
        public const string ANS_CODE_0715 = "0715";

        /// <summary>
        /// 要因コード：0716
        /// </summary>
        public const string ANS_CODE_0716 = "0716";

        /// <summary>
        /// 要因コード：106C
        /// </summary>
        public const string ANS_CODE_106C = "106C";

        /// <summary>
        /// 応答コードCUPID:ｾ
        /// </summary>
        public const string CUPID_HALF_KANA_SE = "ｾ";

        /// <summary>
        /// 応答コードCUPID:M
        /// </summary>
        public const string CUPID_M = "M";

        /// <summary>
        /// 応答コードMOID:K
        /// </summary>
        public const string MOID_K = "K";

        /// <summary>
        /// 応答コードMOID:D
        /// </summary>
        public const string MOID_D = "D";

        /// <summary>
        /// 要因コード：060B
        /// </summary>
        public const string ANS_CODE_060B = "060B";
        /// <summary>
        /// 要因コード：060C
        /// </summary>
        public const string ANS_CODE_060C = "060C";

        /// <summary>
        /// 応答コードMOID:A
        /// </summary>
        public const string DTCIFDATA_MOID_A = "A";

        /// <summary>
        /// 検索条件入力画面に戻るボタン名称
        /// </summary>
        public const string ERR_BNT_TITLE_DSAJS102 = "検索条件入力画面に戻る";

        /// <summary>
        /// 検索条件入力画面に戻るボタン返却値
        /// </summary>
        private const int CUSTOM_RETURN_BTN_VALUE_DSAJS102 = 173102;

        /// <summary>
        /// 片道：最終内容確認画面に戻るボタン返却値
        /// </summary>
        private const int CUSTOM_RETURN_BTN_VALUE_DSAJS112 = 173112;

        /// <summary>
        /// 往復：最終内容確認画面に戻るボタン返却値
        /// </summary>
        private const int CUSTOM_RETURN_BTN_VALUE_DSAJS172 = 173172;

        /// <summary>
        /// 出発・到着区分の列挙：出発
        /// </summary>
        private const string DEPARTURE_CLASS = "0";

        /// <summary>
        /// 出発・到着区分の列挙：到着
        /// </summary>
        private const string ARRIVAL_CLASS = "1";

        /// <summary>
        /// 往復区分-1：往路
        /// </summary>
        public const string KAITASHI_OFUKUKBN_1 = "1";

        /// <summary>
        /// 往復区分-2：復路
        /// </summary>
        public const string KAITASHI_OFUKUKBN_2 = "2";

        #region private field
        /// <summary>
        /// 各種処理のModelクラスインスタンス
        /// </summary>
        private QRReservationCompletePageModel _modelInstance = null;

        /// <summary>
        /// 子画面でプッシュ通知許可が完了したら実行するコールバック
        /// </summary>
        private Action _childViewCallBack = null;

        /// <summary>
        /// GoogleAnalyticsサービス
        /// </summary>
        private IGoogleAnalyticsService _iGoogleAnalyticsService;
        #endregion

        #region Method
        #region BusinessErrorHandlingProcess
        /// <summary>
        /// WEB-API 業務エラー時処理
        /// </summary>
        /// <param name="aWebApiErrorCode">WEB-API エラーコード</param>
        /// <param name="aApiKey">エラー返却時のAPIキー</param>
        protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
        {
            // Runs in two stages. First it picks the first dialog button's text (upButton) and its
            // return code (upcode) from the API key and error code. Then it shows a dialog chosen
            // by the error code alone. For example, AI-406 failing with -91 gives upButton
            // "最終内容確認画面に戻る" and upcode 0 and reaches BusinessErrornDialog_HighLoad; pressing that
            // button sends 0 to DialogResult, which rolls the data store back. The codes 0, 6,
            // 173102 and 173172 are handled in DialogResult here; other codes go to the base
            // class.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtcIfdata dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();
            string upButton = string.Empty;
            // Defaults to 1, the same value every dialog below passes for its "ホーム画面に戻る" button.
            // It stays 1 whenever no branch sets a specific first button.
            int upcode = 1;

            // 処理対象API判定
            if (aApiKey == "WEB-002"
             || aApiKey == "AI-406"
             || aApiKey == "AI-422"
             || aApiKey == "AI-424"
             || aApiKey == "AI-427"
             || aApiKey == "AI-423")
            {
                // For the listed payment, reservation, cancellation and refund keys, a -101 gets
                // no button here. The -101 branch below then sees an empty upButton and shows the
                // return-to-home dialog instead of the timeout dialog.
                if (aWebApiErrorCode == -101)
                {
                    upButton = string.Empty;
                }
                else if (aWebApiErrorCode == -91
                         || aWebApiErrorCode == -92
                         || (aWebApiErrorCode == -1 && dtcIfdata.Ans == "3"))
                {
                    // 再試行可能エラー時は、最終内容確認画面に戻るボタンを表示
                    upButton = "最終内容確認画面に戻る";
                    // Code 0 is one of the cases in DialogResult that calls RollBackDataStore, so
                    // the user returns with the data as it was backed up. A -1 counts as retryable
                    // only when the interface data's Ans is "3".
                    upcode = 0;
                }
                else
                {
                    // 上記以外の場合は、ボタン情報なし
                    upButton = string.Empty;
                }
            }
            // 基本設定（プッシュ通知許可）
            else if (aApiKey == "AI-116" && aWebApiErrorCode == -101)
            {
                // 基本設定（プッシュ通知許可）前のデータを復元
                localDataStore.RollBackDataStore();

                // 閉じるボタンを表示
                upButton = TEXT_CLOSE_DIALOG;
                // Restores the backup taken by UpdateQeUseNotification before it changed
                // DtaBaifst, so a failed basic-settings call leaves no half-updated flag. Code 4
                // has no case in DialogResult here and goes to the base handler.
                upcode = 4;
            }
            else if (aApiKey == "AI-006" && aWebApiErrorCode == -101)
            {
                // The screen this flow came from decides the button. From DSAJS601, code 6 makes
                // DialogResult re-run the focus initialisation. From DSAJS172, code 0 rolls back.
                // From any other screen there is no button, so -101 ends in the return-to-home
                // dialog.
                if (dtaScrStt.TransitionParent == "DSAJS601")
                {
                    // QRチケット配布入力画面からの遷移の場合は、再試行ボタンを表示
                    upButton = "再試行";
                    upcode = 6;
                }
                else if (dtaScrStt.TransitionParent == "DSAJS172")
                {
                    // 最終内容確認画面からの遷移の場合は、最終内容確認画面に戻るボタンを表示
                    upButton = "最終内容確認画面に戻る";
                    upcode = 0;
                }
                else
                {
                    upButton = string.Empty;
                }
            }
            else
            {
                // 上記以外の場合は、ボタン情報なし
                upButton = string.Empty;
            }

            // A -700 shows a dialog only for WEB-002, with return code 173172. For any other key
            // the method returns without showing anything.
            if (aWebApiErrorCode == -700)
            {
                if (aApiKey == "WEB-002")
                {
                    BusinessErrornDialogCalrabexValidationError(string.Empty, "最終内容確認画面に戻る", 0, CUSTOM_RETURN_BTN_VALUE_DSAJS172);
                }
                return;
            }
            else if (aWebApiErrorCode == -101)
            {
                // With no button chosen, a -101 drops the backup, so nothing is left to roll back,
                // and offers only the way home. The message text comes from comment 010076.
                if (string.IsNullOrEmpty(upButton))
                {
                    // ホーム画面に戻る
                    localDataStore.BackUpDataClear();
                    string textErrorAfterConfirmationRT = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("010076");

                    // The dialog runs on a background task and is not awaited, so this method
                    // returns before the dialog appears.
                    Task.Run(async () =>
                    {
                        await AfteConfirmationReturnToHOMEDialogDisplay(textErrorAfterConfirmationRT
                                                  , string.Empty
                                                  , "ホーム画面に戻る"
                                                  , 1);
                    });
                    return;
                }

                // With a button chosen above (final confirmation, retry or close), the timeout
                // dialog shows it next to the home button, with the matching return code.
                BusinessErrornDialog_TimeOut(upButton, "ホーム画面に戻る", upcode, 1);
                return;
            }
            // APIエラー
            else if (aWebApiErrorCode == -1)
            {
                // 要因コード=「2：API利用不可」
                if (dtcIfdata.Ans == "2")
                {
                    // Records this screen as the transition parent before the dialog opens, so the
                    // screen reached from the dialog sees DSAJS173 as its parent.
                    dtaScrStt.TransitionParent = "DSAJS173";
                    localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);

                    // A seat change on an existing reservation (reservation 0, seat change 1)
                    // skips the message lookup below and offers the final confirmation screen with
                    // code 0, which rolls back.
                    if (dtaScrStt.ReservationKbn == "0"
                       && dtaScrStt.SeetChangeKbn == "1")
                    {
                        Task.Run(() =>
                        {
                            BusinessErrornDialog_JRTicketServiceError("最終内容確認画面に戻る", "ホーム画面に戻る", 0, 1);
                        });
                        return;
                    }

                    // エラーコードからメッセージを取得する
                    var errorcode = MessageIdGeneratorCode(localDataStore.GetDataStore<DtcIfdata>());
                    // Looks the message up in a chain: the error code makes a key, the key gives a
                    // message id, and the id gives the text. For example, an errorcode from
                    // MessageIdGeneratorCode becomes a key, CommentSetting maps the key to an id
                    // such as a six-digit comment number, and that id gives the text shown.
                    var key = MessageIdGenerator.GenerateKey(errorcode);
                    var messageid = localDataStore.GetDataStore<CommentSetting>().GetCommentCodeStore(key);
                    var innerTextID = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(messageid);
                    // 画面IDを含むメッセージがある場合はそちらを使用する
                    var message_id = GetCommentContainScreenId(errorcode);
                    // A message tied to this screen's id replaces the generic text when
                    // GetCommentContainScreenId finds one. An empty result keeps the text from the
                    // chain above.
                    if (!string.IsNullOrEmpty(message_id))
                    {
                        innerTextID = message_id;
                    }

                    Task.Run(async () =>
                    {
                        await AfteConfirmationReturnToHOMEDialogDisplay(innerTextID
                                                  , errorcode
                                                  , "ホーム画面に戻る"
                                                  , 1);
                    });
                    return;
                }

                // 要因コード=「4：外部処理不可」
                if (dtcIfdata.Ans == "4")
                {
                    // Under Ans "4", only Cupid "M" with Moid "D" and one of the six answer codes
                    // 0706, 0707, 0713, 0714, 0715 or 0716 come here. The return code becomes
                    // 173172, so the button rolls the data store back.
                    if (dtcIfdata.Cupid == CUPID_M && dtcIfdata.Moid == MOID_D)
                    {
                        if ((dtcIfdata.AnsCode == ANS_CODE_0706 || dtcIfdata.AnsCode == ANS_CODE_0707 || dtcIfdata.AnsCode == ANS_CODE_0713
                            || dtcIfdata.AnsCode == ANS_CODE_0714 || dtcIfdata.AnsCode == ANS_CODE_0715 || dtcIfdata.AnsCode == ANS_CODE_0716))
                        {
                            dtaScrStt.TransitionParent = "DSAJS173";
                            localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
                            upcode = CUSTOM_RETURN_BTN_VALUE_DSAJS172;
                            Task.Run(() =>
                            {
                                BusinessErrornDialog_JRTicketServiceError("最終内容確認画面に戻る", "ホーム画面に戻る", upcode, 1);
                            });
                            return;
                        }
                    }

                    // Cupid "ｾ" with Moid "A" and answer code 060B or 060C offers the search
                    // condition screen with code 173102. DialogResult then clears the backup,
                    // moves to tab 2 and pops to the root. Any other Ans "4" combination falls
                    // through to the Ans "3" check and then to the base handler.
                    if (dtcIfdata.Cupid == CUPID_HALF_KANA_SE && dtcIfdata.Moid == DTCIFDATA_MOID_A)
                    {
                        if (dtcIfdata.AnsCode == ANS_CODE_060B || dtcIfdata.AnsCode == ANS_CODE_060C)
                        {
                            upButton = ERR_BNT_TITLE_DSAJS102;
                            upcode = CUSTOM_RETURN_BTN_VALUE_DSAJS102;
                            dtaScrStt.TransitionParent = "DSAJS173";
                            localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);

                            Task.Run(() =>
                            {
                                BusinessErrornDialog_JRTicketServiceError(upButton, "ホーム画面に戻る", upcode, 1);
                            });
                            return;
                        }
                    }
                }

                // 要因コード=「3：処理異常」
                if (dtcIfdata.Ans == "3")
                {
                    // Reuses the button picked in the first stage. For the listed API keys, a -1
                    // with Ans "3" always chose "最終内容確認画面に戻る" with code 0. Unlike the branches
                    // above, this dialog call runs on the calling thread.
                    BusinessErrornDialog_JRTicketServiceError(upButton, "ホーム画面に戻る", upcode, 1);
                    return;
                }

                // A -1 whose Ans is not "2", "3", or one of the handled "4" combinations goes to
                // the base implementation.
                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                return;
            }
            // WEB-API 通信エラー(HighLoad)
            else if (aWebApiErrorCode == -91)
            {
                // High-load error -91. For the listed API keys the first stage chose the final
                // confirmation button with code 0.
                BusinessErrornDialog_HighLoad(upButton, "ホーム画面に戻る", upcode, 1);
                return;
            }
            // WEB-API 通信エラー(HighLoad Error)
            else if (aWebApiErrorCode == -92)
            {
                // High-load error -92, with the same button choice as -91.
                BusinessErrornDialog_HighLoadError(upButton, "ホーム画面に戻る", upcode, 1);
                return;
            }
            else
            {
                // Error codes not listed above go to the base class unchanged.
                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
            }
        }

        /// <summary>
        /// 自分自身を呼び出す場合に利用する
        /// 初回呼出時に対応したイベントパラメータ
        /// </summary>
        private void SelfCallBusinessDateProcessing()
        {
            // Each SelfCall… and CallBack… helper below only dispatches a command string through
            // ViewModelSelfEvent. The constructor maps that string to a handler, so the handler
            // runs through the command table rather than being called directly. The model receives
            // these helpers as completion callbacks.
            ViewModelSelfEvent(EVENT_PARAM_FIRST_CALL_BUSINESS_DATE);
        }

        /// <summary>
        /// 自分自身を呼び出す場合に利用する
        /// 初回呼出時（Focusout）に対応したイベントパラメータ
        /// </summary>
        private void SelfCallBusinessDateFocusoutProcessing()
        {
            // Used by OnFocused. Its handler re-initialises with the focus callback, which only
            // resets the continuation flags.
            ViewModelSelfEvent(EVENT_PARAM_FIRST_CALL_BUSINESS_DATE_FOCUSOUT);
        }

        /// <summary>
        /// 自分自身を呼び出す場合に利用する
        /// コールバック時（初回）に対応したイベントパラメータ
        /// </summary>
        private void SelfCallBackBusinessDateProcessing()
        {
            // Passed to the model as the completion callback of the first initialisation. Its
            // handler decides which API, if any, to call.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_BUSINESS_DATE);
        }

        /// <summary>
        /// 自分自身を呼び出す場合に利用する
        /// コールバック時（Focusout）に対応したイベントパラメータ
        /// </summary>
        private void SelfCallBackBusinessDateFocusoutProcessing()
        {
            // Completion callback of the focus initialisation, also used by the retry path in
            // DialogResult when coming from DSAJS601.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_BUSINESS_DATE_FOCUSOUT);
        }

        /// <summary>
        /// 定期予約座席変更初回呼出し後の処理
        /// </summary>
        private void CallBackRegularReservationSeatChangeFirstProcessing()
        {
            // Completion of the seat-change call. Its handler chains straight into the
            // payment-change call, so a seat change runs two API calls before the child view
            // appears.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_API_422);
        }

        /// <summary>
        /// 支払い方法変更後の処理
        /// </summary>
        private void CallBackThePaymentProcessing()
        {
            // Shared completion callback of all four payment calls (payment, payment change,
            // ride-change payment, advance-reservation payment). All of them end in
            // CallBackAPI404Processing.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_API_404);
        }

        /// <summary>
        /// 購入手続き（予約）初回呼出し後の処理
        /// </summary>
        private void CallBackPurchaseProcedureOrAdvanceReservationProcessing()
        {
            // Completion of the purchase-procedure (reservation) call.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_API_406);
        }

        /// <summary>
        /// 払いもどし初回呼出し後の処理
        /// </summary>
        private void CallBackRefundProcessing()
        {
            // Completion of the refund call.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_API_423);
        }

        /// <summary>
        /// 予約取消し初回呼出し後の処理
        /// </summary>
        private void CallBackReservationCancellationProcessing()
        {
            // Completion of the reservation cancellation call.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_API_424);
        }

        /// <summary>
        /// 支払方法変更後の処理
        /// </summary>
        private void CallBackPaymentMethodChangeProcessing()
        {
            // Completion of the payment method change call.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_API_427);
        }

        /// <summary>
        /// プッシュ通知許可後の処理
        /// </summary>
        private void CallBackBasicSettingProcessing()
        {
            // Completion of the basic settings registration or update sent when push notification
            // is allowed.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_API_116);
        }


        /// <summary>
        /// 初回呼出時
        /// </summary>
        /// <returns></returns>
        private async Task EventCallBusinessDateProcessing()
        {
            // DTCIFDATAを操作ログ以外クリア
            this.localDataStore.ClearDtcIfDataByLeavingOperationLog();

            // 初期化処理
            _modelInstance.BusinessInitializationProcessing(SelfCallBackBusinessDateProcessing);

            // The one-millisecond delay gives the command handler an await. The initialisation
            // itself reports back through the callback, not through this task.
            await Task.Delay(1);
        }

        /// <summary>
        /// 初回呼出時（Focusout）
        /// </summary>
        /// <returns></returns>
        private async Task EventCallBusinessDateFocusoutProcessing()
        {
            // DTCIFDATAを操作ログ以外クリア
            this.localDataStore.ClearDtcIfDataByLeavingOperationLog();

            // 初期化処理
            _modelInstance.BusinessInitializationProcessing(SelfCallBackBusinessDateFocusoutProcessing);

            // Same as the first-call handler, but its callback only resets the flags, so focusing
            // the screen never calls a business API again.
            await Task.Delay(1);
        }

        /// <summary>
        /// コールバック時（初回）
        /// </summary>
        /// <returns></returns>
        private async Task CallBackBusinessDateProcessing()
        {
            // Acts only when this screen was reached from the final confirmation screen DSAJS172.
            // Coming from anywhere else, for example back from DSAJS601, the callback does
            // nothing.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            if (dtaScrStt.TransitionParent == "DSAJS172")
            { // 最終内容確認画面からの遷移

                // True means the codes name a flow this screen does not process. Error number 8006
                // is stored, comment 018069 is shown, and the user is sent home.
                if (CheckDtaScrSttBusinessKbnAndReservationKbnAndOperationMode(dtaScrStt))
                {
                    // メッセージ表示向けデータ編集
                    SetDtaScrSttCallBackBusinessDateProcessing();
                    var innerTextDialogID = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018069");

                    // メッセージを表示してホーム画面に戻る
                    await ShowDisplayAlertAndGoTo005(innerTextDialogID);
                }
                else
                {
                    // 業務区分、予約区分、運用モードで、各種APIを呼ぶ
                    JudgeNextCallAPIProcess();
                }
            }
        }

        /// <summary>
        /// コールバック時（Focusout）
        /// </summary>
        /// <returns></returns>
        private async Task CallBackBusinessDateFocusoutProcessing()
        {
            // 再試行を可能にするため、処理継続フラグを初期化する
            InitializeCommunicationCompleted(false, false);

            // Clears both continuation flags so a retry from a dialog can run the flow again. No
            // API call is made here.
            await Task.Delay(1);
        }

        /// <summary>
        /// 業務区分、予約区分、運用モードから、メッセージ表示の要否を判定する処理
        /// </summary>
        /// <param name="dtaScrStt"></param>
        /// <returns></returns>
        private bool CheckDtaScrSttBusinessKbnAndReservationKbnAndOperationMode(DtaScrStt dtaScrStt)
        {
            // Returns true for the code combinations that must not reach an API. Business 1 passes
            // only with operation mode "1"; business 2 only with mode "5" or "8". Business 3 and 4
            // pass only when the reservation code is not "0", and business 5 only when it is "0".
            // Any other business code returns false. For example, business "2" with mode "1" gives
            // true, while mode "5" gives false.
            switch (dtaScrStt.BusinessKbn)
            {
                case "1":
                    if (dtaScrStt.OperationMode != "1")
                    {
                        return true;
                    }
                    break;
                case "2":
                    if (dtaScrStt.OperationMode != "5"
                        && dtaScrStt.OperationMode != "8")
                    {
                        return true;
                    }
                    break;
                case "3":
                case "4":
                    if (dtaScrStt.ReservationKbn == "0")
                    {
                        return true;
                    }
                    break;
                case "5":
                    if (dtaScrStt.ReservationKbn != "0")
                    {
                        return true;
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// 業務区分、予約区分、運用モードの判別
        /// 各種APIのコールバックメソッドを呼ぶ処理
        /// </summary>
        private void JudgeNextCallAPIProcess()
        {
            // Maps the screen state to one API flow. Combinations that pass the check above but
            // match no branch here (for example, business "3" with reservation "1" and mode "1")
            // call no API, so no child view is created.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            switch (dtaScrStt.BusinessKbn)
            {
                case "1":
                    if (dtaScrStt.ReservationKbn == "0")
                    {
                        if (dtaScrStt.SeetChangeKbn == "1")
                        {
                            if (dtaScrStt.OperationMode == "1")
                            {
                                // Round trip code "1" sends op code 3103; any other value sends
                                // 3104. Both call the same reservation change on the model.
                                if (dtaScrStt.RoundTripKbn == "1")
                                {
                                    // 座席変更（片道）
                                    CallAPIRegularReservationOneWaySeatChangeFirstProcessing();
                                }
                                else
                                {
                                    // 座席変更（往復）
                                    CallAPIRegularReservationReturnTripSeatChangeFirstProcessing();
                                }
                            }
                        }
                        else
                        {
                            // Seat change code other than "1", with mode "1", goes straight to the
                            // payment call using op code 1001.
                            if (dtaScrStt.OperationMode == "1")
                            {
                                // 支払い手続き
                                CallAPIThePaymentProcessing();
                            }
                        }
                    }
                    else if (dtaScrStt.ReservationKbn == "1" && dtaScrStt.OperationMode == "1")
                    {
                        // 購入手続き（予約）
                        CallAPIPurchaseProcedureOrAdvanceReservationProcessing();
                    }
                    break;

                case "3":
                    // Business 3 calls the advance-reservation payment only with reservation "1"
                    // and mode "5".
                    if (dtaScrStt.ReservationKbn == "1" && dtaScrStt.OperationMode == "5")
                    {
                        // 前売券の支払い手続き
                        CallAPITheAdvanceReservationPaymentProcessing();
                    }
                    break;

                case "2":
                    // Business 2 on an existing reservation calls the ride-change payment only
                    // when the ride change code is "1" or "2". Reservation "1" calls the payment
                    // method change instead.
                    if (dtaScrStt.ReservationKbn == "0")
                    {
                        // 乗車変更区分が「1」または「2」の場合
                        if (dtaScrStt.JoshahenkoKbn == "1" ||
                           dtaScrStt.JoshahenkoKbn == "2")
                        {
                            // 乗車変更の支払い手続き
                            CallAPITheRideChangePaymentChangeProcessing();
                        }
                    }
                    else if (dtaScrStt.ReservationKbn == "1")
                    {
                        // 支払方法変更
                        CallAPIThePaymentMethodChangeProcessing();
                    }
                    break;

                case "4":
                    if (dtaScrStt.ReservationKbn == "1")
                    {
                        // 予約取消し
                        CallAPTheReservationCancellationProcessing();
                    }
                    break;

                // Business 5 always calls the refund, whatever the other codes are.
                case "5":
                    // 払いもどし
                    CallAPIRefundProcessing();
                    break;
            }
        }

        /// <summary>
        /// 定期予約座席変更初回呼出し後の対応
        /// </summary>
        /// <returns></returns>
        private async Task CallBackAPI422Processing()
        {
            // 利用日情報を初期化する
            localDataStore.GetDataStore<DtaRLInfo>().DateOfUseInfo = new DateOfUseInfo[0];
            // Empties the date-of-use list left by the seat change.
            // CallAPIThePaymentChangeProcessing then rebuilds it for op code 1001 before the
            // payment-change call.
            CallAPIThePaymentChangeProcessing();
            await Task.Delay(1);
        }

        /// <summary>
        /// 支払い方法変更後の処理
        /// </summary>
        /// <returns>支払い方法変更後の処理</returns>
        private async Task CallBackAPI404Processing()
        {
            // 利用日情報を初期化する
            localDataStore.GetDataStore<DtaRLInfo>().DateOfUseInfo = new DateOfUseInfo[0];

            // 各種情報をDtaRRInfoのオブジェクトに詰め直す
            SetDtaRRInfo();

            // 購入イベント送信
            _iGoogleAnalyticsService?.PurchaseEventAsync();

            // 子画面を表示する
            await CallAPIAfterProcessing();
        }

        /// <summary>
        /// 「購入手続き（予約） API」のコールバック時処理
        /// </summary>
        /// <returns></returns>
        private async Task CallBackAPI406Processing()
        {
            // 各種情報をDtaRRInfoのオブジェクトに詰め直す
            SetDtaRRInfo();

            // 予約イベント送信
            _iGoogleAnalyticsService?.ReserveEventAsync();

            // Unlike the payment path, the date-of-use list is kept here, because this flow did
            // not fill it.
            await CallAPIAfterProcessing();
        }

        /// <summary>
        /// 「払いもどし API」のコールバック時処理
        /// </summary>
        /// <returns>「払いもどし API」のコールバック時処理</returns>
        private async Task CallBackAPI423Processing()
        {
            // 利用日情報を初期化する
            localDataStore.GetDataStore<DtaRLInfo>().DateOfUseInfo = new DateOfUseInfo[0];

            // 子画面を表示する
            await CallAPIAfterProcessing();
        }

        /// <summary>
        /// 「予約取消し API」のコールバック時処理
        /// </summary>
        private async Task CallBackAPI424Processing()
        {
            // 子画面を表示する
            await CallAPIAfterProcessing();
        }

        /// <summary>
        /// 「支払方法変更 API」のコールバック時処理
        /// </summary>
        private async Task CallBackAPI427Processing()
        {
            // 各種情報をDtaRRInfoのオブジェクトに詰め直す
            SetDtaRRInfo();

            // 子画面を表示する
            await CallAPIAfterProcessing();
        }

        /// <summary>
        /// プッシュ通知許可後の処理
        /// </summary>
        private async Task CallBackAPI116ProcessingAsync()
        {
            // Comment 020029 becomes the first line of whichever message
            // CheckNotificationSettingsAsync shows.
            var fastMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020029");
            await CheckNotificationSettingsAsync(fastMsg);
        }

        /// <summary>
        /// 座席変更（片道）
        /// </summary>
        private void CallAPIRegularReservationOneWaySeatChangeFirstProcessing()
        {
            // Fills DtaRLInfo with op code 3103 and one date per route. It then replaces DtcIfdata
            // with an empty instance, so values from an earlier call are not read by the error
            // handling for this one.
            SetDtaRLInfoForCallAPI422("3103");
            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());
            _modelInstance.ReservationChangeProcessing(CallBackRegularReservationSeatChangeFirstProcessing);
        }

        /// <summary>
        /// 座席変更（往復）
        /// </summary>
        private void CallAPIRegularReservationReturnTripSeatChangeFirstProcessing()
        {
            // Same as the one-way case, with op code 3104.
            SetDtaRLInfoForCallAPI422("3104");
            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());
            _modelInstance.ReservationChangeProcessing(CallBackRegularReservationSeatChangeFirstProcessing);
        }

        /// <summary>
        /// 支払い方法変更を行うAPIを呼ぶ
        /// </summary>
        private void CallAPIThePaymentChangeProcessing()
        {
            // Payment change for a seat change. It sets op code 1001 and dates, copies the receipt
            // number into DtaPYDtil, records the calling screen in DtaScreen, resets DtcIfdata and
            // then calls the model. The data setup must come before the model call, which reads
            // these stores.
            SetDtaRLInfoForCallAPI404("1001");
            CheckUpdateDtaPYDtil();
            SetDtaScreen();
            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());
            _modelInstance.ThePaymentChangeProcessing(CallBackThePaymentProcessing);
        }

        /// <summary>
        /// 支払い手続きを行うAPIを呼ぶ
        /// </summary>
        private void CallAPIThePaymentProcessing()
        {
            // Same setup as the payment change, but calls ThePaymentProcessing. It is reached for
            // business 1, reservation "0", mode "1", without a seat change.
            SetDtaRLInfoForCallAPI404("1001");
            CheckUpdateDtaPYDtil();
            SetDtaScreen();
            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());
            _modelInstance.ThePaymentProcessing(CallBackThePaymentProcessing);
        }

        /// <summary>
        /// 乗車変更の支払手続きにかかるＡＰＩを呼ぶ
        /// </summary>
        private void CallAPITheRideChangePaymentChangeProcessing()
        {
            // Ride change payment, using op code 3201 and the payment-change call on the model.
            SetDtaRLInfoForCallAPI404("3201");
            CheckUpdateDtaPYDtil();
            SetDtaScreen();
            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());
            _modelInstance.ThePaymentChangeProcessing(CallBackThePaymentProcessing);
        }

        /// <summary>
        /// 前売券の支払手続きにかかるＡＰＩを呼ぶ
        /// </summary>
        private void CallAPITheAdvanceReservationPaymentProcessing()
        {
            // Advance-reservation payment, using op code 1007 and the plain payment call.
            SetDtaRLInfoForCallAPI404("1007");
            CheckUpdateDtaPYDtil();
            SetDtaScreen();
            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());
            _modelInstance.ThePaymentProcessing(CallBackThePaymentProcessing);
        }

        /// <summary>
        /// 座席変更の場合は支払詳細の受付番号を更新する
        /// </summary>
        private void CheckUpdateDtaPYDtil()
        {
            // Copies the receipt number only in the seat-change case (business "1", reservation
            // "0", seat change "1"). This is the same combination that sends
            // JudgeNextCallAPIProcess through the seat-change call first.
            DtaScrStt scrStt = this.localDataStore.GetDataStore<DtaScrStt>();
            if (scrStt.BusinessKbn == "1"
             && scrStt.ReservationKbn == "0"
             && scrStt.SeetChangeKbn == "1")
            {
                this.UpdateDtaPYDtil();
            }
        }

        /// <summary>
        /// 購入手続き（予約）の呼び出し
        /// </summary>
        private void CallAPIPurchaseProcedureOrAdvanceReservationProcessing()
        {
            // The reservation call needs no DtaRLInfo setup here, only a cleared DtcIfdata.
            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());
            _modelInstance.PurchaseProcedureOrAdvanceReservationProcessing(CallBackPurchaseProcedureOrAdvanceReservationProcessing);
        }

        /// <summary>
        /// 払いもどしの呼び出し
        /// </summary>
        private void CallAPIRefundProcessing()
        {
            // 払いもどしに渡す情報を更新する
            SetDtaRFInfo();

            // 払いもどしAPI呼出し用の情報を設定する
            SetDtaRLInfoForCallAPI423();

            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());
            // SetDtaRFInfo builds the refund rows and SetDtaRLInfoForCallAPI423 sets op code 1502
            // with one date per reservation, before the model runs the refund.
            _modelInstance.RefundProcessing(CallBackRefundProcessing);
        }

        /// <summary>
        /// 予約取消しの呼び出し
        /// </summary>
        private void CallAPTheReservationCancellationProcessing()
        {
            // 予約取消しに渡す情報を更新する
            SetDtaCCInfo();

            // 予約取消しAPI呼出し用の情報を設定する
            SetDtaRLInfoForCallAPI424();

            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());
            // SetDtaCCInfo sets the reservation's JiukeNo only for reservation "1", and op code
            // 1403 is set before the call.
            _modelInstance.TheReservationCancellationProcessing(CallBackReservationCancellationProcessing);
        }

        /// <summary>
        /// 支払方法変更の呼び出し
        /// </summary>
        private void CallAPIThePaymentMethodChangeProcessing()
        {
            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());
            // The payment method change sets no op code or dates here and reuses whatever
            // DtaRLInfo already holds.
            _modelInstance.ThePaymentMethodChangeProcessing(CallBackPaymentMethodChangeProcessing);
        }

        /// <summary>
        /// API呼出し後に子画面を表示する
        /// </summary>
        /// <returns></returns>
        private async Task CallAPIAfterProcessing()
        {
            // 子画面の生成をする
            CreateChildView();

            // Writes timing output for performance checks after the child view is built.
            PerformanceMeasurementDebugWriteLine();

            // Gives the async method an await. Building the child view is synchronous.
            await Task.Delay(1);
        }
        #endregion

        /// <summary>
        /// 子画面の生成をする
        /// </summary>
        private void CreateChildView()
        {

            // Chooses the child view from the same codes the API choice used. For example,
            // business "2", reservation "0", change-after-start flag "1" and ride change "2" gives
            // DSAJS173-007; without the flag it gives DSAJS173-006.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            switch (dtaScrStt.BusinessKbn)
            {
                case "1":
                    // 「予約区分」=「0」、「運用モード」=「1」、「付加券有無flg」=「1」
                    if ((dtaScrStt.ReservationKbn == "0")
                     && (dtaScrStt.OperationMode == "1")
                     && (dtaScrStt.AdditionalTicketsFlg == "1"))
                    {
                        // The additional-ticket case must come first, because the next condition
                        // also matches it and would select DSAJS173-001.
                        SwitchChildView("DSAJS173-002");
                    }
                    // 「予約区分」=「0」、「運用モード」=「1」
                    else if ((dtaScrStt.ReservationKbn == "0")
                     && (dtaScrStt.OperationMode == "1"))
                    {
                        // Plain purchase or seat change without additional tickets.
                        SwitchChildView("DSAJS173-001");
                    }
                    // 「予約区分」=「1」、「運用モード」=「1」
                    else if ((dtaScrStt.ReservationKbn == "1")
                        && (dtaScrStt.OperationMode == "1"))
                    {
                        // Business 1 with reservation "1" shows the reservation completion layout
                        // DSAJS173-003.
                        SwitchChildView("DSAJS173-003");
                    }
                    break;
                case "3":
                    // 「予約区分」=「1」
                    if (dtaScrStt.ReservationKbn == "1")
                    {
                        // Business 3 shows DSAJS173-009 whenever the reservation code is "1",
                        // whatever the operation mode.
                        SwitchChildView("DSAJS173-009");
                    }
                    break;
                case "2":
                    // 「予約区分」=「0」、「使用開始後変更可能フラグ」=「1」
                    if (dtaScrStt.ReservationKbn == "0"
                     && dtaScrStt.ChangeAfterStartUseFlg == "1")
                    {
                        if (dtaScrStt.JoshahenkoKbn == "1")
                        {
                            // With the change-after-start flag set, ride change "1" shows
                            // DSAJS173-005 and "2" shows DSAJS173-007. Other ride change values
                            // leave the child view unchanged.
                            SwitchChildView("DSAJS173-005");
                        }
                        else if (dtaScrStt.JoshahenkoKbn == "2")
                        {
                            SwitchChildView("DSAJS173-007");
                        }
                    }
                    else
                    {
                        if (dtaScrStt.ReservationKbn == "0")
                        {
                            if (dtaScrStt.JoshahenkoKbn == "1")
                            {
                                // Without the flag, ride change "1" shows DSAJS173-004 and "2"
                                // shows DSAJS173-006.
                                SwitchChildView("DSAJS173-004");
                            }
                            else if (dtaScrStt.JoshahenkoKbn == "2")
                            {
                                SwitchChildView("DSAJS173-006");
                            }
                        }
                        else if (dtaScrStt.ReservationKbn == "1")
                        {
                            // Business 2 with reservation "1" (payment method change) shows
                            // DSAJS173-008.
                            SwitchChildView("DSAJS173-008");
                        }
                    }
                    break;
                case "5":
                    // Refund and cancellation each have one fixed layout, whatever the other codes
                    // are.
                    SwitchChildView("DSAJS173-011");
                    break;
                case "4":
                    SwitchChildView("DSAJS173-010");
                    break;
                default:
                    // 上記以外はシステムエラー
                    ShowSystemAlertDialog();
                    break;
            }
            // ChildView takes whatever viewContext holds after the switch, even if no branch
            // called SwitchChildView. The child view model's InitializeAsync starts without
            // navigation data and is not awaited.
            ChildView = viewContext;
            childVm?.InitializeAsync(null);
        }

        #region 共通処理分割
        /// <summary>
        /// 保持しているDtaScrSttのTransitionParentを取得して返却する
        /// </summary>
        /// <returns>TransitionParent</returns>
        private string GetDtaScrSttTransitionParent()
        {
            // データストアモデルから DTASCRSTT を取得する
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // Returns the screen id recorded as the previous screen. DialogResult uses it to
            // choose the retry path.
            return dtaScrStt.TransitionParent;
        }

        /// <summary>
        /// 自動チェックインを利用できる駅かどうかのチェック
        /// </summary>
        /// <param name="ekiCode">駅コード</param>
        /// <returns>利用可能：true, 利用不可：false</returns>
        public bool IsAutoCheckInEki(string ekiCode)
        {
            // An empty or null station code is never eligible. Otherwise the station must have a
            // row in the station QR table with the same code and an auto check-in flag of "1".
            if (string.IsNullOrEmpty(ekiCode))
                return false;
            // 駅QR情報Tblより判定
            return localDataBase.GetDataTable<Appekekiqrinfo>().Any(x => x.Ekcd == ekiCode
                                                             && x.Ekflautocheckin == "1");
        }

        /// <summary>
        /// 自動チェックアウトのローカルプッシュ通知予約を取消する。
        /// </summary>
        /// <param name="pnrRef">予約番号</param>
        /// <param name="ekiCd">駅コード</param>
        public void CancelLocalPushSelfCheckOut(string pnrRef, string ekiCd)
        {
            // The last argument picks the notification kind: "1" here for check-out, "0" in the
            // check-in variant below. Both are cancelled by reservation number and station.
            Functions.CancelOneNotification(this.navigationService, pnrRef, ekiCd, "1");
        }

        /// <summary>
        /// 自動チェックインのローカルプッシュ通知予約を取消する。
        /// </summary>
        /// <param name="pnrRef">予約番号</param>
        /// <param name="ekiCd">駅コード</param>
        public void CancelLocalPushAutoCheckIn(string pnrRef, string ekiCd)
        {
            Functions.CancelOneNotification(this.navigationService, pnrRef, ekiCd, "0");
        }

        /// <summary>
        /// 予約のすべてのローカルプッシュ通知予約を取消する。
        /// </summary>
        /// <param name="pnrRef">予約番号</param>
        public void CancelLocalPushReserve(string pnrRef)
        {
            // Cancels every local notification scheduled for the reservation number, whatever the
            // station.
            Functions.CancelNotifications(this.navigationService, pnrRef);
        }

        /// <summary>
        /// 自動チェックインのローカルプッシュ通知を予約する。(DtaNadtil)
        /// </summary>
        /// <param name="ofukuKbn">往復区分</param>
        public void SetLocalPushAutoCheckInFromDtaNadtil(string ofukuKbn)
        {
            // Schedules the auto check-in notification from the reservation details. The departure
            // station and use date come from the reservation for the given direction, and the end
            // time comes from its first ticket's ValidTo.
            var reservations = this.localDataStore.GetDataStore<DtaNadtil>().Reservations;
            NADtilReservation nADtilReservation = reservations?.FirstOrDefault(x => x.OfukuKbn == ofukuKbn);

            //予約情報表示情報データストア
            DtaRLInfo dtaRLInfo = this.localDataStore.GetDataStore<DtaRLInfo>();
            // 最初のチケットを取得
            NADtilTicket nADtilTicket = nADtilReservation.Tickets?.First();

            // For the return direction ("2"), when any outbound ticket has JoushaKenSbt "2", the
            // outbound first ticket's ValidTo replaces the return ticket's. The return trip then
            // uses the outbound ticket's validity.
            if (ofukuKbn == "2")
            {
                var firtNadtilList = this.localDataStore.GetDataStore<DtaNadtil>().Reservations.FirstOrDefault(x => x.OfukuKbn == "1");
                if (firtNadtilList.Tickets.Any(x => x.JoushaKenSbt == "2"))
                {
                    // 往路の乗車券を使用する場合は往路のチケットを使用する
                    nADtilTicket = this.localDataStore.GetDataStore<DtaNadtil>().Reservations.FirstOrDefault(x => x.OfukuKbn == "1").Tickets.First();
                }
            }

            // 自動チェックインのローカルプッシュ通知を予約する。
            Functions.CheckinNotificationReservation(this.navigationService, dtaRLInfo.ReservationInfo?.PnrReference, nADtilReservation.DepartEkiCd,
                    Functions.StringToDateTime(nADtilReservation.DateTimeOfUse), Functions.StringToDateTime(nADtilTicket.ValidTo));
        }

        /// <summary>
        /// 自動チェックインのローカルプッシュ通知を予約する。(DtaRSRute)
        /// </summary>
        /// <param name="ofukuKbn">往復区分</param>
        public void SetLocalPushAutoCheckInFromDtaRSRute(string ofukuKbn)
        {
            var dtaRSRute = this.localDataStore.GetDataStore<DtaRSRute>();
            var routeInfo = dtaRSRute.RouteInfos?.FirstOrDefault(x => x.OfukuKbn == ofukuKbn);

            var rrInfo = this.localDataStore.GetDataStore<DtaRLInfo>();

            // Joins the date string and the HHMM time string so the notification starts at the
            // departure time, not at midnight.
            DateTime departYYMMDD = Functions.StringToDateTime(routeInfo.DepartYYMMDD + routeInfo.departTHHMM);

            var roseroTicket = default(RSRuteTicket);

            var flgOuroJya = false;
            // For a return route, the outbound route's chosen ticket is checked first. JoshaSbt
            // "2" means the return journey reuses that ticket, so its validity counts from the
            // outbound date.
            if (ofukuKbn == "2")
            {
                // 往路の情報を取得
                var firtRuteInfo = this.localDataStore.GetDataStore<DtaRSRute>().RouteInfos?.FirstOrDefault(x => x.OfukuKbn == "1");
                var roseroFirstTicket = GetRSRuteTicket(firtRuteInfo);
                if (roseroFirstTicket.JoshaSbt == "2")
                {
                    roseroTicket = roseroFirstTicket;
                    flgOuroJya = true;
                }
                else
                {
                    roseroTicket = GetRSRuteTicket(routeInfo);
                }
            }
            else
            {
                roseroTicket = GetRSRuteTicket(routeInfo);
            }

            DateTime departInfoYYMMDD;
            if (flgOuroJya)
            {
                var fitstRouteInfo = this.localDataStore
                    .GetDataStore<DtaRSRute>().RouteInfos?
                    .FirstOrDefault(x => x.OfukuKbn == "1");
                // The validity end is the outbound departure date plus YuKikan minus one day. For
                // example, YuKikan 3 ends two days after the outbound date, and YuKikan 1 ends on
                // the same day.
                departInfoYYMMDD = Functions.StringToDateTime(fitstRouteInfo.DepartYYMMDD).AddDays(roseroTicket.YuKikan - 1);
            }
            else
            {
                // Otherwise the end counts from this route's own departure, with the time
                // included. For example, YuKikan 2 ends one day after departure at the same clock
                // time.
                departInfoYYMMDD = departYYMMDD.AddDays(roseroTicket.YuKikan - 1);
            }
            // The notification window runs from this route's departure to the computed end, at
            // this route's departure station. The reservation number comes from DtaRLInfo.
            Functions.CheckinNotificationReservation(this.navigationService, rrInfo.ReservationInfo?.PnrReference, routeInfo.departEkiCd, departYYMMDD, departInfoYYMMDD);
        }

        /// <summary>
        /// 復路の自動チェックインのローカルプッシュ通知を予約する。
        /// </summary>
        public void SetLocalPushAutoCheckInFromDtaRSRuteFukuro()
        {
            var dtaRSRute = this.localDataStore.GetDataStore<DtaRSRute>();
            var routeInfo = dtaRSRute.RouteInfos?.FirstOrDefault(x => x.OfukuKbn == "2");

            var rrInfo = this.localDataStore.GetDataStore<DtaRLInfo>();

            // Start time comes from the return route in DtaRSRute. The end time comes from the
            // reservation details in DtaNadtil, so both stores must describe the same return
            // journey.
            DateTime departYYMMDD = Functions.StringToDateTime(routeInfo.DepartYYMMDD + routeInfo.departTHHMM);

            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            //予約情報表示情報データストア
            NADtilReservation nADtilReservation = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "2");
            // 最初のチケットを取得
            NADtilTicket nADtilTicket = nADtilReservation.Tickets?.First();
            // Null here means the return reservation has no Tickets array. The outbound first
            // ticket's ValidTo is then used as the end time.
            if (nADtilTicket == null)
            {
                // 復路のチケットがない場合は往路のチケットを使用する
                nADtilTicket = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1").Tickets.First();
            }

            // 自動チェックインのローカルプッシュ通知を予約する。
            Functions.CheckinNotificationReservation(this.navigationService, rrInfo.ReservationInfo?.PnrReference, routeInfo.departEkiCd,
                        departYYMMDD, Functions.StringToDateTime(nADtilTicket.ValidTo));
        }

        /// <summary>
        /// 往路区間指定：指定された発駅が対象駅かどうかの判定
        /// </summary>
        /// <param name="dtaRSRute"> 経路情報データストア</param>
        /// <returns>対象駅かどうか</returns>
        public bool CheckQRAutoCheckInAreaFromDtaRSRuteOuro(DtaRSRute dtaRSRute)
        {
            // Uses the first outbound route's departure station. It expects an outbound route to
            // exist, unlike the return check below.
            var routeInfo = dtaRSRute.RouteInfos.FirstOrDefault(X => X.OfukuKbn == "1");
            // 自動チェックインを利用できる駅かどうかのチェック
            return IsAutoCheckInEki(routeInfo.departEkiCd);
        }

        /// <summary>
        /// 復路区間指定：指定された発駅が対象駅かどうかの判定
        /// </summary>
        /// <param name="dtaRSRute"> 経路情報データストア</param>
        /// <returns>対象駅かどうか</returns>
        public bool CheckQRAutoCheckInAreaFromDtaRSRuteFukuro(DtaRSRute dtaRSRute)
        {
            var routeInfo = dtaRSRute.RouteInfos.FirstOrDefault(X => X.OfukuKbn == "2");
            // A one-way journey has no return route, so the return area is reported as not
            // eligible.
            if (routeInfo == null)
            {
                // 復路情報がなかった場合
                return false;
            }
            // 自動チェックインを利用できる駅かどうかのチェック
            return IsAutoCheckInEki(routeInfo.departEkiCd);
        }

        /// <summary>
        /// 往路区間指定：指定された発駅が対象駅かどうかの判定
        /// </summary>
        /// <param name="dtaNadtil"> 予約詳細データストア</param>
        /// <returns>対象駅かどうか</returns>
        public bool CheckQRAutoCheckInAreaFromDtaDtaNadtilOuro(DtaNadtil dtaNadtil)
        {
            // Same check as the route version, but based on the outbound reservation's departure
            // station in the reservation details.
            var nADtilReservation = dtaNadtil.Reservations.FirstOrDefault(X => X.OfukuKbn == "1");
            // 自動チェックインを利用できる駅かどうかのチェック
            return IsAutoCheckInEki(nADtilReservation.DepartEkiCd);
        }

        /// <summary>
        /// 復路区間指定：指定された発駅が対象駅かどうかの判定
        /// </summary>
        /// <param name="dtaNadtil"> 予約詳細データストア</param>
        /// <returns>対象駅かどうか</returns>
        public bool CheckQRAutoCheckInAreaFromDtaDtaNadtilFukuro(DtaNadtil dtaNadtil)
        {
            var nADtilReservation = dtaNadtil.Reservations.FirstOrDefault(X => X.OfukuKbn == "2");
            // Returns false when the reservation details hold no return reservation.
            if (nADtilReservation == null)
            {
                // 復路情報がなかった場合
                return false;
            }
            // 自動チェックインを利用できる駅かどうかのチェック
            return IsAutoCheckInEki(nADtilReservation.DepartEkiCd);
        }

        /// <summary>
        /// 経路情報から対象の切符を取得
        /// </summary>
        /// <param name="routeInfo">経路情報</param>
        /// <returns>切符情報</returns>
        public RSRuteTicket GetRSRuteTicket(RouteInfo routeInfo)
        {
            // Delegates the choice of the route's ticket to
            // SubFunction.GetLargestDiffRosenNoTicket. The auto check-in code above compares its
            // JoshaSbt and uses its YuKikan.
            return SubFunction.GetLargestDiffRosenNoTicket(routeInfo);
        }
        /// <summary>
        /// 位置情報利用の権限チェック
        /// </summary>
        /// <returns></returns>
        public int CheckLocationPermission()
        {
            // Returns the permission state as an int. ShowLocationPermissionDisplayAlert compares
            // it with LocationPermissionStatus values.
            return SubFunction.CheckLocationPermission();
        }
        /// <summary>
        /// 位置情報利用の権限をリクエストする
        /// </summary>
        public void RequestLocationPermission(Action<LocationPermissionStatus> function)
        {
            // The platform permission request is dispatched to the application's dispatcher. The
            // function receives the resulting status later, so this method returns before the user
            // answers.
            Microsoft.Maui.Controls.Application.Current.Dispatcher.Dispatch(() =>
            {
                DependencyService.Get<ILocationPermission>().RequestLocationPermission(function);
            });
        }

        /// <summary>
        /// プッシュ通知設定状態の確認を行う
        /// </summary>
        /// <returns></returns>
        private async Task CheckNotificationSettingsAsync(string fastMsg)
        {
            //プッシュ通知の権限が許可の場合
            if (DependencyService.Get<INotificationPermission>().AllowedNotificationPermission())
            {
                // プッシュ通知設定後の子画面更新処理を実行
                _childViewCallBack?.Invoke();
                // Runs the stored child-view callback at most once: it is cleared after use, and a
                // new one must be set through SetChildViewCallBack.
                _childViewCallBack = null;

                //データストアから取得したメッセージを表示
                if (!string.IsNullOrEmpty(fastMsg))
                {
                    // Permission already granted: only the optional message is shown, with the
                    // "はい" button, and no settings guidance.
                    await ShowDisplayAlert(fastMsg, TEXT_YES_DIALOG);
                }
                return;
            }

            //端末OS別のプッシュ通知設定変更案内メッセージを表示
            var tDDvInfo = this.localDataStore.GetDataStore<DtdDvInfo>();
            StringBuilder sb = new StringBuilder();
            //データストアから取得したメッセージを追加
            if (!string.IsNullOrEmpty(fastMsg))
            {
                // The caller's message, when present, becomes the first line, ahead of the
                // device-specific guidance.
                sb.AppendLine(fastMsg);
            }
            // Device type "0" gets comment 020035 and any other value gets 020031. The combined
            // text opens the dialog whose button leads to the app settings screen.
            if (tDDvInfo.DeviceType == "0")
            {
                sb.Append(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020035"));
            }
            else
            {
                sb.Append(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020031"));
            }
            await ShowOSSystemPermissionSettingGuidDisplayAlert(sb.ToString());

            return;
        }

        /// <summary>
        /// QRチケット配布機能によるポップアップ表示状態の判定
        /// </summary>
        /// <return>QRチケット配布機能ポップアップ表示状態　true：表示　false：非表示</return>
        private bool CheckQrNotice()
        {
            DtaBaifst dtaBaifst = localDataStore.GetDataStore<DtaBaifst>();
            // Only the exact value "1" counts as shown. Null, empty or any other value makes
            // OnAllowPushNotificationProcessing send the settings API first.
            if (dtaBaifst.QrnoticeFlg == "1")//QRチケット配布機能ポップアップ表示状態=1：表示
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// QRチケット配布機能ポップアップ表示状態更新
        /// </summary>
        private void UpdateQeUseNotification()
        {
            // The backup must be taken before SetDtaBaifst changes anything, because an AI-116
            // -101 error calls RollBackDataStore to restore it.
            localDataStore.BackupDataStore();
            // The POST/PUT choice must be read before SetDtaBaifst, because SetDtaBaifst fills an
            // empty UpdateTime from the server date. After that call every record would look
            // registered.
            if (string.IsNullOrEmpty(localDataStore.GetDataStore<DtaBaifst>().UpdateTime))
            {
                // 基本設定の登録前の場合
                // 送信前にDtaBaifstのQRチケット配布機能ポップアップ表示状態を書き換える
                SetDtaBaifst();

                // The operation log is written after SetDtaBaifst, so Param02 records the flag as
                // already set to "1".
                SetOperationLogAllowPushNotificationProcessing();
                // 基本設定の登録
                _modelInstance.CallApiBasicSettingPost(CallBackBasicSettingProcessing);
            }
            else
            {
                // 基本設定の登録済の場合
                // 送信前にDtaBaifstのQRチケット配布機能ポップアップ表示状態を書き換える
                SetDtaBaifst();

                SetOperationLogAllowPushNotificationProcessing();
                // 基本設定の更新
                _modelInstance.CallApiBasicSettingPut(CallBackBasicSettingProcessing);
            }
        }

        /// <summary>
        /// プッシュ通知許可後に実行するコールバックをセットする
        /// </summary>
        /// <param name="action">設定されているアクション</param>
        public void SetChildViewCallBack(Action action)
        {
            // Holds a single callback. A second call replaces the first, and
            // CheckNotificationSettingsAsync clears it after running it.
            _childViewCallBack = action;
        }

        /// <summary>
        /// 位置情報の権限に応じたメッセージを表示する
        /// </summary>
        /// <param name="permission">権限状態</param>
        /// <param name="isUnuseLocation">位置情報を使用するQRチケットの使用不可判定の結果</param>
        /// <returns></returns>
        public async Task ShowLocationPermissionDisplayAlert(int permission, bool isUnuseLocation)
        {
            // メッセージの内容を取得
            string textErrorDialog = GetLocationPermissionDisplayAlertMessage(permission, isUnuseLocation);

            // 権限によって表示を判定する
            switch (permission)
            {
                // 許可済
                case (int)LocationPermissionStatus.PERMISSION_AUTHORIZED:
                    // Authorised: a plain alert with the built text. The text can be empty when
                    // the location service is on.
                    await ShowDisplayAlert(textErrorDialog
                                            , TEXT_YES_DIALOG);
                    break;
                // 拒否、不明な場合
                case (int)LocationPermissionStatus.PERMISSION_DENIED:
                // Denied, or any status value not listed, shows the guidance dialog whose button
                // opens the app settings.
                default:
                    // 設定画面への誘導を表示
                    await ShowOSSystemPermissionSettingGuidDisplayAlert(textErrorDialog);
                    break;
            }
        }

        /// <summary>
        /// 表示するメッセージを編集して返す
        /// </summary>
        /// <param name="permission">権限状態</param>
        /// <param name="isUnuseLocation">位置情報を使用するQRチケットの使用不可判定の結果</param>
        /// <returns>画面表示に利用する文言</returns>
        private string GetLocationPermissionDisplayAlertMessage(int permission, bool isUnuseLocation)
        {
            // Builds up to two parts. Comment 020088 is used when the location service is off, and
            // comment 020030 when permission is denied. For example, service off and denied gives
            // "020088 text", a newline, then "020030 text". Neither case gives an empty string.
            string addMessages = string.Empty;

            // 位置情報が使用不可
            if (isUnuseLocation)
            {
                addMessages = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020088");
            }

            // 位置情報の権限状態が「拒否」場合
            if (permission == (int)LocationPermissionStatus.PERMISSION_DENIED)
            {
                // The newline is added only when the first part exists, so a denied-only message
                // has no leading blank line.
                if (addMessages != string.Empty)
                {
                    // 改行をつなぐ
                    addMessages += Environment.NewLine;
                }

                addMessages += localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020030");
            }

            return addMessages;
        }


        /// <summary>
        /// 位置情報サービスの状態を確認して次の処理を呼び出す
        /// </summary>
        /// <param name="nextAction">次の処理</param>
        /// <param name="permission">権限状態</param>
        public void CheckLocationServiceStatus(Action<int, bool> nextAction, int permission)
        {
            // 位置情報が使用不可の判定（位置情報サービスがオフの場合）
            bool isUnuseLocation;
            // Only Android is checked for a disabled location service. On every other platform
            // isUnuseLocation is false, so the 020088 text never appears.
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                // OS判定;ANDROIDの場合
                if (DependencyService.Get<ILocationPermission>().IsLocationServiceEnabled())
                {
                    // 位置情報サービス オン
                    isUnuseLocation = false;
                }
                else
                {
                    // 位置情報サービス オフ
                    isUnuseLocation = true;
                }
            }
            else
            {
                // OS判定;ANDROID以外の場合
                //   常に判定なし
                isUnuseLocation = false;
            }

            // 引数に渡された処理を呼出す。
            nextAction?.Invoke(permission, isUnuseLocation);
        }

        /// <summary>
        /// 自動チェックインのローカルプッシュ通知予約を取消。
        /// </summary>
        /// <param name="dtaNadtil">予約詳細データストア</param>
        public void CancelLocalPushAutoCheckInOfuku(DtaNadtil dtaNadtil)
        {
            // Cancels through parenVm, cast to this type, so the parent screen's instance handles
            // the cancellation. The outbound station is cancelled first, then the return station
            // when a return reservation exists.
            var nADtilReservation = dtaNadtil.Reservations.FirstOrDefault(X => X.OfukuKbn == "1");

            //往路のローカルプッシュ通知予約を取消。
            (this.parenVm as QRReservationCompletePageViewModel).CancelLocalPushAutoCheckIn(dtaNadtil.PnrRef, nADtilReservation.DepartEkiCd);

            //復路が存在する場合
            if (dtaNadtil.Reservations.Any(X => X.OfukuKbn == "2"))
            {
                nADtilReservation = dtaNadtil.Reservations.FirstOrDefault(X => X.OfukuKbn == "2");

                //復路のローカルプッシュ通知予約を取消。
                (this.parenVm as QRReservationCompletePageViewModel).CancelLocalPushAutoCheckIn(dtaNadtil.PnrRef, nADtilReservation.DepartEkiCd);
            }
        }

        /// <summary>
        /// 復路の自動チェックインのローカルプッシュ通知予約を取消。
        /// </summary>
        /// <param name="dtaNadtil">予約詳細データストア</param>
        public void CancelLocalPushAutoCheckInFukuro(DtaNadtil dtaNadtil)
        {
            // Return-only variant. It expects a reservation with direction "2" to exist.
            var nADtilReservation = dtaNadtil.Reservations.FirstOrDefault(X => X.OfukuKbn == "2");

            //復路のローカルプッシュ通知予約を取消。
            (this.parenVm as QRReservationCompletePageViewModel).CancelLocalPushAutoCheckIn(dtaNadtil.PnrRef, nADtilReservation.DepartEkiCd);
        }

        /// <summary>
        /// カレンダーボタン押下時処理
        /// カレンダー登録ローカルイベント
        /// </summary>
        public async Task OnCalendarProcessing()
        {
            // DtuComown is rebuilt from the current route results before reading, so the calendar
            // entry matches the journey just completed.
            SetDtuComownCommon();

            //カレンダー向け受領書情報
            DtuComown dtuComown = this.localDataStore.GetDataStore<DtuComown>();

            //ローカルカレンダー引数
            DateTime beginTime = default;
            // Without reservations or sections the start and end stay at DateTime's default value
            // and the title and location stay empty. EventLink still receives them.
            DateTime endTime = default;
            string title = string.Empty;
            string location = string.Empty;

            // The event note is built by Functions.EditCmReservationInfo from the date relation
            // table and the rebuilt DtuComown.
            string note = Functions.EditCmReservationInfo(this.localDataBase.GetDataTable<Daterelation>(), dtuComown);

            if (dtuComown.Reservations != null && dtuComown.Reservations.Any())
            {
                if (dtuComown.Reservations.First().Sections != null && dtuComown.Reservations.First().Sections.Any())
                {
                    // カレンダー開始日時
                    beginTime = Functions.StringToDateTime(dtuComown.Reservations.First().Sections.First().DateTimeOfUse);

                    // 路線番号がない場合
                    if (dtuComown.Reservations.FirstOrDefault().Sections.FirstOrDefault().RosenNo == 0)
                    {
                        // タイトル：「{出発駅名称}駅→{到着駅名称}駅」
                        title = $"{dtuComown.Reservations.First().Sections.First().DepartEki}{CALENDAR_EKI}{CALENDAR_MIGI}{dtuComown.Reservations.First().Sections.First().ArrivalEki}{CALENDAR_EKI}";
                    }
                    // 上記以外の場合
                    else
                    {
                        // タイトル：「{列車名}/{出発駅名称}駅→{到着駅名称}駅/」
                        title = $"{dtuComown.Reservations.First().Sections.First().TrainMei}{CALENDAR_SLASH}{dtuComown.Reservations.First().Sections.First().DepartEki}{CALENDAR_EKI}{CALENDAR_MIGI}{dtuComown.Reservations.First().Sections.First().ArrivalEki}{CALENDAR_EKI}{CALENDAR_SLASH}";

                        // 設備種別が対象外で座席情報が存在する場合、「{号車}号車{番}番{列}席、…」を追加
                        if (!EnumProccessor.EnumToString(eFacilityType.Free).Equals(dtuComown.Reservations.First().Sections.First().Facility.SetsubiSbt)
                            && dtuComown.Reservations.First().Sections.First().Seats != null && dtuComown.Reservations.First().Sections.First().Seats.Any())
                        {
                            // For example, car 5 with seats (block 3, column A) and (block 3,
                            // column B) gives "列車名/A駅→B駅/5号車3番A席、3番B席". The car number comes from
                            // the first seat only.
                            title = $"{title}{dtuComown.Reservations.First().Sections.First().Seats.First().GsNo}{SEAT_GOSHA}";

                            // 座席件数
                            for (int i = 0; i < dtuComown.Reservations.First().Sections.First().Seats.Length; i++)
                            {
                                // 2件目以降のみ、「、」を挿入
                                if (i > 0)
                                {
                                    // The separator goes before every seat except the first, so
                                    // there is no trailing "、".
                                    title += CALENDAR_TEN;
                                }

                                // 座席番号
                                title = $"{title}{dtuComown.Reservations.First().Sections.First().Seats[i].BlockNo}{SEAT_BAN}{dtuComown.Reservations.First().Sections.First().Seats[i].Retsu}{SEAT_SEKI}";
                            }
                        }
                    }

                    // カレンダーの場所：出発駅名
                    location = dtuComown.Reservations.First().Sections.First().DepartEki;
                }

                // カレンダー終了日時：最後の予約の最後の区間の到着日時
                if (dtuComown.Reservations.Last().Sections != null && dtuComown.Reservations.Last().Sections.Any())
                {
                    // The event ends at the last reservation's last section arrival. A round trip
                    // therefore spans from the outbound departure to the return arrival.
                    endTime = Functions.StringToDateTime(dtuComown.Reservations.Last().Sections.Last().DateTimeOfArrival);
                }
            }

            // 登録失敗時のコールバック
            Action<EventLinkageFunction.CalendarLinkErrorType> callBack = (errType) =>
            {
                // カレンダー登録のエラーコード連番を設定
                SetDtaScrSttAddEventToCalendar();

                // メッセージの内容を取得
                string errMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(Constant.CALENDAR_LINK_ERROR_TYPE_COMMENT_ID_LIST[errType]);

                Task.Run(async () =>
                {
                    // エラーダイアログを表示する
                    await ShowDisplayAlert(errMsg
                                            , TEXT_CLOSE_DIALOG);

                });
            };

            // ローカルカレンダーに登録
            EventLinkageFunction.EventLink(beginTime, endTime, title, note, location, callBack);

            // Gives the async method an await. The calendar registration reports failures only
            // through the callback.
            await Task.Delay(1);
        }

        /// <summary>
        /// 申込みボタン押下時処理
        /// </summary>
        public async Task OnConfirmProcessing()
        {
            // 操作ログ作成
            SetOperationLogConfirmProcessing();

            // 画面状態の設定
            SetDtaScrSttConfirmProcessing();
            // Application data is cleared only after SetDtaScrSttConfirmProcessing has copied the
            // reservation key from DtaRRInfo into DtaScrStt. Reversing these steps would lose the
            // key.
            localDataStore.ClearApplicationData();

            // 201画面に遷移する
            await GoTo201();
        }

        /// <summary>
        /// ホームに戻るボタン押下時処理
        /// </summary>
        public async Task OnBackToHomeProcessing()
        {
            // 操作ログ作成
            SetOperationLogBackToHomeProcessing();

            // 画面状態の設定
            SetDtaScrSttBackToHomeProcessing();
            // The operation log and the transition parent are written before the application data
            // is cleared and the screen moves to the home tab.
            localDataStore.ClearApplicationData();

            // ホーム画面に遷移する
            await GoTo005();
        }

        /// <summary>
        /// QRチケットを配布するボタン押下時処理
        /// QRチケット配布遷移
        /// </summary>
        public async Task OnDistributionQRTicketProcessing()
        {
            // 操作ログ作成
            SetOperationLogDistributionQRCodeProcessing();

            // 画面状態の設定
            SetDtaScrSttDistributionQRTicketProccessing();

            //QRチケット配布入力画面に遷移する
            await GoTo601();
        }

        /// <summary>
        ///プッシュ通知を許可するボタン押下
        /// </summary>
        public async Task OnAllowPushNotificationProcessing()
        {
            //QRチケット配布機能ポップアップ表示状態判定
            if (!CheckQrNotice())
            {
                //QRチケット配布機能ポップアップ表示状態更新を送信
                UpdateQeUseNotification();
            }
            else
            {
                //プッシュ通知設定状態の確認
                await CheckNotificationSettingsAsync(string.Empty);
            }
        }

        /// <summary>
        /// リンク「使い方を見る」テキスト押下時処理
        /// </summary>
        public async Task OnHowToRideProcessing()
        {
            // 遷移先URLを標準外部ブラウザで表示
            string url = this.localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS173-IF-HowToRide")?.Url;

            // A missing URL key gives a null url, which is passed on as it is.
            await this.navigationService.ExecuteLaunchExternalBrowserAsync(url);
        }

        /// <summary>
        /// リンク「自動チェックインを使う」押下時処理
        /// 自動チェックインの用語解説を標準外部ブラウザで表示
        /// </summary>
        public async Task OnLinkSelfCheckinAutoProcessing()
        {
            // 遷移先URLを標準外部ブラウザで表示
            string url = this.localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS173-611-IF-SelfCheckinAuto")?.Url;
            await this.navigationService.ExecuteLaunchExternalBrowserAsync(url);
        }

        /// <summary>
        /// リンク「常に「許可」の用語解説」押下時処理
        /// 位置情報の権限の用語解説を標準外部ブラウザで表示
        /// </summary>
        public async Task OnLinkLocationPermissionProcessing()
        {
            // 遷移先URLを標準外部ブラウザで表示
            string url = this.localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS173-611-IF-LocationPermission")?.Url;
            await this.navigationService.ExecuteLaunchExternalBrowserAsync(url);
        }

        #endregion
        #region Property
        /// <summary>
        /// 子画面
        /// </summary>
        public View ChildView
        {
            get
            {
                // The setter raises PropertyChanged so the page's bound content area replaces its
                // child view.
                return this._childView;
            }
            set
            {
                this._childView = value;
                this.OnPropertyChanged(nameof(ChildView));
            }
        }

        /// <summary>
        /// 子画面
        /// </summary>
        private View _childView;
        #endregion
        #region Constructor
        /// <summary>
        /// constructor
        /// </summary>
        public QRReservationCompletePageViewModel(INavigationService navigationService) : base(navigationService, false)
        {
            // The screen id is also written into operation logs and DtaScreen. Each command string
            // below must match what the SelfCall and CallBack helpers dispatch, or
            // ViewModelSelfEvent finds no handler.
            ViewModelScreenId = "DSAJS173";

            //　初回呼出時
            AddCommandFunctionTable(EVENT_PARAM_FIRST_CALL_BUSINESS_DATE, EventCallBusinessDateProcessing);
            //　コールバック時（初回）
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_BUSINESS_DATE, CallBackBusinessDateProcessing);

            //　初回呼出し（Focusout）
            AddCommandFunctionTable(EVENT_PARAM_FIRST_CALL_BUSINESS_DATE_FOCUSOUT, EventCallBusinessDateFocusoutProcessing);
            //　コールバック時（Focusout）
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_BUSINESS_DATE_FOCUSOUT, CallBackBusinessDateFocusoutProcessing);

            // 定期予約座席変更初回呼出し
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_API_422, CallBackAPI422Processing);
            // 支払い方法変更後の処理
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_API_404, CallBackAPI404Processing);
            // 購入手続き（予約）初回呼出し
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_API_406, CallBackAPI406Processing);
            // 払いもどし初回呼出し
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_API_423, CallBackAPI423Processing);
            // 予約取消し初回呼出し
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_API_424, CallBackAPI424Processing);
            // 支払方法変更処理
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_API_427, CallBackAPI427Processing);
            // 基本設定（プッシュ通知許可）
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_API_116, CallBackAPI116ProcessingAsync);
        }

        /// <summary>
        /// 非同期初期化処理です。
        /// </summary>
        /// <param name="navigationData">The navigationData.</param>
        /// <returns>Task.</returns>
        public override Task InitializeAsync(object navigationData)
        {
            // The model is created here rather than in the constructor. Every event handler uses
            // it, so InitializeAsync must run before InitialProcessingStartAsync or OnFocused
            // fire.
            _modelInstance = new QRReservationCompletePageModel(this,
                                                                ViewModelScreenId);

            // GoogleAnalyticsサービス取得
            _iGoogleAnalyticsService = (IGoogleAnalyticsService)this.navigationService.GetService<IGoogleAnalyticsService>();

            // The analytics service may be null; its uses in the API callbacks guard with the
            // null-conditional operator.
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// 起動処理開始時の処理
        /// </summary>
        public override Task InitialProcessingStartAsync()
        {
            // 画面遷移時処理：初回時
            SelfCallBusinessDateProcessing();

            // Starts the first-call command, which clears the interface data and asks the model to
            // initialise. The rest happens in the callbacks.
            return base.InitialProcessingStartAsync();
        }

        /// <summary>
        /// 画面フォーカス時（画面が表示時）に実施する処理
        /// </summary>
        public override void OnFocused()
        {
            // 基底クラスの処理を実行
            base.OnFocused();

            // 画面遷移時処理：初回時(focus)
            SelfCallBusinessDateFocusoutProcessing();
        }

        /// <summary>
        /// 画面再表示時の処理
        /// </summary>
        public override void OnResume()
        {
            // 子画面の再表示処理を呼び出す
            childVm?.OnResume();
        }
        #endregion

        /// <summary>
        /// 005 ホーム画面に遷移する
        /// </summary>
        private async Task GoTo005()
        {
            // タブをホームに移動
            this.navigationService.TabPageMove(0);

            // The home tab is selected before the modal stack is popped, so the root shown
            // afterwards is the home tab's.
            await this.navigationService.PopToRootModalAsync();
        }

        /// <summary>
        /// 201 画面に遷移する
        /// </summary>
        private async Task GoTo201()
        {
            // タブを移動
            this.navigationService.TabPageMove(3);

            // Tab index 3 is the target for the DSAJS201 screen, as the operation log in
            // SetOperationLogConfirmProcessing records.
            await this.navigationService.PopToRootModalAsync();
        }

        /// <summary>
        /// 601 QRチケット配布入力画面に遷移する
        /// </summary>
        private async Task GoTo601()
        {
            // Pushes the distribution screen modally over this one. Returning to it triggers
            // OnFocused, which only resets the continuation flags.
            await this.navigationService.NavigateModalViewAsync<Models.DSAJS601.QRDistributionPageViewModel>();
        }

        /// <summary>
        /// メッセージを表示してホーム画面に戻る
        /// </summary>
        /// <param name="msg">画面に表示したいメッセージ</param>
        public async Task ShowDisplayAlertAndGoTo005(string msg)
        {
            // Opens the common error page with the generic error code from
            // MessageIdGeneratorCode(null) and a single home button with code 1. The system error
            // dialog is passed in as the fallback action.
            await this.navigationService.CommonErrorConfirmationPage(
                this.ShowSystemAlertDialog,
                "COMERRB02",
                this,
                msg,
                MessageIdGeneratorCode(null),
                "ホーム画面に戻る",
                string.Empty,
                1,
                1,
                "",
                0,
                "");
        }

        /// <summary>
        /// 警告を表示する
        /// </summary>
        /// <param name="msg">メッセージ</param>
        /// <param name="buttonText">OKボタン名称</param>
        public async Task ShowDisplayAlert(string msg, string buttonText)
        {
            // ポップアップを表示する
            PopUpAlertDlog popUpAlertDlog = new PopUpAlertDlog(null,
                                                            msg,
                                                            buttonText,
                                                            null,
                                                            ShowSystemAlertDialog);
            // Shows a one-button popup through Mopups. No action is attached to the button, and
            // ShowSystemAlertDialog is passed as the failure handler.
            await MopupService.Instance.PushAsync(popUpAlertDlog);
        }

        /// <summary>
        ///  OSの権限設定画面への誘導を表示する
        /// </summary>
        /// <param name="msg">メッセージ</param>
        public async Task ShowOSSystemPermissionSettingGuidDisplayAlert(string msg)
        {
            // ポップアップを表示する
            PopUpAlertDlog popUpAlertDlog = new PopUpAlertDlog(null,
                                                            msg,
                                                            TEXT_YES_DIALOG,
                                                            ShowOSSystemPermissionSettingScreen,
                                                            ShowSystemAlertDialog);
            // Same popup, but pressing "はい" opens the app's OS settings screen.
            await MopupService.Instance.PushAsync(popUpAlertDlog);
        }

        /// <summary>
        ///  システム設定画面表示
        /// </summary>
        private void ShowOSSystemPermissionSettingScreen()
        {
            // アプリの設定画面
            DependencyService.Get<IDevicePermission>().GotoApplicationDetailsSettings();
        }

        /// <summary>
        /// ダイアログ返却イベント
        /// </summary>
        /// <param name="pos">ボタンの返却値</param>
        public override void DialogResult(int pos)
        {
            // Acts on the return codes set by BusinessErrorHandlingProcess. Codes this class does
            // not use, such as 1 and 4, go to the base class.
            switch (pos)
            {
                // 検索条件入力画面に戻るボタン処理
                case CUSTOM_RETURN_BTN_VALUE_DSAJS102:
                    localDataStore.BackUpDataClear();
                    this.navigationService.TabPageMove(2);
                    // The pop is not awaited, so DialogResult returns before navigation finishes.
                    this.navigationService.PopToRootModalAsync();
                    break;

                // 最終内容確認画面に戻るボタン処理
                case 0:
                case CUSTOM_RETURN_BTN_VALUE_DSAJS172:
                    // Both final-confirmation codes (0 and 173172) restore the data backed up
                    // before the failed call, so that screen shows the user's earlier input.
                    localDataStore.RollBackDataStore();
                    break;

                // 再試行ボタン処理
                case 6:
                    // Retry from the distribution screen re-runs only the focus initialisation.
                    // Any other parent drops the backup and re-runs the whole first-call flow,
                    // including the API choice in CallBackBusinessDateProcessing.
                    if (this.GetDtaScrSttTransitionParent() == "DSAJS601")
                    {
                        _modelInstance.BusinessInitializationProcessing(SelfCallBackBusinessDateFocusoutProcessing);
                    }
                    else
                    {
                        localDataStore.BackUpDataClear();
                        _modelInstance.BusinessInitializationProcessing(SelfCallBackBusinessDateProcessing);
                    }
                    break;

                default:
                    base.DialogResult(pos);
                    break;

            }
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        public override void Dispose()
        {
            // The model is disposed first and its reference cleared, so a late callback finds no
            // model. The child view property is then cleared before the base dispose.
            _modelInstance?.Dispose();
            _modelInstance = null;
            ClearPropertyChildView();

            // 保持するプロパティのメモリ解放する為、Nullにする
            this._childView = null;
            base.Dispose();
        }

        /// <summary>
        /// 各種情報をDtaRRInfoのオブジェクトに詰め直す
        /// </summary>
        /// <returns></returns>
        private void SetDtaRRInfo()
        {
            // 必要なデータストアの取得
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // Builds the single receipt row for the completed flow. The branches are checked in
            // order and the first match wins. For example, business "1", reservation "1", mode "1"
            // takes the advance number from DtaRLInfo and the date from the outbound first-choice
            // route, and leaves ReservationInfo untouched. When no branch matches, only an empty
            // Rrinfo may be added before saving.
            DtaRRInfo dtaRRInfo = localDataStore.GetDataStore<DtaRRInfo>();
            DtaRLInfo dtaRL = localDataStore.GetDataStore<DtaRLInfo>();
            ReceiptInfo receiptInfo = new ReceiptInfo();

            if (dtaRRInfo.Rrinfo == null)
            {
                // Created when missing so the assignments below never write into a null object.
                dtaRRInfo.Rrinfo = new DtaRLInfo();
            }

            // 日時変更で復路のみの場合
            if (Functions.IsDayTimeChgReturnPathOnly(dtaScrStt))
            {
                // 予約情報
                var reservationInfo = dtaRRInfo.Rrinfo.ReservationInfo ?? new ReservationInfo();
                // The return-only date change must come first, because its codes would otherwise
                // also match the broader business 2 branches below.
                receiptInfo.PnrReference = dtaRL.ReservationInfo?.PnrReference;

                // 経路情報の取得
                var rsRResult = this.localDataStore.GetDataStore<DtaRSRslt>();

                // 往路の経路情報
                var RouteInfo = rsRResult.RouteInfos?.Where(item => item?.OfukuKbn == "1")?.FirstOrDefault();
                RSRsltSection rSRsltSection = null;
                if (RouteInfo != null && RouteInfo.Sections != null && RouteInfo.Sections.Length > 0)
                {
                    rSRsltSection = RouteInfo.Sections.FirstOrDefault();
                }

                // The use date comes from the outbound route's first section in the search
                // results. It stays null when that route or its sections are missing.
                receiptInfo.DateOfUse = rSRsltSection?.DepartYYMMDD;

                reservationInfo.ReservedNumber = dtaRL.ReservationInfo?.ReservedNumber;

                dtaRRInfo.Rrinfo.ReceiptInfo = new ReceiptInfo[] { receiptInfo };
                dtaRRInfo.Rrinfo.ReservationInfo = reservationInfo;
            }
            // 業務区分＝2、予約区分＝0で乗車変更の場合、または業務区分＝3、予約区分＝1の場合
            else if ((dtaScrStt.BusinessKbn == "2" &&
                      dtaScrStt.ReservationKbn == "0" &&
                      dtaScrStt.JoshahenkoKbn == "1" &&
                      dtaScrStt.ChangeAfterStartUseFlg == "1")
                    || (dtaScrStt.BusinessKbn == "2" &&
                        dtaScrStt.ReservationKbn == "0" &&
                        dtaScrStt.JoshahenkoKbn == "2")
                    || (dtaScrStt.BusinessKbn == "2" &&
                        dtaScrStt.ReservationKbn == "0" &&
                        dtaScrStt.JoshahenkoKbn == "2" &&
                        dtaScrStt.ChangeAfterStartUseFlg == "1")
                    || (dtaScrStt.BusinessKbn == "3" &&
                        dtaScrStt.ReservationKbn == "1"))
            {
                // 予約情報
                var reservationInfo = dtaRRInfo.Rrinfo.ReservationInfo ?? new ReservationInfo();
                receiptInfo.PnrReference = dtaRL.ReservationInfo?.PnrReference;

                // 往路の利用日時
                var dateTime = Functions.StringToDateTime(localDataStore
                                            .GetDataStore<DtaNadtil>().Reservations.FirstOrDefault(x => x.OfukuKbn == "1").DateTimeOfUse);
                // yyyyMMddの形で設定
                receiptInfo.DateOfUse = dateTime.ToString("yyyyMMdd");

                reservationInfo.ReservedNumber = dtaRL.ReservationInfo?.ReservedNumber;

                dtaRRInfo.Rrinfo.ReceiptInfo = new ReceiptInfo[] { receiptInfo };
                dtaRRInfo.Rrinfo.ReservationInfo = reservationInfo;
            }
            // 業務区分＝1、予約区分＝0、運用モード＝1の場合、または業務区分＝2、予約区分＝0、乗車変更区分＝1の場合
            else if ((dtaScrStt.BusinessKbn == "1" &&
                    dtaScrStt.ReservationKbn == "0" &&
                    dtaScrStt.OperationMode == "1") ||
                    (dtaScrStt.BusinessKbn == "1" &&
                    dtaScrStt.ReservationKbn == "0" &&
                    dtaScrStt.OperationMode == "1" &&
                    dtaScrStt.AdditionalTicketsFlg == "1") ||
                    (dtaScrStt.BusinessKbn == "2" &&
                    dtaScrStt.ReservationKbn == "0" &&
                    dtaScrStt.JoshahenkoKbn == "1"))
            {
                // 予約情報
                var reservationInfo = dtaRRInfo.Rrinfo.ReservationInfo ?? new ReservationInfo();
                receiptInfo.PnrReference = dtaRL.ReservationInfo?.PnrReference;

                // Mode "8" can reach this branch only with business "2" and ride change "1". Its
                // date then comes from the return route with desired order 1; every other case
                // uses the outbound one.
                if (dtaScrStt.OperationMode == "8")
                {
                    // 復路の出発日
                    var rrInfo = localDataStore.GetDataStore<DtaRSRute>();
                    receiptInfo.DateOfUse = rrInfo.RouteInfos?.FirstOrDefault(x => x.DesiredOrder == 1 && x.OfukuKbn == "2").DepartYYMMDD;
                }
                else
                {
                    // 往路の出発日
                    var rrInfo = localDataStore.GetDataStore<DtaRSRute>();
                    receiptInfo.DateOfUse = rrInfo.RouteInfos?.FirstOrDefault(x => x.DesiredOrder == 1 && x.OfukuKbn == "1").DepartYYMMDD;
                }
                reservationInfo.ReservedNumber = dtaRL.ReservationInfo?.ReservedNumber;

                dtaRRInfo.Rrinfo.ReceiptInfo = new ReceiptInfo[] { receiptInfo };
                dtaRRInfo.Rrinfo.ReservationInfo = reservationInfo;
            }
            // 業務区分＝1、予約区分＝1、運用モード＝1の場合
            else if (dtaScrStt.BusinessKbn == "1" &&
                    dtaScrStt.ReservationKbn == "1" &&
                    dtaScrStt.OperationMode == "1")
            {
                // Reservation flows without a booking number store the advance (acceptance) number
                // from DtaRLInfo's first receipt instead of a PNR.
                receiptInfo.ReservedInAdvanceNumber = dtaRL.ReceiptInfo?.First().ReservedInAdvanceNumber;
                // 往路の出発日
                var rrInfo = localDataStore.GetDataStore<DtaRSRute>();
                receiptInfo.DateOfUse = rrInfo.RouteInfos?.FirstOrDefault(x => x.DesiredOrder == 1 && x.OfukuKbn == "1").DepartYYMMDD;
                dtaRRInfo.Rrinfo.ReceiptInfo = new ReceiptInfo[] { receiptInfo };
            }
            // 業務区分＝2、予約区分＝1の場合
            else if (dtaScrStt.BusinessKbn == "2" && dtaScrStt.ReservationKbn == "1")
            {
                // Payment method change on a reservation: the advance number plus the outbound use
                // date from the reservation details.
                receiptInfo.ReservedInAdvanceNumber = dtaRL.ReceiptInfo?.First().ReservedInAdvanceNumber;
                var dateTime = Functions.StringToDateTime(localDataStore
                                            .GetDataStore<DtaNadtil>().Reservations.FirstOrDefault(x => x.OfukuKbn == "1").DateTimeOfUse);
                // yyyyMMddの形で設定
                receiptInfo.DateOfUse = dateTime.ToString("yyyyMMdd");
                dtaRRInfo.Rrinfo.ReceiptInfo = new ReceiptInfo[] { receiptInfo };
            }

            localDataStore.SetDataStore<DtaRRInfo>(dtaRRInfo);
        }

        /// <summary>
        /// メッセージ表示向けのエラーコード連番を設定する
        /// </summary>
        private void SetDtaScrSttCallBackBusinessDateProcessing()
        {
            // Stores error number 8006 before the unsupported-flow message is shown.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // エラーコード連番を設定
            dtaScrStt.ErrCodeRenban = "8006";

            localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
        }

        /// <summary>
        /// 申込みボタン押下時の画面状態を設定する
        /// </summary>
        private void SetDtaScrSttConfirmProcessing()
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // 遷移元画面IDを設定する
            dtaScrStt.TransitionParent = "DSAJS173";

            // 開始区分
            dtaScrStt.StartKbn = "01";
            // SyosaiSeniId records this screen as the source of the detail transition. The
            // reservation key fields are filled from DtaRRInfo just before saving.
            dtaScrStt.SyosaiSeniId = "DSAJS173";
            dtaScrStt = SetDataForReservation(dtaScrStt);

            localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
        }

        /// <summary>
        /// ホームに戻るボタン押下時の画面状態を設定する
        /// </summary>
        private void SetDtaScrSttBackToHomeProcessing()
        {
            // Only the transition parent changes. The whole store is cleared by
            // ClearApplicationData right after this.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // 遷移元画面IDを設定する
            dtaScrStt.TransitionParent = "DSAJS173";

            localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
        }

        /// <summary>
        /// QRチケットを配布するボタン押下時の画面状態を設定する
        /// </summary>
        private void SetDtaScrSttDistributionQRTicketProccessing()
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // 遷移元画面IDを設定する
            dtaScrStt.TransitionParent = "DSAJS173";

            localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
        }

        /// <summary>
        /// カレンダー登録時のエラーコード連番を設定する
        /// </summary>
        public void SetDtaScrSttAddEventToCalendar()
        {
            // Public so the calendar error callback can store error number 8029 before the message
            // appears.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // エラーコード連番を設定
            dtaScrStt.ErrCodeRenban = "8029";

            localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
        }

        /// <summary>
        /// 予約キー情報を設定する
        /// </summary>
        /// <param name="dtaScrStt">DtaScrStt</param>
        /// <returns>編集後のDtaScrSttインスタンス</returns>
        private DtaScrStt SetDataForReservation(DtaScrStt dtaScrStt)
        {
            // Copies the first receipt's key into DtaScrStt. Key kind "1" uses the PNR and "3"
            // uses the advance number. For example, business "2", reservation "0", mode "8" gives
            // the PNR with kind "1"; business "2", reservation "1", mode "5" gives the advance
            // number with kind "3". With no receipt, the state is returned unchanged.
            DtaRRInfo dtaRRInfo = localDataStore.GetDataStore<DtaRRInfo>();

            // 受領書情報が作成されていること
            if (dtaRRInfo.Rrinfo == null || dtaRRInfo.Rrinfo.ReceiptInfo == null || dtaRRInfo.Rrinfo.ReceiptInfo.Length == 0)
            {
                // An absent or empty receipt list leaves the key fields as they were, so the next
                // screen sees the previous key values.
                return dtaScrStt;
            }

            // 受領書情報より、先頭を取り出す
            var receiptInfo = dtaRRInfo.Rrinfo.ReceiptInfo.First();

            switch (dtaScrStt.BusinessKbn)
            {
                case "1":
                    if (dtaScrStt.ReservationKbn == "0")
                    {
                        dtaScrStt.YoyakuKeyInfo = receiptInfo.PnrReference;

                        // 予約キー区分　1：予約番号
                        dtaScrStt.YoyakuKeyInfoKbn = "1";

                        dtaScrStt.DateOfUse = receiptInfo.DateOfUse;
                    }
                    else if (dtaScrStt.ReservationKbn == "1" &&
                             dtaScrStt.OperationMode == "1")
                    {
                        dtaScrStt.YoyakuKeyInfo = receiptInfo.ReservedInAdvanceNumber;

                        // 予約キー区分 3：受付番号
                        dtaScrStt.YoyakuKeyInfoKbn = "3";

                        dtaScrStt.DateOfUse = receiptInfo.DateOfUse;
                    }
                    break;

                // Business 2 reservation "0" fills the key only in modes "5" and "8". Other modes
                // fall through with the key unchanged.
                case "2":
                    if (dtaScrStt.ReservationKbn == "0")
                    {
                        if (dtaScrStt.OperationMode == "5" ||
                            dtaScrStt.OperationMode == "8")
                        {
                            dtaScrStt.YoyakuKeyInfo = receiptInfo.PnrReference;

                            // 予約キー区分　1：予約番号
                            dtaScrStt.YoyakuKeyInfoKbn = "1";
                            dtaScrStt.DateOfUse = receiptInfo.DateOfUse;
                        }
                    }
                    else if (dtaScrStt.ReservationKbn == "1" &&
                             dtaScrStt.OperationMode == "5")
                    {
                        dtaScrStt.YoyakuKeyInfo = receiptInfo.ReservedInAdvanceNumber;

                        // 予約キー区分 3：受付番号
                        dtaScrStt.YoyakuKeyInfoKbn = "3";
                        dtaScrStt.DateOfUse = receiptInfo.DateOfUse;
                    }
                    break;

                case "3":
                    if (dtaScrStt.ReservationKbn == "1" &&
                        dtaScrStt.OperationMode == "5")
                    {
                        // Business 3 advance-reservation payment is keyed by the PNR (kind "1"),
                        // even though its reservation code is "1".
                        dtaScrStt.YoyakuKeyInfo = receiptInfo.PnrReference;

                        // 予約キー区分 1：予約番号
                        dtaScrStt.YoyakuKeyInfoKbn = "1";
                        dtaScrStt.DateOfUse = receiptInfo.DateOfUse;
                    }
                    break;
            }

            return dtaScrStt;
        }

        /// <summary>
        /// QRチケット配布機能ポップアップ表示状態をDtaBaifstに設定する
        /// </summary>
        private void SetDtaBaifst()
        {
            // Sets the QR-distribution flag to "1" and, for a record never registered, uses the
            // server date as UpdateTime. It then recomputes OtokyuNosSign before the settings API
            // sends the record.
            DtaBaifst dtaBaifst = localDataStore.GetDataStore<DtaBaifst>();
            //QRチケット配布機能ポップアップ表示状態=1：表示
            dtaBaifst.QrnoticeFlg = "1";
            if (string.IsNullOrEmpty(dtaBaifst.UpdateTime))
            {
                // 更新日時にはサーバ日付を使用する
                var svDtaDate = localDataStore.GetDataStore<DtaSVDate>();
                var updateTiem = svDtaDate.SvDate;
                dtaBaifst.UpdateTime = updateTiem;
            }

            var strBuilder = new StringBuilder();
            // The six number fields are joined in fixed order with no separator, skipping empty
            // ones. For example, OtokyuNo "X" and OtokyuNo2 "Y" give the hash of "XY".
            if (!string.IsNullOrEmpty(dtaBaifst.OtokyuNo))
            {
                strBuilder.Append(dtaBaifst.OtokyuNo);
            }
            if (!string.IsNullOrEmpty(dtaBaifst.OtokyuNo1))
            {
                strBuilder.Append(dtaBaifst.OtokyuNo1);
            }
            if (!string.IsNullOrEmpty(dtaBaifst.OtokyuNo2))
            {
                strBuilder.Append(dtaBaifst.OtokyuNo2);
            }
            if (!string.IsNullOrEmpty(dtaBaifst.OtokyuNo3))
            {
                strBuilder.Append(dtaBaifst.OtokyuNo3);
            }
            if (!string.IsNullOrEmpty(dtaBaifst.OtokyuNo4))
            {
                strBuilder.Append(dtaBaifst.OtokyuNo4);
            }
            if (!string.IsNullOrEmpty(dtaBaifst.OtokyuNo5))
            {
                strBuilder.Append(dtaBaifst.OtokyuNo5);
            }
            // When every number is empty, the sign is an empty string instead of a hash of an
            // empty input.
            dtaBaifst.OtokyuNosSign = string.IsNullOrEmpty(strBuilder.ToString()) ? string.Empty : Functions.EncryptHash(strBuilder.ToString());
            localDataStore.SetDataStore<DtaBaifst>(dtaBaifst);
        }

        /// <summary>
        /// DtaRFInfoは払い戻しに必要なオブジェクトで、その値を詰め直す
        /// </summary>
        private void SetDtaRFInfo()
        {
            // Rebuilds the refund rows from the refund result. There is one KoHaraInfo per
            // process, with the process number, direction and, when present, the two point values.
            // KojoFlg is reset to null first.
            DtaRFInfo rFInfo = localDataStore.GetDataStore<DtaRFInfo>();
            DtaRfrslt rfrslt = localDataStore.GetDataStore<DtaRfrslt>();

            // 控除フラグを初期化
            rFInfo.KojoFlg = null;

            List<KoHaraInfo> koHaraInfos = new List<KoHaraInfo>();
            if (rfrslt.Processes != null)
            {
                foreach (var ralf in rfrslt.Processes)
                {
                    KoHaraInfo ko = new KoHaraInfo();
                    ko.haraiKoteiNo = ralf.HaraiKoteNo;
                    ko.HaraiOfukuKbn = ralf.HaraiOfukuKbn;
                    if (ralf.UsePoints != null)
                    {
                        UsePoints usePoints = new UsePoints();
                        usePoints.KoteRiyoPoint = ralf.UsePoints.KoteRiyoPoint;
                        usePoints.KoteiHaraiTesuPoint = ralf.UsePoints.KoteiHaraiTesuPoint;
                        ko.UsePoints = usePoints;
                    }
                    koHaraInfos.Add(ko);
                }
            }
            // A null Processes list still gives an empty array, not null.
            rFInfo.KoharaInfos = koHaraInfos.ToArray();
            localDataStore.SetDataStore<DtaRFInfo>(rFInfo);
        }

        /// <summary>
        /// プッシュ通知許可時の操作ログ
        /// </summary>
        private void SetOperationLogAllowPushNotificationProcessing()
        {
            // Replaces the whole DtcIfdata with a new instance holding only this log, so no
            // earlier result stays in the interface data.
            DtcIfdata dtcIfdata = new DtcIfdata();
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtaBaifst dtaBaifst = localDataStore.GetDataStore<DtaBaifst>();

            // 操作ログ
            OperationLog operationLog = new OperationLog();
            // 開始日時
            operationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");

            // 遷移元画面名  DTASCRSTT.TransitionParent
            operationLog.PrevScreenName = dtaScrStt.TransitionParent;

            // 画面名：　「DSAJS173」
            operationLog.ScreenName = "DSAJS173";

            // 遷移先画面名：　表示画面のまま
            operationLog.NextScreenName = "DSAJS173";

            // 操作名：「プッシュ通知を許可するボタン押下」
            operationLog.OperationName = OPE_LOG_BTN_ALLOW_PUSH_NOTIFICATION;

            // 変数名：「プッシュ通知を許可する」
            operationLog.Param01 = OPE_LOG_BTN_NAME_ALLOW_PUSH_NOTIFICATION;

            // 変数名：QRﾁｹｯﾄ配布機能ﾎﾟｯﾌﾟｱｯﾌﾟ表示状態
            operationLog.Param02 = dtaBaifst.QrnoticeFlg;

            // 変数名：プッシュ通知許可判定
            bool allowedNotification = DependencyService.Get<INotificationPermission>().AllowedNotificationPermission();
            // The two permission results are stored with bool.ToString, so the log holds "True" or
            // "False".
            operationLog.Param03 = allowedNotification.ToString();

            // 変数名：バックグラウンド位置情報許可判定
            bool allowedLocation = DependencyService.Get<ILocationPermission>().AllowedBackgroundLocationPermission();
            operationLog.Param04 = allowedLocation.ToString();

            dtcIfdata.OperationLog = operationLog;

            localDataStore.SetDataStore<DtcIfdata>(dtcIfdata);
        }

        /// <summary>
        /// 操作ログの共通内容を設定する
        /// </summary>
        /// <param name="operationLog">操作ログ</param>
        /// <returns>共通設定後の操作ログ</returns>
        private OperationLog SetOperationLogComonn(OperationLog operationLog)
        {
            // Fills the fields shared by the button logs: the current time with milliseconds, the
            // previous screen from DtaScrStt, and this screen's id. Each caller then adds the
            // destination and button text.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // 開始日時
            operationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");

            // 遷移元画面名  DTASCRSTT.TransitionParent
            operationLog.PrevScreenName = dtaScrStt.TransitionParent;

            // 画面名：　「DSAJS173」
            operationLog.ScreenName = "DSAJS173";

            return operationLog;
        }

        /// <summary>
        /// 申込みボタン押下時の操作ログ
        /// </summary>
        private void SetOperationLogConfirmProcessing()
        {
            // Written before SetDtaScrSttConfirmProcessing changes TransitionParent, so
            // PrevScreenName still holds the screen this one was reached from.
            DtcIfdata dtcIfdata = new DtcIfdata();

            // 操作ログ
            OperationLog operationLog = new OperationLog();
            operationLog = SetOperationLogComonn(operationLog);

            // 遷移先画面名　DSAJS201
            operationLog.NextScreenName = "DSAJS201";

            // 操作名：　申込内容を確認するﾎﾞﾀﾝ押下
            operationLog.OperationName = OPE_LOG_BTN_CONFIRM;

            // 変数名　申込内容を確認する
            operationLog.Param01 = OPE_LOG_BTN_NAME_CONFIRM;

            dtcIfdata.OperationLog = operationLog;

            localDataStore.SetDataStore<DtcIfdata>(dtcIfdata);
        }

        /// <summary>
        /// ホームに戻るボタン押下時の操作ログ
        /// </summary>
        private void SetOperationLogBackToHomeProcessing()
        {
            // Also runs before the transition parent is overwritten, for the same reason as the
            // confirm log.
            DtcIfdata dtcIfdata = new DtcIfdata();

            // 操作ログ
            OperationLog operationLog = new OperationLog();
            operationLog = SetOperationLogComonn(operationLog);

            // 遷移先画面名：　DSAJS005
            operationLog.NextScreenName = "DSAJS005";

            // 操作名：　ホームに戻るﾎﾞﾀﾝ押下
            operationLog.OperationName = OPE_LOG_BTN_BACK_TO_HOME;

            // 変数名：「ホームに戻る」
            operationLog.Param01 = OPE_LOG_BTN_NAME_BACK_TO_HOME;

            dtcIfdata.OperationLog = operationLog;

            localDataStore.SetDataStore<DtcIfdata>(dtcIfdata);
        }

        /// <summary>
        /// QRチケットを配布するボタン押下時の操作ログ
        /// </summary>
        private void SetOperationLogDistributionQRCodeProcessing()
        {
            // Logs the move to DSAJS601 before the screen state is updated and the distribution
            // screen opens.
            DtcIfdata dtcIfdata = new DtcIfdata();

            // 操作ログ
            OperationLog operationLog = new OperationLog();
            operationLog = SetOperationLogComonn(operationLog);

            // 遷移先画面名：　DSAJS601
            operationLog.NextScreenName = "DSAJS601";

            // 操作名：　QRﾁｹｯﾄ配布するﾎﾞﾀﾝ押下
            operationLog.OperationName = OPE_LOG_BTN_DISTRIBUTION_QR_TICKET;

            // 変数名　QRﾁｹｯﾄ配布する
            operationLog.Param01 = OPE_LOG_BTN_NAME_DISTRIBUTION_QR_TICKET;

            dtcIfdata.OperationLog = operationLog;

            localDataStore.SetDataStore<DtcIfdata>(dtcIfdata);
        }

        /// <summary>
        /// 予約取消しに渡すDtaCCInfoのオブジェクトの値を詰め直す
        /// </summary>
        private void SetDtaCCInfo()
        {
            // Builds the cancellation list. For reservation "1" it holds one entry with the
            // reservation details' JiukeNo; for any other code it is empty.
            DtaCCInfo cInfoCancellation = localDataStore.GetDataStore<DtaCCInfo>();
            DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtaNadtil nadtil = localDataStore.GetDataStore<DtaNadtil>();

            List<CCInfo> cCInfo = new List<CCInfo>();
            CCInfo cInfo = new CCInfo();
            if (scrStt.ReservationKbn == "1")
            {
                cInfo.JiUkeNo = nadtil.JiukeNo;
                cCInfo.Add(cInfo);
            }

            cInfoCancellation.Ccinfos = cCInfo.ToArray();
            localDataStore.SetDataStore<DtaCCInfo>(cInfoCancellation);
        }

        /// <summary>
        /// 支払い関連APIの呼出し用の情報を設定する
        /// </summary>
        private void SetDtaRLInfoForCallAPI404(string opCode)
        {
            // Sets the op code and one date per route or reservation. Business 1 with mode 1, or
            // business 2 in mode 5 or 8 with ride change "1", use the search route departure
            // dates. For example, two routes give two entries. Business 2 in mode 5 or 8 with ride
            // change "2", or any business 3, use the reservation details. Any other state sends an
            // empty list.
            var dtrIfdata = localDataStore.GetDataStore<DtaRLInfo>();
            var scrStt = localDataStore.GetDataStore<DtaScrStt>();

            // 引数の操作コードを設定する
            dtrIfdata.OpCode = opCode;

            List<DateOfUseInfo> dateOfUse = new List<DateOfUseInfo>();
            // 業務区分＝1且つ運用モード＝1、または業務区分＝2且つ運用モード＝5・8且つ乗車変更区分＝1の場合
            if ((scrStt.BusinessKbn == "1" &&
                 scrStt.OperationMode == "1") ||
                (scrStt.BusinessKbn == "2" &&
                 (scrStt.OperationMode == "5" ||
                  scrStt.OperationMode == "8") &&
                 scrStt.JoshahenkoKbn == "1"))
            {
                var rsRute = localDataStore.GetDataStore<DtaRSRute>();
                if (rsRute.RouteInfos != null && rsRute.RouteInfos.Length > 0)
                {
                    foreach (var dtaRsrsseceet in rsRute.RouteInfos)
                    {
                        dateOfUse.Add(new DateOfUseInfo
                        {
                            DateOfUse = dtaRsrsseceet.DepartYYMMDD
                        });
                    }
                }
            }
            // 業務区分＝2且つ運用モード＝5・8且つ乗車変更区分＝2、または業務区分＝3の場合
            else if ((scrStt.BusinessKbn == "2" &&
                      (scrStt.OperationMode == "5" ||
                       scrStt.OperationMode == "8") &&
                      scrStt.JoshahenkoKbn == "2") ||
                     scrStt.BusinessKbn == "3")
            {
                var nadtil = localDataStore.GetDataStore<DtaNadtil>();
                if (nadtil.Reservations != null && nadtil.Reservations.Length > 0)
                {
                    foreach (var nadtilReservation in nadtil.Reservations)
                    {
                        dateOfUse.Add(new DateOfUseInfo
                        {
                            DateOfUse = Functions.StringToDateTime(nadtilReservation.DateTimeOfUse).ToString("yyyyMMdd")
                        });
                    }
                }
            }
            dtrIfdata.DateOfUseInfo = dateOfUse.ToArray();
            localDataStore.SetDataStore<DtaRLInfo>(dtrIfdata);
        }

        /// <summary>
        /// 座席変更APIの呼出し用の情報を設定する
        /// </summary>
        private void SetDtaRLInfoForCallAPI422(string opCode)
        {
            // The seat change sends one date per search route, whatever the business codes.
            var dtrIfdata = localDataStore.GetDataStore<DtaRLInfo>();
            var rsRute = localDataStore.GetDataStore<DtaRSRute>();
            // 引数の操作コードを設定する
            dtrIfdata.OpCode = opCode;

            List<DateOfUseInfo> dateOfUse = new List<DateOfUseInfo>();

            if (rsRute.RouteInfos != null && rsRute.RouteInfos.Length > 0)
            {
                foreach (var dtaRSRuteSeceet in rsRute.RouteInfos)
                {
                    dateOfUse.Add(new DateOfUseInfo
                    {
                        DateOfUse = dtaRSRuteSeceet.DepartYYMMDD
                    });
                }
            }
            dtrIfdata.DateOfUseInfo = dateOfUse.ToArray();
            localDataStore.SetDataStore<DtaRLInfo>(dtrIfdata);
        }

        /// <summary>
        /// 払いもどしAPIの呼出し用の情報を設定する
        /// </summary>
        private void SetDtaRLInfoForCallAPI423()
        {
            // The refund always uses op code 1502 and one date per reservation in the details.
            // With no reservations the list is empty.
            var dtrIfdata = localDataStore.GetDataStore<DtaRLInfo>();
            var nadtil = localDataStore.GetDataStore<DtaNadtil>();

            // 操作コードを設定する
            dtrIfdata.OpCode = "1502";

            List<DateOfUseInfo> dateOfUse = new List<DateOfUseInfo>();
            if (nadtil.Reservations != null && nadtil.Reservations.Length > 0)
            {
                foreach (var nadti in nadtil.Reservations)
                {
                    dateOfUse.Add(new DateOfUseInfo
                    {
                        DateOfUse = Functions.StringToDateTime(nadti.DateTimeOfUse).ToString("yyyyMMdd")
                    });
                }
            }

            dtrIfdata.DateOfUseInfo = dateOfUse.ToArray();
            localDataStore.SetDataStore<DtaRLInfo>(dtrIfdata);
        }

        /// <summary>
        /// 予約取消しAPIの呼出し用の情報を設定する
        /// </summary>
        private void SetDtaRLInfoForCallAPI424()
        {
            // Cancellation only sets op code 1403. DateOfUseInfo keeps whatever value it already
            // held.
            var dtrIfdata = localDataStore.GetDataStore<DtaRLInfo>();

            // 操作コードを設定する
            dtrIfdata.OpCode = "1403";

            localDataStore.SetDataStore<DtaRLInfo>(dtrIfdata);
        }

        /// <summary>
        /// カレンダーポップアップ向けの受領書データを編集する
        /// </summary>
        private void SetDtuComownCommon()
        {
            // 予約情報より予約番号取得
            DtuComown dtuComown = this.localDataStore.GetDataStore<DtuComown>();
            // The calendar title reads the booking number from the receipt built by SetDtaRRInfo,
            // so this runs after the API callback filled DtaRRInfo.
            DtaRRInfo dtaRrInfo = this.localDataStore.GetDataStore<DtaRRInfo>();
            dtuComown.YoyakuNo = dtaRrInfo.Rrinfo?.ReservationInfo?.ReservedNumber;


            // 経路ループ
            List<Reservation> reservation = new List<Reservation>();
            foreach (RSRsltRouteInfo routeInfo in this.localDataStore.GetDataStore<DtaRSRslt>().RouteInfos)
            {
                // A route with at least one train gets train sections. Any other route, including
                // a null entry, gets the single ticket-only section.
                if (routeInfo != null
                    && routeInfo.StrainCnt >= 1)
                {
                    reservation.Add(this.SetDtuComown(routeInfo.OfukuKbn));
                }
                else
                {
                    reservation.Add(SetDtuComownJyousyankeNomi(routeInfo.OfukuKbn));
                }
            }
            dtuComown.Reservations = reservation.ToArray();
            this.localDataStore.SetDataStore<DtuComown>(dtuComown);
        }

        /// <summary>
        /// カレンダーポップアップ向けの受領書データを編集する
        /// </summary>
        private Reservation SetDtuComown(string ofukuKbn)
        {
            // Builds the calendar reservation for one direction. Only sections marked as trains
            // (STrainsKbn "1") are kept. Train number and facility come from the route store for
            // new bookings without ride change "2", and from the reservation details otherwise.
            // Seats come from the matching HcTrain in the search results.
            DtaScrStt dtaScrStt = this.localDataStore.GetDataStore<DtaScrStt>();

            DtaRSRslt dtaRSRslt = localDataStore.GetDataStore<DtaRSRslt>();
            DtaRSRute dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            Reservation reservation = new Reservation();

            if (dtaRSRslt.RouteInfos != null)
            {
                // 該当する往復区分の経路情報
                RSRsltRouteInfo rSRsltRouteInfo = dtaRSRslt.RouteInfos.FirstOrDefault(x => x.OfukuKbn == ofukuKbn);
                RouteInfo routeInfo = null;
                if (dtaRSRute.RouteInfos != null)
                {
                    routeInfo = dtaRSRute.RouteInfos.FirstOrDefault(item => item.OfukuKbn == rSRsltRouteInfo.OfukuKbn);
                }

                reservation.OfukuKbn = rSRsltRouteInfo.OfukuKbn;

                // 旅客数情報がある場合
                if (dtaRSRslt.NumOfPassengers != null)
                {
                    reservation.NumOfPassengers = new NumOfPassengers();
                    reservation.NumOfPassengers.AdultCnt = dtaRSRslt.NumOfPassengers.AdultCnt;
                    reservation.NumOfPassengers.ChildCnt = dtaRSRslt.NumOfPassengers.ChildCnt;
                }

                // 区間情報がある場合
                if (rSRsltRouteInfo.Sections != null)
                {
                    List<Section> sections = new List<Section>();

                    // 区間件数ループ
                    foreach (var rSRsltSection in rSRsltRouteInfo.Sections)
                    {
                        // 特急区分判定
                        if (rSRsltSection.STrainsKbn == "1")
                        {
                            // 列車情報
                            RSRsltHcTrain rSRsltHcTrain = null;
                            if (rSRsltRouteInfo.HcTrain != null)
                            {
                                // A train entry matches only when both its start and end line
                                // numbers equal the section's line number, so trains spanning
                                // several lines are not matched here.
                                rSRsltHcTrain = rSRsltRouteInfo.HcTrain.FirstOrDefault(item => item.RosenNoS == rSRsltSection.RosenNo && item.RosenNoE == rSRsltSection.RosenNo);
                            }


                            // カレンダー向け区間情報
                            Section section = new Section();

                            section.RosenNo = rSRsltSection.RosenNo;
                            section.TrainMei = rSRsltSection.RosenTrainName;
                            section.DepartEki = rSRsltSection.DepartEki;
                            section.ArrivalEki = rSRsltSection.ArrivalEki;
                            section.DateTimeOfUse = rSRsltSection.DepartYYMMDD + rSRsltSection.DepartTHHMM;
                            // An arrival clock earlier than departure means the train arrives
                            // after midnight. For example, departing 2330 and arriving 0115
                            // compares 2330 > 115, so the arrival date is the next day.
                            if ((Functions.ToInt(rSRsltSection.DepartTHHMM) > Functions.ToInt(rSRsltSection.ArrivalTHHMM)))
                            {
                                section.DateTimeOfArrival = Functions.StringToDateTime(rSRsltSection.DepartYYMMDD).AddDays(1).ToString("yyyyMMdd") + rSRsltSection.ArrivalTHHMM;
                            }
                            else
                            {
                                section.DateTimeOfArrival = rSRsltSection.DepartYYMMDD + rSRsltSection.ArrivalTHHMM;
                            }
                            // 列車情報
                            section.Train = new Train();

                            // Train and Facility are always created, even when empty, so the
                            // calendar title code can read Facility.SetsubiSbt without a null
                            // check.
                            section.Facility = new Facility();

                            // 予約区分＝0且つ乗車変更区分≠2で経路情報がある場合
                            if (dtaScrStt.ReservationKbn == "0"
                                && dtaScrStt.JoshahenkoKbn != "2"
                                && routeInfo != null)
                            {
                                // 経路区間
                                RSRuteSection rSRuteSection = null;
                                if (routeInfo != null && routeInfo.Sections != null)
                                {
                                    rSRuteSection = routeInfo.Sections.FirstOrDefault(item => item.RosenNo == rSRsltSection.RosenNo);
                                }
                                // 列車番号
                                if (rSRuteSection != null
                                   && rSRuteSection.HcTrain != null
                                   && rSRuteSection.HcTrain.Train != null)
                                {
                                    section.Train.TrainNo = rSRuteSection.HcTrain.Train.TrainNo;
                                }

                                // 設備情報
                                RSRuteFacility facility = null;
                                // 座席要求情報判定
                                if (rSRuteSection != null
                                   && rSRuteSection.HcTrain != null
                                   && rSRuteSection.HcTrain.SeatRequest != null
                                   && rSRuteSection.HcTrain.SeatRequest.Facility != null
                                   && !string.IsNullOrEmpty(rSRuteSection.HcTrain.SeatRequest.Facility.SetsubiSbt))
                                {
                                    // A seat request with a non-empty facility type wins.
                                    // Otherwise the first seat selection's facility is used; with
                                    // neither, the facility stays empty.
                                    facility = rSRuteSection.HcTrain.SeatRequest.Facility;
                                }
                                else if (rSRuteSection != null
                                        && rSRuteSection.HcTrain != null
                                        && rSRuteSection.HcTrain.SeatSelection != null
                                        && rSRuteSection.HcTrain.SeatSelection.Length > 0
                                        && rSRuteSection.HcTrain.SeatSelection.First().Facility != null
                                        && !string.IsNullOrEmpty(rSRuteSection.HcTrain.SeatSelection.First().Facility.SetsubiSbt))
                                {
                                    facility = rSRuteSection.HcTrain.SeatSelection.First().Facility;
                                }

                                if (facility != null)
                                {
                                    section.Facility.SetsubiSbt = facility.SetsubiSbt;
                                    section.Facility.KinKitu = facility.Kinkitu;
                                    section.Facility.GoshaSkbt = facility.GoshaSkbt;
                                    section.Facility.KosituFutai = facility.KosituFutai;
                                    section.Facility.GcSkbt = facility.GcSkbt;
                                }
                            }
                            // 上記以外
                            else
                            {
                                // 予約詳細の予約情報
                                NADtilReservation nADtilReservation = null;
                                NADtilSection nADtilSection = null;
                                if (dtaNadtil.Reservations != null)
                                {
                                    // Reservation details are matched by both the wish number and
                                    // the direction, then the section by line number.
                                    nADtilReservation =
                                    dtaNadtil.Reservations.FirstOrDefault(i =>
                                        i.KiboNo == dtaNadtil.KiboNo && i.OfukuKbn == rSRsltRouteInfo.OfukuKbn);
                                }


                                // 予約詳細の区間情報
                                if (nADtilReservation != null && nADtilReservation.Sections != null)
                                {
                                    nADtilSection = nADtilReservation.Sections.FirstOrDefault(i => i.RosenNo == rSRsltSection.RosenNo);
                                }

                                // 列車番号
                                if (nADtilSection != null && nADtilSection.Train != null)
                                {
                                    section.Train.TrainNo = nADtilSection.Train.TrainNo;
                                }

                                // 設備情報
                                if (nADtilSection != null && nADtilSection.Facility != null)
                                {
                                    section.Facility.SetsubiSbt = nADtilSection.Facility.SetsubiSbt;

                                    section.Facility.KinKitu = nADtilSection.Facility.KinKitu;

                                    section.Facility.GoshaSkbt = nADtilSection.Facility.GoshaSkbt;

                                    section.Facility.KosituFutai = nADtilSection.Facility.KosituFutai;

                                    section.Facility.GcSkbt = nADtilSection.Facility.GcSkbt;
                                }
                            }

                            // 座席情報
                            if (rSRsltHcTrain != null && rSRsltHcTrain.Seats != null)
                            {
                                // Seats are filled only when a matching train with seat data
                                // exists. Otherwise the section has no seats and the calendar
                                // title lists none.
                                section.ZoHyoji = rSRsltHcTrain.ZoHyoji;

                                List<Seat> seat = new List<Seat>();
                                seat = GetRSRsltSeatList(rSRsltHcTrain);
                                section.Seats = seat.ToArray();
                            }
                            sections.Add(section);
                        }
                    }
                    reservation.Sections = sections.ToArray();
                }
            }
            return reservation;
        }

        /// <summary>
        /// 座席情報リストを取得する
        /// </summary>
        /// <param name="rSRsltHcTrain">列車情報</param>
        /// <returns>座席情報リスト</returns>
        private List<Seat> GetRSRsltSeatList(RSRsltHcTrain rSRsltHcTrain)
        {
            // Expands each seat row into one Seat per non-empty column, in order A to F, all with
            // the train's car number. For example, block 7 with ZasekiA and ZasekiC set gives 7A
            // then 7C.
            List<Seat> seats = new List<Seat>();

            // 座席情報件数ループ
            foreach (var rSRsltSeat in rSRsltHcTrain.Seats)
            {
                // 列ごとに座席が設定されている場合のみ追加
                if (!string.IsNullOrEmpty(rSRsltSeat.ZasekiA))
                {
                    seats.Add(new Seat
                    {
                        GsNo = rSRsltHcTrain.GsNo,
                        BlockNo = rSRsltSeat.BlockNo,
                        Retsu = ZASEKI_A
                    });
                }
                if (!string.IsNullOrEmpty(rSRsltSeat.ZasekiB))
                {
                    seats.Add(new Seat
                    {
                        GsNo = rSRsltHcTrain.GsNo,
                        BlockNo = rSRsltSeat.BlockNo,
                        Retsu = ZASEKI_B
                    });
                }
                if (!string.IsNullOrEmpty(rSRsltSeat.ZasekiC))
                {
                    seats.Add(new Seat
                    {
                        GsNo = rSRsltHcTrain.GsNo,
                        BlockNo = rSRsltSeat.BlockNo,
                        Retsu = ZASEKI_C
                    });
                }
                if (!string.IsNullOrEmpty(rSRsltSeat.ZasekiD))
                {
                    seats.Add(new Seat
                    {
                        GsNo = rSRsltHcTrain.GsNo,
                        BlockNo = rSRsltSeat.BlockNo,
                        Retsu = ZASEKI_D
                    });
                }
                if (!string.IsNullOrEmpty(rSRsltSeat.ZasekiE))
                {
                    seats.Add(new Seat
                    {
                        GsNo = rSRsltHcTrain.GsNo,
                        BlockNo = rSRsltSeat.BlockNo,
                        Retsu = ZASEKI_E
                    });
                }
                if (!string.IsNullOrEmpty(rSRsltSeat.ZasekiF))
                {
                    seats.Add(new Seat
                    {
                        GsNo = rSRsltHcTrain.GsNo,
                        BlockNo = rSRsltSeat.BlockNo,
                        Retsu = ZASEKI_F
                    });
                }
            }
            return seats;
        }

        /// <summary>
        /// カレンダーポップアップ向けの受領書データを編集する
        /// （列車情報無しの場合）
        /// </summary>
        /// <param name="ofukuKbn">往復区分</param>
        /// <returns>受領書データ</returns>
        public Reservation SetDtuComownJyousyankeNomi(string ofukuKbn)
        {
            // Builds one section for a direction with no train. Stations and times come from the
            // route store for new bookings without ride change "2", and from the reservation
            // details otherwise.
            DtaScrStt dtaScrStt = this.localDataStore.GetDataStore<DtaScrStt>();

            DtaRSRslt dtaRSRslt = localDataStore.GetDataStore<DtaRSRslt>();
            DtaRSRute dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();

            Reservation reservation = new Reservation();

            if (dtaRSRslt.RouteInfos != null)
            {
                // 該当する往復区分の経路情報
                RSRsltRouteInfo rSRsltRouteInfo = dtaRSRslt.RouteInfos.FirstOrDefault(x => x.OfukuKbn == ofukuKbn);
                RouteInfo routeInfo = null;
                if (dtaRSRute.RouteInfos != null)
                {
                    routeInfo = dtaRSRute.RouteInfos.FirstOrDefault(item => item.OfukuKbn == rSRsltRouteInfo.OfukuKbn);
                }
                reservation.OfukuKbn = rSRsltRouteInfo.OfukuKbn;

                // 旅客数情報がある場合
                if (dtaRSRslt.NumOfPassengers != null)
                {
                    reservation.NumOfPassengers = new NumOfPassengers();
                    reservation.NumOfPassengers.AdultCnt = dtaRSRslt.NumOfPassengers.AdultCnt;
                    reservation.NumOfPassengers.ChildCnt = dtaRSRslt.NumOfPassengers.ChildCnt;
                }

                List<Section> sections = new List<Section>();
                // 区間情報1件目
                Section nextSection = new Section();

                // 経路の先頭の切符
                RSRuteTicket rsRuteTicketLast = null;
                // Holds the route's first ticket. It supplies the guide station names for a return
                // trip that has its own ticket.
                if (routeInfo?.Tickets != null && routeInfo.Tickets.Length > 0)
                {
                    rsRuteTicketLast = routeInfo.Tickets.First();
                }

                // 予約区分＝0且つ乗車変更区分≠2で経路情報がある場合
                if (dtaScrStt.ReservationKbn == "0"
                    && dtaScrStt.JoshahenkoKbn != "2"
                    && routeInfo != null)
                {
                    // 復路の場合
                    if (routeInfo != null && ofukuKbn == "2")
                    {
                        // 往路の先頭の切符
                        RSRuteTicket ouroTicket = null;
                        RouteInfo ouroRouteInfo = dtaRSRute.RouteInfos?.FirstOrDefault(x => x.OfukuKbn == "1");
                        if (ouroRouteInfo?.Tickets != null && ouroRouteInfo != null && ouroRouteInfo.Tickets.Length > 0)
                        {
                            ouroTicket = ouroRouteInfo.Tickets.First();
                        }

                        // When the outbound ticket has JoshaSbt "2", the return section shows that
                        // ticket's stations swapped. An outbound A to B is shown as B to A for the
                        // return.
                        if (ouroTicket?.JoshaSbt == "2")
                        {
                            // 往路の切符の発着を入れ替えて設定
                            nextSection.DepartEki = ouroTicket.ArriveGuideDsp;
                            nextSection.ArrivalEki = ouroTicket.DepartGuideDsp;
                        }
                        else
                        {
                            // 発案内駅名、着案内駅名
                            nextSection.DepartEki = rsRuteTicketLast?.DepartGuideDsp;
                            nextSection.ArrivalEki = rsRuteTicketLast?.ArriveGuideDsp;
                        }
                    }
                    else
                    {
                        // Outbound sections use the route's own departure and arrival station
                        // names instead of the ticket guide names.
                        nextSection.DepartEki = routeInfo.DepartEki;
                        nextSection.ArrivalEki = routeInfo.ArrivalEki;
                    }

                    // 利用日時
                    nextSection.DateTimeOfUse = routeInfo.DepartYYMMDD + routeInfo.departTHHMM;
                    // 到着日時
                    if ((Functions.ToInt(routeInfo.departTHHMM) > Functions.ToInt(routeInfo.ArrivalTHHMM)))
                    {
                        nextSection.DateTimeOfArrival = Functions.StringToDateTime(routeInfo.DepartYYMMDD).AddDays(1).ToString("yyyyMMdd") + routeInfo.ArrivalTHHMM;
                    }
                    else
                    {
                        nextSection.DateTimeOfArrival = routeInfo.DepartYYMMDD + routeInfo.ArrivalTHHMM;
                    }
                }
                // 上記以外は予約詳細から取得する
                else
                {
                    DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
                    NADtilReservation nADtilReservation = dtaNadtil.Reservations?.FirstOrDefault(x => x.OfukuKbn == ofukuKbn);
                    NADtilTicket nADtilTicket;

                    // The details branch repeats the swap rule. When the outbound first ticket's
                    // JoushaKenSbt is "2", the return shows that ticket's arrival station as
                    // departure and its departure station as arrival.
                    if (ofukuKbn == "2"
                        && dtaNadtil.Reservations?.FirstOrDefault(x => x.OfukuKbn == "1").Tickets?.FirstOrDefault().JoushaKenSbt == "2")
                    {
                        // 往路の切符の発着を入れ替えて設定
                        nADtilTicket = dtaNadtil.Reservations?.FirstOrDefault(x => x.OfukuKbn == "1").Tickets.First();
                        nextSection.DepartEki = nADtilTicket?.ArrivalEki;
                        nextSection.ArrivalEki = nADtilTicket?.DepartEki;
                    }
                    else
                    {
                        nADtilTicket = nADtilReservation?.Tickets?.First();
                        nextSection.DepartEki = nADtilTicket?.DepartEki;
                        nextSection.ArrivalEki = nADtilTicket?.ArrivalEki;
                    }

                    // Times are copied as the details store holds them, with no midnight
                    // adjustment.
                    nextSection.DateTimeOfUse = nADtilReservation?.DateTimeOfUse;
                    nextSection.DateTimeOfArrival = nADtilReservation?.DateTimeOfArrival;
                }

                sections.Add(nextSection);
                reservation.Sections = sections.ToArray();
            }

            return reservation;
        }

        /// <summary>
        /// 支払詳細の受付番号を更新する
        /// </summary>
        public void UpdateDtaPYDtil()
        {
            // Copies DtaRLInfo's first receipt number into the payment details. It overwrites the
            // first existing receipt's UkeNo, or creates a one-element array when there are none.
            // Without receipt info nothing changes, but the store is still saved.
            var dtaPYDtil = this.localDataStore.GetDataStore<DtaPYDtil>();
            DtaRLInfo dtaRL = localDataStore.GetDataStore<DtaRLInfo>();

            ReceiptInfo receiptInfo = null;
            if (dtaRL.ReceiptInfo != null && dtaRL.ReceiptInfo.Length > 0)
            {
                receiptInfo = dtaRL.ReceiptInfo.First();
            }

            // 受領書データがある場合
            if (dtaPYDtil.Receipts != null && dtaPYDtil.Receipts.Length > 0)
            {
                // 受領書情報判定
                if (receiptInfo != null)
                {
                    // 受領書番号を設定
                    dtaPYDtil.Receipts.First().UkeNo = receiptInfo.ReceiptNumber;
                }
            }
            else
            {
                // 受領書情報判定
                if (receiptInfo != null)
                {
                    // 受領書番号を設定
                    dtaPYDtil.Receipts = new Receipt[] { new Receipt { UkeNo = receiptInfo.ReceiptNumber } };
                }
            }

            localDataStore.SetDataStore<DtaPYDtil>(dtaPYDtil);
        }

        /// <summary>
        /// DtaScreenデータストアに保存
        /// </summary>
        private void SetDtaScreen()
        {
            // A new DtaScreen replaces the stored one. Only the previous screen and this screen's
            // id are set before each payment call.
            DtaScreen dtaScreen = new DtaScreen();
            dtaScreen.PrevScreenId = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;
            dtaScreen.IfExecSscreenId = "DSAJS173";
            localDataStore.SetDataStore<DtaScreen>(dtaScreen);
        }

        /// <summary>
        /// 予約番号表示のフォーマットを返す
        /// </summary>
        /// <returns>フォーマット文言</returns>
        public string GetReservationNumberFormat()
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // Bookings with reservation "0", and all business 3 flows, show the "予約番号：E{0}" form;
            // any other state shows "受付番号：{0}". For example, a new purchase shows "予約番号：E"
            // followed by the number.
            if (dtaScrStt.ReservationKbn == "0" ||
                dtaScrStt.BusinessKbn == "3")
            {
                return RESERVATION_NUMBER_FORMAT1;
            }
            else
            {
                return RESERVATION_NUMBER_FORMAT2;
            }
        }

        /// <summary>
        /// 予約番号を返す
        /// </summary>
        /// <returns>文言</returns>
        public string GetTextReservationNumberFromReservedNumber()
        {
            DtaRRInfo dtaRRInfo = localDataStore.GetDataStore<DtaRRInfo>();
            // Returns the booking number stored by SetDtaRRInfo, or an empty string when no
            // reservation info was built.
            if (dtaRRInfo.Rrinfo?.ReservationInfo != null)
            {
                return dtaRRInfo.Rrinfo.ReservationInfo.ReservedNumber;
            }

            return string.Empty;
        }

        /// <summary>
        /// 受付番号を返す
        /// </summary>
        /// <returns>文言</returns>
        public string GetTextReservationNumberFromReservedInAdvanceNumber()
        {
            DtaRRInfo dtaRRInfo = localDataStore.GetDataStore<DtaRRInfo>();
            // Returns the first receipt's advance number, or an empty string when the list is
            // absent or empty.
            if (dtaRRInfo.Rrinfo?.ReceiptInfo == null || dtaRRInfo.Rrinfo?.ReceiptInfo?.Length == 0)
            {
                return string.Empty;
            }

            return dtaRRInfo.Rrinfo.ReceiptInfo.First().ReservedInAdvanceNumber;
        }

        /// <summary>
        /// 券面エリアで必要な文言を返す
        /// </summary>
        /// <returns>乗車券エリアEntity</returns>
        public TicketFrameEntity GetTicketFrameEntityFromDtaRSRute()
        {
            // DtaRSRute
            DtaRSRute dtaRSRute = this.localDataStore.GetDataStore<DtaRSRute>();
            // DtaRSRslt
            DtaRSRslt dtaRSRslt = this.localDataStore.GetDataStore<DtaRSRslt>();
            // Builds the ticket frame from the outbound first-choice route. When the round trip
            // code is "3" with mode "8", it uses the return route and its search result instead.
            TicketFrameEntity ticketFrameEntity = new TicketFrameEntity();

            // 往路
            RouteInfo routeInfo = dtaRSRute.RouteInfos?.FirstOrDefault(x => x.DesiredOrder == 1 && x.OfukuKbn == "1");
            RSRsltRouteInfo rSRsltRouteInfo = dtaRSRslt.RouteInfos?.FirstOrDefault(x => x.OfukuKbn == "1");
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // 往復区分＝3　且つ　運用モード＝8
            if (dtaScrStt.RoundTripKbn == "3" &&
                               dtaScrStt.OperationMode == "8")
            {
                // 復路
                routeInfo = dtaRSRute.RouteInfos?.FirstOrDefault(x => x.DesiredOrder == 1 && x.OfukuKbn == "2");
                rSRsltRouteInfo = dtaRSRslt.RouteInfos?.FirstOrDefault(x => x.OfukuKbn == "2");
            }

            // 列車情報がある場合
            if (rSRsltRouteInfo?.HcTrain != null && rSRsltRouteInfo.HcTrain.Length >= 1)
            {
                ticketFrameEntity.TextTicketingName = string.Empty;
            }
            else
            {
                //AppSettingsから乗車券名称（普通乗車券）を取得
                ticketFrameEntity.TextTicketingName = this.localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindBasicFareTicket");
            }

            // 予約区分＝1、業務区分＝1、運用モード＝1の場合
            if (dtaScrStt.ReservationKbn == "1" &&
                dtaScrStt.BusinessKbn == "1" &&
                dtaScrStt.OperationMode == "1")
            {
                // Business 1 reservations in mode "1" never show a ticket kind name, whatever the
                // trains.
                ticketFrameEntity.TextTicketingName = string.Empty;
            }

            // 1件目の切符より取得する
            ticketFrameEntity.TextStartStationName = routeInfo.Tickets.First().DepartGuideDsp;
            // Both stations come from the route's first ticket guide names, not from the route's
            // own station fields.
            ticketFrameEntity.TextEndStationName = routeInfo.Tickets.First().ArriveGuideDsp;
            ticketFrameEntity.BoardingDate = Functions.StringToDateTime(routeInfo.DepartYYMMDD);
            ticketFrameEntity.DepartureTime = Functions.StringToDateTime(routeInfo.departTHHMM);
            ticketFrameEntity.ArrivalTime = Functions.StringToDateTime(routeInfo.ArrivalTHHMM);
            return ticketFrameEntity;
        }

        /// <summary>
        /// 券面エリアで必要な文言を返す
        /// </summary>
        /// <returns>乗車券エリアEntity</returns>
        public TicketFrameEntity GetTicketFrameEntityFromDtaNadtil(NADtilReservation nADtilReservation)
        {
            TicketFrameEntity ticketFrameEntity = new TicketFrameEntity();

            // Any Sections array, even an empty one, counts as having trains and clears the ticket
            // kind name.
            if (nADtilReservation.Sections != null)
            {
                ticketFrameEntity.TextTicketingName = string.Empty;
            }
            else
            {
                ticketFrameEntity.TextTicketingName = this.localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindBasicFareTicket");
            }


            // 1件目のチケットより取得する
            ticketFrameEntity.TextStartStationName = nADtilReservation.Tickets.First().DepartEki;
            ticketFrameEntity.TextEndStationName = nADtilReservation.Tickets.First().ArrivalEki;
            ticketFrameEntity.BoardingDate = Functions.StringToDateTime(nADtilReservation.DateTimeOfUse);
            // Boarding date and departure time both come from the same use date-time string.
            ticketFrameEntity.DepartureTime = Functions.StringToDateTime(nADtilReservation.DateTimeOfUse);
            ticketFrameEntity.ArrivalTime = Functions.StringToDateTime(nADtilReservation.DateTimeOfArrival);
            return ticketFrameEntity;
        }

        /// <summary>
        ///  往路予約を取得
        /// </summary>
        /// <returns>往路予約</returns>
        public NADtilReservation GetNADtilReservationOuro()
        {
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            if (dtaNadtil.Reservations == null)
            {
                // Returns null when the details hold no reservations, and also when no outbound
                // one exists.
                return null;
            }

            return dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1");
        }

        /// <summary>
        /// 旅客数に応じて、QRチケット配布エリアを表示する
        /// </summary>
        /// <param name="qrTicketUseInformationAreaEntity">子画面EntityのQRチケット使用情報表示処理用Entity</param>
        /// <returns>制御されたQRチケット使用情報表示処理用Entity</returns>
        public QRTicketUseInformationAreaEntity SetQRDistributionAreaFromDtaRSRute(QRTicketUseInformationAreaEntity qrTicketUseInformationAreaEntity)
        {
            var dtaRSRute = this.localDataStore.GetDataStore<DtaRSRute>();

            // If NumOfPassengers is missing, both counts are null, the total is null and the
            // comparison is false, so the area stays hidden. For example, one adult and one child
            // total 2, so the area is shown as step 1.
            int? adultCount = dtaRSRute.NumOfPassengers?.AdultCnt;
            int? childCount = dtaRSRute.NumOfPassengers?.ChildCnt;
            int? total = adultCount + childCount;

            // 2人以上
            if (total >= 2)
            {
                // QRチケット配布ステップ領域テキスト;　ステップ１
                qrTicketUseInformationAreaEntity.TextQRDistributionAreaStep = STR_STEP_1;

                // QRチケット配布表示エリア表示判定
                qrTicketUseInformationAreaEntity.IsVisibleQRDistributionArea = true;
            }

            return qrTicketUseInformationAreaEntity;
        }

        /// <summary>
        /// 旅客数に応じて、QRチケット配布エリアを表示する
        /// </summary>
        /// <param name="qrTicketUseInformationAreaEntity">子画面EntityのQRチケット使用情報表示処理用Entity</param>
        /// <returns>制御されたQRチケット使用情報表示処理用Entity</returns>
        public QRTicketUseInformationAreaEntity SetQRDistributionAreaFromDtaNadtil(QRTicketUseInformationAreaEntity qrTicketUseInformationAreaEntity)
        {
            // Same rule as above, but counting the outbound reservation's passengers in the
            // reservation details.
            var nadtilReservationAdditionalEntity = this.localDataStore.GetDataStore<DtaNadtil>().Reservations.FirstOrDefault(x => x.OfukuKbn == "1");
            var numOfPassengers = nadtilReservationAdditionalEntity.NumOfPassengers;
            // 2人以上
            if (numOfPassengers.AdultCnt + numOfPassengers.ChildCnt >= 2)
            {
                // QRチケット配布ステップ領域テキスト;　ステップ１
                qrTicketUseInformationAreaEntity.TextQRDistributionAreaStep = STR_STEP_1;

                // QRチケット配布表示エリア表示判定
                qrTicketUseInformationAreaEntity.IsVisibleQRDistributionArea = true;
            }

            return qrTicketUseInformationAreaEntity;
        }

        /// <summary>
        /// 自動チェックインエリアの文言とステップを設定する
        /// </summary>
        /// <param name="qrTicketUseInformationAreaEntity">QRチケット使用情報表示処理用Entity</param>
        /// <returns>設定後のQRチケット使用情報表示処理用Entity</returns>
        public QRTicketUseInformationAreaEntity SetQRAutoCheckInArea(QRTicketUseInformationAreaEntity qrTicketUseInformationAreaEntity)
        {

            //案内文言を設定する
            qrTicketUseInformationAreaEntity.TextQRAutoCheckInAreaGuide = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020028");

            // Must run after one of the distribution setters. The check-in area becomes step 2
            // only when the distribution area was already made visible as step 1.
            if (qrTicketUseInformationAreaEntity.IsVisibleQRDistributionArea)
            {
                // QRチケット配布エリアが表示される場合;　ステップ２
                qrTicketUseInformationAreaEntity.TextQRAutoCheckInAreaStep = STR_STEP_2;
            }
            else
            {
                // QRチケット配布エリアが表示されない場合;　ステップ１
                qrTicketUseInformationAreaEntity.TextQRAutoCheckInAreaStep = STR_STEP_1;
            }

            return qrTicketUseInformationAreaEntity;
        }

        /// <summary>
        /// プッシュ通知を許可するボタンの活性状態を設定する
        /// </summary>
        /// <param name="qrTicketUseInformationAreaEntity">QRチケット使用情報表示処理用Entity</param>
        /// <returns>設定後のQRチケット使用情報表示処理用Entity</returns>
        public QRTicketUseInformationAreaEntity UpdateForPushNotificationBtn(QRTicketUseInformationAreaEntity qrTicketUseInformationAreaEntity)
        {
            // 既に通知を許可しているか
            var isAllowed = DependencyService.Get<INotificationPermission>().AllowedNotificationPermission();

            //QRチケット配布機能ポップアップ表示状態
            var qrNotice = this.localDataStore.GetDataStore<DtaBaifst>().QrnoticeFlg;

            // ボタンを非活性に設定
            if (qrNotice == "1" && isAllowed)
            {
                qrTicketUseInformationAreaEntity.IsEnabledBtnPushNotification = false;
            }
            else
            {
                qrTicketUseInformationAreaEntity.IsEnabledBtnPushNotification = true;
            }
            return qrTicketUseInformationAreaEntity;
        }

        /// <summary>
        /// 自動チェックインを利用するボタンの活性状態を設定する
        /// </summary>
        /// <param name="qrTicketUseInformationAreaEntity">QRチケット使用情報表示処理用Entity</param>
        /// <returns>設定後のQRチケット使用情報表示処理用Entity</returns>
        public QRTicketUseInformationAreaEntity UpdateForAutoCheckInBtn(QRTicketUseInformationAreaEntity qrTicketUseInformationAreaEntity)
        {
            // バックグラウンド位置情報が許可済みの場合はボタンを非活性に設定
            if (DependencyService.Get<ILocationPermission>().AllowedBackgroundLocationPermission())
            {
                qrTicketUseInformationAreaEntity.IsEnabledBtnAutoCheckIn = false;
            }
            else
            {
                qrTicketUseInformationAreaEntity.IsEnabledBtnAutoCheckIn = true;
            }
            return qrTicketUseInformationAreaEntity;
        }

        #endregion
    }
}
