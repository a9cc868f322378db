// Stand-in for the server the app talks to (see README): route search, fare estimate and seat maps from the timetable.
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using DtaPath = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.Path;

namespace ApiServer
{
    public partial class ApiService
    {
        private void RegisterSearch()
        {
            On("AI-202", RouteSearch);
            On("AI-203", EarlyVacancy);
            On("AI-203_C", EarlyVacancy);
            On("AI-301", Estimate);
            On("AI-302", SeatMapAnswer);
            On("AI-303", SeatMapAnswer);
            On("AI-305", SeatMapAnswer);
            On("AI-306", MemberNumberCheck);
            On("AI-307", TrainList);
            On("AI-311", EarlyEstimate);
            On("AI-311_C", EarlyEstimate);
        }

        /// <summary>乗車駅・降車駅（コード、なければ駅名）</summary>
        private StationRow NeedStation(string code, string name, string what)
        {
            return data.Station(code, name) ?? throw ApiError.BadRequest(what + "が見つかりません: " + (code ?? name));
        }

        /// <summary>乗り換えにかける最短の時間（分）</summary>
        private const int TRANSFER_MINUTES = 5;

        /// <summary>
        /// AI-202 経路探索：指定の駅の間の列車（直通がなければ1回乗り換え）のうち、
        /// 指定時刻以後に出る（到着指定なら以前に着く）もの
        /// </summary>
        private void RouteSearch(ApiCall call)
        {
            var cond = call.Need<DtaPHCond>();
            var from = NeedStation(cond.JEkiCd, cond.JEkiMei, "乗車駅");
            var to = NeedStation(cond.KEkiCd, cond.KEkiMei, "降車駅");
            DateTime time = ParseTime(cond.JousyaTimeOfUse, "jousyaTimeOfUse");
            int max = int.Parse(data.AppSettings.First(a => a.Name == "RootReqNum").Value);
            var routes = Routes(from.Code, to.Code, time);
            // 列車の指定（specifyTrains、直通区間 directSections の列車：お気に入りのかんたん購入）があれば、その列車に乗る経路だけ
            var trainNos = (cond.SpecifyTrains ?? Array.Empty<PHCondTrain>())
                .Concat((cond.DirectSections ?? Array.Empty<DirectSection>()).SelectMany(d => d?.Trains ?? Array.Empty<PHCondTrain>()))
                .Where(t => t?.TrainNo != null).Select(t => t.TrainNo.Value).ToList();
            if (trainNos.Count > 0)
            {
                routes = routes.Where(r => r.Any(l => trainNos.Contains(l.Train.No))).ToList();
            }
            List<List<Leg>> chosen = cond.HcKbn == "1"
                ? routes.Where(r => r[^1].Arrival <= time).OrderByDescending(r => r[^1].Arrival).Take(max).OrderBy(r => r[0].Departure).ToList()
                : routes.Where(r => r[0].Departure >= time).OrderBy(r => r[0].Departure).Take(max).ToList();
            if (chosen.Count == 0)
            {
                throw ApiError.Refused("0200", from.Name + "から" + to.Name + "へ、指定の時刻で乗れる列車はありません");
            }
            int adults = cond.Adult ?? 1, children = cond.Child ?? 0;
            DateTime now = Now;
            // 発売は営業日（AI-006）からアプリ設定 ReserveRangeByMonth か月 ReserveRangeByDay 日先の乗車日まで（アプリの受付期間と同じ）。
            // それより先の乗車日の経路は事前受付
            DateTime lastSaleDay = now.Date.AddMonths(int.Parse(AppSetting("ReserveRangeByMonth"))).AddDays(int.Parse(AppSetting("ReserveRangeByDay")));
            call.Put(new DtaPHRslt
            {
                KeiroCnt = chosen.Count,
                TokaiKohoFlg = false,
                Paths = chosen.Select((legs, i) =>
                {
                    int km = legs.Sum(l => data.Km(l.Train, l.From, l.To));
                    int adult = data.Unchin(km) + legs.Sum(l => data.Ryokin(data.Km(l.Train, l.From, l.To), "3"));
                    return new DtaPath
                    {
                        KeiroNo = i + 1,
                        TimeRequired = (int)(legs[^1].Arrival - legs[0].Departure).TotalMinutes,
                        NumOfTransfers = legs.Count - 1,
                        PathCnt = chosen.Count,
                        WarningMark = legs[0].Departure < now,
                        WarningMarkdaytrain = false,
                        StrainCnt = legs.Count,
                        RefKakaku = adult * adults + data.Child(adult) * children,
                        RefPoint = (int)(adult * data.Fare.PointRate),
                        SalesKm = ApiData.Tenths(km),
                        ReservedInAdvanceFlg = legs[0].Departure.Date > lastSaleDay,
                        // 経路の案内（"00" 案内なし）
                        Comment = "00",
                        Sections = legs.Select((leg, n) => PathSection(leg, n + 1)).ToArray(),
                        TotalStartSectionNumber = 1,
                        TotalEndSectionNumber = legs.Count,
                        DateTimeOfUse = Stamp(legs[0].Departure),
                        DateTimeOfArrival = Stamp(legs[^1].Arrival),
                        RefKakakuType = "1",
                        StartUriDay = legs[0].Departure.ToString("yyyyMMdd"),
                        Reservable = legs[0].Departure < now ? "0" : "1",
                        MochiInf = string.Join(";", legs.Select(MochiInf)),
                        // QRチケットで乗れる経路（"1"）か（"2"）：QRチケットを売る線区だけを通るか
                        QrCtl = legs.All(l => data.LineOf(l.Train).Qr) ? "1" : "2",
                    };
                }).ToArray(),
            });
        }

