/*
 * Backs a ContentView defined wholly in its paired XAML, which the constructor loads.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167.DataTemplate;

public partial class EquipmentSeatAreaHorizontalTitle : ContentView
{
    public EquipmentSeatAreaHorizontalTitle()
    {
        InitializeComponent();
    }
}
