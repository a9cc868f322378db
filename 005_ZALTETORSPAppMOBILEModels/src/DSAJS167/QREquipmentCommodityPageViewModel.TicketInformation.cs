/*
 * Builds the fare-ticket data for this view model. It picks one fare ticket per leg, prices it for
 * the stored adult and child counts, and writes the price number and text into shared outward or
 * return fields. The two-argument EditTicketInfoArea and EditTicketInfoAreaReturn handle plan "10"
 * tickets filtered by a code list and return a display entity, or null when nothing matches. The
 * parameterless overloads handle tickets outside plan "10". Every variant picks its ticket through
 * GetTicketInfo, appends it to the outward or return ticket list and overwrites that leg's price
 * fields, so the last call per leg decides what is shown. GetAdultHolidayDiscountRateInfoReturn
 * adds card-holder entries for the return leg, and ViewRoundTripFacility trims a route entity to
 * one section's facility type.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Maui.Core;
using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using ZXing.Common;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167
{
    /// <summary>
    /// QREquipmentCommodityPageViewModel
    /// </summary>
    public partial class QREquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        #region 乗車券情報

        /// <summary>
        /// 大人割引用
        /// </summary>
        /// <param name="discountRateInfoList"></param>
        /// <returns></returns>
        private ObservableCollection<DiscountRateInformationAreaEntity> GetAdultHolidayDiscountRateInfoReturn(ObservableCollection<DiscountRateInformationAreaEntity> discountRateInfoList)
        {
            // 大人（割引）切り替え
            // 切替状態が子供の場合、大人割引はカード事業者優待の設定なし
            // またはカードが一枚もない場合、大人割引はカード事業者優待の設定なし
            var child = localDataStore.GetDataStore<DtaPHCond>().Child;
            // Card-holder options are added only for an adult selection. A null DtuCredit or
            // CreditCards counts as no cards, so the branch is skipped.
            if ((child == null || child == 0)
                && ((localDataStore.GetDataStore<DtuCredit>()?.CreditCards?.Count() ?? 0) != 0))
            {
                // 利用クレジットカード
                var viewSbtShosais = localDataStore.GetDataStore<DtuCredit>()
                                                     .CreditCards.Where(x => x.ViewSbtShosai == 1 || x.ViewSbtShosai == 2)
                                                     .Select(view => view.ViewSbtShosai)
                                                     .OrderByDescending(viewSbtShosai => viewSbtShosai.Value)
                                                     .Distinct();

                // viewSbtShosais can only hold 2 and 1, sorted descending. Value 2 maps to the
                // middle code list with TicketDiscountKbn "1", and value 1 maps to the Zipangu
                // list with "2".
                foreach (var itemViewSbtShosai in viewSbtShosais)
                {
                    if (itemViewSbtShosai == 2)
                    {
                        // This call also overwrites the return-leg price fields. A null result
                        // means no plan "10" return ticket has one of these codes, so no entry is
                        // added.
                        var discountRate = EditTicketInfoAreaReturn(_discountCodeMiddleList, "1");
                        if (discountRate != null)
                        {
                            // Adds to the caller's own list, so the passed collection changes as
                            // well as the sorted copy returned below.
                            discountRateInfoList.Add(discountRate);
                        }
                    }
                    else if (itemViewSbtShosai == 1)
                    {
                        var discountRate = EditTicketInfoAreaReturn(_discountCodeZipanguList, "2");
                        if (discountRate != null)
                        {
                            discountRateInfoList.Add(discountRate);
                        }
                    }
                }
            }
            // OrderBy is stable, so ties keep insertion order. Entries that had no Hyoujijun were
            // given 0 and sort first.
            return new ObservableCollection<DiscountRateInformationAreaEntity>(discountRateInfoList.OrderBy(x => x.hyoujijun));
        }

        /// <summary>
        /// 料金エリア（正月、通常）
        /// </summary>
        private DiscountRateInformationAreaEntity EditTicketInfoArea(List<string> discountCodeList,
                                                                     string ticketDiscountKbn)
        {
            var discountRateInformationArea = new DiscountRateInformationAreaEntity();

            // 乗車券情報
            IEnumerable<ItemsDiscountFareTicket> discountList = null;

            // For one-way data, IsFukuroBoardingChange selects the return list and otherwise the
            // outward list. Without one-way data, the combined DiscountFareTickets list is
            // searched.
            if (JudgeTicketOnewayInfo())
            {
                if (IsFukuroBoardingChange())
                {
                    // 復路
                    discountList = _itemsDiscountFareTicketOneWayReturnward.Where(x => x.DiscountPlan == "10"
                                                                                    && discountCodeList.Any(y => y == x.DiscountCode));
                }
                else
                {
                    // 往路
                    discountList = _itemsDiscountFareTicketOneWayOutward.Where(x => x.DiscountPlan == "10"
                                                                                 && discountCodeList.Any(y => y == x.DiscountCode));
                }
            }
            else
            {
                discountList = _dtaItems.DiscountFareTickets.Where(x => x.DiscountPlan == "10"
                                                                     && discountCodeList.Any(y => y == x.DiscountCode));
            }

            // When no plan "10" ticket carries a listed code, the caller gets null and neither the
            // ticket list nor the price fields change.
            if (discountList.Count() != 0)
            {
                // processType 1 makes GetTicketInfo store the chosen ticket's guide texts in the
                // outward fields.
                var ticket = GetTicketInfo(discountList, 1);

                _itemsDiscountFareTicket.Add(ticket);

                // 割引名
                discountRateInformationArea.DiscountRateName = localDataBase.GetDataTable<Kiwaridisp>()
                                                                            .Where(x => x.Kiwarikbn == ticket.DiscountPlan && x.Kikakucd == ticket.DiscountCode)
                                                                            .FirstOrDefault().Kiwaridispname;

                if (JudgeTicketOnewayInfo())
                {
                    if (IsFukuroBoardingChange())
                    {
                        // 復路
                        var adultUnchinItem = _itemsDiscountFareTicketOneWayReturnward.Where(x => x.DiscountCode == ticket.DiscountCode).FirstOrDefault();

                        // Prices the first return ticket with the chosen code, which may differ
                        // from the picked entry. If none has it, the first ticket outside plan
                        // "10" is priced instead, and a null there adds 0.
                        discountRateInformationArea.DiscountRatePriceNum += CalculateTotalTicketPrice(adultUnchinItem ?? _itemsDiscountFareTicketOneWayReturnward.Where(x => x.DiscountPlan != "10").FirstOrDefault());
                    }
                    else
                    {
                        // 往路
                        var adultUnchinItem = _itemsDiscountFareTicketOneWayOutward.Where(x => x.DiscountCode == ticket.DiscountCode).FirstOrDefault();

                        // Same fallback as the return branch, applied to the outward list.
                        discountRateInformationArea.DiscountRatePriceNum += CalculateTotalTicketPrice(adultUnchinItem ?? _itemsDiscountFareTicketOneWayOutward.Where(x => x.DiscountPlan != "10").FirstOrDefault());
                    }
                }
                else
                {
                    //割引額
                    discountRateInformationArea.DiscountRatePriceNum = CalculateTotalTicketPrice(ticket);
                }

                // The custom format turns 12345 into "12,345円". Because every digit placeholder is
                // optional, 0 becomes just "円".
                discountRateInformationArea.DiscountRatePrice = discountRateInformationArea.DiscountRatePriceNum.ToString("#,###円");

                // 乗車券情報処理
                _qrTicketPriceNum = discountRateInformationArea.DiscountRatePriceNum;

                // These outward price fields are shared with the parameterless overload, so
                // whichever runs last sets the displayed outward price.
                _qrTicketPrice = GetPrefixFormatTicketPrice() + discountRateInformationArea.DiscountRatePrice;

                discountRateInformationArea.TicketDiscountKbn = ticketDiscountKbn;

                // A missing display order counts as 0, which sorts the entry ahead of ordered ones
                // in GetAdultHolidayDiscountRateInfoReturn.
                discountRateInformationArea.hyoujijun = (ticket.Hyoujijun == null ? 0 : ticket.Hyoujijun.Value);

                return discountRateInformationArea;
            }
            return null;
        }
        /// <summary>
        /// 料金エリア（正月、通常）
        /// </summary>
        private DiscountRateInformationAreaEntity EditTicketInfoAreaReturn(List<string> discountCodeList,
                                                                           string ticketDiscountKbn)
        {
            var discountRateInformationArea = new DiscountRateInformationAreaEntity();

            // 乗車券情報
            IEnumerable<ItemsDiscountFareTicket> discountList = null;

            // 復路
            discountList = _itemsDiscountFareTicketOneWayReturnward.Where(x => x.DiscountPlan == "10"
                                                                        && discountCodeList.Any(y => y == x.DiscountCode));


            if (discountList.Count() != 0)
            {
                // processType 0 sends the guide texts to the return fields, and the ticket goes to
                // the return list instead of the outward one.
                var ticket = GetTicketInfo(discountList, 0);

                _itemsDiscountFareReturnTicket.Add(ticket);

                // 割引名
                discountRateInformationArea.DiscountRateName = localDataBase.GetDataTable<Kiwaridisp>()
                                                                            .Where(x => x.Kiwarikbn == ticket.DiscountPlan && x.Kikakucd == ticket.DiscountCode)
                                                                            .FirstOrDefault().Kiwaridispname;

                // 復路
                var adultUnchinItem = _itemsDiscountFareTicketOneWayReturnward.Where(x => x.DiscountCode == ticket.DiscountCode).FirstOrDefault();

                // Uses the ticket with the chosen code if present, else the first return ticket
                // outside plan "10", else 0.
                discountRateInformationArea.DiscountRatePriceNum += CalculateTotalTicketPrice(adultUnchinItem ?? _itemsDiscountFareTicketOneWayReturnward.Where(x => x.DiscountPlan != "10").FirstOrDefault());

                discountRateInformationArea.DiscountRatePrice = discountRateInformationArea.DiscountRatePriceNum.ToString("#,###円");

                // 乗車券情報処理
                _qrTicketPriceReturnNum = discountRateInformationArea.DiscountRatePriceNum;

                // The prefix is the fixed return-total constant rather than
                // GetPrefixFormatTicketPrice.
                _qrTicketReturnPrice = STR_TICKET_TOTAL_KAERI_PRICE + discountRateInformationArea.DiscountRatePrice;

                discountRateInformationArea.TicketDiscountKbn = ticketDiscountKbn;

                discountRateInformationArea.hyoujijun = (ticket.Hyoujijun == null ? 0 : ticket.Hyoujijun.Value);

                return discountRateInformationArea;
            }
            return null;
        }

        /// <summary>
        /// 料金エリア（正月、通常）
        /// </summary>
        private void EditTicketInfoArea()
        {
            // 乗車券情報
            IEnumerable<ItemsDiscountFareTicket> discountList = null;
            // Uses the same leg selection as the discount overload, but the candidates are only
            // tickets outside plan "10", and the result is stored rather than returned.
            if (JudgeTicketOnewayInfo())
            {
                if (IsFukuroBoardingChange())
                {
                    // 復路
                    discountList = _itemsDiscountFareTicketOneWayReturnward.Where(x => x.DiscountPlan != "10");
                }
                else
                {
                    // 往路
                    discountList = _itemsDiscountFareTicketOneWayOutward.Where(x => x.DiscountPlan != "10");
                }
            }
            else
            {
                discountList = _dtaItems.DiscountFareTickets.Where(x => x.DiscountPlan != "10");
            }

            // 往路
            var ticket = GetTicketInfo(discountList, 1);
            // When nothing qualifies, GetTicketInfo returns an empty new ticket, and that empty
            // ticket is still added here.
            _itemsDiscountFareTicket.Add(ticket);

            var totalMoney = 0;
            if (JudgeTicketOnewayInfo())
            {
                // For one-way data, the price comes from the first ticket of the whole leg list,
                // plan "10" entries included, not from the picked ticket.
                if (IsFukuroBoardingChange())
                {
                    // 復路
                    totalMoney = totalMoney + CalculateTotalTicketPrice(_itemsDiscountFareTicketOneWayReturnward.FirstOrDefault());
                }
                else
                {
                    // 往路
                    totalMoney = totalMoney + CalculateTotalTicketPrice(_itemsDiscountFareTicketOneWayOutward.FirstOrDefault());
                }
            }
            else
            {
                // Without one-way data, the picked ticket itself is priced.
                totalMoney = CalculateTotalTicketPrice(ticket);
            }

            _qrTicketPriceNum = totalMoney;
            _qrTicketPrice = GetPrefixFormatTicketPrice() + (totalMoney).ToString("#,###円");
        }

        /// <summary>
        /// 料金エリア（正月、通常）
        /// </summary>
        private void EditTicketInfoAreaReturn()
        {
            // 乗車券情報
            IEnumerable<ItemsDiscountFareTicket> discountList = null;
            // 復路
            discountList = _itemsDiscountFareTicketOneWayReturnward.Where(x => x.DiscountPlan != "10");

            // The pick writes the return guide fields and the ticket is appended to the return
            // list, mirroring the outward overload.
            var ticket = GetTicketInfo(discountList, 0);
            _itemsDiscountFareReturnTicket.Add(ticket);
            // Prices the first return ticket regardless of plan, not the picked one.
            var totalMoney = CalculateTotalTicketPrice(_itemsDiscountFareTicketOneWayReturnward.FirstOrDefault());
            _qrTicketPriceReturnNum = totalMoney;
            _qrTicketReturnPrice = STR_TICKET_TOTAL_KAERI_PRICE + (totalMoney).ToString("#,###円");
        }

        /// <summary>
        /// 最大最短を取得する
        /// </summary>
        private ItemsDiscountFareTicket GetTicketInfo(IEnumerable<ItemsDiscountFareTicket> discountList, int processType)
        {
            // This empty ticket is what the caller gets when no item qualifies.
            var pickedTicket = new ItemsDiscountFareTicket();
            // Starting at -1 lets the first qualifying item with a known span win, even with a
            // span of 0.
            int? widestSpan = -1;

            foreach (var item in discountList)
            {
                // Only tickets flagged for QR with TicketType "0" take part. A null flag counts as
                // false.
                if ((item.TicketQrFlg ?? false) && item.TicketType == "0")
                {
                    // If either RosenNo is null the span is null. The >= test below is then false
                    // and the item is skipped.
                    int? span = item.RosenNoE - item.RosenNoB;

                    // Using >= lets a later item with an equal span replace the current pick.
                    if (span >= widestSpan)
                    {
                        if (pickedTicket.AdultUnchin != null)
                        {
                            // A more expensive adult fare loses even with a wider span. With a
                            // pick of span 3 at 1000, an item of span 5 at 1200 is skipped, while
                            // span 3 at 900 replaces the pick. An item without a fare is never
                            // skipped here.
                            if (item.AdultUnchin != null && pickedTicket.AdultUnchin < item.AdultUnchin)
                            {
                                continue;
                            }
                        }

                        pickedTicket = item;
                        // The guide texts are rewritten on each replacement, so afterwards they
                        // match the returned ticket, and they stay as they were when nothing
                        // qualifies. 0 targets the return fields and any other value targets the
                        // outward ones.
                        if (processType == 0)
                        {
                            _departGuideReturnDsp = item.DepartGuideDsp;
                            _arriveGuideReturnDsp = item.ArriveGuideDsp;
                        }
                        else
                        {
                            _departGuideDsp = item.DepartGuideDsp;
                            _arriveGuideDsp = item.ArriveGuideDsp;
                        }

                        // Only updated on replacement, so a skipped, pricier item does not raise
                        // the bar for later items.
                        widestSpan = item.RosenNoE - item.RosenNoB;
                    }
                }
            }
            return pickedTicket;
        }

        /// <summary>
        /// 合計金額計算
        /// </summary>
        private int CalculateTotalTicketPrice(ItemsDiscountFareTicket discountFareTicket)
        {
            // Callers pass FirstOrDefault results straight in, so a missing ticket prices as 0.
            if (discountFareTicket == null)
            {
                return 0;
            }

            int adultFare = discountFareTicket.AdultUnchin ?? 0;

            int childFare = discountFareTicket.ChildUnchin ?? 0;

            // Passenger counts come from the DtaTRList store, not from the ticket, so every leg is
            // priced for the same party.
            int adultCount = localDataStore.GetDataStore<DtaTRList>().Adult ?? 0;

            int childCount = localDataStore.GetDataStore<DtaTRList>().Child ?? 0;

            // Example: an adult fare of 1500 for 2 adults plus a child fare of 750 for 1 child
            // gives 3750. A null fare or count contributes 0.
            return ((adultFare * adultCount) + (childFare * childCount));
        }

        /// <summary>
        /// 往復設備閲覧
        /// </summary>
        private void ViewRoundTripFacility(QRRouteInformationAreaEntity rosenAreaEnt, NADtilSection nADtilSection)
        {
            // Without a section, the entity's facilities and indices are left unchanged.
            if (nADtilSection == null)
            {
                return;
            }

            // The code keeps at most one facility: "1" keeps Roza, "3" Haza, "7" Aza and "9" Free.
            // Each other facility is cleared, and any other code clears all four.
            var setsubiSbt = nADtilSection.Facility.SetsubiSbt;

            if (setsubiSbt != "1")
            {
                rosenAreaEnt.RozaFacility = null;
            }
            if (setsubiSbt != "3")
            {
                rosenAreaEnt.HazaFacility = null;
            }
            if (setsubiSbt != "7")
            {
                rosenAreaEnt.AzaFacility = null;
            }
            if (setsubiSbt != "9")
            {
                rosenAreaEnt.FreeFacility = null;
            }

            // At most one facility can remain, so only its column index is set to 0. The indices
            // of cleared facilities keep their previous values.
            if (rosenAreaEnt.RozaFacility != null)
            {
                rosenAreaEnt.RozaFacilityColumnIndex = 0;
            }
            else if (rosenAreaEnt.HazaFacility != null)
            {
                rosenAreaEnt.HazaFacilityColumnIndex = 0;
            }
            else if (rosenAreaEnt.AzaFacility != null)
            {
                rosenAreaEnt.AzaFacilityColumnIndex = 0;
            }
            else if (rosenAreaEnt.FreeFacility != null)
            {
                rosenAreaEnt.FreeFacilityColumnIndex = 0;
            }
        }
        #endregion
    }
}
