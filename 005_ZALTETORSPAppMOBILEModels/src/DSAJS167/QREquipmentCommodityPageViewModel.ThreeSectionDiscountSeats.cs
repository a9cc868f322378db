/*
 * Builds the seat and discount options for a ticket item whose route runs over three sections: a
 * start section, the section just before the end, and the end section. For each section it picks
 * one facility by seat type and incidental value, then joins the item's ExFacilities to that
 * facility's frames. It chains the three results into rows available in all three sections and
 * enriches them from the Kiwaridisp table. It then keeps only price-discount rows and reduces each
 * discount class with several rows to a single entry, except class "10", whose rows are all kept.
 * Finally it sets Price and GetPoint through CalculatePrice and CalculateGetPoints. It reads
 * InnerData.sections, the DtaScrStt entry in localDataStore and localDataBase, and it writes back
 * into targetItem's ExFacilities.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Mopups.Services;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167
{
    public partial class QREquipmentCommodityPageViewModel : BusinessCommon.Model.BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        /// <summary>シート席情報取得（収入金額計算用）</summary>
        private List<VacantSeatDataType> GetVacancySeatInfomationDiscountAreaCalculate(ItemsExTicket targetItem, QREquipmentCommodityPageEntity aEntity , QRRouteInformationAreaEntity rosenArea )
        {
            // reservationMode is true only when ReservationKbn is exactly "1". In that mode no row
            // is ever marked as blocked, because both blnvacantSeat and VacantSeat below are ANDed
            // with !reservationMode.
            var reservationMode = false;
            if(localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == "1")
            {
                reservationMode = true;
            }
            // The start section is the one whose RosenNo equals RosenB. Its facility must match
            // both the first ExFacility's SeSyubetu1 and the incidental value from
            // GetIncidentalFirst, so the facility depends on aEntity and rosenArea as well as on
            // the item.
            var startSection = InnerData.sections.Where(item => item.RosenNo == targetItem.RosenB).FirstOrDefault();
            var startShubetu1 = targetItem.ExFacilities.Select(item => item.SeSyubetu1).FirstOrDefault();
            var incidentalFirst = GetIncidentalFirst(aEntity, rosenArea);
            var startFacility = startSection.Facilities.Where(item => item.SeShubetu == startShubetu1 && item.Incidental == incidentalFirst).FirstOrDefault();

            // A missing discount class becomes "0" before any join. Rows without a class therefore
            // join, group and look up Kiwaridisp under that string rather than null. The change is
            // written into targetItem's own facilities, so callers see it afterwards.
            foreach (var exFacility  in targetItem.ExFacilities)
            {
                if (exFacility.RyoKiwariKbn == null)
                {
                    exFacility.RyoKiwariKbn = "0";
                }
            }
            // 開始席数（乗車駅） 
            var startWakuList = targetItem.ExFacilities.Join(
                startFacility.Wakus,
                ex => new { ex.WkShu, ex.WakuNo },
                vac => new { vac.WkShu, vac.WakuNo },
                (ex , vac) => new { Section = startSection, StrainSkbt =  startSection.StrainSkbt, exFacility = ex, vacantSeat = vac.VacantSeatStat }).ToList();

            // The middle section is located as RosennE minus one by RosenNo. For example, RosennE
            // 5 gives a middle section with RosenNo 4 and an end section with RosenNo 5. Its seat
            // type comes from SeSyubetu2 and its incidental value from GetIncidentalSecond.
            var middleSection = InnerData.sections.Where(item => item.RosenNo == targetItem.RosennE - 1).FirstOrDefault();
            var middleShubetu = targetItem.ExFacilities.Select(item => item.SeSyubetu2).FirstOrDefault();
            var incidentalSecond = GetIncidentalSecond(aEntity, rosenArea);
            var middleFacility = middleSection.Facilities.Where(item => item.SeShubetu == middleShubetu && item.Incidental == incidentalSecond).FirstOrDefault();

            // Like the start join, this keeps only ExFacilities whose (WkShu, WakuNo) pair appears
            // among the facility's frames. An ExFacility with no matching frame drops out, and
            // duplicate frames yield duplicate rows.
            var middleWakus = targetItem.ExFacilities.Join(
                            middleFacility.Wakus,
                            ex => new { ex.WkShu, ex.WakuNo },
                            vac => new { vac.WkShu, vac.WakuNo },
                            (ex, vac) => new { Section = middleSection, StrainSkbt = middleSection.StrainSkbt, exFacility = ex, vacantSeat = vac.VacantSeatStat }).ToList();

            // The end section is the one whose RosenNo equals RosennE. Its seat type comes from
            // SeSyubetu3 and its incidental value from GetIncidentalThrid.
            var endSection = InnerData.sections.Where(item => item.RosenNo == targetItem.RosennE).FirstOrDefault();
            var endShubetu = targetItem.ExFacilities.Select(item => item.SeSyubetu3).FirstOrDefault();
            var incidentalThrid = GetIncidentalThrid(aEntity, rosenArea);
            var endFacility = endSection.Facilities.Where(item => item.SeShubetu == endShubetu && item.Incidental == incidentalThrid).FirstOrDefault();
            var endWakus = targetItem.ExFacilities.Join(
                            endFacility.Wakus,
                            ex => new { ex.WkShu, ex.WakuNo },
                            vac => new { vac.WkShu, vac.WakuNo },
                            (ex, vac) => new { Section = endSection, StrainSkbt = endSection.StrainSkbt, exFacility = ex, vacantSeat = vac.VacantSeatStat }).ToList();
            // Chains the three section lists on discount class, plan code, WkShu and WakuNo, so
            // each resulting row is one frame found in all three sections. blnvacantSeat is true
            // when any section reports status "3". For example, statuses "1", "3" and "1" give
            // true, unless the item is in reservation mode.
            var joinedWakus = startWakuList.Join(
                           middleWakus,
                           start => new { start.exFacility.RyoKiwariKbn, start.exFacility.RyoKikakuCd, start.exFacility.WkShu, start.exFacility.WakuNo },
                           middle => new { middle.exFacility.RyoKiwariKbn, middle.exFacility.RyoKikakuCd, middle.exFacility.WkShu, middle.exFacility.WakuNo },
                           (start, middle) => new { start, middle })
                           .Join(endWakus,
                           a => new { a.middle.exFacility.RyoKiwariKbn, a.middle.exFacility.RyoKikakuCd, a.middle.exFacility.WkShu, a.middle.exFacility.WakuNo },
                           end => new { end.exFacility.RyoKiwariKbn, end.exFacility.RyoKikakuCd, end.exFacility.WkShu, end.exFacility.WakuNo },
                           (a, end) => new
                           {
                               Section = a.start.Section,
                               EndSection = end.Section,
                               StrainSkbt = a.start.StrainSkbt,
                               StartExFacility = a.start.exFacility,
                               MiddleExFacility = a.middle.exFacility,
                               EndExFacility = end.exFacility,
                               blnvacantSeat = !reservationMode && (a.start.vacantSeat == "3" || a.middle.vacantSeat == "3" || end.vacantSeat == "3"),
                           }).ToList();
            // Joining on class and plan code pulls the display names and Waribikiritsugaku; rows
            // with no Kiwaridisp entry are dropped. Only rows whose RyoWbSbt equals
            // PRICE_DISCOUNT_TYPE survive, and seat type "9" is never shown as blocked. The list
            // is ordered by Hyoujijun and then by descending Waribikiritsugaku.
            var wakuData = joinedWakus.Join(localDataBase.GetDataTable<Common.DB.Table.Kiwaridisp>(),
                        item => new { item.StartExFacility.RyoKiwariKbn, item.StartExFacility.RyoKikakuCd },
                        data => new { RyoKiwariKbn = data.Kiwarikbn, RyoKikakuCd = data.Kikakucd },
                        (item, data) => new { item, data }).Where(a => a.item.StartExFacility.RyoWbSbt == PRICE_DISCOUNT_TYPE).Select(a =>
                        new
                        {
                            Section = a.item.Section,
                            EndSection = a.item.EndSection,
                            LatchFlag = targetItem.LatchFlg,
                            StartExFacility = a.item.StartExFacility,
                            MiddleExFacility = a.item.MiddleExFacility,
                            EndExFacility = a.item.EndExFacility,
                            ShortName = a.item.StartExFacility.SeSyubetu1,
                            StrainSkbt = a.item.StrainSkbt,
                            OtokyuSyoKbn = a.item.StartExFacility.OtokyuSyoKbn,
                            KiwariKubun = a.item.StartExFacility.RyoKiwariKbn,
                            KikakuCode = a.item.StartExFacility.RyoKikakuCd,
                            VacantSeat = a.item.StartExFacility.SeSyubetu1 != "9" && !reservationMode && a.item.blnvacantSeat,
                            // 割引き名称
                            WaribikiName = a.data.Kiwaridispshortname,
                            // 適応割引き名称
                            WaribikiDispName = a.data.Kiwaridispname,
                            Waribikiritsugaku = a.data.Waribikiritsugaku,
                            UsePoint = (a.item.StartExFacility.UsePAdult + a.item.StartExFacility.UsePChild),
                            GetPoint = a.item.StartExFacility.GetPAdult + a.item.StartExFacility.GetPChild,
                            kubunCnt = joinedWakus.Count(dt => dt.StartExFacility.RyoKiwariKbn == a.item.StartExFacility.RyoKiwariKbn),
                        }).OrderBy(ret => ret.StartExFacility.Hyoujijun).ThenByDescending(ret => ret.Waribikiritsugaku).ToList();

            // Only discount classes with more than one joined row go through the best-option
            // selection below; kubunCnt counts rows in joinedWakus, before the discount-type
            // filter, so a class can land here even if only one of its rows survives that filter.
            var groupedKinds = wakuData.Where(c => c.kubunCnt > 1).Select(c => c.StartExFacility.RyoKiwariKbn).Distinct().ToList();
            // Filled in two passes: first one entry per grouped class (all rows for class "10"),
            // then every row of an ungrouped class. Insertion order matters for the final sort.
            var result = new List<VacantSeatDataType>();
            foreach (var item in groupedKinds)
            {
                // Picks the open row with the largest Waribikiritsugaku in the class. For example,
                // rows with rates 10 (blocked) and 5 (open) give the rate-5 row. The result is
                // null when every row of the class is blocked.
                var firstWaku = wakuData.Where(c => c.StartExFacility.RyoKiwariKbn == item && c.VacantSeat == false).OrderByDescending(c => c.Waribikiritsugaku).FirstOrDefault();
                // Class "10" is not reduced to one entry. Each of its rows is added on its own
                // with its own VacantSeat, whether blocked or open.
                if (item == "10")
                {
                    var filteredData = wakuData.Where(x => x.StartExFacility.RyoKiwariKbn == "10");
                     if (filteredData != null)
                    {
                        foreach (var data in filteredData)
                        {
                            result.Add(new VacantSeatDataType
                            {
                                Section = data.Section,
                                EndSection = data.EndSection,
                                LatchFlag = targetItem.LatchFlg,
                                StartExFacility = data.StartExFacility,
                                EndExFacility = data.EndExFacility,
                                StrainSkbt = data.StrainSkbt,
                                Hyojijun = data.StartExFacility.Hyoujijun,
                                OtokyuSyoKbn = data.StartExFacility.OtokyuSyoKbn,
                                KiwariKubun = data.StartExFacility.RyoKiwariKbn,
                                KikakuCode = data.StartExFacility.RyoKikakuCd,
                                VacantSeat = data.VacantSeat,
                                Waribikiritsugaku = data.Waribikiritsugaku,
                                WaribikiName = data.WaribikiName,
                                UsePoint = (data.StartExFacility.UsePAdult + data.StartExFacility.UsePChild).ToString(),
                                GetPoint = data.StartExFacility.GetPAdult + data.StartExFacility.GetPChild,
                                ShortName = data.ShortName,
                                IsCheckedEnabled = true,
                            });
                        }
                    }
                }
                else if (firstWaku is null)
                {
                    // 割引類が満席
                    var blockedWaku = wakuData.Where(c => c.StartExFacility.RyoKiwariKbn == item && c.VacantSeat == true).OrderByDescending(c => c.Waribikiritsugaku).FirstOrDefault();

                    // When every row of the class is blocked, one entry stands for the whole
                    // class. Its sections and facilities come from the blocked row with the
                    // highest rate. Its class, plan code, rate and names come from the Kiwaridisp
                    // row for that class with plan code "999", and VacantSeat stays true.
                    if (blockedWaku != null)
                    {
                        var kiwari = localDataBase.GetDataTable<Common.DB.Table.Kiwaridisp>().Where(data => data.Kiwarikbn == item && data.Kikakucd == "999").FirstOrDefault();
                        result.Add(new VacantSeatDataType
                        {
                            Section = blockedWaku.Section,
                            EndSection = blockedWaku.EndSection,
                            LatchFlag = targetItem.LatchFlg,
                            StartExFacility = blockedWaku.StartExFacility,
                            MiddleExFacility = blockedWaku.MiddleExFacility,
                            EndExFacility = blockedWaku.EndExFacility,
                            StrainSkbt = blockedWaku.StrainSkbt,
                            Hyojijun = blockedWaku.StartExFacility.Hyoujijun,
                            OtokyuSyoKbn = blockedWaku.StartExFacility.OtokyuSyoKbn,
                            KiwariKubun = kiwari.Kiwarikbn,
                            KikakuCode = kiwari.Kikakucd,
                            VacantSeat = blockedWaku.VacantSeat,
                            Waribikiritsugaku = kiwari.Waribikiritsugaku,
                            WaribikiName = kiwari.Kiwaridispname,
                            UsePoint = (blockedWaku.StartExFacility.UsePAdult + blockedWaku.StartExFacility.UsePChild).ToString(),
                            GetPoint = blockedWaku.StartExFacility.GetPAdult + blockedWaku.StartExFacility.GetPChild,
                            ShortName = kiwari.Kiwaridispshortname,
                            IsCheckedEnabled = true,
                        });
                    }
                }
                else
                {
                    // At least one row is open, so the best open row represents the whole class
                    // and the other rows of that class are not listed.
                    result.Add(new VacantSeatDataType
                    {
                        Section = firstWaku.Section,
                        EndSection = firstWaku.EndSection,
                        LatchFlag = targetItem.LatchFlg,
                        StartExFacility = firstWaku.StartExFacility,
                        MiddleExFacility = firstWaku.MiddleExFacility,
                        EndExFacility = firstWaku.EndExFacility,
                        StrainSkbt = firstWaku.StrainSkbt,
                        Hyojijun = firstWaku.StartExFacility.Hyoujijun,
                        OtokyuSyoKbn = firstWaku.StartExFacility.OtokyuSyoKbn,
                        KiwariKubun = firstWaku.StartExFacility.RyoKiwariKbn,
                        KikakuCode = firstWaku.StartExFacility.RyoKikakuCd,
                        VacantSeat = firstWaku.VacantSeat,
                        Waribikiritsugaku = firstWaku.Waribikiritsugaku,
                        WaribikiName = firstWaku.WaribikiName,
                        UsePoint = (firstWaku.StartExFacility.UsePAdult + firstWaku.StartExFacility.UsePChild).ToString(),
                        GetPoint = firstWaku.StartExFacility.GetPAdult + firstWaku.StartExFacility.GetPChild,
                        ShortName = firstWaku.ShortName,
                        IsCheckedEnabled = true,
                    });
                }
            }

            // Each row whose class has a single joined row is added unchanged. LatchFlag here
            // comes from the row, which carries targetItem.LatchFlg, so it matches the branches
            // above.
            result.AddRange(wakuData.Where(item => !groupedKinds.Contains(item.StartExFacility.RyoKiwariKbn)).Select(item => new VacantSeatDataType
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
            }));
            // Runs once the entry list is final. The GetPoint sum of adult and child points set
            // above is replaced by CalculateGetPoints, which receives the item with that sum
            // already in place.
            result.ForEach(item =>
            {
                item.Price = CalculatePrice(item);
                item.GetPoint = CalculateGetPoints(item);
            });
            // OrderBy is stable, so entries with equal Hyojijun keep their insertion order:
            // grouped-class entries first, then the rows passed through unchanged.
            return result.OrderBy(x => x.Hyojijun).ToList();
        }
    }
}
