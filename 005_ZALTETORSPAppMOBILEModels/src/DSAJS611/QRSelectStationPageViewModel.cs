using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using System.Windows.Input;
using System.Threading.Tasks;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using System.Linq;
using System.Collections.ObjectModel;
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    /// <summary>
    /// DSAJS611-002 出場ステーション代替（同一駅使用せず選択）画面のViewModelクラス
    /// </summary>
    public class QRSelectStationPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// イベントパラメータ（閉じるボタン）
        /// </summary>
        private const string EVENT_PARAMETER_BTN_CANCEL = "BtnClose";

        /// <summary>
        /// エンティティクラスのデータを選択して画面に表示する
        /// </summary>
        /// <param name="entity">表示に使うエンティティ</param>
        private void ShowScreenItem(QRSelectStationPageEntity entity)
        {
            var chkStaData = localDataStore.GetDataStore<DtaChkSta>();
            ObservableCollection<StationInfo> staList = new ObservableCollection<StationInfo>();

            // 駅一覧リストを表示
            var listIndex = 0;
            foreach (var surroundEkiInfo in chkStaData.SurroundEkiInfos)
            {
                var item = new StationInfo
                {
                    StationName = surroundEkiInfo.StationName,
                    ListIndex = listIndex,
                    IsSelectedItem = false
                };

                ConsoleLog.WriteLine("[DSAJS611-002] インデックス:" + item.ListIndex.ToString());
                ConsoleLog.WriteLine("[DSAJS611-002] 処理駅候補駅:" + item.StationName);
                staList.Add(item);

                listIndex++;
            }

            // 未確定駅
            staList[chkStaData.SurroundEkiSelectIndex.Value].IsSelectedItem = true;

            entity.StationList = new ObservableCollection<StationInfo>();
            entity.StationList = staList;
        }

        /// <summary>
        /// ボタン押下処理
        /// </summary>
        /// <param name="index">ボタン"「～」で入場/出場[001/2名]"のインデックス</param>
        private async Task SelectStationProcess(int index)
        {
            // 処理駅確定
            SetDtaChksta(index);

            SetDtaScrStt();

            //処理対象駅のQRコード情報を取得
            var chkStaData = localDataStore.GetDataStore<DtaChkSta>();
            var ekiInfo = chkStaData.SurroundEkiInfos[chkStaData.SurroundEkiSelectIndex.Value];
            Appekekiqrinfo appekeqrInfo = null;
            if (ekiInfo.EkiCdTempReplaceFlg == "1")
            {
                appekeqrInfo = localDataBase.GetDataTable<Appekekiqrinfo>()
                    .FirstOrDefault(x => x.Ekcd.Equals(ekiInfo.EkiCdTempReplace));
            }

            //DSAJS611-002を閉じる
            await navigationService.PopPageAsync(true, false);

             var isOwnedRailwayLine = ekiInfo.SelfFlg;
             if (appekeqrInfo != null)
             {
                 //QRコードが取得できていた場合は、QRコードで取得した情報で判定する
                 isOwnedRailwayLine = appekeqrInfo.Ekflself;
             }

             if (isOwnedRailwayLine != "1") 
             {
                 // 他社線を選択した場合
                 await navigationService.NavigateModalPageAsync<QRReminderSelectedSelfStationPageViewModel>();
             }
             else
             {
                 // 自社線を選択した場合
                 await navigationService.NavigateModalPageAsync<QRConfirmStationSuggestionPageViewModel>();
             }
        }



        #region "変数"

        /// <summary>
        /// エンティティのデータ
        /// </summary>
        private QRSelectStationPageEntity _entScreenData = new ();

        /// <summary>
        /// 画面項目通知用
        /// </summary>
        public QRSelectStationPageEntity EntScreenData
        {
            get { return _entScreenData; }
            set
            {
                _entScreenData = value;
                OnPropertyChanged(nameof(EntScreenData));
            }
        }

        /// <summary>
        /// 「～」で入場/出場[001/2名]ボタンが押下されたときのコマンド
        /// </summary>
        public ICommand SelectStationButtonClickedCommand { get; private set; }

        #endregion


        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="navigationService">画面遷移を取り扱うナビゲーションサービス</param>
        public QRSelectStationPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            ViewModelScreenId = "DSAJS611-002";

            // コマンドの関数を定義
            SelectStationButtonClickedCommand = new Command<int>(ExecButtonFunction<int>(async (int val) => await OnSelectStationClicked(val)));


            // 各BTN押下、BACK押下時のファンクション定義
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_CANCEL, Close_Clicked);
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
        /// ボタン「～」で入場/出場[001/2名]押下時の処理
        /// </summary>
        /// <param name="index">ボタン"「～」で入場/出場[001/2名]"のインデックス</param>
        private async Task OnSelectStationClicked(int index)
        {
            await SelectStationProcess(index);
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

        private void SetDtaChksta(int index)
        {
            var chkStaData = localDataStore.GetDataStore<DtaChkSta>();
            chkStaData.SurroundEkiSelectIndex = index;
            localDataStore.SetDataStore(chkStaData);
        }
    }
}
