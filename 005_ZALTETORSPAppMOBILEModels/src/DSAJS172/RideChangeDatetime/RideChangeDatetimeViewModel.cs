/*
 * Builds the ride change confirmation screen's bound entity from local data stores and runs the
 * screen's confirm and cancel flows. InitializeAsync calls ItemTransferToView, which reads
 * DtaScrStt to pick one of three layouts. It fills RouteList from DtaRSRute route info, DtaNadtil
 * reservations or both, then adds payment, point and payment-method data. Commands raised by the
 * view store their argument in a field and call ViewModelSelfEvent with a name; the base
 * dispatches that name to the handler registered in the constructor, which uses and then clears
 * the field. Confirm and cancel back up the local data store and ask for consent in a popup. They
 * then hand data transfer, purchase calls and logging to the parent view model before navigating.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS113;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS173;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Mopups.Pages;
using Mopups.Services;
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.RideChangeDatetime;

/// <summary>
/// Nearly every step calls into parenVm through an as-cast to QRConfirmSubscriptionPageViewModel.
/// The class therefore relies on the parent being of that type: the cast gives null for any other
/// parent, and each member access on it would then throw.
/// </summary>
public class RideChangeDatetimeViewModel :
BusinessViewModel
{
    #region Properties
    /// <summary>
    /// Backing field for the bound entity; Dispose passes it to ClearProperty and then sets it to
    /// null.
    /// </summary>
    private RideChangeDatetimeEntity _rideChangeDatetimeEntity;
    /// <summary>
    /// Hand-off slot for the detail link. ExpandDetailPointClicked sets it, and
    /// ExpandDetailPointProcess toggles that section and sets the slot back to null.
    /// </summary>
    private SectionEntity _btnExpandDetailPointParamSectionEntity;
    /// <summary>
    /// Hand-off slot for the security code. SecurityCodeUnfocused sets it, and
    /// SecurityCodeUnfocusedProcess checks the code and resets the slot to null.
    /// </summary>
    private PaymentWayEntity _txtSecurityCodeParamPaymentWayEntity;
    public RideChangeDatetimeEntity RideChangeDatetimeEntity
    {
        get => _rideChangeDatetimeEntity;
        // Raising the change notification on set lets the page rebind to the whole entity.
        // InitializeAsync assigns it once, after every list and amount has been filled.
        set
        {
            _rideChangeDatetimeEntity = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// One instance is shared by every section that has a visible detail area. The route builders
    /// assign it to each SectionEntity.ExpandDetailPointAreaCommand, and the command parameter
    /// identifies which section was tapped.
    /// </summary>
    public ICommand ExpandDetailPointAreaCommand { get; private set; }

    /// <summary>
    /// Bound to the security-code field of a payment way; the PaymentWayEntity parameter identifies
    /// which entry lost focus.
    /// </summary>
    public ICommand SecurityCodeUnfocusedCommand { get; private set; }
    #endregion

    #region コンストラクタ
    /// <summary>
    /// The handler names registered here are the keys that ViewModelSelfEvent looks up. Each string
    /// must match the one passed in the matching click method exactly, or the event finds no
    /// handler.
    /// </summary>
    public RideChangeDatetimeViewModel(INavigationService navigationService):base(navigationService,false) 
    {
        this.ViewModelScreenId = "DSAJS172-004";
        //詳細エリア展開リンクに付加するイベントをアタッチ
        ExpandDetailPointAreaCommand = new Command<SectionEntity>(sec =>
        {
            ExpandDetailPointClicked(sec);
        });
        //内部メソッドをアタッチ
        AddCommandFunctionTableBtn("ExpandDetailPointClicked", ExpandDetailPointProcess);
        SecurityCodeUnfocusedCommand = new Command<PaymentWayEntity>(async (val) =>
        {
            await SecurityCodeUnfocused(val);
        });
        AddCommandFunctionTableBtn("SecurityCodeUnfocused", SecurityCodeUnfocusedProcess);
        // The cancel and confirm handlers are wrapped by ExecButtonFunction before registration,
        // while the help and unfocus handlers are registered as they are.
        AddCommandFunctionTableBtn("CancelApplicationClicked", ExecButtonFunction(CancelApplicationClicked));
        AddCommandFunctionTableBtn("ConfirmApplicationClicked", ExecButtonFunction(ConfirmApplicationClicked));
        AddCommandFunctionTableBtn("HelpSecurityCodeClicked", HelpSecurityCodeClicked);
        // Registered with AddCommandFunctionTable rather than the button variant. It is reached
        // through SelfCallBackPurchase after the purchase API call, and it is awaited directly in
        // the cancel path when CheckDeleteTable is true.
        AddCommandFunctionTable(
            "CallBackPurchaseProcess",
            CallBackPurchaseProcess);
    }
    #endregion
    #region 基本通信系メソッド群
    /// <summary>
    /// 初期表示時の画面情報作成を実行する.
    /// </summary>
    /// <param name="navigationData">(インターフェース仕様のための未使用の仮引数)</param>
    /// <returns>実行結果待ち用タスク</returns>
    public override Task InitializeAsync(object? navigationData)
    {
        // ItemTransferToView fills the entity completely before it is assigned, so the single
        // property-changed event carries finished data.
        RideChangeDatetimeEntity entity = new();

        ItemTransferToView(entity);
        
        this.RideChangeDatetimeEntity = entity;

        // Reports to the parent that this child has finished its initial load; both flags are
        // passed as false.
        parenVm.InitializeCommunicationCompleted(false, false);

        return base.InitializeAsync(navigationData);
    }
    #endregion
    
    #region 画面内操作処理
    /// <summary>
    /// Only records the tapped section and raises the named event; ExpandDetailPointProcess reads
    /// the field once the base dispatches that event.
    /// </summary>
    private void ExpandDetailPointClicked(SectionEntity sec)
    {
        _btnExpandDetailPointParamSectionEntity =sec;
        ViewModelSelfEvent("ExpandDetailPointClicked");
    }

    /// <summary>
    /// Same record-then-raise pattern as the detail link. The awaited completed task only gives the
    /// method the async Task shape that the command lambda awaits.
    /// </summary>
    private async Task SecurityCodeUnfocused(PaymentWayEntity val)
    {
        _txtSecurityCodeParamPaymentWayEntity = val;
        this.ViewModelSelfEvent("SecurityCodeUnfocused");
        await Task.CompletedTask;
    }

    /// <summary>
    /// Forwards to HelpSecurityCodeProcess with no extra steps; it is registered directly, without
    /// ExecButtonFunction.
    /// </summary>
    private async Task HelpSecurityCodeClicked()
    {
        await HelpSecurityCodeProcess();
    }

    /// <summary>
    /// Registered through ExecButtonFunction as the cancel button handler; all the work happens in
    /// CancelApplicationProcess.
    /// </summary>
    private async Task CancelApplicationClicked()
    {
        await CancelApplicationProcess();
    }

    /// <summary>
    /// Registered through ExecButtonFunction as the confirm button handler; all the work happens in
    /// ConfirmApplicationProcess.
    /// </summary>
    private async Task ConfirmApplicationClicked()
    {
        await ConfirmApplicationProcess();
    }

    #endregion
    #region #画面遷移
    /// <summary>
    /// Used at the end of cancellation. It switches the tab bar to index 3 first and then pops
    /// every modal page, so the user lands on that tab's root page.
    /// </summary>
    private async Task NavigateTo201()
    {
        navigationService.TabPageMove(3);
        await navigationService.PopToRootModalAsync();
    }
    /// <summary>
    /// Replaces the current modal with the reservation-complete page; chosen when the parent's
    /// IsNavigateTo113 returns true.
    /// </summary>
    private async Task NavigateTo113()
    {
        await this.navigationService.NavigateChangeModalViewAsync<ReservationCompletePageViewModel>();
    }
    /// <summary>
    /// Replaces the current modal with the QR reservation-complete page; chosen when
    /// IsNavigateTo113 returns false.
    /// </summary>
    private async Task NavigateTo173()
    {
        await this.navigationService.NavigateChangeModalViewAsync<QRReservationCompletePageViewModel>();
    }
    #endregion
    #region 画面内制御
    /// <summary>
    /// Shows a two-button popup through MopupService with animation. The left and right callbacks
    /// are handed to PopUpAlertDlog together with ShowSystemAlertDialog.
    /// </summary>
    private async Task ShowDisplayAlert(string aTitle,
                                        string aMessage,
                                        string aLeftButtonStr,
                                        string aRightButtonStr,
                                        Action? aLeftCallBack = null,
                                        Action? aRightCallBack = null)
    {
        var aPopup = new PopUpAlertDlog(aTitle, aMessage, aLeftButtonStr, aRightButtonStr, aLeftCallBack, aRightCallBack, this.ShowSystemAlertDialog);
        await MopupService.Instance.PushAsync(aPopup, true);
    }
    /// <summary>
    /// Differs from ShowDisplayAlert only in argument order: putting aLeftCallBack first selects a
    /// different PopUpAlertDlog constructor overload. The heads-up text, which can span several
    /// lines, is shown through this variant.
    /// </summary>
    private async Task ShowDisplayAlertLeftAlignment(string aTitle,
                                      string aMessage,
                                      string aLeftButtonStr,
                                      string aRightButtonStr,
                                      Action? aLeftCallBack = null,
                                      Action? aRightCallBack = null)
    {
        var aPopup = new PopUpAlertDlog(aLeftCallBack, aTitle, aMessage, aLeftButtonStr, aRightButtonStr, aRightCallBack, this.ShowSystemAlertDialog);
        await MopupService.Instance.PushAsync(aPopup, true);
    }
    #endregion
    #region 画面操作
    /// <summary>
    /// ユーザーが詳細エリアを展開
    /// </summary>
    /// <returns></returns>
    public async Task ExpandDetailPointProcess()
    {
        // Precondition: ExpandDetailPointClicked must already have stored the section. Flipping
        // IsExpandDetailArea opens a closed area and closes an open one. Resetting the field
        // afterwards keeps a later dispatch from acting on a stale section.
        _btnExpandDetailPointParamSectionEntity.IsExpandDetailArea =
            !_btnExpandDetailPointParamSectionEntity.IsExpandDetailArea;
        _btnExpandDetailPointParamSectionEntity=null;
        await Task.CompletedTask;
    }
    /// <summary>
    /// 入力チェック後、注意事項を表示して申込確定処理を行う
    /// </summary>
    /// <returns></returns>
    private async Task ConfirmApplicationProcess()
    {
        // localDataStore の実テーブルを保存
        localDataStore.BackupDataStore();
        // The backup is taken before the input check so that each early exit can discard it.
        // BackUpDataClear runs here on a true InputErrorCheck result, when the user declines the
        // notice, and when CheckDeleteTable is true in NextConfirmContentProcess.
        if ((parenVm as QRConfirmSubscriptionPageViewModel).InputErrorCheck(RideChangeDatetimeEntity.PaymentWayList))
        {
            localDataStore.BackUpDataClear();
            return;
        }
        // With no notice text the confirmation continues at once. Otherwise the popup binds "いいえ"
        // on the left to StopConfirmContentProcess and "はい" on the right to
        // NextConfirmContentProcess, so continuing needs an explicit tap.
        var str = GetHeadsUp();
        if(string.IsNullOrEmpty(str))
        {
            NextConfirmContentProcess();
        }
        else
        {
            await ShowDisplayAlertLeftAlignment("ご注意事項", str, "いいえ", "はい", StopConfirmContentProcess, NextConfirmContentProcess);
        }
        await Task.CompletedTask;
    }
    
    /// <summary>
    /// Decline path of the notice popup: only the data store backup is discarded.
    /// </summary>
    private void StopConfirmContentProcess()
    {
        localDataStore.BackUpDataClear();
    }
    
    /// <summary>
    /// Declared async void so it can be handed to the popup as an Action and also called directly.
    /// Its steps run in this order: check CheckDeleteTable; transfer screen state 7; transfer the
    /// first checked payment way's CreditNo and SecurityCode; transfer device info; write
    /// validation info; convert it with SubFunction.SetDtaValidation; set reservation info; log the
    /// target screen id; navigate.
    /// </summary>
    private async void NextConfirmContentProcess()
    {
        //クレジット情報を消していない場合
        if ((parenVm as QRConfirmSubscriptionPageViewModel).CheckDeleteTable())
        {
            // On this branch the backup is cleared and comment "018169" is shown in a dialog with
            // a single home button. No transfer or navigation happens.
            localDataStore.BackUpDataClear();
            var comment = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018169");
            await AfteConfirmationReturnToHOMEDialogDisplay(comment, string.Empty, "ホーム画面に戻る", 1);
            return;
        }
        //API211_ItemTransferToDtaScrStt7
        (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtaScrStt7();
        //API211_ItemTransferToDtaPYDtil2
        var selectedPayWaypaymentWayEntity = RideChangeDatetimeEntity.PaymentWayList?.FirstOrDefault(x => x.IsChecked);
        (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtaPYDtil2(selectedPayWaypaymentWayEntity?.CreditNo,selectedPayWaypaymentWayEntity.SecurityCode);
        // API211_ItemTransferToDtaQrticketdeviceinfo
        (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtaQrticketdeviceinfo();
        //API211-16-1_ItemTransferToDtaValidationinfo
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        // OperationMode "5" with a ChangeAfterStartUseFlg other than "1", null included, uses the
        // 1_16_1 transfer; every other combination uses 1_16_3. Both receive "CHANGE_RESERVATION"
        // and the selected CreditNo, or null when no payment way is checked.
        if (dtaScrStt.OperationMode== "5" &&dtaScrStt.ChangeAfterStartUseFlg!="1")
        {
            (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtaValidationinfo_1_16_1("CHANGE_RESERVATION", selectedPayWaypaymentWayEntity?.CreditNo);
        }
        else
        {
            (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtaValidationinfo_1_16_3("CHANGE_RESERVATION", selectedPayWaypaymentWayEntity?.CreditNo);
        }
        //DtaValidationの変換を実行
        SubFunction.SetDtaValidation(localDataStore);
        //API211_SetDtaYoyakuinfo
        (parenVm as QRConfirmSubscriptionPageViewModel).SetDtaYoyakuinfo();
        //画面遷移
        //API212ログ出力
        if ((parenVm as QRConfirmSubscriptionPageViewModel).IsNavigateTo113())
        {
            (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtcIfdataOpeLog2("DSAJS113");
            // The same IsNavigateTo113 result picks both the screen id written to the log and the
            // navigation target, so the log names the page that is actually opened.
            await NavigateTo113();
        }
        else
        {
            (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtcIfdataOpeLog2("DSAJS173");
            await NavigateTo173();
        }
    }
    
    /// <summary>
    /// Collects comment ids in a fixed order and returns their texts joined by newlines, or an
    /// empty string when no condition matches. Example: BusinessKbn "1", ReservationKbn "1", one
    /// ExTicket with HakkenKbn "2", and no ticket with HakkenKbn "4" or RyoKiwariKbn "3"/"4". This
    /// gives "018005" then "018002". The third block is skipped because ReservationKbn is "1" and
    /// no ticket has HakkenKbn "4".
    /// </summary>
    private string GetHeadsUp()
    {
        var headsUpCommentIds = new List<string>();
        var wk = localDataStore.GetDataStore<DtaScrStt>();
        //在来線特急指定席券
        if (wk.ReservationKbn == "1" && wk.BusinessKbn == "1")
        {
            headsUpCommentIds.Add("018005");
        }

        //Reservation_Kbn != 1可であり、Joshahenko_Kbn = 1可、実売指定席券
        if ((wk.BusinessKbn == "2" && wk.JoshahenkoKbn == "1") || wk.BusinessKbn == "1")
        {
            // The nested Where/Count with null-conditional access is true when any route has at
            // least one ExTicket with HakkenKbn "2". A null RouteInfos or ExTickets yields a null
            // int?, and null > 0 is false, so missing data adds no comment.
            if (localDataStore.GetDataStore<DtaRSRute>().RouteInfos?.Where(x => x.ExTickets?.Where(y => y.HakkenKbn == "2").Count() > 0).Count() > 0)
            {
                headsUpCommentIds.Add("018002");
            }
        }
        //Reservation_Kbn != 1、または発券区分4（QR）の切符あり
        if (wk.ReservationKbn != "1" ||
            localDataStore.GetDataStore<DtaRSRute>().RouteInfos?.Where(x => x.ExTickets?.Where(y => y.HakkenKbn == "4").Count() > 0).Count() > 0)
        {
            // Inside this block, BusinessKbn "1" adds "020001" and may add "020002" and "020003",
            // and BusinessKbn "2" may add "020004". "020005" does not depend on BusinessKbn.
            if (wk.BusinessKbn == "1")
            {
                headsUpCommentIds.Add("020001");
                // The counts are read from the first route entity only, so RouteList must hold at
                // least one route here. Example: 1 adult and 1 child sum to 2, which reaches the
                // threshold and adds "020002"; 1 adult alone adds nothing.
                if (RideChangeDatetimeEntity.RouteList.First().AdultCnt + RideChangeDatetimeEntity.RouteList.First().ChildCnt >= 2)
                {
                    headsUpCommentIds.Add("020002");
                }

                // Set once "020003" is added. The inner break leaves the section loop and this
                // flag leaves the route loop, so the id is added at most once.
                var ternminalChange = false;
                foreach (var route in RideChangeDatetimeEntity.RouteList)
                {
                    if (ternminalChange)
                    {
                        break;
                    }
                    if (route.SectionList != null)
                    {
                        foreach (var section in route.SectionList)
                        {
                            // Looks up the station rows for both ends of the section by code. Find
                            // gives null for an unknown code, and the null-conditional checks
                            // below then treat that end as not matching.
                            var depart = localDataBase.GetDataTable<Appekekiqrinfo>()
                                .Find(x => x.Ekcd.Equals(section.DepartEkiCode));
                            var arrival = localDataBase.GetDataTable<Appekekiqrinfo>()
                                .Find(x => x.Ekcd.Equals(section.ArrivalEkiCode));
                            // Either end having Ekflself "1" together with Ekflautocheckin "0"
                            // triggers the notice.
                            if ((depart?.Ekflself == "1" && depart?.Ekflautocheckin == "0") ||
                                (arrival?.Ekflself == "1" && arrival?.Ekflautocheckin == "0"))
                            {
                                headsUpCommentIds.Add("020003");
                                ternminalChange = true;
                                break;
                            }
                        }
                    }
                }
            }

            // Applies the same passenger-sum threshold of 2 used for "020002", but when
            // BusinessKbn is "2".
            if (wk.BusinessKbn == "2" && RideChangeDatetimeEntity.RouteList.First().AdultCnt + RideChangeDatetimeEntity.RouteList.First().ChildCnt >= 2)
            {
                headsUpCommentIds.Add("020004");
            }

            // Any non-empty AdditionalTicketsFlg adds the notice; the flag's content is not
            // inspected.
            if (!string.IsNullOrEmpty(wk.AdditionalTicketsFlg))
            {
                headsUpCommentIds.Add("020005");
            }
        }

        //在来線特急指定席券  Reservation_NM_Kbn = 1　または　指定席QR申込み専用画面　※在来線特急指定席券はあるけど、指定有りQR特急券は購入しない（発券区分が2名に該当しない）場合は「ご注意事項：在来線特急指定席券 注意事項」がでない
        if ((wk.BusinessKbn == "2" && wk.JoshahenkoKbn == "1") || wk.BusinessKbn == "1")
        {
            // Uses the same guard as the "018002" block. Here any ExTicket with RyoKiwariKbn "3"
            // adds "018003", and the next block does the same for RyoKiwariKbn "4" with "018004",
            // so both may appear.
            if (localDataStore.GetDataStore<DtaRSRute>().RouteInfos?.Where(x => x.ExTickets?.Where(y => y.RyoKiwariKbn == "3").Count() > 0).Count() > 0)
            {
                headsUpCommentIds.Add("018003");
            }
        }
        if ((wk.BusinessKbn == "2" && wk.JoshahenkoKbn == "1") || wk.BusinessKbn == "1")
        {
            if (localDataStore.GetDataStore<DtaRSRute>().RouteInfos?.Where(x => x.ExTickets?.Where(y => y.RyoKiwariKbn == "4").Count() > 0).Count() > 0)
            {
                headsUpCommentIds.Add("018004");
            }
        }

        
        if (headsUpCommentIds.Any())
        {
            var commentSetting = localDataStore.GetDataStore<CommentSetting>();
            // Each id is resolved through CommentSetting.GetCommentStore in the order it was
            // added, so the popup lists notices in the order of the checks above.
            return string.Join(Environment.NewLine, headsUpCommentIds.Select(x => commentSetting.GetCommentStore(x)));
        }
        return string.Empty;
    }
    /// <summary>
    /// ユーザーの取消確認応答
    /// </summary>
    /// <returns></returns>
    private async Task CancelApplicationProcess()
    {
        // Shows comment "018001" with "はい" on the left bound to NextCancelApplicationProcess and
        // "いいえ" on the right with no callback. NextCancelApplicationProcess shows the activity
        // indicator, backs up the data store and writes the cancel log. It then either finishes at
        // once or calls the purchase API with SelfCallBackPurchase as its callback.
        var str = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018001");
        await ShowDisplayAlert("ご注意事項", 
            str,
            "はい", 
            "いいえ", 
            NextCancelApplicationProcess);
    }
    /// <summary>
    /// 取消ボタンタップ後
    /// </summary>
    private async void NextCancelApplicationProcess()
    {
        (parenVm as QRConfirmSubscriptionPageViewModel)._modelInstance.DoShowPopUpActivityIndicator();
        // localDataStore の実テーブルを保存
        localDataStore.BackupDataStore();
        //API212ログ出力
        (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtcIfdataOpeLog3();
        //クレジット情報を消していない場合
        if ((parenVm as QRConfirmSubscriptionPageViewModel).CheckDeleteTable())
        {
            // When CheckDeleteTable is true, the backup is dropped, the purchase API is skipped,
            // and CallBackPurchaseProcess is awaited directly to finish the screen.
            localDataStore.BackUpDataClear();
            await CallBackPurchaseProcess();
            return;
        }
        (parenVm as QRConfirmSubscriptionPageViewModel).CallApiPurchase(SelfCallBackPurchase);
    }
    /// <summary>
    /// 購入APIコールパック
    /// </summary>
    private void SelfCallBackPurchase()
    {
        // Completion of the purchase call goes through the named event table instead of calling
        // CallBackPurchaseProcess directly, so it is dispatched the same way as view events.
        ViewModelSelfEvent("CallBackPurchaseProcess");
    }
    /// <summary>
    /// Final step of cancellation: transfers screen state 10 through the parent and then returns to
    /// the tab root via NavigateTo201.
    /// </summary>
    public async Task CallBackPurchaseProcess()
    {
        (parenVm as QRConfirmSubscriptionPageViewModel).ItemTransferToDtaScrStt10();
        //画面遷移
        await NavigateTo201();
    }

    /// <summary>
    /// Precondition: SecurityCodeUnfocused has stored the entry. The parent checks it with true as
    /// the second argument, and then the slot is cleared for the next focus change.
    /// </summary>
    public async Task SecurityCodeUnfocusedProcess()
    {
        (parenVm as QRConfirmSubscriptionPageViewModel).CheckSecurityCode(_txtSecurityCodeParamPaymentWayEntity,true);
        _txtSecurityCodeParamPaymentWayEntity=null;
        await Task.CompletedTask;
    }
    /// <summary>
    /// クレジットカードセキュリティコードのヘルプアイコンタップ
    /// </summary>
    /// <returns></returns>
    private async Task HelpSecurityCodeProcess()
    {
        // Shows the help popup with the security-code image file name.
        DoShowHelpPopUp("help_what_security_code.png");
        await Task.CompletedTask;
    }
    #endregion
    #region 画面編集

    /// <summary>
    /// Picks the layout with property patterns on DtaScrStt. Screen 1 needs BusinessKbn "2",
    /// ReservationKbn "0", JoshahenkoKbn "1", OperationMode "5" and a ChangeAfterStartUseFlg that
    /// is not "1". Screen 2 is the same but with the flag "1", and screen 3 needs OperationMode
    /// "8". Any other state leaves RouteList empty but still fills the payment data. In each
    /// layout, QR route entries are added before train route entries.
    /// </summary>
    private void ItemTransferToView(RideChangeDatetimeEntity entity)
    {
        var dtaRSRslt = localDataStore.GetDataStore<DtaRSRslt>();
        //合計金額
        entity.TotalPurchaseAmount = dtaRSRslt.TotalRyokin.TotalShiharai;
        //予約内容
        entity.ReservationDetails = Constant.str_Guidance_DSAJS112_5;
        var dtaRSRute= localDataStore.GetDataStore<DtaRSRute>();
        var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
        entity.RouteList = new ObservableCollection<RouteEntity>();
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        // The not "1" pattern also matches a null ChangeAfterStartUseFlg, so a missing flag
        // selects screen 1. The whole pattern fails when dtaScrStt is null.
        if (dtaScrStt is { BusinessKbn: "2", ReservationKbn: "0", JoshahenkoKbn: "1", ChangeAfterStartUseFlg: not "1",OperationMode:"5" })
        {
            #region 画面１申込内容欄（Ｑチケケイタイ・実売）
            //①　申込中情報をもとに申込スケジュールを作成　
            //（１）
            //＜ＱＲ⾏き・帰り＞
            foreach (var routeInfo in dtaRSRute.RouteInfos.OrderBy(x => x.OfukuKbn))
            {
                if (routeInfo.Tickets != null)
                {
                    // A route gets a QR summary entry only when the ticket chosen by
                    // GetLargestDiffRosenNoTicket has JoshaHakkenKbn "4"; routes without Tickets
                    // are skipped.
                    if (
                        SubFunction.GetLargestDiffRosenNoTicket(routeInfo).JoshaHakkenKbn == "4"
                        )
                    {
                        // DTA_RSRute.路線情報
                        var wRouteInfo = CreateQrRouteDataByDtaRSRute(routeInfo);
                        // The header and its single summary section are built in two calls because
                        // the round-trip branch below uses the header builder on its own.
                        CreateQrSectionDataByDtaRSRute(routeInfo, wRouteInfo);
                        entity.RouteList.Add(wRouteInfo);
                    }
                }
            }
            // For a round-trip QR ticket, a second header is built from the last route by
            // OfukuKbn. It takes over the section list of the first entry added above, whose list
            // is set to null, so the one summary section appears once, under the later header.
            // RouteList must already hold an entry, as First throws otherwise.
            if ((parenVm as QRConfirmSubscriptionPageViewModel).IsRoundtripQrTicket(dtaRSRute.RouteInfos.OrderBy(x => x.OfukuKbn).First()))
            {
                //（２）券面表示情報1_OfukuKbn編集
                // DTA_RSRute.路線情報
                var wRouteInfo = CreateQrRouteDataByDtaRSRute(dtaRSRute.RouteInfos.OrderBy(x => x.OfukuKbn).Last());
                wRouteInfo.SectionList =entity.RouteList.First().SectionList;
                entity.RouteList.First().SectionList = null;
                entity.RouteList.Add(wRouteInfo);
            }
            //（３）＜在来⾏き・帰り＞　※Ｑチケっと乗継運賃代表生成
            var hasFukuro = dtaRSRute.RouteInfos.Any(x => x.OfukuKbn == "2");
            // Train routes follow the QR entries, and hasFukuro (any route with OfukuKbn "2")
            // makes the direction label visible on all of them. Routes with null or empty Sections
            // are skipped. CreateRouteDataByDtaRSRute returns null for routes without ExTickets,
            // and the null check drops those.
            foreach (var routeInfo in dtaRSRute.RouteInfos.OrderBy(x => x.OfukuKbn))
            {
                if (routeInfo.Sections != null && routeInfo.Sections.Length != 0)
                {
                    //路線情報からのみ編集
                    var wRouteInfo = CreateRouteDataByDtaRSRute(routeInfo, hasFukuro);
                    if (wRouteInfo != null)
                    {
                        entity.RouteList.Add(wRouteInfo);
                    }
                }
            }

            #endregion
        }
        else if (dtaScrStt is { BusinessKbn: "2", ReservationKbn: "0", JoshahenkoKbn: "1", ChangeAfterStartUseFlg: "1", OperationMode: "5" })
        {
            #region 画面２申込内容欄（Ｑチケケイタイ・実売・利用開始後変更）
            // Screen 2 reads the outbound side (OfukuKbn "1") from DtaRSRute and the return side
            // from DtaNadtil reservations with KiboNo 0 and OfukuKbn "2".
            foreach (var routeInfo in dtaRSRute.RouteInfos.Where(x => x.OfukuKbn == "1"))
            {
                if (routeInfo.Tickets != null)
                {
                    if (
                        SubFunction.GetLargestDiffRosenNoTicket(routeInfo).JoshaHakkenKbn == "4"
                        )
                    {
                        // DTA_RSRute.路線情報
                        var wRouteInfo = CreateQrRouteDataByDtaRSRute(routeInfo);
                        CreateQrSectionDataByDtaRSRute(routeInfo, wRouteInfo);
                        entity.RouteList.Add(wRouteInfo);
                    }
                }
            }
            if ((parenVm as QRConfirmSubscriptionPageViewModel).IsRoundtripQrTicket(dtaRSRute.RouteInfos.Where(x => x.OfukuKbn == "1").First()))
            {
                // Round-trip case: the return header comes from the DtaNadtil return reservation
                // and takes over the outbound entry's sections, as in screen 1.
                var wRouteInfo = CreateQrRouteDataByDtaNadtil(dtaNadtil.Reservations.Where(x => x.KiboNo == 0 && x.OfukuKbn == "2").First());
                wRouteInfo.SectionList = entity.RouteList.First().SectionList;
                entity.RouteList.First().SectionList = null;
                entity.RouteList.Add(wRouteInfo);
            }
            else
            {
                foreach (var reservation in dtaNadtil.Reservations.Where(x => x.KiboNo == 0 && x.OfukuKbn == "2"))
                {
                    if (reservation.Tickets != null)
                    {
                        // DtaNadtil tickets are checked by KippuKbn "4", where DtaRSRute tickets
                        // are checked by JoshaHakkenKbn.
                        if (SubFunction.GetLargestDiffRosenNoTicket(reservation).KippuKbn == "4")
                        {
                            // DTA_NADtil.予約
                            var wRouteInfo = CreateQrRouteDataByDtaNadtil(reservation);
                            CreateQrSectionDataByDtaNadtil(reservation, wRouteInfo);
                            entity.RouteList.Add(wRouteInfo);
                        }
                    }
                }
            }
            // Here label visibility follows whether DtaNadtil holds a KiboNo 0 reservation with
            // OfukuKbn "2".
            var hasFukuro = dtaNadtil.Reservations.Where(x => x.KiboNo == 0).Any(x => x.OfukuKbn == "2");
            foreach (var routeInfo in dtaRSRute.RouteInfos.Where(x => x.OfukuKbn == "1"))
            {
                if (routeInfo.Sections != null && routeInfo.Sections.Length != 0)
                {
                    //路線情報からのみ編集
                    var wRouteInfo = CreateRouteDataByDtaRSRute(routeInfo, hasFukuro);
                    if (wRouteInfo != null)
                    {
                        entity.RouteList.Add(wRouteInfo);
                    }
                }
            }
            // CreateRouteDataByDtaNadtil never returns null, so its result is added without a
            // check. The return-side reservation routes follow the outbound DtaRSRute ones.
            foreach (var reservation in dtaNadtil.Reservations.Where(x => x.KiboNo == 0 && x.OfukuKbn == "2"))
            {
                if (reservation.Sections != null && reservation.Sections.Length != 0)
                {
                    //予約情報からのみ編集
                    entity.RouteList.Add(CreateRouteDataByDtaNadtil(reservation, hasFukuro));
                }
            }
            #endregion
        }
        else if (dtaScrStt is {JoshahenkoKbn:"1",BusinessKbn:"2",OperationMode:"8",ReservationKbn:"0"})
        {
            #region 画面３申込内容欄（Ｑチケケイタイ・変更）
            // Screen 3 mirrors screen 2: the outbound side comes from DtaNadtil reservations
            // (KiboNo 0, OfukuKbn "1") and the return side from DtaRSRute routes with OfukuKbn
            // "2".
            foreach (var reservation in dtaNadtil.Reservations.Where(x => x.KiboNo == 0 && x.OfukuKbn == "1"))
            {
                if (reservation.Tickets != null)
                {
                    if (
                        SubFunction.GetLargestDiffRosenNoTicket(reservation).KippuKbn == "4"
                        )
                    {
                        // DTA_NADtil.予約
                        var wRouteInfo = CreateQrRouteDataByDtaNadtil(reservation);
                        CreateQrSectionDataByDtaNadtil(reservation, wRouteInfo);
                        entity.RouteList.Add(wRouteInfo);
                    }
                }
            }
            if ((parenVm as QRConfirmSubscriptionPageViewModel).IsRoundtripQrTicket(dtaNadtil.Reservations.Where(x => x.KiboNo == 0 && x.OfukuKbn == "1").First()))
            {
                //（２）券面表示情報1_OfukuKbn編集
                // DTA_RSRute.路線情報
                var wRouteInfo = CreateQrRouteDataByDtaRSRute(dtaRSRute.RouteInfos.Where(x => x.OfukuKbn == "2").First());
                // The return header built from DtaRSRute takes over the outbound QR entry's
                // sections, leaving that entry with a null list.
                wRouteInfo.SectionList = entity.RouteList.First().SectionList;
                entity.RouteList.First().SectionList = null;
                entity.RouteList.Add(wRouteInfo);
            }
            else
            {
                foreach (var routeInfo in dtaRSRute.RouteInfos.Where(x => x.OfukuKbn == "2"))
                {
                    if (routeInfo.Tickets != null)
                    {
                        if (
                            SubFunction.GetLargestDiffRosenNoTicket(routeInfo).JoshaHakkenKbn == "4"
                            )
                        {
                            // DTA_RSRute.路線情報
                            var wRouteInfo = CreateQrRouteDataByDtaRSRute(routeInfo);
                            CreateQrSectionDataByDtaRSRute(routeInfo, wRouteInfo);
                            entity.RouteList.Add(wRouteInfo);
                        }
                    }
                }
            }
            // In screen 3, label visibility comes from DtaRSRute, not DtaNadtil.
            var hasFukuro = dtaRSRute.RouteInfos.Any(x => x.OfukuKbn == "2");
            foreach (var reservation in dtaNadtil.Reservations.Where(x => x.KiboNo == 0 && x.OfukuKbn == "1"))
            {
                if (reservation.Sections != null && reservation.Sections.Length != 0)
                {
                    //予約情報からのみ編集
                    entity.RouteList.Add(CreateRouteDataByDtaNadtil(reservation, hasFukuro));
                }
            }
            foreach (var routeInfo in dtaRSRute.RouteInfos.Where(x => x.OfukuKbn == "2"))
            {
                if (routeInfo.Sections != null && routeInfo.Sections.Length != 0)
                {
                    //路線情報からのみ編集
                    var wRouteInfo = CreateRouteDataByDtaRSRute(routeInfo, hasFukuro);
                    if (wRouteInfo != null)
                    {
                        entity.RouteList.Add(wRouteInfo);
                    }
                }
            }

            #endregion
        }

        // The first payment with KiboNo 0 drives the payment block, and First throws if none
        // exists. The property pattern shows details for any PriyoFlg other than "2" or "3", null
        // included.
        var reservationItem = dtaNadtil.Payments.First(x => x.KiboNo == 0);
        if (reservationItem is { PriyoFlg: not "2" and not "3" })
        {
            entity.PaymentDetailsIsVisible = true;
            entity.PaymentInfor = new PaymentInforEntity();
            var wk = localDataStore.GetDataStore<DtaRCRslt>();
            // The before and after passenger counts both come from the same payment record, so
            // they are always equal on this screen.
            entity.PaymentInfor.BeforeAdultCount = reservationItem.NumOfPassengers.AdultCnt;
            entity.PaymentInfor.BeforeChildCount = reservationItem.NumOfPassengers.ChildCnt;
            entity.PaymentInfor.BeforeTotalAmount = wk.TotalPriceOfBefore.BefTotal;
            entity.PaymentInfor.AfterAdultCount = reservationItem.NumOfPassengers.AdultCnt;
            entity.PaymentInfor.AfterChildCount = reservationItem.NumOfPassengers.ChildCnt;
            entity.PaymentInfor.TotalAmount = dtaRSRslt.TotalRyokin.TotalShiharai;
            // Missing UnitFee or RefundNumber falls back to 0, so absent refund data adds nothing
            // to AfterTotalAmount.
            entity.PaymentInfor.AdultRefundUnitTesuryo =wk.UnitFee?.TesuAdult ?? 0;
            entity.PaymentInfor.AdultRefundPeopleCnt=wk.RefundNumber?.RefundAdult ?? 0;
            entity.PaymentInfor.ChildRefundUnitTesuryo=wk.UnitFee?.TesuChild ?? 0;
            entity.PaymentInfor.ChildRefundPeopleCnt = wk.RefundNumber?.RefundChild ?? 0;
            // Example: TotalAmount 5000, an adult fee of 220 for 2 adults and a child fee of 110
            // for 1 child give 5000 + 440 + 110 = 5550.
            entity.PaymentInfor.AfterTotalAmount=entity.PaymentInfor.TotalAmount+
                                                 entity.PaymentInfor.AdultRefundUnitTesuryo * entity.PaymentInfor.AdultRefundPeopleCnt+
                                                 entity.PaymentInfor.ChildRefundUnitTesuryo * entity.PaymentInfor.ChildRefundPeopleCnt;
            var wkDtaRLInfo=localDataStore.GetDataStore<DtaRLInfo>();
            // A null BonusPoints counts as 0: GetPoints 30 with no bonus gives 30, and with a
            // bonus of 12 gives 42.
            entity.PaymentInfor.MaxPointsCanGet=wkDtaRLInfo.PointInfo.GetPoints+(wkDtaRLInfo.PointInfo.BonusPoints??0);
            entity.PaymentInfor.BasicPoints = wkDtaRLInfo.PointInfo.GetPoints;
            entity.PaymentInfor.PointErrFlg = wkDtaRLInfo.PointInfo.FuyoPointErrFlg ?? false;
            // Bonus points are shown only when some route has sections. Screen 1 checks DtaRSRute
            // alone; every other state checks DtaNadtil reservations or DtaRSRute routes.
            // Otherwise BonusPoints and its visibility keep their defaults.
            if (dtaScrStt is { BusinessKbn       : "2", OperationMode: "5", ReservationKbn: "0",
                                     JoshahenkoKbn      : "1", ChangeAfterStartUseFlg: not "1" })
            {
                #region 画面１
                if (dtaRSRute.RouteInfos!=null&&dtaRSRute.RouteInfos.Any(x=>x.Sections!=null&& x.Sections.Length!=0))
                {
                    entity.PaymentInfor.BonusPoints = wkDtaRLInfo.PointInfo.BonusPoints ?? 0;
                    entity.PaymentInfor.BonusPointsIsVisible = true;
                }
                #endregion
            }
            else
            {
                #region 画面２ or 画面３
                if ((dtaNadtil.Reservations!=null
                     &&dtaNadtil.Reservations.Any(x=>x.Sections!=null&& x.Sections.Length!=0)
                    )
                    ||
                    (dtaRSRute.RouteInfos!=null&&dtaRSRute.RouteInfos.Any(x=>x.Sections!=null&& x.Sections.Length!=0)))
                {
                    entity.PaymentInfor.BonusPoints = wkDtaRLInfo.PointInfo.BonusPoints ?? 0;
                    entity.PaymentInfor.BonusPointsIsVisible = true;
                }
                #endregion
            }
        }
        // Payment ways come from the parent whatever the layout or payment visibility.
        // ConfirmApplicationProcess later checks this list, and NextConfirmContentProcess reads
        // its first checked entry.
        entity.PaymentWayList = (parenVm as QRConfirmSubscriptionPageViewModel).GetPaymentWayInfo(entity.UpdateConfirmSubscription);
    }

    /// <summary>
    /// Returns null when the route has no ExTickets. Otherwise it fills the route header and then
    /// one SectionEntity per section. Each section is paired with the first ExTicket whose
    /// RosenNoB..RosenNoE range contains the section's RosenNo, and First throws when no ticket
    /// covers a section.
    /// </summary>
    private RouteEntity CreateRouteDataByDtaRSRute(RouteInfo routeInfo, bool isHasFukuro)
    {
        if (routeInfo.ExTickets == null)
        {
            return null;
        }
        var routeEntity = new RouteEntity();
        var drsRslt = localDataStore.GetDataStore<DtaRSRslt>();
        // Sets the route-level transport-obstacle flag from the same DtaOBRslt section that the
        // per-section check below reads.
        SetQrRouteArea(routeEntity);
        if (routeInfo.OfukuKbn == "1")
        {
            routeEntity.OutboundOrInboundText = "行きの列車";
        }
        else
        {
            routeEntity.OutboundOrInboundText = "帰りの列車";
        }
        // The label text is set for both directions; isHasFukuro alone decides whether it is
        // shown.
        if (isHasFukuro)
        {
            routeEntity.OutboundOrInboundTextIsVisiable = true;
        }
        else
        {
            routeEntity.OutboundOrInboundTextIsVisiable = false;
        }
        // The parent formats RideDate from DepartYYMMDD, and the departure and arrival times are
        // parsed with the "HHmm" pattern.
        routeEntity.RideDate = (parenVm as QRConfirmSubscriptionPageViewModel).ConvertToRideDateText(routeInfo.DepartYYMMDD);
        routeEntity.DepartureDateTime = routeInfo.departTHHMM.StringToDateTime("HHmm");
        routeEntity.ArrivalDateTime = routeInfo.ArrivalTHHMM.StringToDateTime("HHmm");
        routeEntity.TimeRequired = routeInfo.RequiredTMM;
        routeEntity.ChangeCnt = routeInfo.ChangeCnt;
        // EkTei is stored in tenths: 1234 becomes 123.4 through decimal division, with no
        // rounding.
        routeEntity.EkTei = ((decimal)routeInfo.EkTei / 10);
        var rsRute = localDataStore.GetDataStore<DtaRSRute>();
        // The passenger counts come from DtaRSRute.NumOfPassengers, which all routes share, not
        // from the route itself.
        routeEntity.AdultCnt = rsRute.NumOfPassengers.AdultCnt;
        routeEntity.ChildCnt = rsRute.NumOfPassengers.ChildCnt;
        routeEntity.SectionList = new ObservableCollection<SectionEntity>();
        foreach (var sectionInfo in routeInfo.Sections)
        {
            var sectionEntity = new SectionEntity();
            var ticket = routeInfo.ExTickets.First(x => 
                                                            x.RosenNoB <= sectionInfo.RosenNo && 
                                                            x.RosenNoE >= sectionInfo.RosenNo);
            sectionEntity.IsQrTicket = false;
            sectionEntity.TrainName = sectionInfo.HcTrain.Train.LtrainName;
            sectionEntity.TrainTypeName = sectionInfo.HcTrain.Train.TrainSbtName;
            // The status source depends only on the first path of DtaOBRslt, not on sectionInfo,
            // so every section in this route gets the same result.
            var target = localDataStore.GetDataStore<DtaOBRslt>().Obrslt?.Paths?[0]?.Sections?.FirstOrDefault(x => x?.StrainIsHcTrain == "1");
            if (IsOneWayTransportationObstacles(target?.YusoStatus))
            {
                sectionEntity.IsSectionYusoshogai = true;
                sectionEntity.SectionYusoStatus = target.YusoStatus;
                //区間運送障害フラグ＝”1”（運送障がいの内容欄の出し分け）
                if (
                    SubFunction.CheckOverDepatureTime(localDataStore.GetDataStore<DtaSVDate>().SvDate.StringToDateTime(),
                        (sectionInfo.DepartYYMMDD + sectionInfo.DepartTHHMM).StringToDateTime()) 
                    )
                {
                    // The exceeded icon is only considered under a transport obstacle. It compares
                    // the server date from DtaSVDate with the section departure built from
                    // DepartYYMMDD plus DepartTHHMM.
                    sectionEntity.IsVisibleDepartureTimeExceededIcon=true;
                }
            }
            else
            {
                sectionEntity.IsSectionYusoshogai = false;
                sectionEntity.IsVisibleDepartureTimeExceededIcon = false;
            }
            var facility =(parenVm as QRConfirmSubscriptionPageViewModel).GetFacilityInfo(sectionInfo);
            // HakkenKbn picks the ticket label and the AppSettings key for the ticket name, and
            // SetsubiSbt "9" selects the unreserved keys. For HakkenKbn "4", TrainKbn "1" picks
            // the unreserved or reserved QR key by facility, and TrainKbn "2" picks the
            // conventional QR key. Any other value leaves both fields unset.
            if (ticket.HakkenKbn == "2")
            {
                sectionEntity.KippuKbn = "新幹線eチケット";
                if (facility.SetsubiSbt == "9")
                {
                    sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>()
                        .GetAppSettingData("TicketKindUnreservedETicket");
                }
                else
                {
                    sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>()
                        .GetAppSettingData("TicketKindReservedETicket");
                }
            }
            else if (ticket.HakkenKbn == "3")
            {
                sectionEntity.KippuKbn = "在来線チケットレス";
                sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>()
                    .GetAppSettingData("TicketKindTicketless");
            }
            else if (ticket.HakkenKbn == "4")
            {
                sectionEntity.KippuKbn = "Ｑチケ";
                if (sectionInfo.TrainKbn == "1" && facility.SetsubiSbt == "9")
                {
                    sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>()
                        .GetAppSettingData("TicketKindUnreservedQRTicket");
                }
                else if (sectionInfo.TrainKbn == "1" && facility.SetsubiSbt != "9")
                {
                    sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>()
                        .GetAppSettingData("TicketKindReservedQRTicket");
                }
                else if (sectionInfo.TrainKbn == "2")
                {
                    sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>()
                        .GetAppSettingData("TicketKindQRConventionalTicket");
                }
            }
            sectionEntity.DepartEkiName = sectionInfo.FromStationName;
            sectionEntity.DepartEkiCode = sectionInfo.JEkiCd;
            sectionEntity.ArrivalEkiName = sectionInfo.ToStationName;
            sectionEntity.ArrivalEkiCode = sectionInfo.KEkiCd;
            // Both times use the section's departure date; the arrival value is that date with the
            // arrival time appended.
            sectionEntity.DeraptDateTime = (sectionInfo.DepartYYMMDD + sectionInfo.DepartTHHMM).StringToDateTime();
            sectionEntity.ArrivalDateTime = (sectionInfo.DepartYYMMDD + sectionInfo.ArrivalTHHMM).StringToDateTime();
            sectionEntity.ArrowOrVectorImage = "arrow_forward.png";
            var facilityInfo = new Functions.ResultFacilityIconFileNameAndTextName(facility.SetsubiSbt, facility.GcSkbt, facility.KosituFutai);
            // SetsubiSbt "9" gets one seat entry with no seat number or border. Otherwise the
            // seats come from the DtaRSRslt train whose RosenNoS and RosenNoE both equal this
            // section's RosenNo, within the route that has the same OfukuKbn.
            if (facility.SetsubiSbt == "9")
            {
                sectionEntity.SeatList = new ObservableCollection<SeatNumberEntity>()
                { new SeatNumberEntity()
                {
                    IsVisibleBorder = false,
                    FacilityIcon = facilityInfo.IconFileName,
                    FacilityTitle = facilityInfo.TextName,
                    FacilityComment = facilityInfo.SubText,
                    IsVisibleSeatNo = false
                } };
            }
            else
            {
                var RSRsltHcTrain=drsRslt.RouteInfos.First(x => x.OfukuKbn == routeInfo.OfukuKbn).HcTrain.First(x => x.RosenNoS == sectionInfo.RosenNo && x.RosenNoE == sectionInfo.RosenNo);
                sectionEntity.SeatList =
                    CreateDtaRSRsltToSeatList(RSRsltHcTrain, facilityInfo);
            }

            // Only the last section covered by a multi-section ticket shows the detail area.
            // Example: a ticket with RosenNoB 1 and RosenNoE 3 hides sections 1 and 2 and shows
            // section 3. A ticket whose RosenNoB equals its RosenNoE always shows its section.
            if (ticket.RosenNoB != ticket.RosenNoE && sectionInfo.RosenNo != ticket.RosenNoE)
            {
                sectionEntity.IsVisibleDetailArea = false;
            }
            else
            {
                sectionEntity.IsVisibleDetailArea = true;
                // Passes the ExTicket and null for the QR ticket, so CreateNormalEntryDetailList
                // sums the charges ending at this RosenNo and can add bonus point rows.
                sectionEntity.DetailList = CreateNormalEntryDetailList(ticket,null,routeInfo.OfukuKbn,sectionInfo.RosenNo, routeEntity.AdultCnt, routeEntity.ChildCnt);
                sectionEntity.DetailTitle = (parenVm as QRConfirmSubscriptionPageViewModel).GetDetailTitle(sectionEntity.DetailList);
                sectionEntity.ExpandDetailPointAreaCommand = ExpandDetailPointAreaCommand;
            }

            routeEntity.SectionList.Add(sectionEntity);
        }
        return routeEntity;
    }

    /// <summary>
    /// True only when DtaScrStt.RoundTripKbn is "1" and IsYusoSyogai holds for the status. The
    /// &amp;&amp; stops before IsYusoSyogai when RoundTripKbn differs.
    /// </summary>
    private bool IsOneWayTransportationObstacles(string yusoStatus)
    {
        if ("1"== localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn
            &&yusoStatus.IsYusoSyogai())
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Route-level version of the section check: the first DtaOBRslt section with StrainIsHcTrain
    /// "1" supplies the status, and YusoStatus is copied only when the flag is set.
    /// </summary>
    private void SetQrRouteArea(RouteEntity routeInfo)
    {
        var dtaPHRslt = localDataStore.GetDataStore<DtaOBRslt>().Obrslt;
        var target = dtaPHRslt?.Paths?[0]?.Sections?.FirstOrDefault(x => x?.StrainIsHcTrain == "1");
        if (IsOneWayTransportationObstacles(target?.YusoStatus))
        {
            routeInfo.IsYusoshogai=true;
            routeInfo.YusoStatus=target.YusoStatus;
        }
        else
        {
            routeInfo.IsYusoshogai=false;
        }
    }
    /// <summary>
    /// Builds only the header of a QR route, with the label hidden and no section list.
    /// CreateQrSectionDataByDtaRSRute then adds the section, or the round-trip branch moves another
    /// entry's sections in.
    /// </summary>
    private RouteEntity CreateQrRouteDataByDtaRSRute(RouteInfo routeInfo)
    {
        var routeEntity = new RouteEntity();
        routeEntity.OutboundOrInboundTextIsVisiable = false;
        routeEntity.RideDate = (parenVm as QRConfirmSubscriptionPageViewModel).ConvertToRideDateText(routeInfo.DepartYYMMDD);
        routeEntity.DepartureDateTime = routeInfo.departTHHMM.StringToDateTime("HHmm");
        routeEntity.ArrivalDateTime = routeInfo.ArrivalTHHMM.StringToDateTime("HHmm");
        routeEntity.TimeRequired = routeInfo.RequiredTMM;
        routeEntity.ChangeCnt = routeInfo.ChangeCnt;
        routeEntity.EkTei = ((decimal)routeInfo.EkTei / 10);
        var rsRute = localDataStore.GetDataStore<DtaRSRute>();
        routeEntity.AdultCnt = rsRute.NumOfPassengers.AdultCnt;
        routeEntity.ChildCnt = rsRute.NumOfPassengers.ChildCnt;
        return routeEntity;
    }

    /// <summary>
    /// Builds the one summary section of a QR route from the ticket chosen by
    /// GetLargestDiffRosenNoTicket, replacing any existing section list. It returns the same
    /// routeEntity it was given.
    /// </summary>
    private RouteEntity CreateQrSectionDataByDtaRSRute(RouteInfo routeInfo,RouteEntity routeEntity)
    {
        routeEntity.SectionList = new ObservableCollection<SectionEntity>();
        var bigestLargestDiffRosenNoTicket = SubFunction.GetLargestDiffRosenNoTicket(routeInfo);
        
        var sectionEntity = new SectionEntity();
        sectionEntity.IsQrTicket = true;
        sectionEntity.TrainName = "乗車券";           
        sectionEntity.KippuKbn = "Ｑチケ";
        sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>()
                    .GetAppSettingData("TicketKindBasicFareTicket");
        sectionEntity.DepartEkiName = bigestLargestDiffRosenNoTicket.DepartGuideDsp;
        sectionEntity.DepartEkiCode = bigestLargestDiffRosenNoTicket.JEkiCd;
        sectionEntity.ArrivalEkiName = bigestLargestDiffRosenNoTicket.ArriveGuideDsp;
        sectionEntity.ArrivalEkiCode = bigestLargestDiffRosenNoTicket.KEkiCd;
        // The validity start comes from DtaOBRslt for OfukuKbn "1" and from DtaRTRslt otherwise,
        // in both cases from the first path's DateTimeOfUse.
        var dtaNaparch = routeInfo.OfukuKbn == "1" ? localDataStore.GetDataStore<DtaOBRslt>().Obrslt : localDataStore.GetDataStore<DtaRTRslt>().Rtrslt;
        sectionEntity.TicketPeriodStartDateTime = dtaNaparch.Paths[0].DateTimeOfUse.StringToDateTime();
        // The end date is inclusive: YuKikan 2 ends one day after the start, and YuKikan 1 ends on
        // the start day.
        sectionEntity.TicketPeriodEndDateTime = sectionEntity.TicketPeriodStartDateTime.AddDays(bigestLargestDiffRosenNoTicket.YuKikan-1);
        // The round-trip arrow needs both JoshaHakkenKbn "4" and JoshaSbt "2".
        if (bigestLargestDiffRosenNoTicket.JoshaHakkenKbn == "4" &&
            bigestLargestDiffRosenNoTicket.JoshaSbt=="2")
        {
            sectionEntity.ArrowOrVectorImage = "round_trip_vector.png";
        }
        else
        {
            sectionEntity.ArrowOrVectorImage = "arrow_forward.png";
        }
        sectionEntity.IsVisibleDetailArea = true;
        // QR rows pass the ticket with no ExTicket and no RosenNo, so CreateNormalEntryDetailList
        // takes its fare branch, which adds no bonus rows.
        sectionEntity.DetailList = CreateNormalEntryDetailList(null,bigestLargestDiffRosenNoTicket,routeInfo.OfukuKbn,null, routeEntity.AdultCnt, routeEntity.ChildCnt);
        sectionEntity.DetailTitle = (parenVm as QRConfirmSubscriptionPageViewModel).GetDetailTitle(sectionEntity.DetailList);
        sectionEntity.ExpandDetailPointAreaCommand = ExpandDetailPointAreaCommand;
        routeEntity.SectionList.Add(sectionEntity);
        return routeEntity;
    }

    

    /// <summary>
    /// Works like CreateRouteDataByDtaRSRute but reads the reservation record. RideDate uses the
    /// first 8 characters of DateTimeOfUse, and null time, change and distance values become 0.
    /// Each section carries its own KippuKbn, facility and seats, and the method never returns
    /// null.
    /// </summary>
    private RouteEntity CreateRouteDataByDtaNadtil(NADtilReservation reservation, bool isHasFukuro)
    {
        var routeEntity = new RouteEntity();
        if (reservation.OfukuKbn == "1")
        {
            routeEntity.OutboundOrInboundText = "行きの列車";
        }
        else
        {
            routeEntity.OutboundOrInboundText = "帰りの列車";
        }
        if (isHasFukuro)
        {
            routeEntity.OutboundOrInboundTextIsVisiable = true;
        }
        else
        {
            routeEntity.OutboundOrInboundTextIsVisiable = false;
        }
        routeEntity.RideDate = (parenVm as QRConfirmSubscriptionPageViewModel).ConvertToRideDateText(reservation.DateTimeOfUse.Substring(0,8));
        routeEntity.DepartureDateTime = reservation.DateTimeOfUse.StringToDateTime();
        routeEntity.ArrivalDateTime = reservation.DateTimeOfArrival.StringToDateTime();
        routeEntity.TimeRequired = reservation.TimeRequired??0;
        routeEntity.ChangeCnt = reservation.ChangeCnt??0;
        routeEntity.EkTei = ((decimal)(reservation.EkTei??0) / 10);
        routeEntity.AdultCnt = reservation.NumOfPassengers.AdultCnt;
        routeEntity.ChildCnt = reservation.NumOfPassengers.ChildCnt;
        routeEntity.SectionList = new ObservableCollection<SectionEntity>();
        foreach (var sectionInfo in reservation.Sections)
        {
            var sectionEntity = new SectionEntity();
            sectionEntity.IsQrTicket = false;
            sectionEntity.TrainName = sectionInfo.TrainMei;
            sectionEntity.TrainTypeName = sectionInfo.ReshaSbtKanji;
            // Uses the same label and key choice as the DtaRSRute builder, with KippuKbn in place
            // of HakkenKbn and TrainIcon in place of TrainKbn.
            if (sectionInfo.KippuKbn == "2")
            {
                sectionEntity.KippuKbn = "新幹線eチケット";
                if (sectionInfo.Facility.SetsubiSbt == "9")
                {
                    sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>()
                        .GetAppSettingData("TicketKindUnreservedETicket");
                }
                else
                {
                    sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>()
                        .GetAppSettingData("TicketKindReservedETicket");
                }
            }
            else if (sectionInfo.KippuKbn == "3")
            {
                sectionEntity.KippuKbn = "在来線チケットレス";
                sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>()
                    .GetAppSettingData("TicketKindTicketless");
            }
            else if (sectionInfo.KippuKbn == "4")
            {
                sectionEntity.KippuKbn = "Ｑチケ";
                if (sectionInfo.TrainIcon == "1" && sectionInfo.Facility.SetsubiSbt == "9")
                {
                    sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>()
                        .GetAppSettingData("TicketKindUnreservedQRTicket");
                }
                else if (sectionInfo.TrainIcon == "1" && sectionInfo.Facility.SetsubiSbt != "9")
                {
                    sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>()
                        .GetAppSettingData("TicketKindReservedQRTicket");
                }
                else if (sectionInfo.TrainIcon == "2")
                {
                    sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>()
                        .GetAppSettingData("TicketKindQRConventionalTicket");
                }
            }
            sectionEntity.DepartEkiName = sectionInfo.DepartEki;
            sectionEntity.DepartEkiCode = sectionInfo.JekiCd;
            sectionEntity.ArrivalEkiName = sectionInfo.ArrivalEki;
            sectionEntity.ArrivalEkiCode = sectionInfo.KekiCd;
            sectionEntity.DeraptDateTime = sectionInfo.DateTimeOfUse.StringToDateTime();
            sectionEntity.ArrivalDateTime = sectionInfo.DateTimeOfArrival.StringToDateTime();
            sectionEntity.ArrowOrVectorImage = "arrow_forward.png";
            var facilityInfo = new Functions.ResultFacilityIconFileNameAndTextName(sectionInfo.Facility.SetsubiSbt, sectionInfo.Facility.GcSkbt, sectionInfo.Facility.KosituFutai);
            if (sectionInfo.Facility.SetsubiSbt == "9")
            {
                sectionEntity.SeatList = new ObservableCollection<SeatNumberEntity>()
                { new SeatNumberEntity()
                {
                    IsVisibleBorder = false,
                    FacilityIcon = facilityInfo.IconFileName,
                    FacilityTitle = facilityInfo.TextName,
                    FacilityComment = facilityInfo.SubText,
                    IsVisibleSeatNo = false
                } };
            }
            else
            {
                sectionEntity.SeatList = new ObservableCollection<SeatNumberEntity>();
                // The first seat gets no border and each later seat gets one, because
                // IsVisibleBorder checks the count before the seat is added.
                foreach (var seat in sectionInfo.Seats)
                {
                    var seatNumberEntity = new SeatNumberEntity
                    {
                        IsVisibleBorder = sectionEntity.SeatList.Count > 0,
                        FacilityIcon = facilityInfo.IconFileName,
                        FacilityTitle = facilityInfo.TextName,
                        FacilityComment = facilityInfo.SubText,
                        IsVisibleSeatNo = true,
                        IncreasedIsVisiable = sectionInfo.ZoHyoji == "1",
                        GoshaNo = seat.GsNo,
                        BlockNo = seat.BlockNo,
                        Retsu = seat.Retsu
                    };
                    sectionEntity.SeatList.Add(seatNumberEntity);
                }
            }
            // The detail area is shown when the section's own range is a single RosenNo or when
            // its RosenNo equals its RosenNoE; otherwise it is hidden.
            if (sectionInfo.RosenNoS != sectionInfo.RosenNoE && sectionInfo.RosenNo != sectionInfo.RosenNoE)
            {
                sectionEntity.IsVisibleDetailArea = false;
            }
            else
            {
                sectionEntity.IsVisibleDetailArea = true;
                // wList holds every section of the reservation whose RosenNoS..RosenNoE range
                // covers this RosenNo; their prices and points are summed for the detail rows.
                var wList=reservation.Sections.Where(x => x.RosenNoS <= sectionInfo.RosenNo && sectionInfo.RosenNo <= x.RosenNoE);
                sectionEntity.DetailList = CreateCreditAdvanceReceptionDetailList(wList,reservation.KiboNo,reservation.OfukuKbn, routeEntity.AdultCnt, routeEntity.ChildCnt,null);
                sectionEntity.DetailTitle = (parenVm as QRConfirmSubscriptionPageViewModel).GetDetailTitle(sectionEntity.DetailList);
                sectionEntity.ExpandDetailPointAreaCommand = ExpandDetailPointAreaCommand;
            }
            routeEntity.SectionList.Add(sectionEntity);
        }
        return routeEntity;
    }

    /// <summary>
    /// Header-only counterpart for DtaNadtil. It follows the same field rules as
    /// CreateRouteDataByDtaNadtil, with the label hidden.
    /// </summary>
    private RouteEntity CreateQrRouteDataByDtaNadtil(NADtilReservation reservation)
    {
        var routeEntity = new RouteEntity();
        routeEntity.OutboundOrInboundTextIsVisiable = false;
        routeEntity.RideDate = (parenVm as QRConfirmSubscriptionPageViewModel).ConvertToRideDateText(reservation.DateTimeOfUse.Substring(0,8));
        routeEntity.DepartureDateTime = reservation.DateTimeOfUse.StringToDateTime();
        routeEntity.ArrivalDateTime = reservation.DateTimeOfArrival.StringToDateTime();
        routeEntity.TimeRequired = reservation.TimeRequired??0;
        routeEntity.ChangeCnt = reservation.ChangeCnt??0;
        routeEntity.EkTei = ((decimal)(reservation.EkTei??0) / 10);
        routeEntity.AdultCnt = reservation.NumOfPassengers.AdultCnt;
        routeEntity.ChildCnt = reservation.NumOfPassengers.ChildCnt;
        return routeEntity;
    }
    
    private RouteEntity CreateQrSectionDataByDtaNadtil(NADtilReservation reservation,RouteEntity routeEntity)
    {
        routeEntity.SectionList = new ObservableCollection<SectionEntity>();
        var bigestLargestDiffRosenNoTicket = SubFunction.GetLargestDiffRosenNoTicket(reservation);
        
        var sectionEntity = new SectionEntity();
        sectionEntity.IsQrTicket = true;
        sectionEntity.TrainName = "乗車券";           
        sectionEntity.KippuKbn = "Ｑチケ";
        sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>()
                    .GetAppSettingData("TicketKindBasicFareTicket");
        // Station names come from the chosen ticket, while station codes come from the reservation
        // itself.
        sectionEntity.DepartEkiName = bigestLargestDiffRosenNoTicket.DepartEki;
        sectionEntity.DepartEkiCode = reservation.DepartEkiCd;
        sectionEntity.ArrivalEkiName = bigestLargestDiffRosenNoTicket.ArrivalEki;
        sectionEntity.ArrivalEkiCode = reservation.ArrivalEkiCd;
        //有効期間：開始日・終了日とも日付のみ（0:00）で設定
        var validFrom=bigestLargestDiffRosenNoTicket.ValidFrom.StringToDateTime();
        var validTo=bigestLargestDiffRosenNoTicket.ValidTo.StringToDateTime();
        // Example: a validity end parsed with a 23:59 time becomes 00:00 of the same day.
        sectionEntity.TicketPeriodStartDateTime = new DateTime(validFrom.Year, validFrom.Month, validFrom.Day);
        sectionEntity.TicketPeriodEndDateTime =  new DateTime(validTo.Year, validTo.Month, validTo.Day);
        // Unlike the DtaRSRute version, only JoushaKenSbt "2" is checked here.
        if (bigestLargestDiffRosenNoTicket.JoushaKenSbt == "2")
        {
            sectionEntity.ArrowOrVectorImage = "round_trip_vector.png";
        }
        else
        {
            sectionEntity.ArrowOrVectorImage = "arrow_forward.png";
        }
        sectionEntity.IsVisibleDetailArea = true;
        sectionEntity.DetailList = CreateCreditAdvanceReceptionDetailList(null, reservation.KiboNo, reservation.OfukuKbn, routeEntity.AdultCnt,
            routeEntity.ChildCnt,bigestLargestDiffRosenNoTicket);
        sectionEntity.DetailTitle = (parenVm as QRConfirmSubscriptionPageViewModel).GetDetailTitle(sectionEntity.DetailList);
        sectionEntity.ExpandDetailPointAreaCommand = ExpandDetailPointAreaCommand;
        routeEntity.SectionList.Add(sectionEntity);
        return routeEntity;
    }
    
    /// <summary>
    /// With a ticket, one amount row is built from its price, discount name and points. Without
    /// one, the sections' totals form the amount row. Bonus point rows are then added per section
    /// when no section has KippuKbn "4" and points are not in error.
    /// </summary>
    private ObservableCollection<DiscountDetailEntity> CreateCreditAdvanceReceptionDetailList(IEnumerable<NADtilSection> sectionList,int kiboNo,string ofukuKbn, int adultCnt, int childCnt,NADtilTicket nADtilTicket )
    {
        var dtaNadtil=localDataStore.GetDataStore<DtaNadtil>();
        var detailList = new ObservableCollection<DiscountDetailEntity>();
        // PointSyutokuJyoutai "2" is treated as a point error; the flag is passed into every row
        // and suppresses the bonus rows.
        var pointErrFlg = dtaNadtil.PointSyutokuJyoutai=="2";
        if (nADtilTicket!=null)
        {
            (parenVm as QRConfirmSubscriptionPageViewModel).AddDetailEntityData(detailList,QRConfirmSubscriptionPageViewModel.DetailType.Amount,
                nADtilTicket.Price.AdultKin, 
                nADtilTicket.Price.ChildKin, 
                adultCnt,
                childCnt,
                nADtilTicket.UntinWaribikiMei,pointErrFlg,
                nADtilTicket.GetPoint.GetpAdult,
                nADtilTicket.GetPoint.GetpChild);
        }
        else
        {
            var total=GetSummaryAmountDataByNADtilSection(sectionList);
            (parenVm as QRConfirmSubscriptionPageViewModel).AddDetailEntityData(detailList,QRConfirmSubscriptionPageViewModel.DetailType.Amount,
                total.Ryokin.AdultKin, 
                total.Ryokin.ChildKin, 
                adultCnt,
                childCnt,
                total.sectionWbSbt, pointErrFlg,
                total.gp.GetpAdult,
                total.gp.GetpChild);
            if (!sectionList.Any(x => x.KippuKbn== "4"))
            {
                foreach (var section in sectionList)
                {
                    // Bonus entries are matched by KiboNo, OfukuKbn and the section's PnrNo. A
                    // null BonusPoints yields null and adds nothing.
                    var bonusPointses = dtaNadtil.BonusPoints?.Where(x =>
                                                                   x.KiboNo == kiboNo && 
                                                                   x.OfukuKbn == ofukuKbn&&
                                                                   x.PnrNo==section.PnrNo);
                    if (bonusPointses!=null&&!pointErrFlg)
                    {
                        foreach (var bonusPointse in bonusPointses)
                        {
                            (parenVm as QRConfirmSubscriptionPageViewModel).AddDetailEntityData(detailList,QRConfirmSubscriptionPageViewModel.DetailType.BonusPoint,
                                bonusPointse.AdbPoint, 
                                bonusPointse.ChbPoint, 
                                adultCnt,
                                childCnt,
                                bonusPointse.BpMei,pointErrFlg);
                        }
                    }
                }
            }
        }
        
        return detailList;
    }
    /// <summary>
    /// Returns null when the matching reservation has no Tickets, and otherwise the tickets ending
    /// at rosenNo. First throws if no reservation matches kiboNo and ofukuKbn.
    /// </summary>
    private IEnumerable<NADtilTicket> GetTicketListByDtaNadtil(int kiboNo, string ofukuKbn, int rosenNo)
    {
        var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
        var ticket = dtaNadtil.Reservations.First(x => x.KiboNo == kiboNo && x.OfukuKbn == ofukuKbn).Tickets;
        if (ticket == null)
            return null;
        return ticket.Where(x => x.RosenNoE == rosenNo);
    }

    /// <summary>
    /// Sums prices and points across the sections and takes the discount name from the first one.
    /// Example: adult prices of 1000 and 500 give 1500. The list must not be empty, as First
    /// throws.
    /// </summary>
    private (NADtilRyokin Ryokin, NADtilGetPoint gp,string sectionWbSbt) GetSummaryAmountDataByNADtilSection(IEnumerable<NADtilSection> sectionList)
    {
        var ryokin = new NADtilRyokin { AdultKin = 0, ChildKin = 0 };
        var gp = new NADtilGetPoint { GetpAdult = 0, GetpChild = 0 };
        foreach (var section in sectionList)
        {
            ryokin.AdultKin += section.Price.AdultKin;
            ryokin.ChildKin += section.Price.ChildKin;
            gp.GetpAdult += section.GetPoint.GetpAdult;
            gp.GetpChild += section.GetPoint.GetpChild;
        }
        return (ryokin, gp,sectionList.First().WbSbt);
    }

    /// <summary>
    /// Has two modes. With rSRuteTicket, the amount row uses the widest ticket's fare. Otherwise it
    /// uses the summed charges of ExTickets ending at rosenNo, plus bonus rows unless HakkenKbn is
    /// "4" or points are in error. Point totals are unit points times the passenger count.
    /// </summary>
    private ObservableCollection<DiscountDetailEntity> CreateNormalEntryDetailList(RSRuteExTicket exTicket,RSRuteTicket rSRuteTicket, string ofukuKbn, int? rosenNo, int adultCnt, int childCnt)
    {
        var detailList = new ObservableCollection<DiscountDetailEntity>();
        var pointErrFlg = GetPointErrorFlgByDtaRLInfo();
        if (rSRuteTicket != null)
        {
            var unchin = GetSummaryUnchinByDtaRSRslt(ofukuKbn, rosenNo,rSRuteTicket);
            // GetSummaryProcessByDtaRLInfo only gathers points when its ticket argument is null,
            // so this branch always gets 0 unit points and 0 point totals.
            var unitPoints = GetSummaryProcessByDtaRLInfo(ofukuKbn, rosenNo,rSRuteTicket).UnitPoints;
            (parenVm as QRConfirmSubscriptionPageViewModel).AddDetailEntityData(detailList,QRConfirmSubscriptionPageViewModel.DetailType.Amount, 
                (parenVm as QRConfirmSubscriptionPageViewModel).CalcDivision(unchin.AdultUnchin, adultCnt),
                (parenVm as QRConfirmSubscriptionPageViewModel).CalcDivision(unchin.ChildUnchin, childCnt),
                adultCnt,
                childCnt,
                rSRuteTicket.KiwariWamei,pointErrFlg,
                unitPoints.Adult*adultCnt,
                unitPoints.Child*childCnt
            );
        }
        else
        {
            var ryokin = GetSummaryRyokinByDtaRSRslt(ofukuKbn, rosenNo);
            var process = GetSummaryProcessByDtaRLInfo(ofukuKbn, rosenNo,null);
            var unitPoints = process.UnitPoints;
            (parenVm as QRConfirmSubscriptionPageViewModel).AddDetailEntityData(detailList,QRConfirmSubscriptionPageViewModel.DetailType.Amount, 
                (parenVm as QRConfirmSubscriptionPageViewModel).CalcDivision(ryokin.AdultRyokin, adultCnt),
                (parenVm as QRConfirmSubscriptionPageViewModel).CalcDivision(ryokin.ChildRyokin, childCnt),
                adultCnt,
                childCnt,
                exTicket.KiwariWamei,pointErrFlg,
                unitPoints.Adult*adultCnt,
                unitPoints.Child*childCnt
            );
            //API211_RSRsltから作成
            if (exTicket.HakkenKbn != "4" && !pointErrFlg)
            {
                // Each bonus entry adds one row, and null adult or child values become 0.
                foreach (var bonusUnitPoints in process.BonusUnitPoints)
                {
                    (parenVm as QRConfirmSubscriptionPageViewModel).AddDetailEntityData(detailList,QRConfirmSubscriptionPageViewModel.DetailType.BonusPoint,
                        bonusUnitPoints.Adult??0, 
                        bonusUnitPoints.Child??0, 
                        adultCnt,
                        childCnt,
                        bonusUnitPoints.BonusPointsName,pointErrFlg);
                }
            }
        }
        return detailList;
    }
    

    private bool GetPointErrorFlgByDtaRLInfo()
    {
        return localDataStore.GetDataStore<DtaRLInfo>().PointInfo.FuyoPointErrFlg??false;
    }
    /// <summary>
    /// Sums UnitPoints over the processes matching roundTripType and endSectionNumber and collects
    /// their bonus entries. Example: processes with 10/5 and 20/10 give 30 adult and 15 child. A
    /// non-null ticket or null Processes gives zeros and an empty bonus array. endSectionNumber
    /// must have a value when the ticket is null.
    /// </summary>
    private Process GetSummaryProcessByDtaRLInfo(string roundTripType, int? endSectionNumber, RSRuteTicket rSRuteTicket)
    {
        var dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();
        var process = new Process();
        process.UnitPoints = DefauleUnitPointsData();
        process.BonusUnitPoints = new BonusUnitPoints[0];
        if (dtaRLInfo.PointInfo?.Processes != null)
        {
            var tmpBonusUnitPoints = new List<BonusUnitPoints>();
            if (rSRuteTicket==null)
            {
                //利用開始後変更時、Processesは利用前切符で作成された配列が複数入ってくる
                    foreach (var wProcess in dtaRLInfo.PointInfo?.Processes.Where(x => x.RoundTripType == roundTripType && x.EndSectionNumber == endSectionNumber.Value))
                    {
                        if (wProcess.UnitPoints!=null)
                        {
                            process.UnitPoints.Adult += wProcess.UnitPoints.Adult;
                            process.UnitPoints.Child += wProcess.UnitPoints.Child;
                        }
                        if (wProcess.BonusUnitPoints?.Length>0)
                        {
                            tmpBonusUnitPoints.AddRange(wProcess.BonusUnitPoints.DeepCopy());
                        }
                    }
            }
            process.BonusUnitPoints = tmpBonusUnitPoints.ToArray();
        }
        return process;
    }

    private UnitPoints DefauleUnitPointsData()
    {
        return new UnitPoints
            { Adult = 0, Child = 0 };
    }

    /// <summary>
    /// Sums fare and used points of the ExTickets ending at rosenNo in the DtaRSRslt route with
    /// this OfukuKbn. That route must exist, as First throws otherwise, and no matching ticket
    /// leaves all four totals at 0.
    /// </summary>
    private RSRsltRyokin GetSummaryRyokinByDtaRSRslt(string ofukuKbn, int? rosenNo)
    {
        var ryokin = new RSRsltRyokin { AdultRyokin = 0, ChildRyokin = 0, UsepAdult = 0, UsepChild = 0 };
        var addList = localDataStore.GetDataStore<DtaRSRslt>().RouteInfos.First(x => x.OfukuKbn == ofukuKbn).ExTickets.Where(x => x.RosenNoE == rosenNo).ToList();
        foreach (var wRyokin in addList.Select(x => x.Ryokin))
        {
            ryokin.AdultRyokin += wRyokin.AdultRyokin;
            ryokin.ChildRyokin += wRyokin.ChildRyokin;
            ryokin.UsepAdult += wRyokin.UsepAdult;
            ryokin.UsepChild += wRyokin.UsepChild;
        }
        return ryokin;
    }

    /// <summary>
    /// When the ticket's JoshaSbt is "2", the outbound route "1" is read whatever ofukuKbn says; in
    /// every other case ofukuKbn picks the route.
    /// </summary>
    private Unchin GetSummaryUnchinByDtaRSRslt(string ofukuKbn, int? rosenNo, RSRuteTicket rSRuteTicket)
    {
        var unchin = new Unchin { AdultUnchin = 0, ChildUnchin = 0 };
        var tickets =
            localDataStore.GetDataStore<DtaRSRslt>().RouteInfos
                .First(x => x.OfukuKbn == (rSRuteTicket?.JoshaSbt == "2" ? "1" : ofukuKbn)).Tickets;

        if (rSRuteTicket != null)
        {
            if (tickets != null)
            {
                RSRsltTicket largestTicket = null;
                // Keeps the ticket with the largest RosenNoE - RosenNoB, and ties keep the earlier
                // one. Example: ranges 1-2 and 1-4 have spans 1 and 3, so the second wins.
                foreach (var t in tickets)
                {
                    if (largestTicket == null)
                    {
                        largestTicket=t;
                    }
                    else
                    {
                        var tD=t.RosenNoE-t.RosenNoB;
                        var largestD=largestTicket.RosenNoE-largestTicket.RosenNoB;
                        if (tD>largestD)
                        {
                            largestTicket = t;
                        }
                    }
                }
                if (largestTicket!=null)
                {
                    unchin.AdultUnchin = largestTicket.Unchin.AdultUnchin;
                    unchin.ChildUnchin = largestTicket.Unchin.ChildUnchin;
                }
            }
        }
        else
        {
            if (tickets != null)
            {
                // Without a ticket, the fares of all tickets ending at rosenNo are summed; null
                // tickets leave 0.
                var addList = tickets.Where(x => x.RosenNoE == rosenNo).ToList();
                foreach (var wUnchin in addList.Select(x => x.Unchin))
                {
                    unchin.AdultUnchin += wUnchin.AdultUnchin;
                    unchin.ChildUnchin += wUnchin.ChildUnchin;
                }
            }
        }
        return unchin;
    }

    /// <summary>
    /// Uses reflection: for each seat and each RSRSLTSEAT_NAME_TABLE entry, it reads the string
    /// property named by the key. When that value is non-empty, it adds one entry with Retsu set to
    /// the table value, so one seat can yield several entries. A null hcTrain gives an empty list.
    /// </summary>
    private ObservableCollection<SeatNumberEntity> CreateDtaRSRsltToSeatList(RSRsltHcTrain hcTrain,Functions.ResultFacilityIconFileNameAndTextName facilityInfo)
    {
        var seatList = new ObservableCollection<SeatNumberEntity>();

        // リフレクションで型情報を取得してプロパティを名前で参照できるようにする
        System.Type t = typeof(RSRsltSeat);
        if (hcTrain !=null)
        {
            foreach (var seat in hcTrain.Seats)
            {
                foreach (var kvp in QRConfirmSubscriptionPageViewModel.RSRSLTSEAT_NAME_TABLE)
                {
                    if (!string.IsNullOrEmpty(t.GetProperty(kvp.Key).GetValue(seat) as string))
                    {
                        var seatNumberEntity = new SeatNumberEntity
                        {
                            IsVisibleBorder = seatList.Count > 0,
                            FacilityIcon = facilityInfo.IconFileName,
                            FacilityTitle = facilityInfo.TextName,
                            FacilityComment = facilityInfo.SubText,
                            IsVisibleSeatNo = true,
                            IncreasedIsVisiable = hcTrain.ZoHyoji == "1",
                            GoshaNo = hcTrain.GsNo,
                            BlockNo = seat.BlockNo,
                            Retsu = kvp.Value
                        };
                        seatList.Add(seatNumberEntity);
                    }
                }
            }
        }
        return seatList;
    }
    #endregion
    #region Dispose
    /// <summary>
    /// Clears the bound entity's properties before dropping the field, then lets the base class
    /// dispose.
    /// </summary>
    public override void Dispose()
    {
        ClearProperty(_rideChangeDatetimeEntity);
        _rideChangeDatetimeEntity = null;
        base.Dispose();
    }
    #endregion
}
