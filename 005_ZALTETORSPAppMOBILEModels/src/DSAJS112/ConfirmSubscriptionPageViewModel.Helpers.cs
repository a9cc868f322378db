/*
 * Helper members of the confirmation view model: they filter bonus points held in the local data
 * store, pick the facility for a route section, build zero-valued fare and unit-point defaults,
 * format ride dates, convert distances, divide integers safely, and map facility or issue codes to
 * an icon type or a ticket name. State comes from localDataStore and localDataBase, and none of
 * these helpers calls another, so they need no call order. The static tables map seat property
 * names such as "ZasekiA" or "ASeki" to the letter "A", and the array lists the page types that
 * show the credit security code field.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using System.Linq;
using System.Collections.Generic;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// 結果表示（完了・予約済みきっぷ再表示）のViewModel
    /// </summary>
    public partial class ConfirmSubscriptionPageViewModel : BusinessViewModel
    {
        #region ヘルパメソッド

        /// <summary>
        /// サーバ側から受信したbody部のうち、指定番号にあたるボーナスポイントの配列を取得する
        /// </summary>
        /// <param name="kiboNo">希望番号</param>
        /// <param name="ofukuKbn">往復区分</param>
        /// <param name="pnrNo">PNR番号</param>
        /// <returns>ボーナスポイントの一覧（元データがない場合はnull）</returns>
        private IEnumerable<NADtilBonusPoints> GetBonusPointListByDtaNadtil(int kiboNo, string ofukuKbn, int pnrNo)
        {
            // The bonus points come from the DtaNadtil entry already held in the local data store,
            // not from a fresh server call.
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            var originalBonusPoints = dtaNadtil.BonusPoints;
            // A missing array yields null rather than an empty sequence, so callers must tell "no
            // source data" apart from "no matching points".
            if (originalBonusPoints is null)
            {
                // Returning null here is the only path that does not go through the filter below.
                return null;
            }

            //↓指定番号にあたるボーナスポイントを取得
            return originalBonusPoints.Where(x => x.KiboNo == kiboNo && x.OfukuKbn == ofukuKbn && x.PnrNo == pnrNo);
        }

        /// <summary>
        /// 設備情報を取得する
        /// </summary>
        /// <param name="sectionInfo"></param>
        /// <returns></returns>
        private RPRuteFacility GetFacilityInfo(RPRuteSection sectionInfo)
        {
            // A seat request whose facility has a non-empty SetsubiSbt takes priority over the
            // seat selection list.
            if(!string.IsNullOrEmpty(sectionInfo.HcTrain?.SeatRequest?.Facility.SetsubiSbt))
            {
                return sectionInfo.HcTrain.SeatRequest.Facility;
            }
            else
            {
                // Otherwise the facility of the first seat selection entry is used.
                return sectionInfo.HcTrain.SeatSelection.First().Facility;
            }
        }

        /// <summary>
        /// 初期化用の運賃データ
        /// </summary>
        private Unchin DefauleUnchinData()
        {
            // Both amounts start at zero so later code can add to or overwrite them without a null
            // check.
            Unchin unchin = new Unchin
            {
                AdultUnchin = 0,
                ChildUnchin = 0,
            };

            return unchin;

        }

        /// <summary>
        /// 初期化用のユニットポイント配分情報データ
        /// </summary>
        private UnitPoints DefauleUnitPointsData()
        {
            // Adult and child counts both start at zero, matching the fare default above.
            UnitPoints unitPoints = new UnitPoints
            {
                Adult = 0,
                Child = 0,
            };
            return unitPoints;
        }

        /// <summary>
        /// 乗車日付の表示文言を取得する
        /// </summary>
        /// <returns></returns>
        private string ConvertToRideDateText(string targetDate)
        {
            // The Daterelation table from the local database is passed along so the shared
            // formatter can word the date with its weekday or holiday label.
            return Functions.EditDateWordingWeekdayHoliday(localDataBase.GetDataTable<Daterelation>(), targetDate);
        }

        /// <summary>
        /// 100メートル表記をkm表記に変換する
        /// 100メートル表記の数値を”10で割る”
        /// </summary>
        /// <param name="hundredMeters"></param>
        /// <returns></returns>
        private decimal ConvertHundredMetersToKiloMeter(int hundredMeters)
        {
            // The decimal literal makes this a decimal division, so 125 hundred-metre units become
            // 12.5 km rather than the 12 an int division would give.
            return hundredMeters / 10m;
        }

        /// <summary>
        /// 整数同士の割り算※小数点切り捨て  Common.API.Module.Library.LibSummationQuantityより
        /// </summary>
        /// <param name="numerator">被除数(分子)</param>
        /// <param name="denominator">除数(分母)</param>
        /// <returns>計算結果(小数点切り捨て)</returns>
        private int CalcDivision(int numerator, int denominator)
        {
            // A zero denominator returns 0 instead of letting int division throw
            // DivideByZeroException.
            if (denominator == 0)
            {
                return 0;
            }
            // C# int division truncates toward zero, so 7 / 2 gives 3 and -7 / 2 gives -3.
            return numerator / denominator;
        }

        /// <summary>
        /// 席種毎アイコン種別を返す
        /// </summary>
        /// <param name="setsubiSbt">設備種別</param>
        /// <param name="gcSkbt">GC種別</param>
        /// <param name="kosituFutai">個室付帯区分</param>
        /// <returns>席種毎アイコン種別</returns>
        private FacilityIconType GetFacilityIconType(string setsubiSbt,string gcSkbt, string kosituFutai) 
        {
            // Starts unset, and each recognised code combination below assigns exactly one icon
            // type.
            FacilityIconType? facilityIconType = null;
            switch (setsubiSbt)
            {
                case "1"://グリーン設備
                    {
                        // Private-room code "02" turns the Green icon into its desk variant, so
                        // "1" with "02" gives GreenTrainDesk and "1" with any other value gives
                        // Green.
                        if (kosituFutai == "02")
                        {
                            facilityIconType = FacilityIconType.GreenTrainDesk;
                        }
                        else
                        {
                            facilityIconType = FacilityIconType.Green;
                        }

                        break;
                    }
                case "3"://指定席設備
                    {
                        // The same "02" rule applies to reserved seats, giving ReservedTrainDesk
                        // instead of Reserved.
                        if (kosituFutai == "02")
                        {
                            facilityIconType = FacilityIconType.ReservedTrainDesk;
                        }
                        else
                        {
                            facilityIconType = FacilityIconType.Reserved;
                        }
                        break;
                    }
                case "7"://グランクラス設備種別
                    {
                        // For code "7" the GC type alone decides the icon: "1" gives GranClass,
                        // "2" gives GranClassSeat and "3" gives PremiumGreen, and kosituFutai is
                        // ignored.
                        switch (gcSkbt)
                        {
                            case "1":
                                {
                                    facilityIconType = FacilityIconType.GranClass;//グランクラス
                                    break;
                                }
                            case "2":
                                {
                                    facilityIconType = FacilityIconType.GranClassSeat;//グランクラスシート
                                    break;
                                }
                            case "3":
                                {
                                    facilityIconType = FacilityIconType.PremiumGreen;//プレミアムグリーン
                                    break;
                                }
                        }
                        break;
                    }
                case "9"://自由席
                    {
                        // Unreserved seating has one icon whatever the other two arguments are.
                        facilityIconType = FacilityIconType.Unreserved;//自由席
                        break;
                    }
            }
            return facilityIconType.Value;
        }


        /// <summary>
        /// 発券区分に応じたきっぷ名称を取得する
        /// </summary>
        private string GetKippuName(string hakkenKbn, string setsubiSbt)
        {
            //きっぷ名称を取得
            var ticketKindPrefix = string.Empty;
            // Only issue types "2" and "3" produce a name, and any other value leaves the prefix
            // as string.Empty.
            switch (hakkenKbn)
            {
                // For issue type "2" the facility code picks between the unreserved and reserved
                // e-ticket names, with "9" meaning unreserved.
                case "2":
                    // 自由席
                    if (setsubiSbt == "9")
                    {
                        // Ticket names are read from the AppSettings store on each call by key, so
                        // changing the wording needs no code change.
                        ticketKindPrefix = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindUnreservedETicket");
                    }
                    // 指定席
                    else
                    {
                        ticketKindPrefix = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindReservedETicket");
                    }
                    break;
                // チケットレス
                case "3":
                    // Ticketless issue does not look at setsubiSbt, so every facility gets the
                    // same name.
                    ticketKindPrefix = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindTicketless");
                    break;
            }
            // Callers receive the setting text as read, or string.Empty when the issue type was
            // not matched.
            return ticketKindPrefix;
        }
        #endregion



        #region 変換辞書

        // RSRSLTSEAT_RECSERVED_SEAT_TABLE.RECSERVED_SEAT_TABLE_MAIN.座席名称 -> RSRSLTSEAT.ZASEKIINFOARRAY_NAME_TABLE[].座席名称
        public static readonly Dictionary<string, string> RSRSLTSEAT_NAME_TABLE = new Dictionary<string, string>
        {
            { "ZasekiA", "A" },
            { "ZasekiB", "B" },
            { "ZasekiC", "C" },
            { "ZasekiD", "D" },
            { "ZasekiE", "E" },
            { "ZasekiF", "F" },
        };

        // RPRsltSeat_RPRsltSeatTable.RPRsltSeatTableMain.座席名称 -> RPRsltSeat.ZasekiInfoArray[].座席名称
        public static readonly Dictionary<string, string> RPRsltSeat_NAME_TABLE = new Dictionary<string, string>
        {
            { "ZasekiA", "A" },
            { "ZasekiB", "B" },
            { "ZasekiC", "C" },
            { "ZasekiD", "D" },
            { "ZasekiE", "E" },
            { "ZasekiF", "F" },
        };

        // RCSEATSEATSELECTION.ASeki -> RPRUTESEATSELECTION.ASeki
        public static readonly Dictionary<string, string> RCSEATSEATSELECTION_NAME_TABLE = new Dictionary<string, string>
        {
            { "ASeki", "A" },
            { "BSeki", "B" },
            { "CSeki", "C" },
            { "DSeki", "D" },
            { "ESeki", "E" },
            { "FSeki", "F" },
        };

        // RPRUTESEATSELECTION.ASeki
        public static readonly Dictionary<string, string> RPRUTESEATSELECTION_NAME_TABLE = new Dictionary<string, string>
        {
            { "ASeki", "A" },
            { "BSeki", "B" },
            { "CSeki", "C" },
            { "DSeki", "D" },
            { "ESeki", "E" },
            { "FSeki", "F" },
        };

        // ZASEKIINFOARRAY.座席名称 -> ZASEKIINFOARRAY_SEAT_TABLE.ZASEKIINFOARRAY_SEAT_TABLE_MAIN.座席名称
        private static readonly Dictionary<string, string> ZASEKIINFOARRAY_NAME_TABLE = new Dictionary<string, string>
        {
            { "ZasekiA", "A" },
            { "ZasekiB", "B" },
            { "ZasekiC", "C" },
            { "ZasekiD", "D" },
            { "ZasekiE", "E" },
            { "ZasekiF", "F" },
        };

        // セキュリティコードフィールドを表示する画面
        public static readonly ViewPageType[] CREDIT_SECURTY_CODE_ITEM_VISIBLE_LIST = new ViewPageType[]
        {
            ViewPageType.NormalEntry,
            ViewPageType.EarlyReservation,
            ViewPageType.QuickReservation,
            ViewPageType.liquidation,
            ViewPageType.RideChangeDatetime,
            ViewPageType.EarlyRideChangeDatetimeZawariBefore,
            ViewPageType.EarlyRideChangeDatetimeZawariAfter,
            ViewPageType.RideChangeDatetimeFukuroOnly,
            ViewPageType.RideChangeSeatQuick,
        };
        #endregion
    }
}
