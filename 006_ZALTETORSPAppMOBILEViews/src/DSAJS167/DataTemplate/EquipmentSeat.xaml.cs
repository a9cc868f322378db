/*
 * A MAUI content view whose layout comes entirely from its compiled XAML.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167.DataTemplate;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class EquipmentSeat : ContentView
{
	public EquipmentSeat()
	{
		// Builds the XAML tree; named elements are null before this call.
		InitializeComponent();
	}
}
