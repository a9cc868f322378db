/*
 * Code-behind for a content view whose layout lives in its paired XAML; it does nothing beyond
 * loading that markup.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;

using Mopups.Pages;
using Mopups.Services;

using CommunityToolkit.Maui.Core;


namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS106;

/// <summary>
/// 在来線チケットレス複数日事前申込のご案内コンテンツビュー
/// </summary>
public partial class TicketlessMultipleDatesAdvanceReceptionPage : ContentView
{
	public TicketlessMultipleDatesAdvanceReceptionPage()
	{
		// Builds the controls declared in the XAML; named elements stay unset until this runs.
		InitializeComponent();
	}
}
