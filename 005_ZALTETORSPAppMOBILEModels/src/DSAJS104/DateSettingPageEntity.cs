/*
 * Holds the bindable state of a date selection screen: the calendar's month list, how many days
 * may be selected, two display comments and whether the decision button can be tapped. Each setter
 * stores its value and then raises PropertyChanged with that property's name, so bound UI reads
 * the new value. The count and comment setters raise only when the value differs, while the month
 * list and button flag raise on every assignment.
 */
using ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls.CustomCalendar;
using System.Collections.ObjectModel;
using System.ComponentModel;
using static System.Runtime.InteropServices.JavaScript.JSType;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS104
{
    /// <summary>
    /// 日付選択画面エンティティ
    /// </summary>
    public class DateSettingPageEntity : INotifyPropertyChanged
    {
        /// <summary>
        /// INotifyPropertyChangedを実装
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// PropertyChangedイベントの発火
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // The null-conditional call makes raising a no-op when nothing is subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// カレンダー年月情報圧リスト
        /// </summary>
        private ObservableCollection<MonthInfo> _monthInfoList;
        public ObservableCollection<MonthInfo> MonthInfoList
        {
            get => _monthInfoList;
            set
            {
                // Replacing the collection raises a change here, but adds or removes inside the
                // ObservableCollection are reported by the collection itself, not by this setter.
                _monthInfoList = value;
                OnPropertyChanged(nameof(MonthInfoList));
            }
        }

        /// <summary>
        /// ご変更可能な日数
        /// </summary>
        private int _maxSelectCount;
        public int MaxSelectCount
        {
            get => this._maxSelectCount;
            set
            {
                // Assigning the value it already holds, e.g. 3 when it is 3, raises no event.
                if (this._maxSelectCount != value)
                {
                    _maxSelectCount = value;
                    OnPropertyChanged(nameof(MaxSelectCount));
                }
            }
        }

        /// <summary>
        /// 変更に関するコメント
        /// </summary>
        private string _rescheduleComment;
        public string RescheduleComment
        {
            get => this._rescheduleComment;
            set
            {
                // String != compares contents, so assigning equal text raises no event even if it
                // is a different instance.
                if (this._rescheduleComment != value)
                {
                    _rescheduleComment = value;
                    OnPropertyChanged(nameof(RescheduleComment));
                }
            }
        }

        /// <summary>
        /// 運賃改定に関するコメント
        /// </summary>
        private string _fareRevisionComment;
        public string FareRevisionComment
        {
            get => this._fareRevisionComment;
            set
            {
                if (this._fareRevisionComment != value)
                {
                    _fareRevisionComment = value;
                    OnPropertyChanged(nameof(FareRevisionComment));
                }
            }
        }

        /// <summary>
        /// 「決定」ボタンがタップ可能かどうか
        /// </summary>
        private bool _isEnabledDecision = true;
        /// <summary>
        /// Starts true, so the button is tappable before anything is assigned.
        /// </summary>
        public bool IsEnabledDecision
        {
            get => this._isEnabledDecision;
            set
            {
                // No equality check: assigning the same value still raises PropertyChanged.
                _isEnabledDecision = value;
                OnPropertyChanged(nameof(IsEnabledDecision));
            }
        }
    }
}
