using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using ZALTETOR.SPApp.MOBILE.Common.Consts;
using ZALTETOR.SPApp.MOBILE.Common.Utility.HelpergMethod;
using ZALTETOR.SPApp.MOBILE.Models.Common;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS167.XDto;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS167.XResult;
using ZALTETOR.SPApp.MOBILE.Models.Enums;
using ZALTETOR.SPApp.MOBILE.Models.ResourceIDs;
using Templates = ZALTETOR.SPApp.MOBILE.Views.DSAJS167.DataTemplate;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167
{
    public partial class RouteContentInfomationArea : ContentView
    {
        /// <summary>
        /// The factory runs each time an item is realized, so every entry gets its own
        /// EquipmentProductArea2 view instead of sharing one.
        /// </summary>
        private static Microsoft.Maui.Controls.DataTemplate CreateEquipmentProductArea2Template()
        {
            return new Microsoft.Maui.Controls.DataTemplate(() => new Templates.EquipmentProductArea2());
        }

        /// <summary>
        /// Like the template above, this builds a new EquipmentProductArea3 for each realized item.
        /// </summary>
        private static Microsoft.Maui.Controls.DataTemplate CreateEquipmentProductArea3Template()
        {
            return new Microsoft.Maui.Controls.DataTemplate(() => new Templates.EquipmentProductArea3());
        }
    }
}
