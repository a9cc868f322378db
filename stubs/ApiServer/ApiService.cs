// Stand-in for the server the app talks to (see README): routes each call on its API id and keeps what the app books.
using System.Text;
using Newtonsoft.Json;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;

namespace ApiServer
{
    /// <summary>
    /// 予約1件（メモリ上に持つ）
    /// </summary>
    public class Booking
    {
        public int Seq { get; set; }
        public string PnrRef { get; set; }
        public string YoyakuNo { get; set; }
        public string ReqUkeNo { get; set; }
        public string JiukeNo { get; set; }
        public int Adults { get; set; }
        public int Children { get; set; }
        public List<BookedLeg> Legs { get; set; } = new List<BookedLeg>();
        public bool Paid { get; set; }
        public bool Qr { get; set; }
        /// <summary>乗車変更で置き換える予約（支払いで取り消す）</summary>
        public Booking Replaces { get; set; }
        /// <summary>早期予約（AI-411）で取った予約（席は確定済み）</summary>
        public bool Early { get; set; }
        /// <summary>"reserved"、"cancelled"、"refunded"</summary>
        public string Status { get; set; } = "reserved";
        public DateTime CreatedAt { get; set; }
        public string CardBrand { get; set; }
        /// <summary>支払ったカード（会員のカードの通番と有効期限）</summary>
        public string CardCnt { get; set; }
        public int? CardYY { get; set; }
        public int? CardMM { get; set; }
        /// <summary>お客様（乗車人員の番号＝各列車の席の並び順）ごとにひもづけたICカード</summary>
        public Dictionary<int, string> IcCards { get; } = new Dictionary<int, string>();
        public string IcCard => IcCards.Values.FirstOrDefault();
        /// <summary>QRチケットを発行済みか（AI-428、乗車日から）</summary>
        public bool QrIssued { get; set; }
        /// <summary>往復区分ごとの入出場（AI-520）</summary>
        public Dictionary<string, GatePass> Gates { get; } = new Dictionary<string, GatePass>();

        public bool Active => Status == "reserved";
        public int Total => Legs.Sum(l => l.AdultPrice * Adults + l.ChildPrice * Children);
        public string DateOfUse => Legs[0].Departure.ToString("yyyyMMdd");
        public GatePass Gate(string ofukuKbn) => Gates.TryGetValue(ofukuKbn, out var gate) ? gate : null;
        /// <summary>どこかで入場した</summary>
        public bool Entered => Gates.Count > 0;
        /// <summary>すべての往復区分で出場した（使用済み）</summary>
        public bool Used => Legs.Select(l => l.OfukuKbn).Distinct().All(o => Gate(o)?.ShutsujoEki != null);
    }

    /// <summary>
    /// 1方向の入出場（駅名と日時 yyyyMMddHHmmss）
    /// </summary>
    public class GatePass
    {
        public string NyujoEki { get; set; }
        public string NyujoTime { get; set; }
        public string ShutsujoEki { get; set; }
        public string ShutsujoTime { get; set; }
    }

    /// <summary>
    /// 予約の1列車（席つき）
    /// </summary>
    public class BookedLeg
    {
        public string OfukuKbn { get; set; } = "1";
        public TrainRow Train { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        public DateTime Departure { get; set; }
        public DateTime Arrival { get; set; }
        public int Car { get; set; }
        public string Facility { get; set; }
        /// <summary>席（列番号と席記号、例: 5 と 'A'）</summary>
        public List<(int Row, char Letter)> Seats { get; set; } = new List<(int, char)>();
        public int Km { get; set; }
        public int AdultUnchin { get; set; }
        public int AdultRyokin { get; set; }
        public int AdultPrice => AdultUnchin + AdultRyokin;
        public int ChildPrice { get; set; }
    }

    /// <summary>
    /// APIの受け口：連携データを読み、API番号で振り分け、同じ形の連携データで答える
    /// </summary>
    public partial class ApiService
    {
        private readonly Dictionary<string, Action<ApiCall>> handlers = new Dictionary<string, Action<ApiCall>>(StringComparer.OrdinalIgnoreCase);
        private readonly object gate = new object();
        private readonly ApiData data;
        private readonly List<Booking> bookings = new List<Booking>();
        private int sequence;

