/*
 * Code-behind for a XAML-defined content view; constructing it loads its compiled markup.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167.DataTemplate;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class EquipmentProductArea3 : ContentView
{
	public EquipmentProductArea3()
	{
		// Named XAML elements stay unset until this call builds them.
		InitializeComponent();
	}
}
