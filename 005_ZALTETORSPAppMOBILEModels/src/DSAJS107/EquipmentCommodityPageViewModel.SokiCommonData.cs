/*
 * Prepares the screen data for the equipment and commodity page, and checks whether a one-way trip
 * needs a transport-disruption alert. _SetCommonData either clears the stored Soki lists and shows
 * a mismatch error, or builds _entity, marks which facility Waku1 entries start selected, sets
 * which seat button is visible, and publishes the result to EntScreenData. CheckAirplanePayment
 * returns true only after it has shown one of two alerts, and false when no alert applies.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Platform;
using Mopups.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
// ZALTETOR.SPApp.MOBILE.Models.DSAJS107/EquipmentCommodityPageViewModel.cs

using ZALTETOR.SPApp.MOBILE.Models.DSAJS105;
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107
{
    public partial class EquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        /// <summary>
        /// The error branch is taken only when operation mode is "5", HikitsugiHgkSiteiUmu is "1"
        /// and GetDiscountTransferSoki returns no entries. Every other case builds the screen.
        /// </summary>
        private async Task _SetCommonData()
        {
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "5" && 
                localDataStore.GetDataStore<DtaSokiVacCond>().HikitsugiHgkSiteiUmu == "1" && 
                GetDiscountTransferSoki().Count == 0)
            {
                // The transition parent is set and both Soki stores are replaced with empty
                // objects before the error dialog is awaited, so no stale items are left behind
                // when it shows.
                SetDtaScrSttTransitionParentSoki();
                localDataStore.SetDataStore<DtaSokiTrList>(new DtaSokiTrList());
                localDataStore.SetDataStore<DtaSokiItems>(new DtaSokiItems());
                await Error_MismatchDiscountTransfer();
            }
            else
            {
                // _entity must exist first, because every later step reads
                // RouteInformationAreaInfo[0] and assumes that list is not empty.
                _entity = CreateShowViewDataSoki();
                if (localDataStore.GetDataStore<DtaScrStt>().TransitionParent != "DSAJS105")
                {
                    // Only the first section is compared, so SectionArray must hold at least one
                    // entry.
                    var sectionData = localDataStore.GetDataStore<DtaObSokiItems>().ObSokiItems.SectionArray[0];
                    var routeInfo = _entity.RouteInformationAreaInfo[0];
                    foreach (var facility in GetFacilityInfoList(routeInfo))
                    {
                        // A null facility, or one whose KikakuCode is null, keeps its current
                        // IsSelected value.
                        if (facility is not null && facility.Waku1?.KikakuCode is not null)
                        {
                            // A Waku1 is selected only when both its type and its KikakuCode match
                            // the stored section. For example, a matching SetsubiSbt with a
                            // different KkCode clears the selection.
                            if (facility.Waku1.seShubetu == sectionData.StrainInfo.SetsubiSbt)
                            {
                                if (facility.Waku1.KikakuCode == sectionData.StrainInfo.KkCode)
                                {
                                    facility.Waku1.IsSelected = true;
                                    SetSelectedSeatStatus(routeInfo);
                                    GetSelectedIcon(facility.Waku1);
                                }
                                else
                                {
                                    facility.Waku1.IsSelected = false;
                                }
                            }
                            else
                            {
                                facility.Waku1.IsSelected = false;
                            }
                        }
                    }
                }
                // This check and the one above test opposite TransitionParent values, so only one
                // of the two selection paths runs.
                if (localDataStore.GetDataStore<DtaScrStt>().TransitionParent == "DSAJS105")
                {
                    if (localDataStore.GetDataStore<DtaSokiVacCond>().AdultCnt != 0 ||
                        localDataStore.GetDataStore<DtaSokiItems>().SectionArray[0].StrainInfo.TrainSbt == EnumProccessor.EnumToString(eTrainKbn.Limited))
                    {
                        var routeInfo = _entity.RouteInformationAreaInfo[0];
                        var facilities = GetFacilityInfoList(routeInfo).Where(item => item is not null).ToList();
                        // Auto-selection happens only when exactly one non-null facility remains
                        // and it is enabled. With two candidates, nothing is preselected.
                        if (facilities.Count == 1 && facilities[0].Waku1.WakuIsEnabled)
                        {
                            SetSelectedSeatStatus(routeInfo);
                            facilities[0].Waku1.IsSelected = true;
                            GetSelectedIcon(facilities[0].Waku1);
                        }
                    }
                }
                // RosenIsSelected decides which of the two seat buttons is visible. The total
                // amount is shown only when a route is selected.
                if (_entity.RouteInformationAreaInfo[0].RosenIsSelected)
                {
                    _entity.IsVisiableBtnDisableSeatSelection = false;
                    _entity.IsVisiableBtnSeatSelection = true;
                    ShowTotalAmount(_entity);
                }
                else
                {
                    _entity.IsVisiableBtnDisableSeatSelection = true;
                    _entity.IsVisiableBtnSeatSelection = false;
                }
                // EntScreenData is assigned only after all selection and visibility flags are set.
                EntScreenData = _entity;
                CreateRosenArea();
                InitializeCommunicationCompleted();
                PerformanceMeasurementDebugWriteLine();
            }
        }

        /// <summary>
        /// Holds two lists that are null until they are assigned.
        /// </summary>
        private struct InnerDataType {
            public List<ItemsSection> sections;
            public List<ItemsExTicket> tickets;
        }

        private async Task<bool> CheckAirplanePayment()
        {
            // The null-conditional chain passes null to IsYusoSyogai when the path, its sections
            // or the "1" train section is missing.
            if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == OneWay &&
                Functions.IsYusoSyogai(localDataStore.GetDataStore<DtaOBRslt>().Obrslt?.Paths?[0]?.Sections?.FirstOrDefault(x => x?.StrainIsHcTrain == "1")?.YusoStatus))
            {
                // If there is no section with StrainSkbt "1", no alert is shown and the method
                // returns false.
                ItemsSection? itemsSection = localDataStore.GetDataStore<DtaItems>().Sections?.FirstOrDefault(x => x?.StrainSkbt == "1");
                if (itemsSection == null)
                {
                    return false;
                }
                DateTime dateTimeOfUse = Functions.StringToDateTime(itemsSection.DateTimeOfUse);
                DateTime businessDate = Functions.StringToDateTime(Functions.GetBusinessDate(localDataStore.GetDataStore<AppSettings>()));
                // The two comparisons cover every case, so once a section is found one alert is
                // always shown and true is returned. A use date equal to the business date takes
                // this first branch.
                if (dateTimeOfUse >= businessDate)
                {
                    await Alert_YusoShogaiMode("020111");
                    return true;
                }
                if (dateTimeOfUse < businessDate)
                {
                    await Alert_YusoShogaiMode("020107");
                    return true;
                }
            }
            // This is reached when the trip is not one-way or IsYusoSyogai reports false.
            return false;
        }
    }
}
