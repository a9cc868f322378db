/*
 * Code-behind that keeps no state and forwards this reservation view's people-count and
 * time-picker events to shared ReservationViewSelection helpers, passing the view itself along.
 */
using Syncfusion.Maui.ListView;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS102;
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS102;
using ZALTETOR.SPApp.MOBILE.Common;
namespace ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS102;

public partial class ReservationNewView : ContentView
{
	public ReservationNewView()
	{
		InitializeComponent();
	}

	/// <summary>
	/// 人数コンボボックス変更
	/// </summary>
	private void OnPeopleSelectionChanged(object sender, EventArgs e)
	{
		// The people-item key identifies which selection changed; the sender passes through
		// unchanged.
		ReservationViewSelection.Notify(this, ReservationPageViewModel.DSAJS102_STRING_PEOPLE_ITEM, sender);
	}

	/// <summary>
	/// タイムピッカーのOK・キャンセル：ピッカーを閉じる
	/// </summary>
	private void OnTimePickerClosed(object sender, EventArgs e)
	{
		ReservationViewSelection.CloseTimePicker(this);
	}
}
