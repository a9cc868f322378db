// Stand-in for the server the app talks to (see README): reservations, payment, lists and details, QR tickets,
// check-in/out, changes, refunds and cancellations, all on the bookings it keeps in memory.
using System.Text;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using DtaReservation = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.Reservation;
using DtaNumOfPassengers = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.NumOfPassengers;

namespace ApiServer
{
    public partial class ApiService
    {
        private void RegisterBooking()
        {
            On("AI-400", call => Reserve(call, "AI-400"));
            On("AI-402", call => Reserve(call, "AI-402"));
            On("AI-403", call => Reserve(call, "AI-403"));
            On("AI-411", ReserveEarly);
            On("AI-412", ChangeEarly);
            // AI-401 申込の予約関連情報：新しい申込（経路つきの DtaRSRute）は AI-400 と同じく予約し、経路がなければ予約を照会する
            On("AI-401", call =>
            {
                if (call.Get<DtaRSRute>()?.RouteInfos?.Any(r => r?.Sections?.Any(x => x?.HcTrain?.Train != null) == true) == true)
                {
                    Reserve(call, "AI-401");
                }
                else
                {
                    call.Put(ReceiptOf(BookingOf(call)));
                }
            });
            // AI-405 / 406 / 410 窓口購入：支払い済みにする
            foreach (var id in new[] { "AI-405", "AI-406", "AI-410" })
            {
                On(id, call =>
                {
                    var booking = BookingOf(call);
                    booking.Paid = true;
                    call.Put(ReceiptOf(booking));
                });
            }
            // AI-407 未完了の申込の返却、AI-408 事前予約の取消、AI-424 予約取消：席を戻す
            foreach (var id in new[] { "AI-407", "AI-408", "AI-424" })
            {
                On(id, call => Cancel(BookingOf(call), "cancelled"));
            }
            On("AI-409", AttachIcCard);
            On("WEB-002", Pay);
            On("WEB-002_Q", Pay);
            On("WEB-002_CHG", Pay);
            On("AI-420", History);
            On("AI-421", call => call.Put(Detail(BookingOf(call))));
            On("AI-422", ChangeSeats);
            On("AI-423", Refund);
            On("AI-425", Receipt);
            On("AI-426", call => call.Put(new DtaNAHtry { Reservations = bookings.Where(Unused).Select(Summary).ToArray() }));
            On("AI-427", call =>
            {
                var booking = BookingOf(call);
                var card = CardOf(call.Get<DtaPYDtil>());
                if (card != null)
                {
                    PaidWith(booking, card);
                }
            });
            On("AI-428", call => call.Put(IssueQrTickets(BookingOf(call))));
            On("AI-429", QrPdf);
            On("AI-520", CheckInOut);
        }

        #region 予約

        private Booking NewBooking(int adults, int children)
        {
            if (adults < 0 || children < 0 || adults + children == 0)
            {
                throw ApiError.BadRequest("人数が正しくありません");
            }
            int seq = ++sequence;
            var booking = new Booking
            {
                Seq = seq,
                PnrRef = "PNR" + seq.ToString("D8"),
                YoyakuNo = (100000 + seq).ToString(),
                ReqUkeNo = "R" + seq.ToString("D8"),
                JiukeNo = "J" + seq.ToString("D7"),
                Adults = adults,
                Children = children,
                CreatedAt = Now,
            };
            return booking;
        }

        /// <summary>区間に席を取る（指定がなければ設備が合う号車の空席から順に）</summary>
        private BookedLeg Seat(Booking booking, Leg leg, string ofukuKbn, string facility, int? coach, List<(int Car, int Row, char Letter)> chosen)
        {
            int count = booking.Adults + booking.Children;
            var booked = new BookedLeg { OfukuKbn = ofukuKbn, Train = leg.Train, From = leg.From, To = leg.To, Departure = leg.Departure, Arrival = leg.Arrival };
            if (chosen.Count > 0)
            {
                if (chosen.Select(c => c.Car).Distinct().Count() != 1 || chosen.Count != count)
                {
                    throw ApiError.BadRequest("席は人数分、同じ号車で指定してください");
                }
                var car = leg.Train.Cars.FirstOrDefault(c => c.No == chosen[0].Car) ?? throw ApiError.BadRequest("号車 " + chosen[0].Car + " はありません");
                foreach (var seat in chosen)
                {
                    if (seat.Row < 1 || seat.Row > car.Rows || !car.Seats.Contains(seat.Letter))
                    {
                        throw ApiError.BadRequest("席 " + seat.Row + seat.Letter + " はありません");
                    }
                    // 乗車変更では、変更前の予約の席は選び直せる
                    if (IsTaken(leg.Departure, leg.Train, car.No, seat.Row, seat.Letter) && booking.Replaces?.Legs.Any(l => l.Train.No == leg.Train.No
                        && l.Departure.Date == leg.Departure.Date && l.Car == car.No && l.Seats.Contains((seat.Row, seat.Letter))) != true)
                    {
                        throw ApiError.Refused("0301", car.No + "号車 " + seat.Row + seat.Letter + " は予約済みです");
                    }
                }
                booked.Car = car.No;
                booked.Facility = car.Facility;
                booked.Seats = chosen.Select(c => (c.Row, c.Letter)).ToList();
            }
            else
            {
                var cars = leg.Train.Cars.Where(c => coach == null || coach == 0 ? c.Facility == Or(facility, "3") : c.No == coach);
                foreach (var car in cars)
                {
                    var free = Enumerable.Range(1, car.Rows).SelectMany(row => car.Seats.Select(letter => (row, letter)))
                        .Where(s => !IsTaken(leg.Departure, leg.Train, car.No, s.row, s.letter)).Take(count).ToList();
                    if (free.Count == count)
                    {
                        booked.Car = car.No;
                        booked.Facility = car.Facility;
                        booked.Seats = free;
                        break;
                    }
                }
                if (booked.Seats.Count == 0)
                {
                    throw ApiError.Refused("0302", leg.Train.FullName + " に空席がありません");
                }
            }
            booked.Km = data.Km(leg.Train, leg.From, leg.To);
            booked.AdultUnchin = data.Unchin(booked.Km);
            booked.AdultRyokin = data.Ryokin(booked.Km, booked.Facility);
            booked.ChildPrice = data.Child(booked.AdultUnchin) + data.Child(booked.AdultRyokin);
            return booked;
        }

        private static List<(int, int, char)> Chosen(IEnumerable<SeatSelection> selections)
        {
            var seats = new List<(int, int, char)>();
            foreach (var s in selections ?? Enumerable.Empty<SeatSelection>())
            {
                var flags = new[] { s.ASeki, s.BSeki, s.CSeki, s.DSeki, s.ESeki, s.FSeki };
                for (int i = 0; i < flags.Length; i++)
                {
                    if (flags[i] == true)
                    {
                        seats.Add((s.GoshaNo ?? 0, s.BlockNo ?? 0, "ABCDEF"[i]));
                    }
                }
            }
            return seats;
        }

        private static List<(int, int, char)> Chosen(IEnumerable<RCSeatSeatSelection> selections) =>
            Chosen(selections?.Select(s => new SeatSelection { GoshaNo = s.GoshaNo, BlockNo = s.BlockNo, ASeki = s.ASeki, BSeki = s.BSeki, CSeki = s.CSeki, DSeki = s.DSeki, ESeki = s.ESeki, FSeki = s.FSeki }));

        /// <summary>経路の1区間の列車に席を取る（指定がなければ空席から）</summary>
        private BookedLeg SeatSection(Booking booking, RouteInfo info, RSRuteSection section)
        {
            var train = section.HcTrain?.Train ?? throw ApiError.BadRequest("hcTrain.train がありません");
            DateTime date = ParseTime(Or(section.DepartYYMMDD, info.DepartYYMMDD), "departYYMMDD");
            var leg = FindLeg(train.TrainNo, Or(section.JEkiCd, info.departEkiCd), Or(section.KEkiCd, info.ArrivalEkiCd), date);
            var request = section.HcTrain.SeatRequest;
            string facility = Or(request?.Facility?.SetsubiSbt, section.HcTrain.SeatSelection?.FirstOrDefault()?.Facility?.SetsubiSbt);
            return Seat(booking, leg, Or(info.OfukuKbn, "1"), facility, request?.CoachNumber, Chosen(section.HcTrain.SeatSelection));
        }

