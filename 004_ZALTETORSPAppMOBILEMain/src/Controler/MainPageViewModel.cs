/*
 * Drives the five-tab main screen. It tracks the selected tab, keeps the screen id of the tab
 * being shown, and sets the notification tab's icon and badge color from unread counts in the
 * local data store. OnTapTabEvent runs on each tab selection. When the reservation tab is chosen
 * directly, it writes the operation mode and the outgoing tab's screen id into the shared
 * screen-state record before it switches the held screen id. OnInitTab asks the current tab to
 * redisplay itself, and InitializeAsync, OnDrowTabIcon and each tab tap refresh the icon.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler
{
    /// <summary>
    /// メイン画面（5つのタブ）のビューモデル
    /// </summary>
    public class MainPageViewModel : ViewModelBase
    {
        // お知らせタブのアイコン（未読なし／未読あり）
        private const string NOTIFICATION_ICON_READ = "toolba_notice_off.png";
        private const string NOTIFICATION_ICON_UNREAD = "toolba_notice_on.png";

        // 新規申込タブのタブ番号
        private const int TAB_INDEX_RESERVATION = 2;

        /// <summary>
        /// 選択中のタブ番号
        /// </summary>
        public int NowIndex { get; set; }

        /// <summary>
        /// Starts as the no-unread icon, so the tab shows an icon before the first count is read.
        /// </summary>
        private string _notificationIcon = NOTIFICATION_ICON_READ;
        /// <summary>
        /// お知らせタブのアイコン
        /// </summary>
        public string NotificationIcon
        {
            get => _notificationIcon;
            set
            {
                _notificationIcon = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Transparent hides the badge; it turns red only when the summed unread count is positive.
        /// </summary>
        private Color _badColor = Colors.Transparent;
        /// <summary>
        /// お知らせタブのバッジの色（未読があれば赤）
        /// </summary>
        public Color BadColor
        {
            get => _badColor;
            set
            {
                _badColor = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="navigationService">画面制御</param>
        /// <param name="aFlag">フラグ</param>
        public MainPageViewModel(INavigationService navigationService, bool aFlag) : base(navigationService, aFlag)
        {
        }

        /// <summary>
        /// 初期化処理：お知らせの未読をタブに表示する
        /// </summary>
        public override Task InitializeAsync(object navigationData)
        {
            // The icon is refreshed before the base initialization runs.
            OnUpdateTabIcon();
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// タブが選択された
        /// </summary>
        /// <param name="aIndex">選択されたタブ番号</param>
        /// <param name="aTabEventFlag">タブ移動（TabPageMove）による選択か</param>
        public void OnTapTabEvent(int aIndex, bool aTabEventFlag)
        {
            // The index is stored before anything else, so OnInitTab later targets the tab chosen
            // here.
            NowIndex = aIndex;
            // 新規申込タブを直接選んだ（表示する子画面は "0"）：ホームの「新幹線・特急列車の予約」と同じ操作モード・遷移元にする
            if (aIndex == TAB_INDEX_RESERVATION && !aTabEventFlag && localDataStore != null)
            {
                DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
                dtaScrStt.OperationMode = EnumProccessor.EnumToString(eOperationMode.TicketlessReservationTicketType);
                // 遷移元画面名：表示していたタブの画面
                dtaScrStt.TransitionParent = ViewModelScreenId;
                localDataStore.SetDataStore(dtaScrStt);
            }
            // 表示中のタブの画面IDを持つ（同じ画面への移動は NavigationService が初期化しない）
            ViewModelScreenId = (navigationService.GetTabPageObject(aIndex) as ViewModelBase)?.ViewModelScreenId;
            OnUpdateTabIcon();
        }

        /// <summary>
        /// 表示中のタブを初期表示に戻す
        /// </summary>
        public override void OnInitTab(bool aFlag)
        {
            // When aFlag is false nothing happens. A tab whose view model does not implement
            // ITabViewModelBase is skipped.
            if (aFlag)
            {
                (navigationService.GetTabPageObject(NowIndex) as ITabViewModelBase)?.TabPageFocused();
            }
        }

        /// <summary>
        /// タブのアイコンを描画する
        /// </summary>
        public override void OnDrowTabIcon()
        {
            OnUpdateTabIcon();
        }

        /// <summary>
        /// お知らせの未読数からお知らせタブのアイコンとバッジを更新する
        /// </summary>
        public override void OnUpdateTabIcon()
        {
            // Without a local store, the icon and badge keep their previous values.
            if (localDataStore == null)
            {
                return;
            }
            // The unread counts of the two notice records are summed. For example, 0 and 3 give 3,
            // which selects the "on" icon and a red badge, while 0 and 0 give the "off" icon and a
            // transparent badge.
            int unread = localDataStore.GetDataStore<DtuNotice>().NumOfUnread + localDataStore.GetDataStore<DtuNtcMyp>().NumOfUnread;
            NotificationIcon = unread > 0 ? NOTIFICATION_ICON_UNREAD : NOTIFICATION_ICON_READ;
            BadColor = unread > 0 ? Colors.Red : Colors.Transparent;
        }
    }
}
