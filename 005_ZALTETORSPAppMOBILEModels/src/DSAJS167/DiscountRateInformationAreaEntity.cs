using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167;

/// <summary>
/// 割引情報エリア
/// </summary>
public class DiscountRateInformationAreaEntity : BaseEntity
{
    private bool _checkFlag;
    /// <summary>
    /// Check on the ride or not.
    /// </summary>
    public bool CheckFlag
    {
        get { return _checkFlag; }
        set
        {
            _checkFlag = value;
            OnPropertyChanged();
        }
    }
    // Enable discount rate
    public bool IsEnableDiscountRate { get; set; } = true;
    /// <summary>
    /// Always the inverse of IsEnableDiscountRate, for bindings that need the negated value. No
    /// change notification is raised, so IsEnableDiscountRate must be set before binding.
    /// </summary>
    public bool IsDisableDiscountRate
    {
        get
        {
            if (IsEnableDiscountRate)
            {
                return false;
            }
            return true;
        }
        
    }

    private string _discountRateName;
    /// <summary>
    /// Discount Rate Name
    /// </summary>
    public string DiscountRateName
    {
        get { return _discountRateName; }
        set
        {
            _discountRateName = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Display text for the price. DiscountRatePriceNum holds the number, and the two are not kept
    /// in sync here.
    /// </summary>
    private string _discountRatePrice;
    /// <summary>
    /// Discount Rate Price
    /// </summary>
    public string DiscountRatePrice
    {
        get { return _discountRatePrice; }
        set
        {
            _discountRatePrice = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Discount Rate Price Num
    /// </summary>
    public int DiscountRatePriceNum { get; set; }
    /// <summary>
    /// Discount Rate Kbn
    /// </summary>
    public string TicketDiscountKbn { get; set; }

    /// <summary>
    /// No notification; this value is only read as a plain number when rows are ordered or looked
    /// up.
    /// </summary>
    public int hyoujijun{get;set;}
    
}
