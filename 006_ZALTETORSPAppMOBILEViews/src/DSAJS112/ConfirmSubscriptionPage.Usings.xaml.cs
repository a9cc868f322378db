using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models;
using Syncfusion.Maui.Picker;
using Microsoft.Maui.Controls;
using ZALTETOR.SPApp.MOBILE.BusinessCommon;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS112;

public partial class ConfirmSubscriptionPage : ContentPageBase
{
}
