/*
 * Handles the choice of a facility frame on the equipment and commodity page, and checks Oto/Kyu
 * selections across routes. FacilitySelected gathers caution texts for the chosen frame and stores
 * the frame in mWakuInfo. It then either shows a popup that is given ProductSelectedCheckFailure
 * as its callback, or calls that method directly; the method checks the adult count and redraws
 * the route. The four check methods share EntScreenData.ChoiceOtoKyuKbn as the remembered Oto/Kyu
 * kind. They return true only when they reject a choice, after showing error 8018 and hiding the
 * seat, return-train and total-amount controls. The two "Two" variants also ask
 * JudgeOtoKyuDiscount whether another selected route still holds a checked item of the
 * OtofuriKyushoKbn category.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using Mopups.Pages;
using Mopups.Services;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.Numerics;
using Microsoft.Maui.ApplicationModel;
using WakuInfo = ZALTETOR.SPApp.MOBILE.Models.DSAJS107.RouteInformationAreaEntity.FacilityInfo.WakuInfo;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107;

    public partial class EquipmentCommodityPageViewModel : BusinessViewModel ,ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        #region 変数
        /// <summary>
        /// Holds the frame chosen in FacilitySelected until ProductSelectedCheckFailure uses it. It
        /// is set to null only when that check passes, and stays set when the adult-count check
        /// fails.
        /// </summary>
        private WakuInfo mWakuInfo { get; set; }
        #endregion

        #region 装備品・商品ページ：物産選択
        /// <summary>
        /// 物産選択（物産選択肢の選択時）
        /// </summary>
        public async Task FacilitySelected(WakuInfo arg,EquipmentCommodityPageEntity entScreenData)
        {
            IEnumerable<RouteInformationAreaEntity> filteredList;
            // Only routes whose StrainSkbt is the HcTrain kind count toward the icon reset below.
            filteredList = entScreenData.RouteInformationAreaInfo.Where(x => x.StrainSkbt == EnumProccessor.EnumToString(eStrainIsHcTrain.HcTrain));
            // The reset runs only when there are exactly three such routes and every one has
            // LatchFlag set. For example, three HcTrain routes with one unlatched give
            // Count(!LatchFlag) == 1, so the reset is skipped. Two or four routes also skip it.
            if (filteredList.Count() == 3 && filteredList.Count(item => !item.LatchFlag) == 0)
            {
                // バインド値（アイコン等）の初期化
                foreach (var rosen in filteredList)
                {
                    // Routes with null Discounts are skipped and keep their current icon flags.
                    if (rosen.Discounts != null)
                    {
                        rosen.Discounts.IsShowDisableCalculate = true;
                        rosen.Discounts.IsShowCalculate = false;
                    }
                }
            }

            // Collects up to three caution texts, separated by blank lines. An empty result means
            // no popup is shown.
            string comment = string.Empty;

            // The first text is added only when the frame's KiwakiKbn is the OtofuriKyushoKbn
            // category.
            if (arg.KiwakiKbn == EnumProccessor.EnumToString(Category.OtofuriKyushoKbn))
            {
                comment = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018037");
            }
            // The frame's GcSkbtComment must match this fixed text exactly, so any other wording
            // does not add the second text.
            if (arg.seShubetu == EnumProccessor.EnumToString(eFacilityType.HazaFacilityKbn) && arg.GcSkbtComment == "飲料・軽食なし")
            {
                // The separator is added only after an earlier text, so the message never starts
                // with blank lines.
                if (comment != string.Empty)
                {
                    comment += "\n\n";
                }
                comment += localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018038");
            }
            // The third text applies only to Step2 or Step3 frames, and only when TrainDeskComment
            // equals TrainDesk.
            if (arg.seShubetu == EnumProccessor.EnumToString(eFacilityType.Step2HazaFacilityKbn) || arg.seShubetu == EnumProccessor.EnumToString(eFacilityType.Step3HazaFacilityKbn))
            {
                if(arg.TrainDeskComment == TrainDesk)
                {
                    if (comment != string.Empty)
                    {
                        comment += "\n\n";
                    }
                    comment += localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018175");
                }
            }
            // This must be set before the popup or the direct call below, because
            // ProductSelectedCheckFailure reads mWakuInfo instead of taking the frame as a
            // parameter.
            this.mWakuInfo = arg;
            if (comment != string.Empty)
            {
                // ProductSelectedCheckFailure is passed to the dialog as a callback. In this
                // branch, the check and the redraw are left to the dialog instead of running here.
                var popUpAlertDlog = new PopUpAlertDlog("ご注意事項", comment, "OK",
                                                        ProductSelectedCheckFailure, this.ShowSystemAlertDialog);
                await MopupService.Instance.PushAsync(popUpAlertDlog, true);

            }
            else
            {
                // With no caution text, the check runs at once. Because the method is async void
                // and first awaits a delay, this call returns before the check finishes.
                ProductSelectedCheckFailure();
            }

        }
        /// <summary>
        /// Checks that the chosen frame may be applied, then redraws its route. It is async void,
        /// so callers cannot await it or catch its exceptions. mWakuInfo must already hold the
        /// frame.
        /// </summary>
        private async void ProductSelectedCheckFailure()
        {
            // UI更新待ち
            await Task.Delay(300);
            // Both stores are read after the delay, so they reflect whatever state they hold at
            // that moment.
            var dtaItems = localDataStore.GetDataStore<DtaItems>();
            var dataPHCond = localDataStore.GetDataStore<DtaPHCond>();
            // RosenNo is 1-based: RosenNo 2 reads Sections[1]. The selection is blocked when the
            // adult count is null or 0 and the section is not Shinkansen. A Shinkansen section
            // passes even with zero adults.
            if ((dataPHCond.Adult == null || dataPHCond.Adult == 0) && dtaItems.Sections[mWakuInfo.RosenNo - 1].TrainKbn != EnumProccessor.EnumToString(eTrainKbn.Shinkansen))
            {
                GetSelectedFacility();
                // 続行不可エラー表示
                SetDtaScrSttErrorCode("8018");
                var errorMessage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018154");
                ShowDisplayAlert(errorMessage);
                // This early return leaves mWakuInfo and IsSelectedFacilityFlg unchanged.
                return;
            }

            // Redraws using the _entScreenData field, not the entScreenData argument that was
            // passed to FacilitySelected.
            EditScreen(this.mWakuInfo.RosenNo, _entScreenData);

            IsSelectedFacilityFlg = false;

            // Cleared only on this success path, after the redraw has used RosenNo.
            mWakuInfo = null;
        }

        #endregion

        #region 列車割引快適座席選択肢チェック
        /// <summary>
        /// Marks rosenEntity as selected unless the frame would mix Oto and Kyu. Returns true only
        /// for that rejection. The first Otofuri pick records its kind in ChoiceOtoKyuKbn.
        /// </summary>
        public bool ChoiceTestOne(WakuInfo arg, RouteInformationAreaEntity rosenEntity, int funcType)
        {
            // The Oto/Kyu rule applies only when funcType is 2. Any other value marks the route
            // selected and returns false.
            if (funcType == 2)
            {
                if (arg.KiwakiKbn == EnumProccessor.EnumToString(Category.OtofuriKyushoKbn))
                {
                    // Only the Oto and Kyu strings count as a remembered choice. Null or any other
                    // value falls to the branch that records the new kind.
                    if (EntScreenData.ChoiceOtoKyuKbn == EnumProccessor.EnumToString(eRyowari.Oto) || EntScreenData.ChoiceOtoKyuKbn == EnumProccessor.EnumToString(eRyowari.Kyu))
                    {
                        // 連続して割引、または特定快適席を選択している場合
                        if (EnumProccessor.EnumToString(arg.OtoKyuKbn) == EntScreenData.ChoiceOtoKyuKbn)
                        {
                            // 前回の特割もしくは 快適席と、今回の特割もしくは快適席が一致
                            rosenEntity.RosenIsSelected = true;
                        }
                        else
                        {
                            // 連続して割引、または連続して快適席を選択していない場合
                            //割引快適同時選択不可メッセージ表示処理
                            SetDtaScrSttErrorCode("8018");
                            // On rejection, rosenEntity.RosenIsSelected is not set and
                            // ChoiceOtoKyuKbn keeps its earlier kind.
                            var errorMessage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018102");
                            ShowDisplayAlert(errorMessage);

                            // 座席選択、戻り列車選択ボタン非活性
                            EntScreenData.IsVisiableBtnDisableSeatSelection = true;
                            EntScreenData.IsVisiableBtnSeatSelection = false;
                            EntScreenData.IsVisiableBtnReturnTrainSelection = false;
                            // TotalAmountTotalPts表示制御
                            EntScreenData.IsVisibleTotalAmountLable = false;
                            EntScreenData.IsVisiableGridAmountAndPointScheduled = false;
                            // true tells the caller the selection was refused and the error is
                            // already shown.
                            return true;
                        }
                    }
                    else
                    {
                        // 割引快適同時選択可能な場合バインド値にセット
                        rosenEntity.RosenIsSelected = true;

                        // Example: picking an Oto frame first stores the Oto string. A later Kyu
                        // frame then fails the match above and is rejected.
                        EntScreenData.ChoiceOtoKyuKbn = EnumProccessor.EnumToString(arg.OtoKyuKbn);
                    }
                }
                else
                {
                    // 割引快適同時選択可能な場合バインド値にセット
                    rosenEntity.RosenIsSelected = true;
                }
            }
            else
            {
                // 割引快適同時選択可能な場合バインド値にセット
                rosenEntity.RosenIsSelected = true;
            }
            // false means the selection was accepted, including every non-Otofuri frame and every
            // funcType other than 2.
            return false;
        }
        #endregion

        #region 列車割引快適座席選択肢チェック（complete）
        /// <summary>
        /// Recomputes ChoiceOtoKyuKbn with the other selected routes in view, and never sets
        /// RosenIsSelected. Returns true only when the frame clashes with a kind still held
        /// elsewhere. Only funcType 2 does anything.
        /// </summary>
        public bool ChoiceTestTwo(WakuInfo arg, RouteInformationAreaEntity rosenEntity, int funcType)
        {
            if (funcType == 2)
            {
                if (EntScreenData.ChoiceOtoKyuKbn == EnumProccessor.EnumToString(eRyowari.Oto) || EntScreenData.ChoiceOtoKyuKbn == EnumProccessor.EnumToString(eRyowari.Kyu))
                {
                    // The candidates are other HcTrain routes, excluding the frame's own RosenNo,
                    // that are currently selected.
                    IEnumerable<RouteInformationAreaEntity> filteredList = EntScreenData.RouteInformationAreaInfo.Where(item => item.StrainSkbt == EnumProccessor.EnumToString(eStrainIsHcTrain.HcTrain) && item.RosenNo != arg.RosenNo && item.RosenIsSelected);
                    // When no other route is selected, the remembered kind follows this frame
                    // alone. It can be cleared to null, which ChoiceTestOne never does.
                    if (filteredList.Count() == 0)
                    {
                        // 割引快適選択されていない場合
                        if (arg.KiwakiKbn == EnumProccessor.EnumToString(Category.OtofuriKyushoKbn))
                        {
                            // 選択したのが割引快適該当であれば値を入れる
                            EntScreenData.ChoiceOtoKyuKbn = EnumProccessor.EnumToString(arg.OtoKyuKbn);
                        }
                        else
                        {
                            // 選択したのが割引快適該当以外はNone
                            EntScreenData.ChoiceOtoKyuKbn = null;
                        }
                    }
                    // 特割快適同時選択ルートを検索
                    else if (JudgeOtoKyuDiscount(filteredList.ToList()))
                    {
                        // Accepted without change when the frame is not Otofuri or has the same
                        // kind already remembered. ChoiceOtoKyuKbn is left as is.
                        if (arg.KiwakiKbn != EnumProccessor.EnumToString(Category.OtofuriKyushoKbn) || EnumProccessor.EnumToString(arg.OtoKyuKbn) == EntScreenData.ChoiceOtoKyuKbn)
                        {
                            // 割引快適選択されているルートがある場合
                        }
                        else
                        {
                            // 割引快適同時選択できないモーダルを表示
                            SetDtaScrSttErrorCode("8018");
                            var errorMessage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018102");
                            ShowDisplayAlert(errorMessage);

                            // 座席選択、戻り列車選択ボタン非活性
                            EntScreenData.IsVisiableBtnDisableSeatSelection = true;
                            EntScreenData.IsVisiableBtnSeatSelection = false;
                            EntScreenData.IsVisiableBtnReturnTrainSelection = false;
                            // TotalAmountTotalPts表示制御
                            EntScreenData.IsVisibleTotalAmountLable = false;
                            EntScreenData.IsVisiableGridAmountAndPointScheduled = false;
                            // Rejected because another selected route still holds a checked
                            // Otofuri item of a different kind.
                            return true;
                        }
                    }
                    // 画面上で全てのラベルの選択肢が「割引」と表示されていない場合
                    // または選択したルートの選択肢が「割引快適」区分が含まれない場合は選択にする
                    else
                    {
                        // Other routes are selected but none holds a checked Otofuri item, so the
                        // remembered kind is replaced by this frame's kind or null.
                        if (arg.KiwakiKbn == EnumProccessor.EnumToString(Category.OtofuriKyushoKbn))
                        {
                            EntScreenData.ChoiceOtoKyuKbn = EnumProccessor.EnumToString(arg.OtoKyuKbn);
                        }
                        else
                        {
                            EntScreenData.ChoiceOtoKyuKbn = null;
                        }
                    }
                }
                else
                {
                    // 割引快適区分が何も選択されていない場合
                    if (arg.KiwakiKbn == EnumProccessor.EnumToString(Category.OtofuriKyushoKbn))
                    {
                        // With no remembered kind, a non-Otofuri frame leaves ChoiceOtoKyuKbn
                        // untouched, so it stays whatever non-Oto/Kyu value it had.
                        EntScreenData.ChoiceOtoKyuKbn = EnumProccessor.EnumToString(arg.OtoKyuKbn);
                    }
                }
            }
            // false means accepted. This includes every funcType other than 2.
            return false;
        }
        #endregion

        #region 列車割引選択肢チェック
        /// <summary>
        /// Same rule as ChoiceTestOne, for a vacant-seat discount item instead of a facility frame.
        /// OtokyuSyoKbn is compared as a string, and no route is marked selected here.
        /// </summary>
        public bool DiscountChoiceTestOne(VacantSeatDataType arg, RouteInformationAreaEntity rosenEntity)
        {
            // Items outside the OtofuriKyushoKbn category return false without touching
            // ChoiceOtoKyuKbn.
            if (arg.KiwariKubun == EnumProccessor.EnumToString(Category.OtofuriKyushoKbn))
            {
                if (EntScreenData.ChoiceOtoKyuKbn == EnumProccessor.EnumToString(eRyowari.Oto) || EntScreenData.ChoiceOtoKyuKbn == EnumProccessor.EnumToString(eRyowari.Kyu))
                {
                    // 連続して割引、または特定快適席を選択している場合
                    if (arg.OtokyuSyoKbn == EntScreenData.ChoiceOtoKyuKbn)
                    {
                        // 前回の特割もしくは 快適席と、今回の特割もしくは快適席が一致
                    }
                    else
                    {
                        // 連続して割引、または連続して快適席を選択していない場合
                        //割引快適同時選択不可メッセージ表示処理
                        SetDtaScrSttErrorCode("8018");
                        // The shared 8018 error path: this message and the control changes match
                        // the other three checks.
                        var errorMessage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018102");
                        ShowDisplayAlert(errorMessage);

                        // 座席選択、戻り列車選択ボタン非活性
                        EntScreenData.IsVisiableBtnDisableSeatSelection = true;
                        EntScreenData.IsVisiableBtnSeatSelection = false;
                        EntScreenData.IsVisiableBtnReturnTrainSelection = false;
                        // TotalAmountTotalPts表示制御
                        EntScreenData.IsVisibleTotalAmountLable = false;
                        EntScreenData.IsVisiableGridAmountAndPointScheduled = false;
                        // On rejection, ChoiceOtoKyuKbn keeps its earlier kind.
                        return true;
                    }
                }
                else
                {
                    // 割引快適同時選択可能な場合バインド値にセット
                    EntScreenData.ChoiceOtoKyuKbn = arg.OtokyuSyoKbn;

                }
            }
            // false means accepted. When no Oto/Kyu kind was remembered, the item's kind has just
            // been stored.
            return false;
        }
        #endregion

        #region 列車割引選択肢チェック（complete）
        /// <summary>
        /// Same flow as ChoiceTestTwo, for a vacant-seat item. There is no funcType gate, and the
        /// excluded route is rosenEntity's RosenNo rather than a frame's.
        /// </summary>
        public bool DiscountChoiceTestTwo(VacantSeatDataType arg, RouteInformationAreaEntity rosenEntity)
        {
            if (EntScreenData.ChoiceOtoKyuKbn == EnumProccessor.EnumToString(eRyowari.Oto) || EntScreenData.ChoiceOtoKyuKbn == EnumProccessor.EnumToString(eRyowari.Kyu))
            {
                // Other selected HcTrain routes, excluding rosenEntity itself.
                IEnumerable<RouteInformationAreaEntity> filteredList = EntScreenData.RouteInformationAreaInfo.Where(item => item.StrainSkbt == EnumProccessor.EnumToString(eStrainIsHcTrain.HcTrain) && item.RosenNo != rosenEntity.RosenNo && item.RosenIsSelected);
                // With no other selected route, the remembered kind is reset from this item alone,
                // possibly to null.
                if (filteredList.Count() == 0)
                {
                    // 割引快適選択されていない場合
                    if (arg.KiwariKubun == EnumProccessor.EnumToString(Category.OtofuriKyushoKbn))
                    {
                        // 選択したのが割引快適該当であれば値を入れる
                        EntScreenData.ChoiceOtoKyuKbn = arg.OtokyuSyoKbn;
                    }
                    else
                    {
                        // 選択したのが割引快適該当以外はNone
                        EntScreenData.ChoiceOtoKyuKbn = null;
                    }
                }
                // 特割快適同時選択ルートを検索
                else if (JudgeOtoKyuDiscount(filteredList.ToList()))
                {
                    // A non-Otofuri item, or one of the same kind, is accepted and leaves
                    // ChoiceOtoKyuKbn as it was.
                    if (arg.KiwariKubun != EnumProccessor.EnumToString(Category.OtofuriKyushoKbn) || arg.OtokyuSyoKbn == EntScreenData.ChoiceOtoKyuKbn)
                    {
                        // 割引快適選択されているルートがある場合
                    }
                    else
                    {
                        // 割引快適同時選択できないモーダルを表示
                        SetDtaScrSttErrorCode("8018");
                        var errorMessage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018102");
                        ShowDisplayAlert(errorMessage);

                        // 座席選択、戻り列車選択ボタン非活性
                        EntScreenData.IsVisiableBtnDisableSeatSelection = true;
                        EntScreenData.IsVisiableBtnSeatSelection = false;
                        EntScreenData.IsVisiableBtnReturnTrainSelection = false;
                        // TotalAmountTotalPts表示制御
                        EntScreenData.IsVisibleTotalAmountLable = false;
                        EntScreenData.IsVisiableGridAmountAndPointScheduled = false;
                        // Rejected because another selected route still holds a different Otofuri
                        // kind.
                        return true;
                    }

                }
                // 画面上で全てのラベルの選択肢が「割引」と表示されていない場合
                // または選択したルートの選択肢が「割引快適」区分が含まれない場合は選択にする
                else
                {
                    // No other selected route holds a checked Otofuri item, so the remembered kind
                    // is taken from this item or cleared.
                    if (arg.KiwariKubun == EnumProccessor.EnumToString(Category.OtofuriKyushoKbn))
                    {
                        EntScreenData.ChoiceOtoKyuKbn = arg.OtokyuSyoKbn;
                    }
                    else
                    {
                        EntScreenData.ChoiceOtoKyuKbn = null;
                    }
                }
            }
            else
            {
                // 割引快適区分が何も選択されていない場合
                if (arg.KiwariKubun == EnumProccessor.EnumToString(Category.OtofuriKyushoKbn))
                {
                    // Only an Otofuri item records a kind when none is remembered. Other items
                    // leave the value unchanged.
                    EntScreenData.ChoiceOtoKyuKbn = arg.OtokyuSyoKbn;
                }
            }
            // false means accepted.
            return false;
        }
        #endregion


        /// <summary>
        /// 割引快適同時取得可能判定
        /// </summary>
        /// <param name="rosenList">路線リスト</param>
        /// <returns></returns>
        private bool JudgeOtoKyuDiscount(List<RouteInformationAreaEntity> rosenList)
        {
            // 列車割引快適選択肢可否区分が「割引」もしくは「割引快適」を取得
            foreach (RouteInformationAreaEntity? rosenEntity in rosenList)
            {
                // First test: any discount entry of the OtofuriKyushoKbn category with CheckFlag
                // true makes the whole method return true. A route with null Discounts goes
                // straight to the frame scan.
                if (rosenEntity.Discounts != null)
                {
                    // 割引区分を取得して判定
                    foreach (var disCountItem in rosenEntity.Discounts.ViewDisCountBindingContext)
                    {
                        if (disCountItem.KiwariKubun == EnumProccessor.EnumToString(Category.OtofuriKyushoKbn) && disCountItem.CheckFlag == true)
                        {
                            return true;
                        }
                    }
                }
                // Scans frames Waku1 to Waku7 on each of the six facility objects. Each i checks
                // all six objects before moving to the next index, and the first hit returns.
                for (int i = 1; i <= 7; i++)
                {
                    if (rosenEntity.HazaFacility != null)
                    {
                        // Reads the property by name, so FacilityInfo must expose properties Waku1
                        // through Waku7 whose values are WakuInfo or null. A null frame is
                        // skipped.
                        var waku = (WakuInfo?)typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(rosenEntity.HazaFacility);
                        // Example: if Waku3 of RozaFacility is Otofuri and IsSelected, the result
                        // is true even though no discount entry is checked.
                        if (waku != null && waku.KiwakiKbn == EnumProccessor.EnumToString(Category.OtofuriKyushoKbn) && waku.IsSelected)
                        {
                            return true;
                        }
                    }
                    if (rosenEntity.HazaTrainDeskFacility != null)
                    {
                        var waku = (WakuInfo?)typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(rosenEntity.HazaTrainDeskFacility);
                        if (waku != null && waku.KiwakiKbn == EnumProccessor.EnumToString(Category.OtofuriKyushoKbn) && waku.IsSelected)
                        {
                            return true;
                        }
                    }

                    if (rosenEntity.RozaFacility != null)
                    {
                        var waku = (WakuInfo?)typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(rosenEntity.RozaFacility);
                        if (waku != null && waku.KiwakiKbn == EnumProccessor.EnumToString(Category.OtofuriKyushoKbn) && waku.IsSelected)
                        {
                            return true;
                        }
                    }
                    if (rosenEntity.RozaTrainDeskFacility != null)
                    {
                        var waku = (WakuInfo?)typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(rosenEntity.RozaTrainDeskFacility);
                        if (waku != null && waku.KiwakiKbn == EnumProccessor.EnumToString(Category.OtofuriKyushoKbn) && waku.IsSelected)
                        {
                            return true;
                        }
                    }
                    if (rosenEntity.AzaFacility != null)
                    {
                        var waku = (WakuInfo?)typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(rosenEntity.AzaFacility);
                        if (waku != null && waku.KiwakiKbn == EnumProccessor.EnumToString(Category.OtofuriKyushoKbn) && waku.IsSelected)
                        {
                            return true;
                        }
                    }

                    if (rosenEntity.FreeFacility != null)
                    {
                        var waku = (WakuInfo?)typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(rosenEntity.FreeFacility);
                        if (waku != null && waku.KiwakiKbn == EnumProccessor.EnumToString(Category.OtofuriKyushoKbn) && waku.IsSelected)
                        {
                            return true;
                        }
                    }

                }
            }
            // false for an empty list, or when no route has a checked Otofuri discount entry or a
            // selected Otofuri frame.
            return false;

        }
    }
