/*
 * Narrows the seat and discount-transfer data held in InnerData, and builds the seat-map info
 * shown for one route number. GetSeatAvailability trims each ticket's ExFacilities to entries that
 * match a facility in the ticket's section or sections. IsDiscountTransferMismatch replaces
 * InnerData with the output of GetDiscountTransfer. GetDiscountTransfer deep-copies the current
 * sections and tickets for each seat-bearing pre-discount section and filters the copies through
 * the two static Check helpers. It then tests three mismatch conditions, so any later reader of
 * InnerData sees the filtered data. CreateHorizentalWakuInfo picks a facility for a route number
 * and sets its seat icon from the first slot that has neither WkShu nor WakuNo.
 */
using System.Linq;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107;

public partial class EquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog,
ICommonErrorDialog
{
    /// <summary>
    /// 座席の空き状況の取得
    /// </summary>
    private void GetSeatAvailability()
    {
        // Under pre-reservation A or B, InnerData.tickets is left exactly as it is.
        if (localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == eReservationKbn.PreReservationA.EnumToString() ||
            localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == eReservationKbn.PreReservationB.EnumToString())
        {
            return;
        }
        // The same ticket objects are collected again in their original order, so ticket count and
        // order never change and only each ticket's ExFacilities is replaced.
        var resultTickets = new List<ItemsExTicket>();
        foreach (ItemsExTicket ticket in InnerData.tickets)
        {
            List<ItemsExFacility> facilityResult = [];
            // Latched tickets are matched per car type across consecutive route numbers starting
            // at RosenB; other tickets are matched against a single section.
            if (ticket.LatchFlg)
            {
                // Any span other than exactly 1 checks three route numbers, for example RosenB 4
                // and RosennE 6 give 4, 5 and 6; a span of 1 takes the two-number branch below.
                if (ticket.RosennE - ticket.RosenB != 1)
                {
                    // 号車種別単位（前・中・後列）
                    for (int i = 0; i < 3; i++)
                    {
                        int rosenNo = ticket.RosenB + i;
                        // Only the first section with this route number is used, and a missing
                        // section just skips this offset.
                        ItemsSection? section = InnerData.sections.Where(x => x.RosenNo == rosenNo).FirstOrDefault();
                        if (section != null)
                        {
                            ItemsFacility[] facilities = section.Facilities;
                            foreach (ItemsFacility fac in facilities)
                            {
                                IEnumerable<ItemsExFacility>? exFacilities = null;
                                // The offset picks the field to compare: SeSyubetu1 for RosenB,
                                // SeSyubetu2 for the next number, SeSyubetu3 for the third.
                                switch (i)
                                {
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
                                    foreach (ItemsExFacility exFacility in exFacilities)
                                    {
                                        // An entry is kept only if this facility has at least one
                                        // slot with null WkShu and no WakuNo; one entry can be
                                        // added several times across facilities or offsets.
                                        if (fac.Wakus.Where(wk => wk.WkShu == null && !wk.WakuNo.HasValue).Count() != 0)
                                        {
                                            facilityResult.Add(exFacility);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // 号車種別単位
                    for (int i = 0; i < 2; i++)
                    {
                        // Two-route case, for example RosenB 4 and RosennE 5 check 4 against
                        // SeSyubetu1 and 5 against SeSyubetu2.
                        int rosenNo = ticket.RosenB + i;
                        ItemsSection? section = InnerData.sections.Where(x => x.RosenNo == rosenNo).FirstOrDefault();
                        if (section != null)
                        {
                            ItemsFacility[] facilities = section.Facilities;
                            foreach (ItemsFacility fac in facilities)
                            {
                                IEnumerable<ItemsExFacility>? exFacilities = null;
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
                                    foreach (ItemsExFacility exFacility in exFacilities)
                                    {
                                        // Same open-slot test as the three-route branch.
                                        if (fac.Wakus.Where(wk => wk.WkShu == null && !wk.WakuNo.HasValue).Count() != 0)
                                        {
                                            facilityResult.Add(exFacility);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // 区間単位
                ItemsFacility[] facilities = InnerData.sections.Where(x => x.RosenNo == ticket.RosenB || x.RosenNo == ticket.RosennE).FirstOrDefault()?.Facilities ?? [];
                // A ticket whose RosenB and RosennE match no section contributes no facilities
                // here.
                foreach (ItemsFacility fac in facilities)
                {
                    // Outside the latch path only SeSyubetu1 is compared, against the first
                    // section whose route number equals RosenB or RosennE.
                    var exFacilities = ticket.ExFacilities.Where(x => x.SeSyubetu1 == fac.SeShubetu);
                    if (exFacilities != null)
                    {
                        foreach (ItemsExFacility exFacility in exFacilities)
                        {
                            // Here a slot must match the entry's own WkShu and WakuNo exactly,
                            // unlike the latch path, which looks for an unnumbered slot.
                            if (fac.Wakus.Where(wk => wk.WkShu == exFacility.WkShu && wk.WakuNo == exFacility.WakuNo).Count() != 0)
                            {
                                facilityResult.Add(exFacility);
                            }
                        }
                    }
                }
            }
            // Distinct drops repeats added by the loops, as judged by ItemsExFacility's equality;
            // a ticket with no match ends with an empty array.
            ticket.ExFacilities = facilityResult.Distinct().ToArray();
            resultTickets.Add(ticket);
        }
        // Replaces the ticket list on InnerData so later screens read the filtered facilities.
        InnerData.tickets = resultTickets;
    }

    /// <summary>
    /// 割引譲渡情報との不整合が発生したかどうか
    /// </summary>
    /// <returns></returns>
    private bool IsDiscountTransferMismatch()
    {
        // 割引譲渡情報API呼び出し
        InnerData = GetDiscountTransfer();

        // 割引譲渡券へ課金変更の有無
#pragma warning disable CS8604 // Possible null reference argument.
        var strainSections = InnerData.sections?.Where(item => item?.StrainSkbt == "1")?.ToList();
#pragma warning restore CS8604 // Possible null reference argument.
        // 不整合発生区分１: 施設が廃止される確定したとき
        if (!strainSections.Exists(item => item.Facilities.Any()))
        {
            // True when no strain-1 section keeps any facility, which includes the case where
            // there are no strain-1 sections at all, since Exists on an empty list is false.
            return true;
        }

        // 割引譲渡券へ課金変更の有無
        // 不整合発生区分2: 券へ課金が廃止された複列車施設座席表を含む区間が存在する
        if (!InnerData.tickets.Exists(item => item.ExFacilities.Any()))
        {
            // True when every ticket's ExFacilities came back empty from GetDiscountTransfer.
            return true;
        }

        // 不整合発生区分3: 施設座席表（座席）が予約済み状態から未発売に変更がないかどうか
        if (strainSections.Exists(item =>
        item.Facilities.ToList().Exists(b =>
        b.Wakus.ToList().Exists(a =>
        a.VacantSeatStat == "3"))))
        {
            // True when any slot of any strain-1 section has VacantSeatStat "3".
            return true;
        }

        // False only when all three checks above pass.
        return false;
    }

    /// <summary>
    /// 割引譲渡API結果の取得
    /// </summary>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException"></exception>
    private InnerDataType GetDiscountTransfer()
    {
        // Pre-discount sections come from the reservation whose OfukuKbn is TKBN_SPEC, and
        // ArgumentNullException is thrown if there is no such reservation or its Sections is null.
        var items = new List<ItemsSection>();
        var itemsExTickets = new List<ItemsExTicket>();
        var innerData = new InnerDataType();

        // 割引前商品情報から座席(指定席)ありの座席情報取扱い
        var nADtilSections = (localDataStore.GetDataStore<DtaNadtil>().Reservations
                ?.FirstOrDefault(item => item.OfukuKbn == cNADtil.TKBN_SPEC)
                ?.Sections
            ) ?? throw new ArgumentNullException("nADtilSections");

        // Each pre-discount section with a facility adds its own filtered copy of every section
        // and ticket, so two such sections yield two copies of each; results are appended, not
        // merged.
        foreach (var nADtilSection in nADtilSections)
        {
            if (nADtilSection?.Facility != null)
            {
                // The deep copy lets the filter replace Facilities without touching the arrays
                // still held by InnerData, which is only replaced after this method returns.
                var copySections = InnerData.sections.DeepCopy();
                foreach (var itemsSection in copySections)
                {
                    if (itemsSection != null)
                    {
                        // 座席過不足区分が設定されているとき
                        if (itemsSection.StrainSkbt == cFNSPS0010.STRAIN_SKBT_1)
                        {
                            // A strain-1 section with null Facilities is left out of the result
                            // entirely; sections with any other strain value are added unfiltered.
                            if (itemsSection.Facilities is null)
                            {
                                continue;
                            }
                            // 施設データチェック
                            itemsSection.Facilities = CheckItemsFacilityDiscountTransfer(nADtilSection, itemsSection);
                        }
                        // A strain-1 section is added even when its filtered Facilities is empty,
                        // which is what mismatch check 1 looks for.
                        items.Add(itemsSection);
                    }
                }

                var copyTickets = InnerData.tickets.DeepCopy();
                foreach (var itemsExTicket in copyTickets)
                {
                    // Tickets whose ExFacilities is null are left out; the others are kept even
                    // when the filter empties them.
                    if (itemsExTicket?.ExFacilities != null)
                    {
                        // 施設データチェック
                        itemsExTicket.ExFacilities = CheckItemsExTicketDiscountTransfer(nADtilSection, itemsExTicket);

                        itemsExTickets.Add(itemsExTicket);
                    }
                }
            }
        }

        // A section list of zero length results when no pre-discount section has a facility.
        innerData.sections = items;
        innerData.tickets = itemsExTickets;

        return innerData;
    }

    /// <summary>
    /// 割引譲渡施設情報チェック
    /// </summary>
    /// <param name="nADtilSection"></param>
    /// <param name="itemsSection"></param>
    /// <returns></returns>
    private static ItemsFacility[] CheckItemsFacilityDiscountTransfer(NADtilSection nADtilSection, ItemsSection itemsSection)
    {
        // 施設区分存在チェック
        var result = new List<ItemsFacility>();
        // A section with different start or end station codes yields an empty array; otherwise a
        // facility is kept when its type, incidental code and GcSkbt all equal the pre-discount
        // facility's.
        if (nADtilSection.JekiCd == itemsSection.JEkkiCd &&
            nADtilSection.KekiCd == itemsSection.KEkiCd)
        {
            foreach (var facility in itemsSection.Facilities)
            {
                if (facility != null && nADtilSection.Facility.SetsubiSbt == facility.SeShubetu
                    && nADtilSection.Facility.KosituFutai == facility.Incidental
                    && nADtilSection.Facility.GcSkbt == facility.GcSkbt)
                {
                    result.Add(facility);
                }
            }
        }
        return result.ToArray();
    }

    /// <summary>
    /// 割引譲渡施設券検索キー情報チェック
    /// </summary>
    /// <param name="nADtilSection"></param>
    /// <param name="itemsExTicket"></param>
    /// <returns></returns>
    private static ItemsExFacility[] CheckItemsExTicketDiscountTransfer(NADtilSection nADtilSection, ItemsExTicket itemsExTicket)
    {
        // 区間存在チェック
        var result = new List<ItemsExFacility>();
        // Matched on the same station pair as the section check, but through the ticket's JEkico
        // and KEkiCd fields.
        if (nADtilSection.JekiCd == itemsExTicket.JEkico &&
            nADtilSection.KekiCd == itemsExTicket.KEkiCd)
        {
            foreach (var facility in itemsExTicket.ExFacilities)
            {
                // A ticket facility is kept when SeSyubetu1, discount type and fare plan code all
                // match; the incidental code and GcSkbt are not compared here.
                if (facility != null && nADtilSection.Facility.SetsubiSbt == facility.SeSyubetu1
                    && nADtilSection.RyoukinWaribiki == facility.RyoWbSbt
                    && nADtilSection.RyoukinKikakucd == facility.RyoKikakuCd)
                {
                    result.Add(facility);
                }
            }
        }
        return result.ToArray();
    }

    /// <summary>
    /// 施設座席表情報作成
    /// </summary>
    /// <param name="rosenNo"></param>
    /// <param name="faciType"></param>
    /// <param name="Incidental"></param>
    /// <returns></returns>
    private RouteInformationAreaEntity.FacilityInfo? CreateHorizentalWakuInfo(int rosenNo, eFacilityType faciType, string Incidental = null)
    {
        // 路線座席情報取得
        ItemsSection? section = GetSectionConditionRosenNo(rosenNo);
        // No section for this route number means no seat-map info is returned.
        if (section == null)
        {
            return null;
        }

        // The first facility whose type string and Incidental both match is used; with Incidental
        // left at its default, only facilities whose Incidental is null match.
        ItemsFacility? facility = section.Facilities.Where(item => item.SeShubetu == faciType.EnumToString() && item.Incidental == Incidental).FirstOrDefault();
        var reservationKbn = localDataStore.GetDataStore<DtaScrStt>().ReservationKbn;
        if (facility == null)
        {
            return null;
        }
        // 座席配列
        Waku? waku = facility.Wakus.Where(item => item.WkShu == null && !item.WakuNo.HasValue).FirstOrDefault();

        RouteInformationAreaEntity.FacilityInfo? result;

        // 座席表示情報取得
        // （事務席）
        if (facility.Incidental == TrainDesk)
        {
            // Facilities whose Incidental equals TrainDesk use the office-seat builder; all others
            // use the general one.
            result = CreateFacilityAreaShowDataOfficeSeat(rosenNo, facility, faciType);
        }
        else
        {
            result = CreateFacilityAreaShowData(rosenNo, facility, faciType);
        }

        // 申受け情報詳細を表示する座席表情報クラスを生成して返す
        var wakuInfo = new RouteInformationAreaEntity.FacilityInfo.WakuInfo(faciType.EnumToString(), rosenNo);


        // With no unnumbered slot, the icon is not_set and the slot is made inactive, whatever the
        // reservation type.
        if (waku == null)
        {
            wakuInfo.SeatsVctIcon = "not_set.png";
            InactiveIcon(wakuInfo);
        }
        else if (faciType == eFacilityType.SleeperLarge)
        {
            // 座席アイコン
            if (waku.VacantSeatStat != eSeatsVctType.SoldOut.EnumToString())
            {
                // For SleeperLarge, any status other than SoldOut shows the available icon and
                // enables the slot.
                wakuInfo.SeatsVctIcon = "japanese_ari_green.png";
                wakuInfo.WakuIsEnabled = true;
            }
            else
            {
                wakuInfo.SeatsVctIcon = "not_set.png";
                InactiveIcon(wakuInfo);
            }
        }
        else
        {
            // Under pre-reservation A or B the choice icon is shown regardless of the slot's
            // VacantSeatStat.
            if (reservationKbn == eReservationKbn.PreReservationA.EnumToString() ||
                reservationKbn == eReservationKbn.PreReservationB.EnumToString())
            {
                // 予約状態が事前（A）または事前（B）の場合
                wakuInfo.SeatsVctIcon = "japanese_choice_green.png";
            }
            else
            {
                wakuInfo.SeatsVctIcon = GetSeatIconName(waku.VacantSeatStat);
            }
            // The slot is enabled first and then turned off again below if the icon is the gray
            // close icon or not_set.
            wakuInfo.WakuIsEnabled = true;
            if (wakuInfo.SeatsVctIcon == "close_white.png" || wakuInfo.SeatsVctIcon == "not_set.png")
            {
                // 灰アイコンとそ他の場合
                InactiveIcon(wakuInfo);
            }
        }

        // =======================================
        // 座席表示情報の座席区分コメントと列車デスク名称を設定する
        // =======================================
        wakuInfo.GcSkbtComment = result.SeShubetuComment;
        // The raw Incidental value is shown as the train-desk comment.
        wakuInfo.TrainDeskComment = facility.Incidental;
        result.WakuForHorizontal = wakuInfo;

        // The returned info carries the seat-slot data on WakuForHorizontal.
        return result;
    }
}
