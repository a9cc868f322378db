using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Constant;
using ZALTETOR.SPApp.MOBILE.Common.Enum;
using ZALTETOR.SPApp.MOBILE.Common.Services.Database.Service;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS107;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS107.Equipment;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS107.Family13;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS901.Document;
using ZALTETOR.SPApp.MOBILE.Views.Components;
using ZALTETOR.SPApp.MOBILE.Views.Components.List;
using ZALTETOR.SPApp.MOBILE.Views.Components.Navigational;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS107;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class EquipmentCommodityPage : ContentPageBase
{
}
