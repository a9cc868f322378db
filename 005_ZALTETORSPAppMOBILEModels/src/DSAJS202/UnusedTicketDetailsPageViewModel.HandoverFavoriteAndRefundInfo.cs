/*
 * Builds request data for the refund screen from the reservation details held in localDataStore: a
 * seat reservation assignment request (DtuComown), a favorite registration request (DtuSdfvrt) and
 * refund information (DtaRLInfo). The methods pick reservation and payment data from DtaNadtil by
 * its KiboNo. Three of them, SetDtuComown, SetDtuSdfvrt and SetDtaRLInfo, return nothing and leave
 * their result in the store through SetDataStore, so later code must read it from there.
 * SetDtuComown calls SetReservation once per direction found, and SetDtaRLInfo fills different
 * parts of the refund information depending on the event name passed in.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using Reservation = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU.Reservation;
using NumOfPassengers = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU.NumOfPassengers;
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS202
{
    /// <summary>
    /// 払戻事前確定画面のViewModel
    /// </summary>
    public partial class UnusedTicketDetailsPageViewModel : BusinessViewModel
    {
        #region メソッド

        /// <summary>
        /// 座席予約割当要求（StSpDc004）
        /// </summary>
        private void SetDtuComown()
        {
            // DtuComown is taken from the store and edited in place, so only YoyakuNo and
            // Reservations are replaced and its other fields keep what the store already held.
            var dtuComown = this.localDataStore.GetDataStore<DtuComown>();

            var dtaNadtil = this.localDataStore.GetDataStore<DtaNadtil>();

            dtuComown.YoyakuNo = dtaNadtil.YoyakuNo;

            // Holds at most two entries: the outbound one (OfukuKbn "1") first, then the return
            // one (OfukuKbn "2"); when neither exists, Reservations becomes an empty array rather
            // than null.
            var reservations = new List<Reservation>();

            //往路予約情報
            var outboundReservation = dtaNadtil.Reservations.FirstOrDefault(x => x.KiboNo == dtaNadtil.KiboNo && x.OfukuKbn == "1");
            // Each lookup takes only the first reservation matching both the current KiboNo and
            // the direction; a missing direction is skipped rather than sent as an empty entry.
            if (outboundReservation != null)
            {
                reservations.Add(SetReservation(outboundReservation));
            }

            //復路予約情報
            var returnReservation = dtaNadtil.Reservations.FirstOrDefault(x => x.KiboNo == dtaNadtil.KiboNo && x.OfukuKbn == "2");
            if (returnReservation != null)
            {
                reservations.Add(SetReservation(returnReservation));
            }

            dtuComown.Reservations = reservations.ToArray();

            // The method returns nothing, so this write is the only way the built request leaves
            // it.
            this.localDataStore.SetDataStore<DtuComown>(dtuComown);

        }

        /// <summary>
        /// 座席予約割当要求（StSpDc004）予約情報
        /// </summary>
        /// <param name="targetReservation"></param>
        private Reservation SetReservation(NADtilReservation targetReservation)
        {
            // Copies one DtaNadtil reservation into a request Reservation, creating each nested
            // object fresh and filling it field by field; NumOfPassengers and Sections stay unset
            // when the source ones are null, while an empty source Sections gives an empty array.
            var reservation = new Reservation();
            reservation.OfukuKbn = targetReservation.OfukuKbn;

            if (targetReservation.NumOfPassengers != null)
            {
                reservation.NumOfPassengers = new NumOfPassengers();
                reservation.NumOfPassengers.AdultCnt = targetReservation.NumOfPassengers.AdultCnt;
                reservation.NumOfPassengers.ChildCnt = targetReservation.NumOfPassengers.ChildCnt;
            }

            var dtuSections = new List<Section>();
            if (targetReservation.Sections != null)
            {
                foreach (var itemSect in targetReservation.Sections)
                {
                    var dtuSection = new Section();
                    dtuSection.RosenNo = itemSect.RosenNo;
                    dtuSection.TrainIcon = itemSect.TrainIcon;
                    dtuSection.TrainMei = itemSect.TrainMei;
                    dtuSection.DepartEki = itemSect.DepartEki;
                    dtuSection.ArrivalEki = itemSect.ArrivalEki;
                    dtuSection.DateTimeOfUse = itemSect.DateTimeOfUse;
                    dtuSection.DateTimeOfArrival = itemSect.DateTimeOfArrival;
                    // Train and Facility are new objects for every section, and itemSect.Train and
                    // itemSect.Facility are read without a check, so each source section needs
                    // both present.
                    dtuSection.Train = new Train();
                    dtuSection.Facility = new Facility();
                    dtuSection.Train.TrainNo = itemSect.Train.TrainNo;
                    dtuSection.Facility.SetsubiSbt = itemSect.Facility.SetsubiSbt;
                    dtuSection.Facility.KinKitu = itemSect.Facility.KinKitu;
                    dtuSection.Facility.GoshaSkbt = itemSect.Facility.GoshaSkbt;
                    dtuSection.Facility.KosituFutai = itemSect.Facility.KosituFutai;
                    dtuSection.Facility.GcSkbt = itemSect.Facility.GcSkbt;
                    dtuSection.ZoHyoji = itemSect.ZoHyoji;

                    // When the source section has no Seats, the new Section's Seats is never
                    // assigned here.
                    if (itemSect.Seats != null)
                    {
                        // The store and the status are read again for every section that has
                        // seats; CheckStatus is given the field _kiboNo, not dtaNadtil.KiboNo as
                        // used elsewhere in this file.
                        var dtaNadtil = this.localDataStore.GetDataStore<DtaNadtil>();
                        //払戻対象・座席予約割当要求のSeats要素をセットしない理由
                        string status = Functions.CheckStatus(dtaNadtil, _kiboNo);
                        // Seats are dropped only when the status is "C" and ZawarikokaiFlg is
                        // exactly true; any other status or flag value keeps them. Example: status
                        // "C" with the flag true sends Seats as null, while status "C" with the
                        // flag false copies every seat.
                        var hasSeats = true;
                        if (status == "C")
                        {
                            if (dtaNadtil.ZawarikokaiFlg == true)
                            {
                                hasSeats = false;
                            }
                        }

                        if (hasSeats)
                        {
                            // Only GsNo, BlockNo and Retsu are copied for each seat, kept in
                            // source order.
                            var seatArray = new List<Seat>();
                            foreach (var itemSeat in itemSect.Seats)
                            {
                                seatArray.Add(
                                    new Seat()
                                    {
                                        GsNo = itemSeat.GsNo,
                                        BlockNo = itemSeat.BlockNo,
                                        Retsu = itemSeat.Retsu
                                    });
                            }
                            dtuSection.Seats = seatArray.ToArray();
                        }
                        else
                        {
                            dtuSection.Seats = null;
                        }
                    }

                    dtuSections.Add(dtuSection);
                }
                // Assigned inside the null check, so a null source Sections leaves
                // reservation.Sections at its default.
                reservation.Sections = dtuSections.ToArray();
            }

            return reservation;
        }

        /// <summary>
        /// お気に入り情報登録要求（StSpDc003）
        /// </summary>
        private void SetDtuSdfvrt()
        {

            // Builds a single favorite entry from the first reservation matching the current
            // KiboNo, using only its first section, plus passenger, card and payment data.
            var dtaNADtilData = this.localDataStore.GetDataStore<DtaNadtil>();
            var dtaScrStt = this.localDataStore.GetDataStore<DtaScrStt>();
            var dtuUser = this.localDataStore.GetDataStore<DtuUser>();

            var favoriteData = new FavoriteData();
            // Id and FavoriteOrder are set to 0 and the name to empty; this method sets no other
            // value for them.
            favoriteData.Id = 0;
            favoriteData.FavoriteOrder = 0;
            favoriteData.FavoriteName = string.Empty;

            var itemResv = dtaNADtilData.Reservations.FirstOrDefault(x => x.KiboNo == dtaNADtilData.KiboNo);
            // If no reservation matches, the route, train and passenger-count fields keep their
            // defaults while the KippuKbn, payment, passenger and HolidayClub fields below are
            // still filled.
            if (itemResv != null)
            {
                // NumOfPassengers, Sections[0] and its Train, Facility and Frame are read without
                // null checks, so the matched reservation needs at least one section with all of
                // these present.
                favoriteData.Adults = itemResv.NumOfPassengers.AdultCnt;
                favoriteData.Childs = itemResv.NumOfPassengers.ChildCnt;
                favoriteData.JEkiCd = itemResv.Sections[0].JekiCd;
                favoriteData.JEkiMei = itemResv.Sections[0].DepartEki;
                favoriteData.KEkiCd = itemResv.Sections[0].KekiCd;
                favoriteData.KEkiMei = itemResv.Sections[0].ArrivalEki;
                favoriteData.TrainName = itemResv.Sections[0].TrainMei;
                favoriteData.TrainNo = itemResv.Sections[0].Train.TrainNo;
                // Takes the four characters at indexes 8 to 11; the value needs at least 12
                // characters or Substring throws ArgumentOutOfRangeException. Example:
                // "abcdefgh1234" gives "1234".
                favoriteData.DepartureTime = itemResv.Sections[0].DateTimeOfUse.Substring(8, 4);
                favoriteData.ArrivalTime = itemResv.Sections[0].DateTimeOfArrival.Substring(8, 4);
                favoriteData.TravelClassType = itemResv.Sections[0].Facility.SetsubiSbt;
                favoriteData.SmokingSeatType = itemResv.Sections[0].Facility.KinKitu;
                favoriteData.ExtraFacilityType = itemResv.Sections[0].Facility.KosituFutai;
                favoriteData.FloorType = itemResv.Sections[0].Facility.GoshaSkbt;
                favoriteData.GranClassType = itemResv.Sections[0].Facility.GcSkbt;
                favoriteData.WaribikiBunrui = itemResv.Sections[0].WaribikiBunrui;
                favoriteData.WaribikiShubetsu = itemResv.Sections[0].WbSbt;
                favoriteData.RouteName = itemResv.Sections[0].ReshaSbtKanji;
                favoriteData.RyoukinWaribiki = itemResv.Sections[0].RyoukinWaribiki;
                favoriteData.RyoukinKikakuCd = itemResv.Sections[0].RyoukinKikakucd;
                favoriteData.WakuShu = itemResv.Sections[0].Frame.WkSyu;
                favoriteData.WakuNo = itemResv.Sections[0].Frame.WakuNo;
                // Joge is copied only when TrainNo equals 0; any other TrainNo sets it to null.
                if (itemResv.Sections[0].Train?.TrainNo == 0)
                {
                    favoriteData.Joge = itemResv.Sections[0].Train.Joge;
                }
                else
                {
                    favoriteData.Joge = null;
                }

                favoriteData.TrainKana = itemResv.Sections[0].Train.TrainName;
            }

            // KippuKbn is copied only when it is "2" or "3", read from the first section of the
            // first route of the first subscription entry in the screen data; any other value
            // leaves the favorite's KippuKbn at its default.
            if (_entScreenData.UnusedTicketDetailsSubscriptionList[0].RouteList[0].SectionList[0].KippuKbn == "2")
            {
                favoriteData.KippuKbn = "2";
            }
            else if (_entScreenData.UnusedTicketDetailsSubscriptionList[0].RouteList[0].SectionList[0].KippuKbn == "3")
            {
                favoriteData.KippuKbn = "3";
            }

            // The first payment with the current KiboNo supplies OtokyusyoFlg here and CardCnt
            // further down, and is read without a null check, so a matching payment must exist.
            var payment = dtaNADtilData.Payments.FirstOrDefault(x => x.KiboNo == dtaNADtilData.KiboNo);
            favoriteData.OtokyusyoFlg = payment.OtokyusyoFlg;

            // Up to six passengers fill the slots Idi to Idi5 by position; a passenger with an
            // empty Idi leaves its slot unset, and any after the sixth are ignored. Aisho comes
            // from the first user card with the same IDi, or is empty when none matches or the
            // card list is null; IdiKbn is 1 only when JininKbn is "1". Example: three passengers
            // with the second Idi empty fill slots 0 and 2 only.
            if (dtaNADtilData.Passengers != null && dtaNADtilData.Passengers.Count() > 0)
            {
                if (!string.IsNullOrEmpty(dtaNADtilData.Passengers[0].Idi))
                {
                    favoriteData.IdiAisho = dtuUser.SuicaCards?.FirstOrDefault(x => x.IDi == dtaNADtilData.Passengers[0].Idi)?.Aisho ?? string.Empty;
                    favoriteData.Idi = dtaNADtilData.Passengers[0].Idi;
                    favoriteData.IdiKbn = dtaNADtilData.Passengers[0].JininKbn == "1" ? 1 : 0;
                }
                if (dtaNADtilData.Passengers.Count() > 1 && !string.IsNullOrEmpty(dtaNADtilData.Passengers[1].Idi))
                {
                    favoriteData.IdiAisho1 = dtuUser.SuicaCards?.FirstOrDefault(x => x.IDi == dtaNADtilData.Passengers[1].Idi)?.Aisho ?? string.Empty;
                    favoriteData.Idi1 = dtaNADtilData.Passengers[1].Idi;
                    favoriteData.IdiKbn1 = dtaNADtilData.Passengers[1].JininKbn == "1" ? 1 : 0;
                }
                if (dtaNADtilData.Passengers.Count() > 2 && !string.IsNullOrEmpty(dtaNADtilData.Passengers[2].Idi))
                {
                    favoriteData.IdiAisho2 = dtuUser.SuicaCards?.FirstOrDefault(x => x.IDi == dtaNADtilData.Passengers[2].Idi)?.Aisho ?? string.Empty;
                    favoriteData.Idi2 = dtaNADtilData.Passengers[2].Idi;
                    favoriteData.IdiKbn2 = dtaNADtilData.Passengers[2].JininKbn == "1" ? 1 : 0;
                }
                if (dtaNADtilData.Passengers.Count() > 3 && !string.IsNullOrEmpty(dtaNADtilData.Passengers[3].Idi))
                {
                    favoriteData.IdiAisho3 = dtuUser.SuicaCards?.FirstOrDefault(x => x.IDi == dtaNADtilData.Passengers[3].Idi)?.Aisho ?? string.Empty;
                    favoriteData.Idi3 = dtaNADtilData.Passengers[3].Idi;
                    favoriteData.IdiKbn3 = dtaNADtilData.Passengers[3].JininKbn == "1" ? 1 : 0;
                }
                if (dtaNADtilData.Passengers.Count() > 4 && !string.IsNullOrEmpty(dtaNADtilData.Passengers[4].Idi))
                {
                    favoriteData.IdiAisho4 = dtuUser.SuicaCards?.FirstOrDefault(x => x.IDi == dtaNADtilData.Passengers[4].Idi)?.Aisho ?? string.Empty;
                    favoriteData.Idi4 = dtaNADtilData.Passengers[4].Idi;
                    favoriteData.IdiKbn4 = dtaNADtilData.Passengers[4].JininKbn == "1" ? 1 : 0;
                }
                if (dtaNADtilData.Passengers.Count() > 5 && !string.IsNullOrEmpty(dtaNADtilData.Passengers[5].Idi))
                {
                    favoriteData.IdiAisho5 = dtuUser.SuicaCards?.FirstOrDefault(x => x.IDi == dtaNADtilData.Passengers[5].Idi)?.Aisho ?? string.Empty;
                    favoriteData.Idi5 = dtaNADtilData.Passengers[5].Idi;
                    favoriteData.IdiKbn5 = dtaNADtilData.Passengers[5].JininKbn == "1" ? 1 : 0;
                }
            }

            // In the same way, up to six HolidayClub entries fill OtokyuNo to OtokyuNo5 in order;
            // a null or empty array sets none of them, and entries after the sixth are ignored.
            if (dtaNADtilData.HolidayClub != null && dtaNADtilData.HolidayClub.Count() > 0)
            {
                favoriteData.OtokyuNo = dtaNADtilData.HolidayClub[0].OtokyuNo;
                if (dtaNADtilData.HolidayClub.Length > 1)
                {
                    favoriteData.OtokyuNo1 = dtaNADtilData.HolidayClub[1].OtokyuNo;
                }
                if (dtaNADtilData.HolidayClub.Length > 2)
                {
                    favoriteData.OtokyuNo2 = dtaNADtilData.HolidayClub[2].OtokyuNo;
                }
                if (dtaNADtilData.HolidayClub.Length > 3)
                {
                    favoriteData.OtokyuNo3 = dtaNADtilData.HolidayClub[3].OtokyuNo;
                }
                if (dtaNADtilData.HolidayClub.Length > 4)
                {
                    favoriteData.OtokyuNo4 = dtaNADtilData.HolidayClub[4].OtokyuNo;
                }
                if (dtaNADtilData.HolidayClub.Length > 5)
                {
                    favoriteData.OtokyuNo5 = dtaNADtilData.HolidayClub[5].OtokyuNo;
                }
            }

            // CardCnt receives the payment's CardToken value as it stands.
            favoriteData.CardCnt = payment.CardToken;
            // UpdateTime comes from SvDate in the DtaSVDate store.
            favoriteData.UpdateTime = this.localDataStore.GetDataStore<DtaSVDate>().SvDate;

            var favoriteDatas = new List<FavoriteData>();
            favoriteDatas.Add(favoriteData);

            // A new DtuSdfvrt is stored instead of editing the stored one, so any earlier
            // DtuSdfvrt is replaced rather than merged.
            var dtuSdfvrt = new DtuSdfvrt();
            dtuSdfvrt.FavoriteDatas = favoriteDatas.ToArray();
            this.localDataStore.SetDataStore(dtuSdfvrt);
        }

        #endregion メソッド

        /// <summary>
        /// 払戻情報の設定
        /// </summary>
        public void SetDtaRLInfo(string aEventName)
        {
            // Starts from the stored DtaRLInfo and writes it back after the switch for every event
            // name; an unknown name writes it back unchanged.
            var rlInfo = this.localDataStore.GetDataStore<DtaRLInfo>();
            switch (aEventName)
            {
                case EVT_CALLBACK_GET_SVDATE_PROCESS:
                    {
                        // Only when the parent screen is "DSAJS302" is rlInfo replaced by the
                        // DeepCopy result of DtaRRInfo.Rrinfo; otherwise the stored value is
                        // written back unchanged.
                        if (this.localDataStore.GetDataStore<DtaScrStt>().TransitionParent == "DSAJS302")
                        {
                            rlInfo = this.localDataStore.GetDataStore<DtaRRInfo>().Rrinfo.DeepCopy<DtaRLInfo>();
                        }
                    }
                    break;
                // Both events replace ReservationInfo with one built from the reservation number,
                // PNR reference and reservation order in DtaNadtil, with YoyakujyunNo cast to int;
                // ReceiptInfo is left as it is.
                case "JudgeRefundOrCancellation":
                case "CheckChangeICCard_Clicked":
                    {
                        var dtaNadtil = this.localDataStore.GetDataStore<DtaNadtil>();
                        rlInfo.ReservationInfo = new ReservationInfo()
                        {
                            ReservedNumber = dtaNadtil.YoyakuNo,
                            PnrReference = dtaNadtil.PnrRef,
                            OrderOfReserved = (int)dtaNadtil.YoyakujyunNo
                        };
                    }
                    break;
                case "ChangeReservationDetails_Clicked":
                    {
                        var dtaNadtil = this.localDataStore.GetDataStore<DtaNadtil>();
                        // A non-empty ReceiptInfo keeps its array and every element after the
                        // first, and only the first element's ReceiptNumber is overwritten with
                        // UkeNo1; a null or empty array is replaced by a one-element array.
                        // Example: two stored receipts keep the second receipt and get a new
                        // number in the first.
                        if (rlInfo.ReceiptInfo != null && rlInfo.ReceiptInfo.Length > 0)
                        {
                            rlInfo.ReceiptInfo[0].ReceiptNumber = dtaNadtil.UkeNo1;

                        }
                        else
                        {
                            rlInfo.ReceiptInfo = new ReceiptInfo[] {
                                                new ReceiptInfo(
                                                ) { ReceiptNumber = dtaNadtil.UkeNo1
                                                }
                                };

                        }
                        // After the receipt is set, ReservationInfo is rebuilt the same way as for
                        // JudgeRefundOrCancellation.
                        rlInfo.ReservationInfo = new ReservationInfo()
                        {
                            ReservedNumber = dtaNadtil.YoyakuNo,
                            PnrReference = dtaNadtil.PnrRef,
                            OrderOfReserved = (int)dtaNadtil.YoyakujyunNo
                        };
                    }
                    break;
                default:
                    //エラー処理はしない

                    break;
            }

            this.localDataStore.SetDataStore<DtaRLInfo>(rlInfo);
        }


    }
}
