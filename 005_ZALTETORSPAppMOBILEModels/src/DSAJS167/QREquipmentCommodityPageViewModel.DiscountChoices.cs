/*
 * Checks and prepares the discount and seat-frame choices for each route on the equipment and
 * commodity screen. Three choice checks keep one recorded code, EntScreenData.ChoiceOtoKyuKbn,
 * consistent across routes, and return true after raising error "8018" with an alert when a choice
 * conflicts with it. JudgeOtoKyuDiscount supplies one rule to two of them: whether another
 * selected route already holds a checked discount or a selected frame classified "10".
 * ViewDisCount reads the local data stores for round-trip mode, order and reservation data, then
 * enables, disables, checks or hides each discount row. It may auto-check a lone remaining row,
 * and raises ERROR_ALL_PRODUCTS_DISABLE when no row under an inKikaku code stays selectable.
 * GetNADtilSection finds the reserved section that ViewDisCount uses in operation mode "8".
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using System.Collections.ObjectModel;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using System.Resources;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using Newtonsoft.Json;
using System.Linq;
using System.Collections.Generic;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using static ZALTETOR.SPApp.MOBILE.Models.DSAJS167.QRRouteInformationAreaEntity;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167
{
    public partial class QREquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        /// <summary>
        /// Only funcType 2 changes anything; every other funcType returns false and leaves
        /// ChoiceOtoKyuKbn as it is. The rosenEntity parameter is not read, because the route to
        /// exclude comes from arg.RosenNo. A true result means the error code was set and the alert
        /// shown, while false means the choice passed.
        /// </summary>
        public bool ChoiceTestTwo(FacilityInfo.WakuInfo arg, QRRouteInformationAreaEntity rosenEntity, int funcType)
        {
            //1-折返し 2-復路 3-往路復路 4-通常
            if (funcType == 2)
            {

                // A recorded code of "1" or "2" means an earlier choice fixed the code, so this
                // frame must be checked against the other selected routes before it replaces or
                // clears that code.
                if (EntScreenData.ChoiceOtoKyuKbn == "1" || EntScreenData.ChoiceOtoKyuKbn == "2")
                {
                    // Other routes count only when they have StrainSkbt "1", a different RosenNo
                    // and RosenIsSelected set; this query is enumerated again by Count and by
                    // ToList.
                    var otherSelectedRoutes = EntScreenData.RouteInformationAreaInfo.Where(item => item.StrainSkbt == "1" && item.RosenNo != arg.RosenNo && item.RosenIsSelected);
                    // With no other selected route, nothing can conflict, so this frame alone
                    // decides the recorded code.
                    if (otherSelectedRoutes.Count() == 0)
                    {
                        if (arg.KiwakiKbn == "10")
                        {
                            EntScreenData.ChoiceOtoKyuKbn = arg.OtoKyuKbn.EnumToString();
                        }
                        else
                        {
                            // A frame that is not classified "10" on the only selected route drops
                            // the recorded code, so a later choice on another route is not
                            // compared against a stale value.
                            EntScreenData.ChoiceOtoKyuKbn = null;
                        }
                    }
                    else if (JudgeOtoKyuDiscount(otherSelectedRoutes.ToList()))
                    {
                        //団体と外国人が両方データ有る場合はエラー
                        if (arg.KiwakiKbn == "10"
                            && arg.OtoKyuKbn.EnumToString()
                            != EntScreenData.ChoiceOtoKyuKbn)
                        {
                            // The error code is stored before the alert is shown, and the alert
                            // text is read from CommentSetting by key "018102". For example, if
                            // the recorded code is "1", another route has a checked "10" discount,
                            // and this "10" frame converts to "2", the method ends here with true.
                            SetDtaScrSttErrorCode("8018");
                            string message = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018102");

                            ShowDisplayAlert(message, null);

                            // Returning here leaves ChoiceOtoKyuKbn unchanged, so the earlier
                            // route's code stays in force.
                            return true;
                        }
                    }
                    else if (arg.KiwakiKbn == "10")
                    {
                        // Other routes are selected, but none holds a "10" choice, so this frame's
                        // code can become the recorded one without a conflict.
                        EntScreenData.ChoiceOtoKyuKbn = arg.OtoKyuKbn.EnumToString();
                    }
                    else
                    {
                        EntScreenData.ChoiceOtoKyuKbn = null;
                    }
                }
                else if (arg.KiwakiKbn == "10")
                {
                    // When no "1" or "2" code is recorded, only a "10" frame sets one; a frame
                    // with any other class leaves the value as it was, unlike the branches above,
                    // which clear it.
                    EntScreenData.ChoiceOtoKyuKbn = arg.OtoKyuKbn.EnumToString();
                }
            }
            return false;
        }

        /// <summary>
        /// Checks one discount row without looking at other routes. Rows not classified "10" always
        /// pass unchanged. For a "10" row, a recorded "1" or "2" must equal the row's OtokyuSyoKbn.
        /// For example, a recorded "1" and a row code "2" gives true with the alert, while a row
        /// code "1" gives false.
        /// </summary>
        public bool DiscountChoiceTestOne(VacantSeatDataType arg, QRRouteInformationAreaEntity rosenEntity)
        {
            if (arg.KiwariKubun == "10")
            {
                if (EntScreenData.ChoiceOtoKyuKbn == "1"
                    || EntScreenData.ChoiceOtoKyuKbn == "2")
                {
                    //団体と外国人が両方データ有る場合はエラー
                    if (arg.OtokyuSyoKbn != EntScreenData.ChoiceOtoKyuKbn)
                    {
                        SetDtaScrSttErrorCode("8018");
                        string message = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018102");

                        ShowDisplayAlert(message, null);

                        return true;
                    }
                }
                else
                {
                    // With no "1" or "2" recorded, the row's OtokyuSyoKbn is adopted as it is,
                    // even when it is null or another value.
                    EntScreenData.ChoiceOtoKyuKbn = arg.OtokyuSyoKbn;
                }

            }
            return false;
        }

        /// <summary>
        /// Mirrors ChoiceTestTwo for a discount row, with no funcType gate, and excludes the route
        /// given by rosenEntity.RosenNo rather than a value carried by the row. It returns true
        /// only on the conflict branch.
        /// </summary>
        public bool DiscountChoiceTestTwo(VacantSeatDataType arg, QRRouteInformationAreaEntity rosenEntity)
        {
            if (EntScreenData.ChoiceOtoKyuKbn == "1"
                || EntScreenData.ChoiceOtoKyuKbn == "2")
            {
                // Other routes count only when they have StrainSkbt "1", a different RosenNo from
                // rosenEntity and RosenIsSelected set.
                var otherSelectedRoutes = EntScreenData.RouteInformationAreaInfo.Where(item => item.StrainSkbt == "1" && item.RosenNo != rosenEntity.RosenNo && item.RosenIsSelected);
                if (otherSelectedRoutes.Count() == 0)
                {
                    if (arg.KiwariKubun == "10")
                    {
                        EntScreenData.ChoiceOtoKyuKbn = arg.OtokyuSyoKbn;
                    }
                    else
                    {
                        // Choosing a row that is not classified "10" while no other route is
                        // selected clears the recorded code.
                        EntScreenData.ChoiceOtoKyuKbn = null;
                    }
                }
                else if (JudgeOtoKyuDiscount(otherSelectedRoutes.ToList()))
                {
                    //団体と外国人が両方データ有る場合はエラー
                    if (arg.KiwariKubun == "10" && arg.OtokyuSyoKbn != EntScreenData.ChoiceOtoKyuKbn)
                    {
                        // The same error code and comment key are used as in the other two checks,
                        // so all three choice paths show one message for this conflict.
                        SetDtaScrSttErrorCode("8018");
                        string message = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018102");

                        ShowDisplayAlert(message, null);

                        return true;
                    }

                }
                else if (arg.KiwariKubun == "10")
                {
                    // Other routes are selected but hold no "10" choice, so this row's code
                    // replaces the recorded one.
                    EntScreenData.ChoiceOtoKyuKbn = arg.OtokyuSyoKbn;
                }
                else
                {
                    EntScreenData.ChoiceOtoKyuKbn = null;
                }

            }
            else if (arg.KiwariKubun == "10")
            {
                // When no "1" or "2" code is recorded, a "10" row sets it, and other rows leave it
                // untouched.
                EntScreenData.ChoiceOtoKyuKbn = arg.OtokyuSyoKbn;
            }
            return false;
        }


        /// <summary>
        /// Returns true on the first route that has a checked discount classified "10" or a
        /// selected frame with KiwakiKbn "10" in any of six facilities. An empty list returns
        /// false. The checks run per route, discounts first, then frames 1 to MAX_WAKU across the
        /// facilities.
        /// </summary>
        private bool JudgeOtoKyuDiscount(List<QRRouteInformationAreaEntity> rosenList)
        {
            foreach (var rosen in rosenList)
            {
                //団体のため、選択された料金・割引の割引分類を確認する
                if (rosen.Discounts != null)
                {
                    // Discounts is skipped when null; only rows with CheckFlag true count, so a
                    // merely shown "10" row does not trigger the result.
                    foreach (var item in (rosen.Discounts.ViewDisCountBindingContext))
                    {
                        //団体と外国人が両方データ有る場合はエラー
                        if (item.KiwariKubun == "10" && item.CheckFlag == true)
                        {
                            return true;
                        }
                    }
                }
                //席種類確認
                for (var i = 1; i <= MAX_WAKU; i++)
                {
                    // Each facility may be null and is then skipped for this frame number. The
                    // same WakuN property is checked in the Haza, HazaTrainDesk, Roza,
                    // RozaTrainDesk, Aza and Free facilities.
                    if (rosen.HazaFacility != null)
                    {
                        // The frame is read by reflection from a property named WakuN, so
                        // FacilityInfo must declare Waku1 through WakuMAX_WAKU for the loop to
                        // read every frame.
                        var waku = (FacilityInfo.WakuInfo)typeof(FacilityInfo).GetProperty($"Waku{i}").GetValue(rosen.HazaFacility);
                        if (waku != null)
                        {
                            if (waku.KiwakiKbn == "10" && waku.IsSelected == true)
                            {
                                return true;
                            }
                        }
                    }
                    if (rosen.HazaTrainDeskFacility != null)
                    {
                        var waku = (FacilityInfo.WakuInfo)typeof(FacilityInfo).GetProperty($"Waku{i}").GetValue(rosen.HazaTrainDeskFacility);
                        if (waku != null)
                        {
                            if (waku.KiwakiKbn == "10" && waku.IsSelected == true)
                            {
                                return true;
                            }
                        }
                    }
                    if (rosen.RozaFacility != null)
                    {
                        var waku = (FacilityInfo.WakuInfo)typeof(FacilityInfo).GetProperty($"Waku{i}").GetValue(rosen.RozaFacility);

                        if (waku != null)
                        {
                            if (waku.KiwakiKbn == "10" && waku.IsSelected == true)
                            {
                                return true;
                            }
                        }
                    }
                    if (rosen.RozaTrainDeskFacility != null)
                    {
                        var waku = (FacilityInfo.WakuInfo)typeof(FacilityInfo).GetProperty($"Waku{i}").GetValue(rosen.RozaTrainDeskFacility);

                        if (waku != null)
                        {
                            if (waku.KiwakiKbn == "10" && waku.IsSelected == true)
                            {
                                return true;
                            }
                        }
                    }
                    if (rosen.AzaFacility != null)
                    {
                        var waku = (FacilityInfo.WakuInfo)typeof(FacilityInfo).GetProperty($"Waku{i}").GetValue(rosen.AzaFacility);
                        if (waku != null)
                        {
                            if (waku.KiwakiKbn == "10" && waku.IsSelected == true)
                            {
                                return true;
                            }
                        }
                    }
                    if (rosen.FreeFacility != null)
                    {
                        var waku = (FacilityInfo.WakuInfo)typeof(FacilityInfo).GetProperty($"Waku{i}").GetValue(rosen.FreeFacility);
                        if (waku != null)
                        {
                            if (waku.KiwakiKbn == "10" && waku.IsSelected == true)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            // No route had a checked "10" discount or a selected "10" frame.
            return false;
        }

        /// <summary>
        /// ViewDisCount
        /// </summary>
        /// <param name="showData">Setting the display数据</param>
        /// <param name="rosenArea">路线数据region</param>
        /// <param name="aEntity">画面数据</param>
        /// <returns>表示データ</returns>
        public ObservableCollection<VacantSeatDataType> ViewDisCount(List<VacantSeatDataType> showData, QRRouteInformationAreaEntity rosenArea, QREquipmentCommodityPageEntity aEntity)
        {
            // enabledCount and reservationKind live outside the item loop; both feed the checks
            // after it.
            var enabledCount = 0;
            var reservationKind = 0;
            // DtaScrStt supplies the round-trip mode, order, and selected code and ticket-discount
            // values used throughout this method.
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // isOtoKyu decides whether "10" rows whose code differs from the selected one are
            // disabled in the loop below.
            var isOtoKyu = false;

            // Outside round-trip mode "3", isOtoKyu is set by a selected code of "1" or "2"
            // together with a select-info entry for a different order. It is also set by a ticket
            // discount of "1" or "2".
            if (dtaScrStt.RoundTripKbn != "3")
            {
                if (dtaScrStt.SelectOtokyuSyoKbn == "1" || dtaScrStt.SelectOtokyuSyoKbn == "2")
                {
                    //　団7体割フラグ　→　true。
                    if (dtaScrStt.OtokyuSyoKbnSelectInfos != null && dtaScrStt.OtokyuSyoKbnSelectInfos.Where(hope => hope.OrderHope != dtaScrStt.OrderHope).Count() != 0)
                    {

                        isOtoKyu = true;
                    }
                }
                if (dtaScrStt.SelectTicketDiscountKbn == "1" || dtaScrStt.SelectTicketDiscountKbn == "2")
                {
                    isOtoKyu = true;
                }
            }
            else if (dtaScrStt.RoundTripKbn == "3")
            {
                // In mode "3", the order picks the item store. An empty order or "1" uses
                // DtaFOBItm, "2" uses DtaSOBItm, and "3" uses DtaTOBItm. Any other order leaves
                // isOtoKyu false.
                if (string.IsNullOrEmpty(dtaScrStt.OrderHope) || dtaScrStt.OrderHope == "1")
                {
                    if (dtaScrStt.OtokyuSyoKbnSelectInfos != null)
                    {
                        if (dtaScrStt.OtokyuSyoKbnSelectInfos.Where(hope => hope.OrderHope != "1").Count() != 0)
                        {

                            isOtoKyu = true;
                        }
                    }
                    //　団7体割かつ外国人割の場合。
                    if (dtaScrStt.SelectTicketDiscountKbn == "1" || dtaScrStt.SelectTicketDiscountKbn == "2")
                    {
                        isOtoKyu = true;
                    }
                    //　団7体割かつ外国人折戻の場合。
                    else if (localDataStore.GetDataStore<DtaFOBItm>()?.Fobitm?.ExTickets != null && !string.IsNullOrEmpty(SearchOtokyu(localDataStore.GetDataStore<DtaFOBItm>().Fobitm)))
                    {
                        isOtoKyu = true;
                    }
                }
                else if (dtaScrStt.OrderHope == "2")
                {
                    if (dtaScrStt.OtokyuSyoKbnSelectInfos != null)
                    {
                        if (dtaScrStt.OtokyuSyoKbnSelectInfos.Where(hope => hope.OrderHope != "2").Count() != 0)
                        {

                            isOtoKyu = true;
                        }
                    }

                    if (dtaScrStt.SelectTicketDiscountKbn == "1" || dtaScrStt.SelectTicketDiscountKbn == "2")
                    {
                        isOtoKyu = true;
                    }
                    else if (localDataStore.GetDataStore<DtaSOBItm>()?.Sobitm?.ExTickets != null && !string.IsNullOrEmpty(SearchOtokyu(localDataStore.GetDataStore<DtaSOBItm>().Sobitm)))
                    {
                        isOtoKyu = true;
                    }
                }
                else if (dtaScrStt.OrderHope == "3")
                {
                    if (dtaScrStt.OtokyuSyoKbnSelectInfos != null)
                    {
                        if (dtaScrStt.OtokyuSyoKbnSelectInfos.Where(hope => hope.OrderHope != "3").Count() != 0)
                        {

                            isOtoKyu = true;
                        }
                    }

                    if (dtaScrStt.SelectTicketDiscountKbn == "1" || dtaScrStt.SelectTicketDiscountKbn == "2")
                    {
                        isOtoKyu = true;
                    }
                    else if (localDataStore.GetDataStore<DtaTOBItm>()?.Tobitm?.ExTickets != null && !string.IsNullOrEmpty(SearchOtokyu(localDataStore.GetDataStore<DtaTOBItm>().Tobitm)))
                    {
                        isOtoKyu = true;
                    }
                }
            }

            // Items are changed in place, so the returned collection holds these same objects with
            // their updated flags.
            foreach (var item in showData)
            {
                // SelectOtokyuSyoKbn is tested first. The ticket-discount code is tested only when
                // that value is empty or matches the row. For example, with a selected code of
                // "1", a row code of "1" and a ticket discount of "2", the row is disabled by the
                // second test.
                if (isOtoKyu && item.KiwariKubun == "10")
                {
                    if (!string.IsNullOrEmpty(dtaScrStt.SelectOtokyuSyoKbn) && item.OtokyuSyoKbn != dtaScrStt.SelectOtokyuSyoKbn)
                    {
                        item.IsCheckedEnabled = false;
                        // Setting IsDiscountVisible to true takes the row out of the candidate
                        // rows counted after the loop, which keep only rows where it is false.
                        item.IsDiscountVisible = true;
                    }
                    else if (!string.IsNullOrEmpty(dtaScrStt.SelectTicketDiscountKbn) && item.OtokyuSyoKbn != dtaScrStt.SelectTicketDiscountKbn)
                    {
                        item.IsCheckedEnabled = false;
                        item.IsDiscountVisible = true;
                    }
                }

                // Each row gets the shared view-model command, so a tap on any row goes through
                // ChoiceDiscountCommand.
                item.ChoiceDiscountCommand = ChoiceDiscountCommand;
                //データ取込時、往路報、復路発駅情報を確認し、遠隔地2割引対象ではない場合、該当の割引を表示対象から除外してください。
                //1.往路発駅、および往路着駅が東京側ではない場合は復路締切駅が東京でなければ表示しない
                //2.往路発駅、および往路着駅が東京側で復路の発駅が東京側ではないのであれば、着駅が東京でなければ表示しない
                if (!(dtaScrStt.RoundTripKbn == "2") || localDataStore.GetDataStore<DtaTRList>().KaishiFlg == true)
                {
                    SetDaikyuDisable(item, _discountRateInfoList);
                    SetDaikyuDisable(item, _discountRateInfoReturnList);
                }
                // On a reserved route, the row whose KikakuCode matches the reserved code is
                // checked and re-enabled, overriding any earlier disabling, and every other row is
                // disabled.
                if (rosenArea.ReservedFlag)
                {
                    if (rosenArea.ReservedKikakuCode == item.KikakuCode)
                    {
                        item.CheckFlag = true;
                        item.IsCheckedEnabled = true;
                        if (item.OtokyuSyoKbn == eRyowari.WARIBIKI1.EnumToString() || item.OtokyuSyoKbn == eRyowari.WARIBIKI2.EnumToString())
                        {
                            // For WARIBIKI1 or WARIBIKI2 rows, the reserved row's code is recorded
                            // on aEntity, so later choice checks compare against it.
                            aEntity.ChoiceOtoKyuKbn = item.OtokyuSyoKbn;
                        }

                    }
                    else
                    {
                        item.IsCheckedEnabled = false;
                        item.IsDiscountVisible = true;
                    }
                }



                #region 団6体
                // reservationKind is not reset for each item, so once it is set by one item it stays set
                // for the following items and for the error check after the loop.
                string roundTripKbn = localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn;
                // 2. 往路の団7・団6特例がある場合復路は表示しない。→判定はしなくてよし
                // 3. 団6体チェックボックスが押下された場合は行わない。押されてないのでデータ確認しましょう
                if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "8")
                {
                    // In operation mode "8", the reservation kind comes from the NADtil
                    // reservations, using the first one with OfukuKbn "1".
                    if (localDataStore.GetDataStore<DtaNadtil>() != null && localDataStore.GetDataStore<DtaNadtil>().Reservations != null && localDataStore.GetDataStore<DtaNadtil>().Reservations.Count() != 0)
                    {

                        var outwardReservation = localDataStore.GetDataStore<DtaNadtil>().Reservations.ToList().Where(x => x.OfukuKbn == "1").FirstOrDefault();

                        if (outwardReservation != null)
                        {
                            // The row's EndSection.KEkiCd is passed as kCode and its
                            // Section.JEkkiCd as jCode. GetNADtilSection compares these with a
                            // section's JekiCd and KekiCd.
                            var reservedSection = GetNADtilSection(item.EndSection.KEkiCd, item.Section.JEkkiCd, outwardReservation);
                            // reservationKind 1 marks a reservation under a KikakuCode in inKikaku, and 2
                            // marks a general reservation; if no section matches, the flag keeps
                            // its earlier value.
                            if (reservedSection != null && inKikaku.Contains(reservedSection.RyoukinKikakucd))
                            {
                                //団6体予約
                                reservationKind = 1;
                            }
                            else if (reservedSection != null && inKikaku.Contains(reservedSection.RyoukinKikakucd) != true)
                            {
                                //一般予約
                                reservationKind = 2;
                            }
                        }

                    }
                }
                else if (roundTripKbn == "3")
                {
                    // In mode "3" outside operation mode "8", the ex-tickets of the store picked
                    // by the order decide the kind. If that store has no tickets, reservationKind
                    // keeps its earlier value.
                    ItemsExTicket[] exTickets = null;
                    //まずは往路復路の
                    var orderHope = localDataStore.GetDataStore<DtaScrStt>().OrderHope;
                    if (string.IsNullOrEmpty(orderHope) || orderHope == "1")
                    {
                        if (localDataStore.GetDataStore<DtaFOBItm>() != null && localDataStore.GetDataStore<DtaFOBItm>().Fobitm != null
                        && localDataStore.GetDataStore<DtaFOBItm>().Fobitm.ExTickets != null)
                        {
                            exTickets = localDataStore.GetDataStore<DtaFOBItm>().Fobitm.ExTickets;
                        }
                    }
                    else if (orderHope == "2")
                    {
                        if (localDataStore.GetDataStore<DtaSOBItm>() != null && localDataStore.GetDataStore<DtaSOBItm>().Sobitm != null
                        && localDataStore.GetDataStore<DtaSOBItm>().Sobitm.ExTickets != null)
                        {
                            exTickets = localDataStore.GetDataStore<DtaSOBItm>().Sobitm.ExTickets;
                        }
                    }
                    else if (orderHope == "3")
                    {
                        if (localDataStore.GetDataStore<DtaTOBItm>() != null && localDataStore.GetDataStore<DtaTOBItm>().Tobitm != null
                        && localDataStore.GetDataStore<DtaTOBItm>().Tobitm.ExTickets != null)
                        {
                            exTickets = localDataStore.GetDataStore<DtaTOBItm>().Tobitm.ExTickets;
                        }
                    }

                    if (exTickets != null)
                    {
                        // Only the first ticket is examined; an empty array counts as a general
                        // reservation.
                        var ticket = exTickets.FirstOrDefault();

                        if (ticket != null)
                        {
                            // Any facility on that ticket whose RyoKikakuCd is in inKikaku makes
                            // the whole ticket count as a reservation under those codes.
                            var exFac = ticket.ExFacilities.Where(x => inKikaku.Contains(x.RyoKikakuCd));

                            if (exFac.Count() != 0)
                            {
                                //団6体予約
                                reservationKind = 1;
                            }
                            else
                            {
                                //一般予約
                                reservationKind = 2;
                            }
                        }
                        else
                        {
                            //一般予約
                            reservationKind = 2;
                        }
                    }

                }
                // 4. 団6体の予約済確認が未完了の場合は選択できない。
                //団6体
                if (reservationKind == 1)
                {
                    if (inKikaku.Contains(item.KikakuCode) != true)
                    {
                        item.IsCheckedEnabled = false;
                        item.IsDiscountVisible = true;
                        // In the inKikaku branch, continue skips the general branch; enabledCount counts
                        // enabled items that have VacantSeat false and feeds the all-disabled
                        // error after the loop.
                        continue;
                    }

                    if (item.IsCheckedEnabled && !item.VacantSeat)
                        enabledCount++;

                    continue;
                }
                // 5. 往路で団6体の適用がされなかった場合は以後の席種は選択できない。
                //一般
                else if (reservationKind == 2)
                {
                    // For a general reservation, rows outside inKikaku are left as they are, while
                    // rows under an inKikaku code are disabled and marked.
                    if (inKikaku.Contains(item.KikakuCode) != true)
                        continue;

                    item.IsCheckedEnabled = false;
                    item.IsDiscountVisible = true;
                }
                #endregion
            }
            // With no rows, nothing here changes. Otherwise, exactly one row with
            // IsDiscountVisible false is auto-checked when its VacantSeat is false. For example,
            // with three rows where two were marked, the third is checked and counted in
            // enabledCount.
            if (showData.Count != 0)
            {
                var visibleItems = showData.Where(x => x.IsDiscountVisible == false).ToArray();
                if (visibleItems.Count() == 1)
                {
                    if (visibleItems[0].VacantSeat == false)
                    {
                        visibleItems[0].IsCheckedEnabled = true;
                        visibleItems[0].CheckFlag = true;
                        enabledCount++;
                        if (visibleItems[0].OtokyuSyoKbn == eRyowari.WARIBIKI1.EnumToString() || visibleItems[0].OtokyuSyoKbn == eRyowari.WARIBIKI2.EnumToString())
                        {
                            aEntity.ChoiceOtoKyuKbn = visibleItems[0].OtokyuSyoKbn;
                        }

                        //表示されている路線に関して全て乗車不可の場合で　１列車選択かつ乗車可の場合はチェックを入れて次画面に遷移する
                        //画面表示時点でチェック対象があった場合は表示されている金額、ポイントを表示する
                        //1. 全路線が乗車不可でない場合は何もしない。
                        //2. 全ての路線が乗車可で無い場合は何もしない。
                        //3. 列車ボタンが2つ以上ある場合は何もしない。
                        //4. 正常ボタン数が1つの場合は列車ボタンを選択する。
                        //5. 金額ポイント表示欄を表示する。(領収書の表示とかボタンも対象かな？)
                        if (_entity.RouteInformationAreaInfo.Where(x => x.RosenIsSelected && x.StrainSkbt == "1").Count() == _entity.RouteInformationAreaInfo.Where(x => x.StrainSkbt == "1").Count())
                        {
                            _entity.IsVisiableGridAmountAndPointScheduled = true;
                            EnableBottomButton(_entity, true);
                        }
                    }
                }
                else
                {
                    // Zero or several candidate rows hide the grid and disable the bottom buttons.
                    // A single candidate with VacantSeat true reaches neither branch and changes
                    // nothing.
                    _entity.IsVisiableGridAmountAndPointScheduled = false;
                    EnableBottomButton(_entity, false);
                }
            }

            // The all-disabled check runs only for a reservation under inKikaku codes, with
            // enabledCount covering both loop counts and the auto-check above.
            if (reservationKind == 1)
            {
                //選択され予約済みの確認箇所
                if (rosenArea.ReservedFlag && inKikaku.Contains(rosenArea.ReservedKikakuCode))
                {
                    //存在しない場合非表示
                    ConsoleLog.WriteLine("not display business error screen");
                }
                else
                {
                    // When enabledCount is 0, no selectable inKikaku item is left, so the
                    // all-products-disabled event is raised; a reserved route under an inKikaku
                    // code skips this event.
                    if (enabledCount == 0)
                        ViewModelSelfEvent(ERROR_ALL_PRODUCTS_DISABLE);
                }

            }

            // The list's items are copied into a new ObservableCollection, which shares the item
            // objects with showData.
            return new ObservableCollection<VacantSeatDataType>(showData);
        }

        /// <summary>
        /// NADtilデータをRESERVEKUKAN_LISTから対象の区間を取得する
        /// </summary>
        /// <param name="kCode"></param>
        /// <param name="jCode"></param>
        /// <param name="reserveKukanList"></param>
        /// <returns></returns>
        private NADtilSection GetNADtilSection(string kCode, string jCode, NADtilReservation reservation)
        {
            // Returns the first matching section, or null when Sections is null or nothing
            // matches.
            NADtilSection sectionNADtil = null;

            if (reservation.Sections == null)
            {
                return sectionNADtil;
            }
            //sectionの数
            foreach (NADtilSection section in reservation.Sections)
            {
                // A section within one route matches when its own JekiCd equals kCode and its own
                // KekiCd equals jCode.
                if (section.RosenNoS == section.RosenNoE)
                {
                    if (section.JekiCd == kCode && section.KekiCd == jCode)
                    {
                        sectionNADtil = section;
                    }
                }
                else
                {
                    // A section spanning routes is matched through its start and end routes: the
                    // first section whose RosenNo is RosenNoS supplies JekiCd, and the first whose
                    // RosenNo is RosenNoE supplies KekiCd.
                    var startSection = reservation.Sections.Where(x => x.RosenNo == section.RosenNoS).FirstOrDefault();
                    var endSection = reservation.Sections.Where(x => x.RosenNo == section.RosenNoE).FirstOrDefault();
                    // A missing start or end section makes its compared code null, so the spanning
                    // section fails to match unless kCode or jCode is itself null.
                    if (startSection?.JekiCd == kCode && endSection?.KekiCd == jCode)
                    {
                        sectionNADtil = section;
                    }
                }

                if (sectionNADtil != null)
                {
                    // The loop stops at the first match, so a later section with the same codes is
                    // never returned.
                    break;
                }
            }
            return sectionNADtil;
        }
    }
}