        /// <summary>AI-400 / 402 / 403 指定席の予約</summary>
        private void Reserve(ApiCall call, string apiId)
        {
            var route = call.Need<DtaRSRute>();
            // 乗車変更（202 → 203 → 112）：送られた DtaRLInfo が指す予約の、変更前の金額と手数料も答える
            var named = call.Get<DtaRLInfo>();
            string changing = Or(named?.ReceiptInfo?.FirstOrDefault(r => !string.IsNullOrEmpty(r?.PnrReference))?.PnrReference, named?.ReservationInfo?.PnrReference);
            var before = bookings.FirstOrDefault(b => b.Active && b.PnrRef == changing);
            // 112 が AI-400 を呼ぶのは乗車変更のときだけ（新しい申込は AI-401）。座席位置の変更は、座席表（108）で選び直した席を
            // DtaRCSeat で送ってくる：変更する予約の列車に、その席（選び直さなかった列車は元の席）を取る
            var reseats = before == null || apiId != "AI-400" ? null : call.Get<DtaRCSeat>()?.RouteInfos?
                .Where(r => r?.Sections?.Any(x => Chosen(x?.HcTrain?.SeatSelections).Count > 0) == true).ToList();
            bool reseat = reseats?.Count > 0;
            if (!reseat && (route.RouteInfos == null || route.RouteInfos.Length == 0))
            {
                throw ApiError.BadRequest("routeInfos がありません");
            }
            var booking = reseat ? NewBooking(before.Adults, before.Children) : NewBooking(route.NumOfPassengers?.AdultCnt ?? 0, route.NumOfPassengers?.ChildCnt ?? 0);
            // 支払いで変更前の予約を取り消す（その席は選び直せる）
            booking.Replaces = apiId == "AI-400" ? before : null;
            if (reseat)
            {
                foreach (var leg in before.Legs)
                {
                    int rosenNo = before.Legs.Where(l => l.OfukuKbn == leg.OfukuKbn).ToList().IndexOf(leg) + 1;
                    var chosen = Chosen(reseats.Where(r => Or(r.OfukuKbn, "1") == leg.OfukuKbn).SelectMany(r => r.Sections)
                        .FirstOrDefault(x => x?.RosenNo == rosenNo)?.HcTrain?.SeatSelections);
                    booking.Legs.Add(Seat(booking, new Leg { Train = leg.Train, From = leg.From, To = leg.To, Departure = leg.Departure, Arrival = leg.Arrival },
                        leg.OfukuKbn, leg.Facility, leg.Car, chosen.Count > 0 ? chosen : leg.Seats.Select(x => (leg.Car, x.Row, x.Letter)).ToList()));
                }
            }
            else
            {
                foreach (var info in route.RouteInfos)
                {
                    foreach (var section in info.Sections ?? Array.Empty<RSRuteSection>())
                    {
                        booking.Legs.Add(SeatSection(booking, info, section));
                    }
                }
            }
            if (booking.Legs.Count == 0)
            {
                throw ApiError.BadRequest("予約する列車がありません");
            }
            booking.Qr = reseat ? before.Qr : route.QrTicketFlg == "1";
            if (before != null)
            {
                call.Put(ChangeResult(before));
            }
            bookings.Add(booking);
            var result = ReservationResult(booking);
            if (apiId == "AI-402")
            {
                call.Put(new DtaRNRslt { NumOfPassengers = result.NumOfPassengers, UnitRyokin = result.UnitRyokin, TotalRyokin = result.TotalRyokin });
            }
            else if (apiId == "AI-403")
            {
                call.Put(new DtaRARslt { NumOfPassengers = result.NumOfPassengers, UnitRyokin = result.UnitRyokin, TotalRyokin = result.TotalRyokin });
            }
            else
            {
                call.Put(result);
            }
            if (apiId != "AI-402")
            {
                call.Put(ReceiptOf(booking));
            }
        }

        /// <summary>AI-400 の結果</summary>
        private DtaRSRslt ReservationResult(Booking booking)
        {
            int adultTotal = booking.Legs.Sum(l => l.AdultPrice), childTotal = booking.Legs.Sum(l => l.ChildPrice);
            int passengers = booking.Adults + booking.Children;
            return new DtaRSRslt
            {
                NumOfPassengers = new DtaNumOfPassengers { AdultCnt = booking.Adults, ChildCnt = booking.Children },
                UnitRyokin = new UnitRyokin { AdultUnitRyokin = adultTotal, ChildUnitRyokin = childTotal },
                TotalRyokin = new TotalRyokin { AdultTotalRyokin = adultTotal * booking.Adults, ChildTotalRyokin = childTotal * booking.Children, TotalShiharai = booking.Total },
                Point = new RSRsltPoint { PointTnk = (int)(adultTotal * data.Fare.PointRate), PointNinzu = passengers, TotalPoint = (int)(booking.Total * data.Fare.PointRate) },
                Mv = "",
                RouteInfos = booking.Legs.GroupBy(l => l.OfukuKbn).Select(g =>
                {
                    var legs = g.ToList();
                    return new RSRsltRouteInfo
                    {
                        OfukuKbn = g.Key,
                        StrainCnt = legs.Count,
                        Sections = legs.Select((l, i) => new RSRsltSection
                        {
                            DepartYYMMDD = l.Departure.ToString("yyyyMMdd"),
                            DepartTHHMM = l.Departure.ToString("HHmm"),
                            ArrivalTHHMM = l.Arrival.ToString("HHmm"),
                            DepartEki = data.Station(l.From).Name,
                            ArrivalEki = data.Station(l.To).Name,
                            STrainsKbn = "1",
                            RosenNo = i + 1,
                            RosenANS = "0",
                            TrainSbtName = l.Train.Type,
                            RosenTrainName = l.Train.FullName,
                        }).ToArray(),
                        HcTrain = legs.Select((l, i) => new RSRsltHcTrain
                        {
                            TrainBan = i + 1,
                            RosenNoS = i + 1,
                            RosenNoE = i + 1,
                            TrainSbt = TrainKbn(data.LineOf(l.Train)),
                            ZoHyoji = NORMAL_CAR,
                            Train = new RSRsltTrain { Joge = l.Train.Joge, TrainName = l.Train.Name, TrainNo = l.Train.No.ToString() },
                            Facility = new RSRsltFacility { SetsubiSbt = l.Facility, Kinkitu = "1", GoshaSkbt = "", KosituFutai = null },
                            GsNo = l.Car,
                            WbName = "",
                            RyokinkenSbt = "1",
                            Seats = l.Seats.GroupBy(s => s.Row).Select(r => new RSRsltSeat
                            {
                                BlockNo = r.Key,
                                ZasekiA = r.Any(s => s.Letter == 'A') ? "A" : null,
                                ZasekiB = r.Any(s => s.Letter == 'B') ? "B" : null,
                                ZasekiC = r.Any(s => s.Letter == 'C') ? "C" : null,
                                ZasekiD = r.Any(s => s.Letter == 'D') ? "D" : null,
                                ZasekiE = r.Any(s => s.Letter == 'E') ? "E" : null,
                                ZasekiF = r.Any(s => s.Letter == 'F') ? "F" : null,
                            }).ToArray(),
                        }).ToArray(),
                        Tickets = new[]
                        {
                            new RSRsltTicket
                            {
                                RosenNoB = 1, RosenNoE = legs.Count, DepartEki = data.Station(legs[0].From).Name, ArrivalEki = data.Station(legs[^1].To).Name,
                                // 運賃・料金は人数分の合計（画面が人数で割って1人分を出す）
                                Unchin = new Unchin { AdultUnchin = legs.Sum(l => l.AdultUnchin) * booking.Adults, ChildUnchin = legs.Sum(l => data.Child(l.AdultUnchin)) * booking.Children },
                                YuKikan = 1, EkTei = ApiData.Tenths(legs.Sum(l => l.Km)), OfukuWB = "",
                            },
                        },
                        ExTickets = legs.Select((l, i) => new RSRsltExTicket
                        {
                            RosenNoB = i + 1,
                            RosenNoE = i + 1,
                            StrainKbn = "1",
                            Ryokin = new RSRsltRyokin { AdultRyokin = l.AdultRyokin * booking.Adults, ChildRyokin = data.Child(l.AdultRyokin) * booking.Children },
                        }).ToArray(),
                    };
                }).ToArray(),
                Passengers = Enumerable.Range(1, passengers).Select(n => new RSRsltPassenger { JininKbn = n <= booking.Adults ? "1" : "2", JininNo = n }).ToArray(),
            };
        }

