/*
 * Builds the DtaValidation payload for a changed reservation and saves it into localDataStore. It
 * reads the reservation, route, search-result and screen-state objects held there.
 * ItemTransferToDtaValidationinfo_1_16_3 combines an existing reservation from dtaNadtil with a
 * route from dtaRSRute, choosing each by OperationMode, ChangeAfterStartUseFlg and RoundTripKbn.
 * ItemTransferToDtaValidationinfo_1_16_4 works from the stored reservations and payment alone.
 * Both produce one cart item whose Transport array lists tickets and sections as numbered legs,
 * and both get their single Payment from ItemTransferToDtaValidationPayinfo.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;

using System.Collections.Generic;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172
{
    public partial class QRConfirmSubscriptionPageViewModel : BusinessViewModel

    {
        /// <summary>
        /// Assembles the validation payload from an existing reservation in dtaNadtil plus a route
        /// from dtaRSRute, with amounts taken from the route search result. creditNo selects the
        /// saved card when the payment is built.
        /// </summary>
        public void ItemTransferToDtaValidationinfo_1_16_3(string reservationType, string creditNo)
        {

            DtaValidation dtaValidation = new DtaValidation();
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            DtaRSRute dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();
            DtaRSRslt dtaRSRslt = localDataStore.GetDataStore<DtaRSRslt>();
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtaOBRslt dtaOBRslt = localDataStore.GetDataStore<DtaOBRslt>();
            DtaRTRslt dtaRTRslt = localDataStore.GetDataStore<DtaRTRslt>();
            // Only entries with KiboNo 0 are considered, and each lookup below takes the first
            // match, so when several entries share an OfukuKbn the earliest one wins.
            var nadtilReservations = dtaNadtil.Reservations.Where(x => x.KiboNo == 0).ToArray();
            NADtilReservation nADtilReservation = null;
            RouteInfo routeInfo = null;
            // OperationMode "8" pairs the Go-direction reservation (OfukuKbn "1") with the
            // return-direction route (OfukuKbn "2"). If neither this nor ChangeAfterStartUseFlg
            // "1" holds, both stay null and no transports are added below.
            if (dtaScrStt.OperationMode == "8")
            {
                nADtilReservation = nadtilReservations.FirstOrDefault(x => x.OfukuKbn == "1");

                routeInfo = dtaRSRute.RouteInfos.FirstOrDefault(x => x.OfukuKbn == "2");
            }
            else if (dtaScrStt.ChangeAfterStartUseFlg == "1") {
                // After a change made once use has started, a round trip (RoundTripKbn "2") takes
                // the OfukuKbn "2" reservation, while a one-way trip leaves the reservation null.
                // Both cases take the route from the OfukuKbn "1" entry.
                if (dtaScrStt.RoundTripKbn == "2")
                {
                    nADtilReservation = nadtilReservations.FirstOrDefault(x => x.OfukuKbn == "2");
                }
                if(dtaScrStt.RoundTripKbn == "1")
                {
                    routeInfo = dtaRSRute.RouteInfos.FirstOrDefault(x => x.OfukuKbn == "1");
                }
                else if(dtaScrStt.RoundTripKbn == "2")
                {
                    routeInfo = dtaRSRute.RouteInfos.FirstOrDefault(x => x.OfukuKbn == "1");
                }
            }

            dtaValidation.OrderId = Functions.ConcatenateID(dtaNadtil);

            // TotalAmount and the cart item's Price both use the string form of TotalShiharai, so
            // the two amounts always match.
            dtaValidation.TotalAmount = new TotalAmount() { AmountLocalCurrency = dtaRSRslt.TotalRyokin.TotalShiharai.ToString() };

            // A single cart item carries the whole trip. Quantity is adults plus children, e.g. 2
            // adults and 1 child give 3.
            dtaValidation.CartItems = new CartItems[] { new CartItems
            {
                // The name is built from null sections whenever no reservation was selected, as in
                // the one-way branch.
                BasicItemData = new BasicItemData()
                {
                    Name = Functions.ConcatenateTrainNameFromDSAJS172(nADtilReservation?.Sections, routeInfo, dtaScrStt),
                    Quantity = dtaRSRute.NumOfPassengers.AdultCnt + dtaRSRute.NumOfPassengers.ChildCnt,
                    Price = new Price { AmountLocalCurrency = dtaRSRslt.TotalRyokin.TotalShiharai.ToString() }
                }
            } };

            // Discount
            var waribikiName = Functions.ConcatenateWaribikiFromDSAJS172(nADtilReservation, routeInfo, dtaScrStt);
            // A null or empty discount name leaves Discount null rather than setting an empty
            // coupon code.
            if (string.IsNullOrEmpty(waribikiName))
            {
                dtaValidation.CartItems[0].BasicItemData.Discount = null;
            }
            else { dtaValidation.CartItems[0].BasicItemData.Discount = new Discount { CouponCodeUsed = waribikiName }; }

            // Transports are appended in travel order. index is passed by ref through the helpers
            // so that Leg values continue across ticket and section entries.
            var transports = new List<Transport>();

            if (dtaScrStt.OperationMode == "8")
            {
                // Legs start at 0 with the reservation's ticket, then its sections, then the
                // route's ticket and sections. With one ticket and two sections on each side, legs
                // run 0 to 5, provided each helper advances index once per entry.
                int index = 0;


                // Fare Ticket for Go Direction
                if (nADtilReservation.Tickets != null)
                {
                    // MotoYoyakuTicketInputData uses only the first ticket. An empty Tickets array
                    // still adds a Transport, but with no fields set and index unchanged.
                    var transport = MotoYoyakuTicketInputData(nADtilReservation, ref index);
                    transports.Add(transport);
                }

                // Sections for Go Direction
                if (nADtilReservation.Sections != null)
                {
                    // An empty Sections array only writes a log line, so no section legs are added
                    // and index is not advanced.
                    if (nADtilReservation.Sections.Length != 0)
                    {
                        foreach (var nADtilSection in nADtilReservation.Sections)
                        {
                            var transport = MotoYoyaku_ryoukinkennInputData(nADtilSection, ref index);
                            transports.Add(transport);
                        }
                    }
                    else { ConsoleLog.WriteLine("1-16-3 往路_nADtilReservation.Sections.Length is 0 ! "); }
                }
                else { ConsoleLog.WriteLine("1-16-2 往路_nADtilReservation.Sections  is null ! "); }


                // Fare Ticket for Return Direction
                RSRuteTicket transportTicket = SubFunction.GetLargestDiffRosenNoTicket(routeInfo);
                // The return-direction ticket is whichever ticket GetLargestDiffRosenNoTicket
                // picks from the route, and a null result omits the ticket leg. This branch builds
                // it against dtaRTRslt.Rtrslt, whereas the change-after-start branches use
                // dtaOBRslt.Obrslt.
                if( transportTicket != null){
                    var transport = NewYoyakuTicketInputData(transportTicket, ref index,dtaRTRslt.Rtrslt);
                    transports.Add(transport);
                }

                // Sections for Return Direction
                if (routeInfo.Sections != null)
                {
                    if (routeInfo.Sections.Length != 0)
                    {
                        foreach(RSRuteSection rSRuteSection in routeInfo.Sections)
                        {
                            var transport = NewYoyaku_ryoukinkennInputData(rSRuteSection, routeInfo, ref index);
                            transports.Add(transport);
                        }
                    }
                    else { ConsoleLog.WriteLine("1-16-2 復路_routeInfo.Sections.Length is 0 ! "); }
                }
                else { ConsoleLog.WriteLine("1-16-2 復路_routeInfo.Sections is null ! "); }
            }
            else if (dtaScrStt.ChangeAfterStartUseFlg == "1")
            {       
                // For a round trip, the route legs come first and the reservation legs follow,
                // which is the reverse of the order used in OperationMode "8".
                if (dtaScrStt.RoundTripKbn == "2")
                {   
                    RSRuteTicket transportTicket = SubFunction.GetLargestDiffRosenNoTicket(routeInfo);
                    int index = 0;
                    if( transportTicket != null){
                        var transport = NewYoyakuTicketInputData(transportTicket, ref index,dtaOBRslt.Obrslt);
                        transports.Add(transport);
                    }



                    if (routeInfo.Sections != null)
                    {
                        if (routeInfo.Sections.Length != 0)
                        {
                            foreach(RSRuteSection rSRuteSection in routeInfo.Sections)
                            {
                                var transport = NewYoyaku_ryoukinkennInputData(rSRuteSection, routeInfo, ref index);
                                transports.Add(transport);
                            }
                        }
                        else { ConsoleLog.WriteLine("1-16-3 往路_routeInfo.Sections.Length is 0 ! "); }
                    }
                    else { ConsoleLog.WriteLine("1-16-2 往路_routeInfo.Sections is null ! "); }

                    // Reservation legs continue numbering from where the route legs stopped,
                    // because the same index is still in use.
                    if (nADtilReservation.Tickets != null)
                    {
                        var transport = MotoYoyakuTicketInputData(nADtilReservation, ref index);
                        transports.Add(transport);
                    }

                    if (nADtilReservation.Sections != null)
                    {
                        if (nADtilReservation.Sections.Length != 0)
                        {
                            foreach (var nADtilSection in nADtilReservation.Sections)
                            {
                                var transport = MotoYoyaku_ryoukinkennInputData(nADtilSection, ref index);
                                transports.Add(transport);
                            }
                        }
                        else { ConsoleLog.WriteLine("1-16-3 復路_nADtilReservation.Sections.Length is 0 ! "); }
                    }
                    else { ConsoleLog.WriteLine("1-16-3 復路_nADtilReservation.Sections  is null ! "); }
                }
                else if (dtaScrStt.RoundTripKbn == "1")
                {   
                    // oneway
                    int index = 0;

                    // A one-way change lists only the route's ticket and sections. The reservation
                    // was left null for this case and is not read here.
                    RSRuteTicket transportTicket = SubFunction.GetLargestDiffRosenNoTicket(routeInfo);
                    if( transportTicket != null){
                        var transport = NewYoyakuTicketInputData(transportTicket, ref index,dtaOBRslt.Obrslt);
                        transports.Add(transport);
                    }

                    if (routeInfo.Sections != null)
                    {
                        if (routeInfo.Sections.Length != 0)
                        {
                            foreach(RSRuteSection rSRuteSection in routeInfo.Sections)
                            {
                                var transport = NewYoyaku_ryoukinkennInputData(rSRuteSection, routeInfo, ref index);
                                transports.Add(transport);
                            }
                        }
                        else { ConsoleLog.WriteLine("1-16-3 片道_routeInfo.Sections.Length is 0 ! "); }
                    }
                    else { ConsoleLog.WriteLine("1-16-3 片道_routeInfo.Sections is null ! "); }
                }
            }

            // The list becomes the cart item's Transport array only after every branch has
            // finished appending.
            dtaValidation.CartItems[0].ItemSpecificData = new ItemSpecificData { Transport = transports.ToArray() };

            string totalshiharai = dtaRSRslt.TotalRyokin.TotalShiharai.ToString();
            // The payment amount is the same TotalShiharai string used for TotalAmount.
            List<Payment> payments = ItemTransferToDtaValidationPayinfo(creditNo, totalshiharai);
            dtaValidation.Payment = payments.ToArray();

            dtaValidation.AdditionalInformation = new AdditionalInformation { ReservationType = CHANGE_RESERVATION };

            // Nothing is returned; the payload is handed on only by storing it in localDataStore.
            localDataStore.SetDataStore(dtaValidation);
        }

        /// <summary>
        /// Builds the same payload shape without a route search. Amounts come from the KiboNo 0
        /// payment's TotalKin, the card is identified by that payment's CardToken, and every leg
        /// comes from the stored reservations.
        /// </summary>
        public void ItemTransferToDtaValidationinfo_1_16_4()
        {
            DtaValidation dtaValidation = new DtaValidation();
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            DtaRSRslt dtaRSRslt = localDataStore.GetDataStore<DtaRSRslt>();
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // Reservations and the payment are both filtered to KiboNo 0. The payment and the
            // first reservation are used without null checks below, so at least one match of each
            // is expected.
            var nadtilReservations = dtaNadtil.Reservations.Where(x => x.KiboNo == 0).ToArray();
            var nADtilPayment = dtaNadtil.Payments.FirstOrDefault(x => x.KiboNo == 0);
            dtaValidation.OrderId = Functions.ConcatenateID(dtaNadtil);

            dtaValidation.TotalAmount = new TotalAmount() { AmountLocalCurrency = nADtilPayment.TotalKin.ToString() };

            dtaValidation.CartItems = new CartItems[] { new CartItems
            {
                // The passenger count comes only from the first KiboNo 0 reservation, e.g. 1 adult
                // and 2 children give 3.
                BasicItemData = new BasicItemData()
                {
                    Name = Functions.ConcatenateTrainNameFromDSAJS172(nadtilReservations),
                    Quantity = nadtilReservations.FirstOrDefault().NumOfPassengers.AdultCnt + nadtilReservations.FirstOrDefault().NumOfPassengers.ChildCnt,
                    Price = new Price { AmountLocalCurrency = nADtilPayment.TotalKin.ToString() }
                }
            } };

            // Discount
            var waribikiName = Functions.ConcatenateWaribikiFromDSAJS172(nadtilReservations);
            if (string.IsNullOrEmpty(waribikiName))
            {
                dtaValidation.CartItems[0].BasicItemData.Discount = null;
            }
            else dtaValidation.CartItems[0].BasicItemData.Discount = new Discount { CouponCodeUsed = waribikiName };

            var transports = new List<Transport>();

            int index = 0;
            // Reservations are ordered by OfukuKbn read as an integer, so "1" legs precede "2"
            // legs. index keeps counting across reservations, e.g. two reservations each with a
            // ticket and two sections give legs 0 to 5.
            foreach (var nADtilReservation in nadtilReservations.OrderBy(x => Functions.ToInt(x.OfukuKbn)))
            {
                // Fare Ticket
                if (nADtilReservation.Tickets != null && nADtilReservation.Tickets.Length != 0)
                {
                    // Only the first ticket is used. A ticket leg carries just a start time and
                    // the two station names, with SelectSeat false and no class, location types or
                    // extras.
                    var nadtilTicket = nADtilReservation.Tickets.First();
                    transports.Add(new Transport { Duration = new Duration { StartTime = Functions.SetDateTime(nadtilTicket) },
                        Leg = index++,
                        StartPoint = new StartPoint { LocationName = new LocationName{ SpecificLocationName = Functions.CutParentheses(nadtilTicket.DepartEki) } },
                        EndPoint = new EndPoint { LocationName = new LocationName { SpecificLocationName = Functions.CutParentheses(nadtilTicket.ArrivalEki) } },
                        SelectSeat = false }
                    );
                }

                // Sections
                if (nADtilReservation.Sections != null)
                {
                    if (nADtilReservation.Sections.Length != 0)
                    {
                        foreach (var nADtilSection in nADtilReservation.Sections)
                        {
                            // Each section leg gets start and end times from ConvertToUnixEpoc and
                            // station codes as location types. Its class is built from the
                            // section, dtaRSRslt, the reservation's OfukuKbn and the screen state,
                            // and seat selection is decided from the facility's SetsubiSbt.
                            transports.Add(new Transport
                            {
                                Duration = new Duration { StartTime = Functions.ConvertToUnixEpoc(nADtilSection.DateTimeOfUse), EndTime = Functions.ConvertToUnixEpoc(nADtilSection.DateTimeOfArrival) },
                                Leg = index++,
                                StartPoint = new StartPoint { LocationName = new LocationName { SpecificLocationName = Functions.CutParentheses(nADtilSection.DepartEki), SpecificLocationType = nADtilSection.JekiCd } },
                                EndPoint = new EndPoint { LocationName = new LocationName { SpecificLocationName = Functions.CutParentheses(nADtilSection.ArrivalEki), SpecificLocationType = nADtilSection.KekiCd } },
                                Class = Functions.ConcatenateClass(nADtilSection, dtaRSRslt, nADtilReservation.OfukuKbn, dtaScrStt),
                                SelectSeat = Functions.CheckSelectSeat(nADtilSection.Facility.SetsubiSbt),
                                OtherExtras = nADtilSection.Facility.KosituFutai
                            });
                        }
                    }
                    else { ConsoleLog.WriteLine("1-16-4 nADtilReservation.Sections.Length is 0 ! "); }
                }
                else { ConsoleLog.WriteLine("1-16-4 nADtilReservation.Sections  is null ! "); }
            }

            dtaValidation.CartItems[0].ItemSpecificData = new ItemSpecificData { Transport = transports.ToArray() };

            string totalshiharai = nADtilPayment.TotalKin.ToString();
            // CardToken is what gets matched against CardCnt in
            // ItemTransferToDtaValidationPayinfo, whereas 1_16_3 passes creditNo.
            List<Payment> payments = ItemTransferToDtaValidationPayinfo(nADtilPayment.CardToken, totalshiharai);
            dtaValidation.Payment = payments.ToArray();

            dtaValidation.AdditionalInformation = new AdditionalInformation { ReservationType = CHANGE_RESERVATION };

            localDataStore.SetDataStore(dtaValidation);
        }

        /// <summary>
        /// Returns a one-element list for the saved card whose CardCnt equals creditNumber. When no
        /// card matches, every card field is null except ExpirationYear, which becomes "20" because
        /// string concatenation treats null as empty.
        /// </summary>
        public List<Payment> ItemTransferToDtaValidationPayinfo(string creditNumber, string totalshiharai)
        {
            DtuCredit dtuCredit = localDataStore.GetDataStore<DtuCredit>();
            CreditCard creditCard = dtuCredit.CreditCards.FirstOrDefault(x => x.CardCnt == creditNumber);

            List<Payment> payments = new List<Payment>();

            Payment payment = new Payment();
            // The month is padded to two digits and the year prefixed with "20", e.g. YukokigenMM
            // 3 and YukokigenYY 27 give "03" and "2027". Bin and LastFourDigits both come from
            // Functions helpers applied to the same CardCnt value.
            payment.CreditCard = new CreditCardInformation
            {
                Bin = Functions.FirstSixDigits(creditCard?.CardCnt),
                LastFourDigits = Functions.LastFourDigits(creditCard?.CardCnt),
                ExpirationMonth = creditCard?.YukokigenMM.ToString("D2"),
                ExpirationYear = "20" + creditCard?.YukokigenYY.ToString(),
                CardBank = creditCard?.CardBrand
            };

            payment.Amount = new Amount { AmountLocalCurrency = totalshiharai };
            // UsedSavedData is set to true on the payment this method builds.
            payment.SavedData = new SavedData { UsedSavedData = true };

            payments.Add(payment);

            return payments;
        }

        /// <summary>
        /// Turns the reservation's first ticket into a ticket leg and advances index by one. If
        /// Tickets is null or its first element is null, the Transport returns with every property
        /// unset and index unchanged.
        /// </summary>
        private Transport MotoYoyakuTicketInputData(NADtilReservation nADtilReservation, ref int index)
        {
            Transport transport = new Transport();

            if (nADtilReservation.Tickets?.FirstOrDefault() != null)
            {
                var nadtilTicket = nADtilReservation.Tickets.First();
                transport.Duration = new Duration { StartTime = Functions.SetDateTime(nadtilTicket) };
                transport.Leg = index++;
                transport.StartPoint = new StartPoint();
                transport.StartPoint.LocationName = new LocationName();
                // Station names pass through Functions.CutParentheses and location types stay
                // null, the same shape as the ticket legs built in 1_16_4.
                transport.StartPoint.LocationName.SpecificLocationName = Functions.CutParentheses(nADtilReservation.Tickets.FirstOrDefault().DepartEki);
                transport.StartPoint.LocationName.SpecificLocationType = null;
                transport.EndPoint = new EndPoint();
                transport.EndPoint.LocationName = new LocationName();
                transport.EndPoint.LocationName.SpecificLocationName = Functions.CutParentheses(nADtilReservation.Tickets.FirstOrDefault().ArrivalEki);
                transport.EndPoint.LocationName.SpecificLocationType = null;
                transport.Class = null;
                transport.SelectSeat = false;
                transport.OtherExtras = null;
            }

            return transport;
        }

    }
}
