/*
 * MAUI page with build-time compiled XAML whose constructor only loads that markup.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS114
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EarlyReservationPage : ContentPageBase
    {
        public EarlyReservationPage()
        {
            // Builds the controls declared in the page's XAML; named elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
