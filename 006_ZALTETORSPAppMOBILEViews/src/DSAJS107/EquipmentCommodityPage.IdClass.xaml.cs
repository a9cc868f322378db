/*
 * Declares a private, sealed nested class named id, with only a parameterless constructor, inside
 * the partial EquipmentCommodityPage, which derives from ContentPageBase.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Extensions;
#pragma warning disable CS1591



namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS107
{
    /// <summary>
    /// 設備機械管理
    /// </summary>
    public partial class EquipmentCommodityPage : global::ZALTETOR.SPApp.MOBILE.Common.Base.ContentPageBase
    {
        private sealed partial class id
        {
            /// <summary>
            /// Although the constructor is public, the class itself is private, so only code inside
            /// EquipmentCommodityPage can create an id.
            /// </summary>
            public id()
            {
            }
        }
    }
}
