/*
 * Drives the route search result screen: it maps named button, API and callback events to
 * handlers, starts business initialization when the screen is opened from one of the known
 * screens, and rebuilds the result entities that the view binds to. Handlers share state through
 * the local data store, mainly DtaScrStt. ReservationKbn "3" sends each action down the
 * early-reservation path, and any other value takes the normal route search path. Most actions
 * back up the data store first, and DialogResult later rolls it back or clears the backup,
 * depending on the dialog position and the screen the user came from. The model instance is
 * created in InitializeAsync and is disposed together with the entities in Dispose.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.AppLocalData;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS104;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS106;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS107;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS109;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS112;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS167;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS402;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS403;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS264;
using ZALTETOR.SPApp.ONPRE.Common.API;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.ONPRE.Common;
using System.Collections.Generic;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS105
{
    /// <summary>
    /// ルート検索結果画面ViewModel
    /// </summary>
    public partial class RouteSearchResultPageViewModel : BusinessViewModel
    {
        #region 定数
        /// <summary>「戻る」ボタン</summary>
        public const string EVENT_PARAMETER_BTN_BACK = "btnBack";
        /// <summary>「次の便」ボタン</summary>
        public const string EVENT_PARAMETER_BTN_NEXT_TRAIN = "btnNextTrain";
        /// <summary>「前の便」ボタン</summary>
        public const string EVENT_PARAMETER_BTN_PREVIOUS_TRAIN = "btnPreviousTrain";
        /// <summary>「条件を指定しない」ボタン</summary>
        public const string EVENT_PARAMETER_BTN_STOP_SPECIFYING = "btnStopSpecifying";
        /// <summary>「検索条件変更」ボタン</summary>
        public const string EVENT_PARAMETER_BTN_CHANGE_CONDITIONS = "btnChangeConditions";
        /// <summary>経路検索API実行イベント</summary>
        public const string EVENT_CALL_API_ROUTE_SEARCH_PROCESS = "CallApiRouteSearchProcess";
        /// <summary>経路検索API実行前イベント</summary>
        public const string EVENT_CALL_API_NEXT_AND_PREVIOUS_ROUTE_SEARCH_PROCESS = "CallApiNextAndPreviousRouteSearchProcess";
        /// <summary>早特対象行程明細照会API実行前イベント</summary>
        public const string EVENT_CALL_API_EARLY_PROCESS_UNIT_INQUIRY_PROCESS = "CallApiEarlyProcessUnitInquiryProcess";
        /// <summary>早特対象行程明細照会API実行前イベント</summary>
        public const string EVENT_CALL_API_NEXT_AND_PREVIOUS_EARLY_PROCESS_UNIT_INQUIRY_PROCESS = "CallApiNextAndPreviousEarlyProcessUnitInquiryProcess";
        /// <summary>サーバー業務日取得後コールバックイベント</summary>
        public const string EVENT_CB_AFTER_SERVER_BUSINESS_DATE = "CallBackGetServerBusinessDate";
        /// <summary>経路検索API送信後コールバックイベント</summary>
        public const string EVENT_CB_AFTER_ROUTE_SEARCH = "CallBackRouteSearch";
        /// <summary>早特対象行程明細照会API送信後コールバックイベント</summary>
        public const string EVENT_CB_AFTER_EARLY_PROCESS_UNIT_INQUIRY = "CallBackEarlyProcessUnitInquiry";
        /// <summary>輸送障害時の対応Help</summary>
        public const string YUSOSHOGAI_HELP = "btnYusoshogaiHelp";
        /// <summary>
        /// 「検索結果画面に戻る」ボタン文言
        /// </summary>
        private const string BACK_TO_DSAJS105 = "検索結果画面に戻る";
        /// <summary>
        /// Command keys for the QR and e-ticket tab buttons; the constructor routes them to the tab
        /// handlers, which rebuild the result list for the chosen tab.
        /// </summary>
        public const string SELECT_TAB_BUTTON_QR = "btnSelectQRTicketTabImage";
        public const string SELECT_TAB_BUTTON_E = "btnSelectETicketTabImage";
        #endregion

        #region Binding用のField、Property
        /// <summary>画面Model</summary>
        private RouteSearchResultPageModel _modelInstance;
        /// <summary>画面Entity</summary>
        public RouteSearchResultPageEntity EntityConditionData
        {
            // The setter raises PropertyChanged on every assignment, even when the same instance
            // is assigned again; UpdateView depends on this to refresh the view.
            get { return _entityConditionData; }
            set
            {
                _entityConditionData = value;
                OnPropertyChanged(nameof(EntityConditionData));
            }
        }
        private RouteSearchResultPageEntity _entityConditionData;

        /// <summary>
        /// 画面Entity(検索結果表示部)
        /// </summary>
        public RouteInformationAreaViewEntity EntityResultData
        {
            // Every assignment, including a reassignment of the same instance, also sets
            // IsScrollToStart, so each rebuilt result list sends the carousel back to its first
            // item.
            get { return _entityResultData; }
            set
            {
                _entityResultData = value;
                OnPropertyChanged(nameof(EntityResultData));
                IsScrollToStart = true;
            }
        }
        private RouteInformationAreaViewEntity _entityResultData;

        /// <summary>
        /// 画面Entity（QR表示部）
        /// </summary>
        public RouteInformatioQRViewEntity EntityQRData
        {
            get { return _entityQRData; }
            set
            {
                _entityQRData = value;
                OnPropertyChanged(nameof(EntityQRData));
            }
        }
        private RouteInformatioQRViewEntity _entityQRData;
        /// <summary>
        /// Created in the constructor; each ticket tap passes the tapped route detail entity to
        /// BtnTicket_OnClicked.
        /// </summary>
        public System.Windows.Input.ICommand TicketCommand { get; private set; }

        /// <summary>
        /// Carouselを先頭にスクロールさせるフラグ
        /// </summary>
        public bool IsScrollToStart
        {
            get { return _isScrollToStart; }
            set
            {
                _isScrollToStart = value;
                OnPropertyChanged(nameof(IsScrollToStart));
            }
        }
        private bool _isScrollToStart;
        #endregion

        /// <summary>QR用の拡張口情報切替フラグ</summary>
        private bool _isQrCtl = true;
        /// <summary>
        /// Dialog position codes that DialogResult compares aPos against; they are public mutable
        /// fields rather than constants, so a changed value also changes which DialogResult branch
        /// runs.
        /// </summary>
        public int PosID_DSAJS105_TO_DSAJS102 = 102;
        public int PosID_DSAJS105_TO_DSAJS104 = 104;
        public int PosID_DSAJS105_TO_DSAJS264 = 264;


        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RouteSearchResultPageViewModel(INavigationService navigationService)
            : base(navigationService, false)
        {
            // 画面番号取得
            ViewModelScreenId = ScreenID.DSAJS105;

            // コマンドイベントをコマンドテーブルに追加する
            //  ボタン押下
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_BACK, ExecButtonFunction(BtnBack_OnClicked));
            // Each button key maps to a handler wrapped by ExecButtonFunction; the keys must match
            // the event parameter strings the view sends.
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_NEXT_TRAIN, ExecButtonFunction(BtnNextTrain_OnClicked));
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_PREVIOUS_TRAIN, ExecButtonFunction(BtnPreviousTrain_OnClicked));
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_STOP_SPECIFYING, ExecButtonFunction(BtnStopSpecifying_OnClicked));
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_CHANGE_CONDITIONS, ExecButtonFunction(BtnChangeConditions_OnClicked));
            // The help button handler is registered directly, without the ExecButtonFunction
            // wrapper that the other buttons get.
            AddCommandFunctionTableBtn(YUSOSHOGAI_HELP, BtnUnkyuuChienHelp_OnClicked);
            AddCommandFunctionTableBtn(SELECT_TAB_BUTTON_QR, ExecButtonFunction(BtnSelectQRTicketOnClicked));
            AddCommandFunctionTableBtn(SELECT_TAB_BUTTON_E, ExecButtonFunction(BtnSelectETicketOnClicked));


            //  API実行（前提として、ApiRequestパラメータを用意してる事）
            AddCommandFunctionTable(EVENT_CALL_API_ROUTE_SEARCH_PROCESS, CallApiRouteSearchProcess);
            // API entry events: the normal and next/previous route search, and the
            // early-reservation inquiry in its two forms. The comment above expects request
            // parameters to be prepared before these run.
            AddCommandFunctionTable(EVENT_CALL_API_NEXT_AND_PREVIOUS_ROUTE_SEARCH_PROCESS, CallApiNextAndPreviousRouteSearchProcess);
            AddCommandFunctionTable(EVENT_CALL_API_EARLY_PROCESS_UNIT_INQUIRY_PROCESS, CallApiEarlyProcessUnitInquiryProcess);
            AddCommandFunctionTable(EVENT_CALL_API_NEXT_AND_PREVIOUS_EARLY_PROCESS_UNIT_INQUIRY_PROCESS, CallApiNextAndPreviousEarlyProcessUnitInquiryProcess);

            //  送信後
            AddCommandFunctionTable(EVENT_CB_AFTER_SERVER_BUSINESS_DATE, CallBackGetServerBusinessDate);
            // Completion events that rebuild the screen once the server business date, the route
            // search or the early inquiry has returned.
            AddCommandFunctionTable(EVENT_CB_AFTER_ROUTE_SEARCH, CallBackRouteSearch);
            AddCommandFunctionTable(EVENT_CB_AFTER_EARLY_PROCESS_UNIT_INQUIRY, CallBackEarlyProcessUnitInquiry);

            //コマンドバインディング
            TicketCommand = new Command<RouteInformationDetailAreaViewEntity>(ExecButtonFunction<RouteInformationDetailAreaViewEntity>(async (RouteInformationDetailAreaViewEntity arg) => { await BtnTicket_OnClicked(arg); }));
        }
        #endregion

        /// <summary>
        /// 各画面遷移元画面・処理等に応じた画面初期化用の <see cref="Task"/>　を実行する。
        /// </summary>
        /// <param name="navigationData">画面間で情報を渡したい場合はそのInfomationを、渡す情報がない場合は<c>null</c></param>
        public override Task InitializeAsync(object navigationData)
        {
            // The model has to exist before base.InitializeAsync runs, because
            // InitialProcessingStartAsync is called before that method finishes and passes work to
            // _modelInstance.
            _modelInstance = new RouteSearchResultPageModel(this, ScreenID.DSAJS105);
            EntityQRData = new RouteInformatioQRViewEntity();
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// InitializeAsyncの終了前に呼ばれる画面初期化を実施する、コールバック呼び出し用メソッド
        /// </summary>
        /// <returns>初期表示処理Task</returns>
        public override Task InitialProcessingStartAsync()
        {
            // Every listed parent screen starts the same business initialization with
            // CallBackGetServerBusinessDateProcessing as its callback. Only DSAJS102 first clears
            // _bkSelectRideDate, so IsHideToolTip stops restoring the saved ride date. A parent
            // that is not listed skips initialization entirely.
            switch (GetDtaScrSttTransitionParent())
            {
                case ScreenID.DSAJS102:
                    //遷移元画面：出発日時・到着日時指定画面
                    _bkSelectRideDate = string.Empty;
                    // An empty backup tells IsHideToolTip to leave SelectRideDate unchanged.
                    _modelInstance.BusinessInitializationProcessing(this.CallBackGetServerBusinessDateProcessing);
                    break;
                case ScreenID.DSAJS112:
                    //遷移元画面：個人の申込画面
                    //遷移元画面：団体の申込画面
                    _modelInstance.BusinessInitializationProcessing(this.CallBackGetServerBusinessDateProcessing);
                    break;
                case ScreenID.DSAJS172:
                    //遷移元画面：QRの申込画面
                    _modelInstance.BusinessInitializationProcessing(this.CallBackGetServerBusinessDateProcessing);
                    break;
                case ScreenID.DSAJS107:
                    //遷移元画面：要特急券空席照会画面
                    _modelInstance.BusinessInitializationProcessing(this.CallBackGetServerBusinessDateProcessing);
                    break;
                case ScreenID.DSAJS167:
                    //遷移元画面：QR要特急券空席照会画面
                    _modelInstance.BusinessInitializationProcessing(this.CallBackGetServerBusinessDateProcessing);
                    break;
                case ScreenID.DSAJS110:
                    //遷移元画面：指定席料金照会画面
                    _modelInstance.BusinessInitializationProcessing(this.CallBackGetServerBusinessDateProcessing);
                    break;
                case ScreenID.DSAJS104:
                    //遷移元画面：座席選択画面
                    _modelInstance.BusinessInitializationProcessing(this.CallBackGetServerBusinessDateProcessing);
                    break;
                case ScreenID.DSAJS264:
                    //遷移元画面：乗継QR列車変更画面
                    _modelInstance.BusinessInitializationProcessing(this.CallBackGetServerBusinessDateProcessing);
                    break;
                case ScreenID.DSAJS106:
                    //遷移元画面：MyData新幹線×在来線経路列車選択画面
                    _modelInstance.BusinessInitializationProcessing(this.CallBackGetServerBusinessDateProcessing);
                    break;
                case ScreenID.DSAJS108:
                    //遷移元画面：MyData新幹線×在来線経路自由席空席照会結果画面
                    _modelInstance.BusinessInitializationProcessing(this.CallBackGetServerBusinessDateProcessing);
                    break;
                case ScreenID.DSAJS109:
                    //遷移元画面：MyData新幹線×在来線経路指定席空席照会結果画面
                    _modelInstance.BusinessInitializationProcessing(this.CallBackGetServerBusinessDateProcessing);
                    break;
                default:
                    break;
            }
            // The base method runs after the switch for every parent, including those that fall
            // into the default case.
            return base.InitialProcessingStartAsync();
        }

        /// <summary>
        /// ダイアログの結果を受けて処理を行う
        /// </summary>
        /// <param name="aPos">処理位置</param>
        public override void DialogResult(int aPos)
        {
            // Clears the parameters first, on every path, before branching on the dialog position.
            ClearEastParameter();

            if (aPos == PosID_DSAJS105_TO_DSAJS102)
            {
                // Operation modes "5" and "8", or the additional-tickets flag, return by closing
                // one modal after the conditions are changed; every other case switches to tab 2
                // and clears the modal stack.
                if (GetDtaScrSttOperationMode() == "5"
                    || GetDtaScrSttOperationMode() == "8"
                    || localDataStore.GetDataStore<DtaScrStt>().AdditionalTicketsFlg == MagicNumber.MAGIC_CHAR_ONE)
                {
                    ChangeConditions();
                    navigationService.PopModalAsync(true);
                }
                else
                {
                    // The tab switch happens before PopToRootModalAsync, which matches the order
                    // used in BtnBack_OnClicked and BtnChangeConditions_OnClicked.
                    navigationService.TabPageMove(2);
                    navigationService.PopToRootModalAsync();
                }
                // データストア領域のバックアップ消去
                localDataStore.BackUpDataClear();
            }
            else if (aPos == PosID_DSAJS105_TO_DSAJS104)
            {
                // Resets TransitionParent to the quick-transition screen when that screen is
                // DSAJS005, DSAJS401 or DSAJS402; any other QuickSeniId leaves TransitionParent
                // unchanged.
                DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
                if (dtaScrStt.QuickSeniId == ScreenID.DSAJS005)
                {
                    localDataStore.GetDataStore<DtaScrStt>().TransitionParent = ScreenID.DSAJS005;
                }
                else if (dtaScrStt.QuickSeniId == ScreenID.DSAJS401)
                {
                    localDataStore.GetDataStore<DtaScrStt>().TransitionParent = ScreenID.DSAJS401;
                }
                else if (dtaScrStt.QuickSeniId == ScreenID.DSAJS402)
                {
                    localDataStore.GetDataStore<DtaScrStt>().TransitionParent = ScreenID.DSAJS402;
                }
            }
            else if (aPos == 0)
            {
                // 遷移元DSAJS107の場合
                if (localDataStore.GetDataStore<DtaScrStt>().TransitionParent == ScreenID.DSAJS107)
                {
                    // For parents DSAJS107, 110, 112, 167, 172 and 264 the data store is rolled
                    // back and the screen stays open. DSAJS106 does nothing, and any other parent
                    // closes the modal without rolling back.
                    localDataStore.RollBackDataStore();
                }
                // 遷移元DSAJS106の場合は処理なし
                else if (localDataStore.GetDataStore<DtaScrStt>().TransitionParent == ScreenID.DSAJS106)
                {
                }
                // 遷移元DSAJS110の場合
                else if (localDataStore.GetDataStore<DtaScrStt>().TransitionParent == ScreenID.DSAJS110)
                {
                    localDataStore.RollBackDataStore();
                }
                // 遷移元DSAJS112の場合
                else if (localDataStore.GetDataStore<DtaScrStt>().TransitionParent == ScreenID.DSAJS112)
                {
                    localDataStore.RollBackDataStore();
                }
                // 遷移元DSAJS167の場合
                else if (localDataStore.GetDataStore<DtaScrStt>().TransitionParent == ScreenID.DSAJS167)
                {
                    localDataStore.RollBackDataStore();
                }
                // 遷移元DSAJS172の場合
                else if (localDataStore.GetDataStore<DtaScrStt>().TransitionParent == ScreenID.DSAJS172)
                {
                    localDataStore.RollBackDataStore();
                }
                // 遷移元DSAJS264の場合
                else if (localDataStore.GetDataStore<DtaScrStt>().TransitionParent == ScreenID.DSAJS264)
                {
                    localDataStore.RollBackDataStore();
                }
                else
                {
                    navigationService.PopModalAsync(true);
                }
            }
            else if (aPos == 4)
            {
                // Position 4 rolls back the data store and does not navigate; 4 is also among the
                // arguments that Error_MismatchDiscountTransfer passes to its dialog.
                localDataStore.RollBackDataStore();
            }
            else if (aPos == PosID_DSAJS105_TO_DSAJS264)
            {
                // Rolls back first, so the train change screen opens with the data store as it was
                // before the last backup.
                localDataStore.RollBackDataStore();
                navigationService.NavigateChangeModalViewAsync<Models.DSAJS264.QrTrainChangePageViewModel>();
            }
            else
            {
                // Any position not handled here goes to the base class.
                base.DialogResult(aPos);
            }
        }


        /// <summary>
        /// バックボタンイベント
        /// <returns><c>true</c> バックボタンイベントを無視　<c>false</c> バックボタンを有効にする</returns>
        /// </summary>
        public override bool OnBackKeyPressed()
        {
            // Acts only while the back button is shown and the page is visible. The click is
            // dispatched onto the UI dispatcher and not awaited, so the base result is returned
            // right away.
            if (EntityConditionData.IsVisiableBackButton && PageIsVisible)
            {
                Application.Current.Dispatcher.Dispatch(async () =>
                {
                    await BtnBack_OnClicked();
                });
            }
            return base.OnBackKeyPressed();
        }

        /// <summary>
        /// Viewの表示を変更する。
        /// </summary>
        public void UpdateView()
        {
            // Assigns each field to itself so that PropertyChanged fires for both entities;
            // setting EntityResultData also scrolls the carousel back to the start.
            this.EntityConditionData = _entityConditionData;
            this.EntityResultData = _entityResultData;
            this.InitializeCommunicationCompleted(false, false);
        }

        /// <summary>
        /// 早特の割引乗継に該当する設備情報を取得する
        /// </summary>
        /// <param name="trainInfo">列車情報</param>
        /// <returns>該当する設備情報</returns>
        private List<FacilityInfoArray> GetDiscountTransferEarlyReservation(TrainInfoArray trainInfo)
        {
            // Compares the sections of the first reservation in DtaNadtil with the train's
            // facilities. When Reservations or Sections is null the list is null and ThrowIfNull
            // raises ArgumentNullException.
            DtaSokiVacRst dtaSokiVacRst = localDataStore.GetDataStore<DtaSokiVacRst>();
            List<NADtilSection> nADtilSections = localDataStore.GetDataStore<DtaNadtil>().Reservations?[0]?.Sections?.ToList();
            List<FacilityInfoArray> result = new List<FacilityInfoArray>();

            ArgumentNullException.ThrowIfNull(nADtilSections);

            foreach (NADtilSection section in nADtilSections)
            {
                // Sections without facility data can never match, so they are skipped.
                if (section?.Facility == null)
                {
                    continue;
                }

                foreach (FacilityInfoArray facilityInfo in trainInfo.FacilityInfoArray)
                {
                    // A facility matches when the section's two station codes equal the stored
                    // vacancy result codes and the type, smoking flag, private-room and class
                    // values all agree. A null KosituFutai is treated as "00", so a section with
                    // no private-room value matches a facility whose KosituFutai is "00".
                    if (section.JekiCd == dtaSokiVacRst.JekiCd
                        && section.KekiCd == dtaSokiVacRst.KekiCd
                        && section.Facility.SetsubiSbt == facilityInfo.SetsubiSbt
                        && section.Facility.KinKitu == facilityInfo.Kinkitu
                        && (section.Facility.KosituFutai ?? "00") == facilityInfo.KosituFutai
                        && section.Facility.GcSkbt == facilityInfo.GranClasssKbt)
                    {
                        // The same facility is added once for each section it matches, so two
                        // matching sections give two entries in the result.
                        result.Add(facilityInfo);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 割引乗継不一致エラー表示
        /// </summary>
        private void Error_MismatchDiscountTransfer()
        {
            // The error code is stored before the dialog is shown. The message text comes from
            // comment key "020108", and the dialog offers "back to results" and "back to home"
            // buttons.
            localDataStore.GetDataStore<DtaScrStt>().ErrCodeRenban = "8036";
            SpecifyTheReturnDestinationDialogDisplay(
                localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020108"),
                MessageIdGeneratorCode(default(DtcIfdata)),
                BACK_TO_DSAJS105,
                "ホーム画面に戻る",
                4, 1, "", 0);
        }

        /// <summary>
        /// ツールチップを非表示にするか判定する
        /// </summary>
        /// <param name="aDtaScrStt">画面状態</param>
        /// <param name="aItemPath">経路情報詳細</param>
        /// <returns><c>true</c> 非表示</returns>
        private bool IsHideToolTip(DtaScrStt aDtaScrStt, RouteInformationDetailAreaViewEntity aItemPath)
        {
            // Only operation mode "2" can hide the tooltip; every other mode returns false.
            if (aDtaScrStt.OperationMode == "2")
            {
                // Restores the ride date saved earlier onto the screen state, which changes the
                // shared DtaScrStt, before the date is recalculated.
                if (_bkSelectRideDate != string.Empty)
                {
                    aDtaScrStt.SelectRideDate = _bkSelectRideDate;
                }
                // The ride date is recalculated for trips that cross midnight, using the route's
                // DateTimeOfUse, and the result is then checked against the booking window
                // measured from the calendar selection.
                string selectRideDate = Functions.GetDtaScrSttSelectRideDateCalculationStraddlingDay(aDtaScrStt, aItemPath.DateTimeOfUse, NormalOrReverseFlag.Normal);
                return Functions.IsOverOneMonthAftersSevenDaysIncludesCalendarSelectionDete(localDataStore, selectRideDate, aItemPath.DateTimeOfUse);
            }
            return false;
        }

        /// <summary>
        /// 往復区分に応じたチケット一覧を取得する
        /// </summary>
        /// <param name="dtaNadtil">予約明細情報</param>
        /// <returns>チケット一覧</returns>
        private NADtilTicket[] getDtaNadtilTicketArray(DtaNadtil dtaNadtil)
        {
            // When KaitashiOfukuKbn equals KAITASHI_OFUKUKBN_1, tickets always come from the
            // reservation with OfukuKbn "1".
            if (localDataStore.GetDataStore<AppLocalData>().KaitashiOfukuKbn == KAITASHI_OFUKUKBN_1)
            {
                return dtaNadtil.Reservations?.Where(x => x.OfukuKbn == "1").FirstOrDefault().Tickets;
            }

            // In other cases the return reservation (OfukuKbn "2") is used only when it has at
            // least one ticket; otherwise the code falls back to the OfukuKbn "1" reservation.
            NADtilReservation returnReservation = dtaNadtil.Reservations?.FirstOrDefault(x => x.OfukuKbn == "2");
            if (returnReservation?.Tickets != null && returnReservation.Tickets.Count() > 0)
            {
                return dtaNadtil.Reservations?.Where(x => x.OfukuKbn == "2").FirstOrDefault().Tickets;
            }

            return dtaNadtil.Reservations?.Where(x => x.OfukuKbn == "1").FirstOrDefault().Tickets;
        }

        /// <summary>
        /// 表示位置から列・行を求める
        /// </summary>
        /// <param name="pos">表示位置</param>
        /// <returns>列・行</returns>
        private (int, int) SetPosition(int pos)
        {
            // Maps a display index to (column, row), two items to a row: 0→(0,0), 1→(1,0),
            // 2→(0,1), 3→(1,1), 4→(0,2), 5→(1,2).
            switch (pos)
            {
                case 0:
                case 1:
                    return (pos, 0);
                case 2:
                case 3:
                    return (pos - 2, 1);
                case 4:
                case 5:
                    return (pos - 4, 2);
                // Indexes above 5 stay in row 2 and keep moving right, for example 6→(2,2) and
                // 7→(3,2).
                default:
                    return (pos - 4, 2);
            }
        }

        #region イベント
        /// <summary>
        /// フッタメニュー「戻る」ボタン押下処理チェック完了処理
        /// </summary>
        private async Task BtnBack_OnClicked()
        {
            // The screen id returned by BackProccess decides where to go: DSAJS107 and DSAJS167
            // reopen their seat and equipment screens, and any other id follows the same mode rule
            // that DialogResult applies to position 102.
            String backScreenId = BackProccess();
            if (backScreenId == ScreenID.DSAJS107)
            {
                await navigationService.NavigateChangeModalViewAsync<EquipmentCommodityPageViewModel>();
            }
            else if (backScreenId == ScreenID.DSAJS167)
            {
                await navigationService.NavigateChangeModalViewAsync<QREquipmentCommodityPageViewModel>();
            }
            else
            {
                if (GetDtaScrSttOperationMode() == "5"
                    || GetDtaScrSttOperationMode() == "8"
                    || localDataStore.GetDataStore<DtaScrStt>().AdditionalTicketsFlg == MagicNumber.MAGIC_CHAR_ONE)
                {
                    await navigationService.PopModalAsync(true);
                }
                else
                {
                    navigationService.TabPageMove(2);
                    await navigationService.PopToRootModalAsync();
                }
            }
        }

        /// <summary>
        /// 指定席券売機用チケット選択処理チェック完了処理
        /// </summary>
        /// <param name="arg">経路情報詳細取得</param>
        public async Task BtnTicket_OnClicked(RouteInformationDetailAreaViewEntity arg)
        {
            // Any exception thrown by the backup or the ticket selection is logged and shown as a
            // system alert and does not propagate to the caller.
            try
            {
                // 最新のデータストアの保存
                localDataStore.BackupDataStore();

                // 早特の場合
                if (localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == "3")
                {
                    // 並びのチケットチェックし遷移
                    TicketAndSeatTypeSelectionEarlyReservation(arg);
                }
                else
                {
                    // 並びのチケットチェックし遷移
                    TicketAndSeatTypeSelection(arg);
                }
            }
            catch (Exception ex)
            {
                // 失敗ログを吐いてシステムエラー
                ConsoleLog.WriteLine("BtnTicket_OnClicked : " + ex.ToString());

                // システムエラー出力
                ShowSystemAlertDialog();
            }

            await Task.Delay(1); // 疑似非同期コール
        }

        /// <summary>
        /// 行選択可否エラー[モーダル用]確認処理チェック完了処理
        /// </summary>
        public void BtnMessagesModally_Ok()
        {
            // TicketType "1" opens the QR equipment screen (DSAJS167) and any other value opens
            // DSAJS107. The navigation task is not awaited.
            if (localDataStore.GetDataStore<DtaScrStt>().TicketType == "1")
            {
                // DSAJS167へ遷移
                navigationService.NavigateChangeModalViewAsync<QREquipmentCommodityPageViewModel>();
            }
            else
            {
                // DSAJS107へ遷移
                navigationService.NavigateChangeModalViewAsync<EquipmentCommodityPageViewModel>();
            }


        }

        /// <summary>
        /// 「前の便」ボタン押下処理
        /// </summary>
        private async Task BtnPreviousTrain_OnClicked()
        {
            // 最新のデータストアの保存
            localDataStore.BackupDataStore();

            // 早特の場合
            if (localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == "3")
            {
                // Previous and next both back up the store and then branch on ReservationKbn "3",
                // which selects the early-reservation search instead of the normal route search.
                PreviousTrainAndRouteSearchEarlyReservation();
            }
            else
            {
                PreviousTrainAndRouteSearch();
            }

            await Task.Delay(1); // 疑似非同期コール
        }

        /// <summary>
        /// 「次の便」ボタン押下処理
        /// </summary>
        private async Task BtnNextTrain_OnClicked()
        {
            // 最新のデータストアの保存
            localDataStore.BackupDataStore();

            // 早特の場合
            if (localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == "3")
            {
                // Mirrors the previous-train handler, but searches for later trains.
                NextTrainAndRouteSearchEarlyReservation();
            }
            else
            {
                NextTrainAndRouteSearch();
            }

            await Task.Delay(1); // 疑似非同期コール

        }

        /// <summary>「条件を指定しない」ボタン押下処理</summary>
        private async Task BtnStopSpecifying_OnClicked()
        {
            // 最新のデータストアの保存
            localDataStore.BackupDataStore();

            // 席種・車種・料金・発着時間指定を未指定とし、経路検索を再実行し中間画面に遷移
            StopSpecifying();

            // StopSpecifying runs first, so judgeConfirmSubscription reads the route data after
            // the conditions have been cleared.
            if (judgeConfirmSubscription() == ScreenID.DSAJS172)
            {
                await navigationService.NavigateChangeModalViewAsync<QRConfirmSubscriptionPageViewModel>();
            }
            else
            {
                await navigationService.NavigateChangeModalViewAsync<ConfirmSubscriptionPageViewModel>();
            }

        }

        private string judgeConfirmSubscription()
        {
            // Only operation mode 1 with ReservationKbn "1" can lead to DSAJS172. This happens
            // when any route has an extended ticket whose HakkenKbn equals MAGIC_CHAR_FOUR; every
            // other case returns DSAJS112.
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == OperationMode.OPERATION_MODE_1 &&
                localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == "1")
            {
                // 拡張券有（QRチケットの新幹線および特急の範囲で発券可能なPDFチケットあり）の場合、画面遷移はDSAJS172からDSAJS112
                RouteInfo[] routeInfos = localDataStore.GetDataStore<DtaRSRute>().RouteInfos;

                // With no route information the method falls through to DSAJS112.
                if (routeInfos != null)
                {
                    foreach (RouteInfo routeInfo in routeInfos)
                    {
                        if (routeInfo.ExTickets.Any(x => x.HakkenKbn == MagicNumber.MAGIC_CHAR_FOUR))
                        {
                            return ScreenID.DSAJS172;
                        }
                    }
                }
            }

            return ScreenID.DSAJS112;
        }

        /// <summary>「検索条件変更」ボタン押下処理</summary>
        private async Task BtnChangeConditions_OnClicked()
        {
            // Conditions are changed before the navigation, and the navigation follows the same
            // mode and additional-tickets rule as the back button.
            ChangeConditions();

            if (GetDtaScrSttOperationMode() == "5"
                || GetDtaScrSttOperationMode() == "8"
                || localDataStore.GetDataStore<DtaScrStt>().AdditionalTicketsFlg == MagicNumber.MAGIC_CHAR_ONE)
            {
                await navigationService.PopModalAsync(true);
            }
            else
            {
                navigationService.TabPageMove(2);
                await navigationService.PopToRootModalAsync();
            }
        }

        /// <summary>安全ガイド ヘルプボタンイベント</summary>
        private async Task BtnUnkyuuChienHelp_OnClicked()
        {
            // Shows the help image for suspension and delay handling; the short delay only keeps
            // the method asynchronous.
            DoShowHelpPopUp("help_unkyuu_chien_description.png");
            await Task.Delay(1);
        }
        #endregion

        #region コールバック
        /// <summary>サーバー業務日取得共通部位子画面処理コールバック</summary>
        private async Task CallBackGetServerBusinessDate()
        {
            // Each callback below runs its work synchronously and then awaits a 1 ms delay so that
            // it fits the Task-returning command table.
            CallBackGetServerBusinessDateProcess();
            await Task.Delay(1);
        }

        /// <summary>経路検索送信前処理コールバック</summary>
        private async Task CallApiRouteSearchProcess()
        {
            // The model runs the route search and receives CreateViewRouteSearchResult as the
            // method that builds the screen from the results.
            _modelInstance.CallApiRouteSearch(CreateViewRouteSearchResult);
            await Task.Delay(1);
        }

        /// <summary>経路検索前の条件変更処理コールバック</summary>
        private async Task CallApiNextAndPreviousRouteSearchProcess()
        {
            // Runs the search for the previous or next train; the result arrives through the
            // CallBackRouteSearch event.
            CallApiNextAndPreviousRouteSearch();
            await Task.Delay(1);
        }

        /// <summary>経路検索処理コールバック</summary>
        private async Task CallBackRouteSearch()
        {
            // Builds the normal result screen from the route search response.
            CreateViewRouteSearchResult();
            await Task.Delay(1);
        }

        /// <summary>早特対象行程明細照会送信前処理コールバック</summary>
        private async Task CallApiEarlyProcessUnitInquiryProcess()
        {
            // Same pattern as the route search, but the early-reservation inquiry calls
            // CreateViewRouteSearchResultEarlyReservation.
            _modelInstance.CallApiEarlyProcessUnitInquiry(CreateViewRouteSearchResultEarlyReservation);
            await Task.Delay(1);
        }

        /// <summary>早特対象行程明細照会前の条件変更処理コールバック</summary>
        private async Task CallApiNextAndPreviousEarlyProcessUnitInquiryProcess()
        {
            // Runs the early inquiry for the previous or next train.
            CallApiNextAndPreviousEarlyProcessUnitInquiry();
            await Task.Delay(1);
        }

        /// <summary>早特対象行程明細照会処理コールバック</summary>
        private async Task CallBackEarlyProcessUnitInquiry()
        {
            // Builds the early-reservation result screen from the inquiry response.
            CreateViewRouteSearchResultEarlyReservation();
            await Task.Delay(1);
        }

        /// <summary>QR券タブ選択処理チェック完了処理</summary>
        private async Task BtnSelectQRTicketOnClicked()
        {
            // Tapping the tab that is already selected does nothing, so the result list is not
            // rebuilt.
            if (EntityQRData.IsSelectQRTab) return;

            EntityQRData.IsSelectQRTab = true;

            // The flag is set before the entity is rebuilt, so the copy and edit steps see the
            // newly selected tab. Assigning EntityResultData scrolls the carousel back to the
            // start.
            EntityStruct entStruct = CopyWebApiToEntity();
            EditRouteSearchResultScreen(false, localDataStore.GetDataStore<DtaScrStt>(), entStruct.entResult);

            EntityResultData = AddViewTemplate(entStruct.entResult);

            await Task.Delay(1);
        }
        /// <summary>ETicket券タブ選択処理チェック完了処理</summary>
        private async Task BtnSelectETicketOnClicked()
        {
            // The e-ticket tab mirrors the QR tab: it returns early when QR is already unselected,
            // and otherwise clears the flag and rebuilds.
            if (!EntityQRData.IsSelectQRTab) return;

            EntityQRData.IsSelectQRTab = false;

            EntityStruct entStruct = CopyWebApiToEntity();
            EditRouteSearchResultScreen(false, localDataStore.GetDataStore<DtaScrStt>(), entStruct.entResult);

            EntityResultData = AddViewTemplate(entStruct.entResult);

            await Task.Delay(1);
        }
        #endregion

        #region Dispose

        /// <summary>
        /// 自身が保持しているリソースを解放する
        /// </summary>
        public override void Dispose()
        {
            // The model is disposed and set to null first, so later calls cannot reach it.
            _modelInstance?.Dispose();
            _modelInstance = null;

            // Properties are cleared through ClearProperty before the fields are nulled. The
            // fields are set directly, so no PropertyChanged is raised during disposal.
            ClearProperty(_entityConditionData);
            ClearProperty(_entityResultData);
            ClearProperty(_entityQRData);

            _entityConditionData = null;
            _entityResultData = null;
            _entityQRData = null;

            // The base class releases its resources last, after all of this view model's own state
            // has been cleared.
            base.Dispose();
        }

        #endregion
    }
}
