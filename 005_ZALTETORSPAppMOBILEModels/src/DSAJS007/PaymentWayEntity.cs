/*
 * Holds one payment method's bindable state: the radio selection, expiry flag, card company, logo
 * file name, masked card number, expiry year and month, and the security code with its error text.
 * Each notifying setter compares the new value with the stored one and raises PropertyChanged
 * through OnPropertyChanged only when they differ. Setting CreditNo announces the derived
 * CreditNoText instead of itself. ViewSbtShosai and ExpiredText are plain auto-properties and
 * raise no notification.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS007;

/// <summary>
/// 支払い方法エンティティ
/// </summary>
public class PaymentWayEntity : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// CallerMemberName supplies the calling property's name, so most setters call this with no
    /// argument; CreditNo passes a name explicitly.
    /// </summary>
    protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
    {
        // When nothing is subscribed the event is null, and the null-conditional call then does
        // nothing.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    #region フィールド
    private bool _isChecked;
    private bool _isCreditExpired;
    private string _creditName;
    private string _creditLogoImageFileName;
    /// <summary>
    /// Year and month are kept as separate integers with no range check, so any int is stored as
    /// given.
    /// </summary>
    private int _yukokigenYY;
    private int _yukokigenMM;
    private string _securityCode;
    private string _securityCodeErrorMessage;
    private string _creditNo;
    #endregion

    #region プロパティ
    /// <summary>
    /// ラジオボタン
    /// </summary>
    public bool IsChecked
    {
        get => _isChecked;
        set
        {
            // An equal value returns without raising, so reselecting an already checked item sends
            // no event.
            if(_isChecked != value)
            {
                _isChecked = value;
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// カード期限切れ有無
    /// </summary>
    public bool IsCreditExpired
    {
        get => _isCreditExpired;
        set
        {
            if (_isCreditExpired != value)
            {
                _isCreditExpired = value;
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// カード社名
    /// </summary>
    public string CreditName
    {
        get => _creditName;
        set
        {
            if (_creditName != value)
            {
                _creditName = value;
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// ロゴ
    /// </summary>
    public string CreditLogoImageFileName
    {
        get => _creditLogoImageFileName;
        set
        {
            if (_creditLogoImageFileName != value)
            {
                _creditLogoImageFileName = value;
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// カード番号
    /// </summary>
    public string CreditNoText => string.IsNullOrEmpty(CreditNo) || CreditNo.Length < 4 ? string.Empty : $"****{CreditNo.Substring(CreditNo.Length - 4, 4)}";

    /// <summary>
    /// 有効期限（年）
    /// </summary>
    public int YukokigenYY
    {
        get => _yukokigenYY;
        set
        {
            if (_yukokigenYY != value)
            {
                _yukokigenYY = value;
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// 有効期限（月）
    /// </summary>
    public int YukokigenMM
    {
        get => _yukokigenMM;
        set
        {
            if (_yukokigenMM != value)
            {
                _yukokigenMM = value;
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// セキュリティコード
    /// </summary>
    public string SecurityCode
    {
        get => _securityCode;
        set
        {
            // String inequality compares contents, so assigning an equal code raises nothing.
            if (_securityCode != value)
            {
                _securityCode = value;
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// セキュリティコードエラーメッセージ
    /// </summary>
    public string SecurityCodeErrorMessage
    {
        get => _securityCodeErrorMessage;
        set
        {
            if (_securityCodeErrorMessage != value)
            {
                _securityCodeErrorMessage = value;
                OnPropertyChanged();
            }
        }
    }

    public string CreditNo
    {
        get => _creditNo;
        set
        {
            if (_creditNo != value)
            {
                _creditNo = value;
                // Only CreditNoText is announced, so a binding on CreditNo itself gets no notice;
                // "1234567890123456" shows as "****3456", while null, empty or under four
                // characters shows an empty string.
                OnPropertyChanged(nameof(CreditNoText));
            }
        }
    }
    #endregion

    #region プロパティ（非表示）

    /// <summary>
    /// 詳細表示有無
    /// </summary>
    public int ViewSbtShosai { get; set; }

    /// <summary>
    /// 有効期限テキスト
    /// </summary>
    public string ExpiredText { get; set; }

    #endregion
}
