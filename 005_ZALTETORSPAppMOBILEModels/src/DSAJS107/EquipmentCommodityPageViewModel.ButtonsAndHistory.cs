/*
 * Handles the buttons on the equipment and commodity screen and keeps per-slot seat records in
 * localDataStore. The slot is picked from two fields of DtaScrStt: OrderHope (empty or No1, No2,
 * No3) and RoundTripKbn (Return or not), giving six pairs of Tlt and Itm store entries.
 * StopSpecifyingClicked resets the seat layout, the selected seats and the purchase items; for a
 * return trip it also replaces the current slot's Itm entry. SeatSelectionCleanHistory replaces
 * both entries of the slot with empty instances, and SeatSelectionUpdateHistory refills them from
 * the current seat list and items. IscheckedDiscount keeps one discount option selected per route
 * and enables the bottom buttons once every route has a selection.
 */
#region

using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS110;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Mopups.Pages;
using Mopups.Services;

#endregion

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107;

public partial class EquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
{
    /// <summary>
    ///     【検討状況】:OK
    ///     【概　　要】:""（内部座席指定停止ボタン＿中止_指定停止クリック）内部座席指定停止ボタン＿中止_指定停止クリック
    /// </summary>
    public void StopSpecifyingClicked()
    {
        //配席図表示応答
        localDataStore.SetDataStore(new DtaPHRslt());
        //選択された座席位置の一覧
        localDataStore.SetDataStore(new DtaTRList());
        //購入商品一覧
        localDataStore.SetDataStore(new DtaItems());
        // Screen state is read after the three resets above, and it decides whether one slot entry
        // is also cleared.
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        // Only a return trip with a desired order set clears a slot entry here, and only the Itm
        // entry, not the Tlt entry. Outbound trips, an empty OrderHope and values outside No1 to
        // No3 clear nothing beyond the three resets.
        if (dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.Return) && !string.IsNullOrEmpty(dtaScrStt.OrderHope))
        {
            // The stored string is turned back into an eDesireOrder so that it can be switched on.
            switch (EnumProccessor.GetEnumType<eDesireOrder>(dtaScrStt.OrderHope))
            {
                case eDesireOrder.No1:
                    //行程表意図有り座席情報（業務トランザクション）
                    localDataStore.SetDataStore(new DtaFRTItm());
                    localDataStore.SetDataStore(new DtaFRTItm());
                    break;
                case eDesireOrder.No2:
                    //行程表意図有り座席情報（業務トランザクション）
                    localDataStore.SetDataStore(new DtaSRTItm());
                    localDataStore.SetDataStore(new DtaSRTItm());
                    break;
                case eDesireOrder.No3:
                    //行程表意図有り座席情報（業務トランザクション）
                    localDataStore.SetDataStore(new DtaTRTItm());
                    localDataStore.SetDataStore(new DtaTRTItm());
                    break;
            }
        }

