/*
 * Prepares and maintains the reservation search screen state held in _bindingEntity. InitScreen
 * puts every input, color, error flag and transit-station row back to its starting value, and
 * ResetErrorMessage clears error texts and background colors. Route pickers are filled from the
 * local Appekrosen table by CreateRouteItem (operation modes "2" and "4") or CreateSoukiRouteItem
 * (when IsSouki holds), and CheckRouteIndex then sets the train-type checkboxes from the chosen
 * route's RouteFree value. CheckSearchButtonEnable derives the search button state from the
 * operation mode and the filled-in fields, and several methods finish by assigning _bindingEntity
 * to BindingEntity so the screen shows the changes. EastJapanApplicationCooperation, only for an
 * app-launch start, maps stored departure and arrival parameters to station codes and writes
 * screen state.
 */
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS102;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using System;
using System.Linq;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Newtonsoft.Json;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using System.Collections.ObjectModel;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.Collections.Generic;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.Inputs;
using System.Linq.Expressions;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS102
{
    /// <summary>
    /// Reservationページのコントローラー
    /// </summary>
    public partial class ReservationPageViewModel : TopViewModelBase
    {
        /// <summary>
        /// 東日本エリアアプリケーションライン連携
        /// </summary>
        private void EastJapanApplicationCooperation()
        {
            // 起動区分：02（アプリ起動）
            if (localDataStore.GetDataStore<DtaScrStt>().StartKbn == ReservationPageViewModel.START_KBN_APP)
            {
                // The store can return null here, so the parameter list is only read after the
                // null checks below.
                DtaEastPr dtaEastPrData = localDataStore.GetDataStore<DtaEastPr>();

                // These start with null Code and Name and keep them when no matching parameter
                // exists. A parameter that names no known station gives empty strings instead, so
                // DataSetDtaPHCond gets one of three states: null (no parameter), empty (no match)
                // or a real code and name.
                StationResultData saveDepData = new StationResultData { Code = null, Name = null }; //保存用変数
                StationResultData saveArrData = new StationResultData { Code = null, Name = null }; //保存用変数

                // With no stored parameters, both stations stay null, but the screen-state values
                // below are still written.
                if (dtaEastPrData != null && dtaEastPrData.EastParms != null)
                {
                    // Only the first entry whose Name equals DTA_EASTPR_PARAMETER_JEKI1 is used;
                    // any later entry with the same name is ignored.
                    EastParm departureData = localDataStore.GetDataStore<DtaEastPr>().EastParms.FirstOrDefault(x => x.Name == DTA_EASTPR_PARAMETER_JEKI1);

                    // A parameter whose Value is null is treated like a missing one and leaves
                    // saveDepData with null fields.
                    if (departureData != null && departureData.Value != null)
                    {
                        // 列車経由線区出発駅
                        StationResultData saveData =
                           localDataBase.GetDataTable<Appekekimst>()
                                    .Where(x => x.Ekhryknm == departureData.Value)
                                    .Select(item => new StationResultData { Code = item.Ekcd, Name = item.Eknk })
                                    .FirstOrDefault();

                        // The lookup needs an exact match between Ekhryknm and the parameter value
                        // and takes the first row in table order; no match yields null.
                        if (saveData == null)
                        {
                            // Empty strings mark "parameter given but no station found", which is
                            // distinct from the null default.
                            saveData = new StationResultData();
                            saveData.Code = string.Empty;
                            saveData.Name = string.Empty;
                        }

                        saveDepData = saveData;
                    }

                    // The arrival station follows the same steps as the departure station, using
                    // the entry named DTA_EASTPR_PARAMETER_KEKI1.
                    EastParm arrivalData = localDataStore.GetDataStore<DtaEastPr>().EastParms.FirstOrDefault(x => x.Name == DTA_EASTPR_PARAMETER_KEKI1);

                    if (arrivalData != null && arrivalData.Value != null)
                    {
                        // 列車経由線区到着駅
                        StationResultData saveData =
                           localDataBase.GetDataTable<Appekekimst>()
                                    .Where(x => x.Ekhryknm == arrivalData.Value)
                                    .Select(item => new StationResultData { Code = item.Ekcd, Name = item.Eknk })
                                    .FirstOrDefault();

                        // As for departure, an unmatched arrival value becomes empty strings
                        // rather than null.
                        if (saveData == null)
                        {
                            saveData = new StationResultData();
                            saveData.Code = string.Empty;
                            saveData.Name = string.Empty;
                        }

                        saveArrData = saveData;
                    }
                }
                // These three values are written whether or not any station was found: one-way
                // travel, "DSAJS102" as the parent screen, and the pass sales business category.
                localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn = EnumProccessor.EnumToString(eRoundTripClassification.OneWay);
                localDataStore.GetDataStore<DtaScrStt>().TransitionParent = "DSAJS102";
                localDataStore.GetDataStore<DtaScrStt>().BusinessKbn = EnumProccessor.EnumToString(eBusinessCategory.PassSales);
                // ビジネス区分：1（定期売上）
                DataSetDtaPHCond(saveDepData, saveArrData);
                // Runs after the store updates and DataSetDtaPHCond, so it comes last in the
                // launch sequence.
                SetEastJapanDtcIfdata();
            }
        }

        /// <summary>
        /// 画面を初期化
        /// </summary>
        private void InitScreen()
        {
            // CheckSearchButtonEnable compares the button text with this exact string to decide
            // whether a station has been entered, so the two must stay identical.
            _bindingEntity.DepartureStationButtonText = "駅名を入力してください";
            _bindingEntity.DestinationStationButtonText = "駅名を入力してください";

            // An empty RideDateAndMode is what CheckSearchButtonEnable treats as no date chosen.
            _bindingEntity.RideDateAndMode = string.Empty;
            // The ride date starts as today and both times start at TimeSpan zero, that is
            // midnight.
            _bindingEntity.RideDateTimeAndMode = DateTime.Today;
            _bindingEntity.RideTime = default(TimeSpan);
            _bindingEntity.RideTimeReturn = default(TimeSpan);
            _bindingEntity.RideTimeText = string.Empty;
            _bindingEntity.RideTimeTextReturn = string.Empty;

            // -1 means nothing is selected in the adult and child pickers.
            _bindingEntity.AdultIndex = -1;
            _bindingEntity.ChildIndex = -1;
            // The item lists are set to null only when they hold items; an existing empty list is
            // left in place.
            if (_bindingEntity.AdultItem != null && _bindingEntity.AdultItem.Count > 0)
            {
                _bindingEntity.AdultItem = null;
            }
            if (_bindingEntity.ChildItem != null && _bindingEntity.ChildItem.Count > 0)
            {
                _bindingEntity.ChildItem = null;
            }

            _bindingEntity.DepartureStationButtonIsEnabled = true;
            _bindingEntity.DestinationStationButtonIsEnabled = true;

            // -1 marks "not chosen": CheckSearchButtonEnable requires all three indexes to differ
            // from -1, and CheckRouteIndex uses a route index of -1 to pick its default branch.
            _bindingEntity.RouteSelectedIndex = -1;
            _bindingEntity.DepartureStationSelectedIndex = -1;
            _bindingEntity.DestinationStationSelectedIndex = -1;

            // Route and station names start gray, and both station-name pickers start disabled.
            _bindingEntity.RouteSelectedNameColor = (Color)Application.Current.Resources["colorGray"];
            _bindingEntity.DepartureStationNameColor = (Color)Application.Current.Resources["colorGray"];
            _bindingEntity.DestinationStationNameColor = (Color)Application.Current.Resources["colorGray"];
            _bindingEntity.IsEnableDepartureStationNameItem = false;
            _bindingEntity.IsEnableDestinationStationNameItem = false;

            // The search options panel starts collapsed, with its toggle image set to match.
            _bindingEntity.IsVisibleSearchOption = false;
            _bindingEntity.SearchOptionImage = ImageSource.FromFile("search_options_v.png");
            _bindingEntity.IsVisibleUseShinkansen = true;
            _bindingEntity.IsVisibleUseHayabusaKomachi = true;
            _bindingEntity.IsEnableUseHayabusaKomachi = false;
            _bindingEntity.IsVisibleUseLimitedExpress = true;
            _bindingEntity.IsVisibleUseDirectTrain = true;

            // Besides texts, this clears _errorFlg and resets input background colors; the lines
            // below also set the same visibility flags and messages again.
            ResetErrorMessage();  // エラーメッセージTEXT初期化

            _bindingEntity.IsVisibleDepartureStationError = false;
            _bindingEntity.IsVisibleDestinationStationError = false;
            _bindingEntity.IsVisibleGoingStartDateError = false;
            _bindingEntity.IsVisibleReturnDateError = false;
            _bindingEntity.IsVisiblePeopleNumberError = false;
            _bindingEntity.IsVisibleRideDateMultipleError = false;
            _bindingEntity.IsVisibleRouteNameError = false;
            _bindingEntity.IsVisibleDepartureStationSelectRouteError = false;
            _bindingEntity.IsVisibleDestinationStationSelectRouteError = false;

            _bindingEntity.DepartureStationErrorMessage = string.Empty;
            _bindingEntity.DestinationStationErrorMessage = string.Empty;
            _bindingEntity.GoingStartDateErrorMessage = string.Empty;
            _bindingEntity.ReturnDateErrorMessage = string.Empty;
            _bindingEntity.PeopleNumberErrorMessage = string.Empty;
            _bindingEntity.RideDateMultipleErrorMessage = string.Empty;
            _bindingEntity.RouteNameErrorMessage = string.Empty;
            _bindingEntity.DepartureStationSelectRouteErrorMassage = string.Empty;
            _bindingEntity.DestinationStationSelectRouteErrorMassage = string.Empty;

            // After InitTrangitSt, only the first add-transit button is shown, and every transit
            // row is hidden with zero height and zero under-row value.
            InitTrangitSt();
            _bindingEntity.IsVisibleAddTransitStationFirstBtn = true;
            _bindingEntity.IsVisibleAddTransitStationBtn = false;
            _bindingEntity.IsVisibleLeftSwapButton = false;
            _bindingEntity.TransitStName1 = string.Empty;
            _bindingEntity.TransitSt1Height = 0;
            _bindingEntity.TransitStation1UnderRow = 0;
            _bindingEntity.TransitStName2 = string.Empty;
            _bindingEntity.TransitSt2Height = 0;
            _bindingEntity.TransitStation2UnderRow = 0;
            _bindingEntity.TransitStName3 = string.Empty;
            _bindingEntity.TransitSt3Height = 0;
            _bindingEntity.TransitStation3UnderRow = 0;
            _bindingEntity.TransitSt4Height = 0;
            _bindingEntity.TransitStation4UnderRow = 0;
            _bindingEntity.IsVisibleTransitSt1 = false;
            _bindingEntity.IsVisibleTransitSt2 = false;
            _bindingEntity.IsVisibleTransitSt3 = false;
            _bindingEntity.RideDateReturn = string.Empty;
            _bindingEntity.RideDateTimeReturn = DateTime.Today;
            // A new empty list drops any earlier multiple-day selection; together with the empty
            // RideDateMultiple this keeps the search button off in mode "2".
            _listDays = new List<DateTime>();
            _bindingEntity.RideDateMultiple = string.Empty;
            _bindingEntity.TotalPoint = string.Empty;

            // Assigning the edited entity back to BindingEntity is what brings the reset values to
            // the screen.
            BindingEntity = _bindingEntity;  // 画面情報に入力値を設定
        }

        /// <summary>
        /// 検索ボタン活性非活性チェック
        /// </summary>
        private void CheckSearchButtonEnable()
        {
            // 計算条件画面:Reservation

            switch (localDataStore.GetDataStore<DtaScrStt>().OperationMode)
            {
                // Mode "1": when IsSouki holds, a route, both station indexes and a date are all
                // required; otherwise the two station buttons must differ from the placeholder
                // text and a date must be set.
                case "1":

                    // 定期の場合
                    if (IsSouki())
                    {
                        if (!_bindingEntity.RouteSelectedIndex.Equals(-1) &&
                           !_bindingEntity.DepartureStationSelectedIndex.Equals(-1) &&
                           !_bindingEntity.DestinationStationSelectedIndex.Equals(-1) &&
                           !_bindingEntity.RideDateAndMode.Equals(string.Empty)
                           )
                        {
                            _isEnableSearchButtonFlg = true;
                        }
                        else
                        {
                            _isEnableSearchButtonFlg = false;
                        }
                    }
                    else
                    {
                        // 往復区分＝２（片道（復路））
                        if (_bindingEntity.RoundTripKbn == "2")
                        {
                            // For RoundTripKbn "2", a set date alone turns the flag on at this
                            // point.
                            if (!_bindingEntity.RideDateAndMode.Equals(string.Empty))
                            {
                                _isEnableSearchButtonFlg = true;
                            }
                        }

                        // 発駅および着駅の両方に入力があり、かつ日付及び選択された発着種別に値が入っている場合
                        if (!_bindingEntity.DepartureStationButtonText.Equals(("駅名を入力してください")) &&
                            !_bindingEntity.DestinationStationButtonText.Equals(("駅名を入力してください")) &&
                            !_bindingEntity.RideDateAndMode.Equals(string.Empty))
                        {
                            // Example: departure and destination chosen, so neither button shows
                            // the placeholder, and RideDateAndMode filled in gives true; clearing
                            // the date gives false.
                            _isEnableSearchButtonFlg = true;
                        }
                        else
                        {
                            _isEnableSearchButtonFlg = false;
                        }

                    }
                    break;
                // Mode "2" uses the same index checks as mode "4" but needs RideDateMultiple
                // filled instead of RideDateAndMode. Example: route 0, departure 3, destination 5
                // with no days chosen gives false.
                case "2":
                    // 自由席の場合
                    if (!_bindingEntity.RouteSelectedIndex.Equals(-1) &&
                           !_bindingEntity.DepartureStationSelectedIndex.Equals(-1) &&
                           !_bindingEntity.DestinationStationSelectedIndex.Equals(-1) &&
                           !_bindingEntity.RideDateMultiple.Equals(string.Empty))
                    {
                        _isEnableSearchButtonFlg = true;
                    }
                    else
                    {
                        _isEnableSearchButtonFlg = false;
                    }

                    break;

                // Mode "4" requires a route, both station indexes and a single ride date.
                case "4":
                    // グリーン予約自由席の場合
                    if (!_bindingEntity.RouteSelectedIndex.Equals(-1) &&
                           !_bindingEntity.DepartureStationSelectedIndex.Equals(-1) &&
                           !_bindingEntity.DestinationStationSelectedIndex.Equals(-1) &&
                           !_bindingEntity.RideDateAndMode.Equals(string.Empty))
                    {
                        _isEnableSearchButtonFlg = true;
                    }
                    else
                    {
                        _isEnableSearchButtonFlg = false;
                    }

                    break;

                // Any other mode leaves _isEnableSearchButtonFlg at its previous value, so the
                // button keeps its last state.
                default:
                    break;
            }

            // 検索ボタンの活性・非活性状態更新
            _bindingEntity.IsEnableSearchButton = _isEnableSearchButtonFlg;
            // The flag is copied to the entity before reassigning it, so the button follows the
            // value computed above.
            BindingEntity = _bindingEntity;  // 画面情報に入力値を設定

        }


        /// <summary>
        /// 障がい者割引の有無による障がい者ボタンの表示可否を判断する
        /// </summary>
        private void CheckShogaishaButtonVisible()
        {


            // Only mode "1" updates this button; in other modes IsVisibleShogaishaBtn keeps
            // whatever value it already had.
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "1")
            {
                // 障がい者ボタンの表示可否判定
                DtuShogaiSha dtuShogaiSha = localDataStore.GetDataStore<DtuShogaiSha>();

                // A missing DtuShogaiSha entry hides the button; otherwise IsShogaisha decides
                // directly.
                if (dtuShogaiSha == null)
                {
                    _bindingEntity.IsVisibleShogaishaBtn = false;
                }
                else
                {
                    _bindingEntity.IsVisibleShogaishaBtn = dtuShogaiSha.IsShogaisha;
                }

                // Reassigned only inside mode "1", because only that branch changes the entity.
                BindingEntity = _bindingEntity; // 画面情報に入力値を設定
            }
        }

        /// <summary>
        /// エラーメッセージTEXT初期化
        /// </summary>
        private void ResetErrorMessage()
        {
            // Clearing the flag here lets a new validation pass begin without an earlier error
            // outcome.
            _errorFlg = false;  // エラーフラグ初期化

            // 発駅入力入力画面
            _bindingEntity.IsVisibleDepartureStationError = false;    // 発駅入力エラーメッセージ 非表示
            _bindingEntity.DepartureStationErrorMessage = string.Empty;
            // Each input area pairs a hidden error label and an empty message with a colorWhite
            // background from the application resources.
            _bindingEntity.DepartureStationButtonBGColor = (Color)Application.Current.Resources["colorWhite"];

            // 着駅入力ボタン
            _bindingEntity.IsVisibleDestinationStationError = false;  // 着駅入力エラーメッセージ 非表示
            _bindingEntity.DestinationStationErrorMessage = string.Empty;
            _bindingEntity.DestinationStationButtonBGColor = (Color)Application.Current.Resources["colorWhite"];

            // 出発日・時刻指定
            _bindingEntity.IsVisibleGoingStartDateError = false;    // 往路出発日エラーメッセージ 非表示
            _bindingEntity.GoingStartDateErrorMessage = string.Empty;
            _bindingEntity.RideDateBGColor = (Color)Application.Current.Resources["colorWhite"];

            // 復路出発日・時刻指定
            _bindingEntity.IsVisibleReturnDateError = false;    // 復路出発日エラーメッセージ 非表示
            _bindingEntity.ReturnDateErrorMessage = string.Empty;
            _bindingEntity.RideDateReturnBGColor = (Color)Application.Current.Resources["colorWhite"];

            // 人数
            _bindingEntity.IsVisiblePeopleNumberError = false;  // 人数エラーメッセージ 非表示
            _bindingEntity.PeopleNumberErrorMessage = string.Empty;
            _bindingEntity.AdultLabelBGColor = (Color)Application.Current.Resources["colorWhite"];
            _bindingEntity.ChildLabelBGColor = (Color)Application.Current.Resources["colorWhite"];

            // 利用区間
            _bindingEntity.IsVisibleRouteNameError = false;    // 利用区間　選択エラーメッセージ 非表示
            _bindingEntity.RouteNameErrorMessage = string.Empty;
            // The route, departure and arrival pickers get the same treatment as the buttons
            // above.
            _bindingEntity.RouteNameSelectedIndexBGColor = (Color)Application.Current.Resources["colorWhite"];

            // 発駅名
            _bindingEntity.IsVisibleDepartureStationSelectRouteError = false;    // 発駅名　選択エラーメッセージ 非表示
            _bindingEntity.DepartureStationSelectRouteErrorMassage = string.Empty;
            _bindingEntity.DepartureStationIndexBGColor = (Color)Application.Current.Resources["colorWhite"];

            // 着駅名
            _bindingEntity.IsVisibleDestinationStationSelectRouteError = false;    // 着駅名　選択エラーメッセージ 非表示
            _bindingEntity.DestinationStationSelectRouteErrorMassage = string.Empty;
            _bindingEntity.ArriveStationIndexBGColor = (Color)Application.Current.Resources["colorWhite"];

            // 複数日選択
            _bindingEntity.IsVisibleRideDateMultipleError = false;    // 日付エラーメッセージ 非表示
            _bindingEntity.RideDateMultipleErrorMessage = string.Empty;
            _bindingEntity.RideDateMultipleBGColor = (Color)Application.Current.Resources["colorWhite"];

            // Reassigning makes the cleared labels, messages and colors show at once, including
            // when InitScreen calls this.
            BindingEntity = _bindingEntity;
        }

        /// <summary>
        /// RouteIndexに対して各ボタンの初期表示設定値を変更する
        /// </summary>
        private void CheckRouteIndex()
        {
            // Three cases set the train-type options. No route selected: all options hidden, with
            // Shinkansen, Hayabusa/Komachi, limited express and local checked and direct train
            // unchecked. RouteFree equal to Usable shows Hayabusa/Komachi and direct train and
            // unchecks limited express. RouteFree equal to NotUsable unchecks Shinkansen and
            // Hayabusa/Komachi and shows direct train. A RouteFree matching neither value leaves
            // all options unchanged. RouteSelectedIndex must lie within RouteItem when it is not
            // -1.
            if (_bindingEntity.RouteSelectedIndex == -1)
            {
                _bindingEntity.IsUseShinkansenChecked = true;
                _bindingEntity.IsVisibleUseShinkansen = false;
                _bindingEntity.IsUseHayabusaKomachiChecked = true;
                _bindingEntity.IsVisibleUseHayabusaKomachi = false;
                _bindingEntity.IsUseLimitedExpressChecked = true;
                _bindingEntity.IsVisibleUseLimitedExpress = false;
                _bindingEntity.IsFutsuKaisokuInVisibleChecked = true;
                _bindingEntity.IsVisibleFutsuKaisokuInVisible = false;
                _bindingEntity.IsUseDirectTrainChecked = false;
                _bindingEntity.IsVisibleUseDirectTrain = false;
            }
            else if (_bindingEntity.RouteItem[_bindingEntity.RouteSelectedIndex].RouteFree == EnumProccessor.EnumToString(eFreeTicket.Usable))
            {
                _bindingEntity.IsUseShinkansenChecked = true;
                _bindingEntity.IsVisibleUseShinkansen = false;
                _bindingEntity.IsUseHayabusaKomachiChecked = true;
                _bindingEntity.IsVisibleUseHayabusaKomachi = true;
                _bindingEntity.IsUseLimitedExpressChecked = false;
                _bindingEntity.IsVisibleUseLimitedExpress = false;
                _bindingEntity.IsFutsuKaisokuInVisibleChecked = true;
                _bindingEntity.IsVisibleFutsuKaisokuInVisible = false;
                _bindingEntity.IsUseDirectTrainChecked = false;
                _bindingEntity.IsVisibleUseDirectTrain = true;
            }
            else if (_bindingEntity.RouteItem[_bindingEntity.RouteSelectedIndex].RouteFree == EnumProccessor.EnumToString(eFreeTicket.NotUsable))
            {
                _bindingEntity.IsUseShinkansenChecked = false;
                _bindingEntity.IsVisibleUseShinkansen = false;
                _bindingEntity.IsUseHayabusaKomachiChecked = false;
                _bindingEntity.IsVisibleUseHayabusaKomachi = false;
                _bindingEntity.IsUseLimitedExpressChecked = true;
                _bindingEntity.IsVisibleUseLimitedExpress = false;
                _bindingEntity.IsFutsuKaisokuInVisibleChecked = true;
                _bindingEntity.IsVisibleFutsuKaisokuInVisible = false;
                _bindingEntity.IsUseDirectTrainChecked = false;
                _bindingEntity.IsVisibleUseDirectTrain = true;
            }

        }


        /// <summary>
        /// 経路情報作成
        /// </summary>
        /// <param name="OperationMode">運用モード</param>
        private void CreateRouteItem(string OperationMode)
        {
            // Only modes "2" and "4" rebuild the list; any other mode leaves RouteItem and
            // StationNameItem as they are.
            if (OperationMode == "2" || OperationMode == "4") // 自由席、グリーン自由席
            {

                // When a route list already exists, it and the station-name list are replaced with
                // empty collections, so station choices tied to an earlier route do not stay
                // offered. A null RouteItem skips this, and StationNameItem is then not touched.
                if (this.BindingEntity.RouteItem != null)
                {
                    this.BindingEntity.RouteItem = null;    // 利用区間を全て削除
                    this.BindingEntity.RouteItem = new ObservableCollection<RouteNameInfo>();
                    this.BindingEntity.RouteItem.Clear();

                    this.BindingEntity.StationNameItem = null; // 発着駅を全て削除
                    this.BindingEntity.StationNameItem = new ObservableCollection<StationNameInfo>();
                    this.BindingEntity.StationNameItem.Clear();
                }

                List<RouteNameInfo> source = new List<RouteNameInfo>();

                // Mode "2" keeps routes that are MobileOnly, have Kairsnflg NotSet and Zaiflg
                // InsideTheArea, with RouteFree left empty. Mode "4" keeps MobileAndTicket or
                // MachineMadeTicket routes with Kairsnflg NotSet and copies Riyoukanoukubun into
                // RouteFree, which CheckRouteIndex later compares against the eFreeTicket values.
                if (OperationMode == "2") // 自由席
                {
                    // モバイル利用可能区画に対して経路情報を作成する。
                    source = localDataBase.GetDataTable<Appekrosen>()
                            .Where(item => item.Riyoukanoukubun == EnumProccessor.EnumToString(eRiyoukanoukubun.MobileOnly) &&
                            item.Kairsnflg == EnumProccessor.EnumToString(eKairsnflg.NotSet) &&
                            item.Zaiflg == EnumProccessor.EnumToString(eZaiflg.InsideTheArea))  // モバイルのみかつ回送中フラグが未設定かつ在来線フラグが在内
                            .OrderBy(item => item.Hyojijun)  // 表示順で昇順
                            .Select(item => new RouteNameInfo
                            {
                                RouteCode = item.Rtcd,
                                RouteName = item.Rtnm,
                                RouteFree = string.Empty
                            }).ToList();
                }
                else
                {
                    // モバイル利用可能区画に対して経路情報を作成する。
                    source = localDataBase.GetDataTable<Appekrosen>()
                            .Where(item => (item.Riyoukanoukubun == EnumProccessor.EnumToString(eRiyoukanoukubun.MobileAndTicket) || item.Riyoukanoukubun == EnumProccessor.EnumToString(eRiyoukanoukubun.MachineMadeTicket)) && item.Kairsnflg == EnumProccessor.EnumToString(eKairsnflg.NotSet))  // モバイル＋窓口かつ回送中フラグが未設定
                            .OrderBy(item => item.Hyojijun)  // 表示順で昇順
                            .Select(item => new RouteNameInfo
                            {
                                RouteCode = item.Rtcd,
                                RouteName = item.Rtnm,
                                RouteFree = item.Riyoukanoukubun
                            }).ToList();
                }

                // Rows come ordered by Hyojijun ascending, and the new collection replaces
                // whatever list the binding held.
                BindingEntity.RouteItem = new ObservableCollection<RouteNameInfo>(source);
            }
        }

        /// <summary>
        /// 経路情報作成
        /// </summary>
        private void CreateSoukiRouteItem()
        {

            // Does nothing unless IsSouki holds, leaving the current lists in place.
            if (IsSouki())
            {

                // As in CreateRouteItem, existing route and station lists are swapped for empty
                // ones only when a route list already exists.
                if (this.BindingEntity.RouteItem != null)
                {
                    this.BindingEntity.RouteItem = null;    // 利用区間を全て削除

                    this.BindingEntity.RouteItem = new ObservableCollection<RouteNameInfo>();   // 利用区間　選択プルダウンを新規作成
                    this.BindingEntity.RouteItem.Clear();

                    this.BindingEntity.StationNameItem = null; // 発着駅を全て削除
                    this.BindingEntity.StationNameItem = new ObservableCollection<StationNameInfo>();
                    this.BindingEntity.StationNameItem.Clear();
                }

                // Only rows whose Riyoukanoukubun equals Souki are kept, with no Kairsnflg filter.
                // Each item carries Traingroupno as TrainGroupName, and RouteFree is empty, so
                // CheckRouteIndex's Usable and NotUsable branches apply only if one of those
                // values is also the empty string.
                List<RouteNameInfo> source = new List<RouteNameInfo>();

                // モバイル利用可能区画に対して経路情報を作成する。
                source = localDataBase.GetDataTable<Appekrosen>()
                        .Where(item => (item.Riyoukanoukubun == EnumProccessor.EnumToString(eRiyoukanoukubun.Souki))) // 区間名
                        .OrderBy(item => item.Hyojijun)  // 表示順で昇順
                        .Select(item => new RouteNameInfo
                        {
                            RouteCode = item.Rtcd,
                            RouteName = item.Rtnm,
                            RouteFree = string.Empty,
                            TrainGroupName = item.Traingroupno
                        }).ToList();

                // The Hyojijun-ordered Souki routes become the picker's items and replace the
                // previous collection.
                BindingEntity.RouteItem = new ObservableCollection<RouteNameInfo>(source);

            }

        }


    }


}
