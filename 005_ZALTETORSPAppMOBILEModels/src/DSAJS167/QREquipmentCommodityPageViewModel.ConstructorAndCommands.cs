/*
 * Drives the equipment and product selection screen (DSAJS167). The constructor registers button
 * handlers and event-id callbacks in the base class tables, builds four commands and sets the
 * screen id. InitializeAsync creates the model for this screen id, and InitialProcessingStartAsync
 * then starts business initialization on that model, so the two must run in that order.
 * DialogResult maps each dialog button code to navigation, a data-store rollback or another model
 * call. Helper judgments read DtaScrStt, DtaOBRslt, DtaItems and DtaSVDate from localDataStore,
 * and the tap handlers use selection flags plus IsExecuteCommand to block repeated taps.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using Mopups.Pages;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using Microsoft.Maui.Controls;
using Mopups.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS105;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows.Input;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167
{
    //DSAJS167　設備・商品選択画面
    public partial class QREquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        /// <summary>
        /// QR発券メッセージ表示判定
        /// </summary>
        /// <returns></returns>
        private bool IsShowQRTicketMessage()
        {
            // Returns true in exactly three cases: OperationMode "1" with ReservationKbn "1";
            // OperationMode "1" with ReservationKbn "0" and a null AdditionalTicketsFlg;
            // OperationMode "5" with ReservationKbn "0", JoshahenkoKbn "1" and a null
            // ChangeAfterStartUseFlg. Every other combination returns false. For example, mode
            // "1", kbn "0" and AdditionalTicketsFlg "1" gives false.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            switch (dtaScrStt.OperationMode)
            {
                case "1":
                    switch (dtaScrStt.ReservationKbn)
                    {
                        case "0":
                            // Only null counts as unset here. An empty string is not null, so it
                            // leads to false.
                            if (dtaScrStt.AdditionalTicketsFlg is null)
                            {
                                return true;
                            }
                            return false;
                        case "1":
                            return true;
                        default:
                            return false;
                    }
                case "5":
                    if (dtaScrStt.ReservationKbn == "0")
                    {
                        if (dtaScrStt.JoshahenkoKbn == "1")
                        {
                            if (dtaScrStt.ChangeAfterStartUseFlg is null)
                            {
                                return true;
                            }
                        }
                        return false;
                    }
                    return false;
                default:
                    return false;
            }
        }
        /// <summary>
        /// 中止／遅延注意ポップアップの表示判定
        /// </summary>
        /// <returns></returns>
        private string SuspendOrDelayCautionDispJudge()
        {
            // Only RoundTripKbn "1" is evaluated. Any other value skips every check and returns
            // "0", which means no popup.
            if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "1")
            {
                var obrslt = localDataStore.GetDataStore<DtaOBRslt>().Obrslt;
                // The null-conditional chain turns a missing result, path or section into null
                // instead of an exception. Each null case falls through to "0".
                var firstPath = obrslt?.Paths?.FirstOrDefault();
                var phrsltSections = firstPath?.Sections
                    ?.Where(x => x.StrainIsHcTrain == "1")
                    ?.ToList();
                // Only the first section flagged StrainIsHcTrain "1" on the first path is checked.
                // Any later matching sections are ignored.
                var phrsltSection = phrsltSections?.FirstOrDefault();

                //乗車券の区間外に中止／遅延区間が含まれているかの判定
                if (phrsltSection?.YusoStatus != null)
                {
                    // The caution popup is considered only when Functions.IsYusoSyogai accepts
                    // this section's status.
                    if (Functions.IsYusoSyogai(phrsltSection.YusoStatus))
                    {
                        // The use date comes from the first DtaItems section with StrainSkbt "1".
                        // If there is no such section, the method returns "0".
                        var itemsSections = localDataStore.GetDataStore<DtaItems>().Sections
                            ?.Where(x => x.StrainSkbt == "1")
                            ?.ToList();
                        var itemsSection = itemsSections?.FirstOrDefault();

                        if (itemsSection is not null)
                        {
                            //掲載開始日で比較
                            var businessDate = Functions.GetBusinessDate(localDataStore.GetDataStore<AppSettings>());
                            // A missing business date is logged with a stack trace, and the method
                            // then falls through to return "0".
                            if (businessDate is null)
                            {
                                ConsoleLog.WriteLine("BusinessDate is Null. ScreenID: DSAJS167");
                                ConsoleLog.WriteLine(Environment.StackTrace);
                            }
                            else
                            {
                                // CompareOrdinal compares the two strings character by character.
                                // The result follows time order only when both strings use the
                                // same fixed layout. A use date equal to or after the business
                                // date selects the 20129 message id, and an earlier one selects
                                // 20127.
                                if (string.CompareOrdinal(itemsSection.DateTimeOfUse, businessDate) >= 0)
                                {
                                    return SUSPEND_OR_DELAY_CAUTION_POPUP_DISP_20129;
                                }

                                return SUSPEND_OR_DELAY_CAUTION_POPUP_DISP_20127;
                            }
                        }

                    }

                }

            }

            // "0" means no caution popup. Any other return value is the comment id of the message
            // to show.
            return "0";
        }

        /// <summary>
        /// Raises the seat-selection self event, then clears IsSelectedSeatFlg so the seat button
        /// can be pressed again.
        /// </summary>
        private void CallBackGetOnClickedbtnSeatSelection()
        {
            base.ViewModelSelfEvent(ON_CLICKED_BTN_SEAT_SELECTION);
            IsSelectedSeatFlg = false;
        }

        private void EquipmentProduct_Mismuch()
        {
            // Resets the transition state, then replaces the train list and item stores with fresh
            // empty instances. Only after that does it raise the mismatch error event, so the
            // handler sees the cleared data.
            SetDtaScrSttTransitionParent();
            localDataStore.SetDataStore<DtaTRList>(new DtaTRList());
            localDataStore.SetDataStore<DtaItems>(new DtaItems());
            base.ViewModelSelfEvent(ERROR_EQUIPMENT_PRODUCT_MISMUCH);
        }

        /// <summary>
        ///出発時刻超過判定
        /// </summary>
        /// <returns></returns>
        private bool DepartureTimeExceedJudge()
        {
            // Returns true only when sections exist, one has StrainSkbt "1", and
            // SubFunction.CheckOverDepatureTime reports the server date past that section's use
            // time.
            ItemsSection[] sections = localDataStore.GetDataStore<DtaItems>().Sections;
            List<ItemsSection>? itemsSections = sections?.Where(x => x?.StrainSkbt == "1")?.ToList();
            // This is evaluated before the null check below, but the ?. operator keeps it
            // null-safe when Sections is null.
            var itemsSection = itemsSections?.FirstOrDefault();
            // A null Sections array is logged with a stack trace and treated as not exceeded.
            if (itemsSections == null)
            {
                ConsoleLog.WriteLine("ItemsSections are Null at DepartureTimeExceedJudge(). ScreenID: DSAJS167");
                ConsoleLog.WriteLine(Environment.StackTrace);
            }
            else
            {
                // The server date and the section's use time are both parsed with
                // Functions.StringToDateTime before they are compared.
                var dbSVDate = Functions.StringToDateTime(localDataStore.GetDataStore<DtaSVDate>().SvDate);
                if (itemsSection is not null)
                {
                    var dateTimeOfUse = Functions.StringToDateTime(itemsSection.DateTimeOfUse);
                    if (SubFunction.CheckOverDepatureTime(dbSVDate, dateTimeOfUse))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// These four flags are plain auto-properties. Setting them raises no change notification,
        /// unlike EntScreenData below.
        /// </summary>
        public bool RozaIsVisible { get; set; }
        public bool HazaIsVisible { get; set; }
        public bool AzaIsVisible { get; set; }
        public bool FreeIsVisible { get; set; }
        /// <summary>
        /// Replacing the whole entity raises change notification for EntScreenData. Mutating its
        /// members in place does not raise it.
        /// </summary>
        public QREquipmentCommodityPageEntity EntScreenData
        {
            get => _entScreenData;
            set
            {
                _entScreenData = value;
                OnPropertyChanged(nameof(EntScreenData));
            }
        }
        public bool CalculateChargeButton_IsEnabled { get; set; }
        /// <summary>
        /// These backing fields start as empty strings and empty collections, so they are never
        /// null right after construction.
        /// </summary>
        private string _departGuideDsp = string.Empty;
        private string _arriveGuideDsp = string.Empty;
        private string _departGuideReturnDsp = string.Empty;
        private string _arriveGuideReturnDsp = string.Empty;
        private string _qrTicketPrice = string.Empty;
        private string _qrTicketReturnPrice = string.Empty;
        private List<ItemsDiscountFareTicket> _itemsDiscountFareTicket = new();
        private List<ItemsDiscountFareTicket> _itemsDiscountFareReturnTicket = new();
        private List<ItemsDiscountFareTicket> _itemsDiscountFareTicketOneWayOutward = new();
        private List<ItemsDiscountFareTicket> _itemsDiscountFareTicketOneWayReturnward = new();
        private DtaTRList _historyReturnDtaTRList = new DtaTRList();
        private ObservableCollection<DiscountRateInformationAreaEntity> _discountRateInfoList = new();
        private ObservableCollection<DiscountRateInformationAreaEntity> _discountRateInfoReturnList = new();

        private List<string> inKikaku = new List<string>() {
            "282",
            "298"
        };

        private List<string> _discountCodeMiddleList = new List<string>() {
            "754",
            "755"
        };

        private List<string> _discountCodeZipanguList = new List<string>() {
            "756",
            "757"
        };

        private List<string> errorOperationList = new List<string>() {
            "5",
            "8"
        };

        /// <summary>
        /// The two arrays list the same six buttons in the same order: calculate fare, seat
        /// selection, return-train selection, next, change conditions and back.
        /// </summary>
        private string[] DSAJS167_OutputParameter_01 = new string[] { "料金を計算する", "座席指定へ進む", "帰りの列車選択へ進む", "次へ", "条件を変更する", "戻る" };
        private string[] DSAJS167_OperationName = new string[] { "料金を計算するボタン押下", "座席指定へ進むボタン押下", "帰りの列車選択へ進むボタン押下", "次へボタン押下", "条件を変更するボタン押下", "戻るボタン押下" };

        public ICommand WakuCommand { get; private set; }
        public ICommand ShowCalculateCommand { get; private set; }
        public ICommand ChoiceDiscountCommand { get; private set; }
        public ICommand DiscountRateAreaRadioButtonCommand { get; private set; }

        /// <summary>
        /// The second base argument is passed as false. Button handlers go into one table and event
        /// ids into another, and each id maps to the callback the model or a dialog triggers.
        /// btnYusoshogaiHelp is the only button registered without ExecButtonFunction.
        /// </summary>
        public QREquipmentCommodityPageViewModel(INavigationService navigationService)
            : base(navigationService, false)
        {
            AddCommandFunctionTableBtn("btnBack", ExecButtonFunction(BtnBack_OnClicked));
            AddCommandFunctionTableBtn("btnChangeConditions", ExecButtonFunction(BtnChangeConditions_OnClicked));
            AddCommandFunctionTableBtn("btnSeatSelection", ExecButtonFunction(BtnSeatSelection_OnClicked));
            AddCommandFunctionTableBtn("btnReturnTrainSelection", ExecButtonFunction(BtnReturnTrainSelection_OnClicked));
            AddCommandFunctionTableBtn("btnStopSpecifying", ExecButtonFunction(BtnStopSpecifying_OnClicked));
            AddCommandFunctionTableBtn("btnYusoshogaiHelp", btnYusoshogaiHelp_OnClicked);
            base.AddCommandFunctionTable(EVENT_PARAM_CALL_BUSINESS_INITIALIZATION, this.CallBusinessInitializationProcessing);
            base.AddCommandFunctionTable(EVENT_PARAM_CALL_ONEWARD_TICKET_REACQUISITION, this.CallOnewardTicketReacquisition);
            base.AddCommandFunctionTable(EVENT_PARAM_CALL_RETURNWARD_TICKET_REACQUISITION, this.CallRetrunwardTicketReacquisition);
            base.AddCommandFunctionTable(EVENT_PARAM_CALL_TICKETONEWAY, this.CallBackTicketOneway);
            base.AddCommandFunctionTable(EVENT_PARAM_CALL_TICKETONEWAY_RETURN, this.CallBackTicketOnewayReturn);

            // Two different train-products event ids map to separate calculate callbacks,
            // CallBackShowCalculate and CallBackShowCalculate2.
            base.AddCommandFunctionTable(EVENT_PARAM_CALL_TRAIN_PRODUCTS_INFO, this.CallBackShowCalculate);
            base.AddCommandFunctionTable(EVENT_PARAM_CALL_TRAIN_PRODUCTS_INFO_2, this.CallBackShowCalculate2);
            base.AddCommandFunctionTable(EVENT_PARAM_CALL_URL_ENCRYPTION, this.CallBackMobileppNoAvailableProcessing);
            base.AddCommandFunctionTable(SHOW_SUSPEND_OR_DELAY_CAUTION_20127, this.Event_SuspendOrDelayCautionInfoPage_20127);
            base.AddCommandFunctionTable(SHOW_SUSPEND_OR_DELAY_CAUTION_20129, this.Event_SuspendOrDelayCautionInfoPage_20129);

            base.AddCommandFunctionTable(ERROR_ALL_PRODUCTS_DISABLE, this.Error_AllProductsDisable);
            base.AddCommandFunctionTable(ERROR_ALL_PRODUCTS_DISABLE_INIT, this.Error_AllProductsDisableInit);
            base.AddCommandFunctionTable(ERROR_MOBILE_APP_NO_AVAILABLE, this.Error_MobileAppNoAvailable);
            base.AddCommandFunctionTable(ERROR_MOBILE_APP_NO_AVAILABLE_BROWSER, this.Error_MobileAppNoAvailableBrowser);
            base.AddCommandFunctionTable(ERROR_QR_NOT_HANDLED, this.Error_QrNotHandled);

            base.AddCommandFunctionTable(ON_CLICKED_BTN_SEAT_SELECTION, this.OnClickedbtnSeatSelection);
            base.AddCommandFunctionTable(ERROR_EQUIPMENT_PRODUCT_MISMUCH, this.Error_EquipmentProductMismatch);

            // Each command takes the parameter type that its bound view element supplies. Each
            // lambda awaits its handler, and the handlers shown below catch their own exceptions
            // and report them with the system alert.
            WakuCommand = new Command<QRRouteInformationAreaEntity.FacilityInfo.WakuInfo>(async (arg) => await BtnWaku_OnClicked(arg));
            ShowCalculateCommand = new Command<QRRouteInformationAreaEntity.Discount>(async (arg) => await BtnShowCalculate_OnClicked(arg));
            ChoiceDiscountCommand = new Command<VacantSeatDataType>(async (arg) => await RadioButtonDiscount_OnChecked(arg));
            DiscountRateAreaRadioButtonCommand = new Command<DiscountRateInformationAreaEntity>(async (arg) => await RadioButtonDiscountRateArea_OnChecked(arg));
            // The screen id is set here, before InitializeAsync reads it to create the model.
            base.ViewModelScreenId = "DSAJS167";
        }

        public override Task InitializeAsync(object navigationData)
        {
            // A new model is created on every InitializeAsync and bound to this view model, which
            // replaces any earlier instance.
            _modelInstance = new EquipmentCommodityPageModel(this, base.ViewModelScreenId);
            return base.InitializeAsync(navigationData);
        }

        public override Task InitialProcessingStartAsync()
        {
            // Business initialization is started before the base processing, and its result comes
            // back through CallBackBusinessInitializationProcessing.
            this._modelInstance.BusinessInitializationProcessing(CallBackBusinessInitializationProcessing);
            return base.InitialProcessingStartAsync();
        }

        public override bool OnBackKeyPressed()
        {
            // The back handler is dispatched to the UI dispatcher only while the page is visible.
            // The dispatch is not awaited, so the base result is returned immediately either way.
            if (PageIsVisible)
            {
                Application.Current.Dispatcher.Dispatch(async () => await BtnBack_OnClicked());
            }
            return base.OnBackKeyPressed();
        }

        /// <summary>
        /// ダイアログのボタンが押下された際の処理
        /// </summary>
        public override void DialogResult(int aPos)
        {
            switch (aPos)
            {
                case ConstFlag.ONEBTN_POPUP_OKBUTTON_1102:
                    // When OperationMode is "5" or "8", or AdditionalTicketsFlg is "1", only one
                    // modal is closed. Otherwise the app switches to tab index 2 and pops every
                    // modal back to the root.
                    if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "5" ||
                        localDataStore.GetDataStore<DtaScrStt>().OperationMode == "8" ||
                        localDataStore.GetDataStore<DtaScrStt>().AdditionalTicketsFlg == "1")
                    {
                        navigationService.PopModalAsync();
                    }
                    else
                    {
                        navigationService.TabPageMove(2);
                        navigationService.PopToRootModalAsync();
                    }
                    break;
                // 変更ボタン押下（戻る系遷移)
                case ConstFlag.DIALOG_MESSAGEBOX_BUTTON_112102:
                    // Runs the change-condition handling and clears the backup before leaving. The
                    // navigation then splits on the same three conditions as above.
                    ChangeConditionButtonClicked();
                    localDataStore.BackUpDataClear();
                    if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "5" ||
                        localDataStore.GetDataStore<DtaScrStt>().OperationMode == "8" ||
                        localDataStore.GetDataStore<DtaScrStt>().AdditionalTicketsFlg == "1")
                    {
                        navigationService.PopModalAsync();
                    }
                    else
                    {
                        navigationService.TabPageMove(2);
                        navigationService.PopToRootModalAsync();
                    }
                    break;
                case ConstFlag.ONEBTN_POPUP_OKBUTTON_1104:
                    // Closes the activity indicator before running the cancel processing.
                    _modelInstance.DoClosePopUpActivityIndicator();
                    CancelButtonProccess();
                    break;
                case ConstFlag.TWOBTN_POPUP_OKBUTTON_1105:
                    navigationService.NavigateChangeModalViewAsync<RouteSearchResultPageViewModel>();
                    break;
                // The literal 4 shares the rollback-only branch with the three named OK-button
                // codes.
                case 4:
                case ConstFlag.ONEBTN_POPUP_OKBUTTON_1108:
                case ConstFlag.ONEBTN_POPUP_OKBUTTON_1110:
                case ConstFlag.ONEBTN_POPUP_OKBUTTON_107105:
                    // バックアップHOMEを復元する。
                    localDataStore.RollBackDataStore();
                    break;
                // Same rollback as above, but it also closes the activity indicator.
                case ConstFlag.ONEBTN_POPUP_OKBUTTON_1264:
                    // バックアップHOMEを復元する。
                    localDataStore.RollBackDataStore();
                    _modelInstance.DoClosePopUpActivityIndicator();
                    break;
                // 区間外警告ダイヤログ
                case ConstFlag.TWOBTN_POPUP_OKBUTTON_106105:
                    // Restores the backed-up data before returning to the route search result
                    // screen.
                    localDataStore.RollBackDataStore();
                    navigationService.NavigateChangeModalViewAsync<RouteSearchResultPageViewModel>();
                    break;
                case ConstFlag.MOBILEPP_AVAILABLE_DIALOG_SERVICE_END_167006:
                    // Re-runs business initialization with the same callback as the initial start.
                    this._modelInstance.BusinessInitializationProcessing(CallBackBusinessInitializationProcessing);
                    break;
                // モバイルパスワードチェック 帰着払い呼出する(乗車券情報取得 RN)
                case ConstFlag.MOBILEPP_PAYMENT_ON_ARRIVAL_AVAILABLE_167301:
                    // Calls the model's web API again, and the result returns through
                    // CallBackTrainProductsInfoProcessing.
                    this._modelInstance.CallWebApi(CallBackTrainProductsInfoProcessing);
                    break;
                // モバイルパスワード利用不可警告ダイヤログ
                case ConstFlag.MOBILEPP_NOT_AVAILABLE_DIALOG_LAST_BROWSER_POSSIBLE_167007:
                    this.MakeUrl();
                    break;
                default:
                    // Any code not listed above is handled by the base class.
                    base.DialogResult(aPos);
                    break;
            }
        }

        /// <summary>
        /// 共通エラー確認画面の表示
        /// </summary>
        public void ShowCommonErrorConfirmationPage(string aErrorStr)
        {
            // Passes the generated message id and the two button labels, "back to the
            // equipment/product selection screen" and "back to home", to the common error page.
            string messageId = MessageIdGeneratorCode();
            navigationService.CommonErrorConfirmationPage(
                ShowSystemAlertDialog,
                "COMERRB00",
                this,
                aErrorStr,
                messageId,
                "設備・商品選択画面に戻る",
                "ホーム画面に戻る");
        }

        /// <summary>
        /// ダイアログ表示(OKのみ)レイアウト中央
        /// </summary>
        /// <param name="aErrorStr"></param>
        /// <param name="aCallback"></param>
        public void ShowDisplayAlert(string aErrorStr, Action aCallback = null)
        {
            // The popup has an empty title and a close button. PushAsync is not awaited, so this
            // returns before the popup is shown.
            PopUpAlertDlog popUpAlertDlog = new PopUpAlertDlog("", aErrorStr, "閉じる", aCallback, ShowSystemAlertDialog);
            MopupService.Instance.PushAsync(popUpAlertDlog);
        }

        /// <summary>
        /// ダイアログ表示(OKのみ)レイアウト左揃え
        /// </summary>
        /// <param name="aCallback"></param>
        /// <param name="aMessage"></param>
        /// <param name="aButtonStr"></param>
        public void ShowOneDisplayAlertLeftAlignment(string aMessage, string aButtonStr, double aMessageFontSize, Action aButtonCallBack = null)
        {
            // Uses the constructor overload for left alignment. The font size must be set before
            // the push so the first display uses it.
            PopUpAlertDlog popUpAlertDlog = new PopUpAlertDlog(aButtonCallBack, ShowSystemAlertDialog, string.Empty, aMessage, aButtonStr);
            popUpAlertDlog.SetMsgFontSize(aMessageFontSize);
            MopupService.Instance.PushAsync(popUpAlertDlog);
        }

        /// <summary>
        /// Looks up the message text from CommentSetting by the same 20127 id that
        /// SuspendOrDelayCautionDispJudge returns. Apart from the id, this method is identical to
        /// the 20129 version.
        /// </summary>
        private async Task ShowSuspendOrDelayCautionDialog_20127()
        {
            var messageStore = localDataStore.GetDataStore<CommentSetting>();
            var displayMessage = messageStore.GetCommentStore(SUSPEND_OR_DELAY_CAUTION_POPUP_DISP_20127);
            await navigationService.ShowSuspendOrDelayCautionInfoPage(
                ShowSystemAlertDialog,
                this,
                displayMessage,
                1
            );
        }

        private async Task ShowSuspendOrDelayCautionDialog_20129()
        {
            var messageStore = localDataStore.GetDataStore<CommentSetting>();
            var displayMessage = messageStore.GetCommentStore(SUSPEND_OR_DELAY_CAUTION_POPUP_DISP_20129);
            await navigationService.ShowSuspendOrDelayCautionInfoPage(
                ShowSystemAlertDialog,
                this,
                displayMessage,
                1
            );
        }

        /// <summary>
        /// 経路選択(列車ビュー)
        /// </summary>
        /// <param name="arg"></param>
        private async Task BtnWaku_OnClicked(QRRouteInformationAreaEntity.FacilityInfo.WakuInfo arg)
        {
            try
            {
                // Taps are ignored on a slot that is already selected or disabled, or while
                // another facility selection is still in progress.
                if (arg.IsSelected || arg.WakuIsEnabled == false || IsSelectedFacilityFlg)  //誤タップによる予期せぬ画面遷移を防ぐためのチェック
                {
                    return;
                }

                if (!IsExecuteCommand("BtnWaku_OnClicked", 0.5)) return;

                // This flag blocks further slot taps. In this method it is cleared only on the two
                // early returns below.
                IsSelectedFacilityFlg = true;

                //施設枠初期化用
                var routeInfo = _entScreenData.RouteInformationAreaInfo
                    .Where(item => item.RosenNo == arg.RosenNo && item.StrainSkbt == "1")
                    .FirstOrDefault();

                // Collects the route's six facility areas. Null areas are skipped in the loop.
                var facilityInfos = new List<QRRouteInformationAreaEntity.FacilityInfo>();
                facilityInfos.Add(routeInfo.HazaFacility);
                facilityInfos.Add(routeInfo.HazaTrainDeskFacility);
                facilityInfos.Add(routeInfo.RozaFacility);
                facilityInfos.Add(routeInfo.RozaTrainDeskFacility);
                facilityInfos.Add(routeInfo.AzaFacility);
                facilityInfos.Add(routeInfo.FreeFacility);

                // canChangeWakuFlg ends as the kind found in the last non-null area. If Haza has a
                // horizontal slot and Aza has Waku1, the value ends at 2 because Aza is processed
                // later.
                int canChangeWakuFlg = 0; //1（動的変更可能枠） ｜ 2（時刻表枠（初期固定））施設枠初期化が必要な施設枠
                bool changeFlg = false;

                foreach (var facilityInfo in facilityInfos)
                {
                    if (facilityInfo == null)
                    {
                        continue;
                    }
                    // An area with a horizontal slot is handled only through that slot, and its
                    // numbered slots are skipped.
                    if (facilityInfo.WakuForHorizontal != null)
                    {
                        canChangeWakuFlg = 1;
                        if (facilityInfo.WakuForHorizontal.IsSelected)
                        {
                            changeFlg = true;
                            facilityInfo.WakuForHorizontal.IsSelected = false;
                            GetNotSelectIcon(facilityInfo.WakuForHorizontal);
                        }
                        continue;
                    }

                    for (var i = 1; i <= MAX_WAKU; i++)
                    {
                        // Reflection reads the properties Waku1 through WakuMAX_WAKU. FacilityInfo
                        // must define every one of them, or GetProperty returns null and the call
                        // throws.
                        QRRouteInformationAreaEntity.FacilityInfo.WakuInfo? waku = (QRRouteInformationAreaEntity.FacilityInfo.WakuInfo)typeof(QRRouteInformationAreaEntity.FacilityInfo).GetProperty("Waku" + i).GetValue(facilityInfo);
                        if (waku != null)
                        {
                            canChangeWakuFlg = 2;
                            // Any slot that is already selected is deselected and its icon reset.
                            // changeFlg records that a previous choice existed.
                            if (waku.IsSelected)
                            {
                                changeFlg = true;
                                waku.IsSelected = false;
                                GetNotSelectIcon(waku);
                            }
                        }

                    }
                }

                // 施設枠初期化が必要な施設枠がない場合は、通過
                if (canChangeWakuFlg != 0)
                {
                    // With no previous selection, ChoiceTestOne decides. After clearing a previous
                    // one, ChoiceTestTwo decides and also leaves the tapped slot unselected. A
                    // true result from either check ends the tap without selecting anything.
                    if (!changeFlg)
                    {
                        if (ChoiceTestOne(arg, routeInfo, canChangeWakuFlg))
                        {
                            await Task.Delay(1);
                            IsSelectedFacilityFlg = false;
                            return;
                        }
                    }
                    else
                    {
                        if (ChoiceTestTwo(arg, routeInfo, canChangeWakuFlg))
                        {
                            await Task.Delay(1);
                            IsSelectedFacilityFlg = false;
                            arg.IsSelected = false;
                            return;
                        }
                    }
                }

                // ★★施設枠選択動作開始★★
                arg.IsSelected = true;
                GetSelectedIcon(arg);

                await FacilitySelected(arg, _entScreenData);
                await Task.Delay(1);
            }
            catch (Exception ex)
            {
                //想定外のエラーが起きた場合
                ConsoleLog.WriteLine("BtnWaku_OnClicked : " + ex.ToString());
                ShowSystemAlertDialog();
            }
        }

        /// <summary>
        ///料金を計算するボタン押下
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private async Task BtnShowCalculate_OnClicked(QRRouteInformationAreaEntity.Discount arg)
        {
            // The repeat check runs before the backup. The backup is then taken even when the
            // calculation flag causes an early return.
            if (!IsExecuteCommand("BtnShowCalculate_OnClicked", 0.5)) return;

            localDataStore.BackupDataStore();
            try
            {
                // IsSelectedCalculationFlg blocks a second calculation and is not cleared in this
                // method.
                if (IsSelectedCalculationFlg) return;

                IsSelectedCalculationFlg = true;

                BtnShowCalculate();
                await Task.Delay(1);
            }
            catch (Exception ex)
            {
                //想定外のエラーが起きた場合
                ConsoleLog.WriteLine("BtnShowCalculate_OnClicked : " + ex.ToString());
                ShowSystemAlertDialog();
            }
        }

        private async Task RadioButtonDiscount_OnChecked(VacantSeatDataType arg)
        {
            try
            {
                // A discount that is already checked or disabled, or a selection still in
                // progress, ends the handler. IsExecuteCommand is called with the same key string
                // as the facility slot handler.
                if (arg.CheckFlag || arg.IsCheckedEnabled == false || IsSelectedDiscountFlg)
                {
                    return;
                }

                if (!IsExecuteCommand("BtnWaku_OnClicked", 0.5)) return;

                // The flag is set before IscheckedDiscount runs and is not cleared in this method.
                IsSelectedDiscountFlg = true;
                IscheckedDiscount(arg);
                await Task.Delay(1);
            }
            catch (Exception ex)
            {
                //想定外のエラーが起きた場合
                ConsoleLog.WriteLine("RadioButtonDiscount_OnChecked : " + ex.ToString());
                ShowSystemAlertDialog();
            }
        }
    }
}