        // Called on every path, after all store entries above have been replaced.
        SetDtaScrSttStopSpecifyingClicked();
    }

    /// <summary>
    ///     【検討状況】:OK
    ///     【概　　要】:""（改札方法確認_配席図へボタン＿押下）改札方法確認_配席図へボタン＿押下
    /// </summary>
    public void GetNextScreenIDSeatSelection()
    {
        // ReservationKbn is stored as a string, so it is compared with the string form of each
        // enum value.
        var reservationKbn = localDataStore.GetDataStore<DtaScrStt>().ReservationKbn;
        // 空席案内モードを判定する
        if (reservationKbn == EnumProccessor.EnumToString(eReservationKbn.Normal))
        {
            // A normal reservation goes straight to the seat map. The navigation task is not
            // awaited, so this method returns at once.
            navigationService.NavigateChangeModalViewAsync<SeatMapPageViewModel>();
        }
        else if (reservationKbn == EnumProccessor.EnumToString(eReservationKbn.Specific) ||
                 reservationKbn == EnumProccessor.EnumToString(eReservationKbn.Limited))
        {
            // Specific and limited reservations go to seat type selection first. Any other value
            // navigates nowhere.
            navigationService.NavigateChangeModalViewAsync<SeatTypeSelectionPageViewModel>();
        }
    }

    /// <summary>
    ///     【検討状況】:OK
    ///     【概　　要】:計算することボタン
    /// </summary>
    public void btnShowCalculate()
    {
        // The indicator is shown before any work starts. The facility selection and the operation
        // log are written next, so both reflect the screen before the request is sent.
        _modelInstance.DoShowPopUpActivityIndicator();
        GetSelectedFacility(); //ユーザ操作情報：施設予約情報レコードに読み込む
        SetDtcIfdataOpeLog(BTN_EVENT_CALCULATE); // 計算ボタン・購入ボタン：操作LOG       
        // The result of the calculation is handled in CallBackTrainProductsInfo2Processing, not in
        // this method.
        _modelInstance.CallWebApi301Calculate(CallBackTrainProductsInfo2Processing);
    }

    /// <summary>
    ///     【検討状況】:OK
    ///     【概　　要】: 割引きラジオボタン選択 1班(ZALTETOR.SPApp.WRJE.ViewModel.WRJE210104.EquipmentCommodityPageViewModel)
    /// </summary>
    /// <param name="vacantSeat"></param>
    public void IscheckedDiscount(VacantSeatDataType vacantSeat)
    {
        // Only HcTrain route entries take part. The query is lazy, so it is evaluated again at the
        // latch lookup and at the final count, and it then sees the flags set in this loop.
        var discountLst = EntScreenData.RouteInformationAreaInfo.Where(x => x.StrainSkbt == EnumProccessor.EnumToString(eStrainIsHcTrain.HcTrain));
        foreach (var item in discountLst)
        {
            if (item.Discounts != null)
            {
                // Taken once per route before its options change, so it shows whether that route
                // had a selection before this click.
                var radioSelect = item.Discounts.ViewDisCountBindingContext.Where(x => x.CheckFlag == true).Count() != 0;
                foreach (var rad in item.Discounts.ViewDisCountBindingContext)
                {
                    // The clicked option is set and every other option is cleared. This covers
                    // every HcTrain route: for routes A and B, clicking A's second option sets it
                    // and clears A's other options and all of B's options.
                    if (rad == vacantSeat)
                    {
                        // With no prior selection, DiscountChoiceTestOne decides whether the click
                        // is refused.
                        if (!radioSelect)
                        {
                            // ラジオボタンが１つも選択されていない場合
                            // 選択フラグをTrueに設定
                            if (DiscountChoiceTestOne(vacantSeat, item))
                            {
                                // A refused click returns early. The caution message and the
                                // bottom area are skipped, and options already cleared in earlier
                                // routes stay cleared.
                                IsSelectedDiscountFlg = false;
                                return;
                            }
                            else
                            {
                                rad.CheckFlag = true;
                            }
                        }
                        else
                        {
                            // ラジオボタンが１つ以上選択されている場合
                            if (DiscountChoiceTestTwo(vacantSeat, item))
                            {
                                // 選択フラグをFalseに設定
                                IsSelectedDiscountFlg = false;
                                // When DiscountChoiceTestTwo refuses the change, the options of
                                // the first latched route that has discounts are all cleared
                                // instead.
                                var latchDiscount = discountLst.Where(sec => sec.LatchFlag && sec.Discounts != null).FirstOrDefault()?.Discounts;
                                if (latchDiscount != null)
                                {
                                    var discountList = latchDiscount.ViewDisCountBindingContext;
                                    if (discountList != null)
                                        discountList.ForEach(radio => radio.CheckFlag = false);
                                }
                                // Leaves before the caution and bottom-area steps, as in the first
                                // refusal case.
                                return;
                            }
                            else
                            {
                                rad.CheckFlag = true;
                            }
                        }
                    }
                    else
                    {
                        // Reached for every non-clicked option, including those in routes that do
                        // not hold the clicked option.
                        rad.CheckFlag = false;
                    }
                }
            }
        }

        // 注意事項変数初期化 : WRJE210104-S-049
        var strMessage = string.Empty;
        // 選択された列車のインデックスを取得し、条件に基づいてメッセージを設定 : WRJE210104-S-050
        if (vacantSeat.KiwariKubun == EnumProccessor.EnumToString(Category.SpecificCommuters))
        {
            // 空席案内画面.乗車券情報選択中.定期区分<- "2"（特別乗客）の場合、
            // 定期変更注意メッセージを設定:WRJE210104-S-051
            strMessage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018037");
        }
        // 注意事項を表示する
        if (strMessage != string.Empty)
        {
            //注意事項
            var cautionPopupWindow = new PopUpAlertDlog("ご注意事項", strMessage, "OK", null, ShowSystemAlertDialog);

            // Shown only when the comment lookup gave a non-empty text, that is, for a
            // SpecificCommuters option. The push is not awaited, so the code below runs while the
            // dialog is still open.
            MopupService.Instance.PushAsync(cautionPopupWindow);
        }

        // Runs only when every HcTrain route has RosenIsSelected. With no HcTrain routes both
        // counts are zero, so the bottom area is still set up.
        if (discountLst.Where(item => item.RosenIsSelected).Count() == discountLst.Count())
        {
            // The bottom area is filled before the buttons are enabled on the same screen data.
            setBottomArea(EntScreenData);
            EnableBottomButton(EntScreenData, true);
        }

        // Cleared here as well as on both early returns, so the flag is false whenever this method
        // ends.
        IsSelectedDiscountFlg = false;
    }

    /// <summary>
    ///     【検討状況】:OK
    ///     【概　　要】:空席案内情報削除
    /// </summary>
    public void SeatSelectionCleanHistory()
    {
        // Null, empty or No1 selects the first slot pair; No2 and No3 select the others. Any other
        // value clears nothing.
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        if (string.IsNullOrEmpty(dtaScrStt.OrderHope) || dtaScrStt.OrderHope == EnumProccessor.EnumToString(eDesireOrder.No1))
        {
            // Non-return trips use the outbound (OB) pair and return trips use the RT pair. Both
            // the Tlt and Itm entries are replaced with new empty instances.
            if (dtaScrStt.RoundTripKbn != EnumProccessor.EnumToString(eRoundTripClassification.Return))
            {
                //行程表去内座席空席情報（トランザクション）
                localDataStore.SetDataStore(new DtaFOBTlt());
                 // The Itm entry is reset together with its Tlt entry, so the two never hold data
                 // from different selections.
                 localDataStore.SetDataStore(new DtaFOBItm());
            }
            else if (dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.Return))
            {
                //行程表復内座席空席情報（トランザクション）
                localDataStore.SetDataStore(new DtaFRTTlt());
                localDataStore.SetDataStore(new DtaFRTItm());
            }
        }
        else if(dtaScrStt.OrderHope == EnumProccessor.EnumToString(eDesireOrder.No2))
        {
            // 下段
            if (dtaScrStt.RoundTripKbn != EnumProccessor.EnumToString(eRoundTripClassification.Return))
            {
                //行程表去内座席空席情報（トランザクション）
                localDataStore.SetDataStore(new DtaSOBTlt());
                // Same reset as above, for the No2 slot.
                localDataStore.SetDataStore(new DtaSOBItm());
            }
            else if (dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.Return))
            {
                //行程表復内座席空席情報（トランザクション）
                localDataStore.SetDataStore(new DtaSRTTlt());
                localDataStore.SetDataStore(new DtaSRTItm());
            }
        }
        else if (dtaScrStt.OrderHope == EnumProccessor.EnumToString(eDesireOrder.No3))
        {
            // 通路側
            if (dtaScrStt.RoundTripKbn != EnumProccessor.EnumToString(eRoundTripClassification.Return))
            {
                //行程表去内座席空席情報（トランザクション）
                localDataStore.SetDataStore(new DtaTOBTlt());
                // Same reset as above, for the No3 slot.
                localDataStore.SetDataStore(new DtaTOBItm());
            }
            else if (dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.Return))
            {
                //行程表復内座席空席情報（トランザクション）
                localDataStore.SetDataStore(new DtaTRTTlt());
                localDataStore.SetDataStore(new DtaTRTItm());
            }
        }
    }

    /// <summary>
    ///     【検討状況】:OK
    ///     【概　　要】:空席案内情報更新
    /// </summary>
    public void SeatSelectionUpdateHistory()
    {
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        // The current seat list and items are deep-copied before any store entry is replaced. The
        // saved slot then does not share objects with the live selection, which later clicks
        // change.
        var mTR = localDataStore.GetDataStore<DtaTRList>().DeepCopy();
        var dtaItms = setDtaItems().DeepCopy();
        // Slot selection is the same as in SeatSelectionCleanHistory: null or empty is treated as
        // No1.
        if (dtaScrStt.OrderHope == null || dtaScrStt.OrderHope == string.Empty || dtaScrStt.OrderHope == EnumProccessor.EnumToString(eDesireOrder.No1))
        {
            if (dtaScrStt.RoundTripKbn != EnumProccessor.EnumToString(eRoundTripClassification.Return))
            {
                //行程表去内座席空席情報（トランザクション）
                localDataStore.SetDataStore(new DtaFOBTlt());
                // The new instance is stored, read back, filled and stored again. Its Tlt list
                // becomes the result of SetDtaTRList applied to a new, empty DtaTRList.
                var dtaFOBTlt = localDataStore.GetDataStore<DtaFOBTlt>();
                dtaFOBTlt.Fobtlt = new DtaTRList();
                dtaFOBTlt.Fobtlt = SetDtaTRList(dtaFOBTlt.Fobtlt);
                localDataStore.SetDataStore(dtaFOBTlt);
                //行程表意図有り座席情報（業務トランザクション）
                localDataStore.SetDataStore(new DtaFOBItm());
                var dtaFOBItm = localDataStore.GetDataStore<DtaFOBItm>();
                // The deep-copied items go into only one slot, because exactly one branch runs per
                // call.
                dtaFOBItm.Fobitm = dtaItms;
                localDataStore.SetDataStore(dtaFOBItm);
            }
            else if (dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.Return))
            {
                //行程表復内座席空席情報（トランザクション）
                localDataStore.SetDataStore(new DtaFRTTlt());
                var dtaFRTTlt = localDataStore.GetDataStore<DtaFRTTlt>();
                dtaFRTTlt.Frttlt = new DtaTRList();
                // Same fill as the outbound branch, for the return slot of No1.
                dtaFRTTlt.Frttlt = SetDtaTRList(dtaFRTTlt.Frttlt);
                localDataStore.SetDataStore(dtaFRTTlt);
                //行程表意図有り座席情報（業務トランザクション）
                localDataStore.SetDataStore(new DtaFRTItm());
                var dtaFRTItm = localDataStore.GetDataStore<DtaFRTItm>();
                dtaFRTItm.Frtitm = dtaItms;
                localDataStore.SetDataStore(dtaFRTItm);
            }
        }
        // 下段
        else if(dtaScrStt.OrderHope == EnumProccessor.EnumToString(eDesireOrder.No2))
        {
            if (dtaScrStt.RoundTripKbn != EnumProccessor.EnumToString(eRoundTripClassification.Return))
            {
                //行程表去内座席空席情報（トランザクション）
                localDataStore.SetDataStore(new DtaSOBTlt());
                var dtaSOBTlt = localDataStore.GetDataStore<DtaSOBTlt>();
                dtaSOBTlt.Sobtlt = new DtaTRList();
                // Same fill for the outbound slot of No2.
                dtaSOBTlt.Sobtlt = SetDtaTRList(dtaSOBTlt.Sobtlt);
                localDataStore.SetDataStore(dtaSOBTlt);
                //行程表意図有り座席情報（業務トランザクション）
                localDataStore.SetDataStore(new DtaSOBItm());
                var dtaSOBItm = localDataStore.GetDataStore<DtaSOBItm>();
                dtaSOBItm.Sobitm = dtaItms;
                localDataStore.SetDataStore(dtaSOBItm);
            }
            else if (dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.Return))
            {
                //行程表復内座席空席情報（トランザクション）
                localDataStore.SetDataStore(new DtaSRTTlt());
                var dtaSRTTlt = localDataStore.GetDataStore<DtaSRTTlt>();
                dtaSRTTlt.Srttlt = new DtaTRList();
                // Same fill for the return slot of No2.
                dtaSRTTlt.Srttlt = SetDtaTRList(dtaSRTTlt.Srttlt);
                localDataStore.SetDataStore(dtaSRTTlt);
                //行程表意図有り座席情報（業務トランザクション）
                localDataStore.SetDataStore(new DtaSRTItm());
                var dtaSRTItm = localDataStore.GetDataStore<DtaSRTItm>();
                dtaSRTItm.Srtitm = dtaItms;
                localDataStore.SetDataStore(dtaSRTItm);
            }
        }
        // 通路側
        else if(dtaScrStt.OrderHope == EnumProccessor.EnumToString(eDesireOrder.No3))
        {
            if (dtaScrStt.RoundTripKbn != EnumProccessor.EnumToString(eRoundTripClassification.Return))
            {
                //行程表去内座席空席情報（トランザクション）
                localDataStore.SetDataStore(new DtaTOBTlt());
                var dtaTOBTlt = localDataStore.GetDataStore<DtaTOBTlt>();
                dtaTOBTlt.Tobtlt = new DtaTRList();
                // Same fill for the outbound slot of No3.
                dtaTOBTlt.Tobtlt = SetDtaTRList(dtaTOBTlt.Tobtlt);
                localDataStore.SetDataStore(dtaTOBTlt);
                //行程表意図有り座席情報（業務トランザクション）
                localDataStore.SetDataStore(new DtaTOBItm());
                var dtaTOBItm = localDataStore.GetDataStore<DtaTOBItm>();
                dtaTOBItm.Tobitm = dtaItms;
                localDataStore.SetDataStore(dtaTOBItm);
            }
            else if (dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.Return))
            {
                //行程表復内座席空席情報（トランザクション）
                localDataStore.SetDataStore(new DtaTRTTlt());
                var dtaTRTTlt = localDataStore.GetDataStore<DtaTRTTlt>();
                dtaTRTTlt.Trttlt = new DtaTRList();
                // Same fill for the return slot of No3.
                dtaTRTTlt.Trttlt = SetDtaTRList(dtaTRTTlt.Trttlt);
                localDataStore.SetDataStore(dtaTRTTlt);
                //行程表意図有り座席情報（業務トランザクション）
                localDataStore.SetDataStore(new DtaTRTItm());
                var dtaTRTItm = localDataStore.GetDataStore<DtaTRTItm>();
                // The items copy taken at the start is stored here.
                dtaTRTItm.Trtitm = dtaItms;
                localDataStore.SetDataStore(dtaTRTItm);
            }
        }
    }
}
