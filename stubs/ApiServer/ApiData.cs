// Stand-in for the server the app talks to (see README): the data set it ships (ApiServerData.json) and its timetable.
using System.Reflection;
using Newtonsoft.Json;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;

namespace ApiServer
{
    public class StationRow
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string Hiragana { get; set; }
        public string Kana { get; set; }
        public string English { get; set; }
        public float Latitude { get; set; }
        public float Longitude { get; set; }
    }

    public class LineStationRow
    {
        public string Code { get; set; }
        public int Km { get; set; }
    }

    public class LineRow
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public bool Shinkansen { get; set; }
        public string TrainGroupNo { get; set; }
        /// <summary>利用可能区分（"1" モバイルのみ、"3" 通常、"5" 早期予約）</summary>
        public string RiyouKanouKubun { get; set; }
        /// <summary>QRチケットを売る線区か</summary>
        public bool Qr { get; set; }
        public List<LineStationRow> Stations { get; set; }
    }

    public class StopRow
    {
        public string Station { get; set; }
        /// <summary>HHmm</summary>
        public string Time { get; set; }
    }

    public class CarRow
    {
        public int No { get; set; }
        /// <summary>設備種別（"1" グリーン、"3" 指定席）</summary>
        public string Facility { get; set; }
        public int Rows { get; set; }
        /// <summary>一列の席（例: "ABCDE"）</summary>
        public string Seats { get; set; }
    }

    public class TrainRow
    {
        public string Line { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public int No { get; set; }
        /// <summary>上下（"1" 下り、"2" 上り）</summary>
        public string Joge { get; set; }
        public List<StopRow> Stops { get; set; }
        public List<CarRow> Cars { get; set; }

        public string FullName => Name + No + "号";
    }

    public class FareRow
    {
        public double UnchinPerKm { get; set; }
        public int RyokinBase { get; set; }
        public double RyokinPerKm { get; set; }
        public double GreenPerKm { get; set; }
        public double ChildRate { get; set; }
        public double PointRate { get; set; }
    }

    public class MemberRow
    {
        public DtuUser User { get; set; }
        public CreditCard[] CreditCards { get; set; }
        public SuicaCard[] SuicaCards { get; set; }
        public DtuPoints Points { get; set; }
        public bool IsShogaisha { get; set; }
        public string SecCode { get; set; }
    }

    public class NoticeRow
    {
        public int Id { get; set; }
        /// <summary>"normal" お知らせ、"user" マイページのお知らせ</summary>
        public string Type { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public string Start { get; set; }
    }

    public class OtokyuKaiinRow
    {
        /// <summary>おトク会員番号（7桁）</summary>
        public string No { get; set; }
        /// <summary>判定区分（"0" 有効、"2" 券種が合わない、"3" 有効期限切れ）</summary>
        public string HanteiKbn { get; set; }
    }

    /// <summary>
    /// 同梱データ
    /// </summary>
    public class ApiData
    {
        public List<StationRow> Stations { get; set; }
        public List<LineRow> Lines { get; set; }
        public List<TrainRow> Trains { get; set; }
        public FareRow Fare { get; set; }
        public MemberRow Member { get; set; }
        public List<NoticeRow> Notices { get; set; }
        public List<NoticeRow> EmergencyNotices { get; set; }
        public DtaBaifst BasicSettings { get; set; }
        public List<AppSettingDto> AppSettings { get; set; }
        public List<UrlSettingDto> UrlSettings { get; set; }
        /// <summary>おトク会員（AI-306）</summary>
        public List<OtokyuKaiinRow> OtokyuKaiin { get; set; }
        /// <summary>ICカードのBIN表（AI-117）</summary>
        public List<IcCardCode> IcCardCodes { get; set; }

        public static ApiData Load()
        {
            using var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("ApiServerData.json");
            using var reader = new StreamReader(stream);
            return JsonConvert.DeserializeObject<ApiData>(reader.ReadToEnd());
        }

        /// <summary>駅コード、なければ駅名で探す</summary>
        public StationRow Station(string code, string name = null)
        {
            return Stations.FirstOrDefault(s => !string.IsNullOrEmpty(code) && s.Code == code)
                ?? Stations.FirstOrDefault(s => !string.IsNullOrEmpty(name) && s.Name == name);
        }

        /// <summary>ICカード番号の形（17文字で、BIN表のカード種別で始まる）</summary>
        public bool IsIcCardNo(string idi) =>
            idi != null && idi.Length == 17 && idi.All(char.IsAsciiLetterOrDigit) && IcCardCodes.Any(c => idi.StartsWith(c.CardCode));

        public LineRow LineOf(TrainRow train) => Lines.First(l => l.Code == train.Line);

        public TrainRow Train(int trainNo) => Trains.FirstOrDefault(t => t.No == trainNo);

        /// <summary>営業キロ（同じ線区の2駅の間）</summary>
        public int Km(TrainRow train, string from, string to)
        {
            var line = LineOf(train);
            int a = line.Stations.First(s => s.Code == from).Km;
            int b = line.Stations.First(s => s.Code == to).Km;
            return Math.Abs(a - b);
        }

        /// <summary>電文の営業キロ（EkTei、SalesKm など）は100m単位</summary>
        public static int Tenths(int km) => km * 10;

        /// <summary>大人の運賃</summary>
        public int Unchin(int km) => (int)(Math.Ceiling(km * Fare.UnchinPerKm / 10) * 10) + 150;

        /// <summary>大人の料金（特急・座席）</summary>
        public int Ryokin(int km, string facility)
        {
            double yen = Fare.RyokinBase + km * Fare.RyokinPerKm + (facility == "1" ? km * Fare.GreenPerKm : 0);
            return (int)(Math.Ceiling(yen / 10) * 10);
        }

        public int Child(int adultYen) => (int)(Math.Floor(adultYen * Fare.ChildRate / 10) * 10);

        /// <summary>
        /// 乗車日 date に from から to へ直通で行く列車の区間（出発時刻順）
        /// </summary>
        public IEnumerable<Leg> Legs(string from, string to, DateTime date)
        {
            foreach (var train in Trains)
            {
                int i = train.Stops.FindIndex(s => s.Station == from);
                int j = train.Stops.FindIndex(s => s.Station == to);
                if (i < 0 || j < 0 || i >= j)
                {
                    continue;
                }
                DateTime dep = At(date, train.Stops[i].Time);
                DateTime arr = At(date, train.Stops[j].Time);
                if (arr < dep)
                {
                    arr = arr.AddDays(1);
                }
                yield return new Leg { Train = train, From = from, To = to, Departure = dep, Arrival = arr };
            }
        }

        private static DateTime At(DateTime date, string hhmm) =>
            date.Date.AddHours(int.Parse(hhmm.Substring(0, 2))).AddMinutes(int.Parse(hhmm.Substring(2, 2)));
    }

    /// <summary>
    /// 1列車の乗車区間
    /// </summary>
    public class Leg
    {
        public TrainRow Train { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        public DateTime Departure { get; set; }
        public DateTime Arrival { get; set; }
        public int Minutes => (int)(Arrival - Departure).TotalMinutes;
    }
}
