using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Microsoft.Maui.Controls;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108;

public partial class SeatMapPageViewModel : BusinessViewModel
{
    /// <summary>
    /// Moves the screen to the previous or next bookable leg of the TR list. Legs whose seat type
    /// is empty or "9" are skipped. Direction kbn "1" is one-way, "2" is outbound and "3" is
    /// return, matching the RoundTripType codes mapped at the end. If no leg is found, RosenNo is
    /// left unchanged.
    /// </summary>
    private void SetDataFromDtaTRList(string strAction, DtaScrStt dtaScreen)
    {
        // Stays -1 when the current section is not in the list, and the method then returns
        // without changing the screen.
        int index = -1;
        if (GetDtaTRList().Sections != null)
        {
            index = GetDtaTRList().Sections.ToList().FindIndex((TRListSection sec) => sec.RosenNo == GetTRListSection().RosenNo);
        }

        if (index == -1)
        {
            return;
        }

        DtaTRList dataTRList = null;
        TRListSection dataTRSection = null;
        // Kbn "1" and "2" step back only within the current list. Neither crosses into another
        // list, because one-way has none and outbound has nothing before it.
        if ((strAction == CLICKED_BUTTON_PRIVOUS || strAction == CLICKED_BUTTON_RETURN) && dtaScreen.RoundTripKbn == ONE_WAY)
        {
            dataTRList = GetDtaTRList();
            // index is at least 0 here, so this guard only stops at the first leg (index 0), where
            // there is nothing earlier.
            if (index - 1 >= 0 && GetDtaTRList().Sections.Length > index - 1)
            {
                for (int d = index - 1; d >= 0; d--)
                {
                    if (!string.IsNullOrEmpty(SeShubetuForNormal(GetDtaTRList().Sections[d].RosenNo)) && SeShubetuForNormal(GetDtaTRList().Sections[d].RosenNo) != ITEMS_SESHUBETU_FREE)
                    {
                        dataTRSection = GetDtaTRList().Sections[d];
                        break;
                    }
                }
            }
        }
        if ((strAction == CLICKED_BUTTON_PRIVOUS || strAction == CLICKED_BUTTON_RETURN) && dtaScreen.RoundTripKbn == ROUND_TRIP_OUT_BOUND)
        {
            dataTRList = GetDtaTRList();
            if (index - 1 >= 0 && GetDtaTRList().Sections.Length > index - 1)
            {
                for (int e = index - 1; e >= 0; e--)
                {
                    if (!string.IsNullOrEmpty(SeShubetuForNormal(GetDtaTRList().Sections[e].RosenNo)) && SeShubetuForNormal(GetDtaTRList().Sections[e].RosenNo) != ITEMS_SESHUBETU_FREE)
                    {
                        dataTRSection = GetDtaTRList().Sections[e];
                        break;
                    }
                }
            }
        }
        // On the return journey, stepping back past the first return leg moves into the outbound
        // list in DtaFOBTlt, searched from its last leg backwards.
        if ((strAction == CLICKED_BUTTON_PRIVOUS || strAction == CLICKED_BUTTON_RETURN) && dtaScreen.RoundTripKbn == ROUND_TRIP_RETURN)
        {
            if (index == 0)
            {
                // dataTRList is set before the null checks, so the direction below can change to
                // outbound even when no outbound leg qualifies.
                dataTRList = localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt;
                if (localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt != null && localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt.Sections != null && localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt.Sections.Length != 0)
                {
                    TRListSection[] sections = localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt.Sections;
                    for (int i = sections.Length - 1; i >= 0; i--)
                    {
                        // Outbound legs are checked with the special DtaFOBTlt lookup, not
                        // SeShubetuForNormal, because they belong to a different list.
                        if (!string.IsNullOrEmpty(SeShubetuForSpecialDtaFOBTlt(sections[i].RosenNo)) && SeShubetuForSpecialDtaFOBTlt(sections[i].RosenNo) != ITEMS_SESHUBETU_FREE)
                        {
                            dataTRSection = sections[i];
                            break;
                        }
                    }
                }
            }
            else if(index - 1 >= 0 && GetDtaTRList().Sections.Length > index - 1)
            {
                for (int j = index - 1; j >= 0; j--)
                {
                    if (!string.IsNullOrEmpty(SeShubetuForNormal(GetDtaTRList().Sections[j].RosenNo)) && SeShubetuForNormal(GetDtaTRList().Sections[j].RosenNo) != ITEMS_SESHUBETU_FREE)
                    {
                        dataTRSection = GetDtaTRList().Sections[j];
                        // Here the list is set only together with the section, so if nothing
                        // qualifies the fallback can replace both.
                        dataTRList = GetDtaTRList();
                        break;
                    }
                }
                // Every earlier return leg lacks seats, so the search falls through to the last
                // bookable outbound leg.
                if (dataTRSection == null && localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt != null && localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt.Sections != null && localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt.Sections.Length != 0)
                {
                    TRListSection[] sections2 = localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt.Sections;
                    for (int k = sections2.Length - 1; k >= 0; k--)
                    {
                        if (!string.IsNullOrEmpty(SeShubetuForSpecialDtaFOBTlt(sections2[k].RosenNo)) && SeShubetuForSpecialDtaFOBTlt(sections2[k].RosenNo) != ITEMS_SESHUBETU_FREE)
                        {
                            dataTRSection = sections2[k];
                            dataTRList = localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt;
                            break;
                        }
                    }
                }
            }
        }
        if (strAction == CLICKED_BUTTON_NEXT_TRAIN_OR_DECIDE && dtaScreen.RoundTripKbn == ONE_WAY)
        {
            dataTRList = GetDtaTRList();
            // index + 1 >= 0 always holds here; only the length check matters, and it stops at the
            // last leg.
            if (index + 1 >= 0 && GetDtaTRList().Sections.Length > index + 1)
            {
                for (int l = index + 1; l < GetDtaTRList().Sections.Length; l++)
                {
                    if (string.IsNullOrEmpty(SeShubetuForNormal(GetDtaTRList().Sections[l].RosenNo)) || !(SeShubetuForNormal(GetDtaTRList().Sections[l].RosenNo) != ITEMS_SESHUBETU_FREE))
                    {
                        continue;
                    }

                    dataTRSection = GetDtaTRList().Sections[l];
                    break;
                }
            }
        }
        // On the outbound journey, moving past the last outbound leg continues into the return
        // list in DtaFRTTlt, searched from its first leg forwards.
        if (strAction == CLICKED_BUTTON_NEXT_TRAIN_OR_DECIDE && dtaScreen.RoundTripKbn == ROUND_TRIP_OUT_BOUND)
        {
            if (index == GetDtaTRList().Sections.Length - 1)
            {
                // As on the way back, the list is set before any leg qualifies, so the direction
                // can still change to "3" with RosenNo unchanged.
                dataTRList = localDataStore.GetDataStore<DtaFRTTlt>().Frttlt;
                if (localDataStore.GetDataStore<DtaFRTTlt>().Frttlt != null && localDataStore.GetDataStore<DtaFRTTlt>().Frttlt.Sections != null && localDataStore.GetDataStore<DtaFRTTlt>().Frttlt.Sections.Length != 0)
                {
                    TRListSection[] sections3 = localDataStore.GetDataStore<DtaFRTTlt>().Frttlt.Sections;
                    for (int m = 0; m < sections3.Length; m++)
                    {
                        if (!string.IsNullOrEmpty(SeShubetuForSpecialDtaFRTItm(sections3[m].RosenNo)) && SeShubetuForSpecialDtaFRTItm(sections3[m].RosenNo) != ITEMS_SESHUBETU_FREE)
                        {
                            dataTRSection = sections3[m];
                            break;
                        }
                    }
                }
            }
            else if (index + 1 >= 0 && GetDtaTRList().Sections.Length > index + 1)
            {
                for (int n = index + 1; n < GetDtaTRList().Sections.Length; n++)
                {
                    if (!string.IsNullOrEmpty(SeShubetuForNormal(GetDtaTRList().Sections[n].RosenNo)) && SeShubetuForNormal(GetDtaTRList().Sections[n].RosenNo) != ITEMS_SESHUBETU_FREE)
                    {
                        dataTRList = GetDtaTRList();
                        dataTRSection = GetDtaTRList().Sections[n];
                        break;
                    }
                }
                // Every remaining outbound leg lacks seats, so the first bookable return leg is
                // used instead. This branch tolerates a null Frttlt through the null-conditional
                // operator.
                if (dataTRSection == null)
                {
                    TRListSection[] sections4 = localDataStore.GetDataStore<DtaFRTTlt>().Frttlt?.Sections;
                    for (int p = 0; sections4 != null && p < sections4.Length; p++)
                    {
                        if (!string.IsNullOrEmpty(SeShubetuForSpecialDtaFRTItm(sections4[p].RosenNo)) && SeShubetuForSpecialDtaFRTItm(sections4[p].RosenNo) != ITEMS_SESHUBETU_FREE)
                        {
                            dataTRList = localDataStore.GetDataStore<DtaFRTTlt>().Frttlt;
                            dataTRSection = sections4[p];
                            break;
                        }
                    }
                }
            }
        }
        // Kbn "3" moving forward stays inside the return list, because nothing follows it.
        if (strAction == CLICKED_BUTTON_NEXT_TRAIN_OR_DECIDE && dtaScreen.RoundTripKbn == ROUND_TRIP_RETURN)
        {
            dataTRList = GetDtaTRList();
            if (index + 1 >= 0 && GetDtaTRList().Sections.Length > index + 1)
            {
                for (int q = index + 1; q < GetDtaTRList().Sections.Length; q++)
                {
                    if (!string.IsNullOrEmpty(SeShubetuForNormal(GetDtaTRList().Sections[q].RosenNo)) && SeShubetuForNormal(GetDtaTRList().Sections[q].RosenNo) != ITEMS_SESHUBETU_FREE)
                    {
                        dataTRSection = GetDtaTRList().Sections[q];
                        break;
                    }
                }
            }
        }

        // An empty RoundTripType on the current list means one-way, and that overrides whatever
        // list was chosen. Otherwise list type "1" maps to kbn "2" and type "2" to kbn "3". If
        // dataTRList is null, the kbn is kept.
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
        if (dataTRSection != null)
        {
            dtaScreen.RosenNo = dataTRSection.RosenNo;
        }
    }

