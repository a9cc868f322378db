using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.NormalApply;

/// <summary>
/// 区間情報Entity
/// </summary>
public class SectionEntity : BaseSectionEntity
{
    /// <summary>
    /// Backing field for IsExpandDetailArea, the only property in this class that raises a change
    /// notification.
    /// </summary>
    private bool _isExpandDetailArea;
    /// <summary>
    /// 座席一覧
    /// </summary>
    public ObservableCollection<SeatNumberEntity> SeatList { get; set; }

    /// <summary>
    /// ボタン「編集」表示フラグ
    /// </summary>
    public bool IsVisibleButtonChange { get; set; }

    /// <summary>
    /// おトク情報の有無
    /// </summary>
    public bool IsVisibleDetailArea { get; set; }

    /// <summary>
    /// おトク情報表示状態
    /// </summary>
    public bool IsExpandDetailArea
    {
        get { return _isExpandDetailArea; }
        // Every assignment raises PropertyChanged, even when the value is unchanged, so bound
        // views refresh each time it is set.
        set
        {
            _isExpandDetailArea = value;
            // The other properties raise no notification, so views bound to them see changes only
            // when the binding is re-read.
            OnPropertyChanged(nameof(IsExpandDetailArea));
        }
    }

    /// <summary>
    /// おトク情報のタイトル
    /// </summary>
    public string DetailTitle { get; set; }

    /// <summary>
    /// おトク情報のリスト
    /// </summary>
    public ObservableCollection<DiscountDetailEntity> DetailList { get; set; }

    /// <summary>
    /// おトク情報詳細クリックCommand
    /// </summary>
    public ICommand ExpandDetailPointAreaCommand { get; set; }

    /// <summary>
    /// 区間_特定区間値引区分
    /// </summary>
    public string OfukuKbn { get; set; }

    /// <summary>
    /// 区間_路線連絡順
    /// </summary>
    public int RosenNo { get; set; }
}
