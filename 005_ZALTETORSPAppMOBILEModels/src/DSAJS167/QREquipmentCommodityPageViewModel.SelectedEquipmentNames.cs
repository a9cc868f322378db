/*
 * Works out which seat facility is selected on a QR route, plus the discount short name that goes
 * with it, and turns a facility code into display text. GetSelectedEquipmentType and
 * GetSelectedShortNameForPercent search the facility groups in the same fixed order: Haza,
 * HazaTrainDesk, Roza, RozaTrainDesk, Aza, Free. The first selected waku they find decides the
 * result. The code and TRAINDESK flag from the first method feed EquipmentTypeToIrohaString.
 * EquipmentTypeToNameString also takes the discount short name and puts it in front of the label.
 * When LatchFlag is set, every group is read through its single WakuForHorizontal slot instead of
 * the numbered Waku properties.
 */
using System.Linq;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.DB;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167
{
    public partial class QREquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        /// <summary>
        /// 選択されている設備種別と、TRAINDESKかどうかを取得する。
        /// </summary>
        private (string equipmentType, bool isOfficeSeat) GetSelectedEquipmentType(QRRouteInformationAreaEntity aRouteInfo)
        {
            // Stays empty if no group has a selected waku, so the method returns ("", false),
            // which both label methods map back to an empty string.
            string type = string.Empty;
            bool done = false;

            // The group order sets priority: a selected Haza waku wins over any selection in the
            // later groups, and a group that is null is skipped.
            if (aRouteInfo.HazaFacility != null)
            {
                // With LatchFlag set, each pass reads the same WakuForHorizontal, so the loop
                // gives the same result as checking it once. Otherwise reflection reads Waku1
                // through Waku{MAX_WAKU}, so FacilityInfo must expose a property with each of
                // those names.
                for (int waku = 1; waku <= MAX_WAKU; waku++)
                {
                    var wakuInfo = aRouteInfo.LatchFlag
                            ? aRouteInfo.HazaFacility.WakuForHorizontal
                            : typeof(QRRouteInformationAreaEntity.FacilityInfo)
                                .GetProperty($"Waku{waku}")
                                .GetValue(aRouteInfo.HazaFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;

                    // The lowest-numbered selected waku wins; any later selected waku in the same
                    // group is ignored.
                    if (wakuInfo != null && wakuInfo.IsSelected)
                    {
                        type = wakuInfo.seShubetu;
                        done = true;
                        break;
                    }
                }
            }

            if (done)
            {
                // Non-TrainDesk groups report false, so the label methods add no TRAINDESK suffix.
                return (type, false);
            }

            // Reached only when nothing in the Haza group was selected; a hit here returns true
            // for the TRAINDESK flag.
            if (aRouteInfo.HazaTrainDeskFacility != null)
            {
                for (int waku = 1; waku <= MAX_WAKU; waku++)
                {
                    var wakuInfo = aRouteInfo.LatchFlag
                            ? aRouteInfo.HazaTrainDeskFacility.WakuForHorizontal
                            : typeof(QRRouteInformationAreaEntity.FacilityInfo)
                                .GetProperty($"Waku{waku}")
                                .GetValue(aRouteInfo.HazaTrainDeskFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;

                    if (wakuInfo != null && wakuInfo.IsSelected)
                    {
                        type = wakuInfo.seShubetu;
                        done = true;
                        break;
                    }
                }
            }

            if (done)
            {
                return (type, true);
            }

            // Roza is searched only after both Haza groups found no selection.
            if (aRouteInfo.RozaFacility != null)
            {
                for (int waku = 1; waku <= MAX_WAKU; waku++)
                {
                    var wakuInfo = aRouteInfo.LatchFlag
                            ? aRouteInfo.RozaFacility.WakuForHorizontal
                            : typeof(QRRouteInformationAreaEntity.FacilityInfo)
                                .GetProperty($"Waku{waku}")
                                .GetValue(aRouteInfo.RozaFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;

                    if (wakuInfo != null && wakuInfo.IsSelected)
                    {
                        type = wakuInfo.seShubetu;
                        done = true;
                        break;
                    }
                }
            }

            if (done)
            {
                return (type, false);
            }

            // A hit in this TrainDesk group also returns true, the same as HazaTrainDesk.
            if (aRouteInfo.RozaTrainDeskFacility != null)
            {
                for (int waku = 1; waku <= MAX_WAKU; waku++)
                {
                    var wakuInfo = aRouteInfo.LatchFlag
                            ? aRouteInfo.RozaTrainDeskFacility.WakuForHorizontal
                            : typeof(QRRouteInformationAreaEntity.FacilityInfo)
                                .GetProperty($"Waku{waku}")
                                .GetValue(aRouteInfo.RozaTrainDeskFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;

                    if (wakuInfo != null && wakuInfo.IsSelected)
                    {
                        type = wakuInfo.seShubetu;
                        done = true;
                        break;
                    }
                }
            }

            if (done)
            {
                return (type, true);
            }

            // The flag is false for the Aza group; EquipmentTypeToIrohaString ignores it for code
            // "7" anyway.
            if (aRouteInfo.AzaFacility != null)
            {
                for (int waku = 1; waku <= MAX_WAKU; waku++)
                {
                    var wakuInfo = aRouteInfo.LatchFlag
                            ? aRouteInfo.AzaFacility.WakuForHorizontal
                            : typeof(QRRouteInformationAreaEntity.FacilityInfo)
                                .GetProperty($"Waku{waku}")
                                .GetValue(aRouteInfo.AzaFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;

                    if (wakuInfo != null && wakuInfo.IsSelected)
                    {
                        type = wakuInfo.seShubetu;
                        done = true;
                        break;
                    }
                }
            }

            if (done)
            {
                return (type, false);
            }

            // The Free group is last and sets no done flag, because the final return already gives
            // its type with false.
            if (aRouteInfo.FreeFacility != null)
            {
                for (int waku = 1; waku <= MAX_WAKU; waku++)
                {
                    var wakuInfo = aRouteInfo.LatchFlag
                            ? aRouteInfo.FreeFacility.WakuForHorizontal
                            : typeof(QRRouteInformationAreaEntity.FacilityInfo)
                                .GetProperty($"Waku{waku}")
                                .GetValue(aRouteInfo.FreeFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;

                    if (wakuInfo != null && wakuInfo.IsSelected)
                    {
                        type = wakuInfo.seShubetu;
                        break;
                    }
                }
            }

            // Returns ("", false) when every group is null or none has a selected waku.
            return (type, false);
        }

        /// <summary>
        /// 設備種別IrohaStringを取得する。
        /// </summary>
        private string EquipmentTypeToIrohaString(string aTarget, bool isOfficeSeat)
        {
            // An empty code returns empty. A null code fails this test, matches no case and is
            // returned as null.
            if (aTarget == string.Empty)
            {
                return string.Empty;
            }
            // Example: ("3", true) gives "ハザ(TRAINDESK)" and ("3", false) gives "ハザ".
            switch (aTarget)
            {
                case "1":
                    // isOfficeSeat only affects codes "1" and "3"; codes "7" and "9" get the same
                    // label either way.
                    aTarget = isOfficeSeat ? "ロザ(TRAINDESK)" : "ロザ";
                    break;
                case "3":
                    aTarget = isOfficeSeat ? "ハザ(TRAINDESK)" : "ハザ";
                    break;
                case "7":
                    aTarget = "Aザ";
                    break;
                case "9":
                    aTarget = "自由席";
                    break;
            }

            // A code with no case is returned unchanged, so "5" comes back as "5".
            return aTarget;
        }

        /// <summary>
        /// 設備種別名を取得する。
        /// </summary>
        private string EquipmentTypeToNameString(string aTarget, string aShortNameForPercent, bool isOfficeSeat)
        {
            // Returns early so an empty code never gets the short-name prefix and separator.
            if (aTarget == string.Empty)
            {
                return string.Empty;
            }
            // Uses the same codes as EquipmentTypeToIrohaString, but with full names instead of
            // short labels.
            switch (aTarget)
            {
                case "1":
                    aTarget = isOfficeSeat ? "グリーン(TRAINDESK)" : "グリーン";
                    break;
                case "3":
                    aTarget = isOfficeSeat ? "指定席(TRAINDESK)" : "指定席";
                    break;
                case "7":
                    aTarget = "グランクラス";
                    break;
                case "9":
                    aTarget = "自由席";
                    break;
            }
            // Example: ("1", "S", true) gives "S・グリーン(TRAINDESK)", and an unmatched "5" gives
            // "S・5". A null short name is concatenated as empty, giving "・グリーン".
            return aShortNameForPercent + "・" + aTarget;
        }

        /// <summary>
        /// 割引種別名を取得する。
        /// </summary>
        private string GetSelectedShortNameForPercent(QRRouteInformationAreaEntity aRouteInfo)
        {
            // Stays empty when no group has a selected waku.
            string discountName = string.Empty;
            bool isEnd = false;

            // Searches the groups in the same order as GetSelectedEquipmentType, so the discount
            // name comes from the same group as the reported equipment type.
            if (aRouteInfo.HazaFacility != null)
            {
                // 横の場合はSelected取らないと正しい割引にならないため
                if (aRouteInfo.LatchFlag)
                {
                    var selectedWakuForHorizontal = aRouteInfo.HazaFacility.WakuForHorizontal;
                    if (selectedWakuForHorizontal != null && selectedWakuForHorizontal.IsSelected)
                    {
                        // In latched mode the discount is read from _entity, not from aRouteInfo.
                        // It takes the first area entry that has Discounts, then the first
                        // discount in it with CheckFlag set. If none is found, checkedDiscount is
                        // null.
                        var checkedDiscount = _entity.RouteInformationAreaInfo
                            .Where(x => x.Discounts != null).FirstOrDefault()
                            ?.Discounts?.ViewDisCountBindingContext
                            ?.Where(x => x.CheckFlag).FirstOrDefault();
                        // Looks up the checked discount's KikakuCode in the local Kiwaridisp table
                        // and takes the first matching short name. If there is no match, the
                        // result is null.
                        discountName = (from table in localDataBase.GetDataTable<Kiwaridisp>()
                                   where table.Kikakucd == checkedDiscount?.KikakuCode
                                   select table.Kiwaridispshortname into y
                                   select y).FirstOrDefault();
                        // Ends the search even when the lookup gave null, so later groups are not
                        // tried. If WakuForHorizontal is not selected, the search moves on to the
                        // next group.
                        isEnd = true;
                    }
                }
                else
                {
                    // In non-latched mode each numbered waku carries its own ShortNameForPercent,
                    // so no database lookup is needed.
                    for (int waku = 1; waku <= MAX_WAKU; waku++)
                    {
                        var property = typeof(QRRouteInformationAreaEntity.FacilityInfo)
                            .GetProperty($"Waku{waku}");
                        var wakuInfo = property.GetValue(aRouteInfo.HazaFacility)
                            as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;

                        if (wakuInfo != null && wakuInfo.IsSelected)
                        {
                            // Takes the name from the lowest-numbered selected waku in this group.
                            discountName = wakuInfo.ShortNameForPercent;
                            isEnd = true;
                            break;
                        }
                    }
                }    
            }

            // Returns the Haza result, even a null one from the latched lookup, before any other
            // group is read.
            if (isEnd)
            {
                return discountName;
            }

            // The HazaTrainDesk branch runs the same latched lookup and numbered-waku scan as the
            // Haza branch.
            if (aRouteInfo.HazaTrainDeskFacility != null)
            {
                // 横の場合はSelected取らないと正しい割引にならないため
                if (aRouteInfo.LatchFlag)
                {
                    var selectedWakuForHorizontal = aRouteInfo.HazaTrainDeskFacility.WakuForHorizontal;
                    if (selectedWakuForHorizontal != null && selectedWakuForHorizontal.IsSelected)
                    {
                        var checkedDiscount = _entity.RouteInformationAreaInfo
                            .Where(x => x.Discounts != null).FirstOrDefault()
                            ?.Discounts?.ViewDisCountBindingContext
                            ?.Where(x => x.CheckFlag).FirstOrDefault();
                        discountName = (from table in localDataBase.GetDataTable<Kiwaridisp>()
                                   where table.Kikakucd == checkedDiscount?.KikakuCode
                                   select table.Kiwaridispshortname into y
                                   select y).FirstOrDefault();
                        isEnd = true;
                    }
                }
                else
                {
                    for (int waku = 1; waku <= MAX_WAKU; waku++)
                    {
                        var property = typeof(QRRouteInformationAreaEntity.FacilityInfo)
                            .GetProperty($"Waku{waku}");
                        var wakuInfo = property.GetValue(aRouteInfo.HazaTrainDeskFacility)
                            as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;

                        if (wakuInfo != null && wakuInfo.IsSelected)
                        {
                            discountName = wakuInfo.ShortNameForPercent;
                            isEnd = true;
                            break;
                        }
                    }
                }
            }

            // Reached with isEnd set only when a HazaTrainDesk waku was selected; otherwise Roza
            // is tried next.
            if (isEnd)
            {
                return discountName;
            }

            // The Roza group uses the same two paths; in latched mode the lookup again reads from
            // _entity rather than from this facility.
            if (aRouteInfo.RozaFacility != null)
            {
                // 横の場合はSelected取らないと正しい割引にならないため
                if (aRouteInfo.LatchFlag)
                {
                    var selectedWakuForHorizontal = aRouteInfo.RozaFacility.WakuForHorizontal;
                    if (selectedWakuForHorizontal != null && selectedWakuForHorizontal.IsSelected)
                    {
                        var checkedDiscount = _entity.RouteInformationAreaInfo
                            .Where(x => x.Discounts != null).FirstOrDefault()
                            ?.Discounts?.ViewDisCountBindingContext
                            ?.Where(x => x.CheckFlag).FirstOrDefault();
                        discountName = (from table in localDataBase.GetDataTable<Kiwaridisp>()
                                   where table.Kikakucd == checkedDiscount?.KikakuCode
                                   select table.Kiwaridispshortname into y
                                   select y).FirstOrDefault();
                        isEnd = true;
                    }
                }
                else
                {
                    for (int waku = 1; waku <= MAX_WAKU; waku++)
                    {
                        var property = typeof(QRRouteInformationAreaEntity.FacilityInfo)
                            .GetProperty($"Waku{waku}");
                        var wakuInfo = property.GetValue(aRouteInfo.RozaFacility)
                            as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;

                        if (wakuInfo != null && wakuInfo.IsSelected)
                        {
                            discountName = wakuInfo.ShortNameForPercent;
                            isEnd = true;
                            break;
                        }
                    }
                }
            }

            // An unselected or null Roza group leaves discountName empty and moves on.
            if (isEnd)
            {
                return discountName;
            }

            if (aRouteInfo.RozaTrainDeskFacility != null)
            {
                // 横の場合はSelected取らないと正しい割引にならないため
                if (aRouteInfo.LatchFlag)
                {
                    var selectedWakuForHorizontal = aRouteInfo.RozaTrainDeskFacility.WakuForHorizontal;
                    if (selectedWakuForHorizontal != null && selectedWakuForHorizontal.IsSelected)
                    {
                        var checkedDiscount = _entity.RouteInformationAreaInfo
                            .Where(x => x.Discounts != null).FirstOrDefault()
                            ?.Discounts?.ViewDisCountBindingContext
                            ?.Where(x => x.CheckFlag).FirstOrDefault();
                        discountName = (from table in localDataBase.GetDataTable<Kiwaridisp>()
                                   where table.Kikakucd == checkedDiscount?.KikakuCode
                                   select table.Kiwaridispshortname into y
                                   select y).FirstOrDefault();
                        isEnd = true;
                    }
                }
                else
                {
                    for (int waku = 1; waku <= MAX_WAKU; waku++)
                    {
                        var property = typeof(QRRouteInformationAreaEntity.FacilityInfo)
                            .GetProperty($"Waku{waku}");
                        // LatchFlag is always false inside this else branch, so the conditional
                        // always reads the numbered Waku property.
                        var wakuInfo = aRouteInfo.LatchFlag
                            ? aRouteInfo.RozaTrainDeskFacility.WakuForHorizontal
                            : property.GetValue(aRouteInfo.RozaTrainDeskFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;

                        if (wakuInfo != null && wakuInfo.IsSelected)
                        {
                            discountName = wakuInfo.ShortNameForPercent;
                            isEnd = true;
                            break;
                        }
                    }
                }
            }

            // Stops here if RozaTrainDesk had a selection; otherwise the Aza group is searched.
            if (isEnd)
            {
                return discountName;
            }

            if (aRouteInfo.AzaFacility != null)
            {
                // 横の場合はSelected取らないと正しい割引にならないため
                if (aRouteInfo.LatchFlag)
                {
                    var selectedWakuForHorizontal = aRouteInfo.AzaFacility.WakuForHorizontal;
                    if (selectedWakuForHorizontal != null && selectedWakuForHorizontal.IsSelected)
                    {
                        var checkedDiscount = _entity.RouteInformationAreaInfo
                            .Where(x => x.Discounts != null).FirstOrDefault()
                            ?.Discounts?.ViewDisCountBindingContext
                            ?.Where(x => x.CheckFlag).FirstOrDefault();
                        discountName = (from table in localDataBase.GetDataTable<Kiwaridisp>()
                                   where table.Kikakucd == checkedDiscount?.KikakuCode
                                   select table.Kiwaridispshortname into y
                                   select y).FirstOrDefault();
                        isEnd = true;
                    }
                }
                else
                {
                    for (int waku = 1; waku <= MAX_WAKU; waku++)
                    {
                        var property = typeof(QRRouteInformationAreaEntity.FacilityInfo)
                            .GetProperty($"Waku{waku}");
                        // As in the RozaTrainDesk branch, the LatchFlag test here always takes the
                        // reflection path.
                        var wakuInfo = aRouteInfo.LatchFlag
                            ? aRouteInfo.AzaFacility.WakuForHorizontal
                            : property.GetValue(aRouteInfo.AzaFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;

                        if (wakuInfo != null && wakuInfo.IsSelected)
                        {
                            discountName = wakuInfo.ShortNameForPercent;
                            isEnd = true;
                            break;
                        }
                    }
                }
            }

            // Returns the Aza result if found; the Free group is searched only when every earlier
            // group gave nothing.
            if (isEnd)
            {
                return discountName;
            }

            // The Free group is last, so isEnd is not needed on either path; the final return
            // gives whatever was found.
            if (aRouteInfo.FreeFacility != null)
            {
                // 横の場合はSelected取らないと正しい割引にならないため
                if (aRouteInfo.LatchFlag)
                {
                    var selectedWakuForHorizontal = aRouteInfo.FreeFacility.WakuForHorizontal;
                    if (selectedWakuForHorizontal != null && selectedWakuForHorizontal.IsSelected)
                    {
                        var checkedDiscount = _entity.RouteInformationAreaInfo
                            .Where(x => x.Discounts != null).FirstOrDefault()
                            ?.Discounts?.ViewDisCountBindingContext
                            ?.Where(x => x.CheckFlag).FirstOrDefault();
                        discountName = (from table in localDataBase.GetDataTable<Kiwaridisp>()
                                   where table.Kikakucd == checkedDiscount?.KikakuCode
                                   select table.Kiwaridispshortname into y
                                   select y).FirstOrDefault();
                        isEnd = true;
                    }
                }
                else
                {
                    for (int waku = 1; waku <= MAX_WAKU; waku++)
                    {
                        var property = typeof(QRRouteInformationAreaEntity.FacilityInfo)
                            .GetProperty($"Waku{waku}");
                        // Inside the else branch LatchFlag is false, so the Free group's Waku{n}
                        // property is always the one read.
                        var wakuInfo = aRouteInfo.LatchFlag
                            ? aRouteInfo.FreeFacility.WakuForHorizontal
                            : property.GetValue(aRouteInfo.FreeFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;

                        if (wakuInfo != null && wakuInfo.IsSelected)
                        {
                            discountName = wakuInfo.ShortNameForPercent;
                            break;
                        }
                    }
                }
            }

            // Returns empty when every group is null or has no selected waku. It returns null only
            // when a latched lookup found no Kiwaridisp row.
            return discountName;
        }
    }
}
