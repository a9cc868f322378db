using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS202;

/// <summary>
/// 利用日付エンティティ
/// </summary>
public class CalendarDateEntity : INotifyPropertyChanged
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

        // No property in this class calls this, so RideDate and RideResultState are read once when
        // bound; assigning them later does not refresh the display.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// 乗車日(yyyy/MM/dd)
    /// </summary>
    public string? RideDate { get; set; }

    /// <summary>
    /// 乗車日の着駅
    /// </summary>
    public string? RideResultState { get; set; }

}
