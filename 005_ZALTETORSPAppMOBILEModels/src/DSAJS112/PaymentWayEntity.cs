/*
 * Holds one payment card on the confirmation screen, with display data, expiry, security code
 * input and error state. Each instance keeps the page entity that owns the card list. Setting
 * IsChecked to true walks that page's PaymentWayList and unchecks every other checked card, so at
 * most one card stays checked. Setting it to false touches no other card, so all cards can end up
 * unchecked.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// 支払方法（クレジットカード）
    /// </summary>
    public class PaymentWayEntity : BaseEntity
    {
        /// <summary>
        /// String fields start null, not empty, until assigned.
        /// </summary>
        private string _creditNo;
        private string _creditName;
        private string _creditBrandName;
        private string _creditLogoImageFileName;
        /// <summary>
        /// Expiry year and month are stored as given ints; IsCreditExpired is a separate flag and
        /// is not computed from them.
        /// </summary>
        private int _yukokigenYY;
        private int _yukokigenMM;
        private bool _isLabeling;
        private bool _isCreditExpired;
        private bool _isSecurityCode;
        private string _securityCode;
        /// <summary>
        /// Error text and error flag are set separately; ClearErrorMassage resets both together.
        /// </summary>
        private string _securityCodeErrorMessage;
        private bool _isErrorSecurityCode;
        private bool _isChecked;
        /// <summary>
        /// Set once in the constructor; if it is null, checking this card leaves every other card
        /// as it is.
        /// </summary>
        private readonly ConfirmSubscriptionPageEntity _parent;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="aParent">この支払方法を一覧に持つ画面データ</param>
        public PaymentWayEntity(ConfirmSubscriptionPageEntity aParent)
        {
            _parent = aParent;
        }

        /// <summary>
        /// セキュリティコードのエラー表示を消す
        /// </summary>
        public void ClearErrorMassage()
        {
            // Clears only the error display; the entered SecurityCode is kept.
            SecurityCodeErrorMessage = string.Empty;
            IsErrorSecurityCode = false;
        }

        /// <summary>選択中（一覧の中で一つだけ選ばれる）</summary>
        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                _isChecked = value;
                // The change notification is raised before the other cards are cleared, so a
                // listener can briefly see two checked cards.
                OnPropertyChanged();
                // The loop also needs the parent's list to be set; if it is null, no other card is
                // cleared.
                if (value && _parent?.PaymentWayList != null)
                {
                    // ほかの支払方法の選択を外す
                    foreach (var other in _parent.PaymentWayList.Where(x => x != this && x.IsChecked))
                    {
                        // Each cleared card runs this setter with false, which notifies for that
                        // card and stops there. For example, with card A checked, checking B
                        // notifies B and then sets A to false.
                        other.IsChecked = false;
                    }
                }
            }
        }

        /// <summary>カード番号（トークン）</summary>
        public string CreditNo { get => _creditNo; set { _creditNo = value; OnPropertyChanged(); } }

        /// <summary>カード愛称</summary>
        public string CreditName { get => _creditName; set { _creditName = value; OnPropertyChanged(); } }

        /// <summary>カードブランド名</summary>
        public string CreditBrandName { get => _creditBrandName; set { _creditBrandName = value; OnPropertyChanged(); } }

        /// <summary>カードブランド画像</summary>
        public string CreditLogoImageFileName { get => _creditLogoImageFileName; set { _creditLogoImageFileName = value; OnPropertyChanged(); } }

        /// <summary>有効期限（年）</summary>
        public int YukokigenYY { get => _yukokigenYY; set { _yukokigenYY = value; OnPropertyChanged(); } }

        /// <summary>有効期限（月）</summary>
        public int YukokigenMM { get => _yukokigenMM; set { _yukokigenMM = value; OnPropertyChanged(); } }

        /// <summary>ラベル表示</summary>
        public bool IsLabeling { get => _isLabeling; set { _isLabeling = value; OnPropertyChanged(); } }

        /// <summary>有効期限切れ</summary>
        public bool IsCreditExpired { get => _isCreditExpired; set { _isCreditExpired = value; OnPropertyChanged(); } }

        /// <summary>セキュリティコード入力要</summary>
        public bool IsSecurityCode { get => _isSecurityCode; set { _isSecurityCode = value; OnPropertyChanged(); } }

        /// <summary>セキュリティコード</summary>
        public string SecurityCode { get => _securityCode; set { _securityCode = value; OnPropertyChanged(); } }

        /// <summary>セキュリティコードのエラー文言</summary>
        public string SecurityCodeErrorMessage { get => _securityCodeErrorMessage; set { _securityCodeErrorMessage = value; OnPropertyChanged(); } }

        /// <summary>セキュリティコードのエラー表示</summary>
        public bool IsErrorSecurityCode { get => _isErrorSecurityCode; set { _isErrorSecurityCode = value; OnPropertyChanged(); } }
    }
}
