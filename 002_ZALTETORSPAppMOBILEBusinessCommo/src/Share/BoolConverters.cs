/*
 * Value converters for MAUI bindings. Three of them turn a value into a bool for visibility
 * switches and only convert one way. IDiViewFormatConverter groups an IC number in fours and can
 * also remove the spaces again.
 */
using System.Globalization;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// 文字列が空でなければ true（表示切替用）
    /// </summary>
    public class StringToBoolConverter : Microsoft.Maui.Controls.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any non-string value is tested through ToString, so null gives false and a single
            // space gives true.
            return !string.IsNullOrEmpty(value?.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // These converters work one way only; a two-way binding that writes back reaches this
            // throw.
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// 値があれば true（表示切替用）
    /// </summary>
    public class ObjectToBoolConverter : Microsoft.Maui.Controls.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Empty strings and zero still count as values here.
            return value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// 数値が 0 より大きければ true（表示切替用）
    /// </summary>
    public class IntToBoolConverter : Microsoft.Maui.Controls.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // "3" gives true, "0" and "-1" are not above zero, and text that int cannot parse,
            // such as "1.5" or a number beyond the int range, gives false.
            return int.TryParse(value?.ToString(), out int intValue) && intValue > 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// IDi（ICカード）番号を4桁ごとに区切って表示する
    /// </summary>
    public class IDiViewFormatConverter : Microsoft.Maui.Controls.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ConvertIDiViewFormat(value?.ToString());
        }

        /// <summary>
        /// IDi番号の表示形式（4桁ごとに空白）
        /// </summary>
        public static string ConvertIDiViewFormat(string aIdi)
        {
            // Spaces are removed first, so an already grouped number is regrouped the same way.
            string idi = aIdi?.Replace(" ", string.Empty);
            if (string.IsNullOrEmpty(idi))
            {
                return string.Empty;
            }
            // (length + 3) / 4 is the number of groups rounded up: 10 digits give 3 groups, 1234
            // 5678 90, and only the last group is shorter.
            return string.Join(" ", Enumerable.Range(0, (idi.Length + 3) / 4).Select(i => idi.Substring(i * 4, Math.Min(4, idi.Length - i * 4))));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Strips the grouping spaces so the bound value holds digits only; null stays null.
            return value?.ToString()?.Replace(" ", string.Empty);
        }
    }
}
