/*
 * Builds the discount area for one route entry and totals the discounted prices and points across
 * route entries. CreateWaribikiArea uses funcType to choose a ticket lookup: the two-segment
 * GetExTicketData or the three-segment GetExTicketDataCalculate. It then loads seat rows, sets
 * selection and visibility flags on the page entity, and attaches a Discount object to rosenArea.
 * Both lookups deep-copy the stored DtaItems and find the ticket whose route numbers and station
 * codes match. They filter its facilities by the seat-type codes from GetWakuCollection and keep
 * plan "10" facilities only under extra conditions. CalculateTotalWaribikiPrice later reads the
 * CheckFlag values that CreateWaribikiArea set on each area's binding context.
 */
using CommunityToolkit.Maui.Core.Extensions;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Mopups.Services;
using System.Collections.Generic;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167
{
    public partial class QREquipmentCommodityPageViewModel
    {

        /// <summary>
        /// 割引の情報を調書し、割引表示エリアを作成する。
        /// </summary>
        private QRRouteInformationAreaEntity CreateWaribikiArea(QREquipmentCommodityPageEntity entity, QRRouteInformationAreaEntity rosenArea, int funcType)
        {
            // Both branches replace this initial instance. funcType 1 selects the lookup spanning
            // the two preceding route numbers; any other value selects the lookup spanning one.
            ItemsExTicket itemsExTicket = new ItemsExTicket();
            if (funcType == 1)
            {
                itemsExTicket = GetExTicketDataCalculate(entity, rosenArea);
            }
            else
            {
                itemsExTicket = GetExTicketData(entity, rosenArea);
            }

            // Null means no ticket matched, or no facility survived filtering. The caller gets
            // null, and rosenArea is not modified.
            if (itemsExTicket == null)
            {
                return null;
            }

            List<VacantSeatDataType> vacantSeatInfomationList = new List<VacantSeatDataType>();
            if (funcType == 1)
            {
                vacantSeatInfomationList = GetVacancySeatInfomationDiscountAreaCalculate(itemsExTicket, entity, rosenArea);
            }
            else
            {
                vacantSeatInfomationList = GetVacancySeatInfomationDiscountArea(itemsExTicket, entity, rosenArea);
            }

            // 割引の乗車区間に空席情報行の取得
            QRRouteInformationAreaEntity.Discount discount = new QRRouteInformationAreaEntity.Discount();
            if (vacantSeatInfomationList.Count != 0)
            {
                // IsCheckedEnabled 設定
                // 各車両のあきをチェックする
                var vacantSheatInfomationVacantSeats = vacantSeatInfomationList.Where(x => !x.VacantSeat).ToArray();
                // A row is checked and enabled automatically only when exactly one such row
                // exists. With zero or several rows, the amount grid is hidden and the bottom
                // buttons are disabled. For example, two rows go to the else branch.
                if (vacantSheatInfomationVacantSeats.Count() == 1)
                {
                    if (!vacantSheatInfomationVacantSeats[0].VacantSeat)
                    {
                        vacantSheatInfomationVacantSeats[0].IsCheckedEnabled = true;
                        vacantSheatInfomationVacantSeats[0].CheckFlag = true;

                        VacantSeatDataType temp = vacantSheatInfomationVacantSeats[0];
                        // ChoiceOtoKyuKbn is overwritten only when the row's code equals one of
                        // the two eRyowari strings; otherwise it keeps its previous value.
                        if (temp.OtokyuSyoKbn == EnumProccessor.EnumToString(eRyowari.OtoKyu) ||
                            temp.OtokyuSyoKbn == EnumProccessor.EnumToString(eRyowari.SyoKyu))
                        {
                            entity.ChoiceOtoKyuKbn = temp.OtokyuSyoKbn;
                        }

                        // 全ての割引区間の料金が空席がある場合、新幹線特急料金と合算で金額及び外貨画面を表示する。
                        if (entity.RouteInformationAreaInfo.Where(x => x.RosenIsSelected && x.StrainSkbt == "1").Count() == entity.RouteInformationAreaInfo.Where(x => x.StrainSkbt == "1").Count())
                        {
                            entity.IsVisiableGridAmountAndPointScheduled = true;
                            EnableBottomButton(entity, true);
                        }
                    }
                }
                else
                {
                    entity.IsVisiableGridAmountAndPointScheduled = false;
                    EnableBottomButton(entity, false);
                }

                // The latched areas, ordered by RosenNo, give the section text from the first
                // departure to the last arrival. First() throws InvalidOperationException if no
                // area has LatchFlag set, so at least one is required whenever rows exist.
                IOrderedEnumerable<QRRouteInformationAreaEntity> latchInfoList = entity.RouteInformationAreaInfo.Where(x => x.LatchFlag).OrderBy(x => x.RosenNo);

                discount.DepartureToArrivalText = string.Format(LATCH_SECTION_FORMAT, latchInfoList.First().DepartEkiName, latchInfoList.Last().ArriveEkiName);

                // Only the first row's LatchFlag decides whether the header comment and the latch
                // description are filled.
                if (vacantSeatInfomationList[0].LatchFlag)
                {
                    // 割引エリアのヘッダー部の特記事項
                    discount.DiscountHeaderComment = Constant.str_Guidance_DSAJS107_2;

                    // 割引エリアの割引説明の文言
                    discount.LatchDescription = Constant.str_Guidance_DSAJS107_3;
                }
                // IsShowDisableCalculate is set only in the three-segment mode, and only when rows
                // exist.
                if (funcType == 1)
                {
                    discount.IsShowDisableCalculate = true;
                }
            }
            else
            {
                // With no rows, the section text is the literal "Null", and the other Discount
                // fields keep their defaults.
                discount.DepartureToArrivalText = "Null";
            }

            // 割引エリアの空席情報のリストをBindingContextに渡す
            discount.ViewDisCountBindingContext = vacantSeatInfomationList;

            // 割引の乗車区間にViewの取得
            discount.ViewDisCount = ViewDisCount(vacantSeatInfomationList, rosenArea, entity);
            // rosenArea is mutated in place and then returned, so any other reference to the same
            // entry also sees the new Discounts.
            rosenArea.Discounts = discount;
            // 割引区間の料金及びラベルが表示される
            rosenArea.Discounts.IsShowDisCountContent = true;
            return rosenArea;
        }

        /// <summary>
        /// 割引区間の特急料金合計とポイント数を計算する。
        /// </summary>
        /// <param name="rosenArea">特急料金エリアリスト</param>
        /// <returns></returns>
        private (int totalPrice, int totalUsePoint, int totalGetPoint) CalculateTotalWaribikiPrice(List<QRRouteInformationAreaEntity> rosenArea)
        {
            // resultFlag is true when any StrainSkbt "1" area is not latched. In that case the
            // regular price and get points for the whole list are added, and use points are reset
            // to zero. Example: discount totals of (5000, 200, 50) plus regular values of 3000 and
            // 30 give (8000, 0, 80).
            var resultFlag = rosenArea.Where(item => !item.LatchFlag && item.StrainSkbt == "1").Count() != 0;
            (int totalPrice, int totalUsePoint, int totalGetPoint) result = CalculateWaribikiAreaTotalPrice(rosenArea);
            if (resultFlag)
            {
                result.totalPrice += this.CalculateTotalPrice(rosenArea.ToList());
                result.totalUsePoint = 0;
                result.totalGetPoint += this.CalculateTotalGetPoint(rosenArea.ToList());
            }

            return result;
        }

        /// <summary>
        /// 割引区間の特急料金合計とポイント数を計算する。
        /// </summary>
        /// <param name="rosenList">特急料金エリアリスト</param>
        /// <returns></returns>
        private (int totalPrice, int totalUsePoint, int totalGetPoint) CalculateWaribikiAreaTotalPrice(List<QRRouteInformationAreaEntity> rosenList)
        {
            int retPrice = 0;
            int retUse = 0;
            int retGet = 0;

            // Areas without Discounts or without a binding context are skipped through the
            // null-conditional calls. Only rows with CheckFlag true add to the totals.
            rosenList.ToList().ForEach(rosen =>
            {
                rosen.Discounts?.ViewDisCountBindingContext?.ForEach(viewBind =>
                {
                    if (viewBind?.CheckFlag == true)
                    {
                        // The display suffix and the thousands separators are stripped before
                        // conversion. "12,340円" becomes 12340, and "(1,200pt利用)" becomes 1200.
                        // GetPoint is already an int and is added as is.
                        retPrice += Functions.ToInt(viewBind.Price.Replace("円", string.Empty).Replace(",", string.Empty));
                        retUse += Functions.ToInt(viewBind.UsePoint.Replace("pt利用)", string.Empty).Replace("(", string.Empty).Replace(",", string.Empty));
                        retGet += viewBind.GetPoint;
                    }
                });
            });

            return (retPrice, retUse, retGet);
        }

        private ItemsExTicket GetExTicketData(QREquipmentCommodityPageEntity aEntity, QRRouteInformationAreaEntity rosenArea)
        {
            // entityJ is the StrainSkbt "1" area one route number before rosenArea, and entityK is
            // the area at rosenArea. FirstOrDefault may return null, but GetWakuCollection and the
            // ticket query dereference both values, so both areas must exist.
            var entityJ = aEntity.RouteInformationAreaInfo.Where(item => item.RosenNo == rosenArea.RosenNo - 1 && item.StrainSkbt == "1").FirstOrDefault();
            var entityK = aEntity.RouteInformationAreaInfo.Where(item => item.RosenNo == rosenArea.RosenNo && item.StrainSkbt == "1").FirstOrDefault();
            string shubetuFirst = GetWakuCollection(entityJ);
            string shubetuSecond = GetWakuCollection(entityK);

            // The store is deep-copied, so assigning ExFacilities below changes only this copy. A
            // ticket matches on its start route, end route, departure code and arrival code.
            var items = localDataStore.GetDataStore<DtaItems>().DeepCopy<DtaItems>().ExTickets.Where(data => data.RosenB == entityJ.RosenNo
                            && data.RosennE == entityK.RosenNo
                            && data.JEkico == entityJ.JCode
                            && data.KEkiCd == entityK.KCode).FirstOrDefault();

            if (items == null)
            {
                return null;
            }

            // itemTemp only holds the prefiltered facilities. The final filtered array is written
            // back to items, which is what the method returns.
            ItemsExTicket itemTemp = items.DeepCopy<ItemsExTicket>();

            // A facility is kept only if its first and second seat types match the two segments'
            // frame codes, its discount type equals PRICE_DISCOUNT_TYPE, and its QR flag is true.
            itemTemp.ExFacilities = items.ExFacilities.Where(data => data.SeSyubetu1 == shubetuFirst
                                                                                                                && data.SeSyubetu2 == shubetuSecond
                                                                                                                && data.RyoWbSbt == PRICE_DISCOUNT_TYPE
                                                                                                                && data.FacilityQrFlg == true)?.ToArray();

            List<ItemsExFacility> outList = new List<ItemsExFacility>();

            // Each hit count is the number of plan "10" discount-fare tickets whose code appears
            // in the matching code list. Each count is computed only when _shubetuCollection
            // contains "1" or "2" respectively, and otherwise stays 0.
            int hitCount_Middle = 0;
            int hitCount_Zipangu = 0;
            if (_shubetuCollection.Any(x => x == "1"))
            {
                hitCount_Middle = _dtaItems.DiscountFareTickets.Where(x => x.DiscountPlan == "10" && _discountCodeMiddleList.Any(y => y == x.DiscountCode)).Count();
            }

            if (_shubetuCollection.Any(x => x == "2"))
            {
                hitCount_Zipangu = _dtaItems.DiscountFareTickets.Where(x => x.DiscountPlan == "10" && _discountCodeZipanguList.Any(y => y == x.DiscountCode)).Count();
            }

            // Facilities whose RyoKiwariKbn is not "10" always pass. A "10" facility passes only
            // if a hit count is positive, Child is null or 0, and its OtokyuSyoKbn appears in
            // _shubetuCollection. For example, Child = 1 drops every "10" facility.
            foreach (var item in itemTemp.ExFacilities)
            {
                if (item.RyoKiwariKbn == "10")
                {
                    if (hitCount_Middle > 0 || hitCount_Zipangu > 0)
                    {
                        if (localDataStore.GetDataStore<DtaPHCond>().Child == null || localDataStore.GetDataStore<DtaPHCond>().Child == 0)
                        {
                            if (_shubetuCollection.Contains(item.OtokyuSyoKbn))
                                outList.Add(item);
                        }
                    }
                }
                else
                {
                    outList.Add(item);
                }
            }

            items.ExFacilities = outList.ToArray();

            // When nothing is left, an alert shows the stored comment for key "018040". PushAsync
            // is not awaited, so null is returned while the popup opens.
            if (items.ExFacilities.Count() == 0)
            {
                string massage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018040");
                PopUpAlertDlog dialog = new PopUpAlertDlog(null, massage, "OK", null, ShowSystemAlertDialog);
                MopupService.Instance.PushAsync(dialog);
                return null;
            }

            return items;
        }

        private ItemsExTicket GetExTicketDataCalculate(QREquipmentCommodityPageEntity aEntity, QRRouteInformationAreaEntity rosenArea)
        {
            // The three areas sit at rosenArea.RosenNo minus 2, minus 1, and at rosenArea itself.
            // The ticket is matched from the first area's start to the last area's end, and all
            // three areas must exist.
            var entityJ = aEntity.RouteInformationAreaInfo.Where(item => item.RosenNo == rosenArea.RosenNo - 2 && item.StrainSkbt == "1").FirstOrDefault();
            var entityL = aEntity.RouteInformationAreaInfo.Where(item => item.RosenNo == rosenArea.RosenNo - 1 && item.StrainSkbt == "1").FirstOrDefault();
            var entityK = aEntity.RouteInformationAreaInfo.Where(item => item.RosenNo == rosenArea.RosenNo && item.StrainSkbt == "1").FirstOrDefault();
            string shubetuFirst = GetWakuCollection(entityJ);
            string shubetuSecond = GetWakuCollection(entityL);
            string shubetuThird = GetWakuCollection(entityK);

            var items = localDataStore.GetDataStore<DtaItems>().DeepCopy<DtaItems>().ExTickets.Where(data => data.RosenB == entityJ.RosenNo
                            && data.RosennE == entityK.RosenNo
                            && data.JEkico == entityJ.JCode
                            && data.KEkiCd == entityK.KCode).FirstOrDefault();
            if (items == null)
            {
                return null;
            }
            // In this version the seat-type filter is applied to items before copying, using all
            // three segments' frame codes. The copy is then filtered by discount type and QR flag.
            items.ExFacilities = items.ExFacilities.Where(data => data.SeSyubetu1 == shubetuFirst
                                                                && data.SeSyubetu2 == shubetuSecond
                                                                && data.SeSyubetu3 == shubetuThird).ToArray();

            ItemsExTicket itemTemp = items.DeepCopy<ItemsExTicket>();

            itemTemp.ExFacilities = items.ExFacilities.Where(data => data.RyoWbSbt == PRICE_DISCOUNT_TYPE
                                                                                                                && data.FacilityQrFlg == true)?.ToArray();
            List<ItemsExFacility> outList = new List<ItemsExFacility>();
            int hitCount_Middle = 0;
            int hitCount_Zipangu = 0;
            if (_shubetuCollection.Any(x => x == "1"))
            {
                hitCount_Middle = _dtaItems.DiscountFareTickets.Where(x => x.DiscountPlan == "10" && _discountCodeMiddleList.Any(y => y == x.DiscountCode)).Count();
            }

            if (_shubetuCollection.Any(x => x == "2"))
            {
                hitCount_Zipangu = _dtaItems.DiscountFareTickets.Where(x => x.DiscountPlan == "10" && _discountCodeZipanguList.Any(y => y == x.DiscountCode)).Count();
            }

            foreach (var item in itemTemp.ExFacilities)
            {
                if (item.RyoKiwariKbn == "10")
                {
                    if (hitCount_Middle > 0 || hitCount_Zipangu > 0)
                    {
                        if (localDataStore.GetDataStore<DtaPHCond>().Child == null || localDataStore.GetDataStore<DtaPHCond>().Child == 0)
                        {
                            if (_shubetuCollection.Contains(item.OtokyuSyoKbn))
                                outList.Add(item);
                        }
                    }
                }
                else
                {
                    outList.Add(item);
                }
            }

            items.ExFacilities = outList.ToArray();

            // An empty result calls JudgeMobileAppNoAvailable2 instead of pushing an alert popup.
            if (items.ExFacilities.Count() == 0)
            {
                JudgeMobileAppNoAvailable2();
                return null;
            }

            return items;
        }

        /// <summary>
        /// Returns the code of the first selected horizontal frame in a fixed priority order: the
        /// two Haza facilities give "3", the two Roza facilities give "1", Aza gives "7", and Free
        /// gives "9". If none is selected, an empty string is returned. If both a Haza and a Roza
        /// frame are selected, "3" wins.
        /// </summary>
        private string GetWakuCollection(QRRouteInformationAreaEntity rosenArea)
        {
            if (rosenArea.HazaFacility != null
                && rosenArea.HazaFacility.WakuForHorizontal != null
                && rosenArea.HazaFacility.WakuForHorizontal.IsSelected)
            {
                return "3";
            }
            else if (rosenArea.HazaTrainDeskFacility != null
                && rosenArea.HazaTrainDeskFacility.WakuForHorizontal != null
                && rosenArea.HazaTrainDeskFacility.WakuForHorizontal.IsSelected)
            {
                return "3";
            }
            else if (rosenArea.RozaFacility != null
                && rosenArea.RozaFacility.WakuForHorizontal != null
                && rosenArea.RozaFacility.WakuForHorizontal.IsSelected)
            {
                return "1";
            }
            else if (rosenArea.RozaTrainDeskFacility != null
                && rosenArea.RozaTrainDeskFacility.WakuForHorizontal != null
                && rosenArea.RozaTrainDeskFacility.WakuForHorizontal.IsSelected)
            {
                return "1";
            }
            else if (rosenArea.AzaFacility != null
                && rosenArea.AzaFacility.WakuForHorizontal != null
                && rosenArea.AzaFacility.WakuForHorizontal.IsSelected)
            {
                return "7";
            }
            else if (rosenArea.FreeFacility != null
                && rosenArea.FreeFacility.WakuForHorizontal != null
                && rosenArea.FreeFacility.WakuForHorizontal.IsSelected)
            {
                return "9";
            }

            return string.Empty;
        }

    }
}
