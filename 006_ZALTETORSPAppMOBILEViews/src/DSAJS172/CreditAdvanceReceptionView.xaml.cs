/*
 * A MAUI content view built from compiled XAML, with no logic beyond loading its markup.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172;

/// <summary>
/// クレジット前受金入金登録画面
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CreditAdvanceReceptionView : ContentView
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public CreditAdvanceReceptionView()
    {
        // Builds the controls declared in the XAML markup.
        InitializeComponent();
    }
}