    /// <summary>
    /// Same navigation as SetDataFromDtaTRList, using reservation data. Here a leg is bookable when
    /// its Facility is non-null and SetsubiSbt is not "9". OfukuKbn "1" marks the outbound
    /// reservation and "2" the return one. The first match of each is used.
    /// </summary>
    private void SetDataFromDtaNadtil(DtaNadtil dtaNadtil, string strAction, DtaScrStt dtaScreen)
    {
        // Without reservations there is nothing to navigate, and the direction check at the end
        // would fail on a null sequence.
        if (dtaNadtil.Reservations == null)
        {
            return;
        }

        // Stays -1 when the current section is not in the reservation, and the method then returns
        // without changing the screen.
        int index = -1;
        if (GetNADtilReservation().Sections != null)
        {
            index = GetNADtilReservation().Sections.ToList().FindIndex((NADtilSection sec) => sec.RosenNo == GetNADtilSection().RosenNo);
        }

        if (index == -1)
        {
            return;
        }

        NADtilReservation reservation = null;
        NADtilSection section = null;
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
        if ((strAction == CLICKED_BUTTON_PRIVOUS || strAction == CLICKED_BUTTON_RETURN) && dtaScreen.RoundTripKbn == ROUND_TRIP_OUT_BOUND)
        {
            reservation = GetNADtilReservation();
            if (index - 1 >= 0 && GetNADtilReservation().Sections.Length > index - 1)
            {
                for (int j = index - 1; j >= 0; j--)
                {
                    if (GetNADtilReservation().Sections[j].Facility != null && GetNADtilReservation().Sections[j].Facility.SetsubiSbt != "9")
                    {
                        section = GetNADtilReservation().Sections[j];
                        break;
                    }
                }
            }
        }
        // Before the first return leg, the search moves to the last bookable leg of the outbound
        // reservation.
        if ((strAction == CLICKED_BUTTON_PRIVOUS || strAction == CLICKED_BUTTON_RETURN) && dtaScreen.RoundTripKbn == ROUND_TRIP_RETURN)
        {
            if (index == 0)
            {
                if (dtaNadtil.Reservations != null && dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "1").FirstOrDefault() != null && dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "1").FirstOrDefault()
                    .Sections != null)
                {
                    NADtilSection[] sections = dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "1").FirstOrDefault().Sections;
                    for (int k = sections.Length - 1; k >= 0; k--)
                    {
                        if (sections[k].Facility != null && sections[k].Facility.SetsubiSbt != "9")
                        {
                            section = sections[k];
                            break;
                        }
                    }
                    // The reservation is set even if no outbound leg qualified, so the direction
                    // still switches to outbound.
                    reservation = dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "1").FirstOrDefault();
                }
            }
            else
            {
                reservation = GetNADtilReservation();
                if (index - 1 >= 0 && GetNADtilReservation().Sections.Length > index - 1)
                {
                    for (int l = index - 1; l >= 0; l--)
                    {
                        if (GetNADtilReservation().Sections[l].Facility != null && GetNADtilReservation().Sections[l].Facility.SetsubiSbt != "9")
                        {
                            section = GetNADtilReservation().Sections[l];
                            break;
                        }
                    }
                    // All earlier return legs lack seats, so the search falls back to the outbound
                    // reservation, searched from its end.
                    if (section == null && dtaNadtil.Reservations != null && dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "1").FirstOrDefault() != null && dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "1").FirstOrDefault()
                        .Sections != null)
                    {
                        NADtilSection[] sections2 = dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "1").FirstOrDefault().Sections;
                        for (int m = sections2.Length - 1; m >= 0; m--)
                        {
                            if (sections2[m].Facility != null && sections2[m].Facility.SetsubiSbt != "9")
                            {
                                section = sections2[m];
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
            // index + 1 >= 1 always holds for index >= 0, so this matches the ">= 0" form of the
            // other branches.
            if (index + 1 >= 1 && GetNADtilReservation().Sections.Length > index + 1)
            {
                for (int n = index + 1; n < GetNADtilReservation().Sections.Length; n++)
                {
                    if (GetNADtilReservation().Sections[n].Facility != null && GetNADtilReservation().Sections[n].Facility.SetsubiSbt != "9")
                    {
                        section = GetNADtilReservation().Sections[n];
                        break;
                    }
                }
            }
        }
        // Past the last outbound leg, the search moves to the first bookable leg of the return
        // reservation. Unlike the TR list version, the reservation changes here only when a leg
        // qualifies.
        if (strAction == CLICKED_BUTTON_NEXT_TRAIN_OR_DECIDE && dtaScreen.RoundTripKbn == ROUND_TRIP_OUT_BOUND)
        {
            if (index == GetNADtilReservation().Sections.Length - 1)
            {
                if (dtaNadtil.Reservations != null && dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "2").FirstOrDefault() != null && dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "2").FirstOrDefault()
                    .Sections != null)
                {
                    NADtilSection[] sections3 = dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "2").FirstOrDefault().Sections;
                    for (int p = 0; p < sections3.Length; p++)
                    {
                        if (sections3[p].Facility != null && sections3[p].Facility.SetsubiSbt != "9")
                        {
                            section = sections3[p];
                            reservation = dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "2").FirstOrDefault();
                            break;
                        }
                    }
                }
            }
            else if (index + 1 >= 0 && GetNADtilReservation().Sections.Length > index + 1)
            {
                for (int q = index + 1; q < GetNADtilReservation().Sections.Length; q++)
                {
                    if (GetNADtilReservation().Sections[q].Facility != null && GetNADtilReservation().Sections[q].Facility.SetsubiSbt != "9")
                    {
                        reservation = GetNADtilReservation();
                        section = GetNADtilReservation().Sections[q];
                        break;
                    }
                }
                // The remaining outbound legs lack seats, so the first bookable return leg is used
                // instead.
                if (section == null && dtaNadtil.Reservations != null && dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "2").FirstOrDefault() != null && dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "2").FirstOrDefault()
                    .Sections != null)
                {
                    NADtilSection[] sections4 = dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "2").FirstOrDefault().Sections;
                    for (int r = 0; r < sections4.Length; r++)
                    {
                        if (sections4[r].Facility != null && sections4[r].Facility.SetsubiSbt != "9")
                        {
                            section = sections4[r];
                            reservation = dtaNadtil.Reservations.Where((NADtilReservation res) => res.OfukuKbn == "2").FirstOrDefault();
                            break;
                        }
                    }
                }
            }
        }
        if (strAction == CLICKED_BUTTON_NEXT_TRAIN_OR_DECIDE && dtaScreen.RoundTripKbn == ROUND_TRIP_RETURN)
        {
            reservation = GetNADtilReservation();
            if (index + 1 >= 0 && GetNADtilReservation().Sections.Length > index + 1)
            {
                for (int s = index + 1; s < GetNADtilReservation().Sections.Length; s++)
                {
                    if (GetNADtilReservation().Sections[s].Facility != null && GetNADtilReservation().Sections[s].Facility.SetsubiSbt != "9")
                    {
                        section = GetNADtilReservation().Sections[s];
                        break;
                    }
                }
            }
        }

        // With no return reservation the trip is one-way, so kbn is forced to "1" whatever was
        // found. Otherwise the chosen reservation's OfukuKbn sets the kbn: "1" gives "2" and "2"
        // gives "3". A null reservation keeps the current kbn.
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
        // RosenNo changes only when a bookable leg was found, so at either end of the trip the
        // screen stays on its current leg.
        if (section != null)
        {
            dtaScreen.RosenNo = section.RosenNo;
        }
    }
}
