/*
 * Runs the start-up checks and API error handling for a subscription confirmation screen. The
 * start sequence fetches the server business date, checks that the business, operation-mode and
 * reservation codes agree, and fetches membership information. It then skips ahead, shows a
 * deadline error, checks a member number, or calls one judgment API chosen by business code. Each
 * model call gets a small callback that raises a self event whose string matches the next step's
 * method name, so control moves as a chain of callbacks. Steps share state through localDataStore,
 * mainly DtaScrStt for screen and mode codes and DtcIfdata for the last API result.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.Message;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using Microsoft.Maui.Graphics;
using Color = Microsoft.Maui.Graphics.Color;
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172
{
    /// <summary>
    /// QR申込確認画面のViewModel
    /// </summary>
    public partial class QRConfirmSubscriptionPageViewModel : BusinessViewModel
    {
        // POSID定義
        private const int POSID_DSAJS172_RETRY_SEND_AI_KEY_306 = 172306; // 再試行

        #region  操作ログ定義
        // 操作ログ - 申込内容変更
        public const string OPE_LOG_CHANGE_SEAT_EVENT = "座席を変更するボタン押下";
        public const string OPE_LOG_CHANGE_SEAT_TEXT = "座席を変更する";
        public const string OPE_LOG_CHANGE_APPLICATION_EVENT = "申込内容を変更するボタン押下";
        public const string OPE_LOG_CHANGE_APPLICATION_TEXT = "申込内容を変更する";
        public const string OPE_LOG_DELETE_APPLICATION_EVENT = "申込内容を削除するボタン押下";
        public const string OPE_LOG_DELETE_APPLICATION_TEXT = "申込内容を削除する";
        public const string OPE_LOG_ADD_APPLICATION_EVENT = "申込を追加するボタン押下";
        public const string OPE_LOG_ADD_APPLICATION_TEXT = "申込を追加する";
        public const string OPE_LOG_CONFIRM_APPLICATION_EVENT = "この内容で確定するボタン押下";
        public const string OPE_LOG_CONFIRM_APPLICATION_TEXT = "この内容で確定する";
        public const string OPE_LOG_CANCEL_APPLICATION_EVENT = "申込をキャンセルするボタン押下";
        public const string OPE_LOG_CANCEL_APPLICATION_TEXT = "申込をキャンセルする";
        public const string OPE_LOG_BACK_PREVIOUS_SCREEN_EVENT = "前の画面に戻るボタン押下";
        public const string OPE_LOG_BACK_PREVIOUS_SCREEN_TEXT = "前の画面に戻る";
        #endregion

        #region  操作ログパラメータ
        // 操作ログ - 申込内容変更
        public const string ADD_APPLICATION_CLICKED_PARAMETER = "AddApplicationClicked";
        public const string CHANGE_APPLICATION_CLICKED_PARAMETER = "ChangeApplicationClicked";
        public const string DELETE_APPLICATION_CLICKED_PARAMETER = "DeleteApplicationClicked";
        public const string CANCEL_APPLICATION_CLICKED_PARAMETER = "CancelApplicationClicked";
        public const string CONFIRM_APPLICATION_CLICKED_PARAMETER = "ConfirmApplicationClicked";
        public const string BACK_PREVIOUS_SCREEN_CLICKED_PARAMETER = "BackPreviousScreenClicked";

        // 操作ログ - 申込確認
        public const string HELP_SECURITY_CODE_CLICKED_PARAMETER = "HelpSecurityCodeClicked";
        public const string HOPE_TAB1_CLICKED_PARAMETER = "HopeTab1Clicked";
        public const string HOPE_TAB2_CLICKED_PARAMETER = "HopeTab2Clicked";
        public const string HOPE_TAB3_CLICKED_PARAMETER = "HopeTab3Clicked";
        public const string CHANGE_SEAT_CLICKED_PARAMETER = "ChangeSeatClicked";
        public const string EXPAND_DETAIL_POINT_CLICKED_PARAMETER = "ExpandDetailPointClicked";
        public const string SECURITY_CODE_UNFOCUSED_PARAMETER = "SecurityCodeUnfocused";

        // 注意事項のヘルプボタン
        public const string BTN_YUSOSHOGAI_HELP = "BtnYusoshogaiHelpOnClicked";
        #endregion

        #region Self Callback
        /// <summary>
        /// Each of these string values is the name of a method in this class, for example
        /// CallInitialStartProcess or CallBackGetServerBusinessDateProcess. The SelfCallBack
        /// methods pass them to ViewModelSelfEvent, so when renaming, keep the string value and the
        /// method name in step.
        /// </summary>
        private const string EVENT_PARAM_CALL_INITIAL_START_PROCESSING = "CallInitialStartProcess";
        private const string EVENT_PARAM_CALL_BACK_GET_SERVER_BUSINESS_DATE = "CallBackGetServerBusinessDateProcess";
        private const string EVENT_PARAM_CALL_BACK_GET_MEMBERSHIP_MANAGEMENT_INFORMATION = "CallBackGetMembershipManagementInformationProcess";
        /// <summary>
        /// The 401, 403, 422 and 423 values follow one pattern: CallBackJudgmentApiProcessForAI
        /// plus the number. They are raised by the matching SelfCallBackJudgmentApi4xx methods.
        /// </summary>
        private const string EVENT_PARAM_CALL_BACK_JUBGMENTAPI401 = "CallBackJudgmentApiProcessForAI401";
        private const string EVENT_PARAM_CALL_BACK_JUBGMENTAPI403 = "CallBackJudgmentApiProcessForAI403";
        private const string EVENT_PARAM_CALL_BACK_JUBGMENTAPI422 = "CallBackJudgmentApiProcessForAI422";
        private const string EVENT_PARAM_CALL_BACK_JUBGMENTAPI423 = "CallBackJudgmentApiProcessForAI423";
        private const string EVENT_PARAM_CALL_CHECK_OTOKYU_MEMBER_NUMBER = "CallBackCheckOtokyuMenberNumberProcess";
        /// <summary>
        /// These three are public, unlike the self-callback strings above them, so code outside
        /// this class can reference them by name.
        /// </summary>
        public const string EVENT_PARAM_CALL_PURCHASE = "CallBackPurchaseProcess";
        public const string EVENT_PARAM_CALL_CANCELLATION = "CallBackCancellationProcess";
        public const string EVENT_PARAM_CALL_DELETE = "CallBackDeleteProcess";

        #endregion

        // DTARlInfo OpCode　定義
        public const string DEF_DTARLINFO_OPCODE_3101 = "3101";     // 空席照会API
        public const string DEF_DTARLINFO_OPCODE_3102 = "3102";     // 予約登録（申込み）API
        public const string DEF_DTARLINFO_OPCODE_3103 = "3103";     // 予約取消API
        public const string DEF_DTARLINFO_OPCODE_3104 = "3104";     // 予約削除API
        public const string DEF_DTARLINFO_OPCODE_1501 = "1501";     // SIF結果連絡API

        // QR申込確認画面 画像名称
        public const string QR_ARROW_FORWARD = "arrow_forward.png";
        public const string QR_ROUND_TRIP_VECTOR = "round_trip_vector.png";

        // QR申込確認画面 文字列定義
        public const string TRAIN_NAME_TEXT = "乗車券";
        public const string TICKET_METHOD_1_TEXT = "新幹線eチケット";
        public const string TICKET_METHOD_2_TEXT = "在来線チケットレス";
        public const string TICKET_METHOD_3_TEXT = "Ｑチケ";

        public const string DETAIL_TITLE_AMOUNT_AND_POINT = "料金・ポイント内訳";
        public const string DETAIL_TITLE_AMOUNT_ONLY = "料金内訳";
        public const string DETAIL_TITLE_POINT_ONLY = "ポイント内訳";
        public const string DETAIL_TITLE_AMOUNT = "料金";
        public const string DETAIL_TITLE_BONUS_POINT = "ボーナスポイント";
        public const string JININKBN_ADULT = "おとな";
        public const string JININKBN_CHILD = "こども";

        public const string DIALOG_YES = "はい";
        public const string DIALOG_NO = "いいえ";
        public const string UNIT_YEN = "円";
        public const string UNIT_POINT = "pt";
        /// <summary>
        /// Month, day, hour and minute are not zero-padded. ddd gives the abbreviated weekday name
        /// of the current culture, and the kanji are literal characters copied into the output.
        /// </summary>
        public const string PAYMENT_DEALINE_FORMAT = "M月d日(ddd)H時m分";
        /// <summary>
        /// Gives four digits in 24-hour form, so 9:05 in the evening formats as 2105 and 9:05 in
        /// the morning as 0905.
        /// </summary>
        public const string DATE_TIME_FORMAT_HHMM = "HHmm";

        // 座席行記号
        private const string SEAT_ROW_SYMBOL_A = "A";
        private const string SEAT_ROW_SYMBOL_B = "B";
        private const string SEAT_ROW_SYMBOL_C = "C";
        private const string SEAT_ROW_SYMBOL_D = "D";
        private const string SEAT_ROW_SYMBOL_E = "E";
        private const string SEAT_ROW_SYMBOL_F = "F";

        // - dtcIfdata[cupid]
        public const string DTCIFDATA_CUPID_M = "M";
        /// <summary>
        /// The value is one half-width katakana character, not an ASCII letter. String == is an
        /// ordinal comparison, so a full-width form of the same character would not match.
        /// </summary>
        public const string DTCIFDATA_CUPID_SE = "ｾ";

        // - dtcIfdata[moid]
        public const string DTCIFDATA_MOID_F = "F";
        public const string DTCIFDATA_MOID_E = "E";
        public const string DTCIFDATA_MOID_K = "K";

        // - dtcIfdata[ansCode]
        public const string DTCIFDATA_ANSCODE_0601 = "0601"; //引数_ansCode
        public const string DTCIFDATA_ANSCODE_0111 = "0111"; //引数_ansCode
        public const string DTCIFDATA_ANSCODE_01D8 = "01D8"; //引数_ansCode


        // ダイアログの戻るボタン値
        private const int CUSTOM_RETURN_BTN_VALUE_DSAJS264 = 264; // 列車変更画面
        private const int CUSTOM_RETURN_BTN_VALUE_DSAJS167 = 167; // 設備商品選択
        private const int CUSTOM_RETURN_BTN_VALUE_DSAJS108 = 108; // 座席選択
        private const int CUSTOM_RETURN_BTN_VALUE_DSAJS102 = 102; // 検索条件入力
        private const int CUSTOM_RETURN_BTN_VALUE_DSAJS201 = 201; // 申込内容詳細
        private const int CUSTOM_RETURN_BTN_VALUE_DSAJS105 = 105; // 検索結果

        // QR申込確認画面 往復区分
        public const string KAITASHI_OFUKUKBN_2 = "2";

        // QR申込確認画面 座席指定不要ON/OFF
        public const string SECCODE_UNNECESSARY_OFF = "0";
        public const string SECCODE_UNNECESSARY_ON = "1";

        // QR申込確認画面 予約種別定義
        public const string CHANGE_RESERVATION = "CHANGE_RESERVATION";
        public const string NEW_RESERVATION = "NEW_RESERVATION";

        #region プロパティ

        /// <summary>
        /// Must be assigned before CallInitialStartProcess runs. The start sequence uses it to show
        /// and close the loading indicator and to start each API call with its callback, and it
        /// does so without a null check.
        /// </summary>
        public QRConfirmSubscriptionPageModel _modelInstance;

        /// <summary>
        /// ビューインスタンス
        /// </summary>
        private View _childView;

        /// <summary>
        /// 画面データ(エンティティ)
        /// </summary>
        private QRConfirmSubscriptionPageEntity _entScreenData;

        #endregion


        #region 公開関数

        /// <summary>
        /// 業務エラー画面制御
        /// </summary>
        /// <param name="webApiErrorCode">ExceptionCodeEnum(エラーコード)</param>
        /// <param name="apiKey">APIキー</param>
        protected override void BusinessErrorHandlingProcess(int webApiErrorCode, string apiKey)
        {
            // constant
            const string DTCIFDATA_OPCODE_3101 = "3101";
            // The ApiError case branches on these Ans values: 4 and 5 are used only together with
            // specific Cupid, Moid and AnsCode values, while 2 and 3 each select a branch of their
            // own.
            const string DTCIFDATA_ANS_4 = "4";
            const string DTCIFDATA_ANS_5 = "5";
            const string DTCIFDATA_ANS_2 = "2";
            const string DTCIFDATA_ANS_3 = "3";
            const string DTCIFDATA_MOID_E = "E";
            const string DTCIFDATA_MOID_F = "F";
            const string DTCIFDATA_MOID_K = "K";
            const string DTCIFDATA_CUPID_M = "M";
            const string DTCIFDATA_CUPID_SE = "ｾ";
            const string DTCIFDATA_SCREENID_DSAJS172 = "DSAJS172";
            const string HOME_BTN_STRING = "ホーム画面に戻る";
            const string CLOSE_BTN_STRING = "閉じる";
            // Passed unchanged as the last argument to every timeout, high-load and ticket-service
            // dialog in this method.
            const int RETURN_HOME_TYPE_NORMAL = 1;
            // The same operation-mode literals, 1 for reservation and 5 or 8 for change or rebook,
            // are also compared directly in IsErrorOperationReservationKbnKentei,
            // IsShimekiriTimeError and JudgmentApiProcess.
            const string OPERATION_MODE_RESERVATION = "1";
            const string OPERATION_MODE_CHANGE_RESERVATION = "5";
            const string OPERATION_MODE_REBOOK = "8";
            const string JOSHAHENKO_KBN_KA = "2";
            const string CHANGE_AFTER_START_USE_FLG_YES = "1";
            // Branches that never set posIdVal pass 0. For example, a timeout on AI-400 passes 0
            // together with the label from GetBtnString.
            string retBtn = String.Empty;
            int posIdVal = 0;

            // Read once and shared by every branch. The ApiError branches that open a
            // return-destination dialog change TransitionParent and write the object back before
            // the dialog starts.
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // The outer switch picks the failure kind and the inner switch picks the API key. Any
            // combination not listed falls to base.BusinessErrorHandlingProcess, as do ApiError
            // cases whose DtcIfdata fields match none of the specific checks.
            switch (webApiErrorCode)
            {
                // For timeouts, the listed keys get a dialog with a return button and a home
                // button. AI-006 appears only in this list, so under high load it reaches the base
                // handler instead.
                case (int)ExceptionCodeEnum.ApiTimeout:
                    //通信エラー
                    switch (apiKey)
                    {
                        case "AI-006":
                        case "AI-114":
                        case "AI-400":
                        case "AI-401":
                        case "AI-422":
                        case "AI-402":
                        case "AI-403":
                        case "AI-423":
                            // If TransitionParent matches none of the nine screen IDs that
                            // GetBtnString checks, the return-button text passed here is empty.
                            retBtn = GetBtnString((dtaScrStt.TransitionParent));

                            // ダイアログBOX起動
                            BusinessErrornDialog_TimeOut(retBtn, HOME_BTN_STRING, posIdVal, RETURN_HOME_TYPE_NORMAL);
                            break;
                        // AI-306 depends on where the user came from. From DSAJS111 the button
                        // returns to that screen with position ID 0; from anywhere else it is a
                        // retry button carrying 172306. The two high-load cases below repeat the
                        // same split.
                        case "AI-306":
                            if (dtaScrStt.TransitionParent == "DSAJS111")
                            {
                                retBtn = "大人の休日倶楽部会員番号入力画面に戻る";
                                posIdVal = 0;
                            }
                            else
                            {
                                retBtn = "再試行";
                                posIdVal = POSID_DSAJS172_RETRY_SEND_AI_KEY_306;
                            }
                            BusinessErrornDialog_TimeOut(retBtn, HOME_BTN_STRING, posIdVal, RETURN_HOME_TYPE_NORMAL);
                            break;
                        // AI-407 and AI-408 get a close button with position ID 4 in all three
                        // communication-failure cases, whatever the previous screen was.
                        case "AI-407":
                        case "AI-408":
                            // [閉じる][ホーム]
                            retBtn = CLOSE_BTN_STRING;
                            posIdVal = 4;
                            BusinessErrornDialog_TimeOut(retBtn, HOME_BTN_STRING, posIdVal, RETURN_HOME_TYPE_NORMAL);
                            break;
                        default:
                            // 共通のエラー画面へ
                            base.BusinessErrorHandlingProcess(webApiErrorCode, apiKey);
                            break;
                    }
                    break;
                // Uses the same key-to-button mapping as the timeout case, but shows the high-load
                // dialog and does not list AI-006.
                case (int)ExceptionCodeEnum.llHighLoad:
                    switch (apiKey)
                    {
                        case "AI-114":
                        case "AI-400":
                        case "AI-401":
                        case "AI-422":
                        case "AI-402":
                        case "AI-403":
                        case "AI-423":
                            retBtn = GetBtnString((dtaScrStt.TransitionParent));

                            // ダイアログBOX起動
                            BusinessErrornDialog_HighLoad(retBtn, HOME_BTN_STRING, posIdVal, RETURN_HOME_TYPE_NORMAL);
                            break;
                        case "AI-306":
                            if (dtaScrStt.TransitionParent == "DSAJS111")
                            {
                                retBtn = "大人の休日倶楽部会員番号入力画面に戻る";
                                posIdVal = 0;
                            }
                            else
                            {
                                retBtn = "再試行";
                                posIdVal = POSID_DSAJS172_RETRY_SEND_AI_KEY_306;
                            }
                            BusinessErrornDialog_HighLoad(retBtn, HOME_BTN_STRING, posIdVal, RETURN_HOME_TYPE_NORMAL);
                            break;
                        case "AI-407":
                        case "AI-408":
                            // [閉じる][ホーム]
                            retBtn = CLOSE_BTN_STRING;
                            posIdVal = 4;
                            BusinessErrornDialog_HighLoad(retBtn, HOME_BTN_STRING, posIdVal, RETURN_HOME_TYPE_NORMAL);
                            break;
                        default:
                            // 共通のエラー画面へ
                            base.BusinessErrorHandlingProcess(webApiErrorCode, apiKey);
                            break;
                    }
                    break;
                // Same mapping again for the high-load error outcome, routed to the high-load
                // error dialog.
                case (int)ExceptionCodeEnum.llHighLoadError:
                    switch (apiKey)
                    {
                        case "AI-114":
                        case "AI-400":
                        case "AI-401":
                        case "AI-422":
                        case "AI-402":
                        case "AI-403":
                        case "AI-423":
                            retBtn = GetBtnString((dtaScrStt.TransitionParent));

                            // ダイアログBOX起動
                            BusinessErrornDialog_HighLoadError(retBtn, HOME_BTN_STRING, posIdVal, RETURN_HOME_TYPE_NORMAL);
                            break;
                        case "AI-306":
                            if (dtaScrStt.TransitionParent == "DSAJS111")
                            {
                                retBtn = "大人の休日倶楽部会員番号入力画面に戻る";
                                posIdVal = 0;
                            }
                            else
                            {
                                retBtn = "再試行";
                                posIdVal = POSID_DSAJS172_RETRY_SEND_AI_KEY_306;
                            }
                            BusinessErrornDialog_HighLoadError(retBtn, HOME_BTN_STRING, posIdVal, RETURN_HOME_TYPE_NORMAL);
                            break;
                        case "AI-407":
                        case "AI-408":
                            // [閉じる][ホーム]
                            retBtn = CLOSE_BTN_STRING;
                            posIdVal = 4;
                            BusinessErrornDialog_HighLoadError(retBtn, HOME_BTN_STRING, posIdVal, RETURN_HOME_TYPE_NORMAL);
                            break;
                        default:
                            // 共通のエラー画面へ
                            base.BusinessErrorHandlingProcess(webApiErrorCode, apiKey);
                            break;
                    }
                    break;
                // DtcIfdata holds the result fields of the failed call. Ans, Cupid, Moid, AnsCode
                // and sometimes OpCode decide whether a screen-specific dialog is shown or the
                // base handler takes over.
                case (int)ExceptionCodeEnum.ApiError:
                    var dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();
                    switch (apiKey)
                    {
                        case "AI-407":
                            // All four fields must match together, Ans 4, Cupid M, Moid F and
                            // AnsCode 0601, before this specific dialog is used. Any other AI-407
                            // result with Ans 3 goes to the close-button branch below.
                            if (dtcIfdata.Ans == DTCIFDATA_ANS_4 && dtcIfdata.Cupid == DTCIFDATA_CUPID_M && dtcIfdata.Moid == DTCIFDATA_MOID_F && dtcIfdata.AnsCode == DTCIFDATA_ANSCODE_0601)
                            {
                                //エラーダイアログを表示する
                                //メッセージIDコードを取得
                                string errCode = MessageIdGeneratorCode(dtcIfdata);
                                // The message is found in three steps: errCode is built from
                                // dtcIfdata, turned into a key, and the key is mapped to a comment
                                // code and then to its text. GetCommentContainScreenId may then
                                // replace that text when it returns something non-empty. The same
                                // steps repeat in the AI-400 group.
                                string commentCode = localDataStore.GetDataStore<CommentSetting>().GetCommentCodeStore(MessageIdGenerator.GenerateKey(errCode));
                                string errMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(commentCode);

                                // メッセージIDでコメント再設定が必要であるかを判定
                                string resultStr = GetCommentContainScreenId(errCode);

                                // 再設定が必要な場合
                                if (!String.IsNullOrEmpty(resultStr))
                                {
                                    errMsg = resultStr;
                                }
                                string upButtonText = string.Empty;
                                int upButtonValue = 1;
                                // Saved before the dialog starts, so anything that reads DtaScrStt
                                // after the dialog sees DSAJS172 as the transition parent.
                                dtaScrStt.TransitionParent = DTCIFDATA_SCREENID_DSAJS172;
                                localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
                                // 操作モード（予約作成）の場合
                                if (dtaScrStt.OperationMode == OPERATION_MODE_RESERVATION)
                                {
                                    upButtonText = "検索条件入力画面に戻る";
                                    upButtonValue = CUSTOM_RETURN_BTN_VALUE_DSAJS102;
                                }
                                // 操作モード（予約変更・変更予約作成）の場合
                                else if (dtaScrStt.OperationMode == OPERATION_MODE_CHANGE_RESERVATION ||
                                         dtaScrStt.OperationMode == OPERATION_MODE_REBOOK)
                                {
                                    upButtonText = "申込内容詳細画面に戻る";
                                    upButtonValue = CUSTOM_RETURN_BTN_VALUE_DSAJS201;
                                }
                                // 戻り先ボタンがある場合
                                if (upButtonText != String.Empty)
                                {
                                    // The task is discarded with _, so this method returns at once
                                    // without waiting for the dialog, and the return statement
                                    // below skips the base handler.
                                    _ = Task.Run(() =>
                                    {
                                        return SpecifyTheReturnDestinationDialogDisplay(errMsg,
                                                                                        errCode,
                                                                                        upButtonText, HOME_BTN_STRING,
                                                                                        upButtonValue, 1, String.Empty, 0);
                                    });
                                }
                                else
                                {
                                    _ = Task.Run(() =>
                                    {
                                        return AfteConfirmationReturnToHOMEDialogDisplay(errMsg, errCode, HOME_BTN_STRING, 1);
                                    });
                                }
                                return;
                            }
                            // 実施結果=3の場合
                            else if (dtcIfdata.Ans == DTCIFDATA_ANS_3)
                            {
                                retBtn = CLOSE_BTN_STRING;
                                posIdVal = 4;

                                base.BusinessErrornDialog_JRTicketServiceError(retBtn, HOME_BTN_STRING, posIdVal, RETURN_HOME_TYPE_NORMAL);
                                return;
                            }

                            // 共通のエラー画面へ
                            base.BusinessErrorHandlingProcess(webApiErrorCode, apiKey);

                            break;
                        // Four checks are tried in order. OpCode 3101 with Ans 5, Cupid ｾ, Moid K
                        // and AnsCode 01D8 returns to search results. OpCode 3101 with Ans 4, M, E
                        // and 0111 returns home. Ans 2 returns to a selection screen, Ans 3 shows
                        // the ticket-service dialog, and anything else goes to the base handler.
                        case "AI-400":
                        case "AI-401":
                        case "AI-422":
                            if ((dtcIfdata.OpCode == DTCIFDATA_OPCODE_3101)
                              &&
                                    (
                                      (dtcIfdata.Ans == DTCIFDATA_ANS_5)
                                      && (dtcIfdata.Cupid == DTCIFDATA_CUPID_SE)
                                      && (dtcIfdata.Moid == DTCIFDATA_MOID_K)
                                      && (dtcIfdata.AnsCode == DTCIFDATA_ANSCODE_01D8)
                                    )
                               )
                            {
                                //エラーダイアログを表示し、検索結果画面に戻る
                                //メッセージIDコードを取得
                                string errCode = MessageIdGeneratorCode(dtcIfdata);
                                string commentCode = localDataStore.GetDataStore<CommentSetting>().GetCommentCodeStore(
                                                        MessageIdGenerator.GenerateKey(errCode)
                                                        );
                                string errMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(commentCode);

                                // メッセージIDでコメント再設定が必要であるかを判定
                                string resultStr = GetCommentContainScreenId(errCode);
                                // 再設定が必要な場合
                                if (!String.IsNullOrEmpty(resultStr))
                                {
                                    errMsg = resultStr;
                                }
                                // This destination is fixed and does not depend on the operation
                                // mode, unlike the AI-407 branch.
                                string upButtonText = "検索結果画面に戻る";
                                int upButtonValue = CUSTOM_RETURN_BTN_VALUE_DSAJS105;
                                dtaScrStt.TransitionParent = DTCIFDATA_SCREENID_DSAJS172;
                                localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
                                _ = Task.Run(() =>
                                {
                                    return SpecifyTheReturnDestinationDialogDisplay(errMsg,
                                                                                    errCode,
                                                                                    upButtonText, HOME_BTN_STRING,
                                                                                    upButtonValue, 1, String.Empty, 0);
                                });
                                return;
                            }
                            // opCode = 「3101」
                            else if (dtcIfdata.OpCode == DTCIFDATA_OPCODE_3101
                                     &&
                                     (
                                        dtcIfdata.Ans == DTCIFDATA_ANS_4
                                     && dtcIfdata.Cupid == DTCIFDATA_CUPID_M
                                     && dtcIfdata.Moid == DTCIFDATA_MOID_E
                                     && dtcIfdata.AnsCode == DTCIFDATA_ANSCODE_0111
                                     )
                                 )
                            {
                                //エラーダイアログを表示し、ホーム画面に戻る
                                //メッセージIDコードを取得
                                string errCode = MessageIdGeneratorCode(dtcIfdata);
                                // The message comes from one fixed comment code rather than from a
                                // code derived from errCode, and no screen-specific override is
                                // applied. errCode is still passed to the dialog alongside it.
                                string errMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020083");
                                _ = Task.Run(() =>
                                {
                                    return AfteConfirmationReturnToHOMEDialogDisplay(errMsg,errCode,HOME_BTN_STRING,1);
                                });
                                return;
                            }
                            // 実施結果=2の場合
                            else if (dtcIfdata.Ans == DTCIFDATA_ANS_2)
                            {
                                //エラーダイアログを表示し、戻り先画面を指定する
                                //メッセージIDコードとメッセージを取得
                                string errCode = MessageIdGeneratorCode(dtcIfdata);
                                string commentCode = localDataStore.GetDataStore<CommentSetting>().GetCommentCodeStore(
                                                        MessageIdGenerator.GenerateKey(errCode)
                                                        );
                                string errMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(commentCode);

                                // メッセージIDでコメント再設定が必要であるかを判定
                                string resultStr = GetCommentContainScreenId(errCode);
                                // 再設定が必要な場合
                                if (!String.IsNullOrEmpty(resultStr))
                                {
                                    errMsg = resultStr;
                                }
                                string title = "設備・商品選択画面に戻る";
                                int retVal = CUSTOM_RETURN_BTN_VALUE_DSAJS167;

                                dtaScrStt.TransitionParent = DTCIFDATA_SCREENID_DSAJS172;
                                localDataStore.SetDataStore(dtaScrStt);

                                // 操作モード(予約変更・変更予約作成)で遷移してきた場合のみ、以下分岐
                                if (dtaScrStt.OperationMode == OPERATION_MODE_CHANGE_RESERVATION ||
                                    dtaScrStt.OperationMode == OPERATION_MODE_REBOOK)
                                {
                                    // 乗車変更区分が2の場合
                                    if (dtaScrStt.JoshahenkoKbn == JOSHAHENKO_KBN_KA)
                                    {
                                        // Reads the flag from a fresh GetDataStore call rather
                                        // than from the dtaScrStt variable that was saved just
                                        // above.
                                        if (localDataStore.GetDataStore<DtaScrStt>().ChangeAfterStartUseFlg == CHANGE_AFTER_START_USE_FLG_YES)
                                        {
                                            title = "列車変更画面に戻る";
                                            retVal = CUSTOM_RETURN_BTN_VALUE_DSAJS264;
                                        }
                                        else
                                        {
                                            title = "座席選択画面に戻る";
                                            retVal = CUSTOM_RETURN_BTN_VALUE_DSAJS108;
                                        }
                                    }
                                }
                                _ = Task.Run(() =>
                                {
                                    return SpecifyTheReturnDestinationDialogDisplay(errMsg,
                                                                                    errCode,
                                                                                    title, HOME_BTN_STRING,
                                                                                    retVal, 1, string.Empty, 0);
                                });
                                return;
                            }
                            // 実施結果=3の場合
                            else if (dtcIfdata.Ans == DTCIFDATA_ANS_3)
                            {
                                retBtn = GetBtnString(dtaScrStt.TransitionParent);
                                base.BusinessErrornDialog_JRTicketServiceError(retBtn, HOME_BTN_STRING, posIdVal, RETURN_HOME_TYPE_NORMAL);
                                return;
                            }
                            // 共通のエラー画面へ
                            base.BusinessErrorHandlingProcess(webApiErrorCode, apiKey);

                            break;
                        // For these keys only Ans 3 gets the ticket-service dialog, with the
                        // GetBtnString label and position ID 0; every other result goes to the
                        // base handler.
                        case "AI-402":
                        case "AI-114":
                        case "AI-403":
                        case "AI-423":
                            if (dtcIfdata.Ans == DTCIFDATA_ANS_3)
                            {
                                retBtn = GetBtnString(dtaScrStt.TransitionParent);
                                base.BusinessErrornDialog_JRTicketServiceError(retBtn, HOME_BTN_STRING, posIdVal, RETURN_HOME_TYPE_NORMAL);
                                return;
                            }
                            // 共通のエラー画面へ
                            base.BusinessErrorHandlingProcess(webApiErrorCode, apiKey);

                            break;
                        // With Ans 3 this applies the same DSAJS111-or-retry split used for
                        // timeouts, but shows the ticket-service error dialog instead.
                        case "AI-306":
                            if (dtcIfdata.Ans == DTCIFDATA_ANS_3)
                            {
                                if (dtaScrStt.TransitionParent == "DSAJS111")
                                {
                                    retBtn = "大人の休日倶楽部会員番号入力画面に戻る";
                                    posIdVal = 0;
                                }
                                else
                                {
                                    retBtn = "再試行";
                                    posIdVal = POSID_DSAJS172_RETRY_SEND_AI_KEY_306;
                                }

                                base.BusinessErrornDialog_JRTicketServiceError(retBtn, HOME_BTN_STRING, posIdVal, RETURN_HOME_TYPE_NORMAL);
                                return;
                            }
                            // 共通のエラー画面へ
                            base.BusinessErrorHandlingProcess(webApiErrorCode, apiKey);

                            break;
                        // With Ans 3 this uses the same close button and position ID 4 as the
                        // AI-407 Ans 3 branch.
                        case "AI-408":
                            // 実施結果=3の場合
                            if (dtcIfdata.Ans == DTCIFDATA_ANS_3)
                            {
                                retBtn = CLOSE_BTN_STRING;
                                posIdVal = 4;

                                base.BusinessErrornDialog_JRTicketServiceError(retBtn, HOME_BTN_STRING, posIdVal, RETURN_HOME_TYPE_NORMAL);
                                return;
                            }
                            // 共通のエラー画面へ
                            base.BusinessErrorHandlingProcess(webApiErrorCode, apiKey);

                            break;
                        default:
                            // 共通のエラー画面へ
                            base.BusinessErrorHandlingProcess(webApiErrorCode, apiKey);
                            break;
                    }
                    break;
                default:
                    // 共通のエラー画面へ
                    base.BusinessErrorHandlingProcess(webApiErrorCode, apiKey);
                    break;
            }
        }

        /// <summary>
        /// Maps nine screen IDs to return-button labels. DSAJS107 and DSAJS167 both give the
        /// facility and product selection label. Any other value, including null, leaves the result
        /// as String.Empty, because == on strings is false against null.
        /// </summary>
        private string GetBtnString(string aTransitionParent)
        {
            // 定数定義
            const string DTCIFDATA_SCREEN_DSAJS104 = "DSAJS104";
            const string DTCIFDATA_SCREEN_DSAJS111 = "DSAJS111";
            const string DTCIFDATA_SCREEN_DSAJS110 = "DSAJS110";
            const string DTCIFDATA_SCREEN_DSAJS108 = "DSAJS108";
            const string DTCIFDATA_SCREEN_DSAJS105 = "DSAJS105";
            const string DTCIFDATA_SCREEN_DSAJS107 = "DSAJS107";
            const string DTCIFDATA_SCREEN_DSAJS167 = "DSAJS167";
            const string DTCIFDATA_SCREEN_DSAJS262 = "DSAJS262";
            const string DTCIFDATA_SCREEN_DSAJS264 = "DSAJS264";

            string retBtn = String.Empty;
            // 遷移元画面IDチェック
            if (aTransitionParent == DTCIFDATA_SCREEN_DSAJS104)
            {
                retBtn = "乗車日選択画面に戻る";
            }
            else if (aTransitionParent == DTCIFDATA_SCREEN_DSAJS111)
            {
                retBtn = "大人の休日倶楽部会員番号入力画面に戻る";
            }
            else if (aTransitionParent == DTCIFDATA_SCREEN_DSAJS110)
            {
                retBtn = "座席条件選択画面に戻る";
            }
            else if (aTransitionParent == DTCIFDATA_SCREEN_DSAJS108)
            {
                retBtn = "座席選択画面に戻る";
            }
            else if (aTransitionParent == DTCIFDATA_SCREEN_DSAJS105)
            {
                retBtn = "検索結果画面に戻る";
            }
            else if (aTransitionParent == DTCIFDATA_SCREEN_DSAJS107)
            {
                retBtn = "設備・商品選択画面に戻る";
            }
            else if (aTransitionParent == DTCIFDATA_SCREEN_DSAJS167)
            {
                retBtn = "設備・商品選択画面に戻る";
            }
            else if (aTransitionParent == DTCIFDATA_SCREEN_DSAJS262)
            {
                retBtn = "申込内容詳細画面に戻る";
            }
            else if (aTransitionParent == DTCIFDATA_SCREEN_DSAJS264)
            {
                retBtn = "列車変更画面に戻る";
            }

            return retBtn;
        }

        #endregion

        #region 非公開関数

        #region 子画面から受け渡された処理及びイベント
        /// <summary>
        /// サーバ日付取得後のコールバック
        /// </summary>
        private void SelfCallBackGetBusinessDate()
        {
            /// 指定されたメソッドを呼び出す
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_GET_SERVER_BUSINESS_DATE);
        }

        /// <summary>
        /// Passed to the membership information API call as its completion callback. It only raises
        /// the self event named after CallBackGetMembershipManagementInformationProcess.
        /// </summary>
        private void SelfCallBackGetMembershipManagementInformation()
        {
            /// 指定されたメソッドを呼び出す
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_GET_MEMBERSHIP_MANAGEMENT_INFORMATION);
        }

        /// <summary>
        /// Each of these four methods raises the event whose string names the AI-4xx judgment
        /// callback with the same number; the AI-401 one continues in
        /// CallBackJudgmentApiProcessForAI401.
        /// </summary>
        private void SelfCallBackJudgmentApi401()
        {
            /// 指定されたメソッドを呼び出す
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_JUBGMENTAPI401);
        }

        private void SelfCallBackJudgmentApi403()
        {
            /// 指定されたメソッドを呼び出す
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_JUBGMENTAPI403);
        }

        private void SelfCallBackJudgmentApi422()
        {
            /// 指定されたメソッドを呼び出す
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_JUBGMENTAPI422);
        }

        private void SelfCallBackJudgmentApi423()
        {
            /// 指定されたメソッドを呼び出す
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_JUBGMENTAPI423);
        }

        /// <summary>
        /// Raises the event for CallBackCheckOtokyuMenberNumberProcess, the step that follows the
        /// member-number check started for arrivals from DSAJS111.
        /// </summary>
        private void SelfCallBackCheckOtokyuMemberNumber()
        {
            /// 指定されたメソッドを呼び出す
            ViewModelSelfEvent(EVENT_PARAM_CALL_CHECK_OTOKYU_MEMBER_NUMBER);
        }

        /// <summary>
        /// 初期表示の前処理。
        /// </summary>
        private async Task CallInitialStartProcess()
        {
            // The start sequence runs only when the previous screen is one of the eight listed
            // IDs. For any other ID, including DSAJS104, which GetBtnString does recognise,
            // nothing is started and the method simply completes.
            switch (localDataStore.GetDataStore<DtaScrStt>().TransitionParent)
            {
                case "DSAJS108":
                case "DSAJS110":
                case "DSAJS107":
                case "DSAJS167":
                case "DSAJS262":
                case "DSAJS105":
                case "DSAJS264":
                case "DSAJS111":
                    {
                        // ローディング開始
                        _modelInstance.DoShowPopUpActivityIndicator();

                        // 操作ログを残してdtcIfdataをクリア
                        ILocalDataStoreExtends.ClearDtcIfDataByLeavingOperationLog(localDataStore);

                        // サーバ日付時刻取得処理
                        _modelInstance.CallGetServerBusinessDate(SelfCallBackGetBusinessDate);
                        // From here on, control continues in SelfCallBackGetBusinessDate once the
                        // model reports back, not in this method.
                        break;
                    }
                default:
                    break;
            }
            // Nothing in this method is awaited for real; Task.CompletedTask only satisfies the
            // async Task signature.
            await Task.CompletedTask;
        }

        /// <summary>
        /// サーバ日付取得処理後処理
        /// </summary>
        /// <returns>Task</returns>
        private async Task CallBackGetServerBusinessDateProcess()
        {
            // When the codes disagree, the order is fixed: the indicator closes, items are
            // transferred, the fixed-code message is shown with a home button, and the method
            // returns before the membership API is called. Otherwise the DtuRuser transfer runs,
            // DtcIfdata is replaced with a new empty object, and the membership API is started.
            if (IsErrorOperationReservationKbnKentei())
            {
                // エラーの場合はローディング終了
                _modelInstance.DoClosePopUpActivityIndicator();

                // ITEM引渡し処理 DtaScrStt(1)
                ItemTransferToDtaScrStt1();

                // エラーポップアップ表示
                string errMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018069");
                await AfteConfirmationReturnToHOMEDialogDisplay(errMsg, MessageIdGeneratorCode(null),"ホーム画面に戻る",1);
                return;
            }
            // ITEM引渡し処理 DtuRuser
            ItemTransferToDtuRuser();
            // 会員情報取得APIに渡すために空のdtcIfdataクリア
            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());
            // 会員情報取得API呼び出し
            _modelInstance.CallApiGetMembershipManagementInformation(SelfCallBackGetMembershipManagementInformation);
        }

        /// <summary>
        /// 業務区分と操作モード・予約区分の整合性エラー判定
        /// </summary>
        /// <returns></returns>
        private bool IsErrorOperationReservationKbnKentei()
        {
            // Despite their names, these constants are compared with BusinessKbn. Business code 1
            // requires mode 1; codes 3 and 4 require ReservationKbn other than 0; code 2 requires
            // mode 5 or 8; code 5 requires ReservationKbn 0. Any other business code is never an
            // error. For example, business code 2 with mode 1 returns true.
            const string RESERVATION_KBN_KEN_1 = "1";
            const string RESERVATION_KBN_KEN_3 = "3";
            const string RESERVATION_KBN_KEN_4 = "4";
            const string RESERVATION_KBN_KEN_2 = "2";
            const string RESERVATION_KBN_KEN_5 = "5";
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            switch (dtaScrStt.BusinessKbn)
            {
                case RESERVATION_KBN_KEN_1:
                    if (dtaScrStt.OperationMode != "1")
                    {
                        return true;
                    }
                    break;
                case RESERVATION_KBN_KEN_3:
                case RESERVATION_KBN_KEN_4:
                    if (dtaScrStt.ReservationKbn == "0")
                    {
                        return true;
                    }
                    break;
                case RESERVATION_KBN_KEN_2:
                    if (dtaScrStt.OperationMode != "5" &&
                        dtaScrStt.OperationMode != "8")
                    {
                        return true;
                    }
                    break;
                case RESERVATION_KBN_KEN_5:
                    if (dtaScrStt.ReservationKbn != "0")
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// 会員情報取得API後処理。
        /// </summary>
        private async Task CallBackGetMembershipManagementInformationProcess()
        {
            // 判定API省略条件判定
            if (IsJumpProcess())
            {
                // The order of checks matters. A skip condition wins first, then the deadline
                // error, then arrival from DSAJS111, and only otherwise the judgment APIs. A case
                // that qualifies for the skip never reaches the deadline check.
                AfterJudgmentApiProcess();
            }
            // 締切時間超過エラー
            else if (IsShimekiriTimeError())
            {
                _modelInstance.DoClosePopUpActivityIndicator();

                // ITEM引渡し処理 DtaScrStt(3)
                ItemTransferToDtaScrStt3();

                // エラーポップアップ表示
                string errMsg = this.localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018078");
                // The OK handler moves to the DSAJS201-numbered screen through NavigateTo201 once
                // the user confirms. The indicator has already been closed and the DtaScrStt(3)
                // items transferred before the alert.
                await ShowDisplayAlert(errMsg, "OK", async () =>
                {
                    await NavigateTo201();
                });
            }
            else if (localDataStore.GetDataStore<DtaScrStt>().TransitionParent == "DSAJS111")
            {
                // Arrival from DSAJS111 sends the flow to the member-number check instead of the
                // judgment APIs.
                CallApiCheckOtokyuMenberNumber();
            }
            // 画面遷移条件：判定API群処理
            else
            {
                JudgmentApiProcess();
            }
        }

        /// <summary>
        /// This check has side effects: two of its true outcomes call ItemTransferToDtaScrStt2
        /// first. ReservationKbn 0 with SeetChangeKbn 0 transfers and returns true. ReservationKbn
        /// 0 with SeetChangeKbn 1 returns true without transferring. ReservationKbn 1 with
        /// DesiredProcessCancelFlg 0 transfers and returns true. Every other combination returns
        /// false.
        /// </summary>
        private bool IsJumpProcess()
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            switch (dtaScrStt.ReservationKbn)
            {
                case "0":
                    //　予約区分 = 0 かつ 座席変更区分 = 0
                    if (dtaScrStt.SeetChangeKbn == "0")
                    {
                        // ITEM引渡し処理 DtaScrStt(2)
                        ItemTransferToDtaScrStt2();
                        return true;
                    }
                    break;
                case "1":
                    if (dtaScrStt.DesiredProcessCancelFlg == "0")
                    {
                        // ITEM引渡し処理 DtaScrStt(2)
                        ItemTransferToDtaScrStt2();
                        return true;
                    }
                    return false;
                default:
                    return false;
            }
            // 予約区分 = 0 かつ 座席変更区分 = 1
            if (dtaScrStt.SeetChangeKbn == "1")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The deadline applies only when all of these hold: mode 5, BusinessKbn 2 or 4,
        /// ReservationKbn 1, and YoyakujtKbn 1 on the membership data. In every other case this
        /// returns false without reading any dates.
        /// </summary>
        private bool IsShimekiriTimeError()
        {
            // constant
            const string OPERATION_MODE_CHANGE_RESERVATION = "5";
            const string BUSINESS_KBN_CHANGE_RESERVATION_ONLINE = "2";
            const string BUSINESS_KBN_CHANGE_RESERVATION_WINDOW = "4";
            const string RESERVATION_KBN_SUMIYO = "1";
            const string YOYAKUJT_KBN_OK = "1";
            const string OFUKU_KBN_1 = "1";
            const int SUBSTRING_IDX_START = 0;
            // The same 8 serves two roles. The first 8 characters of DateTimeOfUse and of SvDate
            // are taken as dates, and everything in SvDate from index 8 onward is parsed as the
            // time of day.
            const int SUBSTRING_IDX_LENGTH = 8;
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            var dtaTamilt = localDataStore.GetDataStore<DtaTAMilt>(); // システム時刻保持
            var appSetting = localDataStore.GetDataStore<AppSettings>(); // アプリ設定ファイル保持
            var nadtil = localDataStore.GetDataStore<DtaNadtil>();

            if (dtaScrStt.OperationMode == OPERATION_MODE_CHANGE_RESERVATION)
            {
                if (dtaScrStt.BusinessKbn == BUSINESS_KBN_CHANGE_RESERVATION_ONLINE ||
                    dtaScrStt.BusinessKbn == BUSINESS_KBN_CHANGE_RESERVATION_WINDOW)
                {
                    if (dtaScrStt.ReservationKbn == RESERVATION_KBN_SUMIYO && nadtil.YoyakujtKbn == YOYAKUJT_KBN_OK)
                    {
                        // 会員管理情報取得API.予約情報の先頭予約情報の「利用日時」
                        var calcJikan = ((nadtil.Reservations).FirstOrDefault(x => x.KiboNo == 1 && x.OfukuKbn == OFUKU_KBN_1)).DateTimeOfUse.Substring(SUBSTRING_IDX_START, SUBSTRING_IDX_LENGTH);
                        // 売上設定.事前受付締切時間
                        var settingJikanSpan = Functions.GetAdvanceReceptionDeadline(appSetting);
                        // サーバーシステム日時. 営業系日付
                        var systemDate = localDataStore.GetDataStore<DtaSVDate>().SvDate.Substring(SUBSTRING_IDX_START, SUBSTRING_IDX_LENGTH);
                        // サーバーシステム日時. 営業系日付部時刻部
                        var serverTime = Functions.StringToTimeSpan(localDataStore.GetDataStore<DtaSVDate>().SvDate.Substring(SUBSTRING_IDX_LENGTH), null);
                        // 会員管理情報取得API.予約情報の利用日時の前日日付を取得
                        var beforeDayOfJikan = Functions.BusinessRelatedDateCalculation(calcJikan, PastOrFutureFlag.Past, 0, 1);
                        // Both parts must hold: the server date equals the day-before value for
                        // the use date, and the server time is later than the configured advance
                        // deadline span. On the day of use itself the dates differ, so this
                        // returns false.
                        return beforeDayOfJikan == systemDate && serverTime > settingJikanSpan;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Picks the next API call from BusinessKbn. Code 1 with mode 1 calls the reservation API
        /// when ReservationKbn is 0, or the advance application API when it is 1. Code 2 calls the
        /// change API when ReservationKbn is 0, or skips ahead when it is 1. Code 3 skips ahead
        /// only with ReservationKbn 1 and mode 5. Code 4 always skips ahead. Code 5 calls the
        /// refund API. Any other combination makes no call, and the chain stops here.
        /// </summary>
        private void JudgmentApiProcess()
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            switch (dtaScrStt.BusinessKbn)
            {
                // 新規申込
                case "1":
                    if (dtaScrStt.ReservationKbn == "0" &&
                            dtaScrStt.OperationMode == "1")
                    {
                        CallApiResevationRelation();
                    }
                    else if (dtaScrStt.ReservationKbn == "1" &&
                            dtaScrStt.OperationMode == "1")
                    {
                        // 事前申込予約API呼び出し
                        CallApiJizenYoyakuMoshikomi(true);
                    }
                    break;
                // 既存の変更
                case "2":
                    if (dtaScrStt.ReservationKbn == "0")
                    {
                        // 予約変更API呼び出し
                        CallApiYoyakuChange();
                    }
                    else if (dtaScrStt.ReservationKbn == "1")
                    {
                        AfterJudgmentApiProcess();
                    }
                    break;
                case "3":
                    if (dtaScrStt.ReservationKbn == "1" &&
                            dtaScrStt.OperationMode == "5")
                    {
                        AfterJudgmentApiProcess();
                    }
                    break;
                case "4":
                    AfterJudgmentApiProcess();
                    break;
                case "5":
                    // 払戻API呼び出し
                    CallApiHaraimodoshi();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 判定API 後処理 for AI_401
        /// </summary>
        /// <returns></returns>
        private async Task CallBackJudgmentApiProcessForAI401()
        {
            // The DtaScrStt(15) items are transferred before CheckMembership is awaited, so the
            // membership check runs after that transfer has updated the stored screen state.
            ItemTransferToDtaScrStt15();
            await CheckMembership();
        }
        #endregion
        #endregion
    }
}
