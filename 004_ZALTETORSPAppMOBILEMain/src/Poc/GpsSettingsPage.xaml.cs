/*
 * Registers geofence reservations for a departure station, an arrival station or both, and lists
 * the ones already stored. The view model keeps the chosen stations, a generated 11-character
 * reference and the alert and timeout choices in one bound entity. It fills that entity from a
 * tapped list row or from the station search screen when the page reappears, and caches each
 * station's QR info row, which must exist before the map editor opens. Registering writes one
 * Checkinoutmanage row per station to the local database and hands its identifier to the
 * geolocation controller. Clearing unregisters every listed identifier.
 * InitialProcessingStartAsync must run before registering or clearing, because it resolves that
 * controller and loads the list.
 */
using System.Collections.ObjectModel;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Poc.Geofence;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS103;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Mopups.Services;
using System.Windows.Input;

namespace ZALTETOR.SPApp.MOBILE.Main.Poc;

//*****************************************************************************
/// <summary>
/// ・Pnrrefの保持場所
/// ・出発駅の保持場所
/// ・到着駅の保持場所
/// 　保持する理由はLocalDataBaseに入る表の列単位に処理できること
/// 　・LocalDataBaseの性格が解かっていないので画面独自で保持出来る様にしている。
/// 　・LocalDataBaseにあるSetDataTableは、データを保持するのではなく作成するテーブルである
/// 　・SetDataTableはSqliteでDELETE/INSERTする
/// </summary>
public class GpsSettingsPageEntity
{
    public string DepartureSation { get; set; }
    public string DepartureSationID { get; set; }
    public string ArrivalStation { get; set; }
    public string ArrivalStationID { get; set; }
    /// <summary>
    /// GetData matches this text, with its full-width digits, exactly against its switch cases. Any
    /// text that matches no case gives a zero offset.
    /// </summary>
    public string AlertSelection { get; set; } = "０分後";
    /// <summary>
    /// GetTimeOut matches this text the same way. Any text that matches no case gives a zero
    /// timeout.
    /// </summary>
    public string TimeOutSelection { get; set; } = "１０分後";
    /// <summary>
    /// MakePnrref builds this value and CheckEntryBox requires it to be 11 characters. It also
    /// forms the prefix of each reservation's Identificationid.
    /// </summary>
    public string Pnrref { get; set; }

}
/// <summary>
/// Screen POCQR001. Its button commands go through the base class command table, while list taps
/// use SelectItemCommand. All edits act on one shared GpsSettingsPageEntity instance, which is
/// re-assigned to BindingEntity to refresh the bindings.
/// </summary>
public class GpsSettingsPageViewModel : BusinessViewModel
{
    /// <summary>
    /// This single instance is mutated in place everywhere. It does not raise change events itself,
    /// so changes reach the UI only when it is re-assigned to BindingEntity.
    /// </summary>
    private GpsSettingsPageEntity _bindingEntity = new GpsSettingsPageEntity();
    /// <summary>
    /// QR info row for the current departure station. Null means no row was found or no station is
    /// set, and that null blocks the departure map editor.
    /// </summary>
    private Appekekiqrinfo DepartureSationInfo;
    /// <summary>
    /// QR info row for the current arrival station, with the same null rule as the departure field.
    /// </summary>
    private Appekekiqrinfo DestinationStationInfo;
    public GpsSettingsPageEntity BindingEntity
    {
        get { return _bindingEntity; }
        set
        {
            _bindingEntity = value;
            // This fires even when the same instance is assigned again, which is how the in-place
            // edits elsewhere get pushed to the view.
            OnPropertyChanged(nameof(BindingEntity));
        }
    }

    // 検索履歴一覧
    ObservableCollection<CheckinoutEntity> _reservationListtObject_Checkinoutmanage = new ObservableCollection<CheckinoutEntity>();
    /// <summary>
    /// The setter raises no change event, and assigning the same instance does nothing. The view
    /// follows changes through the collection's own add and clear notifications.
    /// </summary>
    public ObservableCollection<CheckinoutEntity> BindingListCollection_Checkinoutmanage
    {
        get => _reservationListtObject_Checkinoutmanage;
        set
        {
            if (_reservationListtObject_Checkinoutmanage != value)
            {
                _reservationListtObject_Checkinoutmanage = value;
            }
        }
    }
    /// <summary>
    /// Bound to taps on list rows. Each tap is routed to OnItemSelectedClick through the base class
    /// ExecButtonFunction wrapper.
    /// </summary>
    public ICommand SelectItemCommand { get; private set; }

