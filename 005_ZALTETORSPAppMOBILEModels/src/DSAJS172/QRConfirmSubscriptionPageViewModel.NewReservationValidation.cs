/*
 * Builds a DtaValidation payload from reservation records held in localDataStore and saves it back
 * with SetDataStore. Two variants exist: 1-16-1 combines route, result, seat and detail records
 * and chooses the order ID from a screen-state check, while 1-16-2 uses only the DtaNadtil record,
 * narrowed to the entries whose KiboNo matches its own. Both build one cart item priced at the
 * total fare and attach a discount only when discount text exists. Both add transport legs sorted
 * by OfukuKbn with a running leg counter and build payment through
 * ItemTransferToDtaValidationPayinfo. The source records must already be in the store before
 * either method is called.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.Collections.Generic;
using System.Linq;

using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.Log;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172
{
    public partial class QRConfirmSubscriptionPageViewModel : BusinessViewModel
    {
        #region DSAJS172 指定席等変更予約完了情報番号連携しない 1-16-1

        /// <summary>
        /// reservationType is copied unchanged into AdditionalInformation, and creditNo is passed
        /// only to the payment helper together with the total fare.
        /// </summary>
        public void ItemTransferToDtaValidationinfo_1_16_1(string reservationType,string creditNo)
        {
            DtaValidation dtaValidation = new DtaValidation();
            // None of these records is null-checked, so dtaRSRute and dtaRSRslt must be stored
            // before the call; their members are dereferenced below.
            DtaRLInfo dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();
            DtaRSRute dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();
            DtaRSRslt dtaRSRslt = localDataStore.GetDataStore<DtaRSRslt>();
            DtaRCSeat dtaRCSeat = localDataStore.GetDataStore<DtaRCSeat>();
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // When CheckJoshahenko is true for the stored screen state, the order ID comes from
            // the detail record alone; otherwise it is built from the reservation-list and route
            // records.
            if (Functions.CheckJoshahenko(localDataStore.GetDataStore<DtaScrStt>()))
            {
                // orderId 3
                dtaValidation.OrderId = Functions.ConcatenateID(dtaNadtil);
            }
            else
            {
                // orderId 1
                dtaValidation.OrderId = Functions.ConcatenateID(dtaRLInfo, dtaRSRute);
            }

            // totalamount 2
            dtaValidation.TotalAmount = new TotalAmount
            {
                AmountLocalCurrency = dtaRSRslt.TotalRyokin.TotalShiharai.ToString(),
            };

            // cartItem
            dtaValidation.CartItems = new CartItems[]
            {
                new ()
                {
                    // Quantity counts adults and children together, so 2 adults and 1 child give
                    // 3. The item price repeats the same TotalShiharai value used for TotalAmount.
                    BasicItemData = new ()
                    {
                        Name = Functions.ConcatenateTrainNameFromDSAJS172(dtaRSRute),
                        Price = new()
                        {
                            AmountLocalCurrency = dtaRSRslt.TotalRyokin.TotalShiharai.ToString()
                        },
                        Quantity = dtaRSRute.NumOfPassengers.AdultCnt + dtaRSRute.NumOfPassengers.ChildCnt
                    }
                }
            };

            // discount 6
            string waribikiMei = Functions.ConcatenateWaribikiFromDSAJS172(dtaRSRute);

            // An empty or null discount string leaves Discount null, so the payload carries no
            // coupon at all rather than an empty one.
            if (string.IsNullOrEmpty(waribikiMei))
            {
                dtaValidation.CartItems[0].BasicItemData.Discount = null;
            }
            else
            {
                dtaValidation.CartItems[0].BasicItemData.Discount = new Discount
                {
                    CouponCodeUsed = waribikiMei
                };
            }

            //transport
            var rosenList = new List<Transport>();
            // One counter is shared by every transport in every route. With post-increment the
            // first leg is 0, so a route that yields a summary leg plus two sections uses 0, 1 and
            // 2, and the next route continues at 3.
            int leg = 0;
            // Routes are ordered by the numeric value of OfukuKbn, so the leg numbers follow that
            // order and not the stored order of the routes.
            foreach (var routeInfo in dtaRSRute.RouteInfos.OrderBy(x => Functions.ToInt(x.OfukuKbn)))
            {
                // A summary leg is added only when this helper returns a route entry; a null
                // result skips it, and section legs can still follow.
                var rosenWithLargestDiffNoTicket = SubFunction.GetLargestDiffRosenNoTicket(routeInfo);
                if (rosenWithLargestDiffNoTicket != null)
                {
                    var transport = new Transport();
                    // Only Paths[0] is read, so the returned result must contain at least one
                    // path. This leg gets a start time but no end time.
                    var dtaPHRslt = SetDateTime(routeInfo);
                    transport.Duration = new Duration()
                    {
                        StartTime = Functions.ConvertToUnixEpocYYMMDD(dtaPHRslt.Paths[0].DateTimeOfUse),
                    };
                    // The summary leg's station names come from the guide display texts. Its
                    // location types, class and extras are left null and seat selection is false.
                    transport.Leg = leg++;
                    transport.StartPoint = new StartPoint();
                    transport.StartPoint.LocationName = new LocationName();
                    transport.StartPoint.LocationName.SpecificLocationName = rosenWithLargestDiffNoTicket.DepartGuideDsp;
                    transport.StartPoint.LocationName.SpecificLocationType = null;
                    transport.EndPoint = new EndPoint();
                    transport.EndPoint.LocationName = new LocationName();
                    transport.EndPoint.LocationName.SpecificLocationName = rosenWithLargestDiffNoTicket.ArriveGuideDsp;
                    transport.EndPoint.LocationName.SpecificLocationType = null;
                    transport.Class = null;
                    transport.SelectSeat = false;
                    transport.OtherExtras = null;
                    rosenList.Add(transport);
                }

                // Section legs are added only when ExTickets is non-null; if it is null, the
                // sections are skipped without any log line.
                if (routeInfo.ExTickets != null)
                {
                    if (routeInfo.Sections != null)
                    {
                        if (routeInfo.Sections.Length != 0)
                        {
                            foreach (var section in routeInfo.Sections)
                            {
                                // The facility result supplies both the seat-selection flag and
                                // the private-room extras for this section's leg.
                                var rSRuteFacility = Functions.CheckSeatSelectionOrSeatRequest(section.HcTrain);

                                // The start time is built by appending "00" to the departure date
                                // and time strings before the epoch conversion. The end time comes
                                // from CheckDateTime on the whole section, and the station codes
                                // fill the location types.
                                rosenList.Add(new Transport()
                                {
                                    Duration = new Duration()
                                    {
                                        StartTime = Functions.ConvertToUnixEpoc(section.DepartYYMMDD + section.DepartTHHMM + "00"),
                                        EndTime = Functions.CheckDateTime(section),
                                    },
                                    Leg = leg++,
                                    StartPoint = new StartPoint()
                                    {
                                        LocationName = new LocationName()
                                        {
                                            SpecificLocationName = section.FromStationName,
                                            SpecificLocationType = section.JEkiCd
                                        }
                                    },
                                    EndPoint = new EndPoint()
                                    {
                                        LocationName = new LocationName()
                                        {
                                            SpecificLocationName = section.ToStationName,
                                            SpecificLocationType = section.KEkiCd
                                        },
                                    },
                                    Class = Functions.ConcatenateClass(section, dtaRCSeat, dtaRSRslt, routeInfo.OfukuKbn),
                                    SelectSeat = Functions.CheckSelectSeat(rSRuteFacility.SetsubiSbt),
                                    OtherExtras = rSRuteFacility.KosituFutai
                                });
                            }
                        }
                        else
                        {
                            // An empty section array adds no legs and is only logged; the summary
                            // leg from above, if any, is kept.
                            ConsoleLog.WriteLine("1-16-1 routeInfo.Sections.Length  is 0 ! ");
                        }
                    }
                    else
                    {
                        // A null section array is treated the same way and is only logged.
                        ConsoleLog.WriteLine("1-16-1 Sections is Null ! ");
                    }
                }
            }

            // If no route produced a leg, Transport is an empty array rather than null.
            dtaValidation.CartItems[0].ItemSpecificData = new ItemSpecificData()
            {
                Transport = rosenList.ToArray(),
            };

            //payment new payInfo[]

            string amount = dtaRSRslt.TotalRyokin.TotalShiharai.ToString();

            // The amount passed is the same TotalShiharai text used for the cart price and the
            // total.
            var payList = ItemTransferToDtaValidationPayinfo(creditNo,amount);

            dtaValidation.Payment = payList.ToArray();

            //AdditionalInformation
            dtaValidation.AdditionalInformation = new AdditionalInformation()
            {
                ReservationType = reservationType,
            };

            // The finished payload is stored under DtaValidation for later steps to read.
            localDataStore.SetDataStore<DtaValidation>(dtaValidation);
        }

        #endregion


        #region DSAJS172 指定席等変更予約完了情報番号連携しない 1-16-2

        /// <summary>
        /// Works from DtaNadtil alone. The reservation type is always the NEW_RESERVATION constant
        /// rather than a parameter.
        /// </summary>
        public void ItemTransferToDtaValidationinfo_1_16_2(string creditNo)
        {
            DtaValidation dtaValidation = new DtaValidation();
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            // Only reservations and a payment whose KiboNo equals the record's own KiboNo are
            // used. The payment is dereferenced below without a check, so a matching payment must
            // exist.
            var selectedReservations = dtaNadtil.Reservations.Where(x => x.KiboNo == dtaNadtil.KiboNo).ToArray();
            var selectedPayment = dtaNadtil.Payments.FirstOrDefault(x => x.KiboNo == dtaNadtil.KiboNo);

            // UkeNo1 is used directly as the order ID, with no concatenation as in 1-16-1.
            dtaValidation.OrderId = dtaNadtil.UkeNo1;

            dtaValidation.TotalAmount = new TotalAmount
            {
                AmountLocalCurrency = selectedPayment.TotalKin.ToString(),
            };

            dtaValidation.CartItems = new CartItems[]
            {
                new ()
                {
                    // Quantity is read from the first selected reservation only, so at least one
                    // reservation must match KiboNo or FirstOrDefault returns null and the read
                    // throws.
                    BasicItemData = new ()
                    {
                        Name = Functions.ConcatenateTrainNameFromDSAJS172(selectedReservations),
                        Price = new()
                        {
                            AmountLocalCurrency = selectedPayment.TotalKin.ToString()
                        },
                        Quantity = selectedReservations.FirstOrDefault().NumOfPassengers.AdultCnt + selectedReservations.FirstOrDefault().NumOfPassengers.ChildCnt
                    }
                }
            };

            // discount 6
            string waribikiMei = Functions.ConcatenateWaribikiFromDSAJS172(selectedReservations);

            // As in 1-16-1, Discount stays null when the discount text is empty.
            if (string.IsNullOrEmpty(waribikiMei))
            {
                dtaValidation.CartItems[0].BasicItemData.Discount = null;
            }
            else
            {
                dtaValidation.CartItems[0].BasicItemData.Discount = new Discount
                {
                    CouponCodeUsed = waribikiMei
                };
            }

            var rosenList = new List<Transport>();
            // The leg counter starts at 0 and runs across all reservations in order.
            int leg = 0;

            // Reservations are ordered by the numeric value of OfukuKbn, so the leg order follows
            // that value.
            foreach (var nADtilReservation in selectedReservations.OrderBy(x => Functions.ToInt(x.OfukuKbn)))
            {
                if (nADtilReservation.Tickets != null)
                {
                    if (nADtilReservation.Tickets.Length != 0)
                    {
                        // Only the first ticket of a reservation becomes a leg; any further
                        // tickets are ignored. This leg has no end time, location types or class.
                        var nADtilTicket = nADtilReservation.Tickets.First();
                        rosenList.Add(new Transport()
                        {
                            Duration = new Duration
                            {
                                StartTime = Functions.SetDateTime(nADtilTicket),
                            },
                            Leg = leg++,
                            StartPoint = new StartPoint
                            {
                                LocationName = new LocationName()
                                {
                                    SpecificLocationName = Functions.CutParentheses(nADtilTicket.DepartEki),
                                }
                            },
                            EndPoint = new EndPoint
                            {
                                LocationName = new LocationName()
                                {
                                    SpecificLocationName = Functions.CutParentheses(nADtilTicket.ArrivalEki),
                                }
                            },
                            SelectSeat = false
                        });
                    }
                    else
                    {
                        // An empty ticket array adds no ticket leg; a null one is skipped without
                        // a log.
                        ConsoleLog.WriteLine("1-16-2 nADtilReservation.Tickets.Length is 0 ! ");
                    }
                }
                // Unlike 1-16-1, sections are processed whether or not tickets exist.
                if (nADtilReservation.Sections != null)
                {
                    if (nADtilReservation.Sections.Length != 0)
                    {
                        foreach (var section in nADtilReservation.Sections)
                        {
                            // Both times come from the section's own date-time fields, and
                            // CutParentheses is applied to the station names. section.Facility is
                            // dereferenced, so every section must carry facility data.
                            rosenList.Add(new Transport
                            {
                                Duration = new Duration
                                {
                                    StartTime = Functions.ConvertToUnixEpoc(section.DateTimeOfUse),
                                    EndTime = Functions.ConvertToUnixEpoc(section.DateTimeOfArrival)
                                },
                                Leg = leg++,
                                StartPoint = new StartPoint
                                {
                                    LocationName = new LocationName()
                                    {
                                        SpecificLocationName = Functions.CutParentheses(section.DepartEki),
                                        SpecificLocationType = section.JekiCd
                                    },
                                },
                                EndPoint = new EndPoint
                                {
                                    LocationName = new LocationName()
                                    {
                                        SpecificLocationName = Functions.CutParentheses(section.ArrivalEki),
                                        SpecificLocationType = section.KekiCd
                                    }
                                },
                                Class = Functions.ConcatenateClass(section),
                                SelectSeat = Functions.CheckSelectSeat(section.Facility.SetsubiSbt),
                                OtherExtras = section.Facility.KosituFutai
                            });
                        }
                    }
                    else
                    {
                        // An empty section array adds no legs and is only logged.
                        ConsoleLog.WriteLine("1-16-2 nADtilReservation.Sections.Length is 0 ! ");
                    }
                }
                else
                {
                    // A null section array is only logged; any ticket leg added above is kept.
                    ConsoleLog.WriteLine("1-16-2 nADtilReservation.Sections  is null ! ");
                }
            }
            // With no tickets or sections in any reservation, Transport becomes an empty array.
            dtaValidation.CartItems[0].ItemSpecificData = new ItemSpecificData()
            {
                Transport = rosenList.ToArray()
            };

            // The payment amount is the matched payment's TotalKin, the same value used for the
            // total and the item price.
            string amount = selectedPayment.TotalKin.ToString();

            var payList = ItemTransferToDtaValidationPayinfo(creditNo,amount);

            dtaValidation.Payment = payList.ToArray();

            // The fixed NEW_RESERVATION value marks every payload built here.
            dtaValidation.AdditionalInformation = new AdditionalInformation()
            {
                ReservationType = NEW_RESERVATION,
            };

            // The payload is stored as DtaValidation, the same slot 1-16-1 writes to.
            localDataStore.SetDataStore<DtaValidation>(dtaValidation);
        }

        #endregion
    }
}
