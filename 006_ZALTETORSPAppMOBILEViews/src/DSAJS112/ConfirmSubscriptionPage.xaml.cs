using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Repository.Interface;
using ZALTETOR.SPApp.MOBILE.Service.Interface;
using ZALTETOR.SPApp.MOBILE.ViewModels.DSAJS112;
using ZALTETOR.SPApp.MOBILE.Views.Popup;
using ZALTETOR.SPApp.ONPRE.Common.Resources.Asset.Localize;
using ZALTETOR.SPApp.MOBILE.Common.OLServices;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS112;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ConfirmSubscriptionPage : ContentPageBase
{
}
