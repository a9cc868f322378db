/*
 * View model for the DSAJS106 guide page. InitializeAsync creates the model, and
 * InitialProcessingStartAsync then starts its business initialization, so the two must run in that
 * order. When initialization finishes, a self-event chooses one of three child views from the
 * page's ChildViewInstanceType, based on the operation mode and the reservation kind. The
 * constructor registers three button handlers. Back returns to the route search result page.
 * Continue writes an operation log and opens one of two equipment commodity pages, depending on
 * TicketType. BackFirstState resets the stored search data, switches tabs and closes the modal.
 * Each handler updates the stored transaction state before it navigates.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS105;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS107;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS167;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS106
{
    public class AdvanceSubscriptionGuidePageViewModel : BusinessViewModel
    {
        public const string OPE_LOG_DSAJS106_CONITNUE_APPLY_BUTTON = "申込を続けるボタン押下";
        public const string OPE_LOG_DSAJS106_CONITNUE_APPLY_STRING = ("申込を続ける");
        private AdvanceSubscriptionGuidePageModel ModelInstance { get; set; } = null;

        // 自プログラム内イベント
        public const string EVENT_ACCEPTANCE_JUDGMENT = "SelfEvent_AcceptanceJudgment";

        /// <summary>
        /// 業務エラー処理
        /// </summary>
        /// <param name="aWebApiErrorCode">エラーコード</param>
        /// <param name="aApiKey">APIキー</param>
        protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
        {
            // Only an AI-006 failure with code -101 is handled here. It shows a timeout dialog on
            // a background task and skips the base handling; every other key and code goes to the
            // base class.
            if (aApiKey == "AI-006")
            {
                if (aWebApiErrorCode == -101)
                {
                    Task.Run(() =>
                    {
                        BusinessErrornDialog_TimeOut("検索結果画面に戻る", "ホーム画面に戻る", 4, 1);
                    });
                    return;
                }
            }

            base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
        }

        // ガイド画面Image
        private View? _guideView { get; set; }

        public View GuideView
        {
            get { return _guideView; }
            // The setter raises PropertyChanged on every assignment, even when the value is the
            // same.
            set
            {
                _guideView = value;
                OnPropertyChanged(nameof(GuideView));
            }
        }

        /// <summary>
        /// The ViewModelScreenId set here is later passed to the model in InitializeAsync.
        /// </summary>
        public AdvanceSubscriptionGuidePageViewModel(INavigationService navigationService) : base(navigationService, true)
        {
            //　自プログラム外コールバック登録
            AddCommandFunctionTableBtn("BackRouteSearchResultScreen", ExecButtonFunction(OnClick_Back));
            AddCommandFunctionTableBtn("ContinueApply", ExecButtonFunction(ContinueApply_Clicked));
            AddCommandFunctionTableBtn("BackFirstState", ExecButtonFunction(BackFirstState_Clicked));

            // 自プログラム内呼び出し登録
            AddCommandFunctionTable(EVENT_ACCEPTANCE_JUDGMENT, SelfEvent_AcceptanceJudgment);

            // 画面表示時のイベントID設定
            ViewModelScreenId = "DSAJS106";
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="navigationData">遷移データ</param>
        /// <returns></returns>
        public override Task InitializeAsync(object navigationData)
        {
            // The model is created here rather than in the constructor, so a new instance is made
            // on each InitializeAsync and receives ViewModelScreenId.
            ModelInstance = new AdvanceSubscriptionGuidePageModel(this, ViewModelScreenId);

            return base.InitializeAsync(navigationData);
        }

        public override Task InitialProcessingStartAsync()
        {
            ModelInstance.BusinessInitializationProcessing(CallBackBusinessInitializationProcessing);
            return base.InitialProcessingStartAsync();
        }

        /// <summary>
        /// バックキー押下処理
        /// </summary>
        /// <returns>他でバックキー押下イベントを処理させない時はtrueを返し、処理を継続するときは、falseを返してください。
        /// </returns>
        public override bool OnBackKeyPressed()
        {
            // Navigation back is only triggered while the page is visible. It is dispatched to the
            // UI thread and not awaited, so the base result is returned straight away.
            if (PageIsVisible)
            {
                Application.Current.Dispatcher.Dispatch(async () =>
                {
                    await OnClick_Back();
                });
            }

            return base.OnBackKeyPressed();
        }

        private void CallBackBusinessInitializationProcessing()
        {
            // Runs the handler registered under EVENT_ACCEPTANCE_JUDGMENT, which is
            // SelfEvent_AcceptanceJudgment.
            ViewModelSelfEvent(EVENT_ACCEPTANCE_JUDGMENT);
        }

        /// <summary>
        /// 利用可否判定
        /// </summary>
        private async Task SelfEvent_AcceptanceJudgment()
        {
            // ローカルストア (取引情報)
            DtaScrStt dtaScrstt = localDataStore.GetDataStore<DtaScrStt>();

            // The cancellation-change mode is checked first, so it takes priority over a paper
            // reservation. The child views are indexed 2, 1 and 0, with 0 used in all remaining
            // cases.
            if (dtaScrstt.OperationMode == eOperationMode.CancellationChange.EnumToString())
            {
                // 運賃計算なし
                _guideView = Activator.CreateInstance((context as ContentPageBase)?.ChildViewInstanceType[2]) as View;
            }
            else if (dtaScrstt.ReservationKbn == eReservationKbn.PaperReservation.EnumToString())
            {
                // 乗車券なし
                _guideView = Activator.CreateInstance((context as ContentPageBase)?.ChildViewInstanceType[1]) as View;
            }
            else
            {
                // 乗車券
                _guideView = Activator.CreateInstance((context as ContentPageBase)?.ChildViewInstanceType[0]) as View;
            }

            // Assigning through the property raises the change notification that makes the view
            // show the chosen child view.
            GuideView = _guideView;
            // This runs only after the guide view has been chosen and published.
            InitializeCommunicationCompleted(false, false);

            await Task.Delay(1);
        }

        /// <summary>
        /// 戻るボタン押下
        /// </summary>
        private async Task OnClick_Back()
        {
            UpdateScreenStatusInformation(nameof(OnClick_Back));
            await navigationService.NavigateChangeModalViewAsync<RouteSearchResultPageViewModel>();
        }

        /// <summary>
        /// 申込を続けるボタン押下
        /// </summary>
        private async Task ContinueApply_Clicked()
        {
            // 操作履歴
            SetOperationLog();

            // The operation log is written first, so its PrevScreenName reads TransitionParent
            // before this call overwrites it with DSAJS106.
            UpdateScreenStatusInformation(nameof(ContinueApply_Clicked));

            // TicketType "1" opens the QR equipment commodity page and any other value opens the
            // standard one. This matches the DSAJS167 and DSAJS107 choice in SetOperationLog.
            if (localDataStore.GetDataStore<DtaScrStt>().TicketType.Equals("1"))
            {
                await navigationService.NavigateChangeModalViewAsync<QREquipmentCommodityPageViewModel>();
            }
            else
            {
                await navigationService.NavigateChangeModalViewAsync<EquipmentCommodityPageViewModel>();
            }
        }

        /// <summary>
        /// 利用可否判定後遷移画面へ遷移
        /// </summary>
        private async Task BackFirstState_Clicked()
        {
            // The search conditions, results, train list and items are replaced with empty
            // instances before the transaction fields are cleared and navigation begins.
            localDataStore.SetDataStore<DtaPHCond>(new DtaPHCond());
            localDataStore.SetDataStore<DtaPHRslt>(new DtaPHRslt());
            localDataStore.SetDataStore<DtaTRList>(new DtaTRList());
            localDataStore.SetDataStore<DtaItems>(new DtaItems());
            UpdateScreenStatusInformation(nameof(BackFirstState_Clicked));
            navigationService.TabPageMove(2);
            await navigationService.PopModalAsync(true);
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        public override void Dispose()
        {
            // The model is disposed and released along with the cached view before the base
            // cleanup runs.
            ModelInstance?.Dispose();
            ModelInstance = null;
            _guideView = null;
            base.Dispose();
        }

        // 取引情報更新
        public void UpdateScreenStatusInformation(string aFuncName)
        {
            DtaScrStt DtaSrcStt = localDataStore.GetDataStore<DtaScrStt>();
            // A function name not listed here changes nothing, but the state object is still
            // written back to the store.
            switch (aFuncName)
            {
                case "OnClick_Back":
                case "ContinueApply_Clicked":
                    // The back and continue handlers only record this screen as the transition
                    // parent.
                    DtaSrcStt.TransitionParent = "DSAJS106";
                    break;
                case "BackFirstState_Clicked":
                    DtaSrcStt.ReservationKbn = string.Empty;
                    DtaSrcStt.RoundTripKbn = string.Empty;
                    DtaSrcStt.OrderHope = string.Empty;
                    DtaSrcStt.DesiredProcessing = string.Empty;
                    DtaSrcStt.TransitionParent = "DSAJS106";
                    break;
            }

            localDataStore.SetDataStore<DtaScrStt>(DtaSrcStt);
        }

        /// <summary>
        /// 操作履歴の設定
        /// </summary>
        public void SetOperationLog()
        {
            DtaScrStt DtaSrcStt = localDataStore.GetDataStore<DtaScrStt>();
            // The log records the previous screen, this screen, the next screen chosen by
            // TicketType, and the button that was pressed.
            OperationLog operationLog = new OperationLog()
            {
                StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"),
                PrevScreenName = DtaSrcStt.TransitionParent,
                ScreenName = "DSAJS106",
                NextScreenName = DtaSrcStt.TicketType.Equals("1") ? "DSAJS167" : "DSAJS107",
                OperationName = OPE_LOG_DSAJS106_CONITNUE_APPLY_BUTTON,
                Param01 = OPE_LOG_DSAJS106_CONITNUE_APPLY_STRING,
                Param02 = DtaSrcStt.TicketType
            };

            // The log is attached to the stored DtcIfdata, and the updated object is written back
            // to the store.
            DtcIfdata dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();
            dtcIfdata.OperationLog = operationLog;
            localDataStore.SetDataStore<DtcIfdata>(dtcIfdata);
        }
    }
}
