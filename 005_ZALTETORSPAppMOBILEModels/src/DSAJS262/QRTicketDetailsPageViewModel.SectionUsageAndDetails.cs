/*
 * Fills the screen entities of the QR ticket details view model from the reservation data held in
 * the local data store. Section entities get train, ticket kind, station, time and fare breakdown
 * values, route entities get the last QR gate usage, and ticket entities get a fare breakdown.
 * Fare and bonus-point rows come from CreateEntryDetailList and CreateTicketDetailList, which both
 * go through AddDetailEntityData; it builds one DetailEntity with adult and child rows from
 * CreateIndividualDetailEntity, and GetDetailTitle then picks the heading from the finished list.
 * Most methods read the shared DtaNadtil from localDataStore themselves rather than receiving it,
 * so that store must be filled before any of them runs.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using static ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub.SubFunction;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.Collections.ObjectModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS262
{
    /// <summary>
    /// DSAJS262 QR使用券詳細画面用のViewModel
    /// </summary>
    public partial class QRTicketDetailsPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// 特急券情報エリアの作成
        /// </summary>
        /// <param name="aSectionInfo">《入力》区間情報</param>
        /// <param name="aSectionEntity">《入力・出力》区間情報エリア</param>
        private void CreateLimitedExpressTicketTrainArea(NADtilSection aSectionInfo, SectionEntity aSectionEntity)
        {
            // The transport status values below come from the shared reservation data, not from
            // the section, so every section built from the same data gets the same icon state.
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            aSectionEntity.TrainName = aSectionInfo.TrainMei;
            aSectionEntity.TrainTypeName = aSectionInfo.ReshaSbtKanji;
            // The icon is reset to hidden first, so it stays hidden unless the flag is true and
            // the status matches; SectionYusoStatus is left as it was in that case.
            aSectionEntity.YusoShogaiIconIsVisible = false;

            // Both inner branches do the same thing: status "1" or "2" shows the icon and copies
            // the status, and any other status value leaves the icon hidden.
            if (dtaNadtil.YusoJhohenKahi == true)
            {
                if (dtaNadtil.YusoStatus == "1")
                {
                    aSectionEntity.YusoShogaiIconIsVisible = true;
                    aSectionEntity.SectionYusoStatus = dtaNadtil.YusoStatus;
                }
                else if (dtaNadtil.YusoStatus == "2")
                {
                    aSectionEntity.YusoShogaiIconIsVisible = true;
                    aSectionEntity.SectionYusoStatus = dtaNadtil.YusoStatus;
                }
            }

            aSectionEntity.KippuKbn = aSectionInfo.KippuKbn;
            // GetKippuName reads the label from app settings and returns an empty string when
            // KippuKbn is not one of the codes it handles.
            aSectionEntity.KippuName = GetKippuName(aSectionInfo);

            aSectionEntity.DepartEkiName = aSectionInfo.DepartEki;
            aSectionEntity.ArrivalEkiName = aSectionInfo.ArrivalEki;

            // Both times are parsed with the fixed yyyyMMddHHmmss pattern, so the source strings
            // must hold year through seconds as fourteen digits.
            aSectionEntity.DeraptDateTime = Functions.StringToDateTime(aSectionInfo.DateTimeOfUse, "yyyyMMddHHmmss");
            aSectionEntity.ArrivalDateTime = Functions.StringToDateTime(aSectionInfo.DateTimeOfArrival, "yyyyMMddHHmmss");
        }

        /// <summary>
        /// 特急券詳細金額
        /// </summary>
        /// <param name="aRouteInfo">経路一覧情報</param>
        /// <param name="aSectionInfo">区間情報</param>
        /// <param name="aSectionEntity">区場情報</param>
        /// <param name="aKiboNo">記帳番号</param>
        private void CreateLimitedExpressTicketDetailArea(NADtilReservation aRouteInfo, NADtilSection aSectionInfo, SectionEntity aSectionEntity, int aKiboNo)
        {
            // The area is hidden only when both RosenNoS and RosenNo differ from RosenNoE; if
            // either one equals RosenNoE it is shown. Example: RosenNoS 1, RosenNo 2, RosenNoE 2
            // gives a visible area.
            if (aSectionInfo.RosenNoS != aSectionInfo.RosenNoE && aSectionInfo.RosenNo != aSectionInfo.RosenNoE)
            {
                aSectionEntity.IsVisibleDetailArea = false;
            }
            else
            {
                aSectionEntity.IsVisibleDetailArea = true;
            }

            if (aSectionEntity.IsVisibleDetailArea)
            {
                ObservableCollection<DetailEntity> detailList = null;

                // The list holds fare rows for the payment matching aKiboNo plus bonus point rows.
                // The title is taken from the finished list, so it stays empty when no Amount row
                // was added.
                detailList = CreateEntryDetailList(aRouteInfo.OfukuKbn, aSectionInfo, aKiboNo);

                aSectionEntity.DetailTitle = GetDetailTitle(detailList);
                aSectionEntity.DetailList = detailList;
            }
        }

        /// <summary>
        /// QR使用情報
        /// </summary>
        /// <param name="aRouteInfo">経路一覧情報</param>
        /// <param name="aRouteEntity">経路情報</param>
        private void CreateQRUsageInformationArea(NADtilReservation aRouteInfo, RouteEntity aRouteEntity)
        {
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // Without QR records nothing on the route entity is touched, so visibility and status
            // fields keep whatever the entity already held.
            if (dtaNadtil.QrNinshoKanri != null)
            {
                // Min throws on an empty passenger list; the passenger with the lowest number
                // decides whether QR usage is shown.
                int minJininNo = dtaNadtil.Passengers.Min(x => x.JininNo);
                // The number comes from the same list, so this lookup finds a passenger.
                var firstJinningPassenger = dtaNadtil.Passengers.FirstOrDefault(x => x.JininNo == minJininNo);

                // OfukuKbn "1" looks at OuroTicketNo and "2" at FukuroTicketNo. Any other value
                // sets no visibility here, so the check below uses the entity's earlier value.
                if (aRouteInfo.OfukuKbn == "1")
                {
                    if (string.IsNullOrEmpty(firstJinningPassenger.OuroTicketNo))
                    {
                        aRouteEntity.IsVisibleQRUsageInformation = false;
                    }
                    else
                    {
                        aRouteEntity.IsVisibleQRUsageInformation = true;
                    }
                }

                if (aRouteInfo.OfukuKbn == "2")
                {
                    if (string.IsNullOrEmpty(firstJinningPassenger.FukuroTicketNo))
                    {
                        aRouteEntity.IsVisibleQRUsageInformation = false;
                    }
                    else
                    {
                        aRouteEntity.IsVisibleQRUsageInformation = true;
                    }
                }

                if (aRouteEntity.IsVisibleQRUsageInformation)
                {
                    // This is a deferred query, so Count, Min and each ordering below evaluate it
                    // again over QrNinshoKanri.
                    var dataFilterOfuku = dtaNadtil.QrNinshoKanri?.Where(x => x.OfukuKbn == aRouteInfo.OfukuKbn);

                    // minJininNo is reused here for the QR records, which may number passengers
                    // differently from the passenger list.
                    minJininNo = 0;
                    if (dataFilterOfuku != null && dataFilterOfuku.Count() > 0)
                    {
                        minJininNo = dataFilterOfuku.Min(v => v.JininNo);
                        // Only the records of the lowest-numbered passenger among this OfukuKbn's
                        // QR records are kept.
                        dataFilterOfuku = dataFilterOfuku.Where(x => x.JininNo == minJininNo);

                        // The newest entry and the newest exit are found separately (ordered as
                        // strings) and then compared as parsed times. A strictly later entry wins;
                        // a later or equal exit picks the exit record. Example: entry 10:00
                        // against exit 09:00 picks the entry record.
                        var dataOrderByNyujoTime = dataFilterOfuku.OrderByDescending(x => x.NyujoTime).FirstOrDefault();
                        var dataOrderByShutsujoTime = dataFilterOfuku.OrderByDescending(x => x.ShutsujoTime).FirstOrDefault();
                        var latestData = Functions.StringToDateTime(dataOrderByNyujoTime.NyujoTime) > Functions.StringToDateTime(dataOrderByShutsujoTime.ShutsujoTime) ? dataOrderByNyujoTime : dataOrderByShutsujoTime;

                        // 入場時間と出場時間が一致していて、出場時間が未設定の場合、入場時間の最新データ
                        if (Functions.StringToDateTime(dataOrderByNyujoTime.NyujoTime) == Functions.StringToDateTime(dataOrderByShutsujoTime.ShutsujoTime) &&
                            String.IsNullOrEmpty(dataOrderByNyujoTime.ShutsujoTime))
                        {
                            latestData = dataOrderByNyujoTime;
                        }

                        // "01" shows the entry station and entry time, "02" or "03" the exit
                        // station and exit time, and "91" the entry values under the
                        // LAST_USAGE_INFO_OWN_EKI label. Any other status shows the unused label
                        // with blank station and time. Station names get the "駅" suffix appended.
                        if (latestData.NyuStatus == "01")
                        {
                            aRouteEntity.NyuStatus = LAST_USAGE_INFO_NYUUZYOU;
                            aRouteEntity.NyuEki = latestData.NyujoEki + "駅";
                            aRouteEntity.NyuDateTime = Functions.StringToDateTime(latestData.NyujoTime).ToString(LAST_USAGE_INFO_DATETIME_FORMAT);
                        }
                        else if (latestData.NyuStatus == "02" || latestData.NyuStatus == "03")
                        {
                            aRouteEntity.NyuStatus = LAST_USAGE_INFO_SYUTUZYOU;
                            aRouteEntity.NyuEki = latestData.ShutsujoEki + "駅";
                            aRouteEntity.NyuDateTime = Functions.StringToDateTime(latestData.ShutsujoTime).ToString(LAST_USAGE_INFO_DATETIME_FORMAT);
                        }
                        else if (latestData.NyuStatus == "91")
                        {
                            aRouteEntity.NyuStatus = LAST_USAGE_INFO_OWN_EKI;
                            aRouteEntity.NyuEki = latestData.NyujoEki + "駅";
                            aRouteEntity.NyuDateTime = Functions.StringToDateTime(latestData.NyujoTime).ToString(LAST_USAGE_INFO_DATETIME_FORMAT);
                        }
                        else
                        {
                            aRouteEntity.NyuStatus = LAST_USAGE_INFO_MISIYOU;
                            aRouteEntity.NyuEki = string.Empty;
                            aRouteEntity.NyuDateTime = string.Empty;
                        }
                    }

                    // When BeforeBuyingPnrRef is set, the record of OfukuKbn "1" is used whatever
                    // aRouteInfo.OfukuKbn is, and it can overwrite the label, station and time set
                    // above.
                    if (!string.IsNullOrEmpty(dtaNadtil.BeforeBuyingPnrRef))
                    {
                        var qrNinshoKanriFukuro = dtaNadtil.QrNinshoKanri?.Where(x => x.OfukuKbn == "1").ToArray();

                        var minJininNofukuro = 0;
                        QrNinshoKanri dataFiltrOfukuro = null;
                        if (qrNinshoKanriFukuro != null && qrNinshoKanriFukuro.Length > 0)
                        {
                            minJininNofukuro = qrNinshoKanriFukuro.Min(v => v.JininNo);

                            // This takes the first matching record in list order for the lowest
                            // JininNo, not the latest one by time.
                            dataFiltrOfukuro = dtaNadtil.QrNinshoKanri?.FirstOrDefault(x => x.OfukuKbn == "1" && x.JininNo == minJininNofukuro);
                            if (dataFiltrOfukuro != null)
                            {
                                bool isNyuIncludeEki = false;
                                if (dataFiltrOfukuro?.NyuStatus == "01" || dataFiltrOfukuro?.NyuStatus == "91")
                                {
                                    isNyuIncludeEki = true;
                                }

                                if (isNyuIncludeEki)
                                {
                                    // Only the label changes here. Station and time keep the
                                    // values set above unless this record's own fields are empty.
                                    aRouteEntity.NyuStatus = dataFiltrOfukuro?.NyuStatus == "01" ? LAST_USAGE_INFO_NYUUZYOU : LAST_USAGE_INFO_OWN_EKI;
                                }

                                if (isNyuIncludeEki)
                                {
                                    if (string.IsNullOrEmpty(dataFiltrOfukuro?.NyujoEki))
                                    {
                                        // With no entry station on the record, the departure
                                        // station of the route's first ticket is used instead.
                                        aRouteEntity.NyuEki = aRouteInfo.Tickets.FirstOrDefault().DepartEki + "駅";
                                    }
                                }

                                if (isNyuIncludeEki)
                                {
                                    if (string.IsNullOrEmpty(dataFiltrOfukuro?.NyujoTime))
                                    {
                                        // With no entry time on the record, YoyakuDate is shown in
                                        // its place.
                                        aRouteEntity.NyuDateTime = Functions.StringToDateTime(dtaNadtil.YoyakuDate).ToString(LAST_USAGE_INFO_DATETIME_FORMAT);
                                    }
                                }
                            }
                        }
                    }

                    // This runs last, so an exit state found by IsSyutuzyouStatus overrides any
                    // label set above while leaving station and time as they are.
                    if (IsSyutuzyouStatus(dtaNadtil, aRouteInfo.OfukuKbn))
                    {
                        aRouteEntity.NyuStatus = LAST_USAGE_INFO_SYUTUZYOU;
                    }
                }
            }
        }

        /// <summary>
        /// <br/> QRチケットの最新記録の出場状態で、[qr_ninsho_kanri]. [kotei_sbt] が "3" の場合 trueを返却します。
        /// </summary>
        /// <param name="dtaNadtil">返却情報</param>
        /// <param name="aOfukuKbn">ofuku_kbn</param>
        /// <returns>true:出場 false:それ以外</returns>
        private bool IsSyutuzyouStatus(DtaNadtil aDtaNadtil, string aOfukuKbn)
        {
            // Returns true only when some record of the lowest-numbered passenger for aOfukuKbn
            // has KoteiSbt 3, UsedStatus "20" and an empty ShutsujoTime. Any such record counts,
            // whatever its times; no QR records or no match gives false.
            if (aDtaNadtil.QrNinshoKanri != null)
            {
                var dataFilterOfuku = aDtaNadtil.QrNinshoKanri.Where(x => x.OfukuKbn == aOfukuKbn);

                if (dataFilterOfuku.Count() > 0)
                {
                    var minJininNo = dataFilterOfuku.Min(x => x.JininNo);
                    var dataFilterJininNo = dataFilterOfuku.FirstOrDefault(x => x.JininNo == minJininNo && x.KoteiSbt == 3 && x.UsedStatus == "20" && string.IsNullOrEmpty(x.ShutsujoTime));
                    if (dataFilterJininNo != null)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private decimal ConvertHundredMetersToKiloMeter(int hundredMeters)
        {
            // The cast to decimal keeps the fraction. Example: 125 gives 12.5 rather than the
            // integer 12.
            return (decimal)hundredMeters / 10;
        }

        /// <summary>
        /// KippuKbn "2" and "4" choose between the unreserved and reserved setting keys by
        /// Facility.SetsubiSbt "9". For "4", TrainIcon "2" takes the conventional-ticket key first.
        /// Every other code returns an empty string, and those branches need Facility to be set.
        /// </summary>
        private string GetKippuName(NADtilSection aSection)
        {
            string kippuName = string.Empty;

            switch (aSection.KippuKbn)
            {
                case "2":
                    if (aSection.Facility.SetsubiSbt == "9")
                    {
                        kippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindUnreservedETicket");
                    }
                    else
                    {
                        kippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindReservedETicket");
                    }
                    break;
                case "3":
                    kippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindTicketless");
                    break;
                case "4":
                    if (aSection.TrainIcon == "2")
                    {
                        kippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindQRConventionalTicket");
                    }
                    else
                    {
                        if (aSection.Facility.SetsubiSbt == "9")
                        {
                            kippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindUnreservedQRTicket");
                        }
                        else
                        {
                            kippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindReservedQRTicket");
                        }
                    }
                    break;
                default:
                    break;
            }

            return kippuName;
        }

        /// <summary>
        /// The four checks come in pairs that exclude each other, so at most one assigns.
        /// YoyakujtKbn "0" or "3" gives a completed-reservation state and "1" or "5" a
        /// during-application state, split by IsUnreservedSeat on SetsubiSbt. Any other code keeps
        /// EXCEPTION.
        /// </summary>
        private eSeatState GetSeatState(NADtilSection aSectionInfo)
        {
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            bool isUnreservedSeat = this.IsUnreservedSeat(aSectionInfo.Facility.SetsubiSbt);
            var seatState = eSeatState.EXCEPTION;

            if (dtaNadtil.YoyakujtKbn == "0" || dtaNadtil.YoyakujtKbn == "3")
            {
                if (!isUnreservedSeat)
                {
                    seatState = eSeatState.CompletedReservationOtherUnreservedSeats;
                }
            }

            if (dtaNadtil.YoyakujtKbn == "0" || dtaNadtil.YoyakujtKbn == "3")
            {
                if (isUnreservedSeat)
                {
                    seatState = eSeatState.CompletedReservationUnreservedSeats;
                }
            }

            if (dtaNadtil.YoyakujtKbn == "1" || dtaNadtil.YoyakujtKbn == "5")
            {
                if (!isUnreservedSeat)
                {
                    seatState = eSeatState.ReservedDuringApplicationNonReservedSeats;
                }
            }

            if (dtaNadtil.YoyakujtKbn == "1" || dtaNadtil.YoyakujtKbn == "5")
            {
                if (isUnreservedSeat)
                {
                    seatState = eSeatState.ReservedDuringApplicationUnreservedSeats;
                }
            }

            return seatState;
        }

        private SeatEntity CreateDtaNadtilToSeatRequestList(SeatEntity aSeatInfo, NADtilSection aSection)
        {
            // The condition texts are built from the section itself. The same SeatEntity is
            // changed and returned, with border and seat number hidden and the assignment
            // condition shown.
            ResultSeatAssignConditionText resultSeatAssignConditionText = new ResultSeatAssignConditionText(aSection);

            aSeatInfo.SeatAssignConditionText = resultSeatAssignConditionText.SeatConditionsText;
            aSeatInfo.EndOrCenterText = resultSeatAssignConditionText.EndOrCenterText;

            aSeatInfo.IsVisibleBorder = false;
            aSeatInfo.IsVisibleSeatNo = false;
            aSeatInfo.IsVisibleSeatAssignCondition = true;

            return aSeatInfo;
        }

        /// <summary>
        /// 割引券詳細金額
        /// </summary>
        /// <param name="aTicketInfo">経路一覧情報</param>
        /// <param name="aTicketEntity">区場情報</param>
        private ObservableCollection<DetailEntity> CreateTicketDetailList(NADtilTicket aTicketInfo, TicketEntity aTicketEntity)
        {
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            var detailList = new ObservableCollection<DetailEntity>();

            // A single Amount entry is built from the ticket's own price, passenger counts and
            // points. AddDetailEntityData skips it when both unit prices are zero or less.
            detailList = this.AddDetailEntityData(
                detailList,
                DetailType.Amount,
                aTicketInfo.Price.AdultKin,
                aTicketInfo.Price.ChildKin,
                aTicketInfo.NumOfPassengers.AdultCnt,
                aTicketInfo.NumOfPassengers.ChildCnt,
                aTicketInfo.UntinWaribikiMei,
                dtaNadtil.PointSyutokuJyoutai,
                aTicketInfo.GetPoint.GetpAdult,
                aTicketInfo.GetPoint.GetpChild);

            // The area is marked visible even when the list stays empty; the title is then an
            // empty string.
            aTicketEntity.IsVisibleDetailArea = true;
            aTicketEntity.DetailTitle = this.GetDetailTitle(detailList);

            return detailList;
        }

        /// <summary>
        /// 特急券詳細金額
        /// </summary>
        /// <param name="aOfukuKbn">往復区分</param>
        /// <param name="aSectionInfo">区間情報</param>
        /// <param name="aKiboNo">記帳番号</param>
        private ObservableCollection<DetailEntity> CreateEntryDetailList(string aOfukuKbn, NADtilSection aSectionInfo, int aKiboNo)
        {
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            // A missing payment gives null here, which passes the refund check below, so its fare
            // rows are still built.
            var payment = dtaNadtil.Payments.FirstOrDefault(x => x.KiboNo == aKiboNo);
            var detailList = new ObservableCollection<DetailEntity>();

            // 払戻済みの場合は表示しない
            if (payment?.PriyoFlg != "2" && payment?.PriyoFlg != "3")
            {
                // GetRyoukinPoint returns the price and the points as one pair, used for both the
                // unit prices and the acquisition points.
                var priceAndGetPoint = this.GetRyoukinPoint(aOfukuKbn, dtaNadtil, aSectionInfo, aKiboNo);

                detailList = this.AddDetailEntityData(
                    detailList,
                    DetailType.Amount,
                    priceAndGetPoint.price.AdultKin,
                    priceAndGetPoint.price.ChildKin,
                    aSectionInfo.NumOfPassengers.AdultCnt,
                    aSectionInfo.NumOfPassengers.ChildCnt,
                    aSectionInfo.WbSbt,
                    dtaNadtil.PointSyutokuJyoutai,
                    priceAndGetPoint.getPoint.GetpAdult,
                    priceAndGetPoint.getPoint.GetpChild);
            }

            // Bonus points are skipped entirely when PointSyutokuJyoutai is "3". Otherwise each
            // bonus entry matching KiboNo, OfukuKbn and PnrNo adds its own BonusPoint entry, with
            // no acquisition points passed.
            if (dtaNadtil.PointSyutokuJyoutai != "3")
            {
                var bonusPointArray = dtaNadtil.BonusPoints?.Where(x => x.KiboNo == aKiboNo && x.OfukuKbn == aOfukuKbn && x.PnrNo == aSectionInfo.PnrNo);
                if (bonusPointArray != null)
                {
                    foreach (var bonusPoint in bonusPointArray)
                    {
                        detailList = this.AddDetailEntityData(
                            detailList,
                            DetailType.BonusPoint,
                            bonusPoint.AdbPoint,
                            bonusPoint.ChbPoint,
                            aSectionInfo.NumOfPassengers.AdultCnt,
                            aSectionInfo.NumOfPassengers.ChildCnt,
                            bonusPoint.BpMei,
                            dtaNadtil.PointSyutokuJyoutai);
                    }
                }
            }

            return detailList;
        }

        /// <summary>
        /// Adds nothing when neither unit price is above zero and returns the same list instance it
        /// was given. PointSyutokuJyoutai "2" marks the rows as point errors, and "3" drops both
        /// acquisition points. Adult rows use JininKbn "1" and child rows "2", each only when its
        /// count is above zero, so an entry can end up with no rows.
        /// </summary>
        private ObservableCollection<DetailEntity> AddDetailEntityData(
            ObservableCollection<DetailEntity> detailList,
            DetailType detailType,
            int adultUnitPrice,
            int childUnitPrice,
            int adultCnt,
            int childCnt,
            string discountName = "",
            string pointSyutokuJyoutai = "",
            int? adultFuyoPoint = null,
            int? childFuyoPoint = null)
        {
            if (adultUnitPrice > 0 || childUnitPrice > 0)
            {
                var detailEntity = new DetailEntity();
                bool pointErrorFlg = false;

                detailEntity.DetailType = detailType;
                detailEntity.DiscountName = discountName;
                detailEntity.IndividualDetailList = new ObservableCollection<IndividualDetailEntity>();

                if (pointSyutokuJyoutai == "2")
                {
                    pointErrorFlg = true;
                }
                else if (pointSyutokuJyoutai == "3")
                {
                    adultFuyoPoint = null;
                    childFuyoPoint = null;
                }
                else
                {
                    pointErrorFlg = false;
                }

                if (adultCnt > 0)
                {
                    detailEntity.IndividualDetailList.Add(CreateIndividualDetailEntity(detailEntity.DetailType, "1", adultCnt, adultUnitPrice, pointErrorFlg, adultFuyoPoint));
                }

                if (childCnt > 0)
                {
                    detailEntity.IndividualDetailList.Add(CreateIndividualDetailEntity(detailEntity.DetailType, "2", childCnt, childUnitPrice, pointErrorFlg, childFuyoPoint));
                }

                detailList.Add(detailEntity);
            }

            return detailList;
        }

        private IndividualDetailEntity CreateIndividualDetailEntity(
            DetailType detailType,
            string jininKbn,
            int cnt,
            int unitPrice,
            bool pointErrorFlg = false,
            int? fuyoPoint = null)
        {
            var individualDetailEntity = new IndividualDetailEntity();

            individualDetailEntity.JininKbn = jininKbn;
            individualDetailEntity.Count = cnt;
            individualDetailEntity.UnitPrice = unitPrice;
            // Amount entries are shown in yen and every other type in points.
            individualDetailEntity.Unit = detailType == DetailType.Amount ? UNIT_YEN : UNIT_POINT;
            individualDetailEntity.Quarntity = cnt;
            // The total is unit price times count. Example: 1500 for 2 adults gives 3000.
            individualDetailEntity.Total = individualDetailEntity.UnitPrice * individualDetailEntity.Quarntity;
            individualDetailEntity.PointErrorFlg = pointErrorFlg;

            if (pointErrorFlg)
            {
                // On a point error UnitTotal becomes "-" plus the unit; otherwise this method
                // leaves UnitTotal unset.
                individualDetailEntity.UnitTotal = "-" + individualDetailEntity.Unit;
            }

            if (fuyoPoint.HasValue)
            {
                // Points are per passenger, so they scale with the count. Example: 15 points for 3
                // children gives 45.
                individualDetailEntity.AcquisitionPoint = fuyoPoint.Value * individualDetailEntity.Quarntity;
            }

            return individualDetailEntity;
        }

        /// <summary>
        /// 画面用の「料金・ポイント内訳」「料金内訳」を取得する。
        /// </summary>
        /// <param name="detailList">料金内訳一覧</param>
        /// <returns>画面用の「料金・ポイント内訳」もしくは「料金内訳」の画面タイトル</returns>
        private string GetDetailTitle(ObservableCollection<DetailEntity> detailList)
        {
            string result = string.Empty;

            // With no Amount entry, for example a list holding only bonus points, the title is
            // empty. The amount-and-point title is chosen when a bonus entry exists or any row has
            // acquisition points above zero.
            if (detailList.Any(x => x.DetailType == DetailType.Amount))
            {
                if (detailList.Any(x => x.DetailType == DetailType.BonusPoint) 
                    || detailList.Any(x => x.IndividualDetailList.Any(y => y.AcquisitionPoint > 0)))
                {
                    result = DETAIL_TITLE_AMOUNT_AND_POINT;
                }
                else
                {
                    result = DETAIL_TITLE_AMOUNT_ONLY;
                }
            }

            return result;
        }
    }
}
