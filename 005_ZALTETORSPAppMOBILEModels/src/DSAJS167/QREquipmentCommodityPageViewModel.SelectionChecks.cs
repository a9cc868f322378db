/*
 * Validates the equipment and commodity selection screen and handles facility and seat-selection
 * clicks. It reads shared state from localDataStore: screen status, point balance, booking detail
 * and the selected item stores. The check methods return an empty string when the check passes.
 * Otherwise they record an error code through SetDtaScrSttErrorCode and return a comment text for
 * the caller to show. FacilitySelected builds the alert text and stores the chosen waku in
 * mWakuInfo. ProductSelectedCheckFailure then reads that field to refresh the screen and clears
 * it.
 */
using System.Threading.Tasks;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using Mopups.Services;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167;

/// <summary>
///     設備商品選択画面のベースビューモデル
/// </summary>
public partial class QREquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
{
    /// <summary>
    /// ポイント残高チェック
    /// </summary>
    /// <returns></returns>
    public string CheckPointBalance()
    {
        // Every branch below either returns an empty string or sets isErr. pointTotal falls back
        // to 0 when TotalPoints is null. The line below takes RiyoPointTotal from the first
        // payment only, or uses 0 when Payments is null or empty.
        Boolean isErr = false;
        //「DTA_SCR_STT」情報取得
        DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        //「DTU_POINTS」.TOTAL_POINTSを取得
        int pointTotal = localDataStore.GetDataStore<DtuPoints>().TotalPoints ?? 0;
        //「DTA_NADTIL」情報を取得
        DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
        //「DTA_NADTIL」.PAYMENTS.RIYO_POINT_TOTALを取得
        var nadtilRiyoPointTotal = dtaNadtil.Payments != null && dtaNadtil.Payments.Count() != 0 ? dtaNadtil.Payments[0].RiyoPointTotal : 0;
        // Normal applications compare the points to use against pointTotal alone. For example,
        // with RoundTripKbn "3", RyPointSumOuro 300, _totalUesdPoints 200 and pointTotal 450, the
        // sum of 500 exceeds 450 and the check fails.
        if (dtaScrStt.OperationMode != "5" && dtaScrStt.OperationMode != "8")
        {
            #region 通常申込 OperationMode=5,8以外

            //片道発券
            if (dtaScrStt.RoundTripKbn == "1" || dtaScrStt.RoundTripKbn == "2")
            {
                //「DTU_POINTS」.TOTAL_POINTS >=「DTA_SCR_STT」.TOTAL_UESD_POINTSの場合
                if (_totalUesdPoints <= pointTotal)
                {
                    // Passes when the points to use fit within the balance, with equality allowed.
                    return string.Empty;
                }
                isErr = true;
            }
            //往復発券
            else if (dtaScrStt.RoundTripKbn == "3")
            {
                //(「DTA_SCR_STT」.RY_POINT_SUM_OURO ?? 0) + 「DTA_SCR_STT」.TOTAL_UESD_POINTS
                int pointSum = (dtaScrStt.RyPointSumOuro ?? 0) + _totalUesdPoints;
                //DTU_POINTS.TOTAL_POINTS >= pointSum
                if (pointSum <= pointTotal)
                {
                    return string.Empty;
                }
                isErr = true;
            }
            #endregion
        }
        else if (dtaScrStt.OperationMode == "5")
        {
            #region 取消人変更 OperationMode=5
            //片道発券
            if (dtaScrStt.RoundTripKbn == "1")
            {
                //「DTU_POINTS」.TOTAL_POINTS + 「DTA_NADTIL」.PAYMENTS.RIYO_POINT_TOTALの場合
                if (_totalUesdPoints <= (pointTotal + nadtilRiyoPointTotal))
                {
                    // Mode 5 adds the first payment's RiyoPointTotal to the balance. For example,
                    // using 500 against a balance of 300 plus 250 passes, because 500 <= 550.
                    return string.Empty;
                }
                isErr = true;
            }
            //往復発券
            else if (dtaScrStt.RoundTripKbn == "3")
            {
                //往路取消の場合
                if (dtaScrStt.KhenkoKbnOuro == "1")
                {
                    //Sum（「DTA_SCR_STT」.RY_POINT_SUM_OURO ?? 0，「DTA_SCR_STT」.TOTAL_UESD_POINTS）<= Sum（「DTU_POINTS」.TOTAL_POINTS，「DTA_NADTIL」.PAYMENTS.RIYO_POINT_TOTAL）の場合
                    if (((dtaScrStt.RyPointSumOuro ?? 0) + _totalUesdPoints) <= (pointTotal + nadtilRiyoPointTotal))
                    {
                        return string.Empty;
                    }
                    isErr = true;
                }
                else
                {
                    //Sum（「DTA_NADTIL」.RESERVATIONS.SECTIONS.RIYOU_POINT）<= Sum（「DTU_POINTS」.TOTAL_POINTS，「DTA_NADTIL」.PAYMENTS.RIYO_POINT_TOTAL）の場合
                    int outwardRiyouPoints = dtaNadtil.Reservations.ToList().Where(data => data.OfukuKbn == "1").Select(x => x.Sections.ToList().Select(p => p.RiyouPoint).Sum()).Sum();
                    // Adds up RiyouPoint over every section of every reservation with OfukuKbn
                    // "1". _totalUesdPoints is not part of this comparison.
                    if (outwardRiyouPoints <= (pointTotal + nadtilRiyoPointTotal))
                    {
                        return string.Empty;
                    }
                    isErr = true;
                }
            }
            #endregion
        }
        else if (dtaScrStt.OperationMode == "8")
        {
            #region ECO運賃 OperationMode=8
            //Sum（「DTA_NADTIL」.RESERVATIONS.SECTIONS.RIYOU_POINT + 「DTA_SCR_STT」.TOTAL_UESD_POINTS）<= Sum（「DTU_POINTS」.TOTAL_POINTS，「DTA_NADTIL」.PAYMENTS.RIYO_POINT_TOTAL）の場合
            int outwardRiyouPoints = dtaNadtil.Reservations.ToList().Where(data => data.OfukuKbn == "1").Select(x => x.Sections.ToList().Select(p => p.RiyouPoint).Sum()).Sum();
            // Mode 8 adds the outward reservation points to the new usage. For example, 200 + 400
            // = 600 against 300 + 250 = 550 fails.
            if ((_totalUesdPoints + outwardRiyouPoints) <= (pointTotal + nadtilRiyoPointTotal))
            {
                return string.Empty;
            }
            isErr = true;

            #endregion
        }

        // isErr stays false only when RoundTripKbn matches none of the branch's values, such as
        // mode 5 with "2". That case returns an empty string and the check passes.
        if (isErr == true)
        {
            // Records the error code first, then returns comment 018155 for the caller to display.
            SetDtaScrSttErrorCode("8019");
            return localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018155");
        }
        return string.Empty;
    }

