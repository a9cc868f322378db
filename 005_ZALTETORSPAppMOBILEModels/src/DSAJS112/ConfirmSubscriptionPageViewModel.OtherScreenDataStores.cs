/*
 * These methods prepare entries in the shared localDataStore before this confirmation page's
 * screen changes, each reading typed entries with GetDataStore and writing results back with
 * SetDataStore. SetDtaValidation_1_15_6 builds a DtaValidation payload covering cart, transport
 * leg and payment from the stored change result, fare-section info and saved credit cards.
 * SetDtaYoyakuinfo chooses a source for the reservation and receipt numbers by ViewPageType and
 * stores a DtaYoyakuInfo. The DSAJS107, DSAJS108 and DSAJS105 methods reset groups of entries to
 * new instances, and the DSAJS107 and DSAJS108 methods also adjust DtaScrStt. Every entry a method
 * reads must already be in the store when it runs.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    public partial class ConfirmSubscriptionPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// DtaValidationを設定
        /// </summary>
        private void SetDtaValidation_1_15_6()
        {
            DtaValidation dtaValidation = new DtaValidation();
            DtaSokiRsChgInfo dtaSokiRsChgInfo = this.localDataStore.GetDataStore<DtaSokiRsChgInfo>();
            DtaSokiRsChgRst dtaSokiRsChgRst = this.localDataStore.GetDataStore<DtaSokiRsChgRst>();
            DtaNadtil dtaNadtil = this.localDataStore.GetDataStore<DtaNadtil>();
            DtuCredit dtuCredit = this.localDataStore.GetDataStore<DtuCredit>();
            RsChgKoteiTaniInfo rsChgKoteiTaniInfo = dtaSokiRsChgRst.KoteiTaniInfo;
            // Only index 0 of the route, strain and fare-section arrays is used, so a single
            // one-section change is all that gets described, and an empty array throws here.
            RsChgRosenInfoArray rsChgRosenInfoArray = rsChgKoteiTaniInfo.SectionInfo.RosenInfoArray[0];
            RsChgStrainInfoArray rsChgStrainInfoArray = rsChgKoteiTaniInfo.SectionInfo.StrainInfoArray[0];
            RyokinKukanInfoArray ryokinKukanInfoArray = dtaSokiRsChgInfo.RyokinKukanInfoArray[0];

            // Month, day, hour and minute are zero-padded while the year is not, so month 3, day
            // 7, 9 h and 5 min give "...0307" and "0905"; only a four-digit year yields an
            // 8-character yyyyMMdd date.
            string departDate = $"{rsChgRosenInfoArray.JoshaYy}{rsChgRosenInfoArray.JoshaMm:D2}{rsChgRosenInfoArray.JoshaDd:D2}";
            string departTime = $"{rsChgRosenInfoArray.DeparttHh:D2}{rsChgRosenInfoArray.DeparttMm:D2}";
            string arriveTime = $"{rsChgRosenInfoArray.ArrivaltHh:D2}{rsChgRosenInfoArray.ArrivaltMm:D2}";
            // Always 0 because the payload carries exactly one Transport entry.
            int legNumber = 0;

            dtaValidation.OrderId = Functions.ConcatenateID(dtaSokiRsChgRst);

            // The same Total feeds the total amount, the cart item price and the payment amount,
            // so all three report one figure.
            dtaValidation.TotalAmount = new TotalAmount { AmountLocalCurrency = rsChgKoteiTaniInfo.Total.ToString() };

            // set CartItems
            dtaValidation.CartItems = new CartItems[] {
                new CartItems
            {
                BasicItemData = new BasicItemData
                {
                    Name = rsChgRosenInfoArray.RosenTrainName,
                    Quantity = rsChgKoteiTaniInfo.AdultCnt + rsChgKoteiTaniInfo.ChildCnt,
                    Price = new Price { AmountLocalCurrency = rsChgKoteiTaniInfo.Total.ToString() },
                    Discount = !string.IsNullOrEmpty(rsChgStrainInfoArray.WbName) ? new Discount { CouponCodeUsed = rsChgStrainInfoArray.WbName } : null
                },
                ItemSpecificData = new ItemSpecificData
                {
                    Transport = new Transport[] { new Transport
                        {
                            Duration = new Duration
                            {
                                StartTime = Functions.ConvertToUnixEpoc($"{departDate}{departTime}"),
                                EndTime = Functions.CheckDateTime(departDate, departTime, arriveTime)
                            },
                            Leg = legNumber,
                            StartPoint = new StartPoint
                            {
                                LocationName = new LocationName { SpecificLocationName = Functions.CutParentheses(rsChgRosenInfoArray.DepartEki), SpecificLocationType = ryokinKukanInfoArray.JekiCd }
                            },
                            EndPoint = new EndPoint
                            {
                                LocationName = new LocationName { SpecificLocationName = Functions.CutParentheses(rsChgRosenInfoArray.ArrivalEki), SpecificLocationType = ryokinKukanInfoArray.KekiCd }
                            },
                            Class = Functions.ConcatenateClass(rsChgStrainInfoArray),
                            SelectSeat = true,
                            OtherExtras = rsChgStrainInfoArray.KosituFutai,
                        }}
                }
            }};

            // The payment card is the CreditNo of the first checked payment way; a null list or no
            // checked item leaves creditNo null.
            string? creditNo = EntScreenData.PaymentWayList?.FirstOrDefault(x => x.IsChecked)?.CreditNo;
            // The saved card is matched on CardCnt against that CreditNo; with no match, credit is
            // null and the fields below become null, except ExpirationYear, which is then just
            // "20".
            CreditCard? credit = dtuCredit.CreditCards.FirstOrDefault(x => x.CardCnt == creditNo);
            dtaValidation.Payment = new Payment[1]
            {
                new Payment
                {
                    CreditCard = new CreditCardInformation
                    {
                        Bin = Functions.FirstSixDigits(credit?.CardCnt),
                        LastFourDigits = Functions.LastFourDigits(credit?.CardCnt),
                        ExpirationMonth = credit?.YukokigenMM.ToString("D2"),
                        ExpirationYear = $"20{credit?.YukokigenYY}",
                        CardBank = credit?.CardBrand
                    },
                    Amount= new Amount { AmountLocalCurrency = rsChgKoteiTaniInfo.Total.ToString() },
                    SavedData = new SavedData
                    {
                        UsedSavedData = true
                    }
                },
            };

            // Tags the validation request with the CHANGE_RESERVATION reservation type.
            dtaValidation.AdditionalInformation = new AdditionalInformation { ReservationType = CHANGE_RESERVATION };

            // set To Datastore
            this.localDataStore.SetDataStore(dtaValidation);
        }

        /// <summary>
        /// DtaYoyakuinfoを設定
        /// </summary>
        private void SetDtaYoyakuinfo()
        {
            DtaYoyakuInfo yoyakuInfo = new();
            DtaRLInfo rLInfo = this.localDataStore.GetDataStore<DtaRLInfo>();
            // The page type decides which stored result supplies the PNR reference, reservation
            // order number and UkeNo.
            switch (this.ViewPageType)
            {
                // A new early reservation takes its numbers from DtaSokiRsRst.
                case ViewPageType.EarlyReservation:
                    DtaSokiRsRst dtaSokiRsRst = this.localDataStore.GetDataStore<DtaSokiRsRst>();
                    yoyakuInfo.PnrReference = dtaSokiRsRst.YoyakuKanrenInfo.PnrRef;
                    yoyakuInfo.YoyakuJyunNo = dtaSokiRsRst.YoyakuKanrenInfo.YoyakujyunNo;
                    // The ?. operators give null for both advance and night numbers when
                    // ReceiptInfo is missing or empty.
                    yoyakuInfo.JiukeNo = rLInfo.ReceiptInfo?.FirstOrDefault()?.ReservedInAdvanceNumber;
                    yoyakuInfo.YaukeNo = rLInfo.ReceiptInfo?.FirstOrDefault()?.ReservedInNightyNumber;
                    // UkeNo comes from the first receipt-number entry, so an empty array throws
                    // here.
                    yoyakuInfo.UkeNo = dtaSokiRsRst.UketsukeBangoKanrenInfoArray[0].UkeNo;
                    break;
                // All three early ride-change page types read the same DtaSokiRsChgRst result.
                case ViewPageType.EarlyRideChangeDatetimeZawariBefore:
                case ViewPageType.EarlyRideChangeDatetimeZawariAfter:
                case ViewPageType.EarlyRideChangeSeatZawariAfter:
                    DtaSokiRsChgRst dtaSokiRsChgRst = this.localDataStore.GetDataStore<DtaSokiRsChgRst>();
                    yoyakuInfo.PnrReference = dtaSokiRsChgRst.YoyakuKanrenInfo.PnrRef;
                    yoyakuInfo.YoyakuJyunNo = dtaSokiRsChgRst.YoyakuKanrenInfo.YoyakujyunNo;
                    yoyakuInfo.JiukeNo = rLInfo.ReceiptInfo?.FirstOrDefault()?.ReservedInAdvanceNumber;
                    yoyakuInfo.YaukeNo = rLInfo.ReceiptInfo?.FirstOrDefault()?.ReservedInNightyNumber;
                    yoyakuInfo.UkeNo = dtaSokiRsChgRst.UketsukeBangoKanrenInfoArray[0].UkeNo;
                    break;
                // Any other page type uses DtaRLInfo's ReservationInfo for the PNR reference and
                // order number.
                default:
                    DtaScrStt dtaScrStt = this.localDataStore.GetDataStore<DtaScrStt>();
                    yoyakuInfo.PnrReference = rLInfo.ReservationInfo?.PnrReference;
                    yoyakuInfo.YoyakuJyunNo = rLInfo.ReservationInfo?.OrderOfReserved;
                    yoyakuInfo.JiukeNo = rLInfo.ReceiptInfo?.FirstOrDefault()!.ReservedInAdvanceNumber;
                    yoyakuInfo.YaukeNo = rLInfo.ReceiptInfo?.FirstOrDefault()!.ReservedInNightyNumber;
                    // The IsKessai check on DtaScrStt decides where UkeNo comes from: UkeNo1 of
                    // DtaNadtil when it is true, otherwise the first receipt's ReceiptNumber.
                    if (Functions.IsKessai(dtaScrStt))
                    {
                        DtaNadtil dtaNadtil = this.localDataStore.GetDataStore<DtaNadtil>();
                        yoyakuInfo.UkeNo = dtaNadtil.UkeNo1;
                    }
                    else
                    {
                        yoyakuInfo.UkeNo = rLInfo.ReceiptInfo?.FirstOrDefault()!.ReceiptNumber;
                    }
                    break;
            }

            // set To Datastore
            this.localDataStore.SetDataStore(yoyakuInfo);
        }

        /// <summary>
        /// 画面遷移時におけるデータストア初期化処理DSAJS107
        /// </summary>
        private void SetDataStoreDSAJS107()
        {
            // DtaPHCond
            this.localDataStore.SetDataStore<DtaPHCond>(new DtaPHCond());

            // DtaPHRslt
            this.localDataStore.SetDataStore<DtaPHRslt>(new DtaPHRslt());

            // DtaTRList
            this.localDataStore.SetDataStore<DtaTRList>(new DtaTRList());

            // DtaItems
            this.localDataStore.SetDataStore<DtaItems>(new DtaItems());

            // DtaRSRute
            this.localDataStore.SetDataStore<DtaRSRute>(new DtaRSRute());

            // DtaRSRslt
            this.localDataStore.SetDataStore<DtaRSRslt>(new DtaRSRslt());

            // DtaRCSeat
            this.localDataStore.SetDataStore<DtaRCSeat>(new DtaRCSeat());

            // DtaIQStmp
            this.localDataStore.SetDataStore<DtaIQStmp>(new DtaIQStmp());

            // DtaSTMap
            this.localDataStore.SetDataStore<DtaSTMap>(new DtaSTMap());

            // RT選択時（往路・復路）
            var dtaTRListBackup = this.localDataStore.GetDataStore<DtaFOBTlt>();
            // DtaTRList, just reset above, is then overwritten from the backup held in
            // DtaFOBTlt.Fobtlt, so the reset alone is not what remains.
            this.localDataStore.SetDataStore<DtaTRList>(dtaTRListBackup.Fobtlt.DeepCopy<DtaTRList>());

            // RT選択時（往路・復路）
            var dtaPHCondBackup = this.localDataStore.GetDataStore<DtaOBCond>();
            // Search conditions are likewise restored from the DtaOBCond backup.
            this.localDataStore.SetDataStore<DtaPHCond>(dtaPHCondBackup.Obcond.DeepCopy<DtaPHCond>());

            // RT選択時（往路・復路）
            var dtaPHRsltBackup = this.localDataStore.GetDataStore<DtaOBRslt>();
            // Search results are restored from the DtaOBRslt backup.
            this.localDataStore.SetDataStore<DtaPHRslt>(dtaPHRsltBackup.Obrslt.DeepCopy<DtaPHRslt>());

            // RTの場合
            var dtaScrStt = this.localDataStore.GetDataStore<DtaScrStt>();
            // Only a FUKURO trip outside the return-trip-only ride-change mode is switched; in any
            // other case DtaScrStt stays as stored.
            if ((dtaScrStt.RoundTripKbn == DTASCRSTT_ROUNDTRIPKBN_FUKURO) && (dtaScrStt.OperationMode != DTASCRSTT_OPERATIONMODE_RIDE_CHANGE_RETURN_TRIPONLY))
            {
                // The trip kind is set back to ORO, and the JizenYakanDspFlg is set to INVISBLE
                // with it.
                dtaScrStt.RoundTripKbn = DTASCRSTT_ROUNDTRIPKBN_ORO;
                dtaScrStt.JizenYakanDspFlg = DTASCRSTT_JIZENYAKANDSPFLG_INVISBLE;

                // Written back explicitly so the changed status is what the store holds.
                this.localDataStore.SetDataStore(dtaScrStt);
            }
        }

        /// <summary>
        /// 画面遷移時におけるデータストア初期化処理DSAJS108
        /// </summary>
        private void SetDataStoreDSAJS108()
        {
            DtaScrStt dtaScrStt = this.localDataStore.GetDataStore<DtaScrStt>();
            DtaNadtil dtaNadtil = this.localDataStore.GetDataStore<DtaNadtil>();

            // Returns the RosenNo of the first section of the first reservation whose OfukuKbn
            // equals item, or null when no reservation or section matches.
            int? CheckDateRoundTripKbn(string item)
            {
                return dtaNadtil.Reservations.Where(x => x.OfukuKbn == item).FirstOrDefault()?.Sections?.FirstOrDefault()?.RosenNo;
            }

            // Only modes "3", "5" and "8" change RosenNo; for any other mode DtaScrStt is saved
            // unchanged.
            switch (dtaScrStt.OperationMode)
            {
                case "3":
                    // Takes the lowest RosenNo among sections that have at least one facility with
                    // SeShubetu other than "9"; with qualifying sections 2 and 1, RosenNo becomes
                    // 1.
                    dtaScrStt.RosenNo = localDataStore.GetDataStore<DtaFOBItm>().Fobitm.Sections!.Where(x => x.Facilities.Any(y => y.SeShubetu != "9")).Min(x => x.RosenNo);
                    break;

                case "5":
                    // With no OfukuKbn "2" reservation the trip is treated as one-way and the "1"
                    // reservation's route is used.
                    if (!dtaNadtil.Reservations.Any(x => x.OfukuKbn == "2"))
                    {
                        dtaScrStt.RoundTripKbn = DTASCRSTT_ROUNDTRIPKBN_ONE_WAY;
                        dtaScrStt.RosenNo = CheckDateRoundTripKbn("1");
                    }
                    else if (CheckDateRoundTripKbn("1") is int fobRsvNo)
                    {
                        dtaScrStt.RoundTripKbn = DTASCRSTT_ROUNDTRIPKBN_ORO;
                        dtaScrStt.RosenNo = fobRsvNo;
                    }
                    else
                    {
                        // Otherwise only the "2" side has a route, so the trip is set to FUKURO
                        // with its RosenNo.
                        dtaScrStt.RoundTripKbn = DTASCRSTT_ROUNDTRIPKBN_FUKURO;
                        dtaScrStt.RosenNo = CheckDateRoundTripKbn("2");
                    }
                    break;

                case "8":
                    // Mode "8" always takes the route of the "2" reservation, which may be null.
                    dtaScrStt.RosenNo = CheckDateRoundTripKbn("2");
                    break;
            }

            // DtaScrSttを設定
            this.localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);

            // DtaIQStmp
            this.localDataStore.SetDataStore<DtaIQStmp>(new DtaIQStmp());

            // DtaSTMap
            this.localDataStore.SetDataStore<DtaSTMap>(new DtaSTMap());
        }

        /// <summary>
        /// 初期化処理DSAJS105（ネット予約・先得予約を起点に遷移）
        /// </summary>
        private void SetInitializeDataStoreDSAJS105()
        {
            // DtaOBCond
            this.localDataStore.SetDataStore<DtaOBCond>(new DtaOBCond());
            // Resets the result, FOB title and FOB item entries together with the condition entry
            // above, so no earlier search remains on this path.
            this.localDataStore.SetDataStore<DtaOBRslt>(new DtaOBRslt());
            this.localDataStore.SetDataStore<DtaPHRslt>(new DtaPHRslt());
            this.localDataStore.SetDataStore<DtaFOBTlt>(new DtaFOBTlt());
            this.localDataStore.SetDataStore<DtaFOBItm>(new DtaFOBItm());

            // DtaTRList
            this.localDataStore.SetDataStore<DtaTRList>(new DtaTRList());

            // DtaItems
            this.localDataStore.SetDataStore<DtaItems>(new DtaItems());

            // DtaIQStmp
            this.localDataStore.SetDataStore<DtaIQStmp>(new DtaIQStmp());

            // DtaSTMap
            this.localDataStore.SetDataStore<DtaSTMap>(new DtaSTMap());

            // DtaRSRute
            this.localDataStore.SetDataStore<DtaRSRute>(new DtaRSRute());
        }

        /// <summary>
        /// 初期化処理DSAJS105（空席照会を起点に遷移）
        /// </summary>
        private void SetInitializeDataStoreDSAJS105FromSoki()
        {
            // DtaObSokiVacCond
            this.localDataStore.SetDataStore<DtaObSokiVacCond>(new DtaObSokiVacCond());

            // DtaObSokiVacRst
            this.localDataStore.SetDataStore<DtaObSokiVacRst>(new DtaObSokiVacRst());

            // DtaSokiVacRst
            this.localDataStore.SetDataStore<DtaSokiVacRst>(new DtaSokiVacRst());

            // DtaObSokiTrList
            this.localDataStore.SetDataStore<DtaObSokiTrList>(new DtaObSokiTrList());

            // DtaObSokiItems
            this.localDataStore.SetDataStore<DtaObSokiItems>(new DtaObSokiItems());

            // DtaSokiTrList
            this.localDataStore.SetDataStore<DtaSokiTrList>(new DtaSokiTrList());

            // DtaSokiItems
            this.localDataStore.SetDataStore<DtaSokiItems>(new DtaSokiItems());

            // DtaIQStmp
            this.localDataStore.SetDataStore<DtaIQStmp>(new DtaIQStmp());

            // DtaSTMap
            this.localDataStore.SetDataStore<DtaSTMap>(new DtaSTMap());

            // DtaSokiRsChgInfo
            this.localDataStore.SetDataStore<DtaSokiRsChgInfo>(new DtaSokiRsChgInfo());

            // DtaSokiRsInfo
            this.localDataStore.SetDataStore<DtaSokiRsInfo>(new DtaSokiRsInfo());
        }
    }
}
