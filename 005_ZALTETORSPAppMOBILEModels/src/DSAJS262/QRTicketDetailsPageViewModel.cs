/*
 * Drives a QR ticket reservation detail screen, holds its constant labels and codes, and chooses
 * the error dialog when one of its APIs fails. Loading runs as a chain of callbacks. The model
 * fetches the server business date, then the reservation detail, and the result leads to one of
 * three outcomes: an error page, the URL-encryption path toward a browser, or the ticket detail
 * display. Each model callback only passes an event name to ViewModelSelfEvent, and the names of
 * the load-time callback events equal the names of their handler methods here, such as
 * EVT_CallBackGetSvDateProcess. API failures reach BusinessErrorHandlingProcess, which picks the
 * button texts and return positions from four inputs: the error code, the API key, the parent
 * screen and flags kept in fields.
 */
using CommunityToolkit.Maui.Core.Extensions;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS262
{
    public partial class QRTicketDetailsPageViewModel : BusinessViewModel
    {

        /// <summary>
        /// Model that runs the API calls (BusinessInitializationProcessing,
        /// CallApiGetReservationDetail, CallApiGetUrlEncryption) and shows the activity indicator;
        /// each call takes a callback method from this class as its continuation.
        /// </summary>
        private QRTicketDetailsPageModel _modelInstance;

        /// <summary>
        /// CreateBrowserURL sets this to false on the load-time path and to true for any other
        /// event name. For AI-007 failures, BusinessErrorHandlingProcess reads it first and shows a
        /// close button with return position 4, then resets it so a later failure is routed by
        /// parent screen instead.
        /// </summary>
        private bool _ai007CallButtonEvent;

        private QRTicketDetailsPageEntity _entScreenData;

        /// <summary>
        /// Return position given to the retry button when AI-421 or AI-007 fails and the parent
        /// screen is DSAJS501 or DSAJS601; it differs from the small positions 0, 1, 4 and 6 used
        /// elsewhere in the handler.
        /// </summary>
        private const int PosID_DSAJS262_Retry_Send_AI_KEY_421 = 262421;

        /// <summary>
        /// When this flag or the next one is true, an AI-421 failure under any of the four handled
        /// error codes skips the parent-screen checks and offers the back-to-list button with
        /// position 428201.
        /// </summary>
        private bool _isChangeReservationDetailsClicked;

        private bool _isAdditionalPurchaseTicketClicked;

        /// <summary>
        /// Read states for push notification history, kept as the strings "0" and "1" rather than
        /// numbers.
        /// </summary>
        public const string Read_PushNotificationHistory_Not_Read = "0";
        public const string Read_PushNotificationHistory_Read = "1";

        //2.領収書発行ボタンを表示するか
        public const string CHECKCHANGEABLE_ALL_OK = "1";
        public const string CHECKCHANGEABLE_RETURN_OK = "2";
        public const string CHECKCHANGEABLE_PAYMENT_OK = "3";

        /// <summary>
        /// Status values kept as one-letter strings, so comparisons are ordinal string checks.
        /// </summary>
        public const string CHECK_UKE_STATUS_A = "A";
        public const string CHECK_UKE_STATUS_B = "B";
        public const string CHECK_UKE_STATUS_C = "C";

        //4.申込取消ボタンを表示するか
        public const string CHECK_CAN_CANCELED = "1";

        //4.払戻しボタンを表示するか
        public const string CHECK_REFUNDABLE = "1";

        /// <summary>
        /// "0" and "1" are both unsettled states, split by whether the deadline has passed; "2" is
        /// settled and "3" means no settlement applies.
        /// </summary>
        public const string KESSAI_STATE_UNSETTLED_BEFORE_DEADLINE = "0";   // 決済状態：未決済：期限内
        public const string KESSAI_STATE_UNSETTLED_OVERDUE_PAYMENT = "1";   // 決済状態：未決済：期限切れ
        public const string KESSAI_STATE_SETTLED = "2";                     // 決済状態：決済済
        public const string KESSAI_STATE_NON = "3";                         // 決済状態：なし

        /// <summary>
        /// Change-permission codes as strings "0" to "4": "0" allows a change before start, "1"
        /// forbids it, and "2" to "4" mark the further cases noted on each line.
        /// </summary>
        public const string CHANGE_AFTER_STARTING_USE_0 = "0"; //開始前の変更が可能である
        public const string CHANGE_AFTER_STARTING_USE_1 = "1"; //開始前の変更が不可である
        public const string CHANGE_AFTER_STARTING_USE_2 = "2"; //JRA予約、更新判断値がAかつ返品.払戻状態なし券あり
        public const string CHANGE_AFTER_STARTING_USE_3 = "3"; //発売日＜＝有効日判定日（明朝５時迄）
        public const string CHANGE_AFTER_STARTING_USE_4 = "4"; //開始後変更3

        /// <summary>
        /// Display codes for the additional-purchase button: "0" shows it and "4" hides it, while
        /// "2" and "3" are the date-based cases noted on their lines; the set has no "1".
        /// </summary>
        public const string ADDITIONAL_PURCHASE_TICKET_0 = "0"; //表示する
        public const string ADDITIONAL_PURCHASE_TICKET_2 = "2"; //発売日＜＝有効日判定日（明朝５時迄）
        public const string ADDITIONAL_PURCHASE_TICKET_3 = "3"; //出発駅座席時刻表示判定日を経過している
        public const string ADDITIONAL_PURCHASE_TICKET_4 = "4"; //表示しない

        /// <summary>
        /// NOT_AVAILABLE_1 and NOT_QR_AVAILABLE_1 below hold the same value "1" under two names, so
        /// a check against either matches the same code.
        /// </summary>
        public const string OUTBOUND_INBOUND_TICKET_VALID_AFTER_5 = "0"; // 往復取引時往路・復路券効力発生日後
        public const string NOT_AVAILABLE_1 = "1"; // エラー
        public const string NOT_QR_AVAILABLE_1 = "1"; // エラー

        public const int KIBONO_ZERO = 0;
        public const int KIBONO_FIRST = 1;
        public const int KIBONO_SECOND = 2;
        public const int KIBONO_THIRD = 3;

        public const string ZOHYOJI_KBN_ZOHYUJI_DEARU = "1"; //増表示が必要

        /// <summary>
        /// Ticket number length as an int; QR_TICKETNO_FORMAT further down joins five parts with
        /// hyphens.
        /// </summary>
        public const int TICKET_NUMBER_LENGTH = 22;

        /// <summary>
        /// Upper bound of four ticket information text entries.
        /// </summary>
        public const int TICKET_INFORMATION_TEXT_MAXNUM = 4;
        public const string KAITASHI_OFUKUKBN_1 = "1";// 取引IDと券面印字番号での購入
        public const string KAITASHI_OFUKUKBN_2 = "2";// 取引IDと乗車券便バーコードでの購入

        //操作ログ用文字列 
        public const string OPELOG_STR_REFUND_BUTTON = "払戻する（キャンセル）ボタン押下";
        /// <summary>
        /// Operation-log texts, one per screen button, plus bare labels for back and refund; any
        /// log search depends on these exact strings.
        /// </summary>
        public const string OPELOG_STR_CANCEL_BUTTON = "申込を取消するボタン押下";
        public const string OPELOG_STR_BACK_BUTTON = "戻るボタン押下";
        public const string OPELOG_STR_BACK = "戻る";
        public const string OPELOG_STR_CHANGE_RESERVATION_BUTTON = "申込内容を変更するボタン押下";
        public const string OPELOG_STR_BUY_OVERPASS_BUTTON = "買い足し券（乗車券）を購入するボタン押下";
        public const string OPELOG_STR_QR_TICKET_DISTRIBUTE_BUTTON = "QRチケットを表示・配布するボタン押下";
        public const string OPELOG_STR_SETTLEMENT_CHANGECREDITCARD_BUTTON = "決済する/決済用のクレジットカードを変更するボタン押下";
        public const string OPELOG_STR_CHANGECREDITCARD_BUTTON = "決済用のクレジットカードを変更するボタン押下";
        public const string OPELOG_STR_ISSUE_USAGE_SLIP_RECEIPT_BUTTON = "ご利用票兼領収書を発行するボタン押下";
        public const string OPELOG_STR_REFUND = "払戻する（キャンセル）";
        //画面遷移イベント
        public const string TITLE_ACQUISITION_POINT = "獲得ポイント";
        public const string TITLE_PAY_YOTEI = "お支払い予定額";
        //申込内容タイトル
        public const string RESERVATION_DETAIL_TITLE_ENTRY = "申込内容";
        /// <summary>
        /// Title variants for the detail section: entry, refund, cancel, reservation and advance
        /// reception.
        /// </summary>
        public const string RESERVATION_DETAIL_TITLE_REFOUND = "払戻内容";
        public const string RESERVATION_DETAIL_TITLE_CANCEL = "取消内容";
        public const string RESERVATION_DETAIL_TITLE_RESERVE = "予約内容";
        public const string RESERVATION_DETAIL_TITLE_ADVANCE_RECEPTION = "事前受付内容";

        /// <summary>
        /// Breakdown heading with points versus amount only.
        /// </summary>
        public const string DETAIL_TITLE_AMOUNT_AND_POINT = "料金・ポイント内訳";
        public const string DETAIL_TITLE_AMOUNT_ONLY = "料金内訳";

        public const string UNIT_YEN = "円";
        public const string UNIT_POINT = "pt";

        public const string HAKKEN_TEXT_QRTICKET = "Ｑチケ";

        //画面部品(区切り符)
        public const string SYMBOL_HYPHEN = "-";

        //画面部品(座席表示)
        public const string SEAT_GOSHA = "号車";
        public const string SEAT_BAN = "番";
        public const string SEAT_SEKI = "席";

        //画面部品(カレンダー登録)
        public const string CALENDAR_EKI = "駅";
        public const string CALENDAR_MIGI = "→";
        public const string CALENDAR_SLASH = "/";
        public const string CALENDAR_TEN = "、";

        //最終利用情報
        public const string LAST_USAGE_INFO_NYUUZYOU = "入場";
        public const string LAST_USAGE_INFO_SYUTUZYOU = "出場";
        public const string LAST_USAGE_INFO_MISIYOU = "未使用";
        public const string LAST_USAGE_INFO_EKI = "駅";
        public const string LAST_USAGE_INFO_OWN_EKI = "自駅出場";

        public const string POPUP_BUTTON_STR_BACK_DSAJS201 = "申込一覧画面に戻る";
        public const string POPUP_BUTTON_STR_BACK = "戻る";
        /// <summary>
        /// The embedded \n splits this button label over two lines.
        /// </summary>
        public const string POPUP_BUTTON_STR_GOTO_WEB = "えきねっとサイト\n(ブラウザ)へ遷移する";

        /// <summary>
        /// Return position for the back-to-list button in two cases: AI-428 failing with code -101,
        /// and AI-421 failing while either click flag is set.
        /// </summary>
        public const int QR_ISSUE_FOLLOW_CODE_BACK_TO_RESERVATION_LIST = 428201;
        /// <summary>
        /// Passed as both return positions to the COMERRB02 page when CheckNextProcess returns a
        /// message, so either button yields the same result code.
        /// </summary>
        public const int CODE_BACK_TO_RESERVATION_LIST = 201;
        public const string FORMAT_STR_PAYMENT_METHOD_HELP_REFUND = "払戻額の返金先";
        public const string FORMAT_STR_PAYMENT_METHOD_HELP = "お支払い方法";
        /// <summary>
        /// Status messages; only the one on the line after next has a format slot.
        /// </summary>
        public const string FORMAT_STR_STATUS_NOT_CHANGE = "オペレーター操作済みのため、変更操作はできません。";
        public const string FORMAT_STR_STATUS_ADVANCE_RECEPTION = "こちらのお申込みは事前受付中（未成立）です。";
        /// <summary>
        /// The {0} slot takes the choice number; for example, string.Format with 2 yields text
        /// containing "第2希望".
        /// </summary>
        public const string FORMAT_STR_STATUS_PLEASE_CHECK_RESERVATION = "事前受付（第{0}希望）の予約が成立しました。\n詳細は以下の申込内容をご確認ください。";
        public const string FORMAT_STR_STATUS_NOT_RESERVATION = "大変申し訳ございませんが、お申込いただいた列車は満席のため、ご用意できませんでした。";
        //吹き出し
        public const string FORMAT_STR_ATTENTION = "※ご購入いただく列車のみ表示をしています";

        public const string FORMAT_STR_CHANGE_CREDIT_CARD = "決済用のクレジットカードを変更する";
        public const string FORMAT_STR_CHANGE_RESERVATION = "申込内容を変更する";
        public const string FORMAT_STR_SETTLE_CREDIT_CARD_CHANGE = "決済する/決済用のクレジットカードを変更する";
        /// <summary>
        /// The \n breaks the refund label before the bracketed part.
        /// </summary>
        public const string FORMAT_STR_REFUND = "払戻する\n（キャンセル）";
        public const string FORMAT_STR_CANCEL = "申込を取消する";
        public const string FORMAT_STR_ISSUE_USAGE_SLIP_RECEIPT_BUTTON = "ご利用票兼領収書を発行する";
        public const string FORMAT_STR_BUY_OVERPASS = "買い足し券（乗車券）を購入する";
        public const string FORMAT_STR_QR_TICKET_DISTRIBUTE = "QRチケットを表示・配布する";
        //ダイヤログの文言
        public const string DSAJS262_DIALOG_YES = "はい";
        public const string DSAJS262_DIALOG_NO = "いいえ";
        public const string DSAJS262_DIALOG_CLOSE = "閉じる";
        public const string DSAJS262_DIALOG_OUTBOUND = "行き";
        public const string DSAJS262_DIALOG_INBOUND = "帰り";

        /// <summary>
        /// Texts for suspension and delay notices, plus a follow-up line that suggests reviewing
        /// the reservation.
        /// </summary>
        public const string FORMAT_STR_SUSPENSION_INFORMATION_BOLD = "お申込みされた経路に運休が発生している列車があります。";
        public const string FORMAT_STR_DELAY_INFORMATION_BOLD = "お申込みされた経路に含まれる列車で遅延が発生している可能性があります。";
        public const string FORMAT_STR_YUSO_INFORMATION_NONE = "運行情報をご確認のうえ、予約の変更をご検討ください。";

        /// <summary>
        /// Custom DateTime format: ddd renders the abbreviated day name for the current culture,
        /// and HH uses the 24-hour clock.
        /// </summary>
        public const string FORMAT_STR_PAYMENT_DEALINE_FORMAT = "M月d日(ddd)HH時mm分";
        /// <summary>
        /// The E prefix is part of the format; for example, string.Format with "123" gives
        /// "予約番号：E123".
        /// </summary>
        public const string FORMAT_STR_RESERVATION = "予約番号：E{0}";
        public const string FORMAT_STR_RECEPTION = "受付番号：{0}";
        /// <summary>
        /// Masking format: string.Format with "1234" gives "****1234", so only the passed part
        /// follows four asterisks.
        /// </summary>
        public const string FORMAT_STR_IC_CARD_ASTERISK = "****{0}";

        //最終利用情報
        public const string LAST_USAGE_INFO_DATETIME_FORMAT = "（yyyy年M月d日 HH:mm）";

        /// <summary>
        /// Five hyphen-joined parts; for example, "A", "B", "C", "D", "E" gives "A-B-C-D-E".
        /// </summary>
        public const string QR_TICKETNO_FORMAT = "{0}-{1}-{2}-{3}-{4}";

        //イベント名
        public const string EVT_CALLBACK_GET_SVDATE_PROCESS = "EVT_CallBackGetSvDateProcess"; //CallBack系
        /// <summary>
        /// Self-event names; the values of the load-time callback names equal the names of their
        /// handler methods in this class, and each model callback passes one of them to
        /// ViewModelSelfEvent.
        /// </summary>
        public const string EVT_CALLBACK_GET_URL_ENCRYPTION_PROCESS = "EVT_CallBackGetUrlEncryptionProcess";
        public const string EVT_CALLBACK_GET_URL_ENCRYPTION_BUTTON_PROCESS = "EVT_CallBackGetUrlEncryptionButtonProcess";
        public const string EVT_CALLBACK_GET_RESERVATION_DETAILS_PROCESS = "EVT_CallBackGetReservationDetailsProcess";
        public const string EVT_CALLBACK_QR_ISSUE_PROCESS = "EVT_CallBackQrIssueProcess";
        public const string EVT_SHARE_EVENT_CALLBACK_GET_RESERVATION_DETAILS_PROCESS = "EVT_Share_Event_CallBackGetReservationDetailsProcess";
        public const string EVT_CALL_GET_SVDATE_INIT_PROCESS = "EVT_CallGetSvDateInitProcess";
        /// <summary>
        /// Screen and button event names; each value matches a handler name such as
        /// BackButton_Clicked or Refund_Clicked.
        /// </summary>
        public const string EVT_BACK_BUTTON_PROCESS = "BackButton_Clicked"; //画面遷移系
        public const string EVT_PARAM_BTN_CHANGERESERVATIONDETAILS = "ChangeReservationDetails_Clicked"; //ボタン処理系
        public const string EVT_PARAM_BTN_SETTLEMENTCHANGECREDITCARD = "SettlementChangeCreditCard_Clicked";
        public const string EVT_PARAM_BTN_REFUND = "Refund_Clicked";
        public const string EVT_PARAM_BTN_ADDITIONALPURCHASETICKET = "AdditionalPurchaseTicket_Clicked";
        public const string EVT_PARAM_BTN_QRDISTRIBUTE = "QrCodeDistribute_Clicked";
        public const string EVT_PARAM_BTN_ADDEVENTTOCALENDAR = "AddEventToCalendar_Clicked";
        public const string EVT_PARAM_BTN_ISSUERECEIPT = "IssueReceipt_Clicked";
        public const string EVT_PARAM_BTN_OUTBOUND = "OutboundTab_Tapped";
        public const string EVT_PARAM_BTN_RETURNTRIP = "InboundTab_Tapped"; //ボタン処理系
        public const string EVT_PARAM_BTN_YUSOSHOGAIHELP = "BtnYusoshogaiHelp_Clicked";

        #region ***BusinessErrornDialogButton_Process
        /// <summary>
        /// Overrides the base handler for this screen's API failures. The outer switch picks the
        /// dialog method by error code: -101 uses BusinessErrornDialog_TimeOut, -91 _HighLoad, -92
        /// _HighLoadError and -1 BusinessErrornDialog_JRTicketServiceError, and any other code goes
        /// straight to the base handler. Inside, the API key and parent screen set the first
        /// button's text and position. The second button is the home label with position 1 in every
        /// dialog shown here. Combinations not listed fall back to the base handler and return.
        /// </summary>
        protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
        {
            // dtcIfdata is consulted only for code -1, where its Ans must equal "3" for the
            // screen-specific branches.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtcIfdata dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();
            string btntext = string.Empty;
            // Defaults only; every branch that reaches a dialog call overwrites both values first.
            int returnpos = 1;

            switch (aWebApiErrorCode)
            {
                case -101:
                    switch (aApiKey)
                    {
                        case "AI-006":

                            // With parent DSAJS201, the outcome depends on GetSyosaiSeniId. If it
                            // also returns "DSAJS201", the button shows the back-to-list text with
                            // position 0; otherwise the text is empty and the position is 1. A
                            // null store makes the getter return null, which takes the empty-text
                            // path.
                            if (dtaScrStt.TransitionParent == "DSAJS201")
                            {
                                btntext = (GetSyosaiSeniId() == "DSAJS201") ? POPUP_BUTTON_STR_BACK_DSAJS201 : string.Empty;
                                returnpos = (GetSyosaiSeniId() == "DSAJS201") ? 0 : 1;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS501" ||
                                     dtaScrStt.TransitionParent == "DSAJS601")
                            {
                                // For AI-006 the retry uses position 6, while the AI-421 and
                                // AI-007 retries below use PosID_DSAJS262_Retry_Send_AI_KEY_421.
                                btntext = "再試行";
                                returnpos = 6;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS203")
                            {
                                // DSAJS203 and DSAJS102 both return position 4 and differ only in
                                // the button text.
                                btntext = "変更内容選択画面に戻る";
                                returnpos = 4;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS102")
                            {
                                btntext = "検索条件入力画面に戻る";
                                returnpos = 4;
                            }
                            else
                            {
                                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                                return;
                            }
                            // The first button comes from the branch above; the home button always
                            // uses position 1.
                            base.BusinessErrornDialog_TimeOut(btntext, "ホーム画面に戻る", returnpos, 1);
                            break;
                        case "AI-421":

                            // The click flags take priority over the parent screen. With either
                            // flag set, AI-421 offers back-to-list with position 428201 whatever
                            // TransitionParent holds.
                            if (_isChangeReservationDetailsClicked || _isAdditionalPurchaseTicketClicked)
                            {
                                btntext = POPUP_BUTTON_STR_BACK_DSAJS201;
                                returnpos = QR_ISSUE_FOLLOW_CODE_BACK_TO_RESERVATION_LIST;
                                base.BusinessErrornDialog_TimeOut(btntext, "ホーム画面に戻る", returnpos, 1);
                                // This break leaves the switch on aApiKey, so the parent checks
                                // below are skipped and only one dialog is shown.
                                break;
                            }

                            if (dtaScrStt.TransitionParent == "DSAJS201")
                            {
                                btntext = (GetSyosaiSeniId() == "DSAJS201") ? POPUP_BUTTON_STR_BACK_DSAJS201 : string.Empty;
                                returnpos = (GetSyosaiSeniId() == "DSAJS201") ? 0 : 1;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS501" ||
                                     dtaScrStt.TransitionParent == "DSAJS601")
                            {
                                btntext = "再試行";
                                // Retry for AI-421 from DSAJS501 or DSAJS601 uses the
                                // screen-specific position 262421 instead of 6.
                                returnpos = PosID_DSAJS262_Retry_Send_AI_KEY_421;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS203")
                            {
                                btntext = "変更内容選択画面に戻る";
                                returnpos = 4;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS102")
                            {
                                btntext = "検索条件入力画面に戻る";
                                returnpos = 4;
                            }
                            else
                            {
                                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                                return;
                            }
                            base.BusinessErrornDialog_TimeOut(btntext, "ホーム画面に戻る", returnpos, 1);
                            break;
                        case "AI-007":
                            // The button-path flag is checked before the parent screen and is
                            // cleared here. A later AI-007 failure without a new button-driven
                            // CreateBrowserURL call is then routed by parent screen.
                            if (_ai007CallButtonEvent)
                            {
                                btntext = DSAJS262_DIALOG_CLOSE;
                                returnpos = 4;
                                _ai007CallButtonEvent = false;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS201")
                            {
                                btntext = (GetSyosaiSeniId() == "DSAJS201") ? POPUP_BUTTON_STR_BACK_DSAJS201 : string.Empty;
                                returnpos = (GetSyosaiSeniId() == "DSAJS201") ? 0 : 1;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS501" ||
                                    dtaScrStt.TransitionParent == "DSAJS601")
                            {
                                btntext = "再試行";
                                // AI-007 retries from DSAJS501 or DSAJS601 reuse the AI-421 retry
                                // position 262421.
                                returnpos = PosID_DSAJS262_Retry_Send_AI_KEY_421;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS203")
                            {
                                btntext = "変更内容選択画面に戻る";
                                returnpos = 4;
                            }
                            else
                            {
                                // Parents not listed here go to the base handler, including
                                // DSAJS102, which the AI-421 case does handle.
                                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                                return;
                            }
                            base.BusinessErrornDialog_TimeOut(btntext, "ホーム画面に戻る", returnpos, 1);
                            break;
                        // Under -101, AI-428 needs no screen checks and offers back-to-list with
                        // 428201. Under -91, -92 and -1, the same key shows a close button with
                        // position 4 instead.
                        case "AI-428":
                            btntext = POPUP_BUTTON_STR_BACK_DSAJS201;
                            returnpos = QR_ISSUE_FOLLOW_CODE_BACK_TO_RESERVATION_LIST;
                            base.BusinessErrornDialog_TimeOut(btntext, "ホーム画面に戻る", returnpos, 1);
                            break;
                        default:
                            base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                            break;
                    }
                    break;
                // For AI-421, -91 follows the -101 rules. AI-007 here handles only the button flag
                // and a DSAJS201 parent, and AI-006 has no case, so it reaches the base handler
                // through default.
                case -91:
                    switch (aApiKey)
                    {
                        case "AI-421":

                            if (_isChangeReservationDetailsClicked || _isAdditionalPurchaseTicketClicked)
                            {
                                btntext = POPUP_BUTTON_STR_BACK_DSAJS201;
                                returnpos = QR_ISSUE_FOLLOW_CODE_BACK_TO_RESERVATION_LIST;
                                base.BusinessErrornDialog_HighLoad(btntext, "ホーム画面に戻る", returnpos, 1);
                                break;
                            }

                            if (dtaScrStt.TransitionParent == "DSAJS201")
                            {
                                btntext = (GetSyosaiSeniId() == "DSAJS201") ? POPUP_BUTTON_STR_BACK_DSAJS201 : string.Empty;
                                returnpos = (GetSyosaiSeniId() == "DSAJS201") ? 0 : 1;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS501" ||
                                     dtaScrStt.TransitionParent == "DSAJS601")
                            {
                                btntext = "再試行";
                                returnpos = PosID_DSAJS262_Retry_Send_AI_KEY_421;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS203")
                            {
                                btntext = "変更内容選択画面に戻る";
                                returnpos = 4;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS102")
                            {
                                btntext = "検索条件入力画面に戻る";
                                returnpos = 4;
                            }
                            else
                            {
                                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                                return;
                            }
                            base.BusinessErrornDialog_HighLoad(btntext, "ホーム画面に戻る", returnpos, 1);
                            break;
                        case "AI-007":
                            if (_ai007CallButtonEvent)
                            {
                                btntext = DSAJS262_DIALOG_CLOSE;
                                returnpos = 4;
                                _ai007CallButtonEvent = false;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS201")
                            {
                                btntext = (GetSyosaiSeniId() == "DSAJS201") ? POPUP_BUTTON_STR_BACK_DSAJS201 : string.Empty;
                                returnpos = (GetSyosaiSeniId() == "DSAJS201") ? 0 : 1;
                            }
                            else
                            {
                                // Under this code, AI-007 from parents such as DSAJS501, DSAJS601
                                // or DSAJS203 goes to the base handler.
                                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                                return;
                            }
                            base.BusinessErrornDialog_HighLoad(btntext, "ホーム画面に戻る", returnpos, 1);
                            break;
                        case "AI-428":
                            btntext = DSAJS262_DIALOG_CLOSE;
                            returnpos = 4;
                            base.BusinessErrornDialog_HighLoad(btntext, "ホーム画面に戻る", returnpos, 1);
                            break;
                        default:
                            base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                            break;
                    }
                    break;

                // -92 repeats the -91 rules but shows BusinessErrornDialog_HighLoadError.
                case -92:
                    switch (aApiKey)
                    {
                        case "AI-421":

                            if (_isChangeReservationDetailsClicked || _isAdditionalPurchaseTicketClicked)
                            {
                                btntext = POPUP_BUTTON_STR_BACK_DSAJS201;
                                returnpos = QR_ISSUE_FOLLOW_CODE_BACK_TO_RESERVATION_LIST;
                                base.BusinessErrornDialog_HighLoadError(btntext, "ホーム画面に戻る", returnpos, 1);
                                break;
                            }

                            if (dtaScrStt.TransitionParent == "DSAJS201")
                            {
                                btntext = (GetSyosaiSeniId() == "DSAJS201") ? POPUP_BUTTON_STR_BACK_DSAJS201 : string.Empty;
                                returnpos = (GetSyosaiSeniId() == "DSAJS201") ? 0 : 1;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS501" ||
                                     dtaScrStt.TransitionParent == "DSAJS601")
                            {
                                btntext = "再試行";
                                returnpos = PosID_DSAJS262_Retry_Send_AI_KEY_421;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS203")
                            {
                                btntext = "変更内容選択画面に戻る";
                                returnpos = 4;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS102")
                            {
                                btntext = "検索条件入力画面に戻る";
                                returnpos = 4;
                            }
                            else
                            {
                                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                                return;
                            }
                            base.BusinessErrornDialog_HighLoadError(btntext, "ホーム画面に戻る", returnpos, 1);
                            break;
                        case "AI-007":
                            if (_ai007CallButtonEvent)
                            {
                                btntext = DSAJS262_DIALOG_CLOSE;
                                returnpos = 4;
                                _ai007CallButtonEvent = false;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS201")
                            {
                                btntext = (GetSyosaiSeniId() == "DSAJS201") ? POPUP_BUTTON_STR_BACK_DSAJS201 : string.Empty;
                                returnpos = (GetSyosaiSeniId() == "DSAJS201") ? 0 : 1;
                            }
                            else
                            {
                                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                                return;
                            }
                            base.BusinessErrornDialog_HighLoadError(btntext, "ホーム画面に戻る", returnpos, 1);
                            break;
                        case "AI-428":
                            btntext = DSAJS262_DIALOG_CLOSE;
                            returnpos = 4;
                            base.BusinessErrornDialog_HighLoadError(btntext, "ホーム画面に戻る", returnpos, 1);
                            break;
                        default:
                            base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                            break;
                    }
                    break;
                // -1 adds a condition: every parent-screen branch and the AI-007 flag branch also
                // require dtcIfdata.Ans == "3". For example, AI-421 with parent DSAJS203 and Ans
                // "2" matches no branch and reaches the base handler. The click-flag check and
                // AI-428 do not look at Ans.
                case -1:
                    switch (aApiKey)
                    {
                        case "AI-421":

                            if (_isChangeReservationDetailsClicked || _isAdditionalPurchaseTicketClicked)
                            {
                                btntext = POPUP_BUTTON_STR_BACK_DSAJS201;
                                returnpos = QR_ISSUE_FOLLOW_CODE_BACK_TO_RESERVATION_LIST;
                                base.BusinessErrornDialog_JRTicketServiceError(btntext, "ホーム画面に戻る", returnpos, 1);
                                break;
                            }

                            if (dtaScrStt.TransitionParent == "DSAJS201" && dtcIfdata.Ans == "3")
                            {
                                btntext = (GetSyosaiSeniId() == "DSAJS201") ? POPUP_BUTTON_STR_BACK_DSAJS201 : string.Empty;
                                returnpos = (GetSyosaiSeniId() == "DSAJS201") ? 0 : 1;
                            }
                            else if ((dtaScrStt.TransitionParent == "DSAJS501" ||
                                      dtaScrStt.TransitionParent == "DSAJS601") && dtcIfdata.Ans == "3")
                            {
                                btntext = "再試行";
                                returnpos = PosID_DSAJS262_Retry_Send_AI_KEY_421;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS203" && dtcIfdata.Ans == "3")
                            {
                                btntext = "変更内容選択画面に戻る";
                                returnpos = 4;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS102" && dtcIfdata.Ans == "3")
                            {
                                btntext = "検索条件入力画面に戻る";
                                returnpos = 4;
                            }
                            else
                            {
                                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                                return;
                            }
                            base.BusinessErrornDialog_JRTicketServiceError(btntext, "ホーム画面に戻る", returnpos, 1);
                            break;
                        case "AI-007":
                            // If the flag is true but Ans is not "3", the flag stays set and the
                            // base handler runs, since the DSAJS201 branch needs Ans "3" as well.
                            if (_ai007CallButtonEvent && dtcIfdata.Ans == "3")
                            {
                                btntext = DSAJS262_DIALOG_CLOSE;
                                returnpos = 4;
                                _ai007CallButtonEvent = false;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS201" && dtcIfdata.Ans == "3")
                            {
                                btntext = (GetSyosaiSeniId() == "DSAJS201") ? POPUP_BUTTON_STR_BACK_DSAJS201 : string.Empty;
                                returnpos = (GetSyosaiSeniId() == "DSAJS201") ? 0 : 1;
                            }
                            else
                            {
                                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                                return;
                            }
                            base.BusinessErrornDialog_JRTicketServiceError(btntext, "ホーム画面に戻る", returnpos, 1);
                            break;
                        case "AI-428":
                            btntext = DSAJS262_DIALOG_CLOSE;
                            returnpos = 4;
                            base.BusinessErrornDialog_JRTicketServiceError(btntext, "ホーム画面に戻る", returnpos, 1);
                            break;
                        default:
                            base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                            break;
                    }
                    break;
                default:
                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    break;
            }
        }
        #endregion

        #region EVT_CallGetSvDateInitProcess
        /// <summary>
        /// First step of loading: shows the activity indicator, then asks the model for the server
        /// business date with CallBackGetServerBusinessDateProcessing as the continuation.
        /// </summary>
        private async Task EVT_CallGetSvDateInitProcess()
        {
            ///サーバー初期値取得API送信パラメータ設定
            ///===============================================================
            this._modelInstance.DoShowPopUpActivityIndicator();

            // The model call is not awaited; the result arrives through the callback, and the
            // one-millisecond delay below only gives the async method something to await.
            _modelInstance.BusinessInitializationProcessing(
                CallBackGetServerBusinessDateProcessing);
            ///---------------------------------------------------------------

            await Task.Delay(1);
        }
        #endregion

        #region CallBackGetServerBusinessDateProcessing
        /// <summary>
        /// Continuation handed to the model; it raises EVT_CALLBACK_GET_SVDATE_PROCESS, whose value
        /// equals the name of EVT_CallBackGetSvDateProcess, the next step of the chain.
        /// </summary>
        private void CallBackGetServerBusinessDateProcessing()
        {
            ///サーバー初期値取得API送信パラメータ設定
            ///===============================================================
            base.ViewModelSelfEvent(EVT_CALLBACK_GET_SVDATE_PROCESS);
            ///---------------------------------------------------------------
        }
        #endregion

        #region EVT_CallBackGetSvDateProcess
        /// <summary>
        /// Second step: runs UpdateDtaRLInfoReservationInfoForCheckInUse and then requests the
        /// reservation detail, so that update finishes before the request starts. The chain
        /// continues in CallBackGetReservationDetailsProcessing.
        /// </summary>
        private async Task EVT_CallBackGetSvDateProcess()
        {

            ///サーバー初期値取得API受信パラメータ設定
            ///===============================================================
            UpdateDtaRLInfoReservationInfoForCheckInUse();
            ///---------------------------------------------------------------

            _modelInstance.CallApiGetReservationDetail(CallBackGetReservationDetailsProcessing);

            await Task.Delay(1);
        }
        #endregion

        #region CallBackGetUrlEncryptionProcessing
        /// <summary>
        /// Continuation for the load-time URL encryption; its event is handled by
        /// EVT_CallBackGetUrlEncryptionProcess.
        /// </summary>
        private void CallBackGetUrlEncryptionProcessing()
        {
            base.ViewModelSelfEvent(EVT_CALLBACK_GET_URL_ENCRYPTION_PROCESS);
        }
        #endregion

        #region CallBackGetUrlEncryptionButtonProcessing
        /// <summary>
        /// Continuation for the button-driven URL encryption; its handler uses comment 020014 and 4
        /// where the load-time one uses 018082 and 0.
        /// </summary>
        private void CallBackGetUrlEncryptionButtonProcessing()
        {
            base.ViewModelSelfEvent(EVT_CALLBACK_GET_URL_ENCRYPTION_BUTTON_PROCESS);
        }
        #endregion

        #region CallBackGetReservationDetailsProcessing
        /// <summary>
        /// Continuation of CallApiGetReservationDetail. Its event is handled by
        /// EVT_CallBackGetReservationDetailsProcess, which chooses between the error page, the
        /// browser path and the detail display.
        /// </summary>
        private void CallBackGetReservationDetailsProcessing()
        {
            base.ViewModelSelfEvent(EVT_CALLBACK_GET_RESERVATION_DETAILS_PROCESS);
        }
        #endregion

        #region CallBackQrIssueIfProcessing
        /// <summary>
        /// Same forwarding pattern for the QR issue callback.
        /// </summary>
        private void CallBackQrIssueIfProcessing()
        {
            base.ViewModelSelfEvent(EVT_CALLBACK_QR_ISSUE_PROCESS);
        }
        #endregion

        #region ShareEventCallBackGetReservationDetailsProcess
        /// <summary>
        /// Same forwarding pattern for the shared reservation-detail event name.
        /// </summary>
        private void ShareEventCallBackGetReservationDetailsProcess()
        {
            base.ViewModelSelfEvent(EVT_SHARE_EVENT_CALLBACK_GET_RESERVATION_DETAILS_PROCESS);
        }

        #region EVT_CallBackGetUrlEncryptionProcess
        /// <summary>
        /// Shows the COMERRB00 confirmation page with comment 018082, a go-to-browser button and a
        /// back button, and passes the URL from DtaEncrypt.ResponseUrl. It differs from the button
        /// variant only in the comment id and the fourth numeric argument (0 here, 4 there).
        /// </summary>
        private async Task EVT_CallBackGetUrlEncryptionProcess()
        {
            await this.navigationService.CommonErrorConfirmationPage(
                    this.ShowSystemAlertDialog,
                    "COMERRB00",
                    this,
                    localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018082"),
                    this.MessageIdGeneratorCode()
                    ,
                    POPUP_BUTTON_STR_GOTO_WEB,
                    POPUP_BUTTON_STR_BACK,
                    3,
                    0,
                    "",
                    1,
                    GetUrl()
                );

            await Task.Delay(1);
        }
        #endregion

        #region EVT_CallBackGetUrlEncryptionButtonProcess
        private async Task EVT_CallBackGetUrlEncryptionButtonProcess()
        {
            await this.navigationService.CommonErrorConfirmationPage(
                    this.ShowSystemAlertDialog,
                    "COMERRB00",
                    this,
                    localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020014"),
                    this.MessageIdGeneratorCode()
                    ,
                    POPUP_BUTTON_STR_GOTO_WEB,
                    POPUP_BUTTON_STR_BACK,
                    3,
                    4,
                    "",
                    1,
                    GetUrl()
                );

            await Task.Delay(1);
        }
        #endregion

        #region EVT_CallBackGetReservationDetailsProcess
        /// <summary>
        /// Third step. A non-empty message from CheckNextProcess means no reservation rows, so the
        /// COMERRB02 page is shown and the method returns. Otherwise CheckNotAvailableAppProcess
        /// decides: false leads to the browser path through CreateBrowserURL, and true leads to
        /// ShowTicketDetailsScreen.
        /// </summary>
        private async Task EVT_CallBackGetReservationDetailsProcess()
        {

            string msg = CheckNextProcess();
            if (msg != string.Empty)
            {
                // With SyosaiSeniId "DSAJS201", both buttons show the back-to-list text; in every
                // other case, including a null store, both show the home text. Both buttons also
                // share position 201.
                var buttonName = GetSyosaiSeniId() == "DSAJS201" ? POPUP_BUTTON_STR_BACK_DSAJS201 : "ホーム画面に戻る";
                await this.navigationService.CommonErrorConfirmationPage(
                this.ShowSystemAlertDialog,
                "COMERRB02",
                this,
                msg,
                this.MessageIdGeneratorCode()
                ,
                buttonName,
                buttonName,
                CODE_BACK_TO_RESERVATION_LIST,
                CODE_BACK_TO_RESERVATION_LIST,
                "",
                0,
                ""
            );
                // Returns before the availability check, so no ticket data is shown for an empty
                // reservation list.
                return;
            }

            if (!CheckNotAvailableAppProcess())
            {
                // Passing this handler's own event name makes CreateBrowserURL take the load-time
                // path, which clears _ai007CallButtonEvent.
                CreateBrowserURL(EVT_CALLBACK_GET_RESERVATION_DETAILS_PROCESS);// サーバー応答のURLをチェック、ブラウザを起動すべきかを判断、ブラウザ起動すべきばいい
                return;
            }
            else
            {
                ShowTicketDetailsScreen();
            }

            await Task.Delay(1);
        }
        #endregion

        /// <summary>
        /// サーバー応答のURLをチェック、ブラウザを起動すべきかを判断
        /// </summary>
        public void CreateBrowserURL(string aEventName)
        {
            // SetDtaEncrypt runs before either API call. The event name then picks the path. The
            // reservation-detail name gives the load-time dialog and a false flag. Any other name,
            // such as a button event, sets the flag to true and uses the button-time dialog.
            SetDtaEncrypt();

            if (aEventName == EVT_CALLBACK_GET_RESERVATION_DETAILS_PROCESS)
            {
                _ai007CallButtonEvent = false;
                //ブラウザ起動
                _modelInstance.CallApiGetUrlEncryption(CallBackGetUrlEncryptionProcessing);
            }
            else
            {
                // Set before the API call, so any error handling that follows already reads true.
                _ai007CallButtonEvent = true;
                _modelInstance.CallApiGetUrlEncryption(CallBackGetUrlEncryptionButtonProcessing);
            }
        }

        /// <summary>
        /// Reads the UrlSettings entry named DSAJS202-IF-GuideWeb and splits its Paramter. Every
        /// "?" and "&amp;" is removed first, then the text is split on the literal "={}". For
        /// example, "?a={}&amp;b={}" becomes "a={}b={}" and then ["a", "b", ""]; the trailing empty
        /// string stays because StringSplitOptions.None keeps empty entries. If no entry has that
        /// name, FirstOrDefault returns null and reading Paramter throws.
        /// </summary>
        private List<string> SplitString()
        {
            //Web取引識別値(AI-007)のUrl取得
            var commonUrl = localDataStore.GetDataStore<DtcMdparam>().UrlSettings.Where(x => x.Name == "DSAJS202-IF-GuideWeb").FirstOrDefault();
            //Web取引識別値URLのパラメータを取得
            List<string> splitHead = new List<string>();
            //URL始めの区切り文字
            string[] separators = new string[] { "={}" };

            //headerの "?" "&"を除けてからSplit
            string[] parts = commonUrl.Paramter.Replace("?", "").Replace("&", "").Split(separators, StringSplitOptions.None);
            splitHead.AddRange(parts);

            return splitHead;
        }

        /// <summary>
        /// Returns the parent screen id, or null when the DtaScrStt store is null.
        /// </summary>
        public string GetDtaScrSttTransitionParent()
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            return dtaScrStt?.TransitionParent;
        }

        /// <summary>
        /// Null-tolerant read of SyosaiSeniId; callers compare the result with "DSAJS201", so null
        /// counts as not equal.
        /// </summary>
        private string GetSyosaiSeniId()
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            return dtaScrStt?.SyosaiSeniId;
        }

        /// <summary>
        /// Reads ResponseUrl from the DtaEncrypt store each time it is called.
        /// </summary>
        private string GetUrl()
        {
            return localDataStore.GetDataStore<DtaEncrypt>().ResponseUrl;
        }

        //　QR払戻画面表示有無チェック
        public string CheckNextProcess()
        {
            // An empty string means continue; the caller treats any other value as the error text.
            var returnMsg = string.Empty;
            var reservationDetail = localDataStore.GetDataStore<DtaNadtil>();

            // Three cases count as no reservations: a null store, a null Reservations array and an
            // empty array. With one or more entries, the method returns the empty string and does
            // nothing else.
            if (reservationDetail is null || reservationDetail.Reservations == null || reservationDetail.Reservations.Length < 1)
            {
                // Runs only on the no-reservation path, before the message is fetched.
                SetDtaScrSttCheckNextProcess();
                returnMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018080");
            }

            return returnMsg;
        }

        #endregion
    }
}
