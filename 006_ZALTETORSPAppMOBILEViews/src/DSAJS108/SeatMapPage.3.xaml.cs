using ZALTETOR.SPApp.MOBILE.Common.Base;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS108;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SeatMapPage : ContentPageBase
{
}