    public ICommand ItineraryLoadMoreCommand { get; private set; }

    /// <summary>
    /// Screen ID. The station search screen is also given it as TransitionParent before navigation.
    /// </summary>
    private const string POCQR001_ID = "POCQR001";
    /// <summary>
    /// Resolved in InitialProcessingStartAsync. Registration and clearing call it, so they depend
    /// on that step having run first.
    /// </summary>
    public IGeolocationController geolocationServerice;


    #region "コマンド名定義"

    /// <summary>
    /// These names are keys in the base class command table. The constructor maps each one to its
    /// handler, so the names used by the view must match them exactly.
    /// </summary>
    public const string BTNBACK_CMD = "btnBack";                        // 戻るボタン
    public const string DEPARTURESATIONEDIT_CMD = "DepartureSationEdit";// 出発地MAP編集ボタン
    public const string ARRIVALSTATIONEDIT_CMD = "ArrivalStationEdit";  // 到着地MAP編集ボタン
    public const string REGISTERRESERVATION_CMD = "RegisterReservation";// 予約登録ボタン
    public const string CLEARRESERVATION_CMD = "ClearReservation";      // 予約一括解除ボタン

    public const string DEPARTURESATIONSELECT_CMD = "DepartureSationSelect";// 出発地検索画面へ遷移ボタン
    public const string ARRIVALSTATIONSELECT_CMD = "ArrivalStationSelect";// 到着地検索画面へ遷移ボタン

