using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172;

/// <summary>
/// 搭乗・着席情報View
/// </summary>
public partial class RideChangeSeatView : ContentView
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public RideChangeSeatView()
    {
        // Builds the XAML tree; bindings resolve once a BindingContext supplies
        // RideChangeSeatEntity.
        InitializeComponent();
    }
}
