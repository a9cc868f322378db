/*
 * Drives the permission screen shown with a QR ticket. It decides whether the auto check-in and
 * push-notification buttons appear as "use" or "configured", and once both are configured it
 * registers a geofence or a notification reservation for each reservation leg. The constructor
 * maps event parameter names to handlers, InitializeAsync creates the model, and
 * InitialProcessingStartAsync computes the button flags and then attempts registration. The click
 * handlers check device settings and app permissions, show popups, or send the basic-setting API;
 * its callback returns through a self event to CheckNotificationSettings. All handlers edit the
 * shared _entScreenData in place and assign it back through EntScreenData so bound controls
 * refresh.
 */
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611;

using System.Text;

using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.DeviceControl;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Notification;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.files;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS700;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTD;
using static Newtonsoft.Json.JsonConvert;

using Mopups.Pages;
using Mopups.Services;

/// <summary>
/// QRチケット許諾画面モデルクラスです。
/// </summary>
public class ShowQRTicketPermissionPageViewModel : BusinessViewModel
{
    #region Event parameters
    /// <summary>
    /// 自動チェックインを利用する
    /// </summary>
    public const string EVENT_PARAMETER_BTN_USE_AUTO_CHECKIN = "BtnUseAutoCheckIn";

    /// <summary>
    /// プッシュ通知を有効にする
    /// </summary>
    public const string EVENT_PARAMETER_BTN_ALLOW_PUSH_NOTIFICATION = "BtnAllowPushNotification";

    /// <summary>
    /// 次回以降は表示しない
    /// </summary>
    public const string EVENT_PARAMETER_CHK_IS_NEXT_NOT_SHOW = "ChkIsNextNotShow";

    /// <summary>
    /// 閉じる
    /// </summary>
    public const string EVENT_PARAMETER_BTN_CLOSE = "BtnClose";

    /// <summary>
    /// 自動チェックイン利用時に設定する位置情報とプッシュ通知について
    /// </summary>
    public const string EVENT_PARAMETER_LINK_SELF_CHECKIN = "LinkSelfCheckinAuto";

    /// <summary>
    /// 自動チェックイン利用時に設定する位置情報とプッシュ通知について
    /// </summary>
    public const string EVENT_PARAMETER_LINK_LOCATION_PERMISSION = "LinkLocationPermission";
    #endregion

    #region private定数
    /// <summary>
    /// Used as the departure/arrival class in notification-reservation checks, geofence identifiers
    /// and Checkinoutmanage rows. Those identifiers are always the PNR followed by the station code
    /// and this value.
    /// </summary>
    private const string DEPARTURE_CLASS = "0";

    /// <summary>
    /// プッシュ通知を許可する 操作名.
    /// </summary>
    private const string OP_NAME_PUSH_BTN = "プッシュ通知を許可するボタン押下";

    /// <summary>
    /// プッシュ通知を許可する 操作ボタン名.
    /// </summary>
    public const string BTN_NAME_PUSH_NOTIFICATION = "プッシュ通知を許可する";

    /// <summary>
    /// Label of the single button on every popup this class builds.
    /// </summary>
    private const string DISP_STR_YES = "はい";

    /// <summary>
    /// 通信処理後、全フッタメッセージ確定処理のイベント.
    /// </summary>
    public const string EVT_CALLBACK_BASIC_SETTING_PROCESS = nameof(EVT_CallBackBasicSettingProcess);

    /// <summary>
    /// QR画面で次回以降は表示しないに指定された場合のKEY値
    /// </summary>
    private const string KEY_DONOTASKAGAIN = "DoNotAskAgain";

    /// <summary>
    /// QR画面で「許諾しない」に指定された回数を保持するKEY値
    /// </summary>
    private const string KEY_DONOTASKAGAINCNT = "DoNotAskAgainCnt";
    #endregion

    #region privateフィールド
    /// <summary>データリカバリコード(クローズ).<br/>
    /// 「データリカバリ_戻る」のポップアップ表示で戻る場合.<br/>
    /// 「データリカバリ_戻る」の通信エラー時のポップアップ表示で「クローズする」が押下された場合.
    /// </summary>
    private const int CODE_DATA_RECOVERY_CLOSE = 611000;

    /// <summary>データリカバリコード(ホーム画面に戻る).<br/>
    /// 「データリカバリ_戻る」の通信エラー時のポップアップ表示で「ホームに戻る」が押下された場合.
    /// </summary>
    private const int CODE_DATA_RECOVERY_HOME = 611005;

    /// <summary>
    /// ShowQRTicketPermissionPageのモデルインスタンス
    /// </summary>
    private ShowQRTicketPermissionPageModel _modelInstance;

    /// <summary>
    /// GEoLocationController
    /// </summary>
    private IGeolocationController _geolocationController;

    /// <summary>
    /// アプリ内 位置情報使用権限 false:未許可 true:許可
    /// </summary>
    private bool _useLocationFlg;

    /// <summary>
    /// 画面表示データ
    /// </summary>
    private ShowQRTicketPermissionPageEntity _entScreenData = new ShowQRTicketPermissionPageEntity();

    #endregion

    #region プロパティ
    /// <summary>
    /// 画面表示データ
    /// </summary>
    public ShowQRTicketPermissionPageEntity EntScreenData
    {
        get => _entScreenData;
        set
        {
            // Notifies even when the same instance is reassigned. Handlers mutate _entScreenData
            // in place and then write EntScreenData = _entScreenData, which relies on this.
            _entScreenData = value;
            OnPropertyChanged(nameof(EntScreenData));
        }
    }
    #endregion

