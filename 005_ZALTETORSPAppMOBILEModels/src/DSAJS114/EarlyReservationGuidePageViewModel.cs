/*
 * Runs the modal early-reservation guide screen with the ID DSAJS114. The constructor registers
 * the button and self-event handlers; InitializeAsync then builds the page model, and
 * InitialProcessingStartAsync starts the model's initialization, whose callback raises the
 * screen-display self-event. Each navigation button writes the screen-status record in the local
 * data store, switches the tab and pops the modal. The continue button also stores an operation
 * log in the IF data record. A timeout on API AI-006 offers a retry dialog, and DialogResult
 * handles the retry by running initialization again.
 */
using System;
using System.Text.Json;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using Microsoft.Maui.Controls;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS114
{
    /// <summary>
    /// 早期予約案内画面
    /// </summary>
    public class EarlyReservationGuidePageViewModel : BusinessViewModel
    {
        // ===========================================
        // 定数宣言
        // ===========================================
        #region    パブリック定数宣言

        /// <summary>
        /// 申込を続けるボタンを押下した時のオペレーション名称
        /// </summary>
        public const string OPE_LOG_DSAJS114_CONITNUE_APPLY_BUTTON = "申込を続けるボタン押下";

        /// <summary>
        /// 申込を続ける
        /// </summary>
        public const string OPE_LOG_DSAJS114_CONITNUE_APPLY_STRING = "申込を続ける";

        /// <summary>
        /// 早期先行予約
        /// </summary>
        public const string OPE_LOG_DSAJS114_RESERVATION_KBN = "3";

        #endregion

        #region    メンバー変数宣言

        /// <summary>
        /// モデルクラスインスタンス
        /// </summary>
        private EarlyReservationGuidePageModel ModelInstance;

        #endregion

        /// <summary>
        /// 画面開始時イベント
        /// </summary>
        public const string SELFEVENT_SCREEN_DISPLAY = "SelfEvent_ScreenDisplay";

        // ===========================================
        // 基底クラス（ViewModelBase）
        //     ↑共通処理
        // 派生クラス（BusinessViewModel）
        // ===========================================
        #region    public メソッド (API-006)

        /// <summary>
        /// API処理用ビジネスエラー処理
        /// </summary>
        protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
        {
            if (aApiKey == "AI-006")
            {
                // When the call times out, the retry choice is given position 6, and DialogResult
                // treats that same value as the retry.
                if (aWebApiErrorCode == -101)
                {
                    // 処理時間超過時は再試行／ホーム画面に戻るを選択させる
                    BusinessErrornDialog_TimeOut("再試行", "ホーム画面に戻る", 6, 1);
                }
                else
                {
                    // Any other error code from AI-006 falls back to the shared handling, so only
                    // -101 gets the retry dialog.
                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                }
            }
            else
            {
                // 基本的にはここには入らない
                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
            }
        }

        #endregion

        #region    public・protected メソッド

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EarlyReservationGuidePageViewModel(INavigationService navigationService) : base(navigationService, true)
        {
            // ボタン押下時の処理を登録
            AddCommandFunctionTableBtn("ContinueApply", ExecButtonFunction(ContinueApply_Clicked));
            // This handler and BackHomeScreen both switch to tab 0 and close the modal. They
            // differ only in the name they pass to UpdateScreenStatusInformation, and that method
            // handles both names the same way.
            AddCommandFunctionTableBtn("BackFirstState", ExecButtonFunction(BackFirstState_Clicked));
            AddCommandFunctionTableBtn("BackHomeScreen", ExecButtonFunction(OnClick_Back));
            
            // 非同期処理の登録
            AddCommandFunctionTable(SELFEVENT_SCREEN_DISPLAY, SelfEvent_ScreenDisplay);

            // 早期予約案内画面情報のリンクをクリックした際にURLを開く
            AddCommandFunctionTableBtn("BtnLinkEarlyReserveInfo", EarlyReserveInfo_Clicked);

            // 画面ID保持
            ViewModelScreenId = "DSAJS114";
        }

        /// <summary>
        /// ModelInitialize処理
        /// </summary>
        /// <param name="navigationData">前画面（アプリケーションルート相対URI）</param>
        /// <returns></returns>
        public override Task InitializeAsync(object? navigationData)
        {
            // The model is created here and not in the constructor. InitialProcessingStartAsync
            // and DialogResult use it without a null check, so this method must run before either
            // of them.
            ModelInstance = new EarlyReservationGuidePageModel(this, ViewModelScreenId);
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// ViewModel画面初期表示前処理
        /// </summary>
        public override Task InitialProcessingStartAsync()
        {
            // 業務初期表示処理（非同期）
            ModelInstance.BusinessInitializationProcessing(CallBackBusinessInitializationProcessing);
            // The model's initialization is not awaited, so the base step runs at once. The
            // screen-display self-event fires later, when the model invokes the callback.
            return base.InitialProcessingStartAsync();
        }

        /// <summary>
        /// 携帯端末バックボタン押下処理
        /// </summary>
        /// <returns>基底クラスの処理結果</returns>
        public override bool OnBackKeyPressed()
        {
            // The back key acts like the back button only while the page is visible. The
            // navigation is queued on the UI dispatcher, so this method returns the base result at
            // once and does not wait for it.
            if (PageIsVisible)
            {
                // 戻るボタン押下と同じ挙動(ホーム画面へ遷移)とする
                Microsoft.Maui.Controls.Application.Current?.Dispatcher.Dispatch(async () => await OnClick_Back());
            }
            return base.OnBackKeyPressed();
        }

        #endregion

        #region    private メソッド

        /// <summary>業務初期表示処理結果通知メソッド</summary>
        private void CallBackBusinessInitializationProcessing()
        {
            // 画面処理開始時通信設定
            ViewModelSelfEvent(SELFEVENT_SCREEN_DISPLAY);
        }

        /// <summary>非同期処理(最初のAPI通信)</summary>
        private async Task SelfEvent_ScreenDisplay()
        {
            // 通信初期化完了処理
            InitializeCommunicationCompleted(false, false);

            // 処理時間測定開始
            PerformanceMeasurementDebugWriteLine();

            // The 1 ms delay makes the method yield once before it completes.
            await Task.Delay(1);   // 画面が表示されるまで少し待たせる
        }

        /// <summary>「申込を続ける」ボタン押下時処理</summary>
        private async Task ContinueApply_Clicked()
        {
            // 操作ログ設定（設定処理のみ）
            SetOperationLog();

            // 申込を続ける押下時画面ステータス情報更新
            UpdateScreenStatusInformation("ContinueApply_Clicked");

            // 申込タブに切り替えて画面を閉じる
            navigationService.TabPageMove(2);
            // The status and log are written before the tab switch, and the tab is switched to
            // index 2 before the modal is popped. This way the application tab is already showing
            // once the modal closes.
            await navigationService.PopModalAsync(true);
        }

        /// <summary>「初期状態に戻す」ボタン押下時処理</summary>
        private async Task BackFirstState_Clicked()
        {
            // 初期状態に戻す押下時画面ステータス情報更新
            UpdateScreenStatusInformation("BackFirstState_Clicked");

            // 最初のタブに切り替えて画面を閉じる
            navigationService.TabPageMove(0);
            // Only the recorded function name differs from OnClick_Back.
            await navigationService.PopModalAsync(true);
        }

        /// <summary>「小画面の戻るボタン」押下時処理</summary>
        private async Task OnClick_Back()
        {
            // 小画面戻る押下時画面ステータス情報更新
            UpdateScreenStatusInformation("OnClick_Back");

            // 最初のタブに切り替えて画面を閉じる
            navigationService.TabPageMove(0);
            await navigationService.PopModalAsync(true);
        }

        /// <summary>「早期予約案内画面情報の案内」押下時処理（外部ブラウザを開く）</summary>
        private async Task EarlyReserveInfo_Clicked()
        {
            // If no URL setting exists under the screen-specific key, the empty string is passed
            // to the browser launch.
            string result = string.Empty;
            // 画面毎に任意のURLを指定できるように対応
            var urlSetting = localDataStore.GetDataStore<UrlSetting>()
                .GetUrlSettingData("DSAJS114-EarlyReserveInfo");
            if (urlSetting != null)
            {
                result = urlSetting.Url;
            }

            // 指定されたURLを外部ブラウザで開く
            await navigationService.ExecuteLaunchExternalBrowserAsync(result);
        }

        #endregion

        #region    Common メソッド

        /// <summary>
        /// ダイアログボタン押下応答
        /// </summary>
        /// <param name="pos">ダイアログ選択位置</param>
        public override void DialogResult(int pos)
        {
            // Position 6 matches the retry position given to the timeout dialog. It restarts
            // initialization, which raises the screen-display self-event again through the same
            // callback.
            if (pos == 6)
            {
                // 業務初期表示処理（非同期）
                ModelInstance.BusinessInitializationProcessing(CallBackBusinessInitializationProcessing);
            }
            else
            {
                base.DialogResult(pos);
            }
        }

        /// <summary>
        /// 破棄
        /// </summary>
        public override void Dispose()
        {
            // モデルクラスインスタンスの破棄
            ModelInstance?.Dispose();
            // The field is cleared after disposal, so a second Dispose skips the model through the
            // null-conditional call. Any later call to InitialProcessingStartAsync or DialogResult
            // would dereference null.
            ModelInstance = null;
            base.Dispose();
        }

        #endregion

        #region    public メソッド

        /// <summary>
        /// 申込を続ける／初期状態に戻す押下時画面ステータス情報を更新（設定処理のみ）
        /// </summary>
        /// <param name="aFuncName">処理識別名</param>
        public void UpdateScreenStatusInformation(string aFuncName)
        {
            // 保持しているデータ型を由来とする画面ステータス情報をローカルデータストアから取得する
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // 処理識別名毎に処理を分岐
            switch(aFuncName)
            {
                // Only the continue path sets the reservation kind. It is set from the
                // ADVANCE_RESERVE enum value, while SetOperationLog writes the constant "3"
                // separately rather than reading this field.
                case "ContinueApply_Clicked":
                    // レスポンスメンバー情報を設定
                    dtaScrStt.TransitionParent = "DSAJS114";
                    // 予約種別区分
                    dtaScrStt.ReservationKbn = EnumProccessor.EnumToString(eReservationKbn.ADVANCE_RESERVE);
                    break;

                // Both back paths only record this screen as the transition parent and leave
                // ReservationKbn as it was.
                case "OnClick_Back":
                case "BackFirstState_Clicked":
                    // レスポンスメンバー情報を設定
                    dtaScrStt.TransitionParent = "DSAJS114";
                    break;

                // An unrecognised name changes nothing, but the record is still written back
                // unchanged below.
                default:
                    break;
            }

            // ローカルデータストアに書き戻し
            localDataStore.SetDataStore(dtaScrStt);
        }

        /// <summary>
        /// オペレーションログ出力処理
        /// </summary>
        public void SetOperationLog()
        {
            // オペレーションログを編集
            OperationLog rOperationLog = new OperationLog()
            {
                StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"),            // 開始時刻：現在日時
                PrevScreenName = "DSAJS005",                                                  // 遷移元画面ID
                ScreenName = "DSAJS114",                                                      // 画面名：このビューモデルの画面ID
                NextScreenName = "DSAJS102",                                                  // 遷移先画面ID
                OperationName = OPE_LOG_DSAJS114_CONITNUE_APPLY_BUTTON,                       // オペレーション名称：申込を続けるボタン押下
                Param01 = OPE_LOG_DSAJS114_CONITNUE_APPLY_STRING,                             // ログパラメータ1：申込を続ける
                Param02 = OPE_LOG_DSAJS114_RESERVATION_KBN                                    // ログパラメータ2：「予約種別区分：ADVANCE_RESERVE（3:早期先行予約）」を設定
            };

            // IFデータの取得
            DtcIfdata localDtcIfdata = localDataStore.GetDataStore<DtcIfdata>();
            // オペレーションログをIFデータ 型のデータストアに保存
            localDtcIfdata.OperationLog = rOperationLog;
            // ローカルデータストアに書き戻し
            localDataStore.SetDataStore(localDtcIfdata);
        }

        #endregion
    }
}
