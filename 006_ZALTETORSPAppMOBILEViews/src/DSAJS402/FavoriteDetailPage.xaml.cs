/*
 * MAUI page code-behind deriving from ContentPageBase, with its XAML compiled at build time.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS402
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FavoriteDetailPage : ContentPageBase
    {
        public FavoriteDetailPage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
