/*
 * Builds the home page with the view model as its binding context and wires the first Appearing to
 * HomeAppearing. On each scroll it sets IsScrollToStart from the vertical offset, and shows the up
 * arrow only when the page is away from the top.
 */
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS005;

namespace ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS005;

public partial class HomePage
{
    public HomePage(HomePageViewModel homePageViewModel)
    {
        InitializeComponent();

        ConsoleLog.WriteLine("HomePage PerformanceMeasurementDebugWriteLine Start = " + DateTime.Now.ToString("yyyyMMdd_HHmmss.fff"));
        BindingContext = homePageViewModel;
        homePageViewModel.IsScrollToStart = true;
        this.Appearing += homePageViewModel.HomeAppearing;
        Scroll.Scrolled += OnScrolled;
    }

    private void OnScrolled(object sender, ScrolledEventArgs e)
    {
        // BindingContext is the view model set by the constructor or by SetTabPageCreateModel.
        if (BindingContext is not HomePageViewModel homePageViewModel)
        {
            return;
        }
        // A zero or negative offset counts as the top.
        homePageViewModel.IsScrollToStart = e.ScrollY <= 0;
        GoToUpArrow.IsVisible = !homePageViewModel.IsScrollToStart;
    }
}
