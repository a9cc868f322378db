/*
 * View model for picking a station, by typed name or by line, and returning it to the calling
 * screen through DtaScrStt. Display starts once the server business date callback raises
 * SelfEvent_ScreenDisplay, which shows the search history for the caller's StationReturnCategory.
 * Searches read the local Appekekimst table and keep the full result in _searchResult.
 * StationDataList shows it DISPLAY_COUNT rows at a time, and the more button widens that window.
 * Choosing a station writes its code and name, back writes empty strings, and both set
 * TransitionParent before closing the modal.
 */
using System.Windows.Input;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS103;

/// <summary>
/// 駅名検索画面 ViewModel
/// 駅マスタ（APPEKEKIMST）を駅名・よみがなで検索し、選択した駅を呼び出し元へ返す
/// </summary>
public class StationNameSearchPageViewModel : BusinessViewModel
{
    #region 定数宣言

    /// <summary>
    /// 画面開始時イベント
    /// </summary>
    public const string SELFEVENT_SCREEN_DISPLAY = "SelfEvent_ScreenDisplay";

    /// <summary>
    /// 駅名未入力時の文言
    /// </summary>
    public const string MSG_NO_INPUT = "駅名を入力してください";

    /// <summary>
    /// 該当なし時の文言
    /// </summary>
    public const string MSG_NO_DATA = "該当する駅名がありません";

    /// <summary>
    /// 一度に表示する駅名の件数（他の駅名表示ボタンで追加表示）
    /// </summary>
    private const int DISPLAY_COUNT = 20;

    #endregion

    #region 内部クラス

    /// <summary>
    /// 駅名検索結果データ
    /// </summary>
    public class SearchStationResultData
    {
        public string StationCode { get; set; } = string.Empty;    // 駅コード
        public string StationName { get; set; } = string.Empty;    // 駅名
        public string StationKana { get; set; } = string.Empty;    // 駅名よみがな
    }

    /// <summary>
    /// 路線データ
    /// </summary>
    public class TrainLineData
    {
        public string TrainLineCode { get; set; } = string.Empty;  // 路線コード
        public string TrainLineName { get; set; } = string.Empty;  // 路線名
    }

    #endregion

    #region メンバー変数宣言

    /// <summary>
    /// モデルクラスインスタンス
    /// </summary>
    private StationNameSearchPageModel _modelInstance;

    /// <summary>
    /// 画面エンティティ
    /// </summary>
    private StationNameSearchPageEntity _bindingEntity = new StationNameSearchPageEntity();

    /// <summary>
    /// 検索結果（全件）
    /// </summary>
    private List<SearchStationResultData> _searchResult = new List<SearchStationResultData>();

    #endregion

    #region プロパティ

    /// <summary>
    /// 画面エンティティ
    /// </summary>
    public StationNameSearchPageEntity BindingEntity
    {
        get => _bindingEntity;
        set
        {
            _bindingEntity = value;
            // Raises PropertyChanged even for the same instance. The handlers change
            // _bindingEntity in place, then reassign it to refresh the screen.
            OnPropertyChanged(nameof(BindingEntity));
        }
    }

    /// <summary>
    /// 駅名選択コマンド
    /// </summary>
    public ICommand StationSelectCommand { get; private set; }

    /// <summary>
    /// 路線選択コマンド
    /// </summary>
    public ICommand TrainLineSelectCommand { get; private set; }

    #endregion

    #region コンストラクタ

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public StationNameSearchPageViewModel(INavigationService navigationService) : base(navigationService, true)
    {
        // ボタン押下時の処理を登録
        AddCommandFunctionTableBtn("btnBack", ExecButtonFunction(BtnBack_OnClicked));
        AddCommandFunctionTableBtn("btnSearch", ExecButtonFunction(BtnSearch_OnClicked));
        AddCommandFunctionTableBtn("btnMoreShow", ExecButtonFunction(BtnMoreShow_OnClicked));
        AddCommandFunctionTableBtn("btnStationNameTab", ExecButtonFunction(BtnStationNameTab_OnClicked));
        AddCommandFunctionTableBtn("btnRouteTab", ExecButtonFunction(BtnRouteTab_OnClicked));

        // 非同期処理の登録
        AddCommandFunctionTable(SELFEVENT_SCREEN_DISPLAY, SelfEvent_ScreenDisplay);

        // Row taps go through typed commands wrapped by ExecButtonFunction like the buttons. A
        // null argument is ignored by both handlers.
        StationSelectCommand = new Command<SearchStationResultData>(ExecButtonFunction<SearchStationResultData>(async (SearchStationResultData arg) => { await StationSelect_OnClicked(arg); }));
        TrainLineSelectCommand = new Command<TrainLineData>(ExecButtonFunction<TrainLineData>(async (TrainLineData arg) => { await TrainLineSelect_OnClicked(arg); }));

        // 画面ID保持
        ViewModelScreenId = "DSAJS103";
    }

