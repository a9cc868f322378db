/*
 * Helper members of the QR booth page view model. AddWaku fills facility slots by reflection, and
 * four icon methods turn seat-vacancy icon names between active and inactive forms. Other members
 * reset or read entries in localDataStore to set bottom-button visibility and to decide on QR
 * handling, discounts and reserved routes. localDataStore is shared state: GetDataStore reads the
 * entry for a type and SetDataStore replaces it. The discount-rate methods build a list, mark its
 * cheapest entry as checked, store that entry's price in view-model fields, and call
 * EditTicketInfoArea instead when the list is empty.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;
using System.Collections.ObjectModel;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167
{
    /// <summary>
    /// [DSA_JS_167] きっぷＱＲブース情報確認ページのViewModel
    /// </summary>
    public partial class QREquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        /// <summary>
        /// Puts aWaku into the first null property among Waku1 to WakuMAX_WAKU, found by name
        /// through reflection. For example, if Waku1 and Waku2 are set and Waku3 is null, aWaku
        /// goes into Waku3. FacilityInfo must have a property for every name in that range, or
        /// GetProperty returns null and the chained call throws.
        /// </summary>
        private void AddWaku(QRRouteInformationAreaEntity.FacilityInfo facility, QRRouteInformationAreaEntity.FacilityInfo.WakuInfo aWaku)
        {
            for (int wakuNo = 1; wakuNo <= MAX_WAKU; wakuNo++)
            {
                if (typeof(QRRouteInformationAreaEntity.FacilityInfo)
                    .GetProperty($"Waku{wakuNo}")
                    .GetValue(facility) == null)
                {
                    typeof(QRRouteInformationAreaEntity.FacilityInfo)
                      .GetProperty($"Waku{wakuNo}")
                      .SetValue(facility, aWaku);
                    // Returning after the first empty slot keeps one WakuInfo from being copied
                    // into every remaining empty slot.
                    return;
                }
            }
            // Reached only when every slot from 1 to MAX_WAKU is already filled, so the extra
            // WakuInfo is logged and rejected with an exception.
            ConsoleLog.WriteLine("Error=AddWaku == " + aWaku);
            throw new FacilityException(FacilityException.WAKU_NUM_IS_ABNORMAL);
        }

        /// <summary>
        /// Maps a vacancy status code to an icon file name. "4", any unlisted code and null all
        /// fall to the not_set.png result.
        /// </summary>
        private string GetSeatIconName(string vacantSeatStat)
        {
            switch (vacantSeatStat)
            {
                case "1":
                    return "cycle_green.png";
                case "2":
                    return "yellow_triangle.png";
                case "3":
                    return "close_white.png";
                case "4":
                    return "not_set.png";
                default:
                    return "not_set.png";
            }
        }

        /// <summary>
        /// Replaces six entries with new empty instances without condition. The four FOB and FRT
        /// entries are replaced only when their inner field is non-null, so those entries stay as
        /// they are otherwise.
        /// </summary>
        private void DataStoreClear()
        {
            localDataStore.SetDataStore(new DtaPHCond());
            localDataStore.SetDataStore(new DtaPHRslt());
            localDataStore.SetDataStore(new DtaTRList());
            localDataStore.SetDataStore(new DtaItems());
            localDataStore.SetDataStore(new DtaOBCond());
            localDataStore.SetDataStore(new DtaRTCond());

            if (localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt is not null)
            {
                localDataStore.SetDataStore(new DtaFOBTlt());
            }

            if (localDataStore.GetDataStore<DtaFOBItm>().Fobitm is not null)
            {
                localDataStore.SetDataStore(new DtaFOBItm());
            }

            if (localDataStore.GetDataStore<DtaFRTTlt>().Frttlt is not null)
            {
                localDataStore.SetDataStore(new DtaFRTTlt());
            }

            if (localDataStore.GetDataStore<DtaFRTItm>().Frtitm is not null)
            {
                localDataStore.SetDataStore(new DtaFRTItm());
            }
        }

        /// <summary>
        /// Swaps an active icon name for its inactive counterpart, using the same mapping as
        /// InactiveIcon but leaving enabled state, selection and colour untouched. Any name outside
        /// the four cases, such as close_white.png or not_set.png, stays unchanged.
        /// </summary>
        private void GetSelectedIcon(QRRouteInformationAreaEntity.FacilityInfo.WakuInfo wakuInfo)
        {
            switch (wakuInfo.SeatsVctIcon)
            {
                case "cycle_green.png":
                    wakuInfo.SeatsVctIcon = "inactive_circle.png";
                    break;
                case "yellow_triangle.png":
                    wakuInfo.SeatsVctIcon = "inactive_triangle.png";
                    break;
                case "japanese_ari_green.png":
                    wakuInfo.SeatsVctIcon = "inactive_japanese_ari.png";
                    break;
                case "japanese_choice_green.png":
                    wakuInfo.SeatsVctIcon = "inactive_japanese_choice.png";
                    break;
            }
        }

        /// <summary>
        /// Reverse of GetSelectedIcon, turning an inactive name back into its active one. The two
        /// mappings must list the same four pairs or an icon cannot be turned back.
        /// </summary>
        private void GetNotSelectIcon(QRRouteInformationAreaEntity.FacilityInfo.WakuInfo wakuInfo)
        {
            switch (wakuInfo.SeatsVctIcon)
            {
                case "inactive_circle.png":
                    wakuInfo.SeatsVctIcon = "cycle_green.png";
                    break;
                case "inactive_triangle.png":
                    wakuInfo.SeatsVctIcon = "yellow_triangle.png";
                    break;
                case "inactive_japanese_ari.png":
                    wakuInfo.SeatsVctIcon = "japanese_ari_green.png";
                    break;
                case "inactive_japanese_choice.png":
                    wakuInfo.SeatsVctIcon = "japanese_choice_green.png";
                    break;
            }
        }

        /// <summary>
        /// Restores the active icon, enables the slot, clears its selection and sets a white
        /// background. The "colorWhite" key must exist in the application resources and hold a
        /// Color for the cast to succeed.
        /// </summary>
        private void ActiveIcon(QRRouteInformationAreaEntity.FacilityInfo.WakuInfo wakuInfo)
        {
            switch (wakuInfo.SeatsVctIcon)
            {
                case "inactive_circle.png":
                    wakuInfo.SeatsVctIcon = "cycle_green.png";
                    break;
                case "inactive_triangle.png":
                    wakuInfo.SeatsVctIcon = "yellow_triangle.png";
                    break;
                case "inactive_japanese_ari.png":
                    wakuInfo.SeatsVctIcon = "japanese_ari_green.png";
                    break;
                case "inactive_japanese_choice.png":
                    wakuInfo.SeatsVctIcon = "japanese_choice_green.png";
                    break;
            }
            wakuInfo.WakuIsEnabled = true;
            wakuInfo.IsSelected = false;
            wakuInfo.BackgroudColor = (Color)Application.Current.Resources["colorWhite"];
        }

        /// <summary>
        /// Counterpart of ActiveIcon: switches to the inactive icon, disables the slot, clears its
        /// selection and uses the "colorCustomGray" resource as background.
        /// </summary>
        private void InactiveIcon(QRRouteInformationAreaEntity.FacilityInfo.WakuInfo wakuInfo)
        {
            switch (wakuInfo.SeatsVctIcon)
            {
                case "cycle_green.png":
                    wakuInfo.SeatsVctIcon = "inactive_circle.png";
                    break;
                case "yellow_triangle.png":
                    wakuInfo.SeatsVctIcon = "inactive_triangle.png";
                    break;
                case "japanese_ari_green.png":
                    wakuInfo.SeatsVctIcon = "inactive_japanese_ari.png";
                    break;
                case "japanese_choice_green.png":
                    wakuInfo.SeatsVctIcon = "inactive_japanese_choice.png";
                    break;
            }
            wakuInfo.WakuIsEnabled = false;
            wakuInfo.IsSelected = false;
            wakuInfo.BackgroudColor = (Color)Application.Current.Resources["colorCustomGray"];
        }

        /// <summary>
        ///  購入下部ボタンの活性化
        /// </summary>
        /// <param name="entity">画面情報（DSA_JS_167画面）</param>
        /// <param name="enable">下部ボタン（有効/無効）</param>
        private void EnableBottomButton(QREquipmentCommodityPageEntity entity, bool enable)
        {
            // Disabled state: only the disabled button is shown. Its text is the return-train
            // string when RoundTripKbn is "2" and KaishiFlg is false or null, and the next-seat
            // string in every other case.
            if (!enable)
            {
                entity.BtnDisableSeatSelectionText = localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "2" && localDataStore.GetDataStore<DtaTRList>().KaishiFlg is not true
                    ? OPE_LOG_RETURN_TRAIN_SELECTION_STRING
                    : OPE_LOG_NEXT_SEAT_SELECTION_STRING;
                entity.IsVisiableBtnDisableSeatSelection = true;
                entity.IsVisiableBtnSeatSelection = false;
                entity.IsVisiableBtnReturnTrainSelection = false;
            }
            else
            {
                // Enabled state: exactly one of the seat-selection and return-train buttons is
                // visible, and the disabled button is hidden at the end of the branch.
                if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "2")
                {
                    if (localDataStore.GetDataStore<DtaTRList>().KaishiFlg is not true)
                    {
                        entity.IsVisiableBtnSeatSelection = false;
                        entity.IsVisiableBtnReturnTrainSelection = true;
                    }
                    else
                    {
                        entity.IsVisiableBtnSeatSelection = true;
                        entity.IsVisiableBtnReturnTrainSelection = false;
                    }
                }
                else
                {
                    // All returns true for an empty route list. TicketOnlyFlg alone also selects
                    // the "次へ" text.
                    if (entity.RouteInformationAreaInfo.All(x => x.StrainSkbt == "0") ||
                        localDataStore.GetDataStore<DtaPHCond>().TicketOnlyFlg)
                    {

                        entity.BtnDisableSeatSelectionText = "次へ";
                    }
                    entity.IsVisiableBtnSeatSelection = true;
                    entity.IsVisiableBtnReturnTrainSelection = false;
                }
                entity.IsVisiableBtnDisableSeatSelection = false;
            }
        }

        /// <summary>
        /// Scans tickets in order and returns the OtokyuSyoKbn of the first facility whose
        /// RyoKiwariKbn is "10". Tickets with null ExFacilities are skipped, and an empty string is
        /// returned when ExTickets is null or nothing matches.
        /// </summary>
        private string SearchOtokyu(DtaItems dtaItems)
        {
            if (dtaItems.ExTickets == null)
            {
                return string.Empty;
            }

            foreach (ItemsExTicket exTicket in dtaItems.ExTickets)
            {
                if (exTicket.ExFacilities != null)
                {
                    ItemsExFacility exFacility = exTicket.ExFacilities
                        .Where(x => x.RyoKiwariKbn == "10").FirstOrDefault();
                    if (exFacility != null)
                    {
                        return exFacility.OtokyuSyoKbn;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// True only when at least one payment exists and the first payment's PriyoFlg is "2" or
        /// "3". Later payments are not examined.
        /// </summary>
        private bool JudgeUseFreePoint()
        {
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            return dtaNadtil.Payments != null
                && dtaNadtil.Payments.Any()
                && (dtaNadtil.Payments[0].PriyoFlg == "2" || dtaNadtil.Payments[0].PriyoFlg == "3");
        }

        /// <summary>
        /// Runs only in OperationMode "5" or "8" and only if some reservation has KippuQr set. If
        /// so, it may call SetReservedKnskstbsbt with the reserved sections for the current
        /// direction.
        /// </summary>
        private void CheckAllReservedThreeLatchRoute()
        {
            DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();
            if (scrStt.OperationMode == "5" || scrStt.OperationMode == "8")
            {
                if (!localDataStore.GetDataStore<DtaNadtil>().Reservations.Any(x => x.KippuQr))
                {
                    return;
                }

                // RoundTripKbn "3" selects the return search result and reservations with OfukuKbn
                // "2". Any other value selects the outbound result and OfukuKbn "1". Both use the
                // first path only.
                bool isReturn = localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "3";
                PHRsltSection[] sections = isReturn
                    ? localDataStore.GetDataStore<DtaRTRslt>().Rtrslt.Paths[0].Sections
                    : localDataStore.GetDataStore<DtaOBRslt>().Obrslt.Paths[0].Sections;

                string ofukuKbn = isReturn ? "2" : "1";
                NADtilSection[] reservedSections = localDataStore.GetDataStore<DtaNadtil>().Reservations?
                    .FirstOrDefault(x => x.OfukuKbn == ofukuKbn)?.Sections;

                // All three conditions must hold. Every section with StrainIsHcTrain "1" has
                // StrainDtKknJsHnkFlg set, which is true when no section matches. A reservation
                // for this direction exists. Its first section spans exactly two route numbers,
                // for example RosenNoS 3 and RosenNoE 5. Only the first reserved section is
                // checked.
                if (sections.Where(item => item.StrainIsHcTrain == "1").All(x => x.StrainDtKknJsHnkFlg)
                    && reservedSections != null
                    && reservedSections.First().RosenNoE - reservedSections.First().RosenNoS == 2)
                {
                    SetReservedKnskstbsbt(reservedSections);
                }
            }
        }

        /// <summary>
        /// Only OperationMode "2" is evaluated, passing the selected ride date and the first
        /// outbound path's DateTimeOfUse to the date check. Every other mode returns false.
        /// </summary>
        private bool IsShowNomalProductOnly()
        {
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "2")
            {
                string dateTimeOfUse = localDataStore.GetDataStore<DtaOBRslt>().Obrslt.Paths.First().DateTimeOfUse;
                return Functions.IsOverOneMonthAftersSevenDaysIncludesCalendarSelectionDete(
                    localDataStore,
                    localDataStore.GetDataStore<DtaScrStt>().SelectRideDate,
                    dateTimeOfUse);
            }
            return false;
        }

        /// <summary>
        /// Fails only when no discount-fare ticket has TicketQrFlg and no ex-ticket facility has
        /// FacilityQrFlg; null or empty arrays count as having none. In that case it raises
        /// ERROR_QR_NOT_HANDLED before returning false. Example: no discount tickets but one
        /// facility with FacilityQrFlg true gives true.
        /// </summary>
        private bool JudgeQrFacilityExistence()
        {
            DtaItems dtaItems = localDataStore.GetDataStore<DtaItems>();
            if (dtaItems.DiscountFareTickets == null
                || dtaItems.DiscountFareTickets.Length == 0
                || dtaItems.DiscountFareTickets.All(x => x.TicketQrFlg == false))
            {
                if (dtaItems.ExTickets == null
                    || dtaItems.ExTickets.Length == 0
                    || dtaItems.ExTickets.All(x => x.ExFacilities == null || x.ExFacilities.All(y => y.FacilityQrFlg == false)))
                {
                    base.ViewModelSelfEvent(ERROR_QR_NOT_HANDLED);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// When no discount entry is produced, the fallback EditTicketInfoArea is used and null is
        /// returned instead of an empty list. Otherwise the entry with the lowest
        /// DiscountRatePriceNum is checked and its price fills the outbound price fields. For
        /// example, entries priced 4000 and 3500 leave the 3500 entry checked. OrderBy is stable,
        /// so on a tie the earlier entry in hyoujijun order wins.
        /// </summary>
        private ObservableCollection<DiscountRateInformationAreaEntity> SetTicketDiscountRateInfo()
        {
            ObservableCollection<DiscountRateInformationAreaEntity> discountRateInfoList = new ObservableCollection<DiscountRateInformationAreaEntity>();
            discountRateInfoList = GetAdultHolidayDiscountRateInfo(discountRateInfoList);
            if (discountRateInfoList.Count == 0)
            {
                EditTicketInfoArea();
            }
            else
            {
                DiscountRateInformationAreaEntity cheapest = discountRateInfoList.OrderBy(x => x.DiscountRatePriceNum).FirstOrDefault();
                cheapest.CheckFlag = true;
                _qrTicketPriceNum = cheapest.DiscountRatePriceNum;
                _qrTicketPrice = GetPrefixFormatTicketPrice() + cheapest.DiscountRatePrice;
            }

            return discountRateInfoList.Count == 0 ? null : discountRateInfoList;
        }

        /// <summary>
        /// Return-trip version of SetTicketDiscountRateInfo. It writes the return price fields and
        /// prefixes the displayed price with STR_TICKET_TOTAL_KAERI_PRICE.
        /// </summary>
        private ObservableCollection<DiscountRateInformationAreaEntity> SetTicketDiscountRateInfoReturn()
        {
            ObservableCollection<DiscountRateInformationAreaEntity> discountRateInfoList = new ObservableCollection<DiscountRateInformationAreaEntity>();
            discountRateInfoList = GetAdultHolidayDiscountRateInfoReturn(discountRateInfoList);
            if (discountRateInfoList.Count == 0)
            {
                EditTicketInfoAreaReturn();
            }
            else
            {
                DiscountRateInformationAreaEntity cheapest = discountRateInfoList.OrderBy(x => x.DiscountRatePriceNum).FirstOrDefault();
                cheapest.CheckFlag = true;
                _qrTicketPriceReturnNum = cheapest.DiscountRatePriceNum;
                _qrTicketReturnPrice = STR_TICKET_TOTAL_KAERI_PRICE + cheapest.DiscountRatePrice;
            }

            return discountRateInfoList.Count == 0 ? null : discountRateInfoList;
        }

        /// <summary>
        /// Adds entries only when Child is null or 0 and at least one credit card is stored. The
        /// distinct ViewSbtShosai values 1 and 2 are visited in descending order, so 2 comes first.
        /// Value 2 adds an entry from _discountCodeMiddleList with "1", value 1 one from
        /// _discountCodeZipanguList with "2", and null results are skipped. The Where filter keeps
        /// only 1 or 2, so .Value is never read on a null.
        /// </summary>
        private ObservableCollection<DiscountRateInformationAreaEntity> GetAdultHolidayDiscountRateInfo(ObservableCollection<DiscountRateInformationAreaEntity> discountRateInfoList)
        {
            int? child = localDataStore.GetDataStore<DtaPHCond>().Child;
            if (child is null or 0)
            {
                DtuCredit credit = localDataStore.GetDataStore<DtuCredit>();
                if (credit?.CreditCards?.Length > 0)
                {
                    foreach (int? viewSbtShosai in credit.CreditCards
                        .Where(x => x.ViewSbtShosai == 1 || x.ViewSbtShosai == 2)
                        .Select(view => view.ViewSbtShosai)
                        .OrderByDescending(v => v.Value)
                        .Distinct())
                    {
                        if (viewSbtShosai == 2)
                        {
                            DiscountRateInformationAreaEntity middle = EditTicketInfoArea(_discountCodeMiddleList, "1");
                            if (middle != null)
                            {
                                discountRateInfoList.Add(middle);
                            }
                        }
                        else if (viewSbtShosai == 1)
                        {
                            DiscountRateInformationAreaEntity zipangu = EditTicketInfoArea(_discountCodeZipanguList, "2");
                            if (zipangu != null)
                            {
                                discountRateInfoList.Add(zipangu);
                            }
                        }
                    }
                }
            }

            // Returns a new collection ordered by hyoujijun, so the order entries were added in
            // does not decide the display order.
            return new ObservableCollection<DiscountRateInformationAreaEntity>(discountRateInfoList.OrderBy(x => x.hyoujijun));
        }
    }
}
