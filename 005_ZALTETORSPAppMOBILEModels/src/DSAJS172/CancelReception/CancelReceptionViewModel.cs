/*
 * Builds the cancel-reception confirmation screen from the stored DtaNadtil reservations and
 * handles its tab, confirm and back buttons. InitializeAsync calls ItemTransferToView, which
 * groups reservations by KiboNo into one ConfirmSubscriptionDetailEntity per group. Each group
 * holds RouteEntity items built by CreateQrRouteData and CreateQrSectionData for ticket kind "4"
 * and by CreateRouteData for reservations with sections. The tab handlers select a group by index.
 * The confirm and back handlers leave logging and the choice of target screen to the parent
 * QRConfirmSubscriptionPageViewModel before navigating. Almost every step casts parenVm to that
 * type, so the parent is shared context the whole flow relies on.
 */
using System.Collections.ObjectModel;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS113;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS173;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.CancelReception;

public class CancelReceptionViewModel : BusinessViewModel
{
    /// <summary>
    /// Backing field; Dispose clears it through ClearProperty and sets it to null.
    /// </summary>
    private CancelReceptionEntity _cancelReceptionEntity;

    public CancelReceptionEntity CancelReceptionEntity
    {
        get => _cancelReceptionEntity;
        set
        {
            _cancelReceptionEntity = value;
            OnPropertyChanged(nameof(CancelReceptionEntity));
        }
    }

    /// <summary>
    /// Stamps the screen id and registers each button handler under its own method name, wrapped by
    /// ExecButtonFunction, so bindings can look the commands up by those names.
    /// </summary>
    public CancelReceptionViewModel(INavigationService navigationService) : base(navigationService, false)
    {
        ViewModelScreenId = "DSAJS172-008";
        AddCommandFunctionTableBtn(nameof(HopeTab1Clicked),
                                   ExecButtonFunction(HopeTab1Clicked));
        AddCommandFunctionTableBtn(nameof(HopeTab2Clicked),
                                   ExecButtonFunction(HopeTab2Clicked));
        AddCommandFunctionTableBtn(nameof(HopeTab3Clicked),
                                   ExecButtonFunction(HopeTab3Clicked));
        AddCommandFunctionTableBtn(nameof(BackPreviousScreenClicked),
                                   ExecButtonFunction(BackPreviousScreenClicked));
        AddCommandFunctionTableBtn(nameof(ConfirmApplicationClicked),
                                   ExecButtonFunction(ConfirmApplicationClicked));
    }

    /// <summary>
    /// The entity is fully populated before it is assigned, so the single change notification from
    /// the setter already carries the tab list and the first selection. The parent is then told
    /// communication is complete, and base initialization runs last.
    /// </summary>
    public override Task InitializeAsync(object? navigationData)
    {
        var data = new CancelReceptionEntity();
        ItemTransferToView(data);
        CancelReceptionEntity = data;
        parenVm!.InitializeCommunicationCompleted(false, false); // 通信完了
        return base.InitializeAsync(navigationData);
    }

    /// <summary>
    /// Tab N selects the group at index N-1 of ConfirmSubscriptionList, which ItemTransferToView
    /// orders by ascending KiboNo; for example, groups with KiboNo 3 and 7 make tab 2 show KiboNo
    /// 7. The index access expects at least as many groups as the tab number.
    /// </summary>
    private async Task HopeTab1Process()
    {
        CancelReceptionEntity.SelectedHopeTabNo = 1;
        CancelReceptionEntity.SelectedConfirmSubscription = CancelReceptionEntity.ConfirmSubscriptionList![0];

        await Task.CompletedTask;
    }

    /// <summary>
    /// Same as HopeTab1Process, selecting the second group (index 1).
    /// </summary>
    private async Task HopeTab2Process()
    {
        CancelReceptionEntity.SelectedHopeTabNo = 2;
        CancelReceptionEntity.SelectedConfirmSubscription = CancelReceptionEntity.ConfirmSubscriptionList![1];

        await Task.CompletedTask;
    }

