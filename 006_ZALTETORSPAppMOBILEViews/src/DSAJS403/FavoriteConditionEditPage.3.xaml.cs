using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Const;
using ZALTETOR.SPApp.MOBILE.Common.Items;
using ZALTETOR.SPApp.MOBILE.Common.Util;
using ZALTETOR.SPApp.MOBILE.ViewModels.DSAJS403.DSAJS40302;
using Syncfusion.Maui.Popup;
using Syncfusion.Maui.ListView;
using ZALTETOR.SPApp.MOBILE.Common.Attribute;
using ZALTETOR.SPApp.MOBILE.Common.Resources;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS403
{
    /// <summary>
    ///  よくつかう条件編集画面 Code Behind
    /// </summary>
    [FuncID("DSAJS403")]
    public partial class FavoriteConditionEditPage : ContentPageBase
    {
    }
}