    #region コンストラクタ・初期化
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="navigationService">ナビゲーションサービス</param>
    public ShowQRTicketPermissionPageViewModel(INavigationService navigationService) : base(navigationService, true)
    {
        // The same string is given to the model in InitializeAsync and written as TransitionParent
        // by SetDtcIfdataCloseBtn.
        ViewModelScreenId = "DSAJS611-008";
        // Registered as a plain command, not a button. It is reached only through
        // ViewModelSelfEvent in CallBackBasicSettingProcessing after the basic-setting API
        // returns.
        AddCommandFunctionTable(EVT_CALLBACK_BASIC_SETTING_PROCESS, EVT_CallBackBasicSettingProcess);
        AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_USE_AUTO_CHECKIN, OnAutoCheckInClicked);
        AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_ALLOW_PUSH_NOTIFICATION, OnAllowPushNotificationClicked);
        AddCommandFunctionTableBtn(EVENT_PARAMETER_CHK_IS_NEXT_NOT_SHOW, OnNextNotShowClicked);
        // Of these handlers, only the close handler is wrapped in ExecButtonFunction before
        // registration.
        AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_CLOSE, ExecButtonFunction(OnCloseClicked));
        AddCommandFunctionTableBtn(EVENT_PARAMETER_LINK_SELF_CHECKIN, OnLinkSelfCheckinAutoClicked);
        AddCommandFunctionTableBtn(EVENT_PARAMETER_LINK_LOCATION_PERMISSION, OnLinkLocationPermissionClicked);
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    /// <param name="navigationData">遷移データ</param>
    public override Task InitializeAsync(object navigationData)
    {
        // Created here rather than in the constructor, so UpdateQeUseNotification, which calls
        // _modelInstance, depends on InitializeAsync having run first.
        _modelInstance = new ShowQRTicketPermissionPageModel(this, ViewModelScreenId);
        _geolocationController = navigationService.GetService<IGeolocationController>();
        return base.InitializeAsync(navigationData);
    }

    /// <summary>
    /// 初期表示開始処理
    /// </summary>
    public override Task InitialProcessingStartAsync()
    {
        // Must come first. SetPushNotificationAndSetGeoFence reads the two "configured" flags that
        // InitialProcessing sets, and it returns early unless both are true.
        InitialProcessing(_entScreenData);
        SetPushNotificationAndSetGeoFence();
        // Reassigning the same instance raises the property change, so the view picks up the flags
        // computed above.
        EntScreenData = _entScreenData;
        InitializeCommunicationCompleted(false, false);
        return base.InitialProcessingStartAsync();
    }

    /// <summary>
    /// 基本設定通信後のコールバックイベント
    /// </summary>
    private async Task EVT_CallBackBasicSettingProcess()
    {
        // Comment 020029 becomes the leading text. CheckNotificationSettings shows it alone when
        // notifications are allowed, or puts it in front of the permission guidance when they are
        // not.
        var msg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020029");
        await CheckNotificationSettings(msg);
    }
    #endregion

    /// <summary>
    /// ビジネスエラー共通処理
    /// </summary>
    /// <param name="aWebApiErrorCode">エラー番号</param>
    /// <param name="aApiKey">APIキー</param>
    protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
    {
        // 「データリカバリ_戻る」の通信エラー時のポップアップ表示で「閉じる」が押下された場合
        var closeString = "閉じる"; // 閉じるボタンラベル名
        var resultCode = CODE_DATA_RECOVERY_CLOSE; // 閉じる押下時の返却コード
        // Only error -101 together with API key AI-116 gets the two-button timeout dialog. Every
        // other code, including -101 with another key, goes to the base handling.
        if (aWebApiErrorCode == -101)
        {
            // The dialog returns CODE_DATA_RECOVERY_CLOSE or CODE_DATA_RECOVERY_HOME, and
            // DialogResult turns each into a store rollback and a base position.
            if (aApiKey == "AI-116")
            {
                // 「データリカバリ_戻る」の通信エラー時のポップアップ表示で「クローズする」が押下された場合
                // 「データリカバリ_戻る」の通信エラー時のポップアップ表示で「ホームに戻る」が押下された場合
                BusinessErrornDialog_TimeOut(closeString, "ホーム画面に戻る", resultCode, CODE_DATA_RECOVERY_HOME);
            }
            else
            {
                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
            }
        }
        else
        {
            // 不正な引数の場合
            // システムエラー
            // 上記以外
            base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
        }
    }

    /// <summary>
    /// 自動チェックイン利用時に設定する位置情報とプッシュ通知について
    /// </summary>
    private void UpdateForUseAutoCheckin(bool isAllowed,ShowQRTicketPermissionPageEntity pageEntity)
    {
        // Checks, for the lowest person number, each QR authentication row with KoteiSbt 3 and
        // entry status "00". Such a row fails when its leg's departure station has auto check-in
        // "1" but no OS notification reservation is registered for it.
        var qrData = localDataStore.GetDataStore<DtaNadtil>(); // 予約データ
        var reservInfo = qrData.Reservations;
        // Only rows of the smallest JininNo are examined, so other passengers on the same booking
        // do not affect the button state.
        var minJininNo = qrData.QrNinshoKanri.Min(v => v.JininNo);   // 人員情報設定
        var reservNinshoKanri = qrData.QrNinshoKanri
            .Where(v => v.KoteiSbt == 3)
            .Where(v => v.JininNo == minJininNo);
        var appekekiqrinfo = localDataBase.GetDataTable<Appekekiqrinfo>();
        // One flag per filtered row, all starting true. Index i advances with the foreach, so flag
        // i belongs to the i-th row in query order.
        var isAllTurnOn = Enumerable.Repeat(true, reservNinshoKanri.Count()).ToArray();
        var i = 0;
        foreach (var ninsho in reservNinshoKanri)
        {
            // 入線状態が「入線なし」場合
            if (ninsho.NyuStatus == "00")
            {
                // 駅コードを取得する
                var aDtilReservation = reservInfo.FirstOrDefault(x => x.OfukuKbn == ninsho.OfukuKbn);
                // 駅の自動チェックインが有効で、OSの通知予約が登録されていない場合
                if (appekekiqrinfo.FirstOrDefault(x => x.Ekcd == aDtilReservation.DepartEkiCd)?.Ekflautocheckin == "1"
                    && !Functions.isOSNotificationReservationRegistration(navigationService, qrData.PnrRef,
                    aDtilReservation.DepartEkiCd, DEPARTURE_CLASS)) // 自動チェックイン=利用する
                {
                    isAllTurnOn[i] = false;
                }
            }
            i++;
        }

        // "Configured" requires both that no row failed and that location is allowed. Example:
        // three rows, one failing, with isAllowed true, still shows the "use" button. Both
        // operands are plain bools, so the non-short-circuit & gives the same result as &&.
        if (!isAllTurnOn.Any(v=>v.Equals(false)) & isAllowed)
        {
            // アプリ 位置情報取得 許可設定 True:OK False:NG
            pageEntity.IsVisibleUseAutoCheckInBtn = false; // 自動チェックイン=利用する
            pageEntity.IsVisibleConfiguredAutoCheckInBtn = true; // 自動チェックイン=設定済み
        }
        else
        {
            pageEntity.IsVisibleUseAutoCheckInBtn = true; // 自動チェックイン=利用する
            pageEntity.IsVisibleConfiguredAutoCheckInBtn = false; // 自動チェックイン=設定済み
        }
    }

    /// <summary>
    /// プッシュ通知を許可する
    /// </summary>
    private void UpdateForPushNotification(bool isAllowed,ShowQRTicketPermissionPageEntity pageEntity)
    {
        var dtaBaifst = localDataStore.GetDataStore<DtaBaifst>(); // 予約データ

        // プッシュ通知利用有無決定
        if (dtaBaifst.QrnoticeFlg == "1" & isAllowed)
        {
            // アプリ プッシュ通知 許可設定 True:OK False:NG
            pageEntity.IsVisibleUsePushNotificationBtn = false; // プッシュ通知=利用する
            pageEntity.IsVisibleConfiguredPushNotificationBtn = true; // プッシュ通知=設定済み
        }
        else
        {
            pageEntity.IsVisibleUsePushNotificationBtn = true; // プッシュ通知=利用する
            pageEntity.IsVisibleConfiguredPushNotificationBtn = false; // プッシュ通知=設定済み
        }
    }

    /// <summary>
    /// 初期表示処理
    /// </summary>
    private void InitialProcessing(ShowQRTicketPermissionPageEntity pageEntity)
    {
        // True only when device location is on (this is checked on Android only) and background
        // location permission is granted.
        var isLocationInfoSetting = CheckLocationSetting();

        UpdateForUseAutoCheckin(isLocationInfoSetting,pageEntity);
        // The same variable is reused here to hold the OS notification permission for the
        // push-notification button.
        isLocationInfoSetting = DependencyService.Get<INotificationPermission>().AllowedNotificationPermission();
        UpdateForPushNotification(isLocationInfoSetting,pageEntity);

        UpdateDisp(pageEntity);    // 画面更新
        PageIsVisible = true; // ページを表示する
    }

    /// <summary>
    /// 画面更新
    /// </summary>
    /// <param name="pageEntity"></param>
    private void UpdateDisp(ShowQRTicketPermissionPageEntity pageEntity)
    {
        // Only the guidance text is refreshed. The button flags have already been set by the two
        // Update methods.
        pageEntity.AutoCheckInGuidanceText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020028"); // 自動チェックイン 案内文言
    }

    /// <summary>
    /// プッシュ通知登録、ジオフェンス登録を行います。
    /// </summary>
    private void SetPushNotificationAndSetGeoFence()
    {
        // Runs after initial display, after a successful auto check-in and after a
        // push-notification OK. Whichever of the last two makes both flags true triggers the
        // registration.
        if (!(_entScreenData.IsVisibleConfiguredPushNotificationBtn
            && _entScreenData.IsVisibleConfiguredAutoCheckInBtn))
        {
            return;
        }

        var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>(); // 予約データ
        var isGeofenceCancelled = false;
        // 予約群件数分設定処理
        foreach (var reservation in dtaNadtil.Reservations)
        {
            // 乗車券情報がある場合
            if (IsTicketInformation(reservation.OfukuKbn))
            {
                // A result of 0 means register a geofence, 1 means reserve a check-in
                // notification, and any other value registers nothing for this leg.
                var result = SubFunction.CheckStartImmediateMonitoring(navigationService, localDataBase, localDataStore, dtaNadtil.PnrRef, reservation);     // リード判断
                var ticket = reservation.Tickets;
                var targetDateString = reservation.DateTimeOfUse;

                // For the return leg ("2"), if any outbound ticket has JoushaKenSbt "2", the
                // outbound tickets and outbound use date replace the leg's own. The rest of the
                // loop then uses those replacements.
                if (reservation.OfukuKbn == "2")
                {
                    // 往線の乗車券種別が「2」の場合
                    if (dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1")?.Tickets?.Any(x => x.JoushaKenSbt == "2") ?? false)
                    {
                        // This line reads DtaNadtil from the store again instead of using the
                        // local dtaNadtil, and takes the tickets of the first outbound leg.
                        ticket = localDataStore.GetDataStore<DtaNadtil>().Reservations.FirstOrDefault(x => x.OfukuKbn == "1").Tickets; // 往線の乗車券情報を取得
                        targetDateString = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1").DateTimeOfUse; // 往線の利用日時を取得
                    }
                }

                if (result == 0)    // ジオフェンス
                {
                    SetCheckInOutManage(dtaNadtil.PnrRef, reservation, ticket ,targetDateString);
                    // All existing geofences are cancelled once, before the first new one is set,
                    // so every leg that returned 0 keeps a geofence.
                    if (!isGeofenceCancelled)
                    {
                        Functions.CancelAllGeofences(navigationService);
                        isGeofenceCancelled = true;
                    }
                    // With PNR "P" and station "S", the geofence id is "PS0". This matches the
                    // Identificationid written to the Checkinoutmanage row just above.
                    Functions.SetGeofence(navigationService, dtaNadtil.PnrRef + reservation.DepartEkiCd + DEPARTURE_CLASS);
                }
                else if (result == 1)   // プッシュ通知
                {
                    // Notification window runs from the leg's own use time up to ValidTo of the
                    // first ticket in ticket, which may be the outbound ticket after the
                    // substitution above.
                    Functions.CheckinNotificationReservation(navigationService, dtaNadtil.PnrRef, reservation.DepartEkiCd,
                        Functions.StringToDateTime(reservation.DateTimeOfUse, null), Functions.StringToDateTime(ticket[0].ValidTo, null));
                }
            }
        }
    }

    /// <summary>
    /// プッシュ通知またはApp設定画面で通知を出力するのにダイアログを表示するのかチェック
    /// </summary>
    /// <param name="msg">上部文言</param>
    private async Task CheckNotificationSettings(string msg)
    {
        var isLocationInfoSetting = DependencyService.Get<INotificationPermission>().AllowedNotificationPermission();
        // If allowed, the push button is marked configured, registration is attempted, and any
        // leading message is shown with a Yes button that only closes the popup.
        if (isLocationInfoSetting) // 通知許可がtrue(=OK)の場合
        {
            DialogOkSetPushNotification();
            if (!string.IsNullOrEmpty(msg))
            {
                var dlog = new PopUpAlertDlog(null, msg, DISP_STR_YES, null, ShowSystemAlertDialog);
                await MopupService.Instance.PushAsync(dlog);
            }
        }
        else
        {
            var dtdDvInfo = localDataStore.GetDataStore<DtdDvInfo>();
            string msgContents; // 確認メッセージ
            // DeviceType "0" takes comment 020035, and every other value takes 020031.
            if (dtdDvInfo.DeviceType == "0")
            {
                // iPhone版
                msgContents = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020035");
            }
            else
            {
                // andoroid版
                msgContents = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020031");
            }

            if (!string.IsNullOrEmpty(msg))
            {
                // The caller's message goes first, separated by CRLF. For example, "A" and "B"
                // become "A\r\nB".
                msgContents = msg + "\r\n" + msgContents;
            }

            // Here Yes opens the app's settings screen, so the user can grant notification
            // permission.
            var dlog = new PopUpAlertDlog(null, msgContents, DISP_STR_YES, DialogOkSettingScreen,ShowSystemAlertDialog);
            await MopupService.Instance.PushAsync(dlog);
        }
    }

    /// <summary>
    /// 自動チェックインボタンを設定済み表示にします。
    /// </summary>
    public void DisableBtnAutoCheckIn(ShowQRTicketPermissionPageEntity pageEntity)
    {
        // In the shown code, each "configured" flag and its "use" flag are always set as an
        // opposite pair, so exactly one of each pair of buttons is visible.
        pageEntity.IsVisibleConfiguredAutoCheckInBtn = true; // 自動チェックイン=設定済み
        pageEntity.IsVisibleUseAutoCheckInBtn = false; // 自動チェックイン=利用する
    }

    /// <summary>
    /// 自動チェックインボタンを利用する表示にします。
    /// </summary>
    public void EnableBtnAutoCheckIn(ShowQRTicketPermissionPageEntity pageEntity)
    {
        pageEntity.IsVisibleConfiguredAutoCheckInBtn = false; // 自動チェックイン=設定済み
        pageEntity.IsVisibleUseAutoCheckInBtn = true; // 自動チェックイン=利用する
    }

    /// <summary>
    /// プッシュ通知ボタンを設定済み表示にします。
    /// </summary>
    public void DisableBtnPushNotification(ShowQRTicketPermissionPageEntity pageEntity)
    {
        pageEntity.IsVisibleConfiguredPushNotificationBtn = true; // プッシュ通知=設定済み
        pageEntity.IsVisibleUsePushNotificationBtn = false; // プッシュ通知=利用する
    }

    /// <summary>
    /// 位置情報権限要求の結果
    /// </summary>
    /// <param name="obj">権限状態</param>
    private void LocationPermissionResult(LocationPermissionStatus obj)
    {
        // Maps the OS status to this class's permission code: 1 when authorized and 2 for any
        // other status. AutoCheckInBtnProcess treats any value other than 1 as not permitted.
        var permission = 2;
        if (obj == LocationPermissionStatus.PERMISSION_AUTHORIZED)
        {
            permission = 1;
        }
        // The permission callback continues on a thread-pool task that is not awaited, so the
        // callback returns before any popup or registration happens.
        Task.Run(async () => await AutoCheckInBtnProcess(permission));
    }

    /// <summary>
    /// 基本設定通信後のコールバック
    /// </summary>
    private void CallBackBasicSettingProcessing()
    {
        // Routes through the command table entry registered in the constructor, which runs
        // EVT_CallBackBasicSettingProcess.
        ViewModelSelfEvent(EVT_CALLBACK_BASIC_SETTING_PROCESS);
    }

    /// <summary>
    /// 自動チェックインボタン処理
    /// </summary>
    /// <param name="permission">位置情報権限 1:許可</param>
    private async Task AutoCheckInBtnProcess(int permission)
    {
        // Success needs app location permission 1 and the device location state captured when the
        // button was clicked. Otherwise a popup explains which one is missing.
        if (permission == 1 && _useLocationFlg)
        {
            DisableBtnAutoCheckIn(_entScreenData);
            EntScreenData = _entScreenData;
            SetPushNotificationAndSetGeoFence();
        }
        else
        {
            var msg = MakePopUpMsg(permission, _useLocationFlg);
            // Yes opens app settings only when app permission is missing. If only device location
            // is off, Yes just closes the popup.
            var yesAction = GetProcessYesBtn(permission);
            var dlog = new PopUpAlertDlog(null, msg, DISP_STR_YES, yesAction, ShowSystemAlertDialog);
            await MopupService.Instance.PushAsync(dlog);
        }
    }

    /// <summary>
    /// ポップアップのメッセージを作成します。
    /// </summary>
    private string MakePopUpMsg(int permission, bool useLocationFlg)
    {
        var msg = string.Empty;
        // Comment 020088 is included when device location is off, and 020030 when app permission
        // is not 1. With both missing, the popup shows "020088 text", a newline, then "020030
        // text".
        if (!useLocationFlg)
        {
            // デバイスの位置情報設定がOFF
            msg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020088");
        }

        if (permission != 1)
        {
            // アプリの位置情報権限が未許可
            if (msg != string.Empty)
            {
                msg += Environment.NewLine;
            }
            msg += localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020030");
        }
        return msg;
    }

    /// <summary>
    /// ポップアップの「はい」押下時の処理を取得します。
    /// </summary>
    private Action GetProcessYesBtn(int permission)
    {
        Action yesAction = null;
        if (permission != 1)
        {
            yesAction = DialogOkSettingScreen;
        }
        return yesAction;
    }

    /// <summary>
    /// プッシュ通知を許可する処理
    /// </summary>
    public async Task OnAllowPushNotificationProcessing()
    {
        // If the consent flag is not yet "1", it is saved and the basic-setting API is sent.
        // CheckNotificationSettings then runs from the API callback with comment 020029. Otherwise
        // the OS permission is checked directly with no leading message.
        if (!CheckQrNotice())
        {
            UpdateQeUseNotification();
        }
        else
        {
            await CheckNotificationSettings(string.Empty);
        }
    }

    /// <summary>
    /// 閉じるボタン共通処理
    /// </summary>
    private void CloseBtnProcessing()
    {
        // Every close resets the refusal counter to 0. DoNotAskAgain mirrors the checkbox state at
        // that moment.
        UserFiles.SetPreferenceData(KEY_DONOTASKAGAINCNT, 0);
        if (_entScreenData.IsCheckedNextNotShow)
        {
            UserFiles.SetPreferenceData(KEY_DONOTASKAGAIN, true);
        }
        else
        {
            UserFiles.SetPreferenceData(KEY_DONOTASKAGAIN, false);
        }
        // Records this screen as the transition parent before leaving it.
        SetDtcIfdataCloseBtn();
    }

    /// <summary>
    /// プッシュ通知設定済み時の処理
    /// </summary>
    private void DialogOkSetPushNotification()
    {
        // Marks push as configured and attempts registration. Registration happens only if auto
        // check-in is also configured.
        DisableBtnPushNotification(_entScreenData);
        EntScreenData = _entScreenData;
        SetPushNotificationAndSetGeoFence();
    }

    /// <summary>
    /// アプリ設定画面を表示します。
    /// </summary>
    private void DialogOkSettingScreen()
    {
        DependencyService.Get<IDevicePermission>().GotoApplicationDetailsSettings();
    }

    /// <summary>
    /// デバイスの位置情報設定とバックグラウンド位置情報権限を確認する
    /// </summary>
    private bool CheckLocationSetting()
    {
        var isEnableLocInfo = CheckDeviceLocationInfo();
        // On non-Android platforms CheckDeviceLocationInfo is always true, so only background
        // permission decides the result there.
        var isAllowedBackground = DependencyService.Get<ILocationPermission>().AllowedBackgroundLocationPermission();
        return isEnableLocInfo & isAllowedBackground;
    }

    /// <summary>
    /// プッシュ通知の許諾フラグを確認します。
    /// </summary>
    public bool CheckQrNotice()
    {
        var isNotice = false;
        // True only for exactly "1". Any other value, including "0", counts as not yet consented.
        if (localDataStore.GetDataStore<DtaBaifst>().QrnoticeFlg.Equals("1"))
        {
            isNotice = true;
        }
        return isNotice;
    }

    /// <summary>
    /// プッシュ通知の許諾を更新し、基本設定を送信します。
    /// </summary>
    public void UpdateQeUseNotification()
    {
        // Saved before the store is modified. DialogResult rolls the store back when a
        // data-recovery code comes back from the error dialog.
        localDataStore.BackupDataStore();
        // Must be read before SetDtabaifsstdata, which fills UpdateTime from the server date when
        // it is empty. Reading afterwards would send PUT even on the first registration.
        var isFirstRegistration = string.IsNullOrEmpty(localDataStore.GetDataStore<DtaBaifst>().UpdateTime);

        SetDtabaifsstdata();
        SetDtcIfdataParam();
        if (isFirstRegistration)
        {
            _modelInstance.CallApiBasicSettingPost(CallBackBasicSettingProcessing);
        }
        else
        {
            _modelInstance.CallApiBasicSettingPut(CallBackBasicSettingProcessing);
        }
    }

    /// <summary>
    /// 対象の往復区分に乗車券情報があるか判定します。
    /// </summary>
    /// <param name="ofukuKbn">往復区分</param>
    private bool IsTicketInformation(string ofukuKbn)
    {
        var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
        var outbound = dtaNadtil.Reservations?.FirstOrDefault(x => x.OfukuKbn == "1");
        // A leg counts as having tickets only if it exists and its Tickets array is non-null and
        // non-empty.
        var hasOutboundTickets = (outbound?.Tickets?.Length ?? 0) > 0;
        if (ofukuKbn == "1")
        {
            // The outbound leg ("1") depends only on its own tickets.
            return hasOutboundTickets;
        }

        var inbound = dtaNadtil.Reservations?.FirstOrDefault(x => x.OfukuKbn == "2");
        var hasInboundTickets = (inbound?.Tickets?.Length ?? 0) > 0;
        if (!hasOutboundTickets)
        {
            // Any other leg value uses its own (inbound) tickets when the outbound leg has none.
            return hasInboundTickets;
        }

        // 往線の乗車券種別が「1」の場合は復線の乗車券情報で判定
        if (outbound?.Tickets?.FirstOrDefault()?.JoushaKenSbt == "1")
        {
            // When the first outbound ticket has type "1", the inbound leg again depends on its
            // own tickets. Otherwise it counts as ticketed even with no inbound tickets, because
            // SetPushNotificationAndSetGeoFence may substitute the outbound tickets.
            return hasInboundTickets;
        }
        return true;
    }

    /// <summary>
    /// 自動チェックイン機能クリック時
    /// </summary>
    public async Task OnAutoCheckInClicked()
    {
        // Captured at click time and kept in a field, because AutoCheckInBtnProcess may run later
        // from the permission callback.
        _useLocationFlg = CheckDeviceLocationInfo();

        //アプリ 位置情報使用権限取得
        CheckLocationPermission();

        // CheckLocationPermission is async void and is not awaited, so this handler returns
        // without waiting for the permission flow or any popup.
        await Task.Delay(1);
    }

    /// <summary>
    /// 自動チェックインを利用する
    /// </summary>
    private async void CheckLocationPermission()
    {
        var result = SubFunction.CheckLocationPermission();
        // Result 0 (not yet decided) triggers the OS permission request. Any other result is
        // passed straight to AutoCheckInBtnProcess, where only 1 counts as allowed.
        if (result == 0) // 未設定
        {
            // The permission request is dispatched to the UI thread, and its outcome arrives in
            // LocationPermissionResult.
            Application.Current.Dispatcher.Dispatch(() =>
            {
                DependencyService.Get<ILocationPermission>().RequestLocationPermission(LocationPermissionResult);
            });
        }
        else
        {
            await AutoCheckInBtnProcess(result);
        }

    }

    /// <summary>
    /// デバイスの位置情報設定を確認する
    /// </summary>
    private bool CheckDeviceLocationInfo()
    {
        // Defaults to true, so platforms other than Android are treated as having location
        // services on.
        bool isEnableLocInfo = true;

        if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            isEnableLocInfo = DependencyService.Get<ILocationPermission>().IsLocationServiceEnabled(); // デバイスの位置情報設定
        }
        return isEnableLocInfo;
    }

    /// <summary>
    /// プッシュ通知を許可する
    /// </summary>
    public async Task OnAllowPushNotificationClicked()
    {
        await OnAllowPushNotificationProcessing();
    }

    /// <summary>
    /// 次回以降は表示しない
    /// </summary>
    public async Task OnNextNotShowClicked()
    {
        // チェック毎に反転
        _entScreenData.IsCheckedNextNotShow = !_entScreenData.IsCheckedNextNotShow;
        // The checkbox value is only held on the entity until CloseBtnProcessing stores it as a
        // preference.
        EntScreenData = _entScreenData;
        await Task.Delay(1);
    }

    /// <summary>
    /// 閉じるボタン押下処理
    /// </summary>
    private async Task OnCloseClicked()
    {
        // 閉じるボタン共通処理を実行
        CloseBtnProcessing();
        // 以下、通常処理通り
        await navigationService.PopPageAsync(true, true);
        // After this page is popped, the QR ticket screen is opened through a modal view change.
        await navigationService.NavigateChangeModalViewAsync<ShowQRTicketPageViewModel>();
    }

    /// <summary>
    /// 自動チェックイン利用時に設定する位置情報とプッシュ通知について
    /// </summary>
    public async Task OnLinkSelfCheckinAutoClicked()
    {
        var urlSettingInfo = localDataStore.GetDataStore<UrlSetting>();
        // The null-conditional yields null when no URL entry exists for the key, and that value is
        // passed to the browser call unchanged.
        var url = urlSettingInfo.GetUrlSettingData("DSAJS173-611-IF-SelfCheckinAuto")?.Url;
        await navigationService.ExecuteLaunchExternalBrowserAsync(url);
    }

    /// <summary>
    /// 自動チェックイン利用時に設定する位置情報とプッシュ通知について
    /// </summary>
    public async Task OnLinkLocationPermissionClicked()
    {
        var urlSettingInfo = localDataStore.GetDataStore<UrlSetting>();
        var url = urlSettingInfo.GetUrlSettingData("DSAJS173-611-IF-LocationPermission")?.Url;
        await navigationService.ExecuteLaunchExternalBrowserAsync(url);
    }

    /// <summary>
    /// 共通ダイアログからの復帰
    /// </summary>
    /// <param name="aPos">選択位置</param>
    public override void DialogResult(int aPos)
    {
        // データリカバリ付きの共通ポップアップから「戻る」で戻ってきた場合
        // または、「データリカバリ_戻る」の通信エラー時のポップアップ表示で「閉じる」が押下された場合
        if (aPos == CODE_DATA_RECOVERY_HOME || aPos == CODE_DATA_RECOVERY_CLOSE)
        {
            // RollBackするのはデータリカバリあり
            localDataStore.RollBackDataStore(); // DataStoreロールバック(SVDATE,運輸局情報,案内所情報,実績送信失敗リトライ回数以外)

            // The home code becomes base position 1 and the close code becomes 4. Both codes roll
            // the data store back first.
            if (aPos == CODE_DATA_RECOVERY_HOME)
            {
                aPos = 1;   // ホーム画面に戻る
            }
            else
            {
                aPos = 4;   // 遷移なし(ポップアップを閉じる)
            }
        }

        if (aPos == 1)
        {
            // 復元は、地方会社スクリーンOBIに戻るの一回前のスクリーンまで戻しています。
            // 以下の処理はチケット表示画面、チケット表示(QR)画面　を通らず、遷移を行っているため、
            // 地方会社スクリーンOBIに戻る画面は戻らず、ホーム画面に戻ることができない
            // バックキーで遷移できる画面を削除しています。
            navigationService.PopPageAsync(false, false);
            // Two pages are removed in all, without animation, before the base handles position 1.
            navigationService.PopPageAsync(false, false);
        }

        base.DialogResult(aPos);
    }

    /// <summary>
    /// ModelBaseClosedの処理を実装。
    /// </summary>
    /// <remarks>リソースの破棄を行います</remarks>
    public override void Dispose()
    {
        // After Dispose, _entScreenData is null, so any handler that still runs would find no
        // screen data.
        _modelInstance?.Dispose();

        base.ClearProperty(_entScreenData);
        _entScreenData = null;

        base.Dispose();
    }

    #region DTC メソッド

    /// <summary>
    /// 「プッシュ通知を許可する」ボタン押下時のDTC操作ログをセットします
    /// </summary>
    public void SetDtcIfdataParam()
    {
        // Replaces any previous OperationLog in DtcIfdata with a single entry for the
        // push-notification button, stamped with local time to milliseconds.
        var localDtcIfData = localDataStore.GetDataStore<DtcIfdata>();
        var operationLog = new OperationLog
        {
            StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"),    // localDatetime
            ScreenName = "DSAJS611",  // DSAJS611
            PrevScreenName = localDataStore.GetDataStore<DtaScrStt>().TransitionParent,    // 遷移親スクリーン名 QR表示画面
            NextScreenName = "DSAJS611", // 遷移先スクリーン名
            OperationName = OP_NAME_PUSH_BTN, // プッシュ通知を許可するボタン押下
            Param01 = BTN_NAME_PUSH_NOTIFICATION, // プッシュ通知を許可する
        };
        localDtcIfData.OperationLog = operationLog;
        localDataStore.SetDataStore(localDtcIfData);
    }

    /// <summary>
    /// 改札チェックインしたことをDTCのために保持します
    /// </summary>
    public void SetDtcIfdataCheckin(string pnrRef, NADtilReservation reservation)
    {
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        // The station row is the first whose Ekcd contains the departure code as a substring, not
        // an exact match.
        var informationEki = localDataBase.GetDataTable<Appekekiqrinfo>().Find(x => x.Ekcd.Contains(reservation.DepartEkiCd));
        var param = new
        {
            targetDateTime = reservation.DateTimeOfUse,
            eklongitude = informationEki.Eklongitude,
            eklatitude = informationEki.Eklatitude,
            ekradiusgeofence = informationEki.Ekradiusgeofence,
            pnrRef = pnrRef,
            ekCd = reservation.DepartEkiCd,
            identificationid = string.Concat(pnrRef, reservation.DepartEkiCd, reservation.DateTimeOfUse)
        };
        var json = SerializeObject(param);
        ConsoleLog.WriteLineOsv("3-25","var json = JsonConvert.SerializeObject(param) json = " + json);
        // The JSON is stored in DtaScrStt.Parameter, where ClearDtcIfdataParameter later sets it
        // back to null.
        dtaScrStt.Parameter = json;
        localDataStore.SetDataStore(dtaScrStt);
    }

    /// <summary>
    /// 改札チェックインしたDTCのための保持をクリアします
    /// </summary>
    public void ClearDtcIfdataParameter()
    {
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        dtaScrStt.Parameter = null;
        localDataStore.SetDataStore(dtaScrStt);
    }

    /// <summary>
    /// 閉じるボタンを押した地点を更新します。
    /// </summary>
    public void SetDtcIfdataCloseBtn()
    {
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        // The same value as ViewModelScreenId.
        dtaScrStt.TransitionParent = "DSAJS611-008";
        localDataStore.SetDataStore(dtaScrStt);
    }

    #endregion

    #region データ挿入データストア

    /// <summary>QR許諾画面で許諾するデータ更新
    /// </summary>
    public void SetDtabaifsstdata()
    {
        var dtaBaifst = localDataStore.GetDataStore<DtaBaifst>(); // 予約データ

        // プッシュ通知の許諾フラグに「1」を設定する。
        dtaBaifst.QrnoticeFlg = "1";

        // プッシュ通知の許諾フラグ更新日時が未設定の場合、SV日付を設定する
        if (string.IsNullOrEmpty(dtaBaifst.UpdateTime))
        {
            var svdate = localDataStore.GetDataStore<DtaSVDate>();
            var svDateTime = svdate.SvDate;
            dtaBaifst.UpdateTime = svDateTime;
        }

        // Joins the non-empty OtokyuNo fields in order, OtokyuNo first, then OtokyuNo1 through
        // OtokyuNo5. For example, "A" in OtokyuNo and "B" in OtokyuNo2 give "AB", which is hashed.
        // If all fields are empty, the sign becomes an empty string.
        var sb = new StringBuilder();
        if (!string.IsNullOrEmpty(dtaBaifst.OtokyuNo))
            sb.Append(dtaBaifst.OtokyuNo);
        if (!string.IsNullOrEmpty(dtaBaifst.OtokyuNo1))
            sb.Append(dtaBaifst.OtokyuNo1);
        if (!string.IsNullOrEmpty(dtaBaifst.OtokyuNo2))
            sb.Append(dtaBaifst.OtokyuNo2);
        if (!string.IsNullOrEmpty(dtaBaifst.OtokyuNo3))
            sb.Append(dtaBaifst.OtokyuNo3);
        if (!string.IsNullOrEmpty(dtaBaifst.OtokyuNo4))
            sb.Append(dtaBaifst.OtokyuNo4);
        if (!string.IsNullOrEmpty(dtaBaifst.OtokyuNo5))
            sb.Append(dtaBaifst.OtokyuNo5);
        dtaBaifst.OtokyuNosSign = string.IsNullOrEmpty(sb.ToString()) ? string.Empty : Functions.EncryptHash(sb.ToString());
        localDataStore.SetDataStore(dtaBaifst);
    }

    /// <summary>リードモニタリング情報 登録
    /// </summary>
    /// <param name="pnrRef"></param>
    /// <param name="reservation"></param>
    /// <param name="nADtilTickets"></param>
    /// <param name="dateTimeOfUse"></param>
    public void SetCheckInOutManage(string pnrRef, NADtilReservation reservation, NADtilTicket[] nADtilTickets, string dateTimeOfUse)
    {
        // The end time is 04:59:59 on the day after the first ticket's ValidTo. A ticket valid
        // through day D gives a notification end on day D+1 at 04:59:59, written as
        // yyyyMMddHHmmss.
        var expirationDate = Functions.StringToDateTime(nADtilTickets[0].ValidTo, null); // 有効期限(ローカル時刻)
        expirationDate = expirationDate.AddDays(1);
        var testEndDate = new DateTime(expirationDate.Year, expirationDate.Month, expirationDate.Day, 4, 59, 59);
        var strEndDate = testEndDate.ToString("yyyyMMddHHmmss");

        var checkinoutmanage = new Checkinoutmanage
        {
            Pnrref = pnrRef,  // 予約番号
            Ekcd = reservation.DepartEkiCd,   // 駅コード
            Hckbn = DEPARTURE_CLASS,   // 発着種別
            Date = reservation.DateTimeOfUse, // 時刻
            ArmDate = string.Empty, // 通知日時
            Enddate = strEndDate,     // 通知終了時刻
            Title = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("LocalPushNotificationTitle"), //タイトル
            Message = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020046"), //メッセージ
            GeofenceFlg = "0", // 通知有無区分
            Identificationid = string.Concat(pnrRef, reservation.DepartEkiCd, DEPARTURE_CLASS)
        };
        // Wrapped in a one-row list for SetDataTable. Each leg that gets a geofence writes its own
        // row through a separate call.
        var checkinoutmanageList = new List<Checkinoutmanage>() { checkinoutmanage };
        localDataBase.SetDataTable(checkinoutmanageList);
    }

    #endregion
}
