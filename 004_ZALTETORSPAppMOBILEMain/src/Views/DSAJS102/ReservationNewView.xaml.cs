using Syncfusion.Maui.ListView;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS102;
using ZALTETOR.SPApp.MOBILE.Main.ViewModels.DSAJS102;
using ZALTETOR.SPApp.MOBILE.Common.Util;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Logging;
namespace ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS102;

public partial class ReservationNewView : ContentView
{
	/// <summary>
	/// Builds the reservation-entry layout once at creation; the constructor sets no data or
	/// bindings.
	/// </summary>
	public ReservationNewView()
	{
		// Generated from the XAML; named elements are null until this call runs.
		InitializeComponent();
	}
}
