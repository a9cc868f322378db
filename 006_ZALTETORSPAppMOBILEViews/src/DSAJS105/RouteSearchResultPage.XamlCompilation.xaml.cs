using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS105;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class RouteSearchResultPage : ContentPageBase
{
}
