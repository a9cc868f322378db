/*
 * Holds the screen data for choosing seat preferences on up to three sections of the outbound trip
 * and three of the return trip. The page object carries the preference order, label visibility,
 * button texts and one detail object per section; a missing section is left null. Each detail
 * object fixes once, in its constructor, which preference buttons show. It decides from the
 * section's first facility, the passenger count of the last search and the seat map. Selection,
 * expansion and check flags stay writable and raise change notifications through BaseEntity. Seat
 * letters A to F become visible only when the seat map has that letter in some row.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS110;

/// <summary>
/// 座席種別選択画面用データエンティティクラス
/// 値の変更は ViewModel が EntScreenData を再設定して画面へ通知する
/// </summary>
public class SeatTypeSelectionPageEntity
{
    /// <summary>
    /// The order starts at 1 rather than 0, so an untouched page reads as the first preference.
    /// </summary>
    public int DesireOrder { get; set; } = 1;                 // 希望順位
    public bool IsVisiableDesireOrder { get; set; }           // 希望順位の表示
    public bool IsVisiableTrainLable { get; set; }            // 行き・帰りの列車ラベルの表示
    public bool ApplyButtonIsVisible { get; set; }            // 次希望申込ボタンの表示
    public string TextApplyButton { get; set; } = string.Empty;   // 次希望申込ボタンの希望順位
    /// <summary>
    /// The default comes from a constant on the ViewModel, so the outbound label has text before
    /// anything is set, while the return label starts empty.
    /// </summary>
    public string BoundingTrainLabelText { get; set; } = SeatTypeSelectionPageViewModel.BOUNDING_TRAIN_STRING;   // 行きの列車
    public string ReturnTrainLabelText { get; set; } = string.Empty;   // 帰りの列車

    // 区間別の画面データ（行き・帰り 各3区間まで、区間が無ければnull）
    public SeatTypeSelectionPageDetailEntity BoundingRosenArea1 { get; set; }
    public SeatTypeSelectionPageDetailEntity BoundingRosenArea2 { get; set; }
    public SeatTypeSelectionPageDetailEntity BoundingRosenArea3 { get; set; }
    /// <summary>
    /// This class does not derive from BaseEntity, so assigning any property here, a section
    /// included, raises no notification on its own.
    /// </summary>
    public SeatTypeSelectionPageDetailEntity ReturnRosenArea1 { get; set; }
    public SeatTypeSelectionPageDetailEntity ReturnRosenArea2 { get; set; }
    public SeatTypeSelectionPageDetailEntity ReturnRosenArea3 { get; set; }
}

/// <summary>
/// 座席（A～E/F 席）の指定状態
/// </summary>
public class SeatInfomationEntity : BaseEntity
{
    /// <summary>
    /// Backing field for IsSelected; starts false, so no letter is selected when the object is
    /// built.
    /// </summary>
    private bool _isSelected;

    /// <summary>
    /// Name and visibility are fixed here and have no setters; only the selection can change
    /// afterwards.
    /// </summary>
    public SeatInfomationEntity(string aSeatName, bool aIsVisible)
    {
        SeatName = aSeatName;
        IsVisible = aIsVisible;
    }

    public string SeatName { get; }     // 席の記号
    public bool IsVisible { get; }      // 号車にその列の席があるか

    public bool IsSelected
    {
        get => _isSelected;
        // Notifies on every assignment, even when the value is unchanged.
        set { _isSelected = value; OnPropertyChanged(); }
    }
}

/// <summary>
/// 区間別（列車ごと）の座席希望の画面データ
/// </summary>
public class SeatTypeSelectionPageDetailEntity : BaseEntity
{
    #region 区間の情報

    /// <summary>
    /// Section can be null, since the constructor reads it only through null-conditional access.
    /// </summary>
    public ItemsSection Section { get; }          // 区間（列車名・時刻）
    public ItemsFacility FacilityInfo { get; }    // 区間の設備（先頭）
    public int Adult { get; }                     // 大人の人数（前回検索条件）
    public int Child { get; }                     // 子供の人数（前回検索条件）

    #endregion

    /// <summary>
    /// 区間・画面状態・座席表・前回検索条件から、選べる座席希望を決める
    /// </summary>
    /// <param name="aSection">区間</param>
    /// <param name="aDtaScrStt">画面状態</param>
    /// <param name="aSeatMap">区間の座席表（自由席の区間はnull）</param>
    /// <param name="aLastSearchCond">前回検索条件</param>
    public SeatTypeSelectionPageDetailEntity(ItemsSection aSection, DtaScrStt aDtaScrStt, SeatMap aSeatMap, Lastsearchcond aLastSearchCond)
    {
        Section = aSection;
        // Falls back to a new ItemsFacility when the section, its facility list or the list's
        // first entry is missing, so FacilityInfo is never null and the reserved test below needs
        // no null check; only the first facility is ever considered.
        FacilityInfo = aSection?.Facilities?.FirstOrDefault() ?? new ItemsFacility();
        // With no last search condition, Functions.ToInt receives null, and whatever it returns
        // for that becomes the count.
        Adult = Functions.ToInt(aLastSearchCond?.Adultcnt);
        Child = Functions.ToInt(aLastSearchCond?.Childcnt);
        // Example: 2 adults and 1 child give 3, which shows the adjacent and may-separate options
        // and hides the single-passenger and two-row options.
        int passengers = Adult + Child;
        // A section counts as reserved when its first facility's SeShubetu differs from
        // FREE_KUBUN; every visibility flag below is ANDed with this, so a free-seating section
        // shows no preference button and no seat layout.
        bool reserved = FacilityInfo.SeShubetu != SeatTypeSelectionPageViewModel.FREE_KUBUN;

        // 1人：おまかせ／窓側・通路側、複数人：隣り合わせ／離れてもよい（2人・4人は2列席も）
        LeaveItButtonIsVisible = reserved && passengers == 1;
        // A null screen state compares unequal, so the leave-it text is chosen.
        LeaveItButtonText = aDtaScrStt?.SeetChangeKbn == SeatTypeSelectionPageViewModel.DTA_SCRSTT_SeatChange
            ? SeatTypeSelectionPageViewModel.SEAT_NOT_CHANGE_STRING
            : SeatTypeSelectionPageViewModel.LEAVE_IT_SELECT_SEAT_STRING;
        LimitedAdjacentButtonIsVisible = reserved && passengers > 1;
        LimitedAdjacentButtonText = "できるだけ隣り合わせの席を指定";
        CanLeaveSeatButtonIsVisible = reserved && passengers > 1;
        // The two-row option needs exactly 2 or 4 passengers; 3 passengers, for example, do not
        // see it.
        LimitedTwoRowSeatButtonIsVisible = reserved && (passengers == 2 || passengers == 4);
        WindowSideButtonIsVisible = reserved && passengers == 1;
        PassageSideButtonIsVisible = reserved && passengers == 1;

        // 座席の直接指定（1人、座席表がある区間）：座席表にある列の記号だけ選べる
        DirectDesinationLayoutIsVisible = reserved && passengers == 1 && aSeatMap?.Seats != null;
        // With no seat map an empty array is used, so every Any below yields false and all six
        // letters are created hidden rather than left null, even when the layout is hidden.
        var seats = aSeatMap?.Seats ?? Array.Empty<STMapSeat>();
        // A letter is visible when at least one row has a non-empty entry for it; rows with only
        // A, C and D filled give A, C and D visible and B, E and F hidden.
        ASeatInfomation = new SeatInfomationEntity("A", seats.Any(x => !string.IsNullOrEmpty(x.ASeki)));
        BSeatInfomation = new SeatInfomationEntity("B", seats.Any(x => !string.IsNullOrEmpty(x.BSeki)));
        CSeatInfomation = new SeatInfomationEntity("C", seats.Any(x => !string.IsNullOrEmpty(x.CSeki)));
        DSeatInfomation = new SeatInfomationEntity("D", seats.Any(x => !string.IsNullOrEmpty(x.DSeki)));
        ESeatInfomation = new SeatInfomationEntity("E", seats.Any(x => !string.IsNullOrEmpty(x.ESeki)));
        FSeatInfomation = new SeatInfomationEntity("F", seats.Any(x => !string.IsNullOrEmpty(x.FSeki)));
    }

    #region 座席希望（いずれか1つを選ぶ）

    /// <summary>
    /// Each option has its own flag and the setters do not clear one another, so keeping only one
    /// selected depends on whoever sets them.
    /// </summary>
    private bool _leaveItButtonIsSelected;
    private bool _limitedAdjacentButtonIsSelected;
    private bool _canLeaveSeatButtonIsSelected;
    private bool _limitedTwoRowSeatButtonIsSelected;
    private bool _windowSideButtonIsSelected;
    private bool _passageSideButtonIsSelected;

    /// <summary>
    /// Visibility and text properties are get-only and set in the constructor, so they do not
    /// change for the life of the object.
    /// </summary>
    public bool LeaveItButtonIsVisible { get; }
    public string LeaveItButtonText { get; }
    public bool LeaveItButtonIsSelected { get => _leaveItButtonIsSelected; set { _leaveItButtonIsSelected = value; OnPropertyChanged(); } }

    public bool LimitedAdjacentButtonIsVisible { get; }
    public string LimitedAdjacentButtonText { get; }
    public bool LimitedAdjacentButtonIsSelected { get => _limitedAdjacentButtonIsSelected; set { _limitedAdjacentButtonIsSelected = value; OnPropertyChanged(); } }

    public bool CanLeaveSeatButtonIsVisible { get; }
    public bool CanLeaveSeatButtonIsSelected { get => _canLeaveSeatButtonIsSelected; set { _canLeaveSeatButtonIsSelected = value; OnPropertyChanged(); } }

    public bool LimitedTwoRowSeatButtonIsVisible { get; }
    public bool LimitedTwoRowSeatButtonIsSelected { get => _limitedTwoRowSeatButtonIsSelected; set { _limitedTwoRowSeatButtonIsSelected = value; OnPropertyChanged(); } }

    public bool WindowSideButtonIsVisible { get; }
    public bool WindowSideButtonIsSelected { get => _windowSideButtonIsSelected; set { _windowSideButtonIsSelected = value; OnPropertyChanged(); } }

    public bool PassageSideButtonIsVisible { get; }
    public bool PassageSideButtonIsSelected { get => _passageSideButtonIsSelected; set { _passageSideButtonIsSelected = value; OnPropertyChanged(); } }

    public bool DirectDesinationLayoutIsVisible { get; }
    public SeatInfomationEntity ASeatInfomation { get; }
    public SeatInfomationEntity BSeatInfomation { get; }
    public SeatInfomationEntity CSeatInfomation { get; }
    public SeatInfomationEntity DSeatInfomation { get; }
    public SeatInfomationEntity ESeatInfomation { get; }
    public SeatInfomationEntity FSeatInfomation { get; }

    #endregion

    #region 開閉・車両位置

    /// <summary>
    /// All five flags start false and are independent, so expanding one panel or checking one
    /// position leaves the others unchanged.
    /// </summary>
    private bool _otherConfigrationsButtonIsExpand;
    private bool _vehiclePositionDesignationsBtnExpand;
    private bool _canAnyPositionIsChecked;
    private bool _bothEndsIsChecked;
    private bool _otherBothEndsIsChecked;

    public bool OtherConfigrationsButtonIsExpand { get => _otherConfigrationsButtonIsExpand; set { _otherConfigrationsButtonIsExpand = value; OnPropertyChanged(); } }
    public bool VehiclePositionDesignationsBtnExpand { get => _vehiclePositionDesignationsBtnExpand; set { _vehiclePositionDesignationsBtnExpand = value; OnPropertyChanged(); } }
    public bool CanAnyPositionIsChecked { get => _canAnyPositionIsChecked; set { _canAnyPositionIsChecked = value; OnPropertyChanged(); } }
    public bool BothEndsIsChecked { get => _bothEndsIsChecked; set { _bothEndsIsChecked = value; OnPropertyChanged(); } }
    public bool OtherBothEndsIsChecked { get => _otherBothEndsIsChecked; set { _otherBothEndsIsChecked = value; OnPropertyChanged(); } }

    #endregion
}