    /// <summary>
    /// Same as HopeTab1Process, selecting the third group (index 2).
    /// </summary>
    private async Task HopeTab3Process()
    {
        CancelReceptionEntity.SelectedHopeTabNo = 3;
        CancelReceptionEntity.SelectedConfirmSubscription = CancelReceptionEntity.ConfirmSubscriptionList![2];

        await Task.CompletedTask;
    }

    /// <summary>
    /// The data store is backed up before either navigation. The branch screen id is then logged
    /// through the parent before moving to the matching completion screen, so the log records the
    /// screen actually chosen.
    /// </summary>
    private async Task ConfirmApplicationProcess()
    {
        localDataStore.BackupDataStore();

        if ((parenVm as QRConfirmSubscriptionPageViewModel).IsNavigateTo113()) // ＱＲチケットの新規予約の場合は「DSAJS113：予約完了（確認IDあり）画面」へ、それ以外は「DSAJS173：予約完了（ＱＲチケット情報あり）画面」へ遷移する。
        {
            (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtcIfdataOpeLog9(
                "DSAJS113"); // getuD05(9)：①分岐画面ＩＤ = 「DSAJS113」。
            await NavigateTo113();
        }
        else
        {
            (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtcIfdataOpeLog9(
                "DSAJS173"); // getuD05(9)：①分岐画面ＩＤ = 「DSAJS173」。
            await NavigateTo173();
        }
    }

    /// <summary>
    /// Both parent transfers run before NavigateTo201, that is, before the tab is switched and the
    /// modal stack is popped.
    /// </summary>
    private async Task BackPreviousScreenProcess()
    {
        (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtcIfdataOpeLog10();
        (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtaScrStt11();
        await NavigateTo201();
    }

    /// <summary>
    /// Drops reservations with KiboNo 0 and groups the rest by KiboNo in ascending order; for
    /// example, KiboNo 2, 1, 2, 0 gives group 1 with one reservation, then group 2 with two. Within
    /// each group, routes are appended in a fixed order: one QR route per reservation whose ticket
    /// kind is "4", then an extra return route for round trips, then one ordinary route per
    /// reservation that has sections.
    /// </summary>
    private void ItemTransferToView(CancelReceptionEntity entity)
    {
        entity.ConfirmSubscriptionList = new ObservableCollection<ConfirmSubscriptionDetailEntity>();

        foreach (var reservations in localDataStore.GetDataStore<DtaNadtil>()
                                                   .Reservations
                                                   .Where(x => x.KiboNo != 0)
                                                   .GroupBy(x => x.KiboNo)
                                                   .OrderBy(x => x.Key))
        {
            var confirmSubscriptionDetailEntity = new ConfirmSubscriptionDetailEntity
            {
                RouteList = new ObservableCollection<RouteEntity>(),
            };

            // Ordered by OfukuKbn, so a reservation with "1" is handled before one with "2".
            foreach (var reservation in reservations.OrderBy(x => x.OfukuKbn))
            {
                // Reservations without tickets get no QR route, and GetLargestDiffRosenNoTicket is
                // called only after this check.
                if (reservation.Tickets == null)
                {
                    continue;
                }

                if (SubFunction.GetLargestDiffRosenNoTicket(reservation).KippuKbn != "4")
                {
                    continue; // ルートが【４：Ｑチケ】以外の場合はスキップ
                }

                // CreateQrSectionData fills this route's SectionList in place with the single
                // basic-fare section.
                var routeEntity = CreateQrRouteData(reservation);
                CreateQrSectionData(reservation, routeEntity);
                confirmSubscriptionDetailEntity.RouteList
                                               .Add(routeEntity);
            }

            // Ｑチケで往復の場合は帰りのルートを追加する
            if (reservations.FirstOrDefault().Tickets != null
             && SubFunction.GetLargestDiffRosenNoTicket(reservations.FirstOrDefault()).KippuKbn == "4"
             && (parenVm as QRConfirmSubscriptionPageViewModel).IsRoundtripQrTicketAdvanceReception(reservations.FirstOrDefault().KiboNo))
            {
                // Only the group's first reservation is tested here. The added route takes its
                // header from the reservation with the highest OfukuKbn. The basic-fare section
                // list is then moved to it from the first route, which is left with a null
                // SectionList, so the round-trip section appears once, under the added route.
                var route = CreateQrRouteData(reservations.OrderBy(x => x.OfukuKbn)
                                                          .Last());
                route.SectionList = confirmSubscriptionDetailEntity.RouteList
                                                                   .First()
                                                                   .SectionList;
                confirmSubscriptionDetailEntity.RouteList.First()
                                               .SectionList = null;

                confirmSubscriptionDetailEntity.RouteList
                                               .Add(route);
            }

            // 帰りの予約情報が存在するかどうか
            var hasFukuro = reservations.Any(x => x.OfukuKbn == "2");

            //Ｑチケ以外の予約情報ループ
            foreach (var reservation in reservations.OrderBy(x => x.OfukuKbn))
            {
                // A reservation with sections gets an ordinary route even if it already got a QR
                // route above. Passing hasFukuro makes every ordinary route in the group show its
                // outbound or return label whenever the group contains an OfukuKbn "2"
                // reservation.
                if (reservation.Sections == null || reservation.Sections.Length == 0)
                {
                    continue;
                }

                //Ｑチケ以外の予約情報を作る
                confirmSubscriptionDetailEntity.RouteList.Add(
                    CreateRouteData(reservation,
                                    hasFukuro));
            }

            entity.ConfirmSubscriptionList.Add(confirmSubscriptionDetailEntity);
        }

        // After all groups are built, the first tab and the first group are preselected, mirroring
        // HopeTab1Process.
        entity.SelectedHopeTabNo = 1;
        entity.SelectedConfirmSubscription = entity.ConfirmSubscriptionList[0];
    }

    /// <summary>
    /// Builds a route header from the reservation plus one SectionEntity per element of Sections,
    /// in array order; the caller passes only reservations whose Sections array is non-empty.
    /// </summary>
    private RouteEntity CreateRouteData(NADtilReservation reservation,
                                        bool              isHasFukuro)
    {
        var targetEntity = new RouteEntity();

        // OfukuKbn "1" gets the outbound label; any other value, null included, gets the return
        // label.
        if (reservation.OfukuKbn == "1")
        {
            targetEntity.OutboundOrInboundText = "行きの列車";
        }
        else
        {
            targetEntity.OutboundOrInboundText = "帰りの列車";
        }

        if (isHasFukuro)
        {
            targetEntity.OutboundOrInboundTextIsVisiable = true;
        }
        else
        {
            targetEntity.OutboundOrInboundTextIsVisiable = false;
        }

        // Only the first eight characters of DateTimeOfUse go to the parent's date formatter,
        // while the full string is parsed for the departure time.
        targetEntity.RideDate
            = (parenVm as QRConfirmSubscriptionPageViewModel)!
              .ConvertToRideDateText(reservation.DateTimeOfUse[..8]);
        targetEntity.DepartureDateTime = Functions.StringToDateTime(reservation.DateTimeOfUse);
        targetEntity.ArrivalDateTime = Functions.StringToDateTime(reservation.DateTimeOfArrival);

        // A missing value falls back to 0.
        targetEntity.TimeRequired = reservation.TimeRequired ?? default;
        targetEntity.ChangeCnt = reservation.ChangeCnt ?? default;
        // The cast to decimal happens before dividing by 10, so 125 becomes 12.5 rather than the
        // 12 that integer division would give.
        targetEntity.EkTei = (decimal)(reservation.EkTei ?? default) / 10;

        targetEntity.AdultCnt = reservation.NumOfPassengers.AdultCnt;
        targetEntity.ChildCnt = reservation.NumOfPassengers.ChildCnt;
        targetEntity.SectionList = new ObservableCollection<SectionEntity>();
        foreach (var section in reservation.Sections!)
        {
            var sectionEntity = new SectionEntity
                                {
                                    IsQrTicket = false,

                                    TrainName = section.TrainMei,

                                    TrainTypeName = section.ReshaSbtKanji,
                                };

            // KippuKbn values other than "2", "3" and "4" leave both KippuKbn and KippuName unset
            // on the section.
            if (section.KippuKbn == "2") // 新幹線eチケット
            {
                sectionEntity.KippuKbn = "新幹線eチケット";
                // SetsubiSbt "9" picks the unreserved e-ticket setting key; any other value picks
                // the reserved one.
                if (section.Facility.SetsubiSbt == "9")
                {
                    sectionEntity.KippuName
                        = localDataStore.GetDataStore<AppSettings>()
                                        .GetAppSettingData("TicketKindUnreservedETicket");
                }
                else
                {
                    sectionEntity.KippuName
                        = localDataStore.GetDataStore<AppSettings>()
                                        .GetAppSettingData("TicketKindReservedETicket");
                }
            }
            else if (section.KippuKbn == "3") // 在来線チケットレス
            {
                sectionEntity.KippuKbn = "在来線チケットレス";
                sectionEntity.KippuName
                    = localDataStore.GetDataStore<AppSettings>()
                                    .GetAppSettingData("TicketKindTicketless");
            }
            else if (section.KippuKbn == "4")
            {
                // For kind "4", a TrainIcon other than "1" or "2" leaves KippuName unset.
                sectionEntity.KippuKbn = "Ｑチケ";

                // [列車アイコン == １ And 設備種別 == 9]  切符の名前「自由席ＱＲチケット」
                // [列車アイコン == １ And その他]  切符の名前「指定席ＱＲチケット」
                // [列車アイコン == ２]  切符の名前「在来線ＱＲチケット」
                if (section.TrainIcon == "1" && section.Facility.SetsubiSbt == "9")
                {
                    sectionEntity.KippuName
                        = localDataStore.GetDataStore<AppSettings>()
                                        .GetAppSettingData("TicketKindUnreservedQRTicket");
                }
                else if (section.TrainIcon == "1" && section.Facility.SetsubiSbt != "9")
                {
                    sectionEntity.KippuName
                        = localDataStore.GetDataStore<AppSettings>()
                                        .GetAppSettingData("TicketKindReservedQRTicket");
                }
                else if (section.TrainIcon == "2")
                {
                    sectionEntity.KippuName
                        = localDataStore.GetDataStore<AppSettings>()
                                        .GetAppSettingData("TicketKindQRConventionalTicket");
                }
            }

            sectionEntity.DepartEkiName = section.DepartEki;
            sectionEntity.DepartEkiCode = section.JekiCd;
            sectionEntity.ArrivalEkiName = section.ArrivalEki;
            sectionEntity.ArrivalEkiCode = section.KekiCd;
            sectionEntity.DeraptDateTime = Functions.StringToDateTime(section.DateTimeOfUse);
            sectionEntity.ArrivalDateTime = Functions.StringToDateTime(section.DateTimeOfArrival);
            // Ordinary sections always use the forward arrow; only CreateQrSectionData can choose
            // the round-trip image.
            sectionEntity.ArrowOrVectorImage = "arrow_forward.png";

            // The icon file, title and subtext are derived from the facility's SetsubiSbt, GcSkbt
            // and KosituFutai.
            var resultFacilityIconFileNameAndTextName
                = new Functions.ResultFacilityIconFileNameAndTextName(section.Facility.SetsubiSbt,
                                                                      section.Facility.GcSkbt,
                                                                      section.Facility.KosituFutai);

            // Each section gets exactly one seat entry. With SetsubiSbt "9" the entry shows only
            // the facility and hides the seat-assignment condition. Otherwise
            // ResultSeatAssignConditionText supplies the end-or-center and seat-condition texts,
            // and the condition is shown.
            if (section.Facility.SetsubiSbt == "9")
            {
                sectionEntity.SeatList = new ObservableCollection<SeatConditionsEntity>
                                         {
                                             new()
                                             {
                                                 IsVisibleBorder = false,
                                                 FacilityIcon = resultFacilityIconFileNameAndTextName.IconFileName,
                                                 FacilityTitle = resultFacilityIconFileNameAndTextName.TextName,
                                                 FacilityComment = resultFacilityIconFileNameAndTextName.SubText,
                                                 IsVisibleSeatAssignCondition = false,
                                             },
                                         };
            }
            else
            {
                var resultSeatAssignConditionText = new SubFunction.ResultSeatAssignConditionText(section);

                sectionEntity.SeatList = new ObservableCollection<SeatConditionsEntity>
                                         {
                                             new()
                                             {
                                                 IsVisibleBorder = false,
                                                 FacilityIcon = resultFacilityIconFileNameAndTextName.IconFileName,
                                                 FacilityTitle = resultFacilityIconFileNameAndTextName.TextName,
                                                 FacilityComment = resultFacilityIconFileNameAndTextName.SubText,

                                                 IsVisibleSeatAssignCondition = true,
                                                 EndOrCenterText = resultSeatAssignConditionText.EndOrCenterText,
                                                 SeatAssignConditionText = resultSeatAssignConditionText.SeatConditionsText,
                                             },
                                         };
            }

            targetEntity.SectionList.Add(sectionEntity);
        }

        return targetEntity;
    }

    /// <summary>
    /// Fills the same header fields as CreateRouteData but always hides the outbound/return label
    /// and leaves SectionList null. CreateQrSectionData or the round-trip step in
    /// ItemTransferToView supplies the sections afterwards.
    /// </summary>
    private RouteEntity CreateQrRouteData(NADtilReservation reservation)
    {
        var targetEntity = new RouteEntity();

        targetEntity.OutboundOrInboundTextIsVisiable = false;

        targetEntity.RideDate
            = (parenVm as QRConfirmSubscriptionPageViewModel)!
              .ConvertToRideDateText(reservation.DateTimeOfUse[..8]);
        targetEntity.DepartureDateTime = Functions.StringToDateTime(reservation.DateTimeOfUse);
        targetEntity.ArrivalDateTime = Functions.StringToDateTime(reservation.DateTimeOfArrival);
        targetEntity.TimeRequired = reservation.TimeRequired ?? default;
        targetEntity.ChangeCnt = reservation.ChangeCnt ?? default;
        targetEntity.EkTei = (decimal)(reservation.EkTei ?? default) / 10;
        targetEntity.AdultCnt = reservation.NumOfPassengers.AdultCnt;
        targetEntity.ChildCnt = reservation.NumOfPassengers.ChildCnt;

        return targetEntity;
    }

    /// <summary>
    /// Replaces any existing SectionList with one basic-fare section and returns the same
    /// routeEntity it was given. Station names come from the ticket chosen by
    /// GetLargestDiffRosenNoTicket, but station codes come from the reservation itself.
    /// </summary>
    private RouteEntity CreateQrSectionData(NADtilReservation reservation,
                                            RouteEntity       routeEntity)
    {
        routeEntity.SectionList = new ObservableCollection<SectionEntity>();

        var largestDiffRosenNoTicket = SubFunction.GetLargestDiffRosenNoTicket(reservation);

        var sectionEntity = new SectionEntity
                            {
                                IsQrTicket = true,
                                TrainName = "乗車券",

                                KippuKbn = "Ｑチケ",      // 「Ｑチケ」固定値
                                KippuName = localDataStore.GetDataStore<AppSettings>()
                                                          .GetAppSettingData("TicketKindBasicFareTicket"),
                                // 「基本運賃券」

                                DepartEkiName = largestDiffRosenNoTicket.DepartEki,

                                DepartEkiCode = reservation.DepartEkiCd,

                                ArrivalEkiName = largestDiffRosenNoTicket.ArrivalEki,

                                ArrivalEkiCode = reservation.ArrivalEkiCd,
                            };

        var isRoundTrip =
            (parenVm as QRConfirmSubscriptionPageViewModel)!
               .IsRoundtripQrTicketAdvanceReception(reservation.KiboNo);
        var ticketPeriodStars = Functions.StringToDateTime(largestDiffRosenNoTicket.ValidFrom);
        var ticketPeriodEnds = Functions.StringToDateTime(largestDiffRosenNoTicket.ValidTo);

        // The validity bounds are cut to their date part, dropping any time of day carried by the
        // parsed strings.
        sectionEntity.TicketPeriodStartDateTime = new DateTime(ticketPeriodStars.Year, ticketPeriodStars.Month, ticketPeriodStars.Day);
        sectionEntity.TicketPeriodEndDateTime = new DateTime(ticketPeriodEnds.Year, ticketPeriodEnds.Month, ticketPeriodEnds.Day);

        // The image follows the parent's round-trip check for this reservation's KiboNo, computed
        // above.
        if (isRoundTrip)
        {
            sectionEntity.ArrowOrVectorImage = "round_trip_vector.png";
        }
        else
        {
            sectionEntity.ArrowOrVectorImage = "arrow_forward.png";
        }

        routeEntity.SectionList.Add(sectionEntity);

        return routeEntity;
    }


    private async Task NavigateTo113()
    {
        await navigationService.NavigateChangeModalViewAsync<ReservationCompletePageViewModel>();
    }

    private async Task NavigateTo173()
    {
        await navigationService.NavigateChangeModalViewAsync<QRReservationCompletePageViewModel>();
    }

    private async Task NavigateTo201()
    {
        navigationService.TabPageMove(3); // タブを「申込み」ページに切り替える

        await navigationService.PopToRootModalAsync(); // アプリケーション最上位のスタックまで戻る
    }

    #region PressedEvent

    /// <summary>
    /// The Clicked handlers registered in the constructor only forward to the matching Process
    /// methods.
    /// </summary>
    private async Task HopeTab1Clicked()
    {
        await HopeTab1Process();
    }

    private async Task HopeTab2Clicked()
    {
        await HopeTab2Process();
    }

    private async Task HopeTab3Clicked()
    {
        await HopeTab3Process();
    }

    private async Task BackPreviousScreenClicked()
    {
        await BackPreviousScreenProcess();
    }

    private async Task ConfirmApplicationClicked()
    {
        await ConfirmApplicationProcess();
    }

    #endregion // PressedEvent

    /// <summary>
    /// Clears the entity's properties before dropping the reference, and only then runs base
    /// disposal.
    /// </summary>
    public override void Dispose()
    {
        ClearProperty(_cancelReceptionEntity);
        _cancelReceptionEntity = null;
        base.Dispose();
    }
}

/// <summary>
/// One tab's content: the routes of a single KiboNo group, in the order ItemTransferToView appends
/// them.
/// </summary>
public class ConfirmSubscriptionDetailEntity
{
    public ObservableCollection<RouteEntity>? RouteList { get; set; }
}

/// <summary>
/// A BaseRouteEntity plus its sections; SectionList is null on the first route of a round-trip QR
/// group.
/// </summary>
public class RouteEntity : BaseRouteEntity
{
    public ObservableCollection<SectionEntity>? SectionList { get; set; }
}

/// <summary>
/// A BaseSectionEntity plus its seat entries; QR basic-fare sections built by CreateQrSectionData
/// leave SeatList null.
/// </summary>
public class SectionEntity : BaseSectionEntity
{
    public ObservableCollection<SeatConditionsEntity>? SeatList { get; set; }
}
