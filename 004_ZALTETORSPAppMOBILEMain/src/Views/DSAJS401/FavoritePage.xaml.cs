using ZALTETOR.SPApp.MOBILE.Main.Models;
using ZALTETOR.SPApp.MOBILE.Main.ViewModels;
using ZALTETOR.SPApp.MOBILE.Main.Views.Popup;
using Microsoft.Maui.Controls.Xaml;
using Syncfusion.Maui.ListView;

namespace ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS401;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class FavoritePage
{
    public FavoritePage(FavoriteViewModel favoriteViewModel)
    {
        this.InitializeComponent();
        // Row taps, delete taps and the rating footer call commands on the page's BindingContext,
        // not the row.
        ViewModel = favoriteViewModel;
    }
}
