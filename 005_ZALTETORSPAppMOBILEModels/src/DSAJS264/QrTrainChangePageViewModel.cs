/*
 * Drives the DSAJS264 train-change list. Startup runs a server-date step in the model, whose
 * callback builds one row per reserved train section from the local data store. How the rows look
 * depends on the screen this one was entered from: DSAJS203, DSAJS108, or otherwise the DSAJS265
 * form. A static list, keyed by RosenNo, holds the replacement trains picked on DSAJS265 across
 * visits; it is reset on entry from DSAJS203 and on Back. Select and Next write request data
 * (DtaTrainsReq, DtaPHCond or DtaRCSeat), an operation log and DtaScrStt into the store, then
 * navigate on whether JoshahenkoKbn is "1". An AI-006 error offers a dialog that rolls the store
 * back and returns to the calling screen.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS105;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS203;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS265;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS264
{
    /// <summary>
    /// Most methods read DtaScrStt from the store each time instead of caching it, so a value
    /// written by SetDtaScrStt is seen by every later call in the same handler.
    /// </summary>
    public class QrTrainChangePageViewModel : BusinessViewModel
    {
        /// <summary>
        /// Keys registered in the constructor's command tables; the SELECT key is also passed to
        /// IsExecuteCommand and to the performance output.
        /// </summary>
        public const String BACK_BUTTON_CLICKED_PARAMETER = "BackButton_Clicked";
        public const String SELECT_BUTTON_CLICKED_PARAMETER = "SelectButton_Clicked";
        public const String NEXT_BUTTON_CLICKED_PARAMETER = "NextButton_Clicked";
        /// <summary>
        /// Event keys for the two startup steps: the first is raised in
        /// InitialProcessingStartAsync, the second from the model's callback once the server-date
        /// step reports back.
        /// </summary>
        public const String EVT_CALL_GET_SVDATE_INIT_PROCESS = "EVT_CallGetSvDateInitProcess";
        public const String EVT_CALLBACK_GET_SVDATE_PROCESS = "EVT_CallBackGetSvDateProcess";
        /// <summary>
        /// Operation-log names and values; SetOperationLogButton compares its argument with
        /// OPE_LOG_BACK_BUTTON to choose the back form, and any other argument is logged in the
        /// Next form.
        /// </summary>
        public const String OPE_LOG_BACK_BUTTON = "戻るボタン押下";
        public const String OPE_LOG_BACK_STRING = "戻る";
        public const String OPE_LOG_SELECT_BUTTON = "選択ボタン押下";
        public const String OPE_LOG_SELECT_STRING = "選択";
        public const String OPE_LOG_NEXT_BUTTON = "次へボタン押下";
        public const String OPE_LOG_NEXT_STRING = "次へ";
        /// <summary>
        /// Seat letters returned by GetSekiName, tried in order from A to F.
        /// </summary>
        private const String SEAT_ROW_SYMBOL_A = "A";
        private const String SEAT_ROW_SYMBOL_B = "B";
        private const String SEAT_ROW_SYMBOL_C = "C";
        private const String SEAT_ROW_SYMBOL_D = "D";
        private const String SEAT_ROW_SYMBOL_E = "E";
        private const String SEAT_ROW_SYMBOL_F = "F";
        /// <summary>
        /// Labels returned by GetGoshaSkbtName for the GoshaSkbt codes 01, 02, 03, 10 and 11
        /// respectively.
        /// </summary>
        public const String GOSHASKBT_NAME_1F = "１Ｆ";
        public const String GOSHASKBT_NAME_2F = "２Ｆ";
        public const String GOSHASKBT_NAME_FLORE = "フロア";
        public const String GOSHASKBT_NAME_ASHITSU = "Ａ室";
        public const String GOSHASKBT_NAME_BSHITSU = "Ｂ室";
        /// <summary>
        /// Icon files chosen when a row's TrainIcon is "1" or "2" respectively.
        /// </summary>
        public const String TRAINICON_SHINKANSEN = "shinkansen_2.png";
        public const String TRAINICON_TRAIN = "train_2.png";
        /// <summary>
        /// Dialog return values given to the error dialog in BusinessErrorHandlingProcess and
        /// matched in DialogResult; each rolls the store back and reopens the screen named in its
        /// constant.
        /// </summary>
        private const Int32 CUSTOM_RETURN_BTN_VALUE_DSAJS203 = 9203;
        private const Int32 CUSTOM_RETURN_BTN_VALUE_DSAJS265 = 9265;
        private const Int32 CUSTOM_RETURN_BTN_VALUE_DSAJS108 = 9108;
        public const String TRAIN_GO = "号";
        /// <summary>
        /// Time part appended to the reservation's yyyyMMdd prefix in SetDtaPHCond, giving a search
        /// start of yyyyMMdd050000.
        /// </summary>
        public const String JOUSYATIMEOFUSE_HHMMSS = "050000";

        /// <summary>
        /// Created in InitializeAsync and nulled in Dispose, so it holds a model only between those
        /// two calls.
        /// </summary>
        private QrTrainChangePageModel _modelInstance;
        /// <summary>
        /// Display rows built from the reservation sections by SetShowScreenEntity; all three
        /// SetShowScreenFrom builders iterate it, so ShowTrainChangeScreen fills it before choosing
        /// a builder.
        /// </summary>
        private List<ShowScreenEntity> _showScreenEntitie = new();
        /// <summary>
        /// Backing collection bound to the list; ShowTrainChangeScreen replaces it as a whole
        /// through EntScreenData rather than editing rows in place.
        /// </summary>
        private ObservableCollection<QrTrainChangePageEntity> _entScreenData = new();
        /// <summary>
        /// Back and Next are registered through the button table with handlers that take no
        /// argument; Select is built as a separate Command because it needs the tapped row entity
        /// as its parameter.
        /// </summary>
        public QrTrainChangePageViewModel(INavigationService navigationService) : base(navigationService, true)
        {
            // Screen id written into operation logs as ScreenName and stored as TransitionParent
            // when this screen navigates away.
            ViewModelScreenId = "DSAJS264";
            // 画面ボタン処理
            AddCommandFunctionTable(EVT_CALL_GET_SVDATE_INIT_PROCESS, EVT_CallGetSvDateInitProcess);
            AddCommandFunctionTable(EVT_CALLBACK_GET_SVDATE_PROCESS, EVT_CallBackGetSvDateProcess);
            AddCommandFunctionTableBtn(BACK_BUTTON_CLICKED_PARAMETER, BackButton_Clicked);
            AddCommandFunctionTableBtn(NEXT_BUTTON_CLICKED_PARAMETER, NextButton_Clicked);
            SelectButtonCommand = new Command<QrTrainChangePageEntity>(async arg => await SelectButton_Clicked(arg));
        }

        /// <summary>
        /// Binds the model to this view model before the base initialization runs; every later use
        /// of _modelInstance, including the retry in DialogResult, depends on this call.
        /// </summary>
        public override Task InitializeAsync(object? navigationData)
        {
            // ViewModelとModelを接続する
            _modelInstance = new QrTrainChangePageModel(this, ViewModelScreenId);

            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// Only the first startup event is raised here; the list is built later, when the model's
        /// callback raises the second event.
        /// </summary>
        public override Task InitialProcessingStartAsync()
        {
            // サーバー日付取得処理を呼び出し
            ViewModelSelfEvent(EVT_CALL_GET_SVDATE_INIT_PROCESS);

            // 基底クラスを呼び出す
            return base.InitialProcessingStartAsync();
        }

        /// <summary>
        /// 端末の戻るボタン押下時の処理
        /// </summary>
        /// <returns>true...戻る　false...戻らない</returns>
        public override bool OnBackKeyPressed()
        {
            // 呼び出し元画面が表示状態なら処理実行
            if (PageIsVisible)
            {
                // The hardware back key runs the same routine as the on-screen back button,
                // dispatched through the application dispatcher; when the page is not visible
                // nothing is dispatched and only the base result is returned.
                Microsoft.Maui.Controls.Application.Current.Dispatcher.Dispatch(async () => await BackButton_Clicked());
            }

            // 戻る無効、基底元処理を呼出し
            return base.OnBackKeyPressed();
        }

        #region UI操作

        /// <summary>
        /// Bound per row, so the command receives the row entity that was tapped.
        /// </summary>
        public ICommand SelectButtonCommand { get; private set; }

        /// <summary>
        /// Private backing storage so the public setter below can raise change notification.
        /// </summary>
        private bool _isEnabledNextButton { get; set; }

        // 次へボタンの有効無効
        public bool IsEnabledNextButton
        {
            get { return _isEnabledNextButton; }
            set
            {
                _isEnabledNextButton = value;
                // Raised on every set even when the value is unchanged; the builders assign it
                // once per row.
                OnPropertyChanged(nameof(IsEnabledNextButton));
            }
        }

        public ObservableCollection<QrTrainChangePageEntity> EntScreenData
        {
            get => _entScreenData;
            set
            {
                // Replacing the collection raises a single change notification for the whole list.
                _entScreenData = value;
                OnPropertyChanged(nameof(EntScreenData));
            }
        }

        #endregion
        #region 初期起動・終了

        /// <summary>
        /// サーバー日付取得処理  CallBack
        /// </summary>
        private void CallBackGetServerBusinessDateProcessing()
        {
            // CallBackGetSvDateProcess()呼出し
            ViewModelSelfEvent(EVT_CALLBACK_GET_SVDATE_PROCESS);
        }

        /// <summary>
        /// 初期処理
        /// </summary>
        /// <returns></returns>
        private async Task EVT_CallGetSvDateInitProcess()
        {
            // サーバー日付取得処理
            _modelInstance.BusinessInitializationProcessing(CallBackGetServerBusinessDateProcessing);

            // The model is given the callback that raises the second startup event, and the screen
            // is built on that path; this delay is the method's only await.
            await Task.Delay(1);
        }

        /// <summary>
        /// 初期処理
        /// </summary>
        /// <returns></returns>
        private async Task EVT_CallBackGetSvDateProcess()
        {
            // 画面クリア処理
            ClearTrainListBackUp();

            // 選択した列車一覧のバックアップ
            SelectTrainListBackUp();

            // 変更列車一覧画面
            ShowTrainChangeScreen();

            // 初回通信完了
            InitializeCommunicationCompleted(false, false);

            // パフォーマンス測定デバッグ出力
            PerformanceMeasurementDebugWriteLine();
            // The steps above run in a fixed order: the backup is reset first when entering from
            // DSAJS203, then a train returned from DSAJS265 is merged in, and only then does
            // ShowTrainChangeScreen read the backup to draw the rows.
            await Task.Delay(1);
        }

        /// <summary>
        /// 画面クリア処理
        /// </summary>
        private void ClearTrainListBackUp()
        {
            // 今回遷移元がQR変更内容選択画面の場合
            if (localDataStore.GetDataStore<DtaScrStt>().TransitionParent.Equals("DSAJS203"))
            {
                // The static backup is replaced with an empty list, so a fresh start from DSAJS203
                // shows every row with its reserved train; entries from other parents survive into
                // later visits.
                _bkNADtilSection = new List<NADtilSection>();
            }
        }

        /// <summary>
        /// 選択した列車一覧のバックアップ
        /// </summary>
        private void SelectTrainListBackUp()
        {
            // Reads the train search result left in the store; only when it holds a trains array
            // is anything merged or reset.
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtaTrainsResult? dtaTrainsResult = localDataStore.GetDataStore<DtaTrainsResult>();

            if (dtaTrainsResult != null && dtaTrainsResult.Trains != null)
            {
                // Only a return from DSAJS265 updates the backup; for other parents the result is
                // just discarded below.
                if (dtaScrStt.TransitionParent == "DSAJS265")
                {
                    // Keeps one backup entry per RosenNo: the first train of the result is added
                    // for a new RosenNo or replaces the existing entry. Example: the backup holds
                    // RosenNo 1 and 2 and DtaScrStt.RosenNo is 2, so FindIndex gives 1 and that
                    // slot is overwritten.
                    if (!_bkNADtilSection.Any(item => item.RosenNo == dtaScrStt.RosenNo))
                    {
                        _bkNADtilSection.Add(SetNADtilSection(dtaTrainsResult.Trains.FirstOrDefault()));
                    }
                    else
                    {
                        var index = _bkNADtilSection.FindIndex(item => item.RosenNo == dtaScrStt.RosenNo);
                        _bkNADtilSection[index] = SetNADtilSection(dtaTrainsResult.Trains.FirstOrDefault());
                    }
                }

                // The result is reset to an empty object whatever the parent, so the same train is
                // not merged again the next time this screen starts.
                localDataStore.SetDataStore(new DtaTrainsResult());
            }
        }

        #endregion
        #region 画面表示処理

        /// <summary>
        /// 変更列車一覧画面の表示
        /// </summary>
        private void ShowTrainChangeScreen()
        {
            // QR公開認証データ作成 戻り値
            var resQrNinshoKanri = SubFunction.BizComParts56_GetQrAuthCheckStructureList(localDataStore.GetDataStore<DtaNadtil>(), GetNADtilReservationOfukuKbn());

            // Sections of the reservation whose OfukuKbn matches the round-trip setting; the QR
            // auth list above is built with the same OfukuKbn, so SetShowScreenEntity joins
            // matching data.
            var sections = GetNADtilReservation().Sections;

            // Must run before a builder is chosen, since each builder iterates _showScreenEntitie.
            _showScreenEntitie = SetShowScreenEntity(sections, resQrNinshoKanri);

            var TransitionParent = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;
            // The builder follows the screen that opened this one; DSAJS203 and DSAJS108 have
            // their own, and any other parent, DSAJS265 included, gets the DSAJS265 form.
            if (TransitionParent.Equals("DSAJS203"))
            {
                EntScreenData = SetShowScreenFromDSAJS203();
            }
            else if (TransitionParent.Equals("DSAJS108"))
            {
                EntScreenData = SetShowScreenFromDSAJS108();
            }
            else
            {
                EntScreenData = SetShowScreenFromDSAJS265();
            }
        }

        /// <summary>
        /// 変更列車一覧画面表示エンティティの設定
        /// </summary>
        /// <param name="nADtilSections"></param>
        /// <returns></returns>
        private List<ShowScreenEntity> SetShowScreenEntity(NADtilSection[] nADtilSections, QrNinshoKanri[] qrNinshoKanris)
        {
            // 変更列車一覧画面表示エンティティへの設定
            List<ShowScreenEntity> showScreenEntitie = new List<ShowScreenEntity>();

            // A null section array yields an empty list, so the screen shows no rows.
            if (nADtilSections != null)
            {
                foreach (var data in nADtilSections)
                {
                    // 変更列車一覧画面エンティティを生成し、取得したデータを設定する
                    ShowScreenEntity showScreenEntity = new ShowScreenEntity();
                    showScreenEntity.JekiCd = data.JekiCd;
                    showScreenEntity.KekiCd = data.KekiCd;
                    showScreenEntity.Train = data.Train;
                    showScreenEntity.Facility = data.Facility;
                    showScreenEntity.Frame = data.Frame;
                    showScreenEntity.ZoHyoji = data.ZoHyoji;
                    showScreenEntity.Tokudane = data.Tokudane;
                    showScreenEntity.PointFlg = data.PointFlg;
                    showScreenEntity.ShatanShao = data.ShatanShao;
                    showScreenEntity.PointKakutei = data.PointKakutei;
                    showScreenEntity.WaribikiBunrui = data.WaribikiBunrui;
                    showScreenEntity.RyoukinWaribiki = data.RyoukinWaribiki;
                    showScreenEntity.RyoukinKikakucd = data.RyoukinKikakucd;
                    showScreenEntity.SeigyoCd = data.SeigyoCd;
                    showScreenEntity.RiyouPoint = data.RiyouPoint;
                    showScreenEntity.GetYPointCreOtona = data.GetYPointCreOtona;
                    showScreenEntity.GetYPointCreKodomo = data.GetYPointCreKodomo;
                    showScreenEntity.HakkenNyujyoFlg = data.HakkenNyujyoFlg;
                    showScreenEntity.MuryoKbn = data.MuryoKbn;
                    showScreenEntity.DanRetsu = data.DanRetsu;
                    showScreenEntity.MadoTsu = data.MadoTsu;
                    showScreenEntity.SeatCondition1 = data.SeatCondition1;
                    showScreenEntity.PnrNo = data.PnrNo;
                    showScreenEntity.RosenNo = data.RosenNo;
                    showScreenEntity.RosenNoS = data.RosenNoS;
                    showScreenEntity.RosenNoE = data.RosenNoE;
                    showScreenEntity.ReshaNo = data.ReshaNo;
                    showScreenEntity.KippuKbn = data.KippuKbn;
                    showScreenEntity.TrainIcon = data.TrainIcon;
                    showScreenEntity.ReshaSbtKanji = data.ReshaSbtKanji;
                    showScreenEntity.TrainMei = data.TrainMei;
                    showScreenEntity.DepartEki = data.DepartEki;
                    showScreenEntity.ArrivalEki = data.ArrivalEki;
                    showScreenEntity.DateTimeOfUse = data.DateTimeOfUse;
                    showScreenEntity.DateTimeOfArrival = data.DateTimeOfArrival;
                    showScreenEntity.SetsubiIcon = data.SetsubiIcon;
                    showScreenEntity.ZasekiSbtNm = data.ZasekiSbtNm;
                    showScreenEntity.WbSbt = data.WbSbt;
                    showScreenEntity.NumOfPassengers = data.NumOfPassengers;
                    showScreenEntity.Price = data.Price;
                    showScreenEntity.GetPoint = data.GetPoint;
                    showScreenEntity.JoseiSeki = data.JoseiSeki;
                    showScreenEntity.Seats = data.Seats;
                    // The auth entry is matched on both ends of the section, RosenNoB against
                    // RosenNoS and RosenNoE against RosenNoE. With no match KaishiFlg stays null,
                    // which the builders and GetCommentSetting treat like any value other than
                    // "1", so that row shows the not-changeable message without a select button.
                    var qrNinshoKanri = qrNinshoKanris.FirstOrDefault(x => x.RosenNoB == data.RosenNoS && x.RosenNoE == data.RosenNoE);
                    showScreenEntity.KaishiFlg = qrNinshoKanri?.KaishiFlg;

                    showScreenEntitie.Add(showScreenEntity);
                }
            }

            return showScreenEntitie;
        }

        #endregion
        #region ボタン制御処理


        /// <summary>
        /// 端末の戻るボタン押下時の処理
        /// </summary>
        /// <returns></returns>
        private async Task BackButton_Clicked()
        {
            // データストアの退避
            localDataStore.BackupDataStore();

            // 戻る時の処理
            BackProccess();

            // QR変更内容選択画面に遷移
            // QR変更内容選択画面から遷移時のみ、退避したデータを使用するため、DataStoreをRollBackしない
            await navigationService.NavigateChangeModalViewAsync<SelectChangeContentPageViewModel>();
        }

        /// <summary>
        /// 選択ボタン押下時の処理
        /// </summary>
        /// <returns></returns>
        private async Task SelectButton_Clicked(QrTrainChangePageEntity arg)
        {
            // When the base guard refuses this press, nothing is backed up, logged or stored and
            // no navigation happens.
            if (!IsExecuteCommand(SELECT_BUTTON_CLICKED_PARAMETER, 0.5))
            {
                return;
            }

            // パフォーマンス測定デバック出力
            PerformanceMeasurementCommandButton(SELECT_BUTTON_CLICKED_PARAMETER);

            // データストアの退避
            localDataStore.BackupDataStore();

            // 情報変更対応の場合、DtaTrainsReqを設定
            if (CheckJoshahenkoKbn())
            {
                // Only when JoshahenkoKbn is "1" is a train search request built for the tapped
                // row; the seat-map path needs none.
                SetDtaTrainsReq(arg);
            }

            // 操作ログ情報_選択ボタン押下ログ作成
            SetOperationLogSelectButton(arg);

            // DtaScrStt
            string screenId = CheckJoshahenkoKbn() ? "DSAJS265" : "DSAJS108";
            // The log is written before DtaScrStt changes, so its PrevScreenName still names the
            // screen this one was entered from. SetDtaScrStt then stores this screen as parent and
            // the row's RosenNo, which SelectTrainListBackUp uses as the backup key on return from
            // DSAJS265.
            SetDtaScrStt(screenId, arg.RosenNo);

            // SetDtaScrStt does not touch JoshahenkoKbn, so the three checks in this method give
            // the same answer.
            if (CheckJoshahenkoKbn())
            {
                await navigationService.NavigateChangeModalViewAsync<QrChangeTrainListPageViewModel>();
            }
            else
            {
                await navigationService.NavigateChangeModalViewAsync<SeatMapPageViewModel>();
            }
        }

        /// <summary>
        /// 次へボタン押下時の処理
        /// </summary>
        /// <returns></returns>
        private async Task NextButton_Clicked()
        {
            // データストアの退避
            localDataStore.BackupDataStore();

            // インテリジェント経路探索データ又は座席位置データを作成
            if (CheckJoshahenkoKbn())
            {
                // インテリジェント経路探索データ作成
                SetDtaPHCond();
            }
            else
            {
                // 座席位置指定（乗継）データ
                SetDtaRCSeat();
            }

            // 操作ログ情報_次へボタン押下ログ作成
            SetOperationLogButton(OPE_LOG_NEXT_BUTTON);

            // DtaScrStt
            string screenId = CheckJoshahenkoKbn() ? "DSAJS105" : "DSAJS172";
            // As in Select, the log is written before the parent is overwritten; no RosenNo is
            // passed here, so DtaScrStt keeps whatever RosenNo it already holds.
            SetDtaScrStt(screenId);

            // JoshahenkoKbn "1" leads to the route search result screen with the DtaPHCond built
            // above; any other value leads to the confirmation screen with the updated DtaRCSeat.
            if (CheckJoshahenkoKbn())
            {
                await navigationService.NavigateChangeModalViewAsync<RouteSearchResultPageViewModel>();
            }
            else
            {
                await navigationService.NavigateChangeModalViewAsync<QRConfirmSubscriptionPageViewModel>();
            }
        }

        #endregion
        #region ダイアログ制御処理

        /// <summary>
        /// ダイアログの戻り値取得
        /// </summary>
        /// <param name="pos">ダイアログの戻り値</param>
        public override void DialogResult(int pos)
        {
            // The custom values come from the error dialog opened in BusinessErrorHandlingProcess.
            // Value 6 is the retry button offered when the parent was DSAJS167; it reruns the
            // startup request, and the list is rebuilt through the same callback.
            switch (pos)
            {
                // 変更列車一覧遷移処理
                case CUSTOM_RETURN_BTN_VALUE_DSAJS265:

                    // データストアを戻す
                    localDataStore.RollBackDataStore();

                    // 変更列車一覧へ遷移
                    navigationService.NavigateChangeModalViewAsync<QrChangeTrainListPageViewModel>();
                    break;
                    
                // QR席選択座席図遷移処理
                case CUSTOM_RETURN_BTN_VALUE_DSAJS108:

                    // データストアを戻す
                    localDataStore.RollBackDataStore();

                    // QR席選択座席図へ遷移
                    navigationService.NavigateChangeModalViewAsync<SeatMapPageViewModel>();
                    break;

                // QR変更内容選択遷移処理
                case CUSTOM_RETURN_BTN_VALUE_DSAJS203:

                    // データストアを戻す
                    localDataStore.RollBackDataStore();

                    // QR変更内容選択へ遷移
                    navigationService.NavigateChangeModalViewAsync<SelectChangeContentPageViewModel>();
                    break;

                case 6:

                    // 再試行時の処理
                    _modelInstance.BusinessInitializationProcessing(CallBackGetServerBusinessDateProcessing);
                    break;

                default :
                    // Any value not handled above is passed to the base class.
                    base.DialogResult(pos);
                    break;
            }
        }
        #endregion

        #region "共通"

        /// <summary>
        ///  ビジネス固有のエラー処理を行います。
        /// </summary>
        /// <param name="webApiErrorCode">DTCINFOレコードのエラーID(NULL時は-1)※0未満はWebApiエラー</param>
        protected override void BusinessErrorHandlingProcess(int webApiErrorCode, String apiKey)
        {
            // Only API key AI-006 with code -101 gets a screen-specific dialog; every other error
            // goes to the base handler. The dialog's first button returns to the calling screen,
            // chosen from TransitionParent.
            if (apiKey == "AI-006")
            {
                if (webApiErrorCode == -101)
                {
                    // 遷移元IDの取得
                    var TransitionParent = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;

                    // These defaults stay when TransitionParent matches none of the four cases
                    // below, giving button value 0 and an empty label.
                    int btnId = 0;
                    string strBtn = string.Empty;
                    if (TransitionParent == "DSAJS203")
                    {
                        btnId = CUSTOM_RETURN_BTN_VALUE_DSAJS203;
                        strBtn = "変更内容選択画面に戻る";
                    }
                    else if (TransitionParent == "DSAJS265")
                    {
                        btnId = CUSTOM_RETURN_BTN_VALUE_DSAJS265;
                        strBtn = "変更列車一覧画面に戻る";
                    }
                    else if (TransitionParent == "DSAJS108")
                    {
                        btnId = CUSTOM_RETURN_BTN_VALUE_DSAJS108;
                        strBtn = "座席選択画面に戻る";
                    }
                    else if (TransitionParent == "DSAJS167")
                    {
                        // DSAJS167 gets a retry button valued 6 instead of a return, which
                        // DialogResult handles by rerunning initialization.
                        btnId = 6;
                        strBtn = "再試行";
                    }

                    // 遷移元IDによる処理分岐にて共通の戻り値を設定して共通モーダルを表示
                    base.BusinessErrornDialog_TimeOut(strBtn, "ホーム画面に戻る", btnId, 1);
                }
                else
                {
                    // エラー処理
                    base.BusinessErrorHandlingProcess(webApiErrorCode, apiKey);
                }
            }
            else
            {
                // エラー処理
                base.BusinessErrorHandlingProcess(webApiErrorCode, apiKey);
            }
        }

        /// <summary>
        /// 画面終了時の処理
        /// </summary>
        public override void Dispose()
        {
            // モデルクラスの解放
            _modelInstance?.Dispose();
            _modelInstance = null;

            // foreach でループを回して ClearProperty を呼び出し
            foreach (var entity in _entScreenData)
            {
                // Each row's properties are cleared before the collection itself is emptied and
                // dropped.
                ClearProperty(entity);
            }
            // バインディングされたプロパティをクリア
            _entScreenData?.Clear();
            _entScreenData = null;

            // foreach でループを回して ClearProperty を呼び出し
            foreach (var showScreenEntity in _showScreenEntitie)
            {
                // The display rows built from the sections are cleared the same way as the bound
                // rows.
                ClearProperty(showScreenEntity);
            }
            // バインディングされたプロパティをクリア
            _showScreenEntitie?.Clear();
            _showScreenEntitie = null;

            // 親クラスの破棄処理を呼び出し
            base.Dispose();
        }

        /// <summary>
        /// 戻る時の処理
        /// </summary>
        private void BackProccess()
        {
            // データストアのクリア
            DataStoreClear();

            // 操作ログ情報_戻るボタン押下ログ作成
            SetOperationLogButton(OPE_LOG_BACK_BUTTON);

            // DtaScrStt
            SetDtaScrStt("DSAJS203");
        }

        /// <summary>
        /// データストアのクリア
        /// </summary>
        private void DataStoreClear()
        {
            // Resets the four request and result objects to empty instances, so leaving through
            // Back discards search and seat data built on this screen.
            localDataStore.SetDataStore(new DtaPHCond());
            localDataStore.SetDataStore(new DtaRCSeat());
            localDataStore.SetDataStore(new DtaTrainsReq());
            localDataStore.SetDataStore(new DtaTrainsResult());

            // 画面制御情報の列車番号をクリア
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // RosenNo is cleared but TransitionParent is kept, so the back-button log written
            // afterwards still reports the screen this one was entered from.
            dtaScrStt.RosenNo = null;
            localDataStore.SetDataStore(dtaScrStt);

            // 選択した列車一覧のバックアップをクリア
            _bkNADtilSection = new List<NADtilSection>();
        }

        #endregion

        #region "DataStore設定"

        /// <summary>
        /// Maps each ASCII digit to its full-width form, for example '7' to '７'; public and static,
        /// so a single instance is shared.
        /// </summary>
        public static Dictionary<char, char> numberDictionary = new Dictionary<char, char>
        {
            { '0', '０' },
            { '1', '１' },
            { '2', '２' },
            { '3', '３' },
            { '4', '４' },
            { '5', '５' },
            { '6', '６' },
            { '7', '７' },
            { '8', '８' },
            { '9', '９' }
        };
        /// <summary>
        /// Static, so the replacement trains survive navigating to DSAJS265 and back. Entries are
        /// keyed by RosenNo, at most one each, and the list is reset on entry from DSAJS203 and in
        /// DataStoreClear.
        /// </summary>
        private static List<NADtilSection> _bkNADtilSection = new List<NADtilSection>();

        /// <summary>
        /// 列車情報から変更列車番号を設定する
        /// </summary>
        /// <param name="trainInfo">列車番号にて検索した列車検索結果データ</param>
        /// <returns>変更列車番号</returns>
        private NADtilSection SetNADtilSection(TrainInfo trainInfo)
        {
            // 画面制御情報の取得
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // Builds a replacement section from the searched train. RosenNo comes from DtaScrStt
            // and is 0 when null, and both times use the boarding date with seconds 0 in
            // yyyyMMddHHmmss. Example: DepartTHH 9 and DepartTMM 5 give the date followed by
            // 090500. The arrival time is also built on the boarding date.
            return new NADtilSection()
            {
                RosenNo = dtaScrStt.RosenNo.GetValueOrDefault(),
                ReshaSbtKanji = trainInfo.TrainSbtName,
                TrainMei = trainInfo.LtrainName,
                DepartEki = trainInfo.DepartEki,
                ArrivalEki = trainInfo.ArrivalEki,
                DateTimeOfUse = new DateTime(trainInfo.JoshaYY, trainInfo.JoshaMM, trainInfo.JoshaDD, trainInfo.DepartTHH, trainInfo.DepartTMM, 0).ToString("yyyyMMddHHmmss"),
                DateTimeOfArrival = new DateTime(trainInfo.JoshaYY, trainInfo.JoshaMM, trainInfo.JoshaDD, trainInfo.ArriveTHH, trainInfo.ArriveTMM, 0).ToString("yyyyMMddHHmmss"),
                JekiCd = trainInfo.HekiCd,
                KekiCd = trainInfo.CekiCd,
                Train = new NADtilTrain
                {
                    Joge = trainInfo.Joge,
                    TrainName = trainInfo.TrainName,
                    TrainNo = trainInfo.TrainNo
                }
            };

        }

        /// <summary>
        /// お取替え対象選択
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<QrTrainChangePageEntity> SetShowScreenFromDSAJS203()
        {
            // Form used when entering from DSAJS203: every row shows its reserved train and times,
            // and Next is set disabled for each row built.
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            ObservableCollection<QrTrainChangePageEntity> qrTrainChangePageEntries = new ObservableCollection<QrTrainChangePageEntity>();

            foreach (var item in _showScreenEntitie)
            {
                QrTrainChangePageEntity QrTrainChangePageEntity = new QrTrainChangePageEntity();
                // A row cannot be chosen when its KaishiFlg is not "1", or when JoshahenkoKbn is
                // "2" and SetsubiSbt is "9". GetCommentSetting tests the same two conditions, so
                // the message text matches the hidden button. Rows that pass keep the entity's
                // default visibility.
                if (item.KaishiFlg != "1" || (dtaScrStt.JoshahenkoKbn == "2" && item.Facility.SetsubiSbt == "9"))
                {
                    // 情報対象外の場合、非表示
                    QrTrainChangePageEntity.IsVisibleNotChangeMessage = true;
                    QrTrainChangePageEntity.IsVisibleSelectButton = false;
                }
                // TrainIcon values other than "1" and "2" leave the icon and border at the
                // entity's defaults.
                if (item.TrainIcon.Equals("1"))
                {
                    // 新幹線
                    QrTrainChangePageEntity.KenshuIcon = TRAINICON_SHINKANSEN;
                    QrTrainChangePageEntity.BorderColor = (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustom#007002"];
                }
                else if (item.TrainIcon.Equals("2"))
                {
                    // 電車
                    QrTrainChangePageEntity.KenshuIcon = TRAINICON_TRAIN;
                    QrTrainChangePageEntity.BorderColor = (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustom#518AAF"];
                }
                QrTrainChangePageEntity.KenshuName = GetKenshuName(item);
                QrTrainChangePageEntity.TrainMei = item.TrainMei;
                QrTrainChangePageEntity.SenkuName = item.ReshaSbtKanji;
                QrTrainChangePageEntity.HatsuekiName = item.DepartEki;
                QrTrainChangePageEntity.ChakuekiName = item.ArrivalEki;
                QrTrainChangePageEntity.HatsujikokuDateTime = Functions.StringToDateTime(item.DateTimeOfUse);
                QrTrainChangePageEntity.ChakujikokuDateTime = Functions.StringToDateTime(item.DateTimeOfArrival);
                QrTrainChangePageEntity.RosenNo = item.RosenNo;
                QrTrainChangePageEntity.TrainIcon = item.TrainIcon;

                // DtaRCSeatとDtaNadtil.Passengersで使用 - 共通クラスへの受け渡し用データ
                QrTrainChangePageEntity.Facility.SetsubiSbt = item.Facility.SetsubiSbt;
                QrTrainChangePageEntity.Facility.GoshaSkbt = item.Facility.GoshaSkbt;
                QrTrainChangePageEntity.Facility.GcSkbt = item.Facility.GcSkbt;

                // DtaRCSeat - 共通クラスへの受け渡し用データ
                QrTrainChangePageEntity.JekiCd = item.JekiCd;
                QrTrainChangePageEntity.KekiCd = item.KekiCd;
                QrTrainChangePageEntity.Train.Joge = item.Train.Joge;
                QrTrainChangePageEntity.Train.TrainName = item.Train.TrainName;
                QrTrainChangePageEntity.Train.TrainNo = item.Train.TrainNo;

                // 施設情報の取得
                var resultFacilityIconFileNameAndTextName = new Functions.ResultFacilityIconFileNameAndTextName(item.Facility.SetsubiSbt, item.Facility.GcSkbt, item.Facility.KosituFutai);

                // SetsubiSbt "9" gives one detail line per passenger in DtaNadtil with the seat
                // area hidden; any other value gives one line per reserved seat with car, block
                // and seat.
                if (item.Facility.SetsubiSbt == "9")
                {
                    // 自動改札設備区分 9:自由席の場合
                    QrTrainChangePageEntity.SetsubiInfoEntScreenData = SetUnreservedSeat(item, resultFacilityIconFileNameAndTextName);
                }
                else
                {
                    // 自動改札設備区分 9:自由席以外の場合
                    QrTrainChangePageEntity.SetsubiInfoEntScreenData = SetNotUnreservedSeat(item, resultFacilityIconFileNameAndTextName);
                }

                // Assigned inside the loop, so with no sections the button keeps its earlier
                // state.
                IsEnabledNextButton = false;
                QrTrainChangePageEntity.NotChangeMessageText = GetCommentSetting(item);

                qrTrainChangePageEntries.Add(QrTrainChangePageEntity);
            }

            return qrTrainChangePageEntries;
        }

        /// <summary>
        /// 変更列車選択 - DSAJS265
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<QrTrainChangePageEntity> SetShowScreenFromDSAJS265()
        {
            // Default form, used when returning from DSAJS265 and for any parent other than
            // DSAJS203 and DSAJS108. Next is enabled when the backup holds at least one
            // replacement train, whichever row it belongs to.
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            ObservableCollection<QrTrainChangePageEntity> qrTrainChangePageEntries = new ObservableCollection<QrTrainChangePageEntity>();

            foreach (var item in _showScreenEntitie)
            {
                QrTrainChangePageEntity QrTrainChangePageEntity = new QrTrainChangePageEntity();
                if (item.KaishiFlg != "1" || (dtaScrStt.JoshahenkoKbn == "2" && item.Facility.SetsubiSbt == "9"))
                {
                    // 情報対象外の場合、非表示
                    QrTrainChangePageEntity.IsVisibleNotChangeMessage = true;
                    QrTrainChangePageEntity.IsVisibleSelectButton = false;
                }
                if (item.TrainIcon.Equals("1"))
                {
                    // 新幹線
                    QrTrainChangePageEntity.KenshuIcon = TRAINICON_SHINKANSEN;
                    QrTrainChangePageEntity.BorderColor = (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustom#007002"];
                }
                else if (item.TrainIcon.Equals("2"))
                {
                    // 電車
                    QrTrainChangePageEntity.KenshuIcon = TRAINICON_TRAIN;
                    QrTrainChangePageEntity.BorderColor = (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustom#518AAF"];
                }
                QrTrainChangePageEntity.KenshuName = GetKenshuName(item);
                QrTrainChangePageEntity.SenkuName = item.ReshaSbtKanji;
                QrTrainChangePageEntity.HatsuekiName = item.DepartEki;
                QrTrainChangePageEntity.ChakuekiName = item.ArrivalEki;
                QrTrainChangePageEntity.RosenNo = item.RosenNo;
                QrTrainChangePageEntity.TrainIcon = item.TrainIcon;

                // DtaRCSeatとDtaNadtil.Passengersで使用 - 共通クラスへの受け渡し用データ
                QrTrainChangePageEntity.Facility.SetsubiSbt = item.Facility.SetsubiSbt;
                QrTrainChangePageEntity.Facility.GoshaSkbt = item.Facility.GoshaSkbt;
                QrTrainChangePageEntity.Facility.GcSkbt = item.Facility.GcSkbt;

                // DtaRCSeat - 共通クラスへの受け渡し用データ
                QrTrainChangePageEntity.JekiCd = item.JekiCd;
                QrTrainChangePageEntity.KekiCd = item.KekiCd;
                QrTrainChangePageEntity.Train.Joge = item.Train.Joge;
                QrTrainChangePageEntity.Train.TrainName = item.Train.TrainName;
                QrTrainChangePageEntity.Train.TrainNo = item.Train.TrainNo;

                // 列車変更した場合
                if (_bkNADtilSection.Any(x => x.RosenNo == item.RosenNo))
                {
                    var backUpData = _bkNADtilSection.FirstOrDefault(x => x.RosenNo == item.RosenNo);
                    QrTrainChangePageEntity.TimeChangeTextColor = (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustom#0E5F94"];
                    QrTrainChangePageEntity.TrainMei = backUpData.TrainMei;
                    QrTrainChangePageEntity.HatsujikokuDateTime = Functions.StringToDateTime(backUpData.DateTimeOfUse);
                    QrTrainChangePageEntity.ChakujikokuDateTime = Functions.StringToDateTime(backUpData.DateTimeOfArrival);
                    QrTrainChangePageEntity.IsVisibleTimeChange = false;
                }
                else
                {
                    QrTrainChangePageEntity.TimeChangeTextColor = (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustom#222222"];
                    QrTrainChangePageEntity.TrainMei = item.TrainMei;
                    QrTrainChangePageEntity.HatsujikokuDateTime = Functions.StringToDateTime(item.DateTimeOfUse);
                    QrTrainChangePageEntity.ChakujikokuDateTime = Functions.StringToDateTime(item.DateTimeOfArrival);

                    // 施設情報の取得
                    var resultFacilityIconFileNameAndTextName = new Functions.ResultFacilityIconFileNameAndTextName(item.Facility.SetsubiSbt, item.Facility.GcSkbt, item.Facility.KosituFutai);

                    if (item.Facility.SetsubiSbt == "9")
                    {
                        // 自動改札設備区分 9:自由席の場合
                        QrTrainChangePageEntity.SetsubiInfoEntScreenData = SetUnreservedSeat(item, resultFacilityIconFileNameAndTextName);
                    }
                    else
                    {
                        // 自動改札設備区分 9:自由席以外の場合
                        QrTrainChangePageEntity.SetsubiInfoEntScreenData = SetNotUnreservedSeat(item, resultFacilityIconFileNameAndTextName);
                    }
                }

                // 列車変更一覧に 1件以上データが存在していれば
                IsEnabledNextButton = _bkNADtilSection.Count > 0;
                QrTrainChangePageEntity.NotChangeMessageText = GetCommentSetting(item);

                qrTrainChangePageEntries.Add(QrTrainChangePageEntity);
            }

            return qrTrainChangePageEntries;
        }

        /// <summary>
        /// 座席選択 - QR座席指定
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<QrTrainChangePageEntity> SetShowScreenFromDSAJS108()
        {
            // Form used when returning from the seat map. Where DtaRCSeat holds a seat choice for
            // a row's RosenNo, that row lists the chosen seats in the change color; otherwise it
            // lists the reserved seats or passengers.
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            ObservableCollection<QrTrainChangePageEntity> qrTrainChangePageEntries = new ObservableCollection<QrTrainChangePageEntity>();

            foreach (var item in _showScreenEntitie)
            {
                QrTrainChangePageEntity QrTrainChangePageEntity = new QrTrainChangePageEntity();
                if (item.KaishiFlg != "1" || (dtaScrStt.JoshahenkoKbn == "2" && item.Facility.SetsubiSbt == "9"))
                {
                    // 情報対象外の場合、非表示
                    QrTrainChangePageEntity.IsVisibleNotChangeMessage = true;
                    QrTrainChangePageEntity.IsVisibleSelectButton = false;
                }
                if (item.TrainIcon.Equals("1"))
                {
                    // 新幹線
                    QrTrainChangePageEntity.KenshuIcon = TRAINICON_SHINKANSEN;
                    QrTrainChangePageEntity.BorderColor = (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustom#007002"];
                }
                else if (item.TrainIcon.Equals("2"))
                {
                    // 電車
                    QrTrainChangePageEntity.KenshuIcon = TRAINICON_TRAIN;
                    QrTrainChangePageEntity.BorderColor = (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustom#518AAF"];
                }
                QrTrainChangePageEntity.KenshuName = GetKenshuName(item);
                QrTrainChangePageEntity.TrainMei = item.TrainMei;
                QrTrainChangePageEntity.SenkuName = item.ReshaSbtKanji;
                QrTrainChangePageEntity.HatsuekiName = item.DepartEki;
                QrTrainChangePageEntity.ChakuekiName = item.ArrivalEki;
                QrTrainChangePageEntity.HatsujikokuDateTime = Functions.StringToDateTime(item.DateTimeOfUse);
                QrTrainChangePageEntity.ChakujikokuDateTime = Functions.StringToDateTime(item.DateTimeOfArrival);
                QrTrainChangePageEntity.RosenNo = item.RosenNo;
                QrTrainChangePageEntity.TrainIcon = item.TrainIcon;

                // DtaRCSeatとDtaNadtil.Passengersで使用 - 共通クラスへの受け渡し用データ
                QrTrainChangePageEntity.Facility.SetsubiSbt = item.Facility.SetsubiSbt;
                QrTrainChangePageEntity.Facility.GoshaSkbt = item.Facility.GoshaSkbt;
                QrTrainChangePageEntity.Facility.GcSkbt = item.Facility.GcSkbt;

                // DtaRCSeat - 共通クラスへの受け渡し用データ
                QrTrainChangePageEntity.JekiCd = item.JekiCd;
                QrTrainChangePageEntity.KekiCd = item.KekiCd;
                QrTrainChangePageEntity.Train.Joge = item.Train.Joge;
                QrTrainChangePageEntity.Train.TrainName = item.Train.TrainName;
                QrTrainChangePageEntity.Train.TrainNo = item.Train.TrainNo;

                // 座席表示領域 - 施設情報の取得
                var resultFacilityIconFileNameAndTextName = new Functions.ResultFacilityIconFileNameAndTextName(item.Facility.SetsubiSbt, item.Facility.GcSkbt, item.Facility.KosituFutai);

                // 4.2 座席位置指定データが存在するかを確認する
                SetsubiInfomationEntity setsubiInfomationEntity = new SetsubiInfomationEntity();
                // CheckDtaRCSeat confirms a route for the current OfukuKbn, a section with this
                // RosenNo, and a train with seat selections, so the section lookup below finds
                // one.
                if (CheckDtaRCSeat(item))
                {
                    // 4.3 座席位置指定データ.列車別座席位置指定情報を列車ごとに走査
                    RCSeatSection RCSeatSections = GetRCSeatRouteInfo().Sections.FirstOrDefault(x => x.RosenNo == item.RosenNo);
                    // One detail line per seat selection; the car number and Zohyoji come from the
                    // section's train, and the block and letter from the selection. Example:
                    // BlockNo 5 with only CSeki true gives BanNo "5" and SekiNo "C".
                    foreach (var seatSelections in RCSeatSections.HcTrain.SeatSelections)
                    {
                        // 4.3.1 「乗車する施設区分」を機器情報（IC改札辞書.設定アイコンファイル名）を元に取得
                        // 4.3.2 取得した文言より施設情報を作成する
                        setsubiInfomationEntity = new SetsubiInfomationEntity();
                        setsubiInfomationEntity.SetsubiIcon = resultFacilityIconFileNameAndTextName.IconFileName;
                        setsubiInfomationEntity.SetsubiTitleText = resultFacilityIconFileNameAndTextName.TextName;
                        setsubiInfomationEntity.SetsubiSubText = resultFacilityIconFileNameAndTextName.SubText;

                        // 4.3.3 座席種別テキストを号車識別別の文言に更新する
                        setsubiInfomationEntity.SekisyuText = GetGoshaSkbtName(item.Facility.GoshaSkbt);
                        setsubiInfomationEntity.SeetChangeTextColor = (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["colorCustom#0E5F94"];
                        setsubiInfomationEntity.IsVisibleZohyoji = RCSeatSections.HcTrain.Zohyoji.Equals("1");
                        setsubiInfomationEntity.GousyaNo = RCSeatSections.HcTrain.GoshaNo.ToString();
                        setsubiInfomationEntity.BanNo = seatSelections.BlockNo.ToString();
                        setsubiInfomationEntity.SekiNo = GetSekiName(seatSelections);

                        // 座席情報を変更列車一覧画面表示データへ設定を行う
                        QrTrainChangePageEntity.SetsubiInfoEntScreenData.Add(setsubiInfomationEntity);
                    }
                }
                else
                {
                    // 4.2 00未登録
                    if (item.Facility.SetsubiSbt == "9")
                    {
                        // 自動改札設備区分 9:自由席の場合
                        QrTrainChangePageEntity.SetsubiInfoEntScreenData = SetUnreservedSeat(item, resultFacilityIconFileNameAndTextName);
                    }
                    else
                    {
                        // 自動改札設備区分 9:自由席以外の場合
                        QrTrainChangePageEntity.SetsubiInfoEntScreenData = SetNotUnreservedSeat(item, resultFacilityIconFileNameAndTextName);
                    }
                }

                // Next is enabled whenever DtaRCSeat holds any route info, independent of this
                // row.
                var dtaRCSeat = localDataStore.GetDataStore<DtaRCSeat>();
                // 列車変更一覧に 1件以上データが存在していれば
                IsEnabledNextButton = dtaRCSeat.RouteInfos != null;
                QrTrainChangePageEntity.NotChangeMessageText = GetCommentSetting(item);

                qrTrainChangePageEntries.Add(QrTrainChangePageEntity);
            }

            return qrTrainChangePageEntries;
        }

        /// <summary>
        /// 乗車する施設区分が自等自由席の場合の設備情報の設定
        /// </summary>
        /// <param name="showScreenEntity"></param>
        /// <param name="facility"></param>
        /// <returns></returns>
        private ObservableCollection<SetsubiInfomationEntity> SetUnreservedSeat(ShowScreenEntity showScreenEntity, Functions.ResultFacilityIconFileNameAndTextName facility)
        {
            // Gives one identical line per passenger in DtaNadtil rather than per seat, with the
            // seat area hidden; with no passenger list the result is empty.
            ObservableCollection<SetsubiInfomationEntity> setsubiInfomationEntries = new ObservableCollection<SetsubiInfomationEntity>();

            var nADtilPassengers = localDataStore.GetDataStore<DtaNadtil>().Passengers;
            if (nADtilPassengers == null)
            {
                return setsubiInfomationEntries;
            }
            foreach (var item in nADtilPassengers)
            {
                SetsubiInfomationEntity setsubiInfomationEntity = new SetsubiInfomationEntity();
                setsubiInfomationEntity.SetsubiIcon = facility.IconFileName;
                setsubiInfomationEntity.SetsubiTitleText = facility.TextName;
                setsubiInfomationEntity.SetsubiSubText = facility.SubText;
                setsubiInfomationEntity.SekisyuText = GetGoshaSkbtName(showScreenEntity.Facility.GoshaSkbt);
                setsubiInfomationEntity.IsVisibleSeatArea = false;

                setsubiInfomationEntries.Add(setsubiInfomationEntity);
            }

            return setsubiInfomationEntries;
        }

        /// <summary>
        /// 乗車する施設区分が自等自由席以外の場合の設備情報の設定
        /// </summary>
        /// <param name="showScreenEntity"></param>
        /// <param name="facility"></param>
        /// <returns></returns>
        private ObservableCollection<SetsubiInfomationEntity> SetNotUnreservedSeat(ShowScreenEntity showScreenEntity, Functions.ResultFacilityIconFileNameAndTextName facility)
        {
            // Gives one line per reserved seat of the section, using GsNo, BlockNo and Retsu; with
            // no seats the result is empty.
            ObservableCollection<SetsubiInfomationEntity> setsubiInfomationEntries = new ObservableCollection<SetsubiInfomationEntity>();

            if (showScreenEntity.Seats == null)
            {
                return setsubiInfomationEntries;
            }
            foreach (var seat in showScreenEntity.Seats)
            {
                SetsubiInfomationEntity setsubiInfomationEntity = new SetsubiInfomationEntity();
                setsubiInfomationEntity.SetsubiIcon = facility.IconFileName;
                setsubiInfomationEntity.SetsubiTitleText = facility.TextName;
                setsubiInfomationEntity.SetsubiSubText = facility.SubText;
                setsubiInfomationEntity.SekisyuText = GetGoshaSkbtName(showScreenEntity.Facility.GoshaSkbt);
                setsubiInfomationEntity.IsVisibleZohyoji = showScreenEntity.ZoHyoji.Equals("1");
                setsubiInfomationEntity.GousyaNo = seat.GsNo.ToString();
                setsubiInfomationEntity.BanNo = seat.BlockNo.ToString();
                setsubiInfomationEntity.SekiNo = seat.Retsu;

                setsubiInfomationEntries.Add(setsubiInfomationEntity);
            }

            return setsubiInfomationEntries;
        }

        /// <summary>
        /// 券種名の取得
        /// </summary>
        /// <param name="item">変更列車一覧画面表示エンティティ</param>
        /// <returns></returns>
        private string GetKenshuName(ShowScreenEntity item)
        {
            // Checked in priority order: TrainIcon "2" decides before the facility, then
            // SetsubiSbt "9" against any other value; the text is the app setting stored under the
            // chosen key.
            if (item.TrainIcon.Equals("2"))
            {
                return localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindQRConventionalTicket");
            }
            if (item.Facility.SetsubiSbt.Equals("9"))
            {
                return localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindUnreservedQRTicket");
            }
            if (!item.Facility.SetsubiSbt.Equals("9"))
            {
                return localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindReservedQRTicket");
            }
            return string.Empty;
        }

        /// <summary>
        /// NotChangeMessageText 変更不可メッセージの取得
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private string GetCommentSetting(ShowScreenEntity item)
        {
            // Returns the message for the first matching case: KaishiFlg not "1" gives 020023,
            // otherwise JoshahenkoKbn "2" with SetsubiSbt "9" gives 020024; selectable rows get an
            // empty string.
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // 情報非表示の列車 情報非表示 020023 切り替え対象外です。
            if (item.KaishiFlg != "1")
            {
                return localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020023");
            }

            // 変更内容が「指定席から自由席」かつ「切り替え直前」の場合
            else if (dtaScrStt.JoshahenkoKbn == "2" && item.Facility.SetsubiSbt == "9")
            {
                return localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020024");
            }
            return string.Empty;
        }

        /// <summary>
        /// 「座席位置指定データDtaRCSeat」の存在をチェック
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private bool CheckDtaRCSeat(ShowScreenEntity item)
        {
            // 3.1 座席位置指定（乗継）データDtaRCSeat存在チェック
            if (localDataStore.GetDataStore<DtaRCSeat>() == null)
            {
                return false;
            }

            // Route info for the current OfukuKbn; the checks that follow require a section with
            // the row's RosenNo and a train that carries seat selections, returning false at the
            // first level missing.
            var rcSeatRouteInfo = GetRCSeatRouteInfo();
            // 4.1 座席位置指定データ.座席位置指定情報に列車情報（列車番号：パラメーター通り9桁）が存在するかを確認する
            if (rcSeatRouteInfo.Sections == null || !rcSeatRouteInfo.Sections.Any(x => x.RosenNo == item.RosenNo))
            {
                return false;
            }
            var rcSeatSection = rcSeatRouteInfo.Sections.FirstOrDefault(x => x.RosenNo == item.RosenNo);

            if (rcSeatSection.HcTrain == null || rcSeatSection.HcTrain.SeatSelections == null)
            {
                return false;
            }
            return true;
        }
        #endregion
        #region "操作ログ作成・送信"
        /// <summary>
        /// 操作ログ情報_ボタン押下ログ作成
        /// </summary>
        /// <param name="eventButton">
        /// 操作ログ情報_ボタン押下対象ボタン 押下対象ボタン"戻る"、"次へ"
        /// </param>
        private void SetOperationLogButton(string eventButton)
        {
            // 遷移元IDの取得
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // DTCIFDATA設定
            OperationLog operationLog = new OperationLog();
            // Local time with milliseconds. Every caller writes this log before changing
            // DtaScrStt, so PrevScreenName still names the calling screen.
            operationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
            operationLog.PrevScreenName = dtaScrStt.TransitionParent;
            operationLog.ScreenName = ViewModelScreenId;

            // 操作ログ情報_ボタン押下ログ
            if (eventButton.Equals(OPE_LOG_BACK_BUTTON))
            {
                // 操作ログ情報_戻るボタン押下ログ作成スクリーンID
                operationLog.NextScreenName = "DSAJS203";
                operationLog.OperationName = OPE_LOG_BACK_BUTTON;
                operationLog.Param01 = OPE_LOG_BACK_STRING;
            }
            else
            {
                // 操作ログ情報_次へボタン押下ログ作成
                operationLog.NextScreenName = CheckJoshahenkoKbn() ? "DSAJS105" : "DSAJS172";
                // Any argument other than the back name is logged as Next, with the next screen
                // chosen from JoshahenkoKbn the same way NextButton_Clicked navigates.
                operationLog.OperationName = OPE_LOG_NEXT_BUTTON;
                operationLog.Param01 = OPE_LOG_NEXT_STRING;
            }

            // DataStoreから操作ログ格納EntityのDtcIfdataを取得
            var dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();
            // The new log replaces the one held in DtcIfdata, which is then written back to the
            // store.
            dtcIfdata.OperationLog = operationLog;
            // DataStoreへ上記操作エンティティをセット
            localDataStore.SetDataStore(dtcIfdata);
        }

        /// <summary>
        /// 操作ログ情報_選択ボタン押下ログ作成
        /// </summary>
        /// <param name="QrTrainChangePageEntity"></param>
        private void SetOperationLogSelectButton(QrTrainChangePageEntity QrTrainChangePageEntity)
        {
            // 遷移元IDの取得
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // DTCIFDATA設定
            OperationLog operationLog = new OperationLog();
            operationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
            operationLog.PrevScreenName = dtaScrStt.TransitionParent;
            operationLog.ScreenName = ViewModelScreenId;

            // 操作ログ情報_選択ボタン押下ログ
            operationLog.NextScreenName = CheckJoshahenkoKbn() ? "DSAJS265" : "DSAJS108";
            operationLog.OperationName = OPE_LOG_SELECT_BUTTON;
            operationLog.Param01 = OPE_LOG_SELECT_STRING;
            // The row's details are logged as text, with times formatted yyyyMMddHHmmss like the
            // section data.
            operationLog.Param02 = QrTrainChangePageEntity.RosenNo.ToString();
            operationLog.Param03 = QrTrainChangePageEntity.TrainIcon;
            operationLog.Param04 = QrTrainChangePageEntity.SenkuName;
            operationLog.Param05 = QrTrainChangePageEntity.TrainMei;
            operationLog.Param06 = QrTrainChangePageEntity.HatsuekiName;
            operationLog.Param07 = QrTrainChangePageEntity.ChakuekiName;
            operationLog.Param08 = QrTrainChangePageEntity.HatsujikokuDateTime.ToString("yyyyMMddHHmmss");
            operationLog.Param09 = QrTrainChangePageEntity.ChakujikokuDateTime.ToString("yyyyMMddHHmmss");
            operationLog.Param10 = QrTrainChangePageEntity.Facility.SetsubiSbt;
            operationLog.Param11 = QrTrainChangePageEntity.Facility.GoshaSkbt;
            operationLog.Param12 = QrTrainChangePageEntity.Facility.GcSkbt;

            // DataStoreから操作ログ格納EntityのDtcIfdataを取得
            var dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();
            dtcIfdata.OperationLog = operationLog;
            // DataStoreへ上記操作エンティティをセット
            localDataStore.SetDataStore(dtcIfdata);
        }

        #endregion

        #region 共通処理（遷移画面／リスト／変数）

        /// <summary>
        /// 乗車変更区分が情報変更かを判定
        /// </summary>
        /// <returns></returns>
        private bool CheckJoshahenkoKbn()
        {
            // True only for JoshahenkoKbn "1"; this is the switch between the route-search path
            // and the seat-map path in Select and Next.
            return localDataStore.GetDataStore<DtaScrStt>().JoshahenkoKbn.Equals("1");
        }

        /// <summary>
        /// 国内QR予約紐付け情報から往復区分に合う予約情報を取得
        /// </summary>
        /// <returns></returns>
        private NADtilReservation GetNADtilReservation()
        {
            // Returns a new empty reservation when the reservation list is absent; otherwise the
            // first one whose OfukuKbn matches, or null when none match.
            NADtilReservation nADtilReservation = new NADtilReservation();
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            if (dtaNadtil.Reservations != null)
            {
                nADtilReservation = dtaNadtil.Reservations.Where(x => x.OfukuKbn.Equals(GetNADtilReservationOfukuKbn())).FirstOrDefault();
            }
            return nADtilReservation;
        }

        /// <summary>
        /// 予約情報の往復区分を取得
        /// </summary>
        /// <returns>"1"...往路　"2"...復路</returns>
        private string GetNADtilReservationOfukuKbn()
        {
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // RoundTripKbn "1" or "2" selects OfukuKbn "1"; any other value, such as "3", selects
            // "2".
            if (dtaScrStt.RoundTripKbn.Equals("1") || dtaScrStt.RoundTripKbn.Equals("2"))
            {
                return "1";
            }
            return "2";
        }

        /// <summary>
        /// 座席位置指定データから往復区分に合う経路情報を取得
        /// </summary>
        /// <returns></returns>
        private RCSeatRouteInfo GetRCSeatRouteInfo()
        {
            // Same pattern for seat data: new empty route info when RouteInfos is absent,
            // otherwise the first route whose OfukuKbn matches, or null when none match.
            RCSeatRouteInfo rcSeatRouteInfo = new RCSeatRouteInfo();
            var dtaRCSeat = localDataStore.GetDataStore<DtaRCSeat>();
            if (dtaRCSeat.RouteInfos != null)
            {
                rcSeatRouteInfo = dtaRCSeat.RouteInfos.FirstOrDefault(item => item.OfukuKbn == GetRCSeatRouteInfoOfukuKbn());
            }
            return rcSeatRouteInfo;
        }

        /// <summary>
        /// 座席位置指定データの往復区分を取得
        /// </summary>
        /// <returns>null...片道　"1"...往路　"2"...復路</returns>
        private string? GetRCSeatRouteInfoOfukuKbn()
        {
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // Mapping for seat data and DtaPHCond.RoundTripType: RoundTripKbn "1" gives null, "2"
            // gives "1", anything else "2". With "1", only route infos whose OfukuKbn is null
            // match.
            if (dtaScrStt.RoundTripKbn.Equals("1"))
            {
                return null;
            }
            if (dtaScrStt.RoundTripKbn.Equals("2"))
            {
                return "1";
            }
            return "2";
        }

        /// <summary>
        /// 号車識別から表示名を取得
        /// </summary>
        /// <param name="goshaSkbt">号車識別</param>
        /// <returns></returns>
        private string GetGoshaSkbtName(string goshaSkbt)
        {
            // Unknown codes, null included, give an empty label.
            switch (goshaSkbt)
            {
                case "01":
                    return GOSHASKBT_NAME_1F;
                case "02":
                    return GOSHASKBT_NAME_2F;
                case "03":
                    return GOSHASKBT_NAME_FLORE;
                case "10":
                    return GOSHASKBT_NAME_ASHITSU;
                case "11":
                    return GOSHASKBT_NAME_BSHITSU;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 座席選択情報から席名を取得
        /// </summary>
        /// <param name="rCSeatSeatSelection">座席選択情報</param>
        /// <returns></returns>
        private string GetSekiName(RCSeatSeatSelection rCSeatSeatSelection)
        {
            string sekiName = string.Empty;
            // The first letter whose flag is true wins, from A to F; null flags count as false,
            // and with none set the result is empty.
            if (rCSeatSeatSelection.ASeki.GetValueOrDefault())
            {
                sekiName = SEAT_ROW_SYMBOL_A;
            }
            else if (rCSeatSeatSelection.BSeki.GetValueOrDefault())
            {
                sekiName = SEAT_ROW_SYMBOL_B;
            }
            else if (rCSeatSeatSelection.CSeki.GetValueOrDefault())
            {
                sekiName = SEAT_ROW_SYMBOL_C;
            }
            else if (rCSeatSeatSelection.DSeki.GetValueOrDefault())
            {
                sekiName = SEAT_ROW_SYMBOL_D;
            }
            else if (rCSeatSeatSelection.ESeki.GetValueOrDefault())
            {
                sekiName = SEAT_ROW_SYMBOL_E;
            }
            else if (rCSeatSeatSelection.FSeki.GetValueOrDefault())
            {
                sekiName = SEAT_ROW_SYMBOL_F;
            }
            return sekiName;
        }

        /// <summary>
        /// 画面制御情報_汎用.遷移元IDの設定
        /// </summary>
        /// <param name="screenId">変更対象："DSAJS203"、"DSAJS265"、"DSAJS108"</param>
        /// <param name="rosenNo">列車情報。列車番号：パラメーター通り9桁</param>
        private void SetDtaScrStt(string screenId, int? rosenNo = null)
        {
            // 画面制御情報の取得
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // Every listed id stores this screen as parent; DSAJS265 and DSAJS108 also store the
            // RosenNo passed in, which is null when omitted. An unlisted id changes nothing,
            // though the object is still written back.
            switch (screenId)
            {
                case "DSAJS203":
                case "DSAJS105":
                case "DSAJS172":
                    dtaScrStt.TransitionParent = ViewModelScreenId;
                    break;
                case "DSAJS265":
                case "DSAJS108":
                    dtaScrStt.TransitionParent = ViewModelScreenId;
                    dtaScrStt.RosenNo = rosenNo;
                    break;
            }
            localDataStore.SetDataStore(dtaScrStt);
        }

        /// <summary>
        /// 選択ボタン押下時の取得データで、DtaTrainsReqを設定
        /// </summary>
        /// <param name="qrTrainChangePageEntity"></param>
        private void SetDtaTrainsReq(QrTrainChangePageEntity qrTrainChangePageEntity)
        {
            // 画面制御情報の取得
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // 列車検索要求(改札)情報の取得
            DtaTrainsReq dtaTrainsReq = localDataStore.GetDataStore<DtaTrainsReq>();

            // 国内QR予約紐付け情報DTAs0004ﾚｽﾎﾟﾝｽの取得
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // 国内QR予約紐付け情報.申込券.Paymentから支払情報取得
            var nADtilPayment = dtaNadtil.Payments.FirstOrDefault(x => x.KiboNo == dtaNadtil.KiboNo);

            // 国内ＱＲ予約紐付け情報.申込券.Reservationsから予約情報取得
            NADtilReservation nADtilReservation = new NADtilReservation();
            // RoundTripKbn "3" takes the reservation with OfukuKbn "2"; any other value takes
            // OfukuKbn "1".
            if (dtaScrStt.RoundTripKbn == "3")
            {
                nADtilReservation = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "2");
            }
            else
            {
                nADtilReservation = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == "1");
            }

            // The section is found by the tapped row's RosenNo, and its times, stations and train
            // identity become the search request.
            NADtilSection nADtilSection = nADtilReservation.Sections.FirstOrDefault(x => x.RosenNo == qrTrainChangePageEntity.RosenNo);
            dtaTrainsReq.DateTimeOfUse = nADtilSection.DateTimeOfUse;
            dtaTrainsReq.DateTimeOfArrival = nADtilSection.DateTimeOfArrival;
            dtaTrainsReq.JekiCd = nADtilSection.JekiCd;
            dtaTrainsReq.KekiCd = nADtilSection.KekiCd;
            dtaTrainsReq.Joge = nADtilSection.Train.Joge;
            dtaTrainsReq.TrainName = nADtilSection.Train.TrainName;
            dtaTrainsReq.TrainNo = nADtilSection.Train.TrainNo;
            // KaishiKbn is "1" only for RoundTripKbn "1"; every other value gives "2".
            if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn.Equals("1"))
            {
                dtaTrainsReq.KaishiKbn = "1";
            }
            else
            {
                dtaTrainsReq.KaishiKbn = "2";
            }
            // Payment flags come from the payment whose KiboNo equals the KiboNo on the
            // reservation data.
            dtaTrainsReq.KansenFlg = nADtilPayment.KansenFlg;
            dtaTrainsReq.KosokuJogaiFlg = nADtilPayment.KosokuJogaiFlg;
            dtaTrainsReq.ZairaiFlg = nADtilPayment.ZairaiFlg;

            // DBへ上記CreateDataをセット
            localDataStore.SetDataStore(dtaTrainsReq);
        }

        /// <summary>
        /// 次へボタン押下時の取得データで、インテリジェント経路探索重データを設定
        /// </summary>
        private void SetDtaPHCond()
        {
            // インテリジェント経路探索データ作成
            DtaPHCond dtaPHCond = new DtaPHCond();

            // 国内QR予約紐付け情報DTAs0004ﾚｽﾎﾟﾝｽの国内QR予約紐付け情報.申込券.Reservationsから予約情報取得
            NADtilReservation nADtilReservation = GetNADtilReservation();

            // 国内ＱＲ予約紐付け情報.申込券.Paymentから支払情報取得
            NADtilPayment nADtilPayment = localDataStore.GetDataStore<DtaNadtil>().Payments.FirstOrDefault();

            // 画面制御情報 往復区分
            dtaPHCond.RoundTripType = GetRCSeatRouteInfoOfukuKbn();

            // 切符は券面に無いので常にfalseでOK
            dtaPHCond.TicketOnlyFlg = false;
            // RoundTripType above uses the seat-data mapping, so it is null, "1" or "2"; the
            // forward-leg info further down is filled only for "2", that is for RoundTripKbn other
            // than "1" and "2". Passenger counts are copied only when present, otherwise Adult and
            // Child keep their defaults.
            if (nADtilReservation.NumOfPassengers != null)
            {
                // 国内QR予約紐付け情報（予約情報）_NumOfPassengers（スクリーンテーブル設計書(共通)_国内QR予約紐付け情報取得_レスポンス.md　参照）
                dtaPHCond.Adult = nADtilReservation.NumOfPassengers.AdultCnt;
                dtaPHCond.Child = nADtilReservation.NumOfPassengers.ChildCnt;
            }

            // 国内QR予約紐付け情報（予約情報）_DateTimeOfUse
            // 列車番号探索時、国内QR予約紐付け情報（予約情報）_DateTimeOfUse（日付のみ使用する）50000秒を元に探索を実施
            var jousyatimeofuse = nADtilReservation.DateTimeOfUse.Substring(0, 8);
            // Only the date part of the reservation's start is kept: its first eight characters
            // plus 050000, so the search starts at 05:00:00 on the boarding date rather than at
            // the booked time.
            jousyatimeofuse += JOUSYATIMEOFUSE_HHMMSS;
            dtaPHCond.JousyaTimeOfUse = jousyatimeofuse;

            // 国内QR予約紐付け情報（予約情報）_DepartEkiCd
            dtaPHCond.JEkiCd = nADtilReservation.DepartEkiCd;

            // 国内QR予約紐付け情報（予約情報）_DepartEki
            dtaPHCond.JEkiMei = nADtilReservation.DepartEki;

            // 国内QR予約紐付け情報（予約情報）_ArrivalEkiCd
            dtaPHCond.KEkiCd = nADtilReservation.ArrivalEkiCd;

            // 国内QR予約紐付け情報（予約情報）_ArrivalEki
            dtaPHCond.KEkiMei = nADtilReservation.ArrivalEki;

            // 画面制御情報.他特急列車点灯（情報変更対応のみ作成）
            dtaPHCond.HcKbn = "0";

            // 画面制御情報.一経路区分（情報変更対応のみ作成）
            dtaPHCond.SerchKbn = "2";

            // 初回探索済み
            dtaPHCond.ZtTrainFlg = false;

            // 他特急検索回数
            dtaPHCond.ZtTrainCnt = 0;

            // 東海道新幹線 東海道新幹線を列車指定探索に使用不可とする場合、falseとする
            dtaPHCond.TokaiKansenFlg = false;

            // 国内QR予約紐付け情報（乗車券支払情報）_KansenFlg
            dtaPHCond.KansenFlg = true;

            // 国内QR予約紐付け情報（乗車券支払情報）_KosokuJogaiFlg
            dtaPHCond.KosokuJogaiFlg = null;

            // 国内QR予約紐付け情報（乗車券支払情報）_ZairaiFlg
            dtaPHCond.ZairaiFlg = true;

            // 国内QR予約紐付け情報（乗車券支払情報）_LocalJogaiFlg
            dtaPHCond.LocalJogaiFlg = nADtilPayment.LocalJogaiFlg;

            // 希望数
            dtaPHCond.KiboCnt = 1;

            // 無料区分
            dtaPHCond.MuryoKbn = null;

            // 払戻指定
            dtaPHCond.HankanShitei = null;

            // 磁気予約指定
            dtaPHCond.JiYoyakuShitei = null;

            // 国内QR予約紐付け情報（予約情報）_WbSbt
            dtaPHCond.WbSbt = nADtilPayment.WbSbt;

            // 往路情報
            if (dtaPHCond.RoundTripType == "2")
            {
                //画面制御情報.往復区分が往復の場合
                dtaPHCond.ForwardInfo = new ForwardInfo();

                // 国内QR予約紐付け情報（予約情報）_DateTimeOfUse
                dtaPHCond.ForwardInfo.DateTimeOfUse = nADtilReservation.DateTimeOfUse;

                // 国内QR予約紐付け情報（予約情報）_DateTimeOfArrival
                dtaPHCond.ForwardInfo.DateTimeOfArrival = nADtilReservation.DateTimeOfArrival;

                // 国内QR予約紐付け情報（予約情報）_StartUriDay
                dtaPHCond.ForwardInfo.OuroStartUriDay = nADtilReservation.StartUriDay;

                // 往路指定
                dtaPHCond.ForwardInfo.OuroJiyoyakuFlg = false;
            }

            // 国内QR予約紐付け情報（申込券）_SyokaiKessaiDay
            dtaPHCond.SyokaiKessaiDay = nADtilPayment.SyokaiKessaiDay;

            // スルー持損
            dtaPHCond.MochiInf = null;

            // 快達指定
            dtaPHCond.KaitashiFlg = false;

            // 国際フラグ
            dtaPHCond.KaishiFlg = true;

            // ローカル利用フラグ
            dtaPHCond.LocalFlg = null;

            // 探索系統情報を作成する
            List<DirectSection> directSections = new List<DirectSection>();
            // Builds one DirectSection per reservation section, numbered TuBan 1, 2, 3 in section
            // order. A section with a backup entry takes its stations and train from the
            // replacement chosen on DSAJS265; the others keep the reserved ones. Example: three
            // sections with a backup only for the second give TuBan 1 and 3 from the reservation
            // and 2 from the backup.
            var cnt = 1;
            // 国内ＱＲ予約紐付け情報の予約情報.座席情報を走査
            foreach (var data in nADtilReservation.Sections)
            {
                // バックアップデータ内に同じ列車番号が存在する場合
                var bkData = _bkNADtilSection.FirstOrDefault(x => x.RosenNo == data.RosenNo);
                // Matched by RosenNo against the static backup, which holds at most one entry per
                // RosenNo.
                if (bkData != null)
                {
                    // 情報変更対応後の発駅、着駅コードを変更列車データ.座席位置指定データの内容を元に取得情報を設定する
                    directSections.Add(new DirectSection()
                    {
                        // 取得した今回座席位置指定探索行をインクリメントした値で設定
                        TuBan = cnt++,

                        // 列車番号探索の為、発着指定は指定なし
                        DsdepartekiCd = bkData.JekiCd,
                        DsarrivalekiCd = bkData.KekiCd,

                        // 列車指定データ.管内フラグ
                        KansenFlg = true,

                        // 列車指定データ.高速除外フラグ
                        KosokuJogaiFlg = null,

                        // 列車指定データ.在来フラグ
                        ZairaiFlg = true,

                        // 列車指定データ.ローカル除外フラグ
                        LocalJogaiFlg = null,

                        // 列車指定データ、1件のみ存在
                        Trains = new PHCondTrain[]
                        {
                            new PHCondTrain()
                            {
                                Joge = bkData.Train.Joge,
                                TrainName = bkData.Train.TrainName,
                                TrainNo = bkData.Train.TrainNo
                            }
                        }
                    });
                }
                else
                {
                    directSections.Add(new DirectSection()
                    {
                        // 取得した今回座席位置指定探索行をインクリメントした値で設定
                        TuBan = cnt++,

                        // 列車番号探索の為、発着指定は指定なし
                        DsdepartekiCd = data.JekiCd,
                        DsarrivalekiCd = data.KekiCd,

                        // 列車指定データ.管内フラグ
                        KansenFlg = true,

                        // 列車指定データ.高速除外フラグ
                        KosokuJogaiFlg = null,

                        // 列車指定データ.在来フラグ
                        ZairaiFlg = true,

                        // 列車指定データ.ローカル除外フラグ
                        LocalJogaiFlg = null,

                        // 列車指定データ、1件のみ存在
                        Trains = new PHCondTrain[]
                        {
                            new PHCondTrain()
                            {
                                Joge = data.Train.Joge,
                                TrainName = data.Train.TrainName,
                                TrainNo = data.Train.TrainNo
                            }
                        }
                    });
                }
            }

            // 計算範囲情報直近
            dtaPHCond.DirectSections = directSections.ToArray();

            // DTAPHCONDをセットし直す
            localDataStore.SetDataStore(dtaPHCond);
        }

        /// <summary>
        /// 次へボタン押下時の取得データで、座席位置指定データを設定
        /// </summary>
        private void SetDtaRCSeat()
        {
            // 国内QR予約紐付け情報DTAs0004ﾚｽﾎﾟﾝｽの国内QR予約紐付け情報.申込券.Reservationsから予約情報取得
            NADtilReservation nADtilReservation = GetNADtilReservation();

            // 座席位置指定データの取得
            DtaRCSeat dtaRCSeat = localDataStore.GetDataStore<DtaRCSeat>();

            // 変更前の座席位置指定データ
            var rcSeatSectionList = GetRCSeatRouteInfo()?.Sections?.ToList() ?? new List<RCSeatSection>();
            // Sections already held for the current direction are kept as they are. Each
            // reservation section that has no section with the same RosenNo and at least one seat
            // gets a new one, built from its first seat's car number. Its seat request and
            // selection stay unset except Zasekihojisitei "1".
            if (nADtilReservation.Sections != null)
            {
                // 国内ＱＲ予約紐付け情報の予約情報.座席情報を走査
                foreach (var item in nADtilReservation.Sections)
                {
                    // 座席位置指定情報の「列車番号」が座席選択した「列車ごとの列車番号」と同じものがなければ
                    if (!rcSeatSectionList.Any(x => x.RosenNo == item.RosenNo) && item.Seats != null && item.Seats.Length > 0)
                    {
                        // 座席情報の先頭を取得
                        NADtilSeat nADtilSeat = item.Seats.FirstOrDefault();
                        rcSeatSectionList.Add(new RCSeatSection()
                        {
                            // 設定値：0～9桁の列車番号
                            RosenNo = item.RosenNo,
                            HcTrain = new RCSeatHcTrain()
                            {
                                // 設定値：0～2
                                GoshaNo = nADtilSeat.GsNo,

                                // 固定値：null
                                Zohyoji = null,

                                // 固定値：指定なし
                                ZasekiKeishiki = null,

                                // 固定値：指定なし
                                ZasekiHairetsu = null,

                                // 固定値：指定なし
                                Kinkitu = null,

                                // 固定値：base64の指定なし
                                GoshaSkbt = null,
                                SeatRequest = new RCSeatSeatRequest()
                                {
                                    Disperse = null,
                                    Madotsu = null,
                                    Danretsu = null,
                                    Shatanshao = null,
                                    NiretsusekiFlg = null,
                                    Zasekihojisitei = "1",
                                },
                                SeatSelections = new RCSeatSeatSelection[]
                                {
                                    new RCSeatSeatSelection()
                                    {
                                        // 設定値を先頭の座席情報から設定
                                        GoshaNo = nADtilSeat.GsNo,

                                        // 設定値を取得
                                        BlockNo = null,
                                        ASeki = null,
                                        BSeki = null,
                                        CSeki = null,
                                        DSeki = null,
                                        ESeki = null,
                                        FSeki = null,
                                    }
                                },
                            },
                        });
                    }
                }
            }

            if (dtaRCSeat.RouteInfos != null)
            {
                // The route info of the current direction receives the merged sections, and when
                // RouteInfos is null nothing is written back, so the sections built above are
                // dropped and the store is reset with the unchanged object.
                GetRCSeatRouteInfo().Sections = rcSeatSectionList.ToArray();
            }

            // DBへ上記CreateDataをセット
            localDataStore.SetDataStore(dtaRCSeat);
        }
        #endregion
    }
}
