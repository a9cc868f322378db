using CommunityToolkit.Maui;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Extensions;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.ExportImport;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Utility;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Constants;
using ZALTETOR.SPApp.MOBILE.Common.Interfaces;
using ZALTETOR.SPApp.MOBILE.Common.Messaging;
using ZALTETOR.SPApp.MOBILE.Common.Models;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Helper;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS107;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class EquipmentCommodityPage : ContentPageBase
{
}
