/*
 * Input validation helpers that test strings for character classes, length, forbidden characters
 * and Shift_JIS (code page 932) encodability. Character checks work on single UTF-16 chars against
 * ASCII or half-width katakana ranges. The full-width check first confirms that the whole string
 * encodes in CP932, then requires each char to take two bytes. The CP932 encoding is created
 * lazily with exception fallbacks, so unmappable characters raise an error instead of becoming
 * '?'. The alphanumeric, symbol, digit, kana and full-width checks return false for null or empty,
 * while the prohibited-character, CP932 and JIS2004 checks return true.
 */
using System.Text;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// 文字列チェック
    /// </summary>
    public static class StringUtil
    {
        /// <summary>
        /// 半角英数字チェックの種別
        /// </summary>
        public enum WLMixStringType
        {
            /// <summary>英字・数字（桁数チェックなし）</summary>
            Default,
            /// <summary>指定桁数と一致</summary>
            Only,
            /// <summary>指定桁数以内</summary>
            Any,
            /// <summary>数字のみ</summary>
            ASCII_NUMBER,
        }

        /// <summary>禁止文字</summary>
        private static readonly char[] PROHIBITED_CHARS = { '<', '>', '&', '"', '\'', '\\', '\t', '\r', '\n' };

        /// <summary>JIS X 0213:2004 で追加された文字</summary>
        private static readonly string[] JIS2004_ADDED_CHARS = { "俱", "剝", "𠮟", "吞", "噓", "妍", "屛", "幷", "瘦", "繫" };

        /// <summary>
        /// Cached encoding, null until Cp932 is first read.
        /// </summary>
        private static Encoding _cp932;

        private static Encoding Cp932
        {
            get
            {
                if (_cp932 == null)
                {
                    // Registering the code pages provider must come before GetEncoding(932), which
                    // otherwise throws on .NET Core and later because only a few encodings are
                    // built in.
                    Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                    // Exception fallbacks make GetBytes and GetByteCount throw
                    // EncoderFallbackException for characters CP932 cannot map; CheckCP932 relies
                    // on this to return false.
                    _cp932 = Encoding.GetEncoding(932, EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback);
                }
                return _cp932;
            }
        }

        /// <summary>
        /// 半角英数字のみか
        /// </summary>
        public static bool IsSbcsAlphaNumString(string aValue, WLMixStringType aType = WLMixStringType.Default, int aLength = 0)
        {
            if (string.IsNullOrEmpty(aValue))
            {
                return false;
            }
            // ASCII_NUMBER narrows the allowed set to digits; every other type also allows ASCII
            // letters.
            bool numberOnly = aType == WLMixStringType.ASCII_NUMBER;
            // IsAsciiDigit and IsAsciiLetter accept only 0-9, A-Z and a-z, so a full-width digit
            // such as '１' fails.
            if (!aValue.All(c => char.IsAsciiDigit(c) || (!numberOnly && char.IsAsciiLetter(c))))
            {
                return false;
            }
            // Length is checked only after every char passes. For example, "AB12" passes with Only
            // and 4 but fails with Only and 3.
            return CheckLength(aValue, aType, aLength);
        }

        /// <summary>
        /// 半角英数字記号のみで、指定桁数以内か
        /// </summary>
        public static bool IsSbcsAlphaNumSymbolString(string aValue, int aMaxLength)
        {
            // The maximum is inclusive and counted in UTF-16 chars.
            if (string.IsNullOrEmpty(aValue) || aValue.Length > aMaxLength)
            {
                return false;
            }
            // 0x21 to 0x7E is printable ASCII without the space, so "a b" fails on the space while
            // "a-b!" passes.
            return aValue.All(c => c >= 0x21 && c <= 0x7E);
        }

        /// <summary>
        /// 半角数字のみか（aAllowChars は数字以外に許す文字）
        /// </summary>
        public static bool IsSbcsNumString(string aValue, char[] aAllowChars = null)
        {
            if (string.IsNullOrEmpty(aValue))
            {
                return false;
            }
            // A null aAllowChars means digits only. For example, "090-1234" passes with
            // aAllowChars {'-'} and fails without it.
            return aValue.All(c => char.IsAsciiDigit(c) || (aAllowChars != null && aAllowChars.Contains(c)));
        }

        /// <summary>
        /// 半角カナを含むか（aAllowChars は対象外とする文字）
        /// </summary>
        public static bool IsHarfKanaIString(string aValue, char[] aAllowChars = null)
        {
            if (string.IsNullOrEmpty(aValue))
            {
                return false;
            }
            // U+FF61 to U+FF9F is the half-width katakana and punctuation block. The result is
            // true when at least one char in that range is not listed in aAllowChars.
            return aValue.Any(c => c >= '\uFF61' && c <= '\uFF9F' && (aAllowChars == null || !aAllowChars.Contains(c)));
        }

        /// <summary>
        /// 全角文字のみか
        /// </summary>
        public static bool IsDbcsString(string aValue)
        {
            // The CP932 check runs first, so a string with unmappable chars returns false instead
            // of making GetByteCount throw through the exception fallback.
            if (string.IsNullOrEmpty(aValue) || !CheckCP932(aValue))
            {
                return false;
            }
            // A CP932 double-byte char takes two bytes, so "ＡＢ" passes and "Aあ" fails on the
            // one-byte 'A'. Half-width katakana are single-byte in CP932, so they fail as well.
            return aValue.All(c => Cp932.GetByteCount(c.ToString()) == 2);
        }

        /// <summary>
        /// 禁止文字を含まないか
        /// </summary>
        public static bool CheckProhibitedString(string aValue)
        {
            // IndexOfAny returns -1 when none of the listed chars is present; null or empty counts
            // as containing none.
            return string.IsNullOrEmpty(aValue) || aValue.IndexOfAny(PROHIBITED_CHARS) < 0;
        }

        /// <summary>
        /// CP932（シフトJIS）で表せる文字のみか
        /// </summary>
        public static bool CheckCP932(string aValue)
        {
            if (string.IsNullOrEmpty(aValue))
            {
                return true;
            }
            try
            {
                // Only whether an exception is thrown matters; the bytes are discarded.
                Cp932.GetBytes(aValue);
                return true;
            }
            catch (EncoderFallbackException)
            {
                // Only EncoderFallbackException is caught; any other exception reaches the caller.
                return false;
            }
        }

        /// <summary>
        /// JIS2004で追加された文字を含まないか
        /// </summary>
        public static bool CheckCharAddedWithJIS2k4(string aValue)
        {
            // string.Contains(string) is an ordinal match. An entry made of a surrogate pair is
            // matched as its two-char sequence.
            return string.IsNullOrEmpty(aValue) || !JIS2004_ADDED_CHARS.Any(aValue.Contains);
        }

        /// <summary>
        /// 文字数が一致するか
        /// </summary>
        public static bool IsMatchWordCount(string aValue, int aCount)
        {
            // Length counts UTF-16 units, so a character stored as a surrogate pair counts as 2.
            return aValue != null && aValue.Length == aCount;
        }

        /// <summary>
        /// 文字数が指定以内か
        /// </summary>
        public static bool IsWithinWordCount(string aValue, int aCount)
        {
            // Null fails, but an empty string is within any count of zero or more.
            return aValue != null && aValue.Length <= aCount;
        }

        /// <summary>
        /// With Only, aLength is the exact required length, so the default aLength of 0 never
        /// passes, because empty input was rejected earlier. With Any or any other type, a
        /// non-positive aLength means no limit and a positive one is a maximum. For example,
        /// Default with 5 rejects six chars.
        /// </summary>
        private static bool CheckLength(string aValue, WLMixStringType aType, int aLength)
        {
            switch (aType)
            {
                case WLMixStringType.Only:
                    return aValue.Length == aLength;
                case WLMixStringType.Any:
                    return aLength <= 0 || aValue.Length <= aLength;
                default:
                    return aLength <= 0 || aValue.Length <= aLength;
            }
        }
    }
}
