/*
 * Base for the view models of the tab root screens. It holds the title-bar content, a click lock
 * flag, and a flag that tells whether the tab was shown by a tab move. Showing a tab, a tab
 * switch, and a return to the tab's root all end in TabAppearing, which starts the inherited
 * initial processing without awaiting it. Subclasses fetch the server business date through
 * ServerBusinessDateAcquisition and continue in their override of
 * Complete_ServerBusinessDateAcquisition. The private TopModel calls that override only when the
 * service is not in its closed period. TabTitleEntity holds the title-bar values bound by the
 * view.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Services;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler
{
    /// <summary>
    /// タブのトップ画面（ホーム・お気に入り・新規申込・申込一覧・お知らせ）のビューモデル基底クラス
    /// </summary>
    public partial class TopViewModelBase : BusinessViewModel, ITabViewModelBase
    {
        /// <summary>
        /// ダイアログ結果：ホームタブへ戻る（BusinessViewModel.DialogResult の 1 と同じ処理）
        /// </summary>
        protected const int PosID_TOPVIEW_TabChangeToHome = 1;

        // タイトルバー表示内容
        protected TabTitleEntity _tabTitleEntity = new TabTitleEntity();

        /// <summary>
        /// The bound title. TabPageUpDateView sets it from _tabTitleEntity, so subclasses edit
        /// _tabTitleEntity and then publish it.
        /// </summary>
        private TabTitleEntity _bindingTabTitleEntity;
        /// <summary>
        /// タイトルバー表示内容（CustomNavigationTitleView がバインドする）
        /// </summary>
        public TabTitleEntity TabTitleEntity
        {
            get => _bindingTabTitleEntity;
            set
            {
                _bindingTabTitleEntity = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// タブ画面のボタン押下可否（連打防止）
        /// </summary>
        public bool IsCanClick { get; set; } = true;

        /// <summary>
        /// タブ移動（TabPageMove）で表示されたか
        /// </summary>
        public bool TabEventFlag { get; private set; }

        // 業務日付取得用モデル
        private TopModel _topModel;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="navigationService">画面制御</param>
        /// <param name="aFlag">フラグ</param>
        public TopViewModelBase(INavigationService navigationService, bool aFlag = false) : base(navigationService, aFlag)
        {
            // タイトルバーのメニューボタン
            AddMenuCommand();
        }

        /// <summary>
        /// タイトルバーのメニューボタン登録（メインメニュー画面がビルドにある場合に実装される）
        /// </summary>
        partial void AddMenuCommand();

        #region タブ表示
        /// <summary>
        /// タブの画面が表示された：初期処理（サーバ営業日取得から始まる画面の更新）を開始する
        /// </summary>
        public virtual void TabAppearing(object sender, EventArgs eventArgs)
        {
            // The returned task is discarded, so this method returns at once while the processing
            // continues asynchronously.
            _ = InitialProcessingStartAsyncHanldeError();
        }

        /// <summary>
        /// タブの画面が非表示になった
        /// </summary>
        public virtual void TabDisappearing(object sender, EventArgs eventArgs)
        {
            // Leaving the tab releases the click lock, so a screen that was left while locked
            // accepts taps again when it returns.
            IsCanClick = true;
        }

        /// <summary>
        /// タブ切替で表示された（MainPage から呼ばれる）
        /// </summary>
        public void OnTabAppearing(object sender, EventArgs eventArgs)
        {
            TabAppearing(sender, eventArgs);
            // Cleared after TabAppearing returns. Only code that runs before that point sees a
            // true value set by TabPAgeMoveEventFlag; work after the first await in the discarded
            // initial task sees false.
            TabEventFlag = false;
        }

        /// <summary>
        /// タブ移動で表示されることを通知する
        /// </summary>
        public void TabPAgeMoveEventFlag(bool aFlag)
        {
            TabEventFlag = aFlag;
        }

        /// <summary>
        /// タブのルート画面に戻った：画面を再表示する
        /// </summary>
        public void TabPageFocused()
        {
            // Takes the same path as a tab switch but leaves TabEventFlag unchanged.
            TabAppearing(context, EventArgs.Empty);
        }

        /// <summary>
        /// 描画更新：タイトルバーの表示内容を反映する
        /// </summary>
        protected virtual void TabPageUpDateView()
        {
            // Both fields then reference the same entity, whose own property setters tell the
            // bound view about later changes.
            TabTitleEntity = _tabTitleEntity;
            OnPropertyChanged(nameof(TabTitleEntity));
        }
        #endregion

        #region サーバ営業日取得
        /// <summary>
        /// サーバ営業日（AI-006）を取得し、休止中でなければ Complete_ServerBusinessDateAcquisition を呼ぶ
        /// </summary>
        /// <param name="aFlag">呼出し元の指定（新規申込タブは true）</param>
        protected void ServerBusinessDateAcquisition(bool aFlag)
        {
            // Created once on first use and reused afterwards, so it keeps the screen id this view
            // model had at that time.
            _topModel ??= new TopModel(this);
            _topModel.ServerBusinessDateAcquisition(Complete_ServerBusinessDateAcquisition);
        }

        /// <summary>
        /// サーバ営業日取得完了
        /// </summary>
        protected virtual void Complete_ServerBusinessDateAcquisition()
        {
        }

        /// <summary>
        /// 業務日付取得のビジネスモデル
        /// </summary>
        private class TopModel : BusinessModel
        {
            public TopModel(ViewModelBase aVm) : base(aVm, aVm.ViewModelScreenId)
            {
                base.ModelBaseScreenId = aVm.ViewModelScreenId;
            }

            /// <summary>
            /// Clears the operation-log data and calls AI-006. On completion it runs aFunction
            /// unless CheckClosingTime reports the closed period; a null aFunction is skipped.
            /// </summary>
            public void ServerBusinessDateAcquisition(Action aFunction)
            {
                base.localDataStore.ClearDtcIfDataByLeavingOperationLog();
                base.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"], () =>
                {
                    // 休止中は休止画面の処理に任せる
                    if (base.CheckClosingTime())
                    {
                        return;
                    }
                    aFunction?.Invoke();
                });
            }
        }
        #endregion

        #region 性能測定
        /// <summary>
        /// 性能測定ログ（チケット表示）
        /// </summary>
        protected void PerformanceMeasurementTicketDebugWriteLine(int aCount)
        {
            // For aCount 3, the logged tag is "Ticket[3]".
            PerformanceMeasurementDebugWriteLine("Ticket[" + aCount + "]");
        }

        /// <summary>
        /// 性能測定ログ（ジオフェンス）
        /// </summary>
        protected void PerformanceMeasurementGeofenceDebugWriteLine()
        {
            PerformanceMeasurementDebugWriteLine("Geofence");
        }
        #endregion
    }

    /// <summary>
    /// タブ画面のタイトルバー表示内容
    /// </summary>
    public class TabTitleEntity : BaseEntity
    {
        // タイトル
        private string _titleName = string.Empty;
        /// <summary>
        /// Each setter raises PropertyChanged even when the value is unchanged.
        /// </summary>
        public string TitleName { get => _titleName; set { _titleName = value; OnPropertyChanged(); } }

        // デバッグ表示
        private string _debugTitleLabel = string.Empty;
        public string DebugTitleLabel { get => _debugTitleLabel; set { _debugTitleLabel = value; OnPropertyChanged(); } }

        private bool _isVisibleDebugLabel;
        public bool IsVisibleDebugLabel { get => _isVisibleDebugLabel; set { _isVisibleDebugLabel = value; OnPropertyChanged(); } }

        // 並び替え（選択可）
        private bool _isVisibleTitleRightActiveSortLabel;
        public bool IsVisibleTitleRightActiveSortLabel { get => _isVisibleTitleRightActiveSortLabel; set { _isVisibleTitleRightActiveSortLabel = value; OnPropertyChanged(); } }

        // 並び替え（選択不可）
        private bool _isVisibleTitleRightInactiveSortLabel;
        public bool IsVisibleTitleRightInactiveSortLabel { get => _isVisibleTitleRightInactiveSortLabel; set { _isVisibleTitleRightInactiveSortLabel = value; OnPropertyChanged(); } }

        // 完了
        private bool _isVisibleTitleRightInactiveCompleteLabel;
        public bool IsVisibleTitleRightInactiveCompleteLabel { get => _isVisibleTitleRightInactiveCompleteLabel; set { _isVisibleTitleRightInactiveCompleteLabel = value; OnPropertyChanged(); } }
    }
}
