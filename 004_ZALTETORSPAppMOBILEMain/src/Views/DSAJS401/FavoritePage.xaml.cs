using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS401;
using Microsoft.Maui.Controls.Xaml;
using Syncfusion.Maui.ListView;

namespace ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS401;

public partial class FavoritePage
{
    public FavoritePage()
    {
        this.InitializeComponent();
        // The row buttons and the footer call commands on the page's BindingContext, not the row.
        (Application.Current as App)?.NavigationService?.SetTabPageCreateModel<FavoritePageViewModel>(this);
        trainList.ItemTemplate = new DataTemplate(new FavoriteItemTemplate(this).LoadDataTemplate);
    }
}