    #endregion
    //-------------------------------------------------------------------------
    /// <summary>
    /// コンストラクタ
    /// ・Pnrref の初期設定などを記述するのが良いでしょう
    /// ・画面表示直後に行う初期処理を記述するならば、
    ///   OnAppearing など、下位クラスのイベント処理メソッドで処理すべきで、
    ///   ここには書かないのが一般的です。
    /// </summary>
    /// <param name="navigationService">ビューモデル利用画面のナビゲーション</param>
    public GpsSettingsPageViewModel(INavigationService navigationService) : base(navigationService, false)
    {
        ViewModelScreenId = POCQR001_ID;

        #region "コマンドと命令の紐づけ"

        AddCommandFunctionTable(BTNBACK_CMD, BtnBack_OnClicked);
        AddCommandFunctionTable(DEPARTURESATIONEDIT_CMD, DepartureSationEdit_OnClicked);
        AddCommandFunctionTable(ARRIVALSTATIONEDIT_CMD, ArrivalStationEdit_OnClicked);
        AddCommandFunctionTable(REGISTERRESERVATION_CMD, RegisterReservation_OnClicked);
        AddCommandFunctionTable(CLEARRESERVATION_CMD, ClearReservation_OnClicked);
        AddCommandFunctionTable(DEPARTURESATIONSELECT_CMD, DepartureSationSelect_OnClicked);
        AddCommandFunctionTable(ARRIVALSTATIONSELECT_CMD, ArrivalStationSelect_OnClicked);

        #endregion
        // Taps carry the row's CheckinoutEntity as the command argument.
        SelectItemCommand = new Command<CheckinoutEntity>(ExecButtonFunction<CheckinoutEntity>(async (arg) =>
        {
            await OnItemSelectedClick(arg);
        }));
    }
    /// <summary>
    /// Highlights the tapped row and loads its station into the form. A departure row (Hckbn "0")
    /// clears the arrival side, and any other Hckbn value clears the departure side, so only one
    /// station is filled afterwards.
    /// </summary>
    public async Task OnItemSelectedClick(CheckinoutEntity data)
    {
        // Resets every row first so that only the tapped row stays orange.
        foreach (var d in BindingListCollection_Checkinoutmanage)
        {
            d.BackgroundColor = Colors.White;
        }
        data.BackgroundColor = Colors.Orange;
         
        if (data.Hckbn == "0")
        {
            _bindingEntity.DepartureSation = data.Eknm;
            _bindingEntity.DepartureSationID = data.Ekcd;
            _bindingEntity.ArrivalStation = string.Empty;
            _bindingEntity.ArrivalStationID = string.Empty;

            // Re-reads the QR info for the new station, so the map editor button follows the
            // selection. The other side's cached info is nulled to match its cleared fields.
            DepartureSationInfo = GetQrInfo(_bindingEntity.DepartureSationID);
            DestinationStationInfo = null;
        }
        else
        {
            _bindingEntity.DepartureSation = string.Empty;
            _bindingEntity.DepartureSationID = string.Empty;
            _bindingEntity.ArrivalStation = data.Eknm;
            _bindingEntity.ArrivalStationID = data.Ekcd;

            DestinationStationInfo = GetQrInfo(_bindingEntity.ArrivalStationID);
            DepartureSationInfo = null;
        }
        _bindingEntity.Pnrref = data.Pnrref;
        // Re-assigns the same instance only to raise PropertyChanged.
        BindingEntity = _bindingEntity;

        await Task.Delay(1);
    }
    /// <summary>
    /// Rebuilds the list from every Checkinoutmanage row in the local database, clearing the
    /// existing collection first. Each row's display name is "発：" for Hckbn "0" or "着：" for any
    /// other value, followed by the station name.
    /// </summary>
    private void LoadList()
    {
        _reservationListtObject_Checkinoutmanage.Clear();
        List<Checkinoutmanage> an = localDataBase.GetDataTable<Checkinoutmanage>();
        foreach (Checkinoutmanage b in an)
        {
            CheckinoutEntity entity = new CheckinoutEntity();
            entity.Pnrref = b.Pnrref;
            entity.Ekcd = b.Ekcd;
            entity.Hckbn = b.Hckbn;
            entity.Date = b.Date;
            entity.ArmDate = b.ArmDate;
            entity.Enddate = b.Enddate;
            entity.Title = b.Title;
            entity.Message = b.Message;
            entity.Identificationid = b.Identificationid;
            // Takes the first station master row whose Ekcd contains this code as a substring.
            var aEkcd = localDataBase.GetDataTable<Appekekimst>().Find(x => x.Ekcd.Contains(entity.Ekcd));
            var aName = string.Empty;
            if (entity.Hckbn == "0")
            {
                aName = "発：";
            }
            else
            {
                aName = "着：";
            }
            // A row whose code has no master entry shows "・・・・" in place of the name.
            entity.Eknm = aEkcd != null ? aEkcd.Eknk : "・・・・";
            aName += entity.Eknm;
            entity.DisplayName = aName;

            _reservationListtObject_Checkinoutmanage.Add(entity);
        }
        BindingListCollection_Checkinoutmanage = _reservationListtObject_Checkinoutmanage;
        BindingEntity = _bindingEntity;
    }
    //-------------------------------------------------------------------------
    /// <summary>
    /// 初期表示前処理
    /// </summary>
    /// <inheritdoc/>
    //-------------------------------------------------------------------------
    public override Task InitialProcessingStartAsync()
    {
        // Must be set before any register or clear handler runs.
        geolocationServerice = (IGeolocationController)navigationService.GetService<IGeolocationController>();

        LoadList();

        return base.InitialProcessingStartAsync();
    }

