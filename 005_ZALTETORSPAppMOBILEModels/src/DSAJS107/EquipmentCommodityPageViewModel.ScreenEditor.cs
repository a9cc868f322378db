/*
 * Builds the equipment page's screen state. It reads stored screen data (round-trip kind, desired
 * processing, operation mode, payments) and the page entity's route sections, then sets visibility
 * flags, label texts, discount panels and bottom-button state on that entity. InitEditor runs the
 * full initial pass and returns a flag. EditScreen re-evaluates after one route section is
 * operated, and both can hand off to setBottomArea, which formats amount and point labels from
 * CalculateTotalWaribikiPrice. Sections are filtered to the HcTrain kind, and behaviour branches
 * on how many carry LatchFlag. GetNADtilSection and SplitString are standalone lookups over
 * reservation sections and the stored browser-startup URL setting.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107

{
    /// <summary>
    /// Entityを基にした機器のViewModel
    /// </summary>
    public partial class EquipmentCommodityPageViewModel : BusinessViewModel
        , ISuspendOrDelayCautionInfoDialog
        , ICommonErrorDialog
    {
        // 機能ID: DSAJS107-001
        // 機能名: 再表示utilに表示内容を取得する区間情報を取得する
        // 処理概要: 再表示utilに表示内容を取得する区間情報を取得する
        /// <summary>
        /// 再表示utilに表示内容を取得する区間情報を取得する
        /// </summary>
        /// <param name="kCode">関係駅コード</param>
        /// <param name="jCode">券売駅コード</param>
        /// <param name="reserveKukanList">再表示utilに表示内容を取得する際の区間情報</param>
        /// <returns>対象区間情報</returns>
        private NADtilSection GetNADtilSection(string kCode, string jCode, NADtilReservation reserveKukanList)
        {
            // Stays null unless a section matches. The loop breaks on the first match, so the
            // earliest matching section in list order wins.
            NADtilSection result = null;

            //上下線により比較するデータが変わるため、ループで処理を行う

            //    区間情報を１区間毎にループをして、以下の処理を行う。
            //      開始路線.区間.路線情報を１区間毎にループをして、以下の処理を行う。
            //      　　該当駅情報.列車が該当駅の場合、以下の処理を行う
            //      　　該当駅情報.着駅が該当駅の場合、以下の処理を行う
            foreach (NADtilSection section in reserveKukanList.Sections)
            {
                //  上り線、下り線　　
                if (section.RosenNoS == section.RosenNoE)
                {
                    // When start and end RosenNo are equal, the section matches on its own fields:
                    // JekiCd against kCode and KekiCd against jCode.
                    if (section.JekiCd == kCode && section.KekiCd == jCode)
                    {
                        result = section;
                    }
                }
                else
                {
                    // When they differ, look up the sections whose RosenNo equals RosenNoS and
                    // RosenNoE. A match needs the start one's JekiCd to be kCode and the end one's
                    // KekiCd to be jCode. FirstOrDefault yields null when no section has that
                    // RosenNo, and the ?. operators keep that from throwing.
                    var startSection = reserveKukanList.Sections.Where(x => x.RosenNo == section.RosenNoS).FirstOrDefault();
                    var endSection = reserveKukanList.Sections.Where(x => x.RosenNo == section.RosenNoE).FirstOrDefault();
                    if (startSection?.JekiCd == kCode)
                    {
                        if (endSection?.KekiCd == jCode)
                        {
                            result = section;
                        }
                    }
                }

                if (result != null)
                {
                    break;
                }
            }
            // Null when no section in the list matched.
            return result;
        }
        /// <summary>
        /// ブラウザ起動用URLのパラメータ文字列を「={}」で分解する
        /// </summary>
        /// <returns></returns>
        private List<string> SplitString()
        {
            // Uses the first URL setting named DSAJS107-IF-BrowserStartup from the stored
            // DtcMdparam.
            UrlSettingDto urlSetting = localDataStore.GetDataStore<DtcMdparam>().UrlSettings.Where(x => x.Name == "DSAJS107-IF-BrowserStartup").FirstOrDefault();
            List<string> urlString = new List<string>();
            string[] separator = { "={}" };
            // Removes every ? and & and then splits on the ={} placeholder.
            // StringSplitOptions.None keeps empty pieces. Example: ?a={}&b={} becomes a={}b={} and
            // splits into a, b and an empty last entry.
            var urlParameters = urlSetting.Paramter.Replace("?", "").Replace("&", "").Split(separator, StringSplitOptions.None);
            urlString.AddRange(urlParameters);
            return urlString;
        }

        /// <summary>
        /// Editor初期化処理
        /// </summary>
        /// <param name="entity">画面データ</param>
        /// <returns>Editorの表示フラグ</returns>
        private bool InitEditor(EquipmentCommodityPageEntity entity)
        {
            // The screen state read here drives every branch below. RoundTripKbn is used both as
            // the parsed enum roundTripKbn in the switch statements and as its raw string. The
            // latch list and isRosenAllSelected are computed once, and isRosenAllSelected is true
            // for an empty list because zero equals zero.
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            var transitionParent = dtaScrStt.TransitionParent;
            // DTAの一時画面情報.往復区分
            var roundTripKbn = EnumProccessor.GetEnumType<eRoundTripClassification>(dtaScrStt.RoundTripKbn);
            // 機器の経路選択情報
            var rosenAreas = entity.RouteInformationAreaInfo;
            // ラッチエリアのみ
            var latchList = rosenAreas.Where(x => x.StrainSkbt == EnumProccessor.EnumToString(eStrainIsHcTrain.HcTrain)).ToList();
            // 選択済フラグ
            var isRosenAllSelected = latchList.Where(rosenArea => rosenArea.RosenIsSelected).Count() == latchList.Count();
            // 希望申込ボタン
            entity.IsVisibleOrderHopeBTn = false;
            // 列車乗車時刻
            entity.BoardingTime = Functions.StringToDateTime(localDataStore.GetDataStore<DtaPHCond>().JousyaTimeOfUse).ToString(@"HH\:mm");
            // 希望優先時処理が"0"または"1"の場合
            if (dtaScrStt.DesiredProcessing == KIBOUSYORIKBN_ZASEKISITEI || dtaScrStt.DesiredProcessing == KIBOUSYORIKBN_MOUSIKOMI)
            {
                // 希望申込ボタンの文言をセットする。
                entity.OrderHopeBTnText = string.Format(ORDER_HOPE_BTN_TEXT, dtaScrStt.OrderHope);
                // 「希望申込ボタン」を表示する。
                entity.IsVisibleOrderHopeBTn = true;
            }
            // 希望優先時処理が"2"の場合
            else if (dtaScrStt.DesiredProcessing == KIBOUSYORIKBN_HENKOU)
            {
                // 希望申込ボタンの文言をセットする。
                entity.OrderHopeBTnText = ORDER_NO_CHANGE_TEXT;
                // 「希望申込ボタン」を表示する。
                entity.IsVisibleOrderHopeBTn = true;
            }

            // The amount/point grid is shown for operation mode 4, or when the first payment's
            // PriyoFlg is 2 or 3. Only Payments[0] is inspected, and the null and length checks
            // keep an absent or empty array from being indexed. The flag is only set true here,
            // and the three-latch branches below may clear it again.
            var dtaNaDtil = localDataStore.GetDataStore<DtaNadtil>();
            // dtaNaDtil 存在し、且つ、dtaNaDtil.支払.優先フラグ=="3" または dtaNaDtil.支払.優先フラグ=="2"
            if (dtaScrStt.OperationMode == "4" || (dtaNaDtil.Payments != null && dtaNaDtil.Payments.Length != default && dtaNaDtil.Payments[0].PriyoFlg == "2") || (dtaNaDtil.Payments != null && dtaNaDtil.Payments.Length != default && dtaNaDtil.Payments[0].PriyoFlg == "3"))
            {
                // 「金額ポイント予定」を表示する。
                entity.IsVisiableGridAmountAndPointScheduled = true;
            }

            // 一時画面情報.希望順がNULLでない場合 かつ 予約変更申込ではない場合(運転日変更区分が2ではない場合)
            if (!string.IsNullOrEmpty(dtaScrStt.OrderHope) && dtaScrStt.OperationMode != "2")
            {
                // 「希望表示ラベル」を表示する
                entity.IsShowDesiredOrderLable = true;
                //「希望表示ラベル」のテキストに一時画面情報の希望順をセットする。
                entity.TextForDesiredOrder = string.Format(ORDER_HOPE_LABEL_TEXT, dtaScrStt.OrderHope);
                // 往復区分が"2"の場合
            }
            else if (dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.OutwardOnly))
            {
                //「往復区分ラベル」を表示する。
                entity.IsShowRoundTripLable = true;
                // 機器表示情報.往復区分ラベルに"行きの列車"をセットする。			
                entity.TextForRoundTripLable = "行きの列車";
            }
            // 往復区分が"3"の場合
            else if (dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.ReturnOnly))
            {
                //「往復区分ラベル」を表示する。
                entity.IsShowRoundTripLable = true;
                // 機器表示情報.往復区分ラベルに"帰りの列車"をセットする。
                entity.TextForRoundTripLable = "帰りの列車";
            }

            // 往復区分が"2"の場合
            if (dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.OutwardOnly))
            {
                // 機器表示情報.帰りの価格ラベルに"行きの価格"をセットする。			
                entity.TextForPriceForReturnTripLable = "行きの価格";
                // 往復区分が"3"の場合	
            }
            else if (dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.ReturnOnly))
            {
                // 機器表示情報.帰りの価格ラベルに"帰りの価格"をセットする。
                entity.TextForPriceForReturnTripLable = "帰りの価格";
            }

            // ラッチエリア情報がすべて予約済かつ選択済の場合
            if (latchList.Where(rosenArea => rosenArea.ReservedFlag).Count() == latchList.Count() && isRosenAllSelected)
            {
                // ラッチ対象フラグが1の区間が存在する場合
                if (latchList.Where(rosenArea => rosenArea.LatchFlag).Count() > 0)
                {
                    // 送信ボタンのオペログに使用する区間を設定
                    SetChoiceOtoKyuKbn(entity);
                }

                // This block is reached when every HcTrain section is reserved and selected, which
                // is also true with no sections. The round-trip kind sets the buttons, and the
                // block always returns false whatever the kind.
                if (dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.InwardOnly))
                {
                    // 「帰りの列車選択へ進む」ボタンのテキストを設定
                    entity.BtnDisableSeatSelectionText = OPE_LOG_RETURN_TRAIN_SELECTION_STRING;
                    // ボトム領域ボタンを使用しない（一時画面情報。往復区分==1）
                    EnableBottomButton(entity, false);
                }

                if (dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.OutwardOnly))
                {
                    // 送信ボタンを使用する（一時画面情報。往復区分==2）
                    EnableBottomButton(entity, true);
                }

                if (dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.ReturnOnly))
                {
                    // 送信ボタンを使用する（一時画面情報。往復区分==3）
                    EnableBottomButton(entity, true);
                }
                // A fully reserved layout ends here, before any of the latch-count branches below
                // are considered.
                return false;
            }

            // 経路情報.ラッチ対象フラグがすべて0の場合
            // 1:1経路（ラッチなし）
            if (latchList.Where(rosenArea => rosenArea.LatchFlag).Count() == 0)
            {
                // 経路選択済の場合
                if (isRosenAllSelected)
                {
                    // No section carries LatchFlag (a one-to-one route). With every section
                    // selected, the three round-trip kinds enable the bottom buttons and return
                    // true. Any other kind falls through, and since none of the later latch
                    // branches can match, it ends in the final return false.
                    switch (roundTripKbn)
                    {
                        // 往復区分"1"、"2"、"3"の場合
                        case eRoundTripClassification tmp when tmp == eRoundTripClassification.InwardOnly || tmp == eRoundTripClassification.OutwardOnly || tmp == eRoundTripClassification.ReturnOnly:
                            EnableBottomButton(entity, true);
                            return true;
                    }
                }
                else
                {
                    // Not everything is selected: only OutwardOnly relabels the button for moving
                    // on to return-train selection, then the buttons are disabled for every kind.
                    if (dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.OutwardOnly))
                    {
                        // 「帰りの列車選択へ進む」ボタンのテキストを設定
                        entity.BtnDisableSeatSelectionText = OPE_LOG_RETURN_TRAIN_SELECTION_STRING;
                    }

                    // ボトム領域ボタンを使用しない
                    EnableBottomButton(entity, false);
                    return false;
                }
            }


            // すべての区間がラッチ対象の場合
            if (latchList.Where(item => !item.LatchFlag).Count() == 0)
            {
                // 2区間の場合
                if (latchList.Count == 2)
                {
                    // Two sections, both latch sections. When both are selected, JudgeBack
                    // decides. If it is true, the three round-trip kinds enable the buttons and
                    // return true; for another kind the break falls through to the final return
                    // false, because the three-section branches cannot match two sections.
                    if (isRosenAllSelected)
                    {
                        if (JudgeBack())
                        {
                            switch (roundTripKbn)
                            {
                                // 往復区分"1"、"2"、"3"の場合
                                case eRoundTripClassification tmp when tmp == eRoundTripClassification.InwardOnly || tmp == eRoundTripClassification.OutwardOnly || tmp == eRoundTripClassification.ReturnOnly:
                                    EnableBottomButton(entity, true);
                                    return true;
                                default:
                                    break;
                            }

                        }
                        else
                        {
                            // With JudgeBack false, the discount product view is shown. The second
                            // section (index 1) then shows its discount content instead of the
                            // calculate controls.
                            ShowDiscountProductView(entity);
                            latchList[1].Discounts.IsShowCalculate = false;
                            latchList[1].Discounts.IsShowDisableCalculate = false;
                            latchList[1].Discounts.IsShowDisCountContent = true;
                            return false;
                        }
                    }
                    else
                    {
                        // If either latch section is unselected, the buttons stay disabled.
                        EnableBottomButton(entity, false);
                        return false;
                    }
                }
            }

            // 3区間の場合
            if (latchList.Count == 3)
            {
                // ラッチ対象の区間が2区間の場合
                if (latchList.Where(item => item.LatchFlag).Count() == 2)
                {
                    // Three sections with exactly two latch sections. With everything selected,
                    // JudgeBack true enables the buttons and returns true, while false shows the
                    // discount view and returns false.
                    if (isRosenAllSelected)
                    {
                        if (JudgeBack())
                        {
                            EnableBottomButton(entity, true);
                            return true;
                        }
                        else
                        {
                            ShowDiscountProductView(entity);
                            return false;
                        }
                    }

                    // ラッチ対象の区間が選択済の場合
                    if (CheckSelected(latchList.Where(item => item.LatchFlag).ToList()))
                    {
                        // CheckSelected above only tested the latch sections. With JudgeBack true,
                        // the result here depends on the remaining non-latch section: both latch
                        // sections selected but the third not gives disabled buttons and false.
                        if (JudgeBack())
                        {
                            // ラッチ対象外の区間が未選択の場合
                            if (!CheckSelected(latchList.Where(item => !item.LatchFlag).ToList()))
                            {
                                EnableBottomButton(entity, false);
                                return false;
                            }
                            EnableBottomButton(entity, true);
                            return true;
                        }
                        // JudgeBack false with the latch sections selected shows the discount view
                        // instead.
                        ShowDiscountProductView(entity);
                        return false;
                    }
                    // Latch sections not all selected: buttons stay disabled.
                    EnableBottomButton(entity, false);
                    return false;
                }
            }

            if (latchList.Count == 3)
            {    // すべての区間がラッチ対象の場合
                // Three sections that are all latch sections. This does not overlap the block
                // above, which only matches when exactly two carry LatchFlag.
                if (latchList.Where(item => !item.LatchFlag).Count() == 0)
                {
                    if (isRosenAllSelected)
                    {
                        // 往復判定
                        if (JudgeBack())
                        {
                            // JudgeBack true: the first DiscountAreaFlag section gets a fresh
                            // Discount showing only the calculate control. Its label runs from the
                            // departure name of the lowest-RosenNo LatchFlag section in the route
                            // info to the arrival name of the highest. This path does not return
                            // here and reaches the final return false.
                            var latchSection = latchList.FirstOrDefault(x => x.DiscountAreaFlag);
                            latchSection.Discounts = new RouteInformationAreaEntity.Discount();
                            latchSection.Discounts.IsShowCalculate = true;

                            var sectionItems = entity.RouteInformationAreaInfo.Where(x => x.LatchFlag).OrderBy(x => x.RosenNo);
                            latchSection.Discounts.DepartureToArrivalText = string.Format(LATCH_SECTION_FORMAT, sectionItems.First().DepartEkiName, sectionItems.Last().ArriveEkiName);
                            // 「金額ポイント予定」を非表示にする。
                            entity.IsVisiableGridAmountAndPointScheduled = false;
                            // 帰り区間金額表記非表示にする
                            entity.IsShowPriceForReturnTripLable = false;

                            // ボトム領域ボタンを使用しない
                            EnableBottomButton(entity, false);
                        }
                        else
                        {
                            // FUNCTION_TYPE_CALCULATE is passed only in the three-latch case.
                            ShowDiscountProductView(entity, FUNCTION_TYPE_CALCULATE);
                            // Each DiscountAreaFlag section switches from discount content to the
                            // enabled calculate control. The loop dereferences Discounts, so those
                            // sections must already have one at this point.
                            foreach (var item in latchList)
                            {
                                if (item.DiscountAreaFlag)
                                {
                                    item.Discounts.IsShowDisCountContent = false;
                                    item.Discounts.IsShowCalculate = true;
                                    item.Discounts.IsShowDisableCalculate = false;
                                }
                            }

                            _entity.IsVisiableGridAmountAndPointScheduled = false;        // 「金額ポイント予定」を非表示にする。
                            _entity.IsShowPriceForReturnTripLable = false;                // 帰り区間金額表記非表示にする

                            // ボトム領域ボタンを使用しない
                            EnableBottomButton(entity, false);
                            return false;
                        }
                    }
                    else
                    {
                        // Not everything is selected: calculate controls are hidden on sections
                        // that have a Discount, and sections without one are skipped.
                        foreach (var item in latchList)
                        {
                            if (item.Discounts != null)
                            {
                                item.Discounts.IsShowCalculate = false;
                            }
                        }
                        EnableBottomButton(entity, false);
                        return false;
                    }
                }
            }
            // Layouts no branch above matches, such as four HcTrain sections with mixed latch
            // flags, return false.
            return false;
        }
        /// <summary>
        /// 画面更新
        /// </summary>
        /// <param name="RosenNo"></param>
        /// <param name="aEntity"></param>
        private void EditScreen(int RosenNo, EquipmentCommodityPageEntity aEntity)
        {
            // ラッチエリア情報
            bool islatchSection = false;
            // ラッチエリアのみ
            int latchCount = 0;
            // ラッチ操作したラッチエリア
            int selectedLatchCount = 0;
            // A deferred query holding only HcTrain sections, re-evaluated on each use below.
            var latchList = aEntity.RouteInformationAreaInfo.Where(x => x.StrainSkbt == EnumProccessor.EnumToString(eStrainIsHcTrain.HcTrain));
            foreach (var item in latchList)
            {
                // Any unselected latch section ends the method at once, so nothing below is
                // updated, including the spacing flag at the end. Example: with latch section A
                // selected and B not, the loop returns on B.
                if (item.LatchFlag)
                {
                    islatchSection = true;
                    latchCount += 1;
                    if (!item.RosenIsSelected)
                    {
                        return;
                    }
                    selectedLatchCount += 1;
                }
            }
            // latchCount is the number of latch sections and selectedLatchCount the number of selected ones. The
            // two are equal only when every latch section is selected.
            if (latchCount != 0 && latchCount == selectedLatchCount)
            {
                // Looks up the section whose RosenNo is the one just operated. If it is a latch
                // section, two latch sections open the discount product view and three reset the
                // discount panels.
                if (latchList.Where(item => item.RosenNo == RosenNo)?.FirstOrDefault().LatchFlag == true)
                {
                    // ラッチ開始終了の経路情報を指定した場合
                    if (latchCount == 2)
                    {
                        ShowDiscountProductView(aEntity);
                    }
                    else if (latchCount == 3)
                    {
                        // With three latch sections, each DiscountAreaFlag section gets a new
                        // Discount showing the calculate control, labelled jEkiMei-KEkiMei from
                        // the entity. The totals grid, return-trip price label and bottom buttons
                        // are then hidden or disabled.
                        foreach (var item in latchList)
                        {
                            if (item.DiscountAreaFlag)
                            {
                                item.Discounts = new RouteInformationAreaEntity.Discount();
                                item.Discounts.IsShowCalculate = true;
                                item.Discounts.DepartureToArrivalText = $"{aEntity.jEkiMei}-{aEntity.KEkiMei}";
                            }
                        }
                        aEntity.IsVisiableGridAmountAndPointScheduled = false;        // 「金額ポイント予定」を非表示にする。
                        aEntity.IsShowPriceForReturnTripLable = false;                // 帰り区間金額表記非表示にする

                        EnableBottomButton(aEntity, false);                           // ボトム領域ボタンを使用しない
                    }
                }
                // ラッチ開始終了の経路情報以外を指定した場合
                else
                {
                    // The operated section is not a latch section. The bottom area is refreshed
                    // only when at least one latch section already has a checked item in
                    // ViewDisCountBindingContext; otherwise nothing changes here.
                    if (latchList.Where(item => item.RosenNo == RosenNo)?.FirstOrDefault().LatchFlag == false)
                    {
                        var isDiscountChecked = false;
                        foreach (var item in latchList)
                        {
                            if (item.Discounts != null && item.Discounts.ViewDisCountBindingContext.Where(x => x.CheckFlag).Count() != 0)
                            {
                                isDiscountChecked = true;
                            }

                        }
                        if (isDiscountChecked)
                        {
                            if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.OutwardOnly))
                            {
                                EnableBottomButton(aEntity, true);
                            }
                            else
                            {
                                EnableBottomButton(aEntity, true);
                            }

                            // Shows the amount grid, plus the return-trip price label for
                            // OutwardOnly or ReturnOnly, before setBottomArea fills in the totals.
                            aEntity.IsVisiableGridAmountAndPointScheduled = true;
                            if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.OutwardOnly)
                                || localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.ReturnOnly))
                            {
                                aEntity.IsShowPriceForReturnTripLable = true;
                            }
                            setBottomArea(aEntity);
                        }
                    }
                }
            }
            else if (!islatchSection)
            {
                // Reached only when there is no latch section at all, since a mismatch between
                // latch and selected counts returned earlier. Then every HcTrain section must be
                // selected before the buttons are enabled and totals computed.
                if (latchList.Where(item => item.RosenIsSelected).Count() == latchList.Count())
                {
                    EnableBottomButton(aEntity, true);
                    setBottomArea(aEntity);
                }
            }
            // This runs after every branch except the early return inside the loop.
            if (latchList.Last().EquipmentProductArea3 && latchList.Last().Discounts != null)
            {
                latchList.Last().Discounts.IsShowSpace = true;
            }
        }

        /// <summary>
        /// ボトム領域の合計金額・ポイント表示を設定する
        /// </summary>
        /// <param name="screenData"></param>
        private void setBottomArea(EquipmentCommodityPageEntity screenData)
        {
            // Totals cover only HcTrain sections.
            var latchList = screenData.RouteInformationAreaInfo.Where(x => x.StrainSkbt == EnumProccessor.EnumToString(eStrainIsHcTrain.HcTrain));
            // 0:総額 1:利用ポイント 2:予定付与ポイント
            var result = CalculateTotalWaribikiPrice(latchList.ToList());
            // Used points are reset to zero, both on the entity and through SetTotalUesdPoints,
            // before being set again below. A repeated call therefore does not carry over an
            // earlier total.
            screenData.TotalUsedPoints = default;
            SetTotalUesdPoints(default);
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "4" || JudgeUseFreePoint())
            {
                // In mode 4 or with free-point use, a positive point total is shown as points,
                // e.g. 1500 gives 1,500pt利用, and is passed to SetTotalUesdPoints. The entity's
                // TotalUsedPoints stays zero on this path.
                if (result.Item2 > 0)
                {
                    screenData.IsVisibleTotalAmountLable = true;
                    screenData.IsVisiableGridAmountAndPointScheduled = true;
                    screenData.TextForTotalAmountLable = $"{result.Item2:#,###}pt利用";
                    // 利用ポイント積算
                    SetTotalUesdPoints(result.Item2);
                }
                else
                {
                    screenData.IsVisibleTotalAmountLable = true;
                    screenData.IsVisiableGridAmountAndPointScheduled = true;
                    // The #,### format renders zero as an empty string, so zero is written as -円
                    // explicitly; 12345 gives 12,345円.
                    screenData.TextForTotalAmountLable = result.Item1 == 0 ? "-円" : $"{result.Item1:#,###}円";
                }
            }
            else
            {
                screenData.IsVisibleTotalAmountLable = true;
                screenData.IsVisiableGridAmountAndPointScheduled = true;
                screenData.TextForTotalAmountLable = result.Item1 == 0 ? "-円" : $"{result.Item1:#,###}円";
            }

            // Outside mode 4 and free-point use, positive points are stored on the entity and
            // passed to SetTotalUesdPoints, while the label above keeps showing yen.
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode != "4" && (!JudgeUseFreePoint()) && result.Item2 > 0)
            {
                screenData.TotalUsedPoints = result.Item2;
                // 利用ポイント積算
                SetTotalUesdPoints(result.Item2);
            }

            // The return-trip price label is shown only for OutwardOnly and ReturnOnly and hidden
            // for every other kind.
            if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.OutwardOnly)
                || localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.ReturnOnly))
            {
                screenData.IsShowPriceForReturnTripLable = true;
            }
            else
            {
                screenData.IsShowPriceForReturnTripLable = false;
            }
            // Zero scheduled points gives an empty string rather than 0.
            screenData.TotalScheduledPoints = (result.Item3.ToString() == "0") ? string.Empty : result.Item3.ToString();
        }
    }
}
