using ZALTETOR.SPApp.MOBILE.Views.DSAJS167.DataTemplate;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class RouteContentInfomationArea : ContentView
{
}
