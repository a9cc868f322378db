/*
 * Builds a popup page that fills the screen with a black two-row grid and shows the given message
 * in white at the top of the lower row. Back presses are swallowed, so the back button can't
 * dismiss the popup.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using Mopups.Pages;
using ZALTETOR.SPApp.MOBILE.Common.Log;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
	///<summary>Capture prevention screen class</summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public class CaptureProhibitedScreenPage : PopupPage
	{
		/// <summary>Constructor constructor
		/// </summary>
		/// 
		/// <returns>None</returns>
		/// <summary>コンストラクタ
		/// </summary>
		/// 
		/// <returns>なし</returns>
		public CaptureProhibitedScreenPage(string msg)
		{
			// ▽Grid configuration content on Content / Content上のGrid構成内容追加
			var grid280 = new Grid
			{
				RowSpacing = 0,
				ColumnSpacing = 0,
			};

			// Both rows have equal star weight, so they split the height in half and row 1 starts
			// at the vertical midpoint.
			grid280.RowDefinitions.Add(new RowDefinition
			{
				Height = new GridLength(5, GridUnitType.Star)
			});
			grid280.RowDefinitions.Add(new RowDefinition
			{
				Height = new GridLength(5, GridUnitType.Star)
			});

			grid280.BackgroundColor = Colors.Black;

			var label281 = new Label
			{
				Text = msg,
				TextColor = Colors.White,
				FontSize = 22,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Start,
			};

			Grid.SetRow(label281, 1);
			grid280.Children.Add(label281);

			Content = grid280;
			ConsoleLog.WriteLineOsv("7-11", "PopUpHelpPage", 52);
		}

		/// <summary>
		/// Returning true marks the back press as handled, so nothing else happens.
		/// </summary>
		protected override bool OnBackButtonPressed() {
			return true;
		}
	}
}
