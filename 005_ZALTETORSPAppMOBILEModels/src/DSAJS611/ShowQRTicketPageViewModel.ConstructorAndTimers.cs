/*
 * Shows a QR ticket screen that counts time for outbound and return QR codes, decides when each
 * code has expired or needs refreshing, and re-enables the reload button after a set wait. The
 * constructor fills command tables that map event keys to button handlers, API callbacks and
 * self-raised events. InitializeAsync then creates the model that runs the server calls.
 * Per-direction tick counters feed GetQrCodeTime, whose state either updates the on-screen time or
 * raises a self event that re-fetches data. _entScreenData is changed in place and then assigned
 * back through EntScreenData to refresh the bindings.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Networking;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.DeviceControl;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Timer;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using static ZALTETOR.SPApp.MOBILE.Common.Base.ViewModelBase;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTD;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    public partial class ShowQRTicketPageViewModel : BusinessViewModel
    {

        #region 定義

        /// <summary>
        /// 画面遷移先画面名（DSAJS611の遷移先ごとに定義する）
        /// </summary>
        private readonly string[] DSAJS611_TransitionDestinationScreenName = new string[] {
            "DSAJS611",
            "DSAJS611",
            "DSAJS611",
            "DSAJS611",
            "DSAJS611",
            "DSAJS262",
            "DSAJS611-001"
        };

        /// <summary>
        /// 操作名（DSAJS611のOperationIDごとに定義する）
        /// </summary>
        private readonly string[] DSAJS611_OperationName = new string[] {
            "リロードボタン押下",
            "QRコード更新タイマーイベント",
            "フォアグラウンドに移動",
            "プッシュ通知を許可するボタン押下",
            "セルフチェックイン・アウト画面から戻る",
            "QRチケット詳細画面遷移ボタン押下",
            "セルフチェックイン・アウトボタン押下",
        };

        /// <summary>
        /// ボタン名（DSAJS611のOperationIDごとに定義する）
        /// </summary>
        private readonly string[] DSAJS611_ButtonName = new string[] {
            "リロード",
            "タイマーイベント",
            "フォアグラウンドに移動",
            "プッシュ通知を許可する",
            "セルフチェックイン・アウトから戻る",
            "詳細画面・お連れ様のQRチケット",
            "自動改札機のない駅または、改札機にQRリーダが設置されていない駅から{0}の場合",
        };

        private readonly uint TICKET_UNUSED_OURO = 1;

        private readonly uint TICKET_UNUSED_FUKURO = 2;

        /// <summary>
        /// 往路QRコードを表示する状態
        /// </summary>
        private readonly string SHOW_OUTWARD_QR = "1";

        /// <summary>
        /// 復路QRコードを表示する状態
        /// </summary>
        private readonly string SHOW_RETURN_QR = "2";

        /// <summary>
        /// 往復QRコードを表示する状態
        /// </summary>
        private readonly string SHOW_ROUND_TRIP_QR = "3";

        /// <summary>
        /// QRコード非表示状態
        /// </summary>
        private readonly string NOT_SHOW_QR = "4";

        //----------変数定義開始

        private bool[] _isAi428 = Enumerable.Repeat(true, 2).ToArray();

        /// <summary>
        /// Each outbound tick adds one to the outbound counter, and GetQrCodeTime reads that
        /// counter as seconds. QrTimerEventProcess stops this timer once the outbound state becomes
        /// "1".
        /// </summary>
        private readonly TimerController _qrCodeOutboundTimer = new TimerController(5);

        /// <summary>
        /// Return-trip counterpart of the outbound timer, stopped by QrTimerEventProcess when the
        /// return state becomes "1".
        /// </summary>
        private readonly TimerController _qrCodeReturnTimer = new TimerController(5);

        /// <summary>
        /// Set up and started in ReloadBtnProcess; ReloadBtnTimerEvent stops it once the configured
        /// wait has passed.
        /// </summary>
        private readonly TimerController _reloadBtnTimer = new TimerController(5);

        /// <summary>
        /// Backing data for the bound screen; handlers change this instance directly and then
        /// assign it through EntScreenData.
        /// </summary>
        private ShowQRTicketPageEntity _entScreenData = new ShowQRTicketPageEntity();

        //----------変数定義終了
        #endregion //定義

        #region プロパティ

        /// <summary>
        /// 画面データ
        /// </summary>
        public ShowQRTicketPageEntity EntScreenData
        {
            get { return _entScreenData; }

            set
            {
                _entScreenData = value;
                // Raised even when the same instance is assigned back, which is how in-place edits
                // by the timer and button handlers reach the screen.
                OnPropertyChanged(nameof(EntScreenData));
            }
        }

        /// <summary>
        /// QR券種ガイドコマンド
        /// </summary>
        public ICommand BtnQrTicketGuideCommand { get; private set; }
        #endregion //プロパティ

        #region public関数
        /// <summary>
        /// Each key is registered with its handler here. The reload, self check-in, detail and link
        /// actions are wrapped in ExecButtonFunction, while close and the two tab handlers are
        /// registered directly.
        /// </summary>
        public ShowQRTicketPageViewModel(INavigationService navigationService) : base(navigationService, true)
        {
            // Set before InitializeAsync runs, which passes this id to the model.
            ViewModelScreenId = "DSAJS611";

            //ボタン押下イベント追加
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_CLOSE, CloseBtn_Clicked);
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_OUTBOUND_TAB, OutboundTab_Clicked);
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_RETURN_TAB, ReturnTripTab_Clicked);
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_RELOAD, ExecButtonFunction(ReloadBtn_Clicked));
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_SELF_CHECKIN, ExecButtonFunction(SelfCheckInOutBtn_Clicked));
            AddCommandFunctionTable(EVENT_PARAMETER_BTN_DETAIL, ExecButtonFunction(QRDetailBtn_Clicked));
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_LINK, ExecButtonFunction(LinkBtn_Clicked));

            //コールバック関数追加
            AddCommandFunctionTable(EVT_CALLBACK_PURCHASE_HISTORY_LIST_PROCESS, EVT_CallBackPurchaseHistoryListProcess);
            // Reservation-detail callbacks come in one variant per trigger (normal, timer, return
            // from check-in/out, retry), so each path can go on differently after the same API.
            AddCommandFunctionTable(EVT_CALLBACK_GET_RESERVATION_DETAILS_PROCESS, EVT_CallBackGetReservationDetailsProcess);
            AddCommandFunctionTable(EVT_CALLBACK_GET_RESERVATION_DETAILS_PROCESS_TIMER_EVENT, EVT_CallBackGetReservationDetailsProcessTimerEvent);
            AddCommandFunctionTable(EVT_CALLBACK_GET_RESERVATION_DETAILS_PROCESS_FROM_CHECHIN_CHECHOUT, EVT_CallBackGetReservationDetailsProcessFromCheckInOut);
            AddCommandFunctionTable(EVT_CALLBACK_GET_RESERVATION_DETAILS_PROCESS_RETRY, EVT_CallBackGetReservationDetailsProcessRetry);

            // Server business date callbacks, one per entry path: normal, permission display,
            // return from self check-in/out, and resume.
            AddCommandFunctionTable(EVENT_CB_AFTER_SERVER_BUSINESS_DATE, CallBackGetServerBusinessDate);
            AddCommandFunctionTable(EVENT_CB_AFTER_SERVER_BUSINESS_DATE_FROM_PERMISSION, CallBackGetServerBusinessDateFromPermissionDisp);
            AddCommandFunctionTable(EVENT_CB_AFTER_SERVER_BUSINESS_DATE_FROM_CHECKIN_CHECKOUT, CallBackGetServerBusinessDateFromCheckInOut);
            AddCommandFunctionTable(EVENT_CB_AFTER_SERVER_BUSINESS_DATE_ONRESUME, CallBackGetServerBusinessDateOnResume);

            // QR code retrieval callbacks, split by what started the request: normal, permission
            // display, check-in/out return, reload button, timer and resume.
            AddCommandFunctionTable(EVT_CALLBACK_GET_QRCODE_PROCESS, EVT_CallBackGetQrcodeProcess);
            AddCommandFunctionTable(EVT_CALLBACK_GET_QRCODE_PROCESS_PERMISSION_DISP, EVT_CallBackGetQrcodeProcessFromPermissionDisp);
            AddCommandFunctionTable(EVT_CALLBACK_GET_QRCODE_PROCESS_FROM_CHECHIN_CHECHOUT, EVT_CallBackGetQrcodeProcessFromCheckInOut);
            AddCommandFunctionTable(EVT_CALLBACK_GET_QRCODE_PROCESS_RELOAD_BTN, EVT_CallBackGetQrcodeProcessReloadBtn);
            AddCommandFunctionTable(EVT_CALLBACK_GET_QRCODE_PROCESS_TIMER_EVENT, EVT_CallBackGetQrcodeProcessTimerEvent);
            AddCommandFunctionTable(EVT_CALLBACK_GET_QRCODE_PROCESS_ONRESUME, EVT_CallBackGetQrcodeProcessOnResume);

            //ViewModelのイベント定義.
            AddCommandFunctionTable(EVT_CALL_GET_QRCODE_PROCESS, EVT_CallGetQrcodeProcess);
            // CommonQrTimerEvent raises these two self events through ViewModelSelfEvent when a
            // code expires or needs updating.
            AddCommandFunctionTable(EVT_CALL_GET_RESERVATION_DETAILS_PROCESS, EVT_CallGetReservationDetailsProcess);

            //QR券種ガイドボタンクリックイベント定義
            BtnQrTicketGuideCommand = new Microsoft.Maui.Controls.Command(async _ => await LinkBtn_Clicked());
        }

        public override Task InitializeAsync(object navigationData)
        {
            //画面遷移で受け取ったパラメータの処理が完了してから画面ロジックの初期化をしなくてはいけないため、modelのインスタンス化もinitializeで行う
            _modelInstance = new ShowQRTicketPageModel(this, ViewModelScreenId);
            // Resolved from the navigation service here rather than in the constructor, next to
            // the model creation.
            _geolocationController = navigationService.GetService<IGeolocationController>();

            // Called last, so the model and geolocation controller are already assigned when the
            // base initialization runs.
            return base.InitializeAsync(navigationData);
        }

        #endregion //public関数

        #region private関数

        /// <summary>
        /// QRコード表示時間を取得する
        /// </summary>
        /// <param name="ofukuKbn">往復区分</param>
        /// <param name="elapsedTime">取得対象時間からの経過秒数</param>
        /// <param name="dispTime">表示用時間</param>
        /// <returns>QRコード状態 0:無効、1:更新する、2:通常</returns>
        private string GetQrCodeTime(string ofukuKbn, int elapsedTime, out string dispTime)
        {

            // Returns "0" (expired), "1" (needs update) or "2" (normal). If a usable
            // authentication record exists and its UsedStatus is not "20", the method works out
            // the time left. Otherwise it measures the time since the latest gate entry or exit
            // and checks it against a configured interval.
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // Only the record with the lowest JininNo is used. When QrNinshoKanri is null,
            // qrNinsho becomes null and the else branch runs.
            var minJininNo = dtaNadtil.QrNinshoKanri?.Min(v => v.JininNo);
            var qrNinsho = dtaNadtil.QrNinshoKanri?.Where(x => x.OfukuKbn == ofukuKbn && x.KoteiSbt == 3 && x.JininNo == minJininNo).FirstOrDefault();
            var dtaSvDate = localDataStore.GetDataStore<DtaSVDate>();
            // The ticket must match the direction and have SelfFlg set; if there is none,
            // qrValidSpan stays zero and the state becomes "0".
            var ticket = localDataStore.GetDataStore<DtaQrTicketInfo>().QrTicketInfo?.Where(x => x.RoundTripType == ofukuKbn && x.SelfFlg).FirstOrDefault();

            // ベースとなるqr有効時間
            TimeSpan qrValidSpan = new TimeSpan();
            // stateのデフォルトを通常状態とする
            string state = "2";
            // With no matching record, qrValidSpan stays zero in the else branch. Zero is below
            // the threshold of at least one second, so the state stays "2".
            if (qrNinsho != null && qrNinsho.UsedStatus != "20")
            {
                
                if (ticket != null)
                {
                    // A ValidTerm equal to QR_EXPIRY_DATE means the code has no fixed end time, so
                    // a configured number of minutes counted from the timer is used instead.
                    if (ticket.ValidTerm != QR_EXPIRY_DATE)
                    {
                        
                        // AddSeconds applies only to the server date, so remaining = ValidTerm −
                        // (SvDate + elapsed). For example, ValidTerm 10:05:00, SvDate 10:00:00 and
                        // 30 elapsed seconds give 00:04:30.
                        qrValidSpan = Functions.StringToDateTime(ticket.ValidTerm) - Functions.StringToDateTime(dtaSvDate.SvDate)
                            .AddSeconds(elapsedTime);
                    }
                    else
                    {
                        string? validSpan = null;

                        // A missing setting is only logged here, and the fallback below covers it.
                        try
                        {
                            //AppSettingsよりQR有効期限(未対応券種)を取得する。
                            validSpan = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("DynamicQrValidityPeriod");
                        }
                        catch
                        {
                            ConsoleLog.WriteLine("AppSettings does not have DynamicQrValidityPeriod.");
                        }

                        //appSettingのqr有効期限(未対応券種)が設定されず、null, もしくは""のとき、5分を出力値とする
                        if (string.IsNullOrEmpty(validSpan))
                        {
                            validSpan = "5";
                        }

                        // For example, a setting of "5" and 90 elapsed seconds give 5:00 − 1:30 =
                        // 3:30. ClrElapsedTime resets the counter, which restarts this window.
                        qrValidSpan = new TimeSpan(0, Functions.ToInt(validSpan), 0) - new TimeSpan(0, 0, elapsedTime);
                    }

                }
                //QRコード表示時間が0以下なら無効状態とする。
                if (qrValidSpan.CompareTo(TimeSpan.Zero) <= 0)
                {
                    // Exactly zero counts as expired as well, not only negative values.
                    state = "0";

                    // 負の経過時間を防ぐ。
                    if (qrValidSpan.CompareTo(TimeSpan.Zero) < 0)
                    {
                        // Clamped so the displayed time never goes below zero.
                        qrValidSpan = TimeSpan.Zero;
                    }
                }
            }
            else
            {
                //最新の入出場時刻からの経過時間が、AppSettingsの更新状態間隔以上の場合は更新状態とする
                if (qrNinsho != null)
                {
                    // Counts from whichever of entry or exit time is later.
                    string lastGetShiteiTime = GetLatestTime(qrNinsho);
                    // Elapsed since the last gate use = (SvDate + counter seconds) − latest time.
                    // For example, SvDate 10:00:00, counter 60 and a latest time of 09:50:00 give
                    // 00:11:00.
                    qrValidSpan = Functions.StringToDateTime(dtaSvDate.SvDate).AddSeconds(elapsedTime) - Functions.StringToDateTime(lastGetShiteiTime);
                }
                var qrTimeSpan = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("QRTicketDetailsUpdateStatusInterval");
                // The setting is read as HHMM with the seconds fixed at 01, so "0010" becomes
                // 00:10:01. Substring needs at least four characters.
                TimeSpan qrValidTime = TimeSpan.Parse($"{qrTimeSpan.Substring(0, 2)}:{qrTimeSpan.Substring(2, 2)}:01");

                var compare = qrValidSpan.CompareTo(qrValidTime);
                // With "0010", an elapsed 00:10:00 stays "2" and 00:11:00 becomes "1"; the extra
                // second makes the switch happen just after the HH:MM interval.
                if (0 <= compare)
                {
                    state = "1";
                }
            }

            // In the expiry branch this is the time left; in the gate branch it is the time since
            // the last gate use.
            dispTime = qrValidSpan.ToString(QRCODE_TIME_FORMAT);

            return state;
        }


        /// <summary>
        /// 経過時間をクリアする。
        /// </summary>
        private void ClrElapsedTime()
        {
            // Resets the counter only for directions whose ticket uses QR_EXPIRY_DATE, so their
            // configured-minutes window starts again. Tickets with a real ValidTerm keep counting.
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            var minJininNo = dtaNadtil.QrNinshoKanri?.Min(v => v.JininNo);
            var qrNinshoList = dtaNadtil.QrNinshoKanri?.Where(v => v.KoteiSbt == 3 && v.JininNo == minJininNo);
            var ticketList = localDataStore.GetDataStore<DtaQrTicketInfo>().QrTicketInfo?.Where(x => x.SelfFlg);

            // If either list is null, nothing is reset; empty sequences simply skip the loop.
            if (qrNinshoList == null || ticketList == null)
            {
                return;
            }

            foreach (var qrNinsho in qrNinshoList)
            {
                // Records with UsedStatus "20" are left alone, the same condition GetQrCodeTime
                // uses to pick the gate branch.
                if (qrNinsho.UsedStatus != "20")
                {
                    //未対応券種であれば経過時間カウンタをクリア
                    QrTicketInfo? ticket = ticketList.FirstOrDefault(x => x.RoundTripType == qrNinsho.OfukuKbn);
                    if (ticket is not null)
                    {
                        if (ticket.ValidTerm == QR_EXPIRY_DATE)
                        {
                            // OfukuKbn "1" is the outbound counter; any other value resets the
                            // return counter.
                            if (qrNinsho.OfukuKbn == "1")
                            {
                                _qrCodeOutboundTimerCnt = 0;
                            }
                            else
                            {
                                _qrCodeReturnTimerCnt = 0;
                            }
                        }

                    }

                }
            }
        }

        /// <summary>
        /// ユーザー操作時の最新時間を取得する。
        /// QR表示、有効期限確認で使用中。
        /// </summary>
        private string GetLatestTime(QrNinshoKanri qrNinsho)
        {
            // If only one time is set, that one is returned. If both are set, the later one wins
            // by string comparison, with ties going to ShutsujoTime, so both strings must share
            // one sortable format.
            if (string.IsNullOrEmpty(qrNinsho.NyujoTime) && !string.IsNullOrEmpty(qrNinsho.ShutsujoTime))
            {
                return qrNinsho.ShutsujoTime;
            }
            else if (!string.IsNullOrEmpty(qrNinsho.NyujoTime) && string.IsNullOrEmpty(qrNinsho.ShutsujoTime))
            {
                return qrNinsho.NyujoTime;
            }
            else if (qrNinsho.ShutsujoTime.CompareTo(qrNinsho.NyujoTime) >= 0)
            {
                return qrNinsho.ShutsujoTime;
            }
            return qrNinsho.NyujoTime;
        }

        private void SleepProcessing()
        {
            // Not awaited, so the caller returns at once while the screen is hidden on the thread
            // pool.
            _ = Task.Run(async () =>
            {
                await HideScreenProcess(false);
            });
        }

        private void InitializeFromPermissionDisp()
        {
            // Entry used after the permission display; only the server business date request is
            // started, and its callback goes on from there.
            _modelInstance.GetServerBusinessDateProcessing(CallBackGetServerBusinessDateProcessingFromPermissionDisp);
        }

        private void InitialProcessingFromCheckInOut()
        {
            // Both counters restart before the data is fetched again, so the time counted after
            // returning starts from zero.
            _qrCodeOutboundTimerCnt = 0;
            _qrCodeReturnTimerCnt = 0;
            UpdateOperationLog(DSAJS611_ItemTransferID.DSAJS611_ItemTransferID_005);
            _modelInstance.GetServerBusinessDateProcessing(CallBackGetServerBusinessDateProcessingFromSelfCheckInOut);
        }

        private void OnResumeInitialProcessing()
        {
            // Resume works like the check-in/out return: counters are cleared first, then the
            // server business date is fetched.
            _qrCodeOutboundTimerCnt = 0;
            _qrCodeReturnTimerCnt = 0;
            UpdateOperationLog(DSAJS611_ItemTransferID.DSAJS611_ItemTransferID_003);
            _modelInstance.GetServerBusinessDateProcessing(CallBackGetServerBusinessDateProcessingOnResume);
        }

        /// <summary>
        /// 画面遷移時の録画対策処理
        /// </summary>
        private void SetScreenRecordingProtection()
        {
            // 端末情報
            var dvInfo = localDataStore.GetDataStore<DtdDvInfo>();

            // 画面録画を無効にする
            if (dvInfo.DeviceType == "0")
            {
                // With DeviceType "0", recording is blocked outright; other device types are
                // monitored through callbacks instead.
                DependencyService.Get<IScreenRecord>().DisableScreenRecord();
            }
            else
            {
                // 画面録画検知用Callback登録
                DependencyService.Get<IScreenRecord>().SetCapturedChangedCallback(EventScreenRecordingFinished, EventScreenRecordingStarted);

                // 画面録画監視開始
                DependencyService.Get<IScreenRecord>().StartMonitoringRecorde();

                // The matching handler runs right away with the current state, so a recording
                // already under way is handled without waiting for a change.
                if (DependencyService.Get<IScreenRecord>().GetMonitoringRecordeState())
                {
                    EventScreenRecordingStarted();
                }
                else
                {
                    EventScreenRecordingFinished();
                }
            }
        }

        /// <summary>
        /// 画面遷移後の録画対策解除処理
        /// </summary>
        private void CancelScreenRecordingProtection()
        {
            // 端末情報
            var dvInfo = localDataStore.GetDataStore<DtdDvInfo>();

            // 画面録画を有効にする
            if (dvInfo.DeviceType == "0")
            {
                // Undoes SetScreenRecordingProtection along the same DeviceType split.
                DependencyService.Get<IScreenRecord>().EnableScreenRecord();
            }
            else
            {
                // Callbacks are cleared before monitoring ends, so no recording event reaches this
                // view model after it leaves the screen.
                DependencyService.Get<IScreenRecord>().SetCapturedChangedCallback(null, null);

                DependencyService.Get<IScreenRecord>().EndMonitoringRecorde();
            }
        }

        #region タイマー制御関数

        /// <summary>
        /// QRコード更新タイマーイベント
        /// こちらでは往路QRについての処理を行う
        /// </summary>
        /// <param name="args">経過時間</param>
        private void OutboundTimerEvent(TimerEventArgs args)
        {

            // Incremented before use, so the first tick passes one second to GetQrCodeTime.
            _qrCodeOutboundTimerCnt++;
            CommonQrTimerEvent(_qrCodeOutboundTimerCnt, "1");

            return;
        }

        /// <summary>
        /// QRコード更新タイマーイベント
        /// こちらでは復路QRについての処理を行う
        /// </summary>
        /// <param name="args">経過時間</param>

        private void ReturnTimerEvent(TimerEventArgs args)
        {

            // Same flow as the outbound handler, using the return counter and direction "2".
            _qrCodeReturnTimerCnt++;
            CommonQrTimerEvent(_qrCodeReturnTimerCnt, "2");

            return;
        }

        /// <summary>
        /// QRコード更新タイマーイベントでの往復でメソッドを分けているため、その共通の処理をまとめている
        /// </summary>
        /// <param name="timerCnt">カウンタ</param>
        /// <param name="ofukuKbn"> 送信を行う往復区分</param>
        private void CommonQrTimerEvent(int timerCnt, string ofukuKbn)
        {
            // 経過時間を取得
            string state = GetQrCodeTime(ofukuKbn, timerCnt, out string dispTime);

            // States "0" and "1" return early without refreshing the screen, because the self
            // event they raise fetches new data and redraws.
            switch (state)
            {
                //QRコード状態が有効ではない状態の場合
                case "0":
                    UpdateOperationLog(DSAJS611_ItemTransferID.DSAJS611_ItemTransferID_002);
                    base.ViewModelSelfEvent(EVT_CALL_GET_QRCODE_PROCESS);
                    return;
                //QRコード状態が更新状態の場合
                case "1":
                    UpdateOperationLog(DSAJS611_ItemTransferID.DSAJS611_ItemTransferID_002);
                    base.ViewModelSelfEvent(EVT_CALL_GET_RESERVATION_DETAILS_PROCESS);
                    return;
                default:
                    // Only the normal state updates the displayed countdown in place.
                    UpdateDispQrTimeCnt(_entScreenData);
                    break;
            }

            // 画面に反映
            EntScreenData = _entScreenData;

                    
        }

        /// <summary>
        /// QRコード経過時間の再描画処理。
        /// </summary>
        private void QrTimerEventProcess()
        {
            // Redraw path: for each reservation it checks the state with that direction's counter
            // and stops that direction's timer when an update is due.
            foreach (var reservation in localDataStore.GetDataStore<DtaNadtil>().Reservations)
            {
                int qrCodeTimerCnt = reservation.OfukuKbn == "1" ? _qrCodeOutboundTimerCnt : _qrCodeReturnTimerCnt;

                string state = GetQrCodeTime(reservation.OfukuKbn, qrCodeTimerCnt, out _);

                if (state == "1")
                {
                    if (reservation.OfukuKbn == "1")
                    {
                        // Not awaited; the stop finishes in the background while the redraw goes
                        // on.
                        _ = Task.Run(async () =>
                        {
                            await _qrCodeOutboundTimer.StopTimerAsync();
                        });
                    }
                    else
                    {
                        _ = Task.Run(async () =>
                        {
                            await _qrCodeReturnTimer.StopTimerAsync();
                        });
                    }
                }
            }

            // The elapsed display is redrawn for every reservation after all states have been
            // checked.
            UpdateDispElapsedTimeEvent(_entScreenData);

            // 画面に反映
            EntScreenData = _entScreenData;
        }

        /// <summary>
        /// リロードボタン有効化タイマーイベント
        /// </summary>
        /// <param name="args">経過時間</param>
        private void ReloadBtnTimerEvent(TimerEventArgs args)
        {
            _reloadBtnTimerCnt++;
            TimeSpan cnt = new TimeSpan(0, 0, _reloadBtnTimerCnt);
            var qrTimeSpan = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("QRTicketDetailsUpdateButtonInvalidInterval");
            // This setting is read as HHMMSS and needs six characters; for example, "000030" gives
            // 30 seconds, and the button turns on at the 30th tick.
            TimeSpan qrValidTime = TimeSpan.Parse($"{qrTimeSpan.Substring(0, 2)}:{qrTimeSpan.Substring(2, 2)}:{qrTimeSpan.Substring(4, 2)}");

            // Both every list entry and the currently shown reservation are turned on, so each
            // view of the button agrees.
            if (qrValidTime.CompareTo(cnt) <= 0)
            {
                // リロードボタンを押下可能にする
                foreach (ReservationInfo entry in _entScreenData.ReservationInfoList)
                {
                    entry.IsEnableReload = true;
                }
                _entScreenData.DispReservationtInfo.IsEnableReload = true;

                // 画面に反映
                EntScreenData = _entScreenData;

                // タイマーを閉じる
                _reloadBtnTimer.StopTimerAsync();

                // カウンタをクリアする
                _reloadBtnTimerCnt = 0;
            }

        }

        #endregion //タイマー制御関数

        #region ボタン処理

        /// <summary>
        /// HideScreenProcess(true) is also used by the detail button; SleepProcessing and the self
        /// check-in path pass false instead.
        /// </summary>
        private async Task CloseBtnProcess()
        {

            //非表示へ
            await HideScreenProcess(true);

        }

        /// <summary>
        /// セルフチェックイン・アウトボタン押下
        /// </summary>
        private async Task SelfCheckInOutBtnProcess()
        {
            //乗車券/特急券/グリーン券等詳細　QRチケット情報
            SetDtaQrTicketDeviceInfo(_entScreenData);
            // Ticket device info and web check-in data are stored before the screen is hidden, so
            // the check-in/out screen finds them.
            SetDtaWebCheckinout(_entScreenData);

            //セルフチェックイン・アウト画面（DSAJS611-001）へ遷移
            await HideScreenProcess(false);
            // The log is written after the transition, with the screen data passed in.
            UpdateOperationLog(DSAJS611_ItemTransferID.DSAJS611_ItemTransferID_007, _entScreenData);
        }

        /// <summary>
        /// QRチケット詳細画面ボタン押下
        /// QRチケット詳細画面（DSAJS262）へ遷移
        /// </summary>
        private async Task QRDetailBtnProcess()
        {
            // Screen state for the detail transition is set before the screen is hidden.
            SetDtaScrSttTicketDetailsBtn();

            //DSAJS262へ遷移
            await HideScreenProcess(true);

            UpdateOperationLog(DSAJS611_ItemTransferID.DSAJS611_ItemTransferID_006);
        }

        /// <summary>
        /// リロード処理
        /// </summary>
        private async Task ReloadBtnProcess()
        {
            //リロードボタン非活性化タイマースタート
            await _reloadBtnTimer.SetUpTimerAsync(ReloadBtnTimerEvent);
            // The timer is started before the API call, so the wait that sets IsEnableReload back
            // to true counts from the press.
            await _reloadBtnTimer.StartTimerAsync();

            UpdateOperationLog(DSAJS611_ItemTransferID.DSAJS611_ItemTransferID_001);
            // The result goes to the reload-specific callback, apart from the timer and resume QR
            // paths.
            _modelInstance.CallApiGetQrcode(CallBackGetQrcodeProcessReloadBtn);


        }

        #endregion //ボタン処理
        #endregion //private関数
    }
}
