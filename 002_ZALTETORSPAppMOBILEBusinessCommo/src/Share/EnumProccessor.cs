/*
 * Converts enum values to numeric code strings and back, as extension methods. Parsing accepts
 * either the number or the member name, so a code produced by EnumToString comes back as the same
 * member.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// 列挙型とコード値（数値文字列）の変換
    /// </summary>
    public static class EnumProccessor
    {
        /// <summary>
        /// 列挙値をコード値の文字列にする（例：eOperationMode.RideChange → "5"）
        /// </summary>
        public static string EnumToString<T>(this T aEnum) where T : Enum
        {
            return Convert.ToInt64(aEnum).ToString();
        }

        /// <summary>
        /// コード値の文字列を列挙値にする。数値でない場合は名前として解釈し、空・不正値は既定値
        /// </summary>
        public static T GetEnumType<T>(this string aCode) where T : struct, Enum
        {
            if (string.IsNullOrWhiteSpace(aCode))
            {
                return default;
            }
            // A numeric code is cast even when no member has that value, so "99" gives an
            // undefined value and not the default. Only non-numeric text is matched as a name,
            // ignoring case.
            if (long.TryParse(aCode.Trim(), out long value))
            {
                return (T)Enum.ToObject(typeof(T), value);
            }
            return Enum.TryParse(aCode.Trim(), true, out T result) ? result : default;
        }
    }
}
