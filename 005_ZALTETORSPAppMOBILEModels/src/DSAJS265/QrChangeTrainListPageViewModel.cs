/*
 * Shows the trains returned for the current journey, lets the user pick one to replace the
 * reference train, and returns to the train change screen (DSAJS264). On startup a chain of named
 * events runs: AI-006, then AI-307, then the list is built from the DtaTrainsResult in the local
 * data store. The reference train is the one matching DtaTrainsReq by Joge, TrainName and TrainNo.
 * It is greyed out in the list, or a dialog is shown when it is the only train. Next narrows
 * DtaTrainsResult to the chosen train, and Back resets it. Both write an operation log and set
 * TransitionParent before navigating.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS264;
using System.Windows.Input;
using System;
using Microsoft.Maui.Controls;
using System.Linq;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using ZALTETOR.SPApp.MOBILE.Common;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS265
{
    /// <summary>
    /// 列車変更選択一覧表示(DSAJS265)画面 ビューモデルクラス
    /// </summary>
    public class QrChangeTrainListPageViewModel : BusinessViewModel
    {
        // モデルクラスのインスタンス
        QrChangeTrainListPageModel _modelInstance;

        /// <summary>
        /// The TrainInfo behind the most recent selection, written by GetTrainInfo. Next copies it
        /// into DtaTrainsResult.
        /// </summary>
        private TrainInfo _trainInfo = new TrainInfo();

        /// <summary>
        /// デフォルトエンティティ
        /// </summary>
        private QrChangeTrainListPageEntity _entScreenData = new QrChangeTrainListPageEntity();

        /// <summary>
        /// Keys for the button handlers registered in the constructor.
        /// </summary>
        public const string BACK_BUTTON_CLICKED_PARAMETER = "BackButton_Clicked";             // 戻る押下時パラメータ
        public const string NEXT_BUTTON_CLICKED_PARAMETER = "NextButton_Clicked";             // 次へ押下時パラメータ
        public const string OPE_LOG_BACK_BUTTON           = "戻るボタン押下";                 // 運用履歴ログ　戻るボタン押下
        public const string OPE_LOG_BACK_STRING           = "戻る";                           // 運用履歴ログ　戻るボタン押下
        public const string OPE_LOG_NEXT_BUTTON           = "次へボタン押下";                 // 運用履歴ログ　次へボタン押下
        public const string OPE_LOG_NEXT_STRING           = "次へ";                           // 運用履歴ログ　次へボタン押下

        /// イベントハンドラ名
        public const string EVT_CALL_GET_SVDATE_INIT_PROCESS    = "EVT_CallGetSvDateInitProcess";   // サーバ日付取得(AI-006)通信呼出処理名
        /// <summary>
        /// Each event name is mapped to its handler in the constructor, and ViewModelSelfEvent
        /// invokes a handler by this name.
        /// </summary>
        public const string EVT_CALLBACK_GET_SVDATE_PROCESS     = "EVT_CallBackGetSvDateProcess";   // サーバ日付取得(AI-006)結果通知処理名
        public const string EVT_CALLBACK_GET_TRAINLIST_PROCESS  = "EVT_CallBackGetTrainListProcess";// 列車情報一覧の取得結果通知処理名

        //Customダイアログ用用引数
        private const int CUSTOM_RETURN_BTN_VALUE_DSAJS264  = 9264;
        /// <summary>
        /// Dialog result codes handled in DialogResult: 8264 runs the Back flow, and 9264 rolls
        /// back the data store and reopens DSAJS264.
        /// </summary>
        private const int CUSTOM_BACK_BTN_VALUE_DSAJS264    = 8264;

        // ダイアログボタン文言
        private const string DIALOG_BTN_RETURN_TRAIN_CHANGE = "列車変更画面に戻る";
        private const string DIALOG_BTN_RETURN_HOME_TEXT    = "ホーム画面に戻る";

        public const string TRAIN_GO = "号";                                     // 表示文言：号

        /// <summary>
        /// 列車選択ボタン
        /// </summary>
        public ICommand TrainSelectButtonCommand { get; private set; }

        public QrChangeTrainListPageEntity EntScreenData
        {
            get => _entScreenData;
            set
            {
                _entScreenData = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public QrChangeTrainListPageViewModel(INavigationService navigationService) : base(navigationService, true)
        {
            // The screen id is set first because InitializeAsync passes it to the model.
            ViewModelScreenId = "DSAJS265";

            // ビューモデル処理メソッド呼出用の共通処理呼出定義
            AddCommandFunctionTable(EVT_CALL_GET_SVDATE_INIT_PROCESS, EVT_CallGetSvDateInitProcess);   //サーバ日付取得(AI-006)通信開始
            AddCommandFunctionTable(EVT_CALLBACK_GET_SVDATE_PROCESS, EVT_CallBackGetSvDateProcess);       //サーバ日付取得(AI-006)結果通知
            AddCommandFunctionTable(EVT_CALLBACK_GET_TRAINLIST_PROCESS, EVT_CallBackGetTrainListProcess); //列車情報一覧の取得結果通知
            AddCommandFunctionTableBtn(BACK_BUTTON_CLICKED_PARAMETER, BackButton_Clicked);   //戻る押下時
            AddCommandFunctionTableBtn(NEXT_BUTTON_CLICKED_PARAMETER, NextButton_Clicked);   //次へ押下時

            // Each list row passes its own TrainItemEntity as the command argument.
            TrainSelectButtonCommand = new Command<TrainItemEntity>(async (arg) => await TrainSelectButton_Clicked(arg));
        }

        /// <summary>
        /// 遷移先の画面の初期化処理
        /// </summary>
        /// <param name="navigationData">引数</param>
        public override async Task InitializeAsync(object navigationData)
        {
            // The model is created here because every EVT handler calls _modelInstance, and
            // Dispose sets it back to null.
            _modelInstance = new QrChangeTrainListPageModel(this, this.ViewModelScreenId);

            await base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// 画面起動時非同期
        /// </summary>
        public override async Task InitialProcessingStartAsync()
        {
            // 初期処理開始
            ViewModelSelfEvent(EVT_CALL_GET_SVDATE_INIT_PROCESS);

            await base.InitialProcessingStartAsync();
        }

        // 共通_戻るボタン処理
        public override bool OnBackKeyPressed()
        {
            // The Back flow is dispatched only while the page is visible. The base result is
            // returned in either case.
            if (PageIsVisible)
            {
                //「戻る」ボタン処理
                Application.Current.Dispatcher.Dispatch(async () => { await this.BackButton_Clicked(); });
            }
            return base.OnBackKeyPressed();
        }

        // 戻る押下時処理またはバックキー押下処理
        private async Task BackButton_Clicked()
        {
            // BackProccess is async void, so it is not awaited, and navigation may still be
            // pending when this method returns.
            BackProccess();
            await Task.Delay(1);
        }

        // 列車選択ボタン押下時
        private async Task TrainSelectButton_Clicked(TrainItemEntity arg)
        {
            // Tapping the row that is already selected does nothing, which avoids another lookup
            // and a repeated change notification.
            if (arg.IsSelected)
            {
                return;
            }

            // The order matters: _trainInfo and the selected index are stored before the buttons
            // update, so Next always has a train to copy.
            GetTrainInfo(arg);
            SetSelectIndexUpdate(arg);

            UpdateScreenTrainSelectButton(arg);

            await Task.Delay(1);
        }

        // 次へ押下時処理
        private async Task NextButton_Clicked()
        {
            // Runs before DtaTrainsResult is narrowed, the log is written and TransitionParent is
            // changed.
            localDataStore.BackupDataStore();
            SetDtaTrainsresult();
            // Must run before SetDtaScrStt, so PrevScreenName records the TransitionParent value
            // from before "DSAJS265" is written.
            SetOperationLogNextButton();
            SetDtaScrStt();
            await navigationService.NavigateChangeModalViewAsync<QrTrainChangePageViewModel>();
        }

        /// <summary>
        /// ダイアログイベント処理
        /// </summary>
        public override void DialogResult(int pos)
        {
            // Any code that is not one of the two screen codes goes to the base handler.
            switch (pos)
            {
                case CUSTOM_BACK_BTN_VALUE_DSAJS264:
                    BackProccess();
                    break;
                // Rolls back to the backup taken in NextButton_Clicked or BackProccess before
                // navigating back.
                case CUSTOM_RETURN_BTN_VALUE_DSAJS264:
                    localDataStore.RollBackDataStore();
                    navigationService.NavigateChangeModalViewAsync<QrTrainChangePageViewModel>();
                    break;
                default:
                    base.DialogResult(pos);
                    break;
            }
        }

        /// <summary>
        /// Apiエラー時に発生するメソッド
        /// </summary>
        /// <param name="webApiErrorCode">エラーコード</param>
        /// <param name="apiKey">webApiKey</param>
        protected override void BusinessErrorHandlingProcess(int webApiErrorCode, string apiKey)
        {
            var scrStt = localDataStore.GetDataStore<DtaScrStt>();
            var localData = localDataStore.GetDataStore<DtcIfdata>();
            var apiAuthErr = string.Empty;

            switch (webApiErrorCode)
            {
                case (int)ErrApiType.TimeOutError:
                    // A timeout on either screen request offers a return to DSAJS264 or to the
                    // home screen. Choosing the first returns 9264 to DialogResult.
                    if (apiKey == "AI-006" || apiKey == "AI-307")
                    {
                        BusinessErrornDialog_TimeOut(DIALOG_BTN_RETURN_TRAIN_CHANGE, DIALOG_BTN_RETURN_HOME_TEXT, CUSTOM_RETURN_BTN_VALUE_DSAJS264, 1);
                    }
                    else
                    {
                        // 基底のエラー処理を発生されます
                        base.BusinessErrorHandlingProcess(webApiErrorCode, apiKey);
                    }
                    break;
                case (int)ErrApiType.OtherSystemHighLoad:
                    // The next three error types get a screen dialog only for AI-307. For AI-006
                    // they fall through to the base handler.
                    if (apiKey == "AI-307")
                    {
                        // 券売機Webサービスエラーダイアログを発生させます
                        BusinessErrornDialog_JRTicketServiceError(DIALOG_BTN_RETURN_TRAIN_CHANGE, DIALOG_BTN_RETURN_HOME_TEXT, CUSTOM_RETURN_BTN_VALUE_DSAJS264, 1);
                    }
                    else
                    {
                        // 基底のエラー処理を発生されます
                        base.BusinessErrorHandlingProcess(webApiErrorCode, apiKey);
                    }
                    break;
                case (int)ErrApiType.OtherMachingHighLoadID:
                    if (apiKey == "AI-307")
                    {
                        // 高負荷エラーダイアログを発生させます
                        BusinessErrornDialog_HighLoad(DIALOG_BTN_RETURN_TRAIN_CHANGE, DIALOG_BTN_RETURN_HOME_TEXT, CUSTOM_RETURN_BTN_VALUE_DSAJS264, 1);
                    }
                    else
                    {
                        // 基底のエラー処理を発生されます
                        base.BusinessErrorHandlingProcess(webApiErrorCode, apiKey);
                    }
                    break;
                case (int)ErrApiType.NetworkError:
                    if (apiKey == "AI-307")
                    {
                        // 高負荷エラーダイアログを発生させます
                        BusinessErrornDialog_HighLoadError(DIALOG_BTN_RETURN_TRAIN_CHANGE, DIALOG_BTN_RETURN_HOME_TEXT, CUSTOM_RETURN_BTN_VALUE_DSAJS264, 1);
                    }
                    else
                    {
                        // 基底のエラー処理を発生されます
                        base.BusinessErrorHandlingProcess(webApiErrorCode, apiKey);
                    }
                    break;
                default:
                    // 基底のエラー処理を発生されます
                    base.BusinessErrorHandlingProcess(webApiErrorCode, apiKey);
                    break;
            }
        }

        #region 各イベント処理

        /// <summary>
        /// サーバ日付取得(AI-006)通信呼出処理
        /// </summary>
        private async Task EVT_CallGetSvDateInitProcess()
        {
            // The reply arrives through CallBackGetServerBusinessDateProcessing only after the
            // model's closing-time and emergency-site checks pass.
            _modelInstance.BusinessInitializationProcessing(CallBackGetServerBusinessDateProcessing);
            await Task.Delay(1);
        }

        /// <summary>
        /// サーバ日付取得(AI-006)の完了時に実行
        /// </summary>
        private void CallBackGetServerBusinessDateProcessing()
        {
            ViewModelSelfEvent(EVT_CALLBACK_GET_SVDATE_PROCESS);
        }

        /// <summary>
        /// サーバ日付取得(AI-006)結果通知処理
        /// </summary>
        private async Task EVT_CallBackGetSvDateProcess()
        {
            // The second step of the startup chain begins only after AI-006 has completed.
            _modelInstance.CallApiGetTrainList(CallBackGetTrainList);       // 列車情報一覧の取得通信
            await Task.Delay(1);
        }

        private void CallBackGetTrainList()
        {
            ViewModelSelfEvent(EVT_CALLBACK_GET_TRAINLIST_PROCESS);
        }

        /// <summary>
        /// 列車情報一覧の取得結果通知
        /// </summary>
        private async Task EVT_CallBackGetTrainListProcess()
        {
            // The AI-307 reply is read from the local data store, not passed as an argument.
            var results = localDataStore.GetDataStore<DtaTrainsResult>();

            var resEntScreenData = new QrChangeTrainListPageEntity
            {
                TrainItemListEntScreenData = new ObservableCollection<TrainItemEntity>()
            };

            // Called before the null check, so communication is marked complete even when there is
            // no list to show.
            InitializeCommunicationCompleted(false, false);


            // With no result or no train array, the method returns early and EntScreenData keeps
            // the empty entity it was created with.
            if (results == null || results.Trains == null)
            {
                return;
            }

            // 乗車列車が1列車かつ、乗車列車となっているかどうか
            if (results.ResshaCnt == 1 && results.Trains.Any(item => CheckStandardTrain(item)))
            {
                // With exactly one train in the result and that train being the reference train,
                // there is nothing to switch to. The message is taken from CommentSetting under
                // key "020018", and the dialog button returns 8264, which runs the Back flow.
                await AfteConfirmationReturnToHOMEDialogDisplay(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020018"), string.Empty, DIALOG_BTN_RETURN_TRAIN_CHANGE, CUSTOM_BACK_BTN_VALUE_DSAJS264);
                return;
            }

            // 画面表示データを設定する
            resEntScreenData = SetShowScreenInitialDisplay(results);
            // The rows for the reference train are greyed out after the list is built.
            resEntScreenData.TrainItemListEntScreenData = CheckStandardTrainEntity(resEntScreenData.TrainItemListEntScreenData, results);

            // 最後に画面表示に使用するデータをセットする
            EntScreenData = resEntScreenData;

            // EntScreenData is assigned in a single step, so the view refreshes once with the
            // complete list.
            PerformanceMeasurementDebugWriteLine();
        }
        #endregion

        #region その他メソッド

        private ObservableCollection<TrainItemEntity> CheckStandardTrainEntity(ObservableCollection<TrainItemEntity> trainItemEntity, DtaTrainsResult dtaTrainsResult)
        {
            // For example, with rows Index 1 and 2, where row 2 has the Joge, TrainName and
            // TrainNo of DtaTrainsReq, only row 2 gets IsDisabledTrainItem = true.
            foreach (TrainInfo item in dtaTrainsResult.Trains)
            {
                if (CheckStandardTrain(item))
                {
                    // The lookup by Index returns this same row, because
                    // SetShowScreenInitialDisplay numbers the rows 1, 2, 3 and so on without
                    // repeats.
                    var targetEntity = trainItemEntity.FirstOrDefault(x => x.Joge == item.Joge && x.TrainName == item.TrainName && x.TrainNo == item.TrainNo);
                    if (targetEntity != null)
                    {
                        // 乗車列車に一致する項目は選択できないようにする
                        trainItemEntity.FirstOrDefault(x => x.Index == targetEntity.Index).IsDisabledTrainItem = true;
                    }
                }
            }

            return trainItemEntity;
        }

        /// <summary>
        /// 共通戻るボタン処理内容
        /// </summary>
        private async void BackProccess()
        {
            // The backup is taken before DtaTrainsResult is replaced with an empty instance, so
            // the 9264 dialog path can roll the store back.
            localDataStore.BackupDataStore();
            // 列車情報一覧のデータストアを初期化
            localDataStore.SetDataStore(new DtaTrainsResult());
            // 戻るボタン押下時の運用履歴ログを作成
            SetOperationLogBackButton();
            // 自画面(DSAJS265) -> 列車変更(DSAJS264)へ遷移
            SetDtaScrStt();
            // The log is written before SetDtaScrStt for the same reason as in NextButton_Clicked:
            // PrevScreenName keeps the earlier TransitionParent.
            await navigationService.NavigateChangeModalViewAsync<QrTrainChangePageViewModel>();
        }

        /// <summary>
        /// 列車選択ボタン状態更新処理
        /// </summary>
        /// <param name="trainItemEntity"></param>
        private void UpdateScreenTrainSelectButton(TrainItemEntity trainItemEntity)
        {
            // At most one row stays selected, because every other selected row is cleared below.
            trainItemEntity.IsSelected = true;

            // 選択状態の列車以外の選択状態を解除
            foreach (var item in EntScreenData.TrainItemListEntScreenData.Where(item => item.Index != trainItemEntity.Index && item.IsSelected == true))
            {
                // Rows are matched by Index, which is unique within the list.
                item.IsSelected = false;
            }

            //次へボタン有効状態チェック処理
            SetNextButtonEnabled();
        }

        /// <summary>
        /// 基準乗車列車チェック処理
        /// </summary>
        /// <param name="trainInfo">列車情報</param>
        /// <returns>基準乗車列車の場合はTrue</returns>
        private bool CheckStandardTrain(TrainInfo trainInfo)
        {
            // DtaTrainsReq is read from the store on each call, and a train matches only when all
            // three keys are equal.
            var dtaTrainReq = localDataStore.GetDataStore<DtaTrainsReq>();
            return dtaTrainReq.Joge == trainInfo.Joge && dtaTrainReq.TrainName == trainInfo.TrainName && dtaTrainReq.TrainNo == trainInfo.TrainNo;
        }

        private void GetTrainInfo(TrainItemEntity trainItemEntity)
        {
            // The three keys used here are the same ones used in CheckStandardTrain. If no train
            // matches, _trainInfo becomes null.
            _trainInfo = localDataStore.GetDataStore<DtaTrainsResult>().Trains.FirstOrDefault(item => item.Joge == trainItemEntity.Joge && item.TrainName == trainItemEntity.TrainName && item.TrainNo == trainItemEntity.TrainNo);
        }

        // 画面初期表示データ作成
        private QrChangeTrainListPageEntity SetShowScreenInitialDisplay(DtaTrainsResult dtaTrainsResult)
        {
            // Indexes start at 1 and go up by one per train, so three trains get 1, 2 and 3. These
            // values are what SelectedItemIndex and the row lookups compare against.
            var index = 1;
            TrainInfo[] trains = dtaTrainsResult.Trains;
            var res = new QrChangeTrainListPageEntity
            {
                TrainItemListEntScreenData = new(),
                SelectedItemIndex = null
            };

            // The station names come from the first train only. With an empty array,
            // FirstOrDefault returns null and both names are null.
            res.HatsuekiName = trains.FirstOrDefault()?.DepartEki;
            res.ChakuekiName = trains.FirstOrDefault()?.ArrivalEki;

            // Both times use the boarding date (JoshaYY/MM/DD) with seconds set to 0. For example,
            // a train with DepartTHH 9 and DepartTMM 5 shows a departure time of 09:05. An hour or
            // minute value out of range makes the DateTime constructor throw.
            foreach (TrainInfo item in trains)
            {
                res.TrainItemListEntScreenData.Add(new TrainItemEntity
                {
                    Index = index++,
                    HatsujikokuDateTime = new DateTime(item.JoshaYY, item.JoshaMM, item.JoshaDD, item.DepartTHH, item.DepartTMM, 0),
                    ChakujikokuDateTime = new DateTime(item.JoshaYY, item.JoshaMM, item.JoshaDD, item.ArriveTHH, item.ArriveTMM, 0),
                    TrainMei = item.LtrainName,
                    Joge = item.Joge,
                    TrainName = item.TrainName,
                    TrainNo = item.TrainNo
                }
                );
            }

            // Next stays disabled until a row is chosen in UpdateScreenTrainSelectButton.
            res.IsEnabledNextButton = false;

            return res;
        }

        // 選択状態インデックスの設定
        private void SetSelectIndexUpdate(TrainItemEntity trainItemEntity)
        {
            // Only the index is stored. SetOperationLogNextButton later uses it to find the row
            // again.
            EntScreenData.SelectedItemIndex = trainItemEntity.Index;
        }

        // 次へボタンの表現設定
        private void SetNextButtonEnabled()
        {
            // Only ever set to true here, and no code path turns Next off after a selection.
            EntScreenData.IsEnabledNextButton = true;
        }

        /// <summary>
        /// 画面遷移前のDtaScrStt更新処理
        /// </summary>
        private void SetDtaScrStt()
        {
            // Records DSAJS265 as the parent screen for DSAJS264. The value is read back as
            // PrevScreenName the next time a log is written.
            var dataScrStt = localDataStore.GetDataStore<DtaScrStt>();
            dataScrStt.TransitionParent = "DSAJS265";
            localDataStore.SetDataStore(dataScrStt);
        }

        /// <summary>
        /// 画面遷移前の乗車情報の列車情報更新処理
        /// </summary>
        private void SetDtaTrainsresult()
        {
            var resultTrains = localDataStore.GetDataStore<DtaTrainsResult>();
            // DtaTrainsResult is narrowed to a single entry, the TrainInfo found in GetTrainInfo
            // for the chosen row.
            resultTrains.Trains = new TrainInfo[] { _trainInfo };
            localDataStore.SetDataStore(resultTrains);
        }

        /// <summary>
        /// 戻るボタン押下時の運用履歴ログ作成
        /// </summary>
        private void SetOperationLogBackButton()
        {
            var scrStt = localDataStore.GetDataStore<DtaScrStt>();

            // The timestamp is formatted to milliseconds, for example 14:03:07.125.
            OperationLog ope = new OperationLog
            {
                StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"),
                PrevScreenName = scrStt.TransitionParent,
                ScreenName = "DSAJS265",
                NextScreenName = "DSAJS264",
                OperationName = OPE_LOG_BACK_BUTTON,
                Param01 = OPE_LOG_BACK_STRING,
            };
            var setOperationLog = localDataStore.GetDataStore<DtcIfdata>();
            setOperationLog.OperationLog = ope;
            localDataStore.SetDataStore(setOperationLog);
        }

        /// <summary>
        /// 次へボタン押下時の運用履歴ログ作成
        /// </summary>
        private void SetOperationLogNextButton()
        {
            var scrStt = localDataStore.GetDataStore<DtaScrStt>();

            // Next is enabled only after a row is selected, so SelectedItemIndex then points to an
            // existing row.
            var selectedItem = EntScreenData.TrainItemListEntScreenData.FirstOrDefault(item => item.Index == EntScreenData.SelectedItemIndex);
            
            OperationLog ope = new OperationLog
            {
                StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"),
                PrevScreenName = scrStt.TransitionParent,
                ScreenName = "DSAJS265",
                NextScreenName = "DSAJS264",
                OperationName = OPE_LOG_NEXT_BUTTON,
                Param01 = OPE_LOG_NEXT_STRING,
                Param02 = EntScreenData.HatsuekiName,
                Param03 = EntScreenData.ChakuekiName,
                Param04 = selectedItem.TrainMei,
                Param05 = selectedItem.HatsujikokuDateTime.ToString("HH:mm"),
                Param06 = selectedItem.ChakujikokuDateTime.ToString("HH:mm"),
            };
            var setOperationLog = localDataStore.GetDataStore<DtcIfdata>();
            setOperationLog.OperationLog = ope;
            localDataStore.SetDataStore(setOperationLog);
        }

        /// <summary>
        /// リソースを解放する
        /// </summary>
        public override void Dispose()
        {
            // The model is disposed and the entity cleared before the base Dispose runs.
            _modelInstance?.Dispose();
            _modelInstance = null;
            ClearProperty(_entScreenData);
            _entScreenData = null;
            base.Dispose();
        }
        #endregion
    }
}
