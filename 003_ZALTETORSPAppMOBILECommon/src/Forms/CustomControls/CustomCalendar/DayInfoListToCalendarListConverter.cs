/*
 * Lays out one month of DayInfo as rows of seven slots, Sunday first, for a calendar grid. Slots
 * before the first day and after the last day stay null.
 */
using System.Globalization;

namespace ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls.CustomCalendar
{
    /// <summary>
    /// 1か月分の日付情報を週（日曜始まり、7日分、月外はnull）の並びに変換する
    /// </summary>
    public class DayInfoListToCalendarListConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var weeks = new List<List<DayInfo>>();
            if (value is not IEnumerable<DayInfo> dayInfoList)
            {
                // Null or non-DayInfo input gives an empty row list rather than an error.
                return weeks;
            }
            List<DayInfo> week = null;
            // Days are sorted first because placement depends on order: a new row starts at the
            // first day and after each Saturday. For example, a month starting on Wednesday leaves
            // slots 0 to 2 of its first row null.
            foreach (var dayInfo in dayInfoList.OrderBy(x => x.Date))
            {
                if (week == null)
                {
                    week = Enumerable.Repeat<DayInfo>(null, 7).ToList();
                    weeks.Add(week);
                }
                // DayOfWeek runs from Sunday as 0 to Saturday as 6, which is used directly as the
                // slot index.
                week[(int)dayInfo.Date.DayOfWeek] = dayInfo;
                if (dayInfo.Date.DayOfWeek == DayOfWeek.Saturday)
                {
                    week = null;
                }
            }
            return weeks;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
