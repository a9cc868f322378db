/*
 * Builds the display data for one unused ticket's details screen from reservation data in the
 * local data store, filtered by the instance field _kiboNo. GetSeatState and GetFacilityIconType
 * classify a section's seat, and CreateDtaNadtilToSeatRequestList fills in the seat assignment
 * condition and its display flags. CreateEntryDetailList builds the fare, bonus-point and
 * used-point rows. For the fare row it sums amounts through GetRyoukinPoint and adds rows through
 * AddDetailEntityData, which calls CreateIndividualDetailEntity once per passenger type, and
 * GetDetailTitle labels the list. The remaining methods decide payment text, card display, IC card
 * help and button visibility, and most of them return early when a DtaTAMilt holds reservations.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS202
{
    /// <summary>
    /// 未使用券類詳細画面ViewModel
    /// </summary>
    public partial class UnusedTicketDetailsPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// 座席状態取得
        /// </summary>
        /// <param name="aRouteInfo">予約情報</param>
        /// <param name="aSectionInfo">予約区間情報</param>
        /// <returns>座席状態</returns>
        private eSeatState GetSeatState(NADtilReservation aRouteInfo, NADtilSection aSectionInfo)
        {
            // The reservation-wide status fields (SokiyoyakuStatus, ZawarikokaiFlg, YoyakujtKbn)
            // come from the stored DtaNadtil, while IcKbn comes from the passed route and the seat
            // kind from the passed section.
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            bool isUnreservedSeat = this.IsUnreservedSeat(aSectionInfo.Facility.SetsubiSbt);

            // Any combination that no branch below matches keeps EXCEPTION, for example
            // SokiyoyakuStatus null, IcKbn other than "3" and a YoyakujtKbn outside "0" to "5".
            eSeatState eSeatState = eSeatState.EXCEPTION;

            // While SokiyoyakuStatus is set, neither YoyakujtKbn nor the seat kind is consulted.
            // Only IcKbn and ZawarikokaiFlg pick among the three fast-reservation states.
            if (dtaNadtil.SokiyoyakuStatus != null) //即時予約中かを判定
            {
                if(aRouteInfo.IcKbn == "3") //ICカード登録済みかを判定
                {
                    eSeatState = eSeatState.FastReservationICCardRegistered;
                }
                else if(dtaNadtil.ZawarikokaiFlg == true) //座折開かを判定
                {
                    eSeatState = eSeatState.FastReservationICCardNotRegistered;
                }
                else
                {
                    eSeatState = eSeatState.FastReservationBeforeReleaseSeatFailed;
                }
            }
            else if(aRouteInfo.IcKbn == "3" && !isUnreservedSeat) //予約完了中のICカード登録済で自由席でない座席かを判定
            {
                eSeatState = eSeatState.CompletedReservationICCardRegisteredNonReservedSeats;
            }
            else if((dtaNadtil.YoyakujtKbn == "0" || dtaNadtil.YoyakujtKbn == "3" || dtaNadtil.YoyakujtKbn == "4") 
                && aRouteInfo.IcKbn != "3" && !isUnreservedSeat)//予約完了中のICカード未登録かつ予約完了中の自由席でない座席かを判定
            {
                eSeatState = eSeatState.CompletedReservationICCardNotRegisteredNonReservedSeats;
            }
            else if(aRouteInfo.IcKbn == "3" && isUnreservedSeat) //予約完了中のICカード登録済かつ自由席座席かを判定
            {
                eSeatState = eSeatState.CompletedReservationICCardRegisteredUnreservedSeats;
            }
            else if((dtaNadtil.YoyakujtKbn == "0" || dtaNadtil.YoyakujtKbn == "3" || dtaNadtil.YoyakujtKbn == "4") 
                && (aRouteInfo.IcKbn != "3" && isUnreservedSeat))//予約完了中のICカード未登録かつ予約完了中の自由席座席かを判定
            { 
                eSeatState = eSeatState.CompletedReservationICCardNotRegisteredUnreservedSeats;
            }
            else if((dtaNadtil.YoyakujtKbn == "1" || dtaNadtil.YoyakujtKbn == "2" || dtaNadtil.YoyakujtKbn == "5")
                && !isUnreservedSeat) //予約申込中かつ予約申込中の自由席でない座席かを判定
            {
                eSeatState = eSeatState.ReservedDuringApplicationNonReservedSeats;
            }
            else if((dtaNadtil.YoyakujtKbn == "1" || dtaNadtil.YoyakujtKbn == "2" || dtaNadtil.YoyakujtKbn == "5")
               && isUnreservedSeat) //予約申込中かつ予約申込中の自由席座席かを判定
            {
                eSeatState = eSeatState.ReservedDuringApplicationUnreservedSeats;
            }

            return eSeatState;
        }

        /// <summary>
        /// アイコンタイプ取得
        /// </summary>
        /// <param name="facility">設備情報</param>
        /// <returns>アイコンタイプ</returns>
        private FacilityIconType GetFacilityIconType(NADtilFacility facility)
        {
            // The Etc start value matters for case "7": a GcSkbt other than "1", "2" or "3"
            // assigns nothing and falls through to Etc.
            FacilityIconType facilityIconType = FacilityIconType.Etc;

            switch (facility.SetsubiSbt)
            {
                case "1":
                    // A KosituFutai of "02" switches to the desk variant of the same class. Any
                    // other value, null included, gives the plain icon.
                    if (facility.KosituFutai == "02")
                    {
                        facilityIconType = FacilityIconType.GreenTrainDesk;
                    }
                    else
                    {
                        facilityIconType = FacilityIconType.Green;
                    }
                    break;
                case "3":
                    if (facility.KosituFutai == "02")
                    {
                        facilityIconType = FacilityIconType.ReservedTrainDesk;
                    }
                    else
                    {
                        facilityIconType = FacilityIconType.Reserved;
                    }
                    break;
                case "7":
                    switch (facility.GcSkbt)
                    { 
                        case "1":
                            facilityIconType = FacilityIconType.GranClass;
                            break;
                        case "2":
                            facilityIconType = FacilityIconType.GranClassSeat;
                            break;
                        case "3":
                            facilityIconType = FacilityIconType.PremiumGreen;
                            break;
                    }
                    break;
                // Code "9" is the same SetsubiSbt value that IsUnreservedSeat treats as an
                // unreserved seat.
                case "9":
                    facilityIconType = FacilityIconType.Unreserved;
                    break;
                default:
                    facilityIconType = FacilityIconType.Etc;
                    break;
            }

            return facilityIconType;
        }

        /// <summary>
        /// データ取得_座席指定条件
        /// </summary>
        /// <param name="aSeatInfo">座席情報</param>
        /// <param name="aSection">区間情報</param>
        /// <returns>座席</returns>
        private SeatEntity CreateDtaNadtilToSeatRequestList(SeatEntity aSeatInfo, NADtilSection aSection)
        {
            // The first two maps share keys "1" and "2" but are read from different fields
            // (SeatCondition1 and MadoTsu), so they are kept as separate dictionaries. All three
            // are rebuilt on every call.
            Dictionary<string, SeatAssignConditionType> seatConditions1 = new Dictionary<string, SeatAssignConditionType>()
            {
                { "1", SeatAssignConditionType.SeatAutoSelect },
                { "2", SeatAssignConditionType.LimitedToTwoRowSeat },
                { "3", SeatAssignConditionType.AdjacentSeat },
                { "4", SeatAssignConditionType.LeaveSeat }
            };

            Dictionary<string, SeatAssignConditionType> seatConditions2 = new Dictionary<string, SeatAssignConditionType>()
            {
                { "1", SeatAssignConditionType.LimitedToWindowSide },
                { "2", SeatAssignConditionType.LimitedToAisleSide }
            };

            Dictionary<string, SeatAssignConditionType> danRetsu = new Dictionary<string, SeatAssignConditionType>()
            {
                { DTARSRUTE_DANRETSU_A_SEAT, SeatAssignConditionType.ASeat },
                { DTARSRUTE_DANRETSU_B_SEAT, SeatAssignConditionType.BSeat },
                { DTARSRUTE_DANRETSU_C_SEAT, SeatAssignConditionType.CSeat },
                { DTARSRUTE_DANRETSU_D_SEAT, SeatAssignConditionType.DSeat },
                { DTARSRUTE_DANRETSU_E_SEAT, SeatAssignConditionType.ESeat },
                { DTARSRUTE_DANRETSU_F_SEAT, SeatAssignConditionType.FSeat }
            };

            // The first condition code takes priority, then window or aisle. Only when neither is
            // a known key does the seat letter decide. An unknown DanRetsu there leaves the
            // condition as it was on the passed entity.
            if (!string.IsNullOrEmpty(aSection.SeatCondition1) && seatConditions1.ContainsKey(aSection.SeatCondition1))
            {
                aSeatInfo.SeatAssignConditionType = seatConditions1[aSection.SeatCondition1];
            }
            else if (!string.IsNullOrEmpty(aSection.MadoTsu) && seatConditions2.ContainsKey(aSection.MadoTsu))
            {
                aSeatInfo.SeatAssignConditionType = seatConditions2[aSection.MadoTsu];
            }
            else if (!string.IsNullOrEmpty(aSection.DanRetsu) && danRetsu.ContainsKey(aSection.DanRetsu))
            {
                aSeatInfo.SeatAssignConditionType = danRetsu[aSection.DanRetsu];
            }

            // A ShatanShao other than "1" or "2" leaves EndOrCenterText as it was on the passed
            // entity.
            switch (aSection.ShatanShao)
            {
                case "1":
                    aSeatInfo.EndOrCenterText = ENDORCENTER_END_TEXT;
                    break;
                case "2":
                    aSeatInfo.EndOrCenterText = ENDORCENTER_CENTER_TEXT;
                    break;
            }

            // These display flags are set the same way whichever condition was chosen: the seat
            // number and border are hidden and only the condition is shown.
            aSeatInfo.IsVisibleBorder = false;
            aSeatInfo.IsVisibleSeatNo = false;
            aSeatInfo.IsVisibleSeatAssignCondition = true;

            // The passed entity is changed in place and returned, so the caller's reference and
            // the return value are the same object.
            return aSeatInfo;
        }

        /// <summary>
        /// 項目詳細リスト作成
        /// </summary>
        /// <param name="aOfukuKbn">往復区分</param>
        /// <param name="aSectionInfo">区間情報</param>
        /// <returns>項目詳細リスト</returns>
        private ObservableCollection<DetailEntity> CreateEntryDetailList(string aOfukuKbn, NADtilSection aSectionInfo)
        {
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // The same payment record decides both the fare row and the used-point row below.
            NADtilPayment payment = dtaNadtil.Payments.FirstOrDefault(x => x.KiboNo == this._kiboNo);

            ObservableCollection<DetailEntity> detailList = new ObservableCollection<DetailEntity>();

            // The fare row is built only when PriyoFlg is neither "2" nor "3". The use-point row
            // below is built for "1", "2" and "3", so "1" shows both rows. When no payment has
            // this KiboNo, PriyoFlg reads as null and only the fare row is built.
            if (payment?.PriyoFlg != "2" && payment?.PriyoFlg != "3")
            {
                (NADtilRyokin nADtilRyokin, NADtilGetPoint nADtilGetPoint) = this.GetRyoukinPoint(aOfukuKbn, dtaNadtil, aSectionInfo);

                detailList = this.AddDetailEntityData(detailList, DetailType.Amount, nADtilRyokin.AdultKin, nADtilRyokin.ChildKin,
                    aSectionInfo.NumOfPassengers.AdultCnt, aSectionInfo.NumOfPassengers.ChildCnt, aSectionInfo.WbSbt,
                    dtaNadtil.PointSyutokuJyoutai, nADtilGetPoint.GetpAdult, nADtilGetPoint.GetpChild);
            }

            // A PointSyutokuJyoutai of "3" suppresses every bonus row. The same value also clears
            // the acquisition points on the fare row inside AddDetailEntityData.
            if (dtaNadtil.PointSyutokuJyoutai != "3")
            {
                // A bonus entry must match the ticket, the direction and this section's PnrNo.
                // When BonusPoints is null the ?. gives null and the loop is skipped.
                var bonusPointList = dtaNadtil.BonusPoints?.Where(x => x.KiboNo == this._kiboNo && x.OfukuKbn == aOfukuKbn && x.PnrNo == aSectionInfo.PnrNo);

                if (bonusPointList != null)
                {
                    foreach (var item in bonusPointList)
                    {
                        // Bonus rows pass BpMei as the display name and no per-person acquisition
                        // points. AddDetailEntityData drops an entry whose adult and child points
                        // are both zero or less.
                        detailList = this.AddDetailEntityData(detailList, DetailType.BonusPoint, item.AdbPoint, item.ChbPoint,
                            aSectionInfo.NumOfPassengers.AdultCnt, aSectionInfo.NumOfPassengers.ChildCnt, item.BpMei, dtaNadtil.PointSyutokuJyoutai);
                    }
                }
            }

            if (payment?.PriyoFlg == "1" || payment?.PriyoFlg == "2" || payment?.PriyoFlg == "3")
            {
                // The used-point row is built directly rather than through AddDetailEntityData, so
                // it is added even when RiyouPoint is zero. Its name is filled only when
                // YkmSystemId is "13".
                DetailEntity detail = new DetailEntity() { DetailType = DetailType.UsePoint };

                if (dtaNadtil.YkmSystemId == "13")
                {
                    detail.DiscountName = aSectionInfo.WbSbt;
                }

                detail.IndividualDetailList = new ObservableCollection<IndividualDetailEntity>();

                detail.IndividualDetailList.Add(new IndividualDetailEntity()
                {
                    DetailType = DetailType.UsePoint,
                    AdultCnt = aSectionInfo.NumOfPassengers.AdultCnt,
                    ChildCnt = aSectionInfo.NumOfPassengers.ChildCnt,
                    PointErrorFlg = dtaNadtil.PointSyutokuJyoutai == "2" ? true : false,
                    TotalPoint = aSectionInfo.RiyouPoint * (aSectionInfo.NumOfPassengers.AdultCnt + aSectionInfo.NumOfPassengers.ChildCnt)
                });

                detailList.Add(detail);
            }

            return detailList;
        }

        /// <summary>
        /// 項目詳細データ追加
        /// </summary>
        /// <param name="detailList">項目詳細リスト</param>
        /// <param name="detailType">項目タイプ</param>
        /// <param name="adultUnitPrice">大人単価</param>
        /// <param name="childUnitPrice">小人単価</param>
        /// <param name="adultCnt">大人人数</param>
        /// <param name="childCnt">小人人数</param>
        /// <param name="discountName">名称</param>
        /// <param name="aPointSyutokuJyoutai">獲得状態</param>
        /// <param name="adultFuyoPoint">大人単価_獲得予定</param>
        /// <param name="childFuyoPoint">小人単価_獲得予定</param>
        /// <returns>項目詳細リスト</returns>
        private ObservableCollection<DetailEntity> AddDetailEntityData(ObservableCollection<DetailEntity> detailList, DetailType detailType, int adultUnitPrice, int childUnitPrice, int adultCnt, int childCnt,
            string discountName = "", string aPointSyutokuJyoutai = "", int? adultFuyoPoint = null, int? childFuyoPoint = null)
        {
            // A row appears only if at least one unit price is positive. For example, a fare of 0
            // for both adult and child adds nothing, even when passengers are counted.
            if (adultUnitPrice > 0 || childUnitPrice > 0)
            {
                DetailEntity detailInfo = new DetailEntity();
                bool pointErrorFlg = false;

                detailInfo.DetailType = detailType;
                detailInfo.DiscountName = discountName;
                detailInfo.IndividualDetailList = new ObservableCollection<IndividualDetailEntity>();

                // Point state "2" marks the items as errors, which CreateIndividualDetailEntity
                // shows as "-" plus the unit. State "3" drops any planned acquisition points so
                // that no AcquisitionPoint is set.
                if (aPointSyutokuJyoutai == "2")
                {
                    pointErrorFlg = true;
                }
                else if (aPointSyutokuJyoutai == "3")
                {
                    adultFuyoPoint = null;
                    childFuyoPoint = null;
                }
                else
                {
                    pointErrorFlg = false;
                }

                // Adults are tagged JininKbn "1" and children "2". When both counts are zero the
                // row is still added, with an empty individual list.
                if (adultCnt > 0)
                {
                    detailInfo.IndividualDetailList.Add(this.CreateIndividualDetailEntity(detailInfo.DetailType, 
                        "1", adultCnt, adultUnitPrice, pointErrorFlg, adultFuyoPoint));
                }

                if (childCnt > 0)
                {
                    detailInfo.IndividualDetailList.Add(this.CreateIndividualDetailEntity(detailInfo.DetailType,
                        "2", childCnt, childUnitPrice, pointErrorFlg, childFuyoPoint));
                }

                // The list passed in is appended to and returned, so callers reassigning it keep
                // the same collection.
                detailList.Add(detailInfo);
            }

            return detailList;
        }

        /// <summary>
        /// 個人項目詳細作成
        /// </summary>
        /// <param name="detailType">タイプ</param>
        /// <param name="jininKbn">人員区分</param>
        /// <param name="cnt">人数</param>
        /// <param name="unitPrice">単価</param>
        /// <param name="pointErrorFlg">獲得状態</param>
        /// <param name="fuyoPoint">単価_獲得予定</param>
        /// <returns>個人項目詳細</returns>
        private IndividualDetailEntity CreateIndividualDetailEntity(DetailType detailType, string jininKbn, int cnt, int unitPrice, bool pointErrorFlg = false, int? fuyoPoint = null)
        {
            IndividualDetailEntity individualDetailInfo = new IndividualDetailEntity();

            individualDetailInfo.JininKbn = jininKbn;
            individualDetailInfo.Count = cnt;
            individualDetailInfo.UnitPrice = unitPrice;
            // Only Amount rows are in yen. Bonus-point and used-point rows both use the point
            // unit.
            individualDetailInfo.Unit = detailType == DetailType.Amount ? UNIT_YEN : UNIT_POINT;
            individualDetailInfo.Quarntity = cnt;
            // Total is unit price times head count. For example, 4500 × 2 adults = 9000, while 0
            // children are never passed here because AddDetailEntityData skips zero counts.
            individualDetailInfo.Total = individualDetailInfo.UnitPrice * individualDetailInfo.Quarntity;//料金合計
            individualDetailInfo.PointErrorFlg = pointErrorFlg;

            if (pointErrorFlg)
            {
                // UnitTotal is set only in the error case and is left unset otherwise.
                individualDetailInfo.UnitTotal = "-" + individualDetailInfo.Unit;
            }

            if (fuyoPoint.HasValue)
            {
                // The planned points are also per person. For example, 45 points × 2 adults gives
                // an AcquisitionPoint of 90.
                individualDetailInfo.AcquisitionPoint = fuyoPoint.Value * individualDetailInfo.Quarntity;
            }

            return individualDetailInfo;
        }

        /// <summary>
        /// ラベル_内訳
        /// </summary>
        /// <param name="detailList">項目詳細リスト</param>
        /// <returns>ラベル文言</returns>
        private string GetDetailTitle(ObservableCollection<DetailEntity> detailList)
        {
            string detailTitle = string.Empty;

            // The combined title needs an Amount row together with at least one bonus-point or
            // used-point row.
            if (detailList.Any(x => x.DetailType == DetailType.Amount))
            {
                if (detailList.Any(x => x.DetailType == DetailType.BonusPoint || x.DetailType == DetailType.UsePoint))
                {
                    detailTitle = DETAIL_TITLE_AMOUNT_AND_POINT;
                }
            }

            if (string.IsNullOrEmpty(detailTitle))
            {
                if (detailList.Any(x => x.DetailType == DetailType.Amount))
                {
                    detailTitle = DETAIL_TITLE_AMOUNT_ONLY;
                }
                else
                {
                    // Any list without an Amount row gets the points-only title, and that includes
                    // an empty list.
                    detailTitle = DETAIL_TITLE_POINT_ONLY;
                }
            }

            return detailTitle;
        }

        /// <summary>
        /// 料金・ポイント取得
        /// </summary>
        /// <param name="aOfukuKbn">往復区分</param>
        /// <param name="aDtaNadtil">継続（中古・継続リモート）</param>
        /// <param name="aSectionInfo">区画情報</param>
        /// <returns>料金・ポイント情報</returns>
        private (NADtilRyokin ryokin, NADtilGetPoint getPoint) GetRyoukinPoint(string aOfukuKbn, DtaNadtil aDtaNadtil, NADtilSection aSectionInfo)
        {
            // Totals start at zero so that the += sums below always have a base. A section with no
            // matching entries yields 0 yen and 0 points.
            NADtilRyokin ryokin = new NADtilRyokin() { AdultKin = 0, ChildKin = 0 };
            NADtilGetPoint getPoint = new NADtilGetPoint() { GetpAdult = 0, GetpChild = 0 };

            // A null Reservations array is replaced by an empty reservation. Otherwise the first
            // reservation matching the ticket number and direction is used.
            NADtilReservation nadtilReservation = aDtaNadtil.Reservations == null
                ? new NADtilReservation()
                : aDtaNadtil.Reservations.FirstOrDefault(x => x.KiboNo == this._kiboNo && x.OfukuKbn == aOfukuKbn);

            // The ticket is chosen by this section's PnrNo and is used only for its JoryoIttaiFlg.
            NADtilTicket nadtilTicket = nadtilReservation.Tickets == null
                ? new NADtilTicket()
                : nadtilReservation.Tickets.FirstOrDefault(x => x.PnrNo == aSectionInfo.PnrNo);

            // Every section on the same route number is summed. For example, two sections with
            // adult prices of 3000 and 1500 give AdultKin 4500.
            foreach (var item in nadtilReservation.Sections.Where(x => x.RosenNoE == aSectionInfo.RosenNo))
            {
                ryokin.AdultKin += item.Price.AdultKin;
                ryokin.ChildKin += item.Price.ChildKin;
                getPoint.GetpAdult += item.GetPoint.GetpAdult;
                getPoint.GetpChild += item.GetPoint.GetpChild;
            }

            // When the PnrNo ticket carries JoryoIttaiFlg, the prices and points of every ticket
            // on the same route are added on top of the section sums, not only those of the
            // matched ticket.
            if (nadtilTicket != null && nadtilTicket.JoryoIttaiFlg == true)
            {
                foreach (var item in nadtilReservation.Tickets.Where(x => x.RosenNoE == aSectionInfo.RosenNo))
                {
                    ryokin.AdultKin += item.Price.AdultKin;
                    ryokin.ChildKin += item.Price.ChildKin;
                    getPoint.GetpAdult += item.GetPoint.GetpAdult;
                    getPoint.GetpChild += item.GetPoint.GetpChild;
                }
            }

            return (ryokin, getPoint);
        }

        /// <summary>
        /// 自由席であるかを判定する（事前、EXのみ）
        /// </summary>
        /// <param name="setsubiSbt">設備種別</param>
        /// <returns>自由席であるか</returns>
        private bool IsUnreservedSeat(string setsubiSbt)
        {
            // The "9" here must stay in step with the Unreserved case in GetFacilityIconType.
            return setsubiSbt == "9" ? true : false;
        }

        /// <summary>
        /// 家族システムの購入情報をカレンダーに登録ボタンが表示されるかどうかを判定
        /// </summary>
        /// <param name="aDtaTAMilt">家族システム</param>
        /// <returns>家族システムの購入情報をカレンダーに登録ボタン表示の必要が有るか</returns>
        private bool IsShowAddCalendar(DtaTAMilt aDtaTAMilt)
        {
            // 家族システムのnullチェックと、家族システムの予約配列数が0より大きいかをチェック
            if (aDtaTAMilt != null && aDtaTAMilt.Reservations?.Length > 0)
            {
                // A family-system DtaTAMilt with any reservation hides the button before any
                // settlement data is read.
                return false;
            }

            // Both status helpers read the DtaNadtil from the store rather than from a parameter,
            // and both are keyed by _kiboNo.
            string strSettlementStatus = ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Functions.GetSettlementStatus(
                localDataStore.GetDataStore<DtaNadtil>(),
                this._kiboNo);

            string strCheckStatus = ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Functions.CheckStatus(
                localDataStore.GetDataStore<DtaNadtil>(),
                this._kiboNo);

            // The button needs a settlement status of "2" or "3", a check status other than "A",
            // "B" or "C", and a true result from IsSokiyoyakuStatusZawarikokaiFlg. Failing any of
            // these returns false.
            if ((strSettlementStatus == "2" ||
                  strSettlementStatus == "3"))
            {
                if (strCheckStatus != "A" && strCheckStatus != "B" && strCheckStatus != "C")
                {
                    if (IsSokiyoyakuStatusZawarikokaiFlg())
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// データ取得_決済情報（支払方法、クレジットカード情報）
        /// </summary>
        /// <param name="aUnusedTicketDetailsSubscriptionEntity">表示内容</param>
        /// <param name="aDtaTAMilt">家族システム</param>
        /// <param name="aDtaNadtil">継続（中古・継続リモート）</param>
        /// <returns>表示内容</returns>
        private UnusedTicketDetailsSubscriptionEntity GetPaymentMethod(UnusedTicketDetailsSubscriptionEntity aUnusedTicketDetailsSubscriptionEntity, DtaTAMilt aDtaTAMilt, DtaNadtil aDtaNadtil)
        {
            string strSettlementStatus = ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Functions.GetSettlementStatus(
                localDataStore.GetDataStore<DtaNadtil>(),
                this._kiboNo);

            // The settlement status comes from the stored DtaNadtil, while the check status and
            // the payment come from aDtaNadtil.
            if (strSettlementStatus == "0" ||
                strSettlementStatus == "2")
            {
                // 満額払戻かの判定を取得
                string checkStatus = ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Functions.CheckStatus(
                                aDtaNadtil,
                                 this._kiboNo);
                if (checkStatus == "A")
                {
                    // この場合はお支払方法は非表示
                    aUnusedTicketDetailsSubscriptionEntity.PaymentMethodText = string.Empty;
                }
                else if (checkStatus == "C")
                {
                    //満額払戻の場合は、払戻金の返金先
                    aUnusedTicketDetailsSubscriptionEntity.PaymentMethodText = FORMAT_STR_PAYMENT_METHOD_HELP_REFUND;
                }
                else
                {
                    //上記以外はお支払方法
                    aUnusedTicketDetailsSubscriptionEntity.PaymentMethodText = FORMAT_STR_PAYMENT_METHOD_HELP;
                }

                // A card is matched by comparing each stored card's CardCnt with the payment's
                // CardToken.
                DtuCredit dtuCredit = localDataStore.GetDataStore<DtuCredit>();
                // As in the other lookups, a missing payment for this KiboNo gives null, and the
                // card fields are then left without a card.
                NADtilPayment payment = aDtaNadtil.Payments.FirstOrDefault(x => x.KiboNo == this._kiboNo);
                CreditCard credit = dtuCredit.CreditCards?.FirstOrDefault(x => x.CardCnt == payment?.CardToken);

                aUnusedTicketDetailsSubscriptionEntity.CardBrandName = string.Empty;

                if (!string.IsNullOrEmpty(payment?.CardToken))
                {
                    // Only the token's last four characters go into the masked format.
                    aUnusedTicketDetailsSubscriptionEntity.CardToken = string.Format(FORMAT_STR_IC_CARD_ASTERISK, payment.CardToken.Substring(payment.CardToken.Length - 4));
                }
                else
                {
                    aUnusedTicketDetailsSubscriptionEntity.CardToken = string.Empty;
                }

                if (credit != null)
                {
                    aUnusedTicketDetailsSubscriptionEntity.CardBrandImage = ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Functions.GetCardBrandImg(
                        localDataStore,
                        ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Functions.Toint(credit.CardSbt));

                    // When a brand image is found, the method returns with CardBrandName still
                    // empty from above, so the image and the brand name are never shown together.
                    if (!string.IsNullOrEmpty(aUnusedTicketDetailsSubscriptionEntity.CardBrandImage))
                    {
                        return aUnusedTicketDetailsSubscriptionEntity;
                    }
                }

                // This is reached when no stored card matched or the image came back empty. The
                // name then comes from the payment and is null when there is none.
                aUnusedTicketDetailsSubscriptionEntity.CardBrandName = payment?.CardBrand;

                return aUnusedTicketDetailsSubscriptionEntity;
            }

            // Other settlement statuses clear only the text. The card token, brand name and image
            // are left as they were on the passed entity.
            aUnusedTicketDetailsSubscriptionEntity.PaymentMethodText = string.Empty;

            return aUnusedTicketDetailsSubscriptionEntity;
        }

        /// <summary>
        /// ICカード_ヘルプ文言
        /// </summary>
        /// <param name="aDtaTAMilt">家族システム</param>
        /// <param name="aDtaNadtil">継続（中古・継続リモート）</param>
        /// <returns>ヘルプ文言</returns>
        private string GetICCardHelpText(DtaTAMilt aDtaTAMilt, DtaNadtil aDtaNadtil)
        {
            // 家族システムのnullチェックと、家族システムの予約配列数が0より大きいかをチェック
            if (aDtaTAMilt != null && aDtaTAMilt.Reservations?.Length > 0)
            {
                return string.Empty;
            }

            if(ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Functions.CheakIDiChange(
                aDtaNadtil,
                ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Functions.GetBusinessDate(localDataStore.GetDataStore<AppSettings>()),
                this._kiboNo,
                aDtaTAMilt) == "1" && IsSokiyoyakuStatusZawarikokaiFlg())//ICKBN変更フラグチェック
            {
                // The reservation is the first one with this KiboNo, whatever its OfukuKbn, so for
                // a round trip only one direction's IcKbn decides the text.
                NADtilReservation nadtilReservation = aDtaNadtil.Reservations.FirstOrDefault(x => x.KiboNo == this._kiboNo);

                if (nadtilReservation.IcKbn == "1")//未登録
                {
                    return FORMAT_STR_NOT_SET;
                }
                else if (nadtilReservation.IcKbn == "2")//登録が必要
                {
                    return FORMAT_STR_REGISTRATION_REQUIRED;
                }
                else if (nadtilReservation.IcKbn == "3")//設定済
                {
                    return FORMAT_STR_ALREADY_SET;
                }
            }
            // Any other IcKbn, or a failed change or flag check, gives no help text.
            return string.Empty;
        }

        /// <summary>
        /// 「受領書控」の発行ボタンを表示するかの判定
        /// </summary>
        /// <param name="aDtaTAMilt">家族システム</param>
        /// <param name="aDtaNadtil">継続（中古・継続リモート）</param>
        /// <returns>表示の可否</returns>
        private bool IsShowIssueAReceip(DtaTAMilt aDtaTAMilt, DtaNadtil aDtaNadtil)
        {
            // 家族システムのnullチェックと、家族システムの予約配列数が0より大きいかをチェック
            if (aDtaTAMilt != null && aDtaTAMilt.Reservations?.Length > 0)
            {
                return false;
            }

            // A DtaTAMilt with reservations has already returned false, so this check applies only
            // to reservations outside the family system.
            if (aDtaNadtil.Payments != null)//NULLの場合はデータ入ってない
            {
                // The ?. turns a missing payment for this KiboNo into false, so the button shows
                // only when a matching payment has RyoFlg set to true.
                if (aDtaNadtil.Payments.FirstOrDefault(x => x.KiboNo == this._kiboNo)?.RyoFlg == true)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
