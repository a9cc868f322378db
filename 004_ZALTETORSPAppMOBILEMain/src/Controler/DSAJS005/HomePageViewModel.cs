/*
 * Runs the home tab. On first display the view model starts a chain of self-dispatched events:
 * server business date, emergency notice, busy-season check, news, favorites sync and screen
 * display judgment. It then fills the bound entities for the title and points area, the emergency
 * notice, the reservation tickets and the favorite trains. Each API step registers its callbacks
 * on HomePageModel and moves on by calling ViewModelSelfEvent with the next event key. For the
 * emergency, news and favorites steps a failure still advances the chain, and two error flags
 * record which of these failed. Button handlers write transition state into the shared DtaScrStt
 * and DtcIfdata stores before switching tabs or opening modal pages.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.AppLocalData;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppState;
using ZALTETOR.SPApp.MOBILE.Common.DB;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS104;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS114;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS202;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS262;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS402;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS611;
using ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS005;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Microsoft.Maui.Storage;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using Microsoft.Maui.Dispatching;
using Mopups.Services;
using EastParm = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.EastParm;
using Reservation = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.Reservation;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS005;

/// <summary>
/// Inherits TopViewModelBase, which supplies localDataStore, navigationService, the command tables
/// and the dialog handling used throughout. ModelInstance is created in InitializeAsync, so no
/// method that touches it may run before that call.
/// </summary>
public class HomePageViewModel : TopViewModelBase
{
    /// <summary>
    /// Created in InitializeAsync. The API steps use it to show and hide the activity indicator and
    /// to hold the success and error callbacks for their next call.
    /// </summary>
    private HomePageModel ModelInstance;

    // 再試行ダイアログのポジションID
    private const int PosID_DSAJS005_Retry_Send_AI_KEY_006 = 5006;
    private const int PosID_DSAJS005_Retry_Send_AI_KEY_426 = 5426;
    private const int PosID_DSAJS005_Retry_Send_AI_KEY_801 = 5801;
    private const int PosID_DSAJS005_Retry_Send_AI_KEY_603 = 5603;
    private const int PosID_DSAJS005_Retry_Send_AI_KEY_605 = 5605;
    private const int PosID_DSAJS005_Retry_Send_AI_KEY_510 = 5510;

    /// <summary>
    /// Maps an API key to the dialog position given to the business-error dialogs, so DialogResult
    /// can tell which step failed when retry is pressed. AI-510 is listed too, but for the codes
    /// handled in BusinessErrorHandlingProcess that key gets position 2 and a close button instead.
    /// </summary>
    Dictionary<string, int> WebApiRetryIdTbl = new Dictionary<string, int>() { { "AI-006", PosID_DSAJS005_Retry_Send_AI_KEY_006 }, { "AI-426", PosID_DSAJS005_Retry_Send_AI_KEY_426 }, { "AI-801", PosID_DSAJS005_Retry_Send_AI_KEY_801 }, { "AI-603", PosID_DSAJS005_Retry_Send_AI_KEY_603 }, { "AI-605", PosID_DSAJS005_Retry_Send_AI_KEY_605 }, { "AI-510", PosID_DSAJS005_Retry_Send_AI_KEY_510 } };
    /// <summary>
    /// Resolved from navigationService in InitializeAsync and used with ?. in
    /// SetGeofenceStartProcess. If it is null, the unregister call is skipped and the cancel-all
    /// and set steps still run.
    /// </summary>
    private IGeolocationController _geolocationController;

    /// <summary>
    /// Set true when the page is built and each time UpDateView runs. HomePage.OnScrolled
    /// recomputes it from the scroll offset and shows its up arrow only while it is false.
    /// </summary>
    private bool _isScrollToStart;

    public bool IsScrollToStart
    {
        get 
        {
            return _isScrollToStart; 
        }
        set
        {
            _isScrollToStart = value;
            OnPropertyChanged("IsScrollToStart"); 
        }
    }

    //===============
    // 画面に表示する情報
    //===============
    private HomePageTitleEntity _HomePageTitleEntity;
    
    public HomePageTitleEntity BindingTitleEntity
    {
        get { return _HomePageTitleEntity; }
        set
        {
            _HomePageTitleEntity = value;
            OnPropertyChanged("BindingTitleEntity");
        }
    }

    //===============
    // ボタン
    //===============
    private string _jrePointuse;
    public string JrePointuse
    {
        get { return _jrePointuse; }
        set
        {
            _jrePointuse = value;
            OnPropertyChanged("JrePointuse");
        }
    }
    public ICommand BuyQuicklyButtonClickedCommand { get; private set; }   //　お気に入りかんたん購入ボタン押下

    public ICommand DetailButtonClickedCommand { get; private set; }

    // 券面を押下
    public ICommand SelectTicketDetailsCommand { get; private set; }

    // QRチケットを表示ボタン押下
    public ICommand ShowQRTicketCommand { get; private set; }

    // 早期予約の申込ボタン表示
    private bool _sokiBtnVisible;
    public bool SokiBtnVisible
    {
        get { return _sokiBtnVisible; }
        set
        {
            _sokiBtnVisible = value;
            OnPropertyChanged("SokiBtnVisible");
        }
    }

    // 障害者割引運賃メニュー
    private bool _shogaishaBtnVisible;
    public bool ShogaishaBtnVisible
    {
        get { return _shogaishaBtnVisible; }
        set
        {
            _shogaishaBtnVisible = value;
            OnPropertyChanged("ShogaishaBtnVisible");
        }
    }

    //===============
    // 緊急お知らせ
    //===============
    private HomePageEmergencyNotificationEntity _HomePageEmergencyNotificationEntity;
    
    public HomePageEmergencyNotificationEntity BindingEmergencyNotificationEntity
    {
        get { return _HomePageEmergencyNotificationEntity; }
        set 
        {
            _HomePageEmergencyNotificationEntity = value;
            OnPropertyChanged("BindingEmergencyNotificationEntity");
        }
    }
    
    //===============
    // 購入した予約
    //===============
    private HomePageReservationEntity _HomePageReservationEntity;

    public HomePageReservationEntity BindingReservationEntity
    {
        get { return _HomePageReservationEntity; }
        set
        {
            _HomePageReservationEntity = value;
            OnPropertyChanged("BindingReservationEntity");
        }
    }
    
    private string _reservationList;

    public string ReservationList
    {
        get { return _reservationList; }
        set
        {
            _reservationList = value;
            OnPropertyChanged("ReservationList");
        }
    }
    
    //===============
    // お気に入りの列車
    //===============
    private HomePageFavoriteEntity _BindingFavoriteEntity;
    
    public HomePageFavoriteEntity BindingFavoriteEntity
    {
        get { return _BindingFavoriteEntity; }
        set
        {
            _BindingFavoriteEntity = value;
            OnPropertyChanged("BindingFavoriteEntity");
        }
    }
   
    /// <summary>
    /// ボタンイベント「JreポイントButton」で使用します。
    /// </summary>
    public const string BUTTON_EVENT_JREPOINTBUTTON = "JrePointButton";
    
    /// <summary>
    /// 再取得API-ボタンイベント(予約情報API)
    /// </summary>
    public const string BUTTON_EVENT_RETRY_API_GET_RESERVATION = "RetryApiReservation";
    
    /// <summary>
    /// チケット一覧の画面へ遷移ボタン
    /// </summary>
    public const string BUTTON_EVENT_GOTO_TICKET_LIST = "EventGotoTicketListButton";

    /// <summary>
    /// ポイント残高が取得できない場合に発生するイベント
    /// </summary>
    public const string ERROR_POINTS_CANNOT_BE_OBTAINED = "Error_PointsCannotBeObtained";
    
    // イベント「緊急御案内情報取得 API」で使用します。
    public const string EVENT_GET_EMERGENCY_GUIDANCE_INFO = "Event_GetGetEmergencyGuidanceInfo";
    // イベント「お知らせ情報取得」で使用します。
    public const string EVENT_GET_NEWS_INFORMATION = "Event_Get_news_information";
    // イベント「お気に入り列車情報取得」で使用します。
    public const string EVENT_GET_NOTIFICATION_INFORMATION = "Event_Get_Notification_Information";
    // イベント「予約情報再取得」で使用します。
    public const string EVENT_GET_RETRY_API_GET_RESERVATION = "Event_RetrySuccessReservationInformation";
    // イベント「画面表示判定 Task」で使用します。
    public const string EVENT_SCREEN_DISPLAY_JUDGMENT = "Event_ScreenDisplayJudgment";
    
    // イベント「繁忙期判定処理」で使用します。
    public const string EVENT_BUSYSEASON_JUDGMENT = "EventBusySeasonJudgment";
    
    // イベント「繁忙期処理」で使用します。
    public const string EVENT_BUSYSEASON_PROCESSING = "EventBusySeasonProcessing";
    
    // イベント「緊急時 API実行」で使用します。
    public const string EVENT_SENDAPI_CLOSING_TEST = "Event_ClosingTest";
    
    // AI426エラーフラグ
    private bool _sendAI426ErrorFlg = false;
    
    // AI801エラーフラグ
    private bool _sendAI801ErrorFlg = false;

    /// <summary>
    /// 区間パラメーター 00 : ホーム
    /// </summary>
    public const int DSAJS005_ItemTransferID_001 = 0;
    /// <summary>
    /// 区間パラメーター 01 : ＪＲＥポイント利用申込
    /// </summary>
    public const int DSAJS005_ItemTransferID_002 = 1;
    /// <summary>
    /// 区間パラメーター 02 : えきねっとチケットレス／申込一覧
    /// </summary>
    public const int DSAJS005_ItemTransferID_003 = 2;
    /// <summary>
    /// 区間パラメーター 03 : お気に入り／新規登録
    /// </summary>
    public const int DSAJS005_ItemTransferID_004 = 3;
    /// <summary>
    /// 区間パラメーター 04 : 早期予約の申込
    /// </summary>
    public const int DSAJS005_ItemTransferID_005 = 4;

    //=============================================
    // 操作情報ログ出力に使用する文言情報などを設定
    //=============================================
    /// <summary>
    /// 操作名称（保有ポイント数照会）
    /// </summary>
    public const string OP_BTN_NAME_POINT_INQUIRY = "保有ポイント数照会";
    /// <summary>
    /// 操作名称（ポイント照会不可）
    /// </summary>
    public const string OP_BTN_NAME_POINT_CANT_INQUIRY = "ポイント照会不可";
    /// <summary>
    /// 操作名称（ポイント利用申込）
    /// </summary>
    public const string OP_BTN_NAME_JRE_POINT_USE_APPLICATIONY = "JRE POINT\n利用申込";
    /// <summary>
    /// 操作名称（申込一覧）
    /// </summary>
    public const string OP_BTN_NAME_RESERVATION_LISTY = "申込一覧";
    /// <summary>
    /// 操作名称（他のお気に入り列車を確認する）
    /// </summary>
    public const string OP_BTN_NAME_CHECK_OTHER_FAVORITESY = "他のお気に入り列車を確認する";
    /// <summary>
    /// 操作名称（QRチケットを表示）
    /// </summary>
    public const string OP_BTN_NAME_SHOW_QR_TICKET = "QRチケットを表示";
    /// <summary>
    /// 操作名称（使用中のチケットが表示されていない場合はこちら）
    /// </summary>
    public const string OP_BTN_NAME_CLICK_NOT_SHOW_USE_TICKET = "使用中のチケットが表示されていない場合はこちら";
    /// <summary>
    /// 操作名称（券面）
    /// </summary>
    public const string OP_BTN_NAME_SELECT_TICKET = "券面";
    /// <summary>
    /// 操作名称（早期予約の申込）
    /// </summary>
    public const string OP_BTN_NAME_SOKI_RESERVATION = "早期予約の申込";

    /// <summary>
    /// 実行機能名（ポイント照会ボタン押下）
    /// </summary>
    public const string OP_NAME_POINT_INQUIRY = "ポイント照会ボタン押下";
    /// <summary>
    /// 実行機能名（ポイントを利用する申込ボタン押下）
    /// </summary>
    public const string OP_NAME_JRE_POINT_USE_APPLICATIONY = "ポイント利用申込を始めるボタン押下";
    /// <summary>
    /// 実行機能名（予約一覧ボタン押下）
    /// </summary>
    public const string OP_NAME_RESERVATION_LISTY = "予約一覧ボタン押下";
    /// <summary>
    /// 実行機能名（他のお気に入りを確認するボタン押下）
    /// </summary>
    public const string OP_NAME_CHECK_OTHER_FAVORITESY = "他のお気に入りを確認するボタン押下";
    /// <summary>
    /// 実行機能名（QRチケットを表示ボタン押下）
    /// </summary>
    public const string OP_NAME_SHOW_QR_TICKET = "QRチケットを表示ボタン押下";
    /// <summary>
    /// 実行機能名（使用中のチケットが表示されていない場合はこちらボタン押下）
    /// </summary>
    public const string OP_NAME_CLICK_NOT_SHOW_USE_TICKET = "使用中のチケットが表示されていない場合はこちらボタン押下";
    /// <summary>
    /// 実行機能名（申込履歴明細選択（券面部タップ））
    /// </summary>
    public const string OP_NAME_SELECT_TICKET = "申込履歴明細選択（券面部タップ）";
    /// <summary>
    /// 実行機能名（早期予約の申込ボタン押下）
    /// </summary>
    public const string OP_NAME_SOKI_RESERVATION = "早期予約の申込ボタン押下";

    public const string DEPART_TIME_YYYY = "yyyy";
    public const string DEPART_TIME_DD = "dd";
    public const string DEPART_TIME_MM = "MM";
    /// <summary>
    /// .NET reads a lone "d" or "M" as a standard date pattern. The "%" prefix makes these the
    /// single-character custom specifiers for day and month without a leading zero.
    /// </summary>
    public const string DEPART_TIME_D = "%d";
    public const string DEPART_TIME_M = "%M";
    
    /// エラー発生時
    /// 「閉じる」ボタン名
    /// Errorメッセージ表示
    public const string DSAJS005_CLOSE_DIALOG = "閉じる";
    /// <summary>
    /// Prefixed to YoyakuNo when tickets are built in SetReservationEntity.
    /// UpdateRelatedInformation and the operation-log builders remove it again with Replace, so the
    /// bare number can be compared and logged.
    /// </summary>
    public const string DSAJS005_FIXEDSTRING_RESERVATION_NUMBER = "予約番号：E";
    public const string DSAJS005_FIXEDSTRING_OPERATOR_OPERATED = "オペレータ操作済";
    public const string DSAJS005_FIXEDSTRING_UNISSUED_TICKET = "未発券";
    public const string DSAJS005_FIXEDSTRING_BEFORE_PAYMENT = "未決済";
    public const string DSAJS005_FIXEDSTRING_IC_CARD_REGISTRATION_NOT_COMPLETED = "ＩＣカード登録未完了";
    public const string DSAJS005_FIXEDSTRING_IC_CARD_NOT_AVAILABLE = "ＩＣカード利用不可";
    public const string DSAJS005_LOGIN_STATUS_JREID = "JRE IDでログイン中";
    public const string DSAJS005_LOGIN_STATUS_EKINETID = "えきねっとIDでログイン中";

    //保有ポイント(３ヶ月以内で最も早いポイント有効期限日)
    //１：再試行不能
    //２：再試行可能
    //３：ポイント参照不可
    public const string NORMAL_POINT_LATEST_EXPIRATION_DATE_RETRY_IMPOSSIBLE = "1";
    /// <summary>
    /// Compared with DtuPoints.Expires. Any of the three codes makes UpdatePointView raise the
    /// point error popup. Only code "2" leaves the inquiry button clickable in
    /// PointInquiryAndDisplayCheck.
    /// </summary>
    public const string NORMAL_POINT_LATEST_EXPIRATION_DATE_RETRY_AVAILABLE = "2";
    public const string NORMAL_POINT_LATEST_EXPIRATION_DATE_POINT_CANNOT_BE_REFERENCED = "3";

    // アイコンファイル名称
    public const string ICON_FILE_NAME_SEAT_TYPE_GREEN = "icon.png";                                       // グリーン
    public const string ICON_FILE_NAME_SEAT_TYPE_RESERVED_SEAT = "equipment_type.png";                     // 指定席
    public const string ICON_FILE_NAME_SEAT_TYPE_GRAN_CLASS = "granclass.png";                             // グランクラス
    public const string ICON_FILE_NAME_SEAT_TYPE_PREMIUM_GREEN = "ts_resulttrainseatspec_pgreen_icon.png"; // プレミアムグリーン
    public const string ICON_FILE_NAME_SEAT_TYPE_UNRESERVED_SEAT = "jibun.png";                            // 自由席

    /// 区間パラメーター「00」についての定義
    /// 通常起動（ホーム画面）表示
    public const string START_KBN_00 = "00";
    /// 区間パラメーター「01」についての定義
    /// えきねっとチケットレスサービス申込一覧（えきねっとチケットレス画面の申込一覧タブ）表示
    public const string START_KBN_01 = "01";
    /// 区間パラメーター「02」についての定義
    ///  検索画面（経路検索画面）表示
    public const string START_KBN_02 = "02";

    ///東日本時パラメーター
    public const string DTA_EASTPR_PARAMETER_JOUSYAYYYY = "JOUSYAYYYY";//乗車日（YYYY）
    /// <summary>
    /// CheckTargetOfRouteSearch reads the boarding year, month and day from DtaEastPr.EastParms
    /// under these names.
    /// </summary>
    public const string DTA_EASTPR_PARAMETER_JOUSYAMM = "JOUSYAMM";//乗車日（MM）
    public const string DTA_EASTPR_PARAMETER_JOUSYADD = "JOUSYADD";//乗車日（DD）
    public const string DTA_EASTPR_PARAMETER_HATSUJIHH = "HATSUJIHH";//発車時刻（HH）
    public const string DTA_EASTPR_PARAMETER_HATSUJIMM = "HATSUJIMM";//発車時刻(MM)
    //========================================
    //引き継ぎのデータに加算するデータ
    //========================================
    private string _quickJousyaTimeOfUse = string.Empty;

    //========================================
    // 操作情報ログ出力用テーブル
    //========================================
    // 遷移先画面名
    private string[] DSAJS005_TransitionDestinationScreenName = new string[] { "DSAJS005", "DSAJS102", "DSAJS201", "DSAJS302", "DSAJS114" };
    // 出力パラメーター01
    private string[] DSAJS005_OutputParameter_01 = new string[] { OP_BTN_NAME_POINT_INQUIRY, OP_BTN_NAME_JRE_POINT_USE_APPLICATIONY, OP_BTN_NAME_RESERVATION_LISTY, OP_BTN_NAME_CHECK_OTHER_FAVORITESY, OP_BTN_NAME_SOKI_RESERVATION };
    // 実行機能名
    private string[] DSAJS005_OperationName = new string[] { OP_NAME_POINT_INQUIRY, OP_NAME_JRE_POINT_USE_APPLICATIONY, OP_NAME_RESERVATION_LISTY, OP_NAME_CHECK_OTHER_FAVORITESY, OP_NAME_SOKI_RESERVATION };
    
    /// <summary>
    /// Only common error -1 is handled here. It shows an OK dialog tagged with the AI-006 retry
    /// position, which DialogResult turns into a restart of the whole start-up chain from
    /// EVENT_SENDAPI_CLOSING_TEST. Every other code goes to the base handler.
    /// </summary>
    protected override void CommonErrorHandlingProcess(int aCommonErrorCode)
    {
        if (aCommonErrorCode == -1)
        {
            CommonErrorDialog_ClosingTest("OK", PosID_DSAJS005_Retry_Send_AI_KEY_006);
        }
        else
        {
            base.CommonErrorHandlingProcess(aCommonErrorCode);
        }
    }

    /// <summary>
    /// For the codes listed below, key AI-510 gets a close button and position 2. Any other key
    /// gets a retry button and its position from WebApiRetryIdTbl, so pressing retry reaches
    /// DialogResult with a position that names the failed step.
    /// </summary>
    protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
    {
        ConsoleLog.WriteLine("ID[" + ViewModelScreenId + "]BusinessErrorHandlingProcess( " + aWebApiErrorCode.ToString() + " , " + aApiKey + " )");

        switch (aWebApiErrorCode)
        {
            //=====================================================
            // 業務共通エラー定義（1XY）
            //=====================================================
            case SP_BUSYINESS_CODE.BUSYINESS_E_NOT_DATA:
                BusinessErrornDialog_NormalProcessing(aApiKey == "AI-510" ? DSAJS005_CLOSE_DIALOG : "再試行", aApiKey == "AI-510" ? 2 : WebApiRetryIdTbl[aApiKey]);
                break;
            case SP_BUSYINESS_CODE.BUSYINESS_E_TIME_OUT:
                BusinessErrornDialog_TimeOut(String.Empty, aApiKey == "AI-510" ? DSAJS005_CLOSE_DIALOG : "再試行", 0, aApiKey == "AI-510" ? 2 : WebApiRetryIdTbl[aApiKey]);
                break;
            case SP_BUSYINESS_CODE.BUSYINESS_E_JRTICKET_SERVICE_VALUE_ERROR:
                BusinessErrornDialog_JRTicketServiceValueError(aApiKey == "AI-510" ? DSAJS005_CLOSE_DIALOG : "再試行", aApiKey == "AI-510" ? 2 : WebApiRetryIdTbl[aApiKey]);
                break;
            case -13:
                BusinessErrornDialog_AbnormalSystemProcessing(aApiKey == "AI-510" ? DSAJS005_CLOSE_DIALOG : "再試行", aApiKey == "AI-510" ? 2 : WebApiRetryIdTbl[aApiKey]);
                break;
            case SP_BUSYINESS_CODE.BUSYINESS_E_HIGH_LOAD:
                BusinessErrornDialog_HighLoad(String.Empty, aApiKey == "AI-510" ? DSAJS005_CLOSE_DIALOG : "再試行", 0, aApiKey == "AI-510" ? 2 : WebApiRetryIdTbl[aApiKey]);
                break;
            case SP_BUSYINESS_CODE.BUSYINESS_E_HIGH_LOAD_ERROR:
                BusinessErrornDialog_HighLoadError(String.Empty, aApiKey == "AI-510" ? DSAJS005_CLOSE_DIALOG : "再試行", 0, aApiKey == "AI-510" ? 2 : WebApiRetryIdTbl[aApiKey]);
                break;
            case SP_BUSYINESS_CODE.BUSYINESS_E_JRTICKET_SERVICE_ERROR:
                BusinessErrornDialog_JRTicketServiceError(String.Empty, aApiKey == "AI-510" ? DSAJS005_CLOSE_DIALOG : "再試行", 0, aApiKey == "AI-510" ? 2 : WebApiRetryIdTbl[aApiKey]);
                break;
            case SP_BUSYINESS_CODE.BUSYINESS_E_HTTP_SERVER_ERROR:
                BusinessErrornDialog_ServerError(String.Empty, aApiKey == "AI-510" ? DSAJS005_CLOSE_DIALOG : "再試行", 2, aApiKey == "AI-510" ? 2 : WebApiRetryIdTbl[aApiKey]);
                break;
            case SP_BUSYINESS_CODE.BUSYINESS_E_BUSINESS_CAL_ERROR:
                BusinessErrornDialog_UnexpectedCase(string.Empty, aApiKey == "AI-510" ? DSAJS005_CLOSE_DIALOG : "再試行", 2, aApiKey == "AI-510" ? 2 : WebApiRetryIdTbl[aApiKey]);
                break;
            // An app-version error shows only an OK button with no position, so it never maps to a
            // retry step in DialogResult.
            case SP_BUSYINESS_CODE.BUSYINESS_E_APP_VERSION_ERROR:
                BusinessErrornDialog_MasterSynchRrequired("OK");
                break;
            case SP_BUSYINESS_CODE.BUSYINESS_E_WAF:
                BusinessErrornDialog_WafError(String.Empty, aApiKey == "AI-510" ? DSAJS005_CLOSE_DIALOG : "再試行", 2, aApiKey == "AI-510" ? 2 : WebApiRetryIdTbl[aApiKey]);
                break;
            //=====================================================
            // 業務共通エラー定義（2XY）
            //=====================================================
            default:
                // Any code not matched above is left to the base class unchanged.
                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                break;
        }
    }

    /// <summary>
    /// 選択されたエラーダイアログのポジションを処理
    /// </summary>
    /// <param name="pos"></param>
    public override void DialogResult(int pos)
    {
        // These are the six retry positions. When start-up came with StartKbn "02", any of them
        // restarts the full chain from EVENT_SENDAPI_CLOSING_TEST rather than re-running only the
        // failed step, so route-search start-up is judged again from the beginning.
        int[] listRetry = { PosID_DSAJS005_Retry_Send_AI_KEY_006, PosID_DSAJS005_Retry_Send_AI_KEY_426, PosID_DSAJS005_Retry_Send_AI_KEY_801, PosID_DSAJS005_Retry_Send_AI_KEY_603, PosID_DSAJS005_Retry_Send_AI_KEY_605, PosID_DSAJS005_Retry_Send_AI_KEY_510 };
        if (listRetry.Contains(pos))
        {
            DtaScrStt dsas = localDataStore.GetDataStore<DtaScrStt>();
            if (dsas.StartKbn == START_KBN_02)
            {
                ViewModelSelfEvent(EVENT_SENDAPI_CLOSING_TEST);
                return;
            }
        }

        // Otherwise each retry position re-runs the step that failed. For example, position 5801
        // (favorites sync) dispatches EVENT_GET_NOTIFICATION_INFORMATION, which redraws the
        // reservation area and calls the favorites API again. Position 5510 re-runs the point
        // button handler.
        switch (pos)
        {
            case PosID_DSAJS005_Retry_Send_AI_KEY_006:
                ViewModelSelfEvent(EVENT_SENDAPI_CLOSING_TEST);
                break;
            case PosID_DSAJS005_Retry_Send_AI_KEY_426:
                ViewModelSelfEvent(EVENT_GET_NEWS_INFORMATION);
                break;
            case PosID_DSAJS005_Retry_Send_AI_KEY_801:
                ViewModelSelfEvent(EVENT_GET_NOTIFICATION_INFORMATION);
                break;
            case PosID_DSAJS005_Retry_Send_AI_KEY_603:
                ViewModelSelfEvent(EVENT_GET_EMERGENCY_GUIDANCE_INFO);
                break;
            case PosID_DSAJS005_Retry_Send_AI_KEY_605:
                ViewModelSelfEvent(EVENT_SCREEN_DISPLAY_JUDGMENT);
                break;
            case PosID_DSAJS005_Retry_Send_AI_KEY_510:
                ViewModelSelfEvent(BUTTON_EVENT_JREPOINTBUTTON);
                break;
            default:
                // Any other position, such as 2 used for AI-510 or for close buttons, closes the
                // error dialog and calls ClearEastParameter. The base class then handles the
                // position before the tab is redrawn.
                ModelInstance.ErrorCloseDialg();
                ClearEastParameter();
                base.DialogResult(pos);
                TabPageUpDateView();
        		break;
        }
    }
    
    // チケット一覧の作成
    private void CreateTicketList()
    {
        // コレクションのやり直し
        if (BindingReservationEntity.TicketAreaEntityList == null)
        {
            // Reuses the bound collection when it exists so the view keeps the same instance.
            // ObservableCollection.Clear raises a reset notification, so the old tickets disappear
            // before the new ones are added.
            BindingReservationEntity.TicketAreaEntityList = new ObservableCollection<TicketAreaEntity>();
        }
        else
        {
            BindingReservationEntity.TicketAreaEntityList.Clear();
        }

        // Reorders the stored reservations so that each parent reservation is followed by its
        // pre-settlement add-on tickets.
        var sortDtaNAHtry = SortAdditionalTickets();

        // If at least one QR ticket is usable by the server date, the usable QR tickets are shown
        // together with the earliest non-QR reservation. Otherwise only the single earliest
        // reservation is shown.
        if (CheckShowData(sortDtaNAHtry))
        {
            SetQRTicketList(sortDtaNAHtry);
        }
        else
        {
            SetOneReservationTicket(sortDtaNAHtry);
        }
    }

    // 加算券の並び替え
    private DtaNAHtry SortAdditionalTickets()
    {
        // The stored list is walked in its own order. The result is built in a new list, so
        // parents keep their relative order and only the children move.
        var dtaNAHtry = localDataStore.GetDataStore<DtaNAHtry>();
        DtaNAHtry sortDtaNAHtry = new DtaNAHtry();
        List<Reservation> reservationList = new();

        // Example: A (PnrRef P1), B (parent P1, 10:00), C (parent P1, 09:00) and D (parent P9, not
        // in the list) give A, C, B, D.
        foreach (var x in dtaNAHtry?.Reservations)
        {
            // 日付を作る yyyyMMddHHmmss
            if (string.IsNullOrEmpty(x.DateTimeOfUse))
            {
                // Fills a missing DateTimeOfUse from DateOfUse in yyyyMMddHHmmss form. This text
                // sorts in the same order as time, so the OrderBy calls on this string in this
                // class sort chronologically.
                var dt = x.DateOfUse.StringToDateTime();
                x.DateTimeOfUse = dt.ToString("yyyyMMddHHmmss");
            }
            // 事前精算運賃の場合の並び順
            if (!string.IsNullOrEmpty(x.BeforeBuyingPnrRef))
            {
                // A child whose parent is in the list is skipped here, because it is added right
                // after that parent. A child whose parent is absent is kept at its own position.
                var beforeItem = dtaNAHtry.Reservations.Any(item => item.PnrRef == x.BeforeBuyingPnrRef);
                if (beforeItem == false)
                {
                    reservationList.Add(x);
                }
            }
            else
            {
                // 事前精算分割IDがnullの場合の並び
                var relationsArr = dtaNAHtry.Reservations.Where((item) => item.BeforeBuyingPnrRef == x.PnrRef).ToArray();
                Reservation[] sortedItem = null;
                // This reservation's children are sorted by DateTimeOfUse only when there are two
                // or more. A single child, or none, is used as found.
                if (relationsArr is { Length: >= 2 })
                {
                    sortedItem = relationsArr.OrderBy(item => item.DateTimeOfUse).ToArray();
                }
                else
                {
                    sortedItem = relationsArr;
                }

                // The parent is added first and its children directly after it, whatever their
                // positions in the stored list.
                reservationList.Add(x);
                if (sortedItem != null && sortedItem.Length != 0)
                {
                    reservationList.AddRange(sortedItem);
                }
            }
        }
        // The result is a new DtaNAHtry holding only Reservations. It is returned to the caller
        // and not written to the store.
        sortDtaNAHtry.Reservations = reservationList.ToArray();

        return sortDtaNAHtry;
    }

    // QRチケットのデータが1つでもあるか
    // 押せるQRチケットがあるか（使用日が現在日付以下）
    private bool CheckShowData(DtaNAHtry sortDtaNAHtry)
    {
        // Uses the server date from DtaSVDate, not the device clock, and compares calendar dates
        // only. A QR ticket dated on or before the server day qualifies; one dated the next day
        // does not. Entries with DelFlg true never count.
        var svDate = localDataStore.GetDataStore<DtaSVDate>().SvDate;
        return sortDtaNAHtry.Reservations.Any(
            x =>
                x.DelFlg != true &&
                x.QrReserveFlg &&
                svDate.StringToDateTime().Date >= x.DateOfUse.StringToDateTime().Date);
    }

    // QRチケットと事前精算分割の組み合わせ表示させる
    private void SetQRTicketList(DtaNAHtry sortDtaNAHtry)
    {
        var svDate = localDataStore.GetDataStore<DtaSVDate>().SvDate;
        // Ensures that the earliest non-QR reservation is inserted only once even if several
        // entries share its YoyakuNo.
        var beforeBuyingPnrRef = false;
        // The earliest non-deleted, non-QR reservation by DateTimeOfUse, or null when there is
        // none. In that case only QR tickets are listed.
        var reservationBeforeBuys = sortDtaNAHtry.Reservations.OrderBy(item => item.DateTimeOfUse).FirstOrDefault(x => !x.QrReserveFlg && x.DelFlg != true);
        foreach (var x in sortDtaNAHtry.Reservations)
        {
            if (x.DelFlg != true)
            {
                if (x.QrReserveFlg)
                {
                    if (svDate.StringToDateTime().Date >= x.DateOfUse.StringToDateTime().Date)
                    {
                        // A usable QR ticket is added in sorted order and skips the check below.
                        SetReservationEntity(x);
                        continue;
                    }
                }
            }
            
            // Matching on YoyakuNo places the earliest non-QR reservation at the first entry that
            // shares its number and was not added as a QR ticket. Its position among the QR
            // tickets therefore follows the sorted list.
            if (beforeBuyingPnrRef == false && reservationBeforeBuys != null && reservationBeforeBuys.YoyakuNo == x.YoyakuNo)
            {
                SetReservationEntity(reservationBeforeBuys);
                beforeBuyingPnrRef = true;
            }
        }
    }

    // 利用日の最も早い予約を1件表示する
    private void SetOneReservationTicket(DtaNAHtry sortDtaNAHtry)
    {
        // Adds nothing when the list is empty or every entry is deleted, which leaves the ticket
        // area empty.
        var reservation = sortDtaNAHtry.Reservations.OrderBy(item => item.DateTimeOfUse).FirstOrDefault(x => x.DelFlg != true);
        if (reservation != null)
        {
            SetReservationEntity(reservation);
        }
    }
    
    /// <summary>
    /// Push通知から遷移してきた時（DSAJS005専用）
    /// </summary>
    private void LocalPushProcess()
    {
        // Runs only for start type "04". The push Parameter is matched against each ticket's
        // PnrRef. The matching ticket's Index, its position in TicketAreaEntityList, becomes the
        // displayed reservation.
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        if (dtaScrStt.StartKbn == "04")
        {
            var index = BindingReservationEntity.TicketAreaEntityList.FirstOrDefault(x => x.PnrRef == dtaScrStt.Parameter);
            if (index != null)
            {
                // The index is set inside a Task.Run that is not awaited, so it may be applied
                // after this method returns.
                Task.Run(() => SetDisplayReservationIndex(index.Index));
            }
            // Clears the push fields in DtaScrStt whether or not a ticket matched.
            SetDtaScrSttLocalPushProcess();
        }
    }

    /// <summary>
    /// indexカウントの修正
    /// </summary>
    /// <param name="index"></param>
    private void SetDisplayReservationIndex(int index)
    {
        BindingReservationEntity.DisplayReservationIndex = index;
    }

    /// <summary>
    /// ジオフェンス処理
    /// </summary>
    private void SetGeofenceStartProcess()
    {
        // Re-arms the geofence for the reservation named by a push notification, when the app was
        // started from that push to this screen.
        DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        ConsoleLog.WriteLine("SetGeofenceStartProcess dtaScrStt\n" +
                             "StartKbn" + dtaScrStt.StartKbn + "\n" +
                             "ScreenId" + dtaScrStt.ScreenId + "\n" +
                             "Parameter" + dtaScrStt.Parameter + "\n" +
                             "PushtrsId" + dtaScrStt.PushtrsId);
        
        //起動区分判定
        if (dtaScrStt.StartKbn == "04" && dtaScrStt.ScreenId == "DSAJS005")
        {
            //DB有無判定
            try
            {
                // Looks up the check-in record whose Identificationid equals the push id. When
                // none is found, nothing is changed.
                Checkinoutmanage checkinoutmanage = localDataBase.GetDataTable<Checkinoutmanage>()
                    .Find(x => x.Identificationid == dtaScrStt.PushtrsId);
                if (checkinoutmanage != null)
                {
                    ConsoleLog.WriteLine("[DSAJS005]SetGeofenceStartProcess Checkinoutmanage DB\n" +
                                         " Identificationid：" + checkinoutmanage.Identificationid + "\n" +
                                         " Pnrref：" + checkinoutmanage.Pnrref + "\n" +
                                         " Ekcd：" + checkinoutmanage.Ekcd + "\n" +
                                         " Date：" + checkinoutmanage.Date + "\n" +
                                         " Hckbn：" + checkinoutmanage.Hckbn + "\n" +
                                         " ArmDate：" + checkinoutmanage.ArmDate + "\n" +
                                         " Enddate：" + checkinoutmanage.Enddate + "\n" +
                                         " GeofenceFlg：" + checkinoutmanage.GeofenceFlg + "\n" +
                                         " Message：" + checkinoutmanage.Message + "\n" +
                                         " Title：" + checkinoutmanage.Title
                    );
                    //ジオフェンス登録解除
                    _geolocationController?.UnRegisterReservation(checkinoutmanage.Identificationid);
                    
                    //ジオフェンス全解除
                    Functions.CancelAllGeofences(navigationService);
                    
                    //ジオフェンス設定
                    Functions.SetGeofence(navigationService, checkinoutmanage.Identificationid);
                    
                    PerformanceMeasurementGeofenceDebugWriteLine();
                }
            }
            catch (Exception e)
            {
                // Any exception in the lookup or the geofence calls is logged and swallowed, so
                // start-up goes on to the emergency chain.
                ConsoleLog.WriteLine("[DSAJS005]SetGeofenceStartProcess error : " + e);
            }
        }
    }
    
    /// <summary>
    /// Registers handlers under string keys: the button keys and the event constants that
    /// ViewModelSelfEvent dispatches on. Each constant's value must stay paired with its registered
    /// handler, or the chain stops at that step.
    /// </summary>
    public HomePageViewModel(INavigationService navigationService) : base(navigationService, false)
    {
        ViewModelScreenId = "DSAJS005";
        AddCommandFunctionTableBtn(
            "RegularReservation",
            ExecButtonFunction(RegularReservation_OnClicked));
        AddCommandFunctionTableBtn(
            "SokiReservation",
            ExecButtonFunction(SokiReservation_OnClicked));
        AddCommandFunctionTableBtn(
            "ShogaishaReservation",
            ShogaishaReservation_OnClicked);
        AddCommandFunctionTableBtn(
            "TicketlessAdvanceReservation",
            ExecButtonFunction(TicketlessAdvanceReservation_OnClicked));
        AddCommandFunctionTableBtn(
            "UsePoints",
            ExecButtonFunction(UsePoints_OnClicked));
        AddCommandFunctionTableBtn(
            "GoFavorite",
            ExecButtonFunction(GoFavorite_OnClicked));
        AddCommandFunctionTableBtn(
            "GoNoUseTicketList",
            ExecButtonFunction(GoNoUseTicketList_OnClicked));
        AddCommandFunctionTableBtn(
            "ReservationList",
            ExecButtonFunction(ReservationList_OnClicked));

        // This handler is also reached from DialogResult through ViewModelSelfEvent for retry
        // position 5510.
        AddCommandFunctionTable(
            BUTTON_EVENT_JREPOINTBUTTON,
            ExecButtonFunction(JrePointButton_OnClicked));
        AddCommandFunctionTableBtn(
            BUTTON_EVENT_RETRY_API_GET_RESERVATION,
            ExecButtonFunction(Event_Get_RetryReservation));
        AddCommandFunctionTableBtn(
            BUTTON_EVENT_GOTO_TICKET_LIST, 
            ExecButtonFunction(EventGotoTicketListButton));
        // The favorite commands receive an integer group number. It is used as an index into the
        // favorites sorted by FavoriteOrder.
        BuyQuicklyButtonClickedCommand = new Command<int>(ExecButtonFunction<int>((val) => QuickPurchase_OnClicked(val)));
        DetailButtonClickedCommand = new Command<int>(ExecButtonFunction<int>((val) => DetailedConfirmation_OnClicked(val)));
        
        // 緊急御案内情報取得 APIを行う
        AddCommandFunctionTable(EVENT_GET_EMERGENCY_GUIDANCE_INFO, Event_GetGetEmergencyGuidanceInfo);
        // ポイント照会不可
        AddCommandFunctionTable(ERROR_POINTS_CANNOT_BE_OBTAINED, Error_PointsCannotBeObtained);
        // 繁忙期判定
        AddCommandFunctionTable(EVENT_BUSYSEASON_JUDGMENT, EventBusySeasonJudgment);
        // 繁忙期処理
        AddCommandFunctionTable(EVENT_BUSYSEASON_PROCESSING, EventBusySeasonProcessing);
        // お知らせ情報取得
        AddCommandFunctionTable(EVENT_GET_NEWS_INFORMATION, Event_Get_news_information);
        // お気に入り列車情報取得
        AddCommandFunctionTable(EVENT_GET_NOTIFICATION_INFORMATION, Event_Get_Notification_Information);
        // 画面表示判定Task
        AddCommandFunctionTable(EVENT_SCREEN_DISPLAY_JUDGMENT, Event_ScreenDisplayJudgment);
        // 緊急時 実行処理
        AddCommandFunctionTable(EVENT_SENDAPI_CLOSING_TEST, Event_ClosingTest);
        // The ticket commands receive the tapped TicketAreaEntity built by SetReservationEntity.
        ShowQRTicketCommand = new Command<TicketAreaEntity>(ExecButtonFunction<TicketAreaEntity>((arg) => ShowQRTicketButton(arg)));
        SelectTicketDetailsCommand = new Command<TicketAreaEntity>(ExecButtonFunction<TicketAreaEntity>((arg) => SelectApplicationHistoryDetails_OnClicked(arg)));
    }

    /// <summary>
    /// Must run before the start-up chain, because it creates ModelInstance and the bound entities
    /// that the later steps fill in place.
    /// </summary>
    public override Task InitializeAsync(Object navigationData)
    {
        ModelInstance = new HomePageModel(this, ViewModelScreenId);
        _geolocationController = (IGeolocationController)navigationService.GetService<IGeolocationController>();

        _tabTitleEntity.TitleName = "えきねっとチケットレス";
        _tabTitleEntity.IsVisibleTitleRightActiveSortLabel = false;
        _tabTitleEntity.IsVisibleTitleRightInactiveCompleteLabel = false;
        _tabTitleEntity.IsVisibleTitleRightInactiveSortLabel = false;
        _tabTitleEntity.IsVisibleDebugLabel = false;

        TabTitleEntity = _tabTitleEntity;

        //画面情報を取得
        _HomePageTitleEntity = new HomePageTitleEntity();
        
        //名前とログイン情報
        _HomePageTitleEntity.UserName = GetMemberName();
        // The login label is the JRE ID text when JreidUserNumber is set and non-empty, and the
        // ekinet ID text otherwise.
        _HomePageTitleEntity.JreUser = GetLoginStatus();

        BindingTitleEntity = _HomePageTitleEntity;

        //緊急お知らせ情報
        _HomePageEmergencyNotificationEntity = new HomePageEmergencyNotificationEntity();
        BindingEmergencyNotificationEntity = _HomePageEmergencyNotificationEntity;
        
        //購入した予約情報
        _HomePageReservationEntity = new HomePageReservationEntity();
        BindingReservationEntity = _HomePageReservationEntity;
        
        //ご利用のJre point
        JrePointuse = OP_BTN_NAME_JRE_POINT_USE_APPLICATIONY;
        
        //お気に入りの列車
        _BindingFavoriteEntity = new HomePageFavoriteEntity();
        BindingFavoriteEntity = _BindingFavoriteEntity;

        return base.InitializeAsync(navigationData);
    }

    /// <summary>
    /// Removes itself from the HomePage Appearing event that the page constructor subscribed. Only
    /// the first appearance passes through here, and it then delegates to TabAppearing.
    /// </summary>
    public void HomeAppearing(object sender, EventArgs eventArgs)
    {
        if (sender is HomePage)
        {
            ((Page)(sender as HomePage)).Appearing -= this.HomeAppearing;
        }

        base.TabAppearing(sender, eventArgs);
    }
    
    /// <summary>
    /// Sets the initializing bit in AppState, re-arms a geofence for a push start, resets the
    /// operation-log store and dispatches the first event of the chain. The bit is cleared later in
    /// Event_ScreenDisplayJudgment or Complete_CommonBaseProcessing.
    /// </summary>
    public override Task InitialProcessingStartAsync()
    {
        // 共通基盤起動
        UpdateApplicationState(true);

        // ジオフェンス処理
        SetGeofenceStartProcess();

        // Replaces DtcIfdata with a fresh instance that keeps only the stored OperationLog.
        localDataStore.SetDataStore(InitializeOtherThanGeneralBusinessLogInformation());

        // 緊急時処理
        ViewModelSelfEvent(EVENT_SENDAPI_CLOSING_TEST);

        // Default title state: the inquiry button is shown and clickable, and the point count
        // stays hidden until PointInquiryAndDisplayCheck finds a balance.
        _HomePageTitleEntity.PointInquiry = OP_BTN_NAME_POINT_INQUIRY;
        _HomePageTitleEntity.JrePointButtonIsVisible = true;
        _HomePageTitleEntity.IsPointInquiryCanClick = true;
        _HomePageTitleEntity.JrePointNumIsVisible = false;

        // Starts with an empty ticket list so that CreateTicketList and LocalPushProcess have a
        // collection to work on.
        BindingReservationEntity.TicketAreaEntityList = new ObservableCollection<TicketAreaEntity>();

        BindingTitleEntity = _HomePageTitleEntity;
        
        //早期予約
        var appLocalData = localDataStore.GetDataStore<AppLocalData>();
        
        // The early reservation button is shown unless SokiyoyakuCloseFlg is set in AppLocalData.
        SokiBtnVisible = !appLocalData.SokiyoyakuCloseFlg;
        
        //障害者割引運賃メニュー
        DtuShogaiSha dtuShogaiSha = localDataStore.GetDataStore<DtuShogaiSha>();
        // When there is no DtuShogaiSha data, the discount fare menu is hidden; otherwise
        // IsShogaisha decides.
        if (dtuShogaiSha == null)
        {
            ShogaishaBtnVisible = false;
        }
        else
        {
            ShogaishaBtnVisible = dtuShogaiSha.IsShogaisha;
        }

        return base.InitialProcessingStartAsync();
    }

    public override bool OnBackKeyPressed()
    {
        //ハードウェアバックボタンが押され、ナビゲーションスタックにページがない時

        //キャンセル不可
        bool bRet = true;

        // Returns false only when navigationService reports no page left and this page is visible;
        // in every other case it returns true.
        if (navigationService.IsFinishTask() == true && PageIsVisible == true)
        {
            //ナビゲーションスタックにページがない時はシステムアラートダイアログを表示する
            bRet = false;
        }

        return bRet;
    }
    
    //================================================
    // 初回表示専用処理
    //================================================

    /// <summary>
    /// 緊急時
    /// </summary>
    /// <returns></returns>
    async Task Event_ClosingTest()
    {
        // インディケーターを表示する
        ModelInstance.DoShowPopUpActivityIndicator();

        // Shows the indicator and requests the server business date. Its completion override
        // continues with the emergency step. The indicator stays up until UpDateView,
        // Complete_CommonBaseProcessing or a retry callback closes it.
        ServerBusinessDateAcquisition(false);

        // The Task.Delay(1) calls in these handlers only give them an awaited step. The real
        // continuation is always the registered callback.
        await Task.Delay(1);
    }
    
    protected override void Complete_ServerBusinessDateAcquisition()
    {
        // Completion hook for the server date request. It moves the chain on to the emergency
        // notice API.
        ViewModelSelfEvent(EVENT_GET_EMERGENCY_GUIDANCE_INFO);
    }

    /// <summary>
    /// 緊急御案内情報取得 API実行
    /// </summary>
    async Task Event_GetGetEmergencyGuidanceInfo()
    {
        // Sets OperationMode and TransitionParent in DtaScrStt by start type before any later step
        // switches tabs.
        ItemTransferDtaScrStt(EVENT_GET_EMERGENCY_GUIDANCE_INFO);

        // Loaded here so that SetRouteSearchConditions can append it to the ride date for quick
        // purchase. Before this step runs, the field is an empty string.
        _quickJousyaTimeOfUse = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("QuickJousyaTimeOfUse");
        
        // The same callback is registered for both error and success, so the chain moves on to the
        // busy-season check either way.
        ModelInstance.SetWebApiErrorCallBackFunc(CallBacktEmergencyGuidanceInformation);
        SubFunction.BizComParts09_GetEmergencyGuidanceInformation(ModelInstance, CallBacktEmergencyGuidanceInformation);

        await Task.Delay(1);
    }

    /// <summary>
    /// Runs after the emergency API succeeds or fails. It updates the notice from the stored data
    /// and then continues to the busy-season check.
    /// </summary>
    private void CallBacktEmergencyGuidanceInformation(int aResult)
    {
        //緊急お知らせWording反映
        EmergencyNotificationWording();
        ViewModelSelfEvent(EVENT_BUSYSEASON_JUDGMENT);
    }

    // 繁忙期判定
    private async Task EventBusySeasonJudgment()
    {
        // In busy season, judged by business date and app settings, the news API is skipped and
        // the chain goes straight to the restricted display. Otherwise the news API runs next.
        if (Functions.CheckBusySeasonAppSettings(Functions.GetBusinessDate(localDataStore.GetDataStore<AppSettings>()), localDataStore.GetDataStore<AppSettings>()))
        {
            ViewModelSelfEvent(EVENT_BUSYSEASON_PROCESSING);
        }
        else
        {
            ViewModelSelfEvent(EVENT_GET_NEWS_INFORMATION);
        }

        await Task.Delay(1);
    }

    /// <summary>
    /// お知らせ情報取得
    /// </summary>
    async Task Event_Get_news_information()
    {
        // Error and success both continue to the favorites step. They differ only in the value
        // they leave in the AI-426 flag.
        ModelInstance.SetApiErrorCallBackFunc(CallBackNotificationInformationAcquisitionError);
        ModelInstance.NotificationInformationAcquisitionProcessing(CallBackNotificationInformationAcquisitionProcessing);
        await Task.Delay(1);
    }

    /// <summary>
    /// 再試行の処理（予約情報）
    /// </summary>
    /// <returns></returns>
    async Task Event_Get_RetryReservation()
    {
        // Reached from the reservation retry button. In busy season it shows the restricted
        // display and resyncs favorites instead of calling the API.
        if (Functions.CheckBusySeasonAppSettings(Functions.GetBusinessDate(localDataStore.GetDataStore<AppSettings>()), localDataStore.GetDataStore<AppSettings>()))
        {
            ViewModelSelfEvent(EVENT_BUSYSEASON_PROCESSING);
        }
        else
        {
            // The flag is cleared first, so a successful retry lets
            // ExclusionSetReservationHistoryInformation read the list instead of returning -3.
            _sendAI426ErrorFlg = false;
            ModelInstance.SetApiErrorCallBackFunc(Event_RetryErrorReservationInformation);
            ModelInstance.NotificationInformationAcquisitionProcessing(Event_RetrySuccessReservationInformation);
            await Task.Delay(1);
        }
    }
    
    // お知らせ情報取得
    // お気に入り列車情報取得起動
    private void CallBackNotificationInformationAcquisitionProcessing()
    {
        // A false flag lets ExclusionSetReservationHistoryInformation examine the reservation
        // list.
        _sendAI426ErrorFlg = false;
        ViewModelSelfEvent(EVENT_GET_NOTIFICATION_INFORMATION);
    }

    // お気に入り列車情報取得起動
    private void CallBackNotificationInformationAcquisitionError()
    {
        // A true flag makes ExclusionSetReservationHistoryInformation return -3, which selects the
        // reservation error layout in NextBoardingSchedule.
        _sendAI426ErrorFlg = true;
        ViewModelSelfEvent(EVENT_GET_NOTIFICATION_INFORMATION);
    }

    // 繁忙期
    private async Task EventBusySeasonProcessing()
    {
        // -4 selects the busy-season restriction layout in NextBoardingSchedule, which hides the
        // current-ticket link and builds no ticket list.
        int DisplayId = -4;
        NextBoardingSchedule(DisplayId);

        // Favorites are still synced, and the chain reaches the screen display judgment just as on
        // the normal path.
        ModelInstance.SetApiErrorCallBackFunc(CallBackGetFavoriteInformationError);
        ModelInstance.FavoriteSynchronizationProcessing(CallBackGetNotificationInformation);

        await Task.Delay(1);
    }

    /// <summary>
    /// お気に入り列車情報取得
    /// </summary>
    /// <returns></returns>
    async Task Event_Get_Notification_Information()
    {
        // Chooses the reservation layout from the stored list and the AI-426 flag. Tickets are
        // built only when an index of 0 or more comes back.
        NextBoardingSchedule(ExclusionSetReservationHistoryInformation());

        ModelInstance.SetApiErrorCallBackFunc(CallBackGetFavoriteInformationError);
        ModelInstance.FavoriteSynchronizationProcessing(CallBackGetNotificationInformation);

        await Task.Delay(1);
    }

    // 再試行（予約情報API）成功時
    private void Event_RetrySuccessReservationInformation()
    {
        _sendAI426ErrorFlg = false;
        // Rebuilds only the reservation area. It does not go through the favorites and display
        // judgment steps again.
        NextBoardingSchedule(ExclusionSetReservationHistoryInformation());
        ModelInstance.DoClosePopUpActivityIndicator();
        PerformanceMeasurementDebugWriteLine();
    }

    // 再試行（予約情報API）失敗時
    private void Event_RetryErrorReservationInformation()
    {
        ModelInstance.DoClosePopUpActivityIndicator();
    }

    /// <summary>
    /// 共通成功時処理
    /// </summary>
    private void CallBackGetNotificationInformation()
    {
        // Clearing the flag makes UpDateView rebuild the favorites list.
        _sendAI801ErrorFlg = false;
        ViewModelSelfEvent(EVENT_SCREEN_DISPLAY_JUDGMENT);
    }
    
    /// <summary>
    /// 共通エラー時処理
    /// </summary>
    private void CallBackGetFavoriteInformationError()
    {
        // A set flag makes UpDateView show the favorites error area instead of rebuilding the
        // list.
        _sendAI801ErrorFlg = true;
        ViewModelSelfEvent(EVENT_SCREEN_DISPLAY_JUDGMENT);
    }

    /// <summary>
    /// 画面表示判定処理
    /// </summary>
    async Task Event_ScreenDisplayJudgment()
    {
        // Picks where start-up ends from StartKbn. "01" opens tab 4 without a ScreenId and tab 3
        // with one. "02" opens tab 2 only when CheckTargetOfRouteSearch passes. "03" with a
        // DSAJS262 ScreenId opens tab 3. Any other case stays here and calls
        // UpdateNotificationReadManagemen.
        DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

        if (dtaScrStt.StartKbn == START_KBN_01)
        {
            // 共通基盤初回起動終了
            UpdateApplicationState(false);

            if (string.IsNullOrEmpty(dtaScrStt.ScreenId))
            {
                navigationService.TabPageMove(4);
            }
            else
            {
                navigationService.TabPageMove(3);
            }
            TabPageUpDateView();
        }
        else if (dtaScrStt.StartKbn == START_KBN_02)
        {
            // 経路検索対象か判定
            if (CheckTargetOfRouteSearch())
            {
                UpdateApplicationState(false);
                navigationService.TabPageMove(2);
                TabPageUpDateView();
            }
            else
            {
                // When route search is not allowed, the handoff parameters are dropped and the
                // normal home path runs instead.
                ClearEastParameter();
                // Registers CallBackErrorSetNextApiCallRoute for AI-601 or AI-604 errors before
                // the read-management update starts.
                ModelInstance.SetApiErrorCallBackAI601Or604Func(CallBackErrorSetNextApiCallRoute);
                UpdateNotificationReadManagemen(ModelInstance);
            }
        }
        else if (dtaScrStt.StartKbn == "03" && !string.IsNullOrEmpty(dtaScrStt.ScreenId) && dtaScrStt.ScreenId.Contains("DSAJS262"))
        {
            UpdateApplicationState(false);
            navigationService.TabPageMove(3);
            TabPageUpDateView();
        }
        else
        {
            ModelInstance.SetApiErrorCallBackAI601Or604Func(CallBackErrorSetNextApiCallRoute);
            UpdateNotificationReadManagemen(ModelInstance);
        }

        await Task.Delay(1);
    }

    /// <summary>
    /// 共通基盤処理完了時
    /// </summary>
    protected override void Complete_CommonBaseProcessing()
    {
        //共通基盤起動フラグを落とす
        UpdateApplicationState(false);

        // Final step of a normal start-up, after the initializing bit is cleared. It draws the
        // bound areas, drops the API callbacks and closes the indicator. Only then does it handle
        // a local push, which needs the ticket list built earlier in the chain.
        UpDateView();

        // 画面表示コールバック無くす
        ModelInstance.SetApiErrorCallBackFuncClear();

        ModelInstance.DoClosePopUpActivityIndicator();

        // ローカルプッシュのデータチェック（DSAJS005専用）
        LocalPushProcess();
        
        PerformanceMeasurementDebugWriteLine();
    }

    /// <summary>
    /// Redraws the home areas from the entity fields. Favorites are rebuilt only when the last
    /// favorites sync succeeded; otherwise their error area is shown. The method is also the close
    /// action of the point error popup.
    /// </summary>
    public void UpDateView()
    {
        //画面表示開始時にページ表示がお知らせ情報になっている
        IsScrollToStart = true;

        if (_sendAI801ErrorFlg == false)
        {
            FavoriteListDisplayArea();
            // Always false on this branch, which hides the favorites error area.
            _BindingFavoriteEntity.FavoriteShowError_IsVisible = _sendAI801ErrorFlg;
        }
        else
        {
            //お気に入り列車情報取得エラー時、再取得ボタンを表示
            _BindingFavoriteEntity.FavoriteShowError_IsVisible = _sendAI801ErrorFlg;
        }

        // Reassigning the bound properties makes OnPropertyChanged fire for entities that were
        // changed in place.
        BindingEmergencyNotificationEntity = _HomePageEmergencyNotificationEntity;
        BindingReservationEntity = _HomePageReservationEntity;
        BindingFavoriteEntity = _BindingFavoriteEntity;
        ModelInstance.DoClosePopUpActivityIndicator();
        TabPageUpDateView();
    }

    // 各ボタン
    private async Task JrePointButton_OnClicked()
    {
        ModelInstance.DoShowPopUpActivityIndicator();
        
        // Logs operation ID 0 (next screen DSAJS005, point inquiry) before the balance request.
        // UpdatePointView runs when the request returns.
        SetDtcIfdataParam(DSAJS005_ItemTransferID_001);

        ModelInstance.PointBalanceAcquisitionProcess(UpdatePointView);

        await Task.Delay(1);
    }

    public void UpdatePointView()
    {
        DtuPoints dtuPoints = localDataStore.GetDataStore<DtuPoints>();
        if (dtuPoints != null)
        {
            // Any of the three Expires codes, or no code together with no TotalPoints, means the
            // balance is unavailable. Either case raises the point error popup.
            if (dtuPoints.Expires == NORMAL_POINT_LATEST_EXPIRATION_DATE_RETRY_IMPOSSIBLE ||
                dtuPoints.Expires == NORMAL_POINT_LATEST_EXPIRATION_DATE_RETRY_AVAILABLE ||
                dtuPoints.Expires == NORMAL_POINT_LATEST_EXPIRATION_DATE_POINT_CANNOT_BE_REFERENCED ||
                (dtuPoints.Expires == null && !dtuPoints.TotalPoints.HasValue))
            {
                ViewModelSelfEvent(ERROR_POINTS_CANNOT_BE_OBTAINED);
            }
        }

        // The title area is updated whether or not the popup was raised, and the indicator is then
        // closed.
        PointInquiryAndDisplayCheck();
        ModelInstance.DoClosePopUpActivityIndicator();
    }

    /// <summary>
    /// 申込一覧ボタン実行処理
    /// </summary>
    private async Task ReservationList_OnClicked()
    {
        // Stores Normal mode, logs operation ID 2 (next screen DSAJS201) and switches to tab 3.
        ItemTransferDtaScrStt("ReservationList_OnClicked");

        SetDtcIfdataParam(DSAJS005_ItemTransferID_003);

        navigationService.TabPageMove(3);
        await Task.Delay(1);
    }

    /// <summary>
    /// 利用していないチケットを表示ボタン押下
    /// </summary>
    /// <returns></returns>
    private Task GoNoUseTicketList_OnClicked()
    {
        // Stores NoUseTicketList mode before switching to tab 3. This path writes no operation-log
        // entry.
        ItemTransferDtaScrStt("GoNoUseTicketList_OnClicked");
        navigationService.TabPageMove(3);
        return Task.FromResult(true);
    }

    /// <summary>
    /// 通常の予約の遷移　
    /// </summary>
    private async Task RegularReservation_OnClicked()
    {
        ItemTransferDtaScrStt("RegularReservation_OnClicked");

        // Stored in Preferences for the destination tab. This class writes "0" for a regular
        // reservation, "1" for ticketless advance, "2" for point use and "3" for early
        // reservation.
        Preferences.Set("subviewid", "0");

        navigationService.TabPageMove(2);
        await Task.Delay(1);
    }

    /// <summary>
    /// 早期予約ボタン押下
    /// </summary>
    private async Task SokiReservation_OnClicked()
    {
        ItemTransferDtaScrStt("SokiReservation_OnClicked");
        
        SetDtcIfdataParam(DSAJS005_ItemTransferID_005);
        
        Preferences.Set("subviewid", "3");

        // Opens the early reservation guide as a modal page instead of switching tabs.
        await navigationService.NavigateModalViewAsync<EarlyReservationGuidePageViewModel>();
    }

    /// <summary>
    /// 障害者割引ボタン押下
    /// </summary>
    private async Task ShogaishaReservation_OnClicked()
    {       
        // The URL is empty when the setting is missing; it is passed to the external browser call
        // as it is.
        var url = GetEkinetWebURL();

        await navigationService.ExecuteLaunchExternalBrowserAsync(url);
    }

    //ユーザーは指定されたパラメータでユーザーのデフォルト Web ブラウザを開きます。
    private string GetEkinetWebURL()
    {
        string url = "";

        // The URL and parameter text of the DSAJS005-102-IF-EkinetWeb setting are joined without a
        // separator.
        UrlSettingDto urlSettingDto = localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS005-102-IF-EkinetWeb");
        if (urlSettingDto != null)
        {
            //障害者割引URL
            url = urlSettingDto.Url + urlSettingDto.Paramter;            
        }
        
        return url;
    }

    /// <summary>
    /// Event「えきねっと チケットレス申込みボタン押下」で使用します。
    /// 「申込みの基本条件指定」画面（画面ID:DSAJS102）へ遷移を行います。
    /// </summary>
    private async Task TicketlessAdvanceReservation_OnClicked()
    {
        // Stores the early reservation mode and subviewid "1", then switches to tab 2.
        ItemTransferDtaScrStt("TicketlessAdvanceReservation_OnClicked");        
        Preferences.Set("subviewid", "1");
        navigationService.TabPageMove(2);
        await Task.Delay(1);        
    }

    /// <summary>
    /// 「使ってみませんか」の遷移
    /// </summary>
    private async Task UsePoints_OnClicked()
    {
        ItemTransferDtaScrStt("UsePoints_OnClicked");

        // Logs operation ID 1 (next screen DSAJS102) before storing point-use mode and switching
        // to tab 2.
        SetDtcIfdataParam(DSAJS005_ItemTransferID_002);

        Preferences.Set("subviewid", "2");

        navigationService.TabPageMove(2);
        await Task.Delay(1);
    }

    /// <summary>
    /// 「かんたん購入」ボタン実行処理
    /// </summary>
    /// <param name="aGroupNo"></param>
    /// <returns></returns>
    private async Task QuickPurchase_OnClicked(int aGroupNo)
    {
        try
        {
            // 多重起動防止
            if (IsCanClick == false)
            {
                return;
            }

            // Disables the root TabbedPage and the click flag for 0.5 seconds to block repeated
            // taps. The tick handler detaches itself, so it runs only once per tap.
            var mainPage = Application.Current.MainPage.Navigation.NavigationStack[0] as TabbedPage;
            mainPage.IsEnabled = false;

            IsCanClick = false;
            var timer = Application.Current.Dispatcher.CreateTimer();
            timer.Interval = TimeSpan.FromSeconds(0.5);
            void tick(object s, EventArgs e)
            {
                timer.Stop();
                timer.Tick -= tick;

                IsCanClick = true;
                mainPage.IsEnabled = true;
            }
            timer.Tick += tick;
            timer.Start();

            // aGroupNo picks the favorite by its position in FavoriteOrder order. This call must
            // come first, because it stores the empty SelectRideDate that SetRouteSearchConditions
            // then reads.
            ItemTransferDtaScrStt("QuickPurchase_OnClicked", aGroupNo);

            SetRouteSearchConditions(aGroupNo);

            await navigationService.NavigateModalViewAsync<DateSettingPageViewModel>();
        }
        catch (Exception e)
        {
            // Any exception in the steps above is logged and reported through the system alert
            // dialog.
            ConsoleLog.WriteLine("QuickPurchase_OnClicked : " + e);
            ShowSystemAlertDialog();
        }
    }

    /// <summary>
    /// 「詳細確認」ボタン実行処理
    /// </summary>
    /// <param name="aGroupNo"></param>
    /// <returns></returns>
    private async Task DetailedConfirmation_OnClicked(int aGroupNo)
    {
        try
        {
            // 多重起動防止
            if (IsCanClick == false)
            {
                return;
            }

            // Uses the same 0.5-second tap guard as QuickPurchase_OnClicked.
            var mainPage = Application.Current.MainPage.Navigation.NavigationStack[0] as TabbedPage;
            mainPage.IsEnabled = false;

            IsCanClick = false;
            var timer = Application.Current.Dispatcher.CreateTimer();
            timer.Interval = TimeSpan.FromSeconds(0.5);
            void tick(object s, EventArgs e)
            {
                timer.Stop();
                timer.Tick -= tick;

                IsCanClick = true;
                mainPage.IsEnabled = true;
            }
            timer.Tick += tick;
            timer.Start();

            // Stores the favorite number and the detail screen id before the favorite detail page
            // opens.
            ItemTransferDtaScrStt("DetailedConfirmation_OnClicked", aGroupNo);

            await navigationService.NavigateModalViewAsync<FavoriteDetailPageViewModel>();
        }
        catch (Exception e)
        {
            ConsoleLog.WriteLine("DetailedConfirmation_OnClicked : " + e);
            ShowSystemAlertDialog();
        }
    }

    /// <summary>
    /// 他のお気に入りを確認ボタン実行処理
    /// </summary>
    private Task GoFavorite_OnClicked()
    {
        ItemTransferDtaScrStt("GoFavorite_OnClicked");
        
        // Logs operation ID 3 (next screen DSAJS302) and switches to tab 1.
        SetDtcIfdataParam(DSAJS005_ItemTransferID_004);

        navigationService.TabPageMove(1);
        
        return Task.FromResult(true);
    }

    /// <summary>
    /// ポイント照会ができないことを表現するダイヤログ
    /// </summary>
    /// <returns></returns>
    private async Task Error_PointsCannotBeObtained()
    {
        DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        // Error sequence 8007 is stored in DtaScrStt before the popup is shown.
        dtaScrStt.ErrCodeRenban = "8007";
        localDataStore.SetDataStore(dtaScrStt);
        //018071:ポイント照会不可メッセージ
        //PopUp中にアプリが中断しているので直接実行
        string cmt = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018071");
        // Closing the popup runs UpDateView. ShowSystemAlertDialog is passed as the second
        // callback.
        PopUpAlertDlog popUpAlertDlog = new PopUpAlertDlog(string.Empty, cmt, DSAJS005_CLOSE_DIALOG, UpDateView, ShowSystemAlertDialog);
        await MopupService.Instance.PushAsync(popUpAlertDlog);
    }

    /// <summary>
    /// 共通基盤起動状態の更新
    /// </summary>
    /// <param name="flagOn">True:起動開始 False;起動終了</param>
    private void UpdateApplicationState(bool flagOn)
    {
        AppState appState;

        if (flagOn == true)
        {
            appState = localDataStore.GetDataStore<AppState>();
            // Sets only the APP_STATE_MAIN_INITIAL bit and leaves every other state bit unchanged.
            appState.ApplicationState |= AppState.APP_STATE_MAIN_INITIAL;
            localDataStore.SetDataStore(appState);
        }
        else
        {
            appState = localDataStore.GetDataStore<AppState>();
            // Clears only that bit with AND NOT.
            appState.ApplicationState &= ~AppState.APP_STATE_MAIN_INITIAL;
            localDataStore.SetDataStore(appState);
        }
    }

    /// <summary>
    /// Returns true only when all of these hold: it is not the night period, DtaEastPr exists, the
    /// boarding year, month and day form a valid date, and AdvanceReceptionPeriodJudgment returns
    /// false for that date against the business date.
    /// </summary>
    private bool CheckTargetOfRouteSearch()
    {
        //DataStore取得
        AppSettings appSettings = localDataStore.GetDataStore<AppSettings>();

        //業務日
        var strBusinessDate = Functions.GetBusinessDate(appSettings);

        //夜間時間帯判定
        if (Functions.CheckNightAvailableTime(localDataStore.GetDataStore<DtaSVDate>().SvDate, appSettings) == true)
        {
            return false;
        }

        //東日本時情報取得
        DtaEastPr dtaEastPr = localDataStore.GetDataStore<DtaEastPr>();
        if (dtaEastPr != null)
        {
            //東日本時情報より乗車日取得
            string strJousyaYYYY =
                dtaEastPr.EastParms.FirstOrDefault(x => x.Name == DTA_EASTPR_PARAMETER_JOUSYAYYYY)?.Value;
            string strJousyaMM =
                dtaEastPr.EastParms.FirstOrDefault(x => x.Name == DTA_EASTPR_PARAMETER_JOUSYAMM)?.Value;
            string strJousyaDD =
                dtaEastPr.EastParms.FirstOrDefault(x => x.Name == DTA_EASTPR_PARAMETER_JOUSYADD)?.Value;

            //東日本時情報よりnull or 空文字判定
            if (string.IsNullOrEmpty(strJousyaYYYY) ||
                string.IsNullOrEmpty(strJousyaMM) ||
                string.IsNullOrEmpty(strJousyaDD))
            {
                return false;
            }
            else
            {
                // For example YYYY 2024, MM 3, DD 9 give 20240309. Values out of range mean the
                // route search is not opened.
                DateTime dtmJousyaYMD;
                try
                {
                    dtmJousyaYMD = new DateTime(
                        Functions.ToInt(strJousyaYYYY),
                        Functions.ToInt(strJousyaMM),
                        Functions.ToInt(strJousyaDD)
                    );
                }
                catch (ArgumentOutOfRangeException)
                {
                    return false;
                }

                //取得した乗車日より利用開始日取得、業務日の範囲内か
                if (Functions.AdvanceReceptionPeriodJudgment(localDataStore, dtmJousyaYMD.ToString("yyyyMMdd"), strBusinessDate))
                {
                    return false;
                }
            }
        }
        else
        {
            return false;
        }

        return true;
    }
    
    /// <summary>
    /// 申込履歴明細確認ボタン押下
    /// </summary>
    /// <param name="ticketAreaEntity"></param>
    private async Task SelectApplicationHistoryDetails_OnClicked(TicketAreaEntity ticketAreaEntity)
    {
        PerformanceMeasurementCommandButton("SelectApplicationHistoryDetails_OnClicked");

        ItemTransferDtaScrStt("SelectApplicationHistoryDetails_OnClicked");

        // The log's next screen is DSAJS262 for QR tickets and DSAJS202 otherwise, which matches
        // the page opened below.
        SetOperationLogSelectApplicationHistoryDetails(ticketAreaEntity);
        // Stores the ticket's reference numbers in DtaRLInfo before the detail page opens.
        UpdateRelatedInformation(ticketAreaEntity);

        // ここでQRTicketか判定します
        if (ticketAreaEntity.IsQRTicket)
        {
            await navigationService.NavigateModalViewAsync<QRTicketDetailsPageViewModel>();
        }
        else
        {
            await navigationService.NavigateModalViewAsync<UnusedTicketDetailsPageViewModel>();
        }
    }

    /// <summary>
    /// QRチケットを表示
    /// </summary>
    /// <param name="ticketAreaEntity">申込エリアEntity</param>
    private async Task ShowQRTicketButton(TicketAreaEntity ticketAreaEntity)
    {
        // 多重起動防止
        if (IsExecuteCommand(nameof(ShowQRTicketButton), 3) == false)
        {
            return;
        }
        
        PerformanceMeasurementCommandButton("ShowQRTicketButton");
        
        // TransitionParent is set to this screen here, so the log written next records DSAJS005 as
        // its previous screen.
        SetDtaScrSttShowQRTicketButton();

        SetOperationLogShowQRTicketButton(ticketAreaEntity);

        UpdateRelatedInformation(ticketAreaEntity);

        // Uses NavigateChangeModalViewAsync, while the detail pages use NavigateModalViewAsync.
        await navigationService.NavigateChangeModalViewAsync<ShowQRTicketPageViewModel>();
    }

    /// <summary>
    /// 利用していないチケットを表示ボタンを押下し　チケット一覧画面に遷移する
    /// </summary>
    /// <returns></returns>
    private async Task EventGotoTicketListButton()
    {
        // Sets TicketListKbn "1" and TransitionParent before logging. The log then records
        // DSAJS005 as the previous screen and DSAJS201 as the next.
        SetDtaScrSttGotoTicketList();

        SetOperationLogGotoTicketList();

        navigationService.TabPageMove(3);
        await Task.Delay(1);
    }

    //=================================================
    // 他の画面の呼び出し時に区間情報を更新する
    //=================================================
    /// <summary>
    /// 遷移時の区間情報更新
    /// </summary>
    /// <param name="aFunction">操作名称</param>
    /// <param name="aParam">お気に入りの番号</param>
    private void ItemTransferDtaScrStt(string aFunction, int aParam = 0)
    {
        // Reads DtaScrStt, changes it for the chosen action and writes it back. An action name not
        // listed in the switch still stores it unchanged.
        DtaScrStt dsds = localDataStore.GetDataStore<DtaScrStt>();
        DtuSdfvrt localSdfvrt = localDataStore.GetDataStore<DtuSdfvrt>();
        List<FavoriteData> favDatas = new List<FavoriteData>();
        // Favorites are sorted by FavoriteOrder, the same way as in FavoriteListDisplayArea and
        // SetRouteSearchConditions. aParam therefore picks the favorite shown at that position in
        // the list.
        if (localSdfvrt.FavoriteDatas is { Length: > 0 })
        {
            favDatas.AddRange(localSdfvrt.FavoriteDatas.ToList());
            // Sorts by subtracting order values. FavoriteOrder is read with !, so each value must
            // be set.
            favDatas.Sort((a, b) => a.FavoriteOrder!.Value - b.FavoriteOrder!.Value);
        }

        switch (aFunction)
        {
            case EVENT_GET_EMERGENCY_GUIDANCE_INFO:
                //経路検索起動
                if (dsds.StartKbn == START_KBN_02)
                {
                    // A route-search start uses the ticketless reservation mode; every other start
                    // type uses Normal mode.
                    dsds.OperationMode = EnumProccessor.EnumToString(eOperationMode.TicketlessReservationTicketType);
                    dsds.TransitionParent = ViewModelScreenId;
                }
                else
                {
                    dsds.OperationMode = EnumProccessor.EnumToString(eOperationMode.Normal);
                }
                
                // TransitionParent is set for start types 01, 02 and 03. For any other start type,
                // the stored value is kept.
                if (dsds.StartKbn == START_KBN_02 || 
                    dsds.StartKbn == START_KBN_01 || 
                    dsds.StartKbn == "03")
                {
                    dsds.TransitionParent = ViewModelScreenId;
                }
                break;
            //操作モード 通常
            case "ReservationList_OnClicked":
                dsds.OperationMode = EnumProccessor.EnumToString(eOperationMode.Normal);
                dsds.TransitionParent = ViewModelScreenId;
                break;
            case "RegularReservation_OnClicked":
                //操作モード 新規申し込み
                dsds.OperationMode = EnumProccessor.EnumToString(eOperationMode.TicketlessReservationTicketType);
                dsds.TransitionParent = ViewModelScreenId;
                break;
            case "TicketlessAdvanceReservation_OnClicked":
                //操作モード 早期予約
                dsds.OperationMode = EnumProccessor.EnumToString(eOperationMode.EarlyReservationTicketType);
                dsds.TransitionParent = ViewModelScreenId;
                break;
            case "UsePoints_OnClicked":
                //操作モード ポイント利用
                dsds.OperationMode = EnumProccessor.EnumToString(eOperationMode.RetailTicketType);
                dsds.TransitionParent = ViewModelScreenId;
                break;
            case "GoNoUseTicketList_OnClicked":
                //操作モード 未使用チケット
                dsds.OperationMode = EnumProccessor.EnumToString(eOperationMode.NoUseTicketList);
                dsds.TransitionParent = ViewModelScreenId;
                break;
            // お気に入りの列車はここからSetする
            //かんたん購入
            case "QuickPurchase_OnClicked":
                dsds.ReservationKbn = EnumProccessor.EnumToString<eReservationKbn>(eReservationKbn.Main);
                dsds.OperationMode = EnumProccessor.EnumToString(eOperationMode.FavoriteTicketType);  //操作モード
                dsds.BusinessKbn = EnumProccessor.EnumToString<eBusinessCategory>(eBusinessCategory.Favorite);                //業務区分 お気に入り
                dsds.TransitionParent = ViewModelScreenId;                                 //遷移元画面名
                dsds.RoundTripKbn = EnumProccessor.EnumToString<eRoundTripClassification>(eRoundTripClassification.Ofuku);                 //片道往復区分
                // aParam must be within the sorted favorites, and Id is read with .Value, so it
                // must be set.
                dsds.FavoritNo = favDatas[aParam].Id.Value;                                               //お気に入り番号
                // The ride date is left empty. SetRouteSearchConditions appends the quick-purchase
                // time to it.
                dsds.SelectRideDate = string.Empty;
                dsds.QuickSeniId = ViewModelScreenId;                                                 //操作画面ID 業務共通で報告へ
                break;
            //詳細確認
            case "DetailedConfirmation_OnClicked":
                dsds.OperationMode = EnumProccessor.EnumToString(eOperationMode.Normal);              //操作モード 通常操作
                dsds.TransitionParent = ViewModelScreenId;                                       //遷移元画面名
                dsds.FavoritNo = favDatas[aParam].Id.Value;                                               //お気に入り番号
                dsds.SyosaiSeniId = ViewModelScreenId;                                               //詳細操作画面  業務共通へ報告
                break;
            //他のお気に入り
            case "GoFavorite_OnClicked":
                dsds.OperationMode = EnumProccessor.EnumToString(eOperationMode.Normal);              //操作モード 通常操作
                dsds.TransitionParent = ViewModelScreenId;
                break;
            //SelectTicketDetailsCommand
            case "SelectApplicationHistoryDetails_OnClicked":
                dsds.OperationMode = EnumProccessor.EnumToString(eOperationMode.Normal);              //操作モード 通常操作
                dsds.TransitionParent = ViewModelScreenId;                                       //遷移元画面名
                dsds.SyosaiSeniId = ViewModelScreenId;                                               //詳細操作画面  
                break;
            case "SokiReservation_OnClicked":
                //操作モード 新規申し込み
                dsds.OperationMode = EnumProccessor.EnumToString(eOperationMode.TicketlessReservationTicketType);
                dsds.TransitionParent = ViewModelScreenId;
                break;
        }

        localDataStore.SetDataStore(dsds);
    }
    
    /// <summary>
    ///QRチケットを表示押下時の区間情報更新
    /// </summary>
    private void SetDtaScrSttShowQRTicketButton()
    {
        DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        //操作モード
        dtaScrStt.OperationMode = "0";
        //遷移元画面名
        dtaScrStt.TransitionParent = ViewModelScreenId;
        //詳細操作元画面名
        dtaScrStt.SyosaiSeniId = ViewModelScreenId;
        localDataStore.SetDataStore(dtaScrStt);
    }
    
    /// <summary>
    /// Push通知から遷移してきた時の区間情報更新
    /// </summary>
    private void SetDtaScrSttLocalPushProcess()
    {
        DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        //通常起動に戻す
        //区間パラメータ「00：ホーム」
        dtaScrStt.OperationMode = START_KBN_00;
        // Clears the push id, target screen and parameter after the push has been handled.
        dtaScrStt.PushtrsId = null;
        dtaScrStt.ScreenId = null;
        dtaScrStt.Parameter = null;
        localDataStore.SetDataStore(dtaScrStt);
    }
    
    /// <summary>
    /// チケット一覧に遷移するため区間情報更新
    /// </summary>
    private void SetDtaScrSttGotoTicketList()
    {
        DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        
        dtaScrStt.OperationMode = "0";
        dtaScrStt.TransitionParent = ViewModelScreenId;
        dtaScrStt.TicketListKbn = "1";
        localDataStore.SetDataStore(dtaScrStt);
    }

    /// <summary>
    ///ユーザーさんの名前
    /// </summary>
    private string GetMemberName()
    {
        DtuUser dtuUser = localDataStore.GetDataStore<DtuUser>();
        if (dtuUser != null)
        {
            // Returns family name, a space and given name, or an empty string when there is no
            // user data.
            return dtuUser.FamilyName + " " + dtuUser.FirstName;
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    ///ログイン状況
    /// </summary>
    private string GetLoginStatus()
    {
        DtuUser dtuUser = localDataStore.GetDataStore<DtuUser>();
        // A null or empty JreidUserNumber counts as an ekinet ID login.
        if (dtuUser.JreidUserNumber != string.Empty && dtuUser.JreidUserNumber != null)
        {
            return DSAJS005_LOGIN_STATUS_JREID;
        }
        else
        {
            return DSAJS005_LOGIN_STATUS_EKINETID;
        }
    }

    /// <summary>
    /// 「保有ポイント数照会」
    /// </summary>
    private void PointInquiryAndDisplayCheck()
    {
        DtuPoints pointInfo = localDataStore.GetDataStore<DtuPoints>();
        // 正常時
        if (pointInfo != null && pointInfo.TotalPoints.HasValue)
        {
            // Formats with group separators and no decimals for the current culture, so 12345
            // becomes "12,345". The result is then padded on the left to 14 characters.
            var str = string.Format("{0,0:n0}", pointInfo.TotalPoints);
            _HomePageTitleEntity.UserPoint = str.PadLeft(14);
            _HomePageTitleEntity.JrePointNumIsVisible = true;
            _HomePageTitleEntity.JrePointButtonIsVisible = false;
            BindingTitleEntity = _HomePageTitleEntity;
            return;
        }

        // ポイント取得できない
        if (pointInfo != null && pointInfo.Expires == NORMAL_POINT_LATEST_EXPIRATION_DATE_RETRY_AVAILABLE)
        {
            // Expires "2" keeps the inquiry button clickable for another try.
            _HomePageTitleEntity.JrePointNumIsVisible = false;
            _HomePageTitleEntity.JrePointButtonIsVisible = true;
            _HomePageTitleEntity.PointInquiry = OP_BTN_NAME_POINT_INQUIRY;
            _HomePageTitleEntity.IsPointInquiryCanClick = true;
        }
        else
        {
            // 照会不可 or 想定外
            _HomePageTitleEntity.JrePointNumIsVisible = false;
            // Codes "1" and "3", no data, or any other state show the disabled cannot-inquire
            // label.
            _HomePageTitleEntity.JrePointButtonIsVisible = true;
            _HomePageTitleEntity.PointInquiry = OP_BTN_NAME_POINT_CANT_INQUIRY;
            _HomePageTitleEntity.IsPointInquiryCanClick = false;
        }

        BindingTitleEntity = _HomePageTitleEntity;
    }

    //===============
    // 緊急お知らせのWording
    //===============
    private void EmergencyNotificationWording()
    {
        // A NumOfNotice of 0 hides the notice and leaves the stored URL as it was. Any other value
        // shows the notice.
        DtaEmerNc emerNc = localDataStore.GetDataStore<DtaEmerNc>();
        //掲示板件数が0の時お知らせ非表示
        if (emerNc.NumOfNotice == 0)
        {
            _HomePageEmergencyNotificationEntity.EmergencyNoticeOn = false;
            return;
        }

        //掲示板件数が0以上は表示させる
        _HomePageEmergencyNotificationEntity.EmergencyNoticeOn = true;

        //Urlを作る
        EkinetSetting setting = localDataStore.GetDataStore<EkinetSetting>();
        string url = setting.GetApiKeyAndValue("AI-603");
        string LoginUrl = setting.GetApiKeyAndValue("LoginURL");
        // The URL is the LoginURL setting followed by the AI-603 value.
        _HomePageEmergencyNotificationEntity.Url = LoginUrl + url;
    }


    //========================
    // 購入した予約のWording
    //========================
    private void NextBoardingSchedule(int DisplayId)
    {
        // 予約データなし
        // 「次の予約」
        if (DisplayId == -1)
        {
            // The codes come from ExclusionSetReservationHistoryInformation (-1 no data, -2 all
            // filtered out, -3 API error) or from EventBusySeasonProcessing (-4). Any other value,
            // which is the index of the first kept reservation, is the normal case.
            _HomePageReservationEntity.Reservation_IsVisible = true;
            _HomePageReservationEntity.ReservationList_IsVisible = false;
            _HomePageReservationEntity.DisplayReservationReminder_IsVisible = true;
            _HomePageReservationEntity.ApplicationHistory_IsVisible = false;
            _HomePageReservationEntity.DisplayReservationError_IsVisible = false;
            _HomePageReservationEntity.DisplayRestrictions_IsVisible = false;
            _HomePageReservationEntity.IsVisibleNowUsedTicketLinkButton = true;
        }
        // 表示対象の予約なし
        else if (DisplayId == -2)
        {
            _HomePageReservationEntity.Reservation_IsVisible = false;
            _HomePageReservationEntity.ReservationList_IsVisible = false;
            _HomePageReservationEntity.DisplayReservationReminder_IsVisible = false;
            _HomePageReservationEntity.ApplicationHistory_IsVisible = false;
            _HomePageReservationEntity.DisplayReservationError_IsVisible = false;
            _HomePageReservationEntity.DisplayRestrictions_IsVisible = false;
            _HomePageReservationEntity.IsVisibleNowUsedTicketLinkButton = true;
        }
        // API異常
        //  「次の予約」
        // 「予約の再取得」　「申込一覧」ボタン
        else if (DisplayId == -3)
        {
            _HomePageReservationEntity.Reservation_IsVisible = true;
            _HomePageReservationEntity.ReservationList_IsVisible = false;
            _HomePageReservationEntity.DisplayReservationReminder_IsVisible = false;
            _HomePageReservationEntity.ApplicationHistory_IsVisible = false;
            _HomePageReservationEntity.DisplayReservationError_IsVisible = true;
            _HomePageReservationEntity.DisplayRestrictions_IsVisible = false;
            _HomePageReservationEntity.IsVisibleNowUsedTicketLinkButton = true;
        }
        // 繁忙期の表示制限
        else if (DisplayId == -4)
        {
            _HomePageReservationEntity.Reservation_IsVisible = true;
            _HomePageReservationEntity.ReservationList_IsVisible = false;
            _HomePageReservationEntity.DisplayReservationReminder_IsVisible = false;
            _HomePageReservationEntity.ApplicationHistory_IsVisible = false;
            _HomePageReservationEntity.DisplayReservationError_IsVisible = false;
            _HomePageReservationEntity.DisplayRestrictions_IsVisible = true;
            _HomePageReservationEntity.DisplayRestriction_Comment =
                localDataStore.GetDataStore<CommentSetting>()
                    .GetCommentStore("018177");
            _HomePageReservationEntity.IsVisibleNowUsedTicketLinkButton = false;
        }
        // その他
        // 所定の状態
        else
        {
            _HomePageReservationEntity.Reservation_IsVisible = true;
            _HomePageReservationEntity.ReservationList_IsVisible = true;
            _HomePageReservationEntity.DisplayReservationReminder_IsVisible = false;
            _HomePageReservationEntity.ApplicationHistory_IsVisible = true;
            _HomePageReservationEntity.DisplayReservationError_IsVisible = false;
            _HomePageReservationEntity.DisplayRestrictions_IsVisible = false;
            _HomePageReservationEntity.IsVisibleNowUsedTicketLinkButton = true;
            
            PerformanceMeasurementTicketDebugWriteLine(0);
            // Only the normal case rebuilds the ticket list. The other layouts keep whatever list
            // the entity already holds.
            CreateTicketList();
            PerformanceMeasurementTicketDebugWriteLine(1);
        }

        //========================================
        // 強制クローズの場合はチケット一覧は非表示
        //========================================
        if (localDataStore.GetDataStore<AppLocalData>().QrCloseFlg == true)
        {
            // QrCloseFlg overrides every case above and hides the current-ticket link.
            _HomePageReservationEntity.IsVisibleNowUsedTicketLinkButton = false;
        }

        // Reassigning the property raises the change notification for the edits made in place.
        BindingReservationEntity = _HomePageReservationEntity;
    }

    //========================
    // お気に入りの列車のWording
    //========================
    /// <summary>
    /// お気に入りの列車のWordingをセットして
    /// BindingFavoriteEntityをセットする
    /// </summary>
    private void FavoriteListDisplayArea()
    {
        DtuSdfvrt localSdfvrt = localDataStore.GetDataStore<DtuSdfvrt>();
        // The maximum number of favorites shown comes from the MaxtMenuViewFavoritesListNum
        // setting.
        int maxDisplayCount = Functions.ToInt(localDataStore.GetDataStore<AppSettings>().GetAppSettingData("MaxtMenuViewFavoritesListNum"));

        //画面表示Wordingエリアを取得
        _BindingFavoriteEntity.GroupEntity = new List<HomePageFavoriteEntity.FavoriteGroupEntity>();

        //お気に入りの列車件数０の場合
        if (localSdfvrt.FavoriteDatas == null)
        {
            // A null list shows only the link for adding a favorite.
            _BindingFavoriteEntity.AddFavorite_IsVisible = true;
            _BindingFavoriteEntity.CheckOtherFavorites_IsVisible = false;
            return;
        }
        
        // With 5 favorites and a maximum of 3, the first 3 by FavoriteOrder are shown, the
        // other-favorites link appears and the add link is hidden. With 2 favorites and a maximum
        // of 3, both are shown along with the add link.
        _BindingFavoriteEntity.CheckOtherFavorites_IsVisible = localSdfvrt.FavoriteDatas.Length >= maxDisplayCount;
        _BindingFavoriteEntity.AddFavorite_IsVisible = localSdfvrt.FavoriteDatas.Length < maxDisplayCount;
        var maxLoopCount = localSdfvrt.FavoriteDatas.Length >= maxDisplayCount ? maxDisplayCount : localSdfvrt.FavoriteDatas.Length;
        List<FavoriteData> favDatas = new List<FavoriteData>();
        if (localSdfvrt.FavoriteDatas is { Length: > 0 })
        {
            favDatas.AddRange(localSdfvrt.FavoriteDatas.ToList());
            favDatas.Sort((a, b) => a.FavoriteOrder!.Value - b.FavoriteOrder!.Value);
        }
        var list = new List<HomePageFavoriteEntity.FavoriteGroupEntity>();
        
        //お気に入りの列車でまわす
        for (int i = 0; i < maxLoopCount; i++)
        {
            //お気に入り1件分欄
            HomePageFavoriteEntity.FavoriteGroupEntity entity = new HomePageFavoriteEntity.FavoriteGroupEntity();
            entity.FavoriteGroup_IsVisible                 = true;
            entity.FavoriteGroup_Name                      = favDatas[i].FavoriteName;
            entity.FavoriteGroup_TrainName                 = favDatas[i].TrainName;
            // The train number text is empty when Toint gives 0; otherwise it is the number
            // followed by 号.
            entity.FavoriteGroup_TrainNo                   = favDatas[i].TrainNo.Toint() == 0 ? "" : favDatas[i].TrainNo.ToString() + "号";
            entity.FavoriteGroup_BoardingStationName       = favDatas[i].JEkiMei;
            entity.FavoriteGroup_ArrivalStationName        = favDatas[i].KEkiMei;
            // Keeps the first four characters (HHmm). For example "093000" gives "0930", and the
            // line below builds text like "09:30→11:45".
            entity.FavoriteGroup_DepartureTime             = favDatas[i].DepartureTime.Substring(0, 4);
            entity.FavoriteGroup_ArrivalTime               = favDatas[i].ArrivalTime.Substring(0, 4);
            entity.FavoriteGroup_DateTime                  = entity.FavoriteGroup_DepartureTime.StringToDateTime("HHmm").ToString("HH:mm") + "→" +  entity.FavoriteGroup_ArrivalTime.StringToDateTime("HHmm").ToString("HH:mm");
            
            //座席表示
            Functions.ResultFacilityIconFileNameAndTextName resultFacilityIconFileNameAndTextName = new (favDatas[i].TravelClassType, favDatas[i].GranClassType, favDatas[i].ExtraFacilityType);
            entity.FavoriteGroup_SeatType_Img              = resultFacilityIconFileNameAndTextName.IconFileName;
            entity.FavoriteGroup_SeatType                  = resultFacilityIconFileNameAndTextName.TextName;
            entity.FavoriteGroup_SeatType_Comment          = resultFacilityIconFileNameAndTextName.SubText;
            
            // Replaces the helper's icon with the one from SeatTypeJudgmentIconSrc. The seat text
            // and sub-text still come from the helper.
            entity.FavoriteGroup_SeatType_Img              = SeatTypeJudgmentIconSrc(favDatas[i]);
            
            entity.FavoriteGroup_NumberOfPeople = Functions.NumberOfPeopleToString(Functions.Toint(favDatas[i].Adults), Functions.Toint(favDatas[i].Childs));
            //リストで使用
            //何番目のお気に入りの列車かを取得
            entity.ListIndex                               = i;

            // Entries keep the sorted order, so entry i here and favDatas[i] in
            // ItemTransferDtaScrStt refer to the same favorite.
            list.Add(entity);
        }

        // The list is assigned as a whole, replacing the empty list set at the start.
        _BindingFavoriteEntity.GroupEntity = list;
    }

    /// <summary>
    /// 「グリーン」「指定席」「グランクラス」「プレミアムグリーン」「自由席」の判定
    /// </summary>
    /// <param name="aData">お気に入りの列車データ</param>
    private void SeatTypeJudgmentToString(FavoriteData aData, HomePageFavoriteEntity.FavoriteGroupEntity entity)
    {
        //TravelClassType=1はグリーン
        if (aData.TravelClassType == "1")
        {
            entity.FavoriteGroup_SeatType = "グリーン";
        }
        //TravelClassType==3は指定席
        else if (aData.TravelClassType == "3") 
        {
            entity.FavoriteGroup_SeatType = "指定席";
        }
        //TravelClassType==7はGran
        else if (aData.TravelClassType == "7") 
        {
            //（GranClassType）グランクラスのタイプ　１：通常、２：飲料・軽食なし、３：プレミアムグリーン
            if (aData.GranClassType == "3")
            {
                entity.FavoriteGroup_SeatType = "プレミアムグリーン";
            }
            else if (aData.GranClassType == "1")
            {
                entity.FavoriteGroup_SeatType = "グランクラス";
            }
            else if (aData.GranClassType == "2")
            {
                // Gran Class type 2 sets both the label and the no-drinks comment.
                entity.FavoriteGroup_SeatType = "グランクラス";
                entity.FavoriteGroup_SeatType_Comment = "飲料・軽食なし";
            }
        }
        else if (aData.TravelClassType == "9")
        {
            entity.FavoriteGroup_SeatType = "自由席";
        }
    }

    /// <summary>
    /// 「グリーン」「指定席」「グランクラス」「プレミアムグリーン」「自由席」の判定
    /// </summary>
    /// <param name="aData">お気に入りの列車データ</param>
    private string SeatTypeJudgmentIconSrc(FavoriteData aData)
    {
        //TravelClassType=1はグリーン
        if (aData.TravelClassType == "1")
        {
            // Class 1 gives the green icon, 3 the reserved seat icon and 9 the unreserved icon.
            // Class 7 gives the Gran Class icon for types 1 and 2 and the premium green icon for
            // type 3.
            return ICON_FILE_NAME_SEAT_TYPE_GREEN;
        }
        
        //TravelClassType==3は指定席
        if (aData.TravelClassType == "3") 
        {
            return ICON_FILE_NAME_SEAT_TYPE_RESERVED_SEAT;
        }
        
        //TravelClassType==7はGran
        if (aData.TravelClassType == "7") 
        {
            // （GranClassType）グランクラスのタイプ　１：通常、２：飲料・軽食なし、３：プレミアムグリーン
            if (aData.GranClassType == "1")
            {
                return ICON_FILE_NAME_SEAT_TYPE_GRAN_CLASS;
            }
            
            if (aData.GranClassType == "2")
            {
                return ICON_FILE_NAME_SEAT_TYPE_GRAN_CLASS;
            }
            
            if (aData.GranClassType == "3")
            {
                return ICON_FILE_NAME_SEAT_TYPE_PREMIUM_GREEN;
            }
        }
        else if (aData.TravelClassType == "9")
        {
            return ICON_FILE_NAME_SEAT_TYPE_UNRESERVED_SEAT;
        }

        // Any other combination, including class 7 with another Gran Class type, returns an empty
        // file name.
        return string.Empty;
    }
    
    /// <summary>
    /// 申込履歴明細選択時の引継ぎの関連情報データを更新
    /// </summary>
    /// <param name="ticketAreaEntity">チケットエリアEntity</param>
    private void UpdateRelatedInformation(TicketAreaEntity ticketAreaEntity)
    {
        DtaRLInfo dataDsrlt = localDataStore.GetDataStore<DtaRLInfo>();
        if (dataDsrlt.ReceiptInfo == null)
        {
            // Creates one empty slot. Slot 0 is filled below only when a reservation matches.
            dataDsrlt.ReceiptInfo = new ReceiptInfo[1];
        }

        DtaNAHtry dataDsnah = localDataStore.GetDataStore<DtaNAHtry>();
        //申込番号より、E部分を省略
        var yoyakuNo = ticketAreaEntity.YoyakuNo;
        // For example "予約番号：E123" becomes "123", which can then be compared with the stored
        // YoyakuNo.
        yoyakuNo = yoyakuNo.Replace(DSAJS005_FIXEDSTRING_RESERVATION_NUMBER, string.Empty);
        foreach (var reservation in dataDsnah.Reservations)
        {
            if (reservation.YoyakuNo != yoyakuNo)
            {
                continue;
            }
            // If several reservations share the number, the last match is the one kept.
            dataDsrlt.ReceiptInfo[0] = new ReceiptInfo();
            // PnrRef takes priority. JiukeNo and YaukeNo are kept only when PnrRef is empty and
            // they themselves are present; otherwise they are null.
            dataDsrlt.ReceiptInfo[0].PnrReference = string.IsNullOrEmpty(reservation.PnrRef) ? null : reservation.PnrRef;
            dataDsrlt.ReceiptInfo[0].ReservedInAdvanceNumber = string.IsNullOrEmpty(reservation.PnrRef) && !string.IsNullOrEmpty(reservation.JiukeNo) ? reservation.JiukeNo : null;
            dataDsrlt.ReceiptInfo[0].ReservedInNightyNumber = string.IsNullOrEmpty(reservation.PnrRef) && !string.IsNullOrEmpty(reservation.YaukeNo) ? reservation.YaukeNo : null;

            if (!string.IsNullOrEmpty(reservation.DateOfUse))
            {
                // DateOfUse is converted only when present; otherwise the new ReceiptInfo leaves
                // it unset.
                dataDsrlt.ReceiptInfo[0].DateOfUse =
                    Functions.DateToString(reservation.DateOfUse.StringToDateTime());
            }
        }

        // Stored even when nothing matched, which keeps the previous content of slot 0.
        localDataStore.SetDataStore(dataDsrlt);
    }
    
    /// <summary>
    /// 経路検索条件に関するデータをローカルストアに格納
    /// </summary>
    /// <param name="aParamID"></param>
    public void SetRouteSearchConditions(int aParamID)
    {
        //経路検索デフォルト値情報データ取得
        DtaPHCond dtaPHCond = localDataStore.GetDataStore<DtaPHCond>();
        DtuSdfvrt localSdfvrt = localDataStore.GetDataStore<DtuSdfvrt>();
        DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

        List<FavoriteData> favDatas = new List<FavoriteData>();
        if (localSdfvrt.FavoriteDatas is { Length: > 0 })
        {
            favDatas.AddRange(localSdfvrt.FavoriteDatas.ToList());
            favDatas.Sort((a, b) => a.FavoriteOrder!.Value - b.FavoriteOrder!.Value);
        }

        dtaPHCond.RoundTripType = null;
        // aParamID must be within the favorites sorted by FavoriteOrder, the same order that
        // ItemTransferDtaScrStt uses.
        dtaPHCond.Adult = favDatas[aParamID].Adults;
        dtaPHCond.Child = favDatas[aParamID].Childs;
        // The ride date from DtaScrStt is followed by the QuickJousyaTimeOfUse setting loaded in
        // Event_GetGetEmergencyGuidanceInfo.
        dtaPHCond.JousyaTimeOfUse = dtaScrStt.SelectRideDate + _quickJousyaTimeOfUse;
        dtaPHCond.JEkiCd = favDatas[aParamID].JEkiCd;
        dtaPHCond.JEkiMei = favDatas[aParamID].JEkiMei;
        dtaPHCond.KEkiCd = favDatas[aParamID].KEkiCd;
        dtaPHCond.KEkiMei = favDatas[aParamID].KEkiMei;
        dtaPHCond.HcKbn = "0";
        dtaPHCond.SerchKbn = "2";
        dtaPHCond.ZtTrainFlg = false;
        dtaPHCond.ZtTrainCnt = 0;
        dtaPHCond.TokaiKansenFlg = false;
        dtaPHCond.KansenFlg = true;
        dtaPHCond.KosokuJogaiFlg = false;
        dtaPHCond.ZairaiFlg = true;
        dtaPHCond.LocalJogaiFlg = false;
        dtaPHCond.KiboCnt = 1;
        // WbSbt is "1" when any stored credit card has ViewSbtShosai 1 or 2, and empty otherwise.
        dtaPHCond.WbSbt = GetDtuCreditCardKind();

        // Builds one direct section from the boarding station to the arrival station, with one
        // train taken from the favorite.
        dtaPHCond.DirectSections = new DirectSection[1];
        dtaPHCond.DirectSections[0] = new DirectSection();
        dtaPHCond.DirectSections[0].TuBan = 1;
        dtaPHCond.DirectSections[0].DsdepartekiCd = favDatas[aParamID].JEkiCd;
        dtaPHCond.DirectSections[0].DsarrivalekiCd = favDatas[aParamID].KEkiCd;
        dtaPHCond.DirectSections[0].KansenFlg = true;
        dtaPHCond.DirectSections[0].KosokuJogaiFlg = false;
        dtaPHCond.DirectSections[0].ZairaiFlg = true;
        dtaPHCond.DirectSections[0].LocalJogaiFlg = false;

        dtaPHCond.DirectSections[0].Trains = new PHCondTrain[1];
        dtaPHCond.DirectSections[0].Trains[0] = new PHCondTrain();
        dtaPHCond.DirectSections[0].Trains[0].Joge = favDatas[aParamID].Joge;
        dtaPHCond.DirectSections[0].Trains[0].TrainName = favDatas[aParamID].TrainKana;
        dtaPHCond.DirectSections[0].Trains[0].TrainNo = favDatas[aParamID].TrainNo;

        localDataStore.SetDataStore(dtaPHCond);
    }

    /// <summary>
    /// クレジットカードの種別を取得する
    /// </summary>
    /// <returns></returns>
    private string GetDtuCreditCardKind()
    {
        DtuCredit dtuCredit = localDataStore.GetDataStore<DtuCredit>();
        // Returns at the first matching card. A null card list or no match gives an empty string.
        if (dtuCredit.CreditCards != null)
        {
            foreach (CreditCard creditCard in dtuCredit.CreditCards)
            {
                if (creditCard.ViewSbtShosai == 1 || creditCard.ViewSbtShosai == 2)
                {
                    return "1";
                }
            }
        }
    
        return string.Empty;
    }

    // 操作情報ログ出力に使用するパラメーター情報設定
    public void SetDtcIfdataParam(int aOperationID)
    {

        // aOperationID indexes three parallel tables (next screen, operation name, button text)
        // that follow the DSAJS005_ItemTransferID constants 0 to 4. For example, ID 4 gives
        // DSAJS114 with the early reservation operation name and button text.
        DtcIfdata ifs = localDataStore.GetDataStore<DtcIfdata>();
        // Reuses the stored OperationLog object when there is one, so any fields not set below
        // keep their earlier values.
        OperationLog operationLog = ifs.OperationLog ?? new OperationLog();

        // The start time uses the device clock, not the server date.
        operationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
        operationLog.ScreenName = "DSAJS005";
        // Reads TransitionParent after the caller's ItemTransferDtaScrStt call, if it made one, so
        // the previous screen reflects that update.
        operationLog.PrevScreenName = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;
        operationLog.NextScreenName = DSAJS005_TransitionDestinationScreenName[aOperationID];
        operationLog.OperationName = DSAJS005_OperationName[aOperationID];
        operationLog.Result = "";
        // Removes Environment.NewLine. Where that value is "\n", "JRE POINT\n利用申込" becomes "JRE
        // POINT利用申込".
        operationLog.Param01 = DSAJS005_OutputParameter_01[aOperationID].Replace(Environment.NewLine, "");

        ifs.OperationLog = operationLog;
        localDataStore.SetDataStore(ifs);
    }

    /// <summary>
    /// QRチケットを表示ボタンの操作情報セット
    /// </summary>
    /// <param name="ticketAreaEntity"></param>
    public void SetOperationLogShowQRTicketButton(TicketAreaEntity ticketAreaEntity)
    {

        DtcIfdata ifs = localDataStore.GetDataStore<DtcIfdata>();
        // Unlike SetDtcIfdataParam, this starts from a new OperationLog, so no fields from an
        // earlier entry carry over.
        OperationLog operationLog = new OperationLog();

        operationLog = SetOperationLogCommon(operationLog);
        operationLog.NextScreenName = "DSAJS611";
        operationLog.OperationName = OP_NAME_SHOW_QR_TICKET;
        operationLog.Param01 = OP_BTN_NAME_SHOW_QR_TICKET;
        // Logs the reservation number without its display prefix, then the ticket's references and
        // statuses.
        operationLog.Param02 = ticketAreaEntity.YoyakuNo.Replace(DSAJS005_FIXEDSTRING_RESERVATION_NUMBER, string.Empty);
        operationLog.Param03 = ticketAreaEntity.PnrRef;
        operationLog.Param04 = ticketAreaEntity.BeforeBuyingPnrRef;
        operationLog.Param05 = ticketAreaEntity.YusoStatus;
        operationLog.Param06 = ticketAreaEntity.SokiyoyakuStatus;

        ifs.OperationLog = operationLog;
        localDataStore.SetDataStore(ifs);
         
    }

    /// <summary>
    /// 利用していないチケット一覧押下で一覧画面に遷移する
    /// </summary>
    public void SetOperationLogGotoTicketList()
    {

        DtcIfdata ifs = localDataStore.GetDataStore<DtcIfdata>();
        OperationLog operationLog = new OperationLog();

        operationLog = SetOperationLogCommon(operationLog);
        operationLog.NextScreenName = "DSAJS201";
        operationLog.OperationName = OP_NAME_CLICK_NOT_SHOW_USE_TICKET;
        operationLog.Param01 = OP_BTN_NAME_CLICK_NOT_SHOW_USE_TICKET;

        ifs.OperationLog = operationLog;
        localDataStore.SetDataStore(ifs);
        
    }

    /// <summary>
    /// 申込履歴明細確認ボタン押下の操作情報セット
    /// </summary>
    /// <param name="ticketAreaEntity"></param>
    public void SetOperationLogSelectApplicationHistoryDetails(TicketAreaEntity ticketAreaEntity)
    {

        DtcIfdata ifs = localDataStore.GetDataStore<DtcIfdata>();
        OperationLog operationLog = new OperationLog();

        operationLog = SetOperationLogCommon(operationLog);
        if (!ticketAreaEntity.IsQRTicket)
        {
            operationLog.NextScreenName = "DSAJS202";
        }
        else
        {
            operationLog.NextScreenName = "DSAJS262";
        }
        operationLog.OperationName = OP_NAME_SELECT_TICKET;
        operationLog.Param01 = OP_BTN_NAME_SELECT_TICKET;
        operationLog.Param02 = ticketAreaEntity.YoyakuNo.Replace(DSAJS005_FIXEDSTRING_RESERVATION_NUMBER, string.Empty);
        operationLog.Param03 = ticketAreaEntity.PnrRef;
        operationLog.Param04 = ticketAreaEntity.BeforeBuyingPnrRef;
        operationLog.Param05 = ticketAreaEntity.YusoStatus;
        operationLog.Param06 = ticketAreaEntity.SokiyoyakuStatus;

        ifs.OperationLog = operationLog;
        localDataStore.SetDataStore(ifs);

    }

    /// <summary>
    /// 操作情報設定のレイアウト設定部分
    /// </summary>
    /// <param name="operationLog"></param>
    /// <returns></returns>
    public OperationLog SetOperationLogCommon(OperationLog operationLog)
    {

        // Fills the fields shared by the three log builders above: device time to milliseconds,
        // this screen, and the stored TransitionParent as the previous screen. It returns the same
        // instance it was given.
        operationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
        operationLog.ScreenName = "DSAJS005";
        operationLog.PrevScreenName = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;

        return operationLog;

    }
    
    /// <summary>
    ///　申込番号データ作成
    /// </summary>
    /// <returns></returns>
    public int ExclusionSetReservationHistoryInformation()
    {
        // Returns -3 when the AI-426 flag is set, and -1 when the list is missing or empty. It
        // returns -2 when every reservation is filtered out, and otherwise the index of the first
        // kept reservation.
        DtaNAHtry dtaNAHtry = localDataStore.GetDataStore<DtaNAHtry>();

        if (_sendAI426ErrorFlg == false)
        {
            if (dtaNAHtry?.Reservations != null)
            {
                if (dtaNAHtry.Reservations is { Length: 0 })
                {
                    return -1;
                }
                for (var i = 0; i < dtaNAHtry.Reservations.Length; i++)
                {
                    // Bit 0 of KippuKbn hides a reservation. KippuKbn 3 gives 3 & 1 = 1 and is
                    // hidden; 2 gives 0 and is kept.
                    if ((dtaNAHtry.Reservations[i].KippuKbn & 1) == 1)
                    {
                        dtaNAHtry.Reservations[i].DelFlg = true;
                    }

                    // UkeJt "01" or "02" also hides the reservation; the START_KBN constants only
                    // supply those strings here.
                    if (dtaNAHtry.Reservations[i].UkeJt == START_KBN_01)
                    {
                        dtaNAHtry.Reservations[i].DelFlg = true;
                    }
                
                    if (dtaNAHtry.Reservations[i].UkeJt == START_KBN_02)
                    {
                        dtaNAHtry.Reservations[i].DelFlg = true;
                    }
                }
                // The DelFlg values are written back so that the ticket-list builders read the
                // same filter.
                localDataStore.SetDataStore(dtaNAHtry);
            
                for (var i = 0; i < dtaNAHtry.Reservations.Length; i++)
                {
                    if (dtaNAHtry.Reservations[i].DelFlg == true)
                    {
                        continue;
                    }
                    // Example: flags false, true, false return 0; flags true, false return 1.
                    return i;
                }
                return -2;
            }

            return -1;
        }
        
        return -3;
    }

    /// <summary>
    /// 操作情報ログの初期化
    /// </summary>
    /// <returns></returns>
    public DtcIfdata InitializeOtherThanGeneralBusinessLogInformation()
    {
        // Returns a fresh DtcIfdata that carries over only the stored OperationLog. All other
        // fields take their defaults.
        DtcIfdata dtcIfdata = new DtcIfdata();
        if (localDataStore.GetDataStore<DtcIfdata>().OperationLog != null)
        {
            dtcIfdata.OperationLog = new OperationLog();
            dtcIfdata.OperationLog = localDataStore.GetDataStore<DtcIfdata>().OperationLog;
        }

        return dtcIfdata;
    }

    
    /// <summary>
    /// チケット情報のWording
    /// </summary>
    /// <param name="reservation">APIの返り値</param>
    private void SetReservationEntity(Reservation reservation)
    {
        // Index is the count before adding, so it equals the entry's position in
        // TicketAreaEntityList. LocalPushProcess uses it as the display index.
        var index = BindingReservationEntity.TicketAreaEntityList.Count;
        TicketAreaEntity ticketArea = new TicketAreaEntity();
        ticketArea.Index = index;

        //申込番号wordingを作る
        ticketArea.YoyakuNo = DSAJS005_FIXEDSTRING_RESERVATION_NUMBER + reservation.YoyakuNo;

        //発着時刻
        if (string.IsNullOrEmpty(reservation.TimeOfUse) || reservation.RoundTripFlg)
        {
            // A round trip hides both times and the arrow. A missing time hides only its own
            // value.
            ticketArea.DepartureTimeIsVisible = false;
        }
        else
        {
            ticketArea.DepartureTimeIsVisible = true;
            ticketArea.DepartureTime = reservation.TimeOfUse.StringToDateTime();
        }

        if (string.IsNullOrEmpty(reservation.TimeOfArrival) || reservation.RoundTripFlg)
        {
            ticketArea.ArrivalTimeIsVisible = false;
        }
        else
        {
            ticketArea.ArrivalTimeIsVisible = true;
            ticketArea.ArrivalTime = reservation.TimeOfArrival.StringToDateTime();
        }

        //「→」から、の表示
        if ((string.IsNullOrEmpty(reservation.TimeOfUse) && string.IsNullOrEmpty(reservation.TimeOfArrival)) || reservation.RoundTripFlg)
        {
            // On a one-way trip the arrow stays when at least one of the two times exists.
            ticketArea.FromSymbolIsVisible = false;
        }
        else
        {
            ticketArea.FromSymbolIsVisible = true;
        }

        //駅名
        ticketArea.DepartureStationName = reservation.DepartEki;
        ticketArea.ArrivalStationName = reservation.ArrivalEki;

        //使用日
        ticketArea.DeraptDateTime = reservation.DateOfUse.StringToDateTime();

        //乗換
        ticketArea.NumberOfTransfers = Functions.NumberOfTransfersString((int)reservation.ChangeCnt);

        //大人
        //小人
        ticketArea.Adult = reservation.NumOfPassengers.AdultCnt;
        ticketArea.Child = reservation.NumOfPassengers.ChildCnt;
        
        //ステータスマーク 
        //１．オペレータ操作済み
        if (reservation.UkeJt == "03")
        {
            ticketArea.StatusMarkOne = DSAJS005_FIXEDSTRING_OPERATOR_OPERATED;
        }

        // ２．未発券
        if (reservation.HakkenQrFlg)
        {
            ticketArea.StatusMarkTwo = DSAJS005_FIXEDSTRING_UNISSUED_TICKET;
        }
        
        // ３．未決済
        if (reservation.KessaiFlg == false)
        {
            ticketArea.StatusMarkThree = DSAJS005_FIXEDSTRING_BEFORE_PAYMENT;
        }

        // ４．IC登録不可
        if(reservation.IdiTorokuJtKbn == "1" && reservation.KessaiFlg == true)
        {
            // IC registration state 1 on a paid reservation is flagged only when SokiyoyakuStatus
            // is null or ZawarikokaiFlg is set. State 2 on a paid reservation is always flagged,
            // with a different text.
            if (reservation.SokiyoyakuStatus == null || reservation.ZawarikokaiFlg == true)
            {
                ticketArea.StatusMarkFour = DSAJS005_FIXEDSTRING_IC_CARD_REGISTRATION_NOT_COMPLETED;
            }
        }
        if (reservation.IdiTorokuJtKbn == "2" && reservation.KessaiFlg == true)
        {
            ticketArea.StatusMarkFour = DSAJS005_FIXEDSTRING_IC_CARD_NOT_AVAILABLE;
        }
        
        // ５．輸送障害情報アイコンを表示
        ticketArea.YusoShogaiIconIsVisible = false;
        // The disruption icon shows only when YusoJhohenKahi is true and YusoStatus is "1" or "2",
        // and that code is copied as the icon value.
        if (reservation.YusoJhohenKahi == true)
        {
            if (reservation.YusoStatus == "1")
            {
                ticketArea.YusoStatusIcon = "1";
                ticketArea.YusoShogaiIconIsVisible = true;
            }
            else if (reservation.YusoStatus == "2")
            {
                ticketArea.YusoStatusIcon = "2";
                ticketArea.YusoShogaiIconIsVisible = true;
            }
        }

        //往復
        ticketArea.IsOfuku = reservation.RoundTripFlg;
        
        //QR特例
        ticketArea.IsQRTicket = reservation.QrReserveFlg;
        // The show-QR button needs both the QR flag and completed payment. An unpaid QR ticket is
        // still marked as QR, so it opens the QR detail page.
        if (reservation.QrReserveFlg && reservation.KessaiFlg == true)
        {
            ticketArea.IsVisibeShowQRTicketButton = true;
        }
        else
        {
            ticketArea.IsVisibeShowQRTicketButton = false;
        }

        // 合致状況検索用の情報
        ticketArea.DateOfUse = reservation.DateOfUse;
        // These copies let the operation logs and UpdateRelatedInformation identify the
        // reservation later.
        ticketArea.PnrRef = reservation.PnrRef;
        ticketArea.BeforeBuyingPnrRef = reservation.BeforeBuyingPnrRef;
        ticketArea.JiukeNo = reservation.JiukeNo;
        ticketArea.YaukeNo = reservation.YaukeNo;
        ticketArea.YusoStatus = reservation.YusoStatus;
        ticketArea.SokiyoyakuStatus = reservation.SokiyoyakuStatus;

        BindingReservationEntity.TicketAreaEntityList.Add(ticketArea);
    }
}
