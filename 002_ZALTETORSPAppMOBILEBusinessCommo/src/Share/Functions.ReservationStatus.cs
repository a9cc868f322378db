/*
 * Works out reservation and ticket states from reservation details (DtaNadtil) narrowed to one
 * hope number (KiboNo), and returns each state as a short code string. GetSettlementStatus, built
 * on GetPayment, is shared by the refund, cancel and change checks; IsBeforeDeparture supplies
 * their "still ahead" test against a business date. Other helpers derive ride dates and reception
 * windows from app settings, read screen state, detect transport disruption, and build display
 * text. The overloads for order ids, class names, train names and discount names each end in one
 * string-based ConcatenateID or in JoinNames, so the joining rules live in one place.
 */
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// 業務共通関数：予約・乗車券の状態判定、申込内容の編集
    /// </summary>
    public static partial class Functions
    {
        #region 定数
        /// <summary>予約状態：取消済</summary>
        private const string YOYAKU_STATUS_CANCELED = "9";
        /// <summary>支払区分：クレジットカード</summary>
        private const string SHIHARAI_KBN_CREDIT = "1";
        /// <summary>設備種別：自由席</summary>
        private const string SETSUBI_SBT_FREE = "9";
        /// <summary>きっぷ区分：紙のきっぷ（アプリで扱えない。2 えきねっとeチケット、3 チケットレス、4 QRチケット）</summary>
        private const string KIPPU_KBN_PAPER = "1";
        /// <summary>輸送障害なし</summary>
        private const string YUSO_STATUS_NORMAL = "0";
        #endregion

        #region 予約の状態
        private static IEnumerable<NADtilReservation> GetReservations(DtaNadtil aDtaNadtil, int aKiboNo)
        {
            // A null detail or reservation list gives an empty sequence. Any over it is then
            // false, and the All-based check in CheckStatus needs its own Count guard.
            return aDtaNadtil?.Reservations?.Where(x => x.KiboNo == aKiboNo) ?? Enumerable.Empty<NADtilReservation>();
        }

        private static NADtilPayment GetPayment(DtaNadtil aDtaNadtil, int aKiboNo)
        {
            // Falls back to the first payment when none has this hope number, so a single shared
            // payment applies to every hope.
            return aDtaNadtil?.Payments?.FirstOrDefault(x => x.KiboNo == aKiboNo) ?? aDtaNadtil?.Payments?.FirstOrDefault();
        }

        private static bool IsBeforeDeparture(NADtilReservation aReservation, string aBusinessDate)
        {
            // The test is strictly later: a departure equal to the business date counts as already
            // departed. A null reservation counts as not before departure.
            return aReservation != null && StringToDateTime(aReservation.DateTimeOfUse) > StringToDateTime(aBusinessDate);
        }

        /// <summary>
        /// 予約の状態："A" 取消済、"B" 乗車済（全区間の出発時刻経過）、"C" 支払期限切れ、"0" それ以外
        /// </summary>
        public static string CheckStatus(DtaNadtil aDtaNadtil, int aKiboNo)
        {
            if (aDtaNadtil == null)
            {
                return "0";
            }
            // The checks run in priority order. Cancelled wins over departed, which wins over an
            // expired payment, so a cancelled reservation whose trains have all left still returns
            // "A".
            if (aDtaNadtil.YoyakuStatus == YOYAKU_STATUS_CANCELED)
            {
                return "A";
            }
            var reservations = GetReservations(aDtaNadtil, aKiboNo).ToList();
            // This uses the device clock, not a business date. The Count guard is needed because
            // All is true for an empty list.
            if (reservations.Count > 0 && reservations.All(x => StringToDateTime(x.DateTimeOfUse) < DateTime.Now))
            {
                return "B";
            }
            var payment = GetPayment(aDtaNadtil, aKiboNo);
            // An expired deadline counts only when the payment is unsettled.
            if (payment != null && !payment.KessaiFlg && payment.KigenTyokaFlg)
            {
                return "C";
            }
            return "0";
        }

        /// <summary>
        /// 決済状態："0" 未決済（支払期限内）、"1" 未決済（支払期限切れ）、"2" 決済済（クレジットカード）、"3" 決済済（その他）
        /// </summary>
        public static string GetSettlementStatus(DtaNadtil aDtaNadtil, int aKiboNo)
        {
            var payment = GetPayment(aDtaNadtil, aKiboNo);
            if (payment == null || !payment.KessaiFlg)
            {
                // A missing payment counts as unsettled within its deadline and gives "0".
                return payment != null && payment.KigenTyokaFlg ? "1" : "0";
            }
            // A settled payment of any kind other than "1", including empty, gives "3".
            return payment.ShiharaiKbn == SHIHARAI_KBN_CREDIT ? "2" : "3";
        }

        /// <summary>
        /// 払戻できるか："1" 決済済で出発前、"0" それ以外
        /// </summary>
        public static string CheckRefund(DtaNadtil aDtaNadtil, string aBusinessDate, int aKiboNo, DtaTAMilt aDtaTAMilt)
        {
            // A refund needs a settled payment ("2"/"3"), a reservation that is not cancelled, and
            // at least one reservation of this hope that departs after the business date.
            if (GetSettlementStatus(aDtaNadtil, aKiboNo) is "0" or "1" || aDtaNadtil.YoyakuStatus == YOYAKU_STATUS_CANCELED)
            {
                return "0";
            }
            return GetReservations(aDtaNadtil, aKiboNo).Any(x => IsBeforeDeparture(x, aBusinessDate)) ? "1" : "0";
        }

        /// <summary>
        /// 取消できるか："1" 未決済で出発前、"0" それ以外
        /// </summary>
        public static string CheckCancel(ILocalDataStore aLocalDataStore, DtaNadtil aDtaNadtil, string aBusinessDate, int aKiboNo, DtaTAMilt aDtaTAMilt)
        {
            // This mirrors CheckRefund with the settlement test reversed: cancelling needs an
            // unsettled payment ("0"/"1").
            if (GetSettlementStatus(aDtaNadtil, aKiboNo) is "2" or "3" || aDtaNadtil.YoyakuStatus == YOYAKU_STATUS_CANCELED)
            {
                return "0";
            }
            return GetReservations(aDtaNadtil, aKiboNo).Any(x => IsBeforeDeparture(x, aBusinessDate)) ? "1" : "0";
        }

        /// <summary>
        /// 変更できるか："1" 往路出発前（全体を変更）、"2" 往路出発後で復路出発前（復路のみ変更）、"3" 未決済で出発前（変更には決済が要る）、"0" 変更不可
        /// </summary>
        public static string CheckChangeable(ILocalDataStore aLocalDataStore, DtaNadtil aDtaNadtil, string aBusinessDate, int aKiboNo, DtaTAMilt aDtaTAMilt)
        {
            // Only an explicit false in YusoJhohenKahi blocks changes, alongside a null detail or
            // cancellation.
            if (aDtaNadtil == null || aDtaNadtil.YoyakuStatus == YOYAKU_STATUS_CANCELED || aDtaNadtil.YusoJhohenKahi == false)
            {
                return "0";
            }
            var reservations = GetReservations(aDtaNadtil, aKiboNo).ToList();
            // An unsettled reservation with any departure still ahead gives "3" before the
            // outbound and return checks run.
            if (GetSettlementStatus(aDtaNadtil, aKiboNo) is "0" or "1" && reservations.Any(x => IsBeforeDeparture(x, aBusinessDate)))
            {
                return "3";
            }
            // If no reservation has this OfukuKbn, FirstOrDefault gives null, IsBeforeDeparture
            // treats it as not before departure, and the next check runs.
            if (IsBeforeDeparture(reservations.FirstOrDefault(x => x.OfukuKbn == Constant.TEXT_1), aBusinessDate))
            {
                return "1";
            }
            if (IsBeforeDeparture(reservations.FirstOrDefault(x => x.OfukuKbn == Constant.TEXT_2), aBusinessDate))
            {
                return "2";
            }
            return "0";
        }

        /// <summary>
        /// ICカード（IDi）を変更できるか："1" ICで乗車する予約の出発前、"0" それ以外
        /// </summary>
        public static string CheakIDiChange(DtaNadtil aDtaNadtil, string aBusinessDate, int aKiboNo, DtaTAMilt aDtaTAMilt)
        {
            if (aDtaNadtil == null || aDtaNadtil.YoyakuStatus == YOYAKU_STATUS_CANCELED)
            {
                return "0";
            }
            // Only reservations marked KippuIc count. The first one found still ahead of the
            // business date gives "1".
            return GetReservations(aDtaNadtil, aKiboNo).Any(x => x.KippuIc && IsBeforeDeparture(x, aBusinessDate)) ? "1" : "0";
        }

        /// <summary>
        /// チケットレスを複数の希望で申し込んでいるか："1" 複数、"0" それ以外
        /// </summary>
        public static string CheckTicketLessMultiple(DtaNadtil aDtaNadtil)
        {
            // Counts distinct hope numbers among ticketless reservations. Two ticketless
            // reservations that share hope 1 count once, giving "0".
            int count = aDtaNadtil?.Reservations?.Where(x => x.KippuTikeresu).Select(x => x.KiboNo).Distinct().Count() ?? 0;
            return count > 1 ? "1" : "0";
        }

        /// <summary>
        /// 事前受付（複数日）の申込が受付中か："1" 受付中の申込があり、業務日付がその乗車日前
        /// </summary>
        public static string CheckTicketLessMultipleReceptionTime(ILocalDataStore aLocalDataStore, DtaTAMilt aDtaTAMilt, string aBusinessDate)
        {
            // Any reservation riding after the business date gives "1". Null data or an empty list
            // gives "0".
            return aDtaTAMilt?.Reservations?.Any(x => StringToDateTime(x.DateTimeOfUse) > StringToDateTime(aBusinessDate)) == true ? "1" : "0";
        }

        /// <summary>
        /// アプリで扱えない予約か："1" 扱えない券種、またはクレジットカード以外の支払、"0" 扱える
        /// </summary>
        public static string CheckNotAvailableApp(DtaNadtil aDtaNadtil)
        {
            if (aDtaNadtil?.Reservations == null)
            {
                return "0";
            }
            // One paper-ticket section anywhere marks the whole detail as unavailable.
            bool notAvailableTicket = aDtaNadtil.Reservations
                .SelectMany(x => x.Sections ?? Array.Empty<NADtilSection>())
                .Any(x => x.KippuKbn == KIPPU_KBN_PAPER);
            // Only settled payments with a non-empty kind other than credit count. Unsettled
            // payments and those with a blank kind are ignored.
            bool notCredit = aDtaNadtil.Payments?.Any(x => x.KessaiFlg && !string.IsNullOrEmpty(x.ShiharaiKbn) && x.ShiharaiKbn != SHIHARAI_KBN_CREDIT) == true;
            return notAvailableTicket || notCredit ? "1" : "0";
        }

        /// <summary>
        /// 全区間が自由席か："1" 全区間自由席、"0" それ以外
        /// </summary>
        public static string CheckAllFreeSeats(DtaNadtil aDtaNadtil, string aOperationMode)
        {
            // Reservations are filtered by the detail's own KiboNo. With no sections the result is
            // "0", so an empty reservation is never reported as all free seating.
            var sections = GetReservations(aDtaNadtil, aDtaNadtil?.KiboNo ?? 0).SelectMany(x => x.Sections ?? Array.Empty<NADtilSection>()).ToList();
            return sections.Count > 0 && sections.All(x => x.Facility?.SetsubiSbt == SETSUBI_SBT_FREE) ? "1" : "0";
        }

        /// <summary>
        /// 仮予約テーブルの削除時刻（アプリ設定 DeleteTentativeReservationTime）を過ぎたか
        /// </summary>
        public static bool IsOverDeleteTentativeReservationTableTime(ILocalDataStore aLocalDataStore, string aBusinessDate)
        {
            // An empty setting means the time is never passed, so the result is false.
            string time = GetAppSettingOrEmpty(aLocalDataStore.GetDataStore<AppSettings>(), APP_SETTING_KEY_DELETE_TENTATIVE_RESERVATION_TIME);
            if (string.IsNullOrEmpty(time))
            {
                return false;
            }
            // Only the time of day is compared, on any date: a business time of 23:30 against a
            // setting of 23:00 gives true.
            return StringToDateTime(aBusinessDate).TimeOfDay >= StringToTimeSpan(time);
        }

        /// <summary>
        /// 乗車日が、カレンダー選択日の1か月後から7日を超えるか（回数券の発売日から1か月の判定）
        /// </summary>
        public static bool IsOverOneMonthAftersSevenDaysIncludesCalendarSelectionDete(ILocalDataStore aLocalDataStore, string aCalendarSelectionDate, string aDateTimeOfUse)
        {
            if (string.IsNullOrEmpty(aCalendarSelectionDate) || string.IsNullOrEmpty(aDateTimeOfUse))
            {
                return false;
            }
            // The limit is the selection date plus one month, then plus seven days. AddMonths
            // clamps to the month end, so the 31st followed by a 30-day month lands on the 30th
            // before the seven days are added.
            DateTime limit = StringToDateTime(aCalendarSelectionDate.Substring(0, Math.Min(8, aCalendarSelectionDate.Length))).AddMonths(1).AddDays(7);
            // Only the date part of the ride is compared, with a strict >, so a ride on the limit
            // day itself is not over.
            return StringToDateTime(aDateTimeOfUse).Date > limit;
        }

        /// <summary>
        /// 乗車日が事前受付期間内か
        /// </summary>
        public static bool AdvanceReceptionPeriodJudgment(ILocalDataStore aLocalDataStore, string aRideDate, string aBusinessDate)
        {
            var range = Sub.SubFunction.BizComParts10_GetAdvanceReception(aLocalDataStore, aBusinessDate);
            DateTime ride = StringToDateTime(aRideDate).Date;
            // Both bounds are inclusive at day level. A null range (no advance reception
            // available) gives false.
            return range.HasValue && range.Value.FromDate.Date <= ride && ride <= range.Value.ToDate.Date;
        }

        /// <summary>
        /// 通常予約の受付期間：業務日付から ReserveRangeByMonth/ReserveRangeByDay 先まで（乗車変更は業務日付から）
        /// </summary>
        public static ResultAdvanceReceptionDateObject GetNormalReception(ILocalDataStore aLocalDataStore, string aBusinessDate, string aOperationMode)
        {
            AppSettings appSettings = aLocalDataStore.GetDataStore<AppSettings>();
            // The start is the date part of the business date. The end is counted forward from it
            // by the month and day amounts in the app settings.
            string baseDate = aBusinessDate.Substring(0, 8);
            string last = BusinessRelatedDateCalculation(baseDate, PastOrFutureFlag.Future,
                appSettings.GetAppSettingData(Constant.AppSettingConstant.APP_SETTING_KEY_RESERVE_RANGE_BY_MONTH).ToInt(),
                appSettings.GetAppSettingData(Constant.AppSettingConstant.APP_SETTING_KEY_RESERVE_RANGE_BY_DAY).ToInt());
            return new ResultAdvanceReceptionDateObject
            {
                FromDate = StringToDateTime(baseDate),
                ToDate = StringToDateTime(last)
            };
        }

        /// <summary>
        /// 日またぎを考慮した乗車日：出発時刻が業務開始前（4時前）なら前日を乗車日とする（逆方向は翌日）
        /// </summary>
        public static string GetDtaScrSttSelectRideDateCalculationStraddlingDay(DtaScrStt aDtaScrStt, string aDateTimeOfUse, NormalOrReverseFlag aFlag)
        {
            DateTime dt = StringToDateTime(aDateTimeOfUse);
            // An unparseable time (MinValue) falls back to the screen's selected ride date, which
            // may be null.
            if (dt == DateTime.MinValue)
            {
                return aDtaScrStt?.SelectRideDate;
            }
            // Hours 0–3 move the date. With Normal, a 02:30 ride moves back to the previous day;
            // with the other flag it moves forward one day. Times from 04:00 keep their date.
            if (dt.Hour < 4)
            {
                dt = aFlag == NormalOrReverseFlag.Normal ? dt.AddDays(-1) : dt.AddDays(1);
            }
            return dt.ToString("yyyyMMdd");
        }
        #endregion

        #region 画面状態
        /// <summary>
        /// 乗車変更か
        /// </summary>
        public static bool CheckJoshahenko(DtaScrStt aDtaScrStt)
        {
            return aDtaScrStt?.JoshahenkoKbn == Constant.TEXT_1;
        }

        /// <summary>
        /// 決済を伴う申込か（通常申込・乗車変更）
        /// </summary>
        public static bool IsKessai(DtaScrStt aDtaScrStt)
        {
            // OperationMode is parsed by GetEnumType, so either "5" or the member name works. A
            // null screen state gives a null mode, which matches no member and returns false.
            var mode = aDtaScrStt?.OperationMode.GetEnumType<eOperationMode>();
            return mode == eOperationMode.NomalApplication || mode == eOperationMode.RideChange || mode == eOperationMode.RideChangeReturnTripOnly;
        }

        /// <summary>
        /// 決済を伴う支払か
        /// </summary>
        public static bool IsKessai(DtaPYDtil aDtaPYDtil)
        {
            // Any non-empty settlement kind counts as paying.
            return aDtaPYDtil != null && !string.IsNullOrEmpty(aDtaPYDtil.KessaiSbt);
        }

        /// <summary>
        /// 日時変更が復路のみか
        /// </summary>
        public static bool IsDayTimeChgReturnPathOnly(DtaScrStt aDtaScrStt)
        {
            return aDtaScrStt?.OperationMode.GetEnumType<eOperationMode>() == eOperationMode.RideChangeReturnTripOnly;
        }
        #endregion

        #region 輸送障害
        /// <summary>
        /// 輸送障害（運休・遅延など）が発生しているか
        /// </summary>
        public static bool IsYusoSyogai(this string aYusoStatus)
        {
            // Leading zeros are stripped, so "0", "00" and " 0 " mean no disruption, while "01" or
            // "A" mean disruption.
            return !string.IsNullOrEmpty(aYusoStatus) && aYusoStatus.Trim().TrimStart('0').Length > 0;
        }

        /// <summary>
        /// 区間に輸送障害があれば経路に警告を付ける
        /// </summary>
        public static void IsYusoSyogaiPath(string aYusoStatus, ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.Path aPath)
        {
            // This only ever sets the mark. An existing warning is never cleared here.
            if (aPath != null && IsYusoSyogai(aYusoStatus))
            {
                aPath.WarningMark = true;
            }
        }
        #endregion

        #region 申込内容の編集（決済不正検知）
        /// <summary>
        /// 注文ID（PNR参照-予約順番号）
        /// </summary>
        public static string ConcatenateID(DtaNadtil aDtaNadtil)
        {
            return ConcatenateID(aDtaNadtil?.DateOfUse, aDtaNadtil?.PnrRef, aDtaNadtil?.YoyakujyunNo?.ToString());
        }

        public static string ConcatenateID(DtaRLInfo aDtaRLInfo, DtaRSRute aDtaRSRute)
        {
            // Receipt data wins field by field over reservation info. The date falls back to the
            // first route's departure date.
            var receipt = aDtaRLInfo?.ReceiptInfo?.FirstOrDefault();
            string pnr = receipt?.PnrReference ?? aDtaRLInfo?.ReservationInfo?.PnrReference;
            string order = receipt?.OrderOfReserved?.ToString() ?? aDtaRLInfo?.ReservationInfo?.OrderOfReserved.ToString();
            string date = receipt?.DateOfUse ?? aDtaRSRute?.RouteInfos?.FirstOrDefault()?.DepartYYMMDD;
            return ConcatenateID(date, pnr, order);
        }

        public static string ConcatenateID(DtaSokiRsChgRst aDtaSokiRsChgRst)
        {
            var info = aDtaSokiRsChgRst?.YoyakuKanrenInfo;
            // The date part is today's device date, not the date of use.
            return ConcatenateID(DateTime.Now.ToString("yyyyMMdd"), info?.PnrRef, info?.YoyakujyunNo.ToString());
        }

        public static string ConcatenateID(string aDate, string aPnrRef, string aOrder)
        {
            // Null or empty parts are dropped, not left as empty segments: date D, PNR "ABC" and
            // order "2" give "D-ABC-2", and a missing PNR gives "D-2".
            return string.Join("-", new[] { aDate, aPnrRef, aOrder }.Where(x => !string.IsNullOrEmpty(x)));
        }

        /// <summary>
        /// 座席の種別名
        /// </summary>
        public static string ConcatenateClass(NADtilSection aSection, DtaRSRslt aDtaRSRslt = null, string aOfukuKbn = null, DtaScrStt aDtaScrStt = null)
        {
            if (aSection == null)
            {
                return string.Empty;
            }
            // The section's own seat-type name wins. Otherwise the facility code's fixed name is
            // used, which is empty for unknown codes.
            return !string.IsNullOrEmpty(aSection.ZasekiSbtNm) ? aSection.ZasekiSbtNm : GetSetsubiSbtName(aSection.Facility?.SetsubiSbt);
        }

        public static string ConcatenateClass(NADtilSection aSection, DtaRSRslt aDtaRSRslt, string aOfukuKbn, string aOperationMode)
        {
            // The typed null selects the DtaScrStt overload, so this call does not resolve back to
            // itself.
            return ConcatenateClass(aSection, aDtaRSRslt, aOfukuKbn, (DtaScrStt)null);
        }

        public static string ConcatenateClass(RsChgStrainInfoArray aStrainInfo)
        {
            return GetSetsubiSbtName(aStrainInfo?.SetsubiSbt);
        }

        public static string ConcatenateClass(RSRuteSection aSection, DtaRSRslt aDtaRSRslt = null, string aOfukuKbn = null)
        {
            // The facility comes from seat selection first and from the seat request second. None
            // gives an empty name.
            return GetSetsubiSbtName(CheckSeatSelectionOrSeatRequest(aSection?.HcTrain)?.SetsubiSbt);
        }

        public static string ConcatenateClass(RSRuteSection aSection, DtaRCSeat aDtaRCSeat, DtaRSRslt aDtaRSRslt, string aOfukuKbn)
        {
            return ConcatenateClass(aSection, aDtaRSRslt, aOfukuKbn);
        }

        public static string ConcatenateClass(RSRuteSection aSection, DtaRSRslt aDtaRSRslt, string aOfukuKbn, string aOperationMode)
        {
            return ConcatenateClass(aSection, aDtaRSRslt, aOfukuKbn);
        }

        /// <summary>
        /// 列車名（区間の列車名を「・」で結合）
        /// </summary>
        public static string ConcatenateTrainNameFromDSAJS112(IEnumerable<NADtilReservation> aReservations)
        {
            // All sections of all reservations are flattened. JoinNames then removes blank and
            // repeated train names.
            return JoinNames(aReservations?.SelectMany(x => x.Sections ?? Array.Empty<NADtilSection>()).Select(x => x.TrainMei));
        }

        public static string ConcatenateTrainNameFromDSAJS112(IEnumerable<NADtilSection> aSections, IEnumerable<NADtilSection> aSections2 = null)
        {
            // When the second list is given, it replaces the first entirely.
            return JoinNames((aSections2 ?? aSections)?.Select(x => x.TrainMei));
        }

        public static string ConcatenateTrainNameFromDSAJS112(IEnumerable<NADtilSection> aSections, IEnumerable<RSRuteSection> aRuteSections)
        {
            // Names come only from the route sections' trains. A null train or train name is
            // dropped by JoinNames.
            return JoinNames(aRuteSections?.Select(x => x.HcTrain?.Train?.TrainName));
        }

        public static string ConcatenateTrainNameFromDSAJS112(DtaRSRute aDtaRSRute)
        {
            return JoinNames(aDtaRSRute?.RouteInfos?.SelectMany(x => x.Sections ?? Array.Empty<RSRuteSection>()).Select(x => x.HcTrain?.Train?.TrainName));
        }

        public static string ConcatenateTrainNameFromDSAJS172(IEnumerable<NADtilReservation> aReservations)
        {
            return ConcatenateTrainNameFromDSAJS112(aReservations);
        }

        public static string ConcatenateTrainNameFromDSAJS172(DtaRSRute aDtaRSRute)
        {
            return ConcatenateTrainNameFromDSAJS112(aDtaRSRute);
        }

        public static string ConcatenateTrainNameFromDSAJS172(IEnumerable<NADtilSection> aSections, RouteInfo aRouteInfo, DtaScrStt aDtaScrStt)
        {
            // Reservation sections take priority whenever they are non-null, even if empty. Route
            // info is used only when they are null.
            if (aSections != null)
            {
                return JoinNames(aSections.Select(x => x.TrainMei));
            }
            return JoinNames(aRouteInfo?.Sections?.Select(x => x.HcTrain?.Train?.TrainName));
        }

        /// <summary>
        /// 割引名（区間の割引名を「・」で結合）
        /// </summary>
        public static string ConcatenateWaribikiFromDSAJS112(IEnumerable<NADtilReservation> aReservations)
        {
            return JoinNames(aReservations?.SelectMany(x => x.Sections ?? Array.Empty<NADtilSection>()).Select(x => x.RyoukinWaribiki));
        }

        public static string ConcatenateWaribikiFromDSAJS112(IEnumerable<NADtilSection> aSections, object aSection = null)
        {
            return JoinNames(aSections?.Select(x => x.RyoukinWaribiki));
        }

        public static string ConcatenateWaribikiFromDSAJS112(DtaRSRute aDtaRSRute)
        {
            return JoinNames(aDtaRSRute?.RouteInfos?.SelectMany(x => x.ExTickets ?? Array.Empty<RSRuteExTicket>()).Select(x => x.KiwariWamei));
        }

        public static string ConcatenateWaribikiFromDSAJS172(IEnumerable<NADtilReservation> aReservations)
        {
            return ConcatenateWaribikiFromDSAJS112(aReservations);
        }

        public static string ConcatenateWaribikiFromDSAJS172(DtaRSRute aDtaRSRute)
        {
            return ConcatenateWaribikiFromDSAJS112(aDtaRSRute);
        }

        public static string ConcatenateWaribikiFromDSAJS172(NADtilReservation aReservation, RouteInfo aRouteInfo, DtaScrStt aDtaScrStt)
        {
            if (aReservation != null)
            {
                // A single reservation is wrapped in an array so it goes through the same
                // flatten-and-join path.
                return ConcatenateWaribikiFromDSAJS112(new[] { aReservation });
            }
            return JoinNames(aRouteInfo?.ExTickets?.Select(x => x.KiwariWamei));
        }

        private static string JoinNames(IEnumerable<string> aNames)
        {
            // Blank names are dropped and duplicates removed in first-seen order: ["A", "", "B",
            // "A"] gives "A・B". A null sequence gives empty text.
            return aNames == null ? string.Empty : string.Join("・", aNames.Where(x => !string.IsNullOrEmpty(x)).Distinct());
        }

        /// <summary>
        /// 座席指定（座席表で選択）か座席希望（条件指定）の設備
        /// </summary>
        public static RSRuteFacility CheckSeatSelectionOrSeatRequest(RSRuteHcTrain aHcTrain)
        {
            // Takes the first seat-selection entry that has a facility, then the seat request's
            // facility. If neither exists, the result is null.
            return aHcTrain?.SeatSelection?.FirstOrDefault(x => x.Facility != null)?.Facility ?? aHcTrain?.SeatRequest?.Facility;
        }

        /// <summary>
        /// 区間の到着日時（UNIX時間）
        /// </summary>
        public static long CheckDateTime(RSRuteSection aSection)
        {
            if (aSection == null)
            {
                return 0;
            }
            // A null section gives 0 instead of a timestamp.
            return CheckDateTime(aSection.DepartYYMMDD, aSection.DepartTHHMM, aSection.ArrivalTHHMM);
        }

        /// <summary>
        /// 到着日時（UNIX時間）：到着時刻が出発時刻より前なら翌日着
        /// </summary>
        public static long CheckDateTime(string aDepartYYMMDD, string aDepartTHHMM, string aArrivalTHHMM)
        {
            DateTime depart = StringToDateTime(aDepartYYMMDD, "yyyyMMdd");
            DateTime arrival = depart.Add(StringToTimeSpan(aArrivalTHHMM));
            // An arrival time earlier than the departure time means the train arrives after
            // midnight. Depart 23:30 and arrive 00:45 on day D give D+1 00:45. Equal times stay on
            // the same day. The departure time is used only for this comparison.
            if (StringToTimeSpan(aArrivalTHHMM) < StringToTimeSpan(aDepartTHHMM))
            {
                arrival = arrival.AddDays(1);
            }
            // The arrival is formatted as yyyyMMddHHmm before conversion, so seconds are always
            // zero.
            return arrival.ToString("yyyyMMddHHmm").ConvertToUnixEpoc();
        }

        /// <summary>
        /// 乗車券の有効開始日（UNIX時間）
        /// </summary>
        public static long SetDateTime(NADtilTicket aTicket)
        {
            // A null ticket passes a null ValidFrom straight to the conversion.
            return ConvertToUnixEpocYYMMDD(aTicket?.ValidFrom);
        }
        #endregion
    }
}
