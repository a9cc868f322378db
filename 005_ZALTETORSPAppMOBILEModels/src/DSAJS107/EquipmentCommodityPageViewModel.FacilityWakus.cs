/*
 * Builds the list of WakuInfo entries shown for one facility from RyokinWaribikiDataType fare
 * rows, and checks what is selected across the route's facilities.
 * CreateFacilityWakuAreaDataNotLatch groups the rows. For each group it either builds a disabled
 * entry itself or passes one row to CreateFacilityWakuArea or CreateFacilityWakuAreaOfficeSeat,
 * chosen by isIncidental. Both builders set the icon, enabled state, fee text and points from that
 * row, reading DtaScrStt from localDataStore. CheckSelectWakuInfoIsAllFreeSheet scans
 * EntScreenData.RouteInformationAreaInfo for a selected frame whose seShubetu is not Rzyoyaku.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Service;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using static ZALTETOR.SPApp.MOBILE.Models.DSAJS107.RouteInformationAreaEntity;
using static ZALTETOR.SPApp.MOBILE.Models.DSAJS107.RouteInformationAreaEntity.FacilityInfo;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;

using static ZALTETOR.SPApp.MOBILE.Models.DSAJS107.EquipmentCommodityPageEntity;
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107
{
    /// <summary>
    /// 設客選択画面のビューモデルです。
    /// </summary>
    public partial class EquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        /// <summary>
        /// Returns one placeholder entry when there are no groups. Otherwise it adds one entry per
        /// group, except the free category, which adds one entry per row. The distinct values come
        /// from RyoKiwariKbn, while rows are matched to them through Kiwarikbn.
        /// </summary>
        private List<RouteInformationAreaEntity.FacilityInfo.WakuInfo> CreateFacilityWakuAreaDataNotLatch(
        List<RyokinWaribikiDataType> kiwariDataList, eFacilityType facType, FacilityInfo facilityInfo, bool isIncidental = false)
        {
            List<RouteInformationAreaEntity.FacilityInfo.WakuInfo> wakuInfos = new List<RouteInformationAreaEntity.FacilityInfo.WakuInfo>();
            WakuInfo wakuInfo;
            // Distinct keeps the order in which values first appear, so the values [A, B, A] are
            // visited as A then B, and entries are added in that order.
            var nowKiwariList = kiwariDataList.Select(item => item.RyoKiwariKbn).Distinct().ToList();
            string reservationKbn = localDataStore.GetDataStore<DtaScrStt>().ReservationKbn;
            // With an empty input list, the single entry is named after facType itself rather than
            // after any row, and it carries the not_set icon in its inactive form.
            if (nowKiwariList == null || nowKiwariList.Count() == 0)
            {
                wakuInfo = new WakuInfo(facType.EnumToString(),
                                facilityInfo.RosenNo);
                wakuInfo.SeatsVctIcon = "not_set.png";
                InactiveIcon(wakuInfo);
                wakuInfo.GcSkbtComment = facilityInfo.SeShubetuComment;
                wakuInfos.Add(wakuInfo);

                return wakuInfos;
            }

            // Each pass adds at least one entry. Only the free branch can add more than one.
            foreach (var kiwariKubun in nowKiwariList)
            {
                // The first branch takes a non-free group with no row whose VacantSeatStat differs
                // from ng. For example, rows with statuses ng, ng give a count of 0. Rzyoyaku
                // facilities never take this branch and fall to the last branch.
                if (kiwariKubun != Category.free.EnumToString() &&
                     kiwariDataList.Count(item => item.Kiwarikbn == kiwariKubun && item.VacantSeatStat != eSeatsVctType.ng.EnumToString()) == 0 &&
                     facType != eFacilityType.Rzyoyaku)
                {
                    // The display short name comes from the local Kiwaridisp row with Kikakucd
                    // "999"; if that row is absent, the row's own short name is used.
                    Kiwaridisp kikaku999kiwariInfo = localDataBase.GetDataTable<Kiwaridisp>().Where(item => item.Kiwarikbn == kiwariKubun && item.Kikakucd == "999").FirstOrDefault();
                    // The first row of the group supplies the names and codes. This branch never
                    // calls the builders, so no points are computed for this entry.
                    var data = kiwariDataList.Where(item => item.Kiwarikbn == kiwariKubun).FirstOrDefault();
                    wakuInfo = new WakuInfo(
                            data.SeSyubetu1,
                            data.RosenNoB
                         );
                    // The short name from the matching Kiwaridisp row is used first. The row's own
                    // Kiwaridispshortname is used when no such Kiwaridisp row exists or its value
                    // is null.
                    wakuInfo.ShortNameForPercent = kikaku999kiwariInfo?.Kiwaridispshortname ?? data.Kiwaridispshortname;
                    wakuInfo.KiwakiKbn = data.Kiwarikbn;

                    // A non-null OtokyuSyoKbn is converted with ToInt and cast to eRyowari. A null
                    // value gives eRyowari.no.
                    wakuInfo.OtoKyuKbn = data.OtokyuSyoKbn != null ? (eRyowari)data.OtokyuSyoKbn.ToInt() : eRyowari.no;
                    wakuInfo.KikakuCode = data.Kikakucd;

                    // The icon is forced to the ng icon whatever the rows say, and InactiveIcon is
                    // applied to that entry.
                    wakuInfo.SeatsVctIcon = GetSeatIconName(eSeatsVctType.ng.EnumToString());
                    InactiveIcon(wakuInfo);
                    wakuInfo.GcSkbtComment = facilityInfo.SeShubetuComment;

                    // The "-円" fee text is set only when OperationMode is not "4" and
                    // JudgeUseFreePoint returns false. In every other case TextForFeeLable is not
                    // assigned here.
                    if (localDataStore.GetDataStore<DtaScrStt>().OperationMode != "4" && !JudgeUseFreePoint())
                    {
                        wakuInfo.TextForFeeLable = "-円";
                    }
                    wakuInfos.Add(wakuInfo);
                }
                else if (kiwariKubun == Category.free.EnumToString())
                {
                    // In the free category, every row becomes its own entry, ordered by
                    // Waribikiritsugaku from highest to lowest. For example, values 10, 30 and 20
                    // give entries in the order 30, 20, 10.
                    foreach (var item in kiwariDataList.Where(item => item.Kiwarikbn == kiwariKubun).OrderByDescending(item => item.Waribikiritsugaku))
                    {
                        // isIncidental chooses the builder. The OfficeSeat variant differs only in
                        // also setting TrainDeskComment for facilities other than Rzyoyaku.
                        if (isIncidental)
                        {
                            wakuInfo = CreateFacilityWakuAreaOfficeSeat(item, kiwariDataList, facType, reservationKbn, facilityInfo);
                            wakuInfos.Add(wakuInfo);
                        }
                        else
                        {
                            wakuInfo = CreateFacilityWakuArea(item, kiwariDataList, facType, reservationKbn, facilityInfo);
                            wakuInfos.Add(wakuInfo);
                        }
                    }
                }
                else
                {
                    // Any other group is shown by one row: the non-ng row with the highest
                    // Waribikiritsugaku. For rates 5 and 15 on non-ng rows, the 15 row is used.
                    var data = kiwariDataList.Where(item => item.Kiwarikbn == kiwariKubun && item.VacantSeatStat != eSeatsVctType.ng.EnumToString()).OrderByDescending(item => item.Waribikiritsugaku).FirstOrDefault();
                    if (isIncidental)
                    {
                        wakuInfo = CreateFacilityWakuAreaOfficeSeat(data, kiwariDataList, facType, reservationKbn, facilityInfo);
                        wakuInfos.Add(wakuInfo);
                    }
                    else
                    {
                        wakuInfo = CreateFacilityWakuArea(data, kiwariDataList, facType, reservationKbn, facilityInfo);
                        wakuInfos.Add(wakuInfo);
                    }
                }
            }
            return wakuInfos;
        }

        /// <summary>
        /// Builds one entry from showData. The icon comes from one of three cases in order: the
        /// Rzyoyaku facility type, the Okaeri reservation kinds, or the row's own vacancy status.
        /// The fee text and points are then derived from the same row.
        /// </summary>
        private WakuInfo CreateFacilityWakuArea(RyokinWaribikiDataType showData, List<RyokinWaribikiDataType> kiwariDataList, eFacilityType facType, string reservationKbn, FacilityInfo facilityInfo)
        {
            WakuInfo wakuInfo = new WakuInfo
          (
              showData.SeSyubetu1,
              showData.RosenNoB
           );
            wakuInfo.ShortNameForPercent = showData.Kiwaridispshortname;
            wakuInfo.KiwakiKbn = showData.Kiwarikbn;
            wakuInfo.OtoKyuKbn = showData.OtokyuSyoKbn != null ? (eRyowari)showData.OtokyuSyoKbn.ToInt() : eRyowari.no;
            wakuInfo.KikakuCode = showData.Kikakucd;
            if (facType == eFacilityType.Rzyoyaku)
            {

                // For Rzyoyaku, the whole kiwariDataList is checked, not only showData's group. If
                // no row has the vc status, the entry is enabled with japanese_ari_green. A single
                // vc row anywhere makes it not_set and inactive.
                if (kiwariDataList.Where(item => item.VacantSeatStat == eSeatsVctType.vc.EnumToString()).Count() == 0)
                {
                    wakuInfo.SeatsVctIcon = "japanese_ari_green.png";
                    wakuInfo.WakuIsEnabled = true;
                }
                else
                {
                    wakuInfo.SeatsVctIcon = "not_set.png";
                    InactiveIcon(wakuInfo);
                }
            }
            else if (reservationKbn == eReservationKbn.OkaeriShinkansen.EnumToString() || reservationKbn == eReservationKbn.OkaeriEnkin.EnumToString())
            {
                wakuInfo.SeatsVctIcon = "japanese_choice_green.png";
                wakuInfo.WakuIsEnabled = true;
            }
            else
            {
                wakuInfo.SeatsVctIcon = GetSeatIconName(showData.VacantSeatStat);
                // The entry is enabled before the icon check, so InactiveIcon, when it runs, is
                // applied last to the close_white and not_set cases.
                wakuInfo.WakuIsEnabled = true;
                if (wakuInfo.SeatsVctIcon == "close_white.png" || wakuInfo.SeatsVctIcon == "not_set.png")
                {
                    InactiveIcon(wakuInfo);
                }
            }

            wakuInfo.GcSkbtComment = facilityInfo.SeShubetuComment;

            // The fee text uses the same mode rule as the disabled entry. A close_white icon shows
            // "-円". Any other icon shows the price from CalculatePrice.
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode != "4" && !JudgeUseFreePoint())
            {
                if (wakuInfo.SeatsVctIcon == "close_white.png")
                {
                    wakuInfo.TextForFeeLable = "-円";
                }
                else
                {
                    wakuInfo.TextForFeeLable = CalculatePrice(showData);
                }
            }
            // Points used and points earned are set in every mode, including OperationMode "4" and
            // when free points apply.
            wakuInfo.TextForPointsUsedLable = CalculateUsePoints(showData);
            wakuInfo.GetPoints = CalculateGetPoints(showData);
            return wakuInfo;
        }

        /// <summary>
        /// Follows the same steps as CreateFacilityWakuArea, including the same icon cases, fee
        /// rule and points. The only addition is TrainDeskComment for facilities other than
        /// Rzyoyaku.
        /// </summary>
        private WakuInfo CreateFacilityWakuAreaOfficeSeat(RyokinWaribikiDataType showData, List<RyokinWaribikiDataType> kiwariDataList, eFacilityType facType, string reservationKbn, FacilityInfo facilityInfo)
        {
            WakuInfo wakuInfo = new WakuInfo
          (
              showData.SeSyubetu1,
              showData.RosenNoB
           );
            wakuInfo.ShortNameForPercent = showData.Kiwaridispshortname;
            wakuInfo.KiwakiKbn = showData.Kiwarikbn;
            wakuInfo.OtoKyuKbn = showData.OtokyuSyoKbn != null ? (eRyowari)showData.OtokyuSyoKbn.ToInt() : eRyowari.no;
            wakuInfo.KikakuCode = showData.Kikakucd;
            if (facType == eFacilityType.Rzyoyaku)
            {

                if (kiwariDataList.Where(item => item.VacantSeatStat == eSeatsVctType.vc.EnumToString()).Count() == 0)
                {
                    wakuInfo.SeatsVctIcon = "japanese_ari_green.png";
                    wakuInfo.WakuIsEnabled = true;
                }
                else
                {
                    wakuInfo.SeatsVctIcon = "not_set.png";
                    InactiveIcon(wakuInfo);
                }
            }
            else
            {
                // TrainDeskComment is set before the reservation check, so both the Okaeri path
                // and the vacancy path carry it.
                wakuInfo.TrainDeskComment = TrainDesk;
                if (reservationKbn == eReservationKbn.OkaeriShinkansen.EnumToString() || reservationKbn == eReservationKbn.OkaeriEnkin.EnumToString())
                {
                    wakuInfo.SeatsVctIcon = "japanese_choice_green.png";
                    wakuInfo.WakuIsEnabled = true;
                }
                else
                {
                    wakuInfo.SeatsVctIcon = GetSeatIconName(showData.VacantSeatStat);
                    wakuInfo.WakuIsEnabled = true;
                    if (wakuInfo.SeatsVctIcon == "close_white.png" || wakuInfo.SeatsVctIcon == "not_set.png")
                    {
                        InactiveIcon(wakuInfo);
                    }
                }
            }
            
            wakuInfo.GcSkbtComment = facilityInfo.SeShubetuComment;

            // The fee and points rules match CreateFacilityWakuArea: "-円" for close_white,
            // otherwise CalculatePrice, and points are always computed.
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode != "4" && !JudgeUseFreePoint())
            {
                if (wakuInfo.SeatsVctIcon == "close_white.png")
                {
                    wakuInfo.TextForFeeLable = "-円";
                }
                else
                {
                    wakuInfo.TextForFeeLable = CalculatePrice(showData);
                }
            }
            wakuInfo.TextForPointsUsedLable = CalculateUsePoints(showData);
            wakuInfo.GetPoints = CalculateGetPoints(showData);
            return wakuInfo;
        }

        /// <summary>
        /// Returns false at the first selected frame whose seShubetu is not Rzyoyaku. It returns
        /// true when every selected frame is Rzyoyaku, when nothing is selected, or when the route
        /// list is empty. The six facility slots are checked in the same way and in a fixed order.
        /// </summary>
        private bool CheckSelectWakuInfoIsAllFreeSheet()
        {
            foreach (var item in EntScreenData.RouteInformationAreaInfo)
            {
                if (item.HazaFacility != null)
                {
                    // The properties Waku1 through Waku7 of FacilityInfo are read by name through
                    // reflection. The null-forgiving operator assumes each of the seven properties
                    // exists.
                    for (var i = 1; i <= 7; i++)
                    {
                        // When LatchFlag is set, the single WakuForHorizontal is checked on each
                        // of the seven passes instead of the numbered frames, so the loop gives
                        // the same answer as one check.
                        var checkWaku = item.LatchFlag ? item.HazaFacility?.WakuForHorizontal :
                            typeof(FacilityInfo).GetProperty($"Waku{i}")!.GetValue(item.HazaFacility) as WakuInfo;
                        if (checkWaku != null && checkWaku.IsSelected &&
                            checkWaku.seShubetu != eFacilityType.Rzyoyaku.EnumToString())
                        {
                            return false;
                        }
                    }
                }

                // The train-desk variant of the first facility slot is scanned with the same
                // seven-frame rule.
                if (item.HazaTrainDeskFacility != null)
                {
                    for (var i = 1; i <= 7; i++)
                    {
                        var checkWaku = item.LatchFlag ? item.HazaTrainDeskFacility?.WakuForHorizontal :
                            typeof(FacilityInfo).GetProperty($"Waku{i}")!.GetValue(item.HazaTrainDeskFacility) as WakuInfo;
                        if (checkWaku != null && checkWaku.IsSelected &&
                            checkWaku.seShubetu != eFacilityType.Rzyoyaku.EnumToString())
                        {
                            return false;
                        }
                    }
                }

                // The remaining slots follow the same pattern: Roza and RozaTrainDesk here, then
                // Aza and Free.
                if (item.RozaFacility != null)
                {
                    for (var i = 1; i <= 7; i++)
                    {
                        var checkWaku = item.LatchFlag ? item.RozaFacility?.WakuForHorizontal :
                            typeof(FacilityInfo).GetProperty($"Waku{i}")!.GetValue(item.RozaFacility) as WakuInfo;
                        if (checkWaku != null && checkWaku.IsSelected &&
                            checkWaku.seShubetu != eFacilityType.Rzyoyaku.EnumToString())
                        {
                            return false;
                        }
                    }
                }

                if (item.RozaTrainDeskFacility != null)
                {
                    for (var i = 1; i <= 7; i++)
                    {
                        var checkWaku = item.LatchFlag ? item.RozaTrainDeskFacility?.WakuForHorizontal :
                            typeof(FacilityInfo).GetProperty($"Waku{i}")!.GetValue(item.RozaTrainDeskFacility) as WakuInfo;
                        if (checkWaku != null && checkWaku.IsSelected &&
                            checkWaku.seShubetu != eFacilityType.Rzyoyaku.EnumToString())
                        {
                            return false;
                        }
                    }
                }

                if (item.AzaFacility != null)
                {
                    for (var i = 1; i <= 7; i++)
                    {
                        var checkWaku = item.LatchFlag ? item.AzaFacility?.WakuForHorizontal :
                            typeof(FacilityInfo).GetProperty($"Waku{i}")!.GetValue(item.AzaFacility) as WakuInfo;
                        if (checkWaku != null && checkWaku.IsSelected &&
                            checkWaku.seShubetu != eFacilityType.Rzyoyaku.EnumToString())
                        {
                            return false;
                        }
                    }
                }

                if (item.FreeFacility != null)
                {
                    for (var i = 1; i <= 7; i++)
                    {
                        var checkWaku = item.LatchFlag ? item.FreeFacility?.WakuForHorizontal :
                            typeof(FacilityInfo).GetProperty($"Waku{i}")!.GetValue(item.FreeFacility) as WakuInfo;
                        if (checkWaku != null && checkWaku.IsSelected &&
                            checkWaku.seShubetu != eFacilityType.Rzyoyaku.EnumToString())
                        {
                            return false;
                        }
                    }
                }
            }
            // This point is reached only after every route item and every non-null slot has been
            // scanned without finding a match.
            return true;
        }
    }
}
