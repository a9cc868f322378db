/*
 * Turns the sections and tickets held in InnerData into one RouteInformationAreaEntity per section
 * for the route information area, and maps seat records onto the vacancy frames of the section
 * facilities. CreateRosenAreaShowData walks the sections in order. For each one it copies the
 * header fields, formats times as HH:mm, and sets the latch flag (GetLatchFlag) and the discount
 * flag (JudgeDiscountArea). It also sets the line colours from GetDirectionsColor. HC sections
 * stop after the header. Other sections get facility data: a column grid of frames when the
 * section is latched, or vertical blocks built from the seat data when it is not.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.Collections.ObjectModel;
using System.Linq;
using static ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.EnumProccessor;
using Functions = ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Functions;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107
{
    /// <summary>
    /// 設備掲出一覧Output
    /// </summary>
    public partial class EquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        /// <summary>
        /// GetVacancySeatInfomationNonLatch
        /// </summary>
        /// <param name="targetData"></param>
        /// <param name="isOfficeSeat"></param>
        /// <returns></returns>
        private List<RyokinWaribikiDataType> GetVacancySeatInfomationNonLatch(List<RyokinWaribikiDataType> targetData, bool isOfficeSeat)
        {
            // Collects only the records whose section, facility and frame can all be found, so the
            // result can be shorter than targetData; the records that match are updated in place
            // rather than copied.
            var vacantSeats = new List<RyokinWaribikiDataType>();

            // 設備リストより座席数の空席情報を取得
            foreach (var targetItem in targetData)
            {
                // Uses the first section with the same route number, then the first facility of
                // that section with the same seat type. Office seats need Incidental equal to
                // TrainDesk and other seats need Incidental null. Any missing step yields null
                // through the ?. chain.
                var targetFac = InnerData.sections.Where(sec => sec.RosenNo == targetItem.RosenNoB)
                                .FirstOrDefault()?.Facilities.ToList()
                                .FirstOrDefault(fac => fac.SeShubetu == targetItem.SeSyubetu1
                                 && fac.Incidental == (isOfficeSeat ? TrainDesk : null)
                                );
                // A frame matches only when both its frame type and frame number equal those on
                // the record.
                var targetWaku = targetFac?.Wakus.FirstOrDefault(wak => wak.WkShu == targetItem.WkShu && wak.WakuNo == targetItem.WakuNo);

                // A record with no matching section, facility or frame is left out of the result
                // and is not modified.
                if (targetWaku == null)
                {
                    continue;
                }
                targetItem.WkShu = targetWaku.WkShu;
                targetItem.WakuNo = targetWaku.WakuNo;
                // The vacancy status comes from the facility frame, so the returned record shows
                // the section's current vacancy.
                targetItem.VacantSeatStat = targetWaku.VacantSeatStat;
                // Carries the facility's Incidental value onto the record, so callers can tell
                // office seats (TrainDesk) from ordinary seats.
                targetItem.Incidental = targetFac?.Incidental;
                vacantSeats.Add(targetItem);
            }
            return vacantSeats;
        }


        /// <summary>
        /// 路線案内エリアの出力データを作成
        /// </summary>
        /// <returns>路線案内エリアの出力データ</returns>
        private ObservableCollection<RouteInformationAreaEntity> CreateRosenAreaShowData()
        {
            // データ作成して返却するデータ
            ObservableCollection<RouteInformationAreaEntity> rosenAreaShowData = [];

            // 路線データを基に出力データを作成
            for (int i = 0; i < this.InnerData.sections.Count; i++)
            {
                // Sections are read by index because the direction-colour and previous-arrival
                // steps below also need sections[i - 1].
                var section = InnerData.sections[i];
                var rosenAreaData = new RouteInformationAreaEntity(section.RosenNo); // ヘッダーパーツ部
                // A departure station type of "1" gets the departure icon; every other value,
                // including null, gets the transfer icon.
                rosenAreaData.DepartureStationTypeIcon = section.DepartEkiSbt == "1" ? "route_departure_station_icon.png" : "route_transfer_station_icon.png"; // 出発駅種別アイコン
                rosenAreaData.DepartEkiName = section.DepartEkiName;             // 出発駅名
                rosenAreaData.JCode = section.JEkkiCd;                           // Jコード
                // Reads characters 8–9 as hours and 10–11 as minutes, so the string must be at
                // least 12 characters long. For example, a value whose characters 8–11 are "0935"
                // shows as "09:35". A null value gives an empty string.
                rosenAreaData.DateTimeOfUse = section.DateTimeOfUse != null ?    // 発車時刻
                                              section.DateTimeOfUse[8..10] + ":" // 時               
                                            + section.DateTimeOfUse[10..12] : string.Empty;   // 分
                rosenAreaData.ArriveEkiName = section.ArriveEkiName;             // 到着駅名
                rosenAreaData.KCode = section.KEkiCd;                            // Kコード
                rosenAreaData.RosenTrainName = section.RosenTrainName;           // 列車名称
                rosenAreaData.DateTimeOfArrival = section.DateTimeOfArrival != null ?      // 到着時刻
                                                  section.DateTimeOfArrival[8..10] + ":"   // 時               
                                                + section.DateTimeOfArrival[10..12] : string.Empty;  // 分
                // The latch flag decides, further down, whether this section gets the horizontal
                // grid layout or the vertical facility blocks.
                rosenAreaData.LatchFlag = this.GetLatchFlag(this.InnerData.sections[i].RosenNo);                // ラッチ有無
                rosenAreaData.DiscountAreaFlag = this.JudgeDiscountArea(this.InnerData.sections[i].RosenNo);    // 割引エリア判定フラグ

                // Strain区分種別
                rosenAreaData.StrainSkbt = section.StrainSkbt;

                // Only the final section carries LastDateTimeOfArrival, which is the arrival time
                // of the whole trip.
                if (i == InnerData.sections.Count - 1)
                {
                    rosenAreaData.LastDateTimeOfArrival = rosenAreaData.DateTimeOfArrival;
                }

                // IS sections get direction colours here and then go on to the facility-building
                // code below. HC sections return early inside their own branch.
                if (section.StrainSkbt == EnumProccessor.EnumToString(eStrainIsHcTrain.IS))
                {
                    // 路線選択方向の色
                    rosenAreaData.PresentDirectionsColor = GetDirectionsColor(this.InnerData.sections[i].TrainKbn, this.InnerData.sections[i].StrainSkbt);

                    // The first section has no predecessor, so its previous colour and previous
                    // arrival time stay unset.
                    if (i != 0)
                    {
                        rosenAreaData.PreviousDirectionsColor = GetDirectionsColor(this.InnerData.sections[i - 1].TrainKbn, this.InnerData.sections[i - 1].StrainSkbt);
                        // The previous arrival time is cut from the same fixed character positions
                        // as the times above, using the preceding section's arrival string.
                        rosenAreaData.PreviousDateTimeOfArrival = this.InnerData.sections[i - 1].DateTimeOfArrival[8..10] + ":"
                                                                                + this.InnerData.sections[i - 1].DateTimeOfArrival[10..12];
                    }

                    //往復区分判定
                    if (this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.RoundTripOutbound))
                    {
                        // Runs only for an outbound round trip. It reads the first IS section of
                        // the first path in the stored result; if any link in the chain is null,
                        // the disruption fields stay unset.
                        DtaPHRslt dtaPHRslt = this.localDataStore.GetDataStore<DtaOBRslt>().Obrslt;
                        PHRsltSection isSection = dtaPHRslt?.Paths?[0]?.Sections?.FirstOrDefault(x => x?.StrainIsHcTrain == EnumProccessor.EnumToString(eStrainIsHcTrain.IS));
                        // Comparing to true makes a null section or null status count as no
                        // disruption.
                        if (isSection?.YusoStatus.IsYusoSyogai() == true)
                        {
                            rosenAreaData.IsSectionYusoshogai = true;
                            rosenAreaData.SectionYusoStatus = isSection.YusoStatus;

                            // 発車時刻を過ぎた場合アイコンを表示する

                            if (SubFunction.CheckOverDepatureTime(this.localDataStore.GetDataStore<DtaSVDate>().SvDate.StringToDateTime(), section.DateTimeOfUse.StringToDateTime()))
                            {
                                // The icon appears only when CheckOverDepatureTime reports that
                                // the stored server date has passed this section's departure time.
                                rosenAreaData.IsVisibleDepartureTimeExceededIcon = true;
                            }
                        }
                    }
                }
                else if (section.StrainSkbt == EnumProccessor.EnumToString(eStrainIsHcTrain.HC))
                {
                    // HC sections use the same colour logic as IS sections, but get no disruption
                    // check.
                    rosenAreaData.PresentDirectionsColor = GetDirectionsColor(this.InnerData.sections[i].TrainKbn, this.InnerData.sections[i].StrainSkbt);

                    if (i != 0)
                    {
                        rosenAreaData.PreviousDirectionsColor = GetDirectionsColor(this.InnerData.sections[i - 1].TrainKbn, this.InnerData.sections[i - 1].StrainSkbt);
                        rosenAreaData.PreviousDateTimeOfArrival = this.InnerData.sections[i - 1].DateTimeOfArrival[8..10] + ":"
                                                                                + this.InnerData.sections[i - 1].DateTimeOfArrival[10..12];
                    }

                    // HC sections build no facility data; these two flags switch the display to
                    // the second product area instead.
                    rosenAreaData.EquipmentProductArea1 = false;
                    rosenAreaData.EquipmentProductArea2 = true;

                    rosenAreaShowData.Add(rosenAreaData);
                    // Skips facility creation, so an HC entity is added here and nowhere else.
                    continue;
                }

                // 設備エリアデータ作成
                if (rosenAreaData.LatchFlag)
                {
                    // ラッチありの場合
                    var contentsColumnNumber = 0;
                    // Lays facilities out in columns 0 to 3. The first four seat kinds only take a
                    // column. A_Seat and Free wrap to column 0 with type row 2 and value row 3
                    // once four columns are in use. For example, with all four seat facilities
                    // present they take columns 0–3, A_Seat wraps to column 0 in rows 2/3, and
                    // Free takes column 1. With only G_Seat and A_Seat, A_Seat gets column 1, type
                    // row 0 and row 1.
                    var assetTypeRowIndex = 0;

                    // 灰座席
                    rosenAreaData.HazaFacility = CreateHorizentalWakuInfo(section.RosenNo, eFacilityType.G_Seat, null);
                    // A column is used only when the facility was built, so missing facility kinds
                    // leave no gaps in the grid.
                    if (rosenAreaData.HazaFacility != null) rosenAreaData.HazaFacilityColumnIndex = contentsColumnNumber++;
                    // 灰座席（列車）
                    rosenAreaData.HazaTrainDeskFacility = CreateHorizentalWakuInfo(section.RosenNo, eFacilityType.G_Seat, TrainDesk);
                    if (rosenAreaData.HazaTrainDeskFacility != null) rosenAreaData.HazaTrainDeskFacilityColumnIndex = contentsColumnNumber++;
                    // 朱座席
                    rosenAreaData.RozaFacility = CreateHorizentalWakuInfo(section.RosenNo, eFacilityType.R_Seat, null);
                    if (rosenAreaData.RozaFacility != null) rosenAreaData.RozaFacilityColumnIndex = contentsColumnNumber++;
                    // 朱座席（列車）
                    rosenAreaData.RozaTrainDeskFacility = CreateHorizentalWakuInfo(section.RosenNo, eFacilityType.R_Seat, TrainDesk);
                    if (rosenAreaData.RozaTrainDeskFacility != null) rosenAreaData.RozaTrainDeskFacilityColumnIndex = contentsColumnNumber++;
                    // 空間
                    rosenAreaData.AzaFacility = CreateHorizentalWakuInfo(section.RosenNo, eFacilityType.A_Seat, null);
                    if (rosenAreaData.AzaFacility != null)
                    {
                        // This check is done only for A_Seat and Free, because the four seat kinds
                        // before them can fill at most columns 0–3.
                        if (contentsColumnNumber == 4)
                        {
                            contentsColumnNumber = 0;
                            assetTypeRowIndex = 2;
                        }
                        rosenAreaData.AzaFacilityColumnIndex = contentsColumnNumber++;
                        rosenAreaData.AzaFacilityRowIndex = assetTypeRowIndex + 1;
                        rosenAreaData.AzaFacilityTypeRowIndex = assetTypeRowIndex;
                    }
                    // 自由
                    rosenAreaData.FreeFacility = CreateHorizentalWakuInfo(section.RosenNo, eFacilityType.Free, null);
                    if (rosenAreaData.FreeFacility != null)
                    {
                        if (contentsColumnNumber == 4)
                        {
                            contentsColumnNumber = 0;
                            assetTypeRowIndex = 2;
                        }
                        rosenAreaData.FreeFacilityColumnIndex = contentsColumnNumber++;
                        rosenAreaData.FreeFacilityRowIndex = assetTypeRowIndex + 1;
                        rosenAreaData.FreeFacilityTypeRowIndex = assetTypeRowIndex;
                    }
                    rosenAreaShowData.Add(rosenAreaData);
                }
                else
                {
                    // ラッチなしの場合
                    var targetTicket = InnerData.tickets.Where(ticket => ticket.RosenB <= section.RosenNo && ticket.RosennE >= section.RosenNo).FirstOrDefault();
                    // For each seat kind only the first matching facility is shown. Ordinary and
                    // TrainDesk facilities of the same seat type are handled as separate entries.
                    var hazaSeatInfo = section.Facilities.Where(item => item.SeShubetu == EnumProccessor.EnumToString(eFacilityType.G_Seat) && item.Incidental != TrainDesk).FirstOrDefault();
                    if (hazaSeatInfo != null)
                    {
                        // GetKiwariDataTableNotLatch is called again for each seat kind with the
                        // office-seat flag, and its result is then filtered down to that kind's
                        // seat type.
                        var vacantHazaSeats = GetKiwariDataTableNotLatch(targetTicket, false).Where(item => item.SeSyubetu1 == EnumProccessor.EnumToString(eFacilityType.G_Seat) && item.Incidental == null).ToList();
                        var hazaFacility = this.CreateFacilityAreaShowData(section.RosenNo, hazaSeatInfo, eFacilityType.G_Seat);
                        var hazaWaku = CreateFacilityWakuAreaDataNotLatch(vacantHazaSeats, eFacilityType.G_Seat, hazaFacility);
                        rosenAreaData.HazaFacility = this.CreateWaku(hazaFacility, hazaWaku);
                        // IsVerticalEquipment becomes true once any facility block is built; a
                        // section with no facilities keeps its default value.
                        rosenAreaData.IsVerticalEquipment = true;
                    }

                    var hazaSeatInfoOfTrainDesk = section.Facilities.Where(item => item.SeShubetu == EnumProccessor.EnumToString(eFacilityType.G_Seat) && item.Incidental == TrainDesk).FirstOrDefault();
                    if (hazaSeatInfoOfTrainDesk != null)
                    {
                        var vacantHazaSeats = GetKiwariDataTableNotLatch(targetTicket, true).Where(item => item.SeSyubetu1 == EnumProccessor.EnumToString(eFacilityType.G_Seat) && item.Incidental == TrainDesk).ToList();
                        // Office-seat variants use CreateFacilityAreaShowDataOfficeSeat and pass
                        // true to the frame builder, where the ordinary variants use the defaults.
                        var hazaFacility = this.CreateFacilityAreaShowDataOfficeSeat(section.RosenNo, hazaSeatInfoOfTrainDesk, eFacilityType.G_Seat);
                        var hazaWaku = CreateFacilityWakuAreaDataNotLatch(vacantHazaSeats, eFacilityType.G_Seat, hazaFacility, true);
                        rosenAreaData.HazaTrainDeskFacility = this.CreateWaku(hazaFacility, hazaWaku);
                        rosenAreaData.IsVerticalEquipment = true;
                    }

                    var rozaSeatInfo = section.Facilities.Where(item => item.SeShubetu == EnumProccessor.EnumToString(eFacilityType.R_Seat) && item.Incidental != TrainDesk).FirstOrDefault();
                    if (rozaSeatInfo != null)
                    {
                        var vacantRozaSeats = GetKiwariDataTableNotLatch(targetTicket, false).Where(item => item.SeSyubetu1 == EnumProccessor.EnumToString(eFacilityType.R_Seat)).ToList();
                        var rozaFacility = this.CreateFacilityAreaShowData(section.RosenNo, rozaSeatInfo, eFacilityType.R_Seat);
                        var rozaWaku = CreateFacilityWakuAreaDataNotLatch(vacantRozaSeats, eFacilityType.R_Seat, rozaFacility);
                        rosenAreaData.RozaFacility = this.CreateWaku(rozaFacility, rozaWaku);
                        rosenAreaData.IsVerticalEquipment = true;
                    }

                    // Same lookup as the ordinary R_Seat facility, but this one needs Incidental
                    // equal to TrainDesk.
                    var rozaSeatInfoOfTrainDesk = section.Facilities.FirstOrDefault(item => item.SeShubetu == EnumProccessor.EnumToString(eFacilityType.R_Seat) && item.Incidental == TrainDesk);
                    if (rozaSeatInfoOfTrainDesk != null)
                    {
                        var vacantRozaSeats = GetKiwariDataTableNotLatch(targetTicket, true).Where(item => item.SeSyubetu1 == EnumProccessor.EnumToString(eFacilityType.R_Seat) && item.Incidental == TrainDesk).ToList();
                        var rozaFacility = this.CreateFacilityAreaShowDataOfficeSeat(section.RosenNo, rozaSeatInfoOfTrainDesk, eFacilityType.R_Seat);
                        var rozaWaku = CreateFacilityWakuAreaDataNotLatch(vacantRozaSeats, eFacilityType.R_Seat, rozaFacility, true);
                        rosenAreaData.RozaTrainDeskFacility = this.CreateWaku(rozaFacility, rozaWaku);
                        rosenAreaData.IsVerticalEquipment = true;
                    }

                    // A_Seat and Free have no TrainDesk variant, so any facility of that seat type
                    // is accepted regardless of Incidental.
                    var azaSeatInfo = section.Facilities.Where(item => item.SeShubetu == EnumProccessor.EnumToString(eFacilityType.A_Seat)).FirstOrDefault();
                    if (azaSeatInfo != null)
                    {
                        var vacantAzaSeats = GetKiwariDataTableNotLatch(targetTicket, false).Where(item => item.SeSyubetu1 == EnumProccessor.EnumToString(eFacilityType.A_Seat) && item.Incidental == null).ToList();
                        var azaFacility = this.CreateFacilityAreaShowData(section.RosenNo, azaSeatInfo, eFacilityType.A_Seat);
                        var azaWaku = CreateFacilityWakuAreaDataNotLatch(vacantAzaSeats, eFacilityType.A_Seat, azaFacility);
                        rosenAreaData.AzaFacility = this.CreateWaku(azaFacility, azaWaku);
                        rosenAreaData.IsVerticalEquipment = true;
                    }

                    var freeSeatInfo = section.Facilities.Where(item => item.SeShubetu == EnumProccessor.EnumToString(eFacilityType.Free)).FirstOrDefault();
                    if (freeSeatInfo != null)
                    {
                        var vacantFreeSeats = GetKiwariDataTableNotLatch(targetTicket, false).Where(item => item.SeSyubetu1 == EnumProccessor.EnumToString(eFacilityType.Free) && item.Incidental == null).ToList();
                        var freeFacility = this.CreateFacilityAreaShowData(section.RosenNo, freeSeatInfo, eFacilityType.Free);
                        var freeWaku = CreateFacilityWakuAreaDataNotLatch(vacantFreeSeats, eFacilityType.Free, freeFacility);
                        rosenAreaData.FreeFacility = this.CreateWaku(freeFacility, freeWaku);
                        rosenAreaData.IsVerticalEquipment = true;
                    }
                    // Every non-HC section is added once, after all its facility blocks have been
                    // attempted, even if none were built.
                    rosenAreaShowData.Add(rosenAreaData);
                }
            }

            return rosenAreaShowData;
        }

        /// <summary>
        /// 路線選択色取得
        /// </summary>
        /// <param name="TrainKbn"></param>
        /// <param name="StrainSkbt"></param>
        /// <returns></returns>
        private Color GetDirectionsColor(string TrainKbn, string StrainSkbt)
        {
            // TrainKbn is checked before the section kind. Nozomi is green; limited express and
            // Kaisoku are blue. Any other train is blue only in an IS section, so an HC section
            // with another train kind is gray.
            if (TrainKbn == EnumProccessor.EnumToString(eTrainKbn.Nozomi))
            {
                return Colors.Green;
            }
            else if (TrainKbn == EnumProccessor.EnumToString(eTrainKbn.Limit_Express))
            {
                return Colors.Blue;
            }
            else if (TrainKbn == EnumProccessor.EnumToString(eTrainKbn.Kaisoku))
            {
                return Colors.Blue;
            }
            else if (StrainSkbt == EnumProccessor.EnumToString(eStrainIsHcTrain.IS))
            {
                return Colors.Blue;
            }
            else
            {
                return Colors.Gray;
            }
        }

        /// <summary>
        /// 割引エリア判定
        /// </summary>
        /// <param name="rosenNo">路線NO</param>
        /// <returns>判定結果</returns>
        private bool JudgeDiscountArea(int rosenNo)
        {
            // The ?. returns false when there are no tickets. Otherwise it uses the first ticket
            // whose range includes rosenNo.
            var ticket = this.InnerData.tickets?.Where(item => item.RosenB <= rosenNo && item.RosennE >= rosenNo).FirstOrDefault();

            if (ticket == null)
            {
                return false;
            }
            else if (ticket.LatchFlg && ticket.RosennE == rosenNo)
            {
                return true;
            }
            return false;
        }
    }
}
