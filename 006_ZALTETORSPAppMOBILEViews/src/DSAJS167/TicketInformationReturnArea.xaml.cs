/*
 * Content view whose layout comes entirely from its compiled XAML markup.
 */
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167;

using Microsoft.Maui.Controls.Xaml;


/// <summary>
/// 乗車票情報(復路)ビュー
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TicketInformationReturnArea : ContentView
{
	public TicketInformationReturnArea()
	{
		// Builds the XAML-declared controls; without this call the view stays empty.
		InitializeComponent();
	}
}
