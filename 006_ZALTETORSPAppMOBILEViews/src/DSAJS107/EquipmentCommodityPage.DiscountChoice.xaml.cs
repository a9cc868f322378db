using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS107
{
    public partial class EquipmentCommodityPage : ContentPageBase
    {
    }
}