    //-------------------------------------------------------------------------
    /// <summary>
    /// 画面表示時に呼ばれる画面イベントの戻り値メソッド
    /// </summary>
    /// <inheritdoc/>
    //-------------------------------------------------------------------------
    public override void OnAppearing(object? sender, EventArgs eventArgs)
    {
        // The shared screen state records which screen opened the current transition and what the
        // station search returned.
        DtaScrStt adtaScrStt = (DtaScrStt)localDataStore.GetDataStore<DtaScrStt>();

        // Nothing changes for "DSAJS005". Station results are applied only when TransitionParent
        // is "DSAJS103", and any other value just refreshes the bindings.
        if (adtaScrStt.TransitionParent == "DSAJS005")
        {
            // 出発地・到着地は、QRで設定されるので処理なし
            // PNRも、PNRで設定されとるので処理なし
        }
        else if (adtaScrStt.TransitionParent == "DSAJS103")
        {
            // StationReturnCategory was set by the select handler that opened the search. It
            // decides whether the returned station fills the departure side or the arrival side.
            if (adtaScrStt.StationReturnCategory == EnumProccessor.EnumToString(eStationReturnCategory.DepartureSation))
            {
                if (!string.IsNullOrEmpty(adtaScrStt.StationName))
                {
                    _bindingEntity.DepartureSation = adtaScrStt.StationName;
                    _bindingEntity.DepartureSationID = adtaScrStt.StationCode;
                    var aData = localDataBase.GetDataTable<Appekekiqrinfo>();
                    // A station with no QR info row leaves this field null, so the map editor
                    // later shows the missing-data alert.
                    DepartureSationInfo = localDataBase.GetDataTable<Appekekiqrinfo>().Find(x => x.Ekcd.Contains(adtaScrStt.StationCode));
                }
                else
                {
                    // An empty returned name clears that side and its cached QR info.
                    _bindingEntity.DepartureSation = "";
                    _bindingEntity.DepartureSationID = "";
                    DepartureSationInfo = null;
                }
            }
            else if (adtaScrStt.StationReturnCategory == EnumProccessor.EnumToString(eStationReturnCategory.ArrivalStation))
            {
                if (!string.IsNullOrEmpty(adtaScrStt.StationName))
                {
                    _bindingEntity.ArrivalStation = adtaScrStt.StationName;
                    _bindingEntity.ArrivalStationID = adtaScrStt.StationCode;
                    DestinationStationInfo = localDataBase.GetDataTable<Appekekiqrinfo>().Find(x => x.Ekcd.Contains(adtaScrStt.StationCode));
                }
                else
                {
                    _bindingEntity.ArrivalStation = "";
                    _bindingEntity.ArrivalStationID = "";
                    DestinationStationInfo = null;
                }
            }
            // A reference is generated only if none is held yet. A reference loaded from a tapped
            // row is kept.
            if(string.IsNullOrEmpty(_bindingEntity.Pnrref))
            {
                _bindingEntity.Pnrref = MakePnrref();
            }
        }
        BindingEntity = _bindingEntity;
        BindingListCollection_Checkinoutmanage = _reservationListtObject_Checkinoutmanage;

        base.OnAppearing(sender, eventArgs);
    }


    /// <summary>
    /// Builds MMdd + "000" + the 4-digit hex of (second*1000 + millisecond), which is always 11
    /// characters because that number is at most 59999 (EA5F). Example: the 5th of March at 12.345
    /// s gives 12345 = 0x3039, so the result is "03050003039".
    /// </summary>
    private string MakePnrref()
    {
        DateTime aDate = DateTime.Now;
        var aMilliSecond = aDate.Second * 1000 + aDate.Millisecond;
        return aDate.ToString("MMdd") + "000" + aMilliSecond.ToString("X4");

    }

