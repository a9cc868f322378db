/*
 * Shared business helpers that turn the app's compact date, time and number strings into values
 * and back, and answer schedule questions such as service hours, emergency closing, the night stop
 * window and busy seasons. Parsing funnels through StringToDateTime, which returns
 * DateTime.MinValue instead of throwing, so callers treat that value as "not parsed". Settings are
 * read only through GetAppSettingOrEmpty, so a null AppSettings or a missing key becomes an empty
 * string, and the service-hours, emergency, night-stop and busy-season checks then give their
 * not-closed or not-busy answer. Calendar helpers look up Daterelation rows by the first eight
 * characters of a date string and compare flag fields with the "1"/"2" codes; EditDateWording
 * combines that lookup with BusinessRelatedDateCalculation to prefix 今日 or 明日.
 */
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// 業務共通関数：変換、業務日付・カレンダー
    /// </summary>
    public static partial class Functions
    {
        #region 定数
        /// <summary>日時文字列の書式（長い順に試す）</summary>
        private static readonly string[] DATE_TIME_FORMATS = { "yyyyMMddHHmmssfff", "yyyyMMddHHmmss", "yyyyMMddHHmm", "yyyyMMddHH", "yyyyMMdd", "yyyyMM", "HHmmss", "HHmm", "HH:mm:ss", "HH:mm", "yyyy/MM/dd HH:mm:ss", "yyyy/MM/dd HH:mm", "yyyy/MM/dd", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd" };
        /// <summary>
        /// Indexed by (int)DayOfWeek, which counts Sunday as 0, so the array must start with 日 and
        /// keep Sunday-to-Saturday order.
        /// </summary>
        private static readonly string[] WEEK_DAY_NAMES = { "日", "月", "火", "水", "木", "金", "土" };
        /// <summary>フラグ値：該当</summary>
        private const string FLAG_ON = "1";
        /// <summary>閑散期区分：繁忙期</summary>
        private const string KANSANKI_BUSY = "1";
        /// <summary>閑散期区分：閑散期</summary>
        private const string KANSANKI_LOW = "2";
        /// <summary>アプリ設定：業務日付（検証用、空なら端末の現在日時）</summary>
        public const string APP_SETTING_KEY_BUSINESS_DATE = "BusinessDate";
        /// <summary>アプリ設定：サービス開始時刻（HHmm）</summary>
        public const string APP_SETTING_KEY_SERVICE_START_TIME = "ServiceStartTime";
        /// <summary>アプリ設定：サービス終了時刻（HHmm）</summary>
        public const string APP_SETTING_KEY_SERVICE_END_TIME = "ServiceEndTime";
        /// <summary>アプリ設定：緊急閉塞開始日時（yyyyMMddHHmmss）</summary>
        public const string APP_SETTING_KEY_EMERGENCY_CLOSING_START = "EmergencyClosingStartDateTime";
        /// <summary>アプリ設定：緊急閉塞終了日時（yyyyMMddHHmmss）</summary>
        public const string APP_SETTING_KEY_EMERGENCY_CLOSING_END = "EmergencyClosingEndDateTime";
        /// <summary>アプリ設定：繁忙期（yyyyMMdd-yyyyMMdd をカンマ区切り）</summary>
        public const string APP_SETTING_KEY_BUSY_SEASON = "BusySeasonTerm";
        /// <summary>アプリ設定：前日申込の締切時刻（HHmm）</summary>
        public const string APP_SETTING_KEY_ADVANCE_RECEPTION_DEADLINE = "AdvanceReceptionDeadline";
        /// <summary>アプリ設定：チケットレス前日申込の締切時刻（HHmm）</summary>
        public const string APP_SETTING_KEY_TICKETLESS_ADVANCE_RECEPTION_DEADLINE = "TicketlessAdvanceReceptionDeadline";
        /// <summary>アプリ設定：仮予約削除時刻（HHmm）</summary>
        public const string APP_SETTING_KEY_DELETE_TENTATIVE_RESERVATION_TIME = "DeleteTentativeReservationTime";
        #endregion

        #region 受付日付範囲
        /// <summary>
        /// 受付可能範囲（開始日・終了日）
        /// </summary>
        public struct ResultAdvanceReceptionDateObject
        {
            public DateTime FromDate { get; set; }
            public DateTime ToDate { get; set; }
        }

        /// <summary>
        /// 夜間受付停止時間帯（開始・終了）
        /// </summary>
        public class NightAvailableTime
        {
            /// <summary>
            /// CheckNightAvailableTime treats StartTime as inclusive and EndTime as exclusive.
            /// </summary>
            public DateTime StartTime { get; set; }
            public DateTime EndTime { get; set; }
        }
        #endregion

        #region 変換
        /// <summary>
        /// 日時文字列を日時にする（書式省略時は桁数から判定、解釈できない場合は DateTime.MinValue）
        /// </summary>
        public static DateTime StringToDateTime(this string aValue, string aFormat = null)
        {
            // Null, empty and whitespace-only input all map to the MinValue sentinel rather than
            // throwing.
            if (string.IsNullOrWhiteSpace(aValue))
            {
                return DateTime.MinValue;
            }
            string value = aValue.Trim();
            // A caller-supplied format is tried first; if it does not match, parsing falls through
            // to the fixed list and then to a general parse instead of failing at once.
            if (!string.IsNullOrEmpty(aFormat) && DateTime.TryParseExact(value, aFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime exact))
            {
                return exact;
            }
            // TryParseExact with an array returns the first format that matches the whole string,
            // so the order matters: yyyyMM is tried before HHmmss, and a six-digit value is read
            // as a year and month whenever that is valid. Time-only formats take the current date
            // for the date part.
            if (DateTime.TryParseExact(value, DATE_TIME_FORMATS, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime result))
            {
                return result;
            }
            // Last resort is a free-form invariant-culture parse; only when that also fails does
            // the caller get DateTime.MinValue.
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out result) ? result : DateTime.MinValue;
        }

        /// <summary>
        /// 日付文字列（yyyyMMdd など）を日付にする
        /// </summary>
        public static DateTime StringToDate(string aValue, string aFormat)
        {
            // A failed parse stays DateTime.MinValue here, because its Date is itself.
            return StringToDateTime(aValue, aFormat).Date;
        }

        /// <summary>
        /// 時刻文字列（HHmm、HHmmss、HH:mm）を時間にする
        /// </summary>
        public static TimeSpan StringToTimeSpan(string aValue, string aFormat = null)
        {
            if (string.IsNullOrWhiteSpace(aValue))
            {
                return TimeSpan.Zero;
            }
            // Stripping every non-digit lets "09:30", "0930" and "093000" all go through the same
            // fixed-position slicing below.
            string digits = new string(aValue.Where(char.IsAsciiDigit).ToArray());
            if (!string.IsNullOrEmpty(aFormat))
            {
                // With an explicit format the original text, not the stripped digits, is parsed,
                // and only the time of day is kept; for time-only formats the date part is
                // ignored.
                DateTime dt = StringToDateTime(aValue, aFormat);
                return dt == DateTime.MinValue ? TimeSpan.Zero : dt.TimeOfDay;
            }
            // Fewer than four digits cannot hold hours and minutes, so "930" yields TimeSpan.Zero
            // rather than 9:30.
            if (digits.Length < 4)
            {
                return TimeSpan.Zero;
            }
            // Values are not range-checked: the TimeSpan constructor accepts them as totals, so
            // "2400" becomes one whole day and "0075" becomes 1 hour 15 minutes.
            int hour = int.Parse(digits.Substring(0, 2));
            int minute = int.Parse(digits.Substring(2, 2));
            // Digits after the sixth are ignored; "093045" gives 9:30:45 and "0930" gives 9:30:00.
            int second = digits.Length >= 6 ? int.Parse(digits.Substring(4, 2)) : 0;
            return new TimeSpan(hour, minute, second);
        }

        /// <summary>
        /// 数値文字列を整数にする（数値でない場合は 0）
        /// </summary>
        public static int ToInt(this string aValue)
        {
            // NumberStyles.Integer allows surrounding whitespace and a leading sign but no
            // thousands separator, so "1,000", overflow and null all return 0.
            return int.TryParse(aValue?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int result) ? result : 0;
        }

        /// <summary>
        /// null 許容整数を整数にする（null は 0）
        /// </summary>
        public static int Toint(this int? aValue)
        {
            return aValue ?? 0;
        }

        /// <summary>
        /// 数値文字列を整数にする（数値でない場合は 0）
        /// </summary>
        public static int Toint(this string aValue)
        {
            return ToInt(aValue);
        }

        /// <summary>
        /// 数値文字列を decimal にする（数値でない場合は 0）
        /// </summary>
        public static decimal ToDecimal(this string aValue)
        {
            // NumberStyles.Number with the invariant culture accepts "1,234.5" as 1234.5; anything
            // unparsable, including null, returns 0.
            return decimal.TryParse(aValue?.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal result) ? result : 0m;
        }

        /// <summary>
        /// 整数を2進数の文字列にする
        /// </summary>
        public static string IntToStringBin(this int aValue)
        {
            // Base 2 with no padding, e.g. 5 gives "101"; a negative value comes out as its full
            // 32-bit two's-complement pattern.
            return Convert.ToString(aValue, 2);
        }

        /// <summary>
        /// 日付を yyyyMMdd にする
        /// </summary>
        public static string DateToString(DateTime aDate)
        {
            return aDate.ToString("yyyyMMdd");
        }

        /// <summary>
        /// 日時を操作ログ用の yyyy/MM/dd HH:mm にする
        /// </summary>
        public static string DateToSpecialString(DateTime aDate)
        {
            return aDate.ToString("yyyy/MM/dd HH:mm");
        }

        /// <summary>
        /// 日付を M月d日(曜) にする
        /// </summary>
        public static string DateToDayWeekString(DateTime aDate)
        {
            // Month and day without zero padding plus the one-character weekday, so a Monday in
            // March reads like 3月5日(月).
            return aDate.ToString("M月d日") + "(" + WEEK_DAY_NAMES[(int)aDate.DayOfWeek] + ")";
        }

        /// <summary>
        /// 日時文字列（yyyyMMddHHmm[ss]、日本時間）をUNIX時間（秒）にする
        /// </summary>
        public static long ConvertToUnixEpoc(this string aValue)
        {
            // The string is parsed with the general format list, so both twelve- and
            // fourteen-digit timestamps work; an unparsable string returns 0 instead of an epoch
            // value.
            DateTime dt = StringToDateTime(aValue);
            if (dt == DateTime.MinValue)
            {
                return 0;
            }
            // The parsed wall-clock time is pinned to UTC+9 before conversion, so a value whose
            // time is 0900 maps to 00:00 UTC of the same day regardless of the device's time zone.
            return new DateTimeOffset(dt, TimeSpan.FromHours(9)).ToUnixTimeSeconds();
        }

        /// <summary>
        /// 日付文字列（yyyyMMdd、日本時間の0時）をUNIX時間（秒）にする
        /// </summary>
        public static long ConvertToUnixEpocYYMMDD(string aValue)
        {
            // Shorter than eight characters cannot hold yyyyMMdd, so it returns 0 like an
            // unparsable date.
            if (string.IsNullOrEmpty(aValue) || aValue.Length < 8)
            {
                return 0;
            }
            // Only the date part is kept, so any time digits are dropped and the result is
            // midnight in UTC+9 for that day.
            return ConvertToUnixEpoc(aValue.Substring(0, 8));
        }

        /// <summary>
        /// 括弧（全角・半角）とその中を取り除く
        /// </summary>
        public static string CutParentheses(string aValue)
        {
            if (string.IsNullOrEmpty(aValue))
            {
                // Null is normalised to an empty string; an empty input is returned as is.
                return aValue ?? string.Empty;
            }
            var sb = new StringBuilder();
            // Depth counts open brackets so nested groups are removed whole; half-width and
            // full-width brackets are interchangeable, so "(…）" also closes.
            int depth = 0;
            foreach (char c in aValue)
            {
                if (c == '(' || c == '（')
                {
                    depth++;
                }
                else if ((c == ')' || c == '）') && depth > 0)
                {
                    depth--;
                }
                else if (depth == 0)
                {
                    sb.Append(c);
                }
            }
            // Trimming removes the space left where a group was cut, e.g. "東京 (JR)" becomes "東京".
            return sb.ToString().Trim();
        }

        /// <summary>
        /// カード番号の下4桁
        /// </summary>
        public static string LastFourDigits(this string aValue)
        {
            if (string.IsNullOrEmpty(aValue))
            {
                return string.Empty;
            }
            // No digit check is made; inputs of four characters or fewer are returned whole.
            return aValue.Length <= 4 ? aValue : aValue.Substring(aValue.Length - 4);
        }

        /// <summary>
        /// カード番号の上6桁
        /// </summary>
        public static string FirstSixDigits(this string aValue)
        {
            if (string.IsNullOrEmpty(aValue))
            {
                return string.Empty;
            }
            // As with LastFourDigits, short inputs are returned whole and the characters are not
            // validated.
            return aValue.Length <= 6 ? aValue : aValue.Substring(0, 6);
        }

        /// <summary>
        /// 人数表示（大人n人 子供n人）
        /// </summary>
        public static string NumberOfPeopleToString(int aAdult, int aChild)
        {
            // Zero or negative counts are left out, so (2, 0) gives "大人2人" and (0, 0) gives an
            // empty string.
            var parts = new List<string>();
            if (aAdult > 0)
            {
                parts.Add("大人" + aAdult + "人");
            }
            if (aChild > 0)
            {
                parts.Add("子供" + aChild + "人");
            }
            return string.Join(" ", parts);
        }

        /// <summary>
        /// 乗換回数表示
        /// </summary>
        public static string NumberOfTransfersString(int aCount)
        {
            // Zero and negative counts both read 乗換なし; 2 gives 乗換2回.
            return aCount <= 0 ? "乗換なし" : "乗換" + aCount + "回";
        }

        /// <summary>
        /// SHA-256 ハッシュ（16進小文字）
        /// </summary>
        public static string EncryptHash(string aValue)
        {
            // Null is hashed as the empty string; the UTF-8 bytes are hashed and the 32-byte
            // digest becomes 64 lowercase hex characters.
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(aValue ?? string.Empty));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }

        /// <summary>
        /// 署名（ハッシュ値）が値から作ったハッシュと一致するか。aAllowEmpty が "0" 以外なら署名が空でも一致とみなす
        /// </summary>
        public static bool CheckHashValue(string aHash, string aValue, string aAllowEmpty)
        {
            if (string.IsNullOrEmpty(aHash))
            {
                // An empty signature passes unless the flag is exactly "0"; null, "" or "1" all
                // accept it.
                return aAllowEmpty != "0";
            }
            // The comparison ignores case, so an uppercase hex signature also matches the
            // lowercase output of EncryptHash.
            return string.Equals(aHash, EncryptHash(aValue), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 入力文字数が上限未満か（上限は許容文字数＋1を渡す）
        /// </summary>
        public static bool InputRangeCheck(string aValue, int aLimit)
        {
            // Strictly less than, so a limit of 11 admits 10 characters; null counts as length 0,
            // and Length counts UTF-16 units, so a surrogate pair uses two.
            return (aValue ?? string.Empty).Length < aLimit;
        }
        #endregion

        #region 業務日付
        /// <summary>
        /// 業務日付（yyyyMMddHHmmss）：アプリ設定 BusinessDate があればその値、無ければ端末の現在日時
        /// </summary>
        public static string GetBusinessDate(AppSettings aAppSettings)
        {
            string setting = GetAppSettingOrEmpty(aAppSettings, APP_SETTING_KEY_BUSINESS_DATE);
            // An override that cannot be parsed is ignored and the device clock is used, so a bad
            // setting never yields MinValue here.
            if (!string.IsNullOrEmpty(setting) && StringToDateTime(setting) != DateTime.MinValue)
            {
                // The override is normalised to fourteen digits; an eight-digit setting therefore
                // becomes that day at 000000.
                return StringToDateTime(setting).ToString("yyyyMMddHHmmss");
            }
            return DateTime.Now.ToString("yyyyMMddHHmmss");
        }

        /// <summary>
        /// 基準日（yyyyMMdd）から月数・日数を過去／将来へ移した日付（yyyyMMdd）。aDays2 を指定した場合はさらにその日数を移す
        /// </summary>
        public static string BusinessRelatedDateCalculation(this string aDate, PastOrFutureFlag aFlag, int aMonths, int? aDays = null)
        {
            // Only the first eight characters are parsed, so a full yyyyMMddHHmmss business date
            // works; an unparsable date becomes DateTime.MinValue, and moving that into the past
            // throws ArgumentOutOfRangeException.
            DateTime date = StringToDateTime(aDate?.Length >= 8 ? aDate.Substring(0, 8) : aDate, "yyyyMMdd");
            int sign = aFlag == PastOrFutureFlag.Past ? -1 : 1;
            if (aDays == null)
            {
                // 月数を省略した呼び出し（日数のみ）
                return date.AddDays(sign * aMonths).ToString("yyyyMMdd");
            }
            // Months are added before days, and AddMonths clamps to the month's last day, so the
            // 31st of January plus one month and zero days lands on the last day of February.
            return date.AddMonths(sign * aMonths).AddDays(sign * aDays.Value).ToString("yyyyMMdd");
        }

        /// <summary>
        /// サービス時間外か判定する（サーバ日時の時刻がサービス開始～終了の外ならコメントコードを返す）
        /// </summary>
        /// <returns>時間外：コメントコード、時間内：空文字</returns>
        public static string CheckClosingTime(string aSvDate, AppSettings aAppSettings)
        {
            string start = GetAppSettingOrEmpty(aAppSettings, APP_SETTING_KEY_SERVICE_START_TIME);
            string end = GetAppSettingOrEmpty(aAppSettings, APP_SETTING_KEY_SERVICE_END_TIME);
            if (string.IsNullOrEmpty(start) || string.IsNullOrEmpty(end) || string.IsNullOrEmpty(aSvDate))
            {
                return string.Empty;
            }
            // Only the time of day of the server date is compared; an unparsable server date
            // counts as 00:00.
            TimeSpan now = StringToDateTime(aSvDate).TimeOfDay;
            TimeSpan startTime = StringToTimeSpan(start);
            TimeSpan endTime = StringToTimeSpan(end);
            // When start is after end the window crosses midnight: with start 2200 and end 0600,
            // 23:00 and 05:00 are both in service and 12:00 is not. Equal start and end leave no
            // time in service.
            bool inService = startTime <= endTime
                ? now >= startTime && now < endTime
                : now >= startTime || now < endTime;
            // Out of service returns the fixed comment code; in service, or with settings or
            // server date missing, returns an empty string.
            return inService ? string.Empty : "011001";
        }

        /// <summary>
        /// 緊急閉塞中か判定する（サーバ日時が緊急閉塞開始～終了の間）
        /// </summary>
        public static bool CheckEmergencyClosing(string aSvDate, AppSettings aAppSettings)
        {
            string start = GetAppSettingOrEmpty(aAppSettings, APP_SETTING_KEY_EMERGENCY_CLOSING_START);
            string end = GetAppSettingOrEmpty(aAppSettings, APP_SETTING_KEY_EMERGENCY_CLOSING_END);
            if (string.IsNullOrEmpty(start) || string.IsNullOrEmpty(end) || string.IsNullOrEmpty(aSvDate))
            {
                return false;
            }
            DateTime now = StringToDateTime(aSvDate);
            // The window is start-inclusive and end-exclusive on the full date and time, so a
            // server date equal to the end setting is no longer closed.
            return now >= StringToDateTime(start) && now < StringToDateTime(end);
        }

        /// <summary>
        /// 夜間受付停止の時間帯：当日の NightLimit（HHmm）から NightLimitAddDay 日後の業務開始（ReserveStartTime）まで
        /// </summary>
        public static NightAvailableTime GetNightAvailableTime(AppSettings aAppSettings)
        {
            // This overload measures from the device clock; CheckNightAvailableTime passes the
            // server date instead.
            return GetNightAvailableTime(DateTime.Now, aAppSettings);
        }

        private static NightAvailableTime GetNightAvailableTime(DateTime aNow, AppSettings aAppSettings)
        {
            // Missing or short settings become TimeSpan.Zero and a missing day count becomes 0, so
            // with nothing set start and end coincide and the window is empty.
            TimeSpan limit = StringToTimeSpan(GetAppSettingOrEmpty(aAppSettings, "NightLimit"));
            TimeSpan restart = StringToTimeSpan(GetAppSettingOrEmpty(aAppSettings, "ReserveStartTime"));
            int addDay = GetAppSettingOrEmpty(aAppSettings, "NightLimitAddDay").ToInt();
            DateTime start = aNow.Date.Add(limit);
            // When the stop time is later in the day than the restart time and the clock is
            // already past midnight but before restart, the current window began yesterday.
            // Example: limit 2330, restart 0530, now 02:00 gives start yesterday 23:30.
            if (aNow.TimeOfDay < restart && limit > restart)
            {
                // 日付をまたいだ後の深夜帯は前日の停止開始から数える
                start = start.AddDays(-1);
            }
            // The end is at least one day after the start date when the window crosses midnight.
            // With limit 2330, restart 0530 and NightLimitAddDay 0, the end is the day after the
            // start date at 05:30; with limit 0100 and restart 0530 it is the same day at 05:30.
            DateTime end = start.Date.AddDays(Math.Max(addDay, limit > restart ? 1 : 0)).Add(restart);
            return new NightAvailableTime { StartTime = start, EndTime = end };
        }

        /// <summary>
        /// 夜間受付停止時間帯か（サーバ日時で判定）
        /// </summary>
        /// <returns>true：停止時間帯</returns>
        public static bool CheckNightAvailableTime(string aSvDate, AppSettings aAppSettings)
        {
            // Without a NightLimit setting the night stop is treated as switched off.
            if (string.IsNullOrEmpty(GetAppSettingOrEmpty(aAppSettings, "NightLimit")))
            {
                return false;
            }
            // An empty server date falls back to the device clock, so the check still runs
            // offline.
            DateTime now = string.IsNullOrEmpty(aSvDate) ? DateTime.Now : StringToDateTime(aSvDate);
            NightAvailableTime night = GetNightAvailableTime(now, aAppSettings);
            return now >= night.StartTime && now < night.EndTime;
        }

        /// <summary>
        /// 業務日付が繁忙期（アプリ設定 BusySeasonTerm の期間）か
        /// </summary>
        public static bool CheckBusySeasonAppSettings(string aBusinessDate, AppSettings aAppSettings)
        {
            string terms = GetAppSettingOrEmpty(aAppSettings, APP_SETTING_KEY_BUSY_SEASON);
            if (string.IsNullOrEmpty(terms) || string.IsNullOrEmpty(aBusinessDate))
            {
                return false;
            }
            // Only the yyyyMMdd part of the business date is compared; a shorter string is
            // compared as given.
            string date = aBusinessDate.Substring(0, Math.Min(8, aBusinessDate.Length));
            // Blank entries and surrounding spaces are dropped, so "a-b, ,c-d" yields two terms.
            foreach (string term in terms.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                string[] range = term.Split('-');
                // Ordinal comparison of fixed-width yyyyMMdd strings orders them like dates, and
                // both ends are inclusive; a term without exactly one hyphen is skipped.
                if (range.Length == 2 && string.CompareOrdinal(date, range[0]) >= 0 && string.CompareOrdinal(date, range[1]) <= 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 前日申込の締切時刻
        /// </summary>
        public static TimeSpan GetAdvanceReceptionDeadline(AppSettings aAppSettings)
        {
            // A missing or unreadable setting gives TimeSpan.Zero, i.e. midnight.
            return StringToTimeSpan(GetAppSettingOrEmpty(aAppSettings, APP_SETTING_KEY_ADVANCE_RECEPTION_DEADLINE));
        }

        /// <summary>
        /// チケットレス前日申込の締切時刻
        /// </summary>
        public static TimeSpan GetTicketlessAdvanceReceptionDeadline(AppSettings aAppSettings)
        {
            return StringToTimeSpan(GetAppSettingOrEmpty(aAppSettings, APP_SETTING_KEY_TICKETLESS_ADVANCE_RECEPTION_DEADLINE));
        }

        /// <summary>
        /// 出発（到着）日時が現在日時を過ぎているか
        /// </summary>
        public static bool CheckDepartureTimeFromServerTime(DateTime aDateTime)
        {
            // The comparison uses the device clock, not a server time.
            return aDateTime < DateTime.Now;
        }

        /// <summary>
        /// アプリ設定値（無い場合は空文字）
        /// </summary>
        private static string GetAppSettingOrEmpty(AppSettings aAppSettings, string aKey)
        {
            if (aAppSettings == null)
            {
                return string.Empty;
            }
            // Only the not-found exception is turned into an empty string; any other exception
            // from the settings store propagates to the caller.
            try
            {
                // A stored null is also turned into an empty string, so callers only ever test for
                // empty.
                return aAppSettings.GetAppSettingData(aKey) ?? string.Empty;
            }
            catch (CommonNotFoundAppSettingException)
            {
                return string.Empty;
            }
        }
        #endregion

        #region カレンダー（日付関連テーブル）
        private static Daterelation FindDate(List<Daterelation> aList, string aDate)
        {
            // Longer values such as yyyyMMddHHmmss are cut to the date so they match the
            // eight-character Date column; the first matching row wins and a null list gives null.
            string date = aDate?.Length >= 8 ? aDate.Substring(0, 8) : aDate;
            return aList?.FirstOrDefault(x => x.Date == date);
        }

        /// <summary>
        /// 祝日か
        /// </summary>
        public static bool CheckHoliday(List<Daterelation> aList, string aDate)
        {
            // A date with no row gives null, which never equals "1", so unknown dates count as not
            // holidays.
            return FindDate(aList, aDate)?.Syukujitsuflag == FLAG_ON;
        }

        /// <summary>
        /// 繁忙期か
        /// </summary>
        public static bool CheckBusySeason(List<Daterelation> aList, string aDate)
        {
            // Only the busy code "1" counts; a missing row or any other code gives false.
            return FindDate(aList, aDate)?.Kansankikubun == KANSANKI_BUSY;
        }

        /// <summary>
        /// 閑散期か
        /// </summary>
        public static bool CheckLowSeason(List<Daterelation> aList, string aDate)
        {
            // Only the low-season code "2" counts; a missing row or any other code gives false.
            return FindDate(aList, aDate)?.Kansankikubun == KANSANKI_LOW;
        }

        public static List<Daterelation> GetBusySeasonDataList(List<Daterelation> aList)
        {
            // Returns a new list each time, empty rather than null when the source list is null.
            return aList?.Where(x => x.Kansankikubun == KANSANKI_BUSY).ToList() ?? new List<Daterelation>();
        }

        public static List<Daterelation> GetLowSeasonDataList(List<Daterelation> aList)
        {
            // Same as GetBusySeasonDataList but for the low-season code; a null source gives an
            // empty list.
            return aList?.Where(x => x.Kansankikubun == KANSANKI_LOW).ToList() ?? new List<Daterelation>();
        }

        /// <summary>
        /// ダイヤ改正日
        /// </summary>
        public static IEnumerable<Daterelation> GetScheduleRevision(List<Daterelation> aList)
        {
            // The query is deferred and sorted by the Date string, which matches date order
            // because the strings are fixed-width digits; it runs again on each enumeration.
            return aList?.Where(x => x.Daiyakaiseibiflag == FLAG_ON).OrderBy(x => x.Date) ?? Enumerable.Empty<Daterelation>();
        }

        /// <summary>
        /// 運賃改定日
        /// </summary>
        public static IEnumerable<Daterelation> GetFareRevision(List<Daterelation> aList)
        {
            // Deferred and sorted like GetScheduleRevision; a null list yields an empty sequence.
            return aList?.Where(x => x.Untinkaiteibiflag == FLAG_ON).OrderBy(x => x.Date) ?? Enumerable.Empty<Daterelation>();
        }

        /// <summary>
        /// ダイヤ改正前にチケットレスを発売開始できる日
        /// </summary>
        public static IEnumerable<Daterelation> GetTicketlessAvailableDateBeforeRevision(List<Daterelation> aList)
        {
            // Deferred and sorted by Date like the other revision queries; a null list yields an
            // empty sequence.
            return aList?.Where(x => x.Daikaimetickethatsubaikanoukaishibiflag == FLAG_ON).OrderBy(x => x.Date) ?? Enumerable.Empty<Daterelation>();
        }

        /// <summary>
        /// 日付の表示（M月d日(曜)、土日祝は曜日欄を「祝」など）
        /// </summary>
        public static string EditDateWordingWeekdayHoliday(List<Daterelation> aList, string aDate)
        {
            DateTime date = StringToDateTime(aDate?.Length >= 8 ? aDate.Substring(0, 8) : aDate, "yyyyMMdd");
            // Only the holiday flag replaces the weekday with 祝; Saturdays and Sundays without the
            // flag keep 土 or 日.
            string week = CheckHoliday(aList, aDate) ? "祝" : WEEK_DAY_NAMES[(int)date.DayOfWeek];
            return date.ToString("M月d日") + "(" + week + ")";
        }

        /// <summary>
        /// 日付の表示：業務日付と同じ日は「今日」、翌日は「明日」を付ける
        /// </summary>
        public static string EditDateWording(List<Daterelation> aList, Common.DataStore.ILocalDataStore aLocalDataStore, string aDate, string aBusinessDate)
        {
            // Both dates are cut to eight characters so a full business timestamp still compares
            // equal to a plain date.
            string wording = EditDateWordingWeekdayHoliday(aList, aDate);
            string date = aDate?.Length >= 8 ? aDate.Substring(0, 8) : aDate;
            string business = aBusinessDate?.Length >= 8 ? aBusinessDate.Substring(0, 8) : aBusinessDate;
            if (date == business)
            {
                return "今日 " + wording;
            }
            // Calling BusinessRelatedDateCalculation without a day count makes its month argument
            // a day count, so this is the next calendar day, which also rolls over month and year
            // ends.
            if (!string.IsNullOrEmpty(business) && date == BusinessRelatedDateCalculation(business, PastOrFutureFlag.Future, 1))
            {
                return "明日 " + wording;
            }
            return wording;
        }
        #endregion
    }
}
