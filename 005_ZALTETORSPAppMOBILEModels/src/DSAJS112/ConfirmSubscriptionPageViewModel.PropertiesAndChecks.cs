/*
 * Holds the bindable state, command wiring, input checks and local data store updates for the view
 * model of the page that confirms sale reservation details. The constructor maps button ids, tab
 * taps, seat changes, security code unfocus and API callbacks into the command function tables, so
 * each view event reaches one handler. Most button handlers back up the local data store first and
 * then rewrite screen-state data, navigate, or call processing methods of the class such as
 * ConfirmContentProcessAsync and CancelApplicationProcess. EntScreenData, the local data store
 * sets (DtaPYDtil, DtaRARCon, DtaRSRute, DtaScrStt) and ViewPageType are the shared state.
 * ViewPageType decides which validation setter, top caution text and security code check apply.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using System.Windows.Input;
using Constant = ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Constant;
using System.Collections.Generic;
using System.Linq;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;


namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    ///     販売予約情報の確認ページのビューモデル
    /// </summary>
    public partial class ConfirmSubscriptionPageViewModel : BusinessViewModel
    {
        #region プロパティ

        /// <summary>
        /// 画面表示種別
        /// </summary>
        ViewPageType _viewPageType = ViewPageType.NormalEntry;
        /// <summary>
        /// Raises change notification only when the value really changes; the switch statements in
        /// SetDtaValidationBtnConfirmContentClick and SetTopCautionText, and the security code
        /// check, all read it.
        /// </summary>
        public ViewPageType ViewPageType
        {
            get => _viewPageType;
            set
            {
                // Assigning the current value again is ignored, so bindings are not refreshed for
                // a no-op.
                if (_viewPageType != value)
                {
                    _viewPageType = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     画面表示情報を取得／設定する
        /// </summary>
        ConfirmSubscriptionPageEntity _entScreenData;
        /// <summary>
        /// Unlike ViewPageType, this setter notifies on every assignment, so assigning the same
        /// instance again still makes bindings re-read it.
        /// </summary>
        public ConfirmSubscriptionPageEntity EntScreenData
        {
            get => _entScreenData; set
            {
                _entScreenData = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Maps an API id string to a numeric id; the table holds a single entry.
        /// </summary>
        private Dictionary<string, int> WebApiRetryIdTbl = new Dictionary<string, int>()
        {
          { "AI-306", 112306 },
        };

		//大都無料券取得情報
        readonly string[] DtuSdfvrtOtokyuNoPropertyNameList =
            [nameof(FavoriteData.OtokyuNo), nameof(FavoriteData.OtokyuNo1), nameof(FavoriteData.OtokyuNo2), nameof(FavoriteData.OtokyuNo3), nameof(FavoriteData.OtokyuNo4), nameof(FavoriteData.OtokyuNo5)];
        
        /// <summary>
        ///    購入希望タブタップコマンドを取得／設定する
        /// </summary>
        public ICommand HopeTabTappedCommand { get; private set; }

        /// <summary>
        ///     席を変更するリンクタップコマンド
        /// </summary>
        public ICommand ChangeSeatClickCommand { get; private set; }

        /// <summary>
        ///     セキュリティコード入力完了コマンドを取得／設定する
        /// </summary>
        public ICommand SecurityCodeUnfocusedCommand { get; private set; }
        
        #region 概要（UWA部分）

        #endregion 概要（UWA部分）

        #region 補足（UWA部分）
        #endregion 補足（UWA部分）

        #endregion プロパティ

        #region 定数

        #endregion 定数

        #region フィールド
        /// <summary>
        ///     初期化処理時のAPIIDを保持する
        /// </summary>
        
        string _initCallApiId = string.Empty;

        /// <summary>
        ///     操作ログのパラメータ
        /// </summary>
        private string[] _opeLogParameter01 = new string[] { "この内容で確定する", "申込をキャンセルする" };

        /// <summary>
        ///     操作ログのボタン名
        /// </summary>
        private string[] _opeLogBtnName = new string[] { "この内容で確定するボタン押下", "申込をキャンセルするボタン押下" };
      
        #endregion フィールド

        /// <summary>
        ///     コンストラクタ
        /// </summary>
        /// <param name="navigationService"></param>

        public ConfirmSubscriptionPageViewModel( INavigationService navigationService ) : base( navigationService, false )
        {

            //ビュー識別子付与
            this.ViewModelScreenId = "DSAJS112";

            // ボタンコマンド用共通関数を登録

            //変更内容を変更
            AddCommandFunctionTableBtn(
                BTN_CHANGE_APPLICATION_DETAILS,
                ExecButtonFunction( BtnChangeApplicationDetails_OnClicked ) );

            //申込を追加
            AddCommandFunctionTableBtn(
                BTN_ADD_APPLICATION,
                ExecButtonFunction( BtnAddApplication_OnClicked ) );

            //申込を削除
            AddCommandFunctionTableBtn(
                BTN_DELETE_APPLICATION_DETAILS,
                ExecButtonFunction( BtnDeleteApplicationDetails_OnClicked ) );

            //セキュリティコードヘルプ
            AddCommandFunctionTableBtn(
                BTN_HELP_SECURITY_CODE,
                BtnHelpSecurityCode_OnClicked );

            //この内容で確定
            AddCommandFunctionTableBtn(
                BTN_CONFIRM_CONTENT,
                ExecButtonFunction( BtnConfirmContent_OnClicked ) );

            //申込をキャンセル
            AddCommandFunctionTableBtn(BTN_CANCEL_APPLICATION,
                ExecButtonFunction(BtnCancelApplication_OnClicked));

            //キャンセル
            AddCommandFunctionTableBtn(
                BTN_CANCEL,
                ExecButtonFunction(BtnCancel_OnClicked));

            //輸送障害ヘルプ
            AddCommandFunctionTableBtn(
                BTN_YUSOSHOGAI_HELP,
                BtnYusoshogaiHelp_OnClicked);


            // 購入セグメント詳細ポイントエリア展開ボタンタップ
            ExpandDetailPointAreaCommand = new Command<SectionEntity>(async (sec) =>
            {
                // The view passes the tapped SectionEntity; the helper only flips its detail area
                // flag.
                await this.ExpandDetailPointTapped(sec);
            });

            // 購入希望順1から5までのタブ押下
            this.HopeTabTappedCommand = new Command<int>(this.ExecButtonFunction<int>(async (val) =>
            {
                // The selected hope tab number arrives from the view as the command parameter.
                await this.BvHopeTab_Tapped(val);
            }));

            // 画面処理用共通関数を登録
            this.AddCommandFunctionTable(BV_HOPE_TAB, this.CallBvHopeTabTappedEvent);

            // 席を変更(JS104)の処理
            this.ChangeSeatClickCommand = new Command<SectionEntity>(
                this.ExecButtonFunction<SectionEntity>(async x => await this.BtnChangeSeet_OnClicked(x)));

            // 画面処理用共通関数を登録
            this.AddCommandFunctionTable(BTN_CHANGE_SEET, this.CallBtnChangeSeetClickedEvent);

        
            // セキュリティコード入力完了
            this.SecurityCodeUnfocusedCommand = new Command<PaymentWayEntity>(async val =>
            {
                // Receives the payment way whose security code field lost focus.
                await this.TxtSecurityCode_Unfocused(val);
            });

            // 画面処理用共通関数を登録
            this.AddCommandFunctionTable(TXT_SECURITY_CODE, this.CallTxtSecurityCodeUnfocusedEvent);

            // 画面処理・コールバック用共通関数を登録

            // 初期表示処理
            this.AddCommandFunctionTable(EVENT_PARAM_CALL_INITIAL_START_PROCESSING, CallInitialStartProcessing);
            
            // 業務日付取得API
            this.AddCommandFunctionTable(EVENT_PARAM_CALL_GET_SERVER_BUSINESS_DATE, this.CallBackGetServerBusinessDate);
            // 会員管理情報取得API
            this.AddCommandFunctionTable(EVENT_PARAM_CALL_GET_MEMBERSHIP_MANAGEMENT_INFORMATION, this.CallBackGetMembershipManagementInformation);

            // OPIFAPI共通コールバック
            this.AddCommandFunctionTable(EVENT_PARAM_CALL_API, this.CallBackApi);

            // AI-411のコールバック
            this.AddCommandFunctionTable(EVENT_PARAM_CALL_API_AI411, this.CallBackApiByAi411);

            // AI-412のコールバック
            this.AddCommandFunctionTable(EVENT_PARAM_CALL_API_AI412, this.CallBackApiByAi412);

            // 会員番号チェックのコールバック
            this.AddCommandFunctionTable(EVENT_PARAM_CALL_OTOKYU_MENBER_NO_CHECK, this.CallBackOtokyuMenberNoCheck);

            // キャンセル処理
            this.AddCommandFunctionTable(EVENT_PARAM_CALL_CANCEL_APPLICATION, this.CallBackCancelApplication);

            // 申込を削除する処理
            this.AddCommandFunctionTable(EVENT_PARAM_CALL_DEKETE_APPLICATION, this.CallBackDeleteApplication);
        }

       
        /// <summary>
        ///     初期化処理
        /// </summary>
        /// <param name="navigationData" >パラメータ</param>
        public override Task InitializeAsync( object navigationData )
        {
            // The model is created before base initialization runs. BtnCancel_OnClicked and
            // AfterDeleteApplicationProcess use _modelInstance and rely on it already being set.
            _modelInstance = new ConfirmSubscriptionPageModel( this, ViewModelScreenId );
            return base.InitializeAsync( navigationData );
        }

        public override Task InitialProcessingStartAsync()
        {
            // Raises the EVENT_PARAM_CALL_INITIAL_START_PROCESSING entry that the constructor
            // mapped to CallInitialStartProcessing, before the base start processing runs.
            ViewModelSelfEvent(EVENT_PARAM_CALL_INITIAL_START_PROCESSING);
            return base.InitialProcessingStartAsync();
        }

        /// <summary>
        /// 変更内容を変更リンクタップ時のイベント
        /// </summary>
        /// <returns></returns>
        async Task BtnChangeApplicationDetails_OnClicked()
        {
            // The data store is backed up before the screen state and search conditions are
            // rewritten for the route search page.
            localDataStore.BackupDataStore();

            // The add-application handler uses the same helper; the button id passed in tells it
            // which of the two actions set the screen state.
            SetDtaScrSttBtnAddApplicationOrChangeApplicationDetails(BTN_CHANGE_APPLICATION_DETAILS);
            SetDtaPHCond();

            // Changing and adding both open the route search result page (DSAJS105) through a
            // modal change.
            await navigationService.NavigateChangeModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS105.RouteSearchResultPageViewModel>();
        }

        /// <summary>
        /// 申込を追加リンクタップ時のイベント
        /// </summary>
        /// <returns></returns>
        async Task BtnAddApplication_OnClicked()
        {
            // Same sequence as the change link; only the button id given to the screen-state
            // setter differs.
            localDataStore.BackupDataStore();

            SetDtaScrSttBtnAddApplicationOrChangeApplicationDetails(BTN_ADD_APPLICATION);
            SetDtaPHCond();

            await navigationService.NavigateChangeModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS105.RouteSearchResultPageViewModel>();
        }

        /// <summary>
        /// 申込を削除リンクタップ時のイベント
        /// </summary>
        /// <returns></returns>
        async Task BtnDeleteApplicationDetails_OnClicked()
        {
            // Back up first, because deleting a hope rewrites several data store sets.
            localDataStore.BackupDataStore();

            DeleteApplicationDetails();

            // The work above is synchronous; the 1 ms delay only gives the async handler something
            // to await.
            await Task.Delay(1);
        }

        /// <summary>
        /// この内容で確定ボタンタップ時のイベント
        /// </summary>
        /// <returns></returns>
        async Task BtnConfirmContent_OnClicked()
        {
            // Back up before confirmation processing changes stored data.
            localDataStore.BackupDataStore();

            // 確定ボタン押下不可
            EntScreenData?.SetIsEnabledConfirmButton(false);

            // The confirm button was disabled just before this call, so repeated taps cannot start
            // a second run while this one is in progress. The null-conditional call skips the
            // disabling when no screen data is loaded yet.
            await ConfirmContentProcessAsync();
        }

        /// <summary>
        /// 申込をキャンセルボタンタップ時のイベント
        /// </summary>      
        /// <returns></returns>
        async Task BtnCancelApplication_OnClicked()
        {
            // Cancellation is started synchronously; the delay below only keeps the async
            // signature.
            CancelApplicationProcess();

            await Task.Delay(1);
        }

        /// <summary>
        /// キャンセルボタン押下時のイベント
        /// </summary>
        /// <returns></returns>
        async Task BtnCancel_OnClicked()
        {
            ((ModelBase)_modelInstance).DoShowPopUpActivityIndicator();

            // The popup indicator is already shown, and the screen state is recorded before the
            // page is left.
            SetDtaScrSttBtnCancelClick();

            // Selects tab index 3, then pops the modal stack to its root, which closes this page.
            navigationService.TabPageMove(3);
            await navigationService.PopToRootModalAsync();
        }

        // 購入セグメント詳細ポイントエリア展開ボタンタップイベント
        public ICommand ExpandDetailPointAreaCommand { get; private set; }
        private async Task ExpandDetailPointTapped(SectionEntity sec)
        {
            // Each tap flips the section's expand flag, so a second tap collapses the area again.
            sec.IsExpandDetailArea = !sec.IsExpandDetailArea;
            await Task.Delay(1);
        }

        /// <summary>
        /// 購入希望のTAP イベント
        /// </summary>
        /// <returns></returns>
        private async Task BvHopeTab_Tapped(int selectTabNo)
        {
            // 選択タブ番号を設定
            this._bvHopeTabParamSelectTabNo = selectTabNo;

            // 画面表示（更新）処理
            this.ViewModelSelfEvent(BV_HOPE_TAB);

            // Tab switching runs through the BV_HOPE_TAB event raised above; this delay only keeps
            // the method async.
            await Task.Delay(1);
        }

        /// <summary>
        /// 申込削除後の処理
        /// </summary>
        private void AfterDeleteApplicationProcess()
        {
            // One counter serves all three renumberings and is reset to 1 before each of them.
            int kiboNo = 1;

            // 支払詳細から選択中の希望を削除し、希望順を振り直す
            var dtaPYDtil = localDataStore.GetDataStore<DtaPYDtil>();
            // Drops the receipts whose Kibo equals the selected 1-based tab number. For example,
            // with hopes 1, 2, 3 and tab 2 selected, hopes 1 and 3 remain.
            dtaPYDtil.Receipts = dtaPYDtil.Receipts.Where(x => x.Kibo != EntScreenData.SelectedHopeTabNo).ToArray();
            // Renumbers the remaining receipts in array order from 1, so the remaining hopes 1 and
            // 3 become 1 and 2.
            dtaPYDtil.Receipts.ToList().ForEach(x => x.Kibo = kiboNo++);
            // The edited set is written back so later reads see the removal.
            localDataStore.SetDataStore(dtaPYDtil);

            // 空席照会結果から選択中の希望を削除し、希望順を振り直す
            var dtaRARCon = localDataStore.GetDataStore<DtaRARCon>();
            // Vacancy query results are filtered by DesiredOrder in the same way as the receipts.
            dtaRARCon.RaRsltInfo = dtaRARCon.RaRsltInfo.Where(x => x.DesiredOrder != EntScreenData.SelectedHopeTabNo).ToArray();
            kiboNo = 1;
            // Renumbers the vacancy results in array order, starting again from 1.
            dtaRARCon.RaRsltInfo.ToList().ForEach(x => x.DesiredOrder = kiboNo++);
            localDataStore.SetDataStore(dtaRARCon);

            // 経路情報から選択中の希望を削除し、希望順を振り直す
            var dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();
            // Route infos can hold several rows for one desired order, so they are renumbered per
            // group rather than per row.
            dtaRSRute.RouteInfos = dtaRSRute.RouteInfos.Where(x => x.DesiredOrder != EntScreenData.SelectedHopeTabNo).ToArray();
            kiboNo = 1;
            // Groups are taken in ascending order of their old number, and every row in a group
            // gets the same new number. For example, orders 1, 1, 3, 3, 4 left after deleting hope
            // 2 become 1, 1, 2, 2, 3.
            foreach (var group in dtaRSRute.RouteInfos.GroupBy(x => x.DesiredOrder).OrderBy(x => x.Key))
            {
                group.ToList().ForEach(x => x.DesiredOrder = kiboNo);
                kiboNo++;
            }
            localDataStore.SetDataStore(dtaRSRute);

            // 画面表示を更新
            EntScreenData.ConfirmSubscriptionList.RemoveAt(EntScreenData.SelectedHopeTabNo - 1);
            // The removal just above turns the 1-based tab number into a 0-based list index (tab 2
            // removes index 1); this call then refreshes the display from the shortened list.
            EntScreenData.UpdateConfirmSubscription();

            // Closes the popup indicator and marks the screen update as finished, once the store
            // and display are consistent.
            _modelInstance.ClosePopUpActivityIndicator();
            ScreenUpDateCommunicationCompleted();
        }

        /// <summary>
        /// 入力エラーチェック
        /// </summary>
        /// <returns>エラーがある場合true</returns>
        private bool InputErrorCheck()
        {
            // When there are no payment ways (null or empty list), the method reports no error and
            // skips the security code check.
            bool isError = false;

            if (!(EntScreenData.PaymentWayList?.Any() ?? false))
            {
                return isError;
            }

            // First needs exactly one checked payment way to exist; with none checked it throws
            // InvalidOperationException.
            var paymentWay = EntScreenData.PaymentWayList.First(x => x.IsChecked);
            // Clears earlier messages so only the result of this check is shown.
            paymentWay.ClearErrorMassage();

            // Passes isFocused false, so an empty security code counts as an error when
            // confirming.
            if (!CheckSecurityCode(paymentWay, false))
            {
                isError = true;
            }

            return isError;
        }

        /// <summary>
        /// セキュリティコードのチェック
        /// </summary>
        /// <param name="paymentWay">支払方法</param>
        /// <param name="isFocused">フォーカス離脱時のチェックか</param>
        /// <returns>正常な場合true</returns>
        private bool CheckSecurityCode(PaymentWayEntity paymentWay, bool isFocused)
        {
            var appSettings = localDataStore.GetDataStore<AppSettings>();
            bool result = false;

            // The check passes straight away if the payment way is not selected, if the page type
            // does not show the security code, or if the SecCodeUnnecessaryFlg setting is anything
            // other than "0", including null.
            if (!paymentWay.IsChecked
                || !CREDIT_SECURTY_CODE_ITEM_VISIBLE_LIST.Contains(this.ViewPageType)
                || "0" != appSettings.GetAppSettingData("SecCodeUnnecessaryFlg"))
            {
                result = true;
                return result;
            }

            var commentSetting = localDataStore.GetDataStore<CommentSetting>();

            // フォーカス離脱時の未入力はエラーとしない
            if (isFocused && string.IsNullOrEmpty(paymentWay.SecurityCode))
            {
                // When focus leaves an empty field, no error is shown and any earlier error is
                // cleared; the confirm-time check still catches the empty value.
                result = true;
                paymentWay.SecurityCodeErrorMessage = string.Empty;
                paymentWay.IsErrorSecurityCode = false;
                return result;
            }

            // 未入力
            if (string.IsNullOrEmpty(paymentWay.SecurityCode))
            {
                // An empty code at confirm time is an error, and the method returns false.
                paymentWay.SecurityCodeErrorMessage = commentSetting.GetCommentStore("018049");
                paymentWay.IsErrorSecurityCode = true;
                return result;
            }

            // 桁数
            if (paymentWay.SecurityCode.Length != 3 && paymentWay.SecurityCode.Length != 4)
            {
                // Only lengths 3 and 4 are accepted, so "12" and "12345" fail here.
                paymentWay.SecurityCodeErrorMessage = commentSetting.GetCommentStore("010186");
                paymentWay.IsErrorSecurityCode = true;
                return result;
            }

            // 半角数字
            if (!StringUtil.IsSbcsNumString(paymentWay.SecurityCode, Array.Empty<char>()))
            {
                // The length check comes first, so "12a" passes it and then fails here as not all
                // half-width digits.
                paymentWay.SecurityCodeErrorMessage = commentSetting.GetCommentStore("018051");
                paymentWay.IsErrorSecurityCode = true;
                return result;
            }

            // All checks passed, so the error state is cleared.
            paymentWay.SecurityCodeErrorMessage = string.Empty;
            paymentWay.IsErrorSecurityCode = false;
            result = true;
            return result;
        }

        /// <summary>
        /// 整合性エラーチェック
        /// </summary>
        /// <returns>エラーがある場合true</returns>
        private bool IsConsistencyError()
        {
            // Only change business for advance or night reservations is checked; in every other
            // case no error is reported.
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            bool isError = false;

            if (dtaScrStt.BusinessKbn == DTASCRSTT_BUSINESSKBN_HENKOU)
            {
                if (dtaScrStt.ReservationKbn == DTASCRSTT_RESERVATIONKBN_ADVANCE_RESERVATION || dtaScrStt.ReservationKbn == DTASCRSTT_RESERVATIONKBN_NIGHT_RESERVATION)
                {
                    // Compares the CreditNo of the checked payment way with the CardToken of each
                    // stored payment.
                    string creditCode = EntScreenData.PaymentWayList.First(x => x.IsChecked).CreditNo;

                    // If any stored payment has the same card token, an alert with a single OK
                    // button and no callback is shown, and the method reports an error.
                    if (localDataStore.GetDataStore<DtaNadtil>().Payments.Any(x => x.CardToken == creditCode))
                    {
                        string message = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018095");
                        ShowDisplayAlert(message, "OK", (Action)null);
                        isError = true;
                    }
                }
            }

            return isError;
        }

        /// <summary>
        /// 注意事項の文言を取得する
        /// </summary>
        /// <returns>注意事項</returns>
        private string GetHeadsUp()
        {
            // Comment ids are collected in a fixed order, and that order sets the line order of
            // the returned text.
            var commentIds = new List<string>();
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // The advance and night cases below test different ReservationKbn values, so at most
            // one of these two ids is added.
            if (dtaScrStt.ReservationKbn == DTASCRSTT_RESERVATIONKBN_ADVANCE_RESERVATION && dtaScrStt.BusinessKbn == DTASCRSTT_BUSINESSKBN_YOYAKU)
            {
                commentIds.Add("018005");
            }

            if (dtaScrStt.ReservationKbn == DTASCRSTT_RESERVATIONKBN_NIGHT_RESERVATION && dtaScrStt.BusinessKbn == DTASCRSTT_BUSINESSKBN_YOYAKU)
            {
                commentIds.Add("018006");
            }

            if (dtaScrStt.ReservationKbn != DTASCRSTT_RESERVATIONKBN_EARLY_RESERVATION)
            {
                // && binds tighter than ||, so this reads as (change business with a date change)
                // or reservation business; early reservations are excluded by the outer check.
                if (dtaScrStt.BusinessKbn == DTASCRSTT_BUSINESSKBN_HENKOU && dtaScrStt.JoshahenkoKbn == DTASCRSTT_JOSHAHENKOKBN_CHANGE_DATE || dtaScrStt.BusinessKbn == DTASCRSTT_BUSINESSKBN_YOYAKU)
                {
                    // Adds the id when any route's extra tickets include the Shinkansen e-ticket
                    // issue type.
                    if (localDataStore.GetDataStore<DtaRSRute>().RouteInfos.Any(x => x.ExTickets.Any(y => y.HakkenKbn == DTARSRUTE_RSRUTEEXTICKET_HAKKENKBN_SHINKANSEN_E_TICKET)))
                    {
                        commentIds.Add("018002");
                    }
                }
            }

            if (dtaScrStt.BusinessKbn == DTASCRSTT_BUSINESSKBN_HENKOU && dtaScrStt.JoshahenkoKbn == DTASCRSTT_JOSHAHENKOKBN_CHANGE_DATE || dtaScrStt.BusinessKbn == DTASCRSTT_BUSINESSKBN_YOYAKU)
            {
                // The ticketless discount checks run only when the route data and its RouteInfos
                // exist.
                if (localDataStore.GetDataStore<DtaRSRute>()?.RouteInfos != null)
                {
                    if (localDataStore.GetDataStore<DtaRSRute>().RouteInfos.Any(x => x.ExTickets.Any(y => y.RyoKiwariKbn == DTARSRUTE_RYOKIWARIKBN_SHINKANSEN_E_TICKETLESS_TOKUDANE)))
                    {
                        commentIds.Add("018003");
                    }
                }
            }

            if (dtaScrStt.BusinessKbn == DTASCRSTT_BUSINESSKBN_HENKOU && dtaScrStt.JoshahenkoKbn == DTASCRSTT_JOSHAHENKOKBN_CHANGE_DATE || dtaScrStt.BusinessKbn == DTASCRSTT_BUSINESSKBN_YOYAKU)
            {
                if (localDataStore.GetDataStore<DtaRSRute>()?.RouteInfos != null)
                {
                    // Conventional-line ticketless discount tickets add a separate id under the
                    // same condition as the Shinkansen check above.
                    if (localDataStore.GetDataStore<DtaRSRute>().RouteInfos.Any(x => x.ExTickets.Any(y => y.RyoKiwariKbn == DTARSRUTE_RYOKIWARIKBN_ZAIRAI_TICKETLESS_TOKUDANE)))
                    {
                        commentIds.Add("018004");
                    }
                }
            }

            // Each collected id is looked up in the comment store, and the texts are joined with
            // line breaks; with no ids the result is an empty string.
            if (commentIds.Any())
            {
                var commentSetting = localDataStore.GetDataStore<CommentSetting>();
                return string.Join(Environment.NewLine, commentIds.Select(x => commentSetting.GetCommentStore(x)));
            }

            return string.Empty;
        }

        /// <summary>
        /// 仮予約テーブル削除時刻を超過しているかチェックする
        /// </summary>
        /// <returns>超過している場合true</returns>
        private bool CheckDeleteTable()
        {
            // Takes the business date from the app settings and asks whether the deletion time of
            // the temporary reservation table has passed.
            bool isOver = Functions.IsOverDeleteTentativeReservationTableTime(
                localDataStore,
                Functions.GetBusinessDate(localDataStore.GetDataStore<AppSettings>()));

            // The stored table time is cleared whatever the result, so each call consumes it.
            ClearDtaScrSttTemporaryReservationTableTime();

            return isOver;
        }

        /// <summary>
        /// この内容で確定ボタン押下時のバリデーション情報を設定する
        /// </summary>
        private void SetDtaValidationBtnConfirmContentClick()
        {
            // Each page type selects one validation setter; the normal, quick and free-ticket
            // types share the NEW_RESERVATION variant, and a ride date change uses
            // CHANGE_RESERVATION.
            switch (this.ViewPageType)
            {
                case ViewPageType.NormalEntry:
                case ViewPageType.QuickReservation:
                case ViewPageType.FreeTicket:
                    SetDtaValidation_1_15_1(NEW_RESERVATION);
                    break;
                case ViewPageType.RideChangeDatetime:
                    SetDtaValidation_1_15_1(CHANGE_RESERVATION);
                    break;
                case ViewPageType.liquidation:
                    SetDtaValidation_1_15_2();
                    break;
                case ViewPageType.RideChangeDatetimeFukuroOnly:
                    SetDtaValidation_1_15_3();
                    break;
                case ViewPageType.RideChangeSeat:
                case ViewPageType.EarlyRideChangeSeatZawariAfter:
                    SetDtaValidation_1_15_4();
                    break;
                case ViewPageType.EarlyReservation:
                    SetDtaValidation_1_15_5();
                    break;
                case ViewPageType.EarlyRideChangeDatetimeZawariBefore:
                case ViewPageType.EarlyRideChangeDatetimeZawariAfter:
                    SetDtaValidation_1_15_6();
                    break;
                case ViewPageType.AdvanceReception:
                case ViewPageType.AdvanceTicketless:
                case ViewPageType.NightReception:
                // Advance, night and any unlisted page types return here and skip the common
                // validation and reservation info steps below.
                default:
                    return;
            }

            // The common validation and reservation info are set only after a case has chosen a
            // setter.
            SubFunction.SetDtaValidation(localDataStore);
            SetDtaYoyakuinfo();
        }

        /// <summary>
        /// 画面上部の注意文言を設定する
        /// </summary>
        /// <param name="entity">画面表示情報</param>
        private void SetTopCautionText(ConfirmSubscriptionPageEntity entity)
        {
            // Refund types get one caution text, the cancellation types get an empty text, and
            // every other type gets a second text.
            switch (this.ViewPageType)
            {
                case ViewPageType.Refund:
                case ViewPageType.EarlyRefundZawariBefore:
                case ViewPageType.EarlyRefundZawariAfter:
                    entity.TopCautionText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020105");
                    return;
                case ViewPageType.CancelAdvanceReception:
                case ViewPageType.CancelAdvanceTicketless:
                case ViewPageType.CancelNightReception:
                case ViewPageType.CancelUnliquidated:
                    entity.TopCautionText = string.Empty;
                    return;
                default:
                    entity.TopCautionText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020106");
                    return;
            }
        }
    }
}