    //-------------------------------------------------------------------------
    /// <summary>
    /// 出発駅入力内容のエディット
    /// </summary>
    private async Task DepartureSationSelect_OnClicked()
    {
        // Records which side is being picked and that POCQR001 opened the search, so OnAppearing
        // can apply the result on return.
        DtaScrStt adtaScrStt = (DtaScrStt)localDataStore.GetDataStore<DtaScrStt>();
        adtaScrStt.StationReturnCategory = EnumProccessor.EnumToString(eStationReturnCategory.DepartureSation);
        adtaScrStt.TransitionParent = POCQR001_ID;
        await navigationService.NavigateModalViewAsync<StationNameSearchPageViewModel>();
    }
    /// <summary>
    /// Returns the first QR info row whose Ekcd contains aID, or null. An empty aID matches the
    /// first row, because string.Contains("") is true.
    /// </summary>
    private Appekekiqrinfo GetQrInfo(string aID)
    {
        return localDataBase.GetDataTable<Appekekiqrinfo>().Find(x => x.Ekcd.Contains(aID));
    }
    /// <summary>
    /// Exact match on Identificationid. Returns null when no row has it.
    /// </summary>
    private Checkinoutmanage getDbInfo(string aID)
    {
        return localDataBase.GetDataTable<Checkinoutmanage>().Find(x => x.Identificationid.Equals(aID));
    }
    /// <summary>
    /// Wraps the single row in a list for the local database's SetDataTable.
    /// </summary>
    private void setDbInfo(Checkinoutmanage aCm)
    {
        List<Checkinoutmanage> aUpdate = new List<Checkinoutmanage>();
        aUpdate.Add(aCm);
        localDataBase.SetDataTable(aUpdate);
    }
    /// <summary>
    /// Does nothing when no departure station is set. With a cached QR row it opens the map
    /// selection popup, and without one it shows a missing-data alert.
    /// </summary>
    private async Task DepartureSationEdit_OnClicked()
    {
        if (!string.IsNullOrEmpty(BindingEntity.DepartureSation)) // 出発駅が入力されているか
        {
            if (DepartureSationInfo != null)
            {
                // The callback re-reads the QR info once the popup is done, so edits made there
                // are picked up.
                await MopupService.Instance.PushAsync(
                    new FormMapSelectionPage(DepartureSationCallBack, _bindingEntity.DepartureSation, DepartureSationInfo,navigationService), true);
            }
            else
            {
                await MopupService.Instance.PushAsync(
                                new PopUpAlertDlog(
                                    string.Empty,
                                    "アプリ用駅QR関連情報テーブルに [" + BindingEntity.DepartureSation + "]　駅のデータがありません",
                                    aButtonCapture: "OK", aCallback: null,
                                    aErrorHandlingCallback: ShowSystemAlertDialog),
                        true);
            }
        }
        await Task.Delay(1);
    }
    //-------------------------------------------------------------------------
    /// <summary>
    /// 到着駅入力内容のエディット
    /// </summary>
    private async Task ArrivalStationSelect_OnClicked()
    {
        DtaScrStt adtaScrStt = (DtaScrStt)localDataStore.GetDataStore<DtaScrStt>();
        adtaScrStt.StationReturnCategory = EnumProccessor.EnumToString(eStationReturnCategory.ArrivalStation);
        adtaScrStt.TransitionParent = POCQR001_ID;
        await navigationService.NavigateModalViewAsync<StationNameSearchPageViewModel>();
    }

