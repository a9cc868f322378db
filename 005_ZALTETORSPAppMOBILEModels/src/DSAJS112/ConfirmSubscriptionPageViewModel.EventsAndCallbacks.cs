/*
 * Handles the taps, focus changes, API completions and dialog results of a reservation
 * confirmation view model, and fills the shared local data store before moving to other screens.
 * Button and focus handlers store their argument in a field and raise a self event; API
 * completions come back through small *Processing methods that also only raise self events, and
 * the async CallBack* wrappers each run one *Process step. Confirming checks the temporary table
 * deletion time, then writes screen state, payment, seat and validation data to the store in a
 * fixed order before opening the completion screen. Cancelling snapshots the store, looks up an
 * API key and calls that API. DialogResult turns a dialog's result code into navigation, rollback
 * or a repeated membership check, and BackupDataStore, RollBackDataStore and BackUpDataClear share
 * one snapshot across these paths.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS107;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS113;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using ZALTETOR.SPApp.MOBILE.Models.DSAJS105;
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// DSAJS112 Viewmodel
    /// 予約内容確認
    /// </summary>
    public partial class ConfirmSubscriptionPageViewModel : BusinessViewModel
    {
        #region イベント

        /// <summary>
        /// 座席指定の変更ボタン処理
        /// </summary>
        /// <param name="section"></param>
        private async Task BtnChangeSeet_OnClicked(SectionEntity section)
        {
            // The section is parked in _btnChangeSeetParamSectionEntity rather than passed on, so
            // the BTN_CHANGE_SEET event handler reads it from there. The snapshot is taken before
            // the event so that RollBackDataStore, as in DialogResult cases 0 and 4, can restore
            // this state later. Any exception is logged and shown as the system alert instead of
            // propagating.
            try
            {
                // SectionEntity格納
                _btnChangeSeetParamSectionEntity = section;


                // Backup を取る、イベントに伝える
                localDataStore.BackupDataStore();
                ViewModelSelfEvent(BTN_CHANGE_SEET);

                // The one-millisecond delay only gives the method an await point; all real work
                // above runs synchronously before it.
                await Task.Delay(1);
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine("BtnChangeSeet_OnClicked : " + ex.ToString());
                ShowSystemAlertDialog();
            }
        }
        /// <summary>
        /// セキュリティコードヘルプ
        /// </summary>
        private async Task BtnHelpSecurityCode_OnClicked()
        {
            // Shows the base help popup with a fixed image name; no data store state changes.
            base.DoShowHelpPopUp("help_what_security_code.png");
            await Task.Delay(1);
        }
        /// <summary>
        /// セキュリティコードフォーカス離脱処理
        /// </summary>
        /// <param name="paymentWay"></param>
        private async Task TxtSecurityCode_Unfocused(PaymentWayEntity paymentWay)
        {
            // Uses the same hand-off as the seat button: the payment way whose code field lost
            // focus goes into _txtSecurityCodeParamPaymentWayEntity for the TXT_SECURITY_CODE
            // handler. Unlike the seat button, no snapshot is taken first.
            try
            {
                // SecurityCode格納
                _txtSecurityCodeParamPaymentWayEntity = paymentWay;


                // イベントに伝える
                ViewModelSelfEvent(TXT_SECURITY_CODE);

                await Task.Delay(1);
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine("TxtSecurityCode_Unfocused : " + ex.ToString());
                ShowSystemAlertDialog();
            }
        }
        /// <summary>
        /// 遅延払い戻し先HELPイベント処理
        /// </summary>
        private async Task BtnYusoshogaiHelp_OnClicked()
        {
            base.DoShowHelpPopUp("help_unkyuu_chien_description.png");
            await Task.Delay(1);
        }
        #endregion

        #region 外部メソッド

        /// <summary>
        /// 画面初期処理（準備処理開始用）
        /// </summary>
        private async Task CallInitialStartProcessing()
        {
            // Only a parent screen in this list clears the interface data and requests the server
            // business date. Any other TransitionParent, null included, matches no case, so
            // nothing is fetched and the method just completes.
            switch (localDataStore.GetDataStore<DtaScrStt>().TransitionParent)
            {
                case "DSAJS108": // DSAJS108	座席図面画面
                case "DSAJS110": // DSAJS110	新幹線リレー地図表示画面
                case "DSAJS107": // DSAJS107	新幹線リレー対応設備表示画面
                case "DSAJS167": // DSAJS167	モバイル予約詳細画面
                case "DSAJS202": // DSAJS202	モバイル予約キャンセル
                case "DSAJS105": // DSAJS105予約検索結果照会画面
                case "DSAJS104": // DSAJS104	回数券残額確認画面(ED301)
                case "DSAJS111": // DSAJS111	注意確認画面
                    // DtcIfDataクリア
                    localDataStore.ClearDtcIfDataByLeavingOperationLog();
                    // The completion callback raises EVENT_PARAM_CALL_GET_SERVER_BUSINESS_DATE
                    // instead of running the follow-up inside the model's callback.
                    _modelInstance.CallGetServerBusinessDate(CallBackGetServerBusinessDateProcessing);
                    break;
            }
            await Task.Delay(1);
        }

        /// <summary>
        /// 初期処理 API通信後通知イベント
        /// </summary>
        public async Task CallBackGetServerBusinessDate()
        {
            // Each CallBack* wrapper in this region runs its synchronous *Process step and then
            // awaits once; none of them catch exceptions from that step.
            CallBackGetServerBusinessDateProcess();
            await Task.Delay(1);
        }
        /// <summary>
        /// 初期処理 API通信後通知イベント
        /// </summary>
        private async Task CallBackGetMembershipManagementInformation()
        {
            CallBackGetMembershipManagementInformationProcess();
            await Task.Delay(1);
        }
        /// <summary>
        /// 予約内容変更確認画面 確定処理　API処理通信後通知イベント
        /// </summary>
        private async Task CallBackApi()
        {
            CallBackApiProcess();
            await Task.Delay(1);
        }
        /// <summary>
        /// 予約内容変更確認画面 確定処理　API処理通信後通知イベント
        /// </summary>
        private async Task CallBackApiByAi411()
        {
            CallBackApiProcessByAi411();
            await Task.Delay(1);
        }
        /// <summary>
        /// 予約内容変更確認画面 確定処理　API処理通信後通知イベント
        /// </summary>
        private async Task CallBackApiByAi412()
        {
            CallBackApiProcessByAi412();
            await Task.Delay(1);
        }
        /// <summary>
        /// オトク・会員番号チェック APIコール処理後通知イベント
        /// </summary>
        private async Task CallBackOtokyuMenberNoCheck()
        {
            CallBackOtokyuMenberNoCheckProcess();
            await Task.Delay(1);
        }
        /// <summary>
        /// 予約内容変更確認画面 確定ボタン UI操作後
        /// </summary>
        private void NextConfirmContentProcess()
        {
            #region 仮予約テーブル削除時間チェック
            // 仮予約テーブルの削除時間を過ぎている場合
            if (CheckDeleteTable())
            {
                // 削除時間を過ぎているため、確認エラー画面の予約完了確認メッセージ文言遷移する
                ConsoleLog.WriteLine("【NextConfirmContentProcess】仮予約テーブル時間削除時間を過ぎている");

                // バックアップデータをクリアする
                localDataStore.BackUpDataClear();

                // 確認エラー画面の予約完了確認メッセージ文言の内容を取得
                var errorStr = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018169");

                // The dialog runs on a thread-pool task that is not awaited, so this method
                // returns at once. The backup was cleared just above, so nothing of the confirm
                // attempt can be rolled back afterwards.
                Task.Run(() => AfteConfirmationReturnToHOMEDialogDisplay(errorStr, string.Empty, "ホーム画面に戻る", 1));
                return;
            }

            #endregion

            // DtaScrStt格納
            SetDtaScrSttBtnConfirmContentClick();

            #region 決済情報確認
            // This runs after DtaScrStt is stored because the payment builders read OperationMode,
            // BusinessKbn, ReservationKbn and JoshahenkoKbn from it. Only the four listed page
            // types use SetDtaPYDtilByEarlyReservation; every other type, the ride-change types
            // included, goes through SetDtaPYDtilBtnConfirmContentClick.
            switch (ViewPageType)
            {
                // 手早く会画面の場合は、新規予約と同じ処理とする
                case ViewPageType.NormalEntry:
                case ViewPageType.QuickReservation:
                case ViewPageType.AdvanceReception:
                case ViewPageType.NightReception:
                    SetDtaPYDtilByEarlyReservation();
                    break;
                default:
                    SetDtaPYDtilBtnConfirmContentClick();
                    break;
            }
            #endregion

            #region 指定席情報確認
            // DtaRLInfo格納
            SetDtaRLInfoBtnConfirmContentClick();
            #endregion

            #region 取消情報確認
            // DtaValidation格納
            SetDtaValidationBtnConfirmContentClick();
            #endregion

            #region 画面遷移
            // 予約完了情報確認画面に遷移する
            TransefarDSAJS113Page();

            
            #endregion
            // The confirm button is re-enabled only on this full path; the early return for an
            // expired table leaves it as it was.
            EntScreenData.SetIsEnabledConfirmButton(true);
        }

        /// <summary>
        /// 予約完了情報確認画面に遷移する処理
        /// </summary>
        private void TransefarDSAJS113Page()
        {
            #region 画面遷移
            // 操作ログ情報格納
            SetDtcIfdataOpeLog(0);

            // 予約完了情報確認画面に遷移する
            navigationService.NavigateChangeModalViewAsync<ReservationCompletePageViewModel>();
            #endregion 画面遷移
        }

        /// <summary>
        /// 取消ボタン クリック後
        /// </summary>
        public void NextCancelApplicationProcess()
        {
            // オーバーレイ処理開始
            _modelInstance.DoShowPopUpActivityIndicator();

            // 処理前 スナップショット
            localDataStore.BackupDataStore();

            // 操作ログ情報格納
            SetDtcIfdataOpeLog(1);

            // 取消情報があれば取り消し処理実施
            var validateAIKey = GetCancelApplicationAIKey();

            // 取消情報なければ処理終了
            if (string.IsNullOrEmpty(validateAIKey))
            {
                // With no cancel key there is no API to call, so the follow-up runs directly and
                // the snapshot taken above is kept.
                AfterCancelApplicationProcess();
                return;
            }

            // 仮予約テーブルの削除時間を過ぎているか確認
            if (CheckDeleteTable())
            {
                // 削除時間を過ぎているため、何も処理せず後続処理を実施
                ConsoleLog.WriteLine("【NextCancelApplicationProcess】仮予約テーブル時間削除時間を過ぎている");

                // バックアップデータをクリアする
                localDataStore.BackUpDataClear();

                // Past the deletion time the snapshot is dropped and the same follow-up runs
                // without an API call; only the remaining path clears DtcIfData and calls the API
                // looked up by the key.
                AfterCancelApplicationProcess();
                return;
            }

            // DtcIfDataクリア
            localDataStore.ClearDtcIfDataByLeavingOperationLog();
            // API通信実施
            ScreenUpDateStartCommunication(_modelInstance
                , new() { Constant.WebApiIdCollection[validateAIKey], }
                , CallBackCancelApplicationProcessing);
        }

        /// <summary>
        /// 取消実施 API処理通信後通知イベント
        /// </summary>
        private async Task CallBackCancelApplication()
        {
            // Runs the common post-cancel step once the cancel API has reported back.
            AfterCancelApplicationProcess();
            await Task.Delay(1);
        }
        /// <summary>
        /// 決済内容削除 API処理通信後通知イベント
        /// </summary>
        private async Task CallBackDeleteApplication()
        {
            AfterDeleteApplicationProcess();
            await Task.Delay(1);
        }

        /// <summary>
        /// 共通： ダイアログ表示処理
        /// メッセージ＋ボタンが１つの場合
        /// </summary>
        /// <param name="aErrorStr">メッセージ</param>
        /// <param name="aButtonStr">ボタン文字</param>
        /// <param name="aCallback">モーダル非表示時の処理</param>
        private void ShowDisplayAlert(String aErrorStr, String aButtonStr, Action aCallback = null)
        {
            // The single-button dialog has an empty title and uses ShowSystemAlertDialog as its
            // error handler. PushAsync is not awaited, so the caller continues while the popup is
            // shown.
            PopUpAlertDlog popupAlertDlog = new PopUpAlertDlog(string.Empty, aErrorStr, aButtonStr, aCallback, ShowSystemAlertDialog);
            Mopups.Services.MopupService.Instance.PushAsync(popupAlertDlog);
        }

        /// <summary>
        /// 共通： ダイアログ表示処理
        /// メッセージ＋ボタンが２つの場合
        /// </summary>
        /// <param name="aTitle">タイトル</param>
        /// <param name="aMessage">メッセージ</param>
        /// <param name="aLeftButtonStr">左側ボタン文字</param>
        /// <param name="aRightButtonStr">右側ボタン文字</param>
        /// <param name="aLeftCallBack">左側モーダル非表示時の処理</param>
        /// <param name="aRightCallBack">右側モーダル非表示時の処理</param>
        private void ShowDisplayAlert(String aTitle, String aMessage, String aLeftButtonStr, String aRightButtonStr, Action aLeftCallBack = null, Action aRightCallBack = null)
        {
            // Same as the single-button overload but with a title and a callback for each button;
            // either callback may be null.
            PopUpAlertDlog popupAlertDlog = new PopUpAlertDlog(aTitle, aMessage, aLeftButtonStr, aRightButtonStr, aLeftCallBack, aRightCallBack, ShowSystemAlertDialog);
            Mopups.Services.MopupService.Instance.PushAsync(popupAlertDlog);
        }
        #endregion

        #region 内部メソッド

        /// <summary>
        /// API通信後通知処理
        /// </summary>
        private void CallBackGetServerBusinessDateProcessing()
        {
            // Each *Processing method is handed to the model as an API completion callback and
            // does nothing but raise a self event with its own constant, so the follow-up work
            // always goes through the view model's event path.
            ViewModelSelfEvent(EVENT_PARAM_CALL_GET_SERVER_BUSINESS_DATE);
        }
        /// <summary>
        /// API通信後通知処理
        /// </summary>
        private void CallBackGetMembershipManagementInformationProcessing()
        {
            ViewModelSelfEvent(EVENT_PARAM_CALL_GET_MEMBERSHIP_MANAGEMENT_INFORMATION);
        }
        /// <summary>
        /// API通信後通知処理
        /// </summary>
        private void CallBackApiProcessing()
        {
            ViewModelSelfEvent(EVENT_PARAM_CALL_API);
        }

        /// <summary>
        /// API通信後通知処理
        /// </summary>
        private void CallBackApiProcessingByAi411()
        {
            ViewModelSelfEvent(EVENT_PARAM_CALL_API_AI411);
        }

        /// <summary>
        /// API通信後通知処理
        /// </summary>
        private void CallBackApiProcessingByAi412()
        {
            ViewModelSelfEvent(EVENT_PARAM_CALL_API_AI412);
        }

        /// <summary>
        /// オトク・会員番号チェック APIコール処理後通知処理
        /// </summary>
        private void CallBackOtokyuMenberNoCheckProcessing()
        {
            ViewModelSelfEvent(EVENT_PARAM_CALL_OTOKYU_MENBER_NO_CHECK);
        }

        /// <summary>
        /// 予約内容変更確認画面 予約取消処理 APIコール処理後通知処理
        /// </summary>
        private void CallBackCancelApplicationProcessing()
        {
            ViewModelSelfEvent(EVENT_PARAM_CALL_CANCEL_APPLICATION);
        }

        /// <summary>
        /// 決済内容変更確認画面 APIコール処理後通知処理
        /// </summary>
        private void CallBackDeleteApplicationProcessing()
        {
            ViewModelSelfEvent(EVENT_PARAM_CALL_DEKETE_APPLICATION);
        }
        #endregion

        /// <summary>
        /// ダイアログ結果通知処理
        /// </summary>
        /// <param name="pos">ダイアログで押下したボタンの位置</param>
        public override void DialogResult(int pos)
        {
            // Each case value picks one follow-up. Screen codes first prepare the target screen's
            // data store and then open it as a modal, while 102, 9401 and 201 switch tabs and pop
            // to the root modal. Any value not listed is handed to the base DialogResult.
            switch (pos)
            {
                case 107: // DSAJS107新幹線リレー対応設備表示画面に遷移する
                    SetDataStoreDSAJS107();
                    navigationService.NavigateChangeModalViewAsync<EquipmentCommodityPageViewModel>();
                    break;
                case 108: // DSAJS108	座席図面画面
                    SetDataStoreDSAJS108();
                    navigationService.NavigateChangeModalViewAsync<SeatMapPageViewModel>();
                    break;
                case 102: // サーバ日付情報取得不可エラー：HOME画面に遷移する
                    navigationService.TabPageMove(2);
                    navigationService.PopToRootModalAsync();
                    break;
                case 105: // DSAJS105	予約検索結果照会画面
                    SetInitializeDataStoreDSAJS105();
                    navigationService.NavigateChangeModalViewAsync<RouteSearchResultPageViewModel>();
                    break;
                // 1053 opens the same search result screen as 105 but prepares its data store with
                // the FromSoki initializer.
                case 1053: // DSAJS105	予約検索結果照会画面
                    SetInitializeDataStoreDSAJS105FromSoki();
                    navigationService.NavigateChangeModalViewAsync<RouteSearchResultPageViewModel>();
                    break;
                case 9401: // 記念券：表示失敗。 HOME画面に遷移する
                    navigationService.TabPageMove(1);
                    navigationService.PopToRootModalAsync();
                    break;
                case 201: // 予約画面：取り消し（DSAJS202 予約照会へ）
                    // The cancel-click screen state is stored before leaving, so it is in place
                    // when the tab switch happens.
                    SetDtaScrSttBtnCancelClick();
                    navigationService.TabPageMove(3);
                    navigationService.PopToRootModalAsync();
                    break;
                case 0: // オトク会員使用登録の既使用チェック（削減キャンセル）
                case 4: // オトク会員使用登録の既使用チェック（クリティカルキャンセル）
                    // Cases 0 and 4 do nothing when the parent is DSAJS111. Otherwise the snapshot
                    // from BackupDataStore is restored, which brings back the data as it was
                    // before the seat change or cancel began.
                    if (localDataStore.GetDataStore<DtaScrStt>().TransitionParent == "DSAJS111")
                    {
                        // DSAJS111注意確認画面の「確定」ボタンを直接押下した場合はDSAJS111で再処理する。
                        break;
                    }
                    // 削除から予約変更へ入った場合
                    // 「オトク番号が使用済みです」ポップアップでキャンセルを押した場合のみ先頭にバックする

                    // 確認画面の表示データを戻す
                    localDataStore.RollBackDataStore();
                    break;
                // Confirming here drops the snapshot and replaces DtcIfdata with an empty instance
                // before calling AI-306 again, so the rerun starts from an empty interface result.
                // Its completion raises EVENT_PARAM_CALL_OTOKYU_MENBER_NO_CHECK through
                // CallBackOtokyuMenberNoCheckProcessing.
                case 112306: // オトク会員使用登録の既使用チェック（削減確定）
                    // オーバーレイ処理開始
                    (_modelInstance as ConfirmSubscriptionPageModel).DoShowPopUpActivityIndicator();

                    // バックアップデータをクリア
                    localDataStore.BackUpDataClear();

                    // Initializeの結果をクリア
                    localDataStore.SetDataStore(new DtcIfdata());

                    // 会員管理情報提供 Initialize呼び出し
                    (_modelInstance as ConfirmSubscriptionPageModel).CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-306"]
                         , CallBackOtokyuMenberNoCheckProcessing);
                    break;
                default:
                    base.DialogResult(pos);
                    break;
            }
        }

        #region IDisposable Support
        /// <summary>
        /// このビューモデルで使用しているリソースの破棄を行います。
        /// </summary>
        public override void Dispose()
        {
            // The model is released and nulled first, then the screen data is cleared and reset,
            // and the base Dispose runs last. The null-conditional call tolerates a model that was
            // already released.
            _modelInstance?.Dispose();
            _modelInstance = null;

            // データストアを初期化
            base.ClearProperty(_entScreenData);
            _entScreenData = default;

            base.Dispose();
        }
        #endregion IDisposable Support

        #region API共通処理
        /// <summary>
        /// DtaCCInfoのCcinfosの情報を格納処理（予約取消ボタン）
        /// </summary>
        public void SetDtaCCInfoBtnCancelApplication()
        {
            // Builds one CCInfo from the receipts by hope number. The Kibo 1 receipt is required,
            // because First throws if it is absent, while UkeNo2 and UkeNo3 stay null when no
            // receipt has Kibo 2 or 3. For example, receipts with Kibo 1 and 3 give UkeNo1 and
            // UkeNo3 set and UkeNo2 null. Any existing Ccinfos are replaced.
            DtaCCInfo tmpDtaCCInfo = localDataStore.GetDataStore<DtaCCInfo>();
            DtaPYDtil dtaPYDtilData = localDataStore.GetDataStore<DtaPYDtil>();

            CCInfo CCInfoData = new CCInfo();

            CCInfoData.UkeNo1 = dtaPYDtilData.Receipts.First(x => x.Kibo == 1).UkeNo;
            CCInfoData.UkeNo2 = dtaPYDtilData.Receipts.FirstOrDefault(x => x.Kibo == 2)?.UkeNo;
            CCInfoData.UkeNo3 = dtaPYDtilData.Receipts.FirstOrDefault(x => x.Kibo == 3)?.UkeNo;

            tmpDtaCCInfo.Ccinfos = new CCInfo[] { CCInfoData, };

            localDataStore.SetDataStore(tmpDtaCCInfo);
        }

        /// <summary>
        /// DtaCCInfoのCcinfosの情報を格納処理（予約詳細削除ボタン）
        /// </summary>
        public void SetDtaCCInfoBtnDeleteApplicationDetails()
        {
            DtaCCInfo tmpDtaCCInfo = localDataStore.GetDataStore<DtaCCInfo>();
            DtaPYDtil dtaPYDtilData = localDataStore.GetDataStore<DtaPYDtil>();

            CCInfo CCInfoData = new CCInfo();

            // Only the receipt of the selected hope tab is used, and it always goes into UkeNo1;
            // with SelectedHopeTabNo 2, the Kibo 2 receipt number becomes UkeNo1. A missing match
            // makes First throw.
            CCInfoData.UkeNo1 = dtaPYDtilData.Receipts.First(x => x.Kibo == this.EntScreenData.SelectedHopeTabNo).UkeNo;

            tmpDtaCCInfo.Ccinfos = new CCInfo[] { CCInfoData, };

            localDataStore.SetDataStore(tmpDtaCCInfo);
        }

        /// <summary>
        /// DtaPYDtilのAdditionalInfoを格納処理（初回予約登録引数使用時）
        /// </summary>
        private void SetDtaPYDtilByCallApiJizenYoyakuMoshikomi()
        {
            // ***** 決済内容情報 *****
            DtaPYDtil tmpPydtilData = localDataStore.GetDataStore<DtaPYDtil>();
            // The receipt whose Kibo matches the converted OrderHope is updated in place, or
            // appended when there is none, and other receipts are kept. For example, receipts with
            // Kibo 1 and 2 and an OrderHope converting to 3 give three receipts, the new one
            // carrying the first ReceiptInfo number.
            DtaScrStt tmpScrSttData = localDataStore.GetDataStore<DtaScrStt>();

            // 予約情報の格納
            // 検索条件確定画面の見つからない場合の対応不要の為処理実施
            var tmpReceipts = tmpPydtilData.Receipts?.ToList() ?? new();// Pydtilに持たせる券面なので、画面入力の予約内容より選択テーブルの情報を優先
            var editingReceipt = tmpReceipts.FirstOrDefault(x => x.Kibo == Functions.ToInt(tmpScrSttData.OrderHope));
            if (editingReceipt == null)
            {
                editingReceipt = new();
                tmpReceipts.Add(editingReceipt);
            }
            editingReceipt.UkeNo = localDataStore.GetDataStore<DtaRLInfo>().ReceiptInfo.First().ReceiptNumber;
            editingReceipt.Kibo = Functions.ToInt(tmpScrSttData.OrderHope); // 表示順から希望№へ
            // Writing back an array replaces Receipts, so a null Receipts becomes a one-element
            // array.
            tmpPydtilData.Receipts = tmpReceipts.ToArray();

            localDataStore.SetDataStore(tmpPydtilData);
        }

        /// <summary>
        /// 決済内容情報の情報を格納処理（予約確認ボタン）
        /// </summary>
        private void SetDtaPYDtilBtnConfirmContentClick()
        {
            DtaPYDtil tmpPaymentData = localDataStore.GetDataStore<DtaPYDtil>();
            DtaScrStt dtaScrSttData = localDataStore.GetDataStore<DtaScrStt>();
            DtaNadtil dtaNadtilData = localDataStore.GetDataStore<DtaNadtil>();

            // payment is the NADtil row whose KiboNo equals the stored KiboNo and may be null, as
            // may paymentWayEntity, the checked payment way. Every use below guards payment with
            // ?., but not every use of paymentWayEntity.
            NADtilPayment payment = dtaNadtilData.Payments?.FirstOrDefault(x => x.KiboNo == dtaNadtilData.KiboNo);
            PaymentWayEntity paymentWayEntity = EntScreenData.PaymentWayList?.FirstOrDefault(x => x.IsChecked);

            // A fresh AdditionalInfo replaces any earlier one, so each field not set below keeps
            // its default.
            tmpPaymentData.AdditionalInfo = new AdditionalInfo();

            // 乗車変更で無料となるかを判定する
            Func<bool> isFreeTicketOfRideChange = () =>
            {
                // A ride change counts as free only in the two ride-change operation modes and
                // only when PriyoFlg is "2" or "3"; a missing payment row gives false.
                if (dtaScrSttData.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE || dtaScrSttData.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE_RETURN_TRIPONLY)
                {
                    // 優等券額払フラグがON、もしくは優等券利用時のみの場合。
                    if (payment?.PriyoFlg == "2" || payment?.PriyoFlg == "3")
                    {
                        return true;
                    }
                }
                return false;
            };

            // The zero-yen kind is chosen for point use, for a free ride change, or for a
            // seat-change JoshahenkoKbn outside quick reservation. A seat change inside quick
            // reservation, for example, falls through to credit.
            if (dtaScrSttData.OperationMode == DTASCRSTT_OPERATIONMODE_USE_POINT
                || isFreeTicketOfRideChange()
                || (dtaScrSttData.JoshahenkoKbn == DTASCRSTT_JOSHAHENKOKBN_CHANGE_SEAT && !IsQuickReservation()))
            {
                tmpPaymentData.KessaiSbt = DTAPYDTIL_KESSAISBT_ZERO_YEN;
            }
            else
            {
                tmpPaymentData.KessaiSbt = DTAPYDTIL_KESSAISBT_CREDIT;
            }

            // The card value is set in every case except point use and a free ride change.
            // RideChangeSeat takes the existing CardToken of the payment row, and any other page
            // type takes CreditNo of the checked payment way, which must then exist.
            if (dtaScrSttData.OperationMode != DTASCRSTT_OPERATIONMODE_USE_POINT
                && !isFreeTicketOfRideChange())
            {
                // 乗車変更の場合のみ以下のパターンによるカード取消可否を参照
                tmpPaymentData.AdditionalInfo.CardCnt = ViewPageType == ViewPageType.RideChangeSeat ? payment?.CardToken : paymentWayEntity.CreditNo;
            }

            // 枚数使用券情報の格納
            var receipt = new List<Receipt>();
            // A new booking in normal or night reservation, or a change in normal reservation,
            // gets one Receipt for each ReceiptInfo entry in DtaRLInfo.
            if ((dtaScrSttData.BusinessKbn == DTASCRSTT_BUSINESSKBN_YOYAKU && (dtaScrSttData.ReservationKbn == DTASCRSTT_RESERVATIONKBN_NOMAL_RESERVATION || dtaScrSttData.ReservationKbn == DTASCRSTT_RESERVATIONKBN_NIGHT_RESERVATION))
                || (dtaScrSttData.BusinessKbn == DTASCRSTT_BUSINESSKBN_HENKOU && dtaScrSttData.ReservationKbn == DTASCRSTT_RESERVATIONKBN_NOMAL_RESERVATION))
            {
                // 新規予約or事前問合せ完了or（取消以外の乗り継ぎも含む）
                foreach (var reservation in localDataStore.GetDataStore<DtaRLInfo>().ReceiptInfo)
                {
                    receipt.Add(new Receipt { UkeNo = reservation.ReceiptNumber });
                }
            }
            else if (dtaScrSttData.BusinessKbn == DTASCRSTT_BUSINESSKBN_KESSAI)
            {
                string grpUkeNoData = string.Empty;
                // For a settlement, SansyKiboNo chooses which UkeNo of DtaNadtil is used, and 0 is
                // handled like 1. A value outside 0 to 3, or an empty UkeNo, adds no receipt.
                switch (dtaNadtilData.SansyKiboNo)
                {
                    case 0:
                    case 1:
                        grpUkeNoData = dtaNadtilData.UkeNo1;
                        break;
                    case 2:
                        grpUkeNoData = dtaNadtilData.UkeNo2;
                        break;
                    case 3:
                        grpUkeNoData = dtaNadtilData.UkeNo3;
                        break;
                }

                if (!string.IsNullOrEmpty(grpUkeNoData))
                {
                    receipt.Add(new Receipt { UkeNo = grpUkeNoData });
                }
            }

            // Receipts is replaced only when something was collected; otherwise the existing
            // Receipts stays unchanged.
            if (receipt.Any())
            {
                tmpPaymentData.Receipts = receipt.ToArray();
            }

            #region セキュリティコードの付帯情報格納
            // プロパティ値取得
            var appSetting = localDataStore.GetDataStore<AppSettings>();

            // 2020年7月にあったセキュリティコード以外を登録する処理がなくなっている為、セキュリティコードだけ取得している。
            // 決済方針設定しない、または、決済方針が0で、券種がクレカ決済（新規予約の券種）

            Func<bool> isSetSecCode = () =>
            {
                // SecCode is sent in four cases: for a normal new booking in normal or favorite
                // mode when the SecCodeUnnecessaryFlg setting is "0", for any settlement, for a
                // date change that is not a free ride change, and for a seat change in quick
                // reservation.
                if ("0" == appSetting.GetAppSettingData("SecCodeUnnecessaryFlg")
                && dtaScrSttData.BusinessKbn == DTASCRSTT_BUSINESSKBN_YOYAKU
                && dtaScrSttData.ReservationKbn == DTASCRSTT_RESERVATIONKBN_NOMAL_RESERVATION)
                {
                    if (dtaScrSttData.OperationMode == DTASCRSTT_OPERATIONMODE_NOMAL_APPLICATION || dtaScrSttData.OperationMode == DTASCRSTT_OPERATIONMODE_FAVORITE)
                    {
                        return true;
                    }
                }

                if (dtaScrSttData.BusinessKbn == DTASCRSTT_BUSINESSKBN_KESSAI)
                {
                    return true;
                }
                if (dtaScrSttData.JoshahenkoKbn == DTASCRSTT_JOSHAHENKOKBN_CHANGE_DATE
                && !isFreeTicketOfRideChange())
                {
                    return true;
                }
                if (dtaScrSttData.JoshahenkoKbn == DTASCRSTT_JOSHAHENKOKBN_CHANGE_SEAT
                && IsQuickReservation())
                {
                    return true;
                }
                return false;
            };

            if (isSetSecCode())
            {
                // SecCode stays null when no payment way is checked.
                tmpPaymentData.AdditionalInfo.SecCode = paymentWayEntity?.SecurityCode;
            }

            // For ride change kind 2 the search conditions come from the existing payment row;
            // the fields below stay null when no payment row was found.
            if (dtaScrSttData.JoshahenkoKbn == DTASCRSTT_JOSHAHENKOKBN_CHANGE_SEAT)
            {
                tmpPaymentData.AdditionalInfo.WbSbt = payment?.WbSbt;
                // The two known search kinds of the payment row are mapped to the DTAPYDTIL
                // constants, and any other value, null included, is copied unchanged.
                if (payment?.SearchKbn == DTANADTIL_SEARCHKBN_SPECIFY_DIRECT_SECTION)
                {
                    tmpPaymentData.AdditionalInfo.SearchKbn = DTAPYDTIL_SERCHKBN_SPECIFY_DIRECT_SECTION;
                }
                else if (payment?.SearchKbn == DTANADTIL_SEARCHKBN_SPECIFY_VIA_STATION)
                {
                    tmpPaymentData.AdditionalInfo.SearchKbn = DTAPYDTIL_SERCHKBN_SPECIFY_VIA_STATION;
                }
                else
                {
                    tmpPaymentData.AdditionalInfo.SearchKbn = payment?.SearchKbn;
                }
                tmpPaymentData.AdditionalInfo.KansenFlg = payment?.KansenFlg;
                tmpPaymentData.AdditionalInfo.KosokJogaiFlg = payment?.KosokuJogaiFlg;
                tmpPaymentData.AdditionalInfo.ZairaiFlg = payment?.ZairaiFlg;
                tmpPaymentData.AdditionalInfo.LocalJogaiFlg = payment?.LocalJogaiFlg;
            }
            else if (dtaScrSttData.BusinessKbn == DTASCRSTT_BUSINESSKBN_YOYAKU || dtaScrSttData.JoshahenkoKbn == DTASCRSTT_JOSHAHENKOKBN_CHANGE_DATE)
            {
                // A return-trip-only ride change reads the return conditions, and every other case
                // reads the outbound ones. Unlike the seat-change branch, a SerchKbn matching
                // neither known kind leaves SearchKbn unset.
                var tmpPHCond = dtaScrSttData.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE_RETURN_TRIPONLY ? localDataStore.GetDataStore<DtaRTCond>().Rtcond : localDataStore.GetDataStore<DtaOBCond>().Obcond;
                tmpPaymentData.AdditionalInfo.WbSbt = tmpPHCond.WbSbt;
                if (tmpPHCond.SerchKbn == DTAPHCOND_SERCHKBN_SPECIFY_DIRECT_SECTION)
                {
                    tmpPaymentData.AdditionalInfo.SearchKbn = DTAPYDTIL_SERCHKBN_SPECIFY_DIRECT_SECTION;
                }
                else if (tmpPHCond.SerchKbn == DTAPHCOND_SERCHKBN_SPECIFY_VIA_STATION)
                {
                    tmpPaymentData.AdditionalInfo.SearchKbn = DTAPYDTIL_SERCHKBN_SPECIFY_VIA_STATION;
                }
                tmpPaymentData.AdditionalInfo.KansenFlg = tmpPHCond.KansenFlg;
                tmpPaymentData.AdditionalInfo.KosokJogaiFlg = tmpPHCond.KosokuJogaiFlg;
                tmpPaymentData.AdditionalInfo.ZairaiFlg = tmpPHCond.ZairaiFlg;
                tmpPaymentData.AdditionalInfo.LocalJogaiFlg = tmpPHCond.LocalJogaiFlg;
            }
            #endregion


            #region オトク登録
            // Seat changes copy the HolidayClub numbers when OtokyusyoFlg is "1" or "2". The
            // booking and date-change types take the numbers from DtaOKKrst only when
            // IsSelectOtokyu is true, and any other page type leaves OtokyuBangoIf as it was.
            switch (ViewPageType)
            {
                case ViewPageType.RideChangeSeat:
                case ViewPageType.RideChangeSeatQuick:
                    // 乗車変更（座席変更）の場合、オトク会員情報は既に登録されているので除外
                    if (payment?.OtokyusyoFlg == "1"
                        || payment?.OtokyusyoFlg == "2")
                    {
                        tmpPaymentData.OtokyuBangoIf = dtaNadtilData.HolidayClub.Select(x => new OtokyuBangoIf
                        {
                            OtokyuKaiinNo = x.OtokyuNo
                        }).ToArray();
                    }
                    break;
                case ViewPageType.NormalEntry:
                case ViewPageType.QuickReservation:
                case ViewPageType.AdvanceReception:
                case ViewPageType.NightReception:
                case ViewPageType.RideChangeDatetime:
                case ViewPageType.RideChangeDatetimeFukuroOnly:
                    // 乗車変更（座席変更）以外の場合、オトク会員情報を付与する
                    if (IsSelectOtokyu())
                    {
                        tmpPaymentData.OtokyuBangoIf = localDataStore.GetDataStore<DtaOKKrst>().OtokyuKaiinNos.Select(x => new OtokyuBangoIf
                        {
                            OtokyuKaiinNo = x.OtokyuKaiinNo,
                        }).ToArray();
                    }
                    break;
            }
            #endregion

            // 文字数チェック値に""が入っていた場合にnullを挿入する。
            if (string.IsNullOrEmpty(tmpPaymentData.AdditionalInfo.WbSbt))
            {
                // This runs after every branch that can set WbSbt, so an empty string from either
                // condition source is always stored as null.
                tmpPaymentData.AdditionalInfo.WbSbt = null;
            }

            // 格納
            localDataStore.SetDataStore(tmpPaymentData);
        }
        #endregion
    }
}
