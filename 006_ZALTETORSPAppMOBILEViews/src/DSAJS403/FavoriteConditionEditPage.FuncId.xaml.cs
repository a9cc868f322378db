using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using Syncfusion.Maui.ListView;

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
