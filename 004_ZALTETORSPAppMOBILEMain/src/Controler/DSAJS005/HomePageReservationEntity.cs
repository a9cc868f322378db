/*
 * Holds the home page's reservation-reminder state as a bindable entity. Only the reminder list
 * and the index of the shown item raise change notifications, through the inherited
 * OnPropertyChanged. The visibility flags and texts are plain auto-properties, so later changes to
 * them raise no notification. The constructor fills the list, so bindings start with an empty
 * collection rather than null.
 */
using System.Collections.ObjectModel;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS005;

public class HomePageReservationEntity : BaseEntity
{
    private ObservableCollection<TicketAreaEntity> _ticketAreaEntityList;
    private int _displayReservationIndex;

    /// <summary>
    /// アイコンは固定表示。ゆえにフラグの制御は行わない。
    /// </summary>
    public bool Reservation_IsVisible { get; set; } = true;

    /// <summary>
    /// 予約一覧（アイコン右側のテキスト）
    /// </summary>
    public string ReservationList { get; set; } = "申込一覧";

    /// <summary>
    /// 予約リマインダー画像表示
    /// </summary>
    public bool DisplayReservationReminder_IsVisible { get; set; } = true;

    public HomePageReservationEntity()
    {
        // Assigning through the property rather than the field also raises a change notification
        // during construction.
        TicketAreaEntityList = new ObservableCollection<TicketAreaEntity>();
    }

    /// <summary>
    /// リマインダー座席予約一覧
    /// </summary>
    public ObservableCollection<TicketAreaEntity> TicketAreaEntityList
    {
        get { return _ticketAreaEntityList; }
        // Notifies on every assignment, even when the same collection instance is set again; adds
        // and removes inside the collection are reported by ObservableCollection itself.
        set
        {
            _ticketAreaEntityList = value;
            OnPropertyChanged(nameof(TicketAreaEntityList));
        }
    }

    /// <summary>
    /// リマインダー座席予約一覧の何番目を表示しているか
    /// </summary>
    public int DisplayReservationIndex
    {
        get { return _displayReservationIndex; }
        set
        {
            // Equal values are ignored, so setting 2 when the index is already 2 raises no
            // notification and triggers no redundant UI refresh.
            if (_displayReservationIndex != value)
            {
                _displayReservationIndex = value;
                OnPropertyChanged(nameof(DisplayReservationIndex));
            }
        }
    }

    /// <summary>
    /// リマインダー座席予約エラー
    /// </summary>
    public bool DisplayReservationError_IsVisible { get; set; }

    /// <summary>
    /// 「現在のご利用状況」リンクボタン
    /// </summary>
    public bool IsVisibleNowUsedTicketLinkButton { get; set; }

    /// <summary>
    /// 「利用可能な盤面」リンクボタン
    /// </summary>
    public bool ReservationList_IsVisible { get; set; }

	/// <summary>
	/// 「申込歴」
	/// </summary>
	public bool ApplicationHistory_IsVisible { get; set; }

    /// <summary>
    /// 「利用制限情報」リンクボタン
    /// </summary>

    public bool DisplayRestrictions_IsVisible { get; set; }

    /// <summary>
    /// 「利用制限文言」
    /// </summary>

    public string DisplayRestriction_Comment { get; set; }
}
