using AndroidX.AppCompat.Content.Res;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.LogicImplements;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.Entity;
using ZALTETOR.SPApp.MOBILE.Models.Entity.ComBoxData;
using ZALTETOR.SPApp.MOBILE.Module.Core.Exceptions;
using ZALTETOR.SPApp.MOBILE.Module.Core.Extensions;
using ZALTETOR.SPApp.MOBILE.Module.Core.MessageFrame;
using ZALTETOR.SPApp.MOBILE.Module.Core.Services;
using ZALTETOR.SPApp.MOBILE.Module.Core.Utilities.ExceptionManagement;
using ZALTETOR.SPApp.MOBILE.Views.Base;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS107.Model;
using Syncfusion.Maui.Popup;
using Syncfusion.Maui.Inputs;
using Syncfusion.Maui.Buttons;
using Button = Microsoft.Maui.Controls.Button;
using Color = Microsoft.Maui.Graphics.Color;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS107
{
    /// <summary>
    /// 設備資材登録
    /// </summary>
    public partial class EquipmentCommodityPage : ContentPageBase
    {
    }
}
