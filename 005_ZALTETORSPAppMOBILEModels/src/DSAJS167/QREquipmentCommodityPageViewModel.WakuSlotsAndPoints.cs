/*
 * Collects, checks and totals the seat slots ("waku") of the six facility slots on a
 * QRRouteInformationAreaEntity. It also turns fare and point fields into totals for display.
 * Numbered slots are read by reflection from the properties Waku1 through Waku{MAX_WAKU} of
 * FacilityInfo. The route's LatchFlag decides between those numbered slots and the single
 * WakuForHorizontal slot. The icon file names "close_white.png" and "not_set.png" are what mark a
 * slot as closed or unset. Point totals are read from IsSelected slots, so they reflect whatever
 * selection ChoiceSeatLatch or the UI has made. Prices and route-level points are per-person
 * values multiplied by the Adult and Child values of the DtaTRList held in localDataStore.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Newtonsoft.Json;
using ParameterEntity = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167;

/// <summary>
/// 在宅等スペース画面上でのQR乗車券発券処理 でバインドする内容をViewから取得し、バインド対象の項目を設定
/// </summary>
public partial class QREquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
{
    /// <summary>
    /// Builds a list of usable slots from the route's six facilities, always in the order
    /// HazaFacility, HazaTrainDeskFacility, RozaFacility, RozaTrainDeskFacility, AzaFacility,
    /// FreeFacility. The result depends only on which slots exist and on their icons. IsSelected is
    /// never read here. A route with every facility null returns an empty list, not null.
    /// </summary>
    private List<QRRouteInformationAreaEntity.FacilityInfo.WakuInfo> GetSelectedWakuInfo(QRRouteInformationAreaEntity aRouteInfo)
    {
        var wakuInfoList = new List<QRRouteInformationAreaEntity.FacilityInfo.WakuInfo>();

        // With LatchFlag set, each facility contributes at most its one WakuForHorizontal. No icon
        // test is made on this branch, so a horizontal slot is added whatever its SeatsVctIcon is.
        if (aRouteInfo.LatchFlag)
        {
            if (aRouteInfo.HazaFacility?.WakuForHorizontal != null)
            {
                // Facilities whose WakuForHorizontal is null are simply skipped, so the list can
                // hold zero to six entries here.
                wakuInfoList.Add(aRouteInfo.HazaFacility.WakuForHorizontal);
            }

            if (aRouteInfo.HazaTrainDeskFacility?.WakuForHorizontal != null)
            {
                wakuInfoList.Add(aRouteInfo.HazaTrainDeskFacility.WakuForHorizontal);
            }

            if (aRouteInfo.RozaFacility?.WakuForHorizontal != null)
            {
                wakuInfoList.Add(aRouteInfo.RozaFacility.WakuForHorizontal);
            }

            if (aRouteInfo.RozaTrainDeskFacility?.WakuForHorizontal != null)
            {
                wakuInfoList.Add(aRouteInfo.RozaTrainDeskFacility.WakuForHorizontal);
            }

            if (aRouteInfo.AzaFacility?.WakuForHorizontal != null)
            {
                wakuInfoList.Add(aRouteInfo.AzaFacility.WakuForHorizontal);
            }
            if (aRouteInfo.FreeFacility?.WakuForHorizontal != null)
            {
                wakuInfoList.Add(aRouteInfo.FreeFacility.WakuForHorizontal);
            }
        }
        else
        {
            // Without LatchFlag, every numbered slot of each facility is scanned. The list is
            // facility-major: all of HazaFacility's slots 1..MAX_WAKU come first, then the next
            // facility's, and so on.
            if (aRouteInfo.HazaFacility != null)
            {
                for (int i = 1; i <= MAX_WAKU; i++)
                {
                    // GetProperty is not null-guarded here, so FacilityInfo must expose a property
                    // for every name Waku1..Waku{MAX_WAKU}. The "as" cast turns a missing slot
                    // value into null, and the null check below skips it.
                    var waku = typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(aRouteInfo.HazaFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                    if (waku != null)
                    {
                        // Both closed ("close_white.png") and unset ("not_set.png") slots are left
                        // out. For example, with MAX_WAKU 3 and icons open, closed, open, only
                        // Waku1 and Waku3 are added.
                        if (waku.SeatsVctIcon != "close_white.png" && waku.SeatsVctIcon != "not_set.png")
                        {
                            wakuInfoList.Add(waku);
                        }
                    }
                }
            }
            // The same scan repeats for each remaining facility. The order of these blocks fixes
            // the order of the returned list, which callers see when they index into it.
            if (aRouteInfo.HazaTrainDeskFacility != null)
            {
                for (int i = 1; i <= MAX_WAKU; i++)
                {
                    var waku = typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(aRouteInfo.HazaTrainDeskFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                    if (waku != null)
                    {
                        if (waku.SeatsVctIcon != "close_white.png" && waku.SeatsVctIcon != "not_set.png")
                        {
                            wakuInfoList.Add(waku);
                        }
                    }
                }
            }
            
            if (aRouteInfo.RozaFacility != null)
            {
                for (int i = 1; i <= MAX_WAKU; i++)
                {
                    var waku = typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(aRouteInfo.RozaFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                    if (waku != null)
                    {
                        if (waku.SeatsVctIcon != "close_white.png" && waku.SeatsVctIcon != "not_set.png")
                        {
                            wakuInfoList.Add(waku);
                        }
                    }
                }
            }
            if (aRouteInfo.RozaTrainDeskFacility != null)
            {
                for (int i = 1; i <= MAX_WAKU; i++)
                {
                    var waku = typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(aRouteInfo.RozaTrainDeskFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                    if (waku != null)
                    {
                        if (waku.SeatsVctIcon != "close_white.png" && waku.SeatsVctIcon != "not_set.png")
                        {
                            wakuInfoList.Add(waku);
                        }
                    }
                }
            }
            
            if (aRouteInfo.AzaFacility != null)
            {
                for (int i = 1; i <= MAX_WAKU; i++)
                {
                    var waku = typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(aRouteInfo.AzaFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                    if (waku != null)
                    {
                        if (waku.SeatsVctIcon != "close_white.png" && waku.SeatsVctIcon != "not_set.png")
                        {
                            wakuInfoList.Add(waku);
                        }
                    }
                }
            }
            
            if (aRouteInfo.FreeFacility != null)
            {
                for (int i = 1; i <= MAX_WAKU; i++)
                {
                    var waku = typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(aRouteInfo.FreeFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                    if (waku != null)
                    {
                        if (waku.SeatsVctIcon != "close_white.png" && waku.SeatsVctIcon != "not_set.png")
                        {
                            wakuInfoList.Add(waku);
                        }
                    }
                }
            }
        }

        return wakuInfoList;
    }

    /// <summary>
    /// Returns true when the facility still has a slot that is not closed, and false when it is
    /// null or every present slot is closed. The result is therefore "has an open slot", the
    /// opposite sense of the method name.
    /// </summary>
    private bool CheckFullSeat(bool latchFlg, QRRouteInformationAreaEntity.FacilityInfo? facilityInfo)
    {
        var hasOpenWaku = false;
        if (facilityInfo is null)
        {
            // A null facility counts as having no open slot, so callers get false, not an
            // exception.
            return hasOpenWaku;
        }

        if (!latchFlg)
        {
            // Unlike GetSelectedWakuInfo, only "close_white.png" counts as closed here, so a
            // "not_set.png" slot makes the result true. For example, Waku1 closed and Waku2 unset
            // gives true. The loop stops at the first such slot.
            for (int i = 1; i <= MAX_WAKU; i++)
            {
                var waku = typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}").GetValue(facilityInfo) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                if (waku != null)
                {
                    if (waku.SeatsVctIcon != "close_white.png" )
                    {
                        hasOpenWaku = true;
                        break;
                    }
                }
            }
        }
        else
        {
            // In latch mode only WakuForHorizontal is consulted. A null horizontal slot gives
            // false even if numbered slots exist.
            if (facilityInfo.WakuForHorizontal != null && facilityInfo.WakuForHorizontal.SeatsVctIcon != "close_white.png")
            {
                hasOpenWaku = true;
            }
        }

        return hasOpenWaku;
    }

    /// <summary>
    /// Auto-selects, for a latch-mode route, every facility's horizontal slot that is neither
    /// closed nor unset. Each such slot is enabled and marked IsSelected, then GetSelectedIcon is
    /// called on it. It mutates the slots in place and returns nothing, so the later point totals
    /// and CheckSelected see the new IsSelected values.
    /// </summary>
    private void ChoiceSeatLatch(QRRouteInformationAreaEntity rosenArea)
    {
        if (rosenArea.HazaFacility?.WakuForHorizontal != null)
        {
            if (rosenArea.HazaFacility.WakuForHorizontal.SeatsVctIcon != "close_white.png" && rosenArea.HazaFacility.WakuForHorizontal.SeatsVctIcon != "not_set.png")
            {
                rosenArea.HazaFacility.WakuForHorizontal.WakuIsEnabled = true;
                // WakuCommand is attached only in the HazaFacility, RozaFacility, AzaFacility and
                // FreeFacility blocks.
                rosenArea.HazaFacility.WakuForHorizontal.WakuCommand = WakuCommand;
                rosenArea.HazaFacility.WakuForHorizontal.IsSelected = true;
                // GetSelectedIcon runs after IsSelected has been set to true on the same slot.
                GetSelectedIcon(rosenArea.HazaFacility.WakuForHorizontal);
            }
        }

        // This block and the RozaTrainDeskFacility block set WakuIsEnabled and IsSelected but
        // leave the slot's WakuCommand as it was.
        if (rosenArea.HazaTrainDeskFacility?.WakuForHorizontal != null)
        {
            if (rosenArea.HazaTrainDeskFacility.WakuForHorizontal.SeatsVctIcon != "close_white.png" && rosenArea.HazaTrainDeskFacility.WakuForHorizontal.SeatsVctIcon != "not_set.png")
            {
                rosenArea.HazaTrainDeskFacility.WakuForHorizontal.WakuIsEnabled = true;
                rosenArea.HazaTrainDeskFacility.WakuForHorizontal.IsSelected = true;
                GetSelectedIcon(rosenArea.HazaTrainDeskFacility.WakuForHorizontal);
            }
        }
        if (rosenArea.RozaFacility?.WakuForHorizontal != null)
        {
            if (rosenArea.RozaFacility.WakuForHorizontal.SeatsVctIcon != "close_white.png" && rosenArea.RozaFacility.WakuForHorizontal.SeatsVctIcon != "not_set.png")
            {
                rosenArea.RozaFacility.WakuForHorizontal.WakuIsEnabled = true;
                rosenArea.RozaFacility.WakuForHorizontal.WakuCommand = WakuCommand;
                rosenArea.RozaFacility.WakuForHorizontal.IsSelected = true;
                GetSelectedIcon(rosenArea.RozaFacility.WakuForHorizontal);
            }
        }

        if (rosenArea.RozaTrainDeskFacility?.WakuForHorizontal != null)
        {
            if (rosenArea.RozaTrainDeskFacility.WakuForHorizontal.SeatsVctIcon != "close_white.png" && rosenArea.RozaTrainDeskFacility.WakuForHorizontal.SeatsVctIcon != "not_set.png")
            {
                rosenArea.RozaTrainDeskFacility.WakuForHorizontal.WakuIsEnabled = true;
                rosenArea.RozaTrainDeskFacility.WakuForHorizontal.IsSelected = true;
                GetSelectedIcon(rosenArea.RozaTrainDeskFacility.WakuForHorizontal);
            }
        }

        if (rosenArea.AzaFacility?.WakuForHorizontal != null)
        {
            if (rosenArea.AzaFacility.WakuForHorizontal.SeatsVctIcon != "close_white.png" && rosenArea.AzaFacility.WakuForHorizontal.SeatsVctIcon != "not_set.png")
            {
                rosenArea.AzaFacility.WakuForHorizontal.WakuIsEnabled = true;
                rosenArea.AzaFacility.WakuForHorizontal.WakuCommand = WakuCommand;
                rosenArea.AzaFacility.WakuForHorizontal.IsSelected = true;
                GetSelectedIcon(rosenArea.AzaFacility.WakuForHorizontal);
            }
        }
        if (rosenArea.FreeFacility?.WakuForHorizontal != null)
        {
            if (rosenArea.FreeFacility.WakuForHorizontal.SeatsVctIcon != "close_white.png" && rosenArea.FreeFacility.WakuForHorizontal.SeatsVctIcon != "not_set.png")
            {
                rosenArea.FreeFacility.WakuForHorizontal.WakuIsEnabled = true;
                rosenArea.FreeFacility.WakuForHorizontal.WakuCommand = WakuCommand;
                rosenArea.FreeFacility.WakuForHorizontal.IsSelected = true;
                GetSelectedIcon(rosenArea.FreeFacility.WakuForHorizontal);
            }
        }
    }

    /// <summary>
    /// Returns every numbered slot of every non-null facility with no icon or selection filter,
    /// ignoring LatchFlag and WakuForHorizontal. The outer loop is over slot number, so the list is
    /// slot-major. For example, with HazaFacility and RozaFacility each holding Waku1 and Waku2,
    /// the order is Haza1, Roza1, Haza2, Roza2.
    /// </summary>
    private List<QRRouteInformationAreaEntity.FacilityInfo.WakuInfo> GetAllWakuInfo(QRRouteInformationAreaEntity rosenArea)
    {
        var wakuInfoList = new List<QRRouteInformationAreaEntity.FacilityInfo.WakuInfo>();
        
        for (int i = 1; i <= MAX_WAKU; i++)
        {
            if (rosenArea.HazaFacility != null)
            {
                // The null-conditional on GetProperty means a missing WakuN property yields null
                // and is skipped rather than throwing.
                var waku = typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}")?.GetValue(rosenArea.HazaFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                if (waku != null)
                {
                    wakuInfoList.Add(waku);
                }
            }
            
            if (rosenArea.HazaTrainDeskFacility != null)
            {
                var waku = typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}")?.GetValue(rosenArea.HazaTrainDeskFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                if (waku != null)
                {
                    wakuInfoList.Add(waku);
                }
            }
            
            if (rosenArea.RozaFacility != null)
            {
                var waku = typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}")?.GetValue(rosenArea.RozaFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                if (waku != null)
                {
                    wakuInfoList.Add(waku);
                }
            }
            
            if (rosenArea.RozaTrainDeskFacility != null)
            {
                var waku = typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}")?.GetValue(rosenArea.RozaTrainDeskFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                if (waku != null)
                {
                    wakuInfoList.Add(waku);
                }
            }
            
            if (rosenArea.AzaFacility != null)
            {
                var waku = typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}")?.GetValue(rosenArea.AzaFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                if (waku != null)
                {
                    wakuInfoList.Add(waku);
                }
            }
        
            if (rosenArea.FreeFacility != null)
            {
                var waku = typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}")?.GetValue(rosenArea.FreeFacility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                if (waku != null)
                {
                    wakuInfoList.Add(waku);
                }
            }
        }

        return wakuInfoList;
    }

    /// <summary>
    /// Returns true only when each route that is not already RosenIsSelected has at least one
    /// selected slot in any of its facilities. Routes with RosenIsSelected true are not inspected.
    /// An empty list returns true. The first route without a selection returns false at once.
    /// </summary>
    private bool CheckSelected(List<QRRouteInformationAreaEntity> rosenArea)
    {
        foreach (var item in rosenArea)
        {
            if (!item.RosenIsSelected)
            {
                var selectedWaku = false;
                
                // 檢查座位是否被選中
                var facilities = new[] { item.HazaFacility, item.HazaTrainDeskFacility, item.RozaFacility, 
                        item.RozaTrainDeskFacility, item.AzaFacility, item.FreeFacility };
        
                // Null entries in the facility array are skipped, so a route with all six
                // facilities null has no selection and makes the method return false.
                foreach (var facility in facilities)
                {
                    if (facility != null)
                    {
                        // The route's LatchFlag picks what counts as a selection: any numbered
                        // slot with IsSelected in normal mode, or the horizontal slot in latch
                        // mode.
                        if (!item.LatchFlag)
                        {
                            for (int i = 1; i <= MAX_WAKU; i++)
                            {
                                var wakuInfo = typeof(QRRouteInformationAreaEntity.FacilityInfo)
                                    .GetProperty($"Waku{i}").GetValue(facility) as QRRouteInformationAreaEntity.FacilityInfo.WakuInfo;
                                if (wakuInfo?.IsSelected == true)
                                {
                                    selectedWaku = true;
                                    // This break only leaves the slot loop. The facility loop
                                    // keeps running, but selectedWaku stays true, so the outcome
                                    // is the same.
                                    break;
                                }
                            }
                        }
                        else
                        {
                            if (facility.WakuForHorizontal?.IsSelected == true)
                            {
                                selectedWaku = true;
                                // Here the break leaves the facility loop directly, because the
                                // first selected horizontal slot settles the route.
                                break;
                            }
                        }
                    }
                }
                
                if (!selectedWaku)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Sums the points shown as used on every selected numbered slot of every facility of every
    /// route. Horizontal slots are not read, so latch-mode selections add nothing here. An empty
    /// list returns 0.
    /// </summary>
    private int CalculateTotalUsePoint(List<QRRouteInformationAreaEntity> rosenList)
    {
        int ret = 0;

        rosenList.ForEach(rosen =>
        {
            for (int i = 1; i <= MAX_WAKU; i++)
            {
                if (rosen.HazaFacility != null)
                {
                    // This is a direct cast rather than "as", so a WakuN property holding a value
                    // of another type would throw InvalidCastException instead of being skipped.
                    var wakuInfo = (QRRouteInformationAreaEntity.FacilityInfo.WakuInfo?)typeof(QRRouteInformationAreaEntity.FacilityInfo)
                        .GetProperty($"Waku{i}").GetValue(rosen.HazaFacility);
                    
                    // Slots with an empty label are skipped before any parsing, as are unselected
                    // slots.
                    if (wakuInfo != null && !string.IsNullOrEmpty(wakuInfo.TextForPointsUsedLable) && wakuInfo.IsSelected)
                    {
                        // The label's "pt利用" suffix and thousands commas are stripped before
                        // conversion. For example, "1,200pt利用" becomes "1200" and adds 1200 to the
                        // total.
                        string textValue = wakuInfo.TextForPointsUsedLable.Replace("pt利用", string.Empty).Replace(",", string.Empty);
                        ret += textValue.ToInt();
                    }
                }
                
                // The same parse-and-add step repeats for each facility in turn, within the same
                // slot number.
                if (rosen.HazaTrainDeskFacility != null)
                {
                    var wakuInfo = (QRRouteInformationAreaEntity.FacilityInfo.WakuInfo?)typeof(QRRouteInformationAreaEntity.FacilityInfo)
                        .GetProperty($"Waku{i}").GetValue(rosen.HazaTrainDeskFacility);
                    
                    if (wakuInfo != null && !string.IsNullOrEmpty(wakuInfo.TextForPointsUsedLable) && wakuInfo.IsSelected)
                    {
                        string textValue = wakuInfo.TextForPointsUsedLable.Replace("pt利用", string.Empty).Replace(",", string.Empty);
                        ret += textValue.ToInt();
                    }
                }
                
                if (rosen.RozaFacility != null)
                {
                    var wakuInfo = (QRRouteInformationAreaEntity.FacilityInfo.WakuInfo?)typeof(QRRouteInformationAreaEntity.FacilityInfo)
                        .GetProperty($"Waku{i}").GetValue(rosen.RozaFacility);
                    
                    if (wakuInfo != null && !string.IsNullOrEmpty(wakuInfo.TextForPointsUsedLable) && wakuInfo.IsSelected)
                    {
                        string textValue = wakuInfo.TextForPointsUsedLable.Replace("pt利用", string.Empty).Replace(",", string.Empty);
                        ret += textValue.ToInt();
                    }
                }
                
                if (rosen.RozaTrainDeskFacility != null)
                {
                    var wakuInfo = (QRRouteInformationAreaEntity.FacilityInfo.WakuInfo?)typeof(QRRouteInformationAreaEntity.FacilityInfo)
                        .GetProperty($"Waku{i}").GetValue(rosen.RozaTrainDeskFacility);
                    
                    if (wakuInfo != null && !string.IsNullOrEmpty(wakuInfo.TextForPointsUsedLable) && wakuInfo.IsSelected)
                    {
                        string textValue = wakuInfo.TextForPointsUsedLable.Replace("pt利用", string.Empty).Replace(",", string.Empty);
                        ret += textValue.ToInt();
                    }
                }
                
                if (rosen.AzaFacility != null)
                {
                    var wakuInfo = (QRRouteInformationAreaEntity.FacilityInfo.WakuInfo?)typeof(QRRouteInformationAreaEntity.FacilityInfo)
                        .GetProperty($"Waku{i}").GetValue(rosen.AzaFacility);
                    
                    if (wakuInfo != null && !string.IsNullOrEmpty(wakuInfo.TextForPointsUsedLable) && wakuInfo.IsSelected)
                    {
                        string textValue = wakuInfo.TextForPointsUsedLable.Replace("pt利用", string.Empty).Replace(",", string.Empty);
                        ret += textValue.ToInt();
                    }
                }
                
                if (rosen.FreeFacility != null)
                {
                    var wakuInfo = (QRRouteInformationAreaEntity.FacilityInfo.WakuInfo?)typeof(QRRouteInformationAreaEntity.FacilityInfo)
                        .GetProperty($"Waku{i}").GetValue(rosen.FreeFacility);
                    
                    if (wakuInfo != null && !string.IsNullOrEmpty(wakuInfo.TextForPointsUsedLable) && wakuInfo.IsSelected)
                    {
                        string textValue = wakuInfo.TextForPointsUsedLable.Replace("pt利用", string.Empty).Replace(",", string.Empty);
                        ret += textValue.ToInt();
                    }
                }
            }
        });

        return ret;
    }

    /// <summary>
    /// Sums the numeric GetPoints of every selected numbered slot across all routes and facilities,
    /// with the same traversal as CalculateTotalUsePoint. Here no label text is parsed. Horizontal
    /// slots are not read, and an empty list returns 0.
    /// </summary>
    private int CalculateTotalGetPoint(List<QRRouteInformationAreaEntity> rosenList)
    {
        int ret = 0;

        rosenList.ForEach(rosen =>
        {
            for (int i = 1; i <= MAX_WAKU; i++)
            {
                if (rosen.HazaFacility != null)
                {
                    var wakuInfo = (QRRouteInformationAreaEntity.FacilityInfo.WakuInfo?)typeof(QRRouteInformationAreaEntity.FacilityInfo)
                        .GetProperty($"Waku{i}").GetValue(rosen.HazaFacility);
                    
                    // Only IsSelected slots count. For example, selected slots worth 30 and 50
                    // plus an unselected one worth 20 give 80.
                    if (wakuInfo != null && wakuInfo.IsSelected)
                    {
                        ret += wakuInfo.GetPoints;
                    }
                }
                
                if (rosen.HazaTrainDeskFacility != null)
                {
                    var wakuInfo = (QRRouteInformationAreaEntity.FacilityInfo.WakuInfo?)typeof(QRRouteInformationAreaEntity.FacilityInfo)
                        .GetProperty($"Waku{i}").GetValue(rosen.HazaTrainDeskFacility);
                    
                    if (wakuInfo != null && wakuInfo.IsSelected)
                    {
                        ret += wakuInfo.GetPoints;
                    }
                }
                
                if (rosen.RozaFacility != null)
                {
                    var wakuInfo = (QRRouteInformationAreaEntity.FacilityInfo.WakuInfo?)typeof(QRRouteInformationAreaEntity.FacilityInfo)
                        .GetProperty($"Waku{i}").GetValue(rosen.RozaFacility);
                    
                    if (wakuInfo != null && wakuInfo.IsSelected)
                    {
                        ret += wakuInfo.GetPoints;
                    }
                }
                
                if (rosen.RozaTrainDeskFacility != null)
                {
                    var wakuInfo = (QRRouteInformationAreaEntity.FacilityInfo.WakuInfo?)typeof(QRRouteInformationAreaEntity.FacilityInfo)
                        .GetProperty($"Waku{i}").GetValue(rosen.RozaTrainDeskFacility);
                    
                    if (wakuInfo != null && wakuInfo.IsSelected)
                    {
                        ret += wakuInfo.GetPoints;
                    }
                }
                
                if (rosen.AzaFacility != null)
                {
                    var wakuInfo = (QRRouteInformationAreaEntity.FacilityInfo.WakuInfo?)typeof(QRRouteInformationAreaEntity.FacilityInfo)
                        .GetProperty($"Waku{i}").GetValue(rosen.AzaFacility);
                    
                    if (wakuInfo != null && wakuInfo.IsSelected)
                    {
                        ret += wakuInfo.GetPoints;
                    }
                }
                
                if (rosen.FreeFacility != null)
                {
                    var wakuInfo = (QRRouteInformationAreaEntity.FacilityInfo.WakuInfo?)typeof(QRRouteInformationAreaEntity.FacilityInfo)
                        .GetProperty($"Waku{i}").GetValue(rosen.FreeFacility);
                    
                    if (wakuInfo != null && wakuInfo.IsSelected)
                    {
                        ret += wakuInfo.GetPoints;
                    }
                }
            }
        });

        return ret;
    }

    /// <summary>
    /// Builds a display price string from per-person amounts times DtaTRList.Adult and
    /// DtaTRList.Child, each converted with Toint.
    /// </summary>
    private string CalculatePrice(QRRyokinWaribikiDataType showData)
    {
        var dtaTrList = localDataStore.GetDataStore<DtaTRList>();
        var price = 0;
        // A JoryoIttai of "1" switches to the Joryoittai amounts. Any other value, including null,
        // uses AdultRyo and ChildRyo.
        if (showData.JoryoIttai == "1")
        {
            // Example: JoryoittaiAdult 1500 with Adult "2", plus JoryoittaiChild 750 with Child
            // "1", gives 3750.
            price = showData.JoryoittaiAdult * dtaTrList.Adult.Toint() + showData.JoryoittaiChild * dtaTrList.Child.Toint();
        }
        else
        {
            price = showData.AdultRyo * dtaTrList.Adult.Toint() + showData.ChildRyo * dtaTrList.Child.Toint();
        }

        // The "#,###" format would print nothing for zero, so zero is shown as "-円" instead. 3750
        // becomes "3,750円".
        return price != 0 ? price.ToString("#,###円") : "-円";
    }

    /// <summary>
    /// Same calculation for vacant-seat data, reading the amounts from StartExFacility. Here the
    /// Joryoittai amounts need Toint, while AdultRyo and ChildRyo are used as they are.
    /// </summary>
    private string CalculatePrice(VacantSeatDataType showData)
    {
        var dtaTrList = localDataStore.GetDataStore<DtaTRList>();
        var price = 0;
        if (showData.StartExFacility.JoryoIttai == "1")
        {
            // Example: JoryoittaiAdult "1000" and Adult "1", plus JoryoittaiChild "500" and Child
            // "2", give 2000, shown as "2,000円".
            price = showData.StartExFacility.JoryoittaiAdult.Toint() * dtaTrList.Adult.Toint() + showData.StartExFacility.JoryoittaiChild.Toint() * dtaTrList.Child.Toint();
        }
        else
        {
            price = showData.StartExFacility.AdultRyo * dtaTrList.Adult.Toint() + showData.StartExFacility.ChildRyo * dtaTrList.Child.Toint();
        }

        return price != 0 ? price.ToString("#,###円") : "-円";
    }

    /// <summary>
    /// Points earned are GetPAdult times Adult plus GetPChild times Child. For example, 10 with
    /// Adult "2" and 5 with Child "1" give 25. No zero special case applies, and no formatting is
    /// done.
    /// </summary>
    private int CalculateGetPoints(QRRyokinWaribikiDataType showData)
    {
        var dtaTrList = localDataStore.GetDataStore<DtaTRList>();
        return showData.GetPAdult * dtaTrList.Adult.Toint() + showData.GetPChild * dtaTrList.Child.Toint();
    }

    private int CalculateGetPoints(VacantSeatDataType showData)
    {
        // Only a KiwariKubun of "7" or "8" earns points for vacant-seat data. Every other value,
        // including null, returns 0 without touching the data store.
        switch (showData.KiwariKubun)
        {
            //往復割、特急用スマチケ往復割
            case "7":
            case "8":
                // The data store is read only inside this case, so the other kubun values never
                // need a DtaTRList.
                var dtaTrList = localDataStore.GetDataStore<DtaTRList>();
                // The per-person points come from StartExFacility. For example, GetPAdult 20 with
                // Adult "1" and GetPChild 10 with Child "2" give 40.
                return showData.StartExFacility.GetPAdult * dtaTrList.Adult.Toint() + showData.StartExFacility.GetPChild * dtaTrList.Child.Toint();
            default:
                return 0;
        }
    }

    /// <summary>
    /// 往路(復路)列車名に紐づく設備情報を返します。
    /// </summary>
    private ItemsSection GetFacilityInfomation(ItemsSection section)
    {
        // ret is the same object as section, so the Facilities replacement below changes the
        // caller's section too. The return value is that same instance.
        var ret = section;
        // The operation mode is read once from DtaScrStt and applied to every facility in the
        // loop.
        var operationMode = localDataStore.GetDataStore<DtaScrStt>().OperationMode;
        var keptFacilities = new List<ItemsFacility>();

        //往路(復路)列車に設備情報がない場合または車体購入無しの場合はそのまま返却
        if (section.StrainSkbt == "0")
        {
            return ret;
        }

        foreach (var facility in section.Facilities)
        {
            // Because && binds tighter than ||, this reads as SeShubetu "9" OR (Kinkitu "1" AND
            // Incidental not SilenceCar). A SeShubetu "9" facility is therefore kept even when its
            // Incidental equals SilenceCar.
            if (facility.SeShubetu == "9"
                || facility.Kinkitu == "1"
                && facility.Incidental != SilenceCar)
            {
                // The mode test does not depend on the facility. With any mode other than "1", "5"
                // or "8", nothing is kept and Facilities ends up null.
                if (operationMode == "1"
                    || operationMode == "5"
                    || operationMode == "8")
                {
                    keptFacilities.Add(facility);
                }
            }
        }

        //設備リストをセット
        ret.Facilities = keptFacilities.Count() == 0 ? null : keptFacilities.ToArray();

        // When no facility passes, Facilities is set to null rather than an empty array, so code
        // reading it afterwards must handle null.
        return ret;
    }
}
