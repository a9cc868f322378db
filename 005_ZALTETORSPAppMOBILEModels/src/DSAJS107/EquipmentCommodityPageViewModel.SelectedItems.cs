/*
 * Builds request data from locally stored data and the page's route entity. setDtaItems assembles
 * a DtaItems whose sections and tickets keep only the facilities and fare entries the user
 * selected. SetDtaTRList fills a DtaTRList from the stored copy. setDtaItems walks the routes
 * flagged as HcTrain, takes a fresh deep copy of the stored DtaItems for each, finds the section
 * and the ticket covering that route, and narrows them to the selected frame. The selection comes
 * from WakuForHorizontal, or, when that is null, from the first selected of the Waku1 to Waku7
 * properties; setDtaItems also changes discount and frame values held in _entity.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

using static ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.EnumProccessor;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107;

public partial class EquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
{
    /// <summary>
    /// DtaItems set date
    /// </summary>
    private DtaItems setDtaItems()
    {
        // The result is a deep copy, so replacing its Sections and ExTickets at the end does not
        // alter the stored DtaItems.
        var dta = localDataStore.GetDataStore<DtaItems>().DeepCopy();

        // sections gets one entry per processed route; exTickets gets a ticket only when isReverse
        // is set for that route.
        var sections = new List<ItemsSection>();
        var exTickets = new List<ItemsExTicket>();
        // Declared outside the loop, so a value carries over to the next route whenever no branch
        // below assigns it. The three values are matched against SeSyubetu1 to SeSyubetu3 of the
        // ticket's ExFacilities.
        var shubetu1 = string.Empty;
        var shubetu2 = string.Empty;
        var shubetu3 = string.Empty;
        // The first route entry that has Discounts supplies the list, and its first checked item
        // is used for every route; it is null if none is checked.
        var checkedDiscount = _entity.RouteInformationAreaInfo
                                    .Where(x => x.Discounts is not null)?
                                    .FirstOrDefault()?.Discounts?.ViewDisCountBindingContext?
                                    .Where(x => x.CheckFlag)
                                    .FirstOrDefault();
        // Only routes whose StrainSkbt equals the HcTrain enum string are processed; this query is
        // also used below to find neighbouring routes by RosenNo.
        var routes = _entity.RouteInformationAreaInfo
                                    .Where(x => x.StrainSkbt == eStrainIsHcTrain.HcTrain.EnumToString());

        foreach (var rosen in routes)
        {
            var isReverse = false;
            // A fresh copy for each route, so the narrowing of section.Facilities and
            // ticket.ExFacilities below works on objects not touched by earlier routes.
            var tmpDta = localDataStore.GetDataStore<DtaItems>().DeepCopy();
            var newSection = new List<ItemsSection>(tmpDta.Sections);
            var newExTickets = new List<ItemsExTicket>(tmpDta.ExTickets);

            var facilities = new List<ItemsFacility>();
            var exFacilities = new List<ItemsExFacility>();

            var newTicket = new ItemsExTicket();

            // The section is matched by exact RosenNo; its Facilities array is narrowed below.
            var section = newSection.Where(x => x.RosenNo == rosen.RosenNo).FirstOrDefault();
            // The ticket is the one whose RosenB to RosennE range contains this route's number.
            var ticket = newExTickets.Where(x => rosen.RosenNo >= x.RosenB && rosen.RosenNo <= x.RosennE).FirstOrDefault();

            // A span of 2 means a ticket covering three consecutive routes. Whichever of them is
            // current, shubetu1 to shubetu3 end up holding the values of routes RosenB, RosenB+1
            // and RosenB+2 in that order. Example: RosenB 1, RosennE 3 and current route 2 give a
            // difference of 1, so routes 1, 2 and 3 are taken.
            if (ticket.RosennE - ticket.RosenB == 2)
            {

                // 路線が往路の場合
                if (ticket.RosennE - rosen.RosenNo == 2)
                {

                    shubetu1 = GetWakuCollection(rosen);
                    shubetu2 = GetWakuCollection(routes.Where(item => item.RosenNo == rosen.RosenNo + 1).FirstOrDefault());
                    shubetu3 = GetWakuCollection(routes.Where(item => item.RosenNo == rosen.RosenNo + 2).FirstOrDefault());

                }
                else if (ticket.RosennE - rosen.RosenNo == 1)
                {
                    shubetu1 = GetWakuCollection(routes.Where(item => item.RosenNo == rosen.RosenNo - 1).FirstOrDefault());
                    shubetu2 = GetWakuCollection(rosen);
                    shubetu3 = GetWakuCollection(routes.Where(item => item.RosenNo == rosen.RosenNo + 1).FirstOrDefault());

                }
                // 路線が復路の場合
                else
                {
                    // The last route of the ticket sets isReverse, which is what adds the ticket
                    // to exTickets once per ticket.
                    isReverse = true;
                    shubetu1 = GetWakuCollection(routes.Where(item => item.RosenNo == rosen.RosenNo - 2).FirstOrDefault());
                    shubetu2 = GetWakuCollection(routes.Where(item => item.RosenNo == rosen.RosenNo - 1).FirstOrDefault());
                    shubetu3 = GetWakuCollection(rosen);

                }

            }
            else if (ticket.RosennE - ticket.RosenB == 1)
            {
                // Two-route ticket: the first route takes itself and the next. The last route, for
                // example route 5 with RosenB 4 and RosennE 5, takes the previous route and itself
                // and sets isReverse.
                if (ticket.RosennE - rosen.RosenNo == 1)
                {
                    shubetu1 = GetWakuCollection(rosen);
                    shubetu2 = GetWakuCollection(routes.Where(item => item.RosenNo == rosen.RosenNo + 1).FirstOrDefault());

                }
                else
                {
                    isReverse = true;
                    shubetu1 = GetWakuCollection(routes.Where(item => item.RosenNo == rosen.RosenNo - 1).FirstOrDefault());
                    shubetu2 = GetWakuCollection(rosen);
                }
            }

            // The six facility slots of the route, checked in this order; null slots are skipped.
            var facs = new List<RouteInformationAreaEntity.FacilityInfo>()
            {
                rosen.HazaFacility,
                rosen.HazaTrainDeskFacility,
                rosen.RozaFacility,
                rosen.RozaTrainDeskFacility,
                rosen.AzaFacility,
                rosen.FreeFacility,
            };

            foreach (var fac in facs)
            {
                var facility = new ItemsFacility();
                var exFac = new List<ItemsExFacility>();
                var selectedExFacility = new ItemsExFacility();

                if (fac?.WakuForHorizontal != null)
                {
                    // 搬在搬設備のﾁｪｯｸが入っている場合
                    if (fac.WakuForHorizontal.IsSelected)
                    {


                        // For these two KikakuCode values, a KiwariKubun of "0" is cleared to null
                        // so it compares equal to the ExFacilities entries, whose "0" is read as
                        // null in the match below. This changes the discount object held in
                        // _entity.
                        if (checkedDiscount?.KikakuCode == "298" || checkedDiscount?.KikakuCode == "282")
                        {
                            if (checkedDiscount?.KiwariKubun == "0" && checkedDiscount != null)
                            {
                                checkedDiscount.KiwariKubun = null;
                            }
                        }

                        // Train-desk slots match section facilities whose Incidental equals
                        // TrainDesk; the other slots match those whose Incidental differs.
                        if (fac == rosen.HazaTrainDeskFacility || fac == rosen.RozaTrainDeskFacility)
                        {

                            facility = section.Facilities.Where(x => x.SeShubetu == fac.WakuForHorizontal.seShubetu
                                                                     && x.Incidental == TrainDesk)
                                                                     .FirstOrDefault();
                        }
                        else
                        {
                            facility = section.Facilities.Where(x => x.SeShubetu == fac.WakuForHorizontal.seShubetu
                                                                     && x.Incidental != TrainDesk)
                                                                     .FirstOrDefault();
                        }

                        // Three-route tickets must match all three SeSyubetu values, two-route
                        // tickets only the first two.
                        if (ticket.RosennE - ticket.RosenB == 2)
                        {
                            exFac = ticket.ExFacilities.Where(tic => tic.SeSyubetu3 == shubetu3 && tic.SeSyubetu2 == shubetu2 && tic.SeSyubetu1 == shubetu1).ToList();
                        }
                        else
                        {
                            exFac = ticket.ExFacilities.Where(tic => tic.SeSyubetu2 == shubetu2 && tic.SeSyubetu1 == shubetu1).ToList();
                        }

                        // Without a checked discount the entry is chosen by the route's
                        // ReservedKikakuCode; with one, by its KikakuCode and KiwariKubun.
                        if (checkedDiscount == null)
                        {
                            selectedExFacility = exFac.Where(tic => tic.RyoKikakuCd == rosen.ReservedKikakuCode).FirstOrDefault();
                        }
                        else
                        {
                            selectedExFacility = exFac.Where(tic => tic.RyoKikakuCd == checkedDiscount?.KikakuCode
                                                           && ((tic.RyoKiwariKbn == "0" && (tic.RyoKikakuCd == "298" || tic.RyoKikakuCd == "282")) ? null : tic.RyoKiwariKbn) == checkedDiscount?.KiwariKubun).FirstOrDefault();
                        }

                        var matchedWaku = facility?.Wakus?.Where(wk => wk.WakuNo == selectedExFacility?.WakuNo &&
                                                                  wk.WkShu == selectedExFacility?.WkShu)
                                                .FirstOrDefault();

                        // The facility keeps only the frame whose WakuNo and WkShu match the
                        // chosen entry; if none matches, all its frames are kept.
                        if (matchedWaku != null)
                        {
                            facility.Wakus = new Waku[1];
                            facility.Wakus[0] = matchedWaku;
                        }

                        // Nothing is recorded for this slot when no entry matches.
                        if (selectedExFacility is not null)
                        {
                            if (facility is not null)
                            {
                                facilities.Add(facility);
                            }

                            exFacilities.Add(selectedExFacility);
                        }
                        
                        section.Facilities = facilities.ToArray();
                        // newTicket refers to the same object as ticket, so ExFacilities is
                        // replaced on the per-route copy. Distinct drops repeated references to
                        // the same entry.
                        newTicket = ticket;
                        newTicket.ExFacilities = exFacilities.ToArray().Distinct().ToArray();

                    }
                }


                else if (fac != null)
                {

                    // A slot reached here marks the route for adding its ticket, even when it is
                    // not the last route of the ticket.
                    isReverse = true;

                    // Reads the properties Waku1 to Waku7 by name through reflection; only the
                    // first selected one is used, because of the break below.
                    for (int i = 1; i <= 7; i++)
                    {
                        var target = (RouteInformationAreaEntity.FacilityInfo.WakuInfo)typeof(RouteInformationAreaEntity.FacilityInfo)
                                                    .GetProperty($"Waku{i}")
                                                    .GetValue(fac);

                        if (target != null && target.IsSelected)
                        {

                            // This changes the WakuInfo held in _entity, so the cleared value
                            // stays after this call.
                            if (target.KikakuCode == "298" || target.KikakuCode == "282")
                            {
                                if (target.KiwakiKbn == "0")
                                {
                                    target.KiwakiKbn = null;
                                }
                            }

                            if (fac == rosen.HazaTrainDeskFacility || fac == rosen.RozaTrainDeskFacility)
                            {

                                facility = section.Facilities.Where(x => x.SeShubetu == target.seShubetu
                                                                         && x.Incidental == TrainDesk)
                                                                         .FirstOrDefault();
                            }
                            else
                            {
                                facility = section.Facilities.Where(x => x.SeShubetu == target.seShubetu
                                                                         && x.Incidental != TrainDesk)
                                                                         .FirstOrDefault();
                            }

                            // Only SeSyubetu1 is compared here, and it is compared with the
                            // frame's own seShubetu rather than with the shubetu values.
                            exFac = ticket.ExFacilities.Where(tic => tic.SeSyubetu1 == target.seShubetu).ToList();

                            if (exFac != null)
                            {
                                foreach (var exObj in exFac)
                                {
                                    // Clears "0" to null on the ticket entries themselves, so that
                                    // they compare equal with the target value cleared above.
                                    if (exObj.RyoKikakuCd == "298" || exObj.RyoKikakuCd == "282")
                                    {
                                        if (exObj.RyoKiwariKbn == "0")
                                        {
                                            exObj.RyoKiwariKbn = null;
                                        }
                                    }
                                }
                            }

                            // The chosen entry must match both the frame's KikakuCode and its
                            // KiwakiKbn, after the "0" values on both sides have been cleared for
                            // the two codes.
                            selectedExFacility = exFac != null ? exFac.Where(tic => tic.RyoKikakuCd == target.KikakuCode && tic.RyoKiwariKbn == target.KiwakiKbn).FirstOrDefault() : null;

                            var matchedWaku = facility?.Wakus?.Where(wk => wk.WakuNo == selectedExFacility?.WakuNo &&
                                                                      wk.WkShu == selectedExFacility?.WkShu)
                                                    .FirstOrDefault();

                            if (matchedWaku != null)
                            {
                                facility.Wakus = new Waku[1];
                                facility.Wakus[0] = matchedWaku;
                            }

                            if (facility is not null)
                            {
                                facilities.Add(facility);
                                // Unlike the other branch, selectedExFacility is added even when it is
                                // null. That is caught by the check on ExFacilities[0] when it is
                                // the first entry.
                                exFacilities.Add(selectedExFacility);
                            }


                            section.Facilities = facilities.ToArray();
                            newTicket = ticket;
                            newTicket.ExFacilities = exFacilities.ToArray();
                            break;
                        }
                    }

                    // どちらも設備が格納されている場合は一致した時以外はBreak
                    if (facilities.Count() != 0 && exFacilities.Count() != 0)
                    {
                        break;
                    }

                }
            }
            // Added for every route, whether or not any facility matched.
            sections.Add(section);

            if (isReverse)
            {
                // A ticket marked for output must hold at least one entry, and its first entry
                // must not be null; otherwise the whole build fails with an exception.
                if (newTicket.ExFacilities == null || newTicket.ExFacilities.Count() == 0 || newTicket.ExFacilities[0] == null)
                {
                    throw new Exception("tickets.ExFacilities is Non");
                }
                exTickets.Add(newTicket);


            }
        }
        // Replaces the copied arrays with the assembled ones; the other DtaItems fields stay as
        // stored.
        dta.Sections = sections.ToArray();

        dta.ExTickets = exTickets.ToArray();

        return dta;

    }

    /// <summary>
    /// Copies the stored DtaTRList's header fields onto trList, rebuilds its Sections and
    /// WaribikiInfoArray from the stored ones, and returns the same trList instance. Fields not
    /// assigned here keep the caller's values.
    /// </summary>
    public DtaTRList SetDtaTRList(DtaTRList trList)
    {
        var storedTrList = localDataStore.GetDataStore<DtaTRList>();

        trList.RoundTripType = storedTrList.RoundTripType;
        trList.YoyakuKbn = storedTrList.YoyakuKbn;
        trList.Adult = storedTrList.Adult;
        trList.Child = storedTrList.Child;
        trList.KeiroNo = storedTrList.KeiroNo;
        trList.STrainCnt = storedTrList.STrainCnt;
        trList.MuryoKbn = storedTrList.MuryoKbn;
        trList.SyokaiKessaiDay = storedTrList.SyokaiKessaiDay;
        trList.MochiInf = storedTrList.MochiInf;

        var sections = new List<TRListSection>();

        // When the stored Sections is null, trList.Sections is left as the caller set it; the same
        // holds for WaribikiInfoArray below.
        if (storedTrList.Sections != null)
        {
            foreach (var sec in storedTrList.Sections)
            {
                // New section objects are built by copying each field, so changing a property of a
                // returned section does not change the stored section.
                var section = new TRListSection();
                section.RosenNo = sec.RosenNo;
                section.DateTimeOfUse = sec.DateTimeOfUse;

                section.DateTimeOfArrival = sec.DateTimeOfArrival;

                section.JEkiCd = sec.JEkiCd;
                section.KEkiCd = sec.KEkiCd;
                section.Joge = sec.Joge;
                section.TrainName = sec.TrainName;
                section.TrainNo = sec.TrainNo;
                section.HanzaUmu = sec.HanzaUmu;
                section.RozaUmu = sec.RozaUmu;
                section.Jiyu = sec.Jiyu;
                section.Gumu = sec.Gumu;
                section.Knskstbsbt = sec.Knskstbsbt;
                section.YoyakuWakuShu = sec.YoyakuWakuShu;
                section.YoyakuWakuNo = sec.YoyakuWakuNo;
                section.HikitsugiHgkSiteiUmu = sec.HikitsugiHgkSiteiUmu;


                sections.Add(section);
            }

            trList.Sections = sections.ToArray();
        }

        trList.WbSbt = storedTrList.WbSbt;
        trList.TusanBCnt = storedTrList.TusanBCnt;
        trList.TusanECnt = storedTrList.TusanECnt;
        if (storedTrList.WaribikiInfoArray != null)
        {

            var waribikiList = new List<WaribikiInfoArray>();

            foreach (var storedWaribiki in storedTrList.WaribikiInfoArray)
            {
                // Each discount entry is rebuilt as a new object in the same way, keeping the
                // stored order.
                var waribikiInfo = new WaribikiInfoArray();

                waribikiInfo.WbSbt = storedWaribiki.WbSbt;
                waribikiInfo.KoteiKbn = storedWaribiki.KoteiKbn;
                waribikiInfo.WaribikiCode = storedWaribiki.WaribikiCode;
                waribikiInfo.KikakuCode = storedWaribiki.KikakuCode;
                waribikiInfo.KikakuCodeSbt = storedWaribiki.KikakuCodeSbt;
                waribikiInfo.HikitsugiSetsubiSbt = storedWaribiki.HikitsugiSetsubiSbt;

                waribikiList.Add(waribikiInfo);
            }
            trList.WaribikiInfoArray = waribikiList.ToArray();
        }

        return trList;
    }
}
