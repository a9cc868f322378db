using System.Collections.ObjectModel;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167;
/// <summary>
/// 設備品one-way ticket、return ticketページ
/// </summary>
public class QREquipmentCommodityPageEntity : BaseEntity
{
    private bool _isVisiableBtnReturnTrainSelection;
    private bool _btnReturnTrainSelectionIsEnabled;
    /// <summary>
    /// Starts as empty rather than null so bindings and string checks work before the first status
    /// arrives.
    /// </summary>
    private string _sectionYusoStatus = string.Empty;
    private bool _isVisiableBtnSeatSelection;
    private bool _isVisiableBtnDisableSeatSelection;
    private bool _isVisiableGridAmountAndPointScheduled;
    private string _textForTotalAmountLable;
    private bool _isVisibleTotalAmountLable;
    private string _totalScheduledPoints;
    private string _includeTicketPrice;
    private QRRouteInformationAreaEntity? _qRRouteInformationAreaEntity;
    private string _choiceOtoKyuKbn;
    private ContentView _routeInformatioView;
    private string _qrTicketDepartureStationText;
    private string _qrTicketArrivalStationText;
    private string _qrTicketDepartureStationReturnText;
    private string _qrTicketArrivalStationReturnText;

    /// <summary>
    /// Is Show Emergency Message
    /// </summary>
    public bool IsShowEmergencyMessage { get; set; }