    #endregion

    #region public・protected メソッド

    /// <summary>
    /// ModelInitialize処理
    /// </summary>
    public override Task InitializeAsync(object navigationData)
    {
        // The model must exist before InitialProcessingStartAsync uses it to request AI-006.
        _modelInstance = new StationNameSearchPageModel(this, ViewModelScreenId);
        return base.InitializeAsync(navigationData);
    }

    /// <summary>
    /// ViewModel画面初期表示前処理
    /// </summary>
    public override Task InitialProcessingStartAsync()
    {
        // 「AI-006」サーバ業務日付取得後に画面を表示する
        _modelInstance.CallGetServerBusinessDate(CallBackGetServerBusinessDate);
        return base.InitialProcessingStartAsync();
    }

    /// <summary>
    /// 携帯端末バックボタン押下処理
    /// </summary>
    public override bool OnBackKeyPressed()
    {
        if (PageIsVisible)
        {
            // The back handler is queued on the dispatcher and not awaited, so
            // base.OnBackKeyPressed returns first.
            Microsoft.Maui.Controls.Application.Current?.Dispatcher.Dispatch(async () => await BtnBack_OnClicked());
        }
        return base.OnBackKeyPressed();
    }

    /// <summary>
    /// 駅名検索（駅名・よみがなの部分一致、表示順）
    /// </summary>
    /// <param name="aInputName">入力駅名</param>
    /// <returns>検索結果（入力なしはnull）</returns>
    public List<SearchStationResultData> SearchStation(string aInputName)
    {
        // Null or whitespace-only input trims to empty.
        string input = aInputName?.Trim() ?? string.Empty;
        // Past this check, the query matches the trimmed input as a substring of any of the four
        // name columns, ignoring case only for Eknkeg. Rows whose Eknk or Eknkhg starts with the
        // input sort ahead of mid-string matches, then by Ekhyojijun. Grouping by Ekcd leaves one
        // entry per code, named from its first row.
        if (input.Length == 0)
        {
            // Null, as opposed to an empty list, tells BtnSearch_OnClicked to show MSG_NO_INPUT
            // rather than MSG_NO_DATA.
            return null;
        }

        // 駅コード単位に1件（利用可能区分ごとの重複行を除く）
        return localDataBase.GetDataTable<Appekekimst>()
            .Where(st => (st.Eknk ?? string.Empty).Contains(input)
                      || (st.Eknkhg ?? string.Empty).Contains(input)
                      || (st.Eknkzk ?? string.Empty).Contains(input)
                      || (st.Eknkeg ?? string.Empty).Contains(input, StringComparison.OrdinalIgnoreCase))
            .OrderBy(st => (st.Eknk ?? string.Empty).StartsWith(input) || (st.Eknkhg ?? string.Empty).StartsWith(input) ? 0 : 1)
            .ThenBy(st => st.Ekhyojijun)
            .GroupBy(st => st.Ekcd)
            .Select(g => new SearchStationResultData { StationCode = g.Key, StationName = g.First().Eknk, StationKana = g.First().Eknkhg })
            .ToList();
    }

    /// <summary>
    /// 破棄
    /// </summary>
    public override void Dispose()
    {
        _modelInstance?.Dispose();
        _modelInstance = null;
        base.Dispose();
    }

    #endregion

    #region private メソッド

    /// <summary>
    /// 「AI-006」完了時
    /// </summary>
    private void CallBackGetServerBusinessDate()
    {
        ViewModelSelfEvent(SELFEVENT_SCREEN_DISPLAY);
    }

