/*
 * Prepares this screen's view entity from the local data store. It copies the stored DtaItems,
 * turns its sections into InnerData.sections, loads extra facility and seat availability data, and
 * then builds _entity with CreateShowViewData. Several early exits stop the work: a false
 * GetExFacilityInfomation result, a discount-transfer mismatch in operation mode "5", a quick
 * selection from DSAJS105 that jumps to the seat map, a FacilityException while loading the
 * reservation in the ride-change modes, and a route whose frames are all disabled. Otherwise it
 * restores earlier selections when JudgeBack is true and adjusts each latched HcTrain route's
 * frames and selection. It then fills the bottom area and EntScreenData, builds the route list and
 * shows at most one alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Threading.Tasks;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.Log;

using ZALTETOR.SPApp.ONPRE.Common.API.Model;

using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTD;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;

using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Func;

using ZALTETOR.SPApp.MOBILE.Models.DSAJS108;
using Microsoft.Maui.Graphics;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107;

public partial class EquipmentCommodityPageViewModel : BusinessViewModel , ISuspendOrDelayCautionInfoDialog,ICommonErrorDialog
{
    public async Task InitializeData()
    {
        // Both lists are replaced rather than cleared, so a repeated call to InitializeData starts
        // from empty lists instead of adding to the entries of the previous run.
        this.InnerData.sections = new List<ItemsSection>();
        this.InnerData.tickets = new List<ItemsExTicket>();
        // _dtaItems holds the DeepCopy result, not the stored DtaItems object itself. The quick
        // path below takes its own copy again before editing it.
        _dtaItems = localDataStore.GetDataStore<DtaItems>().DeepCopy<DtaItems>();

        // ToList iterates over a snapshot of Sections. GetFacilityInfomation may return null for a
        // section, and such sections are left out, so InnerData.sections can be shorter than
        // Sections and its positions need not line up with the section numbers.
        foreach (var section in _dtaItems.Sections.ToList())
        {
            ItemsSection? itemssections = this.GetFacilityInfomation(section);
            if (itemssections != null)
            {
                this.InnerData.sections.Add(itemssections);
            }
        }
        // On a false result, initialisation stops after a 1 ms delay. _entity is not built,
        // EntScreenData keeps whatever it held before, and none of the steps below run.
        if (!this.GetExFacilityInfomation())
        {
            await Task.Delay(1);
            return;
        }
        this.GetSeatAvailability();

        // The && operators short-circuit, so IsDiscountTransferMismatch is only called when
        // OperationMode is "5" and HikitsugiHgkSiteiUmu is "1".
        if (this.localDataStore.GetDataStore<DtaScrStt>().OperationMode == "5" && this.localDataStore.GetDataStore<DtaPHCond>().HikitsugiHgkSiteiUmu == "1" && IsDiscountTransferMismatch() == true)
        {
            // The transition parent is set, and the stored DtaTRList and DtaItems are replaced by
            // new instances, before the error dialog is awaited. Anything that runs from the
            // dialog therefore already finds the new instances in the store.
            SetDtaScrSttTransitionParent();
            this.localDataStore.SetDataStore(new DtaTRList());
            this.localDataStore.SetDataStore(new DtaItems());
            await this.Error_MismatchDiscountTransfer();
            return;
        }

        // _entity must exist before SetReservatedInfo, the selection restore and the route loop
        // below, because all of them read or change it. operationMode is read once here and reused
        // by the next two checks.
        this._entity = this.CreateShowViewData();
        eOperationMode operationMode = this.localDataStore.GetDataStore<DtaScrStt>().OperationMode.GetEnumType<eOperationMode>();
        // This quick path only applies to a favourite's quick purchase reached from DSAJS105. When
        // the favourite's product is found, it is stored as the outbound booked item with a fresh
        // route list, and the screen skips straight to the seat map.
        if (operationMode == eOperationMode.ReservationChangeProcessing &&
            this.localDataStore.GetDataStore<DtaScrStt>().TransitionParent == "DSAJS105")
        {
            // When SelectQuick finds nothing, the method falls through to the normal
            // initialisation with the same _entity.
            DtaItems? selected = this.SelectQuick();
            if (selected != null)
            {
                // SetInitQuickSelect runs before the stored DtaItems is copied, so quickItems
                // reflects whatever that call leaves in the store. Only Sections and ExTickets are
                // then taken from the selected item.
                this.SetInitQuickSelect();
                DtaItems quickItems = localDataStore.GetDataStore<DtaItems>().DeepCopy<DtaItems>();
                quickItems.Sections = selected.Sections;
                quickItems.ExTickets = selected.ExTickets;
                // The DtaFOBTlt entry is replaced with a new instance, read back, given a new
                // DtaTRList passed through SetDtaTRList, and written again. DtaFOBItm goes through
                // the same replace, read and write sequence, with quickItems as its Fobitm.
                this.localDataStore.SetDataStore(new DtaFOBTlt());
                var dtafobtlt = this.localDataStore.GetDataStore<DtaFOBTlt>();
                dtafobtlt.Fobtlt = new DtaTRList();
                dtafobtlt.Fobtlt = this.SetDtaTRList(dtafobtlt.Fobtlt);
                this.localDataStore.SetDataStore(dtafobtlt);
                this.localDataStore.SetDataStore(new DtaFOBItm());
                var dtafobitm = this.localDataStore.GetDataStore<DtaFOBItm>();
                dtafobitm.Fobitm = quickItems;
                this.localDataStore.SetDataStore(dtafobitm);
                // The method returns after navigating. EntScreenData, the route list and
                // InitializeCommunicationCompleted are never set up on this path.
                await this.navigationService.NavigateChangeModalViewAsync<SeatMapPageViewModel>();
                return;
            }
        }
        // Only the two ride-change modes load the existing reservation into _entity. Every other
        // mode goes straight to the back-navigation check.
        if (operationMode == eOperationMode.RideChange ||
            operationMode == eOperationMode.RideChangeReturnTripOnly)
        {

            // Only FacilityException is caught here, so any other exception from SetReservatedInfo
            // propagates to the caller of InitializeData.
            try
            {
                this.SetReservatedInfo(this._entity);
            }
            catch (FacilityException ex)
            {
                ex.DumpCallStack();
                //8021:区別「施設予約情報情報」
                this.SetDtaScrSttErrorCode("8021");
                // Initialisation ends after this dialog, which uses comment 018168, the generated
                // message id and a home-screen button label. _entity is built but is never
                // assigned to EntScreenData.
                await this.AfteConfirmationReturnToHOMEDialogDisplay(this.localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018168"), this.MessageIdGeneratorCode(), "ホーム画面に戻る");
                return;
            }
        }

        // When JudgeBack is true, earlier choices are put back onto _entity. Latched, unreserved
        // routes take theirs from selectedSeat's ExTickets and Sections, and the other unreserved
        // routes take theirs from the vacancy list.
        if (this.JudgeBack())
        {
            DtaItems selectedSeat = this.InitializeSelectedSeat();
            // vacancySeats may be null, and in that case the vacancy branch further down is
            // skipped for every route.
            List<VacantType> vacancySeats = this.GetVacancySeatInfomationDiscountArea(selectedSeat);
            int sectionIndex = 0;
            // Computed once, before the loop. It is true when every latched discount-area route
            // has null Discounts, which includes the case where there is no such route, and then
            // the discount step below is skipped for all routes.
            bool isAllDiscountProductEmpty = this._entity.RouteInformationAreaInfo.Where(x => x.DiscountAreaFlag == true && x.LatchFlag == true).All(x => x.Discounts == null);

            // Null sections are filtered out. sectionIndex counts every remaining section,
            // including ones with no matching route in _entity, so it is the position within this
            // filtered list.
            foreach (var item in this.InnerData.sections.Where(section => section != null).ToList())
            {
                string seShubetu = string.Empty;
                // If no route in _entity has this RosenNo, the section is passed over and only
                // sectionIndex advances.
                var viewSection = this._entity.RouteInformationAreaInfo.Where(rosen => rosen.RosenNo == item.RosenNo).FirstOrDefault();
                if (viewSection != null)
                {
                    if (viewSection.LatchFlag == true && viewSection.ReservedFlag != true)
                    {
                        // The ticket is matched by its starting route RosenB, so a ticket is only
                        // applied to the section where it begins.
                        ItemsExTicket? exticket = selectedSeat.ExTickets?.FirstOrDefault(ticket => ticket.RosenB == item.RosenNo);
                        if (exticket != null)
                        {
                            // For a ticket whose RosennE is two above RosenB, the seat type is
                            // picked by sectionIndex: 0 takes SeSyubetu1, 1 takes SeSyubetu2, and
                            // 2 or more takes SeSyubetu3. Example: with sections RosenNo 1 and 2
                            // and a ticket with RosenB 2 and RosennE 4, the match happens at
                            // sectionIndex 1, so SeSyubetu2 is used. Only the first ExFacility is
                            // read, and a missing one gives an empty string.
                            if (exticket.RosennE - exticket.RosenB == 2)
                            {
                                if (sectionIndex == 0)
                                {
                                    seShubetu = exticket.ExFacilities?.FirstOrDefault()?.SeSyubetu1 ?? string.Empty;
                                }
                                else if (sectionIndex == 1)
                                {
                                    seShubetu = exticket.ExFacilities?.FirstOrDefault()?.SeSyubetu2 ?? string.Empty;
                                }
                                else
                                {
                                    seShubetu = exticket.ExFacilities?.FirstOrDefault()?.SeSyubetu3 ?? string.Empty;
                                }
                            }
                            else if (exticket.RosenB == item.RosenNo)
                            {
                                seShubetu = exticket.ExFacilities?.FirstOrDefault()?.SeSyubetu1 ?? string.Empty;
                            }
                            else if (exticket.RosennE == item.RosenNo)
                            {
                                seShubetu = exticket.ExFacilities?.FirstOrDefault()?.SeSyubetu2 ?? string.Empty;
                            }
                        }

                        // incidental stays null unless selectedSeat has a section with this
                        // RosenNo and that section has a facility whose SeShubetu equals the
                        // chosen seat type. Its value decides whether the TrainDesk variants or
                        // the plain Haza and Roza facilities are compared next.
                        string? incidental = null;
                        ItemsSection? selectedSection = selectedSeat.Sections?.FirstOrDefault(x => x.RosenNo == viewSection.RosenNo);
                        if (selectedSection != null)
                        {
                            ItemsFacility? facility = selectedSection.Facilities?.FirstOrDefault(x => x.SeShubetu == seShubetu);
                            if (facility != null)
                            {
                                incidental = facility.Incidental;
                            }
                        }

                        // With a TrainDesk incidental, only the TrainDesk variants of Haza and
                        // Roza are compared; otherwise only the plain ones are. Each frame whose
                        // seShubetu equals the chosen type is marked selected and gets its
                        // selected icon, and the whole route is marked selected too.
                        if (incidental == TrainDesk)
                        {
                            if (viewSection.HazaTrainDeskFacility?.WakuForHorizontal?.seShubetu == seShubetu)
                            {
                                viewSection.RosenIsSelected = true;
                                viewSection.HazaTrainDeskFacility.WakuForHorizontal.IsSelected = true;
                                this.GetSelectedIcon(viewSection.HazaTrainDeskFacility.WakuForHorizontal);
                            }
                            if (viewSection.RozaTrainDeskFacility?.WakuForHorizontal?.seShubetu == seShubetu)
                            {
                                viewSection.RosenIsSelected = true;
                                viewSection.RozaTrainDeskFacility.WakuForHorizontal.IsSelected = true;
                                this.GetSelectedIcon(viewSection.RozaTrainDeskFacility.WakuForHorizontal);
                            }
                        }
                        else
                        {
                            if (viewSection.HazaFacility?.WakuForHorizontal?.seShubetu == seShubetu)
                            {
                                viewSection.RosenIsSelected = true;
                                viewSection.HazaFacility.WakuForHorizontal.IsSelected = true;
                                this.GetSelectedIcon(viewSection.HazaFacility.WakuForHorizontal);
                            }
                            if (viewSection.RozaFacility?.WakuForHorizontal?.seShubetu == seShubetu)
                            {
                                viewSection.RosenIsSelected = true;
                                viewSection.RozaFacility.WakuForHorizontal.IsSelected = true;
                                this.GetSelectedIcon(viewSection.RozaFacility.WakuForHorizontal);
                            }
                        }
                        // The Aza and Free frames are compared whatever incidental is, so a route
                        // can end up with more than one frame marked selected when several share
                        // the same seShubetu.
                        if (viewSection.AzaFacility?.WakuForHorizontal?.seShubetu == seShubetu)
                        {
                            viewSection.RosenIsSelected = true;
                            viewSection.AzaFacility.WakuForHorizontal.IsSelected = true;
                            this.GetSelectedIcon(viewSection.AzaFacility.WakuForHorizontal);
                        }
                        if (viewSection.FreeFacility?.WakuForHorizontal?.seShubetu == seShubetu)
                        {
                            viewSection.RosenIsSelected = true;
                            viewSection.FreeFacility.WakuForHorizontal.IsSelected = true;
                            this.GetSelectedIcon(viewSection.FreeFacility.WakuForHorizontal);
                        }
                    }
                    else if (vacancySeats != null)
                    {
                        VacantType? vacant = vacancySeats.Where(x => x.RosenNo == item.RosenNo).FirstOrDefault();
                        if (vacant != null && viewSection.ReservedFlag != true)
                        {
                            // The vacancy's Shubetu picks exactly one facility, which is selected
                            // with the vacancy's KikakuCode; the other five facilities are
                            // unselected. For Haza and Roza, a TrainDesk incidental chooses the
                            // TrainDesk variant. Any other type leaves the route untouched,
                            // including its RosenIsSelected.
                            switch (vacant.Shubetu.GetEnumType<eFacilityType>())
                            {
                                case eFacilityType.Haza:
                                    viewSection.RosenIsSelected = true;
                                    if (vacant.Incidental == TrainDesk)
                                    {
                                        this.OperationSelectedFacility(viewSection.HazaTrainDeskFacility, vacant.KikakuCode, this._entity);
                                        this.OperationUnselectedFacility(viewSection.HazaFacility);
                                    }
                                    else
                                    {
                                        this.OperationSelectedFacility(viewSection.HazaFacility, vacant.KikakuCode, this._entity);
                                        this.OperationUnselectedFacility(viewSection.HazaTrainDeskFacility);
                                    }
                                    this.OperationUnselectedFacility(viewSection.RozaFacility);
                                    this.OperationUnselectedFacility(viewSection.RozaTrainDeskFacility);
                                    this.OperationUnselectedFacility(viewSection.AzaFacility);
                                    this.OperationUnselectedFacility(viewSection.FreeFacility);
                                    break;
                                case eFacilityType.Roza:
                                    viewSection.RosenIsSelected = true;
                                    if (vacant.Incidental == TrainDesk)
                                    {
                                        this.OperationSelectedFacility(viewSection.RozaTrainDeskFacility, vacant.KikakuCode, this._entity);
                                        this.OperationUnselectedFacility(viewSection.RozaFacility);
                                    }
                                    else
                                    {
                                        this.OperationSelectedFacility(viewSection.RozaFacility, vacant.KikakuCode, this._entity);
                                        this.OperationUnselectedFacility(viewSection.RozaTrainDeskFacility);
                                    }
                                    this.OperationUnselectedFacility(viewSection.HazaFacility);
                                    this.OperationUnselectedFacility(viewSection.HazaTrainDeskFacility);
                                    this.OperationUnselectedFacility(viewSection.AzaFacility);
                                    this.OperationUnselectedFacility(viewSection.FreeFacility);
                                    break;
                                case eFacilityType.Aza:
                                    viewSection.RosenIsSelected = true;
                                    this.OperationSelectedFacility(viewSection.AzaFacility, vacant.KikakuCode, this._entity);
                                    this.OperationUnselectedFacility(viewSection.HazaFacility);
                                    this.OperationUnselectedFacility(viewSection.HazaTrainDeskFacility);
                                    this.OperationUnselectedFacility(viewSection.RozaFacility);
                                    this.OperationUnselectedFacility(viewSection.RozaTrainDeskFacility);
                                    this.OperationUnselectedFacility(viewSection.FreeFacility);
                                    break;
                                case eFacilityType.Free:
                                    viewSection.RosenIsSelected = true;
                                    this.OperationSelectedFacility(viewSection.FreeFacility, vacant.KikakuCode, this._entity);
                                    this.OperationUnselectedFacility(viewSection.HazaFacility);
                                    this.OperationUnselectedFacility(viewSection.HazaTrainDeskFacility);
                                    this.OperationUnselectedFacility(viewSection.RozaFacility);
                                    this.OperationUnselectedFacility(viewSection.RozaTrainDeskFacility);
                                    this.OperationUnselectedFacility(viewSection.AzaFacility);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    // Runs for latched discount-area routes unless every such route has null
                    // Discounts. ShowDiscountProductView is called again for each route that
                    // qualifies, always with the whole _entity.
                    if (viewSection.LatchFlag == true && isAllDiscountProductEmpty != true && viewSection.DiscountAreaFlag == true)
                    {
                        ItemsExFacility? dtaitem = selectedSeat.ExTickets?.FirstOrDefault(exticket => exticket.RosenB == item.RosenNo).ExFacilities?.FirstOrDefault();
                        // 割引商品の申込み区域の場合、このメソッドで割引商品情報をセットしている
                        ShowDiscountProductView(this._entity, FUNCTION_TYPE_WARIBIKI);

                        // A missing RyoKiwariKbn is set to "0" on the selectedSeat item itself.
                        // "0" is also used in the match below when no item was found.
                        if (dtaitem != null && dtaitem.RyoKiwariKbn == null)
                        {
                            dtaitem.RyoKiwariKbn = "0";
                        }

                        //発駅のみ特定の料金割引区分が設定されている場合の対応（２枚目主券で割引区分は1円ビジネス選択時）
                        var checkedDisCountViewModel = this._entity.RouteInformationAreaInfo.Where(rosenArea => rosenArea.ReservedFlag == false).FirstOrDefault()?.Discounts?.ViewDisCountBindingContext?
                            .Where(disCountRouteArea => disCountRouteArea.OtokyuSyoKbn == (dtaitem?.RyoKiwariKbn ?? "0") &&
                            disCountRouteArea.WakuKbn == EnumProccessor.EnumToString(eTicketType.MainTicket2))
                            .FirstOrDefault();
                        // The discount entry is searched only in the first unreserved route of
                        // _entity, whichever route the loop is on. It must have WakuKbn
                        // MainTicket2 and an OtokyuSyoKbn equal to the item's RyoKiwariKbn. When
                        // one is found it is checked, and ChoiceOtoKyuKbn is copied from it only
                        // for Business1YenRide or OnePersonGroup.
                        if (checkedDisCountViewModel != null)
                        {
                            checkedDisCountViewModel.CheckFlag = true;
                            if (checkedDisCountViewModel.OtokyuSyoKbn == EnumProccessor.EnumToString(eRyowari.Business1YenRide) || checkedDisCountViewModel.OtokyuSyoKbn == EnumProccessor.EnumToString(eRyowari.OnePersonGroup))
                            {
                                this._entity.ChoiceOtoKyuKbn = checkedDisCountViewModel.OtokyuSyoKbn;
                            }
                        }
                    }
                }
                sectionIndex++;
            }
        }

        // Set when any latched HcTrain route has no selection, has no FreeFacility and is not
        // reported full by CheckAllFullSeat. After the screen is built, it triggers error code
        // 8018 and its message.
        bool isAllOperationRouteEmpty = false;

        // Only latched routes are visited, and of those only routes whose StrainSkbt is HcTrain
        // get any processing.
        foreach (var rosenArea in this._entity.RouteInformationAreaInfo.Where(x => x.LatchFlag == true))
        {
            if (rosenArea.StrainSkbt == EnumProccessor.EnumToString(eStrainIsHcTrain.HcTrain))
            {
                // wakuInfos is gathered once per route. It holds the frames that the inactivation
                // steps below go through.
                List<RouteInformationAreaEntity.FacilityInfo.WakuInfo> wakuInfos = this.GetAllWakuInfo(rosenArea);

                // For a route whose LatchFlag is false, restrictSpecialKbn decides whether
                // SpecialKbn frames that differ from the chosen discount are disabled. Outside
                // return trips, the flag is set by a Business1YenRide or OnePersonGroup value in
                // SelectOtokyuSyoKbn together with the OtokyuSyoKbnSelectInfos test, or by one of
                // those two values in SelectTicketDiscountKbn.
                if (rosenArea.LatchFlag == false)
                {
                    Boolean restrictSpecialKbn = false;
                    DtaScrStt dtaScrStt = this.localDataStore.GetDataStore<DtaScrStt>();

                    if (this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn != EnumProccessor.EnumToString(eRoundTripClassification.Return))
                    {
                        if ((dtaScrStt.SelectOtokyuSyoKbn == EnumProccessor.EnumToString(eRyowari.Business1YenRide) ||
                            dtaScrStt.SelectOtokyuSyoKbn == EnumProccessor.EnumToString(eRyowari.OnePersonGroup)) &&
                            dtaScrStt.OtokyuSyoKbnSelectInfos != null &&
                            dtaScrStt.OtokyuSyoKbnSelectInfos.Where(x => x.OtokyuSyoKbn == dtaScrStt.OtokyuSyoKbnSelectInfos.FirstOrDefault().OtokyuSyoKbn).Count() != 0)
                        {
                            restrictSpecialKbn = true;
                        }
                        else if (dtaScrStt.SelectTicketDiscountKbn == EnumProccessor.EnumToString(eRyowari.Business1YenRide) ||
                                dtaScrStt.SelectTicketDiscountKbn == EnumProccessor.EnumToString(eRyowari.OnePersonGroup))
                        {
                            restrictSpecialKbn = true;
                        }
                    }
                    else if (dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.Return))
                    {
                        // For return trips, OrderHope picks the ticket type and the stored item:
                        // empty or Outbound uses OpenTicket and DtaFOBItm, Inbound uses BackTicket
                        // and DtaSOBItm, and Round uses ReturnTicket and DtaTOBItm. A matching
                        // select info, or a Business1YenRide or OnePersonGroup ticket discount,
                        // sets the flag. Failing both, a non-empty SearchOtokyu result on the
                        // stored item sets it.
                        if (string.IsNullOrEmpty(dtaScrStt.OrderHope) || dtaScrStt.OrderHope == EnumProccessor.EnumToString(eDesireOrder.Outbound))
                        {
                            if (dtaScrStt.OtokyuSyoKbnSelectInfos != null &&
                                dtaScrStt.OtokyuSyoKbnSelectInfos.Where(x => x.WakuKbn == EnumProccessor.EnumToString(eTicketType.OpenTicket)).Count() != 0)
                            {
                                restrictSpecialKbn = true;
                            }
                            else if (dtaScrStt.SelectTicketDiscountKbn == EnumProccessor.EnumToString(eRyowari.Business1YenRide) ||
                                    dtaScrStt.SelectTicketDiscountKbn == EnumProccessor.EnumToString(eRyowari.OnePersonGroup))
                            {
                                restrictSpecialKbn = true;
                            }
                            else if (this.localDataStore.GetDataStore<DtaFOBItm>()?.Fobitm?.ExTickets != null)
                            {
                                restrictSpecialKbn = !string.IsNullOrEmpty(SearchOtokyu(this.localDataStore.GetDataStore<DtaFOBItm>().Fobitm));
                            }
                        }
                        else if (dtaScrStt.OrderHope == EnumProccessor.EnumToString(eDesireOrder.Inbound))
                        {
                            if (dtaScrStt.OtokyuSyoKbnSelectInfos != null &&
                                dtaScrStt.OtokyuSyoKbnSelectInfos.Where(x => x.WakuKbn == EnumProccessor.EnumToString(eTicketType.BackTicket)).Count() != 0)
                            {
                                restrictSpecialKbn = true;
                            }
                            else if (dtaScrStt.SelectTicketDiscountKbn == EnumProccessor.EnumToString(eRyowari.Business1YenRide) ||
                                    dtaScrStt.SelectTicketDiscountKbn == EnumProccessor.EnumToString(eRyowari.OnePersonGroup))
                            {
                                restrictSpecialKbn = true;
                            }
                            else if (this.localDataStore.GetDataStore<DtaSOBItm>()?.Sobitm?.ExTickets != null)
                            {
                                restrictSpecialKbn = !string.IsNullOrEmpty(SearchOtokyu(this.localDataStore.GetDataStore<DtaSOBItm>().Sobitm));
                            }
                        }
                        else if (dtaScrStt.OrderHope == EnumProccessor.EnumToString(eDesireOrder.Round))
                        {
                            if (dtaScrStt.OtokyuSyoKbnSelectInfos != null &&
                                dtaScrStt.OtokyuSyoKbnSelectInfos.Where(x => x.WakuKbn == EnumProccessor.EnumToString(eTicketType.ReturnTicket)).Count() != 0)
                            {
                                restrictSpecialKbn = true;
                            }
                            else if (dtaScrStt.SelectTicketDiscountKbn == EnumProccessor.EnumToString(eRyowari.Business1YenRide) ||
                                    dtaScrStt.SelectTicketDiscountKbn == EnumProccessor.EnumToString(eRyowari.OnePersonGroup))
                            {
                                restrictSpecialKbn = true;
                            }
                            else if (this.localDataStore.GetDataStore<DtaTOBItm>()?.Tobitm?.ExTickets != null)
                            {
                                restrictSpecialKbn = !string.IsNullOrEmpty(SearchOtokyu(this.localDataStore.GetDataStore<DtaTOBItm>().Tobitm));
                            }
                        }
                    }

                    // Each SpecialKbn frame is compared first with SelectOtokyuSyoKbn and then,
                    // when that is empty or equal, with SelectTicketDiscountKbn. Example: with
                    // SelectOtokyuSyoKbn "A", SelectTicketDiscountKbn "B" and a frame whose
                    // OtoKyuKbn gives "A", the first test passes and the second fails, so the
                    // frame is inactivated.
                    if (restrictSpecialKbn == true)
                    {
                        foreach (RouteInformationAreaEntity.FacilityInfo.WakuInfo waku in wakuInfos)
                        {
                            if (waku.KiwakiKbn == EnumProccessor.EnumToString(Category.SpecialKbn))
                            {
                                if (!string.IsNullOrEmpty(dtaScrStt.SelectOtokyuSyoKbn) && EnumProccessor.EnumToString(waku.OtoKyuKbn) != dtaScrStt.SelectOtokyuSyoKbn)
                                {
                                    this.InactiveIcon(waku);
                                }
                                else if (!string.IsNullOrEmpty(dtaScrStt.SelectTicketDiscountKbn) && EnumProccessor.EnumToString(waku.OtoKyuKbn) != dtaScrStt.SelectTicketDiscountKbn)
                                {
                                    this.InactiveIcon(waku);
                                }
                            }
                        }
                    }
                }

                // Only when arriving from DSAJS105 or DSAJS106 with no Fobitm in DtaFOBItm does
                // InitSelectedChange set up an unreserved route, and then only if the Adult count
                // is non-zero or the route's train is SpecialBullet. RosenNo is used here as a
                // one-based index into the stored DtaItems Sections.
                if (this.localDataStore.GetDataStore<DtaScrStt>().TransitionParent == "DSAJS105" || this.localDataStore.GetDataStore<DtaScrStt>().TransitionParent == "DSAJS106")
                {
                    if (this.localDataStore.GetDataStore<DtaFOBItm>().Fobitm == null && rosenArea.ReservedFlag != true && ((this.localDataStore.GetDataStore<DtaPHCond>().Adult != null && this.localDataStore.GetDataStore<DtaPHCond>().Adult != 0) || this.localDataStore.GetDataStore<DtaItems>().Sections[rosenArea.RosenNo - 1].TrainKbn == EnumProccessor.EnumToString(eTrainKbn.SpecialBullet)))
                    {
                        this.InitSelectedChange(rosenArea, this._entity);
                    }
                }
                List<RouteInformationAreaEntity> singleRosenList = new List<RouteInformationAreaEntity>() { rosenArea };
                // The single & operators evaluate all three tests, so CheckSelected and
                // CheckAllFullSeat are called for every route that reaches this point.
                if (!this.CheckSelected(singleRosenList) & rosenArea.FreeFacility == null
                    & !this.CheckAllFullSeat(rosenArea)
                    )
                {
                    isAllOperationRouteEmpty = true;
                }
                // The bottom button is enabled for one-way trips whose KhenkoKbnOuro is
                // LockedUnlocked, or for return trips whose KhenkoKbnFkro is LockedUnlocked. The
                // test does not depend on the route, so it is repeated for each HcTrain route.
                if ((this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.OneWay) &&
                        this.localDataStore.GetDataStore<DtaScrStt>().KhenkoKbnOuro == EnumProccessor.EnumToString(RouteChangeCategory.LockedUnlocked)) ||
                    (this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.Return) &&
                        this.localDataStore.GetDataStore<DtaScrStt>().KhenkoKbnFkro == EnumProccessor.EnumToString(RouteChangeCategory.LockedUnlocked)))
                {
                    this.EnableBottomButton(this._entity, true);
                }

                // facilState 0 leaves the frames alone, 1 disables frames whose KikakuCode is
                // outside inKikaku, and 2 disables frames whose KikakuCode is inside it.
                if (rosenArea.LatchFlag == false)
                {
                    int enabledCount = 0;
                    int facilState = 0;
                    // In RideChangeReturnTripOnly, the state comes from the stored reservation
                    // whose OfukuKbn is NADTIL_ROUND_TRIP_OUT_BOUND. The section found by this
                    // route's KCode and JCode gives 1 when its RyoukinKikakucd is in inKikaku and
                    // 2 otherwise; no reservation or no section leaves 0.
                    if (this.localDataStore.GetDataStore<DtaScrStt>().OperationMode.GetEnumType<eOperationMode>() ==
                            eOperationMode.RideChangeReturnTripOnly)
                    {
                        if (this.localDataStore.GetDataStore<DtaNadtil>() != null && this.localDataStore.GetDataStore<DtaNadtil>().Reservations != null &&
                            this.localDataStore.GetDataStore<DtaNadtil>().Reservations.Count() > 0)
                        {
                            var reservation = this.localDataStore.GetDataStore<DtaNadtil>().Reservations.ToList().Where(res => res.OfukuKbn == NADTIL_ROUND_TRIP_OUT_BOUND).FirstOrDefault();
                            if (reservation != null)
                            {
                                var section = GetNADtilSection(rosenArea.KCode, rosenArea.JCode, reservation);
                                if (section != null && inKikaku.Contains(section.RyoukinKikakucd))
                                {
                                    facilState = 1;
                                }
                                else if (section != null && !inKikaku.Contains(section.RyoukinKikakucd))
                                {
                                    facilState = 2;
                                }
                            }
                        }
                    }
                    else if (this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.Return))
                    {
                        // On return trips, the stored item chosen by OrderHope, mapped as above,
                        // supplies the tickets. When it has no tickets, the state stays 0.
                        ItemsExTicket[] exTickets = null;
                        var orderHope = this.localDataStore.GetDataStore<DtaScrStt>().OrderHope;
                        if (string.IsNullOrEmpty(orderHope) || orderHope.GetEnumType<eDesireOrder>() == eDesireOrder.Outbound)
                        {
                            if (this.localDataStore.GetDataStore<DtaFOBItm>() != null &&
                                this.localDataStore.GetDataStore<DtaFOBItm>().Fobitm != null &&
                                this.localDataStore.GetDataStore<DtaFOBItm>().Fobitm.ExTickets != null)
                            {
                                exTickets = this.localDataStore.GetDataStore<DtaFOBItm>().Fobitm.ExTickets;
                            }
                        }
                        else if (orderHope.GetEnumType<eDesireOrder>() == eDesireOrder.Inbound)
                        {
                            if (this.localDataStore.GetDataStore<DtaSOBItm>() != null &&
                                this.localDataStore.GetDataStore<DtaSOBItm>().Sobitm != null &&
                                this.localDataStore.GetDataStore<DtaSOBItm>().Sobitm.ExTickets != null)
                            {
                                exTickets = this.localDataStore.GetDataStore<DtaSOBItm>().Sobitm.ExTickets;
                            }
                        }
                        else if (orderHope.GetEnumType<eDesireOrder>() == eDesireOrder.Round)
                        {
                            if (this.localDataStore.GetDataStore<DtaTOBItm>() != null &&
                                this.localDataStore.GetDataStore<DtaTOBItm>().Tobitm != null &&
                                this.localDataStore.GetDataStore<DtaTOBItm>().Tobitm.ExTickets != null)
                            {
                                exTickets = this.localDataStore.GetDataStore<DtaTOBItm>().Tobitm.ExTickets;
                            }
                        }

                        if (exTickets != null)
                        {
                            // The ticket starting at this route gives 1 when any of its
                            // ExFacilities has FoundFlag false. No ticket, or every facility
                            // found, gives 2. Example: a ticket with one facility flagged true and
                            // one flagged false gives 1.
                            var exTicket = exTickets.Where(x => x.RosenB == rosenArea.RosenNo).FirstOrDefault();
                            if (exTicket != null && exTicket.ExFacilities.Where(data => data.FoundFlag == false).Count() > 0)
                            {
                                facilState = 1;
                            }
                            else
                            {
                                facilState = 2;
                            }
                        }
                    }

                    if (facilState == 1)
                    {
                        // enabledCount is taken after each frame's possible inactivation, so it
                        // counts only the frames that are still enabled.
                        foreach (RouteInformationAreaEntity.FacilityInfo.WakuInfo waku in wakuInfos)
                        {
                            if (!inKikaku.Contains(waku.KikakuCode))
                            {
                                this.InactiveIcon(waku);
                                // A reserved route whose ReservedKikakuCode is outside inKikaku
                                // loses its selection as soon as one of its frames is disabled.
                                if (rosenArea.ReservedFlag == true && !inKikaku.Contains(rosenArea.ReservedKikakuCode))
                                {
                                    rosenArea.RosenIsSelected = false;
                                }
                            }
                            if (waku.WakuIsEnabled)
                            {
                                enabledCount++;
                            }
                        }
                        if (rosenArea.ReservedFlag == true && inKikaku.Contains(rosenArea.ReservedKikakuCode))
                        {
                            //予約あり かつ満席の場合だけ座席指定へ。
                            //なので、ここでは業務エラー画面を表示しない。
                            ConsoleLog.WriteLine("not display business error screen");
                        }
                        else if (enabledCount == 0)
                        {
                            //全ての商品が選択不可の場合は業務エラー
                            this.ViewModelSelfEvent(ERROR_ALL_PRODUCTS_DISABLE_INIT);
                            // Returning here skips every later step, including InitEditor, the
                            // EntScreenData assignment, CreateRosenArea,
                            // InitializeCommunicationCompleted and the alert.
                            return;
                        }
                    }
                    else if (facilState == 2)
                    {
                        foreach (RouteInformationAreaEntity.FacilityInfo.WakuInfo waku in wakuInfos)
                        {
                            if (inKikaku.Contains(waku.KikakuCode))
                            {
                                this.InactiveIcon(waku);
                                // In state 2, it is a reserved route whose ReservedKikakuCode is
                                // inside inKikaku that loses its selection. No all-disabled check
                                // is made in this state.
                                if (rosenArea.ReservedFlag == true && inKikaku.Contains(rosenArea.ReservedKikakuCode))
                                {
                                    rosenArea.RosenIsSelected = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        // setBottomArea runs only when InitEditor returns true for the finished _entity.
        if (this.InitEditor(this._entity))
        {
            this.setBottomArea(this._entity);
        }


        // The change-condition button is hidden for the three listed DesiredProcessing values and
        // whenever RoundTripKbn equals RoundTripReturn; it is shown in all other cases.
        if (this.localDataStore.GetDataStore<DtaScrStt>().DesiredProcessing == KIBOUSYORIKBN_ZASEKISITEI ||
            this.localDataStore.GetDataStore<DtaScrStt>().DesiredProcessing == KIBOUSYORIKBN_MOUSIKOMI ||
            this.localDataStore.GetDataStore<DtaScrStt>().DesiredProcessing == KIBOUSYORIKBN_HENKOU ||
            this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == RoundTripReturn
            )
        {
            this._entity.IsShowBtnChangeCondition = false;
        }
        else
        {
            this._entity.IsShowBtnChangeCondition = true;
        }

        // EntScreenData is assigned only after every change to _entity above, and CreateRosenArea
        // runs after that assignment.
        this.EntScreenData = this._entity;

        //路線情報リストの生成
        this.CreateRosenArea();

        // StartKbn is compared with the same TrainDesk constant used for facility incidentals. On
        // a match, DtaScrStt is updated and DtaEastPr is reset to a new instance.
        if (this.localDataStore.GetDataStore<DtaScrStt>().StartKbn == TrainDesk)
        {
            this.SetDtaScrSttDraroLorApp();
            this.localDataStore.SetDataStore(new DtaEastPr());
        }

        // 通信の完了
        this.InitializeCommunicationCompleted();

        string msg = string.Empty;
        // At most one message is shown, and the empty-route error takes priority. The
        // ANSWER_COMMENT_21 check on the first path's Comment runs only when JudgeBack is false
        // and the trip is not a return trip.
        if (isAllOperationRouteEmpty)
        {
            this.SetDtaScrSttErrorCode("8018");
            msg = this.localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018153");         // 18153:申込席がある区間がありません。申込を続けることができません。
        }
        else if (!this.JudgeBack() && this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn != EnumProccessor.EnumToString(eRoundTripClassification.Return))
        {
            if (this.localDataStore.GetDataStore<DtaOBRslt>().Obrslt.Paths ?.First().Comment == ANSWER_COMMENT_21)
            {
                msg = this.localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018136");         // 18136:乗換駅の設定に誤りがあります。続けることができません。
            }
        }
        if (!string.IsNullOrEmpty(msg))
        {
            this.ShowDisplayAlert(msg);
        }

        // The measurement output and the final 1 ms delay run on every path that reaches the end
        // of initialisation, whether or not an alert was shown.
        this.PerformanceMeasurementDebugWriteLine();

        await Task.Delay(1);
    }
}
