/*
 * Nests a private sealed class inside the equipment commodity page, with an empty parameterless
 * constructor declared here.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS107;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS107;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class EquipmentCommodityPage : ContentPageBase
{
    private sealed partial class CaptureScope
    {
        public CaptureScope()
        {
        }
    }
}
