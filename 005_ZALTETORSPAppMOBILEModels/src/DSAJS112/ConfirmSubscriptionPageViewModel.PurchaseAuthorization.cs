/*
 * Builds the purchase authorization request object DtaValidation for two cases, a new reservation
 * and a reservation change, by reading data already placed in localDataStore and mapping it back
 * into the request shape. Both methods follow the same path. They fetch the source objects, set
 * the order id and total, and build one cart item with a name, passenger count, price and optional
 * discount. They then list every travel section as a numbered transport leg, attach the card
 * chosen on screen, tag the reservation type and hand the result to localDataStore. The change
 * case also merges sections from two sources and can add loyalty point data. The source objects
 * must be in the store before either method runs.
 */
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using Newtonsoft.Json;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// 予約確定画面モデル
    /// </summary>
    public partial class ConfirmSubscriptionPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// DTA[DTA-1-15-2]を設定
        /// DTA-1-15-2：アプリ用購入オーソリ電文（新規予約）
        /// </summary>
        private void SetDtaValidation_1_15_2()
        {
            // Mapping for a new reservation: every value comes from the DtaNadtil booking data
            // except the card details, which come from DtuCredit.
            DtaValidation dtaValidation = new DtaValidation();

            // 各DTAを取得
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            DtuCredit dtuCredit = localDataStore.GetDataStore<DtuCredit>();

            #region 各DTAからリバースマッピング

            // OrderId
            var reservations = dtaNadtil.Reservations.Where(x => x.KiboNo == dtaNadtil.KiboNo).ToArray();
            // Reservations and the payment record are both matched on the booking's own KiboNo.
            // One booking can therefore contribute several reservations but only the first
            // matching payment. Its TotalKin is reused below as the total, the item price and the
            // card amount.
            var nadtilPayment = dtaNadtil.Payments.FirstOrDefault(x => x.KiboNo == dtaNadtil.KiboNo);
            // For a new reservation the OrderId is the booking's UkeNo1 as stored, while the
            // change case combines identifiers through ConcatenateID.
            dtaValidation.OrderId = dtaNadtil.UkeNo1;

            // TotalAmount
            dtaValidation.TotalAmount = new TotalAmount
            {
                AmountLocalCurrency = nadtilPayment.TotalKin.ToString()
            };

            // CartItems
            // 列車名を結合
            dtaValidation.CartItems = new CartItems[]
            {
                new CartItems
                {
                    // Quantity takes only the first matching reservation's passengers, adult plus
                    // child, so 2 adults and 1 child give 3; counts in further reservations are
                    // not added.
                    BasicItemData = new BasicItemData
                    {
                        Name = Functions.ConcatenateTrainNameFromDSAJS112(reservations),
                        Quantity = reservations.FirstOrDefault().NumOfPassengers.AdultCnt + reservations.FirstOrDefault().NumOfPassengers.ChildCnt,
                        Price = new Price
                        {
                            AmountLocalCurrency = nadtilPayment.TotalKin.ToString()
                        }
                    }
                }
            };

            // 割引を結合
            var couponCodeUsed = Functions.ConcatenateWaribikiFromDSAJS112(reservations);
            // Discount stays null when the combined discount text is null or empty; any other text
            // is sent as CouponCodeUsed.
            if (string.IsNullOrEmpty(couponCodeUsed))
            {
                dtaValidation.CartItems[0].BasicItemData.Discount = null;
            }
            else
            {
                dtaValidation.CartItems[0].BasicItemData.Discount = new Discount
                {
                    CouponCodeUsed = couponCodeUsed
                };
            }

            // トランスポート
            // Leg
            var totalLeg = 0;

            var legs = new List<Transport>();
            // Reservations are sorted by the numeric value of OfukuKbn, so a reservation with "1"
            // yields its legs before one with "2". Sections within a reservation keep their stored
            // order.
            foreach (var item in reservations.OrderBy(x => Functions.ToInt(x.OfukuKbn)))
            {
                foreach (var section in item.Sections)
                {
                    // Leg is a running counter across all reservations: two sections in the first
                    // and one in the second get 0, 1 and 2. Station names pass through
                    // CutParentheses, while the station codes go in unchanged as the location
                    // type.
                    legs.Add(new Transport
                    {
                        Duration = new Duration
                        {
                            StartTime = Functions.ConvertToUnixEpoc(section.DateTimeOfUse),
                            EndTime = Functions.ConvertToUnixEpoc(section.DateTimeOfArrival)
                        },
                        Leg = totalLeg++,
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
                        Class = Functions.ConcatenateClass(section),
                        SelectSeat = Functions.CheckSelectSeat(section.Facility.SetsubiSbt),
                        OtherExtras = section.Facility.KosituFutai
                    });
                }
            }

            dtaValidation.CartItems[0].ItemSpecificData = new ItemSpecificData
            {
                Transport = legs.ToArray()
            };

            // PaymentMethod
            var creditNo = EntScreenData.PaymentWayList?.FirstOrDefault(x => x.IsChecked)?.CreditNo;
            // The card is found by matching the CreditNo of the first checked payment way against
            // CardCnt. If nothing is checked or no card matches, card is null, and the
            // null-conditional reads leave the expiry month and brand null.
            var card = dtuCredit.CreditCards.FirstOrDefault(x => x.CardCnt == creditNo);
            // A new reservation sends exactly one payment entry, the card, with UsedSavedData set
            // to true.
            dtaValidation.Payment = new Payment[]
            {
                new Payment
                {
                    // The expiry month is zero-padded to two digits and the year is prefixed with
                    // "20", so month 3 and year 27 become "03" and "2027".
                    CreditCard = new CreditCardInformation
                    {
                        Bin = Functions.FirstSixDigits(card?.CardCnt),
                        LastFourDigits = Functions.LastFourDigits(card?.CardCnt),
                        ExpirationMonth = card?.YukokigenMM.ToString("D2"),
                        ExpirationYear = "20" + card?.YukokigenYY.ToString(),
                        CardBank = card?.CardBrand
                    },
                    Amount = new Amount
                    {
                        AmountLocalCurrency = nadtilPayment.TotalKin.ToString()
                    },
                    SavedData = new SavedData
                    {
                        UsedSavedData = true
                    }
                }
            };

            // AdditionalInformation
            dtaValidation.AdditionalInformation = new AdditionalInformation
            {
                ReservationType = NEW_RESERVATION
            };

            #endregion

            // DTA[DTA-1-15-2]を設定
            localDataStore.SetDataStore(dtaValidation);
        }

        /// <summary>
        /// DTA[DTA-1-15-3]を設定
        /// DTA-1-15-3：アプリ用購入オーソリ電文（予約変更）
        /// </summary>
        private void SetDtaValidation_1_15_3()
        {
            // Mapping for a reservation change. The kept part of the trip comes from DtaNadtil,
            // and the changed route and passenger count from DtaRSRute. The new amounts and points
            // come from DtaRSRslt, the point balance from DtuPoints and the card details from
            // DtuCredit.
            DtaValidation dtaValidation = new DtaValidation();

            // 各DTAを取得
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            DtaRSRute dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();
            DtaRSRslt dtaRSRslt = localDataStore.GetDataStore<DtaRSRslt>();
            DtuPoints dtuPoints = localDataStore.GetDataStore<DtuPoints>();
            DtuCredit dtuCredit = localDataStore.GetDataStore<DtuCredit>();

            #region 各DTAからリバースマッピング

            // 新規(現行)行程
            var outboundSections = dtaNadtil.Reservations.FirstOrDefault(x => x.KiboNo == 0 && x.OfukuKbn == "1").Sections;
            // 新規(現行)料金
            var nadtilPayment = dtaNadtil.Payments.FirstOrDefault(x => x.KiboNo == 0);
            // 変更行程
            var returnRoute = dtaRSRute.RouteInfos.FirstOrDefault(x => x.OfukuKbn == "2");

            // OrderId
            dtaValidation.OrderId = Functions.ConcatenateID(dtaNadtil);

            // TotalAmount
            dtaValidation.TotalAmount = new TotalAmount
            {
                AmountLocalCurrency = dtaRSRslt.TotalRyokin.TotalShiharai.ToString()
            };

            // AccountOwner
            if (dtaRSRslt.Point.TotalPoint > 0)
            {
                // An account owner is sent only when the result uses points (TotalPoint above
                // zero), and it carries the balance from DtuPoints rather than the points spent.
                // The same condition adds a point payment below, so both appear together or not at
                // all.
                dtaValidation.AccountOwner = new AccountOwner
                {
                    LoyaltyProgramsInAccount = new LoyaltyProgramsInAccount[]
                    {
                    new LoyaltyProgramsInAccount
                    {
                        ProgramPoints = dtuPoints.TotalPoints
                    }
                    }
                };
            }

            // CartItems
            // 列車名を結合
            dtaValidation.CartItems = new CartItems[]
            {
                new CartItems
                {
                    // The item name joins train names from two sources: the sections of the KiboNo
                    // 0 reservation with OfukuKbn "1", and the sections of the route with OfukuKbn
                    // "2". Quantity and price come from the route data and its result, not from
                    // the original booking.
                    BasicItemData = new BasicItemData
                    {
                        Name = Functions.ConcatenateTrainNameFromDSAJS112(outboundSections,returnRoute.Sections),
                        Quantity = dtaRSRute.NumOfPassengers.AdultCnt + dtaRSRute.NumOfPassengers.ChildCnt,
                        Price = new Price
                        {
                            AmountLocalCurrency = dtaRSRslt.TotalRyokin.TotalShiharai.ToString()
                        }
                    }
                }
            };

            // 割引を結合
            var couponCodeUsed = Functions.ConcatenateWaribikiFromDSAJS112(outboundSections,returnRoute);
            if (string.IsNullOrEmpty(couponCodeUsed))
            {
                dtaValidation.CartItems[0].BasicItemData.Discount = null;
            }
            else
            {
                dtaValidation.CartItems[0].BasicItemData.Discount = new Discount
                {
                    CouponCodeUsed = couponCodeUsed
                };
            }

            // トランスポート
            // Leg
            var totalLeg = 0;

            var legs = new List<Transport>();
            // The kept sections are numbered first, starting at 0, with the same field mapping as
            // a new reservation.
            foreach (var item in outboundSections)
            {
                legs.Add(new Transport
                {
                    Duration = new Duration
                    {
                        StartTime = Functions.ConvertToUnixEpoc(item.DateTimeOfUse),
                        EndTime = Functions.ConvertToUnixEpoc(item.DateTimeOfArrival)
                    },
                    Leg = totalLeg++,
                    StartPoint = new StartPoint
                    {
                        LocationName = new LocationName
                        {
                            SpecificLocationName = Functions.CutParentheses(item.DepartEki),
                            SpecificLocationType = item.JekiCd
                        }
                    },
                    EndPoint = new EndPoint
                    {
                        LocationName = new LocationName
                        {
                            SpecificLocationName = Functions.CutParentheses(item.ArrivalEki),
                            SpecificLocationType = item.KekiCd
                        }
                    },
                    Class = Functions.ConcatenateClass(item),
                    SelectSeat = Functions.CheckSelectSeat(item.Facility.SetsubiSbt),
                    OtherExtras = item.Facility.KosituFutai
                });
            }

            // Route sections continue the same counter, so with three kept sections the first
            // route section is leg 3. Their departure time is built by joining DepartYYMMDD and
            // DepartTHHMM before conversion, and the arrival time comes from CheckDateTime.
            // Station names are sent without CutParentheses, and Class is derived with the search
            // result and the route's OfukuKbn as extra inputs.
            foreach (var item in returnRoute.Sections)
            {
                // For route sections, SetsubiSbt and KosituFutai are read from the record that
                // CheckSeatSelectionOrSeatRequest returns for the section's HcTrain, not from a
                // Facility property.
                var checkSeat = Functions.CheckSeatSelectionOrSeatRequest(item.HcTrain);
                legs.Add(new Transport
                {
                    Duration = new Duration
                    {
                        StartTime = Functions.ConvertToUnixEpoc($"{item.DepartYYMMDD}{item.DepartTHHMM}"),
                        EndTime = Functions.CheckDateTime(item)
                    },
                    Leg = totalLeg++,
                    StartPoint = new StartPoint
                    {
                        LocationName = new LocationName
                        {
                            SpecificLocationName = item.FromStationName,
                            SpecificLocationType = item.JEkiCd
                        }
                    },
                    EndPoint = new EndPoint
                    {
                        LocationName = new LocationName
                        {
                            SpecificLocationName = item.ToStationName,
                            SpecificLocationType = item.KEkiCd
                        },
                    },
                    Class = Functions.ConcatenateClass(item, dtaRSRslt, returnRoute.OfukuKbn),
                    SelectSeat = Functions.CheckSelectSeat(checkSeat.SetsubiSbt),
                    OtherExtras = checkSeat.KosituFutai
                });
            }

            dtaValidation.CartItems[0].ItemSpecificData = new ItemSpecificData
            {
                Transport = legs.ToArray()
            };

            // PaymentMethod
            var creditNo = EntScreenData.PaymentWayList?.FirstOrDefault(x => x.IsChecked)?.CreditNo;
            var card = dtuCredit.CreditCards.FirstOrDefault(x => x.CardCnt == creditNo);
            // A list is used because the payment array can grow. The card entry always comes first
            // and carries the full TotalShiharai; the array is built only after the optional point
            // entry, so it holds one or two entries.
            var payment = new List<Payment>
            {
                new Payment
                {
                    CreditCard = new CreditCardInformation
                    {
                        Bin = Functions.FirstSixDigits(card?.CardCnt),
                        LastFourDigits = Functions.LastFourDigits(card?.CardCnt),
                        ExpirationMonth = card?.YukokigenMM.ToString("D2"),
                        ExpirationYear = "20" + card?.YukokigenYY.ToString(),
                        CardBank = card?.CardBrand
                    },
                    Amount = new Amount
                    {
                        AmountLocalCurrency = dtaRSRslt.TotalRyokin.TotalShiharai.ToString()
                    },
                    SavedData = new SavedData
                    {
                        UsedSavedData = true
                    }
                }
            };

            // Point
            if(dtaRSRslt.Point.TotalPoint > 0)
            {
                // Points spent are sent as a separate payment entry with only LoyaltyPointsCount
                // set, giving for example the card first and then an entry of 500 points.
                payment.Add(new Payment
                {
                    LoyaltyPoints = new LoyaltyPoints
                    {
                        LoyaltyPointsCount = dtaRSRslt.Point.TotalPoint
                    }
                });
            }

            dtaValidation.Payment = payment.ToArray();

            // AdditionalInformation
            dtaValidation.AdditionalInformation = new AdditionalInformation
            {
                ReservationType = CHANGE_RESERVATION
            };

            #endregion

            // DTA[DTA-1-15-3]を設定
            localDataStore.SetDataStore(dtaValidation);
        }
    }
}
