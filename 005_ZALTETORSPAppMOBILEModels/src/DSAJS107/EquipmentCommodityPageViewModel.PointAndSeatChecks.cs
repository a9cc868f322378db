/*
 * Validates the equipment and commodity page before it moves on to seat selection. It checks
 * whether the points stored by SetTotalUesdPoints fit the user's balance, decides whether the
 * seat-selection button starts the AI-510 request or runs local checks, warns when only free
 * seating is chosen, and preselects a route's frame. SetTotalUesdPoints fills _totalUesdPoints,
 * which CheckPointBalance and SeatSelectionButtonClickedProcess then read, so it has to be set
 * first. State is read from localDataStore. A failed check records an error code through
 * SetDtaScrSttErrorCode and returns a message from CommentSetting. OnClickedbtnSeatSelection ties
 * the checks together.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107
{
    /// <summary>
	/// 設備商品ページ画面の入力券チェック処理
	/// </summary>
    public partial class EquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        /// <summary>
        /// ポイント残
        /// </summary>
        /// <returns>エラーメッセージ</returns>
        public string CheckPointBalance()
        {
            // Only a branch whose limit is exceeded sets this flag. If no branch matches the mode
            // and round-trip kind, it stays false and the method returns an empty string.
            bool isPointCheckErr = false;
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // A missing TotalPoints counts as a balance of 0.
            int totalPoints = localDataStore.GetDataStore<DtuPoints>().TotalPoints ?? 0;
            DtaNadtil nadtil = localDataStore.GetDataStore<DtaNadtil>();
            // Takes the points of the first payment, or 0 when there are no payments. Only the two
            // KikanGaetu modes add it to the balance. For example, a balance of 300 plus a first
            // payment of 200 allows up to 500 points.
            int regularRyoukin = nadtil.Payments == null || nadtil.Payments.Count() == 0 ? 0 : nadtil.Payments[0].RiyoPointTotal;

            // This branch covers every operation mode except the two KikanGaetu registration
            // modes. Here the limit is the balance alone.
            if (!(dtaScrStt.OperationMode == EnumProccessor.EnumToString<eOperationMode>(eOperationMode.KikanGaetuRegistMode) ||
                 dtaScrStt.OperationMode == EnumProccessor.EnumToString<eOperationMode>(eOperationMode.OpenKikanGaetuRegistMode)))
            {
                //当日利用不可且か連続当日不可
                if (dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.Same) ||
                    dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.Return))
                {
                    // For Same and Return, only the points used on this page are compared.
                    // Equality passes.
                    if (_totalUesdPoints <= totalPoints)
                    {
                        return string.Empty;
                    }
                    isPointCheckErr = true;
                }
                //復路
                else if (dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.Continuation))
                {
                    // For Continuation, the outbound points (RyPointSumOuro, 0 when null) are
                    // added. For example, 100 used plus 250 outbound is 350, which exceeds a
                    // balance of 300 and sets the error.
                    if ((_totalUesdPoints + (dtaScrStt.RyPointSumOuro ?? default(int))) <= totalPoints)
                    {
                        return string.Empty;
                    }
                    isPointCheckErr = true;
                }
            }
            else if (dtaScrStt.OperationMode == EnumProccessor.EnumToString<eOperationMode>(eOperationMode.KikanGaetuRegistMode))
            {
                //当日利用不可且か連続当日不可
                if (dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.Same))
                {
                    // In KikanGaetu mode the limit is the balance plus the first payment's points.
                    // Only Same and Continuation are handled, so Return sets no error.
                    if (_totalUesdPoints <= ((totalPoints) + (regularRyoukin)))
                    {
                        return string.Empty;
                    }
                    isPointCheckErr = true;
                }
                //復路
                else if (dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.Continuation))
                {
                    //往路変更別のポイント
                    if (dtaScrStt.KhenkoKbnOuro == EnumProccessor.EnumToString(RouteChangeCategory.Changed))
                    {
                        // When the outbound leg is marked Changed, the page points plus the
                        // outbound points are compared against the balance plus the payment
                        // points.
                        if ((_totalUesdPoints + (dtaScrStt.RyPointSumOuro ?? 0)) <= ((totalPoints) + (regularRyoukin)))
                        {
                            return string.Empty;
                        }
                        isPointCheckErr = true;
                    }
                    //異なる場合は予約情報合計
                    else
                    {
                        // When the outbound leg is not marked Changed, the page points are
                        // ignored. The sum of RiyouPoint over every section of all return
                        // reservations is compared instead.
                        var sumOfReservationUnits = nadtil.Reservations
                        .Where(data => data.OfukuKbn == EnumProccessor.EnumToString(eRoundTripType.Return))
                        .Select(x => x.Sections
                        .Select(p => p.RiyouPoint).Sum()).Sum();
                        if (sumOfReservationUnits <= ((totalPoints) + (regularRyoukin)))
                        {
                            return string.Empty;
                        }
                        isPointCheckErr = true;
                    }
                }
            }
            else if (dtaScrStt.OperationMode == EnumProccessor.EnumToString<eOperationMode>(eOperationMode.OpenKikanGaetuRegistMode))
            {
                // In the open KikanGaetu mode, the page points plus the return reservations'
                // section points are compared, whatever the round-trip kind.
                var totalUesPoints = _totalUesdPoints + nadtil.Reservations
                .Where(data => data.OfukuKbn == EnumProccessor.EnumToString(eRoundTripType.Return))
                .Select(x =>
                    x.Sections
                    .Select(p => p.RiyouPoint).Sum()).Sum();
                if (totalUesPoints <= ((totalPoints) + (regularRyoukin)))
                {
                    return string.Empty;
                }
                isPointCheckErr = true;
            }

            // Execution reaches here either after an exceeded limit or when no branch applied.
            // Only the first case produces the error.
            if (isPointCheckErr)
            {
                // The error code is stored before the message is looked up, so screen state
                // records the failure even though the caller only sees the string.
                SetDtaScrSttErrorCode("8019");
                return localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018155");
            }
            return string.Empty;
        }

        /// <summary>
        /// 座席選択ボタンクリック押下処理
        /// </summary>
        /// <returns>チェック結果</returns>
        public bool SeatSelectionButtonClickedProcess()
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            bool isEligibleForSeatPurchase = false;

            // The first condition reduces to _totalUesdPoints == 0. With no page points, the
            // button returns false unless the trip is Continuation with positive outbound points.
            // A null RyPointSumOuro makes the lifted comparison false, so it also returns false.
            if ((_totalUesdPoints == 0 && _totalUesdPoints <= 0) && (dtaScrStt.RoundTripKbn != EnumProccessor.EnumToString(eRoundTripClassification.Continuation) || !(dtaScrStt.RyPointSumOuro > 0)))
            {
                return false;
            }
            else if (dtaScrStt.OperationMode == EnumProccessor.EnumToString(eOperationMode.KikanGaetuRegistMode))
            {
                // 連続当日不可且つ往路変更あり、連続当日不可且つ帰路変更ありの場合のみ座席ボタンを使用可能にする
                if (!(dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.Continuation) &&
                    (dtaScrStt.KhenkoKbnOuro != EnumProccessor.EnumToString(RouteChangeCategory.Changed) &&
                    dtaScrStt.KhenkoKbnFkro != EnumProccessor.EnumToString(RouteChangeCategory.Changed))))
                {
                    // In KikanGaetu mode the result is false only when the trip is Continuation
                    // and neither the outbound nor the return leg is marked Changed. Every other
                    // combination is eligible.
                    isEligibleForSeatPurchase = true;
                }
                else
                {
                    isEligibleForSeatPurchase = false;
                }
            }
            else
            {
                // Any other operation mode that passed the first test is eligible.
                isEligibleForSeatPurchase = true;
            }

            return isEligibleForSeatPurchase;
        }

        /// <summary>
        /// 設備商品選択チェック
        /// </summary>
        /// <param name="aEntScreenData">画面パラメータ</param>
        /// <returns>表示文言</returns>
        public string CheckEquipmentProductSelection(EquipmentCommodityPageEntity aEntScreenData)
        {
            // An empty string means no warning. Callers compare against string.Empty.
            string displayMessage = string.Empty;

            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // The warning applies only to seat reservations, and only when
            // CheckSelectWakuInfoIsAllFreeSheet reports true.
            if (dtaScrStt.ReservationKbn == EnumProccessor.EnumToString(eReservationKbn.Seat) && CheckSelectWakuInfoIsAllFreeSheet())
            {
                if (dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.Same))
                {
                    //何も座席が存在していない場合で、
                    displayMessage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018156");
                }
                else if (dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.Continuation))
                {
                    // A null, empty or Free order preference checks the DtaFOBItm sections.
                    // Outbound priority checks DtaSOBItm and inbound priority checks DtaTOBItm.
                    // Any other value produces no message.
                    if (dtaScrStt.OrderHope == null || dtaScrStt.OrderHope == string.Empty 
                        || dtaScrStt.OrderHope == EnumProccessor.EnumToString(eDesireOrder.Free))
                    {
                        if (CheckTargetEquipmentInfoIsAllFreeSheet(localDataStore.GetDataStore<DtaFOBItm>().Fobitm.Sections))
                        {
                            displayMessage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018156");
                        }
                    }
                    else if (dtaScrStt.OrderHope == EnumProccessor.EnumToString(eDesireOrder.OutboundPriority))
                    {
                        if (CheckTargetEquipmentInfoIsAllFreeSheet(localDataStore.GetDataStore<DtaSOBItm>().Sobitm.Sections))
                        {
                            displayMessage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018156");
                        }
                    }
                    else if (dtaScrStt.OrderHope == EnumProccessor.EnumToString(eDesireOrder.InboundPriority))
                    {
                        if (CheckTargetEquipmentInfoIsAllFreeSheet(localDataStore.GetDataStore<DtaTOBItm>().Tobitm.Sections))
                        {
                            displayMessage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018156");
                        }
                    }
                }
            }

            // The error code is written only when a warning message was chosen.
            if (displayMessage != string.Empty)
            {
                SetDtaScrSttErrorCode("8021");
            }

            return displayMessage;
        }

        /// <summary>
        /// 使用済みポイント数格納処理
        /// </summary>
        /// <param name="aTotalUesdPoints">使用済みポイント数</param>
        public void SetTotalUesdPoints(int aTotalUesdPoints)
        {
            // Must run before CheckPointBalance or the button handler so they see the current page
            // total.
            _totalUesdPoints = aTotalUesdPoints;
        }

        /// <summary>
        /// 座席フリーかどうかを検査する
        /// </summary>
        /// <param name="aTarget">検査対象</param>
        /// <returns>検査結果</returns>
        private bool CheckTargetEquipmentInfoIsAllFreeSheet(ItemsSection[] aTarget)
        {
            // Starts true, so an empty section array, or sections without facilities, count as all
            // free. The loops do not stop early: every facility is visited, and any non-Free type
            // clears the flag.
            bool isAllFree = true;
            aTarget.ToList().ForEach(itemSection =>
            {
                itemSection.Facilities.ToList().ForEach(itemFacilities =>
                {
                    if (itemFacilities.SeShubetu != EnumProccessor.EnumToString(eFacilityType.Free))
                    {
                        isAllFree = false;
                    }
                });
            });
            return isAllFree;

        }

        /// <summary>
        /// 座席選択ボタン押下処理
        /// YOSXR0060
        /// </summary>
        /// <returns></returns>
        private async Task OnClickedbtnSeatSelection()
        {
            // The method's own gate: an eligible result goes to the server, and an ineligible one
            // goes through local checks and navigation.
            if (SeatSelectionButtonClickedProcess() == true)
            {
                // Clears DtcIfdata before the AI-510 request. The response is handled by
                // CallBackCheckPoint rather than here.
                SetAI510Params();
                ScreenUpDateStartCommunication(_modelInstance, new List<List<string>>() { Constant.WebApiIdCollection["AI-510"] }, CallBackCheckPoint);
            }
            else
            {
                // A non-empty warning is shown and stops the flow before any state is updated.
                string attentionMessage = CheckEquipmentProductSelection(EntScreenData);
                if (attentionMessage != string.Empty)
                {
                    ShowDisplayAlert(attentionMessage);
                    return;
                }
                // Facility check, history update, discount check and operation log run in this
                // order before seat-selection state is saved. Navigation comes last, after all of
                // them.
                CheckSelectedFacility();
                SeatSelectionUpdateHistory();
                CheckDiscount();
                SetDtcIfdataOpeLog(BTN_EVENT_SEAT_SELECTION);

                SetDtaScrSttSeatSelection();
                // If DisplayAlertYusoShogai returns true, the handler stops without choosing the
                // next screen.
                if (await DisplayAlertYusoShogai())
                    return;
                GetNextScreenIDSeatSelection();
            }
            // Both paths end with a one-millisecond delay before the task completes.
            await Task.Delay(1);
        }

        private void SetAI510Params()
        {
            // Replaces any previous DtcIfdata with a fresh instance, so the request starts from
            // default values.
            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());
        }

        /// <summary>
        /// 選択済み状態初期化
        /// </summary>
        /// <param name="rosenArea">路線情報格納エンティティ</param>
        /// <param name="aEntity">設備商品パンページの引き渡しパラメータ</param>
        private void InitSelectedChange(RouteInformationAreaEntity rosenArea, EquipmentCommodityPageEntity aEntity)
        {
            // Exactly one selected frame is selected directly. Zero or several selected frames
            // fall through to counting facilities.
            List<RouteInformationAreaEntity.FacilityInfo.WakuInfo> selectedWakuInfos = GetSelectedWakuInfo(rosenArea);
            if (selectedWakuInfos.Count == 1)
            {
                // A disabled frame is left unselected, and the route is not marked.
                if (!selectedWakuInfos[0].WakuIsEnabled)
                {
                    return;
                }

                selectedWakuInfos[0].IsSelected = true;
                GetSelectedIcon(selectedWakuInfos[0]);

                rosenArea.RosenIsSelected = true;

                // The fare class is copied to the entity only for Child and ChildoAdult.
                if (selectedWakuInfos[0].OtoKyuKbn == eRyowari.Child || selectedWakuInfos[0].OtoKyuKbn == eRyowari.ChildoAdult)
                {
                    aEntity.ChoiceOtoKyuKbn = EnumProccessor.EnumToString<eRyowari>(selectedWakuInfos[0].OtoKyuKbn);
                }
            }
            else
            {
                // Counts how many of the six facility groups CheckFullSeat reports for this
                // route's LatchFlag. Only a count of exactly 1 leads to any change below.
                int count = 0;

                if (CheckFullSeat(rosenArea.LatchFlag, rosenArea.HazaFacility))
                {
                    count = count + 1;
                }

                if (CheckFullSeat(rosenArea.LatchFlag, rosenArea.HazaTrainDeskFacility))
                {
                    count = count + 1;
                }

                if (CheckFullSeat(rosenArea.LatchFlag, rosenArea.RozaFacility))
                {
                    count = count + 1;
                }
                if (CheckFullSeat(rosenArea.LatchFlag, rosenArea.RozaTrainDeskFacility))
                {
                    count = count + 1;
                }
                if (CheckFullSeat(rosenArea.LatchFlag, rosenArea.AzaFacility))
                {
                    count = count + 1;
                }
                if (CheckFullSeat(rosenArea.LatchFlag, rosenArea.FreeFacility))
                {
                    count = count + 1;
                }

                //色塗りされていない時に実席が1つなのであれば、色塗りして選択済みを踏ませる。
                if (!rosenArea.LatchFlag && count == 1)
                {
                    // The route is preselected only when a matching booked reservation is found.
                    // Otherwise the frames stay untouched.
                    bool isKikakuBooked = false;
                    // Uses the first ticket whose RosenB equals this route's number. Its station
                    // codes are matched against the booked data.
                    var ticket = InnerData.tickets.Where(item => item.RosenB == rosenArea.RosenNo).FirstOrDefault();
                    // Open KikanGaetu mode reads the stored outbound reservations. Other modes
                    // fall back to the Continuation item data.
                    if (EnumProccessor.GetEnumType<eOperationMode>(localDataStore.GetDataStore<DtaScrStt>().OperationMode) == eOperationMode.OpenKikanGaetuRegistMode)
                    {
                        if (localDataStore.GetDataStore<DtaNadtil>() != null && localDataStore.GetDataStore<DtaNadtil>().Reservations != null
                            && localDataStore.GetDataStore<DtaNadtil>().Reservations.Count() != 0)
                        {
                            foreach (var item in localDataStore.GetDataStore<DtaNadtil>().Reservations.ToList()
                            .Where(x => x.OfukuKbn == EnumProccessor.EnumToString(eRoundTripType.Outbound)))
                            {
                                // Only the first outbound reservation is examined, because of the
                                // break below; isKikakuBooked is true if any of its sections matches this
                                // route's stations with a code in inKikaku.
                                isKikakuBooked = item.Sections.ToList().Where(sec => inKikaku.Contains(sec.RyoukinKikakucd) &&
                                sec.JekiCd == ticket.JEkico && sec.KekiCd == ticket.KEkiCd).ToList().Count() != 0;
                                break;

                            }
                        }
                    }
                    else if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.Continuation)
                        && localDataStore.GetDataStore<DtaFOBItm>() != null && localDataStore.GetDataStore<DtaFOBItm>().Fobitm != null
                        && localDataStore.GetDataStore<DtaFOBItm>().Fobitm.ExTickets.Count() != 0)
                    {
                        // Only the first ex ticket with the same departure and arrival station
                        // codes is examined. It counts as booked if any of its facilities has a
                        // code in inKikaku.
                        foreach (var item in localDataStore.GetDataStore<DtaFOBItm>().Fobitm.ExTickets.ToList()
                        .Where(x => x.JEkico == ticket.JEkico && x.KEkiCd == ticket.KEkiCd))
                        {
                            isKikakuBooked = item.ExFacilities.ToList().Where(exFac => inKikaku.Contains(exFac.RyoKikakuCd)).Count() != 0;
                            break;
                        }
                    }
                    // This assignment runs after the loop breaks, so it reflects only the single
                    // entry examined. If nothing matched, it stays false.
                    if (isKikakuBooked)
                    {
                        // Every frame of the route is visited. Frames whose KikakuCode is in
                        // inKikaku become enabled and selected and mark the route, and all the
                        // others get the inactive icon.
                        foreach (var item in GetAllWakuInfo(rosenArea))
                        {
                            if (inKikaku.Contains(item.KikakuCode))
                            {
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
                else if (rosenArea.LatchFlag && count == 1)
                {
                    //ICOの場合は色なしでタップを可能にする
                    rosenArea.RosenIsSelected = true;
                    // A latched route with one counted facility is marked selected without
                    // colouring a frame. choiceSeatLatch then handles the latch.
                    choiceSeatLatch(rosenArea);
                }
            }
        }
    }
}
