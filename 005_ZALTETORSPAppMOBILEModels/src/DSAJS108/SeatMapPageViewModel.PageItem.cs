/*
 * Builds the seat-map screen's page entity for the current train section from data held in
 * localDataStore. It first works out, for the current trip direction and RosenNo, the held train
 * and any existing seat requests, which sets the auto-select checkbox. It then takes the train
 * names from one of two sources, chosen by IsChangeSeat. When a seat map may be shown, it copies
 * the first stored seat map into a new SeatMapEntity and fills the front and rear facility image
 * lists. It then applies seats already decided, then the selected seats, and builds the block view
 * only after both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common;
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108
{
    public partial class SeatMapPageViewModel : BusinessViewModel
    {
        /// <summary>画面情報を取得し、反映する。</summary>
        private SeatMapPageEntity SetPageItem(SeatMapPageEntity dtaPageEnt)
        {
            // Once the update-button flag is set, IsScrollToStart is left as it was, so pressing
            // update does not force the view back to the start.
            if (!_pushUpdataButtonFlg)
            {
                IsScrollToStart = true;
            }

            // The shared selection collection is emptied first, so nothing selected during an
            // earlier build carries into this one.
            selected.Clear();
            // Stays null unless the seat map store holds at least one map; only the first map is
            // ever used.
            SeatMap seatMap = null;

            // dtaScreen is read without a null check; its RoundTripKbn picks the trip direction
            // and its RosenNo picks the section in every lookup below.
            DtaScrStt dtaScreen = localDataStore.GetDataStore<DtaScrStt>();

            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // Computed once and used to gate seat-map building in both the IsChangeSeat branches.
            bool isSeatMapDraw = CanSeatMapDisplay();

            // Used only on the non-change path, where it is passed to SetReservedSeatByRSRslt.
            DtaRSRslt dtaRSRslt = localDataStore.GetDataStore<DtaRSRslt>();

            DtaRCSeat dtaRCSeat = localDataStore.GetDataStore<DtaRCSeat>();

            //席が決まっていないかどうか
            RCSeatHcTrain rCSeatHcTrain = null;

            // Only the first element of its Sections is consulted below; RosenNo is not matched
            // for this store.
            DtaRPRute dtaRPRute = localDataStore.GetDataStore<DtaRPRute>();

            // Stays null unless the first DtaRPRute section exists; it is passed to ResetSelected
            // as is.
            RPRuteSection dataSelectRoute = null;

            DtaRSRute dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();

            // Set only when the auto-assign route has a section whose RosenNo matches the
            // screen's; otherwise null goes to ResetSelected.
            RSRuteSection dataMultiRoute = null;

            // Starts true and becomes false only when the matched auto-assign train already
            // carries a SeatRequest.
            bool isMultiSeat = true;

            // Starts true and becomes false only when the first DtaRPRute section's train already
            // carries a SeatRequest; either flag being false ticks auto-select.
            bool isSpecSeat = true;

            // Finds the held train for the current direction; if RouteInfos is null, rCSeatHcTrain
            // stays null.
            if (dtaRCSeat.RouteInfos != null)
            {
                // One-way and outbound trips share route data: an OfukuKbn of "1" or an empty
                // value both match, and only the first match is used.
                if (dtaScreen.RoundTripKbn == ONE_WAY || dtaScreen.RoundTripKbn == ROUND_TRIP_OUT_BOUND)
                {
                    var rcSeatRouteInfo = dtaRCSeat.RouteInfos.Where(rcs => rcs.OfukuKbn == "1" || string.IsNullOrEmpty(rcs.OfukuKbn)).FirstOrDefault();
                    if (rcSeatRouteInfo != null && rcSeatRouteInfo.Sections != null)
                    {
                        RCSeatSection rcSeatSection = null;
                        // Within that route, the first section whose RosenNo equals the screen's
                        // RosenNo supplies the held train.
                        rcSeatSection = rcSeatRouteInfo.Sections.Where((sec) => sec.RosenNo == dtaScreen.RosenNo).FirstOrDefault();
                        if (rcSeatSection != null)
                        {
                            rCSeatHcTrain = rcSeatSection.HcTrain;
                        }
                    }
                }
                else if (dtaScreen.RoundTripKbn == ROUND_TRIP_RETURN)
                {
                    // The return leg accepts only OfukuKbn "2"; an empty OfukuKbn does not match
                    // here, unlike the outbound case.
                    var rcSeatRouteInfo = dtaRCSeat.RouteInfos.Where(rcs => rcs.OfukuKbn == "2").FirstOrDefault();
                    if (rcSeatRouteInfo != null && rcSeatRouteInfo.Sections != null)
                    {
                        RCSeatSection rcSeatSection = null;
                        rcSeatSection = rcSeatRouteInfo.Sections.Where((sec) => sec.RosenNo == dtaScreen.RosenNo).FirstOrDefault();
                        if (rcSeatSection != null)
                        {
                            rCSeatHcTrain = rcSeatSection.HcTrain;
                        }
                    }
                }
            }

            //自動割当
            if (dtaRSRute != null && dtaRSRute.RouteInfos != null && dtaRSRute.RouteInfos.Count() > 0)
            {
                // Same direction split as above, but an empty OfukuKbn is not accepted for the
                // outbound side here.
                if (dtaScreen.RoundTripKbn == ONE_WAY || dtaScreen.RoundTripKbn == ROUND_TRIP_OUT_BOUND)
                {
                    // rSRuteInfo only guards that a "1" route with at least one section exists;
                    // the next line queries dtaRSRute again for the first "1" route and picks the
                    // section with the matching RosenNo.
                    var rSRuteInfo = localDataStore.GetDataStore<DtaRSRute>().RouteInfos.Where(rou => rou.OfukuKbn == "1").FirstOrDefault();
                    if (rSRuteInfo != null && rSRuteInfo.Sections != null && rSRuteInfo.Sections.Count() > 0)
                    {
                        // If no section has the screen's RosenNo, dataMultiRoute stays null and
                        // isMultiSeat keeps its initial true.
                        dataMultiRoute = dtaRSRute.RouteInfos.Where(route => route.OfukuKbn == "1").FirstOrDefault().Sections.Where((sec) => sec.RosenNo == dtaScreen.RosenNo).FirstOrDefault();
                    }
                }
                else if (dtaScreen.RoundTripKbn == ROUND_TRIP_RETURN)
                {
                    var rSRuteInfo = localDataStore.GetDataStore<DtaRSRute>().RouteInfos.Where(rou => rou.OfukuKbn == "2").FirstOrDefault();
                    if (rSRuteInfo != null && rSRuteInfo.Sections != null && rSRuteInfo.Sections.Count() > 0)
                    {
                        // Return-leg counterpart of the outbound lookup, driven by OfukuKbn "2".
                        dataMultiRoute = dtaRSRute.RouteInfos.Where(route => route.OfukuKbn == "2").FirstOrDefault().Sections.Where((sec) => sec.RosenNo == dtaScreen.RosenNo).FirstOrDefault();
                    }
                }

                // A SeatRequest on the matched auto-assign train means the seat was already
                // requested. That flips isMultiSeat and later ticks the auto-select box.
                if (dataMultiRoute != null && dataMultiRoute.HcTrain != null && dataMultiRoute.HcTrain.SeatRequest != null)
                {
                    isMultiSeat = false;
                }
            }

            //指定席
            if (dtaRPRute != null && dtaRPRute.Sections != null && dtaRPRute.Sections[0] != null)
            {
                // The first section is taken regardless of RosenNo, so dataSelectRoute is set even
                // when no seat request exists.
                dataSelectRoute = dtaRPRute.Sections[0];
                if (dtaRPRute.Sections[0].HcTrain != null && dtaRPRute.Sections[0].HcTrain.SeatRequest != null)
                {
                    // Example: if the first section's HcTrain has a SeatRequest, isSpecSeat
                    // becomes false and auto-select is ticked even when isMultiSeat is still true.
                    isSpecSeat = false;
                }
            }

            // When IsChangeSeat is false, names, station labels and facility flags come from the
            // items section; otherwise they come from the NADtil section in the else branch.
            if (!IsChangeSeat())
            {
                // itemsSection also supplies the depart and arrive station names used for the
                // direction labels further down.
                ItemsSection itemsSection = GetDtaItemsSection();
                dtaPageEnt.strRouteTrainName = itemsSection.RosenTrainName;
                dtaPageEnt.strTrainTypeName = itemsSection.TarainSbtName;

                // Example: isMultiSeat true and isSpecSeat false gives true; only when both are
                // still true is the box left unchecked.
                if (!isMultiSeat || !isSpecSeat)
                {
                    dtaPageEnt.IsCheckedAutoSelect = true;
                }
                else
                {
                    dtaPageEnt.IsCheckedAutoSelect = false;
                }

                // Without display permission or a stored seat map, the entity keeps the names and
                // checkbox state but gets no new SeatMapEntity or facility lists from this method.
                if (isSeatMapDraw)
                {
                    if (localDataStore.GetDataStore<DtaSTMap>() != null && localDataStore.GetDataStore<DtaSTMap>().SeatMaps != null && localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length > 0)
                    {
                        seatMap = localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0];
                        // GsNo is set from the first map even when HenseiKahi is not "1" and
                        // nothing else is filled.
                        dtaPageEnt.GsNo = seatMap.GoshaNo;

                        // Every later step of the map build, including facilities and seats,
                        // happens only when HenseiKahi is "1".
                        if (seatMap.HenseiKahi == "1")
                        {
                            if (seatMap.Zohyoji == "1")
                            {
                                // Example: with GoshaNo 5 and Zohyoji "1", the label is
                                // LABEL_TEXT_ZOU, then "5", then LABEL_TEXT_GOUSYA; without
                                // Zohyoji "1" the prefix is dropped.
                                dtaPageEnt.strTrainNumber = LABEL_TEXT_ZOU + seatMap.GoshaNo.ToString() + LABEL_TEXT_GOUSYA;
                            }
                            else
                            {
                                dtaPageEnt.strTrainNumber = seatMap.GoshaNo.ToString() + LABEL_TEXT_GOUSYA;
                            }

                            // When CheckConditionFor8 holds, the front list takes the first
                            // coach's FrontFacilities; otherwise it takes RearFacilities. The rear
                            // list below swaps the sources, so the two ends trade places when the
                            // condition flips.
                            var frontFacilities = new List<string>();

                            // If the outer conditions hold but FrontFacilities is null, the list
                            // stays empty; control does not fall through to the RearFacilities
                            // branch.
                            if (GetDtaItemsSection().Facilities != null && GetDtaItemsSection().Facilities.Length > 0 && GetDtaItemsSection().Facilities[0].SeatMapKahi == "1" && seatMap.HenseiKahi == "1" && CheckConditionFor8(seatMap))
                            {
                                if (seatMap.CoachFacilities != null && seatMap.CoachFacilities.Length > 0 && seatMap.CoachFacilities[0].FrontFacilities != null)
                                {
                                    // Each facility's Shisetsu value is turned into image file
                                    // names by Functions.GetFacilityImageFileNameList, which also
                                    // receives localDataStore.
                                    frontFacilities.AddRange(Functions.GetFacilityImageFileNameList(localDataStore, seatMap.CoachFacilities[0].FrontFacilities.Select(x => x.Shisetsu)));
                                }
                            }
                            else if (GetDtaItemsSection().Facilities != null && GetDtaItemsSection().Facilities.Length > 0 && GetDtaItemsSection().Facilities[0].SeatMapKahi == "1" && seatMap.HenseiKahi == "1" && !CheckConditionFor8(seatMap)
                                    && seatMap.CoachFacilities != null && seatMap.CoachFacilities.Length > 0 && seatMap.CoachFacilities[0].RearFacilities != null)
                            {
                                frontFacilities.AddRange(Functions.GetFacilityImageFileNameList(localDataStore, seatMap.CoachFacilities[0].RearFacilities.Select(x => x.Shisetsu)));
                            }

                            dtaPageEnt.FrontFacilities = frontFacilities;
                            // With an empty Sinkohoko, no direction is shown and the label is an
                            // empty string; otherwise it is the arrival station followed by the
                            // arrow label.
                            dtaPageEnt.strGetOffStationDirection = !string.IsNullOrEmpty(seatMap.Sinkohoko) ? itemsSection.ArriveEkiName + LABEL_TEXT_HOUMEN_YAJIRUSHI : string.Empty;
                            // A fresh SeatMapEntity replaces any earlier one, so the seat rows are
                            // rebuilt from scratch on each call.
                            dtaPageEnt.SeatMapEntity = new SeatMapEntity();
                            dtaPageEnt.SeatMapEntity.strZasekiKeishiki = seatMap.ZasekiKeishiki;
                            dtaPageEnt.SeatMapEntity.strZasekiHairetsu = seatMap.ZasekiHairetsu;
                            dtaPageEnt.SeatMapEntity.iZakeiSBlockNo = seatMap.ZakeiSBlockNo;
                            dtaPageEnt.SeatMapEntity.iZakeiMBlockNo = seatMap.ZakeiMBlockNo;
                            dtaPageEnt.SeatMapEntity.cSeatss = new List<SeatMapEntity.cSeats>();
                            // Rows outside the inclusive block range are dropped. Example: with
                            // ZakeiSBlockNo 1 and ZakeiMBlockNo 17, blocks 1 to 17 are kept and
                            // block 18 is skipped.
                            foreach (STMapSeat reserveSeat in seatMap.Seats)
                            {
                                if (reserveSeat.BlockNo >= seatMap.ZakeiSBlockNo && reserveSeat.BlockNo <= seatMap.ZakeiMBlockNo)
                                { // SC08 単位、団休、予約指定席車両は除外し、それ以外は表示する
                                    SeatMapEntity.cSeats cSeats = new SeatMapEntity.cSeats();
                                    // For a reserved train, all six seats in a kept row show
                                    // SEAT_STATUS_RESERVED whatever the source row says; the seat
                                    // texts are still built.
                                    if (IsReservedTrain())
                                    { // SC20 予約指定席車両
                                        // Seat text is the block number followed by the column
                                        // letter. Example: block 3 gives "3A" through "3F".
                                        cSeats.iBlockNo = reserveSeat.BlockNo;
                                        cSeats.aSeki.strSeki = SEAT_STATUS_RESERVED;
                                        cSeats.aSeki.strSeatText = reserveSeat.BlockNo.ToString() + "A";
                                        cSeats.bSeki.strSeki = SEAT_STATUS_RESERVED;
                                        cSeats.bSeki.strSeatText = reserveSeat.BlockNo.ToString() + "B";
                                        cSeats.cSeki.strSeki = SEAT_STATUS_RESERVED;
                                        cSeats.cSeki.strSeatText = reserveSeat.BlockNo.ToString() + "C";
                                        cSeats.dSeki.strSeki = SEAT_STATUS_RESERVED;
                                        cSeats.dSeki.strSeatText = reserveSeat.BlockNo.ToString() + "D";
                                        cSeats.eSeki.strSeki = SEAT_STATUS_RESERVED;
                                        cSeats.eSeki.strSeatText = reserveSeat.BlockNo.ToString() + "E";
                                        cSeats.fSeki.strSeki = SEAT_STATUS_RESERVED;
                                        cSeats.fSeki.strSeatText = reserveSeat.BlockNo.ToString() + "F";
                                    }
                                    else
                                    { // 通常車両
                                        // For other coaches, each seat's status is copied directly
                                        // from the matching column of the source row.
                                        cSeats.iBlockNo = reserveSeat.BlockNo;
                                        cSeats.aSeki.strSeki = reserveSeat.ASeki;
                                        cSeats.aSeki.strSeatText = reserveSeat.BlockNo.ToString() + "A";
                                        cSeats.bSeki.strSeki = reserveSeat.BSeki;
                                        cSeats.bSeki.strSeatText = reserveSeat.BlockNo.ToString() + "B";
                                        cSeats.cSeki.strSeki = reserveSeat.CSeki;
                                        cSeats.cSeki.strSeatText = reserveSeat.BlockNo.ToString() + "C";
                                        cSeats.dSeki.strSeki = reserveSeat.DSeki;
                                        cSeats.dSeki.strSeatText = reserveSeat.BlockNo.ToString() + "D";
                                        cSeats.eSeki.strSeki = reserveSeat.ESeki;
                                        cSeats.eSeki.strSeatText = reserveSeat.BlockNo.ToString() + "E";
                                        cSeats.fSeki.strSeki = reserveSeat.FSeki;
                                        cSeats.fSeki.strSeatText = reserveSeat.BlockNo.ToString() + "F";
                                    }
                                    // Rows are added in the order of seatMap.Seats; no sorting
                                    // happens here.
                                    dtaPageEnt.SeatMapEntity.cSeatss.Add(cSeats);
                                }
                            }
                            dtaPageEnt.SeatMapEntity.strSinkohoko = seatMap.Sinkohoko;
                            // Without coach facilities, the reverse-order and box fields keep the
                            // defaults of the new SeatMapEntity.
                            if (seatMap.CoachFacilities != null && seatMap.CoachFacilities.Length > 0)
                            {
                                dtaPageEnt.SeatMapEntity.strdanretsuGyaku = seatMap.CoachFacilities[0].DanretsuGyaku;
                                dtaPageEnt.SeatMapEntity.strblockGyaku = seatMap.CoachFacilities[0].BlockGyaku;
                                dtaPageEnt.SeatMapEntity.strBoxSbt = seatMap.CoachFacilities[0].BoxSbt;
                            }

                            // SC19 指定席選択結果情報（DTA-010）から決定済みの席番情報を表示に再設定する
                            dtaPageEnt = SetReservedSeatByRSRslt(dtaPageEnt, dtaRSRslt);

                            // SC18 席が決まっている場合の席番を　選択済み座席　に再設定
                            dtaPageEnt = ResetSelected(dtaPageEnt, rCSeatHcTrain, dataMultiRoute, dataSelectRoute);

                            // Built last, after the reserved-seat and selected-seat passes have
                            // reworked dtaPageEnt, so the block view comes from their result.
                            dtaPageEnt.SeatMapEntity.SeatBlockView = SetSeatMap(dtaPageEnt.SeatMapEntity);

                            // The boarding label uses the departure station with
                            // LABEL_TEXT_HOUMEN, while the arrival label uses the arrow variant;
                            // both are empty when Sinkohoko is empty.
                            dtaPageEnt.strBoardingStationDirection = !string.IsNullOrEmpty(seatMap.Sinkohoko) ? itemsSection.DepartEkiName + LABEL_TEXT_HOUMEN : string.Empty;
                            // Mirrors the front list: when CheckConditionFor8 holds it takes
                            // RearFacilities, and otherwise it takes FrontFacilities.
                            var rearFacilities = new List<string>();

                            if (GetDtaItemsSection().Facilities != null && GetDtaItemsSection().Facilities.Length > 0 && GetDtaItemsSection().Facilities[0].SeatMapKahi == "1" && seatMap.HenseiKahi == "1" && CheckConditionFor8(seatMap))
                            {
                                if (seatMap.CoachFacilities != null && seatMap.CoachFacilities.Length > 0 && seatMap.CoachFacilities[0].RearFacilities != null)
                                {
                                    rearFacilities.AddRange(Functions.GetFacilityImageFileNameList(localDataStore, seatMap.CoachFacilities[0].RearFacilities.Select(x => x.Shisetsu)));
                                }
                            }
                            else if (GetDtaItemsSection().Facilities != null && GetDtaItemsSection().Facilities.Length > 0 && GetDtaItemsSection().Facilities[0].SeatMapKahi == "1" && seatMap.HenseiKahi == "1" && !CheckConditionFor8(seatMap)
                                    && seatMap.CoachFacilities != null && seatMap.CoachFacilities.Length > 0 && seatMap.CoachFacilities[0].FrontFacilities != null)
                            {
                                rearFacilities.AddRange(Functions.GetFacilityImageFileNameList(localDataStore, seatMap.CoachFacilities[0].FrontFacilities.Select(x => x.Shisetsu)));
                            }

                            // Assigned even when empty, so the page shows no rear facilities
                            // rather than keeping an earlier list.
                            dtaPageEnt.RearFacilities = rearFacilities;
                        }
                    }
                }
            }
            // 明け指定区分が「1」
            else
            {
                // Filled only when GetNADtilReservation returns a reservation; the section's
                // TrainMei and ReshaSbtKanji then become the route and train-type names.
                NADtilSection nadtilSection = null;
                if (GetNADtilReservation() != null)
                {
                    nadtilSection = GetNADtilSection();
                }
                dtaPageEnt.strRouteTrainName = nadtilSection.TrainMei;
                dtaPageEnt.strTrainTypeName = nadtilSection.ReshaSbtKanji;

                // Same map build as the other branch, except that facility display is gated by a
                // single Facility object's SeetmapKahi and no seats are forced to reserved.
                if (isSeatMapDraw)
                {
                    if (localDataStore.GetDataStore<DtaSTMap>() != null && localDataStore.GetDataStore<DtaSTMap>().SeatMaps != null && localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length > 0)
                    {
                        seatMap = localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0];
                        dtaPageEnt.GsNo = seatMap.GoshaNo;

                        if (seatMap.HenseiKahi == "1")
                        {
                            if (seatMap.Zohyoji == "1")
                            {
                                dtaPageEnt.strTrainNumber = LABEL_TEXT_ZOU + seatMap.GoshaNo.ToString() + LABEL_TEXT_GOUSYA;
                            }
                            else
                            {
                                dtaPageEnt.strTrainNumber = seatMap.GoshaNo.ToString() + LABEL_TEXT_GOUSYA;
                            }

                            var frontFacilities = new List<string>();

                            // Reads the facility flag through GetNADtilSection() on each test, not
                            // through the nadtilSection local.
                            if (GetNADtilSection().Facility != null && GetNADtilSection().Facility.SeetmapKahi == "1" && seatMap.HenseiKahi == "1" && CheckConditionFor8(seatMap))
                            {
                                if (seatMap.CoachFacilities != null && seatMap.CoachFacilities.Length > 0 && seatMap.CoachFacilities[0].FrontFacilities != null)
                                {
                                    frontFacilities.AddRange(Functions.GetFacilityImageFileNameList(localDataStore, seatMap.CoachFacilities[0].FrontFacilities.Select(x => x.Shisetsu)));
                                }
                            }
                            else if (GetNADtilSection().Facility != null && GetNADtilSection().Facility.SeetmapKahi == "1" && seatMap.HenseiKahi == "1" && !CheckConditionFor8(seatMap)
                                    && seatMap.CoachFacilities != null && seatMap.CoachFacilities.Length > 0 && seatMap.CoachFacilities[0].RearFacilities != null)
                            {
                                frontFacilities.AddRange(Functions.GetFacilityImageFileNameList(localDataStore, seatMap.CoachFacilities[0].RearFacilities.Select(x => x.Shisetsu)));
                            }

                            dtaPageEnt.FrontFacilities = frontFacilities;
                            // Station names here come from ArrivalEki and DepartEki of the NADtil
                            // section.
                            dtaPageEnt.strGetOffStationDirection = !string.IsNullOrEmpty(seatMap.Sinkohoko) ? nadtilSection.ArrivalEki + LABEL_TEXT_HOUMEN_YAJIRUSHI : string.Empty;
                            dtaPageEnt.SeatMapEntity = new SeatMapEntity();
                            dtaPageEnt.SeatMapEntity.strZasekiKeishiki = seatMap.ZasekiKeishiki;
                            dtaPageEnt.SeatMapEntity.strZasekiHairetsu = seatMap.ZasekiHairetsu;
                            dtaPageEnt.SeatMapEntity.iZakeiSBlockNo = seatMap.ZakeiSBlockNo;
                            dtaPageEnt.SeatMapEntity.iZakeiMBlockNo = seatMap.ZakeiMBlockNo;
                            dtaPageEnt.SeatMapEntity.cSeatss = new List<SeatMapEntity.cSeats>();
                            // In this branch every kept row copies its seat statuses from the
                            // source; there is no reserved-train override.
                            foreach (STMapSeat reserveSeat in seatMap.Seats)
                            {
                                if (reserveSeat.BlockNo >= seatMap.ZakeiSBlockNo && reserveSeat.BlockNo <= seatMap.ZakeiMBlockNo)
                                { // SC08 単位、団休、予約指定席車両は除外し、それ以外は表示する
                                    SeatMapEntity.cSeats cSeats = new SeatMapEntity.cSeats();
                                    cSeats.iBlockNo = reserveSeat.BlockNo;
                                    cSeats.aSeki.strSeki = reserveSeat.ASeki;
                                    cSeats.aSeki.strSeatText = reserveSeat.BlockNo.ToString() + "A";
                                    cSeats.bSeki.strSeki = reserveSeat.BSeki;
                                    cSeats.bSeki.strSeatText = reserveSeat.BlockNo.ToString() + "B";
                                    cSeats.cSeki.strSeki = reserveSeat.CSeki;
                                    cSeats.cSeki.strSeatText = reserveSeat.BlockNo.ToString() + "C";
                                    cSeats.dSeki.strSeki = reserveSeat.DSeki;
                                    cSeats.dSeki.strSeatText = reserveSeat.BlockNo.ToString() + "D";
                                    cSeats.eSeki.strSeki = reserveSeat.ESeki;
                                    cSeats.eSeki.strSeatText = reserveSeat.BlockNo.ToString() + "E";
                                    cSeats.fSeki.strSeki = reserveSeat.FSeki;
                                    cSeats.fSeki.strSeatText = reserveSeat.BlockNo.ToString() + "F";
                                    dtaPageEnt.SeatMapEntity.cSeatss.Add(cSeats);
                                }
                            }
                            dtaPageEnt.SeatMapEntity.strSinkohoko = seatMap.Sinkohoko;
                            if (seatMap.CoachFacilities != null && seatMap.CoachFacilities.Length > 0)
                            {
                                dtaPageEnt.SeatMapEntity.strdanretsuGyaku = seatMap.CoachFacilities[0].DanretsuGyaku;
                                dtaPageEnt.SeatMapEntity.strblockGyaku = seatMap.CoachFacilities[0].BlockGyaku;
                                dtaPageEnt.SeatMapEntity.strBoxSbt = seatMap.CoachFacilities[0].BoxSbt;
                            }

                            // SC19 予約（確保済）区間情報から決定済みの席番情報を表示に再設定する
                            dtaPageEnt = SetReservedSeatByNadtil(dtaPageEnt, nadtilSection);

                            // SC18 席が決まっている場合の席番を　選択済み座席　に再設定
                            dtaPageEnt = ResetSelected(dtaPageEnt, rCSeatHcTrain, dataMultiRoute, dataSelectRoute);

                            // As on the other path, the block view is built only after the
                            // reserved-seat and selected-seat passes have run.
                            dtaPageEnt.SeatMapEntity.SeatBlockView = SetSeatMap(dtaPageEnt.SeatMapEntity);

                            dtaPageEnt.strBoardingStationDirection = !string.IsNullOrEmpty(seatMap.Sinkohoko) ? nadtilSection.DepartEki + LABEL_TEXT_HOUMEN : string.Empty;
                            var rearFacilities = new List<string>();

                            // Rear facilities follow the same swap rule as the other branch:
                            // RearFacilities when CheckConditionFor8 holds, FrontFacilities
                            // otherwise.
                            if (GetNADtilSection().Facility != null && GetNADtilSection().Facility.SeetmapKahi == "1" && seatMap.HenseiKahi == "1" && CheckConditionFor8(seatMap))
                            {
                                if (seatMap.CoachFacilities != null && seatMap.CoachFacilities.Length > 0 && seatMap.CoachFacilities[0].RearFacilities != null)
                                {
                                    rearFacilities.AddRange(Functions.GetFacilityImageFileNameList(localDataStore, seatMap.CoachFacilities[0].RearFacilities.Select(x => x.Shisetsu)));
                                }
                            }
                            else if (GetNADtilSection().Facility != null && GetNADtilSection().Facility.SeetmapKahi == "1" && seatMap.HenseiKahi == "1" && !CheckConditionFor8(seatMap)
                                    && seatMap.CoachFacilities != null && seatMap.CoachFacilities.Length > 0 && seatMap.CoachFacilities[0].FrontFacilities != null)
                            {
                                rearFacilities.AddRange(Functions.GetFacilityImageFileNameList(localDataStore, seatMap.CoachFacilities[0].FrontFacilities.Select(x => x.Shisetsu)));
                            }

                            dtaPageEnt.RearFacilities = rearFacilities;
                        }
                    }
                }

                // 予約(SC25)待ちのデータを使うのは明け指定席の場合時のみ
                // 座席希望が指定なしの場合チェックボックスにチェックを設定する
                if (rCSeatHcTrain != null && rCSeatHcTrain.SeatRequest != null && rCSeatHcTrain.SeatRequest.Zasekihojisitei == "1")
                {
                    dtaPageEnt.IsCheckedUnchangeSeat = true;
                }
                else
                {
                    dtaPageEnt.IsCheckedUnchangeSeat = false;
                }
            }
            // dtaPageEnt may be the object returned by the reserved-seat and selected-seat helpers
            // rather than the one passed in.
            return dtaPageEnt;
        }
    }
}
