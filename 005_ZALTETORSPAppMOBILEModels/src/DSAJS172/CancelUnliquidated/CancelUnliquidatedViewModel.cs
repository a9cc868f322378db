/*
 * Builds and drives the cancel-unliquidated screen "DSAJS172-009". On initialization it reads the
 * stored DtaNadtil and turns the reservations whose KiboNo matches the stored KiboNo into
 * RouteEntity rows, QR fare rows first and train-section rows after, then publishes them through
 * CancelUnliquidatedEntity. The parent view model must be a QRConfirmSubscriptionPageViewModel,
 * because every use casts parenVm to that type. Back logs and sets the screen state on the parent,
 * then returns to the tab root. Confirm backs up the data store, logs, and opens one of two
 * completion screens.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.Collections.ObjectModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.CancelUnliquidated
{
    /// <summary>
    ///     ビューモデル：キャンセル未精算画面
    /// </summary>
    public class CancelUnliquidatedViewModel : BusinessViewModel
    {
        #region フィールド

        /// <summary>
        /// キャンセル未精算エンティティ
        /// </summary>
        private CancelUnliquidatedEntity _cancelUnliquidatedEntity = new CancelUnliquidatedEntity();

        #endregion フィールド

        #region プロパティ

        /// <summary>
        /// キャンセル未精算エンティティ
        /// </summary>
        public CancelUnliquidatedEntity CancelUnliquidatedEntity
        {
            get { return _cancelUnliquidatedEntity; }
            set
            {
                // Replacing the whole entity raises one notification, so the view rebinds to the
                // new route list in a single step.
                _cancelUnliquidatedEntity = value;
                OnPropertyChanged("CancelUnliquidatedEntity");
            }
        }
        #endregion プロパティ

        #region コンストラクタ

        /// <summary>
        ///     コンストラクタ
        /// </summary>
        public CancelUnliquidatedViewModel(INavigationService navigationService) : base(navigationService)
        {
            //画面識別子を保持する
            ViewModelScreenId = "DSAJS172-009";

            // 戻るボタンイベント登録
            AddCommandFunctionTableBtn("BackPreviousScreenClicked", ExecButtonFunction(BackPreviousScreenClicked));

            // 予約確定ボタンイベント登録
            AddCommandFunctionTableBtn("ConfirmApplicationClicked", ExecButtonFunction(ConfirmApplicationClicked));
        }

        ///<summary>
        /// 初期化メソッド
        ///</summary>
        public override Task InitializeAsync(object navigationData)
        {
            // The entity is filled completely before it is assigned, so bound views see one
            // notification with a finished RouteList rather than rows arriving one by one.
            CancelUnliquidatedEntity entity = new CancelUnliquidatedEntity();
            ItemTransferToView(entity);
            CancelUnliquidatedEntity = entity;

            // Reports to the parent view model, with false, that initialization communication has
            // finished; this method makes no server call itself.
            parenVm.InitializeCommunicationCompleted(false);

            return base.InitializeAsync(navigationData);
        }

        #endregion コンストラクタ

        #region メソッド

        private async Task NavigateTo113()
        {
            await navigationService.NavigateChangeModalViewAsync<DSAJS113.ReservationCompletePageViewModel>();
        }

        private async Task NavigateTo173()
        {
            await navigationService.NavigateChangeModalViewAsync<DSAJS173.QRReservationCompletePageViewModel>();
        }

        /// <summary>
        /// Moves the tab host to index 3 before popping the modal stack back to its root.
        /// </summary>
        private async Task NavigateTo201()
        {
            navigationService.TabPageMove(3);
            await navigationService.PopToRootModalAsync();
        }

        #endregion メソッド

        #region イベント

        /// <summary>
        ///     戻るボタン
        /// </summary>
        private async Task BackPreviousScreenClicked()
        {
            await BackPreviousScreenProcess();
        }

        /// <summary>
        /// 戻るボタン押下時の処理
        /// </summary>
        private async Task BackPreviousScreenProcess()
        {
            //キャンセル未精算況内画面用DTC処理
            ((QRConfirmSubscriptionPageViewModel)parenVm).ItemTransferToDtcIfdataOpeLog10();

            //受付画面遷移制御
            ((QRConfirmSubscriptionPageViewModel)parenVm).ItemTransferToDtaScrStt11();

            // The parent's logging and screen-state steps run before navigation, while this modal
            // is still on the stack.
            await NavigateTo201();
        }

        /// <summary>
        ///     予約確定ボタン
        /// </summary>
        private async Task ConfirmApplicationClicked()
        {
            await ConfirmApplicationProcess();
        }

        /// <summary>
        /// 予約確定ボタン押下時の処理
        /// </summary>
        private async Task ConfirmApplicationProcess()
        {
            //NA最新データ保存
            localDataStore.BackupDataStore();

            // お申込み確認画面のParenVMにキャスト
            QRConfirmSubscriptionPageViewModel parentVM = (QRConfirmSubscriptionPageViewModel)parenVm;

            // The parent decides which completion screen follows. The screen id passed to the log
            // is always the id of the screen navigated to next, "DSAJS113" or "DSAJS173".
            if (parentVM.IsNavigateTo113())
            {
                //お申込み確認画面用DTC処理
                ((QRConfirmSubscriptionPageViewModel)parenVm).ItemTransferToDtcIfdataOpeLog9("DSAJS113");

                await NavigateTo113();
            }
            else
            {
                //お申込み確認画面用DTC処理
                ((QRConfirmSubscriptionPageViewModel)parenVm).ItemTransferToDtcIfdataOpeLog9("DSAJS173");

                await NavigateTo173();
            }
        }

        /// <summary>
        /// Fills entity.RouteList in three passes over the same filtered reservations. First come
        /// QR routes with one fare section each, then an optional return route for round-trip QR
        /// tickets, then one train route per reservation that has sections.
        /// </summary>
        private void ItemTransferToView(CancelUnliquidatedEntity entity)
        {
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            entity.RouteList = new System.Collections.ObjectModel.ObservableCollection<RouteEntity>();

            // 画面情報作成
            foreach (var item in dtaNadtil.Reservations.Where(x => x.KiboNo == dtaNadtil.KiboNo))
            {
                // The null check runs first, so GetLargestDiffRosenNoTicket is only called when
                // tickets exist. Only reservations whose largest ticket has KippuKbn "4" get a QR
                // fare route.
                if (item.Tickets is not null && SubFunction.GetLargestDiffRosenNoTicket(item).KippuKbn == "4")
                {
                    //経路情報作成
                    RouteEntity route = CreateQrRouteData(item);

                    //区間情報作成
                    CreateQrSectionData(item, route);

                    entity.RouteList.Add(route);
                }
            }

            //往復きっぷ区間だった場合
            if (((QRConfirmSubscriptionPageViewModel)parenVm).IsRoundtripQrTicket(dtaNadtil.Reservations.Where(x => x.KiboNo == dtaNadtil.KiboNo).First()))
            {
                //経路情報作成
                RouteEntity route = CreateQrRouteData(dtaNadtil.Reservations.Where(x => x.KiboNo == dtaNadtil.KiboNo).Last());
                //区間情報作成
                route.SectionList = entity.RouteList.First().SectionList;
                // In the round-trip case the route built from the last matching reservation takes
                // over the first route's fare section, and the first route's list is cleared so
                // the ticket appears only once. With matches A and B, the list becomes A (no
                // sections) then B (A's fare section). First() relies on both the filter and the
                // first pass having produced at least one item.
                entity.RouteList.First().SectionList = null;

                entity.RouteList.Add(route);
            }

            //複区フラグ
            bool isHasFukuro = dtaNadtil.Reservations.Where(x => x.KiboNo == dtaNadtil.KiboNo).Any(x => x.OfukuKbn == "2");

            // 画面情報作成
            foreach (var item in dtaNadtil.Reservations.Where(x => x.KiboNo == dtaNadtil.KiboNo))
            {
                // A reservation can appear twice, once as a QR route and once here as a train
                // route. Null or empty Sections arrays are skipped.
                if (item.Sections is not null && item.Sections.Length > 0)
                {
                    //経路情報作成
                    RouteEntity route = CreateRouteData(item, isHasFukuro);

                    entity.RouteList.Add(route);
                }
            }
        }

        /// <summary>
        /// 経路情報作成
        /// </summary>
        /// <param name="reservation"></param>
        private RouteEntity CreateRouteData(NADtilReservation reservation, bool isHasFukuro)
        {
            // 予約情報
            RouteEntity route = new RouteEntity();

            // Only OfukuKbn "1" is treated as outbound; any other value, including null, gets the
            // return-train label.
            if (reservation.OfukuKbn == "1")
            {
                route.OutboundOrInboundText = "行きの列車";
            }
            else
            {
                route.OutboundOrInboundText = "帰りの列車";
            }

            // The outbound/return label is shown only when some matching reservation has OfukuKbn
            // "2". With only outbound legs the label stays hidden.
            if (isHasFukuro)
            {
                route.OutboundOrInboundTextIsVisiable = true;
            }
            else
            {
                route.OutboundOrInboundTextIsVisiable = false;
            }

            // The first eight characters are taken as the date part, for example yyyyMMddHHmm
            // becomes yyyyMMdd. A shorter string makes Substring throw.
            route.RideDate = ((QRConfirmSubscriptionPageViewModel)parenVm).ConvertToRideDateText(reservation.DateTimeOfUse.Substring(0, 8));//ご利用日
            route.DepartureDateTime = Functions.StringToDateTime(reservation.DateTimeOfUse);
            route.ArrivalDateTime = Functions.StringToDateTime(reservation.DateTimeOfArrival);
            // Null counts and durations become 0 rather than being left unset.
            route.TimeRequired = reservation.TimeRequired.GetValueOrDefault(0);
            route.ChangeCnt = reservation.ChangeCnt.GetValueOrDefault(0);
            // The stored value is divided by ten in decimal, so 1234 becomes 123.4 with no integer
            // truncation.
            route.EkTei = (decimal)reservation.EkTei.GetValueOrDefault(0) / 10;
            route.AdultCnt = reservation.NumOfPassengers.AdultCnt;
            route.ChildCnt = reservation.NumOfPassengers.ChildCnt;

            //区間情報作成
            route.SectionList = new System.Collections.ObjectModel.ObservableCollection<SectionEntity>();

            foreach (var section in reservation.Sections)
            {
                SectionEntity sectionEntity = new SectionEntity()
                {
                    IsQrTicket = false,
                    TrainName = section.TrainMei,
                    TrainTypeName = section.ReshaSbtKanji,
                };

                // Each KippuKbn code gets a display label and a ticket name looked up from app
                // settings, and SetsubiSbt "9" picks the unreserved variant. For "4", TrainIcon
                // "1" is split by SetsubiSbt and "2" uses the conventional QR name. Any other
                // code, or any other TrainIcon, leaves KippuKbn or KippuName unset.
                if (section.KippuKbn == "2")
                {
                    sectionEntity.KippuKbn = "新幹線eチケット";

                    if (section.Facility.SetsubiSbt == "9")
                    {
                        sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindUnreservedETicket");
                    }
                    else
                    {
                        sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindReservedETicket");
                    }
                }
                else if (section.KippuKbn == "3")
                {
                    sectionEntity.KippuKbn = "在来線チケットレス";
                    sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindTicketless");
                }
                else if (section.KippuKbn == "4")
                {
                    sectionEntity.KippuKbn = "Ｑチケ";

                    if (section.TrainIcon == "1" && section.Facility.SetsubiSbt == "9")
                    {
                        //新幹線Ｑチケ(指定なし)
                        sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindUnreservedQRTicket");
                    }
                    else if (section.TrainIcon == "1" && section.Facility.SetsubiSbt != "9")
                    {
                        //新幹線Ｑチケ(指定席)
                        sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindReservedQRTicket");
                    }
                    else if (section.TrainIcon == "2")
                    {
                        //在来線Ｑチケ
                        sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindQRConventionalTicket");
                    }
                }

                sectionEntity.DepartEkiName = section.DepartEki;
                sectionEntity.DepartEkiCode = section.JekiCd;
                sectionEntity.ArrivalEkiName = section.ArrivalEki;
                sectionEntity.ArrivalEkiCode = section.KekiCd;
                sectionEntity.DeraptDateTime = Functions.StringToDateTime(section.DateTimeOfUse);
                sectionEntity.ArrivalDateTime = Functions.StringToDateTime(section.DateTimeOfArrival);
                // Train sections always use the forward arrow, whereas QR fare sections may show
                // the round-trip vector instead.
                sectionEntity.ArrowOrVectorImage = "arrow_forward.png";

                //列車サービス区分、楽割割引タイプ、コースト車内改札区分をもとに、施設アイコン名と表記名を判定する
                Functions.ResultFacilityIconFileNameAndTextName returnValue = new Functions.ResultFacilityIconFileNameAndTextName(
                        section.Facility.SetsubiSbt
                        , section.Facility.GcSkbt
                        , section.Facility.KosituFutai
                        );

                //施設アイコンと施設表記を設定する
                if (section.Facility.SetsubiSbt == "9")
                {
                    // When SetsubiSbt is "9", one seat row without a seat number carries only the
                    // facility icon and text.
                    sectionEntity.SeatList = new ObservableCollection<Share.SeatNumberEntity>
                    {
                        new SeatNumberEntity()
                        {
                            IsVisibleBorder = false,
                            FacilityIcon = returnValue.IconFileName,
                            FacilityTitle = returnValue.TextName,
                            FacilityComment = returnValue.SubText,
                            IsVisibleSeatNo = false
                        }
                    };
                }
                else
                {
                    // Otherwise there is one row per seat, with all rows sharing the same facility
                    // values. An empty Seats array leaves the list empty, and Seats must not be
                    // null.
                    sectionEntity.SeatList = new ObservableCollection<Share.SeatNumberEntity>();

                    foreach (var seat in section.Seats)
                    {
                        // A border shows on every row but the first. For example, three seats give
                        // the borders false, true, true.
                        Share.SeatNumberEntity seatNumberEntity = new SeatNumberEntity()
                        {
                            IsVisibleBorder = sectionEntity.SeatList.Count > 0,
                            FacilityIcon = returnValue.IconFileName,
                            FacilityTitle = returnValue.TextName,
                            FacilityComment = returnValue.SubText,
                            IsVisibleSeatNo = true,
                            IncreasedIsVisiable = section.ZoHyoji == "1" ? true : false,
                            GoshaNo = seat.GsNo,
                            BlockNo = seat.BlockNo,
                            Retsu = seat.Retsu
                        };

                        sectionEntity.SeatList.Add(seatNumberEntity);
                    }
                }

                route.SectionList.Add(sectionEntity);
            }
            return route;
        }
        /// <summary>
        /// 経路情報作成
        /// </summary>
        /// <param name="reservation"></param>
        private RouteEntity CreateQrRouteData(NADtilReservation reservation)
        {
            // 予約情報
            RouteEntity route = new RouteEntity();

            // QR routes never show the outbound/return label. SectionList is left unset here;
            // callers either fill it through CreateQrSectionData or borrow it in the round-trip
            // case.
            route.OutboundOrInboundTextIsVisiable = false;

            route.RideDate = ((QRConfirmSubscriptionPageViewModel)parenVm).ConvertToRideDateText(reservation.DateTimeOfUse.Substring(0, 8));//ご利用日
            route.DepartureDateTime = Functions.StringToDateTime(reservation.DateTimeOfUse);
            route.ArrivalDateTime = Functions.StringToDateTime(reservation.DateTimeOfArrival);
            route.TimeRequired = reservation.TimeRequired.GetValueOrDefault(0);
            route.ChangeCnt = reservation.ChangeCnt.GetValueOrDefault(0);
            route.EkTei = (decimal)reservation.EkTei.GetValueOrDefault(0) / 10;
            route.AdultCnt = reservation.NumOfPassengers.AdultCnt;
            route.ChildCnt = reservation.NumOfPassengers.ChildCnt;

            return route;
        }

        /// <summary>
        /// 区間情報作成
        /// </summary>
        /// <param name="reservation"></param>
        /// <param name="routeEntity"></param>
        private RouteEntity CreateQrSectionData(NADtilReservation reservation, RouteEntity routeEntity)
        {
            //区間情報作成
            routeEntity.SectionList = new System.Collections.ObjectModel.ObservableCollection<SectionEntity>();

            SectionEntity sectionEntity = new SectionEntity();

            // The ticket is fetched once. Station names come from that ticket, while station codes
            // come from the reservation itself.
            var largestDiffRosenNoTicket = SubFunction.GetLargestDiffRosenNoTicket(reservation); // 営業キロ最長きっぷ取得

            sectionEntity.IsQrTicket = true;
            sectionEntity.TrainName = "乗車券";
            sectionEntity.KippuKbn = "Ｑチケ";
            sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindBasicFareTicket");
            sectionEntity.DepartEkiName = largestDiffRosenNoTicket.DepartEki;
            sectionEntity.DepartEkiCode = reservation.DepartEkiCd;
            sectionEntity.ArrivalEkiName = largestDiffRosenNoTicket.ArrivalEki;
            sectionEntity.ArrivalEkiCode = reservation.ArrivalEkiCd;
            DateTime fromdateTime = Functions.StringToDateTime(largestDiffRosenNoTicket.ValidFrom);
            DateTime toDateTime = Functions.StringToDateTime(largestDiffRosenNoTicket.ValidTo);
            // The time of day is dropped, so the validity period runs from date to date.
            sectionEntity.TicketPeriodStartDateTime = new DateTime(fromdateTime.Year, fromdateTime.Month, fromdateTime.Day);
            sectionEntity.TicketPeriodEndDateTime = new DateTime(toDateTime.Year, toDateTime.Month, toDateTime.Day);

            // JoushaKenSbt "2" shows the round-trip vector; every other value shows the forward
            // arrow.
            if (largestDiffRosenNoTicket.JoushaKenSbt == "2")
            {
                sectionEntity.ArrowOrVectorImage = "round_trip_vector.png";
            }
            else
            {
                sectionEntity.ArrowOrVectorImage = "arrow_forward.png";
            }           

            routeEntity.SectionList.Add(sectionEntity);

            // Returns the same instance it was given after filling it; ItemTransferToView ignores
            // the return value.
            return routeEntity;
        }
        #endregion

        #region dispose
        public override void Dispose()
        {
            // The entity's properties are cleared before the reference is dropped, and the base
            // cleanup runs last.
            ClearProperty(_cancelUnliquidatedEntity);
            _cancelUnliquidatedEntity = null;

            base.Dispose();
        }
        #endregion
    }
}
