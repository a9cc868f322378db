/*
 * Builds and drives the unused-ticket detail screen (screen id DSAJS202) from reservation data
 * held in localDataStore. The constructor maps button names and self-event keys to handlers.
 * Start-up then runs as a chain: InitializeAsync creates the model, InitialProcessingStartAsync
 * fires the server-date event, and its callback either shows details straight from stored data or
 * requests reservation details, whose callback validates, may request URL encryption, or shows the
 * screen. CreateScreen fills the shared _entScreenData and _kiboNo fields, and republishing
 * through EntScreenData refreshes bindings. DialogResult routes popup results back into
 * navigation, data-store rollback or API retries.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using Microsoft.Maui.Controls;
using Mopups.Services;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Microsoft.Maui.ApplicationModel;
using Mopups.Pages;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS202
{
    public partial class UnusedTicketDetailsPageViewModel : BusinessViewModel
    {
        #region 画面作成
        /// <summary>
        /// 画面表示内容の作成
        /// </summary>
        private void CreateScreen()
        {
            // Both stores are read straight from localDataStore, and lDtaNadtilData is
            // dereferenced without a null check, so CreateScreen needs reservation detail data to
            // be stored already.
            DtaTAMilt lDtaTAMiltData = localDataStore.GetDataStore<DtaTAMilt>();
            DtaNadtil lDtaNadtilData = localDataStore.GetDataStore<DtaNadtil>();

            // A new entity replaces the previous one on every call, so a rebuild drops earlier
            // list entries and tab selection. Bindings only see the new object once a caller
            // assigns EntScreenData, as EVT_UpdateView does.
            _entScreenData = new UnusedTicketDetailsPageEntity();
            _entScreenData.UnusedTicketDetailsSubscriptionList = new ObservableCollection<UnusedTicketDetailsSubscriptionEntity>();

            // YoyakujtKbn codes "0", "2" and "4" each give one entry with wish number 0. Code "5"
            // joins them only when YaukeNo is non-empty; for example, "5" with an empty YaukeNo
            // fails here and reaches the next branch instead.
            if (lDtaNadtilData.YoyakujtKbn == "0" ||
                lDtaNadtilData.YoyakujtKbn == "2" ||
                lDtaNadtilData.YoyakujtKbn == "4" ||
                (lDtaNadtilData.YoyakujtKbn == "5" && !string.IsNullOrEmpty(lDtaNadtilData.YaukeNo)))
            {
                // Each SetUnusedTicketDetailsInfo call is preceded by the matching _kiboNo
                // assignment, so this order must be kept. After CreateScreen finishes, the field
                // holds the last value assigned.
                _kiboNo = 0;
                UnusedTicketDetailsSubscriptionEntity lSubscription = new UnusedTicketDetailsSubscriptionEntity();
                _entScreenData.UnusedTicketDetailsSubscriptionList.Add(SetUnusedTicketDetailsInfo(lSubscription, lDtaTAMiltData, lDtaNadtilData));
            }
            else if (lDtaNadtilData.YoyakujtKbn == "1" || lDtaNadtilData.YoyakujtKbn == "5")
            {
                //第1希望
                if (lDtaNadtilData.Reservations.Any(x => x.KiboNo == 1))
                {
                    _kiboNo = 1;
                    UnusedTicketDetailsSubscriptionEntity lSubscription1 = new UnusedTicketDetailsSubscriptionEntity();
                    _entScreenData.UnusedTicketDetailsSubscriptionList.Add(SetUnusedTicketDetailsInfo(lSubscription1, lDtaTAMiltData, lDtaNadtilData));
                }

                //第2希望
                if (lDtaNadtilData.Reservations.Any(x => x.KiboNo == 2))
                {
                    // Entries are added in wish order 1, 2, 3, and only for numbers present in
                    // Reservations. For example, reservations with KiboNo 1 and 3 give a two-entry
                    // list, and _kiboNo ends at 3.
                    _kiboNo = 2;
                    UnusedTicketDetailsSubscriptionEntity lSubscription2 = new UnusedTicketDetailsSubscriptionEntity();
                    _entScreenData.UnusedTicketDetailsSubscriptionList.Add(SetUnusedTicketDetailsInfo(lSubscription2, lDtaTAMiltData, lDtaNadtilData));
                }

                //第3希望
                if (lDtaNadtilData.Reservations.Any(x => x.KiboNo == 3))
                {
                    _kiboNo = 3;
                    UnusedTicketDetailsSubscriptionEntity lSubscription3 = new UnusedTicketDetailsSubscriptionEntity();
                    _entScreenData.UnusedTicketDetailsSubscriptionList.Add(SetUnusedTicketDetailsInfo(lSubscription3, lDtaTAMiltData, lDtaNadtilData));
                }

                // Only this multi-wish branch resets the selected tab to the first wish; the other
                // branches leave the new entity's default.
                _entScreenData.SelectedHopeTabNo = 1;
            }
            else if (lDtaNadtilData.YoyakujtKbn == "3")
            {
                // For code "3", the single entry uses the wish number stored on DtaNadtil itself.
                // When no branch matches, the list stays empty, but the fields below are still
                // filled.
                _kiboNo = lDtaNadtilData.KiboNo;
                UnusedTicketDetailsSubscriptionEntity lSubscription = new UnusedTicketDetailsSubscriptionEntity();
                _entScreenData.UnusedTicketDetailsSubscriptionList.Add(SetUnusedTicketDetailsInfo(lSubscription, lDtaTAMiltData, lDtaNadtilData));
            }

            // These derived texts and flags are computed from the same two stores after the list
            // is built, so they do not depend on which branch ran.
            _entScreenData.ReservationOrReceptionNumText = GetReservationOrReceptionNumText(lDtaTAMiltData, lDtaNadtilData);
            _entScreenData.ReservationContentWord = GetReservationContentWord(lDtaTAMiltData, lDtaNadtilData);
            _entScreenData.IsVisibleHopeTab = IsShowHopeTab(lDtaTAMiltData, lDtaNadtilData);
            _entScreenData.FavoriteRegistrationText = GetVavoriteState(lDtaTAMiltData, lDtaNadtilData);
            _entScreenData.CancelReservationsReceivedAdvanceButtonText = GetCancelReservationsReceivedAdvanceInfo(lDtaTAMiltData, lDtaNadtilData);
            _entScreenData.GuidanceWord = GetGuidanceWord(lDtaTAMiltData);
            _entScreenData.IsVisibleAdvanceReceptionResultView = GetAdvanceReceptionResultView(lDtaTAMiltData);

            //早期予約アイコン
            _entScreenData.SoukiIconStatus = GetFastReservationIconText(lDtaNadtilData);
            // Visibility follows a comparison with string.Empty only, so any other value, null
            // included, makes the icon visible.
            if (_entScreenData.SoukiIconStatus == string.Empty)
            {
                _entScreenData.SoukiIconVisible = false;
            }
            else
            {
                _entScreenData.SoukiIconVisible = true;
            }

            //運行情報
            _entScreenData.SuspensionInformationIsVisible = false;
            // Both notices start hidden. They can only appear when YusoJhohenKahi is true (null
            // counts as false). Status "1" shows the suspension notice and status "2" the delay
            // notice; each forces the other off, and any other status keeps both hidden.
            _entScreenData.DelayInformationIsVisible = false;
            if (lDtaNadtilData.YusoJhohenKahi.GetValueOrDefault())
            {
                if (lDtaNadtilData.YusoStatus == "1")
                {
                    //運休
                    _entScreenData.SuspensionInformationIsVisible = true;
                    _entScreenData.SuspensionInformationBoldText = FORMAT_STR_SUSPENSION_INFORMATION_BOLD;
                    _entScreenData.SuspensionInInformationText = FORMAT_STR_YUSO_INFORMATION_NONE;
                    _entScreenData.DelayInformationIsVisible = false;
                }
                else if (lDtaNadtilData.YusoStatus == "2")
                {
                    //遅延
                    _entScreenData.DelayInformationIsVisible = true;
                    _entScreenData.DelayInformationBoldText = FORMAT_STR_DELAY_INFORMATION_BOLD;
                    _entScreenData.DelayInformationText = FORMAT_STR_YUSO_INFORMATION_NONE;
                    _entScreenData.SuspensionInformationIsVisible = false;
                }
            }
        }

        /// <summary>
        /// プッシュ通知既読管理の確認
        /// </summary>
        private void PushTableProcess(List<PushNoticeReadManage> aPushNoticeReadManage, string aReservationKey)
        {
            // The table update runs once at most, however many records match. It needs a non-empty
            // key and an unread record (ReadFlg "0") whose Parameter contains the key as a
            // substring. For example, key "AB12" matches Parameter "x=AB12&y=1".
            if (!string.IsNullOrEmpty(aReservationKey) &&
                aPushNoticeReadManage.FirstOrDefault(x => x.ReadFlg == "0" &&
                    !string.IsNullOrEmpty(x.Parameter) && x.Parameter.Contains(aReservationKey)) != null)
            {
                SetPushNotificationHistoryDetailsTable();
            }
        }

        /// <summary>
        /// 予約番号に対応するPNR参照の取得
        /// </summary>
        private string GetPnrReference(DtaNadtil aDtaNadtil)
        {
            // Searches DtaNAHtry reservations first, then DtaTKHtry usage contents, and returns
            // the PnrRef of the first record with the same YoyakuNo. An empty YoyakuNo, empty
            // arrays or no match all give string.Empty.
            if (!string.IsNullOrEmpty(aDtaNadtil.YoyakuNo))
            {
                DtaNAHtry lDtaNAHtry = localDataStore.GetDataStore<DtaNAHtry>();
                if (lDtaNAHtry.Reservations != null && lDtaNAHtry.Reservations.Length != 0)
                {
                    foreach (Reservation lReservation in lDtaNAHtry.Reservations)
                    {
                        if (lReservation.YoyakuNo == aDtaNadtil.YoyakuNo)
                        {
                            return lReservation.PnrRef;
                        }
                    }
                }

                DtaTKHtry lDtaTKHtry = localDataStore.GetDataStore<DtaTKHtry>();
                if (lDtaTKHtry.ContentsOfUses != null && lDtaTKHtry.ContentsOfUses.Length != 0)
                {
                    foreach (ContentsOfUse lContentsOfUse in lDtaTKHtry.ContentsOfUses)
                    {
                        if (lContentsOfUse.YoyakuNo == aDtaNadtil.YoyakuNo)
                        {
                            return lContentsOfUse.PnrRef;
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 遷移元画面IDの取得
        /// </summary>
        private string GetDtaScrSttTransitionParent()
        {
            // The null-conditional returns null instead of throwing when no DtaScrStt is stored.
            return localDataStore.GetDataStore<DtaScrStt>()?.TransitionParent;
        }

        /// <summary>
        /// 早期予約状態なし、または座割更改フラグありの判定
        /// </summary>
        private bool IsSokiyoyakuStatusZawarikokaiFlg()
        {
            DtaNadtil lDtaNadtilData = localDataStore.GetDataStore<DtaNadtil>();
            // Returns true when there is no early-reservation status, or when ZawarikokaiFlg is
            // true (null counts as false); otherwise returns false.
            if (lDtaNadtilData.SokiyoyakuStatus == null)
            {
                return true;
            }
            if (lDtaNadtilData.ZawarikokaiFlg.GetValueOrDefault())
            {
                return true;
            }
            return false;
        }
        #endregion

        #region プロパティエリア
        /// <summary>
        /// Raises PropertyChanged only when the value actually changes.
        /// </summary>
        public ePaymentType PaymentType
        {
            get { return _paymentType; }
            set
            {
                if (_paymentType != value)
                {
                    _paymentType = value;
                    OnPropertyChanged(nameof(PaymentType));
                }
            }
        }
        /// <summary>
        /// Unlike PaymentType, this setter raises PropertyChanged even for the same instance.
        /// Assigning _entScreenData back to it forces the view to rebind after in-place edits.
        /// </summary>
        public UnusedTicketDetailsPageEntity EntScreenData
        {
            get { return _entScreenData; }
            set
            {
                _entScreenData = value;
                OnPropertyChanged(nameof(EntScreenData));
            }
        }
        #endregion

        public ICommand ShareCommand { get; }

        public ICommand HopeTabTappedCommand { get; }
        public ICommand ExpandDetailPointAreaCommand { get; }

        /// <summary>
        /// WebApi実施時のリトライポップアップメッセージIDテーブル
        /// メッセージIDがリトライ可能時のIDテーブル、各画面実装時にこのオーバーライドを追加していく必要がある。
        /// </summary>
        private Dictionary<string, int> WebApiRetryIdTbl = new Dictionary<string, int>
        {
            { "AI-421", PosID_DSAJS202_Retry_Send_AI_KEY_421 },// 申込選択商品マスタ存在チェック予約内容取得
        };

        /// <summary>
        /// Starts as ePaymentType.NON until a caller assigns PaymentType.
        /// </summary>
        private ePaymentType _paymentType = ePaymentType.NON;

        /// <summary>
        ///  コンストラクタ
        /// </summary>
        public UnusedTicketDetailsPageViewModel(Common.Services.INavigationService navigationService)
            : base(navigationService, true)
        {
            // Set before anything else because InitializeAsync passes it to the model constructor.
            ViewModelScreenId = "DSAJS202";

            //ボタンコマンドテーブルの作成
            base.AddCommandFunctionTableBtn("FavoriteRegister", base.ExecButtonFunction(FavoriteRegister_Clicked));
            base.AddCommandFunctionTableBtn("ChangeReservationDetails", base.ExecButtonFunction(ChangeReservationDetails_Clicked));
            base.AddCommandFunctionTableBtn("CancelAPreOrder", base.ExecButtonFunction(CancelAPreOrder_Clicked));
            base.AddCommandFunctionTableBtn("SettlementChangeCreditCard", base.ExecButtonFunction(SettlementChangeCreditCard_Clicked));
            base.AddCommandFunctionTableBtn("Refund", base.ExecButtonFunction(Refund_Clicked));
            // AddEventToCalendar and BtnYusoshogaiHelp are registered directly, while the other
            // buttons are wrapped in base.ExecButtonFunction.
            base.AddCommandFunctionTableBtn("AddEventToCalendar", AddEventToCalendar_Clicked);
            base.AddCommandFunctionTableBtn("IssueAReceipt", base.ExecButtonFunction(IssueReceipt_Clicked));
            base.AddCommandFunctionTableBtn("CheckChangeICCard", base.ExecButtonFunction(CheckChangeICCard_Clicked));
            base.AddCommandFunctionTableBtn("BtnYusoshogaiHelp", BtnYusoshogaiHelp);

            // The share command receives the ApInformation bound to the tapped item.
            ShareCommand = new Command<ApInformation>(async (arg) => await OnShareClicked(arg));

            ExpandDetailPointAreaCommand = new Command<SectionEntity>(async (sec) => await ExpandDetailPointTapped(sec));

            //デリゲートの設定
            AddCommandFunctionTable(EVT_BACK_BUTTON_PROCESS, 
                base.ExecButtonFunction(EVT_BackButtonProcess));
            // Keys passed to ViewModelSelfEvent run these handlers. The EVT_CALL_* entries start
            // model or API work, and the EVT_CALLBACK_* entries handle the results.
            AddCommandFunctionTable(EVT_CALLBACK_GET_SVDATE_PROCESS, 
                EVT_CallBackGetSvDateProcess);
            AddCommandFunctionTable(EVT_CALLBACK_GET_URL_ENCRYPTION_PROCESS, 
                EVT_CallBackGetUrlEncryptionProcess);
            AddCommandFunctionTable(EVT_CALLBACK_GET_RESERVATION_DETAILS_PROCESS, 
                EVT_CallBackGetReservationDetailsProcess);
            AddCommandFunctionTable(EVT_CALLBACK_PURCHASE_HISTORY_LIST_PROCESS, 
                EVT_CallBackPurchaseHistoryListProcess);

            AddCommandFunctionTable(EVT_CALL_GET_SVDATE_INIT_PROCESS, 
                EVT_CallGetSvDateInitProcess);
            AddCommandFunctionTable(EVT_CALL_GET_URL_ENCRYPTION_PROCESS, 
                EVT_CallGetUrlEncryptionProcess);
            AddCommandFunctionTable(EVT_CALL_GET_PURCHASE_HISTORY_LIST_PROCESS, 
                EVT_CallPurchaseHistoryListProcess);
            AddCommandFunctionTable(EVT_CALL_GET_RESERVATION_DETAILS_PROCESS, 
                EVT_CallGetReservationDetailsProcess);
            AddCommandFunctionTable(EVT_CALL_DEVICE_APP_FAVORITE_INFO_MAINTE_PROCESS,
                EVT_CallDeviceAppFavoriteInfoMainteProcess);
            // EVT_UPDATE_VIEW rebuilds the whole screen entity through EVT_UpdateView.
            AddCommandFunctionTable(EVT_UPDATE_VIEW, EVT_UpdateView);

            // The tapped wish tab number arrives as an int.
            HopeTabTappedCommand = new Command<int>(async (val) => await HopeTab_Tapped(val));
        }

        /// <summary>
        ///  初期化処理
        /// </summary>
        public override Task InitializeAsync(object navigationData)
        {
            //モデルクラスの初期化
            _modelInstance = new UnusedTicketDetailsPageModel(this, ViewModelScreenId);
            // The model must exist before the base initialization continues, because every
            // self-event handler calls _modelInstance.
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// OnInitialProcessingStart
        /// 画面の初期化表示が終わった後に実効する処理
        /// </summary>
        /// <returns></returns>
        public override Task InitialProcessingStartAsync()
        {
            //サーバ日付取得コマンドを実行
            ViewModelSelfEvent(EVT_CALL_GET_SVDATE_INIT_PROCESS);
            // The server-date event is queued before the base start processing runs; its callback
            // starts the rest of the chain.
            return base.InitialProcessingStartAsync();
        }

        public override void OnFocused()
        {
            base.OnFocused();

            // Returning focus reruns the start chain unless the previous screen was DSAJS203,
            // DSAJS104 or this screen. For example, coming back from DSAJS501 fetches the server
            // date again, while coming back from DSAJS104 does not. Here DtaScrStt is read without
            // a null check.
            string lTransitionParent = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;
            if (lTransitionParent != "DSAJS203" &&
                lTransitionParent != "DSAJS104" &&
                lTransitionParent != "DSAJS202") {

                //サーバ日付取得コマンドを実行
                ViewModelSelfEvent(EVT_CALL_GET_SVDATE_INIT_PROCESS);
            }
        }

        public override Boolean OnBackKeyPressed()
        {
            //画面が表示中でなければ処理にこない
            if (PageIsVisible)
            {
                // Back processing is queued on the UI dispatcher and not awaited, so
                // base.OnBackKeyPressed returns before navigation finishes. Nothing is queued
                // while the page is hidden.
                Application.Current.Dispatcher.Dispatch(async () => await EVT_BackButtonProcess());
            }

            return base.OnBackKeyPressed();
        }

        /***********************************************************************/
        /* ViewModelSelfEvent規定メソッド                                          */
        /***********************************************************************/
        // <summary>
        /// サーバ日付取得処理
        /// </summary>
        private async Task EVT_CallGetSvDateInitProcess()
        {
            // The model runs business initialization and calls
            // CallBackGetServerBusinessDateProcessing when done. The one-millisecond delay only
            // gives these handlers an await.
            _modelInstance.BusinessInitializationProcessing(
                new Action(CallBackGetServerBusinessDateProcessing));
            await Task.Delay(1);
        }

        // <summary>
        /// 申込内容の暗号化
        /// </summary>
        private async Task EVT_CallGetUrlEncryptionProcess()
        {
            //ブラウザ用URLを作成する
            CreateBrowserURL();

            //申込内容の暗号化
            _modelInstance.CallApiGetUrlEncryption(new Action(CallBackGetUrlEncryptionProcessing));
            // CreateBrowserURL runs before the request so that the URL exists when the encryption
            // call is made.
            await Task.Delay(1);
        }

        // <summary>
        /// 外部購入履歴情報取得
        /// </summary>
        private async Task EVT_CallPurchaseHistoryListProcess()
        {
            // Requests external purchase history; CallBackPurchaseHistoryListProcessing receives
            // the result.
            _modelInstance.CallApiGetPurchaseHistoryListData(new Action(CallBackPurchaseHistoryListProcessing));
            await Task.Delay(1);
        }

        // <summary>
        /// 予約詳細取得
        /// </summary>
        private async Task EVT_CallGetReservationDetailsProcess()
        {
            // The same request and callback are reused by the AI-421 retry in DialogResult.
            _modelInstance.CallApiGetReservationDetail(new Action(CallBackGetReservationDetailsProcessing));
            await Task.Delay(1);
        }

        // <summary>
        /// デバイスアプリお気に入り情報メンテナンス処理
        /// </summary>
        private async Task EVT_CallDeviceAppFavoriteInfoMainteProcess()
        {
            // The AI-802 request is wrapped in screen-update communication, and
            // CallBackDeviceAppFavoriteInfoMainteProcess closes it with
            // ScreenUpDateCommunicationCompleted.
            ScreenUpDateStartCommunication(_modelInstance, new List<List<String>>() { Constant.WebApiIdCollection["AI-802"] }, new Action(CallBackDeviceAppFavoriteInfoMainteProcess));
            await Task.Delay(1);
        }

        // <summary>
        /// サーバ日付取得コールバック
        /// </summary>
        private async Task EVT_CallBackGetSvDateProcess()
        {
            // The previous screens DSAJS104, DSAJS203, DSAJS301 and DSAJS501 skip the API and show
            // details from stored data. Any other screen records RL info and requests reservation
            // details. This list differs from OnFocused: returning from DSAJS301 fetches the date,
            // then takes this stored-data path.
            string lTransitionParent = GetPreviousScreenId();
            if (lTransitionParent == "DSAJS104" ||
                lTransitionParent == "DSAJS203" ||
                lTransitionParent == "DSAJS301" ||
                lTransitionParent == "DSAJS501")
            {
                ShowTicketDetailsFromSecondScreen();
            }
            else
            {
                // RL info is recorded before the detail request so the request sees it.
                SetDtaRLInfo(EVT_CALLBACK_GET_SVDATE_PROCESS);

                //チケットレス向け 予約詳細取得
                ViewModelSelfEvent(EVT_CALL_GET_RESERVATION_DETAILS_PROCESS);
            }
            await Task.Delay(1);
        }
        #region サーバ　エラー時処理

        // <summary>
        ///  申込内容の暗号化コールバック
        /// </summary>
        private async Task EVT_CallBackGetUrlEncryptionProcess()
        {
            // Handler for the EVT_CALLBACK_GET_URL_ENCRYPTION_PROCESS key. It opens the common
            // error page with the comment text for 018082, a go-to-web button and a back button,
            // and passes the URL from GetUrl.
            await navigationService.CommonErrorConfirmationPage(new Action(ShowSystemAlertDialog),
                "COMERRB00",
                this,
                GetCommentCode("018082"),
                MessageIdGeneratorCode(null),
                POPUP_BUTTON_STR_GOTO_WEB,
                POPUP_BUTTON_STR_BACK,
                3,
                0,
                "",
                1,
                GetUrl());
            await Task.Delay(1);
        }
        #endregion

        // <summary>
        /// 外部購入履歴情報更新（未使用チケット）後、表示
        /// </summary>
        private async Task EVT_CallBackPurchaseHistoryListProcess()
        {
            CallBackPurchaseHistoryListProcess();
            await Task.Delay(1);
        }
        #region サーバ　エラー時処理

        // <summary>
        ///  予約詳細取得コールバック
        /// </summary>
        private async Task EVT_CallBackGetReservationDetailsProcess()
        {
            // An empty string from CheckNextProcess means no error; any other text stops the flow
            // after showing it.
            string lErrorPopupMessage = CheckNextProcess();

            // Both buttons carry the same label and the same result,
            // CODE_BACK_TO_RESERVATION_LIST, so either choice takes the back-to-list case in
            // DialogResult. The label depends on whether GetSyosaiSeniId is DSAJS201.
            if (lErrorPopupMessage != string.Empty)
            {
                //ポップアップメッセージを表示
                string lBackButtonText = (GetSyosaiSeniId() == "DSAJS201") ? 
                    POPUP_BUTTON_STR_BACK_DSAJS201 : "ホーム画面に戻る";
                await navigationService.CommonErrorConfirmationPage(new Action(ShowSystemAlertDialog),
                    "COMERRB02",
                    this,
                    lErrorPopupMessage,
                    MessageIdGeneratorCode(null),
                    lBackButtonText,
                    lBackButtonText,
                    CODE_BACK_TO_RESERVATION_LIST,
                    CODE_BACK_TO_RESERVATION_LIST,
                    "",
                    0,
                    "");
                return;
            }

            // When CheckNotAvailableAppProcess returns false, URL encryption is requested and the
            // screen is not shown. When it returns true, the screen is shown unless
            // CheckTicketLessAdvanceMultipleData returns true.
            if (!CheckNotAvailableAppProcess())
            {
                // 申込内容の暗号化
                ViewModelSelfEvent(EVT_CALL_GET_URL_ENCRYPTION_PROCESS);
                return;
            }
            else
            {
                if (!CheckTicketLessAdvanceMultipleData())
                {
                    ShowTicketDetailsScreen();
                }
            }
            await Task.Delay(1);
        }

        #endregion

        // <summary>
        /// デバイスアプリお気に入り情報メンテナンスコールバック
        /// </summary>
        private void CallBackDeviceAppFavoriteInfoMainteProcess()
        {
            // Only the favorite text is recomputed after maintenance. Reassigning EntScreenData
            // rebinds the view, the activity indicator is closed, and the communication started
            // for AI-802 is then completed.
            SetDtaScrStt(EVT_CALLBACK_DEVICE_APP_FAVORITE_INFO_MAINTE_PROCESS);

            DtaTAMilt lDtaTAMiltData = localDataStore.GetDataStore<DtaTAMilt>();
            DtaNadtil lDtaNadtilData = localDataStore.GetDataStore<DtaNadtil>();
            //お気に入り状態
            _entScreenData.FavoriteRegistrationText = GetVavoriteState(lDtaTAMiltData, lDtaNadtilData);
            EntScreenData = _entScreenData;

            _modelInstance.RequestClosePopUpActivityIndicator();

            ScreenUpDateCommunicationCompleted();
        }

        /// <summary>
        /// WebAPIエラー表示アラートを表示する
        /// （switchから分離）
        /// </summary>
        public void ShowErrorCodeDisplayAlert( string msg )
        {
            // The message is passed as the first argument, and PushAsync is not awaited, so the
            // method returns while the popup is still opening.
            var popUp = new PopUpAlertDlog(msg, string.Empty, TEXT_CLOSE_DIALOG, 
                null, new Action(ShowSystemAlertDialog));
            MopupService.Instance.PushAsync(popUp, true);
        }

        /// <summary>
        /// ダイアログ表示結果
        /// </summary>
        /// <param name="pos"></param>
        public override void DialogResult(int pos)
        {
            DtaScrStt lDtaScrSttData = localDataStore.GetDataStore<DtaScrStt>();
            // The screen state is stamped with "DialogResult" for every position before any case
            // runs.
            SetDtaScrStt("DialogResult");

            switch (pos)
            {
                //申込一覧画面に戻る
                case CODE_BACK_TO_RESERVATION_LIST:
                    // The tab is chosen as in EVT_BackButtonProcess, but PopModalAsync is not
                    // awaited here.
                    SetDtaScrStt(EVT_BACK_BUTTON_PROCESS);

                    if (GetSyosaiSeniId() == "DSAJS201")
                    {
                        //DSAJS201
                        navigationService.TabPageMove((int)ScreenGroundData.MainTabDef.SyosaiScreen);
                    }
                    else
                    {
                        //DSAJS107
                        navigationService.TabPageMove((int)ScreenGroundData.MainTabDef.Home);
                    }

                    navigationService.PopModalAsync(true);
                    break;

                case PosID_DSAJS202_Close_Dialog:    //エラーコードアラート表示後
                    // Restores the data store to the copy saved by BackupDataStore, as done before
                    // navigation by the refund, change-reservation and IC card buttons.
                    localDataStore.RollBackDataStore();
                    break;

                case PosID_DSAJS202_Back_DSAJS201: //共通エラーポップアップの戻る
                    navigationService.PopModalAsync(true);
                    break;

                case 6: //クレカログインロック解除コールバック
                    // Reruns the same business initialization as EVT_CallGetSvDateInitProcess,
                    // which restarts the start-up chain.
                    _modelInstance.BusinessInitializationProcessing(
                        new Action(CallBackGetServerBusinessDateProcessing));

                    break;

                // 申込選択商品マスタ存在チェック予約内容取得
                case PosID_DSAJS202_Retry_Send_AI_KEY_421:
                    // Reached through the AI-421 entry of WebApiRetryIdTbl; it repeats the
                    // reservation detail request with the original callback.
                    _modelInstance.CallApiGetReservationDetail(new Action(CallBackGetReservationDetailsProcessing));
                    break;
                default:
                    // Positions not handled here fall through to the base class.
                    base.DialogResult(pos);
                    break;
            }
        }

        #region ▼▼▼画面遷移
        // <summary>
        // ICカード変更確認ボタン
        // </summary>
        private async Task CheckChangeICCard_Clicked()
        {
            // The data store is backed up before any state is stamped, so a later rollback returns
            // to the state before this click.
            localDataStore.BackupDataStore();
            SetDtaScrStt("CheckChangeICCard_Clicked");

            SetDtaRLInfo("CheckChangeICCard_Clicked");

            await navigationService.NavigateModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS301.IDiInformationInputPageViewModel>();
        }

        // <summary>
        // 「予約内容を変更する」ボタン
        // </summary>
        /// <returns></returns>
        private async Task ChangeReservationDetails_Clicked()
        {
            // The sequence is backup, RL info, reservation-number info (only when SokiyoyakuStatus
            // is non-null), then screen state.
            localDataStore.BackupDataStore();

            SetDtaRLInfo("ChangeReservationDetails_Clicked");

            //早期予約状態がある場合
            if (localDataStore.GetDataStore<DtaNadtil>().SokiyoyakuStatus != null)
            {
                SetDtaRsnoinfo();
            }

            SetDtaScrStt("ChangeReservationDetails_Clicked");

            // OperationMode is read after SetDtaScrStt, so the check uses the freshly stamped
            // state. For example, mode "5" or "8" navigates to DSAJS203, while mode "3" shows the
            // 020078 comment text and stays on this screen.
            DtaScrStt lDtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            //操作モードが5,8以外の場合はエラー表示する
            if (lDtaScrStt.OperationMode != "5" && lDtaScrStt.OperationMode != "8")
            {
                ConsoleLog.WriteLine("OperationMode is must 5 or 8");

                string lMessage =
                    localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020078");
                ShowOneButtonDisplayAlert(lMessage, TEXT_CLOSE_DIALOG);
                return;
            }
            
            await navigationService.NavigateChangeModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS203.SelectChangeContentPageViewModel>();
        }

        // <summary>
        /// 払い戻しボタンクリック
        // </summary>
        private async Task Refund_Clicked()
        {
            // This refund path backs up, shows the indicator, decides between refund and
            // cancellation, then navigates; the indicator is not closed here.
            localDataStore.BackupDataStore();

            _modelInstance.DoShowPopUpActivityIndicator();

            //払い戻し、予約取消の判定を行う
            JudgeRefundOrCancellation();

            //申込確認画面へ遷移する
            await navigationService.NavigateChangeModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS112.ConfirmSubscriptionPageViewModel>();
        }

        // <summary>
        /// 決済クレジットカード変更クリック
        // </summary>
        private async Task SettlementChangeCreditCard_Clicked()
        {
            // Unlike Refund_Clicked, no backup is taken before navigating to the same confirmation
            // screen.
            _modelInstance.DoShowPopUpActivityIndicator();

            SetDtaScrStt("SettlementChangeCreditCard_Clicked");
            //申込確認画面へ遷移する
            await navigationService.NavigateChangeModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS112.ConfirmSubscriptionPageViewModel>();
        }
        // <summary>
        /// 領収書発行クリック
        // </summary>
        private async Task IssueReceipt_Clicked()
        {
            // Read before SetDtaScrStt runs, so the operation log receives the value from before
            // this click's state update.
            string lTransitionParent = GetDtaScrSttTransitionParent();

            SetDtaScrStt("IssueReceipt_Clicked");

            SetDtcIfdataOpeLogIssueReceipt(lTransitionParent);

            //領収書情報入力画面へ遷移する
            await navigationService.NavigateModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS501.ReceiptAddressInputPageViewModel>();
        }
        /// <summary>
        /// 希望切替通知
        /// </summary>
        /// <param name="val">HopeTab変更対象番号</param>
        private async Task HopeTab_Tapped(int val)
        {
            // The tapped number is held in _selectHopeTabNo only long enough to set
            // SelectedHopeTabNo, then cleared. Any exception is logged and ends in the system
            // alert.
            try
            {
                //タブ選択状態退避
                _selectHopeTabNo = val;

                //希望画面再構築
                EntScreenData.SelectedHopeTabNo = _selectHopeTabNo.Value;

                //タブ選択状態をクリア
                _selectHopeTabNo = null;

                await Task.Delay(1);
            }
            catch (Exception e)
            {
                ConsoleLog.WriteLine("HopeTab_Tapped : " + e.ToString());
                ShowSystemAlertDialog();
            }
        }

        /// <summary>
        /// 戻るボタンの処理
        /// </summary>
        private async Task EVT_BackButtonProcess()
        {
            // The tab is chosen by GetSyosaiSeniId: DSAJS201 moves to the SyosaiScreen tab and
            // anything else to Home. The modal pop is awaited afterwards.
            SetDtaScrStt(EVT_BACK_BUTTON_PROCESS);
            if (GetSyosaiSeniId() == "DSAJS201")
            {
                //DSAJS201
                navigationService.TabPageMove((int)ScreenGroundData.MainTabDef.SyosaiScreen);
            }
            else
            {
                //DSAJS107
                navigationService.TabPageMove((int)ScreenGroundData.MainTabDef.Home);
            }

            await navigationService.PopModalAsync(true);
        }

        /// <summary>
        /// シェアボタンクリック
        /// </summary>
        /// <returns></returns>
        public async Task OnShareClicked(ApInformation arg)
        {
            try
            {
                //0.5秒以内の連続押下を防止する
                if (!IsExecuteCommand(nameof(OnShareClicked), 0.5))
                {
                    return;
                }
                OnShareProcessing(arg);
                await Task.Delay(1);
            }
            catch (Exception e)
            {
                ConsoleLog.WriteLine("OnShareClicked : " + e.ToString());
                ShowSystemAlertDialog();
            }
        }

        // <summary>
        /// カレンダー追加処理
        /// </summary>
        private async Task AddEventToCalendar_Clicked()
        {
            // Opens the external calendar with the event for this reservation.
            OpenExternalAppEventCalendarProcessing();
            await Task.Delay(1);
        }

        // <summary>
        /// お気に入り登録
        /// </summary>
        private async Task FavoriteRegister_Clicked()
        {
            // FavoriteRegisterProcess does the registration work; the maintenance callback above
            // refreshes the favorite text.
            FavoriteRegisterProcess();
            await Task.Delay(1);
        }

        // <summary>
        /// 申込取消
        /// </summary>
        private async Task CancelAPreOrder_Clicked()
        {
            SetDtaScrStt("CancelAPreOrder_Clicked");

            // DSAJS104 is one of the screens whose return skips the date refetch in OnFocused and
            // shows stored data in EVT_CallBackGetSvDateProcess.
            await navigationService.NavigateChangeModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS104.DateSettingPageViewModel>();
        }

        private async Task ExpandDetailPointTapped(SectionEntity sec)
        {
            // Toggles expansion for the tapped section only; other sections keep their state.
            sec.IsExpandDetailArea = !sec.IsExpandDetailArea;
            await Task.Delay(1);
        }

        private async Task EVT_UpdateView()
        {
            // Rebuilds the entity from the stores, republishes it through the setter, and marks
            // initial communication complete with both flags false before the performance log.
            CreateScreen();
            EntScreenData = _entScreenData;

            InitializeCommunicationCompleted(false, false);

            PerformanceMeasurementDebugWriteLine();
            await Task.Delay(1);
        }

        #endregion

        public override void Dispose()
        {
            // The model is disposed and detached first, then the entity is cleared and dropped,
            // and the base is disposed last.
            _modelInstance?.Dispose();
            _modelInstance = null;

            //エンティティのクリア
            ClearProperty(_entScreenData);
            _entScreenData = null;
            
            base.Dispose();
        }

        #region 画像追加対応

        private async Task BtnYusoshogaiHelp()
        {
            // Shows the help popup for transport disruption using the named image.
            DoShowHelpPopUp("help_unkyuu_chien_description.png");

            await Task.Delay(1);
        }
        #endregion

        /// <summary>
        /// OK only メッセージ表示処理
        /// </summary>
        /// <param name="aMsg"></param>
        /// <returns></returns>
        public void ShowOneButtonDisplayAlert(string aMsg, string aUnderMsg, Action aErrorHandlingCallback = null)
        {
            //alert を表示
            var popUp = new PopUpAlertDlog(String.Empty, aMsg, aUnderMsg,
                null, new Action(ShowSystemAlertDialog));
            // The message goes in the second argument after an empty first one, unlike
            // ShowErrorCodeDisplayAlert. PushAsync is not awaited.
            MopupService.Instance.PushAsync(popUp, true);
        }
    }
}
