using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS202;

/// <summary>
/// 明細エンティティ
/// </summary>
public class DetailEntity : INotifyPropertyChanged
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

        // No property here raises this event, so DetailType, DiscountName and a replaced
        // IndividualDetailList are read once at binding. Only adds and removes inside the existing
        // collection notify.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// 明細の種類
    /// </summary>
    public UnusedTicketDetailsPageViewModel.DetailType DetailType { get; set; }

    /// <summary>
    /// 割引名
    /// </summary>
    public string? DiscountName { get; set; }

    ///<summary>
    /// 個々の明細リスト
    /// </summary>
    public ObservableCollection<IndividualDetailEntity>? IndividualDetailList { get; set; }

}
