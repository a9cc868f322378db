/*
 * Runs the initialization chain, the completion callbacks, the back and condition-change steps,
 * and the facility frame selection of the equipment and commodity selection screen view model.
 * Callbacks that receive a web API completion only raise a self event through ViewModelSelfEvent,
 * and the awaited methods (such as CallBackShowCalculate2 or CallBackGetBalance) rebuild the
 * screen or move on. The private flags record which operation is in progress;
 * CallBackShowCalculate2 clears the calculation flag once the result is shown. Frame selection
 * works over the up to seven Waku slots of a FacilityInfo.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107;

/// <summary>
/// 設備・商品選択画面の画面処理のうち、ほかの部分が呼び出す初期化・コールバック・設備選択の処理
/// （QR版の設備・商品選択画面 DSAJS167 と同じ流れ）
/// </summary>
public partial class EquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
{
    #region 定数・状態
    /// <summary>経路検索結果のコメント「21」（乗換駅の設定誤り）</summary>
    public const string ANSWER_COMMENT_21 = "21";

    /// <summary>ラッチ区間の表示形式（{乗車駅} － {降車駅}）</summary>
    private const string LATCH_SECTION_FORMAT = "{0} － {1}";

    /// <summary>設備を選択中</summary>
    private bool IsSelectedFacilityFlg;

    /// <summary>割引商品を選択中</summary>
    private bool IsSelectedDiscountFlg;

    /// <summary>料金計算中</summary>
    private bool IsSelectedCalculationFlg;

    /// <summary>座席指定へ遷移中</summary>
    private bool IsSelectedSeatFlg;

    /// <summary>帰りの列車選択へ遷移中</summary>
    private bool IsSelectedReturnTrainFlg;
    #endregion

    #region 初期化・コールバック
    /// <summary>
    /// 業務共通初期化（AI-006）完了
    /// </summary>
    private void CallBackBusinessInitializationProcessing()
    {
        // Does no work itself; it hands control back to the view model's event handling with the
        // initialization event.
        this.ViewModelSelfEvent(EVENT_PARAM_CALL_BUSINESS_INITIALIZATION);
    }

    /// <summary>
    /// 初期化：早期予約は早期予約用、それ以外は列車・商品情報（AI-301）を取得する
    /// </summary>
    private async Task CallBusinessInitializationProcessing()
    {
        // Early reservations skip the AI-301 call and build the screen through the
        // early-reservation path instead.
        if (localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == EnumProccessor.EnumToString(eReservationKbn.EarlyReservation))
        {
            await InitializationProcessingSoki();
            return;
        }
        _modelInstance.CallWebApi(CallBackTrainProductsInfoProcessing);
        // The call above only starts the request, and the one millisecond delay gives this async
        // method something to await.
        await Task.Delay(1);
    }

    /// <summary>
    /// 列車・商品情報（AI-301）取得完了
    /// </summary>
    private void CallBackTrainProductsInfoProcessing()
    {
        this.ViewModelSelfEvent(EVENT_PARAM_CALL_TRAIN_PRODUCTS_INFO);
    }

    /// <summary>
    /// 料金計算（AI-301）完了
    /// </summary>
    private void CallBackTrainProductsInfo2Processing()
    {
        this.ViewModelSelfEvent(EVENT_PARAM_CALL_TRAIN_PRODUCTS_INFO_2);
    }

    /// <summary>
    /// 列車・商品情報から画面を作成する
    /// </summary>
    private async Task CallBackShowCalculate()
    {
        await InitializeData();
    }

    /// <summary>
    /// 料金計算結果を割引商品エリアに表示する
    /// </summary>
    private async Task CallBackShowCalculate2()
    {
        // Shows the calculation result before rebuilding the route area, then clears the
        // in-progress flag and closes the indicator.
        ShowDiscountProductView(_entScreenData, FUNCTION_TYPE_CALCULATE);
        CreateRosenArea();
        IsSelectedCalculationFlg = false;
        _modelInstance.DoClosePopUpActivityIndicator();
        await Task.Delay(1);
    }

    /// <summary>
    /// 早期予約の見積結果（AI-311）から画面を作成する
    /// </summary>
    private async Task CallBackShowCalculateSoki()
    {
        await InitializeData();
    }

    /// <summary>
    /// モバイルアプリで申込めない場合：申込内容を暗号化（AI-007）してブラウザへ
    /// </summary>
    private async Task CallBackMobileppNoAvailableProcessing()
    {
        // Resets the interface data before AI-007, so the encryption request starts from an empty
        // DtcIfdata.
        localDataStore.SetDataStore(new DtcIfdata());
        base.ScreenUpDateStartCommunication(_modelInstance, new List<List<string>> { Constant.WebApiIdCollection["AI-007"] }, CallBackUrlEncryptionProcessing);
        await Task.Delay(1);
    }

    /// <summary>
    /// 申込内容の暗号化完了
    /// </summary>
    private void CallBackUrlEncryptionProcessing()
    {
        this.ViewModelSelfEvent(ERROR_MOBILE_APP_NO_AVAILABLE_BROWSER);
    }

    /// <summary>
    /// ポイント残高（AI-510）取得完了
    /// </summary>
    private void CallBackCheckPoint()
    {
        this.ViewModelSelfEvent(EVENT_PARAM_CALL_GET_BALANCE);
    }

    /// <summary>
    /// ポイント残高取得後：座席指定へ進む
    /// </summary>
    private async Task CallBackGetBalance()
    {
        base.ScreenUpDateCommunicationCompleted();
        // A non-empty message means the balance check failed; the alert is shown and the move to
        // seat selection stops before any screen state is written.
        string message = CheckPointBalance();
        if (!string.IsNullOrEmpty(message))
        {
            ShowDisplayAlert(message);
            return;
        }
        CheckSelectedFacility();
        SeatSelectionUpdateHistory();
        CheckDiscount();
        SetDtcIfdataOpeLog(BTN_EVENT_SEAT_SELECTION);
        SetDtaScrSttSeatSelection();
        // When DisplayAlertYusoShogai returns true, the next screen ID is not determined and the
        // flow stops here.
        if (await DisplayAlertYusoShogai())
        {
            return;
        }
        GetNextScreenIDSeatSelection();
    }
    #endregion

    #region ボタン処理
    /// <summary>
    /// 戻る：列車・商品情報を消し、戻り先を決める操作モードを返す
    /// </summary>
    private string CancelButtonProccess()
    {
        // 戻り先（DSAJS105）は遷移元が当画面のときに再表示する
        SetDtaScrSttTransitionParent();
        // Clears the route list and item data so the previous screen is shown without this
        // screen's train and product data.
        localDataStore.SetDataStore(new DtaTRList());
        localDataStore.SetDataStore(new DtaItems());
        SeatSelectionCleanHistory();
        return localDataStore.GetDataStore<DtaScrStt>().OperationMode;
    }

    /// <summary>
    /// 条件を変更する
    /// </summary>
    private void ChangeConditionButtonClicked()
    {
        SetDtaScrSttChangeConditionButtonClicked();
        DataStoreClear();
    }

    /// <summary>
    /// 戻るボタンが押せるか
    /// </summary>
    private bool JudgeBack()
    {
        DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        // Back is allowed when the previous screen is neither DSAJS105 nor DSAJS106. It is also
        // allowed when the previous screen is DSAJS105, ReservationKbn is not "1", the leg is
        // outbound and FOB item data exists. Example: a parent of DSAJS106 always gives false.
        return (dtaScrStt.TransitionParent != "DSAJS105" && dtaScrStt.TransitionParent != "DSAJS106")
            || (dtaScrStt.ReservationKbn != "1"
                && dtaScrStt.TransitionParent == "DSAJS105"
                && dtaScrStt.RoundTripKbn == RoundTripOutbound
                && localDataStore.GetDataStore<DtaFOBItm>()?.Fobitm != null);
    }
    #endregion

    #region 設備枠の選択
    /// <summary>
    /// 選択された設備の枠を選択状態にし、それ以外の枠の選択を外す
    /// </summary>
    private void OperationSelectedFacility(RouteInformationAreaEntity.FacilityInfo facilityInfo, string kikakuCode, EquipmentCommodityPageEntity aEntity)
    {
        if (facilityInfo == null)
        {
            return;
        }
        // Every frame whose KikakuCode matches is selected; if several match, ChoiceOtoKyuKbn ends
        // with the last one's value.
        foreach (var waku in WakuListOf(facilityInfo))
        {
            if (waku.KikakuCode == kikakuCode)
            {
                waku.IsSelected = true;
                GetSelectedIcon(waku);
                aEntity.ChoiceOtoKyuKbn = EnumProccessor.EnumToString(waku.OtoKyuKbn);
            }
            else
            {
                waku.IsSelected = false;
            }
        }
    }

    /// <summary>
    /// 選択解除された設備の枠をすべて未選択にする
    /// </summary>
    private void OperationUnselectedFacility(RouteInformationAreaEntity.FacilityInfo facilityInfo)
    {
        if (facilityInfo == null)
        {
            return;
        }
        foreach (var waku in WakuListOf(facilityInfo))
        {
            waku.IsSelected = false;
        }
    }

    /// <summary>
    /// 予約済みの設備（予約詳細の料金企画）と同じ枠を選択する。枠が無ければ割引表から作る
    /// </summary>
    private void SelectReservedFacilityWaku(PHRsltSection aPHRsltSection, RouteInformationAreaEntity.FacilityInfo aFacilityInfo, NADtilSection aNADtilSection, eFacilityType facilityType, bool isOfficeSeat, EquipmentCommodityPageEntity aEntity)
    {
        foreach (var waku in WakuListOf(aFacilityInfo))
        {
            // A matching existing frame is selected and the method returns without building a new
            // one.
            if (waku.KikakuCode != aNADtilSection.RyoukinKikakucd) continue;
            waku.IsSelected = true;
            aEntity.ChoiceOtoKyuKbn = EnumProccessor.EnumToString(waku.OtoKyuKbn);
            return;
        }

        string seShubetu = aNADtilSection.Facility.SetsubiSbt;
        ItemsSection itemsSection = InnerData.sections.FirstOrDefault(x => x.RosenNo == aPHRsltSection.SectionNumber);
        // itemsSection can be null, and then the ticket lookup compares the route numbers against
        // null.
        ItemsExTicket exTicket = InnerData.tickets.FirstOrDefault(x => x.RosenB == itemsSection?.RosenNo && x.RosennE == itemsSection?.RosenNo);
        List<RyokinWaribikiDataType> kiwariDatas = GetKiwariDataTableNotLatch(exTicket, isOfficeSeat)
            .Where(item => item.SeSyubetu1 == seShubetu && item.Kikakucd == aNADtilSection.RyoukinKikakucd && aNADtilSection.Facility.KosituFutai == item.Incidental).ToList();
        // The discount table must give exactly one matching row; two or more rows, or none, throw
        // a FacilityException instead of building a frame.
        if (kiwariDatas.Count > 1) throw new FacilityException(FacilityException.WAKU_MULTIPLE_RECORDS_DETECTED);
        if (kiwariDatas.Count == 0) throw new FacilityException(FacilityException.WAKU_COULD_NOT_CREATED);

        string reservationKbn = localDataStore.GetDataStore<DtaScrStt>().ReservationKbn;
        // Office seats use their own frame builder; both builders get the first matching row and
        // the whole list.
        var wakuInfo = isOfficeSeat
            ? CreateFacilityWakuAreaOfficeSeat(kiwariDatas[0], kiwariDatas, facilityType, reservationKbn, aFacilityInfo)
            : CreateFacilityWakuArea(kiwariDatas[0], kiwariDatas, facilityType, reservationKbn, aFacilityInfo);
        wakuInfo.IsSelected = true;
        aEntity.ChoiceOtoKyuKbn = EnumProccessor.EnumToString(wakuInfo.OtoKyuKbn);
        // The new frame is already marked selected when it is added to the facility.
        AddWaku(aFacilityInfo, wakuInfo);
    }

    /// <summary>
    /// 設備の枠（Waku1～Waku7）のうち作成済みのもの
    /// </summary>
    private static IEnumerable<RouteInformationAreaEntity.FacilityInfo.WakuInfo> WakuListOf(RouteInformationAreaEntity.FacilityInfo facilityInfo)
    {
        // Null slots are skipped, so callers see only the frames that exist, in slot order from 1
        // to 7.
        return new[] { facilityInfo.Waku1, facilityInfo.Waku2, facilityInfo.Waku3, facilityInfo.Waku4, facilityInfo.Waku5, facilityInfo.Waku6, facilityInfo.Waku7 }
            .Where(waku => waku != null);
    }
    #endregion
}
