namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS173;

/// <summary>
/// 便変更日時確認画面
/// </summary>
public partial class RideChangeDatetimeView : ContentView
{
    /// <summary>
    /// 便変更日時確認画面
    /// </summary>
    public RideChangeDatetimeView()
    {
        // Loads the XAML; bindings read RideChangeDatetimePageEntity from the inherited
        // BindingContext.
        InitializeComponent();
    }
}
