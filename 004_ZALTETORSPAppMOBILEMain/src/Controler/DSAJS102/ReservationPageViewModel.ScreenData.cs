/*
 * Builds the reservation entry screen each time it is shown, and the screen the user came from
 * (read from the screen-state store) decides how. Returns from some screens only patch one group
 * of fields: a station slot, a ride date, or a list of dates. Other screens rebuild the screen
 * through InitScreen, InitEntityProccess and SetAdultChildNumber, then fill it by operation mode
 * from a favorite, the DtaPHCond store, saved start data or the last search conditions. Station
 * codes go into the struct model and visible labels into the working _bindingEntity, which is
 * assigned to BindingEntity once at the end. When the mode read at the start was "3", the shared
 * screen state is reset to mode "1" afterwards, so the next visit takes the ordinary path.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.AppLocalData;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Views;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using Microsoft.Maui.Controls;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS102;

/// <summary>
/// [DSAJS102]乗車駅入力 ViewModel
/// </summary>
public partial class ReservationPageViewModel : TopViewModelBase
{
    #region public関数

    /// <summary>
    /// [DSAJS102]乗車駅入力 画面データセット
    /// </summary>
    private void SetScreenData()
    {
        // ※ローカルデータストア.画面状態.遷移元画面（画面遷移判定用に一時保存）
        var dtaScrSttLocal = localDataStore.GetDataStore<DtaScrStt>();
        // Keeps the id of the screen that led here in a field, so the value stays available after
        // this method returns; the switch below branches on the same value.
        _oldTransitionParent = dtaScrSttLocal.TransitionParent;

        // 検索条件_ラスト検索条件モードのリスト取得
        var listLastSearchCondition = GetModeLastsearchcondList();
        // The time picker's minute step comes from the IntervalDspMinutes app setting, converted
        // with ToInt. It is set on every visit, including the branches that leave the rest of the
        // screen untouched.
        _bindingEntity.TimePickerMinInterval = _appSettingData.GetAppSettingData("IntervalDspMinutes").ToInt();
        // The initial ride time is computed once, before branching, and reused for both the
        // outward and the return time where a branch needs them, so the two legs start from the
        // same hour, minute and second.
        var initRideTime = GetInitRideTime();
        var transitionParent = dtaScrSttLocal.TransitionParent;
        // Some screen ids only patch what is already in the entity. Every id not listed, plus the
        // four listed beside default, goes through the full rebuild path.
        switch (transitionParent)
        {
            case "DSAJS203":
            case "DSAJS106":
                // Returning from DSAJS203 or DSAJS106 changes nothing further, so the entity keeps
                // whatever values it already held; only the picker interval set above is
                // refreshed.
                break;
            case "DSAJS103":  // [DSAJS103]経由線一覧から戻った場合
                // The station picked on that screen is applied only when both its code and its
                // name differ from the empty string; otherwise the current stations stay as they
                // were.
                if (dtaScrSttLocal.StationCode == string.Empty || dtaScrSttLocal.StationName == string.Empty)
                {
                    break;
                }

                // The return category decides which of the five station slots the picked station
                // fills. It is read through a fresh GetDataStore call rather than from
                // dtaScrSttLocal, and a category matching no case leaves every slot unchanged.
                eStationReturnCategory eReturnCategory = EnumProccessor.GetEnumType<eStationReturnCategory>(localDataStore.GetDataStore<DtaScrStt>().StationReturnCategory);
                switch (eReturnCategory)
                {
                    case eStationReturnCategory.Departure:
                        // Each case writes the code into the struct model and the name into the
                        // binding entity's label, so both halves of a slot are updated together
                        // and stay in step.
                        _structReservationPageBaseModel.departureStationCode = dtaScrSttLocal.StationCode;
                        _bindingEntity.DepartureStationButtonText = dtaScrSttLocal.StationName;
                        break;
                    case eStationReturnCategory.Arrived:
                        _structReservationPageBaseModel.destinationStationCode = dtaScrSttLocal.StationCode;
                        _bindingEntity.DestinationStationButtonText = dtaScrSttLocal.StationName;
                        break;
                    // Transit stations 1 to 3 follow the same pattern, pairing transitStationNCode
                    // with TransitStNameN.
                    case eStationReturnCategory.TransitionStation1:
                        _structReservationPageBaseModel.transitStation1Code = dtaScrSttLocal.StationCode;
                        _bindingEntity.TransitStName1 = dtaScrSttLocal.StationName;
                        break;
                    case eStationReturnCategory.TransitionStation2:
                        _structReservationPageBaseModel.transitStation2Code = dtaScrSttLocal.StationCode;
                        _bindingEntity.TransitStName2 = dtaScrSttLocal.StationName;
                        break;
                    case eStationReturnCategory.TransitionStation3:
                        _structReservationPageBaseModel.transitStation3Code = dtaScrSttLocal.StationCode;
                        _bindingEntity.TransitStName3 = dtaScrSttLocal.StationName;
                        break;
                }

                break;
            case "DSAJS104":  // [DSAJS104]利用日選択画面から戻った場合
                // Nothing changes when the store is null or no date was chosen. SelectRideDate
                // holds one yyyyMMdd date, or in the multiple case several such dates joined by
                // commas.
                if (dtaScrSttLocal == null || string.IsNullOrEmpty(dtaScrSttLocal.SelectRideDate))
                {
                    break;
                }

                // CalenderSelect names the date the picker was opened for and is compared with
                // each enum value's string form; a value matching none of the three cases leaves
                // the dates unchanged.
                if (dtaScrSttLocal.CalenderSelect == eCalendarSelection.Departure.EnumToString())
                {
                    // 乗車日
                    _bindingEntity.RideDateTimeAndMode = DateTime.ParseExact(dtaScrSttLocal.SelectRideDate, "yyyyMMdd", null);
                    // The parsed date is stored as a DateTime and also turned into display text by
                    // GetRideDateString, so both stay consistent. ParseExact throws a
                    // FormatException if the text does not match yyyyMMdd.
                    _bindingEntity.RideDateAndMode = GetRideDateString(_bindingEntity.RideDateTimeAndMode);
                }
                else if (dtaScrSttLocal.CalenderSelect == eCalendarSelection.Return.EnumToString())
                {
                    // 帰りの乗車日
                    _bindingEntity.RideDateTimeReturn = DateTime.ParseExact(dtaScrSttLocal.SelectRideDate, "yyyyMMdd", null);
                    // Same handling as the outward date, applied to the return leg's DateTime and
                    // its label.
                    _bindingEntity.RideDateReturn = GetRideDateString(_bindingEntity.RideDateTimeReturn);
                }
                else if (dtaScrSttLocal.CalenderSelect == eCalendarSelection.Multiple.EnumToString())
                {
                    // 複数回利用
                    var selectedDates = dtaScrSttLocal.SelectRideDate.Split(',');
                    // sentaku collects the display text for all chosen dates.
                    var sentaku = string.Empty;
                    // _listDays is replaced rather than appended to, so dates from an earlier
                    // visit do not survive. Each comma-separated part is parsed in the order
                    // given.
                    _listDays = new List<DateTime>();

                    foreach (var date in selectedDates)
                    {
                        _listDays.Add(DateTime.ParseExact(date, "yyyyMMdd", null));
                    }

                    // Joins the formatted dates three per line: after every third date a line
                    // break is added, after any other date a comma, and nothing after the last.
                    // For five dates A to E the result is "A,B,C", a line break, then "D,E"; for
                    // exactly three it is "A,B,C" with no trailing break.
                    for (int i = 0; i < _listDays.Count; i++)
                    {
                        sentaku += GetRideDateMultiString(_listDays[i]);
                        // (i + 1) is the 1-based position, so positions 3, 6 and 9 end a line.
                        if (((i + 1) % 3) == 0)
                        {
                            // The last-element checks in both branches keep a separator from
                            // following the final date.
                            if (i != _listDays.Count - 1)
                            {
                                sentaku += "\n";
                            }
                        }
                        else
                        {
                            if (i != _listDays.Count - 1)
                            {
                                sentaku += ",";
                            }
                        }
                    }

                    // Only the joined text is bound to the screen; the parsed dates stay in
                    // _listDays.
                    _bindingEntity.RideDateMultiple = sentaku;
                }
                break;
            case "DSAJS105":
            case "DSAJS107":
            case "DSAJS167":
            case "DSAJS109":
                // These screens fill the entity only when the operation mode is "3"; in any other
                // mode this case leaves the entity as it was. The reset after the switch sets the
                // mode back to "1", so a later call takes this branch only if something sets "3"
                // again.
                if (dtaScrSttLocal.OperationMode == "3")
                {
                    // 遷移元画面（お気に入り詳細）で保持した値を画面にセットする
                    InitScreen();
                    // InitEntityProccess empties the struct model's station codes before the
                    // favorite's codes are written, so codes from an earlier route do not remain.
                    this.InitEntityProccess();

                    // 担当者明細大人／小児設定
                    this.SetAdultChildNumber();

                    // ※ローカルデータストア.DTU_SDFVRTから該当データを特定する
                    var favoriteData = localDataStore.GetDataStore<DtuSdfvrt>().FavoriteDatas.FirstOrDefault(x => x.Id == localDataStore.GetDataStore<DtaScrStt>().FavoritNo);

                    // 片道／往復区分
                    _bindingEntity.RoundTripKbn = "1";
                    // 出発駅ボタン
                    _bindingEntity.DepartureStationButtonText = favoriteData.JEkiMei;
                    // The favorite is found with FirstOrDefault by matching its Id to FavoritNo in
                    // the screen state. Its departure and arrival names and codes go into the same
                    // paired fields the station picker uses, and the trip is set to one-way ("1").
                    _structReservationPageBaseModel.departureStationCode = favoriteData.JEkiCd;
                    // 到着駅ボタン
                    _bindingEntity.DestinationStationButtonText = favoriteData.KEkiMei;
                    _structReservationPageBaseModel.destinationStationCode = favoriteData.KEkiCd;
                    //・ボタン
                    _bindingEntity.RideDateTimeAndMode = DateTime.ParseExact(dtaScrSttLocal.SelectRideDate, "yyyyMMdd", null);
                    // The outward date comes from SelectRideDate in yyyyMMdd form, not from the
                    // favorite record.
                    _bindingEntity.RideDateAndMode = GetRideDateString(_bindingEntity.RideDateTimeAndMode);
                    // 出発時刻 状態
                    // 出発時刻指定 (InitEntityProccessの実行が必要)
                    var favoriteRideTime = GetInitDtuSdfvrtRideTime();
                    // Only the hour, minute and second of the favorite's ride time are used to
                    // build the TimeSpan.
                    _bindingEntity.RideTime = new TimeSpan(favoriteRideTime.Hour, favoriteRideTime.Minute, favoriteRideTime.Second);
                    // The literal suffixes are quoted because TimeSpan custom formats need
                    // non-specifier characters escaped; a time of 9 hours 5 minutes shows as
                    // "09時05分", and seconds are not shown.
                    _bindingEntity.RideTimeText = _bindingEntity.RideTime.ToString(@"hh'時'mm'分'");
                    // isDeparture出発指定
                    _bindingEntity.IsSearchDepartureTime = true;
                    // 大人数／小人数
                    _bindingEntity.AdultIndex = favoriteData.Adults.Value;
                    // Adults and Childs are read through Value and used directly as picker
                    // indexes, with no offset, unlike mode "2" below, which subtracts one from the
                    // adult count.
                    _bindingEntity.ChildIndex = favoriteData.Childs.Value;
                    // The search option panel starts closed.
                    _structReservationPageBaseModel.searchOptionOpen = SearchOptionVisibleInvisible.Invisible;
                    // ※帰りの情報
                    //・ボタン
                    _bindingEntity.RideDateReturn = _rideDateString;
                    // The return leg does not come from the favorite: it gets the business date
                    // with its preformatted text _rideDateString, plus the shared initial ride
                    // time.
                    _bindingEntity.RideDateTimeReturn = GetbusinessDate();
                    // 出発時刻 (InitEntityProccessの実行が必要)
                    _bindingEntity.RideTimeReturn = new TimeSpan(initRideTime.Hour, initRideTime.Minute, initRideTime.Second);
                    _bindingEntity.RideTimeTextReturn = _bindingEntity.RideTimeReturn.ToString(@"hh'時'mm'分'");
                    // isDeparture帰り 出発指定
                    _bindingEntity.IsSearchDepartureTimeReturn = true;
                    // 経由駅
                    _bindingEntity.TransitStName1 = string.Empty;
                    // Both halves of all three transit slots are cleared, the visible names and
                    // the struct codes.
                    _bindingEntity.TransitStName2 = string.Empty;
                    _bindingEntity.TransitStName3 = string.Empty;
                    _structReservationPageBaseModel.transitStation1Code = string.Empty;
                    _structReservationPageBaseModel.transitStation2Code = string.Empty;
                    _structReservationPageBaseModel.transitStation3Code = string.Empty;
                    // メリット１・新幹線：新幹線・N700S【N700A】に乗る許可
                    _bindingEntity.IsUseShinkansenChecked = true;
                    // The train-type options start with shinkansen, Hayabusa/Komachi and limited
                    // express checked, local/rapid and direct-train unchecked, and all five shown.
                    // The app-start and saved-start paths of mode "1" use the same set.
                    _bindingEntity.IsVisibleUseShinkansen = true;
                    // メリット１・はやぶさ：はやぶさ、こまちに乗る許可
                    _bindingEntity.IsUseHayabusaKomachiChecked = true;
                    _bindingEntity.IsVisibleUseHayabusaKomachi = true;
                    // メリット１・【特急】：特急に乗る許可
                    _bindingEntity.IsUseLimitedExpressChecked = true;
                    _bindingEntity.IsVisibleUseLimitedExpress = true;
                    // メリット１・【普通快速】：普通列車、快速列車を利用する許可
                    _bindingEntity.IsFutsuKaisokuInVisibleChecked = false;
                    _bindingEntity.IsVisibleFutsuKaisokuInVisible = true;
                    // メリット１・直通列車
                    _bindingEntity.IsUseDirectTrainChecked = false;
                    _bindingEntity.IsVisibleUseDirectTrain = true;
                }
                break;
            // DSAJS114 does not call InitScreen or InitEntityProccess, so the struct model's
            // station codes carry over. It refreshes the passenger counts, builds the Souki route
            // items, and then builds the Souki screen from the shared initial ride time.
            case "DSAJS114":
                // 担当者明細大人／小児設定
                this.SetAdultChildNumber();
                CreateSoukiRouteItem();
                CreateSoukiScreen(initRideTime);
                break;
            // DSAJS113 runs the full reset first, then builds the Souki route items and finishes
            // with SetContinueApplyScreen instead of CreateSoukiScreen.
            case "DSAJS113":
                InitScreen();
                this.InitEntityProccess();

                // 担当者明細大人／小児設定
                this.SetAdultChildNumber();
                CreateSoukiRouteItem();
                SetContinueApplyScreen();
                break;
            case "DSAJS005":
            case "DSAJS112":
            case "DSAJS172":
            case "DSAJS111":
            // The listed ids and any unknown id share one path: reset the screen and struct model,
            // set passenger counts, then fill by operation mode. A mode other than "1", "2" or
            // "4", including "3", leaves only the reset state.
            default:
                InitScreen();
                this.InitEntityProccess();

                // 担当者明細大人／小児設定
                this.SetAdultChildNumber();

                switch (dtaScrSttLocal.OperationMode)
                {
                    case "1":
                        // In mode "1" the Souki check is tested before the app-start and
                        // saved-start checks. Its route items are built before the screen, and
                        // SetSoukiStartdate then carries over the selected date.
                        if (IsSouki())
                        {
                            CreateSoukiRouteItem();
                            CreateSoukiScreen(initRideTime);

                            // 選択日の情報を引き継ぐ
                            SetSoukiStartdate();
                        }
                        else if (dtaScrSttLocal.StartKbn == START_KBN_APP)
                        {
                            // When StartKbn equals START_KBN_APP, EastJapanApplicationCooperation
                            // runs before the DtaPHCond store is read, so that store is read only
                            // after the call.
                            EastJapanApplicationCooperation();

                            // ローカルデータ取得
                            DtaPHCond dtaphcond = localDataStore.GetDataStore<DtaPHCond>();

                            // 片道／往復区分
                            _bindingEntity.RoundTripKbn = "1";
                            // 出発駅ボタン
                            _bindingEntity.DepartureStationButtonText = dtaphcond.JEkiMei;
                            // Departure and arrival names and codes are copied into the paired
                            // label and struct fields, as in the favorite branch.
                            _structReservationPageBaseModel.departureStationCode = dtaphcond.JEkiCd;
                            // 到着駅ボタン
                            _bindingEntity.DestinationStationButtonText = dtaphcond.KEkiMei;
                            _structReservationPageBaseModel.destinationStationCode = dtaphcond.KEkiCd;
                            //・ボタン
                            _bindingEntity.RideDateTimeAndMode = DateTime.ParseExact(dtaphcond.JousyaTimeOfUse, "yyyyMMddHHmmss", null);
                            // The full yyyyMMddHHmmss value becomes RideDateTimeAndMode and feeds
                            // the date label. RideTime below comes from the shared initial ride
                            // time, not from this value's time part.
                            _bindingEntity.RideDateAndMode = GetRideDateString(_bindingEntity.RideDateTimeAndMode);

                            // 出発時刻 状態
                            // 出発時刻指定
                            _bindingEntity.RideTime = new TimeSpan(initRideTime.Hour, initRideTime.Minute, initRideTime.Second);
                            _bindingEntity.RideTimeText = _bindingEntity.RideTime.ToString(@"hh'時'mm'分'");
                            // isDeparture出発指定
                            _bindingEntity.IsSearchDepartureTime = true;

                            // 大人数／小人数
                            _bindingEntity.AdultIndex = dtaphcond.Adult.Toint();
                            // Adult and Child are converted with Toint and used directly as picker
                            // indexes.
                            _bindingEntity.ChildIndex = dtaphcond.Child.Toint();

                            // The search option panel starts closed.
                            _structReservationPageBaseModel.searchOptionOpen = SearchOptionVisibleInvisible.Invisible;
                            // ※帰りの情報
                            //・ボタン
                            _bindingEntity.RideDateReturn = _rideDateString;
                            // The return leg gets the same business-date and initial-time defaults
                            // as in the favorite branch.
                            _bindingEntity.RideDateTimeReturn = GetbusinessDate();
                            // 出発時刻 (InitEntityProccessの実行が必要)
                            _bindingEntity.RideTimeReturn = new TimeSpan(initRideTime.Hour, initRideTime.Minute, initRideTime.Second);
                            _bindingEntity.RideTimeTextReturn = _bindingEntity.RideTimeReturn.ToString(@"hh'時'mm'分'");
                            // isDeparture帰り 出発指定
                            _bindingEntity.IsSearchDepartureTimeReturn = true;
                            // 経由駅
                            _bindingEntity.TransitStName1 = string.Empty;
                            _bindingEntity.TransitStName2 = string.Empty;
                            _bindingEntity.TransitStName3 = string.Empty;
                            _structReservationPageBaseModel.transitStation1Code = string.Empty;
                            _structReservationPageBaseModel.transitStation2Code = string.Empty;
                            _structReservationPageBaseModel.transitStation3Code = string.Empty;
                            // メリット１・新幹線：新幹線・N700S【N700A】に乗る許可
                            _bindingEntity.IsUseShinkansenChecked = true;
                            _bindingEntity.IsVisibleUseShinkansen = true;
                            // メリット１・はやぶさ：はやぶさ、こまちに乗る許可
                            _bindingEntity.IsUseHayabusaKomachiChecked = true;
                            _bindingEntity.IsVisibleUseHayabusaKomachi = true;
                            // メリット１・【特急】：特急に乗る許可
                            _bindingEntity.IsUseLimitedExpressChecked = true;
                            _bindingEntity.IsVisibleUseLimitedExpress = true;
                            // メリット１・【普通快速】：普通列車、快速列車を利用する許可
                            _bindingEntity.IsFutsuKaisokuInVisibleChecked = false;
                            _bindingEntity.IsVisibleFutsuKaisokuInVisible = true;
                            // メリット１・直通列車
                            _bindingEntity.IsUseDirectTrainChecked = false;
                            _bindingEntity.IsVisibleUseDirectTrain = true;

                            // QR券非対応のエリアにてチェックを外すところ
                            if (localDataStore.GetDataStore<AppLocalData>().QrCloseFlg)
                            {
                                // チケット発行のみ
                                _bindingEntity.IsTicketOnlyPurchaseChecked = false;
                                // With QrCloseFlg set, the ticket-only option is unchecked and
                                // hidden; otherwise it is unchecked but shown, so in both cases it
                                // starts unchecked.
                                _bindingEntity.IsVisibleTicketOnlyPurchase = false;
                            }
                            else
                            {
                                _bindingEntity.IsTicketOnlyPurchaseChecked = false;
                                _bindingEntity.IsVisibleTicketOnlyPurchase = true;
                            }
                        }
                        else
                        {
                            // Without a Souki or app start, the screen is filled from DtaBaifst. A
                            // null store or an empty field falls back field by field to a
                            // placeholder label or an empty code, so a name can be shown while its
                            // code is empty.
                            DtaBaifst dtaBaifstData = localDataStore.GetDataStore<DtaBaifst>();

                            // 片道／往復区分
                            _bindingEntity.RoundTripKbn = "1";

                            // 出発駅ボタン
                            if (dtaBaifstData == null || string.IsNullOrEmpty(dtaBaifstData.JekiName))
                            {
                                _bindingEntity.DepartureStationButtonText = "駅名を入力してください";
                            }
                            else
                            {
                                _bindingEntity.DepartureStationButtonText = dtaBaifstData.JekiName;
                            }

                            if (dtaBaifstData == null || string.IsNullOrEmpty(dtaBaifstData.JekiCd))
                            {
                                _structReservationPageBaseModel.departureStationCode = string.Empty;
                            }
                            else
                            {
                                _structReservationPageBaseModel.departureStationCode = dtaBaifstData.JekiCd;
                            }

                            // 到着駅ボタン
                            if (dtaBaifstData == null || string.IsNullOrEmpty(dtaBaifstData.KekiName))
                            {
                                _bindingEntity.DestinationStationButtonText = "駅名を入力してください";
                            }
                            else
                            {
                                _bindingEntity.DestinationStationButtonText = dtaBaifstData.KekiName;
                            }

                            if (dtaBaifstData == null || string.IsNullOrEmpty(dtaBaifstData.KekiCd))
                            {
                                _structReservationPageBaseModel.destinationStationCode = string.Empty;
                            }
                            else
                            {
                                _structReservationPageBaseModel.destinationStationCode = dtaBaifstData.KekiCd;
                            }

                            //・ボタン
                            _bindingEntity.RideDateAndMode = _rideDateString;
                            // The outward date starts at the business date, with _rideDateString
                            // as its display text.
                            _bindingEntity.RideDateTimeAndMode = GetbusinessDate();

                            // 出発時刻 状態
                            // 出発時刻指定
                            _bindingEntity.RideTime = new TimeSpan(initRideTime.Hour, initRideTime.Minute, initRideTime.Second);
                            _bindingEntity.RideTimeText = _bindingEntity.RideTime.ToString(@"hh'時'mm'分'");
                            // isDeparture出発指定
                            _bindingEntity.IsSearchDepartureTime = true;

                            // 大人数／小人数
                            _bindingEntity.AdultIndex = 1;
                            // With no stored counts, one adult and no children are preselected.
                            _bindingEntity.ChildIndex = 0;

                            _structReservationPageBaseModel.searchOptionOpen = SearchOptionVisibleInvisible.Invisible;

                            // ※帰りの情報
                            //・ボタン
                            _bindingEntity.RideDateReturn = _rideDateString;
                            _bindingEntity.RideDateTimeReturn = GetbusinessDate();
                            // 出発時刻 (InitEntityProccessの実行が必要)
                            _bindingEntity.RideTimeReturn = new TimeSpan(initRideTime.Hour, initRideTime.Minute, initRideTime.Second);
                            _bindingEntity.RideTimeTextReturn = _bindingEntity.RideTimeReturn.ToString(@"hh'時'mm'分'");
                            // isDeparture帰り 出発指定
                            _bindingEntity.IsSearchDepartureTimeReturn = true;
                            // 経由駅
                            _bindingEntity.TransitStName1 = string.Empty;
                            _bindingEntity.TransitStName2 = string.Empty;
                            _bindingEntity.TransitStName3 = string.Empty;
                            _structReservationPageBaseModel.transitStation1Code = string.Empty;
                            _structReservationPageBaseModel.transitStation2Code = string.Empty;
                            _structReservationPageBaseModel.transitStation3Code = string.Empty;
                            // メリット１・新幹線：新幹線・N700S【N700A】に乗る許可
                            _bindingEntity.IsUseShinkansenChecked = true;
                            _bindingEntity.IsVisibleUseShinkansen = true;
                            // メリット１・はやぶさ：はやぶさ、こまちに乗る許可
                            _bindingEntity.IsUseHayabusaKomachiChecked = true;
                            _bindingEntity.IsVisibleUseHayabusaKomachi = true;
                            // Only this path sets IsEnableUseHayabusaKomachi; the other paths in
                            // this method do not touch the option's enabled state.
                            _bindingEntity.IsEnableUseHayabusaKomachi = true;
                            // メリット１・【特急】：特急に乗る許可
                            _bindingEntity.IsUseLimitedExpressChecked = true;
                            _bindingEntity.IsVisibleUseLimitedExpress = true;
                            // メリット１・【普通快速】：普通列車、快速列車を利用する許可
                            _bindingEntity.IsFutsuKaisokuInVisibleChecked = false;
                            _bindingEntity.IsVisibleFutsuKaisokuInVisible = true;
                            // メリット１・直通列車
                            _bindingEntity.IsUseDirectTrainChecked = false;
                            _bindingEntity.IsVisibleUseDirectTrain = true;

                            // QR券非対応のエリアにてチェックを外すところ
                            if (localDataStore.GetDataStore<AppLocalData>().QrCloseFlg)
                            {
                                // チケット発行のみ
                                _bindingEntity.IsTicketOnlyPurchaseChecked = false;
                                // The same QrCloseFlg rule as the app-start path decides whether
                                // ticket-only is shown; it starts unchecked either way.
                                _bindingEntity.IsVisibleTicketOnlyPurchase = false;
                            }
                            else
                            {
                                _bindingEntity.IsTicketOnlyPurchaseChecked = false;
                                _bindingEntity.IsVisibleTicketOnlyPurchase = true;
                            }
                        }
                        break;
                    case "2":
                        // The route list for mode "2" is built first, because the last-condition
                        // lookup below searches RouteItem for the saved route code.
                        CreateRouteItem("2");

                        // 片道／往復区分
                        _bindingEntity.RoundTripKbn = "1";
                        // 出発時刻指定
                        _bindingEntity.RideTime = new TimeSpan(initRideTime.Hour, initRideTime.Minute, initRideTime.Second);
                        _bindingEntity.RideTimeText = _bindingEntity.RideTime.ToString(@"hh'時'mm'分'");
                        // isDeparture出発指定
                        _bindingEntity.IsSearchDepartureTime = true;

                        if (listLastSearchCondition != null)
                        {
                            //ラスト検索条件の情報セット
                            _bindingEntity.AdultIndex = listLastSearchCondition[0].Adultcnt.ToInt() - 1;
                            // In this mode the adult picker index is the stored adult count minus
                            // one, so a saved count of 2 selects index 1; the child count is used
                            // as stored. Without a saved condition both indexes start at 0.
                            _bindingEntity.ChildIndex = listLastSearchCondition[0].Childcnt.ToInt();
                        }
                        else
                        {
                            _bindingEntity.AdultIndex = 0;
                            _bindingEntity.ChildIndex = 0;
                        }

                        // メリット１・新幹線：新幹線・N700S【N700A】に乗る許可
                        _bindingEntity.IsUseShinkansenChecked = false;
                        // All five train-type options are hidden here. Limited express and
                        // direct-train are checked and the other three unchecked.
                        _bindingEntity.IsVisibleUseShinkansen = false;
                        // メリット１・はやぶさ：はやぶさ、こまちに乗る許可
                        _bindingEntity.IsUseHayabusaKomachiChecked = false;
                        _bindingEntity.IsVisibleUseHayabusaKomachi = false;
                        // メリット１・【特急】：特急に乗る許可
                        _bindingEntity.IsUseLimitedExpressChecked = true;
                        _bindingEntity.IsVisibleUseLimitedExpress = false;
                        // メリット１・【普通快速】：普通列車、快速列車を利用する許可
                        _bindingEntity.IsFutsuKaisokuInVisibleChecked = false;
                        _bindingEntity.IsVisibleFutsuKaisokuInVisible = false;
                        // メリット１・直通列車
                        _bindingEntity.IsUseDirectTrainChecked = true;
                        _bindingEntity.IsVisibleUseDirectTrain = false;

                        // チケット発行のみ
                        _bindingEntity.IsTicketOnlyPurchaseChecked = false;
                        // Ticket-only is unchecked and hidden in this mode regardless of
                        // QrCloseFlg.
                        _bindingEntity.IsVisibleTicketOnlyPurchase = false;
                        //引用した情報からリストボックス選択箇所を特定する
                        if (listLastSearchCondition == null)
                        {
                            //ラスト検索条件が０件だったら、ピッカー自体がクリアな状態から開始する
                            _bindingEntity.RouteSelectedIndex = -1;
                            // An index of -1 leaves the three pickers with nothing selected.
                            _bindingEntity.DepartureStationSelectedIndex = -1;
                            _bindingEntity.DestinationStationSelectedIndex = -1;
                        }
                        else
                        {
                            // The saved route is found by comparing RouteCode with Rosencd and the
                            // first match wins. If none matches, RouteSelectedIndex keeps the
                            // value it had before this loop.
                            for (int i = 0; i < _bindingEntity.RouteItem.Count; i++)
                            {
                                if (_bindingEntity.RouteItem[i].RouteCode == listLastSearchCondition[0].Rosencd)
                                {
                                    _bindingEntity.RouteSelectedIndex = i;
                                    break;
                                }
                            }
                            // SelectRouteNameIndex gets the chosen route index and its returned
                            // entity replaces _bindingEntity. The station searches below read
                            // StationNameItem from that returned entity, so this call must come
                            // first.
                            _bindingEntity = SelectRouteNameIndex(_bindingEntity, _bindingEntity.RouteSelectedIndex);
                            //ここの位置を探す
                            for (int i = 0; i < _bindingEntity.StationNameItem.Count; i++)
                            {
                                // Departure and arrival are each found by scanning the same
                                // StationNameItem list for the saved code; a code that is not
                                // found leaves that index unchanged.
                                if (_bindingEntity.StationNameItem[i].StationCode == listLastSearchCondition[0].Departekicd)
                                {
                                    _bindingEntity.DepartureStationSelectedIndex = i;
                                    break;
                                }
                            }
                            for (int i = 0; i < _bindingEntity.StationNameItem.Count; i++)
                            {
                                if (_bindingEntity.StationNameItem[i].StationCode == listLastSearchCondition[0].Arrivalekicd)
                                {
                                    _bindingEntity.DestinationStationSelectedIndex = i;
                                    break;
                                }
                            }

                            // Each picker's text color is derived from its index by
                            // SetSelectIndexTextColor, after all three indexes are final.
                            _bindingEntity.RouteSelectedNameColor = SetSelectIndexTextColor(_bindingEntity.RouteSelectedIndex);
                            _bindingEntity.DepartureStationNameColor = SetSelectIndexTextColor(_bindingEntity.DepartureStationSelectedIndex);
                            _bindingEntity.DestinationStationNameColor = SetSelectIndexTextColor(_bindingEntity.DestinationStationSelectedIndex);
                        }
                        // The multiple-date text is cleared in this mode.
                        _bindingEntity.RideDateMultiple = string.Empty;
                        break;
                    case "4":
                        // Mode "4" also builds its route list first. Unlike mode "2", it sets the
                        // outward date to the business date and, with no saved condition,
                        // preselects one adult.
                        CreateRouteItem("4");

                        // 片道／往復区分
                        _bindingEntity.RoundTripKbn = "1";
                        //・ボタン
                        _bindingEntity.RideDateAndMode = _rideDateString;
                        _bindingEntity.RideDateTimeAndMode = GetbusinessDate();
                        // 出発時刻指定
                        _bindingEntity.RideTime = new TimeSpan(initRideTime.Hour, initRideTime.Minute, initRideTime.Second);
                        _bindingEntity.RideTimeText = _bindingEntity.RideTime.ToString(@"hh'時'mm'分'");
                        // isDeparture出発指定
                        _bindingEntity.IsSearchDepartureTime = true;

                        if (listLastSearchCondition != null)
                        {
                            //ラスト検索条件の情報セット
                            _bindingEntity.AdultIndex = listLastSearchCondition[0].Adultcnt.ToInt();
                            // Here the stored adult and child counts are used directly as indexes,
                            // with no minus-one offset.
                            _bindingEntity.ChildIndex = listLastSearchCondition[0].Childcnt.ToInt();
                        }
                        else
                        {
                            _bindingEntity.AdultIndex = 1;
                            _bindingEntity.ChildIndex = 0;
                        }

                        #region ラスト検索条件
                        if (listLastSearchCondition == null)
                        {
                            //検索条件オプション
                            _structReservationPageBaseModel.searchOptionOpen = SearchOptionVisibleInvisible.Invisible;
                            // With no saved condition, the option panel is closed and shows the
                            // closed-state image.
                            _bindingEntity.IsVisibleSearchOption = false;
                            _bindingEntity.SearchOptionImage = (ImageSource)"search_options_v.png";
                        }
                        else
                        {
                            // Sopkbn is converted to the panel enum. Visible opens the panel and
                            // selects search_options.png; any other value keeps it closed with
                            // search_options_v.png.
                            _structReservationPageBaseModel.searchOptionOpen = EnumProccessor.GetEnumType<SearchOptionVisibleInvisible>(listLastSearchCondition[0].Sopkbn);
                            _bindingEntity.IsVisibleSearchOption = _structReservationPageBaseModel.searchOptionOpen.Equals(SearchOptionVisibleInvisible.Visible) ? true : false;
                            _bindingEntity.SearchOptionImage = (ImageSource)(_structReservationPageBaseModel.searchOptionOpen.Equals(SearchOptionVisibleInvisible.Visible) ? "search_options.png" : "search_options_v.png");
                        }

                        // ラスト検索条件が存在しない場合
                        if (listLastSearchCondition == null)
                        {
                            // メリット１・新幹線：新幹線・N700S【N700A】に乗る許可
                            _bindingEntity.IsUseShinkansenChecked = true;
                            // Without a saved condition, shinkansen, Hayabusa/Komachi, limited
                            // express and local/rapid are checked, direct-train is unchecked, and
                            // all five are hidden.
                            _bindingEntity.IsVisibleUseShinkansen = false;
                            // メリット１・はやぶさ：はやぶさ、こまちに乗る許可
                            _bindingEntity.IsUseHayabusaKomachiChecked = true;
                            _bindingEntity.IsVisibleUseHayabusaKomachi = false;
                            // メリット１・【特急】：特急に乗る許可
                            _bindingEntity.IsUseLimitedExpressChecked = true;
                            _bindingEntity.IsVisibleUseLimitedExpress = false;
                            // メリット１・【普通快速】：普通列車、快速列車を利用する許可
                            _bindingEntity.IsFutsuKaisokuInVisibleChecked = true;
                            _bindingEntity.IsVisibleFutsuKaisokuInVisible = false;
                            // メリット１・直通列車
                            _bindingEntity.IsUseDirectTrainChecked = false;
                            _bindingEntity.IsVisibleUseDirectTrain = false;

                            //引用した情報からリストボックス選択箇所を特定する
                            //ラスト検索条件が０件だったら、ピッカー自体がクリアな状態から開始する
                            _bindingEntity.RouteSelectedIndex = -1;
                            // As in mode "2", -1 clears all three picker selections.
                            _bindingEntity.DepartureStationSelectedIndex = -1;
                            _bindingEntity.DestinationStationSelectedIndex = -1;
                        }
                        else
                        {
                            // The route, departure and arrival lookups repeat the mode "2" logic,
                            // and unmatched codes leave their indexes unchanged.
                            for (int i = 0; i < _bindingEntity.RouteItem.Count; i++)
                            {
                                if (_bindingEntity.RouteItem[i].RouteCode == listLastSearchCondition[0].Rosencd)
                                {
                                    _bindingEntity.RouteSelectedIndex = i;
                                    break;
                                }
                            }

                            // The station searches below depend on the entity returned by this
                            // call, so it must run first.
                            _bindingEntity = SelectRouteNameIndex(_bindingEntity, _bindingEntity.RouteSelectedIndex);
                            //ここの位置を探す
                            for (int i = 0; i < _bindingEntity.StationNameItem.Count; i++)
                            {
                                if (_bindingEntity.StationNameItem[i].StationCode == listLastSearchCondition[0].Departekicd)
                                {
                                    _bindingEntity.DepartureStationSelectedIndex = i;
                                    break;
                                }
                            }
                            for (int i = 0; i < _bindingEntity.StationNameItem.Count; i++)
                            {
                                if (_bindingEntity.StationNameItem[i].StationCode == listLastSearchCondition[0].Arrivalekicd)
                                {
                                    _bindingEntity.DestinationStationSelectedIndex = i;
                                    break;
                                }
                            }

                            _bindingEntity.RouteSelectedNameColor = SetSelectIndexTextColor(_bindingEntity.RouteSelectedIndex);
                            _bindingEntity.DepartureStationNameColor = SetSelectIndexTextColor(_bindingEntity.DepartureStationSelectedIndex);
                            // After the colors, the train-type checkboxes are restored from the
                            // saved flags. The three train flags count as checked when they map to
                            // BoardShinkansen.Board, local/rapid when it maps to
                            // FutsuKaisokuVisibleInvisible.Visible, and direct-train when
                            // Changeflg maps to DirectOrTransfer.Direct. This branch does not set
                            // their visibility.
                            _bindingEntity.DestinationStationNameColor = SetSelectIndexTextColor(_bindingEntity.DestinationStationSelectedIndex);

                            // メリット１・はやぶさ：はやぶさ、こまちに乗る許可
                            _bindingEntity.IsUseHayabusaKomachiChecked = EnumProccessor.GetEnumType<BoardShinkansen>(listLastSearchCondition[0].Kosokukansenflg).Equals(BoardShinkansen.Board) ? true : false;
                            // メリット１・新幹線：新幹線・N700S【N700A】に乗る許可
                            _bindingEntity.IsUseShinkansenChecked = EnumProccessor.GetEnumType<BoardShinkansen>(listLastSearchCondition[0].Kansenflg).Equals(BoardShinkansen.Board) ? true : false;
                            // メリット１・【特急】：特急に乗る許可
                            _bindingEntity.IsUseLimitedExpressChecked = EnumProccessor.GetEnumType<BoardShinkansen>(listLastSearchCondition[0].Zairaiflg).Equals(BoardShinkansen.Board) ? true : false;
                            // メリット１・【普通快速】：普通列車、快速列車を利用する許可
                            _bindingEntity.IsFutsuKaisokuInVisibleChecked = EnumProccessor.GetEnumType<FutsuKaisokuVisibleInvisible>(listLastSearchCondition[0].LocalJogaiFlg).Equals(FutsuKaisokuVisibleInvisible.Visible) ? true : false;
                            // メリット１・直通列車
                            _bindingEntity.IsUseDirectTrainChecked = EnumProccessor.GetEnumType<DirectOrTransfer>(listLastSearchCondition[0].Changeflg).Equals(DirectOrTransfer.Direct) ? true : false;
                        }

                        // チケット発行のみ
                        _bindingEntity.IsTicketOnlyPurchaseChecked = false;
                        // Ticket-only is unchecked and hidden in mode "4" whether or not a saved
                        // condition exists. CheckRouteIndex runs only after every checkbox value
                        // is in place.
                        _bindingEntity.IsVisibleTicketOnlyPurchase = false;

                        // 新幹線・特急非表示チェック
                        CheckRouteIndex();

                        _bindingEntity.RideDateMultiple = string.Empty;
                        #endregion ラスト検索条件

                        // The total point label is GetTotalPoint formatted through
                        // DSAJS102_STRING_FORMAT_POINT; only mode "4" sets it.
                        _bindingEntity.TotalPoint = string.Format(DSAJS102_STRING_FORMAT_POINT, GetTotalPoint());
                        break;
                }
                break;
        }

        // This reset runs after the switch whichever branch was taken, keyed on the mode read at
        // the start. It writes through fresh GetDataStore calls, so a mode "3" visit is applied
        // once and the next visit starts in mode "1".
        if (dtaScrSttLocal.OperationMode == "3")
        {
            // 端末ローカルData.起動状態　←　初期状態
            localDataStore.GetDataStore<DtaScrStt>().OperationMode = "1";
            // Along with the mode, the reservation, one-way/round-trip and business categories are
            // cleared and QuickSeniId is set to null.
            localDataStore.GetDataStore<DtaScrStt>().ReservationKbn = string.Empty;             //予約区分	　空文字
            localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn = string.Empty;           //片道・往復区分	クリア
            localDataStore.GetDataStore<DtaScrStt>().BusinessKbn = string.Empty;            //業務区分
            localDataStore.GetDataStore<DtaScrStt>().QuickSeniId = null;            //かんたんログイン使用フラグ  null
        }
        // ローカルデータに確保した情報をセットする
        BindingEntity = _bindingEntity;
    }

    /// <summary>
    /// [DSAJS102]画面 エンティティ初期化
    /// </summary>
    public void InitEntityProccess()
    {
        // The struct model is replaced with a new instance whose five station codes are empty
        // strings and whose search option is Invisible, discarding codes from any earlier visit.
        // The rebuilding branches call this before filling codes; the DSAJS114 branch and the
        // patch-only returns do not.
        _structReservationPageBaseModel = new()
        {
            departureStationCode = string.Empty,
            destinationStationCode = string.Empty,
            transitStation1Code = string.Empty,
            transitStation2Code = string.Empty,
            transitStation3Code = string.Empty,
            searchOptionOpen = SearchOptionVisibleInvisible.Invisible,
        };
    }
    #endregion public関数
}
