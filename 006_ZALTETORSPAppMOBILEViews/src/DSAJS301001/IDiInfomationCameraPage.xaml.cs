/*
 * Loads its XAML, then sets the inherited ChildViewInstanceType to the camera setup page type and
 * the preview view type, in that order.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS301001;

/// <summary>
/// DSAJS301-001 ICカード読み取り画面
/// </summary>
public partial class IDiInfomationCameraPage : ContentPageBase
{
    public IDiInfomationCameraPage()
    {
        InitializeComponent();
        // [0] カメラ起動中、[1] カメラプレビュー
        ChildViewInstanceType = new[] { typeof(CameraSetUpPage), typeof(CameraPreviewView) };
    }
}
