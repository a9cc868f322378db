/*
 * Train change page for QR tickets; its content and bindings all come from its XAML.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS264;

/// <summary>
/// DSAJS264 列車変更画面（QRチケット）
/// </summary>
public partial class QrTrainChangePage : ContentPageBase
{
    public QrTrainChangePage()
    {
        InitializeComponent();
    }
}
