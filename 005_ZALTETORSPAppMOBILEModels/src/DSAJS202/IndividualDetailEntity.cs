using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS202;

/// <summary>
/// 個々の明細エンティティ
/// </summary>
public class IndividualDetailEntity : INotifyPropertyChanged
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

        // No property here raises this event. UnitTotal is a stored string, not built from
        // UnitPrice, Quarntity and Total, so whoever sets those must also set it or they disagree.
        // PointErrorFlg is read by RouteEntity.PointErrorFlg. AcquisitionPoint is null rather than
        // 0 when there are no points.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// 人員区分
    /// </summary>
    public string? JininKbn { get; set; }

    /// <summary>
    /// 人数
    /// </summary>
    public int Count { get; set; }

    /// <summary>
    /// 単価
    /// </summary>
    public int UnitPrice { get; set; }

    /// <summary>
    /// 単位
    /// </summary>
    public string? Unit { get; set; }

    /// <summary>
    /// 数量
    /// </summary>
    public int Quarntity { get; set; }

    /// <summary>
    /// 合計
    /// </summary>
    public int Total { get; set; }

    /// <summary>
    /// 付与ポイント（0aの場合はnull）
    /// </summary>
    public int? AcquisitionPoint { get; set; }

    /// <summary>
    /// ポイント表示時エラーフラグ
    /// </summary>
    public bool PointErrorFlg { get; set; }

    /// <summary>
    /// 単価と合計からなる文字列("単価円/単位 × 数量 ＝ 合計"の形)
    /// </summary>
    public string? UnitTotal { get; set; }

    /// <summary>
    /// ポイント表示時の合計値
    /// </summary>
    public int TotalPoint { get; set; }

    /// <summary>
    /// 「大人一区間カウンター」の人数
    /// </summary>
    public int AdultCnt { get; set; }

    /// <summary>
    /// 「小児一区間カウンター」の人数
    /// </summary>
    public int ChildCnt { get; set; }

    /// <summary>
    /// 明細の種類
    /// </summary>
    public UnusedTicketDetailsPageViewModel.DetailType DetailType { get; set; }
}
