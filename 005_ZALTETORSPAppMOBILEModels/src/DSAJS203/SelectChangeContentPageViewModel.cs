/*
 * Drives the screen where the user picks what to change on an existing reservation: date and time
 * or train number, seat, train, or a hand-off to an external web site. Initialization and every
 * refocus run the model's shared business initialization, whose callback raises the "UpdateView"
 * self-event; UpdateView reads the DtaNadtil and DtaScrStt stores, may first set
 * ChangeAfterStartUseFlg, and builds a new entity that drives labels and button visibility. The
 * change handlers back up the local store, check consistency and eligibility, write DtaScrStt and
 * an operation log into DtcIfdata in that order, and then navigate. The web-site path fills
 * DtaEncrypt, asks the model to start the external browser, and after that callback opens
 * DtaEncrypt.ResponseUrl. API errors for "AI-006" and "AI-007" become dialogs whose position
 * values return through DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using Mopups.Services;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS203
{
    public class SelectChangeContentPageViewModel : ZALTETOR.SPApp.MOBILE.BusinessCommon.Model.BusinessViewModel
    {
        #region    Public 定数


        /// <summary>
        /// UpdateView compares the result of Functions.CheckAllFreeSeats with this value, and when
        /// the two match the seat change button is hidden no matter what JudgeChangeSeatBtnVisble
        /// returns.
        /// </summary>
        public const string ALL_RESERVED_BY_FREE_SEATS = "1";
        /// <summary>
        /// Label for the single button of the alerts raised by CheckNumberOfChange through
        /// ShowOneButtonDisplayAlert.
        /// </summary>
        public const string MSG_CLOSE = "閉じる";
       
        /// <summary>
        /// UpdateView uses this button label when ChangeAfterStartUseFlg is not "1", and uses
        /// DSAJS203_FIXEDSTRING_TRAIN_NUMBER when it is "1".
        /// </summary>
        public const string DSAJS203_FIXEDSTRING_DATE_TIME = "日時を変更";
        public const string DSAJS203_FIXEDSTRING_TRAIN_NUMBER = "列車号便を変更";
        /// <summary>
        /// UpdateView chooses between this text and DSAJS203_FIXEDSTRING_EQUIPMENT for
        /// BrowserCooperationText, and uses the same flag test as for the date/time button label.
        /// </summary>
        public const string DSAJS203_FIXEDSTRING_OTHER_THAN_ABOVE = "上記以外の変更をご希望の場合";
        public const string DSAJS203_FIXEDSTRING_EQUIPMENT = "設備・商品の変更をご希望の場合";
        /// <summary>
        /// First button label of the high-load dialog that BusinessErrorHandlingProcess shows for
        /// AI-007 code -91.
        /// </summary>
        public const string DSAJS203_DIALOG_CLOSE = "閉じる";
        /// <summary>
        /// The OPELOG_STR_*_BUTTON values become OperationLog.OperationName and the plain
        /// OPELOG_STR_* values become Param01 in SetDtcIfdataOpeLogFavoriteRegisterProcess, chosen
        /// from the event name and ChangeAfterStartUseFlg.
        /// </summary>
        public const string OPELOG_STR_TRAIN_NUMBER_BUTTON = "列車号便を変更ボタン押下";
        public const string OPELOG_STR_DATE_TIME_BUTTON = "日時を変更ボタン押下";
        public const string OPELOG_STR_SEAT_BUTTON = "座席を変更ボタン押下";
        public const string OPELOG_STR_TRAIN_BUTTON = "列車を変更ボタン押下";
        /// <summary>
        /// The date/time event records the train-number wording here when ChangeAfterStartUseFlg is
        /// "1", so it matches the button label that UpdateView showed.
        /// </summary>
        public const string OPELOG_STR_TRAIN_NUMBER = "列車号便を変更";
        public const string OPELOG_STR_DATE_TIME = "日時を変更";
        public const string OPELOG_STR_SEAT = "座席を変更";
        public const string OPELOG_STR_TRAIN = "列車を変更";
        /// <summary>
        /// 業務区分（変更）
        /// </summary>
        public const string BUSINESS_CATEGORY_CHANGE = "2";
        /// <summary>
        /// 運行モード:列車変更
        /// </summary>
        public const string OPERATINO_MODE_RIDE_CHANGE = "5";

        /// <summary>
        /// 運行モード:片道のみ乗車変更
        /// </summary>
        public const string OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY = "8";

        /// <summary>
        /// 動作モード：TOP起動
        /// </summary>
        public const string OPERATINO_MODE_TOP = "0";

        /// <summary>
        /// 乗車変更時動作モード:日時変更
        /// </summary>
        public const string CHANGE_DATE = "1";

        /// <summary>
        /// 乗車変更時動作モード:座席変更
        /// </summary>
        public const string CHANGE_SEAT = "2";


        //往復区分
        /// <summary>
        /// 往復区分：片道
        /// </summary>
        public const string ONE_WAY = "1";

        /// <summary>
        /// 往復区分：往復（往路側）
        /// </summary>
        public const string ROUND_TRIP_OUT_BOUND = "2";

        /// <summary>
        /// 往復区分：往復（復路側）
        /// </summary>
        public const string ROUND_TRIP_RETURN = "3";

        /// <summary>
        /// JR券予約状態区分：その他
        /// </summary>
        public const string YOYAKUJTKBN_OTHER = "0";

        /// <summary>
        /// JR券予約状態区分：先行予約・定期予約
        /// </summary>
        public const string YOYAKUJTKBN_ADVANCE_RESERVATION = "1";

        /// <summary>
        /// JR券予約状態区分：夜間旅行
        /// </summary>
        public const string YOYAKUJTKBN_NIGHT_RESERVATION = "2";

        /// <summary>
        /// JR券予約状態区分：先行予約完了
        /// </summary>
        public const string YOYAKUJTKBN_ADVANCE_RESERVATION_DONE = "3";

        /// <summary>
        /// JR券予約状態区分：夜間旅行完了
        /// </summary>
        public const string YOYAKUJTKBN_NIGHT_RESERVATION_DONE = "4";

        /// <summary>
        /// JR券予約状態区分：不可
        /// </summary>
        public const string YOYAKUJTKBN_SORRY = "5";

        //往復区分
        /// <summary>
        /// 往復区分：往復（往路側）
        /// </summary>
        public const string NADTIL_ROUND_TRIP_OUT_BOUND = "1";
        /// <summary>
        /// 往復区分：原則（復路側）
        /// </summary>
        public const string NADTIL_ROUND_TRIP_RETURN = "2";

        #endregion  //End Of Public 定数

        #region Private 定数


        /// <summary>
        /// Registered in the constructor against UpdateView; SelfCallBackBusinessDateProcessing
        /// raises it once business initialization completes, so each initialization or refocus ends
        /// with a rebuilt screen entity.
        /// </summary>
        private const string EVENT_PARAM_CALL_BACK_BUSINESS_DATE = "UpdateView";

        /// <summary>
        /// Raised by SelfCallBackReadUrlProcessing, the callback handed to
        /// ModelInstance.StartExternalBrowser, and mapped to CallBackBusinessAPI007, which in turn
        /// raises EXECUTE_TO_WEB_SITE.
        /// </summary>
        private const string EVENT_PARAM_CALL_BACK_READ_URL = "CallBackBusinessAPI007";

        /// <summary>
        /// Mapped to ToWEBSite_Execute, which opens the URL that the external-browser step has left
        /// in DtaEncrypt.
        /// </summary>
        private const string EXECUTE_TO_WEB_SITE = "ToWEBSite_Execute";

        /// <summary>
        /// Self-event key for the back navigation, so DialogResult can run
        /// BackToTicketDetails_OnCliecked by name.
        /// </summary>
        private const string EVENT_PARAM_BACK_PROCESS = "BackToTicketDetails_OnCliecked";
        /// <summary>
        /// Serves both as the dialog position passed by the eligibility checks to
        /// AfteConfirmationReturnToHOMEDialogDisplay and as a case in DialogResult, so that button
        /// result leads to the back navigation.
        /// </summary>
        private const int DEF_BACK_PAGE_DSAJS202 = 202;
        #endregion //End Of Private 定数
        #region    Private メンバ

        /// <summary>
        /// Created in InitializeAsync and disposed in Dispose; InitialProcessingStartAsync,
        /// OnFocused, DialogResult and the handlers dereference it, so they depend on
        /// InitializeAsync having run first.
        /// </summary>
        private ZALTETOR.SPApp.MOBILE.Models.DSAJS203.SelectChangeContentPageModel ModelInstance;

        /// <summary>
        /// Set to true by ZaichikeJyohenKahiAsync or SokiZasekihenkouKahiAsync once their blocking
        /// dialog is shown; the date/time and seat handlers check it after each await and return
        /// early.
        /// </summary>
        private bool _BusinessErrDisplay;

        #endregion //End Of Private メンバ


        #region    Public プロパティ
        /// <summary>
        /// Backing field of EntScreenData; Dispose clears its properties with ClearProperty and
        /// sets it to null.
        /// </summary>
        private SelectChangeContentPageEntity _entScreenData;
        /// <summary>
        /// 画面データEntity
        /// </summary>
        public SelectChangeContentPageEntity EntScreenData
        {
            get { return _entScreenData; }
            set
            {
                // The setter raises the change notification on every assignment, and UpdateView
                // always assigns a new entity, so bindings refresh as a whole rather than field by
                // field.
                _entScreenData = value;
                OnPropertyChanged(nameof(EntScreenData));
            }
        }

        #endregion //End Of Public プロパティ

        #region    インスタンス コントロール

        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        public SelectChangeContentPageViewModel(ZALTETOR.SPApp.MOBILE.Common.Services.INavigationService navigationService)
            : base(navigationService, true)
        {
            // 画面ID設定
            this.ViewModelScreenId = "DSAJS203";

            // ボタンイベントハンドラーを付属
            AddCommandFunctionTableBtn("btnBackToTicketDetails", ExecButtonFunction(BackToTicketDetails_OnCliecked));
            // The three change buttons and the back button go through ExecButtonFunction, while
            // btnToWEBSite is registered directly and applies its own IsExecuteCommand check
            // inside the handler.
            AddCommandFunctionTableBtn("btnChangeDateAndTime", ExecButtonFunction(ChangeDateAndTime_OnClicked));
            AddCommandFunctionTableBtn("btnChangeSeatPosition", ExecButtonFunction(ChangeSeatPosition_OnClicked));
            AddCommandFunctionTableBtn("btnChangeTrain", ExecButtonFunction(ChangeTrain_OnClicked));
            AddCommandFunctionTable("btnToWEBSite", ToWEBSite_OnClicked);
            AddCommandFunctionTable(EXECUTE_TO_WEB_SITE, ToWEBSite_Execute);
            // These keys are not bound to buttons; they are raised through ViewModelSelfEvent from
            // model callbacks and from DialogResult.
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_BUSINESS_DATE, UpdateView);
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_READ_URL, CallBackBusinessAPI007);
            // BackToTicketDetails_OnCliecked is registered twice, as a button and as a self-event,
            // so the dialog result DEF_BACK_PAGE_DSAJS202 runs the same back path as the button.
            AddCommandFunctionTable(EVENT_PARAM_BACK_PROCESS, BackToTicketDetails_OnCliecked);
        }

        #endregion //End Of インスタンス コントロール

        #region    Public メソッド

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="navigationData"></param>
        /// <returns></returns>
        public override Task InitializeAsync(object navigationData)
        {
            // モデルインスタンスを生成
            ModelInstance = new ZALTETOR.SPApp.MOBILE.Models.DSAJS203.SelectChangeContentPageModel(this, "DSAJS203");

            // ModelInstance is created before base initialization so that
            // InitialProcessingStartAsync and OnFocused, which both call it, find a model.
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// 初期処理処理開始
        /// </summary>
        /// <returns></returns>
        public override Task InitialProcessingStartAsync()
        {
            // ビジネス共通初期化処理
            ModelInstance.BusinessInitializationProcessing(SelfCallBackBusinessDateProcessing);

            // Business initialization is only started here; its callback raises UpdateView later,
            // so the entity is not built yet when this task completes.
            return base.InitialProcessingStartAsync();
        }

        /// <summary>
        /// フォーカスが取れた時の再表示処理
        /// </summary>
        public override void OnFocused()
        {
            // Rerunning business initialization on refocus rebuilds the entity from the current
            // stores, so changes made on the screens this one navigated to show up when the user
            // returns.
            base.OnFocused();

            // ビジネス共通初期化処理
            ModelInstance.BusinessInitializationProcessing(SelfCallBackBusinessDateProcessing);
        }

        /// <summary>
        /// ハードウェアバックボタンを押されたときの処理
        /// </summary>
        /// <returns></returns>
        public override bool OnBackKeyPressed()
        {
            // The back path runs only while the page is visible, and is dispatched without being
            // awaited, so the base result is returned before navigation finishes.
            if (PageIsVisible)
            {
                Microsoft.Maui.Controls.Application.Current.Dispatcher.Dispatch(async () =>
                {
                    await BackToTicketDetails_OnCliecked();
                });
            }

            return base.OnBackKeyPressed();
        }

        /// <summary>
        /// 確認コールバック処理
        /// </summary>
        /// <param name="pos"></param>
        public override void DialogResult(int pos)
        {

            // Position 6 comes from the AI-006 retry dialog and reruns initialization; 0 comes
            // from the other AI-006 timeout dialogs and rolls back the store;
            // DEF_BACK_PAGE_DSAJS202 comes from the eligibility dialogs; all other values go to
            // the base handler.
            switch (pos)
            {

                case 6:
                    ModelInstance.BusinessInitializationProcessing(SelfCallBackBusinessDateProcessing);
                    break;
                case 0:
                    // Restores the snapshot taken by BackupDataStore at the start of every change
                    // or back handler, undoing the DtaScrStt and DtcIfdata writes made before the
                    // failing call.
                    localDataStore.RollBackDataStore();
                    break;
                case DEF_BACK_PAGE_DSAJS202:
                    ViewModelSelfEvent(EVENT_PARAM_BACK_PROCESS);
                    break;
                default:
                    base.DialogResult(pos);
                    break;
            }
        }
        /// <summary>
        /// エラーハンドリング処理
        /// </summary>
        /// <param name="aWebApiErrorCode">Webapiのエラーコード</param>
        /// <param name="aApiKey">webapiのキー</param>
        protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
        {
            // Only AI-006 and AI-007 get screen-specific dialogs, and only for the listed codes;
            // every other key or code falls through to the base handler.
            switch (aApiKey)
            {
                case "AI-006":
                    // For AI-006 code -101 the label of the first dialog button depends on
                    // DtaScrStt.TransitionParent, the screen the user came from.
                    if (aWebApiErrorCode == -101)
                    {
                        // AI006異常時処理
                        DtaScrStt vScrsttData = localDataStore.GetDataStore<DtaScrStt>();
                        string vBackDisplay = string.Empty;
                        if (vScrsttData.TransitionParent == "DSAJS202")
                        {
                            vBackDisplay = "申込内容詳細画面に戻る";
                        }
                        else if (vScrsttData.TransitionParent == "DSAJS262")
                        {
                            vBackDisplay = "申込内容詳細画面に戻る";
                        }
                        else if (vScrsttData.TransitionParent == "DSAJS108")
                        {
                            vBackDisplay = "座席選択画面に戻る";
                        }
                        else if (vScrsttData.TransitionParent == "DSAJS102")
                        {
                            // Only the DSAJS102 parent gets a retry button, and it is paired with
                            // 6, so DialogResult reruns business initialization instead of rolling
                            // back.
                            BusinessErrornDialog_TimeOut("再試行", "ホーム画面に戻る", 6, 1);
                            break;
                        }
                        else if (vScrsttData.TransitionParent == "DSAJS264")
                        {
                            vBackDisplay = "列車変更画面に戻る";
                        }
                        else
                        {
                            // A parent not listed here gets the generic base handling and no
                            // timeout dialog.
                            base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                            break;
                        }
                        // Every listed parent except DSAJS102 reaches this shared dialog paired
                        // with 0, which makes DialogResult roll back the local store.
                        BusinessErrornDialog_TimeOut(vBackDisplay, "ホーム画面に戻る", 0, 1);
                        break;
                    }
                    else
                    {
                        base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                        break;
                    }
                case "AI-007":
                    // Each handled AI-007 code gets its own dialog type, all paired with 4; codes
                    // -101, -91, -92 and -1 are handled here and any other code goes to the base
                    // handler.
                    if (aWebApiErrorCode == -101)
                    {
                        // AI007でタイムアウトの場合は、タイムアウト処理
                        BusinessErrornDialog_TimeOut("閉じる", "ホーム画面に戻る", 4, 1);
                        break;
                    }
                    else if (aWebApiErrorCode == -91)
                    {
                        // AI007で高負荷の場合は、高負荷処理
                        BusinessErrornDialog_HighLoad(DSAJS203_DIALOG_CLOSE, "ホーム画面に戻る", 4, 1);
                        break;
                    }
                    else if (aWebApiErrorCode == -92)
                    {
                        BusinessErrornDialog_HighLoadError("閉じる", "ホーム画面に戻る", 4, 1);
                        break;
                    }
                    else if (aWebApiErrorCode == -1)
                    {
                        // For code -1 the answer value in DtcIfdata decides: "3" gets the
                        // fare-calculation error dialog and any other value gets the base
                        // handling.
                        var dta = localDataStore.GetDataStore<DtcIfdata>();
                        if (dta.Ans == "3")
                        {
                            // AI007でエラー戻り値-1かつAnsが3の場合は、JRチケット運賃計算異常処理
                            BusinessErrornDialog_JRTicketServiceError("閉じる", "ホーム画面に戻る", 4, 1);
                            break;
                        }
                        else
                        {
                            //Ansが3以外の場合
                            base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                            break;
                        }
                    }
                    else
                    {
                        base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                        break;
                    }
                 default:
                     base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                     break;
            }

        }
        #endregion  //End Of Public メソッド

        #region    Private メソッド

        /// <summary>
        /// ビジネス共通処理の日付取得後に呼到されるメソッドです。
        /// </summary>
        private void SelfCallBackBusinessDateProcessing()
        {
            // ビュー描画処理起動
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_BUSINESS_DATE);
        }

        /// <summary>
        /// ビジネス共通処理の遷移し成功state確認して、DSAJS107の表示を呼出し
        /// </summary>
        private void SelfCallBackReadUrlProcessing()
        {
            // ビュー描画処理起動
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_READ_URL);
        }

        /// <summary>
        /// YusosyogaiModeCheck must run first because it may write ChangeAfterStartUseFlg = "1"
        /// into DtaScrStt, and that flag is read from the store two lines below; running it later
        /// would build the screen from the old flag.
        /// </summary>
        public async Task UpdateView()
        {
            //予約照会情報の輸送手配変更可否モードがされているかどうかチェックする
            YusosyogaiModeCheck();
            
            // A fresh entity on every call means no visibility value carries over from a previous
            // render; each flag is set below or keeps its default.
            SelectChangeContentPageEntity entScreenData = new SelectChangeContentPageEntity();
            DtaNadtil vDtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            string vOperationMode = localDataStore.GetDataStore<DtaScrStt>().OperationMode;
            string vChangeAfterStartUseFlg = localDataStore.GetDataStore<DtaScrStt>().ChangeAfterStartUseFlg;

            // The operation mode is passed along with the reservation data, so the same
            // reservation can yield a different all-free-seat result in another mode.
            string vAllReserve = Functions.CheckAllFreeSeats(vDtaNadtil, vOperationMode);

            // 画面説明文の制御
            SetChangesSelectGuide(entScreenData);

            // ボタンの文言は以下の条件で決まる
            if (vChangeAfterStartUseFlg == "1")
            {
                // Example: a flag of "1" gives the train-number label, and null or any other value
                // gives the date/time label.
                entScreenData.DateTimeAndTrainNumber = DSAJS203_FIXEDSTRING_TRAIN_NUMBER;
            }
            else
            {
                entScreenData.DateTimeAndTrainNumber = DSAJS203_FIXEDSTRING_DATE_TIME;
            }
            //座席変更ボタンの表示可否制御
            bool isSeatBtnVisble = JudgeChangeSeatBtnVisble(vDtaNadtil);
            // Seat button precedence: an all-free-seat result hides it, then a true result from
            // JudgeChangeSeatBtnVisble hides it, otherwise it is shown; DepartureDateTimeCheck can
            // still hide it further down.
            if (vAllReserve == ALL_RESERVED_BY_FREE_SEATS)
            {
                entScreenData.IsVisbleChangeSeatPosition = false;
            }
            else if (isSeatBtnVisble)
            {
                entScreenData.IsVisbleChangeSeatPosition = false;
            }
            else
            {
                entScreenData.IsVisbleChangeSeatPosition = true;

            }

            //列車変更ボタンの表示可否制御
            if (vDtaNadtil.YusoJhohenKahi == true)
            {
                entScreenData.IsVisbleChangeTrain = true;
            }
            else
            {
                entScreenData.IsVisbleChangeTrain = false;
            }

            // 他社連携中の文言は以下の条件で決まる
            if (vChangeAfterStartUseFlg == "1")
            {
                entScreenData.BrowserCooperationText = DSAJS203_FIXEDSTRING_EQUIPMENT;
            }
            else
            {
                // 上記以外
                entScreenData.BrowserCooperationText = DSAJS203_FIXEDSTRING_OTHER_THAN_ABOVE;
            }
            //予約照会情報.要求元システムID＝13のとき
            if (vDtaNadtil.YkmSystemId == "13")
            {
                entScreenData.IsVisbleChangeDateAndTime = false;
                entScreenData.IsVisbleLabel = false;
                entScreenData.IsVisbleToWEBSite = false;
            }
            else
            {
                entScreenData.IsVisbleChangeDateAndTime = true;
                entScreenData.IsVisbleLabel = true;
                entScreenData.IsVisbleToWEBSite = true;
            }
            //座席・日時・列車号変更オーバーレイ表示制御
            if (DepartureDateTimeCheck())
            {
                entScreenData.IsVisbleChangeDateAndTime = false;
                entScreenData.IsVisbleChangeSeatPosition = false;
            }


            // 取得処理が成功した際、EntityクラスをModelから渡す
            EntScreenData = entScreenData;

            // 通信完了通知処理
            InitializeCommunicationCompleted(false, false);

            this.PerformanceMeasurementDebugWriteLine();

            // The short delay only gives this method an awaited step.
            await Task.Delay(1);
        }


        /// <summary>
        /// Returns true only when the first reservation has sections, a reservation with OfukuKbn
        /// ONE_WAY exists, the DateTimeOfUse of its first section is strictly earlier than the
        /// server date in DtaSVDate, and YusoJhohenKahi is true; in every other case it returns
        /// false.
        /// </summary>
        private bool DepartureDateTimeCheck()
        {
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();


                // The guard looks at Reservations[0], while the reservation used afterwards is the
                // first whose OfukuKbn is ONE_WAY; when there is none, targetSection is null, the
                // time is null and the method returns false.
                if (dtaNadtil.Reservations != null
                    && dtaNadtil.Reservations.Length > 0
                    && dtaNadtil.Reservations[0].Sections != null
                    && dtaNadtil.Reservations[0].Sections.Length > 0)
                {
                    var targetSection = dtaNadtil.Reservations
                .FirstOrDefault(x => x.OfukuKbn == ONE_WAY);
                    //列の乗車日時
                    var targetStartUseTime = targetSection?.Sections[0].DateTimeOfUse;


                    if (targetStartUseTime != null)
                    {
                        var targetTime = Functions.StringToDateTime(targetStartUseTime);
                        var systemTime = Functions.StringToDateTime(localDataStore.GetDataStore<DtaSVDate>().SvDate);
                        // The comparison is strict, so a boarding time equal to the server time
                        // does not count as departed.
                        if (targetTime < systemTime)
                        {
                            if (dtaNadtil.YusoJhohenKahi == true) { return true; }

                        }
                    }
                }
            
            return false;
        }
        /// <summary>
        /// 表示状態により、除外対象のデータを除外して、前画面に戻るボタンを押された場合のみ呼び出す
        /// </summary>
        public void BackButtonChange()
        {
            SetDtaScrstt("BackButtonChange");
        }

        /// <summary>
        /// Returns the negation of the model's CheckDtaScrsttConsistency, so the change handlers
        /// proceed only when that model check returns false.
        /// </summary>
        public bool LocalDBConsistency()
        {
            if (!ModelInstance.CheckDtaScrsttConsistency())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// AI007の連携処理を呼び出し
        /// </summary>
        private void StartExternalBrowserItemTransfer()
        {
            //外部ブラウザURL結合
            SetDtaEncrypt();

            // SetDtaEncrypt runs first so DtaEncrypt holds the encryption targets before the model
            // starts; the callback later raises EVENT_PARAM_CALL_BACK_READ_URL.
            ModelInstance.StartExternalBrowser(SelfCallBackReadUrlProcessing);
        }

        /// <summary>
        /// 変更可能回数をチェック
        /// </summary>
        /// <returns></returns>
        public bool CheckNumberOfChange()
        {
            // Checks apply only when ChangeAfterStartUseFlg is "1". Example: flag "1",
            // RoundTripKbn "2" and OuroUsedChangeFlg "1" show the 020006 alert and return false;
            // flag "1", kbn "3" and FukuroUsedChangeFlg "1" show 020007; null flag returns true
            // without checks.
            DtaScrStt nextScreenData = localDataStore.GetDataStore<DtaScrStt>();
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            // 搬送変更開始実施後の変更ありが
            if ("1".Equals(nextScreenData.ChangeAfterStartUseFlg))
            {
                // 往復区分が"1"または"2"
                if ("1".Equals(nextScreenData.RoundTripKbn) || "2".Equals(nextScreenData.RoundTripKbn))
                {
                    // For kbn "1" or "2" only the out-bound used-change flag matters; the
                    // return-side flag is checked only for kbn "3".
                    if ("1".Equals(dtaNadtil.OuroUsedChangeFlg))
                    {
                        //往復区分が"1"
                        if ("1".Equals(nextScreenData.RoundTripKbn))
                        {
                            //片道＋往路側の場合往復変更確認不可エラー
                            ShowOneButtonDisplayAlert(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020019"), MSG_CLOSE);
                        }
                        else
                        {
                            //復路のみの場合の　往復変更確認不可エラー
                            ShowOneButtonDisplayAlert(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020006"), MSG_CLOSE);
                        }
                        // The alert is pushed without being awaited, so false comes back while the
                        // popup is still opening, and the caller simply skips navigation.
                        return false;
                    }
                }
                // 往復区分が"3"
                if ("3".Equals(nextScreenData.RoundTripKbn))
                {
                    if ("1".Equals(dtaNadtil.FukuroUsedChangeFlg))
                    {
                        //復路側往復＋不可エラー
                        ShowOneButtonDisplayAlert(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020007"), MSG_CLOSE);
                        return false;
                    }
                }
                // Reached when the flag is "1" but no used-change flag blocks the selected
                // direction, including RoundTripKbn values other than "1", "2" and "3".
                return true;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// OneボタンのAlertDialogを表示
        /// </summary>
        /// <param name="aMsg">メッセージ</param>
        /// <param name="aUnderMsg">文言</param>
        /// <param name="aErrorHandlingCallback">エラー時のコールバック処理</param>
        public void ShowOneButtonDisplayAlert(string aMsg, string aUnderMsg, Action aErrorHandlingCallback = null)
        {
            //OKだけの場合
            PopUpAlertDlog PopUpAlert = new PopUpAlertDlog(
                                       string.Empty,
                                       aMsg,
                                       aUnderMsg,
                                       null,
                                       ShowSystemAlertDialog);
            // The push is not awaited, so this method returns before the popup is displayed; the
            // title passed is empty, and the callback handed to the popup is
            // ShowSystemAlertDialog.
            MopupService.Instance.PushAsync(PopUpAlert);
        }

        /// <summary>
        /// 座席変更ボタンの表示可否判定
        /// </summary>
        /// <returns>
        /// true：表示可能、false：表示不可能
        /// </returns>
        private bool JudgeChangeSeatBtnVisble(DtaNadtil dtaNadtil)
        {
            // UpdateView hides the seat button when this returns true. Each *Seat variable below
            // is true when no reservation with that OfukuKbn exists or its Sections is null, so
            // "!= false" in the conditions means exactly that.
            bool isVisble = false;

            // The screen state supplies the operation mode, ChangeAfterStartUseFlg and
            // RoundTripKbn; the reservation data supplies the per-direction sections and the
            // early-booking fields.
            DtaScrStt scrSttData = localDataStore.GetDataStore<DtaScrStt>();

            //往路列の座席指定状態
            var outBoundSeat = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == NADTIL_ROUND_TRIP_OUT_BOUND)?.Sections == null;

            //復路列の座席指定状態
            var retruenSeat = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == NADTIL_ROUND_TRIP_RETURN)?.Sections == null;

            //復路の区間数が１以上かどうか
            var retrunSectionFlg= dtaNadtil.Reservations.Any(x => x.OfukuKbn == NADTIL_ROUND_TRIP_RETURN);
            // Case 1: ride-change mode, flag not "1", no return-side reservation, and the
            // out-bound side has no sections.
            if(scrSttData.OperationMode== OPERATINO_MODE_RIDE_CHANGE
                && scrSttData.ChangeAfterStartUseFlg != "1"
                && !retrunSectionFlg　//復路がないこと
                && outBoundSeat!=false)
            {
                // Further cases follow: ride-change mode with both sides section-less; flag "1"
                // with the selected direction section-less; return-only mode with a section-less
                // return side; or SokiyoyakuStatus set while ZawarikokaiFlg is null.
                isVisble = true; 
            }else if (scrSttData.OperationMode == OPERATINO_MODE_RIDE_CHANGE
                    && scrSttData.ChangeAfterStartUseFlg != "1" //搬送変更開始前
                    && retrunSectionFlg != false　//片道がオフであること
                    && outBoundSeat != false
                    && retruenSeat != false)
            {
                isVisble = true;

            }else if (scrSttData.ChangeAfterStartUseFlg == "1" //運賃計算後に取得の場合
                && scrSttData.RoundTripKbn == ROUND_TRIP_OUT_BOUND //往復往路の場合
                && outBoundSeat != false) //往路座席指定されている場合
            {
                isVisble = true;
            }else if (scrSttData.ChangeAfterStartUseFlg == "1" //運賃計算後に取得の場合　
                && scrSttData.RoundTripKbn == ROUND_TRIP_RETURN  //往復復路の場合
                && retruenSeat != false) //座席指定されている場合
            {
                isVisble = true;
            }else if (scrSttData.OperationMode == OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY //片道のみ乗車変更
                && scrSttData.ChangeAfterStartUseFlg != "1" //搬送変更開始実施前の場合
                && retruenSeat != false) //座席指定されている場合
            {
                isVisble = true;
            }else if(dtaNadtil.SokiyoyakuStatus!=null //早期割引品の場合
                && dtaNadtil.ZawarikokaiFlg == null) //座席指定是非フラグ未設定の場合
            {
                // The early-booking case does not depend on mode or flag, so it can apply when
                // none of the earlier cases match.
                isVisble = true;
            }

            // False when no case matches, which lets UpdateView show the seat button unless
            // another condition hides it.
            return isVisble;
        }

        /// <summary>
        /// 輸送手配変更供モードかチェックします

        /// </summary>
        private void YusosyogaiModeCheck()
        {
            // Only reservations whose YusoJhohenKahi is exactly true can have
            // ChangeAfterStartUseFlg raised on this screen.
            var vDtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            if (vDtaNadtil.YusoJhohenKahi==true)
            {
                //予約照会情報.輸送手配変更表示モードが”情報変更”の際に行う
                 ChangeAfterStartUseFlgCheck();
            }
        }

        /// <summary>
        /// ChangeAfterStartUseFlgをチェック
        /// </summary>
        private void ChangeAfterStartUseFlgCheck()
        {
            // Does nothing unless at least one reservation has KippuQr true. It then sets
            // ChangeAfterStartUseFlg to "1" when departure is near or past, or when a matching QR
            // record shows a used status.
            var TicketInf = localDataStore.GetDataStore<DtaNadtil>();
            var section = TicketInf.Reservations;
            bool isQR = false;
            foreach(var vsection in section)
            {
                if(vsection.KippuQr == true)
                {
                    isQR = true;
                    break;
                }
            }

            // Without any QR reservation the flag is left exactly as it is in DtaScrStt.
            if (!isQR)
            {
                return;
            }

            var isDepartureNow = false;
            var isQRIssued = false;
            

            // 出発中のチェック
            if (TicketInf.Reservations != null && TicketInf.Reservations.Length > 0)
            {
                // Unlike DepartureDateTimeCheck, this uses the reservation-level DateTimeOfUse of
                // the first ONE_WAY reservation, not its first section.
                var targetSection = TicketInf.Reservations
                    .FirstOrDefault(x => x.OfukuKbn == ONE_WAY);

                var targetStartUseTime = targetSection?.DateTimeOfUse;

                if (!(targetStartUseTime is null))
                {
                    // 【券区間の発車時刻-変更可能時間】と【システム日付】を比較
                    var aflag = Functions.ToInt(localDataStore.GetDataStore<AppSettings>().GetAppSettingData("ChangeQRticketTerm"));
                    var aSystemTime = Functions.StringToDateTime(localDataStore.GetDataStore<DtaSVDate>().SvDate);

                    isDepartureNow = Functions.StringToDateTime(targetStartUseTime).AddMinutes(-aflag) < aSystemTime;
                }
            }

            // QR認証管理情報が存在する場合、状態種別がそれぞれ以下のものがいずれか1つ以上含まれているかチェック
            // ●JR印刷完了
            // ●改札印刷完了
            // ●QR要確認券として登録済み
            if (!isDepartureNow && TicketInf.QrNinshoKanri != null && TicketInf.QrNinshoKanri.Length > 0)
            {
                var qrKanriInf = TicketInf.QrNinshoKanri.Where(x => x.KoteiSbt == 3);
                if(qrKanriInf != null)
                {
                    // True when any record of that KoteiSbt has a UsedStatus other than "00"; an
                    // empty selection gives false.
                    isQRIssued = qrKanriInf.Any(x => x.UsedStatus != "00");
                }
                
            }

            // Here the flag is only ever set to "1"; SetDtaScrstt clears it, in the
            // ChangeTrain_OnClicked case.
            if (isDepartureNow || isQRIssued)
            {
                SetDtaScrsttChangeAfterStartUseFlgCheck();
            }
        }
        #endregion  //End Of Private メソッド

        #region    Public メソッド
        /// <summary>
        /// 予約照会情報・前画面情報の更新
        /// </summary>
        /// <param name="aEventName">イベント名</param>
        public void SetDtaScrstt(string aEventName)
        {
            // Loads DtaScrStt, changes it according to the event name and writes it back at the
            // end; an unknown name writes it back unchanged.
            DtaScrStt vDtaScrstt = localDataStore.GetDataStore<DtaScrStt>();
            switch (aEventName)
            {
                case "ChangeDateAndTime_OnClicked":
                    #region 日付変更ボタン押下時
                    vDtaScrstt.TransitionParent = "DSAJS203";
                    // JoshahenkoKbn "1" marks a date/time change and "2" a seat change;
                    // SetDtcIfdataOpeLogFavoriteRegisterProcess copies it into Param02, so it has
                    // to be set before logging.
                    vDtaScrstt.JoshahenkoKbn = "1";
                    // Cleared for date/time and seat changes; the train change sets it to "1".
                    vDtaScrstt.HikitsugiHgkSiteiUmu = null;
                    #endregion
                    break;
                case "ChangeSeatPosition_OnClicked":
                    #region   座席変更ボタン押下時
                    vDtaScrstt.TransitionParent = "DSAJS203";
                    vDtaScrstt.JoshahenkoKbn = "2";

                    // This break leaves the switch, so RosenNo and RoundTripKbn are not
                    // recalculated and the HikitsugiHgkSiteiUmu reset further down is skipped; the
                    // store is still written at the end.
                    if ("1".Equals(vDtaScrstt.ChangeAfterStartUseFlg))
                    {
                        // ChangeAfterStartUseFlg＝1のとき乗車変更特設ページへ遷移するため
                        // 不要項目をリセットせずに抜ける
                        break;
                    }



                    DtaNadtil vDtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
                    if (vDtaNadtil.Reservations != null)
                    {
                        // Holds the smallest RosenNo among sections whose facility is not the
                        // rapid-fare boundary; 0 means not yet set. Example: RosenNo 3, 1, 2 in
                        // order give 3, then 1, and stay at 1.
                        int iSokiwariRosenNo = 0;           // 早期割引品列番号
                        // Only ride-change and return-only modes choose a direction and RosenNo;
                        // other modes leave RoundTripKbn and RosenNo as they were.
                        if (vDtaScrstt.OperationMode == OPERATINO_MODE_RIDE_CHANGE)
                        {
                            if (vDtaNadtil.Reservations.Where(res => res.OfukuKbn == NADTIL_ROUND_TRIP_RETURN).Count() <= 0)
                            {

                                // With no return-side reservation the out-bound side is the
                                // target, and "1" is stored as the round-trip category.
                                vDtaScrstt.RoundTripKbn = NADTIL_ROUND_TRIP_OUT_BOUND;

                                foreach (var data in vDtaNadtil.Reservations.Where(res => res.OfukuKbn == NADTIL_ROUND_TRIP_OUT_BOUND))
                                {
                                    if (data.Sections != null)
                                    {
                                        foreach (var sectionsData in data.Sections)
                                        {
                                            //快速料金境界線は計算対象外
                                            if(sectionsData.Facility != null && sectionsData.Facility.SetsubiSbt != EnumProccessor.EnumToString(eFacilityType.KAISOKU_RYO_KYOKUSEN))
                                            {
                                                if (iSokiwariRosenNo == 0)
                                                {
                                                    iSokiwariRosenNo = sectionsData.RosenNo;
                                                }
                                                else
                                                {
                                                    if (sectionsData.RosenNo < iSokiwariRosenNo)
                                                    {
                                                        iSokiwariRosenNo = sectionsData.RosenNo;
                                                    }
                                                }
                                            }
                                           
                                        }
                                    }
                                }
                                // RosenNo becomes 0 when no out-bound section qualifies, because
                                // nothing replaced the initial value.
                                vDtaScrstt.RosenNo = iSokiwariRosenNo;
                            }
                            else
                            {
                                // When a return side exists, the out-bound side is preferred as
                                // soon as at least one of its sections qualifies; flg records
                                // that.
                                var dataList =
                                    vDtaNadtil.Reservations.Where(res => res.OfukuKbn == NADTIL_ROUND_TRIP_OUT_BOUND);
                                bool flg = false;

                                foreach (var data in dataList)
                                {
                                    if(data.Sections!= null)
                                    {
                                        foreach (var sectionsData in data.Sections)
                                        {
                                            //快速料金境界線は計算対象外
                                            if (sectionsData.Facility != null && sectionsData.Facility.SetsubiSbt != EnumProccessor.EnumToString(eFacilityType.KAISOKU_RYO_KYOKUSEN))
                                            {
                                                
                                                flg = true;

                                                if (iSokiwariRosenNo == 0)
                                                {
                                                    iSokiwariRosenNo = sectionsData.RosenNo;
                                                }
                                                else
                                                {
                                                    if (sectionsData.RosenNo < iSokiwariRosenNo)
                                                    {
                                                        iSokiwariRosenNo = sectionsData.RosenNo;
                                                    }
                                                }
                                            }
                                           
                                        }
                                    }
                                    
                                }

                                // Out-bound wins with its minimum; otherwise the return side is
                                // taken and its minimum is calculated from the same starting value
                                // of 0.
                                if (flg)
                                {
                                    vDtaScrstt.RoundTripKbn = ROUND_TRIP_OUT_BOUND;
                                    vDtaScrstt.RosenNo = iSokiwariRosenNo;
                                }
                                else
                                {
                                    vDtaScrstt.RoundTripKbn = ROUND_TRIP_RETURN;

                                    foreach (var data in vDtaNadtil.Reservations.Where(res => res.OfukuKbn == NADTIL_ROUND_TRIP_RETURN))
                                    {
                                        if(data.Sections != null)
                                        {
                                            foreach (var sectionsData in data.Sections)
                                            {
                                                //快速料金境界線は計算対象外
                                                if (sectionsData.Facility != null && sectionsData.Facility.SetsubiSbt != EnumProccessor.EnumToString(eFacilityType.KAISOKU_RYO_KYOKUSEN))
                                                {
                                                    if (iSokiwariRosenNo == 0)
                                                    {
                                                        iSokiwariRosenNo = sectionsData.RosenNo;
                                                    }
                                                    else
                                                    {
                                                        if (sectionsData.RosenNo < iSokiwariRosenNo)
                                                        {
                                                            iSokiwariRosenNo = sectionsData.RosenNo;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    vDtaScrstt.RosenNo = iSokiwariRosenNo;
                                }
                            }
                        }
                        else if(vDtaScrstt.OperationMode == OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY)
                        {
                            //運行モード乗車変更時の選択変更対象
                            vDtaScrstt.RoundTripKbn = ROUND_TRIP_RETURN;

                            // Return-only mode always targets the return side and uses the same
                            // minimum-RosenNo rule.
                            foreach (var data in vDtaNadtil.Reservations.Where(res => res.OfukuKbn == NADTIL_ROUND_TRIP_RETURN))
                            {
                                if (data.Sections != null)
                                {
                                    foreach (var sectionsData in data.Sections)
                                    {
                                        //快速料金境界線は計算対象外
                                        if (sectionsData.Facility != null && sectionsData.Facility.SetsubiSbt != EnumProccessor.EnumToString(eFacilityType.KAISOKU_RYO_KYOKUSEN))
                                        {
                                            if (iSokiwariRosenNo == 0)
                                            {
                                                iSokiwariRosenNo = sectionsData.RosenNo;
                                            }
                                            else
                                            {
                                                if (sectionsData.RosenNo < iSokiwariRosenNo)
                                                {
                                                    iSokiwariRosenNo = sectionsData.RosenNo;
                                                }
                                            }
                                        }

                                    }
                                }
                            }
                            vDtaScrstt.RosenNo = iSokiwariRosenNo;
                        }

                    }

                    // Reached only when ChangeAfterStartUseFlg is not "1", whatever the operation
                    // mode.
                    vDtaScrstt.HikitsugiHgkSiteiUmu = null;
                    #endregion //End Of 座席変更ボタン押下時
                    break;
                    // Back navigation resets the operation mode to "0" (the same value as
                    // OPERATINO_MODE_TOP) and clears the business and reservation categories, so
                    // the next screen does not inherit the change flow.
                    case "BackButtonChange":

                    #region　画面遷移時
                    vDtaScrstt.TransitionParent = "DSAJS203";
                    vDtaScrstt.OperationMode = "0";
                    vDtaScrstt.BusinessKbn = string.Empty;
                    vDtaScrstt.ReservationKbn = string.Empty;
                    #endregion

                    break;
                case "ChangeTrain_OnClicked":
                    #region   列車変更ボタン押下時
                    vDtaScrstt.TransitionParent = "DSAJS203";
                    vDtaScrstt.JoshahenkoKbn = "1";
                    vDtaScrstt.HikitsugiHgkSiteiUmu = "1";
                    // Clearing the flag means that after this call DtaScrStt no longer reports the
                    // post-start state, even if YusosyogaiModeCheck set it earlier.
                    vDtaScrstt.ChangeAfterStartUseFlg = null;
                    #endregion //End Of 列車変更ボタン押下時
                    break;
            }
            // Every path through the switch, including the early break in the seat case, ends with
            // this write.
            localDataStore.SetDataStore<DtaScrStt>(vDtaScrstt);
        }

        /// <summary>
        /// AI009呼び出しのフラグを立てる処理
        /// </summary>
        private void SetDtaScrsttChangeAfterStartUseFlgCheck()
        {
            // Only writes the flag; UpdateView reads it from the store right after
            // YusosyogaiModeCheck returns.
            DtaScrStt vDtaScrstt = localDataStore.GetDataStore<DtaScrStt>();
            vDtaScrstt.ChangeAfterStartUseFlg = "1";
            localDataStore.SetDataStore<DtaScrStt>(vDtaScrstt);
        }

        /// <summary>
        /// 画面説明文の制御
        /// </summary>
        public void SetChangesSelectGuide(SelectChangeContentPageEntity entData)
        {
            //TEMPファイル「共通文言-案内文」から読み込み
            //変更内容選択案内画面上部文言： {002}
            entData.strChangesSelectGuide = ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Constant.str_Guidance_DSAJS203_1;
        }
        #endregion  //End Of Public メソッド

        #region    Private メソッド
        /// <summary>
        /// AI007の暗号回目が必要なパラメータの設定
        /// </summary>
        private void SetDtaEncrypt()
        {
            //DtaEncryptのデータ取得
            DtaEncrypt dtaEncrypt = localDataStore.GetDataStore<DtaEncrypt>();
            
            //DtaNadtilのデータ取得
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            //暗号化対象IDを設定
            dtaEncrypt.RequestUrlId = "DSAJS203-IF-GuideWeb";
            //暗号化対象項目設定用Listの生成
            var wkTarget = new List<EncryptTarget>();

            //暗号対象Key取得
            var dtcMdparam = localDataStore.GetDataStore<DtcMdparam>();
            // Keys come from the URL setting named "DSAJS203-IF-GuideWeb". Example:
            // "?a={}&b={}&c={}" becomes "a={}b={}c={}" and splits into "a", "b", "c" and an empty
            // last item, so keys are positional.
            var dtl = dtcMdparam.UrlSettings.Where(x => x.Name == "DSAJS203-IF-GuideWeb").FirstOrDefault();
            var keys = new List<string>();
            // Indexes 0 to 5 are used as PNR, the two ticket numbers, then year, month and day, so
            // the parameters in the setting must follow that order.
            keys.AddRange(dtl.Paramter.Replace("?", "").Replace("&", "").Split(new string[] { "={}" }, StringSplitOptions.None)); 

            //PNR番号
            if (!String.IsNullOrEmpty(dtaNadtil.PnrRef))
            {
                // Only the first non-empty identifier among PnrRef, JiukeNo and YaukeNo is added,
                // so at most one of keys[0] to keys[2] appears.
                wkTarget.Add(new EncryptTarget { Key = keys[0], Value = dtaNadtil.PnrRef });
            }
            //停車駅JR券番号
            else if (!String.IsNullOrEmpty(dtaNadtil.JiukeNo))
            {
                wkTarget.Add(new EncryptTarget { Key = keys[1], Value = dtaNadtil.JiukeNo });
            }
            //夜行券番号
            else if (!String.IsNullOrEmpty(dtaNadtil.YaukeNo))
            {
                wkTarget.Add(new EncryptTarget { Key = keys[2], Value = dtaNadtil.YaukeNo });
            }

            //発日
            var hatuDayKitei = string.Empty;
            // The date comes from the chosen reservation's DateTimeOfUse: characters 0–3, 4–5 and
            // 6–7. Example: "12345678" gives "1234", "56" and "78"; a shorter or empty value gives
            // empty strings, but all three keys are still added.
            if(dtaNadtil!=null)
            {
                //先行予約の場合又は、不可のかつ基準番号がnullでない場合

                if ((dtaNadtil.YoyakujtKbn == YOYAKUJTKBN_ADVANCE_RESERVATION)
               || (dtaNadtil.YoyakujtKbn == YOYAKUJTKBN_SORRY)
               && !String.IsNullOrEmpty(dtaNadtil.JiukeNo)) 
                {
                    // In this branch the date is taken from the reservation with KiboNo 1 and
                    // OfukuKbn "1"; when there is none, the value is null and the date fields stay
                    // empty.
                    hatuDayKitei = dtaNadtil.Reservations.Where(res => res.KiboNo == 1 && res.OfukuKbn == "1").FirstOrDefault()?.DateTimeOfUse;

                }
                //先行予約完了の場合
                else if(dtaNadtil.YoyakujtKbn == YOYAKUJTKBN_ADVANCE_RESERVATION_DONE)
                {
                    // For a completed advance reservation the matching KiboNo is the one stored in
                    // the reservation data itself.
                    hatuDayKitei = dtaNadtil.Reservations.Where(res => res.KiboNo == dtaNadtil.KiboNo && res.OfukuKbn == "1").FirstOrDefault()?.DateTimeOfUse;
                }
                else
                {
                    //基準番号0を指定
                    hatuDayKitei = dtaNadtil.Reservations.Where(res => res.KiboNo == 0 && res.OfukuKbn == "1").FirstOrDefault()?.DateTimeOfUse;
                }

                //年
                wkTarget.Add(new EncryptTarget { Key = keys[3], Value = (!string.IsNullOrEmpty(hatuDayKitei) && hatuDayKitei.Length >= 4) ? hatuDayKitei.Substring(0,4) : string.Empty });
                //月
                wkTarget.Add(new EncryptTarget { Key = keys[4], Value = (!string.IsNullOrEmpty(hatuDayKitei) && hatuDayKitei.Length >= 6) ? hatuDayKitei.Substring(4,2) : string.Empty });
                //日
                wkTarget.Add(new EncryptTarget { Key = keys[5], Value = (!string.IsNullOrEmpty(hatuDayKitei) && hatuDayKitei.Length >= 8) ? hatuDayKitei.Substring(6,2) : string.Empty });
            }
          

            //暗号化対象項目を設定
            dtaEncrypt.EncryptTargets = wkTarget.ToArray();
            // Written before ModelInstance.StartExternalBrowser is called, so the targets are in
            // the store when the model runs.
            this.localDataStore.SetDataStore<DtaEncrypt>(dtaEncrypt);
        }

        /// <summary>
        /// 操作ログ、お気に入り登録の更新
        /// </summary>
        /// <param name="aEventName">イベント名</param>
        /// <param name="transitionParent">遷移元画面ID</param>
        public void SetDtcIfdataOpeLogFavoriteRegisterProcess(string aEventName, string transitionParent)
        {
            // A new DtcIfdata replaces whatever was stored before and holds only the operation log
            // built here.
            DtcIfdata vDtaIfdata = new DtcIfdata();
            DtaScrStt vDtaScrstt = localDataStore.GetDataStore<DtaScrStt>();
            //操作ログ情報
            OperationLog OperationLog = new OperationLog();
            // Local time with milliseconds.
            OperationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
            OperationLog.ScreenName = "DSAJS203";
            OperationLog.PrevScreenName = transitionParent;

            // NextScreenName follows the navigation in the handlers for date/time and train; for
            // date/time and seat, a flag of "1" records DSAJS264 instead.
            switch (aEventName)
            {
                case "ChangeDateAndTime_OnClicked":
                    if ("1".Equals(vDtaScrstt.ChangeAfterStartUseFlg))
                    {
                        OperationLog.NextScreenName = "DSAJS264";
                    }
                    else
                    {
                        OperationLog.NextScreenName = "DSAJS102";
                    }
                    break;
                case "ChangeSeatPosition_OnClicked":
                    if ("1".Equals(vDtaScrstt.ChangeAfterStartUseFlg))
                    {
                        OperationLog.NextScreenName = "DSAJS264";
                    }
                    else
                    {
                        OperationLog.NextScreenName = "DSAJS105";
                    }
                    break;
                case "ChangeTrain_OnClicked":
                    OperationLog.NextScreenName = "DSAJS102";
                    break;
            }

            // OperationName and Param01 are chosen by the same event and flag rules as the labels,
            // so the log records the wording the user saw.
            switch (aEventName)
            {
                case "ChangeDateAndTime_OnClicked":
                    if ("1".Equals(vDtaScrstt.ChangeAfterStartUseFlg))
                    {
                        OperationLog.OperationName = OPELOG_STR_TRAIN_NUMBER_BUTTON;
                    }
                    else
                    {
                        OperationLog.OperationName = OPELOG_STR_DATE_TIME_BUTTON;
                    }
                    break;
                case "ChangeSeatPosition_OnClicked":
                    OperationLog.OperationName = OPELOG_STR_SEAT_BUTTON;
                    break;
                case "ChangeTrain_OnClicked":
                    OperationLog.OperationName = OPELOG_STR_TRAIN_BUTTON;
                    break;
            }

            switch (aEventName)
            {
                case "ChangeDateAndTime_OnClicked":
                    if ("1".Equals(vDtaScrstt.ChangeAfterStartUseFlg))
                    {
                        OperationLog.Param01 = OPELOG_STR_TRAIN_NUMBER;
                    }
                    else
                    {
                        OperationLog.Param01 = OPELOG_STR_DATE_TIME;
                    }
                    break;
                case "ChangeSeatPosition_OnClicked":
                    OperationLog.Param01 = OPELOG_STR_SEAT;
                    break;
                case "ChangeTrain_OnClicked":
                    OperationLog.Param01 = OPELOG_STR_TRAIN;
                    break;
            }
            // Read after SetDtaScrstt has set JoshahenkoKbn for this event, which is why the
            // handlers call SetDtaScrstt first.
            OperationLog.Param02 = vDtaScrstt.JoshahenkoKbn;

            vDtaIfdata.OperationLog = OperationLog;

            // An event name other than the three handled ones still stores a log with only the
            // start time, screen names and Param02.
            localDataStore.SetDataStore<DtcIfdata>(vDtaIfdata);
        }
        #endregion  //End Of Private メソッド

        #region    ボタンイベントハンドラー

        /// <summary>
        /// 申込内容詳細画面確認ボタンを押下時する処理です。
        /// </summary>
        private async Task BackToTicketDetails_OnCliecked()
        {
            // DtaScrsttの更新
            localDataStore.BackupDataStore();
            // Backing up before BackButtonChange lets a later rollback undo the reset of the
            // operation mode and categories.
            BackButtonChange();

            #region QR券面情報チェック

            // The destination depends on whether the reservations include a QR ticket.
            bool isTicketSurfaceInformationExist = SubFunction.IsExistQRTicket(localDataStore.GetDataStore<DtaNadtil>().Reservations);

            #endregion

            if (isTicketSurfaceInformationExist)
            {
                // 申込内容詳細（QR）画面に遷移
                await navigationService.NavigateChangeModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS262.QRTicketDetailsPageViewModel>();
            }
            else
            {
                // 申込内容詳細（発行前）画面に遷移
                await navigationService.NavigateChangeModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS202.UnusedTicketDetailsPageViewModel>();
            }

           
        }

        /// <summary>
        /// 日付を変更ボタンを押下時する処理です。
        /// </summary>
        private async Task ChangeDateAndTime_OnClicked()
        {
            //DtaScrsttの更新
            //共通ヘッダーの処理で続ける
            localDataStore.BackupDataStore();

            //共通処理後で
            //DTA_NADTILTの検索結果情報を検索します。
            if (LocalDBConsistency())
            {


                // Shows a blocking dialog and sets _BusinessErrDisplay when the reservation is
                // marked with YusoZaichikeHenko "1".
                await ZaichikeJyohenKahiAsync();

                if (_BusinessErrDisplay)
                {
                    return;
                }
                


                //変更可能回数をチェック
                if (CheckNumberOfChange())
                {
                    // The previous screen ID is read before SetDtaScrstt overwrites
                    // TransitionParent with DSAJS203, so the log records where the user actually
                    // came from.
                    var tmpTransitionParent = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;

                    //DtaScrsttの情報を更新
                    SetDtaScrstt("ChangeDateAndTime_OnClicked");

                    //操作ログ、お気に入り登録の情報を作成
                    SetDtcIfdataOpeLogFavoriteRegisterProcess("ChangeDateAndTime_OnClicked", tmpTransitionParent);

                    // The date/time case of SetDtaScrstt does not touch the flag, so this reads
                    // the value that UpdateView's check left in the store.
                    if ("1".Equals(localDataStore.GetDataStore<DtaScrStt>().ChangeAfterStartUseFlg))
                    {
                        // ChangeAfterStartUseFlg＝1のとき乗車変更特設ページへ遷移
                        await navigationService.NavigateModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS264.QrTrainChangePageViewModel>();
                    }
                    else
                    {
                        //日時・列車号変更画面に遷移
                        await navigationService.NavigateModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS102.DateTimeChangePageViewModel>();
                    }

                }
                else
                {
                    // A false CheckNumberOfChange has already shown its alert, so the handler only
                    // finishes without navigating.
                    await Task.Delay(1);
                }
            }
            else
            {
                await Task.Delay(1);
            }
        }

        /// <summary>
        /// 座席を変更ボタンを押下時する処理です。
        /// </summary>
        private async Task ChangeSeatPosition_OnClicked()
        {
            //DtaScrsttの更新
            //共通ヘッダーの処理で続ける
            localDataStore.BackupDataStore();
            //共通処理後で
            //DTA_NADTILTの検索結果情報を検索します。
            if (LocalDBConsistency())
            {
                // The seat path uses the same line-section check as date/time, plus the
                // early-booking check below, and skips CheckNumberOfChange.
                await ZaichikeJyohenKahiAsync();
                if (_BusinessErrDisplay)
                {
                    return;
                }

                     // Runs only after the first check passes, so the user sees at most one
                     // blocking dialog per press.
                     await SokiZasekihenkouKahiAsync();
                    if (_BusinessErrDisplay)
                    {
                        return;
                    }
                

                // Captured before SetDtaScrstt replaces TransitionParent, for the same reason as
                // in the date/time handler.
                var tmpTransitionParent = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;

                //DtaScrsttの情報を更新
                SetDtaScrstt("ChangeSeatPosition_OnClicked");

                //操作ログ、お気に入り登録の情報を作成
                SetDtcIfdataOpeLogFavoriteRegisterProcess("ChangeSeatPosition_OnClicked", tmpTransitionParent);

                // The seat case of SetDtaScrstt leaves the flag untouched, so a flag of "1" sends
                // the user to the special change page instead of the seat map.
                if ("1".Equals(localDataStore.GetDataStore<DtaScrStt>().ChangeAfterStartUseFlg))
                {
                    // ChangeAfterStartUseFlg＝1のとき乗車変更特設ページへ遷移
                    await navigationService.NavigateModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS264.QrTrainChangePageViewModel>();
                }
                else
                {
                    // 座席選択（変更）画面に遷移
                    await navigationService.NavigateChangeModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS108.SeatMapPageViewModel>();
                }
            }
            else
            {
                await Task.Delay(1);
            }
        }

        /// <summary>
        /// 列車を変更ボタンを押下時する処理です。
        /// </summary>
        private async Task ChangeTrain_OnClicked()
        {
            //DtaScrsttの更新
            //共通ヘッダーの処理で続ける
            localDataStore.BackupDataStore();

            // The train change has no eligibility checks beyond store consistency, and since
            // SetDtaScrstt clears the flag it always goes to DSAJS102.
            if (LocalDBConsistency())
            {
                var tmpTransitionParent = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;

                //DtaScrsttの情報を更新
                SetDtaScrstt("ChangeTrain_OnClicked");

                //操作ログ、お気に入り登録の情報を作成
                SetDtcIfdataOpeLogFavoriteRegisterProcess("ChangeTrain_OnClicked", tmpTransitionParent);

                //列車選択（変更）画面に遷移
                await navigationService.NavigateModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS102.DateTimeChangePageViewModel>();
            }
            else
            {
                await Task.Delay(1);
            }
        }

        /// <summary>
        /// 「他社連携の変更手続きへすすむ」ボタン押下時
        /// </summary>
        private async Task ToWEBSite_OnClicked()
        {
            // Returns without action when IsExecuteCommand refuses this command name with the
            // given interval.
            if (!IsExecuteCommand("ToWEBSite_OnClicked", 3d))
            {
                //処理しない
                return;
            }

            // Starts the encrypted hand-off; the browser opens later through the
            // CallBackBusinessAPI007 and ToWEBSite_Execute self-events.
            StartExternalBrowserItemTransfer();

            //エラー処理のため、待つ必要
            await Task.Delay(1);
        }

        /// <summary>
        /// 在来線区間変更可否判定
        /// </summary>
        private async Task ZaichikeJyohenKahiAsync()
        {
            // Blocks only when YusoZaichikeHenko is exactly "1"; the dialog returns
            // DEF_BACK_PAGE_DSAJS202 so the back path runs through DialogResult.
            if (localDataStore.GetDataStore<DtaNadtil>().YusoZaichikeHenko == "1")
            {
                string aMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020113");

                await AfteConfirmationReturnToHOMEDialogDisplay(aMsg, string.Empty,"申込内容詳細画面に戻る",DEF_BACK_PAGE_DSAJS202);
                // Set after the dialog display is awaited; the calling handler reads it next and
                // stops.
                _BusinessErrDisplay = true;
            }
        }

        /// <summary>
        /// 早期座席指定変更可否判定
        /// </summary>
        private async Task SokiZasekihenkouKahiAsync()
        {
            var systemTimeStr = localDataStore.GetDataStore<DtaSVDate>().SvDate;
            var ticketInformation = localDataStore.GetDataStore<DtaNadtil>();

            // The check uses the DateTimeOfUse of Reservations[0] against the server date; true
            // means the seat change may go on with no dialog.
            var isWithinJudgementPeriod = ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub.SubFunction.CheckNormalReserveStart(localDataStore, systemTimeStr, ticketInformation.Reservations[0].DateTimeOfUse);
            
            //通常発売開始以前かを判定
            if (isWithinJudgementPeriod)
            {
                return;
            }

            // Otherwise message 020114 is shown with the same back-to-details button value as the
            // line-section check.
            var aMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020114");
            await AfteConfirmationReturnToHOMEDialogDisplay(aMsg, string.Empty, "申込内容詳細画面に戻る", DEF_BACK_PAGE_DSAJS202);
            _BusinessErrDisplay = true;
        }

        /// <summary>
        /// 他社連携のメソッド
        /// </summary>
        /// <returns></returns>
        private async Task ToWEBSite_Execute()
        {
            // 遷移先URL取得
            var responseUrl = localDataStore.GetDataStore<DtaEncrypt>().ResponseUrl;

            // The URL is whatever the external-browser step stored in DtaEncrypt.ResponseUrl.
            await navigationService.ExecuteLaunchExternalBrowserAsync(responseUrl);
        }

        /// <summary>
        /// AI007呼び出し後のコールバック
        /// </summary>
        /// <returns></returns>
        private async Task CallBackBusinessAPI007()
        {
            //他社ブラウザ連携
            ViewModelSelfEvent(EXECUTE_TO_WEB_SITE);

            // The self-event is raised and not awaited; the delay only gives the method an awaited
            // step.
            await Task.Delay(1);
        }
        #endregion  //ボタンイベントハンドラー

        #region    破棄
        public override void Dispose()
        {
            // The model is disposed and released first, then the entity's properties are cleared,
            // and the base is disposed last.
            ModelInstance?.Dispose();
            ModelInstance = null;

            // ClearProperty runs on the backing field directly, so no change notification is
            // raised during disposal.
            ClearProperty(_entScreenData);
            _entScreenData = null;

            base.Dispose();
        }
        #endregion  //End Of 破棄

    }
}
