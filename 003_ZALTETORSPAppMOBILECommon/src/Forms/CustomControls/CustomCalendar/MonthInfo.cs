/*
 * Holds one calendar month: its first day, its days as an observable collection, and a title
 * formatted from the month. The title format and the flag for an extra title template can change
 * after creation, and each change raises a change event for binding.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls.CustomCalendar
{
    /// <summary>
    /// カレンダーの1か月分の情報
    /// </summary>
    public class MonthInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// The default format shows the year and the month without a leading zero, followed by
        /// Japanese year and month markers.
        /// </summary>
        private string _monthTitleFormat = "yyyy年M月";
        private bool _useAppendMonthTitleTemplate;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="aMonth">月（1日）</param>
        /// <param name="aDayInfoList">その月の日付</param>
        public MonthInfo(DateTime aMonth, IEnumerable<DayInfo> aDayInfoList)
        {
            // Any day of the month is normalized to the 1st, so Month and MonthTitle do not depend
            // on the day passed in.
            Month = new DateTime(aMonth.Year, aMonth.Month, 1);
            // Copies the given days into a new collection, so later changes to the passed sequence
            // are not reflected here.
            DayInfoList = new ObservableCollection<DayInfo>(aDayInfoList);
        }

        /// <summary>
        /// 月（1日）
        /// </summary>
        public DateTime Month { get; }

        /// <summary>
        /// その月の日付
        /// </summary>
        public ObservableCollection<DayInfo> DayInfoList { get; }

        /// <summary>
        /// 月のタイトル
        /// </summary>
        public string MonthTitle => Month.ToString(_monthTitleFormat);

        /// <summary>
        /// 月のタイトルの横に追加テンプレートを表示する
        /// </summary>
        public bool UseAppendMonthTitleTemplate
        {
            get => _useAppendMonthTitleTemplate;
            set { _useAppendMonthTitleTemplate = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 月のタイトルの書式を設定する
        /// </summary>
        public void SetMonthTitleFormat(string aFormat)
        {
            // MonthTitle is computed on each read, so raising its name makes bindings reformat
            // with the new format. A null format falls back to DateTime's default format.
            _monthTitleFormat = aFormat;
            OnPropertyChanged(nameof(MonthTitle));
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
