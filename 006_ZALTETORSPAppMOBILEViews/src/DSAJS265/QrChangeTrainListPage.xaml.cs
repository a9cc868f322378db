/*
 * Train change selection list page for QR tickets; its content and bindings all come from its
 * XAML.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS265;

/// <summary>
/// DSAJS265 列車変更選択一覧画面（QRチケット）
/// </summary>
public partial class QrChangeTrainListPage : ContentPageBase
{
    public QrChangeTrainListPage()
    {
        InitializeComponent();
    }
}
