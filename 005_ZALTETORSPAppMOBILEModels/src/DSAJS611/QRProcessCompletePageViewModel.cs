using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using System.Threading.Tasks;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    /// <summary>
    /// DSAJS611-003 入場・出場処理完了画面のViewModelクラス
    /// </summary>
    public class QRProcessCompletePageViewModel : BusinessViewModel
    {
        /// <summary>
        /// イベントパラメータ（閉じるボタン）
        /// </summary>
        private const string EVENT_PARAMETER_BTN_CLOSE = "BtnClose";

        /// <summary>
        /// 画面表示用定数（入場）
        /// </summary>
        private const string DISP_STR_ENTER = "入場";

        /// <summary>
        /// 画面表示用定数（出場）
        /// </summary>
        private const string DISP_STR_EXIT = "出場";

        /// <summary>
        /// エンティティクラスのデータを選択して画面に表示する
        /// </summary>
        /// <param name="entity">表示に使うエンティティ</param>
        private void ShowScreenItem(QRProcessCompletePageEntity entity)
        {
            var chkStaData = localDataStore.GetDataStore<DtaChkSta>();
            var webCheckinOutData = localDataStore.GetDataStore<DtaWebCheckinOut>();

            entity.StationName = chkStaData.SurroundEkiInfos[chkStaData.SurroundEkiSelectIndex.Value].StationName;

            // 実際に行った入場/出場処理
            if (webCheckinOutData.ShoriShubetsu == "01")
            {
                entity.Status = DISP_STR_ENTER;
            }
            else
            {
                entity.Status = DISP_STR_EXIT;
            }
        }

        #region "変数"

        /// <summary>
        /// エンティティのデータ
        /// </summary>
        private QRProcessCompletePageEntity _entScreenData = new ();

        /// <summary>
        /// 画面項目通知用
        /// </summary>
        public QRProcessCompletePageEntity EntScreenData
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
        public QRProcessCompletePageViewModel(INavigationService navigationService) : base(navigationService)
        {
            ViewModelScreenId = "DSAJS611-003";

            // 各BUTTON処理の登録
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
        /// 出場または入場時にテーブルに登録した情報を画面に表示する。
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