    /// <summary>
    /// 画面表示処理
    /// </summary>
    private async Task SelfEvent_ScreenDisplay()
    {
        // Closes the busy indicator from the AI-006 request before showing the screen.
        _modelInstance.ReqDoClosePopUpActivityIndicator();

        // 初期表示は駅名入力タブ、最近検索した駅名を表示
        _bindingEntity.StationNameSelectionLayout_IsVisible = true;
        _bindingEntity.RouteSelectionLayout_IsVisible = false;
        ShowSearchHistory();
        BindingEntity = _bindingEntity;

        InitializeCommunicationCompleted(false, false);
        await Task.Delay(1);
    }

    /// <summary>
    /// 最近検索した駅名（駅名検索履歴）を表示する
    /// </summary>
    private void ShowSearchHistory()
    {
        // History is filtered by the caller's StationReturnCategory and listed newest first, so
        // each calling context sees only its own entries.
        string searchSbt = localDataStore.GetDataStore<DtaScrStt>().StationReturnCategory;
        var history = localDataBase.GetDataTable<Stationsearchhist>()
            .Where(item => item.Searchsbt == searchSbt)
            .OrderByDescending(item => item.Searchtime)
            .Select(item => new SearchStationResultData { StationCode = item.Ekcd, StationName = item.Eknm })
            .ToList();

        // History also becomes _searchResult, but the more button stays hidden, so all history
        // rows appear at once without paging.
        _searchResult = history;
        _bindingEntity.StationDataList = history;
        // An empty history hides both the heading and the list.
        _bindingEntity.RecentlySearchedStationsLabel_IsVisible = history.Count != 0;
        _bindingEntity.StationDataListView_IsVisible = history.Count != 0;
        _bindingEntity.NoDataLabel_IsVisible = false;
        _bindingEntity.NoDataLabel_Text = string.Empty;
        _bindingEntity.MoreShowButton_IsVisible = false;
    }

    /// <summary>
    /// 検索ボタン押下処理
    /// </summary>
    private async Task BtnSearch_OnClicked()
    {
        var result = SearchStation(_bindingEntity.InputStationName);

        // The history heading is hidden for every search outcome.
        _bindingEntity.RecentlySearchedStationsLabel_IsVisible = false;
        if (result == null || result.Count == 0)
        {
            // 未入力・該当なし
            _searchResult = new List<SearchStationResultData>();
            _bindingEntity.StationDataList = _searchResult;
            _bindingEntity.StationDataListView_IsVisible = false;
            _bindingEntity.MoreShowButton_IsVisible = false;
            _bindingEntity.NoDataLabel_Text = result == null ? MSG_NO_INPUT : MSG_NO_DATA;
            _bindingEntity.NoDataLabel_IsVisible = true;
        }
        else
        {
            _searchResult = result;
            // Only the first DISPLAY_COUNT rows are shown. For example, 45 matches show 20 with
            // the more button visible.
            _bindingEntity.StationDataList = result.Take(DISPLAY_COUNT).ToList();
            _bindingEntity.StationDataListView_IsVisible = true;
            _bindingEntity.MoreShowButton_IsVisible = result.Count > DISPLAY_COUNT;
            _bindingEntity.NoDataLabel_Text = string.Empty;
            _bindingEntity.NoDataLabel_IsVisible = false;
        }
        BindingEntity = _bindingEntity;
        await Task.Delay(1);
    }

    /// <summary>
    /// 他の駅名表示ボタン押下処理
    /// </summary>
    private async Task BtnMoreShow_OnClicked()
    {
        // Widens the shown prefix by DISPLAY_COUNT. With 45 matches, 20 rows become 40 and the
        // button stays visible. The next press takes up to 60, which yields 45, and the button
        // hides because 45 is not greater than 45.
        _bindingEntity.StationDataList = _searchResult.Take(_bindingEntity.StationDataList.Count + DISPLAY_COUNT).ToList();
        _bindingEntity.MoreShowButton_IsVisible = _searchResult.Count > _bindingEntity.StationDataList.Count;
        BindingEntity = _bindingEntity;
        await Task.Delay(1);
    }

    /// <summary>
    /// 駅名入力タブ押下処理
    /// </summary>
    private async Task BtnStationNameTab_OnClicked()
    {
        _bindingEntity.StationNameSelectionLayout_IsVisible = true;
        _bindingEntity.RouteSelectionLayout_IsVisible = false;
        // Switching tabs also hides any stop-station list opened from a selected line.
        _bindingEntity.NormalStopStationLayout_IsVisible = false;
        _bindingEntity.StationNameSearchLabel_BackgroundColor = Color.FromArgb("f2f2f2");
        _bindingEntity.StationNameSearchLabel_TextColor = Color.FromArgb("#007f5a");
        _bindingEntity.StationNameSearchLabel_BoxViewBGColor = Color.FromArgb("#007f5a");
        _bindingEntity.RouteSelectionLabel_BackgroundColor = Colors.White;
        _bindingEntity.RouteSelectionLabel_TextColor = Colors.Gray;
        _bindingEntity.RouteSelectionLabel_BoxViewBGColor = Colors.White;
        BindingEntity = _bindingEntity;
        await Task.Delay(1);
    }

