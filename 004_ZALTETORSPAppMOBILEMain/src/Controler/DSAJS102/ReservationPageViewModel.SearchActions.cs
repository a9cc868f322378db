/*
 * Handles the reservation search screen's user actions: swapping departure and destination,
 * recording which station or date field was tapped, building adult and child count pickers,
 * loading the stations of a chosen route, managing up to three transit stations, and running the
 * search. Most methods write into the screen-state object DtaScrStt from localDataStore, edit
 * _bindingEntity, and then reassign it to BindingEntity. The operation mode string in DtaScrStt
 * selects behavior throughout, for example index-based station pickers in modes "2" and "4". A
 * search runs its checks first and stops at the first one that sets _errorFlg, then stores screen
 * state, builds search conditions and raises the move event.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Service;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Microsoft.Maui.Graphics;
using Mopups.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS102
{
    public partial class ReservationPageViewModel : TopViewModelBase
    {
        #region イベントメソッド

        /// <summary>
        /// 乗車駅/降車駅の値を入れ替える
        /// </summary>
        private void SwapStationNameProcess() {
            int selectedIndex = 0;

            // 画面の遷移内容に応じで切替
            switch(localDataStore.GetDataStore<DtaScrStt>().OperationMode) {
                case "1":

                    if(IsSouki()) {
                        selectedIndex = _bindingEntity.DepartureStationSelectedIndex;
                        _bindingEntity.DepartureStationSelectedIndex = _bindingEntity.DestinationStationSelectedIndex;
                        _bindingEntity.DestinationStationSelectedIndex = selectedIndex;
                    }
                    else {
                        // In button mode the displayed name and the code in
                        // _structReservationPageBaseModel are swapped as a pair, so each code
                        // stays with the name shown beside it.
                        var strName = string.Empty;
                        var strCode = string.Empty;
                        strName = _bindingEntity.DepartureStationButtonText;
                        strCode = _structReservationPageBaseModel.departureStationCode;
                        // 乗車駅と降車駅を入替える
                        _bindingEntity.DepartureStationButtonText = _bindingEntity.DestinationStationButtonText;
                        _structReservationPageBaseModel.departureStationCode = _structReservationPageBaseModel.destinationStationCode;
                        _bindingEntity.DestinationStationButtonText = strName;
                        _structReservationPageBaseModel.destinationStationCode = strCode;

                        // Transit stations are reversed along with the ends, so A→T1→T2→T3→B
                        // becomes B→T3→T2→T1→A: with three stations only the first and third trade
                        // places, with two they trade, and with one nothing moves. Checking slot 3
                        // first relies on CheckTrangitStName keeping visible slots packed from
                        // slot 1 upward.
                        if (_bindingEntity.IsVisibleTransitSt3) {
                            // 中継駅１と中継駅３を入替える
                            strName = _bindingEntity.TransitStName1;
                            strCode = _structReservationPageBaseModel.transitStation1Code;
                            _bindingEntity.TransitStName1 = _bindingEntity.TransitStName3;
                            _structReservationPageBaseModel.transitStation1Code = _structReservationPageBaseModel.transitStation3Code;
                            _bindingEntity.TransitStName3 = strName;
                            _structReservationPageBaseModel.transitStation3Code = strCode;
                        }
                        else if (_bindingEntity.IsVisibleTransitSt2) {
                            // 中継駅１と中継駅２を入替える
                            strName = _bindingEntity.TransitStName1;
                            strCode = _structReservationPageBaseModel.transitStation1Code;
                            _bindingEntity.TransitStName1 = _bindingEntity.TransitStName2;
                            _structReservationPageBaseModel.transitStation1Code = _structReservationPageBaseModel.transitStation2Code;
                            _bindingEntity.TransitStName2 = strName;
                            _structReservationPageBaseModel.transitStation2Code = strCode;
                        }
                    }

                    break;
                // Modes "2" and "4" hold both ends as indices into the same station list, so
                // swapping the two indices is enough to swap the stations.
                case "2":
                case "4":
                    // 選択インデックスを入替える
                    selectedIndex = _bindingEntity.DepartureStationSelectedIndex;
                    _bindingEntity.DepartureStationSelectedIndex = _bindingEntity.DestinationStationSelectedIndex;
                    _bindingEntity.DestinationStationSelectedIndex = selectedIndex;
                    break;
                default:
                    break;
            }

            // Republished in every branch, including the modes that changed nothing.
            BindingEntity = _bindingEntity;
        }

        /// <summary>
        /// 乗車駅の処理
        /// </summary>
        public void DepartureStationButtonProccess() {
            // 駅選択返却カテゴリに「乗車駅ボタンタップ」をセット
            localDataStore.GetDataStore<DtaScrStt>().StationReturnCategory
               = EnumProccessor.EnumToString<eStationReturnCategory>(eStationReturnCategory.DepartureStation);

            // 遷移元に「DSAJS102」をセット
            localDataStore.GetDataStore<DtaScrStt>().TransitionParent = "DSAJS102";
        }

        /// <summary>
        /// 降車駅の処理
        /// </summary>
        public void DestinationStationButtonProccess() {
            // 駅選択返却カテゴリに「降車駅ボタンタップ」をセット
            localDataStore.GetDataStore<DtaScrStt>().StationReturnCategory
               = EnumProccessor.EnumToString<eStationReturnCategory>(eStationReturnCategory.DestinationStation);

            // 遷移元に「DSAJS102」をセット
            localDataStore.GetDataStore<DtaScrStt>().TransitionParent = "DSAJS102";
        }

        /// <summary>
        /// 中継駅１の処理
        /// </summary>
        public void TransitStation1ButtonProccess() {
            // 駅選択返却カテゴリに「中継駅１ボタンタップ」をセット
            localDataStore.GetDataStore<DtaScrStt>().StationReturnCategory
               = EnumProccessor.EnumToString<eStationReturnCategory>(eStationReturnCategory.transitStationName1);

            // 遷移元に「DSAJS102」をセット
            localDataStore.GetDataStore<DtaScrStt>().TransitionParent = "DSAJS102";
        }

        /// <summary>
        /// 中継駅２の処理
        /// </summary>
        public void TransitStation2ButtonProccess() {
            // 駅選択返却カテゴリに「中継駅２ボタンタップ」をセット
            localDataStore.GetDataStore<DtaScrStt>().StationReturnCategory
               = EnumProccessor.EnumToString<eStationReturnCategory>(eStationReturnCategory.transitStationName2);

            // 遷移元に「DSAJS102」をセット
            localDataStore.GetDataStore<DtaScrStt>().TransitionParent = "DSAJS102";
        }

        /// <summary>
        /// 中継駅３の処理
        /// </summary>
        public void TransitStation3ButtonProccess() {
            // 駅選択返却カテゴリに「中継駅３ボタンタップ」をセット
            localDataStore.GetDataStore<DtaScrStt>().StationReturnCategory
               = EnumProccessor.EnumToString<eStationReturnCategory>(eStationReturnCategory.transitStationName3);

            // 遷移元に「DSAJS102」をセット
            localDataStore.GetDataStore<DtaScrStt>().TransitionParent = "DSAJS102";
        }

        /// <summary>
        /// 検索のDtaScrSttセット
        /// </summary>
        public void SearchButtonProccess() {
            // DtaScrStt取得
            var dtascrst = localDataStore.GetDataStore<DtaScrStt>();
            // Mode "8" always records the cancel category; otherwise a picker value of "1" maps to
            // one way and "2" to round trip, and any other value leaves the stored RoundTripKbn as
            // it was. Later steps default an empty BusinessKbn to the remote boarding ticket and,
            // in mode "2", fill an empty ride date from _listDays as yyyyMMdd strings joined by
            // commas.
            var operationMode = dtascrst.OperationMode;

            // 往復区分
            if(operationMode != "8" && _bindingEntity.RoundTripKbn == "1") {
                // 片道
                dtascrst.RoundTripKbn
                   = EnumProccessor.EnumToString<eRoundTripClassification>(eRoundTripClassification.OneWay);
            }
            else if(operationMode != "8" && _bindingEntity.RoundTripKbn == "2") {
                // 往復
                dtascrst.RoundTripKbn
                   = EnumProccessor.EnumToString<eRoundTripClassification>(eRoundTripClassification.RoundTrip);
            }
            else if(operationMode == "8") {
                // Mode "8" is tested last but still takes effect, because both earlier branches
                // require the mode not to be "8".
                dtascrst.RoundTripKbn
                   = EnumProccessor.EnumToString<eRoundTripClassification>(eRoundTripClassification.cancel);
            }

            // 取引区分が空白の時
            if(dtascrst.BusinessKbn == null || dtascrst.BusinessKbn == string.Empty) {
                // 取引区分に「リモート乗車票」を設定
                dtascrst.BusinessKbn = EnumProccessor.EnumToString<eBusinessCategory>(eBusinessCategory.RemoteBoardingTicket);
            }

            // 運用モードが「2」で乗車日付が未設定の場合
            if (operationMode == "2"
                && string.IsNullOrEmpty(dtascrst.SelectRideDate)) {
                // 乗車引数日付
                dtascrst.SelectRideDate = string.Join(",", _listDays?.Select(x => x.ToString("yyyyMMdd")));
            }

            // 遷移元に「DSAJS102」をセット
            dtascrst.TransitionParent = "DSAJS102";

            // メモリに設定
            localDataStore.SetDataStore(dtascrst);
        }

        /// <summary>
        /// 行きの日付を設定
        /// </summary>
        /// <param name="aDate">日付</param>
        public void RideDateOutboundSettingProssece(string aDate) {
            // カレンダー選択カテゴリに「行き」をセット
            localDataStore.GetDataStore<DtaScrStt>().CalenderSelect
               = EnumProccessor.EnumToString<eCalendarSelection>(eCalendarSelection.Outbound);
            // Logs the category just stored, for tracing. Both single-date setters overwrite
            // SelectRideDate with the raw string given, so only the most recently chosen date is
            // kept, whether outbound or return.
            ConsoleLog.WriteLine("CalenderSelect_ouro" + localDataStore.GetDataStore<DtaScrStt>().CalenderSelect);

            // 乗車日付（選択した日付）
            localDataStore.GetDataStore<DtaScrStt>().SelectRideDate = aDate;

            // 遷移元に「DSAJS102」をセット
            localDataStore.GetDataStore<DtaScrStt>().TransitionParent = "DSAJS102";
        }

        /// <summary>
        /// 帰りの日付を設定
        /// </summary>
        /// <param name="aDate">日付</param>
        public void RideDateReturnSettingProssece(string aDate) {
            // カレンダー選択カテゴリに「帰り」をセット
            localDataStore.GetDataStore<DtaScrStt>().CalenderSelect
               = EnumProccessor.EnumToString<eCalendarSelection>(eCalendarSelection.Return);
            // Same trace as the outbound setter, under a different prefix, so the two selections
            // can be told apart in the log.
            ConsoleLog.WriteLine("CalenderSelect_fukuro" + localDataStore.GetDataStore<DtaScrStt>().CalenderSelect);

            // 乗車日付（選択した日付）
            localDataStore.GetDataStore<DtaScrStt>().SelectRideDate = aDate;

            // 遷移元に「DSAJS102」をセット
            localDataStore.GetDataStore<DtaScrStt>().TransitionParent = "DSAJS102";
        }

        /// <summary>
        /// 複数日の日付を設定
        /// </summary>
        /// <param name="aDateList">日付リスト</param>
        public void RideMultipleDatesSettingProssece(List<DateTime> aDateList) {
            // カレンダー選択カテゴリに「複数日」をセット
            localDataStore.GetDataStore<DtaScrStt>().CalenderSelect
               = EnumProccessor.EnumToString<eCalendarSelection>(eCalendarSelection.IncludingMultipleDays);
            // 日付リストが設定されていない場合
            if (aDateList == null) {
                // 乗車日付（選択した日付）
                localDataStore.GetDataStore<DtaScrStt>().SelectRideDate = string.Empty;
            } else {
                // 乗車日付（選択した日付）
                localDataStore.GetDataStore<DtaScrStt>().SelectRideDate
                    = string.Join(","
                    , aDateList.Select(x => x.ToString("yyyyMMdd")));
            }

            // 遷移元に「DSAJS102」をセット
            localDataStore.GetDataStore<DtaScrStt>().TransitionParent = "DSAJS102";
        }

        /// <summary>
        /// 選択された路線名毎に路線エンティティを設定する
        /// </summary>
        private void SelectedRouteNameIndexProcess()
        {
            // Clears the station list and both picker indices before rebuilding, so the pickers
            // never point at stations of the previous route; SelectRouteNameIndex then replaces
            // StationNameItem and sets both indices to 0.
            _bindingEntity.StationNameItem = null;
            _bindingEntity.StationNameItem = new System.Collections.ObjectModel.ObservableCollection<StationNameInfo>();
            _bindingEntity.StationNameItem.Clear();

            _bindingEntity.DepartureStationSelectedIndex = -1;
            _bindingEntity.DestinationStationSelectedIndex = -1;

            // エンティティに設定する
            _bindingEntity = SelectRouteNameIndex(_bindingEntity, _bindingEntity.RouteSelectedIndex);

            // 候補文字色の設定
            _bindingEntity.RouteSelectedNameColor = SetSelectIndexTextColor(_bindingEntity.RouteSelectedIndex);

            // 運用モードが「4」の場合
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "4")
            {
                // In mode "4" CheckRouteIndex runs only after the list, the indices and the route
                // text color have all been set.
                CheckRouteIndex();
            }

            BindingEntity = _bindingEntity;
        }

        /// <summary>
        /// 大人子供コンボボックスのフォーカス解除時処理
        /// </summary>
        private void AdultChildComboBoxFocusoutProcess()
        {
            // In mode "2" the adult list has no zero entry (see CreateAdultList), so the adult
            // count is AdultIndex + 1; elsewhere the index is the count itself. The child list
            // keeps its zero entry, so ChildIndex is the child count. Example with MaxReqNum 8 in
            // mode "2": AdultIndex 4 (five adults) plus ChildIndex 4 gives 9, which exceeds 8 and
            // shows the error.
            int selectPeopleNum = 0;

            // 運用モードが「2」の場合
            if(localDataStore.GetDataStore<DtaScrStt>().OperationMode == "2")
            {
                // 撰み番号＋１
                selectPeopleNum = _bindingEntity.AdultIndex + 1;
            }
            else
            {
                // 選択番号
                selectPeopleNum = _bindingEntity.AdultIndex;
            }

            // 大人＋子供の数が規定値を超える場合
            if (CheckMaxReqNum(selectPeopleNum + _bindingEntity.ChildIndex))
            {
                // 人数上限エラーメッセージを設定
                _bindingEntity.PeopleNumberErrorMessage = string.Format(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018144"), Functions.ToInt(_appSettingData.GetAppSettingData("MaxReqNum")));
                // The message formats comment 018144 with the configured MaxReqNum. PushAsync is
                // not awaited, so the method goes on to republish BindingEntity while the dialog
                // opens.
                var msgdlg = new PopUpAlertDlog(null, _bindingEntity.PeopleNumberErrorMessage, "OK", null, this.ShowSystemAlertDialog);
                MopupService.Instance.PushAsync(msgdlg);
            }
            else
            {
                // Within the limit, the message, its visibility flag and both label backgrounds
                // are reset to the colorWhite resource; the error branch above sets only the
                // message text and leaves these as they were.
                _bindingEntity.PeopleNumberErrorMessage = string.Empty;
                _bindingEntity.IsVisiblePeopleNumberError = false;
                _bindingEntity.AdultLabelBGColor = (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"];
                _bindingEntity.ChildLabelBGColor = (Color)Microsoft.Maui.Controls.Application.Current.Resources["colorWhite"];
            }
            BindingEntity = _bindingEntity;
        }

        /// <summary>
        /// 列車を検索する
        /// </summary>
        private void SearchTrainProcess()
        {
            // The checks share _errorFlg: it is cleared here and each check below may set it. Only
            // an input error republishes BindingEntity before returning; consistency and
            // ticket-option failures return without it.
            _errorFlg = false;

            // 入力欄のエラー処理
            InputErrorCheck();
            if (_errorFlg)
            {
                BindingEntity = _bindingEntity;
                return;
            }

            // 整合性チェック
            ConsistencyCheckAsync();
            if (_errorFlg)
            {
                return;
            }

            // Ticket options are checked only after the consistency check passes, and error
            // messages are reset only once all three checks have passed.
            TicketOptionCheck();

            if (_errorFlg)
            {
                return;
            }


            // エラーメッセージのリセット
            ResetErrorMessage();

            // 検索時情報をメモリに格納
            SearchButtonProccess();

            // DtaPHCondに検索条件を設定
            UpdateSearchCriteria();

            // DtaPHCondの更新
            SetDtaPHCond();

            // 運用モードが「1」の場合
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "1")
            {
                // 検索区間テーブルの更新及び検索区間履歴保存
                SetSearchHistory();

            }

            // 受信フラグの更新
            SetDtcIfdata(_oldTransitionParent);

            // 運用モードが「2」だったら乗車日付を保持
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "2")
            {
                // Keeps the first eight characters of JousyaTimeOfUse as the ticketless ride date,
                // read from DtaPHCond after SetDtaPHCond has filled it; the value must be at least
                // eight characters long here, or Substring throws.
                localDataStore.GetDataStore<DtaScrStt>().TicketLessSearchRideDate = localDataStore.GetDataStore<DtaPHCond>().JousyaTimeOfUse.Substring(0, 8);
            }

            // 画面遷移イベントを実行
            ViewModelSelfEvent(EVENT_MOVE_105_PROCCESS);
        }

        /// <summary>
        /// 乗車券を検索する
        /// </summary>
        private void SearchSoukiTrainProcess()
        {
            // Same flag protocol as SearchTrainProcess but with the ForSouki checks, no
            // ticket-option check and no error-message reset; conditions go to SetDtaSokiVacCond
            // instead of DtaPHCond, and no search history is saved on this path.
            _errorFlg = false;

            // 入力欄のエラー処理
            InputErrorCheckForSouki();

            if (_errorFlg)
            {
                BindingEntity = _bindingEntity;
                return;
            }

            // 整合性チェック
            ConsistencyCheckAsyncForSouki();
            if (_errorFlg)
            {
                return;
            }

            // 検索時情報をメモリに格納
            SearchButtonProccess();

            // 検索条件を設定
            UpdateSearchCriteria();

            // 検索条件の更新
            SetDtaSokiVacCond();

            // 受信フラグの更新
            SetDtcIfdata(_oldTransitionParent);

            // 画面遷移イベントを実行
            ViewModelSelfEvent(EVENT_MOVE_105_PROCCESS);

        }
        #endregion

        #region 共通メソッド

        /// <summary>
        /// 規定値以上の数上限チェック
        /// </summary>
        /// <param name="aNum">チェック対象の値</param>
        /// <returns>true:規定値オーバー、false:規定値以内</returns>
        public bool CheckMaxReqNum(int aNum)
        {
            // Strictly greater: a total equal to MaxReqNum is allowed. The setting is read and
            // converted through Functions.ToInt on each call.
            return aNum > Functions.ToInt(_appSettingData.GetAppSettingData("MaxReqNum"));
        }


        /// <summary>
        /// 指定した曜日の次回日付を取得する
        /// </summary>
        /// <param name="aTargetDate">該当がない場合の日付</param>
        /// <param name="aTargetWeek">対象の曜日</param>
        /// <returns>日付（yyyyMMdd）</returns>
        public string GetFutureDate(DateTime aTargetDate, DayOfWeek aTargetWeek) {
            // Scans backward from the business date plus MaxMarsJudgeLimitDays down to the
            // business date itself and returns the latest date in that window that falls on
            // aTargetWeek. Example: a limit of 3 with a Monday business date checks Thursday,
            // Wednesday, Tuesday and Monday, so a Friday target finds nothing and aTargetDate is
            // returned. With a limit of 6 or more the window spans a full week, so the fallback is
            // reached only when the limit is below 6.
            var currentDate = GetbusinessDate();
            for (var inspectionDate = currentDate.AddDays(Functions.ToInt(_appSettingData.GetAppSettingData("MaxMarsJudgeLimitDays"))); inspectionDate.Date >= currentDate.Date; inspectionDate = inspectionDate.AddDays(-1)) {
                var inspectionWeek = inspectionDate.DayOfWeek;
                if (aTargetWeek == inspectionWeek) return inspectionDate.ToString("yyyyMMdd");
            }
            return aTargetDate.ToString("yyyyMMdd");
        }

        /// <summary>
        /// 選択された路線名毎に路線エンティティを設定する
        /// </summary>
        /// <param name="aEntity">エンティティ</param>
        /// <param name="aSelectedIndex">選択された路線のインデックス</param>
        /// <returns>エンティティ</returns>
        public ReservationPageEntity SelectRouteNameIndex(ReservationPageEntity aEntity, int aSelectedIndex)
        {
            // An index of -1 (nothing selected) still loads the stations of the first route, so
            // RouteItem must hold at least one entry; the pickers are then disabled below.
            int routeCode = aSelectedIndex == -1 ? 0 : aSelectedIndex;
            // 路線
            RouteNameInfo trainLineData = aEntity.RouteItem[routeCode];

            String riyoukanoukubun = String.Empty;
            // When IsSouki is true a fixed usage category is used; otherwise it is derived from
            // the route's RouteFree value. Only stations of this route with that category are
            // listed, in Ekhyojijun order, and the anonymous-type Distinct collapses rows whose
            // code and name are both equal.
            if (IsSouki()) {
                riyoukanoukubun = EnumProccessor.EnumToString(eRiyoukanoukubun.AVM_AFC_S);
            } else {
                riyoukanoukubun = GetRiyoukanoukubun(trainLineData.RouteFree);
            }

            // 路線に該当する駅名を検索
            var distinctStations =
                localDataBase.GetDataTable<Appekekimst>()
                    .Where(stat => stat.Rtcd == trainLineData.RouteCode &&
                        stat.Riyoukanoukubun == riyoukanoukubun)
                    .OrderBy(stat => stat.Ekhyojijun)
                    .Select(stat => new { StationCode = stat.Ekcd, StationName = stat.Eknk })
                    .Distinct();

            // 駅名情報
            aEntity.StationNameItem = new System.Collections.ObjectModel.ObservableCollection<StationNameInfo>(
                distinctStations.Select(item => new StationNameInfo
                {
                    StationCode = item.StationCode,
                    StationName = item.StationName
                }));


            // 駅情報の設定
            aEntity.DepartureStationSelectedIndex = 0;
            // Both pickers start at the first station of the new list; whether they are enabled
            // depends only on whether a real route index was passed.
            aEntity.DestinationStationSelectedIndex = 0;

            if (aSelectedIndex == -1)
            {
                aEntity.IsEnableDepartureStationNameItem = false;
                aEntity.IsEnableDestinationStationNameItem = false;
            }
            else
            {
                aEntity.IsEnableDepartureStationNameItem = true;
                aEntity.IsEnableDestinationStationNameItem = true;
            }

            // The entity passed in is edited in place and returned; SelectedRouteNameIndexProcess
            // assigns the result back to _bindingEntity.
            return aEntity;
        }

        /// <summary>
        /// 大人リストを作る
        /// </summary>
        /// <param name="aList">リスト</param>
        /// <returns>リスト</returns>
        public System.Collections.ObjectModel.ObservableCollection<PeopleInfo> CreateAdultList(System.Collections.ObjectModel.ObservableCollection<PeopleInfo> aList)
        {
            // The loop runs MaxAdultNum + 1 times, giving entries for counts 0 through
            // MaxAdultNum. Example: MaxAdultNum 6 gives seven entries; in mode "2" the zero entry
            // is removed, leaving 1 to 6, so index 2 means three adults.
            for (int i = 0; i < Functions.ToInt(_appSettingData.GetAppSettingData("MaxAdultNum")) + 1; ++i)
            {
                aList.Add(new PeopleInfo { Number = string.Format(DSAJS102_STRING_ADULT, i) });
            }

            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "2")
            {
                aList.RemoveAt(0);
            }

            // Items are appended to the list passed in and that same list is returned, so callers
            // pass a new collection to avoid duplicate entries.
            return aList;
        }

        /// <summary>
        /// 子供リストを作る
        /// </summary>
        /// <param name="aList">リスト</param>
        /// <returns>リスト</returns>
        public System.Collections.ObjectModel.ObservableCollection<PeopleInfo> CreateChildList(System.Collections.ObjectModel.ObservableCollection<PeopleInfo> aList)
        {
            // Unlike the adult list, the zero entry is kept in every mode, so ChildIndex equals
            // the number of children.
            for (int i = 0; i < Functions.ToInt(_appSettingData.GetAppSettingData("MaxChildNum")) + 1; ++i)
            {
                aList.Add(new PeopleInfo { Number = string.Format(DSAJS102_STRING_CHILD, i) });
            }
            return aList;
        }

        /// <summary>
        /// 人数情報に値をセットする
        /// </summary>
        private void SetAdultChildNumber()
        {
            // Both indices start at -1, meaning no selection; with -1 in both, a total of -2 can
            // never exceed MaxReqNum in the focus-out check.
            _bindingEntity.AdultIndex = -1;
            _bindingEntity.ChildIndex = -1;

            // New collections are created first because the builders append to whatever list they
            // receive.
            _bindingEntity.AdultItem = new System.Collections.ObjectModel.ObservableCollection<PeopleInfo>();
            _bindingEntity.ChildItem = new System.Collections.ObjectModel.ObservableCollection<PeopleInfo>();

            _bindingEntity.AdultItem = CreateAdultList(_bindingEntity.AdultItem);
            _bindingEntity.ChildItem = CreateChildList(_bindingEntity.ChildItem);

            BindingEntity = _bindingEntity;
        }
        #endregion

        /// <summary>
        /// 中継駅の繰り上げ処理
        /// </summary>
        /// <param name="category">削除する中継駅のカテゴリ</param>
        private void CheckTrangitStName(eStationReturnCategory category) {

            // Removing a transit station moves the later ones up a slot so the visible slots stay
            // packed from slot 1: removing slot 1 shifts 2 into 1 and 3 into 2, removing slot 2
            // shifts 3 into 2, and removing slot 3 shifts nothing. Example: stations X, Y, Z with
            // X removed become Y, Z, and slot 3 is then cleared by the count step below.
            switch (category) {
                case eStationReturnCategory.transitStationName1:
                    if (_bindingEntity.IsVisibleTransitSt2) {
                        _bindingEntity.TransitStName1 = _bindingEntity.TransitStName2;
                        _structReservationPageBaseModel.transitStation1Code = _structReservationPageBaseModel.transitStation2Code;
                        _structReservationPageBaseModel.transitStation2Code = string.Empty;
                    }

                    if (_bindingEntity.IsVisibleTransitSt3) {
                        _bindingEntity.TransitStName2 = _bindingEntity.TransitStName3;
                        _structReservationPageBaseModel.transitStation2Code = _structReservationPageBaseModel.transitStation3Code;
                        _structReservationPageBaseModel.transitStation3Code = string.Empty;
                    }

                    break;
                case eStationReturnCategory.transitStationName2:
                    if (_bindingEntity.IsVisibleTransitSt3) {
                        _bindingEntity.TransitStName2 = _bindingEntity.TransitStName3;
                        _structReservationPageBaseModel.transitStation2Code = _structReservationPageBaseModel.transitStation3Code;
                        _structReservationPageBaseModel.transitStation3Code = string.Empty;
                    }
                    break;
                case eStationReturnCategory.transitStationName3:
                    break;
                default:
                    break;
            }

            // _addStationCount holds how many transit slots are shown; after it is decremented,
            // only the now-unused last slot is cleared and hidden. Reaching 0 hides slot 1 and the
            // left swap button, reaching 1 hides slot 2, and reaching 2 hides slot 3.
            _addStationCount--;
            if (_addStationCount == 0) {
                _bindingEntity.TransitStName1 = string.Empty;
                _structReservationPageBaseModel.transitStation1Code = string.Empty;
                _bindingEntity.TransitSt1Height = 0;
                _bindingEntity.TransitStation1UnderRow = 0;
                _bindingEntity.IsVisibleTransitSt1 = false;

                // In this branch row 4 ends at zero height and only the first add-transit button
                // is left visible.
                _bindingEntity.TransitSt4Height = _starHeight;
                _bindingEntity.TransitStation4UnderRow = _margin;
                _bindingEntity.IsVisibleAddTransitStationFirstBtn = true;

                _bindingEntity.TransitSt4Height = 0;
                _bindingEntity.TransitStation4UnderRow = 0;
                _bindingEntity.IsVisibleAddTransitStationBtn = false;

                _bindingEntity.IsVisibleLeftSwapButton = false;
            }

            if (_addStationCount == 1) {
                _bindingEntity.TransitStName2 = string.Empty;
                _structReservationPageBaseModel.transitStation2Code = string.Empty;
                _bindingEntity.TransitSt2Height = 0;
                _bindingEntity.TransitStation2UnderRow = 0;
                _bindingEntity.IsVisibleTransitSt2 = false;
            }

            // With two transit stations left there is room for a third again, so row 4 gets
            // _starHeight and _margin back and its add button shows.
            if (_addStationCount == 2) {

                _bindingEntity.TransitStName3 = string.Empty;
                _structReservationPageBaseModel.transitStation3Code = string.Empty;
                _bindingEntity.TransitSt3Height = 0;
                _bindingEntity.TransitStation3UnderRow = 0;
                _bindingEntity.IsVisibleTransitSt3 = false;

                _bindingEntity.TransitSt4Height = _starHeight;
                _bindingEntity.TransitStation4UnderRow = _margin;
                _bindingEntity.IsVisibleAddTransitStationBtn = true;

            }

        }

        /// <summary>
        /// 中継駅をすべて消す
        /// </summary>
        private void InitTrangitSt() {
            // Resets to the no-transit state: all three codes and names are cleared and each slot
            // is collapsed and hidden. Unlike CheckTrangitStName reaching 0, this shows row 4 with
            // IsVisibleAddTransitStationBtn and leaves IsVisibleAddTransitStationFirstBtn as it
            // was. BindingEntity is not reassigned here.
            _structReservationPageBaseModel.transitStation1Code = string.Empty;
            _structReservationPageBaseModel.transitStation2Code = string.Empty;
            _structReservationPageBaseModel.transitStation3Code = string.Empty;

            // 中継駅表示切り替え用カウントの初期化
            _addStationCount = 0;

            _bindingEntity.TransitStName1 = string.Empty;
            _bindingEntity.TransitSt1Height = 0;
            _bindingEntity.TransitStation1UnderRow = 0;
            _bindingEntity.IsVisibleTransitSt1 = false;
            _bindingEntity.IsVisibleLeftSwapButton = false;

            _bindingEntity.TransitStName2 = string.Empty;
            _bindingEntity.TransitSt2Height = 0;
            _bindingEntity.TransitStation2UnderRow = 0;
            _bindingEntity.IsVisibleTransitSt2 = false;

            _bindingEntity.TransitStName3 = string.Empty;
            _bindingEntity.TransitSt3Height = 0;
            _bindingEntity.TransitStation3UnderRow = 0;
            _bindingEntity.IsVisibleTransitSt3 = false;

            _bindingEntity.TransitSt4Height = _starHeight;
            _bindingEntity.TransitStation4UnderRow = _margin;
            _bindingEntity.IsVisibleAddTransitStationBtn = true;
        }
    }
}
