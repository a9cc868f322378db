/*
 * Declares a page type built on the shared content page base, with its XAML compiled at build
 * time.
 */
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Forms.XamEffects;
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS008;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS008;


/// <summary>
/// メインメニュー画面
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MainMenuPage : ContentPageBase
{
    public MainMenuPage()
    {
        // Loads the controls declared in the XAML; without this call the page stays empty.
        InitializeComponent();
    }
}
