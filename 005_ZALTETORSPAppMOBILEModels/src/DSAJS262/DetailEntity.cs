using System.Collections.ObjectModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS262;

/// <summary>
/// One reservation detail block: its type, discount name and the per-passenger rows shown under it.
/// </summary>
public class DetailEntity
{
    /// <summary>
    /// 予約明細区分
    /// </summary>
    public QRTicketDetailsPageViewModel.DetailType DetailType { get; set; }

    /// <summary>
    /// 特割名
    /// </summary>
    public string DiscountName { get; set; }

    /// <summary>
    /// 個別表示リスト
    /// </summary>
    public ObservableCollection<IndividualDetailEntity> IndividualDetailList { get; set; }
}
