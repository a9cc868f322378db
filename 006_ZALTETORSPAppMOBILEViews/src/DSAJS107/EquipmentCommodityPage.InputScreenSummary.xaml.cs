using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DI;
using ZALTETOR.SPApp.MOBILE.Common.Forms.CustomViews.BasasCtrlView;
using ZALTETOR.SPApp.MOBILE.Common.Forms.Effects;
using ZALTETOR.SPApp.MOBILE.Models.Model.BasasCtrlModel;
using ZALTETOR.SPApp.MOBILE.Models.Model.DSAJS104;

using ZALTETOR.SPApp.MOBILE.Models.Model.DSAJS104Model;
using ZALTETOR.SPApp.MOBILE.Models.Model.DSAJS106Model;
using ZALTETOR.SPApp.MOBILE.Models.Model.DSAJS107Model;

using ZALTETOR.SPApp.MOBILE.Views.CommonControl;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS104;
using Microsoft.Maui.Controls;
using Syncfusion.Maui.Picker;


namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS107
{
    /// <see cref="ContentPageBase" />
    /// <summary>
    /// 機器・物品入力画面
    /// </summary>
    /// <remarks>
    /// 機器・物品入力画面を実装するクラスです。
    /// 
    /// public付きで宣言する必要があるのでご注意ください。
    /// </remarks>
    public partial class EquipmentCommodityPage : ContentPageBase
    {
      
    }
}
