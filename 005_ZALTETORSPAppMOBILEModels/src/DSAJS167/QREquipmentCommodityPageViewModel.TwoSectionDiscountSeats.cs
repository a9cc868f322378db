/*
 * Builds the seat and discount choices for a product sold over two sections, with one train in
 * each. It picks one facility in each section by the product's facility type and by the value from
 * GetIncidentalFirstOfTowtrain or GetIncidentalSecondOfTowtrain. It pairs the product's entries
 * with that facility's frames by frame type and number, then keeps the pairs that match across
 * both sections. It attaches the Kiwaridisp master text and rate, and collapses each discount type
 * that has several choices into one entry, except type "10". CalculatePrice and CalculateGetPoints
 * then fill in the prices and points, and the list is sorted by display order.
 */
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using System;
using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using System.Linq;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;


// ************************************************************
// クエリー券・新幹線発券機用 設備券類画面
// ************************************************************
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167
{
    public partial class QREquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        /// <summary>
        /// 「割引区分名」を取り扱う商品マスタ値から
        /// 空席設備情報を返します。
        /// </summary>
        /// <param name="targetItem">対象商品マスタ値</param>
        /// <param name="aEntity">設備券類エンティティ</param>
        /// <returns>空席設備情報</returns>
        private List<VacantSeatDataType> GetVacancySeatInfomationDiscountArea(ItemsExTicket targetItem,
            QREquipmentCommodityPageEntity aEntity, QRRouteInformationAreaEntity rosenArea)
        {
            // Starts false, so by default the vacancy status reported by the sections decides
            // whether an option is flagged.
            var reservationMode = false;
            // When ReservationKbn is "1", reservationMode forces both blnvacantSeat and VacantSeat to
            // false. No option is then treated as vacant-blocked.
            if (localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == "1")
            {
                // 自由席
                reservationMode = true;
            }
            // 単一クエリー券設備の設備情報
            var start = InnerData.sections.Where(item => item.RosenNo == targetItem.RosenB).FirstOrDefault();
            // Only the first ExFacility's SeSyubetu1 is used. Every entry of the product is
            // matched against the single start facility it selects.
            var startShubetu1 = targetItem.ExFacilities
                .Select(item => item.SeSyubetu1)
                .FirstOrDefault();
            // A section whose RosenNo equals RosenB is required here, because start is
            // dereferenced without a check. The facility must match both the type and this value.
            var incidentalFirst = GetIncidentalFirstOfTowtrain(aEntity, rosenArea);
            var startFacility = start.Facilities.Where(item => item.SeShubetu == startShubetu1
                && item.Incidental == incidentalFirst).FirstOrDefault();
            // クエリー券のリストを回して乗車駅の枠一覧を取得する。
            // 枠一覧から同じ枠を探し、一致した場合はクエリー券と枠の主キーを返す
            foreach (var item in targetItem.ExFacilities)
            {
                // This writes into the product master's own entries, not a copy. Entries with no
                // discount type then join Kiwaridisp rows and are grouped as type "0".
                if (item.RyoKiwariKbn == null)
                {
                    item.RyoKiwariKbn = ("0");
                }
            }
            // This is an inner join. An entry whose frame type and number are not among the start
            // facility's Wakus is dropped, and a frame listed twice yields the entry twice. Each
            // row carries that frame's VacantSeatStat for the start train.
            var startWakus = targetItem.ExFacilities.Join(startFacility.Wakus,
                    ex => new
                    {
                        wkshu = ex.WkShu,
                        wakuno = ex.WakuNo,
                    }, vac => new
                    {
                        wkshu = vac.WkShu,
                        wakuno = vac.WakuNo,
                    },
                    (ex, vac) => new
                    {
                        Section = start,
                        StrainSkbt = start.StrainSkbt,
                        exFacility = ex,
                        vacantSeat = vac.VacantSeatStat,
                    })
                .ToList();
            // As with the start section, a section for RosennE must exist, since end is
            // dereferenced directly.
            var end = InnerData.sections.Where(item => item.RosenNo == targetItem.RosennE).FirstOrDefault();

            // The end facility is chosen by the first entry's SeSyubetu2, the counterpart of
            // SeSyubetu1 for the second train.
            var endShubetu = targetItem.ExFacilities
                .Select(item => item.SeSyubetu2)
                .FirstOrDefault();
            // This is the second train's value, taken from the same entity and route area as the
            // first.
            var incidentalSecond = GetIncidentalSecondOfTowtrain(aEntity, rosenArea);
            var endFacility = end.Facilities.Where(item => item.SeShubetu == endShubetu
                && item.Incidental == incidentalSecond).FirstOrDefault();
            // The same entries as in the start join are matched again, this time against the end
            // facility's frames. One ExFacility object can therefore appear in both lists.
            var endWakus = targetItem.ExFacilities.Join(endFacility.Wakus,
                    ex => new
                    {
                        wkshu = ex.WkShu,
                        wakuno = ex.WakuNo,
                    }, vac => new
                    {
                        wkshu = vac.WkShu,
                        wakuno = vac.WakuNo,
                    },
                    (ex, vac) => new
                    {
                        Section = end,
                        StrainSkbt = end.StrainSkbt,
                        exFacility = ex,
                        vacantSeat = vac.VacantSeatStat,
                    })
                .ToList();

            // An option survives only if the same discount type, plan code, frame type and frame
            // number joined in both sections. The flag is raised when either section reports
            // status "3", unless reservationMode is set.
            var joinedOptions = startWakus
                .Join(endWakus, start => new { start.exFacility.RyoKiwariKbn, start.exFacility.RyoKikakuCd, start.exFacility.WkShu, start.exFacility.WakuNo },
                    end => new { end.exFacility.RyoKiwariKbn, end.exFacility.RyoKikakuCd, end.exFacility.WkShu, end.exFacility.WakuNo },
                    (start, end) => new
                    {
                        Section = start.Section,
                        EndSection = end.Section,
                        start.StrainSkbt,
                        StartExFacility = start.exFacility,
                        EndExFacility = end.exFacility,
                        blnvacantSeat = (!reservationMode) && ((start.vacantSeat == "3")
                            || (end.vacantSeat == "3")),
                    }).ToList();
            // An option with no Kiwaridisp row for its discount type and plan code disappears
            // here. Several matching rows would duplicate it. Only options whose RyoWbSbt equals
            // PRICE_DISCOUNT_TYPE go on.
            var withDisplayRows =
                from item in joinedOptions
                join data in localDataBase.GetDataTable<Kiwaridisp>()
                on new
                {
                    kiwari = item.StartExFacility.RyoKiwariKbn,
                    kikaku = item.StartExFacility.RyoKikakuCd,
                }
                equals new
                {
                    kiwari = data.Kiwarikbn,
                    kikaku = data.Kikakucd,
                }
                where item.StartExFacility.RyoWbSbt == PRICE_DISCOUNT_TYPE
                select new
                {
                    item,
                    data,
                };
            // kubunCnt counts over joinedOptions, which is taken before the Kiwaridisp join and the
            // RyoWbSbt filter. So a type can count as grouped because of options that never reach
            // options.
            var options = withDisplayRows.Select(a =>
            {
                // VacantSeat is also cleared when the start facility type is "9". For example, an
                // option with blnvacantSeat true and SeSyubetu1 "9" counts as not blocked, and so
                // can be chosen as bestOption. The list is ordered by Hyoujijun, and within the
                // same Hyoujijun by rate from highest to lowest.
                return
                    new
                    {
                        Section = a.item.Section,
                        EndSection = a.item.EndSection,
                        LatchFlag = targetItem.LatchFlg,
                        StartExFacility = a.item.StartExFacility,
                        EndExFacility = a.item.EndExFacility,
                        StrainSkbt = a.item.StrainSkbt,
                        SeSyubetu1 = a.item.StartExFacility.SeSyubetu1,
                        OtokyuSyoKbn = a.item.StartExFacility.OtokyuSyoKbn,
                        RyoKiwariKbn = a.item.StartExFacility.RyoKiwariKbn,
                        RyoKikakuCd = a.item.StartExFacility.RyoKikakuCd,
                        VacantSeat = (!(a.item.StartExFacility.SeSyubetu1 == ("9"))) && !reservationMode && a.item.blnvacantSeat,
                        ShortName = a.data.Kiwaridispshortname,
                        WaribikiName = a.data.Kiwaridispname,
                        Waribikiritsugaku = a.data.Waribikiritsugaku,
                        UsePoint = a.item.StartExFacility.UsePAdult + a.item.StartExFacility.UsePChild,
                        GetPoint = a.item.StartExFacility.GetPAdult + a.item.StartExFacility.GetPChild,
                        kubunCnt = joinedOptions.Where(ret => ret.StartExFacility.RyoKiwariKbn == a.item.StartExFacility.RyoKiwariKbn).Count(),
                    };
            }).OrderBy(ret => ret.StartExFacility.Hyoujijun).ThenByDescending(ret => ret.Waribikiritsugaku).ToList();
            // These are the discount types whose kubunCnt exceeds one. Each of them yields entries
            // through the loop below rather than through the pass-through at the end.
            List<string> groupedKinds = options
                .Where(c => c.kubunCnt > 1)
                .Select(c => c.StartExFacility.RyoKiwariKbn)
                .Distinct()
                .ToList();
            List<VacantSeatDataType> result = new List<VacantSeatDataType>();
            foreach (var item in groupedKinds)
            {
                // The highest-rate option of this type that is not flagged. For example, if type
                // "2" has rates 20 (flagged) and 10 (not flagged), the option with rate 10 is
                // picked.
                var bestOption = options
                    .Where(c => c.StartExFacility.RyoKiwariKbn == item && c.VacantSeat == false)
                    .OrderByDescending(c => c.Waribikiritsugaku)
                    .FirstOrDefault();
                // Type "10" bypasses the single-entry rule. Every one of its options is added,
                // flagged ones included, and each keeps its own VacantSeat.
                if (item == "10")
                {
                    //日付変更
                    var typeTenOptions = options.Where(c => c.StartExFacility.RyoKiwariKbn == item)
                        .Where(c => c.StartExFacility.RyoKiwariKbn == "10")
                        .ToList();
                    if (typeTenOptions != null)
                    {
                        foreach (var option in typeTenOptions)
                        {
                            // Each type "10" option keeps its own start facility, master name,
                            // short name and rate.
                            result.Add(new VacantSeatDataType
                            {
                                Section = option.Section,
                                EndSection = option.EndSection,
                                LatchFlag = targetItem.LatchFlg,
                                StartExFacility = option.StartExFacility,
                                EndExFacility = option.EndExFacility,
                                StrainSkbt = option.StrainSkbt,
                                Hyojijun = option.StartExFacility.Hyoujijun,
                                OtokyuSyoKbn = option.StartExFacility.OtokyuSyoKbn,
                                KiwariKubun = option.StartExFacility.RyoKiwariKbn,
                                KikakuCode = option.StartExFacility.RyoKikakuCd,
                                VacantSeat = option.VacantSeat,
                                Waribikiritsugaku = option.Waribikiritsugaku,
                                WaribikiName = option.WaribikiName,
                                UsePoint = (option.StartExFacility.UsePAdult + option.StartExFacility.UsePChild).ToString(),
                                GetPoint = option.StartExFacility.GetPAdult + option.StartExFacility.GetPChild,
                                ShortName = option.ShortName,
                                IsCheckedEnabled = true,
                            });
                        }
                    }
                }
                else if (bestOption == null)
                {
                    // Every option of this type is flagged as vacant-blocked. The highest-rate one
                    // supplies section, facility and points. Its type, code, name, rate and short
                    // name are replaced by the master row with Kikakucd "999". That row must exist
                    // for the type, since kiwari is dereferenced without a joinedOptions.
                    var blockedOption = options.Where(c => c.StartExFacility.RyoKiwariKbn == item && c.VacantSeat)
                        .OrderByDescending(c => c.Waribikiritsugaku)
                        .FirstOrDefault();
                    if (blockedOption != null)
                    {
                        // When several master rows match, FirstOrDefault takes the first one the
                        // table returns.
                        var kiwari = localDataBase.GetDataTable<Kiwaridisp>().Where(data => data.Kiwarikbn == item && data.Kikakucd == "999").FirstOrDefault();
                        result.Add(new VacantSeatDataType
                        {
                            Section = blockedOption.Section,
                            EndSection = blockedOption.EndSection,
                            LatchFlag = targetItem.LatchFlg,
                            StartExFacility = blockedOption.StartExFacility,
                            EndExFacility = blockedOption.EndExFacility,
                            StrainSkbt = blockedOption.StrainSkbt,
                            Hyojijun = blockedOption.StartExFacility.Hyoujijun,
                            OtokyuSyoKbn = blockedOption.StartExFacility.OtokyuSyoKbn,
                            KiwariKubun = kiwari.Kiwarikbn,
                            KikakuCode = kiwari.Kikakucd,
                            VacantSeat = blockedOption.VacantSeat,
                            Waribikiritsugaku = kiwari.Waribikiritsugaku,
                            WaribikiName = kiwari.Kiwaridispname,
                            UsePoint = (blockedOption.StartExFacility.UsePAdult + blockedOption.StartExFacility.UsePChild).ToString(),
                            GetPoint = blockedOption.StartExFacility.GetPAdult + blockedOption.StartExFacility.GetPChild,
                            ShortName = kiwari.Kiwaridispshortname,
                            IsCheckedEnabled = true,
                        });
                    }
                }
                else
                {
                    // Only this option represents the type. Its other options, flagged or not, are
                    // left out of the result. UsePoint is stored as text and GetPoint as a sum.
                    result.Add(new VacantSeatDataType
                    {
                        Section = bestOption.Section,
                        EndSection = bestOption.EndSection,
                        LatchFlag = targetItem.LatchFlg,
                        StartExFacility = bestOption.StartExFacility,
                        EndExFacility = bestOption.EndExFacility,
                        StrainSkbt = bestOption.StrainSkbt,
                        Hyojijun = bestOption.StartExFacility.Hyoujijun,
                        OtokyuSyoKbn = bestOption.StartExFacility.OtokyuSyoKbn,
                        KiwariKubun = bestOption.StartExFacility.RyoKiwariKbn,
                        KikakuCode = bestOption.StartExFacility.RyoKikakuCd,
                        VacantSeat = bestOption.VacantSeat,
                        Waribikiritsugaku = bestOption.Waribikiritsugaku,
                        WaribikiName = bestOption.WaribikiName,
                        UsePoint = (bestOption.StartExFacility.UsePAdult + bestOption.StartExFacility.UsePChild).ToString(),
                        GetPoint = bestOption.StartExFacility.GetPAdult + bestOption.StartExFacility.GetPChild,
                        ShortName = bestOption.ShortName,
                        IsCheckedEnabled = true,
                    });
                }
            }
            // Options of ungrouped types are copied as they are, one entry each, flagged ones
            // included. They are appended after all grouped entries.
            result.AddRange(options.Where(item => !groupedKinds.Contains(item.StartExFacility.RyoKiwariKbn))
                .Select(item => new VacantSeatDataType
                {
                    Section = item.Section,
                    EndSection = item.EndSection,
                    LatchFlag = item.LatchFlag,
                    StartExFacility = item.StartExFacility,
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
                })
                .ToList());

            // Price and points are filled only after every entry exists. CalculatePrice runs
            // first, so it sees GetPoint still holding the adult plus child sum that
            // CalculateGetPoints then replaces.
            result.ForEach(item =>
            {
                item.Price = CalculatePrice(item);
                item.GetPoint = CalculateGetPoints(item);

            });

            // OrderBy is stable, so entries with equal Hyojijun keep the order in which they were
            // added. For example, a grouped representative and an ungrouped option both at
            // Hyojijun 3 come out with the grouped one first.
            return result.OrderBy(x => x.Hyojijun).ToList();
        }
    }
}
