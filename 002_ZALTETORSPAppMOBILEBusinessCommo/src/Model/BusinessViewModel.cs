/*
 * Shared base view model for business screens: it turns Web API and common error codes into error
 * confirmation dialogs, runs master-data synchronization, and drives notification read-state
 * updates with backup and restore of notice data. The public display methods store the code in a
 * field and raise a self event; the registered handler switches on that code and picks a dialog
 * builder, and every builder funnels into BusinessErrornDialog, which chooses the page layout from
 * which button captions are non-empty. The button result comes back through DialogResult, which
 * maps result codes to navigation, splash and logout, master sync or store linkage. Notification
 * processing chains SubFunction calls through callbacks, and two flags record which step is in
 * flight so CallBackErrorSetNextApiCallRoute can pick the matching recovery path.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.ExternalLinkage.Store;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Notice;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppState;
using ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.Message;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using Microsoft.Maui.Controls;
using Mopups.Pages;
using Mopups.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;

/// <summary>
/// Derived screen view models override the virtual hooks CommonErrorHandlingProcess,
/// BusinessErrorHandlingProcess, DialogResult, SelectDays and Complete_CommonBaseProcessing. The
/// base versions of SelectDays and Complete_CommonBaseProcessing do nothing.
/// </summary>
public class BusinessViewModel : ViewModelBase, ICommonErrorDialog, IDateSettingDialog
{
    /// <summary>
    /// Codes read by CommonErrorHandlingProcess. Its switch has no default branch, so a value other
    /// than these four shows no dialog at all.
    /// </summary>
    public const int COMMON_ERROR_CLOSING_TEST = -1;

    public const int COMMON_ERROR_LOCAL_DB_INTEGRITY_VERIFICATION = -2;

    public const int COMMON_ERROR_WEB_SITE_SPECIAL_STOP_VERIFICATION = -3;

    public const int COMMON_ERROR_SYSTEMERROR = -99;

    /// <summary>
    /// Self-event keys. The constructor and the callers pass the same text as string literals, not
    /// these constants, so renaming one side breaks the lookup of the handler.
    /// </summary>
    private const string SELF_EVENT_WEB_API_ERROR_HANDLING = "BizModelSE_Web_Api_Error_Handling";

    private const string SELF_EVENT_COMMON_ERROR_HANDLING = "BizModelSE_Common_Error_Handling";

    private const string SELF_UPDATE_MASTERSYNCHRONIZATION = "BizModelSE_MasterSynchronization";

    private const string SELF_START_MASTERSYNCHRONIZATION_002 = "BizModelSE_MasterSynchronizationStart_002";

    private const string SELF_START_MASTERSYNCHRONIZATION_001 = "BizModelSE_MasterSynchronizationStart_001";

    /// <summary>
    /// Public event keys, registered in the constructor next to the private ones. The spelling of
    /// each key must match its literal registration exactly.
    /// </summary>
    public const string EVENT_PUSH_NOTIFICATION_READ_MANAGEMEN = "Event_PushNotificationReadManagemen";

    public const string EVENT_NOTIFICATION_READ_PROCESSING = "Event_NotificationReadProcesing";

    public const string EVENT_NOTIFICATION_READ_PROCESSING_COMPLETE = "Event_NotificationReadProcessingComplete";

    public const string EVENT_UPDATE_NORMALNOTIFICATION = "Event_UpdateNormalNotification";

    /// <summary>
    /// Holds the Web API error code between WebApiErrorDialogDisplay and the self-event handler
    /// that passes it to BusinessErrorHandlingProcess.
    /// </summary>
    private int webapiErrorCode;

    /// <summary>
    /// Holds the common error code between CommonErrorDialogDisplay and the self-event handler that
    /// reads it.
    /// </summary>
    private int commonErrorCode;

    /// <summary>
    /// Dialog result code that DialogResult maps to starting master synchronization.
    /// BusinessErrornDialog_MasterSynchRrequired uses it as the result of its only button.
    /// </summary>
    protected const int POPUPID_UPDATE_MASTERSYNCHRONIZATION = 18093;

    /// <summary>
    /// These backups are static, so every instance of this class and its subclasses shares them.
    /// Each constructor call clears all three, which drops backups taken by an earlier instance.
    /// </summary>
    private static DtuNlgRslt _bkDtuNlgRslt;

    private static DtuNotice _bkDtuNotice;

    private static DtuNtcMyp _bkDtuNtcMyp;

    /// <summary>
    /// Set by both public display methods: it receives the API code from the Web API path and the
    /// message from the common path.
    /// </summary>
    private string ErrorKey = "";

    /// <summary>
    /// Set by WebApiErrorDialogDisplay. Only BusinessErrornDialog_ServerError reads it, appending
    /// it in parentheses after the message.
    /// </summary>
    private string HttpStatosCode = "";

    /// <summary>
    /// True while UpdateNormalNotificationData is running. CallBackErrorSetNextApiCallRoute checks
    /// it first to choose the error route.
    /// </summary>
    private bool _sendNewNotificationAI601;

    /// <summary>
    /// True while UpdateMyPageNotificationData is running. It is checked only when the AI601 flag
    /// is false.
    /// </summary>
    private bool _sendNewNotificationAI604;

    /// <summary>
    /// Model stored by the three notification entry points. The later steps of the chain reuse it
    /// for their SubFunction calls.
    /// </summary>
    private ModelBase _modelBase;

    /// <summary>
    /// True from ScreenUpDateStartCommunication until ScreenUpDateCommunicationCompleted. While it
    /// is set, result 0 in DialogResult does not pop the modal page.
    /// </summary>
    private bool ScreenUpDateEventFlag;

    /// <summary>
    /// Must be set through SetBizModelInstance before master synchronization runs, because both
    /// sync steps pass it to SubFunction.
    /// </summary>
    protected BusinessModel PairBizMolde { get; set; }

    public BusinessViewModel(INavigationService navigationService, bool aFlag = false)
        : base(navigationService, aFlag)
    {
        // Registration has to happen before any ViewModelSelfEvent call, because each key raised
        // later is resolved against this table.
        AddCommandFunctionTable("BizModelSE_Web_Api_Error_Handling", BizModelSE_Web_Api_Error_Handling);
        AddCommandFunctionTable("BizModelSE_Common_Error_Handling", BizModelSE_Common_Error_Handling);
        AddCommandFunctionTable("BizModelSE_MasterSynchronization", BizModelSE_MasterSynchronization);
        AddCommandFunctionTable("BizModelSE_MasterSynchronizationStart_002", BizModelSE_MasterSynchronizationStart_002);
        AddCommandFunctionTable("BizModelSE_MasterSynchronizationStart_001", BizModelSE_MasterSynchronizationStart_001);
        AddCommandFunctionTable("Event_PushNotificationReadManagemen", Event_PushNotificationReadManagemen);
        AddCommandFunctionTable("Event_NotificationReadProcesing", Event_NotificationReadProcesing);
        AddCommandFunctionTable("Event_NotificationReadProcessingComplete", Event_NotificationReadProcessingComplete);
        AddCommandFunctionTable("Event_UpdateNormalNotification", Event_UpdateNormalNotification);
        // Clears the shared static notice backups for every instance, not just this one.
        InitBackupNoticeData();
    }

    public void SetBizModelInstance(BusinessModel aModel)
    {
        PairBizMolde = aModel;
    }

    /// <summary>
    /// Stores all three values before raising the event so the handler can read them. Only the code
    /// and API key reach BusinessErrorHandlingProcess; the HTTP status is read later from the field
    /// by the server error dialog (code -22).
    /// </summary>
    public void WebApiErrorDialogDisplay(int aErrorCode, string aApiCode, string aHttpStatosCd)
    {
        webapiErrorCode = aErrorCode;
        ErrorKey = aApiCode;
        HttpStatosCode = aHttpStatosCd;
        ViewModelSelfEvent("BizModelSE_Web_Api_Error_Handling");
    }

    /// <summary>
    /// The message is stored in ErrorKey, but the handler passes only the code to
    /// CommonErrorHandlingProcess.
    /// </summary>
    public void CommonErrorDialogDisplay(int aErrorCode, string aMsg = "")
    {
        commonErrorCode = aErrorCode;
        ErrorKey = aMsg;
        ViewModelSelfEvent("BizModelSE_Common_Error_Handling");
    }

    /// <summary>
    /// The handler does its work synchronously; the one-millisecond delay only gives the async
    /// method an await.
    /// </summary>
    private async Task BizModelSE_Web_Api_Error_Handling()
    {
        BusinessErrorHandlingProcess(webapiErrorCode, ErrorKey);
        await Task.Delay(1);
    }

    private async Task BizModelSE_Common_Error_Handling()
    {
        CommonErrorHandlingProcess(commonErrorCode);
        await Task.Delay(1);
    }

    /// <summary>
    /// Shows a progress popup with an empty message, then waits one second on a dispatcher timer
    /// before raising step 001. The popup is pushed before the delay so the user sees activity
    /// straight away.
    /// </summary>
    private async Task BizModelSE_MasterSynchronization()
    {
        await MopupService.Instance.PushAsync(new ProgressDialogPage(""), aIsAnimate: true);
        Microsoft.Maui.Dispatching.IDispatcherTimer timer = Microsoft.Maui.Controls.Application.Current.Dispatcher.CreateTimer();
        timer.Interval = new TimeSpan(0, 0, 0, 1, 0);
        // The handler is declared first and assigned afterwards so it can refer to itself and
        // unsubscribe. Stopping the timer and removing the handler makes the tick fire exactly
        // once.
        EventHandler tick = null;
        tick = delegate
        {
            timer.Stop();
            timer.Tick -= tick;
            ViewModelSelfEvent("BizModelSE_MasterSynchronizationStart_001");
        };
        timer.Tick += tick;
        timer.Start();
    }

    /// <summary>
    /// Logs the app and URL settings before the sync so they can be compared with the dump taken
    /// after it. The step itself completes through the callback.
    /// </summary>
    private async Task BizModelSE_MasterSynchronizationStart_001()
    {
        ConsoleLog.WriteLine("＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝ AI-001 マスターデータ更新の前 start＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝");
        localDataStore.GetDataStore<AppSettings>().DumpAppSettings();
        localDataStore.GetDataStore<UrlSetting>().DumpUrlSettings();
        ConsoleLog.WriteLine("＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝ AI-001 マスターデータ更新の前 end ＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝");
        SubFunction.BizComParts44_MasterSynchronizationProcess_001(PairBizMolde, CallBackBizModelMasterSynchronizationProcessing_001);
        await Task.Delay(1);
    }

    /// <summary>
    /// This is async void because it is handed to SubFunction as a plain callback, so exceptions
    /// thrown inside it cannot be observed by the caller. ResetMdParam runs before the second dump,
    /// so the log shows the settings rebuilt from the current DtcMdparam. Step 002 is then awaited
    /// directly instead of through a self event.
    /// </summary>
    private async void CallBackBizModelMasterSynchronizationProcessing_001()
    {
        ResetMdParam();
        ConsoleLog.WriteLine("＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝ AI-001 マスターデータ更新の後 start＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝");
        localDataStore.GetDataStore<AppSettings>().DumpAppSettings();
        localDataStore.GetDataStore<UrlSetting>().DumpUrlSettings();
        ConsoleLog.WriteLine("＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝ AI-001 マスターデータ更新の後 end ＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝");
        await BizModelSE_MasterSynchronizationStart_002();
    }

    /// <summary>
    /// Re-registers the app settings and URL settings from whatever DtcMdparam is currently in the
    /// data store.
    /// </summary>
    private void ResetMdParam()
    {
        DtcMdparam dtcMdparam = localDataStore.GetDataStore<DtcMdparam>();
        localDataStore.GetDataStore<AppSettings>().RegisterAppSettingStore(dtcMdparam);
        localDataStore.GetDataStore<UrlSetting>().RegisterUrlSettingsStore(dtcMdparam);
    }

    private async Task BizModelSE_MasterSynchronizationStart_002()
    {
        SubFunction.BizComParts44_MasterSynchronizationProcess_002(PairBizMolde, CallBackBizModelMasterSynchronizationProcessing_002);
        await Task.Delay(1);
    }

    /// <summary>
    /// Final step of master sync: switches to the root tab and pops every modal page.
    /// PopToRootModalAsync is not awaited.
    /// </summary>
    private void CallBackBizModelMasterSynchronizationProcessing_002()
    {
        navigationService.TabPageMoveRoot();
        navigationService.PopToRootModalAsync();
    }

    /// <summary>
    /// Callers set ErrCodeRenban on DtaScrStt just before calling this, so the value they set is
    /// the one Generate sees, together with the optional interface data and the screen ID.
    /// </summary>
    protected string MessageIdGeneratorCode(DtcIfdata ifdata = null)
    {
        return MessageIdGenerator.Generate(localDataStore.GetDataStore<DtaScrStt>(), ifdata, base.ViewModelScreenId);
    }

    protected virtual void CommonErrorHandlingProcess(int aCommonErrorCode)
    {
        switch (aCommonErrorCode)
        {
            case COMMON_ERROR_CLOSING_TEST:
                CommonErrorDialog_ClosingTest();
                break;
            case COMMON_ERROR_SYSTEMERROR:
                // Fire and forget: the returned task is not observed, so this method returns
                // before the alert is shown.
                Task.Run(() => SystemAlertDialogAsync());
                break;
            case COMMON_ERROR_LOCAL_DB_INTEGRITY_VERIFICATION:
                CommonErrorDialog_LocalDBIntegrity();
                break;
            case COMMON_ERROR_WEB_SITE_SPECIAL_STOP_VERIFICATION:
                CommonErrorDialog_WebSiteSpecialStopVerifcation();
                break;
        }
    }

    /// <summary>
    /// The three common error dialogs share one pattern. Each sets ErrCodeRenban and saves
    /// DtaScrStt, generates a message ID, and looks up its comment text. It passes the comment as
    /// the message and the ID as the error code with no upper button, so the default "OK" caption
    /// gives a single-button dialog.
    /// </summary>
    protected void CommonErrorDialog_ClosingTest(string aUnderBottunName = "OK", int aUnderResultCode = 1)
    {
        DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        dtaScrStt.ErrCodeRenban = "8001";
        localDataStore.SetDataStore(dtaScrStt);
        string aMsg = MessageIdGeneratorCode();
        string aMsg2 = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("011001");
        BusinessErrornDialog(aMsg2, aMsg, string.Empty, aUnderBottunName, 2, aUnderResultCode);
    }

    protected void CommonErrorDialog_LocalDBIntegrity(string aUnderBottunName = "OK", int aUnderResultCode = 1)
    {
        DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        dtaScrStt.ErrCodeRenban = "8004";
        localDataStore.SetDataStore(dtaScrStt);
        string aMsg = MessageIdGeneratorCode();
        string aMsg2 = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("010076");
        BusinessErrornDialog(aMsg2, aMsg, string.Empty, aUnderBottunName, 2, aUnderResultCode);
    }

    protected void CommonErrorDialog_WebSiteSpecialStopVerifcation(string aUnderBottunName = "OK", int aUnderResultCode = 1)
    {
        DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        dtaScrStt.ErrCodeRenban = "8002";
        localDataStore.SetDataStore(dtaScrStt);
        string aMsg = MessageIdGeneratorCode();
        string aMsg2 = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("011002");
        BusinessErrornDialog(aMsg2, aMsg, string.Empty, aUnderBottunName, 2, aUnderResultCode);
    }

    /// <summary>
    /// Unlisted codes fall through to the same system alert as -300. Codes -230 and -220 skip
    /// BusinessErrornDialog and go straight to the termination dialog with comment text and no
    /// error code. The base version ignores aApiKey.
    /// </summary>
    protected virtual void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
    {
        switch (aWebApiErrorCode)
        {
            case -300:
                Task.Run(() => SystemAlertDialogAsync());
                break;
            case -240:
                BusinessErrornDialog_VersionError();
                break;
            case -230:
                Task.Run(() => AppTerminationDialogDisplay(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018065"), string.Empty));
                break;
            case -220:
                Task.Run(() => AppTerminationDialogDisplay(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018064"), string.Empty));
                break;
            case -210:
                BusinessErrornDialog_MasterSynchRrequired();
                break;
            case -101:
                BusinessErrornDialog_TimeOut();
                break;
            case -91:
                BusinessErrornDialog_HighLoad();
                break;
            case -92:
                BusinessErrornDialog_HighLoadError();
                break;
            case -11:
                BusinessErrornDialog_UnexpectedCase();
                break;
            case -12:
                BusinessErrornDialog_JRTicketServiceValueError();
                break;
            case -13:
                BusinessErrornDialog_AbnormalSystemProcessing();
                break;
            case -1:
                BusinessErrornDialog_JRTicketServiceError();
                break;
            case -2:
                BusinessErrornDialog_NormalProcessing();
                break;
            case -22:
                BusinessErrornDialog_ServerError();
                break;
            case -24:
                BusinessErrornDialog_GotoSplashProcessing();
                break;
            case -23:
                BusinessErrornDialog_WafError();
                break;
            default:
                Task.Run(() => SystemAlertDialogAsync());
                break;
        }
    }

    /// <summary>
    /// Clears backup data and shows no error code. The only button returns
    /// POPUPID_UPDATE_MASTERSYNCHRONIZATION, so pressing it starts master sync through
    /// DialogResult. The upper result code 2 has no effect because there is no upper button.
    /// </summary>
    protected void BusinessErrornDialog_MasterSynchRrequired(string aUnderBottunName = "ホーム画面に戻る")
    {
        string aMsg = string.Empty;
        string aMsg2 = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018093");
        localDataStore.BackUpDataClear();
        BusinessErrornDialog(aMsg2, aMsg, string.Empty, aUnderBottunName, 2, POPUPID_UPDATE_MASTERSYNCHRONIZATION);
    }

    /// <summary>
    /// With isTimeout, no error code is shown. Otherwise the code is generated from the interface
    /// data after ErrCodeRenban is set to "8031".
    /// </summary>
    protected void BusinessErrornDialog_ReTry(string aUnderBottunName = "再試行", int aUnderResultCode = 1, bool isTimeout = false)
    {
        localDataStore.GetDataStore<DtaScrStt>().ErrCodeRenban = "8031";
        string aMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018068");
        string aMsg2 = (isTimeout ? string.Empty : MessageIdGeneratorCode(localDataStore.GetDataStore<DtcIfdata>()));
        BusinessErrornDialog(aMsg, aMsg2, string.Empty, aUnderBottunName, 2, aUnderResultCode);
    }

    /// <summary>
    /// An empty upper caption, which is the default, gives a single-button dialog and clears backup
    /// data. If an upper caption is supplied, the two-button layout is used and the backups are
    /// kept.
    /// </summary>
    protected void BusinessErrornDialog_TimeOut(string aUpBottunName = "", string aUnderBottunName = "ホーム画面に戻る", int aUpResultCode = 0, int aUnderResultCode = 1)
    {
        string aMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("010045");
        string aMsg2 = string.Empty;
        if (string.IsNullOrEmpty(aUpBottunName))
        {
            localDataStore.BackUpDataClear();
        }
        BusinessErrornDialog(aMsg, aMsg2, aUpBottunName, aUnderBottunName, aUpResultCode, aUnderResultCode);
    }

    /// <summary>
    /// Turns the generated message ID into a key, then into a comment code, then into text. If
    /// GetCommentContainScreenId returns non-empty text for the same ID, that screen-specific text
    /// replaces the generic comment. The ID itself is shown as the error code.
    /// </summary>
    protected void BusinessErrornDialog_HighLoad(string aUpBottunName = "", string aUnderBottunName = "ホーム画面に戻る", int aUpResultCode = 0, int aUnderResultCode = 1)
    {
        string text = MessageIdGeneratorCode(localDataStore.GetDataStore<DtcIfdata>());
        string aMsg = MessageIdGenerator.GenerateKey(text);
        string commentCodeStore = localDataStore.GetDataStore<CommentSetting>().GetCommentCodeStore(aMsg);
        string commentStore = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(commentCodeStore);
        string commentContainScreenId = GetCommentContainScreenId(text);
        if (!string.IsNullOrEmpty(commentContainScreenId))
        {
            commentStore = commentContainScreenId;
        }
        if (string.IsNullOrEmpty(aUpBottunName))
        {
            localDataStore.BackUpDataClear();
        }
        BusinessErrornDialog(commentStore, text, aUpBottunName, aUnderBottunName, aUpResultCode, aUnderResultCode);
    }

    /// <summary>
    /// Uses the same lookup and override as BusinessErrornDialog_HighLoad, and clears backups only
    /// when there is no upper caption.
    /// </summary>
    protected void BusinessErrornDialog_HighLoadError(string aUpBottunName = "", string aUnderBottunName = "ホーム画面に戻る", int aUpResultCode = 0, int aUnderResultCode = 1)
    {
        string text = MessageIdGeneratorCode(localDataStore.GetDataStore<DtcIfdata>());
        string aMsg = MessageIdGenerator.GenerateKey(text);
        string commentCodeStore = localDataStore.GetDataStore<CommentSetting>().GetCommentCodeStore(aMsg);
        string commentStore = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(commentCodeStore);
        string commentContainScreenId = GetCommentContainScreenId(text);
        if (!string.IsNullOrEmpty(commentContainScreenId))
        {
            commentStore = commentContainScreenId;
        }
        if (string.IsNullOrEmpty(aUpBottunName))
        {
            localDataStore.BackUpDataClear();
        }
        BusinessErrornDialog(commentStore, text, aUpBottunName, aUnderBottunName, aUpResultCode, aUnderResultCode);
    }

    /// <summary>
    /// Uses the same lookup and backup rules as BusinessErrornDialog_HighLoad.
    /// </summary>
    protected void BusinessErrornDialog_JRTicketServiceError(string aUpBottunName = "", string aUnderBottunName = "ホーム画面に戻る", int aUpResultCode = 0, int aUnderResultCode = 1)
    {
        string text = MessageIdGeneratorCode(localDataStore.GetDataStore<DtcIfdata>());
        string aMsg = MessageIdGenerator.GenerateKey(text);
        string commentCodeStore = localDataStore.GetDataStore<CommentSetting>().GetCommentCodeStore(aMsg);
        string commentStore = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(commentCodeStore);
        string commentContainScreenId = GetCommentContainScreenId(text);
        if (!string.IsNullOrEmpty(commentContainScreenId))
        {
            commentStore = commentContainScreenId;
        }
        if (string.IsNullOrEmpty(aUpBottunName))
        {
            localDataStore.BackUpDataClear();
        }
        BusinessErrornDialog(commentStore, text, aUpBottunName, aUnderBottunName, aUpResultCode, aUnderResultCode);
    }

    /// <summary>
    /// Shows the ErrorDetails text from the interface data as it is, with no error code. Backup
    /// data is kept.
    /// </summary>
    protected void BusinessErrornDialog_NormalProcessing(string aUnderBottunName = "ホーム画面に戻る", int aUnderResultCode = 1)
    {
        string aMsg = localDataStore.GetDataStore<DtcIfdata>().ErrorDetails;
        string aMsg2 = string.Empty;
        BusinessErrornDialog(aMsg, aMsg2, string.Empty, aUnderBottunName, 2, aUnderResultCode);
    }

    protected void BusinessErrornDialog_UnexpectedCase(string aUpBottunName = "", string aUnderBottunName = "ホーム画面に戻る", int aUpResultCode = 0, int aUnderResultCode = 1)
    {
        string aMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("010076");
        string aMsg2 = string.Empty;
        if (string.IsNullOrEmpty(aUpBottunName))
        {
            localDataStore.BackUpDataClear();
        }
        BusinessErrornDialog(aMsg, aMsg2, aUpBottunName, aUnderBottunName, aUpResultCode, aUnderResultCode);
    }

    /// <summary>
    /// Uses the same comment lookup as BusinessErrornDialog_HighLoad, but always produces a
    /// single-button dialog and never clears backup data.
    /// </summary>
    protected void BusinessErrornDialog_JRTicketServiceValueError(string aUnderBottunName = "ホーム画面に戻る", int aUnderResultCode = 1)
    {
        string text = MessageIdGeneratorCode(localDataStore.GetDataStore<DtcIfdata>());
        string aMsg = MessageIdGenerator.GenerateKey(text);
        string commentCodeStore = localDataStore.GetDataStore<CommentSetting>().GetCommentCodeStore(aMsg);
        string commentStore = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(commentCodeStore);
        string commentContainScreenId = GetCommentContainScreenId(text);
        if (!string.IsNullOrEmpty(commentContainScreenId))
        {
            commentStore = commentContainScreenId;
        }
        BusinessErrornDialog(commentStore, text, string.Empty, aUnderBottunName, 2, aUnderResultCode);
    }

    /// <summary>
    /// Shows the ErrorDetails text from the interface data with no error code in a single-button
    /// dialog. Backups are not cleared.
    /// </summary>
    protected void BusinessErrornDialog_AbnormalSystemProcessing(string aUnderBottunName = "ホーム画面に戻る", int aUnderResultCode = 1)
    {
        string aMsg = localDataStore.GetDataStore<DtcIfdata>().ErrorDetails;
        BusinessErrornDialog(aMsg, string.Empty, string.Empty, aUnderBottunName, 2, aUnderResultCode);
    }

    /// <summary>
    /// Both result codes are 401, which DialogResult maps to the logout-and-splash process.
    /// </summary>
    protected void BusinessErrornDialog_GotoSplashProcessing(string aUnderBottunName = "OK", int aUnderResultCode = 401)
    {
        string aMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018125");
        BusinessErrornDialog(aMsg, string.Empty, string.Empty, aUnderBottunName, 401, aUnderResultCode);
    }

    /// <summary>
    /// Appends the stored HTTP status to the comment text. For example, status "503" gives the
    /// comment followed by " (503)". Backups are cleared only in the single-button case.
    /// </summary>
    protected void BusinessErrornDialog_ServerError(string aUpBottunName = "", string aUnderBottunName = "ホーム画面に戻る", int aUpResultCode = 0, int aUnderResultCode = 1)
    {
        string text = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("010076") + " (" + HttpStatosCode + ")";
        string aMsg = string.Empty;
        if (string.IsNullOrEmpty(aUpBottunName))
        {
            localDataStore.BackUpDataClear();
        }
        BusinessErrornDialog(text, aMsg, aUpBottunName, aUnderBottunName, aUpResultCode, aUnderResultCode);
    }

    /// <summary>
    /// Shows fixed comment text with no error code. Backups are cleared only when there is no upper
    /// caption.
    /// </summary>
    protected void BusinessErrornDialog_WafError(string aUpBottunName = "", string aUnderBottunName = "ホーム画面に戻る", int aUpResultCode = 0, int aUnderResultCode = 1)
    {
        string aMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018101");
        string aMsg2 = string.Empty;
        if (string.IsNullOrEmpty(aUpBottunName))
        {
            localDataStore.BackUpDataClear();
        }
        BusinessErrornDialog(aMsg, aMsg2, aUpBottunName, aUnderBottunName, aUpResultCode, aUnderResultCode);
    }

    /// <summary>
    /// Registers the URL settings from the current DtcMdparam before showing the dialog. Its
    /// default result 54 makes DialogResult call StoreLinkageFuncton.StoreLink.
    /// </summary>
    protected void BusinessErrornDialog_VersionError(string aUpBottunName = "", string aUnderBottunName = "アップデート", int aUpResultCode = 0, int aUnderResultCode = 54)
    {
        DtcMdparam aDtcMdparam = localDataStore.GetDataStore<DtcMdparam>();
        localDataStore.GetDataStore<UrlSetting>().RegisterUrlSettingsStore(aDtcMdparam);
        string aMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018066");
        string aMsg2 = string.Empty;
        BusinessErrornDialog(aMsg, aMsg2, aUpBottunName, aUnderBottunName, aUpResultCode, aUnderResultCode);
    }

    /// <summary>
    /// Has no defaults, so the caller decides both captions and both result codes, and with them
    /// the layout chosen by BusinessErrornDialog.
    /// </summary>
    protected void BusinessErrornDialogCalrabexValidationError(string aUpBottunName, string aUnderBottunName, int aUpResultCode, int aUnderResultCode)
    {
        string aMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020100");
        string aMsg2 = string.Empty;
        BusinessErrornDialog(aMsg, aMsg2, aUpBottunName, aUnderBottunName, aUpResultCode, aUnderResultCode);
    }

    /// <summary>
    /// Unlike the other single-button builders, this one never clears backup data.
    /// </summary>
    protected void BusinessErrornDialog_DeviceRegistrationError(string aUpBottunName = "", string aUnderBottunName = "ホーム画面に戻る", int aUpResultCode = 0, int aUnderResultCode = 1)
    {
        string aMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018165");
        string aMsg2 = string.Empty;
        BusinessErrornDialog(aMsg, aMsg2, aUpBottunName, aUnderBottunName, aUpResultCode, aUnderResultCode);
    }

    /// <summary>
    /// Chooses the layout in this order. A non-empty upper caption gives the two-button page
    /// "COMERRB00". Otherwise a non-empty under caption gives the single-button page "COMERRB02".
    /// If both are empty, the termination page "COMERRB01" is shown. For example,
    /// BusinessErrornDialog_TimeOut with its defaults reaches the second branch with result 1. Each
    /// branch runs on the thread pool and is not awaited.
    /// </summary>
    private void BusinessErrornDialog(string aMsg, string aEcode, string aUpBottunName, string aUnderBottunName, int aUpResultCode, int aUnderResultCode)
    {
        if (!string.IsNullOrEmpty(aUpBottunName))
        {
            Task.Run(() => SpecifyTheReturnDestinationDialogDisplay(aMsg, aEcode, aUpBottunName, aUnderBottunName, aUpResultCode, aUnderResultCode));
        }
        else if (!string.IsNullOrEmpty(aUnderBottunName))
        {
            Task.Run(() => AfteConfirmationReturnToHOMEDialogDisplay(aMsg, aEcode, aUnderBottunName, aUnderResultCode));
        }
        else
        {
            Task.Run(() => AppTerminationDialogDisplay(aMsg, aEcode));
        }
    }

    /// <summary>
    /// The terminate bit is OR-ed into ApplicationState, so other state bits are kept. It is set
    /// only after the confirmation page call has completed.
    /// </summary>
    protected async Task AppTerminationDialogDisplay(string aMessage, string aErrorCode)
    {
        logService.LogError("App Termination Error[" + aErrorCode + "] ID[" + base.ViewModelScreenId + "]");
        await navigationService.CommonErrorConfirmationPage(ShowSystemAlertDialog, "COMERRB01", this, aMessage, aErrorCode);
        AppState appState = localDataStore.GetDataStore<AppState>();
        appState.ApplicationState |= AppState.APP_STATE_TERMINATE;
        localDataStore.SetDataStore(appState);
    }

    /// <summary>
    /// Passes the same result code for both positions and an empty second caption. This instance
    /// and ShowSystemAlertDialog are handed to the page along with the message.
    /// </summary>
    protected async Task AfteConfirmationReturnToHOMEDialogDisplay(string aMessage, string aErrorCode, string aButtonCapter, int aResultCode = 1)
    {
        logService.LogError(" Application Interruption Error[" + aErrorCode + "] ID[" + base.ViewModelScreenId + "]");
        INavigationService commonErrorConfirmationPage = navigationService;
        await commonErrorConfirmationPage.CommonErrorConfirmationPage(ShowSystemAlertDialog, "COMERRB02", this, aMessage, aErrorCode, aButtonCapter, string.Empty, aResultCode, aResultCode);
    }

    /// <summary>
    /// The sub-message and pattern are forwarded unchanged to the two-button confirmation page.
    /// </summary>
    protected async Task SpecifyTheReturnDestinationDialogDisplay(string aMessage, string aErrorCode, string aUpBottunName, string aUnderBottunName, int aUpResultCode, int aUnderResultCode = 1, string aSubMessage = "", int aPattern = 0)
    {
        logService.LogError(" Application Select Error[" + aErrorCode + "] ID[" + base.ViewModelScreenId + "]");
        INavigationService commonErrorConfirmationPage = navigationService;
        await commonErrorConfirmationPage.CommonErrorConfirmationPage(ShowSystemAlertDialog, "COMERRB00", this, aMessage, aErrorCode, aUpBottunName, aUnderBottunName, aUpResultCode, aUnderResultCode, aSubMessage, aPattern);
    }

    /// <summary>
    /// The default code "8032" is written to ErrCodeRenban before the message ID is generated, so
    /// it becomes part of the code shown on the termination dialog.
    /// </summary>
    protected override async Task SystemAlertDialogAsync(string aErrorCd = "8032")
    {
        localDataStore.GetDataStore<DtaScrStt>().ErrCodeRenban = aErrorCd;
        await AppTerminationDialogDisplay(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018060"), MessageIdGeneratorCode());
    }

    /// <summary>
    /// Counts open popups while ignoring progress dialogs, and shows help only when that count is
    /// 0. For example, a stack holding only a ProgressDialogPage gives 0 and help opens, while any
    /// other open popup blocks it.
    /// </summary>
    public void DoShowHelpPopUp(string aHelpImage)
    {
        int num = MopupService.Instance.PopupStack.Where((PopupPage p) => !(p is ProgressDialogPage)).Count();
        ConsoleLog.WriteLine("DoShowHelpPopUp [" + (string.IsNullOrEmpty(aHelpImage) ? "??????" : aHelpImage) + "] .PopupStack.Count(" + num + ")");
        if (num == 0)
        {
            PopUpHelpPage setDialog = new PopUpHelpPage(aHelpImage);
            Task.Run(() => MopupService.Instance.PushAsync(setDialog, aIsAnimate: true));
        }
    }

    public virtual void SelectDays(List<DateTime> aListDays, string aIdentifier)
    {
    }

    /// <summary>
    /// Handles the result code returned by a dialog button. Result 0 pops the modal page only when
    /// no page transfer and no screen-update communication is in progress. Any code, including an
    /// unlisted one, ends by clearing backup data and resetting the screen-update state, which also
    /// sets PageIsVisible to true.
    /// </summary>
    public virtual void DialogResult(int pos)
    {
        ConsoleLog.WriteLine("BASE DialogResult [" + (string.IsNullOrEmpty(base.ViewModelScreenId) ? "??????" : base.ViewModelScreenId) + "] pos [" + pos + "] IsPageTransfar " + IsPageTransfar + "]");
        switch (pos)
        {
            case 0:
                if (!IsPageTransfar && !ScreenUpDateEventFlag)
                {
                    navigationService.PopModalAsync(true);
                }
                break;
            case 1:
                navigationService.TabPageMoveRoot();
                navigationService.PopToRootModalAsync();
                break;
            case 401:
                DependencyService.Get<ILogoutProcess>().DataSettingsAndGoToSplashProcess();
                break;
            case POPUPID_UPDATE_MASTERSYNCHRONIZATION:
                ViewModelSelfEvent("BizModelSE_MasterSynchronization");
                break;
            case 54:
                StoreLinkageFuncton.StoreLink();
                break;
        }
        localDataStore.BackUpDataClear();
        ScreenUpDateCommunicationCompleted();
    }

    /// <summary>
    /// The flag is set before the indicator is shown and communication starts. It stays set until
    /// ScreenUpDateCommunicationCompleted runs, for example at the end of DialogResult.
    /// </summary>
    public void ScreenUpDateStartCommunication(ModelBase aModel, List<List<string>> aListArray, Action aFunction = null)
    {
        ConsoleLog.WriteLine("ScreenUpDateStartCommunication [" + (string.IsNullOrEmpty(base.ViewModelScreenId) ? "??????" : base.ViewModelScreenId) + "]");
        ScreenUpDateEventFlag = true;
        aModel.DoShowPopUpActivityIndicator();
        aModel.CommunicateDuringInitializationProcess(aListArray, aFunction);
    }

    public void ScreenUpDateCommunicationCompleted()
    {
        ConsoleLog.WriteLine("ScreenUpDateCommunicationCompleted [" + (string.IsNullOrEmpty(base.ViewModelScreenId) ? "??????" : base.ViewModelScreenId) + "]");
        ScreenUpDateEventFlag = false;
        PageIsVisible = true;
    }

    /// <summary>
    /// Handed to the confirmation pages as their system-alert callback. The alert runs on the
    /// thread pool and is not awaited.
    /// </summary>
    protected void ShowSystemAlertDialog()
    {
        Task.Run(() => SystemAlertDialogAsync());
    }

    /// <summary>
    /// Acts only when StartKbn is "02": it resets StartKbn to "00" and replaces the stored
    /// DtaEastPr with a new instance. Any other StartKbn value leaves both untouched.
    /// </summary>
    protected void ClearEastParameter()
    {
        DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        if (dtaScrStt.StartKbn == "02")
        {
            ConsoleLog.WriteLine("DtaEastPr Clear");
            dtaScrStt.StartKbn = "00";
            localDataStore.SetDataStore(new DtaEastPr());
        }
    }

    /// <summary>
    /// Returns comment text only when the screen-ID key maps to a non-empty comment code other than
    /// "018118". Otherwise it returns an empty string, and callers then keep their generic comment.
    /// </summary>
    protected string GetCommentContainScreenId(string aErrorCode)
    {
        string aMsg = MessageIdGenerator.GenerateScreenIdKey(aErrorCode);
        string commentCodeStore = localDataStore.GetDataStore<CommentSetting>().GetCommentCodeStore(aMsg);
        if (!string.IsNullOrEmpty(commentCodeStore) && !(commentCodeStore == "018118"))
        {
            return localDataStore.GetDataStore<CommentSetting>().GetCommentStore(commentCodeStore);
        }
        return string.Empty;
    }

    /// <summary>
    /// Keeps the model for later steps. The completion callback raises
    /// Event_PushNotificationReadManagemen no matter what result value it receives.
    /// </summary>
    protected void UpdatePushNotificationReadManagementTable(ModelBase aBaseModel)
    {
        _modelBase = aBaseModel;
        SubFunction.BizComParts43_UpdatePushNotificationReadManagementTable(aBaseModel, CallBackUpdatePushNotificationReadManagemen);
    }

    /// <summary>
    /// When NoticeState is the default, read processing is skipped and the chain goes straight to
    /// completion. Any other state starts read processing.
    /// </summary>
    protected void UpdateNotificationReadManagemen(ModelBase aBaseModel)
    {
        _modelBase = aBaseModel;
        if (localDataStore.GetDataStore<NoticeType>().NoticeState == NoticeType.NOTICE_DEFAULT)
        {
            ViewModelSelfEvent("Event_NotificationReadProcessingComplete");
        }
        else
        {
            ViewModelSelfEvent("Event_NotificationReadProcesing");
        }
    }

    /// <summary>
    /// The splash path always runs the normal notification update first and the my-page update
    /// after it.
    /// </summary>
    protected void UpdateNotificationReadManagemenForSplash(ModelBase aBaseModel)
    {
        _modelBase = aBaseModel;
        ViewModelSelfEvent("Event_UpdateNormalNotification");
    }

    /// <summary>
    /// The result value is not inspected, so success and failure continue the same way.
    /// </summary>
    protected void CallBackUpdatePushNotificationReadManagemen(int aResrut)
    {
        ViewModelSelfEvent("Event_PushNotificationReadManagemen");
    }

    /// <summary>
    /// Registers with "0", backs up DtuNlgRslt, then SetDtaScrStt raises the completion event.
    /// </summary>
    private async Task Event_PushNotificationReadManagemen()
    {
        SubFunction.BizComParts43_RegisterPushNotificationReadManagementTable(localDataBase, localDataStore, "0");
        BackupNoticeData(NoticeDataStoreIndex.DataDtuNlgRslt);
        SetDtaScrStt();
        await Task.Delay(1);
    }

    /// <summary>
    /// The AI601 flag is set before the call so that an error raised during it is routed to
    /// UpdateMyPageNotificationError.
    /// </summary>
    private async Task Event_UpdateNormalNotification()
    {
        _sendNewNotificationAI601 = true;
        SubFunction.UpdateNormalNotificationData(_modelBase, UpdateMyPageNotification);
        await Task.Delay(1);
    }

    /// <summary>
    /// Success of the first step: clears the AI601 flag, backs up the new DtuNotice, sets the AI604
    /// flag, and starts the my-page update.
    /// </summary>
    private void UpdateMyPageNotification()
    {
        _sendNewNotificationAI601 = false;
        BackupNoticeData(NoticeDataStoreIndex.DataDtuNotice);
        _sendNewNotificationAI604 = true;
        SubFunction.UpdateMyPageNotificationData(_modelBase, CallBackUpdateMyPageNotificationData);
    }

    private void CallBackUpdateMyPageNotificationData()
    {
        _sendNewNotificationAI604 = false;
        BackupNoticeData(NoticeDataStoreIndex.DataDtuNtcMyp);
        SetDtaScrStt();
    }

    /// <summary>
    /// Error in the first step: restores DtuNotice from its backup, then still runs the my-page
    /// update so the chain continues.
    /// </summary>
    private void UpdateMyPageNotificationError()
    {
        _sendNewNotificationAI601 = false;
        RestoreNoticeData(NoticeDataStoreIndex.DataDtuNotice);
        _sendNewNotificationAI604 = true;
        SubFunction.UpdateMyPageNotificationData(_modelBase, CallBackUpdateMyPageNotificationData);
    }

    /// <summary>
    /// Error in the my-page step: restores DtuNtcMyp from its backup and finishes the chain through
    /// SetDtaScrStt.
    /// </summary>
    private void CallBackErrorUpdateMyPageNotificationData()
    {
        _sendNewNotificationAI604 = false;
        RestoreNoticeData(NoticeDataStoreIndex.DataDtuNtcMyp);
        SetDtaScrStt();
    }

    /// <summary>
    /// Chooses the work by NoticeState. The two push states mark notices as read locally and call
    /// the callback synchronously. Any unrecognised state goes straight to the callback, which
    /// backs up nothing and finishes.
    /// </summary>
    private async Task Event_NotificationReadProcesing()
    {
        NoticeType noticeType = localDataStore.GetDataStore<NoticeType>();
        if (noticeType.NoticeState == NoticeType.NOTICE_ALL)
        {
            SubFunction.BizComParts50_NormalNotificationReadProcesing(_modelBase, CallBackNotificationInfomationReadProcesing);
        }
        else if (noticeType.NoticeState == NoticeType.NOTICE_USER)
        {
            SubFunction.BizComParts51_MyPageNotificationReadProcesing(_modelBase, CallBackNotificationInfomationReadProcesing);
        }
        else if (noticeType.NoticeState == NoticeType.NOTICE_PUSH_RESERVATION)
        {
            Share.Functions.PushNoticeReservationAlreadyRead(localDataBase, localDataStore);
            CallBackNotificationInfomationReadProcesing();
        }
        else if (noticeType.NoticeState == NoticeType.NOTICE_PUSH_GUIDANCE)
        {
            Share.Functions.PushNoticeGuidanceAlreadyRead(localDataBase, localDataStore);
            CallBackNotificationInfomationReadProcesing();
        }
        else
        {
            CallBackNotificationInfomationReadProcesing();
        }
        await Task.Delay(1);
    }

    /// <summary>
    /// After a successful read, backs up the data type that matches the current state, then
    /// completes the chain.
    /// </summary>
    private void CallBackNotificationInfomationReadProcesing()
    {
        NoticeType noticeType = localDataStore.GetDataStore<NoticeType>();
        if (noticeType.NoticeState == NoticeType.NOTICE_ALL)
        {
            BackupNoticeData(NoticeDataStoreIndex.DataDtuNotice);
        }
        else if (noticeType.NoticeState == NoticeType.NOTICE_USER)
        {
            BackupNoticeData(NoticeDataStoreIndex.DataDtuNtcMyp);
        }
        else if (noticeType.NoticeState == NoticeType.NOTICE_PUSH_RESERVATION || noticeType.NoticeState == NoticeType.NOTICE_PUSH_GUIDANCE)
        {
            BackupNoticeData(NoticeDataStoreIndex.DataDtuNlgRslt);
        }
        SetDtaScrStt();
    }

    /// <summary>
    /// On error, restores the backup only for the all and user states. Every other state just
    /// completes the chain.
    /// </summary>
    private void CallBackErrorNotificationInfomationReadProcesing()
    {
        NoticeType noticeType = localDataStore.GetDataStore<NoticeType>();
        if (noticeType.NoticeState == NoticeType.NOTICE_ALL)
        {
            RestoreNoticeData(NoticeDataStoreIndex.DataDtuNotice);
        }
        else if (noticeType.NoticeState == NoticeType.NOTICE_USER)
        {
            RestoreNoticeData(NoticeDataStoreIndex.DataDtuNtcMyp);
        }
        SetDtaScrStt();
    }

    /// <summary>
    /// Stores a deep copy, so later changes to the store do not change the backup. A null store
    /// entry leaves the backup null.
    /// </summary>
    protected void BackupNoticeData(NoticeDataStoreIndex aIndex)
    {
        switch (aIndex)
        {
            case NoticeDataStoreIndex.DataDtuNlgRslt:
                {
                    DtuNlgRslt dtuNlgRslt = localDataStore.GetDataStore<DtuNlgRslt>();
                    _bkDtuNlgRslt = ((dtuNlgRslt != null) ? dtuNlgRslt.DeepCopy() : null);
                    break;
                }
            case NoticeDataStoreIndex.DataDtuNotice:
                {
                    DtuNotice dtuNotice = localDataStore.GetDataStore<DtuNotice>();
                    _bkDtuNotice = ((dtuNotice != null) ? dtuNotice.DeepCopy() : null);
                    break;
                }
            case NoticeDataStoreIndex.DataDtuNtcMyp:
                {
                    DtuNtcMyp dtuNtcMyp = localDataStore.GetDataStore<DtuNtcMyp>();
                    _bkDtuNtcMyp = ((dtuNtcMyp != null) ? dtuNtcMyp.DeepCopy() : null);
                    break;
                }
        }
    }

    /// <summary>
    /// Puts back a fresh deep copy, so the backup stays intact for a later restore. A null backup
    /// leaves the store unchanged.
    /// </summary>
    protected void RestoreNoticeData(NoticeDataStoreIndex aIndex)
    {
        switch (aIndex)
        {
            case NoticeDataStoreIndex.DataDtuNlgRslt:
                if (_bkDtuNlgRslt != null)
                {
                    localDataStore.SetDataStore(_bkDtuNlgRslt.DeepCopy());
                }
                break;
            case NoticeDataStoreIndex.DataDtuNotice:
                if (_bkDtuNotice != null)
                {
                    localDataStore.SetDataStore(_bkDtuNotice.DeepCopy());
                }
                break;
            case NoticeDataStoreIndex.DataDtuNtcMyp:
                if (_bkDtuNtcMyp != null)
                {
                    localDataStore.SetDataStore(_bkDtuNtcMyp.DeepCopy());
                }
                break;
        }
    }

    private void InitBackupNoticeData()
    {
        _bkDtuNlgRslt = null;
        _bkDtuNotice = null;
        _bkDtuNtcMyp = null;
    }

    /// <summary>
    /// The flags are checked in order, so the AI601 route wins if both are set. With neither flag
    /// set, the error is treated as a failure of read processing.
    /// </summary>
    protected void CallBackErrorSetNextApiCallRoute()
    {
        if (_sendNewNotificationAI601)
        {
            UpdateMyPageNotificationError();
        }
        else if (_sendNewNotificationAI604)
        {
            CallBackErrorUpdateMyPageNotificationData();
        }
        else
        {
            CallBackErrorNotificationInfomationReadProcesing();
        }
    }

    /// <summary>
    /// Updates the screen state first, then raises the completion event that resets NoticeState.
    /// </summary>
    private void SetDtaScrStt()
    {
        SubFunction.UpdateDtaScrStt(localDataStore);
        ViewModelSelfEvent("Event_NotificationReadProcessingComplete");
    }

    /// <summary>
    /// Resets NoticeState to the default, so the next UpdateNotificationReadManagemen goes straight
    /// to completion unless the state is set again. It then calls the subclass hook.
    /// </summary>
    private async Task Event_NotificationReadProcessingComplete()
    {
        NoticeType noticeType = localDataStore.GetDataStore<NoticeType>();
        noticeType.NoticeState = NoticeType.NOTICE_DEFAULT;
        localDataStore.SetDataStore(noticeType);
        Complete_CommonBaseProcessing();
        await Task.Delay(1);
    }

    /// <summary>
    /// Completion hook for the notification chain; it does nothing in the base class.
    /// </summary>
    protected virtual void Complete_CommonBaseProcessing()
    {
    }

    /// <summary>
    /// Selects which of the three static notice backups BackupNoticeData and RestoreNoticeData act
    /// on.
    /// </summary>
    protected enum NoticeDataStoreIndex
    {
        DataDtuNlgRslt = 0,
        DataDtuNotice = 1,
        DataDtuNtcMyp = 2
    }
}