        /// <summary>予約の識別情報（DtaRLInfo）</summary>
        private DtaRLInfo ReceiptOf(Booking booking) => new DtaRLInfo
        {
            // 付与予定ポイント（区間ごと、往復区分と路線番号つき）
            PointInfo = new PointInfo
            {
                GetPoints = (int)(booking.Total * data.Fare.PointRate),
                BonusPoints = 0,
                FuyoPointErrFlg = false,
                PaymentType = "1",
                Processes = booking.Legs.GroupBy(l => l.OfukuKbn).SelectMany(g => g.Select((l, i) => new Process
                {
                    RoundTripType = g.Key,
                    StartSectionNumber = i + 1,
                    EndSectionNumber = i + 1,
                    UnitPoints = new UnitPoints { Adult = (int)(l.AdultPrice * data.Fare.PointRate), Child = (int)(l.ChildPrice * data.Fare.PointRate) },
                    BonusUnitPoints = Array.Empty<BonusUnitPoints>(),
                    PointFlg = true,
                })).ToArray(),
            },
            ReceiptInfo = new[]
            {
                new ReceiptInfo
                {
                    ReceiptNumber = booking.ReqUkeNo,
                    ReservedNumber = booking.YoyakuNo,
                    PnrReference = booking.PnrRef,
                    OrderOfReserved = 1,
                    ReservedInAdvanceNumber = "",
                    ReservedInNightyNumber = "",
                    DateOfUse = booking.DateOfUse,
                    Subcode = "",
                    Comment = "",
                },
            },
            ReservationInfo = new ReservationInfo { PnrReference = booking.PnrRef, ReservedNumber = booking.YoyakuNo, OrderOfReserved = 1 },
            ReservationInfoForCheckInUse = new[] { new ReservationInfoForCheckInUse { PnrReference = booking.PnrRef, DateOfUse = booking.DateOfUse } },
            DateOfUseInfo = new[] { new DateOfUseInfo { DateOfUse = booking.DateOfUse } },
        };

        /// <summary>
        /// 送られた DtaWebCheckinOut・DtaTKRcpt、または DtaRLInfo が指す予約。
        /// アプリは予約詳細（AI-421）には選んだ予約を receiptInfo に、予約への操作（支払い・変更・払戻・QR発行など）には
        /// reservationInfo に入れて送り、もう一方には前の予約が残っていることがあるので、API ごとに先に見る方を変える。
        /// 予約番号のない受付番号だけの receiptInfo（AI-407 の未完了の申込）は受付番号で探す
        /// </summary>
        private Booking BookingOf(ApiCall call)
        {
            var info = call.Get<DtaRLInfo>();
            var receipt = info?.ReceiptInfo?.FirstOrDefault(r => r != null);
            if (receipt != null && string.IsNullOrEmpty(receipt.PnrReference) && !string.IsNullOrEmpty(receipt.ReceiptNumber))
            {
                return bookings.FirstOrDefault(b => b.ReqUkeNo == receipt.ReceiptNumber)
                    ?? throw ApiError.Refused("0404", "予約が見つかりません: " + receipt.ReceiptNumber);
            }
            bool detail = call.ApiId == "AI-421";
            string receiptPnr = info?.ReceiptInfo?.FirstOrDefault(r => !string.IsNullOrEmpty(r?.PnrReference))?.PnrReference;
            string reservationPnr = info?.ReservationInfo?.PnrReference;
            string pnr = Or(call.Get<DtaWebCheckinOut>()?.PnrReference,
                call.Get<DtaTKRcpt>()?.PnrReference,
                detail ? receiptPnr : reservationPnr,
                detail ? reservationPnr : receiptPnr,
                info?.ReservationInfoForCheckInUse?.FirstOrDefault(r => !string.IsNullOrEmpty(r?.PnrReference))?.PnrReference,
                call.Query["pnrReference"]);
            string yoyakuNo = Or(call.Get<DtaWebCheckinOut>()?.ReservedNumber,
                detail ? receipt?.ReservedNumber : info?.ReservationInfo?.ReservedNumber,
                detail ? info?.ReservationInfo?.ReservedNumber : receipt?.ReservedNumber);
            if (string.IsNullOrEmpty(pnr) && string.IsNullOrEmpty(yoyakuNo))
            {
                throw ApiError.BadRequest("予約の指定（pnrReference）がありません");
            }
            return FindBooking(pnr, yoyakuNo);
        }

        private void Cancel(Booking booking, string status)
        {
            if (!booking.Active)
            {
                throw ApiError.Refused("0410", "この予約は取り消し済みです");
            }
            if (booking.Entered)
            {
                throw ApiError.Refused("0411", "入場済みの予約は取り消せません");
            }
            booking.Status = status;
        }

        #endregion

        #region 早特

        /// <summary>AI-411 早特の予約</summary>
        private void ReserveEarly(ApiCall call)
        {
            var info = call.Need<DtaSokiRsInfo>();
            var booking = NewBooking(info.Adult, info.Child);
            booking.Early = true;
            foreach (var kukan in info.RyokinKukanArray ?? Array.Empty<RsRyokinKukanArray>())
            {
                var leg = FindLeg(kukan.TrainNo, kukan.JekiCd, kukan.KekiCd, new DateTime(kukan.JousyaYy, kukan.JousyaMm, kukan.JousyaDd));
                booking.Legs.Add(Early(Seat(booking, leg, "1", kukan.SetsubiSbt, null, new List<(int, int, char)>())));
            }
            if (booking.Legs.Count == 0)
            {
                throw ApiError.BadRequest("ryokinKukanArray がありません");
            }
            bookings.Add(booking);
            call.Put(new DtaSokiRsRst
            {
                YoyakuKanrenInfo = new YoyakuKanrenInfo { YoyakuNo = booking.YoyakuNo, PnrRef = booking.PnrRef, YoyakujyunNo = 1, EkinetUketoriCd = booking.JiukeNo },
                UketsukeBangoKanrenInfoArray = new[] { new UketsukeBangoKanrenInfoArray { UkeNo = booking.ReqUkeNo } },
                KoteiTaniInfo = EarlyPrices(booking),
            });
        }

        /// <summary>早特の料金（AI-311 の見積と同じ割引）</summary>
        private BookedLeg Early(BookedLeg leg)
        {
            leg.AdultRyokin = (int)(Math.Floor(leg.AdultRyokin * (1 - EARLY_DISCOUNT) / 10) * 10);
            leg.ChildPrice = data.Child(leg.AdultUnchin) + data.Child(leg.AdultRyokin);
            return leg;
        }

        private KoteiTaniInfo EarlyPrices(Booking booking)
        {
            int adult = booking.Legs.Sum(l => l.AdultPrice), child = booking.Legs.Sum(l => l.ChildPrice);
            return new KoteiTaniInfo
            {
                AdultCnt = booking.Adults,
                ChildCnt = booking.Children,
                AdultTnk = adult,
                ChildTnk = child,
                AdultTotal = adult * booking.Adults,
                ChildTotal = child * booking.Children,
                Total = booking.Total,
                Mv = "",
                RosenKaitoCnt = booking.Legs.Count,
                HMaisu = booking.Adults + booking.Children,
                CustName = data.Member.User.FamilyName + " " + data.Member.User.FirstName,
                SectionInfo = new SectionInfo
                {
                    RosenInfoArray = booking.Legs.Select((l, i) => new RosenInfoArray
                    {
                        KukanSeqNo = i + 1,
                        JoshaYy = l.Departure.Year, JoshaMm = l.Departure.Month, JoshaDd = l.Departure.Day,
                        DeparttHh = l.Departure.Hour, DeparttMm = l.Departure.Minute, DepartEki = data.Station(l.From).Name,
                        ArrivaltHh = l.Arrival.Hour, ArrivaltMm = l.Arrival.Minute, ArrivalEki = data.Station(l.To).Name,
                        STrainSkbn = "1", TrainSbtName = l.Train.Type, RosenTrainName = l.Train.FullName,
                    }).ToArray(),
                },
            };
        }

