/*
 * Button, radio-button and error-event handlers for a screen that picks a QR equipment product.
 * Most handlers back up the local data store, update screen-state objects held in it, and write an
 * operation log before navigating to another modal view. The error handlers set a screen error
 * code and then show either a return-destination dialog or the common error page. Two helpers fill
 * DtaEncrypt with ordered key/value pairs for an external URL request: one from the outbound
 * search conditions and the stored last search, the other from reservation details. The
 * IsSelected… flags guard against a handler running twice.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167;

public partial class QREquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
{
    private async Task BtnBack_OnClicked()
    {
        //画面表示直前のDataStoreのデータをバックアップ
        localDataStore.BackupDataStore();

        SetDtcIfdataOpeLog(BTN_EVENT_RETURN);

        CancelButtonProccess();

        // GetValueOrDefault treats a null KaishiFlg as false, so a missing flag leads back to the
        // route search result view rather than the train change view.
        if (localDataStore.GetDataStore<DtaPHCond>().KaishiFlg.GetValueOrDefault())
        {
            // 「列車変更画面に戻る」ボタン
            await navigationService
                .NavigateChangeModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS264.QrTrainChangePageViewModel>();
        }
        else
        {
            // 「検索結果画面に戻る」ボタン
            await navigationService
                .NavigateChangeModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS105.RouteSearchResultPageViewModel>();
        }
    }

    private async Task BtnChangeConditions_OnClicked()
    {
        SetDtcIfdataOpeLog(BTN_EVENT_CONDITIONS_CHANGE);

        ChangeConditionButtonClicked();
        // If OperationMode is "5" or "8", or AdditionalTicketsFlg is "1", only this modal is
        // popped. For any other combination the tab moves to index 2 and the whole modal stack is
        // popped to its root.
        if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "5" ||
            localDataStore.GetDataStore<DtaScrStt>().OperationMode == "8" ||
            localDataStore.GetDataStore<DtaScrStt>().AdditionalTicketsFlg == "1")
        {
            //変更したら当画面は不要なので破棄
            await navigationService.PopModalAsync(true);
        }
        else
        {
            //タブ表示を検索条件入力画面へ切り替え
            navigationService.TabPageMove(2);
            //変更したら当画面は不要なので破棄
            await navigationService.PopToRootModalAsync();
        }
    }

    private async Task BtnSeatSelection_OnClicked()
    {
        //画面表示直前のDataStoreのデータをバックアップ
        localDataStore.BackupDataStore();

        // Re-entry guard: a second tap arriving while the flag is still set returns at once
        // without backing up state again or navigating.
        if (IsSelectedSeatFlg)
        {
            return;
        }

        // The flag is set before the dialog check, so both the dialog path and the direct path
        // count as a run in progress.
        IsSelectedSeatFlg = true;

        //QRチケットお席指定中ダイアログ判定
        if (IsShowQRTicketMessage())
        {
            //QRチケットお席指定中ダイアログ表示
            ShowOneDisplayAlertLeftAlignment(
                localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018178"),
                "OK", POPUP_MESSAGE_FONTSIZE_12,
                CallBackGetOnClickedbtnSeatSelection);

            // This path returns with IsSelectedSeatFlg still true. Further taps on this button
            // return early until something resets the flag; the dialog continues through
            // CallBackGetOnClickedbtnSeatSelection.
            return;
        }

        await OnClickedbtnSeatSelection();

        // The flag is cleared only after the awaited seat selection call has completed.
        IsSelectedSeatFlg = false;
    }

    private async Task BtnReturnTrainSelection_OnClicked()
    {
        //画面表示直前のDataStoreのデータをバックアップ
        localDataStore.BackupDataStore();

        if (IsSelectedReturnTrainFlg)
        {
            return;
        }

        // The flag is set before the update steps and is not reset in this handler, which ends by
        // navigating away. The data-store updates that follow all finish before the navigation
        // call.
        IsSelectedReturnTrainFlg = true;

        //表示中の施設IDに条件を変更した施設がなければチェックをマイナス
        CheckSelectedFacility();
        //復路列車選択時使用履歴更新
        ReturnTrainSelectionUpdateHistory();
        //DtaPHCond更新
        SetDtaPHCond();
        //運用ログ
        SetDtcIfdataOpeLog(BTN_EVENT_RETURN_TRAIN_SELECTION);
        //DtaScrSttに設定
        SetDtaScrSttReturnTrainSelection();

        // 検索結果画面に遷移する
        await navigationService
            .NavigateChangeModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS105.RouteSearchResultPageViewModel>();
    }

    private async Task BtnStopSpecifying_OnClicked()
    {
        //画面表示直前のDataStoreのデータをバックアップ
        localDataStore.BackupDataStore();

        StopSpecifyingClicked();

        //購入確認画面 QR用 DSAJS172か、DSAJS112に遷移するかの判定
        if (JudgeConfirmSubscription() == "DSAJS172")
        {
            // 購入確認画面 QRチケットに遷移する
            await navigationService
                .NavigateChangeModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS172.QRConfirmSubscriptionPageViewModel>();
        }
        else
        {
            // 購入確認画面に遷移する
            await navigationService
                .NavigateChangeModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS112.ConfirmSubscriptionPageViewModel>();
        }
    }

    private async Task btnYusoshogaiHelp_OnClicked()
    {
        DoShowHelpPopUp("help_unkyuu_chien_description.png");
        // The one-millisecond delay gives this async method an await. Most handlers in this file
        // end the same way.
        await Task.Delay(1);
    }

    private async Task RadioButtonDiscountRateArea_OnChecked(DiscountRateInformationAreaEntity arg)
    {
        try
        {
            // 押下状態からの更新でない場合は処理をしない
            if (arg.CheckFlag)
            {
                return;
            }

            // コレクションを同期
            var discountRateList = SyncRadioButtonDiscountRate(arg);

            // コレクションに選択状態を反映する
            SelectRadioButtonDiscountRate(arg, discountRateList);

            await Task.Delay(1);
        }
        catch (Exception ex)
        {
            // Any exception from the sync or select steps is logged with its full text and turned
            // into the system alert dialog; it is not rethrown.
            ConsoleLog.WriteLine($@"RadioButtonDiscountRateArea_OnChecked : {ex}");
            ShowSystemAlertDialog();
        }
    }

    private async Task Error_AllProductsDisable()
    {
        //エラー表示
        SetDtaScrSttErrorCode("8030");

        //戻り先指定ポップアップ表示
        await SpecifyTheReturnDestinationDialogDisplay(
            localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018096"), MessageIdGeneratorCode(),
            BACK_TO_DSAJS102, "ホーム画面に戻る",
            PosID_DSAJS167_TO_DSAJS102, 1, "", 0);

        await Task.Delay(1);
    }

    /// <summary>
    /// Shows the same dialog as Error_AllProductsDisable but sets no error code.
    /// SetSelectSeatInitialSetting runs first instead, clearing the seat-selection settings before
    /// the popup.
    /// </summary>
    private async Task Error_AllProductsDisableInit()
    {
        //クリア処理
        SetSelectSeatInitialSetting();

        //戻り先指定ポップアップ表示
        await SpecifyTheReturnDestinationDialogDisplay(
            localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018096"), MessageIdGeneratorCode(),
            BACK_TO_DSAJS102, "ホーム画面に戻る",
            PosID_DSAJS167_TO_DSAJS102, 1, "", 0);

        await Task.Delay(1);
    }

    private async Task Error_MobileAppNoAvailable()
    {
        //エラー表示
        SetDtaScrSttErrorCode("8027");

        //戻り先指定ポップアップ表示 メッセージID018904
        //改札変更有の場合、戻るボタンの文言と遷移先を変更
        var backButtonText = BACK_TO_DSAJS105;
        // The button text and its PosID start as the DSAJS105 pair and are replaced together.
        // Example: ChangeAfterStartUseFlg "1" gives BACK_TO_DSAJS264 with
        // PosID_DSAJS167_TO_DSAJS264; any other value keeps the 105 pair.
        var backButtonPosId = PosID_DSAJS167_TO_DSAJS105;
        //改札変更有の場合
        if (localDataStore.GetDataStore<DtaScrStt>().ChangeAfterStartUseFlg == "1")
        {
            backButtonText = BACK_TO_DSAJS264;
            backButtonPosId = PosID_DSAJS167_TO_DSAJS264;
        }

        await SpecifyTheReturnDestinationDialogDisplay(
            localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018904"), MessageIdGeneratorCode(),
            backButtonText, "ホーム画面に戻る",
            backButtonPosId, 1, "", 0);

        await Task.Delay(1);
    }

    private async Task Error_MobileAppNoAvailableBrowser()
    {
        // エラー表示
        SetDtaScrSttErrorCode("8027");

        // The ResponseUrl already held in DtaEncrypt is passed as the last argument of the error
        // page, next to the START_BROWSER button.
        var browserParam = localDataStore.GetDataStore<DtaEncrypt>().ResponseUrl;

        await navigationService.CommonErrorConfirmationPage(ShowSystemAlertDialog,
            "COMERRB00", this,
            localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018099"), null,
            START_BROWSER,
            BACK_TO_DSAJS105, 3, PosID_DSAJS167_TO_DSAJS105, "", 1, browserParam);

        await Task.Delay(1);
    }

    private async Task Error_QrNotHandled()
    {
        // 共通エラー表示画面
        await navigationService.CommonErrorConfirmationPage(
            ShowSystemAlertDialog,
            "COMERRB02", this, localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018099"),
            MessageIdGeneratorCode(),
            "ホーム画面に戻る",
            string.Empty, 1, 1, "", 1, "");

        await Task.Delay(1);
    }

    private async Task Error_EquipmentProductMismatch()
    {
        //エラー表示
        SetDtaScrSttErrorCode("8036");

        //戻り先指定ポップアップ表示 メッセージID020128-共通85
        await SpecifyTheReturnDestinationDialogDisplay(
            localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020128"), MessageIdGeneratorCode(),
            "ホーム画面に戻る", BACK_TO_DSAJS105,
            1, PosID_DSAJS167_TO_DSAJS105, "", 0);

        await Task.Delay(1);
    }

    private async Task Event_SuspendOrDelayCautionInfoPage_20127()
    {
        // 運転見合わせ・遅延への対応
        await ShowSuspendOrDelayCautionDialog_20127();
        await Task.Delay(1);
    }

    private async Task Event_SuspendOrDelayCautionInfoPage_20129()
    {
        // 	運行情報
        await ShowSuspendOrDelayCautionDialog_20129();
        await Task.Delay(1);
    }

    public async Task SuspendOrDelayCautionDialogResult(int pos)
    {
        // The dialog result is only logged. Whatever the pos value, the next step is always
        // GetNextScreenIDSeatSelection.
        ConsoleLog.WriteLine($@"DialogResult PosID[{pos.ToString()}]");

        GetNextScreenIDSeatSelection();

        await Task.Delay(1);
    }

    /// <summary>
    ///  [設備商品選択] Disposeメソッドのオーバーライド
    /// </summary>
    public override void Dispose()
    {
        // The null-conditional call and the null assignment let Dispose run again without touching
        // the released model. Base disposal runs last, after this class's own fields are cleared.
        _modelInstance?.Dispose();
        _modelInstance = null;

        ClearProperty(_entScreenData);
        _entScreenData = null;

        base.Dispose();
    }

    /// <summary>
    /// DtaEncrypt 外部設定データを設定
    /// </summary>
    private void SetDtaEncrypt()
    {
        // encryptData is the ordered key list consumed by the i++ index below. Each Add takes the
        // next key, so the order of the Add calls fixes which key is paired with which value.
        var encryptData = SplitString();

        DtaEncrypt dtaEncrypt = localDataStore.GetDataStore<DtaEncrypt>();
        DtaPHCond dtaPHCond = localDataStore.GetDataStore<DtaPHCond>();
        DtaPHCond dtaObCond = localDataStore.GetDataStore<DtaOBCond>()?.Obcond;
        // Picks the first stored last-search row whose Opmode matches the current OperationMode.
        // Its fields are read only in the round-trip branch.
        Lastsearchcond lastsearchcond = localDataBase
            .GetDataTable<Lastsearchcond>().Where(item => item.Opmode == localDataStore.GetDataStore<DtaScrStt>().OperationMode)
            .FirstOrDefault();

        dtaEncrypt.RequestUrlId = "DSAJS107-IF-BrowserStartup";

        int i = 0;

        // The first six pairs hold departure, up to three via stations, arrival and trip type. A
        // via slot is empty when the list is too short or that entry is null; with two via
        // stations, the third slot is "". Trip type is "1" when RoundTripType is null, otherwise
        // "2".
        var targetData = new List<EncryptTarget>
        {
            new() { Key = encryptData[i++], Value = dtaObCond.JEkiMei },
            new() { Key = encryptData[i++], Value = dtaObCond.ViaStations != null && dtaObCond.ViaStations.Count() != 0 && dtaObCond.ViaStations[0] != null ? dtaObCond.ViaStations[0].Station : "" },
            new() { Key = encryptData[i++], Value = dtaObCond.ViaStations != null && dtaObCond.ViaStations.Count() >= 2 && dtaObCond.ViaStations[1] != null ? dtaObCond.ViaStations[1].Station : "" },
            new() { Key = encryptData[i++], Value = dtaObCond.ViaStations != null && dtaObCond.ViaStations.Count() >= 3 && dtaObCond.ViaStations[2] != null ? dtaObCond.ViaStations[2].Station : "" },
            new() { Key = encryptData[i++], Value = dtaObCond.KEkiMei },
            new() { Key = encryptData[i++], Value = dtaObCond.RoundTripType == null ? "1" : "2" }
        };

        // 行き検索条件
        if (dtaObCond.RoundTripType == null)
        {
        // The one-way branch splits JousyaTimeOfUse by position: [..8] takes the first eight
        // characters, then characters 8–9 and 10–11, so the value needs at least twelve
        // characters. Eight empty values follow, filling the return-trip slots so this branch uses
        // twelve keys like the round-trip branch.
        targetData.Add(new() { Key = encryptData[i++], Value = dtaObCond.JousyaTimeOfUse[..8] });
        targetData.Add(new() { Key = encryptData[i++], Value = dtaObCond.JousyaTimeOfUse.Substring(8, 2) });
            targetData.Add(new() { Key = encryptData[i++], Value = dtaObCond.JousyaTimeOfUse.Substring(10, 2) });
            targetData.Add(new() { Key = encryptData[i++], Value = dtaObCond.HcKbn });
            targetData.Add(new() { Key = encryptData[i++], Value = "" });
            targetData.Add(new() { Key = encryptData[i++], Value = "" });
            targetData.Add(new() { Key = encryptData[i++], Value = "" });
            targetData.Add(new() { Key = encryptData[i++], Value = "" });
            targetData.Add(new() { Key = encryptData[i++], Value = "" });
            targetData.Add(new() { Key = encryptData[i++], Value = "" });
            targetData.Add(new() { Key = encryptData[i++], Value = "" });
            targetData.Add(new() { Key = encryptData[i++], Value = "" });
        }
        // 往復券指定 or 往復検索 ※往復でも行きは上記設定
        else if (lastsearchcond.Ofukukbn == SingleReturn.往復.EnumToString())
        {
            // In the round-trip branch, four empty values fill the outbound slots. Joshatime and
            // Joshatimeh are each cut into two two-character parts; "0930" gives "09" and "30", so
            // both need at least four characters.
            targetData.Add(new() { Key = encryptData[i++], Value = "" });
            targetData.Add(new() { Key = encryptData[i++], Value = "" });
            targetData.Add(new() { Key = encryptData[i++], Value = "" });
            targetData.Add(new() { Key = encryptData[i++], Value = "" });
            targetData.Add(new() { Key = encryptData[i++], Value = lastsearchcond.Joshaday });
            targetData.Add(new() { Key = encryptData[i++], Value = lastsearchcond.Joshatime.Substring(0, 2) });
            targetData.Add(new() { Key = encryptData[i++], Value = lastsearchcond.Joshatime.Substring(2, 2) });
            targetData.Add(new() { Key = encryptData[i++], Value = lastsearchcond.Dakbn });
            targetData.Add(new() { Key = encryptData[i++], Value = lastsearchcond.Joshadayh });
            targetData.Add(new() { Key = encryptData[i++], Value = lastsearchcond.Joshatimeh.Substring(0, 2) });
            targetData.Add(new() { Key = encryptData[i++], Value = lastsearchcond.Joshatimeh.Substring(2, 2) });
            targetData.Add(new() { Key = encryptData[i++], Value = lastsearchcond.Dakbnh });
        }

        // Shared trailing pairs: adult and child counts, then 1/0 flags. KosokuJogaiFlg is
        // inverted, so true sends "0". WbSbt "1" gives "0" in one slot and "1" in another; any
        // other value gives the reverse. A null DirectSections sends "0".
        targetData.AddRange(new List<EncryptTarget>
        {
            new ()
                { Key = encryptData[i++], Value = dtaObCond.Adult.ToString() },
            new ()
                { Key = encryptData[i++], Value = dtaObCond.Child.ToString() },
            new ()
                { Key = encryptData[i++], Value = dtaObCond.KansenFlg.GetValueOrDefault() ? "1" : "0" },
            new ()
                { Key = encryptData[i++], Value = dtaObCond.KosokuJogaiFlg.GetValueOrDefault() ? "0" : "1" },
            new ()
                { Key = encryptData[i++], Value = dtaObCond.ZairaiFlg.GetValueOrDefault() ? "1" : "0" },
            new ()
                { Key = encryptData[i++], Value = dtaObCond.LocalJogaiFlg.GetValueOrDefault() ? "1" : "0" },
            new ()
                { Key = encryptData[i++], Value = dtaObCond.DirectSections == null ? "0" : "1" },
            new ()
                { Key = encryptData[i++], Value = dtaObCond.WbSbt == "1" ? "0" : "1" },
            new ()
                { Key = encryptData[i++], Value = "0" },
            new ()
                { Key = encryptData[i++], Value = dtaObCond.WbSbt == "1" ? "1" : "0" },
            new ()
                { Key = encryptData[i++], Value = "0" }
        });

        // The built array replaces any earlier EncryptTargets, and the updated object is written
        // back to the store.
        dtaEncrypt.EncryptTargets = targetData.ToArray();
        localDataStore.SetDataStore(dtaEncrypt);
    }

    private void SetDtaEncryptForSectionChange()
    {
        DtaEncrypt dtaEncrypt = localDataStore.GetDataStore<DtaEncrypt>();
        DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

        dtaEncrypt.RequestUrlId = "DSAJS203-IF-GuideWeb";

        List<EncryptTarget> encryptTargets = new();
        // The parameter keys come from the URL setting named DSAJS203-IF-GuideWeb. "?" and "&" are
        // removed and the rest is split on "={}". Example: "?a={}&b={}" becomes "a={}b={}", then
        // ["a","b",""]. Indexes 0 to 5 are read below.
        var baseUrl = localDataStore.GetDataStore<DtcMdparam>().UrlSettings
            .Where(x => x.Name == "DSAJS203-IF-GuideWeb").FirstOrDefault();
        List<string> keys = new List<string>();
        string[] separators = new string[] { "={}" };
        var parameterKeys = baseUrl.Paramter.Replace("?", "").Replace("&", "").Split(separators, StringSplitOptions.None);
        keys.AddRange(parameterKeys);

        // 予約番号等
        if (!string.IsNullOrEmpty(dtaNadtil.PnrRef))
        {
            encryptTargets.Add(new() { Key = keys[0], Value = dtaNadtil.PnrRef });
        }
        else if (!string.IsNullOrEmpty(dtaNadtil.JiukeNo))
        {
            encryptTargets.Add(new() { Key = keys[1], Value = dtaNadtil.JiukeNo });
        }
        else if (!string.IsNullOrEmpty(dtaNadtil.YaukeNo))
        {
            encryptTargets.Add(new() { Key = keys[2], Value = dtaNadtil.YaukeNo });
        }

        // 予約では年月日時刻
        string dateTimeOfUse = string.Empty;
        if (dtaNadtil != null)
        {
            // Chooses the reservation by YoyakujtKbn, always with OfukuKbn "1". "1", or "5" with a
            // JiukeNo, uses KiboNo 1. "3" uses dtaNadtil.KiboNo. Any other value uses KiboNo 0.
            if (dtaNadtil.YoyakujtKbn == "1" || (dtaNadtil.YoyakujtKbn == "5" && !string.IsNullOrEmpty(dtaNadtil.JiukeNo)))
            {
                dateTimeOfUse = dtaNadtil.Reservations.Where(res => res.KiboNo == 1 && res.OfukuKbn == "1").FirstOrDefault().DateTimeOfUse;
            }
            else if (dtaNadtil.YoyakujtKbn == "3")
            {
                dateTimeOfUse = dtaNadtil.Reservations.Where(res => res.KiboNo == dtaNadtil.KiboNo && res.OfukuKbn == "1").FirstOrDefault().DateTimeOfUse;
            }
            else
            {
                dateTimeOfUse = dtaNadtil.Reservations.Where(res => res.KiboNo == 0 && res.OfukuKbn == "1").FirstOrDefault().DateTimeOfUse;
            }
        }


        // The date is cut into four, two and two characters, and each part is guarded by length.
        // An eight-character value fills all three; a five-character value fills only the first
        // four-character part and leaves the other two empty.
        encryptTargets.Add(new() { Key = keys[3], Value = !string.IsNullOrEmpty(dateTimeOfUse) && dateTimeOfUse.Length >= 4 ?  dateTimeOfUse.Substring(0, 4) : string.Empty });
        encryptTargets.Add(new() { Key = keys[4], Value = !string.IsNullOrEmpty(dateTimeOfUse) && dateTimeOfUse.Length >= 6 ?  dateTimeOfUse.Substring(4, 2) : string.Empty });
        encryptTargets.Add(new() { Key = keys[5], Value = !string.IsNullOrEmpty(dateTimeOfUse) && dateTimeOfUse.Length >= 8 ?  dateTimeOfUse.Substring(6, 2) : string.Empty });


        // Replaces the previous targets with only the pairs built here, then stores the object
        // again.
        dtaEncrypt.EncryptTargets = encryptTargets.ToArray();

        localDataStore.SetDataStore(dtaEncrypt);
    }
}
