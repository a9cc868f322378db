/*
 * Builds the screen's first display state in one async pass: seat sections, fare tickets,
 * discount-rate lists and selectable seat frames, all read from localDataStore. The pass resets
 * InnerData, gathers data through helper checks that can each end it early, and in some operation
 * modes keeps only the sections and tickets that match stored reservations. It then builds
 * _entity, restores an earlier seat and discount choice when JudgeBack is true, and walks
 * facility-area routes to enable or deactivate frames and discounts from stored screen state and
 * the inKikaku code set. _entity is published to EntScreenData only when no check ends the pass;
 * the route area, communication completion and at most one alert follow.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Func;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.Const;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Layout = Microsoft.Maui.Controls.Layout;
using View = Microsoft.Maui.Controls.View;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167
{
    /// <summary>
    /// DSA-JS167:QR設備商品画面のビューモデル処理クラス
    /// </summary>
    public partial class QREquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        /// <summary>
        /// 画面の初期表示処理
        /// </summary>
        private async Task CallBackShowCalculate()
        {
            // Both lists are replaced at the start of every call, so an early return below leaves
            // them empty rather than holding data from an earlier pass.
            InnerData.sections = new List<ItemsSection>();
            InnerData.tickets = new List<ItemsExTicket>();
            // A false result from the existence check ends initialisation at once. Nothing is
            // built and EntScreenData is not assigned by this call.
            if (!JudgeQrFacilityExistence())
            {
                // Each early exit waits one millisecond before returning, as the normal end of the
                // method does, so every path of this async method completes through an awaited
                // delay.
                await Task.Delay(1);
                return;
            }

            // _dtaItems is taken through DeepCopy from the stored DtaItems. The section loop
            // further down reads it.
            _dtaItems = localDataStore.GetDataStore<DtaItems>().DeepCopy<DtaItems>();
            // The outbound discount-rate list is always rebuilt. The return-direction list is set
            // up only under the condition below.
            _discountRateInfoList = SetTicketDiscountRateInfo();
            // The return list is a field, so it is cleared first. Without this, a list from an
            // earlier call would survive whenever the one-way check or the area check is false.
            _discountRateInfoReturnList = null;
            // Both checks must be true for the return-direction list to be built. If either is
            // false, _discountRateInfoReturnList stays null, and the code below treats null as "no
            // return list".
            if (JudgeTicketOnewayInfo() && IsShowTowDiscountFareTicketArea())
            {
                _discountRateInfoReturnList = SetTicketDiscountRateInfoReturn();
            }

            // Stops when ticket information cannot be obtained, before any section is read into
            // InnerData.
            if (!CheckGetTicketInfo())
            {
                await Task.Delay(1);
                return;
            }

            // ToList iterates over a snapshot of Sections. GetFacilityInfomation returns null for
            // a section it does not extract, and that section is skipped, so InnerData.sections
            // can end up shorter than Sections.
            foreach (ItemsSection item in _dtaItems.Sections.ToList())
            {
                var extracted = GetFacilityInfomation(item);
                if (extracted != null)
                {
                    InnerData.sections.Add(extracted);
                }
            }

            // A false result ends the pass here, before seat availability is read.
            if (!GetExFacilityInfomation())
            {
                await Task.Delay(1);
                return;
            }

            GetSeatAvailability();
            var tmpItemsSection = new List<ItemsSection>();
            var tmpItemsTicket = new List<ItemsExTicket>();

            // Both stored flags must match for the reservation filter to run. Otherwise sections
            // and tickets are used unfiltered.
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "5" &&
                localDataStore.GetDataStore<DtaPHCond>().HikitsugiHgkSiteiUmu == "1")
            {
                // Reservations are read once into a local and checked for null before the loops.
                var reservations = localDataStore.GetDataStore<DtaNadtil>().Reservations;

                // With no reservations the temporary lists stay empty. InnerData.sections
                // therefore becomes empty and the first mismatch branch below ends the pass.
                if (reservations == null)
                {
                    // The null case is only logged, together with the current stack trace. It does
                    // not stop the method by itself.
                    ConsoleLog.WriteLine("NADtilReservations are Null. ScreenID: DSAJS167");
                    ConsoleLog.WriteLine(Environment.StackTrace);
                }
                else
                {
                    // For each reservation, every section and every ticket is offered to the
                    // extractors. An item that matches two reservations is therefore added twice.
                    // For example, 2 reservations that both match 1 section give 2 entries.
                    foreach (NADtilReservation reservation in reservations.ToList())
                    {
                        foreach (ItemsSection item in InnerData.sections.ToList())
                        {
                            var extracted = SectionExtract(reservation, item);
                            if (extracted != null)
                            {
                                tmpItemsSection.Add(extracted);
                            }
                        }

                        foreach (ItemsExTicket item in InnerData.tickets.ToList())
                        {
                            var extracted = TicketExtract(reservation, item);
                            if (extracted != null)
                            {
                                tmpItemsTicket.Add(extracted);
                            }
                        }
                    }
                }

                // The filtered results replace the unfiltered lists. The code after this block,
                // including CreateShowViewData, only sees reservation-matched data.
                InnerData.sections = tmpItemsSection;
                InnerData.tickets = tmpItemsTicket;
                // The three checks run in order: no section, then no ticket, then all seats full.
                // Each calls EquipmentProduct_Mismuch and returns without the final delay.
                if (InnerData.sections.Count == 0)
                {
                    EquipmentProduct_Mismuch();
                    return;
                }
                else if (InnerData.tickets.Count == 0)
                {
                    EquipmentProduct_Mismuch();
                    return;
                }
                else if (IsFullSeats(InnerData.sections))
                {
                    EquipmentProduct_Mismuch();
                    return;
                }
            }

            // _entity holds all display state from here on. The route loops below change its
            // RouteInformationAreaInfo entries in place.
            _entity = CreateShowViewData();
            // 設備商品エリア1（座席の枠）を表示する区間を決める
            _entity.RouteInformationAreaInfo.ToList().ForEach(SetEquipmentProductArea1);
            // operationMode is read once and reused in the message logic near the end.
            var operationMode = localDataStore.GetDataStore<DtaScrStt>().OperationMode;
            // Boarding-change and reserved-seat info are applied only in these two modes, and they
            // run in this order on the same _entity.
            if (operationMode == "5" || operationMode == "8")
            {
                try
                {
                    SetBoardingChangeAfterStartUseQRTicket(_entity);
                    SetReservatedInfo(_entity);
                }
                catch (FacilityException ex)
                {
                    // A FacilityException from either call dumps its call stack, stores an error
                    // code and shows a return-to-home dialog with stored comment text. The pass
                    // then ends, so EntScreenData is not assigned.
                    ex.DumpCallStack();
                    SetDtaScrSttErrorCode("8021");
                    await AfteConfirmationReturnToHOMEDialogDisplay(
                        localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018168"),
                        MessageIdGeneratorCode(),
                        "ホーム画面に戻る",
                        1);
                    return;
                }
            }

            // When JudgeBack is true, the earlier discount choices are reapplied and seat frames
            // are re-marked from the stored selection. When it is false, this whole block is
            // skipped.
            if (JudgeBack())
            {
                // The flag separates the outbound list (false) from the return list (true). The
                // return list may be null here.
                SetLastTimeDiscountInfo(_discountRateInfoList, false);
                SetLastTimeDiscountInfo(_discountRateInfoReturnList, true);

                // selectedItems supplies the earlier ExTickets and Sections. Both are reached only
                // through null-conditional access below.
                var selectedItems = InitializeSelectedSeat();
                // Vacancy data for the discount area is derived from the earlier selection. It may
                // be null, which the unlatched branch checks before use.
                List<VacantType> vacancyListDataDiscountArea = GetVacancySeatInfomationDiscountArea(selectedItems);

                // facilitySectionIndex counts the sections that have facilities and picks which of the three
                // seat-type fields to read when a ticket spans two route numbers.
                var facilitySectionIndex = 0;
                // noDiscountArea is true only when there is no discount-area route (no route carries a
                // continuous-facility style here).
                var noDiscountArea = !_entity.RouteInformationAreaInfo.Any(x => x.DiscountAreaFlag);
                // Only sections with a Facilities list take part. The ToList snapshot keeps the
                // enumeration independent of changes made while marking frames.
                foreach (var facilitySection in InnerData.sections.Where(x => x.Facilities != null).ToList())
                {
                    // row wraps the section so that the lambdas below capture it by name.
                    var row = new
                    {
                        item = facilitySection
                    };

                    // facilityChoice is an anonymous object. Each "with" expression below creates
                    // a new instance with seShubetu replaced while viewSection is kept.
                    var facilityChoice = new
                    {
                        seShubetu = string.Empty,
                        viewSection = _entity.RouteInformationAreaInfo.Where(_ => _.RosenNo == row.item.RosenNo)
                            .FirstOrDefault(),
                    };
                    // A section whose route number has no matching view route is skipped, but the
                    // index at the end of the loop still advances for it.
                    if (facilityChoice.viewSection != null)
                    {
                        // Latched, unreserved routes restore the selection by seat type from the
                        // covering ticket. Every other route goes to the vacancy-based branch.
                        if (facilityChoice.viewSection.LatchFlag && !facilityChoice.viewSection.ReservedFlag)
                        {
                            // The covering ticket is the first earlier ticket whose start-to-end
                            // route range contains this section's route number. For example, a
                            // ticket with RosenB 1 and RosennE 3 covers routes 1, 2 and 3.
                            var coveringTicket = selectedItems.ExTickets?
                                .FirstOrDefault(_ => _.RosenB <= row.item.RosenNo && row.item.RosenNo <= _.RosennE);
                            if (coveringTicket is not null)
                            {
                                // When the end route minus the start route is 2, the section's
                                // position (facilitySectionIndex 0, 1, or 2 and above) chooses SeSyubetu1, 2 or 3;
                                // for example, the third section with facilities reads SeSyubetu3.
                                if (coveringTicket.RosennE - coveringTicket.RosenB == 2)
                                {
                                    if (facilitySectionIndex == 0)
                                    {
                                        facilityChoice = facilityChoice with
                                        {
                                            seShubetu = coveringTicket.ExFacilities?.FirstOrDefault().SeSyubetu1,
                                        };
                                    }
                                    else if (facilitySectionIndex == 1)
                                    {
                                        facilityChoice = facilityChoice with
                                        {
                                            seShubetu = coveringTicket.ExFacilities?.FirstOrDefault().SeSyubetu2,
                                        };
                                    }
                                    else
                                    {
                                        facilityChoice = facilityChoice with
                                        {
                                            seShubetu = coveringTicket.ExFacilities?.FirstOrDefault().SeSyubetu3,
                                        };
                                    }
                                }
                                else
                                {
                                    // For other spans, the ticket's start route reads SeSyubetu1
                                    // and its end route reads SeSyubetu2. With RosenB 1 and
                                    // RosennE 2, route 1 takes SeSyubetu1 and route 2 takes
                                    // SeSyubetu2. A route in between keeps the empty string, and
                                    // when RosenB equals RosennE the first test wins.
                                    if (coveringTicket.RosenB == row.item.RosenNo)
                                    {
                                        facilityChoice = facilityChoice with
                                        {
                                            seShubetu = coveringTicket.ExFacilities?.FirstOrDefault().SeSyubetu1,
                                        };
                                    }
                                    else if (coveringTicket.RosennE == row.item.RosenNo)
                                    {
                                        facilityChoice = facilityChoice with
                                        {
                                            seShubetu = coveringTicket.ExFacilities?.FirstOrDefault().SeSyubetu2,
                                        };
                                    }
                                }
                            }

                            // Incidental comes from the earlier selection for the same route and
                            // seat type. A null anywhere along the chain gives null, which is not
                            // TrainDesk, so the plain Haza and Roza frames are checked.
                            var incidental = selectedItems.Sections?
                                .FirstOrDefault(_ => _.RosenNo == facilityChoice.viewSection.RosenNo)?
                                .Facilities?
                                .FirstOrDefault(_ => _.SeShubetu == facilityChoice.seShubetu)?
                                .Incidental;
                            // The TrainDesk result decides whether the train-desk variants or the
                            // plain Haza and Roza frames are compared. The Aza and Free frames
                            // below are compared in both cases.
                            if (incidental == TrainDesk)
                            {
                                // Each frame whose seShubetu equals the chosen type marks the
                                // route and the frame as selected and sets its selected icon. More
                                // than one frame can match.
                                if (facilityChoice.viewSection.HazaTrainDeskFacility?.WakuForHorizontal?.seShubetu == facilityChoice.seShubetu)
                                {
                                    facilityChoice.viewSection.RosenIsSelected = true;
                                    facilityChoice.viewSection.HazaTrainDeskFacility.WakuForHorizontal.IsSelected = true;
                                    GetSelectedIcon(facilityChoice.viewSection.HazaTrainDeskFacility.WakuForHorizontal);
                                }

                                if (facilityChoice.viewSection.RozaTrainDeskFacility?.WakuForHorizontal?.seShubetu == facilityChoice.seShubetu)
                                {
                                    facilityChoice.viewSection.RosenIsSelected = true;
                                    facilityChoice.viewSection.RozaTrainDeskFacility.WakuForHorizontal.IsSelected = true;
                                    GetSelectedIcon(facilityChoice.viewSection.RozaTrainDeskFacility.WakuForHorizontal);
                                }
                            }
                            else
                            {
                                if (facilityChoice.viewSection.HazaFacility?.WakuForHorizontal?.seShubetu == facilityChoice.seShubetu)
                                {
                                    facilityChoice.viewSection.RosenIsSelected = true;
                                    facilityChoice.viewSection.HazaFacility.WakuForHorizontal.IsSelected = true;
                                    GetSelectedIcon(facilityChoice.viewSection.HazaFacility.WakuForHorizontal);
                                }

                                if (facilityChoice.viewSection.RozaFacility?.WakuForHorizontal?.seShubetu == facilityChoice.seShubetu)
                                {
                                    facilityChoice.viewSection.RosenIsSelected = true;
                                    facilityChoice.viewSection.RozaFacility.WakuForHorizontal.IsSelected = true;
                                    GetSelectedIcon(facilityChoice.viewSection.RozaFacility.WakuForHorizontal);
                                }
                            }

                            if (facilityChoice.viewSection.AzaFacility?.WakuForHorizontal?.seShubetu == facilityChoice.seShubetu)
                            {
                                facilityChoice.viewSection.RosenIsSelected = true;
                                facilityChoice.viewSection.AzaFacility.WakuForHorizontal.IsSelected = true;
                                GetSelectedIcon(facilityChoice.viewSection.AzaFacility.WakuForHorizontal);
                            }

                            if (facilityChoice.viewSection.FreeFacility?.WakuForHorizontal?.seShubetu == facilityChoice.seShubetu)
                            {
                                facilityChoice.viewSection.RosenIsSelected = true;
                                facilityChoice.viewSection.FreeFacility.WakuForHorizontal.IsSelected = true;
                                GetSelectedIcon(facilityChoice.viewSection.FreeFacility.WakuForHorizontal);
                            }
                        }
                        else
                        {
                            // Unlatched or reserved routes restore the selection from vacancy data
                            // instead. Without that data nothing is re-marked here.
                            if (vacancyListDataDiscountArea != null)
                            {
                                var vacancyListData = vacancyListDataDiscountArea
                                    .Where(_ => _.RosenNo == row.item.RosenNo)
                                    .FirstOrDefault();

                                // Only the first vacancy entry for the route is used, and reserved
                                // routes are left unchanged.
                                if (vacancyListData != null && !facilityChoice.viewSection.ReservedFlag)
                                {
                                    // The code selects one facility and unselects all the others:
                                    // "3" the Haza pair, "1" the Roza pair, "7" Aza, "9" Free.
                                    // Incidental decides between the train-desk and plain variant
                                    // in the first two. Any other code leaves the route untouched.
                                    switch (vacancyListData.Shubetu)
                                    {
                                        case "3":
                                            facilityChoice.viewSection.RosenIsSelected = true;
                                            if (vacancyListData.Incidental == TrainDesk)
                                            {
                                                OperationSelectedFacility(facilityChoice.viewSection.HazaTrainDeskFacility, vacancyListData.KikakuCode, _entity);
                                                OperationUnselectedFacility(facilityChoice.viewSection.HazaFacility);
                                            }
                                            else
                                            {
                                                OperationSelectedFacility(facilityChoice.viewSection.HazaFacility, vacancyListData.KikakuCode, _entity);
                                                OperationUnselectedFacility(facilityChoice.viewSection.HazaTrainDeskFacility);
                                            }

                                            OperationUnselectedFacility(facilityChoice.viewSection.RozaFacility);
                                            OperationUnselectedFacility(facilityChoice.viewSection.RozaTrainDeskFacility);
                                            OperationUnselectedFacility(facilityChoice.viewSection.AzaFacility);
                                            OperationUnselectedFacility(facilityChoice.viewSection.FreeFacility);
                                            break;
                                        case "1":
                                            facilityChoice.viewSection.RosenIsSelected = true;
                                            if (vacancyListData.Incidental == TrainDesk)
                                            {
                                                OperationSelectedFacility(facilityChoice.viewSection.RozaTrainDeskFacility, vacancyListData.KikakuCode, _entity);
                                                OperationUnselectedFacility(facilityChoice.viewSection.RozaFacility);
                                            }
                                            else
                                            {
                                                OperationSelectedFacility(facilityChoice.viewSection.RozaFacility, vacancyListData.KikakuCode, _entity);
                                                OperationUnselectedFacility(facilityChoice.viewSection.RozaTrainDeskFacility);
                                            }

                                            OperationUnselectedFacility(facilityChoice.viewSection.HazaFacility);
                                            OperationUnselectedFacility(facilityChoice.viewSection.HazaTrainDeskFacility);
                                            OperationUnselectedFacility(facilityChoice.viewSection.AzaFacility);
                                            OperationUnselectedFacility(facilityChoice.viewSection.FreeFacility);
                                            break;
                                        case "7":
                                            facilityChoice.viewSection.RosenIsSelected = true;
                                            OperationSelectedFacility(facilityChoice.viewSection.AzaFacility, vacancyListData.KikakuCode, _entity);
                                            OperationUnselectedFacility(facilityChoice.viewSection.HazaFacility);
                                            OperationUnselectedFacility(facilityChoice.viewSection.HazaTrainDeskFacility);
                                            OperationUnselectedFacility(facilityChoice.viewSection.RozaFacility);
                                            OperationUnselectedFacility(facilityChoice.viewSection.RozaTrainDeskFacility);
                                            OperationUnselectedFacility(facilityChoice.viewSection.FreeFacility);
                                            break;
                                        case "9":
                                            facilityChoice.viewSection.RosenIsSelected = true;
                                            OperationSelectedFacility(facilityChoice.viewSection.FreeFacility, vacancyListData.KikakuCode, _entity);
                                            OperationUnselectedFacility(facilityChoice.viewSection.HazaFacility);
                                            OperationUnselectedFacility(facilityChoice.viewSection.HazaTrainDeskFacility);
                                            OperationUnselectedFacility(facilityChoice.viewSection.RozaFacility);
                                            OperationUnselectedFacility(facilityChoice.viewSection.RozaTrainDeskFacility);
                                            OperationUnselectedFacility(facilityChoice.viewSection.AzaFacility);
                                            break;
                                    }
                                }
                            }
                        }

                        // Discount pre-checking applies only to latched routes that are themselves
                        // in the discount area, and only when at least one discount-area route
                        // exists.
                        if (facilityChoice.viewSection.LatchFlag)
                        {
                            if (!noDiscountArea && facilityChoice.viewSection.DiscountAreaFlag)
                            {
                                // exFacility is the first ExFacility of the earlier ticket
                                // covering this route. It is the source of the discount division
                                // matched below.
                                var discountTarget = new
                                {
                                    exFacility = selectedItems.ExTickets?
                                                .FirstOrDefault(_ => _.RosenB <= row.item.RosenNo && row.item.RosenNo <= _.RosennE)
                                                .ExFacilities?.FirstOrDefault()
                                };

                                // The discount view is shown as not costed unless there are
                                // exactly three discount-area routes and none of them has a
                                // binding context. For example, two discount routes trigger it,
                                // and so do three routes where one already has a context. The call
                                // can repeat on later loop passes.
                                if (_entity.RouteInformationAreaInfo.Where(x => x.DiscountAreaFlag).Count() != 3
                                    || _entity.RouteInformationAreaInfo.Where(x => x.DiscountAreaFlag).Count(x => x.Discounts?.ViewDisCountBindingContext is not null) != 0)
                                {
                                    ShowDiscountProductView(_entity, eCalExeResultKbn.NOT_COSTED);
                                }
                                // A missing division on the earlier facility is written back as
                                // "0", so the match below and any later reader see "0" instead of
                                // null.
                                if (discountTarget.exFacility != null && discountTarget.exFacility.RyoKiwariKbn == null)
                                {
                                    discountTarget.exFacility.RyoKiwariKbn = "0";
                                }
                                // Only the first discount-area route's discount list is searched,
                                // whichever section is being processed.
                                var discountArea = _entity.RouteInformationAreaInfo.Where(_ => _.DiscountAreaFlag).FirstOrDefault();
                                var checkedDiscount = discountArea?.Discounts?.ViewDisCountBindingContext?.Where
                                    (discount => discount.KiwariKubun == (discountTarget.exFacility?.RyoKiwariKbn ?? "0")).FirstOrDefault();
                                // The matching discount is checked. Its code is copied to
                                // ChoiceOtoKyuKbn only when it equals the Departure or Arrival
                                // value; other codes leave ChoiceOtoKyuKbn as it was.
                                if (checkedDiscount != null)
                                {
                                    checkedDiscount.CheckFlag = true;
                                    if (checkedDiscount.OtokyuSyoKbn == eRyowari.Departure.EnumToString() ||
                                           checkedDiscount.OtokyuSyoKbn == eRyowari.Arrival.EnumToString())
                                    {
                                        _entity.ChoiceOtoKyuKbn = checkedDiscount.OtokyuSyoKbn;
                                    }
                                }

                            }
                        }
                    }

                    // The index counts every section with facilities, including sections skipped
                    // for lack of a view route. This keeps it in step with the sections read as
                    // SeSyubetu1, 2 and 3.
                    facilitySectionIndex++;
                }
            }

            // showNoVacancy becomes true when a facility section has nothing selected, no free facility, and
            // is not completely full; this later triggers the no-vacancy message.
            var showNoVacancy = false;

            // The second pass covers only facility-area routes. Routes whose StrainSkbt is not "1"
            // are skipped entirely, including the no-vacancy test.
            foreach (var route in _entity.RouteInformationAreaInfo.Where(_ => _.FacilityAreaFlag))
            {
                if (route.StrainSkbt == "1")
                {
                    // wakuList collects the route's frames once. The disable, deactivate and count
                    // steps below all work on it.
                    var wakuList = GetAllWakuInfo(route);

                    // For unlatched routes, disabled is decided from stored screen state. Latched
                    // routes always disable both discount lists in the else branch.
                    if (!route.LatchFlag)
                    {
                        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
                        bool disabled = false;
                        // Outside RoundTripKbn "3", the route is disabled when a departure or
                        // arrival selection ("1" or "2") has select-info entries for the current
                        // OrderHope (empty counts as "1"), or when a ticket discount kind "1" or
                        // "2" is selected.
                        if (dtaScrStt.RoundTripKbn != "3")
                        {
                            if ((dtaScrStt.SelectOtokyuSyoKbn == "1"
                            || dtaScrStt.SelectOtokyuSyoKbn == "2")
                            && dtaScrStt.OtokyuSyoKbnSelectInfos != null
                            && dtaScrStt.OtokyuSyoKbnSelectInfos.Count(_ => _.OrderHope == (string.IsNullOrEmpty(dtaScrStt.OrderHope) ? "1" : dtaScrStt.OrderHope)) > 0)
                            {
                                disabled = true;
                            }
                            else if (dtaScrStt.SelectTicketDiscountKbn == "1"
                                  || dtaScrStt.SelectTicketDiscountKbn == "2")
                            {
                                disabled = true;
                            }
                        }
                        else if (dtaScrStt.RoundTripKbn == "3")
                        {
                            if (string.IsNullOrEmpty(dtaScrStt.OrderHope) || dtaScrStt.OrderHope == "1")
                            {
                                if (dtaScrStt.OtokyuSyoKbnSelectInfos is not null && dtaScrStt.OtokyuSyoKbnSelectInfos.Count(_ => _.OrderHope == (string.IsNullOrEmpty(dtaScrStt.OrderHope) ? "1" : dtaScrStt.OrderHope)) > 0)
                                {
                                    disabled = true;
                                }
                                else if (dtaScrStt.SelectTicketDiscountKbn == "1"
                                    || dtaScrStt.SelectTicketDiscountKbn == "2")
                                {
                                    disabled = true;
                                }
                                else if (localDataStore.GetDataStore<DtaFOBItm>()?.Fobitm?.ExTickets is not null)
                                {
                                    // The item's own tickets also disable the route when
                                    // SearchOtokyu returns a non-empty string for them.
                                    disabled = !string.IsNullOrEmpty(SearchOtokyu(localDataStore.GetDataStore<DtaFOBItm>().Fobitm));
                                }
                            }
                            else if (dtaScrStt.OrderHope == "2")
                            {
                                if (dtaScrStt.OtokyuSyoKbnSelectInfos is not null && dtaScrStt.OtokyuSyoKbnSelectInfos.Count(_ => _.OrderHope == (string.IsNullOrEmpty(dtaScrStt.OrderHope) ? "1" : dtaScrStt.OrderHope)) > 0)
                                {
                                    disabled = true;
                                }
                                else if (dtaScrStt.SelectTicketDiscountKbn == "1"
                                    || dtaScrStt.SelectTicketDiscountKbn == "2")
                                {
                                    disabled = true;
                                }
                                else if (localDataStore.GetDataStore<DtaSOBItm>()?.Sobitm?.ExTickets is not null)
                                {
                                    disabled = !string.IsNullOrEmpty(SearchOtokyu(localDataStore.GetDataStore<DtaSOBItm>().Sobitm));
                                }
                            }
                            else if (dtaScrStt.OrderHope == "3")
                            {
                                if (dtaScrStt.OtokyuSyoKbnSelectInfos is not null && dtaScrStt.OtokyuSyoKbnSelectInfos.Count(_ => _.OrderHope == (string.IsNullOrEmpty(dtaScrStt.OrderHope) ? "1" : dtaScrStt.OrderHope)) > 0)
                                {
                                    disabled = true;
                                }
                                else if (dtaScrStt.SelectTicketDiscountKbn == "1"
                                        || dtaScrStt.SelectTicketDiscountKbn == "2")
                                {
                                    disabled = true;
                                }
                                else if (localDataStore.GetDataStore<DtaTOBItm>()?.Tobitm?.ExTickets is not null)
                                {
                                    disabled = !string.IsNullOrEmpty(SearchOtokyu(localDataStore.GetDataStore<DtaTOBItm>().Tobitm));
                                }
                            }
                        }

                        // Once disabled, both discount lists are turned off and each frame with
                        // KiwakiKbn "10" whose kind differs from the stored departure/arrival or
                        // discount selection is deactivated. The stored departure/arrival
                        // selection is tested first.
                        if (disabled)
                        {
                            SetDisableDiscountInfo(_discountRateInfoList, false);
                            SetDisableDiscountInfo(_discountRateInfoReturnList, true);
                            foreach (QRRouteInformationAreaEntity.FacilityInfo.WakuInfo item in wakuList)
                            {
                                if (item.KiwakiKbn == "10")
                                {
                                    if (!string.IsNullOrEmpty(dtaScrStt.SelectOtokyuSyoKbn)
                                        && dtaScrStt.SelectOtokyuSyoKbn != item.OtoKyuKbn.EnumToString())
                                    {
                                        InactiveIcon(item);
                                    }
                                    else if (!string.IsNullOrEmpty(dtaScrStt.SelectTicketDiscountKbn)
                                        && dtaScrStt.SelectTicketDiscountKbn != item.OtoKyuKbn.EnumToString())
                                    {
                                        InactiveIcon(item);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        SetDisableDiscountInfo(_discountRateInfoList, false);
                        SetDisableDiscountInfo(_discountRateInfoReturnList, true);
                    }

                    // InitSelectedChange runs only after one of the two parent screens, with no
                    // stored first item, on an unreserved route, and when the adult count is
                    // non-zero or the train kind is "1". Sections is indexed from zero, so route 2
                    // reads Sections[1].
                    if ((localDataStore.GetDataStore<DtaScrStt>().TransitionParent == "DSAJS105" || localDataStore.GetDataStore<DtaScrStt>().TransitionParent == "DSAJS106")
                        && localDataStore.GetDataStore<DtaFOBItm>().Fobitm == null
                        && !route.ReservedFlag
                        && ((localDataStore.GetDataStore<DtaPHCond>().Adult.HasValue && localDataStore.GetDataStore<DtaPHCond>().Adult != 0) ||
                            localDataStore.GetDataStore<DtaItems>().Sections[route.RosenNo - 1].TrainKbn == "1"))
                    {
                        InitSelectedChange(route, _entity);
                    }

                    // CheckSelected takes a list, so the single route is wrapped in a one-element
                    // list.
                    List<QRRouteInformationAreaEntity> routeList =
                    [
                        route
                    ];

                    var isSelected = CheckSelected(routeList);
                    var hasNoFreeFacility = route.FreeFacility == null;
                    // isAllFull is true when CheckAllFullSeat returns false for the route.
                    var isAllFull = !CheckAllFullSeat(route);

                    // showNoVacancy only ever turns true, so one qualifying route is enough to
                    // produce the alert at the end.
                    if (!isSelected && hasNoFreeFacility && isAllFull)
                    {
                        showNoVacancy = true;
                    }

                    // The bottom button is enabled for RoundTripKbn "2" with KhenkoKbnOuro "0", or
                    // for RoundTripKbn "3" with KhenkoKbnFkro "0", per route.
                    if (
                        (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "2" &&
                            localDataStore.GetDataStore<DtaScrStt>().KhenkoKbnOuro == "0") ||
                            (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "3" &&
                            localDataStore.GetDataStore<DtaScrStt>().KhenkoKbnFkro == "0"))
                    {
                        EnableBottomButton(_entity, true);
                    }

                    if (!route.LatchFlag)
                    {
                        // SetDaikyuDisable is applied to both discount lists unless RoundTripKbn
                        // is "2" with KaishiFlg not true.
                        if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn != "2"
                        || localDataStore.GetDataStore<DtaTRList>().KaishiFlg == true)
                        {
                            SetDaikyuDisable(wakuList, _discountRateInfoList, route);
                            SetDaikyuDisable(wakuList, _discountRateInfoReturnList, route);
                        }

                        // ticketKind 1 means the earlier ticket used a code in inKikaku, so only those
                        // codes stay enabled; 2 means it did not, so those codes are disabled; 0
                        // leaves everything as is.
                        var enabledCount = 0;
                        var ticketKind = 0;
                        // Operation mode "8" takes precedence. The RoundTripKbn "3" branch runs
                        // only in other modes, and ticketKind stays 0 when neither branch finds
                        // data.
                        if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "8")
                        {
                            if (localDataStore.GetDataStore<DtaNadtil>() != null
                                && localDataStore.GetDataStore<DtaNadtil>().Reservations != null
                                && localDataStore.GetDataStore<DtaNadtil>().Reservations.Count() != 0)
                            {
                                // Only the first reservation with Sections is used, and its
                                // section for this route is looked up by KCode and JCode. If no
                                // section is found, ticketKind stays 0.
                                var reservationWithSections = localDataStore.GetDataStore<DtaNadtil>().Reservations.ToList()
                                    .Where(_ => _.Sections != null).FirstOrDefault();
                                if (reservationWithSections != null)
                                {
                                    var nADtilSection = GetNADtilSection(route.KCode, route.JCode, reservationWithSections);
                                    if (nADtilSection != null && inKikaku.Contains(nADtilSection.RyoukinKikakucd))
                                    {
                                        ticketKind = 1;
                                    }
                                    else if (nADtilSection != null && !inKikaku.Contains(nADtilSection.RyoukinKikakucd))
                                    {
                                        ticketKind = 2;
                                    }
                                }
                            }
                        }
                        // 予約営業所、予約窓口のとき
                        else if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "3")
                        {
                            // exTickets stays null when OrderHope names no stored item or the item
                            // has no tickets, which leaves ticketKind at 0.
                            ItemsExTicket[] exTickets = null;
                            var orderHope = localDataStore.GetDataStore<DtaScrStt>().OrderHope;
                            if (string.IsNullOrEmpty(orderHope) || orderHope == "1")
                            {
                                if (localDataStore.GetDataStore<DtaFOBItm>() != null
                                   && localDataStore.GetDataStore<DtaFOBItm>().Fobitm != null
                                   && localDataStore.GetDataStore<DtaFOBItm>().Fobitm.ExTickets != null)
                                {
                                    exTickets = localDataStore.GetDataStore<DtaFOBItm>().Fobitm.ExTickets;
                                }
                            }
                            else if (orderHope == "2")
                            {
                                if (localDataStore.GetDataStore<DtaSOBItm>() != null
                                    && localDataStore.GetDataStore<DtaSOBItm>().Sobitm != null
                                    && localDataStore.GetDataStore<DtaSOBItm>().Sobitm.ExTickets != null)
                                {
                                    exTickets = localDataStore.GetDataStore<DtaSOBItm>().Sobitm.ExTickets;
                                }
                            }
                            else if (orderHope == "3")
                            {
                                if (localDataStore.GetDataStore<DtaTOBItm>() != null
                                    && localDataStore.GetDataStore<DtaTOBItm>().Tobitm != null
                                    && localDataStore.GetDataStore<DtaTOBItm>().Tobitm.ExTickets != null)
                                {
                                    exTickets = localDataStore.GetDataStore<DtaTOBItm>().Tobitm.ExTickets;
                                }
                            }

                            if (exTickets != null)
                            {
                                // The covering ticket is the first whose route range contains this
                                // route. If none is found, the else branch sets ticketKind to 2.
                                var coveringTicket = exTickets.Where(x => x.RosenB <= route.RosenNo && route.RosenNo <= x.RosennE)
                                .FirstOrDefault();

                                // One ExFacility passing IsInKikaku is enough for kind 1. For
                                // example, a ticket with facilities [outside, inside] gives 1.
                                if (coveringTicket != null
                                    && coveringTicket.ExFacilities.Where(_ => IsInKikaku(_)).Count() != 0)
                                {
                                    ticketKind = 1;
                                }
                                else
                                {
                                    ticketKind = 2;
                                }
                            }
                        }
                        // エリア切り替え禁止
                        if (ticketKind == 1)
                        {
                            // enabledCount counts the items still enabled; if none remain and there is no
                            // reservation with an allowed code, an error event ends
                            // initialisation.
                            foreach (var item in wakuList)
                            {
                                // Frames whose code is outside inKikaku are deactivated. A
                                // reserved route whose own reserved code is also outside inKikaku
                                // loses its selected mark.
                                if (!inKikaku.Contains(item.KikakuCode))
                                {
                                    InactiveIcon(item);
                                    if (route.ReservedFlag && !inKikaku.Contains(route.ReservedKikakuCode))
                                    {
                                        route.RosenIsSelected = false;
                                    }
                                }

                                // Enabled frames are counted after InactiveIcon has run on the
                                // frame.
                                if (item.WakuIsEnabled)
                                {
                                    enabledCount += 1;
                                }
                            }

                            // A reservation that already uses an allowed code keeps the screen
                            // open even when enabledCount is 0.
                            if (route.ReservedFlag && inKikaku.Contains(route.ReservedKikakuCode))
                            {
                                ConsoleLog.WriteLine("not display business error screen");
                            }
                            else if (enabledCount == 0)
                            {
                                // The error event returns from the whole method inside the route
                                // loop. Later routes, the editor, EntScreenData and the alert are
                                // all skipped.
                                ViewModelSelfEvent(ERROR_ALL_PRODUCTS_DISABLE_INIT);
                                return;
                            }

                        }
                        else if (ticketKind == 2)
                        {
                            // This is the mirror of kind 1: codes inside inKikaku are deactivated.
                            // No count or error check follows.
                            foreach (var item in wakuList)
                            {
                                if (inKikaku.Contains(item.KikakuCode))
                                {
                                    InactiveIcon(item);
                                    if (route.ReservedFlag && inKikaku.Contains(route.ReservedKikakuCode))
                                    {
                                        route.RosenIsSelected = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The bottom area is set only when InitEditor returns true for the entity.
            if (InitEditor(_entity))
            {
                SetBottomArea(_entity);
            }

            // The change-condition button is hidden when DesiredProcessing is "0", "1" or "2",
            // when RoundTripKbn is "3", or when ChangeAfterStartUseFlg is "1". Otherwise it is
            // shown.
            if (localDataStore.GetDataStore<DtaScrStt>().DesiredProcessing == "0"
                || localDataStore.GetDataStore<DtaScrStt>().DesiredProcessing == "1"
                || localDataStore.GetDataStore<DtaScrStt>().DesiredProcessing == "2"
                || localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "3"
                || localDataStore.GetDataStore<DtaScrStt>().ChangeAfterStartUseFlg == "1"
                )
            {
                _entity.IsShowBtnChangeCondition = false;
            }
            else
            {
                _entity.IsShowBtnChangeCondition = true;
            }

            // EntScreenData is assigned only here, after every early return above has been passed.
            // The route area and communication completion follow it.
            EntScreenData = _entity;
            CreateRosenArea();
            InitializeCommunicationCompleted();

            // At most one message is shown. No-vacancy has priority, and the other messages are
            // considered only when JudgeBack is false.
            var message = string.Empty;
            if (showNoVacancy)
            {
                // 空席なし
                SetDtaScrSttErrorCode("8018");
                message = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018153");
            }
            else if (!JudgeBack())
            {
                // These route-comment and mode checks are limited to RoundTripKbn other than "3".
                if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn != "3")
                {
                    if (localDataStore.GetDataStore<DtaOBRslt>().Obrslt.Paths?.First().Comment == ANSWER_COMMENT_21)
                    {
                        // ご希望の予約はお取りできません。
                        message = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018136");
                    }
                    else if (operationMode == "5" || operationMode == "8")
                    {
                        // viewSection counts facility-area routes that remain in the final entity.
                        var viewSection = _entity.RouteInformationAreaInfo.Where(_ => _.FacilityAreaFlag);
                        // Shown only when no facility section is left and either discount list
                        // exists.
                        if (viewSection.Count() == 0 && (_discountRateInfoList != null || _discountRateInfoReturnList != null))
                        {
                            // フリーオフィスユーザーの要件を満たす空席がありません。
                            message = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018037");
                        }
                    }
                }
                // 最短切符のみ
                if (localDataStore.GetDataStore<DtaTRList>().TicketOnlyFlg == true)
                {
                    // This check runs after the ones above. When it matches, it overwrites any
                    // message chosen by them, because the last assignment wins.
                    if (_discountRateInfoList != null || _discountRateInfoReturnList != null)
                    {
                        // フリーオフィスユーザーの要件を満たす空席がありません。
                        message = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018037");
                    }                   
                }
            }
            if (!string.IsNullOrEmpty(message))
            {
                // An empty message means no alert is shown.
                ShowDisplayAlert(message, null);
            }
            // ◇パフォーマンス計測用
            PerformanceMeasurementDebugWriteLine();

            // The normal path also ends with a one-millisecond delay, matching the early exits
            // above.
            await Task.Delay(1);
        }
    }
}