    /// <summary>
    /// Mirrors the departure edit handler for the arrival station and its cached QR info.
    /// </summary>
    private async Task ArrivalStationEdit_OnClicked()
    {
        if (!string.IsNullOrEmpty(BindingEntity.ArrivalStation)) // 到着駅が入力されているか
        {
            if (DestinationStationInfo != null)
            {
                await MopupService.Instance.PushAsync(
                    new FormMapSelectionPage(DestinationStationCallBack, _bindingEntity.ArrivalStation, DestinationStationInfo, navigationService), true);
            }
            else
            {
                await MopupService.Instance.PushAsync(
                                new PopUpAlertDlog(
                                    string.Empty,
                                    "アプリ用駅QR関連情報テーブルに [" + BindingEntity.ArrivalStation + "]　駅のデータがありません",
                                    aButtonCapture: "OK", aCallback: null,
                                    aErrorHandlingCallback: ShowSystemAlertDialog),
                        true);
            }
        }
        await Task.Delay(1);
    }
    /// <summary>
    /// Returns true when the station is missing from the QR info table, so true means the ID fails
    /// the check.
    /// </summary>
    private bool ChecDB(string aID)
    {
        var aRes = localDataBase.GetDataTable<Appekekiqrinfo>().Find(x => x.Ekcd.Contains(aID));
        if (aRes == null)
        {
            return true;
        }
        return false;

    }
    //-------------------------------------------------------------------------
    /// <summary>
    /// 各入力箇所のチェック
    /// </summary>
    //-------------------------------------------------------------------------
    private bool CheckEntryBox()
    {
        // Returns true when the input is invalid: both stations are empty, the Pnrref is empty or
        // not 11 characters, or a given station ID has no QR info row.
        if (string.IsNullOrEmpty(_bindingEntity.DepartureSationID) && string.IsNullOrEmpty(_bindingEntity.ArrivalStationID))
        {
            return true;
        }
        if (string.IsNullOrEmpty(_bindingEntity.Pnrref))
        {
            return true;
        }
        if (_bindingEntity.Pnrref.Length != 11)
        {
            return true;
        }
        // Only a side that is filled is checked against the QR table, which allows a
        // single-station registration.
        if (!string.IsNullOrEmpty(_bindingEntity.DepartureSationID))
        {
            if (ChecDB(_bindingEntity.DepartureSationID))
            {
                return true;
            }
        }
        if (!string.IsNullOrEmpty(_bindingEntity.ArrivalStationID))
        {
            if (ChecDB(_bindingEntity.ArrivalStationID))
            {
                return true;
            }
        }
        return false;
    }
    //-------------------------------------------------------------------------
    /// <summary>
    /// 予約登録ボタン押下
    /// </summary>
    private async Task RegisterReservation_OnClicked()
    {
        // The Pnrref is replaced with a fresh 11-character value before validation, so any Pnrref
        // from a tapped row or from OnAppearing is overwritten here.
        _bindingEntity.Pnrref = MakePnrref();
        // These flags are taken before CheckEntryBox so that the error message and the choice of
        // confirmation dialog use the same view of the input.
        bool bDept = string.IsNullOrEmpty(_bindingEntity.DepartureSationID);
        bool bArri = string.IsNullOrEmpty(_bindingEntity.ArrivalStationID);
        bool bPN = string.IsNullOrEmpty(_bindingEntity.Pnrref);
        if (CheckEntryBox())
        {
            bool bDBDept = false;
            bool bDBArri = false;
            if (!bDept)
            {
                bDBDept = ChecDB(_bindingEntity.DepartureSationID);
            }
            if (!bArri)
            {
                bDBArri = ChecDB(_bindingEntity.ArrivalStationID);
            }
            // Builds one line per failed rule. For example, a missing arrival station plus a
            // departure ID with no QR row gives the header plus two lines.
            var aMsg = "入力情報を修正してください。\r\n" +
                (bDept ? "・出発駅の指定がありません\r\n" : "") +
                (bArri ? "・到着駅の指定がありません\r\n" : "") +
                (bDBDept ? "・出発駅のIDがQR対応ではありません\r\n" : "") +
                (bDBArri ? "・到着駅のIDがQR対応ではありません\r\n" : "") +
                (bPN ? "・Pnrrefの指定がありません\r\n" : (_bindingEntity.Pnrref.Length != 11 ? "・Pnrrefの文字数が異なります[" + _bindingEntity.Pnrref.Length.ToString() + "]\r\n" : "")) +
                "";
            await MopupService.Instance.PushAsync(
                            new PopUpAlertDlog(
                                string.Empty,
                                aMsg,
                                aButtonCapture: "OK", aCallback: null,
                                aErrorHandlingCallback: ShowSystemAlertDialog),
                    true);
        }
        else
        {
            // The case with both stations empty cannot reach this point, because CheckEntryBox
            // rejects it. The three branches pick which registration callback the confirmation
            // dialog receives.
            if (!bDept && !bArri)
            {
                await MopupService.Instance.PushAsync(
                    new PopUpAlertDlog(
                        "登録確認",
                        "出発駅、到着駅の予約を行いますか？",
                        "はい",
                        "いいえ",
                        RegAll,
                        null,
                        ShowSystemAlertDialog),
                true);
            }
            else if (!bDept && bArri)
            {
                await MopupService.Instance.PushAsync(
                    new PopUpAlertDlog(
                        "登録確認",
                        "出発駅の予約を行いますか？",
                        "はい",
                        "いいえ",
                        RegDepartureSation,
                        null,
                        ShowSystemAlertDialog),
                true);
            }
            else if (bDept && !bArri)
            {
                await MopupService.Instance.PushAsync(
                    new PopUpAlertDlog(
                        "登録確認",
                        "到着駅の予約を行いますか？",
                        "はい",
                        "いいえ",
                        RegArrivalStation,
                        null,
                        ShowSystemAlertDialog),
                true);
            }
        }
        await Task.Delay(1);
    }
    /// <summary>
    /// Registers departure and then arrival, then reloads the list once.
    /// </summary>
    private void RegAll()
    {
        DoRegDepartureSation();
        DoRegArrivalStation();
        LoadList();
    }
    /// <summary>
    /// Returns the current time plus the offset chosen in AlertSelection, formatted as
    /// yyyyMMddHHmmss. For example, "５分後" at 10:00:00 gives 10:05:00 on the same day.
    /// </summary>
    private string GetData(string aDate)
    {
        DateTime aBaceDate = DateTime.Now;
        TimeSpan aTSTo;
        switch (_bindingEntity.AlertSelection)
        {
            case "５分後":
                aTSTo = new TimeSpan(0, 5, 0);
                break;
            case "１分後":
                aTSTo = new TimeSpan(0, 1, 0);
                break;
            case "３０分後":
                aTSTo = new TimeSpan(0, 30, 0);
                break;
            case "１時間後":
                aTSTo = new TimeSpan(1, 0, 0);
                break;
            case "０分後":
                // For "０分後", the stored server date is used as the base time when present.
                // Otherwise the current time is used with no offset.
                var aStr = localDataStore.GetDataStore<DtaSVDate>()?.SvDate;
                if (string.IsNullOrEmpty(aStr))
                {
                    aTSTo = new TimeSpan(0, 0, 0);
                    break;
                }
                // The stored value must be in yyyyMMddHHmmss form, or ParseExact throws.
                aBaceDate = DateTime.ParseExact(aStr, "yyyyMMddHHmmss", null);
                aTSTo = new TimeSpan(0, 0, 0);
                break;
            default:
                aTSTo = new TimeSpan(0, 0, 0);
                break;
        }
        var aDateRes = aBaceDate + aTSTo;
        return aDateRes.ToString("yyyyMMddHHmmss");
    }
    /// <summary>
    /// Maps TimeOutSelection to a duration. Text that matches no case leaves it at zero.
    /// </summary>
    private TimeSpan GetTimeOut()
    {
        TimeSpan aTSTo = new TimeSpan();
        switch (_bindingEntity.TimeOutSelection)
        {
            case "５分後":
                aTSTo = new TimeSpan(0, 5, 0);
                break;
            case "１０分後":
                aTSTo = new TimeSpan(0, 10, 0);
                break;
            case "３０分後":
                aTSTo = new TimeSpan(0, 30, 0);
                break;
            case "１時間後":
                aTSTo = new TimeSpan(1, 0, 0);
                break;
        }
        return aTSTo;
    }
    private void RegDepartureSation()
    {
        DoRegDepartureSation();
        LoadList();
    }
    /// <summary>
    /// Writes the departure reservation row and registers it with the geolocation controller.
    /// </summary>
    private void DoRegDepartureSation()
    {
        // When no row has this exact Identificationid, a new row is created.
        Checkinoutmanage aCm = getDbInfo(_bindingEntity.Pnrref + _bindingEntity.DepartureSationID);
        if(aCm == null)
        {
            aCm = new Checkinoutmanage();
        }
        // The trailing "0" marks the departure side. For example, a Pnrref of "03050003039" and a
        // station code X give "03050003039X0".
        aCm.Identificationid = _bindingEntity.Pnrref + _bindingEntity.DepartureSationID + "0"; // ０は出発駅
        aCm.Pnrref = _bindingEntity.Pnrref;
        aCm.Ekcd = _bindingEntity.DepartureSationID;
        aCm.Hckbn = "0";
        // Date and ArmDate are both derived from AlertSelection, each with its own call to the
        // current time.
        aCm.Date = GetData(aCm.Date);
        aCm.ArmDate = GetData(aCm.ArmDate);
        var aDate = DateTime.ParseExact(aCm.Date, "yyyyMMddHHmmss", null);
        // The end time is the start time plus the chosen timeout. For example, 10:05:00 with the
        // default "１０分後" gives 10:15:00.
        aCm.Enddate = (aDate + GetTimeOut()).ToString("yyyyMMddHHmmss");
        aCm.Title = "テストGeoFence";
        aCm.Message = "テストメッセージ Id [" + aCm.Identificationid + "]";
        setDbInfo(aCm);
        // The controller is given only the identifier, after the row has been saved with that same
        // Identificationid.
        geolocationServerice.ReservationRegistration(aCm.Identificationid);
    }
    private void RegArrivalStation()
    {
        DoRegArrivalStation();
        LoadList();
    }

