/*
 * Fills a ReservationCompletePageEntity for the reservation-complete screen, with one method per
 * reservation kind. Each method runs the same four steps in the same order: it formats the
 * reservation number, sets the station names, dates and times, sets the seat icon and texts
 * through Functions.ResultFacilityIconFileNameAndTextName, and then calls GetTicketingName. The
 * kinds differ only in where each step reads its data: a route section, an exit-log section, a
 * fare section, or records held in localDataStore. Each step is guarded by a null check, so a
 * missing source leaves the matching fields as they already were. Each method writes into the
 * entity it is given and returns that same instance.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.Collections.Generic;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS113
{
    /// <summary>
    /// 予約完了のViewModel
    /// </summary>
    public partial class ReservationCompletePageViewModel : BusinessViewModel
    {
        /// <summary>
        /// Chiceres対応のUI更新
        /// </summary>
        /// <param name="data">UIデータ</param>
        /// <param name="dtaRRInfo">予約・料金情報の初期データ</param>
        /// <param name="exTicketRSRute">経路検索で取得した「券売機券購入情報」（鉄道の情報）</param>
        /// <param name="rSRuteSection">経路情報区間情報（鉄道の情報）</param>
        /// <returns>画面表示のデータ</returns>
        private ReservationCompletePageEntity UpdateDataForChiceres(ReservationCompletePageEntity data, DtaRRInfo dtaRRInfo, RSRuteExTicket exTicketRSRute, RSRuteSection rSRuteSection)
        {
            //「予約・料金情報」の予約番号の表示
            if (dtaRRInfo.Rrinfo != null && dtaRRInfo.Rrinfo.ReceiptInfo != null && dtaRRInfo.Rrinfo.ReceiptInfo.Length > 0)
            {
                // 利用日時
                ReceiptInfo receiptInfo = dtaRRInfo.Rrinfo.ReceiptInfo[0];
                // Picks the receipt with the latest DateOfUse, starting from the first one. The
                // comparison is a strict greater-than, so on a tie the earlier entry is kept.
                // Entries with an empty DateOfUse are skipped. If the first receipt's DateOfUse is
                // empty, no later entry can replace it, because the condition also needs the
                // current pick's date to be non-empty. Example: with three receipts whose dates
                // fall on day 1, day 5 and day 3, the day-5 receipt is chosen.
                foreach (var item in dtaRRInfo.Rrinfo.ReceiptInfo)
                {
                    // Both strings are checked for emptiness before they are parsed, so
                    // Functions.StringToDateTime is called only on non-empty values.
                    if (!string.IsNullOrEmpty(item.DateOfUse) && !string.IsNullOrEmpty(receiptInfo.DateOfUse) && Functions.StringToDateTime(item.DateOfUse) > Functions.StringToDateTime(receiptInfo.DateOfUse))
                    {
                        receiptInfo = item;
                    }
                }
                // The reservation-number format receives the advance reservation number of the
                // chosen receipt. When Rrinfo is null or has no receipts, TextReservationNumber is
                // not written here. dtaRRInfo itself is dereferenced without a check, so callers
                // must pass a non-null instance.
                data.TextReservationNumber = string.Format(GetReservationNumberFormat(), receiptInfo == null ? string.Empty : receiptInfo.ReservedInAdvanceNumber);
            }

            //「経路情報区間情報（鉄道の情報）」の出発駅名、到着駅名
            if (rSRuteSection != null)
            {
                // Station names are copied from the route section as they are.
                data.TextStartStationName = rSRuteSection.FromStationName;
                data.TextEndStationName = rSRuteSection.ToStationName;
                // This kind sets only the departure and arrival times. BoardingDate and
                // TextBoardingDate are not touched here, unlike most of the other kinds.
                data.DepartureTime = Functions.StringToDateTime(rSRuteSection.DepartTHHMM, TIME_FORMAT_HHMM);
                // The display text is built from the DateTime parsed on the line above, so this
                // line must stay after that assignment.
                data.TextBoardingTime = data.DepartureTime.ToString(DEPART_TIME_FORMAT);
                data.ArrivalTime = Functions.StringToDateTime(rSRuteSection.ArrivalTHHMM, TIME_FORMAT_HHMM);
                data.TextArrivalTime = data.ArrivalTime.ToString(ARRIVAL_TIME_FORMAT);
            }

            //「経路情報区間情報（鉄道の情報）」の座席情報
            RSRuteFacility? facility = null;
            // Walks HcTrain and then SeatRequest. If any link is null, facility stays null, the
            // seat fields are left unchanged, and GetTicketingName below receives an empty
            // equipment type.
            if (rSRuteSection != null && rSRuteSection.HcTrain != null && rSRuteSection.HcTrain.SeatRequest != null)
            {
                // The Facility value itself may also be null, and the next check covers that case.
                facility = rSRuteSection.HcTrain.SeatRequest.Facility;
            }
            if (facility != null)
            {
                //予約の種類設備種別、号車付属、個室付属から、座席画像とテキストを取得して表示
                var facilityIconTextResult = new Functions.ResultFacilityIconFileNameAndTextName(
                    facility.SetsubiSbt,
                    facility.GcSkbt,
                    facility.KosituFutai);
                // The icon file name, the seat type text and the seat comment all come from a
                // single lookup keyed on equipment type, car type and private-room attribute.
                data.ImageSeat = facilityIconTextResult.IconFileName;
                data.TextTypeSeat = facilityIconTextResult.TextName;
                data.TextCommentSeat = facilityIconTextResult.SubText;
            }

            //「券売機券購入情報」からチケット券種と引取場所を取得して表示
            if (exTicketRSRute != null)
            {
                // The issue category from the ticket-purchase info is paired with the seat's
                // equipment type, or with an empty string when no facility was found. data is
                // passed in and the return value is not used, so the call affects the page only
                // through data.
                GetTicketingName(exTicketRSRute.HakkenKbn, facility == null ? string.Empty : facility.SetsubiSbt, data);
            }

            // Returns the same entity that was passed in, now updated in place.
            return data;
        }

        /// <summary>
        /// 夜行受け取り対応のUI更新
        /// </summary>
        /// <param name="data">UIデータ</param>
        /// <param name="dtaRRInfo">予約・料金情報の初期データ</param>
        /// <param name="exTicketRSRute">経路検索で取得した「券売機券購入情報」（鉄道の情報）</param>
        /// <param name="rSRuteSection">経路情報区間情報（鉄道の情報）</param>
        /// <returns>画面表示のデータ</returns>
        private ReservationCompletePageEntity UpdateDataForReceptionAtNight(ReservationCompletePageEntity data, DtaRRInfo dtaRRInfo, RSRuteExTicket exTicketRSRute, RSRuteSection rSRuteSection)
        {
            //「予約・料金情報」の予約番号の表示
            if (dtaRRInfo.Rrinfo != null)
            {
                // Unlike the Chiceres path, this uses the night reservation number of the first
                // receipt only, with no date comparison. When Rrinfo exists but has no receipts,
                // the format is filled with an empty string instead of being skipped.
                data.TextReservationNumber = string.Format(GetReservationNumberFormat(), dtaRRInfo.Rrinfo.ReceiptInfo != null && dtaRRInfo.Rrinfo.ReceiptInfo.Length > 0 ? dtaRRInfo.Rrinfo.ReceiptInfo[0].ReservedInNightyNumber : string.Empty);
            }

            //「経路情報区間情報（鉄道の情報）」の出発駅名、到着駅名
            if (rSRuteSection != null)
            {
                data.TextStartStationName = rSRuteSection.FromStationName;
                data.TextEndStationName = rSRuteSection.ToStationName;
                // DepartYYMMDD is parsed with an eight-digit year-month-day pattern despite its
                // name. The result is then shown with 年, 月 and 日 separators on the next line.
                data.BoardingDate = Functions.StringToDateTime(rSRuteSection.DepartYYMMDD, "yyyyMMdd");
                data.TextBoardingDate = data.BoardingDate.ToString("yyyy年MM月dd日");
                // Departure and arrival are parsed from separate time strings. Each text field is
                // formatted from its own freshly parsed value, so the parse must come first.
                data.DepartureTime = Functions.StringToDateTime(rSRuteSection.DepartTHHMM, TIME_FORMAT_HHMM);
                data.TextBoardingTime = data.DepartureTime.ToString(DEPART_TIME_FORMAT);
                data.ArrivalTime = Functions.StringToDateTime(rSRuteSection.ArrivalTHHMM, TIME_FORMAT_HHMM);
                data.TextArrivalTime = data.ArrivalTime.ToString(ARRIVAL_TIME_FORMAT);
            }

            //「経路情報区間情報（鉄道の情報）」の座席情報
            RSRuteFacility? facility = null;
            // The seat lookup uses the same route-section chain as the Chiceres method.
            if (rSRuteSection != null && rSRuteSection.HcTrain != null && rSRuteSection.HcTrain.SeatRequest != null)
            {
                facility = rSRuteSection.HcTrain.SeatRequest.Facility;
            }
            if (facility != null)
            {
                //予約の種類設備種別、号車付属、個室付属から、座席画像とテキストを取得して表示
                var facilityIconTextResult = new Functions.ResultFacilityIconFileNameAndTextName(
                    facility.SetsubiSbt,
                    facility.GcSkbt,
                    facility.KosituFutai);
                data.ImageSeat = facilityIconTextResult.IconFileName;
                data.TextTypeSeat = facilityIconTextResult.TextName;
                data.TextCommentSeat = facilityIconTextResult.SubText;
            }

            //「券売機券購入情報」からチケット券種と引取場所を取得して表示
            if (exTicketRSRute != null)
            {
                // The ticket name comes from HakkenKbn in the ticket-purchase info, the same
                // source the Chiceres path uses.
                GetTicketingName(exTicketRSRute.HakkenKbn, facility == null ? string.Empty : facility.SetsubiSbt, data);
            }

            // The caller receives the mutated input entity.
            return data;
        }

        /// <summary>
        /// 乗継予約_予約直再度のUI更新
        /// </summary>
        /// <param name="data">UIデータ</param>
        /// <param name="dtaRRInfo">予約・料金情報の初期データ</param>
        /// <param name="nADtilSection">運賃区間情報</param>
        /// <param name="rSRsltSection">ログ情報（出場情報）</param>
        /// <returns>画面表示のデータ</returns>
        private ReservationCompletePageEntity UpdateDataForTransitReservation(ReservationCompletePageEntity data, DtaRRInfo dtaRRInfo, NADtilSection nADtilSection, RSRsltSection rSRsltSection)
        {
            //「予約・料金情報」の予約番号の表示
            if (dtaRRInfo.Rrinfo != null)
            {
                // For this kind the reservation number comes from ReservationInfo.ReservedNumber,
                // not from the receipt list. When ReservationInfo is null, an empty string is
                // formatted into the number.
                data.TextReservationNumber = string.Format(GetReservationNumberFormat(), dtaRRInfo.Rrinfo.ReservationInfo == null ? string.Empty : dtaRRInfo.Rrinfo.ReservationInfo.ReservedNumber);
            }

            //「ログ情報（出場情報）」の出発駅名、到着駅名
            if (rSRsltSection != null)
            {
                // Stations, date and times are read from the exit-log section rather than from a
                // route section. DepartEki and ArrivalEki supply the names.
                data.TextStartStationName = rSRsltSection.DepartEki;
                data.TextEndStationName = rSRsltSection.ArrivalEki;
                // The same year-month-day parse and 年月日 display are used as in the night-reception
                // path.
                data.BoardingDate = Functions.StringToDateTime(rSRsltSection.DepartYYMMDD, "yyyyMMdd");
                data.TextBoardingDate = data.BoardingDate.ToString("yyyy年MM月dd日");
                data.DepartureTime = Functions.StringToDateTime(rSRsltSection.DepartTHHMM, TIME_FORMAT_HHMM);
                data.TextBoardingTime = data.DepartureTime.ToString(DEPART_TIME_FORMAT);
                data.ArrivalTime = Functions.StringToDateTime(rSRsltSection.ArrivalTHHMM, TIME_FORMAT_HHMM);
                data.TextArrivalTime = data.ArrivalTime.ToString(ARRIVAL_TIME_FORMAT);
            }

            //「運賃区間情報」の座席情報
            NADtilFacility? facility = null;
            // The seat facility is taken directly from the fare section. There is no intermediate
            // train or seat-request object here.
            if (nADtilSection != null)
            {
                facility = nADtilSection.Facility;
            }
            if (facility != null)
            {
                //予約の種類設備種別、号車付属、個室付属から、座席画像とテキストを取得して表示
                var facilityIconTextResult = new Functions.ResultFacilityIconFileNameAndTextName(
                    facility.SetsubiSbt,
                    facility.GcSkbt,
                    facility.KosituFutai);
                data.ImageSeat = facilityIconTextResult.IconFileName;
                data.TextTypeSeat = facilityIconTextResult.TextName;
                data.TextCommentSeat = facilityIconTextResult.SubText;
            }

            //「運賃区間情報」からチケット券種と引取場所を取得して表示
            if (nADtilSection != null)
            {
                // The ticket name uses KippuKbn from the fare section in place of the purchase
                // info's HakkenKbn. It is guarded on nADtilSection again, because facility alone
                // could be null while the section exists.
                GetTicketingName(nADtilSection.KippuKbn, facility == null ? string.Empty : facility.SetsubiSbt, data);
            }

            // Returns the updated input entity.
            return data;
        }

        /// <summary>
        /// 早期購入促進割引_指定席_予約のUI更新
        /// </summary>
        /// <param name="data">UIデータ</param>
        /// <param name="dtaRRInfo">予約・料金情報の初期データ</param>
        /// <param name="rSRsltSection">ログ情報（出場情報）</param>
        /// <returns>画面表示のデータ</returns>
        private ReservationCompletePageEntity UpdateDataForSokiYoyaku(ReservationCompletePageEntity data, DtaRRInfo dtaRRInfo, RSRsltSection rSRsltSection)
        {
            //「予約・料金情報」の予約番号の表示
            if (dtaRRInfo.Rrinfo != null)
            {
                // The reservation number source is the same as in the transit path,
                // ReservationInfo.ReservedNumber.
                data.TextReservationNumber = string.Format(GetReservationNumberFormat(), dtaRRInfo.Rrinfo.ReservationInfo == null ? string.Empty : dtaRRInfo.Rrinfo.ReservationInfo.ReservedNumber);
            }

            //「ログ情報（出場情報）」の出発駅名、到着駅名
            if (rSRsltSection != null)
            {
                data.TextStartStationName = rSRsltSection.DepartEki;
                data.TextEndStationName = rSRsltSection.ArrivalEki;
                data.BoardingDate = Functions.StringToDateTime(rSRsltSection.DepartYYMMDD, "yyyyMMdd");
                data.TextBoardingDate = data.BoardingDate.ToString("yyyy年MM月dd日");
                data.DepartureTime = Functions.StringToDateTime(rSRsltSection.DepartTHHMM, TIME_FORMAT_HHMM);
                data.TextBoardingTime = data.DepartureTime.ToString(DEPART_TIME_FORMAT);
                data.ArrivalTime = Functions.StringToDateTime(rSRsltSection.ArrivalTHHMM, TIME_FORMAT_HHMM);
                data.TextArrivalTime = data.ArrivalTime.ToString(ARRIVAL_TIME_FORMAT);
            }

            //「共通電文の固定単位情報」の座席情報
            KoteiTaniInfo? koteiTaniInfo = localDataStore.GetDataStore<DtaSokiRsRst>().KoteiTaniInfo;
            // The seat data does not come from the method's parameters. It is read from the
            // DtaSokiRsRst record in localDataStore, through a null-conditional chain that yields
            // null if any level is missing.
            List<StrainInfoArray>? strainInfoArrayList = koteiTaniInfo?.SectionInfo?.StrainInfoArray?.ToList();
            // Only the first train entry is used, and any later entries are ignored. An empty
            // array also yields null here.
            StrainInfoArray? strainInfoArrayItem = strainInfoArrayList?.FirstOrDefault();
            // When no train entry is available, the seat icon and texts are left unchanged. Note
            // that the car-type property on this type is spelled GcsKbt.
            if (strainInfoArrayItem != null)
            {
                //「共通電文の固定単位情報」の予約の種類設備種別、号車付属、個室付属から、座席画像とテキストを取得して表示
                var facilityIconTextResult = new Functions.ResultFacilityIconFileNameAndTextName(
                    strainInfoArrayItem.SetsubiSbt,
                    strainInfoArrayItem.GcsKbt,
                    strainInfoArrayItem.KosituFutai);
                data.ImageSeat = facilityIconTextResult.IconFileName;
                data.TextTypeSeat = facilityIconTextResult.TextName;
                data.TextCommentSeat = facilityIconTextResult.SubText;
            }

            //「料金期間区間情報」からチケット券種と引取場所を取得して表示
            List<RsRyokinKukanArray>? ryokinKukanArrayList = localDataStore.GetDataStore<DtaSokiRsInfo>()?.RyokinKukanArray?.ToList();
            // The first fare-section entry comes from the DtaSokiRsInfo record in localDataStore,
            // and every link in that chain is null-conditional.
            RsRyokinKukanArray? ryokinKukanArrayItem = ryokinKukanArrayList?.FirstOrDefault();
            if (ryokinKukanArrayItem != null)
            {
                // Both the issue method and the equipment type come from the same fare entry. This
                // differs from the other kinds, which take the equipment type from the seat
                // facility.
                GetTicketingName(ryokinKukanArrayItem.HakkenHoshiki, ryokinKukanArrayItem.SetsubiSbt, data);
            }

            // Returns the updated input entity.
            return data;
        }

        /// <summary>
        /// 早期購入促進割引_指定席_予約_割引告知前のUI更新
        /// </summary>
        /// <param name="data">UIデータ</param>
        /// <param name="dtaRRInfo">予約・料金情報の初期データ</param>
        /// <param name="rSRsltSection">ログ情報（出場情報）</param>
        /// <returns>画面表示のデータ</returns>
        private ReservationCompletePageEntity UpdateDataForSokiYoyakuBfrDTDscntPblsh(ReservationCompletePageEntity data, DtaRRInfo dtaRRInfo, RSRsltSection rSRsltSection)
        {
            //「予約・料金情報」の予約番号の表示
            if (dtaRRInfo.Rrinfo != null)
            {
                // From here on the method mirrors the previous one, but reads the change-request
                // records in the store.
                data.TextReservationNumber = string.Format(GetReservationNumberFormat(), dtaRRInfo.Rrinfo.ReservationInfo == null ? string.Empty : dtaRRInfo.Rrinfo.ReservationInfo.ReservedNumber);
            }

            //「ログ情報（出場情報）」の出発駅名、到着駅名
            if (rSRsltSection != null)
            {
                data.TextStartStationName = rSRsltSection.DepartEki;
                data.TextEndStationName = rSRsltSection.ArrivalEki;
                data.BoardingDate = Functions.StringToDateTime(rSRsltSection.DepartYYMMDD, "yyyyMMdd");
                data.TextBoardingDate = data.BoardingDate.ToString("yyyy年MM月dd日");
                data.DepartureTime = Functions.StringToDateTime(rSRsltSection.DepartTHHMM, TIME_FORMAT_HHMM);
                data.TextBoardingTime = data.DepartureTime.ToString(DEPART_TIME_FORMAT);
                data.ArrivalTime = Functions.StringToDateTime(rSRsltSection.ArrivalTHHMM, TIME_FORMAT_HHMM);
                data.TextArrivalTime = data.ArrivalTime.ToString(ARRIVAL_TIME_FORMAT);
            }

            //「共通電文の固定単位情報」の座席情報
            RsChgKoteiTaniInfo? koteiTaniInfo = localDataStore.GetDataStore<DtaSokiRsChgRst>().KoteiTaniInfo;
            // Seat data is read from the DtaSokiRsChgRst record rather than DtaSokiRsRst, using
            // the same first-entry and null-conditional rules.
            List<RsChgStrainInfoArray>? strainInfoArrayList = koteiTaniInfo?.SectionInfo?.StrainInfoArray?.ToList();
            // A missing chain or an empty array gives null, and the seat fields then stay as they
            // were.
            RsChgStrainInfoArray? strainInfoArrayItem = strainInfoArrayList?.FirstOrDefault();
            if (strainInfoArrayItem != null)
            {
                //「共通電文の固定単位情報」の予約の種類設備種別、号車付属、個室付属から、座席画像とテキストを取得して表示
                var facilityIconTextResult = new Functions.ResultFacilityIconFileNameAndTextName(
                    strainInfoArrayItem.SetsubiSbt,
                    strainInfoArrayItem.GcsKbt,
                    strainInfoArrayItem.KosituFutai);
                data.ImageSeat = facilityIconTextResult.IconFileName;
                data.TextTypeSeat = facilityIconTextResult.TextName;
                data.TextCommentSeat = facilityIconTextResult.SubText;
            }

            //「料金期間区間情報」からチケット券種と引取場所を取得して表示
            List<RyokinKukanInfoArray>? ryokinKukanInfoArrayList = localDataStore.GetDataStore<DtaSokiRsChgInfo>()?.RyokinKukanInfoArray?.ToList();
            // The fare entry is the first element of RyokinKukanInfoArray in the DtaSokiRsChgInfo
            // record.
            RyokinKukanInfoArray? ryokinKukanInfoArrayItem = ryokinKukanInfoArrayList?.FirstOrDefault();
            if (ryokinKukanInfoArrayItem != null)
            {
                // The issue method and equipment type both come from that fare entry.
                GetTicketingName(ryokinKukanInfoArrayItem.HakkenHoshiki, ryokinKukanInfoArrayItem.SetsubiSbt, data);
            }

            // Returns the updated input entity.
            return data;
        }

        /// <summary>
        /// 早期購入促進割引_指定席_予約_割引告知後のUI更新
        /// </summary>
        /// <param name="data">UIデータ</param>
        /// <param name="dtaRRInfo">予約・料金情報の初期データ</param>
        /// <param name="rSRsltSection">ログ情報（出場情報）</param>
        /// <returns>画面表示のデータ</returns>
        private ReservationCompletePageEntity UpdateDataForSokiYoyakuAftDTDscntPblsh(ReservationCompletePageEntity data, DtaRRInfo dtaRRInfo, RSRsltSection rSRsltSection)
        {
            //「予約・料金情報」の予約番号の表示
            if (dtaRRInfo.Rrinfo != null)
            {
                // This method's body matches the previous one step for step, so given the same
                // inputs and store contents it produces the same screen data.
                data.TextReservationNumber = string.Format(GetReservationNumberFormat(), dtaRRInfo.Rrinfo.ReservationInfo == null ? string.Empty : dtaRRInfo.Rrinfo.ReservationInfo.ReservedNumber);
            }

            //「ログ情報（出場情報）」の出発駅名、到着駅名
            if (rSRsltSection != null)
            {
                data.TextStartStationName = rSRsltSection.DepartEki;
                data.TextEndStationName = rSRsltSection.ArrivalEki;
                data.BoardingDate = Functions.StringToDateTime(rSRsltSection.DepartYYMMDD, "yyyyMMdd");
                data.TextBoardingDate = data.BoardingDate.ToString("yyyy年MM月dd日");
                data.DepartureTime = Functions.StringToDateTime(rSRsltSection.DepartTHHMM, TIME_FORMAT_HHMM);
                data.TextBoardingTime = data.DepartureTime.ToString(DEPART_TIME_FORMAT);
                data.ArrivalTime = Functions.StringToDateTime(rSRsltSection.ArrivalTHHMM, TIME_FORMAT_HHMM);
                data.TextArrivalTime = data.ArrivalTime.ToString(ARRIVAL_TIME_FORMAT);
            }

            //「共通電文の固定単位情報」の座席情報
            RsChgKoteiTaniInfo? koteiTaniInfo = localDataStore.GetDataStore<DtaSokiRsChgRst>().KoteiTaniInfo;
            // It reads the same DtaSokiRsChgRst record as the previous method.
            List<RsChgStrainInfoArray>? strainInfoArrayList = koteiTaniInfo?.SectionInfo?.StrainInfoArray?.ToList();
            RsChgStrainInfoArray? strainInfoArrayItem = strainInfoArrayList?.FirstOrDefault();
            if (strainInfoArrayItem != null)
            {
                //「共通電文の固定単位情報」の予約の種類設備種別、号車付属、個室付属から、座席画像とテキストを取得して表示
                var facilityIconTextResult = new Functions.ResultFacilityIconFileNameAndTextName(
                    strainInfoArrayItem.SetsubiSbt,
                    strainInfoArrayItem.GcsKbt,
                    strainInfoArrayItem.KosituFutai);
                data.ImageSeat = facilityIconTextResult.IconFileName;
                data.TextTypeSeat = facilityIconTextResult.TextName;
                data.TextCommentSeat = facilityIconTextResult.SubText;
            }

            //「料金期間区間情報」からチケット券種と引取場所を取得して表示
            List<RyokinKukanInfoArray>? ryokinKukanInfoArrayList = localDataStore.GetDataStore<DtaSokiRsChgInfo>()?.RyokinKukanInfoArray?.ToList();
            // It uses the same DtaSokiRsChgInfo fare array, first entry only.
            RyokinKukanInfoArray? ryokinKukanInfoArrayItem = ryokinKukanInfoArrayList?.FirstOrDefault();
            if (ryokinKukanInfoArrayItem != null)
            {
                // The ticket name comes from the fare entry, as in the previous method.
                GetTicketingName(ryokinKukanInfoArrayItem.HakkenHoshiki, ryokinKukanInfoArrayItem.SetsubiSbt, data);
            }

            // Returns the updated input entity.
            return data;
        }

        /// <summary>
        /// 早期購入促進割引_指定席_予約_途中下車後のUI更新
        /// </summary>
        /// <param name="data">UIデータ</param>
        /// <param name="dtaRRInfo">予約・料金情報の初期データ</param>
        /// <param name="nADtilSection">運賃区間情報</param>
        /// <param name="rSRsltSection">ログ情報（出場情報）</param>
        /// <returns>画面表示のデータ</returns>
        private ReservationCompletePageEntity UpdateDataForSokiYoyakuAftStDscntPblsh(ReservationCompletePageEntity data, DtaRRInfo dtaRRInfo, NADtilSection nADtilSection, RSRsltSection rSRsltSection)
        {
            //「予約・料金情報」の予約番号の表示
            if (dtaRRInfo.Rrinfo != null)
            {
                // The data sources match the transit path: the number comes from ReservationInfo,
                // the schedule from the exit-log section, and the seat and ticket data from the
                // fare section.
                data.TextReservationNumber = string.Format(GetReservationNumberFormat(), dtaRRInfo.Rrinfo.ReservationInfo == null ? string.Empty : dtaRRInfo.Rrinfo.ReservationInfo.ReservedNumber);
            }

            //「ログ情報（出場情報）」の出発駅名、到着駅名
            if (rSRsltSection != null)
            {
                data.TextStartStationName = rSRsltSection.DepartEki;
                data.TextEndStationName = rSRsltSection.ArrivalEki;
                data.BoardingDate = Functions.StringToDateTime(rSRsltSection.DepartYYMMDD, "yyyyMMdd");
                data.TextBoardingDate = data.BoardingDate.ToString("yyyy年MM月dd日");
                data.DepartureTime = Functions.StringToDateTime(rSRsltSection.DepartTHHMM, TIME_FORMAT_HHMM);
                data.TextBoardingTime = data.DepartureTime.ToString(DEPART_TIME_FORMAT);
                data.ArrivalTime = Functions.StringToDateTime(rSRsltSection.ArrivalTHHMM, TIME_FORMAT_HHMM);
                data.TextArrivalTime = data.ArrivalTime.ToString(ARRIVAL_TIME_FORMAT);
            }

            //「運賃区間情報」の座席情報
            NADtilFacility? facility = null;
            // The seat facility comes from the fare section, not from the store.
            if (nADtilSection != null)
            {
                facility = nADtilSection.Facility;
            }
            if (facility != null)
            {
                //予約の種類設備種別、号車付属、個室付属から、座席画像とテキストを取得して表示
                var facilityIconTextResult = new Functions.ResultFacilityIconFileNameAndTextName(
                    facility.SetsubiSbt,
                    facility.GcSkbt,
                    facility.KosituFutai);
                data.ImageSeat = facilityIconTextResult.IconFileName;
                data.TextTypeSeat = facilityIconTextResult.TextName;
                data.TextCommentSeat = facilityIconTextResult.SubText;
            }

            //「運賃区間情報」からチケット券種と引取場所を取得して表示
            if (nADtilSection != null)
            {
                // KippuKbn and the facility's equipment type, or an empty string, are passed to
                // the ticket lookup.
                GetTicketingName(nADtilSection.KippuKbn, facility == null ? string.Empty : facility.SetsubiSbt, data);
            }

            // Returns the updated input entity.
            return data;
        }

        /// <summary>
        /// クレジット-予約変更（先得）-予約のUI更新
        /// </summary>
        /// <param name="data">UIデータ</param>
        /// <param name="dtaRRInfo">予約・料金情報の初期データ</param>
        /// <param name="nADtilSection">運賃区間情報</param>
        /// <returns>画面表示のデータ</returns>
        private ReservationCompletePageEntity UpdateDataForCreditChangeAdvance(ReservationCompletePageEntity data, DtaRRInfo dtaRRInfo, NADtilSection nADtilSection)
        {
            //「予約・料金情報」の予約番号の表示
            if (dtaRRInfo.Rrinfo != null)
            {
                // Uses the advance reservation number of the first receipt only, with none of the
                // latest-date selection the Chiceres path applies.
                data.TextReservationNumber = string.Format(GetReservationNumberFormat(), dtaRRInfo.Rrinfo.ReceiptInfo != null && dtaRRInfo.Rrinfo.ReceiptInfo.Length > 0 ? dtaRRInfo.Rrinfo.ReceiptInfo[0].ReservedInAdvanceNumber : string.Empty);
            }

            //「運賃区間情報」の出発駅名、到着駅名
            if (nADtilSection != null)
            {
                data.TextStartStationName = nADtilSection.DepartEki;
                data.TextEndStationName = nADtilSection.ArrivalEki;
                // Every schedule field here comes from the fare section, whose values carry a full
                // fourteen-digit date and time. BoardingDate and DepartureTime are both parsed
                // from the same DateTimeOfUse value.
                data.BoardingDate = Functions.StringToDateTime(nADtilSection.DateTimeOfUse, "yyyyMMddHHmmss");
                data.TextBoardingDate = data.BoardingDate.ToString("yyyy年MM月dd日");
                // This is the same parse as for BoardingDate. The date display shows only its date
                // part, and the departure text uses DEPART_TIME_FORMAT.
                data.DepartureTime = Functions.StringToDateTime(nADtilSection.DateTimeOfUse, "yyyyMMddHHmmss");
                data.TextBoardingTime = data.DepartureTime.ToString(DEPART_TIME_FORMAT);
                // The arrival time has its own full date-time value, DateTimeOfArrival.
                data.ArrivalTime = Functions.StringToDateTime(nADtilSection.DateTimeOfArrival, "yyyyMMddHHmmss");
                data.TextArrivalTime = data.ArrivalTime.ToString(ARRIVAL_TIME_FORMAT);
            }

            //「運賃区間情報」の座席情報
            NADtilFacility? facility = null;
            // The section is null-checked again here because the schedule block above may have
            // been skipped on its own.
            if (nADtilSection != null)
            {
                facility = nADtilSection.Facility;
            }
            if (facility != null)
            {
                //予約の種類設備種別、号車付属、個室付属から、座席画像とテキストを取得して表示
                var facilityIconTextResult = new Functions.ResultFacilityIconFileNameAndTextName(
                    facility.SetsubiSbt,
                    facility.GcSkbt,
                    facility.KosituFutai);
                data.ImageSeat = facilityIconTextResult.IconFileName;
                data.TextTypeSeat = facilityIconTextResult.TextName;
                data.TextCommentSeat = facilityIconTextResult.SubText;
            }

            //「運賃区間情報」からチケット券種と引取場所を取得して表示
            if (nADtilSection != null)
            {
                // KippuKbn is combined with the facility's equipment type, or with an empty string
                // when there is no facility.
                GetTicketingName(nADtilSection.KippuKbn, facility == null ? string.Empty : facility.SetsubiSbt, data);
            }

            // Returns the same entity that was passed in, updated in place.
            return data;
        }
    }
}