        /// <summary>AI-412 早特の乗車変更：新しい列車・席に取り直す</summary>
        private void ChangeEarly(ApiCall call)
        {
            var info = call.Need<DtaSokiRsChgInfo>();
            var booking = FindBooking(info.PnrRef, info.YoyakuNo);
            if (!booking.Active)
            {
                throw ApiError.Refused("0410", "この予約は取り消し済みです");
            }
            var legs = new List<BookedLeg>();
            var old = booking.Legs;
            booking.Legs = new List<BookedLeg>();
            try
            {
                foreach (var kukan in info.RyokinKukanInfoArray ?? Array.Empty<RyokinKukanInfoArray>())
                {
                    var leg = FindLeg(kukan.TrainNo, kukan.JekiCd, kukan.KekiCd, new DateTime(kukan.JousyaYy, kukan.JousyaMm, kukan.JousyaDd));
                    var chosen = (info.RyokinkenZasekiInfoArray ?? Array.Empty<RyokinkenZasekiInfoArray>()).Where(z => z.KukanSeqNo == kukan.KukanSeqNo)
                        .SelectMany(z => new[] { z.ASeki, z.BSeki, z.CSeki, z.DSeki, z.ESeki, z.FSeki }.Select((f, i) => (f, i)).Where(x => x.f == true)
                            .Select(x => (kukan.GoshanoShitei ?? 0, int.Parse(z.BlockNo), "ABCDEF"[x.i]))).ToList();
                    legs.Add(Early(Seat(booking, leg, "1", kukan.SetsubiSbt, kukan.GoshanoShitei, chosen)));
                }
            }
            finally
            {
                booking.Legs = old;
            }
            if (legs.Count == 0)
            {
                throw ApiError.BadRequest("ryokinKukanInfoArray がありません");
            }
            booking.Legs = legs;
            var prices = EarlyPrices(booking);
            call.Put(new DtaSokiRsChgRst
            {
                YoyakuKanrenInfo = new RsChgYoyakuKanrenInfo { YoyakuNo = booking.YoyakuNo, PnrRef = booking.PnrRef, YoyakujyunNo = 1, EkinetUketoriCd = booking.JiukeNo },
                UketsukeBangoKanrenInfoArray = new[] { new RsChgUketsukeBangoKanrenInfoArray { UkeNo = booking.ReqUkeNo } },
                KoteiTaniInfo = new RsChgKoteiTaniInfo
                {
                    AdultCnt = prices.AdultCnt, ChildCnt = prices.ChildCnt, AdultTnk = prices.AdultTnk, ChildTnk = prices.ChildTnk,
                    AdultTotal = prices.AdultTotal, ChildTotal = prices.ChildTotal, Total = prices.Total, Mv = "",
                    RosenKaitoCnt = prices.RosenKaitoCnt, HMaisu = prices.HMaisu, CustName = prices.CustName,
                },
            });
        }

        #endregion

        #region 支払い・変更・払戻

        /// <summary>会員のクレジットカード（カード番号の通番で選ぶ。なければ1枚目）</summary>
        private CreditCardRow CardOf(DtaPYDtil payment)
        {
            string cardCnt = payment?.AdditionalInfo?.CardCnt;
            var card = data.Member.CreditCards.FirstOrDefault(c => string.IsNullOrEmpty(cardCnt) || c.CardCnt == cardCnt);
            return card == null ? null : new CreditCardRow(card.CardCnt, card.CardBrand, card.YukokigenYY, card.YukokigenMM);
        }

        private record CreditCardRow(string CardCnt, string CardBrand, int YY, int MM);

        private static void PaidWith(Booking booking, CreditCardRow card)
        {
            booking.CardBrand = card.CardBrand;
            booking.CardCnt = card.CardCnt;
            booking.CardYY = card.YY;
            booking.CardMM = card.MM;
        }

        /// <summary>WEB-002 決済：有効なカードで支払い済みにする</summary>
        private void Pay(ApiCall call)
        {
            var booking = BookingOf(call);
            var payment = call.Get<DtaPYDtil>();
            var card = CardOf(payment) ?? throw ApiError.Refused("0700", "このクレジットカードは登録されていません");
            var now = Now;
            if (2000 + card.YY < now.Year || 2000 + card.YY == now.Year && card.MM < now.Month)
            {
                throw ApiError.Refused("0701", "クレジットカードの有効期限が切れています");
            }
            string secCode = payment?.AdditionalInfo?.SecCode;
            if (!string.IsNullOrEmpty(secCode) && secCode != data.Member.SecCode)
            {
                throw ApiError.Refused("0702", "セキュリティコードが違います");
            }
            if (!booking.Active)
            {
                throw ApiError.Refused("0410", "この予約は取り消し済みです");
            }
            booking.Paid = true;
            PaidWith(booking, card);
            // 乗車変更：変更前の予約を取り消して席を戻す（手数料なし）
            if (booking.Replaces?.Active == true)
            {
                booking.Replaces.Status = "cancelled";
            }
            booking.Qr |= call.ApiId.Equals("WEB-002_Q", StringComparison.OrdinalIgnoreCase);
            var receipt = ReceiptOf(booking);
            call.Put(receipt);
            call.Put(new DtaRRInfo { Rrinfo = receipt });
        }

        /// <summary>AI-422 予約変更：列車・時刻の変更は DtaRSRute の列車と席に移し、席の変更は DtaRCSeat の席指定で席を取り直す</summary>
        private void ChangeSeats(ApiCall call)
        {
            var booking = BookingOf(call);
            var change = call.Need<DtaRCSeat>();
            if (!booking.Active)
            {
                throw ApiError.Refused("0410", "この予約は取り消し済みです");
            }
            var before = ChangeResult(booking);
            // 操作コード "3101"/"3102" は列車・時刻の変更：新しい列車と席は座席表（108）が DtaRSRute に置いた経路
            // （経路がなく席の指定だけなら直前の座席表の照会（AI-302）の列車）。ほかは同じ列車で席だけ取り直す
            bool trainChange = TRAIN_CHANGE_OPCODES.Contains(Or(call.Get<DtaRLInfo>()?.OpCode, call.Request.OpCode));
            var routes = (trainChange ? call.Get<DtaRSRute>()?.RouteInfos : null)?.Where(r => r?.Sections?.Any(x => x?.HcTrain?.Train != null) == true).ToList() ?? new List<RouteInfo>();
            if (routes.Count == 0 && change.RouteInfos?.Any(r => r?.Sections?.Length > 0) != true)
            {
                throw ApiError.Refused("0303", "変更する列車・座席がありません");
            }
            foreach (var info in routes)
            {
                var legs = booking.Legs.Where(l => l.OfukuKbn == Or(info.OfukuKbn, "1")).ToList();
                if (legs.Count == 0)
                {
                    throw ApiError.BadRequest("変更する往復区分 " + info.OfukuKbn + " の列車はありません");
                }
                // 変更前の席は空けてから取り直す（同じ列車の別の席にも移れる）
                var seats = legs.Select(l => l.Seats).ToList();
                legs.ForEach(l => l.Seats = new List<(int, char)>());
                try
                {
                    var moved = info.Sections.Select(section => SeatSection(booking, info, section)).ToList();
                    booking.Legs.InsertRange(booking.Legs.IndexOf(legs[0]), moved);
                    booking.Legs.RemoveAll(legs.Contains);
                }
                catch
                {
                    for (int i = 0; i < legs.Count; i++)
                    {
                        legs[i].Seats = seats[i];
                    }
                    throw;
                }
            }
            if (routes.Count == 0 && trainChange && lastSeatQuery == null)
            {
                throw ApiError.BadRequest("変更後の列車（AI-302 の座席表）がありません");
            }
            foreach (var route in routes.Count > 0 ? Array.Empty<RCSeatRouteInfo>() : change.RouteInfos ?? Array.Empty<RCSeatRouteInfo>())
            {
                var legs = booking.Legs.Where(l => l.OfukuKbn == Or(route.OfukuKbn, "1")).ToList();
                foreach (var section in route.Sections ?? Array.Empty<RCSeatSection>())
                {
                    if (section.RosenNo < 1 || section.RosenNo > legs.Count || section.HcTrain == null)
                    {
                        throw ApiError.BadRequest("変更する区間 " + section.RosenNo + " はありません");
                    }
                    var target = legs[section.RosenNo - 1];
                    var chosen = Chosen(section.HcTrain.SeatSelections);
                    var seats = target.Seats;
                    target.Seats = new List<(int, char)>();
                    try
                    {
                        var leg = trainChange
                            ? FindLeg(lastSeatQuery.TrainNo, Or(lastSeatQuery.From, target.From), Or(lastSeatQuery.To, target.To), lastSeatQuery.Date)
                            : new Leg { Train = target.Train, From = target.From, To = target.To, Departure = target.Departure, Arrival = target.Arrival };
                        var car = leg.Train.Cars.FirstOrDefault(c => c.No == section.HcTrain.GoshaNo);
                        var renewed = Seat(booking, leg, target.OfukuKbn, car?.Facility ?? target.Facility, section.HcTrain.GoshaNo, chosen);
                        booking.Legs[booking.Legs.IndexOf(target)] = renewed;
                    }
                    catch
                    {
                        target.Seats = seats;
                        throw;
                    }
                }
            }
            call.Put(before);
            // 列車・時刻の変更は、移した予約の内容（最終確認 172 が新しい列車と席を見せる）も答える
            if (routes.Count > 0)
            {
                call.Put(ReservationResult(booking));
            }
            call.Put(ReceiptOf(booking));
        }

        /// <summary>予約変更の操作コードのうち、列車・時刻の変更（"3103"/"3104" は席の変更）</summary>
        private static readonly string[] TRAIN_CHANGE_OPCODES = { "3101", "3102" };

        /// <summary>乗車変更の手数料（1人あたり。変更前の乗車変更は無料）</summary>
        private const int CHANGE_FEE = 0;

