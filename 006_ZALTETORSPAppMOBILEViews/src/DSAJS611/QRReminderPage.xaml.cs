/*
 * MAUI page code-behind whose constructor only loads the page's compiled XAML layout.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Mopups.Services;
using ZALTETOR.SPApp.MOBILE.Common.Base;
namespace  ZALTETOR.SPApp.MOBILE.Views.DSAJS611;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class QRReminderPage  : ContentPageBase
{
    public QRReminderPage()
    {
        // Named XAML elements stay null until this call builds them.
        InitializeComponent();
    }
}
