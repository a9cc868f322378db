/*
 * Keeps the screen-state record of outbound and return kind selections in step with the user's
 * choice and the current order channel (OrderHope), and adds a guard that shows the transport
 * disruption notice. SelectOtokyuSyoKbn does one of two things. It records an explicit Outbound or
 * Return choice, or, for a JointMernet round trip, derives a kind from the current channel's item
 * list through SearchOtokyu. Each successful path appends one OtokyuSyoKbnSelectInfo tagged with
 * that channel. When no kind is found, or the round trip is not JointMernet, the current channel's
 * entries are removed, and the selected kind is cleared once none remain.
 */
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
    using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
    using ZALTETOR.SPApp.MOBILE.Common.PopUp;
    using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
    using ZXing.Common;

    public partial class EquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        /// <summary>
        /// 往路・復路種別判定
        /// </summary>
        public void SelectOtokyuSyoKbn()
        {
            // An explicit choice wins here. It is compared with the string forms of
            // eRyowari.Outbound and eRyowari.Return, and any other value, including null or empty,
            // falls through to the derived path below.
            if (EntScreenData.ChoiceOtoKyuKbn == eRyowari.Outbound.EnumToString() || EntScreenData.ChoiceOtoKyuKbn == eRyowari.Return.EnumToString())
            {
                // The chosen kind always overwrites any earlier selection here, unlike the derived
                // path, which only fills an empty selection.
                localDataStore.GetDataStore<DtaScrStt>().SelectOtokyuSyoKbn = EntScreenData.ChoiceOtoKyuKbn;
                // On first use the array is created with a single entry for the current channel,
                // with a missing channel counted as FishingBoat.
                if (localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos == null)
                {
                    localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos = new OtokyuSyoKbnSelectInfo[]
                    {
                        new OtokyuSyoKbnSelectInfo()
                        {
                            OrderHope = string.IsNullOrEmpty(localDataStore.GetDataStore<DtaScrStt>().OrderHope) ? eDesireOrder.FishingBoat.EnumToString() : localDataStore.GetDataStore<DtaScrStt>().OrderHope,
                        },
                    };
                }
                else
                {
                    // Arrays are fixed size, so the entry is appended by copying to a list and
                    // writing a new array back. No check is made for an existing entry of the same
                    // channel, so each call adds one more entry.
                    var otokyuSyoKbnSelectInfos = localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos.ToList();
                    var newElement = new OtokyuSyoKbnSelectInfo();
                    if (string.IsNullOrEmpty(localDataStore.GetDataStore<DtaScrStt>().OrderHope))
                    {
                        newElement.OrderHope = eDesireOrder.FishingBoat.EnumToString();
                    }
                    else
                    {
                        newElement.OrderHope = localDataStore.GetDataStore<DtaScrStt>().OrderHope;
                    }
                    otokyuSyoKbnSelectInfos.Add(newElement);
                    localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos = otokyuSyoKbnSelectInfos.ToArray();
                }
            }
            else
            {
                // 往復区分 (FOB or SOB or TOB)
                if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == eRoundTripClassification.JointMernet.EnumToString())
                {
                    // Stays empty in two cases: the channel is not one of the three handled
                    // values, or the matching item store or its list is null. Either way control
                    // goes to the removal branch below.
                    string searchOtokyuSyoKbn = string.Empty;
                    if (string.IsNullOrEmpty(localDataStore.GetDataStore<DtaScrStt>().OrderHope) || localDataStore.GetDataStore<DtaScrStt>().OrderHope == eDesireOrder.FishingBoat.EnumToString())
                    {
                        // An empty or FishingBoat channel reads the FOB item list, Fishery reads
                        // SOB and Tty reads TOB. Each branch checks for a missing store and a null
                        // list before SearchOtokyu is called.
                        if (localDataStore.GetDataStore<DtaFOBItm>() != null && localDataStore.GetDataStore<DtaFOBItm>().Fobitm != null)
                        {
                            searchOtokyuSyoKbn = SearchOtokyu(localDataStore.GetDataStore<DtaFOBItm>().Fobitm);
                        }
                    }
                    else if (localDataStore.GetDataStore<DtaScrStt>().OrderHope == eDesireOrder.Fishery.EnumToString())
                    {
                        if (localDataStore.GetDataStore<DtaSOBItm>() != null && localDataStore.GetDataStore<DtaSOBItm>().Sobitm != null)
                        {
                            searchOtokyuSyoKbn = SearchOtokyu(localDataStore.GetDataStore<DtaSOBItm>().Sobitm);
                        }
                    }
                    else if (localDataStore.GetDataStore<DtaScrStt>().OrderHope == eDesireOrder.Tty.EnumToString())
                    {
                        if (localDataStore.GetDataStore<DtaTOBItm>() != null && localDataStore.GetDataStore<DtaTOBItm>().Tobitm != null)
                        {
                            searchOtokyuSyoKbn = SearchOtokyu(localDataStore.GetDataStore<DtaTOBItm>().Tobitm);
                        }
                    }

                    // A non-empty result means the channel's items yield a kind, so an entry for
                    // the channel is recorded the same way as for an explicit choice.
                    if (!string.IsNullOrEmpty(searchOtokyuSyoKbn))
                    {
                        if (localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos == null)
                        {
                            localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos = new OtokyuSyoKbnSelectInfo[]
                            {
                                new OtokyuSyoKbnSelectInfo()
                                {
                                    OrderHope = string.IsNullOrEmpty(localDataStore.GetDataStore<DtaScrStt>().OrderHope) ? eDesireOrder.FishingBoat.EnumToString() : localDataStore.GetDataStore<DtaScrStt>().OrderHope,
                                },
                            };
                        }
                        else
                        {
                            var otokyuSyoKbnSelectInfos = localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos.ToList();
                            var newElement = new OtokyuSyoKbnSelectInfo();
                            newElement.OrderHope = string.IsNullOrEmpty(localDataStore.GetDataStore<DtaScrStt>().OrderHope) ? eDesireOrder.FishingBoat.EnumToString() : localDataStore.GetDataStore<DtaScrStt>().OrderHope;
                            otokyuSyoKbnSelectInfos.Add(newElement);
                            localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos = otokyuSyoKbnSelectInfos.ToArray();
                        }

                        // Only an empty selection is filled, so a kind chosen explicitly or
                        // derived earlier is kept even if this search returns a different one.
                        if (string.IsNullOrEmpty(localDataStore.GetDataStore<DtaScrStt>().SelectOtokyuSyoKbn))
                        {
                            localDataStore.GetDataStore<DtaScrStt>().SelectOtokyuSyoKbn = searchOtokyuSyoKbn;
                        }
                    }
                    else
                    {
                        // hopeOrder normalises the channel. Empty maps to FishingBoat, and the
                        // three known values map to themselves. Any other value leaves it empty,
                        // so nothing is removed.
                        var hopeOrder = string.Empty;
                        if (string.IsNullOrEmpty(localDataStore.GetDataStore<DtaScrStt>().OrderHope) || localDataStore.GetDataStore<DtaScrStt>().OrderHope == eDesireOrder.FishingBoat.EnumToString())
                        {
                            hopeOrder = eDesireOrder.FishingBoat.EnumToString();
                        }
                        else if (localDataStore.GetDataStore<DtaScrStt>().OrderHope == eDesireOrder.Fishery.EnumToString())
                        {
                            hopeOrder = eDesireOrder.Fishery.EnumToString();
                        }
                        else if (localDataStore.GetDataStore<DtaScrStt>().OrderHope == eDesireOrder.Tty.EnumToString())
                        {
                            hopeOrder = eDesireOrder.Tty.EnumToString();
                        }

                        // Nothing happens when no entries exist yet. The null check also keeps the
                        // Count call below from running on a null array.
                        if (hopeOrder != string.Empty && localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos != null)
                        {
                            if (localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos.Where(x => x.OrderHope == hopeOrder).Count() != 0)
                            {
                                var otokyuSyoKbnSelectInfos = localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos.ToList();
                                // RemoveAll drops every entry for the channel, including
                                // duplicates left by repeated appends. Example: entries
                                // [FishingBoat, FishingBoat, Fishery] with an empty OrderHope
                                // become [Fishery], so the selection is kept.
                                otokyuSyoKbnSelectInfos.RemoveAll(x => x.OrderHope == hopeOrder);
                                localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos = otokyuSyoKbnSelectInfos.ToArray();
                            }

                            // Removal leaves an empty array, not null. Once no channel has an
                            // entry the selected kind is cleared, so the fill-if-empty step above
                            // can set it again on a later call.
                            if (localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos.Count() == 0)
                            {
                                localDataStore.GetDataStore<DtaScrStt>().SelectOtokyuSyoKbn = null;
                            }
                        }
                    }
                }
                else
                {
                    // Outside JointMernet no kind is derived from the items, so the current
                    // channel's entries are withdrawn. The same normalisation and clearing rules
                    // apply as in the not-found branch above.
                    var hopeOrder = string.Empty;
                    if (string.IsNullOrEmpty(localDataStore.GetDataStore<DtaScrStt>().OrderHope) || localDataStore.GetDataStore<DtaScrStt>().OrderHope == eDesireOrder.FishingBoat.EnumToString())
                    {
                        hopeOrder = eDesireOrder.FishingBoat.EnumToString();
                    }
                    else if (localDataStore.GetDataStore<DtaScrStt>().OrderHope == eDesireOrder.Fishery.EnumToString())
                    {
                        hopeOrder = eDesireOrder.Fishery.EnumToString();
                    }
                    else if (localDataStore.GetDataStore<DtaScrStt>().OrderHope == eDesireOrder.Tty.EnumToString())
                    {
                        hopeOrder = eDesireOrder.Tty.EnumToString();
                    }

                    if (hopeOrder != string.Empty && localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos != null)
                    {
                        if (localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos.Where(x => x.OrderHope == hopeOrder).Count() != 0)
                        {
                            var otokyuSyoKbnSelectInfos = localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos.ToList();
                            otokyuSyoKbnSelectInfos.RemoveAll(x => x.OrderHope == hopeOrder);
                            localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos = otokyuSyoKbnSelectInfos.ToArray();
                        }

                        // Example: entries [Fishery] with OrderHope Fishery become an empty array,
                        // so SelectOtokyuSyoKbn is set to null. With [Fishery, Tty], one entry
                        // remains and the selection stays.
                        if (localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos.Count() == 0)
                        {
                            localDataStore.GetDataStore<DtaScrStt>().SelectOtokyuSyoKbn = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the transport disruption notice when a leg is suspended or delayed. Returns true when
        /// the notice was shown, so callers stop on true.
        /// </summary>
        private async Task<bool> DisplayAlertYusoShogai()
        {
            // 輸送障害の区間を含む場合は案内を表示して処理を止める
            if (EntScreenData.IsYusoshogai)
            {
                // The string is a message identifier passed to the alert. Because of the await,
                // true is returned only after the alert's task completes.
                await Alert_YusoShogaiMode("020111");
                return true;
            }

            // The disruption flag is not set, so callers carry on with their normal processing.
            return false;
        }
    }
}