        /// <summary>
        /// 乗車日の経路：直通の列車、なければ1駅で乗り換える2列車（乗り換えごとに最も早く着く組み合わせ）
        /// </summary>
        private List<List<Leg>> Routes(string from, string to, DateTime date)
        {
            var direct = data.Legs(from, to, date).Select(l => new List<Leg> { l }).ToList();
            if (direct.Count > 0)
            {
                return direct;
            }
            var routes = new List<List<Leg>>();
            foreach (var via in data.Stations.Where(s => s.Code != from && s.Code != to))
            {
                var seconds = data.Legs(via.Code, to, date).ToList();
                foreach (var first in data.Legs(from, via.Code, date))
                {
                    var second = seconds.Where(l => l.Departure >= first.Arrival.AddMinutes(TRANSFER_MINUTES) && l.Train.No != first.Train.No)
                        .OrderBy(l => l.Arrival).FirstOrDefault();
                    if (second != null)
                    {
                        routes.Add(new List<Leg> { first, second });
                    }
                }
            }
            // 同じ列車で出る経路は、最も早く着くものだけ残す
            return routes.GroupBy(r => r[0].Train.No).Select(g => g.OrderBy(r => r[^1].Arrival).First()).ToList();
        }

        /// <summary>経路の持ち回り情報（列車番号:乗車駅:降車駅:乗車日）</summary>
        private static string MochiInf(Leg leg) => leg.Train.No + ":" + leg.From + ":" + leg.To + ":" + leg.Departure.ToString("yyyyMMdd");

        private static string TrainKbn(LineRow line) => line.Shinkansen ? "1" : "3";

