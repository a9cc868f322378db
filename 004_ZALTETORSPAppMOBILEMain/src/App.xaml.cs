using System.Reflection;
using System.Runtime.Serialization;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GoogleAnalytics;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Notification;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Pdf;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.AppLocalData;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppState;
using ZALTETOR.SPApp.MOBILE.Common.files;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.Oidc.Controler;
using ZALTETOR.SPApp.MOBILE.Common.Service.Navigation;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Controller;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.DeviceControl;
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS001;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTD;

namespace ZALTETOR.SPApp.MOBILE.Main;

/// <summary>
/// アプリケーション：サービスと画面を登録し、スプラッシュ画面（DSAJS001）から起動する
/// </summary>
public partial class App : Application
{
    // ローカルDBのファイル名
    private const string DB_FILE_NAME = "SPAppMobaile.db3";

    // 端末種別（0：Android、1：iOS）
#if IOS
    private const string DEVICE_TYPE = "1";
#else
    private const string DEVICE_TYPE = "0";
#endif

    /// <summary>
    /// 画面遷移サービス
    /// </summary>
    public INavigationService NavigationService { get; private set; }

    /// <summary>
    /// ローカルデータストア
    /// </summary>
    public ILocalDataStore localDataStore;

    /// <summary>
    /// ローカルDB
    /// </summary>
    public ILocalDataBase localDataBase;

    /// <summary>
    /// OIDC認証制御
    /// </summary>
    public IOidcControler _oidcControler;

    // 画面とビューモデルの対応表
    private readonly ViewModelLocator _viewModelLocator = new ViewModelLocator();

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public App()
    {
        InitializeComponent();

        localDataStore = new LocalDataStore();
        localDataBase = new LocalDataBase(Path.Combine(FileSystem.AppDataDirectory, DB_FILE_NAME));
        _oidcControler = new OidcProtoControler();

        // サービス登録
        var navigationService = new NavigationService(_viewModelLocator);
        var logService = new LogService();
        var webCommunicationControler = new WebCommunicationControler(localDataStore);
        navigationService.SetService<ILocalDataStore>(localDataStore);
        navigationService.SetService<ILocalDataBase>(localDataBase);
        navigationService.SetService<ILogService>(logService);
        navigationService.SetService<IWebCommunicationControler>(webCommunicationControler);
        navigationService.SetService<IGoogleAnalyticsService>(new GoogleAnalyticsService());
        navigationService.SetService<IGeolocationController>(new GeolocationController(navigationService, localDataBase, localDataStore, logService));
        // 自動チェックインは専用のデータストアで通信する
        var checkInDataStore = new LocalDataStore();
        navigationService.SetService<IAutomaticCheckInController>(new AutomaticCheckInController(navigationService, checkInDataStore, new WebCommunicationControler(checkInDataStore)));
        NavigationService = navigationService;

        // アプリ内の DependencyService（端末固有のものは各プラットフォームが登録する）
        DependencyService.Register<IPdfService, PdfService>();

        // 画面・タブ・ポップアップ登録
        RegisterViews();

        // アプリ同梱の設定と、共通情報取得（AI-001）で設定する設定（共通データ領域の初期化では消さない）
        localDataStore.AddDataStore<EkinetSetting>(new EkinetSetting());
        localDataStore.AddDataStore<CommentSetting>(new CommentSetting());
        localDataStore.AddDataStore<AppSettings>(new AppSettings());
        localDataStore.AddDataStore<UrlSetting>(new UrlSetting());
        localDataStore.AddDataStore<AppState>(new AppState());
        localDataStore.AddDataStore<AppLocalData>(new AppLocalData());

        // 共通データ領域の設定
        DataSettingsProcess();

        // スプラッシュ画面から起動
        GoToSplashProcess();
    }

