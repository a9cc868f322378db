/*
 * Drives the reservation list screen: it loads purchase history, splits it into pending
 * reservations and used or cancelled ones, groups each set by month of use, and opens a detail
 * screen for the tapped row. Loading runs as a chain. InitialProcessingStartAsync shows the busy
 * indicator and requests the server business date, Complete_ServerBusinessDateAcquisition asks the
 * model for AI-420, and UpdateView builds both lists and hides the indicator. Rows of both lists
 * share one flat _rowData list, and each row carries its index into it, which is how a tap is
 * traced back to its source record.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Input;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS202;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS262;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS201
{
    /// <summary>
    /// 申込一覧 ビューモデル クラス
    /// 申込中の旅程（未乗車）と乗車/取消済の旅程を月ごとに表示し、選択した申込の詳細へ遷移する。
    /// </summary>
    public class ReservationListPageViewModel : TopViewModelBase
    {
        #region 定数
        /// <summary>
        /// 予約番号の表示
        /// </summary>
        public const string DSAJS201_FIXEDSTRING_RESERVATION_NUMBER = "予約番号：E";

        /// <summary>
        /// 状態の表示
        /// </summary>
        public const string DSAJS201_STATUS_APPLYING = "申込済";
        /// <summary>
        /// CreateRow writes these labels into rows. 未決済 and 決済済 appear only on pending rows, 乗車済
        /// and 取消済 only on the used or cancelled list, and 申込済 on both.
        /// </summary>
        public const string DSAJS201_STATUS_BEFORE_PAYMENT = "未決済";
        public const string DSAJS201_STATUS_PAID = "決済済";
        public const string DSAJS201_STATUS_USED = "乗車済";
        public const string DSAJS201_STATUS_CANCELLED = "取消済";
        public const string DSAJS201_STATUS_IC_CARD = "要ICカード";

        // 再試行ダイアログのポジションID
        private const int PosID_DSAJS201_Retry_Send_AI_KEY_420 = 1420;
        #endregion

        #region フィールド
        /// <summary>
        /// Created in InitializeAsync and released in Dispose; the load chain and the retry both go
        /// through this instance.
        /// </summary>
        private ReservationListPageModel _modelInstance;
        private ReservationListPageHeaderEntity _headerEntity;
        private ReservationListPageListEntity _listEntity;
        /// <summary>
        /// Start as empty collections, so the bindings have a list before the first load replaces
        /// them.
        /// </summary>
        private ObservableCollection<ReservationListPageListObject> _itineraryBeingAppliedList = new();
        private ObservableCollection<ReservationListPageListObject> _rideCancelledItineraryList = new();

        /// <summary>
        /// 一覧の明細（ListIndex で引く）
        /// </summary>
        private readonly List<WkHtryReservation> _rowData = new();
        #endregion

        #region プロパティ
        /// <summary>
        /// 表示切換用文言一式
        /// </summary>
        public ReservationListPageHeaderEntity HeaderEntity
        {
            get => _headerEntity;
            // The setter notifies on every assignment, even of the same object; the tab button
            // handlers depend on this.
            set { _headerEntity = value; OnPropertyChanged(nameof(HeaderEntity)); }
        }

        /// <summary>
        /// 一覧の件数・表示状態
        /// </summary>
        public ReservationListPageListEntity ListEntity
        {
            get => _listEntity;
            set { _listEntity = value; OnPropertyChanged(nameof(ListEntity)); }
        }

        /// <summary>
        /// 申込中の旅程（月ごと）
        /// </summary>
        public ObservableCollection<ReservationListPageListObject> ItineraryBeingAppliedList
        {
            get => _itineraryBeingAppliedList;
            set { _itineraryBeingAppliedList = value; OnPropertyChanged(nameof(ItineraryBeingAppliedList)); }
        }

        /// <summary>
        /// 乗車/取消済の旅程（月ごと）
        /// </summary>
        public ObservableCollection<ReservationListPageListObject> RideCancelledItineraryList
        {
            get => _rideCancelledItineraryList;
            set { _rideCancelledItineraryList = value; OnPropertyChanged(nameof(RideCancelledItineraryList)); }
        }

        /// <summary>
        /// [コマンド] 申込の明細を選択
        /// </summary>
        public ICommand SelectApplicationHistoryCommand { get; private set; }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="navigationService">ナビゲーションサービス</param>
        public ReservationListPageViewModel(INavigationService navigationService) : base(navigationService, false)
        {
            // Set here because InitializeAsync passes it to the model and it is recorded as the
            // transition parent when a row is opened.
            ViewModelScreenId = "DSAJS201";

            AddCommandFunctionTableBtn("btnItineraryBeingApplied", BtnItineraryBeingApplied_OnClicked);
            AddCommandFunctionTableBtn("btnEndAndExpand", BtnEndAndExpand_OnClicked);
            // The command is typed on ApplicationHistoryCustomControlEntity, so the tapped row
            // object itself is handed to SelectApplicationHistory_OnClicked.
            SelectApplicationHistoryCommand = new Command<ApplicationHistoryCustomControlEntity>(ExecButtonFunction<ApplicationHistoryCustomControlEntity>(SelectApplicationHistory_OnClicked));
        }
        #endregion

        #region 画面処理
        /// <summary>
        /// 初期化
        /// </summary>
        public override Task InitializeAsync(object navigationData)
        {
            // The model is bound to this view model and screen ID; the entities start fresh on
            // every initialization.
            _modelInstance = new ReservationListPageModel(this, ViewModelScreenId);
            HeaderEntity = new ReservationListPageHeaderEntity();
            ListEntity = new ReservationListPageListEntity();

            // Only the title text is shown; all three right-side title labels are hidden on this
            // screen.
            _tabTitleEntity.TitleName = "申込一覧";
            _tabTitleEntity.IsVisibleTitleRightActiveSortLabel = false;
            _tabTitleEntity.IsVisibleTitleRightInactiveCompleteLabel = false;
            _tabTitleEntity.IsVisibleTitleRightInactiveSortLabel = false;
            TabTitleEntity = _tabTitleEntity;

            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// 初期処理開始：サーバ営業日取得 → 購入履歴一覧照会（AI-420）→ 表示
        /// </summary>
        public override Task InitialProcessingStartAsync()
        {
            // This indicator stays up through the business-date and AI-420 calls, and UpdateView
            // closes it.
            _modelInstance.DoShowPopUpActivityIndicator();
            ServerBusinessDateAcquisition(false);
            return base.InitialProcessingStartAsync();
        }

        /// <summary>
        /// サーバ営業日取得後
        /// </summary>
        protected override void Complete_ServerBusinessDateAcquisition()
        {
            // UpdateView is the continuation, so it runs only after the AI-420 response has been
            // stored.
            _modelInstance.GetPurchaseHistoryProcessing(UpdateView);
        }

        /// <summary>
        /// 業務エラー：再試行またはホーム画面に戻る
        /// </summary>
        protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
        {
            ConsoleLog.WriteLine("ID[" + ViewModelScreenId + "]BusinessErrorHandlingProcess( " + aWebApiErrorCode + " , " + aApiKey + " )");
            // Only these three codes on AI-420 get the retry dialog; -91 and -92 match values in
            // eX3WebApiErrorCode. Any other code or API falls through to the base handling.
            if (aApiKey == "AI-420" && (aWebApiErrorCode == -101 || aWebApiErrorCode == -91 || aWebApiErrorCode == -92))
            {
                // The first button leads to this screen's retry position, and the second to the
                // position that switches to the home tab.
                BusinessErrornDialog_TimeOut("再試行", "ホーム画面に戻る", PosID_DSAJS201_Retry_Send_AI_KEY_420, PosID_TOPVIEW_TabChangeToHome);
                return;
            }
            base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
        }

        /// <summary>
        /// ダイアログ結果
        /// </summary>
        public override void DialogResult(int pos)
        {
            // The retry calls AI-420 again directly without requesting the server business date
            // first, and it reopens the indicator that UpdateView will close.
            if (pos == PosID_DSAJS201_Retry_Send_AI_KEY_420)
            {
                _modelInstance.DoShowPopUpActivityIndicator();
                _modelInstance.GetPurchaseHistoryProcessing(UpdateView);
                return;
            }
            // Every other position, including the home-tab choice, is handled by the base class.
            base.DialogResult(pos);
        }

        /// <summary>
        /// 取得した履歴から一覧を作る
        /// </summary>
        public void UpdateView()
        {
            // These stores hold the AI-420 results: pending reservations and used or cancelled
            // contents of use.
            DtaNAHtry dtaNAHtry = localDataStore.GetDataStore<DtaNAHtry>();
            DtaTKHtry dtaTKHtry = localDataStore.GetDataStore<DtaTKHtry>();

            var edit = new BoardingCancellationHistoryInformationEdit();
            // The ?. operator passes a null list when a store object is missing.
            edit.MakeListData(dtaNAHtry?.Reservations, dtaTKHtry?.ContentsOfUses, false);
            edit.DeleteFlagSetting();
            List<WkHtryReservation> applying = edit.GetReservationsList(false);
            List<WkHtryReservation> done = edit.GetContentsOfUseList(false);

            // Cleared before either list is built, so indexes restart at 0. Pending rows take the
            // first indexes and used rows continue after them; with 3 pending and 2 used records,
            // the used rows get indexes 3 and 4.
            _rowData.Clear();
            ItineraryBeingAppliedList = CreateMonthList(applying, false);
            RideCancelledItineraryList = CreateMonthList(done, true);

            // Each refined count equals the full count because no filter is applied when the lists
            // are built.
            var list = new ReservationListPageListEntity
            {
                ItineraryBeingApplied_AllCount = applying.Count,
                ItineraryBeingApplied_NowRefineCount = applying.Count,
                RideCancelledItinerary_AllCount = done.Count,
                RideCancelledItinerary_NowRefineCount = done.Count,
            };
            // Keeps whichever tab is currently selected, so a reload or retry does not switch
            // tabs.
            if (HeaderEntity.IsVisible_ItineraryBeingApplied())
            {
                list.ShowItineraryBeingApplied(0);
            }
            else
            {
                list.ShowRideCancelledItinerary(0);
            }
            // Assigned as a new object so the setter notifies and the view rebinds counts and
            // visibility.
            ListEntity = list;

            // Closes the indicator opened by InitialProcessingStartAsync or by the retry branch of
            // DialogResult.
            _modelInstance.DoClosePopUpActivityIndicator();
            PageIsVisible = true;
            TabPageUpDateView();
        }

        /// <summary>
        /// 明細を月ごとにまとめる
        /// </summary>
        private ObservableCollection<ReservationListPageListObject> CreateMonthList(List<WkHtryReservation> aList, bool aRideCancelled)
        {
            var months = new ObservableCollection<ReservationListPageListObject>();
            // GroupBy keeps the order in which each month first appears, so sections follow the
            // input order rather than being sorted. Records without a date of use all fall into
            // one group with an empty label.
            foreach (var group in aList.GroupBy(x => MonthLabel(x.DateTimeOfUse)))
            {
                var rows = new List<ApplicationHistoryCustomControlEntity>();
                foreach (var item in group)
                {
                    // Added before CreateRow is called, so _rowData.Count - 1 is exactly this
                    // item's index.
                    _rowData.Add(item);
                    rows.Add(CreateRow(item, _rowData.Count - 1, group.Key, aRideCancelled));
                }
                months.Add(new ReservationListPageListObject(rows) { MonthLabel = group.Key });
            }
            return months;
        }

        private static string MonthLabel(string aDateTime)
        {
            // The M specifier omits the leading zero, so month 3 shows as 3月, not 03月.
            return string.IsNullOrEmpty(aDateTime) ? string.Empty : aDateTime.StringToDateTime().ToString("yyyy年M月");
        }

        /// <summary>
        /// 明細１行の表示内容
        /// </summary>
        private static ApplicationHistoryCustomControlEntity CreateRow(WkHtryReservation aItem, int aIndex, string aMonth, bool aRideCancelled)
        {
            // QR reservations are marked "QR" and others "E". Missing passenger counts and a
            // missing change count are treated as 0. The IC card label appears only on pending
            // rows whose IdiTorokuJtKbn is "1", and the transport-disruption icon needs
            // YusoJhohenKahi true with YusoStatus "1" or "2".
            var row = new ApplicationHistoryCustomControlEntity
            {
                labelMonth = aMonth,
                ListIndex = aIndex,
                OnerType = aItem.QrReserveFlg ? "QR" : "E",
                ReservationReceptionNumber = DSAJS201_FIXEDSTRING_RESERVATION_NUMBER + aItem.YoyakuNo,
                DepartureStationName = aItem.DepartEki,
                ArrivalStationName = aItem.ArrivalEki,
                DepartureAndArrivalStationName = aItem.DepartEki + "→" + aItem.ArrivalEki,
                NumberOfPeople = Functions.NumberOfPeopleToString(aItem.NumOfPassengers?.AdultCnt ?? 0, aItem.NumOfPassengers?.ChildCnt ?? 0),
                NumberOfTransfers = Functions.NumberOfTransfersString(aItem.ChangeCnt ?? 0),
                QRStatusIsVisible = aItem.QrReserveFlg,
                ICCardStatus = DSAJS201_STATUS_IC_CARD,
                ICCardStatus_IsVisible = aItem.IdiTorokuJtKbn == "1" && !aRideCancelled,
                YusoShogaiIconIsVisible = aItem.YusoJhohenKahi == true && (aItem.YusoStatus == "1" || aItem.YusoStatus == "2"),
                SectionYusoStatus = aItem.YusoStatus,
            };

            // Without a date of use, the year, month, day, date and departure time stay unset.
            if (!string.IsNullOrEmpty(aItem.DateTimeOfUse))
            {
                DateTime departure = aItem.DateTimeOfUse.StringToDateTime();
                row.Year = departure.ToString("yyyy");
                // The % prefix makes M and d custom specifiers; a lone "M" or "d" would be read as
                // a standard .NET date pattern instead.
                row.Month = departure.ToString("%M");
                row.Day = departure.ToString("%d");
                // Formatting with ja-JP culture puts the Japanese weekday abbreviation inside the
                // parentheses.
                row.DepartureDate = departure.ToString("yyyy年M月d日(ddd)", CultureInfo.GetCultureInfo("ja-JP"));
                // When JoshaOnlyFlg is true, the departure time is left blank, and the next block
                // skips the arrival time for the same reason.
                row.DepartureTime = aItem.JoshaOnlyFlg == true ? string.Empty : departure.ToString("HH:mm");
            }
            if (!string.IsNullOrEmpty(aItem.DateTimeOfArrival) && aItem.JoshaOnlyFlg != true)
            {
                row.ArrivalTime = aItem.DateTimeOfArrival.StringToDateTime().ToString("HH:mm");
            }
            if (aItem.TimeRequired.HasValue)
            {
                // The value is split into hours and remaining minutes; 120 gives "2時間0分", and
                // minutes are not zero-padded.
                row.RequiredTime = (aItem.TimeRequired.Value / 60) + "時間" + (aItem.TimeRequired.Value % 60) + "分";
            }

            if (aRideCancelled)
            {
                // 乗車済か取消済か（払戻・取消は赤字。乗車済は予約状態 "02" だけで、まだ乗車していない予約は申込済）
                bool cancelled = aItem.HaraiFlg == true || aItem.YoyakuJt == "03" || aItem.YoyakuJt == "04";
                // Cancellation wins over the reservation state: a record with YoyakuJt "02" but
                // HaraiFlg true shows 取消済, not 乗車済.
                row.ApplicationHistoryStatus = cancelled ? DSAJS201_STATUS_CANCELLED : aItem.YoyakuJt == "02" ? DSAJS201_STATUS_USED : DSAJS201_STATUS_APPLYING;
                row.ApplicationHistoryStatussColor_Red = cancelled;
                row.ApplicationHistoryStatusColor_Black = !cancelled;
                row.TicketingStatus_IsVisible = false;
                // Times are hidden for cancelled rows only; used and still-applied rows keep them.
                row.TimeIsVisible = !cancelled;
            }
            else
            {
                row.ApplicationHistoryStatus = DSAJS201_STATUS_APPLYING;
                // Only an explicit false counts as unpaid; a null KessaiFlg is shown as paid in
                // black.
                row.PaymentStatus = aItem.KessaiFlg == false ? DSAJS201_STATUS_BEFORE_PAYMENT : DSAJS201_STATUS_PAID;
                row.PaymentStatusColor_Red = aItem.KessaiFlg == false;
                row.PaymentStatusColor_Black = aItem.KessaiFlg != false;
                // The ticketing status repeats the payment text on pending rows.
                row.TicketingStatus = row.PaymentStatus;
            }
            return row;
        }
        #endregion

        #region ボタン
        /// <summary>
        /// 申込中の旅程タブ押下
        /// </summary>
        private Task BtnItineraryBeingApplied_OnClicked()
        {
            HeaderEntity.SetViewItineraryBeingApplied();
            ListEntity.ShowItineraryBeingApplied(0);
            // Reassigning the same instances makes the setters notify, so the view picks up the
            // changes just made inside HeaderEntity and ListEntity.
            HeaderEntity = HeaderEntity;
            ListEntity = ListEntity;
            return Task.CompletedTask;
        }

        /// <summary>
        /// 乗車/取消済の旅程タブ押下
        /// </summary>
        private Task BtnEndAndExpand_OnClicked()
        {
            HeaderEntity.SetViewEndAndExpand();
            ListEntity.ShowRideCancelledItinerary(0);
            HeaderEntity = HeaderEntity;
            ListEntity = ListEntity;
            return Task.CompletedTask;
        }

        /// <summary>
        /// 申込の明細を選択：QRチケットは DSAJS262、それ以外は DSAJS202 へ
        /// </summary>
        private async Task SelectApplicationHistory_OnClicked(ApplicationHistoryCustomControlEntity aRow)
        {
            // A null row or an index outside _rowData, such as one left from a list before a
            // reload, is ignored.
            if (aRow == null || aRow.ListIndex < 0 || aRow.ListIndex >= _rowData.Count)
            {
                return;
            }
            WkHtryReservation item = _rowData[aRow.ListIndex];

            // 遷移時の区間情報
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // Records normal operation mode and this screen as both the transition parent and the
            // detail origin before the detail screen opens.
            dtaScrStt.OperationMode = EnumProccessor.EnumToString(eOperationMode.Normal);
            dtaScrStt.TransitionParent = ViewModelScreenId;
            dtaScrStt.SyosaiSeniId = ViewModelScreenId;
            localDataStore.SetDataStore(dtaScrStt);

            // 詳細照会のキー
            DtaRLInfo dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();
            // Replaces any previous receipt keys with exactly one entry for the chosen row.
            dtaRLInfo.ReceiptInfo = new ReceiptInfo[1];
            // The PNR reference is used when present; the two reception numbers are filled only
            // when PnrRef is empty, and both can be set together. Empty strings become null.
            dtaRLInfo.ReceiptInfo[0] = new ReceiptInfo
            {
                PnrReference = string.IsNullOrEmpty(item.PnrRef) ? null : item.PnrRef,
                ReservedInAdvanceNumber = string.IsNullOrEmpty(item.PnrRef) && !string.IsNullOrEmpty(item.JiukeNo) ? item.JiukeNo : null,
                ReservedInNightyNumber = string.IsNullOrEmpty(item.PnrRef) && !string.IsNullOrEmpty(item.YaukeNo) ? item.YaukeNo : null,
            };
            if (!string.IsNullOrEmpty(item.DateTimeOfUse))
            {
                // The date of use is filled only when the record has one; otherwise it is left as
                // the new ReceiptInfo holds it.
                dtaRLInfo.ReceiptInfo[0].DateOfUse = Functions.DateToString(item.DateTimeOfUse.StringToDateTime());
            }
            // Saved before navigating, so the detail screen's stored keys are in place when it
            // opens.
            localDataStore.SetDataStore(dtaRLInfo);

            // The QR flag alone chooses between the QR ticket detail screen and the unused ticket
            // detail screen.
            if (item.QrReserveFlg)
            {
                await navigationService.NavigateModalViewAsync<QRTicketDetailsPageViewModel>();
            }
            else
            {
                await navigationService.NavigateModalViewAsync<UnusedTicketDetailsPageViewModel>();
            }
        }
        #endregion

        /// <summary>
        /// 破棄
        /// </summary>
        public override void Dispose()
        {
            // The model is disposed and dropped before the base class disposes, so a later Dispose
            // call skips it.
            _modelInstance?.Dispose();
            _modelInstance = null;
            base.Dispose();
        }
    }
}