        private PHRsltSection PathSection(Leg leg, int sectionNumber)
        {
            var line = data.LineOf(leg.Train);
            return new PHRsltSection
            {
                DateTimeOfUse = Stamp(leg.Departure),
                DateTimeOfArrival = Stamp(leg.Arrival),
                DepStation = data.Station(leg.From).Name,
                DepStationType = "0",
                DestStation = data.Station(leg.To).Name,
                DestStationType = "0",
                SectionNumber = sectionNumber,
                StrainFromStationId = leg.From,
                StrainToStationId = leg.To,
                StrainIsInbound = leg.Train.Joge == "2" ? "1" : "0",
                StrainTrainName = leg.Train.Name,
                TrainKbn = TrainKbn(line),
                TrainType = TrainKbn(line),
                TrainTypeName = leg.Train.Type,
                RoutOrTrainName = leg.Train.FullName,
                StrainTrainNumber = leg.Train.No.ToString(),
                StrainIcTicketType = "0",
                StrainFacilitiesCnt = leg.Train.Cars.Select(c => c.Facility).Distinct().Count(),
                StrainKiwariCnt = 0,
                // 変更前の予約の席を引き継ぐ区間ではない（"1"/"2" は乗車変更で席を引き継ぐ区間）
                StrainSeatNumInput = "0",
                StrainDtKknJsHnkFlg = false,
                YoyakuWkShu = "1",
                YoyakuWakuNo = 1,
                Kiwari = Array.Empty<Kiwari>(),
                Facilities = leg.Train.Cars.Select(c => c.Facility).Distinct().Select(f => new PHRsltFacility
                {
                    FacilityType = f,
                    NonSmokingEtc = "1",
                    GcType = "",
                    SeatsVctType = Vacancy(leg.Departure, leg.Train, f),
                    CoachType = "",
                    // 付帯設備なし（"02" は TRAIN DESK）
                    Incidental = null,
                }).ToArray(),
                // 輸送障害の情報なし（"1"/"2" は遅延・運休。アプリは null 以外を障害ありとして見せる）
                YusoStatus = null,
                StrainIsHcTrain = "1",
                StartUriDay = leg.Departure.ToString("yyyyMMdd"),
            };
        }

        /// <summary>列車番号と乗車日・駅から区間を作る</summary>
        private Leg FindLeg(int trainNo, string from, string to, DateTime date)
        {
            return data.Legs(from, to, date).FirstOrDefault(l => l.Train.No == trainNo)
                ?? throw ApiError.BadRequest("列車 " + trainNo + " は " + from + " から " + to + " へ走りません");
        }

