/*
 * Runs the first load of the QR ticket screen and decides whether to offer auto check-in. Each API
 * call is given a callback that only raises a distinct self-event id, so the results come back
 * through the view model's own event dispatch, and the handler can tell which entry path (first
 * load, permission page, self check-in/out, resume, reload button, timer) started the call.
 * Reservation data is loaded first, then the QR code is fetched when JudgeGetQrTicket allows it.
 * Otherwise CheckAutoCheckIn either opens the permission modal or finishes the display in
 * InitialProcessAsync. JudgeShowQrTicket fills _isAi428, which InitialProcessHardSetting reads to
 * pick the reload timers to start, so the judge must run first.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Timer;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.DeviceControl;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Notification;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.files;

using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    /// <summary>
    /// QR乗車票表示画面ViewModel
    /// </summary>
    public partial class ShowQRTicketPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// Completion callback for the server business-date fetch made on resume. Like the
        /// callbacks below, it only re-raises a dedicated event id so the work continues on the
        /// view model's event path.
        /// </summary>
        public void CallBackGetServerBusinessDateProcessingOnResume()
        {
            ViewModelSelfEvent(EVENT_CB_AFTER_SERVER_BUSINESS_DATE_ONRESUME);
        }

        /// <summary>
        /// Passed to CallApiGetPurchaseHistoryListData, so the purchase-history result is handled
        /// under its own event id, separate from reservation-detail results.
        /// </summary>
        private void CallBackPurchaseHistoryListProcessing()
        {
            ViewModelSelfEvent(EVT_CALLBACK_PURCHASE_HISTORY_LIST_PROCESS);
        }

        private void CallBackGetReservationDetailsProcessing()
        {
            ViewModelSelfEvent(EVT_CALLBACK_GET_RESERVATION_DETAILS_PROCESS);
        }

        private void CallBackGetReservationDetailsProcessingFromSelfCheckInOut()
        {
            ViewModelSelfEvent(EVT_CALLBACK_GET_RESERVATION_DETAILS_PROCESS_FROM_CHECHIN_CHECHOUT);
        }

        private void CallBackGetReservationDetailsProcessingTimerEvent()
        {
            ViewModelSelfEvent(EVT_CALLBACK_GET_RESERVATION_DETAILS_PROCESS_TIMER_EVENT);
        }

        private void CallBackGetReservationDetailsProcessRetry()
        {
            ViewModelSelfEvent(EVT_CALLBACK_GET_RESERVATION_DETAILS_PROCESS_RETRY);
        }

        private void CallBackGetQrcodeProcess()
        {
            ViewModelSelfEvent(EVT_CALLBACK_GET_QRCODE_PROCESS);
        }
        /// <summary>
        /// Also called directly by InitialFirstProcessFromPermissionDisp when no QR fetch is
        /// needed, so the same handler runs whether or not the API was called.
        /// </summary>
        private void CallBackGetQrcodeProcessFromPermissionDisp()
        {
            ViewModelSelfEvent(EVT_CALLBACK_GET_QRCODE_PROCESS_PERMISSION_DISP);
        }

        private void CallBackGetQrcodeProcessFromCheckInOut()
        {
            ViewModelSelfEvent(EVT_CALLBACK_GET_QRCODE_PROCESS_FROM_CHECHIN_CHECHOUT);
        }

        private void CallBackGetQrcodeProcessReloadBtn()
        {
            ViewModelSelfEvent(EVT_CALLBACK_GET_QRCODE_PROCESS_RELOAD_BTN);
        }
        private void CallBackGetQrcodeProcessOnResume()
        {
            ViewModelSelfEvent(EVT_CALLBACK_GET_QRCODE_PROCESS_ONRESUME);
        }

        private void CallBackGetQrcodeProcessTimerEvent()
        {
            ViewModelSelfEvent(EVT_CALLBACK_GET_QRCODE_PROCESS_TIMER_EVENT);
        }

        /// <summary>
        /// The purchase-history API is only called when OperationMode is "1" and
        /// AdditionalTicketsFlg is still null. Any other combination skips it and goes straight to
        /// the reservation-detail fetch, whose result arrives through
        /// CallBackGetReservationDetailsProcessing.
        /// </summary>
        private void GetReservationInfoList()
        {
            var dataStoreScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // 購入履歴APIを呼び出す条件に合致しているか判断(「発着指定」・フォームEに遷移していない場合)
            if (dataStoreScrStt.OperationMode == "1" && dataStoreScrStt.AdditionalTicketsFlg == null)
            {
                // 購入履歴確認開始日設定
                SettingHistoryInquiryPeriod();
                // 購入履歴リスト取得API呼出
                _modelInstance.CallApiGetPurchaseHistoryListData(CallBackPurchaseHistoryListProcessing);
            }
            else
            {
                GetReservationDetails();
            }
        }

        /// <summary>
        /// 予約詳細情報取得処理
        /// </summary>
        private void GetReservationDetails()
        {
            // The stored info is updated before the reservation-detail API is issued. The next
            // step runs from the callback, not from this method.
            UpdateDtaRlinfoCallAi421();
            _modelInstance.CallApiGetReservationDetail(CallBackGetReservationDetailsProcessing);
        }

        /// <summary>
        /// QRコード取得API（初回処理）
        /// </summary>
        private async Task GetQrCodeInitialProcess()
        {
            //値が④以外の場合の処理
            if (JudgeGetQrTicket())
            {
                // The stored info and the issue info are both set before CallApiGetQrcode is
                // started, so they are already in place when CallBackGetQrcodeProcess fires.
                UpdateDtaRlinfoCallAi428();
                SetQrTicketIssueInfo();
                _modelInstance.CallApiGetQrcode(CallBackGetQrcodeProcess);
            }
            else
            {
                // 自動チェックイン該当の場合popup、該当しない場合初回処理
                await CheckAutoCheckIn();
            }
        }

        /// <summary>
        /// A true result from CheckAuthorityPopUp opens the permission page as a modal. Otherwise
        /// the screen is completed at once. The performance line is written on both paths.
        /// </summary>
        private async Task CheckAutoCheckIn()
        {
            if (CheckAuthorityPopUp())
            {
                await navigationService.NavigateModalPageAsync<ShowQRTicketPermissionPageViewModel>(true);
            }
            else
            {
                await InitialProcessAsync();
            }

            PerformanceMeasurementDebugWriteLine();

        }

        /// <summary>
        /// 自動チェックイン権限チェック
        /// </summary>
        private bool CheckAuthorityPopUp()
        {
            // A true result means the permission popup should be shown. Checks run in order: no
            // auto-check-in station, no QR history, or no unused ticket each give false. Auto
            // check-in not registered gives true. Missing permissions give true unless the
            // do-not-ask suppression applies. When everything is satisfied, the geofences are
            // prepared and the result is false.
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // 自動チェックイン該当の対象駅チェック
            if (!CheckAutoCheckinStation(dtaNadtil))
            {
                return false;
            }
            // 過去QR発行をしているかどうか
            int? minJininNo = dtaNadtil.QrNinshoKanri?.Min(v => v.JininNo);

            // QR発行をしていないとき
            if (minJininNo == null)
            {
                return false;
            }
            // QR発行をしているとき
            var qrData = dtaNadtil.QrNinshoKanri
                          ?.Where(v => v.KoteiSbt == 3)
                          .Where(v => v.JininNo == minJininNo);

            // QRチケット未使用チェック
            var unusedTicket = CheckTicketUnused(qrData?.ToList());
            if (unusedTicket == TICKET_UNUSED_NONE)
            {
                return false;
            }

            // 自動チェックイン登録判定
            if (!IsRegisterAutoCheckin())
            {
                return true;
            }

            // チェックイン権限判定
            if (!CheckPermission())
            {
                // 「今後確認しない」判定
                if (!CheckDoNotAskAgain())
                {
                    return false;
                }
                return true;
            }
            // Every check has passed, so monitoring is set up directly with the unused-direction
            // mask and no popup is needed.
            ReadyAutoCheckin(dtaNadtil, unusedTicket);
            return false;
        }

        /// <summary>
        /// Returns true as soon as any ticket reservation departs from a station whose first
        /// matching Ekcd row has Ekflautocheckin "1". A station with no row yields a null flag and
        /// does not count. An empty reservation list gives false.
        /// </summary>
        private bool CheckAutoCheckinStation(DtaNadtil dtaNadtil)
        {
            bool isFlag = false;
            List<Appekekiqrinfo> ekiQrInfo = localDataBase.GetDataTable<Appekekiqrinfo>();

            foreach (var aReservation in dtaNadtil.Reservations)
            {
                // チケットのみチェック
                if (IsTicketInformation(aReservation.OfukuKbn))
                {
                    var flg = ekiQrInfo.FirstOrDefault(x => string.Equals(x.Ekcd, aReservation?.DepartEkiCd))?.Ekflautocheckin;
                    if (flg == "1")
                    {
                        isFlag = true;
                        break;
                    }
                }
            }
            return isFlag;
        }

        /// <summary>
        /// Returns false (suppress the popup) while the do-not-ask preference is set and the stored
        /// count is below MaxDoNotAskAgainNum, and each suppression adds one to the count. Example
        /// with a max of 3: counts 0, 1 and 2 are suppressed and saved as 1, 2 and 3. The next call
        /// sees 3 &lt; 3 as false and returns true.
        /// </summary>
        private bool CheckDoNotAskAgain()
        {
            bool ret = true;
            UserFiles.GetPreferenceData(KEY_DONOTASKAGAIN, out bool isDoNotAskAgain);
            UserFiles.GetPreferenceData(KEY_DONOTASKAGAINCNT, out int doNotAskAgainCnt);

            string maxDoNotAskAgainNum = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("MaxDoNotAskAgainNum");

            if (isDoNotAskAgain && doNotAskAgainCnt < Functions.ToInt(maxDoNotAskAgainNum))
            {
                // A negative stored count is reset to 0 before the increment, so the next saved
                // value is 1.
                if (doNotAskAgainCnt < 0)
                {
                    doNotAskAgainCnt = 0;
                }
                doNotAskAgainCnt++;
                // The incremented count is written back to preferences, so the limit carries over
                // between visits to this screen.
                UserFiles.SetPreferenceData(KEY_DONOTASKAGAINCNT, doNotAskAgainCnt);
                ret = false;
            }
            return ret;
        }

        // 取得したQRチケット情報を元に、往路・復路で有効なチケットの存在判定
        private uint CheckTicketUnused(List<QrNinshoKanri> qrNinshoKanris = null)
        {
            // Builds a direction bitmask from records whose UsedStatus is "00". OfukuKbn "1" sets
            // the outbound bit, and any other value sets the return bit, each only if
            // IsTicketInformation accepts that direction. Example: an unused outbound record plus
            // a used return record gives just TICKET_UNUSED_OURO. A null list gives
            // TICKET_UNUSED_NONE.
            uint ret = TICKET_UNUSED_NONE;

            if (qrNinshoKanris == null) return ret;

            foreach (var v in qrNinshoKanris)
            {
                if (v.UsedStatus == "00")
                {
                    if (v.OfukuKbn == "1")
                    {
                        if (IsTicketInformation("1"))
                        {
                            ret |= TICKET_UNUSED_OURO;
                        }
                    }
                    else
                    {
                        if (IsTicketInformation("2"))
                        {
                            ret |= TICKET_UNUSED_FUKURO;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// On Android the OS location service must also be on. On every platform, background
        /// location permission, notification permission and a QrnoticeFlg that is neither empty nor
        /// "0" are all required. The first failure returns false.
        /// </summary>
        private bool CheckPermission()
        {
            bool isOk = true;

            // Android 
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                //  OS設定の位置情報サービスの許可判定(Android)
                isOk = DependencyService.Get<ILocationPermission>().IsLocationServiceEnabled();
            }
            if (!isOk)
            {
                return false;
            }
            //  位置情報アクセスの許可判定
            isOk = DependencyService.Get<ILocationPermission>().AllowedBackgroundLocationPermission();
            if (!isOk)
            {
                return false;
            }
            //  通知サービスの許可判定
            isOk = DependencyService.Get<INotificationPermission>().AllowedNotificationPermission();
            if (!isOk)
            {
                return false;
            }

            // 自動チェックインお知らせが「ON」判定              
            var flg = localDataStore.GetDataStore<DtaBaifst>().QrnoticeFlg;
            if (string.IsNullOrEmpty(flg) || flg == "0")
            {
                return false;
            }

            return true;
        }

        private void ReadyAutoCheckin(DtaNadtil dtaNadtil, uint unusedTicket)
        {
            // Stays false if no reservation gets result 0, so in that case existing geofences are
            // left in place.
            var isGeofenceCancelled = false;
            // 取得したPNR情報を元に、往路・復路で条件判定、GEOフェンスの作成判定
            foreach (var aReservation in dtaNadtil.Reservations)
            {
                // チケットのみ条件判定
                if (IsTicketInformation(aReservation.OfukuKbn))
                {
                    // 往路の判定(片道、往路)
                    if (aReservation.OfukuKbn == "1")
                    {
                        // A reservation is skipped when the mask lacks the bit for its direction,
                        // so only directions with an unused QR ticket get monitoring.
                        if ((unusedTicket & TICKET_UNUSED_OURO) != TICKET_UNUSED_OURO)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        // 復路の判定
                        if ((unusedTicket & TICKET_UNUSED_FUKURO) != TICKET_UNUSED_FUKURO)
                        {
                            continue;
                        }
                    }

                    // GEOフェンス情報作成
                    var dtaNadtilTickets = aReservation.Tickets;
                    // These default to the reservation's own tickets and use date, and may be
                    // replaced below for round trips.
                    var dateOfUse = aReservation.DateTimeOfUse;

                    // 往復利用判定
                    if (aReservation.OfukuKbn == "2")
                    {
                        // True only when an outbound reservation exists and one of its tickets has
                        // JoushaKenSbt "2". The == true turns a null from the ?. chain into false.
                        var roundTrip = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1")?.Tickets?.Any(x => x.JoushaKenSbt == "2") == true;
                        if (roundTrip)
                        {
                            // For such a return leg, the outbound reservation's tickets and date
                            // of use are used for the check-in record instead of the return leg's
                            // own.
                            dtaNadtilTickets = localDataStore.GetDataStore<DtaNadtil>().Reservations.FirstOrDefault(x => x.OfukuKbn == "1")?.Tickets;
                            dateOfUse = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1")?.DateTimeOfUse;
                        }
                    }

                    // 自動チェックイン開始処理
                    var ret = ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub.SubFunction.CheckStartImmediateMonitoring(navigationService, localDataBase, localDataStore, dtaNadtil.PnrRef, aReservation);
                    // Result 0 registers a geofence now; existing ones are cancelled once, before
                    // the first, so every qualifying reservation keeps its fence. Result 1 only
                    // schedules a check-in notification, using the first ticket's ValidTo as its
                    // end. Any other value does nothing.
                    if (ret == 0)
                    {
                        // ロケーション情報管理テーブルデータ作成
                        SetCheckInOutManage(dtaNadtil.PnrRef, aReservation, dtaNadtilTickets, dateOfUse);

                        // 既存のGEOフェンスの全停止
                        if (!isGeofenceCancelled)
                        {
                            Functions.CancelAllGeofences(navigationService);
                            isGeofenceCancelled = true;
                        }
                        // GEOフェンス登録
                        Functions.SetGeofence(navigationService, dtaNadtil.PnrRef + aReservation.DepartEkiCd + "0");
                    }
                    else if (ret == 1)
                    {
                        // チェックインお知らせ登録
                        Functions.CheckinNotificationReservation(navigationService, dtaNadtil.PnrRef, aReservation.DepartEkiCd, Functions.StringToDateTime(aReservation.DateTimeOfUse), Functions.StringToDateTime(dtaNadtilTickets[0].ValidTo));
                    }
                }
            }
        }

        /// <summary>
        /// When a QR is to be shown, this enables screenshot protection, maxes brightness, starts
        /// the reload timers chosen by _isAi428, and begins self check-in/out location monitoring.
        /// Either way it then fills and shows the screen, registers the checkout push, and only
        /// then reports communication as complete.
        /// </summary>
        private async Task InitialProcessAsync()
        {
            //値が④以外の場合の処理
            if (JudgeShowQrTicket())
            {
                // スクリーンショットの防止
                SetScreenRecordingProtection();
                // ハードレベルの初期化処理
                await InitialProcessHardSetting();

                // セルフチェックイン/アウトの位置情報監視を開始
                 _geolocationController.StartMonitorLocationSelfCheckInOut();
            }
            else
            {
                // On this path InitialProcessHardSetting is skipped, so the brightness is not
                // raised and no stored brightness value is kept.
                _screenBrithness = null;
            }

            // 画面情報群設定
            SetDtaScrStt();

            // 画面データの設定
            SetScreenData(_entScreenData);

            // Assigned only after SetScreenData has filled _entScreenData, so the property
            // receives the finished data.
            EntScreenData = _entScreenData;

            // 画面表示
            PageIsVisible = true;

            // チェックアウト遅延起動用ローカルプッシュ情報の登録
            await RegistCheckoutLocalPush();

            ((ViewModelBase)this).InitializeCommunicationCompleted(true, true);
        }
        /// <summary>
        /// Same decision as GetQrCodeInitialProcess, but on the permission-page path. Instead of
        /// checking auto check-in again, it always continues through the permission-display
        /// callback.
        /// </summary>
        private void InitialFirstProcessFromPermissionDisp()
        {
            //値が④以外の場合の処理
            if (JudgeGetQrTicket())
            {
                UpdateDtaRlinfoCallAi428();
                SetQrTicketIssueInfo();
                _modelInstance.CallApiGetQrcode(CallBackGetQrcodeProcessFromPermissionDisp);
            }
            else
            {
                CallBackGetQrcodeProcessFromPermissionDisp();
            }
        }

        /// <summary>
        /// When arriving from the self check-in/out screen "DSAJS611-003", reservation details are
        /// reloaded first and the QR step runs later from that callback. Any other parent screen
        /// goes straight to the QR step.
        /// </summary>
        private void InitialFirstProcessFromCheckInOut()
        {
            var formId = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;
            // 呼出し元画面がセルフチェックイン/アウトの場合
            if (formId.Equals("DSAJS611-003"))
            {
                // 予約詳細情報取得処理
                _modelInstance.CallApiGetReservationDetail(CallBackGetReservationDetailsProcessingFromSelfCheckInOut);

                return;
            }

            // 初回処理⑦へ
            InitialLatterProcessFromCheckInOut();
        }

        /// <summary>
        /// When no QR fetch is needed, the callback is invoked directly so the check-in/out handler
        /// always runs exactly once.
        /// </summary>
        private void InitialLatterProcessFromCheckInOut()
        {
            //判定⑨:値が④以外の場合の処理
            if (JudgeGetQrTicket())
            {
                UpdateDtaRlinfoCallAi428();
                SetQrTicketIssueInfo();
                _modelInstance.CallApiGetQrcode(CallBackGetQrcodeProcessFromCheckInOut);
            }
            else
            {
                CallBackGetQrcodeProcessFromCheckInOut();
            }
        }
        /// <summary>
        /// The resume version of the same pattern, which keeps resume results on their own event
        /// id.
        /// </summary>
        private void OnResumeInitialLatterProcess()
        {
            //判定⑨:値が④以外の場合の処理
            if (JudgeGetQrTicket())
            {
                UpdateDtaRlinfoCallAi428();
                SetQrTicketIssueInfo();
                _modelInstance.CallApiGetQrcode(CallBackGetQrcodeProcessOnResume);
            }
            else
            {
                CallBackGetQrcodeProcessOnResume();
            }
        }

        /// <summary>
        /// True for every issue code except "4", which means nothing is issued, so any unexpected
        /// code also leads to a fetch.
        /// </summary>
        private bool JudgeGetQrTicket()
        {
            DtaSVDate dtaSVDate = localDataStore.GetDataStore<DtaSVDate>();

            // 判定④
            if (SubFunction.JudgeIssueQRTicket(localDataStore.GetDataStore<DtaNadtil>(),
                                                dtaSVDate.SvDate,
                                                localDataStore) != "4")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// ＱＲ表示判定処理
        /// </summary>
        /// <returns>ＱＲ表示判定処理</returns>
        private bool JudgeShowQrTicket()
        {
            // _isAi428[0] controls the outbound reload timer and [1] the return timer. Both are
            // reset to true on each call, so an earlier judgement does not carry over.
            var dtaSvDate = localDataStore.GetDataStore<DtaSVDate>();

            // PNR情報
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            _isAi428 = Enumerable.Repeat(true, 2).ToArray();

            // ＱＲ表示判定
            var judgeDispQrTicket = CheckDispQrTicket();

            // Traces: SHOW_OUTWARD_QR with QR data gives [true,false]. SHOW_RETURN_QR gives
            // [false,true]. NOT_SHOW_QR or no QR data gives [false,false]. SHOW_ROUND_TRIP_QR with
            // data leaves both true.
            if (judgeDispQrTicket == SHOW_OUTWARD_QR && dtaNadtil.QrNinshoKanri != null)
            {
                _isAi428[1] = false;
            }
            else if (judgeDispQrTicket == SHOW_RETURN_QR)
            {
                _isAi428[0] = false;
            }
            else if (judgeDispQrTicket == NOT_SHOW_QR || dtaNadtil.QrNinshoKanri == null)
            {
                _isAi428[0] = false;
                _isAi428[1] = false;
            }

            //③でNOT_SHOW_QR＄以外はtrue
            if (judgeDispQrTicket != NOT_SHOW_QR && dtaNadtil.QrNinshoKanri != null)
            {
                // Any display value other than NOT_SHOW_QR counts as showing, but only when QR
                // records exist.
                return true;
            }
            return false;
        }
        /// <summary>
        /// 表示ＱＲチケット判定
        /// </summary>
        /// <returns>表示ＱＲチケット判定</returns>
        private string CheckDispQrTicket()
        {
            string judgeDispQrTicket = NOT_SHOW_QR;

            // ＰＮＲ情報
            var dtaSvDate = localDataStore.GetDataStore<DtaSVDate>();
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            // A trip counts as round trip when any reservation has OfukuKbn "2".
            bool roundTrip = dtaNadtil.Reservations.Any(x => x.OfukuKbn == "2") == true;

            // TKT判定ステータス
            var judgeStatus = SubFunction.JudgeIssueQRTicket(dtaNadtil,
                                                            dtaSvDate.SvDate,
                                                            localDataStore
);
            // 往復でTKT一括判定の結果が発行なしなら終了
            if (judgeStatus == "4")
            {
                // Issue code "4" means nothing is issued, so the result stays NOT_SHOW_QR.
                return judgeDispQrTicket;
            }

            // 往復でないなら
            if (!roundTrip)
            {
                //共用フラグが立っていなければ往路表示
                if (!dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1").SharedUseFlg)
                {
                    // One-way trips show the outbound QR unless its SharedUseFlg is set. A shared
                    // one-way stays NOT_SHOW_QR.
                    judgeDispQrTicket = SHOW_OUTWARD_QR;
                }
            }
            // 往復の場合
            else
            {
                //往路データの取得
                var outbound = dtaNadtil.Reservations
                        .FirstOrDefault(x => x.OfukuKbn == "1");
                //復路データの取得
                var returntrip = dtaNadtil.Reservations
                        .FirstOrDefault(x => x.OfukuKbn == "2");
                // 往路表示のチェック
                if (judgeStatus == "1"
                    && !outbound.SharedUseFlg)
                {
                    // Round trip: code "1" shows the outbound QR and code "2" shows the return QR,
                    // each only if that leg isn't shared. If code "1" has a shared outbound, it
                    // matches no later branch and yields NOT_SHOW_QR.
                    judgeDispQrTicket = SHOW_OUTWARD_QR;
                }
                // 復路表示のチェック
                else if (judgeStatus == "2"
                         && !returntrip.SharedUseFlg)
                {
                    judgeDispQrTicket = SHOW_RETURN_QR;
                }
                // 往復のチェック
                else if (judgeStatus == "3")
                {
                    // 共用フラグが立っている判定
                    if (outbound.SharedUseFlg
                        && !returntrip.SharedUseFlg)
                    {
                        // Code "3" shows whichever leg is not shared, or both when neither is
                        // shared. When both are shared, nothing is shown.
                        judgeDispQrTicket = SHOW_RETURN_QR;
                    }
                    else if (!outbound.SharedUseFlg
                        && returntrip.SharedUseFlg)
                    {
                        judgeDispQrTicket = SHOW_OUTWARD_QR;
                    }
                    else if (!outbound.SharedUseFlg
                        && !returntrip.SharedUseFlg)
                    {
                        judgeDispQrTicket = SHOW_ROUND_TRIP_QR;
                    }
                }
            }

            return judgeDispQrTicket;
        }

        /// <summary>
        /// チケットの有効日数を取得
        /// </summary>
        /// <returns>有効日数</returns>
        private string GetTicketValidityPeriod(string validTo, string validFrom)
        {
            var date = Functions.StringToDateTime(validFrom);
            // The day count is inclusive. Example: a validTo two days after validFrom at the same
            // time gives 2 + 1 = 3, returned as "3". Different times of day produce a fractional
            // string.
            TimeSpan validPeriod = Functions.StringToDateTime(validTo).Subtract(date).Add(new TimeSpan(1, 0, 0, 0));

            return validPeriod.TotalDays.ToString();
        }

        /// <summary>
        /// Sets the brightness to 1 (full). Each reload timer is set up with its own event handler
        /// before it is started, and only for a direction still enabled in _isAi428.
        /// </summary>
        private async Task InitialProcessHardSetting()
        {
            // 画面の明るさを最大にする
            DependencyService.Get<IScreenBrightness>().SetScreenBrightness(1);

            // QR再読み込み処理を実行
            if (_isAi428[0])
            {
                await _qrCodeOutboundTimer.SetUpTimerAsync(OutboundTimerEvent);
                await _qrCodeOutboundTimer.StartTimerAsync();
            }
            if (_isAi428[1])
            {
                await _qrCodeReturnTimer.SetUpTimerAsync(ReturnTimerEvent);
                await _qrCodeReturnTimer.StartTimerAsync();
            }
        }

        private async Task RegistCheckoutLocalPush()
        {
            // SetCheckOutLocalPush runs on the thread pool but is awaited, so
            // InitializeCommunicationCompleted is only called after registration finishes.
            await Task.Run(() =>
            {
                // チェックアウト開始ローカルプッシュを登録する
                Functions.SetCheckOutLocalPush(navigationService, localDataStore);
            });
        }
        private bool CheckKaitashiFlg(string ofukuKbn, DtaNadtil dtaNadtil)
        {
            string KaitashiFlg = string.Empty;
            // OfukuKbn "1" selects the outbound flag and any other value selects the return flag.
            // The result is true only for exactly "1", so null or empty gives false.
            if (ofukuKbn == "1")
            {
                KaitashiFlg = dtaNadtil.OuroKaitashiFlg;
            }
            else
            {
                KaitashiFlg = dtaNadtil.FukuroKaitashiFlg;
            }
            return KaitashiFlg is "1";
        }

        /// <summary>
        /// 自動チェックイン登録判定
        /// </summary>
        private bool IsRegisterAutoCheckin()
        {
            // Every reservation, not just ticket ones, whose departure station has Ekflautocheckin
            // "1" must already have an OS notification registered under PnrRef, station and "0".
            // The first one missing returns false. With no such station the result is true.
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            foreach (var reservation in dtaNadtil.Reservations)
            {
                // 発着駅テーブルから、対象の自動チェックインお知らせが「ON」判定              
                var flg = localDataBase.GetDataTable<Appekekiqrinfo>().FirstOrDefault(x => string.Equals(x.Ekcd, reservation?.DepartEkiCd))?.Ekflautocheckin;
                if (flg == "1")
                {
                    if (!Functions.isOSNotificationReservationRegistration(navigationService, dtaNadtil.PnrRef, reservation.DepartEkiCd, "0"))
                    {
                        return false;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// 画面非表示時の共通制御
        /// </summary>
        private async Task HideScreenProcess(bool isReloadTimerStop = true)
        {
            // QRコード再読み込みタイマーを破棄する
            await _qrCodeReturnTimer.StopTimerAsync();
            // Both QR reload timers are stopped on every hide.
            await _qrCodeOutboundTimer.StopTimerAsync();

            // The reload-button timer is stopped only when the caller allows it (the default), so
            // it can keep running across a hide. Screenshot protection is lifted last.
            if (isReloadTimerStop)
            {
                // タイマーを破棄
                await _reloadBtnTimer.StopTimerAsync();
            }

            // スクリーンショットの防止を解除する
            CancelScreenRecordingProtection();
        }

    }
}
