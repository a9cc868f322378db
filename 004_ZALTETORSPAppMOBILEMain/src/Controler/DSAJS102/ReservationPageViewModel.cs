/*
 * Manages the reservation search screen's state and the local tables and data store entries behind
 * it. The route, station and passenger selections are restored from the last saved search
 * condition, and the initial ride time is worked out from the business date and the configured
 * rounding interval. The chosen conditions are written into a train vacancy request in the shared
 * data store. The station search history and last-condition tables are kept trimmed by count and
 * age. Web API business error codes are mapped to dialogs, and the retry positions those dialogs
 * return are routed back through named self-events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Maui.Core;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS102;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS102;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using Microsoft.Maui.Controls;
using Syncfusion.Maui.Core;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS102
{
    public partial class ReservationPageViewModel : TopViewModelBase
    {
        #region **メンバー変数
        //! 画面ID
        //!------------------------------
        //! 再試行ファンクション 
        private const int PosID_DSAJS102_Retry_Send_AI_KEY_006 = 2006;
        /// <summary>
        /// These retry positions are handed to dialogs through WebApiRetryIdTbl and matched again
        /// in DialogResult to decide which step to run again.
        /// </summary>
        private const int PosID_DSAJS102_Retry_Send_AI_KEY_605 = 2605;
        private const int PosID_DSAJS102_Retry_Send_AI_KEY_510 = 2510;
        /// <summary>
        /// レスポンス受信時、保持を行う変数群
        /// </summary>
        private StructReservationPageBaseModel _structReservationPageBaseModel;

        /// <summary>
        /// Read for the keys MaxStationHistoryNum, MaxStationHistoryTerm, AddDspMinutes and
        /// IntervalDspMinutes, so it must be assigned before the history and ride-time methods run.
        /// </summary>
        private AppSettings _appSettingData;

        //! 休日登録
        private bool _isCheckHoliday = false;

        //!------------------------------
        //! 画面処理
        //!------------------------------
        //! 発着
        public const string OPERATION_MODE_0 = "0";//!< 乗車位置案内画面から連動した発着
        public const string OPERATION_MODE_1 = "1";//!< 運賃情報履歴から連動した発着
        public const string OPERATION_MODE_2 = "2";//!< 列車空席照会履歴から連動した発着
        public const string OPERATION_MODE_3 = "3";//!< 指定席空席照会履歴から連動した発着
        public const string OPERATION_MODE_4 = "4";//!< マルスおトク情報履歴から連動した発着
        public const string OPERATION_MODE_5 = "5";//!< 往復時刻以外のみ(Web予約結果照会)から連動した発着
        public const string OPERATION_MODE_6 = "6";//!< 得情(Web予約)から連動した発着
        public const string OPERATION_MODE_7 = "7";//!< 得情(旅の予習)から連動した発着
        public const string OPERATION_MODE_8 = "8";//!< アプリ連携

        //! 起動区分
        public const string START_KBN_NORMAL = "00";//!< 未連動
        public const string START_KBN_PUSH = "01";//!< 乗車位置案内画面
        public const string START_KBN_APP = "02";//!< 東日本アプリ連携
        public const string HCKBN_DEPA = "0";//!< 発車
        public const string HCKBN_ARRI = "1";//!< 到着

        //! 経路指定子
        public const string SpecifyTransferStation = "1";//!< 乗換駅指定
        public const string SpecifyDirectSection = "2";//!< 直通区間指定
        public const string SpecifyViaStation = "3";//!< 経由駅指定
        /// <summary>
        /// Holds the same value as SpecifyTransferStation.
        /// </summary>
        public const string WB_SBT_1 = "1";//!< 乗換駅指定

        //! Closedのタグ
        public const string SCREEN_ONEWAY = "1";//!< 片道
        public const string SCREEN_ROUNDTRIP = "2";//!< 往復

        //! モード切替ボタン
        public const string DEPARTURE = "0";
        public const string ARRIVAL = "1";

        //! ログ
        public const string OPE_LOG_DSAJS102_SEARCH_BUTTON    = "検索ボタン押下";
        public const string OPE_LOG_DSAJS102_SEARCH_STRING    = "列車を検索する";
        public const string OPE_LOG_DSAJS102_EAST_JAPAN_APP   = "東日本アプリ連携";
        public const string OPE_LOG_DSAJS102_EAST_JAPAN_APP_NOT_SHOW = "非表示";

        //! 日本語フォーマット
        public const string DSAJS102_STRING_FORMAT_POINT = "{0:#,0}";
        /// <summary>
        /// Filled with the passenger count, so 2 gives "おとな2人".
        /// </summary>
        public const string DSAJS102_STRING_ADULT = "おとな{0}人";
        public const string DSAJS102_STRING_CHILD = "こども{0}人";

        //! はじめからやり直し
        public const string DSAJS102_STRING_ROUTE_ITEM = "RouteItem";//! 経路選択
        public const string DSAJS102_STRING_DEPARTURE_STATION_ITEM = "DepartureStationItem";//! 発駅
        public const string DSAJS102_STRING_ARRIVE_STATION_ITEM = "ArriveStationItem";//! 着駅
        public const string DSAJS102_STRING_PEOPLE_ITEM = "PeopleItem";//! 人数

        //! ViewModelイベントハンドラFunction函数名定義
        public const string EVENT_SET_INIT_DATA_PROCCESS = "SetInitDataProccess";
        public const string EVENT_MOVE_105_PROCCESS = "MoveRouteSearchResultPage";

        //! 選択時間区分
        public const string SELECT_TIME_PICKER_ONEWAY = "OneWay";
        public const string SELECT_TIME_PICKER_RETURN = "Return";

        //! 東日本アプリ連携パラメータ
        public const string DTA_EASTPR_PARAMETER_JEKI1 = "JEKI1";
        public const string DTA_EASTPR_PARAMETER_KEKI1 = "KEKI1";
        public const string DTA_EASTPR_PARAMETER_ADULT = "ADULT";
        public const string DTA_EASTPR_PARAMETER_CHILD = "CHILD";
        public const string DTA_EASTPR_PARAMETER_JOUSYAYYYY = "JOUSYAYYYY";
        public const string DTA_EASTPR_PARAMETER_JOUSYAMM = "JOUSYAMM";
        public const string DTA_EASTPR_PARAMETER_JOUSYADD = "JOUSYADD";
        public const string DTA_EASTPR_PARAMETER_HATSUJIHH = "HATSUJIHH";
        public const string DTA_EASTPR_PARAMETER_HATSUJIMM = "HATSUJIMM";
        public const string DTA_EASTPR_PARAMETER_JOGE = "JOGE";
        public const string DTA_EASTPR_PARAMETER_TRAINKANA = "TRAINKANA";
        public const string DTA_EASTPR_PARAMETER_TRAINNO = "TRAINNO";

        //!統合版に対応するため追加 Fname順番を入替 2023/08/10
        public const string EVENT_CALL_API_SERVER_BUSINESS_DATE_ACQUISITION_PROCESS = "CallApiServerBusinessDateAcquisition";
        /// <summary>
        /// These names are passed to ViewModelSelfEvent, and DialogResult uses them to restart a
        /// step when the user chooses retry.
        /// </summary>
        public const string EVENT_CALL_API_POINT_BALANCE_ACQUISITION_PROCESS = "CallApiPointBalanceAcquisitionProcess";
        public const string EVENT_UPDATE_VIEW = "UpdateView";

        //! 業務日時取得Cb
        public const string EVENT_CB_AFTER_SERVER_BUSINESS_DATE = "CallBackGetServerBusinessDate";

        //! ポイント残高Cb
        public const string EVENT_CB_AFTER_POINT_BALANCE_ACQUISITION = "CallBackPointBalanceAcquisition";
        #endregion

        #region **プロパティ
        #endregion

        #region **ローカルメンバー変数
        //!<表示中ページ
        private View _displayedView;
        //!<Modelインスタンス
        protected ReservationPageModel _modelInstance;
        //!<API解析開始、エラー発生判定フラグ
        private bool _errorFlg;

        //!<Init処理判定
        private bool _initProcess;

        //!<検索ボタン活性可否情報
        private bool _isEnableSearchButtonFlg = false;

        //!<はじめからやり直し時停留所同一カウント値
        private int _addStationCount = 0;
        //!<ViewとModelデータ結合用Entity
        protected ReservationPageEntity _bindingEntity;
        #endregion

        #region **関数
        /// <summary>
        /// Rebuilds the screen from the time of day in date and from the single saved condition for
        /// the SOUKI mode. With no saved row it falls back to one adult, no children and nothing
        /// selected. The route index must be found before SelectRouteNameIndex rebuilds
        /// StationNameItem, because the two station indices are looked up in that rebuilt list.
        /// </summary>
        private void CreateSoukiScreen(DateTime date)
        {
            // Returns the first Lastsearchcond row whose Opmode is SOUKI, or null when there is
            // none.
            var lastsearchcondData = GetModeLastsearchcondListForSouki();

            // 画面項目初期化 R2パターン
            _bindingEntity.RoundTripKbn = "1";
            // Seconds are kept in RideTime, but the text below shows only hours and minutes, so
            // 07:05:30 is displayed as 07時05分.
            _bindingEntity.RideTime = new TimeSpan(date.Hour, date.Minute, date.Second);
            // In a TimeSpan format, hh is the two-digit hours part, and the escaped 時 and 分 are
            // written as literal characters.
            _bindingEntity.RideTimeText = _bindingEntity.RideTime.ToString(@"hh\時mm\分");

            // The indices double as counts: SetDtaSokiVacCond copies them straight into AdultCnt
            // and ChildCnt.
            if (lastsearchcondData == null)
            {
                _bindingEntity.AdultIndex = 1;
                _bindingEntity.ChildIndex = 0;
            }
            else
            {
                // The counts are stored as strings and converted with Functions.ToInt.
                _bindingEntity.AdultIndex = Functions.ToInt(lastsearchcondData.Adultcnt);
                _bindingEntity.ChildIndex = Functions.ToInt(lastsearchcondData.Childcnt);
            }

            // A value of -1 marks a picker with no selection.
            if (lastsearchcondData == null)
            {
                _bindingEntity.RouteSelectedIndex = -1;
                _bindingEntity.DepartureStationSelectedIndex = -1;
                _bindingEntity.DestinationStationSelectedIndex = -1;
                return;
            }

            // When no route code matches, RouteSelectedIndex keeps whatever value it already held,
            // and that value is what SelectRouteNameIndex receives.
            for (int i = 0; i < _bindingEntity.RouteItem.Count; i++)
            {
                if (_bindingEntity.RouteItem[i].RouteCode == lastsearchcondData.Rosencd)
                {
                    _bindingEntity.RouteSelectedIndex = i;
                    break;
                }
            }

            // 列車群名リスト作成
            _bindingEntity = SelectRouteNameIndex(_bindingEntity, _bindingEntity.RouteSelectedIndex);

            // The first station whose code matches wins. Departure and arrival are searched
            // separately, so equal codes give both the same index.
            for (int i = 0; i < _bindingEntity.StationNameItem.Count; i++)
            {
                if (_bindingEntity.StationNameItem[i].StationCode == lastsearchcondData.Departekicd)
                {
                    _bindingEntity.DepartureStationSelectedIndex = i;
                    break;
                }
            }

            for (int i = 0; i < _bindingEntity.StationNameItem.Count; i++)
            {
                if (_bindingEntity.StationNameItem[i].StationCode == lastsearchcondData.Arrivalekicd)
                {
                    _bindingEntity.DestinationStationSelectedIndex = i;
                    break;
                }
            }

            // The text colours are recomputed from the final indices only after all three lookups.
            _bindingEntity.RouteSelectedNameColor = SetSelectIndexTextColor(_bindingEntity.RouteSelectedIndex);
            _bindingEntity.DepartureStationNameColor = SetSelectIndexTextColor(_bindingEntity.DepartureStationSelectedIndex);
            _bindingEntity.DestinationStationNameColor = SetSelectIndexTextColor(_bindingEntity.DestinationStationSelectedIndex);
        }

        //! 続けて申込み画面
        public void SetContinueApplyScreen()
        {
            // 画面項目初期化 R2パターン
            _bindingEntity.RoundTripKbn = "1";

            // Resets the screen for a follow-on application: it uses the date set by
            // SetSoukiStartdate, the computed initial ride time, and one adult with no children.
            SetSoukiStartdate();

            // GetInitRideTime parses _businessDate, so it must hold a yyyyMMddHHmmss string at
            // this point.
            var time = GetInitRideTime();
            _bindingEntity.RideTime = new TimeSpan(time.Hour, time.Minute, time.Second);
            _bindingEntity.RideTimeText = _bindingEntity.RideTime.ToString(@"hh\時mm\分");

            _bindingEntity.AdultIndex = 1;
            _bindingEntity.ChildIndex = 0;
        }

        //! 列車空席照会リクエスト値のセット
        public void SetDtaSokiVacCond()
        {
            //! 列車空席照会リクエスト設定
            //!--------------------------------------------
            DtaSokiVacCond model = new DtaSokiVacCond();

            // The date comes from RideDateTimeAndMode, while the departure time comes from the
            // separate RideTime field.
            model.JoshaYy      = _bindingEntity.RideDateTimeAndMode.Year;                    //!< 乗車年
            model.JoshaMm      = _bindingEntity.RideDateTimeAndMode.Month;                   //!< 乗車年月
            model.JoshaDd      = _bindingEntity.RideDateTimeAndMode.Day;                     //!< 乗車日

            // Both station indices must be valid positions in StationNameItem. A -1 left by
            // CreateSoukiScreen would make this indexing throw.
            model.JoekiCode    = _bindingEntity.StationNameItem[_bindingEntity.DepartureStationSelectedIndex].StationCode;   //!< 乗車駅コード

            model.KoekiCode    = _bindingEntity.StationNameItem[_bindingEntity.DestinationStationSelectedIndex].StationCode; //!< 降車駅コード

            model.DeparTtHh    = _bindingEntity.RideTime.Hours;                              //!< 発車時刻（時）
            model.DeparTtMm    = _bindingEntity.RideTime.Minutes;                            //!< 発車時刻（分）

            // The picker indices are sent directly as passenger counts.
            model.AdultCnt     = _bindingEntity.AdultIndex;                               //!< おとな人数
            model.ChildCnt     = _bindingEntity.ChildIndex;                               //!< こども人数

            //! 列車群指数とコードからデータの取得
            var index = _bindingEntity.RouteSelectedIndex;
            // The route picker index selects both the train group name and the route code from the
            // same RouteItem entry.
            model.TrainGroupno1 = _bindingEntity.RouteItem[index].TrainGroupName;                       //!< 列車群番号１
            model.RsnCd        = _bindingEntity.RouteItem[index].RouteCode;                            //!< 路線コード
            // Cleared on every call, so a request built here never carries the carry-over flag.
            model.HikitsugiHgkSiteiUmu = null;                                                         //!< 続けて申込み引き継ぎ有無

            // Later readers fetch this request from the shared local data store with
            // GetDataStore<DtaSokiVacCond>.
            localDataStore.SetDataStore<DtaSokiVacCond>(model);
        }

        /// <summary>
        /// <classification>
        ///     四国特化カスタマイズ処理
        /// </classification>
        /// <summary>
        /// 駅名登録リストの登録処理
        /// <param name="aTargetType">検索種別</param>
        /// <param name="aTagetCode">駅コード</param>
        /// <param name="aTagetName">駅名</param>
        /// <history>
        ///     2024/06/XX 初版作成
        /// </history>
        public void CheckStationsearchhistTable(eStationNameSearchType aTargetType, string aTagetCode, string aTagetName)
        {
            // Records a station in the search history for its search type and then prunes the
            // table. The type is trimmed to the newest MaxStationHistoryNum rows, and rows of
            // every type older than MaxStationHistoryTerm months before the business date are
            // deleted.
            localDataBase.GetDataTable<Stationsearchhist>();
            // Rows are matched on the search type, converted to its string form, together with the
            // station code.
            var checkData = localDataBase.GetDataTable<Stationsearchhist>().Where(item => item.Searchsbt == EnumProccessor.EnumToString(aTargetType) && item.Ekcd == aTagetCode).ToList();
            // For a station not yet recorded, one row is saved with the current local time stamped
            // as yyyyMMddHHmmss.
            if (checkData == null || checkData.Count == 0)
            {
                checkData.Add(new Stationsearchhist { Searchsbt = EnumProccessor.EnumToString(aTargetType), Ekcd = aTagetCode, Eknm = aTagetName, Searchtime = DateTime.Now.ToString("yyyyMMddHHmmss") });
                localDataBase.SetDataTable(checkData);
            }
            else
            {
                // For an existing entry, all matching rows are deleted and then saved again. Only
                // the first row gets a fresh timestamp, which moves it to the newest position.
                localDataBase.Delete(checkData);

                checkData[0].Searchtime = DateTime.Now.ToString("yyyyMMddHHmmss");
                localDataBase.SetDataTable(checkData);
            }

            // Sorting oldest first means GetRange(0, n) below picks the oldest entries.
            var historyData = localDataBase.GetDataTable<Stationsearchhist>().Where(item => item.Searchsbt == EnumProccessor.EnumToString(aTargetType)).OrderBy(item => Functions.StringToDateTime(item.Searchtime, "yyyyMMddHHmmss")).ToList();
            int historyNum = Functions.ToInt(_appSettingData.GetAppSettingData("MaxStationHistoryNum"));
            // With a limit of 10 and 12 rows, deleteCnt is 2, so the two oldest rows of this
            // search type are removed.
            if (historyNum < historyData.Count)
            {
                int deleteCnt = historyData.Count - historyNum;
                List<Stationsearchhist> deleteData = historyData.GetRange(0, deleteCnt);
                localDataBase.Delete(deleteData);
            }

            // With a term of 3, rows stamped more than three months before the business date are
            // deleted, whatever their search type.
            int historyTerm = Functions.ToInt(_appSettingData.GetAppSettingData("MaxStationHistoryTerm"));
            DateTime checkDate = GetbusinessDate().AddMonths(-historyTerm);
            // ParseExact throws a FormatException if any stored Searchtime is not in
            // yyyyMMddHHmmss form.
            List<Stationsearchhist> delHistoryData = localDataBase.GetDataTable<Stationsearchhist>().Where(item => DateTime.ParseExact(item.Searchtime, "yyyyMMddHHmmss", null) < checkDate).ToList();
            if (delHistoryData.Count != 0)
            {
                localDataBase.Delete(delHistoryData);
            }
        }

        /// <summary>
        /// 過去申し込み条件リストの取得処理
        /// <returns>過去申し込み条件の配列(null:指定データなし)</returns>
        /// <history>
        ///     2024/06/XX 初版作成
        /// </history>
        public List<Lastsearchcond> GetModeLastsearchcondList()
        {
            //mode取得
            var opeMode = localDataStore.GetDataStore<DtaScrStt>().OperationMode;
            // The mode filter comes from OperationMode in DtaScrStt. An empty match is returned as
            // null, so callers test for null rather than for an empty list.
            var lastsearchcondDatas = localDataBase.GetDataTable<Lastsearchcond>().Where(item => item.Opmode == opeMode).ToList();
            if (lastsearchcondDatas == null || lastsearchcondDatas.Count == 0)
            {
                return null;
            }
            else
            {
                return lastsearchcondDatas;
            }
        }

        public Lastsearchcond GetModeLastsearchcondListForSouki()
        {
            //mode取得
            var opeMode = EnumProccessor.EnumToString(ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.operationMode.SOUKI);
            // Uses the fixed SOUKI mode instead of the screen's operation mode, and yields null
            // when no row exists.
            var lastsearchcondData = localDataBase.GetDataTable<Lastsearchcond>().FirstOrDefault(item => item.Opmode == opeMode);
            return lastsearchcondData;
        }

        /// <summary>
        /// 過去申込み条件テーブルのデータ削除、追加
        /// <param name="aData">過去申し込み条件のDataStore</param>
        /// <history>
        ///     2024/06/XX 初版作成
        /// </history>
        public void DelInsertLastsearchcondTable(Lastsearchcond aData, string opeMode)
        {
            // Replaces every row for opeMode with aData, leaving at most that one row. The rows
            // removed are found by opeMode, while the saved row keeps whatever Opmode aData itself
            // carries.
            var lastsearchcondList = localDataBase.GetDataTable<Lastsearchcond>().Where(item => item.Opmode == opeMode).ToList();
            if (lastsearchcondList == null || lastsearchcondList.Count == 0)
            {
                lastsearchcondList.Add(aData);
                localDataBase.SetDataTable(lastsearchcondList);
            }
            else
            {
                // Deleting before the insert ensures the new row does not sit beside older rows
                // for the same mode.
                localDataBase.Delete(lastsearchcondList);
                lastsearchcondList.Clear();
                lastsearchcondList.Add(aData);
                localDataBase.SetDataTable(lastsearchcondList);
            }
        }

        /// <summary>
        /// 起動区分取得
        /// <returns>起動区分</returns>
        /// <history>
        ///     2024/06/XX 初版作成
        /// </history>
        public string GetStartKbn()
        {
            return localDataStore.GetDataStore<DtaScrStt>().StartKbn;
        }

        /// <summary>
        /// ポイント残高取得
        /// </summary>
        /// <returns>ポイント残高</returns>
        public int GetTotalPoint()
        {
            // A null TotalPoints is reported as 0. Otherwise the nullable value is cast to int.
            var dtuPoints = localDataStore.GetDataStore<DtuPoints>().TotalPoints;
            if (dtuPoints == null)
            {
                return 0;
            }
            return (int)dtuPoints;
        }

        /// <summary>
        /// 運賃決済データ取得
        /// </summary>
        /// <returns>運賃決済データ</returns>
        public string GetFirstSettlementDate()
        {
            // Returns null if the store entry is missing, if Payments is empty, or if its first
            // element is null. Otherwise it gives the first payment's SyokaiKessaiDay.
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            if (dtaNadtil == null)
            {
                return null;
            }
            if (dtaNadtil.Payments.Length < 1)
            {
                return null;
            }
            if (dtaNadtil.Payments[0] == null)
            {
                return null;
            }
            return dtaNadtil.Payments[0].SyokaiKessaiDay;
        }

        /// <summary>
        /// Urlサービス取得
        /// <returns>Urlサービス</returns>
        /// <history>
        ///     2024/06/XX 初版作成
        /// </history>
        public string GetUrlSetting()
        {
            UrlSetting urlSettingData = localDataStore.GetDataStore<UrlSetting>();
            // Looks up the URL registered under the key DSAJS102_WV_PassengersHelp.
            return urlSettingData.GetUrlSettingData("DSAJS102_WV_PassengersHelp").Url;
        }

        /// <summary>
        /// 業務日時取得
        /// </summary>
        /// <returns>業務日時</returns>
        /// <history>
        ///     2024/06/XX 初版作成
        /// </history>
        public DateTime GetbusinessDate()
        {
            // When no business date has been received, it falls back to today at 00:00:00. The
            // format-and-parse round trip keeps the date and drops the time.
            if (_businessDate == string.Empty)
            {
                DateTime now = DateTime.Now;
                now = now.Date;
                return DateTime.ParseExact(now.ToString("yyyyMMddHHmmss"), "yyyyMMddHHmmss", null);
            }
            else
            {
                // Otherwise _businessDate must be exactly 14 digits in yyyyMMddHHmmss form, or
                // ParseExact throws.
                return DateTime.ParseExact(_businessDate, "yyyyMMddHHmmss", null);
            }
        }

        /// <summary>
        /// </summary>
        /// 指定日付より発車日文言を取得関数
        /// <param name="aDate">比較日時</param>
        /// <returns>発車日文言</returns>
        /// <history>
        ///     2024/06/XX 初版作成
        /// </history>
        public string GetRideDateString(DateTime aDate)
        {
            // Passes the target date as yyyyMMdd, together with the business date string and the
            // date-relation table, to build the wording.
            return Functions.EditDateWording(localDataBase.GetDataTable<Daterelation>(), localDataStore, aDate.ToString("yyyyMMdd"), _businessDate);
        }

        /// <summary>
        /// </summary>
        /// 指定日付より発車日文言を取得複数月対応関数
        /// <param name="aDate">日付</param>
        /// <returns>発車日文言</returns>
        /// <history>
        ///     2024/06/17 作成
        /// </history>
        public string GetRideDateMultiString(DateTime aDate)
        {
            // Unlike GetRideDateString, this passes neither the data store nor the business date,
            // only the date-relation table and the yyyyMMdd target.
            return Functions.EditDateWordingWeekdayHoliday(localDataBase.GetDataTable<Daterelation>(), aDate.ToString("yyyyMMdd"));
        }

        /// <summary>
        /// 休日判定
        /// <param name="aTarget">判定対象日付</param>
        /// <returns>判定結果フラグ</returns>
        /// <history>
        ///     2024/06/XX 初版作成
        /// </history>
        public bool CheckHoliday(string aTarget)
        {
            return Functions.CheckHoliday(localDataBase.GetDataTable<Daterelation>(), aTarget);
        }

        /// <summary>
        /// 繁忙期判定
        /// <param name="aTarget">判定対象日付</param>
        /// <returns>判定結果フラグ</returns>
        /// <history>
        ///     2024/06/XX 初版作成
        /// </history>
        public bool CheckBusySeason(string aTarget)
        {
            // The busy-season list is a field kept elsewhere in this partial class.
            return Functions.CheckBusySeason(_busySeasonDataList, aTarget);
        }

        /// <summary>
        /// </summary>
        /// 閑散期判定
        /// <param name="aTarget">判定対象日付</param>
        /// <returns>判定結果フラグ</returns>
        /// <history>
        ///     2024/06/XX 初版作成
        /// </history>
        public bool CheckLowSeason(string aTarget)
        {
            // Works like CheckBusySeason but uses the low-season list.
            return Functions.CheckLowSeason(_lowSeasonDataList, aTarget);
        }

        /// <summary>
        /// クレカ登録有無チェック
        /// <returns>クレカ有無</returns>
        /// <history>
        ///     2024/06/XX 初版作成
        /// </history>
        public bool CheckCreditCard()
        {
            // Returns true as soon as any card's ViewSbtShosai, compared as a string, equals one
            // of the two listed enum values. A null card array gives false.
            var creditData = localDataStore.GetDataStore<DtuCredit>();
            if (creditData.CreditCards == null)
            {
                return false;
            }
            for (int item = 0; item < creditData.CreditCards.Length; item++)
            {
                if (creditData.CreditCards[item].ViewSbtShosai.ToString() == EnumProccessor.EnumToString(eViewSbtShosai.CreditCardRegistrationErrase)
                 || creditData.CreditCards[item].ViewSbtShosai.ToString() == EnumProccessor.EnumToString(eViewSbtShosai.FixedPaymentAvailableWafError))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        ///! 表示時間_初期値取得
        /// <returns>表示時間</returns>
        /// <history>
        ///     2024/06/XX 初版作成
        /// </history>
        public DateTime GetInitRideTime()
        {
            // With AddDspMinutes at 30, IntervalDspMinutes at 10 and a business time of 09:12, the
            // time becomes 09:42 and is rounded up to 09:50.
            DateTime aDateTime = DateTime.ParseExact(_businessDate, "yyyyMMddHHmmss", null);
            return RoundUp(aDateTime.AddMinutes(Functions.ToInt(_appSettingData.GetAppSettingData("AddDspMinutes"))), TimeSpan.FromMinutes(Functions.ToInt(_appSettingData.GetAppSettingData("IntervalDspMinutes"))));
        }

        /// <summary>
        ///! 表示時間_初期値取得(よく使うとき用)
        /// </summary>
        /// <returns>表示時間</returns>
        /// <history>
        ///     2024/06/XX 初版作成
        /// </history>
        public DateTime GetInitDtuSdfvrtRideTime()
        {
            // The favourite is found by matching its Id against FavoritNo from DtaScrStt. A
            // missing favourite takes the default path below.
            var favoriteData = localDataStore.GetDataStore<DtuSdfvrt>().FavoriteDatas.FirstOrDefault(x => x.Id == localDataStore.GetDataStore<DtaScrStt>().FavoritNo);
            var aDateTime = DateTime.ParseExact(_businessDate, "yyyyMMddHHmmss", null);
            if (favoriteData == null)
            {
                //!初期値
                return RoundUp(aDateTime.AddMinutes(Functions.ToInt(_appSettingData.GetAppSettingData("AddDspMinutes"))), TimeSpan.FromMinutes(Functions.ToInt(_appSettingData.GetAppSettingData("IntervalDspMinutes"))));
            }
            else
            {
                var dspTime = Functions.StringToDateTime(favoriteData.DepartureTime);
                // Only the times of day are compared, not the dates. A favourite later than the
                // business time is rounded down, so 10:07 with a 10-minute interval becomes 10:00.
                if (dspTime.TimeOfDay > aDateTime.TimeOfDay)
                {
                    //!丸める
                    return RoundDown(dspTime, TimeSpan.FromMinutes(Functions.ToInt(_appSettingData.GetAppSettingData("IntervalDspMinutes"))));
                }
                else if (dspTime.TimeOfDay < aDateTime.TimeOfDay)
                {
                    //!現在よりも過去なので現在+加算時間
                    return RoundUp(aDateTime.AddMinutes(Functions.ToInt(_appSettingData.GetAppSettingData("AddDspMinutes"))), TimeSpan.FromMinutes(Functions.ToInt(_appSettingData.GetAppSettingData("IntervalDspMinutes"))));
                }
                else
                {
                    //!現在と同じなので現在+加算時間
                    return RoundUp(aDateTime.AddMinutes(Functions.ToInt(_appSettingData.GetAppSettingData("AddDspMinutes"))), TimeSpan.FromMinutes(Functions.ToInt(_appSettingData.GetAppSettingData("IntervalDspMinutes"))));
                }
            }
        }

        /// <summary>
        /// Rounds up to the next multiple of d counted in ticks. With d at 10 minutes, 09:42
        /// becomes 09:50 and 09:40 stays 09:40. A zero d causes a divide-by-zero error. The
        /// DateTimeKind of dt is kept.
        /// </summary>
        DateTime RoundUp(DateTime dt, TimeSpan d)
        {
            return new DateTime((dt.Ticks + d.Ticks - 1) / d.Ticks * d.Ticks, dt.Kind);
        }
        /// <summary>
        /// Rounds down to a multiple of d. Adding d and then subtracting one step equals floor
        /// division, so 10:07 becomes 10:00 and 10:00 stays 10:00.
        /// </summary>
        DateTime RoundDown(DateTime dt, TimeSpan d)
        {
            return new DateTime(((dt.Ticks + d.Ticks) / d.Ticks - 1) * d.Ticks, dt.Kind);
        }
        #endregion

        #region **ダイアログ処理
        /// ビジネスエラー処理
        /// <param name="aWebApiErrorCode">エラーコード</param>
        /// <param name="aApiKey">WebAPIキー</param>
        protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
        {
            // Logs the screen ID, the error code and the API key before choosing a dialog.
            ConsoleLog.WriteLine($"ID[{ViewModelScreenId}]" + $"BusinessErrorHandlingProcess( {aWebApiErrorCode} , {aApiKey} )");

            // Each recognised code opens its own dialog whose other button returns to the home
            // tab. Retry-capable dialogs take their retry position from WebApiRetryIdTbl using
            // aApiKey, and that position comes back through DialogResult.
            switch (aWebApiErrorCode)
            {
                case (int)eEoacDefine.eEoacDefine_Failure:                                     //!< -1: 販売システムの障害発生
                    // Ans in DtcIfdata decides whether a retry button is offered. Otherwise the
                    // retry label is empty and the position is 0.
                    if (localDataStore.GetDataStore<DtcIfdata>().Ans == "3")
                    {
                        base.BusinessErrornDialog_JRTicketServiceError("再試行", "ホーム画面に戻る", WebApiRetryIdTbl[aApiKey], PosID_TOPVIEW_TabChangeToHome);
                    }
                    else
                    {
                        base.BusinessErrornDialog_JRTicketServiceError(string.Empty, "ホーム画面に戻る", 0, PosID_TOPVIEW_TabChangeToHome);
                    }
                    break;
                // Even this code shows a dialog that leads back to home.
                case -2:                                                                        //!< -2: 正常終了
                    base.BusinessErrornDialog_NormalProcessing("ホーム画面に戻る", PosID_TOPVIEW_TabChangeToHome);
                    break;
                case -22:                                                                       //!< -22: サーバエラー
                    this.BusinessErrornDialog_ServerError(string.Empty, "ホーム画面に戻る", 2, PosID_TOPVIEW_TabChangeToHome);
                    break;
                case (int)eX3WebApiErrorCode.RegistrationError:                                 //!< -11: 未想定エラー 
                    base.BusinessErrornDialog_UnexpectedCase(string.Empty, "ホーム画面に戻る", 2, PosID_TOPVIEW_TabChangeToHome);
                    break;
                case (int)eX3WebApiErrorCode.EoacServiceValueError:                             //!< -12: EoacサービスValue不正エラー 
                    base.BusinessErrornDialog_JRTicketServiceValueError("ホーム画面に戻る", PosID_TOPVIEW_TabChangeToHome);
                    break;
                case (int)eX3WebApiErrorCode.AbnormalProcessing:                             //!< -13: 異常終了 情報機器異常エラー
                    base.BusinessErrornDialog_AbnormalSystemProcessing("ホーム画面に戻る", PosID_TOPVIEW_TabChangeToHome);
                    break;
                case (int)eX3WebApiErrorCode.NonGiveBalanceHistory:                          //!< -91: ポイント残高操作履歴なし（旅の列車チケット） 
                    this.BusinessErrornDialog_HighLoad("再試行", "ホーム画面に戻る", this.WebApiRetryIdTbl[aApiKey], PosID_TOPVIEW_TabChangeToHome);
                    break;
                case (int)eX3WebApiErrorCode.UnsupportedFunction:                            //!< -92: 非対応機能（旅の列車チケット）
                    this.BusinessErrornDialog_HighLoadError("再試行", "ホーム画面に戻る", this.WebApiRetryIdTbl[aApiKey], PosID_TOPVIEW_TabChangeToHome);
                    break;
                // The only choice offered here is OK, with no home or retry position.
                case -210:                                                      //!< -210:マスタ同期不整合
                    this.BusinessErrornDialog_MasterSynchRrequired("OK");
                    break;
                case -101:                                                      //!< -101:タイムアウト
                    this.BusinessErrornDialog_TimeOut("再試行", "ホーム画面に戻る", this.WebApiRetryIdTbl[aApiKey], PosID_TOPVIEW_TabChangeToHome);
                    break;
                case -23:                                                       //!< -23:WAF
                    base.BusinessErrornDialog_WafError(string.Empty, "ホーム画面に戻る", 2, PosID_TOPVIEW_TabChangeToHome);
                    break;
                // Any code not listed falls through to the base class handling.
                default:
                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    break;
            }
        }

        //! ダイアログの結果受け取りイベント
        //! 呼び出し条件：
        //! 子→親のイベント連携
        //! @param ファンクション番号
        //! @return なし
        /// ダイアログ結果通知機能 結果通知の後、機能(event)実行する
        /// <param name="pos">ダイアログ番号取得</param>
        public override void DialogResult(int pos)
        {
            // Logs the returned position before dispatching on it.
            ConsoleLog.WriteLine($"ID[{ViewModelScreenId}]" + $" DialogResult( {pos} )");

            switch (pos)
            {
                // Retries by calling the business date API again.
                case PosID_DSAJS102_Retry_Send_AI_KEY_006:
                    ViewModelSelfEvent(EVENT_CALL_API_SERVER_BUSINESS_DATE_ACQUISITION_PROCESS);
                    break;
                // Retries only the step after the business date was received, not the API call
                // itself.
                case PosID_DSAJS102_Retry_Send_AI_KEY_605:
                    ViewModelSelfEvent(EVENT_CB_AFTER_SERVER_BUSINESS_DATE);
                    break;
                // Retries the point balance API call.
                case PosID_DSAJS102_Retry_Send_AI_KEY_510:
                    ViewModelSelfEvent(EVENT_CALL_API_POINT_BALANCE_ACQUISITION_PROCESS);
                    break;
                default:
                    // For every other position the east-app linkage parameters are cleared before
                    // the base class handles the position.
                    ClearEastParameter();
                    base.DialogResult(pos);
                    break;
            }
        }
        #endregion

        #region **通信処理
        /// <summary>
        /// 処理概要 : 業務日付取得完了後コールバック処理
        /// 引数     : なし
        /// 戻り値   :   なし
        /// </summary>
        protected override void Complete_ServerBusinessDateAcquisition()
        {
            // Routes completion through the same named event that the retry position 2605 uses, so
            // both paths run a single handler.
            ViewModelSelfEvent(EVENT_CB_AFTER_SERVER_BUSINESS_DATE);
        }
        //!ポイント残高確認完了後のビューへ通知 API005
        public void CallBackPointBalanceAcquisitionProcessing()
        {
            // Signals completion of the point balance check by raising the callback event by name.
            ViewModelSelfEvent(EVENT_CB_AFTER_POINT_BALANCE_ACQUISITION);
        }
        #endregion
    }
}
