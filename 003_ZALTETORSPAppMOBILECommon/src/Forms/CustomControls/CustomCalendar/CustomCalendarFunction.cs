/*
 * Builds the day-by-day data a calendar shows for a date range, one MonthInfo per month, and reads
 * it back. CreateMonthInfoList fills every day of each month the range touches. It disables days
 * outside the range and passes only in-range days to the caller's setup callback. The two
 * extension methods flatten those months and return the selected dates in ascending order.
 */
using System.Collections.ObjectModel;

namespace ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls.CustomCalendar
{
    /// <summary>
    /// カレンダーの表示データ作成
    /// </summary>
    public static class CustomCalendarFunction
    {
        /// <summary>
        /// 期間の月ごとの日付情報を作成する。期間外の日は選択不可。
        /// 期間内の日ごとに設定処理を呼ぶ。
        /// </summary>
        /// <param name="aFrom">期間の開始日</param>
        /// <param name="aTo">期間の終了日</param>
        /// <param name="aDayInfoSetting">日ごとの設定処理</param>
        /// <param name="aFlag">呼び出し元の区分（早期予約の日付選択時 true）</param>
        public static ObservableCollection<MonthInfo> CreateMonthInfoList(DateTime aFrom, DateTime aTo, Action<DayInfo> aDayInfoSetting, bool aFlag = false)
        {
            var monthInfoList = new ObservableCollection<MonthInfo>();
            var from = aFrom.Date;
            var to = aTo.Date;
            // Starts from the 1st of the start month and stops once past the end date, so a range
            // from the 20th of one month to the 5th of the next yields two full months. If aFrom
            // is later than aTo but in the same month, that month is still produced with every day
            // disabled. If aTo falls before the start month, the result is empty.
            for (var month = new DateTime(from.Year, from.Month, 1); month <= to; month = month.AddMonths(1))
            {
                var dayInfoList = new List<DayInfo>();
                for (var day = month; day.Month == month.Month; day = day.AddDays(1))
                {
                    var dayInfo = new DayInfo(day);
                    // Times were dropped above, so this compares dates only. Out-of-range days
                    // never reach the callback, so the callback only sees days that start enabled.
                    if (day < from || to < day)
                    {
                        dayInfo.IsEnabled = false;
                    }
                    else
                    {
                        aDayInfoSetting?.Invoke(dayInfo);
                    }
                    dayInfoList.Add(dayInfo);
                }
                monthInfoList.Add(new MonthInfo(month, dayInfoList));
            }
            return monthInfoList;
        }

        /// <summary>
        /// 全月の日付情報
        /// </summary>
        public static IEnumerable<DayInfo> GetAllDayInfoList(this ObservableCollection<MonthInfo> aMonthInfoList)
        {
            // A null month list yields an empty sequence instead of throwing.
            return aMonthInfoList?.SelectMany(x => x.DayInfoList) ?? Enumerable.Empty<DayInfo>();
        }

        /// <summary>
        /// 選択中の日付（日付順）
        /// </summary>
        public static List<DateTime> GetSelectDateList(this ObservableCollection<MonthInfo> aMonthInfoList)
        {
            // Selected days from every month are merged and sorted, so the result is ascending
            // even if months were added out of order.
            return aMonthInfoList.GetAllDayInfoList().Where(x => x.IsSelected).Select(x => x.Date).OrderBy(x => x).ToList();
        }
    }
}
