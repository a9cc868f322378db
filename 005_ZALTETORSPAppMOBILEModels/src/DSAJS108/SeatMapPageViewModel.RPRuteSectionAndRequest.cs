/*
 * Builds the route-section part of a seat reservation request from screen state held in
 * localDataStore, and records an operation-log entry for this seat-map screen. SetRPRuteSection
 * takes its data from one of two sources, chosen by IsChangeSeat: the selected item section for a
 * new booking, or the first section of an existing reservation for a seat change. It fills train,
 * frame, fare and seat fields, and builds the seat list from the shared selected collection
 * through IsSelectedSeat. SetDtcIfdata writes an OperationLog into DtcIfdata. For the decide
 * button it asks GetNextScreenNameForNextDecideButton which screen follows, based on operation
 * mode, change kind, section position and ticket type. Most input comes from stores rather than
 * parameters, so those stores must be filled before these methods run.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.ONPRE.Common.API;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using System;
using System.Collections.Generic;
using System.Linq;
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108
{
    public partial class SeatMapPageViewModel : BusinessViewModel
    {
        #region PrivateMethods
        /// <summary>
        /// RPRuteSectionにデータセット
        /// </summary>
        /// <param name="itemsSection">DtaIQStmpの明細アイテム</param>
        /// <returns>RPRuteSection</returns>
        private RPRuteSection SetRPRuteSection(ItemsSection itemsSection = null)
        {
            DtaIQStmp dtaIQStmp = localDataStore.GetDataStore<DtaIQStmp>();
            DtaNAHtry dtaNAHtry = localDataStore.GetDataStore<DtaNAHtry>();
            DtaRPRute dtaRPRute = localDataStore.GetDataStore<DtaRPRute>();
            RPRuteSection rpRuteSection = new RPRuteSection();
            // iqStmpTrain stays null when the stamp data has no trains. Every later copy of
            // Kinkitu, GoshaSkbt and Kositufutai checks for null first, so in that case those
            // facility fields stay unset in both branches.
            IQStmpTrain iqStmpTrain = null;
            if (dtaIQStmp.Trains != null && dtaIQStmp.Trains.Length > 0)
            {
                iqStmpTrain = localDataStore.GetDataStore<DtaIQStmp>().Trains[0];
            }
            //席変更以外の場合
            if (!IsChangeSeat())
            {
                // Callers may pass the section explicitly; when they pass nothing, it is fetched
                // from GetDtaItemsSection.
                if (itemsSection == null)
                {
                    itemsSection = GetDtaItemsSection();
                }
                // DateTimeOfUse must hold at least 12 characters. For a 12-character value,
                // indices 0 to 7 become Jousya and indices 8 to 11 become DepartTHHMM. A shorter
                // string makes Substring throw ArgumentOutOfRangeException.
                rpRuteSection.Jousya = itemsSection.DateTimeOfUse.Substring(0, 8);
                rpRuteSection.DepartTHHMM = itemsSection.DateTimeOfUse.Substring(8, 4);
                // Only the four characters from index 8 of the arrival value are taken, so its
                // leading eight characters are not carried into the section.
                rpRuteSection.ArrivalTHHMM = itemsSection.DateTimeOfArrival.Substring(8, 4);
                rpRuteSection.JekiCd = itemsSection.JEkkiCd;
                rpRuteSection.KekiCd = itemsSection.KEkiCd;
                rpRuteSection.FromStationName = itemsSection.DepartEkiName;
                rpRuteSection.ToStationName = itemsSection.ArriveEkiName;
                rpRuteSection.RequiredTMM = itemsSection.TimeRequired;
                // EkTei comes from SalesKm of the first path in the route-search result; when that
                // path is null, EkTei keeps its default.
                if (localDataStore.GetDataStore<DtaOBRslt>().Obrslt.Paths[0] != null)
                {
                    rpRuteSection.EkTei = localDataStore.GetDataStore<DtaOBRslt>().Obrslt.Paths[0].SalesKm;
                }
                // HcTrain and its Train are always created in this branch, so the later
                // assignments into HcTrain need no null check.
                rpRuteSection.HcTrain = new RPRuteHcTrain();
                rpRuteSection.HcTrain.Train = new RPRuteTrain();
                rpRuteSection.HcTrain.Train.Joge = itemsSection.Joge;
                rpRuteSection.HcTrain.Train.TrainName = itemsSection.TrainName;
                // A missing train number is sent as 0 rather than null.
                rpRuteSection.HcTrain.Train.TrainNo = itemsSection.TrainNo == null ? 0 : (int)itemsSection.TrainNo;
                rpRuteSection.HcTrain.Train.TrainSbtName = itemsSection.TarainSbtName;
                rpRuteSection.HcTrain.Train.LtrainName = itemsSection.RosenTrainName;
                // Only the first facility and its first frame feed the request; any other
                // facilities or frames in itemsSection are ignored.
                if (itemsSection.Facilities != null && itemsSection.Facilities.Count() > 0 && itemsSection.Facilities[0] != null)
                {
                    // Frame is created only when the first facility has a first frame; otherwise
                    // HcTrain.Frame stays null.
                    if (itemsSection.Facilities[0].Wakus != null && itemsSection.Facilities[0].Wakus.Count() > 0 && itemsSection.Facilities[0].Wakus[0] != null)
                    {
                        rpRuteSection.HcTrain.Frame = new RPRuteFrame();
                        rpRuteSection.HcTrain.Frame.WkSyu = itemsSection.Facilities[0].Wakus[0].WkShu;
                        rpRuteSection.HcTrain.Frame.WakuNo = itemsSection.Facilities[0].Wakus[0].WakuNo;
                    }
                    // Zohyoji from the first seat map is sent only when all of these hold: seat
                    // maps are loaded, the facility is not ITEMS_SESHUBETU_FREE, and at least one
                    // seat is selected.
                    if (localDataStore.GetDataStore<DtaSTMap>().SeatMaps != null &&
                    localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length > 0 && itemsSection.Facilities[0].SeShubetu != ITEMS_SESHUBETU_FREE && selected != null && selected.Count > 0)
                    {
                        rpRuteSection.HcTrain.Zohyoji = localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].Zohyoji;
                    }

                    if (itemsSection.Facilities != null && itemsSection.Facilities.Length > 0)
                    {
                        // SeatRequest is built when the facility is ITEMS_SESHUBETU_FREE or
                        // auto-select is checked. The condition of the next block is the exact
                        // negation, so exactly one of SeatRequest or SeatSelection is filled for a
                        // section with facilities.
                        if (itemsSection.Facilities[0].SeShubetu == ITEMS_SESHUBETU_FREE || EntScreenData.IsCheckedAutoSelect)
                        {
                            // SeatRequest carries only a facility description and no seat
                            // positions.
                            rpRuteSection.HcTrain.SeatRequest = new RPRuteSeatRequest();
                            rpRuteSection.HcTrain.SeatRequest.Facility = new RPRuteFacility();
                            rpRuteSection.HcTrain.SeatRequest.Facility.SetsubiSbt = itemsSection.Facilities[0].SeShubetu;
                            if (iqStmpTrain != null)
                            {
                                rpRuteSection.HcTrain.SeatRequest.Facility.Kinkitu = iqStmpTrain.Kinkitu;
                                rpRuteSection.HcTrain.SeatRequest.Facility.GoshaSkbt = iqStmpTrain.GoshaSkbt;
                                rpRuteSection.HcTrain.SeatRequest.Facility.Kositufutai = iqStmpTrain.Kositufutai;
                            }
                            rpRuteSection.HcTrain.SeatRequest.Facility.GcSkbt = itemsSection.Facilities[0].GcSkbt;
                        }
                    }
                    // Explicit selection: one RPRuteSeatSelection is added per entry in selected,
                    // in the same order.
                    if (itemsSection.Facilities != null &&
                    itemsSection.Facilities.Length > 0 && itemsSection.Facilities[0].SeShubetu != ITEMS_SESHUBETU_FREE && !EntScreenData.IsCheckedAutoSelect)
                    {
                        // The empty array is only a placeholder; it is replaced after the loop.
                        rpRuteSection.HcTrain.SeatSelection = new RPRuteSeatSelection[] { };
                        List<RPRuteSeatSelection> seatSelectionList = new List<RPRuteSeatSelection>();

                        // Each index i is passed to IsSelectedSeat with each seat letter from A to
                        // F, giving six flags for that entry's block.
                        for (int i = 0; i < selected.Count; i++)
                        {
                            // A new RPRuteFacility is built per entry, so entries do not share a
                            // facility instance even though their values are the same.
                            RPRuteFacility facility = new RPRuteFacility();
                            facility.SetsubiSbt = itemsSection.Facilities[0].SeShubetu;
                            if (iqStmpTrain != null)
                            {
                                facility.Kinkitu = iqStmpTrain.Kinkitu;
                                facility.GoshaSkbt = iqStmpTrain.GoshaSkbt;
                                facility.Kositufutai = iqStmpTrain.Kositufutai;
                            }
                            facility.GcSkbt = itemsSection.Facilities[0].GcSkbt;
                            // goshaNo falls back to 0 when no seat map is loaded; the seat-change
                            // branch uses null instead.
                            int goshaNo = 0;
                            if (localDataStore.GetDataStore<DtaSTMap>().SeatMaps != null && localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length > 0)
                            {
                                goshaNo = localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].GoshaNo;
                            }
                            // Tuban is fixed at 1 for every entry, and car number and facility
                            // values are the same across entries; only BlockNo and the six seat
                            // flags vary with i.
                            seatSelectionList.Add(new RPRuteSeatSelection()
                            {
                                Tuban = 1,
                                GoshaNoShitei = goshaNo,
                                Facility = facility,
                                BlockNo = selected[i].nBlock,
                                ASeki = IsSelectedSeat(i, "A"),
                                BSeki = IsSelectedSeat(i, "B"),
                                CSeki = IsSelectedSeat(i, "C"),
                                DSeki = IsSelectedSeat(i, "D"),
                                ESeki = IsSelectedSeat(i, "E"),
                                FSeki = IsSelectedSeat(i, "F")
                            });
                        }
                        // An empty selection leaves SeatSelection null rather than an empty array.
                        rpRuteSection.HcTrain.SeatSelection = seatSelectionList.Count > 0 ? seatSelectionList.ToArray() : null;
                    }
                }

                // Fare and issuing fields come from the first express ticket and its first
                // facility only. If that facility is absent those fields stay unset, but Noritugi
                // is still filled whenever a first ticket exists.
                if (GetDtaItems().ExTickets != null &&
                   GetDtaItems().ExTickets.Count() > 0 && GetDtaItems().ExTickets[0] != null)
                {
                    if (GetDtaItems().ExTickets[0].ExFacilities != null &&
                            GetDtaItems().ExTickets[0].ExFacilities.Count() > 0 && GetDtaItems().ExTickets[0].ExFacilities[0] != null)
                    {
                        // SksEtlFlg alone chooses the issuing method: set gives
                        // BULLET_TRAIN_E_TICKET and clear gives CONVENTIONAL_EXPRESS_TICKETLESS,
                        // so this field is always set when the block is reached.
                        if (GetDtaItems().ExTickets[0].ExFacilities[0].SksEtlFlg)
                        {
                            rpRuteSection.HcTrain.Hakkenhoshiki = BULLET_TRAIN_E_TICKET;
                        }
                        else
                        {
                            rpRuteSection.HcTrain.Hakkenhoshiki = CONVENTIONAL_EXPRESS_TICKETLESS;
                        }
                        rpRuteSection.HcTrain.RyoWbSbt = GetDtaItems().ExTickets[0].ExFacilities[0].RyoWbSbt;
                        rpRuteSection.HcTrain.RyoKiwariKbn = GetDtaItems().ExTickets[0].ExFacilities[0].RyoKiwariKbn;
                        rpRuteSection.HcTrain.RyoKikakuCd = GetDtaItems().ExTickets[0].ExFacilities[0].RyoKikakuCd;
                        // Only OTOKYUSYOKBN_MIDDLE and OTOKYUSYOKBN_ZIPANGU are passed through;
                        // every other value, including null, is sent as "0".
                        if (GetDtaItems().ExTickets[0].ExFacilities[0].OtokyuSyoKbn == OTOKYUSYOKBN_MIDDLE || GetDtaItems().ExTickets[0].ExFacilities[0].OtokyuSyoKbn == OTOKYUSYOKBN_ZIPANGU)
                        {
                            rpRuteSection.HcTrain.OtokyuSyoKbn = GetDtaItems().ExTickets[0].ExFacilities[0].OtokyuSyoKbn;
                        }
                        else
                        {
                            rpRuteSection.HcTrain.OtokyuSyoKbn = "0";
                        }
                        rpRuteSection.HcTrain.Kiwarihyoji = GetDtaItems().ExTickets[0].ExFacilities[0].Kiwarihyoji;
                        rpRuteSection.HcTrain.KiwariWamei = GetDtaItems().ExTickets[0].ExFacilities[0].KiwariWamei;
                    }
                    // A null Noritsugi is sent as "0"; any non-null value is copied as it is.
                    if (GetDtaItems().ExTickets[0].Noritsugi == null)
                    {
                        rpRuteSection.HcTrain.Noritugi = "0";
                    }
                    else
                    {
                        rpRuteSection.HcTrain.Noritugi = GetDtaItems().ExTickets[0].Noritsugi;
                    }
                }
            }
            //席変更の場合
            else
            {
                // Seat change: the data comes from the existing reservation returned by
                // GetNADtilReservation instead of an item section, and only its first section is
                // used.
                DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
                NADtilReservation nadtilReservation = GetNADtilReservation();
                // If the reservation has no first section, nothing is filled and the method
                // returns an empty RPRuteSection.
                if (nadtilReservation.Sections != null &&
                    nadtilReservation.Sections.Count() > 0 && nadtilReservation.Sections[0] != null)
                {
                    rpRuteSection.Jousya = nadtilReservation.Sections[0].DateTimeOfUse.Substring(0, 8);
                    rpRuteSection.DepartTHHMM = nadtilReservation.Sections[0].DateTimeOfUse.Substring(8, 4);
                    rpRuteSection.ArrivalTHHMM = nadtilReservation.Sections[0].DateTimeOfArrival.Substring(8, 4);
                    rpRuteSection.JekiCd = nadtilReservation.Sections[0].JekiCd;
                    rpRuteSection.KekiCd = nadtilReservation.Sections[0].KekiCd;
                    rpRuteSection.FromStationName = nadtilReservation.Sections[0].DepartEki;
                    rpRuteSection.ToStationName = nadtilReservation.Sections[0].ArrivalEki;
                    // Nullable reservation totals default to 0 here. The booking branch instead
                    // copies TimeRequired directly and takes EkTei from the route search.
                    rpRuteSection.RequiredTMM = nadtilReservation.TimeRequired == null ? 0 : (int)nadtilReservation.TimeRequired;
                    rpRuteSection.EkTei = nadtilReservation.EkTei == null ? 0 : (int)nadtilReservation.EkTei;
                    rpRuteSection.HcTrain = new RPRuteHcTrain();
                    rpRuteSection.HcTrain.Train = new RPRuteTrain();
                    rpRuteSection.HcTrain.Train.Joge = nadtilReservation.Sections[0].Train.Joge;
                    rpRuteSection.HcTrain.Train.TrainName = nadtilReservation.Sections[0].Train.TrainName;
                    rpRuteSection.HcTrain.Train.TrainNo = nadtilReservation.Sections[0].Train.TrainNo;
                    rpRuteSection.HcTrain.Train.TrainSbtName = nadtilReservation.Sections[0].ReshaSbtKanji;
                    rpRuteSection.HcTrain.Train.LtrainName = nadtilReservation.Sections[0].TrainMei;
                    // Unlike the booking branch, Frame is always created here; its two fields are
                    // null when the section has no Frame.
                    rpRuteSection.HcTrain.Frame = new RPRuteFrame();
                    rpRuteSection.HcTrain.Frame.WkSyu = nadtilReservation.Sections[0].Frame != null ? nadtilReservation.Sections[0].Frame.WkSyu : null;
                    rpRuteSection.HcTrain.Frame.WakuNo = nadtilReservation.Sections[0].Frame == null ? null : nadtilReservation.Sections[0].Frame.WakuNo;
                    // Zohyoji is sent when all of these hold: the section has a Facility, its
                    // SetsubiSbt is not "9", and at least one seat is selected.
                    if (nadtilReservation.Sections[0].Facility != null && nadtilReservation.Sections[0].Facility.SetsubiSbt != "9" && selected != null && selected.Count > 0)
                    {
                        rpRuteSection.HcTrain.Zohyoji = nadtilReservation.Sections[0].ZoHyoji;
                    }
                    DtaRLInfo dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();
                    // The PNR comes from the first receipt and is null when there are none; the
                    // lookup below then matches only reservations whose PnrRef is also null.
                    string strPNR = dtaRLInfo.ReceiptInfo != null && dtaRLInfo.ReceiptInfo.Length > 0 ? dtaRLInfo.ReceiptInfo[0].PnrReference : null;
                    if (dtaNAHtry.Reservations != null)
                    {
                        // FirstOrDefault returns null when no reservation has this PNR; then
                        // neither flag is read and Hakkenhoshiki stays unset.
                        Reservation reservationInfo = dtaNAHtry.Reservations.Where(res => res.PnrRef == strPNR).FirstOrDefault();
                        // The two flags are tested one after the other. If both are set, ZrsTlFlg
                        // is checked last, so CONVENTIONAL_EXPRESS_TICKETLESS is the value that
                        // stays.
                        if (reservationInfo != null && reservationInfo.SksEtlFlg)
                        {
                            rpRuteSection.HcTrain.Hakkenhoshiki = BULLET_TRAIN_E_TICKET;
                        }
                        if (reservationInfo != null && reservationInfo.ZrsTlFlg)
                        {
                            rpRuteSection.HcTrain.Hakkenhoshiki = CONVENTIONAL_EXPRESS_TICKETLESS;
                        }
                    }
                    rpRuteSection.HcTrain.RyoWbSbt = nadtilReservation.Sections[0].RyoukinWaribiki;
                    // Tokudane is mapped to RyoKiwariKbn: "2" becomes "1", "4" stays "4", "1"
                    // becomes "3", and any other value, including null, gives null.
                    switch (nadtilReservation.Sections[0].Tokudane)
                    {
                        case "2":
                            rpRuteSection.HcTrain.RyoKiwariKbn = "1";
                            break;
                        case "4":
                            rpRuteSection.HcTrain.RyoKiwariKbn = "4";
                            break;
                        case "1":
                            rpRuteSection.HcTrain.RyoKiwariKbn = "3";
                            break;
                        default:
                            rpRuteSection.HcTrain.RyoKiwariKbn = null;
                            break;
                    }
                    rpRuteSection.HcTrain.RyoKikakuCd = nadtilReservation.Sections[0].RyoukinKikakucd;
                    // The value is read from Payments[0], and is null when there are no payments.
                    rpRuteSection.HcTrain.OtokyuSyoKbn = dtaNadtil.Payments != null && dtaNadtil.Payments.Length > 0 ? dtaNadtil.Payments[0].OtokyusyoFlg : null;
                    // Without a Facility on the section, neither SeatRequest nor SeatSelection is
                    // filled.
                    if (nadtilReservation.Sections[0].Facility != null)
                    {
                        // SetsubiSbt "9" selects the SeatRequest path. Unlike the booking branch,
                        // auto-select is not consulted here.
                        if (nadtilReservation.Sections[0].Facility.SetsubiSbt == "9")
                        {
                            rpRuteSection.HcTrain.SeatRequest = new RPRuteSeatRequest();
                            rpRuteSection.HcTrain.SeatRequest.Facility = new RPRuteFacility();
                            rpRuteSection.HcTrain.SeatRequest.Facility.SetsubiSbt = nadtilReservation.Sections[0].Facility.SetsubiSbt;
                            if (iqStmpTrain != null)
                            {
                                rpRuteSection.HcTrain.SeatRequest.Facility.Kinkitu = iqStmpTrain.Kinkitu;
                                rpRuteSection.HcTrain.SeatRequest.Facility.GoshaSkbt = iqStmpTrain.GoshaSkbt;
                                rpRuteSection.HcTrain.SeatRequest.Facility.Kositufutai = iqStmpTrain.Kositufutai;
                            }
                            rpRuteSection.HcTrain.SeatRequest.Facility.GcSkbt = nadtilReservation.Sections[0].Facility.GcSkbt;
                        }
                        else
                        {
                            rpRuteSection.HcTrain.SeatSelection = new RPRuteSeatSelection[] { };
                            List<RPRuteSeatSelection> seatSelectionList = new List<RPRuteSeatSelection>();
                            for (int i = 0; i < selected.Count; i++)
                            {
                                RPRuteFacility facility = new RPRuteFacility();
                                facility.SetsubiSbt = nadtilReservation.Sections[0].Facility.SetsubiSbt;
                                if (iqStmpTrain != null)
                                {
                                    facility.Kinkitu = iqStmpTrain.Kinkitu;
                                    facility.GoshaSkbt = iqStmpTrain.GoshaSkbt;
                                    facility.Kositufutai = iqStmpTrain.Kositufutai;
                                }
                                facility.GcSkbt = nadtilReservation.Sections[0].Facility.GcSkbt;
                                // goshaNo stays null, not 0, when no seat map is loaded.
                                int? goshaNo = null;
                                if (localDataStore.GetDataStore<DtaSTMap>().SeatMaps != null &&
                                    localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length > 0)
                                {
                                    goshaNo = localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].GoshaNo;
                                }
                                seatSelectionList.Add(new RPRuteSeatSelection()
                                {
                                    Tuban = 1,
                                    GoshaNoShitei = goshaNo,
                                    Facility = facility,
                                    BlockNo = selected[i].nBlock,
                                    ASeki = IsSelectedSeat(i, "A"),
                                    BSeki = IsSelectedSeat(i, "B"),
                                    CSeki = IsSelectedSeat(i, "C"),
                                    DSeki = IsSelectedSeat(i, "D"),
                                    ESeki = IsSelectedSeat(i, "E"),
                                    FSeki = IsSelectedSeat(i, "F")
                                });
                            }
                            rpRuteSection.HcTrain.SeatSelection = seatSelectionList.Count > 0 ? seatSelectionList.ToArray() : null;
                        }
                    }
                }
            }
            // The returned object is never null, even when no source data was found; fields that
            // had no source keep their defaults.
            return rpRuteSection;
        }
        /// <summary>
        /// 操作ログ用データセット
        /// </summary>
        private void SetDtcIfdata(string aEventIndex, bool isRedisplay)
        {

            // The existing DtcIfdata store is loaded so that only its OperationLog is replaced
            // before it is written back.
            DtcIfdata dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();
            OperationLog operationLog = new OperationLog();
            if (operationLog != null)
            {
                // Local time with millisecond precision, as year/month/day
                // hour:minute:second.milliseconds.
                operationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
                // On a redisplay, the previous screen is recorded as this screen itself; otherwise
                // it is the screen stored as TransitionParent.
                if (!isRedisplay)
                {
                    operationLog.PrevScreenName = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;
                }
                else
                {
                    operationLog.PrevScreenName = gCommonConst.SCREEN_ID_DSAJS108;
                }

                operationLog.ScreenName = gCommonConst.SCREEN_ID_DSAJS108;
                // aEventIndex picks the next screen, operation name and Param01. A value that
                // matches none of the three constants leaves all three unset, while the other
                // parameters are still filled.
                if (aEventIndex == OPE_LOG_BUTTON_UPDATE)
                {
                    operationLog.NextScreenName = gCommonConst.SCREEN_ID_DSAJS108;
                    operationLog.OperationName = OPE_LOG_BUTTON_UPDATE;
                    operationLog.Param01 = LOG_PARA01_UPDATE;
                }
                else if (aEventIndex == OPE_LOG_BUTTON_CHANGE_TRAIN)
                {
                    operationLog.NextScreenName = gCommonConst.SCREEN_ID_DSAJS109;
                    operationLog.OperationName = OPE_LOG_BUTTON_CHANGE_TRAIN;
                    operationLog.Param01 = LOG_PARA01_CHANGE_TRAIN;
                }
                else if (aEventIndex == OPE_LOG_BUTTON_DECIDE)
                {
                    // An early reservation always goes to DSAJS112; every other reservation kind
                    // is routed by GetNextScreenNameForNextDecideButton.
                    if (localDataStore.GetDataStore<DtaScrStt>().ReservationKbn ==
                        EnumProccessor.EnumToString<eReservationKbn>(eReservationKbn.EarlyReservation))
                    {
                        operationLog.NextScreenName = gCommonConst.SCREEN_ID_DSAJS112;
                    }
                    else
                    {
                        operationLog.NextScreenName = GetNextScreenNameForNextDecideButton();
                    }
                    operationLog.OperationName = OPE_LOG_BUTTON_DECIDE;
                    // Param01 records which label the decide button showed; text that matches
                    // neither constant leaves Param01 unset.
                    if (EntScreenData.strNextOrDecisionButtonText == LOG_PARA01_NEXT_TRAIN)
                    {

                        operationLog.Param01 = LOG_PARA01_NEXT_TRAIN;
                    }
                    else if (EntScreenData.strNextOrDecisionButtonText == LOG_PARA01_DECIDE)
                    {
                        operationLog.Param01 = LOG_PARA01_DECIDE;
                    }

                }
                // Param02 to Param06 copy screen-state values as stored, so null entries are
                // logged as null.
                operationLog.Param02 = localDataStore.GetDataStore<DtaScrStt>().OperationMode;
                operationLog.Param03 = localDataStore.GetDataStore<DtaScrStt>().ReservationKbn;
                operationLog.Param04 = localDataStore.GetDataStore<DtaScrStt>().BusinessKbn;
                operationLog.Param05 = localDataStore.GetDataStore<DtaScrStt>().OrderHope;
                operationLog.Param06 = localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn;
                operationLog.Param07 = EntScreenData.strRouteTrainName;
                // GsNo is turned into text with ToString before it is logged.
                operationLog.Param08 = EntScreenData.GsNo.ToString();
                // Param09 is written only when the auto-select option is visible, as "true" or
                // "false" in lower case.
                if (EntScreenData.IsVisbleAutoSelect)
                {
                    operationLog.Param09 = EntScreenData.IsCheckedAutoSelect.ToString().ToLower();
                }
                // Seats are logged only for manual selection, that is, when neither auto-select
                // nor unchanged-seat is checked.
                if (!EntScreenData.IsCheckedAutoSelect && !EntScreenData.IsCheckedUnchangeSeat)
                {
                    // Each of Param10 to Param15 holds one selected seat as block number followed
                    // by seat letter, so block 3 with seat "A" gives "3A". Slots beyond the
                    // selection count are null, and a seventh or later seat is not logged.
                    operationLog.Param10 = selected.Count > 0 ? selected[0].nBlock + selected[0].strSeki : null;
                    operationLog.Param11 = selected.Count > 1 ? selected[1].nBlock + selected[1].strSeki : null;
                    operationLog.Param12 = selected.Count > 2 ? selected[2].nBlock + selected[2].strSeki : null;
                    operationLog.Param13 = selected.Count > 3 ? selected[3].nBlock + selected[3].strSeki : null;
                    operationLog.Param14 = selected.Count > 4 ? selected[4].nBlock + selected[4].strSeki : null;
                    operationLog.Param15 = selected.Count > 5 ? selected[5].nBlock + selected[5].strSeki : null;

                }
                // 保存
                dtcIfdata.OperationLog = operationLog;
                // Writing the store back makes the new log available to later readers of
                // DtcIfdata.
                localDataStore.SetDataStore<DtcIfdata>(dtcIfdata);

            }
        }
        /// <summary>
        /// Returns the screen that follows the decide or next button. DSAJS108 is this screen
        /// itself and is returned when the current section is neither the last nor the only one,
        /// except in the cases that leave earlier.
        /// </summary>
        private string GetNextScreenNameForNextDecideButton()
        {
            // Only TRAIN_LAST and TRAIN_ONLY_ONE are compared below; any other position gives
            // DSAJS108 unless an earlier rule returns first.
            string sectionPosition = JudgeSectionInfoPosition();
            //運行変更の場合
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE ||
                localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY)
            {
                // A JOSHA_HENKO_KBN_2 change with ChangeAfterStartUseFlg "1" goes to DSAJS264
                // before the section position is considered.
                if (localDataStore.GetDataStore<DtaScrStt>().JoshahenkoKbn == JOSHA_HENKO_KBN_2
                    && localDataStore.GetDataStore<DtaScrStt>().ChangeAfterStartUseFlg == "1")
                {
                    return gCommonConst.SCREEN_ID_DSAJS264;
                }
                else if (sectionPosition == TRAIN_LAST || sectionPosition == TRAIN_ONLY_ONE)
                {
                    //乗車変更
                    if (localDataStore.GetDataStore<DtaScrStt>().JoshahenkoKbn == JOSHA_HENKO_KBN_2)
                    {
                        // For this change kind, the QR decision comes from the existing
                        // reservations through SubFunction.IsExistQRTicket, not from TicketType.
                        if (SubFunction.IsExistQRTicket(localDataStore.GetDataStore<DtaNadtil>().Reservations))
                        {
                            return gCommonConst.SCREEN_ID_DSAJS172;
                        }
                        return gCommonConst.SCREEN_ID_DSAJS112;
                    }
                    else if (localDataStore.GetDataStore<DtaScrStt>().TicketType == RSRUTE_QR_TICKET)
                    {
                        // Other ride-change kinds use TicketType: RSRUTE_QR_TICKET goes to
                        // DSAJS172 and any other value to DSAJS112.
                        return gCommonConst.SCREEN_ID_DSAJS172;
                    }
                    return gCommonConst.SCREEN_ID_DSAJS112;
                }
                else
                {
                    return gCommonConst.SCREEN_ID_DSAJS108;
                }
            }
            //運行変更以外の場合
            else
            {
                // A completed seat change skips the section-position check, so it leaves for
                // DSAJS172 or DSAJS112 even from a middle section.
                if (localDataStore.GetDataStore<DtaScrStt>().SeetChangeKbn == SEAT_CHANGED)
                {
                    if (localDataStore.GetDataStore<DtaScrStt>().TicketType == RSRUTE_QR_TICKET)
                    {
                        return gCommonConst.SCREEN_ID_DSAJS172;
                    }
                    return gCommonConst.SCREEN_ID_DSAJS112;
                }

                // Otherwise the same QR or non-QR split applies, but only on the last or only
                // section.
                if (sectionPosition == TRAIN_LAST || sectionPosition == TRAIN_ONLY_ONE)
                {
                    if (localDataStore.GetDataStore<DtaScrStt>().TicketType == RSRUTE_QR_TICKET)
                    {
                        return gCommonConst.SCREEN_ID_DSAJS172;
                    }
                    return gCommonConst.SCREEN_ID_DSAJS112;
                }
                else
                {
                    return gCommonConst.SCREEN_ID_DSAJS108;
                }
            }
        }
        #endregion
    }
}
