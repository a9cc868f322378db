/*
 * Shows one saved favorite trip in detail and drives that screen's back, quick-purchase, delete
 * and edit actions. The constructor maps named events to handlers in a command table. Model calls
 * are handed a callback that raises one of these events, so each async result comes back in
 * through ViewModelSelfEvent. Start-up must run in this order: InitializeAsync creates the model,
 * then InitialProcessingStartAsync starts business-date processing, and that callback builds the
 * page entity from the favorite whose Id matches DtaScrStt.FavoritNo. All state is shared through
 * localDataStore: DtaScrStt records where the user came from and which favorite is open, DtuSdfvrt
 * holds the favorites, and DtaPHCond and DtcIfdata are written before the app navigates or
 * deletes.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS104;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS403;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using Mopups.Services;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS402
{
    /// <summary>
    /// 画面輔助クラス
    /// </summary>
    public class FavoriteDetailPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// 業務日処理完了用の疎通イベント実行パラメータ
        /// </summary>
        private const string EVENT_PARAM_FIRST_CALL_BUSINESS_DATE = "EventCallBusinessDateProcessing";

        /// <summary>
        /// 業務日処理完了用の疎通イベント実行パラメータ
        /// </summary>
        private const string EVENT_PARAM_CALL_BACK_BUSINESS_DATE = "CallBackBusinessDateProcessing";

        /// <summary>
        /// お気に入り削除完了用の疎通イベント実行パラメータ
        /// </summary>
        private const string EVENT_PARAM_CALL_BACK_DELETE_FAVORITE = "CallBackDeleteFavoriteProcessing";

        /// <summary>
        /// 削除確認OK用のイベント実行パラメータ
        /// </summary>
        public const string EVENT_PARAMETER_BTN_OK_EDIT = "OnBackClicked_OK";

        /// <summary>
        /// 戻るボタン押下用のイベント実行パラメータ
        /// </summary>
        public const string EVENT_PARAMETER_BTN_BACK = "BtnBack";

        /// <summary>
        /// クイック購入ボタン押下用のイベント実行パラメータ
        /// </summary>
        public const string EVENT_PARAMETER_BTN_QUICK_PURCHASE = "BtnQuickPurchase";

        /// <summary>
        /// お気に入りを削除ボタン押下用のイベント実行パラメータ
        /// </summary>
        public const string EVENT_PARAMETER_BTN_DELETE_FAVORITE = "BtnDeleteFavorite";

        /// <summary>
        /// 編集ボタン押下用のイベント実行パラメータ
        /// </summary>
        public const string EVENT_PARAMETER_BTN_EDIT = "BtnEdit";

        /// <summary>
        /// 出発時刻フォーマット
        /// </summary>
        public const string DEPART_TIME_FORMAT = "HH:mm出発";

        /// <summary>
        /// 到着時刻フォーマット
        /// </summary>
        public const string ARRIVAL_TIME_FORMAT = "HH:mm到着";

        /// <summary>
        /// おとな用の表示文字列
        /// </summary>
        public const string ADULTS = "おとな{0}人";

        /// <summary>
        /// こども用の表示文字列
        /// </summary>
        public const string CHILDS = "こども{0}人";

        /// <summary>
        /// 本人用の表示文字列
        /// </summary>
        public const string HONNIN = "1人目";

        /// <summary>
        /// 2人目以降用の表示文字列
        /// </summary>
        public const string NINME = "{0}人目";

        /// <summary>
        /// ICカードおとな用の表示文字列
        /// </summary>
        public const string IDIKBN_ADULTS = "おとな{0}";

        /// <summary>
        /// ICカードこども用の表示文字列
        /// </summary>
        public const string IDIKBN_CHILDS = "こども{0}";

        /// <summary>
        /// クレジットカード番号フォーマット
        /// </summary>
        public const string CREDIT_NUMBER_FORMAT = "****{0}";

        /// <summary>
        /// クレジットカード有効期限フォーマット
        /// </summary>
        public const string CREDIT_EXPRIRATION_DATE_FORMAT = "有効期限：{0:D2}/{1:D2}";

        /// <summary>
        /// お気に入りを削除メッセージ
        /// </summary>
        public const string MSG_DELETE_FAVORITE = "この登録内容を削除しますか？";

        /// <summary>
        /// OKメッセージ
        /// </summary>
        public const string MSG_OK = "はい";

        /// <summary>
        /// キャンセルメッセージ
        /// </summary>
        public const string MSG_CANCEL = "いいえ";

        /// <summary>
        /// 閉じるメッセージ
        /// </summary>
        public const string MSG_CLOSE = "閉じる";

        /// <summary>
        /// 時分のデフォルト値
        /// </summary>
        public const string TIME_HHMM_DEFAULT = "0000";

        /// <summary>
        /// 「お気に入りを削除→OKボタン押下」押下時の操作ログ
        /// </summary>
        public const string OPE_LOG_BTN_DELETE_FAVORITE = "お気に入りを削除→OKボタン押下";

        /// <summary>
        /// 「編集」押下時の操作ログ
        /// </summary>
        public const string OPE_LOG_BTN_EDIT_FAVORITE = "編集ボタン押下";

        /// <summary>
        /// 「お気に入りを削除」ボタン押下時の操作名
        /// </summary>
        public const string OPE_LOG_BTN_DELETE_FAVORITE_NAME = "お気に入りを削除";

        /// <summary>
        /// 「編集」ボタン押下時の操作名
        /// </summary>
        public const string OPE_LOG_BTN_EDIT_FAVORITE_NAME = "編集";

        /// <summary>
        /// 設備種別：グリーン
        /// </summary>
        public const string SETSUBI_SBT_1 = "1";

        /// <summary>
        /// 設備種別：指定席
        /// </summary>
        public const string SETSUBI_SBT_3 = "3";

        /// <summary>
        /// 設備種別：グランクラス
        /// </summary>
        public const string SETSUBI_SBT_7 = "7";
        /// <summary>
        /// 設備種別：自由席
        /// </summary>
        public const string SETSUBI_SBT_9 = "9";
        /// <summary>
        /// グランクラス種別：グランクラス
        /// </summary>
        public const string GC_TYPE_1 = "1";

        /// <summary>
        /// グランクラス種別：グランクラス（飲料・軽食なし）
        /// </summary>
        public const string GC_TYPE_2 = "2";

        /// <summary>
        /// グランクラス種別：プレミアムグリーン
        /// </summary>
        public const string GC_TYPE_3 = "3";

        /// <summary>
        /// 予約タイプ：窓口に相談
        /// </summary>
        public const string RESERVATION_KBN_0 = "0";

        /// <summary>
        /// 予約タイプ：インターネット予約
        /// </summary>
        public const string RESERVATION_KBN_1 = "1";

        /// <summary>
        /// 予約タイプ：インターネット予約
        /// </summary>
        public const string RESERVATION_KBN_2 = "2";

        /// <summary>
        /// 運転モード：WEB予約
        /// </summary>
        public const string OPERATION_MODE_0 = "0";

        /// <summary>
        /// 運転モード：TOPページの魔路部モードを直接決定
        /// </summary>
        public const string OPERATION_MODE_1 = "1";

        /// <summary>
        /// 運転モード：更新故障データ
        /// </summary>
        public const string OPERATION_MODE_2 = "2";

        /// <summary>
        /// 運転モード：システム更新計画
        /// </summary>
        public const string OPERATION_MODE_3 = "3";

        /// <summary>
        /// 運転モード：その他
        /// </summary>
        public const string OPERATION_MODE_4 = "4";

        /// <summary>
        /// 運転モード：更新データ
        /// </summary>
        public const string OPERATION_MODE_5 = "5";

        /// <summary>
        /// 運転モード：デバックモード（下り定期列車）
        /// </summary>
        public const string OPERATION_MODE_6 = "6";

        /// <summary>
        /// 運転モード：更新故障データ（障害発生用）
        /// </summary>
        public const string OPERATION_MODE_7 = "7";

        /// <summary>
        /// 運転モード：デバックモード（HTTPヘッダの無効化）
        /// </summary>
        public const string OPERATION_MODE_8 = "8";

        /// <summary>
        /// 業務区分 = モバレ(1)
        /// </summary>
        public const string BUSINESS_KBN_1 = "1";

        /// <summary>
        /// 業務区分 = スマートEX(2)
        /// </summary>
        public const string BUSINESS_KBN_2 = "2";

        /// <summary>
        /// 業務区分 = MaaS(3)
        /// </summary>
        public const string BUSINESS_KBN_3 = "3";

        /// <summary>
        /// 業務区分 = EX-IC(4)
        /// </summary>
        public const string BUSINESS_KBN_4 = "4";

        /// <summary>
        /// 業務区分(5)
        /// </summary>
        public const string BUSINESS_KBN_5 = "5";

        /// <summary>
        /// 往復区分 = 入力なし(1)
        /// </summary>
        public const string ROUND_TRIP_KBN_1 = "1";

        /// <summary>
        /// 往復区分 = 往路(2)
        /// </summary>
        public const string ROUND_TRIP_KBN_2 = "2";

        /// <summary>
        /// 往復区分 = 復路(3)
        /// </summary>
        public const string ROUND_TRIP_KBN_3 = "3";

        /// <summary>
        /// HC区分=車椅子情報を含まない
        /// </summary>
        public const string HC_KBN_0 = "0";

        /// <summary>
        /// HC区分=車椅子情報を含む
        /// </summary>
        public const string HC_KBN_1 = "1";

        /// <summary>
        /// 探索区分 = 出発時刻
        /// </summary>
        public const string SERCH_KBN_1 = "1";

        /// <summary>
        /// 探索区分 = 到着時刻
        /// </summary>
        public const string SERCH_KBN_2 = "2";

        /// <summary>
        /// 探索区分 = 出発駅指定
        /// </summary>
        public const string SERCH_KBN_3 = "3";

        /// <summary>
        /// ウェブチケットレス種別=印刷する
        /// </summary>
        public const string WB_SBT_1 = "1";

        /// <summary>
        /// 画面用のModelクラスインスタンス
        /// </summary>
        private FavoriteDetailPageModel ModelInstance;

        /// <summary>
        /// ボタン押下可否フラグ
        /// </summary>
        private bool IsBtnClick { get; set; } = true;

        /// <summary>
        /// 画面入力用項目クラスインスタンス
        /// </summary>
        private FavoriteDetailPageEntity _entScreenData = new FavoriteDetailPageEntity();

        /// <summary>
        /// 最大お気に入り保存数
        /// </summary>
        private int _maxFavoritesListNum;

        /// <summary>
        /// クイック購入の利用可能な用途
        /// </summary>
        private string _quickJousyaTimeOfUse = "";

        /// <summary>
        /// お気に入り情報
        /// </summary>
        /// <returns>お気に入り情報</returns>
        public FavoriteDetailPageEntity FavoriteData
        {
            // Starts as an empty entity, so bindings can read it before loading finishes; after
            // Dispose it returns null.
            get { return _entScreenData; }
            set
            {
                // CallBackBusinessDateProcessing swaps in a whole new entity rather than editing
                // fields one by one, so the single notification below is enough to refresh every
                // binding that reads through FavoriteData.
                _entScreenData = value;
                OnPropertyChanged(nameof(FavoriteData));
            }
        }

        /// <summary>
        /// インスタンス
        /// </summary>
        /// <param name="navigationService">画面遷移クラス</param>
        public FavoriteDetailPageViewModel(INavigationService navigationService) : base(navigationService, true)
        {
            // Set before anything else, because InitializeAsync builds the model with this id and
            // UpdateDtaScrStt writes it as TransitionParent.
            ViewModelScreenId = ScreenID.DSAJS402;
            // Each of the four button keys is wrapped by ExecButtonFunction and points to a click
            // handler that begins with the shared half-second IsBtnClick guard.
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_BACK, ExecButtonFunction(OnBackClicked));
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_QUICK_PURCHASE, ExecButtonFunction(OnQuickPurchaseClicked));
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_DELETE_FAVORITE, ExecButtonFunction(OnDeleteFavoriteClicked));
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_EDIT, ExecButtonFunction(OnEditClicked));
            // The four entries from here down are not buttons: they are raised only through
            // ViewModelSelfEvent, either from the Self* methods (which the model is given as
            // completion callbacks) or from CancelOk.
            AddCommandFunctionTable(EVENT_PARAM_FIRST_CALL_BUSINESS_DATE, EventCallBusinessDateProcessing);
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_BUSINESS_DATE, CallBackBusinessDateProcessing);
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_DELETE_FAVORITE, CallBackDeleteFavoriteProcessing);
            // The popup's OK action raises this key, so deletion runs through the command table
            // instead of inside the popup callback.
            AddCommandFunctionTable(EVENT_PARAMETER_BTN_OK_EDIT, OnBackClicked_OK);
        }

        /// <summary>
        /// エラーメッセージ表示
        /// </summary>
        /// <param name="aWebApiErrorCode">エラーコード</param>
        /// <param name="aApiKey">API KEY</param>
        protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
        {
            // Only a timeout on AI-006, AI-802 or AI-802_D gets a dialog specific to this screen;
            // every other error code, and every other API key, goes to the base handler unchanged.
            switch (aApiKey)
            {
                case "AI-006":
                    if (aWebApiErrorCode == (int)CommonConstants.COMMON_ERROR_CODE.TimeOutCode)
                    {
                        // On an AI-006 timeout, the first dialog button depends on the screen the
                        // user came from (TransitionParent). When that screen was neither 401 nor
                        // 403, the base handler takes over.
                        var scrData = localDataStore.GetDataStore<DtaScrStt>();
                        // お気に入り列車一覧から遷移した場合
                        if (scrData.TransitionParent == ScreenID.DSAJS401)
                        {
                            BusinessErrornDialog_TimeOut("お気に入り列車一覧画面に戻る",
                                "ホーム画面に戻る", (int)POP_UP_SURU_NO_NO.NO, (int)POP_UP_ID.TIME_OUT_BACK1);
                        }
                        // お気に入り登録条件編集から遷移した場合
                        else if (scrData.TransitionParent == ScreenID.DSAJS403)
                        {
                            // POP_UP_ID.OPE_STOP_DIALOG is the id given to the "retry" button, and
                            // DialogResult answers that id by running business initialization
                            // again.
                            BusinessErrornDialog_TimeOut("再試行", "ホーム画面に戻る",
                                (int)POP_UP_ID.OPE_STOP_DIALOG, (int)POP_UP_ID.TIME_OUT_BACK1);
                        }
                        // 上記以外
                        else
                        {
                            base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                        }
                    }
                    else
                    {
                        base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    }
                    break;
                case "AI-802":
                case "AI-802_D":
                    if (aWebApiErrorCode == (int)CommonConstants.COMMON_ERROR_CODE.TimeOutCode)
                    {
                        // The "close" button carries DIALOG_OK3, which DialogResult handles by
                        // rolling the data store back to the backup CancelOk took before deletion.
                        BusinessErrornDialog_TimeOut(MSG_CLOSE, "ホーム画面に戻る",
                               (int)POP_UP_ID.DIALOG_OK3, (int)POP_UP_ID.TIME_OUT_BACK1);
                    }
                    else
                    {
                        base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    }
                    break;
                default:
                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    break;
            }
        }

        /// <summary>
        /// 終了ダイアログ応答後の戻り処理
        /// </summary>
        /// <param name="pos">ポジション</param>
        public override void DialogResult(int pos)
        {
            // Handles only the two ids this screen assigns in BusinessErrorHandlingProcess; every
            // other id, including TIME_OUT_BACK1, is left to the base class.
            switch (pos)
            {
                case (int)POP_UP_ID.DIALOG_OK3:
                    // Restores the snapshot from CancelOk, putting back the favorites list and IF
                    // data that OnDeleteFavoriteProcessing had replaced.
                    localDataStore.RollBackDataStore();
                    break;
                // 再試行のオペレーション中止を検知したときは、businessAPIを再呼び出しする
                case (int)POP_UP_ID.OPE_STOP_DIALOG:
                    // The retry uses the same callback as the first run, so a success lands in
                    // CallBackBusinessDateProcessing exactly as it would have the first time.
                    ModelInstance.BusinessInitializationProcessing(SelfCallBackBusinessDateProcessing);
                    break;
                default:
                    base.DialogResult(pos);
                    break;
            }
        }

        /// <summary>
        /// Model初期化
        /// </summary>
        /// <param name="navigationData">前画面より引き継いだデータ</param>
        /// <returns>処理状態</returns>
        public override Task InitializeAsync(object navigationData)
        {
            // The model is built here and not in the constructor, so every later use of
            // ModelInstance relies on InitializeAsync having run first; Dispose sets it back to
            // null.
            ModelInstance = new FavoriteDetailPageModel(this, ViewModelScreenId);
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// 初期処理開始
        /// </summary>
        /// <returns>処理状態</returns>
        public override Task InitialProcessingStartAsync()
        {
            // Goes through the self-event rather than calling EventCallBusinessDateProcessing
            // directly, so the start-up work runs as a command-table handler like the callbacks
            // that follow it.
            SelfCallBusinessDateProcessing();

            return base.InitialProcessingStartAsync();
        }

        /// <summary>
        /// ハードウェアバックキー押下処理
        /// </summary>
        /// <returns>処理状態</returns>
        public override bool OnBackKeyPressed()
        {
            // Runs only while the page is visible. The back logic is dispatched and not awaited,
            // so the base result is returned at once, and the debounce in OnBackClicked still
            // applies.
            if (PageIsVisible)
            {

                Application.Current.Dispatcher.Dispatch(async () =>
                {
                    await OnBackClicked();
                });
            }
            return base.OnBackKeyPressed();
        }

        /// <summary>
        /// 画面「Go to DSAJS005」(お気に入り)
        /// </summary>
        /// <returns>処理状態</returns>
        public async Task GoTo005()
        {
            // Switches the tab before the modal is popped, so the Home tab is already selected
            // when this screen closes.
            navigationService.TabPageMove(TabMenu.Home);
            await navigationService.PopModalAsync(true);
        }

        /// <summary>
        /// 画面「Go to DSAJS401」（新幹線乗り換え案内）
        /// </summary>
        /// <returns>処理状態</returns>
        public async Task GoTo401()
        {
            // Same pattern as GoTo005, but selects the Rideshare tab; it is used both for backing
            // out and after a successful delete.
            navigationService.TabPageMove(TabMenu.Rideshare);
            await navigationService.PopModalAsync(true);
        }

        /// <summary>
        /// 画面「Go to DSAJS104」（乗車日・時刻設定）
        /// </summary>
        /// <returns>処理状態</returns>
        public async Task GoTo104()
        {
            // Pushes the date-setting screen modally on top of this one; it then reads the
            // DtaScrStt and DtaPHCond values that OnQuickPurchaseProcessing has just stored.
            await navigationService.NavigateModalViewAsync<DateSettingPageViewModel>();
        }

        /// <summary>
        /// 画面「Go to DSAJS403」（お気に入り登録条件編集画面）
        /// </summary>
        /// <returns>処理状態</returns>
        public async Task GoTo403()
        {
            await navigationService.NavigateChangeModalViewAsync<FavoriteConditionEditPageViewModel>();
        }

        /// <summary>
        /// 戻るボタン押下処理
        /// </summary>
        /// <returns>処理状態</returns>
        private async Task OnBackClicked()
        {
            // IsBtnClick is shared by all four button handlers, so a tap on any of them blocks
            // every button for half a second.
            if (!IsBtnClick)
                return;

            IsBtnClick = false;
            // This one-shot timer is the only thing that clears the guard: it resets after 0.5 s
            // whether or not the processing below has finished.
            IDispatcherTimer timer = Application.Current.Dispatcher.CreateTimer();
            timer.Interval = TimeSpan.FromSeconds(0.5);
            // tick is declared as null first so that the lambda can refer to itself and
            // unsubscribe, which stops the timer from firing again.
            EventHandler tick = null;
            tick = (s, e) =>
            {
                timer.Stop();
                timer.Tick -= tick;
                IsBtnClick = true;
            };

            timer.Tick += tick;
            // The timer starts before the processing is awaited, so the half-second window is
            // counted from the moment of the tap.
            timer.Start();

            // 画面ロジック（ボタン処理中の場合は、進まない）
            await OnBackProcessing();
        }

        /// <summary>
        /// クイック購入ボタン押下処理
        /// </summary>
        /// <returns>処理状態</returns>
        private async Task OnQuickPurchaseClicked()
        {
            // Uses the same half-second shared debounce as OnBackClicked.
            if (!IsBtnClick)
                return;

            IsBtnClick = false;
            IDispatcherTimer timer = Application.Current.Dispatcher.CreateTimer();
            timer.Interval = TimeSpan.FromSeconds(0.5);
            EventHandler tick = null;
            tick = (s, e) =>
            {
                timer.Stop();
                timer.Tick -= tick;
                IsBtnClick = true;
            };

            timer.Tick += tick;
            timer.Start();

            // 画面ロジック（ボタン処理中の場合は、進まない）
            await OnQuickPurchaseProcessing();
        }

        /// <summary>
        /// お気に入りを削除ボタン押下処理
        /// </summary>
        /// <returns>処理状態</returns>
        private async Task OnDeleteFavoriteClicked()
        {
            // Uses the same debounce; here the guarded work is only showing the confirmation
            // popup, and deletion goes ahead only if its OK action runs.
            if (!IsBtnClick)
                return;

            IsBtnClick = false;
            IDispatcherTimer timer = Application.Current.Dispatcher.CreateTimer();
            timer.Interval = TimeSpan.FromSeconds(0.5);
            EventHandler tick = null;
            tick = (s, e) =>
            {
                timer.Stop();
                timer.Tick -= tick;
                IsBtnClick = true;
            };

            timer.Tick += tick;
            timer.Start();

            // 確認メッセージ
            PopUpAlertDlog popup = new PopUpAlertDlog(string.Empty, MSG_DELETE_FAVORITE,
                    MSG_OK, MSG_CANCEL, CancelOk, null, ShowSystemAlertDialog);
            // OK calls CancelOk, and no action is passed for cancel, so declining changes no
            // state.
            await MopupService.Instance.PushAsync(popup);
        }

        /// <summary>
        /// お気に入りを削除ボタン押下処理 OK処理
        /// </summary>
        /// <returns>処理状態</returns>
        private void CancelOk()
        {
            //DataStoreのバックアップを作成
            localDataStore.BackupDataStore();
            // The backup is taken just before deletion begins to change the store, which is what
            // lets DialogResult roll back after an AI-802 timeout.
            ViewModelSelfEvent(EVENT_PARAMETER_BTN_OK_EDIT);
        }

        /// <summary>
        /// 確認メッセージ OK処理
        /// </summary>
        /// <returns>処理状態</returns>
        private async Task OnBackClicked_OK()
        {
            // Runs as the EVENT_PARAMETER_BTN_OK_EDIT handler and has no debounce of its own,
            // since it is reached only through the popup.
            await OnDeleteFavoriteProcessing();
        }

        /// <summary>
        /// 編集ボタン押下処理
        /// </summary>
        /// <returns>処理状態</returns>
        private async Task OnEditClicked()
        {
            // Uses the same half-second shared debounce before writing edit state and opening the
            // edit screen.
            if (!IsBtnClick)
                return;

            IsBtnClick = false;
            IDispatcherTimer timer = Application.Current.Dispatcher.CreateTimer();
            timer.Interval = TimeSpan.FromSeconds(0.5);
            EventHandler tick = null;
            tick = (s, e) =>
            {
                timer.Stop();
                timer.Tick -= tick;
                IsBtnClick = true;
            };

            timer.Tick += tick;
            timer.Start();

            // 画面ロジック（ボタン処理中の場合は、進まない）
            await OnEditProcessing();
        }

        /// <summary>
        /// Model解放(共通処理)
        /// </summary>
        public override void Dispose()
        {
            // The model is released first, then the entity's properties are cleared and the
            // reference set to null; after this, FavoriteData returns null.
            ModelInstance?.Dispose();
            ModelInstance = null;
            ClearProperty(_entScreenData);
            _entScreenData = null;
            base.Dispose();
        }

        /// <summary>
        /// 画面テーブルデータ更新
        /// </summary>
        /// <param name="pos">ポジション</param>
        public void UpdateDtaScrStt(int pos, int favoritNo = 0)
        {
            // The pos codes are 1 = quick purchase, 2 = back, 3 = edit, 4 = after delete. Every
            // case stamps this screen as TransitionParent so the next screen knows where it came
            // from, and any other pos saves DtaScrStt unchanged.
            DtaScrStt scrData = localDataStore.GetDataStore<DtaScrStt>();
            switch (pos)
            {
                //クイック購入
                case 1:
                    // These codes and QuickSeniId tell the date-setting screen that the purchase
                    // starts from this screen, for the favorite numbered favoritNo.
                    scrData.ReservationKbn = RESERVATION_KBN_0;
                    scrData.OperationMode = OPERATION_MODE_3;
                    scrData.BusinessKbn = BUSINESS_KBN_1;
                    scrData.TransitionParent = ViewModelScreenId;
                    scrData.RoundTripKbn = ROUND_TRIP_KBN_1;
                    scrData.FavoritNo = favoritNo;
                    scrData.QuickSeniId = ScreenID.DSAJS402;
                    break;
                //TOPページに遷移時、データ削除
                case 2:
                    // Leaving the screen clears the ride date, the favorite number and
                    // SyosaiSeniId, so a later visit cannot pick up this favorite or this origin
                    // by mistake.
                    scrData.SelectRideDate = String.Empty;
                    scrData.FavoritNo = 0;
                    scrData.SyosaiSeniId = string.Empty;
                    scrData.TransitionParent = ViewModelScreenId;
                    break;
                // Edit and post-delete only change TransitionParent and keep FavoritNo, so the
                // edit screen can still find the same favorite.
                case 3:
                    scrData.TransitionParent = ViewModelScreenId;
                    break;
                case 4:
                    scrData.TransitionParent = ViewModelScreenId;
                    break;
            }
            localDataStore.SetDataStore(scrData);
        }

        /// <summary>
        /// 乗車検索条件のデータを保存
        /// </summary>
        public void UpdateDtaPHCond()
        {


            // Builds a fresh purchase search condition. If no favorite matches FavoritNo, an empty
            // DtaPHCond is still stored and replaces the previous one.
            DtuCredit dtuCredit = localDataStore.GetDataStore<DtuCredit>();
            var phCondInstance = new DtaPHCond();
            DtaScrStt scrData = localDataStore.GetDataStore<DtaScrStt>();
            DtuSdfvrt dtuSdfvrt = localDataStore.GetDataStore<DtuSdfvrt>();
            // お気に入りデータ
            FavoriteData currentFavoriteData = null;
            // The favorite is the first entry whose Id equals DtaScrStt.FavoritNo; a null or empty
            // array, or no match, leaves it null.
            if (dtuSdfvrt.FavoriteDatas != null && dtuSdfvrt.FavoriteDatas.Length > 0)
            {
                currentFavoriteData = dtuSdfvrt.FavoriteDatas
                                                .ToList()
                                                .Where(i => i.Id == scrData.FavoritNo)
                                                .FirstOrDefault();
            }

            bool isExistSuica = false;
            if (dtuCredit.CreditCards != null && dtuCredit.CreditCards.Length > 0)
            {
                // ビュータイプ＝交通系IC、Suica
                foreach (var item in dtuCredit.CreditCards)
                {
                    // The flag becomes true as soon as any registered card has one of the two IC
                    // view types, and it decides WbSbt below.
                    if (item.ViewSbtShosai == (int)DataConstants.ViewSbtShosai.Type2_Suica || item.ViewSbtShosai == (int)DataConstants.ViewSbtShosai.Type1_Suica)
                    {
                        isExistSuica = true;
                        break;
                    }
                }
            }

            if (currentFavoriteData != null)
            {
                phCondInstance.RoundTripType = null;
                phCondInstance.Adult = currentFavoriteData.Adults;
                phCondInstance.Child = currentFavoriteData.Childs;
                // The selected ride date is joined directly to the QuickJousyaTimeOfUse setting.
                // That setting is loaded in OnQuickPurchaseProcessing before this method runs, so
                // calling this method first would add an empty suffix.
                phCondInstance.JousyaTimeOfUse = scrData.SelectRideDate + _quickJousyaTimeOfUse;
                phCondInstance.JEkiCd = currentFavoriteData.JEkiCd;
                phCondInstance.JEkiMei = currentFavoriteData.JEkiMei;
                phCondInstance.KEkiCd = currentFavoriteData.KEkiCd;
                phCondInstance.KEkiMei = currentFavoriteData.KEkiMei;
                phCondInstance.HcKbn = HC_KBN_0;
                // The remaining flags are fixed values, not read from the favorite: search kind 2,
                // wheelchair info excluded, and the default wish count.
                phCondInstance.SerchKbn = SERCH_KBN_2;
                phCondInstance.ZtTrainFlg = false;
                phCondInstance.ZtTrainCnt = 0;
                phCondInstance.TokaiKansenFlg = false;
                phCondInstance.KansenFlg = true;
                phCondInstance.KosokuJogaiFlg = false;
                phCondInstance.ZairaiFlg = true;
                phCondInstance.LocalJogaiFlg = false;
                phCondInstance.KiboCnt = (int)DataConstants.KIBO_CNT_DEFAULT;

                //ウェブチケットレス種別
                if (isExistSuica)
                {
                    phCondInstance.WbSbt = WB_SBT_1;
                }
                else
                {
                    phCondInstance.WbSbt = String.Empty;
                }

                // Builds exactly one direct section, numbered 1, from the favorite's departure
                // station to its arrival station, and carries the favorite's single train
                // (direction, kana name, number).
                var directSections = new List<DirectSection>();
                var directSection = new DirectSection();
                directSection.TuBan = 1;
                directSection.DsdepartekiCd = currentFavoriteData.JEkiCd;
                directSection.DsarrivalekiCd = currentFavoriteData.KEkiCd;
                directSection.KansenFlg = true;
                directSection.KosokuJogaiFlg = false;
                directSection.ZairaiFlg = true;
                directSection.LocalJogaiFlg = false;

                var trains = new List<PHCondTrain>();
                var train = new PHCondTrain();
                train.Joge = currentFavoriteData.Joge;
                train.TrainName = currentFavoriteData.TrainKana;
                train.TrainNo = currentFavoriteData.TrainNo;

                trains.Add(train);
                directSection.Trains = trains.ToArray();

                directSections.Add(directSection);

                phCondInstance.DirectSections = directSections.ToArray();
            }
            localDataStore.SetDataStore(phCondInstance);
        }
        /// <summary>
        /// お気に入りデータを更新
        /// </summary>
        public void UpdateDtuSdfvrt()
        {
            //バックアップ:業務日
            AppSettings appSet = localDataStore.GetDataStore<AppSettings>();
            // Reads the business date up front so it can fill in a blank UpdateTime.
            DtaScrStt scrData = localDataStore.GetDataStore<DtaScrStt>();
            DtuSdfvrt dtuSdfvrt = localDataStore.GetDataStore<DtuSdfvrt>();
            string businessDate = Functions.GetBusinessDate(appSet);

            FavoriteData currentFavoriteData = null;
            if (dtuSdfvrt.FavoriteDatas != null && dtuSdfvrt.FavoriteDatas.Length > 0)
            {
                currentFavoriteData = dtuSdfvrt.FavoriteDatas
                                                .ToList()
                                                .Where(i => i.Id == scrData.FavoritNo)
                                                .FirstOrDefault();
            }

            //乗車券購入情報を更新対象のリストに追加
            var lstDta = new List<FavoriteData>();
            // UpdateTime is set only when it is null or empty; a value already stored is kept.
            if (currentFavoriteData != null)
            {
                if (string.IsNullOrEmpty(currentFavoriteData.UpdateTime))
                {
                    currentFavoriteData.UpdateTime = businessDate;
                }
                lstDta.Add(currentFavoriteData);
            }

            // The new DtuSdfvrt holds only the current favorite, or an empty array if none
            // matched; every other favorite is dropped from the stored copy, and the backup from
            // CancelOk is what keeps them recoverable.
            DtuSdfvrt instance = new DtuSdfvrt
            {
                FavoriteDatas = lstDta.ToArray(),
            };
            localDataStore.SetDataStore(instance);
        }

        /// <summary>
        /// 操作ログ
        /// </summary>
        /// <param name="pos">ポジション</param>
        public void UpdateDtcIfdata(int pos)
        {
            // Builds one operation-log entry. pos 1 records the delete with next screen 401, and
            // pos 2 records the edit with next screen 403; any other pos leaves the next screen
            // and operation name unset.
            DtaScrStt scrData = localDataStore.GetDataStore<DtaScrStt>();
            DtcIfdata dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();

            var operationLog = new OperationLog();
            // The start time is local time to the millisecond, in the form year/month/day
            // hours:minutes:seconds.fff.
            operationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
            operationLog.PrevScreenName = scrData.TransitionParent;
            operationLog.ScreenName = ScreenID.DSAJS402;
            switch (pos)
            {
                //お気に入り削除ボタン
                case 1:
                    operationLog.NextScreenName = ScreenID.DSAJS401;
                    operationLog.OperationName = OPE_LOG_BTN_DELETE_FAVORITE;
                    operationLog.Param01 = OPE_LOG_BTN_DELETE_FAVORITE_NAME;
                    break;
                //編集ボタン
                case 2:
                    operationLog.NextScreenName = ScreenID.DSAJS403;
                    operationLog.OperationName = OPE_LOG_BTN_EDIT_FAVORITE;
                    operationLog.Param01 = OPE_LOG_BTN_EDIT_FAVORITE_NAME;
                    break;
            }
            // Reads the name from the bound entity, so this must run while FavoriteData is set,
            // that is after loading and before Dispose.
            operationLog.Param02 = FavoriteData.FavoriteName;

            // Only OperationLog is replaced on the IF data read above; every other field is saved
            // back unchanged.
            dtcIfdata.OperationLog = operationLog;
            localDataStore.SetDataStore(dtcIfdata);
        }
        /// <summary>
        /// 戻る処理
        /// </summary>
        /// <returns>処理状態</returns>
        public async Task OnBackProcessing()
        {
            // The destination depends on SyosaiSeniId. When it is neither 005 nor 401, the method
            // does nothing: no state changes and no navigation.
            var scrData = localDataStore.GetDataStore<DtaScrStt>();
            // お気に入りから遷移した場合
            if (scrData.SyosaiSeniId == ScreenID.DSAJS005)
            {
                UpdateDtaScrStt(2);
                await GoTo005();
            }
            // PN乗り換え案内検索から遷移した場合
            else if (scrData.SyosaiSeniId == ScreenID.DSAJS401)
            {
                UpdateDtaScrStt(2);
                await GoTo401();
            }
        }

        /// <summary>
        /// クイック購入
        /// </summary>
        /// <returns>処理状態</returns>
        public async Task OnQuickPurchaseProcessing()
        {
            // Both settings are loaded before UpdateDtaPHCond, which reads the time-of-use suffix
            // from _quickJousyaTimeOfUse.
            AppSettings appData = localDataStore.GetDataStore<AppSettings>();
            //最大お気に入り保存数
            string maxFavoritesListNum = appData.GetAppSettingData("MaxInsertFavoritesListNum");
            _maxFavoritesListNum = Functions.ToInt(maxFavoritesListNum);

            //クイック購入の利用可能な用途
            string quickJousyaTimeOfUse = appData.GetAppSettingData("QuickJousyaTimeOfUse");
            _quickJousyaTimeOfUse = quickJousyaTimeOfUse;
            // The number comes from the entity built in CallBackBusinessDateProcessing; it becomes
            // FavoritNo for the next screen.
            UpdateDtaScrStt(1, FavoriteData.FavoriteNo);
            UpdateDtaPHCond();
            await GoTo104();
        }

        /// <summary>
        /// お気に入りを削除
        /// </summary>
        /// <returns>処理状態</returns>
        public async Task OnDeleteFavoriteProcessing()
        {
            //空の予約データを設定(解除)
            localDataStore.SetDataStore(new DtcIfdata());

            //お気に入りデータ更新
            UpdateDtuSdfvrt();
            // The IF data was reset just before this, so the stored IF data holds only this log.
            // The favorites copy was also cut down to the current entry before the model call.
            UpdateDtcIfdata((int)DataConstants.POP_BTN_SEL.Seni);
            // ビジネスロジック実行
            ModelInstance.DeleteFavoriteProcessing(SelfCallBackDeleteFavoriteProcessing);

            // The model call is not awaited here; its result arrives later through
            // SelfCallBackDeleteFavoriteProcessing, which leads to
            // CallBackDeleteFavoriteProcessing.
            await Task.Delay((int)CommonConstants.COMMON_VALUE.Default);
        }

        /// <summary>
        /// 編集
        /// </summary>
        /// <returns>処理状態</returns>
        public async Task OnEditProcessing()
        {
            // Stamps TransitionParent and writes the edit log before navigating, so the edit
            // screen sees both when it opens.
            UpdateDtaScrStt(3);
            UpdateDtcIfdata((int)DataConstants.POP_BTN_SEL.Edit);
            // お気に入り登録画面へ遷移
            await GoTo403();
        }


        /// <summary>
        /// 業務日処理完了用の疎通イベント
        /// </summary>
        private void SelfCallBusinessDateProcessing()
        {
            // Raised once at start-up from InitialProcessingStartAsync.
            ViewModelSelfEvent(EVENT_PARAM_FIRST_CALL_BUSINESS_DATE);
        }
        /// <summary>
        /// 再試行警ブラックアウトのビジネスロジック呼ぶの疎通イベント
        /// </summary>
        private void SelfCallBackBusinessDateProcessing()
        {
            // Passed to the model as the completion callback for business initialization, both on
            // the first run and on retry.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_BUSINESS_DATE);
        }

        /// <summary>
        /// お気に入り削除完了用の疎通イベント
        /// </summary>
        private void SelfCallBackDeleteFavoriteProcessing()
        {
            // Passed to the model as the completion callback for deletion.
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_DELETE_FAVORITE);
        }

        /// <summary>
        /// 業務日処理完了用の疎通イベント実行処理
        /// </summary>
        /// <returns>処理状態</returns>
        private async Task EventCallBusinessDateProcessing()
        {
            //操作ログを一時的に置く
            DtcIfdata oldData = localDataStore.GetDataStore<DtcIfdata>();
            // Starts from a new IF data object that keeps only the existing operation log, so
            // other leftover fields are cleared before business initialization.
            DtcIfdata newData = new DtcIfdata();
            newData.OperationLog = oldData.OperationLog;

            localDataStore.SetDataStore<DtcIfdata>(newData);

            // ビジネスロジック実行
            ModelInstance.BusinessInitializationProcessing(SelfCallBackBusinessDateProcessing);

            // Returns straight away; the screen is filled in later by
            // CallBackBusinessDateProcessing.
            await Task.Delay((int)CommonConstants.COMMON_VALUE.Default);
        }

        /// <summary>
        /// お気に入り削除完了用の疎通イベント実行処理
        /// </summary>
        /// <returns>処理状態</returns>
        private async Task CallBackDeleteFavoriteProcessing()
        {
            // The indicator is closed before the screen state changes and the app navigates away.
            ModelInstance.ClosePopUpActivityIndicator();
            UpdateDtaScrStt(4);
            // After a delete the user always goes to the Rideshare tab and this modal is popped,
            // whatever screen they came from.
            await GoTo401();
        }


        /// <summary>
        /// 業務日処理完了用の疎通イベント実行処理
        /// </summary>
        /// <returns>処理状態</returns>
        private async Task CallBackBusinessDateProcessing()
        {
            // When no favorite matches, this empty entity is still assigned and loading is still
            // marked complete, so the screen shows blank fields.
            FavoriteDetailPageEntity entity = new FavoriteDetailPageEntity();
            //前画面からの連携データ取得
            DtaScrStt scrData = localDataStore.GetDataStore<DtaScrStt>();
            //お気に入りデータ
            DtuSdfvrt dtuSdfvrt = localDataStore.GetDataStore<DtuSdfvrt>();
            FavoriteData currentFavoriteData = null;
            if (dtuSdfvrt.FavoriteDatas != null && dtuSdfvrt.FavoriteDatas.Length > 0)
            {
                currentFavoriteData = dtuSdfvrt.FavoriteDatas.ToList()
                                                          .Where(item => item.Id == scrData.FavoritNo).FirstOrDefault();
            }

            if (currentFavoriteData != null)
            {
                //お気に入りの場合
                if (currentFavoriteData.Id != null)
                {
                    // The Id is converted with Functions.Toint; quick purchase later passes this
                    // FavoriteNo back as DtaScrStt.FavoritNo.
                    entity.FavoriteNo = Functions.Toint(currentFavoriteData.Id);
                }
                entity.FavoriteName = currentFavoriteData.FavoriteName;

                //出発駅、到着駅、経路名、列車名
                entity.DepartureName = currentFavoriteData.JEkiMei;
                entity.ArrivalName = currentFavoriteData.KEkiMei;
                entity.RouteName = currentFavoriteData.RouteName;
                entity.TrainName = currentFavoriteData.TrainName;

                //出発時刻
                entity.DepartureTime = Functions.StringToDateTime(currentFavoriteData.DepartureTime).ToString(DEPART_TIME_FORMAT);
                entity.ArrivalTime = Functions.StringToDateTime(currentFavoriteData.ArrivalTime).ToString(ARRIVAL_TIME_FORMAT);

                //乗車人数
                entity.Adults = currentFavoriteData.Adults.HasValue && currentFavoriteData.Adults > 0 ? string.Format(ADULTS, currentFavoriteData.Adults) : string.Empty;
                entity.Childs = currentFavoriteData.Childs.HasValue && currentFavoriteData.Childs > 0 ? string.Format(CHILDS, currentFavoriteData.Childs) : string.Empty;
                if (string.IsNullOrEmpty(entity.Adults) && string.IsNullOrEmpty(entity.Childs))
                {
                    entity.IsVisiableNumberOfPassengers = false;
                }
                else
                {
                    entity.IsVisiableNumberOfPassengers = true;
                }

                //設備
                Functions.ResultFacilityIconFileNameAndTextName result = new Functions.ResultFacilityIconFileNameAndTextName(currentFavoriteData.TravelClassType, currentFavoriteData.GranClassType, currentFavoriteData.ExtraFacilityType);
                entity.SeatIcon = result.IconFileName;
                entity.SeatText = result.TextName;
                entity.SeatComment = result.SubText;

                //割引
                entity.Waribiki = currentFavoriteData.WaribikiShubetsu;

                //ICカード情報
                SetUpICCard(GetListIdiKbn(currentFavoriteData), entity);

                //会員番号情報
                SetUpMemberNumber(currentFavoriteData, entity);

                //デビットカード情報
                SetDebitCardInfor(currentFavoriteData, entity);
            }

            //データの受け渡し
            FavoriteData = entity;

            //疎通完了フラグを更新
            InitializeCommunicationCompleted();

            // Loading is marked complete before this delay, once FavoriteData has been assigned.
            await Task.Delay((int)CommonConstants.COMMON_VALUE.Default);
        }

        /// <summary>
        /// 決済方法にクレジットカード情報をセットしていきます。
        /// </summary>
        /// <param name="favoriteData">お気に入りデータ</param>
        /// <param name="data">画面に詰めるデータ</param>
        private void SetDebitCardInfor(FavoriteData favoriteData, FavoriteDetailPageEntity data)
        {
            // The payment card is the first registered card whose CardCnt equals the favorite's.
            // If none matches, the credit section's visibility is left at the entity's default.
            AppSettings appData = localDataStore.GetDataStore<AppSettings>();
            DtuCredit dtuCredit = localDataStore.GetDataStore<DtuCredit>();
            CreditCard creditCard = null;
            if (dtuCredit.CreditCards != null && dtuCredit.CreditCards.Length > 0)
            {
                creditCard = dtuCredit.CreditCards.Where(i => i.CardCnt == favoriteData.CardCnt).FirstOrDefault();
            }

            if (creditCard != null)
            {
                data.IsVisiableCreditCard = true;

                //決済情報
                data.CreditName = creditCard.Aisho;
                // The brand logo is looked up only when a card type is present.
                if (creditCard.CardSbt != null)
                {
                    data.CreditLogo = Functions.GetCardBrandImg(localDataStore, Functions.Toint(creditCard.CardSbt));
                }

                // Only the last four characters are shown, and only when the value is longer than
                // four. For example, "1234567890" gives "****7890", while a value of exactly four
                // characters leaves the number unset.
                if (!string.IsNullOrEmpty(creditCard.CardCnt) && creditCard.CardCnt.Length > 4)
                {
                    data.CreditNumber = string.Format(CREDIT_NUMBER_FORMAT, creditCard.CardCnt.Substring(creditCard.CardCnt.Length - 4, 4));
                }

                // Both the month and the year must be positive; each is zero-padded to two digits.
                if (creditCard.YukokigenMM > 0 && creditCard.YukokigenYY > 0)
                {
                    data.ExpirationDate = string.Format(CREDIT_EXPRIRATION_DATE_FORMAT, creditCard.YukokigenMM, creditCard.YukokigenYY);
                }

                // Only the first eight characters of the business date are passed to the expiry
                // check. The expired flag is the inverse of that check, and a date shorter than
                // eight characters skips the check entirely.
                string businessDate = Functions.GetBusinessDate(appData);
                if (!string.IsNullOrEmpty(businessDate) && businessDate.Length >= 8)
                {
                    data.IsVisiableExpired = !Functions.CheckCreditCardExpirationDate(localDataStore, businessDate.Substring(0, 8), dtuCredit, creditCard.CardCnt);
                }



            }
        }

        /// <summary>
        /// ICカード情報
        /// </summary>
        /// <param name="lstICCard">ICカード情報リスト</param>
        /// <param name="data">画面に詰めるデータ</param>
        private FavoriteDetailPageEntity SetUpICCard(List<FavoriteDetailPageEntity.SuicaInfor> lstICCard, FavoriteDetailPageEntity data)
        {
            // Adults and children are numbered separately. For sorted kinds [1, 1, 0] the labels
            // are "おとな1", "おとな2" and "こども1"; kind 0 counts as a child and any other value as an
            // adult.
            int cntAdult = 1;
            int cntKid = 1;

            //1つ目のICカード
            if (lstICCard.Count > 0)
            {
                // A slot's label is set even when its card number is empty; only the number,
                // nickname and icon depend on a non-empty number.
                if (lstICCard[0].IdiKbn == 0)
                {
                    data.PersonnelCategory1 = string.Format(IDIKBN_CHILDS, cntKid); //こども
                    cntKid++;
                }
                else
                {
                    data.PersonnelCategory1 = string.Format(IDIKBN_ADULTS, cntAdult); //おとな
                    cntAdult++;
                }

                if (!string.IsNullOrEmpty(lstICCard[0].iDi))
                {
                    data.ICCardNumber1 = lstICCard[0].iDi;
                    // The nickname is picked by the card's original field, found from its card
                    // number, so it follows the card through the descending sort in GetListIdiKbn.
                    data.NicknameOfICCard1 = GetNickNameByIdi(lstICCard[0].iDi);
                    // Functions.CheckICCard chooses the icon from the card number.
                    data.ICCardIcon1 = Functions.CheckICCard(localDataStore, lstICCard[0].iDi);
                }
            }

            //２つ目のICカード
            if (lstICCard.Count > 1)
            {
                // Slots two to six repeat the first slot's steps and share the same two counters.
                if (lstICCard[1].IdiKbn == 0)
                {
                    data.PersonnelCategory2 = string.Format(IDIKBN_CHILDS, cntKid); //こども
                    cntKid++;
                }
                else
                {
                    data.PersonnelCategory2 = string.Format(IDIKBN_ADULTS, cntAdult); //おとな
                    cntAdult++;
                }
                if (!string.IsNullOrEmpty(lstICCard[1].iDi))
                {
                    data.ICCardNumber2 = lstICCard[1].iDi;
                    data.NicknameOfICCard2 = GetNickNameByIdi(lstICCard[1].iDi);
                    data.ICCardIcon2 = Functions.CheckICCard(localDataStore, lstICCard[1].iDi);
                }
            }

            //３つ目のICカード
            if (lstICCard.Count > 2)
            {
                if (lstICCard[2].IdiKbn == 0)
                {
                    data.PersonnelCategory3 = string.Format(IDIKBN_CHILDS, cntKid); //こども
                    cntKid++;
                }
                else
                {
                    data.PersonnelCategory3 = string.Format(IDIKBN_ADULTS, cntAdult); //おとな
                    cntAdult++;
                }
                if (!string.IsNullOrEmpty(lstICCard[2].iDi))
                {
                    data.ICCardNumber3 = lstICCard[2].iDi;
                    data.NicknameOfICCard3 = GetNickNameByIdi(lstICCard[2].iDi);
                    data.ICCardIcon3 = Functions.CheckICCard(localDataStore, lstICCard[2].iDi);
                }
            }

            //４つ目のICカード
            if (lstICCard.Count > 3)
            {
                if (lstICCard[3].IdiKbn == 0)
                {
                    data.PersonnelCategory4 = string.Format(IDIKBN_CHILDS, cntKid); //こども
                    cntKid++;
                }
                else
                {
                    data.PersonnelCategory4 = string.Format(IDIKBN_ADULTS, cntAdult); //おとな
                    cntAdult++;
                }
                if (!string.IsNullOrEmpty(lstICCard[3].iDi))
                {
                    data.ICCardNumber4 = lstICCard[3].iDi;
                    data.NicknameOfICCard4 = GetNickNameByIdi(lstICCard[3].iDi);
                    data.ICCardIcon4 = Functions.CheckICCard(localDataStore, lstICCard[3].iDi);
                }
            }

            //５つ目のICカード
            if (lstICCard.Count > 4)
            {
                if (lstICCard[4].IdiKbn == 0)
                {
                    data.PersonnelCategory5 = string.Format(IDIKBN_CHILDS, cntKid); //こども
                    cntKid++;
                }
                else
                {
                    data.PersonnelCategory5 = string.Format(IDIKBN_ADULTS, cntAdult); //おとな
                    cntAdult++;
                }
                if (!string.IsNullOrEmpty(lstICCard[4].iDi))
                {
                    data.ICCardNumber5 = lstICCard[4].iDi;
                    data.NicknameOfICCard5 = GetNickNameByIdi(lstICCard[4].iDi);
                    data.ICCardIcon5 = Functions.CheckICCard(localDataStore, lstICCard[4].iDi);
                }
            }

            //６つ目のICカード
            if (lstICCard.Count > 5)
            {
                // The sixth slot is the last, so its counters are not advanced; GetListIdiKbn
                // never returns more than six cards.
                if (lstICCard[5].IdiKbn == 0)
                {
                    data.PersonnelCategory6 = string.Format(IDIKBN_CHILDS, cntKid); //こども
                }
                else
                {
                    data.PersonnelCategory6 = string.Format(IDIKBN_ADULTS, cntAdult); //おとな
                }
                if (!string.IsNullOrEmpty(lstICCard[5].iDi))
                {
                    data.ICCardNumber6 = lstICCard[5].iDi;
                    data.NicknameOfICCard6 = GetNickNameByIdi(lstICCard[5].iDi);
                    data.ICCardIcon6 = Functions.CheckICCard(localDataStore, lstICCard[5].iDi);
                }
            }

            // Returns the same entity it filled in; the caller relies only on the changes made to
            // it.
            return data;
        }

        /// <summary>
        /// ニックネーム取得処理
        /// </summary>
        /// <param name="pos">ポジション</param>
        /// <returns>ニックネーム</returns>
        private string GetNickName(int pos)
        {
            // Looks the favorite up again in the store, in the same way as UpdateDtaPHCond, and
            // returns an empty string when none matches.
            DtuSdfvrt dtuSdfvrt = localDataStore.GetDataStore<DtuSdfvrt>();
            DtaScrStt scrData = localDataStore.GetDataStore<DtaScrStt>();
            FavoriteData currentFavoriteData = dtuSdfvrt.FavoriteDatas.Where(x => x.Id == scrData.FavoritNo).FirstOrDefault();

            if (currentFavoriteData == null)
                return string.Empty;

            // The positions are shifted by one field: position 1 reads IdiAisho, position 2 reads
            // IdiAisho1, and so on up to position 6, which reads IdiAisho5.
            switch (pos)
            {
                // ニックネーム1
                case (int)DataConstants.PosIdiAisho.IdiAisho_1:
                    if (!string.IsNullOrEmpty(currentFavoriteData.IdiAisho))
                    {
                        return currentFavoriteData.IdiAisho;
                    }
                    break;
                // ニックネーム２
                case (int)DataConstants.PosIdiAisho.IdiAisho_2:
                    if (!string.IsNullOrEmpty(currentFavoriteData.IdiAisho1))
                    {
                        return currentFavoriteData.IdiAisho1;
                    }
                    break;
                // ニックネーム３
                case (int)DataConstants.PosIdiAisho.IdiAisho_3:
                    if (!string.IsNullOrEmpty(currentFavoriteData.IdiAisho2))
                    {
                        return currentFavoriteData.IdiAisho2;
                    }
                    break;
                // ニックネーム４
                case (int)DataConstants.PosIdiAisho.IdiAisho_4:
                    if (!string.IsNullOrEmpty(currentFavoriteData.IdiAisho3))
                    {
                        return currentFavoriteData.IdiAisho3;
                    }
                    break;
                // ニックネーム５
                case (int)DataConstants.PosIdiAisho.IdiAisho_5:
                    if (!string.IsNullOrEmpty(currentFavoriteData.IdiAisho4))
                    {
                        return currentFavoriteData.IdiAisho4;
                    }
                    break;
                // ニックネーム６
                case (int)DataConstants.PosIdiAisho.IdiAisho_6:
                    if (!string.IsNullOrEmpty(currentFavoriteData.IdiAisho5))
                    {
                        return currentFavoriteData.IdiAisho5;
                    }
                    break;
                default:
                    return string.Empty;
            }
            // This is reached when the nickname for a known position is empty, so the caller gets
            // an empty string.
            return string.Empty;
        }

        /// <summary>
        /// ICカード番号に対応するニックネーム取得処理
        /// </summary>
        /// <param name="idi">ICカード番号</param>
        /// <returns>ニックネーム</returns>
        private string GetNickNameByIdi(string idi)
        {
            // Finds which of the favorite's six card fields holds this card number, then returns
            // that field's nickname.
            DtuSdfvrt dtuSdfvrt = localDataStore.GetDataStore<DtuSdfvrt>();
            DtaScrStt scrData = localDataStore.GetDataStore<DtaScrStt>();
            FavoriteData f = dtuSdfvrt.FavoriteDatas.Where(x => x.Id == scrData.FavoritNo).FirstOrDefault();
            if (f == null)
                return string.Empty;
            // Only slots whose IdiKbn has a value are checked, matching the slots GetListIdiKbn
            // includes. If two slots hold the same number, the earlier slot's nickname wins.
            if (f.IdiKbn.HasValue && idi == f.Idi)
                return GetNickName((int)DataConstants.PosIdiAisho.IdiAisho_1);
            if (f.IdiKbn1.HasValue && idi == f.Idi1)
                return GetNickName((int)DataConstants.PosIdiAisho.IdiAisho_2);
            if (f.IdiKbn2.HasValue && idi == f.Idi2)
                return GetNickName((int)DataConstants.PosIdiAisho.IdiAisho_3);
            if (f.IdiKbn3.HasValue && idi == f.Idi3)
                return GetNickName((int)DataConstants.PosIdiAisho.IdiAisho_4);
            if (f.IdiKbn4.HasValue && idi == f.Idi4)
                return GetNickName((int)DataConstants.PosIdiAisho.IdiAisho_5);
            if (f.IdiKbn5.HasValue && idi == f.Idi5)
                return GetNickName((int)DataConstants.PosIdiAisho.IdiAisho_6);
            return string.Empty;
        }

        /// <summary>
        /// 会員番号情報
        /// </summary>
        /// <param name="favoriteData">お気に入りデータ</param>
        /// <param name="data">画面に詰めるデータ</param>
        private FavoriteDetailPageEntity SetUpMemberNumber(FavoriteData favoriteData, FavoriteDetailPageEntity data)
        {
            // Member numbers are shown only when WaribikiBunrui is "1" and at least one number is
            // non-empty; otherwise the section is hidden.
            List<string> lstOtokyuNo = LstOtokyuNo(favoriteData);

            //メンバ番号が入力されている場合
            if (favoriteData.WaribikiBunrui == "1" && lstOtokyuNo.Count > 0)
            {
                data.IsVisiableMemberNumber = true;

                // Rows are filled from a compacted list, so empty fields do not leave gaps. For
                // example, with OtokyuNo empty and OtokyuNo1 set to "A", row 1 ("1人目") shows "A".
                data.TypePerson1 = HONNIN;
                data.NumberOfMember1 = lstOtokyuNo[0];

                if (lstOtokyuNo.Count > 1)
                {
                    data.TypePerson2 = string.Format(NINME, 2);
                    data.NumberOfMember2 = lstOtokyuNo[1];
                }

                if (lstOtokyuNo.Count > 2)
                {
                    data.TypePerson3 = string.Format(NINME, 3);
                    data.NumberOfMember3 = lstOtokyuNo[2];
                }

                if (lstOtokyuNo.Count > 3)
                {
                    data.TypePerson4 = string.Format(NINME, 4);
                    data.NumberOfMember4 = lstOtokyuNo[3];
                }

                if (lstOtokyuNo.Count > 4)
                {
                    data.TypePerson5 = string.Format(NINME, 5);
                    data.NumberOfMember5 = lstOtokyuNo[4];
                }

                if (lstOtokyuNo.Count > 5)
                {
                    data.TypePerson6 = string.Format(NINME, 6);
                    data.NumberOfMember6 = lstOtokyuNo[5];
                }
            }
            else
            {
                data.IsVisiableMemberNumber = false;
            }
            return data;
        }

        /// <summary>
        /// 会員番号リスト情報
        /// </summary>
        /// <param name="favoriteData">お気に入りデータ</param>
        /// <returns>会員番号リスト情報</returns>
        private List<string> LstOtokyuNo(FavoriteData favoriteData)
        {
            // The numbers are collected in field order, from OtokyuNo to OtokyuNo5, and null or
            // empty values are skipped.
            List<string> lstOtokyuNoAdult = new List<string>();
            if (!string.IsNullOrEmpty(favoriteData.OtokyuNo))
            {
                lstOtokyuNoAdult.Add(favoriteData.OtokyuNo);
            }
            if (!string.IsNullOrEmpty(favoriteData.OtokyuNo1))
            {
                lstOtokyuNoAdult.Add(favoriteData.OtokyuNo1);
            }
            if (!string.IsNullOrEmpty(favoriteData.OtokyuNo2))
            {
                lstOtokyuNoAdult.Add(favoriteData.OtokyuNo2);
            }
            if (!string.IsNullOrEmpty(favoriteData.OtokyuNo3))
            {
                lstOtokyuNoAdult.Add(favoriteData.OtokyuNo3);
            }
            if (!string.IsNullOrEmpty(favoriteData.OtokyuNo4))
            {
                lstOtokyuNoAdult.Add(favoriteData.OtokyuNo4);
            }
            if (!string.IsNullOrEmpty(favoriteData.OtokyuNo5))
            {
                lstOtokyuNoAdult.Add(favoriteData.OtokyuNo5);
            }
            return lstOtokyuNoAdult;
        }


        /// <summary>
        /// 特定の項目順にIC情報のListを取得する
        /// </summary>
        /// <param name="favoriteData">お気に入りデータ</param>
        /// <returns>ICカード情報リスト</returns>
        private List<FavoriteDetailPageEntity.SuicaInfor> GetListIdiKbn(FavoriteData favoriteData)
        {
            // A slot is added only when its IdiKbn has a value, even if its card number is null,
            // so the list holds at most six entries.
            List<FavoriteDetailPageEntity.SuicaInfor> lstIcCard = new List<FavoriteDetailPageEntity.SuicaInfor>();
            if (favoriteData.IdiKbn.HasValue)
            {
                lstIcCard.Add(new FavoriteDetailPageEntity.SuicaInfor { IdiKbn = Functions.Toint(favoriteData.IdiKbn), iDi = favoriteData.Idi });
            }

            if (favoriteData.IdiKbn1.HasValue)
            {
                lstIcCard.Add(new FavoriteDetailPageEntity.SuicaInfor { IdiKbn = Functions.Toint(favoriteData.IdiKbn1), iDi = favoriteData.Idi1 });

            }

            if (favoriteData.IdiKbn2.HasValue)
            {
                lstIcCard.Add(new FavoriteDetailPageEntity.SuicaInfor { IdiKbn = Functions.Toint(favoriteData.IdiKbn2), iDi = favoriteData.Idi2 });
            }

            if (favoriteData.IdiKbn3.HasValue)
            {
                lstIcCard.Add(new FavoriteDetailPageEntity.SuicaInfor { IdiKbn = Functions.Toint(favoriteData.IdiKbn3), iDi = favoriteData.Idi3 });
            }

            if (favoriteData.IdiKbn4.HasValue)
            {
                lstIcCard.Add(new FavoriteDetailPageEntity.SuicaInfor { IdiKbn = Functions.Toint(favoriteData.IdiKbn4), iDi = favoriteData.Idi4 });
            }

            if (favoriteData.IdiKbn5.HasValue)
            {
                lstIcCard.Add(new FavoriteDetailPageEntity.SuicaInfor { IdiKbn = Functions.Toint(favoriteData.IdiKbn5), iDi = favoriteData.Idi5 });
            }

            // 降順でソート
            lstIcCard.Sort((a, b) => b.IdiKbn.CompareTo(a.IdiKbn));
            // Higher IdiKbn comes first, so for non-negative kinds every child (0) comes after the
            // adults. List.Sort is not stable, so cards of equal kind may not stay in field order.
            return lstIcCard;
        }

        /// <summary>
        /// 設備タイプを設定する。
        /// </summary>
        /// <param name="facilityType">設備種別</param>
        /// <param name="gcType">グランクラス種別</param>
        /// <param name="data">画面に詰めるデータ</param>
        private FavoriteDetailPageEntity SetEquipmentType(string facilityType, string gcType, FavoriteDetailPageEntity data)
        {

            // Maps a facility code to an icon and a label. Code 7 is split further by gcType, and
            // an unknown code on either level leaves the entity unchanged.
            switch (facilityType)
            {
                case SETSUBI_SBT_3:
                    // 指定席
                    data.SeatIcon = "equipment_type.png";
                    data.SeatText = "指定席";
                    break;
                case SETSUBI_SBT_1:
                    // グリーン
                    data.SeatIcon = "icon.png";
                    data.SeatText = "グリーン";
                    break;
                case SETSUBI_SBT_7:
                    switch (gcType)
                    {
                        case GC_TYPE_1:
                            // グランクラス
                            data.SeatIcon = "granclass.png";
                            data.SeatText = "グランクラス";
                            break;
                        case GC_TYPE_2:
                            // グランクラス
                            data.SeatIcon = "granclass.png";
                            data.SeatText = "グランクラス";
                            // GC_TYPE_2 is the only case that sets SeatComment; every other case
                            // leaves it as it was.
                            data.SeatComment = "飲料・軽食なし";
                            break;
                        case GC_TYPE_3:
                            data.SeatIcon = "ts_resulttrainseatspec_pgreen_icon.png";
                            data.SeatText = "プレミアムグリーン";
                            break;
                        default:
                            break;
                    }
                    break;
                case SETSUBI_SBT_9:
                    // 自由席
                    data.SeatIcon = "jibun.png";
                    data.SeatText = "自由席";
                    break;
                default:
                    break;
            }
            return data;
        }
    }
}
