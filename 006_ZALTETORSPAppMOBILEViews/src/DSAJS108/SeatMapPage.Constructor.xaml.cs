/*
 * Constructs a XAML-compiled page, building its declared controls when the page is created.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS108;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SeatMapPage : ContentPageBase
{
    public SeatMapPage()
	{
		// Loads the controls declared in the page's XAML, so the page stays empty without it.
		InitializeComponent();
	}
}