        /// <summary>変更前の予約の金額・人数と変更の手数料（AI-422、乗車変更の AI-400）</summary>
        private DtaRCRslt ChangeResult(Booking before)
        {
            int adult = before.Legs.Sum(l => l.AdultPrice), child = before.Legs.Sum(l => l.ChildPrice);
            return new DtaRCRslt
            {
                UnitPriceOfBefore = new UnitPriceOfBefore { BefAdultTnk = adult, BefChildTnk = child },
                TotalPriceOfBefore = new TotalPriceOfBefore { BefAdultTotal = adult * before.Adults, BefChildTotal = child * before.Children, BefTotal = before.Total },
                RefundNumber = new RefundNumber { RefundAdult = before.Adults, RefundChild = before.Children },
                UnitFee = new UnitFee { TesuAdult = CHANGE_FEE, TesuChild = CHANGE_FEE },
                HaraiPoint = new HaraiPoint { HaraiPointTnk = 0, HaraiPointSu = 0, HaraiPointGk = 0 },
                BeforeInfos = Array.Empty<BeforeInfo>(),
            };
        }

        /// <summary>払戻手数料（1人あたり）</summary>
        private const int REFUND_FEE = 340;

        /// <summary>払戻の操作コード "1501"：払戻額の照会だけ（確認画面）。ほかは払い戻す</summary>
        private const string OPCODE_REFUND_QUOTE = "1501";

        /// <summary>AI-423 払戻：手数料を引いて払い戻し、席を戻す（照会なら金額だけ）</summary>
        private void Refund(ApiCall call)
        {
            var booking = BookingOf(call);
            if (!booking.Paid)
            {
                throw ApiError.Refused("0412", "支払い前の予約は払い戻せません。取消してください");
            }
            if (Or(call.Get<DtaRLInfo>()?.OpCode, call.Request.OpCode) == OPCODE_REFUND_QUOTE)
            {
                if (!booking.Active)
                {
                    throw ApiError.Refused("0410", "この予約は取り消し済みです");
                }
            }
            else
            {
                Cancel(booking, "refunded");
            }
            int passengers = booking.Adults + booking.Children;
            int fee = REFUND_FEE * passengers;
            // 払戻区分（"1" おとなの払戻額、"2" こどもの払戻額、"4" おとなの手数料、"5" こどもの手数料。金額は1人分、人数つき）
            var sections = new List<RefundSection>
            {
                new RefundSection { HaraimodoshiKbn = "1", KingakuPoint = booking.Legs.Sum(l => l.AdultPrice), Ninzu = booking.Adults },
                new RefundSection { HaraimodoshiKbn = "2", KingakuPoint = booking.Legs.Sum(l => l.ChildPrice), Ninzu = booking.Children },
                new RefundSection { HaraimodoshiKbn = "4", KingakuPoint = REFUND_FEE, Ninzu = booking.Adults },
                new RefundSection { HaraimodoshiKbn = "5", KingakuPoint = REFUND_FEE, Ninzu = booking.Children },
            };
            call.Put(new DtaRfrslt
            {
                TotalGaku = new TotalGaku { TotalUri = booking.Total, TotalModoshi = booking.Total, TotalTesu = fee, Sashihiki = booking.Total - fee, Total = booking.Total - fee },
                IchibuharaiFlg = "0",
                Processes = Array.Empty<RFRsltProcess>(),
                RefundSections = sections.Where(x => x.Ninzu > 0).ToArray(),
            });
            call.Put(new DtaRRInfo { Rrinfo = ReceiptOf(booking) });
        }

        /// <summary>AI-409 ICカードのひもづけ</summary>
        private void AttachIcCard(ApiCall call)
        {
            var attach = call.Need<DtaICAtch>();
            // ひもづける予約（DtaRLInfo）が送られて来なければ、カードを確かめるだけにする
            var info = call.Get<DtaRLInfo>();
            var booking = Or(info?.ReservationInfo?.PnrReference, info?.ReceiptInfo?.FirstOrDefault()?.PnrReference) == null ? null : BookingOf(call);
            var statuses = new List<ICAtrsAttachStatusInfo>();
            foreach (var passenger in attach.Passengers ?? Array.Empty<ICAtchPassenger>())
            {
                // 状態 "1" ひもづけ済み、"2" 利用できないICカード
                bool known = data.IsIcCardNo(passenger.Idi);
                statuses.Add(new ICAtrsAttachStatusInfo { IdI = passenger.Idi, Status = known ? "1" : "2" });
                if (known && attach.HimozukeKbn && booking != null)
                {
                    // 座席ごとにひもづける：お客様の番号は各列車の席の並び順（席が送られなければ乗車人員の番号）
                    var numbers = new List<int> { passenger.JininNo };
                    if (passenger.Seats?.Length > 0)
                    {
                        numbers = passenger.Seats.Select(seat => booking.Legs.FirstOrDefault(l => l.OfukuKbn == Or(seat.OfukuKbn, "1") && l.Train.No == seat.TrainNo && l.Car == seat.GoshaNo)
                            ?.Seats.IndexOf((seat.BlockNo, Or(seat.ZasekiIchi, " ")[0])) ?? -1).Where(i => i >= 0).Select(i => i + 1).ToList();
                    }
                    foreach (int jininNo in numbers)
                    {
                        booking.IcCards[jininNo] = passenger.Idi;
                    }
                }
            }
            call.Put(new DtaICAtrs { AttachStatusInfos = statuses.ToArray() });
        }

        #endregion

        #region 一覧・詳細

        /// <summary>未使用の予約（取り消されておらず、まだ着いていない）</summary>
        private static bool Unused(Booking booking) => booking.Active && !booking.Used && booking.Legs[^1].Arrival >= Now;

        /// <summary>一覧の1件（DtaNAHtry.reservations）</summary>
        private DtaReservation Summary(Booking b)
        {
            var first = b.Legs[0];
            var last = b.Legs.Where(l => l.OfukuKbn == first.OfukuKbn).Last();
            return new DtaReservation
            {
                KippuKbn = 0,
                YoyakuNo = b.YoyakuNo,
                PnrRef = b.PnrRef,
                YoyakujyunNo = 1,
                JiukeNo = b.JiukeNo,
                YaukeNo = "",
                ChuiFlg = false,
                NumOfPassengers = new DtaNumOfPassengers { AdultCnt = b.Adults, ChildCnt = b.Children },
                DepartEki = data.Station(first.From).Name,
                ArrivalEki = data.Station(last.To).Name,
                DateOfUse = first.Departure.ToString("yyyyMMdd"),
                TimeOfUse = first.Departure.ToString("HHmm"),
                TimeOfArrival = last.Arrival.ToString("HHmm"),
                DateTimeOfUse = Stamp(first.Departure),
                DateTimeOfArrival = Stamp(last.Arrival),
                TimeRequired = (int)(last.Arrival - first.Departure).TotalMinutes,
                ChangeCnt = b.Legs.Count(l => l.OfukuKbn == first.OfukuKbn) - 1,
                EkTei = ApiData.Tenths(b.Legs.Where(l => l.OfukuKbn == first.OfukuKbn).Sum(l => l.Km)),
                ShiharaiKin = b.Total,
                RiyoPoint = 0,
                GetyPoint = (int)(b.Total * data.Fare.PointRate),
                KessaiFlg = b.Paid,
                // 領収書フラグ（支払い済みなら領収書を出せる：AI-425）
                RyoFlg = b.Paid,
                PaymentDeadline = Stamp(first.Departure),
                ShiharaiHouhou = "1",
                // ICカードの登録（"3" 登録済、"1" eチケットで未登録＝要ICカード、QRチケットは要らない "0"）
                IdiTorokuJtKbn = b.IcCard != null ? "3" : b.Qr ? "0" : "1",
                // QRチケットをまだ発行していない（ホームは「未発券」を出す）
                HakkenQrFlg = b.Qr && !b.QrIssued,
                UkeJt = "00",
                TokkiMei = "",
                YukoKikan = 1,
                ReqUkeNo = b.ReqUkeNo,
                QrReserveFlg = b.Qr,
                BeforeBuyingPnrRef = "",
                RoundTripFlg = b.Legs.Any(l => l.OfukuKbn == "2"),
                FstPnrRef = b.PnrRef,
                FstJiukeNo = b.JiukeNo,
                DelFlg = false,
                // 輸送障害の情報なし（"1"/"2" は遅延・運休。アプリは null 以外を障害ありとして見せる）
                YusoStatus = null,
                SokiyoyakuStatus = SokiyoyakuStatus(b),
                ZawarikokaiFlg = b.Early,
                // 輸送障害による変更の可否（障害はないので送らない。アプリは true だけを見る）
                YusoJhohenKahi = null,
            };
        }

