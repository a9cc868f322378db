/*
 * Backs the equipment and product selection screen: it handles web API business errors and chains
 * the data reloads that run when the screen starts. BusinessErrorHandlingProcess works out a log
 * label and a transition position id from the previous screen and the API key, then shows a
 * matching error dialog or hands off to the base handler. Each callback passed to _modelInstance
 * web API calls raises a self event named by a string constant; several of those constants have
 * the same text as the async processing methods here. The reload methods share _dtaItems, the
 * discount fare ticket lists and the selection flags, and each one ends by starting the next web
 * API call with a callback.
 */
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS106;

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Mopups.Services;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167
{
    /// <summary>
    /// 設備・商品選択Model
    /// </summary>
    public partial class QREquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        #region 定数

        /// <summary>
        /// Event names raised through ViewModelSelfEvent by the callback methods below; this value
        /// has the same text as the CallBusinessInitializationProcessing method name.
        /// </summary>
        private const string EVENT_PARAM_CALL_BUSINESS_INITIALIZATION = "CallBusinessInitializationProcessing";
        /// <summary>
        /// Same text as the CallOnewardTicketReacquisition method name; raised by
        /// CallBackOnewardTicketReacquisitionProcessing.
        /// </summary>
        private const string EVENT_PARAM_CALL_ONEWARD_TICKET_REACQUISITION = "CallOnewardTicketReacquisition";
        /// <summary>
        /// The text is spelled exactly like the method CallRetrunwardTicketReacquisition, so keep
        /// the two identical if either is renamed.
        /// </summary>
        private const string EVENT_PARAM_CALL_RETURNWARD_TICKET_REACQUISITION = "CallRetrunwardTicketReacquisition";
        /// <summary>
        /// Same text as the CallBackTicketOneway method name.
        /// </summary>
        private const string EVENT_PARAM_CALL_TICKETONEWAY = "CallBackTicketOneway";
        /// <summary>
        /// Same text as the CallBackTicketOnewayReturn method name.
        /// </summary>
        private const string EVENT_PARAM_CALL_TICKETONEWAY_RETURN = "CallBackTicketOnewayReturn";
        /// <summary>
        /// Raised by CallBackTrainProductsInfoProcessing, which is the callback for every train
        /// products web API call in this file.
        /// </summary>
        private const string EVENT_PARAM_CALL_TRAIN_PRODUCTS_INFO = "CallBackShowCalculate";
        private const string EVENT_PARAM_CALL_TRAIN_PRODUCTS_INFO_2 = "CallBackShowCalculate2";
        private const string EVENT_PARAM_CALL_URL_ENCRYPTION = "CallBackMobileppNoAvailableProcessing";

        /// <summary>運休・遅延の可能性情報ダイアログ（20127）を表示する</summary>
        private const string SHOW_SUSPEND_OR_DELAY_CAUTION_20127 = "ShowSuspendOrDelayCautionDialog_20127";
        /// <summary>運休・遅延の可能性情報ダイアログ（20129）を表示する</summary>
        private const string SHOW_SUSPEND_OR_DELAY_CAUTION_20129 = "ShowSuspendOrDelayCautionDialog_20129";
        /// <summary>機能種別：割引</summary>
        private const int FUNCTION_TYPE_WARIBIKI = 0;
        /// <summary>機能種別：料金計算</summary>
        private const int FUNCTION_TYPE_CALCULATE = 1;

        private InnerDataType InnerData; // 内部データ

        private int _totalUesdPoints;

        /// <summary>
        /// Screen entity; OperationSelectedFacility writes the chosen outbound or return choice
        /// into an entity of this type.
        /// </summary>
        private QREquipmentCommodityPageEntity _entity;
        /// <summary>
        /// Working copy of the stored DtaItems. Each reload method overwrites it with DeepCopy of
        /// the store before recalculating discount rates.
        /// </summary>
        private DtaItems _dtaItems;

        private List<string> _shubetuCollection;
        /// <summary>
        /// Outbound fare amount, kept apart from the return fare so the two can be shown
        /// separately.
        /// </summary>
        private int _qrTicketPriceNum; //往路運賃
        private int _qrTicketPriceReturnNum; //復路運賃

        // 機能種別無し 
        private const int FUNC_TYPE_NONE = 0;
        /// <summary>
        /// Caption for the next button.
        /// </summary>
        private const string STR_BUTTON_NEXT = "次へ";
        /// <summary>
        /// Price label prefixes; the one used depends on whether the fare is one way, outbound,
        /// return or round trip.
        /// </summary>
        private const string STR_TICKET_TOTAL_PRICE = "乗車券：";
        private const string STR_TICKET_TOTAL_YUKI_PRICE = "乗車券(ゆき)：";
        private const string STR_TICKET_TOTAL_KAERI_PRICE = "乗車券(かえり)：";
        private const string STR_TICKET_TOTAL_ROUNDTRIP_PRICE = "往復乗車券：";
        /// <summary>
        /// Area 3 text shown before a reserved section starts, while the next constant is shown
        /// once that section has already been used.
        /// </summary>
        public const string STR_EQUIPMENT_PRODUCT_AREA3_KAISHI_MAE = "予約済み";
        public const string STR_EQUIPMENT_PRODUCT_AREA3_KAISHI_GO = "この区間はご利用済みです";
        /// <summary>
        /// Shown in place of the outbound fare, because that fare is displayed on the return leg's
        /// selection screen.
        /// </summary>
        public const string STR_EQUIPMENT_ONEWARD_TICKET_PRICE = "※運賃は復路の設備・商品選択画面で表示";
        /// <summary>
        /// Icon captions for possible suspension or delay.
        /// </summary>
        public const string STR_SUSPEND_ICON = "運休の可能性あり";
        public const string STR_DELAY_ICON = "遅延の可能性あり";
        /// <summary>
        /// Button event ids 0 to 6, one for each action button on the screen.
        /// </summary>
        public const int BTN_EVENT_CALCULATE = 0;
        public const int BTN_EVENT_SEAT_SELECTION = 1;
        public const int BTN_EVENT_RETURN_TRAIN_SELECTION = 2;
        public const int BTN_EVENT_NEXT = 3;
        public const int BTN_EVENT_CONDITIONS_CHANGE = 4;
        public const int BTN_EVENT_RETURN = 5;
        public const int BTN_EVENT_HOPE_NO_CANCEL = 6;

        //運用ログ用定数
        //共通
        public const string OPE_LOG_CALCULATE_STRINGN = "料金を計算する";
        /// <summary>
        /// Operation log texts for each button; the "ボタン押下" versions below are logged when the
        /// button is pressed.
        /// </summary>
        public const string OPE_LOG_NEXT_SEAT_SELECTION_STRING = "座席指定へ進む";
        public const string OPE_LOG_RETURN_TRAIN_SELECTION_STRING = "帰りの列車選択へ進む";
        public const string OPE_LOG_NEXT_STRING = "次へ";
        public const string OPE_LOG_CONDITIONS_CHANGE_STRING = "条件を変更する";
        public const string OPE_LOG_RETURN_STRING = "戻る";
        /// <summary>
        /// Together with the next constant, this wraps a hope number, as in 第2希望の申込をやめる for the
        /// second hope.
        /// </summary>
        public const string OPE_LOG_HOPE_NO_CANCEL_STRING1 = "第";
        public const string OPE_LOG_HOPE_NO_CANCEL_STRING2 = "希望の申込をやめる";
        //ボタン押下時
        public const string OPE_LOG_CALCULATE_BUTTON = "料金を計算するボタン押下";
        public const string OPE_LOG_NEXT_SEAT_SELECTION_BUTTON = "座席指定へ進むボタン押下";
        public const string OPE_LOG_RETURN_TRAIN_SELECTION_BUTTON = "帰りの列車選択へ進むボタン押下";
        public const string OPE_LOG_NEXT_BUTTON = "次へボタン押下";
        public const string OPE_LOG_CONDITIONS_CHANGE_BUTTON = "条件を変更するボタン押下";
        public const string OPE_LOG_RETURN_BUTTON = "戻るボタン押下";
        /// <summary>
        /// Same split as the text pair above, here for the button press log entry.
        /// </summary>
        public const string OPE_LOG_HOPE_NO_CANCEL_BUTTON1 = "第";
        public const string OPE_LOG_HOPE_NO_CANCEL_BUTTON2 = "希望の申込をやめるボタン押下";

        // 喫煙区分：禁煙
        public const string NonSmoke = "1";
        // 喫煙区分：喫煙
        public const string Smoke = "2";
        // 喫煙区分：無／関係ない
        public const string Non = "0";

        /// <summary>
        /// Product kind codes compared as strings, not numbers.
        /// </summary>
        public const string ShinkansenUpgrade = "1";
        public const string ShinkansenFreeUse = "2";
        public const string LocalLineFreeUse = "3";

        /// <summary>
        /// 申込内容の処理区分
        /// </summary>
        public const string KIBOUSYORIKBN_ZASEKISITEI = "0";
        /// <summary>
        /// Processing types for an application: "0" seat selection, "1" application, "2" change.
        /// </summary>
        public const string KIBOUSYORIKBN_MOUSIKOMI = "1";
        public const string KIBOUSYORIKBN_HENKOU = "2";

        /// <summary>
        /// Format filled with the hope number: an input of 3 gives 第3希望の申込をやめる.
        /// </summary>
        public const string ORDER_HOPE_BTN_TEXT = "第{0}希望の申込をやめる";
        public const string ORDER_NO_CHANGE_TEXT = "変更をやめる";
        /// <summary>
        /// Label format for the hope number, for example 第1希望.
        /// </summary>
        public const string ORDER_HOPE_LABEL_TEXT = "第{0}希望";
        //DtaScrSttのDesiredProcessCancelFlg(申込みをやめるFlg)
        public const string DTASCRSTT_DESIREDPROCESSCANCELFLG_CANCELED = "0";
        /// <summary>
        /// Value of DesiredProcessCancelFlg meaning the application was not cancelled; "0" means it
        /// was cancelled.
        /// </summary>
        public const string DTASCRSTT_DESIREDPROCESSCANCELFLG_NOCANCEL = "1";

        /// <summary>
        /// Discount type code compared as a three-character string.
        /// </summary>
        public const string PRICE_DISCOUNT_TYPE = "020";

        /// <summary>
        /// These back-navigation captions also serve as the log screen name passed to the error
        /// dialogs in BusinessErrorHandlingProcess.
        /// </summary>
        public const string BACK_TO_DSAJS102 = "検索条件入力画面に戻る";
        public const string BACK_TO_DSAJS104 = "乗車日選択画面に戻る";
        public const string BACK_TO_DSAJS105 = "検索結果画面に戻る";
        public const string BACK_TO_DSAJS264 = "列車変更画面に戻る";
        
        /// <summary>
        /// Contains a line break, so the caption displays on two lines.
        /// </summary>
        public const string START_BROWSER = "えきねっとサイト\n（ブラウザ）を起動する";

        /// <summary> 商品が全て利用不可 </summary>
        public const string ERROR_ALL_PRODUCTS_DISABLE = "Error_AllProductsDisable";
        /// <summary> 商品が全て利用不可(初期) </summary>
        public const string ERROR_ALL_PRODUCTS_DISABLE_INIT = "Error_AllProductsDisableInit";
        /// <summary>商品利用不可</summary>
        public const string ERROR_MOBILE_APP_NO_AVAILABLE = "Error_MobileAppNoAvailable";
        /// <summary>商品利用不可（ブラウザ）</summary>
        public const string ERROR_MOBILE_APP_NO_AVAILABLE_BROWSER = "Error_MobileAppNoAvailableBrowser";
        /// <summary>
        /// Event and error keys compared as strings, so they must match the sender's text exactly.
        /// </summary>
        public const string ERROR_QR_NOT_HANDLED = "Error_QrNotHandled";
        public const string ON_CLICKED_BTN_SEAT_SELECTION = "OnClickedbtnSeatSelection";
        public const string ERROR_EQUIPMENT_PRODUCT_MISMUCH = "Error_EquipmentProductMismatch";

        #region 次画面のPosId定義
        /// <summary>設備・商品選択画面→乗車券（検索条件入力）選択画面</summary>
        private const int PosID_DSAJS167_TO_DSAJS102 = 1102;
        /// <summary>設備・商品選択画面→乗車券（乗車日選択）選択画面</summary>
        private const int PosID_DSAJS167_TO_DSAJS104 = 1104;
        /// <summary>設備・商品選択画面→乗車券（検索結果）選択画面</summary>
        private const int PosID_DSAJS167_TO_DSAJS105 = 1105;
        /// <summary>設備・商品選択画面→乗車券（列車変更）選択画面</summary>
        private const int PosID_DSAJS167_TO_DSAJS264 = 1264;
        /// <summary>設備・商品選択画面→乗車券（検索結果）選択画面　※エラーの場合</summary>
        private const int PosID_DSAJS167_TO_DSAJS105_ERROR = 107105;
        /// <summary>設備・商品選択画面→乗車券（検索結果）選択画面　※DSAJS106経由のエラーの場合</summary>
        private const int PosID_DSAJS106_VIA_167_TO_DSAJS105 = 106105;
        /// <summary>設備・商品選択画面→座席選択画面</summary>
        private const int PosID_DSAJS167_TO_DSAJS108 = 1108;
        /// <summary>設備・商品選択画面→座席条件選択画面</summary>
        private const int PosID_DSAJS167_TO_DSAJS110 = 1110;
        /// <summary>設備・商品選択画面→乗車券（検索条件入力）選択画面　※エラーの場合</summary>
        private const int PosID_ERROR112_172_TO_DSAJS102 = 112102;
        /// <summary>再試行（AI-006）</summary>
        private const int PosID_ERROR_RETRY_AI_006 = 167006;
        /// <summary>再試行（AI-301）</summary>
        private const int PosID_ERROR_RETRY_AI_301 = 167301;
        /// <summary>再試行（AI-007）</summary>
        private const int PosID_ERROR_RETRY_AI_007 = 167007;

        /// <summary>設備・商品選択画面→ブラウザ</summary>
        private const int PosID_DSAJS167_TO_BROWSER = 999;

        /// <summary>DTCの回答コード[完了]</summary>
        public const string ANS_CODE_0401 = "0401";
        /// <summary>DTCの購入種別</summary>
        public const string CUPID_HALF_KANA_SE = "ｾ";
        /// <summary>DTCの処理区分</summary>
        public const string MOID_R = "R";
        #endregion

        /// <summary> ポップアップメッセージのフォントサイズ: 12 </summary>
        private const double POPUP_MESSAGE_FONTSIZE_12 = 12;

        /// <summary> 機能種別：設備 </summary>
        private const int FUNCTION_TYPE_FACILITY = 1;
        /// <summary> 機能種別：割引 </summary>
        private const int FUNCTION_TYPE_DISCOUNT = 2;
        /// <summary> 機能種別：往路乗車券 </summary>
        private const int FUNCTION_TYPE_ONEWAY_TICKET = 0;
        /// <summary> 機能種別：往路乗車券（その他） </summary>
        private const int FUNCTION_TYPE_ONEWAY_TICKET_ELSE = 1;

        /// <summary> 選択フラグ：0 </summary>
        public const string OTOKYUSYO_FLG_0 = "0";
        /// <summary> 選択フラグ：1 </summary>
        public const string OTOKYUSYO_FLG_1 = "1";
        /// <summary> 選択フラグ：2 </summary>
        public const string OTOKYUSYO_FLG_2 = "2";
        /// <summary> 回答コメント：21</summary>
        public const string ANSWER_COMMENT_21 = "21";

        /// <summary> ラッチ区間表示フォーマット：{0} － {1} </summary>
        private const string LATCH_SECTION_FORMAT = "{0} － {1}";
        /// <summary> 最大商品枠数：7 </summary>
        public const int MAX_WAKU = 7;

        /// <summary> 割引コード：754 </summary>
        public const string DEF_DTAITEMS_DISCOUNTFARETICKETS_DISCOUNTCODE_754 = "754";
        /// <summary> 割引コード：755 </summary>
        public const string DEF_DTAITEMS_DISCOUNTFARETICKETS_DISCOUNTCODE_755 = "755";
        /// <summary> 割引コード：756 </summary>
        public const string DEF_DTAITEMS_DISCOUNTFARETICKETS_DISCOUNTCODE_756 = "756";
        /// <summary> 割引コード：757 </summary>
        public const string DEF_DTAITEMS_DISCOUNTFARETICKETS_DISCOUNTCODE_757 = "757";

        /// <summary> 販売状況：空席あり </summary>
        public const string DEF_VACANCY_STATUS_AVAILABLESEATS = "1";
        /// <summary> 販売状況：残りわずか </summary>
        public const string DEF_VACANCY_STATUS_ONLYAFEWLEFT = "2";
        /// <summary> 販売状況：満席 </summary>
        public const string DEF_VACANCY_STATUS_NOVACANT = "3";
        /// <summary> 販売状況：未設定 </summary>
        public const string DEF_VACANCY_STATUS_NOTSET = "4";

        /// <summary> 区間変更なし </summary>
        private const int NOT_SECTION_CHANGE = 0;
        /// <summary> 区間変更あり </summary>
        private const int SECTION_CHANGE = 1;
        /// <summary> 当初予約区間のチェック </summary>
        private const int CHECK_ORIGINAL_RESERVATION = 2;

        /// <summary>サイレンスカーを示す文字</summary>
        public const string SilenceCar = "01";
        /// <summary>列車デスクを示す文字</summary>
        public const string TrainDesk = "02";
        #endregion

        #region 運休・遅延の可能性情報

        /// <summary> 運休・遅延の可能性情報ダイアログ：表示しない </summary>
        public const string SUSPEND_OR_DELAY_CAUTION_POPUP_NOT_DISP = "0";
        /// <summary> 運休・遅延の可能性情報ダイアログ：表示するコメント：20127 </summary>
        public const string SUSPEND_OR_DELAY_CAUTION_POPUP_DISP_20127 = "020127";
        /// <summary> 運休・遅延の可能性情報ダイアログ：表示するコメント：20129 </summary>
        public const string SUSPEND_OR_DELAY_CAUTION_POPUP_DISP_20129 = "020129";
        #endregion

        #region フィールド

        /// <summary>
        /// [DSAJS167] 設備・商品選択画面のEntity
        /// </summary>
        private QREquipmentCommodityPageEntity _entScreenData;


        /// <summary> 設備が選択されたか </summary>
        private bool IsSelectedFacilityFlg;

        /// <summary> 割引が選択されたか </summary>
        private bool IsSelectedDiscountFlg;

        /// <summary> 料金を計算するボタンが選択されたか </summary>
        private bool IsSelectedCalculationFlg;

        /// <summary> 座席指定へ進むボタンが選択されたか </summary>
        private bool IsSelectedSeatFlg;

        /// <summary> 帰りの列車選択へ進むが選択されたか </summary>
        private bool IsSelectedReturnTrainFlg;

        /// <summary>
        /// Model that starts the web API calls; results come back only through the callback passed
        /// to CallWebApi or CallWebApiReturn.
        /// </summary>
        private EquipmentCommodityPageModel _modelInstance;
        #endregion

        #region MOBILE更新部分             

    #region イベント
        /// <summary>
        /// ビジネスエラー処理
        /// </summary>
        /// <param name="aWebApiErrorCode">エラーコード</param>
        /// <param name="aApiKey">エラーAPIKey</param>
        protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
        {
            // TransitionParent holds the id of the screen this one was opened from, and it picks
            // the recovery destination below.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // If no branch below matches, the dialogs get an empty label and posID 0.
            string opeLogScreenName = string.Empty;
            int posID = 0;

            if (dtaScrStt.TransitionParent == "DSAJS105")
            {
                // With ChangeAfterStartUseFlg "1", the user is offered a retry whose position id
                // depends on the failing API. Keys other than AI-006, AI-301 and AI-007 leave
                // posID at 0.
                if (dtaScrStt.ChangeAfterStartUseFlg == "1")
                {
                    opeLogScreenName = "再試行";
                    if (aApiKey == "AI-006")
                    {
                        posID = PosID_ERROR_RETRY_AI_006;
                    }
                    if (aApiKey == "AI-301")
                    {
                        posID = PosID_ERROR_RETRY_AI_301;
                    }
                    if(aApiKey == "AI-007")
                    {
                        posID = PosID_ERROR_RETRY_AI_007;
                    }
                }
                else
                {
                    // Otherwise the recovery goes back to the search results screen with the
                    // error-specific id 107105.
                    opeLogScreenName = BACK_TO_DSAJS105;
                    posID = PosID_DSAJS167_TO_DSAJS105_ERROR;
                }
            }
            else if (dtaScrStt.TransitionParent == "DSAJS106")
            {
                // Also returns to the search results screen, but with id 106105 so the route
                // through DSAJS106 can be told apart.
                opeLogScreenName = BACK_TO_DSAJS105;
                posID = PosID_DSAJS106_VIA_167_TO_DSAJS105;
            }
            else if (dtaScrStt.TransitionParent == "DSAJS108")
            {
                opeLogScreenName = "座席選択画面に戻る";
                posID = PosID_DSAJS167_TO_DSAJS108;
            }
            else if (dtaScrStt.TransitionParent == "DSAJS110")
            {
                opeLogScreenName = "座席条件選択画面に戻る";
                posID = PosID_DSAJS167_TO_DSAJS110;
            }
            else if (dtaScrStt.TransitionParent == "DSAJS112" ||
                     dtaScrStt.TransitionParent == "DSAJS172")
            {
                // DSAJS112 and DSAJS172 both send the user back to the search condition input
                // screen.
                opeLogScreenName = BACK_TO_DSAJS102;
                posID = PosID_ERROR112_172_TO_DSAJS102;
            }
            else if (aApiKey == "AI-007" && dtaScrStt.TransitionParent == "DSAJS167")
            {
                // Reached only when no earlier parent matched; AI-007 from this same screen gets
                // an empty label and keeps posID 0.
                opeLogScreenName = string.Empty;
            }


            // AI-510でエラー発生の場合はホームへ遷移する
            if (aApiKey == "AI-510")
            {
                // Runs after the parent checks, so an AI-510 failure replaces any label and id set
                // above with a close action and id 4, regardless of the previous screen.
                opeLogScreenName = "閉じる";
                posID = 4;
            }

            // 料金を計算するボタンが押下された場合
            if (IsSelectedCalculationFlg)
            {
                // Applied last: an error raised after the calculate button was pressed also
                // becomes a close action with id 4.
                opeLogScreenName = "閉じる";
                posID = 4;
            }


            // Known codes: -101 timeout, -91 high load, -92 high-load error, -1 business error.
            // Each dialog gets the label and id chosen above plus the fixed home screen caption
            // and 1.
            switch (aWebApiErrorCode)
            {
                // タイムアウト
                case -101:
                    this.BusinessErrornDialog_TimeOut(opeLogScreenName, "ホーム画面に戻る", posID, 1);
                    break;

                // 高負荷
                case -91:
                    this.BusinessErrornDialog_HighLoad(opeLogScreenName, "ホーム画面に戻る", posID, 1);
                    break;

                // 高負荷エラー
                case -92:
                    this.BusinessErrornDialog_HighLoadError(opeLogScreenName, "ホーム画面に戻る", posID, 1);
                    break;

                // 業務エラー
                case -1:
                    // For a business error, the stored DTC interface data decides between the
                    // special dialog, the ticket service error dialog and the base handling.
                    DtcIfdata dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();
                    /* 回答コードが「完了」、かつ、購入種別が「セ」、かつ、処理区分が「R」、かつ、回答コードが「0401」の場合 */
                    if (dtcIfdata.Ans == "4"
                        && dtcIfdata.Cupid == CUPID_HALF_KANA_SE
                        && dtcIfdata.Moid == MOID_R
                        && dtcIfdata.AnsCode == ANS_CODE_0401)

                    {
                        // Loads the display text for comment id 018040 from the stored comment
                        // settings.
                        var commentSetting = localDataStore.GetDataStore<CommentSetting>();
                        var comment = commentSetting.GetCommentStore("018040");

                        // Alert with no title and no OK callback; ShowSystemAlertDialog is passed
                        // as the last argument.
                        PopUpAlertDlog dialog = new PopUpAlertDlog
                        (
                            null, // タイトルなし
                            comment,
                            "OK",
                            null, // OKコールバックなし
                            this.ShowSystemAlertDialog // システム不正用のダイアログを表示
                        );

                        // The push is started without being awaited, so the flag reset at the end
                        // of this method runs right away.
                        MopupService.Instance.PushAsync(dialog);
                        // Leaving the switch here skips both the Ans "3" check and the base
                        // handler.
                        break;
                    }

                    /* 回答コードが「エラー」の場合 */
                    if (dtcIfdata.Ans == "3")
                    {
                        // Ans "3" with any other field values shows the ticket service error
                        // dialog, using the label and id chosen above.
                        this.BusinessErrornDialog_JRTicketServiceError(opeLogScreenName, "ホーム画面に戻る", posID, 1);
                        break;
                    }

                    // 上記に該当しない場合は、共通エラー制御
                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    // Any other business error, such as Ans "4" with a different purchase type,
                    // goes to the common handling.
                    break;

                // Positive codes and any unlisted negative codes go straight to the base handler,
                // which ignores the label and id computed above.
                default:
                    // 共通エラー制御
                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    break;
            }

            // Cleared on every path, so a later error is not treated as coming from the calculate
            // button.
            IsSelectedCalculationFlg = false;

        }

        /// <summary>
        /// コールバック：業務データ初期化処理
        /// </summary>
        private void CallBackBusinessInitializationProcessing()
        {
            //業務データ初期化処理
            this.ViewModelSelfEvent(EVENT_PARAM_CALL_BUSINESS_INITIALIZATION);
        }

        /// <summary>
        /// Callback for the model call that raises the outbound ticket reload event.
        /// </summary>
        private void CallBackOnewardTicketReacquisitionProcessing()
        {
            this.ViewModelSelfEvent(EVENT_PARAM_CALL_ONEWARD_TICKET_REACQUISITION);
        }

        /// <summary>
        /// Callback that raises the outbound route reload event.
        /// </summary>
        private void CallBackTicketOnewayProcessing()
        {
            this.ViewModelSelfEvent(EVENT_PARAM_CALL_TICKETONEWAY);
        }

        /// <summary>
        /// Callback that raises the return route reload event.
        /// </summary>
        private void CallBackTicketOnewayReturnProcessing()
        {
            this.ViewModelSelfEvent(EVENT_PARAM_CALL_TICKETONEWAY_RETURN);
        }

        /// <summary>
        /// Passed to CallWebApiReturn by CallOnewardTicketReacquisition, so the return leg reload
        /// follows the outbound one.
        /// </summary>
        private void CallBackReturnwardTicketReacquisitionProcessing()
        {
            this.ViewModelSelfEvent(EVENT_PARAM_CALL_RETURNWARD_TICKET_REACQUISITION);
        }

        /// <summary>
        /// Callback given to every train products call here, so all reload chains end with the same
        /// event.
        /// </summary>
        private void CallBackTrainProductsInfoProcessing()
        {
            this.ViewModelSelfEvent(EVENT_PARAM_CALL_TRAIN_PRODUCTS_INFO);
        }

        /// <summary>
        /// Raises the second calculation event name.
        /// </summary>
        private void CallBackTrainProductsInfo2Processing()
        {
            this.ViewModelSelfEvent(EVENT_PARAM_CALL_TRAIN_PRODUCTS_INFO_2);
        }

        /// <summary>
        /// Raises the event named by ERROR_MOBILE_APP_NO_AVAILABLE_BROWSER.
        /// </summary>
        private void CallBackUrlEncryptionProcessing()
        {
            this.ViewModelSelfEvent(ERROR_MOBILE_APP_NO_AVAILABLE_BROWSER);
        }
        #endregion



        /// <summary>
        /// 前画面情報を返却する
        /// </summary>
        /// <returns>TransitionParent</returns>
        public string GetDtaScrSttTransitionParent()
        {
            // Reads the store on each call, so it returns the value current at that moment.
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            return dtaScrStt.TransitionParent;
        }


        /// <summary>
        /// 業務データ初期化処理
        /// </summary>
        private async Task CallBusinessInitializationProcessing()
        {

            //乗車券（検索結果）選択画面から遷移かつ事前申込表示フラグが「1」の場合は、
            //事前申込案内画面へ遷移する
            if (localDataStore.GetDataStore<DtaScrStt>().TransitionParent == "DSAJS105"
                && localDataStore.GetDataStore<DtaScrStt>().JizenYakanDspFlg == "1")
            {
                // When the search results screen sent a pre-application flag of "1", this runs
                // before the modal navigation to the guide page, and the return after it skips all
                // product loading.
                SetDtaScrSttTransitionParent();
                await navigationService.NavigateChangeModalViewAsync<AdvanceSubscriptionGuidePageViewModel>();
                return;
            }

            // Called before the latch route update and the outbound ticket checks that follow.
            InitKnskstbsbt();

            //選択済み区間を更新（ラッチ情報取得）
            CheckAllReservedThreeLatchRoute();

            //③往路乗車券再取得処理
            if (JudgeTicketOneway())
            {
                // When JudgeTicketOneway returns true, this method stops and does not start the
                // train products call itself.
                return;
            }

            // A second check; a true result likewise ends initialization without the train
            // products call.
            var changeAfterStartingUse = ChangeAfterStartingUseJudgeTicketOneway();

            if (changeAfterStartingUse)
            {

                return;
            }


            // Starts the train products request; its result arrives later through
            // CallBackTrainProductsInfoProcessing, not through this task.
            _modelInstance.CallWebApi(CallBackTrainProductsInfoProcessing);
            // A 1 ms delay that gives the method an await; no API result is awaited here.
            await Task.Delay(1);
            return;
        }


        /// <summary>
        /// 往路乗車券の再取得
        /// ③往路乗車券再取得処理
        /// </summary>
        private async Task CallOnewardTicketReacquisition()
        {
            // Fresh copy of the store, so the discount rate recalculation works on the latest
            // DtaItems.
            _dtaItems = localDataStore.GetDataStore<DtaItems>().DeepCopy<DtaItems>();
            // _itemsDiscountFareTicket is read right after this call, then emptied further down.
            SetTicketDiscountRateInfo();

            var discountFareTicketTemp = _itemsDiscountFareTicket.DeepCopy<List<ItemsDiscountFareTicket>>();
            // With two or more tickets, only those whose DiscountCode is in the middle or Zipangu
            // code lists are kept; for example, codes A (in a list) and B (in neither) leave only
            // A. With zero or one ticket the list is kept as is, even if its code is in neither
            // list.
            if (discountFareTicketTemp.Count > 1)
            {
                _itemsDiscountFareTicketOneWayOutward = discountFareTicketTemp.Where(x =>
                _discountCodeMiddleList.Contains(x.DiscountCode) || _discountCodeZipanguList.Contains(x.DiscountCode)
                ).ToList();
            }
            else
            {
                _itemsDiscountFareTicketOneWayOutward = discountFareTicketTemp;
            }
            // Emptied so the next leg's recalculation starts without the outbound tickets.
            _itemsDiscountFareTicket = new();
            // 帰りの列車情報リストセット
            SetReturnwardDtaTRList();
            // Chains to the return leg: the callback raises the returnward reload event, which
            // then calls the train products API.
            _modelInstance.CallWebApiReturn(CallBackReturnwardTicketReacquisitionProcessing);
            await Task.Delay(1);
            return;
        }

        /// <summary>
        /// 復路乗車券の再取得
        /// </summary>
        private async Task CallRetrunwardTicketReacquisition()
        {
            // Same refresh and filtering as the outbound reload, but the result goes to the return
            // leg list.
            _dtaItems = localDataStore.GetDataStore<DtaItems>().DeepCopy<DtaItems>();
            SetTicketDiscountRateInfo();

            var discountFareTicketTemp = _itemsDiscountFareTicket.DeepCopy<List<ItemsDiscountFareTicket>>();
            if (discountFareTicketTemp.Count > 1)
            {
                _itemsDiscountFareTicketOneWayReturnward = discountFareTicketTemp.Where(x =>
                _discountCodeMiddleList.Contains(x.DiscountCode) || _discountCodeZipanguList.Contains(x.DiscountCode)
                ).ToList();
            }
            else
            {
                // Zero or one ticket is taken unfiltered, as on the outbound leg.
                _itemsDiscountFareTicketOneWayReturnward = discountFareTicketTemp;
            }
            _itemsDiscountFareTicket = new();
            // Sets the stored round trip type to "2" before the train products request that
            // follows.
            localDataStore.GetDataStore<DtaTRList>().RoundTripType = "2";
            // Last step of the outbound then return chain; the products result comes back through
            // CallBackTrainProductsInfoProcessing.
            _modelInstance.CallWebApi(CallBackTrainProductsInfoProcessing);
            await Task.Delay(1);
            return;
        }

        /// <summary>
        /// 【CallBackTicketOneway】往路経由情報再取得
        /// </summary>
        private async Task CallBackTicketOneway()
        {
            // Outbound route reload; it differs from CallOnewardTicketReacquisition by restoring
            // the history route list and going straight to the train products call.
            _dtaItems = localDataStore.GetDataStore<DtaItems>().DeepCopy<DtaItems>();
            //割引率情報再計算
            SetTicketDiscountRateInfo();

            var discountFareTicketTemp = _itemsDiscountFareTicket.DeepCopy<List<ItemsDiscountFareTicket>>();
            // Assigned unfiltered first and then replaced when there are two or more tickets,
            // which gives the same outcome as the if/else in the reacquisition methods.
            _itemsDiscountFareTicketOneWayOutward = discountFareTicketTemp;
            if (discountFareTicketTemp.Count > 1)
            {
                _itemsDiscountFareTicketOneWayOutward = discountFareTicketTemp.Where(x =>
                _discountCodeMiddleList.Contains(x.DiscountCode) || _discountCodeZipanguList.Contains(x.DiscountCode)
                ).ToList();
            }
            // Emptied once the outbound list is stored.
            _itemsDiscountFareTicket = new();
            // Runs before the call below so the request uses the route list restored from history.
            SetDtaTRListHistoryReturnDtaTRList();
            // Uses CallWebApiReturn, but with the train products callback, so no further reload
            // step follows.
            _modelInstance.CallWebApiReturn(CallBackTrainProductsInfoProcessing);
            await Task.Delay(1);
        }

        /// <summary>
        /// 【CallBackTicketOnewayReturn】帰り経由情報再取得
        /// </summary>
        private async Task CallBackTicketOnewayReturn()
        {
            // Return route version of CallBackTicketOneway; the filtered tickets go to the return
            // leg list.
            _dtaItems = localDataStore.GetDataStore<DtaItems>().DeepCopy<DtaItems>();
            //割引率情報再計算
            SetTicketDiscountRateInfo();

            var discountFareTicketTemp = _itemsDiscountFareTicket.DeepCopy<List<ItemsDiscountFareTicket>>();
            // Same assign-then-filter sequence as the outbound route reload.
            _itemsDiscountFareTicketOneWayReturnward = discountFareTicketTemp;
            if (discountFareTicketTemp.Count > 1)
            {
                _itemsDiscountFareTicketOneWayReturnward = discountFareTicketTemp.Where(x =>
                _discountCodeMiddleList.Contains(x.DiscountCode) || _discountCodeZipanguList.Contains(x.DiscountCode)
                ).ToList();
            }
            _itemsDiscountFareTicket = new();
            // Restores the route list from history before the request, as in the outbound version.
            SetDtaTRListHistoryReturnDtaTRList();
            // Ends the chain with the train products callback.
            _modelInstance.CallWebApiReturn(CallBackTrainProductsInfoProcessing);
            await Task.Delay(1);
        }

        /// <summary>
        /// 選択された設備の選択状態を設定する
        /// </summary>
        private void OperationSelectedFacility(QRRouteInformationAreaEntity.FacilityInfo facilityInfo, string kikakuCode, QREquipmentCommodityPageEntity aEntity)
        {
            // With no facility info, no slot selection changes.
            if (facilityInfo == null)
            {
                return;
            }
            // MAX_WAKU is 7, so the properties Waku1 to Waku7 are read through reflection by their
            // built names.
            for (int i = 1; i <= MAX_WAKU; i++)
            {
                // The property name is built from the loop index, so a slot count above the number
                // of Waku properties would look up a name that does not exist.
                QRRouteInformationAreaEntity.FacilityInfo.WakuInfo waku = (QRRouteInformationAreaEntity.FacilityInfo.WakuInfo)typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(facilityInfo);
                // A null slot is skipped and keeps its state.
                if (waku != null)
                {
                    // Every slot whose KikakuCode equals kikakuCode becomes selected and every
                    // other non-null slot is cleared; if two slots share the code, both end up
                    // selected.
                    if (waku.KikakuCode == kikakuCode)
                    {
                        // 選択された設備の選択状態を'選択状態'にする
                        waku.IsSelected = true;
                        // Called only for the slot just selected.
                        GetSelectedIcon(waku);

                        //選択肢を退避
                        if(waku.OtoKyuKbn == eRyowari.oneward || waku.OtoKyuKbn == eRyowari.returnward)
                        {
                            // Only outbound or return values are stored, as strings; any other
                            // value leaves ChoiceOtoKyuKbn unchanged.
                            aEntity.ChoiceOtoKyuKbn = waku.OtoKyuKbn.EnumToString<eRyowari>();
                        }
                    }
                    else
                    {
                        // 選択解除
                        waku.IsSelected = false;
                    }
                }
            }
        }
        #endregion

    }
}
