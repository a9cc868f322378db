using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS202;

/// <summary>
/// 払戻額詳細エンティティ
/// </summary>
public class RefundDetailedEntity : INotifyPropertyChanged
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
        // No property here raises this event, so the visibility flags and counts must be set
        // before binding. Later assignments do not redraw.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// 合計欄の表示フラグ
    /// </summary>
    public bool IsVisibleTitle { get; set; }

    /// <summary>
    /// 払戻額の表示フラグ
    /// </summary>
    public bool IsVisibleRefundTitle { get; set; }

    /// <summary>
    /// 人員区分
    /// </summary>
    public string? JininKbn { get; set; }

    /// <summary>
    /// 単位
    /// </summary>
    public int Unit { get; set; }

    /// <summary>
    /// 人数
    /// </summary>
    public int PeopleCount { get; set; }
}
