/*
 * Builds a DtaValidation payload from data already held in localDataStore and writes it back to
 * the same store, in two variants that share one shape. SetDtaValidation_1_15_4 reads the
 * DtaNadtil reservations and payments whose KiboNo is 0, emits one Transport per section, adds a
 * points payment when points are used, and tags the result CHANGE_RESERVATION.
 * SetDtaValidation_1_15_5 reads the first route, facility and fare-section entries, emits a single
 * Transport, takes the card from the checked entry of EntScreenData.PaymentWayList, and tags the
 * result NEW_RESERVATION. Both expect the stores they read to be filled before they run.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using System.Collections.Generic;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    public partial class ConfirmSubscriptionPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// Assembles the CHANGE_RESERVATION payload: the order id, totals, cart name, coupon and
        /// transports come from DtaNadtil, and the card details come from DtuCredit.
        /// </summary>
        private void SetDtaValidation_1_15_4()
        {
            var dataToSend = new DtaValidation();
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            var dtaRsRslt = localDataStore.GetDataStore<DtaRSRslt>();
            var dtuPoints = localDataStore.GetDataStore<DtuPoints>();
            var dtuCredit = localDataStore.GetDataStore<DtuCredit>();
            // Only entries with KiboNo 0 are used; this array feeds the cart name, quantity,
            // coupon and every transport below.
            var nadtilReservations = dtaNadtil.Reservations.Where(x => x.KiboNo == 0).ToArray();
            // Its TotalKin is reused as the total amount, the cart price and the card amount, so
            // these three match.
            var nadtilPayment = dtaNadtil.Payments.FirstOrDefault(x => x.KiboNo == 0);
            var operationMode = localDataStore.GetDataStore<DtaScrStt>().OperationMode;

            dataToSend.OrderId = Functions.ConcatenateID(dtaNadtil);
            dataToSend.TotalAmount = new TotalAmount { AmountLocalCurrency = nadtilPayment.TotalKin.ToString() };

            // Only a RiyoPointTotal above zero adds the DtuPoints total to the account owner;
            // otherwise AccountOwner stays unset. The same test later adds the points payment.
            if (nadtilPayment.RiyoPointTotal > 0)
            {
                dataToSend.AccountOwner = new AccountOwner { LoyaltyProgramsInAccount = new LoyaltyProgramsInAccount[] { new LoyaltyProgramsInAccount { ProgramPoints = dtuPoints.TotalPoints } } };
            }

            dataToSend.CartItems = new CartItems[]
            {
                    new CartItems
                    {
                        // Quantity counts only the first filtered reservation, even when several
                        // are present. For example, 2 adults and 1 child give 3.
                        BasicItemData = new BasicItemData
                        {
                            Name = Functions.ConcatenateTrainNameFromDSAJS112(nadtilReservations),
                            Quantity = nadtilReservations.FirstOrDefault().NumOfPassengers.AdultCnt + nadtilReservations.FirstOrDefault().NumOfPassengers.ChildCnt,
                            Price = new Price { AmountLocalCurrency = nadtilPayment.TotalKin.ToString() }
                        }
                    }
            };

            // A null or empty coupon string leaves Discount null instead of an object with an
            // empty code.
            var couponCodeUsed = Functions.ConcatenateWaribikiFromDSAJS112(nadtilReservations);
            if (string.IsNullOrEmpty(couponCodeUsed))
            {
                dataToSend.CartItems[0].BasicItemData.Discount = null;
            }
            else
            {
                dataToSend.CartItems[0].BasicItemData.Discount = new Discount
                {
                    CouponCodeUsed = couponCodeUsed
                };
            }

            // leg is shared across both loops, so sections are numbered consecutively across
            // reservations, which are sorted by OfukuKbn read as an integer. For example, a first
            // reservation with two sections and a second with one give legs 0, 1 and 2.
            var transportList = new List<Transport>();
            int leg = 0;
            foreach (var reservation in nadtilReservations.OrderBy(x => Functions.ToInt(x.OfukuKbn)))
            {
                foreach (var section in reservation.Sections)
                {
                    // Station names pass through CutParentheses, while the codes JekiCd and KekiCd
                    // go in as location types. Class also depends on dtaRsRslt, the reservation's
                    // OfukuKbn and the screen's operationMode.
                    transportList.Add(new Transport
                    {
                        Duration = new Duration
                        {
                            StartTime = Functions.ConvertToUnixEpoc(section.DateTimeOfUse),
                            EndTime = Functions.ConvertToUnixEpoc(section.DateTimeOfArrival),
                        },
                        Leg = leg++,
                        StartPoint = new StartPoint
                        {
                            LocationName = new LocationName
                            {
                                SpecificLocationName = Functions.CutParentheses(section.DepartEki),
                                SpecificLocationType = section.JekiCd
                            }
                        },
                        EndPoint = new EndPoint
                        {
                            LocationName = new LocationName
                            {
                                SpecificLocationName = Functions.CutParentheses(section.ArrivalEki),
                                SpecificLocationType = section.KekiCd
                            }
                        },
                        Class = Functions.ConcatenateClass(section, dtaRsRslt, reservation.OfukuKbn, operationMode),
                        SelectSeat = Functions.CheckSelectSeat(section.Facility.SetsubiSbt),
                        OtherExtras = section.Facility.KosituFutai
                    });
                }
            }
            dataToSend.CartItems[0].ItemSpecificData = new ItemSpecificData
            {
                Transport = transportList.ToArray()
            };

            // The card is found by comparing CardCnt with the payment's CardToken. When nothing
            // matches, the null-conditional operators give null to each card field that reads the
            // card directly.
            var creditCardSelected = dtuCredit.CreditCards.FirstOrDefault(x => x.CardCnt == nadtilPayment.CardToken);
            var paymentList = new List<Payment>();
            // ExpirationMonth is padded to two digits, so 3 becomes "03". ExpirationYear puts "20"
            // in front of YukokigenYY by string concatenation, not arithmetic.
            var paymentItem = new Payment
            {
                CreditCard = new CreditCardInformation
                {
                    Bin = Functions.FirstSixDigits(creditCardSelected?.CardCnt),
                    LastFourDigits = Functions.LastFourDigits(creditCardSelected?.CardCnt),
                    ExpirationMonth = creditCardSelected?.YukokigenMM.ToString("D2"),
                    ExpirationYear = "20" + creditCardSelected?.YukokigenYY,
                    CardBank = creditCardSelected?.CardBrand
                },
                Amount = new Amount { AmountLocalCurrency = nadtilPayment.TotalKin.ToString() },
                SavedData = new SavedData { UsedSavedData = true }
            };
            paymentList.Add(paymentItem);

            // A second Payment holding only the points count follows the card payment, so Payment
            // has one entry without points and two with them.
            if (nadtilPayment.RiyoPointTotal > 0)
            {
                paymentItem = new Payment
                {
                    LoyaltyPoints = new LoyaltyPoints
                    {
                        LoyaltyPointsCount = nadtilPayment.RiyoPointTotal
                    }
                };
                paymentList.Add(paymentItem);
            }

            dataToSend.Payment = paymentList.ToArray();
            dataToSend.AdditionalInformation = new AdditionalInformation { ReservationType = CHANGE_RESERVATION };

            localDataStore.SetDataStore<DtaValidation>(dataToSend);
        }

        /// <summary>
        /// Assembles the NEW_RESERVATION payload from one suggested route. Only element 0 of
        /// RosenInfoArray, StrainInfoArray and RyokinKukanArray is read; any later entries are
        /// ignored.
        /// </summary>
        private void SetDtaValidation_1_15_5()
        {
            var dataToSend = new DtaValidation();
            var dtaSokiRsInfo = localDataStore.GetDataStore<DtaSokiRsInfo>();
            var sokiSuggestResult = localDataStore.GetDataStore<DtaSokiRsRst>();
            var dtuCredit = localDataStore.GetDataStore<DtuCredit>();

            var kotei = sokiSuggestResult.KoteiTaniInfo;
            var rosen = kotei.SectionInfo.RosenInfoArray[0];
            var setsubi = kotei.SectionInfo.StrainInfoArray[0];
            var kukan = dtaSokiRsInfo.RyokinKukanArray[0];

            // date is the unpadded year followed by a two-digit month and day. Each time is a
            // two-digit hour and minute, so hour 9 and minute 5 give "0905".
            var date = $"{rosen.JoshaYy}{rosen.JoshaMm:D2}{rosen.JoshaDd:D2}";
            var departTime = $"{rosen.DeparttHh:D2}{rosen.DeparttMm:D2}";
            var arrivalTime = $"{rosen.ArrivaltHh:D2}{rosen.ArrivaltMm:D2}";
            var leg = 0;
            // The order id is built from the date string, PnrRef and YoyakujyunNo through the
            // three-argument ConcatenateID, not the DtaNadtil overload used for changes.
            dataToSend.OrderId = Functions.ConcatenateID(date, sokiSuggestResult.YoyakuKanrenInfo.PnrRef, sokiSuggestResult.YoyakuKanrenInfo.YoyakujyunNo.ToString());

            dataToSend.TotalAmount = new TotalAmount
            {
                AmountLocalCurrency = kotei.Total.ToString()
            };

            dataToSend.CartItems = new CartItems[]
            {
                new CartItems
                {
                    // Discount is set only when the facility entry's WbName is non-empty, which
                    // matches the coupon rule of the change payload.
                    BasicItemData = new BasicItemData
                    {
                        Name = rosen.RosenTrainName,
                        Quantity = kotei.AdultCnt + kotei.ChildCnt,
                        Price = new Price { AmountLocalCurrency = kotei.Total.ToString() },
                        Discount = !string.IsNullOrEmpty(setsubi.WbName) ? new Discount { CouponCodeUsed = setsubi.WbName } : null
                    },
                    ItemSpecificData = new ItemSpecificData
                    {
                        Transport = new Transport[]
                        {
                            new Transport
                            {
                                // StartTime converts the joined date and departure time. EndTime
                                // is left to CheckDateTime, which receives the date, departure and
                                // arrival separately.
                                Duration = new Duration
                                {
                                    StartTime = Functions.ConvertToUnixEpoc(date + departTime),
                                    EndTime = Functions.CheckDateTime(date, departTime, arrivalTime)
                                },
                                Leg = leg,
                                StartPoint = new StartPoint
                                {
                                    LocationName = new LocationName
                                    {
                                        SpecificLocationName = Functions.CutParentheses(rosen.DepartEki),
                                        SpecificLocationType = kukan.JekiCd
                                    }
                                },
                                EndPoint = new EndPoint
                                {
                                    LocationName = new LocationName
                                    {
                                        SpecificLocationName = Functions.CutParentheses(rosen.ArrivalEki),
                                        SpecificLocationType = kukan.KekiCd
                                    }
                                },
                                Class = Functions.GetSetsubiSbtName(setsubi.SetsubiSbt),
                                SelectSeat = true,
                                OtherExtras = setsubi.KosituFutai
                            }
                        }
                    }
                }
            };

            // The card number comes from the first checked entry of PaymentWayList. If the list is
            // null or nothing is checked, paymentSelection is null, and the lookup below searches
            // for a card whose CardCnt equals null.
            var paymentSelection = EntScreenData.PaymentWayList?.FirstOrDefault(x => x.IsChecked)?.CreditNo;
            var creditCardSelected = dtuCredit.CreditCards.FirstOrDefault(x => x.CardCnt == paymentSelection);
            dataToSend.Payment = new Payment[]
            {
                    new Payment
                    {
                        CreditCard = new CreditCardInformation
                        {
                            Bin = Functions.FirstSixDigits(creditCardSelected?.CardCnt),
                            LastFourDigits = Functions.LastFourDigits(creditCardSelected?.CardCnt),
                            ExpirationMonth = creditCardSelected?.YukokigenMM.ToString("D2"),
                            ExpirationYear = "20" + creditCardSelected?.YukokigenYY,
                            CardBank = creditCardSelected?.CardBrand
                        },
                        Amount = new Amount { AmountLocalCurrency = kotei.Total.ToString() },
                        SavedData = new SavedData { UsedSavedData = true }
                    }
            };

            // Unlike the change payload, this one adds no points payment and no AccountOwner.
            // Storing it replaces any DtaValidation set earlier.
            dataToSend.AdditionalInformation = new AdditionalInformation { ReservationType = NEW_RESERVATION };
            localDataStore.SetDataStore<DtaValidation>(dataToSend);
        }
    }
}