        /// <summary>AI-420 購入履歴：未使用の予約（DtaNAHtry）と、期間内の利用内容（DtaTKHtry）</summary>
        private void History(ApiCall call)
        {
            var prod = call.Get<DtaTKProd>();
            var list = bookings.AsEnumerable();
            DateTime? from = YearMonth(prod?.PeriodUsedTicket?.FromYearMonth), to = YearMonth(prod?.PeriodUsedTicket?.ToYearMonth)?.AddMonths(1);
            var history = list.Where(b => (from == null || b.Legs[0].Departure >= from) && (to == null || b.Legs[0].Departure < to))
                // 利用済区分 "0" は未使用の予約、"1" は乗車済（出場した・乗車日を過ぎた）と取消・払戻の予約
                .Where(b => prod?.RiyozumiKbn == "0" ? Unused(b) : prod?.RiyozumiKbn != "1" || !Unused(b))
                .OrderByDescending(b => b.Legs[0].Departure).Take(prod?.RiyozumiMaxCnt > 0 ? prod.RiyozumiMaxCnt : int.MaxValue);
            call.Put(new DtaNAHtry { Reservations = bookings.Where(Unused).Select(Summary).ToArray() });
            call.Put(new DtaTKHtry
            {
                ContentsOfUses = history.Select(b =>
                {
                    var s = Summary(b);
                    return new ContentsOfUse
                    {
                        KippuKbn = s.KippuKbn, YoyakuNo = s.YoyakuNo, PnrRef = s.PnrRef, YoyakujyunNo = s.YoyakujyunNo, JiukeNo = s.JiukeNo, YaukeNo = s.YaukeNo,
                        NumOfPassengers = s.NumOfPassengers, DepartEki = s.DepartEki, ArrivalEki = s.ArrivalEki, TimeRequired = s.TimeRequired ?? 0,
                        ChangeCnt = s.ChangeCnt ?? 0, EkTei = s.EkTei ?? 0, ShiharaiKin = s.ShiharaiKin, RiyoPoint = 0, Getpoint = s.GetyPoint, TokkiMei = "",
                        HaraiFlg = b.Status == "refunded", RyoFlg = b.Paid, YukoKikan = 1, YoyakuJt = b.Status == "reserved" ? (Unused(b) ? "01" : "02") : b.Status == "refunded" ? "03" : "04",
                        ReqUkeNo = s.ReqUkeNo, QrReserveFlg = s.QrReserveFlg, BeforeBuyingPnrRef = "", RoundTripFlg = s.RoundTripFlg, FstPnrRef = s.FstPnrRef,
                        FstJiukeNo = s.FstJiukeNo, DelFlg = !b.Active, SokiyoyakuStatus = s.SokiyoyakuStatus, DateTimeOfUse = s.DateTimeOfUse, DateOfUse = s.DateOfUse,
                        TimeOfUse = s.TimeOfUse, DateTimeOfArrival = s.DateTimeOfArrival, TimeOfArrival = s.TimeOfArrival,
                    };
                }).ToArray(),
            });
        }

        /// <summary>早期予約の状態（通常の予約は null。早期予約は "1"、取り消したら "4"）</summary>
        private static string SokiyoyakuStatus(Booking b) => !b.Early ? null : b.Active ? "1" : "4";

        private static DateTime? YearMonth(string text) =>
            text != null && text.Length == 6 && DateTime.TryParseExact(text, "yyyyMM", null, System.Globalization.DateTimeStyles.None, out var t) ? t : null;

        /// <summary>きっぷ区分（"2" えきねっとeチケット、"4" QRチケット）</summary>
        private const string KIPPU_KBN_ETICKET = "2";
        private const string KIPPU_KBN_QR = "4";

        /// <summary>AI-421 予約詳細</summary>
        private DtaNadtil Detail(Booking b)
        {
            int passengers = b.Adults + b.Children;
            var passengerNos = Enumerable.Range(1, passengers).ToList();
            // 支払い済みの予約は希望番号 0。支払いが済んでいない申込（決済が断られたなど）は、第1希望で席が取れて
            // 決済を待つ申込（予約状態区分 "3"）：画面はこの希望番号の予約・支払いを読み、取消（172 の未精算の取消）もこれによる
            int kiboNo = b.Paid ? 0 : 1;
            return new DtaNadtil
            {
                KiboNo = kiboNo,
                SansyKiboNo = kiboNo,
                YoyakuNo = b.YoyakuNo,
                PnrRef = b.PnrRef,
                YoyakujyunNo = 1,
                JiukeNo = b.JiukeNo,
                YaukeNo = "",
                DateOfUse = b.DateOfUse,
                UkeNo1 = b.ReqUkeNo,
                UkeNo2 = "",
                UkeNo3 = "",
                YoyakuDate = Stamp(b.CreatedAt),
                PointSyutokuJyoutai = "0",
                BeforeBuyingPnrRef = "",
                UsedTicketFlg = b.Used,
                SokiyoyakuStatus = SokiyoyakuStatus(b),
                // 輸送障害の情報なし（"1"/"2" は遅延・運休。アプリは null 以外を障害ありとして見せる）
                YusoStatus = null,
                // 輸送障害による変更の可否（障害はないので送らない。アプリは true だけを見る）
                YusoJhohenKahi = null,
                ZawarikokaiFlg = b.Early,
                YoyakuStatus = b.Status == "reserved" ? "1" : b.Status == "refunded" ? "3" : "9",
                // 予約状態区分（"0" 支払い済みの通常の予約、"3" 席が取れて決済を待つ申込。支払いは payments[].kessaiFlg）
                YoyakujtKbn = b.Paid ? "0" : "3",
                Reservations = b.Legs.GroupBy(l => l.OfukuKbn).Select(g =>
                {
                    var legs = g.ToList();
                    return new NADtilReservation
                    {
                        KiboNo = kiboNo,
                        OfukuKbn = g.Key,
                        TimeRequired = (int)(legs[^1].Arrival - legs[0].Departure).TotalMinutes,
                        ChangeCnt = legs.Count - 1,
                        DepartEki = data.Station(legs[0].From).Name,
                        DepartEkiCd = legs[0].From,
                        ArrivalEki = data.Station(legs[^1].To).Name,
                        ArrivalEkiCd = legs[^1].To,
                        DateTimeOfUse = Stamp(legs[0].Departure),
                        DateTimeOfArrival = Stamp(legs[^1].Arrival),
                        EkTei = ApiData.Tenths(legs.Sum(l => l.Km)),
                        NumOfPassengers = new DtaNumOfPassengers { AdultCnt = b.Adults, ChildCnt = b.Children },
                        ViaStations = Array.Empty<NADtilViaStation>(),
                        KippuTikeresu = !b.Qr,
                        KippuQr = b.Qr,
                        StartUriDay = legs[0].Departure.ToString("yyyyMMdd"),
                        TrainGroupNo = data.LineOf(legs[0].Train).TrainGroupNo,
                        // IC利用可否区分（"3" ICカード登録済、"4" ICカード未登録）
                        IcKbn = b.IcCard != null ? "3" : "4",
                        RsnCd = legs[0].Train.Line,
                        Sections = legs.Select((l, i) => new NADtilSection
                        {
                            PnrNo = 1,
                            RosenNo = i + 1,
                            RosenNoS = i + 1,
                            RosenNoE = i + 1,
                            ReshaNo = l.Train.No,
                            ReshaSbtKanji = l.Train.Type,
                            TrainMei = l.Train.FullName,
                            ZasekiSbtNm = l.Facility == "1" ? "グリーン車" : "普通車指定席",
                            WbSbt = "",
                            NumOfPassengers = new DtaNumOfPassengers { AdultCnt = b.Adults, ChildCnt = b.Children },
                            Price = new NADtilRyokin { AdultKin = l.AdultRyokin, ChildKin = data.Child(l.AdultRyokin) },
                            GetPoint = new NADtilGetPoint { GetpAdult = (int)(l.AdultPrice * data.Fare.PointRate), GetpChild = (int)(l.ChildPrice * data.Fare.PointRate) },
                            TrainIcon = TrainKbn(data.LineOf(l.Train)),
                            KippuKbn = b.Qr ? KIPPU_KBN_QR : KIPPU_KBN_ETICKET,
                            DepartEki = data.Station(l.From).Name,
                            ArrivalEki = data.Station(l.To).Name,
                            DateTimeOfUse = Stamp(l.Departure),
                            DateTimeOfArrival = Stamp(l.Arrival),
                            JekiCd = l.From,
                            KekiCd = l.To,
                            SeatCondition1 = "",
                            MadoTsu = "",
                            DanRetsu = "",
                            Train = new NADtilTrain { Joge = l.Train.Joge, TrainNo = l.Train.No, TrainName = l.Train.Name },
                            Facility = new NADtilFacility { SetsubiSbt = l.Facility, KinKitu = "1", GoshaSkbt = "", KosituFutai = null, GcSkbt = "", SeetmapKahi = "1" },
                            Frame = new NADtilFrame { WkSyu = "1", WakuNo = 1 },
                            ZoHyoji = NORMAL_CAR,
                            Seats = l.Seats.Select((s, n) => new NADtilSeat { JininNo = n + 1, GsNo = l.Car, Retsu = s.Letter.ToString(), BlockNo = s.Row, Facility = l.Facility }).ToArray(),
                        }).ToArray(),
                        Tickets = new[]
                        {
                            new NADtilTicket
                            {
                                PnrNo = 1, RosenNoS = 1, RosenNoE = legs.Count,
                                NumOfPassengers = new DtaNumOfPassengers { AdultCnt = b.Adults, ChildCnt = b.Children },
                                Price = new NADtilRyokin { AdultKin = legs.Sum(l => l.AdultUnchin), ChildKin = legs.Sum(l => data.Child(l.AdultUnchin)) },
                                GetPoint = new NADtilGetPoint(),
                                WaribikiBunrui = "", UntinWaribiki = "", UntinWaribikiMei = "", UntinKikakuCd = "", JoushaKenSbt = "1",
                                DepartEki = data.Station(legs[0].From).Name, ArrivalEki = data.Station(legs[^1].To).Name,
                                ValidFrom = legs[0].Departure.ToString("yyyyMMdd"), ValidTo = legs[0].Departure.ToString("yyyyMMdd"),
                                KippuKbn = b.Qr ? KIPPU_KBN_QR : KIPPU_KBN_ETICKET,
                            },
                        },
                    };
                }).ToArray(),
                Payments = new[]
                {
                    new NADtilPayment
                    {
                        KiboNo = kiboNo,
                        NumOfPassengers = new DtaNumOfPassengers { AdultCnt = b.Adults, ChildCnt = b.Children },
                        Price = new NADtilRyokin { AdultKin = b.Legs.Sum(l => l.AdultPrice), ChildKin = b.Legs.Sum(l => l.ChildPrice) },
                        TotalPrice = new NADtilTotalRyokin { AdultTotal = b.Legs.Sum(l => l.AdultPrice) * b.Adults, ChildTotal = b.Legs.Sum(l => l.ChildPrice) * b.Children },
                        TotalKin = b.Total,
                        GetPoint = (int)(b.Total * data.Fare.PointRate),
                        GetPointTotal = (int)(b.Total * data.Fare.PointRate),
                        KessaiFlg = b.Paid,
                        // 領収書フラグ（支払い済みなら領収書を出せる：AI-425）
                        RyoFlg = b.Paid,
                        // QRチケットをまだ発行していない（ホームは「未発券」を出す）
                        HakkenQrFlg = b.Qr && !b.QrIssued,
                        PaymentDeadline = Stamp(b.Legs[0].Departure),
                        StartUriDay = b.DateOfUse,
                        CardBrand = b.CardBrand ?? "",
                        CardToken = b.CardCnt ?? "",
                        CardKigenYY = b.CardYY,
                        CardKigenMM = b.CardMM,
                        ShiharaiKbn = "1",
                        // ポイント利用（"0" 使っていない。"1"～"3" はポイントでの購入で、この代わりは扱わない）
                        PriyoFlg = "0",
                        WbSbt = "",
                    },
                },
                // QRチケットの番号（往路・復路、支払い済みのQRチケットの予約。画面は乗車日の発券時刻から見せる）
                Passengers = passengerNos.Select(n => new NADtilPassenger
                {
                    JininKbn = n <= b.Adults ? "1" : "2",
                    JininNo = n,
                    Idi = b.IcCards.GetValueOrDefault(n, ""),
                    OuroTicketNo = b.Qr && b.Paid && b.Legs.Any(l => l.OfukuKbn == "1") ? QrTicketNo(b, "1", n) : null,
                    FukuroTicketNo = b.Qr && b.Paid && b.Legs.Any(l => l.OfukuKbn == "2") ? QrTicketNo(b, "2", n) : null,
                    // 区間ごとの入出場（"00" 入場前、"01" 入場、"02" 出場）
                    Eachpassenger = b.Legs.GroupBy(l => l.OfukuKbn).SelectMany(g => g.Select((l, i) => new EachPassenger
                    {
                        RosenNo = i + 1,
                        OfukuKbn = g.Key,
                        NyuStatus = NyuStatus(b.Gate(g.Key)),
                        Status = "",
                    })).ToArray(),
                }).ToArray(),
                BonusPoints = Array.Empty<NADtilBonusPoints>(),
                TokuTickets = Array.Empty<NADtilTokuTicket>(),
                HolidayClub = Array.Empty<NADtilHolidayClub>(),
                ShiharaiShosai = Array.Empty<ShiharaiShosai>(),
                HaraimodoshiShosai = Array.Empty<HaraimodoshiShosai>(),
                // QR認証管理：QRチケットを発行する（AI-428、乗車日）までは無い（262 は無ければ発行を求め、変更を受け付ける）
                QrNinshoKanri = !b.Qr ? Array.Empty<QrNinshoKanri>() : b.QrIssued ? QrNinshoKanriOf(b, passengerNos) : null,
            };
        }

