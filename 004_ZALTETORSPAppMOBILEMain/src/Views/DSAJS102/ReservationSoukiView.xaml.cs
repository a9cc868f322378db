/*
 * Code-behind for the early-reservation search-condition view. Each picker change passes this
 * view, a ReservationPageViewModel key for the changed item (people, route, departure or arrival
 * station), and the sender to ReservationViewSelection.Notify. A time picker's OK or Cancel calls
 * CloseTimePicker. The ticketless and point views use the same shared handlers, so a change to
 * that shared logic affects all three views.
 */
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS102;

namespace ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS102;

/// <summary>
/// 検索条件入力（早期予約）
/// </summary>
public partial class ReservationSoukiView : ContentView
{
	/// <summary>
	/// コンストラクタ（データとバインディングは ReservationPage の BindingContext から）
	/// </summary>
	public ReservationSoukiView()
	{
		InitializeComponent();
	}

	/// <summary>
	/// 人数コンボボックス変更
	/// </summary>
	private void OnPeopleSelectionChanged(object sender, EventArgs e)
	{
		ReservationViewSelection.Notify(this, ReservationPageViewModel.DSAJS102_STRING_PEOPLE_ITEM, sender);
	}

	/// <summary>
	/// 線区コンボボックス変更
	/// </summary>
	private void OnRouteSelectionChanged(object sender, EventArgs e)
	{
		ReservationViewSelection.Notify(this, ReservationPageViewModel.DSAJS102_STRING_ROUTE_ITEM, sender);
	}

	/// <summary>
	/// 発駅コンボボックス変更
	/// </summary>
	private void OnDepartureSelectionChanged(object sender, EventArgs e)
	{
		ReservationViewSelection.Notify(this, ReservationPageViewModel.DSAJS102_STRING_DEPARTURE_STATION_ITEM, sender);
	}

	/// <summary>
	/// 着駅コンボボックス変更
	/// </summary>
	private void OnArrivalSelectionChanged(object sender, EventArgs e)
	{
		ReservationViewSelection.Notify(this, ReservationPageViewModel.DSAJS102_STRING_ARRIVE_STATION_ITEM, sender);
	}

	/// <summary>
	/// タイムピッカーのOK・キャンセル：ピッカーを閉じる
	/// </summary>
	private void OnTimePickerClosed(object sender, EventArgs e)
	{
		// OK and Cancel both end here, so closing does not depend on which one was tapped.
		ReservationViewSelection.CloseTimePicker(this);
	}
}
