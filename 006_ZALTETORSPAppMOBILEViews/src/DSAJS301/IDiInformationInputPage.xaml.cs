/*
 * Input page whose layout and bindings all come from its XAML through InitializeComponent.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS301;

/// <summary>
/// DSAJS301 ICカード情報入力画面
/// </summary>
public partial class IDiInformationInputPage : ContentPageBase
{
    public IDiInformationInputPage()
    {
        InitializeComponent();
    }
}
