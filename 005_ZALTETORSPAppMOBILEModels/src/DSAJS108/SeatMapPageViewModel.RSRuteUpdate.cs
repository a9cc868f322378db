/*
 * Builds and maintains the DtaRSRute route-and-seat record held in localDataStore for the seat map
 * page. UpdateDtaRSRute either creates the first route entry or adds or refreshes the entry for
 * the current travel direction, and then sets the QR and header fields. UpdateRSRute later writes
 * the seats picked on the reserved train into the matching sections, and CleanRSRute clears them
 * again. Each of these three methods reads DtaRSRute (and DtaScrStt where needed) from the store,
 * changes the object and writes it back with SetDataStore. The helpers that take an ItemsExTicket
 * look only at its first ExFacilities entry.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System;
using System.Collections.Generic;
using System.Linq;


namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108
{
    /// <summary>
    /// 座席指定画面の画面ビューモデルです。
    /// DataStoreを通じたデータ連携を行います。
    /// </summary>
    public partial class SeatMapPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// Collects the via-station codes from the search condition, skipping entries whose
        /// KeiyuNamaeCd is null or empty. The method returns null rather than an empty list when
        /// there are no via stations or none of them has a code. Callers must therefore handle null
        /// as the "no via stations" case.
        /// </summary>
        private List<RSRuteViaStation>? GetRsruteVia(DtaPHCond dtaPHCond)
        {
            if (dtaPHCond.ViaStations != null && dtaPHCond.ViaStations.Count() > 0)
            {

                List<RSRuteViaStation> rSRuteViaStations = new List<RSRuteViaStation>();
                foreach (var viaStation in dtaPHCond.ViaStations)
                {
                    if (!string.IsNullOrEmpty(viaStation.KeiyuNamaeCd))
                    {
                        rSRuteViaStations.Add(new RSRuteViaStation
                        {
                            KeiyuNameCd = viaStation.KeiyuNamaeCd,
                        });
                    }
                }
                if (rSRuteViaStations.Count() > 0)
                {
                    return rSRuteViaStations;
                }
            }
            return null;
        }

        /// <summary>
        /// RefUnitUnchinの取得処理
        /// </summary>
        /// <param name="exTicket"></param>
        /// <returns></returns>
        private RefUnitUnchin GetRefUnitUnchin(ItemsExTicket? exTicket)
        {
            RefUnitUnchin refUnitUnchin = new RefUnitUnchin();
            // Only ExFacilities[0] is read. When the ticket, its facility list or the first
            // facility is missing, the object is returned just as it was constructed.
            if (exTicket != null && exTicket.ExFacilities != null && exTicket.ExFacilities.Count() > 0 && exTicket.ExFacilities[0] != null)
            {
                //大人片券乗船運賃 - 大人片券料金
                int unchinAdult = exTicket.ExFacilities[0].JoryoittaiAdult.HasValue ? exTicket.ExFacilities[0].JoryoittaiAdult!.Value : default;
                // A null JoryoittaiAdult counts as 0. For example, a JoryoittaiAdult of 5000 and
                // an AdultRyo of 2000 give 3000. A null JoryoittaiAdult with an AdultRyo of 2000
                // gives -2000.
                refUnitUnchin.AdultRefUnitUnchin = unchinAdult - exTicket.ExFacilities[0].AdultRyo;
                //小児片券乗船運賃 - 小児片券料金
                int unchinChild = exTicket.ExFacilities[0].JoryoittaiChild.HasValue ? exTicket.ExFacilities[0].JoryoittaiChild!.Value : default;
                // The child value is derived the same way as the adult value, from JoryoittaiChild
                // and ChildRyo.
                refUnitUnchin.ChildRefUnitUnchin = unchinChild - exTicket.ExFacilities[0].ChildRyo;
            }
            return refUnitUnchin;
        }

        /// <summary>
        /// QrRefUnitUnchinの取得処理
        /// </summary>
        /// <param name="discountFareTicket"></param>
        /// <returns></returns>
        private RefUnitUnchin GetQRRefUnitUnchin(ItemsDiscountFareTicket? discountFareTicket)
        {
            RefUnitUnchin refUnitUnchin = new RefUnitUnchin();
            if (discountFareTicket != null)
            {
                // For QR discount tickets the fare is taken directly, with no fee subtracted. A
                // null AdultUnchin or ChildUnchin becomes 0.
                refUnitUnchin.AdultRefUnitUnchin = discountFareTicket.AdultUnchin.HasValue ? discountFareTicket.AdultUnchin.Value : default;
                refUnitUnchin.ChildRefUnitUnchin = discountFareTicket.ChildUnchin.HasValue ? discountFareTicket.ChildUnchin.Value : default;
            }
            return refUnitUnchin;
        }

        /// <summary>
        /// 売品券発券区分取得処理
        /// </summary>
        /// <returns></returns>
        private string? GetExTicketsHakkenKbn(ItemsExTicket? exTicket)
        {
            // Stays null when there is no first facility, so callers can tell "no ticket data"
            // apart from an issue category.
            string? hakkenKbn = default;
            if (exTicket != null && exTicket.ExFacilities != null && exTicket.ExFacilities.Count() > 0 && exTicket.ExFacilities[0] != null)
            {
                // The order of checks sets the priority. A facility that is both QR-flagged and
                // has SksEtlFlg is classed as QR_TICKET. A null FacilityQrFlg is treated as false.
                if (exTicket.ExFacilities[0].FacilityQrFlg.GetValueOrDefault(false))
                {
                    hakkenKbn = QR_TICKET;
                }
                else if (exTicket.ExFacilities[0].SksEtlFlg)
                {
                    hakkenKbn = BULLET_TRAIN_E_TICKET;
                }
                else
                {
                    hakkenKbn = CONVENTIONAL_EXPRESS_TICKETLESS;
                }
            }
            return hakkenKbn;
        }

        /// <summary>
        /// 売品券乗継割情報種別取得処理
        /// </summary>
        /// <returns></returns>
        private string? GetExTicketsNoriwari(ItemsExTicket? exTicket)
        {
            // Returns null when there is no facility. Otherwise it returns "1" only when Noriwari
            // is "1" and RyoWbSbt is null or empty. Any other combination, including Noriwari "1"
            // with a RyoWbSbt value, returns "0".
            string? joshiwariKbn = default;
            if (exTicket != null && exTicket.ExFacilities != null && exTicket.ExFacilities.Count() > 0 && exTicket.ExFacilities[0] != null)
            {
                if (exTicket.ExFacilities[0].Noriwari == "1" && string.IsNullOrEmpty(exTicket.ExFacilities[0].RyoWbSbt))
                {
                    joshiwariKbn = "1";
                }
                else
                {
                    joshiwariKbn = "0";
                }
            }
            return joshiwariKbn;
        }

        /// <summary>
        /// Unlike the noriwari helper, this one never returns null. A missing facility and any code
        /// other than OTOKYUSYOKBN_MIDDLE or OTOKYUSYOKBN_ZIPANGU both give "0".
        /// </summary>
        private string GetExTicketsOtokyuSyoKbn(ItemsExTicket? exTicket)
        {
            string otokyuSyoKbn = "0";
            if (exTicket != null && exTicket.ExFacilities != null && exTicket.ExFacilities.Count() > 0 && exTicket.ExFacilities[0] != null && exTicket.ExFacilities[0] != null)
            {
                if (exTicket.ExFacilities[0].OtokyuSyoKbn == OTOKYUSYOKBN_MIDDLE || exTicket.ExFacilities[0].OtokyuSyoKbn == OTOKYUSYOKBN_ZIPANGU)
                {
                    otokyuSyoKbn = exTicket.ExFacilities[0].OtokyuSyoKbn;
                }
                else
                {
                    otokyuSyoKbn = "0";
                }
            }
            return otokyuSyoKbn;
        }

        /// <summary>
        /// QR券OtokyuSyoKbn取得処理
        /// </summary>
        /// <returns></returns>
        private string GetQRTicketsOtokyuSyoKbn(ItemsDiscountFareTicket? discountFareTicket)
        {
            // Applies the same filter as the ExTicket version, but to a discount-fare ticket. Only
            // the two recognised codes pass through unchanged.
            string otokyuSyoKbn = "0";
            if (discountFareTicket != null)
            {
                if (discountFareTicket.OtokyuSyoKbn == OTOKYUSYOKBN_MIDDLE || discountFareTicket.OtokyuSyoKbn == OTOKYUSYOKBN_ZIPANGU)
                {
                    otokyuSyoKbn = discountFareTicket.OtokyuSyoKbn;
                }
                else
                {
                    otokyuSyoKbn = "0";
                }
            }
            return otokyuSyoKbn;
        }


        /// <summary>
        /// RSRuteExTicketsのRefUnitRyokinの取得処理
        /// </summary>
        /// <param name="exTicket"></param>
        /// <returns></returns>
        private RefUnitRyokin GetExTicketsRefUnitRyokin(ItemsExTicket? exTicket)
        {
            // Copies the first facility's adult and child fees unchanged. These are the same
            // values that GetRefUnitUnchin subtracts from the fares.
            RefUnitRyokin refUnitRyokin = new RefUnitRyokin();
            if (exTicket != null && exTicket.ExFacilities != null && exTicket.ExFacilities.Count() > 0 && exTicket.ExFacilities[0] != null)
            {
                refUnitRyokin.AdultRefUnitRyokin = exTicket.ExFacilities[0].AdultRyo;
                refUnitRyokin.ChildRefUnitRyokin = exTicket.ExFacilities[0].ChildRyo;
            }
            return refUnitRyokin;
        }

        /// <summary>
        /// DtaRSRuteの追加座席指定の更新処理
        /// </summary>
        /// <param name="qRTicketExists"></param>
        private void UpdateDtaRSRute(bool qRTicketExists)
        {
            // Works on the stored DtaRSRute instance and saves it with SetDataStore at the end of
            // the method.
            DtaRSRute dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();

            if (dtaRSRute.NumOfPassengers == null)
            {
                dtaRSRute.NumOfPassengers = SetRSRuteNumPassengers(GetDtaTRList());
            }

            // With no route yet, the passenger count is rebuilt and a single route is created. The
            // QR, hand-over and transport-status fields below are not set in this case.
            if (dtaRSRute.RouteInfos == null || dtaRSRute.RouteInfos.Length == 0)
            {
                dtaRSRute.NumOfPassengers = SetRSRuteNumPassengers(GetDtaTRList());
                List<RouteInfo> routeInfos = new List<RouteInfo>();
                routeInfos.Add(SetRouteInfo(GetItem(), GetDtaTRList(), true, default, qRTicketExists));
                dtaRSRute.RouteInfos = routeInfos.ToArray();
            }
            else
            {
                string ofukuKbn = string.Empty;
                bool isAdd = true ;
                // Outbound ("1") and round-trip start ("2") map to OfukuKbn "1", and return ("3")
                // maps to "2". With any other RoundTripKbn, ofukuKbn stays empty and isAdd stays
                // true, so a new route is always appended.
                if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ONE_WAY || localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ROUND_TRIP_OUT_BOUND)
                {
                    ofukuKbn = "1";
                    // One entry per direction is kept. If a route with this OfukuKbn already
                    // exists, its sections are refreshed instead of a second route being appended.
                    if (dtaRSRute.RouteInfos.Where(route => route.OfukuKbn == "1").Count() != 0)
                    {
                        isAdd = false;
                    }
                }
                else if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ROUND_TRIP_RETURN)
                {
                    ofukuKbn = "2";
                   if( dtaRSRute.RouteInfos.Where(route => route.OfukuKbn == "2").Count() != 0)
                    {
                        isAdd = false;
                    }
                }

                // Appending keeps the existing routes in their order and puts the new route for
                // this direction last.
                if (isAdd)
                {
                    if (dtaRSRute.RouteInfos != null && dtaRSRute.RouteInfos.Length != 0)
                    {
                        List<RouteInfo> routeInfos = new List<RouteInfo>();
                        routeInfos.AddRange(dtaRSRute.RouteInfos.ToList());
                        routeInfos.Add(SetRouteInfo(GetItem(), GetDtaTRList(), true, default, qRTicketExists));
                        dtaRSRute.RouteInfos = routeInfos.ToArray();
                    }
                    else
                    {
                        dtaRSRute.RouteInfos = new RouteInfo[] { SetRouteInfo(GetItem(), GetDtaTRList(), true, default, qRTicketExists) };
                    }
                }
                else
                {
                    // Only the first route with this OfukuKbn is refreshed, and only when its
                    // Sections is already non-null. A matching route whose Sections is null is
                    // left unchanged.
                    if (dtaRSRute.RouteInfos != null && dtaRSRute.RouteInfos.Where(route => route.OfukuKbn == ofukuKbn).FirstOrDefault() != null && dtaRSRute.RouteInfos.Where(route => route.OfukuKbn == ofukuKbn).FirstOrDefault().Sections != null)
                    {
                        dtaRSRute.RouteInfos.Where(route => route.OfukuKbn == ofukuKbn).FirstOrDefault().Sections = GetRSRuteSections(GetItem(), true, localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn, qRTicketExists).ToArray();
                    }

                }
                // These three updates run only when routes existed before this call, after the
                // add-or-refresh step.
                UpdateRSRuteQr(dtaRSRute, qRTicketExists);
                dtaRSRute.HikitsugiHgkSiteiUmu = GetHikitsugiHgkSiteiUmu();
                dtaRSRute.YusoStatus = GetYusoStatus();
            }
            localDataStore.SetDataStore(dtaRSRute);
        }

        /// <summary>
        /// Returns true only when all three checks pass: the operation mode is one of the two
        /// ride-change modes, JoshahenkoKbn equals JOSHA_HENKO_KBN_1, and IsReservedTrain returns
        /// true.
        /// </summary>
        private bool IsCondition9()
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            if (dtaScrStt.OperationMode == OPERATINO_MODE_RIDE_CHANGE || dtaScrStt.OperationMode == OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY)
            {
                if (dtaScrStt.JoshahenkoKbn == JOSHA_HENKO_KBN_1)
                {
                    if (IsReservedTrain())
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// ビューモデルのRSRuteの更新処理します
        /// </summary>
        public void UpdateRSRute()
        {
            DtaRSRute dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // Any RoundTripKbn other than ROUND_TRIP_RETURN is treated as direction "1".
            // UpdateDtaRSRute, by contrast, leaves other values with no direction.
            string ofukuKbn = dtaScrStt.RoundTripKbn == ROUND_TRIP_RETURN ? "2" : "1";

            NADtilSection reservedTrain = GetNADtilSectionReservedTrain();
            // With no reserved train or no seats, the record is saved back unchanged.
            if (reservedTrain != null && reservedTrain.Seats != null && reservedTrain.Seats.Length != 0)
            {
                List<SeatSelection> seatSelections = new List<SeatSelection>();
                foreach (NADtilSeat item in reservedTrain.Seats)
                {
                    // Seats are grouped by car number and block number into one SeatSelection per
                    // group. For example, seats 3A and 3B in car 3, block 1, plus 5D in car 5,
                    // block 1, give two entries: car 3 with ASeki and BSeki set, and car 5 with
                    // DSeki set.
                    SeatSelection? seatSelection = seatSelections.FirstOrDefault(s => s.GoshaNo == item.GsNo && s.BlockNo == item.BlockNo);
                    if (seatSelection == null)
                    {
                        seatSelection = new SeatSelection();
                        seatSelection.GoshaNo = item.GsNo;
                        seatSelection.Facility = new RSRuteFacility();
                        // Each group gets its own RSRuteFacility filled from the same
                        // reserved-train facility. When that facility is null, the facility is
                        // left as constructed.
                        if (reservedTrain.Facility != null)
                        {
                            seatSelection.Facility.SetsubiSbt = reservedTrain.Facility.SetsubiSbt;
                            seatSelection.Facility.Kinkitu = reservedTrain.Facility.KinKitu;
                            seatSelection.Facility.GoshaSkbt = reservedTrain.Facility.GoshaSkbt;
                            seatSelection.Facility.KosituFutai = reservedTrain.Facility.KosituFutai;
                            seatSelection.Facility.GcSkbt = reservedTrain.Facility.GcSkbt;
                        }
                        seatSelection.BlockNo = item.BlockNo;
                        seatSelections.Add(seatSelection);
                    }
                    // Only columns A to F are recorded. A seat with any other Retsu value still
                    // creates its car/block group but sets no column flag.
                    switch (item.Retsu)
                    {
                        case "A":
                            seatSelection.ASeki = true;
                            break;
                        case "B":
                            seatSelection.BSeki = true;
                            break;
                        case "C":
                            seatSelection.CSeki = true;
                            break;
                        case "D":
                            seatSelection.DSeki = true;
                            break;
                        case "E":
                            seatSelection.ESeki = true;
                            break;
                        case "F":
                            seatSelection.FSeki = true;
                            break;
                        default:
                            break;
                    }
                }

                if (dtaRSRute.RouteInfos != null)
                {
                    // Every route with this direction is visited, not just the first. Every
                    // section on the current RosenNo that has an HcTrain receives the same
                    // SeatSelection array.
                    foreach (RouteInfo route in dtaRSRute.RouteInfos)
                    {
                        if (route.OfukuKbn == ofukuKbn && route.Sections != null)
                        {
                            foreach (RSRuteSection rsRuteSec in route.Sections)
                            {
                                if (rsRuteSec.RosenNo == dtaScrStt.RosenNo)
                                {
                                    if (rsRuteSec.HcTrain != null)
                                    {
                                        rsRuteSec.HcTrain.SeatSelection = seatSelections.ToArray();
                                    } 
                                }
                            }
                        }
                    }
                }
            }
            localDataStore.SetDataStore(dtaRSRute);
        }

        /// <summary>
        /// Reverses UpdateRSRute for the current direction and RosenNo, but clears only the first
        /// matching section of the first matching route.
        /// </summary>
        public void CleanRSRute()
        {
            DtaRSRute dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            string ofukuKbn = dtaScrStt.RoundTripKbn == ROUND_TRIP_RETURN ? "2" : "1"; 

            // The chained checks stop at the first missing level (route, sections, matching
            // section or HcTrain). In that case nothing is cleared, but the record is still saved
            // back.
            if (dtaRSRute.RouteInfos != null &&
                dtaRSRute.RouteInfos.Where(r => r.OfukuKbn == ofukuKbn).Count() > 0 &&
                dtaRSRute.RouteInfos.Where(r => r.OfukuKbn == ofukuKbn).FirstOrDefault().Sections != null &&
                dtaRSRute.RouteInfos.Where(r => r.OfukuKbn == ofukuKbn).FirstOrDefault().Sections.Where(s => s.RosenNo == dtaScrStt.RosenNo).Count() > 0 &&
                dtaRSRute.RouteInfos.Where(r => r.OfukuKbn == ofukuKbn).FirstOrDefault().Sections.Where(s => s.RosenNo == dtaScrStt.RosenNo).FirstOrDefault().HcTrain != null)
            {
                dtaRSRute.RouteInfos.Where(r => r.OfukuKbn == ofukuKbn).FirstOrDefault().Sections.Where(s => s.RosenNo == dtaScrStt.RosenNo).FirstOrDefault().HcTrain.SeatSelection = null;
            }
            localDataStore.SetDataStore(dtaRSRute);
        }

        /// <summary>
        /// D-Rute情報のQR情報の設定する
        /// </summary>
        /// <param name="dtaRSRute"></param>
        /// <param name="qRTicketExists">true：有効なQRチケットが存在する / false：有効なQRチケットは存在しない</param>
        private void UpdateRSRuteQr(DtaRSRute dtaRSRute, bool qRTicketExists)
        {
            // When no valid QR ticket exists, all five QR-related fields are reset, so no values
            // from an earlier QR state remain.
            if (qRTicketExists)
            {
                dtaRSRute.QrTicketFlg = "1";
                // The previous-purchase fields are filled from the stored DtaNadtil only when
                // AdditionalTicketsFlg is "1". Otherwise they are reset, even though QrTicketFlg
                // is set.
                if (localDataStore.GetDataStore<DtaScrStt>().AdditionalTicketsFlg == "1")
                {
                    DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
                    dtaRSRute.KaitashiKonyu = GetRSRuteKaitashiKonyu();
                    dtaRSRute.BeforeBuyingPnrRef = dtaNadtil.PnrRef;
                    dtaRSRute.BeforeRsvJunNo = dtaNadtil.YoyakujyunNo;
                }
                else
                {
                    dtaRSRute.KaitashiKonyu = default;
                    dtaRSRute.BeforeBuyingPnrRef = default;
                    dtaRSRute.BeforeRsvJunNo = default;
                }

                // KaishiKbn is set on every QR path, whether or not this is an additional-ticket
                // purchase.
                dtaRSRute.KaishiKbn = GetKaishiKbn();
            }
            else
            {
                dtaRSRute.QrTicketFlg = default;
                dtaRSRute.KaitashiKonyu = default;
                dtaRSRute.BeforeBuyingPnrRef = default;
                dtaRSRute.BeforeRsvJunNo = default;
                dtaRSRute.KaishiKbn = default;
            }
        }
    }
}
