/*
 * Runs the screen that assigns IC cards to the seats or passengers of the reserved trains and then
 * sends that assignment. The cards come from up to six Suica ID slots in the screen-state store.
 * Startup is a chain of self events: the common initialization call, then the reservation-detail
 * call, then MakeScreenData. MakeScreenData turns the stored reservation detail into nested
 * reservation, train-ticket and seat entities and renders each level with a ControlTemplate from
 * the page. Confirm groups the chosen cards into one passenger per card, stores the request and
 * starts the binding call, whose result either closes the screen or shows an alert. The model
 * created in InitializeAsync is used by every call and is released in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Mopups.Services;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS301;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS302
{
    /// <summary>
    /// ICカードと座席紐づけ画面（DSAJS302）のビューモデル
    /// </summary>
    /// <remarks>
    /// ICカード情報入力画面（DSAJS301）が画面状態（DtaScrStt の Suica ID 1～6件目）に置いた ICカードを、
    /// 予約詳細（AI-421）の乗車人員ごとの座席に割り当て、ICカードのひもづけ（AI-409）を送る。
    /// </remarks>
    public class IDiInformationLinkPageViewModel : BusinessViewModel
    {
        #region 列挙

        /// <summary>案内文の種別</summary>
        public enum IdiGuidMessageType
        {
            /// <summary>指定席あり</summary>
            ReservedSeat,
            /// <summary>自由席のみ</summary>
            UnreservedSeat,
            /// <summary>変更なし</summary>
            Uncahnged
        }

        /// <summary>往復区分</summary>
        public enum OfukuKubun
        {
            /// <summary>往路</summary>
            Oro = 1,
            /// <summary>復路</summary>
            Fukuro = 2
        }

        /// <summary>乗車券の状態</summary>
        public enum TicketStatus
        {
            /// <summary>
            /// MakeScreenData gives every seat Hide and sets IsVisibleTicketStatus to false, so
            /// this class assigns no other status.
            /// </summary>
            Hide,
            NotEntered,
            Entered,
            Participated,
            Issued,
            Refunded
        }

        /// <summary>券の画像種別</summary>
        public enum TicketImageType
        {
            /// <summary>特急券</summary>
            LimitedExpress,
            /// <summary>乗車券</summary>
            Basic
        }

        /// <summary>設備アイコン種別</summary>
        public enum FacilityIconType
        {
            /// <summary>
            /// MakeScreenData uses only Reserved and Unreserved. Any value other than Unreserved
            /// counts as a reserved seat when the guide message is chosen.
            /// </summary>
            Reserved,
            ReservedTrainDesk,
            Green,
            GreenTrainDesk,
            GranClass,
            GranClassSeat,
            PremiumGreen,
            Unreserved
        }

        #endregion

        #region 定数

        /// <summary>戻るボタン</summary>
        public const string EVENT_PARAM_BTN_BACK = "btnBack";

        /// <summary>確定ボタン</summary>
        public const string EVENT_PARAM_BTN_CONFIRM = "btnConfirm";

        /// <summary>ICカードを変更する</summary>
        public const string EVENT_PARAM_LBL_USE_ICCARD_CHANGE = "lblUseICCardChange";

        /// <summary>初期表示の通信完了</summary>
        private const string EVENT_PARAM_CALL_BUSINESS_INITIALIZATION = "CallBusinessInitializationProcessing";

        /// <summary>予約詳細取得の完了</summary>
        private const string EVENT_PARAM_CALL_RESERVE_DETAIL = "CallReserveDetailProcessing";

        /// <summary>ICカードひもづけの完了</summary>
        private const string EVENT_PARAM_CALL_IDI_RELATION = "CallIDiRelationProcessing";

        /// <summary>ページテンプレート（ページの Resources）</summary>
        private const string RESOURCE_KEY_RESERVATION_AREA = "ReservationArea";
        /// <summary>
        /// These keys are looked up in the page's Resources by CreateView. If the page lacks a key,
        /// that level gets a null view instead of an exception.
        /// </summary>
        private const string RESOURCE_KEY_TRAIN_TICKET_AREA = "TrainTicketArea";
        private const string RESOURCE_KEY_RESERVATION_SEAT_AREA = "ReservationSeatArea";
        private const string RESOURCE_KEY_UNRESERVATION_SEAT_AREA = "UnreservationSeatArea";

        /// <summary>自由席の設備種別</summary>
        private const string SETSUBI_SBT_FREE = "9";

        /// <summary>ICカードの件数（画面状態の Suica ID は6件）</summary>
        private const int SUICA_ID_ITEM_COUNT = 6;

        /// <summary>ひもづけ結果：正常</summary>
        private const string ATTACH_STATUS_OK = "1";

        #endregion

        #region フィールド

        /// <summary>
        /// Created in InitializeAsync. InitialProcessingStartAsync and every communication step
        /// call it directly, so InitializeAsync must run first.
        /// </summary>
        private IDiInformationLinkPageModel _modelInstance;

        private IDiInformationLinkPageEntity _entScreenData;

        #endregion

        #region プロパティ

        /// <summary>
        /// 画面表示データ
        /// </summary>
        public IDiInformationLinkPageEntity EntScreenData
        {
            get { return _entScreenData; }
            set
            {
                _entScreenData = value;
                OnPropertyChanged(nameof(EntScreenData));
            }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public IDiInformationLinkPageViewModel(INavigationService navigationService) : base(navigationService, false)
        {
            // The screen ID also becomes the model's ID, and SetDtaScrSttOfTransitionParent writes
            // it into the screen state as the transition parent.
            ViewModelScreenId = "DSAJS302";
            AddCommandFunctionTableBtn(EVENT_PARAM_BTN_BACK, ExecButtonFunction(BtnBack_OnClicked));
            AddCommandFunctionTableBtn(EVENT_PARAM_BTN_CONFIRM, ExecButtonFunction(BtnConfirm_OnClicked));
            AddCommandFunctionTableBtn(EVENT_PARAM_LBL_USE_ICCARD_CHANGE, ExecButtonFunction(LblUseICCardChange_OnClicked));
            // Each of these keys maps a model completion callback to the next step;
            // ViewModelSelfEvent is called with the same key to continue the chain.
            AddCommandFunctionTable(EVENT_PARAM_CALL_BUSINESS_INITIALIZATION, CallBusinessInitializationProcessing);
            AddCommandFunctionTable(EVENT_PARAM_CALL_RESERVE_DETAIL, CallReserveDetailProcessing);
            AddCommandFunctionTable(EVENT_PARAM_CALL_IDI_RELATION, CallIDiRelationProcessing);
        }

        #endregion

        #region 画面の開始

        public override Task InitializeAsync(object navigationData)
        {
            // Created here rather than in the constructor, so each initialization gets a model
            // tied to this view model and screen ID.
            _modelInstance = new IDiInformationLinkPageModel(this, ViewModelScreenId);
            return base.InitializeAsync(navigationData);
        }

        public override Task InitialProcessingStartAsync()
        {
            // 業務共通処理（AI-006）の後、予約詳細（AI-421）を取り直して画面を作る
            _modelInstance.BusinessInitializationProcessing(() => ViewModelSelfEvent(EVENT_PARAM_CALL_BUSINESS_INITIALIZATION));
            return base.InitialProcessingStartAsync();
        }

        private async Task CallBusinessInitializationProcessing()
        {
            // Second step: the reservation detail is fetched again, and its completion raises the
            // key that runs CallReserveDetailProcessing.
            _modelInstance.ReserveDetailProcessing(() => ViewModelSelfEvent(EVENT_PARAM_CALL_RESERVE_DETAIL));
            await Task.Delay(1);
        }

        private async Task CallReserveDetailProcessing()
        {
            // The screen data is built before the indicator closes and before
            // InitializeCommunicationCompleted marks startup as finished, so the first visible
            // state is complete.
            MakeScreenData();
            _modelInstance.ClosePopUpActivityIndicator();
            InitializeCommunicationCompleted();
            await Task.Delay(1);
        }

        #endregion

        #region 画面データ

        /// <summary>
        /// 予約詳細と画面状態の ICカードから画面データを作る
        /// </summary>
        public void MakeScreenData()
        {
            // Reads the detail stored by the reservation-detail call. A null Reservations or
            // Sections array is treated as empty below.
            DtaNadtil nadtil = localDataStore.GetDataStore<DtaNadtil>();
            List<ICCardComboItemEntity> cards = GetEnteredICCards();

            var reservations = new ObservableCollection<ReservationEntity>();
            // Only reservations whose KiboNo equals the detail's KiboNo are shown, ordered by
            // OfukuKbn so the outbound "1" comes before the return "2".
            foreach (NADtilReservation reservation in (nadtil.Reservations ?? new NADtilReservation[0])
                .Where(x => x.KiboNo == nadtil.KiboNo)
                .OrderBy(x => x.OfukuKbn))
            {
                var trainTickets = new ObservableCollection<TrainTicketEntity>();
                foreach (NADtilSection section in reservation.Sections ?? new NADtilSection[0])
                {
                    // A section is free-seat only when its facility type is "9". A null Facility
                    // counts as a reserved section.
                    bool isFree = section.Facility?.SetsubiSbt == SETSUBI_SBT_FREE;
                    var seats = new ObservableCollection<SeatEntity>();
                    // 指定席は座席ごと、自由席は乗車人員ごとに ICカードを選ぶ
                    IEnumerable<(int JininNo, int GoshaNo, int BlockNo, string Retsu)> places = isFree || section.Seats == null || section.Seats.Length == 0
                        ? Enumerable.Range(1, Math.Max(1, (reservation.NumOfPassengers?.AdultCnt ?? 0) + (reservation.NumOfPassengers?.ChildCnt ?? 0))).Select(n => (n, 0, 0, string.Empty))
                        : section.Seats.Select(s => (s.JininNo, s.GsNo, s.BlockNo, s.Retsu));
                    // For a free section with 2 adults and 1 child, the places are JininNo 1, 2
                    // and 3 with car 0, block 0 and an empty row. With no passenger counts,
                    // Math.Max still makes one place. Order restarts at 1 for each section.
                    int order = 1;
                    foreach (var place in places)
                    {
                        // Each seat gets its own collection built from the card list, so every
                        // picker has its own list.
                        var list = new ObservableCollection<ICCardComboItemEntity>(cards);
                        // Passenger n starts with the nth card. With 3 passengers and 2 cards,
                        // passenger 3 falls back to the first card; with no cards the selection is
                        // null.
                        seats.Add(new SeatEntity
                        {
                            GoshaNo = place.GoshaNo,
                            BlockNo = place.BlockNo,
                            Retsu = place.Retsu,
                            Order = order++,
                            TicketStatus = TicketStatus.Hide,
                            ICCardList = list,
                            // 乗車人員の順に、入力された ICカードを初期選択する
                            SelectedICCardItemValue = list.ElementAtOrDefault(place.JininNo - 1) ?? list.FirstOrDefault(),
                        });
                    }

                    // TrainName falls back to TrainMei, TrainNo becomes 0 when Train is null, and
                    // an empty time becomes DateTime.MinValue through ToDateTime.
                    trainTickets.Add(new TrainTicketEntity
                    {
                        TrainName = section.Train?.TrainName ?? section.TrainMei,
                        TrainTypeName = section.ReshaSbtKanji,
                        KippuKbn = section.KippuKbn,
                        TrainNo = section.Train?.TrainNo ?? 0,
                        JogeKbn = section.Train?.Joge,
                        DepartEkiName = section.DepartEki,
                        ArrivalEkiName = section.ArrivalEki,
                        DeraptDateTime = ToDateTime(section.DateTimeOfUse),
                        ArrivalDateTime = ToDateTime(section.DateTimeOfArrival),
                        TicketImageType = TicketImageType.LimitedExpress,
                        FacilityIconType = isFree ? FacilityIconType.Unreserved : FacilityIconType.Reserved,
                        SeatList = seats,
                        SeatView = CreateView(seats, isFree ? RESOURCE_KEY_UNRESERVATION_SEAT_AREA : RESOURCE_KEY_RESERVATION_SEAT_AREA),
                    });
                }

                // OfukuKbn "2" becomes the return trip; any other value, including null, becomes
                // the outbound trip.
                reservations.Add(new ReservationEntity
                {
                    OfukuKbn = reservation.OfukuKbn == "2" ? OfukuKubun.Fukuro : OfukuKubun.Oro,
                    TrainTicketList = trainTickets,
                    SectionsView = CreateView(trainTickets, RESOURCE_KEY_TRAIN_TICKET_AREA),
                });
            }

            // When no section is reserved, including when there are no sections at all, the
            // free-seat guide is used and IsVisibleFree is shown.
            bool hasReservedSeat = reservations.SelectMany(x => x.TrainTicketList).Any(x => x.FacilityIconType != FacilityIconType.Unreserved);
            // Assigning EntScreenData raises one PropertyChanged for the whole screen. Confirm
            // stays disabled when no IC card was entered.
            EntScreenData = new IDiInformationLinkPageEntity
            {
                IdiGuidMessageType = hasReservedSeat ? IdiGuidMessageType.ReservedSeat : IdiGuidMessageType.UnreservedSeat,
                IsVisibleFree = !hasReservedSeat,
                IsVisibleTicketStatus = false,
                IsVisibleUseICCardChangeButton = true,
                IsEnabledConfirmButton = cards.Count > 0,
                ReservationList = reservations,
                ReservationsView = CreateView(reservations, RESOURCE_KEY_RESERVATION_AREA),
            };
        }

        /// <summary>
        /// 画面状態に置かれた ICカード（DSAJS301 の入力）
        /// </summary>
        private List<ICCardComboItemEntity> GetEnteredICCards()
        {
            DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();
            var cards = new List<ICCardComboItemEntity>();
            // Slots are read in order from 1 to 6, and reading stops at the first empty ID. If
            // slot 2 is empty, cards in slots 3 to 6 are not listed.
            for (int i = 1; i <= SUICA_ID_ITEM_COUNT; i++)
            {
                string idi = scrStt.GetSuicaIDNo(i);
                if (string.IsNullOrEmpty(idi))
                {
                    break;
                }
                // A child flag equal to DSAJS301's child constant gives JininKbn "2"; any other
                // flag gives "1".
                cards.Add(new ICCardComboItemEntity
                {
                    ICCardNo = idi,
                    Aisho = scrStt.GetSuicaIDNoName(i),
                    JininKbn = scrStt.GetChildFlag(i) == IDiInformationInputPageViewModel.DTASCRSTT_CHILDFLAG_CHILD ? "2" : "1",
                });
            }
            return cards;
        }

        /// <summary>
        /// 一覧をページのテンプレートで並べたビュー（テンプレートが無ければ作らない）
        /// </summary>
        private ContentView CreateView<T>(IEnumerable<T> items, string templateKey)
        {
            // Returns null when there is no page context, the key is missing, or the resource is
            // not a ControlTemplate. Callers store that null as the view.
            if (context == null || !context.Resources.TryGetValue(templateKey, out object template) || template is not ControlTemplate controlTemplate)
            {
                return null;
            }
            var stack = new StackLayout { Spacing = 6 };
            foreach (T item in items)
            {
                // Each item becomes a TemplatedView bound to that item, in the collection's order,
                // stacked 6 units apart.
                stack.Children.Add(new TemplatedView { ControlTemplate = controlTemplate, BindingContext = item });
            }
            return new ContentView { Content = stack };
        }

        private static DateTime ToDateTime(string aValue)
        {
            // Null and empty both give DateTime.MinValue; any other string goes through
            // Functions.StringToDateTime.
            return string.IsNullOrEmpty(aValue) ? DateTime.MinValue : Functions.StringToDateTime(aValue);
        }

        #endregion

        #region ボタン

        private async Task BtnBack_OnClicked()
        {
            // ICカード情報入力画面に戻す（画面遷移前の状態に戻す）
            localDataStore.RollBackDataStore();
            await navigationService.PopModalAsync(true);
        }

        private async Task LblUseICCardChange_OnClicked()
        {
            // ICカード情報入力画面（DSAJS301）を開き直す（遷移元は DSAJS302：紐づけ済みでも入力画面を表示する）
            SetDtaScrSttOfTransitionParent();
            await navigationService.NavigateChangeModalViewAsync<IDiInformationInputPageViewModel>();
        }

        /// <summary>
        /// 画面状態の遷移元をこの画面にする（戻り先の DSAJS202 は予約詳細を取り直す）
        /// </summary>
        private void SetDtaScrSttOfTransitionParent()
        {
            DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();
            scrStt.TransitionParent = ViewModelScreenId;
            // The changed object is written back with SetDataStore so the new transition parent is
            // stored.
            localDataStore.SetDataStore(scrStt);
        }

        private async Task BtnConfirm_OnClicked()
        {
            // SetICAtchRequest writes DtaICAtch and DtaRLInfo to the store before the binding call
            // starts, and the call's completion raises CallIDiRelationProcessing.
            SetICAtchRequest();
            _modelInstance.IDiRelationProcessing(() => ViewModelSelfEvent(EVENT_PARAM_CALL_IDI_RELATION), true);
            await Task.Delay(1);
        }

        /// <summary>
        /// ICカードひもづけ（AI-409）の送信データ
        /// </summary>
        public void SetICAtchRequest()
        {
            DtaNadtil nadtil = localDataStore.GetDataStore<DtaNadtil>();
            var passengers = new List<ICAtchPassenger>();
            // Passenger numbers are assigned 1, 2, 3 and so on in group order, not taken from the
            // seats' own passenger numbers.
            int jininNo = 1;
            // ICカードごとに、そのカードを選んだ座席（往復区分・列車・号車・番・席）を送る
            foreach (var seats in EntScreenData.ReservationList
                .SelectMany(r => r.TrainTicketList.SelectMany(t => t.SeatList.Select(s => (Reservation: r, Ticket: t, Seat: s))))
                .Where(x => x.Seat.SelectedICCardItemValue != null)
                .GroupBy(x => x.Seat.SelectedICCardItemValue.ICCardNo))
            {
                // Grouping by card number makes one passenger per distinct card. Groups follow the
                // order in which each card first appears, and the first seat's card supplies
                // JininKbn. Seats with no card selected are left out.
                var card = seats.First().Seat.SelectedICCardItemValue;
                // Example: card A chosen for the first seat of the outbound first train and of the
                // return first train gives one passenger with JininNo 1 and two seats, (OfukuKbn
                // "1", TrainBan 1) and (OfukuKbn "2", TrainBan 1). TrainBan is the ticket's
                // 1-based position within its own reservation.
                passengers.Add(new ICAtchPassenger
                {
                    JininKbn = card.JininKbn,
                    Idi = card.ICCardNo,
                    JininNo = jininNo++,
                    Seats = seats.Select(x => new ICAtchSeat
                    {
                        TrainName = x.Ticket.TrainName,
                        Joge = x.Ticket.JogeKbn,
                        TrainNo = x.Ticket.TrainNo,
                        GoshaNo = x.Seat.GoshaNo,
                        BlockNo = x.Seat.BlockNo,
                        ZasekiIchi = x.Seat.Retsu,
                        OfukuKbn = ((int)x.Reservation.OfukuKbn).ToString(),
                        TrainBan = x.Reservation.TrainTicketList.IndexOf(x.Ticket) + 1,
                    }).ToArray(),
                });
            }
            // A new DtaICAtch with HimozukeKbn true replaces whatever request was stored before.
            localDataStore.SetDataStore(new DtaICAtch
            {
                HimozukeKbn = true,
                Passengers = passengers.ToArray(),
            });

            // The reservation info sent with the call uses the PNR reference and reservation
            // number from the detail read at the start of this method.
            DtaRLInfo rlInfo = localDataStore.GetDataStore<DtaRLInfo>();
            rlInfo.ReservationInfo = new ReservationInfo
            {
                PnrReference = nadtil.PnrRef,
                ReservedNumber = nadtil.YoyakuNo,
            };
            localDataStore.SetDataStore(rlInfo);
        }

        private async Task CallIDiRelationProcessing()
        {
            // The indicator closes first so that either outcome, the alert or the closed screen,
            // is visible.
            _modelInstance.ClosePopUpActivityIndicator();
            DtaICAtrs result = localDataStore.GetDataStore<DtaICAtrs>();
            // Any status other than "1" counts as a failure. A null status list counts as no
            // failures.
            var failed = (result.AttachStatusInfos ?? new ICAtrsAttachStatusInfo[0]).Where(x => x.Status != ATTACH_STATUS_OK).ToList();
            if (failed.Count > 0)
            {
                // On failure, comment 018083 is shown with a close button, and the screen stays
                // open with the selections unchanged.
                string msg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018083");
                await MopupService.Instance.PushAsync(new PopUpAlertDlog(string.Empty, msg, "閉じる", null, ShowSystemAlertDialog));
                return;
            }
            ConsoleLog.WriteLine("[DSAJS302] ICカードひもづけ完了");
            // The backup data is cleared only on success; the back button instead rolls the store
            // back to its earlier state.
            localDataStore.BackUpDataClear();
            SetDtaScrSttOfTransitionParent();
            await navigationService.PopModalAsync(true);
        }

        #endregion

        public override void Dispose()
        {
            // Null-conditional because Dispose can run before InitializeAsync has created the
            // model, or run more than once.
            _modelInstance?.Dispose();
            _modelInstance = null;
            base.Dispose();
        }
    }
}
