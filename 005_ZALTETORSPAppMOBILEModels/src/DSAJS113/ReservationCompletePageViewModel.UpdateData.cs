/*
 * Fills the reservation-complete page entity from values already held in the local data store,
 * after a reservation or change request has finished. UpdateData reads the screen-state record and
 * the route, result, change and multi-reservation stores, and picks from them the route entry,
 * first section, train and seats that match the current direction code. It then sets the favorites
 * guidance, the seat position or seat-condition texts, and the sharing view. Last, it hands the
 * entity to one page-specific method, chosen from the screen-state codes, which fills the
 * reservation number, stations, times, seat type and ticketing name.
 */
#pragma warning disable format

using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using System.Collections.Generic;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS113
{
    public partial class ReservationCompletePageViewModel : BusinessViewModel
    {
        #region update
        
		/// <summary>
        /// [定期券申込みデータ更新]
        /// </summary>
        /// <param name="data">目的画面の_viewModel.Pageデータ</param>
        private ReservationCompletePageEntity UpdateData(ReservationCompletePageEntity data)
        {
            _ = localDataStore.GetDataStore<AppSettings>();

            // Every later choice in this method comes from this record's BusinessKbn,
            // ReservationKbn, OperationMode, JoshahenkoKbn and FavFlg codes. The helper methods
            // below read the same record again through GetReservationNumberFormat, so both always
            // see the same stored state.
            var dtaScrStt = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>();

            // These stores are read once here, and the matching parts of them are passed down as
            // arguments, so the page-specific methods never search the route and result lists
            // themselves.
            var dtaRRInfo = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaRRInfo>();
            var dtaRSRute = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaRSRute>();
            var dtaRSRslt = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaRSRslt>();
            _ = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaRPRute>();
            var dtaNADtil = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaNadtil>();
            var dtaTAMilt = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaTAMilt>();

            // The direction code chosen here filters both the route-search list and the result
            // list. Only the exact combination BusinessKbn "2", ReservationKbn "0", JoshahenkoKbn
            // "1", OperationMode "8" selects "2"; every other state, the empty default included,
            // selects "1".
            string OFUKU_KBN = string.Empty;
            if (dtaScrStt.BusinessKbn == "2"
                && dtaScrStt.ReservationKbn == "0"
                && dtaScrStt.JoshahenkoKbn == "1"
                && dtaScrStt.OperationMode == "8")
            {
                OFUKU_KBN = "2"; //復路を検索条件に指定して取得
            }
            else
            {
                OFUKU_KBN = "1";//往路を検索条件に指定して取得
            }

            // Takes the first route entry whose DesiredOrder is 1 for the chosen direction. A null
            // DesiredOrder becomes 0 through GetValueOrDefault and so never matches, and a null
            // RouteInfos array makes the whole result null instead of throwing.
            ONPRE.Common.API.Model.DTA.RouteInfo reservationResultRouteInfo = dtaRSRute.RouteInfos?.Where(item => item.DesiredOrder.GetValueOrDefault() == 1 && item.OfukuKbn == OFUKU_KBN)?.FirstOrDefault();

            ONPRE.Common.API.Model.DTA.RSRuteExTicket exTicketRSRute = null;
            // Only the first ex-ticket is used. An empty or missing array leaves the value null,
            // and the page methods then skip the ticketing-name step.
            if (reservationResultRouteInfo is not null && reservationResultRouteInfo.ExTickets?.Length > 0)
            {
                exTicketRSRute = reservationResultRouteInfo.ExTickets[0];
            }

            ONPRE.Common.API.Model.DTA.RSRuteSection sectionRSRute = null;
            // The first section of the matched route gives the stations, times and seat facility
            // to the advance, priority and night-reception page methods.
            if (reservationResultRouteInfo is not null && reservationResultRouteInfo.Sections?.Length > 0)
            {
                sectionRSRute = reservationResultRouteInfo.Sections[0];
            }

            ONPRE.Common.API.Model.DTA.RSRuteSection seatRequestSection = null;
            ONPRE.Common.API.Model.DTA.SeatRequest seatRequest = null;

            // The seat request is only reached through the first section's HcTrain. A route with
            // no sections, or a section without HcTrain, leaves seatRequest null before it is
            // passed to SeatSelection.
            if (reservationResultRouteInfo is not null && reservationResultRouteInfo.Sections?.Length > 0)
            {
                seatRequestSection = reservationResultRouteInfo.Sections[0];
                if (seatRequestSection != null && seatRequestSection.HcTrain != null)
                {
                    seatRequest = seatRequestSection.HcTrain.SeatRequest;
                }
            }
            // Result-side counterpart of the route lookup: there is no desired-order filter here,
            // so the first result entry for the direction is used whatever its order.
            ONPRE.Common.API.Model.DTA.RSRsltRouteInfo reservationCompleteRouteInfo = dtaRSRslt.RouteInfos?.Where(item => item.OfukuKbn == OFUKU_KBN)?.FirstOrDefault();

            ONPRE.Common.API.Model.DTA.RSRsltSection reservationResultSection = null;
            if (reservationCompleteRouteInfo is not null && reservationCompleteRouteInfo.Sections?.Length > 0)
            {
                reservationResultSection = reservationCompleteRouteInfo.Sections[0];

            }

            // Picks the same result entry again, this time to find the train record whose seats
            // give the car and seat position.
            ONPRE.Common.API.Model.DTA.RSRsltRouteInfo hcTrainRouteInfo = dtaRSRslt.RouteInfos?.Where(item => item.OfukuKbn == OFUKU_KBN)?.FirstOrDefault();
            ONPRE.Common.API.Model.DTA.RSRsltHcTrain hcTrain = null;
            if (hcTrainRouteInfo is not null && hcTrainRouteInfo.HcTrain is not null && hcTrainRouteInfo.Sections?.Length > 0)
            {
                // Matches a train record to the first result section by comparing RosenNoS with
                // that section's RosenNo; when no record matches, hcTrain stays null and no seat
                // position is written.
                hcTrain = hcTrainRouteInfo.HcTrain.Where(i => i.RosenNoS == hcTrainRouteInfo.Sections[0].RosenNo)?.FirstOrDefault();

            }

            ONPRE.Common.API.Model.DTA.NADtilReservation changeReservationResultInfo = null;
            ONPRE.Common.API.Model.DTA.NADtilSection firstChoiceSection = null;
            if (dtaNADtil.Reservations is not null)
            {
                // Unlike the route lookups, the change data is always filtered on desired number 1
                // and direction "1", whatever OFUKU_KBN holds.
                changeReservationResultInfo = dtaNADtil.Reservations.Where(item => item.KiboNo == 1 && item.OfukuKbn == "1")
                    ?.FirstOrDefault();
            }
            if (changeReservationResultInfo is not null && changeReservationResultInfo.Sections?.Length > 0)
            {
                firstChoiceSection = changeReservationResultInfo.Sections[0];
            }
            ONPRE.Common.API.Model.DTA.NADtilReservation changeReservationChange = null;
            ONPRE.Common.API.Model.DTA.NADtilSection currentChoiceSection = null;
            if (dtaNADtil.Reservations is not null)
            {
                // Unlike firstChoiceSection, this one follows the desired number held in dtaNADtil itself,
                // so the two sections differ whenever that number is not 1.
                changeReservationChange = dtaNADtil.Reservations.Where(item => item.KiboNo == dtaNADtil.KiboNo && item.OfukuKbn == "1")?.FirstOrDefault();
            }
            if (changeReservationChange is not null && changeReservationChange.Sections?.Length > 0)
            {
                currentChoiceSection = changeReservationChange.Sections[0];
            }

            // FavFlg "0" and "1" each set a different visibility flag and guidance text. Any other
            // value, null included, leaves both flags and the guidance text untouched.
            if (dtaScrStt.FavFlg == "0")// 登録場所：TEL
            {
                data.IsGoneFavorited = true;
                data.TextGuidanceFavorites = GUIDANCE_REGISTER_FAVORITE_1;
            }
            else if (dtaScrStt.FavFlg == "1")// 登録場所：WEB
            {
                data.IsVisiableFavorited = true;
                data.TextGuidanceFavorites = GUIDANCE_REGISTER_FAVORITE_2;
            }


            // Seat position is filled when ReservationKbn is "0" or BusinessKbn is "3". The later
            // else-if branches are tested only when this one fails, so a BusinessKbn "3" state
            // never reaches the seat-condition texts.
            if (dtaScrStt.ReservationKbn == "0" || dtaScrStt.BusinessKbn == "3")// 定期
            {
                if (hcTrain is not null && hcTrain.Seats is not null && hcTrain.Seats.Length > 0)
                {
                    List<ONPRE.Common.API.Model.DTA.RSRsltSeat> seatList = hcTrain.Seats.ToList();
                    seatList.OrderBy(s => s.BlockNo);
                    // Finds the first seat in hcTrain.Seats that has any of the six ZasekiA to
                    // ZasekiF columns filled; if none has one, nothing below is written.
                    ONPRE.Common.API.Model.DTA.RSRsltSeat seat = hcTrain.Seats.Where(item => !string.IsNullOrEmpty(item.ZasekiA) || !string.IsNullOrEmpty(item.ZasekiB)
                        || !string.IsNullOrEmpty(item.ZasekiC) || !string.IsNullOrEmpty(item.ZasekiD)
                        || !string.IsNullOrEmpty(item.ZasekiE) || !string.IsNullOrEmpty(item.ZasekiF))?.FirstOrDefault();
                    if (seat != null)
                    {
                        string sRetsu = string.Empty;
                        // The column letter is the first filled column in A to F order. For
                        // example, ZasekiA empty and ZasekiB and ZasekiD both set gives "B", and
                        // only that one letter is shown.
                        if (!string.IsNullOrEmpty(seat.ZasekiA))
                        {
                            sRetsu = "A";
                        }
                        else if (!string.IsNullOrEmpty(seat.ZasekiB))
                        {
                            sRetsu = "B";
                        }
                        else if (!string.IsNullOrEmpty(seat.ZasekiC))
                        {
                            sRetsu = "C";
                        }
                        else if (!string.IsNullOrEmpty(seat.ZasekiD))
                        {
                            sRetsu = "D";
                        }
                        else if (!string.IsNullOrEmpty(seat.ZasekiE))
                        {
                            sRetsu = "E";
                        }
                        else if (!string.IsNullOrEmpty(seat.ZasekiF))
                        {
                            sRetsu = "F";
                        }
                        // Car display and car number come from the train record, while block
                        // number and column come from the chosen seat.
                        data.ZoHyoji = hcTrain.ZoHyoji;
                        data.GoshaNo = hcTrain.GsNo;
                        data.BlockNo = seat.BlockNo;
                        data.Retsu = sRetsu;
                    }
                }
            }
            else if (dtaScrStt.ReservationKbn == "3" && dtaScrStt.OperationMode == "5")
            {
                // Same seat-position logic as the branch above, reached only for ReservationKbn
                // "3" with OperationMode "5" and run only when the train record has seats.
                if (hcTrain is not null && hcTrain.Seats is not null && hcTrain.Seats.Length > 0)
                {
                    List<ONPRE.Common.API.Model.DTA.RSRsltSeat> seatList = hcTrain.Seats.ToList();
                    seatList.OrderBy(s => s.BlockNo);
                    ONPRE.Common.API.Model.DTA.RSRsltSeat seat = hcTrain.Seats.Where(item => !string.IsNullOrEmpty(item.ZasekiA) || !string.IsNullOrEmpty(item.ZasekiB)
                        || !string.IsNullOrEmpty(item.ZasekiC) || !string.IsNullOrEmpty(item.ZasekiD)
                        || !string.IsNullOrEmpty(item.ZasekiE) || !string.IsNullOrEmpty(item.ZasekiF))?.FirstOrDefault();
                    if (seat != null)
                    {
                        string sRetsu = string.Empty;
                        if (!string.IsNullOrEmpty(seat.ZasekiA))
                        {
                            sRetsu = "A";
                        }
                        else if (!string.IsNullOrEmpty(seat.ZasekiB))
                        {
                            sRetsu = "B";
                        }
                        else if (!string.IsNullOrEmpty(seat.ZasekiC))
                        {
                            sRetsu = "C";
                        }
                        else if (!string.IsNullOrEmpty(seat.ZasekiD))
                        {
                            sRetsu = "D";
                        }
                        else if (!string.IsNullOrEmpty(seat.ZasekiE))
                        {
                            sRetsu = "E";
                        }
                        else if (!string.IsNullOrEmpty(seat.ZasekiF))
                        {
                            sRetsu = "F";
                        }
                        data.ZoHyoji = hcTrain.ZoHyoji;
                        data.GoshaNo = hcTrain.GsNo;
                        data.BlockNo = seat.BlockNo;
                        data.Retsu = sRetsu;
                    }
                }
            }
            else if (dtaScrStt.ReservationKbn != "0")// 定期以外
            {
                // Seat-condition text is produced only for BusinessKbn "1" (route request) and "2"
                // (change firstChoiceSection). Any other business leaves those texts unset.
                if (dtaScrStt.BusinessKbn == "1") //出改札
                {
                    (string seatAssignConditionText, string endOrCenterText) = SeatSelection(dtaRSRute, seatRequest);

                    // SeatSelection builds both texts from the route store and the first section's
                    // seat request; seatRequest may be null here.
                    data.SeatAssignConditionText = seatAssignConditionText;
                    data.EndOrCenterText = endOrCenterText;
                }
                else if (dtaScrStt.BusinessKbn == "2") //変更
                {
                    (string seatAssignConditionText, string endOrCenterText) = SeatSelectionSame202(firstChoiceSection);

                    // For a change, the texts come from the first section of the desired-number-1
                    // change reservation, not from the currently selected one.
                    data.SeatAssignConditionText = seatAssignConditionText;
                    data.EndOrCenterText = endOrCenterText;
                }
            }
            // The sharing view is built before the page-specific dispatch, so the methods called
            // below receive its result and may overwrite the same fields.
            if (data.IsVisiableSharingApplicationView)
            {
                data = GetShaingApplicationView(data);
            }

            // The branches are tested in this order and the first match returns. These three
            // groups all share one page method, which takes its stations and times from the result
            // section and its seat type from the route section.
            if(
                (dtaScrStt.BusinessKbn == "1"
                && dtaScrStt.ReservationKbn == "0"
                && (dtaScrStt.OperationMode == "1"
                || dtaScrStt.OperationMode == "4"))
                || (dtaScrStt.BusinessKbn == "2"
                    && dtaScrStt.ReservationKbn == "0"
                    && dtaScrStt.JoshahenkoKbn == "1")
                || (dtaScrStt.BusinessKbn == "1"
                    && dtaScrStt.ReservationKbn == "0"
                    && dtaScrStt.OperationMode == "3")
              )// 定期新規（座席あり、座席なし）／定期変更座席指定無し
            {
                // The route section is passed as well as the result section because the seat
                // facility is read from the route side only.
                return UpdateDataForRegularApplication(data, dtaRRInfo, exTicketRSRute, reservationResultSection, sectionRSRute);
            }
            else if(dtaScrStt.BusinessKbn == "1" 
                && dtaScrStt.ReservationKbn == "1"
                && dtaScrStt.OperationMode == "1")// 定期先取新規
            {
                // Advance reception takes stations and times from the route section, because it is
                // given no result section.
                return UpdateDataForAdvanceReception(data, dtaRRInfo, exTicketRSRute, sectionRSRute);
            }
            else if (dtaScrStt.BusinessKbn == "1"
                && dtaScrStt.ReservationKbn == "1"
                && dtaScrStt.OperationMode == "2")// 定期先取優先指定新規
                return UpdateDataForChiceres(data, dtaRRInfo, exTicketRSRute, sectionRSRute);
            else if (dtaScrStt.BusinessKbn == "1"
                && dtaScrStt.ReservationKbn == "2"
                && dtaScrStt.OperationMode == "1")// 定期夜間受付新規
                return UpdateDataForReceptionAtNight(data, dtaRRInfo, exTicketRSRute, sectionRSRute);
            else if(dtaScrStt.BusinessKbn == "2"
                && dtaScrStt.ReservationKbn == "0"
                && dtaScrStt.JoshahenkoKbn == "2")// 定期定期乗車変更
            {
                // Ride change uses the currently selected change section, that is the one matching
                // dtaNADtil's own desired number, together with the result section.
                return UpdateDataForTransitReservation(data, dtaRRInfo, currentChoiceSection, reservationResultSection);
            }
            else if(IsSokiYoyuakuNormal())// 早期予約通常
            {
                // The early-reservation checks are made only after all the explicit code
                // combinations above have failed to match.
                return UpdateDataForSokiYoyaku(data, dtaRRInfo, reservationResultSection);
            }
            else if(IsSokiYoyuakuChgRideBfrSeatDiscountOfDate())// 早期予約乗車変更前日割引基準
            {
                return UpdateDataForSokiYoyakuBfrDTDscntPblsh(data, dtaRRInfo, reservationResultSection);
            }
            else if(IsSokiYoyuakuChgRideAftSeatDiscountOfDate())// 早期予約乗車変更後日割引基準
            {
                return UpdateDataForSokiYoyakuAftDTDscntPblsh(data, dtaRRInfo, reservationResultSection);
            }
            else if(IsSokiYoyuakuChgRideAftSeatDiscountOfSeat())// 早期予約乗車変更後座席割引基準
            {
                // This is the only early-reservation case that also receives the current change
                // section.
                return UpdateDataForSokiYoyakuAftStDscntPblsh(data, dtaRRInfo, currentChoiceSection, reservationResultSection);
            }
            else if(dtaScrStt.BusinessKbn == "2" && dtaScrStt.ReservationKbn == "1")// 通常の先取予約
            {
                // When multi-reservation data exists, it takes priority over the change data for
                // BusinessKbn "2", ReservationKbn "1".
                if (dtaTAMilt.Reservations is not null && dtaTAMilt.Reservations.Length > 0)
                {
                    // Starts from the first reservation and keeps whichever has the latest
                    // DateTimeOfUse. With use times T1 < T3 and T2 < T3 in array order, T3 is
                    // kept. Equal times keep the earlier entry because the compare is strict.
                    ONPRE.Common.API.Model.DTA.TAMiltReservation date = dtaTAMilt.Reservations[0];
                    foreach (ONPRE.Common.API.Model.DTA.TAMiltReservation item in dtaTAMilt.Reservations)
                    {
                        // Both strings must be non-empty before parsing. If the first reservation
                        // has an empty DateTimeOfUse, no comparison ever succeeds and the first
                        // entry is returned.
                        if (!string.IsNullOrEmpty(item.DateTimeOfUse) && !string.IsNullOrEmpty(date.DateTimeOfUse) && Functions.StringToDateTime(item.DateTimeOfUse) > Functions.StringToDateTime(date.DateTimeOfUse))
                        {
                            date = item;
                        }
                    }
                    // The latest reservation is passed instead of the route store, together with
                    // the desired-number-1 change section.
                    return UpdateDataForCreditChangeTigeresAdvance(data, date, firstChoiceSection);
                }
                else
                {
                    // An empty or missing multi-reservation list falls back to the plain change
                    // path, which reads the route store.
                    return UpdateDataForCreditChangeAdvance(data, dtaRRInfo, firstChoiceSection);
                }
            }
            else if(dtaScrStt.BusinessKbn == "2" && dtaScrStt.ReservationKbn == "2")// クレジット受付の変更
                return UpdateDataForCreditChangeNight(data, dtaRRInfo, currentChoiceSection);
            else if (dtaScrStt.BusinessKbn == "3")
            {
                // For BusinessKbn "3", only ReservationKbn "1" and "2" get further filling; other
                // values fall through to the return below.
                if(dtaScrStt.ReservationKbn == "2" || dtaScrStt.ReservationKbn == "1")
                {
                    return UpdateDataForSettlement(data, dtaRRInfo, currentChoiceSection, reservationResultSection);
                }
            }

            // Reached when no branch matched. The entity then carries only the favorites, seat and
            // sharing fields set above.
            return data;
        }

        // [予約番号のフォーマットを取得]
        private string GetReservationNumberFormat()
        {
            var dtaScrStt = localDataStore.GetDataStore<ONPRE.Common.API.Model.DTA.DtaScrStt>();
            // ReservationKbn "3" and the pair ReservationKbn "0" or BusinessKbn "3" both give the
            // first format. Every other state gives the second format.
            if (dtaScrStt.ReservationKbn == "3")
            {
                return RESERVATION_NUMBER_FORMAT1;
            }
            else
            {
                if (dtaScrStt.ReservationKbn =="0" || dtaScrStt.BusinessKbn == "3")
                {
                    return RESERVATION_NUMBER_FORMAT1;
                }
                return RESERVATION_NUMBER_FORMAT2;
            }
        }

        // [定期画面情報設定]
        private ReservationCompletePageEntity UpdateDataForRegularApplication(ReservationCompletePageEntity data, ONPRE.Common.API.Model.DTA.DtaRRInfo dtaRRInfo, ONPRE.Common.API.Model.DTA.RSRuteExTicket exTicketRSRute, ONPRE.Common.API.Model.DTA.RSRsltSection rSRsltSection, ONPRE.Common.API.Model.DTA.RSRuteSection rSRuteSection)
        {
            // 申込内容
            if (dtaRRInfo.Rrinfo is not null)
            {
                // A null ReservationInfo formats an empty number. A null Rrinfo skips the
                // assignment, leaving whatever TextReservationNumber held before.
                data.TextReservationNumber = string.Format(GetReservationNumberFormat(), dtaRRInfo.Rrinfo.ReservationInfo is null ? string.Empty : dtaRRInfo.Rrinfo.ReservationInfo.ReservedNumber);
            }

            // Stations, date and times all come from the result section. When it is null, all six
            // display fields keep their previous values.
            if(rSRsltSection is not null)
            {
                // 乗車日
                data.TextStartStationName = rSRsltSection.DepartEki;
                data.TextEndStationName = rSRsltSection.ArrivalEki;
                // The date is parsed from an eight-digit year-month-day string and shown again
                // with the year, month and day characters, using the same value in both fields.
                data.BoardingDate = Functions.StringToDateTime(rSRsltSection.DepartYYMMDD, "yyyyMMdd");
                data.TextBoardingDate = data.BoardingDate.ToString("yyyy年MM月dd日");

                // 乗車時刻と降車時刻
                data.DepartureTime = Functions.StringToDateTime(rSRsltSection.DepartTHHMM, TIME_FORMAT_HHMM);
                // Display text is formatted from the parsed DateTime, so the stored value and the
                // text always agree.
                data.TextBoardingTime = data.DepartureTime.ToString(DEPART_TIME_FORMAT);
                data.ArrivalTime = Functions.StringToDateTime(rSRsltSection.ArrivalTHHMM, TIME_FORMAT_HHMM);
                data.TextArrivalTime = data.ArrivalTime.ToString(ARRIVAL_TIME_FORMAT);
            }

            // 座席の種類及び指定状況
            ONPRE.Common.API.Model.DTA.RSRuteFacility rSRuteFacility = null;
            // Prefers the seat-request facility and falls back to the first seat-selection
            // facility. Either one is used only when its SetsubiSbt is non-empty.
            if (rSRuteSection is not null && rSRuteSection.HcTrain is not null)
            {
                if (rSRuteSection.HcTrain.SeatRequest is not null && rSRuteSection.HcTrain.SeatRequest.Facility is not null && !string.IsNullOrEmpty(rSRuteSection.HcTrain.SeatRequest.Facility.SetsubiSbt))
                {
                    rSRuteFacility = rSRuteSection.HcTrain.SeatRequest.Facility;
                }
                else if (rSRuteSection.HcTrain.SeatSelection is not null && rSRuteSection.HcTrain.SeatSelection.Length > 0 && rSRuteSection.HcTrain.SeatSelection[0].Facility is not null && !string.IsNullOrEmpty(rSRuteSection.HcTrain.SeatSelection[0].Facility.SetsubiSbt))
                {
                    rSRuteFacility = rSRuteSection.HcTrain.SeatSelection[0].Facility;
                }
            }

            // With no facility, the seat image and the two seat texts are left unset.
            if (rSRuteFacility is not null)
            {
                // The helper takes the facility type, GcSkbt and KosituFutai and returns the icon
                // file name, seat type text and sub text.
                var resultFacilityIconFileNameAndTextName = new Functions.ResultFacilityIconFileNameAndTextName(rSRuteFacility.SetsubiSbt, rSRuteFacility.GcSkbt, rSRuteFacility.KosituFutai);
                data.ImageSeat = resultFacilityIconFileNameAndTextName.IconFileName;
                data.TextTypeSeat = resultFacilityIconFileNameAndTextName.TextName;
                data.TextCommentSeat = resultFacilityIconFileNameAndTextName.SubText;
            }

            // 表示対象で 「PCAT」 又は 「モバイルPaSMO」 or 発券しない　かつ　席名が特設でない場合
            if (exTicketRSRute is not null)
            {
                // When no facility was found, an empty facility type is passed, so
                // GetTicketingName still runs on HakkenKbn alone.
                GetTicketingName(exTicketRSRute.HakkenKbn
                                            , rSRuteFacility is null ? string.Empty : rSRuteFacility.SetsubiSbt
                                            , data);
            }

            // The same entity instance is returned, with its fields changed in place.
            return data;
        }

        // [都区市内設定]
        private ReservationCompletePageEntity UpdateDataForQuickBooking(ReservationCompletePageEntity data, ONPRE.Common.API.Model.DTA.DtaRRInfo dtaRRInfo, ONPRE.Common.API.Model.DTA.RPRuteSection rPRuteSection, ONPRE.Common.API.Model.DTA.RSRsltSection rSRsltSection)
        {
            // 申込内容
            if (dtaRRInfo.Rrinfo is not null)
            {
                // Same reservation-number rule as the regular page: a null ReservationInfo formats
                // an empty number.
                data.TextReservationNumber = string.Format(GetReservationNumberFormat(), dtaRRInfo.Rrinfo.ReservationInfo is null ? string.Empty : dtaRRInfo.Rrinfo.ReservationInfo.ReservedNumber);
            }

            if (rSRsltSection is not null)
            {
                // 乗車日
                data.TextStartStationName = rSRsltSection.DepartEki;
                data.TextEndStationName = rSRsltSection.ArrivalEki;
                data.BoardingDate = Functions.StringToDateTime(rSRsltSection.DepartYYMMDD, "yyyyMMdd");
                data.TextBoardingDate = data.BoardingDate.ToString("yyyy年MM月dd日");

                // 乗車時刻と降車時刻
                data.DepartureTime = Functions.StringToDateTime(rSRsltSection.DepartTHHMM, TIME_FORMAT_HHMM);
                data.TextBoardingTime = data.DepartureTime.ToString(DEPART_TIME_FORMAT);
                data.ArrivalTime = Functions.StringToDateTime(rSRsltSection.ArrivalTHHMM, TIME_FORMAT_HHMM);
                data.TextArrivalTime = data.ArrivalTime.ToString(ARRIVAL_TIME_FORMAT);
            }

            // 座席の種類及び指定状況
            ONPRE.Common.API.Model.DTA.RPRuteFacility rPRuteFacility = null;
            // This method reverses the regular page's preference: the first seat-selection
            // facility is tried before the seat request, each only with a non-empty SetsubiSbt.
            if (rPRuteSection is not null && rPRuteSection.HcTrain is not null)
            {
                if (rPRuteSection.HcTrain.SeatSelection is not null && rPRuteSection.HcTrain.SeatSelection.Length > 0 && rPRuteSection.HcTrain.SeatSelection[0].Facility is not null && !string.IsNullOrEmpty(rPRuteSection.HcTrain.SeatSelection[0].Facility.SetsubiSbt))
                {
                    rPRuteFacility = rPRuteSection.HcTrain.SeatSelection[0].Facility;
                }
                else if (rPRuteSection.HcTrain.SeatRequest is not null && rPRuteSection.HcTrain.SeatRequest.Facility is not null && !string.IsNullOrEmpty(rPRuteSection.HcTrain.SeatRequest.Facility.SetsubiSbt))
                {
                    rPRuteFacility = rPRuteSection.HcTrain.SeatRequest.Facility;
                }
            }

            if (rPRuteFacility is not null)
            {
                // Reads Kositufutai from the RP-side facility type, where the RS-side facility
                // type has KosituFutai.
                var resultFacilityIconFileNameAndTextName = new Functions.ResultFacilityIconFileNameAndTextName(rPRuteFacility.SetsubiSbt, rPRuteFacility.GcSkbt, rPRuteFacility.Kositufutai);
                data.ImageSeat = resultFacilityIconFileNameAndTextName.IconFileName;
                data.TextTypeSeat = resultFacilityIconFileNameAndTextName.TextName;
                data.TextCommentSeat = resultFacilityIconFileNameAndTextName.SubText;
            }

            // Ticketing here is taken from the train's Hakkenhoshiki, not from an ex-ticket, and
            // it runs whenever HcTrain exists, even when no facility was found.
            if (rPRuteSection is not null && rPRuteSection.HcTrain is not null)
            {
                // 表示対象で 「PCAT」 又は 「モバイルPaSMO」 or 発券しない　かつ　席名が特設でない場合
                GetTicketingName(rPRuteSection.HcTrain.Hakkenhoshiki
                                            , rPRuteFacility is null ? string.Empty : rPRuteFacility.SetsubiSbt
                                            , data);
            }

            // The same entity instance is returned, with its fields changed in place.
            return data;
        }

        // [先取予約設定]
        private ReservationCompletePageEntity UpdateDataForAdvanceReception(ReservationCompletePageEntity data, ONPRE.Common.API.Model.DTA.DtaRRInfo dtaRRInfo, ONPRE.Common.API.Model.DTA.RSRuteExTicket exTicketRSRute, ONPRE.Common.API.Model.DTA.RSRuteSection rSRuteSection)
        {
            // 申込内容
            if (dtaRRInfo.Rrinfo is not null)
            {
                // Advance reception shows the advance-reservation number from the first receipt,
                // or an empty number when the receipt list is null or empty.
                data.TextReservationNumber = string.Format(GetReservationNumberFormat(), dtaRRInfo.Rrinfo.ReceiptInfo != null && dtaRRInfo.Rrinfo.ReceiptInfo.Length > 0 ? dtaRRInfo.Rrinfo.ReceiptInfo[0].ReservedInAdvanceNumber : string.Empty);
            }

            // Route sections hold station names as FromStationName and ToStationName, unlike the
            // DepartEki and ArrivalEki fields of result sections.
            if (rSRuteSection is not null)
            {
                // 乗車日
                data.TextStartStationName = rSRuteSection.FromStationName;
                // When the route section is null, the stations, date and times keep their previous
                // values.
                data.TextEndStationName = rSRuteSection.ToStationName;
                data.BoardingDate = Functions.StringToDateTime(rSRuteSection.DepartYYMMDD, "yyyyMMdd");
                data.TextBoardingDate = data.BoardingDate.ToString("yyyy年MM月dd日");

                // 乗車時刻と降車時刻
                data.DepartureTime = Functions.StringToDateTime(rSRuteSection.DepartTHHMM, TIME_FORMAT_HHMM);
                data.TextBoardingTime = data.DepartureTime.ToString(DEPART_TIME_FORMAT);
                data.ArrivalTime = Functions.StringToDateTime(rSRuteSection.ArrivalTHHMM, TIME_FORMAT_HHMM);
                data.TextArrivalTime = data.ArrivalTime.ToString(ARRIVAL_TIME_FORMAT);
            }

            // 座席の種類及び指定状況
            ONPRE.Common.API.Model.DTA.RSRuteFacility rSRuteFacility = null;
            // Only the seat request is consulted, and its Facility is taken without checking
            // SetsubiSbt. A null Facility skips the seat fields below.
            if (rSRuteSection is not null && rSRuteSection.HcTrain is not null && rSRuteSection.HcTrain.SeatRequest is not null)
            {
                rSRuteFacility = rSRuteSection.HcTrain.SeatRequest.Facility;
            }

            if (rSRuteFacility is not null)
            {
                var resultFacilityIconFileNameAndTextName = new Functions.ResultFacilityIconFileNameAndTextName(rSRuteFacility.SetsubiSbt, rSRuteFacility.GcSkbt, rSRuteFacility.KosituFutai);
                data.ImageSeat = resultFacilityIconFileNameAndTextName.IconFileName;
                data.TextTypeSeat = resultFacilityIconFileNameAndTextName.TextName;
                data.TextCommentSeat = resultFacilityIconFileNameAndTextName.SubText;
            }

            // 表示対象で 「PCAT」 又は 「モバイルPaSMO」 or 発券しない　かつ　席名が特設でない場合
            if (exTicketRSRute is not null)
            {
                // When no facility was found, an empty facility type is passed, so
                // GetTicketingName runs on HakkenKbn alone.
                GetTicketingName(exTicketRSRute.HakkenKbn
                                            , rSRuteFacility is null ? string.Empty : rSRuteFacility.SetsubiSbt
                                            , data);
            }

            // The same entity instance is returned, with its fields changed in place.
            return data;
        }
        #endregion
    }
}