        /// <summary>
        /// AI-301 見積計算：選んだ経路の運賃・料金と設備
        /// </summary>
        private void Estimate(ApiCall call)
        {
            var list = call.Need<DtaTRList>();
            if (list.Sections == null || list.Sections.Length == 0)
            {
                throw ApiError.BadRequest("sections がありません");
            }
            int adults = list.Adult ?? 1, children = list.Child ?? 0;
            // QRチケットの申込（DtaTRList.qrReserveFlg）には、QRで発券できる商品（QRフラグ、
            // マスタ KIWARIDISP の QR 料金の企割区分・企画コード）として答える
            bool qr = list.QrReserveFlg == true;
            var legs = list.Sections.Select(s => FindLeg(s.TrainNo, s.JEkiCd, s.KEkiCd, ParseTime(s.DateTimeOfUse, "dateTimeOfUse"))).ToList();
            int totalKm = legs.Sum(l => data.Km(l.Train, l.From, l.To));
            int unchin = data.Unchin(totalKm);
            call.Put(new DtaItems
            {
                KeiroNo = list.KeiroNo,
                RcvCtl = "0",
                DateTimeOfUse = Stamp(legs[0].Departure),
                DateTimeOfArrival = Stamp(legs[^1].Arrival),
                MochiInf = Or(list.MochiInf, string.Join(";", legs.Select(MochiInf))),
                TimeRequired = (int)(legs[^1].Arrival - legs[0].Departure).TotalMinutes,
                RideTime = legs.Sum(l => l.Minutes),
                TravelTime = (int)(legs[^1].Arrival - legs[0].Departure).TotalMinutes,
                ChangeCnt = legs.Count - 1,
                STrainCnt = legs.Count,
                OtokyuWbUmu = "0",
                GetPError = "",
                RosenCnt = legs.Count,
                JoshaCnt = 1,
                RyokinCnt = legs.Count,
                Sections = legs.Select((leg, i) => new ItemsSection
                {
                    DateTimeOfUse = Stamp(leg.Departure),
                    DateTimeOfArrival = Stamp(leg.Arrival),
                    DepartEkiName = data.Station(leg.From).Name,
                    DepartEkiSbt = "0",
                    ArriveEkiName = data.Station(leg.To).Name,
                    ArriveEkiSbt = "0",
                    TarainSbtName = leg.Train.Type,
                    RosenTrainName = leg.Train.FullName,
                    RosenNo = i + 1,
                    TimeRequired = leg.Minutes,
                    TransferTime = i == 0 ? 0 : (int)(leg.Departure - legs[i - 1].Arrival).TotalMinutes,
                    JEkkiCd = leg.From,
                    KEkiCd = leg.To,
                    Joge = leg.Train.Joge,
                    TrainKbn = TrainKbn(data.LineOf(leg.Train)),
                    StrainSkbt = "1",
                    TrainName = leg.Train.Name,
                    TrainNo = leg.Train.No,
                    SeCnt = leg.Train.Cars.Select(c => c.Facility).Distinct().Count(),
                    Facilities = leg.Train.Cars.Select(c => c.Facility).Distinct().Select(f => new ItemsFacility
                    {
                        SeShubetu = f,
                        Kinkitu = "1",
                        GoshaSkbt = "",
                        Incidental = null,
                        GcSkbt = "",
                        SeatMapKahi = "1",
                        WakuCnt = 1,
                        Wakus = new[] { new Waku { WkShu = "1", WakuNo = 1, VacantSeatStat = Vacancy(leg.Departure, leg.Train, f) } },
                    }).ToArray(),
                }).ToArray(),
                DiscountFareTickets = new[]
                {
                    // 普通乗車券（乗車券類の小分類 "0"：片道。QRの申込では QR で発券できる乗車券）
                    new ItemsDiscountFareTicket
                    {
                        RosenNoB = 1, RosenNoE = legs.Count, TicketType = "0", DiscountType = "0", ScreenDisplayType = "1", Hyoujijun = 1,
                        AdultUnchin = unchin, ChildUnchin = data.Child(unchin), YuKikan = 1, SalesKm = ApiData.Tenths(totalKm), JrKm = ApiData.Tenths(totalKm),
                        JEkiCd = legs[0].From, KekiCd = legs[^1].To, DepartGuideDsp = data.Station(legs[0].From).Name,
                        ArriveGuideDsp = data.Station(legs[^1].To).Name, JoshaSbt = "1", TicketQrFlg = qr,
                    },
                },
                ExTickets = legs.Select((leg, i) =>
                {
                    int km = data.Km(leg.Train, leg.From, leg.To);
                    return new ItemsExTicket
                    {
                        JEkico = leg.From,
                        KEkiCd = leg.To,
                        RosenB = i + 1,
                        RosennE = i + 1,
                        EkTei = ApiData.Tenths(km),
                        Noritsugi = "0",
                        LatchFlg = false,
                        SeShoCnt = leg.Train.Cars.Select(c => c.Facility).Distinct().Count(),
                        JoshakenJEkiCd = legs[0].From,
                        JoshakenKEkiCd = legs[^1].To,
                        ExFacilities = leg.Train.Cars.Select(c => c.Facility).Distinct().Select((f, n) =>
                        {
                            int adult = data.Ryokin(km, f);
                            int point = (int)((adult + unchin) * data.Fare.PointRate);
                            return new ItemsExFacility
                            {
                                SeSyubetu1 = f, WkShu = "1", WakuNo = 1, Hyoujijun = n + 1, RyoWbSbt = RYO_WB_SBT,
                                RyoKiwariKbn = qr ? QR_KIWARI_KBN : STANDARD_KIWARI_KBN, RyoKikakuCd = qr ? QR_KIKAKU_CD : STANDARD_KIKAKU_CD,
                                AdultRyo = adult, ChildRyo = data.Child(adult), GetPAdult = point, GetPChild = point / 2,
                                GetPError = "", YuKikan = 1, JoshaSbt = "1", JoryoIttai = "0", Noriwari = "0",
                                DepartGuideDsp = data.Station(leg.From).Name, ArriveGuideDsp = data.Station(leg.To).Name,
                                FacilityQrFlg = qr,
                            };
                        }).ToArray(),
                    };
                }).ToArray(),
            });
        }