        public ApiService(ApiData data)
        {
            this.data = data;
            RegisterMember();
            RegisterSearch();
            RegisterBooking();
        }

        private void On(string apiId, Action<ApiCall> handler) => handlers[apiId] = handler;

        /// <summary>
        /// 1リクエストを処理する
        /// </summary>
        public async Task HandleAsync(HttpContext context)
        {
            string body;
            using (var reader = new StreamReader(context.Request.Body, Encoding.UTF8))
            {
                body = await reader.ReadToEndAsync();
            }
            string path = context.Request.Path.Value ?? "";
            string root = context.Request.Scheme + "://" + context.Request.Host + "/";
            if (path.StartsWith("/web/", StringComparison.OrdinalIgnoreCase))
            {
                // URL設定・AI-007 が指すWebページ：ページ名と受け取った値を見せるだけ
                string name = System.Net.WebUtility.HtmlEncode(path.Substring(5));
                string items = string.Concat(context.Request.Query.Select(q => "<li>" + System.Net.WebUtility.HtmlEncode(q.Key + " = " + q.Value) + "</li>"));
                // 利用案内のページにはアプリへ同意を知らせるボタンを置く（アプリのJavaScriptブリッジ経由）
                if (name == "DSAJS001-WV-ApplicationGuide")
                {
                    items += "<li><button onclick=\"invokeCSharpAction('{&quot;name&quot;:&quot;EKInet_app_agreeToTerms&quot;}')\">同意する</button></li>";
                }
                context.Response.ContentType = "text/html; charset=utf-8";
                await context.Response.WriteAsync("<html><head><title>" + name + "</title></head><body><h1>" + name + "</h1><ul>" + items + "</ul></body></html>", Encoding.UTF8);
                return;
            }
            DtcIfdata request = null;
            DtcIfdata response;
            int httpStatus = 200;
            try
            {
                request = string.IsNullOrWhiteSpace(body) ? new DtcIfdata() : JsonConvert.DeserializeObject<DtcIfdata>(body);
            }
            catch (JsonException ex)
            {
                httpStatus = 400;
                request = new DtcIfdata();
                response = Error(request, ApiError.BadRequest("連携データを読めません: " + ex.Message));
                await WriteAsync(context, httpStatus, response);
                return;
            }
            string apiId = !string.IsNullOrEmpty(request.ApiId) ? request.ApiId : path.TrimEnd('/').Split('/').Last();
            request.ApiId = apiId;
            ApiHost.Log?.Invoke(context.Request.Method + " " + path + context.Request.QueryString + " " + apiId + " ["
                + string.Join(", ", request.Params?.Select(p => p?.Type) ?? Enumerable.Empty<string>()) + "]");
            if (!handlers.TryGetValue(apiId, out var handler))
            {
                httpStatus = 404;
                response = Error(request, ApiError.BadRequest("API番号 " + apiId + " はありません"));
            }
            else
            {
                var call = new ApiCall(apiId, context.Request.Method, request, context.Request.Query, root);
                try
                {
                    lock (gate)
                    {
                        handler(call);
                    }
                    response = Envelope(request);
                    response.Params = call.Answer;
                }
                catch (ApiError error)
                {
                    response = Error(request, error);
                }
                catch (Exception ex)
                {
                    httpStatus = 500;
                    response = Error(request, new ApiError("5", "9999", ex.GetType().Name + ": " + ex.Message, APIStatusCode.ErrorSystem));
                    ApiHost.Log?.Invoke(ex.ToString());
                }
            }
            await WriteAsync(context, httpStatus, response);
        }

        private static async Task WriteAsync(HttpContext context, int httpStatus, DtcIfdata response)
        {
            context.Response.StatusCode = httpStatus;
            context.Response.ContentType = "application/json; charset=utf-8";
            await context.Response.WriteAsync(JsonConvert.SerializeObject(response), Encoding.UTF8);
        }

