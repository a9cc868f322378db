#pragma warning disable 1591

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS107 {
    public partial class EquipmentCommodityPage : global::ZALTETOR.SPApp.MOBILE.Common.Base.ContentPageBase {
    }
}
