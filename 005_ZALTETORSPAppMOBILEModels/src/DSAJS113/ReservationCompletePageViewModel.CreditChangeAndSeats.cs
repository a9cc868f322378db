/*
 * Fills the reservation-complete screen entity from stored booking data for several change, night
 * and settlement flows, and rebuilds the stored receipt record that later screens read. The three
 * UpdateDataFor methods share one pattern: format the reservation number, copy stations and parsed
 * times, derive seat icon and text from the section's facility, then call GetTicketingName for the
 * ticket fields. Each of them changes and returns the same entity it receives. SeatSelection and
 * SeatSelectionSame202 turn seat codes into one SEAT_ constant and one CAR_ constant, either from
 * a request object or from a detail section. SetDtaRRInfo reads several objects from
 * localDataStore, picks a branch from the screen-state codes and writes DtaRRInfo back to the
 * store.
 */
using Microsoft.Maui.Graphics.Text;
using Microsoft.Maui;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Graphics;
using _Microsoft.Android.Resource.Designer;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Models;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS113
{
    public partial class ReservationCompletePageViewModel : BusinessViewModel
    {
        //DSAJSD13-40  :API.6：指定操作　①②：後追い変更かつ昼特急　変更（東海道・山陽・九州線内→首都圏線内）
        private ReservationCompletePageEntity UpdateDataForCreditChangeTigeresAdvance(ReservationCompletePageEntity data, TAMiltReservation tAMiltReservation, NADtilSection nADtilSection)
        {
            // Receipt Info
            data.TextReservationNumber = string.Format(GetReservationNumberFormat(),
                (tAMiltReservation != null && !string.IsNullOrEmpty(tAMiltReservation.JiukeNo)) ? tAMiltReservation.JiukeNo : String.Empty);
            // Information for app group
            if (nADtilSection != null)
            {
                // Stations, date and times are filled only when the section exists; with a null
                // section these fields keep whatever the caller's entity already held.
                data.TextStartStationName = nADtilSection.DepartEki;
                data.TextEndStationName = nADtilSection.ArrivalEki;

                // BoardingDate and DepartureTime are parsed from the same DateTimeOfUse value, so
                // both carry the full date and time; only their display formats differ (a date
                // pattern versus DEPART_TIME_FORMAT).
                data.BoardingDate = Functions.StringToDateTime(nADtilSection.DateTimeOfUse, "yyyyMMddHHmmss");
                data.TextBoardingDate = data.BoardingDate.ToString("yyyy年MM月dd日");

                data.DepartureTime = Functions.StringToDateTime(nADtilSection.DateTimeOfUse, "yyyyMMddHHmmss");
                data.TextBoardingTime = data.DepartureTime.ToString(DEPART_TIME_FORMAT);

                data.ArrivalTime = Functions.StringToDateTime(nADtilSection.DateTimeOfArrival, "yyyyMMddHHmmss");
                data.TextArrivalTime = data.ArrivalTime.ToString(ARRIVAL_TIME_FORMAT);
            }

            // facility stays null when the section is null, which skips the seat group and makes
            // the ticket step receive an empty facility type.
            NADtilFacility facility = null;
            if (nADtilSection != null)
            {
                facility = nADtilSection.Facility;
            }
            if (facility != null)
            {
                // Information for reseat group
                Functions.ResultFacilityIconFileNameAndTextName ResultFacilityIconFileNameAndTextName = new Functions.ResultFacilityIconFileNameAndTextName(facility.SetsubiSbt, facility.GcSkbt, facility.KosituFutai);
                // Icon file, seat type text and sub text all come from one lookup keyed by the
                // facility's SetsubiSbt, GcSkbt and KosituFutai values.
                data.ImageSeat = ResultFacilityIconFileNameAndTextName.IconFileName;
                data.TextTypeSeat = ResultFacilityIconFileNameAndTextName.TextName;
                data.TextCommentSeat = ResultFacilityIconFileNameAndTextName.SubText;
            }
            // The ticket fields need the section's KippuKbn; when facility is null an empty
            // SetsubiSbt is passed, which GetTicketingName treats like "9" for code "2".
            if (nADtilSection != null)
            {
                //ticket group
                GetTicketingName(nADtilSection.KippuKbn, facility == null ? string.Empty : facility.SetsubiSbt, data);
            }

            // The returned object is the same instance that was passed in, so callers may ignore
            // the return value or chain it.
            return data;
        }

        //DSAJSD13-52 API.14：指定操作　①②③④：後追い変更かつ夜行　変更（山陽・九州線※中間→東海道、新幹線東海道線内→首都圏線内）
        private ReservationCompletePageEntity UpdateDataForCreditChangeNight(ReservationCompletePageEntity data, DtaRRInfo dtaRRInfo, NADtilSection nADtilSection)
        {
            // The reservation number here comes from the first receipt's ReservedInNightyNumber
            // rather than from a reservation record; dtaRRInfo itself is dereferenced directly, so
            // callers must pass a loaded object.
            if (dtaRRInfo.Rrinfo != null)
            {
                // An empty or null ReceiptInfo array formats an empty string into the number
                // pattern, while a null Rrinfo leaves TextReservationNumber untouched.
                data.TextReservationNumber = string.Format(GetReservationNumberFormat(),
                    (dtaRRInfo.Rrinfo.ReceiptInfo != null && dtaRRInfo.Rrinfo.ReceiptInfo.Length > 0) ? dtaRRInfo.Rrinfo.ReceiptInfo[0].ReservedInNightyNumber : string.Empty);
            }
            //DSAJSD13-38 set data for app group
            if (nADtilSection != null)
            {
                // Information for app group
                data.TextStartStationName = nADtilSection.DepartEki;
                data.TextEndStationName = nADtilSection.ArrivalEki;

                // Parsing works as in the advance-change case: one DateTimeOfUse string feeds both
                // the boarding date and the departure time.
                data.BoardingDate = Functions.StringToDateTime(nADtilSection.DateTimeOfUse, "yyyyMMddHHmmss");
                data.TextBoardingDate = data.BoardingDate.ToString("yyyy年MM月dd日");

                data.DepartureTime = Functions.StringToDateTime(nADtilSection.DateTimeOfUse, "yyyyMMddHHmmss");
                data.TextBoardingTime = data.DepartureTime.ToString(DEPART_TIME_FORMAT);

                data.ArrivalTime = Functions.StringToDateTime(nADtilSection.DateTimeOfArrival, "yyyyMMddHHmmss");
                data.TextArrivalTime = data.ArrivalTime.ToString(ARRIVAL_TIME_FORMAT);
            }

            // The seat and ticket groups come from the section's Facility exactly as in
            // UpdateDataForCreditChangeTigeresAdvance and UpdateDataForSettlement, so any change
            // to that mapping should be kept in step across all three methods.
            NADtilFacility facility = null;
            if (nADtilSection != null)
            {
                facility = nADtilSection.Facility;
            }
            //DSAJSD13-38 set data for seat group
            if (facility != null)
            {
                Functions.ResultFacilityIconFileNameAndTextName ResultFacilityIconFileNameAndTextName = new Functions.ResultFacilityIconFileNameAndTextName(facility.SetsubiSbt, facility.GcSkbt, facility.KosituFutai);
                data.ImageSeat = ResultFacilityIconFileNameAndTextName.IconFileName;
                data.TextTypeSeat = ResultFacilityIconFileNameAndTextName.TextName;
                data.TextCommentSeat = ResultFacilityIconFileNameAndTextName.SubText;
            }
            //DSAJSD13-38 set data for ticket group
            if (nADtilSection != null)
            {
                //ticket group
                GetTicketingName(nADtilSection.KippuKbn, facility == null ? string.Empty : facility.SetsubiSbt, data);
            }
            return data;
        }

        // DSAJSD13-66 API.30+31：精算取引　①②③④：３時間前／２時間前／２時間前経過後窓口支払い以外／２時間前経過後窓口支払い　払戻(30,31)
        private ReservationCompletePageEntity UpdateDataForSettlement(ReservationCompletePageEntity data, DtaRRInfo dtaRRInfo, NADtilSection nADtilSection, RSRsltSection rsltSection)
        {
            // The number uses ReservationInfo.ReservedNumber rather than a receipt entry, and it
            // is skipped entirely when Rrinfo is null.
            if (dtaRRInfo.Rrinfo != null)
            {
                data.TextReservationNumber = string.Format(GetReservationNumberFormat(),
                    (dtaRRInfo.Rrinfo.ReservationInfo != null) ? dtaRRInfo.Rrinfo.ReservationInfo.ReservedNumber : string.Empty);
            }
            //DSAJSD13-66 set data for app group
            if (rsltSection != null)
            {
                // Information for app group
                data.TextStartStationName = rsltSection.DepartEki;
                // Unlike the two change flows, stations and times come from the search result
                // section while seat and ticket data still come from nADtilSection, so either
                // source may be null on its own.
                data.TextEndStationName = rsltSection.ArrivalEki;
                // The result section stores the date and the clock times in separate fields, so
                // the date is parsed with "yyyyMMdd" and each time with TIME_FORMAT_HHMM.
                data.BoardingDate = Functions.StringToDateTime(rsltSection.DepartYYMMDD, "yyyyMMdd");
                data.TextBoardingDate = data.BoardingDate.ToString("yyyy年MM月dd日");

                data.DepartureTime = Functions.StringToDateTime(rsltSection.DepartTHHMM, TIME_FORMAT_HHMM);
                data.TextBoardingTime = data.DepartureTime.ToString(DEPART_TIME_FORMAT);

                data.ArrivalTime = Functions.StringToDateTime(rsltSection.ArrivalTHHMM, TIME_FORMAT_HHMM);
                data.TextArrivalTime = data.ArrivalTime.ToString(ARRIVAL_TIME_FORMAT);
            }
            // With a null nADtilSection but a present rsltSection, only the reservation number and
            // the app group are filled.
            NADtilFacility facility = null;
            if (nADtilSection != null)
            {
                facility = nADtilSection.Facility;
            }
            //DSAJSD13-38 set data for seat group
            if (facility != null)
            {
                // Information for reseat group
                Functions.ResultFacilityIconFileNameAndTextName ResultFacilityIconFileNameAndTextName = new Functions.ResultFacilityIconFileNameAndTextName(facility.SetsubiSbt, facility.GcSkbt, facility.KosituFutai);
                data.ImageSeat = ResultFacilityIconFileNameAndTextName.IconFileName;
                data.TextTypeSeat = ResultFacilityIconFileNameAndTextName.TextName;
                data.TextCommentSeat = ResultFacilityIconFileNameAndTextName.SubText;
            }
            //DSAJSD13-38 set data for ticket group
            if (nADtilSection != null)
            {
                //ticket group
                GetTicketingName(nADtilSection.KippuKbn, facility == null ? string.Empty : facility.SetsubiSbt, data);
            }
            return data;
        }

        //DSAJSD13-46 Sharing information
        private ReservationCompletePageEntity GetShaingApplicationView(ReservationCompletePageEntity data)
        {
            //get data from business sharing data
            DtaApCoLt dtaApCoLt = Functions.GetPriceAndRouteSharedAppInfoListTest(localDataStore);
            // Shared app entries are read from the local store; when the list is null or empty,
            // SharingApplicationView is left as it was rather than cleared.
            if (dtaApCoLt.ApInformations != null && dtaApCoLt.ApInformations.Length > 0)//DSAJSD13-21/DSAJSD13-88
            {

                // The grid has one star-width column and starts with two auto-height rows; more
                // rows are added inside the loop as needed.
                Grid sharingGrid = new Grid();
                sharingGrid.RowSpacing = 10;
                sharingGrid.ColumnSpacing = 10;
                sharingGrid.Margin = 0;
                sharingGrid.BackgroundColor = Colors.White;
                sharingGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                sharingGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                sharingGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                // count is both the row index for the next visible button and the number of
                // buttons placed so far, so hidden entries leave no gaps. Example: entries with
                // DelFlg "0", "1", "0", "0" land in rows 0, 1 and 2, and one extra row is added
                // for the third.
                int count = 0;
                foreach (ApInformation apInformation in dtaApCoLt.ApInformations)
                {
                    // Only entries whose DelFlg is exactly "0" are shown; any other value,
                    // including null, skips the entry without advancing count.
                    if (apInformation.DelFlg == "0")
                    {
                        // A row is added for each visible item after the first two, because the
                        // placement below puts item n into row n.
                        if (count > 1)
                        {
                            sharingGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                        }
                        // Entries whose CoopPgKey equals "callExCoopMail" get the mail button
                        // template, and every other key gets the general share template. Both
                        // templates bind to the ApInformation object through BindingContext.
                        if (apInformation.CoopPgKey != "callExCoopMail")
                        {
                            sharingGrid.Add(
                                new TemplatedView() { ControlTemplate = (ControlTemplate)context.Resources[KEY_RESOURCE_BTN_SHARE], BindingContext = apInformation },
                                0,
                                count);
                        }
                        else
                        {
                            sharingGrid.Add(
                                new TemplatedView() { ControlTemplate = (ControlTemplate)context.Resources[KEY_RESOURCE_BTN_SHARE_MAIL], BindingContext = apInformation },
                                0,
                                count);
                        }
                        count = count + 1;
                    }
                }

                // If no entry passes the DelFlg filter, the grid is still assigned with its two
                // empty auto rows.
                data.SharingApplicationView = sharingGrid;
            }
            return data;
        }

        //DSAJSD13-38 set data for ticket group  
        private ReservationCompletePageEntity GetTicketingName(string hakkenKbn, string setsubiSbt, ReservationCompletePageEntity data)
        {
            // Settings are read before the code is checked, so the store is read even for codes
            // that set nothing.
            AppSettings appSetting = localDataStore.GetDataStore<AppSettings>();
            // Codes "2" and "3" set the method text; any other code, including null, leaves both
            // TextTicketingMethod and TextTicketingName as they were.
            if (hakkenKbn == "2")
            {
                data.TextTicketingMethod = TEXT_TICKET_METHOD_2;
            }
            else if (hakkenKbn == "3")
            {
                data.TextTicketingMethod = TEXT_TICKET_METHOD_3;
            }
            if (hakkenKbn == "2")
            {
                // For code "2", the reserved setting key is used only when setsubiSbt is non-empty
                // and not "9". Example: "3" reads TicketKindReservedETicket, while "9" or an empty
                // string reads TicketKindUnreservedETicket.
                if (setsubiSbt != "9" && !string.IsNullOrEmpty(setsubiSbt))
                {
                    data.TextTicketingName = appSetting.GetAppSettingData("TicketKindReservedETicket");
                }
                else
                {
                    data.TextTicketingName = appSetting.GetAppSettingData("TicketKindUnreservedETicket");
                }
            }
            else if ((hakkenKbn == "3"))
            {
                data.TextTicketingName = appSetting.GetAppSettingData("TicketKindTicketless");
            }
            return data;
        }

        //DSAJSD13-38 set data for seat group  
        private ReservationCompletePageEntity SetEquipmentType(string facilityType, string gcType, ReservationCompletePageEntity data)
        {
            // Maps facility type codes directly to an image file name and a seat label; types
            // other than "3", "1", "7" and "9" leave the entity unchanged.
            switch (facilityType)
            {
                case "3":
                    data.ImageSeat = "equipment_type.png";
                    data.TextTypeSeat = "指定席";
                    break;

                case "1":
                    data.ImageSeat = "icon.png";
                    data.TextTypeSeat = "グリーン";
                    break;

                case "7":
                    // For type "7" the second code picks the label, and gcType values other than
                    // "1", "2" and "3" set nothing.
                    switch (gcType)
                    {
                        case "1":
                            data.ImageSeat = "granclass.png";
                            data.TextTypeSeat = "グランクラス";
                            break;

                        case "2":
                            data.ImageSeat = "granclass.png";
                            data.TextTypeSeat = "グランクラス";
                            // Only gcType "2" writes TextCommentSeat; the other cases do not clear
                            // it, so a comment from an earlier fill of the same entity remains.
                            data.TextCommentSeat = "飲料・軽食なし";
                            break;

                        case "3":
                            data.ImageSeat = "ts_resulttrainseatspec_pgreen_icon.png";
                            data.TextTypeSeat = "プレミアムグリーン";
                            break;
                    }
                    break;

                case "9":
                    data.ImageSeat = "jibun.png";
                    data.TextTypeSeat = "自由席";
                    break;
            }
            return data;
        }

        //DSAJSD13-71 convert SeatSelection
        private (string SeatSelection, string CarSeat) SeatSelection(DtaRSRute dtaRSRute, SeatRequest seatRequest)
        {
            // Both results start empty and stay empty when seatRequest is null or no rule below
            // matches. The rules are separate ifs, so a later match would overwrite an earlier
            // one, but their conditions exclude each other. LimitTo2RSt is nullable, and null
            // counts as false.
            string SeatSelection = "";
            string CarSeat = "";
            //DSAJSD13-2を参照すること=>API.26:指定操作　①②:▼日付指定
            if (seatRequest != null)
            {
                //	おまかせで座席を指定 CR02-30,DSAJSD13-85
                if (seatRequest.SideRequest != "01" && seatRequest.SideRequest != "02"
                    && seatRequest.Disperse != "1" && (!seatRequest.LimitTo2RSt.GetValueOrDefault())
                    && !IsDanRetsu(seatRequest.Danretsu)
                    && (dtaRSRute.NumOfPassengers.AdultCnt + dtaRSRute.NumOfPassengers.ChildCnt) == 1)
                {
                    // SEAT_1 needs a SideRequest other than "01" and "02", no dispersal, no
                    // two-row limit, no column code, and exactly one passenger (adults plus
                    // children). Example: AdultCnt 1 and ChildCnt 0 give SEAT_1; with AdultCnt 2
                    // the next rule gives SEAT_2 instead.
                    SeatSelection = SEAT_1;
                }
                //「隣席連続」CR02-32 ; DSAJSD13-84
                if (seatRequest.SideRequest != "01" && seatRequest.SideRequest != "02"
                    && seatRequest.Disperse != "1" && (!seatRequest.LimitTo2RSt.GetValueOrDefault())
                    && !IsDanRetsu(seatRequest.Danretsu)
                    && (dtaRSRute.NumOfPassengers.AdultCnt + dtaRSRute.NumOfPassengers.ChildCnt) > 1)
                {
                    SeatSelection = SEAT_2;
                }

                //「窓側に限定」
                if (seatRequest.SideRequest == "01" && seatRequest.Disperse != "1" && (!seatRequest.LimitTo2RSt.GetValueOrDefault()) && !IsDanRetsu(seatRequest.Danretsu))
                {
                    // Side codes "01" and "02" apply regardless of passenger count, but only
                    // without dispersal, a two-row limit or a column code. For example, "01"
                    // together with Disperse "1" matches no rule and leaves SeatSelection empty.
                    SeatSelection = SEAT_3;
                }
                //「通路側に限定」
                if (seatRequest.SideRequest == "02" && seatRequest.Disperse != "1" && (!seatRequest.LimitTo2RSt.GetValueOrDefault()) && !IsDanRetsu(seatRequest.Danretsu))
                {
                    SeatSelection = SEAT_4;
                }
                //「座席が離れてもよい」
                if (seatRequest.SideRequest != "01" && seatRequest.SideRequest != "02"
                    && seatRequest.Disperse == "1" && (!seatRequest.LimitTo2RSt.GetValueOrDefault()) && !IsDanRetsu(seatRequest.Danretsu)
                    && (dtaRSRute.NumOfPassengers.AdultCnt + dtaRSRute.NumOfPassengers.ChildCnt) > 1)
                {
                    // SEAT_5 and SEAT_6 need more than one passenger, so a single passenger with
                    // Disperse "1" or LimitTo2RSt true gets no selection.
                    SeatSelection = SEAT_5;
                }

                //「2列席限定」
                if (seatRequest.SideRequest != "01" && seatRequest.SideRequest != "02"
                    && seatRequest.Disperse != "1" && (seatRequest.LimitTo2RSt.GetValueOrDefault()) && !IsDanRetsu(seatRequest.Danretsu) &&
                    (dtaRSRute.NumOfPassengers.AdultCnt + dtaRSRute.NumOfPassengers.ChildCnt) > 1)
                {
                    SeatSelection = SEAT_6;
                }

                // Column codes are checked only when no side, dispersal or two-row limit is set,
                // and passenger count plays no part here. Example: Danretsu equal to DANRETSU_6
                // gives SEAT_10.
                if (seatRequest.SideRequest != "01" && seatRequest.SideRequest != "02"
                    && seatRequest.Disperse != "1" && !seatRequest.LimitTo2RSt.GetValueOrDefault())
                {
                    if (seatRequest.Danretsu == "03")
                    {
                        SeatSelection = SEAT_7;
                    }
                    else if (seatRequest.Danretsu == DANRETSU_4)
                    {
                        SeatSelection = SEAT_8;
                    }
                    else if (seatRequest.Danretsu == DANRETSU_5)
                    {
                        SeatSelection = SEAT_9;
                    }
                    else if (seatRequest.Danretsu == DANRETSU_6)
                    {
                        SeatSelection = SEAT_10;
                    }
                    else if (seatRequest.Danretsu == DANRETSU_7)
                    {
                        SeatSelection = SEAT_11;
                    }
                    else if (seatRequest.Danretsu == DANRETSU_8)
                    {
                        SeatSelection = SEAT_12;
                    }
                }

                // Car position is independent of the seat rules: EndOrCenter "1" gives CAR_1, "2"
                // gives CAR_2, and anything else leaves CarSeat empty.
                if (seatRequest.EndOrCenter == "1")
                {
                    CarSeat = CAR_1;
                }
                else if (seatRequest.EndOrCenter == "2")
                {
                    CarSeat = CAR_2;
                }
            }
            // Callers can read the pair through the SeatSelection and CarSeat tuple element names.
            return new ValueTuple<string, string>(SeatSelection, CarSeat);
        }

        private Boolean IsDanRetsu(String danRetsu)
        {
            // True only for "03" or one of DANRETSU_4 through DANRETSU_8. danRetsu is always the
            // argument of Equals, so a null code compares unequal instead of being dereferenced.
            if ("03".Equals(danRetsu) || DANRETSU_4.Equals(danRetsu) || DANRETSU_5.Equals(danRetsu)
                           || DANRETSU_6.Equals(danRetsu) || DANRETSU_7.Equals(danRetsu) || DANRETSU_8.Equals(danRetsu))
            {
                return true;
            }
            return false;
        }

        private (string SeatSelection, string CarSeat) SeatSelectionSame202(NADtilSection nADtilSection)
        {
            // Reads the same choices from a detail section's stored codes instead of from a
            // request, and decides by priority rather than combined conditions: SeatCondition1
            // first, then MadoTsu, then DanRetsu. Note that SeatCondition1 "2" maps to SEAT_6 and
            // "3" maps to SEAT_2.
            string SeatSelection = "";
            string CarSeat = "";
            //DSAJSD13-2を参照すること=>API.26:指定操作　①②:▼日付指定
            if (nADtilSection != null)
            {
                //おまかせで座席を指定
                if ("1".Equals(nADtilSection.SeatCondition1))
                {
                    SeatSelection = SEAT_1;
                }
                //2列席限定
                else if ("2".Equals(nADtilSection.SeatCondition1))
                {
                    SeatSelection = SEAT_6;
                }
                //隣接した座席
                else if ("3".Equals(nADtilSection.SeatCondition1))
                {
                    SeatSelection = SEAT_2;
                }
                //座席が離れてもよい
                else if ("4".Equals(nADtilSection.SeatCondition1))
                {
                    SeatSelection = SEAT_5;
                }
                else
                {
                    //窓側に限定
                    if ("1".Equals(nADtilSection.MadoTsu))
                    {
                        // This is reached only when SeatCondition1 is not "1" to "4". Example:
                        // SeatCondition1 null, MadoTsu "1" and DanRetsu "03" give SEAT_3, because
                        // the side check comes before the column check.
                        SeatSelection = SEAT_3;
                    }
                    //通路側に限定
                    else if ("2".Equals(nADtilSection.MadoTsu))
                    {
                        SeatSelection = SEAT_4;
                    }
                    //A席
                    else if ("03".Equals(nADtilSection.DanRetsu))
                    {
                        SeatSelection = SEAT_7;
                    }
                    //B席
                    else if (DANRETSU_4.Equals(nADtilSection.DanRetsu))
                    {
                        SeatSelection = SEAT_8;
                    }
                    //C席
                    else if (DANRETSU_5.Equals(nADtilSection.DanRetsu))
                    {
                        SeatSelection = SEAT_9;
                    }
                    //D席
                    else if (DANRETSU_6.Equals(nADtilSection.DanRetsu))
                    {
                        SeatSelection = SEAT_10;
                    }
                    //E席
                    else if (DANRETSU_7.Equals(nADtilSection.DanRetsu))
                    {
                        SeatSelection = SEAT_11;
                    }
                    //F席
                    else if (DANRETSU_8.Equals(nADtilSection.DanRetsu))
                    {
                        SeatSelection = SEAT_12;
                    }
                }

                // ShatanShao plays the role of EndOrCenter in SeatSelection and maps "1" and "2"
                // to the same CAR_ constants.
                if ("1".Equals(nADtilSection.ShatanShao))
                {
                    CarSeat = CAR_1;
                }
                else if ("2".Equals(nADtilSection.ShatanShao))
                {
                    CarSeat = CAR_2;
                }
            }
            return new ValueTuple<string, string>(SeatSelection, CarSeat);
        }

        private void SetDtaRRInfo()
        {
            // The entity is rebuilt first because several branches below copy its BoardingDate
            // into the receipt's DateOfUse; moving this later would copy the date of whatever
            // entity was held before.
            EntScreenData = this.UpdateData(new ReservationCompletePageEntity());
            var dtaTAMilt = localDataStore.GetDataStore<DtaTAMilt>(); //DtaTAMilt
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>(); //DtaScrStt
            var dtaRRInfo = localDataStore.GetDataStore<DtaRRInfo>(); //DtaRRInfo
            // Rrinfo is created when missing so that every branch can assign ReceiptInfo on it
            // without a null reference.
            if (dtaRRInfo.Rrinfo == null)
            {
                dtaRRInfo.Rrinfo = new DtaRLInfo();
            }

            var dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>(); //DtaRLInfo from body
            ReceiptInfo LastInfo = null;

            // LastInfo ends as the receipt with the latest parsed DateOfUse. It starts at the
            // array's final element, so that element is kept on equal dates. Example: receipts A,
            // C, B with C latest: LastInfo starts at B, A is not later, C is, so C wins.
            if (dtaRLInfo.ReceiptInfo != null && dtaRLInfo.ReceiptInfo.Length > 0)
            {
                LastInfo = dtaRLInfo.ReceiptInfo.Last();

                foreach (var item in dtaRLInfo.ReceiptInfo)
                {
                    // Entries with an empty DateOfUse never replace the current pick, and if the
                    // starting element's own DateOfUse is empty, nothing replaces it.
                    if (!String.IsNullOrEmpty(item.DateOfUse) && !String.IsNullOrEmpty(LastInfo.DateOfUse)
                            && Functions.StringToDateTime(item.DateOfUse, null) > Functions.StringToDateTime(LastInfo.DateOfUse, null))
                    {
                        LastInfo = item;

                    }
                }
            }

            // Each branch builds this one fresh receipt and replaces the whole ReceiptInfo array
            // with it, so any earlier receipts in DtaRRInfo are dropped.
            ReceiptInfo receiptInfoSet = new ReceiptInfo();
            if (dtaRRInfo.Rrinfo == null)
            {
                dtaRRInfo.Rrinfo = new DtaRLInfo();
            }

            // The return-path-only day change check runs first and takes precedence over every
            // screen-state combination below.
            if (Functions.IsDayTimeChgReturnPathOnly(dtaScrStt))
            {
                ReservationInfo reservationInfo = dtaRRInfo.Rrinfo.ReservationInfo == null ? new ReservationInfo() : dtaRRInfo.Rrinfo.ReservationInfo;
                if (dtaRLInfo.ReservationInfo != null)
                {
                    receiptInfoSet.PnrReference = dtaRLInfo.ReservationInfo.PnrReference;
                    DtaRSRslt dtaRSRslt = localDataStore.GetDataStore<DtaRSRslt>();
                    RSRsltRouteInfo rsltRouteInfo = null;
                    if (dtaRSRslt.RouteInfos != null)
                    {
                        // Only the first route whose OfukuKbn is "1" is used, and its first
                        // section supplies the date; with no such route, DateOfUse ends null.
                        rsltRouteInfo = dtaRSRslt.RouteInfos?.Where(item => item?.OfukuKbn == "1")?.FirstOrDefault();
                    }
                    RSRsltSection rsltSection = null;
                    if (rsltRouteInfo != null && rsltRouteInfo.Sections != null && rsltRouteInfo.Sections.Length > 0)
                    {
                        rsltSection = rsltRouteInfo.Sections.FirstOrDefault();
                    }
                    receiptInfoSet.DateOfUse = rsltSection?.DepartYYMMDD;

                    reservationInfo.ReservedNumber = dtaRLInfo.ReservationInfo.ReservedNumber;
                }
                dtaRRInfo.Rrinfo.ReceiptInfo = new ReceiptInfo[] { receiptInfoSet };
                dtaRRInfo.Rrinfo.ReservationInfo = reservationInfo;
            }
            else if ((dtaScrStt.BusinessKbn == "1" && dtaScrStt.ReservationKbn == "0" && dtaScrStt.OperationMode == "1")
                || (dtaScrStt.BusinessKbn == "1" && dtaScrStt.ReservationKbn == "0" && dtaScrStt.OperationMode == "4")
                || (dtaScrStt.BusinessKbn == "1" && dtaScrStt.ReservationKbn == "0" && dtaScrStt.OperationMode == "3")
                || (dtaScrStt.BusinessKbn == "2" && dtaScrStt.ReservationKbn == "0" && dtaScrStt.JoshahenkoKbn == "1")
                || (dtaScrStt.BusinessKbn == "2" && dtaScrStt.ReservationKbn == "0" && dtaScrStt.JoshahenkoKbn == "2")
                || (dtaScrStt.BusinessKbn == "3" && (dtaScrStt.ReservationKbn == "1" || dtaScrStt.ReservationKbn == "2")
                        || IsSokiYoyuakuNormal() || IsSokiYoyuakuChgRideBfrSeatDiscountOfDate()
                        || IsSokiYoyuakuChgRideAftSeatDiscountOfDate() || IsSokiYoyuakuChgRideAftSeatDiscountOfSeat() // add DSAJSD13-104 
                        ))
            { // (５)の1～4, 6の1, 7の1
                // Because && binds tighter than ||, any one of the four IsSokiYoyuaku checks
                // selects this branch on its own, whatever BusinessKbn is, while BusinessKbn "3"
                // needs ReservationKbn "1" or "2". An existing ReservationInfo is reused, so its
                // fields other than ReservedNumber survive.
                ReservationInfo reservationInfo = dtaRRInfo.Rrinfo.ReservationInfo == null ? new ReservationInfo() : dtaRRInfo.Rrinfo.ReservationInfo;
                if (dtaRLInfo.ReservationInfo != null)
                {
                    receiptInfoSet.PnrReference = dtaRLInfo.ReservationInfo.PnrReference;

                    // EntScreenData was assigned at the top, so this check matters only if
                    // UpdateData returns null.
                    if (EntScreenData != null)
                    {
                        receiptInfoSet.DateOfUse = EntScreenData.BoardingDate.ToString("yyyyMMdd");
                    }

                    reservationInfo.ReservedNumber = dtaRLInfo.ReservationInfo.ReservedNumber;
                }
                dtaRRInfo.Rrinfo.ReceiptInfo = new ReceiptInfo[] { receiptInfoSet };
                dtaRRInfo.Rrinfo.ReservationInfo = reservationInfo;
            }
            else if (dtaScrStt.BusinessKbn == "2" && dtaScrStt.ReservationKbn == "1" && dtaTAMilt.Reservations != null && dtaTAMilt.Reservations.Length > 0)
            { // (５)の7の2
                // Get list Reservations has UkeJt == 01
                var listUkeJt01 = dtaTAMilt.Reservations.Where(x => x.UkeJt == "01");
                // Reservations with UkeJt "01" are preferred, and the one with the greatest
                // DateTimeOfUse supplies the receipt; if none has "01", the latest of all
                // reservations is used. Example: two "01" items and a later "02" item give the
                // later of the two "01" items.
                var lastReservation = listUkeJt01.Count() > 0 
                    ? dtaTAMilt.Reservations.Where(x => x.UkeJt == "01").OrderBy(x => x.DateTimeOfUse).Last() 
                    : dtaTAMilt.Reservations.OrderBy(x => x.DateTimeOfUse).Last();

                // This branch sets no ReservationInfo, so any value already in Rrinfo stays.
                receiptInfoSet.PnrReference = lastReservation.PnrRef;
                receiptInfoSet.ReservedInAdvanceNumber = lastReservation.JiukeNo;
                receiptInfoSet.DateOfUse = lastReservation.DateTimeOfUse;
                dtaRRInfo.Rrinfo.ReceiptInfo = new ReceiptInfo[] { receiptInfoSet };//change data from receiptInfo
            }
            else if ((dtaScrStt.BusinessKbn == "1" && dtaScrStt.ReservationKbn == "1" && dtaScrStt.OperationMode == "1")
                || (dtaScrStt.BusinessKbn == "2" && dtaScrStt.ReservationKbn == "1")
                )
            {//(５)の5-1,7-1,6-1 DSAJSD13-17
                // BusinessKbn "2" with ReservationKbn "1" reaches this branch only when the stored
                // reservations are null or empty, because the branch above handles the non-empty
                // case. The number here comes from the first receipt, not from LastInfo.
                if (dtaRLInfo.ReceiptInfo != null && dtaRLInfo.ReceiptInfo.Length > 0)
                {
                    receiptInfoSet.ReservedInAdvanceNumber = dtaRLInfo.ReceiptInfo[0].ReservedInAdvanceNumber;
                    if (EntScreenData != null)
                    {
                        receiptInfoSet.DateOfUse = EntScreenData.BoardingDate.ToString("yyyyMMdd");
                    }
                }
                dtaRRInfo.Rrinfo.ReceiptInfo = new ReceiptInfo[] { receiptInfoSet };
            }
            else if (dtaScrStt.BusinessKbn == "1" && dtaScrStt.ReservationKbn == "1" && dtaScrStt.OperationMode == "2")
            {//(５)の5-2 DSAJSD13-17
                // Operation mode "2" uses the latest-dated receipt chosen at the top, copying its
                // date as well as its number.
                if (LastInfo != null)
                {
                    receiptInfoSet.ReservedInAdvanceNumber = LastInfo.ReservedInAdvanceNumber;
                    receiptInfoSet.DateOfUse = LastInfo.DateOfUse;
                }
                dtaRRInfo.Rrinfo.ReceiptInfo = new ReceiptInfo[] { receiptInfoSet };
            }
            else if ((dtaScrStt.BusinessKbn == "1" && dtaScrStt.ReservationKbn == "2" && dtaScrStt.OperationMode == "1")
                    || (dtaScrStt.BusinessKbn == "2" && dtaScrStt.ReservationKbn == "2")
                    )
            { // (5)の 80-1,7-2, 6-2  DSAJSD13-17
                // Night numbers come from LastInfo while the date comes from the rebuilt screen
                // entity; with no receipts both are skipped, and an empty receipt is stored.
                if (dtaRLInfo.ReceiptInfo != null && dtaRLInfo.ReceiptInfo.Length > 0)
                {
                    if (LastInfo != null)
                    {
                        receiptInfoSet.ReservedInNightyNumber = LastInfo.ReservedInNightyNumber;
                    }
                    if (EntScreenData != null)
                    {
                        receiptInfoSet.DateOfUse = EntScreenData.BoardingDate.ToString("yyyyMMdd");
                    }
                }
                dtaRRInfo.Rrinfo.ReceiptInfo = new ReceiptInfo[] { receiptInfoSet };
            }
            // The object is written back even when no branch matched, in which case only a newly
            // created Rrinfo differs from what was read.
            localDataStore.SetDataStore(dtaRRInfo);
        }
    }
}
