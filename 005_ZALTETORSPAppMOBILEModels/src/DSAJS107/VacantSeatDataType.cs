/*
 * Carries one row of data for binding: section and facility items from the DTA API model, several
 * code strings, a discount visibility flag, price and point values, and check state. Every
 * property stores into its own backing field and then raises PropertyChanged under its own name
 * through CallerMemberName. No setter compares the old value, validates input or notifies another
 * property. Assigning an unchanged value therefore still raises an event, and nothing here derives
 * one field from another.
 */
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107;

public class VacantSeatDataType : INotifyPropertyChanged
{
    /// <summary>
    /// Declared without ? but null until a handler subscribes. OnPropertyChanged uses ?., so
    /// raising with no subscribers does nothing.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged([CallerMemberName] string propertyName = "") =>
           PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    /// <summary>
    /// Section and EndSection are separate ItemsSection references. Setting one does not touch the
    /// other, and both are null until assigned.
    /// </summary>
    private ItemsSection _section;
    public ItemsSection Section
    {
        get => _section;
        set
        {
            _section = value;
            OnPropertyChanged();
        }
    }

    private ItemsSection _endSection;
    public ItemsSection EndSection
    {
        get => _endSection;
        set
        {
            _endSection = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// StartExFacility, MiddleExFacility and EndExFacility are three independent ItemsExFacility
    /// slots, each null until assigned.
    /// </summary>
    private ItemsExFacility _startExFacility;
    public ItemsExFacility StartExFacility
    {
        get => _startExFacility;
        set
        {
            _startExFacility = value;
            OnPropertyChanged();
        }
    }

    private ItemsExFacility _middleExFacility;
    public ItemsExFacility MiddleExFacility
    {
        get => _middleExFacility;
        set
        {
            _middleExFacility = value;
            OnPropertyChanged();
        }
    }

    private ItemsExFacility _endExFacility;
    public ItemsExFacility EndExFacility
    {
        get => _endExFacility;
        set
        {
            _endExFacility = value;
            OnPropertyChanged();
        }
    }

    private bool _latchFlag;
    public bool LatchFlag
    {
        get => _latchFlag;
        set
        {
            _latchFlag = value;
            OnPropertyChanged();
        }
    }

    private string _shubetu;
    public string Shubetu
    {
        get => _shubetu;
        set
        {
            _shubetu = value;
            OnPropertyChanged();
        }
    }

    private string _strainSkbt;
    public string StrainSkbt
    {
        get => _strainSkbt;
        set
        {
            _strainSkbt = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// As an int, it reads 0 until set, and that 0 cannot be told apart from an explicitly assigned
    /// 0.
    /// </summary>
    private int _hyojijun;
    public int Hyojijun
    {
        get => _hyojijun;
        set
        {
            _hyojijun = value;
            OnPropertyChanged();
        }
    }

    private string _otokyuSyoKbn;
    public string OtokyuSyoKbn
    {
        get => _otokyuSyoKbn;
        set
        {
            _otokyuSyoKbn = value;
            OnPropertyChanged();
        }
    }

    private string _wakuKbn;
    /// <summary>枠区分（きっぷ種別）</summary>
    public string WakuKbn
    {
        get => _wakuKbn;
        set
        {
            _wakuKbn = value;
            OnPropertyChanged();
        }
    }

    private string _kiwariKubun;
    public string KiwariKubun
    {
        get => _kiwariKubun;
        set
        {
            _kiwariKubun = value;
            OnPropertyChanged();
        }
    }

    private string _kikakuCode;
    public string KikakuCode
    {
        get => _kikakuCode;
        set
        {
            _kikakuCode = value;
            OnPropertyChanged();
        }
    }

    private bool _vacantSeat;
    public bool VacantSeat
    {
        get => _vacantSeat;
        set
        {
            _vacantSeat = value;
            OnPropertyChanged();
        }
    }

    private bool _isDiscountVisible;
    public bool IsDiscountVisible
    {
        get => _isDiscountVisible;
        set
        {
            _isDiscountVisible = value;
            OnPropertyChanged();
        }
    }

    private string _shortName;
    public string ShortName
    {
        get => _shortName;
        set
        {
            _shortName = value;
            OnPropertyChanged();
        }
    }

    private string _waribikiName;
    public string WaribikiName
    {
        get => _waribikiName;
        set
        {
            _waribikiName = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Nullable, so null (no value set) stays distinct from a stored 0.
    /// </summary>
    private long? _waribikiritsugaku;
    public long? Waribikiritsugaku
    {
        get => _waribikiritsugaku;
        set
        {
            _waribikiritsugaku = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Price is kept as a string, so any formatting or parsing happens outside this class.
    /// </summary>
    private string _price;
    public string Price
    {
        get => _price;
        set
        {
            _price = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// 使用ポイント
    /// </summary>
    private string? _usePoint;
    /// <summary>
    /// UsePoint is a string while GetPoint below is an int, so the two point values cannot be added
    /// without first parsing UsePoint.
    /// </summary>
    public string UsePoint
    {
        get => _usePoint;
        set
        {
            _usePoint = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// 獲得ポイント
    /// </summary>
    private int _getPoint = 0;
    public int GetPoint
    {
        get => _getPoint;
        set
        {
            _getPoint = value;
            OnPropertyChanged();
        }
    }

    private int _kubunCnt;
    /// <summary>
    /// The lower-case name is the one bindings must use, since binding paths match property names
    /// by case.
    /// </summary>
    public int kubunCnt
    {
        get => _kubunCnt;
        set
        {
            _kubunCnt = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// CheckFlag and IsCheckedEnabled are stored separately, so setting IsCheckedEnabled to false
    /// leaves CheckFlag as it was.
    /// </summary>
    private bool _checkFlag;
    public bool CheckFlag
    {
        get => _checkFlag;
        set
        {
            _checkFlag = value;
            OnPropertyChanged();
        }
    }

    private bool _isCheckedEnabled;
    public bool IsCheckedEnabled
    {
        get => _isCheckedEnabled;
        set
        {
            _isCheckedEnabled = value;
            OnPropertyChanged();
        }
    }
}
