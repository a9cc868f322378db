/*
 * Drives a screen that proposes a nearby station for a QR ticket boarding or alighting, and on Yes
 * runs the self check-in/out through SubFunction. InitializeAsync creates the model and resolves
 * the geolocation controller, so it must run before InitialProcessingStartAsync. Startup then runs
 * the model's business initialization, checks location permission, gets the current location and
 * starts location monitoring. It builds a filtered list of surrounding stations into DtaChkSta,
 * and the first entry decides whether this screen or the station-select screen is shown. Callbacks
 * given to the model and to SubFunction call ViewModelSelfEvent with an event name that the
 * constructor maps to an EVT_ handler, while location callbacks hop onto the UI dispatcher
 * instead. State is shared through localDataStore entries and the _locationErrFlg field.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    /// <summary>
    /// 確認駅候補ページビュー
    /// </summary>
    public class QRConfirmStationSuggestionPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// 位置情報エラーフラグ
        /// </summary>
        private Boolean _locationErrFlg = false;

        /// <summary>
        /// いいえボタン押下時のパラメータ名
        /// </summary>
        private const string EVENT_PARAMETER_BTN_NO = "BtnNo";

        /// <summary>
        /// はいボタン押下時のパラメータ名
        /// </summary>
        private const string EVENT_PARAMETER_BTN_YES = "BtnYes";

        /// <summary>
        /// 他の駅を選ぶボタン押下時のパラメータ名
        /// </summary>
        private const string EVENT_PARAMETER_BTN_DIFFERENT = "BtnDifferent";

        /// <summary>
        /// はいボタン押下時の操作ログの操作名
        /// </summary>
        private const string OPE_YES_BTN_CLICKED = "はいボタン押下";

        /// <summary>
        /// 画面パターン：BizCom処理の初期化処理の戻り値パラメータ
        /// </summary>
        private const string EVENT_PARAM_CALL_BUSINESS_INITIALIZATION = "EVT_CallBackAi006Process";

        /// <summary>
        /// 画面パターン：BizCom処理の初期化処理の戻り値パラメータ
        /// </summary>
        private const string EVENT_PARAM_CALL_BUSINESS_MOVINGSPEED = "EVT_CallBackGetMovingSpeedProcess";

        /// <summary>
        /// 画面パターン：BizCom処理連続チェックイン戻り値
        /// </summary>
        private const string EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT = "EVT_CallBackWebCheckInOutProcess";

        /// <summary>
        /// 画面パターン：BizCom処理連続API戻り値
        /// </summary>
        private const string EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT_CONTINUOUS = "EVT_CallBackWebCheckInOutContinuousProcess";

        /// <summary>
        /// 画面パターン：BizCom処理連続API戻り値エラー
        /// </summary>
        private const string EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT_ERROR = "EVT_CallBackWebCheckInOutErrorProcess";

        /// <summary>
        /// ビジネスエラー記載ボタン決定ボタンの文言
        /// </summary>
        private const string COM_BTN_STR_DSAJS611 = "QRチケット表示画面に戻る";

        /// <summary>
        /// ビジネスエラー記載ボタン決定ボタンの戻り値
        /// </summary>
        public const int CODE_BACK_TO_BACK_DSAJS611 = 611;

        /// <summary>
        /// 乗車
        /// </summary>
        public const string DISP_STR_RIDE = "乗車";

        /// <summary>
        /// 降車
        /// </summary>
        public const string DISP_STR_GETOFF = "降車";

        /// <summary>
        /// 出発経路区分：出発
        /// </summary>
        private const string DEPARTURE_CLASS = "0";

        /// <summary>
        /// 出発経路区分：到着
        /// </summary>
        private const string ARRIVAL_CLASS = "1";

        /// <summary>
        /// QR駅詳細画面データ画面データ
        /// </summary>
        private QRConfirmStationSuggestionPageEntity _entScreenData = new QRConfirmStationSuggestionPageEntity();

        /// <summary>
        /// 画面データ画面データ取得・設定
        /// </summary>
        public QRConfirmStationSuggestionPageEntity EntScreenData
        {
            // Returns the same instance that ShowScreenItem mutates in place.
            get
            {
                return _entScreenData;
            }
            set
            {
                _entScreenData = value;
                OnPropertyChanged(nameof(EntScreenData));
            }
        }

        /// <summary>
        /// モデルクラス
        /// </summary>
        private QRConfirmStationSuggestionPageModel _modelInstance =
            null;

        /// <summary>
        /// 位置情報サービスインスタンス用プロパティ
        /// </summary>
        private IGeolocationController _geolocation;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="navigationService">ナビゲーションサービスと契約するもの</param>
        public QRConfirmStationSuggestionPageViewModel(INavigationService navigationService) :
            base(navigationService, true)
        {
            // This id is also passed to the model in InitializeAsync and checked against
            // DtaScrStt.TransitionParent values of the same screen family.
            ViewModelScreenId = "DSAJS611-001";

            // Each event name is tied to a handler here, so the name-only callbacks
            // (CallBackBusinessInitializationProcessing, CallBackGetMovingSpeed,
            // WebCheckInOutCallback and the rest) can reach their EVT_ method; an unregistered
            // name would leave that step with no handler.
            AddCommandFunctionTable(EVENT_PARAM_CALL_BUSINESS_INITIALIZATION, EVT_CallBackAi006Process);
            AddCommandFunctionTable(EVENT_PARAM_CALL_BUSINESS_MOVINGSPEED, EVT_CallBackGetMovingSpeedProcess);
            AddCommandFunctionTable(
                EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT,
                EVT_CallBackWebCheckInOutProcess);
            AddCommandFunctionTable(
               EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT_CONTINUOUS,
               EVT_CallBackWebCheckInOutContinuousProcess);
            AddCommandFunctionTable(
               EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT_ERROR,
               EVT_CallBackWebCheckInOutErrorProcess);

            // Button parameters are registered separately and wrapped by ExecButtonFunction, so
            // the view's button command parameter strings must match these constants.
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_NO, ExecButtonFunction(No_Clicked));
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_YES, ExecButtonFunction(Yes_Clicked));
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_DIFFERENT, ExecButtonFunction(Different_Clicked));
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="navigationData">
        /// 前遷移画面から引き渡される引数
        /// </param>
        /// <returns></returns>
        public override Task InitializeAsync(object navigationData)
        {
            // モデルクラスにビューモデルインスタンスを渡し、生成する
            _modelInstance = new QRConfirmStationSuggestionPageModel(
                this,
                ViewModelScreenId);

            // Resolved here and used by almost every later step; any method that touches
            // _geolocation relies on InitializeAsync having run first.
            _geolocation = navigationService.GetService<IGeolocationController>();

            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// 初期処理開始メソッド
        /// </summary>
        /// <returns></returns>
        public override Task InitialProcessingStartAsync()
        {
            // 遷移元が同画面からの場合は業務共通処理を行わない
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // When the previous screen was DSAJS611-002, the stored DtaChkSta is reused and only
            // the labels are redrawn, so no permission check, location request or station search
            // happens again.
            if (dtaScrStt.TransitionParent.Equals("DSAJS611-002"))
            {

                // 画面項目制御
                ShowScreenItem(_entScreenData);
                // Reassigning the same object triggers OnPropertyChanged so the bindings pick up
                // the text set by ShowScreenItem.
                EntScreenData = _entScreenData;

                // 画面描画処理完了通知処理
                InitializeCommunicationCompleted(false, false);
            }
            else
            {
                // 業務共通処理
                _modelInstance.BusinessInitializationProcessing(CallBackBusinessInitializationProcessing);
            }

            // Runs on both branches, right after the business initialization has been started, not
            // after it finishes.
            PerformanceMeasurementDebugWriteLine();

            return base.InitialProcessingStartAsync();
        }

        /// <summary>
        /// 業務エラー処理
        /// </summary>
        /// <param name="aWebApiErrorCode">APIエラーコード
        /// </param>
        /// <param name="aApiKey">APIキー
        /// </param>
        protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, String aApiKey)
        {
            // Defaults used by the AI-520 branches: an empty button text and code 4. Only AI-006
            // replaces them.
            String _strLoc010 = string.Empty;
            int _intCode = 0004;

            // Monitoring stopped here is started again in DialogResult when the user takes the
            // CODE_BACK_TO_BACK_DSAJS611 button.
            if (SubFunction.CheckStopLocationMonitoring(localDataBase))
            {
                // 登録画面から遷移してきた場合、位置情報監視を停止する
                _geolocation.StopMonitorLocationSelfCheckInOut();
            }

            // Each error code is handled specially only for the listed API keys; every other code
            // or key combination falls through to the base class handler.
            switch (aWebApiErrorCode)
            {
                case -101:
                    // サーバーエラー
                    switch (aApiKey)
                    {
                        // Only AI-006 passes CODE_BACK_TO_BACK_DSAJS611, the value that
                        // DialogResult checks for its rollback branch.
                        case "AI-006":
                            _strLoc010 = COM_BTN_STR_DSAJS611;
                            _intCode = CODE_BACK_TO_BACK_DSAJS611;
                            BusinessErrornDialog_TimeOut(_strLoc010, "ホーム画面に戻る", _intCode, 1);
                            break;
                        case "AI-520":
                            // Same dialog as AI-006, but with the empty text and code 4 defaults,
                            // so a result from it reaches the else branch of DialogResult.
                            BusinessErrornDialog_TimeOut(_strLoc010, "ホーム画面に戻る", _intCode, 1);
                            break;
                        default:
                            // Other APIs returning -101 get the common handling.
                            base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                            break;
                    }
                    break;
                // For -1, -91 and -92 only AI-520 gets a dedicated dialog, each with the same
                // defaults and home button text.
                case -1:
                    if ("AI-520".Equals(aApiKey))
                    {
                        // 他社券ルーティングAPIJR券参照サービスエラー
                        BusinessErrornDialog_JRTicketServiceError(_strLoc010, "ホーム画面に戻る", _intCode, 1);
                    }
                    else
                    {
                        // Non-AI-520 keys keep the base behaviour.
                        base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    }
                    break;
                case -91:
                    if ("AI-520".Equals(aApiKey))
                    {
                        // 高負荷
                        BusinessErrornDialog_HighLoad(_strLoc010, "ホーム画面に戻る", _intCode, 1);
                    }
                    else
                    {
                        // Same fallback as the -1 case.
                        base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    }
                    break;
                case -92:
                    // 高負荷エラー
                    if ("AI-520".Equals(aApiKey))
                    {
                        // The high-load error dialog used for -92, as opposed to the high-load
                        // dialog used for -91.
                        BusinessErrornDialog_HighLoadError(_strLoc010, "ホーム画面に戻る", _intCode, 1);
                    }
                    else
                    {
                        // Same fallback as the -1 case.
                        base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    }
                    break;
                default:
                    // Any other code goes to the base handler regardless of the API key.
                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    break;
            }
        }

        /// <summary>
        /// 業務共通処理からの戻り値を受けて画面パターンへ分岐
        /// </summary>
        /// <returns></returns>
        private void CallBackBusinessInitializationProcessing()
        {
            // The model calls this once business initialization is done. Routing through the event
            // table runs EVT_CallBackAi006Process as a registered handler.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BUSINESS_INITIALIZATION);
        }

        /// <summary>
        /// AI-006WEB入退チェック判定API
        /// </summary>
        private async Task EVT_CallBackAi006Process()
        {
            // Three outcomes are handled: 0 asks the user for permission, 1 requests the current
            // location directly, and any other value leaves this screen for the reminder screen.
            int ret = SubFunction.CheckLocationPermission();

            if(ret == 0){
                // 端末における位置情報取得の許諾と同様になるようmapsアプリ経由で端末の許諾選択肢プロンプトを表示する
                Application.Current.Dispatcher.Dispatch(() =>
                {
                    // The prompt is opened on the UI thread, and its answer arrives in
                    // CallbackRequestLocationPermission.
                    DependencyService.Get<ILocationPermission>().RequestLocationPermission(CallbackRequestLocationPermission);
                });
            }
            else if (ret == 1)
            {
                // A pending location request is cancelled first so that only this request calls
                // CallBackGetLocationInitialization.
                _geolocation.CancelCurrentLocation();
                _geolocation.GetCurrentLocation(CallBackGetLocationInitialization);
                // Getlastlocationが正常に動作しないため0.001秒待機
                await Task.Delay(1);
            }
            else
            {
                // 前処理継続不可
                SetDtaScrstt();
                // This screen is popped first and the reminder screen is then pushed as a modal;
                // the same pair recurs on every exit below.
                await navigationService.PopPageAsync(true, false);
                await navigationService.NavigateModalPageAsync<QRReminderPageViewModel>(true);
            }
        }

        /// <summary>
        /// 現在地情報修得完了時コールバック関数
        /// </summary>
        private void CallBackGetLocationInitialization()
        {
            // The location callback can arrive off the UI thread, so the follow-up check and
            // navigation are dispatched to it.
            Application.Current.Dispatcher.Dispatch(async () =>
            {
                await CheckPrepareForLocation();
            });
        }

        /// <summary>
        /// 現在地情報修得完了時コールバック関数
        /// </summary>
        private void CallBackGetLocationSelfCheckInOut()
        {
            // Same dispatching as CallBackGetLocationInitialization, but for the Yes flow started
            // in YesButtonProcess.
            Application.Current.Dispatcher.Dispatch(async () =>
            {
                await SelfCheckInOut();
            });
        }


        /// <summary>
        /// 今の地点を取得できるか
        /// </summary>
        private async Task CheckPrepareForLocation()
        {
            // 現在地が監視範囲内の中での外でないか
            if (CheckLocationStatus())
            {
                // 前処理継続不可
                SetDtaScrstt();
                await navigationService.PopPageAsync(true, false);
                await navigationService.NavigateModalPageAsync<QRReminderPageViewModel>(true);
                return;
            }
            // Reached only when permission is granted and the controller reports StatsNone.
            GetStationInfo();
        }

        /// <summary>
        /// 端末許諾確認コールバック関数
        /// </summary>
        private void CallbackRequestLocationPermission(LocationPermissionStatus obj)
        {
            // 端末における位置情報取得の許諾が得られなかった場合のリターン値は"denied"
            // プロンプト表示箇所はGRAD_PF側、判定箇所はBizCom側となっており、"denied"であれば位置取得不可と認識する
            if (obj == LocationPermissionStatus.PERMISSION_AUTHORIZED)
            {
                // 許諾が得られた場合
                // そこから、別スレッドで位置情報の監視を開始して、位置が取得できたときにBizComへ渡す。
                _geolocation.CancelCurrentLocation();
                // Same cancel-then-request pair as the ret == 1 branch of
                // EVT_CallBackAi006Process.
                _geolocation.GetCurrentLocation(CallBackGetLocationInitialization);
            }
            else
            {
                // 許諾が得られなかった場合
                SetDtaScrstt();
                // Any status other than PERMISSION_AUTHORIZED leads to the reminder screen, as
                // when CheckLocationPermission returns a value other than 0 or 1.
                navigationService.PopPageAsync(true, false);
                navigationService.NavigateModalPageAsync<QRReminderPageViewModel>(true);
            }
        }

        /// <summary>
        /// 周辺駅取得
        /// </summary>
        private void CallBackGetMovingSpeed()
        {
            // Runs EVT_CallBackGetMovingSpeedProcess through the event table, right after
            // monitoring starts in GetStationInfo.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BUSINESS_MOVINGSPEED);
        }

        /// <summary>
        /// 周辺駅取得
        /// </summary>
        private async Task EVT_CallBackGetMovingSpeedProcess()
        {
            // Only stations that passed the use-date and master filters in
            // GetSurroundingStatinonInfoList are returned.
            List<Appekekiqrinfo> surroundingStationList = await GetSurroundingStatinonInfoList();

            // An empty result (for example, when no station's master row has Riyoukanoukubun 3 or
            // 4) sends the user to the reminder screen.
            if (surroundingStationList == null || surroundingStationList.Count <= 0)
            {
                // 申請者駅がない場合
                // トップに戻る
                SetDtaScrstt();
                await navigationService.PopPageAsync(true, false);
                await navigationService.NavigateModalPageAsync<QRReminderPageViewModel>(true);
                return;
            }

            // 周辺駅情報をセットする
            SetDtaChksta(surroundingStationList);

            // 申請者駅がある
            if (surroundingStationList[0].Ekflself == "1")
            {
                ShowScreenItem(_entScreenData);
                EntScreenData = _entScreenData;
                // Ends the initial drawing; this path and the DSAJS611-002 path are the only ones
                // that show this screen.
                InitializeCommunicationCompleted(false, false);
            }
            else
            {
                SetDtaScrstt();
                await navigationService.PopPageAsync(true, false);
                await navigationService.NavigateModalPageAsync<QRSelectStationPageViewModel>(true);
            }

            // Skipped when the empty-list branch returns early.
            PerformanceMeasurementDebugWriteLine();
        }

        /// <summary>
        /// チェックイン処理
        /// </summary>
        private void WebCheckInOutCallback()
        {
            // Passed to SubFunction by SelfCheckInOut; routes to EVT_CallBackWebCheckInOutProcess.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT);
        }

        /// <summary>
        /// チェックイン処理
        /// </summary>
        private async Task EVT_CallBackWebCheckInOutProcess()
        {
            // These reads happen after the first self check-in/out call has completed.
            var dtaQrTicketDeviceInfo = localDataStore.GetDataStore<DtaQrTicketDeviceInfo>();
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            var dtaChkSta = localDataStore.GetDataStore<DtaChkSta>();

            // 正常処理時DBクリア
            CleanCheckInOutDBAndCancelNotification();

            // マルチ券種対応 往路の降車駅を参照するように変更
            NADtilReservation reservation = dtaNadtil.Reservations
                .FirstOrDefault(v => v.OfukuKbn == dtaQrTicketDeviceInfo.RoundTripType);

            // Min throws on an empty sequence, so QrNinshoKanri must hold at least one row here;
            // the same applies in YesButtonProcess.
            int jininNobtil = dtaNadtil.QrNinshoKanri.Min(v => v.JininNo);

            QrNinshoKanri qrNinshoKanri = dtaNadtil.QrNinshoKanri
                .Where(v => v.OfukuKbn == dtaQrTicketDeviceInfo.RoundTripType)
                .Where(v => v.KoteiSbt == 3)
                .Where(v => v.JininNo == jininNobtil).FirstOrDefault();
            if (qrNinshoKanri != null && qrNinshoKanri.NyuStatus == "00")
            {
                // Only the first QrNinshoKanri row with the lowest JininNo, a matching
                // RoundTripType and KoteiSbt 3 is checked. A null row or reservation goes to the completion screen.
                // YesButtonProcess guards the null row as well.
                if (reservation != null && reservation.ArrivalEkiCd == dtaChkSta.SurroundEkiInfos[(int)dtaChkSta.SurroundEkiSelectIndex].EkiCd)
                {
                    // 自動入退場処理
                    SetDtcIfdataOpeLog();

                            // Stays an empty Location when the status check fails, and that empty
                            // value is what SubFunction then receives.
                            Microsoft.Maui.Devices.Sensors.Location geoLocation = new Microsoft.Maui.Devices.Sensors.Location();

                    // When the check passes, the flag keeps whatever value SelfCheckInOut left in
                    // it.
                    if (!CheckLocationStatus())
                    {
                        // A null last-known location is replaced by an empty Location below, so
                        // SubFunction never receives null.
                        geoLocation = await _geolocation.GetLastKnownLocation;

                        if (geoLocation == null)
                        {
                            geoLocation = new Microsoft.Maui.Devices.Sensors.Location();
                        }
                    }
                    else
                    {
                        _locationErrFlg = true;
                    }

                    // A second self check-in/out runs with ContinuousWebCheckInOutCallback and
                    // true as the last argument, where SelfCheckInOut passes false.
                    _modelInstance.DoShowPopUpActivityIndicator();
                    SubFunction.BizComParts66_SelfCheckInOutProcess(geoLocation ,
                    _modelInstance,
                    ContinuousWebCheckInOutCallback,
                    _locationErrFlg, true);
                    // The completion navigation is left to
                    // EVT_CallBackWebCheckInOutContinuousProcess when this second call finishes.
                    return;
                }
            }

            // QR処理完了画面へ遷移
            SetDtaScrstt();
            await navigationService.PopPageAsync(true, false);
            // Reached when the status is not "00", when no row or reservation matches, or when the
            // reservation's arrival station differs from the selected one.
            await navigationService.NavigateModalPageAsync<QRProcessCompletePageViewModel>(true);
        }

        /// <summary>
        /// チェックイン処理
        /// </summary>
        private void ContinuousWebCheckInOutCallback()
        {
            // Completion callback of the second, continuous call started in
            // EVT_CallBackWebCheckInOutProcess.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT_CONTINUOUS);
        }

        /// <summary>
        /// チェックイン処理
        /// </summary>
        private async Task EVT_CallBackWebCheckInOutContinuousProcess()
        {
            // 正常処理時DBクリア
            CleanCheckInOutDBAndCancelNotification();

            // QR処理完了画面へ遷移
            SetDtaScrstt();
            await navigationService.PopPageAsync(true, false);
            // Notifications are cancelled again here because DtaWebCheckinOut may have changed
            // after the second call.
            await navigationService.NavigateModalPageAsync<QRProcessCompletePageViewModel>(true);
            return;
        }

        /// <summary>
        /// チェックイン処理
        /// </summary>
        private void WebCheckInOutErrorCallback()
        {
            // Registered on the model in SelfCheckInOut through SetErrorCallBack before the first
            // call.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BUSINESS_WEBCHECKINOUT_ERROR);
        }
        /// <summary>
        /// チェックイン処理
        /// </summary>
        private async Task EVT_CallBackWebCheckInOutErrorProcess()
        {
            // QRエラー画面へ遷移
            SetDtaScrstt();
            // Both the first and the continuous call end here on error, because the error callback
            // stays set on the model.
            await navigationService.PopPageAsync(true, false);
            await navigationService.NavigateModalPageAsync<QRErrorPageViewModel>(true);
        }

        /// <summary>
        /// はい処理
        /// </summary>
        private async Task YesButtonProcess()
        {
            // The activity indicator is shown before the checks, so it is already visible if the
            // flow leaves for the reminder screen.
            _modelInstance.DoShowPopUpActivityIndicator();

            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            var dtaChkSta = localDataStore.GetDataStore<DtaChkSta>();
            var deviceInfo = localDataStore.GetDataStore<DtaQrTicketDeviceInfo>();

            // Picks the lowest JininNo across all rows, then the first row with that number, the
            // device's RoundTripType and KoteiSbt 3.
            int minJininNo = dtaNadtil.QrNinshoKanri.Min(v => v.JininNo);
            QrNinshoKanri qrNinshoKanri = dtaNadtil.QrNinshoKanri
                .Where(v => v.OfukuKbn == deviceInfo.RoundTripType)
                .Where(v => v.KoteiSbt == 3)
                .Where(v => v.JininNo == minJininNo)
                .FirstOrDefault();

            // QR入退場ステータスが「00:入退場登録済み※チェックアウト未完了の場合」
            // (NULLの場合はDB問い合わせ未完了のため入退場登録済みではない)
            if (qrNinshoKanri != null && qrNinshoKanri.NyuStatus == "00")
            {
                // 以下のいずれかを満たすか判定
                // ・使用済みフラグがONの場合=Trueを戻り値とする

                NADtilReservation reservation = dtaNadtil.Reservations
                    .Where(v => v.OfukuKbn == deviceInfo.RoundTripType)
                    .FirstOrDefault();

                // A null UsedTicketFlg counts as false.
                bool usedTicketFlgCheck = dtaNadtil.UsedTicketFlg.HasValue && dtaNadtil.UsedTicketFlg.GetValueOrDefault();

                // Either a used ticket or a reservation whose arrival station equals the selected
                // surrounding station leads to the reminder-using-ticket screen. Example: with
                // UsedTicketFlg null and arrival code equal to the selected EkiCd, the second test
                // alone sends the user there.
                if (usedTicketFlgCheck || (reservation != null && reservation.ArrivalEkiCd == dtaChkSta.SurroundEkiInfos[(int)dtaChkSta.SurroundEkiSelectIndex].EkiCd))
                {
                    SetDtaScrstt();
                    await navigationService.PopPageAsync(true, false);
                    await navigationService.NavigateModalPageAsync<QRReminderUsingTicketPageViewModel>(true);
                    return;
                }
            }

            // The operation log is written here and again in SelfCheckInOut; each call replaces
            // the DtcIfdata stored by the last one.
            SetDtcIfdataOpeLog();

            // 現在地を取得するため一度リセット
            _geolocation.CancelCurrentLocation();
            // The check-in/out itself continues in SelfCheckInOut once this location request calls
            // CallBackGetLocationSelfCheckInOut.
            _geolocation.GetCurrentLocation(CallBackGetLocationSelfCheckInOut);
            
        }

        /// <summary>
        /// 入退場
        /// </summary>
        private async Task SelfCheckInOut()
        {
            // 位置情報がエラーであれば他社禁止フラグをTrueにしフェールオーバし、setLocationの項目は空文字でパラメータにセットする
            Boolean bBlFlg = CheckLocationStatus();

            // Cleared on every run, so a location error from an earlier attempt is not carried
            // over.
            _locationErrFlg = false;

            // 他社印刷禁止フラグが「新幹線」または、位置情報取得エラーの場合のみアラートを出す
            if (bBlFlg)
            {
                // Read only when the location check fails.
                DtaWebCheckinOut dtaWebCheckinOut = localDataStore.GetDataStore<DtaWebCheckinOut>();

                // 処理種別が改札入場時
                if (dtaWebCheckinOut.ShoriShubetsu == "01")
                {
                    // QRエラー画面へ遷移
                    SetDtaScrstt();
                    await navigationService.PopPageAsync(true, false);
                    await navigationService.NavigateModalPageAsync<QRErrorPageViewModel>(true);
                    return;
                }

                // Tells SubFunction that no usable location is supplied.
                _locationErrFlg = true;
            }

            // 自動入退場処理
            SetDtcIfdataOpeLog();

            // チェックイン処理用のエラーコールバックをセット
            _modelInstance.SetErrorCallBack(WebCheckInOutErrorCallback);

            // Stays an empty Location when the location check failed.
            Microsoft.Maui.Devices.Sensors.Location geoLocation = new Microsoft.Maui.Devices.Sensors.Location();

            if (!bBlFlg)
            {
                // Read only when the status check passes; a null result is replaced below.
                geoLocation = await _geolocation.GetLastKnownLocation;

                if (geoLocation == null)
                {
                    geoLocation = new Microsoft.Maui.Devices.Sensors.Location();
                }
            }

            // Completion goes to WebCheckInOutCallback, and errors go to the callback set on the
            // model just above.
            SubFunction.BizComParts66_SelfCheckInOutProcess(geoLocation ,
                _modelInstance,
                WebCheckInOutCallback,
                _locationErrFlg, false);
        }

        /// <summary>
        /// 画面項目制御
        /// </summary>
        /// <param name="entity">
        /// QR駅詳細画面データ画面データ
        /// </param>
        private void ShowScreenItem(QRConfirmStationSuggestionPageEntity entity)
        {
            // 駅名
            var dtaChkSta = localDataStore.GetDataStore<DtaChkSta>();

            // 乗車・降車文言
            var dtaWebCheckinOut = localDataStore.GetDataStore<DtaWebCheckinOut>();

            // "01" shows the boarding label; every other processing type, including null, shows
            // the alighting label.
            if (dtaWebCheckinOut.ShoriShubetsu == "01")
            {
                entity.EntranceExitText = DISP_STR_RIDE;
            }
            else
            {
                entity.EntranceExitText = DISP_STR_GETOFF;
            }

            // Requires SurroundEkiSelectIndex to be inside SurroundEkiInfos. SetDtaChksta always
            // sets it to 0 with at least one element, and the DSAJS611-002 path reuses whatever is
            // stored.
            entity.StationNameText = dtaChkSta.SurroundEkiInfos[(int)dtaChkSta.SurroundEkiSelectIndex].StationName;

            // Logs the proposed station name; this is null when the master had no usable row for
            // the code.
            ConsoleLog.WriteLine("[DSAJS611-001] 処理駅候補駅:" + entity.StationNameText);
        }

        /// <summary>
        /// 現在地が監視範囲内
        /// </summary>
        /// <returns></returns>
        private Boolean CheckLocationStatus()
        {
            // Background permission is checked first; without it the result is true regardless of
            // the controller status.
            if (!DependencyService.Get<ILocationPermission>().AllowedBackgroundLocationPermission())
            {
                // プロンプト拒否時はTrueを戻り値とする
                return true;
            }

            // Any status other than StatsNone is treated as a location error.
            if (_geolocation.EStatus != GeolocationController.EStatusType.StatsNone)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 位置情報監視メソッドを起動する
        /// </summary>
        private void GetStationInfo()
        {
            // Monitoring must be running before CallBackGetMovingSpeed, since the station search
            // reads the last known location.
            _geolocation.StartMonitorLocationSelfCheckInOut();
            CallBackGetMovingSpeed();
        }

        /// <summary>
        /// 商品区分をもとに表示すべき周辺駅リスト返却する
        /// </summary>
        private async Task<List<Appekekiqrinfo>> GetSurroundingStatinonInfoList()
        {
            // The first list holds the controller's raw candidates; the second holds only those
            // that pass both filters below.
            List<Appekekiqrinfo> surroundingStationList = new();
            List<Appekekiqrinfo> surroundingStationListFT = new();

            var dtaWebCheckin = localDataStore.GetDataStore<DtaWebCheckinOut>();
            // A missing location becomes an empty Location rather than null before it is handed to
            // GetQrInfoCheckList.
            Microsoft.Maui.Devices.Sensors.Location geoLocation = await _geolocation.GetLastKnownLocation;

            if (geoLocation == null)
            {
                geoLocation = new Microsoft.Maui.Devices.Sensors.Location();
            }


            // Boarding ("01") requests the list with argument 0; every other processing type uses
            // 1.
            if (dtaWebCheckin.ShoriShubetsu.Equals("01"))
            {
                surroundingStationList = _geolocation.GetQrInfoCheckList(geoLocation, 0);
            }
            else
            {
                surroundingStationList = _geolocation.GetQrInfoCheckList(geoLocation, 1);
            }

            // SV管理マスタから取得
            string sVDate = localDataStore.GetDataStore<DtaSVDate>()?.SvDate;
            // Loaded once and reused for every candidate in the loop.
            List<Appekekimst> appekekimstList = localDataBase.GetDataTable<Appekekimst>();

            foreach (Appekekiqrinfo iqrInfo in surroundingStationList)
            {
                // Usedate is padded with six zeros and compared as a string with the server date.
                // An entry that sorts after it is skipped, and a null server date makes CompareTo
                // return a positive value, so every entry is skipped.
                string tmp = iqrInfo.Usedate + "000000";

                if (tmp.CompareTo(sVDate) > 0)
                {
                    continue;
                }

                // A candidate is kept only if the master has a row with the same station code and
                // Riyoukanoukubun "3" or "4".
                IEnumerable<Appekekimst> checkArr =
                    appekekimstList.Where(v => v.Ekcd == iqrInfo.Ekcd).Where(v => v.Riyoukanoukubun == "3"
                    || v.Riyoukanoukubun == "4");

                if (checkArr != null && checkArr.Count() != 0)
                {
                    surroundingStationListFT.Add(iqrInfo);
                }
            }

            // The order of the controller's list is kept, which matters because the first entry's
            // Ekflself decides the next screen.
            return surroundingStationListFT;
        }

        /// <summary>
        /// 正常処理時DBクリア
        /// </summary>
        private void CleanCheckInOutDBAndCancelNotification()
        {
            // 通知キャンセル
            DtaWebCheckinOut dtaWebCheckinOut = localDataStore.GetDataStore<DtaWebCheckinOut>();
            // The notification to cancel is chosen by processing type and trip direction. "01"
            // uses the reservation's departure station with "0", "02" uses its arrival station
            // with "1", and RoundTripType "1" or "2" selects the reservation by OfukuKbn. A
            // missing reservation passes a null station code.
            DtaQrTicketDeviceInfo deviceInfo = localDataStore.GetDataStore<DtaQrTicketDeviceInfo>();

            // スプレッド通知通知トークンの取り消し
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // 処理種別
            if (dtaWebCheckinOut.ShoriShubetsu == "01")
            {
                // 乗車の場合
                if (deviceInfo.RoundTripType == "1")
                {
                    // 往路
                    Functions.CancelOneNotification(
                        navigationService,
                        dtaNadtil.PnrRef,
                        dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1")?.DepartEkiCd,
                        "0");
                }
                else if (deviceInfo.RoundTripType == "2")
                {
                    // 復路
                    Functions.CancelOneNotification(
                        navigationService,
                        dtaNadtil.PnrRef,
                        dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "2")?.DepartEkiCd,
                        "0");
                }
            }
            else if (dtaWebCheckinOut.ShoriShubetsu == "02")
            {
                // 降車の場合
                if (deviceInfo.RoundTripType == "1")
                {
                    // 往路
                    Functions.CancelOneNotification(
                        navigationService,
                        dtaNadtil.PnrRef,
                        dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1")?.ArrivalEkiCd,
                        "1");
                }
                else if (deviceInfo.RoundTripType == "2")
                {
                    // 復路
                    Functions.CancelOneNotification(
                        navigationService,
                        dtaNadtil.PnrRef,
                        dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "2")?.ArrivalEkiCd,
                        "1");
                }
            }
            else
            {
                // Processing types other than "01" and "02" cancel nothing.
                ConsoleLog.WriteLine("CleanCheckInOutDBAndCancelNotification : no processing");
            }
        }

        /// <summary>
        /// いいえボタン押下処理
        /// </summary>
        private async Task No_Clicked()
        {
            // QR駅詳細画面へ戻る
            SetDtaScrstt();
            // Returns to the previous screen without opening a modal.
            await navigationService.PopPageAsync(true, true);
        }

        /// <summary>
        /// はいボタン押下処理
        /// </summary>
        private async Task Yes_Clicked()
        {
            // All Yes logic is in YesButtonProcess.
            await YesButtonProcess();
        }

        /// <summary>
        /// 他の駅を選ぶボタン押下処理
        /// </summary>
        private async Task Different_Clicked()
        {
            // QR駅選択画面へ
            SetDtaScrstt();

            // Same pop-then-modal pattern as the other exits, after DtaScrStt has been marked.
            await navigationService.PopPageAsync(true, false);

            await navigationService.NavigateModalPageAsync<QRSelectStationPageViewModel>(true);
        }

        /// <summary>
        /// ビジネスエラーダイアログのコールバック関数
        /// </summary>
        /// <param name="aPos">ボタンの戻り値</param>
        public override void DialogResult(int aPos)
        {

            // The rollback, restarting of monitoring and single pop apply only to the AI-006 error
            // dialog code; any other result pops twice to reach the top screen.
            if (aPos == CODE_BACK_TO_BACK_DSAJS611)
            {
                // DB更新前の状態へロールバック
                localDataStore.RollBackDataStore();

                // 登録画面から遷移してきた場合、位置情報監視を開始する
                _geolocation.StartMonitorLocationSelfCheckInOut();

                // QRチケット閲覧画面閲覧画面へ戻る
                navigationService.PopPageAsync(false, true);
            }
            else
            {
                // QR駅詳細画面の戻り値を入れる
                navigationService.PopPageAsync(false, false);
                // トップ画面へ戻る
                navigationService.PopPageAsync(false, false);
            }

            // The base handling runs after either branch's navigation has been started.
            base.DialogResult(aPos);
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        public override void Dispose()
        {
            // The model is disposed first, then the screen entity is cleared, and both fields are
            // set to null before the base dispose.
            _modelInstance?.Dispose();
            _modelInstance = null;

            ClearProperty(_entScreenData);
            _entScreenData = null;

            base.Dispose();
        }

        /// <summary>
        /// 自動入退場処理操作ログ出力
        /// </summary>
        public void SetDtcIfdataOpeLog()
        {
            // The screen names and the Yes operation name are fixed, so the automatic check-in/out
            // path logs the same operation as the Yes button.
            OperationLog operationLog = new()
            {
                ScreenName = "DSAJS611-001",
                NextScreenName = "DSAJS611-003",
                OperationName = OPE_YES_BTN_CLICKED,
            };
            DtcIfdata dtcIfdata = new()
            {
                OperationLog = operationLog
            };

            // Stores a new DtcIfdata, replacing any earlier one.
            localDataStore.SetDataStore(dtcIfdata);
        }

        /// <summary>
        /// 前画面データストア設定
        /// </summary>
        private void SetDtaScrstt()
        {
            // Called before every navigation away from this screen except in DialogResult, so the
            // next screen sees DSAJS611-001 as its parent.
            DtaScrStt dtaScrstt = localDataStore.GetDataStore<DtaScrStt>();
            dtaScrstt.TransitionParent = "DSAJS611-001";
            localDataStore.SetDataStore<DtaScrStt>(dtaScrstt);
        }

        /// <summary>
        /// 周辺駅情報データ設定
        /// </summary>
        private void SetDtaChksta(List<Appekekiqrinfo> ekiList)
        {
            // The store is reset with an empty DtaChkSta first, and then overwritten below.
            localDataStore.SetDataStore(new DtaChkSta());
            List<Appekekimst> ekiMst = localDataBase.GetDataTable<Appekekimst>();

            List<SurroundEkiInfo> surroundEkiInfoList = new List<SurroundEkiInfo>();

            foreach (Appekekiqrinfo eki in ekiList)
            {
                SurroundEkiInfo surroundEkiInfo = new SurroundEkiInfo();
                // The fields are copied one by one from the QR info row; only StationName comes
                // from the master.
                surroundEkiInfo.EkiCd = eki.Ekcd;
                surroundEkiInfo.SelfFlg = eki.Ekflself;
                surroundEkiInfo.Longitude = eki.Eklongitude;
                surroundEkiInfo.Latitude = eki.Eklatitude;
                surroundEkiInfo.EkiCdTempReplaceFlg = eki.Ekfltempreplace;
                surroundEkiInfo.EkiCdTempReplace = eki.Ekcdtempreplace;

                IEnumerable<Appekekimst> find =
                    ekiMst.Where(v => v.Ekcd == eki.Ekcd).Where(v => v.Riyoukanoukubun == "3"
                    || v.Riyoukanoukubun == "4");
                // The first master row with a matching code and Riyoukanoukubun 3 or 4 gives the
                // trimmed name; without one, StationName is null.
                surroundEkiInfo.StationName = find?.FirstOrDefault()?.Eknk?.Trim();

                surroundEkiInfoList.Add(surroundEkiInfo);
            }

            // The selection always starts at the first station, which is the one ShowScreenItem
            // displays.
            DtaChkSta dtaChkSta = new DtaChkSta()
            {
                SurroundEkiSelectIndex = 0,
                SurroundEkiInfos = new SurroundEkiInfo[0],
            };
            // The array follows the order of ekiList, so index 0 is the first surrounding station.
            dtaChkSta.SurroundEkiInfos = surroundEkiInfoList.ToArray();

            localDataStore.SetDataStore<DtaChkSta>(dtaChkSta);
        }
    }
}
