/*
 * Shared constants for the business screens: digit strings, screen IDs, guidance texts, calendar
 * link error comment IDs, app setting keys, and the table of Web API definitions. Each API
 * definition is a positional string list built by Api from an API ID, an HTTP method and
 * namespace-qualified type names made by K<T>, so code reading it goes by index. Every table key
 * equals the API ID inside its list. Variants of one API, such as AI-116 and AI-116_P or AI-203
 * and AI-203_C, are separate entries with their own IDs.
 */
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTD;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTM;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTS;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using static ZALTETOR.SPApp.MOBILE.BusinessCommon.ExternalLinkage.Event.EventLinkageFunction;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// 業務共通定数
    /// </summary>
    public static class Constant
    {
        #region 汎用値
        /// <summary>
        /// Digit values held as strings, so they compare directly with string fields without
        /// parsing. STR_1 and TEXT_1 hold the same value, as do STR_2 and TEXT_2, so either works
        /// in a comparison.
        /// </summary>
        public const string STR_0 = "0";
        public const string STR_1 = "1";
        public const string STR_2 = "2";
        public const string STR_3 = "3";
        public const string STR_4 = "4";
        public const string STR_9 = "9";
        public const string TEXT_1 = "1";
        public const string TEXT_2 = "2";
        public const string TEXT_20 = "20";
        /// <summary>
        /// NUM_2 and NUM_3 are ints, so they can't be compared with the string constants above
        /// without converting one side.
        /// </summary>
        public const int NUM_2 = 2;
        public const int NUM_3 = 3;
        #endregion

        #region 画面ID
        /// <summary>
        /// These screen IDs hold no hyphen. A child screen ID of the DSAJS611-001 form does, and
        /// MessageIdGenerator's split pattern keeps its three-digit suffix as part of the screen
        /// ID.
        /// </summary>
        public const string DSAJS102_SCREEN_ID = "DSAJS102";
        public const string DSAJS112_SCREEN_ID = "DSAJS112";
        public const string DSAJS172_SCREEN_ID = "DSAJS172";
        public const string DSAJS201_SCREEN_ID = "DSAJS201";
        public const string DSAJS401_SCREEN_ID = "DSAJS401";
        #endregion

        #region 決済不正検知（クレカ署名）
        /// <summary>端末種別 iOS</summary>
        public const string TEXT_IOS = "iOS";
        /// <summary>端末種別 Android</summary>
        public const string TEXT_ANDROID = "Android";
        /// <summary>会員種別 個人</summary>
        public const string TEXT_PRIVATE = "Private";
        /// <summary>会員種別 社員</summary>
        public const string TEXT_MERCHANT_EMPLOYEE = "MerchantEmployee";
        /// <summary>顧客IPとして採用するアドレスの先頭（IPv4のみ）</summary>
        public const string TARGET_INTERNET_PROTOCOL_ADDRESS = "1";
        #endregion

        #region 画像パス
        /// <summary>
        /// Bare image file names with no folder part; renaming an image file means changing the
        /// string here as well.
        /// </summary>
        public const string Path_IMG_arrow_forward = "arrow_forward.png";
        public const string Path_IMG_round_trip_vector = "round_trip_vector.png";
        #endregion

        #region 画面文言
        /// <summary>
        /// Texts are named by screen and item number. Entries containing {0} are composite format
        /// templates that take one argument.
        /// </summary>
        public const string str_Guidance_DSAJS104_1 = "乗車日を選択してください。";
        public const string str_Guidance_DSAJS104_2 = "{0}にダイヤ改正が予定されています。";
        public const string str_Guidance_DSAJS104_3 = "{0}以降のダイヤ改正後の列車は、まだお申込みいただけません。";
        public const string str_Guidance_DSAJS104_4 = "{0}まで運賃改定前の運賃でご利用いただけます。";
        public const string str_Guidance_DSAJS107_2 = "割引の種類";
        public const string str_Guidance_DSAJS107_3 = "ご利用になる割引を選択してください。";
        public const string str_Guidance_DSAJS108_1 = "この列車は途中駅で進行方向が変わります。";
        public const string str_Guidance_DSAJS108_2 = "ボックス席を含む車両です。";
        /// <summary>
        /// These three entries differ in scope: the whole train, a single car, or a seat map that
        /// can't be shown.
        /// </summary>
        public const string str_Guidance_DSAJS108_3 = "この列車は座席表から座席を指定できません。";
        public const string str_Guidance_DSAJS108_4 = "この車両は座席表がありません。";
        public const string str_Guidance_DSAJS108_5 = "座席表を表示できません。";
        public const string str_Guidance_DSAJS112_1 = "一部払戻";
        public const string str_Guidance_DSAJS112_2 = "お支払い方法を選択してください。";
        public const string str_Guidance_DSAJS112_3 = "有効期限切れ";
        public const string str_Guidance_DSAJS112_5 = "予約内容の詳細";
        /// <summary>
        /// string.Format with 5 gives 申込内容は5件までです。, and calling string.Format with no argument
        /// throws FormatException.
        /// </summary>
        public const string str_Guidance_DSAJS112_7 = "申込内容は{0}件までです。";
        /// <summary>
        /// For DSAJS201 the _1 text covers an empty list and the _2 text asks for a tap on listed
        /// items. The pattern repeats for _3, while _4 is a general empty-list text.
        /// </summary>
        public const string str_Guidance_DSAJS201_1_1 = "ご乗車前の予約はありません。";
        public const string str_Guidance_DSAJS201_1_2 = "ご乗車前の予約の詳細はタップしてご確認ください。";
        public const string str_Guidance_DSAJS201_2 = "お申込み中の予約はありません。";
        public const string str_Guidance_DSAJS201_3_1 = "ご利用済みの予約はありません。";
        public const string str_Guidance_DSAJS201_3_2 = "ご利用済みの予約の詳細はタップしてご確認ください。";
        public const string str_Guidance_DSAJS201_4 = "表示できる予約はありません。";
        public const string str_Guidance_DSAJS203_1 = "変更する内容を選択してください。";
        #endregion

        #region カレンダー連携エラー
        /// <summary>
        /// カレンダー連携エラー種別 → コメントID
        /// </summary>
        public static readonly Dictionary<CalendarLinkErrorType, string> CALENDAR_LINK_ERROR_TYPE_COMMENT_ID_LIST = new Dictionary<CalendarLinkErrorType, string>
        {
            { CalendarLinkErrorType.AccessDenied, "018012" },
            { CalendarLinkErrorType.NotInstalled, "018013" },
        };
        #endregion

        #region アプリ設定キー
        /// <summary>
        /// アプリ設定（AppSettings）のキー
        /// </summary>
        public static class AppSettingConstant
        {
            /// <summary>
            /// These keys are passed to AppSettings.GetAppSettingData, whose lookup is
            /// case-sensitive and throws CommonNotFoundAppSettingException when the latest AI-001
            /// response lacked the key. The strings must match the setting names in that response
            /// exactly. Values come back as raw strings for the caller to parse.
            /// </summary>
            public const string APP_SETTING_KEY_RESERVE_RANGE_BY_MONTH = "ReserveRangeByMonth";
            public const string APP_SETTING_KEY_RESERVE_RANGE_BY_DAY = "ReserveRangeByDay";
            public const string APP_SETTING_KEY_RESERVE_START_TIME = "ReserveStartTime";
            public const string APP_SETTING_KEY_EARLY_RESERVATION_SEAT_INFO_RELEASE_TIME = "EarlyReservationSeatInfoReleaseTime";
            public const string APP_SETTING_KEY_EARLY_RESERVE_START_TIME = "EarlyReserveStartTime";
            public const string APP_SETTING_KEY_EARLY_RESERVE_START_MONTH = "EarlyReserveStartMonth";
            public const string APP_SETTING_KEY_EARLY_RESERVE_END_DATE = "EarlyReserveEndDate";
        }
        #endregion

        #region WebAPI定義
        /// <summary>
        /// HTTP method names placed at index 1 of each definition. In the table, AI-116_P and
        /// AI-802_P use PUT, AI-802_D uses DELETE, AI-102, AI-115 and AI-801 use GET, and every
        /// other entry uses POST.
        /// </summary>
        private const string GET = "GET";
        private const string POST = "POST";
        private const string PUT = "PUT";
        private const string DELETE = "DELETE";

        /// <summary>
        /// データストアの型キー
        /// </summary>
        private static string K<T>() => typeof(T).FullName;

        /// <summary>
        /// WebAPI定義を作成する
        /// [0] API ID（電文のApiId）、[1] HTTPメソッド、[2] EkinetSettingのAPIパスキー、[3～] 送受信するデータストアの型キー
        /// </summary>
        private static List<string> Api(string aApiId, string aMethod, params string[] aTypeKeys)
        {
            // The ID is stored twice, as [0] and as the path key [2], so EkinetSetting.ini needs a
            // key spelled like the ID, such as AI-203_C. EkinetSetting matches keys ignoring case
            // and returns an empty string for a missing one. For example, Api("AI-006", POST,
            // K<DtaSVDate>()) gives AI-006, POST, AI-006 and then the full type name of DtaSVDate.
            var list = new List<string> { aApiId, aMethod, aApiId };
            // Type keys follow in the order given, from index 3. AI-006, with one type, gives four
            // entries; AI-002, with eight types, gives eleven.
            list.AddRange(aTypeKeys);
            // Each call builds a new list, so no two table entries share one list instance.
            return list;
        }

        /// <summary>
        /// WebAPI定義（APIキー → API ID、HTTPメソッド、パスキー、型キー）
        /// </summary>
        public static readonly Dictionary<string, List<string>> WebApiIdCollection = new Dictionary<string, List<string>>
        {
            // 共通情報取得
            { "AI-001", Api("AI-001", POST, K<DtdDvInfo>(), K<DtcMdparam>()) },
            // マスタ同期
            { "AI-002", Api("AI-002", POST, K<DtcMaktck>(), K<DtmEkekimst>(), K<DtmEkrosen>(), K<DtmEkrknysn>(), K<DtmDaterelation>(), K<DtmKiwaridisp>(), K<DtmEkekiqrinfo>(), K<DtmEkbuymorecandidate>()) },
            // 端末情報登録
            { "AI-005", Api("AI-005", POST, K<DtdDvInfo>(), K<DtuUser>()) },
            // サーバ営業日取得
            { "AI-006", Api("AI-006", POST, K<DtaSVDate>()) },
            // Web取引識別値 URL取得
            { "AI-007", Api("AI-007", POST, K<DtaEncrypt>()) },
            // きっぷガイド同意日取得・登録
            { "AI-102", Api("AI-102", GET, K<DtsOtioinfo>()) },
            { "AI-110", Api("AI-110", POST, K<DtsOtioinfo>()) },
            // ICカード登録更新
            { "AI-111", Api("AI-111", POST, K<DtaICList>(), K<DtaICEtrs>()) },
            // 会員情報取得
            { "AI-114", Api("AI-114", POST, K<DtuRuser>(), K<DtuUser>(), K<DtuCredit>(), K<DtuShogaiSha>(), K<DtuPoints>()) },
            // 基本設定取得・登録・更新
            { "AI-115", Api("AI-115", GET, K<DtaBaifst>()) },
            { "AI-116", Api("AI-116", POST, K<DtaBaifst>()) },
            { "AI-116_P", Api("AI-116_P", PUT, K<DtaBaifst>()) },
            // ICカード座席紐付け
            { "AI-117", Api("AI-117", POST, K<DtaICCBin>()) },
            // トークン更新・ログアウト
            { "AI-151", Api("AI-151", POST, K<DtsIwreftkn>(), K<DtsIwtkns>()) },
            { "AI-152", Api("AI-152", POST, K<DtsIwlgtInfo>(), K<DtsIwlgtrst>()) },
            // 連携ID照会・モバイルIC情報
            { "AI-153", Api("AI-153", POST, K<DtuUser>(), K<DtsJidass>()) },
            { "AI-154", Api("AI-154", POST, K<DtsMsinfo>()) },
            // 経路探索
            { "AI-202", Api("AI-202", POST, K<DtaPHCond>(), K<DtaPHRslt>()) },
            // 早特空席照会
            { "AI-203", Api("AI-203", POST, K<DtaSokiVacCond>(), K<DtaSokiVacRst>()) },
            { "AI-203_C", Api("AI-203_C", POST, K<DtaSokiVacCond>(), K<DtaSokiVacRst>()) },
            // 見積計算
            { "AI-301", Api("AI-301", POST, K<DtaTRList>(), K<DtaPHCond>(), K<DtaItems>()) },
            // 座席図情報
            { "AI-302", Api("AI-302", POST, K<DtaIQStmp>(), K<DtaRSRute>(), K<DtaRCSeat>(), K<DtaSokiRsChgInfo>(), K<DtaSTMap>()) },
            { "AI-303", Api("AI-303", POST, K<DtaIQStmp>(), K<DtaSTMap>()) },
            { "AI-305", Api("AI-305", POST, K<DtaIQStmp>(), K<DtaSTMap>(), K<DtaRPRslt>()) },
            // 割引会員番号チェック
            { "AI-306", Api("AI-306", POST, K<DtaOKKchk>(), K<DtaOKKrst>()) },
            // 列車一覧
            { "AI-307", Api("AI-307", POST, K<DtaTrainsReq>(), K<DtaTrainsResult>()) },
            // 早特見積
            { "AI-311", Api("AI-311", POST, K<DtaSokiTrList>(), K<DtaSokiItems>()) },
            { "AI-311_C", Api("AI-311_C", POST, K<DtaSokiTrList>(), K<DtaSokiItems>()) },
            // 予約登録
            { "AI-400", Api("AI-400", POST, K<DtaRSRute>(), K<DtaRCSeat>(), K<DtaOKKchk>(), K<DtaScreen>(), K<DtaRSRslt>(), K<DtaRLInfo>()) },
            { "AI-401", Api("AI-401", POST, K<DtaRLInfo>(), K<DtaScreen>(), K<DtaRSRute>(), K<DtaRFInfo>(), K<DtaRSRslt>()) },
            { "AI-402", Api("AI-402", POST, K<DtaRSRute>(), K<DtaRNRslt>()) },
            { "AI-403", Api("AI-403", POST, K<DtaRSRute>(), K<DtaScrStt>(), K<DtaRARslt>(), K<DtaRLInfo>(), K<DtaPYDtil>()) },
            // 購入
            { "AI-405", Api("AI-405", POST, K<DtaRLInfo>(), K<DtaPYDtil>(), K<DtaCCInfo>(), K<DtaRFInfo>(), K<DtaRRInfo>()) },
            { "AI-406", Api("AI-406", POST, K<DtaRLInfo>(), K<DtaPYDtil>(), K<DtaCCInfo>(), K<DtaRFInfo>(), K<DtaRRInfo>()) },
            { "AI-407", Api("AI-407", POST, K<DtaRLInfo>(), K<DtaPYDtil>(), K<DtaValidation>()) },
            { "AI-408", Api("AI-408", POST, K<DtaRLInfo>(), K<DtaCCInfo>()) },
            { "AI-409", Api("AI-409", POST, K<DtaICAtch>(), K<DtaRLInfo>(), K<DtaICAtrs>()) },
            { "AI-410", Api("AI-410", POST, K<DtaRLInfo>(), K<DtaPYDtil>(), K<DtaCCInfo>(), K<DtaRFInfo>(), K<DtaRRInfo>()) },
            // 早特予約・乗車変更
            { "AI-411", Api("AI-411", POST, K<DtaSokiRsInfo>(), K<DtaSokiRsRst>()) },
            { "AI-412", Api("AI-412", POST, K<DtaSokiRsChgInfo>(), K<DtaSokiRsChgRst>()) },
            // 購入履歴一覧照会
            { "AI-420", Api("AI-420", POST, K<DtaTKProd>(), K<DtaNAHtry>(), K<DtaTKHtry>()) },
            // 予約詳細照会
            { "AI-421", Api("AI-421", POST, K<DtaRLInfo>(), K<DtaNadtil>()) },
            // 予約変更
            { "AI-422", Api("AI-422", POST, K<DtaRLInfo>(), K<DtaRCSeat>(), K<DtaRSRute>(), K<DtaRCRslt>()) },
            // 払戻
            { "AI-423", Api("AI-423", POST, K<DtaRLInfo>(), K<DtaRFInfo>(), K<DtaRfrslt>(), K<DtaRRInfo>()) },
            // 予約取消
            { "AI-424", Api("AI-424", POST, K<DtaRLInfo>(), K<DtaCCInfo>()) },
            // 領収書
            { "AI-425", Api("AI-425", POST, K<DtaTKRcpt>()) },
            // 予約一覧
            { "AI-426", Api("AI-426", POST, K<DtaNAHtry>()) },
            // 支払方法変更
            { "AI-427", Api("AI-427", POST, K<DtaRLInfo>(), K<DtaPYDtil>()) },
            // QRチケット発行
            { "AI-428", Api("AI-428", POST, K<DtaRLInfo>(), K<DtaQrTicketIssueInfo>(), K<DtaQrTicketInfo>()) },
            // QRチケット印刷
            { "AI-429", Api("AI-429", POST, K<DtaQrChhk>(), K<DtaRLInfo>(), K<DtaQrChrst>()) },
            // ポイント残高
            { "AI-510", Api("AI-510", POST, K<DtuPoints>()) },
            // Webチェックイン・チェックアウト
            { "AI-520", Api("AI-520", POST, K<DtaWebCheckinOut>(), K<DtaQrTicketDeviceInfo>(), K<DtaWebCheckinOutResult>()) },
            // お知らせ
            { "AI-601", Api("AI-601", POST, K<DtuNotice>()) },
            { "AI-603", Api("AI-603", POST, K<DtaEmerNc>()) },
            { "AI-604", Api("AI-604", POST, K<DtuNtcMyp>()) },
            { "AI-605", Api("AI-605", POST, K<DtuNlgCond>(), K<DtuNlgRslt>()) },
            // お気に入り
            { "AI-801", Api("AI-801", GET, K<DtuSdfvrt>()) },
            { "AI-802", Api("AI-802", POST, K<DtuSdfvrt>(), K<DtaOKKchk>()) },
            { "AI-802_P", Api("AI-802_P", PUT, K<DtuSdfvrt>(), K<DtaOKKchk>()) },
            { "AI-802_D", Api("AI-802_D", DELETE, K<DtuSdfvrt>()) },
            // 決済
            { "WEB-002", Api("WEB-002", POST, K<DtaRLInfo>(), K<DtaPYDtil>(), K<DtaCCInfo>(), K<DtaValidation>(), K<DtaRRInfo>()) },
            { "WEB-002_CHG", Api("WEB-002_CHG", POST, K<DtaRLInfo>(), K<DtaPYDtil>(), K<DtaCCInfo>(), K<DtaValidation>(), K<DtaRRInfo>()) },
            { "WEB-002_Q", Api("WEB-002_Q", POST, K<DtaRLInfo>(), K<DtaPYDtil>(), K<DtaCCInfo>(), K<DtaValidation>(), K<DtaRRInfo>()) },
        };
        #endregion
    }
}
