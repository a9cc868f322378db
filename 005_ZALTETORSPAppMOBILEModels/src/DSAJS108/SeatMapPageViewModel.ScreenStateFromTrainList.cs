/*
 * Moves the seat map from the current leg to the previous or next leg that can take a seat choice,
 * then updates the screen state's direction and RosenNo. One method works on the train-list data
 * and the other on the reservation-detail data. Each method first finds the current leg by RosenNo
 * in its list and returns without change if the leg is absent. The action string picks the search
 * direction and RoundTripKbn picks the list, and a round trip can cross between the outbound and
 * return lists. Both write only RoundTripKbn and RosenNo on the passed DtaScrStt, and RosenNo only
 * when a leg is found.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Microsoft.Maui.Controls;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108;

public partial class SeatMapPageViewModel : BusinessViewModel
{
    /// <summary>
    /// Works on the list from GetDtaTRList and the current leg from GetTRListSection. A leg
    /// qualifies when SeShubetuForNormal, or the special lookup for the other list, returns a
    /// non-empty value other than ITEMS_SESHUBETU_FREE. The branches below are separate ifs, but
    /// RoundTripKbn is not written until the end and the two action groups exclude each other, so
    /// at most one branch runs.
    /// </summary>
    private void SetDataFromDtaTRList(string strAction, DtaScrStt dtaScreen)
    {
        int index = -1;
        if (GetDtaTRList().Sections != null)
        {
            // The first section whose RosenNo equals the current leg's is taken, so with duplicate
            // RosenNo values the search always starts from the earliest duplicate.
            index = GetDtaTRList().Sections.ToList().FindIndex((TRListSection sec) => sec.RosenNo == GetTRListSection().RosenNo);
        }

        // A null Sections array or a current leg not in the list leaves dtaScreen untouched.
        if (index == -1)
        {
            return;
        }

        DtaTRList dataTRList = null;
        TRListSection dataTRSection = null;
        // Previous or return on a one-way journey scans backwards from the leg before the current
        // one. Example: legs A, B, C with current C (index 2); if B's seat type is
        // ITEMS_SESHUBETU_FREE and A's is non-empty and not free, A is picked and RosenNo becomes
        // A's. At index 0 the range check fails and RosenNo stays.
        if ((strAction == CLICKED_BUTTON_PRIVOUS || strAction == CLICKED_BUTTON_RETURN) && dtaScreen.RoundTripKbn == ONE_WAY)
        {
            // dataTRList is set before the search, so the final RoundTripKbn follows this list's
            // RoundTripType even when no earlier leg qualifies.
            dataTRList = GetDtaTRList();
            if (index - 1 >= 0 && GetDtaTRList().Sections.Length > index - 1)
            {
                for (int i = index - 1; i >= 0; i--)
                {
                    if (!string.IsNullOrEmpty(SeShubetuForNormal(GetDtaTRList().Sections[i].RosenNo)) && SeShubetuForNormal(GetDtaTRList().Sections[i].RosenNo) != ITEMS_SESHUBETU_FREE)
                    {
                        dataTRSection = GetDtaTRList().Sections[i];
                        break;
                    }
                }
            }
        }
        // Same backward scan as the one-way case; no other list is searched here, so from the
        // first outbound leg RosenNo stays.
        if ((strAction == CLICKED_BUTTON_PRIVOUS || strAction == CLICKED_BUTTON_RETURN) && dtaScreen.RoundTripKbn == ROUND_TRIP_OUT_BOUND)
        {
            dataTRList = GetDtaTRList();
            if (index - 1 >= 0 && GetDtaTRList().Sections.Length > index - 1)
            {
                for (int i = index - 1; i >= 0; i--)
                {
                    if (!string.IsNullOrEmpty(SeShubetuForNormal(GetDtaTRList().Sections[i].RosenNo)) && SeShubetuForNormal(GetDtaTRList().Sections[i].RosenNo) != ITEMS_SESHUBETU_FREE)
                    {
                        dataTRSection = GetDtaTRList().Sections[i];
                        break;
                    }
                }
            }
        }
        if ((strAction == CLICKED_BUTTON_PRIVOUS || strAction == CLICKED_BUTTON_RETURN) && dtaScreen.RoundTripKbn == ROUND_TRIP_RETURN)
        {
            // On the first return leg there is nothing earlier in this list, so the search goes
            // straight to the stored outbound list.
            if (index == 0)
            {
                // dataTRList is set only together with the section, so when no outbound leg
                // qualifies the direction stays on the return journey with RosenNo.
                if (localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt != null && localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt.Sections != null && localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt.Sections.Length != 0)
                {
                    TRListSection[] outboundSections = localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt.Sections;
                    // The outbound list is scanned from its last leg, the one nearest the return
                    // journey, and is checked with SeShubetuForSpecialDtaFOBTlt rather than
                    // SeShubetuForNormal.
                    for (int i = outboundSections.Length - 1; i >= 0; i--)
                    {
                        if (!string.IsNullOrEmpty(SeShubetuForSpecialDtaFOBTlt(outboundSections[i].RosenNo)) && SeShubetuForSpecialDtaFOBTlt(outboundSections[i].RosenNo) != ITEMS_SESHUBETU_FREE)
                        {
                            dataTRSection = outboundSections[i];
                            dataTRList = localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt;
                            break;
                        }
                    }
                }
            }
            else if(index - 1 >= 0 && GetDtaTRList().Sections.Length > index - 1)
            {
                // On a later return leg the search first looks backwards within the return list;
                // dataTRList is set only when a leg qualifies here, unlike the one-way branch.
                for (int i = index - 1; i >= 0; i--)
                {
                    if (!string.IsNullOrEmpty(SeShubetuForNormal(GetDtaTRList().Sections[i].RosenNo)) && SeShubetuForNormal(GetDtaTRList().Sections[i].RosenNo) != ITEMS_SESHUBETU_FREE)
                    {
                        dataTRSection = GetDtaTRList().Sections[i];
                        dataTRList = GetDtaTRList();
                        break;
                    }
                }
                // When no earlier return leg qualifies, the search falls back to the last
                // qualifying outbound leg, as on index 0.
                if (dataTRSection == null && localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt != null && localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt.Sections != null && localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt.Sections.Length != 0)
                {
                    TRListSection[] outboundSections = localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt.Sections;
                    for (int i = outboundSections.Length - 1; i >= 0; i--)
                    {
                        if (!string.IsNullOrEmpty(SeShubetuForSpecialDtaFOBTlt(outboundSections[i].RosenNo)) && SeShubetuForSpecialDtaFOBTlt(outboundSections[i].RosenNo) != ITEMS_SESHUBETU_FREE)
                        {
                            dataTRSection = outboundSections[i];
                            dataTRList = localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt;
                            break;
                        }
                    }
                }
            }
        }
        // Next or decide on a one-way journey scans forward from the leg after the current one; on
        // the last leg the range check fails and RosenNo stays.
        if (strAction == CLICKED_BUTTON_NEXT_TRAIN_OR_DECIDE && dtaScreen.RoundTripKbn == ONE_WAY)
        {
            dataTRList = GetDtaTRList();
            if (index + 1 >= 0 && GetDtaTRList().Sections.Length > index + 1)
            {
                for (int i = index + 1; i < GetDtaTRList().Sections.Length; i++)
                {
                    // This condition is the negation of the qualifying test used in the other
                    // loops, so continue skips exactly the legs they reject.
                    if (string.IsNullOrEmpty(SeShubetuForNormal(GetDtaTRList().Sections[i].RosenNo)) || !(SeShubetuForNormal(GetDtaTRList().Sections[i].RosenNo) != ITEMS_SESHUBETU_FREE))
                    {
                        continue;
                    }

                    dataTRSection = GetDtaTRList().Sections[i];
                    break;
                }
            }
        }
        if (strAction == CLICKED_BUTTON_NEXT_TRAIN_OR_DECIDE && dtaScreen.RoundTripKbn == ROUND_TRIP_OUT_BOUND)
        {
            // On the last outbound leg the search jumps to the first qualifying leg of the stored
            // return list, tested with SeShubetuForSpecialDtaFRTItm. Example: outbound legs A, B
            // with current B (index 1 = Length - 1), and return legs X, Y with X free and Y
            // bookable, give RosenNo Y and dataTRList Frttlt.
            if (index == GetDtaTRList().Sections.Length - 1)
            {
                // As on the way back, the list is set only together with a qualifying leg, so
                // the direction stays "2" when no return leg has bookable seats.
                if (localDataStore.GetDataStore<DtaFRTTlt>().Frttlt != null && localDataStore.GetDataStore<DtaFRTTlt>().Frttlt.Sections != null && localDataStore.GetDataStore<DtaFRTTlt>().Frttlt.Sections.Length != 0)
                {
                    TRListSection[] returnSections = localDataStore.GetDataStore<DtaFRTTlt>().Frttlt.Sections;
                    for (int i = 0; i < returnSections.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(SeShubetuForSpecialDtaFRTItm(returnSections[i].RosenNo)) && SeShubetuForSpecialDtaFRTItm(returnSections[i].RosenNo) != ITEMS_SESHUBETU_FREE)
                        {
                            dataTRSection = returnSections[i];
                            dataTRList = localDataStore.GetDataStore<DtaFRTTlt>().Frttlt;
                            break;
                        }
                    }
                }
            }
            else if (index + 1 >= 0 && GetDtaTRList().Sections.Length > index + 1)
            {
                for (int i = index + 1; i < GetDtaTRList().Sections.Length; i++)
                {
                    if (!string.IsNullOrEmpty(SeShubetuForNormal(GetDtaTRList().Sections[i].RosenNo)) && SeShubetuForNormal(GetDtaTRList().Sections[i].RosenNo) != ITEMS_SESHUBETU_FREE)
                    {
                        dataTRList = GetDtaTRList();
                        dataTRSection = GetDtaTRList().Sections[i];
                        break;
                    }
                }
                // When no later outbound leg qualifies, the first qualifying return leg is taken;
                // the null-conditional on Frttlt makes a missing return list end the loop at once
                // instead of throwing.
                if (dataTRSection == null)
                {
                    TRListSection[] returnSections = localDataStore.GetDataStore<DtaFRTTlt>().Frttlt?.Sections;
                    for (int i = 0; returnSections != null && i < returnSections.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(SeShubetuForSpecialDtaFRTItm(returnSections[i].RosenNo)) && SeShubetuForSpecialDtaFRTItm(returnSections[i].RosenNo) != ITEMS_SESHUBETU_FREE)
                        {
                            dataTRList = localDataStore.GetDataStore<DtaFRTTlt>().Frttlt;
                            dataTRSection = returnSections[i];
                            break;
                        }
                    }
                }
            }
        }
        // Next on the return journey stays within the return list; nothing follows its last leg,
        // so there RosenNo is kept.
        if (strAction == CLICKED_BUTTON_NEXT_TRAIN_OR_DECIDE && dtaScreen.RoundTripKbn == ROUND_TRIP_RETURN)
        {
            dataTRList = GetDtaTRList();
            if (index + 1 >= 0 && GetDtaTRList().Sections.Length > index + 1)
            {
                for (int i = index + 1; i < GetDtaTRList().Sections.Length; i++)
                {
                    if (!string.IsNullOrEmpty(SeShubetuForNormal(GetDtaTRList().Sections[i].RosenNo)) && SeShubetuForNormal(GetDtaTRList().Sections[i].RosenNo) != ITEMS_SESHUBETU_FREE)
                    {
                        dataTRSection = GetDtaTRList().Sections[i];
                        break;
                    }
                }
            }
        }

        // The direction comes from the list that holds the chosen leg. An empty RoundTripType on
        // the current list forces ONE_WAY, and "1" or "2" on dataTRList gives outbound or return.
        // Any other value, or a null dataTRList, leaves RoundTripKbn as it was.
        if (string.IsNullOrEmpty(GetDtaTRList().RoundTripType))
        {
            dtaScreen.RoundTripKbn = ONE_WAY;
        }
        else if (dataTRList != null && dataTRList.RoundTripType == "1")
        {
            dtaScreen.RoundTripKbn = ROUND_TRIP_OUT_BOUND;
        }
        else if (dataTRList != null && dataTRList.RoundTripType == "2")
        {
            dtaScreen.RoundTripKbn = ROUND_TRIP_RETURN;
        }
        // RosenNo changes only when a qualifying leg was found; otherwise the screen keeps the
        // current leg.
        if (dataTRSection != null)
        {
            dtaScreen.RosenNo = dataTRSection.RosenNo;
        }
    }

    /// <summary>
    /// Same navigation over reservation detail: GetNADtilReservation gives the current reservation
    /// and GetNADtilSection the current leg. The outbound and return reservations are the first
    /// ones with OfukuKbn "1" and "2". A leg qualifies when its Facility is not null and its
    /// SetsubiSbt is not "9".
    /// </summary>
    private void SetDataFromDtaNadtil(DtaNadtil dtaNadtil, string strAction, DtaScrStt dtaScreen)
    {
        // With no reservations there is nothing to search, and the final OfukuKbn lookup on
        // Reservations needs a non-null list.
        if (dtaNadtil.Reservations == null)
        {
            return;
        }

        int index = -1;
        if (GetNADtilReservation().Sections != null)
        {
            // The current leg is matched by RosenNo within the current reservation; a null
            // Sections array or no match returns with dtaScreen unchanged.
            index = GetNADtilReservation().Sections.ToList().FindIndex((NADtilSection sec) => sec.RosenNo == GetNADtilSection().RosenNo);
        }

        if (index == -1)
        {
            return;
        }

        NADtilReservation reservation = null;
        NADtilSection section = null;
        // Backward scan within the current reservation for one-way; reservation is set before the
        // loop, so the direction follows its OfukuKbn even when no leg qualifies.
        if ((strAction == CLICKED_BUTTON_PRIVOUS || strAction == CLICKED_BUTTON_RETURN) && dtaScreen.RoundTripKbn == ONE_WAY)
        {
            reservation = GetNADtilReservation();
            if (index - 1 >= 0 && GetNADtilReservation().Sections.Length > index - 1)
            {
                for (int i = index - 1; i >= 0; i--)
                {
                    if (GetNADtilReservation().Sections[i].Facility != null && GetNADtilReservation().Sections[i].Facility.SetsubiSbt != "9")
                    {
                        section = GetNADtilReservation().Sections[i];
                        break;
                    }
                }
            }
        }
        // Backward scan in the outbound reservation, the same as one-way; from the first outbound
        // leg nothing earlier exists and RosenNo stays.
        if ((strAction == CLICKED_BUTTON_PRIVOUS || strAction == CLICKED_BUTTON_RETURN) && dtaScreen.RoundTripKbn == ROUND_TRIP_OUT_BOUND)
        {
            reservation = GetNADtilReservation();
            if (index - 1 >= 0 && GetNADtilReservation().Sections.Length > index - 1)
            {
                for (int i = index - 1; i >= 0; i--)
                {
                    if (GetNADtilReservation().Sections[i].Facility != null && GetNADtilReservation().Sections[i].Facility.SetsubiSbt != "9")
                    {
                        section = GetNADtilReservation().Sections[i];
                        break;
                    }
                }
            }
        }
        if ((strAction == CLICKED_BUTTON_PRIVOUS || strAction == CLICKED_BUTTON_RETURN) && dtaScreen.RoundTripKbn == ROUND_TRIP_RETURN)
        {
            // From the first return leg, search the outbound reservation backwards from its last
            // leg.
            if (index == 0)
            {
                if (dtaNadtil.Reservations != null && dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "1").FirstOrDefault() != null && dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "1").FirstOrDefault()
                    .Sections != null)
                {
                    NADtilSection[] outboundSections = dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "1").FirstOrDefault().Sections;
                    for (int i = outboundSections.Length - 1; i >= 0; i--)
                    {
                        if (outboundSections[i].Facility != null && outboundSections[i].Facility.SetsubiSbt != "9")
                        {
                            section = outboundSections[i];
                            // The reservation is set only with a qualifying outbound leg, so
                            // otherwise the direction stays on the return journey.
                            reservation = dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "1").FirstOrDefault();
                            break;
                        }
                    }
                }
            }
            else
            {
                // Unlike the TR list version, reservation is set to the current one before
                // scanning, so when neither list yields a leg the direction still follows the
                // current reservation's OfukuKbn.
                reservation = GetNADtilReservation();
                if (index - 1 >= 0 && GetNADtilReservation().Sections.Length > index - 1)
                {
                    for (int i = index - 1; i >= 0; i--)
                    {
                        if (GetNADtilReservation().Sections[i].Facility != null && GetNADtilReservation().Sections[i].Facility.SetsubiSbt != "9")
                        {
                            section = GetNADtilReservation().Sections[i];
                            break;
                        }
                    }
                    // Fallback to the outbound reservation when no earlier return leg qualifies; a
                    // matching leg there replaces reservation as well.
                    if (section == null && dtaNadtil.Reservations != null && dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "1").FirstOrDefault() != null && dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "1").FirstOrDefault()
                        .Sections != null)
                    {
                        NADtilSection[] outboundSections = dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "1").FirstOrDefault().Sections;
                        for (int i = outboundSections.Length - 1; i >= 0; i--)
                        {
                            if (outboundSections[i].Facility != null && outboundSections[i].Facility.SetsubiSbt != "9")
                            {
                                section = outboundSections[i];
                                reservation = dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "1").FirstOrDefault();
                                break;
                            }
                        }
                    }
                }
            }
        }
        if (strAction == CLICKED_BUTTON_NEXT_TRAIN_OR_DECIDE && dtaScreen.RoundTripKbn == ONE_WAY)
        {
            reservation = GetNADtilReservation();
            // index is at least 0 here, so only the length check limits the scan; on the last leg
            // no move happens.
            if (index + 1 >= 1 && GetNADtilReservation().Sections.Length > index + 1)
            {
                for (int i = index + 1; i < GetNADtilReservation().Sections.Length; i++)
                {
                    if (GetNADtilReservation().Sections[i].Facility != null && GetNADtilReservation().Sections[i].Facility.SetsubiSbt != "9")
                    {
                        section = GetNADtilReservation().Sections[i];
                        break;
                    }
                }
            }
        }
        // Past the last outbound leg, the search moves to the first bookable leg of the return
        // reservation. As in the TR list version, the reservation changes here only when a leg
        // qualifies.
        if (strAction == CLICKED_BUTTON_NEXT_TRAIN_OR_DECIDE && dtaScreen.RoundTripKbn == ROUND_TRIP_OUT_BOUND)
        {
            // On the last outbound leg, move to the first qualifying leg of the return
            // reservation, scanning from its start.
            if (index == GetNADtilReservation().Sections.Length - 1)
            {
                if (dtaNadtil.Reservations != null && dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "2").FirstOrDefault() != null && dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "2").FirstOrDefault()
                    .Sections != null)
                {
                    NADtilSection[] returnSections = dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "2").FirstOrDefault().Sections;
                    for (int i = 0; i < returnSections.Length; i++)
                    {
                        if (returnSections[i].Facility != null && returnSections[i].Facility.SetsubiSbt != "9")
                        {
                            section = returnSections[i];
                            reservation = dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "2").FirstOrDefault();
                            break;
                        }
                    }
                }
            }
            else if (index + 1 >= 0 && GetNADtilReservation().Sections.Length > index + 1)
            {
                // Otherwise look forward within the outbound reservation, and fall back to the
                // return reservation below only if nothing qualifies.
                for (int i = index + 1; i < GetNADtilReservation().Sections.Length; i++)
                {
                    if (GetNADtilReservation().Sections[i].Facility != null && GetNADtilReservation().Sections[i].Facility.SetsubiSbt != "9")
                    {
                        reservation = GetNADtilReservation();
                        section = GetNADtilReservation().Sections[i];
                        break;
                    }
                }
                if (section == null && dtaNadtil.Reservations != null && dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "2").FirstOrDefault() != null && dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "2").FirstOrDefault()
                    .Sections != null)
                {
                    NADtilSection[] returnSections = dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "2").FirstOrDefault().Sections;
                    for (int i = 0; i < returnSections.Length; i++)
                    {
                        if (returnSections[i].Facility != null && returnSections[i].Facility.SetsubiSbt != "9")
                        {
                            section = returnSections[i];
                            reservation = dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "2").FirstOrDefault();
                            break;
                        }
                    }
                }
            }
        }
        // Next on the return journey stays inside the current reservation; from its last leg
        // RosenNo is kept.
        if (strAction == CLICKED_BUTTON_NEXT_TRAIN_OR_DECIDE && dtaScreen.RoundTripKbn == ROUND_TRIP_RETURN)
        {
            reservation = GetNADtilReservation();
            if (index + 1 >= 0 && GetNADtilReservation().Sections.Length > index + 1)
            {
                for (int i = index + 1; i < GetNADtilReservation().Sections.Length; i++)
                {
                    if (GetNADtilReservation().Sections[i].Facility != null && GetNADtilReservation().Sections[i].Facility.SetsubiSbt != "9")
                    {
                        section = GetNADtilReservation().Sections[i];
                        break;
                    }
                }
            }
        }

        // When no reservation has OfukuKbn "2", the journey is set to ONE_WAY regardless of the
        // chosen reservation. Otherwise the OfukuKbn of the reservation holding the chosen leg
        // sets the direction, and a null reservation leaves it unchanged.
        if (dtaNadtil.Reservations.Where((NADtilReservation data) => data.OfukuKbn == "2").FirstOrDefault() == null)
        {
            dtaScreen.RoundTripKbn = ONE_WAY;
        }
        else if (reservation != null && reservation.OfukuKbn == "1")
        {
            dtaScreen.RoundTripKbn = ROUND_TRIP_OUT_BOUND;
        }
        else if (reservation != null && reservation.OfukuKbn == "2")
        {
            dtaScreen.RoundTripKbn = ROUND_TRIP_RETURN;
        }
        // As in the TR list version, RosenNo is written only when a leg was found.
        if (section != null)
        {
            dtaScreen.RosenNo = section.RosenNo;
        }
    }
}
