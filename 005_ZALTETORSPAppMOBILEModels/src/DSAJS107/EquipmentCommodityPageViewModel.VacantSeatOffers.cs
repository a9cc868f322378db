/*
 * Builds the list of discounted seat offers for one ticket item whose journey spans a start, a
 * middle and an end route section. For each section it picks one facility by facility type and
 * incidental value, and pairs the item's facilities with that facility's slots. It then keeps only
 * the slots found in all three sections and attaches the display and discount data from the local
 * Kiwaridisp table. Categories that occur more than once are reduced to one entry, except
 * BestPoint, which keeps every entry; the other categories pass through as they are. Price and
 * points are then computed for every entry, and the result is returned sorted by display order.
 */
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTS;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107
{
    /// <summary>
    /// 車両・設備画面ViewModel
    /// </summary>
    public partial class EquipmentCommodityPageViewModel : BusinessViewModel,
        ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        /// <summary>
        /// 割引ありの割引区域計算
        /// </summary>
        /// <param name="targetItem">対象明細</param>
        /// <param name="rosenArea">経路情報割引区域対象エンティティ</param>
        private List<VacantSeatDataType>? GetVacancySeatInfomationDiscountAreaCalculate(ItemsExTicket targetItem, EquipmentCommodityPageEntity aEntity, RouteInformationAreaEntity rosenArea)
        {
            // 予約有無
            bool resevFlg = false;

            // 予約区分が対象の場合
            if (localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == eReservationKbn.ハズレ無.EnumToString() || localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == eReservationKbn.はずれ有.EnumToString())
            {
                // When the reservation category is either of these two values, the flag forces
                // blnvacantSeat and VacantSeat to false on every offer, so no offer in the result
                // is marked.
                resevFlg = true;
            }

            // 開始辞書アイテム取得
            ItemsSection? startSection = InnerData.sections.Where(item => item.RosenNo == targetItem.RosenB).FirstOrDefault();
            // Only the first ExFacility's SeSyubetu1 is used to pick the start facility. If
            // ExFacilities is empty this is null, and the match below then needs a facility whose
            // SeShubetu is also null.
            string? startShubetu1 = targetItem.ExFacilities.Select(item => item.SeSyubetu1).FirstOrDefault();
            //付随情報取得
            string incidentalFirst = GetIncidentalFirst(aEntity, rosenArea);
            // If the start section or a facility of that type and incidental value is missing,
            // the Join below gets no slots and no options are returned. The same holds for
            // middleSe and endSe.
            ItemsFacility startSe = startSection?.Facilities.Where(item => (item.SeShubetu == startShubetu1) &&
               item.Incidental == incidentalFirst).FirstOrDefault();
            

            //割引区分未設定の場合は0を設定
            foreach (ItemsExFacility item in targetItem.ExFacilities)
            {
                // Facilities without a discount category get "0", and the change stays on
                // targetItem's own objects. They can then match Kiwaridisp rows keyed "0" and are
                // grouped under category "0" in the duplicate check.
                if(item.RyoKiwariKbn == null)
                {
                    item.RyoKiwariKbn = "0";
                }
            }

            // Pairs every ExFacility with every slot of startSe that has the same slot type and
            // number, so a duplicated slot yields duplicated rows. The result selector runs only
            // for a matched pair, which requires startSe, so startSection is not null when
            // StrainSkbt is read.
            var startWakus = targetItem.ExFacilities
             .Join(startSe?.Wakus ?? [],
                 ex => new { ex.WkShu, ex.WakuNo },
                 vac => new { vac.WkShu, vac.WakuNo },
                 (ex, vac) => new { Section = startSection,StrainSkbt = startSection.StrainSkbt, exFacility = ex, vacantSeat = vac.VacantSeatStat })
                 .ToList();

            // 中辞書アイテム取得
            ItemsSection? middleSection = InnerData.sections.Where(item => item.RosenNo == targetItem.RosennE - 1).FirstOrDefault();
            // The middle section is the route just before the end route. For example, RosenB = 1
            // and RosennE = 3 give start 1, middle 2 and end 3. With RosenB = 1 and RosennE = 2,
            // start and middle are the same section, though the facility is chosen with SeSyubetu2
            // and the second incidental value.
            string? middleShubetu1 = targetItem.ExFacilities.Select(item => item.SeSyubetu2).FirstOrDefault();
            //付随情報取得
            string incidentalSecond = GetIncidentalSecond(aEntity, rosenArea);
            // The facility is chosen by the first ExFacility's SeSyubetu2 together with the second
            // incidental value. Only the first facility matching both is taken.
            ItemsFacility middleSe = middleSection?.Facilities.Where(item => (item.SeShubetu == middleShubetu1) &&
               item.Incidental == incidentalSecond).FirstOrDefault();
            // As with the start slots, the selector reads middleSection only for matched pairs,
            // and those exist only when middleSe was found in it.
            var middleWakus = targetItem.ExFacilities
             .Join(middleSe?.Wakus ?? [],
                 ex => new { ex.WkShu, ex.WakuNo },
                 vac => new { vac.WkShu, vac.WakuNo },
                 (ex, vac) => new { Section = middleSection, StrainSkbt = middleSection.StrainSkbt, exFacility = ex, vacantSeat = vac.VacantSeatStat })
                 .ToList();

            // 終点辞書アイテム取得
            ItemsSection? endSection = InnerData.sections.Where(item => item.RosenNo == targetItem.RosennE).FirstOrDefault();
            // The end section is the route whose number equals RosennE. The facility type comes
            // from the first ExFacility's SeSyubetu3.
            string? endShubetu1 = targetItem.ExFacilities.Select(item => item.SeSyubetu3).FirstOrDefault();
            //付随情報取得
            string incidentalThrid = GetIncidentalThrid(aEntity, rosenArea);
            // The third incidental value narrows the end facility in the same way as for the start
            // and middle sections.
            ItemsFacility endSe = endSection?.Facilities.Where(item => (item.SeShubetu == endShubetu1) &&
               item.Incidental == incidentalThrid).FirstOrDefault();
            // Produces one row per end-section slot that matches an ExFacility. These rows are
            // then joined with the start and middle rows.
            var endWakus = targetItem.ExFacilities
             .Join(endSe?.Wakus ?? [],
                 ex => new { ex.WkShu, ex.WakuNo },
                 vac => new { vac.WkShu, vac.WakuNo },
                 (ex, vac) => new { Section = endSection, StrainSkbt = endSection.StrainSkbt, exFacility = ex, vacantSeat = vac.VacantSeatStat })
                 .ToList();

            // Start, middle and end slots are matched on discount category, plan code, slot type
            // and slot number, so only a slot present in all three sections becomes an offer. A
            // slot missing from any one section is dropped. The vacancy flag looks at the
            // start, middle and end sections.
            var allWakus = startWakus.Join(middleWakus,
                start => new {
                    start.exFacility.RyoKiwariKbn,
                    start.exFacility.RyoKikakuCd,
                    start.exFacility.WkShu,
                    start.exFacility.WakuNo
                },
                middle => new {
                    middle.exFacility.RyoKiwariKbn,
                    middle.exFacility.RyoKikakuCd,
                    middle.exFacility.WkShu,
                    middle.exFacility.WakuNo
                },
                (start, middle) => new { start, middle })
            .Join(endWakus,
                a => new {
                    a.middle.exFacility.RyoKiwariKbn,
                    a.middle.exFacility.RyoKikakuCd,
                    a.middle.exFacility.WkShu,
                    a.middle.exFacility.WakuNo
                },
                end => new {
                    end.exFacility.RyoKiwariKbn,
                    end.exFacility.RyoKikakuCd,
                    end.exFacility.WkShu,
                    end.exFacility.WakuNo
                },
                (a, end) => new
                {
                    Section = a.start.Section,
                    EndSection = end.Section,
                    StrainSkbt = a.start.StrainSkbt,
                    StartExFacility = a.start.exFacility,
                    MiddleExFacility = a.middle.exFacility,
                    EndExFacility = end.exFacility,
                    blnvacantSeat = (!resevFlg && (a.start.vacantSeat == eSeatsVctType.隣り合せ不可.EnumToString() || a.middle.vacantSeat == eSeatsVctType.隣り合せ不可.EnumToString() || end.vacantSeat == eSeatsVctType.隣り合せ不可.EnumToString()))
                }).ToList();

            // Offers with no Kiwaridisp row for their category and plan code are dropped, and
            // several rows for the same key each yield an offer. The RyoWbSbt filter then keeps
            // only price-discount offers. kubunCnt counts rows of the same category in allWakus,
            // before these filters. Standing-type facilities are never marked in VacantSeat. Rows
            // are ordered by display order, then by discount rate, highest first.
            var scaseList = allWakus
            .Join(localDataBase.GetDataTable<Kiwaridisp>(),
                item => new { Kbn = item.StartExFacility.RyoKiwariKbn, Cd = item.StartExFacility.RyoKikakuCd },
                data => new { Kbn = data.Kiwarikbn, Cd = data.Kikakucd },
                (item, data) => new { item, data }).Where(a => a.item.StartExFacility.RyoWbSbt == PRICE_DISCOUNT_TYPE)
            .Select(a => new
            {
                Section = a.item.Section,
                EndSection = a.item.EndSection,
                LatchFlag = targetItem.LatchFlg,
                StartExFacility = a.item.StartExFacility,
                MiddleExFacility = a.item.MiddleExFacility,
                EndExFacility = a.item.EndExFacility,
                SeSyubetu1 = a.item.StartExFacility.SeSyubetu1,
                StrainSkbt = a.item.StrainSkbt,
                OtokyuSyoKbn = a.item.StartExFacility.OtokyuSyoKbn,
                RyoKiwariKbn = a.item.StartExFacility.RyoKiwariKbn,
                RyoKikakuCode = a.item.StartExFacility.RyoKikakuCd,
                VacantSeat = (a.item.StartExFacility.SeSyubetu1 != eFacilityType.立席.EnumToString()) && (!resevFlg && a.item.blnvacantSeat),
                ShortName = a.data.Kiwaridispshortname,
                WaribikiName = a.data.Kiwaridispname,
                Waribikiritsugaku = a.data.Waribikiritsugaku,
                UsePoint = a.item.StartExFacility.UsePAdult + a.item.StartExFacility.UsePChild,
                GetPoint = a.item.StartExFacility.GetPAdult + a.item.StartExFacility.GetPChild,
                kubunCnt = allWakus.Where(q => q.StartExFacility.RyoKiwariKbn == a.item.StartExFacility.RyoKiwariKbn).Count()
            })
            .OrderBy(ret => ret.StartExFacility.Hyoujijun)
            .ThenByDescending(ret => ret.Waribikiritsugaku).ToList();

            //割引区分重複チェック
            //割引区分が重複しているアイテムを取得
            var DispData = scaseList.Where(c => c.kubunCnt > 1).Select(c => c.StartExFacility.RyoKiwariKbn).Distinct().ToList();

            // Repeated categories are added first and the remaining offers after them. The final
            // sort by Hyojijun is stable, so ties keep this insertion order.
            List<VacantSeatDataType> VacancySeatInformationList = new List<VacantSeatDataType>();

            // Each repeated category is handled once. BestPoint adds all its offers. Any other
            // category adds its highest-rate unmarked offer, or, when every offer is marked, its
            // highest-rate marked offer. Example: category "2" with rates 10, 20 and 30, where 30
            // is marked, yields the 20 offer.
            foreach (var item in DispData)
            {
                // OrderByDescending is stable, so among equal rates the offer that comes first in
                // the display order wins. This candidate is computed before the BestPoint check
                // but is used only by the last two branches.
                var dispData = scaseList.Where(c => c.StartExFacility.RyoKiwariKbn == item && c.VacantSeat == false).OrderByDescending(c => c.Waribikiritsugaku).FirstOrDefault();
                //割引区分がベストポイントの場合は全件を出力する
                if (item == Category.BestPoint.EnumToString())
                {

                    // Where returns a sequence, possibly empty. An empty one adds nothing, and
                    // marked BestPoint offers are added along with unmarked ones.
                    var bestpointdispData = scaseList.Where(x => x.StartExFacility.RyoKiwariKbn == Category.BestPoint.EnumToString());

                    if(bestpointdispData != null)
                    {
                        // BestPoint entries copy the offer's own category, plan code, rate and
                        // names. No "999" lookup is done for them.
                        foreach(var ml in bestpointdispData)
                        {
                            // Each BestPoint offer becomes its own selectable entry, with points
                            // summed over adult and child values.
                            VacancySeatInformationList.Add(new VacantSeatDataType
                            {
                                Section = ml.Section,
                                EndSection = ml.EndSection,
                                LatchFlag = targetItem.LatchFlg,
                                StartExFacility = ml.StartExFacility,
                                EndExFacility = ml.EndExFacility,
                                StrainSkbt = ml.StrainSkbt,
                                Hyojijun = ml.StartExFacility.Hyoujijun,
                                OtokyuSyoKbn = ml.StartExFacility.OtokyuSyoKbn,
                                KiwariKubun = ml.StartExFacility.RyoKiwariKbn,
                                KikakuCode = ml.StartExFacility.RyoKikakuCd,
                                VacantSeat = ml.VacantSeat,
                                UsePoint = (ml.StartExFacility.UsePAdult + ml.StartExFacility.UsePChild).ToString(),
                                GetPoint = ml.StartExFacility.GetPAdult + ml.StartExFacility.GetPChild,
                                Waribikiritsugaku = ml.Waribikiritsugaku,
                                WaribikiName = ml.WaribikiName,
                                ShortName = ml.ShortName,
                                IsCheckedEnabled = true,
                            });
                        }
                    }
                }
                else if(dispData == null)
                {
                    // Reached only when every offer of this category is marked. The highest-rate
                    // marked offer is taken, so the category still appears, carrying VacantSeat =
                    // true.
                    var allDispData = scaseList.Where(c => c.StartExFacility.RyoKiwariKbn == item && c.VacantSeat == true).OrderByDescending(c => c.Waribikiritsugaku).FirstOrDefault();
                    // The category's row with plan code "999" supplies the category, plan code,
                    // rate and names shown for this entry. The offer's facilities, sections and
                    // display order are kept.
                    if(allDispData != null)
                    {
                        //割引区分取得
                        var dispData2 = localDataBase.GetDataTable<Kiwaridisp>().Where(data => (data.Kiwarikbn == item) && (data.Kikakucd == "999")).FirstOrDefault();
                        // If Kiwaridisp has no "999" row for the category, the offer's own
                        // values are used.
                        VacancySeatInformationList.Add(new VacantSeatDataType
                        {
                            Section = allDispData.Section,
                            EndSection = allDispData.EndSection,
                            LatchFlag = targetItem.LatchFlg,
                            StartExFacility = allDispData.StartExFacility,
                            MiddleExFacility = allDispData.MiddleExFacility,
                            EndExFacility = allDispData.EndExFacility,
                            StrainSkbt = allDispData.StrainSkbt,
                            Hyojijun = allDispData.StartExFacility.Hyoujijun,
                            OtokyuSyoKbn = allDispData.StartExFacility.OtokyuSyoKbn,
                            KiwariKubun = dispData2?.Kiwarikbn ?? allDispData.RyoKiwariKbn,
                            KikakuCode = dispData2?.Kikakucd ?? allDispData.RyoKikakuCode,
                            VacantSeat = allDispData.VacantSeat,
                            UsePoint = (allDispData.StartExFacility.UsePAdult + allDispData.StartExFacility.UsePChild).ToString(),
                            GetPoint = allDispData.StartExFacility.GetPAdult + allDispData.StartExFacility.GetPChild,
                            Waribikiritsugaku = dispData2 != null ? dispData2.Waribikiritsugaku : allDispData.Waribikiritsugaku,
                            WaribikiName = dispData2?.Kiwaridispname ?? allDispData.WaribikiName,
                            ShortName = dispData2?.Kiwaridispshortname ?? allDispData.ShortName,
                            IsCheckedEnabled = true,
                        });
                    }                   
                }
                else
                {                   
                    // The usual case for a repeated category: one entry, built from the best
                    // unmarked offer with its own Kiwaridisp values.
                    VacancySeatInformationList.Add(new VacantSeatDataType
                    {
                        Section = dispData.Section,
                        EndSection = dispData.EndSection,
                        LatchFlag = targetItem.LatchFlg,
                        StartExFacility = dispData.StartExFacility,
                        MiddleExFacility = dispData.MiddleExFacility,
                        EndExFacility = dispData.EndExFacility,
                        StrainSkbt = dispData.StrainSkbt,
                        Hyojijun = dispData.StartExFacility.Hyoujijun,
                        OtokyuSyoKbn = dispData.StartExFacility.OtokyuSyoKbn,
                        KiwariKubun = dispData.StartExFacility.RyoKiwariKbn,
                        KikakuCode = dispData.StartExFacility.RyoKikakuCd,
                        VacantSeat = dispData.VacantSeat,
                        UsePoint = (dispData.StartExFacility.UsePAdult + dispData.StartExFacility.UsePChild).ToString(),
                        GetPoint = dispData.StartExFacility.GetPAdult + dispData.StartExFacility.GetPChild,
                        Waribikiritsugaku = dispData.Waribikiritsugaku,
                        WaribikiName = dispData.WaribikiName,
                        ShortName = dispData.ShortName,
                        IsCheckedEnabled = true,
                    });
                }   
            }

            //重複していない席情報を挿入
            VacancySeatInformationList.AddRange(scaseList.Where(item => !DispData.Contains(item.StartExFacility.RyoKiwariKbn))
                .Select(item => new VacantSeatDataType
                {
                    Section = item.Section,
                    EndSection = item.EndSection,
                    LatchFlag = item.LatchFlag,
                    StartExFacility = item.StartExFacility,
                    MiddleExFacility = item.MiddleExFacility,
                    EndExFacility = item.EndExFacility,
                    StrainSkbt = item.StrainSkbt,
                    Hyojijun = item.StartExFacility.Hyoujijun,
                    OtokyuSyoKbn = item.StartExFacility.OtokyuSyoKbn,
                    KiwariKubun = item.StartExFacility.RyoKiwariKbn,
                    KikakuCode = item.StartExFacility.RyoKikakuCd,
                    VacantSeat = item.VacantSeat,
                    Waribikiritsugaku = item.Waribikiritsugaku,
                    WaribikiName = item.WaribikiName,
                    ShortName = item.ShortName,
                    UsePoint = (item.StartExFacility.UsePAdult + item.StartExFacility.UsePChild).ToString(),
                    GetPoint = item.StartExFacility.GetPAdult + item.StartExFacility.GetPChild,
                    IsCheckedEnabled = true,
                }).ToList()
            );

            // データの算出を行う
            VacancySeatInformationList.ForEach(item => {
                // Runs after both the repeated and non-repeated entries are in the list, so every
                // entry is priced the same way. The Price set here replaces any value the entry
                // had.
                item.Price = CalculatePrice(item);
                // Replaces the adult-plus-child use-point string set when the entry was built with
                // the result of CalculateUsePoints.
                item.UsePoint = CalculateUsePoints(item);
                // Likewise replaces the summed get-point value with the result of
                // CalculateGetPoints.
                item.GetPoint = CalculateGetPoints(item);
            });

            //並び順で並び替える
            return VacancySeatInformationList.OrderBy(x => x.Hyojijun).ToList();
        }
    }
}
