/*
 * Content view whose layout comes from its XAML markup, compiled at build time.
 */
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS106;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AdvanceReceptionPage : ContentView
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public AdvanceReceptionPage()
	{
		// Builds the XAML-declared controls; without this call the view shows nothing.
		this.InitializeComponent();
	}
}
