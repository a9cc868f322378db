using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using DeviceInfo =  Microsoft.Maui.Devices.DeviceInfo;
using DevicePlatform = Microsoft.Maui.Devices.DevicePlatform;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using System.Threading.Tasks;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    /// <summary>
    /// DSAJS611-004 位置情報リマインダー画面のViewModelクラス
    /// </summary>
    public class QRReminderPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// イベントパラメータ（閉じるボタン）
        /// </summary>
        private const string EVENT_PARAMETER_BTN_CLOSE = "BtnClose";

        /// <summary>
        /// 位置情報リマインダービューモデルで利用しているモデルクラスのインスタンス
        /// </summary>
        private QRReminderPageModel _modelInstance;

        /// <summary>
        /// 位置情報の権限状態
        /// </summary>
        private IGeolocationController _geolocation;

        /// <summary>
        /// エンティティのデータ
        /// </summary>
        private QRReminderPageEntity _entScreenData = new QRReminderPageEntity();

        /// <summary>
        /// エンティティクラスのデータを選択して画面に表示する
        /// </summary>
        /// <param name="entity">表示に使うエンティティ</param>
        private void ShowScreenItem(QRReminderPageEntity entity)
        {
            //位置情報を取得できていない場合
            if (DeviceInfo.Platform == DevicePlatform.Android && !DependencyService.Get<ILocationPermission>().IsLocationServiceEnabled())
            {
                entity.AttentionText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020089");
                entity.GuidanceText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020090");
                return;
            }

            if (!DependencyService.Get<ILocationPermission>().AllowedBackgroundLocationPermission() ||
                _geolocation.EStatus == GeolocationController.EStatusType.NoPermission)
            {
                entity.AttentionText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020036");
                entity.GuidanceText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020037");
                return;
            }

            // 「常に許可しない」もしくは「Appium使用可」なら…
            if (_geolocation.EStatus == GeolocationController.EStatusType.UnableGetlocation ||
                _geolocation.EStatus == GeolocationController.EStatusType.NotSupported ||
                _geolocation.EStatus == GeolocationController.EStatusType.PseudoPosition)
            {
                entity.AttentionText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020040");
                entity.GuidanceText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020041");
                return;
            }

            // 「端末の位置情報がOFF」もしくは「取得状態が不正」なら…
            if (_geolocation.EStatus == GeolocationController.EStatusType.NotEnabled ||
                (int)_geolocation.EStatus == -1)
            {
                entity.AttentionText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020038");
                entity.GuidanceText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020039");
                return;
            }

            entity.AttentionText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020042");
            entity.GuidanceText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020043");
        }

        #region "変数"

        /// <summary>
        /// 画面項目通知用
        /// </summary>
        public QRReminderPageEntity EntScreenData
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
        public QRReminderPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            ViewModelScreenId = "DSAJS611-004";

            // 各BTN押下、BACK押下時のファンクション定義
            AddCommandFunctionTableBtn(EVENT_PARAMETER_BTN_CLOSE, ExecButtonFunction(Close_Clicked));
        }

        /// <summary>
        /// API遷移前のデータセット
        /// </summary>
        /// <param name="navigationData">ナビゲーション引数（未使用）</param>
        /// <returns>非同期処理状態</returns>
        public override Task InitializeAsync(object navigationData)
        {
            _modelInstance = new QRReminderPageModel(this, ViewModelScreenId);

            this._geolocation = navigationService.GetService<IGeolocationController>();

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
            // モデルクラスの破棄
            _modelInstance?.Dispose();
            _modelInstance = null;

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
