/*
 * Shared business helpers for showing facilities, payment cards and IC cards, for sharing
 * reservation text, for check-in/check-out notification reservations and geofences, and for
 * marking push notices read. Each notification reservation is a Checkinoutmanage row keyed by an
 * identification id built from PNR, station code and check-in/out kind. Registering saves the row
 * first and then hands the id to the geolocation controller. Every cancel path first unregisters
 * the reservation and geofence for each matched id, then deletes the rows. A missing database or
 * controller, found through the navigation service, turns each step into a no-op instead of an
 * error.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTD;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// 業務共通関数：支払・設備・ICカードの表示、チェックイン通知とジオフェンス、プッシュ通知の既読
    /// </summary>
    public static partial class Functions
    {
        #region 定数
        /// <summary>チェックイン/チェックアウト区分：乗車（チェックイン）</summary>
        private const string HCKBN_CHECKIN = "0";
        /// <summary>チェックイン/チェックアウト区分：降車（チェックアウト）</summary>
        private const string HCKBN_CHECKOUT = "1";
        /// <summary>チェックイン通知を出発の何分前に出すか</summary>
        private const int CHECKIN_NOTICE_MINUTES_BEFORE = 30;
        /// <summary>既読</summary>
        private const string READ_FLG_READ = "1";
        /// <summary>プッシュ通知種別：案内</summary>
        private const string NOTIFICATION_INFO_TYPE_GUIDANCE = "1";
        /// <summary>プッシュ通知種別：予約</summary>
        private const string NOTIFICATION_INFO_TYPE_RESERVATION = "2";
        /// <summary>カード種別 → ブランド画像</summary>
        private static readonly Dictionary<int, string> CARD_BRAND_IMAGES = new Dictionary<int, string>
        {
            { 1, "card_visa.png" },
            { 2, "card_master.png" },
            { 3, "card_jcb.png" },
            { 4, "card_amex.png" },
            { 5, "card_diners.png" },
            { 6, "card_view.png" },
        };
        /// <summary>設備種別 → 名称</summary>
        private static readonly Dictionary<string, string> SETSUBI_SBT_NAMES = new Dictionary<string, string>
        {
            { "1", "グリーン車" },
            { "3", "普通車指定席" },
            { "6", "寝台" },
            { "7", "グランクラス" },
            { "9", "自由席" },
        };
        #endregion

        #region 設備
        /// <summary>
        /// 設備種別の名称
        /// </summary>
        public static string GetSetsubiSbtName(string aSetsubiSbt)
        {
            // The null check comes first because Dictionary.TryGetValue throws on a null key.
            // Codes not in the table, such as "2", give an empty string.
            return aSetsubiSbt != null && SETSUBI_SBT_NAMES.TryGetValue(aSetsubiSbt, out string name) ? name : string.Empty;
        }

        /// <summary>
        /// 座席を指定する設備か（自由席は false、不明は null）
        /// </summary>
        public static bool? CheckSelectSeat(string aSetsubiSbt)
        {
            // Null or empty means unknown and gives null instead of false. Only "9" (free seating)
            // gives false; any other non-empty code gives true, even one missing from
            // SETSUBI_SBT_NAMES.
            if (string.IsNullOrEmpty(aSetsubiSbt))
            {
                return null;
            }
            return aSetsubiSbt != SETSUBI_SBT_FREE;
        }

        /// <summary>
        /// 車両設備コードの画像ファイル名
        /// </summary>
        public static IEnumerable<string> GetFacilityImageFileNameList(ILocalDataStore aLocalDataStore, IEnumerable<string> aFacilities)
        {
            // Blank codes are dropped and the rest are trimmed and lowercased into a file name: "
            // A1 " becomes "facility_a1.png". A null sequence gives an empty list, and ToList
            // returns a finished list in place of a lazy query.
            return aFacilities?.Where(x => !string.IsNullOrEmpty(x)).Select(x => "facility_" + x.Trim().ToLowerInvariant() + ".png").ToList() ?? new List<string>();
        }

        /// <summary>
        /// お気に入りの設備（座席種別・グランクラス種別・その他設備）のアイコン・名称
        /// </summary>
        public class ResultFacilityIconFileNameAndTextName
        {
            /// <summary>
            /// All three start empty, so an unknown travel class leaves blank text and icon rather
            /// than null.
            /// </summary>
            public string IconFileName { get; set; } = string.Empty;
            public string TextName { get; set; } = string.Empty;
            public string SubText { get; set; } = string.Empty;

            /// <param name="aTravelClassType">座席種別（1 グリーン、3 指定席、7 グランクラス、9 自由席）</param>
            /// <param name="aGranClassType">グランクラス種別（1 グランクラス、2 飲料・軽食なし、3 プレミアムグリーン）</param>
            /// <param name="aExtraFacilityType">その他設備（TRAIN DESK など）</param>
            public ResultFacilityIconFileNameAndTextName(string aTravelClassType, string aGranClassType, string aExtraFacilityType)
            {
                // Travel classes other than "1", "3", "7" and "9" match no case and keep the empty
                // defaults.
                switch (aTravelClassType)
                {
                    case "1":
                        TextName = "グリーン";
                        IconFileName = "icon.png";
                        break;
                    case "3":
                        TextName = "指定席";
                        IconFileName = "equipment_type.png";
                        break;
                    case "7":
                        // In class "7", grand-class type "3" changes both the name and the icon.
                        // Types "1" and "2" share the standard name and icon, and only "2" adds a
                        // sub-text. Example: ("7", "2", null) gives グランクラス, granclass.png and
                        // 飲料・軽食なし.
                        TextName = aGranClassType == "3" ? "プレミアムグリーン" : "グランクラス";
                        IconFileName = aGranClassType == "3" ? "ts_resulttrainseatspec_pgreen_icon.png" : "granclass.png";
                        if (aGranClassType == "2")
                        {
                            SubText = "飲料・軽食なし";
                        }
                        break;
                    case "9":
                        TextName = "自由席";
                        IconFileName = "jibun.png";
                        break;
                }
                // The extra-facility note fills SubText only when the grand-class note has not.
                // Empty and "0" both mean no extra facility, so ("7", "2", "1") keeps the
                // grand-class note.
                if (string.IsNullOrEmpty(SubText) && !string.IsNullOrEmpty(aExtraFacilityType) && aExtraFacilityType != "0")
                {
                    SubText = AppMessage.MSG0333;
                }
            }
        }
        #endregion

        #region 支払・ICカード
        /// <summary>
        /// クレジットカードのブランド画像
        /// </summary>
        public static string GetCardBrandImg(ILocalDataStore aLocalDataStore, int aCardSbt)
        {
            // Any card type outside 1–6, including 0 or a negative value, gives an empty string.
            return CARD_BRAND_IMAGES.TryGetValue(aCardSbt, out string image) ? image : string.Empty;
        }

        /// <summary>
        /// クレジットカードが基準日（yyyyMMdd）に有効期限内か（登録されていないカードは false）
        /// </summary>
        public static bool CheckCreditCardExpirationDate(ILocalDataStore aLocalDataStore, string aDate, DtuCredit aDtuCredit, string aCardCnt)
        {
            // The card is matched by CardCnt. Returning false when no card matches, or when the
            // month is outside 1–12, also keeps the DateTime constructor below from throwing on a
            // bad month.
            var card = aDtuCredit?.CreditCards?.FirstOrDefault(x => x.CardCnt == aCardCnt);
            if (card == null || card.YukokigenMM < 1 || card.YukokigenMM > 12)
            {
                return false;
            }
            // Only the last two digits of the year are used, read as 20xx. The last day of the
            // month comes from the first of the month plus one month minus one day: year 27 month
            // 2 gives the 28th, and year 2028 month 2 gives the 29th.
            var lastDay = new DateTime(2000 + card.YukokigenYY % 100, card.YukokigenMM, 1).AddMonths(1).AddDays(-1);
            // The reference date is cut to its first eight characters, so a yyyyMMddHHmmss stamp
            // also parses; shorter strings pass through as they are. The comparison uses <=, so
            // the last day itself still counts as valid.
            DateTime date = StringToDateTime(aDate?.Length >= 8 ? aDate.Substring(0, 8) : aDate, "yyyyMMdd");
            return date <= lastDay;
        }

        /// <summary>
        /// ICカード（IDi番号）のアイコン：番号の先頭がアプリ設定 ICCardCompanyStrings のいずれかなら交通系IC
        /// </summary>
        public static string CheckICCard(ILocalDataStore aLocalDataStore, string aIdi)
        {
            if (string.IsNullOrEmpty(aIdi))
            {
                return string.Empty;
            }
            // The setting holds prefixes separated by spaces. If it yields an empty string, Split
            // returns no entries and every non-empty number gets the other-card icon.
            string companies = GetAppSettingOrEmpty(aLocalDataStore.GetDataStore<AppSettings>(), "ICCardCompanyStrings");
            // Prefixes match without regard to case, so a prefix "AB" matches "ab123".
            bool transportIc = companies.Split(' ', StringSplitOptions.RemoveEmptyEntries).Any(x => aIdi.StartsWith(x, StringComparison.OrdinalIgnoreCase));
            return transportIc ? "ic_card_transport.png" : "ic_card_other.png";
        }

        /// <summary>
        /// 決済不正検知に送るユーザーエージェント
        /// </summary>
        public static string CalrabexUserAgent(DtdDvInfo aDtdDvInfo)
        {
            // A null device info adds empty parts rather than throwing. Version 1.2, model X and
            // OS 17 give "ENClient/1.2 (X; 17)".
            return "ENClient/" + aDtdDvInfo?.AppVersion + " (" + aDtdDvInfo?.DeviceModel + "; " + aDtdDvInfo?.OsVersion + ")";
        }

        /// <summary>
        /// 共有アプリ情報（データストアの DtaApCoLt）
        /// </summary>
        public static DtaApCoLt GetPriceAndRouteSharedAppInfoListTest(ILocalDataStore aLocalDataStore)
        {
            return aLocalDataStore.GetDataStore<DtaApCoLt>();
        }

        /// <summary>
        /// 予約内容を共有する文（予約番号、乗車日、区間）
        /// </summary>
        public static string EditCmReservationInfo(List<Daterelation> aList, DtuComown aDtuComown)
        {
            // Null input gives empty text. Otherwise the first line is the reservation number,
            // each section of each reservation adds one line, and the lines are joined with \n.
            if (aDtuComown == null)
            {
                return string.Empty;
            }
            var lines = new List<string> { "予約番号：" + aDtuComown.YoyakuNo };
            foreach (var reservation in aDtuComown.Reservations ?? Array.Empty<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU.Reservation>())
            {
                foreach (var section in reservation.Sections ?? Array.Empty<Section>())
                {
                    // The same DateTimeOfUse string feeds both the holiday-aware date wording and
                    // the HH:mm time. A 08:15 train from A to B named T gives "<wording> 08:15 A→B
                    // T".
                    string date = section.DateTimeOfUse;
                    lines.Add(EditDateWordingWeekdayHoliday(aList, date) + " " + StringToDateTime(date).ToString("HH:mm") + " " + section.DepartEki + "→" + section.ArrivalEki + " " + section.TrainMei);
                }
            }
            return string.Join("\n", lines);
        }

        /// <summary>
        /// 予約内容を連携アプリ（aCoopPgKey）に共有する
        /// </summary>
        /// <returns>1：共有した、0：共有先が無い</returns>
        public static int RouteSharedApplicationInformation(List<Daterelation> aList, DtuComown aDtuComown, string aCoopPgKey)
        {
            // Without a target key nothing is shared, and 0 is returned without building the text.
            if (string.IsNullOrEmpty(aCoopPgKey))
            {
                return 0;
            }
            try
            {
                // The returned task is discarded, so 1 only means the share request was started,
                // not that sharing finished. Only exceptions thrown while starting it are caught;
                // they are logged and give 0.
                _ = Microsoft.Maui.ApplicationModel.DataTransfer.Share.Default.RequestAsync(new Microsoft.Maui.ApplicationModel.DataTransfer.ShareTextRequest
                {
                    Title = aCoopPgKey,
                    Text = EditCmReservationInfo(aList, aDtuComown),
                });
                return 1;
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine("RouteSharedApplicationInformation " + ex.Message);
                return 0;
            }
        }
        #endregion

        #region チェックイン通知・ジオフェンス
        /// <summary>
        /// The id is the bare concatenation: PNR "ABC123", station "0101" and kind "0" give
        /// "ABC12301010". Lookups and cancels all rebuild it this same way.
        /// </summary>
        private static string GetIdentificationId(string aPnrRef, string aEkiCd, string aHckbn)
        {
            return aPnrRef + aEkiCd + aHckbn;
        }

        /// <summary>
        /// Both lookups return null for a null navigation service. Callers treat null as "nothing
        /// to do".
        /// </summary>
        private static ILocalDataBase GetLocalDataBase(INavigationService aNavigationService)
        {
            return aNavigationService?.GetService<ILocalDataBase>();
        }

        private static IGeolocationController GetGeolocationController(INavigationService aNavigationService)
        {
            return aNavigationService?.GetService<IGeolocationController>();
        }

        /// <summary>
        /// 通知の予約がOSに登録済みか（出発直前の登録は通知日時なしで監視する）
        /// </summary>
        public static bool isOSNotificationReservationRegistration(INavigationService aNavigationService, string aPnrRef, string aEkiCd, string aHckbn)
        {
            // Any row with this id counts, whatever its dates. A missing database gives false.
            string id = GetIdentificationId(aPnrRef, aEkiCd, aHckbn);
            return GetLocalDataBase(aNavigationService)?.GetDataTable<Checkinoutmanage>().Any(x => x.Identificationid == id) == true;
        }

        /// <summary>
        /// 自動チェックイン（乗車駅）の通知を予約する：出発の30分前に通知、乗車券の有効期限まで
        /// </summary>
        public static void CheckinNotificationReservation(INavigationService aNavigationService, string aPnrRef, string aEkiCd, DateTime aDeparture, DateTime aValidTo)
        {
            // The row is saved before the controller receives the id. When saving is skipped (no
            // database, empty PNR or station), the controller is still called with that id.
            string id = GetIdentificationId(aPnrRef, aEkiCd, HCKBN_CHECKIN);
            RegisterCheckinoutmanage(aNavigationService, new Checkinoutmanage
            {
                Pnrref = aPnrRef,
                Ekcd = aEkiCd,
                Hckbn = HCKBN_CHECKIN,
                Identificationid = id,
                Date = aDeparture.ToString("yyyyMMddHHmmss"),
                ArmDate = aDeparture.AddMinutes(-CHECKIN_NOTICE_MINUTES_BEFORE).ToString("yyyyMMddHHmmss"),
                Enddate = aValidTo.Date.AddDays(1).AddSeconds(-1).ToString("yyyyMMddHHmmss"),
                GeofenceFlg = "0",
                Title = "チェックイン",
                Message = "まもなく出発です。乗車駅でQRチケットをご確認ください。",
            });
            GetGeolocationController(aNavigationService)?.CheckinReservationRegistration(id);
        }

        /// <summary>
        /// チェックアウト（降車駅）の通知を予約する：到着時刻に通知、乗車券の有効期限まで
        /// </summary>
        public static void CheckoutNotificationReservation(INavigationService aNavigationService, string aPnrRef, string aEkiCd, DateTime aArrival, DateTime aDeparture, string aDepartEki, string aArrivalEki, DateTime aValidTo)
        {
            // Date still records the departure, but the alarm is set to the arrival time with no
            // lead.
            string id = GetIdentificationId(aPnrRef, aEkiCd, HCKBN_CHECKOUT);
            RegisterCheckinoutmanage(aNavigationService, new Checkinoutmanage
            {
                Pnrref = aPnrRef,
                Ekcd = aEkiCd,
                Hckbn = HCKBN_CHECKOUT,
                Identificationid = id,
                Date = aDeparture.ToString("yyyyMMddHHmmss"),
                ArmDate = aArrival.ToString("yyyyMMddHHmmss"),
                Enddate = aValidTo.Date.AddDays(1).AddSeconds(-1).ToString("yyyyMMddHHmmss"),
                GeofenceFlg = "0",
                Title = "チェックアウト",
                Message = aDepartEki + "→" + aArrivalEki + "：降車駅に到着したらチェックアウトしてください。",
            });
            // This hands the id to the controller's checkout registration, where the check-in path
            // uses the check-in one.
            GetGeolocationController(aNavigationService)?.CheckoutReservationRegistration(id);
        }

        private static void RegisterCheckinoutmanage(INavigationService aNavigationService, Checkinoutmanage aRow)
        {
            ILocalDataBase localDataBase = GetLocalDataBase(aNavigationService);
            // With no database, or an empty PNR or station code, only the id is logged and no row
            // is written.
            if (localDataBase == null || string.IsNullOrEmpty(aRow.Pnrref) || string.IsNullOrEmpty(aRow.Ekcd))
            {
                ConsoleLog.WriteLine("RegisterCheckinoutmanage skipped [" + aRow.Identificationid + "]");
                return;
            }
            localDataBase.SetDataTable(new List<Checkinoutmanage> { aRow });
        }

        /// <summary>
        /// 予約の降車駅のチェックアウト通知を予約する（データストアの予約詳細から）
        /// </summary>
        public static void SetCheckOutLocalPush(INavigationService aNavigationService, ILocalDataStore aLocalDataStore)
        {
            DtaNadtil dtaNadtil = aLocalDataStore.GetDataStore<DtaNadtil>();
            var deviceInfo = aLocalDataStore.GetDataStore<DtaQrTicketDeviceInfo>();
            // The reservation whose round-trip kind matches the QR device info is preferred.
            // Otherwise the first reservation is used, and a null or empty list falls through to
            // null.
            var reservation = dtaNadtil?.Reservations?.FirstOrDefault(x => x.OfukuKbn == deviceInfo?.RoundTripType) ?? dtaNadtil?.Reservations?.FirstOrDefault();
            // Returns early when there is no reservation or a checkout row for this PNR and
            // arrival station already exists, so repeated calls don't register twice.
            if (reservation == null || isOSNotificationReservationRegistration(aNavigationService, dtaNadtil.PnrRef, reservation.ArrivalEkiCd, HCKBN_CHECKOUT))
            {
                return;
            }
            // The validity end comes from the first ticket's ValidTo and falls back to the arrival
            // time when there is no ticket. Arrival goes before departure in the argument order.
            var ticket = reservation.Tickets?.FirstOrDefault();
            CheckoutNotificationReservation(aNavigationService, dtaNadtil.PnrRef, reservation.ArrivalEkiCd,
                StringToDateTime(reservation.DateTimeOfArrival), StringToDateTime(reservation.DateTimeOfUse),
                reservation.DepartEki, reservation.ArrivalEki, StringToDateTime(ticket?.ValidTo ?? reservation.DateTimeOfArrival));
        }

        /// <summary>
        /// 1件の通知予約を取り消す
        /// </summary>
        public static void CancelOneNotification(INavigationService aNavigationService, string aPnrRef, string aEkiCd, string aHckbn)
        {
            string id = GetIdentificationId(aPnrRef, aEkiCd, aHckbn);
            // The id is rebuilt from the same three parts used at registration, so it matches only
            // that one row.
            CancelRows(aNavigationService, x => x.Identificationid == id);
        }

        /// <summary>
        /// 予約（PNR）の通知予約をすべて取り消す
        /// </summary>
        public static void CancelNotifications(INavigationService aNavigationService, string aPnrRef)
        {
            CancelRows(aNavigationService, x => x.Pnrref == aPnrRef);
        }

        /// <summary>
        /// すべての通知予約を取り消す
        /// </summary>
        public static void CancelAllNotifications(INavigationService aNavigationService)
        {
            // A condition that is always true selects every row.
            CancelRows(aNavigationService, x => true);
        }

        private static void CancelRows(INavigationService aNavigationService, Func<Checkinoutmanage, bool> aCondition)
        {
            ILocalDataBase localDataBase = GetLocalDataBase(aNavigationService);
            if (localDataBase == null)
            {
                return;
            }
            // Matching rows are listed with ToList before anything is deleted, so the table is not
            // read while rows are removed from it.
            var rows = localDataBase.GetDataTable<Checkinoutmanage>().Where(aCondition).ToList();
            IGeolocationController geolocation = GetGeolocationController(aNavigationService);
            foreach (var row in rows)
            {
                // Each id is unregistered and its geofence removed before deletion. Without a
                // controller, the rows are still deleted.
                geolocation?.UnRegisterReservation(row.Identificationid);
                geolocation?.RemoveGeolocation(row.Identificationid);
            }
            // Delete is called once, and only when there is at least one row.
            if (rows.Count > 0)
            {
                localDataBase.Delete(rows);
            }
        }

        /// <summary>
        /// 登録済みの通知予約をOSに登録し直す
        /// </summary>
        public static void BatchNotification(INavigationService aNavigationService)
        {
            IGeolocationController geolocation = GetGeolocationController(aNavigationService);
            // Rows are re-registered by kind: "1" as checkout, and any other value, including
            // empty, as check-in. No database gives an empty loop.
            foreach (var row in GetLocalDataBase(aNavigationService)?.GetDataTable<Checkinoutmanage>() ?? new List<Checkinoutmanage>())
            {
                if (row.Hckbn == HCKBN_CHECKOUT)
                {
                    geolocation?.CheckoutReservationRegistration(row.Identificationid);
                }
                else
                {
                    geolocation?.CheckinReservationRegistration(row.Identificationid);
                }
            }
        }

        /// <summary>
        /// 通知予約の駅にジオフェンスを設定する
        /// </summary>
        public static void SetGeofence(INavigationService aNavigationService, string aIdentificationId)
        {
            ILocalDataBase localDataBase = GetLocalDataBase(aNavigationService);
            var row = localDataBase?.GetDataTable<Checkinoutmanage>().FirstOrDefault(x => x.Identificationid == aIdentificationId);
            if (row == null)
            {
                return;
            }
            // The flag is saved to the database before the controller sets the geofence. An
            // unknown id, or no database, changes nothing.
            row.GeofenceFlg = FLAG_ON;
            localDataBase.SetDataTable(new List<Checkinoutmanage> { row });
            GetGeolocationController(aNavigationService)?.SetGeolocation(aIdentificationId);
        }

        /// <summary>
        /// すべてのジオフェンスを解除する
        /// </summary>
        public static void CancelAllGeofences(INavigationService aNavigationService)
        {
            ILocalDataBase localDataBase = GetLocalDataBase(aNavigationService);
            // Only rows with the flag on are touched. Each loses its geofence and is reset to "0",
            // but its notification reservation stays registered.
            var rows = localDataBase?.GetDataTable<Checkinoutmanage>().Where(x => x.GeofenceFlg == FLAG_ON).ToList() ?? new List<Checkinoutmanage>();
            IGeolocationController geolocation = GetGeolocationController(aNavigationService);
            foreach (var row in rows)
            {
                geolocation?.RemoveGeolocation(row.Identificationid);
                row.GeofenceFlg = "0";
            }
            if (rows.Count > 0)
            {
                // All changed rows are written back in one call, and only when there is at least
                // one.
                localDataBase.SetDataTable(rows);
            }
        }

        /// <summary>
        /// 有効期限（Enddate）を過ぎた通知予約とジオフェンスを取り消す
        /// </summary>
        public static void CancelExpiredGeofences(INavigationService aNavigationService, string aSvDate)
        {
            // A server date, when given, replaces the device clock.
            string now = string.IsNullOrEmpty(aSvDate) ? DateTime.Now.ToString("yyyyMMddHHmmss") : aSvDate;
            // The strings are compared ordinally, which follows time order only because both use
            // fixed-width yyyyMMddHHmmss: an end of ...235959 is before the next day's ...000000.
            // Rows with an empty Enddate never expire.
            CancelRows(aNavigationService, x => !string.IsNullOrEmpty(x.Enddate) && string.CompareOrdinal(x.Enddate, now) < 0);
        }
        #endregion

        #region プッシュ通知の既読
        /// <summary>
        /// 予約のプッシュ通知（画面状態の PushtrsId）を既読にする
        /// </summary>
        public static void PushNoticeReservationAlreadyRead(ILocalDataBase aLocalDataBase, ILocalDataStore aLocalDataStore)
        {
            MarkPushNoticeRead(aLocalDataBase, aLocalDataStore, NOTIFICATION_INFO_TYPE_RESERVATION);
        }

        /// <summary>
        /// 案内のプッシュ通知（画面状態の PushtrsId）を既読にする
        /// </summary>
        public static void PushNoticeGuidanceAlreadyRead(ILocalDataBase aLocalDataBase, ILocalDataStore aLocalDataStore)
        {
            MarkPushNoticeRead(aLocalDataBase, aLocalDataStore, NOTIFICATION_INFO_TYPE_GUIDANCE);
        }

        private static void MarkPushNoticeRead(ILocalDataBase aLocalDataBase, ILocalDataStore aLocalDataStore, string aType)
        {
            // PushtrsId from screen state narrows the update. When it is empty, every unread
            // notice of that type is marked read.
            string id = aLocalDataStore.GetDataStore<DtaScrStt>().PushtrsId;
            // Rows already read are excluded, so their LastUpdateTime is not overwritten.
            var rows = aLocalDataBase.GetDataTable<PushNoticeReadManage>()
                .Where(x => x.NotificationInfoType == aType && (string.IsNullOrEmpty(id) || x.NotificationInfoId == id) && x.ReadFlg != READ_FLG_READ)
                .ToList();
            foreach (var row in rows)
            {
                row.ReadFlg = READ_FLG_READ;
                row.LastUpdateTime = DateTime.Now.ToString("yyyyMMddHHmmss");
            }
            if (rows.Count > 0)
            {
                aLocalDataBase.SetDataTable(rows);
            }
            // The cached notice list gets the same id filter, so it matches the database. Type "2"
            // uses the reservation list, and any other type uses the news list.
            DtuNlgRslt dtuNlgRslt = aLocalDataStore.GetDataStore<DtuNlgRslt>();
            var notices = aType == NOTIFICATION_INFO_TYPE_RESERVATION ? dtuNlgRslt.ReservationRetDatas : dtuNlgRslt.NewsInforDatas;
            foreach (var notice in (notices ?? Array.Empty<NoticeData>()).Where(x => string.IsNullOrEmpty(id) || x.NotificationInfoId == id))
            {
                notice.ReadFlg = READ_FLG_READ;
            }
        }
        #endregion
    }
}
