/*
 * Backs a ContentView whose whole layout comes from its paired XAML file, loaded by the
 * constructor.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;

using ZALTETOR.SPApp.MOBILE.Models;


namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167.DataTemplate;

public partial class EquipmentSeatAreaHorizontalContent : ContentView
{
    public EquipmentSeatAreaHorizontalContent()
    {
        InitializeComponent();
    }
}
