/*
 * Decides from the screen state in the local data store how the equipment and commodity screen
 * behaves when a boarding change happens after use has started, and validates the user's choices
 * before the flow continues. The judge methods read DtaScrStt flags: ChangeAfterStartUseFlg,
 * RoundTripKbn, OperationMode and OrderHope. From them they decide whether to start the one-way
 * web call, whether the one-way discount lists show, and whether the two-discount area shows.
 * CheckSelectedFacility and CheckDiscount report invalid input by throwing an Exception instead of
 * returning a value. SetBoardingChangeAfterStartUseQRTicket writes display state into the
 * RouteInformationAreaInfo rows of the entity it is given. State is shared through the
 * localDataStore objects, the _entity rows and the _historyReturnDtaTRList snapshot.
 */
using System;
using System.Linq;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Graphics;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167
{
    public partial class QREquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        /// <summary>
        /// sP`Cɕύerڂ̔Ƃ
        /// </summary>
        /// <returns>true:ϓePeڊJsf pNCOP建sƃ[vs[Ԃ</returns>
        private bool ChangeAfterStartingUseJudgeTicketOneway()
        {
            // The screen state is fetched once and every branch reads it. The method returns true
            // only when it has started the asynchronous one-way web call, and the rest of the flow
            // then belongs to the callback. Example: flag "1", RoundTripKbn "2", and a reservation
            // with OfukuKbn "1" that has a ticket with JoushaKenSbt "1" give true, with
            // CallBackTicketOnewayProcessing as the callback.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // ύerڂ̂
            if (dtaScrStt.ChangeAfterStartUseFlg == "1")
            {
                // ʍs̏ꍇ
                if (dtaScrStt.RoundTripKbn == "2")
                {
                    // t^pێDtaNadtilDTAŒc@̎借XgKeyFɂ
                    var fobItemsTickets = localDataStore.GetDataStore<DtaNadtil>().Reservations.FirstOrDefault(x => x.OfukuKbn == "1").Tickets;
                    // The `?.Any(...) == true` form turns a null ticket list into false, so a
                    // reservation without tickets goes to the false branch.
                    if (fobItemsTickets?.Any(x => x.JoushaKenSbt == "1") == true) // P`Cw
                    {
                        // The deep copy is taken before SetDtaTRListRoundTripTypeOneWay runs, so
                        // the field holds the DtaTRList as it was before that call. Swapping these
                        // two lines would capture the list after the call instead.
                        _historyReturnDtaTRList = localDataStore.GetDataStore<DtaTRList>().DeepCopy<DtaTRList>();
                        SetDtaTRListRoundTripTypeOneWay();
                        // The callback is the only difference in behaviour between the two
                        // branches: the outward case ("2") passes CallBackTicketOnewayProcessing,
                        // and the return case ("3") passes CallBackTicketOnewayReturnProcessing.
                        _modelInstance!.CallWebApiOneward(CallBackTicketOnewayProcessing);
                        return true;
                    }
                    else
                    {
                        // Ƀt^pĂȂꍇP`C
                        return false;
                    }
                }
                // ύXԗpꍇ
                if (dtaScrStt.RoundTripKbn == "3")
                {
                    // t^pێDtaNadtilDTAŒc@̎借XgKeyFɂ
                    var frtItemsTickets = localDataStore.GetDataStore<DtaNadtil>().Reservations.FirstOrDefault(x => x.OfukuKbn == "2").Tickets;

                    // ԗp̏ꍇFʌ̉Ԃ͐߈`PɎgp\Ă邩ǂ𔻒f。
                    if (frtItemsTickets?.Any(x => x.JoushaKenSbt == "1") == true) // P`Cw
                    {
                        // Same snapshot-then-set order as the RoundTripKbn "2" branch, but the
                        // tickets come from the reservation whose OfukuKbn is "2".
                        _historyReturnDtaTRList = localDataStore.GetDataStore<DtaTRList>().DeepCopy<DtaTRList>();
                        SetDtaTRListRoundTripTypeOneWay();
                        _modelInstance!.CallWebApiOneward(CallBackTicketOnewayReturnProcessing);
                        return true;
                    }
                    else
                    {
                        // Ƀt^pĂȂꍇP`C
                        return false;
                    }
                }
			}
            // Reached when the flag is not "1", or when RoundTripKbn is neither "2" nor "3". No
            // web call starts and the snapshot field is left untouched.
            return false;
        }


        /// <summary>
        /// ꗗP`Ĉ݁AԗpiĕύXj̏ꍇɕ\
        /// </summary>
        private bool JudgeTicketOnewayInfo()
        {
            // Four independent checks run in order, and the first one that matches returns true.
            // Example: outward list empty, return list with one item, flag "0" and OperationMode
            // "8" fail the first three checks and pass the fourth.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // ꗗP`C݁A߈`PA߈`PꗗԗpƈȂ͂

            if (_itemsDiscountFareTicketOneWayOutward != null && _itemsDiscountFareTicketOneWayOutward.Count > 0 && _itemsDiscountFareTicketOneWayReturnward != null && _itemsDiscountFareTicketOneWayReturnward.Count > 0)
            {
                // When both the outward and return one-way discount lists are non-empty, the
                // result is true whatever the flag, RoundTripKbn or mode.
                return true;
            }

            // ύXԗŁAʍsA߈`PAꗗڕ\
            // ʍsPʌւ̊֋߈`PŊJnĂڹP`C\邩
            if (_itemsDiscountFareTicketOneWayOutward != null && _itemsDiscountFareTicketOneWayOutward.Count > 0 && dtaScrStt.ChangeAfterStartUseFlg == "1" && dtaScrStt.RoundTripKbn == "2")
            {
                // With flag "1" and RoundTripKbn "2", a non-empty outward list is enough and the
                // return list is not consulted.
                return true;
            }

            // ύXԗŁAʍsA߈`PAꗗڕ\
            // Ԃ̊Ԃɕύڂ֎P`C\邩
            if (_itemsDiscountFareTicketOneWayReturnward != null && _itemsDiscountFareTicketOneWayReturnward.Count > 0 && dtaScrStt.ChangeAfterStartUseFlg == "1" && dtaScrStt.RoundTripKbn == "3")
            {
                // With flag "1" and RoundTripKbn "3", only the return list matters.
                return true;
            }

            // ύXԗpȊ̏ꍇAOϕύꗗPɕPATꗗڕ\
            if (_itemsDiscountFareTicketOneWayReturnward != null && _itemsDiscountFareTicketOneWayReturnward.Count > 0 && dtaScrStt.ChangeAfterStartUseFlg != "1" && dtaScrStt.OperationMode == "8")
            {
                // Any flag value other than "1", including null, counts as no change after start.
                // With OperationMode "8", a non-empty return list then suffices.
                return true;
            }

            // ̑̂߈`P̏ꍇ
            return false;

        }


        /// <summary>
        /// P`CɕύŃVi_Ԃꍇsv
        /// </summary>
        private string JudgeOtokyuOutwardTrip()
        {
            //`I/t`𔻕
            if (string.IsNullOrEmpty(localDataStore.GetDataStore<DtaScrStt>().OrderHope) || localDataStore.GetDataStore<DtaScrStt>().OrderHope == "1")
            {
                // OrderHope picks the data object to search. Null, empty or "1" picks DtaFOBItm,
                // "2" picks DtaSOBItm and "3" picks DtaTOBItm. In each case SearchOtokyu is called
                // only when that object's ExTickets is non-null, which is what the null-forgiving
                // operators on the next fetch rely on.
                if (localDataStore.GetDataStore<DtaFOBItm>()?.Fobitm?.ExTickets != null)
                {
                    // vꗗPɕVi[
                    return SearchOtokyu(localDataStore.GetDataStore<DtaFOBItm>()!.Fobitm!);
                }
            }
            else if (localDataStore.GetDataStore<DtaScrStt>().OrderHope == "2")
            {
                // Same pattern as the first branch, applied to the DtaSOBItm object.
                if (localDataStore.GetDataStore<DtaSOBItm>()?.Sobitm?.ExTickets != null)
                {
                    // vꗗPɕVi[
                    return SearchOtokyu(localDataStore.GetDataStore<DtaSOBItm>()!.Sobitm!);
                }
            }
            else if (localDataStore.GetDataStore<DtaScrStt>().OrderHope == "3")
            {
                // Same pattern as the first branch, applied to the DtaTOBItm object.
                if (localDataStore.GetDataStore<DtaTOBItm>()?.Tobitm?.ExTickets != null)
                {
                    // vꗗPɕVi[
                    return SearchOtokyu(localDataStore.GetDataStore<DtaTOBItm>()!.Tobitm!);
                }
            }
            // Empty string when OrderHope has any other value or the chosen ExTickets is null.
            return string.Empty;
        }

        /// <summary>
        /// P`Cɕύŕԕ߈`Pɑ}ꂽꍇƂ
        /// </summary>
        private bool IsFukuroBoardingChange()
        {
            // True in two cases: flag "1" with RoundTripKbn "3", or a flag other than "1" with
            // OperationMode "8". Example: flag "1", RoundTripKbn "2" and mode "8" give false,
            // because the mode case requires the flag not to be "1".
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // P`Cɕύŕԕ߈`Pɑ}ꂽꍇƂ
            // ύXԗotڂȍsA^Pڂ۔Ԃ߈`PɑݕύPڂɂȂꍇ
            if (dtaScrStt.ChangeAfterStartUseFlg == "1" && dtaScrStt.RoundTripKbn == "3")
            {
                return true;
            }
            // ύXԗpȊԂꍇ߈`P߈`P
            if (dtaScrStt.ChangeAfterStartUseFlg != "1" && dtaScrStt.OperationMode == "8")
            {
                // This condition mirrors the last check of JudgeTicketOnewayInfo, so both methods
                // agree on mode "8" outside a change after start.
                return true;
            }
            return false;
        }

        /// <summary>
        /// flagtalseɂĕ\,true \
        /// </summary>
        private bool IsShowTowDiscountFareTicketArea()
        {
            // Because && binds tighter than ||, the test reads as (flag "1" and RoundTripKbn "2")
            // or IsFukuroBoardingChange(). The area is therefore hidden for flag "1" with
            // RoundTripKbn "2" or "3", and for a non-"1" flag with mode "8".
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // غ޲Ă߈`PɂȂ炸worent
            // P`ÖڕύP`CossoP`äy_Ԃ߈`PɂȂ炸ڕ\
            // ύXԗpudrpڂ߈`P߈`PɂȂ炸ڕ\
            if (dtaScrStt.ChangeAfterStartUseFlg == "1" && dtaScrStt.RoundTripKbn == "2" || IsFukuroBoardingChange())
            {
                return false;
            }
            // Example: flag "1", RoundTripKbn "1" and a mode other than "8" fail both sides of the
            // test, so the area is shown.
            return true;
        }

        /// <summary>
        /// 3͎ԗp̏ύXԗɂ₤܂܂
        /// </summary>
        /// <exception cref="Exception"></exception>
        private void CheckSelectedFacility()
        {

            // Only sections whose StrainSkbt equals the HcTrain enum string are checked. The query
            // is lazy, so both the Count() call and the foreach enumerate RouteInformationAreaInfo
            // again.
            var sectionInfo = EntScreenData.RouteInformationAreaInfo
                .Where(x => x.StrainSkbt == EnumProccessor.EnumToString(eStrainIsHcTrain.HcTrain))
                .Select((sectionItem, sectionIndex) => new { sectionItem, sectionIndex });
            if (sectionInfo == null || sectionInfo.Count() <= 0)
            {
                // No HcTrain section means nothing to validate, and the method returns without
                // error.
                return;
            }

            //薞@̂`Pݑлy݂p̕@w܂
            if (localDataStore.GetDataStore<DtaTRList>().TicketOnlyFlg == true)
            {
                // When DtaTRList.TicketOnlyFlg is true, the whole facility check is skipped.
                return;
            }

            // Every qualifying section must have at least one selected frame, and the first
            // section without one throws, so later sections are not examined. Unlatched sections
            // are checked across the numbered frames Waku1 to Waku{MAX_WAKU}, and latched sections
            // only through WakuForHorizontal.
            foreach (var section in sectionInfo)
            {
                if (section.sectionItem.LatchFlag == false)
                {
                    // isMatch carries across the six facility groups in a fixed order: Haza,
                    // HazaTrainDesk, Roza, RozaTrainDesk, Aza, Free. Once it is true, every later
                    // group loop is skipped.
                    bool isMatch = false;

                    // l3`hԑݔܕiζꊇ^ʊ_UžO܂́AOE
                    for (int i = 1; i <= MAX_WAKU; i++)
                    {
                        // A null facility group ends its loop at once and counts as no selection
                        // in that group.
                        if (section.sectionItem.HazaFacility == null)
                        {
                            break;
                        }
                        // The property named Waku1, Waku2 and so on is read by reflection, so
                        // FacilityInfo must declare one for each index up to MAX_WAKU. The `as`
                        // cast yields null for a non-WakuInfo value, which counts as unselected.
                        // Example: if only Waku2 of HazaFacility is selected, the loop stops at i
                        // = 2 and the other groups are not scanned.
                        var waku = typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(section.sectionItem.HazaFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                        if (waku != null && waku.IsSelected)
                        {
                            isMatch = true;
                            break;
                        }
                    }

                    // n3玃`hԑݔܕiζꊇ^ʌҗpj
                    if (isMatch == false)
                    {
                        // This repeats the same frame scan on HazaTrainDeskFacility, and runs only
                        // when the Haza group had no selection.
                        for (int i = 1; i <= MAX_WAKU; i++)
                        {
                            if (section.sectionItem.HazaTrainDeskFacility == null)
                            {
                                break;
                            }
                            var waku = typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(section.sectionItem.HazaTrainDeskFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                            if (waku != null && waku.IsSelected)
                            {
                                isMatch = true;
                                break;
                            }
                        }
                    }

                    // k3`dԑݔԕiζꊇ^ʊ_UžO܂́AOE
                    if (isMatch == false)
                    {
                        // The frame scan on RozaFacility runs only when both Haza groups found
                        // nothing.
                        for (int i = 1; i <= MAX_WAKU; i++)
                        {
                            if (section.sectionItem.RozaFacility == null)
                            {
                                break;
                            }
                            var waku = typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(section.sectionItem.RozaFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                            if (waku != null && waku.IsSelected)
                            {
                                isMatch = true;
                                break;
                            }
                        }
                    }

                    // l3玃`hԑݔԕiζꊇ^ʌҗpj
                    if (isMatch == false)
                    {
                        // The frame scan on RozaTrainDeskFacility runs only when no earlier group
                        // matched.
                        for (int i = 1; i <= MAX_WAKU; i++)
                        {
                            if (section.sectionItem.RozaTrainDeskFacility == null)
                            {
                                break;
                            }
                            var waku = typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(section.sectionItem.RozaTrainDeskFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                            if (waku != null && waku.IsSelected)
                            {
                                isMatch = true;
                                break;
                            }
                        }
                    }

                    // m3Zޔԑݔܕiζꊇ^ʊ_UžO܂́AOE
                    if (isMatch == false)
                    {
                        // The frame scan on AzaFacility runs only when no earlier group matched.
                        for (int i = 1; i <= MAX_WAKU; i++)
                        {
                            if (section.sectionItem.AzaFacility == null)
                            {
                                break;
                            }
                            var waku = typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(section.sectionItem.AzaFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                            if (waku != null && waku.IsSelected)
                            {
                                isMatch = true;
                                break;
                            }
                        }
                    }

                    // n3ϑԑݔԕiζꊇ^ʊ_UžO܂́AOE
                    if (isMatch == false)
                    {
                        // The Free group is scanned last, and an unmatched section falls through
                        // to the throw below.
                        for (int i = 1; i <= MAX_WAKU; i++)
                        {
                            if (section.sectionItem.FreeFacility == null)
                            {
                                break;
                            }
                            var waku = typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(section.sectionItem.FreeFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                            if (waku != null && waku.IsSelected)
                            {
                                isMatch = true;
                                break;
                            }
                        }
                    }

                    // ̃Z̎ʂ̑ݔIȂꍇAG[Oʂsi҂O͏Ôj
                    if (isMatch == false)
                    {
                        // The message text differs from the latched branch, which tells the two
                        // failure paths apart.
                        throw new Exception("section SelectFacility Non! LatchFlag = false");
                    }
                }
                // LatchFlagfalse`LatchFlag`_
                else
                {
                    /*
                     * l3 
                     * `hԑݔܕiζꊇԁ^ʊ_UžO܂́AOE
                     */
                                        if (section.sectionItem.HazaFacility != null
                                            && section.sectionItem.HazaFacility.WakuForHorizontal != null
                                            && section.sectionItem.HazaFacility.WakuForHorizontal.IsSelected == true)
                                        {
                                            // For a latched section, one selected
                                            // WakuForHorizontal in any group sends the loop to the
                                            // next section. The groups are tried in the order
                                            // Haza, Aza, HazaTrainDesk, Roza, RozaTrainDesk, Free,
                                            // and since any single match suffices, the order does
                                            // not change the outcome.
                                            continue;
                                        }

                    /*
                     * Zޔԑݔ
                     * `hԑݔܕiζꊇԁ^ʊ_UžO܂́AOE
                     */
                                        if (section.sectionItem.AzaFacility != null
                                            && section.sectionItem.AzaFacility.WakuForHorizontal != null
                                            && section.sectionItem.AzaFacility.WakuForHorizontal.IsSelected == true)
                                        {
                                            continue;
                                        }


                    /*
                     *n3 
                     * `hԑݔܕiζꊇԁ^ʌҗpj
                     */
                    if (section.sectionItem.HazaTrainDeskFacility != null
                        && section.sectionItem.HazaTrainDeskFacility.WakuForHorizontal != null
                        && section.sectionItem.HazaTrainDeskFacility.WakuForHorizontal.IsSelected == true)
                    {
                        continue;
                    }


                    /*
                     * k3 
                     * `dԑݔԕiζꊇԁ^ʊ_UžO܂́AOE
                     */
                    if (section.sectionItem.RozaFacility != null
                        && section.sectionItem.RozaFacility.WakuForHorizontal != null
                        && section.sectionItem.RozaFacility.WakuForHorizontal.IsSelected == true)

                    {
                        continue;
                    }

                    /*
                     * l3 
                     * `dԑݔԕiζꊇԁ^ʌҗpj
                     */
                    if (section.sectionItem.RozaTrainDeskFacility != null
                        && section.sectionItem.RozaTrainDeskFacility.WakuForHorizontal != null
                        && section.sectionItem.RozaTrainDeskFacility.WakuForHorizontal.IsSelected == true)

                    {
                        continue;
                    }

                    /*
                     * n3ϑԑݔԕiζꊇԁ^ʊ_UžO܂́AOE
                     */
                    if (section.sectionItem.FreeFacility != null
                        && section.sectionItem.FreeFacility.WakuForHorizontal != null
                        && section.sectionItem.FreeFacility.WakuForHorizontal.IsSelected == true)
                    {
                        // Getting past this last check means no group has a selected horizontal
                        // frame, so the exception that follows is thrown for this section.
                        continue;
                    }

                    // ̃Z̎ʂ̑ݔIȂꍇAG[Oʂsi҂O͕sv
                    throw new Exception("section SelectFacility Non! LatchFlag = true");
                }

            }


        }

        /// <summary>
        /// ĉ𗦃`P̃br`\̏
        /// </summary>
        private void SetBoardingChangeAfterStartUseQRTicket(QREquipmentCommodityPageEntity entity)
        {
            // reserveRoundTrip chooses which reservation (OfukuKbn) is processed: "2" when
            // RoundTripKbn is "3", otherwise "1". Example: RoundTripKbn "2" gives "1".
            string reserveRoundTrip = "1";

            if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "3")
            {
                reserveRoundTrip = "2";
            }

            // The && in the next condition reads reservation.KippuQr only when DtaTRList.KaishiFlg
            // is true, so the reservation is touched only in that case.
            var reservation = localDataStore.GetDataStore<DtaNadtil>().Reservations?.Where(x => x.OfukuKbn == reserveRoundTrip)?.FirstOrDefault();

            //܂rg(Ԉp), DtaTRList򗦋dv = 
            if (localDataStore.GetDataStore<DtaTRList>().KaishiFlg == true && reservation!.KippuQr == true)
            {
                //QKbnO[vW܂(sNnj
                var qrNinshoKanris = SubFunction.BizComParts56_GetQrAuthCheckStructureList(localDataStore.GetDataStore<DtaNadtil>(), reserveRoundTrip);

                // The QR auth list is built from DtaNadtil for the same reserveRoundTrip value, so
                // the auth entries and the reservation sections come from the same direction.
                var items = localDataStore.GetDataStore<DtaItems>();

                // Each reservation section is first matched to a DtaItems section by its start and
                // end station codes, then to a route-information row by JCode and KCode. A miss at
                // either step skips that section without any change.
                foreach (var nADtilSection in reservation.Sections)
                {
                    var section = items.Sections?.FirstOrDefault(x => x.JEkkiCd == nADtilSection.JekiCd && x.KEkiCd == nADtilSection.KekiCd);
                    if (section != null)
                    {
                        var sectionInfo = entity.RouteInformationAreaInfo.FirstOrDefault(x => x.JCode == section.JEkkiCd && x.KCode == section.KEkiCd);
                        if (sectionInfo != null)
                        {
                            // Auth entries are matched on route numbers, with RosenNoB compared to
                            // the section's RosenNoS and RosenNoE to RosenNoE. The following
                            // condition holds at least whenever no entry matches, because qrAuth
                            // is then null.
                            var qrAuth = qrNinshoKanris.FirstOrDefault(x => x.RosenNoB == nADtilSection.RosenNoS && x.RosenNoE == nADtilSection.RosenNoE);
                            if (qrAuth?.KaishiFlg == null)
                            {
                                //  o
                                sectionInfo.EquipmentProductArea3String = STR_EQUIPMENT_PRODUCT_AREA3_KAISHI_GO;

                                // An existing EquipmentProductArea3 object is reused so that its
                                // other values are kept, and a new one is created only when none
                                // exists. Either way the equipment is hidden and the object is
                                // assigned back.
                                var equipmentProduct3 = new QRRouteInformationAreaEntity.EquipmentProduct();
                                if (sectionInfo.EntityEquipmentProductArea3 != null)
                                {
                                    equipmentProduct3 = sectionInfo.EntityEquipmentProductArea3;
                                }
                                equipmentProduct3.IsVisibleEquipment = false;
                                sectionInfo.EntityEquipmentProductArea3 = equipmentProduct3;
                            }

                            // ViewRoundTripFacility runs only for RoundTripKbn "2" or "3". It runs
                            // after the Area3 update above, so it sees the already updated
                            // sectionInfo for the same section.
                            if (localDataStore.GetDataStore<DtaTRList>().KaishiFlg == true)
                            {
                                // ύXԗȂ
                                if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "2" || localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "3")
                                {
                                    // rg𔻕
                                    ViewRoundTripFacility(sectionInfo, nADtilSection);
                                } // =1 `V::JɕύXP`C
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// talseɂēt̓dIG[̑
        /// </summary>
        /// <exception cref="Exception"></exception>
        private void CheckDiscount()
        {
            // The outward (FOB) and return (FRT) discount and Ex ticket arrays are read once. A
            // null Fobitm or Frtitm gives a null array, which the later length checks skip.
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>(); //t[ێVf[^
            var fobTicket = localDataStore.GetDataStore<DtaFOBItm>().Fobitm?.DiscountFareTickets; //sP`Cڗꗗipj
            var frtTicket = localDataStore.GetDataStore<DtaFRTItm>().Frtitm?.DiscountFareTickets; //sP`Cڗꗗji
            var fobExTicket = localDataStore.GetDataStore<DtaFOBItm>().Fobitm?.ExTickets; //sP`CVĎԏڗꗗipj
            var frtExTicket = localDataStore.GetDataStore<DtaFRTItm>().Frtitm?.ExTickets; //sP`CVĎԏڗꗗji

            // The eight flags record which holiday codes, Summer or Winter, appear on the outward
            // and inward discount tickets and on the outward and inward Ex ticket facilities (the
            // Desk flags). All start false and are only ever set to true.
            bool outSummer = false; //߈̋ȏሷύP`Ci
            bool inSummer = false; //߈̋ȏሷύP`Cj
            bool outWinter = false; //߈̋~ޖڕύP`Ci
            bool inWinter = false; //߈̋~ޖڕύP`Cj
            bool outSummerDesk = false; //̋Εݔ̋ȏሷύi
            bool inSummerDesk = false; //̋Εݔ̋ȏሷύji
            bool outWinterDesk = false; //̋Εݔ̋~ޖڕύi
            bool inWinterDesk = false; //̋Εݔ̋~ޖڕύji

            // The whole check runs only when OperationMode equals the WorldForRWOM1 string and
            // RoundTripKbn equals the OneWayRouteOutgoingTicketChanged string. Otherwise the
            // method returns without checking.
            if (dtaScrStt.OperationMode == EnumProccessor	 .EnumToString(eOperationMode.WorldForRWOM1)
                && dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.OneWayRouteOutgoingTicketChanged))
            {
                // This reads the view model's _entity field, not an entity passed in, so it relies
                // on _entity already holding the route rows.
                var sectionInfo = _entity.RouteInformationAreaInfo.Where(x => x.StrainSkbt == EnumProccessor.EnumToString(eStrainIsHcTrain.HcTrain));
                if (sectionInfo == null || !sectionInfo.Any())
                {
                    return;
                }

                // {ԗp̑ԂŃ `hԁ^ʗp ̏ꍇ
                if (sectionInfo.Where(x => x.LatchFlag == false).Count() == 0 && sectionInfo.All(x => x.ReservedFlag == true))
                {
                    //P`CVZbgp\
                    if (fobTicket != null && fobTicket.Length > 0)
                    {
                        // This loop is reached only when every HcTrain section has LatchFlag true
                        // and ReservedFlag true. A discount ticket with a null or empty
                        // OtokyuSyoKbn ends the whole method with no exception, even if earlier
                        // tickets had already set flags.
                        foreach (var ticket in fobTicket)
                        {
                            //VĎԏڐݒΉłꍇP`CIGheLl
                            if (ticket.OtokyuSyoKbn is { Length: > 0 } otokyuCode)
                            {
                                // Summer is tested first with a substring Contains, so a code
                                // containing both the Summer and Winter strings counts only as
                                // Summer.
                                if (otokyuCode.Contains(EnumProccessor.EnumToString(eRyowari.Summer)))
                                {
                                    outSummer = true;
                                }
                                else if (otokyuCode.Contains(EnumProccessor.EnumToString(eRyowari.Winter)))
                                {
                                    outWinter = true;
                                }
                            }
                            else
                            {
                                //VĎԏڐݒΉłꍇG[
                                return;
                            }
                        }
                    }
                    //PڃZbgp\
                    if (frtTicket != null && frtTicket.Length > 0)
                    {
                        // Same rules as the outward loop, applied to the inward discount tickets
                        // and setting the in flags.
                        foreach (var ticket in frtTicket)
                        {
                            //VĎԏڐݒΉłꍇPIGheLl
                            if (ticket.OtokyuSyoKbn is { Length: > 0 } otokyuCode)
                            {
                                if (otokyuCode.Contains(EnumProccessor.EnumToString(eRyowari.Summer)))
                                {
                                    inSummer = true;
                                }
                                else if (otokyuCode.Contains(EnumProccessor.EnumToString(eRyowari.Winter)))
                                {
                                    inWinter = true;
                                }
                            }
                            else
                            {
                                //VĎԏڐݒΉłꍇG[
                                return;
                            }
                        }
                    }

                    // Εb`幫蒆ɐԕނꍇ͋Εݔ̋ISȌ(sVAv󔭋Ă̏ꍇG[)
                    if (fobExTicket != null && fobExTicket.Length > 0)
                    {
                        // For Ex tickets, each facility's OtokyuSyoKbn is collected into a list.
                        // List Contains tests whole-element equality, unlike the substring test
                        // used on discount tickets. Summer is checked first within each ticket,
                        // but another ticket can still set the Winter desk flag.
                        foreach (var ticket in fobExTicket)
                        {
                            // When ExFacilities is null, otokyuCodes is null, and the Contains call
                            // after the null-forgiving operator throws a NullReferenceException.
                            var otokyuCodes = ticket?.ExFacilities?.Select(x => x.OtokyuSyoKbn)?.ToList();//P`CÕqppIڏ
                            //VĎԏڐ؂ւ͂
                            if (otokyuCodes!.Contains(EnumProccessor.EnumToString(eRyowari.Summer)))
                            {
                                outSummerDesk = true;
                            }
                            else if (otokyuCodes.Contains(EnumProccessor.EnumToString(eRyowari.Winter)))
                            {
                                outWinterDesk = true;
                            }
                        }
                    }

                    // அܗꌧƏ}_~Ȃ̂撆ɐԕނꍇ͋Εݔ̋ÌqpIȌA
                    // (drpsVAv󔭋Ă̏ꍇG[)
                    if (frtExTicket != null && frtExTicket.Length > 0)
                    {
                        foreach (var ticket in frtExTicket)
                        {
                            // Same collection and Summer-first test for the inward Ex tickets,
                            // setting the inward desk flags.
                            var otokyuCodes = ticket?.ExFacilities?.Select(x => x.OtokyuSyoKbn)?.ToList();//PڌqppIڏ
                            //VĎԏڐ؂ւ͂
                            if (otokyuCodes!.Contains(EnumProccessor.EnumToString(eRyowari.Summer)))
                            {
                                inSummerDesk = true;
                            }
                            else if (otokyuCodes.Contains(EnumProccessor.EnumToString(eRyowari.Winter)))
                            {
                                inWinterDesk = true;
                            }
                        }
                    }

                    // isMixed becomes true for any mixed pair. That means outward Summer with any
                    // inward or desk Winter, outward Winter with any inward or desk Summer, or
                    // Summer and Winter desk codes together on the same leg.
                    bool isMixed = false;	//elޱ۰ق̔4klޱΏۂƂׁ̂frgp

                    // Example: an outward discount ticket with a Summer code plus an inward Ex
                    // facility with a Winter code sets isMixed and throws. Summer codes on both
                    // outward and inward discount tickets alone leave isMixed false.
                    if (outSummer)
                    {
                        if (inWinter)
                        {
                            isMixed = true;
                        }
                        //Ȃ߈ǂPƂǓdur
                        if (outWinterDesk)
                        {
                            isMixed = true;
                        }
                        if (inWinterDesk) //߈͋~ޖڕύP`CǋĉITIȂdurp
                        {
                            isMixed = true;
                        }
                    }
                    if (outWinter)
                    {
                        if (inSummer)
                        {
                            isMixed = true;
                        }
                        //߈~ޖڕύP`ԂňPƂǓdur
                        if (outSummerDesk)
                        {
                            isMixed = true;
                        }
                        if (inSummerDesk)
                        {
                            isMixed = true;
                        }
                    }
                    //Ȃߔ̋Εݔ̋ȏሷύdur
                    if (outSummerDesk && outWinterDesk || inSummerDesk && inWinterDesk)
                    {
                        // This desk-only case catches, for example, one outward Ex ticket whose
                        // facilities are all Summer and another whose facilities are all Winter,
                        // even when no discount ticket sets a flag.
                        isMixed = true;
                    }
                    if (isMixed)
                    {
                        // The rejection is signalled by throwing, not by a return value, so
                        // callers must catch it to report the mixed holiday discounts.
                        throw new Exception("Can't select different holiday discounts");
                    }
                }
            }
        }


    }
}
