/*
 * Reads cached API results out of localDataStore and turns them into display data for the
 * subscription confirmation screen. The setter methods fill a ConfirmSubscriptionEntity with the
 * before-change passenger counts, totals, points and refund fees. The lookup helpers filter cached
 * entries by round-trip code and end route number, or by desired order, and add up the adult and
 * child amounts into a fresh zero-initialised object. Many lookups use First, which throws
 * InvalidOperationException when nothing matches. Nullable Tickets or Processes collections
 * instead produce zero totals or empty arrays. The only state shared between methods is
 * localDataStore, plus ViewPageType for the point setter.
 */
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112;

public partial class ConfirmSubscriptionPageViewModel : BusinessViewModel
{
    #region SetダイアログのViewModel生成メソッド

    /// <summary>
    /// 変更予約画面変更時間後払い 変更前支払確認データ設定
    /// </summary>
    /// <param name="confirmEntity"></param>
    private void SetRideChangeDatetimeBeforePaymentDataByDtaNadtil(ConfirmSubscriptionEntity confirmEntity)
    {
        #region 予約データのセット

        // The Payments entry with KiboNo 0 is treated as the before-change payment; First throws
        // if no such entry exists.
        NADtilPayment dtaNadtilPayment = localDataStore.GetDataStore<DtaNadtil>().Payments.First(x => x.KiboNo == 0);
        // The before-amount area is hidden whenever GetUsePonitVisible is true (PriyoFlg "2" or
        // "3"), and shown otherwise.
        confirmEntity.IsVisibleBeforePaymentAmountArea = !this.GetUsePonitVisible();
        confirmEntity.BeforeAdultCnt = dtaNadtilPayment.NumOfPassengers.AdultCnt;
        confirmEntity.BeforeChildCnt = dtaNadtilPayment.NumOfPassengers.ChildCnt;

        // A quick reservation takes its before total straight from the payment and returns early,
        // so DtaRCRslt is never read and the refund point, fee and AfterTotalPurchases fields keep
        // whatever values they already had.
        if (IsQuickReservation())
        {
            // クイック予約
            confirmEntity.BeforeTotalPurchases = dtaNadtilPayment.TotalKin;
            return;
        }

        // 通常回数券予約
        DtaRCRslt data = localDataStore.GetDataStore<DtaRCRslt>();

        // 差額金額計
        confirmEntity.BeforeTotalPurchases = data.TotalPriceOfBefore.BefTotal;

        // 特例払戻しに応じるポイント情報
        confirmEntity.RefundUnitPoint = data.HaraiPoint?.HaraiPointTnk ?? 0;
        // When HaraiPoint is null, all three refund point fields fall back to 0.
        confirmEntity.RefundPeopleCnt = data.HaraiPoint?.HaraiPointSu ?? 0;
        confirmEntity.RefundTotalPoint = data.HaraiPoint?.HaraiPointGk ?? 0;

        // 手数料情報（単価・枚数）
        confirmEntity.AdultRefundUnitTesuryo = data.UnitFee.TesuAdult ?? 0;
        // UnitFee and RefundNumber are dereferenced directly; only their nullable fields default
        // to 0.
        confirmEntity.ChildRefundUnitTesuryo = data.UnitFee.TesuChild ?? 0;
        confirmEntity.AdultRefundPeopleCnt = data.RefundNumber.RefundAdult ?? 0;
        // The after-change total computed next is TotalPurchases plus each unit fee times its
        // refund count, e.g. 10000 + 220×2 + 110×1 = 10550, so TotalPurchases must already be set
        // before this method runs.
        confirmEntity.ChildRefundPeopleCnt = data.RefundNumber.RefundChild ?? 0;

        // 予約内容変更後 料金計の手数料差額を合算して設定
        confirmEntity.AfterTotalPurchases =
            confirmEntity.TotalPurchases +
            confirmEntity.AdultRefundUnitTesuryo * confirmEntity.AdultRefundPeopleCnt +
            confirmEntity.ChildRefundUnitTesuryo * confirmEntity.ChildRefundPeopleCnt;

        #endregion
    }

