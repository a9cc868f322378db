using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167;

/// <summary>
/// 送りシート用 遅延・休止注意喚起用領域View
/// </summary>
public partial class SuspendOrDelayCautionInfoArea : ContentView
{
    /// <summary>
    /// 送りシート用 遅延・休止注意喚起用領域View コンストラクタ
    /// </summary>
    public SuspendOrDelayCautionInfoArea()
    {
        // Builds the XAML tree; bindings resolve later against the inherited BindingContext, which
        // must expose EntScreenData and ExecuteCommand.
        InitializeComponent();
    }
}
