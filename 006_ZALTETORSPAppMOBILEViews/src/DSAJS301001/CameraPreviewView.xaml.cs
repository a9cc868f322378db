/*
 * Camera preview view; its content is defined in XAML and loaded by InitializeComponent.
 */
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS301001;

/// <summary>
/// DSAJS301-001 カメラプレビュー
/// </summary>
public partial class CameraPreviewView : ContentView
{
    public CameraPreviewView()
    {
        InitializeComponent();
    }
}