    /// <summary>
    /// 座席指定変更後払い 変更前支払確認データ設定
    /// </summary>
    /// <param name="confirmEntity"></param>
    private void SetRideChangeSeatBeforePaymentDataByDtaNadtil(ConfirmSubscriptionEntity confirmEntity)
    {
        #region 予約データのセット

        NADtilPayment dtaNadtilPayment = localDataStore.GetDataStore<DtaNadtil>().Payments.First(x => x.KiboNo == 0);
        // Unlike the date-time change version, the before-amount area is always shown here,
        // whatever the point-use flag says.
        confirmEntity.IsVisibleBeforePaymentAmountArea = true;
        confirmEntity.BeforeAdultCnt = dtaNadtilPayment.NumOfPassengers.AdultCnt;
        confirmEntity.BeforeChildCnt = dtaNadtilPayment.NumOfPassengers.ChildCnt;
        // A seat change reads its before total directly from the KiboNo 0 payment and does no fee
        // or refund lookup.
        confirmEntity.BeforeTotalPurchases = dtaNadtilPayment.TotalKin;

        #endregion
    }

    /// <summary>
    /// 決済用のポイント情報を取得します
    /// </summary>
    /// <param name="confirmEntity"></param>
    /// <param name="kiboNo"></param>
    private void SetPaymentPointDataByDtaNadtil(ConfirmSubscriptionEntity confirmEntity, int kiboNo)
    {
        // Throws InvalidOperationException if no payment has the given kiboNo.
        var dtaNadtil = GetNADtilPaymentByDtaNadtil(kiboNo);
        confirmEntity.MaxAcquisitionEstimatePoint = dtaNadtil.GetPointTotal;
        // For CreditAdvanceTicketless only the maximum estimate is set, and BasePoint and
        // BonusPoint keep their previous values.
        if (this.ViewPageType != ViewPageType.CreditAdvanceTicketless)
        {
            confirmEntity.BasePoint = dtaNadtil.GetPoint;
            confirmEntity.BonusPoint = dtaNadtil.GetbPoint;
        }
    }

    /// <summary>
    /// ポイント利用前情報を取得します(乗車変更、座席指定)
    /// </summary>
    /// <param name="confirmEntity"></param>
    private void SetBeforeUsePointDataByDtaNadtil(ConfirmSubscriptionEntity confirmEntity)
    {
        #region 予約データのセット

        var dtaNadtilPayment = localDataStore.GetDataStore<DtaNadtil>().Payments.First(x => x.KiboNo == 0);

        var isVisibleBeforePaymentUsePointArea = this.GetUsePonitVisible();
        // The use-point area is shown when the flag is set or when TotalPoint is non-zero, so
        // TotalPoint must be filled in before this call.
        confirmEntity.IsVisibleUsePonit = isVisibleBeforePaymentUsePointArea || confirmEntity.TotalPoint != 0;
        confirmEntity.IsVisibleBeforePaymentUsePointArea = isVisibleBeforePaymentUsePointArea;
        confirmEntity.BeforeAdultCnt = dtaNadtilPayment.NumOfPassengers.AdultCnt;
        confirmEntity.BeforeChildCnt = dtaNadtilPayment.NumOfPassengers.ChildCnt;
        confirmEntity.BeforeTotalPoint = dtaNadtilPayment.TotalRiyoPoint;

        #endregion
    }

    /// <summary>
    /// ポイント利用表示フラグを取得します
    /// </summary>
    /// <returns></returns>
    private bool GetUsePonitVisible()
    {
        // Unlike the other lookups, this one tolerates a null Payments list or a missing KiboNo 0
        // entry.
        var dtaNadtilPayment = localDataStore.GetDataStore<DtaNadtil>().Payments?.FirstOrDefault(x => x.KiboNo == 0);
        // The property pattern is true only for a non-null entry whose PriyoFlg is exactly "2" or
        // "3"; a null entry or any other flag gives false.
        return dtaNadtilPayment is { PriyoFlg: ("2" or "3") };
    }

