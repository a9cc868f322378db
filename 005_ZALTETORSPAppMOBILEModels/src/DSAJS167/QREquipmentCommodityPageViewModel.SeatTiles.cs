/*
 * Builds the seat-availability data and seat tiles for the equipment and commodity screen. Unless
 * the screen-state ReservationKbn is "1", GetSeatAvailability first filters each ticket's
 * ExFacilities against the section data in InnerData and then replaces InnerData.tickets with the
 * filtered tickets. CreateHorizentalWakuInfo builds one FacilityInfo carrying a single horizontal
 * WakuInfo tile for a route number and facility type. CreateFacilityWakuAreaNotLatch builds a list
 * of tiles, one or more per discount code, and hands each tile to CreateFacilityWakuArea or its
 * office-seat twin. All tile builders choose icons the same way: type "9" uses status "4" to
 * choose between the available and unset icons, reservation code "1" shows the choice icon, and
 * otherwise GetSeatIconName maps the status, with closed or unset icons passed to InactiveIcon.
 */
using System.Collections.Generic;
using System.Linq;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167
{
    using static QRRouteInformationAreaEntity;
    using static QRRouteInformationAreaEntity.FacilityInfo;

    public partial class QREquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {

        #region _扱席座席情報

        /// <summary>
        /// 扱席座席情報
        /// </summary>
        private void GetSeatAvailability()
        {

            // 座席予約区分が1の場合は処理しない
            DtaScrStt scrSttData = localDataStore.GetDataStore<DtaScrStt>();

            // With reservation code "1" the tickets are left exactly as they are, so their
            // ExFacilities are not filtered at all.
            if (scrSttData.ReservationKbn == "1")
            {
                return;
            }

            // セクショングループ全体で扱う配列の初期化
            List<ItemsExTicket> exTickets = new List<ItemsExTicket>();

            // ticketの分セット
            foreach (var ticket in InnerData.tickets)
            {
                // Collects this ticket's matches across all of its sections. The list replaces the
                // ticket's ExFacilities at the end, so a ticket with no match ends up with an
                // empty array.
                List<ItemsExFacility> allExFacilities = new List<ItemsExFacility>();

                // ラッチありの場合（最大３区間）
                if (ticket.LatchFlg)
                {
                    // 区間データが跨っているかどうか確認する
                    if (ticket.RosennE - ticket.RosenB != 1)
                    {
                        // セクションデータは三つ
                        for (int i = 0; i < 3; i++)
                        {
                            // Route numbers count upward from RosenB whatever RosennE is: RosenB 5
                            // with RosennE 7 reads sections 5, 6 and 7, and RosennE 9 still stops
                            // at 7. Any gap other than exactly 1, including 0 or a negative gap,
                            // takes this three-section path.
                            int rosenNo = ticket.RosenB + i;

                            // 区間番号をひとつずつ見てセクションのデータを拾う
                            var section = InnerData.sections.Where(x => x.RosenNo == rosenNo).FirstOrDefault();

                            // A route number with no section is skipped, so fewer than three
                            // sections may contribute matches.
                            if (section != null)
                            {
                                // 設備区分等のセット 空室のものを取ってきて全部リストに入れる
                                foreach (var fac in section.Facilities)
                                {
                                    IEnumerable<ItemsExFacility> exFacilities = null;

                                    // 次設備区分に設定するもののみ取得
                                    // １次設備区分はひとつ目の区間番号
                                    // ２次設備区分はふたつ目の区間番号
                                    // ３次設備区分はみっつ目の区間番号
                                    switch (i)
                                    {
                                        // The loop index picks which of the ticket's facility-type
                                        // fields must match, so the first section is compared only
                                        // with SeSyubetu1, the second with SeSyubetu2 and the
                                        // third with SeSyubetu3.
                                        case 0:
                                            exFacilities = ticket.ExFacilities.Where(x => x.SeSyubetu1 == fac.SeShubetu);
                                            break;
                                        case 1:
                                            exFacilities = ticket.ExFacilities.Where(x => x.SeSyubetu2 == fac.SeShubetu);
                                            break;
                                        case 2:
                                            exFacilities = ticket.ExFacilities.Where(x => x.SeSyubetu3 == fac.SeShubetu);
                                            break;
                                    }

                                    if (exFacilities != null)
                                    {
                                        foreach (var exFaci in exFacilities)
                                        {
                                            // The test reads only the section facility, not
                                            // exFaci. If the facility has any frame with both
                                            // WkShu and WakuNo null, every ExFacility whose type
                                            // field matches is kept; otherwise none of them is.
                                            if (fac.Wakus.Where(wk => wk.WkShu == null && wk.WakuNo == null).Count() > 0)
                                            {
                                                allExFacilities.Add(exFaci);
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }

                    // 区間が隣接している場合
                    else
                    {
                        // セクションデータは二つ
                        for (int i = 0; i < 2; i++)
                        {
                            // With RosenB 5 and RosennE 6 only sections 5 and 6 are read, compared
                            // with SeSyubetu1 and SeSyubetu2; SeSyubetu3 is never checked on this
                            // path.
                            int rosenNo = ticket.RosenB + i;

                            // 区間番号をひとつずつ見てセクションのデータを拾う
                            var section = InnerData.sections.Where(x => x.RosenNo == rosenNo).FirstOrDefault();

                            if (section != null)
                            {
                                // 設備区分等のセット 空室のものを取ってきて全部リストに入れる
                                foreach (var fac in section.Facilities)
                                {
                                    IEnumerable<ItemsExFacility> exFacilities = null;

                                    // 次設備区分に設定するもののみ取得
                                    // １次設備区分はひとつ目の区間番号
                                    // ２次設備区分はふたつ目の区間番号
                                    switch (i)
                                    {
                                        case 0:
                                            exFacilities = ticket.ExFacilities.Where(x => x.SeSyubetu1 == fac.SeShubetu);
                                            break;
                                        case 1:
                                            exFacilities = ticket.ExFacilities.Where(x => x.SeSyubetu2 == fac.SeShubetu);
                                            break;
                                    }

                                    if (exFacilities != null)
                                    {
                                        foreach (var exFaci in exFacilities)
                                        {
                                            // Same rule as the three-section path: any frame on
                                            // the facility with null WkShu and WakuNo keeps every
                                            // matching ExFacility.
                                            if (fac.Wakus.Where(wk => wk.WkShu == null && wk.WakuNo == null).Count() > 0)
                                            {
                                                allExFacilities.Add(exFaci);
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // ラッチなしの場合
                else
                {
                    // 区間番号をひとつずつ見てセクションのデータを拾う
                    var section = InnerData.sections.Where(x => x.RosenNo == ticket.RosenB || x.RosenNo == ticket.RosennE).FirstOrDefault();

                    // The lookup takes the first section whose route number is RosenB or RosennE,
                    // whichever appears first in InnerData.sections. If neither number has a
                    // section, section is null and this loop is skipped.
                    if (section != null)
                    foreach (var fac in section.Facilities)
                    {
                        // Without a latch only SeSyubetu1 is compared, and only against the one
                        // section found above.
                        IEnumerable<ItemsExFacility> exFacilities = ticket.ExFacilities.Where(x => x.SeSyubetu1 == fac.SeShubetu);

                        if (exFacilities != null)
                        {
                            // 次設備区分に設定するもののみ取得
                            // 次設備区分の設定 区間データが一個なので ひとつのみ
                            // fac : セクション情報にある現在の運賃券の情報があるトコ（１個目の区間）
                            // 枠種と枠番号が一致するものがあればリストに追加
                            foreach (var faci in exFacilities)
                            {
                                // Unlike the latch paths, the frame must match this ExFacility's
                                // own WkShu and WakuNo, so each candidate is checked on its own.
                                if (fac.Wakus.Where(wk => wk.WkShu == faci.WkShu && wk.WakuNo == faci.WakuNo).Count() > 0)
                                {
                                    allExFacilities.Add(faci);
                                }
                            }
                        }
                    }
                }

                // 重複しないようにして一つの運賃券にまとめる
                ticket.ExFacilities = allExFacilities.Distinct().ToArray();
                // The same ticket object, now holding the filtered array, is collected. Distinct
                // just above drops entries added more than once, such as an ExFacility matched by
                // several sections, as judged by the type's equality.
                exTickets.Add(ticket);
            }
            // 運賃券情報を置き換える
            InnerData.tickets = exTickets;
        }
        #endregion

        #region _水平方向の座席作成
        /// <summary>
        /// Returns null when the route number has no section or the section has no facility of
        /// faciType with the given Incidental value. Leaving Incidental at its default of null
        /// matches only facilities whose Incidental is null.
        /// </summary>
        private FacilityInfo CreateHorizentalWakuInfo(int rosenNo, string faciType, string Incidental = null)
        {
            // 区間情報を取得
            var sectionData = GetSectionConditionRosenNo(rosenNo);
            if (sectionData == null)
            {
                return null;
            }

            var facilityData = sectionData.Facilities.Where(item => item.SeShubetu == faciType && item.Incidental == Incidental).FirstOrDefault();

            string reservationKbn = localDataStore.GetDataStore<DtaScrStt>().ReservationKbn;

            if (facilityData == null)
            {
                return null;
            }

            // The first frame with neither a type nor a number drives the tile: its VacantSeatStat
            // picks the icon below, and if no such frame exists the tile is unset.
            var nullWakuData = facilityData.Wakus.Where(item => item.WkShu == null && item.WakuNo == null).FirstOrDefault();

            FacilityInfo faciInfo;

            // Facilities whose Incidental equals TrainDesk get their FacilityInfo from the
            // office-seat builder; all others use the ordinary builder.
            if (facilityData.Incidental == TrainDesk)
            {
                faciInfo = CreateFacilityAreaShowDataOfficeSeat(rosenNo, facilityData, faciType);
            }
            else
            {
                faciInfo = CreateFacilityAreaShowData(rosenNo, facilityData, faciType);
            }

            var wakuInfo = new WakuInfo(faciType, rosenNo);

            wakuInfo.WakuCommand = WakuCommand;
            // Icon choice, in order: no open frame gives not_set; type "9" shows the green
            // available icon unless the status is "4"; otherwise reservation code "1" shows the
            // choice icon whatever the status, and any other code maps the status through
            // GetSeatIconName.
            if (nullWakuData == null)
            {
                wakuInfo.SeatsVctIcon = "not_set.png";
                InactiveIcon(wakuInfo);
            }
            else if (faciType == "9")
            {
                if (nullWakuData.VacantSeatStat != "4")
                {
                    wakuInfo.SeatsVctIcon = "japanese_ari_green.png";
                    wakuInfo.WakuIsEnabled = true;
                    wakuInfo.WakuCommand = WakuCommand;
                }
                else
                {
                    wakuInfo.SeatsVctIcon = "not_set.png";
                    InactiveIcon(wakuInfo);
                }
            }
            else
            {
                if (reservationKbn == "1")
                {
                    wakuInfo.SeatsVctIcon = "japanese_choice_green.png";
                }
                else
                {
                    wakuInfo.SeatsVctIcon = GetSeatIconName(nullWakuData.VacantSeatStat);
                }
                // The tile is enabled first and checked afterwards, so for a closed or unset icon
                // InactiveIcon is applied last.
                wakuInfo.WakuIsEnabled = true;
                wakuInfo.WakuCommand = WakuCommand;
                if (wakuInfo.SeatsVctIcon == "close_white.png" || wakuInfo.SeatsVctIcon == "not_set.png")
                {
                    InactiveIcon(wakuInfo);
                }
            }
            // The tile takes the facility type comment and the raw Incidental value, then is
            // attached to the FacilityInfo as its horizontal tile, which is what the caller
            // receives.
            wakuInfo.GcSkbtComment = faciInfo.SeShubetuComment;
            wakuInfo.TrainDeskComment = facilityData.Incidental;
            faciInfo.WakuForHorizontal = wakuInfo;
            return faciInfo;
        }
        #endregion

        #region _座席の作成（ラッチを跨がない）

        /// <summary>
        /// 座席の作成（ラッチを跨がない）
        /// </summary>
        /// <param name="kiwariDataList">料金割引データ</param>
        /// <param name="facType">設備種別</param>
        /// <param name="facilityInfo">設備情報</param>
        /// <param name="isIncidental">扱席かどうか</param>
        /// <returns>クラス WakuInfo のリスト</returns>
        private List<WakuInfo> CreateFacilityWakuAreaDataNotLatch(List<QRRyokinWaribikiDataType> kiwariDataList, string facType, FacilityInfo facilityInfo, bool isIncidental)
        {
            List<WakuInfo> newInfoList = new();

            WakuInfo wakuInfo;

            // The distinct codes come from RyoKiwariKbn, but every per-code filter below compares
            // Kiwarikbn, so a record is picked up only when the two fields hold the same code.
            List<string> kiwarikbnList = kiwariDataList.Select(item => item.RyoKiwariKbn).Distinct().ToList();

            string reservationKbn = localDataStore.GetDataStore<DtaScrStt>().ReservationKbn;

            // 割引区分がない場合
            if (kiwarikbnList == null || kiwarikbnList.Count() == 0)
            {
                // When the input list is empty there are no discount codes, so a single disabled
                // unset tile is returned and the area still shows one entry.
                wakuInfo = new WakuInfo(facType, facilityInfo.RosenNo);
                wakuInfo.SeatsVctIcon = "not_set.png";
                InactiveIcon(wakuInfo);
                wakuInfo.GcSkbtComment = facilityInfo.SeShubetuComment;
                newInfoList.Add(wakuInfo);
                return newInfoList;
            }

            // 割引区分の分回る
            foreach (var kiwariKubun in kiwarikbnList)
            {
                // 空席状況がすべて3の場合
                if (kiwariKubun != "10" && kiwariDataList.Where(item => item.Kiwarikbn == kiwariKubun && item.VacantSeatStat != "3").ToList().Count() == 0 && facType != "9")
                {
                    // Reached when the code is not "10", the type is not "9", and no record with
                    // this code has a status other than "3". One disabled tile is built from the
                    // first such record, and its short name comes from the Kiwaridisp row for this
                    // code whose Kikakucd is "999".
                    Kiwaridisp? kiwaridispData = localDataBase.GetDataTable<Kiwaridisp>().Where(item => item.Kiwarikbn == kiwariKubun && item.Kikakucd == "999").FirstOrDefault();
                    var kiwariData = kiwariDataList.Where(item => item.Kiwarikbn == kiwariKubun).FirstOrDefault();

                    wakuInfo = new WakuInfo(kiwariData.SeSyubetu1, kiwariData.RosenNoB);
                    wakuInfo.WakuCommand = WakuCommand;
                    wakuInfo.ShortNameForPercent = kiwaridispData.Kiwaridispshortname;
                    wakuInfo.KiwakiKbn = kiwariData.Kiwarikbn;
                    wakuInfo.OtoKyuKbn = kiwariData.OtokyuSyoKbn != null ? (eRyowari)kiwariData.OtokyuSyoKbn.ToInt() : eRyowari.NoEquipment;
                    wakuInfo.KikakuCode = kiwariData.Kikakucd;
                    wakuInfo.SeatsVctIcon = GetSeatIconName("3");
                    InactiveIcon(wakuInfo);
                    wakuInfo.GcSkbtComment = facilityInfo.SeShubetuComment;
                    // Outside operation mode "4", and when free points are not in use, the price
                    // label shows "-円" instead of a fee; otherwise the label is left unset.
                    if (localDataStore.GetDataStore<DtaScrStt>().OperationMode != "4" && !JudgeUseFreePoint())
                    {
                        wakuInfo.TextForFeeLable = "-円";
                    }
                    newInfoList.Add(wakuInfo);
                    continue;
                }

                // Code "10" gives one tile per record, highest Waribikiritsugaku first, and
                // records with status "3" are kept. Three code-"10" records with amounts 100, 300
                // and 200 give tiles in the order 300, 200, 100.
                if (kiwariKubun == "10")
                {
                    var sortedKiwariDataList = kiwariDataList.Where(item => item.Kiwarikbn == kiwariKubun).OrderByDescending(item => item.Waribikiritsugaku);
                    if (sortedKiwariDataList != null)
                    {
                        foreach (var showData in sortedKiwariDataList)
                        {
                            // isIncidental selects the office-seat builder, which differs only by
                            // tagging non-"9" tiles with the TrainDesk comment.
                            if (isIncidental)
                            {
                                wakuInfo = CreateFacilityWakuAreaOfficeSeat(showData, kiwariDataList, facType, reservationKbn, facilityInfo);
                                newInfoList.Add(wakuInfo);
                            }
                            else
                            {
                                wakuInfo = CreateFacilityWakuArea(showData, kiwariDataList, facType, reservationKbn, facilityInfo);
                                newInfoList.Add(wakuInfo);
                            }
                        }
                    }
                }
                else
                {
                    // 最初に見つけたものを返す
                    var showData = kiwariDataList.Where(item => item.Kiwarikbn == kiwariKubun && item.VacantSeatStat != "3").OrderByDescending(item => item.Waribikiritsugaku).FirstOrDefault();
                    // Any other code gives exactly one tile: the record with the largest
                    // Waribikiritsugaku among those whose status is not "3". For amounts 500 with
                    // status "3", 200 and 400, the 400 record is shown.
                    if (isIncidental)
                    {
                        wakuInfo = CreateFacilityWakuAreaOfficeSeat(showData, kiwariDataList, facType, reservationKbn, facilityInfo);
                        newInfoList.Add(wakuInfo);
                    }
                    else
                    {
                        wakuInfo = CreateFacilityWakuArea(showData, kiwariDataList, facType, reservationKbn, facilityInfo);
                        newInfoList.Add(wakuInfo);
                    }
                }
            }
            return newInfoList;
        }

        /// <summary>
        /// 座席情報作る
        /// </summary>
        private WakuInfo CreateFacilityWakuArea(QRRyokinWaribikiDataType showData, List<QRRyokinWaribikiDataType> kiwariDataList, string facType, string reservationKbn, FacilityInfo facilityInfo)
        {
            // The tile's identity comes from the chosen record's SeSyubetu1 and RosenNoB, not from
            // facType or facilityInfo.
            WakuInfo wakuInfo = new WakuInfo(showData.SeSyubetu1, showData.RosenNoB);
            wakuInfo.ShortNameForPercent = showData.Kiwaridispshortname;
            wakuInfo.KiwakiKbn = showData.Kiwarikbn;
            // A missing OtokyuSyoKbn maps to eRyowari.NoEquipment; otherwise its integer value is
            // cast to the enum.
            wakuInfo.OtoKyuKbn = showData.OtokyuSyoKbn != null ? (eRyowari)showData.OtokyuSyoKbn.ToInt() : eRyowari.NoEquipment;
            wakuInfo.KikakuCode = showData.Kikakucd;
            // 座席情報
            if (facType == "9")
            {
                // For type "9" the whole record list is scanned, not just showData: one status "4"
                // record anywhere makes every type-"9" tile built from this list unset.
                if (kiwariDataList.Where(item => item.VacantSeatStat == "4").Count() != 0)
                {
                    wakuInfo.SeatsVctIcon = "not_set.png";
                    InactiveIcon(wakuInfo);
                }
                else
                {
                    wakuInfo.SeatsVctIcon = "japanese_ari_green.png";
                    wakuInfo.WakuIsEnabled = true;
                    wakuInfo.WakuCommand = WakuCommand;
                }
            }
            else
            {
                // Reservation code "1" always shows the enabled choice icon and skips the status
                // lookup.
                if (reservationKbn == "1")
                {
                    wakuInfo.SeatsVctIcon = "japanese_choice_green.png";
                    wakuInfo.WakuIsEnabled = true;
                    wakuInfo.WakuCommand = WakuCommand;
                }
                else
                {
                    wakuInfo.SeatsVctIcon = GetSeatIconName(showData.VacantSeatStat);
                    wakuInfo.WakuIsEnabled = true;
                    wakuInfo.WakuCommand = WakuCommand;
                    // Closed or unset icons are still passed to InactiveIcon after the tile was
                    // enabled just above.
                    if (wakuInfo.SeatsVctIcon == "close_white.png" || wakuInfo.SeatsVctIcon == "not_set.png")
                    {
                        InactiveIcon(wakuInfo);
                    }
                }
            }
            wakuInfo.GcSkbtComment = facilityInfo.SeShubetuComment;
            // 運用モードが4以外かつフリーポイント利用でない場合
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode != "4" && !JudgeUseFreePoint())
            {
                // The price label is set only outside operation mode "4" and when free points are
                // not in use, while earned points are computed in every case.
                wakuInfo.TextForFeeLable = CalculatePrice(showData);
            }
            wakuInfo.GetPoints = CalculateGetPoints(showData);
            return wakuInfo;
        }


        /// <summary>
        /// 座席情報作る
        /// </summary>
        private WakuInfo CreateFacilityWakuAreaOfficeSeat(QRRyokinWaribikiDataType showData, List<QRRyokinWaribikiDataType> kiwariDataList, string facType, string reservationKbn, FacilityInfo facilityInfo)
        {
            // Builds the tile the same way as CreateFacilityWakuArea, for incidental seats, with
            // the same identity, discount and OtokyuSyoKbn mapping taken from showData.
            WakuInfo wakuInfo = new WakuInfo(showData.SeSyubetu1, showData.RosenNoB);
            wakuInfo.ShortNameForPercent = showData.Kiwaridispshortname;
            wakuInfo.KiwakiKbn = showData.Kiwarikbn;
            wakuInfo.OtoKyuKbn = showData.OtokyuSyoKbn != null ? (eRyowari)showData.OtokyuSyoKbn.ToInt() : eRyowari.NoEquipment;
            wakuInfo.KikakuCode = showData.Kikakucd;
            // 座席情報
            if (facType == "9")
            {
                // As in the ordinary builder, a single status "4" record anywhere in the list
                // makes the type-"9" tile unset.
                if (kiwariDataList.Where(item => item.VacantSeatStat == "4").Count() != 0)
                {
                    wakuInfo.SeatsVctIcon = "not_set.png";
                    InactiveIcon(wakuInfo);
                }
                else
                {
                    wakuInfo.SeatsVctIcon = "japanese_ari_green.png";
                    wakuInfo.WakuIsEnabled = true;
                    wakuInfo.WakuCommand = WakuCommand;
                }
            }
            else
            {
                // This is the only difference from CreateFacilityWakuArea: non-"9" tiles get
                // TrainDeskComment set to TrainDesk before the icon is chosen.
                wakuInfo.TrainDeskComment = TrainDesk;
                // 座席予約区分が1の場合
                if (reservationKbn == "1")
                {
                    wakuInfo.SeatsVctIcon = "japanese_choice_green.png";
                    wakuInfo.WakuIsEnabled = true;
                    wakuInfo.WakuCommand = WakuCommand;
                }
                else
                {
                    wakuInfo.SeatsVctIcon = GetSeatIconName(showData.VacantSeatStat);
                    wakuInfo.WakuIsEnabled = true;
                    wakuInfo.WakuCommand = WakuCommand;
                    if (wakuInfo.SeatsVctIcon == "close_white.png" || wakuInfo.SeatsVctIcon == "not_set.png")
                    {
                        InactiveIcon(wakuInfo);
                    }
                }
            }
            wakuInfo.GcSkbtComment = facilityInfo.SeShubetuComment;
            // 運用モードが4以外かつフリーポイント利用でない場合
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode != "4" && !JudgeUseFreePoint())
            {
                // Price and points follow the same operation-mode and free-point rule as the
                // ordinary builder.
                wakuInfo.TextForFeeLable = CalculatePrice(showData);
            }
            wakuInfo.GetPoints = CalculateGetPoints(showData);
            return wakuInfo;
        }
        #endregion
    }
}
