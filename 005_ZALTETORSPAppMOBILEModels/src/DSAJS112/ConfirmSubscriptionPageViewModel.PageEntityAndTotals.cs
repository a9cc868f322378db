/*
 * Turns the booking, reservation and fare data held in localDataStore into the entries of the
 * confirmation page's ConfirmSubscriptionList. Each SetPageEntity-style method first replaces the
 * list with an empty one. It then creates one ConfirmSubscriptionEntity per group (desired order
 * or KiboNo), or a single entry, and seeds its adult and child counts. For each entry it fills the
 * total area, builds RouteList through the Create*Route helpers, fills the payment area, and
 * appends the entry. ViewPageType picks the total-area and payment-area setters, and page types
 * with no matching case leave that area unset. The route helpers receive the entry after its
 * totals are set.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// 予約確認画面のビューモデルです。
    /// </summary>
    public partial class ConfirmSubscriptionPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// DB取得情報(RSルート情報)からページデータを作成します。
        /// </summary>
        /// <param name="entity"></param>
        private void SetPageEntityByDtaRSRute(ConfirmSubscriptionPageEntity entity)
        {
            // 定時列車リストの作成
            entity.ConfirmSubscriptionList = [];

            //ルート情報を取得
            DtaRSRute dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();

            //希望順ごとに作成
            var routeGroupList = dtaRSRute.RouteInfos.GroupBy(x => x.DesiredOrder).OrderBy(x => x.Key);
            // Each DesiredOrder group becomes one confirmation entry, in ascending key order. For
            // example, routes with DesiredOrder 1, 1, 2 give two entries, the first holding two
            // routes. The AdvanceReception cases unwrap the key with Value, so that page type
            // expects every route to carry a DesiredOrder.
            foreach (var item in routeGroupList)
            {
                // Every group gets the same passenger counts, because they come from the single
                // NumOfPassengers of the RS route data rather than from the group.
                ConfirmSubscriptionEntity confirmEntity = new()
                {
                    AdultCnt = dtaRSRute.NumOfPassengers.AdultCnt,
                    ChildCnt = dtaRSRute.NumOfPassengers.ChildCnt,
                };

                // 合計エリアのデータ定義
                switch (ViewPageType)
                {
                    // Only these six page types set the total area here. Any other ViewPageType
                    // leaves TotalPurchases and its unit at their defaults for this entry.
                    case ViewPageType.NormalEntry:
                        SetNormalEntryTotalAreaData(confirmEntity);
                        break;
                    case ViewPageType.FreeTicket:
                        SetFreeTicketTotalAreaData(confirmEntity);
                        break;
                    case ViewPageType.AdvanceReception:
                        // The desired order is passed so the RA result matching this group is used
                        // for the total.
                        SetAdvanceReceptionTotalAreaData(confirmEntity, item.Key!.Value);
                        break;
                    case ViewPageType.AdvanceTicketless:
                        SetAdvanceTicketlessTotalAreaData(confirmEntity);
                        break;
                    case ViewPageType.NightReception:
                        SetNightReceptionTotalAreaData(confirmEntity);
                        break;
                    case ViewPageType.RideChangeDatetime:
                        SetRideChangeDatetimeTotalAreaData(confirmEntity);
                        break;
                    default:
                        break;
                }

                //ルートリストの作成
                confirmEntity.RouteList = [];
                // hasFukuro is computed once per group and passed to every route in it. A single
                // OfukuKbn "2" route therefore marks all routes of that group.
                var hasFukuro = item.Any(x => x.OfukuKbn == "2");

                // Sorting by the OfukuKbn string puts "1" routes before "2" routes in RouteList.
                foreach (var route in item.OrderBy(x => x.OfukuKbn))
                {
                    // The entry is passed in after its total area has been filled.
                    confirmEntity.RouteList.Add(CreateRouteDataByDtaRSRute(route, hasFukuro, confirmEntity));
                }

                // 決済エリアのデータ定義
                switch (ViewPageType)
                {
                    // The payment area is filled after the routes are built, and it follows the
                    // same page-type split as the total area.
                    case ViewPageType.NormalEntry:
                        SetNormalEntryPaymentAreaData(confirmEntity);
                        break;
                    case ViewPageType.FreeTicket:
                        SetFreeTicketPaymentAreaData(confirmEntity);
                        break;
                    case ViewPageType.AdvanceReception:
                        // The same DesiredOrder key as the total area is used here, so the total
                        // and the payment for one entry come from the same group.
                        SetAdvanceReceptionPaymentAreaData(confirmEntity, item.Key!.Value);
                        break;
                    case ViewPageType.AdvanceTicketless:
                        SetAdvanceTicketlessPaymentAreaData(confirmEntity);
                        break;
                    case ViewPageType.NightReception:
                        SetNightReceptionPaymentAreaData(confirmEntity);
                        break;
                    case ViewPageType.RideChangeDatetime:
                        SetRideChangeDatetimePaymentAreaData(confirmEntity);
                        break;
                    default:
                        break;
                }

                // Entries are appended in DesiredOrder order, so the page lists them in that
                // order.
                entity.ConfirmSubscriptionList.Add(confirmEntity);
            }
        }

        /// <summary>
        /// DB取得情報(RSルート情報)からページデータを作成します。(簡易版)
        /// </summary>
        /// <param name="entity"></param>
        private void SetQuickPageEntityByDtaRSRute(ConfirmSubscriptionPageEntity entity)
        {
            // 定時列車リストの作成
            entity.ConfirmSubscriptionList = [];

            //ルート情報を取得
            DtaRSRute dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();

            // The quick path always builds exactly one entry and uses only the first route info.
            // RouteInfos must not be empty, or First() throws InvalidOperationException.
            ConfirmSubscriptionEntity confirmEntity = new()
            {
                AdultCnt = dtaRSRute.NumOfPassengers.AdultCnt,
                ChildCnt = dtaRSRute.NumOfPassengers.ChildCnt,
            };

            // 合計エリアのデータ定義
            SetQuickReservationTotalAreaData(confirmEntity);

            //ルートリストの作成
            confirmEntity.RouteList = [];

            // 簡易版の場合は常に1件
            confirmEntity.RouteList.Add(CreateQuickRouteDataByDtaRSRute(dtaRSRute.RouteInfos.First(), confirmEntity));

            // 決済エリアのデータ定義
            SetQuickReservationPaymentAreaData(confirmEntity);

            // The single entry replaces whatever the list held before this call.
            entity.ConfirmSubscriptionList.Add(confirmEntity);
        }

        /// <summary>
        /// DB取得情報(RSルート情報とNADtil)から袋のみ余席変更ページデータを作成します。
        /// </summary>
        /// <param name="entity"></param>
        private void SetRideChangeDatetimeFukuroOnlyPageEntity(ConfirmSubscriptionPageEntity entity)
        {
            // 定時列車リストの作成
            entity.ConfirmSubscriptionList = [];

            // DB取得値の取得
            DtaRSRute dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();
            // This path reads both the RS route data and the NADtil reservations: the "1" legs
            // come from NADtil and the "2" legs from the RS data.
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // Passenger counts are seeded from the RS route data. The total setter called next
            // does not overwrite them.
            ConfirmSubscriptionEntity confirmEntity = new()
            {
                AdultCnt = dtaRSRute.NumOfPassengers.AdultCnt,
                ChildCnt = dtaRSRute.NumOfPassengers.ChildCnt,
            };

            // 合計エリアのデータ定義
            SetRideChangeDatetimeFukuroOnlyTotalAreaData(confirmEntity);

            //ルートリストの作成
            confirmEntity.RouteList = [];
            // Unlike the grouped path, hasFukuro here looks across all RS route infos, with no
            // grouping by desired order.
            var hasFukuro = dtaRSRute.RouteInfos.Any(x => x.OfukuKbn == "2");

            // NADtilから袋情報を追加
            foreach (var reservation in dtaNadtil.Reservations.Where(x => x.KiboNo == 0 && x.OfukuKbn == "1"))
            {
                // Only NADtil reservations with KiboNo 0 and OfukuKbn "1" are added. They go in
                // first, so every "1" leg precedes the "2" legs added below.
                confirmEntity.RouteList.Add(CreateRouteDataByDtaNadtil(reservation, hasFukuro));
            }

            // DBから取り直した値を追加
            foreach (var route in dtaRSRute.RouteInfos.Where(x => x.OfukuKbn == "2"))
            {
                // Only the OfukuKbn "2" routes come from the RS data.
                confirmEntity.RouteList.Add(CreateRouteDataByDtaRSRute(route, hasFukuro, confirmEntity));
            }

            // 決済エリアのデータ定義
            SetRideChangeDatetimeFukuroOnlyPaymentAreaData(confirmEntity);

            // There is always exactly one entry on this path.
            entity.ConfirmSubscriptionList.Add(confirmEntity);
        }

        /// <summary>
        /// DB取得情報(Nまたはポイント利用あり特定区間予約情報)からページデータを作成します。
        /// </summary>
        /// <param name="entity"></param>
        private void SetPageEntityByDtaNadtil(ConfirmSubscriptionPageEntity entity)
        {
            // 定時列車リストの作成
            entity.ConfirmSubscriptionList = [];

            // DB取得値の取得
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // Every switch branch below reassigns this sequence, so the empty starting value is
            // never the one used.
            IEnumerable<NADtilReservation> sokiRestToSelect = [];

            // ページ区分による遷移先で判定
            switch (ViewPageType)
            {

                // These page types show only the reservations whose KiboNo equals the KiboNo
                // stored on DtaNadtil itself, which is the same number SetliquidationTotalAreaData
                // reads.
                case ViewPageType.liquidation:
                case ViewPageType.Refund:
                case ViewPageType.CancelUnliquidated:
                case ViewPageType.EarlyRefundZawariBefore:
                case ViewPageType.EarlyRefundZawariAfter:
                    sokiRestToSelect = dtaNadtil.Reservations.Where(x => x.KiboNo == dtaNadtil.KiboNo);
                    break;

                // These page types show only KiboNo 0 reservations. This matches
                // SetCreditNightReceptionTotalAreaData, which looks up the payment for KiboNo 0.
                case ViewPageType.RideChangeSeat:
                case ViewPageType.RideChangeSeatQuick:
                case ViewPageType.CreditNightReception:
                case ViewPageType.CancelNightReception:
                case ViewPageType.EarlyRideChangeSeatZawariAfter:
                    sokiRestToSelect = dtaNadtil.Reservations.Where(x => x.KiboNo == 0);
                    break;

                // Advance-ticketless credit and cancel pages show only KiboNo 1, which matches the
                // hard-coded 1 in SetCreditAdvanceTicketlessTotalAreaData.
                case ViewPageType.CreditAdvanceTicketless:
                case ViewPageType.CancelAdvanceTicketless:
                    sokiRestToSelect = dtaNadtil.Reservations.Where(x => x.KiboNo == 1);
                    break;

                // Any other page type takes every reservation except KiboNo 0, so several KiboNo
                // groups, and several entries, can result.
                default:
                    sokiRestToSelect = dtaNadtil.Reservations.Where(x => x.KiboNo != 0);
                    break;

            }

            // 希望番号順で処理
            foreach (var reservationListGroup in sokiRestToSelect.GroupBy(x => x.KiboNo).OrderBy(x => x.Key))
            {
                // Passenger counts come from the group's first reservation. GroupBy never yields
                // an empty group, so First() cannot throw here.
                var adultChild = reservationListGroup.First().NumOfPassengers;
                ConfirmSubscriptionEntity confirmEntity = new()
                {
                    AdultCnt = adultChild.AdultCnt,
                    ChildCnt = adultChild.ChildCnt,
                };

                // 合計エリアのデータ定義
                switch (ViewPageType)
                {
                    // Only four page types fill the total area on this path. Refund, the cancel
                    // types and the ride-change-seat types leave it unset.
                    case ViewPageType.CreditAdvanceReception:
                        // The group's KiboNo selects the matching NADtil payment record for the
                        // total.
                        SetCreditAdvanceReceptionTotalAreaData(confirmEntity, reservationListGroup.Key);
                        break;
                    case ViewPageType.CreditAdvanceTicketless:
                        SetCreditAdvanceTicketlessTotalAreaData(confirmEntity);
                        break;
                    case ViewPageType.CreditNightReception:
                        SetCreditNightReceptionTotalAreaData(confirmEntity);
                        break;
                    case ViewPageType.liquidation:
                        SetliquidationTotalAreaData(confirmEntity);
                        break;
                    default:
                        break;
                }

                //ルートリストの作成
                confirmEntity.RouteList = [];
                // hasFukuro is computed per KiboNo group, in the same way as per desired-order
                // group in the RS path.
                var hasFukuro = reservationListGroup.Any(x => x.OfukuKbn == "2");

                // Sorting by the OfukuKbn string puts "1" reservations ahead of "2" reservations.
                foreach (var reservation in reservationListGroup.OrderBy(x => x.OfukuKbn))
                {
                    // The NADtil route builder takes no entry argument, unlike the RS route
                    // builder.
                    confirmEntity.RouteList.Add(CreateRouteDataByDtaNadtil(reservation, hasFukuro));
                }

                // 決済エリアのデータ定義
                switch (ViewPageType)
                {
                    // The payment-area split differs from the total-area split.
                    // RideChangeSeatQuick and the refund types have a payment setter but no total
                    // setter, and plain RideChangeSeat has neither.
                    case ViewPageType.CreditAdvanceReception:
                        SetCreditAdvanceReceptionPaymentAreaData(confirmEntity, reservationListGroup.Key);
                        break;
                    case ViewPageType.CreditAdvanceTicketless:
                        SetCreditAdvanceTicketlessPaymentAreaData(confirmEntity);
                        break;
                    case ViewPageType.CreditNightReception:
                        SetCreditNightReceptionPaymentAreaData(confirmEntity);
                        break;
                    case ViewPageType.RideChangeSeatQuick:
                        SetRideChangeSeatPaymentAreaData(confirmEntity);
                        break;
                    case ViewPageType.liquidation:
                        SetliquidationPaymentAreaData(confirmEntity);
                        break;
                    // Refund and both early-refund types share one payment-area setter.
                    case ViewPageType.Refund:
                    case ViewPageType.EarlyRefundZawariBefore:
                    case ViewPageType.EarlyRefundZawariAfter:
                        SetRefundPaymentAreaData(confirmEntity);
                        break;
                    default:
                        break;
                }

                // Entries are appended in ascending KiboNo order.
                entity.ConfirmSubscriptionList.Add(confirmEntity);
            }
        }

        /// <summary>
        /// DB取得情報(早特予約の提供情報)からページデータを作成します。
        /// </summary>
        /// <param name="entity"></param>
        private void SetPageEntityByDtaSokiRsRst(ConfirmSubscriptionPageEntity entity)
        {
            // 定時列車リストの作成
            entity.ConfirmSubscriptionList = [];

            // DB取得値の取得
            DtaSokiRsInfo dtaSokiRs = localDataStore.GetDataStore<DtaSokiRsInfo>();
            // Passenger counts come from the request-side store DtaSokiRsInfo, while the total
            // comes from the result-side store DtaSokiRsRst.
            DtaSokiRsRst dtaSokiRsRst = localDataStore.GetDataStore<DtaSokiRsRst>();

            // This path always produces a single entry with a single route.
            ConfirmSubscriptionEntity confirmEntity = new()
            {
                AdultCnt = dtaSokiRs.Adult,
                ChildCnt = dtaSokiRs.Child,
            };

            // 合計額
            confirmEntity.TotalPurchases = dtaSokiRsRst.KoteiTaniInfo.Total;
            // The unit is fixed to yen; no point handling is done on this path.
            confirmEntity.TotalPurchasesUnit = "円";

            //ルートリストの作成
            confirmEntity.RouteList = [];
            // The route builder receives the entry after the total and unit have been set.
            confirmEntity.RouteList.Add(CreateRouteDataByDtaSokiRsRst(confirmEntity));

            // 決済エリアのデータ定義
            SetEarlyReservationPaymentAreaData(confirmEntity);

            entity.ConfirmSubscriptionList.Add(confirmEntity);
        }

        /// <summary>
        /// DB取得情報(早特変更の提供情報)からページデータを作成します。
        /// </summary>
        /// <param name="entity"></param>
        private void SetPageEntityByDtaSokiRsChgRst(ConfirmSubscriptionPageEntity entity)
        {
            // 定時列車リストの作成
            entity.ConfirmSubscriptionList = [];

            // DB取得値の取得
            DtaSokiRsChgInfo dtaSokiRsChg = localDataStore.GetDataStore<DtaSokiRsChgInfo>();
            // As in the early-reservation path, counts come from the change request (its
            // RyokinkenInfo) and the total comes from the change result.
            DtaSokiRsChgRst dtaSokiRsChgRst = localDataStore.GetDataStore<DtaSokiRsChgRst>();

            ConfirmSubscriptionEntity confirmEntity = new()
            {
                AdultCnt = dtaSokiRsChg.RyokinkenInfo.Adult,
                ChildCnt = dtaSokiRsChg.RyokinkenInfo.Child,
            };

            //合計
            confirmEntity.TotalPurchases = dtaSokiRsChgRst.KoteiTaniInfo.Total;
            // The unit is fixed to yen here as well.
            confirmEntity.TotalPurchasesUnit = "円";

            //ルートリストの作成
            confirmEntity.RouteList = [];
            // The single route is built from the change result, with the entry passed in after its
            // total is set.
            confirmEntity.RouteList.Add(CreateRouteDataByDtaSokiRsChgRst(confirmEntity));

            // 決済エリアのデータ定義
            SetEarlyRideChangeDatetimePaymentAreaData(confirmEntity);

            entity.ConfirmSubscriptionList.Add(confirmEntity);
        }

        #region 合計エリアの設定

        /// <summary>
        /// 合計エリアのデータを設定します。
        /// </summary>
        /// <param name="confirmEntity"></param>
        private void SetNormalEntryTotalAreaData(ConfirmSubscriptionEntity confirmEntity)
        {
            //RS提供情報を取得
            DtaRSRslt dtaRSRslt = localDataStore.GetDataStore<DtaRSRslt>();

            // TotalPurchases holds the amount to pay, and TotalPoint holds the points used.
            confirmEntity.TotalPurchases = dtaRSRslt.TotalRyokin.TotalShiharai;
            confirmEntity.TotalPoint = dtaRSRslt.Point.TotalPoint;

            // Points become the display unit only when nothing is paid in money but points are
            // used. For example, TotalShiharai 0 with TotalPoint 500 shows UNIT_POINT, while 1200
            // with 0 shows 円.
            if (confirmEntity.TotalPurchases == 0 && confirmEntity.TotalPoint > 0)
            {
                confirmEntity.TotalPurchasesUnit = UNIT_POINT;
            }
            else
            {
                confirmEntity.TotalPurchasesUnit = "円";
            }


            // Points are shown as a separate line only when both parts are positive. For example,
            // 1200 with 300 points sets the flag, and in every other case the flag is left as it
            // was.
            if (confirmEntity.TotalPurchases > 0 && confirmEntity.TotalPoint > 0)
            {
                confirmEntity.IsVisibleTotalPonit = true;
            }
        }

        /// <summary>
        /// 合計エリアのデータを設定します。
        /// </summary>
        /// <param name="confirmEntity"></param>
        private void SetFreeTicketTotalAreaData(ConfirmSubscriptionEntity confirmEntity)
        {
            //RS提供情報を取得
            // 乗車券なしのため通常と処理が同じ
            SetNormalEntryTotalAreaData(confirmEntity);
        }

        /// <summary>
        /// 合計エリアのデータを設定します。
        /// </summary>
        /// <param name="confirmEntity"></param>
        private void SetAdvanceReceptionTotalAreaData(ConfirmSubscriptionEntity confirmEntity, int desiredOrder)
        {
            //RA提供情報を取得
            RARsltInfo raRslt = GetRaRsltInfoByDtaRARCon(desiredOrder);

            // The total comes from the RA result matching this desired order, and no point
            // handling is done.
            confirmEntity.TotalPurchases = raRslt.TotalRyokin.TotalShiharai;
            confirmEntity.TotalPurchasesUnit = "円";
        }

        /// <summary>
        /// 合計エリアのデータを設定します。
        /// </summary>
        /// <param name="confirmEntity"></param>
        private void SetAdvanceTicketlessTotalAreaData(ConfirmSubscriptionEntity confirmEntity)
        {
            // The unit fares come from the first ExTicket of the first route only, so every route
            // info is assumed to share those fares.
            DtaRSRute dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();
            var adultChildInfo = dtaRSRute.RouteInfos.First().ExTickets.First();
            var refUnitRyokin = adultChildInfo.RefUnitRyokin;

            // The total is a computed value, not one read from a result store. For example, 2
            // adults at 1000 and 1 child at 500 give 2×1000 + 1×500 = 2500. The counts used are
            // the ones seeded on the entry before this call.
            confirmEntity.TotalPurchases = confirmEntity.AdultCnt * refUnitRyokin.AdultRefUnitRyokin + confirmEntity.ChildCnt * refUnitRyokin.ChildRefUnitRyokin;
            confirmEntity.TotalPurchasesUnit = "円";
            // The counts are then set again from NumOfPassengers, the same source the caller used
            // to seed them.
            confirmEntity.AdultCnt = dtaRSRute.NumOfPassengers.AdultCnt;
            confirmEntity.ChildCnt = dtaRSRute.NumOfPassengers.ChildCnt;
            // ReservationDays is the number of comma-separated values in SelectRideDate. For
            // example, three dates joined by commas give 3.
            confirmEntity.ReservationDays = localDataStore.GetDataStore<DtaScrStt>().SelectRideDate.Split(',').Length;
        }

        /// <summary>
        /// 合計エリアのデータを設定します。
        /// </summary>
        /// <param name="confirmEntity"></param>
        private void SetNightReceptionTotalAreaData(ConfirmSubscriptionEntity confirmEntity)
        {
            //RN提供情報を取得
            DtaRNRslt dtaRNRslt = localDataStore.GetDataStore<DtaRNRslt>();

            // The night-reception total comes straight from DtaRNRslt, always in yen.
            confirmEntity.TotalPurchases = dtaRNRslt.TotalRyokin.TotalShiharai;
            confirmEntity.TotalPurchasesUnit = "円";
        }

        /// <summary>
        /// 合計エリアのデータを設定します。
        /// </summary>
        /// <param name="confirmEntity"></param>
        private void SetRideChangeDatetimeTotalAreaData(ConfirmSubscriptionEntity confirmEntity)
        {
            //RS提供情報を取得
            // 通常出札と処理が同じため
            SetNormalEntryTotalAreaData(confirmEntity);
        }

        /// <summary>
        /// 合計エリアのデータを設定します。
        /// </summary>
        /// <param name="confirmEntity"></param>
        private void SetRideChangeDatetimeFukuroOnlyTotalAreaData(ConfirmSubscriptionEntity confirmEntity)
        {
            //RS提供情報を取得
            // 通常出札と処理が同じため
            SetNormalEntryTotalAreaData(confirmEntity);
        }

        /// <summary>
        /// 合計エリアのデータを設定します。
        /// </summary>
        /// <param name="confirmEntity"></param>
        private void SetQuickReservationTotalAreaData(ConfirmSubscriptionEntity confirmEntity)
        {
            //RS提供情報を取得
            DtaRSRslt dtaRSRslt = localDataStore.GetDataStore<DtaRSRslt>();

            // The quick reservation uses the same DtaRSRslt total as the normal entry but skips
            // the point unit and the point-visibility logic.
            confirmEntity.TotalPurchases = dtaRSRslt.TotalRyokin.TotalShiharai;
            confirmEntity.TotalPurchasesUnit = "円";
        }

        /// <summary>
        /// 合計エリアのデータを設定します。
        /// </summary>
        /// <param name="confirmEntity"></param>
        private void SetCreditAdvanceReceptionTotalAreaData(ConfirmSubscriptionEntity confirmEntity, int kiboNo)
        {
            // The total is the TotalKin of the NADtil payment record for the given KiboNo.
            NADtilPayment nADtilPayment = GetNADtilPaymentByDtaNadtil(kiboNo);

            confirmEntity.TotalPurchases = nADtilPayment.TotalKin;
            confirmEntity.TotalPurchasesUnit = "円";
        }

        /// <summary>
        /// 合計エリアのデータを設定します。
        /// </summary>
        /// <param name="confirmEntity"></param>
        private void SetCreditAdvanceTicketlessTotalAreaData(ConfirmSubscriptionEntity confirmEntity)
        {
            // 先頭だけでよい
            NADtilPayment nADtilPayment = GetNADtilPaymentByDtaNadtil(1);
            // KiboNo 1 with OfukuKbn "1" is fixed here, matching the KiboNo 1 filter used for the
            // advance-ticketless page types.
            NADtilReservation nADtilReservation = GetReservationByDtaNadtil(1, "1");

            confirmEntity.TotalPurchases = nADtilPayment.TotalKin;
            confirmEntity.TotalPurchasesUnit = "円";
            // The counts seeded from the group's first reservation are replaced by those of this
            // specific reservation.
            confirmEntity.AdultCnt = nADtilReservation.NumOfPassengers.AdultCnt;
            confirmEntity.ChildCnt = nADtilReservation.NumOfPassengers.ChildCnt;
            // ReservationDays is the number of reservations returned from the TAMilt data.
            confirmEntity.ReservationDays = GetReservationListByDtaTAMilt().Count();
        }

        /// <summary>
        /// 合計エリアのデータを設定します。
        /// </summary>
        /// <param name="confirmEntity"></param>
        private void SetCreditNightReceptionTotalAreaData(ConfirmSubscriptionEntity confirmEntity)
        {
            // Night reception uses the advance-reception total with KiboNo 0, the KiboNo its page
            // types select.
            SetCreditAdvanceReceptionTotalAreaData(confirmEntity, 0);
        }

        /// <summary>
        /// 合計エリアのデータを設定します。
        /// </summary>
        /// <param name="confirmEntity"></param>
        private void SetliquidationTotalAreaData(ConfirmSubscriptionEntity confirmEntity)
        {
            // The KiboNo stored on DtaNadtil drives both the deadline and the total, the same
            // value used to select reservations for liquidation.
            int kiboNo = localDataStore.GetDataStore<DtaNadtil>().KiboNo;

            // 決済期限
            confirmEntity.PaymentDeadline = GetNADtilPaymentByDtaNadtil(kiboNo).PaymentDeadline.StringToDateTime();

            // The payment deadline is set first. The total and unit then come from the same
            // payment record, which is looked up again inside this call.
            SetCreditAdvanceReceptionTotalAreaData(confirmEntity, kiboNo);
        }
        #endregion
    }
}
