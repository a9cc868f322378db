using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS202;

/// <summary>
/// 区間エンティティ
/// </summary>
public class SectionEntity : INotifyPropertyChanged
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

        // Only IsExpandDetailArea raises this event; the other properties are read at binding. The
        // detail area starts collapsed (false), and IsVisibleDetailArea starts true.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// 種別名称
    /// </summary>
    public string? TrainName { get; set; }

    /// <summary>
    /// 種別種類名称
    /// </summary>
    public string? TrainTypeName { get; set; }

    /// <summary>
    /// 切符区分
    /// </summary>
    public string? KippuKbn { get; set; }

    /// <summary>
    /// 切符区分名称
    /// </summary>
    public string? KippuName { get; set; }

    /// <summary>
    /// 列車番号
    /// </summary>
    public int TrainNo { get; set; }

    /// <summary>
    /// 発駅名
    /// </summary>
    public string? DepartEkiName { get; set; }

    /// <summary>
    /// 着駅名
    /// </summary>
    public string? ArrivalEkiName { get; set; }

    /// <summary>
    /// 発時
    /// </summary>
    public DateTime DeraptDateTime { get; set; }

    /// <summary>
    /// 着時
    /// </summary>
    public DateTime ArrivalDateTime { get; set; }

    /// <summary>
    /// 利用日付の表示フラグ
    /// </summary>
    public bool IsVisibleRideDate { get; set; }

    /// <summary>
    /// 輸送障害アイコンを表示するかどうか([6]発生の場合は表示する。その他は表示しない。)
    /// </summary>
    public bool YusoShogaiIconIsVisible { get; set; }

    /// <summary>
    /// 輸送障害ステータス(未発生のとき表示しないためStringEmpty)
    /// </summary>
    public string? SectionYusoStatus { get; set; }

    /// <summary>
    /// 座席リスト
    /// </summary>
    public ObservableCollection<SeatEntity>? SeatList { get; set; }

    /// <summary>
    /// 払戻座席リスト
    /// </summary>
    public ObservableCollection<RefundSeatEntity>? RefundSeatList { get; set; }

    /// <summary>
    /// 明細タイトル
    /// </summary>
    public string? DetailTitle { get; set; }

    /// <summary>
    /// 囲い枠表示フラグ
    /// </summary>
    public bool IsVisibleDetailArea { get; set; } = true;

    /// <summary>
    /// 明細エリアの展開状態。trueがは展開済み。falseは折り畳み済み。
    /// </summary>
    private bool _isExpandDetailArea;
    public bool IsExpandDetailArea
    {
        get => _isExpandDetailArea;
        set
        {
            // No equality check, so every assignment raises both events, even of the same value.
            // Toggling code can therefore set it without comparing first.
            _isExpandDetailArea = value;
            OnPropertyChanged();
            // IsExpandText is derived from this flag, so it must be raised here too or the marker
            // stays stale. True shows "∧", false shows "∨".
            OnPropertyChanged(nameof(IsExpandText));
        }
    }

    /// <summary>
    /// 展開（∨）折り畳み(∧)状態表示
    /// </summary>
    public string IsExpandText => IsExpandDetailArea ? "∧" : "∨";

    /// <summary>
    /// 明細リスト
    /// </summary>
    public ObservableCollection<DetailEntity>? DetailList { get; set; }

}