    /// <summary>
    /// 返金明細情報リストを生成します
    /// </summary>
    /// <param name="haraimodoshiKbn">支払戻区分</param>
    /// <param name="jininKbn">人員区分</param>
    /// <returns></returns>
    private IEnumerable<RefundDetailedEntity> CreateRefundDetailedEntityList(string haraimodoshiKbn, string jininKbn = "")
    {
        // Because this is an iterator, the data store is read lazily and again on every
        // enumeration of the result.
        bool isFirst = true;

        // Sections are ordered by KingakuPoint, largest first, so the titled row carries the
        // largest amount.
        var refundSectionList = localDataStore.GetDataStore<DtaRfrslt>().RefundSections
            .Where(x => x.HaraimodoshiKbn == haraimodoshiKbn).OrderByDescending(x => x.KingakuPoint);
        foreach (var item in refundSectionList)
        {
            // Entries whose amount is null, zero or negative are skipped and do not use up the
            // title flag.
            if (0 < item.KingakuPoint.GetValueOrDefault(0))
            {
                var refundDetailedEntity = new RefundDetailedEntity();
                refundDetailedEntity.JininKbn = jininKbn;
                refundDetailedEntity.Unit = item.KingakuPoint.GetValueOrDefault();
                refundDetailedEntity.PeopleCount = item.Ninzu.GetValueOrDefault();

                // Only the first yielded entry shows the title; e.g. amounts 500, 0, 300 yield 500
                // with the title and 300 without it.
                refundDetailedEntity.IsVisibleTitle = isFirst;
                if (isFirst is true)
                {
                    isFirst = false;
                }

                yield return refundDetailedEntity;
            }
        }
    }

    /// <summary>
    /// DPA_RSRsltより、乗車変更案内情報) 該当往復区分・運転区間証明書記載番号(解約先情報)の全ての料金部の人単位の料金の合計を取得します
    /// </summary>
    /// <returns></returns>
    private RSRsltRyokin GetSummaryRyokinByDtaRSRslt(string ofukuKbn, int rosenNo)
    {
        // Every field starts at zero, so when no tickets match, a zero total is returned rather
        // than null.
        var summaryRyokin = new RSRsltRyokin()
        {
            // 大人運賃の合計
            AdultRyokin = 0,
            // 小人運賃の合計
            ChildRyokin = 0,
            // 大人優先料金の合計
            UsepAdult = 0,
            // 小人優先料金の合計
            UsepChild = 0
        };

        // First throws if no route has this ofukuKbn, and ExTickets is used without a null check.
        var firstExTicket =
            localDataStore.GetDataStore<DtaRSRslt>().RouteInfos.First(x => x.OfukuKbn == ofukuKbn)
                .ExTickets.Where(x => x.RosenNoE == rosenNo);

        foreach (var price in firstExTicket)
        {
            summaryRyokin.AdultRyokin += price.Ryokin.AdultRyokin;
            summaryRyokin.ChildRyokin += price.Ryokin.ChildRyokin;
            summaryRyokin.UsepAdult += price.Ryokin.UsepAdult;
            summaryRyokin.UsepChild += price.Ryokin.UsepChild;
        }

        return summaryRyokin;
    }

    /// <summary>
    /// DPA_RSRsltより、乗車変更案内情報) 該当往復区分・運転区間証明書記載番号(解約先情報)の全ての料金部の人単位の料金の合計を取得します
    /// </summary>
    /// <returns></returns>
    private Unchin GetSummaryUnchinByDtaRSRslt(string ofukuKbn, int rosenNo)
    {
        var summaryUnchin = new Unchin()
        {
            // 大人運賃の合計
            AdultUnchin = 0,
            // 小人運賃の合計
            ChildUnchin = 0
        };

        var firstTicket =
            localDataStore.GetDataStore<DtaRSRslt>().RouteInfos.First(x => x.OfukuKbn == ofukuKbn)
                .Tickets?.Where(x => x.RosenNoE == rosenNo);

        // A null Tickets collection leaves both fare totals at zero.
        if (firstTicket is not null)
        {
            foreach (var price in firstTicket)
            {
                summaryUnchin.AdultUnchin += price.Unchin.AdultUnchin;
                summaryUnchin.ChildUnchin += price.Unchin.ChildUnchin;
            }
        }

        return summaryUnchin;
    }