    /// <summary>
    /// Same as the departure version, but with Hckbn "1" and a trailing "1" in the identifier for
    /// the arrival side.
    /// </summary>
    private void DoRegArrivalStation()
    {
        Checkinoutmanage aCm = getDbInfo(_bindingEntity.Pnrref + _bindingEntity.ArrivalStationID);
        if (aCm == null)
        {
            aCm = new Checkinoutmanage();
        }
        aCm.Identificationid = _bindingEntity.Pnrref + _bindingEntity.ArrivalStationID + "1";
        aCm.Pnrref = _bindingEntity.Pnrref;
        aCm.Ekcd = _bindingEntity.ArrivalStationID;
        aCm.Hckbn = "1";
        aCm.Date = GetData(aCm.Date);
        aCm.ArmDate = GetData(aCm.ArmDate);
        var aDate = DateTime.ParseExact(aCm.Date, "yyyyMMddHHmmss", null);
        aCm.Enddate = (aDate + GetTimeOut()).ToString("yyyyMMddHHmmss");
        aCm.Title = "テストGeoFence";
        aCm.Message = "テストメッセージ Id [" + aCm.Identificationid + "]";
        setDbInfo(aCm);
        geolocationServerice.ReservationRegistration(aCm.Identificationid);
    }
    //-------------------------------------------------------------------------
    /// <summary>
    /// 予約一括解除ボタン押下
    /// </summary>
    //-------------------------------------------------------------------------
    private async Task ClearReservation_OnClicked()
    {
        // The count shown in the dialog comes from the list on screen. An empty list opens no
        // dialog.
        var aCount = _reservationListtObject_Checkinoutmanage.Count;
        if(aCount != 0)
        {
            await MopupService.Instance.PushAsync(
                new PopUpAlertDlog(
                    "削除確認",
                    "[ " + aCount.ToString() + " ]件データ全て削除しますか？",
                    "はい",
                    "いいえ",
                    DellAll
                    ),
            true);
        }
        await Task.Delay(1);
    }

