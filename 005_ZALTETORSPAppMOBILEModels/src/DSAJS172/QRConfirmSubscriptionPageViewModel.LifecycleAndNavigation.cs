/*
 * Partial view model for a QR ticket purchase confirmation screen, covering its lifecycle,
 * detail-row building, input checks, ticket classification and screen transitions. The constructor
 * maps event parameters and a button ID to handler methods. InitializeAsync then builds the screen
 * model, and InitialProcessingStartAsync raises the self-event that runs the initial-processing
 * handler. Dispose tears these down in reverse. Most helpers read domain objects from
 * localDataStore, and the receipt-number helpers write them back with SetDataStore.
 * ItemTransferToDtaPYDtil1 fills the Receipts array that ItemTransferToDtaCCInfo1 and
 * ItemTransferToDtaCCInfo2 later copy into the CC info domain.
 */
using System.Collections.ObjectModel;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS105;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS111;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS167;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS264;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Mopups.Services;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172 {
    /// <summary>
    /// QrCOMSeat
    /// QRで乗車券発行２（ＱＲ購入確認１２０度版）
    /// DSAJS172
    /// </summary>
    public partial class QRConfirmSubscriptionPageViewModel : BusinessViewModel {
        /// <summary>
        /// WebApi障害リトライID管理表
        /// </summary>
        /// <remarks>
        /// Key:WebApiエンドポイント文字列
        /// Value:リトライIDの数値
        /// </remarks>
        private readonly Dictionary<string, int> WebApiRetryIdTbl = new(){
            { "AI-306", POSID_DSAJS172_RETRY_SEND_AI_KEY_306 },
        };

        /// <inheritdoc cref="_childView"/>
        public View ChildView {
            // The getter returns the backing field set here or by Dispose, which nulls it after
            // clearing the child view property.
            get => _childView;
            set {
                // The change notification is raised on every assignment, even when the same view
                // is assigned again, so bound UI refreshes each time.
                _childView = value;
                OnPropertyChanged(nameof(ChildView));
            }
        }

        /// <inheritdoc cref="_entScreenData"/>
        public QRConfirmSubscriptionPageEntity EntScreenData {
            get => _entScreenData;
            set {
                // Like ChildView, this always raises the change notification, so re-assigning the
                // same entity still makes bindings re-read its members.
                _entScreenData = value;
                OnPropertyChanged(nameof(EntScreenData));
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="navigationService">ナビゲーションサービス</param>
        public QRConfirmSubscriptionPageViewModel(INavigationService navigationService) : base(navigationService, false) {
            // The screen ID is set before anything else because InitializeAsync passes it to the
            // screen model's constructor.
            ViewModelScreenId = "DSAJS172";

            // Each registration ties an event parameter to its handler.
            // InitialProcessingStartAsync raises this first one through ViewModelSelfEvent, so
            // this entry must exist before initial processing starts.
            AddCommandFunctionTable(EVENT_PARAM_CALL_INITIAL_START_PROCESSING, CallInitialStartProcess);
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_GET_SERVER_BUSINESS_DATE, CallBackGetServerBusinessDateProcess);
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_GET_MEMBERSHIP_MANAGEMENT_INFORMATION, CallBackGetMembershipManagementInformationProcess);
            // The four judgment callbacks are registered separately per API, one handler for each
            // of AI-401, AI-403, AI-422 and AI-423.
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_JUBGMENTAPI401, CallBackJudgmentApiProcessForAI401);
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_JUBGMENTAPI403, CallBackJudgmentApiProcessForAI403);
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_JUBGMENTAPI422, CallBackJudgmentApiProcessForAI422);
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_JUBGMENTAPI423, CallBackJudgmentApiProcessForAI423);
            AddCommandFunctionTable(EVENT_PARAM_CALL_CHECK_OTOKYU_MEMBER_NUMBER, CallBackCheckOtokyuMenberNumberProcess);

            // Buttons go into their own table via AddCommandFunctionTableBtn, separate from the
            // event-parameter table above.
            AddCommandFunctionTableBtn(BTN_YUSOSHOGAI_HELP, BtnYusoshogaiHelpOnClicked);
        }

        /// <summary>
        /// 画面初期化
        /// </summary>
        /// <param name="navigationData">遷移パラメータ</param>
        /// <returns>処理TASK</returns>
        public override Task InitializeAsync(object navigationData) {
            // The screen model is created before the base initialization runs, so anything the
            // base class triggers can already reach _modelInstance.
            _modelInstance = new QRConfirmSubscriptionPageModel(this, ViewModelScreenId);
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// 初期処理開始
        /// </summary>
        /// <returns>処理TASK</returns>
        public override Task InitialProcessingStartAsync() {
            // The self-event is raised before the base call, so the handler registered for it in
            // the constructor is dispatched first.
            ViewModelSelfEvent(EVENT_PARAM_CALL_INITIAL_START_PROCESSING);
            return base.InitialProcessingStartAsync();
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        public override void Dispose() {
            // The null-conditional lets Dispose run safely even if InitializeAsync never created
            // the model.
            _modelInstance?.Dispose();
            _modelInstance = null;
            // The child view property is cleared before the backing field is nulled, and
            // base.Dispose runs last, after this class's own resources are released.
            ClearPropertyChildView();
            _childView = null;
            base.Dispose();
        }

        /// <summary>
        /// 個別明細アイテムの作成
        /// </summary>
        /// <param name="detailType">明細種別</param>
        /// <param name="jininKbn">人員区分テキスト</param>
        /// <param name="cnt">人数</param>
        /// <param name="unitPrice">単価</param>
        /// <param name="pointErrorFlg">ポイントエラーフラグ</param>
        /// <param name="fuyoPoint">人員ごとの付与ポイント</param>
        /// <returns>個別明細アイテム</returns>
        private IndividualDetailEntity CreateIndividualDetailEntity(DetailType detailType, string jininKbn, int cnt, int unitPrice, bool pointErrorFlg = false, int? fuyoPoint = null) {
            // Count and Quarntity both get the same head count; the unit is yen for Amount rows
            // and points for every other detail type.
            IndividualDetailEntity indivDetailData = new IndividualDetailEntity {
                JininKbn = jininKbn,
                Count = cnt,
                UnitPrice = unitPrice,
                Unit = detailType == DetailType.Amount ? UNIT_YEN : UNIT_POINT,
                Quarntity = cnt
            };
            // The total is unit price times quantity, e.g. 2 adults at 1500 give 3000.
            indivDetailData.Total = indivDetailData.UnitPrice * indivDetailData.Quarntity;
            indivDetailData.PointErrorFlg = pointErrorFlg;
            // AcquisitionPoint keeps null when no per-person point is passed, as distinct from
            // zero.
            indivDetailData.AcquisitionPoint = fuyoPoint;
            return indivDetailData;
        }

        /// <summary>
        /// 計算
        /// </summary>
        /// <param name="numerator">割られる数</param>
        /// <param name="denominator">割る数</param>
        /// <returns>計算</returns>
        public int CalcDivision(int numerator, int denominator) {
            // A zero divisor yields 0 instead of throwing DivideByZeroException.
            if (denominator == 0) {
                return 0;
            }

            // C# integer division truncates toward zero, e.g. 7 / 2 gives 3 and -7 / 2 gives -3.
            return numerator / denominator;
        }

        /// <summary>
        /// 明細エンティティを追加します
        /// </summary>
        /// <param name="detailList"></param>
        /// <param name="detailType"></param>
        /// <param name="adultUnitPrice"></param>
        /// <param name="childUnitPrice"></param>
        /// <param name="adultCnt"></param>
        /// <param name="childCnt"></param>
        /// <param name="discountName"></param>
        /// <param name="pointErrorFlg"></param>
        /// <param name="adultFuyoPoint"></param>
        /// <param name="childFuyoPoint"></param>
        public void AddDetailEntityData(ObservableCollection<DiscountDetailEntity> detailList, DetailType detailType, int adultUnitPrice, int childUnitPrice, int adultCnt, int childCnt, string discountName = "", bool pointErrorFlg = false, int? adultFuyoPoint = null, int? childFuyoPoint = null) {
            // 単価が0以下は明細リストに登録しない。
            if (adultUnitPrice > 0 || childUnitPrice > 0) {
                // The group row's title follows the detail type in the same way the unit does in
                // CreateIndividualDetailEntity, so a group and its rows agree.
                DiscountDetailEntity discDetailData = new DiscountDetailEntity {
                    DetailType = detailType,
                    DiscountName = discountName,
                    Title = detailType == DetailType.Amount ? DETAIL_TITLE_AMOUNT : DETAIL_TITLE_BONUS_POINT,
                    IndividualDetailList = new ObservableCollection<IndividualDetailEntity>()
                };

                // The group is added if either unit price is positive, so a category can still get
                // a row at price 0. For example, adult price 0 with 2 adults and child price 500
                // with 1 child gives an adult row totalling 0 and a child row totalling 500.
                if (adultCnt > 0) {
                    discDetailData.IndividualDetailList.Add(
                        CreateIndividualDetailEntity(discDetailData.DetailType, JININKBN_ADULT, adultCnt, adultUnitPrice, pointErrorFlg, adultFuyoPoint)
                        );
                }

                // Rows are gated only on head count, so with both counts at zero the group is
                // still added with an empty individual list.
                if (childCnt > 0) {
                    discDetailData.IndividualDetailList.Add(
                        CreateIndividualDetailEntity(discDetailData.DetailType, JININKBN_CHILD, childCnt, childUnitPrice, pointErrorFlg, childFuyoPoint)
                        );
                }

                // The group is appended to the caller's collection, which is changed in place;
                // nothing is returned.
                detailList.Add(discDetailData);
            }
        }

        /// <summary>
        /// セキュリティコード必須フラグ判定及びセキュリティコードの体裁チェックを行う
        /// </summary>
        /// <param name="paymentWay">支払方法エンティティ</param>
        /// <param name="isFocused">Focus状態フラグ</param>
        /// <returns>チェック結果（エラー内容は支払方法エンティティに設定）</returns>
        public bool CheckSecurityCode(PaymentWayEntity paymentWay, bool isFocused) {
            // アプリケーション設定マスタ取得
            AppSettings appSet = localDataStore.GetDataStore<AppSettings>();

            // 選択された支払い方法でなければチェック済みを返却
            // セキュリティコード不要フラグが"0"(必要)でなければチェック済みを返却
            if (!paymentWay.IsChecked || appSet.GetAppSettingData("SecCodeUnnecessaryFlg") != "0") {
                // Every path through this method returns true. The check's outcome is reported
                // only through SecurityCodeErrorMessage and IsErrorSecurityCode on the entity.
                return true;
            } else {
                // 画面共通コメントマスタ取得
                CommentSetting commentSetting = localDataStore.GetDataStore<CommentSetting>();

                // Focus状態
                if (isFocused && string.IsNullOrEmpty(paymentWay.SecurityCode)) {
                    // While the field has focus and is still empty, any earlier error is cleared
                    // instead of reporting a missing code.
                    paymentWay.SecurityCodeErrorMessage = string.Empty;
                    paymentWay.IsErrorSecurityCode = false;
                    return true;
                }
                // 未入力
                if (string.IsNullOrEmpty(paymentWay.SecurityCode)) {
                    // Once focus is gone, an empty or null code is reported as missing.
                    paymentWay.SecurityCodeErrorMessage = commentSetting.GetCommentStore("018049");
                    paymentWay.IsErrorSecurityCode = true;
                    return true;
                }

                // 桁数チェック
                if (paymentWay.SecurityCode.Length != 3 && paymentWay.SecurityCode.Length != 4) {
                    // Only lengths 3 and 4 pass the length check, e.g. "12" and "12345" both fail
                    // here before the digit check runs.
                    paymentWay.SecurityCodeErrorMessage = commentSetting.GetCommentStore("010186");
                    paymentWay.IsErrorSecurityCode = true;
                    return true;
                }

                // 半角数字
                if (!StringUtil.IsSbcsNumString(paymentWay.SecurityCode)) {
                    // The digit check runs only after the length check passes, so a 3 or 4
                    // character code is tested for single-byte digits.
                    paymentWay.SecurityCodeErrorMessage = commentSetting.GetCommentStore("018051");
                    paymentWay.IsErrorSecurityCode = true;
                    return true;
                }

                // Reaching here means all checks passed, so any earlier error state is reset.
                paymentWay.SecurityCodeErrorMessage = string.Empty;
                paymentWay.IsErrorSecurityCode = false;
                return true;
            }
        }

        /// <summary>
        /// 入力チェック
        /// </summary>
        /// <param name="paymentWayList">支払い方法のリスト</param>
        /// <returns>結果</returns>
        public bool InputErrorCheck(ObservableCollection<PaymentWayEntity>? paymentWayList) {
            // A null or empty list skips the check and returns false.
            if (paymentWayList?.Any() ?? false) {
                // First throws InvalidOperationException when no entry has IsChecked set. The
                // message is cleared before the check is re-run.
                paymentWayList.First(x => x.IsChecked == true).SecurityCodeErrorMessage = String.Empty;

                // isFocused is passed as false, so an empty code is reported as missing rather
                // than silently cleared.
                if (!CheckSecurityCode(paymentWayList.First(x => x.IsChecked == true), false)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// QR券（往復分）かどうかを判別します
        /// </summary>
        /// <param name="routeInfo">経路情報</param>
        /// <returns>往復分であればTrue、それ以外はFalseを戻します</returns>
        public bool IsRoundtripQrTicket(RouteInfo routeInfo) {
            // 差分が大きい方の経路中の乗車券を取得
            RSRuteTicket? ticket = SubFunction.GetLargestDiffRosenNoTicket(routeInfo);

            // QR券種別が往復分であればTrueを戻す
            if (ticket?.JoshaHakkenKbn == "4") {
                // Both codes must match; a null ticket from the lookup makes the outer test false,
                // so the method returns false.
                if (ticket?.JoshaSbt == "2") {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// QR券（往復分）かどうかを判別します
        /// </summary>
        /// <param name="reservation">企画券予約情報</param>
        /// <returns>往復分であればTrue、それ以外はFalseを戻します</returns>
        public bool IsRoundtripQrTicket(NADtilReservation reservation) {
            // 差分が大きい方の経路中の乗車券を取得
            NADtilTicket? ticket = SubFunction.GetLargestDiffRosenNoTicket(reservation);

            // QR券種別が往復分であればTrueを戻す
            if (ticket?.KippuKbn == "4") {
                // Same two-step test as the route overload, using the reservation ticket's field
                // names; a null ticket gives false.
                if (ticket?.JoushaKenSbt == "2") {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// QR券（往復分）かどうかを判別します
        /// </summary>
        /// <param name="kiboNo">希望順</param>
        /// <returns>往復分であればTrue、それ以外はFalseを戻します</returns>
        public bool IsRoundtripQrTicketAdvanceReception(int kiboNo) {
            // Only a reservation with the given KiboNo and OfukuKbn "2" is considered; the first
            // match wins.
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            NADtilReservation? reservation = dtaNadtil.Reservations.FirstOrDefault(x => x.KiboNo == kiboNo && x.OfukuKbn == "2");

            if (reservation != null) {
                // The reservation-state code on the domain must be "1" or "5".
                if (dtaNadtil.YoyakujtKbn == "1" || dtaNadtil.YoyakujtKbn == "5") {
                    // True is returned only when the matching reservation has no Tickets array at
                    // all (null).
                    if (reservation.Tickets == null) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 企画券遷移切替
        /// </summary>
        /// <returns>遷移する：true、その他：false</returns>
        public bool IsNavigateTo113() {
            // Every other ReservationKbn value falls straight through to false.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // 予約区分の判定
            if (dtaScrStt.ReservationKbn == "1") {
                // Only desired order 1 is examined, in both the route domain and the reservation
                // domain.
                var routeInfo = localDataStore.GetDataStore<DtaRSRute>().RouteInfos?.FirstOrDefault(x => x.DesiredOrder == 1);
                // Where is lazy and is null only when Reservations itself is null; an empty result
                // makes the Any check below false.
                var reservation = localDataStore.GetDataStore<DtaNadtil>().Reservations?.Where(x => x.KiboNo == 1);

                // 運用モードが"1"の場合、発券区分"4"の券を含まない経路かどうかを判定
                if (dtaScrStt.OperationMode == "1" && routeInfo != null) {
                    // True is returned as soon as the route has no ticket with HakkenKbn "4", so
                    // the business-category test below is then skipped.
                    if (!routeInfo.ExTickets.Any(y => y.HakkenKbn == "4")) {
                        return true;
                    }
                }

                // 業務区分が"2"または"4"の場合、QR券以外の予約を含むかどうかを判定
                if (dtaScrStt.BusinessKbn == "2" || dtaScrStt.BusinessKbn == "4") {
                    if (reservation != null) {
                        // Any single reservation with KippuQr false is enough to return true.
                        if (reservation.Any(x => x.KippuQr == false)) {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 受付完了日時を返します
        /// </summary>
        /// <param name="routeInfo">日時を判別する経路</param>
        /// <returns>ドメインデータ略</returns>
        public DtaPHRslt SetDateTime(RouteInfo routeInfo) {
            // 往路の場合は往路の日時を返す
            if (routeInfo.OfukuKbn == "1") {
                // Only OfukuKbn "1" selects the outbound result. Any other value, null included,
                // falls to the return-leg result.
                return localDataStore.GetDataStore<DtaOBRslt>().Obrslt;
            }
            // 復路の場合は復路の日時を返す
            else {
                return localDataStore.GetDataStore<DtaRTRslt>().Rtrslt;
            }
        }

        #region ButtomEvent

        /// <summary>
        /// 輸送障害一覧ボタンクリック
        /// </summary>
        /// <returns>処理TASK</returns>
        private async Task BtnYusoshogaiHelpOnClicked() {
            // Delegates to BtnYusoshogaiProcess, which does the actual work.
            await BtnYusoshogaiProcess();
        }

        /// <summary>
        /// 輸送障害のボタンクリック処理
        /// </summary>
        /// <returns>処理TASK</returns>
        private async Task BtnYusoshogaiProcess() {
            // 輸送障害ファイルパス付きで共通Helpポップアップを起動
            DoShowHelpPopUp("help_unkyuu_chien_description.png");

            // DoShowHelpPopUp is called synchronously; the await only gives the method the Task
            // shape its registration expects.
            await Task.CompletedTask;
        }

        #endregion

        #region Navigate

        /// <summary>
        /// DSAJS102への遷移
        /// </summary>
        /// <returns>処理TASK</returns>
        private async Task NavigateTo102() {
            // The tab is switched before the modal stack is popped to root, so the root page shown
            // belongs to tab index 2.
            navigationService.TabPageMove(2);
            // Popping to root discards every modal page opened above it, this screen included.
            await navigationService.PopToRootModalAsync();
        }

        /// <summary>
        /// DSAJS105への遷移
        /// </summary>
        /// <returns>処理TASK</returns>
        private async Task NavigateTo105() {
            // Replaces the current modal view rather than stacking a new one.
            await navigationService.NavigateChangeModalViewAsync<RouteSearchResultPageViewModel>();
        }

        /// <summary>
        /// DSAJS167への遷移
        /// </summary>
        /// <returns>処理TASK</returns>
        private async Task NavigateTo167() {
            // Same modal-replacement call as the other screen transitions, targeting the
            // equipment/commodity view model.
            await navigationService.NavigateChangeModalViewAsync<QREquipmentCommodityPageViewModel>();
        }

        /// <summary>
        /// DSAJS108への遷移
        /// </summary>
        /// <returns>処理TASK</returns>
        private async Task NavigateTo108() {
            // Same modal-replacement call, targeting the seat map view model.
            await navigationService.NavigateChangeModalViewAsync<SeatMapPageViewModel>();
        }

        /// <summary>
        /// DSAJS111への遷移
        /// </summary>
        /// <returns>処理TASK</returns>
        private async Task NavigateTo111() {
            // Same modal-replacement call, targeting the membership-number input view model.
            await navigationService.NavigateChangeModalViewAsync<InputAdultHolidayClubMembershipNumberPageViewModel>();
        }

        /// <summary>
        /// DSAJS201への遷移
        /// </summary>
        /// <returns>処理TASK</returns>
        private async Task NavigateTo201() {
            // Same pattern as NavigateTo102 but with tab index 3.
            navigationService.TabPageMove(3);
            await navigationService.PopToRootModalAsync();
        }

        /// <summary>
        /// DSAJS264への遷移
        /// </summary>
        /// <returns>処理TASK</returns>
        private async Task NavigateTo264() {
            // Same modal-replacement call, targeting the train-change view model.
            await navigationService.NavigateChangeModalViewAsync<QrTrainChangePageViewModel>();
        }

        #endregion

        #region Other Function

        /// <summary>
        /// アラートダイアログを表示する
        /// </summary>
        /// <param name="aErrorStr">メッセージ</param>
        /// <param name="aButtonStr">ボタン文字列</param>
        /// <param name="aCallback">ボタン押下時のコールバック</param>
        /// <returns>処理TASK</returns>
        private async Task ShowDisplayAlert(string aErrorStr, string aButtonStr, Action? aCallback = null) {
            // The dialog title is empty; the callback, when given, runs on button press, and
            // ShowSystemAlertDialog is handed to the dialog as well.
            PopUpAlertDlog alertDialog = new PopUpAlertDlog(string.Empty, aErrorStr, aButtonStr, aCallback, ShowSystemAlertDialog);
            // The popup is pushed through the Mopups service with animation turned on.
            await MopupService.Instance.PushAsync(alertDialog, true);
        }

        /// <summary>
        /// TOP注釈テキストをセットする
        /// </summary>
        /// <param name="entity">画面モデルのEntity</param>
        /// <param name="commentCode">コメントコード</param>
        private void SetTopCautionText(QRConfirmSubscriptionPageEntity entity, string commentCode) {
            // A null or empty code clears the caution text instead of looking up a comment.
            if (string.IsNullOrEmpty(commentCode)) {
                entity.TopCautionText = string.Empty;
            } else {
                CommentSetting commentSetting = localDataStore.GetDataStore<CommentSetting>();
                // Otherwise the text comes from the comment master for that code.
                entity.TopCautionText = commentSetting.GetCommentStore(commentCode);
            }
        }

        /// <summary>
        /// 希望順1～3の受付番号をCCInfoドメインに設定します
        /// </summary>
        public void ItemTransferToDtaCCInfo1() {
            // Both domains are read from localDataStore; only the CC info domain is written back.
            DtaCCInfo ccinfo = localDataStore.GetDataStore<DtaCCInfo>();
            DtaPYDtil dtaPYDtil = localDataStore.GetDataStore<DtaPYDtil>();
            // Receipt 1 is required, since First throws if none exists; receipts 2 and 3 are
            // optional and become null when absent.
            CCInfo ccData = new CCInfo {
                UkeNo1 = dtaPYDtil.Receipts.First(x => x.Kibo == 1).UkeNo,
                UkeNo2 = dtaPYDtil.Receipts.FirstOrDefault(x => x.Kibo == 2)?.UkeNo,
                UkeNo3 = dtaPYDtil.Receipts.FirstOrDefault(x => x.Kibo == 3)?.UkeNo
            };
            // The whole Ccinfos array is replaced with a single entry, discarding any earlier
            // entries.
            ccinfo.Ccinfos = new[] { ccData };
            // Writing back stores the updated domain so later screens read the new receipt
            // numbers.
            localDataStore.SetDataStore<DtaCCInfo>(ccinfo);
        }

        /// <summary>
        /// 選択された希望順の受付番号をCCInfoドメインに設定します
        /// </summary>
        /// <param name="selectedHopeTabNo">希望順</param>
        public void ItemTransferToDtaCCInfo2(int selectedHopeTabNo) {
            // Same flow as ItemTransferToDtaCCInfo1, but it takes one receipt for the chosen tab.
            DtaCCInfo ccinfo = localDataStore.GetDataStore<DtaCCInfo>();
            DtaPYDtil dtaPYDtil = localDataStore.GetDataStore<DtaPYDtil>();
            // First throws if no receipt matches the selected tab number; the chosen number goes
            // into UkeNo1 whatever the tab.
            CCInfo ccData = new CCInfo {
                UkeNo1 = dtaPYDtil.Receipts.First(x => x.Kibo == selectedHopeTabNo).UkeNo
            };
            // The earlier Ccinfos entries are overwritten with this one.
            ccinfo.Ccinfos = new[] { ccData };
            localDataStore.SetDataStore<DtaCCInfo>(ccinfo);
        }

        /// <summary>
        /// 受付番号情報 を作成
        /// </summary>
        private void ItemTransferToDtaPYDtil1() {
            // Reads the screen-state domain only to learn which desired order to update.
            DtaPYDtil dtaPYDtil = localDataStore.GetDataStore<DtaPYDtil>();
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // Works on a copy of the list, or on an empty list when Receipts is null, so new
            // entries can be appended.
            List<Receipt> receiptsList = dtaPYDtil.Receipts?.ToList() ?? new List<Receipt>();

            // 画面状態ドメインから希望順に一致するレコードを取得
            Receipt? receipt = receiptsList.FirstOrDefault(x => x.Kibo == Functions.ToInt(dtaScrStt.OrderHope));

            // レコードが取得できなければ新規で作成
            if (receipt == null) {
                // A missing record is appended. For example, OrderHope "2" with only Kibo 1 stored
                // gives a two-entry array afterwards.
                receipt = new Receipt();
                receiptsList.Add(receipt);
            }

            // 受付番号情報 からレコードを取得
            receipt.UkeNo = localDataStore.GetDataStore<DtaRLInfo>().ReceiptInfo.First().ReceiptNumber;

            // 画面状態
            receipt.Kibo = Functions.ToInt(dtaScrStt.OrderHope);

            // The array is rebuilt from the list and stored back, so both updated and newly added
            // receipts persist.
            dtaPYDtil.Receipts = receiptsList.ToArray();
            localDataStore.SetDataStore(dtaPYDtil);
        }
        #endregion
    }
}