        #endregion

        #region QRチケット

        /// <summary>
        /// QRチケット番号（22桁：乗車日8桁・予約の通番11桁・往復区分1桁・お客様連番2桁）
        /// </summary>
        private static string QrTicketNo(Booking b, string ofuku, int jininNo) =>
            b.Legs.First(l => l.OfukuKbn == ofuku).Departure.ToString("yyyyMMdd") + b.Seq.ToString("D11") + ofuku + jininNo.ToString("D2");

        /// <summary>QRに入れるデータ（チケット番号・予約・区間・列車・席を、アプリが読む16進の文字列で）</summary>
        private static string QrData(Booking b, BookedLeg l, int jininNo)
        {
            var seat = l.Seats.Count >= jininNo ? l.Seats[jininNo - 1] : default;
            string text = string.Join("|", QrTicketNo(b, l.OfukuKbn, jininNo), b.PnrRef, l.From, l.To, Stamp(l.Departure), l.Train.No, l.Car, seat.Row + seat.Letter.ToString());
            return Convert.ToHexString(Encoding.ASCII.GetBytes(text));
        }

        /// <summary>アプリ設定（同梱データ）の値</summary>
        private string AppSetting(string name) => data.AppSettings.First(a => a.Name == name).Value;

        /// <summary>QRチケット（支払い済みの予約の、乗る人ごと）。QRの有効期限は今から DynamicQrValidityPeriod 分</summary>
        private DtaQrTicketInfo QrTickets(Booking b)
        {
            if (!b.Active || !b.Paid)
            {
                throw ApiError.Refused("0428", "支払いが済んでいない予約のQRチケットは発行できません");
            }
            int passengers = b.Adults + b.Children;
            string validTerm = Stamp(Now.AddMinutes(int.Parse(AppSetting("DynamicQrValidityPeriod"))));
            return new DtaQrTicketInfo
            {
                QrTicketInfo = b.Legs.GroupBy(l => l.OfukuKbn).SelectMany(g => Enumerable.Range(1, passengers).Select(n => new QrTicketInfo
                {
                    JininNo = n,
                    RoundTripType = g.Key,
                    QrTicketNo = QrTicketNo(b, g.Key, n),
                    QrData = QrData(b, g.First(), n),
                    SelfFlg = n == 1,
                    ValidTerm = validTerm,
                })).ToArray(),
            };
        }

        /// <summary>
        /// AI-428 QRチケットの発行：乗車日の発券時刻（アプリ設定 QrTicketIssueTime）から
        /// </summary>
        private DtaQrTicketInfo IssueQrTickets(Booking b)
        {
            string issueTime = AppSetting("QrTicketIssueTime");
            DateTime from = b.Legs[0].Departure.Date.AddHours(int.Parse(issueTime.Substring(0, 2))).AddMinutes(int.Parse(issueTime.Substring(2, 2)));
            if (Now < from)
            {
                throw ApiError.Refused("0428", "QRチケットは乗車日の " + issueTime.Insert(2, ":") + " から発行します");
            }
            var tickets = QrTickets(b);
            b.QrIssued = true;
            return tickets;
        }

        /// <summary>入場状態（"00" 入場前、"01" 入場、"02" 出場）</summary>
        private static string NyuStatus(GatePass gate) => gate == null ? "00" : gate.ShutsujoEki == null ? "01" : "02";

