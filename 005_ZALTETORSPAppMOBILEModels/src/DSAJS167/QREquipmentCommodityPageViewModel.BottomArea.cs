/*
 * Decides the state of the proposal screen's bottom area: the order-hope button and labels,
 * whether the bottom buttons are enabled, the discount search areas on each leg, and the total
 * amount and point text. InitEditor sets the first state and EditScreen updates it after a leg is
 * edited. Both count only legs whose StrainSkbt is "1", branch on how many of those legs are
 * latched and selected, and then call ShowDiscountProductView or SetBottomArea.
 * ShowDiscountProductView ends in SetBottomArea once every counted leg is selected. Screen-state
 * flags and ticket prices come from localDataStore and from the class's _qrTicketPriceNum and
 * _qrTicketPriceReturnNum fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167
{
    /// <summary>
    /// 設備/商品提案画面
    /// </summary>
    public partial class QREquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        /// <summary>
        /// ブラウザ起動URLのパラメータ文字列を分割する
        /// </summary>
        /// <returns></returns>
        private List<string> SplitString()
        {
            // BrowserStartupURLSettingを取得する
            var url = ((IEnumerable<UrlSettingDto>)localDataStore.GetDataStore<DtcMdparam>().UrlSettings)
                .Where(x => x.Name == "DSAJS107-IF-BrowserStartup")
                .FirstOrDefault();
            // The keys come only from the Paramter text of the first UrlSettings entry whose Name
            // matches.
            var keys = new List<string>();
            // 与えられた文字列を分割する
            string[] separators = { "={}"};
            // The "?" and "&" signs are removed before splitting, so only the "={}" placeholders
            // separate the keys. For example, "?a={}&b={}" becomes "a={}b={}" and splits into "a",
            // "b" and a trailing empty entry.
            var parts = url.Paramter.Replace("?", "").Replace("&", "").Split(separators, StringSplitOptions.None);
            // StringSplitOptions.None keeps empty entries, so a parameter text that ends in "={}"
            // gives an empty last key.
            keys.AddRange(parts);
            return keys;
        }

        /// <summary>
        /// ボトムボタン初期化
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private bool InitEditor(QREquipmentCommodityPageEntity entity)
        {
            var transitionParent = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;
            var roundTripKbn = localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn;
            // Only legs with StrainSkbt "1" are counted in the branches below. The checks at the
            // ticket-only step and the latch-section text still look at every leg in
            // RouteInformationAreaInfo.
            var rosenInfo = entity.RouteInformationAreaInfo.Where(x => x.StrainSkbt == "1").ToList();//route which is not taken can not select latch
            // allSelected is true when every counted leg is selected. It is also true when no leg
            // is counted, because 0 == 0.
            var allSelected = rosenInfo.Where(rosenArea => rosenArea.RosenIsSelected).Count() == rosenInfo.Count;
            // The button stays hidden unless DesiredProcessing is "0", "1" or "2".
            entity.IsVisibleOrderHopeBTn = false;
            //乗車時刻編集
            entity.BoardingTime = localDataStore.GetDataStore<DtaPHCond>().JousyaTimeOfUse.StringToDateTime().ToString("HH\\:mm");
            if (localDataStore.GetDataStore<DtaScrStt>().DesiredProcessing == "0" || localDataStore.GetDataStore<DtaScrStt>().DesiredProcessing == "1")
            {
                entity.OrderHopeBTnText = string.Format(ORDER_HOPE_BTN_TEXT, localDataStore.GetDataStore<DtaScrStt>().OrderHope);
                entity.IsVisibleOrderHopeBTn = true;
            }
            else if (localDataStore.GetDataStore<DtaScrStt>().DesiredProcessing == "2")
            {
                entity.OrderHopeBTnText = ORDER_NO_CHANGE_TEXT;
                entity.IsVisibleOrderHopeBTn = true;
            }
            // At most one label is set. The desired-order label wins over the round-trip label. No
            // branch here clears a label flag that was set earlier.
            if (!string.IsNullOrEmpty(localDataStore.GetDataStore<DtaScrStt>().OrderHope) &&
                localDataStore.GetDataStore<DtaScrStt>().OperationMode != "2")
            {
                entity.IsShowDesiredOrderLable = true;
                entity.TextForDesiredOrder = string.Format(ORDER_HOPE_LABEL_TEXT, localDataStore.GetDataStore<DtaScrStt>().OrderHope);
            }
            else if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "2")
            {
                entity.IsShowRoundTripLable = true;
                entity.TextForRoundTripLable = "行きの列車";
            }
            else if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "3")
            {
                entity.IsShowRoundTripLable = true;
                entity.TextForRoundTripLable = "帰りの列車";
            }

            // All returns true for an empty route list, so a screen with no legs also takes this
            // path and returns true.
            if (entity.RouteInformationAreaInfo.All(x => x.StrainSkbt == "0") || localDataStore.GetDataStore<DtaPHCond>().TicketOnlyFlg)
            {
                EnableBottomButton(entity, true);
                return true;
            }
            // Every counted leg is both reserved and selected. This branch returns false even
            // where it enables the buttons.
            if (rosenInfo.Where(rosenArea => rosenArea.ReservedFlag).Count() == rosenInfo.Count && allSelected)
            {
                // SetChoiceOtoKyuKbn runs only when at least one counted leg is latched.
                if (rosenInfo.Where(rosenArea => rosenArea.LatchFlag).Count() > 0)
                {
                    SetChoiceOtoKyuKbn(entity);
                }
                // With RoundTripKbn "1" the buttons are disabled and the return-train text is
                // shown. With "2" and "3" they are enabled.
                if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "1")
                {
                    //行き確定画面から空席確認
                    entity.BtnDisableSeatSelectionText = OPE_LOG_RETURN_TRAIN_SELECTION_STRING;
                    EnableBottomButton(entity, false);
                }
                if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "2")
                {
                    //行き席確保画面から空席確認
                    EnableBottomButton(entity, true);
                }
                if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "3")
                {
                    //帰り席確保画面から空席確認
                    EnableBottomButton(entity, true);
                }
                return false;
            }
            else if (rosenInfo.Where(rosenArea => rosenArea.LatchFlag).Count() == 0)
            {
                // No counted leg is latched, so no discount area is needed. Only selection and
                // RoundTripKbn decide the buttons.
                if (allSelected)
                {
                    // RoundTripKbn "1", "2" and "3" enable the buttons and return true. Any other
                    // value returns false and leaves the buttons as they were.
                    switch (roundTripKbn)
                    {
                        case "1":
                        case "2":
                            EnableBottomButton(entity, true);
                            return true;
                        case "3":
                            EnableBottomButton(entity, true);
                            return true;
                        default:
                            return false;
                    }
                }
                // GetValueOrDefault treats a null KaishiFlg as false. So for RoundTripKbn "2", the
                // return-train text is set unless KaishiFlg is true.
                if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "2")
                {
                    if (!localDataStore.GetDataStore<DtaTRList>().KaishiFlg.GetValueOrDefault())
                    {
                        entity.BtnDisableSeatSelectionText = OPE_LOG_RETURN_TRAIN_SELECTION_STRING;
                    }
                }
                EnableBottomButton(entity, false);
                return false;
            }
            
            // At least one counted leg is latched from here on. With two legs, only the case where
            // both are latched is handled. One latched leg out of two falls through to the final
            // return false.
            if (rosenInfo.Count() == 2)
            {
                if (rosenInfo.Where(item => !item.LatchFlag).Count() == 0)
                {
                    if (allSelected)
                    {
                        // JudgeBack decides between enabling the buttons directly and building the
                        // discount product area first.
                        if (JudgeBack())
                        {
                            // A RoundTripKbn outside "1" to "3" falls out of the switch and
                            // returns false without enabling anything.
                            switch (roundTripKbn)
                            {
                                case "1":
                                case "2":
                                    EnableBottomButton(entity, true);
                                    return true;
                                case "3":
                                    EnableBottomButton(entity, true);
                                    return true;
                            }
                        }
                        else
                        {
                            // After the discount areas are built, only the second counted leg
                            // (index 1) is switched to show its discount content instead of the
                            // calculate controls.
                            ShowDiscountProductView(entity, eCalExeResultKbn.NOT_COSTED);
                            // rosenInfo[1].Discounts may be null here.
                            // ShowDiscountProductView can set it to null when no discount area can
                            // be built, so it is checked first.
                            if (rosenInfo[1].Discounts != null)
                            {
                                rosenInfo[1].Discounts.IsShowCalculate = false;
                                rosenInfo[1].Discounts.IsShowDisableCalculate = false;
                                rosenInfo[1].Discounts.IsShowDisCountContent = true;
                            }
                        }
                        return false;
                    }
                    EnableBottomButton(entity, false);
                    return false;
                }
            }
            
            // Three counted legs with exactly two latched. Three legs with only one latched match
            // neither three-leg block and end at the final return false.
            if (rosenInfo.Count() == 3)
            {
                if (rosenInfo.Where(item => item.LatchFlag).Count() == 2)
                {
                    if (allSelected)
                    {
                        if (JudgeBack())
                        {
                            EnableBottomButton(entity, true);
                            return true;
                        }
                        else
                        {
                            ShowDiscountProductView(entity, eCalExeResultKbn.NOT_COSTED);
                        }
                        return false;
                    }
                    else if (CheckSelected(rosenInfo.Where(item => item.LatchFlag).ToList()))
                    {
                        // This is reached when not every leg is selected but CheckSelected accepts
                        // the latched legs.
                        if (JudgeBack())
                        {
                            // The buttons are enabled only if CheckSelected also accepts the
                            // unlatched legs.
                            if (!CheckSelected(rosenInfo.Where(item => !item.LatchFlag).ToList()))
                            {
                                EnableBottomButton(entity, false);
                                return false;
                            }
                            EnableBottomButton(entity, true);
                            return true;
                        }
                        else
                        {
                            ShowDiscountProductView(entity, eCalExeResultKbn.NOT_COSTED);
                        }
                        return false;
                    }
                    EnableBottomButton(entity, false);
                    return false;
                }
            }
            
            // All three counted legs are latched.
            if (rosenInfo.Count == 3)
            {
                if (rosenInfo.Where(item => !item.LatchFlag).Count() == 0)
                {
                    if (allSelected)
                    {
                        if (JudgeBack())
                        {
                            // The first leg with DiscountAreaFlag gets a new Discount, which
                            // replaces any earlier one. Its text runs from the departure of the
                            // lowest-numbered latched leg to the arrival of the highest. For
                            // example, latched legs A→B, B→C and C→D give A and D to
                            // LATCH_SECTION_FORMAT.
                            var discountRoute = rosenInfo.Where(x => x.DiscountAreaFlag).FirstOrDefault();
                            discountRoute.Discounts = new QRRouteInformationAreaEntity.Discount();
                            discountRoute.Discounts.ShowCalculateCommand = ShowCalculateCommand;
                            discountRoute.Discounts.IsShowCalculate = true;
                            var area = entity.RouteInformationAreaInfo.Where(x => x.LatchFlag).OrderBy(item => item.RosenNo);
                            discountRoute.Discounts.DepartureToArrivalText = string.Format(LATCH_SECTION_FORMAT, area.First().DepartEkiName, area.Last().ArriveEkiName);
                            //割引商品組み合わせ情報表示エリア
                            entity.IsVisiableGridAmountAndPointScheduled = false;
                            // This branch sets no return value of its own and falls through to the
                            // final return false.
                            EnableBottomButton(entity, false);

                        }
                        else
                        {
                            // ShowDiscountProductView is called with funcType 1 here, as in its
                            // doc comment. The loop then re-enables the calculate control on every
                            // discount leg that still has a Discounts object.
                            ShowDiscountProductView(entity, 1);
                            foreach (var fac in rosenInfo)
                            {
                                if (fac.DiscountAreaFlag && fac.Discounts != null)
                                {
                                    fac.Discounts.IsShowDisCountContent = false;
                                    fac.Discounts.ShowCalculateCommand = ShowCalculateCommand;
                                    fac.Discounts.IsShowCalculate = true;
                                    fac.Discounts.IsShowDisableCalculate = false;
                                }
                            }
                            _entity.IsVisiableGridAmountAndPointScheduled = false;
                            EnableBottomButton(entity, false);
                            return false;
                        }

                    }
                    else
                    {
                        // Not every leg is selected, so the calculate control is hidden on each
                        // leg that already has a Discounts object.
                        foreach (var fac in rosenInfo)
                        {
                            if (fac.Discounts != null)
                            {
                                fac.Discounts.IsShowCalculate = false;
                            }
                        }
                        EnableBottomButton(entity, false);
                        return false;
                    }
                }
            }
            // Any leg and latch combination not matched above returns false. In some of these
            // cases the buttons are not touched.
            return false;
        }
        /// <summary>
        /// 編集画面
        /// </summary>
        /// <param name="RosenNo"></param>
        /// <param name="aEntity"></param>
        private void EditScreen(int rosenNo, QREquipmentCommodityPageEntity aEntity)
        {
            // hasLatch records whether any counted leg is latched. selectedLatchCount counts the latched legs
            // that are also selected.
            var hasLatch = false;
            // latchCount counts the latched legs among those with StrainSkbt "1". The loop stops
            // early at the first latched leg that is not selected.
            int latchCount = 0;
            int selectedLatchCount = 0;
            var rosenInfo = aEntity.RouteInformationAreaInfo.Where(x => x.StrainSkbt == "1");
            foreach (var area in rosenInfo)
            {
                if (area.LatchFlag)
                {
                    hasLatch = true;
                    latchCount++;
                    if (!area.RosenIsSelected)
                    {
                        // This early return also skips the IsShowSpace step at the end of the
                        // method.
                        return;
                    }
                    selectedLatchCount++;
                }
            }
            // ラッチフラグが全て立っている場合
            if (latchCount != 0 && latchCount == selectedLatchCount)
            {
                // Past the loop, selectedLatchCount always equals latchCount, so this branch runs
                // exactly when some leg is latched. rosenInfo is a lazy query, so every use
                // re-reads the current legs.
                var editedRoutes = rosenInfo.Where(item => item.RosenNo == rosenNo);
                // FirstOrDefault throws if no counted leg has this rosenNo, because the ?. guards
                // only the sequence, never the element.
                if (editedRoutes?.FirstOrDefault().LatchFlag == true)
                {
                    // Two latched legs rebuild the discount areas at once. Three latched legs only
                    // show the calculate control. A single latched leg does nothing here.
                    if (latchCount == 2)
                    {
                        ShowDiscountProductView(aEntity, eCalExeResultKbn.NOT_COSTED);
                    }
                    else if (latchCount == 3)//三路線の場合表示のタイミングが異なる
                    {
                        foreach (var item in rosenInfo)
                        {
                            if (item.DiscountAreaFlag)
                            {
                                // Each discount-area leg gets a new Discount, which drops any
                                // earlier search result. Its section text is jEkiMei and KEkiMei
                                // joined by a hyphen.
                                item.Discounts = new QRRouteInformationAreaEntity.Discount();
                                item.Discounts.ShowCalculateCommand = ShowCalculateCommand;
                                item.Discounts.IsShowCalculate = true;
                                item.Discounts.DepartureToArrivalText = string.Format(aEntity.jEkiMei + "-" + aEntity.KEkiMei);
                            }
                        }
                        // The amount grid stays hidden and the buttons disabled until the
                        // calculation is run.
                        aEntity.IsVisiableGridAmountAndPointScheduled = false;
                        EnableBottomButton(aEntity, false);
                    }
                }
                else if (rosenInfo.Where(item => item.RosenNo == rosenNo)?.FirstOrDefault().LatchFlag == false)
                {
                    // An unlatched leg was edited. The bottom area is refreshed only if some leg's
                    // discount list has at least one checked item.
                    var hasCheckedDiscount = false;
                    foreach (var fac in rosenInfo)
                    {
                        if (fac.Discounts != null)
                        {
                            if (fac.Discounts.ViewDisCountBindingContext.Where(x => x.CheckFlag).Count() != 0)
                            {
                                hasCheckedDiscount = true;
                            }
                        }
                    }
                    if (hasCheckedDiscount == true)
                    {
                        // Both RoundTripKbn branches make the same call, so the buttons are
                        // enabled either way.
                        if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "2")
                        {
                            EnableBottomButton(aEntity, true);
                        }
                        else
                        {
                            EnableBottomButton(aEntity, true);
                        }

                        aEntity.IsVisiableGridAmountAndPointScheduled = true;
                        SetBottomArea(aEntity);
                    }
                }
            }
            // ラッチフラグが立っていない場合
            else if (!hasLatch)
            {
                //路線が全て選択されているか
                if (rosenInfo.Where(item => item.RosenIsSelected).Count() == rosenInfo.Count())
                {
                    // With no latched leg, the total is shown only once every counted leg is
                    // selected.
                    EnableBottomButton(aEntity, true);
                    SetBottomArea(aEntity);
                }
            }
            //最終路線の割引割当が終わっていれば
            if (rosenInfo.Last().EquipmentProductArea3 && rosenInfo.Last().Discounts != null)
            {
                // rosenInfo.Last() needs at least one counted leg. Without one, Last throws
                // InvalidOperationException.
                rosenInfo.Last().Discounts.IsShowSpace = true;
            }
        }
        /// <summary>
        /// 下エリアの編集
        /// </summary>
        /// <param name="screenData"></param>
        private void SetBottomArea(QREquipmentCommodityPageEntity screenData)
        {
            // Only counted legs feed the discount total. The point check below looks at the full
            // route list.
            var rosenInfo = screenData.RouteInformationAreaInfo.Where(x => x.StrainSkbt == "1");
            //金額と予定ポイントの算出 
            var price = CalculateTotalWaribikiPrice(rosenInfo.ToList());
            // The label and grid are shown unless RoundTripKbn is "2" and the DtaTRList
            // TicketOnlyFlg is true. No branch hides them here.
            if ((localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "2"
                && localDataStore.GetDataStore<DtaTRList>().TicketOnlyFlg.GetValueOrDefault()) == false)
            {
                screenData.IsVisibleTotalAmountLable = true;
                screenData.IsVisiableGridAmountAndPointScheduled = true;
            }
            // The "#,###" format prints no digits for zero. For example, 12345 becomes "12,345円",
            // but a ticket sum of 0 becomes just "円".
            if (price.totalPrice == 0 )
            {
                if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "2")
                {
                    // With a zero discount total on RoundTripKbn "2", the amount is shown as "-円"
                    // instead of the ticket prices.
                    screenData.TextForTotalAmountLable = $"-円";
                }
                else
                {
                    screenData.TextForTotalAmountLable = $"{_qrTicketPriceNum + _qrTicketPriceReturnNum:#,###円}";
                }
            }
            else
            {
                if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "2")
                {
                    // When RoundTripKbn is "2" and KaishiFlg is not true, only the discount total
                    // is shown. Otherwise the ticket prices are added: 1500 + 3000 + 0 shows
                    // "4,500円".
                    if (!localDataStore.GetDataStore<DtaTRList>().KaishiFlg.GetValueOrDefault())
                    {
                        screenData.TextForTotalAmountLable = $"{price.totalPrice:#,###円}";
                    }
                    else
                    {
                        screenData.TextForTotalAmountLable = $"{price.totalPrice + _qrTicketPriceNum + _qrTicketPriceReturnNum:#,###円}";
                    }
                }
                else
                {
                    screenData.TextForTotalAmountLable = $"{price.totalPrice + _qrTicketPriceNum + _qrTicketPriceReturnNum:#,###円}";
                }
            }
            
            // This check uses the DtaPHCond TicketOnlyFlg, while the visibility check above uses
            // the one in DtaTRList.
            if (screenData.RouteInformationAreaInfo.Any(x => x.StrainSkbt == "1") && localDataStore.GetDataStore<DtaPHCond>().TicketOnlyFlg == false)
            {
                // A point total of 0 is shown as an empty string, not as "0".
                screenData.TotalScheduledPoints = price.totalGetPoint.ToString() == "0" ? string.Empty : price.totalGetPoint.ToString();
                if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "2")
                {
                    if (!localDataStore.GetDataStore<DtaTRList>().KaishiFlg.GetValueOrDefault())
                    {
                        // This keeps the ticket-price line in step with the total above: it is
                        // empty exactly when the total leaves out ticket prices.
                        screenData.IncludeTicketPrice = string.Empty;
                    }
                    else
                    {
                        screenData.IncludeTicketPrice = $"{_qrTicketPriceNum + _qrTicketPriceReturnNum:#,###円}";
                    }
                }
                else
                {
                    screenData.IncludeTicketPrice = $"{_qrTicketPriceNum + _qrTicketPriceReturnNum:#,###円}";
                }

            }

        }
        /// <summary>
        /// 合計金額の算出
        /// </summary>
        /// <param name="rosenList"></param>
        /// <returns></returns>
        private int CalculateTotalPrice(List<QRRouteInformationAreaEntity> rosenList)
        {
            // The total adds up every selected fee slot, 1 to MAX_WAKU, over six facility kinds on
            // each leg.
            var ret = 0;
            rosenList.ForEach(rosen =>
            {
                // Each facility kind that is null is skipped for that slot number. The other kinds
                // are still read.
                for (var wakuNo = 1; wakuNo <= MAX_WAKU; wakuNo++)
                {
                    if (rosen.HazaFacility != null)
                    {
                        // Each slot is read by reflection through the name "Waku{wakuNo}". Renaming
                        // or removing any of Waku1 to Waku7 makes GetProperty return null, and
                        // this line then throws.
                        var target = (QRRouteInformationAreaEntity.FacilityInfo.WakuInfo)rosen.HazaFacility.GetType().GetProperty($"Waku{wakuNo}").GetValue(rosen.HazaFacility);
                        if (target != null)
                        {
                            // Slots whose KiwakiKbn is "8" and slots that are not selected add
                            // nothing.
                            if (target.KiwakiKbn != "8" && target.IsSelected)
                            {
                                // The fee label is turned back into a number: "1,200円" loses its
                                // "円" and commas and becomes 1200.
                                ret += target.TextForFeeLable.Replace("円", string.Empty).Replace(",", string.Empty).ToInt();
                            }
                        }

                    }
                    // The same slot lookup and fee parsing is repeated for the train-desk, Roza,
                    // Aza and Free facilities.
                    if (rosen.HazaTrainDeskFacility != null)
                    {
                        var target = (QRRouteInformationAreaEntity.FacilityInfo.WakuInfo)rosen.HazaTrainDeskFacility.GetType().GetProperty($"Waku{wakuNo}").GetValue(rosen.HazaTrainDeskFacility);
                        if (target != null)
                        {
                            if (target.KiwakiKbn != "8" && target.IsSelected)
                            {
                                ret += target.TextForFeeLable.Replace("円", string.Empty).Replace(",", string.Empty).ToInt();
                            }
                        }

                    }
                    if (rosen.RozaFacility != null)
                    {
                        var target = (QRRouteInformationAreaEntity.FacilityInfo.WakuInfo)rosen.RozaFacility.GetType().GetProperty($"Waku{wakuNo}").GetValue(rosen.RozaFacility);
                        if (target != null)
                        {
                            if (target.KiwakiKbn != "8" && target.IsSelected)
                            {
                                ret += target.TextForFeeLable.Replace("円", string.Empty).Replace(",", string.Empty).ToInt();
                            }
                        }

                    }
                    if (rosen.RozaTrainDeskFacility != null)
                    {
                        var target = (QRRouteInformationAreaEntity.FacilityInfo.WakuInfo)rosen.RozaTrainDeskFacility.GetType().GetProperty($"Waku{wakuNo}").GetValue(rosen.RozaTrainDeskFacility);
                        if (target != null)
                        {
                            if (target.KiwakiKbn != "8" && target.IsSelected)
                            {
                                ret += target.TextForFeeLable.Replace("円", string.Empty).Replace(",", string.Empty).ToInt();
                            }
                        }

                    }
                    if (rosen.AzaFacility != null)
                    {
                        var target = (QRRouteInformationAreaEntity.FacilityInfo.WakuInfo)rosen.AzaFacility.GetType().GetProperty($"Waku{wakuNo}").GetValue(rosen.AzaFacility);
                        if (target != null)
                        {
                            if (target.KiwakiKbn != "8" && target.IsSelected)
                            {
                                ret += target.TextForFeeLable.Replace("円", string.Empty).Replace(",", string.Empty).ToInt();
                            }
                        }

                    }
                    if (rosen.FreeFacility != null)
                    {
                        var target = (QRRouteInformationAreaEntity.FacilityInfo.WakuInfo)rosen.FreeFacility.GetType().GetProperty($"Waku{wakuNo}").GetValue(rosen.FreeFacility);
                        if (target != null)
                        {
                            if (target.KiwakiKbn != "8" && target.IsSelected)
                            {
                                ret += target.TextForFeeLable.Replace("円", string.Empty).Replace(",", string.Empty).ToInt();
                            }
                        }
                    }

                }
            });
            // An empty leg list, or one with no selected slots, gives 0.
            return ret;
        }
        /// <summary>
        /// 割引商品検索結果部分の表示
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="funcType">0:選択型 1:指定型</param>
        private void ShowDiscountProductView(QREquipmentCommodityPageEntity entity, int funcType)
        {
            // Only counted legs get a discount area. CreateWaribikiArea is called for each one
            // flagged with DiscountAreaFlag.
            var rosenInfo = entity.RouteInformationAreaInfo.Where(x => x.StrainSkbt == "1");
            foreach (var area in rosenInfo)
            {
                if (area.DiscountAreaFlag)
                {
                    // A null result from CreateWaribikiArea means no area could be built for that
                    // leg. The grid is then hidden and the buttons disabled.
                    if (CreateWaribikiArea(entity, area, funcType) == null)
                    {
                        entity.IsVisiableGridAmountAndPointScheduled = false;
                        EnableBottomButton(entity, false);
                        if (area.Discounts != null)
                        {
                            // The content flag is cleared before the Discounts reference is
                            // dropped.
                            area.Discounts.IsShowDisCountContent = false;
                            area.Discounts = null;
                        }
                        // Returning here skips the legs after this one and the SetBottomArea call.
                        return;
                    }
                }
            }

            // The bottom total is refreshed only when every counted leg is selected.
            if (rosenInfo.Where(x => x.RosenIsSelected).Count() == rosenInfo.Count())
            {
                SetBottomArea(entity);
            }
        }
    }
}
