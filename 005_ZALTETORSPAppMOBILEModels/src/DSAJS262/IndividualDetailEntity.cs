namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS262;

/// <summary>
/// One passenger-type row of a fare block. Amounts and points are plain ints with no range checks
/// here.
/// </summary>
public class IndividualDetailEntity
{
    /// <summary>
    /// 乗客区分
    /// </summary>
    public string JininKbn { get; set; }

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
    public string Unit { get; set; }

    /// <summary>
    /// 数量
    /// </summary>
    public int Quarntity { get; set; }

    /// <summary>
    /// 合計金額
    /// </summary>
    public int Total { get; set; }

    /// <summary>
    /// 取得ポイント
    /// </summary>
    public int? AcquisitionPoint { get; set; }

    /// <summary>
    /// 取得ポイントエラーフラグ
    /// </summary>
    public bool PointErrorFlg { get; set; }

    /// <summary>
    /// Preformatted display text; nothing in this class derives it from the numeric fields.
    /// </summary>
    public string UnitTotal { get; set; }

    /// <summary>
    /// ポイント合計
    /// </summary>
    public int TotalPoint { get; set; }

    /// <summary>
    /// 大人人数
    /// </summary>
    public int AdultCnt { get; set; }

    /// <summary>
    /// 小児人数
    /// </summary>
    public int ChildCnt { get; set; }

    /// <summary>
    /// 予約明細区分
    /// </summary>
    public QRTicketDetailsPageViewModel.DetailType DetailType { get; set; }
}
