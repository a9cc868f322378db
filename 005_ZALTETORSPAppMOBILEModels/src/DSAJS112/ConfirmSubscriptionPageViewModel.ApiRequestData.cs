/*
 * Prepares the data for the web API requests made from the subscription confirmation screen. Every
 * method follows the same pattern: it reads entities from localDataStore, builds or updates a
 * request entity, and writes it back with SetDataStore. The store is the only state the methods
 * share, and their results are visible to callers only through it. The entities they read must
 * already be in the store before they are called. The largest method, SetDtaValidation_1_15_1,
 * assembles a DtaValidation payload from route, fare, seat, point and credit card entities.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using NumOfPassengers = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.NumOfPassengers;
using System.Collections.Generic;
using System.Linq;

#nullable disable
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// ConfirmSubscriptionPageViewModel
    /// </summary>
    public partial class ConfirmSubscriptionPageViewModel:BusinessViewModel
    {
        #region WebAPI

        // 乗車日前途予約申込
        private void SetDtaRARConByCallApiJizenYoyakuMoshikomi()
        {
            // DtaRARCon falls back to a new instance when nothing is stored; the other entities
            // are used as stored.
            DtaRARCon entRARCon = localDataStore.GetDataStore<DtaRARCon>() ?? new DtaRARCon(); ;
            DtaScrStt entScrStt=  localDataStore.GetDataStore<DtaScrStt>();
            DtaRARslt entRARslt = localDataStore.GetDataStore<DtaRARslt>();
            DtaRLInfo entRLInfo = localDataStore.GetDataStore<DtaRLInfo>();
            // ToList makes a separate list, so adding to it does not change the stored array until
            // it is assigned back below.
            var lstRaRsltInfo = entRARCon.RaRsltInfo?.ToList() ?? new List<RARsltInfo>();
            // Picks the entry whose DesiredOrder equals the screen's OrderHope. Calling this again
            // for the same order overwrites that entry instead of adding a duplicate; a different
            // order adds a second entry.
            var raRsltInfo = lstRaRsltInfo.FirstOrDefault(x => x.DesiredOrder == Functions.ToInt(entScrStt.OrderHope));
            if (raRsltInfo == null)
            {
                // With no entry for this order, a new one is appended and then filled in like an
                // existing one.
                raRsltInfo = new RARsltInfo();
                lstRaRsltInfo.Add(raRsltInfo);
            }
            // Needed for a newly appended entry; for a found entry it writes back the same value.
            raRsltInfo.DesiredOrder = Functions.ToInt(entScrStt.OrderHope);
            // Passenger counts, fares and tickets come from DtaRARslt, while PointInfo comes from
            // DtaRLInfo.
            raRsltInfo.NumOfPassengers = entRARslt.NumOfPassengers.DeepCopy<NumOfPassengers>();
            raRsltInfo.UnitRyokin = entRARslt.UnitRyokin.DeepCopy<UnitRyokin>();
            raRsltInfo.TotalRyokin = entRARslt.TotalRyokin.DeepCopy<TotalRyokin>();
            raRsltInfo.Tickets = entRARslt.Tickets.DeepCopy<RARsltTicket[]>();
            raRsltInfo.ExTicket = entRARslt.ExTicket.DeepCopy<RARsltExTicket[]>();
            raRsltInfo.PointInfo = entRLInfo.PointInfo.DeepCopy<PointInfo>();
            // Assigning the list back is what makes an appended entry part of the stored entity.
            entRARCon.RaRsltInfo = lstRaRsltInfo.ToArray();
            localDataStore.SetDataStore(entRARCon);
        }

        // 乗車日前途予約申込取消
        private void SetDtaRARConBtnCancelApplicationClick()
        {
            // Read without a fallback, unlike the method above.
            DtaRARCon entRARCon = localDataStore.GetDataStore<DtaRARCon>();
            // Replaces the whole RaRsltInfo array, discarding every entry added for any desired
            // order, with one entry whose values are all zero, false or empty.
            entRARCon.RaRsltInfo = new RARsltInfo[]
            {
                new RARsltInfo
                {
                    // Each nested array below holds one zero-valued element rather than being
                    // empty or null.
                    DesiredOrder = 0,
                    NumOfPassengers = new NumOfPassengers
                    {
                        AdultCnt = 0,
                        ChildCnt = 0
                    },
                    UnitRyokin = new UnitRyokin
                    {
                        AdultUnitRyokin = 0,
                        ChildUnitRyokin = 0
                    },
                    TotalRyokin = new TotalRyokin
                    {
                        AdultTotalRyokin = 0,
                        ChildTotalRyokin = 0,
                        TotalShiharai = 0
                    },
                    Tickets = new RARsltTicket[]
                    {
                        new RARsltTicket
                        {
                            OfukuKbn = string.Empty,
                            RosenNoB = 0,
                            RosenNoE = 0,
                            RefTotalUnchin = new RefTotalUnchin
                            {
                                AdultRefTotalUnchin = 0,
                                ChildRefTotalUnchin = 0
                            }
                        }
                    },
                    ExTicket = new RARsltExTicket[]
                    {
                        new RARsltExTicket
                        {
                            OfukuKbn = string.Empty,
                            RosenNoB = 0,
                            RosenNoE = 0,
                            RefTotalRyokin = new RefTotalRyokin
                            {
                                AdultRefTotalRyokin = 0,
                                ChildRefTotalRyokin = 0
                            }
                        }
                    },
                    PointInfo = new PointInfo
                    {
                        PaymentType = string.Empty,
                        GetPoints = 0,
                        BonusPoints = 0,
                        FuyoPointErrFlg = false,
                        Processes = new Process[]
                        {
                            new Process
                            {
                                RoundTripType = string.Empty,
                                StartSectionNumber = 0,
                                EndSectionNumber = 0,
                                UnitPoints = new UnitPoints
                                {
                                    Adult = 0,
                                    Child = 0
                                },
                                BonusUnitPoints = new BonusUnitPoints[]
                                {
                                    new BonusUnitPoints
                                    {
                                        BonusPointsName = string.Empty,
                                        BonusPointsType = string.Empty,
                                        Adult = 0,
                                        Child = 0
                                    }
                                },
                                PointFlg = false
                            }
                        }
                    }
                }
            };
            localDataStore.SetDataStore(entRARCon);
        }

        // 代理店控除情報の確認
        private void SetDtaRFInfo()
        {
            // Sets KojoFlg to "1" on the stored DtaRFInfo and stores it again.
            DtaRFInfo entRFInfo = localDataStore.GetDataStore<DtaRFInfo>();
            entRFInfo.KojoFlg = "1";
            localDataStore.SetDataStore(entRFInfo);
        }

        private void SetDtaRRInfo()
        {
            DtaRRInfo entRRInfo = localDataStore.GetDataStore<DtaRRInfo>();
            // Puts DtaRLInfo, passed through DeepCopy, into DtaRRInfo.Rrinfo, so DtaRLInfo must
            // already be stored.
            entRRInfo.Rrinfo = localDataStore.GetDataStore<DtaRLInfo>().DeepCopy<DtaRLInfo>();
            localDataStore.SetDataStore(entRRInfo);
        }

        // 乗車変更画面でのDtaPHCond設定
        private void SetDtaPHCond()
        {
            // Built as a new object, so fields not copied below keep their defaults rather than
            // values from an earlier DtaPHCond.
            var entPHCond = new DtaPHCond();
            // The search conditions come from DtaOBCond.Obcond and are copied field by field.
            var entOBCond = localDataStore.GetDataStore<DtaOBCond>().Obcond;
            entPHCond.RoundTripType = entOBCond.RoundTripType;
            entPHCond.Adult = entOBCond.Adult;
            entPHCond.Child = entOBCond.Child;
            entPHCond.JousyaTimeOfUse = entOBCond.JousyaTimeOfUse;
            entPHCond.JEkiCd = entOBCond.JEkiCd;
            entPHCond.JEkiMei = entOBCond.JEkiMei;
            entPHCond.KEkiCd = entOBCond.KEkiCd;
            entPHCond.KEkiMei = entOBCond.KEkiMei;
            entPHCond.HcKbn = entOBCond.HcKbn;
            entPHCond.SerchKbn = entOBCond.SerchKbn;
            entPHCond.ZtTrainFlg = entOBCond.ZtTrainFlg;
            entPHCond.ZtTrainCnt = entOBCond.ZtTrainCnt;
            entPHCond.TokaiKansenFlg = entOBCond.TokaiKansenFlg;
            entPHCond.KansenFlg = entOBCond.KansenFlg;
            entPHCond.KosokuJogaiFlg = entOBCond.KosokuJogaiFlg;
            entPHCond.ZairaiFlg = entOBCond.ZairaiFlg;
            entPHCond.LocalJogaiFlg = entOBCond.LocalJogaiFlg;
            entPHCond.KiboCnt = entOBCond.KiboCnt;
            entPHCond.MuryoKbn = entOBCond.MuryoKbn;
            entPHCond.HankanShitei = entOBCond.HankanShitei;
            entPHCond.JiYoyakuShitei = entOBCond.JiYoyakuShitei;
            entPHCond.WbSbt = entOBCond.WbSbt;
            entPHCond.SyokaiKessaiDay = entOBCond.SyokaiKessaiDay;
            // Via stations are mapped into new DTA ViaStation objects; when ViaStations is null,
            // the ?. chain leaves this property null instead of an empty array.
            entPHCond.ViaStations = entOBCond.ViaStations?.Select(x => new ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.ViaStation
            {
                KeiyuNo = x.KeiyuNo,
                KeiyuNamaeCd = x.KeiyuNamaeCd,
                Station = x.Station
            }).ToArray();
            // Direct sections are mapped the same way and stay null when the source is null.
            entPHCond.DirectSections = entOBCond.DirectSections?.Select(x => new DirectSection
            {
                TuBan = x.TuBan,
                DsdepartekiCd = x.DsdepartekiCd,
                DsarrivalekiCd = x.DsarrivalekiCd,
                KansenFlg = x.KansenFlg,
                KosokuJogaiFlg = x.KosokuJogaiFlg,
                ZairaiFlg = x.ZairaiFlg,
                LocalJogaiFlg = x.LocalJogaiFlg
            }).ToArray();
            // These two fields are explicitly left null.
            entPHCond.HikitsugiHgkSiteiUmu = null;
            entPHCond.ShinomikenShiteiFlg = null;
            localDataStore.SetDataStore(entPHCond);
        }

        /// <summary>
        /// Builds the DtaValidation payload: order id, total amount, an optional point owner, one
        /// cart item with a transport entry per section, the payments, and the caller's
        /// reservationType.
        /// </summary>
        private void SetDtaValidation_1_15_1(string reservationType)
        {
            var entDtaValidation = new DtaValidation();
            DtaRLInfo entRlInfo = localDataStore.GetDataStore<DtaRLInfo>();
            DtaRSRute entRSRute = localDataStore.GetDataStore<DtaRSRute>();
            DtaRSRslt entRsRslt = localDataStore.GetDataStore<DtaRSRslt>();
            DtuPoints entDtuPoints = localDataStore.GetDataStore<DtuPoints>();
            DtaRCSeat entRCSeat = localDataStore.GetDataStore<DtaRCSeat>();
            DtuCredit entDtuCredit = localDataStore.GetDataStore<DtuCredit>();
            DtaNadtil entDtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // The screen state picks the source of the order id: DtaNadtil when CheckJoshahenko is
            // true, otherwise DtaRLInfo together with DtaRSRute.
            if (Functions.CheckJoshahenko(localDataStore.GetDataStore<DtaScrStt>()))
            {
                entDtaValidation.OrderId = Functions.ConcatenateID(entDtaNadtil);
            }
            else
            {
                entDtaValidation.OrderId = Functions.ConcatenateID(entRlInfo, entRSRute);
            }

            // TotalShiharai, written as a string, is reused below for the cart item price and the
            // card payment amount.
            entDtaValidation.TotalAmount = new TotalAmount
            {
                AmountLocalCurrency = entRsRslt.TotalRyokin.TotalShiharai.ToString()
            };
            // The account owner block is added only when points are used; the point total it
            // reports comes from DtuPoints.TotalPoints, not from the result's TotalPoint.
            if (entRsRslt.Point.TotalPoint > 0)
            {
                entDtaValidation.AccountOwner = new AccountOwner
                {
                    LoyaltyProgramsInAccount = new LoyaltyProgramsInAccount[]
                     {
                        new LoyaltyProgramsInAccount
                        {
                            ProgramPoints = entDtuPoints.TotalPoints
                        }
                     }
                };
            }
            // There is always exactly one cart item, and the code below reaches it through index
            // 0.
            entDtaValidation.CartItems = new CartItems[]
            {
                new CartItems
                {
                    BasicItemData = new BasicItemData
                    {
                        Name = Functions.ConcatenateTrainNameFromDSAJS112(entRSRute),
                        Quantity = entRSRute.NumOfPassengers.AdultCnt + entRSRute.NumOfPassengers.ChildCnt,
                        Price = new Price
                        {
                            AmountLocalCurrency = entRsRslt.TotalRyokin.TotalShiharai.ToString()
                        }
                    }
                },
            };
            var coupon = Functions.ConcatenateWaribikiFromDSAJS112(entRSRute);
            // An empty or null coupon string sets Discount to null instead of sending an empty
            // coupon code.
            if (string.IsNullOrEmpty(coupon))
            {
                entDtaValidation.CartItems[0].BasicItemData.Discount = null;
            }
            else
            {
                entDtaValidation.CartItems[0].BasicItemData.Discount = new Discount
                {
                    CouponCodeUsed = coupon
                };
            }

            var itemTransports = new List<Transport>();
            // The leg counter runs across all routes and sections, starting at 0. For example, an
            // outbound route with 2 sections and a return route with 1 gives legs 0, 1 and 2.
            int leg = 0;

            // Routes are sorted by OfukuKbn as an integer, so legs are numbered in that order;
            // OrderBy is stable, so routes with equal keys keep their stored order.
            foreach (var route in entRSRute.RouteInfos.OrderBy(x => Functions.ToInt(x.OfukuKbn)))
            {
                foreach (var section in route.Sections)
                {
                    // The result supplies SetsubiSbt for SelectSeat and KosituFutai for
                    // OtherExtras of this section.
                    var seatRequest = Functions.CheckSeatSelectionOrSeatRequest(section.HcTrain);
                    itemTransports.Add(
                        new Transport
                        {
                            Duration = new Duration
                            {
                                StartTime = Functions.ConvertToUnixEpoc(section.DepartYYMMDD + section.DepartTHHMM),
                                EndTime = Functions.CheckDateTime(section)
                            },
                            Leg = leg++,
                            StartPoint = new StartPoint
                            {
                                LocationName = new LocationName
                                {
                                    SpecificLocationName = section.FromStationName,
                                    SpecificLocationType = section.JEkiCd
                                }
                            },
                            EndPoint = new EndPoint
                            {
                                LocationName = new LocationName
                                {
                                    SpecificLocationName = section.ToStationName,
                                    SpecificLocationType = section.KEkiCd
                                }
                            },
                            Class = Functions.ConcatenateClass(section, entRCSeat, entRsRslt, route.OfukuKbn),
                            SelectSeat = Functions.CheckSelectSeat(seatRequest.SetsubiSbt),
                            OtherExtras = seatRequest.KosituFutai
                        }
                    );
                }
            }
            // The transports go on the single cart item.
            entDtaValidation.CartItems[0].ItemSpecificData = new ItemSpecificData
            {
                Transport = itemTransports.ToArray()
            };

            #region PaymentMethod
            // The card number comes from the first checked entry in PaymentWayList. It is null
            // when the list is null or no entry is checked.
            var creditNo = (EntScreenData.PaymentWayList)?.FirstOrDefault(x => x.IsChecked)?.CreditNo;
            // The card is matched by CardCnt. When nothing matches, dtuCredit is null and the card
            // fields below that use ?. become null.
            var dtuCredit = entDtuCredit.CreditCards.FirstOrDefault(x => x.CardCnt == creditNo);
            var payments = new List<Payment>();
            // The card payment is always built and added first, with ExpirationMonth padded to two
            // digits (3 becomes "03"). When dtuCredit is null, ExpirationYear is just "20".
            var dtaPayment = new Payment
            {
                CreditCard = new CreditCardInformation
                {
                    Bin = Functions.FirstSixDigits(dtuCredit?.CardCnt),
                    LastFourDigits = Functions.LastFourDigits(dtuCredit?.CardCnt),
                    ExpirationMonth = dtuCredit?.YukokigenMM.ToString("D2"),
                    ExpirationYear = "20" + dtuCredit?.YukokigenYY,
                    CardBank = dtuCredit?.CardBrand
                },
                Amount = new Amount
                {
                    AmountLocalCurrency = entRsRslt.TotalRyokin.TotalShiharai.ToString()
                },
                SavedData = new SavedData
                {
                    UsedSavedData = true
                }
            };
            payments.Add(dtaPayment);
            // A second payment for loyalty points is added only when TotalPoint is positive, so
            // the array holds one or two entries, with the card first.
            if (entRsRslt.Point.TotalPoint > 0)
            {
                dtaPayment = new Payment
                {
                    LoyaltyPoints = new LoyaltyPoints
                    {
                        LoyaltyPointsCount = entRsRslt.Point.TotalPoint
                    }
                };
                payments.Add(dtaPayment);
            }
            entDtaValidation.Payment = payments.ToArray();
            #endregion

            // reservationType is passed in by the caller and is stored here unchanged.
            entDtaValidation.AdditionalInformation = new AdditionalInformation
            {
                ReservationType = reservationType
            };

            // The finished payload is written to the store, replacing any earlier DtaValidation.
            localDataStore.SetDataStore(entDtaValidation);
        }

        #endregion


    }
}
