/*
 * Carries one reserved seat for display: its car, block and column, the passenger category and IC
 * card shown with it, and the seat assignment condition. The condition enum is turned into its
 * Japanese label through a lookup table that each instance builds once when it is created.
 * SeatAssignConditionText is therefore recomputed from SeatAssignConditionType on every read and
 * keeps no label of its own. The remaining members are plain auto-properties whose values are
 * stored exactly as assigned.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS202;

/// <summary>
/// 座席エンティティ
/// </summary>
public class SeatEntity : INotifyPropertyChanged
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

        // Raises PropertyChanged with this entity as the sender. When no handler is attached, the
        // null-conditional call makes this do nothing.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// 種別アイコン
    /// </summary>
    public UnusedTicketDetailsPageViewModel.FacilityIconType FacilityIconType { get; set; }

    /// <summary>
    /// 座席枠表示フラグ
    /// </summary>
    public bool IsVisibleSeatNo { get; set; }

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
    /// 座席指定条件の表示フラグ
    /// </summary>
    public bool IsVisibleSeatAssignCondition { get; set; }

    /// <summary>
    /// 座席指定条件の種類
    /// </summary>
    public UnusedTicketDetailsPageViewModel.SeatAssignConditionType SeatAssignConditionType { get; set; }

    /// <summary>
    /// 末尾文字
    /// </summary>
    public string? EndOrCenterText { get; set; }

    /// <summary>
    /// 座席指定条件
    /// </summary>
    private readonly Dictionary<UnusedTicketDetailsPageViewModel.SeatAssignConditionType, string> _seatAssignConditionTextTbl = new(){
        {UnusedTicketDetailsPageViewModel.SeatAssignConditionType.SeatAutoSelect, "おまかせで座席を指定"},
        {UnusedTicketDetailsPageViewModel.SeatAssignConditionType.AdjacentSeat, "隣接した座席"},
        {UnusedTicketDetailsPageViewModel.SeatAssignConditionType.LimitedToWindowSide, "窓側に限定"},
        {UnusedTicketDetailsPageViewModel.SeatAssignConditionType.LimitedToAisleSide, "通路側に限定"},
        {UnusedTicketDetailsPageViewModel.SeatAssignConditionType.LeaveSeat, "座席が離れてもよい"},
        {UnusedTicketDetailsPageViewModel.SeatAssignConditionType.LimitedToTwoRowSeat, "2列席限定"},
        {UnusedTicketDetailsPageViewModel.SeatAssignConditionType.ASeat, "A席"},
        {UnusedTicketDetailsPageViewModel.SeatAssignConditionType.BSeat, "B席"},
        {UnusedTicketDetailsPageViewModel.SeatAssignConditionType.CSeat, "C席"},
        {UnusedTicketDetailsPageViewModel.SeatAssignConditionType.DSeat, "D席"},
        {UnusedTicketDetailsPageViewModel.SeatAssignConditionType.ESeat, "E席"},
        {UnusedTicketDetailsPageViewModel.SeatAssignConditionType.FSeat, "F席"},
    };
    /// <summary>
    /// Looks up SeatAssignConditionType in the twelve-entry table. For example, LimitedToWindowSide
    /// gives 窓側に限定 and FSeat gives F席. Any value that is not a key in the table makes the
    /// dictionary indexer throw KeyNotFoundException, so the type must be one of those twelve
    /// before this property is read.
    /// </summary>
    public string SeatAssignConditionText => _seatAssignConditionTextTbl[SeatAssignConditionType];

    /// <summary>
    /// 人員区分
    /// </summary>
    public string? JininKbn { get; set; }

    /// <summary>
    /// 愛称
    /// </summary>
    public string? Aisho { get; set; }

    /// <summary>
    /// ICカード画像
    /// </summary>
    public string? ICCardImageFileName { get; set; }

    /// <summary>
    /// ICカード番号
    /// </summary>
    public string? ICCardNo { get; set; }

    /// <summary>
    /// 囲い枠表示フラグ
    /// </summary>
    public bool IsVisibleBorder { get; set; } = true;
}
