/*
 * Code-behind for a compiled XAML content view that only loads its markup.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167.DataTemplate;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class EquipmentProductArea1 : ContentView
{
  public EquipmentProductArea1()
  {
    // Builds the elements declared in XAML; without this call the view renders empty.
    InitializeComponent();
  }
}
