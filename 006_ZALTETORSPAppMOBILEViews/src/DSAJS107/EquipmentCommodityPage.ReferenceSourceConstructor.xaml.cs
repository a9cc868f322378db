/*
 * Supplies the page's parameterless constructor, which builds the page's XAML-declared content
 * before any other setup.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Modules;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Constants;
using ZALTETOR.SPApp.MOBILE.Common.Enums;
using ZALTETOR.SPApp.MOBILE.Common.Models;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Common.Utils;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS107;
using ZALTETOR.SPApp.MOBILE.ViewModels.DSAJS107;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS107;

public partial class EquipmentCommodityPage : ContentPageBase
{
    public EquipmentCommodityPage()
    {
        // Creates the XAML-declared elements and assigns their named fields, so code that touches
        // those elements must run after this call.
        InitializeComponent();
    }
}
