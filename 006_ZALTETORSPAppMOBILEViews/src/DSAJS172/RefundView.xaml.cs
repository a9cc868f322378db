using CommunityToolkit.Maui.Views;
using ZALTETOR.SPApp.MOBILE.Common.Constants;
using ZALTETOR.SPApp.MOBILE.Common.Constants.Messages;
using ZALTETOR.SPApp.MOBILE.Common.Constants.SystemValue;
using ZALTETOR.SPApp.MOBILE.Common.Enums;
using ZALTETOR.SPApp.MOBILE.Common.Resources;
using ZALTETOR.SPApp.MOBILE.Common.Servies.IServies;
using ZALTETOR.SPApp.MOBILE.IopPasTiffSdkServiceReference;
using ZALTETOR.SPApp.MOBILE.Models;
using ZALTETOR.SPApp.MOBILE.Models.CommonItem;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172;
using ZALTETOR.SPApp.MOBILE.Models.Itinerary;
using ZALTETOR.SPApp.MOBILE.ViewModels;
using ZALTETOR.SPApp.MOBILE.Views.Popups;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.CommonService;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.ReservationStatusChangeService;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using ZXing.Net.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class RefundView : ContentView
{
	/// <summary>
	/// Section of the refund screen whose layout is declared in RefundView.xaml. It binds to an
	/// inherited BindingContext, which must expose RefundEntity with a RouteList of routes, each
	/// holding a SectionList.
	/// </summary>
	public RefundView()
	{
		// Must run first so the XAML resources and child templates exist before any binding is
		// applied.
		InitializeComponent();
	}
}