    /// <summary>
    /// DPA_RNRsltより、予約取消案内情報) 該当往復区分・運転区間証明書記載番号(解約先路線に対する情報)の全ての料金部の人単位の料金の合計を取得します
    /// </summary>
    /// <returns></returns>
    private RefTotalUnchin GetSummaryTicketByDtaRNRslt(string ofukuKbn, int rosenNo)
    {
        var summaryUnchin = new RefTotalUnchin()
        {
            // 大人運賃の合計
            AdultRefTotalUnchin = 0,
            // 小人運賃の合計
            ChildRefTotalUnchin = 0
        };

        // The ticket list here is flat, so both the round-trip code and the end route number are
        // matched on each ticket.
        var firstTicket = localDataStore.GetDataStore<DtaRNRslt>().Tickets
            ?.Where(x => x.OfukuKbn == ofukuKbn && x.RosenNoE == rosenNo);

        if (firstTicket is not null)
        {
            foreach (var price in firstTicket)
            {
                summaryUnchin.AdultRefTotalUnchin += price.RefTotalUnchin.AdultRefTotalUnchin;
                summaryUnchin.ChildRefTotalUnchin += price.RefTotalUnchin.ChildRefTotalUnchin;
            }
        }

        return summaryUnchin;
    }

    /// <summary>
    /// DPA_RNRsltより、予約取消案内情報) 該当往復区分・運転区間証明書記載番号(解約先路線に対する情報)の全ての料金部の人単位の料金の合計を取得します
    /// </summary>
    /// <returns></returns>
    private RefTotalRyokin GetSummaryRyokinByDtaRNRslt(string ofukuKbn, int rosenNo)
    {
        var summaryRyokin = new RefTotalRyokin()
        {
            // 大人払戻運賃の合計
            AdultRefTotalRyokin = 0,
            // 小人払戻運賃の合計
            ChildRefTotalRyokin = 0
        };

        // ExTicket is not null-checked here, unlike Tickets in the method above.
        var firstExTickets = localDataStore.GetDataStore<DtaRNRslt>().ExTicket
            .Where(x => x.OfukuKbn == ofukuKbn && x.RosenNoE == rosenNo);

        foreach (var price in firstExTickets)
        {
            summaryRyokin.AdultRefTotalRyokin += price.RefTotalRyokin.AdultRefTotalRyokin;
            summaryRyokin.ChildRefTotalRyokin += price.RefTotalRyokin.ChildRefTotalRyokin;
        }

        return summaryRyokin;
    }

    /// <summary>
    /// DPA_RARCon.払戻明細部.乗車変更案内情報.解消前結果情報.該当解消前結果情報を取得します
    /// </summary>
    /// <returns></returns>
    private RARsltInfo GetRaRsltInfoByDtaRARCon(int desiredOrder)
    {
        var data = localDataStore.GetDataStore<DtaRARCon>();

        // Throws if no entry has this desiredOrder; each RARCon summing helper calls this
        // separately and gets a fresh lookup.
        return data.RaRsltInfo.First(x => x.DesiredOrder == desiredOrder);
    }

    /// <summary>
    /// DPA_RARCon.払戻明細部.乗車変更案内情報.解消前料金情報.該当解消前結果情報の全ての料金部の人単位の料金の合計を取得します
    /// </summary>
    /// <returns></returns>
    private RefTotalRyokin GetSummaryRyokinByDtaRARCon(int desiredOrder, string ofukuKbn, int rosenNo)
    {
        var summaryRyokin = new RefTotalRyokin()
        {
            // 大人払戻運賃の合計
            AdultRefTotalRyokin = 0,
            // 小人払戻運賃の合計
            ChildRefTotalRyokin = 0
        };

        // Sums the same way as the RNRslt version, but only within the pre-cancellation entry for
        // the given desired order.
        var raExTickets = GetRaRsltInfoByDtaRARCon(desiredOrder).ExTicket
            .Where(x => x.OfukuKbn == ofukuKbn && x.RosenNoE == rosenNo);

        foreach (var exTicket in raExTickets)
        {
            summaryRyokin.AdultRefTotalRyokin += exTicket.RefTotalRyokin.AdultRefTotalRyokin;
            summaryRyokin.ChildRefTotalRyokin += exTicket.RefTotalRyokin.ChildRefTotalRyokin;
        }

        return summaryRyokin;
    }

