/*
 * SetDtuComown rebuilds the cross-screen store DtuComown from other stores in localDataStore:
 * screen state, fare info, reservation result, route search and ticket detail. It then writes the
 * store back. Each route in the reservation result becomes one Reservation, and each of its
 * sections becomes one Section. Records in the other stores are matched to them by OfukuKbn and
 * RosenNo. Which store supplies the train number and facility depends on ReservationKbn,
 * JoshahenkoKbn and BusinessKbn in the screen state, and GetTrainType uses the same three-way test
 * to pick the train icon. Seats come from the result train whose start and end RosenNo both equal
 * the section's.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using Reservation = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU.Reservation;
using NumOfPassengers = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU.NumOfPassengers;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS113
{
    /// <summary>
    /// 指定席予約完了画面　ViewModelです
    /// </summary>
    public partial class ReservationCompletePageViewModel : BusinessViewModel
    {
        /// <summary>
        /// dtuComown データストア設定
        /// </summary>
        public void SetDtuComown()
        {
            //画面状態データストアデータ取得
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            //データ待避領域（画面間）データストアデータ取得
            DtuComown dtuComown = localDataStore.GetDataStore<DtuComown>();
            //運賃計算データストアデータ取得
            DtaRLInfo dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();
            //予約結果データ
            DtaRSRslt rsRslt = localDataStore.GetDataStore<DtaRSRslt>();
            //経路検索結果データ
            DtaRSRute rsRute = localDataStore.GetDataStore<DtaRSRute>();
            //乗車券類情報データストアを取得
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            //予約番号の再設定
            if (dtaRLInfo.ReservationInfo != null)
            {
                // YoyakuNo is replaced only when ReservationInfo exists; otherwise the value
                // already in DtuComown stays.
                dtuComown.YoyakuNo = dtaRLInfo.ReservationInfo.ReservedNumber;
            }
            // A new list is built on each call, so Reservations is replaced rather than appended
            // to, but only when RouteInfos is not null.
            List<Reservation> reservationsList = new List<Reservation>();
            //予約結果情報の移送
            if (rsRslt.RouteInfos != null)
            {
                // Each result route yields exactly one Reservation, and reservations keep the
                // result's route order.
                foreach (RSRsltRouteInfo route in rsRslt.RouteInfos)
                {
                    //経路検索結果より
                    RouteInfo rsRuteRouteInfo = null;
                    if (rsRute.RouteInfos != null)
                    {
                        // The route-search route is matched by outbound/return class, and the
                        // first match wins. When there is no match, every route-search lookup
                        // below finds nothing for this route.
                        rsRuteRouteInfo = rsRute.RouteInfos.Where(item => item.OfukuKbn == route.OfukuKbn).FirstOrDefault();
                    }
                    Reservation reservation = new Reservation();
                    //往復区分
                    reservation.OfukuKbn = route.OfukuKbn;
                    //乗車人数
                    if (rsRslt.NumOfPassengers != null)
                    {
                        // A new NumOfPassengers is created for each reservation, so reservations
                        // do not share one instance. Every reservation still gets the same adult
                        // and child counts from the result.
                        reservation.NumOfPassengers = new NumOfPassengers();
                        reservation.NumOfPassengers.AdultCnt = rsRslt.NumOfPassengers.AdultCnt;
                        reservation.NumOfPassengers.ChildCnt = rsRslt.NumOfPassengers.ChildCnt;
                    }
                    // When a route has no Sections, reservation.Sections is left unset rather than
                    // set to an empty array.
                    if (route.Sections != null)
                    {
                        List<Section> sectionsList = new List<Section>();
                        foreach (RSRsltSection section in route.Sections)
                        {
                            RSRuteSection rsRuteSection = null;
                            if (rsRuteRouteInfo != null && rsRuteRouteInfo.Sections != null)
                            {
                                // The route-search section is matched by route number only, and
                                // the first match wins.
                                rsRuteSection = rsRuteRouteInfo.Sections.Where(item => item.RosenNo == section.RosenNo).FirstOrDefault();
                            }
                            RSRuteExTicket rsRuteExTicket = null;
                            if (rsRuteRouteInfo != null && rsRuteRouteInfo.ExTickets != null)
                            {
                                // A ticket applies to this section if the section's RosenNo equals
                                // either the ticket's begin number or its end number; the first
                                // such ticket is used.
                                rsRuteExTicket = rsRuteRouteInfo.ExTickets.Where(item => item.RosenNoB == section.RosenNo || item.RosenNoE == section.RosenNo).FirstOrDefault();
                            }
                            RSRuteFacility rsRuteFacility = null;
                            //SeatRequestにSetsubiSbtの値があるか
                            if (rsRuteSection != null && rsRuteSection.HcTrain != null && rsRuteSection.HcTrain.SeatRequest != null && rsRuteSection.HcTrain.SeatRequest.Facility != null && !string.IsNullOrEmpty(rsRuteSection.HcTrain.SeatRequest.Facility.SetsubiSbt))
                            {
                                // The facility in SeatRequest is preferred. SeatSelection's first
                                // entry is used only when the request has no non-empty SetsubiSbt.
                                // If neither has one, rsRuteFacility stays null and the
                                // ReservationKbn "0" branch copies no facility.
                                rsRuteFacility = rsRuteSection.HcTrain.SeatRequest.Facility;
                            }
                            //SeatSelectionにSetsubiSbtの値があるか
                            else if (rsRuteSection != null && rsRuteSection.HcTrain != null && rsRuteSection.HcTrain.SeatSelection != null && rsRuteSection.HcTrain.SeatSelection.Length > 0 && rsRuteSection.HcTrain.SeatSelection[0].Facility != null && !string.IsNullOrEmpty(rsRuteSection.HcTrain.SeatSelection[0].Facility.SetsubiSbt))
                            {
                                rsRuteFacility = rsRuteSection.HcTrain.SeatSelection[0].Facility;
                            }
                            NADtilReservation nadtilReservation = null;
                            NADtilSection nadtilSection = null;
                            if (dtaNadtil.Reservations != null)
                            {
                                // The ticket-detail reservation must match both the store's
                                // current KiboNo and this route's OfukuKbn.
                                nadtilReservation = dtaNadtil.Reservations.Where(i => i.KiboNo == dtaNadtil.KiboNo && i.OfukuKbn == route.OfukuKbn).FirstOrDefault();
                            }
                            if (nadtilReservation != null && nadtilReservation.Sections != null)
                            {
                                nadtilSection = nadtilReservation.Sections.Where(i => i.RosenNo == section.RosenNo).FirstOrDefault();
                            }
                            RSRsltHcTrain rsRsltHcTrain = null;
                            if (route.HcTrain != null)
                            {
                                // A result train matches only when both its start and end route
                                // numbers equal this section's, so a train spanning several
                                // sections gives no seats here.
                                rsRsltHcTrain = route.HcTrain.Where(item => item.RosenNoS == section.RosenNo && item.RosenNoE == section.RosenNo).FirstOrDefault();
                            }

                            Section ret = new Section();
                            //路線情報番号
                            ret.RosenNo = section.RosenNo;
                            //電車種別
                            ret.TrainIcon = GetTrainType(dtaScrStt, rsRuteExTicket, nadtilSection);
                            //列車名
                            ret.TrainMei = section.RosenTrainName;
                            //出発駅
                            ret.DepartEki = section.DepartEki;
                            //到着駅
                            ret.ArrivalEki = section.ArrivalEki;
                            //利用日時
                            ret.DateTimeOfUse = section.DepartYYMMDD + section.DepartTHHMM + START_KBN_0;
                            //到着日時
                            //①出発時刻＞到着時刻の場合は到着の年月日に＋１する
                            //出発時刻＜＝到着時刻の場合は到着の年月日はそのまま使用する。
                            if (Functions.ToInt(section.DepartTHHMM) > Functions.ToInt(section.ArrivalTHHMM))
                            {
                                // Times are compared as integers. For example, departure 2330 and
                                // arrival 0015 give 2330 > 15, so the arrival date is the
                                // departure date plus one day. Equal times keep the departure
                                // date. At most one day is added.
                                ret.DateTimeOfArrival = Functions.StringToDateTime(section.DepartYYMMDD).AddDays(1).ToString("yyyyMMdd") + section.ArrivalTHHMM + START_KBN_0;
                            }
                            else
                            {
                                // Arrival at or after departure keeps the departure's date string
                                // unchanged.
                                ret.DateTimeOfArrival = section.DepartYYMMDD + section.ArrivalTHHMM + START_KBN_0;
                            }
                            //列車情報構造体配列
                            ret.Train = new Train();
                            //設備情報
                            ret.Facility = new Facility();
                            // The branches are tested in order. JoshahenkoKbn "2" always reaches
                            // the third branch. BusinessKbn "3" reaches it only when neither of
                            // the first two matches. If no branch matches, Train and Facility stay
                            // as the empty objects just created.
                            if (dtaScrStt.ReservationKbn == "0" && dtaScrStt.JoshahenkoKbn != "2")
                            {
                                if (rsRuteSection != null && rsRuteSection.HcTrain != null && rsRuteSection.HcTrain.Train != null)
                                {
                                    //列車番号
                                    ret.Train.TrainNo = rsRuteSection.HcTrain.Train.TrainNo;
                                }
                                //設備情報
                                if (rsRuteFacility != null)
                                {
                                    // This branch copies GcSkbt from the route-search facility.
                                    // The ReservationKbn "3" branch takes it from a different
                                    // store.
                                    ret.Facility.SetsubiSbt = rsRuteFacility.SetsubiSbt;
                                    ret.Facility.KinKitu = rsRuteFacility.Kinkitu;
                                    ret.Facility.GoshaSkbt = rsRuteFacility.GoshaSkbt;
                                    ret.Facility.KosituFutai = rsRuteFacility.KosituFutai;
                                    ret.Facility.GcSkbt = rsRuteFacility.GcSkbt;
                                }
                            }
                            else if (dtaScrStt.ReservationKbn == "3" && dtaScrStt.JoshahenkoKbn != "2")
                            {
                                // This branch takes the route's first result train regardless of
                                // section, so every section of the route gets the same train
                                // number and facility.
                                RSRsltHcTrain? hcTrain = route.HcTrain?.ToList().FirstOrDefault();
                                //列車情報構造体配列
                                if (hcTrain != null)
                                {
                                    // TrainNo is left unset when the train record is missing.
                                    if (hcTrain.Train != null)
                                    {
                                        // A null or non-numeric TrainNo gives 0, as in the
                                        // favourite store.
                                        ret.Train.TrainNo = hcTrain.Train.TrainNo.ToInt();
                                    }
                                    //設備情報
                                    if (hcTrain.Facility != null)
                                    {
                                        // GcSkbt is not copied from hcTrain here; it is set from
                                        // the change-result store below.
                                        ret.Facility.SetsubiSbt = hcTrain.Facility.SetsubiSbt;
                                        ret.Facility.KinKitu = hcTrain.Facility.Kinkitu;
                                        ret.Facility.GoshaSkbt = hcTrain.Facility.GoshaSkbt;
                                        ret.Facility.KosituFutai = hcTrain.Facility.KosituFutai;
                                    }
                                }
                                // KoteiTaniInfo, SectionInfo and StrainInfoArray are dereferenced
                                // directly, so this branch needs them present. Only an empty array
                                // is tolerated, and it leaves GcSkbt null.
                                DtaSokiRsChgRst sokiRsChgRst = localDataStore.GetDataStore<DtaSokiRsChgRst>();
                                var strainInfoArray = sokiRsChgRst.KoteiTaniInfo.SectionInfo.StrainInfoArray.ToList().FirstOrDefault();
                                ret.Facility.GcSkbt = strainInfoArray?.GcsKbt;
                            }
                            else if (dtaScrStt.JoshahenkoKbn == "2" || dtaScrStt.BusinessKbn == "3")
                            {
                                // Train number and facility come from the ticket-detail section
                                // matched above. If no section matched, both stay empty.
                                if (nadtilSection != null && nadtilSection.Train != null)
                                {
                                    //列車番号
                                    ret.Train.TrainNo = nadtilSection.Train.TrainNo;
                                }
                                //設備情報
                                if (nadtilSection != null && nadtilSection.Facility != null)
                                {
                                    ret.Facility.SetsubiSbt = nadtilSection.Facility.SetsubiSbt;
                                    ret.Facility.KinKitu = nadtilSection.Facility.KinKitu;
                                    ret.Facility.GoshaSkbt = nadtilSection.Facility.GoshaSkbt;
                                    ret.Facility.KosituFutai = nadtilSection.Facility.KosituFutai;
                                    ret.Facility.GcSkbt = nadtilSection.Facility.GcSkbt;
                                }
                            }
                            // ZoHyoji and Seats are set only when the matching result train exists
                            // and has Seats; otherwise both are left unset.
                            if (rsRsltHcTrain != null)
                            {
                                if (rsRsltHcTrain.Seats != null)
                                {
                                    ret.ZoHyoji = rsRsltHcTrain.ZoHyoji;
                                    List<Seat> seatsList = new List<Seat>();
                                    // Each block row expands into as many Seat entries as it has
                                    // non-empty columns, from zero up to six, in order A to F. For
                                    // example, a row with only ZasekiA and ZasekiC set gives two
                                    // seats with Retsu "A" and "C". Both share the train's GsNo
                                    // and the row's BlockNo. Only the column's presence is used,
                                    // not its content.
                                    foreach (var seat in rsRsltHcTrain.Seats)
                                    {
                                        if (!string.IsNullOrEmpty(seat.ZasekiA))
                                        {
                                            seatsList.Add(new Seat()
                                            {
                                                GsNo = rsRsltHcTrain.GsNo,
                                                BlockNo = seat.BlockNo,
                                                Retsu = "A",
                                            });
                                        }
                                        if (!string.IsNullOrEmpty(seat.ZasekiB))
                                        {
                                            seatsList.Add(new Seat()
                                            {
                                                GsNo = rsRsltHcTrain.GsNo,
                                                BlockNo = seat.BlockNo,
                                                Retsu = "B",
                                            });
                                        }
                                        if (!string.IsNullOrEmpty(seat.ZasekiC))
                                        {
                                            seatsList.Add(new Seat()
                                            {
                                                GsNo = rsRsltHcTrain.GsNo,
                                                BlockNo = seat.BlockNo,
                                                Retsu = "C",
                                            });
                                        }
                                        if (!string.IsNullOrEmpty(seat.ZasekiD))
                                        {
                                            seatsList.Add(new Seat()
                                            {
                                                GsNo = rsRsltHcTrain.GsNo,
                                                BlockNo = seat.BlockNo,
                                                Retsu = "D",
                                            });
                                        }
                                        if (!string.IsNullOrEmpty(seat.ZasekiE))
                                        {
                                            seatsList.Add(new Seat()
                                            {
                                                GsNo = rsRsltHcTrain.GsNo,
                                                BlockNo = seat.BlockNo,
                                                Retsu = "E",
                                            });
                                        }
                                        if (!string.IsNullOrEmpty(seat.ZasekiF))
                                        {
                                            seatsList.Add(new Seat()
                                            {
                                                GsNo = rsRsltHcTrain.GsNo,
                                                BlockNo = seat.BlockNo,
                                                Retsu = "F",
                                            });
                                        }
                                    }
                                    // The array keeps the row order, then the column order within
                                    // each row.
                                    ret.Seats = seatsList.ToArray();
                                }
                            }
                            // Every result section is added, even when no other store matched it,
                            // so section counts follow the reservation result.
                            sectionsList.Add(ret);
                        }
                        reservation.Sections = sectionsList.ToArray();
                    }
                    reservationsList.Add(reservation);
                }
                // Assigned only inside the RouteInfos check, so a result without routes leaves the
                // earlier Reservations in place.
                dtuComown.Reservations = reservationsList.ToArray();
            }
            // The store is written back on every call, including when only YoyakuNo, or nothing at
            // all, changed.
            localDataStore.SetDataStore(dtuComown);
        }
        /// <summary>
        /// 車両種別の特定
        /// </summary>
        /// <param name="dtaScrStt"></param>
        /// <param name="rSRuteExTicket"></param>
        /// <param name="nADtilSection"></param>
        /// <returns></returns>
        private string GetTrainType(DtaScrStt dtaScrStt, RSRuteExTicket? rSRuteExTicket, NADtilSection? nADtilSection)
        {
            // The payment-detail store is read on every call but used only in the ReservationKbn
            // "3" branch.
            DtaPYDtil dtaPYDtil = localDataStore.GetDataStore<DtaPYDtil>();
            // 発行区分 2 の場合： 指定券 
            if (dtaScrStt.ReservationKbn == "0" && dtaScrStt.JoshahenkoKbn != "2")
            {
                // HakkenKbn "2" gives icon "1" and "3" gives "2". A missing ticket or any other
                // value falls through to the empty string.
                if (rSRuteExTicket != null && rSRuteExTicket.HakkenKbn == "2")
                {
                    return "1";
                }
                else if (rSRuteExTicket != null && rSRuteExTicket.HakkenKbn == "3")
                {
                    return "2";
                }
            }
            else if (dtaScrStt.ReservationKbn == "3" && dtaScrStt.JoshahenkoKbn != "2")
            {
                // TrainGroupNo "1" to "6" gives icon "1" and "7" gives "2". A null AdditionalInfo
                // or any other group falls through to the empty string.
                switch (dtaPYDtil.AdditionalInfo?.TrainGroupNo)
                {
                    case "1":
                    case "2":
                    case "3":
                    case "4":
                    case "5":
                    case "6":
                        return "1";
                    case "7":
                        return "2";
                }
            }
            else if (dtaScrStt.JoshahenkoKbn == "2" || dtaScrStt.BusinessKbn == "3")
            {
                // The ticket-detail section's TrainIcon is returned as stored, without mapping. If
                // no section matched, the method falls through to the empty string.
                if (nADtilSection != null)
                    return nADtilSection.TrainIcon;
            }
            // The empty string is the result whenever no branch or case above returned a value.
            return string.Empty;
        }
    }
}