        /// <summary>増結表示（"0" 通常の号車、"1" 増結の号車）：同梱の編成に増結はない</summary>
        private const string NORMAL_CAR = "0";

        /// <summary>料金の料金割引種別と、通常のきっぷ・QR料金の企割区分・企画コード（マスタ KIWARIDISP の行）</summary>
        private const string RYO_WB_SBT = "020";
        private const string STANDARD_KIWARI_KBN = "5";
        private const string STANDARD_KIKAKU_CD = "0500";
        private const string QR_KIWARI_KBN = "0";
        private const string QR_KIKAKU_CD = "0200";

        /// <summary>
        /// AI-302 / AI-303 / AI-305 座席図：指定の号車（なければ設備が合う最初の号車）の空席と、編成の号車一覧
        /// </summary>
        private void SeatMapAnswer(ApiCall call)
        {
            var request = call.Need<DtaIQStmp>();
            var want = request.Trains?.FirstOrDefault() ?? throw ApiError.BadRequest("trains がありません");
            var train = data.Train(want.TrainNo) ?? throw ApiError.BadRequest("列車 " + want.TrainNo + " はありません");
            DateTime date = ParseTime((want.Josha ?? "").Length >= 8 ? want.Josha.Substring(0, 8) : want.Josha, "josha");
            var car = train.Cars.FirstOrDefault(c => c.No == want.GoshaNo)
                ?? train.Cars.FirstOrDefault(c => c.Facility == want.SetsubiSbt)
                ?? train.Cars[0];
            // 列車・時刻の変更（AI-422）は、この照会の列車に席を取り直す
            lastSeatQuery = new SeatQuery(train.No, date, want.JekiCd, want.KekiCd);
            call.Put(new DtaSTMap { SeatMaps = new[] { SeatMapOf(train, car, date) } });
        }

        /// <summary>座席表を照会した列車・乗車日・区間</summary>
        private record SeatQuery(int TrainNo, DateTime Date, string From, string To);

        /// <summary>最後に座席表を照会した列車（会員は1人）</summary>
        private SeatQuery lastSeatQuery;

