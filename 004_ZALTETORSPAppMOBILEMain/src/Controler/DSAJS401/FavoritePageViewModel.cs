/*
 * Drives the favorite-trains list screen, walking it through a chain of self events and overridden
 * completion callbacks. The steps run in order: fetch the server business date, update push
 * notifications, query the favorites, then rebuild the rows in UpdateView. Rows come from
 * DtuSdfvrt in the local data store, which is copied into _favoriteDataList and sorted by
 * FavoriteOrder. Sort mode changes row flags and the drag mode; finishing it renumbers the orders,
 * saves them and sends an order registration whose callback rebuilds the list. Row buttons write
 * DtaScrStt and DtaPHCond before opening a modal page. Web API errors become dialogs, and their
 * retry position IDs replay the failed step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using Syncfusion.Maui.ListView;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS401
{
    /// <summary>
    /// Relies on TopViewModelBase for the command tables, self-event dispatch, error dialogs, the
    /// tab title entity and localDataStore, all used throughout the class.
    /// </summary>
    public class FavoritePageViewModel : TopViewModelBase
    {
        // マイクルテスト起動
        private const int PosID_DSAJS401_Retry_Send_AI_KEY_006 = 8006;

        // プッシュ通知管理
        private const int PosID_DSAJS401_Retry_Send_AI_KEY_605 = 8605;

        // お気に入り列車照会
        private const int PosID_DSAJS401_Retry_Send_AI_KEY_801 = 8801;

        // お気に入り順番登録
        private const int PosID_DSAJS401_Retry_Send_AI_KEY_802 = 8802;

        public const string ICON_FILE_NAME_SEAT_TYPE_GREEN = "icon.png";
        public const string ICON_FILE_NAME_SEAT_TYPE_RESERVED_SEAT = "equipment_type.png";
        public const string ICON_FILE_NAME_SEAT_TYPE_GRAN_CLASS = "granclass.png";
        public const string ICON_FILE_NAME_SEAT_TYPE_PREMIUM_GREEN = "ts_resulttrainseatspec_pgreen_icon.png";
        public const string ICON_FILE_NAME_SEAT_TYPE_UNRESERVED_SEAT = "jibun.png";

        #region 操作ログ
        /// <summary>
        /// 操作ログ用Const
        /// </summary>
        public const string OP_NAME_ADD_FAVORITE_PRESS_BUTTON = "お気に入りを追加するボタン押下";
        public const string OP_NAME_PRESS_COMPLETE_BUTTON = "完了ボタン押下";

        /// <summary>
        /// These strings and the two above are read by operation ID through DSAJS401_OperationName
        /// and DSAJS401_OperationParam_01 at the end of the class, so their order there must stay 0
        /// = add-favorite button, 1 = complete button.
        /// </summary>
        public const string OP_NAME_ADD_FAVORITE_FROM_APP_HISTORY = "申込履歴からお気に入りを追加する";
        public const string OP_NAME_COMPLETE = "完了";

        public const string NORMAL_RESERVATION = "0";
        public const string OPERATION_MODE_FAVORITE = "3";
        public const string BUSINESSKBN_RESERVATION = "1";
        public const string ROUNDTRIPKBN_ONEWAYN = "1";
        /// <summary>
        /// Compared with each card's ViewSbtShosai in CheckCreditCard; a card matching either value
        /// makes ItemTransferSetDtaPhcond set WbSbt to "1".
        /// </summary>
        public const string VIEWSBTSHOSAI_JIPANGU = "1";
        public const string VIEWSBTSHOSAI_MIDDLE = "2";
        #endregion

        // Postion Id変換用テーブル.
        private Dictionary<string, int> WebApiRetryIdTbl = new Dictionary<string, int>
        {
            { "AI-006", PosID_DSAJS401_Retry_Send_AI_KEY_006 },
            { "AI-605", PosID_DSAJS401_Retry_Send_AI_KEY_605 },
            { "AI-801", PosID_DSAJS401_Retry_Send_AI_KEY_801 },
            { "AI-802", PosID_DSAJS401_Retry_Send_AI_KEY_802 }
        };
        /// <summary>
        /// Appended to DtaScrStt.SelectRideDate to form JousyaTimeOfUse in
        /// ItemTransferSetDtaPhcond. It is filled from app settings in
        /// Complete_ServerBusinessDateAcquisition and stays empty until that step runs.
        /// </summary>
        private string _quickJousyaTimeOfUse = "";

        //モデル
        private FavoritePageModel _modelInstance;

        /// <summary>
        /// クイック利用可能一か月のリスト数
        /// </summary>
        private int _maxFavoritesListNum;

        /// <summary>
        /// お気に入りリスト
        /// </summary>
        private List<FavoriteData> _favoriteDataList;
        /// <summary>
        /// Screen entity bound by the page; InitializeAsync replaces it with a fresh instance, and
        /// UpdateView, the sort handlers and DisplayFavoriteList edit its members.
        /// </summary>
        private FavoritePageEntity _endScreenData;
        /// <summary>
        /// Only assigning a whole new entity raises the change notification here; member edits rely
        /// on the entity itself.
        /// </summary>
        public FavoritePageEntity EntScreeData { get => _endScreenData; set { _endScreenData = value; OnPropertyChanged(nameof(EntScreeData)); } }

        #region ボタンアクション　(コマンド)
        /// <summary>
        /// [コマンド] クイック購入ボタン押下
        /// </summary>
        public System.Windows.Input.ICommand BuyQuicklyButtonClickedCommand { private set; get; }

        /// <summary>
        /// [コマンド] 編集ボタン押下
        /// </summary>
        public System.Windows.Input.ICommand DetailButtonClickedCommand { private set; get; }

        /// <summary>
        /// [コマンド] 並び替えボタン押下
        /// </summary>
        public System.Windows.Input.ICommand SortButtonClickedCommand { private set; get; }
        #endregion

        #region その他 画面部品Visible制御

        // クローズテスト開始
        public const string SELF_EVENT_CLOSURE_TEST_START = "SE_ClosureTestStart";

        // プッシュ通知テーブル更新
        public const string SELF_EVENT_UPDATE_PUSH_NOTIFICATION_TABLE = "SE_UpdatePushNotificationTable";

        // お気に入り順番登録処理
        public const string SELF_EVENT_PUT_FAVORITE_INFOMATION = "SE_PutFavoriteInfomation";

        // お気に入り列車照会処理
        public const string SELF_EVENT_GET_FAVORITE_INFOMATION = "SE_GetFavoriteInfomation";

        //共通処理の実行　操作
        public const int DSAJS401_OPERATION_FAVORITE_BUTTON = 0;
        /// <summary>
        /// Operation IDs passed to SetDtcIfdataParam; they index the arrays at the end of the
        /// class, so 0 logs DSAJS201 as the next screen and 1 logs DSAJS401.
        /// </summary>
        public const int DSAJS401_OPERATION_COMPLETE_BUTTON = 1;
        #endregion
        /// <summary>
        /// 共通のエラーダイアログで 「OK]ボタン押下時 表示する画面
        /// 継承先の個別画面でオーバライド
        /// </summary>
        protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
        {
            ConsoleLog.WriteLine("ID[" + ViewModelScreenId + "]BusinessErrorHandlingProcess( " + aWebApiErrorCode + " , " + aApiKey + " )");

            // The retry cases look up WebApiRetryIdTbl[aApiKey], so aApiKey must be one of AI-006,
            // AI-605, AI-801 or AI-802; any other key makes the dictionary indexer throw
            // KeyNotFoundException. Every case except -210 and default sends the user back to the
            // home tab.
            switch (aWebApiErrorCode)
            {
                case -1:                                                                // サービス異常
                    // A retry button is offered only when the stored DtcIfdata Ans equals "3".
                    // Otherwise the first button text is empty and 0 is passed as its position, so
                    // no retry event can match in DialogResult.
                    if (localDataStore.GetDataStore<DtcIfdata>().Ans == "3")
                    {   // 再試行ありのダイアログ表示
                        BusinessErrornDialog_JRTicketServiceError("再試行", "ホーム画面に戻る", WebApiRetryIdTbl[aApiKey], PosID_TOPVIEW_TabChangeToHome);
                    }
                    else
                    {
                        BusinessErrornDialog_JRTicketServiceError(string.Empty, "ホーム画面に戻る", 0, PosID_TOPVIEW_TabChangeToHome);
                    }
                    break;
                case -2:
                    // メンテナンス中
                    BusinessErrornDialog_NormalProcessing("ホーム画面に戻る", PosID_TOPVIEW_TabChangeToHome);
                    break;
                case -11:                                                               // 不測の事態エラー
                    BusinessErrornDialog_UnexpectedCase(string.Empty, "ホーム画面に戻る", 2, PosID_TOPVIEW_TabChangeToHome);
                    break;
                case -12:                                                               // 値範囲（未定義）エラー
                    BusinessErrornDialog_JRTicketServiceValueError("ホーム画面に戻る", PosID_TOPVIEW_TabChangeToHome);
                    break;
                case -13:                                                               // 異常終了
                    BusinessErrornDialog_AbnormalSystemProcessing("ホーム画面に戻る", PosID_TOPVIEW_TabChangeToHome);
                    break;
                case -22:                                                               // サーバーエラー
                    BusinessErrornDialog_ServerError(string.Empty, "ホーム画面に戻る", 2, PosID_TOPVIEW_TabChangeToHome);
                    break;
                case -23:                                                               // WAFブロック
                    BusinessErrornDialog_WafError(string.Empty, "ホーム画面に戻る", 2, PosID_TOPVIEW_TabChangeToHome);
                    break;
                case -91:                                                               // 高負荷
                    // Web-API通信リトライありのダイアログ表示
                    BusinessErrornDialog_HighLoad("再試行", "ホーム画面に戻る", WebApiRetryIdTbl[aApiKey], PosID_TOPVIEW_TabChangeToHome);
                    break;
                case -92:                                                               // 「繁忙緩和エラー」
                    // Web-API通信リトライありのダイアログ表示
                    BusinessErrornDialog_HighLoadError("再試行", "ホーム画面に戻る", WebApiRetryIdTbl[aApiKey], PosID_TOPVIEW_TabChangeToHome);
                    break;
                case -101:                                                              // WEB-API Client側でタイムアウト
                    BusinessErrornDialog_TimeOut("再試行", "ホーム画面に戻る", WebApiRetryIdTbl[aApiKey], PosID_TOPVIEW_TabChangeToHome);
                    break;
                case -210:                                                              // 不備事象の場合
                    BusinessErrornDialog_MasterSynchRrequired("OK");
                    break;
                default:
                    // Codes not handled above fall back to the base class handling.
                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    break;
            }
        }

        /// <summary>
        /// システムダイアログの「OK」ボタン押下
        /// </summary>
        public override void DialogResult(int pos)
        {
            ConsoleLog.WriteLine("ID[" + ViewModelScreenId + "] DialogResult( " + pos + " )");

            // Reverses the table lookup. For example, a client timeout (-101) on AI-801 shows
            // position 8801, and pressing retry here re-runs SE_GetFavoriteInfomation. Other
            // positions, including the home-tab one, go to the base class.
            switch (pos)
            {
                case PosID_DSAJS401_Retry_Send_AI_KEY_006:
                    // 画面遷移起動時のマイクロテスト起動
                    ViewModelSelfEvent(SELF_EVENT_CLOSURE_TEST_START);
                    break;
                case PosID_DSAJS401_Retry_Send_AI_KEY_605:
                    // 通知受信記録取得要求
                    ViewModelSelfEvent(SELF_EVENT_UPDATE_PUSH_NOTIFICATION_TABLE);
                    break;
                case PosID_DSAJS401_Retry_Send_AI_KEY_802:
                    //お気に入り順番登録
                    ViewModelSelfEvent(SELF_EVENT_PUT_FAVORITE_INFOMATION);
                    break;
                case PosID_DSAJS401_Retry_Send_AI_KEY_801:
                    //お気に入り列車照会
                    ViewModelSelfEvent(SELF_EVENT_GET_FAVORITE_INFOMATION);
                    break;
                default:
                    base.DialogResult(pos);
                    break;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FavoritePageViewModel(INavigationService navigationService) : base(navigationService, true)
        {
            // Must be set before InitializeAsync, which passes it to FavoritePageModel; it is also
            // the prefix of every log line in this class.
            ViewModelScreenId = "DSAJS401";

            // ボタン機能登録
            AddCommandFunctionTableBtn("btnSortEnable", SortEnable_OnClicked);
            // Button keys map to handlers. Only the add-from-history handler is wrapped by
            // ExecButtonFunction; the two sort-mode handlers are registered directly.
            AddCommandFunctionTableBtn("btnSortDone", SortDone_OnClicked);
            AddCommandFunctionTableBtn("btnAddFavoriteFromHistory", ExecButtonFunction(AddFavoriteFromHistory_OnClicked));
            // タイトル　シーケンス
            AddCommandFunctionTable(SELF_EVENT_GET_FAVORITE_INFOMATION, SE_GetFavoriteInfomation);
            // These self-event names are the same strings DialogResult raises for retries, so one
            // handler serves both the first run and a retry.
            AddCommandFunctionTable(SELF_EVENT_PUT_FAVORITE_INFOMATION, SE_PutFavoriteInfomation);
            AddCommandFunctionTable(SELF_EVENT_CLOSURE_TEST_START, SE_ClosureTestStart);
            AddCommandFunctionTable(SELF_EVENT_UPDATE_PUSH_NOTIFICATION_TABLE, SE_UpdatePushNotificationTable);
            
            //Rackに表示するボタンの機能登録
            BuyQuicklyButtonClickedCommand = new Command<int>(ExecButtonFunction<int>(async deleteIndex => await BuyQuickly_OnClicked(deleteIndex)));
            // Row commands receive the row index as their parameter. Buy and detail go through
            // ExecButtonFunction and also apply their own IsCanClick guard; the sort command is
            // neither wrapped nor guarded.
            DetailButtonClickedCommand = new Command<int>(ExecButtonFunction<int>(async detailIndex => await CheckDetail_OnClicked(detailIndex)));
            SortButtonClickedCommand = new Command<int>(async sortIndex => await Sort_OnClicked(sortIndex));
        }

        /// <summary>
        /// 画面初期化
        /// </summary>
        public override Task InitializeAsync(object navigationData)
        {
            // Every later step dereferences _modelInstance, so the model must be created here
            // before InitialProcessingStartAsync starts the self-event chain.
            _modelInstance = new FavoritePageModel(this, ViewModelScreenId);
            EntScreeData = new FavoritePageEntity();
            SetPageTitle();
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// 初期起動処理
        /// </summary>
        public override Task InitialProcessingStartAsync()
        {
            SetPageTitle();
            // Starts the startup chain: SE_ClosureTestStart asks for the server business date, and
            // the overrides below continue it through the push notification update to the
            // favorites query.
            ViewModelSelfEvent(SELF_EVENT_CLOSURE_TEST_START);              // マイクロテスト起動
            // Dragging stays off until SortEnable_OnClicked switches it to OnHold.
            EntScreeData.DragMode = DragStartMode.None;
            return base.InitialProcessingStartAsync();
        }
        /// <summary>
        /// Default title state: only the inactive sort label is shown. UpdateView shows the active
        /// label once there is more than one row. Reassigning TabTitleEntity after editing
        /// _tabTitleEntity pushes the changed flags to the page.
        /// </summary>
        public void SetPageTitle()
        {
            _tabTitleEntity.TitleName = "お気に入り列車一覧";
            _tabTitleEntity.IsVisibleTitleRightActiveSortLabel = false;
            _tabTitleEntity.IsVisibleTitleRightInactiveCompleteLabel = false;
            _tabTitleEntity.IsVisibleTitleRightInactiveSortLabel = true;
            TabTitleEntity = _tabTitleEntity;
        }

        /// <summary>
        /// 共通処理-クイック申込可能期間、クイック申込可能期間の取得
        /// </summary>
        private async Task SE_ClosureTestStart()
        {
            // Opens the activity indicator that UpdateView closes at the end of the chain.
            _modelInstance.DoShowPopUpActivityIndicator();
            ServerBusinessDateAcquisition(false);
            // The one-millisecond delay only gives the method an awaited step; the real work
            // finishes later in callbacks.
            await Task.Delay(1);
        }
        protected override void Complete_ServerBusinessDateAcquisition()
        {
            // お気に入り登録可能件数取得
            var MaxInsertFavoritesListNum = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("MaxInsertFavoritesListNum");
            // The registrable maximum caps the rows in DisplayFavoriteList and decides whether the
            // add button is shown. For example, a setting of "10" with 12 stored favorites shows
            // 10 rows and hides the add button.
            _maxFavoritesListNum = Functions.ToInt(MaxInsertFavoritesListNum);

            // クイック利用可能期間
            var quickJousyaTimeOfUse = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("QuickJousyaTimeOfUse");
            _quickJousyaTimeOfUse = quickJousyaTimeOfUse;

            // Next link of the startup chain, run only after the settings above have been read.
            ViewModelSelfEvent(SELF_EVENT_UPDATE_PUSH_NOTIFICATION_TABLE);
        }

        /// <summary>
        /// 共通処理-プッシュ通知管理
        /// </summary>
        private async Task SE_UpdatePushNotificationTable()
        {
            // WebApiに通知する
            _modelInstance.SetApiErrorCallBackAI601Or604Func(this.CallBackErrorSetNextApiCallRoute);
            UpdateNotificationReadManagemen(_modelInstance);
            await Task.Delay(1);
        }

        /// <summary>
        /// Continues the chain after the common processing by clearing the callback installed above
        /// and querying the favorites.
        /// </summary>
        protected override void Complete_CommonBaseProcessing()
        {
            // 定期？カード系のコールバック処理をクリアする
            _modelInstance.SetApiErrorCallBackFuncClear();
            // 画面コンテンツ表示
            ViewModelSelfEvent(SELF_EVENT_GET_FAVORITE_INFOMATION);
        }

        /// <summary>
        /// お気に入り列車照会処理
        /// </summary>
        private async Task SE_GetFavoriteInfomation()
        {
            // If the model is null nothing is sent, and the callback never runs.
            _modelInstance?.GetFavoriteInfomation(CallBackGetFavoriteInfomation);
            await Task.Delay(1);
        }

        /// <summary>
        /// UpdateView reads DtuSdfvrt from the local data store rather than any result passed here,
        /// so the list shows whatever the store holds when this runs.
        /// </summary>
        private void CallBackGetFavoriteInfomation()
        {
            UpdateView();
        }

        /// <summary>
        /// お気に入り順番登録
        /// </summary>
        private async Task SE_PutFavoriteInfomation()
        {
            // Shows the indicator that UpdateView closes. Because the callback rebuilds every row
            // with the sort flags off, the screen also leaves sort mode after registration.
            _modelInstance.DoShowPopUpActivityIndicator();
            _modelInstance?.PutFavoriteInfomation(CallBackPutFavoriteInfomation);
            await Task.Delay(1);
        }

        private void CallBackPutFavoriteInfomation()
        {
            UpdateView();
        }

        /// <summary>
        /// お気に入り列車の順番を整えてリスト化する
        /// </summary>
        public bool SortFavoriteList()
        {
            //お気に入り列車情報
            DtuSdfvrt favoriteDatas = localDataStore.GetDataStore<DtuSdfvrt>();

            // A missing or empty stored array returns false before touching _favoriteDataList, so
            // the previous list object is kept as it was.
            if (favoriteDatas.FavoriteDatas == null || favoriteDatas.FavoriteDatas.Length == 0)
            {
                return false;
            }

            int itemNum = favoriteDatas.FavoriteDatas.Length;
            // The old list is cleared before being replaced, so any caller still holding it sees
            // it empty.
            if (_favoriteDataList != null)
            {
                _favoriteDataList.Clear();
            }

            // Each entry is copied into a new FavoriteData. SortDone_OnClicked can then rewrite
            // FavoriteOrder on the copies while still comparing against the stored array, until it
            // saves.
            _favoriteDataList = new List<FavoriteData>();
            for (int i = 0; i < itemNum; i++)
            {
                FavoriteData item = favoriteDatas.FavoriteDatas[i];
                FavoriteData tmp = new FavoriteData();
                DeepCopyFavoriteData(item, tmp);
                _favoriteDataList.Add(tmp);
            }
            // Ascending by FavoriteOrder through subtraction; stored orders 102, 101, 103 come out
            // as 101, 102, 103. List.Sort is not stable, so equal orders may swap.
            _favoriteDataList.Sort((a, b) => { return (int)(a.FavoriteOrder - b.FavoriteOrder); });

            return true;
        }

        /// <summary>
        /// お気に入り列車内容に基づいて画面更新データを作成する
        /// </summary>
        public void UpdateView()
        {
            // Empty store path: the add button is shown and enabled, the empty placeholder is set,
            // and TrainList is replaced by an empty collection. The title labels are left as they
            // were.
            if (SortFavoriteList() == false)
            {
                //登録一覧に何もなし
                EntScreeData.IsVisibleAddFavorite = true;
                EntScreeData.IsEnableAddFavorite = true;
                EntScreeData.IsNoFavorites = true;
                EntScreeData.TrainList = new System.Collections.ObjectModel.ObservableCollection<FavoritePageEntity.Train>();
            }
            else
            {
                //お気に入り登録一覧リスト表示
                DisplayFavoriteList();
                // Set first and then corrected by the row count below.
                EntScreeData.IsNoFavorites = true;
                //画面上部表示
                _tabTitleEntity.IsVisibleTitleRightInactiveCompleteLabel = false;
                // TrainList can still be empty here when _maxFavoritesListNum is zero or less,
                // since DisplayFavoriteList caps rows at it. With one row only the inactive sort
                // label shows; with three rows the active label shows.
                if (EntScreeData.TrainList?.Count > 0)
                {
                    _tabTitleEntity.IsVisibleTitleRightActiveSortLabel = EntScreeData.TrainList?.Count > 1 ? true : false;
                    _tabTitleEntity.IsVisibleTitleRightInactiveSortLabel = EntScreeData.TrainList?.Count > 1 ? false : true;
                    EntScreeData.IsNoFavorites = false;
                }
                else
                {
                    _tabTitleEntity.IsVisibleTitleRightActiveSortLabel = false;
                    _tabTitleEntity.IsVisibleTitleRightInactiveSortLabel = true;
                    EntScreeData.IsNoFavorites = true;
                }
            }
            // The page is shown on both the empty path and the list path.
            PageIsVisible = true;
            // Closes the indicator opened by SE_ClosureTestStart or SE_PutFavoriteInfomation, on
            // both paths.
            _modelInstance.DoClosePopUpActivityIndicator();
            // 描画更新
            TabPageUpDateView();
        }

        /// <summary>
        /// [押下時処理] 並び替えボタン↕↑↓
        /// 並び替えを可能にする
        /// </summary>
        private async Task SortEnable_OnClicked()
        {
            //並び替えモードの表示に切り替える
            _tabTitleEntity.IsVisibleTitleRightActiveSortLabel = false;
            // Sort mode shows the complete label, hides both sort labels and disables adding while
            // rows are being dragged.
            _tabTitleEntity.IsVisibleTitleRightInactiveCompleteLabel = true;
            _tabTitleEntity.IsVisibleTitleRightInactiveSortLabel = false;
            EntScreeData.IsEnableAddFavorite = false;

            // Each row shows its sort handle and swaps its buy button for the inactive one.
            foreach (FavoritePageEntity.Train train in EntScreeData.TrainList)
            {
                train.IsVisableSort = true;
                train.IsVisableByeQuicklyActive = false;
                train.IsVisableByeQuicklyInactive = true;
            }
            // OnHold lets the Syncfusion list view start a drag on a long press;
            // SortDone_OnClicked and CancelSortMode reset it to None.
            EntScreeData.DragMode = DragStartMode.OnHold;
            await Task.Delay(1);
        }

        /// <summary>
        /// [押下時処理] 完了ボタン
        /// 並び替えを保存する
        /// </summary>
        private async Task SortDone_OnClicked()
        {
            bool IsChange = false;
            DtuSdfvrt FavoriteDatasPerData = localDataStore.GetDataStore<DtuSdfvrt>();
            // Dragging is switched off before the new order is read, so rows cannot move during
            // the loop.
            EntScreeData.DragMode = DragStartMode.None;
            // i is the display position after dragging. ListIndex still holds each row's index
            // into _favoriteDataList from DisplayFavoriteList, because a dragged row carries its
            // ListIndex with it.
            for (int i = 0; i < EntScreeData.TrainList.Count; i++)
            {
                var trainIndex = EntScreeData.TrainList.ElementAt(i).ListIndex;
                var trainNo = _favoriteDataList.ElementAt(trainIndex).FavoriteOrder;
                var trainNo2 = FavoriteDatasPerData.FavoriteDatas[i].FavoriteOrder;
                // A change is flagged when the stored order at position i differs from the order
                // of the row now shown there. For example, stored orders 101, 102 with the rows
                // swapped give 101 != 102 at i = 0.
                if (trainNo2 != trainNo
                    || _favoriteDataList[trainIndex].FavoriteName != EntScreeData.TrainList.ElementAt(trainIndex).FavoriteName
                    )
                {
                    IsChange = true;
                }
                // Keeps the hundreds part and replaces the rest with the 1-based position, using
                // integer division. For example, order 205 dropped at i = 0 becomes 201, and 103
                // at i = 2 stays 103.
                var temp = trainNo / 100 * 100 + i + 1;
                _favoriteDataList.ElementAt(trainIndex).FavoriteOrder = temp;
                // ListIndex becomes the display position, which matches _favoriteDataList once it
                // is re-sorted below; with no change the order was already the same.
                EntScreeData.TrainList.ElementAt(i).ListIndex = i;
            }

            //並び替え終わったら
            if (IsChange)
            {
                //プレファレンスに保存
                _favoriteDataList.Sort((a, b) => { return (int)(a.FavoriteOrder - b.FavoriteOrder); });
                localDataStore.SetDataStore<DtuSdfvrt>(new DtuSdfvrt() { FavoriteDatas = _favoriteDataList.ToArray() });
                //操作ログ設定
                SetDtcIfdataParam(DSAJS401_OPERATION_COMPLETE_BUTTON);
            }
            //WWP通信
            ViewModelSelfEvent(SELF_EVENT_PUT_FAVORITE_INFOMATION);
            await Task.Delay(1);
        }

        /// <summary>
        /// 並び替えモードを解除
        /// </summary>
        public void CancelSortMode()
        {
            // Returns to normal mode. Unlike UpdateView, it shows the active sort label without
            // checking the row count.
            _tabTitleEntity.IsVisibleTitleRightActiveSortLabel = true;
            _tabTitleEntity.IsVisibleTitleRightInactiveCompleteLabel = false;
            _tabTitleEntity.IsVisibleTitleRightInactiveSortLabel = false;
            EntScreeData.IsEnableAddFavorite = true;

            foreach (FavoritePageEntity.Train train in EntScreeData.TrainList)
            {
                train.IsVisableSort = false;
                train.IsVisableByeQuicklyActive = true;
                train.IsVisableByeQuicklyInactive = false;
            }
            EntScreeData.DragMode = DragStartMode.None;
        }

        /// <summary>
        /// [押下時処理] 並び替えボタン
        /// </summary>
        private async Task Sort_OnClicked(int index)
        {
            await Task.Delay(1);
        }

        /// <summary>
        /// [押下時処理] クイック購入ボタン
        /// </summary>
        private async Task BuyQuickly_OnClicked(int index)
        {
            try
            {
                // Blocks a second tap while the half-second lock below is active.
                if (IsCanClick == false)
                {
                    return;
                }

                // The first page of the root navigation stack is expected to be a TabbedPage. If
                // it is not, the cast yields null, the dereference throws, and the catch shows the
                // system alert. Disabling that page blocks input on every tab.
                var mainPage = Application.Current!.MainPage!.Navigation.NavigationStack[0] as TabbedPage;
                mainPage!.IsEnabled = false;
                IsCanClick = false;
                var timer = Application.Current?.Dispatcher.CreateTimer();
                timer!.Interval = TimeSpan.FromSeconds(0.5);
                // The handler is kept in a variable so it can detach itself; the timer fires once
                // after 0.5 s, stops, and re-enables clicks and the tabbed page.
                EventHandler? tick = null;
                tick = (s, e) =>
                {
                    timer.Stop();
                    timer.Tick -= tick;
                    IsCanClick = true;
                    mainPage.IsEnabled = true;
                };
                timer.Tick += tick;
                timer.Start();
                // Both data store writes happen before the modal navigation, so the transition
                // parameters are in place when the next page is opened.
                ItemTransferDtaScrStt(nameof(BuyQuickly_OnClicked), index);
                ItemTransferSetDtaPhcond(index);
                await navigationService.NavigateModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS104.DateSettingPageViewModel>();
            }
            catch (Exception e)
            {
                ConsoleLog.WriteLine(nameof(BuyQuickly_OnClicked) + " : " + e.ToString());
                ShowSystemAlertDialog();
            }
        }

        /// <summary>
        /// [押下時処理] 編集ボタン
        /// </summary>
        private async Task CheckDetail_OnClicked(int index)
        {
            try
            {
                // Same half-second tap lock as BuyQuickly_OnClicked, protecting the detail
                // navigation from repeated taps.
                if(IsCanClick == false)
                {
                    return;
                }

                var mainPage = Application.Current!.MainPage!.Navigation.NavigationStack[0] as TabbedPage;
                mainPage!.IsEnabled = false;
                IsCanClick = false;
                var timer = Application.Current?.Dispatcher.CreateTimer();
                timer!.Interval = TimeSpan.FromSeconds(0.5);
                EventHandler? tick = null;
                tick = (s, e) =>
                {
                    timer.Stop();
                    timer.Tick -= tick;
                    IsCanClick = true;
                    mainPage.IsEnabled = true;
                };
                timer.Tick += tick;
                timer.Start();
                // Stores the selected favorite's Id and this screen as the detail caller before
                // opening the detail modal.
                ItemTransferDtaScrStt(nameof(CheckDetail_OnClicked), index);
                await navigationService.NavigateModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS402.FavoriteDetailPageViewModel>();
            }
            catch (Exception e)
            {
                ConsoleLog.WriteLine(nameof(CheckDetail_OnClicked) + " : " + e.ToString());
                ShowSystemAlertDialog();
            }
        }

        /// <summary>
        /// [押下時処理] 列車から追加ボタン
        /// </summary>
        private async Task AddFavoriteFromHistory_OnClicked()
        {
            // 申込履歴の画面起動時の遷移パラメータを設定
            SetDtcIfdataParam(DSAJS401_OPERATION_FAVORITE_BUTTON);

            //遷移準備
            ItemTransferDtaScrStt(nameof(AddFavoriteFromHistory_OnClicked), 0);

            // 申込履歴タブへ遷移する
            navigationService.TabPageMove(3);

            // SetDtcIfdataParam runs before ItemTransferDtaScrStt sets TransitionParent, so the
            // log's PrevScreenName holds the parent stored by the previous transition. The tab
            // switch is not awaited.
            await Task.Delay(1);
        }

        /// <summary>
        /// [押下時処理] 戻るボタン
        /// </summary>
        public override bool OnBackKeyPressed()
        {
            // Always returns true, so the hardware back key never falls through. It moves to the
            // root tab only when IsFinishTask returns true and UpdateView has already made the
            // page visible.
            if (navigationService.IsFinishTask())
            {
                if (PageIsVisible) // ローディング performance向上対応
                {
                    navigationService.TabPageMoveRoot();
                }
            }
            // ハードウェア端末の戻る操作を無効化
            return true;
        }

        /// <summary>
        /// 各画面遷移用パラメータ設定
        /// </summary>
        /// <param name="aFunction"></param>
        private void ItemTransferDtaScrStt(string aFunction, int aParam)
        {
            // Reads the current DtaScrStt, changes only the fields for the calling handler and
            // writes it back; an unmatched caller name saves it unchanged.
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            switch (aFunction)
            {
                case nameof(BuyQuickly_OnClicked):
                    // aParam indexes _favoriteDataList. An out-of-range index, or an Id without a
                    // value, throws inside the click handler's try block and ends in the system
                    // alert.
                    var favoriteDatak = _favoriteDataList.ElementAt(aParam);
                    dtaScrStt.ReservationKbn    = NORMAL_RESERVATION;               // [DSAJS104]通常予約フラグ  "0"固定
                    dtaScrStt.OperationMode     = OPERATION_MODE_FAVORITE;          // [DSAJS104]操作モード区分  "3"固定　お気に入り
                    dtaScrStt.BusinessKbn       = BUSINESSKBN_RESERVATION;          // [DSAJS104]受付業務区分    "1"固定　申込み
                    dtaScrStt.TransitionParent  = "DSAJS401";
                    dtaScrStt.RoundTripKbn      = ROUNDTRIPKBN_ONEWAYN;             // [DSAJS104]片道往復区分    "1"固定　片道
                    dtaScrStt.FavoritNo         = favoriteDatak.Id.Value;
                    // ItemTransferSetDtaPhcond reads this value right after, so JousyaTimeOfUse
                    // becomes just _quickJousyaTimeOfUse.
                    dtaScrStt.SelectRideDate    = string.Empty;
                    dtaScrStt.QuickSeniId       = "DSAJS401";
                    break;
                case nameof(CheckDetail_OnClicked):
                    var favoriteDatai = _favoriteDataList.ElementAt(aParam);
                    dtaScrStt.FavoritNo = favoriteDatai.Id.Value;
                    dtaScrStt.TransitionParent = "DSAJS401";
                    dtaScrStt.SyosaiSeniId = "DSAJS401";
                    break;
                case nameof(AddFavoriteFromHistory_OnClicked):
                    dtaScrStt.TransitionParent = "DSAJS401";
                    break;
            }

            localDataStore.SetDataStore(dtaScrStt);
            //↑戻りがわからないので前にいた画面名を入れるようにする
        }

        /// <summary>
        /// 画面表示設定処理
        /// </summary>
        private void DisplayFavoriteList()
        {
            // Rows are built from the already sorted copies, so display order follows
            // FavoriteOrder.
            int totalListNum = _favoriteDataList.Count();

            // Adding is possible only below the maximum; for example, with a maximum of 5, four
            // favorites show the button and five hide it.
            EntScreeData.IsVisibleAddFavorite = ((totalListNum < _maxFavoritesListNum) ? true : false);
            EntScreeData.IsEnableAddFavorite = ((totalListNum < _maxFavoritesListNum) ? true : false);

            //Listに入れる用のリストを用意
            int loopLimite = totalListNum > _maxFavoritesListNum ? _maxFavoritesListNum : totalListNum;
            // At most the maximum number of rows is built. With 7 favorites and a maximum of 5,
            // only the first five by order appear.
            EntScreeData.TrainList = new System.Collections.ObjectModel.ObservableCollection<FavoritePageEntity.Train>();

            for (int i = 0; i < loopLimite; i++)
            {
                FavoriteData item = _favoriteDataList.ElementAt(i);

                string trainName = item.TrainName;

                //時刻調整
                string departureTimeH;
                string departureTimeM;
                string departureTime;

                string arrivalTimeH;
                string arrivalTimeM;
                string arrivalTime;
                // Times are read as four leading digits HHmm, so "0930" becomes "09:30". Only
                // ArgumentOutOfRangeException is caught: if either time is shorter than four
                // characters, both times fall back to "00:00".
                try
                {
                    departureTimeH = item.DepartureTime.Substring(0, 2);
                    departureTimeM = item.DepartureTime.Substring(2, 2);
                    departureTime = departureTimeH + ":" + departureTimeM;
                    arrivalTimeH = item.ArrivalTime.Substring(0, 2);
                    arrivalTimeM = item.ArrivalTime.Substring(2, 2);
                    arrivalTime = arrivalTimeH + ":" + arrivalTimeM;
                }
                catch (ArgumentOutOfRangeException)
                {//文字数が足りない場合に00:00で処理
                    departureTime = "00:00";
                    arrivalTime = "00:00";
                }

                //人数調整
                string numberOfPeople = Functions.NumberOfPeopleToString(Functions.Toint(item.Adults), Functions.Toint(item.Childs));

                FavoritePageEntity.Train trains = new FavoritePageEntity.Train();
                trains.FavoriteName = item.FavoriteName;
                trains.TrainNameAndNum = trainName;
                trains.GetOnStationName = item.JEkiMei;
                trains.GetOffStationName = item.KEkiMei;
                trains.DepartureTime = departureTime;
                trains.ArrivalTime = arrivalTime;
                // 座席内容
                var resultFacilityIconFileNameAndTextName = new Functions.ResultFacilityIconFileNameAndTextName(item.TravelClassType, item.GranClassType, item.ExtraFacilityType);
                // Seat text, icon and sub text all come from one
                // Functions.ResultFacilityIconFileNameAndTextName call built from the class, gran
                // class and extra facility types.
                trains.SeatTypeName = resultFacilityIconFileNameAndTextName.TextName;
                trains.SeatTypeIcon = resultFacilityIconFileNameAndTextName.IconFileName;
                trains.SeatTypeComment = resultFacilityIconFileNameAndTextName.SubText;
                // 設備内容条件付きで表示
                if (item.TravelClassType == Define.TRAVELS_CLASS_TYPE_7 && item.GranClassType == Define.GRAN_CLASS_TYPE_2 ||
                    item.TravelClassType == Define.TRAVELS_CLASS_TYPE_1 && item.ExtraFacilityType == Define.EXTRA_FACILITY_TYPE_02 ||
                    item.TravelClassType == Define.TRAVELS_CLASS_TYPE_3 && item.ExtraFacilityType == Define.EXTRA_FACILITY_TYPE_02)
                {
                    // && binds tighter than ||, so the sub text is visible when any one of the
                    // three class and facility pairs above matches.
                    trains.IsVisibleSeatTypeComment = true;
                }
                else
                {
                    trains.IsVisibleSeatTypeComment = false;
                }

                //席内容
                trains.NumberOfPeople = numberOfPeople;
                // Equals the position in _favoriteDataList at build time; the buy and detail
                // handlers and SortDone_OnClicked rely on this mapping.
                trains.ListIndex = i;
                //ボタン
                trains.IsVisableByeQuicklyActive = true;
                //並び替えボタン
                trains.IsVisableSort = false;
                //完了ボタン
                trains.IsVisableByeQuicklyInactive = false;

                // Rows start in normal mode: active buy button visible, sort handle and inactive
                // buy button hidden.
                EntScreeData.TrainList.Add(trains);
            }
        }

        /// <summary>
        /// システムコードと座席内容から画面表示する内容を作る
        /// </summary>
        /// <param name="aData"></param>
        /// <returns></returns>
        private string SeatTypeJudgmentToString(FavoriteData aData)
        {
            if (aData.TravelClassType == Define.TRAVELS_CLASS_TYPE_1)
            {
                return "グリーン";
            }
            if (aData.TravelClassType == Define.TRAVELS_CLASS_TYPE_3)
            {
                return "指定席";
            }
            if (aData.TravelClassType == Define.TRAVELS_CLASS_TYPE_7)
            {
                if (aData.GranClassType == Define.GRAN_CLASS_TYPE_1 ||
                    aData.GranClassType == Define.GRAN_CLASS_TYPE_2)
                {
                    return "グランクラス";
                }
                if (aData.GranClassType == Define.GRAN_CLASS_TYPE_3)
                {
                    return "プレミアムグリーン";
                }
            }
            if (aData.TravelClassType == Define.TRAVELS_CLASS_TYPE_9)
            {
                return "自由席";
            }
            return string.Empty;
        }

        /// <summary>
        /// システムコードと座席内容から画面表示するImgファイルを作る
        /// </summary>
        /// <param name="aData"></param>
        private string SeatTypeJudgmentIconSrc(FavoriteData aData)
        {
            if (aData.TravelClassType == Define.TRAVELS_CLASS_TYPE_1)
            {
                return ICON_FILE_NAME_SEAT_TYPE_GREEN;
            }
            if (aData.TravelClassType == Define.TRAVELS_CLASS_TYPE_3)
            {
                return ICON_FILE_NAME_SEAT_TYPE_RESERVED_SEAT;
            }
            if (aData.TravelClassType == Define.TRAVELS_CLASS_TYPE_7)
            {
                if (aData.GranClassType == Define.GRAN_CLASS_TYPE_1)
                {
                    return ICON_FILE_NAME_SEAT_TYPE_GRAN_CLASS;
                }
                if (aData.GranClassType == Define.GRAN_CLASS_TYPE_2)
                {
                    return ICON_FILE_NAME_SEAT_TYPE_GRAN_CLASS; // こっちはグランクラスプレミアム
                }
                if (aData.GranClassType == Define.GRAN_CLASS_TYPE_3)
                {
                    return ICON_FILE_NAME_SEAT_TYPE_PREMIUM_GREEN;
                }
            }
            if (aData.TravelClassType == Define.TRAVELS_CLASS_TYPE_9)
            {
                return ICON_FILE_NAME_SEAT_TYPE_UNRESERVED_SEAT;
            }
            return string.Empty;
        }

        /// <summary>
        /// 画面遷移用のパラメータを設定する
        /// </summary>
        private void ItemTransferSetDtaPhcond(int index)
        {
            /*** 検索条件返却データ（[DTA]照会要求(DSAJS205)） ***/
            var favoriteDataForSuper = _favoriteDataList.ElementAt(index);
            // Starts from the stored DtaPHCond and overwrites the search fields, so members not
            // set here keep their earlier values.
            var dtaPHCond = localDataStore.GetDataStore<DtaPHCond>();
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            dtaPHCond.RoundTripType = null;                                  // 往復区分

            dtaPHCond.Adult = favoriteDataForSuper.Adults;                  // 人数（おとな）
            dtaPHCond.Child = favoriteDataForSuper.Childs;                  // 人数（こども）
            // The ride date was just cleared by ItemTransferDtaScrStt, so this normally equals the
            // quick-use time setting alone.
            dtaPHCond.JousyaTimeOfUse = dtaScrStt.SelectRideDate + _quickJousyaTimeOfUse;   // 乗車時間(往路)

            dtaPHCond.JEkiCd = favoriteDataForSuper.JEkiCd;                // 乗車駅駅CD
            dtaPHCond.JEkiMei = favoriteDataForSuper.JEkiMei;               // 乗車駅駅名
            dtaPHCond.KEkiCd = favoriteDataForSuper.KEkiCd;                // 降車駅駅CD
            dtaPHCond.KEkiMei = favoriteDataForSuper.KEkiMei;               // 降車駅駅名

            dtaPHCond.HcKbn = "0";                                           // 発着区分
            dtaPHCond.SerchKbn = "2";                                           // 検索区分(2固定)
            dtaPHCond.ZtTrainFlg = false;                                       // 全席満席除外フラグ
            dtaPHCond.ZtTrainCnt = 0;                                           // 全席満席除外本数        
            dtaPHCond.TokaiKansenFlg = false;                                       // 東海道新幹線他社除外フラグ
            dtaPHCond.KansenFlg = true;                                        // 新幹線のみ除外フラグ
            dtaPHCond.KosokuJogaiFlg = false;                                       // 高速バス他社除外フラグ
            dtaPHCond.ZairaiFlg = true;                                        // 在来線のみ除外フラグ            
            dtaPHCond.LocalJogaiFlg = false;                                       // ローカル線他社除外フラグ
            dtaPHCond.KiboCnt = 1;                                              // 希望本数

            //クレジットカードによって値を変える
            var resultCredit = CheckCreditCard();
            // WbSbt is "1" only when CheckCreditCard finds a matching card; otherwise it is an
            // empty string.
            if (resultCredit == true)
            {
                dtaPHCond.WbSbt = "1";     // 予約表示種別
            }
            else
            {
                dtaPHCond.WbSbt = string.Empty;     // 予約表示種別
            }

            // Builds exactly one direct section holding exactly one train, both filled from the
            // selected favorite's stations and train, with TuBan numbered 1.
            dtaPHCond.DirectSections = new DirectSection[1];
            dtaPHCond.DirectSections[0] = new DirectSection();
            dtaPHCond.DirectSections[0].Trains = new PHCondTrain[1];       // 指定列車情報区間テーブル 列車番号(jogacd)　列車名(trainname) + 区間(ルート)
            dtaPHCond.DirectSections[0].Trains[0] = new PHCondTrain();

            dtaPHCond.DirectSections[0].TuBan = 1;                               // 通番
            dtaPHCond.DirectSections[0].DsdepartekiCd = favoriteDataForSuper.JEkiCd;                // 直指定発駅CD
            dtaPHCond.DirectSections[0].DsarrivalekiCd = favoriteDataForSuper.KEkiCd;                // 直指定着駅CD
            dtaPHCond.DirectSections[0].KansenFlg = true;                                        // 新幹線のみ除外フラグ
            dtaPHCond.DirectSections[0].KosokuJogaiFlg = false;                                       // 高速バス他社除外フラグ
            dtaPHCond.DirectSections[0].ZairaiFlg = true;                                        // 在来線のみ除外フラグ            
            dtaPHCond.DirectSections[0].LocalJogaiFlg = false;                                       // ローカル線他社除外フラグ

            dtaPHCond.DirectSections[0].Trains[0].Joge = favoriteDataForSuper.Joge;                   // 列車番号(jogacd)
            dtaPHCond.DirectSections[0].Trains[0].TrainName = favoriteDataForSuper.TrainKana;               // 漢字かな表記
            dtaPHCond.DirectSections[0].Trains[0].TrainNo = favoriteDataForSuper.TrainNo;                 // 列車No

            // Saved before the modal navigation in BuyQuickly_OnClicked.
            localDataStore.SetDataStore(dtaPHCond);
        }

        /// <summary>
        /// クレジットカードの内容確認
        /// </summary>
        public bool CheckCreditCard()
        {
            var datastore = localDataStore.GetDataStore<DtuCredit>();

            // With no card list there is nothing to match, so the result is false.
            if (datastore.CreditCards == null)
            {
                return false;
            }

            // Stops at the first card whose ViewSbtShosai text is "1" or "2". For cards valued 3
            // then 2, it returns true on the second.
            for (int i = 0; i < datastore.CreditCards.Count(); i++)
            {
                if (datastore.CreditCards[i].ViewSbtShosai.ToString() == VIEWSBTSHOSAI_JIPANGU)
                {
                    return true;
                }
                if (datastore.CreditCards[i].ViewSbtShosai.ToString() == VIEWSBTSHOSAI_MIDDLE)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// FavoriteData構造体の値を複製します
        /// </summary>
        /// <param name="copyFrom">複製元</param>
        /// <param name="copyTo">複製先</param>
        private void DeepCopyFavoriteData(FavoriteData copyFrom, FavoriteData copyTo)
        {
            // Copies member by member. A member added to FavoriteData but not listed here is lost
            // in the copies, and then in the array SortDone_OnClicked saves, since that array is
            // built from these copies.
            copyTo.Id = copyFrom.Id;
            copyTo.FavoriteOrder = copyFrom.FavoriteOrder;
            copyTo.FavoriteName = copyFrom.FavoriteName;
            copyTo.Adults = copyFrom.Adults;
            copyTo.Childs = copyFrom.Childs;
            copyTo.JEkiCd = copyFrom.JEkiCd;
            copyTo.JEkiMei = copyFrom.JEkiMei;
            copyTo.KEkiCd = copyFrom.KEkiCd;
            copyTo.KEkiMei = copyFrom.KEkiMei;
            copyTo.TrainName = copyFrom.TrainName;
            copyTo.TrainNo = copyFrom.TrainNo;
            copyTo.DepartureTime = copyFrom.DepartureTime;
            copyTo.ArrivalTime = copyFrom.ArrivalTime;
            copyTo.TravelClassType = copyFrom.TravelClassType;
            copyTo.SmokingSeatType = copyFrom.SmokingSeatType;
            copyTo.ExtraFacilityType = copyFrom.ExtraFacilityType;
            copyTo.FloorType = copyFrom.FloorType;
            copyTo.GranClassType = copyFrom.GranClassType;
            copyTo.WaribikiBunrui = copyFrom.WaribikiBunrui;
            copyTo.OtokyusyoFlg = copyFrom.OtokyusyoFlg;
            copyTo.WaribikiShubetsu = copyFrom.WaribikiShubetsu;
            copyTo.RouteName = copyFrom.RouteName;
            copyTo.RyoukinWaribiki = copyFrom.RyoukinWaribiki;
            copyTo.RyoukinKikakuCd = copyFrom.RyoukinKikakuCd;
            copyTo.WakuShu = copyFrom.WakuShu;
            copyTo.WakuNo = copyFrom.WakuNo;
            copyTo.Idi = copyFrom.Idi;
            copyTo.IdiAisho = copyFrom.IdiAisho;
            copyTo.IdiKbn = copyFrom.IdiKbn;
            copyTo.Idi1 = copyFrom.Idi1;
            copyTo.IdiAisho1 = copyFrom.IdiAisho1;
            copyTo.IdiKbn1 = copyFrom.IdiKbn1;
            copyTo.Idi2 = copyFrom.Idi2;
            copyTo.IdiAisho2 = copyFrom.IdiAisho2;
            copyTo.IdiKbn2 = copyFrom.IdiKbn2;
            copyTo.Idi3 = copyFrom.Idi3;
            copyTo.IdiAisho3 = copyFrom.IdiAisho3;
            copyTo.IdiKbn3 = copyFrom.IdiKbn3;
            copyTo.Idi4 = copyFrom.Idi4;
            copyTo.IdiAisho4 = copyFrom.IdiAisho4;
            copyTo.IdiKbn4 = copyFrom.IdiKbn4;
            copyTo.Idi5 = copyFrom.Idi5;
            copyTo.IdiAisho5 = copyFrom.IdiAisho5;
            copyTo.IdiKbn5 = copyFrom.IdiKbn5;
            copyTo.OtokyuNo = copyFrom.OtokyuNo;
            copyTo.OtokyuNo1 = copyFrom.OtokyuNo1;
            copyTo.OtokyuNo2 = copyFrom.OtokyuNo2;
            copyTo.OtokyuNo3 = copyFrom.OtokyuNo3;
            copyTo.OtokyuNo4 = copyFrom.OtokyuNo4;
            copyTo.OtokyuNo5 = copyFrom.OtokyuNo5;
            copyTo.CardCnt = copyFrom.CardCnt;
            copyTo.UpdateTime = copyFrom.UpdateTime;
            copyTo.Joge = copyFrom.Joge;
            copyTo.TrainKana = copyFrom.TrainKana;
            copyTo.KippuKbn = copyFrom.KippuKbn;
        }

        /// <summary>
        /// 画面遷移前に 操作ログ用パラメータ取得設定する
        /// </summary>
        ///<param name="aOperationID"></param>
        public void SetDtcIfdataParam(int aOperationID)
        {
            var data = localDataStore.GetDataStore<DtaScrStt>();
            var dataDTC = localDataStore.GetDataStore<DtcIfdata>();
            // Reuses the stored operation log when there is one, otherwise starts a new one.
            OperationLog? operationLog = dataDTC.OperationLog ?? new OperationLog();     // 操作ログの生成 or 取得

            // 何だかわからない場合は処理を終わる
            if (operationLog is null)
            {
                return;
            }

            // Start time is local time with milliseconds, for example "2024/01/05 09:30:12.345".
            operationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
            operationLog.ScreenName       = "DSAJS401";                                                          // 現画面は[DSAJS401]
            // Whatever TransitionParent holds at call time becomes the previous screen.
            operationLog.PrevScreenName   = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;         // SetDtcIfdataParam() を起動する時点は 遷移元が[DSAJS401]・[DSAJS201]
            // aOperationID indexes three parallel arrays, so only 0 and 1 are valid; any other
            // value throws IndexOutOfRangeException.
            operationLog.NextScreenName   = DSAJS401_TransitionScrennName[aOperationID];
            operationLog.OperationName = DSAJS401_OperationName[aOperationID];
            operationLog.Result = string.Empty;

            operationLog.Param01 = DSAJS401_OperationParam_01[(aOperationID)];
            switch (aOperationID)
            {
                case DSAJS401_OPERATION_COMPLETE_BUTTON:    // 完了ボタン
                    // For the complete button, Param02 records the name of the first favorite
                    // after the re-sort in SortDone_OnClicked.
                    operationLog.Param02 = _favoriteDataList[0].FavoriteName;
                    break;
                case DSAJS401_OPERATION_FAVORITE_BUTTON:    // お気に入りを追加するボタン
                    operationLog.Param02 = string.Empty;
                    break;
            }

            // The updated log is written back inside DtcIfdata.
            dataDTC.OperationLog = operationLog;
            localDataStore.SetDataStore(dataDTC);
        }

        /// <summary>
        /// Parallel to the other two arrays below: index 0 is the add-favorite button, which goes
        /// to DSAJS201, and index 1 is the complete button, which stays on DSAJS401.
        /// </summary>
        private string[] DSAJS401_TransitionScrennName = { "DSAJS201", "DSAJS401" };
        private string[] DSAJS401_OperationName = new[]
        {
            OP_NAME_ADD_FAVORITE_PRESS_BUTTON,  // お気に入りを追加するボタン押下
            OP_NAME_PRESS_COMPLETE_BUTTON       // 完了ボタン押下
        };
        private string[] DSAJS401_OperationParam_01 = new[]
        {
            OP_NAME_ADD_FAVORITE_FROM_APP_HISTORY,   // 申込履歴からお気に入りを追加する  申込履歴へ遷移
            OP_NAME_COMPLETE                         // 完了
        };
    }
}
