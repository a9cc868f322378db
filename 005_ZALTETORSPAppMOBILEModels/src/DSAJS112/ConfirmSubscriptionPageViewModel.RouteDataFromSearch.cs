/*
 * Builds the route model shown on the subscription confirmation screen from a searched route,
 * using screen state, operation results and seat data read from localDataStore. The full builder
 * walks every section of the route and matches each one to the express ticket whose line-number
 * range covers it. It then derives that section's facility icon, seat list, button and icon flags,
 * and detail list, choosing among them by ViewPageType and the screen-state codes. The quick
 * builder makes a single section from the route's first section and first ticket, and skips the
 * view-type checks. Both builders share helpers of the class such as GetFacilityInfo,
 * GetKippuName, GetFacilityIconType and the seat and detail list builders.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls.CustomCalendar;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112;

public partial class ConfirmSubscriptionPageViewModel :BusinessViewModel
{
    /// <summary>
    /// 列車の経路情報から路線情報を作成します。
    /// </summary>
    private RouteEntity CreateRouteDataByDtaRSRute(RouteInfo routeInfo, bool hasFukuro, ConfirmSubscriptionEntity confirmEntity)
    {
        RouteEntity result = new RouteEntity();

        // The screen-state codes RoundTripKbn, ReservationKbn, BusinessKbn, OperationMode and
        // SelectRideDate read from scrSttData decide which branches run below.
        DtaScrStt scrSttData = localDataStore.GetDataStore<DtaScrStt>();
        DtaRSRslt rsRsltData = localDataStore.GetDataStore<DtaRSRslt>();
        DtaRLInfo rlInfoData = localDataStore.GetDataStore<DtaRLInfo>();

        // The route-level status flag is set only for these three view types and only on a one-way
        // trip. It reads the first path of DtaOBRslt and takes the first section whose
        // StrainIsHcTrain is "1". A null anywhere in that chain leaves IsYusoshogai false.
        if(this.ViewPageType == ViewPageType.NormalEntry
            || this.ViewPageType == ViewPageType.FreeTicket
            || this.ViewPageType == ViewPageType.RideChangeDatetime)
        {
            if (scrSttData.RoundTripKbn == DTASCRSTT_ROUNDTRIPKBN_ONE_WAY)
            {
                var obrsltData = localDataStore.GetDataStore<DtaOBRslt>();
                var sectionInfo = obrsltData.Obrslt?.Paths?[0]?.Sections?
                    .FirstOrDefault(x => x?.StrainIsHcTrain == "1");
                if (Functions.IsYusoSyogai(sectionInfo?.YusoStatus))
                {
                    result.IsYusoshogai = true;
                    result.YusoStatus = sectionInfo.YusoStatus;
                }
            }
        }

        // Without hasFukuro the route's OfukuKbn keeps its default value; each section still
        // copies OfukuKbn on its own.
        if (hasFukuro)
        {
            result.OfukuKbn = routeInfo.OfukuKbn;
        }

        // Only the route-level times are parsed with the HHMM format, so they hold a time of day.
        // The ride date is kept as text built by ConvertToRideDateText.
        result.RideDate = ConvertToRideDateText(routeInfo.DepartYYMMDD);
        result.DepartureDateTime = routeInfo.departTHHMM.StringToDateTime(
            DATE_TIME_FORMAT_HHMM
            );
        result.ArrivalDateTime = routeInfo.ArrivalTHHMM.StringToDateTime(
            DATE_TIME_FORMAT_HHMM
            );
        result.TimeRequired = routeInfo.RequiredTMM;
        result.ChangeCnt = routeInfo.ChangeCnt;
        result.EkTei = ConvertHundredMetersToKiloMeter(routeInfo.EkTei);
        result.AdultCnt = confirmEntity.AdultCnt;
        result.ChildCnt = confirmEntity.ChildCnt;
        result.SectionList = new ObservableCollection<SectionEntity>();
        // Each section produces exactly one SectionEntity, added in the same order as
        // routeInfo.Sections.
        foreach (RSRuteSection sectionInfo in routeInfo.Sections)
        {
            SectionEntity sectionData = new SectionEntity();

            // A ticket matches when the section's RosenNo lies in its inclusive range
            // RosenNoB..RosenNoE. For example, a ticket for 2..4 covers sections 2, 3 and 4. When
            // ranges overlap, the first matching ticket wins. If no ticket covers the section,
            // First throws InvalidOperationException.
            RSRuteExTicket exTicket
                = routeInfo.ExTickets.First(
                    x => x.RosenNoB <= sectionInfo.RosenNo && !(x.RosenNoE < sectionInfo.RosenNo)
                    );
            RSRuteFacility facilityInfo = GetFacilityInfo(sectionInfo);

            sectionData.OfukuKbn = routeInfo.OfukuKbn;
            sectionData.RosenNo = sectionInfo.RosenNo;

            sectionData.TrainName = sectionInfo.HcTrain.Train.LtrainName;

            sectionData.TrainTypeName = sectionInfo.HcTrain.Train.TrainSbtName;

            // This lookup repeats the route-level check but sets flags on the section. The OB
            // section it reads does not depend on the current section, so every section of the
            // route gets the same status.
            if (this.ViewPageType == ViewPageType.NormalEntry
                || this.ViewPageType == ViewPageType.FreeTicket
                || this.ViewPageType == ViewPageType.RideChangeDatetime)
            {
                if (scrSttData.RoundTripKbn == DTASCRSTT_ROUNDTRIPKBN_ONE_WAY)
                {
                    var obrsltData = localDataStore.GetDataStore<DtaOBRslt>();
                    var obrsltSection = obrsltData.Obrslt?.Paths?[0]?.Sections?
                        .FirstOrDefault(x => x?.StrainIsHcTrain == "1");
                    if (Functions.IsYusoSyogai(obrsltSection?.YusoStatus))
                    {
                        sectionData.IsSectionYusoshogai = true;
                        sectionData.SectionYusoStatus = obrsltSection.YusoStatus;
                        // The departure-exceeded icon is decided by comparing the stored SvDate
                        // with this section's departure. That departure is built by joining the
                        // section's date and time strings before parsing.
                        DateTime svDate = localDataStore.GetDataStore<DtaSVDate>().SvDate.StringToDateTime();
                        DateTime depDate = string.Concat(sectionInfo.DepartYYMMDD, sectionInfo.DepartTHHMM).StringToDateTime();
                        if (SubFunction.CheckOverDepatureTime(svDate, depDate))
                        {
                            sectionData.IsVisibleDepartureTimeExceededIcon = true;
                        }
                    }
                }
            }

            sectionData.KippuKbn = exTicket.HakkenKbn;

            // The ticket name depends on both the ticket's HakkenKbn and the facility type of the
            // section.
            sectionData.KippuName
                = GetKippuName(exTicket.HakkenKbn, facilityInfo.SetsubiSbt);

            sectionData.DepartEkiName = sectionInfo.FromStationName;
            sectionData.ArrivalEkiName = sectionInfo.ToStationName;

            sectionData.DeraptDateTime = (sectionInfo.DepartYYMMDD + sectionInfo.DepartTHHMM).StringToDateTime();
            // The arrival is built from the departure date plus the arrival time, so it always
            // falls on the departure day.
            sectionData.ArrivalDateTime = (sectionInfo.DepartYYMMDD + sectionInfo.ArrivalTHHMM).StringToDateTime();

            // The icon type is computed once per section and passed to whichever seat-list builder
            // runs below.
            var facilityIconType = GetFacilityIconType(facilityInfo.SetsubiSbt
                , facilityInfo.GcSkbt
                , facilityInfo.KosituFutai);

            // When SetsubiSbt is "9", the whole reservation switch is skipped. The section then
            // gets the unreserved seat list and a hidden change button, and the NightReception
            // override does not apply.
            if (facilityInfo.SetsubiSbt != "9")
            {
                // ReservationKbn "0" builds the seat list from reservation results, "1" builds a
                // seat request list, and any other value leaves SeatList unassigned.
                switch (scrSttData.ReservationKbn)
                {
                    case "0":
                        switch (scrSttData.BusinessKbn)
                        {
                            case "1":
                                // Only OperationMode "1" or "4" fills SeatList here; other modes
                                // leave it unassigned.
                                switch (scrSttData.OperationMode)
                                {
                                    case "1":
                                    case "4":
                                        // The DtaRCSeat route is picked by converting its OfukuKbn
                                        // and comparing it with the searched route's, and the
                                        // section is picked by the same RosenNo. The DtaRSRslt
                                        // seats are used when no train is found or when the
                                        // DtaRCSeat list is empty.
                                        var rCSeatData = localDataStore.GetDataStore<DtaRCSeat>();
                                        var rcSeatHcTrain = rCSeatData.RouteInfos?.FirstOrDefault(
                                            x => ConvertDtaRCSeatOfukuKbn(x.OfukuKbn) == routeInfo.OfukuKbn
                                            )?.Sections?.FirstOrDefault(
                                                x => x.RosenNo == sectionInfo.RosenNo
                                                )?.HcTrain;

                                        if (rcSeatHcTrain != null)
                                        {
                                            var seatData
                                                = CreateDtaRCSeatToSeatList(rcSeatHcTrain, facilityIconType);

                                            if (seatData.Any())
                                            {
                                                sectionData.SeatList = seatData;
                                            }
                                            else
                                            {
                                                sectionData.SeatList
                                                    = CreateDtaRSRsltToSeatList(
                                                        routeInfo.OfukuKbn, sectionInfo.RosenNo, facilityIconType);
                                            }
                                        }
                                        else
                                        {
                                            sectionData.SeatList
                                                = CreateDtaRSRsltToSeatList(
                                                    routeInfo.OfukuKbn, sectionInfo.RosenNo, facilityIconType);
                                        }
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            // BusinessKbn "2" always takes seats from the reservation result for
                            // this direction and line number.
                            case "2":
                                sectionData.SeatList = CreateDtaRSRsltToSeatList(
                                    routeInfo.OfukuKbn, sectionInfo.RosenNo, facilityIconType);
                                break;
                            default:
                                break;
                        }
                        // A section with no HcTrain takes this branch too, because the
                        // null-conditional makes the check null.
                        if (sectionInfo.HcTrain?.SeatSelection == null)
                        {
                            // 指定席変更ボタンを非表示にする
                            sectionData.IsVisibleButtonChange = false;
                        }
                        else
                        {
                            sectionData.IsVisibleButtonChange = true;
                        }
                        break;
                    case "1":
                        // The request list is sized by the total passenger count; for example, 2
                        // adults and 1 child ask for 3 seats.
                        sectionData.SeatList = CreateDtaRSRuteToSeatRequestList(
                            sectionInfo.HcTrain.SeatRequest
                            , confirmEntity.AdultCnt + confirmEntity.ChildCnt
                            , facilityIconType);
                        break;
                    default:
                        break;
                }

                // NightReception shows the change button whatever the ReservationKbn branch
                // decided, including when SeatSelection is null.
                if (this.ViewPageType == ViewPageType.NightReception)
                {
                    sectionData.IsVisibleButtonChange = true;
                }
            }
            else
            {
                sectionData.SeatList = CreateUnreservedSeatRequestList();
                // 指定席変更ボタンを非表示にする
                sectionData.IsVisibleButtonChange = false;
            }

            // SelectRideDate is a comma-separated list of dates. Its earliest and latest dates
            // bound the calendar months, and GetSettingDayInfoAction combines the same dates with
            // the Daterelation table to build the per-day info. This work is repeated for every
            // section.
            if (this.ViewPageType == ViewPageType.AdvanceTicketless)
            {
                // カレンダー情報を設定
                var selectRideDate = scrSttData.SelectRideDate.Split(',');
                var startEndDate = GetMinMaxDate(
                    selectRideDate.Select((x) => (x.StringToDateTime().Date))
                    );
                var dayRelation = localDataBase.GetDataTable<Daterelation>();
                var dayInfo = GetSettingDayInfoAction(selectRideDate.Select((x) => (x.StringToDateTime().Date)), dayRelation);

                sectionData.MonthInfoList = CustomCalendarFunction.CreateMonthInfoList(
                    startEndDate.Item1, startEndDate.Item2, dayInfo
                    );
            }

            // Details are shown once per ticket, on the section where its range ends. For a ticket
            // covering 1..3, sections 1 and 2 hide the area and section 3 shows it. A single-line
            // ticket such as 2..2 always shows it.
            if (exTicket.RosenNoB != exTicket.RosenNoE
                && sectionInfo.RosenNo != exTicket.RosenNoE)
            {
                sectionData.IsVisibleDetailArea = false;
            }
            else
            {
                sectionData.IsVisibleDetailArea = true;
            }

            if (sectionData.IsVisibleDetailArea)
            {
                // View types without a case here leave detailList null. That null is still
                // assigned and passed to GetDetailTitle.
                ObservableCollection<DetailEntity>? detailList = null;
                switch (this.ViewPageType)
                {
                    case ViewPageType.NormalEntry:
                        detailList = CreateNormalEntryDetailList(
                            exTicket, routeInfo.OfukuKbn, sectionInfo.RosenNo, result.AdultCnt, result.ChildCnt
                            );
                        break;
                    case ViewPageType.FreeTicket:
                        detailList = CreateFreeTicketDetailList(
                            routeInfo.OfukuKbn, sectionInfo.RosenNo, result.AdultCnt, result.ChildCnt
                            );
                        break;
                    case ViewPageType.AdvanceReception:
                        // AdvanceReception is the only view that needs DesiredOrder, and it reads
                        // its value directly.
                        detailList = CreateAdvanceReceptionDetailList(
                            exTicket, routeInfo.DesiredOrder.Value,
                            routeInfo.OfukuKbn, sectionInfo.RosenNo,
                            result.AdultCnt, result.ChildCnt
                            );
                        break;
                    case ViewPageType.AdvanceTicketless:
                        detailList = CreateAdvanceTicketlessDetailList(
                            exTicket, result.AdultCnt, result.ChildCnt
                            );
                        break;
                    case ViewPageType.NightReception:
                        detailList = CreateNightReceptionDetailList(
                            exTicket, routeInfo.OfukuKbn, sectionInfo.RosenNo, result.AdultCnt, result.ChildCnt
                            );
                        break;
                    case ViewPageType.RideChangeDatetime:
                        detailList = CreateRideChangeDatetimeDetailList(
                            exTicket, routeInfo.OfukuKbn, sectionInfo.RosenNo, result.AdultCnt, result.ChildCnt
                            );
                        break;
                    case ViewPageType.RideChangeDatetimeFukuroOnly:
                        detailList = CreateFukuroRideChangeDatetimeFukuroOnlyDetailList(
                            exTicket, routeInfo.OfukuKbn, sectionInfo.RosenNo, result.AdultCnt, result.ChildCnt
                            );
                        break;
                }
                sectionData.DetailList = detailList;
                sectionData.DetailTitle = GetDetailTitle(sectionData.DetailList);
            }

            result.SectionList.Add(sectionData);
        }

        return result;
    }

    /// <summary>
    /// 特急券のみの経路情報から路線情報を作成します。
    /// </summary>
    private RouteEntity CreateQuickRouteDataByDtaRSRute(RouteInfo routeInfo, ConfirmSubscriptionEntity confirmEntity)
    {
        // Unlike the full builder, this one sets no route OfukuKbn and forces ChangeCnt to 0. It
        // checks no view type or status flags, and it always returns exactly one section.
        RouteEntity result = new RouteEntity();

        DtaScrStt scrSttData = localDataStore.GetDataStore<DtaScrStt>();

        result.RideDate = ConvertToRideDateText(routeInfo.DepartYYMMDD);
        result.DepartureDateTime = routeInfo.departTHHMM.StringToDateTime(
            DATE_TIME_FORMAT_HHMM
            );
        result.ArrivalDateTime = routeInfo.ArrivalTHHMM.StringToDateTime(
            DATE_TIME_FORMAT_HHMM
            );
        result.TimeRequired = routeInfo.RequiredTMM;
        result.ChangeCnt = 0;
        result.EkTei = ConvertHundredMetersToKiloMeter(routeInfo.EkTei);
        result.AdultCnt = confirmEntity.AdultCnt;
        result.ChildCnt = confirmEntity.ChildCnt;
        result.SectionList = new ObservableCollection<SectionEntity>();
        SectionEntity sectionData = new SectionEntity();

        // Every section field comes from the first section and every ticket field from the first
        // ticket. First throws if either list is empty.
        RSRuteFacility facilityInfo = GetFacilityInfo(routeInfo.Sections.First());

        sectionData.OfukuKbn = routeInfo.OfukuKbn;
        sectionData.RosenNo = routeInfo.Sections.First().RosenNo;

        sectionData.TrainName = routeInfo.Sections.First().HcTrain.Train.LtrainName;

        sectionData.TrainTypeName = routeInfo.Sections.First().HcTrain.Train.TrainSbtName;
        sectionData.KippuKbn = routeInfo.ExTickets.First().HakkenKbn;
        sectionData.KippuName = GetKippuName(
            routeInfo.ExTickets.First().HakkenKbn, facilityInfo.SetsubiSbt
            );
        sectionData.DepartEkiName = routeInfo.Sections.First().FromStationName;
        sectionData.ArrivalEkiName = routeInfo.Sections.First().ToStationName;

        sectionData.DeraptDateTime = (
            routeInfo.Sections.First().DepartYYMMDD +
            routeInfo.Sections.First().DepartTHHMM).StringToDateTime();
        sectionData.ArrivalDateTime = (
            routeInfo.Sections.First().DepartYYMMDD +
            routeInfo.Sections.First().ArrivalTHHMM).StringToDateTime();

        var facilityIconType = GetFacilityIconType(facilityInfo.SetsubiSbt
            , facilityInfo.GcSkbt
            , facilityInfo.KosituFutai);

        // Seat selection here ignores ReservationKbn, BusinessKbn and OperationMode, and always
        // prefers DtaRCSeat data when present.
        if (facilityInfo.SetsubiSbt != "9")
        {
            var rCSeatData = localDataStore.GetDataStore<DtaRCSeat>();
            // The train is taken from the first DtaRCSeat route and its first section, without
            // matching direction or line number as the full builder does.
            var rcSeatHcTrain = rCSeatData.RouteInfos?.First().Sections?.First().HcTrain;
            if (rcSeatHcTrain != null)
            {
                var seatData
                    = CreateDtaRCSeatToSeatList(rcSeatHcTrain, facilityIconType);

                if (seatData.Any())
                {
                    sectionData.SeatList = seatData;
                }
                else
                {
                    // The fallback uses the reservation result for the first section, just as when
                    // no DtaRCSeat train exists.
                    sectionData.SeatList
                        = CreateDtaRSRsltToSeatList(
                            routeInfo.OfukuKbn, routeInfo.Sections.First().RosenNo, facilityIconType);
                }
            }
            else
            {
                sectionData.SeatList
                    = CreateDtaRSRsltToSeatList(
                        routeInfo.OfukuKbn, routeInfo.Sections.First().RosenNo, facilityIconType);
            }
            // The change button follows the same rule as the full builder: it is visible only when
            // the first section's train offers SeatSelection.
            if (routeInfo.Sections.First().HcTrain?.SeatSelection == null)
            {
                // 指定席変更ボタンを非表示にする
                sectionData.IsVisibleButtonChange = false;
            }
            else
            {
                sectionData.IsVisibleButtonChange = true;
            }
        }
        else
        {
            sectionData.SeatList = CreateUnreservedSeatRequestList();
            // 指定席変更ボタンを非表示にする
            sectionData.IsVisibleButtonChange = false;
        }

        // Because there is only one section, the detail area is always shown, and its list is
        // built from the whole routeInfo instead of a single ticket.
        sectionData.IsVisibleDetailArea = true;
        sectionData.DetailList = CreateQuickReservationDetailList(
            routeInfo, result.AdultCnt, result.ChildCnt
            );
        sectionData.DetailTitle = GetDetailTitle(sectionData.DetailList);

        result.SectionList.Add(sectionData);

        return result;
    }
}