    /// <summary>
    /// Runs only when ReservationKbn is "1" and CheckSelectWakuInfoIsAllFreeSheet reports true.
    /// One-way trips always get comment 018156. Round trips pick the item store from OrderHope:
    /// null, empty or "1" use DtaFOBItm, "2" uses DtaSOBItm and "3" uses DtaTOBItm. Any other
    /// OrderHope value produces no comment.
    /// </summary>
    public string CheckEquipmentProductSelection(QREquipmentCommodityPageEntity aEntScreenData)
    {
        var comment = string.Empty;
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        if (dtaScrStt.ReservationKbn == "1" && CheckSelectWakuInfoIsAllFreeSheet())
        {
            if (dtaScrStt.RoundTripKbn == "1")
            {
                comment = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018156");
            }
            else if (dtaScrStt.RoundTripKbn == "3")
            {
                if (dtaScrStt.OrderHope == null || dtaScrStt.OrderHope == string.Empty || dtaScrStt.OrderHope == "1")
                {
                    if (CheckTargetEquipmentInfoIsAllFreeSheet(localDataStore.GetDataStore<DtaFOBItm>().Fobitm.Sections))
                    {
                        comment = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018156");
                    }
                }
                else if (dtaScrStt.OrderHope == "2")
                {
                    if (CheckTargetEquipmentInfoIsAllFreeSheet(localDataStore.GetDataStore<DtaSOBItm>().Sobitm.Sections))
                    {
                        comment = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018156");
                    }
                }
                else if (dtaScrStt.OrderHope == "3")
                {
                    if (CheckTargetEquipmentInfoIsAllFreeSheet(localDataStore.GetDataStore<DtaTOBItm>().Tobitm.Sections))
                    {
                        comment = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018156");
                    }
                }
            }
        }
        // Error code 8021 is set only when a comment was chosen, so a passing check leaves the
        // stored error code untouched.
        if (comment != string.Empty)
        {
            SetDtaScrSttErrorCode("8021");
        }
        return comment;
    }
    /// <summary>
    /// Returns false only when all of these hold: both discount ticket lists are non-empty,
    /// ChangeAfterStartUseFlg isn't "1", OperationMode isn't "8", RoundTripKbn is "3", and either
    /// depart guide string is null or empty. Every other combination returns true.
    /// </summary>
    private bool CheckGetTicketInfo()
    {
        if (_itemsDiscountFareTicketOneWayOutward != null && _itemsDiscountFareTicketOneWayOutward.Count > 0 && _itemsDiscountFareTicketOneWayReturnward != null && _itemsDiscountFareTicketOneWayReturnward.Count > 0)
        {
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            if (dtaScrStt.ChangeAfterStartUseFlg == "1")
            {
                return true;
            }
            if (dtaScrStt.OperationMode == "8")
            {
                return true;
            }
            if (dtaScrStt.RoundTripKbn != "3")
            {
                return true;
            }
            if (string.IsNullOrEmpty(_departGuideDsp) || string.IsNullOrEmpty(_departGuideReturnDsp))
            {
                // Before raising ERROR_QR_NOT_HANDLED, sets the parent transition state and
                // replaces the TR list and item stores with new empty instances.
                SetDtaScrSttTransitionParent();
                localDataStore.SetDataStore(new DtaTRList());
                localDataStore.SetDataStore(new DtaItems());
                ViewModelSelfEvent(ERROR_QR_NOT_HANDLED);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Stores the points that CheckPointBalance compares against the balance, so this value has to
    /// be set before that check runs.
    /// </summary>
    public void SetTotalUesdPoints(int aTotalUesdPoints)
    {
        _totalUesdPoints = aTotalUesdPoints;
    }
    /// <summary>
    /// 対象の設備情報がすべて設備シート
    /// </summary>
    /// <param name="aTarget"></param>
    /// <returns></returns>
    private bool CheckTargetEquipmentInfoIsAllFreeSheet(ItemsSection[] aTarget)
    {
        var allFreeSeats = true;

        foreach (var itemSection in aTarget)
        {
            // A section whose Facilities is null ends the scan at once with false, even if earlier
            // sections matched.
            if (itemSection.Facilities == null)
            {
                allFreeSeats = false;
                break;
            }
            // Every facility is scanned and the loop does not stop on the first mismatch. A
            // section with an empty facility array leaves allFreeSeats unchanged, so an empty aTarget
            // yields true.
            itemSection.Facilities.ToList().ForEach(itemFacilities =>
            {
                // Any facility whose SeShubetu isn't "9" makes the whole result false.
                if (itemFacilities.SeShubetu != "9")
                {
                    allFreeSeats = false;
                }
            });
        }
        return allFreeSeats;
    }
    /// <summary>
    ///     座席指定へ進むボタンクリック
    /// </summary>
    private async Task OnClickedbtnSeatSelection()
    {
        // The equipment check runs only when at least one route has StrainSkbt "1". On failure an
        // alert is shown and none of the later steps run.
        if (EntScreenData.RouteInformationAreaInfo.Any(x => x.StrainSkbt == "1"))
        {
            var errorMessage = CheckEquipmentProductSelection(EntScreenData);
            if (errorMessage != string.Empty)
            {
                ShowDisplayAlert(errorMessage);
                return;
            }
        }
        //設備選択チェックを行う
        CheckSelectedFacility();
        // These three steps run before the operation log and the seat-selection status are
        // written.
        SeatSelectionUpdateHistory();
        CheckDiscount();

        // The operation log kind depends on the button text. The first-time text logs
        // SEAT_SELECTION_NEXT, and any other text logs EDIT_SEAT_SELECTION_NEXT.
        if (EntScreenData.BtnDisableSeatSelectionText == OPE_LOG_NEXT_SEAT_SELECTION_STRING)
        {
            SetDtcIfdataOpeLog(OpeLogKbn.SEAT_SELECTION_NEXT);
        }
        else
        {
            SetDtcIfdataOpeLog(OpeLogKbn.EDIT_SEAT_SELECTION_NEXT);
        }

        // SuspendOrDelayCautionDispJudge can be evaluated twice below, once per comparison. The
        // next screen ID is set only when neither caution event is raised.
        SetDtaScrSttSeatSelection();

        //「020127 運行一時中止の場合」「020129 運行一時中止・遅延の可能性があるか当日判定ありの場合」を監視
        if (SuspendOrDelayCautionDispJudge() == SUSPEND_OR_DELAY_CAUTION_POPUP_DISP_20127)
        {
            ViewModelSelfEvent(SHOW_SUSPEND_OR_DELAY_CAUTION_20127);
        }
        else if (SuspendOrDelayCautionDispJudge() == SUSPEND_OR_DELAY_CAUTION_POPUP_DISP_20129)
        {
            ViewModelSelfEvent(SHOW_SUSPEND_OR_DELAY_CAUTION_20129);
        }
        else
        {
            // 代表画面ID設定
            GetNextScreenIDSeatSelection();
            // This is the method's only await, so every earlier step runs synchronously on the
            // caller's path.
            await Task.Delay(1);
        }
    }

    /// <summary>
    /// With exactly one selected waku, that waku is selected unless it is disabled. Its OtoKyuKbn
    /// is kept only when it is UNREADABLE or SEATED. Otherwise the method counts facility groups
    /// and may auto-select.
    /// </summary>
    private void InitSelectedChange(QRRouteInformationAreaEntity rosenArea, QREquipmentCommodityPageEntity aEntity)
    {
        var selectedWakus = GetSelectedWakuInfo(rosenArea);
        if (selectedWakus.Count == 1)
        {
            if (!selectedWakus[0].WakuIsEnabled)
            {
                return;
            }
            selectedWakus[0].IsSelected = true;
            GetSelectedIcon(selectedWakus[0]);
            rosenArea.RosenIsSelected = true;
            if (selectedWakus[0].OtoKyuKbn == eRyowari.UNREADABLE || selectedWakus[0].OtoKyuKbn == eRyowari.SEATED)
            {
                // 自由席乗車変更可能区分の保持領域にセット
                aEntity.ChoiceOtoKyuKbn = EnumProccessor.EnumToString(selectedWakus[0].OtoKyuKbn);
            }
        }
        else
        {
            // Counts how many of the six facility groups pass CheckFullSeat. For example, if only
            // the Haza and Free groups pass, the count is 2 and neither auto-selection branch
            // runs.
            var openFacilityCount = 0;
            if (CheckFullSeat(rosenArea.LatchFlag, rosenArea.HazaFacility))
            {
                openFacilityCount++;
            }
            if (CheckFullSeat(rosenArea.LatchFlag, rosenArea.HazaTrainDeskFacility))
            {
                openFacilityCount++;
            }
            if (CheckFullSeat(rosenArea.LatchFlag, rosenArea.RozaFacility))
            {
                openFacilityCount++;
            }
            if (CheckFullSeat(rosenArea.LatchFlag, rosenArea.RozaTrainDeskFacility))
            {
                openFacilityCount++;
            }
            if (CheckFullSeat(rosenArea.LatchFlag, rosenArea.AzaFacility))
            {
                openFacilityCount++;
            }
            if (CheckFullSeat(rosenArea.LatchFlag, rosenArea.FreeFacility))
            {
                openFacilityCount++;
            }
            if (!rosenArea.LatchFlag && openFacilityCount == 1)
            {
                var hasKikakuReservation = false;
                // Takes the first ticket whose RosenB equals this route's RosenNo, or null when
                // none matches.
                var ticket = InnerData.tickets.Where(item => item.RosenB == rosenArea.RosenNo).FirstOrDefault();
                if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "8")
                {
                    if (localDataStore.GetDataStore<DtaNadtil>() != null && localDataStore.GetDataStore<DtaNadtil>().Reservations != null && localDataStore.GetDataStore<DtaNadtil>().Reservations.Count() != 0)
                    {
                        foreach (var reservation in localDataStore.GetDataStore<DtaNadtil>().Reservations.ToList().Where(x => x.OfukuKbn == "1"))
                        {
                            if (reservation.Sections != null)
                            {
                                // Sets the flag when a section has a RyoukinKikakucd in inKikaku
                                // and boarding and alighting stations equal to the ticket's.
                                hasKikakuReservation = reservation.Sections.ToList().Where(sec => inKikaku.Contains(sec.RyoukinKikakucd) && sec.JekiCd == ticket.JEkico && sec.KekiCd == ticket.KEkiCd).Count() != 0;
                                // Only the first outward reservation with non-null Sections
                                // decides the flag.
                                break;
                            }
                        }
                    }
                }
                else if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "3" && localDataStore.GetDataStore<DtaFOBItm>() != null && localDataStore.GetDataStore<DtaFOBItm>().Fobitm != null && localDataStore.GetDataStore<DtaFOBItm>().Fobitm.ExTickets.Count() != 0)
                {
                    // Outside mode 8, extra tickets are examined only for round trips whose
                    // DtaFOBItm holds at least one ExTicket.
                    foreach (var exTicket in localDataStore.GetDataStore<DtaFOBItm>().Fobitm.ExTickets.ToList().Where(x => x.JEkico == ticket.JEkico && x.KEkiCd == ticket.KEkiCd))
                    {
                        // Only the first extra ticket with matching boarding and alighting
                        // stations decides hasKikakuReservation; later matches are never looked at.
                        hasKikakuReservation = exTicket.ExFacilities.ToList().Where(exFac => inKikaku.Contains(exFac.RyoKikakuCd)).Count() != 0;
                        break;
                    }
                }
                if (hasKikakuReservation)
                {
                    // Every waku whose KikakuCode is in inKikaku becomes enabled and selected and
                    // marks the route selected. All other waku get the inactive icon.
                    foreach (var item in GetAllWakuInfo(rosenArea))
                    {
                        if (inKikaku.Contains(item.KikakuCode))
                        {
                            // The condition is already true in this branch, so this always enables
                            // the waku.
                            item.WakuIsEnabled = inKikaku.Contains(item.KikakuCode);
                            item.IsSelected = true;
                            GetSelectedIcon(item);
                            rosenArea.RosenIsSelected = true;
                        }
                        else
                        {
                            InactiveIcon(item);
                        }
                    }
                }
            }
            else if (rosenArea.LatchFlag && openFacilityCount == 1)
            {
                // For a latched route with exactly one group passing, the route is marked selected
                // and the seat latch choice is applied.
                rosenArea.RosenIsSelected = true;
                ChoiceSeatLatch(rosenArea);
            }
        }
    }

    /// <summary>
    /// When exactly three routes have StrainSkbt "1" and all are latched, each one's discount
    /// calculate button switches to its disabled form. The alert text is then assembled from up to
    /// three comments, with a blank line between them. For example, 018037 plus 018175 gives
    /// "first\n\nsecond".
    /// </summary>
    public async Task FacilitySelected(QRRouteInformationAreaEntity.FacilityInfo.WakuInfo arg, QREquipmentCommodityPageEntity aEntScreenData)
    {
        var qrRouteList = aEntScreenData.RouteInformationAreaInfo.Where(x => x.StrainSkbt == "1");
        if (qrRouteList.Count() == 3)
        {
            if (qrRouteList.Where(item => item.LatchFlag == false).Count() == 0)
            {
                foreach (var item in qrRouteList)
                {
                    if (item.Discounts != null)
                    {
                        item.Discounts.IsShowDisableCalculate = true;
                        item.Discounts.IsShowCalculate = false;
                    }
                }
            }
        }
        var alertComment = string.Empty;
        // routeInfo is read below only when a discount rate list is non-null, because the || and
        // && checks short-circuit.
        var routeInfo = aEntScreenData.RouteInformationAreaInfo.Where(x => x.RosenNo == arg.RosenNo).FirstOrDefault();

        // Comment 018037 applies when KiwakiKbn is "10", or when a discount rate list exists and
        // the route isn't latched.
        if (arg.KiwakiKbn == "10"
            || ((_discountRateInfoList != null || _discountRateInfoReturnList != null) && routeInfo.LatchFlag == false))
        {
            alertComment = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018037");
        }

        if (arg.seShubetu == "7")
        {
            // Compares against a fixed Japanese literal, so the comment text must match exactly.
            if (arg.GcSkbtComment == "飲料・軽食なし")
            {
                if (alertComment != string.Empty)
                {
                    alertComment = alertComment + "\n\n";
                }
                alertComment = alertComment + localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018038");
            }
        }

        // Applies to train-desk and animal open-seat facilities whose TrainDeskComment equals
        // TrainDesk.
        if (arg.seShubetu == EnumProccessor.EnumToString(eFacilityType.TRAINDESK) || arg.seShubetu == EnumProccessor.EnumToString(eFacilityType.OPEN_SEAT_ANIMAL))
        {
            if (arg.TrainDeskComment == TrainDesk)
            {
                if (alertComment != string.Empty)
                {
                    alertComment = alertComment + "\n\n";
                }
                alertComment = alertComment + localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018175");
            }
        }

        // Stored here because ProductSelectedCheckFailure reads mWakuInfo for the route number and
        // then clears it.
        mWakuInfo = arg;

        if (alertComment != string.Empty)
        {
            // The dialog is given ProductSelectedCheckFailure, the same method called directly
            // below when there is no alert text.
            var dialog = new PopUpAlertDlog("ご注意事項", alertComment, "OK", ProductSelectedCheckFailure, ShowSystemAlertDialog);
            await MopupService.Instance.PushAsync(dialog);
        }
        else
        {
            ProductSelectedCheckFailure();
        }

    }

    private QRRouteInformationAreaEntity.FacilityInfo.WakuInfo mWakuInfo { get; set; }

    /// <summary>
    /// Callers can't await this async void method, so FacilitySelected returns before the 300 ms
    /// delay and the screen edit finish.
    /// </summary>
    private async void ProductSelectedCheckFailure()
    {

        await Task.Delay(300);
        // EditScreen uses the stored waku's RosenNo together with the screen entity field, not the
        // entity passed to FacilitySelected.
        EditScreen(mWakuInfo.RosenNo, _entScreenData);
        IsSelectedFacilityFlg = false;
        // Clearing the field means each stored selection drives only one screen refresh.
        mWakuInfo = null;
    }

    /// <summary>
    /// 設備選択時の競合チェック
    /// </summary>
    /// <param name="arg"></param>
    /// <param name="rosenEntity"></param>
    /// <param name="funcType"></param>
    public bool ChoiceTestOne(QRRouteInformationAreaEntity.FacilityInfo.WakuInfo arg, QRRouteInformationAreaEntity rosenEntity ,int funcType)
    {
        //競合チェック
        if (funcType == 2)//指定席の場合
        {
            // A conflict is possible only for reserved seats (funcType 2) whose KiwakiKbn is "10".
            // Every other case just marks the route selected and returns false.
            if (arg.KiwakiKbn == "10")
            {

                // A recorded ChoiceOtoKyuKbn of "1" or "2" must match this waku. For example,
                // recorded "1" with this waku's "2" fails with error 8018 and alert 018102.
                if (EntScreenData.ChoiceOtoKyuKbn == "1" || EntScreenData.ChoiceOtoKyuKbn == "2")
                {
                    if (EnumProccessor.EnumToString(arg.OtoKyuKbn) == EntScreenData.ChoiceOtoKyuKbn)
                    {
                        rosenEntity.RosenIsSelected = true;
                    }
                    else
                    {
                        SetDtaScrSttErrorCode("8018");

                        var msg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018102");
                        ShowDisplayAlert(msg);
                        // True means the selection was rejected and the route's selected flag was
                        // not set.
                        return true;
                    }
                }
                else
                {
                    // When no value has been recorded yet, this waku's OtoKyuKbn becomes the value
                    // that later selections must match.
                    rosenEntity.RosenIsSelected = true;
                    // 自由席乗車変更可能区分の保持領域にセット
                    EntScreenData.ChoiceOtoKyuKbn = EnumProccessor.EnumToString(arg.OtoKyuKbn);
                }
            }
            else
            {
                rosenEntity.RosenIsSelected = true;
            }
        }
        else//特急券の場合
        {
            rosenEntity.RosenIsSelected = true;
        }
        // False means there was no conflict and the route is now marked selected.
        return false;
    }
}
