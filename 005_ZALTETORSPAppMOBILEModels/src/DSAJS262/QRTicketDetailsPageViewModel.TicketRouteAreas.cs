/*
 * Builds the display models for the QR ticket detail page from the reservation data held in
 * localDataStore. CreateQRTicketRouteDataByDtaNadtil and CreateEOrZaiTicketRouteDataByDtaNadtil
 * each turn one NADtilReservation into a RouteEntity. Each first fills the header fields, then
 * adds one SectionEntity per section, with seat rows shaped by the pattern that GetSeatState
 * returns. Only the QR builder also adds the QR number, the application counts, the fare tickets
 * and the usage guide. The helper methods write into the RouteEntity they are given rather than
 * returning a value, so a later step can read what an earlier step set.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DB;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.Collections.ObjectModel;
using System.Data;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS262
{
    /// <summary>
    /// QRチケット詳細画面のビューモデル
    /// </summary>
    public partial class QRTicketDetailsPageViewModel : BusinessViewModel
    {
        #region 乗車券情報作成
        /// <summary>
        /// 乗車券情報作成
        /// </summary>
        /// <param name="aRouteInfo"></param>
        /// <returns></returns>
        private RouteEntity CreateQRTicketRouteDataByDtaNadtil(NADtilReservation aRouteInfo,int aKiboNo)
        {
            var routeEntity = new RouteEntity();

            // DtaNadtil is read once here and shared by the QR number, passenger and seat steps
            // below; the helpers it calls fetch it again on their own.
            DtaNadtil nadtilData = localDataStore.GetDataStore<DtaNadtil>();

            // 利用日
            DateTime nadtilSysDate = Functions.StringToDateTime(aRouteInfo.DateTimeOfUse);

            // Q券発券時刻
            DateTime qTicketIssueTime = Functions.StringToDateTime(localDataStore.GetDataStore<AppSettings>().GetAppSettingData("QrTicketIssueTime"));
            // Combines the date part of the use date with the configured issue time; for example,
            // a use date of day D and a setting of 10:00:00 give day D at 10:00:00, the moment
            // from which the number may be shown.
            DateTime qTicketIssueDateTimeOfUse = new DateTime(nadtilSysDate.Year, nadtilSysDate.Month, nadtilSysDate.Day,qTicketIssueTime.Hour, qTicketIssueTime.Minute, qTicketIssueTime.Second);

            // The passenger with the smallest JininNo stands for the whole route: only that
            // passenger's ticket number is shown.
            var minJininNo = nadtilData.Passengers.Min(x => { return x.JininNo; });

            // While the server date is still before the cutoff, the QR number is left empty
            // whatever the ticket data holds.
            if (Functions.StringToDateTime(localDataStore.GetDataStore<DtaSVDate>().SvDate) < qTicketIssueDateTimeOfUse)
            {
                routeEntity.QrTicketNo = string.Empty;
            }
            else
            {
                // OfukuKbn "1" reads OuroTicketNo and "2" reads FukuroTicketNo; any other
                // OfukuKbn, an empty number, or a length other than TICKET_NUMBER_LENGTH leads to
                // an empty QR number.
                if (aRouteInfo.OfukuKbn == "1" && !string.IsNullOrEmpty(nadtilData.Passengers.FirstOrDefault(x => { return x.JininNo == minJininNo; }).OuroTicketNo) && nadtilData.Passengers.FirstOrDefault(x => { return x.JininNo == minJininNo; }).OuroTicketNo.Length == TICKET_NUMBER_LENGTH)
                {
                    var ticketNo = nadtilData.Passengers.FirstOrDefault(x => { return x.JininNo == minJininNo; }).OuroTicketNo;
                    // The five substrings take characters 0–5, 6–9, 10–13, 14–17 and 18–21 and
                    // become arguments 0 to 4 of QR_TICKETNO_FORMAT.
                    var part1 = ticketNo.Substring(0, 6);
                    var part2 = ticketNo.Substring(6, 4);
                    var part3 = ticketNo.Substring(10, 4);
                    var part4 = ticketNo.Substring(14, 4);
                    var part5 = ticketNo.Substring(18, 4);

                    routeEntity.QrTicketNo = string.Format(QR_TICKETNO_FORMAT, part1, part2, part3, part4, part5);
                }
                else if (aRouteInfo.OfukuKbn == "2" && !string.IsNullOrEmpty(nadtilData.Passengers.FirstOrDefault(x => { return x.JininNo == minJininNo; }).FukuroTicketNo) && nadtilData.Passengers.FirstOrDefault(x => { return x.JininNo == minJininNo; }).FukuroTicketNo.Length == TICKET_NUMBER_LENGTH)
                {
                    // Same split as above, applied to FukuroTicketNo.
                    var ticketNo = nadtilData.Passengers.FirstOrDefault(x => { return x.JininNo == minJininNo; }).FukuroTicketNo;
                    var part1 = ticketNo.Substring(0, 6);
                    var part2 = ticketNo.Substring(6, 4);
                    var part3 = ticketNo.Substring(10, 4);
                    var part4 = ticketNo.Substring(14, 4);
                    var part5 = ticketNo.Substring(18, 4);

                    routeEntity.QrTicketNo = string.Format(QR_TICKETNO_FORMAT, part1, part2, part3, part4, part5);
                }
                else
                {
                    routeEntity.QrTicketNo = string.Empty;
                }
            }

            // OfukuKbn is copied for every QR route, while the other builder copies it only when
            // aHasFukuro is true.
            routeEntity.OfukuKbn = aRouteInfo.OfukuKbn;

            #region 特急券乗車情報

            // This must run before the seat loop, because seat pattern ③ reads
            // routeEntity.AdultCnt and ChildCnt, which this call sets from
            // aRouteInfo.NumOfPassengers.
            CreateLimitedExpressTicketTrainArea(aRouteInfo, routeEntity);

            #endregion

            #region 申込情報

            // Adds to MoshideAdultCnt and MoshideChildCnt only when QrNinshoKanri exists and
            // CheckStatus returns a pattern other than A, B or C.
            CreatMoshideInfoArea(aRouteInfo, routeEntity,aKiboNo);
            
            #endregion

            #region 区間情報

            // The list is created even when Sections is null, so the page gets an empty list
            // rather than null.
            routeEntity.SectionList = new ObservableCollection<SectionEntity>();
            if (aRouteInfo.Sections != null)
            {
                foreach (var sectionInfo in aRouteInfo.Sections)
                {
                    var sectionEntity = new SectionEntity();

                    #region 特急券ＱＲ表示情報

                    // Fills the section's header fields before its seats are built.
                    CreateLimitedExpressTicketTrainArea(sectionInfo, sectionEntity);

                    #endregion

                    #region 座席情報

                    // A fresh list per section; the border rule below counts rows already in this
                    // list.
                    sectionEntity.SeatList = new ObservableCollection<SeatEntity>();

                    // 座席パターン取得
                    var state = GetSeatState(sectionInfo);

                    // お客様連番の昇順で処理
                    var passengers = nadtilData.Passengers;
                    // QrNinshoKanri may be null; the null-conditional lookup below then yields a
                    // null ttyeku instead of throwing.
                    var qNinshoKanriInfos = nadtilData.QrNinshoKanri;
                    // ttyeku is looked up per leg and PNR. It is null when QrNinshoKanri is
                    // missing or no row matches, and it is shared by every seat in the section.
                    var ttyeku = qNinshoKanriInfos?.FirstOrDefault(x => x.OfukuKbn == aRouteInfo.OfukuKbn && x.PnrNo == sectionInfo.PnrNo)?.Ttyeku;
                    // The smoke icon shows for KinKitu "2" and the female icon for JoseiSeki "1".
                    // These flags and the facility icon and texts from setsubiInfo are worked out
                    // once per section and copied to each seat row.
                    var smokeFlg = sectionInfo.Facility.KinKitu == "2" ? true : false;
                    var femaleFlg = sectionInfo.JoseiSeki == "1" ? true : false;
                    var setsubiInfo = new Functions.ResultFacilityIconFileNameAndTextName(sectionInfo.Facility.SetsubiSbt, sectionInfo.Facility.GcSkbt, sectionInfo.Facility.KosituFutai);
                    // Each handled pattern fills SeatList in its own shape; a state not listed
                    // here adds no seats and leaves the section's list empty.
                    switch (state)
                    {
                        // ① 指席(自由席列を含む)
                        case eSeatState.CompletedReservationOtherUnreservedSeats:
                            // Passengers go in ascending JininNo, but only those with a matching
                            // seat record in this section get a row, so a section can list fewer
                            // seats than there are passengers.
                            foreach (var data in nadtilData.Passengers.OrderBy(x => { return x.JininNo; }))
                            {
                                // 座席情報取得
                                var seatData = sectionInfo.Seats?.FirstOrDefault(x => { return x.JininNo == data.JininNo; });

                                // データがnullの場合は当該リストは作成しない
                                if (seatData != null)
                                {
                                    var seatEntity = new SeatEntity();
                                    seatEntity.JininKbn = data.JininKbn;
                                    seatEntity.Ttyeku = ttyeku;
                                    seatEntity.IsVisibleSmokeIcon = smokeFlg;
                                    seatEntity.IsVisibleFemaleIcon = femaleFlg;
                                    seatEntity.FacilityIconFileName = setsubiInfo.IconFileName;
                                    seatEntity.FacilityTextName = setsubiInfo.TextName;
                                    seatEntity.FacilitySubText = setsubiInfo.SubText;
                                    // ZoHyoji is reduced to "1" or an empty string; any other
                                    // incoming value shows as empty.
                                    seatEntity.ZoHyoji = sectionInfo.ZoHyoji == "1" ? "1" : string.Empty;
                                    seatEntity.GoshaNo = seatData.GsNo;
                                    seatEntity.BlockNo = seatData.BlockNo;
                                    seatEntity.Retsu = seatData.Retsu;
                                    // Only the first row added to the section gets no border, so
                                    // each later row is drawn with a divider above it; every case
                                    // uses the same check.
                                    seatEntity.IsVisibleBorder = sectionEntity.SeatList.Count > 0;
                                    seatEntity.IsVisibleSeatNo = true;
                                    seatEntity.IsVisibleSeatAssignCondition = false;

                                    sectionEntity.SeatList.Add(seatEntity);
                                }
                            }
                            break;

                        // ② 指席のみ
                        case eSeatState.CompletedReservationUnreservedSeats:
                            // Every passenger gets a row with the seat number hidden, whether or
                            // not the section holds a seat record for them.
                            foreach (var passenger in nadtilData.Passengers.OrderBy(x => { return x.JininNo; }))
                            {
                                var seatEntity = new SeatEntity();
                                seatEntity.JininKbn = passenger.JininKbn;
                                seatEntity.Ttyeku = ttyeku;
                                seatEntity.IsVisibleSmokeIcon = smokeFlg;
                                seatEntity.IsVisibleFemaleIcon = femaleFlg;
                                seatEntity.FacilityIconFileName = setsubiInfo.IconFileName;
                                seatEntity.FacilityTextName = setsubiInfo.TextName;
                                seatEntity.FacilitySubText = setsubiInfo.SubText;
                                seatEntity.IsVisibleBorder = sectionEntity.SeatList.Count > 0;
                                seatEntity.IsVisibleSeatNo = false;
                                seatEntity.IsVisibleSeatAssignCondition = false;

                                sectionEntity.SeatList.Add(seatEntity);
                            }
                            break;

                        // ③ 予約済
                        case eSeatState.ReservedDuringApplicationNonReservedSeats:
                            {
                                // Pattern ③ gives the section a single row for the whole group
                                // instead of one row per passenger.
                                var seatEntity = new SeatEntity();

                                // One adult and no child gives "1"; no adult and one child gives
                                // "2"; two or more people give an empty string. With zero of both
                                // the chain also falls through to "2".
                                seatEntity.JininKbn = routeEntity.AdultCnt + routeEntity.ChildCnt > 1 ? string.Empty : routeEntity.AdultCnt > 0 ? "1" : "2";
                                seatEntity.FacilityIconFileName = setsubiInfo.IconFileName;
                                seatEntity.FacilityTextName = setsubiInfo.TextName;
                                seatEntity.FacilitySubText = setsubiInfo.SubText;
                                // CreateDtaNadtilToSeatRequestList returns the entity to keep, so
                                // its result replaces seatEntity before the border flag is set and
                                // the row is added.
                                seatEntity = CreateDtaNadtilToSeatRequestList(seatEntity, sectionInfo);
                                seatEntity.IsVisibleBorder = sectionEntity.SeatList.Count > 0;

                                sectionEntity.SeatList.Add(seatEntity);
                            }
                            break;

                        // ④ 予約済＋自由席
                        case eSeatState.ReservedDuringApplicationUnreservedSeats:
                            // Pattern four has no ttyeku and no facility flags, unlike patterns
                            // one and two.
                            foreach (var passenger in nadtilData.Passengers.OrderBy(x => { return x.JininNo; }))
                            {
                                var seatEntity = new SeatEntity();

                                seatEntity.JininKbn = passenger.JininKbn;
                                seatEntity.FacilityIconFileName = setsubiInfo.IconFileName;
                                seatEntity.FacilityTextName = setsubiInfo.TextName;
                                seatEntity.FacilitySubText = setsubiInfo.SubText;
                                seatEntity.IsVisibleBorder = sectionEntity.SeatList.Count > 0;
                                seatEntity.IsVisibleSeatNo = false;
                                seatEntity.IsVisibleSeatAssignCondition = false;

                                sectionEntity.SeatList.Add(seatEntity);
                            }
                            break;
                    }
                    #endregion

                    // Runs after the seat rows of each section and receives the route, the section
                    // and aKiboNo.
                    CreateLimitedExpressTicketDetailArea(aRouteInfo, sectionInfo, sectionEntity,aKiboNo);

                    // Sections keep the order in which aRouteInfo.Sections lists them.
                    routeEntity.SectionList.Add(sectionEntity);
                }
            }
            #endregion

            #region 乗車票情報

            // Fare tickets are built only after all sections, and may come from a different
            // reservation with the same aKiboNo (see CreateTicketArea).
            CreateTicketArea(aRouteInfo, routeEntity, aKiboNo);

            #endregion

            #region 「乗車までの流れ」エリア

            // Builds the usage guide area last; the returned entity is then complete for the page.
            CreateQRUsageInformationArea(aRouteInfo, routeEntity);

            #endregion

            return routeEntity;
        }
        #endregion

        #region 通常特急券表示
        /// <summary>
        /// 通常特急券作成
        /// </summary>
        /// <param name="aRouteInfo"></param>
        /// <returns></returns>
        private RouteEntity CreateEOrZaiTicketRouteDataByDtaNadtil(NADtilReservation aRouteInfo, bool aHasFukuro, int aKiboNo)
        {
            var routeEntity = new RouteEntity();

            // Without aHasFukuro, OfukuKbn stays at whatever value a new RouteEntity has.
            if (aHasFukuro)
            {
                routeEntity.OfukuKbn = aRouteInfo.OfukuKbn;
            }

            #region ビューに関連づけるクラス

            #region 特急券乗車情報

            // Sets AdultCnt and ChildCnt, which pattern ③ reads below. It also replaces a null
            // NumOfPassengers on aRouteInfo, which pattern ④ then reads directly.
            CreateLimitedExpressTicketTrainArea(aRouteInfo, routeEntity);

            #endregion

            #region 区間情報

            routeEntity.SectionList = new ObservableCollection<SectionEntity>();
            if (aRouteInfo.Sections != null)
            {
                foreach (var sectionInfo in aRouteInfo.Sections)
                {
                    var sectionEntity = new SectionEntity();

                    #region 特急券ＱＲ表示情報

                    // Fills the section header the same way as in the QR builder.
                    CreateLimitedExpressTicketTrainArea(sectionInfo, sectionEntity);

                    #endregion

                    #region 座席情報

                    sectionEntity.SeatList = new ObservableCollection<SeatEntity>();

                    var passengers = localDataStore.GetDataStore<DtaNadtil>().Passengers;

                    // 座席パターン取得
                    var state = GetSeatState(sectionInfo);

                    var setsubiInfo = new Functions.ResultFacilityIconFileNameAndTextName(sectionInfo.Facility.SetsubiSbt, sectionInfo.Facility.GcSkbt, sectionInfo.Facility.KosituFutai);
                    // Only patterns ③ and ④ are handled here; a section in any other seat state
                    // gets no seat rows, and no QR number, application counts or fare tickets are
                    // built for this route.
                    switch (state)
                    {
                        // ③ 予約済
                        case eSeatState.ReservedDuringApplicationNonReservedSeats:
                            // Same single group row as pattern ③ in the QR builder, including the
                            // JininKbn rule.
                            var seatEntity = new SeatEntity();
                            seatEntity.JininKbn = routeEntity.AdultCnt + routeEntity.ChildCnt > 1 ? string.Empty : routeEntity.AdultCnt > 0 ? "1" : "2";
                            seatEntity.FacilityIconFileName = setsubiInfo.IconFileName;
                            seatEntity.FacilityTextName = setsubiInfo.TextName;
                            seatEntity.FacilitySubText = setsubiInfo.SubText;
                            seatEntity = CreateDtaNadtilToSeatRequestList(seatEntity, sectionInfo);
                            seatEntity.IsVisibleBorder = sectionEntity.SeatList.Count > 0;

                            sectionEntity.SeatList.Add(seatEntity);
                            break;

                        // ④ 予約済＋自由席
                        case eSeatState.ReservedDuringApplicationUnreservedSeats:
                            // Rows are built from the counts rather than from passenger records.
                            // For example, two adults and one child give three rows with JininKbn
                            // "1", "1", "2", because adults are used up before children.
                            int adultCnt = aRouteInfo.NumOfPassengers.AdultCnt;
                            int childCnt = aRouteInfo.NumOfPassengers.ChildCnt;
                            var personCnt = adultCnt + childCnt;
                            for (int i = 0; i < personCnt; i++)
                            {
                                var wkSeatEntity = new SeatEntity();

                                if (adultCnt > 0)
                                {
                                    wkSeatEntity.JininKbn = "1";
                                    adultCnt--;
                                }
                                else if (childCnt > 0)
                                {
                                    wkSeatEntity.JininKbn = "2";
                                    childCnt--;
                                }

                                wkSeatEntity.FacilityIconFileName = setsubiInfo.IconFileName;
                                wkSeatEntity.FacilityTextName = setsubiInfo.TextName;
                                wkSeatEntity.FacilitySubText = setsubiInfo.SubText;
                                // As elsewhere, only the first row in the section is drawn without
                                // a border.
                                wkSeatEntity.IsVisibleBorder = sectionEntity.SeatList.Count > 0;
                                wkSeatEntity.IsVisibleSeatNo = false;
                                wkSeatEntity.IsVisibleSeatAssignCondition = false;

                                sectionEntity.SeatList.Add(wkSeatEntity);
                            }
                            break;
                    }
                    #endregion

                    // Same per-section detail step as in the QR builder.
                    CreateLimitedExpressTicketDetailArea(aRouteInfo, sectionInfo, sectionEntity,aKiboNo);

                    routeEntity.SectionList.Add(sectionEntity);
                }
            }
            #endregion

            #endregion
            return routeEntity;
        }
        #endregion

        #region 乗車票情報
        /// <summary>
        /// 乗車票情報取得
        /// </summary>
        /// <param name="aRouteInfo"></param>
        /// <param name="aRouteEntity"></param>
        private void CreateTicketArea(NADtilReservation aRouteInfo, RouteEntity aRouteEntity,int aKiboNo)
        {
            // Reads the stored data to decide whether this route's tickets must be taken from
            // another reservation.
            var nadtilData = localDataStore.GetDataStore<DtaNadtil>();

            // TicketList is created before any early return, so a route with no tickets gets an
            // empty list, not null.
            aRouteEntity.TicketList = new ObservableCollection<TicketEntity>();
            var tickets = aRouteInfo.Tickets;

            // 福路情報作成で発生するケース対応
            // 福路発券の場合
            var isFukuroHakkenPattern = false;
            // The flag can be raised only for OfukuKbn "2". When YoyakujtKbn is "1" or "5", it is
            // raised when this reservation has no Tickets. For any other YoyakujtKbn, it is raised
            // when the reservation with the same KiboNo and OfukuKbn "1" holds at least one ticket
            // with JoushaKenSbt "2".
            if (aRouteInfo.OfukuKbn == "2")
            {
                // データベースが往路か
                if (nadtilData.YoyakujtKbn == "1" || nadtilData.YoyakujtKbn == "5")
                {
                    // 福路券情報がnull
                    if (aRouteInfo.Tickets == null)
                    {
                        // 福路発券の場合のみ、パターンのフラグを立てる
                        isFukuroHakkenPattern = true;
                    }
                }
                else
                {
                    // 往路情報取得
                    var ouroTickets = nadtilData.Reservations?.FirstOrDefault(x => { return x.KiboNo == aKiboNo && x.OfukuKbn == "1"; })?.Tickets;

                    // Any one matching ticket is enough; the loop keeps going but cannot clear the
                    // flag once set.
                    if (ouroTickets != null && ouroTickets.Count() > 0)
                    {
                        foreach (var ouroTicket in ouroTickets)
                        {
                            // 往路券情報乗車券種別が特急券(福路発券時のみ)
                            if (ouroTicket.JoushaKenSbt == "2")
                            {
                                // 福路発券の場合のみ、パターンのフラグを立てる
                                isFukuroHakkenPattern = true;
                            }
                        }
                    }
                }
            }
            if (isFukuroHakkenPattern)
            {
                // When flagged, the tickets of the reservation with the same KiboNo and OfukuKbn
                // "1" replace this route's own list.
                tickets = nadtilData.Reservations?.FirstOrDefault(x => { return x.KiboNo == aKiboNo && x.OfukuKbn == "1"; })?.Tickets;
            }            

            // If neither source supplies tickets, the method ends here with TicketList empty.
            if (tickets == null)
            {
                return;
            }

            foreach (var ticket in tickets)
            {
                var ticketEntity = new TicketEntity();

                // Only KippuKbn "4" gets the HAKKEN_TEXT_QRTICKET label; every other value shows
                // nothing.
                ticketEntity.KippuKbn = ticket.KippuKbn == "4" ? HAKKEN_TEXT_QRTICKET : string.Empty; ;

                // Every ticket gets the same kind name from the app settings, whatever its own
                // kind.
                ticketEntity.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindBasicFareTicket");
                // In the flagged pattern the borrowed tickets' stations are swapped, so a ticket
                // from X to Y displays as Y to X.
                ticketEntity.TicketDepartEkiName = isFukuroHakkenPattern ? ticket.ArrivalEki : ticket.DepartEki;
                ticketEntity.TicketArrivalEkiName = isFukuroHakkenPattern ? ticket.DepartEki : ticket.ArrivalEki;
                var startDate = Functions.StringToDateTime(ticket.ValidFrom);
                var endDate = Functions.StringToDateTime(ticket.ValidTo);
                // Validity dates are cut down to the day; any time of day in ValidFrom or ValidTo
                // is dropped.
                ticketEntity.TicketValidityPeriodFrom = new DateTime(startDate.Year, startDate.Month, startDate.Day);
                ticketEntity.TicketValidityPeriodTo = new DateTime(endDate.Year, endDate.Month, endDate.Day);

                // 利用人数
                ticketEntity.AdultCnt = ticket.NumOfPassengers.AdultCnt;
                ticketEntity.ChildCnt = ticket.NumOfPassengers.ChildCnt;

                // 案内文書情報作成

                if (nadtilData.QrNinshoKanri != null)
                {
                    // The guide text comes from the first row for this OfukuKbn with KoteiSbt 3,
                    // for any passenger, and stays null when no row matches.
                    ticketEntity.TicketGuideText = nadtilData.QrNinshoKanri.FirstOrDefault(x => { return x.OfukuKbn == aRouteInfo.OfukuKbn && x.KoteiSbt == 3; })?.KeiyuJoho;

                    var minJininNo = 0;

                    // The information text uses only rows of this OfukuKbn that belong to the
                    // lowest JininNo among them. If no row has this OfukuKbn,
                    // TicketInformationText is left unset.
                    var qrNinshoKanriInfo = nadtilData.QrNinshoKanri.Where(x => { return x.OfukuKbn == aRouteInfo.OfukuKbn; });

                    if(qrNinshoKanriInfo.Count()>0)
                    {
                        minJininNo = qrNinshoKanriInfo.Min(v => { return v.JininNo; });

                        qrNinshoKanriInfo = qrNinshoKanriInfo.Where(x => { return x.JininNo == minJininNo; });

                        // If that passenger has no row with KoteiSbt 3, every paragraph below is
                        // empty and the joined text is an empty string.
                        var dtaQrNinshoKanriInfo = qrNinshoKanriInfo.FirstOrDefault(x => { return x.KoteiSbt == 3; });

                        var itemService = new List<string>();

                        for (int i = 1; i <= TICKET_INFORMATION_TEXT_MAXNUM; i++)
                        {

                            // AnnaiBun1 through AnnaiBun{TICKET_INFORMATION_TEXT_MAXNUM} are read
                            // by property name through reflection, so those properties must exist
                            // on QrNinshoKanri.
                            var str = dtaQrNinshoKanriInfo == null ? string.Empty : Convert.ToString(typeof(QrNinshoKanri).GetProperty($"AnnaiBun{i}").GetValue(dtaQrNinshoKanriInfo));

                            if (!string.IsNullOrEmpty(str))
                            {
                                // Empty paragraphs are skipped: AnnaiBun1 "x", an empty AnnaiBun2
                                // and AnnaiBun3 "y" give "x", newline, "y", with no blank line
                                // between them.
                                itemService.Add(str);
                            }
                        }
                        ticketEntity.TicketInformationText = string.Join(Environment.NewLine, itemService);
                    }
                }

                // The ticket entity is passed in, so the detail list can use the fields already
                // set above.
                ticketEntity.DetailList = CreateTicketDetailList(ticket, ticketEntity);

                aRouteEntity.TicketList.Add(ticketEntity);
            }
        }
        #endregion

        #region 特急券乗車情報
        /// <summary>
        /// 特急券乗車情報取得
        /// </summary>
        /// <param name="aRouteInfo"></param>
        /// <param name="aRouteEntity"></param>
        private void CreateLimitedExpressTicketTrainArea(NADtilReservation aRouteInfo, RouteEntity aRouteEntity)
        {
            // DateTimeOfUse is parsed as yyyyMMddHHmmss on the next line, so its first eight
            // characters are the date. That date is passed with the Daterelation table to build
            // the weekday and holiday wording.
            aRouteEntity.RideDate = Functions.EditDateWordingWeekdayHoliday(localDataBase.GetDataTable<Daterelation>(), aRouteInfo.DateTimeOfUse.Substring(0, 8));
            aRouteEntity.DepartureDateTime = Functions.StringToDateTime(aRouteInfo.DateTimeOfUse, "yyyyMMddHHmmss");
            aRouteEntity.ArrivalDateTime = Functions.StringToDateTime(aRouteInfo.DateTimeOfArrival, "yyyyMMddHHmmss");
            aRouteEntity.TimeRequired = Functions.Toint(aRouteInfo.TimeRequired);
            aRouteEntity.ChangeCnt = Functions.Toint(aRouteInfo.ChangeCnt);
            // EkTei is converted to an integer before the unit conversion.
            aRouteEntity.EkTei = ConvertHundredMetersToKiloMeter(Functions.Toint(aRouteInfo.EkTei));
            // A null NumOfPassengers is replaced on the caller's reservation object itself. Later
            // reads of aRouteInfo.NumOfPassengers in the callers therefore see this new object
            // instead of null.
            if (aRouteInfo.NumOfPassengers == null)
            {
                aRouteInfo.NumOfPassengers = new NumOfPassengers();
            }
            aRouteEntity.AdultCnt = aRouteInfo.NumOfPassengers.AdultCnt;
            aRouteEntity.ChildCnt = aRouteInfo.NumOfPassengers.ChildCnt;
        }
        #endregion

        #region 申込情報
        /// <summary>
        /// 申込情報エリア
        /// </summary>
        /// <param name="aRouteInfo"></param>
        /// <param name="aRouteEntity"></param>
        /// <param name="aKiboNo"></param>
        private void CreatMoshideInfoArea(NADtilReservation aRouteInfo, RouteEntity aRouteEntity,int aKiboNo)
        {
            //判定用要素の取得
            var nadtilData = localDataStore.GetDataStore<DtaNadtil>();
            if (nadtilData.QrNinshoKanri != null)
            {
                // CheckStatus takes the whole stored data and aKiboNo; the patterns A, B and C
                // skip the counting entirely.
                var pattern = Functions.CheckStatus(nadtilData, aKiboNo);
                if (pattern != "A" && pattern != "B" && pattern != "C")
                {
                    // Counts each passenger who has a row matching this OfukuKbn, their JininNo
                    // and MoshideStatus "1". JininKbn "1" adds to the adult count and "2" to the
                    // child count; other values are skipped. For example, two adults with matching
                    // rows and a child without one add 2 adults and no child.
                    foreach (var data in nadtilData.Passengers)
                    {
                        var nadtilInfo = nadtilData.QrNinshoKanri.FirstOrDefault(x => { return x.OfukuKbn == aRouteInfo.OfukuKbn && x.JininNo == data.JininNo && x.MoshideStatus == "1"; });

                        if (nadtilInfo != null)
                        {
                            if (data.JininKbn == "1")
                            {
                                // Counts are added to the entity's current values rather than
                                // reset first, so a second call on the same entity would count the
                                // passengers again.
                                aRouteEntity.MoshideAdultCnt = aRouteEntity.MoshideAdultCnt + 1;
                            }
                            else if (data.JininKbn == "2")
                            {
                                aRouteEntity.MoshideChildCnt = aRouteEntity.MoshideChildCnt + 1;
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
