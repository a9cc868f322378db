using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.CustomControls;
using ZALTETOR.SPApp.MOBILE.Common.Helpers;
using ZALTETOR.SPApp.MOBILE.Common.Resources;
using ZALTETOR.SPApp.MOBILE.Common.Model;
using ZALTETOR.SPApp.MOBILE.Views.Commons;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS112
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmSubscriptionPage : ContentPageBase

    {
    }
}