    /// <summary>
    /// 共通データ領域の初期化：通信で使うデータ（会員・画面の情報）を空にして型を登録し、端末情報を設定する
    /// </summary>
    public void DataSettingsProcess()
    {
        // 通信データ（API Model の DataContract）を型名とDescriptionで引けるよう登録する
        MethodInfo addDataAndKeyStore = typeof(ILocalDataStore).GetMethod(nameof(ILocalDataStore.AddDataAndKeyStore));
        foreach (Type type in typeof(DtcIfdata).Assembly.GetTypes()
            .Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition && t.GetConstructor(Type.EmptyTypes) != null
                && t.GetCustomAttribute<DataContractAttribute>() != null))
        {
            addDataAndKeyStore.MakeGenericMethod(type).Invoke(localDataStore, new[] { Activator.CreateInstance(type) });
        }

        // 端末情報
        localDataStore.SetDataStore<DtdDvInfo>(new DtdDvInfo()
        {
            DeviceType = DEVICE_TYPE,
            OsVersion = DependencyService.Get<IDevicePermission>()?.GetOsVersionOrApiLebel(),
            AppVersion = typeof(App).Assembly.GetName().Version?.ToString(3),
            InstallationId = ReadOrCreateUserFile(UserFiles.INSTRATIONID_TEXT_NAME),
            DeviceToken = UserFiles.ReadUserFiles(UserFiles.PUSHDEVICETOKEN_TEXT_NAME),
            ReceiveNotifications = DependencyService.Get<INotificationPermission>()?.AllowedNotificationPermission(),
            Biometrics = UserFiles.ReadUserFiles(UserFiles.BIOMETRY_TEXT_NAME),
        });
    }

    /// <summary>
    /// スプラッシュ画面（DSAJS001）から起動し直す
    /// </summary>
    public void GoToSplashProcess()
    {
        ConsoleLog.WriteLine("GoToSplashProcess");
        // メイン画面のタブのビューモデルは作り直す
        NavigationService.RemoveTabPageModelAll();
        MainPage = null;
        _ = NavigationService.NavigateModalViewAsync<SplashPageViewModel>();
    }

    /// <summary>
    /// アプリのスリープ
    /// </summary>
    protected override void OnSleep()
    {
        base.OnSleep();
        NavigationService.OnSleep();
    }

    /// <summary>
    /// アプリの再開
    /// </summary>
    protected override void OnResume()
    {
        base.OnResume();
        NavigationService.OnResume();
    }

    /// <summary>
    /// ユーザーファイルの値を読む（無ければ作って保存する）
    /// </summary>
    private static string ReadOrCreateUserFile(string aFileName)
    {
        string value = UserFiles.ReadUserFiles(aFileName);
        if (string.IsNullOrEmpty(value))
        {
            value = Guid.NewGuid().ToString();
            UserFiles.SaveOrCreateUserFiles(aFileName, value);
        }
        return value;
    }

    #region 画面登録
    // 画面ID、画面クラス、ビューモデルクラス（子画面は子画面番号）。ビルドにある画面だけを登録する
    private static readonly (string ViewID, string Page, string ViewModel, int SubId)[] ScreenTable =
    {
        ("DSAJS001", "ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS001.SplashPage", "ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS001.SplashPageViewModel", 0),
        ("DSAJS005", "ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS005.HomePage", "ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS005.HomePageViewModel", 0),
        ("DSAJS006", "ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS006.NotificationPage", "ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS006.NotificationPageViewModel", 0),
        ("DSAJS007", "ZALTETOR.SPApp.MOBILE.Views.DSAJS007.BasicConditionSettingPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS007.BasicConditionSettingPageViewModel", 0),
        ("DSAJS008", "ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS008.MainMenuPage", "ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS008.MainMenuPageViewModel", 0),
        ("DSAJS102", "ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS102.ReservationPage", "ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS102.ReservationPageViewModel", 0),
        ("DSAJS102-2", "ZALTETOR.SPApp.MOBILE.Views.DSAJS102.DateTimeChangePage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS102.DateTimeChangePageViewModel", 1),
        ("DSAJS103", "ZALTETOR.SPApp.MOBILE.Views.DSAJS103.StationNameSearchPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS103.StationNameSearchPageViewModel", 0),
        ("DSAJS104", "ZALTETOR.SPApp.MOBILE.Views.DSAJS104.DateSettingPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS104.DateSettingPageViewModel", 0),
        ("DSAJS105", "ZALTETOR.SPApp.MOBILE.Views.DSAJS105.RouteSearchResultPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS105.RouteSearchResultPageViewModel", 0),
        ("DSAJS106", "ZALTETOR.SPApp.MOBILE.Views.DSAJS106.AdvanceSubscriptionGuidePage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS106.AdvanceSubscriptionGuidePageViewModel", 0),
        ("DSAJS107", "ZALTETOR.SPApp.MOBILE.Views.DSAJS107.EquipmentCommodityPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS107.EquipmentCommodityPageViewModel", 0),
        ("DSAJS108", "ZALTETOR.SPApp.MOBILE.Views.DSAJS108.SeatMapPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS108.SeatMapPageViewModel", 0),
        ("DSAJS109", "ZALTETOR.SPApp.MOBILE.Views.DSAJS109.SelectCarPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS109.SelectCarPageViewModel", 0),
        ("DSAJS110", "ZALTETOR.SPApp.MOBILE.Views.DSAJS110.SeatTypeSelectionPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS110.SeatTypeSelectionPageViewModel", 0),
        ("DSAJS111", "ZALTETOR.SPApp.MOBILE.Views.DSAJS111.InputAdultHolidayClubMembershipNumberPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS111.InputAdultHolidayClubMembershipNumberPageViewModel", 0),
        ("DSAJS112", "ZALTETOR.SPApp.MOBILE.Views.DSAJS112.ConfirmSubscriptionPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS112.ConfirmSubscriptionPageViewModel", 0),
        ("DSAJS113", "ZALTETOR.SPApp.MOBILE.Views.DSAJS113.ReservationCompletePage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS113.ReservationCompletePageViewModel", 0),
        ("DSAJS114", "ZALTETOR.SPApp.MOBILE.Views.DSAJS114.EarlyReservationPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS114.EarlyReservationGuidePageViewModel", 0),
        ("DSAJS167", "ZALTETOR.SPApp.MOBILE.Views.DSAJS167.QREquipmentCommodityPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS167.QREquipmentCommodityPageViewModel", 0),
        ("DSAJS172", "ZALTETOR.SPApp.MOBILE.Views.DSAJS172.QRConfirmSubscriptionPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS172.QRConfirmSubscriptionPageViewModel", 0),
        ("DSAJS172-001", "ZALTETOR.SPApp.MOBILE.Views.DSAJS172.NormalApplyView", "ZALTETOR.SPApp.MOBILE.Models.DSAJS172.NormalApply.NormalApplyViewModel", 1),
        ("DSAJS172-002", "ZALTETOR.SPApp.MOBILE.Views.DSAJS172.AdvanceReceptionView", "ZALTETOR.SPApp.MOBILE.Models.DSAJS172.AdvanceReception.AdvanceReceptionViewModel", 2),
        ("DSAJS172-003", "ZALTETOR.SPApp.MOBILE.Views.DSAJS172.LiquidationView", "ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Liquidation.LiquidationViewModel", 3),
        ("DSAJS172-004", "ZALTETOR.SPApp.MOBILE.Views.DSAJS172.RideChangeDatetimeView", "ZALTETOR.SPApp.MOBILE.Models.DSAJS172.RideChangeDatetime.RideChangeDatetimeViewModel", 4),
        ("DSAJS172-005", "ZALTETOR.SPApp.MOBILE.Views.DSAJS172.RideChangeSeatView", "ZALTETOR.SPApp.MOBILE.Models.DSAJS172.RideChangeSeat.RideChangeSeatViewModel", 5),
        ("DSAJS172-006", "ZALTETOR.SPApp.MOBILE.Views.DSAJS172.CreditAdvanceReceptionView", "ZALTETOR.SPApp.MOBILE.Models.DSAJS172.CreditAdvanceReception.CreditAdvanceReceptionViewModel", 6),
        ("DSAJS172-007", "ZALTETOR.SPApp.MOBILE.Views.DSAJS172.RefundView", "ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Refund.RefundViewModel", 7),
        ("DSAJS172-008", "ZALTETOR.SPApp.MOBILE.Views.DSAJS172.CancelReceptionView", "ZALTETOR.SPApp.MOBILE.Models.DSAJS172.CancelReception.CancelReceptionViewModel", 8),
        ("DSAJS172-009", "ZALTETOR.SPApp.MOBILE.Views.DSAJS172.CancelUnliquidatedView", "ZALTETOR.SPApp.MOBILE.Models.DSAJS172.CancelUnliquidated.CancelUnliquidatedViewModel", 9),
        ("DSAJS173", "ZALTETOR.SPApp.MOBILE.Views.DSAJS173.QRReservationCompletePage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS173.QRReservationCompletePageViewModel", 0),
        ("DSAJS173-001", "ZALTETOR.SPApp.MOBILE.Views.DSAJS173.NormalApplyView", "ZALTETOR.SPApp.MOBILE.Models.DSAJS173.NormalApplyView.NormalApplyViewModel", 1),
        ("DSAJS173-002", "ZALTETOR.SPApp.MOBILE.Views.DSAJS173.AdditionalPurchaseTicketView", "ZALTETOR.SPApp.MOBILE.Models.DSAJS173.AdditionalPurchaseTicketView.AdditionalPurchaseTicketViewModel", 2),
        ("DSAJS173-003", "ZALTETOR.SPApp.MOBILE.Views.DSAJS173.AdvanceReceptionView", "ZALTETOR.SPApp.MOBILE.Models.DSAJS173.AdvanceReceptionView.AdvanceReceptionViewModel", 3),
        ("DSAJS173-004", "ZALTETOR.SPApp.MOBILE.Views.DSAJS173.RideChangeDatetimeView", "ZALTETOR.SPApp.MOBILE.Models.DSAJS173.RideChangeDatetimeView.RideChangeDatetimeViewModel", 4),
        ("DSAJS173-005", "ZALTETOR.SPApp.MOBILE.Views.DSAJS173.UsedRideChangeDatetimeView", "ZALTETOR.SPApp.MOBILE.Models.DSAJS173.UsedRideChangeDatetimeView.UsedRideChangeDatetimeViewModel", 5),
        ("DSAJS173-006", "ZALTETOR.SPApp.MOBILE.Views.DSAJS173.RideChangeSeatView", "ZALTETOR.SPApp.MOBILE.Models.DSAJS173.RideChangeSeatView.RideChangeSeatViewModel", 6),
        ("DSAJS173-007", "ZALTETOR.SPApp.MOBILE.Views.DSAJS173.UsedRideChangeSeatView", "ZALTETOR.SPApp.MOBILE.Models.DSAJS173.UsedRideChangeSeatView.UsedRideChangeSeatViewModel", 7),
        ("DSAJS173-008", "ZALTETOR.SPApp.MOBILE.Views.DSAJS173.CreditAdvanceReceptionView", "ZALTETOR.SPApp.MOBILE.Models.DSAJS173.CreditAdvanceReceptionView.CreditAdvanceReceptionViewModel", 8),
        ("DSAJS173-009", "ZALTETOR.SPApp.MOBILE.Views.DSAJS173.LiquidationView", "ZALTETOR.SPApp.MOBILE.Models.DSAJS173.LiquidationView.LiquidationViewModel", 9),
        ("DSAJS173-010", "ZALTETOR.SPApp.MOBILE.Views.DSAJS173.CancelReceptionView", "ZALTETOR.SPApp.MOBILE.Models.DSAJS173.CancelReceptionView.CancelReceptionViewModel", 10),
        ("DSAJS173-011", "ZALTETOR.SPApp.MOBILE.Views.DSAJS173.RefundView", "ZALTETOR.SPApp.MOBILE.Models.DSAJS173.RefundView.RefundViewModel", 11),
        ("DSAJS201", "ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS201.ReservationListPage", "ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS201.ReservationListPageViewModel", 0),
        ("DSAJS202", "ZALTETOR.SPApp.MOBILE.Views.DSAJS202.UnusedTicketDetailsPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS202.UnusedTicketDetailsPageViewModel", 0),
        ("DSAJS203", "ZALTETOR.SPApp.MOBILE.Views.DSAJS203.SelectChangeContentPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS203.SelectChangeContentPageViewModel", 0),
        ("DSAJS262", "ZALTETOR.SPApp.MOBILE.Views.DSAJS262.QRTicketDetailsPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS262.QRTicketDetailsPageViewModel", 0),
        ("DSAJS264", "ZALTETOR.SPApp.MOBILE.Views.DSAJS264.QrTrainChangePage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS264.QrTrainChangePageViewModel", 0),
        ("DSAJS265", "ZALTETOR.SPApp.MOBILE.Views.DSAJS265.QrChangeTrainListPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS265.QrChangeTrainListPageViewModel", 0),
        ("DSAJS301", "ZALTETOR.SPApp.MOBILE.Views.DSAJS301.IDiInformationInputPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS301.IDiInformationInputPageViewModel", 0),
        ("DSAJS301-001", "ZALTETOR.SPApp.MOBILE.Views.DSAJS301001.IDiInfomationCameraPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS301.IDiInfomationCameraPageViewModel", 1),
        ("DSAJS302", "ZALTETOR.SPApp.MOBILE.Views.DSAJS302.IDiInformationLinkPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS302.IDiInformationLinkPageViewModel", 0),
        ("DSAJS401", "ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS401.FavoritePage", "ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS401.FavoritePageViewModel", 0),
        ("DSAJS402", "ZALTETOR.SPApp.MOBILE.Views.DSAJS402.FavoriteDetailPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS402.FavoriteDetailPageViewModel", 0),
        ("DSAJS403", "ZALTETOR.SPApp.MOBILE.Views.DSAJS403.FavoriteConditionEditPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS403.FavoriteConditionEditPageViewModel", 0),
        ("DSAJS501", "ZALTETOR.SPApp.MOBILE.Views.DSAJS501.ReceiptAddressInputPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS501.ReceiptAddressInputPageViewModel", 0),
        ("DSAJS502", "ZALTETOR.SPApp.MOBILE.Views.DSAJS502.ReceiptIssuePage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS502.ReceiptIssuePageViewModel", 0),
        ("DSAJS601", "ZALTETOR.SPApp.MOBILE.Views.DSAJS601.QRDistributionPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS601.QRDistributionPageViewModel", 0),
        ("DSAJS611", "ZALTETOR.SPApp.MOBILE.Views.DSAJS611.ShowQRTicketPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS611.ShowQRTicketPageViewModel", 0),
        ("DSAJS611-001", "ZALTETOR.SPApp.MOBILE.Views.DSAJS611.QRConfirmStationSuggestionPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS611.QRConfirmStationSuggestionPageViewModel", 1),
        ("DSAJS611-002", "ZALTETOR.SPApp.MOBILE.Views.DSAJS611.QRSelectStationPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS611.QRSelectStationPageViewModel", 2),
        ("DSAJS611-003", "ZALTETOR.SPApp.MOBILE.Views.DSAJS611.QRProcessCompletePage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS611.QRProcessCompletePageViewModel", 3),
        ("DSAJS611-004", "ZALTETOR.SPApp.MOBILE.Views.DSAJS611.QRReminderPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS611.QRReminderPageViewModel", 4),
        ("DSAJS611-005", "ZALTETOR.SPApp.MOBILE.Views.DSAJS611.QRReminderSelectedSelfStationPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS611.QRReminderSelectedSelfStationPageViewModel", 5),
        ("DSAJS611-006", "ZALTETOR.SPApp.MOBILE.Views.DSAJS611.QRReminderUsingTicketPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS611.QRReminderUsingTicketPageViewModel", 6),
        ("DSAJS611-007", "ZALTETOR.SPApp.MOBILE.Views.DSAJS611.QRErrorPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS611.QRErrorPageViewModel", 7),
        ("DSAJS611-008", "ZALTETOR.SPApp.MOBILE.Views.DSAJS611.ShowQRTicketPermissionPage", "ZALTETOR.SPApp.MOBILE.Models.DSAJS611.ShowQRTicketPermissionPageViewModel", 8),
        ("POCQR001", "ZALTETOR.SPApp.MOBILE.Main.Poc.GpsSettingsPage", "ZALTETOR.SPApp.MOBILE.Main.Poc.GpsSettingsPageViewModel", 0),
    };

    // タブ番号と画面ID（MainPage のタブの並び）
    private static readonly string[] TabTable = { "DSAJS005", "DSAJS401", "DSAJS102", "DSAJS201", "DSAJS006" };

    // ポップアップのキーと画面クラス
    private static readonly (string Key, string Page)[] PopUpTable =
    {
        ("COMERRB00", "ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS001.CommonErrorConfirmationPage"),
        ("COMERRB01", "ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS001.CommonErrorConfirmationPage"),
        ("COMERRB02", "ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS001.CommonErrorConfirmationPage"),
        ("IDIINFOLIST", "ZALTETOR.SPApp.MOBILE.Views.POPUP.SelectFromIDiListPopUpPage"),
        ("SHOGAISHAINFO", "ZALTETOR.SPApp.MOBILE.Views.POPUP.ShogaishaInfoPage"),
        ("SUSPENDORDELAYCAUTIONINFO", "ZALTETOR.SPApp.MOBILE.Views.POPUP.SuspendOrDelayCautionInfoPage"),
    };

    /// <summary>
    /// 画面・タブ・ポップアップを登録する（ビルドに無い画面は登録しない）
    /// </summary>
    private void RegisterViews()
    {
        var assemblies = new[] { typeof(App).Assembly, Assembly.Load("ZALTETOR.SPApp.MOBILE.Views"), Assembly.Load("ZALTETOR.SPApp.MOBILE.Models") };
        Type Find(string aName) => assemblies.Select(a => a.GetType(aName)).FirstOrDefault(t => t != null);

        var screens = new Dictionary<string, VmLocatorKey>();
        foreach (var (viewId, page, viewModel, subId) in ScreenTable)
        {
            Type pageType = Find(page);
            Type viewModelType = Find(viewModel);
            if (pageType == null || viewModelType == null)
            {
                ConsoleLog.WriteLine("RegisterViews skip " + viewId);
                continue;
            }
            var key = new VmLocatorKey { ViewID = viewId, subId = subId, PageName = pageType, ViewModelName = viewModelType };
            _viewModelLocator.RegisterForKeyNavigation(key);
            screens[viewId] = key;
        }

        MethodInfo registerForTabPage = typeof(ViewModelLocator).GetMethod(nameof(ViewModelLocator.RegisterForTabPage));
        for (int i = 0; i < TabTable.Length; i++)
        {
            if (screens.TryGetValue(TabTable[i], out var key))
            {
                registerForTabPage.MakeGenericMethod(key.PageName, key.ViewModelName).Invoke(_viewModelLocator, new object[] { i });
            }
        }

        MethodInfo registerForPopUpPage = typeof(ViewModelLocator).GetMethod(nameof(ViewModelLocator.RegisterForPopUpPage));
        foreach (var (popUpKey, page) in PopUpTable)
        {
            Type pageType = Find(page);
            if (pageType != null)
            {
                registerForPopUpPage.MakeGenericMethod(pageType).Invoke(_viewModelLocator, new object[] { popUpKey });
            }
        }
    }
    #endregion
}
