/*
 * Converts one item section, a path search result and values held in localDataStore into an
 * RSRuteHcTrain, and converts an item's ticket arrays into RSRuteTicket and RSRuteExTicket lists
 * sorted by starting route number. GetRSRuteHcTrain also reads shared state: the selected list of
 * chosen seats, EntScreenData.IsCheckedAutoSelect, and the stored DtaSTMap, DtaScrStt and
 * DtaIQStmp records. It calls GetJiyuHenkoKbn only when a QR ticket exists. The ticket builders
 * differ in how they treat a null source array: GetRSRuteTickets returns an empty list, while the
 * QR and ex-ticket builders return null.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;

using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108
{
    public partial class SeatMapPageViewModel : BusinessViewModel
    {
        #region method

        #region Rsrute
        /// <summary>
        /// Facility-dependent parts (frame, seat map layout, seat request or seat selection) are
        /// filled only when the section has a non-null first facility. StartUriDay, MuryoKbn and
        /// JiyuHenkoKbn are handled after that block, so they are set even when the section has no
        /// facilities.
        /// </summary>
        private RSRuteHcTrain GetRSRuteHcTrain(ItemsSection dtaItemsSec, 
            DtaPHRslt dtaPHRslt, 
            RSRuteSection oldRSRuteSection, 
            bool qRTicketExists, 
            int sectionIndex)
        { 
            // May be null. The first train in it supplies the Kinkitu, GoshaSkbt and KosituFutai
            // facility details only when at least one train is present.
            DtaIQStmp dtaIQStmp = localDataStore.GetDataStore<DtaIQStmp>();

            RSRuteHcTrain rsRuteHcTrain = new RSRuteHcTrain();
            rsRuteHcTrain.Train = new RSRuteTrain();
            rsRuteHcTrain.Train.Joge = dtaItemsSec.Joge;
            rsRuteHcTrain.Train.TrainName = dtaItemsSec.TrainName;
            rsRuteHcTrain.Train.TrainSbtName = dtaItemsSec.TarainSbtName;
            rsRuteHcTrain.Train.LtrainName = dtaItemsSec.RosenTrainName;
            // A missing train number becomes 0 instead of being left unset.
            rsRuteHcTrain.Train.TrainNo = dtaItemsSec.TrainNo.HasValue ? dtaItemsSec.TrainNo.Value : 0;

            // Only the first facility entry is consulted here and in every branch below.
            if(dtaItemsSec.Facilities != null && dtaItemsSec.Facilities.Count() > 0 && dtaItemsSec.Facilities[0] != null) {
                if(dtaItemsSec.Facilities[0].Wakus != null && dtaItemsSec.Facilities[0].Wakus.Count() > 0) 
                {
                    // Frame stays null when the facility has no wakus. Only the first waku is
                    // copied.
                    rsRuteHcTrain.Frame = new RSRuteFrame();
                    rsRuteHcTrain.Frame.WkShu = dtaItemsSec.Facilities[0].Wakus[0].WkShu;
                    rsRuteHcTrain.Frame.WakuNo = dtaItemsSec.Facilities[0].Wakus[0].WakuNo; 
                }

                if (dtaItemsSec.Facilities[0].SeShubetu != ITEMS_SESHUBETU_FREE)
                {
                    if(localDataStore.GetDataStore<DtaSTMap>() != null && localDataStore.GetDataStore<DtaSTMap>().SeatMaps != null 
                        && localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length > 0)
                    {
                        // ZoHyoji is taken from the seat map only when seats have been chosen, or
                        // in either ride-change mode with JoshahenkoKbn 1 on a reserved train. The
                        // three layout fields below are copied whenever a seat map exists.
                        if((selected != null && selected.Count > 0) 
                            || ((localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE || localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY) 
                                && (localDataStore.GetDataStore<DtaScrStt>().JoshahenkoKbn == JOSHA_HENKO_KBN_1 && IsReservedTrain())))
                        {
                            rsRuteHcTrain.ZoHyoji = localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].Zohyoji;
                        }
                        
                        rsRuteHcTrain.ZasekiKeishiki = localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].ZasekiKeishiki;
                        rsRuteHcTrain.ZasekiHairetsu = localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].ZasekiHairetsu;
                        rsRuteHcTrain.SinkoHoko = localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].Sinkohoko;
                    }

                    // Runs after the seat-map step, so when this condition holds the reservation
                    // detail's ZoHyoji replaces any value set above.
                    if (!IsNotChangeDateTimeAndReservedTrain())
                    {
                        
                        NADtilSection nADtilSection = GetNADtilSectionReservedTrain();
                        
                        rsRuteHcTrain.ZoHyoji = nADtilSection.ZoHyoji;
                    }
                    
                    // Uses the same ride-change condition as the ZoHyoji check above.
                    if((localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE || localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY) 
                        && (localDataStore.GetDataStore<DtaScrStt>().JoshahenkoKbn == JOSHA_HENKO_KBN_1 && IsReservedTrain()))
                    {
                        if(dtaPHRslt != null && dtaPHRslt.Paths != null 
                            && dtaPHRslt.Paths.Count() > 0 && dtaPHRslt.Paths[0] != null 
                            && dtaPHRslt.Paths[0].Sections != null)
                        {
                            foreach (var section in dtaPHRslt.Paths[0].Sections.ToList())
                            {
                                // Matches against the stored screen state's RosenNo, not
                                // dtaItemsSec.RosenNo (which the StartUriDay lookup below uses).
                                // The first matching section wins.
                                if (section.SectionNumber == localDataStore.GetDataStore<DtaScrStt>().RosenNo)
                                {
                                    rsRuteHcTrain.SekiNyu = section.StrainSeatNumInput;
                                    break;
                                }  
                            }
                        }
                        
                    }
                }

                // This condition and the one on the next block are exact complements for a section
                // with facilities. A free seat type or auto-select fills SeatRequest; otherwise
                // SeatSelection is filled. The two are never both set here.
                if((dtaItemsSec != null && dtaItemsSec.Facilities != null && dtaItemsSec.Facilities.Length > 0 
                    && dtaItemsSec.Facilities[0].SeShubetu == ITEMS_SESHUBETU_FREE) || EntScreenData.IsCheckedAutoSelect)
                {
                    rsRuteHcTrain.SeatRequest = new SeatRequest();
                    rsRuteHcTrain.SeatRequest.Facility = new RSRuteFacility();
                    rsRuteHcTrain.SeatRequest.Facility.SetsubiSbt = dtaItemsSec.Facilities[0].SeShubetu;
                    if(dtaIQStmp != null && dtaIQStmp.Trains != null && dtaIQStmp.Trains.Count() > 0)
                    {
                        rsRuteHcTrain.SeatRequest.Facility.Kinkitu = dtaIQStmp.Trains[0].Kinkitu;
                        rsRuteHcTrain.SeatRequest.Facility.GoshaSkbt = dtaIQStmp.Trains[0].GoshaSkbt;
                        rsRuteHcTrain.SeatRequest.Facility.KosituFutai = dtaIQStmp.Trains[0].Kositufutai;
                    }

                    // GcSkbt comes from the item's facility, so it is set even when dtaIQStmp
                    // supplies nothing.
                    rsRuteHcTrain.SeatRequest.Facility.GcSkbt = dtaItemsSec.Facilities[0].GcSkbt;
                }

                if((dtaItemsSec != null && dtaItemsSec.Facilities != null && dtaItemsSec.Facilities.Length > 0 &&
                    dtaItemsSec.Facilities[0].SeShubetu != ITEMS_SESHUBETU_FREE) && !EntScreenData.IsCheckedAutoSelect)
                {
                    // When IsCondition9 holds and a previous section with a train exists, its seat
                    // selection is reused as is, and none of the selected seats are read.
                    if(IsCondition9() && oldRSRuteSection != null && oldRSRuteSection.HcTrain != null)
                    {
                        rsRuteHcTrain.SeatSelection = oldRSRuteSection.HcTrain.SeatSelection;
                    }
                    else {
                        // Every SeatSelection built below shares this one facility object, so
                        // changing it through one entry affects them all.
                        RSRuteFacility rSRuteFacility = new RSRuteFacility();
                        List<SeatSelection> seatSelections = new List<SeatSelection>();
                        rSRuteFacility.SetsubiSbt = dtaItemsSec.Facilities[0].SeShubetu;
                        if (dtaIQStmp != null && dtaIQStmp.Trains != null && dtaIQStmp.Trains.Count() > 0)
                        {
                            rSRuteFacility.Kinkitu = dtaIQStmp.Trains[0].Kinkitu;
                            rSRuteFacility.GoshaSkbt = dtaIQStmp.Trains[0].GoshaSkbt;
                            rSRuteFacility.KosituFutai = dtaIQStmp.Trains[0].Kositufutai;
                        }
                        rSRuteFacility.GcSkbt = dtaItemsSec.Facilities[0].GcSkbt;

                        // With no chosen seats, a single car-only entry is added, with no block
                        // and no seat flags. If there is no seat map either, the list stays empty
                        // and SeatSelection ends up null.
                        if(selected.Count == 0)
                        {
                            if(localDataStore.GetDataStore<DtaSTMap>().SeatMaps != null && localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length > 0)
                            {
                                seatSelections.Add(new SeatSelection()
                                {
                                    GoshaNo = localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].GoshaNo,
                                    Facility = rSRuteFacility
                                });
                            }
                        }
                        else {
                            // Chosen seats are grouped into one entry per block number. For
                            // example, selected = (block 3, "A"), (block 3, "C"), (block 5, "B")
                            // gives two entries. The block-3 entry is created from the first item
                            // with flags from IsSelectedSeat, the second item then sets CSeki on
                            // it, and block 5 gets its own entry.
                            for (int i = 0; i < selected.Count; i++)
                            {
                                if (seatSelections.Where(seatSel => seatSel.BlockNo == selected[i].nBlock).Count() > 0)
                                {
                                    foreach (var seatSelection in seatSelections.ToList())
                                    {
                                        if (seatSelection.BlockNo == selected[i].nBlock)
                                        {
                                            // Seat letters outside A to F fall to the default case
                                            // and set no flag.
                                            switch (selected[i].strSeki)
                                            {
                                                case "A":
                                                    seatSelection.ASeki = true;
                                                    break;
                                                case "B":
                                                    seatSelection.BSeki = true;
                                                    break;
                                                case "C":
                                                    seatSelection.CSeki = true;
                                                    break;
                                                case "D":
                                                    seatSelection.DSeki = true;
                                                    break;
                                                case "E":
                                                    seatSelection.ESeki = true;
                                                    break;
                                                case "F":
                                                    seatSelection.FSeki = true;
                                                    break;
                                                default:
                                                    break;
                                            }

                                            // Stops at the first entry with this block. Entries
                                            // are created once per block, so no second match
                                            // exists.
                                            break;
                                        }
                                    }
                                }
                                else {
                                    // The car number comes from the first seat map, or stays 0 if
                                    // there is none.
                                    int selGoshaNo = 0;
                                    if (localDataStore.GetDataStore<DtaSTMap>().SeatMaps != null && localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length > 0)
                                    {
                                        selGoshaNo = localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].GoshaNo;
                                    }

                                    seatSelections.Add(new SeatSelection() { 
                                        GoshaNo = selGoshaNo,
                                        Facility = rSRuteFacility,
                                        BlockNo = selected[i].nBlock,
                                        ASeki = IsSelectedSeat(i, "A"),
                                        BSeki = IsSelectedSeat(i, "B"),
                                        CSeki = IsSelectedSeat(i, "C"),
                                        DSeki = IsSelectedSeat(i, "D"),
                                        ESeki = IsSelectedSeat(i, "E"),
                                        FSeki = IsSelectedSeat(i, "F"),
                                    });
                                }
                            }
                        }

                        // An empty list is stored as null rather than an empty array.
                        rsRuteHcTrain.SeatSelection = seatSelections.Count > 0 ? seatSelections.ToArray() : null;
                    }
                }
            }

            if(dtaPHRslt != null && dtaPHRslt.Paths != null 
                && dtaPHRslt.Paths.Count() > 0 && dtaPHRslt.Paths[0] != null 
                && dtaPHRslt.Paths[0].Sections != null)
            {
                // Looks up the section by the item's own RosenNo. StartUriDay stays unset when no
                // section matches.
                var section = dtaPHRslt.Paths[0].Sections.Where(p => p.SectionNumber == dtaItemsSec.RosenNo).FirstOrDefault();

                if(section != null)
                {
                    rsRuteHcTrain.StartUriDay = section.StartUriDay;
                }
            }
            
            // Set unconditionally from the train list data.
            rsRuteHcTrain.MuryoKbn = GetDtaTRList().MuryoKbn;

            // Without a QR ticket, JiyuHenkoKbn keeps its default.
            if (qRTicketExists)
            {
                rsRuteHcTrain.JiyuHenkoKbn = GetJiyuHenkoKbn(dtaItemsSec, sectionIndex, dtaPHRslt);
            }

            return rsRuteHcTrain;
        }

        /// <summary>
        /// Returns "1" or null. It is non-null only when ChangeAfterStartUseFlg is "1".
        /// Precondition: the stored DtaNadtil has a reservation with the chosen OfukuKbn, and its
        /// Sections has at least sectionIndex + 1 entries; otherwise this throws.
        /// </summary>
        private string GetJiyuHenkoKbn(ItemsSection item, int sectionIndex, DtaPHRslt dtaPHRslt)
        {
            if(localDataStore.GetDataStore<DtaScrStt>().ChangeAfterStartUseFlg == "1")
            {
                NADtilReservation nADtilReservation;

                // One-way and outbound trips use the reservation with OfukuKbn "1". All other trip
                // kinds use "2". Only the first matching reservation is used.
                if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ONE_WAY || 
                    localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ROUND_TRIP_OUT_BOUND)
                {
                    nADtilReservation = localDataStore.GetDataStore<DtaNadtil>().Reservations.Where(i => i.OfukuKbn == "1").FirstOrDefault();
                }
                else
                {
                    nADtilReservation = localDataStore.GetDataStore<DtaNadtil>().Reservations.Where(i => i.OfukuKbn == "2").FirstOrDefault();
                }

                // sectionIndex is the position within the chosen reservation's Sections, not a
                // route number.
                NADtilSection section = nADtilReservation.Sections[sectionIndex];

                // Finds the path section for the same journey: same from and to stations, same
                // train name, and a train number that equals the reservation's after the string is
                // converted with ToInt. A null result or a missing path leaves phRsltSection null.
                PHRsltSection? phRsltSection = dtaPHRslt?.Paths?.FirstOrDefault()?.Sections?.FirstOrDefault(x =>
                                                                                                      x.StrainFromStationId == section.JekiCd
                                                                                                      && x.StrainToStationId == section.KekiCd
                                                                                                      && x.StrainTrainName == section.Train.TrainName
                                                                                                      && BusinessCommon.Share.Functions.ToInt(x.StrainTrainNumber) == section.Train.TrainNo);


                // This check comes first, so a matching path section with the flag set returns
                // null even for a free seat or setsubi type "9".
                if (phRsltSection?.StrainDtKknJsHnkFlg == true)
                {
                    return null;
                }

                // A free seat type on the item's first facility gives "1".
                if (item != null && item.Facilities != null && item.Facilities.Count() > 0 && item.Facilities[0] != null &&
                    item.Facilities[0].SeShubetu == ITEMS_SESHUBETU_FREE)
                {
                    return "1";
                }

                // Otherwise the value depends on the reservation section's facility type.
                if (section.Facility.SetsubiSbt == "9")
                {
                    return "1";
                }
            }

            return null;
        }

        /// <summary>
        /// Includes only ex-tickets whose first facility has JoryoIttai "1". A null or empty
        /// ExTickets, or no qualifying ticket, gives an empty list, never null.
        /// </summary>
        private List<RSRuteTicket> GetRSRuteTickets(DtaItems dtaItems)
        {
            List<RSRuteTicket> rsRuteTickets = new List<RSRuteTicket>();

            if(dtaItems != null && dtaItems.ExTickets != null && dtaItems.ExTickets.Count() > 0)
            {
                foreach(var ticket in dtaItems.ExTickets)
                {
                    if(ticket.ExFacilities != null && ticket.ExFacilities.Count() > 0 &&
                        ticket.ExFacilities[0] != null && ticket.ExFacilities[0].JoryoIttai == "1")
                    {
                        // The departure and arrival station codes come from the Joshaken fields,
                        // while the guide codes come from JEkico and KEkiCd on the ticket.
                        rsRuteTickets.Add(new RSRuteTicket()
                        {
                            RosenNoB = ticket.RosenB,
                            RosenNoE = ticket.RosennE,
                            JEkiCd = ticket.JoshakenJEkiCd,
                            KEkiCd = ticket.JoshakenKEkiCd,
                            UnWB = ticket.ExFacilities[0].RyoWbSbt,
                            UKikakuCd = ticket.ExFacilities[0].RyoKikakuCd,
                            DepartGuideCd = ticket.JEkico,
                            DepartGuideDsp = ticket.ExFacilities[0].DepartGuideDsp,
                            ArriveGuideCd = ticket.KEkiCd,
                            ArriveGuideDsp = ticket.ExFacilities[0].ArriveGuideDsp,
                            YuKikan = ticket.ExFacilities[0].YuKikan ?? 0,
                            JoshaSbt = ticket.ExFacilities[0].JoshaSbt,
                            RefUnitUnchin = GetRefUnitUnchin(ticket),
                            OtokyuSyoKbn = GetExTicketsOtokyuSyoKbn(ticket),
                            KiwariWamei = ticket.ExFacilities[0].KiwariWamei,
                        });
                    }
                }
            }

            // Sorts ascending by starting route number. List.Sort is not stable, so tickets with
            // equal RosenNoB may come out in any order.
            rsRuteTickets.Sort((a, b) => a.RosenNoB - b.RosenNoB);

            return rsRuteTickets;
        }

        /// <summary>
        /// A null DiscountFareTickets gives null, while an empty array gives an empty list, so
        /// callers see two distinct results. dtaItems itself must be non-null, since it is read
        /// before any null check.
        /// </summary>
        private List<RSRuteTicket> GetRSRuteQRTickets(DtaItems dtaItems)
        {
            if (dtaItems.DiscountFareTickets is null)
                return null;

            List<RSRuteTicket> rsRuteQRTickets = new List<RSRuteTicket>();

            if (dtaItems != null && dtaItems.DiscountFareTickets != null && dtaItems.DiscountFareTickets.Count() > 0) 
            {
                foreach(var ticket in dtaItems.DiscountFareTickets)
                {
                    // Every discount ticket is included without filtering. Missing route numbers
                    // become 0, so such tickets sort to the front.
                    rsRuteQRTickets.Add(new RSRuteTicket() { 
                        RosenNoB = ticket.RosenNoB ?? 0,
                        RosenNoE = ticket.RosenNoE ?? 0,
                        JEkiCd = ticket.JEkiCd,
                        KEkiCd = ticket.KekiCd,
                        UnWB = ticket.DiscountType,
                        UKikakuCd = ticket.DiscountCode,
                        DepartGuideCd = ticket.DepartGuideCd,
                        DepartGuideDsp = ticket.DepartGuideDsp,
                        ArriveGuideCd = ticket.ArriveGuideCd,
                        ArriveGuideDsp = ticket.ArriveGuideDsp,
                        YuKikan = ticket.YuKikan ?? 0,
                        JoshaSbt = ticket.JoshaSbt,
                        RefUnitUnchin = GetQRRefUnitUnchin(ticket),
                        OtokyuSyoKbn = GetQRTicketsOtokyuSyoKbn(ticket),
                        JoshaHakkenKbn = ticket.TicketQrFlg == true ? QR_TICKET : null,
                        KiwariWamei = ticket.KiwariWamei,
                    });
                }
            }

            // Same ascending RosenNoB ordering as the other ticket lists.
            rsRuteQRTickets.Sort((a, b) => a.RosenNoB - b.RosenNoB);

            return rsRuteQRTickets;
        }

        /// <summary>
        /// Returns null for a null ExTickets and an empty list for an empty one. dtaItems must be
        /// non-null.
        /// </summary>
        private List<RSRuteExTicket> GetRSRuteExTickets(DtaItems dtaItems)
        {
            if (dtaItems.ExTickets is null)
                return null;

            List<RSRuteExTicket> rsRuteExTickets = new List<RSRuteExTicket>();
            if(dtaItems.ExTickets != null && dtaItems.ExTickets.Count() > 0)
            {
                foreach (var ticket in dtaItems.ExTickets)
                {
                    // Unlike GetRSRuteTickets, any ticket with a non-null first facility is
                    // included, whatever its JoryoIttai value.
                    if(ticket.ExFacilities != null && ticket.ExFacilities.Count() > 0 && 
                        ticket.ExFacilities[0] != null)
                    {
                        rsRuteExTickets.Add(new RSRuteExTicket() { 
                            RosenNoB = ticket.RosenB,
                            RosenNoE = ticket.RosennE,
                            HakkenKbn = GetExTicketsHakkenKbn(ticket),
                            EkTei = ticket.EkTei,
                            noriwari = GetExTicketsNoriwari(ticket),
                            NoriwariTekiyou = ticket.ExFacilities[0].Noriwari,
                            Noritugi = ticket.Noritsugi == null ? "0" : ticket.Noritsugi,
                            RyoWB = ticket.ExFacilities[0].RyoWbSbt,
                            RyoKikakuCd = ticket.ExFacilities[0].RyoKikakuCd,
                            JoryoIttai = ticket.ExFacilities[0].JoryoIttai,
                            OtokyuSyoKbn = GetExTicketsOtokyuSyoKbn(ticket),
                            RyoKiwariKbn = ticket.ExFacilities[0].RyoKiwariKbn,
                            JoryoittaiAdult = ticket.ExFacilities[0].JoryoittaiAdult,
                            JoryoittaiChild = ticket.ExFacilities[0].JoryoittaiChild,
                            GetPAdult = ticket.ExFacilities[0].GetPAdult,
                            GetPChild = ticket.ExFacilities[0].GetPChild,
                            GetPerror = ticket.ExFacilities[0].GetPError, 
                            Kiwarihyoji = ticket.ExFacilities[0].Kiwarihyoji,
                            KiwariWamei = ticket.ExFacilities[0].KiwariWamei,
                            RefUnitRyokin = GetExTicketsRefUnitRyokin(ticket),
                            AdultSokuRyo = ticket.ExFacilities[0].AdultSokuRyo,
                            ChildSokuRyo = ticket.ExFacilities[0].ChildSokuRyo,
                        });
                    }
                }
            }

            // Sorted ascending by starting route number, as in the other builders.
            rsRuteExTickets.Sort((a, b) => a.RosenNoB - b.RosenNoB);

            return rsRuteExTickets;
        }
        #endregion
        #endregion
    }
}