    /// <summary>
    /// DPA_RARCon.払戻明細部.乗車変更案内情報.解消前料金情報.該当解消前結果情報の全ての料金部の人単位の料金の合計を取得します
    /// </summary>
    /// <returns></returns>
    private RefTotalUnchin GetSummaryTicketByDtaRARCon(int desiredOrder, string ofukuKbn, int rosenNo)
    {
        var summaryUnchin = new RefTotalUnchin()
        {
            // 大人払戻運賃の合計
            AdultRefTotalUnchin = 0,
            // 小人払戻運賃の合計
            ChildRefTotalUnchin = 0
        };

        var raTickets = GetRaRsltInfoByDtaRARCon(desiredOrder).Tickets
            ?.Where(x => x.OfukuKbn == ofukuKbn && x.RosenNoE == rosenNo);

        if (raTickets is not null)
        {
            foreach (var ticket in raTickets)
            {
                summaryUnchin.AdultRefTotalUnchin += ticket.RefTotalUnchin.AdultRefTotalUnchin;
                summaryUnchin.ChildRefTotalUnchin += ticket.RefTotalUnchin.ChildRefTotalUnchin;
            }
        }

        return summaryUnchin;
    }

    /// <summary>
    /// DPA_RARCon.払戻明細部.乗車変更案内情報.解消前結果情報.ポイント_処理.該当解消前情報の全ての料金単位ポイントと特典ポイントの合計を取得します
    /// </summary>
    /// <returns></returns>
    private Process GetSummaryProcessByDtaRARCon(int desiredOrder, string roundTripType, int endSectionNumber)
    {
        // Unit points start from whatever DefauleUnitPointsData returns and bonus points start
        // empty, so a null Processes list returns these starting values unchanged.
        var summaryUnit = new Process { UnitPoints = DefauleUnitPointsData(), BonusUnitPoints = [] };

        var processes = GetRaRsltInfoByDtaRARCon(desiredOrder).PointInfo?.Processes;
        if (processes is not null)
        {
            List<BonusUnitPoints> bonusUnitPoints = [];

            var firstProcess = processes.Where(x =>
                x.RoundTripType == roundTripType && x.EndSectionNumber == endSectionNumber);
            foreach (var process in firstProcess)
            {
                // Processes with null UnitPoints add nothing to the adult and child sums but can
                // still contribute bonus entries.
                if (process.UnitPoints is not null)
                {
                    summaryUnit.UnitPoints.Adult += process.UnitPoints.Adult;
                    summaryUnit.UnitPoints.Child += process.UnitPoints.Child;
                }

                if (process.BonusUnitPoints?.Length > 0)
                {
                    // Bonus entries are not summed; they are appended in process order after
                    // passing through DeepCopy.
                    bonusUnitPoints.AddRange(process.BonusUnitPoints.DeepCopy<BonusUnitPoints[]>());
                }
            }

            // Replaces the empty initial array only when Processes is non-null.
            summaryUnit.BonusUnitPoints = bonusUnitPoints.ToArray();
        }

        return summaryUnit;
    }

    /// <summary>
    /// DPA_RSRute_払戻情報最初の特急券
    /// </summary>
    /// <returns></returns>
    private RSRuteExTicket GetFirstExTicketByDtaRSRute()
    {
        // Takes the first route and its first limited-express ticket; throws if either collection
        // is empty.
        return localDataStore.GetDataStore<DtaRSRute>().RouteInfos.First().ExTickets.First();
    }

