/*
 * Builds the fee and point breakdown rows and the payment-area point figures for the subscription
 * confirmation screen, with one builder for each kind of application: night pickup, boarding point
 * or service change, quick reservation, seat change, same-day card applications, settlement,
 * refund and early reservations. The Create...DetailList methods read totals from the local data
 * stores and pass them to AddDetailEntityData. That method drops entries with no positive value
 * and adds adult and child rows through CreateIndividualDetailEntity. GetDetailTitle then picks
 * the section heading from the kinds of rows present. The Set...PaymentAreaData methods fill
 * maximum, base and bonus points, refund breakdowns and guidance text on a
 * ConfirmSubscriptionEntity. Some of them read TotalPoint, AdultCnt or ChildCnt, which must
 * already be set on that entity.
 */
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime;
using System.Transactions;
using ZALTETOR.SPApp.MOBILE.Common;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// 申し込み内容確認画面のViewModelクラス
    /// </summary>
    public partial class ConfirmSubscriptionPageViewModel : BusinessCommon.Model.BusinessViewModel
    {
        #region 料金等内訳欄の設定メソッド

        /// <summary>
        /// [夜行受け取り] 料金等内訳欄
        /// </summary>
        /// <param name="exTicket"></param>
        private ObservableCollection<DetailEntity> CreateNightReceptionDetailList(RSRuteExTicket exTicket, string ofukuKbn, int rosenNo, int adultCnt, int childCnt)
        {
            // Holds one amount row and, unless a point error is flagged, one row per bonus entry;
            // ofukuKbn and rosenNo are passed to each summary lookup to choose which results are
            // totalled.
            var detailList = new ObservableCollection<DetailEntity>();

            // ビジネスロジック：中間テーブル「RefTotalRyokin」から料金合計を取得する
            var refTotalRyokin = GetSummaryRyokinByDtaRNRslt(ofukuKbn, rosenNo);
            // ビジネスロジック：中間テーブル「RefTotalUnchin」から運賃合計を取得する
            var refTotalUnchin = GetSummaryTicketByDtaRNRslt(ofukuKbn, rosenNo);
            // ビジネスロジック：中間テーブル「local.DtaRLInfo.Process配列[]」から基礎ポイントと上乗せポイントを取得する
            var process = GetSummaryProcessByDtaRLInfo(ofukuKbn, rosenNo);
            var unitPoints = process.UnitPoints;

            // 料金・ポイントデータを計算し、戻り値リストに格納
            bool pointErrorFlg = GetPointErrorFlgByDtaRLInfo();
            // The adult unit price is the fare total plus the charge total, passed to CalcDivision
            // with the adult count. The acquisition point is the unit point times the head count,
            // e.g. a unit point of 30 with two adults puts 60 on the adult row.
            AddDetailEntityData(detailList, DetailType.Amount, CalcDivision(refTotalUnchin.AdultRefTotalUnchin + refTotalRyokin.AdultRefTotalRyokin, adultCnt),
                CalcDivision(refTotalUnchin.ChildRefTotalUnchin + refTotalRyokin.ChildRefTotalRyokin, childCnt), adultCnt, childCnt,
                exTicket.KiwariWamei, pointErrorFlg, unitPoints.Adult * adultCnt, unitPoints.Child * childCnt);
            // Bonus rows are built only when no point error is flagged, so the flag passed inside
            // this block is always false. Null bonus values count as 0, and a bonus entry with
            // both values at 0 is dropped by AddDetailEntityData.
            if (!pointErrorFlg)
            {
                // ボーナスポイント
                foreach (var bonusUnitPoint in process.BonusUnitPoints)
                {
                    AddDetailEntityData(detailList, DetailType.BonusPoint, bonusUnitPoint.Adult ?? 0, bonusUnitPoint.Child ?? 0, adultCnt, childCnt,
                        bonusUnitPoint.BonusPointsName, pointErrorFlg, null, null);
                }
            }

            return detailList;
        }

        /// <summary>
        /// [のりば・便名変更] 料金等内訳欄
        /// </summary>
        private ObservableCollection<DetailEntity> CreateRideChangeDatetimeDetailList(RSRuteExTicket exTicket, string ofukuKbn, int rosenNo, int adultCnt, int childCnt)
        {
            // Builds the same breakdown as a normal application, with every argument passed
            // through unchanged.
            return CreateNormalEntryDetailList(exTicket, ofukuKbn, rosenNo, adultCnt, childCnt);
        }

        /// <summary>
        /// [OROのりば・便名変更（払戻のみ）] 料金等内訳欄
        /// </summary>
        private ObservableCollection<DetailEntity> CreateOroRideChangeDatetimeFukuroOnlyDetailList(IEnumerable<NADtilSection> sectionList, string ofukuKbn, int adultCnt, int childCnt)
        {
            // The refund-only case reuses the refund breakdown, so the list may also carry a
            // used-points row; kiboNo keeps its default of 0.
            return CreateRefundDetailList(sectionList, ofukuKbn, adultCnt, childCnt);
        }

        /// <summary>
        /// [付帯のりば・便名変更（払戻のみ）] 料金等内訳欄
        /// </summary>
        private ObservableCollection<DetailEntity> CreateFukuroRideChangeDatetimeFukuroOnlyDetailList(RSRuteExTicket exTicket, string ofukuKbn, int rosenNo, int adultCnt, int childCnt)
        {
            // Same as a normal application; all arguments are passed through.
            return CreateNormalEntryDetailList(exTicket, ofukuKbn, rosenNo, adultCnt, childCnt);
        }

        /// <summary>
        /// [クイック予約] 料金等内訳欄
        /// </summary>
        private ObservableCollection<DetailEntity> CreateQuickReservationDetailList(RouteInfo routeInfo, int adultCnt, int childCnt)
        {
            // The route number comes from the first section and the discount name from the first
            // ExTicket, so routeInfo must hold at least one of each, because First throws on an
            // empty sequence.
            var detailList = new ObservableCollection<DetailEntity>();

            // ビジネスロジック：中間テーブル「RSRslt」（料金）から料金合計を取得する
            var rsRsltRyokin = GetSummaryRyokinByDtaRSRslt(routeInfo.OfukuKbn, routeInfo.Sections.First().RosenNo);
            // ビジネスロジック：中間テーブル「RSRslt」（運賃）から運賃合計を取得する
            var unchin = GetSummaryUnchinByDtaRSRslt(routeInfo.OfukuKbn, routeInfo.Sections.First().RosenNo);
            // ビジネスロジック：「local.DtaRLInfo.PointInfo.Processes[]」から基礎ポイントと上乗せポイントを取得する
            var process = localDataStore.GetDataStore<DtaRLInfo>().PointInfo?.Processes?.FirstOrDefault();
            // If PointInfo, Processes or the first process is missing, DefauleUnitPointsData is
            // used instead, so the amount row can still be built.
            var unitPoints = process?.UnitPoints ?? DefauleUnitPointsData();
            bool pointErrorFlg = GetPointErrorFlgByDtaRLInfo();

            // 料金・ポイントデータを計算し、戻り値リストに格納
            AddDetailEntityData(detailList, DetailType.Amount, CalcDivision(unchin.AdultUnchin + rsRsltRyokin.AdultRyokin, adultCnt),
                CalcDivision(unchin.ChildUnchin + rsRsltRyokin.ChildRyokin, childCnt), adultCnt, childCnt, routeInfo.ExTickets.First().KiwariWamei, pointErrorFlg,
                unitPoints.Adult * adultCnt, unitPoints.Child * childCnt);
            // Unlike the night reception list, bonus rows here do not depend on the point error
            // flag. They are skipped only when there is no process or no bonus list, and the flag
            // is carried into each row instead.
            if (process?.BonusUnitPoints != null)
            {
                // ボーナスポイント
                foreach (var bonusUnitPoint in process.BonusUnitPoints)
                {
                    AddDetailEntityData(detailList, DetailType.BonusPoint, bonusUnitPoint.Adult ?? 0, bonusUnitPoint.Child ?? 0, adultCnt, childCnt,
                        bonusUnitPoint.BonusPointsName, pointErrorFlg, null, null);
                }
            }
            return detailList;
        }

        /// <summary>
        /// [座席変更] 料金等内訳欄
        /// </summary>
        private ObservableCollection<DetailEntity> CreateRideChangeSeatQuickDetailList(IEnumerable<NADtilSection> sectionList, string ofukuKbn, int adultCnt, int childCnt)
        {
            // Seat change uses the same-day card breakdown with kiboNo 0.
            return CreateCreditAdvanceReceptionDetailList(sectionList, 0, ofukuKbn, adultCnt, childCnt);
        }

        /// <summary>指定交通機関当日申込み（代表者クレジットカード）</summary>
        private ObservableCollection<DetailEntity> CreateCreditAdvanceReceptionDetailList(IEnumerable<NADtilSection> sectionList, int kiboNo, string ofukuKbn, int adultCnt, int childCnt)
        {
            // Sums section prices and points into one amount row, adds the prices of tickets
            // marked JoryoIttaiFlg, then appends bonus rows per section unless DtaNadtil reports a
            // point error.
            var detailList = new ObservableCollection<DetailEntity>();
            var pointErrorFlg = GetPointErrorFlgByDtaNadtil();
            var summaryValues = GetSummaryAmountDataByNADtilSection(sectionList);
            // Accumulates the prices of tickets marked JoryoIttaiFlg; starting at 0 means that
            // with no marked tickets the summed section price is left unchanged.
            NADtilRyokin ticketPrice = new NADtilRyokin()
            {
                AdultKin = 0,
                ChildKin = 0
            };
            // The ticket lookup uses the largest RosenNo among the sections; Max throws on an
            // empty sequence, so sectionList must not be empty.
            var tickets = GetTicketListByDtaNadtil(kiboNo, ofukuKbn, sectionList.Max(x => x.RosenNo));

            // A null ticket list adds nothing because of the null-conditional call, and tickets
            // without JoryoIttaiFlg are not counted.
            tickets?.ToList().ForEach(x =>
            {
                if (x.JoryoIttaiFlg)
                {
                    ticketPrice.AdultKin += x.Price.AdultKin;
                    ticketPrice.ChildKin += x.Price.ChildKin;
                }
            });

            // Example: adult section prices of 3000 and 2000 plus one marked ticket at 500 give an
            // adult unit price of 5500. The acquisition points are the summed section points and
            // are not multiplied by head count here.
            AddDetailEntityData(detailList, DetailType.Amount, summaryValues.Item1.AdultKin + ticketPrice.AdultKin, summaryValues.Item1.ChildKin + ticketPrice.ChildKin, adultCnt, childCnt,
                summaryValues.Item3, pointErrorFlg, summaryValues.Item2.GetpAdult, summaryValues.Item2.GetpChild);

            // ボーナスポイント
            foreach (var section in sectionList)
            {
                // Bonus points are looked up per section by its PnrNo, with the same kiboNo and
                // ofukuKbn used for the tickets.
                var bonusPoints = GetBonusPointListByDtaNadtil(kiboNo, ofukuKbn, section.PnrNo);
                if (bonusPoints == null)
                {
                    // A section with no bonus list contributes no rows, and the loop moves on to
                    // the next section.
                    continue;
                }
                // With a point error no bonus rows are added at all, so the flag passed below is
                // always false.
                if (!pointErrorFlg)
                {
                    foreach (var bonusPoint in bonusPoints)
                    {
                        AddDetailEntityData(detailList, DetailType.BonusPoint, bonusPoint.AdbPoint, bonusPoint.ChbPoint, adultCnt, childCnt, bonusPoint.BpMei, pointErrorFlg);
                    }
                }
            }
            return detailList;
        }

        /// <summary>指定交通機関当日申込み(チケットレス）（代表者クレジットカード）</summary>
        private ObservableCollection<DetailEntity> CreateCreditAdvanceTicketlessDetailList(IEnumerable<NADtilSection> sectionList, int adultCnt, int childCnt)
        {
            // The ticketless variant has only the summed amount row, with no marked ticket prices
            // and no bonus rows.
            var detailList = new ObservableCollection<DetailEntity>();
            var pointErrorFlg = GetPointErrorFlgByDtaNadtil();
            var summaryValues = GetSummaryAmountDataByNADtilSection(sectionList);

            AddDetailEntityData(detailList, DetailType.Amount, summaryValues.Item1.AdultKin, summaryValues.Item1.ChildKin, adultCnt, childCnt,
                summaryValues.Item3, pointErrorFlg, summaryValues.Item2.GetpAdult, summaryValues.Item2.GetpChild);
            return detailList;
        }

        /// <summary>夜行受け取り（代表者クレジットカード）</summary>
        private ObservableCollection<DetailEntity> CreateCreditNightReceptionDetailList(IEnumerable<NADtilSection> sectionList, string ofukuKbn, int adultCnt, int childCnt)
        {
            // Night reception paid by card uses the same-day card breakdown with kiboNo 0.
            return CreateCreditAdvanceReceptionDetailList(sectionList, 0, ofukuKbn, adultCnt, childCnt);
        }

        /// <summary>代表者クレジットカード決済</summary>
        private ObservableCollection<DetailEntity> CreateliquidationDetailList(IEnumerable<NADtilSection> sectionList, string ofukuKbn, int adultCnt, int childCnt)
        {
            // Settlement takes kiboNo from the DtaNadtil store instead of using a fixed value.
            return CreateCreditAdvanceReceptionDetailList(sectionList, localDataStore.GetDataStore<DtaNadtil>().KiboNo, ofukuKbn, adultCnt, childCnt);
        }

        /// <summary>払戻 </summary>
        private ObservableCollection<DetailEntity> CreateRefundDetailList(IEnumerable<NADtilSection> sectionList, string ofukuKbn, int adultCnt, int childCnt, int kiboNo = 0)
        {
            // Starts from the same-day card breakdown and then appends a used-points row to the
            // same list.
            var detailList = CreateCreditAdvanceReceptionDetailList(sectionList, kiboNo, ofukuKbn, adultCnt, childCnt);
            // Example: sections with RiyouPoint 100 and 50 give 150, which becomes the unit value
            // of both the adult and the child used-points row. A total of 0 adds no row, because
            // AddDetailEntityData skips entries with no positive value.
            int sumRiyouPoints = sectionList.Sum(x => x.RiyouPoint);
            //払戻元流用判定
            if (localDataStore.GetDataStore<DtaNadtil>().YkmSystemId == "13")
            {
                // Only when YkmSystemId equals "13" does the used-points row carry the first
                // section's discount name; otherwise the name is empty.
                AddDetailEntityData(detailList, DetailType.UsePoint, sumRiyouPoints, sumRiyouPoints, adultCnt, childCnt, sectionList.First().WbSbt);
            }
            else
            {
                AddDetailEntityData(detailList, DetailType.UsePoint, sumRiyouPoints, sumRiyouPoints, adultCnt, childCnt, "");
            }
            return detailList;
        }

        /// <summary>
        /// Section型からDetailEntity用の「料金ポイント」を取得する
        /// </summary>
        /// <param name="sectionList">区間情報</param>
        /// <returns>「料金合計」「取得ポイント」「割引名」</returns>
        /// <remarks>当日受付、当日ｵﾅﾗｲﾝ(予定)</remarks>
        private (NADtilRyokin, NADtilGetPoint, string) GetSummaryAmountDataByNADtilSection(IEnumerable<NADtilSection> sectionList)
        {
            //当日受付、当日ｵﾅﾗｲﾝ(予定)は金額の合算を行い表示する
            var totalRyokin = new NADtilRyokin()
            {
                AdultKin = 0,
                ChildKin = 0
            };
            //当日受付、当日ｵﾅﾗｲﾝ(予定)は獲得ポイントの合算を行い表示する
            var totalGetPoint = new NADtilGetPoint()
            {
                GetpAdult = 0,
                GetpChild = 0
            };

            // Prices and acquisition points of every section are added together, e.g. adult prices
            // of 1500 and 800 give 2300.
            foreach (var item in sectionList)
            {
                totalRyokin.AdultKin += item.Price.AdultKin;
                totalRyokin.ChildKin += item.Price.ChildKin;
                totalGetPoint.GetpAdult += item.GetPoint.GetpAdult;
                totalGetPoint.GetpChild += item.GetPoint.GetpChild;
            }

            // The discount name is taken from the first section only, so an empty sectionList
            // throws here.
            return (totalRyokin, totalGetPoint, sectionList.First().WbSbt);
        }
        #endregion

        #region AddDetailEntityData
        /// <summary>
        /// DetailEntityデータを戻り値リストに格納
        /// </summary>
        /// <param name="detailList">格納リスト</param>
        /// <param name="detailType">設定対象</param>
        /// <param name="adultUnitPrice">大人単価</param>
        /// <param name="childUnitPrice">子供単価</param>
        /// <param name="adultCnt">大人人数</param>
        /// <param name="childCnt">子供人数</param>
        /// <param name="discountName">割引名</param>
        private void AddDetailEntityData(ObservableCollection<DetailEntity> detailList, DetailType detailType, int adultUnitPrice, int childUnitPrice, int adultCnt, int childCnt,
            string discountName = "", bool pointErrorFlg = false, int? adultFuyoPoint = null, int? childFuyoPoint = null)
        {
            // An entry is added only when at least one unit value is positive; if both are 0 or
            // below, nothing is appended.
            if (adultUnitPrice > 0 || childUnitPrice > 0)
            {
                var detailEntity = new DetailEntity();
                //料金・ポイント
                detailEntity.DetailType = detailType;
                //割引名
                detailEntity.DiscountName = discountName;
                //内訳一覧
                detailEntity.IndividualDetailList = new ObservableCollection<IndividualDetailEntity>();
                // A person row exists only for a positive head count, so an entry can hold an
                // adult row, a child row or both; "1" marks the adult row and "2" the child row.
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
        }

        /// <summary>
        /// IndividualDetailEntityデータを生成
        /// </summary>
        /// <param name="detailType">料金・ポイント</param>
        /// <param name="jininKbn">人員区分</param>
        /// <param name="cnt">人数</param>
        /// <param name="unitPrice">単価</param>
        private IndividualDetailEntity CreateIndividualDetailEntity(DetailType detailType, string jininKbn, int cnt, int unitPrice, bool pointErrorFlg = false, int? fuyoPoint = null)
        {
            // Head count and quantity are both cnt, and Total is unit price times quantity, e.g.
            // 1200 × 2 = 2400. The unit is yen for amounts and UNIT_POINT for every other row
            // kind.
            var individualDetailEntity = new IndividualDetailEntity();
            //人員区分
            individualDetailEntity.JininKbn = jininKbn;
            //人数
            individualDetailEntity.Count = cnt;
            //単価
            individualDetailEntity.UnitPrice = unitPrice;
            //単位
            individualDetailEntity.Unit = detailType == DetailType.Amount ? "円" : UNIT_POINT;
            //数量
            individualDetailEntity.Quarntity = cnt;
            //小計
            individualDetailEntity.Total = individualDetailEntity.UnitPrice * individualDetailEntity.Quarntity;
            //付帯ポイントエラー
            individualDetailEntity.PointErrorFlg = pointErrorFlg;
            // AcquisitionPoint is the caller's total for this person class and stays null for
            // bonus and used-points rows, which pass no value.
            individualDetailEntity.AcquisitionPoint = fuyoPoint;

            return individualDetailEntity;
        }
        #endregion

        #region 内訳欄タイトルの判定メソッド

        /// <summary>
        /// 内訳欄タイトルの判定
        /// </summary>
        /// <param name="detailList">内訳欄のリスト</param>
        /// <returns></returns>
        private string GetDetailTitle(ObservableCollection<DetailEntity> detailList)
        {
            string detailTitle = string.Empty;
            // A null or empty list yields an empty title.
            if ((detailList?.Count ?? 0) == 0) return detailTitle;
            // Amount rows together with any bonus or used-points row give the combined title;
            // amount rows alone give the amount title; a list holding only point rows gives the
            // point title.
            if (detailList.Any(x => x.DetailType == DetailType.Amount)
                && detailList.Any(x => x.DetailType == DetailType.BonusPoint || x.DetailType == DetailType.UsePoint))
            {
                // 料金・ポイント内訳
                detailTitle = DETAIL_TITLE_AMOUNT_AND_POINT;
            }
            else if (detailList.Any(x => x.DetailType == DetailType.Amount))
            {
                // 料金内訳
                detailTitle = DETAIL_TITLE_AMOUNT_ONLY;
            }
            else
            {
                // ポイント内訳
                detailTitle = DETAIL_TITLE_POINT_ONLY;
            }
            return detailTitle;
        }
        #endregion

        #region localStroge取得単一メソッド
        /// <summary>
        /// 「付帯ポイントエラーフラグ」を「local.DtaRLInfo.FuyoPointErrFlg」から取得する場合、
        /// フラグが立っていれば(=true) 付帯ポイントエラー が発生しているため、trueを返す。
        /// </summary>
        /// <returns></returns>
        private bool GetPointErrorFlgByDtaRLInfo()
        {
            // A null FuyoPointErrFlg counts as no error.
            return localDataStore.GetDataStore<DtaRLInfo>().PointInfo.FuyoPointErrFlg ?? false;
        }

        /// <summary>
        /// 「付帯ポイントエラーフラグ」を「local.DtaRLInfo.FuyoPointErrFlg」から取得する場合、
        /// フラグが立っていれば(=true) 付帯ポイントエラー が発生しているため、trueを返す。
        /// </summary>
        private bool GetPointErrorFlgByDtaRLInfo(int desiredOrder)
        {
            // Same rule as the overload above, but the flag comes from the result that
            // GetRaRsltInfoByDtaRARCon returns for desiredOrder.
            return GetRaRsltInfoByDtaRARCon(desiredOrder).PointInfo.FuyoPointErrFlg ?? false;
        }

        /// <summary>
        /// 「付帯ポイントエラー」を「local.DtaRSRute.GetPError」から取得する場合、
        /// フラグが[ 1 ]であれば、付帯ポイントエラー が発生しているため、trueを返す。
        /// </summary>
        /// <returns>付帯ポイントエラー判定</returns>
        private bool GetPointErrorFlgByDtaRSRute()
        {
            // Reads the flag from the first ExTicket only; any value other than "1" counts as no
            // error.
            return GetFirstExTicketByDtaRSRute().GetPerror == "1";
        }

        /// <summary>「付帯ポイントエラー」を「local.DtaNadtil.PointSyutokuJyoutai」から取得する場合、 フラグが[ 2:エラー ]であれば、付帯ポイントエラー が発生しているため、trueを返す。</summary>
        /// <returns>付帯ポイントエラー判定</returns>
        private bool GetPointErrorFlgByDtaNadtil()
        {
            // Any value other than "2", including null, counts as no error.
            return localDataStore.GetDataStore<DtaNadtil>().PointSyutokuJyoutai == "2";
        }
        #endregion

        #region 申込内容確認・・・の設定メソッド

        /// <summary>
        /// [通常申込] 変更ないため、変更メソッドはない
        /// </summary>
        private void SetNormalEntryPaymentAreaData(ConfirmSubscriptionEntity confirmEntity)
        {
            // The point figures are set first. TotalPoint is not assigned by any method here, so
            // it must already hold its value when the visibility line runs.
            SetPaymentPointDataByDtaRLInfo(confirmEntity);

            // 合計のポイント付与不可、あるいは 合計ポイントが「0」pt場合は、ポイント項目に表示しない
            confirmEntity.IsVisibleUsePonit = GetUsePonitVisible() || confirmEntity.TotalPoint != 0;
        }

        /// <summary>
        /// Free tickets set no point figures; the point item is shown when GetUsePonitVisible
        /// returns true or when TotalPoint is non-zero.
        /// </summary>
        private void SetFreeTicketPaymentAreaData(ConfirmSubscriptionEntity confirmEntity)
        {
            // 合計のポイント付与不可、あるいは 合計ポイントが「0」pt場合は、ポイント項目に表示しない
            confirmEntity.IsVisibleUsePonit = GetUsePonitVisible() || confirmEntity.TotalPoint != 0;
        }

        /// <summary>
        /// [指定交通機関当日申込み（代表者クレジットカード）] 
        /// </summary>
        /// <param name="confirmEntity"></param>
        /// <param name="desiredOrder"></param>
        private void SetAdvanceReceptionPaymentAreaData(ConfirmSubscriptionEntity confirmEntity, int desiredOrder)
        {
            // Maximum, base and bonus points all come from the DtaRARCon result chosen by
            // desiredOrder.
            SetPaymentPointByDtaRARCon(confirmEntity, desiredOrder);
        }

        /// <summary>
        /// [指定交通機関当日申込み(チケットレス）（代表者クレジットカード）] 
        /// </summary>
        private void SetAdvanceTicketlessPaymentAreaData(ConfirmSubscriptionEntity confirmEntity)
        {
            // Only MaxAcquisitionEstimatePoint is set from the ExTicket; base and bonus points are
            // left unchanged, and the guidance text is set afterwards.
            SetPaymentPointDataByDtaRSRute(confirmEntity);
            confirmEntity.GuidanceWord = GetGuidanceWord();
        }

        /// <summary>
        ///夜行受け取り変更
        /// </summary>
        private void SetNightReceptionPaymentAreaData(ConfirmSubscriptionEntity confirmEntity)
        {
            SetPaymentPointDataByDtaRLInfo(confirmEntity);
        }

        /// <summary>
        ///のりば・便名変更
        /// </summary>
        private void SetRideChangeDatetimePaymentAreaData(ConfirmSubscriptionEntity confirmEntity)
        {
            // Runs in this order: payment data from before the change, then the new point figures,
            // then the used points from before the change.
            SetRideChangeDatetimeBeforePaymentDataByDtaNadtil(confirmEntity);
            SetPaymentPointDataByDtaRLInfo(confirmEntity);
            SetBeforeUsePointDataByDtaNadtil(confirmEntity);
        }

        /// <summary>
        ///のりば・便名変更（払戻のみ）
        /// </summary>
        private void SetRideChangeDatetimeFukuroOnlyPaymentAreaData(ConfirmSubscriptionEntity confirmEntity)
        {
            SetRideChangeDatetimeBeforePaymentDataByDtaNadtil(confirmEntity);
            // After the point figures are set, the point item's visibility depends only on
            // TotalPoint being non-zero; GetUsePonitVisible is not consulted here.
            SetPaymentPointDataByDtaRLInfo(confirmEntity);

            // 合計ポイントを取得し、ポイント項目の表示可否を判定する
            confirmEntity.IsVisibleUsePonit = confirmEntity.TotalPoint != 0;
        }

        /// <summary>
        ///クイック予約
        /// </summary>
        private void SetQuickReservationPaymentAreaData(ConfirmSubscriptionEntity confirmEntity)
        {
            SetPaymentPointDataByDtaRLInfo(confirmEntity);
        }

        /// <summary>
        ///座席変更
        /// </summary>
        private void SetRideChangeSeatPaymentAreaData(ConfirmSubscriptionEntity confirmEntity)
        {
            // The payment data from before the change is filled first, then the totals and the
            // point figures.
            SetRideChangeSeatBeforePaymentDataByDtaNadtil(confirmEntity);
            //※遷移元チェック、DtaNadtil.KihoNo=0:指定日以降の座席変更
            SetCreditAdvanceReceptionTotalAreaData(confirmEntity, 0);
            SetPaymentPointDataByDtaNadtil(confirmEntity, 0);
        }

        /// <summary>
        /// [指定交通機関当日申込み（代表者クレジットカード）] 
        /// </summary>
        /// <param name="confirmEntity"></param>
        private void SetCreditAdvanceReceptionPaymentAreaData(ConfirmSubscriptionEntity confirmEntity, int kiboNo)
        {
            // Point figures come from DtaNadtil for the given kiboNo.
            SetPaymentPointDataByDtaNadtil(confirmEntity, kiboNo);
        }

        /// <summary>
        /// [指定交通機関当日申込み(チケットレス）（代表者クレジットカード）] 
        /// </summary>
        private void SetCreditAdvanceTicketlessPaymentAreaData(ConfirmSubscriptionEntity confirmEntity)
        {
            // The ticketless case passes a fixed kiboNo of 1.
            SetPaymentPointDataByDtaNadtil(confirmEntity, 1);
            //  指定した列車を含む利用区間の「ticketInfo[配列後方].resaInfo[配列最小].utilYmd」の「先頭(配列前方)から8文字目まで」を「案内文」に格納する
            string tYmd = localDataStore.GetDataStore<DtaTAMilt>().Reservations.Min(x => x.DateTimeOfUse).Substring(0, 8);
            confirmEntity.GuidanceWord = GetGuidanceWord();
        }
        /// <summary>
        /// [夜行受け取り（代表者クレジットカード）] 
        /// </summary>
        private void SetCreditNightReceptionPaymentAreaData(ConfirmSubscriptionEntity confirmEntity)
        {
            // Night reception paid by card passes kiboNo 0.
            SetPaymentPointDataByDtaNadtil(confirmEntity, 0);
        }

        /// <summary>
        /// [代表者クレジットカード決済]
        /// </summary>
        private void SetliquidationPaymentAreaData(ConfirmSubscriptionEntity confirmEntity)
        {
            // Uses the same KiboNo from DtaNadtil as CreateliquidationDetailList, so the points
            // match the breakdown rows.
            SetPaymentPointDataByDtaNadtil(confirmEntity, localDataStore.GetDataStore<DtaNadtil>().KiboNo);
        }

        /// <summary>
        /// [払戻]
        /// </summary>
        private void SetRefundPaymentAreaData(ConfirmSubscriptionEntity confirmEntity)
        {
            // The refund result store supplies the partial-refund flag and the two money totals.
            var dtaRfrslt = localDataStore.GetDataStore<DtaRfrslt>();

            // 一部払戻フラグ
            confirmEntity.IsPartRefund = dtaRfrslt.IchibuharaiFlg == "1";

            #region 払戻金額内訳欄

            // Each breakdown list is replaced with a new collection, so rows from an earlier call
            // do not remain.
            confirmEntity.RefundAmountDetailList = new ObservableCollection<RefundDetailedEntity>();

            // 大人
            foreach (var item in CreateRefundDetailedEntityList("1", "1"))
            {
                confirmEntity.RefundAmountDetailList.Add(item);
            }

            // 子供
            foreach (var item in CreateRefundDetailedEntityList("2", "2"))
            {
                confirmEntity.RefundAmountDetailList.Add(item);
            }

            // 合計払戻金額
            confirmEntity.TotalRefundAmount = dtaRfrslt.TotalGaku.TotalModoshi;

            #endregion

            #region 払戻手数料内訳欄

            // Fee rows use the same person codes as the amount rows, "1" for adult and "2" for
            // child; the first argument differs so that fee rows are selected.
            confirmEntity.RefundTesuryoDetailList = new ObservableCollection<RefundDetailedEntity>();

            // 大人
            foreach (var item in CreateRefundDetailedEntityList("4", "1"))
            {
                confirmEntity.RefundTesuryoDetailList.Add(item);
            }

            // 子供
            foreach (var item in CreateRefundDetailedEntityList("5", "2"))
            {
                confirmEntity.RefundTesuryoDetailList.Add(item);
            }

            // 合計払戻手数料
            confirmEntity.TotalRefundTesuryo = dtaRfrslt.TotalGaku.TotalTesu;
            #endregion

            #region 払戻ポイント内訳欄

            confirmEntity.RefundPointDetailList = new ObservableCollection<RefundDetailedEntity>();
            // Point rows pass an empty person code, so they are not split into adult and child.
            foreach (var item in CreateRefundDetailedEntityList("7", ""))
            {
                confirmEntity.RefundPointDetailList.Add(item);
            }
            // Point totals are computed from the rows instead of being read from TotalGaku, e.g.
            // rows of 100 × 2 and 50 × 1 give 250.
            confirmEntity.TotalRefundPoint = confirmEntity.RefundPointDetailList.Sum(x => x.Unit * x.PeopleCount);
            #endregion

            #region 払戻手数料ポイント内訳欄

            confirmEntity.RefundTesuryoPointDetailList = new ObservableCollection<RefundDetailedEntity>();
            foreach (var item in CreateRefundDetailedEntityList("8", ""))
            {
                confirmEntity.RefundTesuryoPointDetailList.Add(item);
            }

            // Fee points are totalled the same way, and an empty list gives 0.
            confirmEntity.TotalRefundTesurypPoint = confirmEntity.RefundTesuryoPointDetailList.Sum(x => x.Unit * x.PeopleCount);

            #endregion
        }

        /// <summary>
        /// [早期経由チェック済み指定乗車_空席照会]
        /// </summary>
        private void SetEarlyReservationPaymentAreaData(ConfirmSubscriptionEntity confirmEntity)
        {
            // Maximum, base and bonus points come from DtaSokiRsRst.
            SetPaymentPointDataByDtaSokiRsRst(confirmEntity);
        }

        /// <summary>
        /// [早期経由チェック済み のりば・便名変更（その他の次の交通機関申込 or 予約し直し 呼出）]
        /// </summary>
        private void SetEarlyRideChangeDatetimePaymentAreaData(ConfirmSubscriptionEntity confirmEntity)
        {
            // Payment data from before the change uses the seat change variant, followed by the
            // point figures from DtaSokiRsChgRst.
            SetRideChangeSeatBeforePaymentDataByDtaNadtil(confirmEntity);
            SetPaymentPointDataByDtaSokiRsChgRst(confirmEntity);
        }

        /// <summary>
        /// 甲特効
        /// local.DtaRLInfo.PointInfo.GetPoints基礎ポイント
        /// local.DtaRLInfo.PointInfo.BonusPoints上乗せボイント
        /// </summary>
        private void SetPaymentPointDataByDtaRLInfo(ConfirmSubscriptionEntity confirmEntity)
        {
            var dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();
            // The maximum estimate is base plus bonus, with a null bonus counted as 0, e.g.
            // GetPoints 120 and BonusPoints null give a maximum of 120 and a bonus of 0.
            confirmEntity.MaxAcquisitionEstimatePoint = dtaRLInfo.PointInfo.GetPoints + (dtaRLInfo.PointInfo.BonusPoints ?? 0);
            confirmEntity.BasePoint = dtaRLInfo.PointInfo.GetPoints;
            confirmEntity.BonusPoint = (dtaRLInfo.PointInfo.BonusPoints ?? 0);
        }

        /// <summary>
        /// 甲特効
        /// local.DtaSokiRsRst.PointInfo.TotalfPoint基礎ポイント
        /// local.DtaSokiRsRst.PointInfo.TotalbPoint上乗せボイント
        /// </summary>
        private void SetPaymentPointDataByDtaSokiRsRst(ConfirmSubscriptionEntity confirmEntity)
        {
            var pointInfo = localDataStore.GetDataStore<DtaSokiRsRst>().PointInfo;
            // TotalfPoint is the base and TotalbPoint the bonus, with null counted as 0; the
            // maximum is their sum.
            confirmEntity.MaxAcquisitionEstimatePoint = pointInfo.TotalfPoint + (pointInfo.TotalbPoint ?? 0);
            confirmEntity.BasePoint = pointInfo.TotalfPoint;
            confirmEntity.BonusPoint = (pointInfo.TotalbPoint ?? 0);
        }
        /// <summary>
        /// 甲特効
        /// local.DtaSokiRsChgRst.PointInfo.TotalfPoint基礎ポイント
        /// local.DtaSokiRsChgRst.PointInfo.TotalbPoint上乗せボイント
        /// </summary>
        private void SetPaymentPointDataByDtaSokiRsChgRst(ConfirmSubscriptionEntity confirmEntity)
        {
            var pointInfo = localDataStore.GetDataStore<DtaSokiRsChgRst>().PointInfo;
            // Uses the same computation as above, reading from DtaSokiRsChgRst.
            confirmEntity.MaxAcquisitionEstimatePoint = pointInfo.TotalfPoint + (pointInfo.TotalbPoint ?? 0);
            confirmEntity.BasePoint = pointInfo.TotalfPoint;
            confirmEntity.BonusPoint = (pointInfo.TotalbPoint ?? 0);
        }
        /// <summary>
        /// 甲特効作成・共通
        /// RARsltInfo.PointInfo.GetPoints基礎ポイント
        /// RARsltInfo.PointInfo.BonusPoints上乗せボイント
        /// </summary>
        private void SetPaymentPointByDtaRARCon(ConfirmSubscriptionEntity confirmEntity, int desiredOrder)
        {
            var rARsltInfo = GetRaRsltInfoByDtaRARCon(desiredOrder);
            // Uses the same base-plus-bonus rule, applied to the DtaRARCon result for
            // desiredOrder.
            confirmEntity.MaxAcquisitionEstimatePoint = rARsltInfo.PointInfo.GetPoints + (rARsltInfo.PointInfo.BonusPoints ?? 0);
            confirmEntity.BasePoint = rARsltInfo.PointInfo.GetPoints;
            confirmEntity.BonusPoint = (rARsltInfo.PointInfo.BonusPoints ?? 0);
        }

        /// <summary>
        /// 「ポイント基礎合計」を「local.DtaRSRute.ExTicket.GetPAdult」「local.DtaRSRute.ExTicket.GetPChild」から取得する
        /// 「大人ポイント基礎合計」に 申込人数[大人] を、
        /// 「小人ポイント基礎合計」に 申込人数[小人] を 掛けたものの合計が「ポイント基礎合計」
        /// </summary>
        private void SetPaymentPointDataByDtaRSRute(ConfirmSubscriptionEntity confirmEntity)
        {
            var exTicket = GetFirstExTicketByDtaRSRute();
            // AdultCnt and ChildCnt must already be set on the entity, e.g. 40 points per adult ×
            // 2 plus 20 per child × 1 gives 100.
            confirmEntity.MaxAcquisitionEstimatePoint = (exTicket.GetPAdult * confirmEntity.AdultCnt) + (exTicket.GetPChild * confirmEntity.ChildCnt);
        }
        #endregion
    }
}
