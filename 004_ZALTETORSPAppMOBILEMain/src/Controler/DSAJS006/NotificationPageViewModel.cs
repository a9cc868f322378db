/*
 * Shows three kinds of notice: broadcast and per-user HTML taken from the DtuNotice and DtuNtcMyp
 * stores, and push notices read from the PushNoticeReadManage table and split into reservation and
 * guidance lists. Loading runs as a chain driven by _phase. After the server business date is
 * fetched, each Complete_CommonBaseProcessing call starts the next update, and the last one
 * rebuilds the screen with UpdateView. Tab clicks and leaving the tab start a shorter chain: one
 * read-management update, then a refresh. ShowSelectedTab records the kind on screen in the shared
 * NoticeType store.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Notice;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS006
{
    /// <summary>
    /// お知らせ ビューモデル クラス
    /// 一斉通知（AI-601）・任意の通知（AI-604）・プッシュ通知（AI-605）の３種類を表示し、
    /// 表示した種類は次の共通基盤処理（画面切替・タブ離脱時）で既読にする。
    /// </summary>
    public class NotificationPageViewModel : TopViewModelBase
    {
        #region 定数
        /// <summary>
        /// プッシュ通知種別：案内
        /// </summary>
        public const string NOTIFICATION_INFO_TYPE_GUIDANCE = "1";

        /// <summary>
        /// プッシュ通知種別：予約情報
        /// </summary>
        public const string NOTIFICATION_INFO_TYPE_RESERVATION = "2";

        /// <summary>
        /// 既読フラグ：未読
        /// </summary>
        public const string READ_FLG_UNREAD = "0";

        /// <summary>
        /// 続きを読むを表示する文字数
        /// </summary>
        public const int READ_MORE_LENGTH = 40;

        // 共通基盤処理の段階
        private const int PHASE_NONE = 0;
        /// <summary>
        /// Phases of the update chain. PHASE_READ leads to PHASE_NOTICE, which leads to
        /// PHASE_PUSH_NOTICE. Completing in PHASE_PUSH_NOTICE, or in PHASE_NONE, refreshes the
        /// screen and returns the chain to PHASE_NONE.
        /// </summary>
        private const int PHASE_NOTICE = 1;
        private const int PHASE_PUSH_NOTICE = 2;
        private const int PHASE_READ = 3;
        #endregion

        #region フィールド
        /// <summary>
        /// Created in InitializeAsync; until then it is null, which is why TabDisappearing and
        /// Dispose check for null.
        /// </summary>
        private NotificationPageModel _modelInstance;
        private NotificationPageEntity _bindingEntity;
        private string _allUserHtml;
        private string _individualHtml;
        /// <summary>
        /// PHASE_NONE means no chain is running; TabDisappearing starts a chain only in that state.
        /// </summary>
        private int _phase = PHASE_NONE;
        #endregion

        #region プロパティ
        /// <summary>
        /// バインディング情報
        /// </summary>
        public NotificationPageEntity BindingEntity
        {
            get => _bindingEntity;
            set
            {
                _bindingEntity = value;
                OnPropertyChanged(nameof(BindingEntity));
            }
        }

        /// <summary>
        /// 一斉通知の表示HTML
        /// </summary>
        public string AllUserHtml
        {
            get => _allUserHtml;
            set
            {
                _allUserHtml = value;
                OnPropertyChanged(nameof(AllUserHtml));
            }
        }

        /// <summary>
        /// 任意の通知の表示HTML
        /// </summary>
        public string IndividualHtml
        {
            get => _individualHtml;
            set
            {
                _individualHtml = value;
                OnPropertyChanged(nameof(IndividualHtml));
            }
        }

        /// <summary>
        /// [コマンド] 続きを読む／閉じる
        /// </summary>
        public ICommand ReadMoreCommand { get; private set; }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="navigationService">ナビゲーションサービス</param>
        public NotificationPageViewModel(INavigationService navigationService) : base(navigationService, false)
        {
            ViewModelScreenId = "DSAJS006";

            // Each button name is tied to its handler; every handler goes through SelectTab.
            AddCommandFunctionTableBtn("btnAllUser", BtnAllUser_OnClicked);
            AddCommandFunctionTableBtn("btnIndividual", BtnIndividual_OnClicked);
            AddCommandFunctionTableBtn("btnPushNotice", BtnPushNotice_OnClicked);
            AddCommandFunctionTableBtn("btnReservationInformation", BtnReservationInformation_OnClicked);
            AddCommandFunctionTableBtn("btnGuidanceInformation", BtnGuidanceInformation_OnClicked);

            // Toggles the expanded state of one push notice; a null item is ignored.
            ReadMoreCommand = new Command<NotificationPageEntity.PushNoticeTabEntity>(item =>
            {
                if (item != null)
                {
                    item.IsOpenReadMore = !item.IsOpenReadMore;
                }
            });
        }
        #endregion

        #region 画面処理
        /// <summary>
        /// 初期化
        /// </summary>
        public override Task InitializeAsync(object navigationData)
        {
            // The model and a fresh entity are built here, so every selection flag starts from the
            // entity's defaults.
            _modelInstance = new NotificationPageModel(this, ViewModelScreenId);
            BindingEntity = new NotificationPageEntity();

            _tabTitleEntity.TitleName = "お知らせ";
            _tabTitleEntity.IsVisibleTitleRightActiveSortLabel = false;
            _tabTitleEntity.IsVisibleTitleRightInactiveCompleteLabel = false;
            _tabTitleEntity.IsVisibleTitleRightInactiveSortLabel = false;
            TabTitleEntity = _tabTitleEntity;

            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// 初期処理開始：サーバ営業日取得 → お知らせ取得（AI-601/604）→ プッシュ通知取得（AI-605）→ 表示
        /// </summary>
        public override Task InitialProcessingStartAsync()
        {
            // The indicator stays open through the whole chain and is closed only at the end of
            // UpdateView.
            _modelInstance.DoShowPopUpActivityIndicator();
            ServerBusinessDateAcquisition(false);
            return base.InitialProcessingStartAsync();
        }

        /// <summary>
        /// サーバ営業日取得後：前回表示したお知らせを既読にしてから、お知らせを取り直す
        /// </summary>
        protected override void Complete_ServerBusinessDateAcquisition()
        {
            // Starts the full chain. With PHASE_READ set, three completions follow: READ starts
            // the splash-variant update, NOTICE starts the push-table update, and the third
            // completion refreshes the screen. The AI-601/604 error callback is registered first,
            // so an error in those requests takes the path set by
            // CallBackErrorSetNextApiCallRoute.
            _phase = PHASE_READ;
            _modelInstance.SetApiErrorCallBackAI601Or604Func(CallBackErrorSetNextApiCallRoute);
            UpdateNotificationReadManagemen(_modelInstance);
        }

        /// <summary>
        /// 共通基盤処理完了時：段階ごとに次の通信へ進み、最後に画面を更新する
        /// </summary>
        protected override void Complete_CommonBaseProcessing()
        {
            ConsoleLog.WriteLine("ID[" + ViewModelScreenId + "] Complete_CommonBaseProcessing phase " + _phase);
            // Each phase moves one step forward before it starts the next update. A completion
            // that arrives for that update then reads the new phase and does not run the same step
            // twice.
            switch (_phase)
            {
                case PHASE_READ:
                    _phase = PHASE_NOTICE;
                    UpdateNotificationReadManagemenForSplash(_modelInstance);
                    break;
                case PHASE_NOTICE:
                    _phase = PHASE_PUSH_NOTICE;
                    UpdatePushNotificationReadManagementTable(_modelInstance);
                    break;
                // Final step: the error callback is cleared so later AI-601/604 errors get the
                // normal handling, and only then is the screen rebuilt.
                default:
                    _phase = PHASE_NONE;
                    _modelInstance.SetApiErrorCallBackFuncClear();
                    UpdateView();
                    break;
            }
        }

        /// <summary>
        /// タブを離れる時：表示したお知らせを既読にする
        /// </summary>
        public override void TabDisappearing(object sender, EventArgs eventArgs)
        {
            base.TabDisappearing(sender, eventArgs);
            // Runs only when no chain is in progress and a kind has been shown since NoticeState
            // left its default. Setting PHASE_PUSH_NOTICE means the single completion goes
            // straight to the refresh.
            if (_modelInstance != null && _phase == PHASE_NONE
                && localDataStore.GetDataStore<NoticeType>().NoticeState != NoticeType.NOTICE_DEFAULT)
            {
                _phase = PHASE_PUSH_NOTICE;
                _modelInstance.SetApiErrorCallBackAI601Or604Func(CallBackErrorSetNextApiCallRoute);
                UpdateNotificationReadManagemen(_modelInstance);
            }
        }

        /// <summary>
        /// 画面を更新する
        /// </summary>
        public void UpdateView()
        {
            DtuNotice dtuNotice = localDataStore.GetDataStore<DtuNotice>();
            DtuNtcMyp dtuNtcMyp = localDataStore.GetDataStore<DtuNtcMyp>();
            // Missing stores give empty HTML and zero unread counts, and a null table gives an
            // empty list, so the screen still renders with nothing loaded.
            List<PushNoticeReadManage> pushNotices = localDataBase.GetDataTable<PushNoticeReadManage>() ?? new List<PushNoticeReadManage>();

            AllUserHtml = dtuNotice?.ViewHTML ?? string.Empty;
            IndividualHtml = dtuNtcMyp?.ViewHTML ?? string.Empty;

            var entity = BindingEntity;
            // A broadcast or per-user badge shows only when its unread count is above zero.
            entity.IsVisibleAllUserButtonBadge = (dtuNotice?.NumOfUnread ?? 0) > 0;
            entity.IsVisibleIndividualButtonBadge = (dtuNtcMyp?.NumOfUnread ?? 0) > 0;
            // The push-tab badge counts both types together: it shows if any row, reservation or
            // guidance, still has ReadFlg "0".
            entity.IsVisiblePushNoticeButtonBadge = pushNotices.Any(x => x.ReadFlg == READ_FLG_UNREAD);

            entity.PushNoticeReservationInformationList = CreatePushNoticeList(pushNotices, NOTIFICATION_INFO_TYPE_RESERVATION);
            entity.PushNoticeGuidanceInformationList = CreatePushNoticeList(pushNotices, NOTIFICATION_INFO_TYPE_GUIDANCE);
            entity.BadgeReservationInformationColor = BadgeColor(entity.PushNoticeReservationInformationList.Any(x => x.Unread));
            entity.BadgeGuidanceInformationColor = BadgeColor(entity.PushNoticeGuidanceInformationList.Any(x => x.Unread));

            ShowSelectedTab(entity);

            _modelInstance.DoClosePopUpActivityIndicator();
            PageIsVisible = true;

            // タブのバッジ（未読件数）を更新する
            navigationService.UpdateUnreadBadge();
            TabPageUpDateView();
        }

        /// <summary>
        /// 選択中のタブに合わせて表示を切り替え、表示したお知らせの種類を既読対象にする
        /// </summary>
        private void ShowSelectedTab(NotificationPageEntity entity)
        {
            // HTML is shown only for the selected tab and only when it is not empty. For example,
            // with the broadcast tab selected and AllUserHtml empty, both HTML flags are false and
            // the push tab is not selected, so IsVisibleNoNotice becomes true.
            entity.IsVisibleAllUserHtmlSources = entity.IsSelectedAllUserButton && !string.IsNullOrEmpty(AllUserHtml);
            entity.IsVisibleIndividualHtmlSources = entity.IsSelectedIndividualButton && !string.IsNullOrEmpty(IndividualHtml);
            // The push list always follows the reservation flag, even when the push tab is not
            // selected; visibility is then limited by IsSelectedPushNoticeButton.
            entity.PushNoticeList = entity.IsSelectedReservationInformation ? entity.PushNoticeReservationInformationList : entity.PushNoticeGuidanceInformationList;
            entity.IsVisiblePushNoticeList = entity.IsSelectedPushNoticeButton && entity.PushNoticeList.Count > 0;
            entity.IsVisibleReservationInformationNoNotice = entity.IsSelectedPushNoticeButton && entity.IsSelectedReservationInformation && entity.PushNoticeList.Count == 0;
            entity.IsVisibleGuidanceInformationNoNotice = entity.IsSelectedPushNoticeButton && entity.IsSelectedGuidanceInformation && entity.PushNoticeList.Count == 0;
            entity.IsVisibleNoNotice = !entity.IsVisibleAllUserHtmlSources && !entity.IsVisibleIndividualHtmlSources && !entity.IsSelectedPushNoticeButton;

            // The first match wins: broadcast, then per-user, then reservation, otherwise
            // guidance. For example, with the push tab and reservation selected, the state is
            // NOTICE_PUSH_RESERVATION. The state is saved back so that TabDisappearing and the
            // next tab switch can see which kind was shown.
            NoticeType noticeType = localDataStore.GetDataStore<NoticeType>();
            if (entity.IsSelectedAllUserButton)
            {
                noticeType.NoticeState = NoticeType.NOTICE_ALL;
            }
            else if (entity.IsSelectedIndividualButton)
            {
                noticeType.NoticeState = NoticeType.NOTICE_USER;
            }
            else if (entity.IsSelectedReservationInformation)
            {
                noticeType.NoticeState = NoticeType.NOTICE_PUSH_RESERVATION;
            }
            else
            {
                noticeType.NoticeState = NoticeType.NOTICE_PUSH_GUIDANCE;
            }
            localDataStore.SetDataStore(noticeType);

            // 再描画
            BindingEntity = entity;
        }

        /// <summary>
        /// プッシュ通知の一覧を作る（新しい順）
        /// </summary>
        private static ObservableCollection<NotificationPageEntity.PushNoticeTabEntity> CreatePushNoticeList(List<PushNoticeReadManage> aPushNotices, string aType)
        {
            var list = new ObservableCollection<NotificationPageEntity.PushNoticeTabEntity>();
            // Only rows whose type matches are kept, newest Recno first. A message longer than 40
            // characters is cut to its first 40 plus an ellipsis, with read-more turned on; for
            // example, a 45-character message shows 40 characters plus the ellipsis. A message of
            // exactly 40 characters is shown whole, and a null message becomes empty. An empty
            // LastUpdateTime gives an empty date.
            foreach (var notice in aPushNotices.Where(x => x.NotificationInfoType == aType).OrderByDescending(x => x.Recno))
            {
                string message = notice.Message ?? string.Empty;
                list.Add(new NotificationPageEntity.PushNoticeTabEntity
                {
                    Unread = notice.ReadFlg == READ_FLG_UNREAD,
                    NoticeDate = string.IsNullOrEmpty(notice.LastUpdateTime) ? string.Empty : notice.LastUpdateTime.StringToDateTime().ToString("yyyy/MM/dd HH:mm"),
                    NoticeContent = message.Length > READ_MORE_LENGTH ? message.Substring(0, READ_MORE_LENGTH) + "…" : message,
                    NoticeContentReadMore = message,
                    IsVisibleReadMore = message.Length > READ_MORE_LENGTH,
                });
            }
            return list;
        }

        /// <summary>
        /// Looks up the red resource for unread and the transparent one otherwise, so the badge
        /// turns invisible by colour rather than by visibility.
        /// </summary>
        private static Microsoft.Maui.Graphics.Color BadgeColor(bool aUnread)
        {
            return (Microsoft.Maui.Graphics.Color)Application.Current.Resources[aUnread ? "inputErrorTextColorRed" : "colorTransparent"];
        }

        /// <summary>
        /// 表示する種類を切り替える：前に表示していた種類を既読にしてから表示し直す
        /// </summary>
        private Task SelectTab(Action<NotificationPageEntity> aSelect)
        {
            // The selection flags change first, but NoticeState is rewritten only by
            // ShowSelectedTab after the refresh. While this read update runs, it still holds the
            // kind shown before the click. PHASE_PUSH_NOTICE makes the next completion go straight
            // to UpdateView.
            aSelect(BindingEntity);
            _modelInstance.DoShowPopUpActivityIndicator();
            _phase = PHASE_PUSH_NOTICE;
            _modelInstance.SetApiErrorCallBackAI601Or604Func(CallBackErrorSetNextApiCallRoute);
            UpdateNotificationReadManagemen(_modelInstance);
            return Task.CompletedTask;
        }
        #endregion

        #region ボタン
        /// <summary>
        /// 一斉通知タブ押下
        /// </summary>
        private Task BtnAllUser_OnClicked()
        {
            return SelectTab(entity =>
            {
                entity.IsSelectedAllUserButton = true;
                entity.IsSelectedIndividualButton = false;
                entity.IsSelectedPushNoticeButton = false;
            });
        }

        /// <summary>
        /// 任意の通知タブ押下
        /// </summary>
        private Task BtnIndividual_OnClicked()
        {
            return SelectTab(entity =>
            {
                entity.IsSelectedAllUserButton = false;
                entity.IsSelectedIndividualButton = true;
                entity.IsSelectedPushNoticeButton = false;
            });
        }

        /// <summary>
        /// プッシュ通知タブ押下
        /// </summary>
        private Task BtnPushNotice_OnClicked()
        {
            return SelectTab(entity =>
            {
                entity.IsSelectedAllUserButton = false;
                entity.IsSelectedIndividualButton = false;
                entity.IsSelectedPushNoticeButton = true;
            });
        }

        /// <summary>
        /// プッシュ通知：予約情報押下
        /// </summary>
        private Task BtnReservationInformation_OnClicked()
        {
            return SelectTab(entity =>
            {
                entity.IsSelectedReservationInformation = true;
                entity.IsSelectedGuidanceInformation = false;
            });
        }

        /// <summary>
        /// プッシュ通知：案内押下
        /// </summary>
        private Task BtnGuidanceInformation_OnClicked()
        {
            return SelectTab(entity =>
            {
                entity.IsSelectedReservationInformation = false;
                entity.IsSelectedGuidanceInformation = true;
            });
        }
        #endregion

        /// <summary>
        /// 破棄
        /// </summary>
        public override void Dispose()
        {
            // Null-conditional because InitializeAsync may never have run; the model is disposed
            // before the base class.
            _modelInstance?.Dispose();
            _modelInstance = null;
            base.Dispose();
        }
    }
}
