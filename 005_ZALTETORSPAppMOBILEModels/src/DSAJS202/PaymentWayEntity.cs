/*
 * Holds one payment method for display and raises PropertyChanged when the card name, logo file
 * name, brand name or card number changes. The card number is shown only in masked form through
 * CreditNoText.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS202;

/// <summary>
/// 支払い方法エンティティ
/// </summary>
public class PaymentWayEntity : INotifyPropertyChanged
{
    /// <summary>
    /// プロパティ変更イベント
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// プロパティ変更時の通知設定
    /// </summary>
    /// <param name="propertyName">プロパティの名称</param>
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = "")
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    // 支払い方法
    private string? _creditName;
    public string? CreditName
    {
        get => _creditName;
        set
        {
            // Strings are compared by value, so assigning an equal string leaves the field as it
            // is and raises nothing.
            if (_creditName != value)
            {
                _creditName = value;
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// クレジットカードロゴ画像
    /// </summary>
    private string? _creditLogoImageFileName;
    /// <summary>
    /// Uses the same guard as CreditName, so a notification fires only when the value really
    /// changes.
    /// </summary>
    public string? CreditLogoImageFileName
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
    /// クレジットカードブランド名
    /// </summary>
    private string? _creditBrandName;
    public string? CreditBrandName
    {
        get => _creditBrandName;
        set
        {
            if (_creditBrandName != value)
            {
                _creditBrandName = value;
                OnPropertyChanged();
            }
        }
    }


    /// <summary>
    /// クレジットカード会員番号（下4桁）
    /// </summary>
    public string? CreditNoText => string.IsNullOrEmpty(CreditNo) || CreditNo.Length < 4 ? string.Empty : "****" + CreditNo.Substring(CreditNo.Length - 4, 4);

    /// <summary>
    /// クレジットカード会員番号
    /// </summary>
    private string? _creditNo;
    public string? CreditNo
    {
        get => _creditNo;
        set
        {
            if (_creditNo != value)
            {
                _creditNo = value;
                // The setter announces CreditNoText because that masked text is derived from this
                // value. For example, "1234567812345678" shows as "****5678", while null, empty or
                // a number shorter than four characters shows as empty.
                OnPropertyChanged(nameof(CreditNoText));
            }
        }
    }
}