        private static DtcIfdata Envelope(DtcIfdata request) => new DtcIfdata
        {
            Status = (int)APIStatusCode.OK,
            OpCode = request.OpCode,
            SvIdNum = request.SvIdNum,
            RtnVal = "0",
            Ans = "0",
            Cupid = "",
            Moid = "",
            AnsCode = "",
            ErrorDetails = "",
            ApiId = request.ApiId,
            OperationLog = request.OperationLog,
            Params = Array.Empty<Param>(),
        };

        private static DtcIfdata Error(DtcIfdata request, ApiError error)
        {
            var response = Envelope(request);
            response.Status = (int)error.Status;
            response.RtnVal = "1";
            response.Ans = error.Ans;
            response.AnsCode = error.AnsCode;
            response.ErrorDetails = error.Message;
            return response;
        }

        #region 共通

        /// <summary>サーバの現在時刻（ApiHost.Clock）</summary>
        private static DateTime Now => ApiHost.Clock();

        /// <summary>空でない最初の値</summary>
        private static string Or(params string[] values) => values.FirstOrDefault(v => !string.IsNullOrEmpty(v));

        private static string Stamp(DateTime time) => time.ToString("yyyyMMddHHmmss");

        /// <summary>yyyyMMdd[HHmm[ss]] を読む</summary>
        private static DateTime ParseTime(string text, string what)
        {
            string digits = new string((text ?? "").Where(char.IsDigit).ToArray());
            string[] formats = { "yyyyMMddHHmmss", "yyyyMMddHHmm", "yyyyMMdd" };
            foreach (var format in formats)
            {
                if (digits.Length == format.Length && DateTime.TryParseExact(digits, format, null, System.Globalization.DateTimeStyles.None, out var time))
                {
                    return time;
                }
            }
            throw ApiError.BadRequest(what + " の日時が読めません: " + text);
        }

        /// <summary>予約済み、または（同梱データの決まりで）他の人が取っている席か</summary>
        private bool IsTaken(DateTime date, TrainRow train, int car, int row, char letter)
        {
            foreach (var booking in bookings.Where(b => b.Active))
            {
                foreach (var leg in booking.Legs)
                {
                    if (leg.Train.No == train.No && leg.Departure.Date == date.Date && leg.Car == car && leg.Seats.Contains((row, letter)))
                    {
                        return true;
                    }
                }
            }
            return (date.DayOfYear + train.No * 3 + car * 5 + row * 7 + letter * 11) % 4 == 0;
        }

        /// <summary>車両の空席数</summary>
        private int FreeSeats(DateTime date, TrainRow train, CarRow car)
        {
            int free = 0;
            for (int row = 1; row <= car.Rows; row++)
            {
                foreach (char letter in car.Seats)
                {
                    if (!IsTaken(date, train, car.No, row, letter))
                    {
                        free++;
                    }
                }
            }
            return free;
        }

        /// <summary>空席状況（"1" 空席あり、"2" 残りわずか、"3" 満席）</summary>
        private string Vacancy(DateTime date, TrainRow train, string facility)
        {
            var cars = train.Cars.Where(c => c.Facility == facility).ToList();
            if (cars.Count == 0)
            {
                return "4";
            }
            int free = cars.Sum(c => FreeSeats(date, train, c));
            return free == 0 ? "3" : free < 10 ? "2" : "1";
        }

        private Booking FindBooking(string pnrRef, string yoyakuNo = null)
        {
            return bookings.FirstOrDefault(b => (!string.IsNullOrEmpty(pnrRef) && b.PnrRef == pnrRef)
                    || (string.IsNullOrEmpty(pnrRef) && !string.IsNullOrEmpty(yoyakuNo) && b.YoyakuNo == yoyakuNo))
                ?? throw ApiError.Refused("0404", "予約が見つかりません: " + (pnrRef ?? yoyakuNo));
        }

        #endregion
    }
}
