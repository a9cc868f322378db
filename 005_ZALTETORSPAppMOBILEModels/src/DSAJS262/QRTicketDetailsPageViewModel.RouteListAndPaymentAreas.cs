/*
 * Decides which buttons and tabs the ticket details screen shows for a reservation record, and
 * fills the per-preference entity with route rows and with payment, refund and point data.
 * GetRouteList is the entry point. It derives a check status and a settlement status, runs the
 * payment-state, content-word, payment-method and visibility helpers on the entity it is given,
 * and only then rebuilds the route list. GetPaymentState sets the view model's shared PaymentType
 * and picks a normal, change-refund, full-refund or canceled branch. The refund row builders read
 * the detail arrays from the local data store and yield rows lazily, so only the first row of each
 * group carries a title flag.
 */
using System.Collections.Generic;
using System.Linq;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.Collections.ObjectModel;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using CommunityToolkit.Maui.Core.Extensions;
using ZALTETOR.SPApp.MOBILE.Common;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS262
{
    public partial class QRTicketDetailsPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// 「買い足し」ボタン 表示可否判定
        /// </summary>
        private bool IsVisibleAdditionalPurchaseTicketButton(DtaNadtil aDtaNadtil, string aCheckStatus, string aCheckSettlement)
        {
            //購入無しワープ入替および追加の場合、表示しない。
            if (!string.IsNullOrEmpty(aDtaNadtil.BeforeBuyingPnrRef))
            {
                // A non-empty BeforeBuyingPnrRef hides the button before any other check runs.
                return false;
            }
            //買い足し、予約取消をしわらとっく経路はEボタンを表示しない(かつ乗継変更を行っていない場合)
            if ((aDtaNadtil.Reservations.Any(x => x.OfukuKbn == "2") && aDtaNadtil.FukuroKaitashiFlg == "1" && aDtaNadtil.OuroKaitashiFlg == "1"))
            {
                // Hides the button when any reservation has OfukuKbn "2" and both purchase flags
                // are "1". With only FukuroKaitashiFlg set, the next check still runs.
                return false;
            }

            //買い足し、予約取消をしての経路往路回し済み
            if ((!aDtaNadtil.Reservations.Any(x => x.OfukuKbn == "2") && aDtaNadtil.OuroKaitashiFlg == "1"))
            {
                // With no OfukuKbn "2" reservation, OuroKaitashiFlg "1" alone hides the button.
                // For example, a record holding only OfukuKbn "1" rows with OuroKaitashiFlg "1"
                // returns false here.
                return false;
            }

            //キャンセルチェック OR 払戻チェック
            if (aCheckStatus == "A" || aCheckStatus == "C")
            {
                // Statuses "A" and "C" hide the button; "B" and any other value fall through.
                return false;
            }

            //予約受付取消
            if (aDtaNadtil.YoyakujtKbn == "1" || aDtaNadtil.YoyakujtKbn == "5")
            {
                return false;
            }

            //予約受付未販券
            if (aCheckSettlement == "0" || aCheckSettlement == "1")
            {
                // YoyakujtKbn "3" hides the button only when settlement is "0" or "1". With any
                // other settlement value the check continues to the time test.
                if (aDtaNadtil.YoyakujtKbn == "3")
                {
                    return false;
                }
            }

            //発駅時刻経過が判定OKでない
            if (SubFunction.BizComParts57_CheckvalidTimeForTickets(this.localDataStore, aDtaNadtil, this.localDataStore.GetDataStore<DtaSVDate>().SvDate).ToString() == "0")
            {
                // The time check uses the server date held in the data store and compares the
                // result as a string. Only "0" hides the button.
                return false;
            }
            // Reached only when every guard above has passed.
            return true;
        }

        /// <summary>
        /// 「きっぷ券面を配座へ分割」ボタン 表示可否判定
        /// </summary>
        private bool IsVisibleQRTicketDistributeButton(DtaNadtil aDtaNadtil, string aCheckStatus, string aCheckSettlement)
        {
            //キャンセルチェック OR 払戻チェック
            if (aCheckStatus == "A" || aCheckStatus == "C")
            {
                // These guards match the later checks of IsVisibleAdditionalPurchaseTicketButton
                // but omit its PNR and purchase-flag checks, so this button can show where the
                // additional-purchase button does not.
                return false;
            }

            //予約受付取消
            if (aDtaNadtil.YoyakujtKbn == "1" || aDtaNadtil.YoyakujtKbn == "5")
            {
                return false;
            }

            //予約受付未販券
            if (aCheckSettlement == "0" || aCheckSettlement == "1")
            {
                if (aDtaNadtil.YoyakujtKbn == "3")
                {
                    return false;
                }
            }

            //発駅時刻経過が判定OKでない
            if (SubFunction.BizComParts57_CheckvalidTimeForTickets(this.localDataStore, aDtaNadtil, this.localDataStore.GetDataStore<DtaSVDate>().SvDate).ToString() == "0")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 予約内容-希望タブの表示可否判定
        /// </summary>
        private bool IsShowHopeTab(QRTicketDetailsPageEntity aEntity, DtaNadtil aDtaNadtil)
        {
            //予約受付の内容が予約受付済
            if (aDtaNadtil.YoyakujtKbn == "1" || aDtaNadtil.YoyakujtKbn == "5")
            {
                // The hope tab needs YoyakujtKbn "1" or "5" and a first-preference row. Tabs 2 and
                // 3 are then switched on independently.
                if (aDtaNadtil.Reservations.Any(x => x.KiboNo == KIBONO_FIRST))
                {
                    if (aDtaNadtil.Reservations.Any(x => x.KiboNo == KIBONO_SECOND))
                    {
                        // The flags are only ever set to true here, never reset, so a value
                        // already on the entity stays.
                        aEntity.IsVisibleHopeTab2 = true;
                    }
                    if (aDtaNadtil.Reservations.Any(x => x.KiboNo == KIBONO_THIRD))
                    {
                        aEntity.IsVisibleHopeTab3 = true;
                    }
                    return true;
                }
            }
            // Other YoyakujtKbn values, or no first-preference row, return false and leave the
            // entity unchanged.
            return false;
        }

        /// <summary>
        /// 最客単位の申込内容の取得
        /// </summary>
        private string GetReservationContentWord(QRTicketDetailsSubscriptionEntity aEntity, DtaNadtil aDtaNadtil, string aCheckStatus)
        {
            //キャンセルチェック結果がイ
            if (aCheckStatus == "A")
            {
                // The check status wins over YoyakujtKbn, so a canceled record gets the cancel
                // title whatever its reception state.
                return RESERVATION_DETAIL_TITLE_CANCEL;
            }

            //キャンセルチェック結果がロ
            if (aCheckStatus == "B")
            {
                return RESERVATION_DETAIL_TITLE_ENTRY;
            }

            //キャンセルチェック結果がハ
            if (aCheckStatus == "C")
            {
                return RESERVATION_DETAIL_TITLE_REFOUND;
            }

            //予約受付結果が申込
            if (aDtaNadtil.YoyakujtKbn == "0" || aDtaNadtil.YoyakujtKbn == "3")
            {
                // Only this branch sets ReservationContentWordSub; the other branches leave it as
                // it was.
                aEntity.ReservationContentWordSub = FORMAT_STR_ATTENTION;
                return RESERVATION_DETAIL_TITLE_ENTRY;
            }

            //予約受付結果が受付前
            if (aDtaNadtil.YoyakujtKbn == "5")
            {
                return RESERVATION_DETAIL_TITLE_ENTRY;
            }

            //予約受付結果が事前受付
            if (aDtaNadtil.YoyakujtKbn == "1")
            {
                return RESERVATION_DETAIL_TITLE_ADVANCE_RECEPTION;
            }

            // Any unlisted YoyakujtKbn gets the same entry title as "0", "3" and "5".
            return RESERVATION_DETAIL_TITLE_ENTRY;
        }

        /// <summary>
        /// 経路を基準（往路・復路）とした経路リストの作成
        /// </summary>
        /// <returns>経路リスト作成処理の結果</returns>
        private QRTicketDetailsSubscriptionEntity GetRouteList(DtaNadtil aDtaNadtil, int aKiboNo, QRTicketDetailsSubscriptionEntity aTicketDetail)
        {
            //経路区分チェック、結果を取得
            string checkStatus = Functions.CheckStatus(aDtaNadtil, aKiboNo);

            //決済状態を取得
            string settlementStatus = Functions.GetSettlementStatus(this.localDataStore.GetDataStore<DtaNadtil>(), aKiboNo);

            //支払状態を取得
            GetPaymentState(aTicketDetail, aDtaNadtil, checkStatus, aKiboNo);

            //最客単位の申込内容の取得
            aTicketDetail.ReservationContentWord = GetReservationContentWord(aTicketDetail, aDtaNadtil, checkStatus);

            //支払方法の取得
            GetPaymentMethod(aTicketDetail, aDtaNadtil, checkStatus, settlementStatus, aKiboNo);

            //領収証発行の表示判定
            aTicketDetail.IsVisibleIssueAReceipt = IsShowIssueAReceip(aDtaNadtil, aKiboNo);

            //カレンダー登録の表示判定
            aTicketDetail.IsVisiableAddCalendar = IsShowAddCalendar(checkStatus, settlementStatus);

            // A new collection replaces the old one, so calling this again for the same entity
            // does not append duplicate rows.
            aTicketDetail.RouteList = new ObservableCollection<RouteEntity>();

            // Looks at every reservation regardless of aKiboNo, while the loop below only walks
            // rows for this preference.
            bool isOuroReservation = aDtaNadtil.Reservations.Any(x => x.OfukuKbn == "2");

            //QRきっぷの場合
            aTicketDetail.IsQRTicket = aDtaNadtil.Reservations
                .Where(x => x.KiboNo == aKiboNo).Any(x => x.KippuQr);

            // Rows for this preference are ordered by OfukuKbn as a string, so "1" rows come
            // before "2" rows.
            foreach (NADtilReservation nADtilReservation in aDtaNadtil.Reservations.Where(x => x.KiboNo == aKiboNo)
                                                                .OrderBy(x => x.OfukuKbn))
            {
                //QRきっぷの場合
                if (aTicketDetail.IsQRTicket)
                {
                    // IsQRTicket is fixed before the loop, so every row takes the same branch. The
                    // tab properties are reassigned on each pass with the same values.
                    aTicketDetail.IsVisibleOutboundAndInboundTab = isOuroReservation;
                    if (isOuroReservation)
                    {
                        aTicketDetail.IsEnabledOutBoundButton = IsEnabledOutboundAndInboundTab(aDtaNadtil, aKiboNo);
                        // When the button is enabled, IsSelectedOutBoundButton keeps its existing
                        // value; it is only forced to false.
                        if (!aTicketDetail.IsEnabledOutBoundButton)
                        {
                            //活性判定の結果が×(往路が選択中の時はこの判定は発生しない)
                            aTicketDetail.IsSelectedOutBoundButton = false;
                        }
                    }

                    aTicketDetail.RouteList.Add(CreateQRTicketRouteDataByDtaNadtil(nADtilReservation, aKiboNo));
                }
                else
                {
                    // Non-QR rows receive isOuroReservation so the row builder can account for the
                    // return leg.
                    aTicketDetail.RouteList.Add(CreateEOrZaiTicketRouteDataByDtaNadtil(nADtilReservation, isOuroReservation, aKiboNo));
                }

            }

            // Returns the same instance that was passed in, now filled.
            return aTicketDetail;
        }

        /// <summary>
        /// 支払状態を取得
        /// </summary>
        private void GetPaymentState(QRTicketDetailsSubscriptionEntity aTicketDetail, DtaNadtil aDtaNadtil, string aCheckStatus, int aKiboNo)
        {
            //経路単位支払
            NADtilPayment? nADtilPayment = aDtaNadtil.Payments?.FirstOrDefault(x => x.KiboNo == aKiboNo);

            //払戻かどうかの判定
            bool isRefund = aDtaNadtil.HaraimodoshiShosai?.Length > 0 && aDtaNadtil.HaraimodoshiShosai.Any(x => x.TesuryoKbn == "1" || x.TesuryoKbn == "2" || x.TesuryoKbn == "3");

            // The normal branch needs a status other than A, B or C and no refund fee rows, where
            // a refund means a HaraimodoshiShosai entry with TesuryoKbn "1", "2" or "3". A missing
            // payment also passes the PriyoFlg tests, since null differs from "2" and "3", and
            // TotalPurchases becomes 0.
            if (aCheckStatus != "A" && aCheckStatus != "B" && aCheckStatus != "C" && !isRefund)
            {
                //正常不使用（払戻変更額がプラスの場合）
                if (nADtilPayment?.PriyoFlg != "3")
                {
                    //正常不使用（払戻変更額がゼロの場合）
                    if (nADtilPayment?.PriyoFlg != "2")
                    {
                        PaymentType = ePaymentType.NoPurchaseAndRefundFeeChangeNoPointsUsed;
                        aTicketDetail.TotalPurchases = nADtilPayment?.TotalKin ?? 0;
                        SetPaymentPointDataByDtaNadtil(aTicketDetail, nADtilPayment, aDtaNadtil);
                        return;
                    }
                }
            }

            // Status "B", or a normal status with refund fee rows, takes the change-refund branch.
            // A normal status with PriyoFlg "2" or "3" and no refund rows matches no branch, so
            // PaymentType and the totals keep their previous values.
            if (aCheckStatus == "B" || ((aCheckStatus != "A" && aCheckStatus != "B" && aCheckStatus != "C" && isRefund) != false))
            {
                PaymentType = ePaymentType.ChangeRefundNoPointsUsed;
                //払い戻しエリア「変更払い」の設定
                SetRefundPaymentChangeRefundAreaData(aTicketDetail, aDtaNadtil);
                SetPaymentPointDataByDtaNadtil(aTicketDetail, nADtilPayment, aDtaNadtil);
                return;
            }

            if (aCheckStatus == "C")
            {
                // Full refund reads aPayment members without a null check, so it expects a payment
                // for this preference. Points are not set in this branch or in the canceled
                // branch.
                PaymentType = ePaymentType.ChangeRefundFullRefundNoPointsUsed;
                //払い戻しエリア「払い戻し」の設定
                SetRefundPaymentRefundAreaData(aTicketDetail, nADtilPayment);
                return;

            }

            if (aCheckStatus == "A")
            {
                PaymentType = ePaymentType.Canceled;
                return;
            }
        }

        /// <summary>
        /// 払い戻しエリア「変更払い」の設定
        /// </summary>
        private void SetRefundPaymentChangeRefundAreaData(QRTicketDetailsSubscriptionEntity aTicketDetail, DtaNadtil aDtaNadtil)
        {
            if (aDtaNadtil.ShiharaiShosai != null)
            {
                // Amount rows pair SiharaiKinKbn "2" with person class "1" and "3" with "2". Fee
                // rows pair TesuryoKbn "1" and "2" with classes "1" and "2". The null tests look
                // at the argument, but the rows come from the record in the local data store.
                aTicketDetail.RefundAmountDetailList = new ObservableCollection<RefundDetailedEntity>();
                //大人
                foreach (RefundDetailedEntity item in CreateRefundDetailedEntityShiharaiShosaiList("2", "1"))
                {
                    aTicketDetail.RefundAmountDetailList.Add(item);
                }
                //子供
                foreach (RefundDetailedEntity item in CreateRefundDetailedEntityShiharaiShosaiList("3", "2"))
                {
                    aTicketDetail.RefundAmountDetailList.Add(item);
                }
            }

            if (aDtaNadtil.HaraimodoshiShosai != null)
            {
                aTicketDetail.RefundTesuryoDetailList = new ObservableCollection<RefundDetailedEntity>();
                //払戻手数料大人
                foreach (RefundDetailedEntity item in CreateRefundDetailedEntityHaraimodoshiShosaiList("1", "1"))
                {
                    aTicketDetail.RefundTesuryoDetailList.Add(item);
                }
                //払戻手数料子供
                foreach (RefundDetailedEntity item in CreateRefundDetailedEntityHaraimodoshiShosaiList("2", "2"))
                {
                    aTicketDetail.RefundTesuryoDetailList.Add(item);
                }
            }

            // The total is the sum of unit times people over both lists. For example, amounts
            // 1000×2 and 500×1 plus a fee of 220×2 give 2000 + 500 + 440 = 2940.
            aTicketDetail.TotalPurchases = 0;
            if ((aTicketDetail.RefundAmountDetailList?.Count ?? 0) > 0)
            {
                aTicketDetail.TotalPurchases = aTicketDetail.RefundAmountDetailList.Sum(x => x.Unit * x.PeopleCount);
            }
            if ((aTicketDetail.RefundTesuryoDetailList?.Count ?? 0) > 0)
            {
                aTicketDetail.TotalPurchases += aTicketDetail.RefundTesuryoDetailList.Sum(x => x.Unit * x.PeopleCount);
            }

        }
        /// <summary>
        /// 払い戻しエリア「払い戻し」の設定
        /// </summary>
        private void SetRefundPaymentRefundAreaData(QRTicketDetailsSubscriptionEntity aTicketDetail, NADtilPayment aPayment)
        {
            // A list is created only when some count is positive. The total is copied from
            // HaraiTotalKin rather than summed from the rows, and it goes to TotalRefundAmount,
            // not TotalPurchases.
            if (aPayment.NumOfPassengers?.AdultCnt > 0 || aPayment.NumOfPassengers?.ChildCnt > 0)
            {
                aTicketDetail.RefundAmountDetailList = new ObservableCollection<RefundDetailedEntity>();
                //大人
                if (aPayment.NumOfPassengers.AdultCnt > 0)
                {
                    RefundDetailedEntity refundDetailedEntity = new RefundDetailedEntity();
                    refundDetailedEntity.JininKbn = "1";
                    refundDetailedEntity.Unit = aPayment.RefundPrice.AdultHaraiKin;
                    refundDetailedEntity.PeopleCount = aPayment.NumOfPassengers.AdultCnt;
                    refundDetailedEntity.IsVisibleTitle = true;
                    aTicketDetail.RefundAmountDetailList.Add(refundDetailedEntity);
                }
                //子供
                if (aPayment.NumOfPassengers.ChildCnt > 0)
                {
                    RefundDetailedEntity refundDetailedEntity = new RefundDetailedEntity();
                    refundDetailedEntity.JininKbn = "2";
                    refundDetailedEntity.Unit = aPayment.RefundPrice.ChildHaraiKin;
                    refundDetailedEntity.PeopleCount = aPayment.NumOfPassengers.ChildCnt;
                    refundDetailedEntity.IsVisibleTitle = true;
                    aTicketDetail.RefundAmountDetailList.Add(refundDetailedEntity);
                }
                aTicketDetail.TotalRefundAmount = aPayment.HaraiTotalKin;
            }
            if (aPayment.NumOfRefunds?.AdultHaraiCnt > 0 || aPayment.NumOfRefunds?.ChildHaraiCnt > 0)
            {
                aTicketDetail.RefundTesuryoDetailList = new ObservableCollection<RefundDetailedEntity>();
                //大人
                if (aPayment.NumOfRefunds.AdultHaraiCnt > 0)
                {
                    RefundDetailedEntity refundDetailedEntity = new RefundDetailedEntity();
                    refundDetailedEntity.JininKbn = "1";
                    // Fee amounts go through Functions.Toint, while refund amounts are assigned
                    // directly.
                    refundDetailedEntity.Unit = Functions.Toint(aPayment.FeePrice.AdultHaraiTesuKin);
                    refundDetailedEntity.PeopleCount = aPayment.NumOfRefunds.AdultHaraiCnt;
                    refundDetailedEntity.IsVisibleTitle = true;
                    aTicketDetail.RefundTesuryoDetailList.Add(refundDetailedEntity);
                }
                //子供
                if (aPayment.NumOfRefunds.ChildHaraiCnt > 0)
                {
                    RefundDetailedEntity refundDetailedEntity = new RefundDetailedEntity();
                    refundDetailedEntity.JininKbn = "2";
                    refundDetailedEntity.Unit = Functions.Toint(aPayment.FeePrice.ChildHaraiTesuKin);
                    refundDetailedEntity.PeopleCount = aPayment.NumOfRefunds.ChildHaraiCnt;
                    refundDetailedEntity.IsVisibleTitle = true;
                    aTicketDetail.RefundTesuryoDetailList.Add(refundDetailedEntity);
                }
                // The fee total is copied from HaraiTesuTotal rather than computed from the rows.
                aTicketDetail.TotalRefundTesuryo = aPayment.HaraiTesuTotal;
            }
        }

        /// <summary>
        /// 払い戻しエリアの情報を作成
        /// </summary>
        /// <param name="haraimodoshiKbn">払戻区分</param>
        /// <param name="jininKbn">人員区分</param>
        private IEnumerable<RefundDetailedEntity> CreateRefundDetailedEntityShiharaiShosaiList(string haraimodoshiKbn, string jininKbn = "")
        {
            // Yields nothing when the array is null or empty. Being an iterator, it runs only when
            // the caller's foreach enumerates it.
            if (localDataStore.GetDataStore<DtaNadtil>().ShiharaiShosai?.Length > 0)
            {

                bool isFirst = true;
                foreach (ShiharaiShosai item

                    in this.localDataStore.GetDataStore<DtaNadtil>().ShiharaiShosai.Where(x => x.SiharaiKinKbn == haraimodoshiKbn)
                    .OrderByDescending(x => x.KingakuPoint))
                {
                    RefundDetailedEntity refundDetailedEntity = new RefundDetailedEntity();
                    refundDetailedEntity.JininKbn = jininKbn;
                    refundDetailedEntity.Unit = item.KingakuPoint;
                    refundDetailedEntity.PeopleCount = item.Ninzu;
                    // Rows are sorted by KingakuPoint, highest first, and only the first matching
                    // row shows the group title. A kind with no matching rows yields nothing and
                    // shows no title.
                    refundDetailedEntity.IsVisibleTitle = isFirst;
                    if (isFirst)
                    {
                        isFirst = false;
                    }

                    yield return refundDetailedEntity;
                }
            }
        }
        /// <summary>
        /// 払い戻しエリアの情報を作成
        /// </summary>
        /// <param name="haraimodoshiKbn">払戻区分</param>
        /// <param name="jininKbn">人員区分</param>
        private IEnumerable<RefundDetailedEntity> CreateRefundDetailedEntityHaraimodoshiShosaiList(string haraimodoshiKbn, string jininKbn = "")
        {
            if (localDataStore.GetDataStore<DtaNadtil>().HaraimodoshiShosai?.Length > 0)
            {

                bool isFirst = true;
                foreach (HaraimodoshiShosai item

                    in this.localDataStore.GetDataStore<DtaNadtil>().HaraimodoshiShosai.Where(x => x.TesuryoKbn == haraimodoshiKbn)
                    .OrderByDescending(x => x.KingakuPoint))
                {
                    RefundDetailedEntity refundDetailedEntity = new RefundDetailedEntity();
                    refundDetailedEntity.JininKbn = jininKbn;
                    refundDetailedEntity.Unit = item.KingakuPoint;
                    refundDetailedEntity.PeopleCount = item.Ninzu;
                    refundDetailedEntity.IsVisibleTitle = isFirst;
                    if (isFirst)
                    {
                        isFirst = false;
                    }
                    // Fee rows always set IsVisibleRefundTitle, unlike the amount rows built from
                    // ShiharaiShosai.
                    refundDetailedEntity.IsVisibleRefundTitle = true;
                    yield return refundDetailedEntity;
                }
            }
        }

        /// <summary>
        /// Fills the point area from the record's point-acquisition state and the preference's
        /// payment.
        /// </summary>
        private void SetPaymentPointDataByDtaNadtil(QRTicketDetailsSubscriptionEntity aTicketDetail, NADtilPayment aPayment, DtaNadtil aDtaNadtil)
        {
            // The estimate label flag is true only for state "3".
            aTicketDetail.MaxAcquisitionEstimatePointTitleLabelFlg = aDtaNadtil.PointSyutokuJyoutai == "3" ? true : false;
            // State "2" flags a point error and skips copying point values. Otherwise the values
            // are copied only when a payment exists, so a null payment leaves the earlier point
            // values in place.
            if (aDtaNadtil.PointSyutokuJyoutai == "2")
            {
                aTicketDetail.PointErrorFlg = true;
            }
            else if (aPayment != null)
            {
                //ポイント
                aTicketDetail.MaxAcquisitionEstimatePoint = aPayment.GetPointTotal;
                aTicketDetail.BasePoint = aPayment.GetPoint;
                aTicketDetail.BonusPoint = aPayment.GetbPoint;
            }
            // The point area is made visible in every case, including the error case.
            aTicketDetail.MaxAcquisitionEstimatePointIsVisible = true;
        }
    }
}
