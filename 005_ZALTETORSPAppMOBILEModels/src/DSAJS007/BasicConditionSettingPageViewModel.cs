/*
 * Drives a settings screen that loads the user's stored basic settings, lets the user edit the two
 * stations, the payment card, the notification switches, the biometric choice, six membership
 * number fields and six IDi card slots, and saves them back. Loading is a chain of API calls. Each
 * completion callback raises a named self-event: business initialization, then the basic-settings
 * fetch, then the user-management fetch, after which ShowInitScreen checks card expiry and fills
 * EntScreenData. Confirming validates the entries, sends any entered membership numbers for
 * verification (AI-306), writes the edits into the shared DtaBaifst store and posts or puts it. It
 * then records the biometric and notification choices, registers the device and shows a completion
 * dialog. All edits live in the single _entScreenData entity, station codes sit in separate
 * fields, and DtaScrStt carries the parent screen and the side station search should fill.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Common.files;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTD;
using Microsoft.Maui.Controls;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS103;
using System.Threading.Tasks;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using System;
using Mopups.Services;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using System.Linq;
using Microsoft.Maui.Graphics;
using System.Text;
using Window = Microsoft.Maui.Controls.Window;
using ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS007
{
    /// <summary>
    /// Handlers used here, such as the command table, ViewModelSelfEvent, localDataStore and
    /// navigationService, come from BusinessViewModel. The instance itself is handed to
    /// ShowIDiInfoListPage, and the row the user picks there comes back through DialogSelectResult.
    /// </summary>
    public class BasicConditionSettingPageViewModel : BusinessViewModel, ISelectViewDialog
    {
        #region Constants
        /// <summary>
        /// Business date parsed in EVT_CallBackAi006Process from the first eight characters of the
        /// business-date string. ShowCreditCardInfo formats it back to text for its per-card expiry
        /// check, so it must be set before the card list is built; ShowInitScreen uses its own
        /// local date instead.
        /// </summary>
        private DateTime _systemDate;

        /// <summary>
        /// Self-event names raised by the API completion callbacks. The constructor registers the
        /// handlers under the EVT_CALLBACK_* constants further down, which hold the same strings.
        /// If a value is changed in one group and not the other, the raised event no longer finds
        /// its handler.
        /// </summary>
        private const string EVENT_PARAM_CALL_BUSINESS_INITIALIZATION = "EVT_CallBackAi006Process";
        private const string EVENT_PARAM_CALL_USER_MANAGEMENT_INFO = "EVT_CallBackAi114Process";
        private const string EVENT_PARAM_CALL_BASIC_SETTING_INFO = "EVT_CallBackAi115Process";
        private const string EVENT_PARAM_CALL_BASIC_SETTING_INFO_SEND = "EVT_CallBackAi116Process";
        private const string EVENT_PARAM_CALL_DEVICE_REGISTRATION = "EVT_CallBackAi005Process";
        /// <summary>
        /// Self-event raised by ShowInitScreen when no card passes the expiry check; the
        /// constructor maps it to Error_CreditCardExpiration.
        /// </summary>
        private const string ERROR_CREDITCARDEXPIRATION = "Error_CreditCardExpiration";

        /// <summary>
        /// Text forms of a boolean used by the stored notification flags. JudgeFavoriteInfoEdit and
        /// SetDtaBaifst turn each switch into one of these two values before comparing or saving,
        /// so a stored flag is expected to hold exactly "1" or "0".
        /// </summary>
        public const string STRING_FLG_TRUE = "1";
        public const string STRING_FLG_FALSE = "0";
        /// <summary>
        /// Result codes for each membership number in the verification response.
        /// EVT_CallBackAi306Process counts the type-mismatch results, and
        /// CheckOtokyuMemberNumberResult sorts results into mismatch, expired and no-record. A
        /// result with the normal code still fails there when its hash check fails.
        /// </summary>
        public const string HANTEIKBN_NORMAL = "0";
        public const string HANTEIKBN_NORECORD = "1";
        public const string HANTEIKBN_TYPEMISMATCH = "2";
        public const string HANTEIKBN_EXPIRED = "3";
        public const string DTASCRSTT_OPERATION_MODE_BASIC = "7";
        /// <summary>
        /// Written to DtaScrStt.StationReturnCategory by SetOperationModeBoarding and
        /// SetOperationModeArrival before station search opens. When that screen returns,
        /// SetStationName reads the category back to decide which side to fill.
        /// </summary>
        public const string DTASCRSTT_STATION_RETURN_CATEGORY_BOARDING = "1";
        public const string DTASCRSTT_STATION_RETURN_CATEGORY_ARRIVAL = "2";

        /// <summary>
        /// Values written into DtuRuser by SetDtuRuser before the user-management fetch.
        /// DTURUSER_KIHONYOHI_NO is also reused by SetBasicConditionSetting as the "off" value when
        /// it turns stored notification flags into switches.
        /// </summary>
        public const string DTURUSER_ICYOHI_NO = "0";
        public const string DTURUSER_ICYOHI_YES = "1";
        public const string DTURUSER_CSYOHI_NO = "0";
        public const string DTURUSER_CSYOHI_YES = "1";
        public const string DTURUSER_WARIYOHI_NO = "0";
        public const string DTURUSER_WARIYOHI_YES = "1";
        public const string DTURUSER_MAILYOHI_NO = "0";
        public const string DTURUSER_MAILYOHI_YES = "1";
        public const string DTURUSER_KIHONYOHI_NO = "0";
        public const string DTURUSER_KIHONYOHI_YES = "1";
        public const string DTURUSER_POINTZANDAKAYOHI_NO = "0";
        public const string DTURUSER_POINTZANDAKAYOHI_YES = "1";
        /// <summary>
        /// Operation name and target text written into the operation log by SetOperationLog when
        /// the confirm button is pressed.
        /// </summary>
        public const string OPE_LOG_CONFIRM_CONTENT_BUTTON_PUSH = "確定ボタン押下";
        public const string OPE_LOG_CONFIRM_CONTENT_BUTTON = "確定ボタン";

        //文言定義
        public const string TITLE_CREDIT_EXPIRED = "有効期限：";
        public const string CREDIT_EXPIRED_DATE_SPLIT_CHAR = "/";
        /// <summary>
        /// Prompt and button labels for the discard dialog that Back_Clicked shows when the entity
        /// differs from the stored settings.
        /// </summary>
        public const string MSG_DELETE_SETTING = "変更内容を破棄しますか？";
        public const string MSG_OK = "はい";
        public const string MSG_CANCEL = "いいえ";
        public const string TEXT_BOARDING_STATION = "乗車駅";
        public const string TEXT_ARRIVAL_STATION = "降車駅";
        /// <summary>
        /// Nickname that the IDi delete buttons write into a slot when it is cleared.
        /// </summary>
        public const string TEXT_NO_NAME = "名前なし";
        /// <summary>
        /// Placeholder held in IdiNo of an empty IDi slot. Every IDi check treats a slot holding
        /// exactly this text as empty: edit detection, the duplicate and gap checks, saving and the
        /// log join. This text therefore doubles as the "no card" value, and changing it changes
        /// the meaning of all those checks.
        /// </summary>
        public const string TEXT_CHOICE_IDI_INFO = "IDi情報を選択";
        /// <summary>
        /// Appended to a 1-based person number to build the ordinal that goes into the per-field
        /// error messages of CheckInputEntry and CheckOtokyuMemberNumberResult.
        /// </summary>
        public const string ERROR_STRING_NUMBER = "人目"; //番号
        /// <summary>
        /// Required length of a membership number, held as text and converted with ToInt in
        /// CheckInputEntry. With a value of 7, an input of six or eight characters is rejected.
        /// </summary>
        public const string ERROR_CHECK_INPUT_LENGTH = "7";

        //DSAJS001(都区内パス画面) No.58(クレジットカード問い合わせエラー画面) 文言
        public const string DSAJS001_DIALOG_CREDIT_CARD_REGISTRATION = "登録をはじめる";
        /// <summary>
        /// Button labels passed to the common error page that Error_CreditCardExpiration opens.
        /// </summary>
        public const string DSAJS001_DIALOG_CREDIT_CARD_END = "登録が完了した";

        public const string MSG_CLOSE = "閉じる";

        /// <summary>
        /// Keys under which the constructor registers the API completion handlers. The AI-306
        /// handler is not looked up by name: it is passed straight to
        /// ScreenUpDateStartCommunication as its callback.
        /// </summary>
        public const string EVT_CALLBACK_AI006_PROCESS = "EVT_CallBackAi006Process";
        public const string EVT_CALLBACK_AI115_PROCESS = "EVT_CallBackAi115Process";
        public const string EVT_CALLBACK_AI116_PROCESS = "EVT_CallBackAi116Process";
        public const string EVT_CALLBACK_AI114_PROCESS = "EVT_CallBackAi114Process";
        public const string EVT_CALLBACK_AI306_PROCESS = "EVT_CallBackAi306Process";
        /// <summary>
        /// Self-event that closes the screen through OnBackClicked_OK. It is raised directly when
        /// nothing was edited, and from CancelOk after the user accepts the discard prompt.
        /// </summary>
        public const string EVENT_PARAMETER_BTN_OK_EDIT = "OnBackClicked_OK";

        /// <summary>
        /// Dialog position id passed to the common error page by Error_CreditCardExpiration.
        /// DialogResult matches this id and starts a new user-management fetch, which ends in
        /// ShowInitScreen and repeats the expiry check.
        /// </summary>
        private const int PosID_DSAJS007_Retry_Credit_Card_Check = 1023;

        /// <summary>
        /// Field numbers start at 1, so the first membership field is reported as person 1. The
        /// string form of each value is passed to CheckInputEntry, which converts it back with
        /// ToInt before building the message.
        /// </summary>
        private enum ePersonIndex
        {
            One = 1,
            Two,
            Three,
            Four,
            Five,
            Six,
        }
        #endregion

        #region member variable
        /// <summary>
        /// Model that performs the API calls and shows or closes the activity indicator. It is
        /// created in InitializeAsync, so every path that uses it depends on InitializeAsync having
        /// run first; Dispose releases it and sets it to null.
        /// </summary>
        private BasicConditionSettingPageModel _modelInstance;
        /// <summary>
        /// Station codes kept beside the names in the entity. RouteReverse swaps them along with
        /// the names, and SetStationName fills them from station search. SetDtaBaifst saves a
        /// station name only when its code is non-empty, so a name without a code is never stored.
        /// </summary>
        private string _boardingStationCode = "";
        private string _arrivalStationCode = "";
        /// <summary>
        /// Rows last shown on the IDi list page. DialogSelectResult reads the chosen index from
        /// this same collection, so it must stay unchanged between opening the page and receiving
        /// the selection.
        /// </summary>
        private ObservableCollection<SelectViewDialog> _selectViewDialog;
        /// <summary>
        /// Set when an IDi button opens the list page and cleared at the start of
        /// DialogSelectResult. While it is set, the other IDi buttons return at once, so only one
        /// list page can be open.
        /// </summary>
        private bool _isSelectIDiButton = false;
        /// <summary>
        /// Which IDi slot (1 to 6) the open list page will fill. DialogSelectResult maps 1 to
        /// IdiNo, 2 to IdiNo1 and so on, up to 6 to IdiNo5.
        /// </summary>
        private int _idiSettingButtonIndex = 0;
        /// <summary>
        /// The single working copy of everything the screen shows. Handlers change its members and
        /// then assign it to EntScreenData again so that the property change notification refreshes
        /// the bindings.
        /// </summary>
        private BasicConditionSettingPageEntity _entScreenData = new BasicConditionSettingPageEntity();

        #endregion

        #region property
        private bool _BiometricDevice { get; set; }
        /// <summary>
        /// Whether the device reports biometrics. InitializeAsync sets this and BiometricSwitch
        /// together from DtdDvInfo.Biometrics.
        /// </summary>
        public bool BiometricDevice
        {
            get { return _BiometricDevice; }
            set
            {
                _BiometricDevice = value;
                OnPropertyChanged("BiometricDevice");
            }
        }

        private bool _BiometricSwitch { get; set; }
        public bool BiometricSwitch
        {
            get { return _BiometricSwitch; }
            set
            {
                _BiometricSwitch = value;
                OnPropertyChanged("BiometricSwitch");
            }
        }

        private bool _switchIsEnabled { get; set; }
        /// <summary>
        /// Enables the notification switch. ShowScreenItem turns it off when push permission is
        /// denied, and EVT_CallBackAi116Process sets it from whether a device token is stored.
        /// </summary>
        public bool SwitchIsEnabled
        {
            get { return _switchIsEnabled; }
            set
            {
                _switchIsEnabled = value;
                OnPropertyChanged("SwitchIsEnabled");
            }
        }
        private bool _pushMessageIsvisible { get; set; }
        /// <summary>
        /// Shows PushMessageText, the message for denied push permission. ShowScreenItem makes at
        /// most one of this message and the device token message visible.
        /// </summary>
        public bool PushMessageIsvisible
        {
            get { return _pushMessageIsvisible; }
            set
            {
                _pushMessageIsvisible = value;
                OnPropertyChanged("PushMessageIsvisible");
            }
        }
        private bool _deviceTokenMessageIsvisible { get; set; }
        /// <summary>
        /// Shows DeviceTokenMessageText; ShowScreenItem turns it on only when push is allowed but
        /// no device token is stored yet.
        /// </summary>
        public bool DeviceTokenMessageIsvisible
        {
            get { return _deviceTokenMessageIsvisible; }
            set
            {
                _deviceTokenMessageIsvisible = value;
                OnPropertyChanged("DeviceTokenMessageIsvisible");
            }
        }
        private bool _qrNoticeIsvisible { get; set; }
        /// <summary>
        /// Visibility of the QR notice switch. ShowScreenItem hides it, and also forces the
        /// entity's QrNotice off, when QrCloseFlg is set.
        /// </summary>
        public bool QrNoticeIsvisible
        {
            get { return _qrNoticeIsvisible; }
            set
            {
                _qrNoticeIsvisible = value;
                OnPropertyChanged("QrNoticeIsvisible");
            }
        }
        private string _pushMessageText;
        public string PushMessageText
        {
            get { return _pushMessageText; }
            set
            {
                _pushMessageText = value;
                OnPropertyChanged("PushMessageText");
            }
        }
        private string _deviceTokenMessageText;
        public string DeviceTokenMessageText
        {
            get { return _deviceTokenMessageText; }
            set
            {
                _deviceTokenMessageText = value;
                OnPropertyChanged("DeviceTokenMessageText");
            }
        }
        private bool _ScrollIsVisible { get; set; }
        /// <summary>
        /// Hides the settings area while the load chain runs. InitialProcessingStartAsync and
        /// OnFocused set it to false, and UpdateView sets it to true once the screen is filled.
        /// </summary>
        public bool ScrollIsVisible
        {
            get { return _ScrollIsVisible; }
            set
            {
                _ScrollIsVisible = value;
                OnPropertyChanged("ScrollIsVisible");
            }
        }

        /// <summary>
        /// Bound to the view. The setter raises a change notification on every assignment, even
        /// when the same instance is assigned again; the handlers use this to refresh the screen
        /// after changing _entScreenData.
        /// </summary>
        public BasicConditionSettingPageEntity EntScreenData
        {
            get { return _entScreenData; }
            set
            {
                _entScreenData = value;
                OnPropertyChanged("EntScreenData");
            }
        }
        #endregion
        #region protected virtual method
        /// <summary>
        /// ビジネスエラー操作処理
        /// </summary>
        /// <param name="aWebApiErrorCode">エラーコード</param>
        /// <param name="aApiKey">Api以下</param>
        protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
        {
            //共有DTAから遷移画面判定
            var scrSttInfo = localDataStore.GetDataStore<DtaScrStt>();
            // Picks an error dialog from the API key and the kind of error. First it fixes the
            // label of the first button and the dialog result code. AI-306 and AI-116 keys get a
            // close label, and an AI-005 failure goes on to the completion event. For other keys,
            // the label and result code depend on the screen the user came from. Then timeouts,
            // app-judged errors, forbidden and gateway-timeout responses get screen-specific
            // dialogs for the listed keys. Every other combination falls back to the base handler.
            string errDlgBtnLbl = string.Empty;
            // Default result code handed to the dialogs. It keeps this value for AI-306 and AI-116
            // keys, and when the parent is neither DSAJS008 nor DSAJS103.
            int iRet = 4;

            //AI-306,116,116_P の場合、他の内容のエラー
            if (aApiKey == "AI-306" ||
                aApiKey == "AI-116" ||
                aApiKey == "AI-116_P")
            {
                errDlgBtnLbl = MSG_CLOSE;
            }
            else if (aApiKey == "AI-005")
            {
                // A device registration failure shows no error. The same self-event that success
                // raises opens the completion dialog, so the user sees the settings reported as
                // saved either way.
                ViewModelSelfEvent(EVENT_PARAM_CALL_DEVICE_REGISTRATION);
                return;
            }
            else
            {
                // When the parent is DSAJS008, the dialog result closes this screen (see
                // DialogResult). When the parent is DSAJS103, the result retries the API that
                // failed, chosen by key below.
                if (scrSttInfo.TransitionParent == "DSAJS008")
                {
                    //利用条件設定画面から遷移した場合
                    errDlgBtnLbl = "メニュー画面に戻る";
                    iRet = (int)ApplicationDataConstant.DSAJS007_ERROR_RET.BASIC_SETTING_SCREEN_BOOT_NG;
                }
                else if (scrSttInfo.TransitionParent == "DSAJS103")
                {
                    //駅名検索画面から遷移した場合
                    errDlgBtnLbl = "再試行";
                    // DialogResult matches each of these codes. AI-006 reruns business
                    // initialization, AI-114 reruns the user-management fetch, and AI-115 reruns
                    // the basic-settings fetch, so the load chain restarts at the failed step. Any
                    // other key keeps the default code.
                    if (aApiKey == "AI-006")
                    {
                        iRet = (int)ApplicationDataConstant.DSAJS103_ERROR_RET.BUSINESS_INITIALIZATION_PROCESS;
                    }
                    else if (aApiKey == "AI-114")
                    {
                        iRet = (int)ApplicationDataConstant.DSAJS103_ERROR_RET.USER_MANAGEMENT_API_PROCESS;
                    }
                    else if (aApiKey == "AI-115")
                    {
                        iRet = (int)ApplicationDataConstant.DSAJS103_ERROR_RET.BASIC_SETTING_BTN_PROCESS;
                    }
                }
            }

            // On a timeout, the six keys this screen handles get the timeout dialog with the label
            // and code chosen above, plus a fixed second label whose result is RESULT_NO. Other
            // keys get the base handling.
            if (aWebApiErrorCode == (int)WebApiControl.eRet.TIMEOUT)
            {
                if (aApiKey == "AI-006" ||
                    aApiKey == "AI-114" ||
                    aApiKey == "AI-115" ||
                    aApiKey == "AI-306" ||
                    aApiKey == "AI-116" ||
                    aApiKey == "AI-116_P")
                {
                    //通信エラー（タイムアウト）ダイアログ表示
                    this.BusinessErrornDialog_TimeOut(
                        errDlgBtnLbl,
                        "ホーム画面に戻る",
                        (int)iRet,
                        (int)ApplicationDataConstant.MESSAGE_BOX_DIALOG_RESULT.RESULT_NO
                        );
                }
                else
                {
                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                }
            }
            else if (aWebApiErrorCode == (int)WebApiControl.eRet.SUCCESS_ERRCODE)
            {
                //アプリがエラーと判定した場合
                if (aApiKey == "AI-114" ||
                    aApiKey == "AI-306")
                {
                    //券売機連携サービスの結果が失敗だった場合
                    if (localDataStore.GetDataStore<DtcIfdata>().Ans == "3")
                    {
                        // For AI-114 or AI-306, the ticket-service error dialog replaces the base
                        // handling only when DtcIfdata.Ans is "3". Any other Ans value falls
                        // through to the base handler.
                        this.BusinessErrornDialog_JRTicketServiceError(
                            errDlgBtnLbl,
                            "ホーム画面に戻る",
                            (int)iRet,
                            (int)ApplicationDataConstant.MESSAGE_BOX_DIALOG_RESULT.RESULT_NO
                            );
                    }
                    else
                    {
                        base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    }
                }
                else
                {
                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                }
            }
            else if (aWebApiErrorCode == (int)WebApiControl.eRet.HTTP_FORBIDDEN)
            {
                // HTTP 403 gets the high-load dialog, and 504 below gets its own high-load error
                // dialog, but only for AI-114 and AI-306. The other keys use the base handling.
                if (aApiKey == "AI-114" ||
                    aApiKey == "AI-306")
                {
                    //高負荷エラー
                    this.BusinessErrornDialog_HighLoad(
                        errDlgBtnLbl,
                        "ホーム画面に戻る",
                        (int)iRet,
                        (int)ApplicationDataConstant.MESSAGE_BOX_DIALOG_RESULT.RESULT_NO
                        );
                }
                else
                {
                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                }
            }
            else if (aWebApiErrorCode == (int)WebApiControl.eRet.HTTP_GATEWAY_TIMEOUT)
            {
                if (aApiKey == "AI-114" ||
                    aApiKey == "AI-306")
                {
                    //非高負荷エラー(ゲートウェイタイムアウト)
                    this.BusinessErrornDialog_HighLoadError(
                        errDlgBtnLbl,
                        "ホーム画面に戻る",
                        (int)iRet,
                        (int)ApplicationDataConstant.MESSAGE_BOX_DIALOG_RESULT.RESULT_NO
                        );
                }
                else
                {
                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                }
            }
            else
            {
                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
            }

        }
        #endregion

        #region Callback
        /// <summary>
        /// 業務共通初期処理のコールバック関数
        /// </summary>
        private void CallBackBusinessInitializationProcessing()
        {
            // Each callback only raises a named self-event. The handler registered under that name
            // in the constructor does the actual work, so the next step runs through the same
            // command table as button events.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BUSINESS_INITIALIZATION);
        }
        /// <summary>
        /// 利用者管理取得（AI-114）のコールバック関数
        /// </summary>
        private void CallBackUserManagementInfoProcessing()
        {
            ViewModelSelfEvent(EVENT_PARAM_CALL_USER_MANAGEMENT_INFO);
        }
        /// <summary>
        /// 基本設定情報取得（AI-115）のコールバック関数
        /// </summary>
        private void CallBackBasicSettingInfoProcessing()
        {
            ViewModelSelfEvent(EVENT_PARAM_CALL_BASIC_SETTING_INFO);
        }

        /// <summary>
        /// 基本設定情報送信（AI-116）のコールバック関数
        /// </summary>
        private void CallBackBasicSettingInfoSendProcessing()
        {
            ViewModelSelfEvent(EVENT_PARAM_CALL_BASIC_SETTING_INFO_SEND);
        }
        /// <summary>
        /// プッシュ登録（AI-005）のコールバック関数
        /// </summary>
        /// <param name="aResult"></param>
        private void CallBackDeviceRegistrationProcessing(int aResult)
        {
            // aResult is ignored: device registration leads to the completion dialog whatever its
            // result.
            ViewModelSelfEvent(EVENT_PARAM_CALL_DEVICE_REGISTRATION);
        }
        #endregion
        #region イベントハンドラー

        /// <summary>
        /// EVT_CallBackAi006Process実行処理
        /// </summary>
        /// <returns>Task</returns>
        private async Task EVT_CallBackAi006Process()
        {
            // First step after business initialization. The business date is parsed from the first
            // eight characters of the string that GetBusinessDate returns and stored in
            // _systemDate for the per-card expiry checks. Then the basic-settings fetch starts,
            // and its callback continues in EVT_CallBackAi115Process.
            var info = localDataStore.GetDataStore<AppSettings>();
            var dateStr = Functions.GetBusinessDate(info);
            _systemDate = Functions.StringToDateTime(dateStr.Substring(0, 8));

            //画面表示
            _modelInstance.CallApiGetDtaBaifstData(CallBackBasicSettingInfoProcessing);
            await Task.Delay(1);
        }

        /// <summary>
        /// EVT_CallBackAi115Process実行処理
        /// </summary>
        /// <returns>Task</returns>
        private async Task EVT_CallBackAi115Process()
        {
            // 利用設定情報の登録（AI-114）を実行する
            SetDtuRuser();
            // SetDtuRuser writes the DtuRuser flags to the store before this fetch starts. The
            // fetch callback continues in EVT_CallBackAi114Process.
            _modelInstance.CallApiGetDtuUserData(CallBackUserManagementInfoProcessing);
            await Task.Delay(1);
        }

        /// <summary>
        /// EVT_CallBackAi114Process実行処理
        /// </summary>
        /// <returns>Task</returns>
        private async Task EVT_CallBackAi114Process()
        {
            // Last step of the load chain. Business initialization, basic settings and user data
            // have all been fetched, so the screen is built.
            ShowInitScreen();
            await Task.Delay(1);
        }

        /// <summary>
        /// EVT_CallBackAi116Process実行処理
        /// </summary>
        /// <returns>Task</returns>
        private async Task EVT_CallBackAi116Process()
        {
            ///生体認証通知設定を取得する
            UserFiles.ReadUserFiles("BIOMETRICS.txt");
            // The file read above has its content dropped, and the file is then overwritten with
            // "1" or "0" from the switch. JudgeFavoriteInfoEdit and SetBasicConditionSetting read
            // the same file name and compare with the same two values, so all three must stay in
            // step.
            if (EntScreenData.BiometricAuthenticationNotice == true)
            {
                ///生体認証通知設定情報ファイルを保存する
                UserFiles.SaveOrCreateUserFiles("BIOMETRICS.txt", "1");
            }
            else
            {
                ///生体認証通知設定情報ファイルを保存する
                UserFiles.SaveOrCreateUserFiles("BIOMETRICS.txt", "0");
            }
            ///「お客様ユーザ情報配下の結果受信・案内表示のお知らせ通知」
            SetDtuUserNotificationInformation(EntScreenData);
            // The notification switch is re-enabled only when a device token is stored;
            // ShowScreenItem also uses the token to decide which message to show.
            var reqData = localDataStore.GetDataStore<DtdDvInfo>();
            if (string.IsNullOrEmpty(reqData.DeviceToken))
            {
                SwitchIsEnabled = false;
                
            }
            else
            {
                SwitchIsEnabled = true;
            }
            // Device registration runs next, and its callback opens the completion dialog. The QR
            // notice choice below either schedules notifications through BatchNotification or
            // cancels all pending ones.
            _modelInstance.CallApiDeviceRegistrationProcessing(CallBackDeviceRegistrationProcessing);

            ///メッセージ通知設定の判定
            if (_entScreenData.QrNotice==true)
            {
                ///メッセージ通知設定
                Functions.BatchNotification(this.navigationService);
            }
            else
            {
                ///メッセージ通知キャンセル
                Functions.CancelAllNotifications(this.navigationService);
            }

            await Task.Delay(1);
        }

        /// <summary>
        /// EVT_CallBackAi005Process実行処理
        /// </summary>
        /// <returns>Task</returns>
        private async Task EVT_CallBackAi005Process()
        {
            // 設定完了ダイアログを表示する
            PopUpAlertDlog dlog = new PopUpAlertDlog(null, "設定しました。", "OK", RegisteredOK, ShowSystemAlertDialog);
            // The dialog's OK runs RegisteredOK, which closes the activity indicator opened by
            // Comfirm_Clicked and leaves the screen.
            await MopupService.Instance.PushAsync(dlog);
        }

        /// <summary>
        /// EVT_CallBackAi306Process実行処理
        /// </summary>
        private void EVT_CallBackAi306Process()
        {
            // Handler for the membership verification response. If every returned number was
            // judged a type mismatch while Ryowari is Two, the request is lowered to One and sent
            // again with this same handler. Because Ryowari is then One, the second response
            // cannot cause another resend. An empty result array also counts as all mismatched,
            // since a length of 0 equals a match count of 0.
            OKKrstOtokyuKaiinNo[] list = localDataStore.GetDataStore<DtaOKKrst>()?.OtokyuKaiinNos;
            // エラーがある場合メッセージ
            if (list != null)
            {
                if (list.Length == list.Where(x => x.HanteiKbn == HANTEIKBN_TYPEMISMATCH).Count())
                {
                    // 登録可能データ件数が０件　設定値は２
                    if (localDataStore.GetDataStore<DtaOKKchk>().Ryowari == eRyowari.Two.EnumToString())
                    {
                        // 利用可能枚数に１を入れ再通信
                        localDataStore.GetDataStore<DtaOKKchk>().Ryowari = eRyowari.One.EnumToString();
                        ScreenUpDateStartCommunication(_modelInstance, new List<List<string>>() { Constant.WebApiIdCollection["AI-306"] }, EVT_CallBackAi306Process);
                        return;
                    }
                }
            }
             // A verification error shows its dialog inside CheckOtokyuMemberNumberResult, and
             // processing stops here, so nothing is saved.
             if(CheckOtokyuMemberNumberResult())
            {
                // 会員番号検証エラー有ります。共通エラー画面に遷移
                return;
            }

            // This handler only runs from the branch of OperationComfirm where numbers were
            // entered, so CheckOtokyuNumber is true and DtcIfdata is replaced by a new instance.
            // SetOperationLog was already called before the request was sent.
            if (CheckOtokyuNumber() == false)
            {
                SetOperationLog(EntScreenData);
            }
            else
            {
                localDataStore.SetDataStore(new DtcIfdata());
            }
            // UpdateTime is read before SetDtaBaifst, which fills an empty UpdateTime from the
            // server date; reversing the order would always choose PUT. An empty value selects
            // POST and any other value selects PUT. Both callbacks continue in
            // EVT_CallBackAi116Process.
            if (string.IsNullOrEmpty(localDataStore.GetDataStore<DtaBaifst>().UpdateTime))
            {
                SetDtaBaifst(EntScreenData);
                _modelInstance.CallApiSendBasicSettingInfoPost(CallBackBasicSettingInfoSendProcessing);
            }
            else
            {
                SetDtaBaifst(EntScreenData);
                _modelInstance.CallApiSendBasicSettingInfoPut(CallBackBasicSettingInfoSendProcessing);
            }
        }

        /// <summary>
        /// 初期表示処理
        /// </summary>
        public void ShowScreenItem(BasicConditionSettingPageEntity entity)
        {
            //遷移元判定
            var scrSttInfo = localDataStore.GetDataStore<DtaScrStt>();

            // Returning from station search only applies the station that screen picked and keeps
            // every other edit in the entity. Coming from any other screen reloads all fields from
            // DtaBaifst and resets both station codes to the stored ones.
            if (scrSttInfo.TransitionParent == "DSAJS103")
            {
                //駅名短縮の共有DTA情報が指定の場合
                SetStationName(entity);
            }
            else
            {
                var dtaBaifstInfo = localDataStore.GetDataStore<DtaBaifst>();
                //DTAの情報を画面項目に設定する
                SetBasicConditionSetting(entity);
                //駅コード(表示切り分け箇所で使用するため仮保持)
                this._boardingStationCode = dtaBaifstInfo.JekiCd;
                this._arrivalStationCode = dtaBaifstInfo.KekiCd;
            }

            var registeredForNotifications = false;
            try
            {
                // If the platform service throws, push is treated as allowed, so the switch stays
                // usable.
                registeredForNotifications = DependencyService.Get<INotificationsInterface>().registeredForNotifications();
            }
            catch (Exception e)
            {
                ZALTETOR.SPApp.MOBILE.Common.Log.ConsoleLog.WriteLine("Error checking whether push is allowed: {0}" + e.Message);
                // プッシュ許可を判定できない場合はON-ON一択
                registeredForNotifications = true;
            }

            // Push is denied: the switch is disabled and only the push message is shown, with text
            // from comment code 018137.
            if (!registeredForNotifications)
            {
                SwitchIsEnabled = false;
                DeviceTokenMessageIsvisible = false;
                PushMessageIsvisible = true;
                this.PushMessageText = localDataStore.GetDataStore<Common.DataStore.Setting.CommentSetting>().GetCommentStore("018137");
            }
            else
            {
                // Push is allowed: the switch is enabled. When no device token is stored yet, the
                // token message is shown with text from comment code 018138.
                SwitchIsEnabled = true;                
                PushMessageIsvisible = false;
                DeviceTokenMessageIsvisible = false;

                //デバイストークンで判定
                var reqData = localDataStore.GetDataStore<DtdDvInfo>();
                if (string.IsNullOrEmpty(reqData.DeviceToken))
                {
                    DeviceTokenMessageIsvisible = true;
                    this.DeviceTokenMessageText = localDataStore.GetDataStore<Common.DataStore.Setting.CommentSetting>().GetCommentStore("018138");
                }
            }
            // QrCloseFlg hides the QR switch and also clears the entity's QrNotice, so a later
            // save stores the QR flag as "0". If the stored flag was "1", JudgeFavoriteInfoEdit
            // then reports an edit on back.
            if (localDataStore.GetDataStore<Common.DataStore.AppLocalData.AppLocalData>().QrCloseFlg)
            {
                //QR通知を表示しない場合
                QrNoticeIsvisible = false;
                entity.QrNotice = false;
            }
            else
            {
                //QR通知を表示する場合
                QrNoticeIsvisible = true;
            }
        }

        /// <summary>
        /// お気に入り情報編集判断処理
        /// </summary>
        /// <returns>true:編集あり、false:編集なし</returns>
        public bool JudgeFavoriteInfoEdit(BasicConditionSettingPageEntity entity)
        {
            //共有DTAの基本設定情報を取得する
            var dtaBaifstInfo = localDataStore.GetDataStore<DtaBaifst>();

            //1.駅、クレジットカード情報を表示1(乗車駅)と、共有DTAのお気に入り用乗車駅名で判断
            if (!string.IsNullOrEmpty(dtaBaifstInfo.JekiName) &&
                !entity.BoardingStationName.Equals("出発駅"))
            {
                // 共有DTAのお気に入り用乗車駅名が存在してるかつ、「出発駅」ではない場合
                if (!dtaBaifstInfo.JekiName.Equals(entity.BoardingStationName))
                {
                    // Station rule. When a stored name exists and the screen shows a real name,
                    // the two must be equal. Otherwise the field is unchanged only if the stored
                    // name is empty and the screen shows the placeholder. Examples: stored empty
                    // and screen placeholder means no edit; stored "A" and screen placeholder is
                    // an edit; stored empty and screen "B" is an edit. The arrival side below
                    // follows the same rule.
                    return true;
                }
            }
            else
            {
                // 共有DTAのお気に入り用乗車駅名が存在していないかつ、「出発駅」の場合
                if (!(string.IsNullOrEmpty(dtaBaifstInfo.JekiName) &&
                   entity.BoardingStationName.Equals("出発駅")))
                {
                    return true;
                }
            }
            //1.駅、クレジットカード情報を表示1(降車駅)と、共有DTAのお気に入り用降車駅名で判断
            if (!string.IsNullOrEmpty(dtaBaifstInfo.KekiName) &&
                !entity.ArrivalStationName.Equals("到着駅"))
            {
                // 共有DTAのお気に入り用降車駅名が存在してるかつ、「到着駅」ではない場合
                if (!dtaBaifstInfo.KekiName.Equals(entity.ArrivalStationName))
                {
                    return true;
                }
            }
            else
            {
                // 共有DTAのお気に入り用降車駅名が存在していないかつ、「到着駅」の場合
                if (!(string.IsNullOrEmpty(dtaBaifstInfo.KekiName) &&
                   entity.ArrivalStationName.Equals("到着駅")))
                {
                    return true;
                }
            }

            //2.クレジットカード選択の判断(ラジオボタン)            
            var select = entity.PaymentWayList.Where(x => x.IsChecked == true).FirstOrDefault();
            // The card choice counts as an edit only when the checked card has a non-empty number
            // that differs from CardCnt. With no checked card, or a checked card with an empty
            // number, this step finds no edit.
            if (select != null)
            {
                if (!string.IsNullOrEmpty(select.CreditNo) && dtaBaifstInfo.CardCnt != select.CreditNo)
                {
                    return true;
                }
            }

            // Each switch is turned into "1" or "0" before the comparison, so a stored flag
            // holding any other value, including null, always reports an edit.
            if (dtaBaifstInfo.ReservenoticeFlg != (entity.ReserveInfoNotice == true ? STRING_FLG_TRUE : STRING_FLG_FALSE))
            {
                return true;
            }

            if (dtaBaifstInfo.GuidenoticeFlg != (entity.GuideNotice == true ? STRING_FLG_TRUE : STRING_FLG_FALSE))
            {
                return true;
            }

            if (dtaBaifstInfo.QrnoticeFlg != (entity.QrNotice == true ? STRING_FLG_TRUE : STRING_FLG_FALSE))
            {
                return true;
            }

            //3.生体認証情報登録の判断(スイッチ)
            string res = UserFiles.ReadUserFiles("BIOMETRICS.txt");
            // The biometric choice is compared with the file content rather than DtaBaifst,
            // because SetDtaBaifst does not save it; EVT_CallBackAi116Process writes it to this
            // file instead.
            if (res != (entity.BiometricAuthenticationNotice == true ? STRING_FLG_TRUE : STRING_FLG_FALSE))
            {
                return true;
            }
            //4.大人休日倶楽部会員番号の判断
            if (!string.IsNullOrEmpty(dtaBaifstInfo.OtokyuNo) &&
                !string.IsNullOrEmpty(entity.AdultHolidayClubMembershipNumberInputArea))
            {
                // 共有DTAの大人休日倶楽部番号1が存在してるかつ、エントリーエリアの値ではない場合
                if (!dtaBaifstInfo.OtokyuNo.Equals(entity.AdultHolidayClubMembershipNumberInputArea))
                {
                    // Membership fields use the same rule as the stations, with an empty string as
                    // "not set". Both empty means no edit, both set means they must match, and one
                    // set with the other empty is an edit. The next five fields compare OtokyuNo1
                    // to OtokyuNo5 with the matching input fields in the same way.
                    return true;
                }
            }
            else
            {
                // 共有DTAの大人休日倶楽部番号1が存在していないかつ、エントリーエリアの値がある場合
                if (!(string.IsNullOrEmpty(dtaBaifstInfo.OtokyuNo) &&
                   string.IsNullOrEmpty(entity.AdultHolidayClubMembershipNumberInputArea)))
                {
                    return true;
                }
            }
            //5.大人休日倶楽部会員番号1の判断
            if (!string.IsNullOrEmpty(dtaBaifstInfo.OtokyuNo1) &&
                !string.IsNullOrEmpty(entity.AdultHolidayClubMembershipNumberInputArea1))
            {
                // 共有DTAの大人休日倶楽部番号2が存在してるかつ、エントリーエリアの値ではない場合
                if (!dtaBaifstInfo.OtokyuNo1.Equals(entity.AdultHolidayClubMembershipNumberInputArea1))
                {
                    return true;
                }
            }
            else
            {
                // 共有DTAの大人休日倶楽部番号2が存在していないかつ、エントリーエリアの値がある場合
                if (!(string.IsNullOrEmpty(dtaBaifstInfo.OtokyuNo1) &&
                   string.IsNullOrEmpty(entity.AdultHolidayClubMembershipNumberInputArea1)))
                {
                    return true;
                }
            }
            //6.大人休日倶楽部会員番号2の判断
            if (!string.IsNullOrEmpty(dtaBaifstInfo.OtokyuNo2) &&
                !string.IsNullOrEmpty(entity.AdultHolidayClubMembershipNumberInputArea2))
            {
                // 共有DTAの大人休日倶楽部番号3が存在してるかつ、エントリーエリアの値ではない場合
                if (!dtaBaifstInfo.OtokyuNo2.Equals(entity.AdultHolidayClubMembershipNumberInputArea2))
                {
                    return true;
                }
            }
            else
            {
                // 共有DTAの大人休日倶楽部番号3が存在していないかつ、エントリーエリアの値がある場合
                if (!(string.IsNullOrEmpty(dtaBaifstInfo.OtokyuNo2) &&
                   string.IsNullOrEmpty(entity.AdultHolidayClubMembershipNumberInputArea2)))
                {
                    return true;
                }
            }

            //7.大人休日倶楽部会員番号3の判断
            if (!string.IsNullOrEmpty(dtaBaifstInfo.OtokyuNo3) &&
                !string.IsNullOrEmpty(entity.AdultHolidayClubMembershipNumberInputArea3))
            {
                // 共有DTAの大人休日倶楽部番号4が存在してるかつ、エントリーエリアの値ではない場合
                if (!dtaBaifstInfo.OtokyuNo3.Equals(entity.AdultHolidayClubMembershipNumberInputArea3))
                {
                    return true;
                }
            }
            else
            {
                // 共有DTAの大人休日倶楽部番号4が存在していないかつ、エントリーエリアの値がある場合
                if (!(string.IsNullOrEmpty(dtaBaifstInfo.OtokyuNo3) &&
                   string.IsNullOrEmpty(entity.AdultHolidayClubMembershipNumberInputArea3)))
                {
                    return true;
                }
            }

            //8.大人休日倶楽部会員番号4の判断
            if (!string.IsNullOrEmpty(dtaBaifstInfo.OtokyuNo4) &&
                !string.IsNullOrEmpty(entity.AdultHolidayClubMembershipNumberInputArea4))
            {
                // 共有DTAの大人休日倶楽部番号5が存在してるかつ、エントリーエリアの値ではない場合
                if (!dtaBaifstInfo.OtokyuNo4.Equals(entity.AdultHolidayClubMembershipNumberInputArea4))
                {
                    return true;
                }
            }
            else
            {
                // 共有DTAの大人休日倶楽部番号5が存在していないかつ、エントリーエリアの値がある場合
                if (!(string.IsNullOrEmpty(dtaBaifstInfo.OtokyuNo4) &&
                   string.IsNullOrEmpty(entity.AdultHolidayClubMembershipNumberInputArea4)))
                {
                    return true;
                }
            }

            //9.大人休日倶楽部会員番号5の判断
            if (!string.IsNullOrEmpty(dtaBaifstInfo.OtokyuNo5) &&
                !string.IsNullOrEmpty(entity.AdultHolidayClubMembershipNumberInputArea5))
            {
                // 共有DTAの大人休日倶楽部番号6が存在してるかつ、エントリーエリアの値ではない場合
                if (!dtaBaifstInfo.OtokyuNo5.Equals(entity.AdultHolidayClubMembershipNumberInputArea5))
                {
                    return true;
                }
            }
            else
            {
                // 共有DTAの大人休日倶楽部番号6が存在していないかつ、エントリーエリアの値がある場合
                if (!(string.IsNullOrEmpty(dtaBaifstInfo.OtokyuNo5) &&
                   string.IsNullOrEmpty(entity.AdultHolidayClubMembershipNumberInputArea5)))
                {
                    return true;
                }
            }

            //10.IDi情報1の判断
            if (!string.IsNullOrEmpty(dtaBaifstInfo.IccardNum) &&
                !entity.IdiNo.Equals(TEXT_CHOICE_IDI_INFO))
            {
                // 共有DTAのICカード番号が存在してるかつ、ラベル0の値ではない場合
                if (!dtaBaifstInfo.IccardNum.Equals(entity.IdiNo))
                {
                    // IDi slots use the same rule, with TEXT_CHOICE_IDI_INFO as the screen's "not
                    // set" value. The six slots IdiNo to IdiNo5 are compared with IccardNum to
                    // IccardNum5 in order.
                    return true;
                }
            }
            else
            {
                // 共有DTAのICカード番号が存在していないかつ、ラベル0の値の場合
                if (!((string.IsNullOrEmpty(dtaBaifstInfo.IccardNum)) &&
                   (entity.IdiNo.Equals(TEXT_CHOICE_IDI_INFO))))
                {
                    return true;
                }
            }
            //11.IDi情報2の判断
            if (!string.IsNullOrEmpty(dtaBaifstInfo.IccardNum1) &&
                !entity.IdiNo1.Equals(TEXT_CHOICE_IDI_INFO))
            {
                // 共有DTAのICカード番号1が存在してるかつ、ラベル1の値ではない場合
                if (!dtaBaifstInfo.IccardNum1.Equals(entity.IdiNo1))
                {
                    return true;
                }
            }
            else
            {
                // 共有DTAのICカード番号1が存在していないかつ、ラベル1の値の場合
                if (!((string.IsNullOrEmpty(dtaBaifstInfo.IccardNum1)) &&
                   (entity.IdiNo1.Equals(TEXT_CHOICE_IDI_INFO))))
                {
                    return true;
                }
            }

            //12.IDi情報3の判断
            if (!string.IsNullOrEmpty(dtaBaifstInfo.IccardNum2) &&
                !entity.IdiNo2.Equals(TEXT_CHOICE_IDI_INFO))
            {
                // 共有DTAのICカード番号2が存在してるかつ、ラベル2の値ではない場合
                if (!dtaBaifstInfo.IccardNum2.Equals(entity.IdiNo2))
                {
                    return true;
                }
            }
            else
            {
                // 共有DTAのICカード番号2が存在していないかつ、ラベル2の値の場合
                if (!((string.IsNullOrEmpty(dtaBaifstInfo.IccardNum2)) &&
                   (entity.IdiNo2.Equals(TEXT_CHOICE_IDI_INFO))))
                {
                    return true;
                }
            }
            //13.IDi情報4の判断
            if (!string.IsNullOrEmpty(dtaBaifstInfo.IccardNum3) &&
                !entity.IdiNo3.Equals(TEXT_CHOICE_IDI_INFO))
            {
                // 共有DTAのICカード番号3が存在してるかつ、ラベル3の値ではない場合
                if (!dtaBaifstInfo.IccardNum3.Equals(entity.IdiNo3))
                {
                    return true;
                }
            }
            else
            {
                // 共有DTAのICカード番号3が存在していないかつ、ラベル3の値の場合
                if (!((string.IsNullOrEmpty(dtaBaifstInfo.IccardNum3)) &&
                   (entity.IdiNo3.Equals(TEXT_CHOICE_IDI_INFO))))
                {
                    return true;
                }
            }
            //14.IDi情報5の判断
            if (!string.IsNullOrEmpty(dtaBaifstInfo.IccardNum4) &&
                !entity.IdiNo4.Equals(TEXT_CHOICE_IDI_INFO))
            {
                // 共有DTAのICカード番号4が存在してるかつ、ラベル4の値ではない場合
                if (!dtaBaifstInfo.IccardNum4.Equals(entity.IdiNo4))
                {
                    return true;
                }
            }
            else
            {
                // 共有DTAのICカード番号4が存在していないかつ、ラベル4の値の場合
                if (!((string.IsNullOrEmpty(dtaBaifstInfo.IccardNum4)) &&
                   (entity.IdiNo4.Equals(TEXT_CHOICE_IDI_INFO))))
                {
                    return true;
                }
            }
            //15.IDi情報6の判断
            if (!string.IsNullOrEmpty(dtaBaifstInfo.IccardNum5) &&
                !entity.IdiNo5.Equals(TEXT_CHOICE_IDI_INFO))
            {
                // 共有DTAのICカード番号5が存在してるかつ、ラベル5の値ではない場合
                if (!dtaBaifstInfo.IccardNum5.Equals(entity.IdiNo5))
                {
                    return true;
                }
            }
            else
            {
                // 共有DTAのICカード番号5が存在していないかつ、ラベル5の値の場合
                if (!((string.IsNullOrEmpty(dtaBaifstInfo.IccardNum5)) &&
                   (entity.IdiNo5.Equals(TEXT_CHOICE_IDI_INFO))))
                {
                    return true;
                }
            }
            // Reached only when every field matches the stored settings; Back_Clicked then closes
            // the screen without asking.
            return false;
        }
        /// <summary>
        /// ビューモデルのプロパティに対する、コメント文を取得する
        /// </summary>
        /// <param name="aCommentCode">コメントコード</param>
        /// <returns>コメント文</returns>
        public string GetCommentString(string aCommentCode)
        {
            // Looks up display text by comment code in the CommentSetting store; every error and
            // notice text on this screen comes through here.
            return localDataStore.GetDataStore<Common.DataStore.Setting.CommentSetting>().GetCommentStore(aCommentCode);
        }

        /// <summary>
        /// 大人休日倶楽部番号1入力文字数チェック処理
        /// </summary>
        /// <param name="aTargetStr">エントリー値</param>
        /// <param name="aIndexStr">人</param>
        /// <returns>エラーメッセージ（エラーなしの場合は空文字）</returns>
        public string CheckInputEntry(string aTargetStr, string aIndexStr)
        {
            // Checks one membership field. Empty input passes, so fields may be left blank.
            // Example: "123456" has length 6, not 7, so the message from code 010079 is returned
            // with the field's ordinal. A seven-character value must then pass
            // StringUtil.IsSbcsAlphaNumString, or the message from code 010009 is returned.
            string str = string.Empty;
            if (string.IsNullOrEmpty(aTargetStr))
            {
                return string.Empty;
            }
            // 7桁以外の場合はエラー
            if (aTargetStr.Length != ERROR_CHECK_INPUT_LENGTH.ToInt())
            {
                // The index string is converted to an int and back to text, so the message
                // receives the field number followed by ERROR_STRING_NUMBER, for example 2 for the
                // second field.
                str = string.Format(GetCommentString("010079"),
                    ((aIndexStr.ToInt()).ToString() + ERROR_STRING_NUMBER));
                return str;
            }
            //半角英数のみかどうかチェック
            if (!StringUtil.IsSbcsAlphaNumString(aTargetStr))
            {
                //半角数字で入力してください
                str = string.Format(GetCommentString("010009"));
                return str;
            }

            // An empty string means the value passed both checks; every caller treats anything
            // else as an error message to show.
            return str;
        }
        /// <summary>
        /// 確定ボタンのイベン―ト
        /// </summary>
        private async void OperationComfirm()
        {
            //検証処理(一つの項目)
            if (checkInputErrorSingle())
            {
                // checkInputErrorSingle has already written the per-field errors into the entity.
                // Assigning the property refreshes them on screen, and the indicator opened by
                // Comfirm_Clicked is closed because no request follows.
                EntScreenData = _entScreenData;
                _modelInstance.RequestClosePopUpActivityIndicator();
                return;
            }
            //検証処理（複数項目）
            string errorMessageContainer = CheckInputErrorMany();
            // Cross-field errors (duplicates and gaps in either list) are shown together in one
            // dialog. ErroDialogOk closes the activity indicator when the user dismisses it.
            if (errorMessageContainer != string.Empty)
            {
                PopUpAlertDlog dlog = new PopUpAlertDlog(null, errorMessageContainer, "OK", ErroDialogOk, ShowSystemAlertDialog);
                await MopupService.Instance.PushAsync(dlog);
                return;
            }
            // 大人休日会員番号を入力されているかチェック
            if (CheckOtokyuNumber() == true)
            {
                // 大人休日倶楽部会員番号検証（AI-306）を実行する
                SetPrevScreenId();
                // Order matters here. SetPrevScreenId records the screens involved,
                // SetOperationLog builds the log in a new DtcIfdata, and SetDtaOkkchk fills
                // DtaOKKchk, which CheckOtokyuMemberNumberResult later compares with the response.
                SetOperationLog(EntScreenData);
                SetDtaOkkchk();
                // Saving continues in EVT_CallBackAi306Process once the verification response
                // arrives.
                ScreenUpDateStartCommunication(_modelInstance, new List<List<string>>() { Constant.WebApiIdCollection["AI-306"] }, EVT_CallBackAi306Process);
            }
            else
            {
                // 会員番号検証（AI-306）を実行しない
                if (CheckOtokyuNumber() == false)
                {
                    // With no membership numbers, no verification is sent. The log is built and
                    // the settings are saved directly, with the same POST or PUT choice as
                    // EVT_CallBackAi306Process; UpdateTime is again read before SetDtaBaifst fills
                    // it.
                    SetOperationLog(EntScreenData);
                }
                else
                {
                    localDataStore.SetDataStore(new DtcIfdata());
                }
                if (string.IsNullOrEmpty(localDataStore.GetDataStore<DtaBaifst>().UpdateTime))
                {
                    SetDtaBaifst(EntScreenData);
                    _modelInstance.CallApiSendBasicSettingInfoPost(CallBackBasicSettingInfoSendProcessing);
                }
                else
                { 
                    SetDtaBaifst(EntScreenData);
                    _modelInstance.CallApiSendBasicSettingInfoPut(CallBackBasicSettingInfoSendProcessing);
                }
            }
        }

        /// <summary>
        /// 大人休日倶楽部番号入力有無のチェック処理
        /// </summary>
        /// <returns>大人休日倶楽部番号入力有無</returns>
        private bool CheckOtokyuNumber()
        {
            // True when at least one of the six membership fields is non-empty. This decides
            // whether verification is requested before saving and which branch of the AI-306
            // handler runs.
            if ((!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea)) ||
                (!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea1)) ||
                (!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea2)) ||
                (!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea3)) ||
                (!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea4)) ||
                (!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea5)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// クレジットカード情報の提供
        /// </summary>
        public void ShowCreditCardInfo(BasicConditionSettingPageEntity entity)
        {
            // Builds the payment card list from DtuCredit. The card whose number equals
            // DtaBaifst.CardCnt is checked and moved to the front, and the others keep their
            // order. Example: cards A, B and C with CardCnt equal to B's number give the list B,
            // A, C with only B checked.
            var dtaBaifstInfo = localDataStore.GetDataStore<DtaBaifst>();
            var dtuCreditInfo = localDataStore.GetDataStore<DtuCredit>();
            // Expiry is judged against the business date in _systemDate, so
            // EVT_CallBackAi006Process must have run first.
            var _systemDateSt = Functions.DateToString(_systemDate);

            // A new list replaces the old one on every call, so the checked state comes only from
            // CardCnt; ShowInitScreen restores an earlier selection after calling this.
            entity.PaymentWayList = new ObservableCollection<PaymentWayEntity>();
            // The membership area is shown when any card's detail display type is OtokyuArea or
            // KaisanArea.
            entity.IsVisibleOtokyuArea = dtuCreditInfo.CreditCards?.Where(x => x.ViewSbtShosai == (int)ApplicationDataConstant.HYOJISBT.OtokyuArea
             || x.ViewSbtShosai == (int)ApplicationDataConstant.HYOJISBT.KaisanArea).Count() != 0;
            foreach (var entCredit in dtuCreditInfo.CreditCards)
            {
                var selectWayEntity = new PaymentWayEntity();
                selectWayEntity.CreditName = entCredit.Aisho;
                // A card without a brand type gets an empty logo file name instead of a brand
                // image.
                if (entCredit.CardSbt == null)
                {
                    selectWayEntity.CreditLogoImageFileName = string.Empty;
                }
                else
                {
                    selectWayEntity.CreditLogoImageFileName = Functions.GetCardBrandImg(localDataStore, entCredit.CardSbt.Value);
                }
                selectWayEntity.CreditNo = entCredit.CardCnt;
                // A missing display type becomes HYOJISBT.DEFAULT, so the entity always holds a
                // plain int.
                selectWayEntity.ViewSbtShosai = entCredit.ViewSbtShosai == null ? (int)ApplicationDataConstant.HYOJISBT.DEFAULT : entCredit.ViewSbtShosai.Value;
                selectWayEntity.YukokigenYY = entCredit.YukokigenYY;
                selectWayEntity.YukokigenMM = entCredit.YukokigenMM;
                //クレジットカード有効期限チェック
                selectWayEntity.IsCreditExpired = !Functions.CheckCreditCardExpirationDate(localDataStore, _systemDateSt, dtuCreditInfo, selectWayEntity.CreditNo);
                // ShowInitScreen treats a true result from CheckCreditCardExpirationDate as a
                // usable card, so the negation above marks the card as expired. Every card gets
                // the expiry text from code 010075, whether or not it is expired.
                selectWayEntity.ExpiredText = GetCommentString("010075");

                if (dtaBaifstInfo.CardCnt == entCredit.CardCnt)
                {
                    selectWayEntity.IsChecked = true;
                    //選択中のカードは先頭に追加する
                    entity.PaymentWayList.Insert(0, selectWayEntity);
                }
                else
                {
                    selectWayEntity.IsChecked = false;
                    entity.PaymentWayList.Add(selectWayEntity);
                }
            }
        }

        /// <summary>
        /// 大人休日倶楽部番号が投入された場合の検証
        /// </summary>
        /// <returns></returns>
        private bool checkInputErrorSingle()
        {
            // Runs CheckInputEntry on all six fields without stopping at the first error, so every
            // bad field is marked in one pass. Error state is only set here, never cleared; the
            // focus-loss and clear handlers reset it.
            bool haveError = false;

            string errorText = CheckInputEntry(_entScreenData.AdultHolidayClubMembershipNumberInputArea, ePersonIndex.One.EnumToString());
            // エラー無し？
            if (errorText != string.Empty)
            {
                haveError = true;
                _entScreenData.IsVisibleErrorOne = true;
                _entScreenData.EntryBgColorOne = (Color)Application.Current.Resources["inputErrorTextColorRed"];
                _entScreenData.TextErrorOne = errorText;
            }
            errorText = CheckInputEntry(_entScreenData.AdultHolidayClubMembershipNumberInputArea1, ePersonIndex.Two.EnumToString());
            if (errorText != string.Empty)
            {
                haveError = true;
                _entScreenData.IsVisibleErrorTwo = true;
                _entScreenData.EntryBgColorTwo = (Color)Application.Current.Resources["inputErrorTextColorRed"];
                _entScreenData.TextErrorTwo = errorText;
            }
            errorText = CheckInputEntry(_entScreenData.AdultHolidayClubMembershipNumberInputArea2, ePersonIndex.Three.EnumToString());
            if (errorText != string.Empty)
            {
                _entScreenData.IsVisibleErrorThree = true;
                haveError = true;
                _entScreenData.EntryBgColorThree = (Color)Application.Current.Resources["inputErrorTextColorRed"];
                _entScreenData.TextErrorThree = errorText;
            }
            errorText = CheckInputEntry(_entScreenData.AdultHolidayClubMembershipNumberInputArea3, ePersonIndex.Four.EnumToString());
            if (errorText != string.Empty)
            {
                haveError = true;
                _entScreenData.IsVisibleErrorFour = true;
                _entScreenData.EntryBgColorFour = (Color)Application.Current.Resources["inputErrorTextColorRed"];
                _entScreenData.TextErrorFour = errorText;
            }
            errorText = CheckInputEntry(_entScreenData.AdultHolidayClubMembershipNumberInputArea4, ePersonIndex.Five.EnumToString());
            if (errorText != string.Empty)
            {
                haveError = true;
                _entScreenData.IsVisibleErrorFive = true;
                _entScreenData.EntryBgColorFive = (Color)Application.Current.Resources["inputErrorTextColorRed"];
                _entScreenData.TextErrorFive = errorText;
            }
            errorText = CheckInputEntry(_entScreenData.AdultHolidayClubMembershipNumberInputArea5, ePersonIndex.Six.EnumToString());
            if (errorText != string.Empty)
            {
                haveError = true;
                _entScreenData.IsVisibleErrorSix = true;
                _entScreenData.EntryBgColorSix = (Color)Application.Current.Resources["inputErrorTextColorRed"];
                _entScreenData.TextErrorSix = errorText;
            }
            // True when any field failed. OperationComfirm then refreshes the screen and stops
            // before any request.
            return haveError;
        }

        /// <summary>
        /// 複数の項目に掛かる検証
        /// </summary>
        /// <returns></returns>
        private string CheckInputErrorMany()
        {
            // Collects the messages of the four cross-field checks in a fixed order: IDi
            // duplicates, IDi gaps, membership duplicates, membership gaps. Each message except
            // the last is followed by a newline. An empty result means all four passed.
            string errorText = string.Empty;
            if (CheckDuplicationIDiInfo())
            {
                errorText = GetCommentString("018143") + "\n";
            }
            if (CheckNoNumberIDiInfo())
            {
                errorText += GetCommentString("018029") + "\n";
            }
            if (CheckDuplicationMenberShip())
            {
                errorText += GetCommentString("018142") + "\n";
            }
            if (CheckNoNumberMenberShip())
            {
                errorText += GetCommentString("018032");
            }
            return errorText;
        }

        /// <summary>
        /// 大人休日倶楽部番号の重複判定
        /// </summary>
        /// <returns>true:エラー　false:エラーなし</returns>
        private bool CheckDuplicationMenberShip()
        {
            // Duplicate check over the membership fields. Blanks are removed first, so several
            // empty fields do not count as duplicates. Example: "1111111", "" and "1111111" leave
            // two entries with one distinct value, and 1 < 2 reports a duplicate.
            List<string> allMemberList = new List<string>();
            allMemberList.Clear();

            allMemberList.Add(_entScreenData.AdultHolidayClubMembershipNumberInputArea);
            allMemberList.Add(_entScreenData.AdultHolidayClubMembershipNumberInputArea1);
            allMemberList.Add(_entScreenData.AdultHolidayClubMembershipNumberInputArea2);
            allMemberList.Add(_entScreenData.AdultHolidayClubMembershipNumberInputArea3);
            allMemberList.Add(_entScreenData.AdultHolidayClubMembershipNumberInputArea4);
            allMemberList.Add(_entScreenData.AdultHolidayClubMembershipNumberInputArea5);
            // 値が入っていないものは削除する
            allMemberList.RemoveAll(item => String.IsNullOrEmpty(item));

            if (allMemberList.Distinct().ToList().Count() < allMemberList.Count())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// IDi情報の重複判定
        /// </summary>
        /// <returns>true:エラー　false:エラーなし</returns>
        private bool CheckDuplicationIDiInfo()
        {
            // Same duplicate test for the IDi slots, except that placeholder slots are removed
            // instead of empty ones. Example: two slots holding the same card number plus four
            // placeholders leave two equal entries, which is reported as a duplicate.
            List<string> allIDiInfoList = new List<string>();
            allIDiInfoList.Clear();

            allIDiInfoList.Add(_entScreenData.IdiNo);
            allIDiInfoList.Add(_entScreenData.IdiNo1);
            allIDiInfoList.Add(_entScreenData.IdiNo2);
            allIDiInfoList.Add(_entScreenData.IdiNo3);
            allIDiInfoList.Add(_entScreenData.IdiNo4);
            allIDiInfoList.Add(_entScreenData.IdiNo5);
            // 値が入っていないものは削除する
            allIDiInfoList.RemoveAll(item => item.Equals(TEXT_CHOICE_IDI_INFO));

            if (allIDiInfoList.Distinct().ToList().Count() < allIDiInfoList.Count())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 大人休日倶楽部会員番号飛び番チェック
        /// </summary>
        /// <returns>飛び番判定</returns>
        private bool CheckNoNumberMenberShip()
        {
            // 先詰めチェック実行
            if (string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea))
            {
                // Gap check: the filled membership fields must form an unbroken run starting at
                // the first field. For each empty field, any filled field after it is an error.
                // Example: fields 1 and 3 filled with field 2 empty returns true at the check for
                // field 2; fields 1 and 2 filled with the rest empty returns false.
                if ((!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea1)) || 
                    (!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea2)) ||
                    (!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea3)) ||
                    (!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea4)) ||
                    (!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea5)))
                {
                    return true;
                }
            }
            if (string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea1))
            {
                if ((!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea2)) ||
                    (!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea3)) ||
                    (!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea4)) ||
                    (!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea5)))
                {
                    return true;
                }
            }
            if (string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea2))
            {
                if ((!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea3)) ||
                    (!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea4)) ||
                    (!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea5)))
                {
                    return true;
                }
            }
            if (string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea3))
            {
                if ((!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea4)) ||
                    (!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea5)))
                {
                    return true;
                }
            }
            if (string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea4))
            {
                if (!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea5))
                {
                    return true;
                }
            }
            // This run-from-the-start rule lets CheckOtokyuMemberNumberResult number people by
            // their position in the request list and still match the field numbers on screen.
            return false;
        }

        /// <summary>
        /// IDi情報会員番号飛び番チェック
        /// </summary>
        /// <returns>飛び番判定</returns>
        private bool CheckNoNumberIDiInfo()
        {
            // 先詰めチェック実行
            if (_entScreenData.IdiNo == TEXT_CHOICE_IDI_INFO)
            {
                // Same rule for the IDi slots, with the placeholder text meaning empty. Example:
                // IdiNo holds a card, IdiNo1 is the placeholder and IdiNo2 holds a card, so the
                // IdiNo1 check returns true.
                if ((_entScreenData.IdiNo1 != TEXT_CHOICE_IDI_INFO) ||
                    (_entScreenData.IdiNo2 != TEXT_CHOICE_IDI_INFO) ||
                    (_entScreenData.IdiNo3 != TEXT_CHOICE_IDI_INFO) ||
                    (_entScreenData.IdiNo4 != TEXT_CHOICE_IDI_INFO) ||
                    (_entScreenData.IdiNo5 != TEXT_CHOICE_IDI_INFO))
                {
                    return true;
                }
            }
            if (_entScreenData.IdiNo1 == TEXT_CHOICE_IDI_INFO)
            {
                if ((_entScreenData.IdiNo2 != TEXT_CHOICE_IDI_INFO) ||
                    (_entScreenData.IdiNo3 != TEXT_CHOICE_IDI_INFO) ||
                    (_entScreenData.IdiNo4 != TEXT_CHOICE_IDI_INFO) ||
                    (_entScreenData.IdiNo5 != TEXT_CHOICE_IDI_INFO))
                {
                    return true;
                }
            }
            if (_entScreenData.IdiNo2 == TEXT_CHOICE_IDI_INFO)
            {
                if ((_entScreenData.IdiNo3 != TEXT_CHOICE_IDI_INFO) ||
                    (_entScreenData.IdiNo4 != TEXT_CHOICE_IDI_INFO) ||
                    (_entScreenData.IdiNo5 != TEXT_CHOICE_IDI_INFO))
                {
                    return true;
                }
            }
            if (_entScreenData.IdiNo3 == TEXT_CHOICE_IDI_INFO)
            {
                if ((_entScreenData.IdiNo4 != TEXT_CHOICE_IDI_INFO) ||
                    (_entScreenData.IdiNo5 != TEXT_CHOICE_IDI_INFO))
                {
                    return true;
                }
            }
            if (_entScreenData.IdiNo4 == TEXT_CHOICE_IDI_INFO)
            {
                if (_entScreenData.IdiNo5 != TEXT_CHOICE_IDI_INFO)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 大人休日倶楽部会員番号検証の会員番号判定結果のチェック
        /// </summary>
        /// <returns>判定処理結果</returns>
        private bool CheckOtokyuMemberNumberResult()
        {
            // checkDst is the request built by SetDtaOkkchk, and resultList is the response. When
            // a request exists, a missing response or a different number of entries throws an
            // exception instead of showing a dialog.
            OKKchkOtokyuKaiinNo[] checkDst = localDataStore.GetDataStore<DtaOKKchk>()?.OtokyuKaiinNos;
            OKKrstOtokyuKaiinNo[] resultList = localDataStore.GetDataStore<DtaOKKrst>()?.OtokyuKaiinNos;

            // エラーがある場合メッセージ
            if (checkDst != null)
            {
                if (resultList == null ||
                    resultList.Length != checkDst.Length)
                {
                    ConsoleLog.WriteLine("DtaOKKchk and DtaOKKrst Wrong length");
                    throw (new Exception("DtaOKKchk and DtaOKKrst Wrong length"));
                }
                string messageContent = string.Empty;
                // Person numbers count from 1 along the request list. The request holds the filled
                // fields in order, and the gap check forbids holes, so each number equals the
                // field's position on screen.
                int personNo = 1;
                // 検証対象の会員番号ごとにループする
                foreach (var otokyu in checkDst)
                {
                    // 大人休日倶楽部番号を探す
                    var result = resultList.Where(x => x.OtokyuKaiinNo == otokyu.OtokyuKaiinNo).FirstOrDefault();
                    //種別不一致
                    if (result.HanteiKbn == HANTEIKBN_TYPEMISMATCH)
                    {
                        // Each result is found by matching the member number, so the order of the
                        // response does not matter. Type mismatch and expired are tested first. A
                        // result with any other code still fails when Functions.CheckHashValue
                        // rejects the returned sign for that number. SetDtaScrSttErrorCode
                        // overwrites the stored code, so with several failures the code of the
                        // last failing person remains.
                        SetDtaScrSttErrorCode("8010");
                        messageContent += string.Format(GetCommentString("018140"),
                            (personNo.ToString() + ERROR_STRING_NUMBER)) + "\n";
                    }
                    //有効期限切れ
                    else if (result.HanteiKbn == HANTEIKBN_EXPIRED)
                    {
                        SetDtaScrSttErrorCode("8011");
                        messageContent += string.Format(GetCommentString("018141"),
                            (personNo.ToString() + ERROR_STRING_NUMBER)) + "\n";
                    }
                    //登録情報なし又はハッシュ値の比較の結果、異なっているもの
                    else if (result.HanteiKbn == HANTEIKBN_NORECORD || !Functions.CheckHashValue(result.OtokyuKaiinNoSign, otokyu.OtokyuKaiinNo, "0"))
                    {
                        SetDtaScrSttErrorCode("8009");
                        messageContent += string.Format(GetCommentString("018139"),
                            (personNo.ToString() + ERROR_STRING_NUMBER)) + "\n";

                    }
                    // Incremented for every person, passing or failing, so the numbering stays
                    // aligned with the request list.
                    personNo++;
                }
                // エラーがある場合メッセージ
                if (messageContent != string.Empty)
                {
                    // All failures are shown in one dialog, one line each. Returning true stops
                    // the save in EVT_CallBackAi306Process, and the dialog's OK closes the
                    // activity indicator through ErroDialogOk.
                    PopUpAlertDlog dlog = new PopUpAlertDlog(null, messageContent, "OK", ErroDialogOk, ShowSystemAlertDialog);
                    MopupService.Instance.PushAsync(dlog);
                    return true;
                }
            }
            // False when no request was built or every number passed, which lets
            // EVT_CallBackAi306Process go on to save.
            return false;
        }

        /// <summary>
        /// エラーダイアログのOKボタンをクリックした場合のイベン―ト
        /// </summary>
        private void ErroDialogOk()
        {
            // Closes the activity indicator that Comfirm_Clicked opened once an error dialog is
            // dismissed.
            _modelInstance.RequestClosePopUpActivityIndicator();
        }

        /// <summary>
        /// ログイン認証情報
        /// </summary>
        /// <returns>ログイン認証情報</returns>
        private string SetLoginAuthenticationInformation()
        {
            // Builds the login URL by joining the Url and Paramter values of the URL setting
            // entry, or returns an empty string when the entry is missing. The external browser
            // button and the card expiry error page both use it.
            string loginUrl = "";
            var settingUrl = localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS001-007-KAIIN-API-Login");
            if (settingUrl != null)
            {
                loginUrl = settingUrl.Url + settingUrl.Paramter;
            }

            return loginUrl;
        }
        #endregion

        #region public method

        /// <summary>
        /// Registers every button and self-event by name. The view's command parameters and the
        /// strings passed to ViewModelSelfEvent must match these keys exactly, or the press or
        /// event finds no handler.
        /// </summary>
        public BasicConditionSettingPageViewModel(INavigationService navigationService) : base(navigationService, true)
        {
            // 画面IDの設定
            ViewModelScreenId = "DSAJS007";

            // ボタンイベント
            AddCommandFunctionTableBtn("Confirm", ExecButtonFunction(Comfirm_Clicked));
            // Confirm, back and the two station buttons are wrapped with ExecButtonFunction; the
            // other buttons are registered as they are.
            AddCommandFunctionTableBtn("btnBack", ExecButtonFunction(Back_Clicked));

            AddCommandFunctionTableBtn("ToWEBSite", Event_LaunchExternalBrowser);

            AddCommandFunctionTableBtn("RouteReverse", RouteReverse_Clicked);
            AddCommandFunctionTableBtn("btnAboutBiometricAuthentication", btnAboutBiometricAuthentication_Clicked);
            AddCommandFunctionTableBtn("btnAdultHolidayClubMembershipNumber", btnAdultHolidayClubMembershipNumber_Clicked);

            AddCommandFunctionTableBtn("boardingStationName", ExecButtonFunction(BoardingStationName_Clicked));
            AddCommandFunctionTableBtn("arrivalStationName", ExecButtonFunction(ArrivalStationName_Clicked));
            AddCommandFunctionTableBtn("cancleImage1", cancleImage1_Clicked);
            AddCommandFunctionTableBtn("cancleImage2", cancleImage2_Clicked);
            AddCommandFunctionTableBtn("cancleImage3", cancleImage3_Clicked);
            AddCommandFunctionTableBtn("cancleImage4", cancleImage4_Clicked);
            AddCommandFunctionTableBtn("cancleImage5", cancleImage5_Clicked);
            AddCommandFunctionTableBtn("cancleImage6", cancleImage6_Clicked);
            AddCommandFunctionTableBtn("btnIDInformation1", btnIDInformation1_Clicked);
            AddCommandFunctionTableBtn("btnIDInformation2", btnIDInformation2_Clicked);
            AddCommandFunctionTableBtn("btnIDInformation3", btnIDInformation3_Clicked);
            AddCommandFunctionTableBtn("btnIDInformation4", btnIDInformation4_Clicked);
            AddCommandFunctionTableBtn("btnIDInformation5", btnIDInformation5_Clicked);
            AddCommandFunctionTableBtn("btnIDInformation6", btnIDInformation6_Clicked);
            AddCommandFunctionTableBtn(@"IDDeleteButton1", IDDeleteButton1_Clicked);
            AddCommandFunctionTableBtn(@"IDDeleteButton2", IDDeleteButton2_Clicked);
            AddCommandFunctionTableBtn(@"IDDeleteButton3", IDDeleteButton3_Clicked);
            AddCommandFunctionTableBtn(@"IDDeleteButton4", IDDeleteButton4_Clicked);
            AddCommandFunctionTableBtn(@"IDDeleteButton5", IDDeleteButton5_Clicked);
            AddCommandFunctionTableBtn(@"IDDeleteButton6", IDDeleteButton6_Clicked);

            // API completion handlers. The names raised by the callbacks above lead here and form
            // the load chain AI-006, AI-115, AI-114 and the save chain AI-116, AI-005.
            AddCommandFunctionTable(EVT_CALLBACK_AI006_PROCESS, EVT_CallBackAi006Process);
            AddCommandFunctionTable(EVT_CALLBACK_AI115_PROCESS, EVT_CallBackAi115Process);
            AddCommandFunctionTable(EVT_CALLBACK_AI114_PROCESS, EVT_CallBackAi114Process);
            AddCommandFunctionTable(EVT_CALLBACK_AI116_PROCESS, EVT_CallBackAi116Process);
            AddCommandFunctionTable(EVENT_PARAM_CALL_DEVICE_REGISTRATION, EVT_CallBackAi005Process);
            
            AddCommandFunctionTable(ERROR_CREDITCARDEXPIRATION, Error_CreditCardExpiration);
            
            this.AddCommandFunctionTable(EVENT_PARAMETER_BTN_OK_EDIT, OnBackClicked_OK);
            // Focus-loss checks for the six membership fields. Command 1 checks
            // AdultHolidayClubMembershipNumberInputArea, command 2 checks
            // AdultHolidayClubMembershipNumberInputArea1, and so on.
            AddCommandFunctionTable("AdultHolidayClubMembership1UnfocusedCommand", AdultHolidayClubMembership1_Unfocused);
            AddCommandFunctionTable("AdultHolidayClubMembership2UnfocusedCommand", AdultHolidayClubMembership2_Unfocused);
            AddCommandFunctionTable("AdultHolidayClubMembership3UnfocusedCommand", AdultHolidayClubMembership3_Unfocused);
            AddCommandFunctionTable("AdultHolidayClubMembership4UnfocusedCommand", AdultHolidayClubMembership4_Unfocused);
            AddCommandFunctionTable("AdultHolidayClubMembership5UnfocusedCommand", AdultHolidayClubMembership5_Unfocused);
            AddCommandFunctionTable("AdultHolidayClubMembership6UnfocusedCommand", AdultHolidayClubMembership6_Unfocused);
        }

        /// <summary>
        /// Any Biometrics value other than "0" turns both biometric flags on. The model is created
        /// here, before InitialProcessingStartAsync starts the first API call through it.
        /// navigationData is not passed on; the base receives false.
        /// </summary>
        public override Task InitializeAsync(object navigationData)
        {
            BiometricSwitch = BiometricDevice = localDataStore.GetDataStore<DtdDvInfo>().Biometrics == "0" ? false : true;            
            _modelInstance = new BasicConditionSettingPageModel(this, ViewModelScreenId);
            return base.InitializeAsync(false); 
        }
        /// <summary>
        /// Hides the settings area and starts the load chain with business initialization.
        /// OnFocused repeats the same two steps, so each focus fetches the data again and rebuilds
        /// the screen through ShowInitScreen.
        /// </summary>
        public override Task InitialProcessingStartAsync()
        {
            ScrollIsVisible = false;
            // 業務共通初期処理（AI-006）を実行する
            _modelInstance.BusinessInitializationProcessing(CallBackBusinessInitializationProcessing);

            return base.InitialProcessingStartAsync();
        }
        public override void OnFocused()
        {
            base.OnFocused();
            ScrollIsVisible = false;
            // 業務共通初期処理（AI-006）を実行する
            _modelInstance.BusinessInitializationProcessing(CallBackBusinessInitializationProcessing);
        }
        //エラーダイアログの戻り値を受け取るのは当イベントで行う。ifとelseは非推奨
        public override void DialogResult(int pos)
        {
            #region エラーダイアログ戻り値而
            //DSAJS001(都区内パス画面) No.58(クレジットカード問い合わせエラー画面) 文言
            if (pos == PosID_DSAJS007_Retry_Credit_Card_Check)
            {
                // Retry chosen on the card expiry error page: user data is fetched again, which
                // ends in ShowInitScreen and repeats the expiry check.
                _modelInstance.CallApiGetDtuUserData(CallBackUserManagementInfoProcessing);
                return;
            }
            if (pos == (int)ApplicationDataConstant.DSAJS007_ERROR_RET.BASIC_SETTING_SCREEN_BOOT_NG)
            {
                // Result of an error dialog shown when the parent was DSAJS008: the screen closes
                // without saving.
                navigationService.PopModalAsync(true);
                return;
            }
            // The three DSAJS103 result codes restart the load chain at the step that failed, and
            // each chain continues through its usual callbacks.
            if (pos == (int)ApplicationDataConstant.DSAJS103_ERROR_RET.BUSINESS_INITIALIZATION_PROCESS)
            {
                // 業務共通初期処理（AI-006）を実行する
                _modelInstance.BusinessInitializationProcessing(CallBackBusinessInitializationProcessing);
                return;
            }
            if (pos == (int)ApplicationDataConstant.DSAJS103_ERROR_RET.USER_MANAGEMENT_API_PROCESS)
            {
                _modelInstance.CallApiGetDtuUserData(CallBackUserManagementInfoProcessing);
                return;
            }
            if (pos == (int)ApplicationDataConstant.DSAJS103_ERROR_RET.BASIC_SETTING_BTN_PROCESS)
            {
                _modelInstance.CallApiGetDtaBaifstData(CallBackBasicSettingInfoProcessing);
                return;
            }
            #endregion
            // Any other position is handled by the base class.
            base.DialogResult(pos);
        }
        /// <summary>
        /// バックボタン押下時の処理
        /// </summary>
        public override bool OnBackKeyPressed()
        {
            // When the page is visible, the back key runs the same check as the back button on the
            // UI thread. The base result is returned without waiting for that check to finish.
            if (this.PageIsVisible)
            {
                Application.Current.Dispatcher.Dispatch(async () =>
                {
                    await this.Back_Clicked();
                });
            }
            return base.OnBackKeyPressed();
        }

        /// <summary>
        /// 画面表示更新処理
        /// </summary>
        public void UpdateView()
        {
            // 基本設定情報表示エリアを表示
            ScrollIsVisible = true;
            // 状態管理の編集
            InitializeCommunicationCompleted(false);
        }

        /// <summary>
        /// 画面初期表示処理
        /// </summary>
        public void ShowInitScreen()
        {
            // Builds the screen once all data is fetched. Cards are checked first: the loop stops
            // at the first card that passes. If none passes, or there are no cards, the expiry
            // error event fires and the screen is not built.
            var dtuCreditInfo = localDataStore.GetDataStore<DtuCredit>();
            bool flg = false;
            // This local has the same name as the _systemDate field and takes the device clock,
            // while ShowCreditCardInfo judges each card by the business date in the field.
            var _systemDate = Functions.DateToString(System.DateTime.Now);

            if (dtuCreditInfo != null)
            {
                if (dtuCreditInfo.CreditCards != null)
                {
                    foreach (var item in dtuCreditInfo.CreditCards)
                    {
                        flg = Functions.CheckCreditCardExpirationDate(localDataStore, _systemDate, dtuCreditInfo, item.CardCnt);
                        if (flg)
                        {
                            break;
                        }
                    }
                }
            }
            if (!flg)
            {
                //有効期無し
                ViewModelSelfEvent(ERROR_CREDITCARDEXPIRATION);
                return;
            }

            // The cards are rebuilt from the stored data, and a card chosen before station search
            // is checked again. ShowScreenItem rebuilds them once more through
            // SetBasicConditionSetting when the screen was not opened from station search.
            var checkedCreditNo = _entScreenData.PaymentWayList?.FirstOrDefault(x => x.IsChecked)?.CreditNo;
            ShowCreditCardInfo(_entScreenData);
            if (checkedCreditNo != null && _entScreenData.PaymentWayList.Any(x => x.CreditNo == checkedCreditNo))
            {
                foreach (var paymentWay in _entScreenData.PaymentWayList)
                {
                    paymentWay.IsChecked = paymentWay.CreditNo == checkedCreditNo;
                }
            }

            //初期表示の処理(提供)
            ShowScreenItem(_entScreenData);
            //画面表示反映処理
            EntScreenData = _entScreenData;
            // Assigning the property refreshes the bindings. UpdateView then shows the settings
            // area and marks the initial communication as complete.
            UpdateView();

        }

        /// <summary>
        /// IDi情報の選択したのイベン―ト
        /// </summary>
        /// <param name="index"></param>
        public void DialogSelectResult(int index)
        {
            // The IDi guard is cleared first, so a cancelled list (index -1) also re-enables the
            // IDi buttons.
            _isSelectIDiButton = false;
            if (index == -1)
            {
                return;
            }
            // Copies the logo, nickname and number of the chosen row into the slot recorded by the
            // button. Example: button 3 with row 0 sets IdiLogo2, IdiNickname2 and IdiNo2 from
            // _selectViewDialog[0]. A slot number outside 1 to 6 changes nothing.
            var entScreenData = EntScreenData;
            //IDilogo
            switch (_idiSettingButtonIndex)
            {
                case 1:
                    entScreenData.IdiLogo = _selectViewDialog[index].IDiLogo;
                    entScreenData.IdiNickname = _selectViewDialog[index].IDiNickname;
                    entScreenData.IdiNo = _selectViewDialog[index].IDiNo;
                    break;
                case 2:
                    entScreenData.IdiLogo1 = _selectViewDialog[index].IDiLogo;
                    entScreenData.IdiNickname1 = _selectViewDialog[index].IDiNickname;
                    entScreenData.IdiNo1 = _selectViewDialog[index].IDiNo;
                    break;
                case 3:
                    entScreenData.IdiLogo2 = _selectViewDialog[index].IDiLogo;
                    entScreenData.IdiNickname2 = _selectViewDialog[index].IDiNickname;
                    entScreenData.IdiNo2 = _selectViewDialog[index].IDiNo;
                    break;
                case 4:
                    entScreenData.IdiLogo3 = _selectViewDialog[index].IDiLogo;
                    entScreenData.IdiNickname3 = _selectViewDialog[index].IDiNickname;
                    entScreenData.IdiNo3 = _selectViewDialog[index].IDiNo;
                    break;
                case 5:
                    entScreenData.IdiLogo4 = _selectViewDialog[index].IDiLogo;
                    entScreenData.IdiNickname4 = _selectViewDialog[index].IDiNickname;
                    entScreenData.IdiNo4 = _selectViewDialog[index].IDiNo;
                    break;
                case 6:
                    entScreenData.IdiLogo5 = _selectViewDialog[index].IDiLogo;
                    entScreenData.IdiNickname5 = _selectViewDialog[index].IDiNickname;
                    entScreenData.IdiNo5 = _selectViewDialog[index].IDiNo;
                    break;

                default:
                    break;
            }

            EntScreenData = entScreenData;
        }
        #endregion
        #region Command
        /// <summary>
        /// Asks before discarding only when JudgeFavoriteInfoEdit finds a difference from the
        /// stored settings. Yes runs CancelOk, and the other button has no callback, so the screen
        /// stays open.
        /// </summary>
        private async Task Back_Clicked()
        {
            //設定した情報が変更かどうかを判断する
            if (JudgeFavoriteInfoEdit(_entScreenData))
            {
                PopUpAlertDlog dlog = new PopUpAlertDlog(string.Empty, MSG_DELETE_SETTING, 
                    MSG_OK, MSG_CANCEL, CancelOk, null, ShowSystemAlertDialog);
                await MopupService.Instance.PushAsync(dlog);
            }
            else
            {
                ViewModelSelfEvent(EVENT_PARAMETER_BTN_OK_EDIT);
            }
        }
        private void CancelOk()
        {
            ViewModelSelfEvent(EVENT_PARAMETER_BTN_OK_EDIT);
        }
        /// <summary>
        /// Records this screen as the parent before closing, so the next screen can read where the
        /// user came from.
        /// </summary>
        private async Task OnBackClicked_OK()
        {
            SetTransitionParent();
            await this.navigationService.PopModalAsync(true);
        }

        /// <summary>
        /// 乗車駅が押下の場合、提供画面
        /// </summary>
        private async Task BoardingStationName_Clicked()
        {
            // Marks the boarding side and this screen as parent; ShowScreenItem and SetStationName
            // read both values when station search returns.
            SetOperationModeBoarding();
            //駅名検索画面へ遷移
            await navigationService.NavigateModalViewAsync<StationNameSearchPageViewModel>();
        }

        /// <summary>
        /// 降車駅が押下の場合、提供画面
        /// </summary>
        private async Task ArrivalStationName_Clicked()
        {
            SetOperationModeArrival();
            //駅名検索画面へ遷移
            await navigationService.NavigateModalViewAsync<StationNameSearchPageViewModel>();
        }
        /// <summary>
        /// 確定ボタン押下時
        /// </summary>
        private async Task Comfirm_Clicked()
        {
            // The indicator opened here is closed on each exit of the save flow shown in this
            // class: directly for field errors, by ErroDialogOk for dialog errors and by
            // RegisteredOK after success. OperationComfirm is async void and is not awaited, so
            // this handler returns before the save finishes.
            _modelInstance.DoShowPopUpActivityIndicator();
            OperationComfirm();
            await Task.FromResult(false);
        }

        /// <summary>
        /// 登録成功画面時の戻る
        /// </summary>
        private async void RegisteredOK()
        {
            // Same exit as OnBackClicked_OK, after closing the indicator that has been open since
            // the confirm button was pressed.
            _modelInstance.DoClosePopUpActivityIndicator();
            SetTransitionParent();
            await this.navigationService.PopModalAsync(true);
        }

        /// <summary>
        /// 逆順ボタンのイベント
        /// </summary>
        private async Task RouteReverse_Clicked()
        {
            // Swaps the two stations together with their codes, and does nothing when both sides
            // show placeholders. When only one side is set, it moves to the other side, and the
            // emptied side returns to its placeholder with a null code. Example: boarding "A" with
            // code a and no arrival becomes boarding placeholder with a null code and arrival "A"
            // with code a.
            if (!(_entScreenData.BoardingStationName.Equals("出発駅")
            && _entScreenData.ArrivalStationName.Equals("到着駅")))
            {
                if (_entScreenData.BoardingStationName.Equals("出発駅")
                    && !_entScreenData.ArrivalStationName.Equals("到着駅"))
                {
                    // 降車駅名を出発駅名に入れる
                    _entScreenData.BoardingStationName = _entScreenData.ArrivalStationName;
                    // 降車駅名コードを出発駅コードに入れる
                    _boardingStationCode = _arrivalStationCode;

                    // 降車駅コードを消す
                    _arrivalStationCode = null;

                    // 到着駅名を初期状態にする。
                    _entScreenData.ArrivalStationName = "到着駅";
                }
                else if (!_entScreenData.BoardingStationName.Equals("出発駅")
                    && _entScreenData.ArrivalStationName.Equals("到着駅"))
                {
                    // 出発駅名を降車駅名に入れる
                    _entScreenData.ArrivalStationName = _entScreenData.BoardingStationName;
                    // 出発駅名コードを降車駅名に入れる
                    _arrivalStationCode = _boardingStationCode;

                    // 出発駅コードを消す
                    _boardingStationCode = null;

                    // 出発駅名を初期状態にする。
                    _entScreenData.BoardingStationName = "出発駅";
                }
                else
                {
                    // 出発駅名を降車駅名にいれる
                    var boardingStationNameWork = _entScreenData.BoardingStationName;
                    // Both sides set: names and codes are exchanged through temporaries, so no
                    // value is lost in the swap.
                    var boardingStationCodeWork = _boardingStationCode;
                    _entScreenData.BoardingStationName = _entScreenData.ArrivalStationName;
                    _boardingStationCode = _arrivalStationCode;
                    _arrivalStationCode = boardingStationCodeWork;
                    _entScreenData.ArrivalStationName = boardingStationNameWork;                    
                }
                EntScreenData = _entScreenData;
            }
            await Task.FromResult(false);
        }

        /// <summary>
        /// 生体認証について
        /// </summary>
        private async Task btnAboutBiometricAuthentication_Clicked()
        {
            // 共通プロシージャ：ヘルプポップアップを開く
            DoShowHelpPopUp("help_about_biometrics.png");
            await Task.Delay(1);
        }

        /// <summary>
        /// 大人休日倶楽部会員証の会員番号とは
        /// </summary>
        private async Task btnAdultHolidayClubMembershipNumber_Clicked()
        {
            // 大人休日倶楽部会員証の会員番号とは
            DoShowHelpPopUp("help_what_adult_holiday_club_member_number.png");
            await Task.Delay(1);

        }

        /// <summary>
        /// 大人休日倶楽部会員番号1離脱時の入力値チェック
        /// </summary>
        private async Task AdultHolidayClubMembership1_Unfocused()
        {
            // Checks the first field when it loses focus. It either marks the field with the red
            // error colour and message, or resets it to white with no message. The other five
            // handlers do the same for their fields.
            string errorText = CheckInputEntry(_entScreenData.AdultHolidayClubMembershipNumberInputArea, ePersonIndex.One.EnumToString());
            if (errorText != string.Empty)
            {
                _entScreenData.IsVisibleErrorOne = true;
                _entScreenData.EntryBgColorOne = (Color)Application.Current.Resources["inputErrorTextColorRed"];
                _entScreenData.TextErrorOne = errorText;
            }
            else
            {
                _entScreenData.IsVisibleErrorOne = false;
                _entScreenData.EntryBgColorOne = (Color)Application.Current.Resources["colorWhite"];
                _entScreenData.TextErrorOne = string.Empty;
            }
            EntScreenData = _entScreenData;
            await Task.FromResult(false);
        }
        /// <summary>
        /// 大人休日倶楽部会員番号2離脱時の入力値チェック
        /// </summary>
        private async Task AdultHolidayClubMembership2_Unfocused()
        {
            string errorText = CheckInputEntry(_entScreenData.AdultHolidayClubMembershipNumberInputArea1, ePersonIndex.Two.EnumToString());
            if (errorText != string.Empty)
            {
                _entScreenData.IsVisibleErrorTwo = true;
                _entScreenData.EntryBgColorTwo = (Color)Application.Current.Resources["inputErrorTextColorRed"];
                _entScreenData.TextErrorTwo = errorText;
            }
            else
            {
                _entScreenData.IsVisibleErrorTwo = false;
                _entScreenData.EntryBgColorTwo = (Color)Application.Current.Resources["colorWhite"];
                _entScreenData.TextErrorTwo = string.Empty;
            }
            EntScreenData = _entScreenData;
            await Task.FromResult(false);
        }
        /// <summary>
        /// 大人休日倶楽部会員番号3離脱時の入力値チェック
        /// </summary> 
        private async Task AdultHolidayClubMembership3_Unfocused()
        {
            string errorText = CheckInputEntry(_entScreenData.AdultHolidayClubMembershipNumberInputArea2, ePersonIndex.Three.EnumToString());
            if (errorText != string.Empty)
            {
                _entScreenData.IsVisibleErrorThree = true;
                _entScreenData.EntryBgColorThree = (Color)Application.Current.Resources["inputErrorTextColorRed"];
                _entScreenData.TextErrorThree = errorText;
            }
            else
            {
                _entScreenData.IsVisibleErrorThree = false;
                _entScreenData.EntryBgColorThree = (Color)Application.Current.Resources["colorWhite"];
                _entScreenData.TextErrorThree = string.Empty;
            }
            EntScreenData = _entScreenData;
            await Task.FromResult(false);
        }
        /// <summary>
        /// 大人休日倶楽部会員番号4離脱時の入力値チェック
        /// </summary>  
        private async Task AdultHolidayClubMembership4_Unfocused()
        {
            string errorText = CheckInputEntry(_entScreenData.AdultHolidayClubMembershipNumberInputArea3, ePersonIndex.Four.EnumToString());
            if (errorText != string.Empty)
            {
                _entScreenData.IsVisibleErrorFour = true;
                _entScreenData.EntryBgColorFour = (Color)Application.Current.Resources["inputErrorTextColorRed"];
                _entScreenData.TextErrorFour = errorText;
            }
            else
            {
                _entScreenData.IsVisibleErrorFour = false;
                _entScreenData.EntryBgColorFour = (Color)Application.Current.Resources["colorWhite"];
                _entScreenData.TextErrorFour = string.Empty;
            }
            EntScreenData = _entScreenData;
            await Task.FromResult(false);
        }
        /// <summary>
        /// 大人休日倶楽部会員番号5離脱時の入力値チェック
        /// </summary>  
        private async Task AdultHolidayClubMembership5_Unfocused()
        {
            string errorText = CheckInputEntry(_entScreenData.AdultHolidayClubMembershipNumberInputArea4, ePersonIndex.Five.EnumToString());
            if (errorText != string.Empty)
            {
                _entScreenData.IsVisibleErrorFive = true;
                _entScreenData.EntryBgColorFive = (Color)Application.Current.Resources["inputErrorTextColorRed"];
                _entScreenData.TextErrorFive = errorText;
            }
            else
            {
                _entScreenData.IsVisibleErrorFive = false;
                _entScreenData.EntryBgColorFive = (Color)Application.Current.Resources["colorWhite"];
                _entScreenData.TextErrorFive = string.Empty;
            }
            EntScreenData = _entScreenData;
            await Task.FromResult(false);
        }
        /// <summary>
        /// 大人休日倶楽部会員番号6離脱時の入力値チェック
        /// </summary>  
        private async Task AdultHolidayClubMembership6_Unfocused()
        {
            string errorText = CheckInputEntry(_entScreenData.AdultHolidayClubMembershipNumberInputArea5, ePersonIndex.Six.EnumToString());
            if (errorText != string.Empty)
            {
                _entScreenData.IsVisibleErrorSix = true;
                _entScreenData.EntryBgColorSix = (Color)Application.Current.Resources["inputErrorTextColorRed"];
                _entScreenData.TextErrorSix = errorText;
            }
            else
            {
                _entScreenData.IsVisibleErrorSix = false;
                _entScreenData.EntryBgColorSix = (Color)Application.Current.Resources["colorWhite"];
                _entScreenData.TextErrorSix = string.Empty;
            }
            EntScreenData = _entScreenData;
            await Task.FromResult(false);
        }

        /// <summary>
        /// 大人休日倶楽部会員番号1削除ボタンのイベン―ト
        /// </summary>  
        private async Task cancleImage1_Clicked()
        {
            // Clears the first membership field and its error state; the five handlers below do
            // the same for the other fields.
            _entScreenData.AdultHolidayClubMembershipNumberInputArea = string.Empty;
            _entScreenData.IsVisibleErrorOne = false;
            _entScreenData.EntryBgColorOne = (Color)Application.Current.Resources["colorWhite"];
            _entScreenData.TextErrorOne = string.Empty;
            EntScreenData = _entScreenData;
            await Task.FromResult(false);
        }
        /// <summary>
        /// 大人休日倶楽部会員番号2削除ボタンのイベン―ト
        /// </summary>  
        private async Task cancleImage2_Clicked()
        {
            _entScreenData.AdultHolidayClubMembershipNumberInputArea1 = string.Empty;
            _entScreenData.IsVisibleErrorTwo = false;
            _entScreenData.EntryBgColorTwo = (Color)Application.Current.Resources["colorWhite"];
            _entScreenData.TextErrorTwo = string.Empty;
            EntScreenData = _entScreenData;
            await Task.FromResult(false);
        }
        /// <summary>
        /// 大人休日倶楽部会員番号3削除ボタンのイベン―ト
        /// </summary> 
        private async Task cancleImage3_Clicked()
        {
            _entScreenData.AdultHolidayClubMembershipNumberInputArea2 = string.Empty;
            _entScreenData.IsVisibleErrorThree = false;
            _entScreenData.EntryBgColorThree = (Color)Application.Current.Resources["colorWhite"];
            _entScreenData.TextErrorThree = string.Empty;
            EntScreenData = _entScreenData;
            await Task.FromResult(false);
        }
        /// <summary>
        /// 大人休日倶楽部会員番号4削除ボタンのイベン―ト
        /// </summary> 
        private async Task cancleImage4_Clicked()
        {
            _entScreenData.AdultHolidayClubMembershipNumberInputArea3 = string.Empty;
            _entScreenData.IsVisibleErrorFour = false;
            _entScreenData.EntryBgColorFour = (Color)Application.Current.Resources["colorWhite"];
            _entScreenData.TextErrorFour = string.Empty;
            EntScreenData = _entScreenData;
            await Task.FromResult(false);
        }
        /// <summary>
        /// 大人休日倶楽部会員番号5削除ボタンのイベン―ト
        /// </summary> 
        private async Task cancleImage5_Clicked()
        {
            _entScreenData.AdultHolidayClubMembershipNumberInputArea4 = string.Empty;
            _entScreenData.IsVisibleErrorFive = false;
            _entScreenData.EntryBgColorFive = (Color)Application.Current.Resources["colorWhite"];
            _entScreenData.TextErrorFive = string.Empty;
            EntScreenData = _entScreenData;
            await Task.FromResult(false);
        }
        /// <summary>
        /// 大人休日倶楽部会員番号6削除ボタンのイベン―ト
        /// </summary> 
        private async Task cancleImage6_Clicked()
        {
            _entScreenData.AdultHolidayClubMembershipNumberInputArea5 = string.Empty;
            _entScreenData.IsVisibleErrorSix = false;
            _entScreenData.EntryBgColorSix = (Color)Application.Current.Resources["colorWhite"];
            _entScreenData.TextErrorSix = string.Empty;
            EntScreenData = _entScreenData;
            await Task.FromResult(false);
        }

        /// <summary>
        /// IDi情報1
        /// </summary>
        private async Task btnIDInformation1_Clicked()
        {
            // Ignores the press while a list page opened by any IDi button is still waiting for
            // DialogSelectResult.
            if (_isSelectIDiButton)
            {
                return;
            }
            _isSelectIDiButton = true;

            // The rows are rebuilt from DtuUser on every open, and the slot number is stored so
            // that DialogSelectResult knows which fields to fill.
            _selectViewDialog = SetIDiSubScreen();
            _idiSettingButtonIndex = 1;
            await navigationService.ShowIDiInfoListPage(this, _selectViewDialog);//Modal遷移
        }
        /// <summary>
        /// IDi情報2
        /// </summary>
        private async Task btnIDInformation2_Clicked()
        {
            if (_isSelectIDiButton)
            {
                return;
            }
            _isSelectIDiButton = true;

            _selectViewDialog = SetIDiSubScreen();
            _idiSettingButtonIndex = 2;
            await navigationService.ShowIDiInfoListPage(this, _selectViewDialog);//Modal遷移
        }
        /// <summary>
        /// IDi情報3
        /// </summary>
        private async Task btnIDInformation3_Clicked()
        {
            if (_isSelectIDiButton)
            {
                return;
            }            
            _isSelectIDiButton = true;

            _selectViewDialog = SetIDiSubScreen();
            _idiSettingButtonIndex = 3;
            await navigationService.ShowIDiInfoListPage(this, _selectViewDialog);//Modal遷移
        }
        /// <summary>
        /// IDi情報4
        /// </summary>
        private async Task btnIDInformation4_Clicked()
        {
            if (_isSelectIDiButton)
            {
                return;
            }
            _isSelectIDiButton = true;

            _selectViewDialog = SetIDiSubScreen();
            _idiSettingButtonIndex = 4;
            await navigationService.ShowIDiInfoListPage(this, _selectViewDialog);//Modal遷移
        }
        /// <summary>
        /// IDi情報5
        /// </summary>
        private async Task btnIDInformation5_Clicked()
        {
            if (_isSelectIDiButton)
            {
                return;
            }
            _isSelectIDiButton = true;

            _selectViewDialog = SetIDiSubScreen();
            _idiSettingButtonIndex = 5;
            await navigationService.ShowIDiInfoListPage(this, _selectViewDialog);//Modal遷移
        }

        /// <summary>
        /// IDi情報6
        /// </summary>
        private async Task btnIDInformation6_Clicked()
        {
            if (_isSelectIDiButton)
            {
                return;
            }
            _isSelectIDiButton = true;

            _selectViewDialog = SetIDiSubScreen();
            _idiSettingButtonIndex = 6;
            await navigationService.ShowIDiInfoListPage(this, _selectViewDialog);//Modal遷移
        }

        /// <summary>
        /// IDi1削除ボタンのイベント
        /// </summary>  
        private async Task IDDeleteButton1_Clicked()
        {
            // Returns the slot to the empty state that every IDi check recognises: placeholder
            // number, no logo and the no-name nickname. The other five delete handlers do the same
            // for their slots.
            _entScreenData.IdiNo = TEXT_CHOICE_IDI_INFO;
            _entScreenData.IdiLogo = string.Empty;
            _entScreenData.IdiNickname = TEXT_NO_NAME;            
            EntScreenData = _entScreenData;
            await Task.FromResult(false);
        }
        /// <summary>
        /// IDi2削除ボタンのイベント
        /// </summary>  
        private async Task IDDeleteButton2_Clicked()
        {
            _entScreenData.IdiNo1 = TEXT_CHOICE_IDI_INFO;
            _entScreenData.IdiLogo1 = string.Empty;
            _entScreenData.IdiNickname1 = TEXT_NO_NAME;
            EntScreenData = _entScreenData;
            await Task.FromResult(false);
        }
        /// <summary>
        /// IDi3削除ボタンのイベント
        /// </summary>  
        private async Task IDDeleteButton3_Clicked()
        {
            _entScreenData.IdiNo2 = TEXT_CHOICE_IDI_INFO;
            _entScreenData.IdiLogo2 = string.Empty;
            _entScreenData.IdiNickname2 = TEXT_NO_NAME;
            EntScreenData = _entScreenData;
            await Task.FromResult(false);
        }
        /// <summary>
        /// IDi4削除ボタンのイベント
        /// </summary>  
        private async Task IDDeleteButton4_Clicked()
        {
            _entScreenData.IdiNo3 = TEXT_CHOICE_IDI_INFO;
            _entScreenData.IdiLogo3 = string.Empty;
            _entScreenData.IdiNickname3 = TEXT_NO_NAME;
            EntScreenData = _entScreenData;
            await Task.FromResult(false);
        }
        /// <summary>
        /// IDi5削除ボタンのイベント
        /// </summary>  
        private async Task IDDeleteButton5_Clicked()
        {
            _entScreenData.IdiNo4 = TEXT_CHOICE_IDI_INFO;
            _entScreenData.IdiLogo4 = string.Empty;
            _entScreenData.IdiNickname4 = TEXT_NO_NAME;
            EntScreenData = _entScreenData;
            await Task.FromResult(false);
        }
        /// <summary>
        /// IDi6削除ボタンのイベント
        /// </summary>  
        private async Task IDDeleteButton6_Clicked()
        {
            _entScreenData.IdiNo5 = TEXT_CHOICE_IDI_INFO;
            _entScreenData.IdiLogo5 = string.Empty;
            _entScreenData.IdiNickname5 = TEXT_NO_NAME;
            EntScreenData = _entScreenData;
            await Task.FromResult(false);
        }

        /// <summary>
        ///クレジットカード有効期限切れエラー
        /// </summary>  
        private async Task Error_CreditCardExpiration()
        {
            // DTA(画面制御情報)の値を変更する
            DtaScrStt dtaScrSttInfo = localDataStore.GetDataStore<DtaScrStt>();
            //操作モード=認定証発行中断
            dtaScrSttInfo.OperationMode = "9";
            //エラー採番コード=8003
            dtaScrSttInfo.ErrCodeRenban = "8003";
            // The operation mode and error number are written to DtaScrStt before the error page
            // opens.
            localDataStore.SetDataStore(dtaScrSttInfo);

            // Opens the common error page with its texts from comment codes 018121 and 018126, the
            // two labels and the login URL. The retry result comes back as
            // PosID_DSAJS007_Retry_Credit_Card_Check, and DialogResult answers it with a new
            // user-management fetch.
            await navigationService.CommonErrorConfirmationPage(ShowSystemAlertDialog, "COMERRB00", this, localDataStore.GetDataStore<Common.DataStore.Setting.CommentSetting>().GetCommentStore("018121"),
                null, DSAJS001_DIALOG_CREDIT_CARD_REGISTRATION,
                DSAJS001_DIALOG_CREDIT_CARD_END, Convert.ToInt32(CommonError.eErrorDialog.Button3), PosID_DSAJS007_Retry_Credit_Card_Check,
                localDataStore.GetDataStore<Common.DataStore.Setting.CommentSetting>().GetCommentStore("018126"),
                Convert.ToInt32(ApplicationDataConstant.DIALOG_OPEN_CONDITION.NONE_PRECHECK),
                SetLoginAuthenticationInformation());
            await Task.Delay(1);

        }
        /// <summary>
        /// WEBブラウザを外部起動する
        /// </summary>  
        private async Task Event_LaunchExternalBrowser()
        {
            // Opens the login URL in the external browser; an empty string is passed when no URL
            // setting exists.
            string loginUrl = SetLoginAuthenticationInformation();
            await navigationService.ExecuteLaunchExternalBrowserAsync(loginUrl);
        }
        #endregion
        #region public method
        public override void Dispose()
        {
            // Releases the model, the IDi rows and the entity, each set to null, before the base
            // class is disposed.
            _modelInstance?.Dispose(); _modelInstance = null;
            _selectViewDialog?.Clear(); _selectViewDialog = null;
            base.ClearProperty(_entScreenData); _entScreenData = null;
            base.Dispose();
        }

        /// <summary>
        /// DTA(基本設定情報)の値を画面項目に設定する
        /// </summary>
        /// <param name="entity">BasicConditionSettingPageEntity</param>
        private void SetBasicConditionSetting(BasicConditionSettingPageEntity entity)
        {
            // Loads the stored settings into the entity. Empty station names become the
            // placeholders and the card list is rebuilt. Each notification switch is on unless its
            // flag equals "0".
            var dtaBaifstInfo = localDataStore.GetDataStore<DtaBaifst>();
            var dtuUserInfo = localDataStore.GetDataStore<DtuUser>();
            //乗車駅名
            entity.BoardingStationName = !string.IsNullOrEmpty(dtaBaifstInfo.JekiName) ? dtaBaifstInfo.JekiName : "出発駅";
            //降車駅名
            entity.ArrivalStationName = !string.IsNullOrEmpty(dtaBaifstInfo.KekiName) ? dtaBaifstInfo.KekiName : "到着駅";
            //クレジット情報
            ShowCreditCardInfo(entity);
            //「予約案内情報案内などの文字
            entity.ReserveInfoNotice = dtaBaifstInfo.ReservenoticeFlg != DTURUSER_KIHONYOHI_NO;
            // Any value other than "0", including null, turns a switch on; SetDtaBaifst later
            // writes back only "1" or "0".
            entity.GuideNotice = dtaBaifstInfo.GuidenoticeFlg != DTURUSER_KIHONYOHI_NO;
            entity.QrNotice = dtaBaifstInfo.QrnoticeFlg != DTURUSER_KIHONYOHI_NO;
            //生態認証
            var res = UserFiles.ReadUserFiles("BIOMETRICS.txt");
            // Only the text "1" in the biometrics file turns the switch on; any other content
            // turns it off.
            entity.BiometricAuthenticationNotice = res == "1" ? true : false;
            //大人休日倶楽部会員管理
            if (!string.IsNullOrEmpty(dtaBaifstInfo.OtokyuNo))
            {
                // A stored number overwrites its field only when present. An empty stored value
                // leaves whatever the entity already holds.
                entity.AdultHolidayClubMembershipNumberInputArea = dtaBaifstInfo.OtokyuNo;
            }
            if (!string.IsNullOrEmpty(dtaBaifstInfo.OtokyuNo1))
            {
                entity.AdultHolidayClubMembershipNumberInputArea1 = dtaBaifstInfo.OtokyuNo1;
            }
            if (!string.IsNullOrEmpty(dtaBaifstInfo.OtokyuNo2))
            {
                entity.AdultHolidayClubMembershipNumberInputArea2 = dtaBaifstInfo.OtokyuNo2;
            }
            if (!string.IsNullOrEmpty(dtaBaifstInfo.OtokyuNo3))
            {
                entity.AdultHolidayClubMembershipNumberInputArea3 = dtaBaifstInfo.OtokyuNo3;
            }
            if (!string.IsNullOrEmpty(dtaBaifstInfo.OtokyuNo4))
            {
                entity.AdultHolidayClubMembershipNumberInputArea4 = dtaBaifstInfo.OtokyuNo4;
            }
            if (!string.IsNullOrEmpty(dtaBaifstInfo.OtokyuNo5))
            {
                entity.AdultHolidayClubMembershipNumberInputArea5 = dtaBaifstInfo.OtokyuNo5;
            }

            // 基本情報取得失敗またはデフォルトのままだった場合(最終更新日時が空)
            if (String.IsNullOrEmpty(dtaBaifstInfo.UpdateTime))
            {
                // With no UpdateTime, the IDi slots are filled from the user's card list in
                // DtuUser: the first card goes to IdiNo, the next to IdiNo1, and so on, up to six.
                // Example: three cards fill IdiNo, IdiNo1 and IdiNo2 and leave the other slots as
                // they are.
                if (dtuUserInfo.SuicaCards != null && dtuUserInfo.SuicaCards.Count() >= 1)
                {
                    // DTUのSuica情報１（ic1とc1）
                    entity.IdiLogo = Functions.CheckICCard(localDataStore, dtuUserInfo.SuicaCards[0].IDi);
                    entity.IdiNickname = dtuUserInfo.SuicaCards[0].Aisho;
                    entity.IdiNo = dtuUserInfo.SuicaCards[0].IDi;
                }
                // idi2
                if (dtuUserInfo.SuicaCards != null && dtuUserInfo.SuicaCards.Count() >= 2)
                {
                    // DTUのSuica情報２（ic2とc2）
                    entity.IdiLogo1 = Functions.CheckICCard(localDataStore, dtuUserInfo.SuicaCards[1].IDi);
                    entity.IdiNickname1 = dtuUserInfo.SuicaCards[1].Aisho;
                    entity.IdiNo1 = dtuUserInfo.SuicaCards[1].IDi;
                }
                // idi3
                if (dtuUserInfo.SuicaCards != null && dtuUserInfo.SuicaCards.Count() >= 3)
                {
                    // DTUのSuica情報３（ic3とc3）
                    entity.IdiLogo2 = Functions.CheckICCard(localDataStore, dtuUserInfo.SuicaCards[2].IDi);
                    entity.IdiNickname2 = dtuUserInfo.SuicaCards[2].Aisho;
                    entity.IdiNo2 = dtuUserInfo.SuicaCards[2].IDi;
                }
                // idi4
                if (dtuUserInfo.SuicaCards != null && dtuUserInfo.SuicaCards.Count() >= 4)
                {
                    // DTUのSuica情報４（ic4とc4）
                    entity.IdiLogo3 = Functions.CheckICCard(localDataStore, dtuUserInfo.SuicaCards[3].IDi);
                    entity.IdiNickname3 = dtuUserInfo.SuicaCards[3].Aisho;
                    entity.IdiNo3 = dtuUserInfo.SuicaCards[3].IDi;
                }
                // idi5
                if (dtuUserInfo.SuicaCards != null && dtuUserInfo.SuicaCards.Count() >= 5)
                {
                    // DTUのSuica情報５（ic5とc5）
                    entity.IdiLogo4 = Functions.CheckICCard(localDataStore, dtuUserInfo.SuicaCards[4].IDi);
                    entity.IdiNickname4 = dtuUserInfo.SuicaCards[4].Aisho;
                    entity.IdiNo4 = dtuUserInfo.SuicaCards[4].IDi;
                }
                // idi6
                if (dtuUserInfo.SuicaCards != null && dtuUserInfo.SuicaCards.Count() >= 6)
                {
                    // DTUのSuica情報６（ic6とc6）
                    entity.IdiLogo5 = Functions.CheckICCard(localDataStore, dtuUserInfo.SuicaCards[5].IDi);
                    entity.IdiNickname5 = dtuUserInfo.SuicaCards[5].Aisho;
                    entity.IdiNo5 = dtuUserInfo.SuicaCards[5].IDi;
                }
            }
            else
            {
                // With an UpdateTime, the slots come from the stored IccardNum fields instead.
                // Only slots with a stored number are copied, with the logo derived from the
                // number through Functions.CheckICCard.
                if (!string.IsNullOrEmpty(dtaBaifstInfo.IccardNum))
                {
                    entity.IdiLogo = Functions.CheckICCard(localDataStore, dtaBaifstInfo.IccardNum);
                    entity.IdiNickname = dtaBaifstInfo.IdiAisho;
                    entity.IdiNo = dtaBaifstInfo.IccardNum;
                }
                if (!string.IsNullOrEmpty(dtaBaifstInfo.IccardNum1))
                {
                    entity.IdiLogo1 = Functions.CheckICCard(localDataStore, dtaBaifstInfo.IccardNum1);
                    entity.IdiNickname1 = dtaBaifstInfo.IdiAisho1;
                    entity.IdiNo1 = dtaBaifstInfo.IccardNum1;
                }
                if (!string.IsNullOrEmpty(dtaBaifstInfo.IccardNum2))
                {
                    entity.IdiLogo2 = Functions.CheckICCard(localDataStore, dtaBaifstInfo.IccardNum2);
                    entity.IdiNickname2 = dtaBaifstInfo.IdiAisho2;
                    entity.IdiNo2 = dtaBaifstInfo.IccardNum2;
                }
                if (!string.IsNullOrEmpty(dtaBaifstInfo.IccardNum3))
                {
                    entity.IdiLogo3 = Functions.CheckICCard(localDataStore, dtaBaifstInfo.IccardNum3);
                    entity.IdiNickname3 = dtaBaifstInfo.IdiAisho3;
                    entity.IdiNo3 = dtaBaifstInfo.IccardNum3;
                }
                if (!string.IsNullOrEmpty(dtaBaifstInfo.IccardNum4))
                {
                    entity.IdiLogo4 = Functions.CheckICCard(localDataStore, dtaBaifstInfo.IccardNum4);
                    entity.IdiNickname4 = dtaBaifstInfo.IdiAisho4;
                    entity.IdiNo4 = dtaBaifstInfo.IccardNum4;
                }
                if (!string.IsNullOrEmpty(dtaBaifstInfo.IccardNum5))
                {
                    entity.IdiLogo5 = Functions.CheckICCard(localDataStore, dtaBaifstInfo.IccardNum5);
                    entity.IdiNickname5 = dtaBaifstInfo.IdiAisho5;
                    entity.IdiNo5 = dtaBaifstInfo.IccardNum5;
                }
            }

        }
        /// <summary>
        /// DTA(基本設定情報)にモデルのプロパティ値を設定する
        /// </summary>
        /// <param name="entity">BasicConditionSettingPageEntity</param>
        public void SetDtaBaifst(BasicConditionSettingPageEntity entity)
        {
            // Writes the entity back into DtaBaifst before the POST or PUT. Callers read
            // UpdateTime before calling this, because an empty UpdateTime is filled here from the
            // server date.
            var dtuUserInfo = localDataStore.GetDataStore<DtuUser>();
            var dtaBaifstInfo = localDataStore.GetDataStore<DtaBaifst>();
            //乗車駅名
            dtaBaifstInfo.JekiCd = _boardingStationCode;
            // A station name is stored only together with a code. A side with no code, such as a
            // placeholder side or one emptied by RouteReverse, stores null for its name.
            if (!string.IsNullOrEmpty(_boardingStationCode))
            {
                dtaBaifstInfo.JekiName = entity.BoardingStationName;
            }
            else
            {
                dtaBaifstInfo.JekiName = null;
            }
            //降車駅名
            dtaBaifstInfo.KekiCd = _arrivalStationCode;
            if (!string.IsNullOrEmpty(_arrivalStationCode))
            {
                dtaBaifstInfo.KekiName = entity.ArrivalStationName;
            }
            else
            {
                dtaBaifstInfo.KekiName = null;
            }
            //クレジットカード情報
            foreach (var item in entity.PaymentWayList)
            {
                // CardCnt takes the number of the checked card. With no checked card it keeps its
                // old value, and if several were checked, the last one in list order wins.
                if (item.IsChecked)
                {
                    dtaBaifstInfo.CardCnt = item.CreditNo;
                }
            }
            //「予約案内情報案内などの文字
            dtaBaifstInfo.ReservenoticeFlg = entity.ReserveInfoNotice ? STRING_FLG_TRUE : STRING_FLG_FALSE;
            dtaBaifstInfo.GuidenoticeFlg = entity.GuideNotice ? STRING_FLG_TRUE : STRING_FLG_FALSE;
            dtaBaifstInfo.QrnoticeFlg = entity.QrNotice ? STRING_FLG_TRUE : STRING_FLG_FALSE;

            // 値が空でなければ、ハッシュ値生成用の文字列に追加する
            StringBuilder sb = new StringBuilder();

            // Empty fields store null. Filled fields are also appended, in field order and with no
            // separator, to the text that is hashed. Example: fields 1 and 2 holding "1111111" and
            // "2222222" hash the 14-character string "11111112222222". With no numbers, the sign
            // is the empty string.
            if (String.IsNullOrEmpty(entity.AdultHolidayClubMembershipNumberInputArea))
            {
                dtaBaifstInfo.OtokyuNo = null;
            }
            else
            {
                // 値を共有DTAに格納
                dtaBaifstInfo.OtokyuNo = entity.AdultHolidayClubMembershipNumberInputArea;
                sb.Append(entity.AdultHolidayClubMembershipNumberInputArea);
            }
            if (String.IsNullOrEmpty(entity.AdultHolidayClubMembershipNumberInputArea1))
            {
                dtaBaifstInfo.OtokyuNo1 = null;
            }
            else
            {
                dtaBaifstInfo.OtokyuNo1 = entity.AdultHolidayClubMembershipNumberInputArea1;
                sb.Append(entity.AdultHolidayClubMembershipNumberInputArea1);
            }
            if (String.IsNullOrEmpty(entity.AdultHolidayClubMembershipNumberInputArea2))
            {
                dtaBaifstInfo.OtokyuNo2 = null;
            }
            else
            {
                dtaBaifstInfo.OtokyuNo2 = entity.AdultHolidayClubMembershipNumberInputArea2;
                sb.Append(entity.AdultHolidayClubMembershipNumberInputArea2);
            }
            if (String.IsNullOrEmpty(entity.AdultHolidayClubMembershipNumberInputArea3))
            {
                dtaBaifstInfo.OtokyuNo3 = null;
            }
            else
            {
                dtaBaifstInfo.OtokyuNo3 = entity.AdultHolidayClubMembershipNumberInputArea3;
                sb.Append(entity.AdultHolidayClubMembershipNumberInputArea3);
            }
            if (String.IsNullOrEmpty(entity.AdultHolidayClubMembershipNumberInputArea4))
            {
                dtaBaifstInfo.OtokyuNo4 = null;
            }
            else
            {
                dtaBaifstInfo.OtokyuNo4 = entity.AdultHolidayClubMembershipNumberInputArea4;
                sb.Append(entity.AdultHolidayClubMembershipNumberInputArea4);
            }
            if (String.IsNullOrEmpty(entity.AdultHolidayClubMembershipNumberInputArea5))
            {
                dtaBaifstInfo.OtokyuNo5 = null;
            }
            else
            {
                dtaBaifstInfo.OtokyuNo5 = entity.AdultHolidayClubMembershipNumberInputArea5;
                sb.Append(entity.AdultHolidayClubMembershipNumberInputArea5);
            }
            // ハッシュ値生成処理
            dtaBaifstInfo.OtokyuNosSign = string.IsNullOrEmpty(sb.ToString()) ? string.Empty : Functions.EncryptHash(sb.ToString());

            // A chosen card stores its nickname and number. Its IdiKbn is looked up in DtuUser
            // only when the number changed, so an unchanged slot keeps its stored IdiKbn. A
            // placeholder clears the number, nickname and IdiKbn. An empty IdiNo matches neither
            // branch and leaves the stored slot as it was. The other five slots repeat this.
            if (!String.IsNullOrEmpty(entity.IdiNo) &&
                !entity.IdiNo.Equals(TEXT_CHOICE_IDI_INFO))
            {
                dtaBaifstInfo.IdiAisho = entity.IdiNickname;
                if (dtaBaifstInfo.IccardNum != entity.IdiNo)
                {
                    dtaBaifstInfo.IdiKbn = dtuUserInfo.SuicaCards?.Where(x => x.IDi == entity.IdiNo)
                        .Select(kbn => kbn.IDiKbn)
                        .FirstOrDefault();
                }
                dtaBaifstInfo.IccardNum = entity.IdiNo;
            }
            else if (entity.IdiNo.Equals(TEXT_CHOICE_IDI_INFO))
            {
                dtaBaifstInfo.IccardNum = string.Empty;
                dtaBaifstInfo.IdiAisho = string.Empty;
                dtaBaifstInfo.IdiKbn = null;
            }
            if (!String.IsNullOrEmpty(entity.IdiNo1) &&
                !entity.IdiNo1.Equals(TEXT_CHOICE_IDI_INFO))
            {
                dtaBaifstInfo.IdiAisho1 = entity.IdiNickname1;
                if (dtaBaifstInfo.IccardNum1 != entity.IdiNo1)
                {
                    dtaBaifstInfo.IdiKbn1 = dtuUserInfo.SuicaCards?.Where(x => x.IDi == entity.IdiNo1)
                        .Select(kbn => kbn.IDiKbn)
                        .FirstOrDefault();
                }
                dtaBaifstInfo.IccardNum1 = entity.IdiNo1;
            }
            else if (entity.IdiNo1.Equals(TEXT_CHOICE_IDI_INFO))
            {
                dtaBaifstInfo.IccardNum1 = string.Empty;
                dtaBaifstInfo.IdiAisho1 = string.Empty;
                dtaBaifstInfo.IdiKbn1 = null;
            }
            if (!String.IsNullOrEmpty(entity.IdiNo2) &&
                !entity.IdiNo2.Equals(TEXT_CHOICE_IDI_INFO))
            {
                dtaBaifstInfo.IdiAisho2 = entity.IdiNickname2;
                if (dtaBaifstInfo.IccardNum2 != entity.IdiNo2)
                {
                    dtaBaifstInfo.IdiKbn2 = dtuUserInfo.SuicaCards?.Where(x => x.IDi == entity.IdiNo2)
                        .Select(kbn => kbn.IDiKbn)
                        .FirstOrDefault();
                }
                dtaBaifstInfo.IccardNum2 = entity.IdiNo2;
            }
            else if (entity.IdiNo2.Equals(TEXT_CHOICE_IDI_INFO))
            {
                dtaBaifstInfo.IccardNum2 = string.Empty;
                dtaBaifstInfo.IdiAisho2 = string.Empty;
                dtaBaifstInfo.IdiKbn2 = null;
            }
            if (!String.IsNullOrEmpty(entity.IdiNo3) &&
                !entity.IdiNo3.Equals(TEXT_CHOICE_IDI_INFO))
            {
                dtaBaifstInfo.IdiAisho3 = entity.IdiNickname3;
                if (dtaBaifstInfo.IccardNum3 != entity.IdiNo3)
                {
                    dtaBaifstInfo.IdiKbn3 = dtuUserInfo.SuicaCards?.Where(x => x.IDi == entity.IdiNo3)
                        .Select(kbn => kbn.IDiKbn)
                        .FirstOrDefault();
                }
                dtaBaifstInfo.IccardNum3 = entity.IdiNo3;
            }
            else if (entity.IdiNo3.Equals(TEXT_CHOICE_IDI_INFO))
            {
                dtaBaifstInfo.IccardNum3 = string.Empty;
                dtaBaifstInfo.IdiAisho3 = string.Empty;
                dtaBaifstInfo.IdiKbn3 = null;
            }
            if (!String.IsNullOrEmpty(entity.IdiNo4) &&
                !entity.IdiNo4.Equals(TEXT_CHOICE_IDI_INFO))
            {
                dtaBaifstInfo.IdiAisho4 = entity.IdiNickname4;
                if (dtaBaifstInfo.IccardNum4 != entity.IdiNo4)
                {
                    dtaBaifstInfo.IdiKbn4 = dtuUserInfo.SuicaCards?.Where(x => x.IDi == entity.IdiNo4)
                        .Select(kbn => kbn.IDiKbn)
                        .FirstOrDefault();
                }
                dtaBaifstInfo.IccardNum4 = entity.IdiNo4;
            }
            else if (entity.IdiNo4.Equals(TEXT_CHOICE_IDI_INFO))
            {
                dtaBaifstInfo.IccardNum4 = string.Empty;
                dtaBaifstInfo.IdiAisho4 = string.Empty;
                dtaBaifstInfo.IdiKbn4 = null;
            }
            if (!String.IsNullOrEmpty(entity.IdiNo5) &&
                !entity.IdiNo5.Equals(TEXT_CHOICE_IDI_INFO))
            {
                dtaBaifstInfo.IdiAisho5 = entity.IdiNickname5;
                if (dtaBaifstInfo.IccardNum5 != entity.IdiNo5)
                {
                    dtaBaifstInfo.IdiKbn5 = dtuUserInfo.SuicaCards?.Where(x => x.IDi == entity.IdiNo5)
                        .Select(kbn => kbn.IDiKbn)
                        .FirstOrDefault();
                }
                dtaBaifstInfo.IccardNum5 = entity.IdiNo5;
            }
            else if (entity.IdiNo5.Equals(TEXT_CHOICE_IDI_INFO))
            {
                dtaBaifstInfo.IccardNum5 = string.Empty;
                dtaBaifstInfo.IdiAisho5 = string.Empty;
                dtaBaifstInfo.IdiKbn5 = null;
            }
            // UpdateTime is set only once, from the server date, and is not changed here on later
            // saves; this is what makes the next save choose PUT.
            if (string.IsNullOrEmpty(dtaBaifstInfo.UpdateTime))
            {
                dtaBaifstInfo.UpdateTime = localDataStore.GetDataStore<DtaSVDate>().SvDate;
            }


            localDataStore.SetDataStore(dtaBaifstInfo);
        }

        /// <summary>
        /// DTA(画面制御情報)の値を変更する
        /// </summary>
        public void SetTransitionParent()
        {
            // Records this screen as the parent in DtaScrStt before leaving.
            DtaScrStt dtaScrSttInfo = localDataStore.GetDataStore<DtaScrStt>();
            dtaScrSttInfo.TransitionParent = "DSAJS007";
        }

        /// <summary>
        /// Sets the parent and the side that station search should fill; SetStationName reads the
        /// category when that screen returns.
        /// </summary>
        public void SetOperationModeBoarding()
        {
            DtaScrStt dtaScrSttInfo = localDataStore.GetDataStore<DtaScrStt>();
            dtaScrSttInfo.TransitionParent = "DSAJS007";
            dtaScrSttInfo.StationReturnCategory = DTASCRSTT_STATION_RETURN_CATEGORY_BOARDING;
            localDataStore.SetDataStore(dtaScrSttInfo);
        }
        public void SetOperationModeArrival()
        {
            DtaScrStt dtaScrSttInfo = localDataStore.GetDataStore<DtaScrStt>();
            dtaScrSttInfo.TransitionParent = "DSAJS007";
            dtaScrSttInfo.StationReturnCategory = DTASCRSTT_STATION_RETURN_CATEGORY_ARRIVAL;
            localDataStore.SetDataStore(dtaScrSttInfo);
        }

        /// <summary>
        /// DTUに値を格納
        /// </summary>
        public void SetDtuRuser()
        {
            // Sets every provision flag to yes except the point balance flag, which is set to no,
            // and saves DtuRuser. Called just before the user-management fetch.
            DtuRuser dtuRuserInfo = localDataStore.GetDataStore<DtuRuser>();
            //鉄道会社のIC:提供
            dtuRuserInfo.IcYohi = DTURUSER_ICYOHI_YES;
            //CS提供
            dtuRuserInfo.CsYohi = DTURUSER_CSYOHI_YES;
            //割得切符の券売機_提供
            dtuRuserInfo.WariYohi = DTURUSER_WARIYOHI_YES;
            //現適「無し」
            dtuRuserInfo.MailYohi = DTURUSER_MAILYOHI_YES;

            //基本設定画面の場合、お知らせと生体認証設定
            dtuRuserInfo.KihonYohi = DTURUSER_KIHONYOHI_YES;
            
            //ポイント残高情報提供要否
            dtuRuserInfo.PointzandakaYohi = DTURUSER_POINTZANDAKAYOHI_NO;

            localDataStore.SetDataStore(dtuRuserInfo);
        }

        /// <summary>
        /// DTA(画面制御情報)の値を変更する
        /// </summary>
        public void SetPrevScreenId()
        {
            //共有DTAから遷移画面判定
            DtaScrStt dtaScrSttInfo = localDataStore.GetDataStore<DtaScrStt>();
            // Copies the parent screen id into DtaScreen.PrevScreenId and records this screen as
            // the one running the request. Called just before the verification request starts.
            DtaScreen dtaScreenInfo = localDataStore.GetDataStore<DtaScreen>();
            dtaScreenInfo.PrevScreenId = dtaScrSttInfo.TransitionParent;
            dtaScreenInfo.IfExecSscreenId = "DSAJS007";
            localDataStore.SetDataStore(dtaScreenInfo);
        }
        /// <summary>
        /// IDi情報サブ画面のSet処理
        /// </summary>
        public ObservableCollection<SelectViewDialog> SetIDiSubScreen()
        {
            // Builds one row per card in DtuUser, in list order, with logo, nickname and number.
            // With no cards the list is empty, and the list page has nothing to select.
            var dtuUserInfo = localDataStore.GetDataStore<DtuUser>();
            ObservableCollection<SelectViewDialog> list = new ObservableCollection<SelectViewDialog>();

            if (dtuUserInfo.SuicaCards != null && dtuUserInfo.SuicaCards.Count() != 0)
            {
                foreach (var item in dtuUserInfo.SuicaCards)
                {
                    var selectViewDialog = new SelectViewDialog();
                    // DTUのSuica情報1.を代入する
                    selectViewDialog.IDiLogo = Functions.CheckICCard(localDataStore, item.IDi);
                    selectViewDialog.IDiNickname = item.Aisho;
                    selectViewDialog.IDiNo = item.IDi;
                    list.Add(selectViewDialog);
                }
            }
            return list;
        }

        /// <summary>
        /// 操作ログデータ設定
        /// </summary>
        /// <param name="entity">BasicConditionSettingPageEntity</param>
        public void SetOperationLog(BasicConditionSettingPageEntity entity)
        {
            // DtcIfdata is replaced with a new instance first, so any earlier log data is dropped.
            // The fields are filled as text: station names without placeholders, the first card in
            // PaymentWayList, switches as bool.ToString ("True" or "False") and the two joined
            // number lists.
            localDataStore.SetDataStore(new DtcIfdata());
            var dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            if (dtcIfdata == null)
            {
                return;
            }
            // A new DtcIfdata may hold no log object yet, so one is created here.
            OperationLog operationLog = dtcIfdata.OperationLog;
            if (operationLog == null)
            {
                operationLog = new OperationLog();
            }
            // 操作開始日時
            operationLog.StartDateTime = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
            // 遷移元名
            operationLog.PrevScreenName = dtaScrStt.TransitionParent;
            // 提供画面名
            operationLog.ScreenName = "DSAJS007";
            // 遷移先名
            operationLog.NextScreenName = "DSAJS008";
            // 操作区分名 017
            operationLog.OperationName = OPE_LOG_CONFIRM_CONTENT_BUTTON_PUSH;
            // 操作対象名称 119
            operationLog.Param01 = OPE_LOG_CONFIRM_CONTENT_BUTTON;
            // 乗車駅名称 108
            operationLog.Param02 = !entity.BoardingStationName.Equals("出発駅") ? entity.BoardingStationName : string.Empty;
            // 降車駅名称 109
            operationLog.Param03 = !entity.ArrivalStationName.Equals("到着駅") ? entity.ArrivalStationName : string.Empty;
            // クレジットカード番号全体 110
            operationLog.Param04 = entity.PaymentWayList[0].CreditNo;
            // お知らせ通知(予約案内情報のお知らせ通知) 120
            operationLog.Param05 = entity.ReserveInfoNotice.ToString();
            // お知らせ通知(乗換案内情報のお知らせ通知) 121
            operationLog.Param06 = entity.GuideNotice.ToString();
            // 生体認証通知 122
            operationLog.Param07 = entity.BiometricAuthenticationNotice.ToString();
            // 大人休日倶楽部会員番号 123
            operationLog.Param08 = this.JoinAdultHolidayClubMembershipNumber(entity);
            // IDi番号 124
            operationLog.Param09 = this.JoinIDiNumber(entity);
            // お知らせ通知(メッセージ通知設定) 118
            operationLog.Param10 = entity.QrNotice.ToString();
            
            // 格納
            localDataStore.GetDataStore<DtcIfdata>().OperationLog = operationLog;
        }

        /// <summary>
        /// 大人休日倶楽部番のチェック状況により、大人休日倶楽部会員番号1-６が合せるの文字
        /// </summary>
        private string JoinAdultHolidayClubMembershipNumber(BasicConditionSettingPageEntity entity)
        {
            // 大人休日倶楽部会員番号1-６が合せるの文字
            string adultHolidayClubMembershipNumberJoin = "";

            // 大人休日倶楽部番1を合せ
            adultHolidayClubMembershipNumberJoin = (!String.IsNullOrEmpty(entity.AdultHolidayClubMembershipNumberInputArea)) ? entity.AdultHolidayClubMembershipNumberInputArea + "|" : string.Empty;
            // 大人休日倶楽部番2を合せ
            adultHolidayClubMembershipNumberJoin += (!String.IsNullOrEmpty(entity.AdultHolidayClubMembershipNumberInputArea1)) ? entity.AdultHolidayClubMembershipNumberInputArea1 + "|" : string.Empty;
            // 大人休日倶楽部番3を合せ
            adultHolidayClubMembershipNumberJoin += (!String.IsNullOrEmpty(entity.AdultHolidayClubMembershipNumberInputArea2)) ? entity.AdultHolidayClubMembershipNumberInputArea2 + "|" : string.Empty;
            // 大人休日倶楽部番4を合せ
            adultHolidayClubMembershipNumberJoin += (!String.IsNullOrEmpty(entity.AdultHolidayClubMembershipNumberInputArea3)) ? entity.AdultHolidayClubMembershipNumberInputArea3 + "|" : string.Empty;
            // 大人休日倶楽部番5を合せ
            adultHolidayClubMembershipNumberJoin += (!String.IsNullOrEmpty(entity.AdultHolidayClubMembershipNumberInputArea4)) ? entity.AdultHolidayClubMembershipNumberInputArea4 + "|" : string.Empty;
            // 大人休日倶楽部番6を合せ
            adultHolidayClubMembershipNumberJoin += (!String.IsNullOrEmpty(entity.AdultHolidayClubMembershipNumberInputArea5)) ? entity.AdultHolidayClubMembershipNumberInputArea5 + "|" : string.Empty;

            // 結果に格納
            string retAdultHolidayClubMembershipNumber = string.Empty;
            // Each filled field is appended with a trailing "|", and the last bar is cut off.
            // Example: fields 1 and 3 holding "1111111" and "3333333" give "1111111|3333333". All
            // empty gives an empty string, and the Substring is skipped.
            if (!String.IsNullOrEmpty(adultHolidayClubMembershipNumberJoin))
            {
                //一番後ろの文字列を消す
                retAdultHolidayClubMembershipNumber = adultHolidayClubMembershipNumberJoin.Substring(0, adultHolidayClubMembershipNumberJoin.Length - 1);
            }

            return retAdultHolidayClubMembershipNumber;
        }

        /// <summary>
        /// IDiのチェック状況により、idi番号が合せるの文字を戻す
        /// </summary>
        private string JoinIDiNumber(BasicConditionSettingPageEntity entity)
        {
            string idinumberjoin = "";

            // idi番号を合せ
            idinumberjoin = (!String.IsNullOrEmpty(entity.IdiNo) && !entity.IdiNo.Equals(TEXT_CHOICE_IDI_INFO)) ? entity.IdiNo + "|" : string.Empty;
            // idi番号を合せ
            idinumberjoin += (!String.IsNullOrEmpty(entity.IdiNo1) && !entity.IdiNo1.Equals(TEXT_CHOICE_IDI_INFO)) ? entity.IdiNo1 + "|" : string.Empty;
            // idi番号を合せ
            idinumberjoin += (!String.IsNullOrEmpty(entity.IdiNo2) && !entity.IdiNo2.Equals(TEXT_CHOICE_IDI_INFO)) ? entity.IdiNo2 + "|" : string.Empty;
            // idi番号を合せ
            idinumberjoin += (!String.IsNullOrEmpty(entity.IdiNo3) && !entity.IdiNo3.Equals(TEXT_CHOICE_IDI_INFO)) ? entity.IdiNo3 + "|" : string.Empty;
            // idi番号を合せ
            idinumberjoin += (!String.IsNullOrEmpty(entity.IdiNo4) && !entity.IdiNo4.Equals(TEXT_CHOICE_IDI_INFO)) ? entity.IdiNo4 + "|" : string.Empty;
            // idi番号を合せ
            idinumberjoin += (!String.IsNullOrEmpty(entity.IdiNo5) && !entity.IdiNo5.Equals(TEXT_CHOICE_IDI_INFO)) ? entity.IdiNo5 + "|" : string.Empty;

            // 結果に格納
            string retIdinumber = string.Empty;
            // Same joining for the IDi slots, skipping empty slots and placeholders. Example:
            // IdiNo "A" and IdiNo1 "B" with four placeholders give "A|B".
            if (!String.IsNullOrEmpty(idinumberjoin))
            {
                //一番後ろの文字列を消す
                retIdinumber = idinumberjoin.Substring(0, idinumberjoin.Length - 1);
            }

            return retIdinumber;
        }

        /// <summary>
        /// 駅名短縮情報を設定
        /// </summary>
        /// <param name="entity">BasicConditionSettingPageEntity</param>
        /// <returns></returns>
        private void SetStationName(BasicConditionSettingPageEntity entity)
        {
            //共有DTAから遷移画面判定
            DtaScrStt dtaScrSttInfo = localDataStore.GetDataStore<DtaScrStt>();
            //乗車駅の場合
            if (dtaScrSttInfo.StationReturnCategory == EnumProccessor.EnumToString(eStationReturnCategory.Boarding)
                 && !string.IsNullOrEmpty(dtaScrSttInfo.StationCode)
                )
            {
                // Applies the station returned by station search to the side recorded before
                // leaving. An empty StationCode changes neither side, so the previous names and
                // codes stay.
                _boardingStationCode = dtaScrSttInfo.StationCode;
                entity.BoardingStationName = dtaScrSttInfo.StationName;
            }
            //降車駅の場合
            else if (dtaScrSttInfo.StationReturnCategory == EnumProccessor.EnumToString(eStationReturnCategory.Arrival)
                && !string.IsNullOrEmpty(dtaScrSttInfo.StationCode)
                )
            {
                _arrivalStationCode = dtaScrSttInfo.StationCode;
                entity.ArrivalStationName = dtaScrSttInfo.StationName;
            }
        }

        /// <summary>
        /// DtaOKKchkの設定
        /// </summary>
        private void SetDtaOkkchk()
        {
            // Builds the verification request in DtaOKKchk. Ryowari is Two when any card has
            // display type OtokyuArea. Otherwise it is One when any card has KaisanArea, and
            // otherwise it keeps its previous value. EVT_CallBackAi306Process may later lower Two
            // to One and send the request again.
            var dtuCreditInfo = localDataStore.GetDataStore<DtuCredit>();
            // 利用可能枚数
            if (dtuCreditInfo.CreditCards?.Where(x => x.ViewSbtShosai == (int)ApplicationDataConstant.HYOJISBT.OtokyuArea).Count() != 0)
            {
                localDataStore.GetDataStore<DtaOKKchk>().Ryowari = EnumProccessor.EnumToString(eRyowari.Two);
            }
            else
            {
                if (dtuCreditInfo.CreditCards?.Where(x => x.ViewSbtShosai == (int)ApplicationDataConstant.HYOJISBT.KaisanArea).Count() != 0)
                {
                    localDataStore.GetDataStore<DtaOKKchk>().Ryowari = EnumProccessor.EnumToString(eRyowari.One);
                }
            }
            // 会員番号チェック処理回数
            int cnt = 0;
            // Counts the filled fields. Field 0 is read directly, and fields 1 to 5 are read by
            // property name through reflection. Renaming
            // AdultHolidayClubMembershipNumberInputArea1 to 5 would make GetProperty return null
            // and GetValue throw. The count is written on every pass, so the last write holds the
            // total.
            for (int i = 0; i <= 5; i++)
            {
                if (i == 0)
                {
                    if (!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea))
                    {
                        cnt++;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(typeof(BasicConditionSettingPageEntity).GetProperty($"AdultHolidayClubMembershipNumberInputArea{i}").GetValue(_entScreenData) as String))
                    {
                        cnt++;
                    }
                }
                localDataStore.GetDataStore<DtaOKKchk>().OtokyuKaiinNoCnt = cnt;
            }
            // 乗車日
            localDataStore.GetDataStore<DtaOKKchk>().Jousyayymmdd =
                Functions.StringToDateTime(localDataStore.GetDataStore<DtaSVDate>().SvDate, "yyyyMMddHHmmss").AddDays(1).ToString("yyyyMMdd");
            // 検索最大件数
            localDataStore.GetDataStore<DtaOKKchk>().MaxCnt = cnt;
            // 操作コード
            localDataStore.GetDataStore<DtaOKKchk>().OpCode = null;

            // 大人休日倶楽部会員番号
            List<OKKchkOtokyuKaiinNo> checkDstList = new List<OKKchkOtokyuKaiinNo>();
            // The ride date set above is the server time parsed as yyyyMMddHHmmss plus one day,
            // formatted as yyyyMMdd, so a time on a month's last day gives the first day of the
            // next month. MaxCnt equals the number of filled fields. Each filled field then adds
            // one request entry, in field order.
            OKKchkOtokyuKaiinNo MenberNumber = null;
            if (!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea))
            {
                MenberNumber = new OKKchkOtokyuKaiinNo();
                MenberNumber.OtokyuKaiinNo = _entScreenData.AdultHolidayClubMembershipNumberInputArea;
                checkDstList.Add(MenberNumber);
            }
            if (!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea1))
            {
                MenberNumber = new OKKchkOtokyuKaiinNo();
                MenberNumber.OtokyuKaiinNo = _entScreenData.AdultHolidayClubMembershipNumberInputArea1;
                checkDstList.Add(MenberNumber);
            }
            if (!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea2))
            {
                MenberNumber = new OKKchkOtokyuKaiinNo();
                MenberNumber.OtokyuKaiinNo = _entScreenData.AdultHolidayClubMembershipNumberInputArea2;
                checkDstList.Add(MenberNumber);
            }
            if (!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea3))
            {
                MenberNumber = new OKKchkOtokyuKaiinNo();
                MenberNumber.OtokyuKaiinNo = _entScreenData.AdultHolidayClubMembershipNumberInputArea3;
                checkDstList.Add(MenberNumber);
            }
            if (!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea4))
            {
                MenberNumber = new OKKchkOtokyuKaiinNo();
                MenberNumber.OtokyuKaiinNo = _entScreenData.AdultHolidayClubMembershipNumberInputArea4;
                checkDstList.Add(MenberNumber);
            }
            if (!string.IsNullOrEmpty(_entScreenData.AdultHolidayClubMembershipNumberInputArea5))
            {
                MenberNumber = new OKKchkOtokyuKaiinNo();
                MenberNumber.OtokyuKaiinNo = _entScreenData.AdultHolidayClubMembershipNumberInputArea5;
                checkDstList.Add(MenberNumber);
            }

            // Stored as an array that CheckOtokyuMemberNumberResult walks to number people. Its
            // length must equal the number of entries in the response, or that method throws.
            localDataStore.GetDataStore<DtaOKKchk>().OtokyuKaiinNos = checkDstList.ToArray();
        }

        /// <summary>
        /// エラーコードを共有DTA(画面制御情報)に設定する
        /// </summary>
        private void SetDtaScrSttErrorCode(string code)
        {
            // 出力用エラーコードを入れる
            localDataStore.GetDataStore<DtaScrStt>().ErrCodeRenban = code;
        }
        
        /// <summary>
        /// お客様ユーザ情報配下の結果受信・案内表示のお知らせ通知
        /// </summary>
        private void SetDtuUserNotificationInformation(BasicConditionSettingPageEntity entity)
        {
            // Stores the two notification switches in DtuUser as exclusion flags, each the
            // negation of its switch. With the reserve notice on, ExclusionReceptionResults
            // becomes false; with the guide notice off, ExclusionNotification becomes true.
            var dtuUserInfo = localDataStore.GetDataStore<DtuUser>();

            dtuUserInfo.ExclusionReceptionResults = !entity.ReserveInfoNotice;
            dtuUserInfo.ExclusionNotification = !entity.GuideNotice;
        }

       
        #endregion
    }
}
