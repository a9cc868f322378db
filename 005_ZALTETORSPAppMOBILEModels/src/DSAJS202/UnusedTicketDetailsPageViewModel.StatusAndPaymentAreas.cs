/*
 * Builds the status text, button labels and payment, refund and point breakdowns shown on the
 * unused-ticket details screen, for the application selected by _kiboNo.
 * SetUnusedTicketDetailsInfo is the entry point: it fills one
 * UnusedTicketDetailsSubscriptionEntity step by step, and each helper writes some fields and
 * returns the entity, which the caller then keeps using. Most decisions depend on whether the
 * DtaTAMilt passed in holds any reservations, which cuts most helpers short, and on the A/B/C code
 * from Functions.CheckStatus. GetRouteList runs GetPaymentState first, and GetPaymentState reads
 * DtaNadtil and DtaTAMilt from localDataStore, sets the shared PaymentType property, and chooses
 * which breakdown helpers fill the entity.
 */
using System.Collections.ObjectModel;
using System.Linq;

using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;


namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS202
{
    /// <summary>
    /// 画面用ViewModel（未使用券詳細）
    /// </summary>
    public partial class UnusedTicketDetailsPageViewModel : BusinessViewModel
    {
#region Unused apps status info function
        /// <summary>
        /// 表示ステータス情報を取得する/RefundOrReservationsCancel
        /// </summary>
        /// <param name="aDtaTAMilt"></param>
        /// <param name="aDtaNadtil"></param>
        /// <returns>払戻する/申込を取消する文字</returns>
        private string GetRefundOrReservationsCancelInfo(DtaTAMilt aDtaTAMilt, DtaNadtil aDtaNadtil)
        {
            // The property pattern matches only a non-null DtaTAMilt whose Reservations array is
            // non-null and non-empty, so a null DtaTAMilt, a null array and an empty array all
            // fall through to the checks below. When it matches, no refund or cancel button text
            // is produced.
            if (aDtaTAMilt?.Reservations is { Length: not 0 })
            {
                return string.Empty;
            }

            // The refund check gets the business date from the stored AppSettings. The settlement
            // status comes from the DtaNadtil in localDataStore, not from the aDtaNadtil argument.
            string refundOrCancelFlg = Functions.CheckRefund(aDtaNadtil, Functions.GetBusinessDate(localDataStore.GetDataStore<AppSettings>()), _kiboNo, aDtaTAMilt);
            string settlementStatus = Functions.GetSettlementStatus(localDataStore.GetDataStore<DtaNadtil>(), _kiboNo);
            // A refund label needs both conditions together: CheckRefund returns "1" and the
            // settlement status is "2" or "3". Any other combination goes on to the cancel checks.
            if (refundOrCancelFlg == "1")
            {
                if (settlementStatus == "2" || settlementStatus == "3")
                {
                    return FORMAT_STR_REFUND;
                }
            }

            // The refund flag is overwritten here, so from this point refundOrCancelFlg holds only
            // the CheckCancel result.
            refundOrCancelFlg = Functions.CheckCancel(localDataStore, aDtaNadtil, Functions.GetBusinessDate(localDataStore.GetDataStore<AppSettings>()), _kiboNo, aDtaTAMilt);
            // If CheckCancel returns "1" and YoyakujtKbn is "1" or "2", the cancel label is
            // returned at once, whatever the settlement status is.
            if (refundOrCancelFlg == "1")
            {
                if (aDtaNadtil.YoyakujtKbn == "1" || aDtaNadtil.YoyakujtKbn == "2")
                {
                    return FORMAT_STR_CANCEL;
                }
            }

            // This case is reached only when the cancel flag is "1" but YoyakujtKbn was not "1" or
            // "2". It also needs settlement status "0" and YoyakujtKbn "3" or "4". For example,
            // flag "1", status "0" and YoyakujtKbn "3" gives the cancel label, while status "2"
            // with YoyakujtKbn "3" gives an empty string.
            if (refundOrCancelFlg == "1" && settlementStatus == "0")
            {
                if (aDtaNadtil.YoyakujtKbn == "3" || aDtaNadtil.YoyakujtKbn == "4")
                {
                    return FORMAT_STR_CANCEL;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// 表示ステータス情報を取得する/表示する希望タブ
        /// </summary>
        /// <param name="aDtaTAMilt"></param>
        /// <param name="aDtaNadtil"></param>
        /// <returns>表示する希望タブ"</returns>
        private bool IsShowHopeTab(DtaTAMilt aDtaTAMilt, DtaNadtil aDtaNadtil)
        {
            // When DtaTAMilt holds reservations, the hope tabs are hidden and the IsVisibleHopeTab
            // flags are left unchanged.
            if (aDtaTAMilt?.Reservations is { Length: not 0 })
            {
                return false;
            }
            // Tabs are shown only for YoyakujtKbn "1" or "5", and only when a reservation with
            // KiboNo 1 exists.
            if (aDtaNadtil.YoyakujtKbn == "1" || aDtaNadtil.YoyakujtKbn == "5")
            {
                // The flags for tabs 2 and 3 are only ever set to true here and never reset to
                // false. For example, reservations with KiboNo 1 and 3 set IsVisibleHopeTab3 and
                // return true, and IsVisibleHopeTab2 keeps whatever value it had before.
                if (aDtaNadtil.Reservations.Any(x => x.KiboNo == 1))
                {
                    if (aDtaNadtil.Reservations.Any(x => x.KiboNo == 2))
                    {
                        _entScreenData.IsVisibleHopeTab2 = true;

                    }
                    if (aDtaNadtil.Reservations.Any(x => x.KiboNo == 3))
                    {
                        _entScreenData.IsVisibleHopeTab3 = true;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 注意書き
        /// </summary>
        /// <param name="aDtaTAMilt"></param>
        /// <returns>注意書き</returns>
        private string GetGuidanceWord(DtaTAMilt aDtaTAMilt)
        {
            // The guidance text appears only when DtaTAMilt has a non-empty Reservations array.
            // Otherwise the result is an empty string.
            if (aDtaTAMilt?.Reservations is { Length: not 0 } )
            {
                return FORMAT_STR_GUIDANCE;
            }
            return string.Empty;
        }

        /// <summary>
        /// 申込内容title
        /// </summary>
        /// <param name="aDtaTAMilt"></param>
        /// <param name="aDtaNadtil"></param>
        /// <returns>申込内容title</returns>
        private string GetReservationContentWord(DtaTAMilt aDtaTAMilt, DtaNadtil aDtaNadtil)
        {
            // The subtitle is cleared first. Only the branch for YoyakujtKbn "0", "3" or "4" under
            // a status other than A, B or C sets it again, so in every other case it ends up
            // empty.
            _entScreenData.ReservationContentWordSub = string.Empty;
            // When DtaTAMilt holds reservations, the entry title is used before any status check
            // runs.
            if (aDtaTAMilt?.Reservations is { Length: not 0 })
            {
                return RESERVATION_DETAIL_TITLE_ENTRY;
            }
            // The status code from CheckStatus decides the title directly for A, B and C. Any
            // other code falls through to the YoyakujtKbn checks below.
            string status = Functions.CheckStatus(aDtaNadtil, _kiboNo);
            if (status == "A")
            {
                return RESERVATION_DETAIL_TITLE_CANCEL;
            }
            else if (status == "B")
            {
                return RESERVATION_DETAIL_TITLE_ENTRY;
            }
            else if (status == "C")
            {
                return RESERVATION_DETAIL_TITLE_REFOUND;
            }
            else
            {
                // Among non-A/B/C statuses, YoyakujtKbn "0", "3" and "4" get the entry title plus
                // the attention subtitle, and "5" gets the entry title alone. "1" and "2" get
                // their own reception titles, and any other value gets the entry title.
                if (aDtaNadtil.YoyakujtKbn == "0" ||
                    aDtaNadtil.YoyakujtKbn == "3" ||
                    aDtaNadtil.YoyakujtKbn == "4")
                {
                    _entScreenData.ReservationContentWordSub = FORMAT_STR_ATTENTION;
                    return RESERVATION_DETAIL_TITLE_ENTRY;
                }
                else if (aDtaNadtil.YoyakujtKbn == "5")
                {
                    return RESERVATION_DETAIL_TITLE_ENTRY;
                }
                else if (aDtaNadtil.YoyakujtKbn == "1")
                {
                    return RESERVATION_DETAIL_TITLE_ADVANCE_RECEPTION;
                }
                else if (aDtaNadtil.YoyakujtKbn == "2")
                {
                    return RESERVATION_DETAIL_TITLE_NIGHT_RECEPTION;
                }
                return RESERVATION_DETAIL_TITLE_ENTRY;
            }
        }
#endregion
        /// <summary>
        /// 設置未使用票證詳情資訊
        /// </summary>
        /// <param name="unusedTicketDetailsSubscriptionEntity"></param>
        /// <param name="aDtaTAMilt"></param>
        /// <param name="aDtaNadtil"></param>
        /// <returns>返回設置未使用票證詳情資訊</returns>
        private UnusedTicketDetailsSubscriptionEntity SetUnusedTicketDetailsInfo(UnusedTicketDetailsSubscriptionEntity unusedTicketDetailsSubscriptionEntity,
                                                                                 DtaTAMilt aDtaTAMilt,
                                                                                 DtaNadtil aDtaNadtil)
        {
            // The fields are filled in a fixed order. The status text and payment info come first,
            // then the buttons. GetRouteList runs before GetPaymentMethod, so PaymentType has
            // already been set by GetPaymentState when the payment method is filled.
            unusedTicketDetailsSubscriptionEntity.ReservedStatusText = GetReservedStatusText(aDtaTAMilt , aDtaNadtil);
            unusedTicketDetailsSubscriptionEntity.PaymentExpirationDate = GetPaymentInfo(unusedTicketDetailsSubscriptionEntity, aDtaTAMilt, aDtaNadtil);

            unusedTicketDetailsSubscriptionEntity.IsEnabledICSettingPromotion = IsICSettingInfo(aDtaTAMilt, aDtaNadtil);
            unusedTicketDetailsSubscriptionEntity.ICSettingPromotionText = GetICSettingInfo(aDtaTAMilt, aDtaNadtil);

            // 変更系ボタン表示
            unusedTicketDetailsSubscriptionEntity.CreditCardChangeOrSettlementButtonText = string.Empty;
            // Both button texts are cleared before the switch. As a result, at most one of them
            // holds a value, and any other return value from the lookup leaves both empty.
            unusedTicketDetailsSubscriptionEntity.ReservationsChangeButtonText = string.Empty;
            // The switch compares the lookup result with constants. A credit-card change or settle
            // result sets the card button, a reservation-change result sets the reservations
            // button, and any other result matches no case.
            switch(GetReservationsCreditCardChangeOrSettlementInfo(aDtaTAMilt, aDtaNadtil))
            {
                case FORMAT_STR_CHANGE_CREDIT_CARD:
                    unusedTicketDetailsSubscriptionEntity.CreditCardChangeOrSettlementButtonText = FORMAT_STR_CHANGE_CREDIT_CARD;
                    break;
                case FORMAT_STR_SETTLE_CREDIT_CARD_CHANGE:
                    unusedTicketDetailsSubscriptionEntity.CreditCardChangeOrSettlementButtonText = FORMAT_STR_SETTLE_CREDIT_CARD_CHANGE; 
                    break;
                case FORMAT_STR_CHANGE_RESERVATION:
                    unusedTicketDetailsSubscriptionEntity.ReservationsChangeButtonText = FORMAT_STR_CHANGE_RESERVATION;
                    break;
            }

            // 払戻系ボタン表示
            unusedTicketDetailsSubscriptionEntity.RefundOrReservationsCancelButtonText = GetRefundOrReservationsCancelInfo(aDtaTAMilt, aDtaNadtil);

            // The returned entity replaces the local reference, so the rest of this method works
            // on whatever GetRouteList and GetPaymentMethod return.
            unusedTicketDetailsSubscriptionEntity = GetRouteList(aDtaNadtil, unusedTicketDetailsSubscriptionEntity);
            unusedTicketDetailsSubscriptionEntity = GetPaymentMethod(unusedTicketDetailsSubscriptionEntity, aDtaTAMilt, aDtaNadtil);

            //IC定期券 利用時注意事項
            unusedTicketDetailsSubscriptionEntity.ICCardHeplText = GetICCardHelpText(aDtaTAMilt, aDtaNadtil);

            //領収証発行処理
            unusedTicketDetailsSubscriptionEntity.IsVisibleIssueAReceipt = IsShowIssueAReceip(aDtaTAMilt, aDtaNadtil);

            //共有情報 処理
            unusedTicketDetailsSubscriptionEntity.IsVisibleShare = GetShaingApplicationView(unusedTicketDetailsSubscriptionEntity, aDtaTAMilt);

            // The calendar and share visibility depend only on DtaTAMilt (and on the entity for
            // sharing), not on aDtaNadtil.
            unusedTicketDetailsSubscriptionEntity.IsVisiableAddCalendar = IsShowAddCalendar(aDtaTAMilt);

            // The caller gets back the entity as it stands after the last helper has run.
            return unusedTicketDetailsSubscriptionEntity;
        }

        /// <summary>
        /// 設置未使用票證詳情での乗車区間
        /// </summary>
        /// <param name="aDtaNadtil">申込詳細情報</param>
        /// <param name="aUnusedTicketDetail">未使用券詳細情報</param>
        /// <returns>設置未使用票證詳情での乗車区間</returns>
        private UnusedTicketDetailsSubscriptionEntity GetRouteList(DtaNadtil aDtaNadtil, UnusedTicketDetailsSubscriptionEntity aUnusedTicketDetail)
        {
            // Payment state is chosen here, before the route list is rebuilt. This is the step
            // that sets PaymentType for the rest of SetUnusedTicketDetailsInfo.
            aUnusedTicketDetail = GetPaymentState(aUnusedTicketDetail);

            // A new collection replaces any earlier route list, so calling this again does not add
            // duplicate routes.
            aUnusedTicketDetail.RouteList = new ObservableCollection<RouteEntity>();
            
            //往復ありの予約
            bool hasOfukuData = aDtaNadtil.Reservations.Any(x => x.OfukuKbn == "2");
            // hasOfukuData looks at reservations for every KiboNo, while this loop adds only those
            // for _kiboNo, sorted by OfukuKbn. For example, entries with OfukuKbn "2" and "1" are
            // added in the order "1", then "2".
            foreach (NADtilReservation reservation in aDtaNadtil.Reservations
                .Where(x => x.KiboNo == _kiboNo)
                .OrderBy(x => x.OfukuKbn))
            {
                aUnusedTicketDetail.RouteList.Add(CreateRouteDataByDtaRSRute(reservation, hasOfukuData));
            }
            return aUnusedTicketDetail;
        }

        /// <summary>
        /// 設置未使用票證詳情での支払い状態
        /// </summary>
        /// <param name="aUnusedTicketDetail">未使用券詳細情報</param>
        /// <returns>設置未使用票證詳情での支払い状態</returns>
        private UnusedTicketDetailsSubscriptionEntity GetPaymentState(UnusedTicketDetailsSubscriptionEntity aUnusedTicketDetail)
        {
            // Both data sets come from localDataStore, not from the caller's arguments.
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            DtaTAMilt dtaTAMilt = localDataStore.GetDataStore<DtaTAMilt>();

            // The payment is the first entry whose KiboNo matches _kiboNo. It is null when
            // Payments is null or has no match.
            NADtilPayment payment = dtaNadtil.Payments?.FirstOrDefault(x => x.KiboNo == _kiboNo);

            // The first matching branch wins. A non-empty DtaTAMilt reservation list takes
            // priority over every status check, and the estimate-point title flag is forced to
            // false in that case.
            if (dtaTAMilt?.Reservations?.Length > 0)
            {
                PaymentType = ePaymentType.TicketlessAdvanceMultiple;
                aUnusedTicketDetail = SetRefundPaymentTicketLessData(aUnusedTicketDetail, payment);
                aUnusedTicketDetail = SetPaymentPointDataByDtaNadtil(aUnusedTicketDetail, payment, dtaNadtil);
                aUnusedTicketDetail.MaxAcquisitionEstimatePointTitleLabelFlg = false;
                return aUnusedTicketDetail;
            }
            string status = Functions.CheckStatus(dtaNadtil, _kiboNo);
            bool hasHayamawariTesu = false;
            // 早回しの情報があるとき
            if (dtaNadtil.HaraimodoshiShosai != null && dtaNadtil.HaraimodoshiShosai.Length != 0)
            {
                // A fee is present when any HaraimodoshiShosai entry has TesuryoKbn "1", "2" or
                // "3". A null or empty array leaves the flag false.
                hasHayamawariTesu = dtaNadtil.HaraimodoshiShosai.Any(x => x.TesuryoKbn == "1" || x.TesuryoKbn == "2" || x.TesuryoKbn == "3");
            }
            if ( status != "A" &&
                status != "B" &&
                status != "C" &&
                !hasHayamawariTesu )
            {
                // A null payment passes this test, because null?.PriyoFlg is not equal to "3" or
                // "2". That case is then handled by SetRefundPaymentAreaData, which sets
                // TotalPurchases to 0.
                if ((payment?.PriyoFlg != "3") &&
                    (payment?.PriyoFlg != "2"))
                {
                    // PaymentType is set before SetRefundPaymentAreaData runs, because that helper
                    // may replace it with NoPurchaseAndRefundFeeChangeUpgrade when PriyoFlg is
                    // "1".
                    PaymentType = ePaymentType.NoPurchaseAndRefundFeeChangeNoPointsUsed;
                    aUnusedTicketDetail = SetRefundPaymentAreaData(aUnusedTicketDetail, payment);
                    aUnusedTicketDetail = SetPaymentPointDataByDtaNadtil(aUnusedTicketDetail, payment, dtaNadtil);
                    // The estimate-point title label is shown only when PointSyutokuJyoutai is
                    // exactly "3".
                    aUnusedTicketDetail.MaxAcquisitionEstimatePointTitleLabelFlg = dtaNadtil.PointSyutokuJyoutai == "3" ? true : false;
                    return aUnusedTicketDetail;
                }
            }
            if (status != "A" &&
                    status != "B" &&
                    status != "C" &&
                    !hasHayamawariTesu )
            {
                // This has the same status and fee conditions as the branch above, but for
                // PriyoFlg "2" or "3". Only TotalPoint is filled, and no breakdown lists are
                // built.
                if ((payment?.PriyoFlg == "3") ||
                    (payment?.PriyoFlg == "2"))
                {
                    PaymentType = ePaymentType.NoPurchaseAndRefundFeeChangeFreeTicket;
                    aUnusedTicketDetail.TotalPoint = payment.RiyoPointTotal;
                    return aUnusedTicketDetail;
                }
            }
            // && binds more tightly than ||, so this reads as status "B" OR (status not A, B or C
            // AND a fee is present). For example, status "X" with a TesuryoKbn "2" entry lands
            // here, and status "B" lands here with or without a fee.
            if (status == "B" ||
                    status != "A" &&
                    status != "B" &&
                    status != "C" &&
                    hasHayamawariTesu != false)
            {
                PaymentType = ePaymentType.ChangeRefundUpgrade;
                // The change-refund path fills the refund amount and fee lists, the point-estimate
                // data, used points, refund points and refund-point details, in that order.
                aUnusedTicketDetail = SetRefundPaymentChangeRefundAreaData(aUnusedTicketDetail);
                aUnusedTicketDetail = SetPaymentPointDataByDtaNadtil(aUnusedTicketDetail, payment, dtaNadtil);
                aUnusedTicketDetail.MaxAcquisitionEstimatePointTitleLabelFlg = dtaNadtil.PointSyutokuJyoutai == "3" ? true : false;
                aUnusedTicketDetail = SetUsagePointAreaData(aUnusedTicketDetail, dtaNadtil);
                aUnusedTicketDetail = SetRefundPointAreaData(aUnusedTicketDetail, payment);
                aUnusedTicketDetail = SetRefundPaymentRefundPointAreaData(aUnusedTicketDetail, payment, dtaNadtil);
                return aUnusedTicketDetail;
            }
            // Status C splits on SokiyoyakuStatus. When it is null, the fee rows come from
            // NumOfRefunds. When it is set, SetSoukiRefundPaymentRefundAreaData takes the fee rows
            // from NumOfFee instead.
            if (status == "C" && dtaNadtil.SokiyoyakuStatus == null)
            {

                PaymentType = ePaymentType.ChangeRefundFullRefundUpgrade;
                aUnusedTicketDetail = SetRefundPaymentRefundAreaData(aUnusedTicketDetail, payment);
                aUnusedTicketDetail = SetRefundPointAreaData(aUnusedTicketDetail, payment);
                aUnusedTicketDetail = SetRefundPaymentRefundPointAreaData(aUnusedTicketDetail, payment, dtaNadtil);
                return aUnusedTicketDetail;
            }
            if (status == "C" && dtaNadtil.SokiyoyakuStatus != null )
            {
                PaymentType = ePaymentType.ChangeRefundFullRefundUpgrade;
                aUnusedTicketDetail = SetSoukiRefundPaymentRefundAreaData(aUnusedTicketDetail, payment);
                aUnusedTicketDetail = SetRefundPointAreaData(aUnusedTicketDetail, payment);
                aUnusedTicketDetail = SetRefundPaymentRefundPointAreaData(aUnusedTicketDetail, payment, dtaNadtil);
                return aUnusedTicketDetail;
            }
            // Status A marks the payment type as Canceled and adds no breakdown data.
            if (status == "A")
            {
                PaymentType = ePaymentType.Canceled;
                return aUnusedTicketDetail;
            }
            return aUnusedTicketDetail;
        }

        /// <summary>
        /// 設置未使用票證詳情での払い戻し情報/事前内容変更前支払い区分がチケットレスの場合
        /// </summary>
        /// <param name="aUnusedTicketDetail">払い戻し情報</param>
        /// <param name="aPayment">支払い情報</param>
        /// <returns>設置未使用票證詳情での払い戻し情報</returns>
        private UnusedTicketDetailsSubscriptionEntity SetRefundPaymentTicketLessData(UnusedTicketDetailsSubscriptionEntity aUnusedTicketDetail,
                                                                                     NADtilPayment aPayment)
        {
            // This path reads aPayment without a null check, so it expects a matching payment for
            // _kiboNo.
            aUnusedTicketDetail.TotalPurchases = aPayment.TotalKin;
            aUnusedTicketDetail.TotalPoint = aPayment.RiyoPointTotal;
            //JOE予約依頼内容データ（配列）の件数で表示
            aUnusedTicketDetail.ReservationDays = localDataStore.GetDataStore<DtaTAMilt>().Reservations.Length;
            return aUnusedTicketDetail;
        }

        /// <summary>
        /// 設置未使用票證詳情での払い戻し情報/
        /// </summary>
        /// <param name="aUnusedTicketDetail">払い戻し情報</param>
        /// <param name="aPayment">支払い情報</param>
        /// <returns>設置未使用票證詳情での払い戻し情報</returns>
        private UnusedTicketDetailsSubscriptionEntity SetRefundPaymentAreaData(UnusedTicketDetailsSubscriptionEntity aUnusedTicketDetail,
                                                                               NADtilPayment aPayment)
        {
            // With no payment, only TotalPurchases is set (to 0), and TotalPoint keeps its earlier
            // value.
            if (aPayment != null)
            {
                aUnusedTicketDetail.TotalPurchases = aPayment.TotalKin;
                // 予約状態：利用済 & 支払い状態：利用済
                if (aPayment?.PriyoFlg == "1")
                {
                    aUnusedTicketDetail.TotalPoint = aPayment.RiyoPointTotal;
                    PaymentType = ePaymentType.NoPurchaseAndRefundFeeChangeUpgrade;
                }
            }
            else
            {
                aUnusedTicketDetail.TotalPurchases = 0;
            }
            return aUnusedTicketDetail;
        }

        /// <summary>
        /// 設置ポイント 情報
        /// </summary>
        private UnusedTicketDetailsSubscriptionEntity SetUsagePointAreaData(UnusedTicketDetailsSubscriptionEntity aUnusedTicketDetail, DtaNadtil aDtaNadtil)
        {
            // The breakdown is built from the DtaNadtil in localDataStore. When ShiharaiShosai is
            // null, the list, the total and the visibility flag keep their earlier values.
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            if (dtaNadtil.ShiharaiShosai != null)
            {
                aUnusedTicketDetail.UsePointDetailList = new ObservableCollection<RefundDetailedEntity>();
                foreach (RefundDetailedEntity item in CreateRefundDetailedEntityShiharaiShosaiList("4", string.Empty))
                {
                    aUnusedTicketDetail.UsePointDetailList.Add(item);
                }
                // The total is the sum of Unit × PeopleCount over the rows. For example, rows
                // 100×2 and 50×1 give 250. The used-point area is visible only when that total is
                // non-zero.
                aUnusedTicketDetail.UseTotalPoint = aUnusedTicketDetail.UsePointDetailList.Sum(x => x.Unit * x.PeopleCount);
                aUnusedTicketDetail.IsVisibleUsePonit = aUnusedTicketDetail.UseTotalPoint != 0 ? true : false;
            }
            return aUnusedTicketDetail;
        }

        /// <summary>
        /// Copies the refund-point count, unit and total straight from the payment without
        /// recomputing them, so aPayment must not be null.
        /// </summary>
        private UnusedTicketDetailsSubscriptionEntity SetRefundPointAreaData(UnusedTicketDetailsSubscriptionEntity aUnusedTicketDetail, NADtilPayment aPayment)
        {
            //払戻に沿った獲得したポイント
            aUnusedTicketDetail.RefundPeopleCnt = aPayment.HaraiPointCnt;
            aUnusedTicketDetail.RefundUnitPoint = aPayment.HaraiPoint;
            aUnusedTicketDetail.RefundTotalPoint = aPayment.HaraiPointTotal;

            return aUnusedTicketDetail;
        }

        /// <summary>
        /// 事前内容変更時 払戻内訳エリア
        /// </summary>
        private UnusedTicketDetailsSubscriptionEntity SetRefundPaymentChangeRefundAreaData(UnusedTicketDetailsSubscriptionEntity aUnusedTicketDetail)
        {
            // The refund amount rows come from ShiharaiShosai and the fee rows from
            // HaraimodoshiShosai. Each list is built from two calls, and the rows of the first
            // call come before those of the second.
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            if (dtaNadtil.ShiharaiShosai != null)
            {
                aUnusedTicketDetail.RefundAmountDetailList = new ObservableCollection<RefundDetailedEntity>();
                foreach (RefundDetailedEntity item in CreateRefundDetailedEntityShiharaiShosaiList("2", "1"))
                {
                    aUnusedTicketDetail.RefundAmountDetailList.Add(item);
                }
                foreach (RefundDetailedEntity item in CreateRefundDetailedEntityShiharaiShosaiList("3", "2"))
                {
                    aUnusedTicketDetail.RefundAmountDetailList.Add(item);
                }
            }
            // TotalPurchases is reset here and then rebuilt from the lists. If a source array is
            // null, its list is not rebuilt, and any rows it already held are still summed below.
            aUnusedTicketDetail.TotalPurchases = 0;
            if (dtaNadtil.HaraimodoshiShosai != null)
            {
                aUnusedTicketDetail.RefundTesuryoDetailList = new ObservableCollection<RefundDetailedEntity>();
                foreach (RefundDetailedEntity item in CreateRefundDetailedEntityHaraimodoshiShosaiList("1",
                                                                                                           "1"))
                {
                    aUnusedTicketDetail.RefundTesuryoDetailList.Add(item);
                }
                foreach (RefundDetailedEntity item in CreateRefundDetailedEntityHaraimodoshiShosaiList("2", 
                                                                                                           "2"))
                {
                    aUnusedTicketDetail.RefundTesuryoDetailList.Add(item);
                }
            }

            if (aUnusedTicketDetail.RefundAmountDetailList?.Count > 0)
            {
                // The grand total is the sum of amount rows plus fee rows, each row counted as
                // Unit × PeopleCount. For example, 1000×2 plus 220×2 gives 2440.
                aUnusedTicketDetail.TotalPurchases = aUnusedTicketDetail.RefundAmountDetailList.Sum(x => x.Unit * x.PeopleCount);
            }
            if (aUnusedTicketDetail.RefundTesuryoDetailList?.Count > 0)
            {
                aUnusedTicketDetail.TotalPurchases += aUnusedTicketDetail.RefundTesuryoDetailList.Sum(x => x.Unit * x.PeopleCount);
            }
            return aUnusedTicketDetail;
        }

        /// <summary>
        /// 払戻時 払戻内訳情報
        /// </summary>
        private UnusedTicketDetailsSubscriptionEntity SetRefundPaymentRefundAreaData(UnusedTicketDetailsSubscriptionEntity aUnusedTicketDetail, NADtilPayment aPayment)
        {
            // The ?. comparisons are false when NumOfPassengers is null, so the amount list is
            // rebuilt only when at least one adult or child count is positive.
            if ((aPayment.NumOfPassengers?.AdultCnt > 0) ||
                (aPayment.NumOfPassengers?.ChildCnt > 0))
            {
                aUnusedTicketDetail.RefundAmountDetailList = new ObservableCollection<RefundDetailedEntity>();
                if (aPayment.NumOfPassengers.AdultCnt > 0)
                {
                    // Each row has JininKbn "1" for adults or "2" for children. The unit price
                    // comes from Price, and the row title is shown.
                    RefundDetailedEntity aRefundDetailedEntity = new RefundDetailedEntity();
                    aRefundDetailedEntity.JininKbn = "1";
                    aRefundDetailedEntity.Unit = aPayment.Price.AdultKin;
                    aRefundDetailedEntity.PeopleCount = aPayment.NumOfPassengers.AdultCnt;
                    aRefundDetailedEntity.IsVisibleTitle = true;

                    aUnusedTicketDetail.RefundAmountDetailList.Add(aRefundDetailedEntity);
                }
                if (aPayment.NumOfPassengers.ChildCnt > 0)
                {
                    RefundDetailedEntity aRefundDetailedEntity = new RefundDetailedEntity();
                    aRefundDetailedEntity.JininKbn = "2";
                    aRefundDetailedEntity.Unit = aPayment.Price.ChildKin;
                    aRefundDetailedEntity.PeopleCount = aPayment.NumOfPassengers.ChildCnt;
                    aRefundDetailedEntity.IsVisibleTitle = true;

                    aUnusedTicketDetail.RefundAmountDetailList.Add(aRefundDetailedEntity);
                }
                // The refund total is taken from HaraiTotalKin as given, not summed from the rows.
                // For example, 2 adults at 1000 and 1 child at 500 produce two rows, and the total
                // shows whatever HaraiTotalKin holds.
                aUnusedTicketDetail.TotalRefundAmount = aPayment.HaraiTotalKin;
            }

            // The fee rows use the refund counts in NumOfRefunds. The unit prices from FeePrice
            // are converted with Functions.Toint.
            if ((aPayment.NumOfRefunds?.AdultHaraiCnt > 0) ||
                (aPayment.NumOfRefunds?.ChildHaraiCnt > 0))
            {
                aUnusedTicketDetail.RefundTesuryoDetailList = new ObservableCollection<RefundDetailedEntity>();
                if (aPayment.NumOfRefunds.AdultHaraiCnt > 0)
                {
                    RefundDetailedEntity aRefundDetailedEntity = new RefundDetailedEntity();
                    aRefundDetailedEntity.JininKbn = "1";
                    aRefundDetailedEntity.Unit = Functions.Toint(aPayment.FeePrice.AdultHaraiTesuKin);
                    aRefundDetailedEntity.PeopleCount = aPayment.NumOfRefunds.AdultHaraiCnt;
                    aRefundDetailedEntity.IsVisibleTitle = true;

                    aUnusedTicketDetail.RefundTesuryoDetailList.Add(aRefundDetailedEntity);
                }
                if (aPayment.NumOfRefunds.ChildHaraiCnt > 0)
                {
                    RefundDetailedEntity aRefundDetailedEntity = new RefundDetailedEntity();
                    aRefundDetailedEntity.JininKbn = "2";
                    aRefundDetailedEntity.Unit = Functions.Toint(aPayment.FeePrice.ChildHaraiTesuKin);
                    aRefundDetailedEntity.PeopleCount = aPayment.NumOfRefunds.ChildHaraiCnt;
                    aRefundDetailedEntity.IsVisibleTitle = true;
                    aUnusedTicketDetail.RefundTesuryoDetailList.Add(aRefundDetailedEntity);
                }
                // When neither refund count is positive, the fee list and TotalRefundTesuryo keep
                // their earlier values.
                aUnusedTicketDetail.TotalRefundTesuryo = aPayment.HaraiTesuTotal;
            }
            return aUnusedTicketDetail;
        }

        /// <summary>
        /// 払戻準備以上の場合　払戻内訳
        /// </summary>
        /// <param name="aUnusedTicketDetail"></param>
        /// <param name="aPayment"></param>
        /// <returns></returns>
        private UnusedTicketDetailsSubscriptionEntity SetSoukiRefundPaymentRefundAreaData(UnusedTicketDetailsSubscriptionEntity aUnusedTicketDetail,
                                                                                                         NADtilPayment aPayment)
        {
            // The amount rows are built the same way as in SetRefundPaymentRefundAreaData, from
            // NumOfPassengers and Price.
            if ((aPayment.NumOfPassengers?.AdultCnt > 0) ||
                (aPayment.NumOfPassengers?.ChildCnt > 0))
            {
                aUnusedTicketDetail.RefundAmountDetailList = new ObservableCollection<RefundDetailedEntity>();
                if (aPayment.NumOfPassengers.AdultCnt > 0)
                {
                    RefundDetailedEntity aRefundDetailedEntity = new RefundDetailedEntity();
                    aRefundDetailedEntity.JininKbn = "1";
                    aRefundDetailedEntity.Unit = aPayment.Price.AdultKin;
                    aRefundDetailedEntity.PeopleCount = aPayment.NumOfPassengers.AdultCnt;
                    aRefundDetailedEntity.IsVisibleTitle = true;

                    aUnusedTicketDetail.RefundAmountDetailList.Add(aRefundDetailedEntity);
                }
                if (aPayment.NumOfPassengers.ChildCnt > 0)
                {
                    RefundDetailedEntity aRefundDetailedEntity = new RefundDetailedEntity();
                    aRefundDetailedEntity.JininKbn = "2";
                    aRefundDetailedEntity.Unit = aPayment.Price.ChildKin;
                    aRefundDetailedEntity.PeopleCount = aPayment.NumOfPassengers.ChildCnt;
                    aRefundDetailedEntity.IsVisibleTitle = true;

                    aUnusedTicketDetail.RefundAmountDetailList.Add(aRefundDetailedEntity);
                }
                aUnusedTicketDetail.TotalRefundAmount = aPayment.HaraiTotalKin;
            }

            // Unlike the non-Souki path, the fee list here is always rebuilt. Its counts come from
            // NumOfFee rather than NumOfRefunds.
            aUnusedTicketDetail.RefundTesuryoDetailList = new ObservableCollection<RefundDetailedEntity>();
            if (aPayment.NumOfFee?.AdultHaraiTesuCnt > 0)
            {
                RefundDetailedEntity aRefundDetailedEntity = new RefundDetailedEntity();
                aRefundDetailedEntity.JininKbn = "1";
                aRefundDetailedEntity.Unit = Functions.Toint(aPayment.FeePrice.AdultHaraiTesuKin);
                aRefundDetailedEntity.PeopleCount = aPayment.NumOfFee.AdultHaraiTesuCnt;
                aRefundDetailedEntity.IsVisibleTitle = true;

                aUnusedTicketDetail.RefundTesuryoDetailList.Add(aRefundDetailedEntity);
            }
            if (aPayment.NumOfFee?.ChildHaraiTesuCnt > 0)
            {
                RefundDetailedEntity aRefundDetailedEntity = new RefundDetailedEntity();
                aRefundDetailedEntity.JininKbn = "2";
                aRefundDetailedEntity.Unit = Functions.Toint(aPayment.FeePrice.ChildHaraiTesuKin);
                aRefundDetailedEntity.PeopleCount = aPayment.NumOfFee.ChildHaraiTesuCnt;
                aRefundDetailedEntity.IsVisibleTitle = true;

                aUnusedTicketDetail.RefundTesuryoDetailList.Add(aRefundDetailedEntity);
            }

            // When no fee count is positive, a single default RefundDetailedEntity is added, so
            // the fee list always has at least one row.
            if (aUnusedTicketDetail.RefundTesuryoDetailList.Count == 0)
            {
                aUnusedTicketDetail.RefundTesuryoDetailList.Add(new RefundDetailedEntity());
            }

            // The fee total is always overwritten with HaraiTesuTotal, even when only the default
            // row was added.
            aUnusedTicketDetail.TotalRefundTesuryo = aPayment.HaraiTesuTotal;
            return aUnusedTicketDetail;
        }
    }
}
