/*
 * Runs the equipment and product selection screen's view model. The constructor maps button names
 * and event-parameter keys to handlers, creates three typed commands for slot taps, fare
 * calculation and discount choice, and sets the screen ID. InitializeAsync creates the page model,
 * and InitialProcessingStartAsync then asks it to run business initialization. Most button
 * handlers back up the local data store, use a per-action flag to block repeated taps, and branch
 * on whether ReservationKbn is the early-reservation value before navigating. Error handlers store
 * an error code in the screen state and show a dialog; the position the user picks comes back
 * through DialogResult, which rolls back or resets stores and navigates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Mopups.Services;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using Newtonsoft.Json;
using Microsoft.Maui.Graphics.Text;
using Mopups.Pages;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107
{
    /// <summary>
    /// 設備商品選択画面のViewModelです
    /// </summary>
    public partial class EquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        // 輸送障害モード時設定割引コード
        private List<string> inKiwari = new List<string>()
        {
            EnumProccessor.EnumToString(Category.きっぷ),
            EnumProccessor.EnumToString(Category.割引券),
            EnumProccessor.EnumToString(Category.繰越乗車券),
            EnumProccessor.EnumToString(Category.定期券連続割引),
            EnumProccessor.EnumToString(Category.ウエルカムきっぷ),
            EnumProccessor.EnumToString(Category.特定区間きっぷ),
            EnumProccessor.EnumToString(Category.沿線北海道171割引)
        };

        // 輸送障害モード時設定企画コード
        private List<string> inKikaku = new List<string>()
        {
            "282",
            "298"
        };

        /// <summary>
        /// ビジネスエラー一覧 操作モード
        /// 発券．コム・駅の窓口での指定席券分岐で発給以外のすべて
        /// </summary>
        private List<string> errorOperationList = new List<string>()
        {
            EnumProccessor.EnumToString(eOperationMode.変更),
            EnumProccessor.EnumToString(eOperationMode.発券_駅の窓口で指定席券の発給以外),
            EnumProccessor.EnumToString(eOperationMode.発券_コム端末の指定席券の発給以外),
            EnumProccessor.EnumToString(eOperationMode.コミケット発券)
        };

        // 深夜帯エラー判定対象の操作モード
        private List<string> errorNightReceptionList = new List<string>()
        {
            EnumProccessor.EnumToString(eOperationMode.変更),
            EnumProccessor.EnumToString(eOperationMode.TicketlessAdvanceReservation),
            EnumProccessor.EnumToString(eOperationMode.発券_駅の窓口で指定席券の発給以外),
            EnumProccessor.EnumToString(eOperationMode.発券_コム端末の指定席券の発給以外),
            EnumProccessor.EnumToString(eOperationMode.コミケット発券)
        };


        #region 非表示エリア関連

        // 操作ログ出力パラメータ
        private string[] DSAJS107_OutputParameter_01 = { "料金を計算する", "座席指定へ進む", "帰りの列車選択へ進む" };
        // 操作名
        private string[] DSAJS107_OperationName = { "料金を計算するボタン押下", "座席指定へ進むボタン押下", "帰りの列車選択へ進むボタン押下" };

        #endregion

        ///**************** ここまで　変数 ****************/
        ///**************** ここから　処理 ****************/

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EquipmentCommodityPageViewModel(INavigationService navigationService)
          : base(navigationService, false)
        {
            // 戻る
            this.AddCommandFunctionTableBtn("btnBack", ExecButtonFunction(this.BtnBack_OnClicked));
            // 条件を変更する
            this.AddCommandFunctionTableBtn("btnChangeConditions", ExecButtonFunction(this.BtnChangeConditions_OnClicked));
            // 座席指定へ進む
            this.AddCommandFunctionTableBtn("btnSeatSelection", ExecButtonFunction(this.BtnSeatSelection_OnClicked));
            // 帰りの列車選択へ進む
            this.AddCommandFunctionTableBtn("btnReturnTrainSelection", ExecButtonFunction(this.BtnReturnTrainSelection_OnClicked));
            // 理由指定しないで次へ
            this.AddCommandFunctionTableBtn("btnStopSpecifying", ExecButtonFunction(this.BtnStopSpecifying_OnClicked));
            // ?ボタン
            this.AddCommandFunctionTableBtn("btnYusoshogaiHelp", this.BtnYusoshogaiHelp_OnClicked);

            // These callbacks and error handlers are keyed by event-parameter constants rather
            // than button names. Like the help button above, they are registered without the
            // ExecButtonFunction wrapper that the other buttons use.
            this.AddCommandFunctionTable(EVENT_PARAM_CALL_BUSINESS_INITIALIZATION, this.CallBusinessInitializationProcessing);
            this.AddCommandFunctionTable(EVENT_PARAM_CALL_TRAIN_PRODUCTS_INFO, this.CallBackShowCalculate);
            this.AddCommandFunctionTable(EVENT_PARAM_CALL_TRAIN_PRODUCTS_INFO_2, this.CallBackShowCalculate2);
            this.AddCommandFunctionTable(EVENT_PARAM_CALL_TRAIN_PRODUCTS_INFO_SOKI, this.CallBackShowCalculateSoki);
            this.AddCommandFunctionTable(EVENT_PARAM_CALL_URL_ENCRYPTION, this.CallBackMobileppNoAvailableProcessing);
            this.AddCommandFunctionTable(EVENT_PARAM_CALL_GET_BALANCE, this.CallBackGetBalance);
            // The error handlers go into the same table as the data callbacks, so both are reached
            // through the same key lookup.
            this.AddCommandFunctionTable(ERROR_ALL_PRODUCTS_DISABLE, this.Error_AllProductsDisable);
            this.AddCommandFunctionTable(ERROR_ALL_PRODUCTS_DISABLE_INIT, this.Error_AllProductsDisableInit);
            this.AddCommandFunctionTable(ERROR_MOBILE_APP_NO_AVAILABLE, this.Error_MobileAppNoAvailable);
            this.AddCommandFunctionTable(ERROR_MOBILE_APP_NO_AVAILABLE_BROWSER, this.Error_MobileAppNoAvailableBrowser);
            this.AddCommandFunctionTable(ERROR_NIGHT_RECEPTION, this.Error_NightReception);
            this.AddCommandFunctionTable(ERROR_NIGHT_RECEPTION2, this.Error_NightReception2);
            // Each async lambda becomes the command's Action<T>, so the command does not await the
            // handler. Most of the handlers wrap their work in try/catch and show the system alert
            // dialog themselves.
            WakuCommand = new Command<RouteInformationAreaEntity.FacilityInfo.WakuInfo>(async (arg) => await BtnWaku_OnClicked(arg));
            ShowCalculateCommand = new Command<RouteInformationAreaEntity.Discount>(async (arg) => await BtnShowCalculate_OnClicked(arg));
            ChoiceDiscountCommand = new Command<VacantSeatDataType>(async (arg) => await RadioButtonDiscount_OnChecked(arg));

            // InitializeAsync passes this ID to the page model, so it has to be set here in the
            // constructor.
            this.ViewModelScreenId = "DSAJS107";
        }

        #endregion

        #region InitializeAsync

        public override Task InitializeAsync(object navigationData)
        {
            // Builds the page model from this view model and the screen ID.
            // InitialProcessingStartAsync calls _modelInstance, so it relies on this having run
            // first.
            _modelInstance = new EquipmentCommodityPageModel(this, ViewModelScreenId);
            return base.InitializeAsync(navigationData);
        }

        #endregion

        #region InitialProcessingStartAsync

        /// <summary>
        ///画面初期表示実行
        /// </summary>
        /// <returns></returns>
        public override Task InitialProcessingStartAsync()
        {
            //画面初期表示実行
            _modelInstance.BusinessInitializationProcessing(() =>
            {
                // This is the continuation handed to the page model. The work that follows
                // business initialization lives in CallBackBusinessInitializationProcessing, not
                // in this method.
                CallBackBusinessInitializationProcessing();

            });

            return base.InitialProcessingStartAsync();
        }

        #endregion

        #region OnBackKeyPressed

        /// <summary>
        /// OS固有の戻るボタン押下処理
        /// </summary>
        /// <returns></returns>
        public override bool OnBackKeyPressed()
        {
            // The hardware back key runs the screen's back-button logic only while PageIsVisible
            // is true.
            if (this.PageIsVisible == true)
            {
                // BtnBack_OnClicked is queued on the dispatcher rather than awaited. The base
                // result below is therefore returned before the back processing runs.
                Application.Current.Dispatcher.Dispatch(async () =>
                {
                    await BtnBack_OnClicked();
                });
            }
            return base.OnBackKeyPressed();
        }

        #endregion

        #region DialogResult

        /// <summary>
        /// ダイアログコールバック関数
        /// </summary>
        public override void DialogResult(int aPos)
        {

            // ClearEastParameter runs for every dialog result before the position-specific branch,
            // including positions handed to the base class.
            ClearEastParameter();

            // aPos is the position ID given when the dialog was shown. For example,
            // Error_AllProductsDisable passes PosID_DSAJS107_TO_DSAJS102, while
            // Error_MobileAppNoAvailable and Error_NightReception pass PosID_DSAJS107_TO_DSAJS105.
            switch (aPos)
            {
                // 輸送障害モード：座席指定へ進む押下後DSAJS102へ戻る
                case PosID_DSAJS107_TO_DSAJS102:
                    // When OperationMode is "5" or "8", only one modal level is popped. Otherwise
                    // the tab moves to index 2 and the modal stack is popped to its root.
                    // DialogResult is synchronous, so the pop is not awaited.
                    if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "5" || localDataStore.GetDataStore<DtaScrStt>().OperationMode == "8")
                    {
                        // 変発型のモーダル化でPopToRootAsync処理が一つ上の変発画面に遷移してしまう為、遷移先を分岐
                        _ = navigationService.PopModalAsync(true);
                    }
                    else
                    {
                        // The tab is switched before the modal stack is popped, so the root that
                        // is revealed belongs to tab 2.
                        navigationService.TabPageMove(2);
                        _ = navigationService.PopToRootModalAsync();
                    }

                    break;
                // 輸送障害モード：条件変更押下後DSAJS102へ戻る
                case PosID_ERROR112_TO_DSAJS102:
                    // This case runs the condition-change processing and clears the backup data
                    // before navigating. After that, there is no backup left to roll back to.
                    ChangeConditionButtonClicked();
                    // 操作モード.「変更」、「発券_駅の窓口での指定席券の発給以外」、「発券_コム端末の指定席券の発給以外」、「コミケット発券」の場合、一つ上の画面に戻る
                    // 発給以外の場合も列車検索結果一覧画面に戻りたいが輸送障害モードでは途中で戻ると列車反映ができなくなるため列車検索結果に戻るを上書き不可
                    localDataStore.BackUpDataClear();
                    // This uses the same "5"/"8" branch as the case above and in
                    // BtnChangeConditions_OnClicked.
                    if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "5" || localDataStore.GetDataStore<DtaScrStt>().OperationMode == "8")
                    {
                        // 変発型のモーダル化でPopToRootAsync処理が一つ上の変発画面に遷移してしまう為、遷移先を分岐
                        _ = navigationService.PopModalAsync(true);
                    }
                    else
                    {
                        navigationService.TabPageMove(2);
                        _ = navigationService.PopToRootModalAsync();
                    }
                    break;
                // 列車検索結果へ戻るを選択
                case PosID_DSAJS107_TO_DSAJS104:
                    ((ModelBase)_modelInstance).DoClosePopUpActivityIndicator();
                    // The operation-mode string returned by CancelButtonProccess is ignored here.
                    // BtnBack_OnClicked uses the same call's result to pick where to go.
                    CancelButtonProccess();
                    break;
                // 列車検索結果へ戻る場合
                case PosID_DSAJS107_TO_DSAJS105:
                    // This only navigates to route search results. Unlike
                    // PosID_DSAJS106_VIA_107_TO_DSAJS105 below, it does not roll back the data
                    // store first.
                    _= navigationService.NavigateChangeModalViewAsync<DSAJS105.RouteSearchResultPageViewModel>();
                    break;
                // (20210226対応)
                case 4:
                case PosID_DSAJS107_TO_DSAJS108:
                case PosID_DSAJS107_TO_DSAJS110:
                case PosID_DSAJS107_TO_DSAJS105_ERROR:
                    localDataStore.RollBackDataStore();
                    break;
                // Rolls the data store back, then moves to route search results.
                case PosID_DSAJS106_VIA_107_TO_DSAJS105:
                    localDataStore.RollBackDataStore();
                    _ = navigationService.NavigateChangeModalViewAsync<DSAJS105.RouteSearchResultPageViewModel>();
                    break;
                //(20230626 変発対応)
                case PosID_DSAJS107_TO_DSAJS105_ERROR_SOKI:
                    // The DtaObSokiVacCond, DtaObSokiVacRst, DtaSokiVacRst and DtaSokiTrList
                    // stores are replaced with new instances instead of rolled back, and then the
                    // user moves to route search results.
                    localDataStore.SetDataStore(new DtaObSokiVacCond());
                    localDataStore.SetDataStore(new DtaObSokiVacRst());
                    localDataStore.SetDataStore(new DtaSokiVacRst());
                    localDataStore.SetDataStore(new DtaSokiTrList());
                    _ = navigationService.NavigateChangeModalViewAsync<DSAJS105.RouteSearchResultPageViewModel>();
                    break;
                // Any position not listed above goes to the base class handler, after
                // ClearEastParameter has already run.
                default:
                    base.DialogResult(aPos);
                    break;
            }
        }

        #endregion

        #region 各種関数

        #region ShowCommonErrorConfirmationPage

        /// <summary>
        /// 共通エラー確認ページ表示処理
        /// </summary>
        public void ShowCommonErrorConfirmationPage(string aErrorStr)
        {
            //コード取得
            var commentCode = MessageIdGeneratorCode();

            // Shows the common error page with the message ID from MessageIdGeneratorCode and two
            // choices: return to this screen or return home. ShowSystemAlertDialog is passed along
            // as a callback.
            navigationService.CommonErrorConfirmationPage(
                ShowSystemAlertDialog, "COMERRB00", this, aErrorStr, commentCode,
                    "設備・商品選択画面に戻る", "ホーム画面に戻る", 0, 1, "", 0, ""
                );
        }

        #endregion

        #region ShowDisplayAlert

        /// <summary>
        /// アラートダイアログ表示
        /// </summary>
        /// <param name="aErrorStr"></param>
        /// <param name="aCallback"></param>
        public void ShowDisplayAlert(string aErrorStr, Action aCallback = null)
        {
            //ダイアログ生成
            var dialog = new PopUpAlertDlog(string.Empty, aErrorStr, "閉じる", aCallback, ShowSystemAlertDialog);

            //アラートダイアログ表示
            MopupService.Instance.PushAsync(dialog, true);
        }

        #endregion

        #endregion

        #region コマンドコールバック処理

        #region btnWaku Command

        /// <summary>
        /// 枠 ボタン
        /// </summary>
        private async Task BtnWaku_OnClicked(RouteInformationAreaEntity.FacilityInfo.WakuInfo arg)
        {
            // Any exception below is logged under this method's name and shown to the user as the
            // system alert.
            try
            {
                // For early reservation, the tap goes straight to FacilitySelectedSoki. This skips
                // the re-entry flag, IsExecuteCommand and all of the selection logic below.
                if (localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == EnumProccessor.EnumToString(eReservationKbn.EarlyReservation))
                {
                    //20230626 変発対応
                    FacilitySelectedSoki(arg);
                    return;
                }
                // Ignores a tap on a slot that is already selected or disabled, or one that
                // arrives while an earlier facility selection is still being processed.
                if (arg.IsSelected || !arg.WakuIsEnabled || IsSelectedFacilityFlg)
                {
                    return;
                }
                // After the cheap guards, the tap is further gated by IsExecuteCommand, keyed on
                // this method's name.
                if (!IsExecuteCommand(nameof(BtnWaku_OnClicked)))
                {
                    return;
                }
                // The flag is set before any await so a second tap is stopped by the guard above.
                // This method clears it only on the two early returns after ChoiceTestOne or
                // ChoiceTestTwo.
                IsSelectedFacilityFlg = true;

                // Takes the first route entry whose RosenNo matches the tapped slot and whose
                // StrainSkbt equals the HcTrain value.
                RouteInformationAreaEntity selectedFacilityInfo = _entScreenData.RouteInformationAreaInfo!.Where(item => item.RosenNo == arg.RosenNo &&
                item.StrainSkbt == EnumProccessor.EnumToString(eStrainIsHcTrain.HcTrain)).FirstOrDefault();

                // Gathers the six facilities of that route in a fixed order. Any of them can be
                // null, and the loop skips null entries.
                List<RouteInformationAreaEntity.FacilityInfo?> facilityInfoList = [];
                facilityInfoList.Add(selectedFacilityInfo.HazaFacility);
                facilityInfoList.Add(selectedFacilityInfo.HazaTrainDeskFacility);
                facilityInfoList.Add(selectedFacilityInfo.RozaFacility);
                facilityInfoList.Add(selectedFacilityInfo.RozaTrainDeskFacility);
                facilityInfoList.Add(selectedFacilityInfo.AzaFacility);
                facilityInfoList.Add(selectedFacilityInfo.FreeFacility);

                // mode records which slot layout was found. It stays 0 when no facility has slots,
                // and becomes 1 for a horizontal slot or 2 for a numbered slot. Later facilities
                // overwrite earlier ones, so the last facility that has slots decides the value.
                // isSelect becomes true if any existing selection was found.
                int mode = 0;
                bool isSelect = false;
                foreach (RouteInformationAreaEntity.FacilityInfo? facilityInfo in facilityInfoList)
                {
                    if (facilityInfo != null)
                    {
                        // A facility that has WakuForHorizontal is handled only through that slot;
                        // continue skips its numbered slots.
                        if (facilityInfo.WakuForHorizontal != null)
                        {
                            mode = 1;

                            if (facilityInfo.WakuForHorizontal.IsSelected)
                            {
                                isSelect = true;
                                // Every slot that was selected is deselected and its icon reset.
                                // Before arg is marked below, no slot in these six facilities
                                // stays selected.
                                facilityInfo.WakuForHorizontal.IsSelected = false;
                                GetNotSelectIcon(facilityInfo.WakuForHorizontal);
                            }

                            continue;
                        }

                        // Reads the properties Waku1 through Waku7 by reflection. This requires
                        // FacilityInfo to declare all seven. A null value means that slot does not
                        // exist for the facility.
                        for (int i = 1; i <= 7; i++)
                        {
                            RouteInformationAreaEntity.FacilityInfo.WakuInfo? waku = (RouteInformationAreaEntity.FacilityInfo.WakuInfo?)(typeof(RouteInformationAreaEntity.FacilityInfo).GetProperty($"Waku{i}"))!.GetValue(facilityInfo);
                            if (waku != null)
                            {
                                mode = 2;

                                if (waku.IsSelected)
                                {
                                    isSelect = true;
                                    waku.IsSelected = false;
                                    GetNotSelectIcon(waku);
                                }
                            }

                        }
                    }
                }

                // With no slots at all (mode 0), both checks are skipped and arg is selected
                // directly.
                if (mode != 0)
                {
                    if (!isSelect)
                    {
                        // When nothing was selected before, ChoiceTestOne can reject the new
                        // choice. In that case the flag is released and arg stays unselected.
                        if (ChoiceTestOne(arg, selectedFacilityInfo, mode))
                        {
                            await Task.Delay(1);
                            IsSelectedFacilityFlg = false;
                            return;
                        }
                    }
                    else
                    {
                        // When an earlier selection was found, ChoiceTestTwo can reject the new
                        // choice. In that case arg is set unselected, and the earlier selection
                        // stays cleared because the loop above already removed it.
                        if (ChoiceTestTwo(arg, selectedFacilityInfo, mode))
                        {
                            await Task.Delay(1);
                            IsSelectedFacilityFlg = false;
                            arg.IsSelected = false;
                            return;
                        }
                    }
                }

                // Marks the tapped slot selected and swaps its icon. FacilitySelected then
                // processes the choice against the screen data.
                arg.IsSelected = true;
                GetSelectedIcon(arg);

                await FacilitySelected(arg, _entScreenData);
                // A 1 ms delay that makes the method continue asynchronously before it returns.
                await Task.Delay(1);

            }
            catch (System.Exception ex)
            {
                // The exception text is written to the console with this method's name as a
                // prefix.
                ConsoleLog.WriteLine("BtnWaku_OnClicked : " + ex.ToString());

                ShowSystemAlertDialog();
            }
        }

        #endregion

        #region ShowCalculateCommand

        /// <summary>
        /// 料金を計算するボタン押下
        /// </summary>
        private async Task BtnShowCalculate_OnClicked(RouteInformationAreaEntity.Discount arg)
        {
            // The IsExecuteCommand check and the backup both run before the re-entry flag test. A
            // repeated tap therefore still takes a new backup before it is ignored.
            if (!IsExecuteCommand(nameof(BtnShowCalculate_OnClicked)))
            {
                return;
            }

            // Backs up the local data store before the calculation starts, as the other action
            // buttons do.
            localDataStore.BackupDataStore();

            try
            {
                // Once IsSelectedCalculationFlg is set, this method does not clear it.
                if (IsSelectedCalculationFlg)
                {
                    return;
                }

                IsSelectedCalculationFlg = true;

                // btnShowCalculate is called without the arg discount passed to this handler.
                btnShowCalculate();
                await Task.Delay(1);
            }
            catch (System.Exception ex)
            {
                ConsoleLog.WriteLine("BtnShowCalculate_OnClicked : " + ex.ToString());

                ShowSystemAlertDialog();
            }
        }

        #endregion

        #region ChoiceDiscountCommand

        /// <summary>
        /// ラジオボタン
        /// </summary>
        private async Task RadioButtonDiscount_OnChecked(VacantSeatDataType arg)
        {
            try
            {
                // Ignores a row that is already checked or disabled, or one that arrives while
                // another discount change is still being processed.
                if (arg.CheckFlag || !arg.IsCheckedEnabled || IsSelectedDiscountFlg)
                {
                    return;
                }
                if (!IsExecuteCommand(nameof(BtnWaku_OnClicked)))
                {
                    return;
                }

                // The flag is set before IscheckedDiscount so taps during its processing are
                // rejected by the guard above.
                IsSelectedDiscountFlg = true;

                IscheckedDiscount(arg);
                await Task.Delay(1);
            }
            catch (System.Exception ex)
            {
                ConsoleLog.WriteLine("RadioButtonDiscount_OnChecked : " + ex.ToString());

                ShowSystemAlertDialog();
            }
        }

        #endregion

        #region btnBack Command

        /// <summary>
        /// 戻るボタン押下
        /// </summary>
        private async Task BtnBack_OnClicked()
        {
            //バックアップ更新
            localDataStore.BackupDataStore();

            // Early reservation uses its own cancel path and returns without navigating from this
            // method.
            if (localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == EnumProccessor.EnumToString(eReservationKbn.EarlyReservation))
            {
                CancelButtonProccessSoki();
                return;
            }

            // CancelButtonProccess returns an operation-mode string. TicketlessAdvanceReservation
            // leads back to the date setting screen; any other value leads to route search
            // results.
            if (CancelButtonProccess() == EnumProccessor.EnumToString(eOperationMode.TicketlessAdvanceReservation))
            {
                await navigationService.NavigateChangeModalViewAsync<DSAJS104.DateSettingPageViewModel>();
            }
            else
            {
                await navigationService.NavigateChangeModalViewAsync<DSAJS105.RouteSearchResultPageViewModel>();
            }
        }

        #endregion

        #region btnChangeConditions Command

        /// <summary>
        /// 条件を変更するボタン押下
        /// </summary>
        private async Task BtnChangeConditions_OnClicked()
        {
            // Unlike the other action buttons, this one takes no backup before processing.
            if (localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == EnumProccessor.EnumToString(eReservationKbn.EarlyReservation))
            {
                ChangeConditionButtonClickedSoki();
            }
            else
            {
                // After the condition-change processing, the same "5"/"8" branch as in
                // DialogResult picks between popping one modal level and popping to the root of
                // tab 2.
                ChangeConditionButtonClicked();
                // 操作モード.「変更」、「発券_駅の窓口での指定席券の発給以外」、「発券_コム端末の指定席券の発給以外」、「コミケット発券」の場合、一つ上の画面に戻る
                // 発給の場合、入力画面（DSAJS104）に戻る
                if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "5" || localDataStore.GetDataStore<DtaScrStt>().OperationMode == "8")
                {
                    // 変発型のモーダル化でPopToRootAsync処理が一つ上の変発画面に遷移してしまう為、遷移先を分岐
                    await navigationService.PopModalAsync(true);
                }
                else
                {
                    navigationService.TabPageMove(2);
                    await navigationService.PopToRootModalAsync();
                }
            }
        }

        #endregion

        #region btnSeatSelection Command

        /// <summary>
        /// 座席指定へ進むボタン押下
        /// </summary>
        private async Task BtnSeatSelection_OnClicked()
        {
            // The backup is taken before the re-entry check, so a tap that is ignored still
            // refreshes it.
            localDataStore.BackupDataStore();
            if (IsSelectedSeatFlg)
            {
                return;
            }
            IsSelectedSeatFlg = true;

            // Early reservation uses the Soki seat-selection path; every other reservation kind
            // uses the normal one.
            if (localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == EnumProccessor.EnumToString(eReservationKbn.EarlyReservation))
            {
                //20230626 変発対応
                await OnClickedbtnSeatSelectionSoki();
            }
            else
            {
                await OnClickedbtnSeatSelection();
            }
            // The flag is cleared only after the chosen path has finished its awaits, so taps
            // during that time are ignored.
            IsSelectedSeatFlg = false;
        }


        #endregion

        #region btnReturnTrainSelection Command

        /// <summary>
        /// 帰りの列車選択へ進むボタン押下
        /// </summary>
        private async Task BtnReturnTrainSelection_OnClicked()
        {
            localDataStore.BackupDataStore();
            if (IsSelectedReturnTrainFlg)
            {
                return;
            }
            // The steps below run synchronously in this order: facility check, update history, PH
            // condition, operation log and screen state. Only then does the user move to route
            // search results to pick the return train.
            IsSelectedReturnTrainFlg = true;

            //選択設備チェック
            CheckSelectedFacility();

            //更新履歴保存
            ReturnTrainSelectionUpdateHistory();

            //PH券条件更新
            SetDtaPHCond();

            //オペレーションログ
            SetDtcIfdataOpeLog(BTN_EVENT_RETURN_TRAIN_SELECTION);

            //画面共有テーブル共通項目更新
            SetDtaScrSttReturnTrainSelection();

            // Returns to route search results so the return train can be chosen.
            await navigationService.NavigateChangeModalViewAsync<DSAJS105.RouteSearchResultPageViewModel>();
        }


        #endregion

        #region btnStopSpecifying Command

        /// <summary>
        /// 理由指定しないへ進むボタン押下
        /// </summary>
        private async Task BtnStopSpecifying_OnClicked()
        {
            localDataStore.BackupDataStore();
            // StopSpecifyingClicked has to run before JudgeScreenTransition. A result of
            // "DSAJS172" opens the QR confirmation page; any other value opens
            // ConfirmSubscriptionPageViewModel.
            StopSpecifyingClicked();
            if (JudgeScreenTransition() == "DSAJS172")
            {
                await navigationService.NavigateChangeModalViewAsync<DSAJS172.QRConfirmSubscriptionPageViewModel>();
            }
            else
            {
                await navigationService.NavigateChangeModalViewAsync<DSAJS112.ConfirmSubscriptionPageViewModel>();
            }
        }

        #endregion

        #region BtnYusoshogaiHelp_OnClicked
        private async Task BtnYusoshogaiHelp_OnClicked()
        {
            // Shows the help image popup. The delay below only gives the method an await.
            DoShowHelpPopUp("help_unkyuu_chien_description.png");

            await Task.Delay(1);
        }
        #endregion

        #region Command

        /// <summary>
        /// 空席情報存在しないエラー
        /// </summary>
        private async Task Error_AllProductsDisable()
        {
            // Records error code "8030" in the screen state, then shows message "018096" with two
            // choices: return to DSAJS102 or return home. The first choice maps to
            // PosID_DSAJS107_TO_DSAJS102 in DialogResult.
            SetDtaScrSttErrorCode("8030");

            await SpecifyTheReturnDestinationDialogDisplay(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018096"), MessageIdGeneratorCode(),
             BACK_TO_DSAJS102, "ホーム画面に戻る",
             PosID_DSAJS107_TO_DSAJS102, 1);

            await Task.Delay(1);
        }

        /// <summary>
        /// 空席情報存在しないエラー
        /// </summary>
        private async Task Error_AllProductsDisableInit()
        {

            // Instead of recording an error code, this variant resets the seat-selection initial
            // settings, then shows the same dialog as Error_AllProductsDisable.
            SetSelectSeatInitialSetting();

            await SpecifyTheReturnDestinationDialogDisplay(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018096"), MessageIdGeneratorCode(),
             BACK_TO_DSAJS102, "ホーム画面に戻る",
             PosID_DSAJS107_TO_DSAJS102, 1);

            await Task.Delay(1);
        }

        /// <summary>
        /// モバイル利用不可アラートエラー
        /// </summary>
        private async Task Error_MobileAppNoAvailable()
        {
            // Records "8027" and shows message "018904". Choosing the first option reaches
            // PosID_DSAJS107_TO_DSAJS105, which navigates to route search results without a
            // rollback.
            SetDtaScrSttErrorCode("8027");

            //ダイアログ表示
            await SpecifyTheReturnDestinationDialogDisplay(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018904"), MessageIdGeneratorCode(),
             BACK_TO_DSAJS105, "ホーム画面に戻る",
             PosID_DSAJS107_TO_DSAJS105, 1);

            await Task.Delay(1);
        }

        /// <summary>
        /// 携帯端末非対応エラー(ブラウザ遷移)
        /// </summary>
        private async Task Error_MobileAppNoAvailableBrowser()
        {
            SetDtaScrSttErrorCode("8027");
            // Shows the browser-launch confirmation with message "018099". The URL comes from
            // ResponseUrl in the DtaEncrypt store, and the return target and its code come from
            // JudgeErrorScreenTransition and JudgeErrorScreenTransitionCode.
            JudgeErrorScreenTransition();

            //ブラウザ起動
            await navigationService.CommonErrorConfirmationPage(
                ShowSystemAlertDialog, "COMERRB00", this, localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018099") /*ブラウザ起動確認メッセージ*/,
                null, START_BROWSER, JudgeErrorScreenTransition(), 3, JudgeErrorScreenTransitionCode(), "", 1,localDataStore.GetDataStore<DtaEncrypt>().ResponseUrl
                );

            await Task.Delay(1);
        }

        /// <summary>
        /// 深夜帯利用不可アラートエラー
        /// </summary>
        private async Task Error_NightReception()
        {
            // Records the transition parent and error code "8008". The time window returned by
            // GetNightAvailableTime is not used here, unlike in Error_NightReception2.
            SetDtaScrSttTransitionParent();
            SetDtaScrSttErrorCode("8008");
            Functions.GetNightAvailableTime(localDataStore.GetDataStore<AppSettings>()); //(20210915 モバイルEASY工程対応)

            // Replaces DtaTRList with a new instance, which resets the round-trip train list
            // before the dialog appears.
            localDataStore.SetDataStore(new DtaTRList()); //◆往復リセット

            // Message "011009" is used as is, with no time values filled in.
            var comment = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("011009");

            //ダイアログ表示
            await SpecifyTheReturnDestinationDialogDisplay(comment, MessageIdGeneratorCode(),
                                BACK_TO_DSAJS105, "ホーム画面に戻る",
                                PosID_DSAJS107_TO_DSAJS105, 1);

            await Task.Delay(1);

        }

        /// <summary>
        /// Like Error_NightReception but with error code "8016". The available time window is put
        /// into the message, and the only choice offered is to return home.
        /// </summary>
        private async Task Error_NightReception2()
        {
            SetDtaScrSttTransitionParent();
            SetDtaScrSttErrorCode("8016");

            // Each TimeSpan's Ticks become a DateTime printed as "H:mm" with no leading zero. For
            // example, 5 h 30 min shows as "5:30" and 23 h shows as "23:00".
            var startEndTime = Functions.GetNightAvailableTime(localDataStore.GetDataStore<AppSettings>()); //(20210915 モバイルEASY工程対応)

            localDataStore.SetDataStore(new DtaTRList()); //◆往復リセット

            // When ReservationKbn is neither eReservationKbn.通常 nor eReservationKbn.指定済み, the
            // message stays empty.
            string comment = string.Empty;

            //＜通常＞
            if (localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == EnumProccessor.EnumToString(eReservationKbn.通常))
            {
                comment = String.Format(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("010198")
                    , new DateTime(startEndTime.StartTime.Ticks).ToString("H:mm"), new DateTime(startEndTime.EndTime.Ticks).ToString("H:mm"));
            }
            else if (localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == EnumProccessor.EnumToString(eReservationKbn.指定済み))
            {
                comment = String.Format(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("010199")
                    , new DateTime(startEndTime.StartTime.Ticks).ToString("H:mm"), new DateTime(startEndTime.EndTime.Ticks).ToString("H:mm"));
            }

            // The dialog offers a single choice, returning to the home screen.
            await AfteConfirmationReturnToHOMEDialogDisplay(comment, MessageIdGeneratorCode(),
                "ホーム画面に戻る", 1);

            await Task.Delay(1);

        }

        /// <summary>
        /// 変更/取消不可の特定割引の乗継発駅が利用列車発駅に一致しなかった場合
        /// </summary>
        private async Task Error_MismatchDiscountTransfer()
        {
            // Records "8036" and shows message "020108". The first choice reaches
            // PosID_DSAJS107_TO_DSAJS105 in DialogResult.
            SetDtaScrSttErrorCode("8036");

            await SpecifyTheReturnDestinationDialogDisplay(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020108"), MessageIdGeneratorCode(),
            BACK_TO_DSAJS105, "ホーム画面に戻る",
            PosID_DSAJS107_TO_DSAJS105, 1);
        }

        /// <summary>
        /// 輸送障害モード時のアラート表示
        /// </summary>        
        private async Task Alert_YusoShogaiMode(string commentCode)
        {
            // Shows the suspension or delay caution page with the message looked up by
            // commentCode, passing this view model as the dialog owner.
            await navigationService.ShowSuspendOrDelayCautionInfoPage(ShowSystemAlertDialog, this, localDataStore.GetDataStore<CommentSetting>().GetCommentStore(commentCode), 1);
        }

        #endregion

        #endregion
    }
}
