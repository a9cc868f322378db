/*
 * Seat-map screen view model (partial class). The constructor binds button event keys and model
 * callback keys to handlers. InitializeAsync creates the SeatMapPageModel that
 * InitialProcessingStartAsync and DialogResult later call into, and DialogResult routes dialog
 * positions to navigation, data-store rollback, reinitialization or the base handler. Most
 * navigating button handlers first call BackupDataStore on the local data store, then delegate to
 * methods defined in other parts of the class. The remaining helpers read DtaScrStt, the outbound
 * or return search condition and result, and the stored DtaRSRute to build a RouteInfo with its
 * sections, passenger counts and flag strings, so their results depend on what earlier screens
 * stored in localDataStore.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.AppLocalData;
using Mopups.Services;
using Mopups.Pages;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS104;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS107;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using System.Linq;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS109;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS112;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS167;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS203;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS264;

using ZALTETOR.SPApp.MOBILE.Models.DSAJS105;
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108
{
    public partial class SeatMapPageViewModel : BusinessViewModel
    {
        #region Variables
        // Model値---------------------------------------------

        /// <summary>
        /// 処理IDのコードテーブル
        /// キー：DRListページでセットした処理IDの値、バリュー：処理IDのコード
        /// </summary>
        private Dictionary<string, int> WebApiRetryIdTbl = new()
        {
            {"AI-302", PosID_DSAJS108_Retry_Send_AI_KEY_302},
        };

        private List<SelectedSeats> selected = new List<SelectedSeats>();

        /// <summary>
        /// 画面データクラス
        /// </summary>
        private SeatMapPageEntity _entScreenData = new SeatMapPageEntity();

        /// <summary>
        /// 決定ボタンを有効するか (false:無効, true:有効)
        /// </summary>
        private bool _isActiveBtnUpdate = true;
        #endregion

        #region Constructors
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="navigationService">INavigationService インスタンス</param>
        public SeatMapPageViewModel(INavigationService navigationService) : base(navigationService, true)
        {
            // プログラムID
            ViewModelScreenId = "DSAJS108";
            // ボタンアクション----------------------------------------
            // FuncTableにコマンド処理を追加する（ボタン識別値はModel内の定義となる）
            // 戻るタップ時の処理
            AddCommandFunctionTableBtn(EVENT_PARAM_BTN_BACK, ExecButtonFunction(OnBackClicked));
            // 先頭列車を指定するタップ時の処理
            AddCommandFunctionTableBtn(EVENT_PARAM_BTN_PREVIOUSTRAIN, ExecButtonFunction(OnPreviousTrainClicked));
            // AI段階処理で座席選択をタップ時の処理
            AddCommandFunctionTableBtn(EVENT_PARAM_BTN_AUTOSELECT, OnAutomaticSeatSelectClicked);
            // 座席を変更ボタンをタップ時の処理
            AddCommandFunctionTableBtn(EVENT_PARAM_BTN_UNCHANGESEAT, OnUnchangeSeatClicked);
            // 別の号車を指定する押下時処理
            AddCommandFunctionTableBtn(EVENT_PARAM_BTN_CARCHANGE, ExecButtonFunction(OnCarChangeClicked));
            // 更新するタップ時の処理
            AddCommandFunctionTableBtn(EVENT_PARAM_BTN_UPDATE, ExecButtonFunction(OnUpdateClicked));
            // アイコンの意味ボタン
            AddCommandFunctionTableBtn(EVENT_PARAM_BTN_ICONMEANING, OnIconMeaningClicked);
            // 次へ／決定ボタンの処理
            AddCommandFunctionTableBtn(EVENT_PARAM_BTN_NEXTORDECISION, ExecButtonFunction(OnNextOrDecisionClicked));
            // 座席配置の座席準備完了時の処理
            BtnSeatCommand = new Command<SeatMapEntity.cSeats.Seki>(async (SeatMapEntity.cSeats.Seki arg) =>
            {
                // The command receives the tapped seat as its parameter and forwards it unchanged;
                // the double-tap guard and error handling live in OnBtnSeatClicked.
                await OnBtnSeatClicked(arg);
            });
            // Modelから呼ばれるFuncTableの登録
            // JS_SEATMAPINFOページバック時のビジネス共通初期化処理
            AddCommandFunctionTable(EVENT_PARAM_CALL_BUSINESS_INITIALIZATION, CallBusinessInitializationProcessing);

            // Each seat-map fetch key gets its own callback, so the model selects the follow-up
            // (per target screen 107, 109, 112, 203 or 264, the update button, early update or
            // early display) by which key it raises rather than by a shared flag.
            AddCommandFunctionTable(EVENT_PARAM_CALL_SEATMAPINFO_FOR_DSAJS107, CallGetSeatmapInfoFor107);
            AddCommandFunctionTable(EVENT_PARAM_CALL_SEATMAPINFO_FOR_DSAJS109, CallGetSeatmapInfoFor109);

            AddCommandFunctionTable(EVENT_PARAM_CALL_SEATMAPINFO_FOR_DSAJS112, CallGetSeatmapInfoFor112);

            AddCommandFunctionTable(EVENT_PARAM_CALL_SEATMAPINFO_FOR_DSAJS203, CallGetSeatmapInfoFor203);

            AddCommandFunctionTable(EVENT_PARAM_CALL_SEATMAPINFO_FOR_BTNUPDATE, CallGetSeatmapInfoForBtnUpdate);

            AddCommandFunctionTable(EVENT_PARAM_CALL_SEATMAPINFO_FOR_EARLYUPDATE_BTN, CallGetSeatmapInfoForEarlyUpdateBtn);

            AddCommandFunctionTable(EVENT_PARAM_CALL_SEATMAPINFO_FOR_DSAJS264, CallGetSeatmapInfoFor264);

            AddCommandFunctionTable(EVENT_PARAM_CALL_SEATMAPINFO_FOR_EARLYDISPLAY, CallBackSeatMapInfoProcessing);

            //JS_LOCATIONGETページバック時に座席形式を取得後に処理を実施する
            AddCommandFunctionTable(EVENT_PARAM_CALL_BACK_SEAT_FORMAT, CallBackZasekiKeishikiProcessing);
        }
        #endregion Constructors
        
        #region Override BusinessViewModel,ViewModelBase methods
        /// <summary>
        /// ViewModel初期化
        /// </summary>
        /// <param name="navigationData">遷移パラメータ</param>
        public override Task InitializeAsync(object navigationData)
        {
            // ModelInstance is created here with this view model and the screen ID;
            // InitialProcessingStartAsync and DialogResult position 6 call it without a null
            // check, so this must run before them.
            ModelInstance = new SeatMapPageModel(this, "DSAJS108");
            return base.InitializeAsync(navigationData);
        }
        /// <summary>
        /// 画面初期化後のModel連携（ビジネス固有画面項目編集処理）
        /// </summary>
        public override Task InitialProcessingStartAsync()
        {
            // ビジネス共通初期化処理完了通知を設定し、処理を開始する
            ModelInstance.BusinessInitializationProcessing(CallBackBusinessInitializationProcessing);
            //基底初期化処理を実施
            return base.InitialProcessingStartAsync();
        }
        /// <summary>
        /// アラートダイアログを表示し、OK押下後に指定した関数を実行する
        /// </summary>
        /// <param name="msg">表示するメッセージ</param>
        /// <param name="functions">OK押下後に実行する関数</param>
        public async Task ShowDisplayAlert(string msg, Action functions)
        {
            // The title and button text are fixed; functions runs after OK, and
            // ShowSystemAlertDialog is handed to the dialog as a further callback.
            PopUpAlertDlog dialog = new PopUpAlertDlog("ご注意事項", msg, "OK", functions, ShowSystemAlertDialog);
            await MopupService.Instance.PushAsync(dialog);
        }
        /// <summary>
        /// Positions not listed below fall through to the base handler, as does position 0 when the
        /// transition parent is not one of the five listed screens.
        /// </summary>
        public override void DialogResult(int pos)
        {
            switch (pos)
            {
                //座席選択画面へ
                //座席形式切り替え挿入後の対応
                case CODE_BACK_TO_BACK_DSAJS107:
                    // The DSAJS107 data store is prepared before navigating so the target screen
                    // finds it filled on entry.
                    SetDataStoreDSAJS107();
                    MoveTo107();
                    break;
                //列車選択画面へ
                case CODE_BACK_TO_BACK_DSAJS104:
                    // Replaces the stored route with an empty DtaRSRute before navigating, so a
                    // route built on this screen is not carried back.
                    localDataStore.SetDataStore<DtaRSRute>(new DtaRSRute());
                    SetTransionParent();
                    MoveTo104();
                    break;
                //列車変更画面へ
                case CODE_BACK_TO_BACK_DSAJS105:
                    // The DSAJS105 data store is filled first, for the same reason as position
                    // CODE_BACK_TO_BACK_DSAJS107.
                    SetDataStoreDSAJS105();
                    MoveTo105();
                    break;
                // 座席再取得
                case 0:
                    // AI各画面(select,but,his)から遷移してきた場合は戻るで戻るだけ
                    string transitionParent = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;
                    // Example: with TransitionParent "DSAJS109" the store is rolled back and the
                    // break skips the base handler, so the dialog only returns; with any other
                    // parent base.DialogResult(0) runs instead.
                    if (transitionParent == "DSAJS107"
                        || transitionParent == "DSAJS203"
                        || transitionParent == "DSAJS109"
                        || transitionParent == "DSAJS167"
                        || transitionParent == "DSAJS264")
                    {
                        // 遷移元画面のデータストアにロールバック
                        localDataStore.RollBackDataStore();
                        break;
                    }
                    base.DialogResult(pos);
                    break;
                // 先頭号車ボタン押下イベント
                case 4:
                    // データストアを一つ前の状態に戻す
                    localDataStore.RollBackDataStore();
                    // Position 4 only rolls the data store back; no navigation happens here.
                    break;
                // 更新ボタン押下
                case 6:
                    // Position 6 reruns the business initialization with the same completion
                    // callback used at screen start.
                    ModelInstance.BusinessInitializationProcessing(CallBackBusinessInitializationProcessing);
                    break;
                // 座席WebApi再取得
                case PosID_DSAJS108_Retry_Send_AI_KEY_302:
                    // This position is the value WebApiRetryIdTbl stores under "AI-302", so
                    // choosing retry on that error's dialog reinitializes the seat map.
                    SeatMapReInitialization();
                    break;
                //以前の画面に戻る
                default:
                    base.DialogResult(pos);
                    break;
            }
        }
        #endregion Override BusinessViewModel,ViewModelBase methods

        #region Screen Transition Action Methods(SeatMapInfoPage)

        /// <summary>
        /// ご利用日選択に遷移発火
        /// </summary>
        public void MoveTo104()
        {
            // ご利用日選択画面へ遷移
            navigationService.NavigateChangeModalViewAsync<DateSettingPageViewModel>();
        }
        /// <summary>
        /// 列車選択に遷移発火
        /// </summary>
        public void MoveTo105()
        {
            // 列車選択画面へ遷移
            navigationService.NavigateChangeModalViewAsync<RouteSearchResultPageViewModel>();
        }
        /// <summary>
        /// 号車選択に遷移発火
        /// </summary>
        public void MoveTo107()
        {
            // 号車選択画面へ遷移
            navigationService.NavigateChangeModalViewAsync<EquipmentCommodityPageViewModel>();
        }
        /// <summary>
        /// QR購入
        /// </summary>
        public void MoveTo167()
        {
            // As in the other MoveTo methods, the navigation task is not awaited, so the method
            // returns before the modal change finishes.
            navigationService.NavigateChangeModalViewAsync<QREquipmentCommodityPageViewModel>();
        }
        /// <summary>
        /// 座席選択へ発火イベント
        /// </summary>
        public void MoveTo109()
        {
            // 座席選択画面へ遷移
            navigationService.NavigateChangeModalViewAsync<SelectCarPageViewModel>();
        }
        /// <summary>
        /// 申込内容確認画面へ発火イベント
        /// </summary>
        public void MoveTo112()
        {
            navigationService.NavigateChangeModalViewAsync<ConfirmSubscriptionPageViewModel>();
        }
        /// <summary>
        /// QR購入
        /// </summary>
        public void MoveTo172()
        {
            navigationService.NavigateChangeModalViewAsync<QRConfirmSubscriptionPageViewModel>();
        }
        /// <summary>
        /// AI座席選択結果確認へ発火イベント
        /// </summary>
        public void MoveTo203()
        {
            // AI座席結果確認選択画面へ遷移
            navigationService.NavigateChangeModalViewAsync<SelectChangeContentPageViewModel>();
        }
        // QRルートの次へ or 決定ボタンから進む際は、ここに遷移する
        public void MoveTo264()
        {
            navigationService.NavigateChangeModalViewAsync<QrTrainChangePageViewModel>();
        }
        /// <summary>
        /// バックキー押下処理
        /// </summary>
        /// <returns></returns>
        public override bool OnBackKeyPressed()
        {
            // The click handler is queued on the UI dispatcher only while the page is visible, so
            // it runs after this method has already returned the base result.
            if (PageIsVisible)
            {
                // 画面がtrueの場合にだけ動かす
                Microsoft.Maui.Controls.Application.Current.Dispatcher.Dispatch(async () =>
                {
                    // OnBackClicked メソッドを呼び出し
                    await OnBackClicked();
                });
            }
            // ビジネス共通のEnableBackが有効なので、falseにしてOSのデフォルト処理を実行しない
            return base.OnBackKeyPressed();
        }
        #endregion
        #region Screen Event / Button Action Methods(SeatMapInfoPage)
        /// <summary>
        /// 戻るボタンのタップ時処理
        /// </summary>
        /// <returns></returns>
        private async Task OnBackClicked()
        {
            //画面データストアをバックアップする
            localDataStore.BackupDataStore();
            // 戻るタップ
            BackProccess();
            // The work above runs synchronously; the one-tick delay only gives the handler an
            // await to match its Task-returning signature.
            await Task.Delay(1);
        }
        /// <summary>
        /// 先頭列車を指定するをタップしたときのイベント。
        /// </summary>
        /// <returns></returns>
        private async Task OnPreviousTrainClicked()
        {
            //画面データストアをバックアップする
            localDataStore.BackupDataStore();
            // 先頭列車指定処理
            PreviousTrain();
            // PreviousTrain has already run synchronously by this point; the delay is the same
            // one-tick yield as in the other handlers.
            await Task.Delay(1);
        }
        /// <summary>
        /// 座席決定ボタンのタップ時処理
        /// </summary>
        private async Task OnAutomaticSeatSelectClicked()
        {
            // 座席決定ボタンのタップ時処理
            ControlButtonDisplayByAutoSelect();
            // Unlike the navigating handlers, this one does not back up the data store first.
            await Task.Delay(1);
        }
        /// <summary>
        /// 座席を変更押下時処理
        /// </summary>
        /// <returns></returns>
        private async Task OnUnchangeSeatClicked()
        {
            //座席変更・座席変更不可時の処理
            if (EntScreenData.IsCheckedUnchangeSeat && !EntScreenData.IsEnableUnchangeSeat)
            {
                // 何もしない
                await Task.Delay(1);
                // When the option is checked but disabled, the tap is ignored and
                // ControlButtonDisplayByUnchangeSeat is not called; every other combination
                // reaches it.
                return;
            }
            ControlButtonDisplayByUnchangeSeat();
            await Task.Delay(1);
        }
        /// <summary>
        /// 号車変更ボタンタップされたときのイベント
        /// </summary>
        /// <returns></returns>
        private async Task OnCarChangeClicked()
        {
            //画面データストアをバックアップする
            localDataStore.BackupDataStore();

            // 号車指定処理
            ChangeTrainNo();
            await Task.Delay(1);
        }
        /// <summary>
        /// 更新ボタンタップされたときのイベント
        /// </summary>
        /// <returns></returns>
        private async Task OnUpdateClicked()
        {
            //画面データストアをバックアップする
            localDataStore.BackupDataStore();

            // The flag is set before UpdateButton runs and is not cleared in this method.
            _pushUpdataButtonFlg = true;
            UpdateButton();
            await Task.Delay(1);
        }
        /// <summary>
        /// 座席ボタンタップされたときのイベント
        /// </summary>
        /// <param name="arg">タップされた座席情報</param>
        /// <returns></returns>
        private async Task OnBtnSeatClicked(SeatMapEntity.cSeats.Seki arg)
        {
            // 二重タップ防止
            if (!IsExecuteCommand(nameof(OnBtnSeatClicked), 0.2))
                return;

            // Any exception from selecting or cancelling a seat is logged and shown as the system
            // alert, instead of escaping from the Command's async lambda.
            try
            {
                // BtnSeatCommandで受け取ったパラメータがargにセットされているのでargを使う
                SelectOrCancelSeat(arg);
                await Task.Delay(1);
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine("OnBtnSeatClicked : " + ex.ToString());
                ShowSystemAlertDialog();
                return;
            }
        }
        /// <summary>
        /// アイコンの意味ボタンタップされたときのイベント
        /// </summary>
        /// <returns></returns>
        private async Task OnIconMeaningClicked()
        {
            // ヘルプポップアップ表示
            DoShowHelpPopUp("help_icon_description.png");
            await Task.Delay(1);
        }
        /// <summary>
        /// 次へ/決定ボタンタップされたときのイベント
        /// </summary>
        private async Task OnNextOrDecisionClicked()
        {
            //画面データストアをバックアップする
            localDataStore.BackupDataStore();
            //次へ／決定と次へ処理
            await NextOrDecide();
        }
        #endregion Screen Event / Button Action Methods(SeatMapInfoPage)

        #region Original Methods

        /// <summary>
        /// 本インスタンスで使用したリソースの解放処理
        /// </summary>
        public override void Dispose()
        {
            // Modelのdispose呼出
            ModelInstance?.Dispose();
            // Cleared after disposing so later accesses see null rather than a disposed model; the
            // null-conditional call above tolerates Dispose running before InitializeAsync created
            // one.
            ModelInstance = null;

            //プロパティを削除
            ClearProperty(_entScreenData);

            // ClearProperty runs on the entity before the field is dropped; after Dispose the
            // screen data is null.
            _entScreenData = null;

            // 基底のdispose呼出
            base.Dispose();
        }

        /// <summary>
        /// Builds passenger counts from the selected train entry; a null dtaTRList or a null Adult
        /// or Child count gives 0, e.g. Adult 2 and Child null yields 2 adults and 0 children.
        /// </summary>
        private NumOfPassengers SetRSRuteNumPassengers(DtaTRList dtaTRList)
        {
            var numOfPassengers = new NumOfPassengers();
            numOfPassengers.AdultCnt = dtaTRList?.Adult != null ? (int)dtaTRList.Adult : 0;
            numOfPassengers.ChildCnt = dtaTRList?.Child != null ? (int)dtaTRList.Child : 0;
            return numOfPassengers;
        }

        /// <summary>
        /// Returns null unless AdditionalTicketsFlg is "1"; then returns "1" when KaitashiOfukuKbn
        /// equals KAITASHI_OFUKUKBN_1, and "2" for any other value, including null.
        /// </summary>
        private string GetRSRuteKaitashiKonyu()
        {
            if (localDataStore.GetDataStore<DtaScrStt>().AdditionalTicketsFlg == "1")
            {
                if (localDataStore.GetDataStore<AppLocalData>().KaitashiOfukuKbn == KAITASHI_OFUKUKBN_1)
                {
                    return "1";
                }
                else
                {
                    return "2";
                }
            }
            return null;
        }

        /// <summary>
        /// Maps the round-trip kind only when ChangeAfterStartUseFlg is "1": ONE_WAY gives "1",
        /// ROUND_TRIP_OUT_BOUND gives "2" and ROUND_TRIP_RETURN gives "3". Any other kind, or the
        /// flag not set, returns null.
        /// </summary>
        private string GetKaishiKbn()
        {
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            if (dtaScrStt.ChangeAfterStartUseFlg == "1")
            {
                if (dtaScrStt.RoundTripKbn == ONE_WAY)
                {
                    return "1";
                }
                if (dtaScrStt.RoundTripKbn == ROUND_TRIP_OUT_BOUND)
                {
                    return "2";
                }
                if (dtaScrStt.RoundTripKbn == ROUND_TRIP_RETURN)
                {
                    return "3";
                }
            }
            return null;
        }

        /// <summary>
        /// The outbound condition's HikitsugiHgkSiteiUmu is returned only for one-way trips; other
        /// trip kinds get null without DtaOBCond being read.
        /// </summary>
        private string GetHikitsugiHgkSiteiUmu()
        {
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            string hikitsugiHgkSiteiUmu = null;
            if (dtaScrStt.RoundTripKbn == ONE_WAY)
            {
                hikitsugiHgkSiteiUmu = localDataStore.GetDataStore<DtaOBCond>().Obcond.HikitsugiHgkSiteiUmu;
            }
            return hikitsugiHgkSiteiUmu;
        }

        /// <summary>
        /// For one-way trips, returns the YusoStatus of the first section flagged StrainIsHcTrain
        /// "1" in the first outbound result path. Returns null for other trip kinds or when no
        /// flagged section is found.
        /// </summary>
        private string GetYusoStatus()
        {
            var roundTrip = localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn;
            if (roundTrip != ONE_WAY)
            {
                return null;
            }
            var dtaPHRslt = localDataStore.GetDataStore<DtaOBRslt>().Obrslt;
            // The ?. chain yields null instead of throwing when the result, Paths, the first path
            // or Sections is null, and the predicate skips null sections.
            var phRsltSection = dtaPHRslt?.Paths?[0]?.Sections?.FirstOrDefault(x => x?.StrainIsHcTrain == "1");
            if (phRsltSection == null) return null;
            return phRsltSection.YusoStatus;
        }

        /// <summary>
        /// RSRuteに選択した行程を追加する
        /// </summary>
        /// <param name="dtaItems"></param>
        /// <returns></returns>
        private RouteInfo SetRouteInfo(DtaItems dtaItems, DtaTRList dtaTRList, bool isUpdate, string RoundTripKbn, bool qRTicketExists)
        {
            // Fills one RouteInfo from the chosen itinerary (dtaItems) and the train entry; the
            // condition and result are read through DeepCopy into DtaPHCond and DtaPHRslt.
            var routeInfo = new RouteInfo();
            DtaPHCond dtaPHCond = new DtaPHCond();
            DtaPHRslt dtaPHRslt = new DtaPHRslt();
            // A non-empty RoundTripKbn argument overrides the stored one, letting callers build
            // the route for a direction other than the screen's current one.
            var roundTripKbn = string.IsNullOrEmpty(RoundTripKbn)
                ? localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn
                : RoundTripKbn;

            // One-way and outbound both read the outbound pair, and return reads the return pair;
            // any other value leaves the fresh empty objects created above.
            if (roundTripKbn == ONE_WAY || roundTripKbn == ROUND_TRIP_OUT_BOUND)
            {
                dtaPHCond = localDataStore.GetDataStore<DtaOBCond>().Obcond.DeepCopy<DtaPHCond>();
                dtaPHRslt = localDataStore.GetDataStore<DtaOBRslt>().Obrslt.DeepCopy<DtaPHRslt>();
            }
            else if (roundTripKbn == ROUND_TRIP_RETURN)
            {
                dtaPHCond = localDataStore.GetDataStore<DtaRTCond>().Rtcond.DeepCopy<DtaPHCond>();
                dtaPHRslt = localDataStore.GetDataStore<DtaRTRslt>().Rtrslt.DeepCopy<DtaPHRslt>();
            }
            //初期値
            routeInfo.DesiredOrder = 1;
            //往路復路区分
            routeInfo.OfukuKbn = (dtaTRList.RoundTripType == null) ? "1" : dtaTRList.RoundTripType;
            //経路番号
            routeInfo.SKeiroNo = dtaTRList.KeiroNo;

            //sectionにあるdaitaを展開
            if (dtaItems != null)
            {
                //乗車エキのマスタチェック
                // 追加きっぷで購入した場合は、サーバが返した経路情報(701)を利用する
                if (localDataStore.GetDataStore<DtaScrStt>().AdditionalTicketsFlg == "1")
                {
                    // For additional-ticket purchases, the departure station name comes from the
                    // first section of the first result path instead of the search condition, so
                    // that path and section must exist.
                    routeInfo.DepartEki = dtaPHRslt.Paths[0].Sections[0].DepStation;
                }
                else
                {
                    routeInfo.DepartEki = dtaPHCond.JEkiMei;
                }

                routeInfo.ArrivalEki = dtaPHCond.KEkiMei;//下車エキ名
                routeInfo.departEkiCd = dtaPHCond.JEkiCd;//乗車エキコード
                routeInfo.ArrivalEkiCd = dtaPHCond.KEkiCd;//下車エキコード
                // DateTimeOfUse and DateTimeOfArrival need at least 12 characters: characters 0-7
                // become the date and 8-11 the time, so a value ending in "0930" gives "0930".
                // Shorter strings make Substring throw.
                routeInfo.DepartYYMMDD = dtaItems.DateTimeOfUse.Substring(0, 8);//乗車YYMMDD
                routeInfo.departTHHMM = dtaItems.DateTimeOfUse.Substring(8, 4);//乗車THHMM
                routeInfo.ArrivalTHHMM = dtaItems.DateTimeOfArrival.Substring(8, 4);//下車THHMM
                routeInfo.RequiredTMM = dtaItems.TimeRequired;//所要時間
                routeInfo.ChangeCnt = dtaItems.ChangeCnt;//乗り換え回数
                routeInfo.StrainCnt = dtaItems.STrainCnt;//特急列車の使用回数

                //セクション送信用instance生成
                routeInfo.Sections = GetRSRuteSections(dtaItems, isUpdate, roundTripKbn, qRTicketExists).ToArray();
                // For QR purchases the QR ticket builder may return null, which leaves Tickets
                // null; otherwise GetRSRuteTickets is converted directly without a null check.
                if (qRTicketExists)
                {
                    // QR
                    List<RSRuteTicket> rSRuteTickets = GetRSRuteQRTickets(dtaItems);
                    routeInfo.Tickets = rSRuteTickets != null ? rSRuteTickets.ToArray() : null;
                }
                else
                {
                    routeInfo.Tickets = GetRSRuteTickets(dtaItems).ToArray();
                }
                // A null ex-ticket list leaves ExTickets null rather than an empty array.
                List<RSRuteExTicket> rSRuteExTickets = GetRSRuteExTickets(dtaItems);
                routeInfo.ExTickets = rSRuteExTickets != null ? rSRuteExTickets.ToArray() : null;//経路条件付ききっぷ情報
                routeInfo.MochiInf = dtaItems.MochiInf;//旅の中間データ

            }
            //経路検索の営業キロ
            if (dtaPHRslt != null && dtaPHRslt.Paths != null && dtaPHRslt.Paths.Count() > 0 && dtaPHRslt.Paths[0] != null)
            {
                // The sales distance is set only when the result has a non-null first path;
                // otherwise EkTei keeps its default.
                routeInfo.EkTei = dtaPHRslt.Paths[0].SalesKm;
            }
            //経由地情報
            routeInfo.ViaStations = GetRsruteVia(dtaPHCond) == null ? null : GetRsruteVia(dtaPHCond).ToArray();

            // The route is returned even when dtaItems is null; then only order, direction, route
            // number, distance and via stations are set.
            return routeInfo;
        }

        /// <summary>
        /// セクションデータ取得処理
        /// </summary>
        /// <param name="dtaItems">選んだ行程</param>
        /// <returns></returns>
        private List<RSRuteSection> GetRSRuteSections(DtaItems dtaItems, bool isUpdate, string roundTripKbn, bool qRTicketExists)
        {
            // Starts from the sections already registered in DtaRSRute for the same direction,
            // merges in each section of dtaItems by RosenNo, then sorts by ascending RosenNo, e.g.
            // 3, 1, 2 becomes 1, 2, 3.
            var rsRute = localDataStore.GetDataStore<DtaRSRute>();

            //戻り値
            List<RSRuteSection> rSRuteSections = new List<RSRuteSection>();
            //登録する経路情報の選択区間ではない、前の経路情報
            DtaPHRslt dtaPHRslt = null;

            // Same direction choice as SetRouteInfo; for any other value dtaPHRslt stays null and
            // is passed to GetRSRuteHcTrain as null.
            if (roundTripKbn == ONE_WAY || roundTripKbn == ROUND_TRIP_OUT_BOUND)
            {
                dtaPHRslt = localDataStore.GetDataStore<DtaOBRslt>().Obrslt.DeepCopy<DtaPHRslt>();
            }
            else if (roundTripKbn == ROUND_TRIP_RETURN)
            {
                dtaPHRslt = localDataStore.GetDataStore<DtaRTRslt>().Rtrslt.DeepCopy<DtaPHRslt>();
            }

            // Registered sections are reused only when a route is already stored; OfukuKbn "1" is
            // searched for one-way or outbound and "2" for return, and only the first match is
            // used.
            if (rsRute.RouteInfos != null && rsRute.RouteInfos.Count() > 0)
            {
                //RSRuteを更新するには登録済みの行程のセクション情報が必要
                //往路の場合はDtaOBCond, DtaOBResultから探す
                if (roundTripKbn == ONE_WAY || roundTripKbn == ROUND_TRIP_OUT_BOUND)
                {
                    var rosenRouteInfo = rsRute.RouteInfos.Where(rou => rou.OfukuKbn == "1").FirstOrDefault();
                    if (rosenRouteInfo != null && rosenRouteInfo.Sections != null && rosenRouteInfo.Sections.Count() > 0)
                    {
                        // ToList builds a new list from the registered array, so sections added
                        // below go into this list, not into the stored array.
                        rSRuteSections = rosenRouteInfo.Sections.ToList();
                    }
                }
                else if (roundTripKbn == ROUND_TRIP_RETURN)
                {
                    var rosenRouteInfo = rsRute.RouteInfos.Where(rou => rou.OfukuKbn == "2").FirstOrDefault();
                    if (rosenRouteInfo != null && rosenRouteInfo.Sections != null && rosenRouteInfo.Sections.Count() > 0)
                    {
                        rSRuteSections = rosenRouteInfo.Sections.ToList();
                    }
                }
                //追加した行程のセクション情報を取得
                if (rSRuteSections == null) { rSRuteSections = new List<RSRuteSection>(); }
            }
            //追加したセクション情報の取得
            int counter = 0;
            // counter is the item's index within dtaItems.Sections and is passed to
            // GetRSRuteHcTrain; it increases for every item, whether that item updates, adds or is
            // dropped.
            foreach (ItemsSection item in dtaItems.Sections)
            {
                //登録済みのセクション情報に同じ路線番号の情報が存在したら更新
                //存在しない場合は追加する
                if (rSRuteSections.Where(i => i.RosenNo == item.RosenNo).Count() != 0)
                {
                    // An existing section is rewritten only when its RosenNo equals both the
                    // item's RosenNo and DtaScrStt.RosenNo. Example: with sections 1 and 2
                    // registered and screen route 2, item 1 leaves section 1 unchanged, while item
                    // 2 rewrites section 2.
                    foreach (RSRuteSection rSRuteSection in rSRuteSections)
                    {
                        //画面遷移用日時として生成された共通関連.DtaScrSttのセットした路線の番号と
                        //登録されている経路情報の路線番号と同じ場合は以後の処理を行う
                        if (rSRuteSection.RosenNo == localDataStore.GetDataStore<DtaScrStt>().RosenNo
                            && rSRuteSection.RosenNo == item.RosenNo)
                        {
                            rSRuteSection.RosenNo = item.RosenNo;
                            rSRuteSection.DepartYYMMDD = item.DateTimeOfUse.Substring(0, 8);
                            rSRuteSection.DepartTHHMM = item.DateTimeOfUse.Substring(8, 4);
                            rSRuteSection.ArrivalTHHMM = item.DateTimeOfArrival.Substring(8, 4);
                            rSRuteSection.JEkiCd = item.JEkkiCd;
                            rSRuteSection.FromStationName = item.DepartEkiName;
                            rSRuteSection.KEkiCd = item.KEkiCd;
                            rSRuteSection.ToStationName = item.ArriveEkiName;
                            rSRuteSection.TrainKbn = item.TrainKbn;
                            // With no express-train use, HcTrain is cleared; continue only moves
                            // on to the next registered section.
                            if (dtaItems.STrainCnt == null || dtaItems.STrainCnt == 0)
                            {
                                rSRuteSection.HcTrain = null;
                                continue;
                            }
                            else
                            {
                                rSRuteSection.HcTrain = GetRSRuteHcTrain(item, dtaPHRslt, rSRuteSection, qRTicketExists, counter);
                            }
                        }
                    }
                }
                else
                {
                    //新規
                    RSRuteSection rSRuteSection = new RSRuteSection()
                    {
                        RosenNo = item.RosenNo,
                        DepartYYMMDD = item.DateTimeOfUse.Substring(0, 8),
                        DepartTHHMM = item.DateTimeOfUse.Substring(8, 4),
                        ArrivalTHHMM = item.DateTimeOfArrival.Substring(8, 4),
                        JEkiCd = item.JEkkiCd,
                        FromStationName = item.DepartEkiName,
                        KEkiCd = item.KEkiCd,
                        ToStationName = item.ArriveEkiName,
                        TrainKbn = item.TrainKbn,
                        HcTrain = dtaItems.STrainCnt == null || dtaItems.STrainCnt == 0 ? null : GetRSRuteHcTrain(item, dtaPHRslt, null, qRTicketExists, counter)
                    };

                    // In update mode, a new section is added only for the route the screen is
                    // editing (DtaScrStt.RosenNo), and other unmatched items are dropped; outside
                    // update mode, every unmatched item is added.
                    if (isUpdate &&
                        localDataStore.GetDataStore<DtaScrStt>().RosenNo == rSRuteSection.RosenNo) //行程の選択操作の状態
                    {
                        //画面から遷移して新規追加時による射影リストの更新に備えなければならない
                        rSRuteSections.Add(rSRuteSection);
                    }
                    else if (!isUpdate)
                    {
                        rSRuteSections.Add(rSRuteSection);
                    }
                }
                counter++;
            }

            //セクションインスタンスの並び順を路線No昇順に並び変え
            rSRuteSections.Sort((RSRuteSection a, RSRuteSection b) => a.RosenNo - b.RosenNo);

            //セクションデータの返却
            return rSRuteSections;
        }

        #endregion Original Methods
    }
}
