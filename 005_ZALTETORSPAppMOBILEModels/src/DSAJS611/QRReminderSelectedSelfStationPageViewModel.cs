using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using System.Threading.Tasks;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    /// <summary>
    /// DSAJS611-005 自社線選択以外場確認画面のViewModelクラス
    /// </summary>
    public class QRReminderSelectedSelfStationPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// イベントパラメータ（やり直すボタン）
        /// </summary>
        private const string EVENT_PARAMETER_BTN_RETRY = "BtnRetry";

        /// <summary>
        /// イベントパラメータ（閉じるボタン）
        /// </summary>
        private const string EVENT_PARAMETER_BTN_CLOSE = "BtnClose";

        /// <summary>
        /// エンティティクラスのデータを選択して画面に表示する
        /// </summary>
        /// <param name="entity">表示に使うエンティティ</param>
        private void ShowScreenItem(QRReminderSelectedSelfStationPageEntity entity)
        {
            var chkStaData = localDataStore.GetDataStore<DtaChkSta>();
            entity.StationName = chkStaData.SurroundEkiInfos[chkStaData.SurroundEkiSelectIndex.Value].StationName;
        }

        /// <summary>
        /// エンティティのデータ
        /// </summary>
        private QRReminderSelectedSelfStationPageEntity _entScreenData = new QRReminderSelectedSelfStationPageEntity();

        #region "変数"

        /// <summary>
        /// エンティティのデータ
        /// </summary>
        public QRReminderSelectedSelfStationPageEntity EntScreenData
        {
            get { return _entScreenData; }
            set
            {
                _entScreenData = value;
                OnPropertyChanged(nameof(EntScreenData));
            }
        }

        #endregion

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="navigationService">画面遷移を取り扱うナビゲーションサービス</param>
        public QRReminderSelectedSelfStationPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            ViewModelScreenId = "DSAJS611-005";

            // 各BTN押下、BACK押下時のファンクション定義
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_RETRY, ExecButtonFunction(Retry_Clicked));
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_CLOSE, ExecButtonFunction(Close_Clicked));
        }

        /// <summary>
        /// API遷移前のデータセット
        /// </summary>
        /// <param name="navigationData">ナビゲーション引数（未使用）</param>
        /// <returns>非同期処理状態</returns>
        public override Task InitializeAsync(object navigationData)
        {
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// 画面初期処理
        /// データはすべて通信なしで表示します。
        /// </summary>
        /// <returns>非同期処理状態</returns>
        public override async Task InitialProcessingStartAsync()
        {
            ShowScreenItem(_entScreenData);
            EntScreenData = _entScreenData;

            // 明示的な通信処理はないので初期処理完了に設定する
            InitializeCommunicationCompleted();

#if DEBUG
            PerformanceMeasurementDebugWriteLine();
#endif
            await base.InitialProcessingStartAsync();
        }


        /// <summary>
        /// やり直すボタン押下時
        /// </summary>
        private async Task Retry_Clicked()
        {
            // 遷移元画面IDを登録
            SetDtaScrStt();

            await navigationService.PopPageAsync(true, false);
            await navigationService.NavigateModalPageAsync<QRSelectStationPageViewModel>();
        }

        /// <summary>
        /// 閉じるボタン押下時
        /// </summary>
        private async Task Close_Clicked()
        {
            // 遷移元画面IDを登録
            SetDtaScrStt();
            await navigationService.PopPageAsync(true, true);
        }

        /// <summary>
        /// オブジェクトを開放する際に呼び出されます。
        /// </summary>
        public override void Dispose()
        {
            // データ消去
            ClearProperty(_entScreenData);
            _entScreenData = null;

            base.Dispose();
        }

        private void SetDtaScrStt()
        {
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            dtaScrStt.TransitionParent = ViewModelScreenId;
            localDataStore.SetDataStore(dtaScrStt);
        }
    }
}
