using ZALTETOR.SPApp.MOBILE.BusinessCommon.DSAJS202;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Common;
using ZALTETOR.SPApp.MOBILE.Common.Resources.ConstantValue;
using ZALTETOR.SPApp.MOBILE.Common.Resources.Strings.DSAJS202;
using ZALTETOR.SPApp.MOBILE.Models;
using ZALTETOR.SPApp.MOBILE.Models.A002Get;
using ZALTETOR.SPApp.MOBILE.ViewModels.DSAJS202;
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS202;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class UnusedTicketDetailsPage : ContentPageBase
{
}
