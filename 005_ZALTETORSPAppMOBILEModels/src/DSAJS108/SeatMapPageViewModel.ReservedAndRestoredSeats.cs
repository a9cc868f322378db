/*
 * Marks seats on the seat map held in a SeatMapPageEntity, using booking results and saved route
 * data read from localDataStore or passed in. The two SetReservedSeat methods find each booked
 * seat by block number and letter A to F, and set IsReleasedSeat on seats whose status is
 * SEAT_STATUS_RESERVED. The four Restore methods set IsSelected on seats whose status is
 * SEAT_STATUS_UNRESERVED. For each such seat they call UpdateAfterSelected and then append an
 * entry to the shared selected list. UpdateAfterSelected compares that list's count with
 * GetPassengersNum() to switch the auto-select, unchanged-seat, hint and next/decision button
 * flags. Each public method changes the given entity in place and returns that same instance.
 */
using System.Linq;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108
{
    public partial class SeatMapPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// 空席照会（予約完了）情報から予約済み座席情報を登録する。
        /// </summary>
        /// <param name="dtaPageEnt"></param>
        /// <param name="dtaRSRslt"></param>
        /// <returns></returns>
        public SeatMapPageEntity SetReservedSeatByRSRslt(SeatMapPageEntity dtaPageEnt, DtaRSRslt dtaRSRslt)
        {
          
            // The screen state supplies RoundTripKbn and RosenNo, and both are read without a null
            // check once the seat map has entries, so a DtaScrStt must already be in the store.
            DtaScrStt? dtaScreen = localDataStore.GetDataStore<DtaScrStt>();
            // The stored DtaSTMap only acts as a gate: nothing is marked unless it exists and
            // holds at least one seat map, and its contents are not read otherwise.
            DtaSTMap dtaSTMap = localDataStore.GetDataStore<DtaSTMap>();
            // hc stays null when no route or train segment matches, and the method then returns
            // the entity without changes.
            RSRsltHcTrain? hc = null;

            // 車両座席表情報
            if(dtaSTMap != null && dtaSTMap.SeatMaps.Length > 0)
            {
                // Get Hc
                if(dtaScreen.RoundTripKbn is ONE_WAY or ROUND_TRIP_OUT_BOUND)
                {
                    // One-way and outbound trips take the first route whose OfukuKbn is "1". A
                    // null RouteInfos gives a null route, so nothing is marked.
                    var route = dtaRSRslt.RouteInfos?.Where(route => route.OfukuKbn == "1").FirstOrDefault();
                    if (route != null && route.HcTrain != null)
                    {
                        // A train segment is chosen only when both RosenNoE and RosenNoS equal the
                        // screen's RosenNo. A segment that starts on one line and ends on another
                        // is not matched, and only the first match is used.
                        hc = route.HcTrain.Where(hc => hc.RosenNoE == dtaScreen.RosenNo && hc.RosenNoS == dtaScreen.RosenNo).FirstOrDefault();
                    }
                }
                else if(dtaSTMap != null && dtaSTMap.SeatMaps.Length > 0 && dtaScreen.RoundTripKbn is ROUND_TRIP_RETURN)
                {
                    // The return leg takes the first route with OfukuKbn "2". Any RoundTripKbn
                    // value other than the three tested leaves hc null.
                    var route = dtaRSRslt.RouteInfos?.Where(route => route.OfukuKbn == "2").FirstOrDefault();
                    if(route != null && route.HcTrain != null)
                        hc = route.HcTrain.Where(hc => hc.RosenNoE == dtaScreen.RosenNo && hc.RosenNoS == dtaScreen.RosenNo).FirstOrDefault();
                }

                // Set DtaSeat
                if(hc != null && hc.Seats != null)
                {
                    // Each booked seat row of the chosen train is applied in turn. ToList is what
                    // makes List.ForEach available on the Seats collection.
                    hc.Seats.ToList().ForEach(rsrSeat =>
                    {
                        // This check runs inside the loop, so an entity with no seat map or no
                        // seat rows gets nothing marked, whatever the train holds.
                        if(dtaPageEnt.SeatMapEntity != null && dtaPageEnt.SeatMapEntity.cSeatss != null)
                        {
                            foreach (var seatmapEntCSeat in dtaPageEnt.SeatMapEntity.cSeatss)
                            {
                                // Rows are matched by block number only. This method does not
                                // compare car numbers, unlike the one that uses DtaRPRslt.
                                if (seatmapEntCSeat.iBlockNo == rsrSeat.BlockNo)
                                {
                                    // A letter is marked only when the booking gives a non-empty
                                    // value for it and the map currently shows that seat as
                                    // reserved. For example, ZasekiA set and aSeki reserved gives
                                    // IsReleasedSeat true, while an unreserved aSeki is left
                                    // alone. The flag is only ever set here, never cleared.
                                    if (!string.IsNullOrEmpty(rsrSeat.ZasekiA) && seatmapEntCSeat.aSeki.strSeki == SEAT_STATUS_RESERVED)
                                    {
                                        seatmapEntCSeat.aSeki.IsReleasedSeat = true;
                                    }
                                    // The same test is repeated for each of B to F on its own, so
                                    // one booked row can mark several letters in the same block.
                                    if (!string.IsNullOrEmpty(rsrSeat.ZasekiB) && seatmapEntCSeat.bSeki.strSeki == SEAT_STATUS_RESERVED)
                                    {
                                        seatmapEntCSeat.bSeki.IsReleasedSeat = true;
                                    }
                                    if (!string.IsNullOrEmpty(rsrSeat.ZasekiC) && seatmapEntCSeat.cSeki.strSeki == SEAT_STATUS_RESERVED)
                                    {
                                        seatmapEntCSeat.cSeki.IsReleasedSeat = true;
                                    }
                                    if (!string.IsNullOrEmpty(rsrSeat.ZasekiD) && seatmapEntCSeat.dSeki.strSeki == SEAT_STATUS_RESERVED)
                                    {
                                        seatmapEntCSeat.dSeki.IsReleasedSeat = true;
                                    }
                                    if (!string.IsNullOrEmpty(rsrSeat.ZasekiE) && seatmapEntCSeat.eSeki.strSeki == SEAT_STATUS_RESERVED)
                                    {
                                        seatmapEntCSeat.eSeki.IsReleasedSeat = true;
                                    }
                                    if (!string.IsNullOrEmpty(rsrSeat.ZasekiF) && seatmapEntCSeat.fSeki.strSeki == SEAT_STATUS_RESERVED)
                                    {
                                        seatmapEntCSeat.fSeki.IsReleasedSeat = true;
                                    }
                                    // Only the first seat-map row with this block number is
                                    // updated. Any later row with the same block number is not
                                    // visited for this booked seat.
                                    break;
                                }
                            }
                        }
                    });
                } 
            }
            // The caller gets back the instance it passed in, with its seats changed in place.
            return dtaPageEnt;
        }


        /// <summary>
        /// 空席照会（事前購入）情報から予約済み座席情報を登録する。
        /// </summary>
        /// <param name="dtaPageEnt"></param>
        /// <returns></returns>
        public SeatMapPageEntity SetReservedSeatByRPRslt(SeatMapPageEntity dtaPageEnt)
        {
            DtaSTMap? dtaSTMap = localDataStore.GetDataStore<DtaSTMap>();
            // The DtaRPRslt must be in the store, because it is dereferenced directly. Only the
            // first section and its train are considered, and any further sections are ignored.
            DtaRPRslt? dtaRPRslt = localDataStore.GetDataStore<DtaRPRslt>();

            // 車両座席表情報
            if (dtaRPRslt.Sections != null && dtaRPRslt.Sections.Length > 0 &&
                dtaRPRslt.Sections[0].HcTrain != null && dtaRPRslt.Sections[0].HcTrain.Seats != null)
            {
                // Each seat row of the first section's train is applied to the current seat map.
                dtaRPRslt.Sections[0].HcTrain.Seats.ToList().ForEach(rsrSeat =>
                {
                    // The car number test does not depend on the seat row, so either every row is
                    // applied or none is. For example, GoshaNo 5 with GsNo 3 leaves the map
                    // untouched.
                    if (dtaPageEnt.SeatMapEntity != null && dtaPageEnt.SeatMapEntity.cSeatss != null &&
                        dtaRPRslt.Sections[0].HcTrain.GoshaNo == dtaPageEnt.GsNo)
                    {
                        foreach (var seatmapEntCSeat in dtaPageEnt.SeatMapEntity.cSeatss)
                        {
                            // Block numbers link a booked seat row to a seat-map row, within the
                            // car checked above.
                            if (seatmapEntCSeat.iBlockNo == rsrSeat.BlockNo)
                            {
                                // As in the RS version, a letter is flagged as released only if
                                // the booking names it and the map shows it as reserved.
                                if (!string.IsNullOrEmpty(rsrSeat.ZasekiA) && seatmapEntCSeat.aSeki.strSeki == SEAT_STATUS_RESERVED)
                                {
                                    seatmapEntCSeat.aSeki.IsReleasedSeat = true;
                                }
                                if (!string.IsNullOrEmpty(rsrSeat.ZasekiB) && seatmapEntCSeat.bSeki.strSeki == SEAT_STATUS_RESERVED)
                                {
                                    seatmapEntCSeat.bSeki.IsReleasedSeat = true;
                                }
                                // Letters are tested independently, so C can be flagged while A
                                // and B are left unchanged.
                                if (!string.IsNullOrEmpty(rsrSeat.ZasekiC) && seatmapEntCSeat.cSeki.strSeki == SEAT_STATUS_RESERVED)
                                {
                                    seatmapEntCSeat.cSeki.IsReleasedSeat = true;
                                }
                                if (!string.IsNullOrEmpty(rsrSeat.ZasekiD) && seatmapEntCSeat.dSeki.strSeki == SEAT_STATUS_RESERVED)
                                {
                                    seatmapEntCSeat.dSeki.IsReleasedSeat = true;
                                }
                                if (!string.IsNullOrEmpty(rsrSeat.ZasekiE) && seatmapEntCSeat.eSeki.strSeki == SEAT_STATUS_RESERVED)
                                {
                                    seatmapEntCSeat.eSeki.IsReleasedSeat = true;
                                }
                                if (!string.IsNullOrEmpty(rsrSeat.ZasekiF) && seatmapEntCSeat.fSeki.strSeki == SEAT_STATUS_RESERVED)
                                {
                                    seatmapEntCSeat.fSeki.IsReleasedSeat = true;
                                }
                                // Stops at the first seat-map row with this block number, so
                                // duplicate block rows after it are not updated.
                                break;
                            }
                        }
                    }
                });
            }
            // Returns the same entity, which now carries the release flags.
            return dtaPageEnt;
        }


        /// <summary>
        /// 空席照会（空席照会（予約完了）応答情報）情報から指定済み情報を登録する。
        /// </summary>
        /// <param name="dtaPageEnt"></param>
        /// <param name="rcsHc"></param>
        /// <returns></returns>
        public SeatMapPageEntity RestoreSeatSelectedByRCSseat(SeatMapPageEntity dtaPageEnt, RCSeatHcTrain rcsHc)
        {

            DtaScrStt? dtaScreen = localDataStore.GetDataStore<DtaScrStt>();

            // 車両座席表情報
            if(rcsHc != null && rcsHc.SeatSelections != null)
            {
                // Set DtaSeat
                rcsHc.SeatSelections.ToList().ForEach(rcsSeat =>
                {
                    // Only selections whose GoshaNo equals the page's GsNo are restored.
                    // Selections for other cars do not change either the map or the seat count.
                    if (dtaPageEnt.SeatMapEntity != null && dtaPageEnt.SeatMapEntity.cSeatss != null &&
                        rcsSeat.GoshaNo == dtaPageEnt.GsNo)
                    {
                        // Every seat-map row with a matching block number is visited, since there
                        // is no break here. A block number that appears twice therefore gets both
                        // rows selected and counted.
                        dtaPageEnt.SeatMapEntity.cSeatss.ForEach(entSeat =>
                        {
                            if (entSeat.iBlockNo == rcsSeat.BlockNo)
                            {
                                // A null flag means the letter was not recorded. It is skipped
                                // just like a false flag, so only true restores a seat.
                                if (rcsSeat.ASeki.HasValue)
                                {
                                    // Only seats still shown as unreserved are restored. A seat
                                    // whose status has changed since it was chosen is skipped, is
                                    // not counted, and leaves one more seat for the user to pick.
                                    if (rcsSeat.ASeki.Value && entSeat.aSeki.strSeki == SEAT_STATUS_UNRESERVED)
                                    {
                                        // 受付完了
                                        entSeat.aSeki.IsSelected = true;
                                        // UpdateAfterSelected runs before the entry is added, so
                                        // it sees the count without this seat. With 3 passengers
                                        // and 2 entries it gets 3 − 2 = 1 and enables the button,
                                        // and the Add then makes the count 3. Swapping these two
                                        // steps would move each threshold by one.
                                        UpdateAfterSelected(dtaPageEnt);
                                        // 指定した座席数
                                        selected.Add(new()
                                        {
                                            nBlock = entSeat.iBlockNo,
                                            bCheckStatus = true,
                                            strSeki = "A"
                                        });
                                    }
                                }
                                // B follows the same null, true and unreserved checks as A, with
                                // its own UpdateAfterSelected call and list entry.
                                if (rcsSeat.BSeki.HasValue)
                                {
                                    if (rcsSeat.BSeki.Value && entSeat.bSeki.strSeki == SEAT_STATUS_UNRESERVED)
                                    {
                                        // 受付完了
                                        entSeat.bSeki.IsSelected = true;
                                        UpdateAfterSelected(dtaPageEnt);
                                        // 指定した座席数
                                        selected.Add(new()
                                        {
                                            nBlock = entSeat.iBlockNo,
                                            bCheckStatus = true,
                                            strSeki = "B"
                                        });
                                    }
                                }
                                // Each letter that passes calls UpdateAfterSelected separately, so
                                // the button flags are re-evaluated once per restored seat, not
                                // once per row.
                                if (rcsSeat.CSeki.HasValue)
                                {
                                    if (rcsSeat.CSeki.Value && entSeat.cSeki.strSeki == SEAT_STATUS_UNRESERVED)
                                    {
                                        // 受付完了
                                        entSeat.cSeki.IsSelected = true;
                                        UpdateAfterSelected(dtaPageEnt);
                                        // 指定した座席数
                                        selected.Add(new()
                                        {
                                            nBlock = entSeat.iBlockNo,
                                            bCheckStatus = true,
                                            strSeki = "C"
                                        });
                                    }
                                }
                                // D is restored under the same rule, and a row with both C and D
                                // true adds two entries to selected.
                                if (rcsSeat.DSeki.HasValue)
                                {
                                    if (rcsSeat.DSeki.Value && entSeat.dSeki.strSeki == SEAT_STATUS_UNRESERVED)
                                    {
                                        // 受付完了
                                        entSeat.dSeki.IsSelected = true;
                                        UpdateAfterSelected(dtaPageEnt);
                                        // 指定した座席数
                                        selected.Add(new()
                                        {
                                            nBlock = entSeat.iBlockNo,
                                            bCheckStatus = true,
                                            strSeki = "D"
                                        });

                                    }
                                }
                                // E uses the same pattern. The strSeki "E" stored in the entry
                                // names the restored letter.
                                if (rcsSeat.ESeki.HasValue)
                                {
                                    if (rcsSeat.ESeki.Value && entSeat.eSeki.strSeki == SEAT_STATUS_UNRESERVED)
                                    {
                                        // 受付完了
                                        entSeat.eSeki.IsSelected = true;
                                        UpdateAfterSelected(dtaPageEnt);
                                        // 指定した座席数
                                        selected.Add(new()
                                        {
                                            nBlock = entSeat.iBlockNo,
                                            bCheckStatus = true,
                                            strSeki = "E"
                                        });
                                    }
                                }
                                // F is the last letter checked for a row.
                                if (rcsSeat.FSeki.HasValue)
                                {
                                    if (rcsSeat.FSeki.Value && entSeat.fSeki.strSeki == SEAT_STATUS_UNRESERVED)
                                    {
                                        // 受付完了
                                        entSeat.fSeki.IsSelected = true;
                                        UpdateAfterSelected(dtaPageEnt);
                                        // 指定した座席数
                                        selected.Add(new()
                                        {
                                            nBlock = entSeat.iBlockNo,
                                            bCheckStatus = true,
                                            strSeki = "F"
                                        });
                                    }
                                }
                            }
                        });
                        // The remaining count is recomputed after each matching selection. For
                        // example, with 2 passengers and two restored seats it is 2 − 2 = "0". If
                        // more seats are restored than there are passengers, the text is negative.
                        dtaPageEnt.strSeatCount = (GetPassengersNum() - selected.Count).ToString();
                    }
                });
            }
            // Returns the same entity, with the restored seats selected.
            return dtaPageEnt;
        }


        /// <summary>
        /// 経路情報（予約完了）から指定情報を登録する。
        /// </summary>
        /// <param name="dtaPageEnt"></param>
        /// <param name="dtaRSR"></param>
        /// <returns></returns>
        public SeatMapPageEntity RestoreSeatSelectedByDtaRSRute(SeatMapPageEntity dtaPageEnt, RSRuteSection dtaRSR)
        {
            DtaScrStt? dtaScreen = localDataStore.GetDataStore<DtaScrStt>();

            // 車両座席表情報
            if (dtaRSR != null && dtaRSR.HcTrain != null && dtaRSR.HcTrain.SeatSelection != null && dtaRSR.HcTrain.SeatSelection.Count() > 0)
            {
                // Set DtaSeat
                dtaRSR.HcTrain.SeatSelection.ToList().ForEach(rsrSeat =>
                {
                    // The car filter uses GoshaNo and applies to the whole selection, as in the
                    // RCSeatHcTrain version.
                    if (dtaPageEnt.SeatMapEntity != null && dtaPageEnt.SeatMapEntity.cSeatss != null &&
                        rsrSeat.GoshaNo == dtaPageEnt.GsNo)
                    {
                        // All seat-map rows are scanned without stopping, so every row with a
                        // matching block number is handled.
                        dtaPageEnt.SeatMapEntity.cSeatss.ForEach(entSeat =>
                        {
                            if (entSeat.iBlockNo == rsrSeat.BlockNo)
                            {
                                // A nullable flag that is null or false leaves the letter
                                // unselected.
                                if (rsrSeat.ASeki.HasValue)
                                {
                                    // Restoring needs both the recorded flag and the unreserved
                                    // status on the map. UpdateAfterSelected must still run before
                                    // the Add to keep its thresholds right.
                                    if (rsrSeat.ASeki.Value && entSeat.aSeki.strSeki == SEAT_STATUS_UNRESERVED)
                                    {
                                        // 受付完了
                                        entSeat.aSeki.IsSelected = true;
                                        UpdateAfterSelected(dtaPageEnt);
                                        // 指定した座席数
                                        selected.Add(new()
                                        {
                                            nBlock = entSeat.iBlockNo,
                                            bCheckStatus = true,
                                            strSeki = "A"
                                        });
                                    }
                                }
                                // The same steps repeat for B, each passing letter adding one
                                // entry to selected.
                                if (rsrSeat.BSeki.HasValue)
                                {
                                    if (rsrSeat.BSeki.Value && entSeat.bSeki.strSeki == SEAT_STATUS_UNRESERVED)
                                    {
                                        // 受付完了
                                        entSeat.bSeki.IsSelected = true;
                                        UpdateAfterSelected(dtaPageEnt);
                                        // 指定した座席数
                                        selected.Add(new()
                                        {
                                            nBlock = entSeat.iBlockNo,
                                            bCheckStatus = true,
                                            strSeki = "B"
                                        });
                                    }
                                }
                                // C is handled on its own, so several letters of one row can be
                                // restored in a single pass.
                                if (rsrSeat.CSeki.HasValue)
                                {
                                    if (rsrSeat.CSeki.Value && entSeat.cSeki.strSeki == SEAT_STATUS_UNRESERVED)
                                    {
                                        // 受付完了
                                        entSeat.cSeki.IsSelected = true;
                                        UpdateAfterSelected(dtaPageEnt);
                                        // 指定した座席数
                                        selected.Add(new()
                                        {
                                            nBlock = entSeat.iBlockNo,
                                            bCheckStatus = true,
                                            strSeki = "C"
                                        });
                                    }
                                }
                                // D follows the same rule.
                                if (rsrSeat.DSeki.HasValue)
                                {
                                    if (rsrSeat.DSeki.Value && entSeat.dSeki.strSeki == SEAT_STATUS_UNRESERVED)
                                    {
                                        // 受付完了
                                        entSeat.dSeki.IsSelected = true;
                                        UpdateAfterSelected(dtaPageEnt);
                                        // 指定した座席数
                                        selected.Add(new()
                                        {
                                            nBlock = entSeat.iBlockNo,
                                            bCheckStatus = true,
                                            strSeki = "D"
                                        });
                                    }
                                }
                                // E follows the same rule.
                                if (rsrSeat.ESeki.HasValue)
                                {
                                    if (rsrSeat.ESeki.Value && entSeat.eSeki.strSeki == SEAT_STATUS_UNRESERVED)
                                    {
                                        // 受付完了
                                        entSeat.eSeki.IsSelected = true;
                                        UpdateAfterSelected(dtaPageEnt);
                                        // 指定した座席数
                                        selected.Add(new()
                                        {
                                            nBlock = entSeat.iBlockNo,
                                            bCheckStatus = true,
                                            strSeki = "E"
                                        });
                                    }
                                }
                                // F is the final letter, after which the next matching seat-map
                                // row, if any, is processed.
                                if (rsrSeat.FSeki.HasValue)
                                {
                                    if (rsrSeat.FSeki.Value && entSeat.fSeki.strSeki == SEAT_STATUS_UNRESERVED)
                                    {
                                        // 受付完了
                                        entSeat.fSeki.IsSelected = true;
                                        UpdateAfterSelected(dtaPageEnt);
                                        // 指定した座席数
                                        selected.Add(new()
                                        {
                                            nBlock = entSeat.iBlockNo,
                                            bCheckStatus = true,
                                            strSeki = "F"
                                        });
                                    }
                                }
                            }
                        });
                        // Shows passengers minus all entries in selected, which includes entries
                        // left by earlier calls.
                        dtaPageEnt.strSeatCount = (GetPassengersNum() - selected.Count).ToString();
                    }
                });
            }
            // Returns the same entity.
            return dtaPageEnt;
        }


        /// <summary>
        /// 経路情報（事前購入）から指定情報を登録する。
        /// </summary>
        /// <param name="dtaPageEnt"></param>
        /// <param name="dtaRPR"></param>
        /// <returns></returns>
        public SeatMapPageEntity RestoreSeatSelectedByDtaRPRute(SeatMapPageEntity dtaPageEnt, RPRuteSection dtaRPR)
        {
            DtaScrStt? dtaScreen = localDataStore.GetDataStore<DtaScrStt>();

            // 車両座席表情報
            if (dtaRPR != null && dtaRPR.HcTrain != null && dtaRPR.HcTrain.SeatSelection != null && dtaRPR.HcTrain.SeatSelection.Count() > 0)
            {
                // Set DtaSeat
                dtaRPR.HcTrain.SeatSelection.ToList().ForEach(rsrSeat =>
                {
                    // Unlike the other Restore methods, the outer test has no car number check. As
                    // a result, the seat count below is recomputed for every selection, even one
                    // for another car.
                    if (dtaPageEnt.SeatMapEntity != null && dtaPageEnt.SeatMapEntity.cSeatss != null)
                    {
                        dtaPageEnt.SeatMapEntity.cSeatss.ForEach(entSeat =>
                        {
                            // The car check is made per seat-map row using GoshaNoShitei. A
                            // selection for another car therefore matches no row and adds nothing
                            // to selected.
                            if (entSeat.iBlockNo == rsrSeat.BlockNo && rsrSeat.GoshaNoShitei == dtaPageEnt.GsNo)
                            {
                                // A letter is restored only when its flag is true and the map
                                // shows that seat as unreserved.
                                if (rsrSeat.ASeki.HasValue)
                                {
                                    if (rsrSeat.ASeki.Value && entSeat.aSeki.strSeki == SEAT_STATUS_UNRESERVED)
                                    {
                                        // 受付完了
                                        entSeat.aSeki.IsSelected = true;
                                        // UpdateAfterSelected is called before the Add, so it sees
                                        // the number of seats still needed counting this one.
                                        UpdateAfterSelected(dtaPageEnt);
                                        // 指定した座席数
                                        selected.Add(new()
                                        {
                                            nBlock = entSeat.iBlockNo,
                                            bCheckStatus = true,
                                            strSeki = "A"
                                        });
                                    }
                                }
                                // B is handled the same way, with its own flag update and list
                                // entry.
                                if (rsrSeat.BSeki.HasValue)
                                {
                                    if (rsrSeat.BSeki.Value && entSeat.bSeki.strSeki == SEAT_STATUS_UNRESERVED)
                                    {
                                        // 受付完了
                                        entSeat.bSeki.IsSelected = true;
                                        UpdateAfterSelected(dtaPageEnt);
                                        // 指定した座席数
                                        selected.Add(new()
                                        {
                                            nBlock = entSeat.iBlockNo,
                                            bCheckStatus = true,
                                            strSeki = "B"
                                        });
                                    }
                                }
                                // C is handled the same way.
                                if (rsrSeat.CSeki.HasValue)
                                {
                                    if (rsrSeat.CSeki.Value && entSeat.cSeki.strSeki == SEAT_STATUS_UNRESERVED)
                                    {
                                        // 受付完了
                                        entSeat.cSeki.IsSelected = true;
                                        UpdateAfterSelected(dtaPageEnt);
                                        // 指定した座席数
                                        selected.Add(new()
                                        {
                                            nBlock = entSeat.iBlockNo,
                                            bCheckStatus = true,
                                            strSeki = "C"
                                        });
                                    }
                                }
                                // D is handled the same way.
                                if (rsrSeat.DSeki.HasValue)
                                {
                                    if (rsrSeat.DSeki.Value && entSeat.dSeki.strSeki == SEAT_STATUS_UNRESERVED)
                                    {
                                        // 受付完了
                                        entSeat.dSeki.IsSelected = true;
                                        UpdateAfterSelected(dtaPageEnt);
                                        // 指定した座席数
                                        selected.Add(new()
                                        {
                                            nBlock = entSeat.iBlockNo,
                                            bCheckStatus = true,
                                            strSeki = "D"
                                        });
                                    }
                                }
                                // E is handled the same way.
                                if (rsrSeat.ESeki.HasValue)
                                {
                                    if (rsrSeat.ESeki.Value && entSeat.eSeki.strSeki == SEAT_STATUS_UNRESERVED)
                                    {
                                        // 受付完了
                                        entSeat.eSeki.IsSelected = true;
                                        UpdateAfterSelected(dtaPageEnt);
                                        // 指定した座席数
                                        selected.Add(new()
                                        {
                                            nBlock = entSeat.iBlockNo,
                                            bCheckStatus = true,
                                            strSeki = "E"
                                        });
                                    }
                                }
                                // F is handled the same way.
                                if (rsrSeat.FSeki.HasValue)
                                {
                                    if (rsrSeat.FSeki.Value && entSeat.fSeki.strSeki == SEAT_STATUS_UNRESERVED)
                                    {
                                        // 受付完了
                                        entSeat.fSeki.IsSelected = true;
                                        UpdateAfterSelected(dtaPageEnt);
                                        // 指定した座席数
                                        selected.Add(new()
                                        {
                                            nBlock = entSeat.iBlockNo,
                                            bCheckStatus = true,
                                            strSeki = "F"
                                        });
                                    }
                                }
                            }
                        });
                        // Recomputed after each selection, including those filtered out by car.
                        // The text still equals passengers minus the total in selected.
                        dtaPageEnt.strSeatCount = (GetPassengersNum() - selected.Count).ToString();
                    }
                });
            }
            // Returns the same entity.
            return dtaPageEnt;
        }


        /// <summary>
        /// DTA_経路情報（変更後異常解消）を元に座席情報クラスを更新する。
        /// </summary>
        /// <param name="dtaPageEnt"></param>
        /// <param name="dtaSokiRsChgInfo"></param>
        /// <returns></returns>
        public SeatMapPageEntity RestoreSeatSelectedByDtaSokiRsChgInfo(SeatMapPageEntity dtaPageEnt, DtaSokiRsChgInfo dtaSokiRsChgInfo)
        {
            DtaScrStt? dtaScreen = localDataStore.GetDataStore<DtaScrStt>();

            // 号車
            if (dtaPageEnt.SeatMapEntity != null && dtaSokiRsChgInfo?.RyokinKukanInfoArray?.Any() == true)
            {
                // Before any seat is marked, the seat map's car number is replaced by the value
                // Functions.Toint gives for the first element's GoshanoShitei. This happens only
                // when that array has at least one element.
                dtaPageEnt.SeatMapEntity.iGoshaNo = Functions.Toint(dtaSokiRsChgInfo.RyokinKukanInfoArray[0].GoshanoShitei);
            }

            // 車両座席表情報
            if(dtaSokiRsChgInfo != null && dtaSokiRsChgInfo.RyokinkenZasekiInfoArray != null)
            {
                // Set DtaSeat
                dtaSokiRsChgInfo.RyokinkenZasekiInfoArray.ToList().ForEach(zasekiInfo =>
                {
                    // This method has no car number filter, so every entry is matched by block
                    // number alone against the map shown.
                    if (dtaPageEnt.SeatMapEntity != null && dtaPageEnt.SeatMapEntity.cSeatss != null)
                    {
                        dtaPageEnt.SeatMapEntity.cSeatss.ForEach(entSeat =>
                        {
                            // The entry's BlockNo is first passed through Functions.ToInt, and the
                            // result is compared with the row's integer block number.
                            if (entSeat.iBlockNo == Functions.ToInt(zasekiInfo.BlockNo))
                            {
                                // The seat flags are nullable booleans. Null and false both leave
                                // the letter alone, and only == true restores it.
                                if(zasekiInfo.ASeki != null)
                                {
                                    // Restores A only when the map shows it as unreserved. Seats
                                    // with any other status are skipped and not counted.
                                    if (zasekiInfo.ASeki == true && entSeat.aSeki.strSeki == SEAT_STATUS_UNRESERVED)
                                    {
                                        // 受付完了
                                        entSeat.aSeki.IsSelected = true;
                                        // Runs before the Add, so it sees the count without this
                                        // seat, as in the other Restore methods.
                                        UpdateAfterSelected(dtaPageEnt);
                                        // Adds to the same shared list, so seats restored here
                                        // count toward the passenger total along with any earlier
                                        // entries.
                                        selected.Add(new()
                                        {
                                            nBlock = entSeat.iBlockNo,
                                            bCheckStatus = true,
                                            strSeki = "A"
                                        });
                                    }
                                }
                                // B follows the same steps as A.
                                if (zasekiInfo.BSeki != null)
                                {
                                    if (zasekiInfo.BSeki == true && entSeat.bSeki.strSeki == SEAT_STATUS_UNRESERVED)
                                    {
                                        // 受付完了
                                        entSeat.bSeki.IsSelected = true;
                                        UpdateAfterSelected(dtaPageEnt);
                                        // 指定した座席数
                                        selected.Add(new()
                                        {
                                            nBlock = entSeat.iBlockNo,
                                            bCheckStatus = true,
                                            strSeki = "B"
                                        });
                                    }
                                }
                                // C follows the same steps.
                                if (zasekiInfo.CSeki != null)
                                {
                                    if (zasekiInfo.CSeki == true && entSeat.cSeki.strSeki == SEAT_STATUS_UNRESERVED)
                                    {
                                        // 受付完了
                                        entSeat.cSeki.IsSelected = true;
                                        UpdateAfterSelected(dtaPageEnt);
                                        // 指定した座席数
                                        selected.Add(new()
                                        {
                                            nBlock = entSeat.iBlockNo,
                                            bCheckStatus = true,
                                            strSeki = "C"
                                        });
                                    }
                                }
                                // D follows the same steps.
                                if (zasekiInfo.DSeki != null)
                                {
                                    if (zasekiInfo.DSeki == true && entSeat.dSeki.strSeki == SEAT_STATUS_UNRESERVED)
                                    {
                                        // 受付完了
                                        entSeat.dSeki.IsSelected = true;
                                        UpdateAfterSelected(dtaPageEnt);
                                        // 指定した座席数
                                        selected.Add(new()
                                        {
                                            nBlock = entSeat.iBlockNo,
                                            bCheckStatus = true,
                                            strSeki = "D"
                                        });
                                    }
                                }
                                // E follows the same steps.
                                if (zasekiInfo.ESeki != null)
                                {
                                    if (zasekiInfo.ESeki == true && entSeat.eSeki.strSeki == SEAT_STATUS_UNRESERVED)
                                    {
                                        // 受付完了
                                        entSeat.eSeki.IsSelected = true;
                                        UpdateAfterSelected(dtaPageEnt);
                                        // 指定した座席数
                                        selected.Add(new()
                                        {
                                            nBlock = entSeat.iBlockNo,
                                            bCheckStatus = true,
                                            strSeki = "E"
                                        });
                                    }
                                }
                                // F follows the same steps.
                                if (zasekiInfo.FSeki != null)
                                {
                                    if (zasekiInfo.FSeki == true && entSeat.fSeki.strSeki == SEAT_STATUS_UNRESERVED)
                                    {
                                        // 受付完了
                                        entSeat.fSeki.IsSelected = true;
                                        UpdateAfterSelected(dtaPageEnt);
                                        // 指定した座席数
                                        selected.Add(new()
                                        {
                                            nBlock = entSeat.iBlockNo,
                                            bCheckStatus = true,
                                            strSeki = "F"
                                        });
                                    }
                                }
                            }
                        });
                        // Recomputed after every entry, because this method has no car filter. For
                        // example, with 4 passengers and 3 entries the text is "1".
                        dtaPageEnt.strSeatCount = (GetPassengersNum() - selected.Count).ToString();
                    }
                });
            }
            // Returns the same entity, with its car number possibly updated and its seats
            // restored.
            return dtaPageEnt;
        }


        /// <summary>
        /// 座席情報クラスを準備する。
        /// </summary>
        /// <param name="dtaPageEnt"></param>
        /// <returns></returns>
        private SeatMapPageEntity UpdateAfterSelected(SeatMapPageEntity dtaPageEnt)
        {
            // 人数 - 座席数
            int nSeatAdjustment = GetPassengersNum() - selected.Count;
            // Called just before a seat is added, so the difference counts that seat. With 3
            // passengers the calls see 3, 2 and then 1. Only the last call enables the button,
            // hides the hint and shows the remaining-seat count. A difference of zero or less
            // changes no flag, and the callers in this file ignore the returned entity.
            if (nSeatAdjustment == 1)
            {
                // 決定ボタンを活性にする。
                if (dtaPageEnt.IsVisbleAutoSelect && dtaPageEnt.IsCheckedAutoSelect)
                {
                    // Restoring a seat unticks auto-select when it is shown and ticked. Because of
                    // the else-if, the unchanged-seat box is cleared only when auto-select was not
                    // cleared.
                    dtaPageEnt.IsCheckedAutoSelect = false;
                }
                else if (dtaPageEnt.IsVisbleUnchangeSeat && dtaPageEnt.IsCheckedUnchangeSeat)
                {
                    dtaPageEnt.IsCheckedUnchangeSeat = false;
                }
                // The last needed seat hides the hint for seats still to assign and shows the
                // active next/decision button in place of the inactive one.
                dtaPageEnt.IsVisbleNeedAssignSeatCount = false;
                dtaPageEnt.IsVisbleActiveNextOrDecisionButton = true;
                dtaPageEnt.IsVisbleInactiveNextOrDecisionButton = false;
            }
            else if (nSeatAdjustment >= 2)
            {
                // 次へボタンを一旦使用不可にする。
                if (dtaPageEnt.IsVisbleAutoSelect && dtaPageEnt.IsCheckedAutoSelect)
                {
                    // When two or more seats are still needed, the same checkbox rule applies:
                    // auto-select first, otherwise unchanged-seat.
                    dtaPageEnt.IsCheckedAutoSelect = false;
                }
                else if (dtaPageEnt.IsVisbleUnchangeSeat && dtaPageEnt.IsCheckedUnchangeSeat)
                {
                    dtaPageEnt.IsCheckedUnchangeSeat = false;
                }
                // The hint for seats still to assign is shown, and the inactive button is shown in
                // place of the active one until the count falls to 1.
                dtaPageEnt.IsVisbleNeedAssignSeatCount = true;
                dtaPageEnt.IsVisbleActiveNextOrDecisionButton = false;
                dtaPageEnt.IsVisbleInactiveNextOrDecisionButton = true;
            }
            // Returns the same entity it received.
            return dtaPageEnt;

        }
    }
}
