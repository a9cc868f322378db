using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS202;

/// <summary>
/// 払戻座席エンティティ
/// </summary>
public class RefundSeatEntity : INotifyPropertyChanged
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

        // No property here raises this event, so values are read once at binding. IsVisibleBorder
        // starts true, so the frame shows unless set false. GoshaNo and BlockNo stay 0 when never
        // set.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// 種別アイコン
    /// </summary>
    public UnusedTicketDetailsPageViewModel.FacilityIconType FacilityIconType { get; set; }

    /// <summary>
    /// 人員区分
    /// </summary>
    public string? JininKbn { get; set; }

    /// <summary>
    /// ICカード画像(払戻情報)
    /// </summary>
    public string? ICCardImageFileName { get; set; }

    /// <summary>
    /// 愛称
    /// </summary>
    public string? Aisho { get; set; }

    /// <summary>
    /// ICカード番号
    /// </summary>
    public string? ICCardNo { get; set; }

    /// <summary>
    /// 座番号表示
    /// </summary>
    public string? ZoHyoji { get; set; }

    /// <summary>
    /// 号車番号
    /// </summary>
    public int GoshaNo { get; set; }

    /// <summary>
    /// ブロック番
    /// </summary>
    public int BlockNo { get; set; }

    /// <summary>
    /// 列(ABCDE)
    /// </summary>
    public string? Retsu { get; set; }

    /// <summary>
    /// 囲い枠表示フラグ
    /// </summary>
    public bool IsVisibleBorder { get; set; } = true;
}
