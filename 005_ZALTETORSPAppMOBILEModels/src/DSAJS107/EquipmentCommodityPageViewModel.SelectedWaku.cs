/*
 * Finds which seat frames (Waku) in a route's six facility slots are selected or usable. Methods
 * that walk every slot check them in one fixed order: Haza, HazaTrainDesk, Roza, RozaTrainDesk,
 * Aza, Free. When LatchFlag is set, only each facility's single WakuForHorizontal frame counts;
 * otherwise the frames Waku1 to Waku7 are read by property name through reflection. The
 * SeatsVctIcon file name acts as the frame state. CheckFullSeat excludes only "close_white.png",
 * while choiceSeatLatch and the non-latch path of GetSelectedWakuInfo also exclude "not_set.png".
 * choiceSeatLatch sets IsSelected on latch frames, which is the flag the latch branch of
 * GetSelectedShortNameForPercent later tests.
 */
using Microsoft.EntityFrameworkCore;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107
{
    /// <summary>
    /// 設備品・貨物数量入力画面ViewModel
    /// </summary>
    public partial class EquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        /// <summary>
        /// 駅設備情報・列車設備情報のショートネームを取得する
        /// </summary>
        /// <param name="aRouteInfo"></param>
        /// <returns></returns>
        private string GetSelectedShortNameForPercent(RouteInformationAreaEntity aRouteInfo)
        {
            // Stays string.Empty when no facility has a selected frame, and that empty string is
            // then what the method returns.
            string shortNameForCardButton = string.Empty;
            // Set once a selected frame is found in the current facility, so the later facilities
            // are never examined, even when the name found for it is null.
            bool isBreak = false;
            // Facilities are tried in priority order Haza, HazaTrainDesk, Roza, RozaTrainDesk,
            // Aza, Free, and the first one with a selected frame decides the result.
            if (aRouteInfo.HazaFacility != null)
            {
                // With a latch each facility has one horizontal frame, and the returned name comes
                // from the Kiwaridisp table via the checked discount, not from the frame itself.
                if (aRouteInfo.LatchFlag)
                {
                    RouteInformationAreaEntity.FacilityInfo.WakuInfo wk = aRouteInfo.HazaFacility.WakuForHorizontal;
                    if (wk != null && wk.IsSelected)
                    {
                        // The discount is searched across the whole entity's route list, not just
                        // aRouteInfo: the first route whose Discounts is non-null, then the first
                        // entry of its ViewDisCountBindingContext whose CheckFlag is set.
                        var discountRoute = _entity.RouteInformationAreaInfo.Where(x => x.Discounts != null)?.FirstOrDefault();
                        var discount = discountRoute?.Discounts?.ViewDisCountBindingContext?.Where(x => x.CheckFlag)?.FirstOrDefault();
                        // Takes the Kiwaridispshortname of the first Kiwaridisp row whose Kikakucd
                        // equals that entry's KikakuCode. With no checked discount the key
                        // compared is null, and with no matching row FirstOrDefault yields null,
                        // which is returned as is.
                        shortNameForCardButton = localDataBase.GetDataTable<Kiwaridisp>()
                                                              .Where(x => x.Kikakucd == discount?.KikakuCode)
                                                              .Select(y => y.Kiwaridispshortname).FirstOrDefault();
                        // Set even if the lookup found nothing, so a null name still ends the
                        // search at this facility.
                        isBreak = true;
                    }
                }
                else
                {
                    // Without a latch, frames Waku1 to Waku7 are scanned in number order and the
                    // first selected one wins; for example, if Waku3 and Waku5 are both selected,
                    // Waku3's ShortNameForPercent is returned.
                    for (int i = 1; i <= 7; i++)
                    {
                        // GetProperty returns null for a name it cannot find, so this call relies
                        // on FacilityInfo declaring Waku1 through Waku7; the as cast yields null
                        // when the value is not a WakuInfo, and the null check below skips it.
                        RouteInformationAreaEntity.FacilityInfo.WakuInfo wk = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty(($"Waku{i}")).GetValue(aRouteInfo.HazaFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo;
                        if (wk != null && wk.IsSelected)
                        {
                            // Unlike the latch branch, the name is read directly from the selected
                            // frame.
                            shortNameForCardButton = wk.ShortNameForPercent;
                            isBreak = true;
                            break;
                        }
                    }
                }
            }
            // Returns here when Haza already supplied the answer, before HazaTrainDesk is looked
            // at.
            if (isBreak)
            {
                return shortNameForCardButton;
            }
            // HazaTrainDeskFacility goes through the same two-mode check as HazaFacility.
            if (aRouteInfo.HazaTrainDeskFacility != null)
            {
                if (aRouteInfo.LatchFlag)
                {
                    RouteInformationAreaEntity.FacilityInfo.WakuInfo wk = aRouteInfo.HazaTrainDeskFacility.WakuForHorizontal;
                    if (wk != null && wk.IsSelected)
                    {
                        // This lookup is the same entity-wide discount search as for Haza and does
                        // not depend on the facility, so a selected latch frame in any facility
                        // yields the same name.
                        var discountRoute = _entity.RouteInformationAreaInfo.Where(x => x.Discounts != null)?.FirstOrDefault();
                        var discount = discountRoute?.Discounts?.ViewDisCountBindingContext?.Where(x => x.CheckFlag)?.FirstOrDefault();
                        shortNameForCardButton = localDataBase.GetDataTable<Kiwaridisp>()
                                                              .Where(x => x.Kikakucd == discount?.KikakuCode)
                                                              .Select(y => y.Kiwaridispshortname).FirstOrDefault();
                        isBreak = true;
                    }
                }
                else
                {
                    for (int i = 1; i <= 7; i++)
                    {
                        RouteInformationAreaEntity.FacilityInfo.WakuInfo wk = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty(($"Waku{i}")).GetValue(aRouteInfo.HazaTrainDeskFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo;
                        if (wk != null && wk.IsSelected)
                        {
                            shortNameForCardButton = wk.ShortNameForPercent;
                            isBreak = true;
                            break;
                        }
                    }
                }
            }
            // Reached only when neither Haza facility had a selected frame.
            if (isBreak)
            {
                return shortNameForCardButton;
            }
            // RozaFacility is checked third, with the same rules.
            if (aRouteInfo.RozaFacility != null)
            {
                if (aRouteInfo.LatchFlag)
                {
                    RouteInformationAreaEntity.FacilityInfo.WakuInfo wk = aRouteInfo.RozaFacility.WakuForHorizontal;
                    if (wk != null && wk.IsSelected)
                    {
                        var discountRoute = _entity.RouteInformationAreaInfo.Where(x => x.Discounts != null)?.FirstOrDefault();
                        var discount = discountRoute?.Discounts?.ViewDisCountBindingContext?.Where(x => x.CheckFlag)?.FirstOrDefault();
                        shortNameForCardButton = localDataBase.GetDataTable<Kiwaridisp>()
                                                              .Where(x => x.Kikakucd == discount?.KikakuCode)
                                                              .Select(y => y.Kiwaridispshortname).FirstOrDefault();
                        isBreak = true;
                    }
                }
                else
                {
                    for (int i = 1; i <= 7; i++)
                    {
                        // Reads the frame Waku{i} by name, as in the Haza loop.
                        RouteInformationAreaEntity.FacilityInfo.WakuInfo wk = aRouteInfo.LatchFlag
                                                                            ? aRouteInfo.RozaFacility.WakuForHorizontal
                                                                            : typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty(($"Waku{i}")).GetValue(aRouteInfo.RozaFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo;
                        if (wk != null && wk.IsSelected)
                        {
                            shortNameForCardButton = wk.ShortNameForPercent;
                            isBreak = true;
                            break;
                        }
                    }
                }
            }
            if (isBreak)
            {
                return shortNameForCardButton;
            }
            // RozaTrainDeskFacility is checked fourth.
            if (aRouteInfo.RozaTrainDeskFacility != null)
            {
                if (aRouteInfo.LatchFlag)
                {
                    RouteInformationAreaEntity.FacilityInfo.WakuInfo wk = aRouteInfo.RozaTrainDeskFacility.WakuForHorizontal;
                    if (wk != null && wk.IsSelected)
                    {
                        var discountRoute = _entity.RouteInformationAreaInfo.Where(x => x.Discounts != null)?.FirstOrDefault();
                        var discount = discountRoute?.Discounts?.ViewDisCountBindingContext?.Where(x => x.CheckFlag)?.FirstOrDefault();
                        shortNameForCardButton = localDataBase.GetDataTable<Kiwaridisp>()
                                                              .Where(x => x.Kikakucd == discount?.KikakuCode)
                                                              .Select(y => y.Kiwaridispshortname).FirstOrDefault();
                        isBreak = true;
                    }
                }
                else
                {
                    for (int i = 1; i <= 7; i++)
                    {
                        RouteInformationAreaEntity.FacilityInfo.WakuInfo wk = aRouteInfo.LatchFlag
                                                                            ? aRouteInfo.RozaTrainDeskFacility.WakuForHorizontal
                                                                            : typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty(($"Waku{i}")).GetValue(aRouteInfo.RozaTrainDeskFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo;
                        if (wk != null && wk.IsSelected)
                        {
                            shortNameForCardButton = wk.ShortNameForPercent;
                            isBreak = true;
                            break;
                        }
                    }
                }
            }
            if (isBreak)
            {
                return shortNameForCardButton;
            }
            // AzaFacility is checked fifth.
            if (aRouteInfo.AzaFacility != null)
            {
                if (aRouteInfo.LatchFlag)
                {
                    RouteInformationAreaEntity.FacilityInfo.WakuInfo wk = aRouteInfo.AzaFacility.WakuForHorizontal;
                    if (wk != null && wk.IsSelected)
                    {
                        var discountRoute = _entity.RouteInformationAreaInfo.Where(x => x.Discounts != null)?.FirstOrDefault();
                        var discount = discountRoute?.Discounts?.ViewDisCountBindingContext?.Where(x => x.CheckFlag)?.FirstOrDefault();
                        shortNameForCardButton = localDataBase.GetDataTable<Kiwaridisp>()
                                                              .Where(x => x.Kikakucd == discount?.KikakuCode)
                                                              .Select(y => y.Kiwaridispshortname).FirstOrDefault();
                        isBreak = true;
                    }
                }
                else
                {
                    for (int i = 1; i <= 7; i++)
                    {
                        RouteInformationAreaEntity.FacilityInfo.WakuInfo wk = aRouteInfo.LatchFlag
                                                                            ? aRouteInfo.AzaFacility.WakuForHorizontal
                                                                            : typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty(($"Waku{i}")).GetValue(aRouteInfo.AzaFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo;
                        if (wk != null && wk.IsSelected)
                        {
                            shortNameForCardButton = wk.ShortNameForPercent;
                            isBreak = true;
                            break;
                        }
                    }
                }
            }
            if (isBreak)
            {
                return shortNameForCardButton;
            }
            // FreeFacility is the last candidate, so its result goes straight to the final return
            // with no isBreak test after it.
            if (aRouteInfo.FreeFacility != null)
            {
                if (aRouteInfo.LatchFlag)
                {
                    RouteInformationAreaEntity.FacilityInfo.WakuInfo wk = aRouteInfo.FreeFacility.WakuForHorizontal;
                    if (wk != null && wk.IsSelected)
                    {
                        var discountRoute = _entity.RouteInformationAreaInfo.Where(x => x.Discounts != null)?.FirstOrDefault();
                        var discount = discountRoute?.Discounts?.ViewDisCountBindingContext?.Where(x => x.CheckFlag)?.FirstOrDefault();
                        shortNameForCardButton = localDataBase.GetDataTable<Kiwaridisp>()
                                                              .Where(x => x.Kikakucd == discount?.KikakuCode)
                                                              .Select(y => y.Kiwaridispshortname).FirstOrDefault();
                        isBreak = true;
                    }
                }
                else
                {
                    for (int i = 1; i <= 7; i++)
                    {
                        RouteInformationAreaEntity.FacilityInfo.WakuInfo wk = aRouteInfo.LatchFlag
                                                                            ? aRouteInfo.FreeFacility.WakuForHorizontal
                                                                            : typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty(($"Waku{i}")).GetValue(aRouteInfo.FreeFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo;
                        if (wk != null && wk.IsSelected)
                        {
                            shortNameForCardButton = wk.ShortNameForPercent;
                            // Leaving the loop is enough here, because the method returns directly
                            // afterwards.
                            break;
                        }
                    }
                }
            }
            // Returns string.Empty if nothing was selected, the frame's own ShortNameForPercent in
            // non-latch mode, or the discount short name, possibly null, in latch mode.
            return shortNameForCardButton;
        }

        /// <summary>
        /// 選択済みの車号情報を取得する
        /// </summary>
        /// <returns>車号情報List<RouteInformationAreaEntity.FacilityInfo.WakuInfo></returns>
        private List<RouteInformationAreaEntity.FacilityInfo.WakuInfo> GetSelectedWakuInfo(RouteInformationAreaEntity aRouteInfo)
        {
            // Frames are appended in facility order Haza, HazaTrainDesk, Roza, RozaTrainDesk, Aza,
            // Free. The list is empty when no facility has a qualifying frame, and a new list is
            // built on every call.
            List<RouteInformationAreaEntity.FacilityInfo.WakuInfo> selectAreaInfoList = new List<RouteInformationAreaEntity.FacilityInfo.WakuInfo>();
            // With a latch, each facility adds its horizontal frame whenever it exists, whatever
            // its IsSelected or SeatsVctIcon value, so the list holds at most six frames.
            if (aRouteInfo.LatchFlag)
            {
                if (aRouteInfo.HazaFacility != null && aRouteInfo.HazaFacility.WakuForHorizontal != null)
                {
                    // Only the frame's existence is tested here; closed or unset frames are still
                    // included.
                    selectAreaInfoList.Add(aRouteInfo.HazaFacility.WakuForHorizontal);
                }
                if (aRouteInfo.HazaTrainDeskFacility != null && aRouteInfo.HazaTrainDeskFacility.WakuForHorizontal != null)
                {
                    selectAreaInfoList.Add(aRouteInfo.HazaTrainDeskFacility.WakuForHorizontal);
                }
                if (aRouteInfo.RozaFacility != null && aRouteInfo.RozaFacility.WakuForHorizontal != null)
                {
                    selectAreaInfoList.Add(aRouteInfo.RozaFacility.WakuForHorizontal);
                }
                if (aRouteInfo.RozaTrainDeskFacility != null && aRouteInfo.RozaTrainDeskFacility.WakuForHorizontal != null)
                {
                    selectAreaInfoList.Add(aRouteInfo.RozaTrainDeskFacility.WakuForHorizontal);
                }
                if (aRouteInfo.AzaFacility != null && aRouteInfo.AzaFacility.WakuForHorizontal != null)
                {
                    selectAreaInfoList.Add(aRouteInfo.AzaFacility.WakuForHorizontal);
                }
                if (aRouteInfo.FreeFacility != null && aRouteInfo.FreeFacility.WakuForHorizontal != null)
                {
                    selectAreaInfoList.Add(aRouteInfo.FreeFacility.WakuForHorizontal);
                }
            }
            else
            {
                // Without a latch, each facility can contribute up to seven frames, so the list
                // can hold up to 42 entries.
                if (aRouteInfo.HazaFacility != null)
                {
                    for (int i = 1; i <= 7; i++)
                    {
                        // This reads Waku{i} by property name, so it needs FacilityInfo to declare
                        // Waku1 through Waku7, as in GetSelectedShortNameForPercent.
                        RouteInformationAreaEntity.FacilityInfo.WakuInfo wk = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty(($"Waku{i}")).GetValue(aRouteInfo.HazaFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo;
                        // A frame counts when its icon is neither close_white.png nor not_set.png,
                        // and IsSelected is not checked. For example, with Waku1 showing
                        // close_white.png and Waku2 any other icon, only Waku2 is added.
                        if (wk != null && wk.SeatsVctIcon != "close_white.png" && wk.SeatsVctIcon != "not_set.png")
                        {
                            // The list holds the frame objects themselves, since WakuInfo is a
                            // reference type, so changes made through the list affect the route
                            // entity.
                            selectAreaInfoList.Add(wk);
                        }
                    }
                }
                if (aRouteInfo.HazaTrainDeskFacility != null)
                {
                    for (int i = 1; i <= 7; i++)
                    {
                        // HazaTrainDeskFacility frames follow Haza's, using the same icon filter.
                        RouteInformationAreaEntity.FacilityInfo.WakuInfo wk = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty(($"Waku{i}")).GetValue(aRouteInfo.HazaTrainDeskFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo;
                        if (wk != null && wk.SeatsVctIcon != "close_white.png" && wk.SeatsVctIcon != "not_set.png")
                        {
                            selectAreaInfoList.Add(wk);
                        }
                    }
                }
                if (aRouteInfo.RozaFacility != null)
                {
                    for (int i = 1; i <= 7; i++)
                    {
                        // RozaFacility frames come third in the list.
                        RouteInformationAreaEntity.FacilityInfo.WakuInfo wk = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty(($"Waku{i}")).GetValue(aRouteInfo.RozaFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo;
                        if (wk != null && wk.SeatsVctIcon != "close_white.png" && wk.SeatsVctIcon != "not_set.png")
                        {
                            selectAreaInfoList.Add(wk);
                        }
                    }
                }
                if (aRouteInfo.RozaTrainDeskFacility != null)
                {
                    for (int i = 1; i <= 7; i++)
                    {
                        // RozaTrainDeskFacility frames come fourth.
                        RouteInformationAreaEntity.FacilityInfo.WakuInfo wk = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty(($"Waku{i}")).GetValue(aRouteInfo.RozaTrainDeskFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo;
                        if (wk != null && wk.SeatsVctIcon != "close_white.png" && wk.SeatsVctIcon != "not_set.png")
                        {
                            selectAreaInfoList.Add(wk);
                        }
                    }
                }
                if (aRouteInfo.AzaFacility != null)
                {
                    for (int i = 1; i <= 7; i++)
                    {
                        // AzaFacility frames come fifth.
                        RouteInformationAreaEntity.FacilityInfo.WakuInfo wk = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty(($"Waku{i}")).GetValue(aRouteInfo.AzaFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo;
                        if (wk != null && wk.SeatsVctIcon != "close_white.png" && wk.SeatsVctIcon != "not_set.png")
                        {
                            selectAreaInfoList.Add(wk);
                        }
                    }
                }
                if (aRouteInfo.FreeFacility != null)
                {
                    for (int i = 1; i <= 7; i++)
                    {
                        // FreeFacility frames are appended last.
                        RouteInformationAreaEntity.FacilityInfo.WakuInfo wk = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty(($"Waku{i}")).GetValue(aRouteInfo.FreeFacility) as RouteInformationAreaEntity.FacilityInfo.WakuInfo;
                        if (wk != null && wk.SeatsVctIcon != "close_white.png" && wk.SeatsVctIcon != "not_set.png")
                        {
                            selectAreaInfoList.Add(wk);
                        }
                    }
                }

            }
            // The list keeps facility order first and frame number second, so callers can rely on
            // Haza frames coming before Free frames.
            return selectAreaInfoList;
        }

        /// <summary>
        /// すべて席ありかのチェック
        /// </summary>
        /// <param name="latchFlg">ラッチ有無フラグ</param>
        /// <param name="facilityInfo">設備情報</param>
        /// <returns>true：すべて座席ありでないか、false:座席なしを含む</returns>
        private bool CheckFullSeat(bool latchFlg, RouteInformationAreaEntity.FacilityInfo facilityInfo)
        {
            // Starts as false, which is also the answer for a null facility.
            bool result = false;
            if (facilityInfo == null)
            {
                return result;
            }

            //ラッチ無の場合
            if (!latchFlg)
            {
                // i < 8 covers Waku1 to Waku7, the same range as the 1-to-7 loops in the other
                // methods.
                for(int i=1; i < 8; i++)
                {
                    // This relies on FacilityInfo declaring Waku1 to Waku7, since GetProperty
                    // returns null for a missing name.
                    RouteInformationAreaEntity.FacilityInfo.WakuInfo wk = typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty(($"Waku{i}")).GetValue(facilityInfo) as RouteInformationAreaEntity.FacilityInfo.WakuInfo;
                    // One frame whose icon is anything other than close_white.png makes the result
                    // true, and not_set.png counts as usable here. Null frames are skipped, so a
                    // facility whose seven frames are all null or closed returns false.
                    if (wk != null && wk.SeatsVctIcon != "close_white.png")
                    {
                        result = true;
                        // The first usable frame settles the answer, so the remaining frames are
                        // not read.
                        break;
                    }
                }
            }
            //ラッチ有の場合
            else
            {
                // With a latch only the horizontal frame decides, under the same icon rule; a null
                // horizontal frame gives false.
                if (facilityInfo.WakuForHorizontal != null && facilityInfo.WakuForHorizontal.SeatsVctIcon != "close_white.png")
                {
                    result = true;
                }
            }

            return result;

        }

        /// <summary>
        /// 座席を選択する
        /// </summary>
        /// <param name="rosenArea"></param>
        private void choiceSeatLatch(RouteInformationAreaEntity rosenArea)
        {
            // 設備_枠情報(羽田空港充当先)
            if (rosenArea.HazaFacility != null && rosenArea.HazaFacility.WakuForHorizontal != null
             && rosenArea.HazaFacility.WakuForHorizontal.SeatsVctIcon != "close_white.png"
             && rosenArea.HazaFacility.WakuForHorizontal.SeatsVctIcon != "not_set.png")
            {
                // Each facility whose horizontal frame exists and is neither closed nor unset has
                // its frame enabled and selected. Frames that fail the test are left as they are,
                // not cleared.
                rosenArea.HazaFacility.WakuForHorizontal.WakuIsEnabled = true;
                rosenArea.HazaFacility.WakuForHorizontal.IsSelected = true;
                // GetSelectedIcon receives the frame after both of its flags have been set.
                GetSelectedIcon(rosenArea.HazaFacility.WakuForHorizontal);
            }
            // 設備_枠情報(アテンダント様)(羽田空港充当先)
            if (rosenArea.HazaTrainDeskFacility != null && rosenArea.HazaTrainDeskFacility.WakuForHorizontal != null
             && rosenArea.HazaTrainDeskFacility.WakuForHorizontal.SeatsVctIcon != "close_white.png"
             && rosenArea.HazaTrainDeskFacility.WakuForHorizontal.SeatsVctIcon != "not_set.png")
            {
                // Facilities are handled independently, so several horizontal frames can end up
                // selected at once; GetSelectedShortNameForPercent then uses the first of them in
                // its priority order.
                rosenArea.HazaTrainDeskFacility.WakuForHorizontal.WakuIsEnabled = true;
                rosenArea.HazaTrainDeskFacility.WakuForHorizontal.IsSelected = true;
                GetSelectedIcon(rosenArea.HazaTrainDeskFacility.WakuForHorizontal);
            }
            // 設備_枠情報(柏駅充当先)
            if (rosenArea.RozaFacility != null && rosenArea.RozaFacility.WakuForHorizontal != null
             && rosenArea.RozaFacility.WakuForHorizontal.SeatsVctIcon != "close_white.png"
             && rosenArea.RozaFacility.WakuForHorizontal.SeatsVctIcon != "not_set.png")
            {
                // The Roza horizontal frame gets the same test and updates.
                rosenArea.RozaFacility.WakuForHorizontal.WakuIsEnabled = true;
                rosenArea.RozaFacility.WakuForHorizontal.IsSelected = true;
                GetSelectedIcon(rosenArea.RozaFacility.WakuForHorizontal);
            }
            // 設備_枠情報(アテンダント様)(柏駅充当先)
            if (rosenArea.RozaTrainDeskFacility != null && rosenArea.RozaTrainDeskFacility.WakuForHorizontal != null
             && rosenArea.RozaTrainDeskFacility.WakuForHorizontal.SeatsVctIcon != "close_white.png"
             && rosenArea.RozaTrainDeskFacility.WakuForHorizontal.SeatsVctIcon != "not_set.png")
            {
                // RozaTrainDesk gets the same handling, whatever happened to the Roza frame.
                rosenArea.RozaTrainDeskFacility.WakuForHorizontal.WakuIsEnabled = true;
                rosenArea.RozaTrainDeskFacility.WakuForHorizontal.IsSelected = true;
                GetSelectedIcon(rosenArea.RozaTrainDeskFacility.WakuForHorizontal);
            }
            // 設備_枠情報(東京駅充当先)
            if (rosenArea.AzaFacility != null && rosenArea.AzaFacility.WakuForHorizontal != null
             && rosenArea.AzaFacility.WakuForHorizontal.SeatsVctIcon != "close_white.png"
             && rosenArea.AzaFacility.WakuForHorizontal.SeatsVctIcon != "not_set.png")
            {
                // The Aza horizontal frame gets the same test and updates.
                rosenArea.AzaFacility.WakuForHorizontal.WakuIsEnabled = true;
                rosenArea.AzaFacility.WakuForHorizontal.IsSelected = true;
                GetSelectedIcon(rosenArea.AzaFacility.WakuForHorizontal);
            }
            // 設備_枠情報(充当先未設定)
            if (rosenArea.FreeFacility != null && rosenArea.FreeFacility.WakuForHorizontal != null
             && rosenArea.FreeFacility.WakuForHorizontal.SeatsVctIcon != "close_white.png"
             && rosenArea.FreeFacility.WakuForHorizontal.SeatsVctIcon != "not_set.png")
            {
                // FreeFacility is handled last, with the same icon test as the others.
                rosenArea.FreeFacility.WakuForHorizontal.WakuIsEnabled = true;
                rosenArea.FreeFacility.WakuForHorizontal.IsSelected = true;
                GetSelectedIcon(rosenArea.FreeFacility.WakuForHorizontal);
            }

        }
    }
}
