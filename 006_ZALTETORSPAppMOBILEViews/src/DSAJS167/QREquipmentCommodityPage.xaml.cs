/*
 * Page deriving from ContentPageBase whose constructor only loads its XAML-declared UI.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167;

public partial class QREquipmentCommodityPage : ContentPageBase
{
    public QREquipmentCommodityPage()
    {
        InitializeComponent();
    }
}
