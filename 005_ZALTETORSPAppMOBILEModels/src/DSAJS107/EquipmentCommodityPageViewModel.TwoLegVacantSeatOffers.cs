/*
 * Builds the discount fare options for an item whose trip spans two legs: a start section found by
 * RosenB and an end section found by RosennE. The method finds the matching facility on each leg
 * and joins the item's fare facilities to each leg's seat frames. It then pairs start and end rows
 * that share category, plan code and frame, and keeps only discount-type rows that have a
 * Kiwaridisp entry. Categories with more than one paired row are reduced to one representative
 * row, except JBWarifu, which keeps every row. Price and points are then computed for each option,
 * and the list is sorted by display order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107
{
    public partial class EquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {

            /// <summary>
            /// 一見さん様向け企画
            /// </summary>
            private List<VacantSeatDataType> GetVacancySeatInfomationDiscountArea(ItemsExTicket targetItem, EquipmentCommodityPageEntity aEntity, RouteInformationAreaEntity rosenArea)
            {
                // resevFlg is read by every vacancy-flag computation below; when it is set, each
                // returned option ends with VacantSeat false whatever the seat status of either
                // leg.
                bool resevFlg = false;
                // 予約・１列予約の場合は取得しない
                if ((localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == eReservationKbn.UnitRsv.EnumToString()) ||
                    (localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == eReservationKbn.Reservation.EnumToString()))
                {
                    resevFlg = true;
                }

                // 起点
                ItemsSection startSection = InnerData.sections.Where(item => item.RosenNo == targetItem.RosenB)
                                                              .FirstOrDefault() ;
                // Only the first fare facility's SeSyubetu1 picks the start facility, so the types
                // of the item's other facilities play no part in the choice; with no facilities
                // the value is null.
                string startShubetu1 = targetItem.ExFacilities.Select(item => item.SeSyubetu1)
                                                              .FirstOrDefault();

                
                
                // The incidental value narrows the choice among facilities of the same type in the
                // start section; both the type and this value must match.
                string incidentalFirst = GetIncidentalFirstOfTowtrain(aEntity, rosenArea);
                
                // If no section matches RosenB, or no facility matches the type and the
                // incidental value, no options are returned.
                ItemsFacility? startFacility = startSection?.Facilities.Where(item => item.SeShubetu == startShubetu1 && item.Incidental == incidentalFirst)
                                                                      .FirstOrDefault();

                // Null categories are replaced with "0" on the item's own facility objects, so the
                // change stays on targetItem and happens even when the method returns empty below.
                // The later joins on RyoKiwariKbn and the Kiwaridisp lookup then compare against
                // "0".
                foreach (ItemsExFacility exFacility in targetItem.ExFacilities)
                {
                    if (exFacility.RyoKiwariKbn == null)
                    {
                        exFacility.RyoKiwariKbn = "0";
                    }
                }

                if (startFacility == null)
                {
                    return new List<VacantSeatDataType>();
                }

                // Each fare facility is matched to the start facility's frame with the same WkShu
                // and WakuNo; facilities without such a frame drop out, and each kept row carries
                // that frame's vacancy status.
                var startWakus = (from ex in targetItem.ExFacilities
                                  join vac in startFacility.Wakus
                                  on new { ex.WkShu, ex.WakuNo } equals new { vac.WkShu, vac.WakuNo }
                                  select new
                                  {
                                      // startSection cannot be null here, because a non-null
                                      // startFacility was taken from its Facilities.
                                      Section = startSection,
                                      StrainSkbt = startSection.StrainSkbt,
                                      exFacility = ex,
                                      vacantSeat = vac.VacantSeatStat
                                  })
                                  .ToList();

                // 着点
                ItemsSection? endSection = InnerData.sections.Where(item => item.RosenNo == targetItem.RosennE)
                                                             .FirstOrDefault() ;
                // The end leg is typed by SeSyubetu2 of the first fare facility, while the start
                // leg uses SeSyubetu1.
                string endShubetu1 = targetItem.ExFacilities.Select(item => item.SeSyubetu2)
                                                            .FirstOrDefault();
                
                string incidentalSecond = GetIncidentalSecondOfTowtrain(aEntity, rosenArea);
                // Mirrors the start lookup, using RosennE, SeSyubetu2 and the second incidental
                // value. A missing section or facility yields no options.
                ItemsFacility? endFacility = endSection?.Facilities.Where(item => item.SeShubetu == endShubetu1 && item.Incidental == incidentalSecond)
                                                                  .FirstOrDefault();


                if (endFacility == null)
                {
                    return new List<VacantSeatDataType>();
                }

                // Same frame join as the start leg, against the end facility's frames and carrying
                // the end leg's vacancy status.
                var endWakus = (from ex in targetItem.ExFacilities
                                join vac in endFacility.Wakus
                                on new { ex.WkShu, ex.WakuNo } equals new { vac.WkShu, vac.WakuNo }
                                select new
                                {
                                    Section = endSection,
                                    StrainSkbt = endSection.StrainSkbt,
                                    exFacility = ex,
                                    vacantSeat = vac.VacantSeatStat
                                })
                                 .ToList();

                // Start and end rows are paired on category, plan code, WkShu and WakuNo. Both
                // lists come from the same facilities, so a facility present on both legs pairs
                // with itself, and facilities sharing all four keys also pair with each other,
                // giving one row per combination. The flag is true when not reserving and either
                // leg is AllSpace: a start of AllSpace and an end of any other status gives true.
                var rets = (from start in startWakus
                            join end in endWakus
                            on new { start.exFacility.RyoKiwariKbn, start.exFacility.RyoKikakuCd, start.exFacility.WkShu, start.exFacility.WakuNo }
                            equals
                            new { end.exFacility.RyoKiwariKbn, end.exFacility.RyoKikakuCd, end.exFacility.WkShu, end.exFacility.WakuNo }
                            select new
                            {
                                Section = start.Section,
                                EndSection = end.Section,
                                StrainSkbt = start.StrainSkbt,
                                StartExFacility = start.exFacility,
                                EndExFacility = end.exFacility,
                                VacantSeat = !resevFlg && (start.vacantSeat == eSeatsVctType.AllSpace.EnumToString() ||
                                                           end.vacantSeat == eSeatsVctType.AllSpace.EnumToString())
                            })
                             .ToList();

                // The Kiwaridisp join drops rows whose category and plan code have no table entry,
                // and the where clause drops rows not of PRICE_DISCOUNT_TYPE. Two table entries
                // with the same keys would yield two rows for one pair.
                var result = (from item in rets
                              join data in localDataBase.GetDataTable<Kiwaridisp>()
                                   on new { Category = item.StartExFacility.RyoKiwariKbn, SplitKbn = item.StartExFacility.RyoKikakuCd }
                                       equals
                                   new { Category = data.Kiwarikbn, SplitKbn = data.Kikakucd }
                              where item.StartExFacility.RyoWbSbt == PRICE_DISCOUNT_TYPE
                              select new
                              {
                                  // Sleeper facilities never carry the vacancy flag. kubunCnt
                                  // counts rows in rets, before the discount filter and table
                                  // join, so a category can count rows that were later dropped.
                                  // Rows come out by Hyoujijun, then by higher discount first.
                                  Section = item.Section,
                                  EndSection = item.EndSection,
                                  LatchFlag = targetItem.LatchFlg,
                                  StartExFacility = item.StartExFacility,
                                  EndExFacility = item.EndExFacility,
                                  StrainSkbt = item.StrainSkbt,
                                  SeSyubetu1 = item.StartExFacility.SeSyubetu1,
                                  OtokyuSyoKbn = item.StartExFacility.OtokyuSyoKbn,
                                  KiwariKubun = item.StartExFacility.RyoKiwariKbn,
                                  KikakuCode = item.StartExFacility.RyoKikakuCd,
                                  VacantSeat = !(item.StartExFacility.SeSyubetu1 == eFacilityType.Sleeper.EnumToString()) &&
                                                // 予約の場合は残数チェックを行わない
                                                !resevFlg &&
                                                item.VacantSeat,
                                  Waribikiritsugaku = data.Waribikiritsugaku,
                                  WaribikiName = data.Kiwaridispname,
                                  ShortName = data.Kiwaridispshortname,
                                  UsePoint = item.StartExFacility.UsePAdult + item.StartExFacility.UsePChild,
                                  GetPoint = item.StartExFacility.GetPAdult + item.StartExFacility.GetPChild,
                                  kubunCnt = rets.Where(w => w.StartExFacility.RyoKiwariKbn == item.StartExFacility.RyoKiwariKbn).Count()
                              })
                              .OrderBy(ret => ret.StartExFacility.Hyoujijun)
                              .ThenByDescending(ret => ret.Waribikiritsugaku)
                              .ToList();

                // Only categories with more than one paired row are collapsed below. For example,
                // a category with three pairs lands here, while a category with one pair skips
                // this loop and is added unchanged in the final pass.
                var DispData = (
                        from i in result
                        where i.kubunCnt > 1
                        select i.StartExFacility.RyoKiwariKbn
                    ).Distinct().ToList();

                // items collects the collapsed categories first, in DispData order, and then the
                // untouched rows.
                List<VacantSeatDataType> items = new List<VacantSeatDataType>();
                foreach (string nameType in DispData)
                {

                    // line16 is the row with the largest discount among the category's rows whose
                    // vacancy flag is false, or null when every row in the category has the flag
                    // set. For example, with discounts 500 (flagged), 300 and 200, it is the 300
                    // row.
                    var line16 = result.Where(item => item.StartExFacility.RyoKiwariKbn == nameType && item.VacantSeat == false)
                                       .OrderByDescending(c => c.Waribikiritsugaku).FirstOrDefault();

                    // JBWarifu is not collapsed: every one of its rows is added, flagged or not,
                    // instead of a single representative.
                    if (nameType == Category.JBWarifu.EnumToString())
                    {
                        var line10 = from item in result
                                     where item.StartExFacility.RyoKiwariKbn == Category.JBWarifu.EnumToString()
                                     select item;
                        if (line10 != null)
                        {
                            foreach (var v in line10)
                            {
                                items.Add(new VacantSeatDataType
                                {
                                    Section = v.Section,
                                    EndSection = v.EndSection,
                                    LatchFlag = targetItem.LatchFlg,
                                    StartExFacility = v.StartExFacility,
                                    EndExFacility = v.EndExFacility,
                                    StrainSkbt = v.StrainSkbt,
                                    Hyojijun = v.StartExFacility.Hyoujijun,
                                    OtokyuSyoKbn = v.StartExFacility.OtokyuSyoKbn,
                                    KiwariKubun = v.StartExFacility.RyoKiwariKbn,
                                    KikakuCode = v.StartExFacility.RyoKikakuCd,
                                    VacantSeat = v.VacantSeat,
                                    Waribikiritsugaku = v.Waribikiritsugaku,
                                    WaribikiName = v.WaribikiName,
                                    ShortName = v.ShortName,
                                    UsePoint = v.StartExFacility.UsePAdult + v.StartExFacility.UsePChild + "",
                                    GetPoint = v.StartExFacility.GetPAdult + v.StartExFacility.GetPChild,
                                    IsCheckedEnabled = true
                                });
                            }
                        }
                    }
                    else if (line16 == null)
                    {
                        // line14 is the largest-discount flagged row. It is null only when the
                        // category has no rows in result at all, which can happen because kubunCnt
                        // counted rows the filter later dropped; nothing is then added for the
                        // category.
                        var line14 = (from item in result
                                      where item.StartExFacility.RyoKiwariKbn == nameType
                                      && item.VacantSeat == true
                                      orderby item.Waribikiritsugaku descending select item).FirstOrDefault();
                        if (line14 != null)
                        {
                            // When every row in the category is vacant, the row with the best
                            // discount is shown under the category's "999" entry instead of its
                            // own plan code, so its name, short name and discount come from that
                            // entry. If the table has no "999" row for the category, the row's
                            // own values are used.
                            var kiwariDiscount = localDataBase.GetDataTable<Kiwaridisp>()
                                                              .Where(data => data.Kiwarikbn == nameType && data.Kikakucd == "999")
                                                              .FirstOrDefault();
                            items.Add(new VacantSeatDataType
                            {
                                Section = line14.Section,
                                EndSection = line14.EndSection,
                                LatchFlag = targetItem.LatchFlg,
                                StartExFacility = line14.StartExFacility,
                                EndExFacility = line14.EndExFacility,
                                StrainSkbt = line14.StrainSkbt,
                                Hyojijun = line14.StartExFacility.Hyoujijun,
                                OtokyuSyoKbn = line14.StartExFacility.OtokyuSyoKbn,
                                KiwariKubun = kiwariDiscount?.Kiwarikbn ?? line14.KiwariKubun,
                                KikakuCode = kiwariDiscount?.Kikakucd ?? line14.KikakuCode,
                                VacantSeat = line14.VacantSeat,
                                Waribikiritsugaku = kiwariDiscount != null ? kiwariDiscount.Waribikiritsugaku : line14.Waribikiritsugaku,
                                WaribikiName = kiwariDiscount?.Kiwaridispname ?? line14.WaribikiName,
                                ShortName = kiwariDiscount?.Kiwaridispshortname ?? line14.ShortName,
                                UsePoint = line14.StartExFacility.UsePAdult + line14.StartExFacility.UsePChild + "",
                                GetPoint = line14.StartExFacility.GetPAdult + line14.StartExFacility.GetPChild,
                                IsCheckedEnabled = true
                            });
                        }
                    }
                    else
                    {
                        // Here at least one row is not flagged, so the largest-discount such row
                        // is shown with its own plan code and table values.
                        items.Add(new VacantSeatDataType
                        {
                            Section = line16.Section,
                            EndSection = line16.EndSection,
                            LatchFlag = targetItem.LatchFlg,
                            StartExFacility = line16.StartExFacility,
                            EndExFacility = line16.EndExFacility,
                            StrainSkbt = line16.StrainSkbt,
                            Hyojijun = line16.StartExFacility.Hyoujijun,
                            OtokyuSyoKbn = line16.StartExFacility.OtokyuSyoKbn,
                            KiwariKubun = line16.StartExFacility.RyoKiwariKbn,
                            KikakuCode = line16.StartExFacility.RyoKikakuCd,
                            VacantSeat = line16.VacantSeat,
                            Waribikiritsugaku = line16.Waribikiritsugaku,
                            WaribikiName = line16.WaribikiName,
                            ShortName = line16.ShortName,
                            UsePoint = line16.StartExFacility.UsePAdult + line16.StartExFacility.UsePChild + "",
                            GetPoint = line16.StartExFacility.GetPAdult + line16.StartExFacility.GetPChild,
                            IsCheckedEnabled = true
                        });
                    }
                }

                // 残り
                items.AddRange(
                    (from item in result 
                     where !DispData.Contains(item.StartExFacility.RyoKiwariKbn) 
                     select new VacantSeatDataType
                     {
                         // Rows of categories with a single paired row are copied as they are, one
                         // option per row, in result order.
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
                         UsePoint = item.StartExFacility.UsePAdult + item.StartExFacility.UsePChild + "",
                         GetPoint = item.StartExFacility.GetPAdult + item.StartExFacility.GetPChild,
                         IsCheckedEnabled = true
                     }).ToList()
                );

                // Price is set only here, and UsePoint and GetPoint are replaced by these calls,
                // so the point sums set in the initializers above are not the final values. Each
                // option is priced and scored on its own.
                items.ForEach(item =>
                {
                    item.Price = CalculatePrice(item);
                    item.UsePoint = CalculateUsePoints(item);
                    item.GetPoint = CalculateGetPoints(item);
                });

                // OrderBy is stable, so options with equal Hyojijun keep their insertion order:
                // collapsed categories first, then the remaining rows.
                return items.OrderBy(x => x.Hyojijun)
                            .ToList();
            }
    }
}