        /// <summary>
        /// QR認証管理：お客様ごと、往復区分ごとに、改札（工程種別 3）と特急券（新幹線 1、在来線 2）の行。
        /// 入場状態 "00" 入場前、"01" 入場、"02" 出場。利用状態 "00" 未使用、"10" 使用中、"20" 使用済
        /// </summary>
        private QrNinshoKanri[] QrNinshoKanriOf(Booking b, List<int> passengerNos)
        {
            var rows = new List<QrNinshoKanri>();
            foreach (var g in b.Legs.GroupBy(l => l.OfukuKbn))
            {
                var legs = g.ToList();
                var gate = b.Gate(g.Key);
                string nyuStatus = NyuStatus(gate);
                string usedStatus = gate == null ? "00" : gate.ShutsujoEki == null ? "10" : "20";
                foreach (int n in passengerNos)
                {
                    QrNinshoKanri Row(int koteiSbt, int rosenNoB, int rosenNoE, string setsubiSbt) => new QrNinshoKanri
                    {
                        JininNo = n,
                        PnrNo = 1,
                        KoteiSbt = koteiSbt,
                        OfukuKbn = g.Key,
                        UsedStatus = usedStatus,
                        MoshideStatus = "0",
                        NyuStatus = nyuStatus,
                        // 開始判定結果（入場したら "1"：利用開始後）
                        KaishiFlg = gate != null ? "1" : null,
                        QrStatus = b.Paid ? "1" : "0",
                        NyujoTime = gate?.NyujoTime ?? "",
                        NyujoEki = gate?.NyujoEki ?? "",
                        ShutsujoTime = gate?.ShutsujoTime ?? "",
                        ShutsujoEki = gate?.ShutsujoEki ?? "",
                        RosenNoB = rosenNoB,
                        RosenNoE = rosenNoE,
                        SetsubiSbt = setsubiSbt,
                        KeiyuJoho = "",
                        Ttyeku = "",
                    };
                    rows.Add(Row(3, 1, legs.Count, legs[0].Facility));
                    rows.AddRange(legs.Select((l, i) => Row(data.LineOf(l.Train).Shinkansen ? 1 : 2, i + 1, i + 1, l.Facility)));
                }
            }
            return rows.ToArray();
        }

        /// <summary>
        /// AI-429 QRチケットの印刷用PDF：同行者（dokoshaJininJoho のビット。1ビット目がお客様連番 2、本人を除いて連番順）のチケットだけ
        /// </summary>
        private void QrPdf(ApiCall call)
        {
            var check = call.Get<DtaQrChhk>();
            var b = BookingOf(call);
            int dokosha = check?.DokoshaJininJoho ?? 0;
            var tickets = QrTickets(b).QrTicketInfo.Where(t => t.JininNo >= 2 && (dokosha >> (t.JininNo - 2) & 1) == 1);
            var lines = new List<string> { "QR Ticket " + b.PnrRef, "Size " + (check?.PdfSize ?? "A4") };
            lines.AddRange(tickets.Select(t => "お客様 " + t.JininNo + "  " + t.QrTicketNo + "  " + t.QrData));
            call.Put(new DtaQrChrst { PdfData = Convert.ToBase64String(Pdf(lines)), DokoshaJininJoho = check?.DokoshaJininJoho ?? 0 });
        }

        /// <summary>AI-425 領収書PDF</summary>
        private void Receipt(ApiCall call)
        {
            var request = call.Need<DtaTKRcpt>();
            var b = FindBooking(request.PnrReference);
            if (!b.Paid)
            {
                throw ApiError.Refused("0425", "支払いが済んでいない予約の領収書は発行できません");
            }
            request.Ryopdf = Convert.ToBase64String(Pdf(new[]
            {
                "Receipt " + b.PnrRef, "To: " + (request.CompanyName ?? "") + " " + (request.Name ?? ""),
                "Amount: JPY " + b.Total, "Date: " + b.DateOfUse,
            }));
            call.Put(request);
        }

        /// <summary>
        /// 文字だけの1ページのPDF。日本語も書けるよう、埋め込みのいらない標準の日本語CIDフォント（HeiseiKakuGo-W5）を
        /// Unicode の CMap（UniJIS-UTF16-H）で使い、各行を UTF-16BE の16進文字列で書く
        /// </summary>
        private static byte[] Pdf(IEnumerable<string> lines)
        {
            var text = new StringBuilder("BT /F1 11 Tf 50 800 Td 14 TL");
            foreach (var line in lines)
            {
                text.Append(" <").Append(Convert.ToHexString(Encoding.BigEndianUnicode.GetBytes(line))).Append("> '");
            }
            text.Append(" ET");
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream",
                "<< /Type /Font /Subtype /Type0 /BaseFont /HeiseiKakuGo-W5 /Encoding /UniJIS-UTF16-H /DescendantFonts [6 0 R] >>",
                // 英数字（CID 1～95）は半角の幅、ほかは全角
                "<< /Type /Font /Subtype /CIDFontType0 /BaseFont /HeiseiKakuGo-W5 /CIDSystemInfo << /Registry (Adobe) /Ordering (Japan1) /Supplement 5 >> /FontDescriptor 7 0 R /DW 1000 /W [1 95 500] >>",
                "<< /Type /FontDescriptor /FontName /HeiseiKakuGo-W5 /Flags 4 /FontBBox [-92 -250 1010 922] /ItalicAngle 0 /Ascent 880 /Descent -120 /CapHeight 737 /StemV 114 >>",
            };
            var pdf = new StringBuilder("%PDF-1.5\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (var offset in offsets)
            {
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        /// <summary>処理種別（"01" 入場、"02" 出場）</summary>
        private const string SHORI_SHUBETSU_EXIT = "02";

        /// <summary>入出場できる速さの上限（km/h）</summary>
        private const float MAX_GATE_SPEED = 30;

        /// <summary>
        /// AI-520 駅での入場（shoriShubetsu "01"）・出場（"02"）。発行済みのQRチケットで、
        /// 入場はその往復区分の乗車駅、出場は降車駅でだけ受け付ける（駅名で記録する）
        /// </summary>
        private void CheckInOut(ApiCall call)
        {
            var request = call.Need<DtaWebCheckinOut>();
            var b = BookingOf(call);
            if (request.Speed > MAX_GATE_SPEED)
            {
                // アプリは status -580 をそのまま結果コードとして受け取る
                throw new ApiError("3", "0580", "移動中は入出場できません", (APIStatusCode)(-580));
            }
            if (!b.QrIssued)
            {
                throw ApiError.Refused("0520", "QRチケットが発行されていません");
            }
            var tickets = QrTickets(b).QrTicketInfo;
            var wanted = (request.QrDatas ?? Array.Empty<QrDataInfo>()).Select(q => q.QrTicketNo).Where(n => !string.IsNullOrEmpty(n)).ToList();
            var chosen = tickets.Where(t => wanted.Contains(t.QrTicketNo)).ToList();
            if (wanted.Count == 0 || chosen.Count != wanted.Count || chosen.Select(t => t.RoundTripType).Distinct().Count() != 1)
            {
                throw ApiError.Refused("0520", "QRチケットがこの予約のものではありません");
            }
            string ofuku = chosen[0].RoundTripType;
            var legs = b.Legs.Where(l => l.OfukuKbn == ofuku).ToList();
            var gate = b.Gate(ofuku);
            string station = data.Station(request.ShoriEkiCd)?.Name;
            string now = Stamp(Now);
            if (request.ShoriShubetsu == SHORI_SHUBETSU_EXIT)
            {
                if (gate == null || gate.ShutsujoEki != null || request.ShoriEkiCd != legs[^1].To)
                {
                    throw ApiError.Refused("0522", "この駅では出場できません");
                }
                gate.ShutsujoEki = station;
                gate.ShutsujoTime = now;
            }
            else
            {
                if (gate != null || request.ShoriEkiCd != legs[0].From)
                {
                    throw ApiError.Refused("0521", "この駅では入場できません");
                }
                gate = b.Gates[ofuku] = new GatePass { NyujoEki = station, NyujoTime = now };
            }
            bool used = gate.ShutsujoEki != null;
            call.Put(new DtaWebCheckinOutResult
            {
                Tickets = chosen.Select(t => new CheckInOutTicket { QrTicketNo = t.QrTicketNo, QrHakkoStatus = "1", QrYukoMukoStatus = used ? "0" : "1" }).ToArray(),
                Processes = chosen.Select(t => new CheckInOutProcess
                {
                    QrTicketNo = t.QrTicketNo,
                    QrKoteiId = b.PnrRef,
                    NyushutsujoStatus = used ? "02" : "01",
                    TokushushoriStatus = "0",
                    SaishinKishu = request.ShoriKishu,
                    NyujoNichiji = gate.NyujoTime,
                    NyujoEki = gate.NyujoEki,
                    ShutsujoNichiji = gate.ShutsujoTime,
                    ShutsujoEki = gate.ShutsujoEki,
                    ShiyoStatus = used ? "20" : "10",
                }).ToArray(),
            });
        }

        #endregion
    }
}
