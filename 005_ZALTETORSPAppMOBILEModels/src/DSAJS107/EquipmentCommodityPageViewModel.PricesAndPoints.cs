/*
 * Works out the figures a vehicle commodity page shows for route areas and facility sections. For
 * each route area it collects frame (Waku) entries from up to six facility slots, checks that
 * every route not marked as selected has a selected frame, and sums used and earned points over
 * selected frames. It formats fare and point text by multiplying per-person values by the adult
 * and child counts from the DtaTRList read from localDataStore on each call. It also filters a
 * section's facilities by the operation mode. Frames are read by reflection through properties
 * named Waku1 to Waku7, so a missing property or an unset frame is skipped rather than failing.
 */
using System.Collections.Generic;
using System.Linq;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107
{
    /// <summary>
    /// 車両コモディティページViewModelクラス
    /// </summary>
    public partial class EquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        /// <summary>
        /// 経路の全設備からWaku情報を取得する
        /// </summary>
        /// <param name="rosenArea"></param>
        /// <returns></returns>
        private List<RouteInformationAreaEntity.FacilityInfo.WakuInfo>? GetAllWakuInfo(RouteInformationAreaEntity rosenArea)
        {
            // The list starts empty and is returned as is, so callers get an empty list, never
            // null, when a route area has no facilities or no frames. Entries are grouped by
            // index: Waku1 of each present facility comes first, in the slot order Haza,
            // HazaTrainDesk, Roza, RozaTrainDesk, Aza, Free, then all Waku2 entries, and so on.
            var wakuInfos = new List<RouteInformationAreaEntity.FacilityInfo.WakuInfo>();

            // The range 1 to 7 builds the property names Waku1 to Waku7. An index with no matching
            // property is ignored rather than raising an error.
            for (var i = 1; i <= 7; i++)
            {
                if (rosenArea.HazaFacility != null)
                {
                    // GetProperty returns null when FacilityInfo has no property of that name. The
                    // same lookup is repeated for each facility slot.
                    var wakuProp = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}");
                    // The type pattern fails on a null value, so frames that are not set are left
                    // out of the result.
                    if (wakuProp != null && wakuProp.GetValue(rosenArea.HazaFacility) is RouteInformationAreaEntity.FacilityInfo.WakuInfo wakuInfo)
                        wakuInfos.Add(wakuInfo);
                }
                if (rosenArea.HazaTrainDeskFacility != null)
                {
                    var wakuProp = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}");
                    if (wakuProp != null && wakuProp.GetValue(rosenArea.HazaTrainDeskFacility) is RouteInformationAreaEntity.FacilityInfo.WakuInfo wakuInfo)
                        wakuInfos.Add(wakuInfo);
                }
                if (rosenArea.RozaFacility != null)
                {
                    var wakuProp = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}");
                    if (wakuProp != null && wakuProp.GetValue(rosenArea.RozaFacility) is RouteInformationAreaEntity.FacilityInfo.WakuInfo wakuInfo)
                        wakuInfos.Add(wakuInfo);
                }
                if (rosenArea.RozaTrainDeskFacility != null)
                {
                    var wakuProp = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}");
                    if (wakuProp != null && wakuProp.GetValue(rosenArea.RozaTrainDeskFacility) is RouteInformationAreaEntity.FacilityInfo.WakuInfo wakuInfo)
                        wakuInfos.Add(wakuInfo);
                }
                if (rosenArea.AzaFacility != null)
                {
                    var wakuProp = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}");
                    if (wakuProp != null && wakuProp.GetValue(rosenArea.AzaFacility) is RouteInformationAreaEntity.FacilityInfo.WakuInfo wakuInfo)
                        wakuInfos.Add(wakuInfo);
                }
                if (rosenArea.FreeFacility != null)
                {
                    var wakuProp = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}");
                    if (wakuProp != null && wakuProp.GetValue(rosenArea.FreeFacility) is RouteInformationAreaEntity.FacilityInfo.WakuInfo wakuInfo)
                        wakuInfos.Add(wakuInfo);
                }
            }

            // No copies are made: the list holds the same WakuInfo instances the facilities hold.
            return wakuInfos;
        }

        /// <summary>
        /// 経路ごとに枠が選択されているかチェックする
        /// </summary>
        /// <param name="rosenArea"></param>
        /// <returns></returns>
        private bool CheckSelected(List<RouteInformationAreaEntity> rosenArea)
        {
            // A route with RosenIsSelected set passes without any frame check. For every other
            // route, at least one frame in one of its facilities must be selected. An empty list
            // returns true.
            foreach (var rosen in rosenArea)
            {
                if (!rosen.RosenIsSelected)
                {
                    var ret = false;
                    // All six slots are added even when null, because the null-forgiving operator
                    // only silences the compiler. Null slots are skipped in the loop below.
                    var faclist = new List<RouteInformationAreaEntity.FacilityInfo>();
                    faclist.Add(rosen.HazaFacility!);
                    faclist.Add(rosen.HazaTrainDeskFacility!);
                    faclist.Add(rosen.RozaFacility!);
                    faclist.Add(rosen.RozaTrainDeskFacility!);
                    faclist.Add(rosen.AzaFacility!);
                    faclist.Add(rosen.FreeFacility!);
                    foreach (var fac in faclist)
                    {
                        if (fac != null)
                        {
                            // LatchFlag decides which selection state counts. When it is false,
                            // the numbered frames Waku1 to Waku7 are checked. When it is true,
                            // only WakuForHorizontal is checked, and a null WakuForHorizontal
                            // counts as not selected.
                            if (!rosen.LatchFlag)
                            {
                                //該当経路の編成表示分繰り返す
                                for (int i = 1; i <= 7; i++)
                                {
                                    var wakuProp = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}");
                                    if (wakuProp != null && wakuProp.GetValue(fac) is RouteInformationAreaEntity.FacilityInfo.WakuInfo waku)
                                    {
                                        if (waku.IsSelected)
                                        {
                                            ret = true;
                                            // This break leaves only the inner index loop, so the
                                            // remaining facilities of the route are still visited.
                                            // ret stays true, so the result does not change.
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (fac.WakuForHorizontal != null)
                            {
                                if (fac.WakuForHorizontal.IsSelected)
                                {
                                    ret = true;
                                    // Here the break sits directly in the facility loop, so it
                                    // stops scanning this route's facilities as soon as one
                                    // horizontal frame is selected.
                                    break;
                                }
                            }
                        }
                    }

                    // The method returns false at the first route that needs a selection and has
                    // none. Later routes are not examined.
                    if (!ret)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 選択された経路で利用するポイントを計算する
        /// </summary>
        /// <param name="rosenList"></param>
        /// <returns></returns>
        private int CalculateTotalUsePoint(List<RouteInformationAreaEntity> rosenList)
        {
            // Used points are summed over every route in the list, whatever its RosenIsSelected
            // value. Only frames with IsSelected set and a non-empty label contribute.
            var ret = 0;

            rosenList.ForEach(rosen =>
            {
                for (int i = 1; i <= 7; i++)
                {
                    if (rosen.HazaFacility != null)
                    {
                        // The same reflection pattern as GetAllWakuInfo is used here, repeated per
                        // slot, with the same slot order within each index.
                        var wakuProp = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}");
                        if (wakuProp != null && wakuProp.GetValue(rosen.HazaFacility) is RouteInformationAreaEntity.FacilityInfo.WakuInfo waku)
                        {
                            // A frame with an empty or null label adds nothing, even when it is
                            // selected.
                            if (waku != null && string.IsNullOrEmpty(waku.TextForPointsUsedLable) == false)
                            {
                                if (waku.IsSelected)
                                    ret += waku.TextForPointsUsedLable.Replace("pt利用", string.Empty).Replace(",", string.Empty).ToInt();
                            }
                        }
                    }
                    if (rosen.HazaTrainDeskFacility != null)
                    {
                        var wakuProp = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}");
                        if (wakuProp != null && wakuProp.GetValue(rosen.HazaTrainDeskFacility) is RouteInformationAreaEntity.FacilityInfo.WakuInfo waku)
                        {
                            if (waku != null && string.IsNullOrEmpty(waku.TextForPointsUsedLable) == false)
                            {
                                if (waku.IsSelected)
                                    ret += waku.TextForPointsUsedLable.Replace("pt利用", string.Empty).Replace(",", string.Empty).ToInt();
                            }
                        }
                    }
                    if (rosen.RozaFacility != null)
                    {
                        var wakuProp = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}");
                        if (wakuProp != null && wakuProp.GetValue(rosen.RozaFacility) is RouteInformationAreaEntity.FacilityInfo.WakuInfo waku)
                        {
                            if (waku != null && string.IsNullOrEmpty(waku.TextForPointsUsedLable) == false)
                            {
                                if (waku.IsSelected)
                                    ret += waku.TextForPointsUsedLable.Replace("pt利用", string.Empty).Replace(",", string.Empty).ToInt();
                            }
                        }
                    }
                    if (rosen.RozaTrainDeskFacility != null)
                    {
                        var wakuProp = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}");
                        if (wakuProp != null && wakuProp.GetValue(rosen.RozaTrainDeskFacility) is RouteInformationAreaEntity.FacilityInfo.WakuInfo waku)
                        {
                            if (waku != null && string.IsNullOrEmpty(waku.TextForPointsUsedLable) == false)
                            {
                                if (waku.IsSelected)
                                    ret += waku.TextForPointsUsedLable.Replace("pt利用", string.Empty).Replace(",", string.Empty).ToInt();
                            }
                        }
                    }
                    if (rosen.AzaFacility != null)
                    {
                        var wakuProp = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}");
                        if (wakuProp != null && wakuProp.GetValue(rosen.AzaFacility) is RouteInformationAreaEntity.FacilityInfo.WakuInfo waku)
                        {
                            if (waku != null && string.IsNullOrEmpty(waku.TextForPointsUsedLable) == false)
                            {
                                if (waku.IsSelected)
                                    ret += waku.TextForPointsUsedLable.Replace("pt利用", string.Empty).Replace(",", string.Empty).ToInt();
                            }
                        }
                    }
                    if (rosen.FreeFacility != null)
                    {
                        var wakuProp = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}");
                        if (wakuProp != null && wakuProp.GetValue(rosen.FreeFacility) is RouteInformationAreaEntity.FacilityInfo.WakuInfo waku)
                        {
                            if (waku != null && string.IsNullOrEmpty(waku.TextForPointsUsedLable) == false)
                            {
                                if (waku.IsSelected)
                                    ret += waku.TextForPointsUsedLable.Replace("pt利用", string.Empty).Replace(",", string.Empty).ToInt();
                            }
                        }
                    }
                }
            });

            return ret;
        }

        /// <summary>
        /// 選択された経路で獲得できるポイントを計算する
        /// </summary>
        /// <param name="rosenList"></param>
        /// <returns></returns>
        private int CalculateTotalGetPoint(List<RouteInformationAreaEntity> rosenList)
        {
            // This method walks the same routes, slots and frames as CalculateTotalUsePoint. It
            // adds the numeric GetPoints of each selected frame, with no label check, so a
            // selected frame with zero GetPoints adds zero.
            var ret = 0;

            rosenList.ForEach(rosen =>
            {
                for (int i = 1; i <= 7; i++)
                {
                    if (rosen.HazaFacility != null)
                    {
                        var wakuProp = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}");
                        if (wakuProp != null && wakuProp.GetValue(rosen.HazaFacility) is RouteInformationAreaEntity.FacilityInfo.WakuInfo waku)
                        {
                            if (waku != null)
                            {
                                if (waku.IsSelected)
                                    ret += waku.GetPoints;
                            }
                        }
                    }
                    if (rosen.HazaTrainDeskFacility != null)
                    {
                        var wakuProp = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}");
                        if (wakuProp != null && wakuProp.GetValue(rosen.HazaTrainDeskFacility) is RouteInformationAreaEntity.FacilityInfo.WakuInfo waku)
                        {
                            if (waku != null)
                            {
                                if (waku.IsSelected)
                                    ret += waku.GetPoints;
                            }
                        }
                    }
                    if (rosen.RozaFacility != null)
                    {
                        var wakuProp = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}");
                        if (wakuProp != null && wakuProp.GetValue(rosen.RozaFacility) is RouteInformationAreaEntity.FacilityInfo.WakuInfo waku)
                        {
                            if (waku != null)
                            {
                                if (waku.IsSelected)
                                    ret += waku.GetPoints;
                            }
                        }
                    }
                    if (rosen.RozaTrainDeskFacility != null)
                    {
                        var wakuProp = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}");
                        if (wakuProp != null && wakuProp.GetValue(rosen.RozaTrainDeskFacility) is RouteInformationAreaEntity.FacilityInfo.WakuInfo waku)
                        {
                            if (waku != null)
                            {
                                if (waku.IsSelected)
                                    ret += waku.GetPoints;
                            }
                        }
                    }
                    if (rosen.AzaFacility != null)
                    {
                        var wakuProp = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}");
                        if (wakuProp != null && wakuProp.GetValue(rosen.AzaFacility) is RouteInformationAreaEntity.FacilityInfo.WakuInfo waku)
                        {
                            if (waku != null)
                            {
                                if (waku.IsSelected)
                                    ret += waku.GetPoints;
                            }
                        }
                    }
                    if (rosen.FreeFacility != null)
                    {
                        var wakuProp = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}");
                        if (wakuProp != null && wakuProp.GetValue(rosen.FreeFacility) is RouteInformationAreaEntity.FacilityInfo.WakuInfo waku)
                        {
                            if (waku != null)
                            {
                                if (waku.IsSelected)
                                    ret += waku.GetPoints;
                            }
                        }
                    }
                }
            });

            return ret;
        }

        /// <summary>
        /// 料金の割引が適用された計算結果をフォーマットして返す
        /// </summary>
        /// <param name="showData"></param>
        /// <returns></returns>
        private string CalculatePrice(RyokinWaribikiDataType showData)
        {
            // The passenger counts come from DtaTRList on each call, and its Adult and Child
            // values are converted with Toint before multiplying.
            var tr = localDataStore.GetDataStore<DtaTRList>();
            var price = 0;

            // A JoryoIttai value of "1" chooses the Joryoittai rates. Any other value, including
            // null, uses AdultRyo and ChildRyo. For example, with 2 adults at 5000 and 1 child at
            // 2500, the price is 2×5000 + 1×2500 = 12500.
            if (showData.JoryoIttai == "1")
                price = showData.JoryoittaiAdult * tr.Adult.Toint() + showData.JoryoittaiChild * tr.Child.Toint();
            else
                price = showData.AdultRyo * tr.Adult.Toint() + showData.ChildRyo * tr.Child.Toint();
            // A non-zero total is formatted with thousands separators, so 12500 becomes "12,500円".
            // A zero total shows the fixed text "-円" instead.
            if (price != 0)
                return price.ToString("#,###円");
            else
                return "-円";
        }

        /// <summary>
        /// 料金の割引が適用された計算結果をフォーマットして返す
        /// </summary>
        /// <param name="showData"></param>
        /// <returns></returns>
        private string CalculatePrice(VacantSeatDataType showData)
        {
            // These are the same rules as the RyokinWaribikiDataType overload, but all rates are
            // read from StartExFacility.
            var tr = localDataStore.GetDataStore<DtaTRList>();
            var price = 0;

            // In this overload the Joryoittai rates go through Toint before use, while AdultRyo
            // and ChildRyo are multiplied directly.
            if (showData.StartExFacility.JoryoIttai == "1")
                price = showData.StartExFacility.JoryoittaiAdult.Toint() * tr.Adult.Toint() +
                        showData.StartExFacility.JoryoittaiChild.Toint() * tr.Child.Toint();
            else
                price = showData.StartExFacility.AdultRyo * tr.Adult.Toint() +
                        showData.StartExFacility.ChildRyo * tr.Child.Toint();

            if (price != 0)
                return price.ToString("#,###円");
            else
                return "-円";
        }

        /// <summary>
        /// 割引に利用するポイントの計算結果をフォーマットして返す
        /// </summary>
        /// <param name="showData"></param>
        /// <returns></returns>
        private string CalculateUsePoints(RyokinWaribikiDataType showData)
        {
            var tr = localDataStore.GetDataStore<DtaTRList>();
            var point = 0;

            // Only the PtWaribiki90 and PtWaribiki75 categories, parsed from Kiwarikbn, produce
            // point text. Every other category returns an empty string.
            switch (EnumProccessor.GetEnumType<Category>(showData.Kiwarikbn))
            {
                case Category.PtWaribiki90:
                case Category.PtWaribiki75:
                    // With UsePAdult 600, UsePChild 300, 2 adults and 1 child, the result is 2×600
                    // + 1×300 = 1500, formatted as "1,500pt利用". This is the same suffix
                    // CalculateTotalUsePoint strips off.
                    point = showData.UsePAdult * tr.Adult.Toint() + showData.UsePChild * tr.Child.Toint();
                    // A zero total gives an empty string rather than "0pt利用", so no label is
                    // shown.
                    if (point != 0)
                        return point.ToString("#,###pt利用");
                    else
                        return string.Empty;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 割引に利用するポイントの計算結果をフォーマットして返す
        /// </summary>
        /// <param name="showData"></param>
        /// <returns></returns>
        private string CalculateUsePoints(VacantSeatDataType showData)
        {
            var tr = localDataStore.GetDataStore<DtaTRList>();
            var point = 0;

            // The category is parsed from KiwariKubun, and the per-person points come from
            // StartExFacility.
            switch (EnumProccessor.GetEnumType<Category>(showData.KiwariKubun))
            {
                case Category.PtWaribiki90:
                case Category.PtWaribiki75:
                    point = (showData.StartExFacility.UsePAdult * tr.Adult.Toint() + showData.StartExFacility.UsePChild * tr.Child.Toint());
                    // Unlike the other overload, the text is wrapped in parentheses, so 1500
                    // becomes "(1,500pt利用)".
                    if (point != 0)
                        return point.ToString("(#,###pt利用)");
                    else
                        return string.Empty;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 獲得できるポイントの計算結果を返す
        /// </summary>
        /// <param name="showData"></param>
        /// <returns></returns>
        private int CalculateGetPoints(RyokinWaribikiDataType showData)
        {
            // This overload applies no category check, so it returns the scaled total for every
            // discount category. For example, GetPAdult 10 with 2 adults plus GetPChild 5 with 1
            // child gives 25.
            var tr = localDataStore.GetDataStore<DtaTRList>();
            return showData.GetPAdult * tr.Adult.Toint() + showData.GetPChild * tr.Child.Toint();
        }

        /// <summary>
        /// 獲得できるポイントの計算結果を返す
        /// </summary>
        /// <param name="showData"></param>
        /// <returns></returns>
        private int CalculateGetPoints(VacantSeatDataType showData)
        {
            var tr = localDataStore.GetDataStore<DtaTRList>();

            // Earned points are counted only for PtWaribiki90 and PtWaribiki75. Any other category
            // gives 0.
            switch (EnumProccessor.GetEnumType<Category>(showData.KiwariKubun))
            {
                case Category.PtWaribiki90:
                case Category.PtWaribiki75:
                    return showData.StartExFacility.GetPAdult * tr.Adult.Toint() + showData.StartExFacility.GetPChild * tr.Child.Toint();
                default:
                    return 0;
            }
        }

        /// <summary>
        /// 運用モードに応じて対象外の設備情報を除外する
        /// </summary>
        /// <param name="section"></param>
        private ItemsSection GetFacilityInfomation(ItemsSection section)
        {
            // The operation mode is compared as a string code. useFreePoint comes from
            // JudgeUseFreePoint and decides whether the free-point rules below replace the
            // per-mode rules for modes "5" and "8".
            var operationMode = localDataStore.GetDataStore<DtaScrStt>().OperationMode;
            bool useFreePoint = JudgeUseFreePoint();

            var facilityList = new List<ItemsFacility>();
            // A section whose StrainSkbt equals the string form of eStrainIsHcTrain.None is
            // returned unchanged, with its facilities left unfiltered.
            if (section.StrainSkbt == EnumProccessor.EnumToString(eStrainIsHcTrain.None))
                return section;
            // Facilities are filtered in order into a new list. The section's original array is
            // replaced only at the end.
            foreach (ItemsFacility facility in section.Facilities)
            {
                // Only FREE_KUBUN facilities, or non-smoking facilities whose Incidental is not
                // SilenceCar, are considered at all. Every other facility is dropped in all modes.
                if (facility.SeShubetu == FREE_KUBUN || (facility.Kinkitu == NonSmoke && facility.Incidental != SilenceCar))
                {
                    string facilityKind = facility.SeShubetu;

                    // In modes "5" and "8" with free points in use, only Roza, Haza and Aza
                    // facilities are kept. Free and any other kinds are dropped.
                    if ((operationMode == "5" || operationMode == "8") && useFreePoint)
                    {
                        switch (facilityKind)
                        {
                            case ROZA_KUBUN:
                                // Here continue skips to the next facility in the foreach loop,
                                // not just out of the switch.
                                if (facility.Incidental != null)    // 付帯設備の内容が存在する場合は除外
                                    continue;
                                facilityList.Add(facility);
                                break;

                            case HAZA_KUBUN:
                            case AZA_KUBUN:
                                facilityList.Add(facility);
                                break;
                        }
                    }
                    else
                    {
                        // Without free points, modes "1", "3", "5" and "8" keep every facility
                        // that passed the first filter. Any mode value not listed keeps none.
                        switch (operationMode)
                        {
                            case "1":
                            case "3":
                            case "5":
                            case "8":
                                facilityList.Add(facility);
                                break;

                            case "2":
                                // Mode "2" keeps the Roza, Haza and Aza kinds and drops the Free
                                // kind.
                                if (facilityKind == ROZA_KUBUN || facilityKind == HAZA_KUBUN || facilityKind == AZA_KUBUN)
                                    facilityList.Add(facility);
                                break;

                            case "4":
                                // Mode "4" applies the same kind rules as the free-point case:
                                // Roza is kept only without Incidental, Haza and Aza are kept, and
                                // other kinds are dropped.
                                switch (facilityKind)
                                {
                                    case ROZA_KUBUN:
                                        if (facility.Incidental != null)    // 付帯設備の内容が存在する場合は除外
                                            continue;
                                        facilityList.Add(facility);
                                        break;

                                    case HAZA_KUBUN:
                                    case AZA_KUBUN:
                                        facilityList.Add(facility);
                                        break;

                                    default:
                                        break;
                                }
                                break;
                        }
                    }
                }
            }

            // An empty result is stored as null rather than as an empty array. The passed section
            // is changed in place, and that same instance is returned.
            section.Facilities = facilityList.Count() == 0 ? null : facilityList.ToArray();
            return section;
        }
    }
}
