/*
 * A MAUI content view whose visual content comes entirely from its paired XAML markup.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS173.Template;

/// <summary>
/// チケットレイアウト
/// </summary>
public partial class TicketFrame : ContentView
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public TicketFrame()
    {
        // Builds the XAML-declared children; named elements are unset until this runs.
        InitializeComponent();
    }
}
