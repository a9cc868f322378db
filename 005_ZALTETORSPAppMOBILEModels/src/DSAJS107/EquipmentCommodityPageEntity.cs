/*
 * Holds the state of one page for data binding: visibility and enabled flags, label and button
 * texts, boarding date and time, adult and child counts, and a collection of
 * RouteInformationAreaEntity items. Only some properties raise PropertyChanged from their setters.
 * The rest are plain auto-properties, so a bound view sees only the value present when it reads
 * them. TotalAmount is computed on each read from TextForTotalAmountLable,
 * IsVisibleTotalAmountLable and TotalUsedPoints, and each of those three setters also raises a
 * change for TotalAmount so the combined label stays current.
 */
using CommunityToolkit.Maui.Core.Extensions;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107;

public class EquipmentCommodityPageEntity : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;
    /// <summary>
    /// CallerMemberName fills in the calling property's name, so a setter that calls
    /// OnPropertyChanged() with no argument raises the event for itself, while passing nameof(...)
    /// raises it for another property. The ?. makes the call do nothing when no handler is
    /// attached.
    /// </summary>
    protected void OnPropertyChanged([CallerMemberName] string propertyName = "") => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    private bool _isShowPriceForReturnTripLable;
    public bool IsShowEmergencyMessage { get; set; }
    //DSAJS105取得時URLを別個保存
    public string Url { get; set; }
    /// <summary>
    /// Each read builds a new one-element list wrapping Url, even when Url is null. Adding to the
    /// returned list changes nothing here, and a change to Url is not announced for Urls.
    /// </summary>
    public List<string> Urls
    {
        get
            {
                var list = new List<string> { Url };
                return list;
            }
    }
    //JR駅
    public string? jEkiMei { get; set; }
    //近鉄駅
    public string? KEkiMei { get; set; }
    //希望順表示フラグ
    public bool IsShowDesiredOrderLable { get; set; }
    //希望順補助テキスト
    public string? TextForDesiredOrder { get; set; }
    public bool IsShowRoundTripLable { get; set; }
    public string? TextForRoundTripLable { get; set; }
    /// <summary>
    /// Defaults to true, unlike the other flags, which start false.
    /// </summary>
    public bool IsShowLableBoardingDate { get; set; } = true;
    public bool IsShowLableNumberOfBoardingDays { get; set; }
    public int BoardingDays { get; set; }
    public bool IsShowOufukuKubun { get; set; }
    public string? TextOufukuKubun { get; set; }
    public string? BoardingDate { get; set; }
    public string? SearchTimeConfigration { get; set; }
    public string? BoardingTime { get; set; }
    public int adult { get; set; }
    public int child { get; set; }
    public bool IsShowBtnChangeCondition { get; set; }
    public string? YusoStatus { get; set; }
    public bool IsYusoshogai { get; set; }

    public bool IsShowPriceForReturnTripLable
    {
        get => _isShowPriceForReturnTripLable;
        set
        {
            _isShowPriceForReturnTripLable = value;
            OnPropertyChanged();
        }
    }
    public string TextForPriceForReturnTripLable { get; set; }
    //車指指定終了ボタン
    public bool IsVisiableBtnStopSpecifying { get; set; }

    private bool _isVisiableBtnReturnTrainSelection;
    public bool IsVisiableBtnReturnTrainSelection
    {
        get => _isVisiableBtnReturnTrainSelection;
        set
        {
            _isVisiableBtnReturnTrainSelection = value;
            OnPropertyChanged();
        }
    }

    private bool _btnReturnTrainSelectionIsEnabled;
    public bool BtnReturnTrainSelectionIsEnabled
    {
        get => _btnReturnTrainSelectionIsEnabled;
        set
        {
            _btnReturnTrainSelectionIsEnabled = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Unlike BtnDisableSeatSelectionText, this text is an auto-property, so replacing the default
    /// later does not notify the view.
    /// </summary>
    public string BtnReturnTrainSelectionText { get; set; } = "帰りの列車選択へ進む";

    private bool _isVisiableBtnSeatSelection;
    public bool IsVisiableBtnSeatSelection
    {
        get => _isVisiableBtnSeatSelection;
        set
        {
            _isVisiableBtnSeatSelection = value;
            OnPropertyChanged();
        }
    }

    private bool _isVisiableBtnDisableSeatSelection;
    public bool IsVisiableBtnDisableSeatSelection
    {
        get => _isVisiableBtnDisableSeatSelection;
        set
        {
            _isVisiableBtnDisableSeatSelection = value;
            OnPropertyChanged();
        }
    }

    private string _btnDisableSeatSelectionText = "座席指定へ進む";
    public string BtnDisableSeatSelectionText
    {
        get => _btnDisableSeatSelectionText;
        set
        {
            _btnDisableSeatSelectionText = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Starts as an empty collection rather than null. The collection announces its own item adds
    /// and removes, but assigning a new collection raises nothing.
    /// </summary>
    public ObservableCollection<RouteInformationAreaEntity> RouteInformationAreaInfo { get; set; } = new();

    private bool _isVisiableGridAmountAndPointScheduled;
    public bool IsVisiableGridAmountAndPointScheduled
    {
        get => _isVisiableGridAmountAndPointScheduled;
        set
        {
            _isVisiableGridAmountAndPointScheduled = value;
            OnPropertyChanged();
        }
    }

    private string? _textForTotalAmountLable;
    public string? TextForTotalAmountLable
    {
        get => _textForTotalAmountLable;
        set
        {
            _textForTotalAmountLable = value;
            OnPropertyChanged();
            // TotalAmount is derived from this value, so its change is raised too. The same
            // pairing appears in the setters of IsVisibleTotalAmountLable and TotalUsedPoints.
            OnPropertyChanged(nameof(TotalAmount));
        }
    }

    private bool _isVisibleTotalAmountLable;
    public bool IsVisibleTotalAmountLable
    {
        get => _isVisibleTotalAmountLable;
        set
        {
            _isVisibleTotalAmountLable = value;
            OnPropertyChanged();
            OnPropertyChanged(nameof(TotalAmount));
        }
    }
    public string? OrderHopeBTnText { get; set; }   //希望順選択BTN
    public bool IsVisibleOrderHopeBTn { get; set; }   //希望順選択BTN

    private int _totalUsedPoints;
    public int TotalUsedPoints
    {
        get => _totalUsedPoints;
        set
        {
            _totalUsedPoints = value;
            OnPropertyChanged();
            OnPropertyChanged(nameof(TotalAmount));
        }
    }
    public string? TotalAmount
    {
        get
        {
            // Example: with the label visible, label text 1,000円 and 200 points, the result is
            // 合計1,000円（200pt利用）. With the label hidden and 0 points, it is an empty string, never
            // null. Zero or negative points add nothing.
            string totalAmountStr = IsVisibleTotalAmountLable ? "合計" + TextForTotalAmountLable : string.Empty;
            string usePointsStr = TotalUsedPoints > 0 ? $"（{TotalUsedPoints}pt利用）" : string.Empty;
            return totalAmountStr + usePointsStr;
        }
    }

    private string _totalScheduledPoints;
    public string? TotalScheduledPoints
    {
        get => _totalScheduledPoints;
        set
        {
            _totalScheduledPoints = value;
            OnPropertyChanged();
        }
    }
    public bool IsNight { get; set; }

    private string? _choiceOtoKyuKbn;
    public string ChoiceOtoKyuKbn
    {
        get => _choiceOtoKyuKbn;
        set
        {
            _choiceOtoKyuKbn = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Holds a ContentView instance directly. Assigning a new view raises PropertyChanged, so
    /// bindings on RouteInformationView are read again.
    /// </summary>
    private ContentView _routeInformatioView;
    public ContentView RouteInformationView
    {
        get => _routeInformatioView;
        set
        {
            _routeInformatioView = value;
            OnPropertyChanged();
        }
    }
}
