/*
 * Builds the route display model for a subscription confirmation screen from one of three sources
 * read out of localDataStore: a reservation detail with any number of sections, a stored result
 * holding one section, or a stored change result holding one section. For the reservation detail,
 * ViewPageType selects, for each section, which seat list, calendar and breakdown list get filled.
 * The two single-section builders share CreateRouteInfoArea and CreateRosenInfoArea for the route
 * and train fields, and compute point rows directly. The seat list builders turn seat records into
 * display rows by reading properties named in lookup tables through reflection. Stored data is
 * fetched at call time and used without null checks.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls.CustomCalendar;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Functions = ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Functions;
using System.Collections.ObjectModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    public partial class ConfirmSubscriptionPageViewModel : BusinessViewModel

    {
        /// <summary>
        /// DtaNadtilの値からRouteEntityのインスタンスを生成する。
        /// </summary>
        /// <param name="reservation">DTAで取得した予約情報</param>
        /// <param name="hasFukuro">復路区分利用フラグ</param>
        /// <returns>予約確認の経路情報</returns>
        private RouteEntity CreateRouteDataByDtaNadtil(NADtilReservation reservation, bool hasFukuro)
        {
            // Both stores are fetched once per call; dtaRCSeat is read only in the seat-change
            // cases, and dtaScrStt only when building the calendar for CancelAdvanceTicketless.
            RouteEntity result = new RouteEntity();
            DtaScrStt dtaScrStt = this.localDataStore.GetDataStore<DtaScrStt>();
            DtaRCSeat dtaRCSeat = this.localDataStore.GetDataStore<DtaRCSeat>();

            // 復路区分
            if (hasFukuro) result.OfukuKbn = reservation.OfukuKbn;

            // 経路情報
            result.RideDate = ConvertToRideDateText(reservation.DateTimeOfUse.Substring(0, 8));
            // RideDate, set just above, uses only the first eight characters of DateTimeOfUse, so
            // a shorter string throws ArgumentOutOfRangeException. The full string is parsed here
            // for the departure time.
            result.DepartureDateTime = Functions.StringToDateTime(reservation.DateTimeOfUse);
            result.ArrivalDateTime = Functions.StringToDateTime(reservation.DateTimeOfArrival);
            // Null time, transfer count and distance fall back to 0. EkTei is passed through
            // ConvertHundredMetersToKiloMeter, so the raw value and the displayed value use
            // different units.
            result.TimeRequired = reservation.TimeRequired ?? 0;
            result.ChangeCnt = reservation.ChangeCnt ?? 0;
            result.EkTei = ConvertHundredMetersToKiloMeter(reservation.EkTei ?? 0);
            // NumOfPassengers is dereferenced with no null check, so a reservation without
            // passenger counts throws here.
            result.AdultCnt = reservation.NumOfPassengers.AdultCnt;
            result.ChildCnt = reservation.NumOfPassengers.ChildCnt;
            // The section list is created fresh on each call, and one SectionEntity is appended
            // per reservation section, in the same order as reservation.Sections.
            result.SectionList = new ObservableCollection<SectionEntity>();

            // 区間情報のループ
            foreach (NADtilSection sectionInfo in reservation.Sections)
            {
                SectionEntity section = new SectionEntity();
                // facility is the same object as sectionInfo.Facility, which the kippu name lookup
                // reads directly below.
                NADtilFacility facility = sectionInfo.Facility;

                // 区間情報
                section.TrainName = sectionInfo.TrainMei;
                section.TrainTypeName = sectionInfo.ReshaSbtKanji;
                section.KippuKbn = sectionInfo.KippuKbn;
                section.KippuName = this.GetKippuName(sectionInfo.KippuKbn, sectionInfo.Facility.SetsubiSbt);
                section.DepartEkiName = sectionInfo.DepartEki;
                section.ArrivalEkiName = sectionInfo.ArrivalEki;
                section.DeraptDateTime = Functions.StringToDateTime(sectionInfo.DateTimeOfUse);
                section.ArrivalDateTime = Functions.StringToDateTime(sectionInfo.DateTimeOfArrival);

                // The icon type is computed once per section and handed to whichever seat builder
                // the view type selects, so every seat row in a section shares one icon.
                FacilityIconType facilityIconType = GetFacilityIconType(facility.SetsubiSbt, facility.GcSkbt, facility.KosituFutai);

                // 座席情報
                // 列車設備情報の設備種別がビュフェではない場合
                if (facility.SetsubiSbt != "9")
                {
                    // View types not listed in this switch leave SeatList, ChangeSeatList and
                    // RefundSeatList all unset for the section.
                    switch (ViewPageType)
                    {
                        // 画面種別が列車変更（座席）/
                        //           即時予約用列車変更（座席指定）/
                        //           座配後早変【spec】_変後経路
                        case ViewPageType.RideChangeSeat:
                        case ViewPageType.RideChangeSeatQuick:
                        case ViewPageType.EarlyRideChangeSeatZawariAfter:

                            // 即時予約または、復路区分が既存の経路情報リストの中にある場合
                            if (IsQuickReservation() ||
                                dtaRCSeat.RouteInfos.Where(x => ConvertDtaRCSeatOfukuKbn(x.OfukuKbn) == reservation.OfukuKbn)
                                                    .Any(x => x.Sections.Any(y => y.RosenNo == sectionInfo.RosenNo)))
                            {
                                // DtaRCNAと、DtaRSRslt情報をマージし、変更前・変更後の情報を設定する
                                ObservableCollection<SeatEntity> beforeList = CreateDtaNadtilToSeatList(sectionInfo, facilityIconType);
                                // This branch runs for a quick reservation, or when DtaRCSeat
                                // holds a route whose converted round-trip code matches the
                                // reservation and which contains this section's RosenNo. Otherwise
                                // only the current seats are shown. The before list comes from the
                                // reservation section. The after list comes from the first
                                // DtaRPRslt section for a quick reservation, or from the DtaRSRslt
                                // train matching this round-trip code and RosenNo.
                                ObservableCollection<SeatEntity> afterList = IsQuickReservation() ? CreateDtaRPRsltToSeatList(facilityIconType)
                                                                                                  : CreateDtaRSRsltToSeatList(reservation.OfukuKbn, sectionInfo.RosenNo, facilityIconType);
                                // Zip pairs seats by position and stops at the shorter list. If
                                // the before and after lists differ in length, the extra seats are
                                // not shown. Each pair shows either a border or a title, depending
                                // on the before row's border flag.
                                section.ChangeSeatList = new ObservableCollection<ChangeSeatEntity>(beforeList.Zip(afterList,
                                    (before, after) => new ChangeSeatEntity
                                    {
                                        BeforeFacilityIconType = before.FacilityIconType
                                        ,
                                        BeforeZoHyoji = before.ZoHyoji
                                        ,
                                        BeforeGoshaNo = before.GoshaNo
                                        ,
                                        BeforeBlockNo = before.BlockNo
                                        ,
                                        BeforeRetsu = before.Retsu
                                        ,
                                        AfterFacilityIconType = after.FacilityIconType
                                        ,
                                        AfterZoHyoji = after.ZoHyoji
                                        ,
                                        AfterGoshaNo = after.GoshaNo
                                        ,
                                        AfterBlockNo = after.BlockNo
                                        ,
                                        AfterRetsu = after.Retsu
                                        ,
                                        IsVisibleBorder = before.IsVisibleBorder
                                        ,
                                        IsVisibleTitle = !before.IsVisibleBorder
                                    })
                                );
                            }
                            else
                            {
                                // DtaRCNAの情報を座席情報に設定する
                                section.SeatList = CreateDtaNadtilToSeatList(sectionInfo, facilityIconType);
                            }
                            break;

                        // 画面種別が列車変更（払戻無し）/
                        //           即時予約用払戻无/
                        //           帰宅困難者用のみ列車変更
                        case ViewPageType.RideChangeDatetimeFukuroOnly:
                        case ViewPageType.liquidation:
                        case ViewPageType.CancelUnliquidated:

                            // DtaRCNAの情報を座席情報に設定する
                            section.SeatList = CreateDtaNadtilToSeatList(sectionInfo, facilityIconType);
                            // These three types show only the seats currently held, with no
                            // comparison.
                            break;

                        // 画面種別が事前座席チケットレス予約
                        case ViewPageType.CreditAdvanceReception:
                        // 画面種別がチケットレス受取り
                        case ViewPageType.CreditAdvanceTicketless:
                        // 画面種別がA特急/座席当日夜間受取
                        case ViewPageType.CreditNightReception:
                        // 画面種別が指定席券、B特急券
                        case ViewPageType.CancelAdvanceReception:
                        // 画面種別が乗車券A特急券/B特急券無しの指定席券（チケレス）
                        case ViewPageType.CancelAdvanceTicketless:
                        // 画面種別が指座・B特急当日夜間受取
                        case ViewPageType.CancelNightReception:

                            // DtaRSNAの情報を座席依頼情報に設定する
                            section.SeatList = CreateDtaNadtilToSeatRequestList(sectionInfo, facilityIconType);
                            // These six types build seat request rows instead of assigned seat
                            // rows.
                            break;

                        // 画面種別が払戻/前倒座席変更/変前：座配有
                        // 画面種別が前倒座席変更/変更後：座配有
                        case ViewPageType.Refund:
                        case ViewPageType.EarlyRefundZawariBefore:
                        case ViewPageType.EarlyRefundZawariAfter:

                            // DtaRFRqの情報を払戻座席情報に設定する
                            section.RefundSeatList = CreateDtaNadtilToRefundSeatList(sectionInfo, facilityIconType);
                            // The refund types fill RefundSeatList, which is a separate list from
                            // SeatList.
                            break;
                    }
                }
                // 列車設備情報の設備種別がビュフェの場合、未指定の座席情報を設定する
                else
                {
                    // 払戻画面以外の座席情報を座席情報に設定する
                    // 払戻画面のの座席情報を払戻座席情報に設定する
                    if (this.ViewPageType == ViewPageType.Refund)
                        section.RefundSeatList = CreateDtaNadtilToRefundUnreservedSeatList(sectionInfo, facilityIconType);
                    else
                        section.SeatList = CreateUnreservedSeatRequestList();
                }

                // カレンダー情報
                switch (ViewPageType)
                {
                    // 画面種別がチケットレス受取り/デジタル列車券受取り（ETOiT受取り）
                    case ViewPageType.CreditAdvanceTicketless:
                    // Only the two ticketless view types build a calendar, and every other type
                    // leaves MonthInfoList unset. Its inputs do not depend on the current section,
                    // so each section of the reservation gets a calendar built from the same data.
                    case ViewPageType.CancelAdvanceTicketless:
                        // 乗車日付を降順に並び変えたリストを作成する
                        IEnumerable<DateTime> reservationList = GetReservationListByDtaTAMilt().Select(x => Functions.StringToDateTime(x.DateTimeOfUse).Date);

                        // DB[日付對応表]から対応日付を取得する
                        List<Daterelation> dateRelationTable = this.localDataBase.GetDataTable<Daterelation>();

                        // カレンダー作成用の開始日付、終了日付を取得する
                        (DateTime minDate, DateTime maxDate) = GetMinMaxDate(reservationList);

                        // チケットレス受取り予約可能日の設定
                        Action<DayInfo> settingDayInfoAction = null;
                        // reservationList is a deferred LINQ projection, so its date conversion
                        // runs again each time GetMinMaxDate or the day-info action enumerates it.
                        if (ViewPageType == ViewPageType.CreditAdvanceTicketless)
                        {
                            settingDayInfoAction = GetSettingDayInfoAction(reservationList, dateRelationTable);
                        }
                        else
                        {
                            // SelectRideDate is split on commas and each entry is parsed and cut
                            // to its date part. For example, a value with three comma-separated
                            // entries yields three dates. These dates are passed, together with
                            // the reservation dates, to the cancel variant of the day-info action.
                            IEnumerable<DateTime> rideDate = dtaScrStt.SelectRideDate.Split(',').Select(x => Functions.StringToDateTime(x).Date);
                            settingDayInfoAction = GetCancelAdvanceTicketlessSettingDayInfoAction(reservationList, rideDate, dateRelationTable);
                        }

                        // 月情報一覧を作成する
                        section.MonthInfoList = CustomCalendarFunction.CreateMonthInfoList(minDate, maxDate, settingDayInfoAction, false);
                        // The month list spans minDate to maxDate, and each day is configured by
                        // whichever action was chosen above.
                        break;
                }

                // 詳細エリア表示制御
                // 最終区間以外で、即時予約用列車変更（座席指定）以外の場合、内訳情報は表示しない
                if (sectionInfo.RosenNoS != sectionInfo.RosenNoE && sectionInfo.RosenNo != sectionInfo.RosenNoE && ViewPageType != ViewPageType.RideChangeSeatQuick)
                {
                    // The area is hidden only when all three conditions hold. For example, with
                    // RosenNoS 1 and RosenNoE 3, RosenNo 2 is hidden while RosenNo 3 is shown. A
                    // section whose RosenNoS equals RosenNoE is always shown, and
                    // RideChangeSeatQuick always shows the area.
                    section.IsVisibleDetailArea = false;
                }
                else
                {
                    section.IsVisibleDetailArea = true;
                }
                if (section.IsVisibleDetailArea)
                {

                    // 内訳情報
                    ObservableCollection<DetailEntity> detailEntities = null;

                    // 結果区間のリストを作成する
                    IEnumerable<NADtilSection> resultSections = reservation.Sections.Where(x => sectionInfo.RosenNo >= x.RosenNoS &&
                                                                                                 sectionInfo.RosenNo <= x.RosenNoE);

                    // resultSections is every reservation section whose inclusive
                    // RosenNoS..RosenNoE range contains this section's RosenNo. For example,
                    // sections with ranges 1..3, 1..3 and 4..4 give the first two for RosenNo 2.
                    // The query is deferred and runs inside each detail builder.
                    switch (ViewPageType)
                    {
                        // 画面種別が列車変更（払戻無し）/即時予約用払戻无
                        case ViewPageType.RideChangeDatetimeFukuroOnly:
                            detailEntities = CreateOroRideChangeDatetimeFukuroOnlyDetailList(resultSections, reservation.OfukuKbn, result.AdultCnt, result.ChildCnt);
                            break;
                        // 画面種別が列車変更（座席）/即時予約用列車変更（座席指定）
                        case ViewPageType.RideChangeSeatQuick:
                            detailEntities = CreateRideChangeSeatQuickDetailList(resultSections, reservation.OfukuKbn, result.AdultCnt, result.ChildCnt);
                            break;

                        // 画面種別が事前座席チケットレス予約
                        case ViewPageType.CreditAdvanceReception:
                            // Only this type also passes KiboNo, taken from the reservation
                            // itself.
                            detailEntities = CreateCreditAdvanceReceptionDetailList(resultSections, reservation.KiboNo, reservation.OfukuKbn, result.AdultCnt, result.ChildCnt);
                            break;

                        // 画面種別がチケットレス受取り
                        case ViewPageType.CreditAdvanceTicketless:
                            detailEntities = CreateCreditAdvanceTicketlessDetailList(resultSections, result.AdultCnt, result.ChildCnt);
                            break;

                        // 画面種別がA特急/座席当日夜間受取
                        case ViewPageType.CreditNightReception:
                            detailEntities = CreateCreditNightReceptionDetailList(resultSections, reservation.OfukuKbn, result.AdultCnt, result.ChildCnt);
                            break;

                        // A特急/座席当日夜間受取以外の場合
                        case ViewPageType.liquidation:
                            detailEntities = CreateliquidationDetailList(resultSections, reservation.OfukuKbn, result.AdultCnt, result.ChildCnt);
                            break;

                        // 画面種別が払戻/前倒払戻（座配前・座配後）
                        case ViewPageType.Refund:
                        case ViewPageType.EarlyRefundZawariBefore:
                        case ViewPageType.EarlyRefundZawariAfter:
                            // The refund types take KiboNo from the stored DtaNadtil, not from the
                            // reservation argument.
                            detailEntities = CreateRefundDetailList(resultSections, reservation.OfukuKbn, result.AdultCnt, result.ChildCnt, this.localDataStore.GetDataStore<DtaNadtil>().KiboNo);
                            break;


                        // 画面種別が列車変更（日時）/列車変更（座席指定）
                        case ViewPageType.RideChangeDatetime:
                        case ViewPageType.RideChangeSeat:
                        default:
                            // The two named types and every unlisted type turn the area off again
                            // and leave detailEntities null, so DetailList is set to null below.
                            section.IsVisibleDetailArea = false;
                            break;
                    }

                    // DetailList may be null here, and GetDetailTitle receives that same value.
                    section.DetailList = detailEntities;

                    // 内訳情報の各値を分かりやすく値を補完
                    section.DetailTitle = GetDetailTitle(section.DetailList);

                }

                // The section is appended whether or not any seat, calendar or detail data was set
                // for it.
                result.SectionList.Add(section);
            }

            return result;
        }

        /// <summary>
        /// DtaSokiRsRstの値からRouteEntityのインスタンスを生成する。
        /// </summary>
        /// <param name="confirmEntity">予約確認情報</param>
        /// <returns>予約確認の経路情報</returns>
        private RouteEntity CreateRouteDataByDtaSokiRsRst(ConfirmSubscriptionEntity confirmEntity)
        {
            DtaSokiRsInfo dtaSokiRsInfo = this.localDataStore.GetDataStore<DtaSokiRsInfo>();
            DtaSokiRsRst dtaSokiRsRst = this.localDataStore.GetDataStore<DtaSokiRsRst>();
            KoteiTaniInfo koteiTani = dtaSokiRsRst.KoteiTaniInfo;
            // Only the first element of each result array is used, so this path shows exactly one
            // section. An empty array throws IndexOutOfRangeException.
            RosenInfoArray rosenInfo = koteiTani.SectionInfo.RosenInfoArray[0];
            StrainInfoArray strainInfo = koteiTani.SectionInfo.StrainInfoArray[0];
            RyokinInfoArray ryokinInfo = koteiTani.SectionInfo.RyokinInfoArray[0];
            RsRyokinKukanArray ryokinKukan = dtaSokiRsInfo.RyokinKukanArray[0];
            RouteEntity result = new RouteEntity();

            // 【サブ処理】：経路情報の作成処理
            string rideDateText = $"{rosenInfo.JoshaYy}{rosenInfo.JoshaMm:D2}{rosenInfo.JoshaDd:D2}";
            // Month, day, hour and minute are zero-padded to two digits and the year is used as
            // stored. For example, month 3 and day 7 give "03" and "07", and hour 9 with minute 5
            // gives "0905". Arrival is built on the same ride date text as departure.
            DateTime departureDateTime = Functions.StringToDateTime($"{rideDateText}{rosenInfo.DeparttHh:D2}{rosenInfo.DeparttMm:D2}");
            DateTime arrivalDateTime = Functions.StringToDateTime($"{rideDateText}{rosenInfo.ArrivaltHh:D2}{rosenInfo.ArrivaltMm:D2}");
            int timeRequired = SubFunction.GetRequiredTime(rosenInfo.DeparttHh, rosenInfo.DeparttMm, rosenInfo.ArrivaltHh, rosenInfo.ArrivaltMm);
            // The transfer count is fixed at 0 because this result has a single section. Ektei is
            // passed raw, and CreateRouteInfoArea converts it.
            CreateRouteInfoArea(result, rideDateText, departureDateTime, arrivalDateTime, timeRequired, 0, ryokinInfo.Ektei, dtaSokiRsInfo.Adult, dtaSokiRsInfo.Child);

            // 【サブ処理】：区間のリストの作成処理
            result.SectionList = new ObservableCollection<SectionEntity>();

            // 区間情報
            SectionEntity section = new SectionEntity();
            // The train and station fields come from the result's route entry, while the ticketing
            // method and kippu name come from the first fare section of DtaSokiRsInfo.
            CreateRosenInfoArea(section,
                                rosenInfo.RosenTrainName, rosenInfo.TrainSbtName, ryokinKukan.HakkenHoshiki, GetKippuName(ryokinKukan.HakkenHoshiki, ryokinKukan.SetsubiSbt), rosenInfo.DepartEki, rosenInfo.ArrivalEki, departureDateTime, arrivalDateTime);
            // 座席情報
            FacilityIconType facilityIconType = GetFacilityIconType(strainInfo.SetsubiSbt, strainInfo.GcsKbt, strainInfo.KosituFutai);
            // This source always uses the seat list from CreateZawariBeforeSeatList, whatever the
            // view type.
            section.SeatList = CreateZawariBeforeSeatList(facilityIconType);
            // 乗り換えボタン制御
            section.IsVisibleButtonChange = false;
            // 詳細情報
            section.IsVisibleDetailArea = true;
            // The breakdown here is built directly instead of through the view-type switch used
            // for reservations, and starts with a single Amount row.
            ObservableCollection<DetailEntity> detailEntities = new ObservableCollection<DetailEntity>();
            RsPointInfo rsPointInfo = dtaSokiRsRst.PointInfo;
            // Per-person point values from the first entry are multiplied by head counts. For
            // example, FPointAdTnk 10 with 2 adults gives 20.
            int totalAdultFPoint = rsPointInfo.KoteiBetsuPointInfoArray[0].FPointAdTnk * dtaSokiRsInfo.Adult;
            int totalChildFPoint = rsPointInfo.KoteiBetsuPointInfoArray[0].FPointChTnk * dtaSokiRsInfo.Child;
            // 内訳情報
            AddDetailEntityData(detailEntities, DetailType.Amount,
                                koteiTani.AdultTnk,
                                koteiTani.ChildTnk,
                                dtaSokiRsInfo.Adult,
                                dtaSokiRsInfo.Child,
                                strainInfo.WbName,
                                rsPointInfo.FuyoPointErrFlg,
                                totalAdultFPoint,
                                totalChildFPoint);
            // ひかりレールスターポイント
            if (!rsPointInfo.FuyoPointErrFlg)
            {
                // Bonus point rows are added only when the error flag is false and the array
                // exists, one BonusPoint row per entry. The flag passed on is therefore always
                // false.
                if (rsPointInfo.BonusPointInfoArray != null)
                {
                    foreach (var item in rsPointInfo.BonusPointInfoArray)
                    {
                        AddDetailEntityData(detailEntities, DetailType.BonusPoint,
                                            item.BPointAdTnk,
                                            item.BPointChTnk,
                                            dtaSokiRsInfo.Adult,
                                            dtaSokiRsInfo.Child,
                                            item.BPointName,
                                            rsPointInfo.FuyoPointErrFlg);
                    }
                }
            }
            section.DetailList = detailEntities;

            // 内訳情報の各値を分かりやすく値を補完
            section.DetailTitle = GetDetailTitle(section.DetailList);

            // Exactly one section is added for this source.
            result.SectionList.Add(section);

            return result;
        }

        /// <summary>
        /// DtaSokiRsChgRstの値からRouteEntityのインスタンスを生成する。
        /// </summary>
        /// <param name="confirmEntity">予約確認情報</param>
        /// <returns>予約確認の経路情報</returns>
        private RouteEntity CreateRouteDataByDtaSokiRsChgRst(ConfirmSubscriptionEntity confirmEntity)
        {
            // Route-level head counts come from koteiTani, while the amount and point rows use
            // RyokinkenInfo.Adult and Child from DtaSokiRsChgInfo.
            DtaSokiRsChgInfo dtaSokiRsChgInfo = this.localDataStore.GetDataStore<DtaSokiRsChgInfo>();
            DtaSokiRsChgRst dtaSokiRsChgRst = this.localDataStore.GetDataStore<DtaSokiRsChgRst>();
            RyokinKukanInfoArray ryokinkenInfo = dtaSokiRsChgInfo.RyokinKukanInfoArray[0];
            RsChgKoteiTaniInfo koteiTani = dtaSokiRsChgRst.KoteiTaniInfo;
            RsChgRosenInfoArray rosenInfo = koteiTani.SectionInfo.RosenInfoArray[0];
            RsChgStrainInfoArray strainInfo = koteiTani.SectionInfo.StrainInfoArray[0];
            RsChgRyokinInfoArray ryokinInfo = koteiTani.SectionInfo.RyokinInfoArray[0];
            RouteEntity result = new RouteEntity();

            // 輸送障害発生有無ステータス
            string trainStatus = localDataStore.GetDataStore<DtaObSokiVacRst>().ObSokiVacRst.TrainInfoArray[0].YusoStatus;
            // 輸送障害を判定
            bool isYusoShogai = Functions.IsYusoSyogai(trainStatus);
            // The status is read from the first train entry of DtaObSokiVacRst. When
            // Functions.IsYusoSyogai accepts it, the flag and raw status are copied to the route,
            // and later to the section.
            if (isYusoShogai)
            {
                result.IsYusoshogai = true;
                result.YusoStatus = trainStatus;
            }

            // 【サブ処理】：経路情報の作成処理
            string rideDateText = $"{rosenInfo.JoshaYy}{rosenInfo.JoshaMm:D2}{rosenInfo.JoshaDd:D2}";
            DateTime departureDateTime = Functions.StringToDateTime($"{rideDateText}{rosenInfo.DeparttHh:D2}{rosenInfo.DeparttMm:D2}");
            DateTime arrivalDateTime = Functions.StringToDateTime($"{rideDateText}{rosenInfo.ArrivaltHh:D2}{rosenInfo.ArrivaltMm:D2}");
            int timeRequired = SubFunction.GetRequiredTime(rosenInfo.DeparttHh, rosenInfo.DeparttMm, rosenInfo.ArrivaltHh, rosenInfo.ArrivaltMm);
            // As in the other single-section builder, the transfer count is 0, and Ektei is
            // converted inside CreateRouteInfoArea.
            CreateRouteInfoArea(result, rideDateText, departureDateTime, arrivalDateTime, timeRequired, 0, ryokinInfo.Ektei, koteiTani.AdultCnt, koteiTani.ChildCnt);

            // 【サブ処理】：区間のリストの作成処理
            result.SectionList = new ObservableCollection<SectionEntity>();

            // 区間情報
            SectionEntity section = new SectionEntity();
            if (isYusoShogai) // 輸送障害中の場合
            {
                // 区間の輸送障害を表示する
                section.IsSectionYusoshogai = true;
                section.SectionYusoStatus = trainStatus;
                // 出発時刻超過を判定
                if (SubFunction.CheckOverDepatureTime(Functions.StringToDateTime(localDataStore.GetDataStore<DtaSVDate>().SvDate), departureDateTime))
                {
                    // The exceeded icon can appear only during a disruption, and only when
                    // CheckOverDepatureTime reports that the server date from DtaSVDate is past
                    // the departure time.
                    section.IsVisibleDepartureTimeExceededIcon = true;
                }
            }
            CreateRosenInfoArea(section,
                                rosenInfo.RosenTrainName, rosenInfo.TrainSbtName, ryokinkenInfo.HakkenHoshiki,
                                GetKippuName(ryokinkenInfo.HakkenHoshiki, ryokinkenInfo.SetsubiSbt), rosenInfo.DepartEki, rosenInfo.ArrivalEki, departureDateTime, arrivalDateTime);
            // 座席情報
            FacilityIconType facilityIconType = GetFacilityIconType(strainInfo.SetsubiSbt, strainInfo.GcsKbt, strainInfo.KosituFutai);
            // Only these two view types set SeatList. Any other view type leaves the section
            // without seat rows.
            switch (ViewPageType)
            {
                case ViewPageType.EarlyRideChangeDatetimeZawariBefore:
                    section.SeatList = CreateZawariBeforeSeatList(facilityIconType);
                    break;
                case ViewPageType.EarlyRideChangeDatetimeZawariAfter:
                    section.SeatList = CreateZawariAfterSeatList(strainInfo, facilityIconType);
                    break;
            }
            // 乗り換えボタン制御
            section.IsVisibleButtonChange = false;
            // 詳細情報
            section.IsVisibleDetailArea = true;
            ObservableCollection<DetailEntity> detailEntities = new ObservableCollection<DetailEntity>();
            RsChgPointInfo rsChgPointInfo = dtaSokiRsChgRst.PointInfo;
            // The points are computed the same way as in the other single-section builder, from
            // the first per-segment entry multiplied by the RyokinkenInfo head counts.
            int totalAdultFPoint = rsChgPointInfo.KoteiBetsuPointInfoArray[0].FPointAdTnk * dtaSokiRsChgInfo.RyokinkenInfo.Adult;
            int totalChildFPoint = rsChgPointInfo.KoteiBetsuPointInfoArray[0].FPointChTnk * dtaSokiRsChgInfo.RyokinkenInfo.Child;
            // 内訳情報
            AddDetailEntityData(detailEntities, DetailType.Amount,
                                koteiTani.AdultTnk,
                                koteiTani.ChildTnk,
                                dtaSokiRsChgInfo.RyokinkenInfo.Adult,
                                dtaSokiRsChgInfo.RyokinkenInfo.Child,
                                strainInfo.WbName,
                                rsChgPointInfo.FuyoPointErrFlg,
                                totalAdultFPoint,
                                totalChildFPoint);
            // ひかりレールスターポイント
            if (!rsChgPointInfo.FuyoPointErrFlg)
            {
                // Bonus rows follow the same rule as in the other builder: they are added only
                // when the error flag is false and the array is non-null.
                if (rsChgPointInfo.BonusPointInfoArray != null)
                {
                    foreach (var item in rsChgPointInfo.BonusPointInfoArray)
                    {
                        AddDetailEntityData(detailEntities, DetailType.BonusPoint,
                                            item.BPointAdTnk,
                                            item.BPointChTnk,
                                            dtaSokiRsChgInfo.RyokinkenInfo.Adult,
                                            dtaSokiRsChgInfo.RyokinkenInfo.Child,
                                            item.BPointName,
                                            rsChgPointInfo.FuyoPointErrFlg);
                    }
                }
            }
            section.DetailList = detailEntities;

            // 内訳情報の各値を分かりやすく値を補完
            section.DetailTitle = GetDetailTitle(section.DetailList);

            result.SectionList.Add(section);

            return result;
        }

        /// <summary>
        /// 経路情報領域の情報をセットする
        /// </summary>
        /// <param name="routeEntity">経路情報</param>
        /// <param name="rideDate">乗車日</param>
        /// <param name="departureDateTime">出発日時</param>
        /// <param name="arrivalDateTime">到着日時</param>
        /// <param name="timeRequired">所用時間（分）</param>
        /// <param name="changeCnt">乗換回数</param>
        /// <param name="ektei">営業キロ（キロ単位へ変換済みの値）</param>
        /// <param name="adultCnt">大人人数</param>
        /// <param name="childCnt">小人人数</param>
        private void CreateRouteInfoArea(
            RouteEntity routeEntity
            , string rideDate
            , DateTime departureDateTime
            , DateTime arrivalDateTime
            , int timeRequired
            , int changeCnt
            , int ektei
            , int adultCnt
            , int childCnt)
        {
            // rideDate is raw text that ConvertToRideDateText formats for display. ektei is
            // converted here with ConvertHundredMetersToKiloMeter, so callers pass the unconverted
            // value.
            routeEntity.RideDate = ConvertToRideDateText(rideDate);
            routeEntity.DepartureDateTime = departureDateTime;
            routeEntity.ArrivalDateTime = arrivalDateTime;
            routeEntity.TimeRequired = timeRequired;
            routeEntity.ChangeCnt = changeCnt;
            routeEntity.EkTei = ConvertHundredMetersToKiloMeter(ektei);
            routeEntity.AdultCnt = adultCnt;
            routeEntity.ChildCnt = childCnt;
        }

        /// <summary>
        /// 列車情報領域の情報をセットする
        /// </summary>
        /// <param name="sectionEntity">経路情報のリストに設定するインスタンス</param>
        /// <param name="trainName">列車名称</param>
        /// <param name="trainTypeName">列車種別名称</param>
        /// <param name="kippuKbn">発券方式</param>
        /// <param name="kippuName">発券方式名称</param>
        /// <param name="departEkiName">乗車駅名称</param>
        /// <param name="arrivalEkiName">下車駅名称</param>
        /// <param name="departDateTime">出発日時</param>
        /// <param name="arrivalDateTime">到着日時</param>
        private void CreateRosenInfoArea(
            SectionEntity sectionEntity
            , string trainName
            , string trainTypeName
            , string kippuKbn
            , string kippuName
            , string departEkiName
            , string arrivalEkiName
            , DateTime departDateTime
            , DateTime arrivalDateTime)
        {
            // The values are copied field by field. DeraptDateTime is the section's departure
            // property as spelled on SectionEntity.
            sectionEntity.TrainName = trainName;
            sectionEntity.TrainTypeName = trainTypeName;
            sectionEntity.KippuKbn = kippuKbn;
            sectionEntity.KippuName = kippuName;
            sectionEntity.DepartEkiName = departEkiName;
            sectionEntity.ArrivalEkiName = arrivalEkiName;
            sectionEntity.DeraptDateTime = departDateTime;
            sectionEntity.ArrivalDateTime = arrivalDateTime;
        }

        /// <summary>
        /// DtaRSRsltの値からSeatEntityのリストのインスタンスを生成する
        /// </summary>
        /// <param name="ofukuKbn">往復区分</param>
        /// <param name="rosenNo">路線番号</param>
        /// <param name="facilityIconType">設備種別アイコンの種類</param>
        /// <returns>座席のリスト</returns>
        private ObservableCollection<SeatEntity> CreateDtaRSRsltToSeatList(string ofukuKbn, int rosenNo, FacilityIconType facilityIconType)
        {
            // Rows are appended seat by seat, and within a seat in the order of
            // RSRSLTSEAT_NAME_TABLE. The result is empty when no listed property holds text.
            ObservableCollection<SeatEntity> result = new ObservableCollection<SeatEntity>();

            // 絞り込み処理
            RSRsltHcTrain rSRsltHcTrain = this.localDataStore.GetDataStore<DtaRSRslt>()
                                                .RouteInfos.Where(x => x.OfukuKbn == ofukuKbn)
                                                .First().HcTrain.Where(x => x.RosenNoS == rosenNo && x.RosenNoE == rosenNo)
                                                .First();

            // Each First call above throws InvalidOperationException if no route matches ofukuKbn,
            // or if no train has both RosenNoS and RosenNoE equal to rosenNo.
            Type rsrsltSeatType = typeof(RSRsltSeat);

            // DtaRSRslt情報を画面で表示するフォーマットに変換する
            foreach (RSRsltSeat seat in rSRsltHcTrain.Seats)
            {
                foreach (var item in RSRSLTSEAT_NAME_TABLE)
                {
                    // For each table entry, the property named by its Key is read from the seat
                    // through reflection. A non-empty string produces one row whose Retsu is the
                    // entry's Value. A non-string value becomes null through as and is skipped,
                    // while a Key with no matching property makes GetProperty return null and the
                    // call throw. A seat with text in two listed properties gives two rows with
                    // the same BlockNo and different Retsu.
                    if (!string.IsNullOrEmpty(rsrsltSeatType.GetProperty(item.Key).GetValue(seat) as string))
                    {
                        SeatEntity target = new SeatEntity();
                        target.FacilityIconType = facilityIconType;
                        // Any ZoHyoji value other than "1" is shown as empty.
                        target.ZoHyoji = rSRsltHcTrain.ZoHyoji == "1" ? "1" : string.Empty;
                        target.GoshaNo = rSRsltHcTrain.GsNo;
                        target.BlockNo = seat.BlockNo;
                        target.Retsu = item.Value;
                        // Every row except the first in the whole list gets a border, across seat
                        // boundaries. The seat-change Zip reads the before rows' border flag to
                        // choose between a border and a title.
                        target.IsVisibleBorder = result.Count > 0;
                        target.IsVisibleSeatNo = true;
                        target.IsVisibleSeatAssignCondition = false;
                        result.Add(target);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// DtaRPRsltの値からSeatEntityのリストのインスタンスを生成する
        /// </summary>
        /// <param name="facilityIconType">設備種別アイコンの種類</param>
        /// <returns>座席のリスト</returns>
        private ObservableCollection<SeatEntity> CreateDtaRPRsltToSeatList(FacilityIconType facilityIconType)
        {
            ObservableCollection<SeatEntity> result = new ObservableCollection<SeatEntity>();

            // Only the first DtaRPRslt section's train is used, and First throws
            // InvalidOperationException when Sections is empty.
            RPRsltHcTrain rPRsltHcTrain = localDataStore.GetDataStore<DtaRPRslt>().Sections.First().HcTrain;

            Type rprsltSeatType = typeof(RPRsltSeat);

            // DtaRRPRslt情報を画面で表示するフォーマットに変換する
            foreach (RPRsltSeat seat in rPRsltHcTrain.Seats)
            {
                foreach (var item in RPRsltSeat_NAME_TABLE)
                {
                    // This uses the same reflection rule as the DtaRSRslt builder but reads
                    // RPRsltSeat_NAME_TABLE, so each non-empty listed property becomes one row.
                    if (!string.IsNullOrEmpty(rprsltSeatType.GetProperty(item.Key).GetValue(seat) as string))
                    {
                        SeatEntity target = new SeatEntity();
                        target.FacilityIconType = facilityIconType;
                        target.ZoHyoji = rPRsltHcTrain.ZoHyoji == "1" ? "1" : string.Empty;
                        // The car number here is read from GoshaNo, whereas the DtaRSRslt builder
                        // reads GsNo.
                        target.GoshaNo = rPRsltHcTrain.GoshaNo;
                        target.BlockNo = seat.BlockNo;
                        target.Retsu = item.Value;
                        // As in the other builder, only the first row of the list is left without
                        // a border.
                        target.IsVisibleBorder = result.Count > 0;
                        target.IsVisibleSeatNo = true;
                        target.IsVisibleSeatAssignCondition = false;
                        result.Add(target);
                    }
                }
            }

            return result;
        }
    }
}