    /// <summary>
    /// DPA_RSRute_取得設備表示情報
    /// </summary>
    private RSRuteFacility GetFacilityInfo(RSRuteSection sectionInfo)
    {
        var detailInfo = sectionInfo.HcTrain;

        // The SeatRequest facility is used when its SetsubiSbt is non-empty; otherwise the
        // facility of the first SeatSelection entry is returned.
        if (!string.IsNullOrEmpty(detailInfo?.SeatRequest?.Facility.SetsubiSbt))
        {
            return detailInfo.SeatRequest.Facility;
        }

        return detailInfo.SeatSelection.First().Facility;
    }

    /// <summary>
    /// DPA_RLInfoより案内情報.取消ポイント情報.払い戻しポイント情報.払い戻し特典ポイント情報.ポイント_処理.該当解消前情報の全ての特典ポイントの合計を取得します
    /// </summary>
    /// <returns></returns>
    private Process GetSummaryProcessByDtaRLInfo(string roundTripType, int endSectionNumber)
    {
        // Reads the top-level PointInfo of DtaRLInfo instead of a per-order entry, but the
        // accumulation is the same as in the RARCon version.
        var data = localDataStore.GetDataStore<DtaRLInfo>();

        var summaryUnit = new Process { UnitPoints = DefauleUnitPointsData(), BonusUnitPoints = [] };

        // A null PointInfo or Processes returns the default unit points and an empty bonus array.
        var processes = data.PointInfo?.Processes;
        if (processes is not null)
        {
            List<BonusUnitPoints> bonusUnitPoints = [];

            // Matching uses both the round-trip type and the end section number, and all matches
            // are accumulated rather than just the first.
            var firstProcess = processes.Where(x =>
                x.RoundTripType == roundTripType && x.EndSectionNumber == endSectionNumber);
            foreach (var process in firstProcess)
            {
                if (process.UnitPoints is not null)
                {
                    summaryUnit.UnitPoints.Adult += process.UnitPoints.Adult;
                    summaryUnit.UnitPoints.Child += process.UnitPoints.Child;
                }

                if (process.BonusUnitPoints?.Length > 0)
                {
                    bonusUnitPoints.AddRange(process.BonusUnitPoints.DeepCopy<BonusUnitPoints[]>());
                }
            }

            summaryUnit.BonusUnitPoints = bonusUnitPoints.ToArray();
        }

        return summaryUnit;
    }

    /// <summary>
    /// DPA_NADtil_支払情報取得処理
    /// <para>支払リストの引数に入力した契約番号で支払情報(NAD_支払情報リスト)を取得</para>
    /// </summary>
    /// <returns></returns>
    private NADtilPayment GetNADtilPaymentByDtaNadtil(int kiboNo)
    {
        // Throws InvalidOperationException when no payment has this kiboNo.
        return localDataStore.GetDataStore<DtaNadtil>().Payments.First(x => x.KiboNo == kiboNo);
    }

    /// <summary>
    /// 予約情報の取得
    /// </summary>
    private NADtilReservation GetReservationByDtaNadtil(int kiboNo, string ofukuKbn)
    {
        // Both kiboNo and ofukuKbn must match; otherwise First throws.
        return localDataStore.GetDataStore<DtaNadtil>().Reservations
            .First(x => x.KiboNo == kiboNo && x.OfukuKbn == ofukuKbn);
    }

    /// <summary>
    /// 券情報のリストを取得します
    /// </summary>
    private IEnumerable<NADtilTicket> GetTicketListByDtaNadtil(int kiboNo, string ofukuKbn, int rosenNo)
    {
        // If the reservation has a null Tickets collection, null is returned rather than an empty
        // sequence, so callers must check for null.
        var tickets = localDataStore.GetDataStore<DtaNadtil>().Reservations
            .First(x => x.KiboNo == kiboNo && x.OfukuKbn == ofukuKbn).Tickets;
        return tickets?.Where(x => x.RosenNoE == rosenNo);
    }

    #endregion
}
