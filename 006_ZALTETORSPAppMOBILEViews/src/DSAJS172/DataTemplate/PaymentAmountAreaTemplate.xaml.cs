/*
 * XAML-backed content view whose construction only loads its markup.
 */
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;

public partial class PaymentAmountAreaTemplate : ContentView
{
    public PaymentAmountAreaTemplate()
    {
        // Creates the elements declared in XAML before the view is used.
        InitializeComponent();
    }
}
