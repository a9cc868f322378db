/*
 * Lets the user edit one saved favourite train condition: its name, the IC card (IDi) chosen for
 * each traveller, the membership numbers and the credit card. Loading runs as a chain of
 * self-raised events. A business-date request leads to a member information request, and then
 * MakeDataEntity copies the favourite whose Id equals DtaScrStt.FavoritNo from the local data
 * store into EditFavoriteData. Confirm backs up the store and validates the entity. It may then
 * run a server membership-number check, rewrites DtuSdfvrt and calls PutFavoriteProcessing; each
 * asynchronous step resumes in a handler registered in the constructor. Back compares the entity
 * with the stored favourite and asks before discarding edits, and the IDi picker returns its
 * choice through DialogSelectResult.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using Microsoft.Maui.Controls;
using Mopups.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using static ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.StringUtil;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS403
{
    /// <summary>
    /// Implements ISelectViewDialog so the IDi picker opened by ShowIDiInfoListPage can hand the
    /// chosen row back through DialogSelectResult. Handlers are looked up by string key, so every
    /// key passed to ViewModelSelfEvent must be one registered in the constructor.
    /// </summary>
    public class FavoriteConditionEditPageViewModel : BusinessViewModel, ISelectViewDialog
    {
        #region 定数

        #region EventParam
        /// <summary>
        /// 営業日処理取得処理
        /// </summary>
        private const string EVENT_PARAM_FIRST_CALL_BUSINESS_DATE = "EventCallBusinessDateProcessing";
        /// <summary>
        /// コールバック_営業日処理取得処理
        /// </summary>
        private const string EVENT_PARAM_CALL_BACK_BUSINESS_DATE = "CallBackBusinessDateProcessing";
        /// <summary>
        /// コールバック_会員管理情報取得処理
        /// </summary>
        private const string EVENT_PARAM_CALL_BACK_MEMBER_MANAGEMENT_INFOMATION = "CallBackMemberManagementInformationProcessing";
        /// <summary>
        /// コールバック_会員存在チェック処理
        /// </summary>
        private const string EVENT_PARAM_CALL_BACK_CHECK_NUMBER_OF_MEMBER = "CallBackCheckNumberOfMemberProcessing";
        /// <summary>
        /// コールバック_お気に入り登録水準チェック処理
        /// </summary>
        private const string EVENT_PARAM_CALL_BACK_PUT_FAVORITE = "CallBackPutFavoriteProcessing";
        #endregion //EventParam

        #region EventParameter
        /// <summary>
        /// Button keys. BtnBack and BtnConfirm are registered with AddCommandFunctionTableBtn.
        /// BTN_OK_EDIT_FAVORITE is registered with AddCommandFunctionTable and is also raised
        /// internally by OnBackClicked and CancelOk to leave the screen.
        /// </summary>
        public const string EVENT_PARAMETER_BTN_BACK = "BtnBack";
        public const string EVENT_PARAMETER_BTN_OK_EDIT_FAVORITE = "BtnOkForEditFavorite";
        public const string EVENT_PARAMETER_BTN_CANCEL_FOR_EDIT_FAVORITE = "BtnCancelForEditFavorite";
        public const string EVENT_PARAMETER_BTN_CONFIRM = "BtnConfirm";
        public const string EVENT_PARAMETER_BTN_OK_FOR_UPDATE_FAVORITE = "BtnOkForForUpdateFavorite";      
        #endregion //EventParameter

        #region txt Focuse Original event
        /// <summary>
        /// Focus-lost keys. Each runs a single field check, the favourite name or the membership
        /// numbers, so the error text shows before Confirm is pressed.
        /// </summary>
        public const string TXT_FAVORITENAME = "EntryFavoriteNameFocuse";
        public const string TXT_HOLIDAYCLUB_MEMBERSHIP_NUMBER = "EntryHolidayClubMembershipNumberFocuse";
        #endregion //txt Focuse Original event

        /// <summary>
        /// 出発時刻書式
        /// </summary>
        public const string DEPART_TIME_FORMAT = "HH:mm出発";

        /// <summary>
        /// 到着時刻書式
        /// </summary>
        public const string ARRIVAL_TIME_FORMAT = "HH:mm到着";

        /// <summary>
        /// 本人
        /// </summary>
        public const string HONNIN = "1人目";
        
        /// <summary>
        /// {0}人目
        /// </summary>
        public const string NINME = "{0}人目";

        /// <summary>
        /// おとな{0}
        /// </summary>
        public const string IDIKBN_ADULTS = "おとな{0}";

        /// <summary>
        /// こども{0}
        /// </summary>
        public const string IDIKBN_CHILDS = "こども{0}";

        /// <summary>
        /// クレジットカード番号書式
        /// </summary>
        public const string CREDIT_NUMBER_FORMAT = "****{0}";

        /// <summary>
        /// クレジット有効期限書式
        /// </summary>
        public const string CREDIT_EXPRIRATION_DATE_FORMAT = "有効期限：{0:D2}/{1:D2}";

        /// <summary>
        /// "お気に入りを削除しますか？"
        /// </summary>
        public const string MSG_DELETE_FAVORITE = "お気に入りを削除しますか？";

        /// <summary>
        /// "変更内容を破棄しますか？"
        /// </summary>
        public const string MSG_DELETE = "変更内容を破棄しますか？";

        /// <summary>
        /// はい
        /// </summary>
        public const string MSG_OK = "はい";

        /// <summary>
        /// いいえ
        /// </summary>
        public const string MSG_CANCEL = "いいえ";

        /// <summary>
        /// 閉じる
        /// </summary>
        public const string MSG_CLOSE = "閉じる";

        /// <summary>
        /// 時刻初期値
        /// </summary>
        public const string TIME_HHMM_DEFAULT = "0000";

        /// <summary>
        /// クレジット有効期限ラベル
        /// </summary>
        public const string TITLE_CREDIT_EXPIRED = "有効期限：";

        /// <summary>
        /// クレジット年月の区切り文字
        /// </summary>
        public const string CREDIT_EXPIRED_DATE_SPLIT_CHAR = "/";

        /// <summary>
        /// 乗車駅※
        /// </summary>
        public const string TEXT_BOARDING_STATION = "乗車駅";

        /// <summary>
        /// 乗車駅 ※新幹線
        /// </summary>
        public const string TEXT_BOARDING_STATION_SINKANSEN = "新幹線";

        /// <summary>
        /// 降車駅
        /// </summary>
        public const string TEXT_ARRIVAL_STATION = "降車駅";

        /// <summary>
        /// 名前なし
        /// </summary>
        public const string TEXT_NO_NAME = "名前なし";

        /// <summary>
        /// 情報を選択
        /// </summary>
        public const string TEXT_CHOICE_IDI_INFO = "IDi情報を選択";

        /// <summary>
        /// エラーダイアログボタン：お気に入り列車詳細画面に戻る
        /// </summary>
        private const string ERROR_DIALOG_BTN_BACK_TO_DETAIL = "お気に入り列車詳細画面に戻る";

        /// <summary>
        /// エラーダイアログボタン：ホーム画面に戻る
        /// </summary>
        private const string ERROR_DIALOG_BTN_BACK_TO_HOME = "ホーム画面に戻る";

        /// <summary>
        /// 登録完了メッセージ
        /// </summary>
        private const string MSG_REGISTERED = "登録しました";

        // Errorメッセージリソース
        public const string ERROR_STRING_NUMBER = "人目";   // 人目
        /// <summary>
        /// Parsed with Functions.ToInt in CheckInputEntry, so a membership number must have exactly
        /// this many characters. For example "123456" (six characters) fails with COMMENT_ID_10079,
        /// while "1234567" goes on to the digits-only check.
        /// </summary>
        public const string ERROR_CHECK_INPUT_LENGTH = "7";  // 会員番号入力チェック（文字数）

        // ダイアログファイル名
        public const string DSAJS001_DIALOG_CREDIT_CARD_REGISTRATION = "クレジットカード情報登録";  // クレジットカード情報登録

        // 人別区分
        public const string IDIKBN_ADULT = "おとな";
        /// <summary>
        /// Person-kind codes stored in IdiKbn and ICCardJininkbn: adult is 1 and child is 0, so
        /// GetListIdiKbn's descending sort puts adult entries first. UpdateDtuSdfvrt and
        /// SetIDiSubScreen map a row back to a code by testing whether its PersonnelCategory label
        /// contains IDIKBN_ADULT or IDIKBN_CHILD. Those words must therefore stay inside the
        /// IDIKBN_ADULTS and IDIKBN_CHILDS label formats.
        /// </summary>
        public const int ADULT_IDIKBN = 1;
        public const string IDIKBN_CHILD = "こども";
        public const int CHILD_IDIKBN = 0;

        // 商品種別
        public const string SETSUBI_SBT_1 = "1";    //指定席
        /// <summary>
        /// Facility codes switched on by SetEquipmentType. MakeDataEntity takes its seat icon and
        /// texts from Functions.ResultFacilityIconFileNameAndTextName instead.
        /// </summary>
        public const string SETSUBI_SBT_3 = "3";    //グリーン
        public const string SETSUBI_SBT_7 = "7";    //グランクラス
        public const string SETSUBI_SBT_9 = "9";    //自由席

        // グランクラス区分
        public const string GC_TYPE_1 = "1";
        /// <summary>
        /// Sub-codes that SetEquipmentType consults only when the facility code is SETSUBI_SBT_7.
        /// </summary>
        public const string GC_TYPE_2 = "2";
        public const string GC_TYPE_3 = "3";

        // 表示種別（詳細）
        public const string DTU_SDFVRT_UNKNOWN = "0";   // 「0」 ：詳細指定なし
        public const string VIEWSBTSHOSAI_MIDDLE = "1";       // 「1」 ：詳細指定Ⅰ
        public const string DTU_SDFVRT_JIPANGU = "2";   // 「2」 ：詳細指定Ⅱ

        // 利割付加価値番号
        public const int RYOWARI_Middle = 1;       // 利割付加価値番号Ⅰ
        /// <summary>
        /// UpdateDtaOKKchk turns an OtokyusyoFlg of "1" or "2" into the string form of these
        /// numbers for DtaOKKchk.Ryowari. Any other flag, including a missing favourite, leaves
        /// Ryowari empty.
        /// </summary>
        public const int RYOWARI_Jipangu = 2;   // 利割付加価値番号Ⅱ

        /// <summary>
        /// Flag pairs written to DtuRuser. SetDtuRuser sets every flag to its YES value except
        /// PointzandakaYohi, which gets NO, before the member information request.
        /// </summary>
        public const string DTURUSER_ICYOHI_NO = "0";    // 一度ＩＣ未使用
        public const string DTURUSER_ICYOHI_YES = "1";  // 一度ＩＣ使用
        public const string DTURUSER_CSYOHI_NO = "0";    // CS案内冊子未使用
        public const string DTURUSER_CSYOHI_YES = "1";  // CS案内冊子使用
        public const string DTURUSER_WARIYOHI_NO = "0";    // 特割未使用
        public const string DTURUSER_WARIYOHI_YES = "1";  // 特割使用
        public const string DTURUSER_MAILYOHI_NO = "0";    // 送迎バスEメール　未使用
        public const string DTURUSER_MAILYOHI_YES = "1";  // 送迎バスEメール　使用
        public const string DTURUSER_KIHONYOHI_NO = "0"; // 基本利優先情報 未使用
        public const string DTURUSER_KIHONYOHI_YES = "1";// 基本利優先情報 使用
        public const string DTURUSER_POINTZANDAKAYOHI_NO = "0"; // ポイント残高表示 未使用
        public const string DTURUSER_POINTZANDAKAYOHI_YES = "1";// ポイント残高表示 使用

        // 割引種別
        public const string WB_SBT_1 = "1"; //大人・こども(片道)

        // 判定区分
        public const string HANTEIKBN_NORMAL = "0";
        /// <summary>
        /// CheckHolidayClubMember stops at the first number whose HanteiKbn is one of these three
        /// codes, each with its own message and error serial. HANTEIKBN_NORMAL entries are skipped,
        /// and any code not listed is passed over without an error.
        /// </summary>
        public const string HANTEIKBN_NORECORD = "1";
        public const string HANTEIKBN_TYPEMISMATCH = "2";
        public const string HANTEIKBN_EXPIRED = "3";

        // 確定ボタン押下
        public const string OPE_LOG_CONFIRM_CONTENT_BUTTON_PUSH = "確定ボタン押下";
        /// <summary>
        /// Operation-log name and first parameter written by SetDtcIfdata once Confirm has passed
        /// validation.
        /// </summary>
        public const string OPE_LOG_CONFIRM_CONTENT = "確定";

        // 切符区分
        public const string KIPPU_KBN_1 = "1"; //1: ネット予約
        /// <summary>
        /// KIPPU_KBN_2 is the only ticket kind for which MakeDataEntity builds IC card rows and
        /// CheckInputErrorMany runs the IDi checks.
        /// </summary>
        public const string KIPPU_KBN_2 = "2"; //2: 券売機券
        public const string KIPPU_KBN_3 = "3"; //3: カード券売機券

        #endregion //定数

        #region Field

        /// <summary>
        /// Created in InitializeAsync and disposed in Dispose. Each server-side step (business
        /// date, member information, membership check, put favourite) goes through it and reports
        /// back through one of the SelfCallBack methods.
        /// </summary>
        private FavoriteConditionEditPageModel ModelInstance;
        /// <summary>
        /// Favourite name limit. CheckFavoriteName passes this value plus one, that is 33, to
        /// Functions.InputRangeCheck.
        /// </summary>
        public int MAX_CHARACTER_COUNT = 32;
        /// <summary>
        /// Row of ICCardInformations whose setting button opened the picker. It is written in
        /// OnIcCardSettingClicked, read in DialogSelectResult, and stays -1 until the picker first
        /// opens.
        /// </summary>
        private int _idiSettingButtonIndex = -1;
        /// <summary>
        /// True while the IDi picker is open, so another tap on any setting button returns early.
        /// DialogSelectResult clears it, also when the picker is cancelled.
        /// </summary>
        private bool _isSelectIDiButton = false;
        /// <summary>
        /// Starts as an empty entity so bindings have an object before MakeDataEntity replaces it.
        /// The validation methods write their error text straight into this backing field.
        /// </summary>
        private FavoriteConditionEditPageEntity _editFavoriteData = new();
        /// <summary>
        /// Rows last offered in the picker. DialogSelectResult indexes into this collection with
        /// the picked position, so it must stay as built while the picker is open.
        /// </summary>
        private ObservableCollection<SelectViewDialog> _selectViewDialog;
        #endregion //Field

        #region Property

        /// <summary>
        /// 画面表示データ
        /// </summary>
        public FavoriteConditionEditPageEntity EditFavoriteData
        {
            get { return _editFavoriteData; }
            set
            {
                _editFavoriteData = value;
                // Raised on every assignment, even of the same instance. OnConfirmProcessing
                // relies on this to refresh bindings after validation has written error flags.
                OnPropertyChanged(nameof(EditFavoriteData));
            }
        }

        /// <summary>
        /// Bound per row, with the row's ICCardInformation as the command parameter. Both commands
        /// are wrapped with ExecButtonFunction, like the button handlers.
        /// </summary>
        public ICommand IcCardSettingCommand { get; private set; }
        public ICommand IcCardDeleteCommand { get; private set; }
        #endregion //Property

        #region Manager

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="navigationService"></param>
        public FavoriteConditionEditPageViewModel(INavigationService navigationService)
            : base(navigationService, false)
        {
            // Must be set before InitializeAsync, which passes it to the model constructor.
            ViewModelScreenId = ScreenId.FAVORITE_CONDOTION_EDIT_ID;

            //バックボタン押下イベント
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_BACK, ExecButtonFunction(OnBackClicked));

            //確定処理ボタン押下イベント
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_CONFIRM, ExecButtonFunction(OnConfirmClicked));

            // ICカード設定
            IcCardSettingCommand = new Command<FavoriteConditionEditPageEntity.ICCardInformation>(ExecButtonFunction<FavoriteConditionEditPageEntity.ICCardInformation>(async (arg) =>
            {
                await OnIcCardSettingClicked(arg);
            }));

            // ICカード削除
            IcCardDeleteCommand = new Command<FavoriteConditionEditPageEntity.ICCardInformation>(ExecButtonFunction<FavoriteConditionEditPageEntity.ICCardInformation>(async (arg) =>
            {
                await OnIcCardDeleteClicked(arg);
            }));

            // 営業日処理取得処理
            AddCommandFunctionTable(EVENT_PARAM_FIRST_CALL_BUSINESS_DATE, EventCallBusinessDateProcessing);

            // コールバック_営業日処理取得処理
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_BUSINESS_DATE, CallBackBusinessDateProcessing);

            // コールバック_会員管理情報取得処理
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_MEMBER_MANAGEMENT_INFOMATION, CallBackMemberManagementInformationProcessing);

            // コールバック_会員存在チェック処理
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_CHECK_NUMBER_OF_MEMBER, CallBackCheckNumberOfMemberProcessing);

            // コールバック_お気に入り登録水準チェック処理
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_PUT_FAVORITE, CallBackPutFavoriteProcessing);

            // Save情報名フォーカス消えたイベント
            AddCommandFunctionTable(TXT_FAVORITENAME, CallTxtFavoriteNameUnfocusedEvent);

            // 会員番号フォーカス消えたイベント
            AddCommandFunctionTable(TXT_HOLIDAYCLUB_MEMBERSHIP_NUMBER, CallTxtHolidayClubMembershipNumberUnfocusedEvent);

            // Target of both the no-edits back path and the discard-confirmation dialog; it
            // returns to the favourite detail screen.
            AddCommandFunctionTable(EVENT_PARAMETER_BTN_OK_EDIT_FAVORITE, OnBackClicked_OK);
        }

        public override Task InitializeAsync(object navigationData)
        {
            // The model receives this view model and the screen id. It must exist before
            // InitialProcessingStartAsync starts the event chain that calls it.
            ModelInstance = new(this, ViewModelScreenId);

            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// Starts the load chain: EventCallBusinessDateProcessing, then
        /// CallBackBusinessDateProcessing, then CallBackMemberManagementInformationProcessing,
        /// which fills the screen. Each link is raised through ViewModelSelfEvent with a key
        /// registered in the constructor.
        /// </summary>
        public override Task InitialProcessingStartAsync()
        {
            // 営業日処理取得処理
            SelfCallBusinessDateProcessing();

            return base.InitialProcessingStartAsync();

        }

        public override bool OnBackKeyPressed()
        {
            // The back handling is queued on the UI dispatcher only while the page is visible. The
            // base result is returned at once, without waiting for the dialog or the navigation.
            if (PageIsVisible)
            {
                Microsoft.Maui.Controls.Application.Current!.Dispatcher.Dispatch(async () =>
                {
                    await OnBackClicked();
                });
            }
            return base.OnBackKeyPressed();
        }

        /// <summary>
        /// 前画面への戻るイベント
        /// </summary>
        private async Task OnBackClicked()
        {
            // 画面状態保持情報を更新
            SetScreenStateInformation(nameof(OnBackClicked));

            // Unsaved edits bring up a yes/no discard dialog whose yes action is CancelOk; with no
            // edits the screen leaves at once. Both paths end in OnBackClicked_OK through the same
            // self-event key.
            if (JudgeFavoriteInfoEdit(EditFavoriteData))
            {
                PopUpAlertDlog popUpAlertDlog = new(string.Empty, MSG_DELETE, MSG_OK, MSG_CANCEL, CancelOk, null, ShowSystemAlertDialog);
                await MopupService.Instance.PushAsync(popUpAlertDlog);
            }
            else
            {
                ViewModelSelfEvent(EVENT_PARAMETER_BTN_OK_EDIT_FAVORITE);
            }
        }

        /// <summary>
        /// 前画面への戻るイベント
        /// </summary>
        private void CancelOk()
        {
            // Yes action of the discard dialog and also the action of the registration-complete
            // dialog, so both leave the screen by the same navigation.
            ViewModelSelfEvent(EVENT_PARAMETER_BTN_OK_EDIT_FAVORITE);
        }

        /// <summary>
        /// 前画面への戻るイベント
        /// </summary>
        private async Task OnBackClicked_OK()
        {
            // DSAJS402へ前画面遷移する
            await GoTo402();
        }

        /// <summary>
        /// 決定ボタンアクションイベント
        /// </summary>
        private async Task OnConfirmClicked()
        {
            // Snapshot taken before the confirm flow writes anything to the store. DialogResult
            // rolls back to it when a dialog reports CloseDlog.
            localDataStore.BackupDataStore();

            await OnConfirmProcessing();
        }

        /// <summary>
        /// DSAJS402へ前画面遷移する
        /// </summary>
        public async Task GoTo402()
        {
            // Goes to FavoriteDetailPageViewModel's screen through navigationService. Whatever the
            // edit produced is already in the local store by then.
            await navigationService.NavigateChangeModalViewAsync<MOBILE.Models.DSAJS402.FavoriteDetailPageViewModel>();
        }
        /// <summary>
        /// ICカード設定イベント
        /// </summary>
        private async Task OnIcCardSettingClicked(FavoriteConditionEditPageEntity.ICCardInformation arg)
        {
            try
            {
                // IsExecuteCommand receives a key built from the row and a number; a false result
                // drops the tap before any state changes.
                if (!IsExecuteCommand(arg?.ToString(), 0.7))
                {
                    return;
                }
                // Blocks a second open while the picker is showing. The flag is set here and
                // cleared in DialogSelectResult.
                if (_isSelectIDiButton)
                {
                    return;
                }
                _isSelectIDiButton = true;

                // ピッカーデータを作る
                _selectViewDialog = SetIDiSubScreen(arg);
                // Stores the row position so DialogSelectResult writes the chosen card into the
                // same row. FindIndex compares rows with ==.
                _idiSettingButtonIndex = EditFavoriteData.ICCardInformations.FindIndex(i => i == arg);
                // Passes this instance as the ISelectViewDialog that receives the selection.
                // _selectViewDialog is built first because the selection index refers to it.
                await navigationService.ShowIDiInfoListPage(this, _selectViewDialog);
            }
            catch (Exception ex)
            {
                // 例外が発生した場合はシステムダイアログを表示
                ConsoleLog.WriteLine($"{nameof(OnIcCardSettingClicked)} : " + ex.ToString());
                // Failures are logged and the shared system alert is shown instead of the
                // exception leaving the command.
                ShowSystemAlertDialog();
            }
        }

        /// <summary>
        /// ICカード削除イベント
        /// </summary>
        /// <returns></returns>
        private async Task OnIcCardDeleteClicked(FavoriteConditionEditPageEntity.ICCardInformation arg)
        {
            try
            {
                // Clearing uses the same IsExecuteCommand gate, with a different number.
                if (!IsExecuteCommand(arg?.ToString(), 0.5))
                {
                    return;
                }
                // Clears the row in place rather than removing it, so the row count still matches
                // the travellers. ICCardNumber becomes null here, while GetIdiInforEmpty uses an
                // empty string; CheckNoNumberIDiInfo's Any test counts only non-null numbers.
                int index = EditFavoriteData.ICCardInformations.FindIndex(i => i == arg);
                EditFavoriteData.ICCardInformations[index].ICCardNumber = null;
                EditFavoriteData.ICCardInformations[index].NicknameOfICCard = string.Empty;
                EditFavoriteData.ICCardInformations[index].ICCardIcon = string.Empty;
                EditFavoriteData.ICCardInformations[index].ICCardJininkbn = null;
                // Gives the handler something to await; all the work above is synchronous.
                await Task.Delay(1);
            }
            catch (Exception ex)
            {
                // 例外が発生した場合はシステムダイアログを表示
                ConsoleLog.WriteLine($"{nameof(OnIcCardDeleteClicked)} : " + ex.ToString());
                ShowSystemAlertDialog();
            }
        }
        #endregion //Manager

        #region DialogResult
        /// <summary>
        /// ダイアログ結果通知
        /// </summary>
        /// <param name="pos"></param>
        public override void DialogResult(int pos)
        {
            // CloseDlog restores the snapshot taken in OnConfirmClicked. ShowSystemError restarts
            // the load chain from the business-date request, which rebuilds EditFavoriteData, but
            // skips the DtcIfdata reset done in EventCallBusinessDateProcessing. Every other
            // result goes to the base class.
            switch (pos)
            {
                // モーダル画面を閉じる
                case (int)ResultPopUp.CloseDlog:
                    localDataStore.RollBackDataStore();
                    break;
                case (int)ResultPopUp.ShowSystemError:
                    ModelInstance.BusinessInitializationProcessing(SelfCallBackBusinessDateProcessing);
                    break;
                default:
                    base.DialogResult(pos);
                    break;
            }
        }

        /// <summary>
        /// ダイアログ選択結果通知
        /// </summary>
        /// <param name="index"></param>
        public void DialogSelectResult(int index)
        {
            // Cleared first so the setting buttons work again even when the picker was cancelled.
            _isSelectIDiButton = false;
            // -1 means no row was picked, and the IC card row keeps its previous values.
            if (index == -1)
            {
                return;
            }
            // Copies the picked row into the IC card row saved in _idiSettingButtonIndex. IDiNo
            // keeps the spaced display form from EditIcCardDisplayCharacter; UpdateDtuSdfvrt
            // strips the spaces again when saving.
            EditFavoriteData.ICCardInformations[_idiSettingButtonIndex].ICCardIcon = _selectViewDialog[index].IDiLogo;
            EditFavoriteData.ICCardInformations[_idiSettingButtonIndex].NicknameOfICCard = _selectViewDialog[index].IDiNickname;
            EditFavoriteData.ICCardInformations[_idiSettingButtonIndex].ICCardNumber = _selectViewDialog[index].IDiNo;
            // Converted with Functions.Toint so the row carries the adult or child code that
            // CheckCountIDiInfo later compares.
            EditFavoriteData.ICCardInformations[_idiSettingButtonIndex].ICCardJininkbn = Functions.Toint(_selectViewDialog[index].IDiJininKbn);

        }

        #endregion //DialogResult

        #region ErrorApiDialogResult

        /// <summary>
        /// WANR-900 APIエラーハンドリング共通
        /// </summary>
        /// <param name="aWebApiErrorCode"></param>
        /// <param name="aApiKey"></param>
        protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
        {
            // Ans is read only for the DTU_ERR_OTHER case below.
            DtcIfdata ifdata = localDataStore.GetDataStore<DtcIfdata>();
            // Chooses a screen-specific dialog by error kind and API key. Each call passes two
            // button captions and two numbers that the base dialog helpers interpret. Any pair not
            // listed falls back to base.BusinessErrorHandlingProcess.
            switch (aWebApiErrorCode)
            {
                case (int)DTU401CPMsgError.DTU_ERR_TIMEOUT:
                    switch (aApiKey)
                    {
                        // Only the timeout case handles AI-006; the other error kinds pass it to
                        // the base handler.
                        case "AI-006":
                        case "AI-114":
                            BusinessErrornDialog_TimeOut(
                            ERROR_DIALOG_BTN_BACK_TO_DETAIL,
                            ERROR_DIALOG_BTN_BACK_TO_HOME,
                            0,
                            1);
                            break;
                        case "AI-306":
                            BusinessErrornDialog_TimeOut(
                            MSG_CLOSE,
                            ERROR_DIALOG_BTN_BACK_TO_HOME,
                            4,
                            1);
                            break;
                        // AI-802 and AI-802_P get a screen-specific dialog only on timeout.
                        case "AI-802":
                        case "AI-802_P":
                            BusinessErrornDialog_TimeOut(
                            MSG_CLOSE,
                            ERROR_DIALOG_BTN_BACK_TO_HOME,
                            2,
                            1);
                            break;
                        default:
                            base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                            break;
                    }
                    break;
                case (int)DTU401CPMsgError.DTU_ERR_HIGH_LOAD:
                    switch (aApiKey)
                    {
                        case "AI-114":
                            BusinessErrornDialog_HighLoad(
                            ERROR_DIALOG_BTN_BACK_TO_DETAIL,
                            ERROR_DIALOG_BTN_BACK_TO_HOME,
                            0,
                            1);
                            break;
                        case "AI-306":
                            BusinessErrornDialog_HighLoad(
                            MSG_CLOSE,
                            ERROR_DIALOG_BTN_BACK_TO_HOME,
                            4,
                            1);
                            break;
                        default:
                            base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                            break;
                    }
                    break;
                case (int)DTU401CPMsgError.DTU_ERR_CON_ERR:
                    switch (aApiKey)
                    {
                        case "AI-114":
                            BusinessErrornDialog_HighLoadError(
                            ERROR_DIALOG_BTN_BACK_TO_DETAIL,
                            ERROR_DIALOG_BTN_BACK_TO_HOME,
                            0,
                            1);
                            break;
                        case "AI-306":
                            BusinessErrornDialog_HighLoadError(
                            MSG_CLOSE,
                            ERROR_DIALOG_BTN_BACK_TO_HOME,
                            4,
                            1);
                            break;
                        default:
                            base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                            break;
                    }
                    break;
                case (int)DTU401CPMsgError.DTU_ERR_OTHER:
                    // The OTHER error kind gets a screen-specific dialog only when DtcIfdata.Ans
                    // is "3". Any other Ans goes to the base handler.
                    if (ifdata.Ans == "3")
                    {
                        switch (aApiKey)
                        {
                            case "AI-114":
                                BusinessErrornDialog_JRTicketServiceError(
                                ERROR_DIALOG_BTN_BACK_TO_DETAIL,
                                ERROR_DIALOG_BTN_BACK_TO_HOME,
                                0,
                                1);
                                break;
                            case "AI-306":
                                BusinessErrornDialog_JRTicketServiceError(
                                MSG_CLOSE,
                                ERROR_DIALOG_BTN_BACK_TO_HOME,
                                4,
                                1);
                                break;
                            default:
                                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                                break;
                        }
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

        #endregion //ErrorApiDialogResult

        #region DataStoreFunction

        /// <summary>
        /// Releases the model first, then clears the entity's properties and the picker rows before
        /// the base disposal. The fields are nulled, so no handler should run on this instance
        /// afterwards.
        /// </summary>
        public override void Dispose()
        {
            ModelInstance?.Dispose();
            ModelInstance = null;
            ClearProperty(_editFavoriteData);
            _editFavoriteData = null;
            _selectViewDialog?.Clear();
            _selectViewDialog = null;

            base.Dispose();
        }

        /// <summary>
        /// DtuSdfvrtより必要項目を抽出しMake
        /// </summary>
        private void MakeDataEntity()
        {
            // Builds a fresh entity on every call, so the IC card, membership and credit rows are
            // not duplicated when the load chain runs again after a system error.
            FavoriteConditionEditPageEntity entity = new();

            DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtuSdfvrt dtuSdfvrt = localDataStore.GetDataStore<DtuSdfvrt>();
            FavoriteData? favoriteData = null;
            // With no stored favourites, or none whose Id equals FavoritNo, the screen gets an
            // empty entity.
            if (dtuSdfvrt.FavoriteDatas != null && dtuSdfvrt.FavoriteDatas.Length != 0)
            {
                favoriteData = dtuSdfvrt.FavoriteDatas.ToList().Where(item => item.Id == scrStt.FavoritNo).FirstOrDefault();
                // Kept on the entity so later checks can compare against the stored favourite, for
                // example KippuKbn and the original name in CheckInputErrorMany. It stays null
                // when no Id matches.
                entity.favoriteData = favoriteData!;
                if (favoriteData != null)
                {
                    //お気に入り名称
                    entity.FavoriteName = favoriteData.FavoriteName;
                    // 発駅
                    entity.JEkiMei = favoriteData.JEkiMei;
                    // 着駅
                    entity.KEkiMei = favoriteData.KEkiMei;
                    // 採用経路
                    entity.RouteName = favoriteData.RouteName;
                    //  列車番号/便名
                    entity.TrainName = favoriteData.TrainName;
                    //出発時刻
                    entity.DateTimeOfUse = Functions
                                            .StringToDateTime(favoriteData.DepartureTime!, null)
                                            .ToString(DEPART_TIME_FORMAT);
                    // 到着時刻
                    entity.DateTimeOfArrival = Functions
                                                .StringToDateTime(favoriteData.ArrivalTime!, null)
                                                .ToString(ARRIVAL_TIME_FORMAT);
                    //大人人数
                    entity.Adult = favoriteData.Adults == null ? 0 : Functions.Toint(favoriteData.Adults);
                    //こども人数
                    entity.Child = favoriteData.Childs == null ? 0 : Functions.Toint(favoriteData.Childs);
                    //設備種別
                    Functions.ResultFacilityIconFileNameAndTextName resultObject = new(
                        favoriteData.TravelClassType!,
                        favoriteData.GranClassType!,
                        favoriteData.ExtraFacilityType!);
                    // Icon, title and sub text all come from one helper built from the three
                    // facility fields of the favourite.
                    entity.SeatIcon = resultObject.IconFileName;
                    entity.SeatTitle = resultObject.TextName;
                    entity.SeatComment = resultObject.SubText;
                    //利割種別
                    entity.WbSbt = favoriteData.WaribikiShubetsu;
                    //ICカード情報
                    if (favoriteData.KippuKbn == KIPPU_KBN_2)
                    {
                        // IC card rows are built only for KIPPU_KBN_2 tickets; for other kinds
                        // ICCardInformations stays empty. GetListJininKbn supplies one entry per
                        // traveller, adults first, each carrying its stored slot number.
                        SetUpICCard(this.GetListJininKbn(favoriteData), entity);
                    }
                    //会員番号
                    SetUpMemberNumber(favoriteData, entity);

                    // クレジット情報取得
                    SetDebitCardInfor(favoriteData, entity);
                }
            }

            // Assigning through the property raises PropertyChanged so the page rebinds to the new
            // entity.
            EditFavoriteData = entity;
        }

        /// <summary>
        /// お気に入り情報 (DTU_SDFVRT) を更新する。
        /// </summary>
        public void UpdateDtuSdfvrt()
        {
            AppSettings appSettings = localDataStore.GetDataStore<AppSettings>();
            DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtuSdfvrt dtuSdfvrtAll = localDataStore.GetDataStore<DtuSdfvrt>();
            // The business date is used only as UpdateTime, when the stored favourite has none.
            string nowDate = Functions.GetBusinessDate(appSettings);

            FavoriteData? favoriteData = null;
            if (dtuSdfvrtAll.FavoriteDatas != null && dtuSdfvrtAll.FavoriteDatas.Length != 0)
            {
                // Looks up by Id == FavoritNo, the same rule as MakeDataEntity.
                favoriteData = dtuSdfvrtAll.FavoriteDatas.ToList().Where(i => i.Id == scrStt.FavoritNo).FirstOrDefault();
            }
            // Receives at most this one favourite. At the end, the store's whole DtuSdfvrt is
            // replaced by an array holding only it, or an empty array when no Id matched. That is
            // the list in the store when PutFavoriteProcessing runs.
            List<FavoriteData> favoriteDatas = new();
            if (favoriteData != null)
            {
                // Fields the screen cannot edit are copied from the stored favourite. Only the
                // name, the IDi slots, the membership numbers and the card serial come from
                // EditFavoriteData.
                FavoriteData favorite = new();
                favorite.Id = favoriteData.Id;
                favorite.FavoriteOrder = favoriteData.FavoriteOrder;
                favorite.FavoriteName = EditFavoriteData.FavoriteName;
                favorite.Adults = favoriteData.Adults;
                favorite.Childs = favoriteData.Childs;
                favorite.JEkiCd = favoriteData.JEkiCd;
                favorite.JEkiMei = favoriteData.JEkiMei;
                favorite.KEkiCd = favoriteData.KEkiCd;
                favorite.KEkiMei = favoriteData.KEkiMei;
                favorite.TrainName = favoriteData.TrainName;
                favorite.TrainNo = favoriteData.TrainNo;
                favorite.DepartureTime = favoriteData.DepartureTime;
                favorite.ArrivalTime = favoriteData.ArrivalTime;
                favorite.TravelClassType = favoriteData.TravelClassType;
                favorite.SmokingSeatType = favoriteData.SmokingSeatType;
                favorite.ExtraFacilityType = favoriteData.ExtraFacilityType;
                favorite.FloorType = favoriteData.FloorType;
                favorite.GranClassType = favoriteData.GranClassType;
                favorite.WaribikiBunrui = favoriteData.WaribikiBunrui;
                favorite.OtokyusyoFlg = favoriteData.OtokyusyoFlg;
                favorite.WaribikiShubetsu = favoriteData.WaribikiShubetsu;
                favorite.RouteName = favoriteData.RouteName;
                favorite.RyoukinWaribiki = favoriteData.RyoukinWaribiki;
                favorite.RyoukinKikakuCd = favoriteData.RyoukinKikakuCd;
                favorite.WakuShu = favoriteData.WakuShu;
                favorite.WakuNo = favoriteData.WakuNo;
                #region Idi
                //*********Idi1************
                if (EditFavoriteData.ICCardInformations.Count > 0)
                {
                    // Six fixed slots (Idi to Idi5) take rows 0 to 5; rows past the sixth are
                    // ignored. A number is saved without its display spaces, so "ABCDE FGHI JKLM
                    // NOPQ" becomes "ABCDEFGHIJKLMNOPQ". An empty row leaves the number and
                    // nickname unassigned.
                    if (!string.IsNullOrEmpty(EditFavoriteData.ICCardInformations[0].ICCardNumber))
                    {
                        favorite.Idi = EditFavoriteData.ICCardInformations[0].ICCardNumber.Replace(" ", "");
                        favorite.IdiAisho = EditFavoriteData.ICCardInformations[0].NicknameOfICCard;
                    }
                    // Person kind: null for an empty row. Otherwise the stored IdiKbn wins, and
                    // only when none is stored is it derived from the row label. A label
                    // containing IDIKBN_ADULT gives 1 and one containing IDIKBN_CHILD gives 0; the
                    // child test runs second.
                    if(string.IsNullOrEmpty(EditFavoriteData.ICCardInformations[0].ICCardNumber))
                    {
                        favorite.IdiKbn = null;
                    }
                    else if (favoriteData.IdiKbn != null)
                    {
                        favorite.IdiKbn = favoriteData.IdiKbn;
                    }
                    else if (!string.IsNullOrEmpty(EditFavoriteData.ICCardInformations[0].ICCardNumber))
                    {
                        if (EditFavoriteData.ICCardInformations[0].PersonnelCategory!.Contains(IDIKBN_ADULT))
                        {
                            favorite.IdiKbn = ADULT_IDIKBN;
                        }
                        if (EditFavoriteData.ICCardInformations[0].PersonnelCategory!.Contains(IDIKBN_CHILD))
                        {
                            favorite.IdiKbn = CHILD_IDIKBN;
                        }
                    }
                }

                //*********Idi2************
                if (EditFavoriteData.ICCardInformations.Count > 1)
                {

                    // Row 1 follows the same rules into Idi1, IdiAisho1 and IdiKbn1. The blocks
                    // below repeat them for rows 2 to 5 into the numbered slots.
                    if (!string.IsNullOrEmpty(EditFavoriteData.ICCardInformations[1].ICCardNumber))
                    {
                        favorite.Idi1 = EditFavoriteData.ICCardInformations[1].ICCardNumber.Replace(" ", "");
                        favorite.IdiAisho1 = EditFavoriteData.ICCardInformations[1].NicknameOfICCard;
                    }
                    if(string.IsNullOrEmpty(EditFavoriteData.ICCardInformations[1].ICCardNumber))
                    {
                        favorite.IdiKbn1 = null;
                    }
                    else if (favoriteData.IdiKbn1 != null)
                    {
                        favorite.IdiKbn1 = favoriteData.IdiKbn1;
                    }
                    else if (!string.IsNullOrEmpty(EditFavoriteData.ICCardInformations[1].ICCardNumber))
                    {
                        if (EditFavoriteData.ICCardInformations[1].PersonnelCategory!.Contains(IDIKBN_ADULT))
                        {
                            favorite.IdiKbn1 = ADULT_IDIKBN;
                        }
                        if (EditFavoriteData.ICCardInformations[1].PersonnelCategory!.Contains(IDIKBN_CHILD))
                        {
                            favorite.IdiKbn1 = CHILD_IDIKBN;
                        }
                    }

                }

                //*********Idi3************
                if (EditFavoriteData.ICCardInformations.Count > 2)
                {
                    if (!string.IsNullOrEmpty(EditFavoriteData.ICCardInformations[2].ICCardNumber))
                    {
                        favorite.Idi2 = EditFavoriteData.ICCardInformations[2].ICCardNumber.Replace(" ", "");
                        favorite.IdiAisho2 = EditFavoriteData.ICCardInformations[2].NicknameOfICCard;
                    }
                    if(string.IsNullOrEmpty(EditFavoriteData.ICCardInformations[2].ICCardNumber))
                    {
                        favorite.IdiKbn2 = null;
                    }
                    else if (favoriteData.IdiKbn2 != null)
                    {
                        favorite.IdiKbn2 = favoriteData.IdiKbn2;
                    }
                    else if (!string.IsNullOrEmpty(EditFavoriteData.ICCardInformations[2].ICCardNumber))
                    {
                        if (EditFavoriteData.ICCardInformations[2].PersonnelCategory!.Contains(IDIKBN_ADULT))
                        {
                            favorite.IdiKbn2 = ADULT_IDIKBN;
                        }
                        if (EditFavoriteData.ICCardInformations[2].PersonnelCategory!.Contains(IDIKBN_CHILD))
                        {
                            favorite.IdiKbn2 = CHILD_IDIKBN;
                        }
                    }

                }

                //*********Idi4************
                if (EditFavoriteData.ICCardInformations.Count > 3)
                {
                    if (!string.IsNullOrEmpty(EditFavoriteData.ICCardInformations[3].ICCardNumber))
                    {
                        favorite.Idi3 = EditFavoriteData.ICCardInformations[3].ICCardNumber.Replace(" ", "");
                        favorite.IdiAisho3 = EditFavoriteData.ICCardInformations[3].NicknameOfICCard;
                    }
                    if(string.IsNullOrEmpty(EditFavoriteData.ICCardInformations[3].ICCardNumber))
                    {
                        favorite.IdiKbn3 = null;
                    }
                    else if (favoriteData.IdiKbn3 != null)
                    {
                        favorite.IdiKbn3 = favoriteData.IdiKbn3;
                    }
                    else if (!string.IsNullOrEmpty(EditFavoriteData.ICCardInformations[3].ICCardNumber))
                    {
                        if (EditFavoriteData.ICCardInformations[3].PersonnelCategory!.Contains(IDIKBN_ADULT))
                        {
                            favorite.IdiKbn3 = ADULT_IDIKBN;
                        }
                        if (EditFavoriteData.ICCardInformations[3].PersonnelCategory!.Contains(IDIKBN_CHILD))
                        {
                            favorite.IdiKbn3 = CHILD_IDIKBN;
                        }
                    }
                }

                //*********Idi5************
                if (EditFavoriteData.ICCardInformations.Count > 4)
                {
                    if (!string.IsNullOrEmpty(EditFavoriteData.ICCardInformations[4].ICCardNumber))
                    {
                        favorite.Idi4 = EditFavoriteData.ICCardInformations[4].ICCardNumber.Replace(" ", "");
                        favorite.IdiAisho4 = EditFavoriteData.ICCardInformations[4].NicknameOfICCard;
                    }
                    if(string.IsNullOrEmpty(EditFavoriteData.ICCardInformations[4].ICCardNumber))
                    {
                        favorite.IdiKbn4 = null;
                    }
                    else if (favoriteData.IdiKbn4 != null)
                    {
                        favorite.IdiKbn4 = favoriteData.IdiKbn4;
                    }
                    else if (!string.IsNullOrEmpty(EditFavoriteData.ICCardInformations[4].ICCardNumber))
                    {
                        if (EditFavoriteData.ICCardInformations[4].PersonnelCategory!.Contains(IDIKBN_ADULT))
                        {
                            favorite.IdiKbn4 = ADULT_IDIKBN;
                        }
                        if (EditFavoriteData.ICCardInformations[4].PersonnelCategory!.Contains(IDIKBN_CHILD))
                        {
                            favorite.IdiKbn4 = CHILD_IDIKBN;
                        }
                    }
                }

                //*********Idi6************
                if (EditFavoriteData.ICCardInformations.Count > 5)
                {
                    if (!string.IsNullOrEmpty(EditFavoriteData.ICCardInformations[5].ICCardNumber))
                    {
                        favorite.Idi5 = EditFavoriteData.ICCardInformations[5].ICCardNumber.Replace(" ", "");
                        favorite.IdiAisho5 = EditFavoriteData.ICCardInformations[5].NicknameOfICCard;
                    }
                    if(string.IsNullOrEmpty(EditFavoriteData.ICCardInformations[5].ICCardNumber))
                    {
                        favorite.IdiKbn5 = null;
                    }
                    else 
                    if (favoriteData.IdiKbn5 != null) 
                    {
                        favorite.IdiKbn5 = favoriteData.IdiKbn5;
                    }
                    else if (!string.IsNullOrEmpty(EditFavoriteData.ICCardInformations[5].ICCardNumber))
                    {
                        if (EditFavoriteData.ICCardInformations[5].PersonnelCategory!.Contains(IDIKBN_ADULT))
                        {
                            favorite.IdiKbn5 = ADULT_IDIKBN;
                        }
                        if (EditFavoriteData.ICCardInformations[5].PersonnelCategory!.Contains(IDIKBN_CHILD))
                        {
                            favorite.IdiKbn5 = CHILD_IDIKBN;
                        }
                    }
                }
                #endregion
                #region OtokyuNo
                // Membership numbers are trimmed and written from rows 0 to 5 into OtokyuNo to
                // OtokyuNo5, row i into slot i. A favourite loaded with an empty early slot
                // therefore saves its numbers moved up, because LstOtokyuNo compacted them on
                // load.
                if (EditFavoriteData.HolidayClubs.Count > 0)
                {
                    favorite.OtokyuNo = EditFavoriteData.HolidayClubs[0].MembershipNumber.Trim();
                }
                if (EditFavoriteData.HolidayClubs.Count > 1)
                {
                    favorite.OtokyuNo1 = EditFavoriteData.HolidayClubs[1].MembershipNumber.Trim();
                }
                if (EditFavoriteData.HolidayClubs.Count > 2)
                {
                    favorite.OtokyuNo2 = EditFavoriteData.HolidayClubs[2].MembershipNumber.Trim();
                }
                if (EditFavoriteData.HolidayClubs.Count > 3)
                {
                    favorite.OtokyuNo3 = EditFavoriteData.HolidayClubs[3].MembershipNumber.Trim();
                }
                if (EditFavoriteData.HolidayClubs.Count > 4)
                {
                    favorite.OtokyuNo4 = EditFavoriteData.HolidayClubs[4].MembershipNumber.Trim();
                }
                if (EditFavoriteData.HolidayClubs.Count > 5)
                {
                    favorite.OtokyuNo5 = EditFavoriteData.HolidayClubs[5].MembershipNumber.Trim();
                }
                #endregion
                #region Debit
                // The first ticked card supplies CardCnt. With none ticked, CardCnt is left
                // unassigned rather than copied from the stored favourite.
                if (EditFavoriteData.CreditCards.Where(i => i.IsCreditCardIsChecked).FirstOrDefault() != null)
                {
                    favorite.CardCnt = EditFavoriteData.CreditCards
                                       .Where(i => i.IsCreditCardIsChecked)
                                       .FirstOrDefault()!.CardCnt;
                }
                #endregion
                // Keeps the stored update time, and uses the business date only when it is empty.
                favorite.UpdateTime = string.IsNullOrEmpty(favoriteData.UpdateTime) ? nowDate : favoriteData.UpdateTime;
                favorite.Joge = favoriteData.Joge;
                favorite.TrainKana = favoriteData.TrainKana;
                favorite.KippuKbn = favoriteData.KippuKbn;
                favoriteDatas.Add(favorite);
            }
            DtuSdfvrt dtuSdfvrt = new()
            {
                FavoriteDatas = favoriteDatas.ToArray()
            };
            // Overwrites the favourite list in the store with the array built above.
            localDataStore.SetDataStore(dtuSdfvrt);
        }

        /// <summary>
        /// 会員窓口処理情報 (DTA_OKKCHK) を更新する。
        /// </summary>
        public void UpdateDtaOKKchk()
        {
            // Builds the membership-check request from the stored favourite and the membership
            // rows on screen. OnConfirmProcessing calls it only when WaribikiBunrui is "1".
            DtuSdfvrt dtuSdfvrt = localDataStore.GetDataStore<DtuSdfvrt>();
            DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();
            FavoriteData? favoriteData = null;
            if (dtuSdfvrt.FavoriteDatas != null && dtuSdfvrt.FavoriteDatas.Length != 0)
            {
                favoriteData = dtuSdfvrt.FavoriteDatas.ToList().Where(i => i.Id == scrStt.FavoritNo).FirstOrDefault();
            }
            DtaOKKchk dtaOKKchk = localDataStore.GetDataStore<DtaOKKchk>();

            // The ?. lets a missing favourite reach the default case. Below, the member count and
            // MaxCnt both equal adults plus children, so Adults "2" and Childs "1" give 3. The
            // boarding date is DtaSVDate's server date, parsed as yyyyMMddHHmmss, plus one day,
            // formatted yyyyMMdd; AddDays rolls over month and year ends.
            switch (favoriteData?.OtokyusyoFlg)
            {
                case "1"://利割Ⅰ
                    dtaOKKchk.Ryowari = RYOWARI_Middle.ToString();
                    break;
                case "2"://利割Ⅱ
                    dtaOKKchk.Ryowari = RYOWARI_Jipangu.ToString();
                    break;
                default:
                    dtaOKKchk.Ryowari = string.Empty;
                    break;
            }
            //お気に入りデータから設定
            dtaOKKchk.OtokyuKaiinNoCnt = Functions.Toint(favoriteData.Adults) + Functions.Toint(favoriteData.Childs);
            
            //注：会員番号窓口処理は翌日の処理しかできないため翌日の日付を設定する。
            dtaOKKchk.Jousyayymmdd  = Functions.StringToDateTime(localDataStore.GetDataStore<DtaSVDate>().SvDate!, "yyyyMMddHHmmss").AddDays(1).ToString("yyyyMMdd");

            //会員番号数
            dtaOKKchk.MaxCnt = Functions.Toint(favoriteData.Adults) + Functions.Toint(favoriteData.Childs);
            
            dtaOKKchk.OpCode = null;

            //会員番号
            List<OKKchkOtokyuKaiinNo> lstOKKchk = new List<OKKchkOtokyuKaiinNo>();
            // Numbers are stored as typed, without the Trim that UpdateDtuSdfvrt applies, and only
            // while the membership section is visible; otherwise an empty array is stored.
            if(EditFavoriteData.IsVisiableHolidayClubs && EditFavoriteData.HolidayClubs != null)
            {
                foreach (var holidayClub in EditFavoriteData.HolidayClubs)
                {
                    OKKchkOtokyuKaiinNo okkOtokyu = new OKKchkOtokyuKaiinNo();
                    okkOtokyu.OtokyuKaiinNo = holidayClub.MembershipNumber;
                    lstOKKchk.Add(okkOtokyu);

                }
            }
            dtaOKKchk.OtokyuKaiinNos = lstOKKchk.ToArray();

            localDataStore.SetDataStore(dtaOKKchk);
        }

        /// <summary>
        /// 前画面IDを設定する。
        /// </summary>
        public void SetPrevScreenID()
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtaScreen dtaScreen = localDataStore.GetDataStore<DtaScreen>();

            // Copies TransitionParent into PrevScreenId and records this screen as the one issuing
            // the request. OnConfirmProcessing calls it after UpdateDtaOKKchk and before the
            // membership check.
            dtaScreen.PrevScreenId = dtaScrStt.TransitionParent;
            dtaScreen.IfExecSscreenId = ScreenId.FAVORITE_CONDOTION_EDIT_ID;
            localDataStore.SetDataStore(dtaScreen);
        }

        /// <summary>
        /// 画面状態保持情報を更新する。
        /// </summary>
        /// <param name="aEventName"></param>
        public void SetScreenStateInformation(string aEventName)
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // Both recognised event names set the transition parent to this screen. Any other name
            // writes DtaScrStt back unchanged.
            switch (aEventName)
            {
                case nameof(OnBackClicked):
                    dtaScrStt.TransitionParent = ScreenId.FAVORITE_CONDOTION_EDIT_ID;
                    break;
                case nameof(OnConfirmClicked):
                    // 遷移元画面IDを設定する
                    dtaScrStt.TransitionParent = ScreenId.FAVORITE_CONDOTION_EDIT_ID;
                    break;
            }
            localDataStore.SetDataStore(dtaScrStt);
        }

        /// <summary>
        /// ユーザ情報 (DTU_RUSER) を更新する。
        /// </summary>
        public void SetDtuRuser()
        {
            // Called at the start of CallBackBusinessDateProcessing, so these flags are in place
            // before the member information request.
            DtuRuser dtuRuser = localDataStore.GetDataStore<DtuRuser>();
            dtuRuser.IcYohi = DTURUSER_ICYOHI_YES;
            dtuRuser.CsYohi = DTURUSER_CSYOHI_YES;
            dtuRuser.WariYohi = DTURUSER_WARIYOHI_YES;
            dtuRuser.MailYohi = DTURUSER_MAILYOHI_YES;
            dtuRuser.KihonYohi = DTURUSER_KIHONYOHI_YES;
            dtuRuser.PointzandakaYohi = DTURUSER_POINTZANDAKAYOHI_NO;
            localDataStore.SetDataStore(dtuRuser);
        }

        /// <summary>
        /// 操作ログを頭出しする。
        /// </summary>
        /// <param name="entity"></param>
        private void SetDtcIfdata(FavoriteConditionEditPageEntity entity)
        {
            DtcIfdata dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();
            // Prepares the operation log for the confirm action. It holds a millisecond timestamp,
            // the previous, current and next screen ids, the new name, the joined IDi numbers, the
            // joined membership numbers and the chosen card serial.
            OperationLog operationLog = new();
            operationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
            operationLog.PrevScreenName = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;
            operationLog.ScreenName = ScreenId.FAVORITE_CONDOTION_EDIT_ID;
            operationLog.NextScreenName = ScreenId.FAVORITE_DETAIL_ID;
            operationLog.OperationName = OPE_LOG_CONFIRM_CONTENT_BUTTON_PUSH;
            operationLog.Param01 = OPE_LOG_CONFIRM_CONTENT;
            operationLog.Param02 = entity.FavoriteName;
            operationLog.Param03 = JoinIDiNumber(entity);
            operationLog.Param04 = JoinAdultHolidayClubMembershipNumber(entity);
            // Only a card that is both enabled and ticked is logged, so rows with
            // IsCreditCardIsEnabled false are skipped. With no match, Param05 is null.
            operationLog.Param05 = entity.CreditCards?.Where(x => x.IsCreditCardIsEnabled && x.IsCreditCardIsChecked)
                                                     .FirstOrDefault()?.CardCnt;

            // The log is kept inside DtcIfdata. EventCallBusinessDateProcessing carries
            // OperationLog across its reset, while the other resets replace DtcIfdata completely.
            dtcIfdata.OperationLog = operationLog;
            localDataStore.SetDataStore(dtcIfdata);
        }

        /// <summary>
        /// IDi番号を区切り文字で連結する。
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private string JoinIDiNumber(FavoriteConditionEditPageEntity entity)
        {
            string result = string.Empty;
            // Reads no more than six rows, skips empty numbers and strips display spaces. For
            // example, rows "ABCD EFGH", "" and "IJKL" give "ABCDEFGH|IJKL". The trailing
            // separator is trimmed, and no numbers gives an empty string.
            for (int i = 0; i < entity.ICCardInformations.Count && i < 6; i++)
            {
                if (!string.IsNullOrEmpty(entity.ICCardInformations[i].ICCardNumber))
                {
                    result += entity.ICCardInformations[i].ICCardNumber!.Replace(" ", "") + "|";
                }
            }
            return result.TrimEnd('|');
        }

        /// <summary>
        /// 会員番号を区切り文字で連結する。
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private string JoinAdultHolidayClubMembershipNumber(FavoriteConditionEditPageEntity entity)
        {
            string result = string.Empty;
            // Joins membership rows the same way as JoinIDiNumber but keeps spaces, so "1234567"
            // and "7654321" give "1234567|7654321".
            for (int i = 0; i < entity.HolidayClubs.Count && i < 6; i++)
            {
                if (!string.IsNullOrEmpty(entity.HolidayClubs[i].MembershipNumber))
                {
                    result += entity.HolidayClubs[i].MembershipNumber + "|";
                }
            }
            return result.TrimEnd('|');
        }

        /// <summary>
        /// 画面状態保持情報のエラーコード連番を設定する。
        /// </summary>
        /// <param name="aErrorCodeRenban"></param>
        private void SetDtaScrSttErrorCodeRenban(string aErrorCodeRenban)
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // Error serial stored in the screen state; CheckHolidayClubMember sets a different
            // serial for each judgement code.
            dtaScrStt.ErrCodeRenban = aErrorCodeRenban;
            localDataStore.SetDataStore(dtaScrStt);
        }

        #endregion DataStoreFunction

        #region OtherFunction

        public bool JudgeFavoriteInfoEdit(FavoriteConditionEditPageEntity entity)
        {
            DtuSdfvrt dtuSdfvrt = localDataStore.GetDataStore<DtuSdfvrt>();
            DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();

            // Finds the stored favourite by Id, like MakeDataEntity, and returns true at the first
            // difference. The order is name, counts, stations, train, times, discount kind, route,
            // IDi rows, membership rows, then card.
            FavoriteData favoriteData = dtuSdfvrt.FavoriteDatas.Where(x => x.Id == scrStt.FavoritNo).FirstOrDefault()!;
            // A text field counts as edited only when the stored value is non-empty and differs,
            // so a favourite saved with an empty name never reports a name change. The adult and
            // child counts below are compared with == against the entity's numbers.
            if (!string.IsNullOrEmpty(favoriteData.FavoriteName) && !favoriteData.FavoriteName.Equals(entity.FavoriteName))
            {
                return true;
            }
            //お気に入り詳細 : 大人のみの場合
            if (!(favoriteData.Adults == entity.Adult))
            {
                return true;
            }

            //お気に入り詳細 : こどものみの場合
            if (!(favoriteData.Childs == entity.Child))
            {
                return true;
            }
            //お気に入り詳細「発駅」に編集が行われた場合
            if (!string.IsNullOrEmpty(favoriteData.JEkiMei) && !favoriteData.JEkiMei.Equals(entity.JEkiMei))
            {
                return true;
            }

            //お気に入り詳細「着駅」に編集が行われた場合
            if (!string.IsNullOrEmpty(favoriteData.KEkiMei) && !favoriteData.KEkiMei.Equals(entity.KEkiMei))
            {
                return true;
            }

            //お気に入り詳細「便名」に編集が行われた場合
            if (!string.IsNullOrEmpty(favoriteData.TrainName) && !favoriteData.TrainName.Equals(entity.TrainName))
            {
                return true;
            }

            //お気に入り詳細「出発時刻」に編集が行われた場合
            if (!string.IsNullOrEmpty(favoriteData.DepartureTime))
            {
                // Rebuilt with the same StringToDateTime call and DEPART_TIME_FORMAT as
                // MakeDataEntity, so an unchanged time compares equal. The custom format copies
                // the kanji suffix literally, so 07:05 becomes "07:05出発".
                string timeEdit = Functions.StringToDateTime(favoriteData.DepartureTime!, null).ToString(DEPART_TIME_FORMAT);
                if (!string.Equals(timeEdit, entity.DateTimeOfUse))
                {
                    return true;
                }
            }

            //お気に入り詳細「着時刻」に編集が行われた場合
            if (!string.IsNullOrEmpty(favoriteData.ArrivalTime))
            {
                // Same rebuild for the arrival time, with ARRIVAL_TIME_FORMAT.
                string ArrivalEdit = Functions.StringToDateTime(favoriteData.ArrivalTime!, null).ToString(ARRIVAL_TIME_FORMAT);
                if (!string.Equals(ArrivalEdit, entity.DateTimeOfArrival))
                {
                    return true;
                }
            }

            //お気に入り詳細「割引種別」に編集が行われた場合
            if (!string.IsNullOrEmpty(favoriteData.WaribikiShubetsu) && !favoriteData.WaribikiShubetsu.Equals(entity.WbSbt))
            {
                return true;
            }

            //採用経路「経路名」に編集が行われた場合
            if (!string.IsNullOrEmpty(favoriteData.RouteName) && !favoriteData.RouteName.Equals(entity.RouteName))
            {
                return true;
            }

            #region Idi
            //お気に入り詳細「IDi情報」に編集が行われた場合(IDi情報1人目)
            if (entity.ICCardInformations.Count > 0)
            {
                // A row counts as changed only when both its raw number and its space-stripped
                // form differ from the stored slot. The spaced display form "ABCDE FGHI JKLM NOPQ"
                // against a stored "ABCDEFGHIJKLMNOPQ" is therefore not an edit. A cleared row
                // (null) matches a stored slot that is null or empty.
                string idi = string.Empty;
                if (!string.IsNullOrEmpty(entity.ICCardInformations[0].ICCardNumber))
                {
                    idi = entity.ICCardInformations[0].ICCardNumber.Replace(" ", "");
                }
                if ((!(entity.ICCardInformations[0].ICCardNumber == favoriteData.Idi)
                    && !idi.Equals(favoriteData.Idi)))
                {
                    return true;
                }
            }
            //お気に入り詳細「IDi情報」に編集が行われた場合(IDi情報2人目)
            if (entity.ICCardInformations.Count > 1)
            {
                // Second row against Idi1; the remaining rows follow the same rule up to Idi5.
                string idi = string.Empty;
                if (!string.IsNullOrEmpty(entity.ICCardInformations[1].ICCardNumber))
                {
                    idi = entity.ICCardInformations[1].ICCardNumber.Replace(" ", "");
                }
                if ((!(entity.ICCardInformations[1].ICCardNumber == favoriteData.Idi1))
                    && !idi.Equals(favoriteData.Idi1))
                {
                    return true;
                }
            }

            //お気に入り詳細「IDi情報」に編集が行われた場合(IDi情報3人目)
            if (entity.ICCardInformations.Count > 2)
            {
                string idi = string.Empty;
                if (!string.IsNullOrEmpty(entity.ICCardInformations[2].ICCardNumber))
                {
                    idi = entity.ICCardInformations[2].ICCardNumber.Replace(" ", "");
                }
                if ((!(entity.ICCardInformations[2].ICCardNumber == favoriteData.Idi2))
                    && !idi.Equals(favoriteData.Idi2))
                {
                    return true;
                }
            }

            //お気に入り詳細「IDi情報」に編集が行われた場合(IDi情報4人目)
            if (entity.ICCardInformations.Count > 3)
            {
                string idi = string.Empty;
                if (!string.IsNullOrEmpty(entity.ICCardInformations[3].ICCardNumber))
                {
                    idi = entity.ICCardInformations[3].ICCardNumber.Replace(" ", "");
                }
                if ((!(entity.ICCardInformations[3].ICCardNumber == favoriteData.Idi3))
                    && !idi.Equals(favoriteData.Idi3))
                {
                    return true;
                }
            }

            //お気に入り詳細「IDi情報」に編集が行われた場合(IDi情報5人目)
            if (entity.ICCardInformations.Count > 4)
            {
                string idi = string.Empty;
                if (!string.IsNullOrEmpty(entity.ICCardInformations[4].ICCardNumber))
                {
                    idi = entity.ICCardInformations[4].ICCardNumber.Replace(" ", "");
                }
                if ((!(entity.ICCardInformations[4].ICCardNumber == favoriteData.Idi4))
                    && !idi.Equals(favoriteData.Idi4))
                {
                    return true;
                }
            }

            //お気に入り詳細「IDi情報」に編集が行われた場合(IDi情報6人目)
            if (entity.ICCardInformations.Count > 5)
            {
                string idi = string.Empty;
                if (!string.IsNullOrEmpty(entity.ICCardInformations[5].ICCardNumber))
                {
                    idi = entity.ICCardInformations[5].ICCardNumber.Replace(" ", "");
                }
                if ((!(entity.ICCardInformations[5].ICCardNumber == favoriteData.Idi5))
                    && !idi.Equals(favoriteData.Idi5))
                {
                    return true;
                }
            }

            #endregion
            #region Otokyu
            //お気に入り詳細「会員番号」に編集が行われた場合(大人人数お気に入り登録時)
            if (entity.HolidayClubs.Count > 0 && !string.IsNullOrEmpty(entity.HolidayClubs[0].MembershipNumber)
                && !entity.HolidayClubs[0].MembershipNumber.Equals(favoriteData.OtokyuNo))
            {
                // A membership row counts as edited only when it is non-empty and differs from its
                // slot. Emptying a number is therefore not reported, and rows past the sixth are
                // not compared.
                return true;
            }
            //お気に入り詳細「会員番号」に編集が行われた場合(2人目登録時)
            if (entity.HolidayClubs.Count > 1 && !string.IsNullOrEmpty(entity.HolidayClubs[1].MembershipNumber)
                && !entity.HolidayClubs[1].MembershipNumber.Equals(favoriteData.OtokyuNo1))
            {
                return true;
            }

            //お気に入り詳細「会員番号」に編集が行われた場合(3人目登録時)
            if (entity.HolidayClubs.Count > 2 && !string.IsNullOrEmpty(entity.HolidayClubs[2].MembershipNumber)
                && !entity.HolidayClubs[2].MembershipNumber.Equals(favoriteData.OtokyuNo2))
            {
                return true;
            }

            //お気に入り詳細「会員番号」に編集が行われた場合(4人目登録時)
            if (entity.HolidayClubs.Count > 3 && !string.IsNullOrEmpty(entity.HolidayClubs[3].MembershipNumber)
                && !entity.HolidayClubs[3].MembershipNumber.Equals(favoriteData.OtokyuNo3))
            {
                return true;
            }
            //お気に入り詳細「会員番号」に編集が行われた場合(5人目登録時)
            if (entity.HolidayClubs.Count > 4 && !string.IsNullOrEmpty(entity.HolidayClubs[4].MembershipNumber)
                && !entity.HolidayClubs[4].MembershipNumber.Equals(favoriteData.OtokyuNo4))
            {
                return true;
            }

            //お気に入り詳細「会員番号」に編集が行われた場合(6人目登録時)
            if (entity.HolidayClubs.Count > 5 && !string.IsNullOrEmpty(entity.HolidayClubs[5].MembershipNumber)
                && !entity.HolidayClubs[5].MembershipNumber.Equals(favoriteData.OtokyuNo5))
            {
                return true;
            }
            #endregion
            #region Debit
            //お気に入り詳細「クレジットカード」に編集が行われた場合(クレジット通番)
            FavoriteConditionEditPageEntity.CreditCard? selectedCredit = entity.CreditCards!.Where(x => x.IsCreditCardIsChecked).FirstOrDefault();
            // Only a ticked card with a non-empty serial is compared, so unticking every card
            // reports no change.
            if(selectedCredit != null && !string.IsNullOrEmpty(selectedCredit.CardCnt))
            {
                if (favoriteData.CardCnt != selectedCredit.CardCnt)
                {
                    return true;
                }
            }
            #endregion
            // No compared field differs; entity state outside the fields above is not part of this
            // check.
            return false;
        }

        /// <summary>
        /// メンバーシップ番号のチェック	
        /// </summary>
        /// <returns></returns>
        private string CheckHolidayClubMember()
        {
            // Reads the results stored by the membership check and matches them to HolidayClubs by
            // position. The result array must follow the order of the rows that UpdateDtaOKKchk
            // wrote.
            DtaOKKrst okkRst = localDataStore.GetDataStore<DtaOKKrst>();
            for (int i = 0; i < (okkRst.OtokyuKaiinNos?.Length ?? 0); i++)
            {
                if(okkRst.OtokyuKaiinNos != null && okkRst.OtokyuKaiinNos.Length != 0)
                {
                    if (string.Equals(okkRst.OtokyuKaiinNos![i].HanteiKbn, HANTEIKBN_NORMAL))
                    {
                        continue;
                    }
                }
                // Stops at the first non-normal entry: it stores the serial, sets that row's error
                // flag and message, and returns the message. For example, a second row judged
                // HANTEIKBN_NORECORD gets the COMMENT_ID_18139 text formatted with "2人目". Unknown
                // codes fall through and the loop moves on; an empty result means every entry
                // passed.
                switch ( okkRst.OtokyuKaiinNos == null || okkRst.OtokyuKaiinNos.Length < 1 ? string.Empty : okkRst.OtokyuKaiinNos[i].HanteiKbn)
                {
                    case HANTEIKBN_NORECORD:
                        SetDtaScrSttErrorCodeRenban("8009");
                        EditFavoriteData.HolidayClubs[i].IsVisibleError = true;
                        EditFavoriteData.HolidayClubs[i].Error = string.Format(GetCommentString(CommentId.COMMENT_ID_18139),
                                                                                (i + 1).ToString() + ERROR_STRING_NUMBER);
                        return EditFavoriteData.HolidayClubs[i].Error;
                    case HANTEIKBN_TYPEMISMATCH:
                        SetDtaScrSttErrorCodeRenban("8010");
                        EditFavoriteData.HolidayClubs[i].IsVisibleError = true;
                        EditFavoriteData.HolidayClubs[i].Error = string.Format(GetCommentString(CommentId.COMMENT_ID_18140),
                                                                                (i + 1).ToString() + ERROR_STRING_NUMBER);
                        return EditFavoriteData.HolidayClubs[i].Error;
                    case HANTEIKBN_EXPIRED:
                        SetDtaScrSttErrorCodeRenban("8011");
                        EditFavoriteData.HolidayClubs[i].IsVisibleError = true;
                        EditFavoriteData.HolidayClubs[i].Error = string.Format(GetCommentString(CommentId.COMMENT_ID_18141),
                                                                                (i + 1).ToString() + ERROR_STRING_NUMBER);
                        return EditFavoriteData.HolidayClubs[i].Error;
                }

            }

            return string.Empty;
        }

        /// <summary>
        /// 入力チェック
        /// </summary>
        /// <param name="aEntity"></param>
        /// <returns></returns>
        public bool InputCheck(FavoriteConditionEditPageEntity aEntity)
        {
            // Checks the name before the membership numbers and stops at the first failure, so
            // membership errors stay as they were while the name is invalid.
            bool check = false;
            //お気に入り名入力チェック
            if (!CheckFavoriteName(aEntity))
            {
                return check;
            }

            //会員番号入力チェック
            if (!CheckHolidayClubMembershipNumber(aEntity))
            {
                return check;
            }

            check = true;
            return check;
        }

        /// <summary>
        /// お気に入り名入力チェック
        /// </summary>
        /// <param name="aEntity"></param>
        /// <returns></returns>
        private bool CheckFavoriteName(FavoriteConditionEditPageEntity aEntity)
        {
            bool check = false;
            // Each failing rule writes its message into the backing field, raises the error flag
            // and returns false; success clears both. Empty names get COMMENT_ID_18007 and
            // over-long names COMMENT_ID_18008. The prohibited-string, CP932 and half-width-kana
            // rules share COMMENT_ID_18026.
            CommentSetting commentSetting = localDataStore.GetDataStore<CommentSetting>();
            //・[メッセージ]＝「C018007」の メッセージ内容。
            if (string.IsNullOrEmpty(aEntity.FavoriteName))
            {
                _editFavoriteData.FavoriteNameErrorMessage = commentSetting.GetCommentStore(CommentId.COMMENT_ID_18007);
                _editFavoriteData.IsErrorFavoriteName = true;
                return check;
            }

            // The limit passed is MAX_CHARACTER_COUNT + 1, that is 33; how length is measured
            // against it is decided inside Functions.InputRangeCheck.
            if (!Functions.InputRangeCheck(aEntity.FavoriteName, (MAX_CHARACTER_COUNT + 1)))
            {
                //・[メッセージ]＝「C018008」の メッセージ内容。
                _editFavoriteData.FavoriteNameErrorMessage = commentSetting.GetCommentStore(CommentId.COMMENT_ID_18008);
                _editFavoriteData.IsErrorFavoriteName = true;
                return check;
            }

            // 入力値チェック１：SP申し受け情報チェック
            if (!StringUtil.CheckProhibitedString(aEntity.FavoriteName))
            {
                _editFavoriteData.FavoriteNameErrorMessage = commentSetting.GetCommentStore(CommentId.COMMENT_ID_18026);
                _editFavoriteData.IsErrorFavoriteName = true;
                return check;
            }


            // 入力値チェック２：文字符号変換情報チェック
            if (!StringUtil.CheckCP932(aEntity.FavoriteName))
            {
                _editFavoriteData.FavoriteNameErrorMessage = commentSetting.GetCommentStore(CommentId.COMMENT_ID_18026);
                _editFavoriteData.IsErrorFavoriteName = true;
                return check;
            }

            // 入力値チェック３：半角カナ文字列チェック 
            if (StringUtil.IsHarfKanaIString(aEntity.FavoriteName))
            {
                _editFavoriteData.FavoriteNameErrorMessage = commentSetting.GetCommentStore(CommentId.COMMENT_ID_18026);
                _editFavoriteData.IsErrorFavoriteName = true;
                return check;
            }

            _editFavoriteData.FavoriteNameErrorMessage = string.Empty;
            _editFavoriteData.IsErrorFavoriteName = false;
            check = true;
            return check;
        }

        /// <summary>
        /// 会員番号入力チェック
        /// </summary>
        /// <param name="aEntity"></param>
        /// <returns></returns>
        private bool CheckHolidayClubMembershipNumber(FavoriteConditionEditPageEntity aEntity)
        {
            bool check = false;
            // Every row before the first failure has its error cleared. The failing row gets the
            // message and the loop stops, so later rows keep their old error state. With no rows
            // the check passes.
            for (int i = 0; i < aEntity.HolidayClubs.Count; i++)
            {
                string strCheck = CheckInputEntry(aEntity.HolidayClubs[i].MembershipNumber, i + 1);
                if (strCheck != string.Empty)
                {
                    aEntity.HolidayClubs[i].IsVisibleError = true;
                    aEntity.HolidayClubs[i].Error = strCheck;
                    return check;
                }
                else
                {
                    aEntity.HolidayClubs[i].IsVisibleError = false;
                    aEntity.HolidayClubs[i].Error = string.Empty;
                }
            }
            check = true;
            return check;
        }

        /// <summary>
        /// 確定ボタン押下時、複数座席場合、入力チェック
        /// </summary>
        /// <param name="aEntity"></param>
        /// <returns></returns>
        private string CheckInputErrorMany(FavoriteConditionEditPageEntity aEntity)
        {
            string ret = string.Empty;

            #region 1.お気に入り名：お気に入り名入力チェック
            // The duplicate-name search runs only when the name differs from the stored one, so
            // saving an unchanged name never collides with itself.
            if (aEntity.favoriteData.FavoriteName != aEntity.FavoriteName && CheckFavoriteNameInfo(aEntity))
            {
                ret = GetCommentString(CommentId.COMMENT_ID_18009) + "\n";
                return ret;
            }
            #endregion

            // IDi checks apply only to KIPPU_KBN_2 tickets, in the order duplicate, missing, then
            // person kind. The first failing check returns its message followed by a newline.
            if (aEntity.favoriteData.KippuKbn == KIPPU_KBN_2)
            {
                #region 2.IDi情報：IDi重複情報チェック
                if (CheckDuplicationIDiInfo(aEntity))
                {
                    ret = GetCommentString(CommentId.COMMENT_ID_18011) + "\n";
                    return ret;
                }
                #endregion

                #region 3.IDi情報：IDi未入力チェック
                if (CheckNoNumberIDiInfo(aEntity))
                {
                    ret += GetCommentString(CommentId.COMMENT_ID_18010) + "\n";
                    return ret;
                }
                #endregion

                #region 4.IDi情報：IDi人別区分チェック
                if (CheckCountIDiInfo(aEntity))
                {
                    ret = GetCommentString(CommentId.COMMENT_ID_18120) + "\n";
                    return ret;
                }
                #endregion
            }

            #region 5.会員：会員番号重複チェック
            // Membership checks run for every ticket kind: numbers must not repeat, and every row
            // must be filled. An empty result means all checks passed.
            if (CheckDuplicationMenberShip(aEntity))
            {
                ret += GetCommentString(CommentId.COMMENT_ID_18159) + "\n";
                return ret;
            }
            #endregion

            #region 6.会員：会員番号未入力チェック
            if (CheckNoNumberMenberShip(aEntity))
            {
                ret += GetCommentString(CommentId.COMMENT_ID_18032);
                return ret;
            }
            #endregion
            return ret;
        }

        /// <summary>
        /// 会員番号入力チェック
        /// </summary>
        /// <param name="aTargetStr"></param>
        /// <param name="aIndexStr"></param>
        /// <returns></returns>
        public string CheckInputEntry(string aTargetStr, int aIndexStr)
        {
            string ret = string.Empty;
            // Rules run in the order empty, length, then digits only, and the first failure's
            // message is returned. The first two embed the row label, so row 3 gives "3人目", while
            // the digit message takes no argument. An empty string means the number is valid.
            if (string.IsNullOrEmpty(aTargetStr))
            {
                ret = string.Format(GetCommentString(CommentId.COMMENT_ID_10007), aIndexStr.ToString() + ERROR_STRING_NUMBER);
                return ret;
            }

            if (!string.IsNullOrEmpty(aTargetStr) && aTargetStr.Length != Functions.ToInt(ERROR_CHECK_INPUT_LENGTH))
            {
                ret = string.Format(GetCommentString(CommentId.COMMENT_ID_10079), aIndexStr.ToString() + ERROR_STRING_NUMBER);
                return ret;
            }

            if (!string.IsNullOrEmpty(aTargetStr) && !StringUtil.IsSbcsAlphaNumString(aTargetStr, WLMixStringType.ASCII_NUMBER))
            {
                ret = string.Format(GetCommentString(CommentId.COMMENT_ID_10009));
                return ret;
            }

            return ret;
        }

        /// <summary>
        /// お気入り名存在チェック
        /// </summary>
        /// <param name="aEntity"></param>
        /// <returns></returns>
        public bool CheckFavoriteNameInfo(FavoriteConditionEditPageEntity aEntity)
        {
            DtuSdfvrt dtuSdfvrt = localDataStore.GetDataStore<DtuSdfvrt>();
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // Looks for the name among the other favourites, skipping the one at array position
            // FavoritNo. An exact, case-sensitive match counts as a duplicate.
            for (int i = 0; i < dtuSdfvrt.FavoriteDatas.Length; i++)
            {
                if (dtaScrStt.FavoritNo != i)
                {
                    if (aEntity.FavoriteName == dtuSdfvrt.FavoriteDatas[i].FavoriteName)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// IDi重複情報チェック
        /// </summary>
        /// <param name="aEntity"></param>
        /// <returns></returns>
        private bool CheckDuplicationIDiInfo(FavoriteConditionEditPageEntity aEntity)
        {
            List<string> iDis = new List<string>();
            iDis.Clear();
            for (int i = 0; i < aEntity.ICCardInformations.Count; i++)
            {
                if (!string.IsNullOrEmpty(aEntity.ICCardInformations[i].ICCardNumber))
                {
                    // Numbers are compared without display spaces, so "ABCDE FGHI JKLM NOPQ" and
                    // "ABCDEFGHIJKLMNOPQ" count as the same card. Empty rows are ignored, so
                    // several unset rows never collide.
                    iDis.Add(aEntity.ICCardInformations[i].ICCardNumber!.Replace(" ", ""));
                }
            }
            if (iDis.Distinct().ToList().Count < iDis.Count)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// IDi未入力チェック
        /// </summary>
        /// <param name="aEntity"></param>
        /// <returns></returns>
        private bool CheckNoNumberIDiInfo(FavoriteConditionEditPageEntity aEntity)
        {
            // Applies only once at least one row has a non-null number; then any null or empty row
            // fails. Three rows with one card set and two cleared return true, while three cleared
            // rows return false. Rows made by GetIdiInforEmpty hold an empty string, which counts
            // as non-null here.
            if (EditFavoriteData.ICCardInformations.Any(x => x.ICCardNumber != null))
            {
                for (int i = 0; i < aEntity.ICCardInformations.Count; i++)
                {
                    if (string.IsNullOrEmpty(aEntity.ICCardInformations[i].ICCardNumber))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// IDi人別区分チェック
        /// </summary>
        /// <param name="aEntity"></param>
        /// <returns></returns>
        private bool CheckCountIDiInfo(FavoriteConditionEditPageEntity aEntity)
        {
            DtuSdfvrt dtuSdfvrt = localDataStore.GetDataStore<DtuSdfvrt>();
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            FavoriteData? favoriteData = dtuSdfvrt.FavoriteDatas.Where(x => x.Id == dtaScrStt.FavoritNo).FirstOrDefault();

            // Runs only when some row carries a person-kind code. Then the first Adults rows must
            // be adult and the next Childs rows child: Adults "2" and Childs "1" require rows 0
            // and 1 to be 1 and row 2 to be 0. The counts come from the stored favourite, not the
            // entity.
            var idiKbns = this.EditFavoriteData.ICCardInformations.Where(x => x.ICCardJininkbn == ADULT_IDIKBN).Count();
            var idiKbnsNoMal = this.EditFavoriteData.ICCardInformations.Where(x => x.ICCardJininkbn == CHILD_IDIKBN).Count();
            if (idiKbns > 0 || idiKbnsNoMal > 0)
            {
                int Adult = Functions.Toint(favoriteData!.Adults);
                int Child = Functions.Toint(favoriteData.Childs);
                for (int i = 0; i < Adult; i++)
                {
                    if (EditFavoriteData.ICCardInformations[i].ICCardJininkbn != ADULT_IDIKBN)
                    {
                        return true;
                    }
                }
                for (int i = 0; i < Child; i++)
                {
                    if (EditFavoriteData.ICCardInformations[i + Adult].ICCardJininkbn != CHILD_IDIKBN)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 会員番号重複チェック
        /// </summary>
        /// <param name="aEntity"></param>
        /// <returns></returns>
        private bool CheckDuplicationMenberShip(FavoriteConditionEditPageEntity aEntity)
        {
            List<string> menberShips = new List<string>();
            menberShips.Clear();
            for (int i = 0; i < aEntity.HolidayClubs.Count; i++)
            {
                // Empty numbers are removed before counting, so blanks never count as duplicates,
                // while "1234567" in two rows returns true.
                menberShips.Add(aEntity.HolidayClubs[i].MembershipNumber!);
            }
            menberShips.RemoveAll(item => string.IsNullOrEmpty(item));
            if (menberShips.Distinct().ToList().Count < menberShips.Count)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 会員番号未入力チェック
        /// </summary>
        /// <param name="aEntity"></param>
        /// <returns></returns>
        private bool CheckNoNumberMenberShip(FavoriteConditionEditPageEntity aEntity)
        {
            // Any empty row fails, so every membership row shown must be filled before saving.
            for (int i = 0; i < aEntity.HolidayClubs.Count; i++)
            {
                if (string.IsNullOrEmpty(aEntity.HolidayClubs[i].MembershipNumber))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// メッセージ取得
        /// </summary>
        /// <param name="aCommentCode"></param>
        /// <returns></returns>
        public string GetCommentString(string aCommentCode)
        {
            CommentSetting commentSetting = localDataStore.GetDataStore<CommentSetting>();
            return commentSetting.GetCommentStore(aCommentCode);
        }

        /// <summary>
        /// ICカードの詳細情報を取得する。
        /// </summary>
        /// <param name="iCCardInformation"></param>
        /// <param name="pos"></param>
        /// <param name="data"></param>
        private void GetIdiInfo(FavoriteConditionEditPageEntity.ICCardInformation iCCardInformation, int pos, FavoriteConditionEditPageEntity data)
        {
            // Reads the stored favourite again. If none matches FavoritNo, the row is not added at
            // all, leaving ICCardInformations one row short.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtuSdfvrt dtuSdfvrt = localDataStore.GetDataStore<DtuSdfvrt>();
            FavoriteData? favoriteData = dtuSdfvrt.FavoriteDatas.Where(x => x.Id == dtaScrStt.FavoritNo).FirstOrDefault();

            if (favoriteData == null)
            {
                return;
            }

            // pos selects the stored slot: 0 is Idi, 1 is Idi1, up to 5 for Idi5. The number is
            // shown in spaced form, and the stored kind replaces the one SetUpICCard set. Any
            // other position adds the row with only its label and kind.
            switch (pos)
            {
                case 0:
                    //ICカード番号
                    iCCardInformation.ICCardNumber = EditIcCardDisplayCharacter(favoriteData.Idi);
                    //ICカードアイコン
                    iCCardInformation.ICCardIcon = Functions.CheckICCard(localDataStore, favoriteData.Idi);
                    //ICカード通称名
                    iCCardInformation.NicknameOfICCard = string.IsNullOrEmpty(favoriteData.IdiAisho) ? string.Empty : favoriteData.IdiAisho;
                    //人別区分
                    iCCardInformation.ICCardJininkbn = favoriteData.IdiKbn;
                    break;
                case 1:
                    //ICカード番号
                    iCCardInformation.ICCardNumber = EditIcCardDisplayCharacter(favoriteData.Idi1);
                    //ICカードアイコン
                    iCCardInformation.ICCardIcon = Functions.CheckICCard(localDataStore, favoriteData.Idi1);
                    //ICカード通称名
                    iCCardInformation.NicknameOfICCard = string.IsNullOrEmpty(favoriteData.IdiAisho1) ? string.Empty : favoriteData.IdiAisho1;
                    //人別区分
                    iCCardInformation.ICCardJininkbn = favoriteData.IdiKbn1;
                    break;
                case 2:
                    //ICカード番号
                    iCCardInformation.ICCardNumber = EditIcCardDisplayCharacter(favoriteData.Idi2);
                    //ICカードアイコン
                    iCCardInformation.ICCardIcon = Functions.CheckICCard(localDataStore, favoriteData.Idi2);
                    //ICカード通称名
                    iCCardInformation.NicknameOfICCard = string.IsNullOrEmpty(favoriteData.IdiAisho2) ? string.Empty : favoriteData.IdiAisho2;
                    //人別区分
                    iCCardInformation.ICCardJininkbn = favoriteData.IdiKbn2;
                    break;
                case 3:
                    //ICカード番号
                    iCCardInformation.ICCardNumber = EditIcCardDisplayCharacter(favoriteData.Idi3);
                    //ICカードアイコン
                    iCCardInformation.ICCardIcon = Functions.CheckICCard(localDataStore, favoriteData.Idi3);
                    //ICカード通称名
                    iCCardInformation.NicknameOfICCard = string.IsNullOrEmpty(favoriteData.IdiAisho3) ? string.Empty : favoriteData.IdiAisho3;
                    //人別区分
                    iCCardInformation.ICCardJininkbn = favoriteData.IdiKbn3;
                    break;
                case 4:
                    //ICカード番号
                    iCCardInformation.ICCardNumber = EditIcCardDisplayCharacter(favoriteData.Idi4);
                    //ICカードアイコン
                    iCCardInformation.ICCardIcon = Functions.CheckICCard(localDataStore, favoriteData.Idi4);
                    //ICカード通称名
                    iCCardInformation.NicknameOfICCard = string.IsNullOrEmpty(favoriteData.IdiAisho4) ? string.Empty : favoriteData.IdiAisho4;
                    //人別区分
                    iCCardInformation.ICCardJininkbn = favoriteData.IdiKbn4;
                    break;
                case 5:
                    //ICカード番号
                    iCCardInformation.ICCardNumber = EditIcCardDisplayCharacter(favoriteData.Idi5);
                    //ICカードアイコン
                    iCCardInformation.ICCardIcon = Functions.CheckICCard(localDataStore, favoriteData.Idi5);
                    //ICカード通称名
                    iCCardInformation.NicknameOfICCard = string.IsNullOrEmpty(favoriteData.IdiAisho5) ? string.Empty : favoriteData.IdiAisho5;
                    //人別区分
                    iCCardInformation.ICCardJininkbn = favoriteData.IdiKbn5;
                    break;
                default:
                    //処理なし
                    break;
            }
            //ICカード情報一覧
            data.ICCardInformations.Add(iCCardInformation);
        }


        /// <summary>
        /// ICカード情報 (一覧) を取得する。
        /// </summary>
        /// <param name="data"></param>
        /// <param name="idikbn"></param>
        private void GetIdiInforEmpty(FavoriteConditionEditPageEntity data, string idikbn)
        {
            // Placeholder row carrying only its label; the number is an empty string rather than
            // null.
            FavoriteConditionEditPageEntity.ICCardInformation iCCardInformation = new();
            //人別区分
            iCCardInformation.PersonnelCategory = idikbn;
            //ICカード番号
            iCCardInformation.ICCardNumber = string.Empty;
            //ICカード通称名
            iCCardInformation.NicknameOfICCard = string.Empty;
            //ICカードアイコン
            iCCardInformation.ICCardIcon = string.Empty;
            //ICカード情報一覧
            data.ICCardInformations.Add(iCCardInformation);
        }

        /// <summary>
        /// ICカード番号のスペースを追加する。
        /// </summary>
        /// <param name="idi"></param>
        /// <returns></returns>
        private string EditIcCardDisplayCharacter(string idi)
        {
            // Only 17-character numbers are spaced. Inserting at 5, then 10, then 15 (each index
            // counting the spaces already added) turns "ABCDEFGHIJKLMNOPQ" into "ABCDE FGHI JKLM
            // NOPQ". Any other length, or null, is returned unchanged.
            if (!string.IsNullOrEmpty(idi) && idi.Length == 17)
            {
                idi = idi.Insert(5, " ");
                idi = idi.Insert(10, " ");
                idi = idi.Insert(15, " ");
            }
            return idi;
        }

        /// <summary>
        /// 登録ボタンラベル設定処理（IDi情報）
        /// </summary>
        /// <param name="favoriteData"></param>
        /// <returns></returns>
        private List<FavoriteConditionEditPageEntity.SuicaInfor> GetListIdiKbn(FavoriteData favoriteData)
        {
            // Collects only slots that have a stored person kind, then sorts descending by kind so
            // adult entries (1) precede child entries (0). SetIDiSubScreen uses the result to list
            // the favourite's own cards first.
            List<FavoriteConditionEditPageEntity.SuicaInfor> results = new List<FavoriteConditionEditPageEntity.SuicaInfor>();
            if (favoriteData.IdiKbn != null)
            {
                results.Add(new FavoriteConditionEditPageEntity.SuicaInfor()
                {
                    IdiKbn = Functions.Toint(favoriteData.IdiKbn),
                    iDi = favoriteData.Idi,
                    NickName = favoriteData.IdiAisho
                });
            }
            if (favoriteData.IdiKbn1 != null)
            {
                results.Add(new FavoriteConditionEditPageEntity.SuicaInfor()
                {
                    IdiKbn = Functions.Toint(favoriteData.IdiKbn1),
                    iDi = favoriteData.Idi1,
                    NickName = favoriteData.IdiAisho1

                });
            }
            if (favoriteData.IdiKbn2 != null)
            {
                results.Add(new FavoriteConditionEditPageEntity.SuicaInfor()
                {
                    IdiKbn = Functions.Toint(favoriteData.IdiKbn2),
                    iDi = favoriteData.Idi2,
                    NickName = favoriteData.IdiAisho2

                });
            }
            if (favoriteData.IdiKbn3 != null)
            {
                results.Add(new FavoriteConditionEditPageEntity.SuicaInfor()
                {
                    IdiKbn = Functions.Toint(favoriteData.IdiKbn3),
                    iDi = favoriteData.Idi3,
                    NickName = favoriteData.IdiAisho3
                });
            }
            if (favoriteData.IdiKbn4 != null)
            {
                results.Add(new FavoriteConditionEditPageEntity.SuicaInfor()
                {
                    IdiKbn = Functions.Toint(favoriteData.IdiKbn4),
                    iDi = favoriteData.Idi4,
                    NickName = favoriteData.IdiAisho4
                });
            }
            if (favoriteData.IdiKbn5 != null)
            {
                results.Add(new FavoriteConditionEditPageEntity.SuicaInfor()
                {
                    IdiKbn = Functions.Toint(favoriteData.IdiKbn5),
                    iDi = favoriteData.Idi5,
                    NickName = favoriteData.IdiAisho5
                });
            }
            results.Sort((a, b) => b.IdiKbn.CompareTo(a.IdiKbn));
            return results;
        }

        /// <summary>
        /// 登録ボタンラベル設定処理（人別区分IDi情報）
        /// </summary>
        /// <param name="favoriteData"></param>
        /// <returns></returns>
        private List<FavoriteConditionEditPageEntity.SuicaInfor> GetListJininKbn(FavoriteData favoriteData)
        {
            // Makes one entry per traveller, adults then children, so Adults "2" and Childs "1"
            // give adult, adult, child. Slot i's number is then copied into entry i, empty when
            // the slot is empty. Entries past the sixth keep an empty number.
            List<FavoriteConditionEditPageEntity.SuicaInfor> results = new List<FavoriteConditionEditPageEntity.SuicaInfor>();
            int adult = Functions.Toint(favoriteData.Adults);
            int child = Functions.Toint(favoriteData.Childs);
            for (int i = 0; i < Functions.Toint(favoriteData.Adults) + Functions.Toint(favoriteData.Childs); i++)
            {
                if (adult > 0)
                {
                    results.Add(new FavoriteConditionEditPageEntity.SuicaInfor() { IdiKbn = ADULT_IDIKBN, iDi = string.Empty });
                    adult--;
                }
                else if (child > 0)
                {
                    results.Add(new FavoriteConditionEditPageEntity.SuicaInfor() { IdiKbn = CHILD_IDIKBN, iDi = string.Empty });
                    child--;
                }
            }
            if (results.Count > 0)
            {
                results[0].iDi = string.IsNullOrEmpty(favoriteData.Idi) ? string.Empty : favoriteData.Idi;
            }
            if (results.Count > 1)
            {
                results[1].iDi = string.IsNullOrEmpty(favoriteData.Idi1) ? string.Empty : favoriteData.Idi1;
            }
            if (results.Count > 2)
            {
                results[2].iDi = string.IsNullOrEmpty(favoriteData.Idi2) ? string.Empty : favoriteData.Idi2;
            }
            if (results.Count > 3)
            {
                results[3].iDi = string.IsNullOrEmpty(favoriteData.Idi3) ? string.Empty : favoriteData.Idi3;
            }
            if (results.Count > 4)
            {
                results[4].iDi = string.IsNullOrEmpty(favoriteData.Idi4) ? string.Empty : favoriteData.Idi4;
            }
            if (results.Count > 5)
            {
                results[5].iDi = string.IsNullOrEmpty(favoriteData.Idi5) ? string.Empty : favoriteData.Idi5;
            }
            return results;
        }

        /// <summary>
        /// クレジットカード情報取得
        /// </summary>
        private void SetDebitCardInfor(FavoriteData favoriteData, FavoriteConditionEditPageEntity data)
        {
            AppSettings appSettings = localDataStore.GetDataStore<AppSettings>();
            DtuCredit dtuCredit = localDataStore.GetDataStore<DtuCredit>();
            // Two candidate serials: the one saved on the favourite and the one held in DtaBaifst.
            string cardCountFavoriteData = favoriteData.CardCnt;                            //お気に入りデータからクレジットカード通番
            string cardCountBaifst = localDataStore.GetDataStore<DtaBaifst>().CardCnt;      //買換購入フラグ情報からクレジットカード通番
            List<string> debitCartList = new List<string>();
            
            // With no registered cards the list stays empty, IsVisiableCreditCards is not set and
            // no disabled rows are added.
            if (dtuCredit.CreditCards != null && dtuCredit.CreditCards.Length != 0)
            {
                foreach (CreditCard cardList in dtuCredit.CreditCards)
                {
                    data.IsVisiableCreditCards = true;
                    FavoriteConditionEditPageEntity.CreditCard creditCard = new();
                    creditCard.IsVisiableExpired = true;
                    creditCard.IsCreditCardIsEnabled = true;
                    //クレジットカード名称
                    creditCard.CreditName = cardList.Aisho;
                    //カードブランド
                    if (cardList.CardSbt != null)
                    {
                        creditCard.CreditLogo = Functions.GetCardBrandImg(localDataStore, Functions.Toint(cardList.CardSbt));
                    }
                    //クレジットカード番号下4桁
                    if (!string.IsNullOrEmpty(cardList.CardCnt) && cardList.CardCnt.Length > 4)
                    {
                        // Shows only the last four characters, so a serial "12345678" gives
                        // "****5678". Serials of four characters or fewer get neither a number nor
                        // a CardCnt.
                        creditCard.CreditNumber = string.Format(CREDIT_NUMBER_FORMAT, cardList.CardCnt.Substring(cardList.CardCnt.Length - 4, 4));
                        creditCard.CardCnt = cardList.CardCnt;
                    }
                    //クレジットカード有効期限年
                    if (cardList.YukokigenMM > 0 && cardList.YukokigenYY > 0)
                    {
                        // Month and year are padded to two digits, so 3 and 27 give "有効期限：03/27".
                        // The text is set only when both are positive.
                        creditCard.ExpirationDate = string.Format(CREDIT_EXPRIRATION_DATE_FORMAT, cardList.YukokigenMM, cardList.YukokigenYY);
                    }
                    //営業日で有効期限切れの判定を行う
                    string nowDate = Functions.GetBusinessDate(appSettings);
                    // The first eight characters of the business date go to
                    // Functions.CheckCreditCardExpirationDate, and the expired marker is shown
                    // when it returns false. A shorter or empty date leaves the marker visible.
                    if (!string.IsNullOrEmpty(nowDate) && nowDate.Length >= 8)
                    {
                        creditCard.IsVisiableExpired = !Functions.CheckCreditCardExpirationDate(localDataStore,
                             nowDate.Substring(0, 8),
                             dtuCredit,
                             cardList.CardCnt);
                    }
                    //クレジットカード情報が一致するかを判断
                    if (cardList.CardCnt == cardCountFavoriteData)
                    {
                        // The favourite's card is ticked and moved to the top; the other cards
                        // follow in store order.
                        creditCard.IsCreditCardIsChecked = true;
                        data.CreditCards.Insert(0, creditCard);
                    }
                    else
                    {
                        creditCard.IsCreditCardIsChecked = false;
                        data.CreditCards.Add(creditCard);
                    }
                    debitCartList.Add(cardList.CardCnt);
                }
                // Serials that are not registered are then shown as disabled rows at the top. When
                // neither serial is registered, the DtaBaifst serial is inserted first (if longer
                // than four characters and different from the favourite's), and the favourite's
                // serial above it. When only the DtaBaifst serial is registered, just the
                // favourite's serial is added.
                if(debitCartList.Count > 0)
                {
                    //クレジットカードが存在していない場合
                    if (!debitCartList.Contains(cardCountFavoriteData) &&
                        !debitCartList.Contains(cardCountBaifst))
                    {
                        //名前なしで買い替え購入フラグ情報から取得したクレジットカードが存在する場合
                        if (!string.IsNullOrEmpty(cardCountBaifst) &&
                        cardCountBaifst.Length > 4 && cardCountBaifst != cardCountFavoriteData)
                        {
                            FavoriteConditionEditPageEntity.CreditCard debitCredit = new();
                            debitCredit.IsCreditCardIsEnabled = false;
                            debitCredit.CreditNumber = string.Format(CREDIT_NUMBER_FORMAT, cardCountBaifst.Substring(cardCountBaifst.Length - 4, 4));
                            debitCredit.CardCnt = cardCountBaifst;
                            data.CreditCards.Insert(0, debitCredit);
                        }
                        //名前なしでお気に入りデータから取得したクレジットカードが存在する場合
                        if (!string.IsNullOrEmpty(cardCountFavoriteData) && cardCountFavoriteData.Length > 4)
                        {
                            FavoriteConditionEditPageEntity.CreditCard debitCredit = new();
                            debitCredit.CreditNumber = string.Format(CREDIT_NUMBER_FORMAT, cardCountFavoriteData.Substring(cardCountFavoriteData.Length - 4, 4));
                            debitCredit.CardCnt = cardCountFavoriteData;
                            debitCredit.IsCreditCardIsEnabled = false;
                            data.CreditCards.Insert(0, debitCredit);
                        }
                    }
                    //名前なしでお気に入りデータから取得したクレジットカードのみ存在する場合
                    else if(!debitCartList.Contains(cardCountFavoriteData) &&
                        debitCartList.Contains(cardCountBaifst) && 
                        !string.IsNullOrEmpty(cardCountFavoriteData) &&
                        cardCountFavoriteData.Length > 4)
                    {
                        FavoriteConditionEditPageEntity.CreditCard debitCredit = new();
                        debitCredit.IsCreditCardIsEnabled = false;
                        debitCredit.CreditNumber = string.Format(CREDIT_NUMBER_FORMAT, cardCountFavoriteData.Substring(cardCountFavoriteData.Length - 4, 4));
                        debitCredit.CardCnt = cardCountFavoriteData;
                        data.CreditCards.Insert(0, debitCredit);
                    }
                }
            }
        }

        /// <summary>
        /// 格納されている会員番号を順に１か所にまとめる
        /// </summary>
        /// <param name="favoriteData"></param>
        /// <returns></returns>
        private List<string> LstOtokyuNo(FavoriteData favoriteData)
        {
            // Compacts the six stored membership slots in order, skipping empty ones. OtokyuNo
            // empty and OtokyuNo1 "1234567" give a one-element list.
            List<string> lstNum = new List<string>();
            if(!string.IsNullOrEmpty(favoriteData.OtokyuNo))
            {
                lstNum.Add(favoriteData.OtokyuNo);
            }
            if(!string.IsNullOrEmpty(favoriteData.OtokyuNo1))
            {
                lstNum.Add(favoriteData.OtokyuNo1);
            }
            if (!string.IsNullOrEmpty(favoriteData.OtokyuNo2))
            {
                lstNum.Add(favoriteData.OtokyuNo2);
            }
            if (!string.IsNullOrEmpty(favoriteData.OtokyuNo3))
            {
                lstNum.Add(favoriteData.OtokyuNo3);
            }
            if (!string.IsNullOrEmpty(favoriteData.OtokyuNo4))
            {
                lstNum.Add(favoriteData.OtokyuNo4);
            }
            if (!string.IsNullOrEmpty(favoriteData.OtokyuNo5))
            {
                lstNum.Add(favoriteData.OtokyuNo5);
            }
            return lstNum;
        }

        /// <summary>
        /// 会員番号入力
        /// </summary>
        /// <param name="data"></param>
        private void SetUpMemberNumber(FavoriteData favoriteData, FavoriteConditionEditPageEntity data)
        {
            List<string> lstNum = LstOtokyuNo(favoriteData);
            //割引分類が「1」のとき
            if(favoriteData.WaribikiBunrui == "1" && lstNum.Count > 0)
            {
                // Membership rows appear only for WaribikiBunrui "1" with at least one saved
                // number. Titles run "1人目", "2人目" and so on, so a number saved behind empty slots
                // is shown as an earlier person.
                data.IsVisiableHolidayClubs = true;
                data.HolidayClubs.Add(new()
                {
                    HolidayClubTitle = HONNIN,
                    MembershipNumber = lstNum[0]
                });
                //2人目
                if (lstNum.Count > 1)
                {
                    data.HolidayClubs.Add(new()
                    {
                        HolidayClubTitle = string.Format(NINME, 2),
                        MembershipNumber = lstNum[1]
                    });
                }
                //3人目
                if (lstNum.Count > 2)
                {
                    data.HolidayClubs.Add(new()
                    {
                        HolidayClubTitle = string.Format(NINME, 3),
                        MembershipNumber = lstNum[2]
                    });
                }
                //4人目
                if (lstNum.Count > 3)
                {
                    data.HolidayClubs.Add(new()
                    {
                        HolidayClubTitle = string.Format(NINME, 4),
                        MembershipNumber = lstNum[3]
                    });
                }
                //5人目
                if (lstNum.Count > 4)
                {
                    data.HolidayClubs.Add(new()
                    {
                        HolidayClubTitle = string.Format(NINME, 5),
                        MembershipNumber = lstNum[4]
                    });
                }
                //6人目
                if (lstNum.Count > 5)
                {
                    data.HolidayClubs.Add(new()
                    {
                        HolidayClubTitle = string.Format(NINME, 6),
                        MembershipNumber = lstNum[5]
                    });
                }
            }
        }

        /// <summary>
        /// IDiサブ画面の一覧作成
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private ObservableCollection<SelectViewDialog> SetIDiSubScreen(FavoriteConditionEditPageEntity.ICCardInformation arg)
        {
            // Builds the picker rows for one IC card row. Each IDi stored on the favourite is
            // looked up among the user's registered cards. A registered one is appended to the
            // adult or child list by its registered kind; an unregistered one keeps its stored
            // nickname and kind and is inserted ahead of the registered ones, in stored order.
            DtuSdfvrt dtuSdfvrt = localDataStore.GetDataStore<DtuSdfvrt>();
            DtuUser dtuUser = localDataStore.GetDataStore<DtuUser>();

            List<FavoriteConditionEditPageEntity.SuicaInfor> iDiKbns = GetListIdiKbn(this.EditFavoriteData.favoriteData);
            //IDiリストを作る
            ObservableCollection<SelectViewDialog> iDiAdults = new ObservableCollection<SelectViewDialog>();
            ObservableCollection<SelectViewDialog> iDiChilds = new ObservableCollection<SelectViewDialog>();
            List<string> iCDis = new List<string>();
            int index = 0;
            int indexMore = 0;
            //お気に入りに登録されているデータを先に追加する
            foreach (var item in iDiKbns)
            {
                SuicaCard? suicaCard = null;
                if (item != null && dtuUser != null && dtuUser.SuicaCards != null)
                {
                    // Matches on the raw IDi; stored numbers are saved without spaces.
                    suicaCard = dtuUser.SuicaCards.Where(i => i.IDi == item.iDi).FirstOrDefault();
                }

                //List<SuicaCard>からIDiKbnを調査
                if (suicaCard != null && suicaCard.IDiKbn == ADULT_IDIKBN)
                {
                    //ダイアログのListに登録
                    SelectViewDialog selectViewDialog = new();
                    selectViewDialog.IDiNickname = suicaCard.Aisho!;
                    selectViewDialog.IDiNo = EditIcCardDisplayCharacter(suicaCard.IDi!);
                    selectViewDialog.IDiLogo = Functions.CheckICCard(localDataStore, suicaCard.IDi!);
                    selectViewDialog.IDiJininKbn = suicaCard.IDiKbn;
                    iDiAdults.Add(selectViewDialog);
                }
                else if (suicaCard != null && suicaCard.IDiKbn == CHILD_IDIKBN)
                {
                    //ダイアログのListに登録
                    SelectViewDialog selectViewDialog = new();
                    selectViewDialog.IDiNickname = suicaCard.Aisho!;
                    selectViewDialog.IDiNo = EditIcCardDisplayCharacter(suicaCard.IDi!);
                    selectViewDialog.IDiLogo = Functions.CheckICCard(localDataStore, suicaCard.IDi!);
                    selectViewDialog.IDiJininKbn = suicaCard.IDiKbn;
                    iDiChilds.Add(selectViewDialog);
                }
                else if (suicaCard == null)
                {
                    //IDi情報にある
                    if (item.IdiKbn == ADULT_IDIKBN)
                    {
                        //ダイアログのListに登録
                        SelectViewDialog selectViewDialog = new();
                        selectViewDialog.IDiNickname = item.NickName!;
                        selectViewDialog.IDiNo = EditIcCardDisplayCharacter(item.iDi!);
                        selectViewDialog.IDiLogo = Functions.CheckICCard(localDataStore, item.iDi!);
                        selectViewDialog.IDiJininKbn = item.IdiKbn;
                        iDiAdults.Insert(indexMore, selectViewDialog);
                        indexMore++;
                    }
                    else if (item.IdiKbn == CHILD_IDIKBN)
                    {
                        //ダイアログのListに登録
                        SelectViewDialog selectViewDialog = new();
                        selectViewDialog.IDiNickname = item.NickName!;
                        selectViewDialog.IDiNo = EditIcCardDisplayCharacter(item.iDi!);
                        selectViewDialog.IDiLogo = Functions.CheckICCard(localDataStore, item.iDi!);
                        selectViewDialog.IDiJininKbn = item.IdiKbn;
                        iDiChilds.Insert(index, selectViewDialog);
                        index++;
                    }
                }
                // Every stored IDi is recorded so the user's registered cards added below are not
                // listed twice.
                iCDis.Add(item.iDi);
            }

            // 通常のIDi情報
            ObservableCollection<SelectViewDialog> normalIciTicCard = new ObservableCollection<SelectViewDialog>();
            // The rest of the user's registered cards are appended by kind; cards whose kind is
            // neither 1 nor 0 are skipped.
            if (dtuUser.SuicaCards != null && dtuUser.SuicaCards.Length != 0)
            {
                foreach (var item in dtuUser.SuicaCards)
                {
                    if (!iCDis.Contains(item.IDi))
                    {
                        if (item.IDiKbn == ADULT_IDIKBN)
                        {
                            //ダイアログのListに登録
                            SelectViewDialog selectViewDialog = new();
                            selectViewDialog.IDiNickname = item.Aisho!;
                            selectViewDialog.IDiNo = EditIcCardDisplayCharacter(item.IDi);
                            selectViewDialog.IDiLogo = Functions.CheckICCard(localDataStore, item.IDi);
                            selectViewDialog.IDiJininKbn = item.IDiKbn;
                            iDiAdults.Add(selectViewDialog);
                        }
                        if (item.IDiKbn == CHILD_IDIKBN)
                        {
                            //ダイアログのListに登録
                            SelectViewDialog selectViewDialog = new();
                            selectViewDialog.IDiNickname = item.Aisho!;
                            selectViewDialog.IDiNo = EditIcCardDisplayCharacter(item.IDi);
                            selectViewDialog.IDiLogo = Functions.CheckICCard(localDataStore, item.IDi);
                            selectViewDialog.IDiJininKbn = item.IDiKbn;
                            iDiChilds.Add(selectViewDialog);
                        }
                    }
                }
            }

            // When the favourite has stored kinds, the row's label decides: adult label gives
            // adult cards, child label gives child cards. Otherwise the traveller counts decide,
            // and mixed groups fall back to the label. No travellers gives an empty list.
            if (iDiKbns.Count > 0)
            {
                //人別区分に対するIDi情報のみを追加
                if (arg.PersonnelCategory!.Contains(IDIKBN_ADULT))
                {
                    foreach (var item in iDiAdults)
                    {
                        normalIciTicCard.Add(item);
                    }
                }
                else if (arg.PersonnelCategory!.Contains(IDIKBN_CHILD))
                {
                    foreach (var item in iDiChilds)
                    {
                        normalIciTicCard.Add(item);
                    }
                }
            }
            else if (EditFavoriteData.Adult > 0 && EditFavoriteData.Child == 0)
            {
                //大人IDi情報を追加
                foreach (var item in iDiAdults)
                {
                    normalIciTicCard.Add(item);
                }
            }
            else if (EditFavoriteData.Adult == 0 && EditFavoriteData.Child > 0)
            {
                //子供IDi情報を追加
                foreach (var item in iDiChilds)
                {
                    normalIciTicCard.Add(item);
                }
            }
            else if (EditFavoriteData.Adult > 0 && EditFavoriteData.Child > 0)
            {
                //人別区分に対するIDi情報のみを追加
                if (arg.PersonnelCategory!.Contains(IDIKBN_ADULT))
                {
                    foreach (var item in iDiAdults)
                    {
                        normalIciTicCard.Add(item);
                    }
                }
                else if (arg.PersonnelCategory!.Contains(IDIKBN_CHILD))
                {
                    foreach (var item in iDiChilds)
                    {
                        normalIciTicCard.Add(item);
                    }
                }
            }

            return normalIciTicCard;
        }
        #endregion //OtherFunction

        #region privateFunction

        /// <summary>
        /// 確定ボタン押下処理
        /// </summary>
        /// <returns></returns>
        private async Task OnConfirmProcessing()
        {
            // Field checks write errors into the entity. Reassigning EditFavoriteData raises
            // PropertyChanged so the page shows them.
            if (!InputCheck(EditFavoriteData))
            {
                EditFavoriteData = _editFavoriteData;
                return;
            }
            // Cross-field checks; a non-empty message is shown in an OK dialog and nothing is
            // saved.
            string ret = CheckInputErrorMany(EditFavoriteData);

            if (ret != string.Empty)
            {
                PopUpAlertDlog popUpAlertDlog = new PopUpAlertDlog(
                    null,
                    ret,
                    "OK",
                    null,
                    ShowSystemAlertDialog);
                await MopupService.Instance.PushAsync(popUpAlertDlog);
                return;
            }

            // 操作ログを頭出しする。
            SetDtcIfdata(_editFavoriteData);

            // Looks the favourite up again; when none matches, Confirm ends after logging without
            // saving.
            DtuSdfvrt dtuSdfvrt = localDataStore.GetDataStore<DtuSdfvrt>();

            // お気に入り情報が0件では無かった場合
            if (dtuSdfvrt.FavoriteDatas.Where(sec => sec.Id == localDataStore.GetDataStore<DtaScrStt>().FavoritNo).FirstOrDefault() is FavoriteData favoriteData)
            {
                // WaribikiBunrui "1" needs the server membership check first and saves only from
                // its callback. Otherwise the favourite list is rewritten and
                // PutFavoriteProcessing starts at once.
                if (favoriteData.WaribikiBunrui == "1")
                {
                    // 会員管理情報取得処理
                    UpdateDtaOKKchk();

                    // 前画面IDを設定※会員情報取得で取得したデータを書き換える
                    SetPrevScreenID();


                    ModelInstance.CheckNumberOfMemberProcessing(SelfCallBackCheckNumberOfMemberProcessing);

                }
                else
                {
                    UpdateDtuSdfvrt();
                    ModelInstance.PutFavoriteProcessing(SelfCallBackPutFavoriteProcessing);
                }
            }
        }

        /// <summary>
        /// 自イベントを起動：営業日処理のイベント
        /// </summary>
        private void SelfCallBusinessDateProcessing()
        {
            // Runs the handler registered for this key in the constructor,
            // EventCallBusinessDateProcessing.
            ViewModelSelfEvent(EVENT_PARAM_FIRST_CALL_BUSINESS_DATE);
        }

        /// <summary>
        /// 自イベントを起動：営業日処理のイベントコールバック
        /// </summary>
        private void SelfCallBackBusinessDateProcessing()
        {
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_BUSINESS_DATE);
        }

        /// <summary>
        /// 自イベントを起動：会員管理情報のイベントコールバック
        /// </summary> 
        private void SelfCallBackMemberManagementInformationProcessing()
        {
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_MEMBER_MANAGEMENT_INFOMATION);
        }

        /// <summary>
        /// 自イベントを起動：会員存在チェックのイベントコールバック
        /// </summary>
        private void SelfCallBackCheckNumberOfMemberProcessing()
        {
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_CHECK_NUMBER_OF_MEMBER);
        }

        /// <summary>
        /// 自イベントを起動：お気に入り登録水準チェックのイベントコールバック
        /// </summary>
        private void SelfCallBackPutFavoriteProcessing()
        {
            ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_PUT_FAVORITE);
        }

        /// <summary>
        /// 営業日処理取得処理
        /// </summary>
        /// <returns></returns>
        private async Task EventCallBusinessDateProcessing()
        {

            // 操作ログのみ引き継いでDTC_IFDATAを初期化
            DtcIfdata dtcIfdataRst = localDataStore.GetDataStore<DtcIfdata>();
            // Replaces DtcIfdata with a new instance that keeps only the previous OperationLog, so
            // a log prepared earlier survives the reload.
            DtcIfdata dtcIfdata = new();
            dtcIfdata.OperationLog = dtcIfdataRst.OperationLog;
            localDataStore.SetDataStore(dtcIfdata);

            // The model reports back through SelfCallBackBusinessDateProcessing, which raises
            // CallBackBusinessDateProcessing.
            ModelInstance.BusinessInitializationProcessing(SelfCallBackBusinessDateProcessing);
            // Gives the handler something to await; the next step runs from the model's callback.
            await Task.Delay(1);

        }

        /// <summary>
        /// Save情報名フォーカス消えたイベント
        /// </summary>
        private async Task CallTxtFavoriteNameUnfocusedEvent()
        {
            // Save情報名チェック
            CheckFavoriteName(EditFavoriteData);

            await Task.Delay(1);
        }

        /// <summary>
        /// 会員番号フォーカス消えたイベント
        /// </summary>
        private async Task CallTxtHolidayClubMembershipNumberUnfocusedEvent()
        {
            // 会員番号チェック
            CheckHolidayClubMembershipNumber(EditFavoriteData);

            await Task.Delay(1);
        }

        /// <summary>
        /// コールバック_営業日処理取得処理
        /// </summary>
        /// <returns></returns>
        private async Task CallBackBusinessDateProcessing()
        {

            // Sets the DtuRuser flags and clears DtcIfdata entirely, OperationLog included, before
            // the member information request.
            SetDtuRuser();

            localDataStore.SetDataStore(new DtcIfdata());

            // Its callback runs CallBackMemberManagementInformationProcessing, which builds the
            // screen data.
            ModelInstance.MemberManagementInformationProcessing(SelfCallBackMemberManagementInformationProcessing);
            await Task.Delay(1);

        }

        /// <summary>
        /// コールバック_会員管理情報取得処理
        /// </summary>
        /// <returns></returns>
        private async Task CallBackMemberManagementInformationProcessing()
        {

            // 画面表示データ作成
            MakeDataEntity();

            // 初期表示完了スレッド解除
            InitializeCommunicationCompleted(false, false);
            await Task.Delay(1);

        }

        /// <summary>
        /// コールバック_会員存在チェック処理
        /// </summary>
        /// <returns></returns>
        private async Task CallBackCheckNumberOfMemberProcessing()
        {
            // 入力した会員番号が存在しているかをチェックする
            string membershipNumberCheck = CheckHolidayClubMember();
            // An empty result means every membership number passed, so the favourite list is
            // rewritten, DtcIfdata cleared and the put request started. Otherwise
            // CheckHolidayClubMember has already set the row errors, and only the activity
            // indicator is closed, leaving the user on the screen.
            if (string.IsNullOrEmpty(membershipNumberCheck))
            {
                UpdateDtuSdfvrt();
                localDataStore.SetDataStore(new DtcIfdata());
                ModelInstance.PutFavoriteProcessing(SelfCallBackPutFavoriteProcessing);
            }
            else
            {
                await Task.Delay(1);
                ModelInstance.ClosePopUpActivityIndicator();
            }
        }

        /// <summary>
        /// コールバック_お気に入り登録水準チェック処理
        /// </summary>
        /// <returns></returns>
        private async Task CallBackPutFavoriteProcessing()
        {
            // アクティビティインジケータ非表示
            ModelInstance.ClosePopUpActivityIndicator();

            // Marks this screen as the transition parent, then shows the completion dialog, whose
            // OK runs CancelOk and returns to the detail screen.
            SetScreenStateInformation(nameof(OnConfirmClicked));

            PopUpAlertDlog popUpAlertDlog = new PopUpAlertDlog(
                string.Empty,
                MSG_REGISTERED,
                MSG_OK,
                CancelOk,
                ShowSystemAlertDialog);
            await MopupService.Instance.PushAsync(popUpAlertDlog);
        }



        /// <summary>
        /// 指定席に関するアイコンとタイトルとコメントをmodelに設定
        /// </summary>
        /// <param name="facilityType"></param>
        /// <param name="gcType"></param>
        /// <param name="data"></param>
        private void SetEquipmentType(string facilityType, string gcType, FavoriteConditionEditPageEntity data)
        {
            // Maps a facility code, and for SETSUBI_SBT_7 a sub-code, to an icon file and a title.
            // Unknown codes leave the entity unchanged, and only the GC_TYPE_2 branch sets
            // SeatComment.
            switch (facilityType)
            {
                case SETSUBI_SBT_3:
                    data.SeatIcon = "equipment_type.png";
                    data.SeatTitle = "指定席";
                    break;
                case SETSUBI_SBT_1:
                    data.SeatIcon = "icon.png";
                    data.SeatTitle = "グリーン";
                    break;
                case SETSUBI_SBT_7:
                    switch (gcType)
                    {
                        case GC_TYPE_1:
                            data.SeatIcon = "granclass.png";
                            data.SeatTitle = "グランクラス";
                            break;
                        case GC_TYPE_2:
                            data.SeatIcon = "granclass.png";
                            data.SeatTitle = "グランクラス";
                            data.SeatComment = "飲料・軽食なし";
                            break;
                        case GC_TYPE_3:
                            data.SeatIcon = "ts_resulttrainseatspec_pgreen_icon.png";
                            data.SeatTitle = "プレミアムグリーン";
                            break;
                        default:
                            //処理なし
                            break;
                    }
                    break;
                case SETSUBI_SBT_9:
                    data.SeatIcon = "jibun.png";
                    data.SeatTitle = "自由席";
                    break;
                default:
                    //処理なし
                    break;
            }
        }

        /// <summary>
        /// IC情報を追加する
        /// </summary>
        /// <param name="lstICCard"></param>
        /// <param name="data"></param>
        private void SetUpICCard(List<FavoriteConditionEditPageEntity.SuicaInfor> lstICCard, FavoriteConditionEditPageEntity data)
        {
            // Labels differ by path. With no entries, adults are numbered from 1 and children
            // continue from Adult+1, so two adults and one child give "おとな1", "おとな2", "こども3". With
            // entries, adults and children are counted separately, giving "おとな1", "おとな2", "こども1".
            data.IsVisiableICCardInformations = true;
            int adultOrder = 1;
            int childOrder = 1;
            //ICカード情報
            if (lstICCard.Count == 0)
            {
                for (int i = 0; i < data.Adult; i++)
                {
                    //ICカード情報一覧
                    GetIdiInforEmpty(data, string.Format(IDIKBN_ADULTS, i + 1));
                }
                for (int i = 0; i < data.Child; i++)
                {
                    //ICカード情報一覧
                    GetIdiInforEmpty(data, string.Format(IDIKBN_CHILDS, data.Adult + i + 1));
                }
            }
            else
            {
                for (int pos = 0; pos < lstICCard.Count; pos++)
                {
                    FavoriteConditionEditPageEntity.ICCardInformation iCCardInformation = new();
                    //人別区分
                    if (lstICCard[pos].IdiKbn == CHILD_IDIKBN)
                    {
                        iCCardInformation.PersonnelCategory = string.Format(IDIKBN_CHILDS, childOrder);
                        iCCardInformation.ICCardJininkbn = lstICCard[pos].IdiKbn;
                        childOrder++;
                    }
                    else
                    {
                        iCCardInformation.PersonnelCategory = string.Format(IDIKBN_ADULTS, adultOrder);
                        iCCardInformation.ICCardJininkbn = lstICCard[pos].IdiKbn;
                        adultOrder++;
                    }

                    //IDIの取得
                    if (!string.IsNullOrEmpty(lstICCard[pos].iDi))
                    {
                        // A row with a stored number loads slot pos through GetIdiInfo. The
                        // position lines up with the slot because GetListJininKbn fills entry i
                        // from slot i.
                        GetIdiInfo(iCCardInformation, pos, data);
                    }
                    else
                    {
                        // A row without a number starts cleared, and its person kind is reset to
                        // null although the label above was set.
                        iCCardInformation.ICCardNumber = null;
                        iCCardInformation.NicknameOfICCard = string.Empty;
                        iCCardInformation.ICCardIcon = string.Empty;
                        iCCardInformation.ICCardJininkbn = null;
                        data.ICCardInformations.Add(iCCardInformation);
                    }
                }
            }
        }
        #endregion //privateFunction
    }
}
