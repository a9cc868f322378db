/*
 * Drives a car-selection screen that sits between seat searching and the seat map: it asks its
 * model for the business date and then for all-car vacancy data, turns the stored seat map into
 * one row per car with a label, car image, vacancy icon and facility icons, and lets the user
 * filter those rows by seat type before choosing a car. Startup is a chain of self-raised events
 * in which each model call's callback raises the next registered step, ending with the screen data
 * being rebuilt and redrawn. Car taps, back taps and error dialogs all read and write the shared
 * localDataStore before navigating to the seat map screen, the route search result screen or the
 * search tab. A car or back tap backs the store up first, so a dialog answer of 0 can roll it
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Maui.Graphics;
using Mopups.Pages;
using Mopups.Services;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.Message;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.Runtime.CompilerServices;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS105;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS109
{
    /// <summary>
    /// Screen "DSAJS109"; the event tables, localDataStore, navigationService and dialog helpers
    /// used throughout come from BusinessViewModel.
    /// </summary>
    public class SelectCarPageViewModel : BusinessViewModel
    {
        #region event parameter function table constant string
        //EventProcessing
        private const string EVENT_PARAM_FIRST_CALL_BUSINESS_DATE = "EventCallBusinessDateProcessing";
        /// <summary>
        /// Keys of the communication steps registered in the constructor and raised through
        /// ViewModelSelfEvent; the same string both registers and raises each step, so the two uses
        /// must stay identical.
        /// </summary>
        private const string EVENT_PARAM_CALL_BACK_BUSINESS_DATE = "CallBackBusinessDateProcessing";
        private const string EVENT_PARAM_CALL_BACK_SEAT_FORMAT = "CallBackAllVehicleVacantSeatProcessing";

        //TouchEventProcessing
        public const string EVENT_PARAMETER_BTN_BACK = "BtnBack";
        /// <summary>
        /// Keys under which the constructor registers each button handler through
        /// AddCommandFunctionTableBtn.
        /// </summary>
        public const string EVENT_PARAMETER_BTN_DESCRIPTION = "BtnDescription";
        public const string EVENT_PARAMETER_BTN_NORMAL_SEAT = "BtnNormalSeat";
        public const string EVENT_PARAMETER_BTN_FIRST_FLOOR = "BtnFirstFloor";
        public const string EVENT_PARAMETER_BTN_SECOND_FLOOR = "BtnSecondFloor";
        public const string EVENT_PARAMETER_BTN_FLAT_SEAT = "BtnFlatSeat";
        public const string EVENT_PARAMETER_BTN_ROOM_A = "BtnRoomA";
        public const string EVENT_PARAMETER_BTN_ROOM_B = "BtnRoomB";
        #endregion

        // <summary>
        // 回答コード(渡した(示した)条件のどれかに該当する空席情報を照会できなかっ)
        // </summary>
        /// <remarks>999-901-D-AZ-001※テーブル未定義のため、コンポーネント設計仕様書.DSA-CD-CMP-5237099_JS105_空席情報取得画面_コンポーネント設計書_3.00.01_20221115_参照。</remarks>
        public const string ANS_CODE_0001 = "1001";
        /// <summary>
        /// Together with ANS_CODE_0001 and Ans "4", these two values identify the server reply that
        /// BusinessErrorHandlingProcess answers with its own no-vacancy dialog and a chosen back
        /// target.
        /// </summary>
        public const string CUPID_HALF_KANA_SE = "ｾ";
        public const string MOID_R = "R";

        /// <summary>
        /// Back-button labels for error dialogs; each is paired with the CODE_BACK_TO_BACK_* value
        /// of the same screen, which DialogResult turns into a navigation.
        /// </summary>
        public const string POPUP_BUTTON_STR_BACK_DSAJS102 = "検索条件入力画面に戻る";//108の戻る押下膜ダイアログ「102に戻るボタン」名称
        public const string POPUP_BUTTON_STR_BACK_DSAJS105 = "検索結果画面に戻る";//108の戻る押下膜ダイアログ「105に戻るボタン」名称
        public const string POPUP_BUTTON_STR_BACK_DSAJS108 = "座席選択画面に戻る";//108の戻る押下膜ダイアログ「108に戻るダイアログボタン」名称

        /// <summary>
        /// Dialog result codes handled in DialogResult: 102 moves to the search tab, 105 resets
        /// stores and opens the route search result screen, 108 opens the seat map screen.
        /// </summary>
        public const int CODE_BACK_TO_BACK_DSAJS102 = 102;
        public const int CODE_BACK_TO_BACK_DSAJS105 = 105;
        public const int CODE_BACK_TO_BACK_DSAJS108 = 108;

        /// <summary>
        /// Operation name and first parameter written into the operation log by SetDtcIfdata when a
        /// car is chosen.
        /// </summary>
        public const string OPE_LOG_CAR_SELECTION_BUTTON = "号車選択ボタン押下";
        public const string SELECT_CAR_TEXT = "号車選択";
        /// <summary>
        /// Car label formats chosen by Zohyoji: "0" uses the plain form and "1" the 増 form, so car
        /// 7 with Zohyoji "1" reads "増7号車".
        /// </summary>
        public const string CAR_NUMBER_TEXT0 = "{0}号車";
        public const string CAR_NUMBER_TEXT1 = "増{0}号車";
        /// <summary>
        /// GoshaSkbt values naming a seat type; an empty GoshaSkbt means the normal seat, and
        /// UpdateViewForBtnCarIdentification filters each car's seat-map entries by one of these
        /// codes or by emptiness.
        /// </summary>
        public const string CAR_IDENTIFICATION_1F = "01";
        public const string CAR_IDENTIFICATION_2F = "02";
        public const string CAR_IDENTIFICATION_FLOOR = "03";
        public const string CAR_IDENTIFICATION_ROOM_A = "10";
        public const string CAR_IDENTIFICATION_ROOM_B = "11";

        /// <summary>
        /// Application resource keys; an unselected seat-type button has a green background and
        /// white text, and the selected one has the two swapped.
        /// </summary>
        public const string COLOR_WHITE = "colorWhite";
        public const string COLOR_CUSTOM_GREEN = "colorCustomGreen";

        //BtnNormalSeat
        public const string KEY_RESOURCE_NORMAL_SEAT = "BtnNormalSeat";
        //BtnFirstFloor
        public const string KEY_RESOURCE_FIRST_FLOOR = "BtnFirstFloor";
        //BtnSecondFloor
        public const string KEY_RESOURCE_SECOND_FLOOR = "BtnSecondFloor";
        //BtnFlatSeat
        public const string KEY_RESOURCE_FLAT_SEAT = "BtnFlatSeat";
        //BtnRoomA
        public const string KEY_RESOURCE_ROOM_A = "BtnRoomA";
        //BtnRoomB
        public const string KEY_RESOURCE_ROOM_B = "BtnRoomB";

        /// <summary>
        /// Zohyoji values selecting the car label format; any other value leaves CarNumText unset.
        /// </summary>
        public const string ZOHYOJI_0 = "0";

        public const string ZOHYOJI_1= "1";

        /// <summary>
        /// SetsubiSbt values: "1", "3" and "7" choose the car image, while "9" keeps a car disabled
        /// and hidden under every seat-type filter.
        /// </summary>
        public const string FACILITY_1 = "1"; // 売店・車内販売あり

        public const string FACILITY_3 = "3"; // 身障対応トイレあり

        public const string FACILITY_6 = "6"; // 公衆携帯電話設置

        public const string FACILITY_7 = "7"; // 喫茶設備設置

        public const string FACILITY_9 = "9"; // いす類のみ一階建普通車

        /// <summary>
        /// GcSkbt values, read only when SetsubiSbt is "7"; types 1 and 2 share the granclass
        /// image, type 3 has its own, and any other type leaves the image unchanged.
        /// </summary>
        public const string GC_TYPE_1 = "1"; // グランクラス種別

        public const string GC_TYPE_2 = "2"; // グランクラス種別

        public const string GC_TYPE_3 = "3"; // グランクラス種別

        public const string GC_TYPE_4 = "4"; // グランクラス種別

        /// <summary>
        /// RoundTripKbn values read by SetDataStoreDSAJS105: 1 and 2 rebuild the search condition
        /// from the outbound condition, 3 from the return condition.
        /// </summary>
        public const string ROUND_TRIP_KBN_1 = "1"; 

        public const string ROUND_TRIP_KBN_2 = "2"; 

        public const string ROUND_TRIP_KBN_3 = "3"; 

        /// <summary>
        /// VacantSeatStat values: 1 and 2 make a car visible and selectable, 3 makes it visible but
        /// not selectable, and 4 or anything else leaves it hidden with no icon.
        /// </summary>
        public const string SEATS_VCT_TYPE_1 = "1";

        public const string SEATS_VCT_TYPE_2 = "2";

        public const string SEATS_VCT_TYPE_3 = "3";

        public const string SEATS_VCT_TYPE_4 = "4";

        /// <summary>
        /// OperationMode values; modes 3, 5 and 8 steer the back target in
        /// BusinessErrorHandlingProcess, and "3" also appears as a literal in
        /// CallBackAllVehicleVacantSeatProcessing.
        /// </summary>
        public const string OPERATION_MODE_0 = "0"; // 無条件問合せ
        public const string OPERATION_MODE_1 = "1";
        public const string OPERATION_MODE_2= "2";
        public const string OPERATION_MODE_3 = "3";
        public const string OPERATION_MODE_4 = "4";
        public const string OPERATION_MODE_5 = "5";
        public const string OPERATION_MODE_6 = "6";
        public const string OPERATION_MODE_7 = "7";
        public const string OPERATION_MODE_8 = "8";


        public const string FACILITIES_00 = "00";

        public const string FACILITIES_01 = "01";

        public const string FACILITIES_02 = "02";

        public const string FACILITIES_03 = "03";

        public const string FACILITIES_04 = "04";

        public const string FACILITIES_05= "05";

        public const string FACILITIES_06 = "06";

        public const string FACILITIES_10 = "10";

        /// <summary>
        /// Sinkohoko values; SpecificationsProcessing reverses a seat map's car order when its
        /// Sinkohoko is "01", the same text as the right-direction constant.
        /// </summary>
        public const string JRT_SINKOHOKO_SHINKOHOKOLEFT = "10"; // 新幹線の行先方向_新幹線の行先方向は左

        public const string JRT_SINKOHOKO_SHINKOHOKORIGHT = "01"; // 新幹線の行先方向_新幹線の行先方向は右

        /// <summary>
        /// JoshahenkoKbn values read in BusinessErrorHandlingProcess to decide where the no-vacancy
        /// dialog sends the user back to.
        /// </summary>
        public const string JOSHAHENKOKBN_CHANGE_DATE = "1"; // 日付変更あり

        public const string JOSHAHENKOKBN_CHANGE_SEAT = "2"; // 座席変更あり

        /// <summary>
        /// Compared with DtaScrStt.SeetChangeKbn; a match makes the no-vacancy dialog return to the
        /// seat map screen whatever the operation mode.
        /// </summary>
        public const string SEAT_CHANGED = "1"; // 座席変更ありLocalDataから判定する数値（画面先頭剔除遷移時)

        #region フィールド・プロパティ

        /// <summary>
        /// Created in InitializeAsync and disposed and cleared in Dispose; the startup steps call
        /// through it directly, so they depend on InitializeAsync having run first.
        /// </summary>
        private SelectCarPageModel? ModelInstance;

        /// <summary>
        /// Bound to each car row; the tapped row's RouteTrainEntity is the command argument and
        /// reaches OnCarSelectionClicked unchanged.
        /// </summary>
        public ICommand CarSelectionCommand { get; private set; }

        /// <summary>
        /// Replaced as a whole by CallBackAllVehicleVacantSeatProcessing once the seat map arrives;
        /// the seat-type handlers afterwards change this same instance in place rather than
        /// assigning a new one.
        /// </summary>
        private SelectCarPageEntity _entScreenData = new SelectCarPageEntity();
        /// <summary>
        /// 画面上に表示するデータを保持するクラスへのアクセサです
        /// </summary>
        public SelectCarPageEntity EntScreenData
        {
            get { return this._entScreenData; }
            set
            {
                this._entScreenData = value;
                // Raising the notification after assignment lets bindings move to the newly built
                // entity.
                this.OnPropertyChanged(nameof(this.EntScreenData));
            }
        }

        #endregion

        #region コンストラクタ、初期化

        /// <summary>
        /// Sets the screen ID first because InitializeAsync hands it to the model, then registers
        /// every button handler, the car command and the three communication steps before any event
        /// can be raised.
        /// </summary>
        public SelectCarPageViewModel(INavigationService navigationService) : base(navigationService, true)
        {
            // 画面遷移先の詳細設計画面IDを指定する
            this.ViewModelScreenId = "DSAJS109";

            // タッチイベント「戻る」
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_BACK, ExecButtonFunction(OnBackClicked));

            // タッチイベント「ご利用可能号車・座席種別の見方」
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_DESCRIPTION, OnDescriptionClicked);

            // タッチイベント「BtnNormalSeat」
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_NORMAL_SEAT, OnNormalSeatClicked);

            // タッチイベント「BtnFirstFloor」
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_FIRST_FLOOR, OnFirstFloorClicked);

            // タッチイベント「BtnSecondFloor」
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_SECOND_FLOOR, OnSecondFloorClicked);

            // タッチイベント「BtnFlatSeat」
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_FLAT_SEAT, OnFlatSheetClicked);

            // タッチイベント「BtnRoomA」
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_ROOM_A, OnRoomAClicked);

            // タッチイベント「BtnRoomB」
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_ROOM_B, OnRoomBClicked);

            // Wrapped by ExecButtonFunction like the back handler; Command<T> fixes the argument
            // type to the car row entity.
            CarSelectionCommand = new Command<SelectCarPageEntity.RouteTrainEntity>(ExecButtonFunction<SelectCarPageEntity.RouteTrainEntity>(async (arg) =>
            {
                await this.OnCarSelectionClicked(arg);
            }));


            // 初回呼出時のビジネスロジック処理関数登録
            AddCommandFunctionTable(EVENT_PARAM_FIRST_CALL_BUSINESS_DATE, EventCallBusinessDateProcessing);

            // 初回呼出復帰時のビジネスロジック処理関数登録
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_BUSINESS_DATE, CallBackBusinessDateProcessing);

            // 座席マップ単号車空席情報取得呼出復帰時のビジネスロジック処理関数登録
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_SEAT_FORMAT, CallBackAllVehicleVacantSeatProcessing);
         
        }

        /// <summary>
        /// ダイアログ結果処理
        /// </summary>
        /// <param name="pos">ダイアログ戻り位置</param>
        public override void DialogResult(int pos)
        {
            // Back codes discard the backup taken on the last car or back tap before leaving,
            // whereas 0 restores the store from that backup and stays on this screen; every other
            // position goes to the base handling.
            switch (pos)
            {
                case CODE_BACK_TO_BACK_DSAJS102:
                    localDataStore.BackUpDataClear();
                    GoTo102();
                    break;
                case CODE_BACK_TO_BACK_DSAJS105:
                    localDataStore.BackUpDataClear();
                    // Runs before navigation so the route search result screen starts from the
                    // saved search condition with emptied result stores.
                    SetDataStoreDSAJS105();
                    GoTo105();
                    break;
                case CODE_BACK_TO_BACK_DSAJS108:
                    localDataStore.BackUpDataClear();
                    GoTo108();
                    break;
                case 0:
                    // DataStoreを復元
                    localDataStore.RollBackDataStore();
                    break;
                default:
                    base.DialogResult(pos);
                    break;
            }
        }

        /// <summary>
        /// 座席選択画面（DSAJS108）を表示する
        /// </summary>
        public void GoTo108()
        {
            // Replaces the current modal view with the seat map screen; the returned task is not
            // awaited, so callers carry on at once.
            navigationService.NavigateChangeModalViewAsync<SeatMapPageViewModel>();
        }

        public void GoTo105()
        {
            // Same modal replacement as GoTo108, but to the route search result screen.
            navigationService.NavigateChangeModalViewAsync<RouteSearchResultPageViewModel>();
        }

        public void GoTo102()
        {
            // Switches the main tab first and then pops the modal stack to its root, so the user
            // lands on the transportation search tab; neither call is awaited.
            navigationService.TabPageMove((int)MainTabPageDispType.TAB_TRANSPORTATION_FACILITY_SEARCH);
            navigationService.PopToRootModalAsync();
        }

        /// <summary>
        /// Parameterless wrapper used as the OK callback of the caution popup.
        /// </summary>
        public void GoTo108ForDialog()
        {
            GoTo108();
        }

        //Popup Alert Dialog
        public async Task ShowDisplayAlert(string msg)
        {
            // OK moves on to the seat map screen through GoTo108ForDialog; ShowSystemAlertDialog
            // is handed over as the popup's second callback.
            var popup = new PopUpAlertDlog("ご注意事項", msg, "OK", GoTo108ForDialog, ShowSystemAlertDialog);
            await MopupService.Instance.PushAsync(popup, true);
        }

        /// <summary>
        /// ViewModelの初期化処理
        /// </summary>
        /// <param name="navigationData">画面遷移時に渡されるデータ情報</param>
        public override Task InitializeAsync(object navigationData)
        {
            // The model needs this view model and the screen ID set in the constructor; it must
            // exist before InitialProcessingStartAsync starts the business-date request.
            ModelInstance = new SelectCarPageModel(this, this.ViewModelScreenId);
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// フレームワーク処理実行完了後に初期表示時の通信を開始する
        /// </summary>
        public override Task InitialProcessingStartAsync()
        {
            // 営業日取得、画面初期表示時の通信を開始する
            this.SelfCallBusinessDateProcessing();

            // 画面制御処理呼び出し
            return base.InitialProcessingStartAsync();
        }

        /// <summary>
        /// 「戻る」ハードキーの処理を定義する
        /// </summary>
        public override bool OnBackKeyPressed()
        {
            // 自画面が表示中（最前面）の場合に戻る処理を有効とする
            if (this.PageIsVisible)
            {
                // 画面戻る処理
                Application.Current.Dispatcher.Dispatch(async () =>
                {
                    // Back processing is queued on the UI dispatcher only while this page is
                    // frontmost.
                    await this.OnBackClicked();
                });
            }

            // The base result is returned whether or not back processing was queued.
            return base.OnBackKeyPressed();
        }

        /// <summary>
        /// 「戻る」ボタンをタップ押下された時の処理
        /// </summary>
        private async Task OnBackClicked()
        {
            // Backs the store up before OnBackProcessing changes it, so a later dialog answer of 0
            // can restore this state through RollBackDataStore.
            localDataStore.BackupDataStore();

            // 戻る処理
            await this.OnBackProcessing();
        }

        // タッチイベント「号車選択」
        private async Task OnCarSelectionClicked(SelectCarPageEntity.RouteTrainEntity data)
        {
            // The base check decides from the command name and the 0.5 argument whether this tap
            // may run; when it refuses, the tap is ignored.
            if (!base.IsExecuteCommand(nameof(OnCarSelectionClicked), 0.5))
            {
                return;
            }

            try
            {
                // Backed up before any write, so a dialog answer of 0 can roll back the car
                // selection.
                localDataStore.BackupDataStore();
                await this.OnCarSelectionProcessing(data);
            }
            catch (Exception ex)
            {
                // Any failure while writing the stores or navigating is logged and answered with
                // the system alert instead of propagating to the command.
                ConsoleLog.WriteLine("OnCarSelectionClicked : " + ex.ToString());
                this.ShowSystemAlertDialog();
            }
        }

        // タッチイベント「ご利用可能号車・座席種別の見方」
        private async Task OnDescriptionClicked()
        {
            // Shows the help image; the one-millisecond delay only gives the async method
            // something to await, as in the other handlers here.
            this.DoShowHelpPopUp("help_icon_description.png");
            await Task.Delay(1);
        }

        // タッチイベント「BtnNormalSeat」
        private async Task OnNormalSeatClicked()
        {
            // Each seat-type tap forwards to its matching Processing method, which recolours the
            // buttons and refilters the car rows.
            await this.OnNormalSeatProcessing();
        }

        // タッチイベント「BtnFirstFloor」
        private async Task OnFirstFloorClicked()
        {
            await this.OnFirstFloorProcessing();
        }

        // タッチイベント「BtnSecondFloor」
        private async Task OnSecondFloorClicked()
        {
            await this.OnSecondFloorProcessing();
        }

        // タッチイベント「BtnFlatSeat」
        private async Task OnFlatSheetClicked()
        {
            await this.OnFlatSheetProcessing();
        }

        // タッチイベント「BtnRoomA」
        private async Task OnRoomAClicked()
        {
            await this.OnRoomAProcessing();
        }

        // タッチイベント「BtnRoomB」
        private async Task OnRoomBClicked()
        {
            await this.OnRoomBProcessing();
        }

        /// <summary>
        /// Releases the model and the screen entity before the base class; afterwards EntScreenData
        /// is null, so nothing may read it once Dispose has run.
        /// </summary>
        public override void Dispose()
        {

            this.ModelInstance?.Dispose();
            this.ModelInstance = null;

            this.ClearProperty(_entScreenData);
            this._entScreenData = null!;

            base.Dispose();
        }
        #endregion

        #region ビジネスロジック処理

        /// <summary>
        /// Custom handling applies only to API keys "AI-006" and "AI-303"; every other key, and any
        /// error code under those keys without a case below, goes to the base handling.
        /// </summary>
        protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
        {
            string comment;
            string errorcode;
            string backButtonStr;
            int backButtonCode;
            DtaScrStt dtaScrStt = this.localDataStore.GetDataStore<DtaScrStt>();

            if (aApiKey == "AI-006" || aApiKey == "AI-303")
            {
                switch (aWebApiErrorCode)
                {
                    // Timeout and both high-load errors show the base dialogs with a
                    // back-to-seat-selection button and a home button.
                    case (int)ErrorCode.WEB_ERROR_TIMEOUT:
                        base.BusinessErrornDialog_TimeOut(POPUP_BUTTON_STR_BACK_DSAJS108, "ホーム画面に戻る", 0, 1);
                        break;
                    case (int)ErrorCode.WEB_ERROR_HIGHLOAD:
                        base.BusinessErrornDialog_HighLoad(POPUP_BUTTON_STR_BACK_DSAJS108, "ホーム画面に戻る", 0, 1);
                        break;
                    case (int)ErrorCode.WEB_ERROR_HIGHLOAD_SELLS_ERROR:
                        base.BusinessErrornDialog_HighLoadError(POPUP_BUTTON_STR_BACK_DSAJS108, "ホーム画面に戻る", 0, 1);
                        break;
                    case (int)ErrorCode.WEB_ERROR_SERVER:// サーバーエラーの場合
                        DtcIfdata _dtcIfdata = this.localDataStore.GetDataStore<DtcIfdata>();
                        // Ans "4" together with CUPID_HALF_KANA_SE, MOID_R and ANS_CODE_0001 marks
                        // the reply that gets the no-vacancy dialog below; any other server reply
                        // falls through to the next checks.
                        if (_dtcIfdata.Ans == "4" && _dtcIfdata.Cupid == CUPID_HALF_KANA_SE && _dtcIfdata.Moid == MOID_R && _dtcIfdata.AnsCode == ANS_CODE_0001)
                        {
                            // Recorded as the transition parent before the message lookup; it is
                            // saved with the rest of DtaScrStt before either the dialog or the
                            // base handling runs.
                            dtaScrStt.TransitionParent = "DSAJS109";
                            // The message text comes from a chain of lookups: error code from
                            // DtcIfdata, message key from that code, comment code from the key and
                            // finally the comment; a non-empty screen-specific comment for the
                            // code replaces it.
                            errorcode = base.MessageIdGeneratorCode(this.localDataStore.GetDataStore<DtcIfdata>());
                            string messageKey = MessageIdGenerator.GenerateKey(errorcode);
                            string commentCode = this.localDataStore.GetDataStore<CommentSetting>().GetCommentCodeStore(messageKey);
                            comment = this.localDataStore.GetDataStore<CommentSetting>().GetCommentStore(commentCode);
                            string screenComment = base.GetCommentContainScreenId(errorcode);
                            if (!string.IsNullOrEmpty(screenComment))
                            {
                                comment = screenComment;
                            }

                            backButtonStr = POPUP_BUTTON_STR_BACK_DSAJS105;
                            backButtonCode = CODE_BACK_TO_BACK_DSAJS105;
                            // Seat-change cases return to the seat map screen: OperationMode "8"
                            // with JoshahenkoKbn "2" gives the 108 label and code, and
                            // SeetChangeKbn "1" does the same in any mode.
                            if (((dtaScrStt.OperationMode == OPERATION_MODE_5 || dtaScrStt.OperationMode == OPERATION_MODE_8) && dtaScrStt.JoshahenkoKbn == JOSHAHENKOKBN_CHANGE_SEAT) || dtaScrStt.SeetChangeKbn == SEAT_CHANGED)
                            {
                                backButtonStr = POPUP_BUTTON_STR_BACK_DSAJS108;
                                backButtonCode = CODE_BACK_TO_BACK_DSAJS108;
                            }
                            else if (dtaScrStt.OperationMode == OPERATION_MODE_3 || !string.IsNullOrEmpty(dtaScrStt.QuickSeniId))
                            {
                                // Mode 3 or a non-empty QuickSeniId sends the user back to the
                                // search tab; the mode is set to 3 and saved with the rest of
                                // DtaScrStt.
                                dtaScrStt.OperationMode = OPERATION_MODE_3;
                                backButtonStr = POPUP_BUTTON_STR_BACK_DSAJS102;
                                backButtonCode = CODE_BACK_TO_BACK_DSAJS102;
                            }
                            else
                            {
                                // A date change with ChangeAfterStartUseFlg "1" is left to the
                                // base handling once DtaScrStt is saved; every remaining case
                                // returns to the route search result screen.
                                if (dtaScrStt.JoshahenkoKbn == JOSHAHENKOKBN_CHANGE_DATE && dtaScrStt.ChangeAfterStartUseFlg == "1")
                                {
                                    this.localDataStore.SetDataStore(dtaScrStt);
                                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                                    return;
                                }
                                backButtonStr = POPUP_BUTTON_STR_BACK_DSAJS105;
                                backButtonCode = CODE_BACK_TO_BACK_DSAJS105;
                            }

                            // Saved before the dialog starts so DialogResult and later screens
                            // read the chosen state; the dialog runs on a pool task that is not
                            // awaited, so this method returns first.
                            this.localDataStore.SetDataStore(dtaScrStt);
                            Task.Run(() => base.AfteConfirmationReturnToHOMEDialogDisplay(comment, errorcode, backButtonStr, backButtonCode));
                        }
                        else if (_dtcIfdata.Ans == "3")
                        {
                            // Ans "3" under a server error shows the ticket-service error dialog
                            // with the same two buttons as the timeout case.
                            this.BusinessErrornDialog_JRTicketServiceError(POPUP_BUTTON_STR_BACK_DSAJS108, "ホーム画面に戻る", 0, 1);
                        }
                        else
                        {
                            base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                        }
                        break;
                    default:
                        base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);// 共通処理
                        break;
                }
            }
            else
            {
                // 共通処理
                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
            }
        }
        #endregion

        #region エベントパラメータに対応する処理メソッド
        /// <summary>
        /// 通信開始処理実行
        /// </summary>
        private void SelfCallBusinessDateProcessing()
        {
            // 画面初期表示処理開始メソッドを呼び出す
            base.ViewModelSelfEvent(EVENT_PARAM_FIRST_CALL_BUSINESS_DATE);
        }

        /// <summary>
        /// 通信開始処理実行
        /// </summary>
        private void SelfCallBackBusinessDateProcessing()
        {
            // 画面初期表示処理開始メソッドを呼び出す
            base.ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_BUSINESS_DATE);
        }

        /// <summary>
        /// 通信開始処理実行
        /// </summary>
        private void SelfCallBackAllVehicleVacantSeatProcessing()
        {
            // 画面初期表示処理開始メソッドを呼び出す
            base.ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_SEAT_FORMAT);
        }

        /// <summary>
        /// 画面初期表示時の営業日取得通信
        /// </summary>
        private async Task EventCallBusinessDateProcessing()
        {
            // Keeps only the operation log from the current interface data; everything else in
            // DtcIfdata is replaced by a fresh instance before the business-date request.
            DtcIfdata _dtcIfdata = this.localDataStore.GetDataStore<DtcIfdata>();

            

            DtcIfdata dtcIfdata = new DtcIfdata();
            dtcIfdata.OperationLog = _dtcIfdata.OperationLog;
           
            this.localDataStore.SetDataStore(dtcIfdata);

            // 営業日取得呼出し
            this.ModelInstance.BusinessInitializationProcessing(this.SelfCallBackBusinessDateProcessing);
            await Task.Delay(1);
        }

        /// <summary>
        /// 座席マップ全号車空席情報取得呼出し
        /// </summary>
        private async Task CallBackBusinessDateProcessing()
        {
            // Runs when the business-date request calls back; clears the interface data again,
            // this time without keeping the operation log, and then requests the all-car vacancy
            // data whose callback raises the final step.
            DtcIfdata dtcIfdata = new DtcIfdata();
            this.localDataStore.SetDataStore(dtcIfdata);
         
                // 座席マップ全号車空席情報取得
                this.ModelInstance.AllVehicleVacantSeatProcessing(this.SelfCallBackAllVehicleVacantSeatProcessing);
            await Task.Delay(1);
        }


        /// <summary>
        /// 座席マップ全号車空席情報取得呼出し
        /// </summary>
        private async Task CallBackAllVehicleVacantSeatProcessing()
        {
            // Last step of the startup chain: in both branches the screen entity is rebuilt from
            // the stored seat map and assigned, and the base class is told communication has
            // finished so the screen redraws.
            DtaScrStt _dtaScrStt = this.localDataStore.GetDataStore<DtaScrStt>();

            //スポットパス予約プラスの特別な対応
            if (_dtaScrStt.TransitionParent == "DSAJS108" && _dtaScrStt.OperationMode == "3")
            {
                SelectCarPageEntity selectCarPageEntity = SpecificationsProcessing();              


                this.EntScreenData = selectCarPageEntity;

                // 画面再表示を行う
                base.InitializeCommunicationCompleted(false);
            }
            else
            {
                SelectCarPageEntity selectCarPageEntity = SpecificationsProcessing();
               

                this.EntScreenData = selectCarPageEntity;

                // 画面再表示を行う
                base.InitializeCommunicationCompleted(false);
            }
           
            await Task.Delay(1);
        }


        /// <summary>
        /// 「戻る」ボタンが押下されたときの処理
        /// </summary>
        public async Task OnBackProcessing()
        {
            // Back path: the car last chosen is copied back into the inquiry data, this screen is
            // recorded as the transition parent and the seat map screen is opened.
            MultiSetDtaIqstmp();
            SetDtaScrstt((int)ScreenTransitionType.BackBtmTap);
            GoTo108();
            await Task.Delay(1);
        }

        /// <summary>
        /// OnCarSelectionProcessing
        /// 号車選択ボタン押下時処理
        /// </summary>
        public async Task OnCarSelectionProcessing(SelectCarPageEntity.RouteTrainEntity data)
        {

            // Car path: the tapped car's seat-map entry goes into every inquiry train, the
            // operation log is written, and the seat map screen is opened.
            MultiSetDtaIqstmp(data);
            // Must run before SetDtaScrstt: it logs the current TransitionParent as the previous
            // screen, which SetDtaScrstt then overwrites with this screen's ID.
            SetDtcIfdata(data);
            SetDtaScrstt((int)ScreenTransitionType.BackBtmTap);
            GoTo108();

            await Task.Delay(1);
        }

        /// <summary>
        /// OnNormalSeatProcessing
        /// 座席種別絞込（指定席）ボタン押下時処理
        /// </summary>
        public async Task OnNormalSeatProcessing()
        {
            // Every button is reset to the unselected colours first, so only the tapped button
            // ends up highlighted.
            ResetColorBtn(EntScreenData);
            EntScreenData.NormalSeatBgColor = (Color)Application.Current!.Resources[COLOR_WHITE];  
            EntScreenData.NormalSeatTextColor = (Color)Application.Current!.Resources[COLOR_CUSTOM_GREEN];
            // A null condition selects seat-map entries with an empty GoshaSkbt, which is how the
            // normal seat is represented.
            UpdateViewForBtnCarIdentification(EntScreenData, null);

            await Task.Delay(1);
        }

        /// <summary>
        /// OnFirstFloorProcessing
        /// 座席種別絞込（1階席）ボタン押下時処理
        /// </summary>
        public async Task OnFirstFloorProcessing()
        {
            ResetColorBtn(EntScreenData);
            EntScreenData.FirstFloorBgColor = (Color)Application.Current!.Resources[COLOR_WHITE];
            EntScreenData.FirstFloorTextColor = (Color)Application.Current!.Resources[COLOR_CUSTOM_GREEN];
            // The other seat-type handlers follow this same pattern, each filtering by its own
            // CAR_IDENTIFICATION_* code; here it is "01".
            UpdateViewForBtnCarIdentification(EntScreenData, CAR_IDENTIFICATION_1F);
            await Task.Delay(1);
        }

        /// <summary>
        /// OnSecondFloorProcessing
        /// 座席種別絞込（2階席）ボタン押下時処理
        /// </summary>
        public async Task OnSecondFloorProcessing()
        {
            ResetColorBtn(EntScreenData);
            EntScreenData.SecondFloorBgColor = (Color)Application.Current!.Resources[COLOR_WHITE];
            EntScreenData.SecondFloorTextColor = (Color)Application.Current!.Resources[COLOR_CUSTOM_GREEN];
            UpdateViewForBtnCarIdentification(EntScreenData, CAR_IDENTIFICATION_2F);
            await Task.Delay(1);
        }

        /// <summary>
        /// OnFlatSheetProcessing
        /// 座席種別絞込（フラット席）ボタン押下時処理
        /// </summary>
        public async Task OnFlatSheetProcessing()
        {
            ResetColorBtn(EntScreenData);
            EntScreenData.FlatSeatBgColor = (Color)Application.Current!.Resources[COLOR_WHITE];
            EntScreenData.FlatSeatTextColor = (Color)Application.Current!.Resources[COLOR_CUSTOM_GREEN];
            UpdateViewForBtnCarIdentification(EntScreenData, CAR_IDENTIFICATION_FLOOR);
            await Task.Delay(1);
        }

        /// <summary>
        /// OnRoomAProcessing
        /// 座席種別絞込（個室Ａ）ボタン押下時処理
        /// </summary>
        public async Task OnRoomAProcessing()
        {
            ResetColorBtn(EntScreenData);
            EntScreenData.RoomABgColor = (Color)Application.Current!.Resources[COLOR_WHITE];
            EntScreenData.RoomATextColor = (Color)Application.Current!.Resources[COLOR_CUSTOM_GREEN];
            UpdateViewForBtnCarIdentification(EntScreenData, CAR_IDENTIFICATION_ROOM_A);
            await Task.Delay(1);
        }

        /// <summary>
        /// OnRoomBProcessing
        /// 座席種別絞込（グラン/個室Ｂ）ボタン押下時処理
        /// </summary>
        public async Task OnRoomBProcessing()
        {
            ResetColorBtn(EntScreenData);
            EntScreenData.RoomBBgColor = (Color?)Application.Current.Resources[COLOR_WHITE];
            EntScreenData.RoomBTextColor = (Color)Application.Current!.Resources[COLOR_CUSTOM_GREEN];
            UpdateViewForBtnCarIdentification(EntScreenData, CAR_IDENTIFICATION_ROOM_B);
            await Task.Delay(1);
        }

        /// <summary>
        /// Maps a VacantSeatStat to the icon shown on a car row: "1" gives cycle_green.png, "2"
        /// yellow_triangle.png, "3" drunk.png; null, empty, "4" and unknown values give an empty
        /// name.
        /// </summary>
        private string GetSeatIconName(string vacantSeatStat)
        {
            if (string.IsNullOrEmpty(vacantSeatStat))
            {
                return string.Empty;
            }

            switch (vacantSeatStat)
            {
                case "1":
                    return "cycle_green.png";
                case "2":
                    return "yellow_triangle.png";
                case "3":
                    return "drunk.png";
                case "4":
                    return string.Empty;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Builds the seat-type button grid for the flags set by SpecificationsProcessing and picks
        /// the initially selected type, which also filters the car rows through
        /// UpdateViewForBtnCarIdentification.
        /// </summary>
        private SelectCarPageEntity SetUpCarIdentification(SelectCarPageEntity selectCarPageEntity)
        {
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // Two auto-height rows by three equal columns: the first three visible buttons fill
            // row 0 and any further ones go to row 1.
            var ContentView = new Grid
            {
                RowSpacing = 6,
                ColumnSpacing = 6,
            };

            ContentView.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1d, GridUnitType.Auto) });
            ContentView.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1d, GridUnitType.Auto) });
            ContentView.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            ContentView.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            ContentView.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

            // Looks for the car row matching the last selected car number and Zohyoji in
            // DtaScrStt, using each row's STMapList as it stands when this method starts; null
            // when none matches.
            var data = selectCarPageEntity.RouteTrains.Where(item => item.STMapList != null && item.STMapList?.GoshaNo.ToString() == dtaScrStt.LastSelectionCarNo && item.STMapList?.Zohyoji == dtaScrStt.LastSelectionZo).FirstOrDefault();

            // add seat type buttons dynamically
            int count = 0;
            if (selectCarPageEntity.IsVisiableNormalSeat)
            {
                ContentView.Add(new TemplatedView()
                {
                    ControlTemplate = (ControlTemplate?)this.context.Resources[KEY_RESOURCE_NORMAL_SEAT],
                    BindingContext = selectCarPageEntity,
                }, count, 0);

                // The first visible button is always selected because count is still 0; a later
                // button takes over when the last selected car's entry has that seat type, a
                // non-empty SetsubiSbt other than "9" and vacancy 1 or 2.
                if ((data != null && data.STMapList != null && string.IsNullOrEmpty(data.STMapList.GoshaSkbt) && data.STMapList.SetsubiSbt != "9" && !string.IsNullOrEmpty(data.STMapList.SetsubiSbt) && (data.STMapList.VacantSeatStat == "1" || data.STMapList.VacantSeatStat == "2")) || count == 0)
                {
                    ResetColorBtn(selectCarPageEntity);
                    selectCarPageEntity.NormalSeatBgColor = (Color)Application.Current!.Resources[COLOR_WHITE];
                    selectCarPageEntity.NormalSeatTextColor = (Color)Application.Current!.Resources[COLOR_CUSTOM_GREEN];
                    UpdateViewForBtnCarIdentification(selectCarPageEntity, null);
                }
                // Normal seat is always the first button, so setting count to 1 is the same as
                // incrementing it.
                count = 1;
            }

            if (selectCarPageEntity.IsVisiableFirstFloor)
            {
                ContentView.Add(new TemplatedView()
                {
                    ControlTemplate = (ControlTemplate?)this.context.Resources[KEY_RESOURCE_FIRST_FLOOR],
                    BindingContext = selectCarPageEntity,
                }, count, 0);


                // Same rule as the normal seat, but the last selected car's entry must carry
                // GoshaSkbt "01".
                if ((data != null && data.STMapList != null && data.STMapList.GoshaSkbt == CAR_IDENTIFICATION_1F && data.STMapList.SetsubiSbt != "9" && !string.IsNullOrEmpty(data.STMapList.SetsubiSbt) && (data.STMapList.VacantSeatStat == "1" || data.STMapList.VacantSeatStat == "2")) || count == 0)
                {
                    ResetColorBtn(selectCarPageEntity);
                    selectCarPageEntity.FirstFloorBgColor = (Color)Application.Current!.Resources[COLOR_WHITE];
                    selectCarPageEntity.FirstFloorTextColor = (Color)Application.Current!.Resources[COLOR_CUSTOM_GREEN];
                    UpdateViewForBtnCarIdentification(selectCarPageEntity, CAR_IDENTIFICATION_1F);
                }
                count += 1;
            }

            if (selectCarPageEntity.IsVisiableSecondFloor)
            {
                ContentView.Add(new TemplatedView()
                {
                    ControlTemplate = (ControlTemplate?)this.context.Resources[KEY_RESOURCE_SECOND_FLOOR],
                    BindingContext = selectCarPageEntity,
                }, count, 0);

                if ((data != null && data.STMapList != null && data.STMapList.GoshaSkbt == CAR_IDENTIFICATION_2F && data.STMapList.SetsubiSbt != "9" && !string.IsNullOrEmpty(data.STMapList.SetsubiSbt) && (data.STMapList.VacantSeatStat == "1" || data.STMapList.VacantSeatStat == "2")) || count == 0)
                {
                    ResetColorBtn(selectCarPageEntity);
                    selectCarPageEntity.SecondFloorBgColor = (Color)Application.Current!.Resources[COLOR_WHITE];
                    selectCarPageEntity.SecondFloorTextColor = (Color)Application.Current!.Resources[COLOR_CUSTOM_GREEN];
                    UpdateViewForBtnCarIdentification(selectCarPageEntity, CAR_IDENTIFICATION_2F);
                }
                count += 1;
            }

            if (selectCarPageEntity.IsVisiableFlatSeat)
            {
                // Flat seat can be the fourth button, which wraps to row 1: with normal, 1F and 2F
                // visible, count is 3 and it lands in column 0 of row 1, and room A would then go
                // to column 1.
                if (count < 3)
                {
                    ContentView.Add(new TemplatedView()
                    {
                        ControlTemplate = (ControlTemplate?)this.context.Resources[KEY_RESOURCE_FLAT_SEAT],
                        BindingContext = selectCarPageEntity,
                    }, count, 0);
                }
                else
                {
                    ContentView.Add(new TemplatedView()
                    {
                        ControlTemplate = (ControlTemplate?)this.context.Resources[KEY_RESOURCE_FLAT_SEAT],
                        BindingContext = selectCarPageEntity,
                    }, count - 3, 1);
                }

                if ((data != null && data.STMapList != null && data.STMapList.GoshaSkbt == CAR_IDENTIFICATION_FLOOR && data.STMapList.SetsubiSbt != "9" && !string.IsNullOrEmpty(data.STMapList.SetsubiSbt) && (data.STMapList.VacantSeatStat == "1" || data.STMapList.VacantSeatStat == "2")) || count == 0)
                {
                    ResetColorBtn(selectCarPageEntity);
                    selectCarPageEntity.FlatSeatBgColor = (Color)Application.Current!.Resources[COLOR_WHITE];
                    selectCarPageEntity.FlatSeatTextColor = (Color)Application.Current!.Resources[COLOR_CUSTOM_GREEN];
                    UpdateViewForBtnCarIdentification(selectCarPageEntity, CAR_IDENTIFICATION_FLOOR);
                }
                count += 1;
            }

            if (selectCarPageEntity.IsVisiableRoomA)
            {
                if (count < 3)
                {
                    ContentView.Add(new TemplatedView()
                    {
                        ControlTemplate = (ControlTemplate?)this.context.Resources[KEY_RESOURCE_ROOM_A],
                        BindingContext = selectCarPageEntity,
                    }, count, 0);
                }
                else
                {
                    ContentView.Add(new TemplatedView()
                    {
                        ControlTemplate = (ControlTemplate?)this.context.Resources[KEY_RESOURCE_ROOM_A],
                        BindingContext = selectCarPageEntity,
                    }, count - 3, 1);
                }

                if ((data != null && data.STMapList != null && data.STMapList.GoshaSkbt == CAR_IDENTIFICATION_ROOM_A && data.STMapList.SetsubiSbt != "9" && !string.IsNullOrEmpty(data.STMapList.SetsubiSbt) && (data.STMapList.VacantSeatStat == "1" || data.STMapList.VacantSeatStat == "2")) || count == 0)
                {
                    ResetColorBtn(selectCarPageEntity);
                    selectCarPageEntity.RoomABgColor = (Color)Application.Current!.Resources[COLOR_WHITE];
                    selectCarPageEntity.RoomATextColor = (Color)Application.Current!.Resources[COLOR_CUSTOM_GREEN];
                    UpdateViewForBtnCarIdentification(selectCarPageEntity, CAR_IDENTIFICATION_ROOM_A);
                }
                count += 1;
            }

            if (selectCarPageEntity.IsVisiableRoomB)
            {
                if (count < 3)
                {
                    ContentView.Add(new TemplatedView()
                    {
                        ControlTemplate = (ControlTemplate?)this.context.Resources[KEY_RESOURCE_ROOM_B],
                        BindingContext = selectCarPageEntity,
                    }, count, 0);
                }
                else
                {
                    ContentView.Add(new TemplatedView()
                    {
                        ControlTemplate = (ControlTemplate?)this.context.Resources[KEY_RESOURCE_ROOM_B],
                        BindingContext = selectCarPageEntity,
                    }, count - 3, 1);
                }

                if ((data != null && data.STMapList != null && data.STMapList.GoshaSkbt == CAR_IDENTIFICATION_ROOM_B && data.STMapList.SetsubiSbt != "9" && !string.IsNullOrEmpty(data.STMapList.SetsubiSbt) && (data.STMapList.VacantSeatStat == "1" || data.STMapList.VacantSeatStat == "2")) || count == 0)
                {
                    ResetColorBtn(selectCarPageEntity);
                    selectCarPageEntity.RoomBBgColor = (Color)Application.Current!.Resources[COLOR_WHITE];
                    selectCarPageEntity.RoomBTextColor = (Color)Application.Current!.Resources[COLOR_CUSTOM_GREEN];
                    UpdateViewForBtnCarIdentification(selectCarPageEntity, CAR_IDENTIFICATION_ROOM_B);
                }
                count += 1;
            }

            // The grid is wrapped in a new ContentView and stored on the entity for the view to
            // show.
            selectCarPageEntity.SelectCarView = new ContentView() { Content = ContentView };

            return selectCarPageEntity;
        }

        /// <summary>
        /// Puts every seat-type button into the unselected state: white text on the custom green
        /// background.
        /// </summary>
        private void ResetColorBtn(SelectCarPageEntity data)
        {
            data.NormalSeatTextColor = (Color?)Application.Current.Resources[COLOR_WHITE];
            data.NormalSeatBgColor = (Color)Application.Current!.Resources[COLOR_CUSTOM_GREEN];
            data.FirstFloorTextColor = (Color?)Application.Current.Resources[COLOR_WHITE];
            data.FirstFloorBgColor = (Color)Application.Current!.Resources[COLOR_CUSTOM_GREEN];
            data.SecondFloorTextColor = (Color?)Application.Current.Resources[COLOR_WHITE];
            data.SecondFloorBgColor = (Color)Application.Current!.Resources[COLOR_CUSTOM_GREEN];
            data.FlatSeatTextColor = (Color?)Application.Current.Resources[COLOR_WHITE];
            data.FlatSeatBgColor = (Color)Application.Current!.Resources[COLOR_CUSTOM_GREEN];
            data.FlatSeatTextColor = (Color?)Application.Current.Resources[COLOR_WHITE];
            data.FlatSeatBgColor = (Color)Application.Current!.Resources[COLOR_CUSTOM_GREEN];
            data.RoomATextColor = (Color?)Application.Current.Resources[COLOR_WHITE];
            data.RoomABgColor = (Color)Application.Current!.Resources[COLOR_CUSTOM_GREEN];
            data.RoomBTextColor = (Color?)Application.Current.Resources[COLOR_WHITE];
            data.RoomBBgColor = (Color)Application.Current!.Resources[COLOR_CUSTOM_GREEN];
        }

        /// <summary>
        /// Filters the car rows for one seat type: every row is first disabled and hidden, then
        /// each row with seat-map entries takes its first entry of that type and is shown or
        /// enabled according to facility and vacancy.
        /// </summary>
        private void UpdateViewForBtnCarIdentification(SelectCarPageEntity data, string? condition)
        {
            foreach (var item in data.RouteTrains)
            {
                item.IsEnabledCarSelection = false;
                item.IsVisibleSeat = false;
            }

            foreach (var item in data.RouteTrains)
            {
                if (item.STMapLists != null && item.STMapLists.Count > 0)
                {
                    // A null or empty condition matches entries without GoshaSkbt; otherwise
                    // GoshaSkbt must equal the condition. A row with no matching entry keeps its
                    // earlier STMapList but stays disabled and hidden.
                    var stMapList = item.STMapLists.Where(i => string.IsNullOrEmpty(condition) ? string.IsNullOrEmpty(i.GoshaSkbt) : i.GoshaSkbt == condition).FirstOrDefault();
                    if (stMapList != null)
                    {
                        item.STMapList = stMapList;
                        UpdateSetsubiSbt(item);

                        // Example: an entry with SetsubiSbt "1" and VacantSeatStat "2" is shown
                        // and selectable; with VacantSeatStat "3" it is only shown; SetsubiSbt "9"
                        // or empty keeps the row hidden whatever its vacancy.
                        if (item.STMapList != null && item.STMapList.SetsubiSbt != FACILITY_9 && !string.IsNullOrEmpty(item.STMapList.SetsubiSbt))
                        {
                            if (item.STMapList.VacantSeatStat == SEATS_VCT_TYPE_1 || item.STMapList.VacantSeatStat == SEATS_VCT_TYPE_2)
                            {
                                item.IsEnabledCarSelection = true;
                                item.IsVisibleSeat = true;
                            }
                            else if (item.STMapList.VacantSeatStat == SEATS_VCT_TYPE_3)
                            {
                                item.IsVisibleSeat = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the car image from the row's current STMapList and then the vacancy icon;
        /// SetsubiSbt values other than "1", "3" and "7" leave CarNumImage as it was.
        /// </summary>
        private void UpdateSetsubiSbt(SelectCarPageEntity.RouteTrainEntity data)
        {
            switch (data.STMapList!.SetsubiSbt)
                        {
                case FACILITY_3:// １階建普通車
                                data.CarNumImage = "equipment_type.png";
                                break;
                case FACILITY_1:// 2階建普通車
                                data.CarNumImage = "icon.png";
                                break;
                case FACILITY_7:// グランクラス
                                switch (data.STMapList.GcSkbt)
                                {
                        case GC_TYPE_1:
                                    case GC_TYPE_2:
                                        data.CarNumImage = "granclass.png";
                                        break;
                        case GC_TYPE_3:
                                        data.CarNumImage = "ts_resulttrainseatspec_pgreen_icon.png";
                                        break;
                                }
                                break;
                        }

            data.SeatIconImage = GetSeatIconName(data.STMapList.VacantSeatStat);
        }
        #endregion

        #region Func

        /// <summary>
        /// SpecificationsProcessing
        /// 車両号車選択画面項目編集処理
        /// </summary>
        private SelectCarPageEntity SpecificationsProcessing()
        {
            localDataStore.GetDataStore<DtaScrStt>();
            // Builds a new screen entity from the stored seat map and inquiry data: station names,
            // seat-type flags, one row per car, and finally the seat-type grid.
            var selectCarPage = new SelectCarPageEntity();
            var dtaSTMap = localDataStore.GetDataStore<DtaSTMap>();
            var dtaIQStmp = localDataStore.GetDataStore<DtaIQStmp>();

            // 成功.get実行結果-座席マップ.先頭の座席マップ要素.新幹線方向が有りの場合
            var sinkohoko = dtaSTMap?.SeatMaps?.FirstOrDefault()?.Sinkohoko;
            // Station names are looked up only when the first seat map has a Sinkohoko and the
            // inquiry has at least one train; otherwise both are empty.
            if (!String.IsNullOrEmpty(sinkohoko) && dtaIQStmp != null && dtaIQStmp.Trains != null && dtaIQStmp.Trains.Length > 0)
            {
                var kekiCd = dtaIQStmp.Trains![0].KekiCd;
                var jekiCd = dtaIQStmp.Trains[0].JekiCd;
                // Both names come from the station master table by code, trimmed; a code not in
                // the table gives an empty name through FirstOrDefault("").
                var dtaEkekimst = localDataBase.GetDataTable<Appekekimst>();

                // API実行結果.getDTA空席情報問合せ（指定列車）.停車駅コード_出発駅と同じ場合
                // 方向＝0「左」、方向＝1「右」
                selectCarPage.KekiCd = dtaEkekimst.Where(ekekimst => ekekimst.Ekcd.Equals(kekiCd)).Select(ekekimst => ekekimst.Eknk.Trim()).FirstOrDefault("");

                // 成功.get実行結果-座席マップ.先頭の座席マップ要素.新幹線方向がないの場合
                // API実行結果.get_DTA空席情報問合せ（指定列車）レスポンス.停車駅コード_到着駅と同じ場合
                selectCarPage.JekiCd = dtaEkekimst.Where(ekekimst => ekekimst.Ekcd.Equals(jekiCd)).Select(ekekimst => ekekimst.Eknk.Trim()).FirstOrDefault("");
            }
            else
            {
                selectCarPage.KekiCd = string.Empty;
                selectCarPage.JekiCd = string.Empty;
            }

            // A new collection on every build, so rows from an earlier build are never kept.
            selectCarPage.RouteTrains = new ObservableCollection<SelectCarPageEntity.RouteTrainEntity>();

            if (dtaSTMap.SeatMaps != null && dtaSTMap.SeatMaps.Length > 0)
            {
                foreach (var item in dtaSTMap.SeatMaps)
                {
                    // ご利用可能な座席種別
                    if (item.List != null)
                    {
                        foreach (var item2 in item.List)
                        {
                            // Any entry with an empty GoshaSkbt in any seat map turns on the
                            // normal-seat button; other known codes turn on their own buttons and
                            // unknown codes are ignored.
                            if (string.IsNullOrEmpty(item2.GoshaSkbt))
                            {
                                selectCarPage.IsVisiableNormalSeat = true;
                            }
                            else
                            {
                                switch (item2.GoshaSkbt)
                                {
                                    case CAR_IDENTIFICATION_1F:
                                        selectCarPage.IsVisiableFirstFloor = true;
                                        break;
                                    case CAR_IDENTIFICATION_2F:
                                        selectCarPage.IsVisiableSecondFloor = true;
                                        break;
                                    case CAR_IDENTIFICATION_FLOOR:
                                        selectCarPage.IsVisiableFlatSeat = true;
                                        break;
                                    case CAR_IDENTIFICATION_ROOM_A:
                                        selectCarPage.IsVisiableRoomA = true;
                                        break;
                                    case CAR_IDENTIFICATION_ROOM_B:
                                        selectCarPage.IsVisiableRoomB = true;
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }

                    // 車号機能情報 == null可能性あり
                    if (item.CoachFacilities != null)
                    {
                        var coachFacilities = item.CoachFacilities.ToList();

                        // getDTA.座席マップ.先頭の座席マップ.新幹線方向が存在かつ左向いて
                        if (item.Sinkohoko == "01")
                        {
                            // Cars are listed in reverse when this seat map's Sinkohoko is "01";
                            // facilities for cars 1, 2, 3 then become rows 3, 2, 1.
                            coachFacilities = item.CoachFacilities.Reverse().ToList();
                        }

                        foreach (var item2 in coachFacilities)
                        {
                            // One row per coach-facility entry, carrying the seat map's train
                            // name.
                            SelectCarPageEntity.RouteTrainEntity selectCarPageEntityData = new SelectCarPageEntity.RouteTrainEntity
                            {
                                TrainName = item.RTrainName,
                                STMapCoachFacility = item2
                            };

                            // setSTGCニューデータ一覧をnull 
                            List<STMapList>? dataList = null;

                            // The filter runs only against the first seat map whose List is not
                            // null; once dataList is assigned, later seat maps are skipped even if
                            // it came back empty.
                            foreach (var item3 in dtaSTMap.SeatMaps)
                            {
                                if (dataList == null && item3.List != null)
                                {
                                    //  for setSTGCニューデータ一覧をリストを作る ← API実行結果(getDTA座席マップ（全号車）).SEatMap[*].List * getDTA.車号機能情報.幅*
                                    dataList = item3.List.Where(i =>
                                        i.Zohyoji == item2.Zohyoji &&
                                        i.GoshaNo == item2.GoshaNo)
                                        .ToList();
                                }
                            }

                            if (dataList != null && dataList.Count > 0)
                            {
                                selectCarPageEntityData.STMapLists = dataList;

                                // The first matching entry sets the initial car image and vacancy
                                // icon; UpdateViewForBtnCarIdentification may later change both
                                // for the selected seat type.
                                STMapList stGC = dataList[0];
                                // サービス設備表示を絞り込み ← setstGCの設備識別区分
                                switch (stGC.SetsubiSbt)
                        {
                                case FACILITY_3:// 第１車種区分＝１階建普通車「1」
                                        selectCarPageEntityData.CarNumImage = "equipment_type.png";
                                        break;
                                    case FACILITY_1:// 第１車種区分＝２階建普通車「2」
                                        selectCarPageEntityData.CarNumImage = "icon.png";
                                        break;
                                    case FACILITY_7:// 第１車種区分＝グランクラス「7」
                                        switch (stGC.GcSkbt)
                            {
                                            case GC_TYPE_1:// グランクラスの種別.グランクラス定員４２名車「1」
                                            case GC_TYPE_2:// グランクラスの種別.グランクラス定員４４名車■「2」

                                                selectCarPageEntityData.CarNumImage = "granclass.png";
                                                break;
                                            case GC_TYPE_3:// グランクラスの種別.グランクラス定員５０名車■「3」
                                                selectCarPageEntityData.CarNumImage = "ts_resulttrainseatspec_pgreen_icon.png";
                                                break;
                                        }
                                        break;
                                }

                                selectCarPageEntityData.SeatIconImage = GetSeatIconName(stGC.VacantSeatStat);
                                    }

                            // Get all service list section.
                            List<string> Facilities = new List<string>();

                            // 全てのサービス設備一覧 ← 	API実行結果(getDTA座席マップ（全号車）).get座席マップ要素.先頭車端.サービス設備一覧リスト.*.サービス
                            if (item2.FrontFacilities != null)
                                Facilities.AddRange(item2.FrontFacilities.Select(x => x.Shisetsu));

                            // 全てのサービス設備一覧 ← 	API実行結果(getDTA座席マップ（全号車）).get座席マップ要素.後尾車端.サービス設備一覧リスト.*.サービス
                            if (item2.RearFacilities != null)
                                Facilities.AddRange(item2.RearFacilities.Select(x => x.Shisetsu));

                            // Remove other service infos 
                            selectCarPageEntityData.Facilities = Functions.GetFacilityImageFileNameList(this.localDataStore, Facilities).ToList();

                            // 号車をDATAにセットす ← API実行結果(getDTA座席マップ（全号車）).get座席マップ要素.座標位置_号車	
                            if (item2.Zohyoji == ZOHYOJI_0)
                            {
                                // Car label from Zohyoji and GoshaNo, so GoshaNo 5 with Zohyoji
                                // "0" gives "5号車".
                                selectCarPageEntityData.CarNumText = string.Format(CAR_NUMBER_TEXT0, item2.GoshaNo);
                            }
                            else if (item2.Zohyoji == ZOHYOJI_1)
                            {
                                selectCarPageEntityData.CarNumText = string.Format(CAR_NUMBER_TEXT1, item2.GoshaNo);
                            }

                            selectCarPage.RouteTrains.Add(selectCarPageEntityData);
                        }
                    }
                }
            }

            // Check multi choice seat function.
            if (new[] { selectCarPage.IsVisiableNormalSeat, selectCarPage.IsVisiableFirstFloor, selectCarPage.IsVisiableSecondFloor, selectCarPage.IsVisiableFlatSeat, selectCarPage.IsVisiableRoomA, selectCarPage.IsVisiableRoomB }.Count(t => t) > 1)
            {
                // The seat-type selector is shown only when more than one seat type is available.
                selectCarPage.IsShowSelectCarView = true;
            }

            // SetUpCarIdentification also applies the initial filter, so each row's enabled and
            // visible state is set by the time the entity is returned.
            selectCarPage = SetUpCarIdentification(selectCarPage);

            return selectCarPage;
        }

        /// <summary>
        /// Writes the car choice into every train of the inquiry data: with a row, its STMapList
        /// values, or empty and 0 when it has none; without a row, the last selection saved in
        /// DtaScrStt.
        /// </summary>
        private void MultiSetDtaIqstmp(SelectCarPageEntity.RouteTrainEntity? data = null)
        {
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>() ?? new DtaScrStt();
            var dtaIQStmp = localDataStore.GetDataStore<DtaIQStmp>();

            // A missing train array is replaced by one empty train so the values below always have
            // a slot.
            if (dtaIQStmp.Trains == null)
            {
                dtaIQStmp.Trains = new IQStmpTrain[]
                {
                    new IQStmpTrain()
                };
            }

            if (dtaIQStmp.Trains != null && dtaIQStmp.Trains.Length > 0)
            {
                for (int i = 0; i < dtaIQStmp.Trains.Length; i++)
                {
                    if (data != null)
                    {
                        dtaIQStmp.Trains[i].GoshaSkbt = data.STMapList == null ? string.Empty : data.STMapList.GoshaSkbt;
                    }

                    if (data != null)
                    {
                        dtaIQStmp.Trains[i].Zohyoji = data.STMapList == null ? string.Empty : data.STMapList.Zohyoji;
                        dtaIQStmp.Trains[i].GoshaNo = data.STMapList == null ? 0 : data.STMapList.GoshaNo;
                    }
                    else
                    {
                        // Back path: GoshaSkbt is left unchanged and only Zohyoji and the car
                        // number are restored, the number converted from its stored text.
                        dtaIQStmp.Trains[i].Zohyoji = dtaScrStt.LastSelectionZo;
                        dtaIQStmp.Trains[i].GoshaNo = Functions.ToInt(dtaScrStt.LastSelectionCarNo);
                    }
                }
            }
            localDataStore.SetDataStore(dtaIQStmp);
        }



        /// <summary>
        /// Only the back-button transition type marks this screen as the transition parent; any
        /// other type saves DtaScrStt unchanged.
        /// </summary>
        private void SetDtaScrstt(int type)
        {
            var dataStatus = localDataStore.GetDataStore<DtaScrStt>();
            if(type == (int)ScreenTransitionType.BackBtmTap){
                dataStatus.TransitionParent = "DSAJS109";
            }
            localDataStore.SetDataStore(dataStatus);
        }


        /// <summary>
        /// Fills the operation log of the interface data for a car choice, reusing an existing log
        /// object or creating one.
        /// </summary>
        private void SetDtcIfdata(SelectCarPageEntity.RouteTrainEntity data)
        {
            var dataStatus = localDataStore.GetDataStore<DtaScrStt>();
            var dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();

            // write operation log
            OperationLog operationLog = dtcIfdata.OperationLog ?? new OperationLog();

            // Local time down to the millisecond.
            operationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
            operationLog.PrevScreenName = dataStatus.TransitionParent;
            operationLog.ScreenName = "DSAJS109";
            operationLog.NextScreenName = "DSAJS108";
            operationLog.OperationName = OPE_LOG_CAR_SELECTION_BUTTON;
            operationLog.Param01 = SELECT_CAR_TEXT;
            operationLog.Param02 = dataStatus.OperationMode;
            operationLog.Param03 = dataStatus.ReservationKbn;
            operationLog.Param04 = dataStatus.BusinessKbn;
            operationLog.Param05 = dataStatus.OrderHope;
            operationLog.Param06 = dataStatus.RoundTripKbn;
            operationLog.Param07 = data.TrainName;
            // Keeps only the digits of the car label, so "増5号車" is logged as "5".
            operationLog.Param08 = Regex.Replace(data.CarNumText, @"[^0-9]", "");
            dtcIfdata.OperationLog = operationLog;

            localDataStore.SetDataStore(dtcIfdata);
        }

        /// <summary>
        /// Prepares the stores for the route search result screen: chooses the search condition by
        /// round-trip kind and resets the result data.
        /// </summary>
        private void SetDataStoreDSAJS105()
        {
            // 区間型検索条件を確保し、往路（OBCOND）を検索条件にセット
            // パーシャル検索条件を確保し、往路（OBCOND）を検索条件にセット
            string roundTripKbn = localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn;
            // The current search condition is kept when RoundTripKbn is none of 1, 2 or 3;
            // otherwise it is replaced by a deep copy of the outbound or return condition.
            DtaPHCond phCond = localDataStore.GetDataStore<DtaPHCond>();
            if (roundTripKbn == ROUND_TRIP_KBN_1 || roundTripKbn == ROUND_TRIP_KBN_2)
            {
                phCond = localDataStore.GetDataStore<DtaOBCond>().Obcond.DeepCopy<DtaPHCond>();
            }
            else if (roundTripKbn == ROUND_TRIP_KBN_3)
            {
                phCond = localDataStore.GetDataStore<DtaRTCond>().Rtcond.DeepCopy<DtaPHCond>();
            }
            localDataStore.SetDataStore(phCond);

            //子画面の検索結果を初期化
            if (roundTripKbn != ROUND_TRIP_KBN_3)
            {
                // Outbound stores are kept when RoundTripKbn is 3; for any other value they are
                // reset together with the return, route, item, inquiry and seat-map stores below.
                localDataStore.SetDataStore(new DtaOBCond());
                localDataStore.SetDataStore(new DtaOBRslt());
                localDataStore.SetDataStore(new DtaFOBTlt());
                localDataStore.SetDataStore(new DtaFOBItm());
            }
            localDataStore.SetDataStore(new DtaRTCond());
            localDataStore.SetDataStore(new DtaRTRslt());
            localDataStore.SetDataStore(new DtaFRTTlt());
            localDataStore.SetDataStore(new DtaFRTItm());
            localDataStore.SetDataStore(new DtaRSRute());
            localDataStore.SetDataStore(new DtaItems());
            localDataStore.SetDataStore(new DtaIQStmp());
            localDataStore.SetDataStore(new DtaSTMap());
        }
        #endregion
    }
}
