/*
 * Builds the seat map page from compiled XAML and binds it to a new view model; the nested state
 * class has only an empty constructor.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108;
using ZALTETOR.SPApp.MOBILE.ViewModels.DSAJS108;
using Microsoft.Maui.Controls.Xaml;
using VarSAFOO = ZALTETOR.SPApp.MOBILE.Models.DSAJS108;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS108
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SeatMapPage : ContentPageBase
    {
        public SeatMapPage()
        {
            InitializeComponent();

            // Each page instance gets its own new view model, so pages share no bound state.
            this.BindingContext = new S108SeatMapViewModel();
        }

        private sealed partial class PageState
        {
            public PageState()
            {
            }
        }
    }
}
