/*
 * Decides which discount-rate option is checked and enabled in the outbound and return lists,
 * where each option is an entry with TicketDiscountKbn "1" or "2", and copies the chosen entry's
 * price into the screen's price text and into the numeric fields _qrTicketPriceNum and
 * _qrTicketPriceReturnNum. The starting choice comes from a stored reservation ticket, from the
 * kind last saved in DtaScrStt, or from the otokyu flags, and later radio changes are kept in step
 * across both directions. Once a kind is checked, seats and frames whose KikakuCode conflicts with
 * it are greyed out; if one of them was selected, the buttons and totals that depend on it are
 * hidden. The rest of the file picks the next confirmation screen ID and may switch DtaTRList to a
 * one-way form and start a web API re-fetch.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.Collections.ObjectModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167;

/// <summary>
/// QR設備品購入画面の商品設定/内容表示のモデルクラス
/// </summary>
public partial class QREquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
{
    /// <summary>
    /// 割引率情報を設定する（予約済予約）
    /// </summary>
    /// <param name="ofukuKbn">往復区分</param>
    /// <param name="discountRateInfoList">割引率情報リスト</param>
    /// <param name="entity">画面情報データを設定するモデル</param>
    private void SetReservatedDiscountInfo(string ofukuKbn, ObservableCollection<DiscountRateInformationAreaEntity> discountRateInfoList, QREquipmentCommodityPageEntity entity)
    {
        // With a null or empty list there is nothing to preselect, so the entity's price and every
        // flag keep their current values.
        if (discountRateInfoList == null || discountRateInfoList.Count() == 0)
        {
            return;
        }

        DtaNadtil nadtil = localDataStore.GetDataStore<DtaNadtil>();
        // The first reservation whose OfukuKbn matches the argument is passed to
        // SubFunction.GetLargestDiffRosenNoTicket, and the ticket it returns decides the
        // preselection below. A null ticketTarget skips all of it.
        NADtilTicket ticketTarget = SubFunction.GetLargestDiffRosenNoTicket(nadtil.Reservations.Where(x => x.OfukuKbn == ofukuKbn).FirstOrDefault());

        DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();
        // exceptionCondition is true only when OperationMode is "8" and ChangeAfterStartUseFlg is
        // anything other than "1", null included. GetPrefixFormatTicketPrice repeats the same test
        // to choose its prefix.
        bool exceptionCondition = false;
        if (scrStt.ChangeAfterStartUseFlg != "1" && scrStt.OperationMode == "8")
        {
            exceptionCondition = true;
        }

        // The block runs only when a target ticket was found, either after use has started or
        // in the exception case.
        if (ticketTarget is not null && (localDataStore.GetDataStore<DtaTRList>().KaishiFlg == true || exceptionCondition))
        {
            // Only a ticket with WaribikiBunrui "1" whose UntinKikakuCd is in one of the two
            // discount-code lists forces a choice. Any other ticket leaves the list as it is.
            if (ticketTarget.WaribikiBunrui == "1")
            {
                if (_discountCodeMiddleList.Contains(ticketTarget.UntinKikakuCd) || _discountCodeZipanguList.Contains(ticketTarget.UntinKikakuCd))
                {
                    // Only the first entry of each kind is looked up, so any later duplicates of a
                    // kind keep their own flags.
                    DiscountRateInformationAreaEntity option1DiscountRateInformationAreaEntity = discountRateInfoList.Where(x => x.TicketDiscountKbn == "1").FirstOrDefault();
                    DiscountRateInformationAreaEntity option2DiscountRateInformationAreaEntity = discountRateInfoList.Where(x => x.TicketDiscountKbn == "2").FirstOrDefault();

                    // _discountCodeMiddleList is tested first, so a code found in both lists
                    // selects kind "1". Only a code that is in _discountCodeZipanguList alone
                    // reaches the branch that selects kind "2".
                    if (_discountCodeMiddleList.Contains(ticketTarget.UntinKikakuCd))
                    {
                        option1DiscountRateInformationAreaEntity.IsEnableDiscountRate = true;
                        option1DiscountRateInformationAreaEntity.CheckFlag = true;
                        // The shown price is the prefix from GetPrefixFormatTicketPrice joined to
                        // the entry's formatted DiscountRatePrice. The numeric
                        // DiscountRatePriceNum goes to _qrTicketPriceNum, which
                        // SelectRadioButtonDiscountRate later adds into the totals.
                        entity.QRTicketPrice = GetPrefixFormatTicketPrice() + option1DiscountRateInformationAreaEntity.DiscountRatePrice;
                        _qrTicketPriceNum = option1DiscountRateInformationAreaEntity.DiscountRatePriceNum;

                        // Unchecking and disabling the other kind keeps exactly one option of the
                        // pair active.
                        if (option2DiscountRateInformationAreaEntity != null)
                        {
                            option2DiscountRateInformationAreaEntity.IsEnableDiscountRate = false;
                            option2DiscountRateInformationAreaEntity.CheckFlag = false;
                        }
                    }
                    else
                    {
                        if (option1DiscountRateInformationAreaEntity != null)
                        {
                            option1DiscountRateInformationAreaEntity.IsEnableDiscountRate = false;
                            option1DiscountRateInformationAreaEntity.CheckFlag = false;
                        }

                        option2DiscountRateInformationAreaEntity.IsEnableDiscountRate = true;
                        option2DiscountRateInformationAreaEntity.CheckFlag = true;
                        entity.QRTicketPrice = GetPrefixFormatTicketPrice() + option2DiscountRateInformationAreaEntity.DiscountRatePrice;
                        _qrTicketPriceNum = option2DiscountRateInformationAreaEntity.DiscountRatePriceNum;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 割引率情報を設定する（前回選択）
    /// </summary>
    /// <param name="discountRateInfoList">割引率情報リスト</param>
    /// <param name="isReturn">帰りかどうか</param>
    private void SetLastTimeDiscountInfo(ObservableCollection<DiscountRateInformationAreaEntity> discountRateInfoList, bool isReturn)
    {
        // A null or empty list returns at once, leaving the prices and flags untouched.
        if (discountRateInfoList == null || discountRateInfoList.Count() == 0)
        {
            return;
        }

        DiscountRateInformationAreaEntity option1DiscountRateInformationAreaEntity = discountRateInfoList.Where(x => x.TicketDiscountKbn == "1").FirstOrDefault();
        DiscountRateInformationAreaEntity option2DiscountRateInformationAreaEntity = discountRateInfoList.Where(x => x.TicketDiscountKbn == "2").FirstOrDefault();

        DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();
        // When no kind was saved before, both entries keep the flags they already had and no price
        // is written.
        if (scrStt.SelectTicketDiscountKbn == null)
        {
            return;
        }

        // Only the saved value "1" picks kind "1". Any other non-null value, such as "2", falls to
        // the branch that picks kind "2".
        if (scrStt.SelectTicketDiscountKbn == "1")
        {
            option1DiscountRateInformationAreaEntity.IsEnableDiscountRate = true;
            option1DiscountRateInformationAreaEntity.CheckFlag = true;
            // isReturn sends the price to the return fields with the fixed
            // STR_TICKET_TOTAL_KAERI_PRICE prefix. Otherwise the outbound fields are written with
            // the computed prefix.
            if (isReturn)
            {
                _qrTicketPriceReturnNum = option1DiscountRateInformationAreaEntity.DiscountRatePriceNum;
                _entity.QRTicketReturnPrice = STR_TICKET_TOTAL_KAERI_PRICE + option1DiscountRateInformationAreaEntity.DiscountRatePrice;
            }
            else
            {
                _qrTicketPriceNum = option1DiscountRateInformationAreaEntity.DiscountRatePriceNum;
                _entity.QRTicketPrice = GetPrefixFormatTicketPrice() + option1DiscountRateInformationAreaEntity.DiscountRatePrice;
            }

            if (option2DiscountRateInformationAreaEntity != null)
            {
                option2DiscountRateInformationAreaEntity.IsEnableDiscountRate = false;
                option2DiscountRateInformationAreaEntity.CheckFlag = false;
            }
        }
        else
        {
            if (option1DiscountRateInformationAreaEntity != null)
            {
                option1DiscountRateInformationAreaEntity.IsEnableDiscountRate = false;
                option1DiscountRateInformationAreaEntity.CheckFlag = false;
            }

            option2DiscountRateInformationAreaEntity.IsEnableDiscountRate = true;
            option2DiscountRateInformationAreaEntity.CheckFlag = true;
            if (isReturn)
            {
                _qrTicketPriceReturnNum = option2DiscountRateInformationAreaEntity.DiscountRatePriceNum;
                _entity.QRTicketReturnPrice = STR_TICKET_TOTAL_KAERI_PRICE + option2DiscountRateInformationAreaEntity.DiscountRatePrice;
            }
            else
            {
                _qrTicketPriceNum = option2DiscountRateInformationAreaEntity.DiscountRatePriceNum;
                _entity.QRTicketPrice = GetPrefixFormatTicketPrice() + option2DiscountRateInformationAreaEntity.DiscountRatePrice;
            }
        }
    }

    /// <summary>
    /// 割引情報を無効に設定する
    /// </summary>
    /// <param name="discountRateInfoList">割引率情報リスト</param>
    /// <param name="isReturn">帰りかどうか</param>
    private void SetDisableDiscountInfo(ObservableCollection<DiscountRateInformationAreaEntity> discountRateInfoList, bool isReturn)
    {
        if (discountRateInfoList == null || discountRateInfoList.Count() == 0)
        {
            return;
        }

        DiscountRateInformationAreaEntity option1DiscountRateInformationAreaEntity = discountRateInfoList.Where(x => x.TicketDiscountKbn == "1").FirstOrDefault();
        DiscountRateInformationAreaEntity option2DiscountRateInformationAreaEntity = discountRateInfoList.Where(x => x.TicketDiscountKbn == "2").FirstOrDefault();

        // JudgeOtokyuOutwardTrip supplies a third source for the kind. A null or empty result
        // counts as giving no kind.
        string otoKyuFlg = this.JudgeOtokyuOutwardTrip();

        DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();
        // When none of the three sources gives a kind, nothing is changed and no price is written.
        if (scrStt.SelectOtokyuSyoKbn == null && string.IsNullOrEmpty(otoKyuFlg) && scrStt.SelectTicketDiscountKbn == null)
        {
            return;
        }

        // Once KaishiFlg is true, both options are only disabled. CheckFlag and the prices stay as
        // they were, so an earlier choice is still shown but can no longer be changed.
        if (localDataStore.GetDataStore<DtaTRList>().KaishiFlg == true)
        {
            if (option1DiscountRateInformationAreaEntity != null)
            {
                option1DiscountRateInformationAreaEntity.IsEnableDiscountRate = false;
            }
            if (option2DiscountRateInformationAreaEntity != null)
            {
                option2DiscountRateInformationAreaEntity.IsEnableDiscountRate = false;
            }
            return;
        }
        else if (scrStt.SelectOtokyuSyoKbn == "1" || scrStt.SelectTicketDiscountKbn == "1" || otoKyuFlg == "1")
        {
            // Kind "1" is chosen if any of the three sources equals "1". For example,
            // SelectOtokyuSyoKbn "2" with otoKyuFlg "1" still checks option "1"; every other
            // combination checks option "2".
            option1DiscountRateInformationAreaEntity.IsEnableDiscountRate = true;
            option1DiscountRateInformationAreaEntity.CheckFlag = true;
            if (isReturn)
            {
                _qrTicketPriceReturnNum = option1DiscountRateInformationAreaEntity.DiscountRatePriceNum;
                _entity.QRTicketReturnPrice = STR_TICKET_TOTAL_KAERI_PRICE + option1DiscountRateInformationAreaEntity.DiscountRatePrice;
            }
            else
            {
                _qrTicketPriceNum = option1DiscountRateInformationAreaEntity.DiscountRatePriceNum;
                _entity.QRTicketPrice = GetPrefixFormatTicketPrice() + option1DiscountRateInformationAreaEntity.DiscountRatePrice;
            }

            if (option2DiscountRateInformationAreaEntity != null)
            {
                option2DiscountRateInformationAreaEntity.IsEnableDiscountRate = false;
                option2DiscountRateInformationAreaEntity.CheckFlag = false;
            }
        }
        else
        {
            if (option1DiscountRateInformationAreaEntity != null)
            {
                option1DiscountRateInformationAreaEntity.IsEnableDiscountRate = false;
                option1DiscountRateInformationAreaEntity.CheckFlag = false;
            }

            option2DiscountRateInformationAreaEntity.IsEnableDiscountRate = true;
            option2DiscountRateInformationAreaEntity.CheckFlag = true;
            if (isReturn)
            {
                _qrTicketPriceReturnNum = option2DiscountRateInformationAreaEntity.DiscountRatePriceNum;
                _entity.QRTicketReturnPrice = STR_TICKET_TOTAL_KAERI_PRICE + option2DiscountRateInformationAreaEntity.DiscountRatePrice;
            }
            else
            {
                _qrTicketPriceNum = option2DiscountRateInformationAreaEntity.DiscountRatePriceNum;
                _entity.QRTicketPrice = GetPrefixFormatTicketPrice() + option2DiscountRateInformationAreaEntity.DiscountRatePrice;
            }
        }
    }

    /// <summary>
    /// 選択中の割引区分に合わない座席を選択不可にする
    /// </summary>
    /// <param name="wakuList">座席の状態</param>
    /// <param name="discountRateInfoList">割引率情報リスト</param>
    /// <param name="rosenArea">路線情報</param>
    private void SetDaikyuDisable(List<QRRouteInformationAreaEntity.FacilityInfo.WakuInfo> wakuList, ObservableCollection<DiscountRateInformationAreaEntity> discountRateInfoList,
        QRRouteInformationAreaEntity rosenArea)
    {
        // A null or empty list leaves every frame as it is.
        if (discountRateInfoList == null || discountRateInfoList.Count == 0)
        {
            return;
        }

        // The checked entry of the given list decides the kind. When none is checked, the kind
        // saved in DtaScrStt is used instead. Only "1" and "2" are handled, so a null or other
        // value changes no frame.
        DiscountRateInformationAreaEntity selectItem = discountRateInfoList.Where(x => x.CheckFlag).FirstOrDefault();

        string ticketDiscountKbn = string.Empty;

        if (selectItem == null)
        {
            ticketDiscountKbn = localDataStore.GetDataStore<DtaScrStt>().SelectTicketDiscountKbn;
        }
        else
        {
            ticketDiscountKbn = selectItem.TicketDiscountKbn;
        }

        foreach (QRRouteInformationAreaEntity.FacilityInfo.WakuInfo waku in wakuList)
        {
            // Frames showing either of these two icons are skipped completely: they are neither
            // greyed out nor re-enabled.
            if (waku.SeatsVctIcon != "close_white.png" && waku.SeatsVctIcon != "not_set.png")
            {
                if (ticketDiscountKbn == "2")
                {
                    // Under kind "2", a frame with KiwakiKbn "10" and a code in
                    // _discountCodeMiddleList conflicts. This mirrors SetReservatedDiscountInfo,
                    // where a code in that list leads to kind "1".
                    if (waku.KiwakiKbn == "10" && _discountCodeMiddleList.Contains(waku.KikakuCode))
                    {
                        // When the conflicting frame is the selected one, the selection is
                        // withdrawn from the screen. The disabled seat-selection button is shown,
                        // the other buttons and the totals are hidden, ChoiceOtoKyuKbn is cleared
                        // and the route is marked unselected.
                        if (waku.IsSelected)
                        {
                            _entity.IsVisiableBtnDisableSeatSelection = true;
                            _entity.IsVisiableBtnSeatSelection = false;
                            _entity.IsVisiableBtnReturnTrainSelection = false;
                            _entity.IsVisibleTotalAmountLable = false;
                            _entity.IsVisiableGridAmountAndPointScheduled = false;
                            _entity.ChoiceOtoKyuKbn = null;

                            rosenArea.RosenIsSelected = false;
                        }

                        // The frame is greyed out whether or not it was selected. continue then
                        // moves to the next frame without reaching the re-enable step.
                        InactiveIcon(waku);

                        continue;
                    }
                    else
                    {
                        // A frame with no conflict gets an active icon only when it is not
                        // selected, so a selected frame keeps its current icon.
                        if (!waku.IsSelected)
                        {
                            ActiveIcon(waku);
                        }
                    }
                }
                else if (ticketDiscountKbn == "1")
                {
                    // Under kind "1", the conflict test uses _discountCodeZipanguList instead,
                    // matching the code that leads to kind "2" in SetReservatedDiscountInfo.
                    if (waku.KiwakiKbn == "10" && _discountCodeZipanguList.Contains(waku.KikakuCode))
                    {
                        if (waku.IsSelected)
                        {
                            _entity.IsVisiableBtnDisableSeatSelection = true;
                            _entity.IsVisiableBtnSeatSelection = false;
                            _entity.IsVisiableBtnReturnTrainSelection = false;
                            _entity.IsVisibleTotalAmountLable = false;
                            _entity.IsVisiableGridAmountAndPointScheduled = false;
                            _entity.ChoiceOtoKyuKbn = null;

                            rosenArea.RosenIsSelected = false;
                        }

                        InactiveIcon(waku);
                        continue;
                    }
                    else
                    {
                        if (!waku.IsSelected)
                        {
                            ActiveIcon(waku);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 選択中の割引区分に合わない座席を選択不可にする
    /// </summary>
    /// <param name="item">座席名</param>
    /// <param name="discountRateInfoList">割引率情報リスト</param>
    private void SetDaikyuDisable(VacantSeatDataType item, ObservableCollection<DiscountRateInformationAreaEntity> discountRateInfoList)
    {
        // Besides an empty list, an item whose VacantSeat is true is returned early and left
        // untouched.
        if (discountRateInfoList == null || discountRateInfoList.Count == 0 || item.VacantSeat)
        {
            return;
        }

        DiscountRateInformationAreaEntity selectItem = discountRateInfoList.Where(x => x.CheckFlag).FirstOrDefault();
        // Same rule as the frame overload: the checked entry's kind is used, or the saved kind
        // when nothing is checked.
        string ticketDiscountKbn = selectItem == null ? localDataStore.GetDataStore<DtaScrStt>().SelectTicketDiscountKbn : selectItem.TicketDiscountKbn;

        if (ticketDiscountKbn == "2")
        {
            if (item.KiwariKubun == "10" && _discountCodeMiddleList.Contains(item.KikakuCode))
            {
                // For a checked seat, this overload clears ChoiceOtoKyuKbn on EntScreenData
                // instead of _entity, and it changes no route flag.
                if (item.CheckFlag)
                {
                    _entity.IsVisiableBtnDisableSeatSelection = true;
                    _entity.IsVisiableBtnSeatSelection = false;
                    _entity.IsVisiableBtnReturnTrainSelection = false;
                    _entity.IsVisibleTotalAmountLable = false;
                    _entity.IsVisiableGridAmountAndPointScheduled = false;
                    EntScreenData.ChoiceOtoKyuKbn = null;
                }

                // A conflicting seat becomes uncheckable and loses its check, and
                // IsDiscountVisible is set to true. The non-conflicting branch reverses the first
                // two settings, but only for seats that are not checked.
                item.IsCheckedEnabled = false;
                item.IsDiscountVisible = true;
                item.CheckFlag = false;
                return;
            }
            else
            {
                if (!item.CheckFlag)
                {
                    item.IsCheckedEnabled = true;
                    item.IsDiscountVisible = false;
                }
            }
        }
        else if (ticketDiscountKbn == "1")
        {
            if (item.KiwariKubun == "10" && _discountCodeZipanguList.Contains(item.KikakuCode))
            {
                if (item.CheckFlag)
                {
                    _entity.IsVisiableBtnDisableSeatSelection = true;
                    _entity.IsVisiableBtnSeatSelection = false;
                    _entity.IsVisiableBtnReturnTrainSelection = false;
                    _entity.IsVisibleTotalAmountLable = false;
                    _entity.IsVisiableGridAmountAndPointScheduled = false;
                    EntScreenData.ChoiceOtoKyuKbn = null;
                }

                item.IsCheckedEnabled = false;
                item.IsDiscountVisible = true;
                item.CheckFlag = false;
                return;
            }
            else
            {
                if (!item.CheckFlag)
                {
                    item.IsCheckedEnabled = true;
                    item.IsDiscountVisible = false;
                }
            }
        }
    }

    /// <summary>
    ///　申込確認画面の推移先を判断する
    /// </summary>
    /// <returns>推移先の画面ID</returns>
    private string JudgeConfirmSubscription()
    {
        DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();
        // Only OperationMode "1" with ReservationKbn "1" can lead to DSAJS172. That happens when
        // any route has an ExTicket with HakkenKbn "4", and the first such route ends the search.
        // Every other case, including null RouteInfos, gives DSAJS112.
        if (scrStt.OperationMode == "1" && scrStt.ReservationKbn == "1")
        {
            RouteInfo[] routeInfoList = localDataStore.GetDataStore<DtaRSRute>().RouteInfos;
            if (routeInfoList != null)
            {
                foreach (var item in routeInfoList)
                {
                    bool isMeisaiizon = item.ExTickets.Any(x => x.HakkenKbn == "4");

                    if (isMeisaiizon)
                    {
                        return "DSAJS172";
                    }
                }
            }
        }

        return "DSAJS112";
    }

    /// <summary>
    /// ラジオボタンのボタンチェンジ時に連動
    /// </summary>
    /// <param name="arg">選択された割引率情報</param>
    private ObservableCollection<DiscountRateInformationAreaEntity> SyncRadioButtonDiscountRate(DiscountRateInformationAreaEntity arg)
    {
        // arg is first looked up in the outbound list. If it is found there, it is checked and its
        // price is shown, and the return list is then brought onto the same kind. Other outbound
        // entries are not unchecked here.
        DiscountRateInformationAreaEntity outwardOptionTicket = _entity.DiscountRateInformationAreaList.Where(x => x == arg).FirstOrDefault();
        if (outwardOptionTicket != null)
        {
            EntScreenData.QRTicketPrice = GetPrefixFormatTicketPrice() + outwardOptionTicket.DiscountRatePrice;
            _qrTicketPriceNum = outwardOptionTicket.DiscountRatePriceNum;

            outwardOptionTicket.CheckFlag = true;

            if (_entity.DiscountRateInformationAreaReturnList != null && _entity.DiscountRateInformationAreaReturnList.Count != 0)
            {
                foreach (var item in _entity.DiscountRateInformationAreaReturnList)
                {
                        // For example, choosing outbound kind "2" checks the return entry of kind
                        // "2", copies its price into QRTicketReturnPrice and
                        // _qrTicketPriceReturnNum, and unchecks the return entry of kind "1".
                        if (item.TicketDiscountKbn == arg.TicketDiscountKbn)
                        {
                            EntScreenData.QRTicketReturnPrice = STR_TICKET_TOTAL_KAERI_PRICE + item.DiscountRatePrice;
                            _qrTicketPriceReturnNum = item.DiscountRatePriceNum;

                            item.CheckFlag = true;
                        }
                        else
                        {
                            item.CheckFlag = false;
                        }
                }
            }

            // The list that contained arg is returned.
            return _entity.DiscountRateInformationAreaList;
        }
        else
        {
            // When arg is not in the outbound list, it is looked up in the return list, and the
            // outbound list is synced the same way. If it is in neither list, nothing changes and
            // the return list is still returned.
            DiscountRateInformationAreaEntity returnOptionTicket =
                _entity.DiscountRateInformationAreaReturnList.Where(x => x == arg).FirstOrDefault();

            if (returnOptionTicket != null)
            {
                EntScreenData.QRTicketReturnPrice = STR_TICKET_TOTAL_KAERI_PRICE + returnOptionTicket.DiscountRatePrice;
                _qrTicketPriceReturnNum = returnOptionTicket.DiscountRatePriceNum;

                returnOptionTicket.CheckFlag = true;

                if (_entity.DiscountRateInformationAreaList != null && _entity.DiscountRateInformationAreaList.Count != 0)
                {
                    foreach (var item in _entity.DiscountRateInformationAreaList)
                    {
                        if (item.TicketDiscountKbn == arg.TicketDiscountKbn)
                        {
                            EntScreenData.QRTicketPrice = GetPrefixFormatTicketPrice() + item.DiscountRatePrice;
                            _qrTicketPriceNum = item.DiscountRatePriceNum;

                            item.CheckFlag = true;
                        }
                        else
                        {
                            item.CheckFlag = false;
                        }
                    }
                }
            }

            return _entity.DiscountRateInformationAreaReturnList;
        }
    }

    /// <summary>
    /// 乗車券表示接頭詞の取得処理
    /// </summary>
    /// <returns>乗車券の表示接頭詞</returns>
    private string GetPrefixFormatTicketPrice()
    {
        // KaishiFlg true or RoundTripKbn "1" gives STR_TICKET_TOTAL_PRICE. Otherwise, a true
        // JudgeTicketOnewayInfo gives the return prefix when OperationMode is "8" and
        // ChangeAfterStartUseFlg is not "1", and the outbound prefix in all other cases. A false
        // result gives the round-trip prefix.
        DtaTRList trList = localDataStore.GetDataStore<DtaTRList>();
        if (trList.KaishiFlg == true || localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "1")
        {
            return STR_TICKET_TOTAL_PRICE;
        }
        else
        {
            if (JudgeTicketOnewayInfo())
            {
                bool exceptionCondition = false;
                DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();
                if (scrStt.ChangeAfterStartUseFlg != "1" && scrStt.OperationMode == "8")
                {
                    exceptionCondition = true;
                }

                if (exceptionCondition)
                {
                    return STR_TICKET_TOTAL_KAERI_PRICE;
                }
                else
                {
                    return STR_TICKET_TOTAL_YUKI_PRICE;
                }
            }
            else
            {
                return STR_TICKET_TOTAL_ROUNDTRIP_PRICE;
            }
        }
    }

    /// <summary>
    /// 割引率ラジオボタンチェック処理
    /// </summary>
    /// <param name="arg">選択した行き帰りの割引率リスト</param>
    /// <param name="discountRateInformationAreaList">行き帰りの両方の割引率リスト</param>
    private void SelectRadioButtonDiscountRate(DiscountRateInformationAreaEntity arg, ObservableCollection<DiscountRateInformationAreaEntity> discountRateInformationAreaList)
    {
        // Every entry other than arg is unchecked; arg's own CheckFlag is not set here. Because of
        // the continue at the end of the arg branch, the seat refresh and the totals run once for
        // each entry that equals arg.
        foreach (var item in discountRateInformationAreaList)
        {
            if (item == arg)
            {
                // Only routes with StrainSkbt "1" are rechecked. The same deferred query is run
                // again when it is passed to CalculateTotalWaribikiPrice.
                var selectedRouteList = _entity.RouteInformationAreaInfo.Where(x => x.StrainSkbt == "1");

                foreach (var route in selectedRouteList)
                {
                    // A route with LatchFlag set checks only its discount seat entries. Any other
                    // route checks every frame returned by GetAllWakuInfo. In both cases the
                    // outbound list is applied first and then the return list.
                    if (route.LatchFlag)
                    {
                        if (route.Discounts != null)
                        {
                            foreach (VacantSeatDataType seat in route.Discounts.ViewDisCount)
                            {
                                SetDaikyuDisable(seat, _discountRateInfoList);
                                SetDaikyuDisable(seat, _discountRateInfoReturnList);
                            }
                        }
                        continue;
                    }

                    List<QRRouteInformationAreaEntity.FacilityInfo.WakuInfo> wakuList = GetAllWakuInfo(route);

                    SetDaikyuDisable(wakuList, _discountRateInfoList, route);
                    SetDaikyuDisable(wakuList, _discountRateInfoReturnList, route);
                }

                var waribikiPrice = this.CalculateTotalWaribikiPrice(selectedRouteList.ToList());
                // When the discounted route total is zero, IncludeTicketPrice keeps its earlier
                // value. Otherwise it becomes null if both ticket amounts are zero, or their
                // formatted sum: 5000 plus 4800 gives "9,800円".
                if (waribikiPrice.totalPrice != 0)
                {
                    _entity.IncludeTicketPrice = _qrTicketPriceNum == 0 && _qrTicketPriceReturnNum == 0 ?
                        null : (_qrTicketPriceNum + _qrTicketPriceReturnNum).ToString("#,###円");
                }
                // The total label adds the route total and both ticket amounts: 12000, 5000 and 0
                // give "17,000円". It shows "-円" only when all three are zero.
                _entity.TextForTotalAmountLable = waribikiPrice.totalPrice == 0 && _qrTicketPriceNum == 0 && _qrTicketPriceReturnNum == 0 ? "-円" : (waribikiPrice.totalPrice + _qrTicketPriceNum + _qrTicketPriceReturnNum).ToString("#,###円");

                continue;
            }
            else
            {
                item.CheckFlag = false;
            }
        }
    }

    /// <summary>
    /// 片路券（往片）の購入対象かの判定を行う
    /// 上記条件を満たす場合、DTA-TRListの情報を片路券（往片）のものに変更し、往片が新変更対象とする
    /// </summary>
    /// <returns>True：変更対象</returns>
    private bool JudgeTicketOneway()
    {
        DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();
        // The first case needs RoundTripKbn "3", ReservationKbn "0", a null AdditionalTicketsFlg
        // and ChangeAfterStartUseFlg, and a DtaFOBItm store that holds a Fobitm.
        if (scrStt.RoundTripKbn == "3" && scrStt.ReservationKbn == "0" && scrStt.AdditionalTicketsFlg == null && scrStt.ChangeAfterStartUseFlg == null && localDataStore.GetDataStore<DtaFOBItm>() != null && localDataStore.GetDataStore<DtaFOBItm>().Fobitm != null)
        {
            DtaItems fobitm = localDataStore.GetDataStore<DtaFOBItm>().Fobitm;
            // The first eight characters of DateTimeOfUse give the start day, and the period
            // counts that day. With YuKikan 3, the last valid day is two days after the start, and
            // a first section dated after that day triggers the switch. Without a YuKikan value
            // the first case falls through.
            DateTime ticketShoumenDate = Functions.StringToDateTime(fobitm.DateTimeOfUse.Substring(0, 8), null);
            int? yukikan = fobitm.DiscountFareTickets.FirstOrDefault().YuKikan;
            DtaTRList trList = localDataStore.GetDataStore<DtaTRList>();
            if (yukikan.HasValue)
            {
                DateTime ticketShoumenDateYuuk = ticketShoumenDate.AddDays(yukikan.Value - 1);
                DateTime orderTaishouDay = Functions.StringToDateTime(trList.Sections[0].DateTimeOfUse.Substring(0, 8), null);
                if (ticketShoumenDateYuuk < orderTaishouDay)
                {
                    // The current DtaTRList is deep-copied into _historyReturnDtaTRList before it
                    // is overwritten, so its earlier content stays available.
                    _historyReturnDtaTRList = trList.DeepCopy();
                    // DTA-TRListを往片の条件で新変更対象とする（往片の情報で上書きを行う）
                    SetOnewardDtaTRList();
                    // 片道再取得処理を呼び出す
                    _modelInstance.CallWebApiOneward(CallBackOnewardTicketReacquisitionProcessing);
                    // true is returned as soon as the web API call starts. The fetched result is
                    // handled in CallBackOnewardTicketReacquisitionProcessing, not here.
                    return true;
                }
            }
        }

        // The second case needs OperationMode "8", a ChangeAfterStartUseFlg that is not "1", and a
        // reservation with OfukuKbn "2" holding a ticket with JoushaKenSbt "1". Null Tickets makes
        // the ?. chain yield null, which fails the == true test.
        if (scrStt.OperationMode == "8" && scrStt.ChangeAfterStartUseFlg != "1")
        {
            if (localDataStore.GetDataStore<DtaNadtil>().Reservations.Where(x => x.OfukuKbn == "2").FirstOrDefault().Tickets?.Any(x => x.JoushaKenSbt == "1") == true)
            {
                // DTA-TRListを往復で新変更対象とする（生成した往の情報で上書きを行う）
                _historyReturnDtaTRList = localDataStore.GetDataStore<DtaTRList>().DeepCopy();
                SetDtaTRListRoundTripTypeOneWay();
                // 片道再取得処理を呼び出す
                _modelInstance.CallWebApiOneward(CallBackTicketOnewayReturnProcessing);

                return true;
            }
        }

        // false means neither case applied: DtaTRList was left unchanged and no web API call was
        // started.
        return false;
    }
}