    /// <summary>
    /// Every listed identifier is removed and unregistered with the geolocation controller before
    /// the table is touched.
    /// </summary>
    private void DellAll()
    {
        foreach (var aItem in _reservationListtObject_Checkinoutmanage)
        {
            geolocationServerice.RemoveGeolocation(aItem.Identificationid);
            geolocationServerice.UnRegisterReservation(aItem.Identificationid);
        }
        List<Checkinoutmanage> aList = new List<Checkinoutmanage>();
        // DelInsert is given an empty Checkinoutmanage list. LoadList then rebuilds the screen
        // list from whatever the table holds.
        localDataBase.DelInsert(aList);
        LoadList();

    }

    /// <summary>
    /// Invoked by the map selection popup to refresh the cached departure QR info from the current
    /// departure ID.
    /// </summary>
    private void DepartureSationCallBack()
    {
        DepartureSationInfo = GetQrInfo(_bindingEntity.DepartureSationID);
    }

    /// <summary>
    /// Invoked by the map selection popup to refresh the cached arrival QR info from the current
    /// arrival ID.
    /// </summary>
    private void DestinationStationCallBack()
    {
        DestinationStationInfo = GetQrInfo(_bindingEntity.ArrivalStationID);
    }

    //-------------------------------------------------------------------------
    /// <summary>
    /// 戻るボタン押下時の処理
    ///   navigationService.PopModalAsync(true); ：前の画面に戻る
    /// </summary>
    private async Task BtnBack_OnClicked()
    {
        await navigationService.PopModalAsync(true);
    }
}
