/*
 * Describes one route on the ticket details screen: its timing, its passenger counts and the
 * sections beneath it. Scalar setters raise PropertyChanged only when the new value differs.
 * SectionList raises on every assignment, even when the same collection is assigned again.
 * Sections nest through SectionEntity.DetailList and DetailEntity.IndividualDetailList.
 * PointErrorFlg walks that tree on every read, so it reflects edits to nested items without
 * keeping any state of its own.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS202;

/// <summary>
/// 経路エンティティ
/// </summary>
public class RouteEntity : INotifyPropertyChanged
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
        // CallerMemberName supplies the property name when a setter calls this with no argument,
        // so each setter announces itself by name.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// 経路フラグ
    /// </summary>
    private string? _ofukuKbn;
    public string? OfukuKbn
    {
        get => _ofukuKbn;
        set
        {
            // Strings are compared by value, so assigning an equal string leaves the field
            // untouched and raises no event.
            if (_ofukuKbn != value)
            {
                _ofukuKbn = value;
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// 利用日付
    /// </summary>
    private string? _rideDate;
    public string? RideDate
    {
        get => _rideDate;
        set
        {
            if (_rideDate != value)
            {
                _rideDate = value;
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// 利用日付の表示フラグ
    /// </summary>
    public bool IsVisibleRideDate { get; set; }

    /// <summary>
    /// 発時間
    /// </summary>
    private DateTime _departureDateTime;
    public DateTime DepartureDateTime
    {
        get => _departureDateTime;
        set
        {
            // DateTime equality compares ticks only. The same instant assigned again raises
            // nothing, and a value that differs only in Kind is not treated as a change.
            if (_departureDateTime != value)
            {
                _departureDateTime = value;
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// 着時間
    /// </summary>
    private DateTime _arrivalDateTime;
    public DateTime ArrivalDateTime
    {
        get => _arrivalDateTime;
        set
        {
            if (_arrivalDateTime != value)
            {
                _arrivalDateTime = value;
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// 所要時間
    /// </summary>
    private int _timeRequired;
    public int TimeRequired
    {
        get => _timeRequired;
        set
        {
            if (_timeRequired != value)
            {
                _timeRequired = value;
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// 乗換回数
    /// </summary>
    private int _changeCnt;
    public int ChangeCnt
    {
        get => _changeCnt;
        set
        {
            if (_changeCnt != value)
            {
                _changeCnt = value;
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// Eチケ（データ検索区分3以外は"0"固定）
    /// </summary>
    private decimal _ekTei;
    public decimal EkTei
    {
        get => _ekTei;
        set
        {
            // Decimal equality is numeric, so 0 and 0.00 count as equal, and assigning one over
            // the other raises no event.
            if (_ekTei != value)
            {
                _ekTei = value;
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// アイスカ乗継大人人数
    /// </summary>
    private int _adultCnt;
    public int AdultCnt
    {
        get => _adultCnt;
        set
        {
            if (_adultCnt != value)
            {
                _adultCnt = value;
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// アイスカ乗継小人人数
    /// </summary>
    private int _childCnt;
    public int ChildCnt
    {
        get => _childCnt;
        set
        {
            if (_childCnt != value)
            {
                _childCnt = value;
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// 区間リスト
    /// </summary>
    private ObservableCollection<SectionEntity>? _sectionList = null;
    public ObservableCollection<SectionEntity>? SectionList
    {
        get => _sectionList;
        set
        {
            // This setter has no equality check, so assigning the same instance still raises
            // SectionList. Changes inside the collection are reported by the collection itself,
            // not by this entity. PointErrorFlg is not announced here; it is recomputed whenever
            // it is read.
            _sectionList = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Computed on each read. It is true when any individual detail under any detail of any section
    /// has PointErrorFlg. A null SectionList, DetailList or IndividualDetailList counts as false.
    /// </summary>
    public bool PointErrorFlg => SectionList?.Any(x => x.DetailList?.Any(y => y.IndividualDetailList?.Any(z => z.PointErrorFlg) ?? false) ?? false) ?? false;
}
