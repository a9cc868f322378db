/*
 * Works out the fare and point totals for selected seat options on train routes, and builds the
 * discount product area attached to each train route. ShowDiscountProductView visits the train
 * routes whose StrainSkbt is HcTrain and, for those with DiscountAreaFlag, calls
 * CreateWaribikiArea. That method fetches a ticket item through GetExTicketData or its calculate
 * variant, gets the seat list for it, and stores a new Discount on the route. If any route fails,
 * the totals grid, the return-trip label and the bottom buttons are switched off.
 * CalculateTotalWaribikiPrice later adds the checked discount rows to the fees of selected regular
 * slots.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS107;
using Mopups.Services;
using System.Collections.Generic;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107;

/// <summary>
///     EquipmentCommodityPageViewModel
///     *設備等物品持込予約画面ビューモデル
/// </summary>
public partial class EquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
{
    /// <summary>
    /// 合計金額を計算する
    /// </summary>
    /// <param name="rosenList">路線リスト</param>
    /// <returns>合計金額</returns>
    private int CalculateTotalPrice(List<RouteInformationAreaEntity> rosenList)
    {
        // Each route may carry up to six facility objects, each read through its Waku1 to Waku7
        // properties; a null facility adds nothing, and an empty list returns 0.
        int ret = 0;
        rosenList.ToList().ForEach(rosen =>
        {
            // The index builds the property names Waku1 through Waku7, so FacilityInfo must
            // declare exactly these names for the reflection lookup to find them.
            for (var index = 1; index <= 7; index++)
            {
                if (rosen.HazaFacility != null)
                {
                    var waku = (RouteInformationAreaEntity.FacilityInfo.WakuInfo)typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{index}")
                         .GetValue(rosen.HazaFacility);

                    // A slot counts only when it is not marked disabled and the user has selected
                    // it.
                    if (waku != null && waku.KiwakiKbn != Category.Disable.EnumToString() && waku.IsSelected)
                    {
                        // The fee label is cleaned before ToInt, for example "1,200円" becomes
                        // "1200" and adds 1200.
                        ret += waku.TextForFeeLable.Replace("円", string.Empty).Replace(",", string.Empty).ToInt();
                    }
                }

                // The same rule is repeated for the train-desk, Roza, Aza and Free facilities, so
                // a route with several selected slots adds every one of them.
                if (rosen.HazaTrainDeskFacility != null)
                {
                    var waku = (RouteInformationAreaEntity.FacilityInfo.WakuInfo)typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{index}")
                        .GetValue(rosen.HazaTrainDeskFacility);

                    if (waku != null && waku.KiwakiKbn != Category.Disable.EnumToString() && waku.IsSelected)
                    {
                        ret += waku.TextForFeeLable.Replace("円", string.Empty).Replace(",", string.Empty).ToInt();
                    }
                }

                if (rosen.RozaFacility != null)
                {
                    var waku = (RouteInformationAreaEntity.FacilityInfo.WakuInfo)typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{index}")
                        .GetValue(rosen.RozaFacility);

                    if (waku != null && waku.KiwakiKbn != Category.Disable.EnumToString() && waku.IsSelected)
                    {
                        ret += waku.TextForFeeLable.Replace("円", string.Empty).Replace(",", string.Empty).ToInt();
                    }
                }

                if (rosen.RozaTrainDeskFacility != null)
                {
                    var waku = (RouteInformationAreaEntity.FacilityInfo.WakuInfo)typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{index}")
                        .GetValue(rosen.RozaTrainDeskFacility);

                    if (waku != null && waku.KiwakiKbn != Category.Disable.EnumToString() && waku.IsSelected)
                    {
                        ret += waku.TextForFeeLable.Replace("円", string.Empty).Replace(",", string.Empty).ToInt();
                    }
                }

                if (rosen.AzaFacility != null)
                {
                    var waku = (RouteInformationAreaEntity.FacilityInfo.WakuInfo)typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{index}")
                        .GetValue(rosen.AzaFacility);

                    if (waku != null && waku.KiwakiKbn != Category.Disable.EnumToString() && waku.IsSelected)
                    {
                        ret += waku.TextForFeeLable.Replace("円", string.Empty).Replace(",", string.Empty).ToInt();
                    }
                }

                if (rosen.FreeFacility != null)
                {
                    var waku = (RouteInformationAreaEntity.FacilityInfo.WakuInfo)typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{index}")
                        .GetValue(rosen.FreeFacility);

                    if (waku != null && waku.KiwakiKbn != Category.Disable.EnumToString() && waku.IsSelected)
                    {
                        ret += waku.TextForFeeLable.Replace("円", string.Empty).Replace(",", string.Empty).ToInt();
                    }
                }
            }
        });

        return ret;
    }

    /// <summary>
    /// 割引き商品ボタンのチェック
    /// </summary>
    /// <param name="entity">Entity</param>
    /// <param name="funcType">funcType</param>
    private void ShowDiscountProductView(EquipmentCommodityPageEntity entity, int funcType = FUNC_TYPE_NONE)
    {
        // Where is lazy, so trainRoutes is enumerated again at the final check and sees the
        // RosenIsSelected values as they are after CreateWaribikiArea has run.
        var trainRoutes = entity.RouteInformationAreaInfo.Where(x => x.StrainSkbt == eStrainIsHcTrain.HcTrain.EnumToString());
        foreach (var rosenArea in trainRoutes)
        {
            // Because of the short-circuit, CreateWaribikiArea runs only for routes with
            // DiscountAreaFlag; a null result means no ticket or facility was found and an alert
            // has already been pushed.
            if (rosenArea.DiscountAreaFlag && CreateWaribikiArea(entity, rosenArea, funcType) == null)
            {
                entity.IsVisiableGridAmountAndPointScheduled = false;
                entity.IsShowPriceForReturnTripLable = false;
                EnableBottomButton(entity, false);

                // The failing route's discount area is hidden and dropped, and the early return
                // skips the remaining routes and setBottomArea.
                if (rosenArea.Discounts != null)
                {
                    rosenArea.Discounts.IsShowDisCountContent = false;
                    rosenArea.Discounts = null;
                }
                return;
            }
        }

        // setBottomArea runs only when every train route is selected; with no train routes both
        // counts are 0, so it also runs.
        if (trainRoutes.Where(x => x.RosenIsSelected).Count() == trainRoutes.Count())
        {
            setBottomArea(entity);
        }
    }

    /// <summary>
    /// CreateWaribikiArea
    /// </summary>
    /// <param name="entity">Entity</param>
    /// <param name="rosenArea">路線エリア</param>
    /// <param name="funcType">funcType</param>
    /// <returns>割引エリア</returns>
    private RouteInformationAreaEntity? CreateWaribikiArea(EquipmentCommodityPageEntity entity, RouteInformationAreaEntity rosenArea, int funcType)
    {
        ItemsExTicket item;
        // FUNCTION_TYPE_CALCULATE uses the calculate variants of the ticket and vacancy lookups and marks
        // the area with IsShowDisableCalculate. Any other value uses the plain variants.
        if (funcType == FUNCTION_TYPE_CALCULATE)
        {
            item = GetExTicketDataCalculate(entity, rosenArea);
        }
        else
        {
            item = GetExTicketData(entity, rosenArea);
        }

        // Null tells ShowDiscountProductView to clear the totals and buttons.
        if (item == null)
        {
            return null;
        }

        List<VacantSeatDataType> list;
        if (funcType == FUNCTION_TYPE_CALCULATE)
        {
            list = GetVacancySeatInfomationDiscountAreaCalculate(item, entity, rosenArea);
        }
        else
        {
            list = GetVacancySeatInfomationDiscountArea(item, entity, rosenArea);
        }

        RouteInformationAreaEntity.Discount discountEntity = new RouteInformationAreaEntity.Discount();
        // With an empty seat list, the header text is set to "Null" and selection state is left
        // untouched, but the area is still attached and shown below.
        if (list.Count != 0)
        {
            // Only the rows whose VacantSeat is false are kept. Exactly one such row is
            // auto-enabled and checked; zero or several leave the choice to the user and hide the
            // totals.
            VacantSeatDataType[] items = list.Where(x => x.VacantSeat == false).ToArray();
            if (items.Count() == 1)
            {
                if (items[0].VacantSeat == false)
                {
                    items[0].IsCheckedEnabled = true;
                    items[0].CheckFlag = true;
                    // ChoiceOtoKyuKbn is recorded only for the two eRyowari kinds; other kinds
                    // leave the earlier value in place.
                    if (items[0].OtokyuSyoKbn == eRyowari.TheSeatMovesInTheMiddle.EnumToString()
                        || items[0].OtokyuSyoKbn == eRyowari.ComeAlong.EnumToString())
                    {
                        entity.ChoiceOtoKyuKbn = items[0].OtokyuSyoKbn;
                    }

                    // Totals and bottom buttons are enabled only once every train route is
                    // selected, so the last route to resolve turns them on.
                    if (entity.RouteInformationAreaInfo.Where(x => x.RosenIsSelected && x.StrainSkbt == eStrainIsHcTrain.HcTrain.EnumToString()).Count()
                        == entity.RouteInformationAreaInfo.Where(x => x.StrainSkbt == eStrainIsHcTrain.HcTrain.EnumToString()).Count())
                    {
                        entity.IsVisiableGridAmountAndPointScheduled = true;

                        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
                        // The return-trip price label is shown for RoundTrip and
                        // GroundTicketHandling, and is left as it was for any other value.
                        if (dtaScrStt.RoundTripKbn == eRoundTripClassification.RoundTrip.EnumToString() ||
                            dtaScrStt.RoundTripKbn == eRoundTripClassification.GroundTicketHandling.EnumToString())
                        {
                            entity.IsShowPriceForReturnTripLable = true;
                        }
                        EnableBottomButton(entity, true);
                    }
                }
            }
            else
            {
                entity.IsVisiableGridAmountAndPointScheduled = false;
                entity.IsShowPriceForReturnTripLable = false;
                EnableBottomButton(entity, false);
            }

            #region 割引ヘッダーコメント
            // The section text needs at least one latched route. With latched routes 1 (A to B)
            // and 2 (B to C), it shows A and C in LATCH_SECTION_FORMAT.
            var routeInformationAreaEntities = entity.RouteInformationAreaInfo.Where(x => x.LatchFlag)
                .OrderBy(x => x.RosenNo).ToList();

            discountEntity.DepartureToArrivalText = string.Format(LATCH_SECTION_FORMAT
                   , routeInformationAreaEntities.First().DepartEkiName
                   , routeInformationAreaEntities.Last().ArriveEkiName);

            // Only the first row's LatchFlag decides whether the latch header and description are
            // set.
            if (list[0].LatchFlag)
            {
                discountEntity.DiscountHeaderComment = Constant.str_Guidance_DSAJS107_2;
                discountEntity.LatchDescription = Constant.str_Guidance_DSAJS107_3;
            }
            #endregion

            if (funcType == FUNCTION_TYPE_CALCULATE)
            {
                discountEntity.IsShowDisableCalculate = true;
            }
        }
        else
        {
            discountEntity.DepartureToArrivalText = "Null";
        }

        #region 割引エリアコントロール生成
        // The list becomes the binding context, and CalculateWaribikiAreaTotalPrice later sums its
        // rows whose CheckFlag is true.
        discountEntity.ViewDisCountBindingContext = list;
        discountEntity.ViewDisCount = ViewDisCount(list, rosenArea, entity);

        // The same route instance is returned, and a non-null result is what marks success to the
        // caller.
        rosenArea.Discounts = discountEntity;
        rosenArea.Discounts.IsShowDisCountContent = true;
        #endregion

        return rosenArea;
    }

    /// <summary>
    /// Returns (price, points used, points gained). Checked discount rows are always counted, and
    /// regular slot totals are added only if at least one train route is not latched.
    /// </summary>
    private (int, int, int) CalculateTotalWaribikiPrice(List<RouteInformationAreaEntity> rosenArea)
    {
        bool isNormalSeat = rosenArea.Where(item => (item.LatchFlag == false)
        && item.StrainSkbt == eStrainIsHcTrain.HcTrain.EnumToString()).Count() != 0;

        var receiveData = CalculateWaribikiAreaTotalPrice(rosenArea);

        if (isNormalSeat)
        {
            receiveData.Item1 += this.CalculateTotalPrice(rosenArea.ToList());
            receiveData.Item2 += this.CalculateTotalUsePoint(rosenArea.ToList());
            receiveData.Item3 += this.CalculateTotalGetPoint(rosenArea.ToList());
        }

        return receiveData;

    }

    /// <summary>
    /// 合計金額を計算する
    /// </summary>
    /// <param name="rosenList">路線リスト</param>
    /// <returns>合計金額</returns>
    private (int, int, int) CalculateWaribikiAreaTotalPrice(List<RouteInformationAreaEntity> rosenList)
    {
        int retPrice = 0;
        int retUse = 0;
        int retGet = 0;
        rosenList.ToList().ForEach(rosen =>
        {
            // Routes without Discounts or without a binding context are skipped.
            rosen.Discounts?.ViewDisCountBindingContext?.ForEach(viewBind =>
            {
                if (viewBind?.CheckFlag == true)
                {
                    retPrice += viewBind.Price.Replace("円", string.Empty).Replace(",", string.Empty).ToInt();
                    // The points-used text is stripped of its brackets, suffix and commas, so
                    // "(1,500pt利用)" becomes 1500.
                    retUse += viewBind.UsePoint.Replace("pt利用)", string.Empty).Replace("(", string.Empty).Replace(",", string.Empty).ToInt();
                    // GetPoint is already numeric and is added as it is.
                    retGet += viewBind.GetPoint;
                }
            });
        });
        return (retPrice, retUse, retGet);
    }

    /// <summary>
    /// 路線情報の割引商品リンクの設定処理(券類取得処理)
    /// 途中下車・呼出乗車じゃない
    /// </summary>
    private ItemsExTicket GetExTicketData(EquipmentCommodityPageEntity aEntity, RouteInformationAreaEntity rosenArea)
    {
        #region get routeEntity
        // entityJ is the train route numbered one below rosenArea and entityK is rosenArea's own
        // train route; the code expects both to exist, since their RosenNo and station codes are
        // read below.
        var entityJ = aEntity.RouteInformationAreaInfo.Where(item => item.RosenNo == rosenArea.RosenNo - 1
        && item.StrainSkbt == eStrainIsHcTrain.HcTrain.EnumToString()).FirstOrDefault();

        var entityK = aEntity.RouteInformationAreaInfo.Where(item => item.RosenNo == rosenArea.RosenNo
        && item.StrainSkbt == eStrainIsHcTrain.HcTrain.EnumToString()).FirstOrDefault();

        // The two results are matched against SeSyubetu1 and SeSyubetu2 when the facilities are
        // filtered.
        string shubetuFirst = GetWakuCollection(entityJ);
        string shubetuSecond = GetWakuCollection(entityK);
        #endregion

        // The ticket must match both route numbers and the station codes; the first match wins.
        var item = localDataStore.GetDataStore<DtaItems>().DeepCopy().ExTickets
           .Where(data => data.RosenB == entityJ.RosenNo &&
                          data.RosennE == entityK.RosenNo &&
                          data.JEkico == entityJ.JCode &&
                          data.KEkiCd == entityK.KCode)
           .FirstOrDefault();

        // When no ticket matches, alert comment 018040 is pushed without awaiting it, and null is
        // returned.
        if (item == null)
        {
            var noTicketCell = new PopUpAlertDlog(null,
                localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018040"),
                "OK", null, ShowSystemAlertDialog);
            _ = MopupService.Instance.PushAsync(noTicketCell);
            return null;
        }

        ItemsExTicket itemCopy = item.DeepCopy();
        // First set: price-discount facilities for both seat classes whose RyoKiwariKbn is in
        // inKiwari.
        itemCopy.ExFacilities = item.ExFacilities
            .Where(data => data.SeSyubetu1 == shubetuFirst &&
                           data.SeSyubetu2 == shubetuSecond &&
                           data.RyoWbSbt == PRICE_DISCOUNT_TYPE &&
                           inKiwari.Contains(data.RyoKiwariKbn)).ToArray();

        // Second set: planned-product facilities with a code in inKikaku and no RyoKiwariKbn.
        // Every row has the same SeSyubetu1, so the sort leaves their order as it was.
        var kikakuFacilities = item.ExFacilities.Where(item => inKikaku.Contains(item.RyoKikakuCd) &&
                                                           item.SeSyubetu1 == shubetuFirst &&
                                                           item.SeSyubetu2 == shubetuSecond &&
                                                           item.RyoWbSbt == PRICE_DISCOUNT_TYPE &&
                                                           item.RyoKiwariKbn == null).OrderBy(item => item.SeSyubetu1);

        // The merged array lists the inKiwari rows first, then the planned-product rows.
        var mergedFacilities = itemCopy.ExFacilities.ToList();
        mergedFacilities.AddRange(kikakuFacilities);
        item.ExFacilities = mergedFacilities.ToArray();

        List<ItemsExFacility> newList = new List<ItemsExFacility>();
        foreach (var entityItem in item.ExFacilities)
        {
            // AddPayment rows are kept only when the search has no children (Child null or 0) and
            // their OtokyuSyoKbn is in _shubetuCollection; all other rows are kept.
            if (entityItem.RyoKiwariKbn == Category.AddPayment.EnumToString())
            {
                if (localDataStore.GetDataStore<DtaPHCond>().Child == null || localDataStore.GetDataStore<DtaPHCond>().Child == 0)
                {
                    if (_shubetuCollection.Contains(entityItem.OtokyuSyoKbn))
                    {
                        newList.Add(entityItem);
                    }
                }
            }
            else
            {
                newList.Add(entityItem);
            }
        }

        item.ExFacilities = newList.ToArray();

        // If filtering leaves no facilities, the same 018040 alert is shown and null is returned,
        // exactly as when no ticket is found.
        if (item.ExFacilities.Count() == 0)
        {
            var noFacilityPopup = new PopUpAlertDlog(null,
                localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018040"),
                "OK", null, ShowSystemAlertDialog);
            _ = MopupService.Instance.PushAsync(noFacilityPopup);
            return null;
        }
        return item;
    }
}
