/*
 * Holds one stored payment card for the confirmation screen, with display text derived from its
 * fields and bindable security-code input. The constructor stores a callback in the private Action
 * property. Setting SecurityCode (only when its value changes), SecurityCodeErrorMessage or
 * IsChecked raises OnPropertyChanged for that property and then runs the callback, so the owner
 * can recheck the inputs. IsSecurityCode and IsErrorSecurityCode only notify. CreditNoText and
 * Yukokigen are computed on each read and raise no notification of their own.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using System;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share
{
    /// <summary>
    /// 決済方法情報モデル
    /// </summary>
    public class PaymentWayEntity : BaseEntity
    {
        /// <summary>
        /// 期限切れ文言
        /// </summary>
        public string ExpiredText { get; set; } = Constant.str_Guidance_DSAJS112_3;

        /// <summary>
        /// The callback may be null, since every call goes through ?.Invoke and a null callback
        /// only skips the recheck.
        /// </summary>
        public PaymentWayEntity(Action action)
        {
            Action = action;
        }

        /// <summary>
        /// 有効期限切れのフラグ
        /// </summary>
        public bool IsExpired { get; set; }

        /// <summary>
        /// クレジットカード会社名称
        /// </summary>
        public string CreditName { get; set; }

        /// <summary>
        /// カードブランド名称
        /// </summary>
        public string CreditBrandName { get; set; }

        /// <summary>
        /// クレジットカード会社ロゴをを表すImageファイル名
        /// </summary>
        public string CreditLogoImageFileName { get; set; }

        /// <summary>
        /// カード管理NO
        /// </summary>
        public string CreditNo { get; set; }

        /// <summary>
        /// カード管理NOのText
        /// </summary>
        public string CreditNoText
        {
            get
            {
                // A null or empty number, or one shorter than four characters, gives an empty
                // string instead of letting Substring throw.
                if (string.IsNullOrEmpty(CreditNo) ||
                    CreditNo.Length < 4)
                {
                    return string.Empty;
                }

                // Keeps only the last four characters behind a fixed four-asterisk prefix,
                // whatever the length: "1234567890" gives "****7890".
                return "****" + CreditNo.Substring(CreditNo.Length - 4, 4);
            }
        }

        /// <summary>
        /// 有効期限:年
        /// </summary>
        public int YukokigenYY { get; set; }

        /// <summary>
        /// 有効期限:月
        /// </summary>
        public int YukokigenMM { get; set; }

        /// <summary>
        /// 有効期限
        /// </summary>
        public string Yukokigen
        {
            get
            {
                // Month comes before year, and each is padded to at least two digits: month 3 and
                // year 7 give 有効期限：03/07. A year of 2027 stays 2027, because 00 pads but never
                // truncates.
                return $"有効期限：{YukokigenMM:00}/{YukokigenYY:00}";
            }
        }

        /// <summary>
        /// セキュリティ
        /// </summary>
        private bool _isSecurityCode = false;

        /// <summary>
        /// セキュリティ
        /// </summary>
        public bool IsSecurityCode
        {
            get { return _isSecurityCode; }
            set
            {
                // The equality check suppresses the notification when the same value is assigned
                // again.
                if (_isSecurityCode != value)
                {
                    _isSecurityCode = value;
                    OnPropertyChanged(nameof(IsSecurityCode));
                }
            }
        }

        /// <summary>
        /// セキュリティコード
        /// </summary>
        private string _securityCode;

        /// <summary>
        /// セキュリティコード
        /// </summary>
        public string SecurityCode
        {
            get { return _securityCode; }
            set
            {
                // An unchanged value skips both the notification and the callback, so re-setting
                // the same text does not rerun the check.
                if (_securityCode != value)
                {
                    _securityCode = value;
                    OnPropertyChanged(nameof(SecurityCode));
                    //セキュリティチェック
                    Action?.Invoke();
                }
            }
        }

        /// <summary>
        /// セキュリティコードの不正メッセージ
        /// </summary>
        private string _securityCodeErrorMessage;

        /// <summary>
        /// セキュリティコードの不正メッセージ
        /// </summary>
        public string SecurityCodeErrorMessage
        {
            get { return _securityCodeErrorMessage; }
            set
            {
                // Unlike SecurityCode, this setter has no equality check, so every assignment
                // notifies and runs the callback.
                _securityCodeErrorMessage = value;
                OnPropertyChanged(nameof(SecurityCodeErrorMessage));
                //セキュリティチェック
                Action?.Invoke();
            }
        }

        /// <summary>
        /// セキュリティコードの不正エラーフラグ
        /// </summary>
        bool _isErrorSecurityCode = false;

        /// <summary>
        /// セキュリティコードの不正エラーフラグ
        /// </summary>
        public bool IsErrorSecurityCode
        {
            get { return _isErrorSecurityCode; }
            set
            {
                // Notifies on every assignment but does not run the callback.
                _isErrorSecurityCode = value;
                OnPropertyChanged(nameof(IsErrorSecurityCode));
            }
        }

        /// <summary>
        /// Checkbox
        /// </summary>
        private bool _isChecked;

        /// <summary>
        /// Checkbox
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // Every assignment, even of the same value, notifies and then runs the callback.
                _isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
                //セキュリティチェック
                Action?.Invoke();
            }
        }

        /// <summary>
        /// 全ての項目が正しい値かどうかのパラメータ
        /// </summary>
        private System.Action Action { get; set; }
    }
}
