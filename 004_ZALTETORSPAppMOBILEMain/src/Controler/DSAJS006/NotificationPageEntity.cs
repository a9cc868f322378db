/*
 * Holds the bindable display state for a notification screen with three tabs (all-user,
 * individual, push notice) and, under the push notice tab, two sub-selections (reservation
 * information and guidance). Each selection flag lives in a private field. Its setter raises
 * PropertyChanged only for the colour and visibility properties derived from it, and those
 * properties are recomputed on every read from Application.Current.Resources. Rows of the push
 * notice lists use the nested PushNoticeTabEntity, which toggles its own expanded text. The
 * auto-properties raise no notification, so a bound view is not told when they change.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS006
{
    /// <summary>
    /// 受け取った通知情報を表示するクラス
    /// </summary>
    public class NotificationPageEntity : INotifyPropertyChanged
    {
        #region プロパティ


        /// <summary>
        /// 一斉通知表示フラグ
        /// </summary>
        private bool _isSelectedAllUserButton = true;

        /// <summary>
        /// 一斉通知表示フラグ
        /// </summary>
        public bool IsSelectedAllUserButton
        {
            // Starts true, so the all-user tab is the selected one when the object is created,
            // while the individual and push notice flags start false.
            get => _isSelectedAllUserButton;
            set
            {
                // The equality guard skips all notifications when the value does not change, so
                // setting true on an already selected tab raises nothing. This class does not
                // clear the other tab flags, so it never enforces that only one tab is selected.
                if (_isSelectedAllUserButton != value)
                {
                    _isSelectedAllUserButton = value;
                    // Only the three properties derived from this flag are raised. The name
                    // IsSelectedAllUserButton itself is not raised, so a binding on the flag is
                    // not notified by this setter.
                    OnPropertyChanged(nameof(AllUserButtonTextColor));
                    OnPropertyChanged(nameof(AllUserButtonBgColor));
                    OnPropertyChanged(nameof(IsVisibleAllUserButtonUnderLine));
                }
            }
        }

        /// <summary>
        /// 任意の通知表示フラグ
        /// </summary>
        private bool _isSelectedIndividualButton;

        /// <summary>
        /// 任意の通知表示フラグ
        /// </summary>
        public bool IsSelectedIndividualButton
        {
            get => _isSelectedIndividualButton;
            set
            {
                // The same guard applies as for the all-user flag: unchanged values raise nothing,
                // and the other tab flags are left as they are.
                if (_isSelectedIndividualButton != value)
                {
                    _isSelectedIndividualButton = value;
                    OnPropertyChanged(nameof(IndividualButtonTextColor));
                    OnPropertyChanged(nameof(IndividualButtonBgColor));
                    OnPropertyChanged(nameof(IsVisibleIndividualButtonUnderLine));
                }
            }
        }

        /// <summary>
        /// プッシュ通知表示フラグ
        /// </summary>
        private bool _isSelectedPushNoticeButton;

        /// <summary>
        /// プッシュ通知表示フラグ
        /// </summary>
        public bool IsSelectedPushNoticeButton
        {
            get => _isSelectedPushNoticeButton;
            set
            {
                if (_isSelectedPushNoticeButton != value)
                {
                    // Besides the tab's own text colour, background and underline, this flag also
                    // drives the reservation/guidance area and both sub-selection labels, so all
                    // six dependants are raised here.
                    _isSelectedPushNoticeButton = value;
                    OnPropertyChanged(nameof(PushNoticeButtonTextColor));
                    OnPropertyChanged(nameof(PushNoticeButtonBgColor));
                    OnPropertyChanged(nameof(IsVisiblePushNoticeButtonUnderLine));
                    OnPropertyChanged(nameof(IsVisibleReservationGuidanceArea));
                    OnPropertyChanged(nameof(IsVisibleReservationInformationLabel));
                    OnPropertyChanged(nameof(IsVisibleGuidanceInformationLabel));
                }
            }
        }

        /// <summary>
        /// 一斉通知ボタンのテキストカラー
        /// </summary>
        public Microsoft.Maui.Graphics.Color AllUserButtonTextColor
        {
            get
            {
                // A selected tab reads the resource key colorGreen, and an unselected tab reads
                // colorBlack. The ResourceDictionary indexer throws KeyNotFoundException if a key
                // is missing, and the cast throws if the stored value is not a Color.
                if (_isSelectedAllUserButton)
                {
                    return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorGreen"];
                }
                return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorBlack"];
            }
        }

        /// <summary>
        /// 任意の通知ボタンのテキストカラー
        /// </summary>
        public Microsoft.Maui.Graphics.Color IndividualButtonTextColor
        {
            get
            {
                if (_isSelectedIndividualButton)
                {
                    return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorGreen"];
                }
                return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorBlack"];
            }
        }

        /// <summary>
        /// プッシュ通知ボタンのテキストカラー
        /// </summary>
        public Microsoft.Maui.Graphics.Color PushNoticeButtonTextColor
        {
            get
            {
                if (_isSelectedPushNoticeButton)
                {
                    return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorGreen"];
                }
                return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorBlack"];
            }
        }

        /// <summary>
        /// 一斉通知ボタンのバックカラー
        /// </summary>
        public Microsoft.Maui.Graphics.Color AllUserButtonBgColor
        {
            get
            {
                // Selected tabs use the resource contentsTopTabActiveBgColor112, and unselected
                // tabs use colorCustomPaleGray. The lookup happens on every read, so the colour
                // follows whatever the resource dictionary holds at that moment.
                if (_isSelectedAllUserButton)
                {
                    return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["contentsTopTabActiveBgColor112"];
                }
                return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorCustomPaleGray"];
            }
        }

        /// <summary>
        /// 任意の通知ボタンのバックカラー
        /// </summary>
        public Microsoft.Maui.Graphics.Color IndividualButtonBgColor
        {
            get
            {
                if (_isSelectedIndividualButton)
                {
                    return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["contentsTopTabActiveBgColor112"];
                }
                return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorCustomPaleGray"];
            }
        }

        /// <summary>
        /// プッシュ通知ボタンのバックカラー
        /// </summary>
        public Microsoft.Maui.Graphics.Color PushNoticeButtonBgColor
        {
            get
            {
                if (_isSelectedPushNoticeButton)
                {
                    return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["contentsTopTabActiveBgColor112"];
                }
                return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorCustomPaleGray"];
            }
        }

        /// <summary>
        /// 一斉通知ボタンの下線表示フラグ
        /// </summary>
        public bool IsVisibleAllUserButtonUnderLine
        {
            get
            {
                // This simply mirrors the selection flag: true exactly when the all-user tab is
                // selected. The same pattern holds for the other two underline properties.
                if (_isSelectedAllUserButton)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 任意の通知ボタンの下線表示フラグ
        /// </summary>
        public bool IsVisibleIndividualButtonUnderLine
        {
            get
            {
                // The underline is visible only when the individual tab flag is true.
                if (_isSelectedIndividualButton)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// プッシュ通知ボタンの下線表示フラグ
        /// </summary>
        public bool IsVisiblePushNoticeButtonUnderLine
        {
            get
            {
                // The underline is visible only when the push notice tab flag is true.
                if (_isSelectedPushNoticeButton)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 一斉通知ボタンバッジ表示フラグ
        /// </summary>
        public bool IsVisibleAllUserButtonBadge { get; set; }

        /// <summary>
        /// 任意の通知ボタンバッジ表示フラグ
        /// </summary>
        public bool IsVisibleIndividualButtonBadge { get; set; }

        /// <summary>
        /// プッシュ通知ボタンバッジ表示フラグ
        /// </summary>
        public bool IsVisiblePushNoticeButtonBadge { get; set; }

        /// <summary>
        /// 予約案内エリア表示フラグ
        /// </summary>
        public bool IsVisibleReservationGuidanceArea
        {
            get
            {
                // The area depends on the push notice tab flag alone, not on which sub-selection
                // is active. For example, with the push notice tab selected and both
                // sub-selections false, the area is still shown.
                if (_isSelectedPushNoticeButton)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 予約情報表示フラグ
        /// </summary>
        private bool _isSelectedReservationInformation = true;

        /// <summary>
        /// 予約情報表示フラグ
        /// </summary>
        public bool IsSelectedReservationInformation
        {
            // The field starts true, so reservation information is the active sub-selection by
            // default while guidance starts false. This class does not make the two mutually
            // exclusive.
            get => _isSelectedReservationInformation;
            set
            {
                // Unchanged values raise nothing. A change raises the three derived styling
                // properties but not the flag's own name.
                if (_isSelectedReservationInformation != value)
                {
                    _isSelectedReservationInformation = value;
                    OnPropertyChanged(nameof(ReservationInformationBgColor));
                    OnPropertyChanged(nameof(ReservationInformationBorderColor));
                    OnPropertyChanged(nameof(ReservationInformationTextColor));
                }
            }
        }

        /// <summary>
        /// 案内表示フラグ
        /// </summary>
        private bool _isSelectedGuidanceInformation;

        /// <summary>
        /// 案内表示フラグ
        /// </summary>
        public bool IsSelectedGuidanceInformation
        {
            get => _isSelectedGuidanceInformation;
            set
            {
                // This guard works like the reservation flag's: it raises the three guidance
                // styling properties only when the value actually changes.
                if (_isSelectedGuidanceInformation != value)
                {
                    _isSelectedGuidanceInformation = value;
                    OnPropertyChanged(nameof(GuidanceInformationBgColor));
                    OnPropertyChanged(nameof(GuidanceInformationBorderColor));
                    OnPropertyChanged(nameof(GuidanceInformationTextColor));
                }
            }
        }

        /// <summary>
        /// 予約情報表示のバッジカラー
        /// </summary>
        public Microsoft.Maui.Graphics.Color BadgeReservationInformationColor { get; set; } = (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorTransparent"];

        /// <summary>
        /// 案内表示のバッジカラー
        /// </summary>
        public Microsoft.Maui.Graphics.Color BadgeGuidanceInformationColor { get; set; } = (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorTransparent"];

        /// <summary>
        /// 予約情報表示のバックカラー
        /// </summary>
        public Microsoft.Maui.Graphics.Color ReservationInformationBgColor
        {
            get
            {
                // Selected and unselected states form a pair of styles. Selected gives a
                // colorCustomGreen fill, a transparent border and colorWhite text. Unselected
                // gives a transparent fill, a colorLightGray border and colorBlack text.
                if (_isSelectedReservationInformation)
                {
                    return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorCustomGreen"];
                }
                return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorTransparent"];
            }
        }

        /// <summary>
        /// 予約情報表示のボーダーカラー
        /// </summary>
        public Microsoft.Maui.Graphics.Color ReservationInformationBorderColor
        {
            get
            {
                // The border is the inverse of the fill: it is transparent while selected and only
                // outlined when unselected.
                if (_isSelectedReservationInformation)
                {
                    return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorTransparent"];
                }
                return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorLightGray"];
            }
        }

        /// <summary>
        /// 予約情報表示のテキストカラー
        /// </summary>
        public Microsoft.Maui.Graphics.Color ReservationInformationTextColor
        {
            get
            {
                // The white text is meant to sit on the green fill chosen for the selected state,
                // and black text on the transparent unselected state.
                if (_isSelectedReservationInformation)
                {
                    return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorWhite"];
                }
                return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorBlack"];
            }
        }

        /// <summary>
        /// 予約情報ラベル表示フラグ
        /// </summary>
        public bool IsVisibleReservationInformationLabel
        {
            get
            {
                // This label is tied to the push notice tab flag, not to
                // IsSelectedReservationInformation. It therefore appears whenever that tab is
                // selected, whichever sub-selection is active.
                if (_isSelectedPushNoticeButton)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 案内表示のバックカラー
        /// </summary>
        public Microsoft.Maui.Graphics.Color GuidanceInformationBgColor
        {
            get
            {
                // This uses the same selected/unselected scheme as the reservation styling, driven
                // by the guidance flag.
                if (_isSelectedGuidanceInformation)
                {
                    return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorCustomGreen"];
                }
                return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorTransparent"];
            }
        }

        /// <summary>
        /// 案内表示のボーダーカラー
        /// </summary>
        public Microsoft.Maui.Graphics.Color GuidanceInformationBorderColor
        {
            get
            {
                // The border is transparent when the guidance sub-selection is selected and
                // colorLightGray otherwise.
                if (_isSelectedGuidanceInformation)
                {
                    return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorTransparent"];
                }
                return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorLightGray"];
            }
        }

        /// <summary>
        /// 案内表示のテキストカラー
        /// </summary>
        public Microsoft.Maui.Graphics.Color GuidanceInformationTextColor
        {
            get
            {
                // The text is colorWhite on the selected green fill and colorBlack otherwise.
                if (_isSelectedGuidanceInformation)
                {
                    return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorWhite"];
                }
                return (Microsoft.Maui.Graphics.Color)Application.Current.Resources["colorBlack"];
            }
        }

        /// <summary>
        /// 案内ラベル表示フラグ
        /// </summary>
        public bool IsVisibleGuidanceInformationLabel
        {
            get
            {
                // Like the reservation label, this depends only on the push notice tab flag.
                if (_isSelectedPushNoticeButton)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 該当データ無し表示フラグ
        /// </summary>
        public bool IsVisibleNoNotice { get; set; }

        /// <summary>
        /// 予約情報リストはりぼて 該当データ無し表示フラグ
        /// </summary>
        public bool IsVisibleReservationInformationNoNotice { get; set; }

        /// <summary>
        /// 案内リストはりぼて 該当データ無し表示フラグ
        /// </summary>
        public bool IsVisibleGuidanceInformationNoNotice { get; set; }


        /// <summary>
        /// お知らせ受信日時
        /// </summary>
        public string NoticeDate { get; set; }

        /// <summary>
        /// お知らせ受信日時のバッジ表示フラグ
        /// </summary>
        public bool IsVisibleNoticeDateBadge { get; set; }

        /// <summary>
        /// リンク先の文字列
        /// </summary>
        private string _webViewShowErrorStr;

        /// <summary>
        /// リンク先の文字列
        /// </summary>
        public string WebViewShowErrorStr
        {
            // Unlike the selection flags, this setter has no equality check.
            get => _webViewShowErrorStr;
            set
            {
                // Every assignment raises WebViewShowErrorStr, even when the same string is
                // assigned again.
                _webViewShowErrorStr = value;
                OnPropertyChanged(nameof(WebViewShowErrorStr));

            }
        }

        /// <summary>
        /// 一斉通知URL
        /// </summary>
        private string _allUserTabUrl;

        /// <summary>
        /// 一斉通知URL
        /// </summary>
        public string AllUserTabUrl
        {
            get => _allUserTabUrl;
            set
            {
                // This raises on every assignment with no comparison, so reassigning the same URL
                // still notifies any binding.
                _allUserTabUrl = value;
                OnPropertyChanged(nameof(AllUserTabUrl));
            }
        }

        /// <summary>
        /// 一斉通知画面は表示するかのフラグ
        /// </summary>
        public bool IsVisibleAllUserHtmlSources { get; set; }

        /// <summary>
        /// 任意通知URL
        /// </summary>
        private string _individualTabUrl;

        /// <summary>
        /// 任意通知URL
        /// </summary>
        public string IndividualTabUrl
        {
            get => _individualTabUrl;
            set
            {
                // This behaves like AllUserTabUrl: it notifies on every assignment, whether or not
                // the value changed.
                _individualTabUrl = value;
                OnPropertyChanged(nameof(IndividualTabUrl));
            }
        }

        /// <summary>
        /// 任意画面は表示するかのフラグ
        /// </summary>
        public bool IsVisibleIndividualHtmlSources { get; set; }

        /// <summary>
        /// プッシュ通知リストは表示するかのフラグ
        /// </summary>
        public bool IsVisiblePushNoticeList { get; set; }

        /// <summary>
        /// お知らせ一件の文面
        /// </summary>
        public string NoticeContent { get; set; }

        /// <summary>
        /// プッシュ通知リスト関連情報
        /// </summary>
        public class PushNoticeTabEntity : INotifyPropertyChanged
        {
            #region プロパティ

            /// <summary>
            /// 未読フラグ
            /// </summary>
            public bool Unread { get; set; }

            /// <summary>
            /// お知らせ受信日時
            /// </summary>
            public string NoticeDate { get; set; }


            /// <summary>
            /// お知らせ一件の文面
            /// </summary>
            public string NoticeContent { get; set; }

            /// <summary>
            /// 続きを読む表示フラグ
            /// </summary>
            public bool IsVisibleReadMore { get; set; }

            /// <summary>
            /// 続きを読むを開いているフラグ
            /// </summary>
            private bool _isOpenReadMore;

            /// <summary>
            /// 続きを読むを開いているフラグ
            /// </summary>
            public bool IsOpenReadMore
            {
                // The expanded state of one push notice row. Setting it is how the row switches
                // between its collapsed and full views.
                get => _isOpenReadMore;
                set
                {
                    // No equality check is made, so every set raises all four names below,
                    // including IsOpenReadMore itself, even if the value is unchanged.
                    _isOpenReadMore = value;
                    OnPropertyChanged(nameof(ReadMoreText));
                    OnPropertyChanged(nameof(ReadMoreUpDownText));
                    OnPropertyChanged(nameof(IsOpenReadMore));
                    // AllContent is raised here because its source, NoticeContentReadMore, is an
                    // auto-property that raises nothing itself. Toggling IsOpenReadMore is the
                    // only path in this class that re-announces AllContent.
                    OnPropertyChanged(nameof(AllContent));
                }
            }

            /// <summary>
            /// 全文
            /// </summary>
            public string AllContent
            {
                get
                {
                    // This returns NoticeContentReadMore, not NoticeContent, so the full text and
                    // the short text are filled in separately.
                    return NoticeContentReadMore;
                }
            }

            /// <summary>
            /// 続きを読むテキスト
            /// </summary>
            public string ReadMoreText
            {
                get
                {
                    // When the row is open, the label reads as a close action. When it is closed,
                    // the label reads as the read-more action.
                    if (IsOpenReadMore)
                    {
                        return "閉じる";
                    }
                    return "続きを読む";
                }
            }

            /// <summary>
            /// 矢印用テキスト
            /// </summary>
            public string ReadMoreUpDownText
            {
                get
                {
                    // The arrow follows the same state as ReadMoreText: up when open, down when
                    // closed.
                    if (IsOpenReadMore)
                    {
                        //上向き矢印
                        return "∧";
                    }
                    //下向き矢印
                    return "∨";
                }
            }

            /// <summary>
            /// お知らせ一件の文面(続きを読む時のダイアログ表示用)
            /// </summary>
            public string NoticeContentReadMore { get; set; }

            #endregion

            #region イベントハンドラ
            public event PropertyChangedEventHandler PropertyChanged;
            #endregion

            #region メソッド
            /// <summary>
            /// Every call in this class passes a nameof explicitly, so the CallerMemberName default
            /// is not relied on. The null-conditional Invoke makes raising with no subscribers a
            /// no-op.
            /// </summary>
            protected void OnPropertyChanged([CallerMemberName] string propertyName = "") => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            #endregion
        }

        #region プッシュ通知リストリストの一件目のデータ

        /// <summary>
        /// プッシュ通知リスト用リスト
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<PushNoticeTabEntity> PushNoticeList { get; set; } = new System.Collections.ObjectModel.ObservableCollection<PushNoticeTabEntity>();

        /// <summary>
        /// This is a separate collection of the same row type, starting empty. Add and Remove on it
        /// notify through ObservableCollection, but assigning a new instance through the setter
        /// raises nothing.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<PushNoticeTabEntity> PushNoticeReservationInformationList { get; set; } = new System.Collections.ObjectModel.ObservableCollection<PushNoticeTabEntity>();

        /// <summary>
        /// This is the guidance counterpart of the reservation list, with the same behaviour: item
        /// changes notify, while replacing the whole instance does not.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<PushNoticeTabEntity> PushNoticeGuidanceInformationList { get; set; } = new System.Collections.ObjectModel.ObservableCollection<PushNoticeTabEntity>();

        #endregion
        #endregion

        #region イベントハンドラ
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region メソッド
        /// <summary>
        /// The null-conditional Invoke means changes raised before any view subscribes are simply
        /// dropped.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "") => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        #endregion
    }
}
