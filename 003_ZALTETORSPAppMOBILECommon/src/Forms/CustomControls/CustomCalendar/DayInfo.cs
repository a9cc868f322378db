/*
 * Holds one calendar cell's state and derives its colours and comment list from that state for
 * binding. Flags, custom colours and comment lists are stored in fields. CircleColor, DayTextColor
 * and CommentList are computed on each read, so every state setter goes through OnStateChanged,
 * which also raises change events for those three. Colours come from the calendar given to
 * SetCustomCalendarObject, or from CustomCalendar's default constants while no calendar is set.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls.CustomCalendar
{
    /// <summary>
    /// カレンダーの1日分の情報
    /// 表示色は状態（有効・選択・休日・曜日・カスタム）とカレンダーの色設定から決まる。
    /// </summary>
    public class DayInfo : INotifyPropertyChanged
    {
        private CustomCalendar _calendar;
        private bool _isEnabled = true;
        private bool _isSelected;
        private bool _isHoliday;
        private bool _useCustomStyle;
        private Color _backgroundColor = CustomCalendar.DEFAULT_BACKGROUND_COLOR;
        private Color _customCircleColor = CustomCalendar.DEFAULT_CIRCLE_COLOR;
        private Color _customDayTextColor = CustomCalendar.DEFAULT_DAY_TEXT_COLOR;
        /// <summary>
        /// Starts as an empty list, so CommentList is non-null until a caller assigns null.
        /// </summary>
        private ObservableCollection<string> _defaultCommentList = new ObservableCollection<string>();
        private ObservableCollection<string> _selectCommentList;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="aDate">日付</param>
        public DayInfo(DateTime aDate)
        {
            // Only the date part is kept, so range checks and ordering ignore the time that was
            // passed in.
            Date = aDate.Date;
        }

        /// <summary>
        /// 日付
        /// </summary>
        public DateTime Date { get; }

        /// <summary>
        /// 選択可否
        /// </summary>
        public bool IsEnabled
        {
            get => _isEnabled;
            set { _isEnabled = value; OnStateChanged(); }
        }

        /// <summary>
        /// 選択状態
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set { _isSelected = value; OnStateChanged(); }
        }

        /// <summary>
        /// 休日（祝日）
        /// </summary>
        public bool IsHoliday
        {
            get => _isHoliday;
            set { _isHoliday = value; OnStateChanged(); }
        }

        /// <summary>
        /// カスタムの色（CustomCircleColor/CustomDayTextColor）を使う
        /// </summary>
        public bool UseCustomStyle
        {
            get => _useCustomStyle;
            set { _useCustomStyle = value; OnStateChanged(); }
        }

        /// <summary>
        /// 日付セルの背景色
        /// </summary>
        public Color BackgroundColor
        {
            get => _backgroundColor;
            // No derived property depends on the background colour, so only its own change is
            // raised.
            set { _backgroundColor = value; OnPropertyChanged(); }
        }

        public Color CustomCircleColor
        {
            get => _customCircleColor;
            set { _customCircleColor = value; OnStateChanged(); }
        }

        public Color CustomDayTextColor
        {
            get => _customDayTextColor;
            set { _customDayTextColor = value; OnStateChanged(); }
        }

        /// <summary>
        /// 通常時のコメント
        /// </summary>
        public ObservableCollection<string> DefaultCommentList
        {
            get => _defaultCommentList;
            set { _defaultCommentList = value; OnStateChanged(); }
        }

        /// <summary>
        /// 選択時のコメント（未設定なら通常時のコメント）
        /// </summary>
        public ObservableCollection<string> SelectCommentList
        {
            get => _selectCommentList;
            set { _selectCommentList = value; OnStateChanged(); }
        }

        /// <summary>
        /// 表示するコメント
        /// </summary>
        public ObservableCollection<string> CommentList => IsSelected && SelectCommentList != null ? SelectCommentList : DefaultCommentList;

        /// <summary>
        /// 日付の丸の色
        /// </summary>
        public Color CircleColor
        {
            get
            {
                // Selection is checked before custom style, so a selected day with UseCustomStyle
                // shows the calendar's selection colour, not CustomCircleColor.
                if (IsSelected) return _calendar?.SelectBackgroundColor ?? CustomCalendar.DEFAULT_SELECT_CIRCLE_COLOR;
                if (UseCustomStyle) return CustomCircleColor;
                return CustomCalendar.DEFAULT_CIRCLE_COLOR;
            }
        }

        /// <summary>
        /// 日付の文字色
        /// </summary>
        public Color DayTextColor
        {
            get
            {
                // The first match wins, in this order: disabled, selected, custom style, holiday
                // or Sunday, Saturday, normal. For example, a disabled Sunday gets the not-enabled
                // colour, and a holiday that falls on a Saturday gets the holiday colour.
                if (!IsEnabled) return _calendar?.NotEnabledTextColor ?? CustomCalendar.DEFAULT_NOTENABLED_TEXT_COLOR;
                if (IsSelected) return _calendar?.SelectTextColor ?? CustomCalendar.DEFAULT_SELECT_TEXT_COLOR;
                if (UseCustomStyle) return CustomDayTextColor;
                if (IsHoliday || Date.DayOfWeek == DayOfWeek.Sunday) return _calendar?.HolidayTextColor ?? CustomCalendar.DEFAULT_HOLIDAY_TEXT_COLOR;
                if (Date.DayOfWeek == DayOfWeek.Saturday) return _calendar?.SaturdayTextColor ?? CustomCalendar.DEFAULT_SATURDAY_TEXT_COLOR;
                return _calendar?.DayTextColor ?? CustomCalendar.DEFAULT_DAY_TEXT_COLOR;
            }
        }

        /// <summary>
        /// 表示するカレンダーを設定する（色の設定をカレンダーから取る）
        /// </summary>
        public void SetCustomCalendarObject(CustomCalendar aCalendar)
        {
            // The colour getters read the calendar on every get, so setting it raises the derived
            // properties and bound views repaint with that calendar's colours.
            _calendar = aCalendar;
            OnStateChanged();
        }

        /// <summary>
        /// CallerMemberName passes the setter's property name, such as IsSelected. When called from
        /// SetCustomCalendarObject it passes that method's name instead.
        /// </summary>
        private void OnStateChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(propertyName);
            OnPropertyChanged(nameof(CircleColor));
            OnPropertyChanged(nameof(DayTextColor));
            // CommentList gives SelectCommentList only while the day is selected and that list is
            // non-null, otherwise DefaultCommentList, so toggling IsSelected can swap the shown
            // list. Only replacing a list raises this event; edits inside a list rely on the
            // collection's own notifications.
            OnPropertyChanged(nameof(CommentList));
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // PropertyChanged is null until something subscribes, hence the conditional call.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
