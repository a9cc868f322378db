/*
 * Runs the QR ticket screen's event flow: InitialProcessingStartAsync picks a start path from the
 * stored transition source, and private callbacks carry the work on after model API calls for the
 * business date, the QR list and the reservation details. Four of the QR list callbacks rebuild
 * _entScreenData, publish it through EntScreenData and close the activity indicator.
 * _screenBrithness keeps the brightness read on entry and is written back when the page sleeps,
 * disappears or opens check-in; it is set to null when JudgeShowQrTicket refuses the screen.
 * _screenPage tracks the one capture-prohibited overlay, and two helpers fill DtaRLInfo from
 * stored reservation data.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.DeviceControl;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS262;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Microsoft.Maui.Controls;
using Mopups.Pages;
using Mopups.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{

    /// <summary>
    /// QR乗車券画面ViewModelクラスです。
    /// コード生成 DsaCodeGenerator.dll TodoshindoGyomu
    /// </summary>
    public partial class ShowQRTicketPageViewModel : BusinessViewModel
    {
        #region 画面表示後の処理

        /// <summary>
        /// 画面初期化した時に１度だけ通ります。
        /// </summary>
        /// <returns></returns>
        public override Task InitialProcessingStartAsync()
        {
            // スクリーン輝度の取得
            if (!_screenBrithness.HasValue)
            {
                // The brightness is read only while no value is held, so later passes keep the
                // first reading. OnSleep, OnDisappearing and SelfCheckInOutBtn_Clicked write this
                // value back. The check-in and resume callbacks set it to null when the screen may
                // not be shown, and the next pass through here then reads it again.
                _screenBrithness = DependencyService.Get<IScreenBrightness>().GetScreenBrightness();
            }

            // 遷移元画面が切符画像画面（枚数確認表のQRコードあり）から遷移した場合へ遷移したか確認
            if (localDataStore.GetDataStore<DtaScrStt>().TransitionParent.Equals("DSAJS611-008"))
            {
                // For the "DSAJS611-008" source the business-date initialization is skipped and
                // the screen is set up directly from the permission display path.
                InitializeFromPermissionDisp();
            }
            else
            {
                // 事業共通の初期化処理(営業日取得)を実施して、その後CallBackGetServerBusinessDateProcessingを呼び出す
                _modelInstance.BusinessInitializationProcessing((Action)CallBackGetServerBusinessDateProcessing);
            }

            // Nothing here awaits the initialization callback, so the returned task is the base
            // class's task, and the business-date work continues in the callback.
            return base.InitialProcessingStartAsync();
        }

        #region init 会話式

        /// <summary>
        /// 通常の初回起動処理
        /// </summary>
        /// <returns></returns>
        private async Task CallBackGetServerBusinessDate()
        {
            // 予約情報一覧取得
            GetReservationInfoList();

            // The one-millisecond delay only gives this async method an await point. The call
            // above runs synchronously before it. The same pattern recurs in most callbacks in
            // this file.
            await Task.Delay(1);
        }

        /// <summary>
        /// 適切な切符確認表画面からQRコードボタンを押して遷移した場合の初回起動処理
        /// </summary>
        /// <returns></returns>
        private async Task CallBackGetServerBusinessDateFromPermissionDisp()
        {
            // 切符情報からのQrコードボタンから遷移した場合、初回起動処理を実行
            InitialFirstProcessFromPermissionDisp();

            // Only reached through the permission-display route. The start method itself calls
            // InitializeFromPermissionDisp, not this callback.
            await Task.Delay(1);
        }

        /// <summary>
        /// 入出場画面から遷移した場合の初回起動処理
        /// </summary>
        /// <returns></returns>
        private async Task CallBackGetServerBusinessDateFromCheckInOut()
        {
            // 入出場画面から遷移した場合、初回起動処理を実行
            InitialFirstProcessFromCheckInOut();

            // Counterpart used when the screen is opened from the check-in/out screen. It hands
            // off to InitialFirstProcessFromCheckInOut.
            await Task.Delay(1);
        }

        /// <summary>
        /// レジューム時の事業日取得後の処理
        /// </summary>
        /// <returns></returns>
        private async Task CallBackGetServerBusinessDateOnResume()
        {
            // レジューム時の処理
            OnResumeInitialLatterProcess();

            // Runs the latter half of resume handling once the business date has been fetched
            // again.
            await Task.Delay(1);
        }

        #endregion init 会話式

        #endregion 画面表示後の処理

        #region APIリクエスト

        /// <summary>
        /// 予約情報取得APIを実行
        /// </summary>
        /// <returns></returns>
        private async Task EVT_CallBackPurchaseHistoryListProcess()
        {
            // 予約詳細取得
            GetReservationDetails();

            // Follows the purchase history list step by fetching reservation details.
            await Task.Delay(1);
        }

        /// <summary>
        /// 予約情報取得APIを実行
        /// </summary>
        /// <returns></returns>
        private async Task EVT_CallBackGetReservationDetailsProcess()
        {
            // コールバック内に書き加えることが難しいので、関数を呼び出す　⇒　ShowQRTicketPageViewModelのInitialProcessingStartAsync(初回起動)のGetQrCodeInitialProcessと同等の処理
            await GetQrCodeInitialProcess();

        }

        /// <summary>
        /// 予約情報取得APIを実行
        /// 遷移元画面が入出場画面(DSAJS611-013)
        /// </summary>
        /// <returns></returns>
        private async Task EVT_CallBackGetReservationDetailsProcessFromCheckInOut()
        {
            // 入出場画面から遷移後、QR一覧取得APIで呼び出される処理
            InitialLatterProcessFromCheckInOut();

            // After the check-in/out route has fetched reservation details,
            // InitialLatterProcessFromCheckInOut finishes the screen setup.
            await Task.Delay(1);
        }

        /// <summary>
        /// 予約情報取得APIを実行
        /// タイマーイベント
        /// </summary>
        /// <returns></returns>
        private async Task EVT_CallBackGetReservationDetailsProcessTimerEvent()
        {
            // タイマー発生時のQR一覧取得API成功後処理
            QrTimerEventProcess();

            // Timer route: once reservation details arrive, QrTimerEventProcess updates the QR
            // state.
            await Task.Delay(1);
        }

        /// <summary>
        /// 予約情報取得APIを実行
        /// QR一覧取得⇒予約情報取得の成功した場合の処理
        /// </summary>
        /// <returns></returns>
        private async Task EVT_CallBackGetReservationDetailsProcessRetry()
        {
            // Second half of the retry branch in EVT_CallBackGetQrcodeProcess. When QrNinshoKanri
            // was still null there, the reservation details were fetched first and the auto
            // check-in check runs here instead.
            await CheckAutoCheckIn();
        }

        /// <summary>
        /// QR一覧取得APIを実行
        /// </summary>
        /// <returns></returns>
        private async Task EVT_CallBackGetQrcodeProcess()
        {
            // QR一覧取得API実行後の処理部分
            ClrElapsedTime();

            // 予約情報取ってないなら先にそれを叩いてから自動入場試行
            if (localDataStore.GetDataStore<DtaNadtil>().QrNinshoKanri == null)
            {
                // 予約情報取得
                _modelInstance.CallApiGetReservationDetail((Action)CallBackGetReservationDetailsProcessRetry);
            }
            else
            {
                // QrNinshoKanri is already held, so the auto check-in check runs at once without
                // another reservation-detail request.
                await CheckAutoCheckIn();
            }

            // In the null branch the method returns right after starting the request with
            // CallBackGetReservationDetailsProcessRetry. CheckAutoCheckIn is not run in this call.
            await Task.Delay(1);
        }

        /// <summary>
        /// QR一覧取得APIを実行
        /// </summary>
        /// <returns></returns>
        private async Task EVT_CallBackGetQrcodeProcessFromPermissionDisp()
        {
            // QR一覧取得API成功後の処理部分
            ClrElapsedTime();
            // The permission-display route leaves the rest of its setup, including any indicator
            // handling, to InitialProcessAsync.
            await InitialProcessAsync();
        }

        /// <summary>
        /// QR一覧取得APIを実行
        /// 遷移元画面が入出場画面(DSAJS611-013)
        /// </summary>
        /// <returns></returns>
        private async Task EVT_CallBackGetQrcodeProcessFromCheckInOut()
        {
            // Every QR list callback in this file starts by calling ClrElapsedTime before it
            // touches the display data.
            ClrElapsedTime();

            // When the screen may be shown, three steps run in this order: recording protection,
            // hardware setup, then location monitoring for self check-in/out.
            if (JudgeShowQrTicket())
            {
                // 画面録画の防止
                SetScreenRecordingProtection();

                // 初期処理
                await InitialProcessHardSetting();

                // 位置情報取得開始
                _geolocationController.StartMonitorLocationSelfCheckInOut();
            }
            else
            {
                // Dropping the stored brightness makes the later restore paths skip
                // SetScreenBrightness. It also lets the next InitialProcessingStartAsync take a
                // fresh reading.
                _screenBrithness = null;
            }

            // 表示選択中のオブジェクトを設定
            SetDtaScrStt();

            // 画面表示
            UpdateDispFromCheckInOut(_entScreenData);

            // モデルクラスからビューに変数を受け渡させたら、表示用変数にここで代入する。
            EntScreenData = _entScreenData;

            // インジケータ消去
            _modelInstance.RequestClosePopUpActivityIndicator();
        }

        /// <summary>
        /// QR一覧取得APIを実行
        /// </summary>
        /// <returns></returns>
        private async Task EVT_CallBackGetQrcodeProcessReloadBtn()
        {
            // The reload route only redraws. It does not run JudgeShowQrTicket and does not update
            // DtaScrStt.
            ClrElapsedTime();
            // 画面表示
            UpdateDispReloadBtntAndOnResume(_entScreenData);

            // The same entity instance is assigned back to the bound property after the in-place
            // update, as the other display callbacks do.
            EntScreenData = _entScreenData;
            // インジケータ消去
            _modelInstance.RequestClosePopUpActivityIndicator();

            // The indicator is closed before this delay, so the screen is released as soon as the
            // redraw is done.
            await Task.Delay(1);
        }

        /// <summary>
        /// QR一覧取得APIを実行
        /// </summary>
        /// <returns></returns>
        private async Task EVT_CallBackGetQrcodeProcessOnResume()
        {
            // The resume route matches the check-in/out route step for step, except that the
            // display is refreshed with UpdateDispReloadBtntAndOnResume.
            ClrElapsedTime();

            // QR乗車券画面の表示可否判定
            if (JudgeShowQrTicket())
            {
                // 画面録画の防止
                SetScreenRecordingProtection();

                // 初期処理
                await InitialProcessHardSetting();

                // 位置情報取得開始
                _geolocationController.StartMonitorLocationSelfCheckInOut();
            }
            else
            {
                // As in the check-in/out route, a refused screen leaves no brightness to restore.
                _screenBrithness = null;
            }

            // 表示選択中のオブジェクトを設定
            SetDtaScrStt();

            // 画面表示
            UpdateDispReloadBtntAndOnResume(_entScreenData);

            // The transition source is recorded as DSAJS611 before this redraw, so later screens
            // see this page as their parent.
            EntScreenData = _entScreenData;
            // インジケータ消去
            _modelInstance.RequestClosePopUpActivityIndicator();
        }

        /// <summary>
        /// QR一覧取得APIを実行
        /// </summary>
        /// <returns></returns>
        private async Task EVT_CallBackGetQrcodeProcessTimerEvent()
        {
            // The timer route skips the show check and the transition update and only redraws
            // through UpdateDispExpiredTimerEvent.
            ClrElapsedTime();

            // 画面表示
            UpdateDispExpiredTimerEvent(_entScreenData);

            EntScreenData = _entScreenData;
            // インジケータ消去
            _modelInstance.RequestClosePopUpActivityIndicator();

            await Task.Delay(1);
        }
        #endregion

        #region 録画中・スクリーンショット回避処理
        /// <summary>
        /// 録画中・スクリーンショット回避処理
        /// </summary>
        /// <returns></returns>
        private async Task EVT_CallGetQrcodeProcess()
        {
            // Requests the QR list with the timer-event callback, so the result follows the timer
            // display path.
            _modelInstance.CallApiGetQrcode((Action)CallBackGetQrcodeProcessTimerEvent);

            await Task.Delay(1);
        }

        /// <summary>
        /// 予約情報取得APIを実行
        /// </summary>
        /// <returns></returns>
        private async Task EVT_CallGetReservationDetailsProcess()
        {
            // Requests reservation details with the timer-event callback, so the result goes to
            // QrTimerEventProcess.
            _modelInstance.CallApiGetReservationDetail((Action)CallBackGetReservationDetailsProcessingTimerEvent);

            await Task.Delay(1);
        }
        #endregion

        #region エベント
        /// <summary>
        /// キャプチャ画面開始
        /// </summary>
        protected async void EventScreenRecordingStarted()
        {
            // インジケータが表示されていれば削除
            await _modelInstance.DoClosePopUpActivityIndicatorWithoutLock();

            // The null check stops a second overlay from being pushed if a recording-start event
            // fires while one is already shown.
            if (_screenPage == null)
            {
                // The overlay text is taken from CommentSetting under key "020017".
                _screenPage = new CaptureProhibitedScreenPage(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020017"));
                // The overlay is pushed with animation. Because this handler is async void, its
                // caller does not wait for the push.
                await MopupService.Instance.PushAsync(_screenPage, true);
            }
        }

        /// <summary>
        /// キャプチャ画面終了
        /// </summary>
        protected void EventScreenRecordingFinished()
        {
            // Does nothing when no overlay is held, so an end event without a matching start is
            // harmless.
            if (_screenPage != null)
            {
                // The removal is not awaited. The field is cleared at once, so a new recording
                // start can push a fresh overlay.
                MopupService.Instance.RemovePageAsync(_screenPage, true);
                _screenPage = null;
            }
        }
        #endregion

        #region ボタン制御処理
        /// <summary>
        /// 閉じるボタン
        /// </summary>
        private async Task CloseBtn_Clicked()
        {
            // CloseBtnProcess finishes before location monitoring is stopped and before the modal
            // is popped.
            await CloseBtnProcess();

            // Monitoring is stopped only when SubFunction.CheckStopLocationMonitoring allows it,
            // judged from localDataBase.
            if (SubFunction.CheckStopLocationMonitoring(localDataBase))
            {
                // 位置情報取得終了
                _geolocationController.StopMonitorLocationSelfCheckInOut();
            }
            // Popping the modal closes this screen and returns to the screen that opened it.
            await navigationService.PopModalAsync();
        }

        /// <summary>
        /// 最新情報に更新ボタン
        /// </summary>
        private async Task ReloadBtn_Clicked()
        {
            // Reload is switched off on every list entry and on the displayed entry before
            // ReloadBtnProcess starts. Nothing in this method switches it back on.
            foreach (ReservationInfo temp in _entScreenData.ReservationInfoList)
            {
                temp.IsEnableReload = false;
            }

            // The displayed entry is set on its own as well, in case it is not one of the list
            // instances.
            _entScreenData.DispReservationtInfo.IsEnableReload = false;
            // Assigning the entity again pushes the disabled state to the view before the reload
            // work begins.
            EntScreenData = _entScreenData;

            // The reload work runs only after the buttons are already shown as disabled.
            await ReloadBtnProcess();
        }

        /// <summary>
        /// 往路タブをクリックした場合の処理
        /// </summary>
        private async Task OutboundTab_Clicked()
        {
            // Tapping the tab that is already selected does nothing.
            if (_entScreenData.IsSelectOutboundTab)
            {
                // Leaves without re-selecting the displayed entry.
                return;
            }

            // 往路が選択されたことをバインド変数に伝える
            EntScreenData.IsSelectOutboundTab = true;
            // 往路に合致する予約情報をバインド変数に設定
            EntScreenData.DispReservationtInfo = _entScreenData.ReservationInfoList.FirstOrDefault(x => x.OfukuKbn == "1");

            // OfukuKbn "1" marks the outbound leg. FirstOrDefault gives null when there is no
            // outbound entry, which leaves nothing on display.
            await Task.Delay(1);
        }

        /// <summary>
        /// 復路タブをクリックした場合の処理
        /// </summary>
        private async Task ReturnTripTab_Clicked()
        {
            // Tapping the return tab while it is already selected does nothing.
            if (!_entScreenData.IsSelectOutboundTab)
            {
                // Leaves without re-selecting the displayed entry.
                return;
            }

            // 往路が選択されていないことをバインド変数に伝える
            EntScreenData.IsSelectOutboundTab = false;
            // 復路に合致する予約情報をバインド変数に設定
            EntScreenData.DispReservationtInfo = _entScreenData.ReservationInfoList.FirstOrDefault(x => x.OfukuKbn == "2");

            // OfukuKbn "2" marks the return leg. A missing return entry makes DispReservationtInfo
            // null.
            await Task.Delay(1);
        }

        /// <summary>
        /// チェックイン・チェックアウトボタン
        /// </summary>
        private async Task SelfCheckInOutBtn_Clicked()
        {
            // スクリーンの輝度が変更されている場合は戻す
            if (_screenBrithness != null)
            {
                // Logs the value about to be written back.
                ConsoleLog.WriteLine($"[DSAJS611] SelfCheckInOutBtn_Clicked: SetScreenBrightness {_screenBrithness}");
                // The original brightness is restored before the check-in screen opens, so that
                // screen does not inherit the QR display setting.
                DependencyService.Get<IScreenBrightness>().SetScreenBrightness(_screenBrithness.Value);
            }

            // The button's own work runs first. Then the data store is backed up, and DialogResult
            // rolls it back for CODE_BACK_TO_BACK_DSAJS601.
            await SelfCheckInOutBtnProcess();

            // 確認画面クラスに処理を渡し切り、localDataStoreのデータ初回登録処理、打ち切り直後だけ
            localDataStore.BackupDataStore();
            // QRTicket確認画面表示
            await this.navigationService.NavigateModalPageAsync<QRConfirmStationSuggestionPageViewModel>(true);
        }

        /// <summary>
        /// QR詳細ボタン
        /// </summary>
        private async Task QRDetailBtn_Clicked()
        {
            // 空振り防止
            if (!IsExecuteCommand(nameof(this.QRDetailBtn_Clicked), 3d))
            {
                // Leaves at once when IsExecuteCommand refuses this command name with the value 3.
                return;
            }

            // Location monitoring and the modal pop both wait until QRDetailBtnProcess has
            // finished.
            await QRDetailBtnProcess();

            // Uses the same stop rule as the close button.
            if (SubFunction.CheckStopLocationMonitoring(localDataBase))
            {
                // 位置情報取得終了
                _geolocationController.StopMonitorLocationSelfCheckInOut();
            }
            // This page (pushed on the navigation stack by Home and DSAJS601) is popped before the details
            // view opens, so returning from details does not land back here.
            await navigationService.PopModalAsync();


            // The details view is opened only after this page has been popped.
            await navigationService.NavigateModalViewAsync<QRTicketDetailsPageViewModel>();
        }

        /// <summary>
        /// リンクボタン
        /// </summary>
        private async Task LinkBtn_Clicked()
        {
            // The address stays empty when UrlSetting has no entry for the key, and the empty
            // string is then passed to the browser call.
            string url = string.Empty;
            // URL設定ファイルからデータを取得する。URLを取得する。
            if (localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS262-DSAJS611-IF-QRTicketGate") != null)
            {
                // The same key is looked up a second time to read its Url.
                url = localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS262-DSAJS611-IF-QRTicketGate").Url;
            }

            // 外部ブラウザ呼出
            await navigationService.ExecuteLaunchExternalBrowserAsync(url);
        }

        #endregion ボタン制御処理

        #region 画面制御

        /// <summary>
        /// Brightness restore and SleepProcessing happen only while the page is visible. The base
        /// method always runs.
        /// </summary>
        public override void OnSleep()
        {
            // Logs entry into the sleep handler.
            ConsoleLog.WriteLine("[DSAJS611] OnSleep()");
            if (PageIsVisible)
            {
                // Logs that the visible branch was taken.
                ConsoleLog.WriteLine("[DSAJS611] OnSleep: PageIsVisible is true.");
                // Logs the held brightness, or "null" when none is held.
                ConsoleLog.WriteLine("[DSAJS611] OnSleep: _screenBrithness : " + ((_screenBrithness == null) ? "null" : _screenBrithness.ToString()));
                // A null value means the brightness was never read or was dropped after a refused
                // show check.
                if(_screenBrithness != null)
                {
                    ConsoleLog.WriteLine("[DSAJS611] OnSleep: SetScreenBrightness" + ((_screenBrithness == null) ? "null" : _screenBrithness.ToString()));
                    // Writes the stored value back before the app goes to sleep.
                    DependencyService.Get<IScreenBrightness>().SetScreenBrightness(_screenBrithness.Value);
                }

                // Sleep work for this page runs only while the page is on screen.
                SleepProcessing();
            }
            // The base handler runs whether or not the page was visible.
            base.OnSleep();
        }

        /// <summary>
        /// Unlike OnSleep, this restores brightness without checking PageIsVisible.
        /// </summary>
        public override void OnDisappearing(object sender, EventArgs eventArgs)
        {
            if (_screenBrithness != null)
            {
                ConsoleLog.WriteLine("[DSAJS611] OnDisappearing: SetScreenBrightness" + ((_screenBrithness == null) ? "null" : _screenBrithness.ToString()));
                // Writes the stored value back as the page leaves the screen.
                DependencyService.Get<IScreenBrightness>().SetScreenBrightness(_screenBrithness.Value);
            }
            // HideScreenProcess is queued on the dispatcher, not awaited, so base.OnDisappearing
            // runs without waiting for it.
            Application.Current.Dispatcher.Dispatch(async () =>
            {
                // HideScreenProcess receives true here.
                await HideScreenProcess(true);
            });

            ConsoleLog.WriteLine($"[DSAJS611] {nameof(this.OnDisappearing)}()");
            // The base handler is called last, after the brightness restore and the hide step have
            // been dispatched.
            base.OnDisappearing(sender, eventArgs);
        }

        /// <summary>
        /// Resume work runs only when the page is visible. Otherwise only the log and the base
        /// handler run.
        /// </summary>
        public override void OnResume()
        {
            ConsoleLog.WriteLine("[DSAJS611] OnResume()");

            // A page that is not visible skips OnResumeInitialProcessing.
            if (PageIsVisible)
            {
                ConsoleLog.WriteLine("[DSAJS611] OnResume: PageIsVisible is true.");
                // 初回起動でなく、遷移時にスクリーンの輝度を保持
                OnResumeInitialProcessing();
            }
            // The base handler runs in both cases.
            base.OnResume();
        }

        /// <summary>
        /// 戻る制御はないが、下のコードを記載しないと空戻りしてしまう。
        /// </summary>
        public override void OnFocused()
        {
            // Logs each focus event.
            ConsoleLog.WriteLine("[DSAJS611] OnFocused()");

            // Every focus event reruns the check-in/out initialization, whichever screen the page
            // came back from.
            ScreenTransFromPop();

            // The base handler runs after the check-in/out initialization.
            base.OnFocused();
        }

        #region チェックイン・チェックアウト画面からの処理
        /// <summary>
        /// チェックイン・チェックアウト画面から戻ってきた場合に実行されます。
        /// </summary>
        private void ScreenTransFromPop()
        {
            // Delegates directly to InitialProcessingFromCheckInOut.
            InitialProcessingFromCheckInOut();

            // The explicit return adds nothing beyond ending the method.
            return;
        }
        #endregion

        /// <summary>
        /// ダイアログからの処理データ処理。
        /// コード生成 DsaCodeGenerator.dll TodoshindoGyomu
        /// </summary>
        /// <param name="pos">ポジション。</param>
        public override void DialogResult(int pos)
        {
            // ポップアップページを閉じる
            navigationService.PopPageAsync(false, false);

            // For this code the data store backed up before check-in is restored, and
            // base.DialogResult is skipped. The popup is closed for every code, and that close is
            // not awaited.
            if (pos == CODE_BACK_TO_BACK_DSAJS601)
            {
                // Restores the data store backed up before check-in navigation.
                localDataStore.RollBackDataStore();
                // Skips base.DialogResult for this code.
                return;
            }
            // Every other code goes to the base handling after the popup is closed.
            base.DialogResult(pos);
        }

        #endregion 画面制御

        #region Disposeメソッド

        /// <summary>
        /// The model is disposed and released before the entity is cleared. The base Dispose runs
        /// last.
        /// </summary>
        public override void Dispose()
        {
            // The null-conditional call lets Dispose run safely a second time after the model is
            // gone.
            _modelInstance?.Dispose();
            _modelInstance = null;

            // The entity's properties are cleared before the field is dropped.
            ClearProperty(_entScreenData);
            _entScreenData = null;

            // The base Dispose runs after this class has released its own references.
            base.Dispose();
        }

        #endregion Disposeメソッド

        #region 画面ロジック

        /// <summary>
        /// チェックイン利用予約情報を作成してDtaRLInfoを更新する。
        /// </summary>
        private void UpdateDtaRlinfoCallAi421()
        {
            // グローバルデータ保持クラス
            DtaNAHtry dtaNAHtry = localDataStore.GetDataStore<DtaNAHtry>();
            // dtaRLInfo is changed in place and stored again at the end.
            DtaRLInfo dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();      // 返答用データ
            // The base date is the first eight characters of SvDate. The add check compares it
            // with DateOfUse using CompareTo, so a use date that sorts at or before it passes.
            string baseDate = localDataStore.GetDataStore<DtaSVDate>().SvDate.Substring(0, 8);

            // The device identifier is set on every call, whether or not any reservation is added.
            dtaRLInfo.DeviceIdentifier = DependencyService.Get<IDevicePermission>().GetDeviceUniqueID();
            // Reset first, so a list from an earlier call does not remain when nothing qualifies
            // now.
            dtaRLInfo.ReservationInfoForCheckInUse = null;
            
            // A null or empty reservation array leaves the check-in list null.
            if(dtaNAHtry?.Reservations != null && dtaNAHtry.Reservations.Length > 0)
            {
                // Qualifying reservations are collected here before they are copied into the
                // array.
                var tempReservation = new List<ReservationInfoForCheckInUse>();
                
                // こっから先 配列の要素加算は以下を実行
                foreach (var temp in dtaNAHtry.Reservations)
                {
                    // Only reservations flagged for QR are considered.
                    if (temp.QrReserveFlg)
                    {
                        // Tracks whether this reservation has a newer reservation bought to
                        // replace it.
                        bool existOutbound = false;
                        ReservationInfoForCheckInUse work;
                        // Quadratic scan: for each flagged reservation the whole array is searched
                        // for a replacement.
                        foreach (var temp2 in dtaNAHtry.Reservations)
                        {
                            // Example: if reservation A has PnrRef "P1" and B has
                            // BeforeBuyingPnrRef "P1", then A counts as replaced and is skipped,
                            // while B is still checked on its own.
                            if (temp.PnrRef == temp2.BeforeBuyingPnrRef)
                            {
                                existOutbound = true;
                            }
                        }
                        // 買替後の予約がなく、利用日が基準日以前で、受領情報の予約と異なる場合に追加
                        if (existOutbound == false && baseDate.CompareTo(temp.DateOfUse) >= 0 && temp.PnrRef != dtaRLInfo.ReceiptInfo[0].PnrReference)
                        {
                            // Added only when not replaced, used on or before the base date, and
                            // not the reservation in ReceiptInfo[0]. ReceiptInfo must hold an
                            // element whenever a flagged reservation reaches this check.
                            work = new ReservationInfoForCheckInUse()
                            {
                                DateOfUse = temp.DateOfUse,
                                PnrReference = temp.PnrRef,
                            };
                            // Each qualifying reservation is kept with only its use date and PNR
                            // reference.
                            tempReservation.Add(work);
                        }
                    }
                }

                // When nothing qualifies the field stays null rather than becoming an empty array.
                if(tempReservation.Any())
                {
                    // Copies the collected reservations into the array field.
                    dtaRLInfo.ReservationInfoForCheckInUse = tempReservation.ToArray();
                }
            }

            // Writes the updated object back so later requests read it.
            localDataStore.SetDataStore<DtaRLInfo>(dtaRLInfo);
        }

        #region 予約取得特化

        /// <summary>
        /// 予約取得特化アップデートDTA
        /// </summary>
        private void UpdateDtaRlinfoCallAi428()
        {
            // グローバルデータ保持クラス
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            // dtaRLInfo is updated in place and stored again after the date array is built.
            DtaRLInfo dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();      // 返答用データ

            #region [DateOfUseInfo]配列の作成
            // ReservationInfo is created only when absent, so an existing instance is reused and
            // overwritten.
            if (dtaRLInfo.ReservationInfo == null)
            {
                // The full name is needed because ReservationInfo also names the screen's list
                // entry type in this class.
                dtaRLInfo.ReservationInfo = new ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.ReservationInfo();
            }
            // PNR reference and reservation number are copied from DtaNadtil.
            dtaRLInfo.ReservationInfo.PnrReference = dtaNadtil.PnrRef;
            dtaRLInfo.ReservationInfo.ReservedNumber = dtaNadtil.YoyakuNo;
            // YoyakujyunNo must have a value here, because .Value throws InvalidOperationException
            // when it is null.
            dtaRLInfo.ReservationInfo.OrderOfReserved = dtaNadtil.YoyakujyunNo.Value;

            // Unlike the check-in list, a missing or empty reservation array gives an empty array
            // here, not null.
            var dateOfUseInfo = new List<DateOfUseInfo>();
            // null判定と下限判定
            if(dtaNadtil.Reservations != null && dtaNadtil.Reservations.Length > 0)
            {
                // ループ処理
                foreach (var temp in dtaNadtil.Reservations)
                {
                    // 配列に構造体を作成
                    dateOfUseInfo.Add(new DateOfUseInfo()
                    {
                        DateOfUse = Functions.StringToDateTime(temp.DateTimeOfUse, null).ToString("yyyyMMdd")
                    });
                }
            }
            // Each use date is the reservation's DateTimeOfUse re-formatted as yyyyMMdd.
            dtaRLInfo.DateOfUseInfo = dateOfUseInfo.ToArray();

            // Writes the updated object back to the data store.
            localDataStore.SetDataStore<DtaRLInfo>(dtaRLInfo);
            #endregion
        }
        #endregion

        /// <summary>
        /// DtaScrSttの遷移元画面IDをDSAJS611に更新する。
        /// QR乗車券一覧
        /// </summary>
        public void SetDtaScrStt()
        {
            // InitialProcessingStartAsync compares this field with "DSAJS611-008", and this method
            // sets it to "DSAJS611".
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            dtaScrStt.TransitionParent = "DSAJS611";
            localDataStore.SetDataStore(dtaScrStt);
        }

        /// <summary>
        /// DtaScrSttに詳細ボタンから行先表の表示選択中オブジェクト名をDSAJS611に更新する。
        /// 行先表ボタン
        /// </summary>
        public void SetDtaScrSttTicketDetailsBtn()
        {
            // Records this screen as the source for the details transition in SyosaiSeniId.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            dtaScrStt.SyosaiSeniId = "DSAJS611";
            localDataStore.SetDataStore(dtaScrStt);
        }

        /// <summary>
        /// 画面表示更新(入出場画面から)
        /// </summary>
        /// <param name="pageEntity"></param>
        /// <returns></returns>
        private void UpdateDispFromCheckInOut(ShowQRTicketPageEntity pageEntity)
        {
            // 画面表示用グローバルデータ保持クラス
            DtaNadtil _dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            // The server date from DtaSVDate is used below for the departure-date check.
            DtaSVDate _dtaSVDate = localDataStore.GetDataStore<DtaSVDate>();
            // 本人確認管理		
            int? minJininNo = _dtaNadtil.QrNinshoKanri?.Min(v => v.JininNo);			//本人確認管理．本人番号
            // Example: with entries for JininNo 2 and 5, only JininNo 2 entries with KoteiSbt 3
            // are kept. The result is null when QrNinshoKanri is null.
            var confirmationManagement = _dtaNadtil.QrNinshoKanri?.Where(v => v.KoteiSbt == 3 && v.JininNo == minJininNo);	// 工程区分…3:改札工程
            // Source of the QR data and ticket numbers, matched by RoundTripType and SelfFlg.
            DtaQrTicketInfo _dtaQrTicketInfo = localDataStore.GetDataStore<DtaQrTicketInfo>();

            var reservationInfoList = new ObservableCollection<ReservationInfo>();

            // ビューモデルの内容を取得(切符情報)
            reservationInfoList = pageEntity.ReservationInfoList;
            // Only legs found in both DtaNadtil and the current list end up in this new list.
            var newReservationInfoList = new ObservableCollection<ReservationInfo>();
            // 予約情報の数だけ繰り返す
            foreach (var reservation in _dtaNadtil.Reservations)
            {
                // 本人確認管理．往工程
                var confirmation = confirmationManagement?.FirstOrDefault(x => x.OfukuKbn == reservation.OfukuKbn);
                // ビューモデルの内容
                var tempReservationInfo = reservationInfoList.FirstOrDefault(x => x.OfukuKbn == reservation.OfukuKbn);

                // A leg with no entry in the current list is dropped. Existing entries are updated
                // in place rather than recreated.
                if (tempReservationInfo != null)
                {
                    // QRチケット情報QRデータ				
                    tempReservationInfo.QrCode = SubFunction.ConvertHexStringToBinaryString(_dtaQrTicketInfo.QrTicketInfo?.Where(x => x.RoundTripType == reservation.OfukuKbn && x.SelfFlg == true).FirstOrDefault()?.QrData);
                    // QR乗車券一覧更新で取得した。VMに保存している往路・復路でそれぞれ秒数をインクリメントしたものを渡していく。
                    // クリック時に増やしてしまうと、TLから切る場合と画面から切る最初でずれるため。変更
                    var qrCodeTimerCnt = reservation.OfukuKbn == "1" ? _qrCodeOutboundTimerCnt : _qrCodeReturnTimerCnt;
                    // The outbound leg passes _qrCodeOutboundTimerCnt and any other leg passes
                    // _qrCodeReturnTimerCnt.
                    GetQrCodeTime(reservation.OfukuKbn, qrCodeTimerCnt, out var resultTimer);
                    // UsedStatus "20" shows the elapsed time and hides the expiration. Any other
                    // status, or no confirmation, shows the expiration.
                    if (confirmation?.UsedStatus == "20")
                    {
                        // Hides the expiration when UsedStatus is "20".
                        tempReservationInfo.IsVisibleExpirationDate = false;
                        // Shows the elapsed time instead.
                        tempReservationInfo.ElapsedTime = resultTimer;
                    }
                    else
                    {
                        // The expiration stays visible for any status other than "20".
                        tempReservationInfo.IsVisibleExpirationDate = true;
                        // Shows the expiration.
                        tempReservationInfo.ExpirationDateTime = resultTimer;
                    }
                    // Uses the same self-QR lookup as QrCode to fill the ticket number.
                    tempReservationInfo.QrTicketNum = GetQrTicketNumber(_dtaQrTicketInfo.QrTicketInfo?.Where(x => x.RoundTripType == reservation.OfukuKbn && x.SelfFlg == true).FirstOrDefault()?.QrTicketNo);

                    // チェックイン・チェックアウトボタンの表示・非表示自動チェックイン可否判定フラグの判定を行う
                    // 往路または復路の行路開始日が現在日付（日本日時）以下
                    // QR一覧取得で該当勾配の利用状態が使用済でない
                    if (!SubFunction.CheckDepartureDate(localDataStore, reservation, _dtaSVDate.SvDate) || confirmation == null || confirmation?.UsedStatus == "20")
                    {
                        // Hidden when the departure-date check fails, there is no gate
                        // confirmation, or the leg is used.
                        tempReservationInfo.IsVisibleCheckInOutBtn = false;
                    }
                    else
                    {
                        // Shown when the departure date passes, a confirmation exists and the leg
                        // is not used.
                        tempReservationInfo.IsVisibleCheckInOutBtn = true;
                        // 下記条件式ツリーの①～④のいずれかを満たす
                        // `QR⼊場状態`が"利⽤待ち（⽌⾏）"の場合
                        // `QR⼊場状態`が"⾃動⼊場（⽌⾏）"の場合
                        // `QR⼊場状態`が"⼿動⼊場（⽌⾏）"の場合
                        // `QR⼊場状態`が"利⽤待ち"かつ`QR利⽤状態`が"利⽤済"の場合
                        if (confirmation?.NyuStatus == "00" || confirmation?.NyuStatus == "03" || confirmation?.NyuStatus == "90" || (confirmation?.NyuStatus == "02" && confirmation?.UsedStatus == "10"))
                        {
                            // NyuStatus "00", "03" or "90", or "02" together with UsedStatus "10",
                            // enables the ride button.
                            tempReservationInfo.IsVisibleCheckInOutRideBtn = true;
                        }
                        else
                        {
                            // Any other status combination hides the ride button.
                            tempReservationInfo.IsVisibleCheckInOutRideBtn = false;
                        }

                    }


                    // ステータス表示
                    if (confirmation == null || confirmation?.NyuStatus == "00" || confirmation?.NyuStatus == "90")
                    {
                        // No confirmation, or NyuStatus "00" or "90", shows no stamp, text or
                        // station.
                        tempReservationInfo.IsVisableStatusStamp = false;
                        tempReservationInfo.StatusText = string.Empty;
                        // The station is cleared along with the text.
                        tempReservationInfo.StationName = string.Empty;
                    }
                    else
                    {
                        // Every other status shows a stamp. The text and station come from
                        // NyuStatus and UsedStatus below.
                        tempReservationInfo.IsVisableStatusStamp = true;
                        // nyuuStatusのみ見る
                        if (confirmation?.NyuStatus == "01" || confirmation?.NyuStatus == "91")
                        {
                            // Example: NyuStatus "91" with UsedStatus "10" gives
                            // OWN_EKI_EXIT_TEXT. NyuStatus "01" with UsedStatus "20" gives
                            // EXIT_TEXT.
                            if (String.IsNullOrEmpty(confirmation?.NyujoEki))
                            {
                                // 入場駅が空白のものに関しては入場要求が来ていないため、出発予定駅を表示
                                tempReservationInfo.StationName = reservation.Tickets[0].DepartEki;
                            }
                            else
                            {
                                // Uses the entry station recorded by the gate.
                                tempReservationInfo.StationName = confirmation?.NyujoEki;
                            }

                            if (confirmation?.UsedStatus == "20")
                            {
                                // A used leg always shows the exit text.
                                tempReservationInfo.StatusText = EXIT_TEXT;
                            }
                            else
                            {
                                if (confirmation?.NyuStatus == "01")
                                {
                                    // NyuStatus "01" that is not used shows the entry text.
                                    tempReservationInfo.StatusText = ENTER_TEXT;
                                }
                                else
                                {
                                    // NyuStatus "91" that is not used shows the own-station exit
                                    // text.
                                    tempReservationInfo.StatusText = OWN_EKI_EXIT_TEXT;
                                }

                            }
                        }
                        else
                        {
                            // Statuses other than 01 and 91 show the exit station.
                            tempReservationInfo.StationName = confirmation?.ShutsujoEki;
                            // Those statuses always show the exit text.
                            tempReservationInfo.StatusText = EXIT_TEXT;
                        }

                    }

                    // QR乗車券取消表示
                    var kokyakusbt2 = _dtaNadtil.QrNinshoKanri?.Where(x => x.OfukuKbn == reservation.OfukuKbn);
                    // Unlike the gate lookup, this checks every entry for the leg, whatever its
                    // KoteiSbt or JininNo.
                    var kokyakusbnWork = kokyakusbt2 != null && kokyakusbt2.Any(x => x.MoshideStatus == "1");
                    // Refund is shown when any entry for the leg has MoshideStatus "1".
                    tempReservationInfo.IsVisableRefund = kokyakusbnWork == true;


                    // Entries follow the order of DtaNadtil.Reservations, not the order of the old
                    // list.
                    newReservationInfoList.Add(tempReservationInfo);

                }
            }
            
            // Clears the collection the entity still holds before swapping in a new instance, so
            // any view bound to the old collection drops its rows. If the shown tab's leg is
            // missing from the rebuilt list, DispReservationtInfo becomes null. When
            // DispReservationtInfo is null before this call, the lookup finds no entry.
            pageEntity.ReservationInfoList.Clear();
            pageEntity.ReservationInfoList = new ObservableCollection<ReservationInfo>(newReservationInfoList);
            // 表示中の往復区分に合致する予約情報を設定
            pageEntity.DispReservationtInfo = newReservationInfoList.FirstOrDefault(x => x.OfukuKbn == pageEntity.DispReservationtInfo?.OfukuKbn);
        }
        #endregion
    }
}
