using System;
using System.ComponentModel;
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS113;

/// <summary>
/// 予約完了ページのエンティティ
/// </summary>
public class ReservationCompletePageEntity : INotifyPropertyChanged
{
    /// <summary>
    /// ノーマルビューの表示制御
    /// true:表示、false:非表示
    /// </summary>
    public bool IsNormalView { get; set; } = true;

    /// <summary>
    /// キャンセルビューの表示制御
    /// true:表示、false:非表示
    /// </summary>
    public bool IsCancelView { get; set; }

    /// <summary>
    /// 払戻ビューの表示制御
    /// true:表示、false:非表示
    /// </summary>
    public bool IsRefundView { get; set; }

    /// <summary>
    /// 予約番号を表示するかの表示制御
    /// </summary>
    public bool IsVisiableReservationNumber { get; set; }

    /// <summary>
    /// 予約番号のテキスト
    /// </summary>
    public string TextReservationNumber { get; set; }

    /// <summary>
    /// PropertyChanged イベント
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// プロパティ変更通知
    /// </summary>
    /// <param name="propertyName">プロパティ名</param>
    protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
    {
        // Only IsVisiableFavorited, IsGoneFavorited and TextGuidanceFavorites call this. All other
        // properties are plain auto-properties, so values set after the page binds are not pushed
        // to the view. The event is declared non-nullable but is null until a handler subscribes;
        // the null-conditional call handles that case.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// 行程表・カレンダー削除ボタンの表示制御
    /// </summary>
    public bool IsVisiableCalendar { get; set; }

    /// <summary>
    /// 申込手配書の表示制御
    /// </summary>
    public bool IsVisiableSharingApplicationView { get; set; }

    /// <summary>
    /// 申込手配書のグリッド
    /// </summary>
    public Grid? SharingApplicationView { get; set; }

    /// <summary>
    /// お気に入り登録ボタンの表示制御
    /// </summary>
    public bool IsVisiableBtnFavorites { get; set; }

    /// <summary>
    /// お気に入り登録済みボタンの表示制御
    /// </summary>
    private bool _isVisiableFavorited;

    /// <summary>
    /// お気に入り登録済みボタンの表示制御
    /// </summary>
    public bool IsVisiableFavorited
    {
        get { return _isVisiableFavorited; }
        set
        {
            // Raised on every assignment, even when the value is unchanged. IsVisiableFavorited
            // and IsGoneFavorited are separate flags, so changing one leaves the other as it was.
            _isVisiableFavorited = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// お気に入り登録済みボタンの表示制御（VisualStateManager使用）
    /// </summary>
    private bool _isGoneFavorited;

    /// <summary>
    /// お気に入り登録済みボタンの表示制御（VisualStateManager使用）
    /// </summary>
    public bool IsGoneFavorited
    {
        get { return _isGoneFavorited; }
        set
        {
            // Notifies on every assignment. It is independent of IsVisiableFavorited: setting it
            // neither reads nor changes that flag.
            _isGoneFavorited = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// お気に入り案内表示制御
    /// </summary>
    public bool IsVisiableGuidanceFavorites { get; set; }

    /// <summary>
    /// お気に入り案内のメッセージ
    /// </summary>
    private string _textGuidanceFavorites;

    /// <summary>
    /// お気に入り案内のメッセージ
    /// </summary>
    public string TextGuidanceFavorites
    {
        get { return _textGuidanceFavorites; }
        set
        {
            // Starts null, so a view bound before the first assignment gets null text.
            _textGuidanceFavorites = value;
            // Notifies on each assignment, so the guidance text can be replaced while the page is
            // shown. The matching IsVisiableGuidanceFavorites flag does not notify, so its value
            // is picked up only when the binding is applied.
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// ICカード紐づけ案内表示制御
    /// </summary>
    public bool IsVisiableLinkICCardToSeat { get; set; }

    /// <summary>
    /// ICカード紐づけボタンの表示制御
    /// </summary>
    public bool IsVisiableBtnLinkICCard { get; set; }

    /// <summary>
    /// 確定ボタンの表示制御
    /// </summary>
    public bool IsVisiableBtnConfirm { get; set; }

    /// <summary>
    /// 「受取り方法・券面情報」表示制御
    /// </summary>
    public bool IsVisiableTicket { get; set; }

    /// <summary>
    /// 受取り方法のテキスト
    /// </summary>
    public string TextTicketingMethod { get; set; }

    /// <summary>
    /// 受取り方法の表示制御
    /// </summary>
    public bool IsVisiableTicketingMethod { get; set; }

    /// <summary>
    /// 券面情報のテキスト
    /// </summary>
    public string TextTicketingName { get; set; }

    /// <summary>
    /// 券面情報の表示制御
    /// </summary>
    public bool IsVisiableTicketingName { get; set; }

    /// <summary>
    /// 出発日時（駅名）のテキスト
    /// </summary>
    public string TextStartStationName { get; set; }

    /// <summary>
    /// 出発日時（駅名）の表示制御
    /// </summary>
    public bool IsVisiableStartStationName { get; set; }

    /// <summary>
    /// 到着日時（駅名）のテキスト
    /// </summary>
    public string TextEndStationName { get; set; }

    /// <summary>
    /// 到着日時（駅名）の表示制御
    /// </summary>
    public bool IsVisiableEndStationName { get; set; }

    /// <summary>
    /// 乗車日のテキスト
    /// </summary>
    public string TextBoardingDate { get; set; }

    /// <summary>
    /// 乗車日
    /// </summary>
    public DateTime BoardingDate { get; set; }

    /// <summary>
    /// 乗車日の表示制御
    /// </summary>
    public bool IsVisiableBoardingDate { get; set; }

    /// <summary>
    /// 乗車時刻のテキスト
    /// </summary>
    public string TextBoardingTime { get; set; }

    /// <summary>
    /// 発車時刻
    /// </summary>
    public DateTime DepartureTime { get; set; }

    /// <summary>
    /// 乗車時刻の表示制御
    /// </summary>
    public bool IsVisiableBoardingTime { get; set; }

    /// <summary>
    /// 到着時刻のテキスト
    /// </summary>
    public string TextArrivalTime { get; set; }

    /// <summary>
    /// 到着時刻
    /// </summary>
    public DateTime ArrivalTime { get; set; }

    /// <summary>
    /// 到着時刻の表示制御
    /// </summary>
    public bool IsVisiableArrivalTime { get; set; }

    /// <summary>
    /// 種別のテキスト
    /// </summary>
    public string TextTypeSeat { get; set; }

    /// <summary>
    /// 種別の説明テキスト
    /// </summary>
    public string TextCommentSeat { get; set; }

    /// <summary>
    /// 座席種別の画像
    /// </summary>
    public string ImageSeat { get; set; }

    /// <summary>
    /// 座席情報（種別）の表示制御
    /// </summary>
    public bool IsVisiableTypeSeat { get; set; }

    /// <summary>
    /// 座席番号領域の表示制御
    /// </summary>
    public bool IsVisibleSeatNo { get; set; }

    /// <summary>
    /// 座席番号領域の表示内容
    /// </summary>
    public string ZoHyoji { get; set; }

    /// <summary>
    /// 号車番号
    /// </summary>
    public int GoshaNo { get; set; }

    /// <summary>
    /// ブロック番号
    /// </summary>
    public int BlockNo { get; set; }

    /// <summary>
    /// 座席区分
    /// </summary>
    public string Retsu { get; set; }

    /// <summary>
    /// 指定席区分表示制御
    /// </summary>
    public bool IsVisibleSeatAssignCondition { get; set; }

    /// <summary>
    /// 指定席区分表示内容
    /// </summary>
    public string SeatAssignConditionText { get; set; }

    /// <summary>
    /// 席区分表示内容
    /// </summary>
    public string EndOrCenterText { get; set; }

    /// <summary>
    /// 早期予約領域の表示制御
    /// true:表示、false:非表示
    /// </summary>
    public bool IsSokiYoyaku { get; set; }

    /// <summary>
    /// 次処理画面のメッセージパターン
    /// </summary>
    public string NextProcessPageMassagePattern { get; set; }

    /// <summary>
    /// C4(追い発車案内配信中) を記録
    /// </summary>
    public bool IsSokiYoyakuChgRideOfAftSeatInfPublish { get; set; }
}