        private SeatMap SeatMapOf(TrainRow train, CarRow car, DateTime date)
        {
            string Seat(int row, char letter) => car.Seats.Contains(letter) ? (IsTaken(date, train, car.No, row, letter) ? "1" : "2") : null;
            int free = FreeSeats(date, train, car);
            return new SeatMap
            {
                GoshaNo = car.No,
                ZakeiSBlockNo = 1,
                ZakeiMBlockNo = car.Rows,
                SBlockNo = 1,
                MBlockNo = car.Rows,
                VacantSeatStat = free == 0 ? "3" : free < 10 ? "2" : "1",
                GyakutenFlg = "0",
                // 進行方向（下り "10"、上り "01"）
                Sinkohoko = train.Joge == "2" ? "01" : "10",
                RetsuFuka = "0",
                SharyoFuka = "0",
                SeatmapFuka = "0",
                Seats = Enumerable.Range(1, car.Rows).Select(row => new STMapSeat
                {
                    BlockNo = row,
                    ASeki = Seat(row, 'A'),
                    BSeki = Seat(row, 'B'),
                    CSeki = Seat(row, 'C'),
                    DSeki = Seat(row, 'D'),
                    ESeki = Seat(row, 'E'),
                    FSeki = Seat(row, 'F'),
                }).ToArray(),
                List = train.Cars.Select(c =>
                {
                    int n = FreeSeats(date, train, c);
                    return new STMapList { GoshaNo = c.No, GoshaSkbt = "", Zohyoji = NORMAL_CAR, GcSkbt = "", SetsubiSbt = c.Facility, VacantSeatStat = n == 0 ? "3" : n < 10 ? "2" : "1" };
                }).ToArray(),
                CoachFacilities = train.Cars.Select(c => new STMapCoachFacility
                {
                    GoshaNo = c.No,
                    Zohyoji = NORMAL_CAR,
                    DanretsuGyaku = "0",
                    BlockGyaku = "0",
                    FrontFacilities = c.No % 2 == 1 ? new[] { new STMapFacility { Shisetsu = "1" } } : Array.Empty<STMapFacility>(),
                    RearFacilities = Array.Empty<STMapFacility>(),
                    BoxSbt = "0",
                }).ToArray(),
                RTrainName = train.FullName,
                Zohyoji = NORMAL_CAR,
                // 座席形式は一列の席数（二桁）、座席配列は通路の位置（ABC|DE=06、AB|CD=04、A|CD=03）
                ZasekiKeishiki = car.Seats.Length == 5 ? "05" : "04",
                ZasekiHairetsu = car.Seats.Length == 5 ? "06" : car.Seats.Length == 4 ? "04" : "03",
                HenseiKahi = "1",
            };
        }

