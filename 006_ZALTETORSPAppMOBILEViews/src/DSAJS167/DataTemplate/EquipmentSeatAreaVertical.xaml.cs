/*
 * A MAUI content view whose visual tree is defined in its XAML markup, compiled ahead of time.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167.DataTemplate;

/// <summary>
/// 監督者：情報入力画面 座席位置エリア 縦向き用
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class EquipmentSeatAreaVertical : ContentView
{

    public EquipmentSeatAreaVertical() : base()
    {
        // Builds the view's controls from the XAML; without this call the view stays empty.
        InitializeComponent();
    }
}
