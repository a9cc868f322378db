/*
 * Formats a duration given in minutes as Japanese hours-and-minutes text for MAUI bindings. Only
 * one-way use works, because ConvertBack throws.
 */
using System.Globalization;
using System.Text;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share {
  

    /// <summary>
    /// 予約所要時間をコンバートする。
    /// </summary>
    public class TimeRequiredFormatConverter : Microsoft.Maui.Controls.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Input that is not an integer, including null, is handed back to the binding
            // unchanged.
            if (!int.TryParse(value?.ToString(), out int intValue))
            {
                return value;
            }
            return ConvertTimeRequiredFormat(intValue);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 予約所要時間を変換
        /// </summary>
        /// <param name="timeRequired">所要時間</param> 
        /// <returns>変換された所要時間</returns>
        public static string ConvertTimeRequiredFormat(int timeRequired)
        {
            // For example, 135 gives 2 hours and 15 minutes, so the result is "2時間15分"; 60 gives
            // "1時間" and 45 gives "45分".
            int hours = timeRequired / 60; // 時間を計算
            int minutes = timeRequired % 60; // 分を計算
            
            StringBuilder timeRequiredFormat = new StringBuilder();
            if (hours > 0)
            {
                timeRequiredFormat.Append($"{hours}時間");
            }

            // 分が１以上の場合は「分」を付ける
            if (minutes > 0)
            {
                timeRequiredFormat.Append($"{minutes}分");
            }
            // Zero or a negative value appends nothing, so the result is an empty string; for
            // example, -90 gives hours -1 and minutes -30.
            return timeRequiredFormat.ToString();
        }
    }
}