    /// <summary>
    /// 路線から選ぶタブ押下処理
    /// </summary>
    private async Task BtnRouteTab_OnClicked()
    {
        // Besides swapping the tab styles, this re-reads the line list from Appekrosen on each
        // press. A null Hyojijun sorts last through long.MaxValue. Grouping on Rtcd keeps one
        // entry per line code, named from its first row in that order.
        _bindingEntity.StationNameSelectionLayout_IsVisible = false;
        _bindingEntity.RouteSelectionLayout_IsVisible = true;
        _bindingEntity.NormalStopStationLayout_IsVisible = false;
        _bindingEntity.RouteSelectionLabel_BackgroundColor = Color.FromArgb("f2f2f2");
        _bindingEntity.RouteSelectionLabel_TextColor = Color.FromArgb("#007f5a");
        _bindingEntity.RouteSelectionLabel_BoxViewBGColor = Color.FromArgb("#007f5a");
        _bindingEntity.StationNameSearchLabel_BackgroundColor = Colors.White;
        _bindingEntity.StationNameSearchLabel_TextColor = Colors.Gray;
        _bindingEntity.StationNameSearchLabel_BoxViewBGColor = Colors.White;

        // 路線一覧（表示順）
        _bindingEntity.TrainLineDataList = localDataBase.GetDataTable<Appekrosen>()
            .OrderBy(line => line.Hyojijun ?? long.MaxValue)
            .GroupBy(line => line.Rtcd)
            .Select(g => new TrainLineData { TrainLineCode = g.Key, TrainLineName = g.First().Rtnm })
            .ToList();
        BindingEntity = _bindingEntity;
        await Task.Delay(1);
    }

    /// <summary>
    /// 路線選択処理（路線の停車駅を表示）
    /// </summary>
    private async Task TrainLineSelect_OnClicked(TrainLineData aLine)
    {
        if (aLine == null)
        {
            return;
        }
        _bindingEntity.SelectedTrainLineName = aLine.TrainLineName;
        // Lists the chosen line's stations in Ekhyojijun order, one per Ekcd, then makes the
        // stop-station layout visible.
        _bindingEntity.NomalStationList = localDataBase.GetDataTable<Appekekimst>()
            .Where(st => st.Rtcd == aLine.TrainLineCode)
            .OrderBy(st => st.Ekhyojijun)
            .GroupBy(st => st.Ekcd)
            .Select(g => new SearchStationResultData { StationCode = g.Key, StationName = g.First().Eknk, StationKana = g.First().Eknkhg })
            .ToList();
        _bindingEntity.NormalStopStationLayout_IsVisible = true;
        BindingEntity = _bindingEntity;
        await Task.Delay(1);
    }

    /// <summary>
    /// 駅名選択処理（呼び出し元へ駅を返す）
    /// </summary>
    private async Task StationSelect_OnClicked(SearchStationResultData aStation)
    {
        if (aStation == null)
        {
            return;
        }
        DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        // The caller reads the code and name on return, together with TransitionParent set to this
        // screen's ID.
        dtaScrStt.StationCode = aStation.StationCode;
        dtaScrStt.StationName = aStation.StationName;
        dtaScrStt.TransitionParent = ViewModelScreenId;
        localDataStore.SetDataStore(dtaScrStt);

        await navigationService.PopModalAsync(true);
    }

    /// <summary>
    /// 戻るボタン押下処理（駅を返さずに戻る）
    /// </summary>
    private async Task BtnBack_OnClicked()
    {
        DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        // Empty strings replace any earlier selection, so backing out never returns a station.
        dtaScrStt.StationCode = string.Empty;
        dtaScrStt.StationName = string.Empty;
        dtaScrStt.TransitionParent = ViewModelScreenId;
        localDataStore.SetDataStore(dtaScrStt);

        await navigationService.PopModalAsync(true);
    }

    #endregion
}