    /// <summary>
    /// QRコードService URL
    /// </summary>
    public string Url { get; set; }
    /// <summary>
    /// List Output QR code
    /// </summary>
    public List<string> Urls
    {
        // Builds a new single-item list on each read, so adding to it changes nothing here. If Url
        // is null the list holds one null entry.
        get
        {
            return new List<string> { Url };
        }
    }
    public string jEkiMei { get; set; }
    public string KEkiMei { get; set; }
    /// <summary>
    /// Is Show Desired Order Lable
    /// </summary>
    public bool IsShowDesiredOrderLable { get; set; }
    /// <summary>
    /// Text for the Desired Order Lable
    /// </summary>
    public string TextForDesiredOrder { get; set; }
    /// <summary>
    /// Is Show Round Trip Label
    /// </summary>
    public bool IsShowRoundTripLable { get; set; }
    /// <summary>
    /// Text for the Round Trip Label
    /// </summary>
    public string TextForRoundTripLable { get; set; }
    /// <summary>
    /// Is Show Label the Number of Boarding Days
    /// </summary>
    public bool IsShowLableNumberOfBoardingDays { get; set; }
    /// <summary>
    /// Is Show Label the Boarding Date
    /// </summary>
    public bool IsShowLableBoardingDate { get; set; } = true;
    /// <summary>
    /// Boarding Days
    /// </summary>
    public int BoardingDays { get; set; }
    /// <summary>
    /// Is Show OufukuKubun
    /// </summary>
    public bool IsShowOufukuKubun { get; set; }
    /// <summary>
    /// OufukuKubun Text
    /// </summary>
    public string TextOufukuKubun { get; set; }
    /// <summary>
    /// Boarding Date
    /// </summary>
    public string BoardingDate { get; set; }
    /// <summary>
    /// Boarding time setting
    /// </summary>
    public string SearchTimeConfigration { get; set; }
    /// <summary>
    /// Boarding time
    /// </summary>
    public string BoardingTime { get; set; }
    /// <summary>
    /// Adult
    /// </summary>
    public int adult { get; set; }
    /// <summary>
    /// 小児数
    /// </summary>
    public int child { get; set; }
    /// <summary>
    /// 帰りの列車選択ボタンのテキスト
    /// </summary>
    public string BtnReturnTrainSelectionText { get; set; } = "帰りの列車選択へ進む";
    //帰りの列車選択ボタン表示
    /// <summary>
    /// Is Visiable BtnReturn Train Selection
    /// </summary>
    public bool IsVisiableBtnReturnTrainSelection
    {
        get { return _isVisiableBtnReturnTrainSelection; }
        set
        {
            _isVisiableBtnReturnTrainSelection = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// BtnReturn Train Selection Is Enabled
    /// </summary>
    public bool BtnReturnTrainSelectionIsEnabled
    {
        get { return _btnReturnTrainSelectionIsEnabled; }
        set
        {
            _btnReturnTrainSelectionIsEnabled = value;
            OnPropertyChanged();
        }
    }
    /// <summary>
    /// Is Show Change Condition
    /// </summary>
    public bool IsShowBtnChangeCondition { get; set; }
    /// <summary>
    /// Is Visiable Btn Stop Specifying
    /// </summary>
    public bool IsVisiableBtnStopSpecifying { get; set; }
    
    /// <summary>
    /// Is Visiable Btn Seat Selection
    /// </summary>
    public bool IsVisiableBtnSeatSelection
    {
        get { return _isVisiableBtnSeatSelection; }
        set
        {
            _isVisiableBtnSeatSelection = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Is Visiable Btn Disable Seat Selection
    /// </summary>
    public bool IsVisiableBtnDisableSeatSelection
    {
        get { return _isVisiableBtnDisableSeatSelection; }
        set
        {
            _isVisiableBtnDisableSeatSelection = value;
            OnPropertyChanged();
        }
    }

    private string _btnDisableSeatSelectionText = "座席指定へ進む";

    /// <summary>
    /// Btn Disable Seat Selection Text
    /// </summary>
    public string BtnDisableSeatSelectionText
    {
        get { return _btnDisableSeatSelectionText; }
        set
        {
            _btnDisableSeatSelectionText = value;
            OnPropertyChanged();
        }
    }
    
    public bool IsVisiableGridAmountAndPointScheduled
    {
        get { return _isVisiableGridAmountAndPointScheduled; }
        set
        {
            _isVisiableGridAmountAndPointScheduled = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// TotalAmount is computed from this value, so its change is raised too; otherwise the combined
    /// label would show stale text.
    /// </summary>
    public string TextForTotalAmountLable
    {
        get { return _textForTotalAmountLable; }
        set
        {
            _textForTotalAmountLable = value;
            OnPropertyChanged();
            OnPropertyChanged(nameof(TotalAmount));
        }
    }

    /// <summary>
    ///  Visible Total Amount Lable
    /// </summary>
    public bool IsVisibleTotalAmountLable
    {
        // TotalAmount also depends on visibility, so it must be re-raised here as well.
        get { return _isVisibleTotalAmountLable; }
        set
        {
            _isVisibleTotalAmountLable = value;
            OnPropertyChanged();
            OnPropertyChanged(nameof(TotalAmount));
        }
    }

    /// <summary>
    /// 設定条件変更へ進む
    /// </summary>
    public string OrderHopeBTnText { get; set; }

    public bool IsVisibleOrderHopeBTn { get; set; }

    /// <summary>
    /// Total Amount
    /// </summary>
    public string TotalAmount
    {
        // There is no backing field; it is rebuilt on each read. Example: with the label visible
        // and text "1,200円", the result is "合計1,200円". When the label is hidden the result is
        // empty, whatever the text.
        get
        {
            if (!IsVisibleTotalAmountLable) return string.Empty;
            return "合計" + TextForTotalAmountLable;
        }
    }

    /// <summary>
    /// Total Scheduled Points
    /// </summary>
    public string TotalScheduledPoints
    {
        get { return _totalScheduledPoints; }
        set
        {
            _totalScheduledPoints = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// 発券手数料を含む場合は金額に発券手数料を含める
    /// </summary>
    public string IncludeTicketPrice
    {
        get { return _includeTicketPrice; }
        set
        {
            _includeTicketPrice = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// ご旅行最終日
    /// </summary>
    public QRRouteInformationAreaEntity? LastRouteInformationAreaInfo
    {
        // Not kept in sync with RouteInformationAreaInfo; the caller must assign it when the route
        // list changes.
        get { return _qRRouteInformationAreaEntity; }
        set
        {
            _qRRouteInformationAreaEntity = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Route information 
    /// </summary>
    public ObservableCollection<QRRouteInformationAreaEntity> RouteInformationAreaInfo { get; set; } = new();

    /// <summary>
    /// 判定
    /// </summary>
    public bool IsNight { get; set; }

    /// <summary>
    /// Choice of two or one ticket
    /// </summary>
    public string ChoiceOtoKyuKbn
    {
        get { return _choiceOtoKyuKbn; }
        set
        {
            _choiceOtoKyuKbn = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Holds a view instance inside the model, so the view lives as long as this entity does.
    /// </summary>
    public ContentView RouteInformationView
    {
        get { return _routeInformatioView; }
        set
        {
            _routeInformatioView = value;
            OnPropertyChanged();
        }
    }

    // 運賃（大人）金額
    private string _qrTicketPrice = string.Empty;
    /// <summary>
    /// The explicit nameof gives the same name as CallerMemberName; keep it in step if the property
    /// is renamed.
    /// </summary>
    public string QRTicketDepartureStationText
    {
        get { return _qrTicketDepartureStationText; }
        set
        {
            _qrTicketDepartureStationText = value;
            OnPropertyChanged(nameof(QRTicketDepartureStationText));
        }
    }
    public string QRTicketArrivalStationText
    {
        get { return _qrTicketArrivalStationText; }
        set
        {
            _qrTicketArrivalStationText = value;
            OnPropertyChanged(nameof(QRTicketArrivalStationText));
        }
    }
    public string QRTicketPrice
    {
        get { return _qrTicketPrice; }
        set
        {
            _qrTicketPrice = value;
            OnPropertyChanged(nameof(QRTicketPrice));
        }
    }
    public string QRTicketDepartureStationReturnText
    {
        get { return _qrTicketDepartureStationReturnText; }
        set
        {
            _qrTicketDepartureStationReturnText = value;
            OnPropertyChanged(nameof(QRTicketDepartureStationReturnText));
        }
    }
    public string QRTicketArrivalStationReturnText
    {
        get { return _qrTicketArrivalStationReturnText; }
        set
        {
            _qrTicketArrivalStationReturnText = value;
            OnPropertyChanged(nameof(QRTicketArrivalStationReturnText));
        }
    }
    // 運賃（大人）金額
    private string _qrTicketReturnPrice = string.Empty;
    public string QRTicketReturnPrice
    {
        get { return _qrTicketReturnPrice; }
        set
        {
            _qrTicketReturnPrice = value;
            OnPropertyChanged(nameof(QRTicketReturnPrice));
        }
    }

    /// <summary>
    /// Empty, not null, until a status is assigned.
    /// </summary>
    public string SectionYusoStatus
    {
        get { return _sectionYusoStatus; }
        set
        {
            _sectionYusoStatus = value;
            OnPropertyChanged(nameof(SectionYusoStatus));
        }
    }

    /// <summary>
    /// 発売可能フラグ
    /// </summary>
    public bool IsShowCautionIcon { get; set; }

    /// <summary>
    /// Discount Rate Info
    /// </summary>
    public ObservableCollection<DiscountRateInformationAreaEntity> DiscountRateInformationAreaList { get; set; } =
        new();
    /// <summary>
    /// Discount Rate Info Return
    /// </summary>
    public ObservableCollection<DiscountRateInformationAreaEntity> DiscountRateInformationAreaReturnList { get; set; } =
        new();
}
