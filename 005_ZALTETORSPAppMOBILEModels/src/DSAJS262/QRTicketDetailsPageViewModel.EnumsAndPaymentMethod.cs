/*
 * Helpers of the QR ticket detail view model that read a DtaNadtil reservation response and turn
 * it into screen values. They produce per-route fare and point totals, the calendar, receipt and
 * outbound/return tab flags, and the payment method text, masked card number and card brand
 * written onto a QRTicketDetailsSubscriptionEntity. Most of them pick the reservation or payment
 * record by the KiboNo passed in, and GetRyoukinPoint also by OfukuKbn. GetPaymentMethod also
 * reads the DtuCredit stored in localDataStore to match the payment's card token to a saved card.
 * Status and settlement arguments are compared against literal code strings.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS262
{
    /// <summary>
    /// QR特急券詳細ページのビューモデルクラス
    /// </summary>
    public partial class QRTicketDetailsPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// 詳細区分
        /// </summary>
        /// <remarks>
        /// 金額、ポイント情報に使用
        /// </remarks>
        public enum DetailType
        {
            /// <summary>
            /// 金額
            /// </summary>
            Amount = 0,

            /// <summary>
            /// ボーナスポイント情報
            /// </summary>
            BonusPoint = 1,

            /// <summary>
            /// 使用ポイント情報
            /// </summary>
            UsePoint = 2
        }

        /// <summary>
        /// Paymentの支払区分
        /// </summary>
        public enum ePaymentType
        {
            /// <summary>
            /// 購入なし＋払戻手数料変更なし＋ポイント利用なし
            /// </summary>
            NoPurchaseAndRefundFeeChangeNoPointsUsed,

            /// <summary>
            /// 変更払戻＋ポイント利用なし
            /// </summary>
            ChangeRefundNoPointsUsed,

            /// <summary>
            /// 変更払戻＋全額返金＋ポイント利用なし
            /// </summary>
            ChangeRefundFullRefundNoPointsUsed,

            /// <summary>
            /// 取消
            /// </summary>
            Canceled,

            /// <summary>
            /// NON
            /// </summary>
            NON
        }

        /// <summary>
        /// 選択済み座席の状態
        /// </summary>
        public enum eSeatState
        {
            /// <summary>
            /// 予約済み、号車未指定されていない、座席未指定されている
            /// </summary>
            CompletedReservationOtherUnreservedSeats,

            /// <summary>
            /// 予約済み、座席未指定されている
            /// </summary>
            CompletedReservationUnreservedSeats,

            /// <summary>
            /// 予約途中、号車未指定されていない、座席未指定されている
            /// </summary>
            ReservedDuringApplicationNonReservedSeats,

            /// <summary>
            /// 予約途中、座席未指定されている
            /// </summary>
            ReservedDuringApplicationUnreservedSeats,

            /// <summary>
            /// 上記以外
            /// </summary>
            EXCEPTION
        }

        /// <summary>
        /// 料金、付与ポイントの取得
        /// </summary>
        /// <param name="aOfukuKbn">往路返路区分</param>
        /// <param name="aDtaNadtil">NADtil</param>
        /// <param name="aSectionInfo">区間情報</param>
        /// <param name="aKiboNo">規模番号</param>
        /// <returns>料金</returns>
        private (NADtilRyokin price, NADtilGetPoint getPoint) GetRyoukinPoint(string aOfukuKbn, DtaNadtil aDtaNadtil, NADtilSection aSectionInfo, int aKiboNo)
        {
            // Both totals start at zero and grow only by the matching sections and tickets below,
            // so when nothing on the route matches, the method returns zeros for adult and child
            // alike.
            NADtilRyokin price = new NADtilRyokin() { AdultKin = 0, ChildKin = 0 };

            NADtilGetPoint getPoint = new NADtilGetPoint() { GetpAdult = 0, GetpChild = 0 };

            // When Reservations is null an empty reservation stands in, but when the list exists
            // and nothing matches both KiboNo and OfukuKbn, FirstOrDefault yields null and the
            // next line throws on reservation.Tickets.
            NADtilReservation reservation = aDtaNadtil.Reservations == null ? new NADtilReservation() :
                                                                aDtaNadtil.Reservations.FirstOrDefault(x => 
                                                                x.KiboNo == aKiboNo && 
                                                                x.OfukuKbn == aOfukuKbn);

            // A blank ticket stands in when Tickets is null; otherwise the ticket is looked up by
            // the PNR number of the given section, and a miss yields null, which the JoryoIttaiFlg
            // check below tolerates.
            NADtilTicket ticket = reservation.Tickets == null ? new NADtilTicket() :
                                                                reservation.Tickets.FirstOrDefault(x => x.PnrNo == aSectionInfo.PnrNo);

            // 区間情報が複数かどうかの判断
            foreach (NADtilSection item in reservation.Sections.Where(x => x.RosenNoE == aSectionInfo.RosenNo))
            {
                // Every section whose RosenNoE equals the given section's RosenNo is added, so a
                // route split into several sections is totalled: sections with adult fares 1200
                // and 800 give AdultKin 2000. Points are summed the same way, with adult and child
                // kept apart.
                price.AdultKin += item.Price.AdultKin;
                price.ChildKin += item.Price.ChildKin;

                getPoint.GetpAdult += item.GetPoint.GetpAdult;
                getPoint.GetpChild += item.GetPoint.GetpChild;
            }

            // 乗車券と一体かどうか
            if (ticket != null && ticket.JoryoIttaiFlg)
            {
                // 料金、付与ポイントの加算
                foreach (NADtilTicket item in reservation.Tickets.Where(x => x.RosenNoE == aSectionInfo.RosenNo))
                {
                    // Runs only when the PNR-matched ticket has JoryoIttaiFlg set, and then adds
                    // every ticket on the same route, not just that one: a section total of 2000
                    // plus a route ticket of 1500 gives AdultKin 3500.
                    price.AdultKin += item.Price.AdultKin;
                    price.ChildKin += item.Price.ChildKin;

                    getPoint.GetpAdult += item.GetPoint.GetpAdult;
                    getPoint.GetpChild += item.GetPoint.GetpChild;
                }
            }

            return (price, getPoint);
        }

        /// <summary>
        /// 未指定座席判別メソッド
        /// </summary>
        /// <param name="setsubiSbt">設備種別</param>
        /// <returns>指定座席or未指定座席</returns>
        private bool IsUnreservedSeat(string setsubiSbt)
        {
            // True only for the exact code "9"; null, empty or any other code counts as a reserved
            // seat.
            return setsubiSbt == "9";
        }

        /// <summary>
        /// 予約終了フラグ存在判断
        /// </summary>
        /// <param name="aCheckStatus">予約状態</param>
        /// <param name="aCheckSettlement">精算有無区分</param>
        private bool IsShowAddCalendar(string aCheckStatus, string aCheckSettlement)
        {
            // True only when the settlement code is "2" or "3" and the status is none of "A", "B"
            // or "C": ("D", "2") gives true, while ("A", "2") and ("D", "0") give false; a null
            // status passes the inner check.
            if (aCheckSettlement == "2" || aCheckSettlement == "3")
            {
                if (aCheckStatus != "A" && aCheckStatus != "B" && aCheckStatus != "C")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// お支払い方法設定メソッド
        /// </summary>
        /// <param name="aEntity">QR特急券詳細ページのデータ保持クラス</param>
        /// <param name="aDtaNadtil">NADtilモデルクラス</param>
        /// <param name="aCheckStatus">予約状態</param>
        /// <param name="aCheckSettlement">精算有無区分</param>
        /// <param name="aKiboNo">規模番号</param>
        private void GetPaymentMethod(QRTicketDetailsSubscriptionEntity aEntity, DtaNadtil aDtaNadtil, 
                                        string aCheckStatus, string aCheckSettlement, int aKiboNo)
        {
            // Card details are filled only for settlement codes "0" and "2"; any other code just
            // clears PaymentMethodText and leaves the card fields as they were.
            if (aCheckSettlement == "0" || aCheckSettlement == "2")
            {
                // Status "A" shows no help text, "C" the refund help text, and every other status,
                // null included, the general help text.
                if (aCheckStatus == "A")
                {
                    aEntity.PaymentMethodText = string.Empty;
                }
                else if(aCheckStatus == "C")
                {
                    aEntity.PaymentMethodText = FORMAT_STR_PAYMENT_METHOD_HELP_REFUND;
                }
                else
                {
                    aEntity.PaymentMethodText = FORMAT_STR_PAYMENT_METHOD_HELP;
                }

                var dtuCredit = localDataStore.GetDataStore<DtuCredit>();

                var payment = aDtaNadtil.Payments.First((x) => x.KiboNo == aKiboNo);

                // The saved card whose CardCnt equals the payment's token is used for the brand
                // image; a null CreditCards list or no match leaves creditItem null.
                var creditItem = dtuCredit.CreditCards?.FirstOrDefault(x => x.CardCnt == payment.CardToken);

                // Cleared first so that when a brand image is found and the method returns early,
                // no brand name is shown beside it; image and name are alternatives.
                aEntity.CardBrandName = string.Empty;
                if (!string.IsNullOrEmpty(payment.CardToken))
                {
                    // Only the last four characters of the token go into
                    // FORMAT_STR_IC_CARD_ASTERISK, so a token ending in "1234" is shown through
                    // that format with "1234"; an empty or null token gives an empty CardToken.
                    aEntity.CardToken = string.Format(FORMAT_STR_IC_CARD_ASTERISK, payment.CardToken.Substring(payment.CardToken.Length - 4));
                }
                else
                {
                    aEntity.CardToken = string.Empty;
                }
                if (creditItem != null)
                {
                    // カード種区分画像取得
                    aEntity.CardBrandImage = Functions.GetCardBrandImg(localDataStore, Functions.Toint(creditItem.CardSbt));
                    // An empty image path is treated like no match: control falls through and the
                    // payment's text brand name is shown instead.
                    if (!string.IsNullOrEmpty(aEntity.CardBrandImage))
                    {
                        return;
                    }
                }

                aEntity.CardBrandName = payment.CardBrand;
            }
            else
            {
                aEntity.PaymentMethodText = string.Empty;
            }
        }

        /// <summary>
        /// 領収書発行フラグ存在判断
        /// </summary>
        /// <param name="aDtaNadtil">NADtilモデルクラス</param>
        /// <param name="aKiboNo">規模番号</param>
        /// <returns>true:存在あり,false:存在なし</returns>
        private bool IsShowIssueAReceip(DtaNadtil aDtaNadtil, int aKiboNo)
        {
            // Comparing the nullable result with true makes a null Payments list, no payment for
            // the KiboNo, or an unset RyoFlg all yield false.
            if (aDtaNadtil.Payments?.FirstOrDefault((x) => x.KiboNo == aKiboNo)?.RyoFlg == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 往路・復路タブの表示有無判断
        /// </summary>
        /// <param name="aDtaNadtil">NADtilモデルクラス</param>
        /// <param name="aKiboNo">規模番号</param>
        /// <returns>true:往路・復路タブの表示あり,false:往路・復路タブの表示なし</returns>
        private bool IsEnabledOutboundAndInboundTab(DtaNadtil aDtaNadtil, int aKiboNo)
        {
            //予約情報に往路・復路の料金情報があるかを判定
            if (aDtaNadtil.Reservations?.Any(x => x.OfukuKbn == "1" && x.KiboNo == aKiboNo) != true) return false;

            // Reached only when some reservation for this KiboNo has OfukuKbn "1"; a null
            // Reservations list turns Any into null, which fails the != true check and hides the
            // tabs.
            return true;
        }
    }
}
