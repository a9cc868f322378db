/*
 * Provides static helpers for the reservation flow: reservation-window checks built from app
 * settings, travel-minute arithmetic, departure-time and business-day comparisons, seat-request
 * display text, and device registration at startup. Each window helper reads integer and time
 * strings from the AppSettings store into a small struct. It passes a base date string through
 * Functions.BusinessRelatedDateCalculation, appends a time string to the resulting date and parses
 * the joined text into a DateTime for comparison. ResultSeatAssignConditionText turns coded
 * seat-request fields into two display strings, taking the first rule that matches in a fixed
 * priority order. Device registration keeps an installation id in a user file, stores it in device
 * info, and calls the initialization API last.
 */
using System.Runtime.InteropServices;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTD;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO.Compression;
using System.Net.NetworkInformation;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub
{
    public static partial class SubFunction
    {
        #region メールアドレス設定定数
        /// <summary>
        /// メールアドレス設定情報のリストを返す
        /// </summary>
        private static readonly List<string> MAIL_ADDRESS_LIST = new List<string>
        {
            "MailAddress1",
            "MailAddress2",
            "MailAddress3",
            "MailAddress4"
        };
        #endregion
        #region 早期予約可能開始時刻取得
        /// <summary>
        /// 早発券サービス時の早期予約可能開始時刻の取得、初期化処理
        /// </summary>
        /// <param name="localDataStore">ローカルデータストア</param>
        /// <returns>パラメータ。設定による返却ファイル情報取得、初期化処理</returns>
        private static SubFunction.BizComParts85TankingData GetBizComParts85TankingData(ILocalDataStore localDataStore)
        {
            // 設定データ
            AppSettings settingData = localDataStore.GetDataStore<AppSettings>();
            // The settings are read again on every call and are not cached. The two counts go
            // through ToInt. The two time settings stay as raw strings so they can be appended
            // directly to a date string later.
            return new SubFunction.BizComParts85TankingData
            {
                EarlyReserveEndDate = settingData.GetAppSettingData("EarlyReserveEndDate").ToInt(),
                PreReqRangeByMonth = settingData.GetAppSettingData("PreReqRangeByMonth").ToInt(),
                ReserveStartTime = settingData.GetAppSettingData("ReserveStartTime"),
                EarlyReserveEndTime = settingData.GetAppSettingData("EarlyReserveEndTime")
            };
        }
        /// <summary>
        /// 早発券サービス時の早期予約可能開始時刻を取得
        /// </summary>
        /// <param name="parts85TankingData">早期予約可能開始時刻取得構造体</param>
        /// <param name="baseDate">基準日</param>
        /// <returns>早期予約可能開始日</returns>
        private static DateTime GetEarlyReserveBatChangeRideRangeFromDate(
            BizComParts85TankingData parts85TankingData, string baseDate)
        {
            // 基準月の月初
            var firstDayOfMonth = Functions.BusinessRelatedDateCalculation(baseDate, PastOrFutureFlag.Past, 1, 1);
            // 早期予約設定可能最終日までにした処理
            parts85TankingData.EarlyReserveEndDate--;
            // 月初基準の早期予約可能開始日
            var earlyReservationStartDate = Functions.StringToDateTime(firstDayOfMonth, null).AddDays(-parts85TankingData.EarlyReserveEndDate);
            // The struct is passed by value, so the decrement above changes only this local copy
            // and the caller's EarlyReserveEndDate is unchanged. The base day moves back by the
            // decremented count: a setting of 1 moves back 0 days and a setting of 3 moves back 2
            // days. The yyyyMMdd text then has EarlyReserveEndTime appended before it is parsed.
            return Functions.StringToDateTime(earlyReservationStartDate.ToString("yyyyMMdd") + parts85TankingData.EarlyReserveEndTime);
        }

        /// <summary>
        /// 早発券サービス時の早期予約可能開始時刻の利用可能終了年月日の取得
        /// </summary>
        /// <param name="parts85TankingData">早期予約可能開始時刻取得構造体</param>
        /// <param name="baseDate">基準日</param>
        /// <returns>予約開始日と時刻</returns>
        private static DateTime GetEarlyReserveBatChangeRideRangeToDate(
            BizComParts85TankingData parts85TankingData, string baseDate)
        {
            // BusinessRelatedDateCalculation is called with PreReqRangeByMonth as the month count
            // and 0 as the day count. Its date string is joined directly with ReserveStartTime and
            // parsed as one string, so the time setting's format has to suit StringToDateTime when
            // it follows the date part.
            return Functions.StringToDateTime(Functions.BusinessRelatedDateCalculation(baseDate,
            PastOrFutureFlag.Past, parts85TankingData.PreReqRangeByMonth, 0) + parts85TankingData.ReserveStartTime);
        }
        #endregion

        #region 予約可能開始年月取得
        /// <summary>
        /// 通常サービス時、予約可能開始ができるかチェックを行う
        /// </summary>
        /// <param name="localDataStore">ローカルデータストア</param>
        /// <param name="serverDate">サーバ時刻</param>
        /// <param name="businessOrRideDate">利用日/予約業務日</param>
        /// <returns>True(予約可能)/False(予約不可)</returns>
        public static bool CheckNormalReserveStart(ILocalDataStore localDataStore, String serverDate, string businessOrRideDate)
        {
            // 設定ファイル情報を取得します。(通常サービス情報）
            BizComParts86TankingData sBizComParts86TankingData = GetBizComParts86TankingData(localDataStore);

            // 予約開始年月取得メソッドをコールする
            var outReserveStartDate = Functions.StringToDateTime(Functions.BusinessRelatedDateCalculation(businessOrRideDate,
            PastOrFutureFlag.Past, sBizComParts86TankingData.ReserveRangeByMonth, sBizComParts86TankingData.ReserveRangeByDay)
            + sBizComParts86TankingData.ReserveStartTime);
            // The start moment is the date that BusinessRelatedDateCalculation derives from
            // businessOrRideDate, going Past by the configured months and days, with
            // ReserveStartTime appended. Equality counts as reservable, so a server time exactly
            // at that start passes.
            if (Functions.StringToDateTime(serverDate) >= outReserveStartDate)
            {
                // The server time has reached or passed the computed start, so reservation is
                // open.
                return true;
            }
            // The server time is still earlier than the computed start.
            return false;
        }

        /// <summary>
        /// init処理(通常サービス時の予約可能開始時刻の取得、初期化処理)
        /// </summary>
        /// <param name="localDataStore">ローカルデータストア</param>
        /// <returns>パラメータ。設定による返却ファイル情報取得、初期化処理</returns>
        private static BizComParts86TankingData GetBizComParts86TankingData(ILocalDataStore localDataStore)
        {
            // 設定データ
            AppSettings settingData = localDataStore.GetDataStore<AppSettings>();
            // Only the three fields that CheckNormalReserveStart uses are filled. ReserveStartTime
            // comes from the same setting key that the early-reservation struct reads.
            return new BizComParts86TankingData
            {
                ReserveRangeByMonth = settingData.GetAppSettingData("ReserveRangeByMonth").ToInt(),
                ReserveRangeByDay = settingData.GetAppSettingData("ReserveRangeByDay").ToInt(),
                ReserveStartTime = settingData.GetAppSettingData("ReserveStartTime"),
            };
        }
        #endregion

        #region 所要時分取得処理
        /// <summary>
        /// 所要時分取得処理
        /// </summary>
        /// <param name="depatureHour">出発時刻(Hour)</param>
        /// <param name="depatureMinutes">出発時刻(Minutes)</param>
        /// <param name="arrivalHour">到着時刻(Hour)</param>
        /// <param name="arrivalMinutes">到着時刻(Minutes)</param>
        /// <returns>内部で算出した所要時分</returns>
        public static int GetRequiredTime(int depatureHour, int depatureMinutes, int arrivalHour, int arrivalMinutes)
        {
            // 出発時刻(Minutes)に変換する
            int depMinutes = ((depatureHour * 60) + depatureMinutes);
            // 到着時刻(Minutes)に変換する
            int arrMinutes = ((arrivalHour * 60) + arrivalMinutes);
            // Both times are turned into minutes since midnight. Inputs are expected in the ranges
            // 0–23 and 0–59, and for such inputs the result lies between 0 and 1439.
            int requiredTime = 0;
            // Same-day case. For example, 10:00 to 12:15 gives 600 and 735 minutes, so the result
            // is 135.
            if (depMinutes < arrMinutes)
            {
                // 残時間を算出する
                requiredTime = (arrMinutes - depMinutes);
            }
            else if (depMinutes > arrMinutes)
            {
                // 残時間を算出する
                requiredTime = (arrMinutes + 1440) - depMinutes;
            }
            else
            {
                // 「0」は強制設定
                requiredTime = 0;
            }
            // When arrival is earlier on the clock, the trip is taken to cross midnight once. For
            // example, 23:30 to 00:45 gives 1410 and 45, so the result is 45 + 1440 − 1410 = 75.
            // Equal times give 0, not 1440, so a trip of a full day cannot be expressed.
            return requiredTime;
        }
        #endregion

        #region 乗車当日起測時刻比較判定処理
        /// <summary>
        /// 乗車当日起測時刻の比較判定
        /// </summary>
        /// <param name="systemDate">システム日付</param>
        /// <param name="depatureDate">乗車当日起測時刻</param>
        /// <returns>true(超過している)false(超過してしない)</returns>
        public static bool CheckOverDepatureTime(DateTime systemDate, DateTime depatureDate)
        {
            // Only a strictly later system time counts, so a system time equal to the departure
            // time is not treated as exceeded. DateTime comparison uses the raw values as given,
            // with no conversion of Kind or time zone.
            if (systemDate > depatureDate)
            {
                // 超過してる場合はtrue
                return true;
            }
            else
            {
                // 超過してない場合はfalse
                return false;
            }
        }
        #endregion

        #region 早発券サービスにおける先着列車列車の出発時刻不正予約チェック
        /// <summary>
        /// 早発券サービスにおける先着列車列車の出発時刻不正予約チェック
        /// </summary>
        /// <param name="searchCriteria">検索条件日時の日</param>
        /// <param name="candidate">候補日時の日</param>
        /// <returns>true(エラー判定対象外)false(エラー判定対象)</returns>
        public static bool CheckFrontTrainTimeEarlyReservation(DateTime searchCriteria, DateTime candidate)
        {
            // 事業日の抽出
            var maxTime = TimeOnly.MaxValue;
            // Only the calendar date of searchCriteria is used to build the window. The window
            // therefore runs on that day from 04:00:00 to 23:59:59.
            var yyyymmdd = searchCriteria.Date.ToString("yyyyMMdd");
            // 事業日の深夜帯を超えた場所
            var term1Start = Functions.StringToDateTime(yyyymmdd + "040000");
            // TimeOnly.MaxValue formatted as HHmmss yields 235959, so fractional seconds are
            // dropped from the end of the window.
            var term1End = Functions.StringToDateTime(yyyymmdd + maxTime.ToString("HHmmss"));

            // 先着列車・早期予約
            if (searchCriteria >= term1Start && searchCriteria <= term1End)
            {
                // Example: a search at 10:00 on day D with a candidate at 03:30 on D, or at any
                // time on an earlier day, returns false. A candidate at 05:00 on D returns true. A
                // search at 02:00 falls outside the window, so any candidate returns true.
                if (candidate < term1Start)
                {
                    // エラー判定対象
                    return false;
                }
            }
            // エラー判定対象外
            return true;
        }
        #endregion

        #region 早発券サービスにおける翌日列車の出発時刻不正予約チェック
        /// <summary>
        /// 早発券サービスにおける翌日列車の出発時刻不正予約チェック
        /// </summary>
        /// <param name="searchCriteria">検索条件日時の日</param>
        /// <param name="candidate">候補日時の日</param>
        /// <returns>true(エラー判定対象外)false(エラー判定対象)</returns>
        public static bool CheckNextTrainTimeEarlyReservation(DateTime searchCriteria, DateTime candidate)
        {
            // This mirrors CheckFrontTrainTimeEarlyReservation. Here the window is the early hours
            // of the search date, from midnight to 03:59:59, which ends one second before the
            // other check's window begins.
            var yyyymmdd = searchCriteria.Date.ToString("yyyyMMdd");
            // 事業日の開始時間
            var term1Start = searchCriteria.Date;
            // 事業日の終了時間
            var term1End = Functions.StringToDateTime(yyyymmdd + "040000").AddSeconds(-1);
            // Example: a search at 01:00 on day D with a candidate at 04:00 on D or later returns
            // false. A candidate at 03:00 on D, or on an earlier day, returns true. A search at
            // 05:00 is outside the window and returns true for any candidate.
            if (searchCriteria >= term1Start && searchCriteria <= term1End)
            {
                // A candidate at or after 04:00 on the search date, or on any later day, is
                // flagged.
                if (candidate > term1End)
                {
                    // エラー判定対象
                    return false;
                }
            }
            // エラー判定対象外
            return true;
        }
        #endregion

        #region 座席希望条件の文字列
        /// <summary>
        /// 座席希望条件の文字列
        /// </summary>
        public class ResultSeatAssignConditionText
        {
            /// <summary>
            /// 座席希望条件無しの文字列
            /// </summary>
            private const string STR_SEATCONDITIONS_OMAKASE = "おまかせで座席を指定";
            /// <summary>
            /// 2列席限定の文字列
            /// </summary>
            private const string STR_SEATCONDITIONS_GENTEI = "2列席限定";
            /// <summary>
            /// 隣接した座席の文字列
            /// </summary>
            private const string STR_SEATCONDITIONS_RINSETSU = "隣接した座席";
            /// <summary>
            /// 座席が離れてもよいの文字列
            /// </summary>
            private const string STR_SEATCONDITIONS_HANARE = "座席が離れてもよい";
            /// <summary>
            /// 窓側に限定の文字列
            /// </summary>
            private const string STR_SEATCONDITIONS_MADO = "窓側に限定";
            /// <summary>
            /// 通路側に限定の文字列
            /// </summary>
            private const string STR_SEATCONDITIONS_TSURO = "通路側に限定";
            /// <summary>
            /// A席の文字列
            /// </summary>
            private const string STR_SEATCONDITIONS_ASEAT = "A席";
            /// <summary>
            /// B席の文字列
            /// </summary>
            private const string STR_SEATCONDITIONS_BSEAT = "B席";
            /// <summary>
            /// C席の文字列
            /// </summary>
            private const string STR_SEATCONDITIONS_CSEAT = "C席";
            /// <summary>
            /// D席の文字列
            /// </summary>
            private const string STR_SEATCONDITIONS_DSEAT = "D席";
            /// <summary>
            /// E席の文字列
            /// </summary>
            private const string STR_SEATCONDITIONS_ESEAT = "E席";
            /// <summary>
            /// F席の文字列
            /// </summary>
            private const string STR_SEATCONDITIONS_FSEAT = "F席";
            /// <summary>
            /// 就車両の両端ですの文字列
            /// </summary>
            private const string STR_ENDORCENTER_END = "(車両の両端)";
            /// <summary>
            /// 就車両の両端以外ですの文字列
            /// </summary>
            private const string STR_ENDORCENTER_CENTER = "(車両の両端以外)";
            /// <summary>
            /// 座席情報条件
            /// </summary>
            public String SeatConditionsText { get; set; } = string.Empty;
            /// <summary>
            /// 座席情報条件
            /// </summary>
            public String EndOrCenterText { get; set; } = string.Empty;
            /// <summary>
            /// 座席情報条件(DTA.NADtilSection利用)(座席指定なし）
            /// </summary>
            /// <param name="aNADtilSection"></param>
            public ResultSeatAssignConditionText(NADtilSection aNADtilSection)
            {
                // Rules are tried in priority order, and each later step runs only while
                // SeatConditionsText is still empty. SeatCondition1 codes 1 to 4 come first, then
                // the MadoTsu window or aisle code, then the DanRetsu seat letter. If nothing
                // matches, SeatConditionsText stays string.Empty, its initial value.
                switch (aNADtilSection.SeatCondition1)
                {
                    case "1":
                        // 条件無し
                        SeatConditionsText = STR_SEATCONDITIONS_OMAKASE;
                        break;
                    case "2":
                        // 2列席限定
                        SeatConditionsText = STR_SEATCONDITIONS_GENTEI;
                        break;
                    case "3":
                        // 隣接
                        SeatConditionsText = STR_SEATCONDITIONS_RINSETSU;
                        break;
                    case "4":
                        // 離れてもよい
                        SeatConditionsText = STR_SEATCONDITIONS_HANARE;
                        break;
                    default:
                        // 何もしない
                        break;
                }
                if (string.IsNullOrEmpty(SeatConditionsText))
                {
                    switch (aNADtilSection.MadoTsu)
                    {
                        case "1":
                            // 窓側
                            SeatConditionsText = STR_SEATCONDITIONS_MADO;
                            break;
                        case "2":
                            // 通路
                            SeatConditionsText = STR_SEATCONDITIONS_TSURO;
                            break;
                        default:
                            // 何もしない
                            break;
                    }
                }
                if (string.IsNullOrEmpty(SeatConditionsText))
                {
                    // CommonDanretsu overwrites the text in every case, setting string.Empty for
                    // unknown codes, which leaves it empty here. EndOrCenterText is then set from
                    // ShatanShao on its own, whatever seat rule matched.
                    CommonDanretsu(aNADtilSection.DanRetsu);
                }
                // 特定列完成処理
                CommonEndOrCenter(aNADtilSection.ShatanShao);
            }
            /// <summary>
            /// 座席情報条件(RS.RuteSection利用)(座席指定あり）
            /// </summary>
            /// <param name="aRSRuteSection"></param>
            /// <param name="aNumOfPassengers">人数</param>
            public ResultSeatAssignConditionText(RSRuteSection aRSRuteSection, int aNumOfPassengers)
            {
                // SeatRequest is read through HcTrain with no null check, so both must be present.
                // The codes here are two-digit ("01", "02"), while the other constructor uses
                // single-digit codes.
                SeatRequest seatRequest = aRSRuteSection.HcTrain.SeatRequest;
                // Priority order: the SideRequest window or aisle code first, then the disperse or
                // two-seat flags for groups, then the Danretsu seat letter, then a default that
                // depends on party size. Unlike the other constructor, this one never leaves
                // SeatConditionsText empty.
                switch (seatRequest.SideRequest)
                {
                    case "01":
                        // 窓側
                        SeatConditionsText = STR_SEATCONDITIONS_MADO;
                        break;
                    case "02":
                        // 通路
                        SeatConditionsText = STR_SEATCONDITIONS_TSURO;
                        break;
                    default:
                        // For a single passenger, the disperse and two-seat flags are ignored.
                        // Disperse wins over LimitTo2RSt when both are set, and a null LimitTo2RSt
                        // counts as false.
                        if (aNumOfPassengers > 1)
                        {
                            // 人数２以上
                            if (seatRequest.Disperse == "1")
                            {
                                // 座席離れても良い
                                SeatConditionsText = STR_SEATCONDITIONS_HANARE;
                            }
                            else if ((seatRequest.LimitTo2RSt ?? false))
                            {
                                // 2人席限定します
                                SeatConditionsText = STR_SEATCONDITIONS_GENTEI;
                            }
                        }
                        break;
                }
                if (string.IsNullOrEmpty(SeatConditionsText))
                {
                    // Example: two passengers with SideRequest 00, Disperse 0, LimitTo2RSt null
                    // and Danretsu 05 get STR_SEATCONDITIONS_CSEAT. With Danretsu 99 the text
                    // stays empty here, and the next step sets STR_SEATCONDITIONS_RINSETSU.
                    CommonDanretsu(seatRequest.Danretsu);
                }
                // 隣接した座席
                if (string.IsNullOrEmpty(SeatConditionsText))
                {
                    // This is the final fallback: STR_SEATCONDITIONS_RINSETSU for a party of two
                    // or more, otherwise STR_SEATCONDITIONS_OMAKASE. It also applies to a party
                    // count of zero or less.
                    if (aNumOfPassengers > 1)
                    {
                        // 隣接した座席
                        SeatConditionsText = STR_SEATCONDITIONS_RINSETSU;
                    }
                    else
                    {
                        // おまかせで座席を指定
                        SeatConditionsText = STR_SEATCONDITIONS_OMAKASE;
                    }
                }
                // 特定列完成処理
                CommonEndOrCenter(seatRequest.EndOrCenter);
            }
            /// <summary>
            /// 区画指定あり
            /// </summary>
            /// <param name="aDanretsu"></param>
            private void CommonDanretsu(string aDanretsu)
            {
                // Codes 03 to 08 map in order to seat letters A to F. Any other value, including
                // null, sets SeatConditionsText to empty, which is why both constructors call this
                // only while the text is still empty.
                switch (aDanretsu)
                {
                    case "03":
                        SeatConditionsText = STR_SEATCONDITIONS_ASEAT;
                        break;
                    case "04":
                        SeatConditionsText = STR_SEATCONDITIONS_BSEAT;
                        break;
                    case "05":
                        SeatConditionsText = STR_SEATCONDITIONS_CSEAT;
                        break;
                    case "06":
                        SeatConditionsText = STR_SEATCONDITIONS_DSEAT;
                        break;
                    case "07":
                        SeatConditionsText = STR_SEATCONDITIONS_ESEAT;
                        break;
                    case "08":
                        SeatConditionsText = STR_SEATCONDITIONS_FSEAT;
                        break;
                    default:
                        // 何もしない
                        SeatConditionsText = string.Empty;
                        break;
                }
            }
            /// <summary>
            /// 特定列完成処理
            /// </summary>
            /// <param name="aEndOrCenter"></param>
            private void CommonEndOrCenter(string aEndOrCenter)
            {
                // Code 1 selects the car-end text and code 2 the non-end text. Any other value,
                // including null, sets EndOrCenterText to empty. Both constructors call this last,
                // independent of which seat rule matched.
                switch (aEndOrCenter)
                {
                    case "1":
                        EndOrCenterText = STR_ENDORCENTER_END;
                        break;
                    case "2":
                        EndOrCenterText = STR_ENDORCENTER_CENTER;
                        break;
                    default:
                        // 何もしない
                        EndOrCenterText = string.Empty;
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// 早発券設定 取得情報
        /// </summary>
        private struct BizComParts82TankingData
        {
            /// <summary>
            /// 予約可能月数
            /// </summary>
            public int ReserveRangeByMonth;
            /// <summary>
            /// 予約可能日数
            /// </summary>
            public int ReserveRangeByDay;
            /// <summary>
            /// 乗車日の前日の発車時刻
            /// </summary>
            public string EarlyReservationSeatInfoReleaseTime;
        }
        /// <summary>
        /// 早発券開始年月取得 取得情報
        /// </summary>
        private struct BizComParts83TankingData
        {
            /// <summary>
            /// 早期予約可能開始日
            /// </summary>
            public DateTime EarlyReserveStartTime;
            /// <summary>
            /// 早期予約 予約可能月数
            /// </summary>
            public int EarlyReserveStartMonth;
            /// <summary>
            /// 早期予約可能終了日
            /// </summary>
            public int EarlyReserveEndDate;
        }
        /// <summary>
        /// 通常サービス時の予約可能開始時刻の取得
        /// </summary>
        private struct BizComParts84TankingData
        {
            /// <summary>
            /// 検索基準年月日(開始年月日)
            /// </summary>
            public DateTime ReserveStartTime;
            /// <summary>
            /// 予約可能日数
            /// </summary>
            public int ReserveRangeByDay;
            /// <summary>
            /// 予約可能月数
            /// </summary>
            public int ReserveRangeByMonth;
            public int EarlyReserveEndDate;
        }
        /// <summary>
        /// 早発券サービス時の早期予約可能開始時刻の取得パラメータ
        /// </summary>
        private struct BizComParts85TankingData
        {
            /// <summary>
            /// 早期予約可能終了日
            /// </summary>
            public int EarlyReserveEndDate;
            /// <summary>
            /// 予約可能月数
            /// </summary>
            public int PreReqRangeByMonth;
            /// <summary>
            /// 予約開始時刻
            /// </summary>
            public string ReserveStartTime;
            /// <summary>
            /// 早期予約終了時刻
            /// </summary>
            public string EarlyReserveEndTime;
        }
        /// <summary>
        /// 通常サービス時の予約可能開始時刻の取得パラメータ
        /// </summary>
        private struct BizComParts86TankingData
        {
            /// <summary>
            /// 予約可能月数
            /// </summary>
            public int ReserveRangeByMonth;
            /// <summary>
            /// 予約可能日数
            /// </summary>
            public int ReserveRangeByDay;
            /// <summary>
            /// 予約開始時刻
            /// </summary>
            public string ReserveStartTime;
        }
        /// <summary>
        /// 撤去駅QR読取種別
        /// </summary>
        public enum ForgetEnterTempEkiPattern : int
        {
            /// <summary>
            /// 撤去駅以外
            /// </summary>
            NotTempEki = 1,
            /// <summary>
            /// 撤去駅だが在駅リストが無い
            /// </summary>
            TempEki = 2,
            /// <summary>
            /// 入場(入)忘れ且つ撤去駅以外
            /// </summary>
            ForgetEnterNotTempEki = 3,
            /// <summary>
            /// 入場(入)忘れ且つ撤去駅で在駅リストが無い
            /// </summary>
            ForgetEnterTempEki = 4,
            /// <summary>
            /// 出場処理中且つ撤去駅以外
            /// </summary>
            ExitProcessNotTempEki = 5,
            /// <summary>
            /// 出場処理中且つ撤去駅だが在駅リストが無い
            /// </summary>
            ExitProcessTempEki = 6
        }

        #region CLCSST01_SUB01（デバイス登録）
        /// <summary>
        ///  CLCSST01_SUB01（デバイス登録）
        /// </summary>
        /// <param name="aBaseModel">モデル</param>
        /// <param name="aFunction">画面ID</param>
        public static void CLCSST01_SUB01_DeviceRegistration(
            ModelBase aBaseModel,
            ModelBase.WebApiAction aFunction)
        {
            // 端末情報取得
            DtdDvInfo dtdDvInfo = aBaseModel.localDataStore.GetDataStore<DtdDvInfo>();
            // 前回の端末ID
            string installationId = Common.files.UserFiles.ReadUserFiles("INSTRATIONID.txt");
            // A null or empty stored value, or any value whose length is not 36, is replaced by a
            // new GUID and written back so later launches reuse it. The "D" format gives 32 hex
            // digits in 8-4-4-4-12 groups with hyphens, which is 36 characters. Only the length is
            // checked, so any 36-character text is kept as it is.
            if (string.IsNullOrEmpty(installationId))
            {
                // 中身が空の場合は新規作成
                installationId = Guid.NewGuid().ToString("D");
                // ファイルへ保存
                Common.files.UserFiles.SaveOrCreateUserFiles("INSTRATIONID.txt", installationId);
            }
            else if (installationId.Length != 36)
            {
                // 長さが決められた値化ではない場合、新規作成
                installationId = Guid.NewGuid().ToString("D");
                // ファイルへ保存
                Common.files.UserFiles.SaveOrCreateUserFiles("INSTRATIONID.txt", installationId);
            }

            // 前回連携した値を設定
            dtdDvInfo.InstallationId = installationId;
            // 端末情報保持
            aBaseModel.localDataStore.SetDataStore(dtdDvInfo);

            // APIのIDを設定する
            var apiidList = new List<List<string>>();
            // The list holds one entry, looked up by the key AI-005 in
            // Constant.WebApiIdCollection. The installation id is stored in DtdDvInfo before this,
            // and a new DtcIfdata is stored right after, so both are in the local data store
            // before CommunicateResponseCodeDuringInitializationProcess runs with this list and
            // aFunction.
            apiidList.Add(Constant.WebApiIdCollection["AI-005"]);

            // 初期起動の場合、通信中モーダル非表示
            aBaseModel.localDataStore.SetDataStore(new DtcIfdata());

            // API呼び出し
            aBaseModel.CommunicateResponseCodeDuringInitializationProcess(apiidList, aFunction);
        }
        #endregion
    }
}
