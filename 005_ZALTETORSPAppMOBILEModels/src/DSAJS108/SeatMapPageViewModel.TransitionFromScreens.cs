/*
 * Builds the seat map screen's page state according to the screen the user came from. The source
 * is read from DtaScrStt.TransitionParent. Each path either asks
 * ModelInstance.SeatmapInfoProcessing for seat map data and returns, leaving the rest to the
 * matching callback, or builds a SeatMapPageEntity with a SetPageFor method and renders it with
 * the matching DisplayPageFor method. State is shared through localDataStore entries (DtaScrStt,
 * DtaRSRute, DtaSTMap and others) and the EntScreenData property the view binds to. The display
 * steps finish by storing EntScreenData and calling InitializeCommunicationCompleted(false,
 * false). Early-reservation cases branch off to screen 112 or to a reservation detail request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using static ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Constant;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using static ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.EnumProccessor;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108
{
    public partial class SeatMapPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// Command exposed for binding; only this class can assign it, because its setter is
        /// private.
        /// </summary>
        public ICommand BtnSeatCommand { get; private set; }

        /// <summary>
        /// Holds the whole page state shown by the view. The setter calls OnPropertyChanged on
        /// every assignment without comparing values. So when UpdateAndControlEarlyView mutates the
        /// current instance and assigns it back, a notification is still raised.
        /// </summary>
        public SeatMapPageEntity EntScreenData
        {
            get
            {
                return _entScreenData;
            }
            set
            {
                _entScreenData = value;
                OnPropertyChanged("EntScreenData");
            }
        }

        /// <summary>
        /// Bindable flag backed by _isScrollToStart; like the other properties here, it notifies on
        /// every set, even when the value is unchanged.
        /// </summary>
        public bool IsScrollToStart
        {
            get
            {
                return _isScrollToStart;
            }
            set
            {
                _isScrollToStart = value;
                OnPropertyChanged("IsScrollToStart");
            }
        }

        /// <summary>
        /// Bindable flag backed by _isActiveBtnUpdate; it notifies on every set.
        /// </summary>
        public bool IsActiveBtnUpdate
        {
            get
            {
                return _isActiveBtnUpdate;
            }
            set
            {
                _isActiveBtnUpdate = value;
                OnPropertyChanged("IsActiveBtnUpdate");
            }
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        private async Task CallBusinessInitializationProcessing()
        {
            // Stores a fresh DtcIfdata before dispatching, so every initialization path starts
            // from a new interface data object rather than one left from an earlier visit.
            localDataStore.SetDataStore(new DtcIfdata());

            // 107 and 167 share one path, as do 112 and 172, while 108 means the screen is being
            // re-entered from itself. A TransitionParent matching none of the cases performs no
            // initialization; only the delay below runs.
            switch (localDataStore.GetDataStore<DtaScrStt>().TransitionParent)
            {
                case "DSAJS107":
                case "DSAJS167":
                    TransitonFrom107();
                    break;
                case "DSAJS203":
                    TransitionFrom203();
                    break;
                case "DSAJS112":
                case "DSAJS172":
                    TransitionFrom112();
                    break;
                case "DSAJS108":
                    SeatMapReInitialization();
                    break;
                case "DSAJS109":
                    // Unlike the other cases, 109 goes straight to the seat map request with no
                    // preparation here, and the follow-up is left to
                    // CallBackSeatmapInfoForDSAJS109.
                    ModelInstance.SeatmapInfoProcessing(CallBackSeatmapInfoForDSAJS109);
                    break;
                case "DSAJS264":
                    TransitionFrom264();
                    break;
            }
            // The branches above are synchronous and start callback-based requests without
            // awaiting them. The returned task therefore does not wait for any
            // SeatmapInfoProcessing callback.
            await Task.Delay(1);
        }

        /// <summary>
        /// 107/167からだった場合
        /// </summary>
        public void TransitonFrom107()
        {
            // 【早特新規】予約区分＝3の場合
            if (localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == "3")
            {
                // Reservation type "3" takes the early-reservation route and skips unreserved-seat
                // registration and every later step of this method.
                // EarlyReservationInitialProcessing107or167 then decides between moving to 112 and
                // requesting reservation details.
                EarlyReservationInitialProcessing107or167();
                return;
            }

            // QR乗車票かどうか
            bool qRTicketExists = localDataStore.GetDataStore<DtaScrStt>().TicketType == RSRUTE_QR_TICKET;

            // 未予約（自由席）情報をDtarsruteに登録
            RegisteUnreservedSeatToDtarstute(qRTicketExists);

            // 追加購入の場合
            if (localDataStore.GetDataStore<DtaScrStt>().AdditionalTicketsFlg == "1")
            {
                // 副画面のために、値を保持
                SetScrSttBeforeTransitionTo112(CLICKED_BUTTON_NEXT_TRAIN_OR_DECIDE);

                // 172へ遷移
                MoveTo172();
                // An additional purchase leaves for 172 right after saving state, with no seat map
                // request on this screen.
                return;
            }

            //　遷移確認の有無
            if (JudgeTransitionConfirmationDisp())
            {
                // 副画面のために、値を保持
                SetScrSttBeforeTransitionTo112(CLICKED_BUTTON_NEXT_TRAIN_OR_DECIDE);

                // 遷移確認表示
                TransitionConfirmationDisp(qRTicketExists);
                // When a confirmation is shown, this method stops here, and
                // AfterSetDtaRSRuteFor107 is not called on this path.
                return;
            }
            else
            {
                // Without a confirmation, the flow continues directly to the seat map request or
                // the direct page build.
                AfterSetDtaRSRuteFor107();
            }

        }

        /// <summary>
        /// 107からだった場合 Dtarsruteに値を設定した後処理
        /// </summary>
        private void AfterSetDtaRSRuteFor107()
        {
            // Also reached from SeatMapReInitialization, which skips the DtaRSRute registration
            // and reuses what is already stored. The seat map is requested only when
            // CanSeatMapDisplay and IsNotChangeDateTimeAndReservedTrain are both true, and in that
            // case CallBackSeatmapInfoForDSAJS107 continues the flow.
            SetDtaIqstmp(false);

            //②座席マップ照会要否判定
            if (CanSeatMapDisplay() && IsNotChangeDateTimeAndReservedTrain())
            {
                // 座席マップ情報取得処理
                ModelInstance.SeatmapInfoProcessing(CallBackSeatmapInfoForDSAJS107);
                return;
            }

            // On the no-request path, a new DtaSTMap replaces the stored one. DisplayPageFor107
            // therefore reads a fresh instance instead of seat map data stored earlier.
            localDataStore.SetDataStore(new DtaSTMap());
            SeatMapPageEntity dtaPageEnt = SetPageFor107();
            DisplayPageFor107(dtaPageEnt);
        }

        /// <summary>
        /// 未予約（自由席）情報をDtarsruteに登録
        /// </summary>
        public void RegisteUnreservedSeatToDtarstute(bool qRTicketExists)
        {
            // コピー
            DtaTRList bkDtaFOBTlt = localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt.DeepCopy<DtaTRList>();
            // The outbound (FOB) and return (FRT) train lists and items are taken through
            // DeepCopy. The rest of this method reads only these local copies, never the stored
            // objects directly.
            DtaTRList bkDtaFRTTlt = localDataStore.GetDataStore<DtaFRTTlt>().Frttlt.DeepCopy<DtaTRList>();

            DtaItems bkDtaFOBItm = localDataStore.GetDataStore<DtaFOBItm>().Fobitm.DeepCopy<DtaItems>();
            DtaItems bkDtaFRTItm = localDataStore.GetDataStore<DtaFRTItm>().Frtitm.DeepCopy<DtaItems>();

            // 予約列車情報取得
            DtaRSRute dtaRSRuteInsInfo = localDataStore.GetDataStore<DtaRSRute>();

            // 列車情報（往復）
            List<RouteInfo> routeInfoList = new List<RouteInfo>();

            // ①往路情報
            if (bkDtaFOBItm != null && bkDtaFOBItm.Sections != null && bkDtaFOBItm.Sections.Count() > 0)
            {
                // The outbound route is added only when its items have at least one section, so it
                // is index 0 of RouteInfos when present. When only the return items have sections,
                // the return route becomes index 0 instead.
                routeInfoList.Add(SetRouteInfo(bkDtaFOBItm, bkDtaFOBTlt, false, ONE_WAY, qRTicketExists));

            }

            // ②復路情報
            if (bkDtaFRTItm != null && bkDtaFRTItm.Sections != null && bkDtaFRTItm.Sections.Count() > 0)
            {
                // The return route is appended after the outbound route. The passenger count below
                // comes from the outbound train list copy, or from the return one when the
                // outbound copy is null. The assembled object is written back to DtaRSRute at the
                // end.
                routeInfoList.Add(SetRouteInfo(bkDtaFRTItm, bkDtaFRTTlt, false, ROUND_TRIP_RETURN, qRTicketExists));

            }

            // 　人数
            dtaRSRuteInsInfo.NumOfPassengers = SetRSRuteNumPassengers(bkDtaFOBTlt ?? bkDtaFRTTlt);

            // 　列車情報（往復）
            dtaRSRuteInsInfo.RouteInfos = routeInfoList.ToArray<RouteInfo>();

            // 決済時列車情報（往復）
            UpdateRSRuteQr(dtaRSRuteInsInfo, qRTicketExists);

            // 　引継ぎ発行指定
            dtaRSRuteInsInfo.HikitsugiHgkSiteiUmu = GetHikitsugiHgkSiteiUmu();

            // 　輸送状態
            dtaRSRuteInsInfo.YusoStatus = GetYusoStatus();

            // DtaRSRuteにデータ格納
            localDataStore.SetDataStore(dtaRSRuteInsInfo);
        }

        /// <summary>
        /// 指定があっても、自由席の場合はこのメソッドを呼び出す
        /// </summary>
        public List<ItemsSection> SetRsruteForFreeSeat(DtaItems dtaItems)
        {
            // Keeps a section only when its first facility has the free-seat type; any later
            // facilities are not inspected. Sections with null or empty Facilities are dropped,
            // and null input yields an empty list rather than null. Example: sections whose first
            // facilities are free, reserved and free return the first and third, in their original
            // order.
            List<ItemsSection> sections = new List<ItemsSection>();
            if (dtaItems != null && dtaItems.Sections != null)
            {
                foreach (ItemsSection section in dtaItems.Sections.ToList())
                {
                    if (section.Facilities != null && section.Facilities.Length != 0 && section.Facilities[0].SeShubetu == ITEMS_SESHUBETU_FREE)
                    {
                        sections.Add(section);
                    }
                }
            }
            return sections;
        }

        /// <summary>
        /// 画面の現段階情報を格納
        /// </summary>
        public SeatMapPageEntity SetPageFor107()
        {
            // 座席マップ画面情報のページング格納用変数
            SeatMapPageEntity dtaPageEnt = new SeatMapPageEntity();

            // 座席マップ表示区分
            bool isDisplaySeatMap = false;

            // 本区間のDtaITEMSを変数につける
            ItemsSection dtaITEMSection = GetDtaItemsSection();

            // 画面情報
            SetPageItem(dtaPageEnt);

            // 座席マップ画面情報(セクター依存)のページング格納
            dtaPageEnt = SetPageBySectionPosition(dtaPageEnt);

            // ボタン制御
            dtaPageEnt.IsVisbleChangeTrainNumber = true;

            // ボタン制御
            // 座席マップ可否=1の場合
            if (dtaITEMSection is not null && dtaITEMSection.Facilities is not null && dtaITEMSection.Facilities.Length != 0 && dtaITEMSection.Facilities[0].SeatMapKahi == "1")
            {

                // The seat map counts as displayable only when this section's first facility has
                // SeatMapKahi "1". A null section or an empty facility list leaves the flag false.
                isDisplaySeatMap = true;

                // ・操作モード=予約変更 AND 乗車開始後変更対象区間の場合
                if ((localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE || localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY) &&
                   localDataStore.GetDataStore<DtaScrStt>().JoshahenkoKbn == JOSHA_HENKO_KBN_1 && IsReservedTrain())
                {
                    // In either ride-change mode, with JoshahenkoKbn 1 and a reserved train, the
                    // change-train-number and update buttons are hidden, overriding the true set
                    // above. SetPageByIsDisplaySeatMap runs after this step and receives
                    // isDisplaySeatMap.
                    dtaPageEnt.IsVisbleChangeTrainNumber = false;
                    dtaPageEnt.IsVisbleUpdate = false;
                }
            }

            // とる/変更ボタン制御は座席マップ表示区分に依存する
            dtaPageEnt = SetPageByIsDisplaySeatMap(dtaPageEnt, isDisplaySeatMap);

            // 「つぎへ」ボタン制御
            ControlButtonDisplay(dtaPageEnt);

            // ControlButtonDisplay runs again in DisplayPageFor107 after the layout decision, so
            // the final button state is decided there.
            return dtaPageEnt;

        }

        /// <summary>
        /// 107画面の現段階情報を表示する
        /// </summary>
        public void DisplayPageFor107(SeatMapPageEntity dtaPageEnt)
        {
            // Step5
            if ((GetDtaItemsSection().Facilities != null && GetDtaItemsSection().Facilities.Length != 0
                ? GetDtaItemsSection().Facilities[0].SeatMapKahi : string.Empty) == "1")
            {

                // ・操作モード=予約変更 AND 乗車開始後変更対象区間の場合
                if ((localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE || localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY) &&
                   localDataStore.GetDataStore<DtaScrStt>().JoshahenkoKbn == JOSHA_HENKO_KBN_1)
                {
                    // 予約列車判定が「予約列車」の場合
                    if (IsReservedTrain())
                    {
                        // 全列車情報のステータス、輸送状態決定処理
                        UpdateRSRute();
                        // 座席情報で座席配置があれば、表示する
                        if (localDataStore.GetDataStore<DtaSTMap>() != null && localDataStore.GetDataStore<DtaSTMap>().SeatMaps != null &&
                            localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length != 0 && localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].HenseiKahi == "1")
                        {
                            // 予約済みの座席を■に変わる
                            dtaPageEnt = SetReservedSeatByRSRuteSection(dtaPageEnt);

                            // Reached in a ride-change mode with JoshahenkoKbn 1, a reserved train
                            // and a first seat map whose HenseiKahi is "1". UpdateRSRute has
                            // already run at this point, and it also runs on the no-layout branch
                            // below.
                            dtaPageEnt.IsVisbleSeatMapScrollView = true;
                            dtaPageEnt.IsVisbleInvalidSeatMap = false;

                            //席種別アイコン表示を■文字列のアイコンに変更
                            if (dtaPageEnt.SeatMapEntity != null && dtaPageEnt.SeatMapEntity.cSeatss != null)
                            {
                                // Every seat in columns a to f that is not already reserved is set
                                // to the no-seat status. Only the seats marked by
                                // SetReservedSeatByRSRuteSection stay distinct. Example: a row
                                // with seat a reserved and seat b vacant keeps a and turns b into
                                // no-seat.
                                foreach (SeatMapEntity.cSeats cSeats in dtaPageEnt.SeatMapEntity.cSeatss)
                                {
                                    if (cSeats.aSeki.strSeki != SEAT_STATUS_RESERVED)
                                    {
                                        cSeats.aSeki.strSeki = SEAT_STATUS_NO_SEAT;
                                    }
                                    if (cSeats.bSeki.strSeki != SEAT_STATUS_RESERVED)
                                    {
                                        cSeats.bSeki.strSeki = SEAT_STATUS_NO_SEAT;
                                    }
                                    if (cSeats.cSeki.strSeki != SEAT_STATUS_RESERVED)
                                    {
                                        cSeats.cSeki.strSeki = SEAT_STATUS_NO_SEAT;
                                    }
                                    if (cSeats.dSeki.strSeki != SEAT_STATUS_RESERVED)
                                    {
                                        cSeats.dSeki.strSeki = SEAT_STATUS_NO_SEAT;
                                    }
                                    if (cSeats.eSeki.strSeki != SEAT_STATUS_RESERVED)
                                    {
                                        cSeats.eSeki.strSeki = SEAT_STATUS_NO_SEAT;
                                    }
                                    if (cSeats.fSeki.strSeki != SEAT_STATUS_RESERVED)
                                    {
                                        cSeats.fSeki.strSeki = SEAT_STATUS_NO_SEAT;
                                    }
                                }
                            }
                            // ボタン制御
                            dtaPageEnt.IsVisbleChangeTrainNumber = false;
                            // The train number is shown, but train change, update and the
                            // required-seat count are hidden. Next/decision stays active, because
                            // the seats are fixed by the existing reservation.
                            dtaPageEnt.IsVisbleTrainNumber = true;
                            dtaPageEnt.IsVisbleUpdate = false;
                            dtaPageEnt.IsVisbleNeedAssignSeatCount = false;

                            // つぎへボタン制御
                            dtaPageEnt.IsVisbleActiveNextOrDecisionButton = true;
                            dtaPageEnt.IsVisbleInactiveNextOrDecisionButton = false;
                        }
                        else//座席配置無し　
                        {
                            // There is no seat layout, so guidance str_Guidance_DSAJS108_4
                            // replaces the map and every seat control is hidden, yet next/decision
                            // stays active.
                            dtaPageEnt.IsVisbleSeatMapScrollView = false;
                            dtaPageEnt.IsVisbleInvalidSeatMap = true;
                            dtaPageEnt.strInvalidSeatMap = str_Guidance_DSAJS108_4;

                            dtaPageEnt.IsVisbleChangeTrainNumber = false;
                            dtaPageEnt.IsVisbleTrainNumber = false;
                            dtaPageEnt.IsVisbleUpdate = false;
                            dtaPageEnt.IsVisbleNeedAssignSeatCount = false;
                            dtaPageEnt.IsVisbleActiveNextOrDecisionButton = true;
                            dtaPageEnt.IsVisbleInactiveNextOrDecisionButton = false;
                        }

                    }
                    else//予約列車off
                    {
                        // A non-reserved train in the ride-change case gets the same layout
                        // judgement as the other operation modes.
                        dtaPageEnt = LayOutJudgeByHenseiKahi(dtaPageEnt);
                    }

                }
                else
                { //操作モード=予約変更以外
                    dtaPageEnt = LayOutJudgeByHenseiKahi(dtaPageEnt);
                }
            }
            else
            { //本区間座席マップ可否=1以外
                // Any SeatMapKahi other than "1" gets the no-seat-map page, including the case
                // with no facilities, where the compared value is an empty string.
                dtaPageEnt = SetNoSeatMap(dtaPageEnt);
            }

            // 「つぎへ」ボタン制御
            ControlButtonDisplay(dtaPageEnt);

            // 画面情報格納
            EntScreenData = dtaPageEnt;

            // 通信が完了
            InitializeCommunicationCompleted(false, false);

            // Runs after EntScreenData is stored and communication is marked complete, so it
            // follows the whole 107 display path.
            PerformanceMeasurementDebugWriteLine();

        }


        /// <summary>
        /// 203からだった場合
        /// </summary>
        public void TransitionFrom203()
        {
            // Same shape as the 107 path but without the reserved-train check: fetch through the
            // callback when a seat map can be shown, otherwise build and display directly.
            SetDtaIqstmp(false);
            if (CanSeatMapDisplay())
            {
                //座席マップ情報取得処理
                ModelInstance.SeatmapInfoProcessing(CallBackSeatmapInfoForDSAJS203);
                // CallBackSeatmapInfoForDSAJS203 continues from here, and nothing below runs on
                // this path.
                return;
            }

            // Direct path taken when CanSeatMapDisplay is false.
            SeatMapPageEntity dtaPageEnt = SetPageFor203();
            DisplayPageFor203And264(dtaPageEnt);
        }

        /// <summary>
        ///  203から来た場合、画面の現段階情報を格納
        /// </summary>
        public SeatMapPageEntity SetPageFor203()
        {
            SeatMapPageEntity dtaPageEnt = new SeatMapPageEntity();
            // Here the display flag comes from CanSeatMapDisplay, whereas SetPageFor107 reads the
            // facility's SeatMapKahi.
            bool isDisplaySeatMap = CanSeatMapDisplay();

            // 画面情報
            SetPageItem(dtaPageEnt);

            // 座席マップ画面情報(セクター依存)のページング格納
            dtaPageEnt = SetPageBySectionPosition(dtaPageEnt);

            // とる/変更ボタン制御は座席マップ表示区分に依存する
            dtaPageEnt = SetPageByIsDisplaySeatMap(dtaPageEnt, isDisplaySeatMap);

            // Button visibility that depends on the seat map layout is set later by
            // DisplayPageFor203And264.
            return dtaPageEnt;

        }

        /// <summary>
        /// 203/264：からだった場合画面の現段階情報を表示する
        /// </summary>
        public void DisplayPageFor203And264(SeatMapPageEntity dtaPageEnt)
        {
            // Step5
            bool isSeatMapKahi = false;

            // The facility of the section from GetNADtilSection decides the flag. "1" gives true,
            // while "0", any other value, or a missing section or facility all leave it false.
            if (GetNADtilSection() != null && GetNADtilSection().Facility != null && GetNADtilSection().Facility.SeetmapKahi == "1")
            {
                isSeatMapKahi = true;
            }
            else if (GetNADtilSection() != null && GetNADtilSection().Facility != null && GetNADtilSection().Facility.SeetmapKahi == "0")
            {
                isSeatMapKahi = false;
            }

            // 本区間座席マップ可否=1(SeatmapAPI返却=座席配置可)
            if (isSeatMapKahi && localDataStore.GetDataStore<DtaSTMap>().SeatMaps != null && localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length != 0)
            {
                //座席配置可否=1(座席配置あり)
                if (localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].HenseiKahi == "1")
                {
                    // Layout flag "1" gets the normal layout with the change-train-number button
                    // shown.
                    dtaPageEnt = SetNormalLayOut(dtaPageEnt);
                    dtaPageEnt.IsVisbleChangeTrainNumber = true;
                }
                //座席配置可否=0(座席配置無し)
                else if (localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].HenseiKahi == "0")
                {
                    // Layout flag "0" gets the no-seat-map page. Any other HenseiKahi value leaves
                    // the entity as the SetPage method built it.
                    dtaPageEnt = SetNoSeatMap(dtaPageEnt);
                    dtaPageEnt.IsVisbleChangeTrainNumber = false;
                }
            }
            else
            {
                // The no-seat-map page is also used when the facility flag is off or DtaSTMap has
                // no seat maps.
                dtaPageEnt = SetNoSeatMap(dtaPageEnt);
                dtaPageEnt.IsVisbleChangeTrainNumber = false;
            }

            // 「つぎへ」ボタン制御
            ControlButtonDisplay(dtaPageEnt);

            // 画面情報格納
            EntScreenData = dtaPageEnt;

            // 通信が完了
            InitializeCommunicationCompleted(false, false);

            PerformanceMeasurementDebugWriteLine();

        }

        /// <summary>
        /// 112からだった場合
        /// </summary>
        public void TransitionFrom112()
        {
            // Copies of DtaRPRute and DtaRCSeat are taken into the _bkDtaRPRute and _bkDtaRCSeat
            // fields before any other step. They hold the state as it was on arrival from 112 or
            // 172.
            _bkDtaRPRute = localDataStore.GetDataStore<DtaRPRute>().DeepCopy<DtaRPRute>();
            _bkDtaRCSeat = localDataStore.GetDataStore<DtaRCSeat>().DeepCopy<DtaRCSeat>();

            SetDtaIqstmp(false);

            //②座席マップ照会要否判定
            if (CanSeatMapDisplay())//座席マップ照会要 OR 座席マップ取得済みの場合
            {
                // CallBackSeatmapInfoForDSAJS112 continues the flow when a seat map request is
                // needed.
                ModelInstance.SeatmapInfoProcessing(CallBackSeatmapInfoForDSAJS112);
                return;
            }

            SeatMapPageEntity dtaPageEnt = SetPageFor112();
            DisplayPageFor112(dtaPageEnt);
        }

        /// <summary>
        ///  112から来た場合画面の現段階情報
        /// </summary>
        public SeatMapPageEntity SetPageFor112()
        {
            // Unlike the 107 and 203 builders, this one does not call SetPageBySectionPosition and
            // hides the previous-train control.
            bool isDisplaySeatMap = CanSeatMapDisplay();
            SeatMapPageEntity dtaPageEnt = new SeatMapPageEntity();

            //画面情報
            SetPageItem(dtaPageEnt);

            //「つぎへ」ボタンを「決定」ボタンに切り替え
            dtaPageEnt.strNextOrDecisionButtonText = LOG_PARA01_DECIDE;

            // ボタン制御
            dtaPageEnt = ChangeRadioButtonStatus(dtaPageEnt);

            // Radio button state is set before SetPageByIsDisplaySeatMap. SetPageFor264 runs these
            // two steps in the opposite order.
            dtaPageEnt.IsVisblePreviousTrain = false;


            // とる/変更ボタン制御は座席マップ表示区分に依存する
            dtaPageEnt = SetPageByIsDisplaySeatMap(dtaPageEnt, isDisplaySeatMap);

            // The 112 page shows a decision button instead of next, using the LOG_PARA01_DECIDE
            // text set above.
            return dtaPageEnt;

        }

        /// <summary>
        /// 112から来た場合の画面現段階情報を表示する
        /// </summary>
        public void DisplayPageFor112(SeatMapPageEntity dtaPageEnt)
        {
            // When CanSeatMapDisplay is true but SeatMaps is null or empty, or HenseiKahi is
            // neither "1" nor "0", neither layout call runs. The entity keeps what SetPageFor112
            // set.
            if (CanSeatMapDisplay() == true)
            {
                //座席配置可否=1:座席配置あり
                if (localDataStore.GetDataStore<DtaSTMap>().SeatMaps != null && localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length != 0 && localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].HenseiKahi == "1")
                {
                    // Layout flag "1": normal seat layout.
                    dtaPageEnt = SetNormalLayOut(dtaPageEnt);
                }
                else
                {//座席配置可否=0:座席配置無し
                    if (localDataStore.GetDataStore<DtaSTMap>().SeatMaps != null && localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length != 0 && localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].HenseiKahi == "0")
                    {
                        // Layout flag "0": the no-seat-map page.
                        dtaPageEnt = SetNoSeatMap(dtaPageEnt);
                    }
                }
            }
            else
            {
                //座席配置画面情報無し
                dtaPageEnt = SetNoSeatMap(dtaPageEnt);
            }

            // 「つぎへ」ボタン制御
            ControlButtonDisplay(dtaPageEnt);

            // 画面情報格納
            EntScreenData = dtaPageEnt;

            // 通信が完了
            InitializeCommunicationCompleted(false, false);

            // Runs after the page is stored and communication is marked complete, as in the 107
            // and 203/264 display paths.
            PerformanceMeasurementDebugWriteLine();

        }

        /// <summary>
        ///  108から再度来た場合
        /// </summary>
        public void SeatMapReInitialization()
        {
            // Clears the bound page before re-running a path, so nothing from the previous display
            // remains if no branch below matches.
            EntScreenData = new SeatMapPageEntity();
            // Either ride-change mode can divert to the single-ticket path; other modes go
            // straight to the seat change check.
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE || localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY)
            {
                // JoshahenkoKbn 2 in a ride-change mode re-runs the 203 path. JoshahenkoKbn 1
                // falls through to the SeetChangeKbn check.
                if (localDataStore.GetDataStore<DtaScrStt>().JoshahenkoKbn == JOSHA_HENKO_KBN_2)
                {
                    // The 203 path requests the seat map again when CanSeatMapDisplay allows it.
                    TransitionFrom203();
                    return;
                }
            }
            // No preferred-seat selection: resumes after the DtaRSRute registration, reusing the
            // route data stored on the first pass.
            if (localDataStore.GetDataStore<DtaScrStt>().SeetChangeKbn == NO_SEAT_CHANGED)//希望座席選択の有無はoff
            {
                // Registration is not repeated here; only the seat map request or the direct
                // display runs.
                AfterSetDtaRSRuteFor107();
                return;
            }
            else if (localDataStore.GetDataStore<DtaScrStt>().SeetChangeKbn == SEAT_CHANGED)//希望座席選択の有無はon
            {
                // Preferred-seat selection: the full 112 path, which also refreshes the
                // _bkDtaRPRute and _bkDtaRCSeat fields. A SeetChangeKbn matching neither value
                // leaves only the empty page.
                TransitionFrom112();
            }
        }

        /// <summary>
        ///  109～で来た場合
        /// </summary>
        public void TransitonFrom109()
        {
            // 【早特変更】
            if (IsEarlyReservationChange())
            {
                // An early-reservation change is checked before the operation mode and ends this
                // method after the early update and display.
                EarlyReservationInitialProcessing109();
                return;
            }

            // This method builds and displays pages directly, without the SetDtaIqstmp call or the
            // seat map request the From methods make.
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE || localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY)
            {
                //単票画面遷移:DSAJS203の場合
                if (localDataStore.GetDataStore<DtaScrStt>().JoshahenkoKbn == JOSHA_HENKO_KBN_2)
                {
                    // For JoshahenkoKbn 2, ChangeAfterStartUseFlg "1" picks the 264 page and any
                    // other value picks the 203 page. Both are rendered by the shared display
                    // method.
                    SeatMapPageEntity dtaPageEnt = null;
                    if (localDataStore.GetDataStore<DtaScrStt>().ChangeAfterStartUseFlg == "1")//乗車開始後　場合
                    {
                        dtaPageEnt = SetPageFor264();
                    }
                    else
                    {
                        dtaPageEnt = SetPageFor203();
                    }
                    DisplayPageFor203And264(dtaPageEnt);
                    return;
                }
            }

            // Otherwise SeetChangeKbn selects the 107 or 112 page pair. A value matching neither
            // leaves the screen untouched.
            if (localDataStore.GetDataStore<DtaScrStt>().SeetChangeKbn == NO_SEAT_CHANGED)//希望座席選択の有無はoff
            {
                SeatMapPageEntity dtaPageEnt = SetPageFor107();
                DisplayPageFor107(dtaPageEnt);
                return;
            }
            else if (localDataStore.GetDataStore<DtaScrStt>().SeetChangeKbn == SEAT_CHANGED)//希望座席選択の有無はon
            {
                SeatMapPageEntity dtaPageEnt = SetPageFor112();
                DisplayPageFor112(dtaPageEnt);
                return;
            }

        }

        /// <summary>
        /// 264からだった場合
        /// </summary>
        public void TransitionFrom264()
        {
            // Same flow as TransitionFrom203, but the callback and the page builder are the 264
            // variants.
            SetDtaIqstmp(false);

            if (CanSeatMapDisplay())
            {
                //座席マップ情報取得処理
                ModelInstance.SeatmapInfoProcessing(CallBackSeatmapInfoForDSAJS264);
                // CallBackSeatmapInfoForDSAJS264 continues the flow, and nothing below runs on
                // this path.
                return;
            }

            // Direct path; the shared DisplayPageFor203And264 renders the page.
            SeatMapPageEntity dtaPageEnt = SetPageFor264();
            DisplayPageFor203And264(dtaPageEnt);
        }

        /// <summary>
        ///  264から来た場合、画面の現段階情報を格納
        /// </summary>
        public SeatMapPageEntity SetPageFor264()
        {
            // Builds a page like the 112 one, with decision text and the previous train hidden.
            // Like the 112 builder, it has no SetPageBySectionPosition step.
            SeatMapPageEntity dtaPageEnt = new SeatMapPageEntity();

            // Computed before the page items are set, and passed to SetPageByIsDisplaySeatMap
            // below.
            bool isDisplaySeatMap = CanSeatMapDisplay();
            // 画面情報
            SetPageItem(dtaPageEnt);

            // 「つぎへ」ボタンを「決定」ボタンに切り替え
            dtaPageEnt.strNextOrDecisionButtonText = LOG_PARA01_DECIDE;

            // ボタン制御
            dtaPageEnt.IsVisblePreviousTrain = false;

            // とる/変更ボタン制御は座席マップ表示区分に依存する
            dtaPageEnt = SetPageByIsDisplaySeatMap(dtaPageEnt, isDisplaySeatMap);

            // ラジオボタン制御
            dtaPageEnt = ChangeRadioButtonStatus(dtaPageEnt);

            // ChangeRadioButtonStatus runs last, so where it and SetPageByIsDisplaySeatMap set the
            // same fields, its values stand.
            return dtaPageEnt;

        }

        /// <summary>
        /// 【早特】乗車画面初期化処理
        /// </summary>
        private void EarlyReservationInitialProcessing107or167()
        {
            // ●操作モードが予約変更の場合
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE)
            {
                // 早特変更情報テーブルへ設定
                SetDtaSokiRsChgInfo();
                // 通常予約可否チェック
                if (!IsCheckNormalReserveStart())
                {
                    //希望座席選択遷移元設定
                    SetTransionParent();

                    // 希望座席選択へ遷移
                    MoveTo112();
                    // Only OPERATINO_MODE_RIDE_CHANGE takes this branch; the return-trip-only
                    // variant goes to the else branch. With the change info stored, a false
                    // normal-reservation check sends the user to 112.
                    return;
                }
            }
            else
            {
                // 早特予約情報テーブルへ設定
                SetDtaSokiRsInfoFor108();
                //希望座席選択遷移元設定
                SetTransionParent();

                // 希望座席選択へ遷移
                MoveTo112();
                // Every non-ride-change mode stores early reservation info and goes to 112 without
                // checking the normal reservation start.
                return;
            }

            // Reached only in ride-change mode when normal reservation has started. The
            // reservation detail request then continues in SelfCallBackZasekiKeishikiProcessing.
            SetDtaIQStmp();

            //座席仕様種別情報の取得
            GetEarlySeatTypeInfo();
        }

        /// <summary>
        /// 【早特】109からの初期化処理
        /// </summary>
        private void EarlyReservationInitialProcessing109()
        {
            // 【早特】座席マップ表示更新制御処理
            UpdateAndControlEarlyView();

            // 【早特】座席マップ表示画面処理
            ScreenEarlyDisplayarly();
        }

        /// <summary>
        /// 通常予約可否チェック
        /// </summary>
        /// <returns></returns>
        private bool IsCheckNormalReserveStart()
        {
            // 早特情報の乗車日
            DtaSokiItems dtaSokiItems = localDataStore.GetDataStore<DtaObSokiItems>().ObSokiItems;

            // Builds the boarding date as digits: the year as is, then month and day zero-padded
            // to two digits. Month 3 and day 9 become "03" and "09", appended after the year.
            string year = dtaSokiItems.RosenInfo.JoshaYy.ToString();
            string month = dtaSokiItems.RosenInfo.JoshaMm.ToString("D2");
            string day = dtaSokiItems.RosenInfo.JoshaDd.ToString("D2");
            // destDate ends up as the concatenated digits, for example eight characters for a
            // four-digit year.
            string destDate = string.Format(year + month + day, "yyyyMMdd");

            // サーバー日時
            DtaSVDate dtaSVDate = localDataStore.GetDataStore<DtaSVDate>();

            // True lets EarlyReservationInitialProcessing107or167 stay on this screen. False sends
            // it to 112.
            return SubFunction.CheckNormalReserveStart(localDataStore, dtaSVDate.SvDate, destDate);
        }

        /// <summary>
        /// 座席指定形態情報の取得
        /// </summary>
        private void GetEarlySeatTypeInfo()
        {
            // 予約詳細情報照会処理
            ModelInstance.ReserveDetailProcessing(SelfCallBackZasekiKeishikiProcessing);
        }

        /// <summary>
        /// 決定早特使用座席Map取得APIから取得
        /// </summary>
        /// <returns></returns>
        private bool IsDecisionEarlySeatMapGettingApi()
        {
            // Applies the same test that UpdateAndControlEarlyView writes inline.
            DtaSTMap dtaSTMap = localDataStore.GetDataStore<DtaSTMap>();

            // True only when the first seat map's SeatmapFuka is not "1". Null or empty SeatMaps
            // gives false.
            if (dtaSTMap.SeatMaps != null && dtaSTMap.SeatMaps.Length != 0 && dtaSTMap.SeatMaps[0].SeatmapFuka != "1")
            {
                // 決定早特使用座席Map取得APIから取得
                return true;
            }

            // No usable seat map from the decision API.
            return false;
        }

        /// <summary>
        /// 【早特】座席マップ表示更新制御処理
        /// </summary>
        private void UpdateAndControlEarlyView()
        {
            // ページング格納用変数
            SeatMapPageEntity dtaPageEnt = EntScreenData;

            //「つぎへ」ボタンを「決定」ボタンに切り替え
            dtaPageEnt.strNextOrDecisionButtonText = LOG_PARA01_DECIDE;

            // ボタン制御
            dtaPageEnt.IsVisblePreviousTrain = false;

            // 決定座席マップの取得
            DtaSTMap dtaSTMap = localDataStore.GetDataStore<DtaSTMap>();

            // Act03 決定座席マップ取得API取得
            dtaPageEnt.IsVisbleSwitchBackGuide = false;
            // The switch-back guide is off by default and shown only when a usable seat map has
            // GyakutenFlg "1".
            if (dtaSTMap != null && dtaSTMap.SeatMaps != null && dtaSTMap.SeatMaps.Length != 0 && dtaSTMap.SeatMaps[0].SeatmapFuka != "1" && dtaSTMap.SeatMaps[0].GyakutenFlg == "1")
            {
                // The guide text comes from str_Guidance_DSAJS108_1.
                dtaPageEnt.IsVisbleSwitchBackGuide = true;
                dtaPageEnt.strSwitchBackGuide = str_Guidance_DSAJS108_1;//向きの変更あり
            }

            // Act05:箱とボックス表記区分判定処理
            dtaPageEnt.IsVisbleBoxSeatGuide = false;
            // The box-seat guide also needs a usable seat map.
            if (dtaSTMap != null && dtaSTMap.SeatMaps != null && dtaSTMap.SeatMaps.Length != 0 && dtaSTMap.SeatMaps[0].SeatmapFuka != "1")
            {
                //・DtaSTMap.aDtaStmp.座席指定形態＝ソ
                if (dtaSTMap.SeatMaps[0].ZasekiKeishiki == EnumProccessor.EnumToString(eZasekiKeishiki.SpecialFourSeats))
                {
                    // Shown when ZasekiKeishiki equals the string form of
                    // eZasekiKeishiki.SpecialFourSeats.
                    dtaPageEnt.IsVisbleBoxSeatGuide = true;
                    dtaPageEnt.strBoxSeatGuide = str_Guidance_DSAJS108_2;
                }
            }

            //Act07:座席マップスクロールビュー表示制御処理
            dtaPageEnt.IsVisbleChangeTrainNumber = false;
            // The change-train-number and update buttons are hidden by default and shown together
            // when a usable seat map exists.
            dtaPageEnt.IsVisbleUpdate = false;
            if (dtaSTMap != null && dtaSTMap.SeatMaps != null && dtaSTMap.SeatMaps.Length != 0 && dtaSTMap.SeatMaps[0].SeatmapFuka != "1")//「決定早特使用座席マップ取得API」から取得
            {
                // Same condition as IsDecisionEarlySeatMapGettingApi, plus a null check on
                // DtaSTMap itself.
                dtaPageEnt.IsVisbleChangeTrainNumber = true;
                dtaPageEnt.IsVisbleUpdate = true;
            }

            // dtaPageEnt is the existing EntScreenData instance, mutated in place; assigning it
            // back raises the change notification.
            EntScreenData = dtaPageEnt;
        }

        /// <summary>
        /// 【早特】座席マップ表示画面処理
        /// </summary>
        private void ScreenEarlyDisplayarly()
        {
            // 決定座席マップの取得
            DtaSTMap dtaSTMap = localDataStore.GetDataStore<DtaSTMap>();

            // ページング格納用変数
            SeatMapPageEntity dtaPageEnt = EntScreenData;


            #region ページング格納

            // 文言
            dtaPageEnt = SetScreenItem(dtaPageEnt);

            #endregion

            // Act02 おまかせ座席指定表示制御
            EntScreenData = ControlEarlyOmakaseZasekiShiteiDisplay(dtaPageEnt);

            // 通信が完了
            InitializeCommunicationCompleted(false, false);

            // Runs after UpdateAndControlEarlyView in EarlyReservationInitialProcessing109 and
            // builds on the EntScreenData it left. SetScreenItem applies the wording first, and
            // ControlEarlyOmakaseZasekiShiteiDisplay's result becomes the new page.
            PerformanceMeasurementDebugWriteLine();

        }



    }
}
