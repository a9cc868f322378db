/*
 * Builds seat-request data for the seat map screen and the passenger and surcharge part of the
 * confirmation-output data, passing everything through the shared localDataStore. SetDtaRCSeat
 * reads the screen state in DtaScrStt and picks one of two paths. In the first, the route, train
 * and round-trip key come from the stored DtaRSRslt result. In the second, they come from the
 * reservation and section returned by GetNADtilReservation and GetNADtilSection. Each path fills
 * one RCSeatHcTrain, either as a request to keep the current seat or from the seats in the
 * `selected` field, and hands the section to UpdateRCSeat. SetRPRute stores passenger counts,
 * UtKasan and the given sections into DtaRPRute, with SetPassengersAndUKasan choosing the source
 * by the same IsChangeSeat test.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.Collections.Generic;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108
{
    /// <summary>
    /// 座席マップ画面モデルクラス
    /// </summary>
    public partial class SeatMapPageViewModel : BusinessViewModel
    {

        #region メソッド

        /// <summary>
        /// 「列車予告」API用の座席予約情報を取得する
        /// </summary>
        private void SetDtaRCSeat()
        {
            // Read once here, but its first train is used only where the current seat is not kept,
            // to copy Kinkitu and GoshaSkbt.
            DtaIQStmp dtaiqstmp = this.localDataStore.GetDataStore<DtaIQStmp>();
            RCSeatSection seatSection = new RCSeatSection();
            RCSeatHcTrain seatHcTrain = new RCSeatHcTrain();
            List<RCSeatSeatSelection> seatSelections = new List<RCSeatSeatSelection>();
            string ofukuKbn = null; // ★空き席照会未通過で往復予約なしの場合null
            // Stays 0 when no stored result or reservation section supplies a route number, and is
            // then sent as it is.
            int rosenNo = 0;

            // The first path runs only in these three operation modes and only when SeetChangeKbn
            // equals SEAT_CHANGED. Any other combination falls through to the IsChangeSeat path
            // below.
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATION_MODE_NOMAL_APPLICATION
                || localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATION_MODE_FAVORITE
                || localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATION_MODE_USE_POINT)
            {
                if (localDataStore.GetDataStore<DtaScrStt>().SeetChangeKbn == SEAT_CHANGED)
                {
                    // When no result is stored, the code still sends a section with rosenNo 0, a
                    // null ofukuKbn and null SeatSelections through the UpdateRCSeat call below.
                    DtaRSRslt rsRslt = this.localDataStore.GetDataStore<DtaRSRslt>();
                    if (rsRslt != null)
                    {
                        // The round-trip key for the stored result is "1" for ONE_WAY or
                        // ROUND_TRIP_OUT_BOUND and "2" for every other RoundTripKbn value.
                        var rsRsltOfukuKbn = localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ONE_WAY ||
                            localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ROUND_TRIP_OUT_BOUND
                            ? "1" : "2";

                        // FirstOrDefault may return null here, and rsRsltRouteInfo and hcTrain are
                        // dereferenced below without a check, so the stored result must contain a
                        // matching route and train.
                        var rsRsltRouteInfo = rsRslt.RouteInfos.Where(rou => rou.OfukuKbn == rsRsltOfukuKbn).FirstOrDefault();
                        // A train matches only when both its start and end route numbers equal the
                        // screen's RosenNo.
                        var hcTrain = rsRsltRouteInfo.HcTrain.Where(hc =>
                            hc.RosenNoS == localDataStore.GetDataStore<DtaScrStt>().RosenNo &&
                            hc.RosenNoE == localDataStore.GetDataStore<DtaScrStt>().RosenNo
                        ).FirstOrDefault();

                        // 往路のみの場合
                        if (rsRslt.RouteInfos.Where(rou => rou.OfukuKbn == "2").Count() == 0)
                        {
                            ofukuKbn = null;
                        }
                        else
                        {
                            // When a return route exists, the matched route's key is used, so
                            // ofukuKbn is "1" or "2" as derived from RoundTripKbn above.
                            ofukuKbn = rsRsltRouteInfo.OfukuKbn;
                        }

                        // The value taken equals the screen's RosenNo whenever a matching section
                        // is found in the chosen route.
                        rosenNo = rsRsltRouteInfo.Sections.Where(sec =>
                            sec.RosenNo == localDataStore.GetDataStore<DtaScrStt>().RosenNo
                        ).FirstOrDefault().RosenNo;

                        // When the current seat is kept, only the car number from the matched
                        // train and Zasekihojisitei "1" are sent. The single selection carries
                        // that car with no block or seat letters.
                        if (EntScreenData.IsCheckedUnchangeSeat)
                        {
                            seatHcTrain.GoshaNo = hcTrain.GsNo;
                            seatHcTrain.Zohyoji = null;
                            seatHcTrain.ZasekiKeishiki = null;
                            seatHcTrain.ZasekiHairetsu = null;
                            seatHcTrain.Kinkitu = null;
                            seatHcTrain.GoshaSkbt = null;
                            seatHcTrain.SeatRequest = new RCSeatSeatRequest();
                            seatHcTrain.SeatRequest.Zasekihojisitei = "1";
                            // 既にCAP101（指定席操作画面->座席指定）で選択済みの座席がない場合
                            seatSelections.Add(
                                new RCSeatSeatSelection
                                {
                                    GoshaNo = hcTrain.GsNo,
                                    // 禁煙席 or 喫煙席の場合は座席Noがnull
                                    BlockNo = null,
                                    ASeki = null,
                                    BSeki = null,
                                    CSeki = null,
                                    DSeki = null,
                                    ESeki = null,
                                    FSeki = null
                                }
                            );
                        }
                        else
                        {
                            // Car layout fields come only from the first seat map entry. Zohyoji
                            // is copied only when at least one seat is selected, and otherwise
                            // stays at its default.
                            if (localDataStore.GetDataStore<DtaSTMap>().SeatMaps != null
                                && localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length > 0)
                            {
                                seatHcTrain.GoshaNo = localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].GoshaNo;
                                if (selected != null && selected.Count > 0)
                                {
                                    seatHcTrain.Zohyoji = localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].Zohyoji;
                                }
                                seatHcTrain.ZasekiKeishiki = localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].ZasekiKeishiki;
                                seatHcTrain.ZasekiHairetsu = localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].ZasekiHairetsu;
                            }
                            if (dtaiqstmp.Trains != null
                                && dtaiqstmp.Trains.Length > 0)
                            {
                                // Only the first train of the stored data supplies these two
                                // fields.
                                seatHcTrain.Kinkitu = dtaiqstmp.Trains[0].Kinkitu;
                                seatHcTrain.GoshaSkbt = dtaiqstmp.Trains[0].GoshaSkbt;
                            }
                            seatHcTrain.SeatRequest = new RCSeatSeatRequest();
                            // One selection is added for each entry in `selected`. Each uses the
                            // first seat map's car number, or 0 when there are no seat maps, plus
                            // IsSelectedSeat results for letters A to F of entry i. An empty
                            // `selected` adds nothing.
                            for (int i = 0; i < this.selected.Count; i++)
                            {
                                int gsNo = 0;
                                if (localDataStore.GetDataStore<DtaSTMap>().SeatMaps != null
                                && localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length > 0)
                                {
                                    gsNo = localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].GoshaNo;
                                }
                                seatSelections.Add(
                                    new RCSeatSeatSelection
                                    {
                                        GoshaNo = gsNo,
                                        BlockNo = this.selected[i].nBlock,
                                        ASeki = this.IsSelectedSeat(i, "A"),
                                        BSeki = this.IsSelectedSeat(i, "B"),
                                        CSeki = this.IsSelectedSeat(i, "C"),
                                        DSeki = this.IsSelectedSeat(i, "D"),
                                        ESeki = this.IsSelectedSeat(i, "E"),
                                        FSeki = this.IsSelectedSeat(i, "F")
                                    }
                                );
                            }
                        }
                    }

                    seatSection.RosenNo = rosenNo;
                    // An empty selection list is sent as null rather than as an empty array.
                    seatHcTrain.SeatSelections = seatSelections.Count > 0 ? seatSelections.ToArray() : null;
                    seatSection.HcTrain = seatHcTrain;
                    // Returning here keeps the IsChangeSeat path below from sending a second
                    // section for the same call.
                    UpdateRCSeat(ofukuKbn, seatSection);
                    return;
                }
            }

            // Reached only when the first path did not apply. If IsChangeSeat is false, nothing is
            // updated at all.
            if (IsChangeSeat())
            {
                NADtilSection nadtilSection = GetNADtilSection();
                // The round-trip key comes from the reservation and stays null when no reservation
                // is returned.
                if (GetNADtilReservation() != null)
                {
                    // 往路のみの場合
                    if (localDataStore.GetDataStore<DtaNadtil>().Reservations.Where(route => route.OfukuKbn == "2").Count() == 0)
                    {
                        ofukuKbn = null;
                    }
                    else
                    {
                        // Otherwise ofukuKbn takes the current reservation's own key.
                        ofukuKbn = GetNADtilReservation().OfukuKbn;
                    }
                }
                if (nadtilSection != null)
                {
                    // Without a section, rosenNo stays 0.
                    rosenNo = nadtilSection.RosenNo;
                }

                if (EntScreenData.IsCheckedUnchangeSeat)
                {
                    // With ChangeAfterStartUseFlg "1", no request is built. Instead, the screen's
                    // route section is removed from the first route info of the stored DtaRCSeat,
                    // and the method returns without calling UpdateRCSeat.
                    if (localDataStore.GetDataStore<DtaScrStt>().ChangeAfterStartUseFlg == "1")
                    {
                        var dtaRCSeat = localDataStore.GetDataStore<DtaRCSeat>();
                        // When RouteInfos or its Sections is null, the list is empty, so the
                        // removal and the save below are skipped.
                        List<RCSeatSection> rcSeatSections = dtaRCSeat.RouteInfos?.FirstOrDefault().Sections?.ToList() ?? new List<RCSeatSection>(); // ✅ null なら新規リスト
                        if (rcSeatSections != null && rcSeatSections.Count > 0)
                        {
                            // Example: sections with RosenNo 1 and 2 and a screen RosenNo of 2
                            // leave one section (RosenNo 1). That section becomes the new Sections
                            // array. If no sections remain, RouteInfos is cleared instead.
                            rcSeatSections.RemoveAll(x => x.RosenNo == localDataStore.GetDataStore<DtaScrStt>().RosenNo);
                            if (rcSeatSections.Count < 1)
                            { dtaRCSeat.RouteInfos = null; }
                            else
                            { dtaRCSeat.RouteInfos.FirstOrDefault().Sections = rcSeatSections.ToArray(); }
                            // The edited object is written back so later reads of DtaRCSeat see
                            // the removal.
                            localDataStore.SetDataStore(dtaRCSeat);
                        }
                        return;
                    }
                    if (nadtilSection != null)
                    {
                        // Assumes the section has at least one seat. The selection below makes
                        // the same null check.
                        seatHcTrain.GoshaNo = nadtilSection.Seats[0].GsNo;
                    }
                    // Every other train field is cleared so that only the car number and
                    // Zasekihojisitei "1" are sent when the seat is kept.
                    seatHcTrain.Zohyoji = null;
                    seatHcTrain.ZasekiKeishiki = null;
                    seatHcTrain.ZasekiHairetsu = null;
                    seatHcTrain.Kinkitu = null;
                    seatHcTrain.GoshaSkbt = null;
                    seatHcTrain.SeatRequest = new RCSeatSeatRequest();
                    seatHcTrain.SeatRequest.Zasekihojisitei = "1";
                    // 既にCAP101（指定席操作画面->座席指定）で選択済みの座席がない場合
                    seatSelections.Add(
                        new RCSeatSeatSelection
                        {
                            GoshaNo = nadtilSection != null ? nadtilSection.Seats[0].GsNo : 0,
                            // 禁煙席 or 喫煙席の場合は座席Noがnull
                            BlockNo = null,
                            ASeki = null,
                            BSeki = null,
                            CSeki = null,
                            DSeki = null,
                            ESeki = null,
                            FSeki = null
                        }
                    );
                }
                else
                {
                    // Same field sources as the first path's non-kept branch: car layout from the
                    // first seat map and the two train fields from the first stored train.
                    if (localDataStore.GetDataStore<DtaSTMap>().SeatMaps != null
                        && localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length > 0)
                    {
                        seatHcTrain.GoshaNo = localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].GoshaNo;
                        if (selected != null && selected.Count > 0)
                        {
                            seatHcTrain.Zohyoji = localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].Zohyoji;
                        }
                        seatHcTrain.ZasekiKeishiki = localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].ZasekiKeishiki;
                        seatHcTrain.ZasekiHairetsu = localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].ZasekiHairetsu;
                    }
                    if (dtaiqstmp.Trains != null
                        && dtaiqstmp.Trains.Length > 0)
                    {
                        seatHcTrain.Kinkitu = dtaiqstmp.Trains[0].Kinkitu;
                        seatHcTrain.GoshaSkbt = dtaiqstmp.Trains[0].GoshaSkbt;
                    }
                    seatHcTrain.SeatRequest = new RCSeatSeatRequest();
                    // Builds one selection per entry in `selected`, in the same way as the first
                    // path's loop.
                    for (int i = 0; i < this.selected.Count; i++)
                    {
                        int gsNo = 0;
                        if (localDataStore.GetDataStore<DtaSTMap>().SeatMaps != null
                        && localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length > 0)
                        {
                            gsNo = localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].GoshaNo;
                        }
                        seatSelections.Add(
                            new RCSeatSeatSelection
                            {
                                GoshaNo = gsNo,
                                BlockNo = this.selected[i].nBlock,
                                ASeki = this.IsSelectedSeat(i, "A"),
                                BSeki = this.IsSelectedSeat(i, "B"),
                                CSeki = this.IsSelectedSeat(i, "C"),
                                DSeki = this.IsSelectedSeat(i, "D"),
                                ESeki = this.IsSelectedSeat(i, "E"),
                                FSeki = this.IsSelectedSeat(i, "F")
                            }
                        );
                    }
                }
                // Assembled in the same way as the first path, with null SeatSelections when
                // nothing was added.
                seatHcTrain.SeatSelections = seatSelections.Count > 0 ? seatSelections.ToArray() : null;
                seatSection.RosenNo = rosenNo;
                seatSection.HcTrain = seatHcTrain;
                UpdateRCSeat(ofukuKbn, seatSection);
            }
        }

        /// <summary>
        /// 確認情報出力の送信データを取得する
        /// </summary>
        /// <param name="dtaTRList">「乗車日操作」API用の乗車日情報</param>
        private void SetRPRute(DtaTRList dtaTRList, List<RPRuteSection> lRPRuteSection)
        {
            // The stored object is updated in place and written back, so any fields not set here
            // keep their stored values.
            DtaRPRute dtaRPRute = this.localDataStore.GetDataStore<DtaRPRute>();
            SetPassengersAndUKasan(dtaRPRute, dtaTRList);
            // The given list replaces any earlier sections as a new array.
            dtaRPRute.Sections = lRPRuteSection.ToArray();
            this.localDataStore.SetDataStore(dtaRPRute);
            return;
        }

        /// <summary>
        /// 確認情報出力の送信データを取得する
        /// </summary>
        /// <param name="dtaRPRute">「確認情報出力」API用の乗車日情報</param>
        private void SetPassengersAndUKasan(DtaRPRute dtaRPRute, DtaTRList dtaTRList)
        {
            // UtKasan is only ever set to "1" in this method and is never cleared. When no
            // condition holds, it keeps whatever DtaRPRute already held.
            if (IsChangeSeat() == false)
            {
                // OPE_NOR：乗車変更
                dtaRPRute.NumOfPassengers = new NumOfPassengers();
                // A null count becomes 0. For example, Adult 2 and Child null give AdultCnt 2 and
                // ChildCnt 0.
                dtaRPRute.NumOfPassengers.AdultCnt = (dtaTRList.Adult.HasValue) ? dtaTRList.Adult.Value : 0;
                dtaRPRute.NumOfPassengers.ChildCnt = (dtaTRList.Child.HasValue) ? dtaTRList.Child.Value : 0;
                // Only the first ticket's first facility is checked. Any null or empty level along
                // that chain leaves UtKasan unchanged.
                var items = GetDtaItems();
                if (items.ExTickets != null
                    && items.ExTickets.Count() > 0
                    && items.ExTickets[0] != null
                    && items.ExTickets[0].ExFacilities != null
                    && items.ExTickets[0].ExFacilities.Count() > 0
                    && items.ExTickets[0].ExFacilities[0] != null
                    && items.ExTickets[0].ExFacilities[0].SksEtlFlg == true)
                {
                    dtaRPRute.UtKasan = "1";
                }
            }
            else
            {
                // OPE_PSN：発着設定<br/>
                // OPE_CRT：変更後の取消<br/>
                // OPE_ADJ：次の乗車変更
                dtaRPRute.NumOfPassengers = new NumOfPassengers();
                // On a seat change, the counts are copied from the current reservation rather than
                // from dtaTRList.
                dtaRPRute.NumOfPassengers.AdultCnt = GetNADtilReservation().NumOfPassengers.AdultCnt;
                dtaRPRute.NumOfPassengers.ChildCnt = GetNADtilReservation().NumOfPassengers.ChildCnt;
                var dtaNAHtry = localDataStore.GetDataStore<DtaNAHtry>();
                var dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();
                if (dtaRLInfo != null
                    && dtaRLInfo.ReceiptInfo != null
                    && dtaRLInfo.ReceiptInfo.Count() > 0
                    && dtaRLInfo.ReceiptInfo[0] != null)
                {
                    // The reference number comes from the first receipt only.
                    string strPNR = localDataStore.GetDataStore<DtaRLInfo>().ReceiptInfo[0].PnrReference;
                    // The first history reservation with the same PnrRef decides. With no match,
                    // the null-conditional gives null, which is not true, so UtKasan stays
                    // unchanged.
                    if (dtaNAHtry != null
                        && dtaNAHtry.Reservations != null
                        && dtaNAHtry.Reservations.Where(res => res.PnrRef == strPNR).FirstOrDefault()?.SksEtlFlg == true)
                    {
                        dtaRPRute.UtKasan = "1";
                    }
                }
            }
            return;
        }
        #endregion
    }
}