        /// <summary>
        /// AI-306 おトク会員番号の確認：同梱の会員の判定区分（なければ "1" 登録なし）と、番号の署名（SHA-256 の16進）
        /// </summary>
        private void MemberNumberCheck(ApiCall call)
        {
            var check = call.Need<DtaOKKchk>();
            var numbers = (check.OtokyuKaiinNos ?? Array.Empty<OKKchkOtokyuKaiinNo>()).Select(n => new OKKrstOtokyuKaiinNo
            {
                OtokyuKaiinNo = n.OtokyuKaiinNo,
                HanteiKbn = data.OtokyuKaiin.FirstOrDefault(k => k.No == n.OtokyuKaiinNo)?.HanteiKbn ?? "1",
                OtokyuKaiinNoSign = Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(n.OtokyuKaiinNo ?? ""))).ToLowerInvariant(),
            }).ToArray();
            call.Put(new DtaOKKrst { OtokyuKaiinNoCnt = numbers.Length, OtokyuKaiinNos = numbers });
        }

        /// <summary>AI-307 乗車変更できる列車の一覧（同じ区間・同じ日）</summary>
        private void TrainList(ApiCall call)
        {
            var request = call.Need<DtaTrainsReq>();
            DateTime date = ParseTime(request.DateTimeOfUse, "dateTimeOfUse");
            var trains = data.Legs(request.JekiCd, request.KekiCd, date).OrderBy(l => l.Departure).Select(l => new TrainInfo
            {
                HekiCd = l.From,
                CekiCd = l.To,
                JoshaYY = l.Departure.Year,
                JoshaMM = l.Departure.Month,
                JoshaDD = l.Departure.Day,
                DepartTHH = l.Departure.Hour,
                DepartTMM = l.Departure.Minute,
                ArriveTHH = l.Arrival.Hour,
                ArriveTMM = l.Arrival.Minute,
                DepartEki = data.Station(l.From).Name,
                ArrivalEki = data.Station(l.To).Name,
                TrainSbtName = l.Train.Type,
                TrainName = l.Train.Name,
                LtrainName = l.Train.FullName,
                Joge = l.Train.Joge,
                TrainNo = l.Train.No,
                KijunResshaFlg = l.Train.No == request.TrainNo ? "1" : "0",
            }).ToArray();
            call.Put(new DtaTrainsResult { ResshaCnt = trains.Length, Trains = trains });
        }

        /// <summary>
        /// AI-203 早特の空席照会：指定の駅の間を直通する、指定時刻以後の列車と設備ごとの空席
        /// </summary>
        private void EarlyVacancy(ApiCall call)
        {
            var cond = call.Need<DtaSokiVacCond>();
            var from = NeedStation(cond.JoekiCode, null, "乗車駅");
            var to = NeedStation(cond.KoekiCode, null, "降車駅");
            DateTime time;
            try
            {
                time = new DateTime(cond.JoshaYy, cond.JoshaMm, cond.JoshaDd, cond.DeparTtHh, cond.DeparTtMm, 0);
            }
            catch (ArgumentOutOfRangeException)
            {
                throw ApiError.BadRequest("乗車日時が正しくありません");
            }
            var legs = data.Legs(from.Code, to.Code, time).Where(l => l.Departure >= time).OrderBy(l => l.Departure).ToList();
            call.Put(new DtaSokiVacRst
            {
                JekiCd = from.Code,
                KekiCd = to.Code,
                JoshaYy = time.Year,
                JoshaMm = time.Month,
                JoshaDd = time.Day,
                StrainCount = legs.Count,
                HatuEkimeiKanji = from.Name,
                ChakuEkimeiKanji = to.Name,
                TrainInfoArray = legs.Select((l, i) =>
                {
                    var facilities = l.Train.Cars.Select(c => c.Facility).Distinct().ToList();
                    return new TrainInfoArray
                    {
                        ResshaCount = i + 1,
                        DeparTtHh = l.Departure.Hour,
                        DeparTtMm = l.Departure.Minute,
                        ArrivalThh = l.Arrival.Hour,
                        ArrivalTmm = l.Arrival.Minute,
                        TrainName = l.Train.Name,
                        TrainNo = l.Train.No,
                        JoGe = l.Train.Joge,
                        TrainKanjiName = l.Train.Name,
                        SetsubiCount = facilities.Count,
                        // 輸送障害の情報なし（"1"/"2" は遅延・運休。アプリは null 以外を障害ありとして見せる）
                        YusoStatus = null,
                        KaitoCmnt = "",
                        TrainSbtName = l.Train.Type,
                        LTrainName = l.Train.FullName,
                        ChuiFlgHiMatagari = false,
                        FacilityInfoArray = facilities.Select((f, n) => new FacilityInfoArray
                        {
                            ResshaCount = i + 1,
                            SetsubiCount = n + 1,
                            SetsubiSbt = f,
                            Kinkitu = "1",
                            GoshaSkbt = "",
                            KosituFutai = "",
                            GranClasssKbt = "",
                            WakuBetsuCount = 1,
                            VacantSeatInfoArray = new[]
                            {
                                new VacantSeatInfoArray { ResshaCount = i + 1, SetsubiCount = n + 1, WkShu = "1", WakuNo = 1, Sekisu = l.Train.Cars.Where(c => c.Facility == f).Sum(c => FreeSeats(l.Departure, l.Train, c)), VacantSeatStat = Vacancy(l.Departure, l.Train, f) },
                            },
                        }).ToArray(),
                    };
                }).ToArray(),
            });
        }

        /// <summary>早特の割引率（料金から）</summary>
        private const double EARLY_DISCOUNT = 0.2;

        /// <summary>
        /// AI-311 早特の見積：区間ごとの運賃・料金（料金は早特で割り引く）
        /// </summary>
        private void EarlyEstimate(ApiCall call)
        {
            var list = call.Need<DtaSokiTrList>();
            var kukans = list.RyokinKukanArray ?? Array.Empty<RyokinKukanArray>();
            if (kukans.Length == 0)
            {
                throw ApiError.BadRequest("ryokinKukanArray がありません");
            }
            var legs = kukans.Select(k => (k, leg: FindLeg(k.TrainNo, k.JekiCd, k.KekiCd, new DateTime(k.JousyaYy, k.JousyaMm, k.JousyaDd)))).ToList();
            var first = legs[0].leg;
            call.Put(new DtaSokiItems
            {
                RosenInfo = new RosenInfo
                {
                    KukanSeqNo = 1,
                    JoshaYy = first.Departure.Year, JoshaMm = first.Departure.Month, JoshaDd = first.Departure.Day,
                    DeparttHh = first.Departure.Hour, DeparttMm = first.Departure.Minute, DepartEki = data.Station(first.From).Name,
                    ArrivaltHh = legs[^1].leg.Arrival.Hour, ArrivaltMm = legs[^1].leg.Arrival.Minute, ArrivalEki = data.Station(legs[^1].leg.To).Name,
                    STrainSkbn = "1", TrainSbtName = first.Train.Type, RosenTrainName = first.Train.FullName,
                },
                SectionArray = legs.Select(x =>
                {
                    int km = data.Km(x.leg.Train, x.leg.From, x.leg.To);
                    int unchin = data.Unchin(km);
                    int ryokin = (int)(Math.Floor(data.Ryokin(km, Or(x.k.SetsubiSbt, "3")) * (1 - EARLY_DISCOUNT) / 10) * 10);
                    int adult = unchin + ryokin, child = data.Child(unchin) + data.Child(ryokin);
                    return new SectionArray
                    {
                        KyoutuuInfo = new KyoutuuInfo
                        {
                            AdultCnt = list.Adult, ChildCnt = list.Child, AdultTnk = adult, ChildTnk = child,
                            AdultTotal = adult * list.Adult, ChildTotal = child * list.Child, Total = adult * list.Adult + child * list.Child,
                            Mv = "", RosenKaitoCnt = legs.Count, HMaisu = list.Adult + list.Child, CustName = "", JohobuGroupNo = "",
                        },
                        JoshakenInfo = new JoshakenInfo
                        {
                            JoshakenKukanNo = x.k.KukanSeqNo, JekiName = data.Station(x.leg.From).Name, KekiName = data.Station(x.leg.To).Name,
                            JekiSbt = "0", KekiSbt = "0", HatsuAnnaiEki = data.Station(x.leg.From).Name, ChakuAnnaiEki = data.Station(x.leg.To).Name,
                            AdultUn = unchin, ChildUn = data.Child(unchin), YuKikan = 1, Ektei = ApiData.Tenths(km), UKaishaKbn = "1", WbCode = "", WbName = "",
                            KkCode = "", KiwariHyoji = "", JohobuGroupno = "",
                        },
                        RyokinInfo = new RyokinInfo
                        {
                            KukanSeqNo = x.k.KukanSeqNo, STrainKbn = "1", Adult = ryokin, Child = data.Child(ryokin), Ektei = ApiData.Tenths(km), RKaishaKbn = "1",
                            OtonaKakutokuYoteiPoint = (int)(adult * data.Fare.PointRate), KodomoKakutokuYoteiPoint = (int)(child * data.Fare.PointRate), JohobuGroupNo = "",
                        },
                        StrainInfo = new StrainInfo
                        {
                            KukanSeqNo = x.k.KukanSeqNo, TrainBan = 1, Joge = x.leg.Train.Joge, TrainName = x.leg.Train.Name, TrainNo = x.leg.Train.No.ToString(),
                            SetsubiSbt = Or(x.k.SetsubiSbt, "3"), Kinkitu = "1", GoshaSkbt = "", KosituFutai = "", GcsKbt = "", TrainSbt = "1", Josei = "0",
                            WbCode = "", WbName = "早特", KkCode = "", KiwariHyoji = "", RyokinkenSbt = "1", UtKasan = list.UtKasan ?? "", JohobuGroupNo = "",
                        },
                    };
                }).ToArray(),
            });
        }
    }
}
