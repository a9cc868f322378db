/*
 * Turns the stored route sections and tickets into the per-leg entries shown in a route area, with
 * times, arrow colors, status flags and seat facility boxes. CreateRosenAreaShowData walks
 * InnerData.sections in order and checks the ticket list through GetLatchFlag and
 * JudgeDiscountArea to choose a horizontal latch layout or a vertical non-latch layout for each
 * leg. Legs with StrainSkbt "0", and legs with "1" when the stored condition says ticket only,
 * skip facilities and show only the second equipment area. GetVacancySeatInfomationNonLatch copies
 * vacancy status from a section's facility frames onto fare items. Every method here reads the
 * shared InnerData, so it must be filled before they run.
 */
using System.Collections.ObjectModel;
using Microsoft.Maui.Graphics;

using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

using ZALTETOR.SPApp.MOBILE.Common.Log;

using ZALTETOR.SPApp.MOBILE.Common.PopUp;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167
{
    public partial class QREquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {

        #region 内部処理

        /// <summary>
        /// ラッチで割引しない設備商品の情報を取得
        /// </summary>
        /// <returns>空席情報を設定したQRRyokinWaribikiDataTypeモデルのリスト</returns>
        private List<QRRyokinWaribikiDataType> GetVacancySeatInfomationNonLatch(List<QRRyokinWaribikiDataType> targetData, bool isOfficeSeat)
        {
            // Holds only items that found a matching frame, so the result can be shorter than
            // targetData, and it is empty for an empty input.
            List<QRRyokinWaribikiDataType> result = new List<QRRyokinWaribikiDataType>();

            foreach (var targetItem in targetData)
            {
                // Expects every item's RosenNoB to name a section in InnerData.sections, because
                // Facilities is read from the match with no null check.
                var targetSection = InnerData.sections.Where(sec => sec.RosenNo == targetItem.RosenNoB).FirstOrDefault();
                // Office-seat lookups keep only facilities whose Incidental equals TrainDesk, and
                // other lookups keep only those with a null Incidental, so a facility with any
                // other Incidental value never matches.
                var targetSectionSetubis = targetSection.Facilities.Where(fac => fac.SeShubetu == targetItem.SeSyubetu1 && fac.Incidental == (isOfficeSeat ? TrainDesk : null)).ToList();
                // Only the first matching facility is searched for a frame, so a frame that exists
                // only in a later facility of the same type is not found.
                var targetSectionSetubi = targetSectionSetubis.FirstOrDefault();
                // A frame must match on both kind and number. With no facility, the
                // null-conditional leaves targetWaku null and the item is skipped.
                var targetWaku = targetSectionSetubi?.Wakus.Where(wak => wak.WkShu == targetItem.WkShu && wak.WakuNo == targetItem.WakuNo).FirstOrDefault();
                if (targetWaku != null)
                {
                    // The item is updated in place, so the caller's objects carry the vacancy
                    // status and Incidental afterwards, and those same objects are returned in
                    // result.
                    targetItem.WkShu = targetWaku.WkShu;
                    targetItem.WakuNo = targetWaku.WakuNo;
                    targetItem.VacantSeatStat = targetWaku.VacantSeatStat;
                    targetItem.Incidental = targetSectionSetubi?.Incidental;
                    result.Add(targetItem);
                }
            }

            return result;
        }

        private ObservableCollection<QRRouteInformationAreaEntity> CreateRosenAreaShowData()
        {
            // Each section produces exactly one entry, added once on whichever branch handles it,
            // so the collection keeps section order and its count equals InnerData.sections.Count.
            ObservableCollection<QRRouteInformationAreaEntity> routeInfo = new ObservableCollection<QRRouteInformationAreaEntity>();

            for (int i = 0; i < InnerData.sections.Count; i++)
            {
                var section = InnerData.sections[i];


                var info = new QRRouteInformationAreaEntity(section.RosenNo);
                info.DepartureStationTypeIcon = section.DepartEkiSbt == "1" ? "route_departure_station_icon.png" : "route_transfer_station_icon.png";
                info.DepartEkiName = section.DepartEkiName;
                info.JCode = section.JEkkiCd;
                // Characters 8 to 11 hold hour and minute, so a value whose characters from
                // position 8 read 1230 shows as 12:30. A non-empty value must be at least 12
                // characters long for Substring.
                info.DateTimeOfUse = !string.IsNullOrEmpty(section.DateTimeOfUse) ? section.DateTimeOfUse.Substring(8, 2) + ":" + section.DateTimeOfUse.Substring(10, 2) : string.Empty;
                info.ArriveEkiName = section.ArriveEkiName;
                info.KCode = section.KEkiCd;
                info.RosenTrainName = section.RosenTrainName;
                info.DateTimeOfArrival = !string.IsNullOrEmpty(section.DateTimeOfArrival) ? section.DateTimeOfArrival.Substring(8, 2) + ":" + section.DateTimeOfArrival.Substring(10, 2) : string.Empty;
                // The latch and discount flags both come from the first ticket whose route range
                // covers this section's RosenNo.
                info.LatchFlag = GetLatchFlag(InnerData.sections[i].RosenNo);
                info.DiscountAreaFlag = JudgeDiscountArea(InnerData.sections[i].RosenNo);
                info.StrainSkbt = section.StrainSkbt;

                // Only the final leg sets LastDateTimeOfArrival, copying the arrival time already
                // formatted above.
                if (i == InnerData.sections.Count - 1)//最終行だったら
                {
                    info.LastDateTimeOfArrival = info.DateTimeOfArrival;//最終到着時間に格納して！
                }

                // StrainSkbt picks the path: "0" ends the leg with only the second equipment area.
                // "1" adds status checks and, unless ticket only, goes on to facilities. Any other
                // value skips the arrow colors and goes straight to facilities.
                if (section.StrainSkbt == "1")
                {
                    info.PresentDirectionsColor = GetDirectionsColor(InnerData.sections[i].TrainKbn, InnerData.sections[i].StrainSkbt);
                    if (i != 0)//1行目でなかったら
                    {
                        // The previous leg's color and arrival let the view draw the joining
                        // segment; the first leg leaves them unset.
                        info.PreviousDirectionsColor = GetDirectionsColor(InnerData.sections[i - 1].TrainKbn, InnerData.sections[i - 1].StrainSkbt);
                        // As for the current leg, an empty or null previous arrival shows as a
                        // blank time.
                        info.PreviousDateTimeOfArrival = !string.IsNullOrEmpty(InnerData.sections[i - 1].DateTimeOfArrival) ? InnerData.sections[i - 1].DateTimeOfArrival.Substring(8, 2) + ":" + InnerData.sections[i - 1].DateTimeOfArrival.Substring(10, 2) : string.Empty;
                    }

                    // In ticket-only mode the leg gets no facility boxes, and continue skips the
                    // latch and non-latch building below.
                    var ticketOnlyFlg = localDataStore.GetDataStore<DtaPHCond>().TicketOnlyFlg;

                    if (ticketOnlyFlg)
                    {

                        info.EquipmentProductArea1 = false;
                        info.EquipmentProductArea2 = true;
                        routeInfo.Add(info);
                        continue;
                    }
                    else
                    {

                        // Suspend or delay status is checked only when RoundTripKbn is "1"; other
                        // values fall through to facility building.
                        var roundTripKbn = localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn;

                        if (roundTripKbn == "1")
                        {
                            var obPhRslt = localDataStore.GetDataStore<DtaOBRslt>().Obrslt;
                            // Only the first path's sections are inspected, and a missing level
                            // anywhere in this chain gives null.
                            var obSections = obPhRslt?.Paths?.FirstOrDefault()?.Sections;

                            if (obSections == null)
                            {
                                // A null section list is only logged; the null-conditional below
                                // then yields null and the status block is skipped.
                                ConsoleLog.WriteLine("DTA.Path.Sections are Null at CreateRosenAreaShowData(). ScreenID: DSAJS167");
                                ConsoleLog.WriteLine(System.Environment.StackTrace);
                            }


                            // The first section flagged with StrainIsHcTrain "1" supplies the
                            // transport status for this leg.
                            var hcTrainSections = obSections?.Where(x => x.StrainIsHcTrain == "1").ToList();

                            if (hcTrainSections != null)
                            {
                                var hcTrainTarget = hcTrainSections.FirstOrDefault();

                                // A null YusoStatus leaves the suspend or delay display off for
                                // this leg.
                                if (hcTrainTarget != null && hcTrainTarget.YusoStatus != null)
                                {
                                    info.IsShowSuspendOrDelayInfo = true;

                                    // YusoStatus "1" maps to SectionYusoStatus "1", and every
                                    // other non-null value maps to "2". Both show the
                                    // departure-exceeded icon when DepartureTimeExceedJudge
                                    // reports the departure has passed.
                                    if (hcTrainTarget.YusoStatus == "1")
                                    {
                                        // 乗車列車の区間情報を設定。
                                        info.SectionYusoStatus = "1";

                                        // 乗車列車が出発後である場合、乗車変更不可を表示する。
                                        if (this.DepartureTimeExceedJudge())
                                        {
                                            info.IsShowDepartureTimeExceedIcon = true;
                                        }
                                    }
                                    else
                                    {
                                        info.SectionYusoStatus = "2";

                                        if (this.DepartureTimeExceedJudge())
                                        {
                                            info.IsShowDepartureTimeExceedIcon = true;
                                        }
                                    }
                                }
                            }
                        }

                    }

                }
                else if (section.StrainSkbt == "0")
                {
                    // Colors are set as in the "1" branch, but no transport status is checked.
                    info.PresentDirectionsColor = GetDirectionsColor(InnerData.sections[i].TrainKbn, InnerData.sections[i].StrainSkbt);
                    if (i != 0)//1行目でなかったら
                    {
                        info.PreviousDirectionsColor = GetDirectionsColor(InnerData.sections[i - 1].TrainKbn, InnerData.sections[i - 1].StrainSkbt);
                        info.PreviousDateTimeOfArrival = !string.IsNullOrEmpty(InnerData.sections[i - 1].DateTimeOfArrival) ? InnerData.sections[i - 1].DateTimeOfArrival.Substring(8, 2) + ":" + InnerData.sections[i - 1].DateTimeOfArrival.Substring(10, 2) : string.Empty;

                    }
                    // The same area flags as the ticket-only case: the first equipment area is
                    // hidden and the second is shown.
                    info.EquipmentProductArea1 = false;
                    info.EquipmentProductArea2 = true;
                    routeInfo.Add(info);
                    continue;
                }

                // Latch legs place facility boxes in a grid filled in a fixed order; non-latch
                // legs build one vertical box for each facility type the section has.
                if (info.LatchFlag)
                {
                    //ラッチ有り
                    int facilityColumn = 0;
                    // facilityColumn counts used slots in a row four wide, and facilityRow is the
                    // type-label row of the current line; the first four box kinds always sit on
                    // the first line.
                    int facilityRow = 0;
                    // A box takes a column only when CreateHorizentalWakuInfo returns non-null, so
                    // the boxes that exist pack to the left with no gaps.
                    info.HazaFacility = CreateHorizentalWakuInfo(section.RosenNo, "3", null);
                    if (info.HazaFacility != null)
                    {
                        info.HazaFacilityColumnIndex = facilityColumn++;
                    }

                    info.HazaTrainDeskFacility = CreateHorizentalWakuInfo(section.RosenNo, "3", TrainDesk);
                    if (info.HazaTrainDeskFacility != null)
                    {
                        info.HazaTrainDeskFacilityColumnIndex = facilityColumn++;
                    }

                    info.RozaFacility = CreateHorizentalWakuInfo(section.RosenNo, "1", null);
                    if (info.RozaFacility != null)
                    {
                        info.RozaFacilityColumnIndex = facilityColumn++;
                    }

                    info.RozaTrainDeskFacility = CreateHorizentalWakuInfo(section.RosenNo, "1", TrainDesk);
                    if (info.RozaTrainDeskFacility != null)
                    {
                        info.RozaTrainDeskFacilityColumnIndex = facilityColumn++;
                    }

                    info.AzaFacility = CreateHorizentalWakuInfo(section.RosenNo, "7", null);
                    if (info.AzaFacility != null)
                    {
                        // Type 7 wraps to a second line only when all four earlier boxes exist,
                        // and its frames sit one row below its label. With all four present it
                        // takes column 0, label row 2 and frame row 3; with two present it takes
                        // column 2, label row 0 and frame row 1.
                        if (facilityColumn == 4)
                        {
                            facilityColumn = 0;
                            facilityRow = 2;
                        }
                        info.AzaFacilityColumnIndex = facilityColumn++;
                        info.AzaFacilityRowIndex = facilityRow + 1;
                        info.AzaFacilityTypeRowIndex = facilityRow;
                    }

                    info.FreeFacility = CreateHorizentalWakuInfo(section.RosenNo, "9", null);
                    if (info.FreeFacility != null)
                    {
                        // Type 9 wraps the same way. If type 7 has already wrapped, facilityRow
                        // stays 2 and type 9 takes column 1 on that second line.
                        if (facilityColumn == 4)
                        {
                            facilityColumn = 0;
                            facilityRow = 2;
                        }
                        info.FreeFacilityColumnIndex = facilityColumn++;
                        info.FreeFacilityRowIndex = facilityRow + 1;
                        info.FreeFacilityTypeRowIndex = facilityRow;
                    }

                    routeInfo.Add(info);
                }
                else
                {
                    // 使用可能特急券を取得
                    var yusoTicket = InnerData.tickets.Where(ticket => ticket.RosenB <= section.RosenNo && ticket.RosennE >= section.RosenNo).FirstOrDefault();

                    // ラッチなしデータ作成
                    // 特急料金用設備
                    var targetFacilities = section.Facilities.Where(item => item.SeShubetu == "3" && item.Incidental != TrainDesk).FirstOrDefault();
                    // The covering ticket found above, which is null when there is none, feeds
                    // every GetKiwariDataTableNotLatch call here. Each facility type is built only
                    // when the section has such a facility.
                    if (targetFacilities != null)
                    {
                        // 該当設備・共業商品の情報をQRRyokinWaribikiDataTypeのモデルで取得
                        var facilities = GetKiwariDataTableNotLatch(yusoTicket, false).Where(item => item.SeSyubetu1 == "3" && item.Incidental == null).ToList<QRRyokinWaribikiDataType>();
                        // スペースエリアを取得
                        var facilityArea = CreateFacilityAreaShowData(section.RosenNo, targetFacilities, "3");
                        // スペースデータを取得
                        var data = CreateFacilityWakuAreaDataNotLatch(facilities, "3", facilityArea, false);
                        // スペース情報を作成
                        info.HazaFacility = CreateWaku(facilityArea, data);

                        // Building any box switches the entry to the vertical equipment display.
                        info.IsVerticalEquipment = true;
                    }

                    // 特急料金乗務員用設備
                    var targetFacilitiesOfficeSeat = section.Facilities.Where(item => item.SeShubetu == "3" && item.Incidental == TrainDesk).FirstOrDefault();
                    // Crew-desk facilities use the office-seat area builder and pass true, so fare
                    // rows and frames are gathered for TrainDesk items.
                    if (targetFacilitiesOfficeSeat != null)
                    {
                        // 該当設備・共業商品の情報をQRRyokinWaribikiDataTypeのモデルで取得
                        var facilities = GetKiwariDataTableNotLatch(yusoTicket, true).Where(item => item.SeSyubetu1 == "3" && item.Incidental == TrainDesk).ToList<QRRyokinWaribikiDataType>();
                        // スペースエリアを取得
                        var facilityArea = CreateFacilityAreaShowDataOfficeSeat(section.RosenNo, targetFacilitiesOfficeSeat, "3");
                        // スペースデータを取得
                        var data = CreateFacilityWakuAreaDataNotLatch(facilities, "3", facilityArea, true);

                        // スペース情報を作成
                        info.HazaTrainDeskFacility = CreateWaku(facilityArea, data);

                        info.IsVerticalEquipment = true;
                    }

                    // 座席用設備
                    var targetFacilitiesSeat = section.Facilities.Where(item => item.SeShubetu == "1" && item.Incidental != TrainDesk).FirstOrDefault();
                    // Each box takes the same three steps: fare rows for the type, an area layout
                    // from the section's facility, then CreateWaku combines the two.
                    if (targetFacilitiesSeat != null)
                    {
                        // 該当設備・共業商品の情報をQRRyokinWaribikiDataTypeのモデルで取得
                        var facilities = GetKiwariDataTableNotLatch(yusoTicket, false).Where(item => item.SeSyubetu1 == "1").ToList<QRRyokinWaribikiDataType>();
                        // スペースエリアを取得
                        var facilityArea = CreateFacilityAreaShowData(section.RosenNo, targetFacilitiesSeat, "1");
                        // スペースデータを取得
                        var data = CreateFacilityWakuAreaDataNotLatch(facilities, "1", facilityArea, false);
                        // スペース情報を作成
                        info.RozaFacility = CreateWaku(facilityArea, data);

                        info.IsVerticalEquipment = true;
                    }

                    // 座席乗務員用設備
                    var targetFacilitiesOfficeSeatSeat = section.Facilities.Where(item => item.SeShubetu == "1" && item.Incidental == TrainDesk).FirstOrDefault();
                    if (targetFacilitiesOfficeSeatSeat != null)
                    {
                        // 該当設備・共業商品の情報をQRRyokinWaribikiDataTypeのモデルで取得
                        var facilities = GetKiwariDataTableNotLatch(yusoTicket, true).Where(item => item.SeSyubetu1 == "1" && item.Incidental == TrainDesk).ToList<QRRyokinWaribikiDataType>();
                        // スペースエリアを取得
                        var facilityArea = CreateFacilityAreaShowDataOfficeSeat(section.RosenNo, targetFacilitiesOfficeSeatSeat, "1");
                        // スペースデータを取得
                        var data = CreateFacilityWakuAreaDataNotLatch(facilities, "1", facilityArea, true);
                        // スペース情報を作成
                        info.RozaTrainDeskFacility = CreateWaku(facilityArea, data);

                        info.IsVerticalEquipment = true;
                    }

                    // 指定設備
                    var targetFacilitiesAza = section.Facilities.Where(item => item.SeShubetu == "7").FirstOrDefault();
                    // Types 7 and 9 take the first facility of their type whatever its Incidental,
                    // while their fare rows keep only items with a null Incidental.
                    if (targetFacilitiesAza != null)
                    {
                        // 該当設備・共業商品の情報をQRRyokinWaribikiDataTypeのモデルで取得
                        var facilities = GetKiwariDataTableNotLatch(yusoTicket, false).Where(item => item.SeSyubetu1 == "7" && item.Incidental == null).ToList<QRRyokinWaribikiDataType>();
                        // スペースエリアを取得
                        var facilityArea = CreateFacilityAreaShowData(section.RosenNo, targetFacilitiesAza, "7");
                        // スペースデータを取得
                        var data = CreateFacilityWakuAreaDataNotLatch(facilities, "7", facilityArea, false);

                        // スペース情報を作成
                        info.AzaFacility = CreateWaku(facilityArea, data);

                        info.IsVerticalEquipment = true;
                    }

                    // 発車後付加料金用設備
                    var targetFacilitiesFree = section.Facilities.Where(item => item.SeShubetu == "9").FirstOrDefault();
                    if (targetFacilitiesFree != null)
                    {
                        // 該当設備・共業商品の情報をQRRyokinWaribikiDataTypeのモデルで取得
                        var facilities = GetKiwariDataTableNotLatch(yusoTicket, false).Where(item => item.SeSyubetu1 == "9" && item.Incidental == null).ToList<QRRyokinWaribikiDataType>();
                        // スペースエリアを取得
                        var facilityArea = CreateFacilityAreaShowData(section.RosenNo, targetFacilitiesFree, "9");
                        // スペースデータを取得
                        var data = CreateFacilityWakuAreaDataNotLatch(facilities, "9", facilityArea, false);

                        // スペース情報を作成
                        info.FreeFacility = CreateWaku(facilityArea, data);

                        info.IsVerticalEquipment = true;
                    }

                    // A non-latch entry is added after all of its facility boxes have been built.
                    routeInfo.Add(info);
                }
            }

            return routeInfo;
        }

        /// <summary>
        /// 表示する矢印の色を判別する
        /// </summary>
        /// <param name="TrainKbn">列車区分</param>
        /// <param name="StrainSkbt">特急区間種別</param>
        /// <returns>色</returns>
        private Microsoft.Maui.Graphics.Color GetDirectionsColor(string TrainKbn, string StrainSkbt)
        {
            // TrainKbn is checked before StrainSkbt, so TrainKbn "1" gives green even when
            // StrainSkbt is "1". StrainSkbt "1" only turns a train kind other than "1", "2" or "3"
            // blue.
            if (TrainKbn == "1")
            {
                //在来線
                return Colors.Green;
            }
            else if (TrainKbn == "2")
            {
                //新幹線
                return Colors.Blue;
            }
            else if (TrainKbn == "3")
            {
                return Colors.Blue;
            }
            else if (StrainSkbt == "1")
            {
                return Colors.Blue;
            }

            // Gray is the fallback for any other TrainKbn, including null, when StrainSkbt is not
            // "1".
            return Colors.Gray;
        }

        /// <summary>
        /// 割引の情報。
        /// </summary>
        /// <param name="rosenNo">路線番号</param>
        private bool JudgeDiscountArea(int rosenNo)
        {
            // A null ticket list gives null through the null-conditional, and the check below then
            // returns false.
            var targetTicket = InnerData.tickets?.Where(item =>
                                                        item.RosenB <= rosenNo && item.RosennE >= rosenNo).FirstOrDefault();

            if (targetTicket == null)
            {
                return false;
            }

            // Returns true only at the last route of a latch ticket's range. A latch ticket
            // covering routes 2 to 4 marks route 4, but not 2 or 3.
            if (targetTicket.LatchFlg == true && targetTicket.RosennE == rosenNo)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// ラッチがあるかどうか判定する。
        /// </summary>
        /// <param name="rosenNo">路線番号</param>
        private bool GetLatchFlag(int rosenNo)
        {
            // With no covering ticket, FirstOrDefault gives false, so the section is treated as
            // non-latch. Overlapping ranges resolve to the first ticket in list order.
            var latchFlg = InnerData.tickets.Where(ticket => ticket.RosenB <= rosenNo && ticket.RosennE >= rosenNo)
                .Select(ticket => ticket.LatchFlg).FirstOrDefault();
            return latchFlg;
        }

        /// <summary>
        /// 路線番号をもとに区間を取得。
        /// </summary>
        /// <param name="rosenNo">路線番号</param>
        private ItemsSection GetSectionConditionRosenNo(int rosenNo)
        {
            // Returns null when no section has this number; when several do, the first in list
            // order wins.
            var targetSection = InnerData.sections.Where(item => item.RosenNo == rosenNo).FirstOrDefault();

            return targetSection;
        }
    }
    #endregion
}
