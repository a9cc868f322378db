/*
 * Drives a calendar screen where the user picks one or more ride dates, or the dates to cancel,
 * and then hands the choice on to the next screen. InitialProcessingStartAsync chooses a
 * PageViewPattern from the stored DtaScrStt state and starts the model's business-date step. Its
 * callback either builds the calendar at once or, in operation mode 3, first runs a night-time
 * check, an optional customer lookup (AI-114) and a credit card check. CreateCalendarData works
 * out the displayed range and then the enabled term, which the private DateRange fields share, and
 * builds a per-day callback that marks each calendar day. Day taps, the buttons and the decision
 * step read EntScreenData and write the result back into the local data store before navigating.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls.CustomCalendar;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS105;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS112;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS202;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using System.Collections.ObjectModel;
using static ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Functions;
using static ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub.SubFunction;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS104 {



/// <summary>
/// 日付設定画面　ViewModel
/// </summary>
public class DateSettingPageViewModel : BusinessViewModel {

    #region "構造体"

    /// <summary>
    /// Inclusive From/To pair tested by IsTermed. It holds the displayed range, the enabled term
    /// and the early-reservation ranges, which the calendar-building methods share as instance
    /// fields.
    /// </summary>
    private struct DateRange {
        public DateTime From;
        public DateTime To;

        /// <summary>
        /// Copies FromDate and ToDate unchanged, with their time parts. This lets an advance
        /// reception result be passed wherever a DateRange is expected, as in the single-selection
        /// IsTermed check.
        /// </summary>
        public static implicit operator DateRange(ResultAdvanceReceptionDateObject val) {
            return new DateRange() { 
                From = val.FromDate,
                To = val.ToDate,
            };
        }
    }
    
    #endregion

    #region "定数"

    #region "インスタンスメソッドID"

    /// <summary>
    /// Keys registered in the constructor. Raising one through ViewModelSelfEvent runs the matching
    /// CallBack method, which ties each async step back into this view model.
    /// </summary>
    private const string EVENT_PARAM_CALL_BACK_BUSINESS_DATE = "CallBackBusinessDateProcessing";
    private const string EVENT_PARAM_CALL_GET_MEMBERSHIP_MANAGEMENT_INFORMATION = "CallBackGetMembershipManagementInformation";

    #endregion

    #region "画面タイトル"

    public const string PAGE_TITLE_SINGLE_SELECTION = "乗車日選択";
    public const string PAGE_TITLE_MULTI_SELECTION = "事前受付の乗車日";
    public const string PAGE_TITLE_MULTI_CANCEL_SELECTION = "取消日";
    public const string PAGE_TITLE_EARLY_RESERVATION_SELECTION = "早期予約の乗車日";

    #endregion

    #region "ボタンタイトル"

    public const string BUTTON_TITLE_ALL_SELECTION = "全選択";
    public const string BUTTON_TITLE_DESELECTION = "全選択解除";
    public const string BUTTON_TITLE_DESICION = "決定";

    #endregion

    #region "ボタンパラメータ"

    public const string BTN_PARAM_CANCEL = "BtnCancel_Clicked";
    public const string BTN_PARAM_ALL_SELECTION = "BtnSelectAll_Clicked";
    public const string BTN_PARAM_DESELECTION = "BtnDeleteAll_Clicked";
    public const string BTN_PARAM_DECISION = "BtnDecision_Clicked";
    public const string BTN_PARAM_TICKETLESS_DETAIL_GUIDE = "BtnTicketlessDetailGuide_Clicked";
    
    #endregion

    #region "カレンダーコントロールパラメータ"

    /// <summary>
    /// 日付選択状態変更
    /// </summary>
    public const string CALENDAR_DAY_SELECT_CHANGED = "CallCustomCalendarDaySelectChanged";

    #endregion

    #region "オペログ"

    public const string OPE_LOG_DSAJS104_DESICION_BUTTON = "決定";
    public const string OPE_LOG_DSAJS104_DESICION_BUTTON_OPERATION = "決定ボタン押下";

    #endregion

    #region "モード"

    /// <summary>
    /// Compared as strings against DtaScrStt.OperationMode. Modes 0, 1, 2, 3, 5 and 8 are the ones
    /// that change behaviour in the methods of this class.
    /// </summary>
    public const string OPERATION_MODE_0 = "0";
    public const string OPERATION_MODE_1 = "1";
    public const string OPERATION_MODE_2 = "2";
    public const string OPERATION_MODE_3 = "3";
    public const string OPERATION_MODE_4 = "4";
    public const string OPERATION_MODE_5 = "5";
    public const string OPERATION_MODE_6 = "6";
    public const string OPERATION_MODE_7 = "7";
    public const string OPERATION_MODE_8 = "8";

    public const string WB_SBT_1 = "1";

    #endregion

    public const string DTA_SCRSTT_BUSINESSKBN_TORIKESI = "4";

    /// <summary>
    /// A credit card counts for the AI-114 flow and for CheckCreditCard only when its ViewSbtShosai
    /// equals one of these two values.
    /// </summary>
    public const int VIEWSBTSHOSAI_Jipangu = 1;
    public const int VIEWSBTSHOSAI_Middle = 2;

    public const string BACK_TO_MAIN = "ホーム画面に戻る";
    public const string BACK_TO_FAVORITELIST = "お気に入り列車一覧画面に戻る";
    public const string BACK_TO_FAVORITEDETAILS = "お気に入り列車詳細画面に戻る";

    /// <summary>
    /// Passed as the top button code of the error dialogs and matched again in DialogResult to
    /// decide where the user is sent.
    /// </summary>
    public const int CODE_BACK_TO_FAVORITELIST = 9401;
    public const int CODE_BACK_TO_FAVORITEDETAILS = 402;
    public const int CODE_BACK_TO_EQUIPMENT_COMMODITY = 107;
    public const int CODE_BACK_TO_SEATMAP = 108;
    public const int CODE_BACK_TO_ROUTE_SEARCH = 102;

    #region "固定メッセージ"
    public const string COMMENT_OVERDATE = "{0}件までしか選択できません。\n" +
                                                   "選択済みの日付を解除してください。";

    public static string STR_TICKETLESS_DETAIL_GUIDE = "「在来線チケットレス複数日事前申込」の詳細はこちらをご確認ください。";
    public const string NO_NEED  = "0";
    public const string NEED = "1";
    #endregion
    
    #endregion

    #region "プロパティ変数"

    #region "日付設定画面用"

    /// <summary>
    /// 日付設定定義体
    /// </summary>
    private DateSettingPageModel _modelInstance = null;

    /// <summary>
    /// Holds the tapped day only while CustomCalendar_DaySelectChanged raises its self event, and
    /// is reset to null right after that call.
    /// </summary>
    private DayInfo _dayInfo = null;

    /// <summary>
    /// Span of days the calendar displays. SetCalendarDisplayTerm sets it, and CreateMonthInfoList
    /// receives it.
    /// </summary>
    private DateRange _calendarEnabledRange;

    /// <summary>
    /// Subrange of _calendarEnabledRange whose days stay enabled. It starts as a copy of the
    /// displayed range and SetCalendarEnabledTerm only narrows it.
    /// </summary>
    private DateRange _enabledTerm;

    /// <summary>
    /// Earliest schedule-revision date inside the advance reception range. It is set only in multi
    /// selection, and SetNotEnabledBoundaryRescheduleDate reads it.
    /// </summary>
    private DateTime? _rescheduleDate = null;

    /// <summary>
    /// When true, picking a day on one side of _rescheduleDate disables the days on the other side,
    /// so one selection cannot span the revision.
    /// </summary>
    private bool _doControlRescheduleDate = false;

    /// <summary>
    /// Range returned by CalcDateEarlyReserve for the early-reservation pattern. It supplies the
    /// displayed range and caps some of the release-date limits.
    /// </summary>
    private DateRange _earlyReservationRange;

    /// <summary>
    /// Filled only in early-reservation mode 5. Days inside it are disabled, and only enabled days
    /// after its To get the early comment.
    /// </summary>
    private DateRange _nonEarlyReservationRange;

    /// <summary>
    /// 日付設定定義体
    /// </summary>
    public DateSettingPageEntity EntScreenData {
        get {
            return _entScreenData;
        }
        set {
            _entScreenData = value;
            OnPropertyChanged(nameof(EntScreenData));
        }
    }

    /// <summary>
    /// 日付設定定義体
    /// </summary>
    private DateSettingPageEntity _entScreenData;
    #endregion

    #region 運賃変更

    /// <summary>
    /// アクション遷移先
    /// </summary>
    public PageViewPattern PageViewPattern {
        get {
            return _pageViewPattern;
        }
        set {
            _pageViewPattern = value;
            OnPropertyChanged(nameof(PageViewPattern));
        }
    }

    /// <summary>
    /// アクション遷移先
    /// </summary>
    private PageViewPattern _pageViewPattern = PageViewPattern.SingleSelection;

    #endregion

    #region カレンダー

    /// <summary>
    /// 日付選択状態を変更
    /// </summary>
    public System.Windows.Input.ICommand DaySelectChangedCommand { get; private set; }

    #endregion

    /// <summary>
    /// 早期予約種別
    /// </summary>
    public EarlyReservationTitle EarlyReservationTitle {
        get {
            return _earlyReservationTitle;
        }
        set {
            _earlyReservationTitle = value;
            OnPropertyChanged(nameof(EarlyReservationTitle));
        }
    }
    private EarlyReservationTitle _earlyReservationTitle;

    #endregion

    #region "コンストラクタ"

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="navigationService">ナビゲーションサービス</param>
    public DateSettingPageViewModel(INavigationService navigationService) : base(navigationService, true) {
        // The model built in InitializeAsync receives this screen id, so it must be set here in
        // the constructor first.
        ViewModelScreenId = "DSAJS104";
        AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_BUSINESS_DATE, CallBackBusinessDateProcessing);
        AddCommandFunctionTable(EVENT_PARAM_CALL_GET_MEMBERSHIP_MANAGEMENT_INFORMATION, CallBackGetMembershipManagementInformation);
        // Cancel and decision are wrapped by ExecButtonFunction before they are registered, while
        // select-all, deselect and the guide link are registered as plain methods.
        AddCommandFunctionTableBtn(BTN_PARAM_CANCEL, ExecButtonFunction(BtnCancel_Clicked));
        AddCommandFunctionTableBtn(BTN_PARAM_ALL_SELECTION, BtnSelectAll_Clicked);
        AddCommandFunctionTableBtn(BTN_PARAM_DESELECTION, BtnDeleteAll_Clicked);
        AddCommandFunctionTableBtn(BTN_PARAM_DECISION, ExecButtonFunction(BtnDecision_Clicked));
        AddCommandFunctionTableBtn(BTN_PARAM_TICKETLESS_DETAIL_GUIDE, BtnTicketlessDetailGuide_Clicked);
        // Calendar taps reach CustomCalendar_DaySelectChanged through this command, which then
        // raises the CALENDAR_DAY_SELECT_CHANGED entry registered below.
        DaySelectChangedCommand = new Microsoft.Maui.Controls.Command<DayInfo>(dayInfo => CustomCalendar_DaySelectChanged(dayInfo));
        AddCommandFunctionTable(CALENDAR_DAY_SELECT_CHANGED, CallCustomCalendarDaySelectChanged);
    }

    #endregion

    #region "通信後処理"

    #region "在来線チケットレス複数日事前申込予約（申込画面開始）"

    /// <summary>
    /// 業務日付情報取得　セルフ　SEND
    /// </summary>
    private void SelfCallBackBusinessDateProcessing() {
        // Raising the self event makes the base class run CallBackBusinessDateProcessing, which is
        // registered under the same key.
        ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_BUSINESS_DATE);
    }

    /// <summary>
    /// 通信後処理：業務日付情報取得
    /// </summary>
    /// <returns>メソッド操作の結果</returns>
    private async Task CallBackBusinessDateProcessing() {
        // Stores a fresh DtcIfdata before branching, so later API calls in this flow start from an
        // empty interface record.
        localDataStore.SetDataStore(new DtcIfdata());
        CheckOperationStatus();
        // The work above runs synchronously. The one-millisecond delay only gives the async method
        // something to await, and the same pattern recurs in the other handlers.
        await Task.Delay(1);
    }

    #endregion

    #region お得意様ID会員番号取得

    /// <summary>
    /// お得意様情報取得API　セルフ　SEND
    /// </summary>
    private void SelfCallBackGetMembershipManagementInformationProcessing() {
        ViewModelSelfEvent(EVENT_PARAM_CALL_GET_MEMBERSHIP_MANAGEMENT_INFORMATION);
    }

    /// <summary>
    /// お得意様情報取得API　セルフ　RECEIVE
    /// </summary>
    /// <returns>Task</returns>
    private async Task CallBackGetMembershipManagementInformation() {
        CallBackGetMembershipManagementInformationProcess();
        await Task.Delay(1);
    }

    /// <summary>
    /// お得意様情報取得API　セルフ　RECEIVE　二回目を呼ばないように、別メソッドに独立
    /// </summary>
    private void CallBackGetMembershipManagementInformationProcess() {

        // Reads the screen state and the customer's credit data that the AI-114 call left in the
        // local data store.
        DtaScrStt screenData = localDataStore.GetDataStore<DtaScrStt>();
        DtuCredit dtuCredit = localDataStore.GetDataStore<DtuCredit>();

        #region クレジットチェック処理

        // Only cards whose ViewSbtShosai is one of the two accepted values are checked for expiry
        // against the business date. The first such card that passes builds the calendar and ends
        // the method. With no such card, or when none passes, the flow falls through to the error
        // dialog in CheckValidAdultCreditCard.
        if (dtuCredit.CreditCards != null && dtuCredit.CreditCards.Length > 0 && dtuCredit.CreditCards.Any(x => x.ViewSbtShosai == VIEWSBTSHOSAI_Jipangu || x.ViewSbtShosai == VIEWSBTSHOSAI_Middle)) {
            for (int i = 0;i < dtuCredit.CreditCards.Length; i++) {
                if (dtuCredit.CreditCards[i].ViewSbtShosai != VIEWSBTSHOSAI_Jipangu && dtuCredit.CreditCards[i].ViewSbtShosai != VIEWSBTSHOSAI_Middle) {
                    continue;
                }
                // 有効期限チェック
                if (BusinessCommon.Share.Functions.CheckCreditCardExpirationDate(localDataStore, Functions.GetBusinessDate(localDataStore.GetDataStore<AppSettings>()), dtuCredit, dtuCredit.CreditCards[i].CardCnt)) {
                    CreateCalendarData();
                    return;
                }
            }

        }
        CheckValidAdultCreditCard(screenData);

        #endregion

    }

    #endregion

    #endregion

    #region "初期化処理パターン"   
    /// <summary>
    /// 日付設定開始　初期化処理
    /// </summary>
    public override Task InitializeAsync(object navigationData) {

        // The model must exist before InitialProcessingStartAsync, which calls it to start
        // business initialization.
        _modelInstance = new DateSettingPageModel(this, ViewModelScreenId);

        return base.InitializeAsync(navigationData);
    }

    /// <summary>
    /// 本初期化処理スタート
    /// </summary>
    public override Task InitialProcessingStartAsync() {

        // Picks the pattern from the screen state. The default is single selection, mode 2 gives
        // multi selection, and mode 5 with BusinessKbn "4" gives cancel selection. ReservationKbn
        // "3" overrides all of these, so mode 5, kbn "4" and ReservationKbn "3" ends as early
        // reservation.
        var pageViewPattern = PageViewPattern.SingleSelection;

        var screenData = localDataStore.GetDataStore<DtaScrStt>();

        switch (screenData.OperationMode) {
            case OPERATION_MODE_2:
                pageViewPattern = PageViewPattern.MultiSelection;
                break;

            case OPERATION_MODE_5:
                if (screenData.BusinessKbn == DTA_SCRSTT_BUSINESSKBN_TORIKESI) {
                    pageViewPattern = PageViewPattern.MultiCancelSelection;
                }
                break;
        }

        #region 早期予約パターン追加
        if (screenData.ReservationKbn == "3") {
            pageViewPattern = PageViewPattern.EarlyReservationSelection;
        }
        #endregion

        // The pattern is set before the business-date step starts because every method in the
        // callback chain, down to CreateCalendarData, branches on PageViewPattern.
        PageViewPattern = pageViewPattern;

        _modelInstance.BusinessInitializationProcessing(SelfCallBackBusinessDateProcessing);

        return base.InitialProcessingStartAsync();
    }

    #endregion

    #region "呼び出し元によりタイトルを取得"

    /// <summary>
    /// 早期予約のタイトル種別を判定する
    /// </summary>
    private void EarlyReservationTitleJudge() {
        // Mode 5 selects the change title and every other mode the normal one. CreateCalendarData
        // calls this only for the early-reservation pattern.
        var screen = localDataStore.GetDataStore<DtaScrStt>();
        var title = EarlyReservationTitle.NormalEarlyReservation;
        if (screen.OperationMode == OPERATION_MODE_5) {
            title = EarlyReservationTitle.ChangeEarlyReservation;
        }
        EarlyReservationTitle = title;
    }

    #endregion


    #region "エラーダイアログ処理"

    /// <summary>
    /// エラーダイアログ設定
    /// </summary>
    /// <param name="aTransitionParent">遷移元画面</param>
    /// <param name="aMes">表示メッセージ</param>
    private void CreateErrer(string aTransitionParent, string aMes) {
        // Picks the popup id and top button from the screen the user came from. "DSAJS402" and any
        // unknown parent share the default branch, which goes back to the details screen with code
        // 402. For "DSAJS401" the code is 9401, which DialogResult maps to tab 1 and a pop to the
        // root.
        var popUpId = "COMERRB02";
        var topButtonString = string.Empty;
        var topButtonCode = 1;

        switch (aTransitionParent) {
            case "DSAJS401":
                popUpId = "COMERRB00";
                topButtonString = BACK_TO_FAVORITELIST;
                topButtonCode = CODE_BACK_TO_FAVORITELIST;
                break;
            case "DSAJS005":
                popUpId = "COMERRB02";
                topButtonString = BACK_TO_MAIN;
                topButtonCode = 1;
                break;
            case "DSAJS402":
            default:
                popUpId = "COMERRB00";
                topButtonString = BACK_TO_FAVORITEDETAILS;
                topButtonCode = CODE_BACK_TO_FAVORITEDETAILS;
                break;
        }

        // The dialog call runs on a thread-pool task that is not awaited, so CreateErrer returns
        // before the dialog is shown. The bottom button is always BACK_TO_MAIN with code 1.
        Task.Run(() => {
            return navigationService.CommonErrorConfirmationPage(ShowSystemAlertDialog, popUpId, this, aMes, MessageIdGeneratorCode(null) , topButtonString, BACK_TO_MAIN, topButtonCode, 1, "", 0, "");
        });

    }

    /// <summary>
    /// ダイアログの結果で処理後
    /// </summary>
    /// <param name="pos">ボタンの位置(Default:OK=0, Bottom=1, Top=2)</param>
    public override void DialogResult(int pos) {

        // pos carries the button codes handed to the error dialogs. Codes 107 and 108 only roll
        // back the local data store. Code 1, code 4 and any code not listed go to the base
        // handler.
        switch (pos) {
            case CODE_BACK_TO_FAVORITELIST:
                navigationService.TabPageMove(1);
                navigationService.PopToRootModalAsync();
                return;
            case CODE_BACK_TO_FAVORITEDETAILS:
                navigationService.PopModalAsync(true);
                _modelInstance.ReqDoClosePopUpActivityIndicator();
                return;
            case CODE_BACK_TO_EQUIPMENT_COMMODITY:
                localDataStore.RollBackDataStore();
                return;
            case CODE_BACK_TO_SEATMAP:
                localDataStore.RollBackDataStore();
                return;
            case CODE_BACK_TO_ROUTE_SEARCH:
                navigationService.TabPageMove(2);
                navigationService.PopToRootModalAsync();
                return;
            default:
                base.DialogResult(pos);
                return;

        }
    }

    #endregion

    #region "業務エラー後"

    /// <summary>
    /// 業務エラー共通処理
    /// </summary>
    /// <param name="aWebApiErrorCode">Webapiエラーコード</param>
    /// <param name="aApiKey">webapikey</param>
    protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey) {
        // The parent screen picks the top button label and code. An unmatched parent leaves the
        // label empty and the code at 9401.
        var screenData = localDataStore.GetDataStore<DtaScrStt>();

        var msg = string.Empty;
        var topButtonCode = CODE_BACK_TO_FAVORITELIST;

        if (screenData.TransitionParent == "DSAJS102") {
            msg = "検索条件入力画面に戻る";
            topButtonCode = CODE_BACK_TO_ROUTE_SEARCH;
        }
        else if (screenData.TransitionParent == "DSAJS402") {
            msg = BACK_TO_FAVORITEDETAILS;
            topButtonCode = CODE_BACK_TO_FAVORITEDETAILS;
        }
        else if (screenData.TransitionParent == "DSAJS401") {
            msg = BACK_TO_FAVORITELIST;
            topButtonCode = CODE_BACK_TO_FAVORITELIST;
        }
        else if (screenData.TransitionParent == "DSAJS202") {
            msg = "申込内容詳細画面に戻る";
            topButtonCode = 4;
        }
        else if (screenData.TransitionParent == "DSAJS108") {
            msg = "座席選択画面に戻る";
            topButtonCode = CODE_BACK_TO_SEATMAP;
        }
        else if (screenData.TransitionParent == "DSAJS107") {
            msg = "設備・商品選択画面に戻る";
            topButtonCode = CODE_BACK_TO_EQUIPMENT_COMMODITY;
        }


        // Only AI-006 with -101, and AI-114 with -101, -91, -92, or -1 together with Ans "3", show
        // a dialog here and return. Every other combination, including AI-114 -1 with another Ans,
        // falls to the base handler.
        switch (aApiKey) {

            case "AI-006": // 在来線チケットレス複数日事前申込予約（空席照会）
                switch (aWebApiErrorCode) {
                    case -101:
                        BusinessErrornDialog_TimeOut(msg, BACK_TO_MAIN, topButtonCode, 1);
                        return;
                    default:
                        break;

                }
                break;
            case "AI-114": // お得意様ID会員番号取得通信
                switch (aWebApiErrorCode) {
                    case -101:
                        BusinessErrornDialog_TimeOut(msg, BACK_TO_MAIN, topButtonCode, 1);
                        return;
                    case -91:
                        BusinessErrornDialog_HighLoad(msg, BACK_TO_MAIN, topButtonCode, 1);
                        return;
                    case -92:
                        BusinessErrornDialog_HighLoadError(msg, BACK_TO_MAIN, topButtonCode, 1);
                        return;
                    case -1:
                        switch (localDataStore.GetDataStore<DtcIfdata>().Ans) {
                            case "3":
                                BusinessErrornDialog_JRTicketServiceError(msg, BACK_TO_MAIN, topButtonCode, 1);
                                return;
                            default:
                                break;
                        }
                        break;
                    default:
                        break;
                }
                break;

            default:
                break;
        }
        base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
    }
    #endregion

    #region "業務処理"

    /// <summary>
    /// 決定ボタンのクリック時、日付をパラメーターに渡して画面遷移を行う。
    /// </summary>
    private async Task BtnDecision_Clicked() {

        // Mode and kbn are read before the item transfer below rewrites the stored DtaScrStt. They
        // then pick the navigation path.
        var operationMode = localDataStore.GetDataStore<DtaScrStt>().OperationMode;
        var bussinessKbn = localDataStore.GetDataStore<DtaScrStt>().BusinessKbn;

        var selectDateList = EntScreenData.MonthInfoList.GetSelectDateList();
        // An empty selection shows the message in a popup and stops here, so nothing is written to
        // the data store.
        var message = ErrorCheck(selectDateList);
        if (!string.IsNullOrEmpty(message)) {
            var popup = new PopUpAlertDlog(null, message, "OK", null,
                                            ShowSystemAlertDialog);
            await Mopups.Services.MopupService.Instance.PushAsync(popup);
            return;
        }

        // The selected days become their yyyyMMdd forms joined by commas with no spaces, in the
        // order GetSelectDateList returns them. Two days give "yyyyMMdd,yyyyMMdd".
        var date = String.Join(",", selectDateList.Select(x => x.ToString("yyyyMMdd")));

        // The transfer must come first, because SetDtcIfdata reads the SelectRideDate it writes
        // and calls Replace on it.
        DesicionEventItemTransfer(date);

        SetDtcIfdata();

        // OperationModeが5かつ、BusinessKbnが取消し
        if (operationMode == OPERATION_MODE_5 && bussinessKbn == DTA_SCRSTT_BUSINESSKBN_TORIKESI) {
            // Mode 5 with kbn "4" moves to the confirmation screen. Modes 5 and 8 just close this
            // modal. Mode 3 also updates the favorite time and opens the search results. Any other
            // mode switches to tab 2 and closes.
            await navigationService.NavigateChangeModalViewAsync<ConfirmSubscriptionPageViewModel>();
        }
        else if (operationMode != OPERATION_MODE_3) {

            if (operationMode == OPERATION_MODE_5 || operationMode == OPERATION_MODE_8) {
                await navigationService.PopModalAsync(true);
            } else {
                navigationService.TabPageMove(2);
                await navigationService.PopModalAsync(true);
            }
        }
        else {
            SetFavoriteItemTransfer(date);
            await navigationService.NavigateChangeModalViewAsync<RouteSearchResultPageViewModel>();
        }
    }

    /// <summary>
    /// エラーチェック
    /// </summary>
    /// <param name="selectDateList">選択された日付</param>
    /// <returns>エラーメッセージ</returns>
    private string ErrorCheck(IEnumerable<DateTime> selectDateList) {
        // Only an empty list fails. The message text is looked up by its comment key in the stored
        // CommentSetting.
        if (!selectDateList.Any()) {
            var commentDic = localDataStore.GetDataStore<CommentSetting>();
            return commentDic.GetCommentStore("018033");
        }
        return string.Empty;
    }

    /// <summary>
    /// すべて選択するがクリックされた時
    /// </summary>
    private async Task BtnSelectAll_Clicked() {

        // Only enabled days are touched, so disabled days keep their state. The decision button is
        // enabled without counting selections, and ErrorCheck still rejects an empty choice when
        // decision is pressed.
        EntScreenData.MonthInfoList.GetAllDayInfoList().ToList().ForEach(x => { 
            if (x.IsEnabled) {
                x.IsSelected = true;
            }
        });

        EntScreenData.IsEnabledDecision = true;

        await Task.Delay(1);
    }

    /// <summary>
    /// すべて削除するがクリックされた時
    /// </summary>
    private async Task BtnDeleteAll_Clicked() {

        EntScreenData.MonthInfoList.GetAllDayInfoList().ToList().ForEach(x => {
            if (x.IsEnabled) {
                x.IsSelected = false;
            }
        });

        // Clears only enabled days, then disables the decision button whatever the result.
        EntScreenData.IsEnabledDecision = false;

        await Task.Delay(1);
    }

    /// <summary>
    /// キャンセルボタンの処理
    /// </summary>
    /// <returns></returns>
    private async Task BtnCancel_Clicked() {

        // In mode 3, QuickSeniId and not TransitionParent decides which tab to return to.
        var transitionParent = localDataStore.GetDataStore<DtaScrStt>().QuickSeniId;
        var operationMode = localDataStore.GetDataStore<DtaScrStt>().OperationMode;
        var bussinessKbn = localDataStore.GetDataStore<DtaScrStt>().BusinessKbn;

        // Clears SelectRideDate before navigating, so the previous screen sees no chosen dates.
        CancelEventItemTransfer();

        // OperationModeが5かつ、BusinessKbnが取消し
        if (operationMode == OPERATION_MODE_5 && bussinessKbn == DTA_SCRSTT_BUSINESSKBN_TORIKESI) {
            await navigationService.NavigateChangeModalViewAsync<UnusedTicketDetailsPageViewModel>();
        }
        else if (operationMode != OPERATION_MODE_3) {

            if (operationMode == OPERATION_MODE_5 || operationMode == OPERATION_MODE_8) {
                await navigationService.PopModalAsync(true);
            }
            else {
                navigationService.TabPageMove(2);
                await navigationService.PopModalAsync(true);
            }
        }
        else {
            // "DSAJS005" returns to tab 0, "DSAJS401" returns to tab 1, and "DSAJS402" or null
            // only closes the modal. Any other value performs no navigation.
            if (transitionParent == "DSAJS005") {
                navigationService.TabPageMove(0);
                await navigationService.PopModalAsync(true);
            }
            else if (transitionParent == "DSAJS401") {
                navigationService.TabPageMove(1);
                await navigationService.PopModalAsync(true);
            }
            else if (transitionParent == "DSAJS402" || transitionParent == null) {
                await navigationService.PopModalAsync(true);
            }
        }
    }

    /// <summary>
    /// 在来線チケットレス申込み時、詳細案内を選択した時のアクション
    /// </summary>
    private async Task BtnTicketlessDetailGuide_Clicked() {
        var ticketlessDetailGuideUrl = string.Empty;

        // If no URL setting exists for the key, an empty string is passed to the browser launcher.
        var urlSetting = localDataStore.GetDataStore<ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.UrlSetting>().GetUrlSettingData("DSAJS104-TICKETLESS-DETAIL-GUIDE");
        if (urlSetting != null) {
            ticketlessDetailGuideUrl = urlSetting.Url;
        }

        await navigationService.ExecuteLaunchExternalBrowserAsync(ticketlessDetailGuideUrl);
    }

    #region "Busyness Class"

    /// <summary>
    /// 操作モードにより処理を振り分ける
    /// </summary>
    public void CheckOperationStatus() {
        // Mode 3 goes through the night, membership and credit checks before the calendar. Every
        // other mode builds the calendar at once.
        var operationMode = localDataStore.GetDataStore<DtaScrStt>().OperationMode;

        switch (operationMode) {
            case OPERATION_MODE_3: // お気に入り通常投売モード
                FavoriteQuickFlow();
                break;
            default:
                CreateCalendarData();
                break;
        }
    }

    /// <summary>
    /// お気に入り通常投売フロー
    /// </summary>
    private void FavoriteQuickFlow() {
        var screenData = localDataStore.GetDataStore<DtaScrStt>();

        #region　夜間確認処理

        // When the night check is true, error code "8008" is written into the stored DtaScrStt and
        // a dialog is shown, and the calendar is not built.
        var checkNight = CheckNightAvailableTime(localDataStore.GetDataStore<DtaSVDate>().SvDate, localDataStore.GetDataStore<AppSettings>());
        if (checkNight) {

            localDataStore.GetDataStore<DtaScrStt>().ErrCodeRenban = "8008"; // エラーコードをセットしておく。

            // お知らせ文言を取得。
            GetNightAvailableTime(localDataStore.GetDataStore<AppSettings>());
            var commentDic = localDataStore.GetDataStore<CommentSetting>();

            var msg = commentDic.GetCommentStore("011009");
            // The error dialog uses QuickSeniId here as the parent screen.
            // CheckValidAdultCreditCard uses TransitionParent instead.
            CreateErrer(screenData.QuickSeniId, msg);
            return;
        }

        #endregion

        AdultHolidayClubMemberCheck();

    }

    /// <summary>
    /// 大人休日倶楽部会員有無チェック
    /// </summary>
    public void AdultHolidayClubMemberCheck() {
        // With WbSbt "1", the flags are set and DtcIfdata is reset before AI-114 is called. Its
        // callback continues in CallBackGetMembershipManagementInformation. Any other WbSbt builds
        // the calendar directly.
        var dtaPHCondData = localDataStore.GetDataStore<DtaPHCond>();
        if (dtaPHCondData.WbSbt == WB_SBT_1) {
            SetDtuRuser();
            localDataStore.SetDataStore(new DtcIfdata());
            _modelInstance.CommunicateDuringInitializationProcess(BusinessCommon.Share.Constant.WebApiIdCollection["AI-114"], SelfCallBackGetMembershipManagementInformationProcessing);
        }
        else {
            CreateCalendarData();
        }
    }

    /// <summary>
    /// クレジットカード登録済み：true　クレジットカード未登録：false
    /// </summary>
    /// <returns></returns>
    public bool CheckCreditCard() {

        // Returns true at the first card whose ViewSbtShosai is one of the two accepted values. A
        // null list or no match returns false, and expiry is not checked here.
        DtuCredit dtuCredit = localDataStore.GetDataStore<DtuCredit>();

        // クレジットカードを取得
        if (dtuCredit.CreditCards == null) {
            return false;
        }

        for (int i = 0;i < dtuCredit.CreditCards.Length; i++) {
            if (dtuCredit.CreditCards[i].ViewSbtShosai != VIEWSBTSHOSAI_Jipangu && dtuCredit.CreditCards[i].ViewSbtShosai != VIEWSBTSHOSAI_Middle) {
                continue;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 妥当性チェック
    /// </summary>
    /// <param name="screenData"></param>
    public void CheckValidAdultCreditCard(DtaScrStt screenData) {

        // The error code is saved through SetDataStore before the dialog is raised.
        screenData.ErrCodeRenban = "8012"; // エラーコードをセットしておく。
        localDataStore.SetDataStore(screenData);


        var msg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018132");

        CreateErrer(screenData.TransitionParent, msg);
    }

    /// <summary>
    /// カレンダーの設定情報を設定する
    /// </summary>
    private void CreateCalendarData() {


        // The steps run in a fixed order. The display term sets _calendarEnabledRange and the
        // advance reception, the enabled term narrows _enabledTerm, and only then is the day
        // callback built. CreateMonthInfoList then applies that callback to each day in the
        // displayed range.
        var entScreenData = new DateSettingPageEntity();

        var appSettings = localDataStore.GetDataStore<AppSettings>();

        // カレンダー表示期間

        SetCalendarDisplayTerm(out var bussinessDate, out var advancedReception);

        var daterelationList = localDataBase.GetDataTable<Daterelation>();

        // カレンダー有効期間
        SetCalendarEnabledTerm(bussinessDate, advancedReception, daterelationList, entScreenData);

        // ダイヤ改正日以降を非活性にした後に、実際カレンダーの各日の設定処理
        Action<DayInfo> dayInfoSettingAction = GetDayInfoSettingAction(bussinessDate,advancedReception,daterelationList);

        entScreenData.MonthInfoList = CustomCalendarFunction.CreateMonthInfoList(_calendarEnabledRange.From, _calendarEnabledRange.To, dayInfoSettingAction,
                                                                                 PageViewPattern == PageViewPattern.EarlyReservationSelection);

        if (entScreenData.MonthInfoList.Count > 0) {
            // The first month uses the template with extra title space only when
            // SetCalendarEnabledTerm has set a schedule or fare-revision comment.
            entScreenData.MonthInfoList.First().UseAppendMonthTitleTemplate = !string.IsNullOrEmpty(entScreenData.RescheduleComment) || 
                                                                              !string.IsNullOrEmpty(entScreenData.FareRevisionComment);
        }

        switch (PageViewPattern) {
            case PageViewPattern.MultiSelection:
                // The selection limit comes from the SelectionTicketlessPreReqDays app setting.
                entScreenData.MaxSelectCount = Functions.ToInt(appSettings.GetAppSettingData("SelectionTicketlessPreReqDays"));
                // When days are already selected from a stored SelectRideDate, the first one
                // decides which side of the revision date stays enabled. This matches what a tap
                // would do.
                if (_doControlRescheduleDate) {
                    var monthInfoList = entScreenData.MonthInfoList.GetAllDayInfoList();
                    var selectedMonth = monthInfoList.FirstOrDefault(x => x.IsSelected);
                    if (selectedMonth != null) {
                        SetNotEnabledBoundaryRescheduleDate(selectedMonth.Date, monthInfoList);
                    }
                }
                break;
            case PageViewPattern.MultiCancelSelection:
                // Cancel mode starts with decision disabled. CallCustomCalendarDaySelectChanged
                // enables it once any day is selected.
                entScreenData.IsEnabledDecision = false;
                break;
            case PageViewPattern.EarlyReservationSelection:
                EarlyReservationTitleJudge();
                break;
        }

        EntScreenData = entScreenData;

        InitializeCommunicationCompleted();
    }

    private void SetCalendarDisplayTerm(out string bussinessDate, out ResultAdvanceReceptionDateObject? advancedReception) {

        // The business date string is later cut with Substring(0, 8) for the early-reservation
        // range, so it must be at least eight characters long.
        bussinessDate = GetBusinessDate(localDataStore.GetDataStore<AppSettings>());

        advancedReception = null;

        // カレンダーの設定情報を取得
        var screenData = localDataStore.GetDataStore<DtaScrStt>();

        // Multi selection uses the advance reception range truncated to dates. Cancel selection
        // spans the earliest to the latest stored ride date, in any input order. Early reservation
        // uses the CalcDateEarlyReserve range. All other patterns use the normal reception range.
        switch (PageViewPattern) {
            case PageViewPattern.MultiSelection:
                // 事前受付
                advancedReception = BizComParts10_GetAdvanceReception(localDataStore, bussinessDate);
                _calendarEnabledRange.From = advancedReception.Value.FromDate.Date;
                _calendarEnabledRange.To = advancedReception.Value.ToDate.Date;
                break;
            case PageViewPattern.MultiCancelSelection:
                // SelectRideDate must be non-null here. An empty or unparsable entry reaches
                // StringToDateTime, and Min or Max needs at least one element.
                var tmpRange = screenData.SelectRideDate.Split(',').Select(x => x.StringToDateTime()).ToArray();
                _calendarEnabledRange.From = tmpRange.Min();
                _calendarEnabledRange.To = tmpRange.Max();
                break;
            case PageViewPattern.EarlyReservationSelection:
                _earlyReservationRange = CalcDateEarlyReserve(localDataStore, bussinessDate.Substring(0, 8), PastOrFutureFlag.FUTURE, Enum.Parse<eOperationMode>(screenData.OperationMode), bussinessDate);
                _calendarEnabledRange.From = _earlyReservationRange.From;
                _calendarEnabledRange.To = _earlyReservationRange.To;
                break;
            default:
                // 通常予約
                var normalReception = GetNormalReception(localDataStore, bussinessDate, screenData.OperationMode);
                _calendarEnabledRange.From = normalReception.FromDate;
                _calendarEnabledRange.To = normalReception.ToDate;
                // Mode 1 also fetches the advance reception. If its end date is later than the
                // normal range, To is pushed out to it, so the calendar covers both ranges.
                if (screenData.OperationMode == OPERATION_MODE_1) {
                    advancedReception = BizComParts10_GetAdvanceReception(localDataStore, bussinessDate);
                    if (_calendarEnabledRange.To < advancedReception.Value.ToDate.Date) {
                        _calendarEnabledRange.To = advancedReception.Value.ToDate.Date;
                    }
                }
                break;
        }

    }
    /// <summary>
    /// カレンダーの活性性を設定する（ダイヤ改正日のボーダーはまたセットする。）
    /// </summary>
    /// <param name="bussinessDate"></param>
    /// <param name="advancedReception"></param>
    /// <param name="daterelationList"></param>
    /// <param name="entScreenData"></param>
    private void SetCalendarEnabledTerm(string bussinessDate, ResultAdvanceReceptionDateObject? advancedReception, List<Daterelation> daterelationList, DateSettingPageEntity entScreenData) {

        // The cancel pattern keeps the whole displayed range. Its day callback enables only the
        // stored ride dates.
        if (PageViewPattern == PageViewPattern.MultiCancelSelection) {
            return;
        }

        var appSettings = localDataStore.GetDataStore<AppSettings>();
        var screenData = localDataStore.GetDataStore<DtaScrStt>();

        _enabledTerm.From = _calendarEnabledRange.From;
        _enabledTerm.To = _calendarEnabledRange.To;
        var bussDate = bussinessDate.StringToDateTime().Date;
        // 運賃変更対応
        var fareRevisionList = Functions.GetFareRevision(daterelationList).Select(x => x.Date.StringToDateTime().Date);
        if (PageViewPattern == PageViewPattern.MultiSelection) {
            // 事前受付利用可能日が営業日前日始まりの設定になっているので、見栄え上ここでその分は除外するようにしている。
            fareRevisionList = fareRevisionList.Where(x => bussDate < x);
        }
        else {
            fareRevisionList = fareRevisionList.Where(x => _calendarEnabledRange.From <= x && x <= _calendarEnabledRange.To);
        }

        // Early reservation skips this cap. Otherwise the earliest revision date after the
        // business date sets a cutoff.
        if (PageViewPattern != PageViewPattern.EarlyReservationSelection && fareRevisionList.Any()) {
            var fareRevisionDate = fareRevisionList.Min();
            if (bussDate < fareRevisionDate) {
                // Single selection passes the negated AddCreditSalesDate setting as the day
                // offset, and other patterns pass 0. Both go to BusinessRelatedDateCalculation
                // together with the ReserveRangeByMonth setting.
                var lastDay = PageViewPattern == PageViewPattern.SingleSelection ? Functions.ToInt(appSettings.GetAppSettingData("AddCreditSalesDate")) * -1 : 0;
                var fareRevisionLastDay = (Functions.BusinessRelatedDateCalculation(fareRevisionDate.ToString("yyyyMMdd"), PastOrFutureFlag.FUTURE,
                                                                                             Functions.ToInt(appSettings.GetAppSettingData("ReserveRangeByMonth")), lastDay)).StringToDateTime();
                // In single selection with an advance reception, a cutoff on or before its
                // FromDate is raised to that FromDate.
                if (PageViewPattern == PageViewPattern.SingleSelection && advancedReception != null && fareRevisionLastDay <= advancedReception.Value.FromDate) {
                    fareRevisionLastDay = advancedReception.Value.FromDate;
                }

                // If the enabled term reaches the cutoff day, its last enabled day becomes the day
                // before the cutoff. The comment then names the cutoff in M月d日 form.
                if (_enabledTerm.To >= fareRevisionLastDay) {
                    _enabledTerm.To = fareRevisionLastDay.AddDays(-1);
                    entScreenData.FareRevisionComment = string.Format(BusinessCommon.Share.Constant.str_Guidance_DSAJS104_4, fareRevisionLastDay.ToString("M月d日"));
                }
            }
        }

        if (PageViewPattern == PageViewPattern.MultiSelection) {
            // advancedReception was set by SetCalendarDisplayTerm for multi selection, so .Value
            // is read here without a null check. Only revision dates inside its range count.
            var rescheduleDateList = Functions.GetScheduleRevision(daterelationList).Select(x => x.Date.StringToDateTime().Date).Where(x => advancedReception.Value.FromDate <= x && x <= advancedReception.Value.ToDate);

            if (rescheduleDateList.Any()) {
                _rescheduleDate = rescheduleDateList.Min();

                var ticketlessTermBeforeRevision = Functions.GetTicketlessAvailableDateBeforeRevision(daterelationList).Select(x => x.Date.StringToDateTime()).Where(x => x < _rescheduleDate.Value);

                // When ticketless dates before the revision exist and the latest is after the
                // business date, the term ends the day before the revision. Otherwise both sides
                // stay enabled, a different comment is shown, and per-selection boundary control
                // is switched on.
                if (ticketlessTermBeforeRevision.Any() && bussDate < ticketlessTermBeforeRevision.Max()) {
                    if (_rescheduleDate.Value <= _enabledTerm.To) {
                        _enabledTerm.To = _rescheduleDate.Value.AddDays(-1);
                    }
                    entScreenData.RescheduleComment = string.Format(BusinessCommon.Share.Constant.str_Guidance_DSAJS104_2, _rescheduleDate.Value.ToString("M月d日"));
                } else {
                    entScreenData.RescheduleComment = string.Format(BusinessCommon.Share.Constant.str_Guidance_DSAJS104_3, _rescheduleDate.Value.ToString("M月d日"));
                    _doControlRescheduleDate = true;
                }
            }
        }
        // In modes 5 and 8, To is capped at DateOfUse plus LastChangeTerm months. Any exception in
        // these steps is logged and turned into an InvalidOperationException.
        switch (screenData.OperationMode) {
            case OPERATION_MODE_5:
            case OPERATION_MODE_8:
                var UsageState_DTNADTIL = localDataStore.GetDataStore<DtaNadtil>();
                try {
                    var lastChangeMasterMonth = int.Parse(appSettings.GetAppSettingData("LastChangeTerm"));
                    var lastChangeDate = UsageState_DTNADTIL.DateOfUse.StringToDateTime().AddMonths(lastChangeMasterMonth);
                    if (_enabledTerm.To > lastChangeDate) {
                        _enabledTerm.To = lastChangeDate;
                    }
                }
                catch {
                    ConsoleLog.WriteLine("The contents of appSettings_LastChangeTerm is invalid. ScreenID: DSAJS104");
                    ConsoleLog.WriteLine(Environment.StackTrace);
                    throw new InvalidOperationException();
                }
                break;
        }
        if (PageViewPattern == PageViewPattern.EarlyReservationSelection) {
            var keikakuCrStartDate = appSettings.GetAppSettingData("BeforPressReleaseEarlyReserveStartDate").StringToDateTime();
            var keikakuCrEndDate = appSettings.GetAppSettingData("BeforPressReleaseEarlyReserveEndDate").StringToDateTime();
            var kaifuDate = appSettings.GetAppSettingData("BeforPressReleaseEarlyReserveDate").StringToDateTime();

            var keikakuCrAfterStartDate = appSettings.GetAppSettingData("AfterPressReleaseEarlyReserveStartDate").StringToDateTime();
            var keikakuCrAfterEndDate = appSettings.GetAppSettingData("AfterPressReleaseEarlyReserveEndDate").StringToDateTime();
            var kaifuAfterDate = appSettings.GetAppSettingData("AfterPressReleaseEarlyReserveDate").StringToDateTime();

            // If the business date lies inside both windows, the after-window date is used, and
            // inside only the first window the before-window date is used. Each branch only lowers
            // To, and only when the date is within the early range and below the current To.
            if (keikakuCrStartDate <= bussDate && bussDate <= keikakuCrEndDate) {
                if (keikakuCrAfterStartDate <= bussDate && bussDate <= keikakuCrAfterEndDate) {
                    if (kaifuAfterDate <= _earlyReservationRange.To && kaifuAfterDate < _enabledTerm.To) {
                        _enabledTerm.To = kaifuAfterDate;
                    }
                } else {
                    if (kaifuDate <= _earlyReservationRange.To && kaifuDate < _enabledTerm.To) {
                        _enabledTerm.To = kaifuDate;
                    }
                }
            }
            // This repeats the after-window cap on its own. It changes nothing when the first
            // block has already applied the same date, so only the case where the business date is
            // in the after window alone is new.
            if (keikakuCrAfterStartDate <= bussDate && bussDate <= keikakuCrAfterEndDate) {
                if (kaifuAfterDate <= _earlyReservationRange.To && kaifuAfterDate < _enabledTerm.To) {
                    _enabledTerm.To = kaifuAfterDate;
                }
            }
            if (screenData.OperationMode == OPERATION_MODE_5) {
                // Only mode 5 needs the non-early range, which the day callback uses to disable
                // days.
                _nonEarlyReservationRange = CalcDateEarlyReserveBadRange(localDataStore, bussinessDate.Substring(0, 8), PastOrFutureFlag.FUTURE, bussinessDate);
            }
            try {
                // A non-empty EarlyReserveStartDate later than the early range start moves the
                // enabled start forward. A missing key is only logged, and the term stays as it
                // was.
                var sVal = appSettings.GetAppSettingData("EarlyReserveStartDate");
                if (!string.IsNullOrEmpty(sVal)) {
                    var retVal = sVal.StringToDateTime();
                    if (retVal > _earlyReservationRange.From) {
                        _enabledTerm.From = retVal;
                    }
                }
            }
            catch (ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting.CommonNotFoundAppSettingException ex) {
                ConsoleLog.WriteLine(ex.Message);
                ConsoleLog.WriteLine("NotFoundAppSettingException:appSetting.earlyReserveStartDate");
            }
        }
    }

    private Action<DayInfo> GetDayInfoSettingAction(string bussinessDate, ResultAdvanceReceptionDateObject? advancedReception, List<Daterelation> daterelationList) {

        var screenData = localDataStore.GetDataStore<DtaScrStt>();
        // A null SelectRideDate gives an empty list, so Contains checks below never see null.
        List<DateTime> rideDateList = screenData.SelectRideDate?.Split(',').Select(x => x.StringToDateTime().Date).ToList();
        rideDateList ??= new List<DateTime>();

        // The returned lambdas read _enabledTerm and the other range fields when
        // CreateMonthInfoList runs them. By then SetCalendarEnabledTerm has finished narrowing
        // them.
        switch (PageViewPattern) {
            case PageViewPattern.SingleSelection:
            case PageViewPattern.MultiSelection:
            case PageViewPattern.EarlyReservationSelection:
                var bussDate = bussinessDate.StringToDateTime().Date;
                var fareRevisionList = Functions.GetFareRevision(daterelationList).Select(x => x.Date.StringToDateTime().Date);
                var rescheduleDateList = Functions.GetScheduleRevision(daterelationList).Select(x => x.Date.StringToDateTime().Date);

                return dayInfo => {

                    var yyyyMMdd = dayInfo.Date.ToString("yyyyMMdd");

                    // Days inside the enabled term get their holiday flag and are pre-selected
                    // when stored in SelectRideDate. All other days are disabled.
                    if (IsTermed(dayInfo.Date, _enabledTerm)) {
                        dayInfo.IsHoliday = Functions.CheckHoliday(daterelationList, yyyyMMdd);
                        dayInfo.IsSelected = rideDateList.Contains(dayInfo.Date);
                    }
                    else {
                        dayInfo.IsEnabled = false;
                    }

                    var commentList = new ObservableCollection<string>();

                    switch (PageViewPattern) {
                        case PageViewPattern.SingleSelection:
                            // Single selection labels the business date, any day inside the
                            // advance reception range, and fare-revision days.
                            if (dayInfo.Date == bussDate) {
                                commentList.Add("本日");
                            }
                            if (advancedReception != null && IsTermed(dayInfo.Date, advancedReception.Value)) {
                                commentList.Add("事前");
                            }
                            if (fareRevisionList.Contains(dayInfo.Date)) {
                                commentList.Add("運賃改定日");
                            }
                            break;
                        case PageViewPattern.MultiSelection:
                            if (dayInfo.IsEnabled) {
                                // The low-season colour wins when a day is both low and busy
                                // season. Disabled days keep their default background.
                                if (Functions.CheckLowSeason(daterelationList, yyyyMMdd)) {
                                    dayInfo.BackgroundColor = CalendarConst.DAY_BACKGROUND_COLOR_LOW_SEASON;
                                }
                                else if (Functions.CheckBusySeason(daterelationList, yyyyMMdd)) {
                                    dayInfo.BackgroundColor = CalendarConst.DAY_BACKGROUND_COLOR_BUSY_SEASON;
                                }
                            }
                            if (rescheduleDateList.Contains(dayInfo.Date)) {
                                commentList.Add("ダイヤ改正日");
                            }
                            if (fareRevisionList.Contains(dayInfo.Date)) {
                                commentList.Add("運賃改定日");
                            }
                            break;
                        case PageViewPattern.EarlyReservationSelection:
                            if (fareRevisionList.Contains(dayInfo.Date)) {
                                commentList.Add("運賃改定日");
                            }
                            // Mode 1 labels days inside both the early range and the enabled term.
                            // Mode 5 disables days in the non-early range and labels enabled-term
                            // days after its end. Any other mode adds only the fare-revision
                            // label.
                            if (screenData.OperationMode == OPERATION_MODE_1) {
                                if (IsTermed(dayInfo.Date, _earlyReservationRange) &&
                                    IsTermed(dayInfo.Date, _enabledTerm)) {
                                    commentList.Add("早期");
                                }
                            }
                            else if (screenData.OperationMode == OPERATION_MODE_5) {
                                if (IsTermed(dayInfo.Date, _nonEarlyReservationRange)) {
                                    dayInfo.IsEnabled = false;
                                }
                                if (dayInfo.Date == bussDate) {
                                    commentList.Add("本日");
                                }
                                if (IsTermed(dayInfo.Date, _enabledTerm) && dayInfo.Date > _nonEarlyReservationRange.To) {
                                    commentList.Add("早期");
                                }
                            }
                            break;
                    }

                    // The list is assigned only when it has entries, so days with no labels keep
                    // whatever DefaultCommentList they already had.
                    if (commentList.Any()) {
                        dayInfo.DefaultCommentList = commentList;
                    }
                };

            // Used for cancel selection. Only stored ride dates stay enabled, with the advance
            // colours, a default label and a label shown when selected.
            default:
                return dayInfo => {
                    if (rideDateList.Contains(dayInfo.Date)) {
                        dayInfo.UseCustomStyle = true;
                        dayInfo.CustomCircleColor = CalendarConst.DAY_CIRCLE_ADVANCE_COLOR;
                        dayInfo.CustomDayTextColor = CalendarConst.DAY_TEXT_ADVANCE_COLOR;
                        dayInfo.DefaultCommentList = new ObservableCollection<string>() { "事前" };
                        dayInfo.SelectCommentList = new ObservableCollection<string>() { "取消" };
                    }
                    else {
                        dayInfo.IsEnabled = false;
                    }
                };
        }
    }

    /// <summary>
    /// Both ends are inclusive and the full DateTime is compared. A term whose From equals To
    /// therefore matches only that exact value.
    /// </summary>
    private bool IsTermed(DateTime date, DateRange term) {
        return term.From <= date && date <= term.To;
    }

    private void SetNotEnabledBoundaryRescheduleDate(DateTime date, IEnumerable<DayInfo> dayInfoList) {

        // A chosen day before the revision disables the days from the revision to the enabled end.
        // A chosen day on or after it disables the days from the enabled start up to the day
        // before the revision.
        if (date < _rescheduleDate.Value) {
            dayInfoList = dayInfoList.Where(x => _rescheduleDate.Value <= x.Date && x.Date <= _enabledTerm.To);
        } else {
            dayInfoList = dayInfoList.Where(x => _enabledTerm.From <= x.Date && x.Date < _rescheduleDate.Value);
        }
        dayInfoList.ToList().ForEach(x => x.IsEnabled = false);
    }

    /// <summary>
    /// カレンダーの日付選択状態変更時
    /// </summary>
    /// <param name="dayInfo">選択された日付情報</param>
    private void CustomCalendar_DaySelectChanged(DayInfo dayInfo) {
        // Returns without action when IsExecuteCommand rejects the call, given this handler name
        // and 0.2.
        if (!IsExecuteCommand("CustomCalendar_DaySelectChanged", 0.2)) {
            return;
        }
        _dayInfo = dayInfo;
        ViewModelSelfEvent(CALENDAR_DAY_SELECT_CHANGED);
        _dayInfo = null;
    }

    /// <summary>
    /// カレンダー選択時処理
    /// </summary>
    private async Task CallCustomCalendarDaySelectChanged() {

        switch (PageViewPattern) {
            case PageViewPattern.MultiSelection:
                if (_doControlRescheduleDate) {
                    var dayInfoList = EntScreenData.MonthInfoList.GetAllDayInfoList();
                    // Selecting a day applies the revision boundary. Deselecting re-enables the
                    // whole enabled term only when no day remains selected, so days outside the
                    // term stay disabled.
                    if (_dayInfo.IsSelected) {
                        SetNotEnabledBoundaryRescheduleDate(_dayInfo.Date, dayInfoList);
                    } else {
                        // 一つでも選択状態（デフォルトの重複選択状態は除く）の状態の日付を選択したとき以外は、活性化しない。
                        // 削除するときに、自分自身は非選択になっているがバインドのメソッドついては先に評価される。
                        if (!dayInfoList.Any(x => x.IsSelected == true)) {
                            dayInfoList.Where(x => _enabledTerm.From <= x.Date && x.Date <= _enabledTerm.To).ToList().ForEach(x => x.IsEnabled = true);
                        }
                    }
                }
                break;
            case PageViewPattern.MultiCancelSelection:
                // Decision stays enabled exactly while at least one day is selected.
                EntScreenData.IsEnabledDecision = EntScreenData.MonthInfoList.GetAllDayInfoList().Any(x => x.IsSelected);
                break;
        }
        await Task.Delay(1);
    }

    #endregion

    #endregion

    /// <summary>
    /// デストラクタ
    /// </summary>
    public override void Dispose() {
        // Disposes and drops the model, then clears the screen entity before the base class
        // disposes.
        _modelInstance?.Dispose();
        _modelInstance = null;
        ClearProperty(_entScreenData);
        _entScreenData = null;
        base.Dispose();
    }

    #region "アイテム転送"

    /// <summary>
    /// 日付設定成功後　DTA_SCRSTTのパラメータ処理
    /// </summary>
    public void DesicionEventItemTransfer(string date) {

        var screenData = localDataStore.GetDataStore<DtaScrStt>();
        // Stores the comma-joined dates and marks this screen as the parent, which the next screen
        // reads from DtaScrStt.
        screenData.SelectRideDate = date;
        screenData.TransitionParent = "DSAJS104";
        localDataStore.SetDataStore(screenData);

    }

    /// <summary>
    /// キャンセル時　DTA_SCRSTTのパラメータ処理
    /// </summary>
    public void CancelEventItemTransfer() {

        var screenData = localDataStore.GetDataStore<DtaScrStt>();
        // Cancel clears the chosen dates. The parent marker is set the same way as on decision.
        screenData.SelectRideDate = null;
        screenData.TransitionParent = "DSAJS104";
        localDataStore.SetDataStore(screenData);

    }

    /// <summary>
    /// 日付設定画面　決定時のパラメータ処理
    /// </summary>
    public void SetDtcIfdata() {
        // Builds the decision log entry and attaches it to the stored DtcIfdata. The next screen
        // is DSAJS105 for mode 3, DSAJS112 for mode 0 and DSAJS102 for every other mode.
        var operationLog = new OperationLog();
        var screenData = localDataStore.GetDataStore<DtaScrStt>();

        operationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
        operationLog.PrevScreenName = screenData.TransitionParent;
        operationLog.ScreenName = "DSAJS104";

        if (screenData.OperationMode != OPERATION_MODE_3) {
            if (screenData.OperationMode == OPERATION_MODE_0) {
                operationLog.NextScreenName = "DSAJS112";
            }
            else {
                operationLog.NextScreenName = "DSAJS102";
            }
        }
        else {
            operationLog.NextScreenName = "DSAJS105";
        }

        operationLog.OperationName = OPE_LOG_DSAJS104_DESICION_BUTTON_OPERATION;
        operationLog.Param01 = OPE_LOG_DSAJS104_DESICION_BUTTON;
        operationLog.Param02 = screenData.OperationMode;
        operationLog.Param03 = screenData.ReservationKbn;
        operationLog.Param04 = screenData.BusinessKbn;
        operationLog.Param05 = screenData.OrderHope;
        operationLog.Param06 = screenData.RoundTripKbn;
        // Commas become pipes, so a two-date selection is logged as "yyyyMMdd|yyyyMMdd".
        // SelectRideDate must be non-null, which the decision transfer ensures.
        operationLog.Param07 = screenData.SelectRideDate.Replace(",", "|");

        var dtcIfData = localDataStore.GetDataStore<DtcIfdata>();
        dtcIfData.OperationLog = operationLog;
        localDataStore.SetDataStore(dtcIfData);

    }

    /// <summary>
    /// お気に入り通常投売フローの場合
    /// </summary>
    public void SetFavoriteItemTransfer(string date) {
        var dataDtaPhCond = localDataStore.GetDataStore<DtaPHCond>();
        // Keeps the time of day of the stored ride time and puts the chosen date string in front
        // of it. One selected day gives a yyyyMMdd value followed by HHmmss.
        var temp = dataDtaPhCond.JousyaTimeOfUse.StringToDateTime();

        dataDtaPhCond.JousyaTimeOfUse = date + temp.ToString("HHmmss");

        localDataStore.SetDataStore(dataDtaPhCond);
    }

    /// <summary>
    /// お得意様情報取得の要否を設定する
    /// </summary>
    public void SetDtuRuser() {
        // Before the AI-114 call, CsYohi is set to "1" and the five other flags to "0", and the
        // record is stored back.
        var dtuRuser = localDataStore.GetDataStore<DtuRuser>();
        dtuRuser.IcYohi = "0";
        dtuRuser.CsYohi = "1";
        dtuRuser.WariYohi = "0";
        dtuRuser.MailYohi = "0";
        dtuRuser.KihonYohi = "0";
        dtuRuser.PointzandakaYohi = "0";
        localDataStore.SetDataStore(dtuRuser);
    }
    #endregion
}
}
