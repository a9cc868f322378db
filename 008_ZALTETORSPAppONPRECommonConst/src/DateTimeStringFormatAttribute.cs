/*
 * Validation attribute for a string field, parameter or property that accepts only an empty value
 * or one matching a given date-time pattern exactly. The pattern is checked for emptiness only
 * when validating or building the message, not in the constructor.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;

namespace ZALTETOR.SPApp.ONPRE.Common.Const
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property,
                    AllowMultiple = false)]
    public class DateTimeStringFormatAttribute : ValidationAttribute
    {
        public DateTimeStringFormatAttribute(string format)
        {
            this.Format = format;
        }

        public string Format { get; }

        public override bool IsValid(object value)
        {
            this.EnsureFormatCurrect();

            // Null and empty values pass, so a required check must be added separately, and a
            // non-string value makes the cast throw.
            if (string.IsNullOrEmpty((string)value))
            {
                return true;
            }

            // A fixed en-US culture keeps parsing independent of the server culture, and because
            // the match is exact, extra characters or a different separator fail.
            if (!DateTime.TryParseExact((string)value, this.Format, new CultureInfo("en-US"), DateTimeStyles.None, out _))
            {
                return false;
            }

            return true;
        }

        public override string FormatErrorMessage(string name)
        {
            this.EnsureFormatCurrect();
            var errorMsg = "フィールド {0} はDateTime形式 '{1}'と一致する必要があります。";
            return string.Format(CultureInfo.CurrentCulture, errorMsg, name, this.Format);
        }

        private void EnsureFormatCurrect()
        {
            if (string.IsNullOrEmpty(this.Format))
            {
                throw new InvalidOperationException("Format string cannot be null or empty");
            }
        }
    }
}
