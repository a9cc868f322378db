/*
 * Builds the home tab page, asks the app's navigation service to attach a view model to it, and
 * hooks the page's appearing and scroll events.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS005;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;

namespace ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS005;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class HomePage : ContentPageBase
{
    public HomePage()
    {
        // Must run first so the XAML-declared elements, including Scroll, exist before the event
        // hookups below.
        InitializeComponent();
        (Application.Current as App)?.NavigationService?.SetTabPageCreateModel<HomePageViewModel>(this);
        // Relies on the line above leaving a HomePageViewModel in BindingContext, since the "as"
        // cast yields null otherwise and subscribing then throws.
        this.Appearing += (BindingContext as HomePageViewModel).HomeAppearing;
        Scroll.Scrolled += OnScrolled;
    }
}
