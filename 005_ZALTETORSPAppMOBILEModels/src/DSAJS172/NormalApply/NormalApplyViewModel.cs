/*
 * Builds the normal-application confirmation screen from the reservation data held in
 * localDataStore, and handles its buttons: seat change, detail expand, security-code check,
 * confirm and cancel. InitializeAsync calls ItemTransferToView, which creates the RouteList rows,
 * their SectionEntity rows, the fare and point detail lists, and the payment information, and then
 * assigns the result to NormalApplyEntity. Each tap follows the same pattern: a *Clicked method
 * stores the tapped entity in a private field and raises ViewModelSelfEvent under a name that the
 * constructor registered for the matching *Process method. That Process method reads the field and
 * then sets it back to null. Confirm and cancel back up the data store first, pass values to the
 * parent QRConfirmSubscriptionPageViewModel, and either discard the backup or navigate on to a
 * completion or home screen.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DB;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS113;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS173;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Microsoft.Maui.Controls;
using Mopups.Pages;
using Mopups.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.NormalApply;

/// <summary>
/// Every member that touches the parent does so through (parenVm as
/// QRConfirmSubscriptionPageViewModel)!, so this view model only works when its parent is that
/// type; with any other parent the cast yields null and the call throws NullReferenceException.
/// </summary>
public class NormalApplyViewModel : BusinessViewModel
{
    #region Action
    /// <summary>
    /// Given to CallApiPurchase as its completion callback; the event name it raises is registered
    /// with AddCommandFunctionTable in the constructor, which leads to CallBackPurchaseProcess.
    /// </summary>
    private void SelfCallBackPurchase()
    {
        ViewModelSelfEvent("CallBackPurchaseProcess");
    }

    /// <summary>
    /// 座席変更ボタンタップ：　座席指定変更画面に遷移する
    /// </summary>
    /// <returns></returns>
    public async Task ChangeSeatProcess()
    {
        // The data store is backed up before the parent transfers values for the seat map screen.
        localDataStore.BackupDataStore();

        ((parenVm as QRConfirmSubscriptionPageViewModel)!).ItemTransferToDtcIfdataOpeLog1();

        // The checked payment way can be null when nothing is checked, and CreditNo is then passed
        // as null. RosenNo and OfukuKbn come from the tapped section; CreateRouteData sets them
        // only on sections that have a seat selection, which are the only ones that show the
        // change button.
        var paymentWay = this.NormalApplyEntity.PaymentWayList?.FirstOrDefault(x => x.IsChecked);
        ((parenVm as QRConfirmSubscriptionPageViewModel)!).ItemTransferToDtaScrStt6(paymentWay?.CreditNo, _btnChangeSeetParamSectionEntity!.RosenNo, _btnChangeSeetParamSectionEntity!.OfukuKbn);

        // NavigateTo108 opens the seat map modally.
        await NavigateTo108();

        // The field is cleared only after navigation finishes, so a later tap must store a fresh
        // section through ChangeSeetClicked.
        _btnChangeSeetParamSectionEntity = null;
    }

    ///<summary>
    /// 詳細ポイントを表示タップ: 詳細内容を表示を実施する
    /// </summary>
    public async Task ExpandDetailPointProcess()
    {
        // Flips the expand flag on the tapped section. Only sections given
        // ExpandDetailPointAreaCommand in CreateRouteData or CreateQrSectionData can reach this
        // method.
        _btnExpandDetailPointParamSectionEntity!.IsExpandDetailArea = !_btnExpandDetailPointParamSectionEntity!.IsExpandDetailArea;

        // The stored section is released once it has been toggled, so each tap acts on exactly one
        // section.
        _btnExpandDetailPointParamSectionEntity = null;
        await Task.CompletedTask;
    }

    /// <summary>
    /// 確定するボタンタップ：　申込を確定する
    /// </summary>
    /// <returns></returns>
    private async Task ConfirmApplicationProcess()
    {
        // The backup taken here is discarded on every path that stops before navigating: an input
        // error, the dialog's "いいえ" button, or a deleted table in NextConfirmContentProcess.
        localDataStore.BackupDataStore();

        // InputErrorCheck returns true when the payment input has an error; in that case the flow
        // stops here.
        if ((parenVm as QRConfirmSubscriptionPageViewModel)!.InputErrorCheck(this.NormalApplyEntity.PaymentWayList))
        {
            localDataStore.BackUpDataClear();
            return;
        }

        // An empty result means no notes apply, and confirmation continues without asking the
        // user.
        var headsUp = GetHeadsUp();

        if (string.IsNullOrEmpty(headsUp))
        {
            NextConfirmContentProcess();
        }
        else
        {
            // The left-aligned dialog puts "いいえ" on the left, which only discards the backup, and
            // "はい" on the right, which continues the confirmation.
            await ShowDisplayAlertLeftAlignment(
                aTitle: "ご注意事項",
                aMessage: headsUp,
                aLeftButtonStr: "いいえ",
                aRightButtonStr: "はい",
                aLeftCallBack: StopConfirmContentProcess,
                aRightCallBack: NextConfirmContentProcess);
        }
    }
    /// <summary>
    /// Used when the user declines the notes dialog. It leaves the screen as it is and only drops
    /// the backup taken in ConfirmApplicationProcess.
    /// </summary>
    private void StopConfirmContentProcess()
    {
        localDataStore.BackUpDataClear();
    }

    /// <summary>
    /// Declared async void so it can be passed as an Action callback to the dialog and also called
    /// directly; neither caller can await it.
    /// </summary>
    private async void NextConfirmContentProcess()
    {
        // When CheckDeleteTable reports true, no values are transferred. The backup is dropped,
        // and the user is offered a return to home using comment text 018169.
        if ((parenVm as QRConfirmSubscriptionPageViewModel)!.CheckDeleteTable())
        {
            localDataStore.BackUpDataClear();

            var message = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018169");
            await AfteConfirmationReturnToHOMEDialogDisplay(message, string.Empty, "ホーム画面に戻る", 1);
            return;
        }

        // パラメータの値を設定
        ((parenVm as QRConfirmSubscriptionPageViewModel)!).ItemTransferToDtaScrStt7();

        // SecurityCode is read through the null-forgiving operator, so this path expects a checked
        // payment way to exist, unlike CreditNo on the lines around it.
        var paymentWay = this.NormalApplyEntity.PaymentWayList?.FirstOrDefault(x => x.IsChecked);
        ((parenVm as QRConfirmSubscriptionPageViewModel)!).ItemTransferToDtaPYDtil2(paymentWay?.CreditNo, paymentWay!.SecurityCode);
        ((parenVm as QRConfirmSubscriptionPageViewModel)!).ItemTransferToDtaQrticketdeviceinfo();
        ((parenVm as QRConfirmSubscriptionPageViewModel)!).ItemTransferToDtaValidationinfo_1_16_1("NEW_RESERVATION", paymentWay?.CreditNo);
        // This runs after the validation info has been transferred to the parent for
        // "NEW_RESERVATION" and before the reservation info is set, so the validation data is in
        // the store first.
        SubFunction.SetDtaValidation(localDataStore);
        ((parenVm as QRConfirmSubscriptionPageViewModel)!).SetDtaYoyakuinfo();

        // IsNavigateTo113 selects the completion screen. The operation log records the target
        // screen id ("DSAJS113" or "DSAJS173") before the navigation starts.
        if ((parenVm as QRConfirmSubscriptionPageViewModel)!.IsNavigateTo113())
        {
            (parenVm as QRConfirmSubscriptionPageViewModel)!.ItemTransferToDtcIfdataOpeLog2("DSAJS113");

            await NavigateTo113();
        }
        else
        {
            (parenVm as QRConfirmSubscriptionPageViewModel)!.ItemTransferToDtcIfdataOpeLog2("DSAJS173");

            await NavigateTo173();
        }
    }

    /// <summary>
    /// Collects comment ids in a fixed order and turns them into one note text. The order of the
    /// Add calls is the order of the lines shown to the user. For example, ReservationKbn "1",
    /// BusinessKbn "1" and an ExTicket with HakkenKbn "2" give 018005 and then 018002, followed by
    /// any later matches.
    /// </summary>
    private string GetHeadsUp()
    {
        var returnList = new List<string>();

        var rsInfo = localDataStore.GetDataStore<DtaScrStt>();

        // 018005 applies only when both ReservationKbn and BusinessKbn are "1".
        if (rsInfo.ReservationKbn is "1" && rsInfo.BusinessKbn is "1")
        {
            returnList.Add("018005");
        }

        // These conditions cover BusinessKbn "1", or BusinessKbn "2" with JoshahenkoKbn "1". A
        // route counts if any of its ExTickets has HakkenKbn "2". When RouteInfos or ExTickets is
        // null, the lifted comparison null > 0 is false, so no note is added.
        if ((rsInfo.BusinessKbn is "2" && rsInfo.JoshahenkoKbn is "1") || rsInfo.BusinessKbn == "1")
        {
            if (localDataStore.GetDataStore<DtaRSRute>().RouteInfos?.Where(x => x.ExTickets?.Count(y => y.HakkenKbn == "2") > 0).Count() > 0)
            {
                returnList.Add("018002");
            }
        }

        // This block applies when ReservationKbn is not "1", or when any route carries an ExTicket
        // with HakkenKbn "4". Inside it, BusinessKbn chooses which of the 0200xx notes apply.
        if (rsInfo.ReservationKbn is not "1" || localDataStore.GetDataStore<DtaRSRute>().RouteInfos?.Where(x => x.ExTickets?.Count(y => y.HakkenKbn == "4") > 0).Count() > 0)
        {
            if (rsInfo.BusinessKbn is "1")
            {
                returnList.Add("020001");

                // This reads the first row of RouteList, so RouteList must contain at least one
                // row. For example, 1 adult plus 1 child totals 2, which adds 020002.
                if (NormalApplyEntity.RouteList!.First().AdultCnt + NormalApplyEntity.RouteList!.First().ChildCnt >= 2)
                {
                    returnList.Add("020002");
                }

                // Searches every row's sections for a departure or arrival station whose
                // Appekekiqrinfo row has Ekflself "1" and Ekflautocheckin "0". The search stops at
                // the first match.
                var isExistPlatform = false;
                foreach (var rouInfo in NormalApplyEntity.RouteList)
                {
                    // The inner break only leaves the section loop; this check also ends the route
                    // loop once a match has been found.
                    if (isExistPlatform)
                    {
                        break;
                    }

                    // Rows with a null SectionList are skipped. This includes the first QR header
                    // row after its sections have been moved in the round-trip case.
                    if (rouInfo.SectionList != null)
                    {
                        foreach (var section in rouInfo.SectionList)
                        {
                            // When a station code has no row in the table, Find returns no match.
                            // The ?. comparisons below are then false, so that station never sets
                            // the flag.
                            var ekinfo1 = localDataBase.GetDataTable<Appekekiqrinfo>().Find(x => x.Ekcd.Equals(section.DepartEkiCode));
                            var ekinfo2 = localDataBase.GetDataTable<Appekekiqrinfo>().Find(x => x.Ekcd.Equals(section.ArrivalEkiCode));

                            if (ekinfo1?.Ekflself == "1" && ekinfo1?.Ekflautocheckin == "0")
                            {
                                isExistPlatform = true;
                                break;
                            }
                            else if (ekinfo2?.Ekflself == "1" && ekinfo2?.Ekflautocheckin == "0")
                            {
                                isExistPlatform = true;
                                break;
                            }
                        }
                    }
                }

                if (isExistPlatform)
                {
                    returnList.Add("020003");
                }
            }

            // 020004 is the BusinessKbn "2" counterpart of 020002 and uses the same
            // two-or-more-passenger check on the first row.
            if (rsInfo.BusinessKbn is "2" && NormalApplyEntity.RouteList!.First().AdultCnt + NormalApplyEntity.RouteList!.First().ChildCnt >= 2)
            {
                returnList.Add("020004");
            }

            // Any non-empty AdditionalTicketsFlg adds 020005. CallBackPurchaseProcess, by
            // contrast, branches only on the exact value "1".
            if (!string.IsNullOrEmpty(rsInfo.AdditionalTicketsFlg) )
            {
                returnList.Add("020005");
            }
        }

        // 018003 and 018004 use the same BusinessKbn and JoshahenkoKbn condition as 018002, but
        // look for ExTickets with RyoKiwariKbn "3" and "4" respectively.
        if ((rsInfo.BusinessKbn is "2" && rsInfo.JoshahenkoKbn is "1") || rsInfo.BusinessKbn is "1")
        {
            if (localDataStore.GetDataStore<DtaRSRute>().RouteInfos?.Where(x => x.ExTickets?.Count(y => y.RyoKiwariKbn == "3") > 0).Count() > 0)
            {
                returnList.Add("018003");
            }
        }
        if ((rsInfo.BusinessKbn is "2" && rsInfo.JoshahenkoKbn is "1") || rsInfo.BusinessKbn is "1")
        {
            if (localDataStore.GetDataStore<DtaRSRute>().RouteInfos?.Where(x => x.ExTickets?.Count(y => y.RyoKiwariKbn == "4") > 0).Count() > 0)
            {
                returnList.Add("018004");
            }
        }

        // Each id is looked up through CommentSetting and the texts are joined with
        // Environment.NewLine, producing one line per note in the order they were added.
        if (returnList.Any())
        {
            var commentSetting = localDataStore.GetDataStore<CommentSetting>();
            return string.Join(Environment.NewLine, returnList.Select(x => commentSetting.GetCommentStore(x)));
        }
        else
        {
            return string.Empty;
        }
    }
    /// <summary>
    /// 申込をやめるボタンタップ: 申し込み中止確認のポップアップを表示する
    /// </summary>
    /// <returns></returns>
    private async Task CancelApplicationProcess()
    {
        // 申込中止確認のコメントを取得する
        string msg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018001");

        // The buttons are the reverse of the confirm dialog. "はい" is on the left and runs
        // NextCancelApplicationProcess; "いいえ" has no callback and only closes the popup.
        await ShowDisplayAlert(
            aTitle: "ご注意事項",
            aMessage: msg,
            aLeftButtonStr: "はい",
            aRightButtonStr: "いいえ",
            aLeftCallBack: NextCancelApplicationProcess);
    }

    /// <summary>
    /// The activity indicator is shown through the parent's _modelInstance before any work starts.
    /// If CheckDeleteTable is true, the purchase API is skipped and the callback logic runs
    /// directly; otherwise CallApiPurchase calls back through SelfCallBackPurchase.
    /// </summary>
    private async void NextCancelApplicationProcess()
    {
        ((parenVm as QRConfirmSubscriptionPageViewModel)!._modelInstance as ModelBase)!.DoShowPopUpActivityIndicator();

        localDataStore.BackupDataStore();

        ((parenVm as QRConfirmSubscriptionPageViewModel)!).ItemTransferToDtcIfdataOpeLog3();

        if ((parenVm as QRConfirmSubscriptionPageViewModel)!.CheckDeleteTable())
        {
            localDataStore.BackUpDataClear();

            await CallBackPurchaseProcess();
        }
        else
        {
            (parenVm as QRConfirmSubscriptionPageViewModel)!.CallApiPurchase(SelfCallBackPurchase);
        }
    }

    /// <summary>
    /// Purchaseからのコールバック処理
    /// </summary>
    /// <returns></returns>
    public async Task CallBackPurchaseProcess()
    {
        // Only the exact value "1" goes to the tab-3 screen; every other value, including null,
        // goes to tab 2. Each branch first transfers its own screen-state values to the parent.
        if (localDataStore.GetDataStore<DtaScrStt>().AdditionalTicketsFlg =="1")
        {
            // パラメータの値を設定して、dsajs201へ遷移
            ((parenVm as QRConfirmSubscriptionPageViewModel)!).ItemTransferToDtaScrStt10();

            await NavigateTo201();
        }
        else
        {
            // パラメータの値を設定して、dsajs102へ遷移

            ((parenVm as QRConfirmSubscriptionPageViewModel)!).ItemTransferToDtaScrStt8();

            await NavigateTo102();
        }
    }

    /// <summary>
    /// セキュリティコードフォーカス外れたイベント
    /// </summary>
    /// <returns></returns>
    public async Task SecurityCodeUnfocusedProcess()
    {
        (parenVm as QRConfirmSubscriptionPageViewModel)!.CheckSecurityCode(_txtSecurityCodeParamPaymentWayEntity!, true);

        // The stored payment way is released after CheckSecurityCode has run on it, matching the
        // pattern of the other tapped-entity fields.
        _txtSecurityCodeParamPaymentWayEntity = null;
        await Task.CompletedTask;
    }

    /// <summary>
    /// セキュリティコードのヘルプボタン
    /// </summary>
    /// <returns></returns>
    private async Task HelpSecurityCodeProcess()
    {
        // Shows the security-code help image in a popup. The method is only async to fit the
        // Task-returning command table.
        DoShowHelpPopUp("help_what_security_code.png");

        await Task.CompletedTask;
    }

    #endregion

    #region Common
    /// <summary>
    /// Fills the entity in this order: total amount and guidance, QR ticket header rows, an
    /// optional round-trip split, regular route rows, payment info, and then the payment way list.
    /// Because QR rows are added first, GetHeadsUp's RouteList.First() reads a QR row whenever one
    /// exists.
    /// </summary>
    private void ItemTransferToView(NormalApplyEntity entity)
    {
        // DTA_RSRsltを取得
        var dtaRSRslts = this.localDataStore.GetDataStore<DtaRSRslt>();

        // 予約情報（dtaRSRslt）から総支払金額を取得
        entity.TotalPurchaseAmount = dtaRSRslts.TotalRyokin.TotalShiharai;
        // 予約詳細にガイダンス文言を設定
        entity.ReservationDetails = BusinessCommon.Share.Constant.str_Guidance_DSAJS112_5;

        var dtaRSRutes = this.localDataStore.GetDataStore<DtaRSRute>();
        entity.RouteList = new ObservableCollection<RouteEntity>();
        // RouteInfos is sorted by OfukuKbn as a string, so "1" rows come before "2". A route gets
        // a QR row only when its ticket with the widest RosenNo range has JoshaHakkenKbn "4".
        foreach (var routeInfo in dtaRSRutes.RouteInfos!.OrderBy(x => x.OfukuKbn))
        {
            if (routeInfo.Tickets != null)
            {
                var qrTicket = SubFunction.GetLargestDiffRosenNoTicket(routeInfo);

                if (qrTicket?.JoshaHakkenKbn == "4")
                {
                    var routeEntity = CreateQrRouteData(routeInfo);
                    CreateQrSectionData(routeInfo, routeEntity);
                    entity.RouteList.Add(routeEntity);
                }
            }
        }

        // QRチケット往復の場合、復路の行を追加して区間情報を移す
        if ((parenVm as QRConfirmSubscriptionPageViewModel)!.IsRoundtripQrTicket(dtaRSRutes.RouteInfos!.OrderBy(x => x.OfukuKbn).First()))
        {
            // For a round-trip QR ticket, a header row is built from the last route, and the first
            // row's QR section is moved onto it. The first row is left with a null SectionList, so
            // the QR section appears under the second header.
            var temp = CreateQrRouteData(dtaRSRutes.RouteInfos!.OrderBy(x => x.OfukuKbn).Last());
            temp.SectionList = entity.RouteList.First().SectionList;
            entity.RouteList.First().SectionList = null;
            entity.RouteList.Add(temp);
        }

        // When any route is a return (OfukuKbn "2"), every regular row shows its outbound or
        // return label.
        var isHasFukuro = dtaRSRutes.RouteInfos!.Any(x => x.OfukuKbn == "2");

        foreach (var routeInfo in dtaRSRutes.RouteInfos!.OrderBy(x => x.OfukuKbn))
        {
            // Only routes that have sections get a regular row. CreateRouteData can still return
            // null (no ExTickets), and such routes are skipped.
            if (routeInfo.Sections != null && routeInfo.Sections.Length > 0)
            {
                var routeEntity = CreateRouteData(routeInfo, isHasFukuro);
                if (routeEntity != null)
                {
                    entity.RouteList.Add(routeEntity);
                }
            }
        }

        // Passenger counts and the total come from the same stores that the route rows read, so
        // the summary matches the rows.
        entity.PaymentInfor = new PaymentInforEntity()
        {
            AdultCount = dtaRSRutes.NumOfPassengers.AdultCnt,
            ChildCount = dtaRSRutes.NumOfPassengers.ChildCnt,
            TotalAmount = dtaRSRslts.TotalRyokin.TotalShiharai
        };
        // 運賃料金情報（dtaRLInfo）のポイント情報（PointInfo）の「付与予定ポイント」から最大加算ポイントを取得
        var dtaRLInfos = localDataStore.GetDataStore<DtaRLInfo>();
        // Bonus points count as 0 when null. For example, GetPoints 120 with BonusPoints 30 gives
        // 150, and with null BonusPoints it gives 120. PointInfo is dereferenced directly here.
        entity.PaymentInfor.MaxPointsCanGet = dtaRLInfos.PointInfo.GetPoints + (dtaRLInfos.PointInfo.BonusPoints ?? 0);
        entity.PaymentInfor.BasicPoints = dtaRLInfos.PointInfo.GetPoints;
        entity.PaymentInfor.PointErrFlg = dtaRLInfos.PointInfo.FuyoPointErrFlg ?? false;
        // The bonus figure is shown only when at least one route has sections, which means at
        // least one regular row can exist.
        if (dtaRSRutes.RouteInfos!.Any(x => x.Sections != null && x.Sections.Length > 0))
        {
            entity.PaymentInfor.BonusPoints = dtaRLInfos.PointInfo.BonusPoints ?? 0;
            entity.PaymentInfor.BonusPointsIsVisible = true;
        }
        // お支払情報のリスト作成
        entity.PaymentWayList = (parenVm as QRConfirmSubscriptionPageViewModel)!.GetPaymentWayInfo(entity.UpdateConfirmSubscription);
    }

    /// <summary>
    /// Builds one row for a route. A SectionEntity is added only for sections whose RosenNo lies
    /// inside some ExTicket's RosenNoB..RosenNoE range; other sections are left out. Returns null
    /// when the route has no ExTickets.
    /// </summary>
    private RouteEntity? CreateRouteData(RouteInfo routeInfo, bool isHasFukuro)
    {
        if (routeInfo.ExTickets == null)
        {
            return null;
        }

        var routeEntity = new RouteEntity();

        var dtaRSRslt = localDataStore.GetDataStore<DtaRSRslt>();

        // The disruption flags on the row come from SetQrRouteArea, which does not depend on this
        // route's data.
        SetQrRouteArea(routeEntity);

        // 往路/復路
        if (routeInfo.OfukuKbn == "1")
        {
            routeEntity.OutboundOrInboundText = "行きの列車";
        }
        else
        {
            routeEntity.OutboundOrInboundText = "帰りの列車";
        }
        // The "行きの列車" or "帰りの列車" label is set for every row but only shown when the reservation
        // has a return route.
        if (isHasFukuro)
        {
            routeEntity.OutboundOrInboundTextIsVisiable = true;
        }
        else
        {
            routeEntity.OutboundOrInboundTextIsVisiable = false;
        }

        // 利用日、出発・到着日時
        routeEntity.RideDate = (parenVm as QRConfirmSubscriptionPageViewModel)!.ConvertToRideDateText(routeInfo.DepartYYMMDD);
        // Route times carry only hours and minutes and are parsed with the "HHmm" format.
        routeEntity.DepartureDateTime = Functions.StringToDateTime(routeInfo.departTHHMM, "HHmm");
        routeEntity.ArrivalDateTime = Functions.StringToDateTime(routeInfo.ArrivalTHHMM, "HHmm");

        routeEntity.TimeRequired = routeInfo.RequiredTMM;
        routeEntity.ChangeCnt = routeInfo.ChangeCnt;

        // EkTei is divided by 10 as a decimal, so 1234 becomes 123.4.
        routeEntity.EkTei = (decimal)routeInfo.EkTei / 10;

        // 大人、小人数
        var dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();
        routeEntity.AdultCnt = dtaRSRute.NumOfPassengers.AdultCnt;
        routeEntity.ChildCnt = dtaRSRute.NumOfPassengers.ChildCnt;

        routeEntity.SectionList = new ObservableCollection<SectionEntity>();

        // The ExTicket lookup takes the first ticket whose range covers the section's RosenNo, so
        // when ranges overlap the earliest ticket in the array wins.
        foreach (var sectionInfo in routeInfo.Sections)
        {
            var sectionEntity = new SectionEntity();

            // 指定した区間がqrチケットの区間の場合、行ごとqrチケットの情報が返却されるので、処理を分岐する
            var qrTicket = routeInfo.ExTickets?.FirstOrDefault(x => x.RosenNoB <= sectionInfo.RosenNo && x.RosenNoE >= sectionInfo.RosenNo);
            // Sections built here always have IsQrTicket false; only CreateQrSectionData sets it
            // to true.
            if (qrTicket != null)
            {
                sectionEntity.IsQrTicket = false;
                sectionEntity.TrainName = sectionInfo.HcTrain.Train.LtrainName;
                sectionEntity.TrainTypeName = sectionInfo.HcTrain.Train.TrainSbtName;

                // This uses the same path section as SetQrRouteArea (the first section with
                // StrainIsHcTrain "1" in the first outbound path). The lookup does not use
                // sectionInfo, so every section receives that one status.
                var pathInfo = localDataStore.GetDataStore<DtaOBRslt>().Obrslt?.Paths?[0]?.Sections?.FirstOrDefault(x => x?.StrainIsHcTrain == "1");
                if (IsOneWayTransportationObstacles(pathInfo?.YusoStatus))
                {
                    sectionEntity.IsSectionYusoshogai = true;
                    sectionEntity.SectionYusoStatus = pathInfo!.YusoStatus;

                    // The departure-time icon can only be shown while a disruption is flagged. It
                    // compares the server date from DtaSVDate with the section's departure date
                    // and time.
                    if (SubFunction.CheckOverDepatureTime(Functions.StringToDateTime(localDataStore.GetDataStore<DtaSVDate>().SvDate), Functions.StringToDateTime($"{sectionInfo.DepartYYMMDD}{sectionInfo.DepartTHHMM}"))) 
                    {
                        sectionEntity.IsVisibleDepartureTimeExceededIcon = true;
                    }
                }
                else
                {
                    sectionEntity.IsSectionYusoshogai = false;
                    sectionEntity.IsVisibleDepartureTimeExceededIcon = false;
                }

                var facilityInfo = (parenVm as QRConfirmSubscriptionPageViewModel)!.GetFacilityInfo(sectionInfo);

                // 切符区分、切符名称
                if (qrTicket.HakkenKbn == "2")
                {
                    // KippuKbn and KippuName are set for HakkenKbn "2", "3" and "4" only; any
                    // other value leaves both unset. The names come from AppSettings keys, and for
                    // "2" and "4" the key depends on SetsubiSbt and TrainKbn.
                    sectionEntity.KippuKbn = "新幹線eチケット";
                    if(facilityInfo.SetsubiSbt == "9")
                    {
                        sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindUnreservedETicket");
                    }
                    else
                    {
                        sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindReservedETicket");
                    }

                }
                else if (qrTicket.HakkenKbn == "3")
                {
                    sectionEntity.KippuKbn = "在来線チケットレス";
                    sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindTicketless");
                }
                else if (qrTicket.HakkenKbn == "4")
                {
                    sectionEntity.KippuKbn = "Ｑチケ";
                    if (sectionInfo.TrainKbn == "1" && facilityInfo.SetsubiSbt == "9")
                    {
                        sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindUnreservedQRTicket");
                    }
                    else if (sectionInfo.TrainKbn == "1" && facilityInfo.SetsubiSbt != "9")
                    {
                        sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindReservedQRTicket");
                    }
                    else if (sectionInfo.TrainKbn == "2")
                    {
                        sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindQRConventionalTicket");
                    }
                }

                sectionEntity.DepartEkiName = sectionInfo.FromStationName;
                sectionEntity.DepartEkiCode = sectionInfo.JEkiCd;
                sectionEntity.ArrivalEkiName = sectionInfo.ToStationName;
                sectionEntity.ArrivalEkiCode = sectionInfo.KEkiCd;

                // Both date-times combine the departure date with a time, so the arrival shares
                // the departure's calendar date.
                sectionEntity.DeraptDateTime = Functions.StringToDateTime($"{sectionInfo.DepartYYMMDD}{sectionInfo.DepartTHHMM}");
                sectionEntity.ArrivalDateTime = Functions.StringToDateTime($"{sectionInfo.DepartYYMMDD}{sectionInfo.ArrivalTHHMM}");

                var iconTextCollection = new Functions.ResultFacilityIconFileNameAndTextName(
                    facilityInfo.SetsubiSbt,
                    facilityInfo.GcSkbt,
                    facilityInfo.KosituFutai
                    );

                // With SetsubiSbt "9", the section shows a single facility entry with no seat
                // number and no change button, and no seat data is looked up.
                if (facilityInfo.SetsubiSbt == "9")
                {
                    sectionEntity.SeatList =
                    [
                        new SeatNumberEntity(){
                            IsVisibleBorder = false,
                            FacilityIcon = iconTextCollection.IconFileName,
                            FacilityTitle = iconTextCollection.TextName,
                            FacilityComment = iconTextCollection.SubText,
                            IsVisibleSeatNo = false
                        }
                    ];

                    sectionEntity.IsVisibleButtonChange = false;
                }
                else
                {
                    // Seat data is taken from DtaRCSeat first, matching the route by OfukuKbn (an
                    // empty value is treated as "1") and the section by RosenNo. Any missing level
                    // along the chain yields null, which produces an empty list.
                    var hcTrain = localDataStore
                        .GetDataStore<DtaRCSeat>().RouteInfos?
                        .FirstOrDefault(x => ConvertDtaRCSeatOfukuKbn(x.OfukuKbn) == routeInfo.OfukuKbn)?
                        .Sections.FirstOrDefault(x => x.RosenNo == sectionInfo.RosenNo)?.HcTrain;

                    var seatList = CreateDtaRCSeatToSeatList(hcTrain, iconTextCollection);
                    if (seatList.Count > 0)
                    {
                        sectionEntity.SeatList = seatList;
                    }
                    else
                    {
                        //dtaRSRsltの該当座席情報を設定する
                        var dtaRSRsltHcTrain = dtaRSRslt.RouteInfos.First(x => x.OfukuKbn == routeInfo.OfukuKbn).HcTrain.First(x => x.RosenNoS == sectionInfo.RosenNo && x.RosenNoE == sectionInfo.RosenNo);
                        // As a fallback, DtaRSRslt must contain a route with this OfukuKbn and an
                        // HcTrain entry whose RosenNoS and RosenNoE both equal the section's
                        // RosenNo; otherwise First throws.
                        sectionEntity.SeatList = CreateDtaRSRsltToSeatList(dtaRSRsltHcTrain, iconTextCollection);
                    }

                    // The change button and the RosenNo and OfukuKbn that ChangeSeatProcess reads
                    // are only set when the section offers a seat selection.
                    if (sectionInfo.HcTrain?.SeatSelection == null)
                    {
                        sectionEntity.IsVisibleButtonChange = false;
                    }
                    else
                    {
                        sectionEntity.IsVisibleButtonChange = true;
                        sectionEntity.RosenNo = sectionInfo.RosenNo;
                        sectionEntity.OfukuKbn = routeInfo.OfukuKbn;
                    }
                }

                sectionEntity.ArrowOrVectorImage = "arrow_forward.png";

                // For a ticket spanning several RosenNo, only the section at RosenNoE shows the
                // detail area. For example, with RosenNoB 1 and RosenNoE 3, sections 1 and 2 hide
                // it, and section 3 shows fares summed over tickets ending at 3.
                if (qrTicket.RosenNoB != qrTicket.RosenNoE && sectionInfo.RosenNo != qrTicket.RosenNoE)
                {
                    sectionEntity.IsVisibleDetailArea = false;
                }
                else
                {
                    sectionEntity.IsVisibleDetailArea = true;
                    // Passing the ExTicket and a null RSRuteTicket selects the fare-and-bonus path
                    // of CreateNormalEntryDetailList.
                    sectionEntity.DetailList = CreateNormalEntryDetailList(qrTicket, null,
                    routeInfo.OfukuKbn,
                    sectionInfo.RosenNo, routeEntity.AdultCnt, routeEntity.ChildCnt);

                    sectionEntity.DetailTitle = (parenVm as QRConfirmSubscriptionPageViewModel)!.GetDetailTitle(sectionEntity.DetailList);

                    sectionEntity.ExpandDetailPointAreaCommand = ExpandDetailPointAreaCommand;
                }

                routeEntity.SectionList.Add(sectionEntity);
            }
        }

        return routeEntity;
    }
    /// <summary>
    /// A disruption counts only when DtaScrStt.RoundTripKbn is "1" and IsYusoSyogai accepts the
    /// status; otherwise the result is false.
    /// </summary>
    private bool IsOneWayTransportationObstacles(string? yusoStatus)
    {
        if (this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "1" && Functions.IsYusoSyogai(yusoStatus))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sets the route-level disruption flag, copying YusoStatus only when the flag is true. The
    /// status is read from the first outbound path, whatever route the row is for.
    /// </summary>
    private void SetQrRouteArea(RouteEntity routeInfo)
    {
        // 輸送障害情報を設定する。
        var pathInfo = localDataStore.GetDataStore<DtaOBRslt>().Obrslt?.Paths?[0]?.Sections?.FirstOrDefault(x => x?.StrainIsHcTrain == "1");
        if (IsOneWayTransportationObstacles(pathInfo?.YusoStatus))
        {
            routeInfo.IsYusoshogai = true;
            routeInfo.YusoStatus = pathInfo!.YusoStatus;
        }
        else
        {
            routeInfo.IsYusoshogai = false;
        }
    }

    /// <summary>
    /// Builds a header-only row with no sections and a hidden outbound/return label. Dates, times,
    /// the EkTei conversion and passenger counts follow the same rules as CreateRouteData.
    /// </summary>
    private RouteEntity CreateQrRouteData(RouteInfo routeInfo)
    {
        var routeEntity = new RouteEntity
        {
            // 往路/復路
            OutboundOrInboundTextIsVisiable = false,

            // 利用日、出発・到着日時
            RideDate = (parenVm as QRConfirmSubscriptionPageViewModel)!.ConvertToRideDateText(routeInfo.DepartYYMMDD),
            DepartureDateTime = Functions.StringToDateTime(routeInfo.departTHHMM, "HHmm"),
            ArrivalDateTime = Functions.StringToDateTime(routeInfo.ArrivalTHHMM, "HHmm"),
            TimeRequired = routeInfo.RequiredTMM,
            ChangeCnt = routeInfo.ChangeCnt,
        };

        routeEntity.EkTei = (decimal)routeInfo.EkTei / 10;

        // 大人、小人数
        var dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();
        routeEntity.AdultCnt = dtaRSRute.NumOfPassengers.AdultCnt;
        routeEntity.ChildCnt = dtaRSRute.NumOfPassengers.ChildCnt;
        return routeEntity;
    }

    /// <summary>
    /// Adds exactly one QR section to the row, built from the ticket with the widest RosenNo range.
    /// That ticket is dereferenced with !, so the route must have at least one ticket.
    /// </summary>
    private RouteEntity CreateQrSectionData(RouteInfo routeInfo, RouteEntity routeEntity)
    {
        routeEntity.SectionList = new ObservableCollection<SectionEntity>();

        // 表示用のQRチケット情報を取得
        var qrTicket = SubFunction.GetLargestDiffRosenNoTicket(routeInfo);

        SectionEntity sectionEntity = new SectionEntity
        {
            // Qチケ情報であるかの判定
            IsQrTicket = true,

            // 列車名：「乗車券」固定
            TrainName = "乗車券",
            // 種別名：「Ｑチケ」固定
            KippuKbn = "Ｑチケ",
            KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindBasicFareTicket"),

            DepartEkiName = qrTicket!.DepartGuideDsp,
            DepartEkiCode = qrTicket!.JEkiCd,
            ArrivalEkiName = qrTicket!.ArriveGuideDsp,
            ArrivalEkiCode = qrTicket!.KEkiCd,
        };

        // The validity start comes from the first path's DateTimeOfUse, taken from the outbound
        // result when OfukuKbn is "1" and from the return result otherwise.
        var aaa = routeInfo.OfukuKbn == "1" ? localDataStore.GetDataStore<DtaOBRslt>().Obrslt : localDataStore.GetDataStore<DtaRTRslt>().Rtrslt;
        sectionEntity.TicketPeriodStartDateTime = Functions.StringToDateTime(aaa!.Paths![0].DateTimeOfUse);
        // YuKikan counts days including the start day. For example, a start on the 10th with
        // YuKikan 2 ends on the 11th.
        sectionEntity.TicketPeriodEndDateTime = sectionEntity.TicketPeriodStartDateTime.AddDays(qrTicket!.YuKikan - 1);

        // Only JoshaHakkenKbn "4" together with JoshaSbt "2" gets the round-trip icon; every other
        // combination gets the forward arrow.
        if (qrTicket.JoshaHakkenKbn == "4" && qrTicket.JoshaSbt == "2")
        {
            sectionEntity.ArrowOrVectorImage = "round_trip_vector.png";
        }
        else
        {
            sectionEntity.ArrowOrVectorImage = "arrow_forward.png";
        }

        sectionEntity.IsVisibleDetailArea = true;
        // A null ExTicket with the QR ticket selects the Unchin path, and a null rosenNo is passed
        // because the QR row is not tied to one section.
        sectionEntity.DetailList = CreateNormalEntryDetailList(null, qrTicket,
                    routeInfo.OfukuKbn, null, routeEntity.AdultCnt, routeEntity.ChildCnt);

        sectionEntity.DetailTitle = (parenVm as QRConfirmSubscriptionPageViewModel)!.GetDetailTitle(sectionEntity.DetailList);

        sectionEntity.ExpandDetailPointAreaCommand = ExpandDetailPointAreaCommand;

        routeEntity.SectionList.Add(sectionEntity);
        return routeEntity;
    }

    /// <summary>
    /// Builds the detail rows for one section or QR ticket. When rSRuteTicket is set, it uses
    /// Unchin amounts; otherwise it uses Ryokin amounts for tickets ending at rosenNo and may add
    /// bonus rows.
    /// </summary>
    private ObservableCollection<DiscountDetailEntity> CreateNormalEntryDetailList(
        RSRuteExTicket? exTicket, RSRuteTicket? rSRuteTicket, string ofukuKbn, int? rosenNo, int adultCnt, int childCnt)
    {
        var entityList = new ObservableCollection<DiscountDetailEntity>();
        var pointErrorFlag = GetPointErrorFlgByDtaRLInfo();
        if (rSRuteTicket != null)
        {
            var details = GetSummaryUnchinByDtaRSRslt(ofukuKbn, rosenNo, rSRuteTicket);
            // With a non-null ticket, GetSummaryProcessByDtaRLInfo skips its summing loop, so
            // these unit points are the zero defaults.
            var unitPoints = GetSummaryProcessByDtaRLInfo(ofukuKbn, rosenNo, rSRuteTicket).UnitPoints;
            (parenVm as QRConfirmSubscriptionPageViewModel)!.AddDetailEntityData(entityList, QRConfirmSubscriptionPageViewModel.DetailType.Amount,
                (parenVm as QRConfirmSubscriptionPageViewModel)!.CalcDivision(details.AdultUnchin, adultCnt),
                (parenVm as QRConfirmSubscriptionPageViewModel)!.CalcDivision(details.ChildUnchin, childCnt),
                adultCnt, childCnt, rSRuteTicket.KiwariWamei, pointErrorFlag, unitPoints?.Adult * adultCnt, unitPoints?.Child * childCnt);
        }
        else
        {
            // Point figures are per-person units multiplied by the head count. For example, Adult
            // 10 with 2 adults gives 20, and a null unit gives a null figure.
            var details = GetSummaryRyokinByDtaRSRslt(ofukuKbn, rosenNo);
            var process = GetSummaryProcessByDtaRLInfo(ofukuKbn, rosenNo, null);
            var unitPoints = process.UnitPoints;
            (parenVm as QRConfirmSubscriptionPageViewModel)!.AddDetailEntityData(entityList, QRConfirmSubscriptionPageViewModel.DetailType.Amount,
                (parenVm as QRConfirmSubscriptionPageViewModel)!.CalcDivision(details.AdultRyokin, adultCnt),
                (parenVm as QRConfirmSubscriptionPageViewModel)!.CalcDivision(details.ChildRyokin, childCnt),
                adultCnt, childCnt, exTicket!.KiwariWamei, pointErrorFlag, unitPoints?.Adult * adultCnt, unitPoints?.Child * childCnt);

            // Bonus rows are added only when the ExTicket's HakkenKbn is not "4" and there is no
            // point error. Each BonusUnitPoints entry becomes one row, with null adult or child
            // values shown as 0.
            if (exTicket.HakkenKbn != "4" && pointErrorFlag == false)
            {
                foreach (var bonusUnitPoints in process.BonusUnitPoints)
                {
                    (parenVm as QRConfirmSubscriptionPageViewModel)!.AddDetailEntityData(
                        entityList, QRConfirmSubscriptionPageViewModel.DetailType.BonusPoint, bonusUnitPoints.Adult ?? 0, bonusUnitPoints.Child ?? 0, adultCnt, childCnt,
                        bonusUnitPoints.BonusPointsName, pointErrorFlag, null, null);
                }
            }
        }
        return entityList;
    }

    /// <summary>
    /// 付与予定ポイントエラー区分
    /// </summary>
    /// <returns></returns>
    private bool GetPointErrorFlgByDtaRLInfo()
    {
        // A missing FuyoPointErrFlg counts as no error.
        var dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();
        return dtaRLInfo.PointInfo.FuyoPointErrFlg ?? false;
    }

    /// <summary>
    /// ポイント情報取得：運賃料金情報のポイント情報を取得
    /// </summary>
    /// <param aName="roundTripType">往復区分</param>
    /// <param aName="endSectionNumber">路線番号（QRチケットの場合はnullを使用）</param>
    /// <returns>処理情報</returns>
    private Process GetSummaryProcessByDtaRLInfo(string roundTripType, int? endSectionNumber, RSRuteTicket? rSRuteTicket)
    {
        #region Variable Definition
        // The result starts with zero unit points and an empty bonus array, so callers get those
        // values when Processes is null or nothing matches.
        DtaRLInfo dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();
        Process result = new Process() { UnitPoints = DefauleUnitPointsData(), BonusUnitPoints = [] };
        #endregion

        if (dtaRLInfo.PointInfo?.Processes != null)
        {
            var bonusUnitPointsList = new List<BonusUnitPoints>();
            if (rSRuteTicket == null)
            {
                // Only processes with the same RoundTripType and EndSectionNumber are summed. For
                // example, two ("1", 3) processes with Adult 10 and 5 give Adult 15; a null
                // EndSectionNumber matches processes whose value is also null.
                foreach (var process in dtaRLInfo.PointInfo.Processes.Where(x => x.RoundTripType == roundTripType && x.EndSectionNumber == endSectionNumber))
                {
                    if (process.UnitPoints != null)
                    {
                        result.UnitPoints.Adult += process.UnitPoints.Adult;
                        result.UnitPoints.Child += process.UnitPoints.Child;
                    }
                    if (process.BonusUnitPoints?.Length > 0)
                    {
                        bonusUnitPointsList.AddRange(process.BonusUnitPoints.DeepCopy<BonusUnitPoints[]>());
                    }
                }
            }

            result.BonusUnitPoints = [.. bonusUnitPointsList];
        }
        return result;
    }
    private UnitPoints DefauleUnitPointsData()
    {
        // A new zero object is created on each call, so the += sums in
        // GetSummaryProcessByDtaRLInfo always start from 0.
        return new UnitPoints()
        {
            Adult = 0,
            Child = 0
        };
    }

    /// <summary>
    /// 合計料金取得：運賃料金情報を取得
    /// </summary>
    /// <param aName="ofukuKbn"></param>
    /// <param aName="rosenNo"></param>
    /// <returns></returns>
    private RSRsltRyokin GetSummaryRyokinByDtaRSRslt(string ofukuKbn, int? rosenNo)
    {
        // Ryokin and Usep amounts are summed over the ExTickets whose RosenNoE equals rosenNo. For
        // example, two tickets ending at 3 with AdultRyokin 1000 and 500 give 1500. First throws
        // if no route has this OfukuKbn.
        RSRsltRyokin result = new RSRsltRyokin() { AdultRyokin = 0, ChildRyokin = 0, UsepAdult = 0, UsepChild = 0 };

        foreach (var exTicketInfo in localDataStore.GetDataStore<DtaRSRslt>().RouteInfos.First(x => x.OfukuKbn == ofukuKbn).ExTickets.Where(x => x.RosenNoE == rosenNo))
        {
            result.AdultRyokin += exTicketInfo.Ryokin.AdultRyokin;
            result.ChildRyokin += exTicketInfo.Ryokin.ChildRyokin;
            result.UsepAdult += exTicketInfo.Ryokin.UsepAdult;
            result.UsepChild += exTicketInfo.Ryokin.UsepChild;
        }
        return result;
    }

    /// <summary>
    /// 合計単価取得：運賃料金情報を取得
    /// </summary>
    /// <param aName="rosenNo"></param>
    /// <returns></returns>
    private Unchin GetSummaryUnchinByDtaRSRslt(string ofukuKbn, int? rosenNo, RSRuteTicket rSRuteTicket)
    {
        // When the ticket's JoshaSbt is "2", the tickets are always read from route "1", whatever
        // ofukuKbn is. Otherwise ofukuKbn selects the route.
        Unchin result = new Unchin()
        {
            AdultUnchin = 0,
            ChildUnchin = 0
        };

        // 往路、復路の判定
        var ticketInfoArray = localDataStore.GetDataStore<DtaRSRslt>().RouteInfos.First(
                        x => x.OfukuKbn == ((rSRuteTicket != null && rSRuteTicket.JoshaSbt == "2") ? "1" : ofukuKbn)
                    ).Tickets;

        // qrチケットの場合
        if (rSRuteTicket != null)
        {
            // 最長区間の乗車券の運賃を取得する
            if (ticketInfoArray != null)
            {
                // Finds the ticket with the widest RosenNoE − RosenNoB. Only a strictly larger
                // span replaces the current choice, so ties keep the earlier ticket. For example,
                // spans 1–2, 1–4 and 2–5 give differences 1, 3 and 3, and 1–4 is picked.
                RSRsltTicket? maxDiffTicket = null;
                foreach (var ticketDto in ticketInfoArray)
                {
                    if (maxDiffTicket == null)
                    {
                        maxDiffTicket = ticketDto;
                    }
                    else
                    {
                        var currentDiff = ticketDto.RosenNoE - ticketDto.RosenNoB;
                        var maxDiff = maxDiffTicket.RosenNoE - maxDiffTicket.RosenNoB;
                        if (currentDiff > maxDiff)
                        {
                            maxDiffTicket = ticketDto;
                        }
                    }
                }
                if (maxDiffTicket != null)
                {
                    result.AdultUnchin = maxDiffTicket.Unchin.AdultUnchin;
                    result.ChildUnchin = maxDiffTicket.Unchin.ChildUnchin;
                }
            }
        }
        else
        {
            if (ticketInfoArray != null)
            {
                // Without a QR ticket, the Unchin of every ticket ending at rosenNo is added
                // together, following the same rule as GetSummaryRyokinByDtaRSRslt.
                foreach (var ticketDto in ticketInfoArray.Where(x => x.RosenNoE == rosenNo))
                {
                    result.AdultUnchin += ticketDto.Unchin.AdultUnchin;
                    result.ChildUnchin += ticketDto.Unchin.ChildUnchin;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// 座席情報のリスト作成
    /// </summary>
    /// <param aName="hcTrain">dtaRSRslt.RouteInfos.HcTrain情報</param>
    /// <returns>座席情報のリスト</returns>
    private ObservableCollection<SeatNumberEntity> CreateDtaRSRsltToSeatList(RSRsltHcTrain? hcTrain, Functions.ResultFacilityIconFileNameAndTextName facilityInfo)
    {
        // Creates one seat entry per seat for each RSRSLTSEAT_NAME_TABLE key whose RSRsltSeat
        // property, read by name through reflection, is a non-empty string. Retsu takes the
        // table's value for that key. Every entry after the first shows a border.
        ObservableCollection<SeatNumberEntity> entityList = new ObservableCollection<SeatNumberEntity>();
        Type type = typeof(RSRsltSeat);
        if (hcTrain != null)
        {
            foreach (var seat in hcTrain.Seats)
            {
                foreach (var item in QRConfirmSubscriptionPageViewModel.RSRSLTSEAT_NAME_TABLE)
                {
                    // GetProperty is followed by !, so every key in the table must name a public
                    // property of RSRsltSeat, or GetValue throws.
                    if (!string.IsNullOrEmpty(type.GetProperty(item.Key)!.GetValue(seat) as string))
                    {
                        SeatNumberEntity entity = new SeatNumberEntity
                        {
                            IsVisibleBorder = 0 < entityList.Count,
                            FacilityIcon = facilityInfo.IconFileName,
                            FacilityTitle = facilityInfo.TextName,
                            FacilityComment = facilityInfo.SubText,
                            IsVisibleSeatNo = true,
                            IncreasedIsVisiable = hcTrain.ZoHyoji == "1",
                            GoshaNo = hcTrain.GsNo,
                            BlockNo = seat.BlockNo,
                            Retsu = item.Value,
                        };

                        entityList.Add(entity);
                    }
                }
            }
        }

        return entityList;
    }

    /// <summary>
    /// 座席情報のリスト作成
    /// </summary>
    /// <param aName="hcTrain">dtaRCSeat.RouteInfos.HcTrain情報</param>
    /// <returns>座席情報のリスト</returns>
    private ObservableCollection<SeatNumberEntity> CreateDtaRCSeatToSeatList(RCSeatHcTrain? hcTrain, Functions.ResultFacilityIconFileNameAndTextName facilityInfo)
    {
        // Same pattern as CreateDtaRSRsltToSeatList, but an entry is created where the
        // RCSeatSeatSelection property is a boolean true. The car number comes from each seat, and
        // a null BlockNo becomes 0.
        ObservableCollection<SeatNumberEntity> entityList = new ObservableCollection<SeatNumberEntity>();
        Type type = typeof(RCSeatSeatSelection);
        if (hcTrain != null)
        {
            foreach (var seat in hcTrain.SeatSelections)
            {
                foreach (var item in QRConfirmSubscriptionPageViewModel.RCSEATSEATSELECTION_NAME_TABLE)
                {
                    if (type.GetProperty(item.Key)!.GetValue(seat) is bool isExist && isExist)
                    {
                        SeatNumberEntity entity = new SeatNumberEntity
                        {
                            IsVisibleBorder = 0 < entityList.Count,
                            FacilityIcon = facilityInfo.IconFileName,
                            FacilityTitle = facilityInfo.TextName,
                            FacilityComment = facilityInfo.SubText,
                            IsVisibleSeatNo = true,

                            IncreasedIsVisiable = hcTrain.Zohyoji == "1",
                            GoshaNo = seat.GoshaNo,
                            BlockNo = seat.BlockNo ?? 0,
                            Retsu = item.Value,
                        };

                        entityList.Add(entity);
                    }
                }
            }
        }
        return entityList;
    }
    private string ConvertDtaRCSeatOfukuKbn(string ofukuKbn)
    {
        // A null or empty OfukuKbn from DtaRCSeat is treated as "1" so that it can match a route's
        // OfukuKbn.
        if (!string.IsNullOrEmpty(ofukuKbn))
        {
            return ofukuKbn;
        }

        return "1";
    }
    #endregion

    #region Properity
    public NormalApplyEntity NormalApplyEntity
    {
        get => _normalApplyEntity;
        // The setter always raises the change notification, so replacing the whole entity
        // refreshes every binding.
        set
        {
            _normalApplyEntity = value;
            OnPropertyChanged(nameof(NormalApplyEntity));
        }
    }

    /// <summary>
    /// 詳細ポイントを表示にタップコマンド
    /// </summary>
    public ICommand ExpandDetailPointAreaCommand { get; private set; }

    /// <summary>
    /// 座席変更ボタンタップコマンド
    /// </summary>
    public ICommand ChangeSeatClickCommand { get; private set; }

    /// <summary>
    /// セキュリティコードフォーカス外れたイベントコマンド
    /// </summary>
    public ICommand SecurityCodeUnfocusedCommand { get; private set; }
    #endregion

    #region Private Value

    private NormalApplyEntity _normalApplyEntity;

    /// <summary>
    /// These fields carry the tapped entity from a *Clicked method to its *Process method. Each
    /// Process method sets its field back to null after use.
    /// </summary>
    private SectionEntity? _btnChangeSeetParamSectionEntity;
    private SectionEntity? _btnExpandDetailPointParamSectionEntity;
    private PaymentWayEntity? _txtSecurityCodeParamPaymentWayEntity;

    #endregion

    public NormalApplyViewModel(INavigationService navigationService) : base(navigationService, false)
    {
        // The names registered below must match the strings passed to ViewModelSelfEvent in the
        // *Clicked methods and in SelfCallBackPurchase.
        this.ViewModelScreenId = "DSAJS172-001";

        this.ExpandDetailPointAreaCommand = new Command<SectionEntity>(this.ExpandDetailPointClicked);
        this.AddCommandFunctionTableBtn("ExpandDetailPointClicked", this.ExpandDetailPointProcess);        // 詳細ポイントを表示

        // The seat-change and security-code commands take the tapped entity as their parameter.
        // The seat-change command and the confirm and cancel entries are wrapped in
        // ExecButtonFunction, while the others are registered directly.
        this.ChangeSeatClickCommand = new Command<SectionEntity>(ExecButtonFunction<SectionEntity>(async val => await ChangeSeetClicked(val)));       // 座席変更ボタン
        this.AddCommandFunctionTableBtn("ChangeSeatClicked", this.ChangeSeatProcess);
        this.SecurityCodeUnfocusedCommand = new Command<PaymentWayEntity>(async val => await SecurityCodeUnfocused(val));       // セキュリティコードフォーカス外れたイベント
        this.AddCommandFunctionTableBtn("SecurityCodeUnfocused", this.SecurityCodeUnfocusedProcess);

        this.AddCommandFunctionTableBtn("CancelApplicationClicked", ExecButtonFunction(CancelApplicationClicked));     // 申込をやめる
        this.AddCommandFunctionTableBtn("ConfirmApplicationClicked", ExecButtonFunction(ConfirmApplicationClicked));   // 確定する

        this.AddCommandFunctionTableBtn("HelpSecurityCodeClicked", this.HelpSecurityCodeClicked);        // セキュリティコードのヘルプボタン

        // The purchase callback is registered with AddCommandFunctionTable rather than the Btn
        // variant used for the button handlers.
        this.AddCommandFunctionTable("CallBackPurchaseProcess", this.CallBackPurchaseProcess);        // 購入成功　座席変更
    }

    public override Task InitializeAsync(object? navigationData)
    {
        // The entity is filled completely before it is assigned, so the single property change
        // notification publishes finished data.
        var entity = new NormalApplyEntity();
        ItemTransferToView(entity);
        this.NormalApplyEntity = entity;
        // The parent is told that initialization is complete once the view data has been built.
        this.parenVm.InitializeCommunicationCompleted(false, false);

        return base.InitializeAsync(navigationData);
    }

    #region Action Command
    /// <summary>
    /// The section is stored before the event is raised because ExpandDetailPointProcess reads it
    /// from the field.
    /// </summary>
    private void ExpandDetailPointClicked(SectionEntity sec)
    {
        this._btnExpandDetailPointParamSectionEntity = sec;
        this.ViewModelSelfEvent("ExpandDetailPointClicked");
    }

    private async Task ChangeSeetClicked(SectionEntity sec)
    {
        this._btnChangeSeetParamSectionEntity = sec;
        this.ViewModelSelfEvent("ChangeSeatClicked");
        await Task.CompletedTask;
    }
    private async Task SecurityCodeUnfocused(PaymentWayEntity val)
    {
        this._txtSecurityCodeParamPaymentWayEntity = val;
        this.ViewModelSelfEvent("SecurityCodeUnfocused");
        await Task.CompletedTask;
    }

    /// <summary>
    /// These three wrappers give the constructor Task-returning handlers for the help, cancel and
    /// confirm buttons.
    /// </summary>
    private async Task HelpSecurityCodeClicked()
    {
        await HelpSecurityCodeProcess();
    }

    private async Task CancelApplicationClicked()
    {
        await CancelApplicationProcess();
    }

    private async Task ConfirmApplicationClicked()
    {
        await ConfirmApplicationProcess();
    }
    #endregion

    #region NavigateTo

    private async Task NavigateTo102()
    {
        // Switches to tab 2 and then closes every modal page back to the root; NavigateTo201 does
        // the same with tab 3.
        this.navigationService.TabPageMove(2);
        await this.navigationService.PopToRootModalAsync();
    }

    /// <summary>
    /// 遷移：[座席/グリーン券/カー特選指定]
    /// </summary>
    /// <returns></returns>
    private async Task NavigateTo108()
    {
        await this.navigationService.NavigateChangeModalViewAsync<SeatMapPageViewModel>();
    }

    /// <summary>
    /// 遷移：予約完了画面
    /// </summary>
    /// <returns></returns>
    private async Task NavigateTo113()
    {
        await this.navigationService.NavigateChangeModalViewAsync<ReservationCompletePageViewModel>();
    }

    /// <summary>
    /// QR予約完了画面
    /// </summary>
    /// <returns></returns>
    private async Task NavigateTo173()
    {
        await this.navigationService.NavigateChangeModalViewAsync<QRReservationCompletePageViewModel>();
    }

    /// <summary>
    /// 遷移：[（回数券or入場券）券面イメージ]
    /// </summary>
    /// <returns></returns>
    private async Task NavigateTo201()
    {
        this.navigationService.TabPageMove(3);
        await this.navigationService.PopToRootModalAsync();
    }
    #endregion

    private async Task ShowDisplayAlert(string aTitle, string aMessage, string aLeftButtonStr,
        string aRightButtonStr, Action aLeftCallBack = null, Action aRightCallBack = null)
    {
        // Uses the PopUpAlertDlog constructor that takes the title first; the left-aligned variant
        // below uses the overload that takes the left callback first. Both pass
        // ShowSystemAlertDialog and push the popup with animation.
        var popUpRootPage = new PopUpAlertDlog(aTitle, aMessage, aLeftButtonStr, aRightButtonStr,
            aLeftCallBack, aRightCallBack, this.ShowSystemAlertDialog);

        await MopupService.Instance.PushAsync(popUpRootPage, true);
    }

    private async Task ShowDisplayAlertLeftAlignment(string aTitle, string aMessage, string aLeftButtonStr,
        string aRightButtonStr, Action aLeftCallBack = null, Action aRightCallBack = null)
    {
        var popUpRootPage = new PopUpAlertDlog(aLeftCallBack, aTitle, aMessage, aLeftButtonStr, aRightButtonStr,
            aRightCallBack, this.ShowSystemAlertDialog);

        await MopupService.Instance.PushAsync(popUpRootPage, true);
    }

    public override void Dispose()
    {

        // ClearProperty runs on the entity before the field is set to null, and the base class is
        // disposed last.
        ClearProperty(_normalApplyEntity);

        _normalApplyEntity = null!;

        base.Dispose();
    }
}
