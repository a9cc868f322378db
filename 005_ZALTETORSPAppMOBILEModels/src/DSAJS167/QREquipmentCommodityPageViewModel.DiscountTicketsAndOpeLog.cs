/*
 * Works out which discount fare tickets apply to the outward and return legs, copies the stored
 * round-trip train list into a caller's object, and records an operation log entry for a button
 * event. The ticket methods read the ticket lists and discount code lists kept in view-model
 * fields, filtered by whichever discount rate is checked. Some paths write the chosen tickets
 * straight into the order item stores in localDataStore instead of returning them.
 * SetItemsDiscountFareTicket can swap the first ticket's start and end points and store it in one
 * of three order items chosen by OrderHope, then return null. The log method reads screen state,
 * routes and selected equipment, and saves the result to the DtcIfdata store.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167;

/// <summary>
///     QRイート備品選択ページ画面の ビューモデル クラスです。
/// </summary>
public partial class QREquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
{
    #region 割引券情報リスト取得処理

    /// <summary>
    ///     割引券情報リストを設定します
    /// </summary>
    /// <returns></returns>
    private ItemsDiscountFareTicket[] SetItemsDiscountFareTicket()
    {
        // With no source tickets the result is null, not an empty array.
        if (_itemsDiscountFareTicket.Count == 0)
        {
            return null;
        }

        // A single ticket is never filtered by the discount code lists; those filters apply only
        // when there are two or more tickets.
        if (_itemsDiscountFareTicket.Count == 1)
        {
            // When RoundTripKbn is "3" and JoshaSbt is "2", IsFukuroBoardingChange decides the
            // outcome: true returns the ticket, false rewrites it into the stored order item and
            // returns null.
            if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "3" &&
                _itemsDiscountFareTicket[0].JoshaSbt == "2")
            {
                if (IsFukuroBoardingChange())
                {
                    return _itemsDiscountFareTicket.ToArray();
                }

                SetItemsDiscountFareTicketOutwardTrip(_itemsDiscountFareTicket.ToArray());
                return null;
            }

            return _itemsDiscountFareTicket.ToArray();
        }

        // A checked rate with TicketDiscountKbn "1" is tested first, so if rates of kind "1" and
        // "2" are both checked, only the middle code list is used.
        if (_discountRateInfoList != null && _discountRateInfoList.Any(x =>
                x.TicketDiscountKbn == "1" && x.CheckFlag))
        {
            // Only tickets whose DiscountCode appears in _discountCodeMiddleList are kept, in
            // their original order.
            var ticketList = _itemsDiscountFareTicket.Where(x => _discountCodeMiddleList.Any(y => y == x.DiscountCode))
                .ToArray();

            // When no ticket matches the code list, the empty array is returned as is.
            if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "3" &&
                ticketList.FirstOrDefault()?.JoshaSbt == "2")
            {
                // This is the same rule as the single-ticket case, applied to the first filtered
                // ticket.
                if (IsFukuroBoardingChange())
                {
                    return ticketList;
                }

                // ticketList cannot be empty here, because the check above needed its first
                // element to have JoshaSbt "2".
                SetItemsDiscountFareTicketOutwardTrip(ticketList);
                return null;
            }

            return ticketList;
        }

        if (_discountRateInfoList != null && _discountRateInfoList.Any(x =>
                x.TicketDiscountKbn == "2" && x.CheckFlag))
        {
            // This branch runs only when no kind "1" rate is checked, and it filters by
            // _discountCodeZipanguList instead.
            var ticketList = _itemsDiscountFareTicket.Where(x => _discountCodeZipanguList.Any(y => y == x.DiscountCode))
                .ToArray();

            if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "3" &&
                ticketList.FirstOrDefault()?.JoshaSbt == "2")
            {
                if (IsFukuroBoardingChange())
                {
                    return ticketList;
                }

                SetItemsDiscountFareTicketOutwardTrip(ticketList);
                return null;
            }

            return ticketList;
        }

        // Two or more tickets with no checked kind "1" or "2" rate, or a null rate list, return
        // null.
        return null;
    }

    /// <summary>
    ///     割引券情報リストに片道対象の券が未使用であった場合、処理を行う。
    /// </summary>
    private void SetItemsDiscountFareTicketOutwardTrip(ItemsDiscountFareTicket[] ticketList)
    {
        //往路切符のみ入鋏する場合は、帰路券情報を入鋏処理の入鋏区間に置き換える
        var departGuideCd_Bk = ticketList[0].DepartGuideCd;
        // All six values are read before any write. Otherwise the first assignment would overwrite
        // a value the swap still needs.
        var departGuideDsp_Bk = ticketList[0].DepartGuideDsp;
        var jEkiCd_Bk = ticketList[0].JEkiCd;
        var arriveGuideCd_Bk = ticketList[0].ArriveGuideCd;
        var arriveGuideDsp_Bk = ticketList[0].ArriveGuideDsp;
        var kEkiCd_Bk = ticketList[0].KekiCd;

        // Start and end are exchanged. For example, DepartGuideCd A and ArriveGuideCd B become B
        // and A, and JEkiCd and KekiCd trade places the same way.
        ticketList[0].DepartGuideCd = arriveGuideCd_Bk;
        ticketList[0].DepartGuideDsp = arriveGuideDsp_Bk;
        ticketList[0].JEkiCd = kEkiCd_Bk;
        ticketList[0].ArriveGuideCd = departGuideCd_Bk;
        ticketList[0].ArriveGuideDsp = departGuideDsp_Bk;
        ticketList[0].KekiCd = jEkiCd_Bk;

        // An empty or null OrderHope is handled like "1" and updates DtaFOBItm. "2" updates
        // DtaSOBItm and "3" updates DtaTOBItm. With any other value the first ticket stays swapped
        // but nothing is stored.
        if (string.IsNullOrEmpty(localDataStore.GetDataStore<DtaScrStt>().OrderHope) ||
            localDataStore.GetDataStore<DtaScrStt>().OrderHope == "1")
        {
            // When the store or its Fobitm is null, nothing is written back.
            if (localDataStore.GetDataStore<DtaFOBItm>()?.Fobitm != null)
            {
                var fobitm = localDataStore.GetDataStore<DtaFOBItm>();
                var storedTickets = fobitm.Fobitm.DiscountFareTickets;
                // RosenNoB and RosenNoE come from the first ticket already stored, before that
                // array is replaced. This needs the stored array to hold at least one ticket.
                ticketList[0].RosenNoB = storedTickets[0].RosenNoB;
                ticketList[0].RosenNoE = storedTickets[0].RosenNoE;
                fobitm.Fobitm.DiscountFareTickets = ticketList.ToArray();
                // The changed item is written back explicitly so the store holds the new ticket
                // array.
                localDataStore.SetDataStore<DtaFOBItm>(fobitm);
            }
        }
        else if (localDataStore.GetDataStore<DtaScrStt>().OrderHope == "2")
        {
            if (localDataStore.GetDataStore<DtaSOBItm>()?.Sobitm != null)
            {
                var sobItem = localDataStore.GetDataStore<DtaSOBItm>();

                var storedTickets = sobItem.Sobitm.DiscountFareTickets;
                ticketList[0].RosenNoB = storedTickets[0].RosenNoB;
                ticketList[0].RosenNoE = storedTickets[0].RosenNoE;
                sobItem.Sobitm.DiscountFareTickets = ticketList.ToArray();
                localDataStore.SetDataStore<DtaSOBItm>(sobItem);
            }
        }
        else if (localDataStore.GetDataStore<DtaScrStt>().OrderHope == "3")
        {
            if (localDataStore.GetDataStore<DtaTOBItm>()?.Tobitm != null)
            {
                var tobitm = localDataStore.GetDataStore<DtaTOBItm>();
                var storedTickets = tobitm.Tobitm.DiscountFareTickets;
                ticketList[0].RosenNoB = storedTickets[0].RosenNoB;
                ticketList[0].RosenNoE = storedTickets[0].RosenNoE;
                tobitm.Tobitm.DiscountFareTickets = ticketList.ToArray();
                localDataStore.SetDataStore<DtaTOBItm>(tobitm);
            }
        }
    }

    /// <summary>
    ///     割引券情報リスト復路を設定します
    /// </summary>
    /// <returns></returns>
    private ItemsDiscountFareTicket[] SetItemsDiscountFareReturnTicket()
    {
        // This mirrors the outward-leg rule on _discountRateInfoReturnList: a checked kind "1"
        // rate wins over kind "2", and each picks its own code list.
        if (_discountRateInfoReturnList != null && _discountRateInfoReturnList.Any(x =>
                x.TicketDiscountKbn == "1" && x.CheckFlag))
            return SetOnewarTicket(_discountCodeMiddleList);

        if (_discountRateInfoReturnList != null && _discountRateInfoReturnList.Any(x =>
                x.TicketDiscountKbn == "2" && x.CheckFlag))
            return SetOnewarTicket(_discountCodeZipanguList);

        // With no checked rate, tickets are picked only by DiscountPlan, with no code matching.
        return SetOnewarTicket();
    }

    /// <summary>
    ///     片道の割引券情報リストをセットする。
    /// </summary>
    /// <param name="discountCode">割引コードリスト</param>
    private ItemsDiscountFareTicket[] SetOnewarTicket(List<string> discountCode)
    {
        //往路・復路の割引券情報リストを新規作成
        var dstFobTicketList = new List<ItemsDiscountFareTicket>();
        var dstSobTicketList = new List<ItemsDiscountFareTicket>();
        // The first outward ticket with DiscountPlan "10" and a code in the given list is
        // preferred.
        var fobTicket = _itemsDiscountFareTicketOneWayOutward
            .Where(x => x.DiscountPlan == "10" && discountCode.Any(y => y == x.DiscountCode))
            .FirstOrDefault();

        // Failing that, the first outward ticket whose plan is not "10" is used. If there is none
        // either, the list ends up holding a single null entry.
        if (fobTicket == null)
        {
            fobTicket = _itemsDiscountFareTicketOneWayOutward.Where(x => x.DiscountPlan != "10").FirstOrDefault();
        }

        dstFobTicketList.Add(fobTicket);

        // The outward choice is assigned to the Fobitm of the object GetDataStore returns, with no
        // SetDataStore call. The caller gets only the return-leg array.
        localDataStore.GetDataStore<DtaFOBItm>().Fobitm.DiscountFareTickets = dstFobTicketList.ToArray();

        // The return leg uses the same two-step choice on
        // _itemsDiscountFareTicketOneWayReturnward.
        var sobTicket = _itemsDiscountFareTicketOneWayReturnward
            .Where(x => x.DiscountPlan == "10" && discountCode.Any(y => y == x.DiscountCode))
            .FirstOrDefault();

        if (sobTicket == null)
        {
            sobTicket = _itemsDiscountFareTicketOneWayReturnward.Where(x => x.DiscountPlan != "10").FirstOrDefault();
        }

        dstSobTicketList.Add(sobTicket);

        // This is a one-element array holding the return-leg ticket, or null when none matched.
        return dstSobTicketList.ToArray();
    }

    /// <summary>
    ///     片道の割引券情報リストをセットする。
    /// </summary>
    private ItemsDiscountFareTicket[] SetOnewarTicket()
    {
        //往路・復路の割引券情報リストを新規作成
        var dstFobTicketList = new List<ItemsDiscountFareTicket>();
        var dstSobTicketList = new List<ItemsDiscountFareTicket>();
        // Without a code list, plan "10" tickets are never picked for either leg.
        var fobTicket = _itemsDiscountFareTicketOneWayOutward.Where(x => x.DiscountPlan != "10").FirstOrDefault();
        dstFobTicketList.Add(fobTicket);

        // As in the overload above, the outward ticket goes into Fobitm and only the return leg is
        // returned.
        localDataStore.GetDataStore<DtaFOBItm>().Fobitm.DiscountFareTickets = dstFobTicketList.ToArray();

        var sobTicket = _itemsDiscountFareTicketOneWayReturnward.Where(x => x.DiscountPlan != "10").FirstOrDefault();
        dstSobTicketList.Add(sobTicket);

        return dstSobTicketList.ToArray();
    }

    #endregion

    #region 往復列車情報（TRList）保持情報準備処理

    /// <summary>
    /// 往復列車情報（TRList）に必要なパラメータをセットし、TRListを返します
    /// </summary>
    /// <param name="trList">往復列車情報（TRList）</param>
    /// <returns></returns>
    public DtaTRList SetDtaTRList(DtaTRList trList)
    {
        // Values come from the TRList held in the store. They are copied onto the passed-in
        // trList, and that same instance is returned.
        var dtaTRList = localDataStore.GetDataStore<DtaTRList>();

        trList.RoundTripType = dtaTRList.RoundTripType;
        trList.YoyakuKbn = dtaTRList.YoyakuKbn;
        trList.Adult = dtaTRList.Adult;
        trList.Child = dtaTRList.Child;
        trList.KeiroNo = dtaTRList.KeiroNo;
        trList.STrainCnt = dtaTRList.STrainCnt;
        trList.MuryoKbn = dtaTRList.MuryoKbn;
        trList.SyokaiKessaiDay = dtaTRList.SyokaiKessaiDay;
        trList.MochiInf = dtaTRList.MochiInf;
        trList.TicketOnlyFlg = dtaTRList.TicketOnlyFlg;
        trList.KaitashiFlg = dtaTRList.KaitashiFlg;
        trList.KaishiFlg = dtaTRList.KaishiFlg;
        trList.QrReserveFlg = dtaTRList.QrReserveFlg;

        var tRListSections = new List<TRListSection>();
        // When the stored Sections is null, trList.Sections keeps whatever it held before.
        if (dtaTRList.Sections != null)
        {
            foreach (var section in dtaTRList.Sections)
            {
                // Each section is rebuilt field by field as a new TRListSection, so the result
                // holds its own section objects.
                var trSection = new TRListSection();
                trSection.RosenNo = section.RosenNo;
                trSection.DateTimeOfUse = section.DateTimeOfUse;
                trSection.DateTimeOfArrival = section.DateTimeOfArrival;
                trSection.JEkiCd = section.JEkiCd;
                trSection.KEkiCd = section.KEkiCd;
                trSection.Joge = section.Joge;
                trSection.TrainName = section.TrainName;
                trSection.TrainNo = section.TrainNo;
                trSection.HanzaUmu = section.HanzaUmu;
                trSection.RozaUmu = section.RozaUmu;
                trSection.Jiyu = section.Jiyu;
                trSection.Gumu = section.Gumu;
                trSection.Knskstbsbt = section.Knskstbsbt;
                trSection.YoyakuWakuShu = section.YoyakuWakuShu;
                trSection.YoyakuWakuNo = section.YoyakuWakuNo;
                trSection.HikitsugiHgkSiteiUmu = section.HikitsugiHgkSiteiUmu;

                tRListSections.Add(trSection);
            }

            trList.Sections = tRListSections.ToArray();
        }


        trList.WbSbt = dtaTRList.WbSbt;
        trList.TusanBCnt = dtaTRList.TusanBCnt;
        trList.TusanECnt = dtaTRList.TusanECnt;

        var dtaTRWaribikiInfos = new List<WaribikiInfoArray>();
        // As with Sections, a null stored WaribikiInfoArray leaves trList.WaribikiInfoArray
        // unchanged.
        if (dtaTRList.WaribikiInfoArray != null)
        {
            foreach (var waribikiInfoArray in dtaTRList.WaribikiInfoArray)
            {
                var waribikiInfo = new WaribikiInfoArray();
                waribikiInfo.WbSbt = waribikiInfoArray.WbSbt;
                waribikiInfo.KoteiKbn = waribikiInfoArray.KoteiKbn;
                waribikiInfo.WaribikiCode = waribikiInfoArray.WaribikiCode;
                waribikiInfo.KikakuCode = waribikiInfoArray.KikakuCode;
                waribikiInfo.KikakuCodeSbt = waribikiInfoArray.KikakuCodeSbt;
                waribikiInfo.HikitsugiSetsubiSbt = waribikiInfoArray.HikitsugiSetsubiSbt;
                dtaTRWaribikiInfos.Add(waribikiInfo);
            }

            trList.WaribikiInfoArray = dtaTRWaribikiInfos.ToArray();
        }

        return trList;
    }

    #endregion

    #region ログ設定

    /// <summary>
    ///     操作ログを設定する
    /// </summary>
    public void SetDtcIfdataOpeLog(int aEventIndex)
    {
        var dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();
        var scrStt = localDataStore.GetDataStore<DtaScrStt>();

        var operationLog = new OperationLog();
        // This is a local time with milliseconds, such as 2000/01/02 03:04:05.678 in this format.
        operationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");

        operationLog.PrevScreenName = scrStt.TransitionParent;
        operationLog.ScreenName = "DSAJS167";

        // For the hope-cancel event, the name is built from "第", OrderHope and a constant. Any
        // other event index is looked up in DSAJS167_OperationName, so it must be in range for
        // that array.
        operationLog.OperationName = aEventIndex == BTN_EVENT_HOPE_NO_CANCEL
            ? "第" + scrStt.OrderHope + OPE_LOG_HOPE_NO_CANCEL_BUTTON2
            : DSAJS167_OperationName[aEventIndex];
        operationLog.Param01 = aEventIndex == BTN_EVENT_HOPE_NO_CANCEL
            ? "第" + scrStt.OrderHope + OPE_LOG_HOPE_NO_CANCEL_STRING2
            : DSAJS167_OutputParameter_01[aEventIndex];

        // Only routes with StrainSkbt "1" are logged, and at most the first three of them.
        var routes = EntScreenData.RouteInformationAreaInfo
            .Where(x => x.StrainSkbt == "1")
            .ToList();

        // Events 0 to 6 each set NextScreenName. Any other index leaves it unset.
        switch (aEventIndex)
        {
            //DSAJS#更新ボタン押下
            case 0:
                operationLog.NextScreenName = "DSAJS167";

                break;

            //DSAJS#予約ボタン押下・戻るボタン押下
            case 1:
            case 3:
                // Event 3 always goes to DSAJS108. Event 1 depends on ReservationKbn, and a value
                // other than "0" or "1" leaves NextScreenName unset.
                if (scrStt.ReservationKbn == "0" || aEventIndex == 3)
                    operationLog.NextScreenName = "DSAJS108";
                else if (scrStt.ReservationKbn == "1")
                    operationLog.NextScreenName = "DSAJS110";

                break;

            //DSAJS#次へボタン押下
            case 2:
                operationLog.NextScreenName = "DSAJS105";

                break;

            // DSAJS#始め残席照会押下
            case 5:
                // Event 5 goes to DSAJS264 when the stored DtaPHCond has KaishiFlg true, and
                // otherwise to DSAJS105.
                if (localDataStore.GetDataStore<DtaPHCond>().KaishiFlg == true)
                    operationLog.NextScreenName = "DSAJS264";
                else
                    operationLog.NextScreenName = "DSAJS105";
                break;

            //DSAJS#ルートボタン押下
            case 4:
                operationLog.NextScreenName = "DSAJS102";

                break;

            //DSAJS# 希望の申込をやめるボタン押下
            case 6:
                // The next screen for event 6 comes from JudgeConfirmSubscription.
                operationLog.NextScreenName = JudgeConfirmSubscription();

                break;
        }

        // Route and discount details are logged only for events 0, 1 and 2, and only when at least
        // one route passed the filter.
        if (routes != null && routes.Count() != 0)
            if (aEventIndex == 1 || aEventIndex == 2 || aEventIndex == 0)
            {
                operationLog.Param07 = routes[0].RosenTrainName;
                var selectedType = GetSelectedEquipmentType(routes[0]);
                operationLog.Param08 = EquipmentTypeToIrohaString(selectedType.equipmentType, selectedType.isOfficeSeat);

                // The equipment name, with the short name taken from
                // GetSelectedShortNameForPercent, is added only for events 1 and 2. Event 0 logs
                // just the train name and the iroha string.
                if (aEventIndex == 1 || aEventIndex == 2)
                    operationLog.Param09 = EquipmentTypeToNameString(selectedType.equipmentType,
                        GetSelectedShortNameForPercent(routes[0]),
                        selectedType.isOfficeSeat);

                // The second and third routes fill Param10 to Param15, following the same pattern
                // as the first route.
                if (routes.Count() >= 2)
                {
                    selectedType = GetSelectedEquipmentType(routes[1]);
                    operationLog.Param10 = routes[1].RosenTrainName;
                    operationLog.Param11 = EquipmentTypeToIrohaString(selectedType.equipmentType, selectedType.isOfficeSeat);
                    if (aEventIndex == 1 || aEventIndex == 2)
                        operationLog.Param12 = EquipmentTypeToNameString(selectedType.equipmentType,
                            GetSelectedShortNameForPercent(routes[1]),
                            selectedType.isOfficeSeat);
                }

                if (routes.Count() >= 3)
                {
                    selectedType = GetSelectedEquipmentType(routes[2]);
                    operationLog.Param13 = routes[2].RosenTrainName;
                    operationLog.Param14 = EquipmentTypeToIrohaString(selectedType.equipmentType, selectedType.isOfficeSeat);
                    if (aEventIndex == 1 || aEventIndex == 2)
                        operationLog.Param15 = EquipmentTypeToNameString(selectedType.equipmentType,
                            GetSelectedShortNameForPercent(routes[2]),
                            selectedType.isOfficeSeat);
                }

                // Up to three Kiwarihyoji values go into Param17 to Param19. Extra tickets are not
                // logged.
                if (_dtaItems.DiscountFareTickets != null)
                {
                    if (_dtaItems.DiscountFareTickets.Count() >= 1)
                        operationLog.Param17 = _dtaItems.DiscountFareTickets[0].Kiwarihyoji;
                    if (_dtaItems.DiscountFareTickets.Count() >= 2)
                        operationLog.Param18 = _dtaItems.DiscountFareTickets[1].Kiwarihyoji;
                    if (_dtaItems.DiscountFareTickets.Count() >= 3)
                        operationLog.Param19 = _dtaItems.DiscountFareTickets[2].Kiwarihyoji;
                }
            }

        //モード
        if ((aEventIndex == 0 || aEventIndex == 1) && scrStt.OperationMode == "3")
            operationLog.Param02 = "1";
        else
            operationLog.Param02 = scrStt.OperationMode;

        //予約
        if (aEventIndex != 4)
        {
            operationLog.Param03 = scrStt.ReservationKbn;

            //業務区分
            operationLog.Param04 = scrStt.BusinessKbn;
            operationLog.Param05 = scrStt.OrderHope;
            operationLog.Param06 = scrStt.RoundTripKbn;
        }
        else
        {
            operationLog.Param03 = string.Empty;
            operationLog.Param04 = string.Empty;
            operationLog.Param05 = string.Empty;
            operationLog.Param06 = string.Empty;
        }

        // TicketType is logged for every event.
        operationLog.Param16 = scrStt.TicketType;

        // Only when RoundTripKbn is "1" is Param20 set, from the first section flagged
        // StrainIsHcTrain "1" in the first path. The null-conditional chain leaves it null when
        // any step is missing.
        if (scrStt.RoundTripKbn == "1")
        {
            var hcTrainSections = localDataStore.GetDataStore<DtaOBRslt>().Obrslt?.Paths?.FirstOrDefault()?.Sections
                ?.Where(x => x.StrainIsHcTrain == "1").ToList();
            operationLog.Param20 = hcTrainSections?.FirstOrDefault()?.YusoStatus;
        }

        // The new log replaces any earlier OperationLog on dtcIfdata, and the store is then
        // updated.
        dtcIfdata.OperationLog = operationLog;
        localDataStore.SetDataStore(dtcIfdata);
    }

    #endregion
}
