/*
 * Builds the seat-selection state that the page keeps in its local data store.
 * ReturnTrainSelectionUpdateHistory rebuilds the train list and item slot that match the desired
 * order: FOB for OrderHope unset or "1", SOB for "2", TOB for "3". SetDtaScrSttSeatSelection then
 * derives DtaScrStt.RosenNo and RoundTripKbn from the FRT and FOB sections. When a route area has
 * StrainSkbt "1", it also calls SelectOtokyuSyoKbn, which adds or removes OtokyuSyoKbnSelectInfos
 * entries keyed by OrderHope and sets SelectOtokyuSyoKbn. The methods pass data through
 * localDataStore, so each one works on whatever the earlier steps stored.
 */
using System.Linq;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167
{
    /// <summary>
    /// 通常座席／指定席Model(QR経由).
    /// </summary>
    public partial class QREquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        /// <summary>
        /// 指定順希望に応じて列車選択情報をセット.
        /// </summary>
        public void ReturnTrainSelectionUpdateHistory()
        {
            // DtaScrStt supplies OrderHope, which picks which of the three slot pairs below is
            // rebuilt.
            var dtaScrStt = this.localDataStore.GetDataStore<DtaScrStt>();
            // Only STrainCnt is read from this copied train list, and it helps decide how the
            // items are built.
            var dtaTRList = this.localDataStore.GetDataStore<DtaTRList>().DeepCopy<DtaTRList>();
            var trainSelectionItems = new DtaItems();
            // Items come from SetDtaItems only when STrainCnt is non-null and nonzero and the
            // purchase condition is not ticket-only. A null or zero count, or TicketOnlyFlg set,
            // falls to SetDtaItemTicketOnly. Example: STrainCnt 2 with TicketOnlyFlg false uses
            // SetDtaItems, while STrainCnt 0 uses the ticket-only items.
            if (dtaTRList.STrainCnt != null && dtaTRList.STrainCnt != 0 && !this.localDataStore.GetDataStore<DtaPHCond>().TicketOnlyFlg)
            {
                trainSelectionItems = SetDtaItems().DeepCopy<DtaItems>();
            }
            else
            {
                trainSelectionItems = this.SetDtaItemTicketOnly().DeepCopy<DtaItems>();
            }

            // Null, empty and "1" all share the FOB slots, so a missing OrderHope is treated like
            // "1". Any value other than "1", "2" or "3" rebuilds no slot and leaves the stored
            // slots as they were.
            if (dtaScrStt.OrderHope == null || dtaScrStt.OrderHope == string.Empty || dtaScrStt.OrderHope == "1")
            {
                // 指定順希望が未設定、[1：普通車優先]の場合
                this.localDataStore.SetDataStore<DtaFOBTlt>(new DtaFOBTlt());
                // The store is reset with a new DtaFOBTlt before it is read back, so the list is
                // filled on a new object rather than on one left from an earlier call.
                var dtaFOBTlt = this.localDataStore.GetDataStore<DtaFOBTlt>();
                dtaFOBTlt.Fobtlt = new DtaTRList();
                // SetDtaTRList is given an empty DtaTRList, and its return value is what ends up
                // in Fobtlt.
                dtaFOBTlt.Fobtlt = this.SetDtaTRList(dtaFOBTlt.Fobtlt);

                // The filled DtaFOBTlt is stored back; SetDtaScrSttSeatSelection later reads
                // Fobtlt.TicketOnlyFlg from it.
                this.localDataStore.SetDataStore<DtaFOBTlt>(dtaFOBTlt);

                // The item slot follows the same reset-then-read order as the train list above.
                this.localDataStore.SetDataStore<DtaFOBItm>(new DtaFOBItm());
                var dtaFOBItm = this.localDataStore.GetDataStore<DtaFOBItm>();
                // The items chosen at the top go into this slot. SelectOtokyuSyoKbn later reads
                // Fobitm, Sobitm or Tobitm with the same OrderHope mapping, and
                // SetDtaScrSttSeatSelection reads Fobitm sections.
                dtaFOBItm.Fobitm = trainSelectionItems;
                this.localDataStore.SetDataStore<DtaFOBItm>(dtaFOBItm);
            }
            else if (dtaScrStt.OrderHope == "2")
            {
                // 指定順希望が[2：指定席優先]の場合
                this.localDataStore.SetDataStore<DtaSOBTlt>(new DtaSOBTlt());
                // The same reset, fill and store sequence as the FOB branch, here for OrderHope
                // "2".
                var dtaSOBTlt = this.localDataStore.GetDataStore<DtaSOBTlt>();
                dtaSOBTlt.Sobtlt = new DtaTRList();
                dtaSOBTlt.Sobtlt = this.SetDtaTRList(dtaSOBTlt.Sobtlt);

                this.localDataStore.SetDataStore<DtaSOBTlt>(dtaSOBTlt);

                // The SOB item slot gets the same items that the FOB branch would have stored.
                this.localDataStore.SetDataStore<DtaSOBItm>(new DtaSOBItm());
                var dtaSOBItm = this.localDataStore.GetDataStore<DtaSOBItm>();
                dtaSOBItm.Sobitm = trainSelectionItems;

                this.localDataStore.SetDataStore<DtaSOBItm>(dtaSOBItm);
            }
            else if (dtaScrStt.OrderHope == "3")
            {
                // 指定順希望が[3：指定無]の場合
                this.localDataStore.SetDataStore<DtaTOBTlt>(new DtaTOBTlt());
                // The same reset, fill and store sequence, here for OrderHope "3".
                var dtaTOBTlt = this.localDataStore.GetDataStore<DtaTOBTlt>();
                dtaTOBTlt.Tobtlt = new DtaTRList();
                dtaTOBTlt.Tobtlt = this.SetDtaTRList(dtaTOBTlt.Tobtlt);

                this.localDataStore.SetDataStore<DtaTOBTlt>(dtaTOBTlt);

                // The TOB item slot is what SelectOtokyuSyoKbn searches when OrderHope is "3".
                this.localDataStore.SetDataStore<DtaTOBItm>(new DtaTOBItm());
                var dtaTOBItm = this.localDataStore.GetDataStore<DtaTOBItm>();
                dtaTOBItm.Tobitm = trainSelectionItems;

                this.localDataStore.SetDataStore<DtaTOBItm>(dtaTOBItm);
            }
        }

        /// <summary>
        /// 通常座席／指定席情報セット.
        /// </summary>
        public void SetDtaScrSttSeatSelection()
        {
            // This instance is obtained before the two setter calls, and ReservationKbn and
            // OperationMode in the conditions below come from it. RosenNo and RoundTripKbn are
            // written to whatever DtaScrStt the store returns afterwards.
            var oldDtaScrStt = this.localDataStore.GetDataStore<DtaScrStt>();
            this.SetDtaScrSttTransitionParent();
            this.SetDtaScrSttSelectTicketDiscountKbn();

            // Either section array may be null. The null-conditional reads let the conditions
            // below test for that instead of throwing.
            var dtaFRTItmFreeStationtoStation = this.localDataStore.GetDataStore<DtaFRTItm>()?.Frtitm?.Sections;
            var trainSelectionSections = this.localDataStore.GetDataStore<DtaFOBItm>()?.Fobitm?.Sections;

            // First case: ReservationKbn "0" with OperationMode "8", and FRT sections that are
            // present and not all free seats. RosenNo is then taken from the FRT sections.
            if (oldDtaScrStt.ReservationKbn == "0" && oldDtaScrStt.OperationMode == "8" && dtaFRTItmFreeStationtoStation != null && !this.CheckTargetEquipmentInfoIsAllFreeSheet(dtaFRTItmFreeStationtoStation))
            {
                #region nullを含む

                if (this.localDataStore.GetDataStore<DtaFRTItm>() != null && this.localDataStore.GetDataStore<DtaFRTItm>().Frtitm != null)
                {
                    // 自由席区間（途中下車前途無効）
                    var dtaFRTItmArray = this.localDataStore.GetDataStore<DtaFRTItm>().Frtitm.Sections;

                    // This keeps the smallest RosenNo among qualifying sections and stays null
                    // when none qualify, which clears DtaScrStt.RosenNo. Example: qualifying
                    // RosenNo values 12, 5, 8 give 12, then 5, and 8 does not replace 5, so 5 is
                    // stored.
                    int? rosenNo = default;
                    foreach (var dtaFRTItm in dtaFRTItmArray)
                    {
                        // A section qualifies when it has facilities, StrainSkbt is "1" and the
                        // first facility's SeShubetu is not "9". Only Facilities[0] is looked at.
                        if (dtaFRTItm.Facilities != null &&
                            dtaFRTItm.StrainSkbt == "1" &&
                            dtaFRTItm.Facilities[0].SeShubetu != "9")
                        {
                            if (rosenNo == null)
                            {
                                rosenNo = dtaFRTItm.RosenNo;
                            }
                            else
                            {
                                if (dtaFRTItm.RosenNo < rosenNo)
                                {
                                    rosenNo = dtaFRTItm.RosenNo;
                                }
                            }
                        }
                    }

                    // The result is written through a fresh store read, not through oldDtaScrStt.
                    this.localDataStore.GetDataStore<DtaScrStt>().RosenNo = rosenNo;
                }

                #endregion
            }
            else
            {
                // Second case, for OperationMode other than "8": the FOB sections are all free
                // seats but the FRT sections are not, so the minimum is again taken over the FRT
                // sections.
                if (oldDtaScrStt.ReservationKbn == "0" && oldDtaScrStt.OperationMode != "8" && trainSelectionSections != null && this.CheckTargetEquipmentInfoIsAllFreeSheet(trainSelectionSections) &&
                    dtaFRTItmFreeStationtoStation != null && !this.CheckTargetEquipmentInfoIsAllFreeSheet(dtaFRTItmFreeStationtoStation))
                {
                    #region nullを含まない
                    if (this.localDataStore.GetDataStore<DtaFRTItm>() != null && this.localDataStore.GetDataStore<DtaFRTItm>().Frtitm != null)
                    {
                        // 自由席区間（途中下車前途無効）
                        var dtaFRTItmArray = this.localDataStore.GetDataStore<DtaFRTItm>().Frtitm.Sections;

                        // The same smallest-qualifying-RosenNo rule as the first case, over the
                        // FRT sections.
                        int? rosenNo = default;
                        foreach (var dtaFRTItm in dtaFRTItmArray)
                        {
                            if (dtaFRTItm.Facilities != null &&
                                dtaFRTItm.StrainSkbt == "1" &&
                                dtaFRTItm.Facilities[0].SeShubetu != "9")
                            {
                                if (rosenNo == null)
                                {
                                    rosenNo = dtaFRTItm.RosenNo;
                                }
                                else
                                {
                                    if (dtaFRTItm.RosenNo < rosenNo)
                                    {
                                        rosenNo = dtaFRTItm.RosenNo;
                                    }
                                }
                            }
                        }

                        this.localDataStore.GetDataStore<DtaScrStt>().RosenNo = rosenNo;
                    }

                    #endregion
                }
                else
                {
                    // DtaFOBTlt itself must be in the store at this point, because only its Fobtlt
                    // is read null-safely.
                    var fobTrList = this.localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt;
                    // Third case: the FOB train list is ticket-only and the FRT train list is not
                    // (a null Frttlt counts as not). This test ignores ReservationKbn and
                    // OperationMode.
                    if (fobTrList?.TicketOnlyFlg == true && this.localDataStore.GetDataStore<DtaFRTTlt>().Frttlt?.TicketOnlyFlg != true)
                    {
                        // 列車選択（運賃のみ）が含まれている場合
                        // 自由席区間（途中下車前途無効）で席種が"9：自由席"以外の「RosenNo」を設定する
                        #region nullを含まない
                        if (this.localDataStore.GetDataStore<DtaFRTItm>() != null && this.localDataStore.GetDataStore<DtaFRTItm>().Frtitm != null)
                        {
                            // 自由席区間（途中下車前途無効）
                            var dtaFRTItmArray = this.localDataStore.GetDataStore<DtaFRTItm>().Frtitm.Sections;

                            // The same minimum over the FRT sections as in the first two cases.
                            int? rosenNo = default;
                            foreach (var dtaFRTItm in dtaFRTItmArray)
                            {
                                if (dtaFRTItm.Facilities != null &&
                                    dtaFRTItm.StrainSkbt == "1" &&
                                    dtaFRTItm.Facilities[0].SeShubetu != "9")
                                {
                                    if (rosenNo == null)
                                    {
                                        rosenNo = dtaFRTItm.RosenNo;
                                    }
                                    else
                                    {
                                        if (dtaFRTItm.RosenNo < rosenNo)
                                        {
                                            rosenNo = dtaFRTItm.RosenNo;
                                        }
                                    }
                                }
                            }

                            this.localDataStore.GetDataStore<DtaScrStt>().RosenNo = rosenNo;
                        }

                        #endregion
                    }
                    else
                    {
                        // Fourth case: ReservationKbn "0", OperationMode not "8", and FOB sections
                        // present and not all free. Here the minimum RosenNo comes from the FOB
                        // sections instead of FRT. When no case matches, RosenNo is cleared.
                        if (oldDtaScrStt.ReservationKbn == "0" && oldDtaScrStt.OperationMode != "8" && trainSelectionSections != null && !this.CheckTargetEquipmentInfoIsAllFreeSheet(trainSelectionSections))
                        {
                            // 自由席区間（途中下車前途無効）で席種が"9：自由席"以外の「RosenNo」を設定する
                            #region nullを含む
                            if (this.localDataStore.GetDataStore<DtaFOBItm>() != null && this.localDataStore.GetDataStore<DtaFOBItm>().Fobitm != null)
                            {
                                var fobItmSections = this.localDataStore.GetDataStore<DtaFOBItm>().Fobitm.Sections;

                                // The same smallest-qualifying-RosenNo rule, applied to the Fobitm
                                // sections.
                                int? rosenNo = default;
                                foreach (var fobSection in fobItmSections)
                                {
                                    if (fobSection.Facilities != null &&
                                        fobSection.StrainSkbt == "1" &&
                                        fobSection.Facilities[0].SeShubetu != "9")
                                    {
                                        if (rosenNo == null)
                                        {
                                            rosenNo = fobSection.RosenNo;
                                        }
                                        else
                                        {
                                            if (fobSection.RosenNo < rosenNo)
                                            {
                                                rosenNo = fobSection.RosenNo;
                                            }
                                        }
                                    }
                                }

                                this.localDataStore.GetDataStore<DtaScrStt>().RosenNo = rosenNo;
                            }

                            #endregion
                        }
                        else
                        {
                            // 「RosenNo」をnullを設定する
                            this.localDataStore.GetDataStore<DtaScrStt>().RosenNo = default;
                        }
                    }
                }
            }

            // SelectOtokyuSyoKbn runs only when some route area has StrainSkbt "1". Because it is
            // called before the round-trip step below, its RoundTripKbn test sees the value from
            // before this method sets RoundTripKbn.
            if (this.EntScreenData.RouteInformationAreaInfo.Any(x => x.StrainSkbt == "1"))
            {
                this.SelectOtokyuSyoKbn();
            }

            // When ChangeAfterStartUseFlg is "1", RoundTripKbn keeps its previous value.
            if (this.localDataStore.GetDataStore<DtaScrStt>().ChangeAfterStartUseFlg != "1")
            {
                // 往復種別がない場合
                if (this.localDataStore.GetDataStore<DtaTRList>().RoundTripType == null)
                {
                    // With no round-trip type, RoundTripKbn is "1" regardless of reservation kind.
                    this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn = "1";
                }
                else if (this.localDataStore.GetDataStore<DtaTRList>().RoundTripType != null && oldDtaScrStt.ReservationKbn == "0")
                {
                    // This is the same ticket-only test as in the RosenNo step: FOB ticket-only
                    // with FRT not ticket-only gives "3".
                    var fobTrList = this.localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt;
                    if (fobTrList?.TicketOnlyFlg == true && this.localDataStore.GetDataStore<DtaFRTTlt>().Frttlt?.TicketOnlyFlg != true)
                    {
                        this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn = "3";
                        return;
                    }
                    else if (this.localDataStore.GetDataStore<DtaTRList>().RoundTripType != null && oldDtaScrStt.ReservationKbn == "0" && trainSelectionSections != null && !this.CheckTargetEquipmentInfoIsAllFreeSheet(trainSelectionSections))
                    {
                        // FOB sections that are present and not all free give "2". Otherwise the
                        // result is "3", as it is for any ReservationKbn other than "0" when a
                        // round-trip type exists.
                        this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn = "2";
                    }
                    else
                    {
                        this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn = "3";
                    }
                }
                else
                {
                    this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn = "3";
                }
            }
        }

        /// <summary>
        /// 緩急優先画面設定.
        /// </summary>
        public void SelectOtokyuSyoKbn()
        {
            // ChoiceOtoKyuKbn "1" or "2" is copied straight into SelectOtokyuSyoKbn and an entry
            // is recorded. Any other value leads to the OrderHope-based handling further down.
            if (this.EntScreenData.ChoiceOtoKyuKbn == "1" || this.EntScreenData.ChoiceOtoKyuKbn == "2")
            {
                this.localDataStore.GetDataStore<DtaScrStt>().SelectOtokyuSyoKbn = this.EntScreenData.ChoiceOtoKyuKbn;
                if (this.localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos == null)
                {
                    // The first entry always gets OrderHope "1", whatever DtaScrStt.OrderHope
                    // holds.
                    this.localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos = new OtokyuSyoKbnSelectInfo[1];
                    this.localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos[0] = new OtokyuSyoKbnSelectInfo()
                    {
                        OrderHope = "1",
                    };
                }
                else
                {
                    // 再設定
                    var info = this.localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos.ToList();
                    // Each call appends one more entry, even when one with the same OrderHope
                    // already exists, so repeated calls grow the array.
                    var newItem = new OtokyuSyoKbnSelectInfo();
                    if (string.IsNullOrEmpty(this.localDataStore.GetDataStore<DtaScrStt>().OrderHope))
                    {
                        // An empty OrderHope falls back to the string form of
                        // eDesireOrder.PerformanceSeat.
                        newItem.OrderHope = eDesireOrder.PerformanceSeat.EnumToString();
                    }
                    else
                    {
                        newItem.OrderHope = this.localDataStore.GetDataStore<DtaScrStt>().OrderHope;
                    }

                    info.Add(newItem);

                    // The list copy with the new entry replaces the stored array, since the array
                    // itself cannot grow.
                    this.localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos = info.ToArray();
                }
            }
            else
            {
                // 往復ありまたは往復なし（帰時刻表が一部）
                if (this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "3")
                {
                    // SearchOtokyu is used only when RoundTripKbn is "3". otokyuSyo stays empty
                    // when the slot for the current OrderHope is missing or OrderHope is outside
                    // "1" to "3".
                    var otokyuSyo = string.Empty;
                    // OrderHope picks the item slot written by ReturnTrainSelectionUpdateHistory:
                    // unset or "1" reads Fobitm, "2" reads Sobitm, "3" reads Tobitm.
                    if (string.IsNullOrEmpty(this.localDataStore.GetDataStore<DtaScrStt>().OrderHope) ||
                        this.localDataStore.GetDataStore<DtaScrStt>().OrderHope == "1")
                    {
                        if (this.localDataStore.GetDataStore<DtaFOBItm>() != null && this.localDataStore.GetDataStore<DtaFOBItm>().Fobitm != null)
                        {
                            otokyuSyo = this.SearchOtokyu(this.localDataStore.GetDataStore<DtaFOBItm>().Fobitm);
                        }
                    }
                    else if (this.localDataStore.GetDataStore<DtaScrStt>().OrderHope == "2")
                    {
                        if (this.localDataStore.GetDataStore<DtaSOBItm>() != null && this.localDataStore.GetDataStore<DtaSOBItm>().Sobitm != null)
                        {
                            otokyuSyo = this.SearchOtokyu(this.localDataStore.GetDataStore<DtaSOBItm>().Sobitm);
                        }
                    }
                    else if (this.localDataStore.GetDataStore<DtaScrStt>().OrderHope == "3" && this.localDataStore.GetDataStore<DtaTOBItm>() != null && this.localDataStore.GetDataStore<DtaTOBItm>().Tobitm != null)
                    {
                        otokyuSyo = this.SearchOtokyu(this.localDataStore.GetDataStore<DtaTOBItm>().Tobitm);
                    }

                    // A non-empty result records an entry for the current OrderHope, with an empty
                    // OrderHope stored as "1".
                    if (!string.IsNullOrEmpty(otokyuSyo))
                    {
                        // 緩急が取得できる場合
                        if (this.localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos == null)
                        {
                            // With no array yet, a one-entry array is created.
                            this.localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos = new OtokyuSyoKbnSelectInfo[1];
                            this.localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos[0] = new OtokyuSyoKbnSelectInfo()
                            {
                                OrderHope = string.IsNullOrEmpty(this.localDataStore.GetDataStore<DtaScrStt>().OrderHope) ? "1" : this.localDataStore.GetDataStore<DtaScrStt>().OrderHope,
                            };
                        }
                        else
                        {
                            // 再設定
                            var info = this.localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos.ToList();
                            var newItem = new OtokyuSyoKbnSelectInfo();
                            // Otherwise the entry is appended, so an existing entry with the same
                            // OrderHope gains a duplicate.
                            newItem.OrderHope = string.IsNullOrEmpty(this.localDataStore.GetDataStore<DtaScrStt>().OrderHope) ? "1" : this.localDataStore.GetDataStore<DtaScrStt>().OrderHope;
                            info.Add(newItem);
                            this.localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos = info.ToArray();
                        }

                        // 緩急優先画面フラグ選択情報をセットする
                        if (string.IsNullOrEmpty(this.localDataStore.GetDataStore<DtaScrStt>().SelectOtokyuSyoKbn))
                        {
                            // An existing SelectOtokyuSyoKbn is kept; otokyuSyo fills it only when
                            // it is empty.
                            this.localDataStore.GetDataStore<DtaScrStt>().SelectOtokyuSyoKbn = otokyuSyo;
                        }
                    }
                    else
                    {
                        // 緩急が取得できない場合
                        // 指定順をセット
                        var hopeOrder = string.Empty;
                        // OrderHope maps to the key whose entries are removed. Unset counts as
                        // "1", and any other value leaves hopeOrder empty, so nothing is removed.
                        if (string.IsNullOrEmpty(this.localDataStore.GetDataStore<DtaScrStt>().OrderHope) ||
                            this.localDataStore.GetDataStore<DtaScrStt>().OrderHope == "1")
                        {
                            hopeOrder = "1";
                        }
                        else if (this.localDataStore.GetDataStore<DtaScrStt>().OrderHope == "2")
                        {
                            hopeOrder = "2";
                        }
                        else if (this.localDataStore.GetDataStore<DtaScrStt>().OrderHope == "3")
                        {
                            hopeOrder = "3";
                        }

                        if (hopeOrder != string.Empty)
                        {
                            // A null array skips the removal and leaves SelectOtokyuSyoKbn
                            // unchanged.
                            if (this.localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos != null)
                            {
                                // 列車選択で緩急取得できなさそうな場合
                                if (this.localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos.Where(x => x.OrderHope == hopeOrder).Count() != 0)
                                {
                                    // 指定順情報が存在する場合、指定順情報を削除する
                                    var info = this.localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos.ToList();
                                    // This removes every entry with that key, not just one.
                                    // Example: entries "1", "2", "2" with OrderHope "2" leave only
                                    // "1", so SelectOtokyuSyoKbn is kept.
                                    info.RemoveAll(x => x.OrderHope == hopeOrder);
                                    this.localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos = info.ToArray();
                                }

                                // Once no entries remain, SelectOtokyuSyoKbn is cleared.
                                if (this.localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos.Count() == 0)
                                {
                                    // 指定順情報が無い場合、緩急選択優先情報をセットしない
                                    this.localDataStore.GetDataStore<DtaScrStt>().SelectOtokyuSyoKbn = default;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // 指定順をセット
                    var hopeOrder = string.Empty;
                    // For RoundTripKbn other than "3", the same removal runs without calling
                    // SearchOtokyu first, so no entry is ever added on this path.
                    if (string.IsNullOrEmpty(this.localDataStore.GetDataStore<DtaScrStt>().OrderHope) ||
                        this.localDataStore.GetDataStore<DtaScrStt>().OrderHope == "1")
                    {
                        hopeOrder = "1";
                    }
                    else if (this.localDataStore.GetDataStore<DtaScrStt>().OrderHope == "2")
                    {
                        hopeOrder = "2";
                    }
                    else if (this.localDataStore.GetDataStore<DtaScrStt>().OrderHope == "3")
                    {
                        hopeOrder = "3";
                    }

                    if (hopeOrder != string.Empty)
                    {
                        // As above, a null array leaves both the entries and SelectOtokyuSyoKbn
                        // untouched.
                        if (this.localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos != null)
                        {
                            // 列車選択で緩急取得できなさそうな場合
                            if (this.localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos.Where(x => x.OrderHope == hopeOrder).Count() != 0)
                            {
                                // 指定順情報が存在する場合、指定順情報を削除する
                                var info = this.localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos.ToList();
                                // All entries for the key go. Example: entries "1" and "3" with
                                // OrderHope "1" leave only "3".
                                info.RemoveAll(x => x.OrderHope == hopeOrder);
                                this.localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos = info.ToArray();
                            }

                            // Removing the last entry also clears SelectOtokyuSyoKbn, even one set
                            // earlier from ChoiceOtoKyuKbn.
                            if (this.localDataStore.GetDataStore<DtaScrStt>().OtokyuSyoKbnSelectInfos.Count() == 0)
                            {
                                // 指定順情報が無い場合、緩急選択優先情報をセットしない
                                this.localDataStore.GetDataStore<DtaScrStt>().SelectOtokyuSyoKbn = default;
                            }
                        }
                    }
                }
            }
        }
    }
}
